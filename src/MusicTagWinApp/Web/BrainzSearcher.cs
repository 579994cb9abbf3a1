using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MusicTagWinApp.Roles;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// MusicBrainz web service (musicbrainz.org/ws/2, JSON): recording search with the first
    /// release of each; covers from the Cover Art Archive.
    /// </summary>
    internal class BrainzSearcher : WebSearcher
    {
        public BrainzSearcher(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.Brainz;

        protected override bool HasLyrics => false;

        protected override List<TokenSystemRole> Search(string query, int max)
        {
            // limit=max bounds the hits; only the first page is asked for.
            JObject data = GetJson("https://musicbrainz.org/ws/2/recording/?query=" + Escape(query) + "&fmt=json&limit=" + max);
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            // A failed or empty answer gives an empty list.
            foreach (JToken item in data?["recordings"] ?? new JArray())
            {
                JToken release = item["releases"]?.FirstOrDefault();
                JToken medium = release?["media"]?.FirstOrDefault();
                // Credits are joined with their own joinphrase, e.g. "A" + " & " + "B". A missing
                // name or phrase adds nothing.
                string artist = string.Concat((item["artist-credit"] ?? new JArray()).Select(a => (string)a["name"] + (string)a["joinphrase"]));
                TokenSystemRole song = Song((string)item["id"], (string)item["title"], artist, (string)release?["title"]);
                song.SetYear(Year((string)release?["date"]));
                // A track number that is not all digits leaves the track at 0.
                int.TryParse((string)medium?["track"]?.FirstOrDefault()?["number"], out int track);
                song.Track = track;
                // 0 when there is no medium.
                song.Disc = (int?)medium?["position"] ?? 0;
                if (release != null)
                    song.SetCover(Picture("https://coverartarchive.org/release/" + (string)release["id"] + "/front-500"));
                found.Add(song);
            }
            return found;
        }
    }
}
