using System.Configuration;
using System.Diagnostics;

namespace MusicTag.Properties
{
    /// <summary>
    /// Settings of the licence check: the folder, under the local application data folder, that
    /// holds the licence (CDM) file.
    /// </summary>
    internal sealed class MusicTagProtection : ApplicationSettingsBase
    {
        private static MusicTagProtection defaultInstance = (MusicTagProtection)Synchronized(new MusicTagProtection());

        public static MusicTagProtection Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("\\MusicTag")]
        public string CDMFolder
        {
            get
            {
                return (string)this["CDMFolder"];
            }
        }
    }
}
