using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace MusicTag.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.3.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public Settings()
        {
        }

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int fileNameChangePreferenceIndexOne
        {
            get
            {
                return (int)this[StringTable.bvb(15981)];
            }
            set
            {
                this[StringTable.bvb(15950)] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int fileNameChangePreferenceIndexTwo
        {
            get
            {
                return (int)this[StringTable.bvb(16047)];
            }
            set
            {
                this[StringTable.bvb(16112)] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int fileNameChangePreferenceIndexThree
        {
            get
            {
                return (int)this[StringTable.bvb(16081)];
            }
            set
            {
                this[StringTable.bvb(16180)] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LastLoadPath
        {
            get
            {
                return (string)this[StringTable.bvb(16151)];
            }
            set
            {
                this[StringTable.bvb(16132)] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        public string AmazonAccessKeyId
        {
            get
            {
                return (string)this["AmazonAccessKeyId"];
            }
            set
            {
                this["AmazonAccessKeyId"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        public string AmazonSecretAccessKey
        {
            get
            {
                return (string)this["AmazonSecretAccessKey"];
            }
            set
            {
                this["AmazonSecretAccessKey"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        public string AmazonAssociateTag
        {
            get
            {
                return (string)this["AmazonAssociateTag"];
            }
            set
            {
                this["AmazonAssociateTag"] = value;
            }
        }

        /// <summary>
        /// Address format of the cover art service's release search: {0} the access token, {1} the
        /// artist id, {2} the escaped track title; empty turns the search off.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string CoverArtReleaseSearch
        {
            get
            {
                return (string)this["CoverArtReleaseSearch"];
            }
            set
            {
                this["CoverArtReleaseSearch"] = value;
            }
        }

        /// <summary>
        /// Where the number of the latest version is published (a web address or a file); empty
        /// turns the update check off.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LatestVersionSource
        {
            get
            {
                return (string)this["LatestVersionSource"];
            }
            set
            {
                this["LatestVersionSource"] = value;
            }
        }
    }
}
