/*
 * Runs a lyric search dialog. The caller sets the track descriptor and an optional single source,
 * then shows the form. OnShown either refills the list from static results kept from the previous
 * search of the same track and source, or starts LoginDescriptor. That search runs in two
 * background phases: the first stores hits in _GuideField and the second in contextField, and
 * InitDescriptor turns each list into list-view rows tagged with the result object. The static
 * SearchLyrics, SearchCandidates and FetchLyric dispatch on SOURCE to a per-call searcher built
 * around the dialog's cancellation source, and closing the form cancels it.
 */
using MusicTag.Candidates;
using MusicTag.Consumers;
using MusicTag.Services;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Roles;
using MusicTagWinApp.Web;
using MusicTagWinApp.Win32.Taskbar;
using MusicTagWinApp.Writers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTagWinApp.Exporters
{
    internal class PrinterField : Form
    {
        /// <summary>
        /// One cancellation source is shared by every search this dialog starts. OnClosed cancels
        /// it, which makes the background phases return null between sources and makes
        /// InitDescriptor add no rows.
        /// </summary>
        private readonly CancellationTokenSource m_ConsumerField;
        /// <summary>
        /// Static key of the last search, holding the descriptor and source recorded at the end of
        /// OnShown. A later dialog reuses the cached lists only if its source equals factoryField
        /// and its title, artist and album match this value.
        /// </summary>
        private static ExceptionDescriptor instanceField;
        private static SOURCE? factoryField;
        /// <summary>
        /// Track to search for, set through VerifyDescriptor. It must be set before the form is
        /// shown, because OnShown and both search phases read it, and its Title and Artist build
        /// the query text.
        /// </summary>
        private ExceptionDescriptor m_FactoryField;
        /// <summary>
        /// Source set through PublishDescriptor. Null means a search over the list from
        /// NewComparator; a value restricts both phases to that one source.
        /// </summary>
        private SOURCE? _ProxyField;
        /// <summary>
        /// Static results of the second search phase, kept across dialog instances so the same
        /// track and source can be shown again without searching.
        /// </summary>
        private static List<GlobalDescriptorAdapter> contextField;
        /// <summary>
        /// Static results of the first phase, which are Music163 lookups by the descriptor's
        /// CancelAccount.Item1. InitDescriptor without an argument lists these before contextField.
        /// </summary>
        private static List<GlobalDescriptorAdapter> _GuideField;
        /// <summary>
        /// Taskbar progress helper bound to this form. LoginDescriptor sets it to indeterminate
        /// while searching and back to no progress when done.
        /// </summary>
        private readonly ProductFieldInstance _InstanceField;
        private System.ComponentModel.IContainer modelField;
        private FlowLayoutPanel _StructField;
        private ProccesorTokenExporter _ProducerField;
        private ColumnHeader servicesField;
        private FlowLayoutPanel m_RepositoryField;
        private Button m_SpecificationField;
        private Button m_ProccesorField;
        private FlowLayoutPanel productField;
        private ColumnHeader _ExporterField;
        private ColumnHeader m_PrinterField;
        private ImageList tokenField;
        private ColumnHeader treeField;
        private ColumnHeader managerField;
        private PictureBox factoryInstance;

        public PrinterField()
        {
            // The token source and taskbar helper are created first. CustomizeDescriptor must run
            // before the next three steps because they all use the controls it creates, and
            // ConcatDescriptor then replaces the fixed designer texts with resource strings.
            m_ConsumerField = new CancellationTokenSource();
            _InstanceField = new ProductFieldInstance(this);
            CustomizeDescriptor();
            FillDescriptor();
            ConcatDescriptor();
            MoveDescriptor();
        }

        private CancellationTokenSource RemoveDescriptor()
        {
            return m_ConsumerField;
        }

        public void VerifyDescriptor(
          ExceptionDescriptor v)
        {
            m_FactoryField = v;
        }

        private ExceptionDescriptor AwakeDescriptor()
        {
            return m_FactoryField;
        }

        public void PublishDescriptor(SOURCE? value)
        {
            _ProxyField = value;
        }

        private SOURCE? CalcDescriptor()
        {
            return _ProxyField;
        }

        public GlobalDescriptorAdapter GetSelectedLyric()
        {
            // Expects a selected row; with none, SelectedItems[0] throws. Call it only after the
            // dialog closed with OK, which ReadDescriptor allows only while a row is selected.
            return _ProducerField.SelectedItems[0].Tag as GlobalDescriptorAdapter;
        }

        private static void EnableDescriptor(
          List<GlobalDescriptorAdapter> ident)
        {
            contextField = ident;
        }

        private static List<GlobalDescriptorAdapter> FindDescriptor()
        {
            return contextField;
        }

        private static void InsertDescriptor(
          List<GlobalDescriptorAdapter> spec)
        {
            _GuideField = spec;
        }

        private static List<GlobalDescriptorAdapter> FlushDescriptor()
        {
            return _GuideField;
        }

        private ProductFieldInstance PrintDescriptor()
        {
            return _InstanceField;
        }

        /// <summary>
        /// Empties both cached lists in place rather than dropping them. An empty contextField
        /// makes the Any check in OnShown fail, so the next dialog searches again even for the same
        /// track and source.
        /// </summary>
        public static void SetDescriptor()
        {
            List<GlobalDescriptorAdapter> descriptorList1 = FindDescriptor();
            if (descriptorList1 != null)
                descriptorList1.Clear();
            List<GlobalDescriptorAdapter> descriptorList2 = FlushDescriptor();
            if (descriptorList2 == null)
                return;
            descriptorList2.Clear();
        }

        private void FillDescriptor()
        {
            // Images are cleared and added again after the size change. The order of the adds
            // fixes index 0 as the lrc icon and index 1 as the txt icon, which InitDescriptor
            // relies on.
            tokenField.Images.Clear();
            // Both icon dimensions, starting from the 32 by 32 set in CustomizeDescriptor, and
            // then each column width are passed through DatabaseMapper.RateContainer before use.
            tokenField.ImageSize = new Size(DatabaseMapper.RateContainer(tokenField.ImageSize.Width, false), DatabaseMapper.RateContainer(tokenField.ImageSize.Height, false));
            tokenField.ColorDepth = ColorDepth.Depth24Bit;
            tokenField.TransparentColor = Color.Transparent;
            tokenField.Images.Add("fileext_lrc.png", (Image) DatabaseMapper.QueryContainer("fileext_lrc", tokenField.ImageSize));
            tokenField.Images.Add("fileext_txt.png", (Image) DatabaseMapper.QueryContainer("fileext_txt", tokenField.ImageSize));
            foreach (ColumnHeader column in _ProducerField.Columns)
                column.Width = DatabaseMapper.RateContainer(column.Width, false);
            factoryInstance.Image = (Image) DatabaseMapper.PushContainer("img_wait", false);
        }

        private void ConcatDescriptor()
        {
            // Resource strings replace the designer texts; the first (icon) column keeps its empty
            // header.
            m_ProccesorField.Text = Resources.OK;
            m_SpecificationField.Text = Resources.Cancel;
            servicesField.Text = Resources.ComputePredicate();
            _ExporterField.Text = Resources.title;
            m_PrinterField.Text = Resources.artist;
            managerField.Text = Resources.album;
        }

        private void MoveDescriptor()
        {
            // The list takes the outer panel's full width and its height minus the button bar, so
            // the top-down flow panel holds both without wrapping.
            _ProducerField.Width = m_RepositoryField.Width;
            _ProducerField.Height = m_RepositoryField.Height - _StructField.Height;
            // Centers the button group in the bar. With a 534-pixel bar and the 220-pixel group,
            // the left margin becomes (534 - 220) / 2 = 157.
            int num = (_StructField.Width - productField.Width) / 2;
            productField.Margin = new Padding(num, productField.Margin.Top, 0, productField.Margin.Bottom);
            // Places the wait image at the right end of the bar, reusing its own top margin as the
            // gap to the edge. With a bar of 534, image 32, buttons at X 157 and 220 wide, and top
            // margin 13, the left margin is 534 - 32 - 157 - 220 - 13 = 112.
            int left = _StructField.Width - factoryInstance.Width - productField.Location.X - productField.Width - factoryInstance.Margin.Top;
            factoryInstance.Margin = new Padding(left, factoryInstance.Margin.Top, 0, factoryInstance.Margin.Bottom);
        }

        protected override void OnShown(EventArgs asset)
        {
            base.OnShown(asset);
            // The cache is reused only when second-phase results exist and are non-empty, the
            // source is the same (two null sources count as equal), and title, artist and album
            // all match the previous search.
            if (FindDescriptor() != null && instanceField != null && FindDescriptor().Any<GlobalDescriptorAdapter>()
                && factoryField == CalcDescriptor()
                && AwakeDescriptor().Title == instanceField.Title && AwakeDescriptor().Artist == instanceField.Artist && AwakeDescriptor().Album == instanceField.Album)
            {
                // Cached results are shown at once, so the wait image is hidden and no search
                // starts. The call without an argument lists first-phase hits before second-phase
                // hits.
                factoryInstance.Hide();
                InitDescriptor();
            }
            else
                LoginDescriptor();
            // A "Default" search shows the editor of the lyric source order beside the list.
            if (!CalcDescriptor().HasValue)
                Controls.Add(new SourceListEditor(GlobalDescriptorAdapter.InstantiateComparator(), GlobalDescriptorAdapter.SearchComparator) { Dock = DockStyle.Right });
            // Recorded after the check, so the next dialog compares against this search.
            // LoginDescriptor returns at its first await, which means these are set while the
            // search is still running.
            instanceField = AwakeDescriptor();
            factoryField = CalcDescriptor();
            // Window title such as "Song | Band | Album", built from the descriptor's three
            // fields.
            Text = string.Format("{0} | {1} | {2}", AwakeDescriptor().Title, AwakeDescriptor().Artist, AwakeDescriptor().Album);
        }

        protected override void OnClosed(EventArgs init)
        {
            base.OnClosed(init);
            // Cancels the shared token after the base close. Background work checks it between
            // sources and returns null, and InitDescriptor then adds nothing to the closed form.
            RemoveDescriptor().Cancel();
        }

        private void CalculateDescriptor(
          object info,
          EventArgs selection)
        {
            // Layout is rerun on every size change of the outer panel, so the list size and the
            // button centering follow the window.
            MoveDescriptor();
        }

        private void ReadDescriptor(object instance, EventArgs cont)
        {
            // OK closes only when a row is selected; otherwise the resource text is passed to
            // DatabaseMapper.ReflectContainer and the dialog stays open.
            if (_ProducerField.SelectedItems.Count > 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                DatabaseMapper.ReflectContainer(Resources.ValidateDic());
        }

        private void UpdateDescriptor(object value, EventArgs visitor)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void RestartDescriptor(object res, EventArgs cont)
        {
            // A double-click acts as OK only when it lands on a focused, selected row; empty-area
            // clicks return early.
            if (_ProducerField.FocusedItem == null)
                return;
            if (_ProducerField.SelectedItems.Count <= 0)
                return;
            m_ProccesorField.PerformClick();
        }

        private List<GlobalDescriptorAdapter> ReflectDescriptor(
          SOURCE reference,
          bool issecond,
          List<GlobalDescriptorAdapter> state,
          int num_param2,
          bool calcselection3)
        {
            // Passes int.MaxValue as the count so each source's own cap in SearchLyrics decides
            // the count, together with this dialog's descriptor and token source.
            return SearchLyrics(reference, issecond, AwakeDescriptor(), int.MaxValue, state, num_param2, RemoveDescriptor(), calcselection3);
        }

        public static List<GlobalDescriptorAdapter> SearchLyrics(
          SOURCE last,
          bool regneeded,
          ExceptionDescriptor state,
          int attr2max,
          List<GlobalDescriptorAdapter> pred3,
          int instance4_low,
          CancellationTokenSource reg5,
          bool iscfg6)
        {
            // Each branch builds the query from title and artist joined by a space and trimmed;
            // for example, title "Song" with an empty artist gives "Song". The count is capped at
            // 15 for Music163 and QQ, 8 for Xiami, and 5 for Kugou and Kuwo. MiniLyrics gets title
            // and artist separately and no count. Each searcher lives only for one call and is
            // disposed by its using block, and an unmatched source yields an empty list.
            switch (last)
            {
                case SOURCE.Music163:
                    // Only the Music163 branch uses regneeded and pred3: with regneeded it passes
                    // CancelAccount.Item1 as the extra id, otherwise 0.
                    using (DispatcherTokenExporter searchTokenExporter = new DispatcherTokenExporter(reg5))
                        return searchTokenExporter.ValidateInfo((state.Title + " " + state.Artist).Trim(), Math.Min(15, attr2max), regneeded ? state.CancelAccount.Item1 : 0L, pred3, instance4_low);
                case SOURCE.QQ:
                    using (ValueDescriptor qqMusicSearcher = new ValueDescriptor(reg5))
                        return qqMusicSearcher.ConnectInfo((state.Title + " " + state.Artist).Trim(), Math.Min(15, attr2max), instance4_low);
                case SOURCE.Xiami:
                    using (SchemaDescriptor xiamiMusicSearcher = new SchemaDescriptor(reg5))
                        return xiamiMusicSearcher.InvokeAccount((state.Title + " " + state.Artist).Trim(), Math.Min(8, attr2max), instance4_low);
                case SOURCE.Kugou:
                    using (ObserverContainerCandidate kugouMusicSearcher = new ObserverContainerCandidate(reg5))
                        return kugouMusicSearcher.DestroyModel((state.Title + " " + state.Artist).Trim(), Math.Min(5, attr2max), instance4_low);
                case SOURCE.Kuwo:
                    using (RegistryDescriptorAdapter kuwoMusicSearcher = new RegistryDescriptorAdapter(reg5))
                        return kuwoMusicSearcher.InsertModel((state.Title + " " + state.Artist).Trim(), Math.Min(5, attr2max), instance4_low);
                case SOURCE.MiniLyrics:
                    using (CandidateFieldInstance miniLyricsSearcher = new CandidateFieldInstance(reg5))
                        return miniLyricsSearcher.ManageModel(state.Title, state.Artist, instance4_low);
                default:
                    return new List<GlobalDescriptorAdapter>();
            }
        }

        private List<TokenSystemRole> VisitDescriptor(SOURCE source, int connectionY, bool isutil)
        {
            // The isutil flag is handed on unchanged as comparesetup3.
            return SearchCandidates(source, AwakeDescriptor(), connectionY, RemoveDescriptor(), isutil);
        }

        public static List<TokenSystemRole> SearchCandidates(
          SOURCE def,
          ExceptionDescriptor pred,
          int rule_Position,
          CancellationTokenSource cont2,
          bool comparesetup3)
        {
            // Same dispatch as SearchLyrics, but it returns candidates rather than lyrics. It uses
            // fixed caps of 15, 15, 8, 5 and 5, and fresh empty lists as the last two arguments,
            // while rule_Position carries LoginDescriptor's page counter.
            switch (def)
            {
                case SOURCE.Music163:
                    using (DispatcherTokenExporter searchTokenExporter = new DispatcherTokenExporter(cont2))
                        return searchTokenExporter.SortInfo((pred.Title + " " + pred.Artist).Trim(), 15, 0L, 0, rule_Position, new List<TokenSystemRole>(), new List<TokenSystemRole>());
                case SOURCE.QQ:
                    using (ValueDescriptor qqMusicSearcher = new ValueDescriptor(cont2))
                        return qqMusicSearcher.FindInfo((pred.Title + " " + pred.Artist).Trim(), 15, 0, rule_Position, new List<TokenSystemRole>(), new List<TokenSystemRole>());
                case SOURCE.Xiami:
                    using (SchemaDescriptor xiamiMusicSearcher = new SchemaDescriptor(cont2))
                        return xiamiMusicSearcher.LogoutAccount((pred.Title + " " + pred.Artist).Trim(), 8, 0, rule_Position, new List<TokenSystemRole>(), new List<TokenSystemRole>());
                case SOURCE.Kugou:
                    using (ObserverContainerCandidate kugouMusicSearcher = new ObserverContainerCandidate(cont2))
                        return kugouMusicSearcher.InstantiateModel((pred.Title + " " + pred.Artist).Trim(), 5, 0, rule_Position, new List<TokenSystemRole>(), new List<TokenSystemRole>());
                case SOURCE.Kuwo:
                    using (RegistryDescriptorAdapter kuwoMusicSearcher = new RegistryDescriptorAdapter(cont2))
                        return kuwoMusicSearcher.FlushModel((pred.Title + " " + pred.Artist).Trim(), 5, 0, rule_Position, new List<TokenSystemRole>(), new List<TokenSystemRole>());
                case SOURCE.MiniLyrics:
                    using (CandidateFieldInstance miniLyricsSearcher = new CandidateFieldInstance(cont2))
                        return miniLyricsSearcher.VisitModel(pred.Title, pred.Artist, 0, rule_Position, new List<TokenSystemRole>(), new List<TokenSystemRole>());
                default:
                    return new List<TokenSystemRole>();
            }
        }

        private GlobalDescriptorAdapter ResetDescriptor(TokenSystemRole reference)
        {
            return FetchLyric(reference, AwakeDescriptor(), RemoveDescriptor());
        }

        public static GlobalDescriptorAdapter FetchLyric(
          TokenSystemRole key,
          ExceptionDescriptor visitor,
          CancellationTokenSource pool)
        {
            // The candidate's own source picks the fetcher, so a mixed candidate list from several
            // sources can be resolved one entry at a time.
            SOURCE key1 = key.GetSource();
            switch (key1)
            {
                case SOURCE.Music163:
                    using (DispatcherTokenExporter tokenExporter = new DispatcherTokenExporter(pool))
                        return tokenExporter.TestInfo(key);
                case SOURCE.QQ:
                    using (ValueDescriptor qqMusicSearcher = new ValueDescriptor(pool))
                        return qqMusicSearcher.CallInfo(key);
                case SOURCE.Xiami:
                    using (SchemaDescriptor xiamiMusicSearcher = new SchemaDescriptor(pool))
                        return xiamiMusicSearcher.PopInfo(key);
                case SOURCE.Kugou:
                    using (ObserverContainerCandidate kugouMusicSearcher = new ObserverContainerCandidate(pool))
                        return kugouMusicSearcher.PushModel(key);
                case SOURCE.Kuwo:
                    using (RegistryDescriptorAdapter kuwoMusicSearcher = new RegistryDescriptorAdapter(pool))
                        return kuwoMusicSearcher.PostModel(key);
                case SOURCE.MiniLyrics:
                    // A MiniLyrics candidate already holds its lyric, so no searcher is created.
                    // An unmatched source returns null, which LoginDescriptor skips.
                    return key.GetLyric();
                default:
                    return (GlobalDescriptorAdapter) null;
            }
        }

        private async void LoginDescriptor()
        {
            // The taskbar shows indeterminate progress until the second phase finishes.
            PrintDescriptor().ChangeTag(TaskbarProgressBarStatus.Indeterminate);
            // remaining is the total result budget across all sources. A value of int.MaxValue
            // selects the direct search path in the second phase, and any smaller value selects
            // the scored candidate path.
            int remaining = DatabaseMapper.FindContainer();
            // Per-source budgets, keyed by the SourceItem entries. Each entry must be filled
            // before take uses that source, and the first phase does this.
            Dictionary<SourceItem, int> limits = new Dictionary<SourceItem, int>();
            // take adds at most min(remaining, found.Count, limits[source]) items and charges them
            // to both budgets. With remaining 10, a source limit of 3 and 5 found, it adds 3,
            // leaving remaining 7 and the limit at 0.
            Action<SourceItem, List<GlobalDescriptorAdapter>, List<GlobalDescriptorAdapter>> take = (source, found, results) =>
            {
                List<GlobalDescriptorAdapter> list = found.Take<GlobalDescriptorAdapter>(Math.Min(Math.Min(remaining, found.Count), limits[source])).ToList<GlobalDescriptorAdapter>();
                results.AddRange((IEnumerable<GlobalDescriptorAdapter>) list);
                remaining -= list.Count;
                limits[source] -= list.Count;
            };
            // Nulling contextField first means that nothing shown or checked during the first
            // phase can see second-phase results left by an earlier search.
            EnableDescriptor((List<GlobalDescriptorAdapter>) null);
            InsertDescriptor(await Task.Run<List<GlobalDescriptorAdapter>>(() =>
            {
                // DestroyAccount on the descriptor must return true, otherwise the phase yields
                // null and nothing is listed. A cancelled token gives the same null.
                if (!AwakeDescriptor().DestroyAccount() || RemoveDescriptor().IsCancellationRequested)
                    return (List<GlobalDescriptorAdapter>) null;
                List<GlobalDescriptorAdapter> state = new List<GlobalDescriptorAdapter>();
                if (CalcDescriptor().HasValue)
                {
                    // For a single source only its own limit is set, which is enough because every
                    // later take charges this source. The first phase queries only when that
                    // source is Music163 and CancelAccount.Item1 is positive.
                    SourceItem item = GlobalDescriptorAdapter.InstantiateComparator().Find(s => s.Src == CalcDescriptor());
                    limits[item] = item.GetWebSearchItemsLimit();
                    if (CalcDescriptor() == SOURCE.Music163 && AwakeDescriptor().CancelAccount.Item1 > 0L)
                        take(item, ReflectDescriptor(CalcDescriptor().Value, true, state, 0, false), state);
                }
                else
                {
                    List<SourceItem> sources = GlobalDescriptorAdapter.NewComparator();
                    // With all sources, every limit is filled, because the second phase may charge
                    // any of them.
                    sources.ForEach(s => limits[s] = s.GetWebSearchItemsLimit());
                    SourceItem item;
                    if (AwakeDescriptor().CancelAccount.Item1 > 0L)
                    {
                        // The first phase then queries the enabled Music163 entry, provided the
                        // total budget and that entry's limit are both above zero.
                        if ((item = sources.Find(s => s.Enabled && remaining > 0 && limits[s] > 0 && s.Src == SOURCE.Music163)) != null)
                            take(item, ReflectDescriptor(item.Src, true, state, 0, false), state);
                    }
                }
                return state;
            }, RemoveDescriptor().Token));
            // First-phase hits are listed as soon as they arrive, before the second phase starts.
            if (FlushDescriptor() != null)
                InitDescriptor(FlushDescriptor());
            // page counts the sources queried in the second phase and is passed as the position
            // argument, so the sources get 0, 1, 2 and so on in list order.
            int page = 0;
            // This task is started with CancellationToken.None; it relies on the in-body checks of
            // the shared token.
            EnableDescriptor(await Task.Run<List<GlobalDescriptorAdapter>>(() =>
            {
                if (!AwakeDescriptor().DestroyAccount() || RemoveDescriptor().IsCancellationRequested)
                    return (List<GlobalDescriptorAdapter>) null;
                if (remaining < int.MaxValue)
                {
                    List<TokenSystemRole> tokenSystemRoleList = new List<TokenSystemRole>();
                    if (CalcDescriptor().HasValue)
                    {
                        // A single source is asked for candidates at position 0 with the flag set
                        // to true.
                        tokenSystemRoleList.AddRange((IEnumerable<TokenSystemRole>) VisitDescriptor(CalcDescriptor().Value, 0, true));
                    }
                    else
                    {
                        foreach (SourceItem templateSearch in GlobalDescriptorAdapter.NewComparator())
                        {
                            // Disabled sources are skipped, and once the token is cancelled no
                            // further source is queried.
                            if (!RemoveDescriptor().IsCancellationRequested && templateSearch.Enabled)
                                tokenSystemRoleList.AddRange((IEnumerable<TokenSystemRole>) VisitDescriptor(templateSearch.Src, page++, false));
                        }
                    }
                    if (RemoveDescriptor().IsCancellationRequested)
                        return (List<GlobalDescriptorAdapter>) null;
                    // Drops candidates with the same id as the first first-phase hit, so that
                    // track is not fetched and listed twice.
                    if (FlushDescriptor() != null && FlushDescriptor().Count > 0)
                        tokenSystemRoleList.RemoveAll(cti => cti.GetId() == FlushDescriptor()[0].GetId());
                    // Candidates from all sources are scored against title, artist and album and
                    // sorted by those scores, so the budget goes to the best matches first across
                    // sources.
                    foreach (TokenSystemRole tokenSystemRole in tokenSystemRoleList)
                        tokenSystemRole.ScoreAgainst(AwakeDescriptor().Title, AwakeDescriptor().Artist, AwakeDescriptor().Album);
                    TokenSystemRole.SortByScores(tokenSystemRoleList);
                    List<GlobalDescriptorAdapter> found = new List<GlobalDescriptorAdapter>();
                    foreach (TokenSystemRole candidate in tokenSystemRoleList)
                    {
                        SourceItem sourceItem = GlobalDescriptorAdapter.InstantiateComparator().Find(s => s.Src == candidate.GetSource());
                        // Each candidate is fetched on its own, and only while both the total
                        // budget and its source's limit are above zero. With remaining 2 and a
                        // Kugou limit of 1, the first Kugou candidate is fetched and a second one
                        // is skipped.
                        if (!RemoveDescriptor().IsCancellationRequested && remaining > 0 && limits[sourceItem] > 0)
                        {
                            GlobalDescriptorAdapter descriptorAdapter = ResetDescriptor(candidate);
                            if (descriptorAdapter != null)
                                take(sourceItem, new List<GlobalDescriptorAdapter>() { descriptorAdapter }, found);
                        }
                    }
                    return found;
                }
                // With an unlimited budget, each source is searched directly for full lyrics. The
                // first-phase list is passed as the state argument along with the page counter,
                // and only the single-source call passes true as the last flag.
                List<GlobalDescriptorAdapter> state = new List<GlobalDescriptorAdapter>();
                if (CalcDescriptor().HasValue)
                {
                    SourceItem sourceItem = GlobalDescriptorAdapter.InstantiateComparator().Find(s => s.Src == CalcDescriptor());
                    take(sourceItem, ReflectDescriptor(CalcDescriptor().Value, false, FlushDescriptor(), page++, true), state);
                }
                else
                {
                    foreach (SourceItem sourceItem in GlobalDescriptorAdapter.NewComparator())
                    {
                        if (!RemoveDescriptor().IsCancellationRequested && sourceItem.Enabled && remaining > 0 && limits[sourceItem] > 0)
                            take(sourceItem, ReflectDescriptor(sourceItem.Src, false, FlushDescriptor(), page++, false), state);
                    }
                }
                if (RemoveDescriptor().IsCancellationRequested)
                    return (List<GlobalDescriptorAdapter>) null;
                // Every result receives the descriptor through SetupComparator before the whole
                // list is handed to GlobalDescriptorAdapter.PushComparator.
                foreach (GlobalDescriptorAdapter descriptorAdapter in state)
                    descriptorAdapter.SetupComparator(AwakeDescriptor());
                GlobalDescriptorAdapter.PushComparator(state);
                return state;
            }, CancellationToken.None));
            // Runs once the second phase returns, with results or with null, so the wait image and
            // taskbar state are reset in both cases. Rows are added only for a non-null list.
            factoryInstance.Hide();
            PrintDescriptor().ChangeTag(TaskbarProgressBarStatus.NoProgress);
            if (FindDescriptor() != null)
                InitDescriptor(FindDescriptor());
        }

        private void InitDescriptor(List<GlobalDescriptorAdapter> i = null)
        {
            // With an argument, only that list is shown; without one, both caches are joined with
            // first-phase hits first. Rows are appended and never cleared, so LoginDescriptor's
            // two calls place the phase lists one after the other.
            List<GlobalDescriptorAdapter> descriptorAdapterList = new List<GlobalDescriptorAdapter>();
            if (i != null)
            {
                descriptorAdapterList.AddRange((IEnumerable<GlobalDescriptorAdapter>) i);
            }
            else
            {
                if (FlushDescriptor() != null)
                    descriptorAdapterList.AddRange((IEnumerable<GlobalDescriptorAdapter>) FlushDescriptor());
                if (FindDescriptor() != null)
                    descriptorAdapterList.AddRange((IEnumerable<GlobalDescriptorAdapter>) FindDescriptor());
            }
            // No rows are added once the form is disposed or the token is cancelled, because
            // awaited searches can complete after the dialog was closed.
            if (descriptorAdapterList != null && !IsDisposed && !RemoveDescriptor().IsCancellationRequested)
            {
                foreach (GlobalDescriptorAdapter descriptorAdapter in descriptorAdapterList)
                {
                    ListViewItem listViewItem1 = new ListViewItem("");
                    // Picks the icon. Index 0 is the .lrc image and index 1 the .txt image,
                    // following the order in FillDescriptor. Xiami results are judged by their
                    // ComputeAccount value, and other results by the file extension (.lrc or not).
                    // A result with a null file name gets the lrc icon when HasLyric is true.
                    if (descriptorAdapter.GetSource() == SOURCE.Xiami)
                        listViewItem1.ImageIndex = descriptorAdapter.ComputeAccount() <= 0L ? 1 : 0;
                    else if (descriptorAdapter.ResolveComparator() == null && descriptorAdapter.HasLyric())
                        listViewItem1.ImageIndex = 0;
                    else
                        listViewItem1.ImageIndex = descriptorAdapter.ResolveComparator() == null || !descriptorAdapter.ResolveComparator().ToLower().EndsWith(".lrc") ? 1 : 0;
                    listViewItem1.SubItems.Add(ErrorContainerConsumer.PrepareComparator((Enum) descriptorAdapter.GetSource()));
                    listViewItem1.SubItems.Add(descriptorAdapter.GetTitle());
                    listViewItem1.SubItems.Add(descriptorAdapter.GetArtist());
                    listViewItem1.SubItems.Add(descriptorAdapter.GetAlbum());
                    ListViewItem listViewItem2 = listViewItem1;
                    // The Tag keeps the result object so that GetSelectedLyric can return the
                    // chosen hit after OK.
                    listViewItem2.Tag = (object) descriptorAdapter;
                    _ProducerField.Items.Add(listViewItem2);
                }
            }
        }

        protected override void Dispose(bool istop)
        {
            // modelField owns the image list, so disposing it also releases the icons.
            if (istop && modelField != null)
                modelField.Dispose();
            base.Dispose(istop);
        }

        /// <summary>
        /// Creates and lays out every control with fixed pixel sizes at 96 DPI. AutoScaleMode.Dpi
        /// scales them, and FillDescriptor and MoveDescriptor then adjust icon size, column widths
        /// and positions.
        /// </summary>
        private void CustomizeDescriptor()
        {
            this.modelField = (System.ComponentModel.IContainer) new System.ComponentModel.Container();
            this.m_RepositoryField = new FlowLayoutPanel();
            this._ProducerField = new ProccesorTokenExporter();
            this.treeField = new ColumnHeader();
            this.servicesField = new ColumnHeader();
            this._ExporterField = new ColumnHeader();
            this.m_PrinterField = new ColumnHeader();
            this.managerField = new ColumnHeader();
            this.tokenField = new ImageList(this.modelField);
            this._StructField = new FlowLayoutPanel();
            this.productField = new FlowLayoutPanel();
            this.m_ProccesorField = new Button();
            this.m_SpecificationField = new Button();
            this.factoryInstance = new PictureBox();
            // Layout is suspended while children and sizes are set, and it is resumed at the end
            // so the panels lay out once.
            this.m_RepositoryField.SuspendLayout();
            this._StructField.SuspendLayout();
            this.productField.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.factoryInstance).BeginInit();
            this.SuspendLayout();
            this.m_RepositoryField.Controls.Add((Control) this._ProducerField);
            this.m_RepositoryField.Controls.Add((Control) this._StructField);
            this.m_RepositoryField.Dock = DockStyle.Fill;
            this.m_RepositoryField.FlowDirection = FlowDirection.TopDown;
            this.m_RepositoryField.Location = new Point(0, 0);
            this.m_RepositoryField.Name = "flowLayoutPanel1";
            this.m_RepositoryField.Size = new Size(684, 661);
            this.m_RepositoryField.TabIndex = 0;
            this.m_RepositoryField.WrapContents = false;
            // The resize hook on the outer panel keeps MoveDescriptor's sizes and margins current.
            this.m_RepositoryField.SizeChanged += new EventHandler(this.CalculateDescriptor);
            this._ProducerField.Columns.AddRange(new ColumnHeader[5]
            {
        this.treeField,
        this.servicesField,
        this._ExporterField,
        this.m_PrinterField,
        this.managerField
            });
            this._ProducerField.FullRowSelect = true;
            this._ProducerField.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this._ProducerField.HideSelection = false;
            this._ProducerField.Location = new Point(0, 0);
            this._ProducerField.Margin = new Padding(0);
            // Single selection, so SelectedItems[0] in GetSelectedLyric is the only chosen row.
            this._ProducerField.MultiSelect = false;
            this._ProducerField.Name = "listView1";
            this._ProducerField.Size = new Size(534, 549);
            // The small image list provides the per-row icons chosen by ImageIndex in
            // InitDescriptor.
            this._ProducerField.SmallImageList = this.tokenField;
            this._ProducerField.TabIndex = 0;
            this._ProducerField.UseCompatibleStateImageBehavior = false;
            this._ProducerField.View = View.Details;
            this._ProducerField.DoubleClick += new EventHandler(this.RestartDescriptor);
            this.treeField.Text = "";
            this.treeField.Width = 40;
            this.servicesField.Text = "Source";
            this.servicesField.Width = 70;
            this._ExporterField.Text = "Title";
            this._ExporterField.Width = 180;
            this.m_PrinterField.Text = "Artist";
            this.m_PrinterField.Width = 180;
            this.managerField.Text = "Album";
            this.managerField.Width = 180;
            this.tokenField.ColorDepth = ColorDepth.Depth24Bit;
            this.tokenField.ImageSize = new Size(32, 32);
            this.tokenField.TransparentColor = Color.Transparent;
            this._StructField.Controls.Add((Control) this.productField);
            this._StructField.Controls.Add((Control) this.factoryInstance);
            this._StructField.Dock = DockStyle.Fill;
            this._StructField.Location = new Point(0, 549);
            this._StructField.Margin = new Padding(0);
            this._StructField.Name = "flowLayoutPanel2";
            this._StructField.Size = new Size(534, 60);
            this._StructField.TabIndex = 7;
            this._StructField.WrapContents = false;
            this.productField.Controls.Add((Control) this.m_ProccesorField);
            this.productField.Controls.Add((Control) this.m_SpecificationField);
            this.productField.Location = new Point(0, 12);
            this.productField.Margin = new Padding(0, 12, 0, 0);
            this.productField.Name = "flowLayoutPanel3";
            this.productField.Size = new Size(220, 35);
            this.productField.TabIndex = 6;
            this.m_ProccesorField.Location = new Point(0, 0);
            this.m_ProccesorField.Margin = new Padding(0);
            this.m_ProccesorField.Name = "btnOK";
            this.m_ProccesorField.Size = new Size(100, 35);
            this.m_ProccesorField.TabIndex = 1;
            this.m_ProccesorField.Text = "OK";
            this.m_ProccesorField.UseVisualStyleBackColor = true;
            // OK and Cancel set DialogResult and close; the double-click handler reuses OK through
            // PerformClick, so both paths share the selection check.
            this.m_ProccesorField.Click += new EventHandler(this.ReadDescriptor);
            this.m_SpecificationField.Location = new Point(120, 0);
            this.m_SpecificationField.Margin = new Padding(20, 0, 0, 0);
            this.m_SpecificationField.Name = "btnCancel";
            this.m_SpecificationField.Size = new Size(100, 35);
            this.m_SpecificationField.TabIndex = 2;
            this.m_SpecificationField.Text = "Cancel";
            this.m_SpecificationField.UseVisualStyleBackColor = true;
            this.m_SpecificationField.Click += new EventHandler(this.UpdateDescriptor);
            // Designer wait image, which FillDescriptor replaces; MoveDescriptor positions it to
            // the right of the buttons.
            this.factoryInstance.Image = (Image) Resources.img_wait;
            this.factoryInstance.Location = new Point(220, 13);
            this.factoryInstance.Margin = new Padding(0, 13, 0, 0);
            this.factoryInstance.Name = "pbProgress";
            this.factoryInstance.Size = new Size(32, 32);
            this.factoryInstance.SizeMode = PictureBoxSizeMode.Zoom;
            this.factoryInstance.TabIndex = 7;
            this.factoryInstance.TabStop = false;
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(684, 661);
            this.Controls.Add((Control) this.m_RepositoryField);
            this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            // The minimum size keeps the list and the button bar usable, since MoveDescriptor
            // subtracts the bar height from the panel height.
            this.MinimumSize = new Size(350, 500);
            this.Name = "FormLyricSearch";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Search Lyric from network";
            this.m_RepositoryField.ResumeLayout(false);
            this._StructField.ResumeLayout(false);
            this.productField.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) this.factoryInstance).EndInit();
            this.ResumeLayout(false);
        }
    }
}
