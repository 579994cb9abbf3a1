using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Roles;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// MiniLyrics (search.crintsoft.com): an XML search posted and answered in the service's
    /// XOR-scrambled form; each hit links to a lyric file.
    /// </summary>
    internal class CandidateFieldInstance : WebSearcher
    {
        private const string Host = "http://search.crintsoft.com/";

        public CandidateFieldInstance(CancellationTokenSource cts) : base(cts)
        {
        }

        protected override SOURCE Source => SOURCE.MiniLyrics;

        /// <summary>
        /// The query string is "title\nartist" (the source searches the two separately).
        /// </summary>
        protected override List<TokenSystemRole> Search(string query, int max)
        {
            string[] parts = query.Split('\n');
            string xml = "<?xml version='1.0' encoding='utf-8' ?><searchV1 client=\"ViewLyricsOpenSearcher\" artist=\"" + SecurityElement.Escape(parts[1]) + "\" title=\"" + SecurityElement.Escape(parts[0]) + "\" OnlyMatched=\"1\" />";
            byte[] answer = Send(Host + "searchlyrics.htm", null, Encode(Encoding.UTF8.GetBytes(xml)));
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            if (answer == null || answer.Length <= 22)
                return found;
            byte[] text = answer.Skip(22).Select(b => (byte)(b ^ answer[1])).ToArray();
            foreach (XElement info in XDocument.Parse(Encoding.UTF8.GetString(text)).Root.Elements("fileinfo").Take(max))
            {
                string link = (string)info.Attribute("link");
                TokenSystemRole song = Song(link, (string)info.Attribute("title"), (string)info.Attribute("artist"), (string)info.Attribute("album"));
                song.CloneComparator(link);
                LyricLater(song).ValidateComparator(link);
                found.Add(song);
            }
            return found;
        }

        /// <summary>
        /// 0x02, the key byte, 4 bytes, the MD5 of the XML and a salt, then the XML XORed with
        /// the key byte (the mean of its bytes).
        /// </summary>
        private static byte[] Encode(byte[] xml)
        {
            byte key = (byte)(xml.Sum(b => (long)b) / xml.Length);
            byte[] hash;
            using (MD5 md5 = MD5.Create())
                hash = md5.ComputeHash(xml.Concat(Encoding.ASCII.GetBytes("Mlv1clt4.0")).ToArray());
            return new byte[] { 2, key, 4, 0, 0, 0 }.Concat(hash).Concat(xml.Select(b => (byte)(b ^ key))).ToArray();
        }

        protected override GlobalDescriptorAdapter LyricOf(TokenSystemRole song)
        {
            string lyric = Get(Host + "l/" + song.PatchComparator());
            if (string.IsNullOrWhiteSpace(lyric))
                return null;
            GlobalDescriptorAdapter result = Lyric(song, lyric);
            result.ValidateComparator(song.PatchComparator());
            return result;
        }

        public List<GlobalDescriptorAdapter> ManageModel(string title, string artist, int page) => Lyrics(title + "\n" + artist, int.MaxValue, page);

        public List<TokenSystemRole> VisitModel(string title, string artist, int kind, int page, List<TokenSystemRole> listed, List<TokenSystemRole> chosen)
            => Candidates(title + "\n" + artist, int.MaxValue, kind, page, listed, chosen);
    }
}
