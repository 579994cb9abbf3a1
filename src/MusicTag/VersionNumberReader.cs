using System.Net;
using MusicTag.Properties;

namespace file
{
    /// <summary>
    /// Reads the number of the latest published version, as text such as "4.0", from the place the
    /// LatestVersionSource setting names.
    /// </summary>
    public static class numberReader
    {
        /// <summary>
        /// The first line published there, or null when no source is set.
        /// </summary>
        public static string latestVersion()
        {
            string source = Settings.Default.LatestVersionSource;
            if (string.IsNullOrWhiteSpace(source))
                return null;

            using (WebClient client = new WebClient())
            {
                string text = client.DownloadString(source);
                return text.Split('\n')[0].Trim();
            }
        }
    }
}
