using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Roles;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// Xiami (api.xiami.com): song search; a song names the address of its lyric file.
    /// </summary>
    internal class SchemaDescriptor : WebSearcher
    {
        /// <summary>
        /// Sent with both the search and the lyric download.
        /// </summary>
        private const string Referer = "http://h.xiami.com/";

        public SchemaDescriptor(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.Xiami;

        protected override List<TokenSystemRole> Search(string query, int max)
        {
            // max is passed to the service as the page size; only the first page is asked for.
            JObject data = GetJson("http://api.xiami.com/web?v=2.0&app_key=1&key=" + Escape(query) + "&page=1&limit=" + max + "&r=search/songs", Referer);
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            foreach (JToken item in data?["data"]?["songs"] ?? new JArray())
            {
                TokenSystemRole song = Song((string)item["song_id"], (string)item["song_name"], (string)item["artist_name"], (string)item["album_name"]);
                // The address of the song's lyric file is kept on the song; LyricOf reads it back
                // through PatchComparator.
                song.CloneComparator((string)item["lyric"]);
                song.SetCover(Picture((string)item["album_logo"]));
                found.Add(song);
            }
            return found;
        }

        /// <summary>
        /// The lyric file of the song; ComputeAccount tells a timed lyric (1) from plain text (0).
        /// </summary>
        protected override GlobalDescriptorAdapter LyricOf(TokenSystemRole song)
        {
            // A song without a lyric address makes no request.
            if (string.IsNullOrWhiteSpace(song.PatchComparator()))
                return null;
            string lyric = Get(song.PatchComparator(), Referer);
            // A failed download or blank file means no lyric.
            if (string.IsNullOrWhiteSpace(lyric))
                return null;
            GlobalDescriptorAdapter result = Lyric(song, lyric);
            // The result keeps the address its text came from.
            result.ValidateComparator(song.PatchComparator());
            // One tag of the form [digits:digits, such as "[01:23", anywhere in the text marks it
            // as timed.
            result.PatchAccount(Regex.IsMatch(lyric, @"\[\d+:\d+") ? 1 : 0);
            return result;
        }

        public List<GlobalDescriptorAdapter> InvokeAccount(string query, int max, int page) => Lyrics(query, max, page);

        public List<TokenSystemRole> LogoutAccount(string query, int max, int kind, int page, List<TokenSystemRole> listed, List<TokenSystemRole> chosen)
            => Candidates(query, max, kind, page, listed, chosen);

        public GlobalDescriptorAdapter PopInfo(TokenSystemRole song) => LyricOf(song);
    }
}
