/*
 * Runs a lyric search dialog for the track set through FillMock, lists the results and returns the
 * chosen one through RunMock. When the form is first shown, StartSearch works in two background
 * phases. The first is a direct SOURCE.Music163 lookup, made when the track's ClonePredicate.Item1
 * is positive; its rows are kept as the matched results. The second is either a
 * candidate-then-download pass or a direct lyric search across sources, capped by a global count
 * and by per-source limits. CallMock, LoginMock and StopMock each pick the client for one SOURCE,
 * create it with the form's cancellation source and dispose it after a single call. Results, the
 * last track and the last source are held in static fields, so showing the dialog again for the
 * same query redisplays them without searching.
 */
using Fkosoft;
using MusicTag;
using MusicTag.Annotations;
using MusicTag.Base;
using MusicTag.Containers;
using MusicTag.Database;
using MusicTag.Descriptors;
using MusicTag.Expressions;
using MusicTag.Messages;
using MusicTag.Parsers;
using MusicTag.Readers;
using MusicTagWinApp.Common;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Web;
using MusicTagWinApp.Win32.Taskbar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTagWinApp.Consumers
{
    internal class IndexerQueue : Form
    {
        /// <summary>
        /// Created once per form and cancelled in OnClosed. Background steps poll it, and
        /// ShowResults checks it, so a closed form stops adding rows.
        /// </summary>
        private readonly CancellationTokenSource m_Cancellation = new CancellationTokenSource();
        /// <summary>
        /// Drives the taskbar progress state: StartSearch sets Indeterminate at the start and
        /// NoProgress when the search ends.
        /// </summary>
        private readonly MusicTag.Containers.FilterQueue m_Taskbar;

        /// Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IndexerQueue()
        {
            // Built from this form before the controls exist.
            m_Taskbar = new MusicTag.Containers.FilterQueue(this);
            InitializeComponent();
            // ArrangeLayout reads control sizes, so it has to run after InitializeComponent has
            // created the controls.
            ArrangeLayout();

            // Runs after InitializeComponent, so these resource texts replace the designer's fixed
            // button and column captions.
            LocalizeControls();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalizeControls()
        {
            btnOK.Text = Resources.OK;
            btnCancel.Text = Resources.Cancel;
            columnHeader2.Text = MusicTagWinApp.Properties.Resources.DisableBridge();
            columnHeader3.Text = Resources.title;
            columnHeader4.Text = Resources.artist;
            columnHeader5.Text = Resources.album;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ArrangeLayout()
        {
            // The list takes the full panel width and every pixel of height above the button
            // strip. At the designer size that is 661 - 60 = 601.
            listView1.Width = flowLayoutPanel1.Width;
            listView1.Height = flowLayoutPanel1.Height - flowLayoutPanel2.Height;
            // Centres the button panel inside the bottom strip. With widths 534 and 220 the left
            // margin is (534 - 220) / 2 = 157.
            int margin = (flowLayoutPanel2.Width - flowLayoutPanel3.Width) / 2;
            flowLayoutPanel3.Margin = new Padding(margin, flowLayoutPanel3.Margin.Top, 0, flowLayoutPanel3.Margin.Bottom);

            // Pushes the progress label toward the right end of the strip by filling the space
            // left after the buttons. The label's top margin is reused as the gap at the right
            // edge.
            margin = flowLayoutPanel2.Width - lblProgress.Width - flowLayoutPanel3.Location.X - flowLayoutPanel3.Width - lblProgress.Margin.Top;
            lblProgress.Margin = new Padding(margin, lblProgress.Margin.Top, 0, lblProgress.Margin.Bottom);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // A repeat query needs three things: stored results that are not empty, the same
            // source, and the same title, artist and album as the track shown last time.
            bool isSameQuery = false;
            //if the same query, do not search again.
            if (GetSearchResults() != null && s_LastTrack != null && GetSearchResults().Any())
            {
                // All three text fields must match. A change to any one of them starts a fresh
                // search.
                if (s_LastSource == GetSource() && GetTrack().Title == s_LastTrack.Title && GetTrack().Artist == s_LastTrack.Artist && GetTrack().Album == s_LastTrack.Album)
                {
                    lblProgress.Hide();
                    // Passing null makes ShowResults merge the stored matched and search lists
                    // instead of taking one list.
                    ShowResults(null);
                    isSameQuery = true;
                }
            }
            if (!isSameQuery)
            {
                StartSearch();
            }
            // Recorded after either path, so the next dialog compares against this query. The
            // track must be set through FillMock before the form is shown, because
            // GetTrack().Title is read here.
            s_LastTrack = GetTrack();
            s_LastSource = GetSource();
            Text = GetTrack().Title + " | " + GetTrack().Artist + " | " + GetTrack().Album;
        }

        /// <summary>  
        /// Save Action Cancelation status when closing form 
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Signals every pending search step to stop. It also makes ShowResults skip any rows
            // that arrive later.
            GetCancellation().Cancel();
        }

        //<summary> 
        //Resize flowLayout ListView width on SizeChanged 
        //</summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            ArrangeLayout();
        }

        //<summary> 
        //OK button Click: exit from Form
        //</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK only closes the dialog when a row is selected, which is the precondition RunMock
            // depends on.
            if (listView1.SelectedItems.Count > 0)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            else
            {
                // With no selection, a resource string is passed to
                // Common.IdentifierMock.CustomizeInterceptor and the form stays open.
                Common.IdentifierMock.CustomizeInterceptor(Resources.FillConnection());
            }
        }

        //<summary> 
        //Cancel button Click: cancellation from Form
        //</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        //<summary> 
        //ListView CellClick (via double Click)
        //</summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click goes through btnOK, so it follows the same selection rule and the
            // same close path.
            if (listView1.FocusedItem != null && listView1.SelectedItems.Count > 0)
            {
                btnOK.PerformClick();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<SpecificationDatabaseExpression> SearchLyrics(SOURCE source, bool useTrackId, List<SpecificationDatabaseExpression> results, int index, bool isSingleSource)
        {
            // int.MaxValue lets each source's own cap win inside CallMock's Math.Min: 15 for
            // Music163 and QQ, 8 for Xiami, 5 for Kugou and Kuwo.
            return CallMock(source, useTrackId, GetTrack(), int.MaxValue, results, index, GetCancellation(), isSingleSource);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<SpecificationDatabaseExpression> CallMock(SOURCE spec, bool ismap, ExceptionQueueConsumer consumer, int position_reg2, List<SpecificationDatabaseExpression> col3, int size_value4, CancellationTokenSource cont5, bool injectinfo6)
        {
            // Each branch builds its query from the title and the artist joined by a space and
            // trimmed. For example, title "Song" with an empty artist gives "Song".
            switch (spec)
            {
                case SOURCE.Music163:
                    using (PrinterModel ws163 = new PrinterModel(cont5))
                    {
                        // Only this branch reads ismap: it passes ClonePredicate.Item1 when ismap
                        // is true and 0L otherwise.
                        return ws163.InstantiateConsumer((consumer.Title + " " + consumer.Artist).Trim(), Math.Min(15, position_reg2), ismap ? consumer.ClonePredicate.Item1 : 0L, col3, size_value4);
                    }
                case SOURCE.QQ:
                    using (WatcherConsumerReader qq = new WatcherConsumerReader(cont5))
                    {
                        return qq.DefineConsumer((consumer.Title + " " + consumer.Artist).Trim(), Math.Min(15, position_reg2), size_value4);
                    }
                case SOURCE.Xiami:
                    using (PageMock xiami = new PageMock(cont5))
                    {
                        return xiami.FindPredicate((consumer.Title + " " + consumer.Artist).Trim(), Math.Min(8, position_reg2), size_value4);
                    }
                case SOURCE.Kugou:
                    using (CreatorModel kugou = new CreatorModel(cont5))
                    {
                        return kugou.CustomizeClient((consumer.Title + " " + consumer.Artist).Trim(), consumer.VisitPredicate(), Math.Min(5, position_reg2), size_value4);
                    }
                case SOURCE.Kuwo:
                    using (WriterModel kuwo = new WriterModel(cont5))
                    {
                        return kuwo.FlushClient((consumer.Title + " " + consumer.Artist).Trim(), Math.Min(5, position_reg2), size_value4);
                    }
                case SOURCE.MiniLyrics:
                    using (ComposerRecordDescriptor minilyrics = new ComposerRecordDescriptor(cont5))
                    {
                        // MiniLyrics receives the title and the artist as separate values and
                        // takes no count cap.
                        return minilyrics.ReflectConsumer(consumer.Title, consumer.Artist, size_value4);
                    }
                default:
                    // Unlisted sources produce an empty list rather than null, so callers can pass
                    // the result straight to TakeResults.
                    return new List<SpecificationDatabaseExpression>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<EventQueueConsumer> SearchCandidates(SOURCE source, int index, bool isSingleSource)
        {
            // Forwards the index as LoginMock's filterend.
            return LoginMock(source, GetTrack(), index, GetCancellation(), isSingleSource);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<EventQueueConsumer> LoginMock(SOURCE v, ExceptionQueueConsumer cont, int filterend, CancellationTokenSource key2, bool isitem3)
        {
            // Counts are fixed per source here (15, 15, 8, 5, 5), and each call receives two new
            // empty lists.
            switch (v)
            {
                case SOURCE.Music163:
                    using (PrinterModel ws163 = new PrinterModel(key2))
                    {
                        return ws163.EnableConsumer((cont.Title + " " + cont.Artist).Trim(), 15, 0L, 0, filterend, new List<EventQueueConsumer>(), new List<EventQueueConsumer>());
                    }
                case SOURCE.QQ:
                    using (WatcherConsumerReader qq = new WatcherConsumerReader(key2))
                    {
                        return qq.ResetConsumer((cont.Title + " " + cont.Artist).Trim(), 15, 0, filterend, new List<EventQueueConsumer>(), new List<EventQueueConsumer>());
                    }
                case SOURCE.Xiami:
                    using (PageMock xiami = new PageMock(key2))
                    {
                        return xiami.SetupPredicate((cont.Title + " " + cont.Artist).Trim(), 8, 0, filterend, new List<EventQueueConsumer>(), new List<EventQueueConsumer>());
                    }
                case SOURCE.Kugou:
                    using (CreatorModel kugou = new CreatorModel(key2))
                    {
                        return kugou.CalculateClient((cont.Title + " " + cont.Artist).Trim(), cont.VisitPredicate(), 5, 0, filterend, new List<EventQueueConsumer>(), new List<EventQueueConsumer>());
                    }
                case SOURCE.Kuwo:
                    using (WriterModel kuwo = new WriterModel(key2))
                    {
                        return kuwo.ChangeClient((cont.Title + " " + cont.Artist).Trim(), 5, 0, filterend, new List<EventQueueConsumer>(), new List<EventQueueConsumer>());
                    }
                case SOURCE.MiniLyrics:
                    using (ComposerRecordDescriptor minilyrics = new ComposerRecordDescriptor(key2))
                    {
                        return minilyrics.PublishConsumer(cont.Title, cont.Artist, 0, filterend, new List<EventQueueConsumer>(), new List<EventQueueConsumer>());
                    }
                default:
                    return new List<EventQueueConsumer>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SpecificationDatabaseExpression DownloadLyric(EventQueueConsumer candidate)
        {
            return StopMock(candidate, GetTrack(), GetCancellation());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SpecificationDatabaseExpression StopMock(EventQueueConsumer param, ExceptionQueueConsumer second, CancellationTokenSource dir)
        {
            // The client is chosen from the candidate's own source, not from the form's selected
            // source.
            SOURCE source = param.PrepareRecord();
            switch (source)
            {
                case SOURCE.Music163:
                    using (PrinterModel ws163 = new PrinterModel(dir))
                    {
                        return ws163.CallConsumer(param);
                    }
                case SOURCE.QQ:
                    using (WatcherConsumerReader qq = new WatcherConsumerReader(dir))
                    {
                        return qq.ConcatConsumer(param);
                    }
                case SOURCE.Xiami:
                    using (PageMock xiami = new PageMock(dir))
                    {
                        return xiami.SelectPredicate(param);
                    }
                case SOURCE.Kugou:
                    using (CreatorModel kugou = new CreatorModel(dir))
                    {
                        return kugou.PushClient(param);
                    }
                case SOURCE.Kuwo:
                    using (WriterModel kuwo = new WriterModel(dir))
                    {
                        return kuwo.PostClient(param);
                    }
                case SOURCE.MiniLyrics:
                    // MiniLyrics candidates produce their row through WriteDatabase without
                    // opening a client.
                    return param.WriteDatabase();
                default:
                    // A null result is skipped by StartSearch's download loop.
                    return null;
            }
        }


        /// <summary>
        /// async void on the UI thread. Work between the awaits runs on the thread pool, while the
        /// display calls after each await come back to the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void StartSearch()
        {
            GetTaskbar().SearchParameter(TaskbarProgressBarStatus.Indeterminate);
            // This is the global budget shared by both phases. Its value also selects the
            // phase-two mode at the remaining < int.MaxValue check.
            int remaining = IdentifierMock.VisitInterceptor();
            var sourceLimits = new Dictionary<SourceItem, int>();
            void TakeResults(SourceItem source, List<SpecificationDatabaseExpression> found, List<SpecificationDatabaseExpression> target)
            {
                // Takes the smallest of the remaining budget, the number of rows found and the
                // source's own limit. For example, with remaining 10, 4 found and a limit of 3, it
                // adds 3 rows, leaving remaining at 7 and the limit at 0.
                var taken = found.Take(Math.Min(Math.Min(remaining, found.Count), sourceLimits[source])).ToList();
                target.AddRange(taken);
                remaining -= taken.Count;
                sourceLimits[source] -= taken.Count;
            }

            // Cleared first so that a failed or cancelled run leaves no stale search list behind.
            SetSearchResults(null);
            var lrcTask1 = Task.Run(() =>
            {
                // A null return here makes the form show no matched rows at all.
                if (!GetTrack().NewPredicate() || GetCancellation().IsCancellationRequested)
                {
                    return null;
                }

                var filter = new List<SpecificationDatabaseExpression>();
                if (GetSource() != null)
                {
                    var sourceItem = SpecificationDatabaseExpression.LogoutDatabase().Find(r => r.Src == GetSource());
                    // When one source is chosen, only that source gets a limit entry.
                    sourceLimits[sourceItem] = sourceItem.GetWebSearchItemsLimit();
                    if (GetSource() == SOURCE.Music163 && GetTrack().ClonePredicate.Item1 > 0)
                    {
                        TakeResults(sourceItem, SearchLyrics(GetSource().Value, true, filter, 0, false), filter);
                    }
                }
                else
                {
                    var sourceItems = SpecificationDatabaseExpression.ManageDatabase();
                    sourceItems.ForEach(item => sourceLimits[item] = item.GetWebSearchItemsLimit());
                    // Find returns null when no enabled Music163 item still has budget, so the
                    // pattern fails and the lookup is skipped.
                    if (GetTrack().ClonePredicate.Item1 > 0 && sourceItems.Find(r => r.Enabled && remaining > 0 && sourceLimits[r] > 0 && r.Src == SOURCE.Music163) is SourceItem ssItem)
                    {
                        TakeResults(ssItem, SearchLyrics(ssItem.Src, true, filter, 0, false), filter);
                    }
                }

                return filter;
            }, GetCancellation().Token);

            // Matched rows are shown as soon as phase one ends, before the broader search begins.
            SetMatchedResults(await lrcTask1);

            if (GetMatchedResults() != null)
            {
                ShowResults(GetMatchedResults());
            }

            // Counts only the sources actually queried. If source A is disabled and B and C are
            // enabled, B gets 0 and C gets 1.
            int sourceIndex = 0;
            // Given CancellationToken.None, so cancellation is noticed only through the
            // IsCancellationRequested checks inside.
            var lrcTask2 = Task.Run(() =>
            {
                if (!GetTrack().NewPredicate() || GetCancellation().IsCancellationRequested)
                {
                    return null;
                }

                // A finite budget selects the candidate pass, where each lyric is downloaded one
                // at a time. The unlimited case searches for lyrics directly.
                if (remaining < int.MaxValue)
                {
                    var lrc = new List<EventQueueConsumer>();
                    if (GetSource() != null)
                    {
                        _ = SpecificationDatabaseExpression.LogoutDatabase().Find(r => r.Src == GetSource());
                        lrc.AddRange(SearchCandidates(GetSource().Value, 0, true));
                    }
                    else
                    {
                        foreach (SourceItem sitem in SpecificationDatabaseExpression.ManageDatabase())
                        {
                            if (!GetCancellation().IsCancellationRequested && sitem.Enabled)
                            {
                                lrc.AddRange(SearchCandidates(sitem.Src, sourceIndex++, false));
                            }
                        }
                    }

                    if (GetCancellation().IsCancellationRequested)
                    {
                        return null;
                    }

                    if (GetMatchedResults() != null && GetMatchedResults().Count > 0)
                    {
                        // Drops candidates whose ValidateRecord equals the first matched row's
                        // StopDatabase value, so phase one's hit is not fetched again.
                        _ = lrc.RemoveAll(cti => cti.ValidateRecord() == GetMatchedResults()[0].StopDatabase());
                    }

                    foreach (var candidate in lrc)
                    {
                        // Every candidate receives the track's title, artist and album before the
                        // whole list is passed to EventQueueConsumer.DeleteRecord. The download
                        // loop then walks lrc as it stands after that call.
                        candidate.ListRecord(GetTrack().Title, GetTrack().Artist, GetTrack().Album);
                    }
                    EventQueueConsumer.DeleteRecord(lrc);

                    var filter = new List<SpecificationDatabaseExpression>();
                    foreach (EventQueueConsumer lf in lrc)
                    {
                        var lfRow = SpecificationDatabaseExpression.LogoutDatabase().Find(r => r.Src == lf.PrepareRecord());
                        // Each download uses up one unit of both the global budget and that
                        // source's limit. Once either reaches zero, later candidates from that
                        // source are passed over.
                        if (!GetCancellation().IsCancellationRequested && remaining > 0 && sourceLimits[lfRow] > 0)
                        {
                            SpecificationDatabaseExpression row;
                            if ((row = DownloadLyric(lf)) != null)
                            {
                                TakeResults(lfRow, new List<SpecificationDatabaseExpression> { row }, filter);
                            }
                        }
                    }
                    return filter;
                }
                else
                {
                    var list1 = new List<SpecificationDatabaseExpression>();
                    if (GetSource() != null)
                    {
                        var rr = SpecificationDatabaseExpression.LogoutDatabase().Find(r => r.Src == GetSource());
                        // Here the matched results go in as the list argument of CallMock.
                        TakeResults(rr, SearchLyrics(GetSource().Value, false, GetMatchedResults(), sourceIndex++, true), list1);
                    }
                    else
                    {
                        foreach (SourceItem sitem in SpecificationDatabaseExpression.ManageDatabase())
                        {
                            if (!GetCancellation().IsCancellationRequested && sitem.Enabled && remaining > 0 && sourceLimits[sitem] > 0)
                            {
                                TakeResults(sitem, SearchLyrics(sitem.Src, false, GetMatchedResults(), sourceIndex++, false), list1);
                            }
                        }
                    }

                    if (GetCancellation().IsCancellationRequested)
                    {
                        return null;
                    }
                    foreach (var result in list1)
                    {
                        // Every row gets the track through InstantiateDatabase before
                        // OrderDatabase is applied to the whole list.
                        result.InstantiateDatabase(GetTrack());
                    }
                    SpecificationDatabaseExpression.OrderDatabase(list1);
                    return list1;
                }
            }, CancellationToken.None);

            SetSearchResults(await lrcTask2);
            lblProgress.Hide();
            // Reached whether or not results came back, so the spinner and the taskbar state are
            // always reset once the second phase finishes.
            GetTaskbar().SearchParameter(TaskbarProgressBarStatus.NoProgress);

            if (GetSearchResults() != null)
            {
                // The list view is appended to, not cleared, so matched rows stay above the search
                // rows.
                ShowResults(GetSearchResults());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowResults(List<SpecificationDatabaseExpression> results = null)
        {
            List<SpecificationDatabaseExpression> items = new List<SpecificationDatabaseExpression>();
            // A non-null argument shows just that list. Null shows the matched list and then the
            // search list, as on a repeated query.
            if (results != null)
            {
                items.AddRange(results);
            }
            else
            {
                if (GetMatchedResults() != null)
                {
                    items.AddRange(GetMatchedResults());
                }
                if (GetSearchResults() != null)
                {
                    items.AddRange(GetSearchResults());
                }
            }

            // Rows are added only while the form is alive and not cancelled, because results can
            // arrive after the dialog has closed.
            if (items != null && !IsDisposed && !GetCancellation().IsCancellationRequested)
            {
                foreach (SpecificationDatabaseExpression i in items)
                {
                    ListViewItem lvitem = new ListViewItem("");
                    // Image 0 is the lrc icon and image 1 the txt icon. Xiami rows use the lrc
                    // icon when CheckDatabase() is above zero.
                    if (i.TestDatabase() == SOURCE.Xiami)
                    {
                        lvitem.ImageIndex = i.CheckDatabase() > 0 ? 0 : 1;
                    }
                    else if (i.VisitDatabase() == null && i.CompareDatabase())
                    {
                        lvitem.ImageIndex = 0;
                    }
                    else if (i.VisitDatabase() != null && i.VisitDatabase().ToLower().EndsWith(".lrc"))
                    {
                        lvitem.ImageIndex = 0;
                    }
                    else
                    {
                        lvitem.ImageIndex = 1;
                    }

                    // The four sub-items fill the Source, Title, Artist and Album columns in that
                    // order. The first column holds only the icon.
                    lvitem.SubItems.Add(ParamsMockEntry.DeleteDatabase(i.TestDatabase()));
                    lvitem.SubItems.Add(i.PrepareDatabase());
                    lvitem.SubItems.Add(i.ValidateDatabase());
                    lvitem.SubItems.Add(i.CancelDatabase());
                    // RunMock reads the chosen row back from Tag.
                    lvitem.Tag = i;
                    listView1.Items.Add(lvitem);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The list sits above flowLayoutPanel2 in a top-down panel; flowLayoutPanel2 holds the
        /// button panel and the progress label. The panel's SizeChanged hook is what reruns
        /// ArrangeLayout when the form is resized.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexerQueue));
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            listView1 = new MusicTag.Annotations.TemplateInterceptorAnnotation();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            columnHeader5 = new System.Windows.Forms.ColumnHeader();
            imageList1 = new System.Windows.Forms.ImageList(components);
            flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            lblProgress = new System.Windows.Forms.Label();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            SuspendLayout();
            //
            // flowLayoutPanel1
            //
            flowLayoutPanel1.Controls.Add(listView1);
            flowLayoutPanel1.Controls.Add(flowLayoutPanel2);
            flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(684, 661);
            flowLayoutPanel1.TabIndex = 0;
            flowLayoutPanel1.WrapContents = false;
            flowLayoutPanel1.SizeChanged += flowLayoutPanel1_SizeChanged;
            //
            // listView1
            //
            listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                columnHeader1,
                columnHeader2,
                columnHeader3,
                columnHeader4,
                columnHeader5});
            listView1.FullRowSelect = true;
            listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listView1.HideSelection = false;
            listView1.Location = new System.Drawing.Point(0, 0);
            listView1.Margin = new System.Windows.Forms.Padding(0);
            listView1.MultiSelect = false;
            listView1.Name = "listView1";
            listView1.Size = new System.Drawing.Size(534, 549);
            listView1.SmallImageList = imageList1;
            listView1.TabIndex = 0;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = System.Windows.Forms.View.Details;
            listView1.DoubleClick += listView1_DoubleClick;
            //
            // columnHeader1
            //
            columnHeader1.Text = "";
            columnHeader1.Width = 40;
            //
            // columnHeader2
            //
            columnHeader2.Text = "Source";
            columnHeader2.Width = 70;
            //
            // columnHeader3
            //
            columnHeader3.Text = "Title";
            columnHeader3.Width = 180;
            //
            // columnHeader4
            //
            columnHeader4.Text = "Artist";
            columnHeader4.Width = 180;
            //
            // columnHeader5
            //
            columnHeader5.Text = "Album";
            columnHeader5.Width = 180;
            //
            // imageList1
            //
            imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            imageList1.Images.SetKeyName(0, "fileext_lrc.png");
            imageList1.Images.SetKeyName(1, "fileext_txt.png");
            //
            // flowLayoutPanel2
            //
            flowLayoutPanel2.Controls.Add(flowLayoutPanel3);
            flowLayoutPanel2.Controls.Add(lblProgress);
            flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanel2.Location = new System.Drawing.Point(0, 549);
            flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new System.Drawing.Size(534, 60);
            flowLayoutPanel2.TabIndex = 7;
            flowLayoutPanel2.WrapContents = false;
            //
            // flowLayoutPanel3
            //
            flowLayoutPanel3.Controls.Add(btnOK);
            flowLayoutPanel3.Controls.Add(btnCancel);
            flowLayoutPanel3.Location = new System.Drawing.Point(0, 12);
            flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            flowLayoutPanel3.Size = new System.Drawing.Size(220, 35);
            flowLayoutPanel3.TabIndex = 6;
            //
            // btnOK
            //
            btnOK.Location = new System.Drawing.Point(0, 0);
            btnOK.Margin = new System.Windows.Forms.Padding(0);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(100, 35);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            //
            // btnCancel
            //
            btnCancel.Location = new System.Drawing.Point(120, 0);
            btnCancel.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(100, 35);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            //
            // lblProgress
            //
            lblProgress.Image = Resources.UpdateDefinition();
            lblProgress.Location = new System.Drawing.Point(220, 12);
            lblProgress.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
            lblProgress.Name = "lblProgress";
            lblProgress.Size = new System.Drawing.Size(32, 32);
            lblProgress.TabIndex = 7;
            //
            // FormLyricSearch
            //
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(684, 661);
            Controls.Add(flowLayoutPanel1);
            Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            0);
            MinimumSize = new System.Drawing.Size(350, 500);
            Name = "FormLyricSearch";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Search Lyric from network";
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel3.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// The result lists are static, so every instance of the form shares them, and they outlive
        /// any one dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetSearchResults(List<SpecificationDatabaseExpression> results) { s_SearchResults = results; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<SpecificationDatabaseExpression> GetSearchResults() { return s_SearchResults; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetMatchedResults(List<SpecificationDatabaseExpression> results) { s_MatchedResults = results; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<SpecificationDatabaseExpression> GetMatchedResults() { return s_MatchedResults; }
        /// <summary>
        /// Empties the stored lists in place rather than nulling them. The next OnShown then finds
        /// them empty and searches again, even for the same query.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AwakeMock()
        {
            if (GetSearchResults() != null)
            {
                GetSearchResults().Clear();
            }
            if (GetMatchedResults() != null)
            {
                GetMatchedResults().Clear();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MusicTag.Containers.FilterQueue GetTaskbar() { return m_Taskbar; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CancellationTokenSource GetCancellation() { return m_Cancellation; }
        /// <summary>
        /// Must be called before the form is shown, because OnShown and StartSearch dereference the
        /// track.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillMock(ExceptionQueueConsumer spec) { m_Track = spec; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ExceptionQueueConsumer GetTrack() { return m_Track; }
        /// <summary>
        /// Null means every source from ManageDatabase is searched, filtered by each item's Enabled
        /// flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectMock(SOURCE? setup) { m_Source = setup; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SOURCE? GetSource() { return m_Source; }
        /// <summary>
        /// Expects a selected row, which only an OK close guarantees. It returns null if the Tag is
        /// not a SpecificationDatabaseExpression.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpecificationDatabaseExpression RunMock() { return listView1.SelectedItems[0].Tag as SpecificationDatabaseExpression; }
        private ExceptionQueueConsumer m_Track;
        private SOURCE? m_Source;
        private static List<SpecificationDatabaseExpression> s_SearchResults;
        private static List<SpecificationDatabaseExpression> s_MatchedResults;
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private TemplateInterceptorAnnotation listView1;
        private ColumnHeader columnHeader3;
        private FlowLayoutPanel flowLayoutPanel3;
        private Button btnOK;
        private Button btnCancel;
        private FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label lblProgress;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        /// <summary>
        /// Static along with s_LastTrack, so the query from the previous dialog is remembered for
        /// the repeat check in OnShown.
        /// </summary>
        private static System.Nullable<MusicTagWinApp.Web.SOURCE> s_LastSource;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private static MusicTag.Parsers.ExceptionQueueConsumer s_LastTrack;
    }
}
