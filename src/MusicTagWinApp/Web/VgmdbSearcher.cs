using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MusicTagWinApp.Roles;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// VGMdb (vgmdb.info, JSON): album search, then each album's tracks, performers, date and
    /// cover. Every track of a found album is a candidate; the title scores pick the right one.
    /// </summary>
    internal class VgmdbSearcher : WebSearcher
    {
        public VgmdbSearcher(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.Vgmdb;

        protected override bool HasLyrics => false;

        protected override List<TokenSystemRole> Search(string query, int max)
        {
            JObject data = GetJson("https://vgmdb.info/search/albums?q=" + Escape(query) + "&format=json");
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            // max limits albums, not songs: each album costs one more request and may add many
            // tracks.
            foreach (JToken hit in (data?["results"]?["albums"] ?? new JArray()).Take(max))
            {
                string link = (string)hit["link"];
                JObject album = GetJson("https://vgmdb.info/" + link + "?format=json");
                // An album whose request fails is skipped; the others still count.
                if (album == null)
                    continue;
                // Each performer's English name is preferred, else its first name in any language.
                string artist = string.Join("/", (album["performers"] ?? new JArray()).Select(p => (string)p["names"]?["en"] ?? (string)p["names"]?.First?.First));
                JToken discs = album["discs"] ?? new JArray();
                for (int d = 0; d < discs.Count(); d++)
                {
                    JToken tracks = discs[d]["tracks"] ?? new JArray();
                    for (int t = 0; t < tracks.Count(); t++)
                    {
                        JToken names = tracks[t]["names"];
                        // The id is the album link with 1-based disc and track, e.g. "album/1/2/5"
                        // for disc 2, track 5.
                        TokenSystemRole song = Song(link + "/" + (d + 1) + "/" + (t + 1), (string)names?["English"] ?? (string)names?.First?.First, artist, (string)album["name"]);
                        song.SetYear(Year((string)album["release_date"]));
                        song.Disc = d + 1;
                        song.Track = t + 1;
                        song.SetCover(Picture((string)album["picture_full"]));
                        found.Add(song);
                    }
                }
            }
            return found;
        }
    }
}
