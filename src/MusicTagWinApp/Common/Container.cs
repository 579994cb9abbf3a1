/*
 * Runs a dialog where the user picks which tags to fill automatically: cover, lyrics and text
 * fields, each with a write mode and an overwrite flag, plus a web search thread count and a
 * lyrics title filter. OK saves these choices to Settings and into CalcPrinter. ListPrinter then
 * processes a list of audio files on a background task. AccountInitializerStrategy workers read
 * each file and search online sources for what is missing, then hand finished searches through a
 * one-slot queue to StatusInitializer.PatchAnnotation, which writes tags and side files one file
 * at a time and counts the outcomes. The workers share a path cursor, a live-worker counter, a
 * pending-file set used for progress text, and a reference-counted pool of temporary cover files;
 * ListPrinter relies on OK having filled CalcPrinter and _Specification first.
 */
using MusicTag.Adapter;
using MusicTag.Bridges;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTag.Dispatcher;
using MusicTag.Readers;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using File = System.IO.File;
using Resources = MusicTagWinApp.Properties.Resources;

namespace MusicTagWinApp.Common
{
    internal partial class Container : Form
    {
        /// <summary>
        /// Items selected on OK, each mapping an item key such as "cover" or "title" to its write
        /// mode key and overwrite flag. ValidatePrinter fills it; every worker copies from it and
        /// DisablePrinter inspects it.
        /// </summary>
        private readonly Dictionary<string, (string writemode, bool overwrite)> @base;
        /// <summary>
        /// Web search thread count taken from the track bar on OK. PatchAnnotation runs searches on
        /// parallel threads only when this is above 1.
        /// </summary>
        private int _Specification;
        /// <summary>
        /// State of the m_Policy checkbox taken on OK. When set, PopField skips lyric searches for
        /// titles that QueueAuthenticationDispatcher.DefineExpression flags.
        /// </summary>
        private bool m_Interpreter;
        /// <summary>
        /// Cursor over the paths of the current run, created by PatchAnnotation; each worker takes
        /// its next file from it.
        /// </summary>
        private BaseInitializer attribute;
        /// <summary>
        /// Counts live AccountInitializerStrategy workers. PatchAnnotation may stop only after this
        /// reads zero and the hand-off queue is empty.
        /// </summary>
        private readonly Container.AttributeInitializer m_Facade;
        /// <summary>
        /// Hand-off from search threads to the writer loop. SetupParser enqueues only while it is
        /// empty, so it holds at most one worker. The queue object also serves as the monitor that
        /// wakes the writer.
        /// </summary>
        private readonly ConcurrentQueue<AccountInitializerStrategy> _Struct;
        /// <summary>
        /// Paths whose read and search are still running, used as a set with the values ignored, so
        /// the progress text can name them.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> predicate;
        /// <summary>
        /// Monitor on which search threads wait for the queue slot to free up; PatchAnnotation
        /// pulses it after each dequeue.
        /// </summary>
        private readonly object m_Serializer;
        /// <summary>
        /// Turns true once the first search thread has started, so every later thread gets
        /// BelowNormal priority.
        /// </summary>
        private bool dispatcher;
        /// <summary>
        /// m_Connection counts files whose main write returned no message, m_Callback counts files
        /// with a logged failure, identifier counts files that needed nothing, and context counts
        /// each file handled by InstantiateField. Only the writer loop increments them; volatile
        /// lets the progress callback read current values.
        /// </summary>
        private volatile int m_Connection;
        private volatile int m_Callback;
        private volatile int identifier;
        private volatile int context;
        /// <summary>
        /// Pool of temporary cover files shared by all workers, so a cover downloaded once can
        /// serve several files.
        /// </summary>
        private readonly Container.PredicateInitializer process;
        /// <summary>
        /// Shared log of per-file messages; its ToString becomes the text that ListPrinter reports.
        /// </summary>
        private readonly PrinterGetterID _Repository;
        /// <summary>
        /// Maps each write-mode label shown in the combo boxes to the mode key ("SaveToTag",
        /// "SaveToFile" or "SaveToTagAndFile") that is stored in settings and in CalcPrinter.
        /// </summary>
        private readonly Dictionary<string, string> m_Registry;
        /// <summary>
        /// Created by PatchAnnotation at the start of each run and disposed at its end; FillField
        /// passes it to the CandidatePrinter tokenizer calls.
        /// </summary>
        private CandidatePrinter _Template;
        private System.ComponentModel.IContainer m_Method;
        private FlowLayoutPanel _Prototype;
        private Expression _Code;
        private ColumnHeader m_Broadcaster;
        private ColumnHeader merchant;
        private ColumnHeader _Reader;
        private FlowLayoutPanel m_Map;
        private FlowLayoutPanel m_Property;
        private Button m_Thread;
        private Button wrapper;
        private ImageList _Tests;
        private TrackBar _Worker;
        private Label server;
        private ColumnHeader invocation;
        private CheckBox m_Policy;

        private Dictionary<string, (string writemode, bool overwrite)> CalcPrinter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => @base;
        }
        /// <summary>
        /// Accessors that let the nested worker classes reach the form's shared state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        AttributeInitializer ResolvePrinter() => m_Facade;
        [MethodImpl(MethodImplOptions.NoInlining)]
        ConcurrentQueue<AccountInitializerStrategy> QueryPrinter() => _Struct;
        [MethodImpl(MethodImplOptions.NoInlining)]
        ConcurrentDictionary<string, bool> CreatePrinter() => predicate;
        [MethodImpl(MethodImplOptions.NoInlining)]
        object WritePrinter() => m_Serializer;
        [MethodImpl(MethodImplOptions.NoInlining)]
        Container.PredicateInitializer PreparePrinter() => process;
        [MethodImpl(MethodImplOptions.NoInlining)]
        PrinterGetterID SetPrinter() => _Repository;
        [MethodImpl(MethodImplOptions.NoInlining)]
        Dictionary<string, string> OrderPrinter() => m_Registry;

        /// <summary>
        /// Setup after the controls exist: scales the row height and column widths, loads the saved
        /// selection, and adds the ten rows in display order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ForgotDecorator()
        {
            SystemInitializer initializer = new SystemInitializer();
            initializer._InvocationInitializer = this;
            // A ListView's row height follows its small image list, so a 1 px wide image whose
            // height of 40 goes through ValueItemComp.ConcatAuthentication makes rows tall enough
            // for the embedded combo boxes and checkboxes.
            this._Tests.ImageSize = new Size(1, ValueItemComp.ConcatAuthentication(40f, false));
            foreach (ColumnHeader column in this._Code.Columns)
                column.Width = ValueItemComp.ConcatAuthentication(column.Width, false);
            // Null means no saved selection, and OrderAnnotation then uses per-row defaults. It
            // stays null when parsing the JSON throws, so a broken setting loses only the saved
            // choices.
            initializer.policyInitializer = null;
            try
            {
                initializer.policyInitializer = JsonConvert.DeserializeObject<Dictionary<string, (string writemode, bool overwrite)>>(Settings.Default.AutoMatchTagsCondition);
            }
            catch (Exception ex)
            {
                Console.WriteLine("DeserializeObject autoMatchTagsCondition fail " + ex.Message);
            }
            // Kept as a delegate so that StopAnnotation can re-run the header check whenever an
            // overwrite box is ticked.
            initializer._ModelInitializer = new Action(initializer.ViewAnnotation);
            Action<string, bool> action = new Action<string, bool>(initializer.OrderAnnotation);
            // The bool argument is the default checked state, used only when there is no saved
            // selection: cover and lyrics start checked and the text tags start unchecked.
            action("cover", true);
            action("lyrics", true);
            action("title", false);
            action("artist", false);
            action("album", false);
            action("year", false);
            action("trackstr", false);
            action("discstr", false);
            action("genre", false);
            action("comment", false);
            // Runs once after every row exists, so the overwrite header checkbox starts in the
            // right state.
            initializer._ModelInitializer();
            // Chinese UI languages get a narrower overwrite column (55 before scaling) than other
            // languages (80).
            if (EnableSystem(StateAuthenticationReader.AssetInitializer(), "zh-CHS") || StateAuthenticationReader.AssetInitializer() == "zh-CHT")
                this._Reader.Width = ValueItemComp.ConcatAuthentication(55f, false);
            else
                this._Reader.Width = ValueItemComp.ConcatAuthentication(80f, false);
        }

        /// <summary>
        /// Replaces the texts set in ExcludePrinter with localized resource strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallDecorator()
        {
            this.Text = Resources.CloneTag();
            SetupSystem(this.m_Thread, Resources.OK);
            this.wrapper.Text = Resources.Cancel;
            this.merchant.Text = Resources.Item;
            this.invocation.Text = Resources.CheckStub();
            this._Reader.Text = Resources.overwrite;
            this.server.Text = Resources.RegisterStub();
            this.m_Policy.Text = Resources.DontDownloadLyricWithInstrumentInTitle;
        }

        /// <summary>
        /// Lets the list take whatever height the other controls leave. With the sizes from
        /// ExcludePrinter: 581 - 60 (button panel) - 45 (track bar) - 14 - 10 (label and its top
        /// margin) - 40 - 0 (checkbox and margin) = 412 px.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchDecorator()
        {
            this._Code.Width = this._Prototype.Width;
            this._Code.Height = this._Prototype.Height - this.m_Map.Height - this._Worker.Height - this.server.Height - this.server.Margin.Top - FillSystem(this.m_Policy) - this.m_Policy.Margin.Top;
            this._Worker.Width = this._Prototype.Width - this._Worker.Margin.Left - this._Worker.Margin.Right;
            // Centers the OK/Cancel panel horizontally. With the sizes from ExcludePrinter, (475 -
            // 220) / 2 = 127 px of left margin; the top and bottom margins are kept.
            int left = (this.m_Map.Width - this.m_Property.Width) / 2;
            this.m_Property.Margin = new Padding(left, this.m_Property.Margin.Top, 0, ExcludeSystem(this.m_Property).Bottom);
        }

        /// <summary>
        /// Hooked to the outer panel's SizeChanged, so the layout is recomputed on every resize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopDecorator(object last, EventArgs selection) => this.SearchDecorator();

        /// <summary>
        /// Owner-draws only the overwrite column header: the background, a checkbox whose state is
        /// the header's Tag, and the header text shifted past the checkbox. For other columns it
        /// returns without setting DrawDefault.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IncludeDecorator(object def, DrawListViewColumnHeaderEventArgs counter)
        {
            if (counter.ColumnIndex != this._Reader.Index)
                return;
            InitSystem(counter, false);
            counter.DrawBackground();
            bool isChecked = false;
            // The Tag is null until RevertDecorator or ViewAnnotation sets it, and a null Tag
            // draws as unchecked.
            if (SearchSystem(ConnectSystem(counter)) is bool tag)
                isChecked = tag;
            CheckBoxRenderer.DrawCheckBox(counter.Graphics, new Point(counter.Bounds.Left + 4, counter.Bounds.Top + ValueItemComp.ConcatAuthentication(4f, false)), isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            counter.Graphics.DrawString(counter.Header.Text, counter.Font, new SolidBrush(FlushSystem(counter)), (float)(counter.Bounds.Left + ValueItemComp.ConcatAuthentication(16f, false) + 4), (float)(counter.Bounds.Top + 4));
        }

        /// <summary>
        /// Clicking the overwrite header flips its Tag and pushes the new state into every row's
        /// overwrite checkbox; clicks on other columns are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RevertDecorator(object item, ColumnClickEventArgs map)
        {
            if (map.Column != this._Reader.Index)
                return;
            bool overwrite = false;
            if (this._Code.Columns[map.Column].Tag is bool tag)
                overwrite = tag;
            overwrite = !overwrite;
            ((ListView.ColumnHeaderCollection)RunSystem(this._Code))[map.Column].Tag = overwrite;
            foreach (ListViewItem listViewItem in this._Code.Items)
            {
                string key;
                if ((key = CallSystem(listViewItem) as string) == null)
                    continue;
                CallbackDecoratorContainer subItem;
                if ((subItem = listViewItem.SubItems["overwrite"] as CallbackDecoratorContainer) == null)
                    continue;
                CheckBox checkBox;
                if ((checkBox = PostSystem(subItem) as CheckBox) == null)
                    continue;
                // Title and artist are switched off in bulk but never on, so turning overwrite on
                // for all leaves those two rows as they were.
                if (overwrite && (key == "title" || key == "artist"))
                    continue;
                // Setting Checked raises CheckedChanged, so StopAnnotation updates each row's
                // overwrite Tag as well.
                checkBox.Checked = overwrite;
            }
            this._Code.Invalidate();
        }

        /// <summary>
        /// OK handler. It rebuilds CalcPrinter from the checked rows and refuses an empty
        /// selection. Otherwise it copies the thread count and lyrics option into fields and
        /// Settings, saves them, and closes with DialogResult.OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidatePrinter(object first, EventArgs cfg)
        {
            // Cleared first because PostPrinter uses Dictionary.Add, which throws on a key left
            // over from an earlier click that stopped at the empty-selection message.
            this.CalcPrinter.Clear();
            ProccesorAlgoBridge.QueryFactory<ListViewItem>(((ListView.ListViewItemCollection)PatchSystem(this._Code)).Cast<ListViewItem>().Where(lvi => lvi.Checked), new Action<ListViewItem>(this.PostPrinter));
            if (!this.CalcPrinter.Any())
            {
                // Shows the resource message and keeps the dialog open so the user can pick
                // something.
                ValueItemComp.MoveAuthentication(Resources.ConcatInterceptor());
                return;
            }
            this._Specification = this._Worker.Value;
            this.m_Interpreter = this.m_Policy.Checked;
            Settings.Default.AutoMatchTagsWebSearchThreadCount = this._Worker.Value;
            Settings.Default.DontDownloadLyricWithInstrumentInTitle = this.m_Policy.Checked;
            // Stored as JSON so that ForgotDecorator can restore the same rows, modes and
            // overwrite flags next time.
            Settings.Default.AutoMatchTagsCondition = JsonConvert.SerializeObject(this.CalcPrinter);
            Settings.Default.Save();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancel handler: closes the dialog without touching CalcPrinter or Settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AwakePrinter(object key, EventArgs token)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Keeps the label in step with the track bar; at value 4 it shows the resource text
        /// followed by "4".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintPrinter(object reference, EventArgs second)
        {
            this.server.Text = string.Concat(PushSystem(), this._Worker.Value);
        }

        /// <summary>
        /// Keeps the first column header's Tag in step with the row checkboxes. It becomes true
        /// only when every row is checked and false as soon as any row is unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortPrinter(object param, ItemCheckedEventArgs selection)
        {
            if (selection.Item.Checked)
            {
                if (!this._Code.Items.Cast<ListViewItem>().Any(lvi => !lvi.Checked))
                {
                    this._Code.Columns[0].Tag = true;
                    TestSystem(this._Code, true);
                }
                return;
            }
            ((ListView.ColumnHeaderCollection)RunSystem(this._Code))[0].Tag = false;
            this._Code.Invalidate(true);
        }

        /// <summary>
        /// Runs one auto-match pass over paths while frmProgress shows progress and offers cancel,
        /// then reports a message and a flag through finallyCallback. The flag is true only for a
        /// single-path run in which neither m_Connection nor identifier was incremented.
        /// </summary>
        internal async void ListPrinter(string[] paths, MapItemComp frmProgress, bool canCancelFileReadonly, Action<(string, bool)> finallyCallback)
        {
            (string, bool) result = default;
            // Wires the progress form to the run state: its cancel callback cancels
            // procInitializer, and its refresh callback builds the text from the counters and the
            // file names in progress.
            StatusInitializer status = new StatusInitializer();
            status.m_DecoratorPool = frmProgress;
            status.m_PrinterPool = this;
            status._DefinitionPool = paths;
            status.m_GetterPool = canCancelFileReadonly;
            status.procInitializer = new CancellationTokenSource();
            status.m_DecoratorPool.StartGetter(new MapItemComp.AttrDefinitionAttribute(status.ReflectAnnotation));
            status._ValPool = null;
            status.m_DecoratorPool.RateGetter(new MapItemComp.AttrDefinitionAttribute(status.InterruptAnnotation));
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // The token is also handed to Task.Run; PatchAnnotation and the workers check it
            // between steps.
            await Task.Run(new Action(status.PatchAnnotation), status.procInitializer.Token);
            status.m_DecoratorPool.UpdateGetter();
            result.Item2 = false;
            // With several paths, the format string receives m_Connection, m_Callback, identifier
            // and context in that order, and the log follows.
            if (status._DefinitionPool.Length > 1)
                result.Item1 = string.Concat(string.Format(string.Concat(Resources.PopInterceptor(), "\n", Resources.EnableInterceptor()), this.m_Connection, this.m_Callback, this.identifier, this.context), "\n", this.SetPrinter().ToString());
            else if (this.m_Connection > 0)
                result.Item1 = string.Concat(Resources.PopInterceptor(), "\n", this.SetPrinter().ToString());
            else if (this.identifier > 0)
                result.Item1 = string.Concat(Resources.SetupState(), "\n", this.SetPrinter().ToString());
            else
            {
                result.Item1 = this.SetPrinter().ToString();
                result.Item2 = true;
            }
            // Runs a full collection once the pass is done, after many files have been opened and
            // covers loaded into memory.
            GC.Collect();
            stopwatch.Stop();
            finallyCallback(result);
        }

        /// <summary>
        /// True only when something is selected and every selected item goes to a file only. An
        /// empty selection gives false, whereas All on an empty set would give true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool DisablePrinter()
        {
            if (this.CalcPrinter.Any())
                return this.CalcPrinter.Values.All(v => v.writemode == "SaveToFile");
            return false;
        }

        /// <summary>
        /// Disposes m_Method, which owns the image list, before the base form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool allowreference)
        {
            if (allowreference && this.m_Method != null)
                this.m_Method.Dispose();
            base.Dispose(allowreference);
        }

        /// <summary>
        /// Builds the controls: a top-down panel holding the list, the thread-count label and track
        /// bar, the lyrics option checkbox, and a centered OK/Cancel panel. Layout is suspended
        /// while properties are set and resumed at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExcludePrinter()
        {
            this.m_Method = new System.ComponentModel.Container();
            this._Prototype = new FlowLayoutPanel();
            this._Code = new Expression();
            this.m_Broadcaster = new ColumnHeader();
            this.merchant = new ColumnHeader();
            this.invocation = new ColumnHeader();
            this._Reader = new ColumnHeader();
            // Created with the components container so that Dispose also releases the image list.
            this._Tests = new ImageList(this.m_Method);
            this.server = new Label();
            this._Worker = new TrackBar();
            this.m_Policy = new CheckBox();
            this.m_Map = new FlowLayoutPanel();
            this.m_Property = new FlowLayoutPanel();
            this.m_Thread = new Button();
            this.wrapper = new Button();
            this._Prototype.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this._Worker).BeginInit();
            this.m_Map.SuspendLayout();
            this.m_Property.SuspendLayout();
            this.SuspendLayout();
            // The order in which controls are added is their top-to-bottom order;
            // SearchDecorator's height arithmetic assumes these five controls.
            this._Prototype.Controls.Add(this._Code);
            this._Prototype.Controls.Add(this.server);
            this._Prototype.Controls.Add(this._Worker);
            VisitSystem(this._Prototype.Controls, this.m_Policy);
            this._Prototype.Controls.Add(this.m_Map);
            MoveSystem(this._Prototype, DockStyle.Fill);
            this._Prototype.FlowDirection = FlowDirection.TopDown;
            this._Prototype.Location = new Point(0, 0);
            this._Prototype.Name = "flowLayoutPanel1";
            ComputeSystem(this._Prototype, new Size(484, 581));
            PublishSystem(this._Prototype, 1);
            this._Prototype.WrapContents = false;
            this._Prototype.SizeChanged += new EventHandler(this.PopDecorator);
            this._Code.CheckBoxes = true;
            this._Code.Columns.AddRange(new ColumnHeader[] { this.m_Broadcaster, this.merchant, this.invocation, this._Reader });
            this._Code.InitVal(4);
            this._Code.GridLines = true;
            this._Code.HideSelection = false;
            this._Code.Location = new Point(0, 0);
            this._Code.Margin = new Padding(0);
            this._Code.MultiSelect = false;
            this._Code.Name = "listView1";
            // OwnerDraw is what routes header painting to IncludeDecorator and its checkbox.
            this._Code.OwnerDraw = true;
            this._Code.Size = new Size(475, 390);
            this._Code.SmallImageList = this._Tests;
            this._Code.TabIndex = 0;
            this._Code.UseCompatibleStateImageBehavior = false;
            this._Code.View = View.Details;
            // A header click toggles overwrite for all rows, header drawing adds the checkbox, and
            // each row check updates the first column's Tag.
            this._Code.ColumnClick += new ColumnClickEventHandler(this.RevertDecorator);
            this._Code.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(this.IncludeDecorator);
            this._Code.ItemChecked += new ItemCheckedEventHandler(this.SortPrinter);
            this.m_Broadcaster.Text = "";
            this.m_Broadcaster.Width = 25;
            this.merchant.Text = "Item";
            this.merchant.Width = 100;
            this.invocation.Text = "Write Mode";
            GetSystem(this.invocation, 120);
            this._Reader.Text = "Overwrite";
            this._Reader.TextAlign = HorizontalAlignment.Center;
            this._Reader.Width = 80;
            this._Tests.ColorDepth = ColorDepth.Depth8Bit;
            // Row height at design size; ForgotDecorator replaces it with a scaled value.
            this._Tests.ImageSize = new Size(1, 40);
            this._Tests.TransparentColor = Color.Transparent;
            this.server.AutoSize = true;
            this.server.Location = new Point(10, 400);
            this.server.Margin = new Padding(10, 10, 0, 0);
            this.server.Name = "lblWebSearchThreadCount";
            this.server.Size = new Size(148, 14);
            this.server.TabIndex = 9;
            this.server.Text = "Web search thread count";
            // The thread count ranges from 1 to 12 (the Maximum is set through StopSystem) and
            // defaults to 4; a LargeChange of 1 makes page steps move by one.
            this._Worker.LargeChange = 1;
            this._Worker.Location = new Point(10, 414);
            this._Worker.Margin = new Padding(10, 0, 10, 0);
            StopSystem(this._Worker, 12);
            this._Worker.Minimum = 1;
            this._Worker.Name = "tbWebSearchThreadCount";
            this._Worker.Size = new Size(455, 45);
            this._Worker.TabIndex = 8;
            this._Worker.TickStyle = TickStyle.TopLeft;
            this._Worker.Value = 4;
            this._Worker.ValueChanged += new EventHandler(this.PrintPrinter);
            this.m_Policy.Dock = DockStyle.Top;
            this.m_Policy.Location = new Point(10, 459);
            this.m_Policy.Margin = new Padding(10, 0, 0, 0);
            this.m_Policy.Name = "cbDontDownloadLyricWithInstrumentInTitle";
            this.m_Policy.Size = new Size(465, 40);
            this.m_Policy.TabIndex = 10;
            this.m_Policy.Text = "Don't download lyrics with keywords such as \"instrumental\", \"off vocal\", \"伴奏\", \"纯音乐\" in the title";
            this.m_Policy.UseVisualStyleBackColor = true;
            this.m_Map.Controls.Add(this.m_Property);
            this.m_Map.Dock = DockStyle.Fill;
            this.m_Map.Location = new Point(0, 499);
            this.m_Map.Margin = new Padding(0);
            this.m_Map.Name = "flowLayoutPanel2";
            ComputeSystem(this.m_Map, new Size(475, 60));
            this.m_Map.TabIndex = 7;
            this.m_Map.WrapContents = false;
            ((Control.ControlCollection)ValidateSystem(this.m_Property)).Add(this.m_Thread);
            this.m_Property.Controls.Add(this.wrapper);
            this.m_Property.Location = new Point(0, 12);
            this.m_Property.Margin = new Padding(0, 12, 0, 0);
            this.m_Property.Name = "flowLayoutPanel3";
            this.m_Property.Size = new Size(220, 35);
            this.m_Property.TabIndex = 6;
            this.m_Thread.Location = new Point(0, 0);
            IncludeSystem(this.m_Thread, new Padding(0));
            this.m_Thread.Name = "btnOK";
            ComputeSystem(this.m_Thread, new Size(100, 35));
            this.m_Thread.TabIndex = 1;
            SetupSystem(this.m_Thread, "OK");
            this.m_Thread.UseVisualStyleBackColor = true;
            this.m_Thread.Click += new EventHandler(this.ValidatePrinter);
            this.wrapper.Location = new Point(120, 0);
            this.wrapper.Margin = new Padding(20, 0, 0, 0);
            this.wrapper.Name = "btnCancel";
            this.wrapper.Size = new Size(100, 35);
            this.wrapper.TabIndex = 2;
            this.wrapper.Text = "Cancel";
            this.wrapper.UseVisualStyleBackColor = true;
            ListSystem(this.wrapper, new EventHandler(this.AwakePrinter));
            // Autoscales by DPI from a 96 dpi design.
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(484, 581);
            this.Controls.Add(this._Prototype);
            this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.MinimumSize = new Size(300, 300);
            PrintSystem(this, "FormAutoMatchTags");
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto match tags";
            this._Prototype.ResumeLayout(false);
            this._Prototype.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this._Worker).EndInit();
            this.m_Map.ResumeLayout(false);
            this.m_Property.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds one checked row: the key comes from the row Tag, the write mode from the writemode
        /// sub-item Tag and the overwrite flag from the overwrite sub-item Tag. The unboxing cast
        /// needs a bool there, which OrderAnnotation sets for every row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PostPrinter(ListViewItem res)
        {
            this.CalcPrinter.Add(CallSystem(res) as string, (ResolveSystem(res.SubItems["writemode"]) as string, (bool)res.SubItems["overwrite"].Tag));
        }

        /// <summary>
        /// The static helpers below only wrap casts, property reads and assignments on the objects
        /// passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RemoveSystem() => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetSystem() => false;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EnableSystem(object a, object b) => (string)a == (string)b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupSystem(object a, object b) => ((Control)a).Text = (string)b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FillSystem(object a) => ((Control)a).Height;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Padding ExcludeSystem(object a) => ((Control)a).Margin;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitSystem(object a, bool b) => ((DrawListViewColumnHeaderEventArgs)a).DrawDefault = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectSystem(object a) => ((DrawListViewColumnHeaderEventArgs)a).Header;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchSystem(object a) => ((ColumnHeader)a).Tag;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color FlushSystem(object a) => ((DrawListViewColumnHeaderEventArgs)a).ForeColor;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunSystem(object a) => ((ListView)a).Columns;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallSystem(object a) => ((ListViewItem)a).Tag;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostSystem(object a) => ((CallbackDecoratorContainer)a).AddVal();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchSystem(object a) => ((ListView)a).Items;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushSystem() => Resources.RegisterStub();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestSystem(object a, bool b) => ((Control)a).Invalidate(b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitSystem(object a, object b) => ((Control.ControlCollection)a).Add((Control)b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveSystem(object a, DockStyle b) => ((Control)a).Dock = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeSystem(object a, Size b) => ((Control)a).Size = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishSystem(object a, int b) => ((Control)a).TabIndex = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetSystem(object a, int b) => ((ColumnHeader)a).Width = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopSystem(object a, int b) => ((TrackBar)a).Maximum = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateSystem(object a) => ((Control)a).Controls;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void IncludeSystem(object a, Padding b) => ((Control)a).Margin = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSystem(object a, object b) => ((Control)a).Click += (EventHandler)b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintSystem(object a, object b) => ((Control)a).Name = (string)b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveSystem(object a) => ((ListViewItem.ListViewSubItem)a).Tag;

        /// <summary>
        /// Cursor over the path array. MethodImplOptions.Synchronized locks the instance, so
        /// concurrent UpdateField calls each get a different path. Example: with paths {a, b},
        /// calls return a, then b, then null from then on, and AssetField stays true until b has
        /// been taken.
        /// </summary>
        private class BaseInitializer
        {
            private string[] m_SpecificationInitializer;
            private int _InterpreterInitializer;

            public BaseInitializer(string[] v)
            {
                m_SpecificationInitializer = v;
            }

            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            public string UpdateField() => _InterpreterInitializer >= m_SpecificationInitializer.Length ? (string)null : m_SpecificationInitializer[_InterpreterInitializer++];

            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            public bool AssetField() => _InterpreterInitializer < m_SpecificationInitializer.Length;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PublishIssuer() => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool GetIssuer() => false;
        }

        /// <summary>
        /// A lock-guarded counter. The form uses one to count live workers, and each
        /// ListenerAuthentication uses one as the reference count of a temporary cover file.
        /// </summary>
        private class AttributeInitializer
        {
            private int facadeInitializer;
            private readonly object m_StructInitializer = new object();
            [MethodImpl(MethodImplOptions.NoInlining)]
            object ConnectField() => m_StructInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void InsertField()
            {
                lock (ConnectField())
                {
                    facadeInitializer++;
                }
            }

            /// <summary>
            /// Decrements the count and reports whether it has reached zero; at zero it returns
            /// true without going negative. The nested NewField call takes the same lock, which
            /// Monitor allows because it is reentrant.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool CollectField()
            {
                lock (ConnectField())
                {
                    if (NewField())
                        return true;
                    facadeInitializer--;
                    return facadeInitializer == 0;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool NewField()
            {
                lock (ConnectField())
                {
                    return facadeInitializer == 0;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StopIssuer() => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ValidateIssuer() => false;
        }

        /// <summary>
        /// Pool of temporary cover files keyed by file name. Each entry records which source it
        /// holds, its download status and how many workers use it, and the synchronized methods
        /// make lookup and release atomic across search threads.
        /// </summary>
        private class PredicateInitializer
        {
            private readonly Dictionary<string, ListenerAuthentication> m_RegInitializer = new Dictionary<string, ListenerAuthentication>();
            [MethodImpl(MethodImplOptions.NoInlining)]
            Dictionary<string, ListenerAuthentication> ConcatField() => m_RegInitializer;

            /// <summary>
            /// Returns a temp file for cover source last and takes a reference on it. It first
            /// reuses an entry already holding the same source, keeping its status so a finished
            /// download is shared. Next it reuses any entry with no users, resetting it to
            /// NO_START. Otherwise it adds a new name. Example: with "tempCover" busy on another
            /// source and "tempCover1" unused, a new source gets tempCover1; if both are busy it
            /// gets tempCover2.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            public (string tempCoverFile, ListenerAuthentication res) DefineField(
              string last)
            {
                foreach (KeyValuePair<string, ListenerAuthentication> keyValuePair in ConcatField())
                {
                    string key = keyValuePair.Key;
                    ListenerAuthentication listenerAuthentication = keyValuePair.Value;
                    if (listenerAuthentication.m_FilterAuthentication == last)
                    {
                        listenerAuthentication.InsertField();
                        return (key, listenerAuthentication);
                    }
                }
                foreach (KeyValuePair<string, ListenerAuthentication> keyValuePair in ConcatField())
                {
                    string key = keyValuePair.Key;
                    ListenerAuthentication listenerAuthentication = keyValuePair.Value;
                    if (listenerAuthentication.NewField())
                    {
                        listenerAuthentication.m_FilterAuthentication = last;
                        listenerAuthentication._CreatorAuthentication = RecordPrinterConsumer.DlStatus.NO_START;
                        listenerAuthentication.InsertField();
                        return (key, listenerAuthentication);
                    }
                }
                for (int index = 0; ; ++index)
                {
                    // Names are the ValueItemComp.FillAuthentication prefix plus "tempCover", then
                    // "tempCover1", "tempCover2" and so on; index 0 adds no number.
                    string key = $"{ValueItemComp.FillAuthentication()}tempCover{(index > 0 ? index.ToString() : "")}";
                    if (!ConcatField().ContainsKey(key))
                    {
                        ListenerAuthentication listenerAuthentication = new ListenerAuthentication() { m_FilterAuthentication = last };
                        listenerAuthentication.InsertField();
                        ConcatField().Add(key, listenerAuthentication);
                        return (key, listenerAuthentication);
                    }
                }
            }

            /// <summary>
            /// Releases one reference on the named temp file; a null or unknown name is ignored.
            /// The entry stays in the pool so it can be reused.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            public void CalculateField(string def)
            {
                if (def == null)
                    return;
                ListenerAuthentication listenerAuthentication;
                if (ConcatField().TryGetValue(def, out listenerAuthentication))
                    listenerAuthentication.CollectField();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IncludeIssuer() => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ListIssuer() => false;

            /// <summary>
            /// One pool entry: the counter inherited from AttributeInitializer, the source it was
            /// taken for, and the download status. RestartParser also locks these instances so only
            /// one worker downloads into a file at a time.
            /// </summary>
            public class ListenerAuthentication : AttributeInitializer
            {
                public string m_FilterAuthentication;
                public RecordPrinterConsumer.DlStatus _CreatorAuthentication = RecordPrinterConsumer.DlStatus.NO_START;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool PrintRef() => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool ResolveRef() => false;
            }
        }

        private partial class AccountInitializerStrategy
        {
            /// <summary>
            /// Each instance handles one file: the constructor takes the next path and runs its
            /// read and search (SetupParser) inline or on a new thread, and the writer loop later
            /// calls InstantiateField. The fields below are the form's shared state, copied in the
            /// constructor, then per-file flags and results.
            /// </summary>
            private readonly Container m_SerializerInitializer;
            private readonly Dictionary<string, (string writemode, bool overwrite)> _DispatcherInitializer;
            private readonly ConcurrentDictionary<string, bool> connectionInitializer;
            private readonly AttributeInitializer m_CallbackInitializer;
            private readonly bool _IdentifierInitializer;
            private readonly ConcurrentQueue<AccountInitializerStrategy> m_ContextInitializer;
            private readonly object processInitializer;
            private readonly CancellationTokenSource repositoryInitializer;
            private readonly Container.PredicateInitializer _RegistryInitializer;
            /// <summary>
            /// Path of this worker's file, returned by WriteAnnotation.
            /// </summary>
            private string m_TemplateInitializer;
            /// <summary>
            /// Message from a failed read; when it is set, InstantiateField only logs it and counts
            /// a failure.
            /// </summary>
            private string _MethodInitializer;
            /// <summary>
            /// Per-file needs set in SetupParser and cut back to what the search found:
            /// prototypeInitializer for cover in tag, m_CodeInitializer for cover file,
            /// _BroadcasterInitializer for lyrics in tag, _MessageInitializer for lyrics file,
            /// merchantInitializer for text tags.
            /// </summary>
            private bool prototypeInitializer;
            private bool m_CodeInitializer;
            private bool _BroadcasterInitializer;
            private bool _MessageInitializer;
            private bool merchantInitializer;
            /// <summary>
            /// Key of the pooled temp cover file taken in RestartParser and released in
            /// InstantiateField.
            /// </summary>
            private string m_ReaderInitializer;
            /// <summary>
            /// _ValueInitializer holds the downloaded cover's path and propertyInitializer the
            /// found lyrics. _ThreadInitializer and m_WrapperInitializer hold the title and artist
            /// read from the file, which are used to name the lyrics file.
            /// </summary>
            private string _ValueInitializer;
            private string propertyInitializer;
            private string _ThreadInitializer;
            private string m_WrapperInitializer;
            /// <summary>
            /// Built in StartField from the opened file and used by FillField's tokenizer calls.
            /// </summary>
            private SchemaPrinterConsumer _TestsInitializer;
            /// <summary>
            /// Text tag values found online; set only when at least one text tag still needs
            /// writing.
            /// </summary>
            private Dictionary<string, object> m_WorkerInitializer;
            /// <summary>
            /// The canCancelFileReadonly value from ListPrinter, passed to
            /// ValueItemComp.CollectAuthentication before a tag write.
            /// </summary>
            private readonly bool m_ServerInitializer;
            [MethodImpl(MethodImplOptions.NoInlining)]
            Container IncludeField() => m_SerializerInitializer;

            private Dictionary<string, (string writemode, bool overwrite)> AwakeAnnotation
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => _DispatcherInitializer;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            ConcurrentDictionary<string, bool> PrintAnnotation() => connectionInitializer;
            [MethodImpl(MethodImplOptions.NoInlining)]
            AttributeInitializer ListAnnotation() => m_CallbackInitializer;
            [MethodImpl(MethodImplOptions.NoInlining)]
            bool ExcludeAnnotation() => _IdentifierInitializer;
            [MethodImpl(MethodImplOptions.NoInlining)]
            ConcurrentQueue<AccountInitializerStrategy> PushAnnotation() => m_ContextInitializer;
            [MethodImpl(MethodImplOptions.NoInlining)]
            object ResolveAnnotation() => processInitializer;
            [MethodImpl(MethodImplOptions.NoInlining)]
            CancellationTokenSource QueryAnnotation() => repositoryInitializer;
            [MethodImpl(MethodImplOptions.NoInlining)]
            Container.PredicateInitializer CreateAnnotation() => _RegistryInitializer;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string WriteAnnotation()
            {
                return m_TemplateInitializer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            void ReadAnnotation(string init)
            {
                m_TemplateInitializer = init;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            bool MoveAnnotation() => m_ServerInitializer;
            /// <summary>
            /// Registers the worker on the live counter before taking a path, so the writer loop
            /// cannot read zero while a file is still pending. If no path is left, the registration
            /// is undone at once. stripb selects threaded mode and isident2 is the read-only
            /// option.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public AccountInitializerStrategy(
              Container i,
              bool stripb,
              CancellationTokenSource field,
              bool isident2)
            {
                this._DispatcherInitializer = new Dictionary<string, (string writemode, bool overwrite)>();
                AwakeIssuer(this);
                this._IdentifierInitializer = stripb;
                this.m_SerializerInitializer = i;
                // Each worker gets a fresh dictionary, handed to CreateFactory together with the
                // form's CalcPrinter. ReadParser's per-file removals act on this instance's
                // dictionary, never on CalcPrinter.
                ProccesorAlgoBridge.CreateFactory<string, (string writemode, bool overwrite)>(this.AwakeAnnotation, i.CalcPrinter);
                this.connectionInitializer = i.CreatePrinter();
                this.m_CallbackInitializer = i.ResolvePrinter();
                this.m_ContextInitializer = i.QueryPrinter();
                this.processInitializer = i.WritePrinter();
                this._RegistryInitializer = i.PreparePrinter();
                this.repositoryInitializer = field;
                this.m_ServerInitializer = isident2;
                this.ListAnnotation().InsertField();
                string v;
                if ((v = i.attribute.UpdateField()) != null)
                {
                    this.LogoutField(v);
                    return;
                }
                this.ListAnnotation().CollectField();
            }

            /// <summary>
            /// Starts the read and search for path v: inline when not threaded, otherwise on a new
            /// thread. Only the first thread started for the form gets Normal priority.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void LogoutField(string v)
            {
                ParamAuthentication saarc = new ParamAuthentication();
                saarc._ClassAuthentication = this;
                saarc._IssuerAuthentication = v;
                // The path is recorded before any thread starts, so WriteAnnotation already
                // returns it for the progress text and the writer loop.
                this.ReadAnnotation(saarc._IssuerAuthentication);
                ThreadStart start = new ThreadStart(saarc.SetupParser);
                if (!ExcludeAnnotation())
                {
                    start();
                    return;
                }
                new Thread(start) { Priority = IncludeField().dispatcher ? ThreadPriority.BelowNormal : ThreadPriority.Normal }.Start();
                IncludeField().dispatcher = true;
            }

            /// <summary>
            /// Write phase, run only on the PatchAnnotation thread. It turns the flags set in
            /// SetupParser into writes, logs messages through AddField and updates the counters: a
            /// failed tag write or read goes to m_Callback, a clean write to m_Connection, a file
            /// needing nothing to identifier, and each call that is not cancelled to context.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void InstantiateField()
            {
                if (this.QueryAnnotation().IsCancellationRequested)
                    return;
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                if (this._MethodInitializer == null)
                {
                    // Re-reads the downloaded cover; if that yields nothing, both cover outputs
                    // are dropped.
                    SchemaPrinterConsumer.RequestGetterID requestGetterId = null;
                    if (this._ValueInitializer != null)
                        requestGetterId = this.CallField();
                    if (requestGetterId == null)
                    {
                        this.prototypeInitializer = false;
                        this.m_CodeInitializer = false;
                    }
                    // Releases the temp cover reference now that its bytes are in memory or no
                    // longer needed; the key is null when no cover was taken.
                    this.CreateAnnotation().CalculateField(this.m_ReaderInitializer);
                    // Any tag change goes through a single RateField save, which gets the cover
                    // only when the cover belongs in the tag. Side files are written afterward,
                    // and their messages are logged but do not change the counters.
                    if (this._BroadcasterInitializer || this.prototypeInitializer || this.merchantInitializer)
                    {
                        string def;
                        if ((def = this.RateField(this.prototypeInitializer ? requestGetterId : (SchemaPrinterConsumer.RequestGetterID)null)) != null)
                        {
                            this.AddField(def);
                            IncludeField().m_Callback += 1;
                        }
                        else
                            IncludeField().m_Connection += 1;
                        if (this.m_CodeInitializer && (def = this.ManageField(requestGetterId)) != null)
                            this.AddField(def);
                        if (this._MessageInitializer && (def = this.ForgotField()) != null)
                            this.AddField(def);
                    }
                    else if (this.m_CodeInitializer || this._MessageInitializer)
                    {
                        // Only side files are wanted here: the file counts as clean when neither
                        // write returned a message.
                        bool flag = true;
                        string def;
                        if (this.m_CodeInitializer && (def = this.ManageField(requestGetterId)) != null)
                        {
                            flag = false;
                            this.AddField(def);
                        }
                        if (this._MessageInitializer && (def = this.ForgotField()) != null)
                        {
                            flag = false;
                            this.AddField(def);
                        }
                        if (flag)
                            IncludeField().m_Connection += 1;
                        else
                            IncludeField().m_Callback += 1;
                    }
                    else
                        IncludeField().identifier++;
                }
                else
                {
                    // The read failed in SetupParser, so only its message is logged.
                    this.AddField(this._MethodInitializer);
                    IncludeField().m_Callback += 1;
                }
                // Counted for every handled file, which the progress text shows against the total
                // path count.
                IncludeField().context++;
                stopwatch.Stop();
            }

            /// <summary>
            /// Returns the selected text-tag keys, which are every key except "cover" and "lyrics".
            /// ToList takes a snapshot, so ReadParser can remove keys from the same dictionary
            /// while a caller walks this list.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private IEnumerable<string> ComputeField() => AwakeAnnotation.Keys.Where(k => k != "cover" && k != "lyrics").ToList();

            /// <summary>
            /// Logs a message for this file, falling back to a resource text when def is blank. It
            /// goes to ValueItemComp.CountAuthentication as "path: message", then the file name and
            /// the message go to the shared PrinterGetterID.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void AddField(string def)
            {
                string str = Resources.RevertInterceptor();
                if (!string.IsNullOrWhiteSpace(def))
                    str = def;
                ValueItemComp.CountAuthentication(string.Concat(this.WriteAnnotation(), ": ", str));
                ((PrinterGetterID)CountIssuer(IncludeField())).InstantiateDecorator(Path.GetFileName(this.WriteAnnotation()));
                MapIssuer(IncludeField().SetPrinter(), str);
            }

            /// <summary>
            /// Opens the file and, when it reads, loads the tags, keeps title and artist and builds
            /// _TestsInitializer. Locking the form instance stops two search threads from running
            /// this at once. SetupParser checks FillRules on the returned object and reads tags
            /// from it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private SchemaPrinterConsumer StartField()
            {
                lock (IncludeField())
                {
                    using (SchemaPrinterConsumer regexAlgo = new SchemaPrinterConsumer(this.WriteAnnotation()))
                    {
                        if (regexAlgo.FillRules())
                        {
                            this.DeleteField(regexAlgo);
                            regexAlgo.ForgotRules();
                            regexAlgo.CallRules();
                            regexAlgo.PopRules();
                            this._TestsInitializer = CandidatePrinter.NewTokenizer(regexAlgo, true);
                        }
                        return regexAlgo;
                    }
                }
            }

            /// <summary>
            /// Loads the tag values and keeps title and artist, which ForgotField uses to name the
            /// lyrics file.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void DeleteField(SchemaPrinterConsumer def)
            {
                def.RateRules();
                this._ThreadInitializer = def["title"] as string;
                this.m_WrapperInitializer = def["artist"] as string;
            }

            /// <summary>
            /// Saves the file through SortAlgo. On success it refreshes title and artist and logs
            /// any messages from the CandidatePrinter tokenizer calls; it returns false when the
            /// save fails.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool FillField(SchemaPrinterConsumer def)
            {
                if (!RegisterIssuer(def))
                    return false;
                this._ThreadInitializer = def["title"] as string;
                this.m_WrapperInitializer = CalculateIssuer(def, "artist") as string;
                (string token, string token_prop) = CandidatePrinter.RunTokenizer(WriteAnnotation(), _TestsInitializer, def, IncludeField()._Template);
                if (token != null)
                    AddField(token);
                string str = CandidatePrinter.DefineTokenizer(this._TestsInitializer, token_prop, IncludeField()._Template);
                if (str != null)
                    this.AddField(str);
                return true;
            }

            /// <summary>
            /// Writes every tag change in one save. It applies found lyrics when they belong in the
            /// tag, the cover when first is set, and found text values as PrepareParser allows. It
            /// returns null on success, otherwise a message from InvokeAlgo or a resource fallback.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private string RateField(SchemaPrinterConsumer.RequestGetterID first)
            {
                FileInfo fileInfo = new FileInfo(this.WriteAnnotation());
                ValueItemComp.CollectAuthentication(fileInfo, this.MoveAnnotation());
                // Read before the save so the original timestamp can be put back afterward.
                DateTime lastWriteTime = fileInfo.LastWriteTime;
                ParameterAuthentication saaob = new ParameterAuthentication();
                saaob._ComposerAuthentication = this;
                saaob.managerAuthentication = new SchemaPrinterConsumer(this.WriteAnnotation());
                string str1;
                try
                {
                    if (saaob.managerAuthentication.FillRules())
                    {
                        this.DeleteField(saaob.managerAuthentication);
                        saaob.managerAuthentication.ForgotRules();
                        if (this._BroadcasterInitializer && !string.IsNullOrWhiteSpace(this.propertyInitializer))
                            saaob.managerAuthentication["lyrics"] = this.propertyInitializer;
                        if (first != null)
                        {
                            List<SchemaPrinterConsumer.RequestGetterID> requestGetterIdList = new List<SchemaPrinterConsumer.RequestGetterID>() { first };
                            saaob.managerAuthentication["allpicturedata"] = requestGetterIdList;
                        }
                        if (this.m_WorkerInitializer != null)
                            ProccesorAlgoBridge.QueryFactory<string>(this.ComputeField(), new Action<string>(saaob.PrepareParser));
                        if (this.FillField(saaob.managerAuthentication))
                        {
                            // With SaveLrcWhileSaveTags on, lyrics that go only to the tag also
                            // get a lyrics file; the result of that write is not logged.
                            if (Settings.Default.SaveLrcWhileSaveTags && !string.IsNullOrWhiteSpace(this.propertyInitializer) && (this._BroadcasterInitializer && !this._MessageInitializer))
                                this.ForgotField();
                            str1 = null;
                        }
                        else
                        {
                            string str2 = saaob.managerAuthentication.InvokeAlgo();
                            if (str2 != null)
                                str1 = str2;
                            else
                                str1 = Resources.RevertInterceptor();
                        }
                    }
                    else
                        str1 = Resources.RevertInterceptor();
                }
                finally
                {
                    // The finally block disposes the opened file even when the save throws, though
                    // a throw also skips the timestamp restore below.
                    if (saaob.managerAuthentication != null)
                        ((IDisposable)saaob.managerAuthentication).Dispose();
                }
                // Only after a successful save, and only with SaveTagsKeepUpdateTime on, does the
                // file get its earlier last write time back.
                if (str1 == null && Settings.Default.SaveTagsKeepUpdateTime)
                    fileInfo.LastWriteTime = lastWriteTime;
                return str1;
            }

            /// <summary>
            /// Writes the cover next to the audio file, with an extension derived from
            /// m_WrapperAlgo and ".jpg" passed as the default. An existing cover file under another
            /// name, say a .png when the new one is .jpg, is deleted only after the new file has
            /// been written. Returns null or a message with the exception text.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private string ManageField(SchemaPrinterConsumer.RequestGetterID key)
            {
                try
                {
                    string extension = ValueItemComp.EnableAuthentication(key.m_WrapperAlgo, ".jpg");
                    bool flag = false;
                    string str = ValueItemComp.VerifyAuthentication(this.WriteAnnotation());
                    string path = ValueItemComp.RegisterAuthentication(this.WriteAnnotation(), extension);
                    if (str != null && path != str)
                        flag = true;
                    File.WriteAllBytes(path, key.propertyAlgo);
                    if (flag)
                        File.Delete(str);
                    return (string)null;
                }
                catch (Exception ex)
                {
                    return string.Concat(Resources.CompareState(), ", ", (string)ManageIssuer(ex));
                }
            }

            /// <summary>
            /// Writes the lyrics to a path built from the audio path, title and artist, in the
            /// encoding named by SaveLrcFileDefaultEncoding; returns null or a message with the
            /// exception text.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private string ForgotField()
            {
                try
                {
                    File.WriteAllText(ValueItemComp.ChangeAuthentication(this.WriteAnnotation(), this._ThreadInitializer, this.m_WrapperInitializer), this.propertyInitializer, Encoding.GetEncoding(Settings.Default.SaveLrcFileDefaultEncoding));
                    return (string)null;
                }
                catch (Exception ex)
                {
                    return Resources.InterruptState() + ", " + ex.Message;
                }
            }

            /// <summary>
            /// Loads the downloaded cover as one "Front Cover" picture and runs it through
            /// StateAuthenticationReader.CalculateRequest. If any entry comes back with _ServerAlgo
            /// set, or reading throws, it returns null and the cover is dropped.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private SchemaPrinterConsumer.RequestGetterID CallField()
            {
                try
                {
                    byte[] data = File.ReadAllBytes(this._ValueInitializer);
                    List<SchemaPrinterConsumer.RequestGetterID> globalAlgo = new List<SchemaPrinterConsumer.RequestGetterID>() { new SchemaPrinterConsumer.RequestGetterID() { propertyAlgo = data, _ThreadAlgo = "Front Cover" } };
                    StateAuthenticationReader.CalculateRequest(globalAlgo, false);
                    if (globalAlgo.Exists(c => c._ServerAlgo))
                        return (SchemaPrinterConsumer.RequestGetterID)null;
                    return globalAlgo[0];
                }
                catch (Exception ex)
                {
                    Console.WriteLine((string)DisableIssuer("CompressCover error:", ex.Message));
                    return (SchemaPrinterConsumer.RequestGetterID)null;
                }
            }

            /// <summary>
            /// Searches sources for what the file still needs: isvisitor lyrics, isutil cover, ist2
            /// text tags. Lyrics alone go to PopField. Otherwise up to four stages gather
            /// candidates, each running only while none are found, nothing is cancelled and budget
            /// remains: Music163 when RateOrder.Item1 is positive, then regular sources, then
            /// "other" sources through FindPrinter, then through VisitPrinter. The first candidate,
            /// or the second if it is the same release, supplies "lyric", "coverFile" and
            /// "textTags".
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private Dictionary<string, object> SearchField(
              SchemaPrinterConsumer item,
              bool isvisitor,
              bool isutil,
              bool ist2)
            {
                ServiceAuthentication alru = new ServiceAuthentication();
                alru._IteratorAuthentication = this;
                alru.m_ContainerAuthentication = new Dictionary<string, object>();
                if (!isvisitor && !isutil && !ist2)
                    return alru.m_ContainerAuthentication;
                if (!isutil && !ist2)
                    return this.PopField(item, int.MaxValue);
                alru.ruleAuthentication = new AttrItem(item);
                if (!alru.ruleAuthentication.NewOrder())
                    return alru.m_ContainerAuthentication;
                // Overall budget of accepted candidates, with per-source limits kept in
                // pageAuthentication; SetParser spends from both.
                alru.roleAuthentication = ValueItemComp.SelectAuthentication();
                alru.pageAuthentication = new Dictionary<SOURCE, int>();
                List<SourceItem> sources = QueueAuthenticationDispatcher.DestroyExpression();
                alru.visitorAuthentication = new List<QueueAuthenticationDispatcher>();
                sources.ForEach(new Action<SourceItem>(alru.MoveParser));
                // Numbers each search call across all stages and is passed to the finder.
                int self = 0;
                alru._UtilsAuthentication = (List<QueueAuthenticationDispatcher>)null;
                Action<bool> doit = new Action<bool>(alru.SetParser);
                if (!alru.visitorAuthentication.Any() && !this.QueryAnnotation().IsCancellationRequested && alru.roleAuthentication > 0 && alru.ruleAuthentication.RateOrder.Item1 > 0L)
                {
                    SourceItem sourceItem;
                    if ((sourceItem = sources.Find(new Predicate<SourceItem>(alru.ViewParser))) != null)
                    {
                        alru._UtilsAuthentication = new List<QueueAuthenticationDispatcher>();
                        alru._UtilsAuthentication.AddRange(ClassPrinterConsumer.FindPrinter(sourceItem.Src, false, alru.visitorAuthentication, self++, alru.ruleAuthentication, this.QueryAnnotation()));
                        doit(true);
                    }
                }
                if (!alru.visitorAuthentication.Any() && !this.QueryAnnotation().IsCancellationRequested && alru.roleAuthentication > 0)
                {
                    alru._UtilsAuthentication = new List<QueueAuthenticationDispatcher>();
                    foreach (SourceItem sourceItem in sources)
                    {
                        if (!this.QueryAnnotation().IsCancellationRequested && sourceItem.Enabled && (!sourceItem.IsOther && alru.pageAuthentication[sourceItem.Src] > 0))
                            alru._UtilsAuthentication.AddRange(ClassPrinterConsumer.FindPrinter(sourceItem.Src, false, alru.visitorAuthentication, self++, alru.ruleAuthentication, this.QueryAnnotation()));
                    }
                    doit(true);
                }
                if (!alru.visitorAuthentication.Any() && !this.QueryAnnotation().IsCancellationRequested && alru.roleAuthentication > 0)
                {
                    alru._UtilsAuthentication = new List<QueueAuthenticationDispatcher>();
                    foreach (SourceItem current in sources)
                    {
                        if (!this.QueryAnnotation().IsCancellationRequested && current.Enabled && (current.IsOther && alru.pageAuthentication[current.Src] > 0))
                            alru._UtilsAuthentication.AddRange(ClassPrinterConsumer.FindPrinter(current.Src, false, alru.visitorAuthentication, self++, alru.ruleAuthentication, this.QueryAnnotation()));
                    }
                    doit(false);
                }
                if (!alru.visitorAuthentication.Any() && !this.QueryAnnotation().IsCancellationRequested && alru.roleAuthentication > 0)
                {
                    alru._UtilsAuthentication = new List<QueueAuthenticationDispatcher>();
                    foreach (SourceItem current in sources)
                    {
                        if (!this.QueryAnnotation().IsCancellationRequested && current.Enabled && (current.IsOther && alru.pageAuthentication[current.Src] > 0))
                            alru._UtilsAuthentication.AddRange(ClassPrinterConsumer.VisitPrinter(current.Src, alru.visitorAuthentication, self++, alru.ruleAuthentication, this.QueryAnnotation()));
                    }
                    doit(false);
                }
                if (alru.visitorAuthentication.Any())
                {
                    QueueAuthenticationDispatcher authenticationDispatcher = alru.visitorAuthentication[0];
                    if (!this.QueryAnnotation().IsCancellationRequested & isvisitor)
                    {
                        Action<QueueAuthenticationDispatcher> action3 = new Action<QueueAuthenticationDispatcher>(alru.OrderParser);
                        if (authenticationDispatcher.CompareProducer() != null)
                            action3(authenticationDispatcher);
                        if (!this.QueryAnnotation().IsCancellationRequested && !alru.m_ContainerAuthentication.ContainsKey("lyric"))
                        {
                            // The second candidate is tried only if it is the same release, with
                            // equal title, artist and album.
                            QueueAuthenticationDispatcher authenticationDispatcher2 = alru.visitorAuthentication.Count > 1 ? alru.visitorAuthentication[1] : (QueueAuthenticationDispatcher)null;
                            if (authenticationDispatcher2 != null && authenticationDispatcher2.CompareProducer() != null && (authenticationDispatcher2.Title == authenticationDispatcher.Title && authenticationDispatcher2.Artist == authenticationDispatcher.Artist) && authenticationDispatcher2.Album == authenticationDispatcher.Album)
                                action3(authenticationDispatcher2);
                        }
                    }
                    if (!this.QueryAnnotation().IsCancellationRequested & isutil)
                    {
                        Func<QueueAuthenticationDispatcher, bool> func = new Func<QueueAuthenticationDispatcher, bool>(alru.RestartParser);
                        if (authenticationDispatcher.OrderProducer() != null)
                            func(authenticationDispatcher);
                        if (!this.QueryAnnotation().IsCancellationRequested && !alru.m_ContainerAuthentication.ContainsKey("coverFile"))
                        {
                            QueueAuthenticationDispatcher authenticationDispatcher2 = alru.visitorAuthentication.Count > 1 ? alru.visitorAuthentication[1] : (QueueAuthenticationDispatcher)null;
                            // When the second candidate's cover is used, the text tags below are
                            // taken from it as well.
                            if (authenticationDispatcher2 != null && authenticationDispatcher2.OrderProducer() != null && ((authenticationDispatcher2.Title == authenticationDispatcher.Title && authenticationDispatcher2.Artist == authenticationDispatcher.Artist) && authenticationDispatcher2.Album == authenticationDispatcher.Album) && func(authenticationDispatcher2))
                                authenticationDispatcher = authenticationDispatcher2;
                        }
                    }
                    if (!this.QueryAnnotation().IsCancellationRequested & ist2)
                    {
                        // The year is fetched separately only when it is missing and year is among
                        // the selected keys.
                        if (string.IsNullOrWhiteSpace(authenticationDispatcher.ValidateProducer()))
                        {
                            if (this.ComputeField().Any(k => k == "year"))
                                authenticationDispatcher.AwakeProducer(ClassPrinterConsumer.UpdatePrinter(authenticationDispatcher, this.QueryAnnotation()));
                        }
                        // Strings are trimmed, with null becoming "". trackstr and discstr are
                        // empty for 0 or less: Track 3 gives "3", Track 0 gives "".
                        alru.m_ContainerAuthentication.Add("textTags", (object)new Dictionary<string, object>()
            {
              {
                "title",
                (object) (authenticationDispatcher.Title ?? "").Trim()
              },
              {
                "artist",
                (object) (authenticationDispatcher.Artist ?? "").Trim()
              },
              {
                "album",
                (object) (authenticationDispatcher.Album ?? "").Trim()
              },
              {
                "year",
                (object) (authenticationDispatcher.ValidateProducer() ?? "").Trim()
              },
              {
                "track",
                (object) authenticationDispatcher.Track
              },
              {
                "trackstr",
                (object) (authenticationDispatcher.Track > 0 ? authenticationDispatcher.Track.ToString() : "")
              },
              {
                "disc",
                (object) authenticationDispatcher.Disc
              },
              {
                "discstr",
                (object) (authenticationDispatcher.Disc > 0 ? authenticationDispatcher.Disc.ToString() : "")
              },
              {
                "genre",
                (object) (authenticationDispatcher.SortProducer() ?? "").Trim()
              },
              {
                "comment",
                (object) (authenticationDispatcher.Comment ?? "").Trim()
              }
            });
                    }
                    // If lyrics are still missing, a dedicated lyric search with a limit of 3
                    // merges its "lyric" result, unless DefineExpression flags the lowercased
                    // title.
                    if (!this.QueryAnnotation().IsCancellationRequested & isvisitor && !alru.m_ContainerAuthentication.ContainsKey("lyric") && !QueueAuthenticationDispatcher.DefineExpression(ValueItemComp.TestAuthentication(alru.ruleAuthentication.Title, "").ToLower()))
                        ProccesorAlgoBridge.CreateFactory<string, object>(alru.m_ContainerAuthentication, this.PopField(item, 3));
                }
                return alru.m_ContainerAuthentication;
            }

            /// <summary>
            /// Lyrics-only search. It returns an empty dictionary when the query is unusable or the
            /// m_Policy option applies to the title. Music163 is tried first when RateOrder.Item1
            /// is positive. Otherwise, with a finite budget, candidates from every enabled source
            /// go through MapExpression and InvokeExpression and are fetched in order within the
            /// budgets; with an unlimited budget each source is fetched directly and the results
            /// are sorted afterward.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private Dictionary<string, object> PopField(
              SchemaPrinterConsumer setup,
              int tokenmax)
            {
                PredicateRulesMap ct = new PredicateRulesMap();
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                AttrItem attrItem = new AttrItem(setup);
                if (!attrItem.NewOrder() || IncludeField().m_Interpreter && QueueAuthenticationDispatcher.DefineExpression(ValueItemComp.TestAuthentication(attrItem.Title, "").ToLower()))
                    return dictionary;
                List<AlgoItem> objList = new List<AlgoItem>();
                ct.interpreterAuthentication = ValueItemComp.SelectAuthentication();
                ct.specificationAuthentication = new Dictionary<SourceItem, int>();
                List<SourceItem> stores = AlgoItem.UpdateProducer();
                stores.ForEach(new Action<SourceItem>(ct.CompareParser));
                Action<SourceItem, List<AlgoItem>, List<AlgoItem>> action1 = new Action<SourceItem, List<AlgoItem>, List<AlgoItem>>(ct.ReflectParser);
                if (attrItem.RateOrder.Item1 > 0L)
                {
                    SourceItem id;
                    if ((id = stores.Find(new Predicate<SourceItem>(ct.InterruptParser))) != null)
                        action1(id, EventDefinition.ViewItem(id.Src, true, attrItem, tokenmax, objList, 0, this.QueryAnnotation(), false), objList);
                }
                if (!objList.Any<AlgoItem>())
                {
                    int self = 0;
                    if (ct.interpreterAuthentication < int.MaxValue)
                    {
                        List<QueueAuthenticationDispatcher> authenticationDispatcherList = new List<QueueAuthenticationDispatcher>();
                        foreach (SourceItem sourceItem in stores)
                        {
                            if (!this.QueryAnnotation().IsCancellationRequested && sourceItem.Enabled)
                                authenticationDispatcherList.AddRange(EventDefinition.RestartItem(sourceItem.Src, attrItem, self++, this.QueryAnnotation(), false));
                        }
                        foreach (QueueAuthenticationDispatcher authenticationDispatcher in authenticationDispatcherList)
                            authenticationDispatcher.MapExpression(attrItem.Title, attrItem.Artist, attrItem.Album);
                        QueueAuthenticationDispatcher.InvokeExpression(authenticationDispatcherList);
                        foreach (QueueAuthenticationDispatcher current in authenticationDispatcherList)
                        {
                            DefinitionDecoratorStatus status = new DefinitionDecoratorStatus();
                            status.attributeAuthentication = current;
                            // Looks up each candidate's source entry so its per-source budget can
                            // be checked.
                            SourceItem i = AlgoItem.RunProducer().Find(new Predicate<SourceItem>(status.PatchParser));
                            if (!this.QueryAnnotation().IsCancellationRequested && ct.interpreterAuthentication > 0 && ct.specificationAuthentication[i] > 0)
                            {
                                AlgoItem objStored;
                                if ((objStored = EventDefinition.CompareItem(status.attributeAuthentication, attrItem, this.QueryAnnotation())) != null)
                                    action1(i, new List<AlgoItem>() { objStored }, objList);
                            }
                        }
                    }
                    else
                    {
                        foreach (SourceItem sourceItem in stores)
                        {
                            if (!this.QueryAnnotation().IsCancellationRequested && sourceItem.Enabled && (ct.interpreterAuthentication > 0 && ct.specificationAuthentication[sourceItem] > 0))
                                action1(sourceItem, EventDefinition.ViewItem(sourceItem.Src, false, attrItem, tokenmax, objList, self++, this.QueryAnnotation(), false), objList);
                        }
                        foreach (AlgoItem algoItem in objList)
                            algoItem.NewProducer(attrItem);
                        AlgoItem.ConnectProducer(objList);
                    }
                }
                if (!this.QueryAnnotation().IsCancellationRequested && objList.Any<AlgoItem>())
                {
                    AlgoItem algoItem = objList[0];
                    if (algoItem.SetOrder() != null)
                        algoItem = algoItem.SetOrder()(this.QueryAnnotation());
                    if (algoItem != null && algoItem.InsertProducer())
                        dictionary.Add("lyric", (object)algoItem.ResetOrder());
                }
                return dictionary;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PrintIssuer() => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResolveIssuer() => false;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CancelIssuer(object a) => ((Stopwatch)a).Start();
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CountIssuer(object a) => (object)((Container)a).SetPrinter();
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void MapIssuer(object a, object b) => ((PrinterGetterID)a).InstantiateDecorator((string)b);
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RegisterIssuer(object a) => ((SchemaPrinterConsumer)a).SortAlgo();
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CalculateIssuer(object a, object b) => (object)((SchemaPrinterConsumer)a)[(string)b];
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ManageIssuer(object a) => ((Exception)a).Message;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DisableIssuer(object a, object b) => (object)((string)a + (string)b);

            /// <summary>
            /// Closure state for the read and search of one path, run by SetupParser inline or on
            /// its own thread.
            /// </summary>
            private sealed class ParamAuthentication
            {
                public AccountInitializerStrategy _ClassAuthentication;
                public string _IssuerAuthentication;
                [MethodImpl(MethodImplOptions.NoInlining)]
                public ParamAuthentication()
                {
                }

                /// <summary>
                /// Read and search phase. It marks the path pending, reads the file, decides for
                /// each output whether work is needed, searches, and trims the flags to what was
                /// found. In threaded mode it then waits for the one-slot queue to empty, enqueues
                /// its worker, and starts the next worker before dropping its own count, so the
                /// live count stays above zero while paths remain.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void SetupParser()
                {
                    SchemaAuthentication localAuthentication4 = new SchemaAuthentication();
                    localAuthentication4.m_ImporterAuthentication = this;
                    if (this._ClassAuthentication.QueryAnnotation().IsCancellationRequested)
                        return;
                    this._ClassAuthentication.PrintAnnotation().TryAdd(this._IssuerAuthentication, true);
                    Stopwatch stopwatch = new Stopwatch();
                    stopwatch.Start();
                    localAuthentication4.m_RecordAuthentication = this._ClassAuthentication.StartField();
                    if (!localAuthentication4.m_RecordAuthentication.FillRules())
                    {
                        // The file could not be read; the message is kept for InstantiateField,
                        // and no flags are set.
                        this._ClassAuthentication._MethodInitializer = localAuthentication4.m_RecordAuthentication.InvokeAlgo();
                    }
                    else
                    {
                        PrinterDecoratorStatus nestedFuncs = new PrinterDecoratorStatus();
                        nestedFuncs.candidateAuthentication = localAuthentication4;
                        if (this._ClassAuthentication.QueryAnnotation().IsCancellationRequested)
                            return;
                        // Cover to tag is needed when the file has no picture or overwrite is on;
                        // cover to file when no cover file exists or overwrite is on. Example:
                        // SaveToTagAndFile with overwrite off, on a file that has a picture but no
                        // cover file, sets only m_CodeInitializer.
                        if (this._ClassAuthentication.AwakeAnnotation.TryGetValue("cover", out (string writemode, bool overwrite) tuple))
                        {
                            if (CountRef(tuple.writemode, "SaveToTag") || tuple.writemode == "SaveToTagAndFile")
                            {
                                if ((localAuthentication4.m_RecordAuthentication["haspicture"] is bool hasPicture && !hasPicture) || tuple.overwrite)
                                    this._ClassAuthentication.prototypeInitializer = true;
                            }
                            if (CountRef(tuple.writemode, "SaveToFile") || tuple.writemode == "SaveToTagAndFile")
                            {
                                if (ValueItemComp.VerifyAuthentication(this._IssuerAuthentication) == null || tuple.overwrite)
                                    this._ClassAuthentication.m_CodeInitializer = true;
                            }
                        }
                        if (this._ClassAuthentication.AwakeAnnotation.TryGetValue("lyrics", out tuple))
                        {
                            if (tuple.writemode == "SaveToTag" || tuple.writemode == "SaveToTagAndFile")
                            {
                                string str = localAuthentication4.m_RecordAuthentication["lyrics"] as string;
                                string s = str;
                                // This parses as (lyrics is a string and blank) or overwrite, so a
                                // file whose lyrics value is not a string qualifies only with
                                // overwrite on.
                                if (str != null && string.IsNullOrWhiteSpace(s) || tuple.overwrite)
                                    this._ClassAuthentication._BroadcasterInitializer = true;
                            }
                            if (tuple.writemode == "SaveToFile" || tuple.writemode == "SaveToTagAndFile")
                            {
                                // The lyrics file is needed when
                                // ValueItemComp.UpdateAuthentication finds none for this file, or
                                // when overwrite is on.
                                if (ValueItemComp.UpdateAuthentication(this._IssuerAuthentication, localAuthentication4.m_RecordAuthentication, false) == null || tuple.overwrite)
                                    this._ClassAuthentication._MessageInitializer = true;
                            }
                        }
                        // WriteParser sets merchantInitializer when any selected text tag is blank
                        // or set to overwrite.
                        ProccesorAlgoBridge.PublishFactory<string>(this._ClassAuthentication.ComputeField(), new Func<string, bool>(nestedFuncs.candidateAuthentication.WriteParser));
                        // The search gets three needs: lyrics to tag or file, cover to tag or
                        // file, and text tags.
                        Dictionary<string, object> dictionary = this._ClassAuthentication.SearchField(nestedFuncs.candidateAuthentication.m_RecordAuthentication, this._ClassAuthentication._BroadcasterInitializer || this._ClassAuthentication._MessageInitializer, this._ClassAuthentication.prototypeInitializer || this._ClassAuthentication.m_CodeInitializer, this._ClassAuthentication.merchantInitializer);
                        if (this._ClassAuthentication.QueryAnnotation().IsCancellationRequested)
                            return;
                        object obj1;
                        string coverFile;
                        // Without a downloaded cover both cover outputs are dropped, so
                        // InstantiateField won't try to write one.
                        if (dictionary.TryGetValue("coverFile", out obj1) && (coverFile = obj1 as string) != null)
                        {
                            this._ClassAuthentication._ValueInitializer = coverFile;
                        }
                        else
                        {
                            this._ClassAuthentication.prototypeInitializer = false;
                            this._ClassAuthentication.m_CodeInitializer = false;
                        }
                        object obj2;
                        string lyric;
                        if (dictionary.TryGetValue("lyric", out obj2) && (lyric = obj2 as string) != null && !string.IsNullOrWhiteSpace(lyric))
                        {
                            this._ClassAuthentication.propertyInitializer = lyric;
                        }
                        else
                        {
                            this._ClassAuthentication._BroadcasterInitializer = false;
                            this._ClassAuthentication._MessageInitializer = false;
                        }
                        object obj3;
                        // ReadParser removes keys that need no write; if none are left, text tags
                        // are switched off for this file.
                        if (dictionary.TryGetValue("textTags", out obj3) && (nestedFuncs.m_GlobalAuthentication = obj3 as Dictionary<string, object>) != null)
                        {
                            ProccesorAlgoBridge.QueryFactory<string>(this._ClassAuthentication.ComputeField(), new Action<string>(nestedFuncs.ReadParser));
                            if (this._ClassAuthentication.ComputeField().Any<string>())
                                this._ClassAuthentication.m_WorkerInitializer = nestedFuncs.m_GlobalAuthentication;
                            else
                                this._ClassAuthentication.merchantInitializer = false;
                        }
                        else
                            this._ClassAuthentication.merchantInitializer = false;
                    }
                    // Leaves the pending set before the hand-off, so the progress text lists only
                    // files still being searched.
                    this._ClassAuthentication.PrintAnnotation().TryRemove(this._IssuerAuthentication, out bool _);
                    stopwatch.Stop();
                    if (this._ClassAuthentication.ExcludeAnnotation())
                    {
                        // One-slot hand-off: it waits on the shared monitor in 50 ms steps until
                        // the queue is empty, then enqueues and pulses the writer. On cancel it
                        // stops waiting without enqueuing.
                        while (!this._ClassAuthentication.QueryAnnotation().IsCancellationRequested)
                        {
                            ConcurrentQueue<AccountInitializerStrategy> pushAnnotation = this._ClassAuthentication.PushAnnotation();
                            bool enqueued = false;
                            lock (pushAnnotation)
                            {
                                if (this._ClassAuthentication.PushAnnotation().IsEmpty)
                                {
                                    this._ClassAuthentication.PushAnnotation().Enqueue(this._ClassAuthentication);
                                    Monitor.Pulse(this._ClassAuthentication.PushAnnotation());
                                    enqueued = true;
                                }
                            }
                            if (enqueued)
                                break;
                            lock (this._ClassAuthentication.ResolveAnnotation())
                                Monitor.Wait(this._ClassAuthentication.ResolveAnnotation(), 50);
                        }
                        // Starts the next worker, and its thread, before CollectField below, so
                        // the writer never reads zero live workers while paths remain.
                        new AccountInitializerStrategy(this._ClassAuthentication.IncludeField(), true, this._ClassAuthentication.QueryAnnotation(), this._ClassAuthentication.MoveAnnotation());
                    }
                    this._ClassAuthentication.ListAnnotation().CollectField();
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool CountRef(object a, object b) => (string)a == (string)b;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool AwakeRef() => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool CancelRef() => false;
            }

            /// <summary>
            /// Closure holding the opened file for SetupParser and the text-tag checks.
            /// </summary>
            private sealed class SchemaAuthentication
            {
                public SchemaPrinterConsumer m_RecordAuthentication;
                public ParamAuthentication m_ImporterAuthentication;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public SchemaAuthentication()
                {
                }

                /// <summary>
                /// For text key v it returns true, meaning no change, when the current tag value is
                /// not a string, or is non-blank with overwrite off. Otherwise it sets
                /// merchantInitializer and returns false. Example: "Rock" with overwrite off
                /// returns true; "" sets the flag.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal bool WriteParser(string v)
                {
                    bool flag = this.m_ImporterAuthentication._ClassAuthentication.AwakeAnnotation[v].overwrite;
                    string str;
                    if ((str = this.m_RecordAuthentication[v] as string) == null)
                        return true;
                    if (!(string.IsNullOrWhiteSpace(str) | flag))
                        return true;
                    this.m_ImporterAuthentication._ClassAuthentication.merchantInitializer = true;
                    return false;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool MapRef() => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool RegisterRef() => false;
            }

            private sealed class PrinterDecoratorStatus
            {
                public Dictionary<string, object> m_GlobalAuthentication;
                public SchemaAuthentication candidateAuthentication;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public PrinterDecoratorStatus()
                {
                }
                /// <summary>
                /// Drops a text key from this worker's selection when the found value should not be
                /// written: the found value is blank, the current value is non-blank with overwrite
                /// off, or the two are equal. Keys whose found or current value is not a string
                /// stay. Example: current "Live", found "Live", overwrite on: removed; current "",
                /// found "Live": kept.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void ReadParser(string first)
                {
                    bool overwrite = this.candidateAuthentication.m_ImporterAuthentication._ClassAuthentication.AwakeAnnotation[first].overwrite;
                    string str;
                    string obj1;
                    if ((str = this.m_GlobalAuthentication[first] as string) == null || (obj1 = this.candidateAuthentication.m_RecordAuthentication[first] as string) == null)
                        return;
                    if (string.IsNullOrWhiteSpace(str))
                    {
                        this.candidateAuthentication.m_ImporterAuthentication._ClassAuthentication.AwakeAnnotation.Remove(first);
                        return;
                    }
                    if (!DisableRef(obj1) && !overwrite)
                    {
                        this.candidateAuthentication.m_ImporterAuthentication._ClassAuthentication.AwakeAnnotation.Remove(first);
                        return;
                    }
                    if (!string.Equals(obj1, str))
                        return;
                    this.candidateAuthentication.m_ImporterAuthentication._ClassAuthentication.AwakeAnnotation.Remove(first);
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool DisableRef(object a) => string.IsNullOrWhiteSpace((string)a);
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool CalculateRef() => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool ManageRef() => false;
            }

            /// <summary>
            /// Closure for RateField that holds the opened file while found text values are
            /// applied.
            /// </summary>
            private sealed class ParameterAuthentication
            {
                public SchemaPrinterConsumer managerAuthentication;
                public AccountInitializerStrategy _ComposerAuthentication;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public ParameterAuthentication()
                {
                }

                /// <summary>
                /// Copies a found text value into the open file. Since | binds tighter than
                /// &amp;&amp;, the test reads: current is a string, found is non-empty, and
                /// (current is empty or overwrite is on). Example: current "", found "2001": set;
                /// current "1999" with overwrite off: kept.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void PrepareParser(string ident)
                {
                    bool overwrite = this._ComposerAuthentication.AwakeAnnotation[ident].overwrite;
                    string str;
                    if ((str = this._ComposerAuthentication.m_WorkerInitializer[ident] as string) == null)
                        return;
                    string s = this.managerAuthentication[ident] as string;
                    if (s != null && !string.IsNullOrEmpty(str) && string.IsNullOrEmpty(s) | overwrite)
                        this.managerAuthentication[ident] = str;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool PrepareRef() => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool DefineRef() => false;
            }

            /// <summary>
            /// Closure state for SearchField: budgets, stage candidates, accepted results and the
            /// output dictionary.
            /// </summary>
            private sealed class ServiceAuthentication
            {
                public Dictionary<SOURCE, int> pageAuthentication;
                public List<QueueAuthenticationDispatcher> _UtilsAuthentication;
                public AttrItem ruleAuthentication;
                public int roleAuthentication;
                public List<QueueAuthenticationDispatcher> visitorAuthentication;
                public AccountInitializerStrategy _IteratorAuthentication;
                public Dictionary<string, object> m_ContainerAuthentication;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public ServiceAuthentication()
                {
                }

                /// <summary>
                /// Seeds each source's candidate limit from GetWebSearchItemsLimit.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void MoveParser(SourceItem spec) => this.pageAuthentication[spec.Src] = spec.GetWebSearchItemsLimit();
                /// <summary>
                /// Orders a stage's candidates with DestroyPrinter (allowlast true) or
                /// SelectPrinter, accepts them within the budgets through StopParser, and appends
                /// the accepted ones to visitorAuthentication.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void SetParser(bool allowlast)
                {
                    ParameterPrinterConsumer printerConsumer = new ParameterPrinterConsumer();
                    printerConsumer.baseAuthentication = this;
                    if (allowlast)
                        ClassPrinterConsumer.DestroyPrinter(this._UtilsAuthentication, this.ruleAuthentication);
                    else
                        ClassPrinterConsumer.SelectPrinter(this._UtilsAuthentication, this.ruleAuthentication);
                    printerConsumer.exceptionAuthentication = new List<QueueAuthenticationDispatcher>();
                    this._UtilsAuthentication.ForEach(new Action<QueueAuthenticationDispatcher>(printerConsumer.StopParser));
                    this.visitorAuthentication.AddRange(printerConsumer.exceptionAuthentication);
                }
                /// <summary>
                /// Picks the Music163 source, but only when it is enabled, not marked other, and
                /// still has budget.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal bool ViewParser(SourceItem param)
                {
                    if (!param.Enabled || param.IsOther || this.pageAuthentication[CustomizeInterpreter(param)] <= 0)
                        return false;
                    return param.Src == SOURCE.Music163;
                }
                /// <summary>
                /// Loads lyrics through the candidate's lyric provider and adds "lyric" only when
                /// InsertProducer accepts the result. Add throws on a second "lyric", so
                /// SearchField checks ContainsKey before calling it again.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void OrderParser(QueueAuthenticationDispatcher dispatcher)
                {
                    AlgoItem algoItem = dispatcher.CompareProducer().SetOrder()(this._IteratorAuthentication.QueryAnnotation());
                    if (algoItem == null || !algoItem.InsertProducer())
                        return;
                    this.m_ContainerAuthentication.Add("lyric", (object)algoItem.ResetOrder());
                }
                /// <summary>
                /// Takes a pooled temp file for the candidate's cover source and downloads into it
                /// unless another worker already did. Locking the entry makes workers that share a
                /// source wait for one download: SUCCESS is reused, other statuses besides NO_START
                /// are not retried, and NO_START triggers the download. It adds "coverFile" and
                /// returns true only when the file holds a cover.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal bool RestartParser(QueueAuthenticationDispatcher reference)
                {
                    (string tempCoverFile, Container.PredicateInitializer.ListenerAuthentication res) valueTuple = this._IteratorAuthentication.CreateAnnotation().DefineField(reference.OrderProducer().VisitOrder());
                    string tempCoverFile = valueTuple.tempCoverFile;
                    Container.PredicateInitializer.ListenerAuthentication res2 = valueTuple.res;
                    // Remembered so InstantiateField can release the reference later.
                    this._IteratorAuthentication.m_ReaderInitializer = tempCoverFile;
                    lock (res2)
                    {
                        RecordPrinterConsumer.DlStatus createStatus = res2._CreatorAuthentication;
                        if (createStatus == RecordPrinterConsumer.DlStatus.SUCCESS)
                        {
                            this.m_ContainerAuthentication.Add("coverFile", (object)this._IteratorAuthentication.m_ReaderInitializer);
                            return true;
                        }
                        if (createStatus != RecordPrinterConsumer.DlStatus.NO_START)
                            return false;
                        (RecordPrinterConsumer.DlStatus status, long size) = reference.OrderProducer().AssetOrder()(this._IteratorAuthentication.QueryAnnotation(), this._IteratorAuthentication.m_ReaderInitializer, 100000);
                        res2._CreatorAuthentication = status;
                        if (res2._CreatorAuthentication != RecordPrinterConsumer.DlStatus.SUCCESS || size <= 0L)
                            return false;
                        this.m_ContainerAuthentication.Add("coverFile", (object)this._IteratorAuthentication.m_ReaderInitializer);
                        return true;
                    }
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool DeleteRef() => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool RevertRef() => false;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static SOURCE CustomizeInterpreter(object a) => ((SourceItem)a).Src;
            }

            /// <summary>
            /// Closure for SetParser, collecting the candidates it accepts.
            /// </summary>
            private sealed class ParameterPrinterConsumer
            {
                public List<QueueAuthenticationDispatcher> exceptionAuthentication;
                public ServiceAuthentication baseAuthentication;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public ParameterPrinterConsumer()
                {
                }

                /// <summary>
                /// Accepts a candidate only while both the overall and its source's budget are
                /// positive, and decrements both. Example: overall 3, source A limit 2, candidates
                /// A, A, A, B: accepts A and A, skips the third A, accepts B, and leaves overall at
                /// 0.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void StopParser(QueueAuthenticationDispatcher res)
                {
                    if (this.baseAuthentication.roleAuthentication <= 0)
                        return;
                    if (this.baseAuthentication.pageAuthentication[res.AddExpression()] <= 0)
                        return;
                    this.exceptionAuthentication.Add(res);
                    Dictionary<SOURCE, int> pageAuthentication = this.baseAuthentication.pageAuthentication;
                    SOURCE src = res.AddExpression();
                    int num3 = pageAuthentication[src] - 1;
                    pageAuthentication[src] = num3;
                    int num4 = this.baseAuthentication.roleAuthentication - 1;
                    this.baseAuthentication.roleAuthentication = num4;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool CalcInterpreter() => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool UpdateInterpreter() => false;
            }

            /// <summary>
            /// Closure holding PopField's overall and per-source budgets.
            /// </summary>
            private sealed class PredicateRulesMap
            {
                public Dictionary<SourceItem, int> specificationAuthentication;
                public int interpreterAuthentication;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public PredicateRulesMap()
                {
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void CompareParser(SourceItem first) => this.specificationAuthentication[first] = first.GetWebSearchItemsLimit();
                /// <summary>
                /// Takes up to min(overall, candidates, source limit) items from pred, appends them
                /// to field and reduces both budgets. Example: overall 5, source limit 3 and 4
                /// candidates give 3 taken, overall 2, source 0.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void ReflectParser(SourceItem first, List<AlgoItem> pred, List<AlgoItem> field)
                {
                    int num1 = Math.Min(Math.Min(this.interpreterAuthentication, pred.Count), this.specificationAuthentication[first]);
                    List<AlgoItem> list = pred.Take<AlgoItem>(num1).ToList<AlgoItem>();
                    field.AddRange(list);
                    int num2 = this.interpreterAuthentication - list.Count;
                    this.interpreterAuthentication = num2;
                    int num3 = this.specificationAuthentication[first] - list.Count;
                    this.specificationAuthentication[first] = num3;
                }
                /// <summary>
                /// Chooses Music163 for the first lyric attempt when it is enabled and still has
                /// budget.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal bool InterruptParser(SourceItem ident)
                {
                    return ident.Enabled && this.specificationAuthentication[ident] > 0 && ident.Src == SOURCE.Music163;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool SortInterpreter() => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool CollectInterpreter() => false;
            }

            /// <summary>
            /// Closure that matches a candidate to the source entry it came from.
            /// </summary>
            private sealed class DefinitionDecoratorStatus
            {
                public QueueAuthenticationDispatcher attributeAuthentication;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public DefinitionDecoratorStatus()
                {
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal bool PatchParser(SourceItem i)
                {
                    return i.Src == attributeAuthentication.AddExpression();
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool CloneInterpreter() => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool StartInterpreter() => false;
            }
        }

        /// <summary>
        /// Closure for ForgotDecorator: builds the list rows and keeps the overwrite header
        /// checkbox state.
        /// </summary>
        private sealed class SystemInitializer
        {
            public Container _InvocationInitializer;
            public Dictionary<string, (string writemode, bool overwrite)> policyInitializer;
            public Action _ModelInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SystemInitializer() => NewIssuer(this);

            /// <summary>
            /// Checks the overwrite header once every row except title and artist has overwrite on.
            /// It never clears the header; StopAnnotation does that.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ViewAnnotation()
            {
                if (this._InvocationInitializer._Code.Items.Cast<ListViewItem>().Any<ListViewItem>(c => !(bool)c.SubItems["overwrite"].Tag && c.Tag as string != "title" && c.Tag as string != "artist"))
                    return;
                this._InvocationInitializer._Code.Columns[this._InvocationInitializer._Reader.Index].Tag = (object)true;
                PrepareIssuer(this._InvocationInitializer._Code, true);
            }

            /// <summary>
            /// Adds the row for key config, with an embedded write-mode combo box and overwrite
            /// checkbox, restores the saved choices or defaults, and hooks events that keep the
            /// sub-item Tags in step with the controls.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OrderAnnotation(string config, bool resultreguired)
            {
                ProductDefinitionAttribute funcs = new ProductDefinitionAttribute();
                funcs.m_MapperInitializer = this;
                funcs._HelperInitializer = config;
                funcs.m_MappingInitializer = new CallbackDecoratorContainer();
                funcs._QueueInitializer = new CallbackDecoratorContainer();
                Attr listViewItem = new Attr("");
                // The Name column text comes from a resource lookup by key.
                listViewItem.SubItems.Add(Resources.ResolveTag.GetString(funcs._HelperInitializer)).Name = "name";
                listViewItem.SubItems.Add(funcs.m_MappingInitializer).Name = "writemode";
                listViewItem.SubItems.Add(funcs._QueueInitializer).Name = "overwrite";
                ((ListView.ListViewItemCollection)DefineIssuer(this._InvocationInitializer._Code)).Add(listViewItem);
                Expression code = this._InvocationInitializer._Code;
                ComboBox comboBox = new ComboBox
                {
                    DropDownStyle = ComboBoxStyle.DropDownList
                };
                funcs.m_CollectionInitializer = comboBox;
                // StopVal places the control inside the given sub-item cell.
                code.StopVal(comboBox, funcs.m_MappingInitializer);
                CheckBox checkBox = new CheckBox { CheckAlign = System.Drawing.ContentAlignment.MiddleCenter };
                funcs.watcherInitializer = checkBox;
                DeleteIssuer(this._InvocationInitializer._Code, checkBox, funcs._QueueInitializer);
                // Cover offers all three modes, lyrics offer tag or file, and text tags offer tag
                // only.
                switch (funcs._HelperInitializer)
                {
                    case "cover":
                        ((ComboBox.ObjectCollection)RevertIssuer(funcs.m_CollectionInitializer)).Add((object)Resources.SaveToTag);
                        ((ComboBox.ObjectCollection)RevertIssuer(funcs.m_CollectionInitializer)).Add((object)Resources.SaveToFile);
                        funcs.m_CollectionInitializer.Items.Add((object)Resources.SaveToTagAndFile);
                        break;
                    case "lyrics":
                        funcs.m_CollectionInitializer.Items.Add((object)Resources.SaveToTag);
                        funcs.m_CollectionInitializer.Items.Add((object)Resources.SaveToFile);
                        break;
                    default:
                        funcs.m_CollectionInitializer.Items.Add((object)Resources.SaveToTag);
                        break;
                }
                if (this.policyInitializer != null)
                {
                    TaskInitializer taskInitializer = new TaskInitializer();
                    if (this.policyInitializer.TryGetValue(funcs._HelperInitializer, out taskInitializer._ConsumerInitializer))
                    {
                        listViewItem.Checked = true;
                        // Selects the label whose registry value equals the saved mode; First
                        // throws if no label maps to it.
                        CustomizeDic(funcs.m_CollectionInitializer, (object)this._InvocationInitializer.OrderPrinter().First<KeyValuePair<string, string>>(new Func<KeyValuePair<string, string>, bool>(taskInitializer.CompareAnnotation)).Key);
                        funcs.watcherInitializer.Checked = taskInitializer._ConsumerInitializer.overwrite;
                    }
                    else
                    {
                        // A saved selection that lacks this key leaves the row unchecked, even for
                        // cover and lyrics.
                        listViewItem.Checked = false;
                        funcs.m_CollectionInitializer.SelectedIndex = 0;
                    }
                }
                else
                {
                    listViewItem.Checked = resultreguired;
                    funcs.m_CollectionInitializer.SelectedIndex = 0;
                }
                listViewItem.Tag = (object)funcs._HelperInitializer;
                // Set by hand because the handlers are hooked only below; from then on
                // RestartAnnotation and StopAnnotation keep the Tags current.
                funcs.m_MappingInitializer.Tag = (object)this._InvocationInitializer.OrderPrinter()[funcs.m_CollectionInitializer.SelectedItem.ToString()];
                UpdateDic(funcs._QueueInitializer, (object)CalcDic(funcs.watcherInitializer));
                funcs.m_CollectionInitializer.SelectedIndexChanged += new EventHandler(funcs.RestartAnnotation);
                funcs.watcherInitializer.CheckedChanged += new EventHandler(funcs.StopAnnotation);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PrepareIssuer(object a, bool b) => ((Control)a).Invalidate(b);
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResetIssuer() => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PopIssuer() => false;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DefineIssuer(object a) => ((ListView)a).Items;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DeleteIssuer(object a, object b, object c) => ((Expression)a).StopVal((Control)b, (CallbackDecoratorContainer)c);
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RevertIssuer(object a) => ((ComboBox)a).Items;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CustomizeDic(object a, object b) => ((ComboBox)a).SelectedItem = b;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CalcDic(object a) => ((CheckBox)a).Checked;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void UpdateDic(object a, object b) => ((ListViewItem.ListViewSubItem)a).Tag = b;
        }

        private sealed class ProductDefinitionAttribute
        {
            public CallbackDecoratorContainer m_MappingInitializer;
            public ComboBox m_CollectionInitializer;
            public CallbackDecoratorContainer _QueueInitializer;
            public CheckBox watcherInitializer;
            public string _HelperInitializer;
            public Container.SystemInitializer m_MapperInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ProductDefinitionAttribute()
            {
            }

            /// <summary>
            /// Stores the mode key for the newly selected label in the writemode sub-item Tag.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void RestartAnnotation(object i, EventArgs pred) => this.m_MappingInitializer.Tag = (object)this.m_MapperInitializer._InvocationInitializer.OrderPrinter()[this.m_CollectionInitializer.SelectedItem.ToString()];
            /// <summary>
            /// Mirrors the checkbox into the overwrite sub-item Tag. Unchecking any row other than
            /// title or artist clears the header checkbox, and checking re-evaluates the header
            /// through ViewAnnotation; title and artist never affect the header.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void StopAnnotation(object def, EventArgs map)
            {
                this._QueueInitializer.Tag = (object)this.watcherInitializer.Checked;
                if (!this.watcherInitializer.Checked)
                {
                    if (this._HelperInitializer == "title" || !ProductDefinitionAttribute.CloneDic(this._HelperInitializer, "artist"))
                        return;
                    ((ListView.ColumnHeaderCollection)ProductDefinitionAttribute.StartDic(this.m_MapperInitializer._InvocationInitializer._Code))[this.m_MapperInitializer._InvocationInitializer._Reader.Index].Tag = (object)false;
                    this.m_MapperInitializer._InvocationInitializer._Code.Invalidate(true);
                }
                else
                {
                    this.m_MapperInitializer._ModelInitializer();
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SortDic() => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CollectDic() => false;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CloneDic(object a, object b) => (string)a != (string)b;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object StartDic(object a) => (object)((ListView)a).Columns;
        }

        /// <summary>
        /// Holds one key's saved (mode, overwrite) pair; CompareAnnotation finds the registry entry
        /// whose value is that mode key.
        /// </summary>
        private sealed class TaskInitializer
        {
            public (string writemode, bool overwrite) _ConsumerInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TaskInitializer() => VerifyDic(this);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CompareAnnotation(KeyValuePair<string, string> v) => v.Value == this._ConsumerInitializer.writemode;
        }

        private sealed class StatusInitializer
        {
            public CancellationTokenSource procInitializer;
            public string _ValPool;
            public MapItemComp m_DecoratorPool;
            public Container m_PrinterPool;
            public string[] _DefinitionPool;
            public bool m_GetterPool;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public StatusInitializer()
            {
            }

            /// <summary>
            /// Cancel callback from the progress form; loops and workers stop at their next
            /// cancellation check.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ReflectAnnotation()
            {
                if (!this.procInitializer.IsCancellationRequested)
                    this.procInitializer.Cancel();
            }

            /// <summary>
            /// Progress text. While the writer loop is writing a file (_ValPool set), it shows that
            /// file's name; otherwise it shows the first pending search and adds "...(n)" when n is
            /// above 1, so three pending files give "name...(3)". The counters go along with the
            /// total path count.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void InterruptAnnotation()
            {
                if (this._ValPool != null)
                {
                    this.m_DecoratorPool.RunGetter((string)AssetDic(Resources.FlushState(), this._ValPool), this.m_PrinterPool.context, this._DefinitionPool.Length, this.m_PrinterPool.m_Connection, this.m_PrinterPool.m_Callback, this.m_PrinterPool.identifier, this._DefinitionPool.Length);
                    return;
                }
                StringBuilder sb = new StringBuilder((string)ChangeDic());
                ConcurrentDictionary<string, bool> pending = this.m_PrinterPool.CreatePrinter();
                lock (pending)
                {
                    int num2 = this.m_PrinterPool.CreatePrinter().Count<KeyValuePair<string, bool>>();
                    if (num2 > 0)
                    {
                        sb.Append(Path.GetFileName(this.m_PrinterPool.CreatePrinter().Keys.First<string>()));
                        if (num2 > 1)
                            sb.Append(string.Format("...({0})", (object)num2));
                    }
                }
                this.m_DecoratorPool.RunGetter(sb.ToString(), this.m_PrinterPool.context, this._DefinitionPool.Length, this.m_PrinterPool.m_Connection, this.m_PrinterPool.m_Callback, this.m_PrinterPool.identifier, this._DefinitionPool.Length);
            }

            /// <summary>
            /// Drives one run on the Task thread with a fresh path cursor and template. With more
            /// than one thread it starts _Specification workers, each with its own search thread,
            /// then writes finished workers one at a time from the queue until none are live and
            /// the queue is empty, or until cancel. With one thread each worker reads and searches
            /// inline in its constructor and is written at once.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void PatchAnnotation()
            {
                this.m_PrinterPool.attribute = new Container.BaseInitializer(this._DefinitionPool);
                this.m_PrinterPool._Template = new CandidatePrinter(true);
                ConcatDic();
                if (this.m_PrinterPool._Specification > 1)
                {
                    for (int index = 0; index < this.m_PrinterPool._Specification; ++index)
                        new AccountInitializerStrategy(this.m_PrinterPool, true, this.procInitializer, this.m_GetterPool);
                    while (!this.procInitializer.IsCancellationRequested)
                    {
                        // Stopping needs both no live worker and an empty queue. A worker enqueues
                        // before it lowers the count, so once the count reads zero every enqueued
                        // file is already visible.
                        if (this.m_PrinterPool.ResolvePrinter().NewField())
                        {
                            if (this.m_PrinterPool.QueryPrinter().IsEmpty)
                                break;
                        }
                        else if (InstantiateDic(this.m_PrinterPool.QueryPrinter()))
                        {
                            // Nothing is ready yet, so the loop waits up to 50 ms on the queue,
                            // which SetupParser pulses after enqueuing.
                            ConcurrentQueue<AccountInitializerStrategy> queue = this.m_PrinterPool.QueryPrinter();
                            lock (queue)
                                Monitor.Wait(this.m_PrinterPool.QueryPrinter(), 50);
                            continue;
                        }
                        AccountInitializerStrategy strategyStored;
                        // Only this loop dequeues, so the queue seen as non-empty above still
                        // holds an item here.
                        this.m_PrinterPool.QueryPrinter().TryDequeue(out strategyStored);
                        object obj = this.m_PrinterPool.WritePrinter();
                        // Wakes search threads waiting to hand off, now that the slot is free.
                        lock (obj)
                            Monitor.Pulse(this.m_PrinterPool.WritePrinter());
                        // Names the file being written for the progress text, cleared once it is
                        // done.
                        this._ValPool = Path.GetFileName((string)CreateDic((object)strategyStored));
                        strategyStored.InstantiateField();
                        this._ValPool = null;
                    }
                }
                else
                {
                    // Inline mode: the AssetField check and the constructor's UpdateField run on
                    // the same thread, so a path is there to take.
                    while (!RateDic(this.procInitializer) && FindDic(this.m_PrinterPool.attribute))
                    {
                        AccountInitializerStrategy strategy = new AccountInitializerStrategy(this.m_PrinterPool, false, this.procInitializer, this.m_GetterPool);
                        // SetupParser returns early on cancel, so the worker is not written.
                        if (this.procInitializer.IsCancellationRequested)
                            break;
                        this._ValPool = Path.GetFileName((string)CreateDic(strategy));
                        strategy.InstantiateField();
                        this._ValPool = null;
                    }
                }
                this.m_PrinterPool._Template.Dispose();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ViewDic() => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LogoutDic() => false;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object AssetDic(object a, object b) => (object)((string)a + (string)b);
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ChangeDic() => (object)Resources.PublishState();
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ConcatDic() => CandidatePrinter.ConcatTokenizer();
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InstantiateDic(object a) => ((ConcurrentQueue<AccountInitializerStrategy>)a).IsEmpty;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void OrderDic(object a) => Monitor.Exit(a);
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CreateDic(object a) => (object)((AccountInitializerStrategy)a).WriteAnnotation();
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RateDic(object a) => ((CancellationTokenSource)a).IsCancellationRequested;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool FindDic(object a) => ((BaseInitializer)a).AssetField();
        }
    }
}
