using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Roles;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DlStatus = MusicTag.Serialization.InfoDescriptor.DlStatus;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// The HTTP code shared by the web sources. Each source parses its search response into songs
    /// (Search) and, where it has lyrics, fetches the lyric of one song (LyricOf); the lyric,
    /// candidate and cover searches are built on those two here. Every request goes through Url,
    /// the one place where the WebBaseUrl setting points the services elsewhere.
    /// </summary>
    internal abstract class WebSearcher : IDisposable
    {
        protected readonly CancellationTokenSource cancel;
        private readonly HttpClient client;

        protected WebSearcher(CancellationTokenSource cts)
        {
            cancel = cts;
            client = NewClient(TimeSpan.FromSeconds(20));
        }

        protected abstract SOURCE Source { get; }

        /// <summary>
        /// The songs a query finds, at most max, in the order the service ranks them.
        /// </summary>
        protected abstract List<TokenSystemRole> Search(string query, int max);

        /// <summary>
        /// The lyric of one song found by Search, or null when it has none.
        /// </summary>
        protected virtual GlobalDescriptorAdapter LyricOf(TokenSystemRole song) => null;

        protected virtual bool HasLyrics => true;

        /// <summary>
        /// The year of a song when the search result did not name it.
        /// </summary>
        public virtual string YearOf(TokenSystemRole song) => song.GetYear();

        /// <summary>
        /// The searcher of a source, or null for a source that has none.
        /// </summary>
        public static WebSearcher For(SOURCE source, CancellationTokenSource cts)
        {
            switch (source)
            {
                case SOURCE.Music163: return new DispatcherTokenExporter(cts);
                case SOURCE.QQ: return new ValueDescriptor(cts);
                case SOURCE.Xiami: return new SchemaDescriptor(cts);
                case SOURCE.Kugou: return new ObserverContainerCandidate(cts);
                case SOURCE.Kuwo: return new RegistryDescriptorAdapter(cts);
                case SOURCE.MiniLyrics: return new CandidateFieldInstance(cts);
                case SOURCE.ITunes: return new ITunesSearcher(cts);
                case SOURCE.Lastfm: return new LastfmSearcher(cts);
                case SOURCE.Vgmdb: return new VgmdbSearcher(cts);
                case SOURCE.Brainz: return new BrainzSearcher(cts);
                default: return null;
            }
        }

        /// <summary>
        /// The address a request is sent to. With WebBaseUrl blank it is the service's own;
        /// otherwise host and path go under WebBaseUrl, e.g. https://music.163.com/api/x becomes
        /// http://127.0.0.1:8765/music.163.com/api/x.
        /// </summary>
        public static string Url(string address)
        {
            string baseUrl = Properties.Settings.Default.WebBaseUrl;
            if (string.IsNullOrWhiteSpace(baseUrl))
                return address;
            Uri uri = new Uri(address);
            return baseUrl.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery;
        }

        private static HttpClient NewClient(TimeSpan timeout)
        {
            HttpClient http = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate })
            {
                Timeout = timeout
            };
            http.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.3; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/68.0.3440.106 Safari/537.36");
            return http;
        }

        /// <summary>
        /// Sends one request; null when it fails, is refused or is cancelled.
        /// </summary>
        protected byte[] Send(string address, string referer = null, byte[] body = null)
        {
            if (cancel.IsCancellationRequested)
                return null;
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, Url(address));
                if (referer != null)
                    request.Headers.Referrer = new Uri(referer);
                if (body != null)
                    request.Content = new ByteArrayContent(body);
                using (HttpResponseMessage response = client.SendAsync(request, cancel.Token).Result)
                    return response.IsSuccessStatusCode ? response.Content.ReadAsByteArrayAsync().Result : null;
            }
            catch (Exception e)
            {
                Console.WriteLine(Source + " request error: " + e.GetBaseException().Message);
                return null;
            }
        }

        protected string Get(string address, string referer = null)
        {
            byte[] data = Send(address, referer);
            return data == null ? null : System.Text.Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// The JSON object of a response; null when there is none or it is not JSON.
        /// </summary>
        protected JObject GetJson(string address, string referer = null)
        {
            string text = Get(address, referer);
            try
            {
                // Dates stay text, as the service wrote them.
                return text == null ? null : JObject.Load(new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None });
            }
            catch (JsonException e)
            {
                Console.WriteLine(Source + " response error: " + e.Message);
                return null;
            }
        }

        protected static string Escape(string text) => Uri.EscapeDataString(text ?? "");

        protected static string Year(string date) => date != null && date.Length >= 4 ? date.Substring(0, 4) : null;

        protected TokenSystemRole Song(string id, string title, string artist, string album)
        {
            TokenSystemRole song = new TokenSystemRole { Title = title, Artist = artist, Album = album };
            song.SetSource(Source);
            song.SetId(id);
            return song;
        }

        /// <summary>
        /// A lyric result for a song. The caller sets the lyric text, or a fetch to run later.
        /// </summary>
        protected GlobalDescriptorAdapter Lyric(TokenSystemRole song, string lyric, string translation = null)
        {
            GlobalDescriptorAdapter result = new GlobalDescriptorAdapter();
            result.SetSource(Source);
            result.SetId(song.GetId());
            result.SetTitle(song.Title);
            result.SetArtist(song.Artist);
            result.SetAlbum(song.Album);
            result.SelectAccount(song.GetAlias());
            result.Lyric = lyric;
            result.SetAccount(translation);
            return result;
        }

        /// <summary>
        /// A cover at address; its download writes the picture to the given path.
        /// </summary>
        protected FilterDescriptor Picture(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
                return null;
            FilterDescriptor picture = new FilterDescriptor();
            picture.InterruptAccount(address);
            picture.FlushAccount(Source);
            picture.SearchAccount((cts, path, timeout) => Download(cts, address, path, timeout));
            return picture;
        }

        public static (DlStatus, long) Download(CancellationTokenSource cts, string address, string path, int timeout)
        {
            try
            {
                using (HttpClient http = NewClient(TimeSpan.FromMilliseconds(timeout)))
                using (HttpResponseMessage response = http.GetAsync(Url(address), cts.Token).Result)
                {
                    if (!response.IsSuccessStatusCode)
                        return (DlStatus.FAIL, 0L);
                    byte[] data = response.Content.ReadAsByteArrayAsync().Result;
                    File.WriteAllBytes(path, data);
                    return (DlStatus.END, data.LongLength);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("picture download error: " + e.GetBaseException().Message);
                return (DlStatus.FAIL, 0L);
            }
        }

        /// <summary>
        /// The lyrics of the songs a query finds, fetched at once. page is the number of sources
        /// searched before this one; with the rank it breaks ties when results are sorted.
        /// </summary>
        protected List<GlobalDescriptorAdapter> Lyrics(List<TokenSystemRole> songs, List<GlobalDescriptorAdapter> listed, int page)
        {
            List<GlobalDescriptorAdapter> found = new List<GlobalDescriptorAdapter>();
            foreach (TokenSystemRole song in songs)
            {
                if (cancel.IsCancellationRequested)
                    break;
                if (listed != null && listed.Any(l => l.GetSource() == Source && l.GetId() == song.GetId()))
                    continue;
                GlobalDescriptorAdapter lyric = LyricOf(song);
                if (lyric == null || !lyric.HasLyric())
                    continue;
                lyric.ResetAccount(page);
                lyric.InitAccount(found.Count);
                found.Add(lyric);
            }
            return found;
        }

        protected List<GlobalDescriptorAdapter> Lyrics(string query, int max, int page) => Lyrics(Search(query, max), null, page);

        /// <summary>
        /// The songs a query finds as tag candidates, leaving out those of this source already in
        /// listed or chosen. Each carries its cover and a lyric fetch that runs only when asked.
        /// </summary>
        public List<TokenSystemRole> Candidates(List<TokenSystemRole> songs, int kind, int page, List<TokenSystemRole> listed, List<TokenSystemRole> chosen)
        {
            List<TokenSystemRole> found = new List<TokenSystemRole>();
            foreach (TokenSystemRole song in songs)
            {
                if (listed.Concat(chosen).Concat(found).Any(c => c.GetSource() == Source && c.GetId() == song.GetId()))
                    continue;
                song.OrderComparator(kind);
                song.PostComparator(page);
                song.CallComparator(found.Count);
                if (HasLyrics && song.GetLyric() == null)
                    LyricLater(song);
                found.Add(song);
            }
            return found;
        }

        /// <summary>
        /// Gives the song a lyric whose fetch runs only when asked, and returns that lyric.
        /// </summary>
        protected GlobalDescriptorAdapter LyricLater(TokenSystemRole song)
        {
            GlobalDescriptorAdapter lyric = Lyric(song, null);
            SOURCE source = Source;
            lyric.ManageAccount(cts =>
            {
                using (WebSearcher searcher = For(source, cts))
                    return searcher.LyricOf(song);
            });
            song.SetLyric(lyric);
            return lyric;
        }

        public List<TokenSystemRole> Candidates(string query, int max, int kind, int page, List<TokenSystemRole> listed, List<TokenSystemRole> chosen)
            => Candidates(Search(query, max), kind, page, listed, chosen);

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
