/*
 * Gathers music files on worker threads and turns them into rows of the form's list view. A scan
 * expands a mixed sequence of directory settings, directory paths and file paths into paths whose
 * lower-cased text ends with a key of _ProductProduct, and then hands that list to EnableTemplate.
 * A load reads tags for each path on a background task and passes batches through IProgress to
 * CreateProxy, which builds the ListViewItems on the thread that created the Progress.
 * StrategyOrderWatcher re-reads tags for rows already listed and passes each result to
 * ValidateTemplate. Each worker owns a CancellationTokenSource whose cancel callback is handed to
 * the progress object, and its loops test that token before each item.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using MusicTagWinApp;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Queues;
using MusicTagWinApp.Wrappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MusicTag.Producers;
using MusicTagWinApp.Properties;
using MusicTag.Factories;

namespace MusicTag.Filters;

internal partial class ContextIdentifierFilter : Form
{
    /// <summary>
    /// Holds the state behind FlushProxy, which records one directory both in the store returned by
    /// SearchProperty and in the caller's own list.
    /// </summary>
    private sealed class PropertyParser
    {
        /// <summary>
        /// Receives each directory setting that FlushProxy creates, in call order. Duplicates are
        /// not filtered.
        /// </summary>
        public List<ListViewFileSettingFileInfo> _ParserParser;

        public ServiceSetterQueue identifierParser;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyParser()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void FlushProxy(string item)
        {
            // The directory's IncludeSubDir flag is not fixed here. It comes from
            // templateParser.PrintSetter() at the moment of the call.
            ListViewFileSettingFileInfo listViewFileSettingFileInfo = new ListViewFileSettingFileInfo
            {
                DirPath = item,
                IncludeSubDir = identifierParser.templateParser.PrintSetter()
            };
            // Registers the setting with the form-wide store before it is added to the local list,
            // so both hold the same instance.
            identifierParser._ErrorParser.SearchProperty().AddForDir(listViewFileSettingFileInfo);
            _ParserParser.Add(listViewFileSettingFileInfo);
        }
    }

    /// <summary>
    /// Holds the state of one scan. SearchProxy fills mockParser on a thread-pool thread while the
    /// progress object may call GetProxy to stop it.
    /// </summary>
    private sealed class PolicySetterListener
    {
        /// <summary>
        /// Cancelling this source is the only way a scan ends before the input runs out.
        /// SearchProxy, DefineProxy and CandidateParser.InitProxy all poll it.
        /// </summary>
        public CancellationTokenSource m_PredicateParser;

        public ResolverPredicateProducer m_PrinterParser;

        /// <summary>
        /// Matched file paths in the order found. Only DefineProxy writes to it, and
        /// ActionReference reads it after the task completes.
        /// </summary>
        public List<string> mockParser;

        /// <summary>
        /// Mixed input: ListViewFileSettingFileInfo objects, plain strings (directory or file
        /// paths), or other objects, which are skipped.
        /// </summary>
        public IEnumerable<object> _ValueParser;

        /// <summary>
        /// Cached delegate to DefineProxy. It is created on the first SearchProxy call so every
        /// file check reuses one instance.
        /// </summary>
        public Func<string, bool> m_MethodParser;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PolicySetterListener()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void GetProxy()
        {
            // Cancels at most once. A second call finds the flag already set and does nothing.
            if (!m_PredicateParser.IsCancellationRequested)
            {
                m_PredicateParser.Cancel();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InstantiateProxy()
        {
            m_PrinterParser.InterruptSetter(Resources.FillAttribute());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SearchProxy()
        {
            // Binds the file filter to this scan so directory enumeration can call DefineProxy for
            // every file and still see this object's token.
            CandidateParser candidateParser = new CandidateParser();
            candidateParser.m_AdvisorParser = this;
            candidateParser.attributeParser = m_MethodParser ?? (m_MethodParser = DefineProxy);
            Func<ListViewFileSettingFileInfo, bool> func = candidateParser.InitProxy;
            // A false result from the per-file check stops the whole scan. DefineProxy returns
            // false only on cancellation, so every early return here means the scan was cancelled.
            foreach (object modifierParser in _ValueParser)
            {
                if (m_PredicateParser.IsCancellationRequested)
                {
                    return;
                }

                if (modifierParser is ListViewFileSettingFileInfo listViewFileSettingFileInfo)
                {
                    // A setting whose directory no longer exists is skipped. Otherwise its files
                    // are checked with the setting's own IncludeSubDir flag.
                    if (!Directory.Exists(listViewFileSettingFileInfo.DirPath) || func(listViewFileSettingFileInfo))
                    {
                        continue;
                    }

                    return;
                }

                if (!(modifierParser is string text))
                {
                    continue;
                }

                // A string that names an existing directory is always scanned with its
                // subdirectories, because IncludeSubDir is set to true here.
                if (Directory.Exists(text))
                {
                    ListViewFileSettingFileInfo listViewFileSettingFileInfo2 = new ListViewFileSettingFileInfo
                    {
                        DirPath = text,
                        IncludeSubDir = true
                    };
                    if (func(listViewFileSettingFileInfo2))
                    {
                        continue;
                    }

                    return;
                }

                // Any other string is treated as a single file path and matched on its ending. For
                // example, with a key ".mp3", "D:\Music\Song.MP3" lowers to "d:\music\song.mp3"
                // and is added.
                if (!candidateParser.attributeParser(text))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Adds res to mockParser when its lower-cased text ends with a key of _ProductProduct. The
        /// break stops after the first matching key, so the path is added once per call. It returns
        /// false only if cancellation is seen between keys. A non-matching path still returns true,
        /// so the scan goes on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool DefineProxy(string res)
        {
            foreach (string key in ContextIdentifierFilter._ProductProduct.Keys)
            {
                if (m_PredicateParser.IsCancellationRequested)
                {
                    return false;
                }

                if (res.ToLower().EndsWith(key))
                {
                    mockParser.Add(res);
                    break;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Pairs a per-file filter with the scan that owns the cancellation token, so InitProxy can
    /// apply the filter to a whole directory.
    /// </summary>
    private sealed class CandidateParser
    {
        public Func<string, bool> attributeParser;

        public PolicySetterListener m_AdvisorParser;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CandidateParser()
        {
        }

        /// <summary>
        /// Walks every file under spec.DirPath (top level only unless IncludeSubDir is set). It
        /// returns false as soon as the token is cancelled or the filter rejects a file, and true
        /// when all files pass. Directory.EnumerateFiles yields lazily, so an early return leaves
        /// the rest of the tree unread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool InitProxy(ListViewFileSettingFileInfo spec)
        {
            foreach (string item in Directory.EnumerateFiles(spec.DirPath, "*.*",
                         (!spec.IncludeSubDir) ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories))
            {
                if (m_AdvisorParser.m_PredicateParser.IsCancellationRequested || !attributeParser(item))
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Async state machine for one scan. On first entry it wires a PolicySetterListener to the
    /// progress object, starts SearchProxy with Task.Run and suspends. On resumption it unwires
    /// both callbacks, then gives the matches to EnableTemplate or, if the scan was cancelled,
    /// calls RegisterSetter.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    private struct ActionReference : IAsyncStateMachine
    {
        public int ij;

        public AsyncVoidMethodBuilder ik;

        public ResolverPredicateProducer frmProgress;

        public IEnumerable<object> anyFileInfos;

        private PolicySetterListener il;

        public ContextIdentifierFilter im;

        private ResolverPredicateProducer.PropertyTemplateConnector io;

        private ResolverPredicateProducer.PropertyTemplateConnector ip;

        private TaskAwaiter iq;

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IAsyncStateMachine.MoveNext()
        {
            // State 0 means resuming after the await. Any other value starts the work, and -2
            // marks completion, whether the method succeeded or failed.
            int num = ij;
            ContextIdentifierFilter contextIdentifierFilter = im;
            try
            {
                TaskAwaiter awaiter;
                if (num != 0)
                {
                    il = new PolicySetterListener();
                    il.m_PrinterParser = frmProgress;
                    il._ValueParser = anyFileInfos;
                    il.m_PredicateParser = new CancellationTokenSource();
                    // These delegates are kept in fields so that the same instances handed to
                    // DestroySetter and ComputeSetter can be passed to ConnectSetter and
                    // CloneSetter after the await.
                    io = il.GetProxy;
                    ip = il.InstantiateProxy;
                    il.m_PrinterParser.DestroySetter(io);
                    il.m_PrinterParser.ComputeSetter(ip);
                    il.mockParser = new List<string>();
                    // The scan runs on the thread pool, so the calling thread stays free while
                    // directories are enumerated.
                    awaiter = Task.Run(il.SearchProxy).GetAwaiter();
                    // If the task has already finished, execution falls straight through to
                    // GetResult without suspending.
                    if (!awaiter.IsCompleted)
                    {
                        int num2 = 0;
                        num = num2;
                        ij = num2;
                        iq = awaiter;
                        ik.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                        return;
                    }
                }
                else
                {
                    awaiter = iq;
                    iq = default(TaskAwaiter);
                    num = (ij = -1);
                }

                // GetResult rethrows any exception from SearchProxy. The catch below then hands it
                // to the builder.
                awaiter.GetResult();
                il.m_PrinterParser.ConnectSetter(io);
                il.m_PrinterParser.CloneSetter(ip);
                // A cancelled scan never reaches EnableTemplate, so a partial list of matches is
                // discarded.
                if (!il.m_PredicateParser.IsCancellationRequested)
                {
                    contextIdentifierFilter.EnableTemplate(il.mockParser, il.m_PrinterParser);
                }
                else
                {
                    il.m_PrinterParser.RegisterSetter();
                }
            }
            catch (Exception exception)
            {
                ij = -2;
                ik.SetException(exception);
                return;
            }

            ij = -2;
            ik.SetResult();
        }

        [DebuggerHidden]
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            ik.SetStateMachine(stateMachine);
        }
    }

    /// <summary>
    /// Holds the state of one load. EnableProxy runs on a worker thread while InsertProxy and
    /// NewProxy may be called by the progress object, and CreateProxy runs on the Progress context.
    /// </summary>
    private sealed class ListenerParser
    {
        public CancellationTokenSource _IssuerParser;

        public ResolverPredicateProducer m_PrototypeParser;

        public FileInfo threadParser;

        /// <summary>
        /// Index of the next entry in workerParser. It advances for skipped entries too, so the
        /// position InsertProxy reports reaches workerParser.Count.
        /// </summary>
        public int _ProxyParser;

        public List<string> workerParser;

        public ContextIdentifierFilter _DefinitionParser;

        /// <summary>
        /// Full paths already in the list. An entry whose full path is in this set is skipped.
        /// </summary>
        public HashSet<string> m_RoleParser;

        /// <summary>
        /// Cell size of the form's image list. Each new extension icon is centred in it.
        /// </summary>
        public Size _DescriptorParser;

        /// <summary>
        /// Collects the name and message of each file that could not be read, for display after the
        /// load.
        /// </summary>
        public Token _IteratorParser;

        public IProgress<List<(StructCustomer, Dictionary<string, string>, string)>> m_UtilsParser;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ListenerParser()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void NewProxy()
        {
            if (!_IssuerParser.IsCancellationRequested)
            {
                _IssuerParser.Cancel();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InsertProxy()
        {
            // threadParser is null until EnableProxy reaches its first entry, so the reported name
            // may be null.
            m_PrototypeParser.FlushSetter(threadParser?.Name, _ProxyParser, workerParser.Count);
        }

        /// <summary>
        /// Turns one reported batch into list rows. Column values come from the tag dictionary
        /// first and from the file summary second. The first column creates the item, and later
        /// columns are added as subitems.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateProxy(List<(StructCustomer summary, Dictionary<string, string> tagDic, string fn)> item)
        {
            bool anyFileMode = _DefinitionParser.SearchProperty().IsAnyFileMode();
            foreach ((StructCustomer structCustomer, Dictionary<string, string> arg, string text) in item)
            {
                ListViewItem listViewItem = null;
                // The column set is fetched again for each file, and its entry at index 0 decides
                // which column creates the ListViewItem.
                var array = ContextIdentifierFilter.QueryError();
                foreach (RuleWrapper.ColumnHeaderInfo columnHeaderInfo in array)
                {
                    // The summary is consulted only when the dictionary lacks the column and the
                    // file was read successfully. A missing value becomes "".
                    if (!arg.TryGetValue(columnHeaderInfo.Name, out var value) && structCustomer != null &&
                        structCustomer.PublishParser())
                    {
                        value = structCustomer.DefineIdentifier(columnHeaderInfo.Name);
                    }

                    if (value == null)
                    {
                        value = "";
                    }

                    // Long lyrics and comments are cut for display. For example, a 30-character
                    // comment keeps its first 20 characters, and any trailing spaces are then
                    // trimmed.
                    if (columnHeaderInfo.Name == "lyrics" || columnHeaderInfo.Name == "comment")
                    {
                        if (value.Length > 20)
                        {
                            value = value.Substring(0, 20).Trim();
                        }
                    }

                    // The item's Tag keeps the full path, and ImageKey is the lower-cased
                    // extension, which matches the icon key EnableProxy adds to the image list.
                    if (columnHeaderInfo.Name == ContextIdentifierFilter.QueryError()[0].Name)
                    {
                        listViewItem = new ListViewItem(value)
                        {
                            Tag = text,
                            ImageKey = new FileInfo(text).Extension.ToLower()
                        };
                        continue;
                    }

                    if (listViewItem == null)
                    {
                        continue;
                    }

                    ListViewItem.ListViewSubItem listViewSubItem = listViewItem.SubItems.Add(value);
                    // For a non-empty duration, the subitem's Tag keeps the value from the
                    // summary's indexer alongside the display text.
                    if (columnHeaderInfo.Name == "durationinms" && value != "")
                    {
                        listViewSubItem.Tag = structCustomer[columnHeaderInfo.Name];
                    }
                }

                if (listViewItem != null)
                {
                    // Rows for files that failed to read, or that have no summary, are shown in
                    // red.
                    if (structCustomer == null || !structCustomer.PublishParser())
                    {
                        listViewItem.ForeColor = Color.Red;
                    }

                    _DefinitionParser.initializerSetter.Items.Add(listViewItem);
                    // Every added row is also recorded in FindError, paired with false.
                    _DefinitionParser.FindError.Add((listViewItem, false));
                    // In any-file mode each added path is registered with the store individually.
                    if (anyFileMode)
                    {
                        _DefinitionParser.SearchProperty().AddForAnyFile(text);
                    }
                }
            }
        }

        /// <summary>
        /// Worker loop of a load. It filters entries, makes a centred icon per new extension, reads
        /// each file's tags and reports rows in batches. A batch is flushed once 500 ms have passed
        /// since the last flush, and a final flush covers the remainder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EnableProxy()
        {
            bool anyFileMode = _DefinitionParser.SearchProperty().IsAnyFileMode();
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            List<(StructCustomer, Dictionary<string, string>, string)> list =
                new List<(StructCustomer, Dictionary<string, string>, string)>();
            // On cancellation the loop stops and whatever is already batched is still reported
            // below.
            while (_ProxyParser < workerParser.Count)
            {
                if (_IssuerParser.IsCancellationRequested)
                {
                    break;
                }

                string fullPath = Path.GetFullPath(workerParser[_ProxyParser]);
                threadParser = new FileInfo(fullPath);
                string text = threadParser.Extension.ToLower();
                // An entry is read only if the file exists, its lower-cased extension is a key of
                // _ProductProduct and its full path is not already listed.
                if (threadParser.Exists && ContextIdentifierFilter._ProductProduct.ContainsKey(text) &&
                    !m_RoleParser.Contains(fullPath))
                {
                    // One icon per extension. The file's icon is drawn centred in an
                    // image-list-sized bitmap; for example, a 16x16 icon in a 32x32 cell is drawn
                    // at (8, 8).
                    if (!_DefinitionParser.AddError().Images.ContainsKey(text))
                    {
                        Bitmap original = ErrorService.ExcludePredicate(fullPath).ToBitmap();
                        Bitmap bitmap = new Bitmap(_DescriptorParser.Width, _DescriptorParser.Height);
                        Graphics graphics = Graphics.FromImage(bitmap);
                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graphics.DrawImage(original,
                            new Point((_DescriptorParser.Width - original.Width) / 2,
                                (_DescriptorParser.Height - original.Height) / 2));
                        _DefinitionParser.AddError().Images.Add(text, bitmap);
                        graphics.Dispose();
                        bitmap.Dispose();
                        original.Dispose();
                    }

                    Dictionary<string, string> dictionary = _DefinitionParser.ConnectTemplate(threadParser);
                    using StructCustomer structCustomer = new StructCustomer(fullPath);
                    bool interrupted = false;
                    // A readable file goes through the summary's read steps. If
                    // InterruptIdentifier returns true, the file is left out of the batch. An
                    // unreadable file is logged but still added, and CreateProxy later shows it in
                    // red.
                    if (structCustomer.PublishParser())
                    {
                        structCustomer.CollectParser();
                        structCustomer.AssetParser();
                        structCustomer.CountParser(true);
                        structCustomer.PopParser();
                        interrupted = structCustomer.InterruptIdentifier();
                    }
                    else
                    {
                        _IteratorParser.ResolveReponse(threadParser.Name);
                        _IteratorParser.ResolveReponse(structCustomer.SortIdentifier());
                    }

                    if (!interrupted)
                    {
                        list.Add((structCustomer, dictionary, fullPath));
                        // A fresh list is started after each report, so the list already handed to
                        // the UI side is never changed by this loop.
                        if (stopwatch.ElapsedMilliseconds >= 500)
                        {
                            m_UtilsParser.Report(list);
                            stopwatch.Restart();
                            list = new List<(StructCustomer, Dictionary<string, string>, string)>();
                        }
                    }
                }

                _ProxyParser++;
            }

            // Reports the last partial batch, which also covers a loop that stopped on
            // cancellation.
            if (list.Any())
            {
                m_UtilsParser.Report(list);
            }

            stopwatch.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ValidateProxy()
        {
            ErrorService.CalculatePredicate(_IteratorParser.ToString());
        }
    }

    /// <summary>
    /// Async state machine for a load. It sets up a ListenerParser, suspends sorting and redraw of
    /// the list view, and runs EnableProxy on the thread pool. Once that finishes, it restores the
    /// list view, closes the progress object and, if any files failed, queues the error text.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    private struct ActionAdvice : IAsyncStateMachine
    {
        public int ir;
        public AsyncVoidMethodBuilder it;
        public ResolverPredicateProducer frmProgress;
        public List<string> fileNames;
        public ContextIdentifierFilter iu;
        private ListenerParser iv;
        private IComparer iw;
        private TaskAwaiter ix;

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IAsyncStateMachine.MoveNext()
        {
            int num = ir;
            ContextIdentifierFilter contextIdentifierFilter = iu;
            try
            {
                TaskAwaiter awaiter;
                if (num != 0)
                {
                    iv = new ListenerParser();
                    iv.m_PrototypeParser = frmProgress;
                    iv.workerParser = fileNames;
                    iv._DefinitionParser = iu;
                    // Paths already present are captured before the worker starts, so duplicates
                    // are skipped during this load.
                    iv.m_RoleParser = contextIdentifierFilter.InterruptTemplate();
                    iv._IssuerParser = new CancellationTokenSource();
                    iv.m_PrototypeParser.DestroySetter(iv.NewProxy);
                    iv._ProxyParser = 0;
                    iv.threadParser = null;
                    iv.m_PrototypeParser.ComputeSetter(iv.InsertProxy);
                    // The Progress is created here, so CreateProxy runs in the synchronization
                    // context of this thread rather than on the worker.
                    iv.m_UtilsParser = new Progress<List<(StructCustomer, Dictionary<string, string>, string)>>(iv.CreateProxy);
                    iv._DescriptorParser = new Size(contextIdentifierFilter.AddError().ImageSize.Width,
                        contextIdentifierFilter.AddError().ImageSize.Height);
                    iv._IteratorParser = new Token();
                    // The sorter is detached and BeginUpdate is called so rows are not re-sorted
                    // or redrawn as each batch arrives. Both are restored after the await.
                    iw = contextIdentifierFilter.initializerSetter.ListViewItemSorter;
                    contextIdentifierFilter.initializerSetter.ListViewItemSorter = null;
                    contextIdentifierFilter.initializerSetter.BeginUpdate();
                    // If the token is cancelled before the task starts, the task ends as cancelled
                    // and GetResult throws into the catch below.
                    awaiter = Task.Run(iv.EnableProxy, iv._IssuerParser.Token).GetAwaiter();
                    if (!awaiter.IsCompleted)
                    {
                        int num2 = 0;
                        num = num2;
                        ir = num2;
                        ix = awaiter;
                        it.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                        return;
                    }
                }
                else
                {
                    awaiter = ix;
                    ix = default(TaskAwaiter);
                    num = (ir = -1);
                }

                awaiter.GetResult();
                contextIdentifierFilter.ListTemplate(true, false);
                contextIdentifierFilter.initializerSetter.EndUpdate();
                contextIdentifierFilter.initializerSetter.ListViewItemSorter = iw;
                iv.m_PrototypeParser.RegisterSetter();
                contextIdentifierFilter.CreateTemplate(false);
                // BeginInvoke queues the error text to run after the current work instead of
                // inside this continuation.
                if (iv._IteratorParser.FillReponse() > 0)
                {
                    contextIdentifierFilter.BeginInvoke(new Action(iv.ValidateProxy));
                }
            }
            catch (Exception exception)
            {
                ir = -2;
                it.SetException(exception);
                return;
            }

            ir = -2;
            it.SetResult();
        }

        [DebuggerHidden]
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            it.SetStateMachine(stateMachine);
        }
    }

    /// <summary>
    /// Holds the state of a refresh of rows already listed. CloneProxy re-reads each file on a
    /// worker and reports batches, ComputeProxy updates the matching row, and CustomizeProxy
    /// restores the sorter and issues any messages.
    /// </summary>
    private sealed class StrategyOrderWatcher
    {
        public CancellationTokenSource consumerParser;

        public ResolverPredicateProducer _GlobalParser;

        public FileInfo m_StatusParser;

        /// <summary>
        /// Index of the next entry in processParser, which ConnectProxy reports as the progress
        /// position.
        /// </summary>
        public int _InitializerParser;

        /// <summary>
        /// Entries to refresh. Each one supplies a file path in m_SerializerProperty and a row
        /// index in paramsProperty.
        /// </summary>
        public IssuerParserFactory[] processParser;

        /// <summary>
        /// Chooses whether paramsProperty indexes FindError (true) or the list view's Items
        /// (false).
        /// </summary>
        public bool stateParser;

        public ContextIdentifierFilter _StrategyParser;

        public Token m_RefParser;

        public IProgress<List<(IssuerParserFactory itemInfo, StructCustomer summary, Dictionary<string, string> tagDic)>> m_ConnectionParser;

        public IComparer _GetterParser;

        /// <summary>
        /// Optional file name and flag. CustomizeProxy sends the name to CalculatePredicate when
        /// showError is true and to CustomizePredicate otherwise.
        /// </summary>
        public (string fn, bool showError)? _FacadeParser;

        /// <summary>
        /// When true, CustomizeProxy also passes the collected read failures to CalculatePredicate.
        /// </summary>
        public bool _ValParser;

        public Action<(IssuerParserFactory itemInfo, StructCustomer summary, Dictionary<string, string> tagDic)> m_ContainerParser;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StrategyOrderWatcher()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DestroyProxy()
        {
            if (!consumerParser.IsCancellationRequested)
            {
                consumerParser.Cancel();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ConnectProxy()
        {
            _GlobalParser.FlushSetter(Resources.StartAdvisor() + m_StatusParser?.Name, _InitializerParser,
                processParser.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetProxy(
            List<(IssuerParserFactory itemInfo, StructCustomer summary, Dictionary<string, string> tagDic)> key)
        {
            // Applies ComputeProxy to each tuple in the batch, caching the delegate on first use.
            key.ForEach(m_ContainerParser ??
                        (m_ContainerParser = ComputeProxy));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ComputeProxy(
            (IssuerParserFactory itemInfo, StructCustomer summary, Dictionary<string, string> tagDic) param)
        {
            (IssuerParserFactory, StructCustomer, Dictionary<string, string>) tuple = param;
            IssuerParserFactory item = tuple.Item1;
            StructCustomer item2 = tuple.Item2;
            Dictionary<string, string> item3 = tuple.Item3;
            // The row is looked up by paramsProperty in whichever collection stateParser selects,
            // and then updated from the re-read summary and tags.
            ListViewItem item4 = (stateParser
                ? _StrategyParser.FindError[item.paramsProperty].Item1
                : _StrategyParser.initializerSetter.Items[item.paramsProperty]);
            _StrategyParser.ValidateTemplate(item4, item2, item3);
        }

        /// <summary>
        /// Unlike EnableProxy, every entry is reported without any existence or extension filter.
        /// Unreadable files are logged in m_RefParser and still passed on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CloneProxy()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            List<(IssuerParserFactory itemInfo, StructCustomer summary, Dictionary<string, string> tagDic)> list =
                new List<(IssuerParserFactory, StructCustomer, Dictionary<string, string>)>();
            while (_InitializerParser < processParser.Length)
            {
                if (consumerParser.IsCancellationRequested)
                {
                    break;
                }

                IssuerParserFactory issuerParserFactory = processParser[_InitializerParser];
                string fullPath = Path.GetFullPath(issuerParserFactory.m_SerializerProperty);
                m_StatusParser = new FileInfo(fullPath);
                Dictionary<string, string> dictionary = _StrategyParser.ConnectTemplate(m_StatusParser);
                using (StructCustomer structCustomer = new StructCustomer(fullPath))
                {
                    if (!structCustomer.PublishParser())
                    {
                        m_RefParser.ResolveReponse(m_StatusParser.Name);
                        m_RefParser.ResolveReponse(structCustomer.SortIdentifier());
                    }
                    else
                    {
                        structCustomer.CollectParser();
                        structCustomer.AssetParser();
                        structCustomer.CountParser(true);
                        structCustomer.PopParser();
                    }

                    list.Add((issuerParserFactory, structCustomer, dictionary));
                    // As in EnableProxy, a batch is reported once 500 ms have passed, and a fresh
                    // list replaces the one handed over.
                    if (stopwatch.ElapsedMilliseconds >= 500)
                    {
                        m_ConnectionParser.Report(list);
                        stopwatch.Restart();
                        list = new List<(IssuerParserFactory, StructCustomer, Dictionary<string, string>)>();
                    }
                }

                _InitializerParser++;
            }

            if (list.Any())
            {
                m_ConnectionParser.Report(list);
            }

            stopwatch.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CustomizeProxy()
        {
            // Reattaches the sorter saved in _GetterParser before any messages are issued.
            _StrategyParser.initializerSetter.ListViewItemSorter = _GetterParser;
            if (_FacadeParser.HasValue)
            {
                if (_FacadeParser.Value.showError)
                {
                    ref (string, bool)? facadeParser = ref _FacadeParser;
                    string intercepterParser;
                    if (!facadeParser.HasValue)
                    {
                        intercepterParser = null;
                    }
                    else
                    {
                        (string, bool) valueOrDefault = facadeParser.GetValueOrDefault();
                        intercepterParser = valueOrDefault.Item1;
                    }

                    ErrorService.CalculatePredicate(intercepterParser);
                }
                else
                {
                    ref (string, bool)? facadeParser = ref _FacadeParser;
                    string fileNames;
                    if (!facadeParser.HasValue)
                    {
                        fileNames = null;
                    }
                    else
                    {
                        (string, bool) valueOrDefault = facadeParser.GetValueOrDefault();
                        fileNames = valueOrDefault.Item1;
                    }

                    ErrorService.CustomizePredicate(fileNames);
                }
            }

            // Failure text is passed on only when this was requested and at least one file failed.
            if (_ValParser && m_RefParser.FillReponse() > 0)
            {
                ErrorService.CalculatePredicate(m_RefParser.ToString());
            }
        }
    }

    [StructLayout(LayoutKind.Auto)]
    private partial struct ActionResolver : IAsyncStateMachine
    {
        public int iy;
        public AsyncVoidMethodBuilder iz;
        public ResolverPredicateProducer frmProgress;
        /// <summary>
        /// Entries to refresh, each carrying a file path and a row index.
        /// </summary>
        public IssuerParserFactory[] itemInfos;
        public bool listForMirror;
        public ContextIdentifierFilter ja;
        /// <summary>
        /// Has the same optional (file name, showError) shape that CustomizeProxy reads from
        /// _FacadeParser.
        /// </summary>
        public (string fn, bool showError)? prevMsgWrapper;
        public bool showErrorMessageBox;
        public bool refreshStatusAllInfo;
        private StrategyOrderWatcher jb;
        private TaskAwaiter jc;
    }
}
