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
    }
}
