using System.Collections.Generic;
using System.Threading;
using MusicTagWinApp.Roles;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// iTunes Search API (itunes.apple.com/search): song tags and artwork, no lyrics.
    /// </summary>
    internal class ITunesSearcher : WebSearcher
    {
        /// <summary>
        /// The token source belongs to the caller; WebSearcher checks it before each request and
        /// passes it to every send.
        /// </summary>
        public ITunesSearcher(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.ITunes;

        protected override bool HasLyrics => false;

        protected override List<TokenSystemRole> Search(string query, int max)
        {
            JObject data = GetJson("https://itunes.apple.com/search?term=" + Escape(query) + "&media=music&entity=song&limit=" + max);
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            // A failed request or a response without results gives an empty list rather than null.
            foreach (JToken item in data?["results"] ?? new JArray())
            {
                TokenSystemRole song = Song((string)item["trackId"], (string)item["trackName"], (string)item["artistName"], (string)item["collectionName"]);
                song.SetYear(Year((string)item["releaseDate"]));
                song.RunComparator((string)item["primaryGenreName"]);
                // A missing track or disc number becomes 0.
                song.Track = (int?)item["trackNumber"] ?? 0;
                song.Disc = (int?)item["discNumber"] ?? 0;
                // Swapping the size in the artwork address asks for a 600x600 cover instead of the
                // 100x100 one; a missing address stays null, and Picture then gives null.
                song.SetCover(Picture(((string)item["artworkUrl100"])?.Replace("100x100", "600x600")));
                found.Add(song);
            }
            return found;
        }
    }
}
