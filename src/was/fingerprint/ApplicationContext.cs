using System;
using System.IO;
using System.Net;

namespace was.fingerprint
{
    /// <summary>
    /// Web helper of the lookups: plain GET requests sent with the application's name, and query
    /// escaping. Instances also serve as lock objects.
    /// </summary>
    public class ApplicationContext
    {
        /// <summary>
        /// Name and version of the application, sent as the user agent.
        /// </summary>
        public static string applicationInfo;

        /// <summary>
        /// Returns the body of the answer to a GET on url, or fallback when the request fails.
        /// </summary>
        public string DownloadString(string url, string fallback)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.UserAgent = applicationInfo;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        /// <summary>
        /// Escapes a text for use in a query string.
        /// </summary>
        public string EscapeQuery(string text)
        {
            return Uri.EscapeDataString(text ?? "");
        }
    }

    /// <summary>
    /// Loose comparison of titles from tags and from the lookup: case, spacing and punctuation do
    /// not count, so "Don't Stop" matches "dont stop".
    /// </summary>
    public static class SongInfoComparer
    {
        public static bool Matches(string a, string b)
        {
            if (a == null || b == null)
                return false;
            return Normalize(a) == Normalize(b);
        }

        private static string Normalize(string text)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (char.IsLetterOrDigit(c))
                    sb.Append(char.ToLowerInvariant(c));
            }
            return sb.ToString();
        }
    }
}
