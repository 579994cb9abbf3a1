using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Roles;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// Kuwo (search.kuwo.cn, m.kuwo.cn): song search (answered in single-quoted JSON), lyric
    /// lines with their times, and album covers.
    /// </summary>
    internal class RegistryDescriptorAdapter : WebSearcher
    {
        public RegistryDescriptorAdapter(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.Kuwo;

        protected override List<TokenSystemRole> Search(string query, int max)
        {
            // The service answers in single-quoted JSON, which JObject.Load reads as well.
            JObject data = GetJson("http://search.kuwo.cn/r.s?all=" + Escape(query) + "&ft=music&itemset=web_2013&client=kt&pn=0&rn=" + max + "&rformat=json&encoding=utf8");
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            foreach (JToken item in data?["abslist"] ?? new JArray())
            {
                // The id drops the "MUSIC_" prefix, so "MUSIC_123" becomes "123", the form musicId
                // takes; a missing MUSICRID gives an empty id.
                TokenSystemRole song = Song(((string)item["MUSICRID"] ?? "").Replace("MUSIC_", ""), (string)item["SONGNAME"], (string)item["ARTIST"], (string)item["ALBUM"]);
                string pic = (string)item["web_albumpic_short"];
                if (!string.IsNullOrEmpty(pic))
                    song.SetCover(Picture("http://img1.kwcdn.kuwo.cn/star/albumcover/" + (pic.StartsWith("120/") ? "500/" + pic.Substring(4) : pic)));
                found.Add(song);
            }
            return found;
        }

        /// <summary>
        /// Joins the lyric lines into LRC text, each line led by its [mm:ss.xx] timetag.
        /// </summary>
        protected override GlobalDescriptorAdapter LyricOf(TokenSystemRole song)
        {
            JObject data = GetJson("http://m.kuwo.cn/newh5/singles/songinfoandlrc?musicId=" + Escape(song.GetId()));
            StringBuilder lyric = new StringBuilder();
            foreach (JToken line in data?["data"]?["lrclist"] ?? new JArray())
            {
                // Parsed with the invariant culture so "75.3" reads the same under any locale; a
                // time that does not parse stays 0 and the line is tagged [00:00.00].
                double.TryParse((string)line["time"], NumberStyles.Float, CultureInfo.InvariantCulture, out double time);
                // Minutes, then seconds with two decimals: 75.3 becomes [01:15.30].
                lyric.AppendFormat(CultureInfo.InvariantCulture, "[{0:00}:{1:00.00}]{2}\r\n", (int)(time / 60), time % 60, (string)line["lineLyric"]);
            }
            // No lines, or a failed request, means no lyric.
            return lyric.Length == 0 ? null : Lyric(song, lyric.ToString());
        }

        public List<GlobalDescriptorAdapter> InsertModel(string query, int max, int page) => Lyrics(query, max, page);

        public List<TokenSystemRole> FlushModel(string query, int max, int kind, int page, List<TokenSystemRole> listed, List<TokenSystemRole> chosen)
            => Candidates(query, max, kind, page, listed, chosen);

        public GlobalDescriptorAdapter PostModel(TokenSystemRole song) => LyricOf(song);
    }
}
