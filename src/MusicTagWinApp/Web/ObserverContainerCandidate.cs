using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Roles;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// Kugou (lyrics.kugou.com): lyric search by keyword, lyric download by id and access key
    /// (its content base64-encoded UTF-8).
    /// </summary>
    internal class ObserverContainerCandidate : WebSearcher
    {
        public ObserverContainerCandidate(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.Kugou;

        protected override List<TokenSystemRole> Search(string query, int max)
        {
            // This search takes no limit, so max is applied in the loop instead.
            JObject data = GetJson("http://lyrics.kugou.com/search?ver=1&man=yes&client=pc&keyword=" + Escape(query) + "&duration=&hash=");
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            foreach (JToken item in data?["candidates"] ?? new JArray())
            {
                // Stops once max songs are kept; max of 0 or less keeps none.
                if (found.Count >= max)
                    break;
                TokenSystemRole song = Song((string)item["id"], (string)item["song"], (string)item["singer"], "");
                // The access key is kept on the song; LyricOf reads it back through
                // PatchComparator, and the download needs both it and the id.
                song.CloneComparator((string)item["accesskey"]);
                found.Add(song);
            }
            return found;
        }

        protected override GlobalDescriptorAdapter LyricOf(TokenSystemRole song)
        {
            string content = (string)GetJson("http://lyrics.kugou.com/download?ver=1&client=pc&id=" + Escape(song.GetId()) + "&accesskey=" + Escape(song.PatchComparator()) + "&fmt=lrc&charset=utf8")?["content"];
            // No content, including a failed request, means no lyric.
            if (string.IsNullOrEmpty(content))
                return null;
            string lyric = Encoding.UTF8.GetString(Convert.FromBase64String(content));
            // Content that decodes to blank text counts as no lyric.
            return string.IsNullOrWhiteSpace(lyric) ? null : Lyric(song, lyric);
        }

        /// <summary>
        /// Public entry points onto the protected Lyrics, Candidates and LyricOf.
        /// </summary>
        public List<GlobalDescriptorAdapter> DestroyModel(string query, int max, int page) => Lyrics(query, max, page);

        public List<TokenSystemRole> InstantiateModel(string query, int max, int kind, int page, List<TokenSystemRole> listed, List<TokenSystemRole> chosen)
            => Candidates(query, max, kind, page, listed, chosen);

        public GlobalDescriptorAdapter PushModel(TokenSystemRole song) => LyricOf(song);
    }
}
