using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Roles;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// QQ Music (c.y.qq.com): song search, lyrics with translation, album date and cover.
    /// </summary>
    internal class ValueDescriptor : WebSearcher
    {
        private const string Referer = "https://y.qq.com/";

        public ValueDescriptor(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.QQ;

        protected override List<TokenSystemRole> Search(string query, int max)
        {
            // max is passed as the page size; only page 1 is asked for.
            JObject data = GetJson("https://c.y.qq.com/soso/fcgi-bin/client_search_cp?w=" + Escape(query) + "&p=1&n=" + max + "&format=json", Referer);
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            foreach (JToken item in data?["data"]?["song"]?["list"] ?? new JArray())
            {
                // Several singers are joined with "/", e.g. "A/B"; a song without a singer list
                // gets an empty artist.
                TokenSystemRole song = Song((string)item["songmid"], (string)item["songname"], string.Join("/", (item["singer"] ?? new JArray()).Select(s => (string)s["name"])), (string)item["albumname"]);
                string albumMid = (string)item["albummid"];
                // The album mid is kept so YearOf can look up the album date later.
                song.UpdateComparator(albumMid);
                if (!string.IsNullOrEmpty(albumMid))
                    song.SetCover(Picture("https://y.gtimg.cn/music/photo_new/T002R500x500M000" + albumMid + ".jpg"));
                found.Add(song);
            }
            return found;
        }

        protected override GlobalDescriptorAdapter LyricOf(TokenSystemRole song)
        {
            // nobase64=1 asks for the lyric as text, not base64; it is HTML-decoded after.
            JObject data = GetJson("https://c.y.qq.com/lyric/fcgi-bin/fcg_query_lyric_new.fcg?songmid=" + Escape(song.GetId()) + "&format=json&nobase64=1", Referer);
            string lyric = WebUtility.HtmlDecode((string)data?["lyric"] ?? "");
            // A non-blank lyric means data was not null, so the translation lookup needs no null
            // check; a missing translation becomes "".
            return string.IsNullOrWhiteSpace(lyric) ? null : Lyric(song, lyric, WebUtility.HtmlDecode((string)data["trans"] ?? ""));
        }

        public override string YearOf(TokenSystemRole song)
        {
            // Without an album mid, no request is made and the year stays unknown.
            if (string.IsNullOrEmpty(song.ReadComparator()))
                return null;
            // Only the first four characters of aDate are kept; a failed request gives null.
            return Year((string)GetJson("https://c.y.qq.com/v8/fcg-bin/fcg_v8_album_info_cp.fcg?albummid=" + Escape(song.ReadComparator()) + "&format=json", Referer)?["data"]?["aDate"]);
        }

        public List<GlobalDescriptorAdapter> ConnectInfo(string query, int max, int page) => Lyrics(query, max, page);

        public List<TokenSystemRole> FindInfo(string query, int max, int kind, int page, List<TokenSystemRole> listed, List<TokenSystemRole> chosen)
            => Candidates(query, max, kind, page, listed, chosen);

        public GlobalDescriptorAdapter CallInfo(TokenSystemRole song) => LyricOf(song);
    }
}
