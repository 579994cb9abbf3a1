using System.Collections.Generic;

namespace MusicTagWinApp.Common
{
    /// <summary>
    /// Which fields a combination-tags result fills in the tag panel: one switch per field key,
    /// all on (no dialog of this version switches one off).
    /// </summary>
    internal static class TemplateComparatorImporter
    {
        private static readonly Dictionary<string, bool> m_SwitchImporter = new Dictionary<string, bool>();

        static TemplateComparatorImporter()
        {
            foreach (string key in new[] { "title", "artist", "album", "year", "trackstr", "discstr", "genre", "comment", "lyrics", "picture" })
            {
                m_SwitchImporter[key] = true;
            }
        }

        /// <summary>
        /// The shared switch map.
        /// </summary>
        public static Dictionary<string, bool> MapField()
        {
            return m_SwitchImporter;
        }
    }
}
