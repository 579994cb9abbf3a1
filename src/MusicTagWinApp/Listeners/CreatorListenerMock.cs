using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using MusicTag.Consumers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Roles;
using MusicTagWinApp.Web;
using DlStatus = MusicTag.Serialization.InfoDescriptor.DlStatus;

namespace MusicTagWinApp.Listeners
{
    /// <summary>
    /// Combination tags: finds a song's tags, cover and lyric at the tag sources. The static part
    /// is the search the auto-match dialog also runs; the dialog lists the candidates of one
    /// source, or of the enabled sources in their order, and hands back the chosen one with its
    /// lyric fetched and its cover downloaded.
    /// </summary>
    internal class CreatorListenerMock : WebSearchForm
    {
        private ExceptionDescriptor song;
        private SOURCE? source;
        private TokenSystemRole chosen;

        public CreatorListenerMock() : base("Search combination tags from network")
        {
            list.View = View.Details;
            list.Columns.Add(Resources.ComputePredicate(), 80);
            list.Columns.Add(Resources.title, 180);
            list.Columns.Add(Resources.artist, 140);
            list.Columns.Add(Resources.album, 160);
            list.Columns.Add("#", 40);
        }

        public void LogoutObject(ExceptionDescriptor value) => song = value;

        public void StartObject(SOURCE? value) => source = value;

        public TokenSystemRole RegisterField() => chosen;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Text = string.Format("{0} | {1} | {2}", song.Title, song.Artist, song.Album);
            if (!source.HasValue)
                AddSourceEditor(TokenSystemRole.ResolveListener(), TokenSystemRole.PostListener);
            Run("Searching...", () =>
            {
                List<TokenSystemRole> found = new List<TokenSystemRole>();
                int page = 0;
                foreach (SourceItem item in TokenSystemRole.InsertListener())
                {
                    if (!cancel.IsCancellationRequested && (source.HasValue ? item.Src == source : item.Enabled))
                        found.AddRange(SearchSource(item.Src, true, found, page++, song, cancel));
                }
                RankCandidates(found, song);
                return found;
            }, found =>
            {
                foreach (TokenSystemRole candidate in found)
                {
                    ListViewItem row = new ListViewItem(ErrorContainerConsumer.PrepareComparator(candidate.GetSource())) { Tag = candidate };
                    row.SubItems.AddRange(new[] { candidate.Title, candidate.Artist, candidate.Album, candidate.Track > 0 ? candidate.Track.ToString() : "" });
                    list.Items.Add(row);
                }
                if (found.Count == 0)
                    ShowNothingFound();
            });
        }

        /// <summary>
        /// Fetches the lyric and downloads the cover of the chosen candidate before closing.
        /// </summary>
        protected override bool Accept(object row)
        {
            chosen = (TokenSystemRole)row;
            if (chosen.GetLyric()?.ReflectAccount() != null)
                chosen.SetLyric(chosen.GetLyric().ReflectAccount().Invoke(cancel));
            FilterDescriptor picture = chosen.GetCover();
            string path = DatabaseMapper.CancelContainer() + "webCover";
            if (picture != null && picture.NewAccount().Invoke(cancel, path, 100000).Item1 == DlStatus.END)
                picture.FindAccount(path);
            return !cancel.IsCancellationRequested;
        }

        /// <summary>
        /// The query a source is searched with: title and artist; the album databases (Last.fm,
        /// VGMdb) are searched by album, or by title when the album is blank.
        /// </summary>
        private static string Query(SOURCE src, ExceptionDescriptor song, bool titleOnly)
        {
            if (src == SOURCE.MiniLyrics)
                return song.Title + "\n" + (titleOnly ? "" : song.Artist);
            if (titleOnly)
                return song.Title;
            if ((src == SOURCE.Lastfm || src == SOURCE.Vgmdb) && !string.IsNullOrWhiteSpace(song.Album))
                return song.Album;
            return (song.Title + " " + song.Artist).Trim();
        }

        /// <summary>
        /// The candidates of one source, leaving out those already in chosen. With byId, 163 Music
        /// looks up the song the file's 163 key names instead of searching.
        /// </summary>
        public static IEnumerable<TokenSystemRole> SearchSource(SOURCE src, bool byId, List<TokenSystemRole> chosen, int page, ExceptionDescriptor song, CancellationTokenSource cts)
        {
            int max = new SourceItem(src, 0, true).GetWebSearchItemsLimit();
            using (WebSearcher searcher = WebSearcher.For(src, cts))
            {
                if (src == SOURCE.Music163)
                    return ((DispatcherTokenExporter)searcher).SortInfo(Query(src, song, false), max, byId ? song.CancelAccount.Item1 : 0L, 0, page, chosen, new List<TokenSystemRole>());
                return searcher.Candidates(Query(src, song, false), max, 0, page, chosen, new List<TokenSystemRole>());
            }
        }

        /// <summary>
        /// The second way of searching a source: by the title alone.
        /// </summary>
        public static IEnumerable<TokenSystemRole> SearchSourceByTitle(SOURCE src, List<TokenSystemRole> chosen, int page, ExceptionDescriptor song, CancellationTokenSource cts)
        {
            using (WebSearcher searcher = WebSearcher.For(src, cts))
                return searcher.Candidates(Query(src, song, true), new SourceItem(src, 0, true).GetWebSearchItemsLimit(), 1, page, chosen, new List<TokenSystemRole>());
        }

        /// <summary>
        /// Ranks candidates by title, then artist, then album score, and puts the most plausible
        /// one first.
        /// </summary>
        public static void RankCandidates(List<TokenSystemRole> candidates, ExceptionDescriptor song)
        {
            foreach (TokenSystemRole candidate in candidates)
                candidate.ScoreAgainst(song.Title, song.Artist, song.Album);
            TokenSystemRole.SortByScores(candidates);
            TokenSystemRole.PutBestMatchFirst(song.Title, song.Artist, song.Album, candidates);
        }

        /// <summary>
        /// Ranks candidates of the album databases: artist score first.
        /// </summary>
        public static void RankAlbumCandidates(List<TokenSystemRole> candidates, ExceptionDescriptor song)
        {
            foreach (TokenSystemRole candidate in candidates)
                candidate.ScoreAgainst(song.Title, song.Artist, song.Album);
            TokenSystemRole.SortByArtistScore(candidates);
        }

        /// <summary>
        /// The year of a candidate, asking its source when the search did not name it.
        /// </summary>
        public static string PrepareObject(TokenSystemRole candidate, CancellationTokenSource cts)
        {
            using (WebSearcher searcher = WebSearcher.For(candidate.GetSource(), cts))
                return searcher?.YearOf(candidate);
        }
    }
}
