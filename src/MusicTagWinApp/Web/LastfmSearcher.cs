using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MusicTagWinApp.Roles;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// Last.fm API (album.search): albums and their cover art. The query is an album name; the
    /// key comes from the LastfmApiKey setting.
    /// </summary>
    internal class LastfmSearcher : WebSearcher
    {
        public LastfmSearcher(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.Lastfm;

        protected override bool HasLyrics => false;

        protected override List<TokenSystemRole> Search(string query, int max)
        {
            JObject data = GetJson("https://ws.audioscrobbler.com/2.0/?method=album.search&album=" + Escape(query) + "&api_key=" + Escape(Properties.Settings.Default.LastfmApiKey) + "&format=json&limit=" + max);
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            foreach (JToken item in data?["results"]?["albummatches"]?["album"] ?? new JArray())
            {
                TokenSystemRole song = Song((string)item["url"], "", (string)item["artist"], (string)item["name"]);
                // The largest image comes last.
                song.SetCover(Picture((item["image"] ?? new JArray()).Select(i => (string)i["#text"]).LastOrDefault(u => !string.IsNullOrEmpty(u))));
                found.Add(song);
            }
            return found;
        }
    }
}
