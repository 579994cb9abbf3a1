using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Roles;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// 163 Music (music.163.com): cloud search, song detail by id, and lyrics with translation.
    /// </summary>
    internal class DispatcherTokenExporter : WebSearcher
    {
        public DispatcherTokenExporter(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.Music163;

        protected override List<TokenSystemRole> Search(string query, int max)
        {
            // offset=0 means only the first page of the search is used.
            return Songs(GetJson("https://music.163.com/api/cloudsearch/pc?s=" + Escape(query) + "&type=1&offset=0&limit=" + max)?["result"]?["songs"]);
        }

        /// <summary>
        /// The song of a 163 id, as the "163 key" in a file's comment names it.
        /// </summary>
        private List<TokenSystemRole> Detail(long id)
        {
            // The c parameter is a JSON array with one {"id": ...} entry, URL-escaped.
            return Songs(GetJson("https://music.163.com/api/v3/song/detail?c=" + Escape("[{\"id\":" + id + "}]"))?["songs"]);
        }

        private List<TokenSystemRole> Songs(JToken songs)
        {
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            foreach (JToken item in songs ?? new JArray())
            {
                // Artists here are always joined with "/".
                TokenSystemRole song = Song((string)item["id"], (string)item["name"], string.Join("/", (item["ar"] ?? new JArray()).Select(a => (string)a["name"])), (string)item["al"]?["name"]);
                song.SetAlias(string.Join(" ", (item["alia"] ?? new JArray()).Select(a => (string)a)));
                // Keeps the album id alongside the song.
                song.UpdateComparator((string)item["al"]?["id"]);
                song.Track = (int?)item["no"] ?? 0;
                // A cd value that is not a plain number leaves the disc at 0.
                int.TryParse((string)item["cd"], out int disc);
                song.Disc = disc;
                // publishTime is in milliseconds since the Unix epoch; 0 or missing gives no year.
                // For example, 1500000000000 is in 2017, taken in UTC.
                long publish = (long?)item["publishTime"] ?? 0L;
                if (publish > 0)
                    song.SetYear(DateTimeOffset.FromUnixTimeMilliseconds(publish).Year.ToString());
                song.SetCover(Picture((string)item["al"]?["picUrl"]));
                found.Add(song);
            }
            return found;
        }

        protected override GlobalDescriptorAdapter LyricOf(TokenSystemRole song)
        {
            JObject data = GetJson("https://music.163.com/api/song/lyric?id=" + Escape(song.GetId()) + "&lv=-1&tv=-1");
            string lyric = (string)data?["lrc"]?["lyric"];
            // data can't be null here, because a non-empty lyric was read from it. The translation
            // may be null.
            return string.IsNullOrWhiteSpace(lyric) ? null : Lyric(song, lyric, (string)data["tlyric"]?["lyric"]);
        }

        public List<GlobalDescriptorAdapter> ValidateInfo(string query, int max, long id, List<GlobalDescriptorAdapter> listed, int page)
        {
            // A positive id goes straight to the song's detail, and query and max are then
            // ignored.
            return Lyrics(id > 0 ? Detail(id) : Search(query, max), listed, page);
        }

        public List<TokenSystemRole> SortInfo(string query, int max, long id, int kind, int page, List<TokenSystemRole> listed, List<TokenSystemRole> chosen)
        {
            return Candidates(id > 0 ? Detail(id) : Search(query, max), kind, page, listed, chosen);
        }

        public GlobalDescriptorAdapter TestInfo(TokenSystemRole song)
        {
            return LyricOf(song);
        }
    }
}
