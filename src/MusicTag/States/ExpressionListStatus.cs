/*
 * Runs the auto-match-tags dialog and the batch job it sets up. The dialog records which tags to
 * fill, each tag's write mode and overwrite flag, a web search thread count and a keyword option,
 * and saves them to settings. InterruptProduct runs ProcMerchant.RegisterConfiguration on a
 * background task, which takes paths from a shared cursor and handles each file with a
 * MethodContainerDescriptor. Each descriptor first prefetches: it reads the tags, decides what is
 * missing and searches the web. ComputeMapping then writes tags, cover and lyric files and bumps
 * the form's counters. With several threads, workers prefetch in parallel and pass finished
 * descriptors through a queue to one write loop, coordinated by a shared counter and a pool of
 * reference-counted temporary cover files.
 */
using MusicTag.Annotations;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Factories;
using MusicTag.Filter;
using MusicTag.Listeners;
using MusicTagWinApp.Common;
using MusicTagWinApp.Configurations;
using MusicTagWinApp.Filters;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Structs;
using MusicTagWinApp.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace MusicTag.States
{
    internal partial class ExpressionListStatus : Form
    {
        /// <summary>
        /// Selected tags keyed by tag name ("cover", "lyrics", "title" and so on), each mapped to
        /// (write mode, overwrite). The dialog fills it when OK is clicked, and the worker
        /// descriptors each read and trim their own copy of it.
        /// </summary>
        private readonly Dictionary<string, ValueTuple<string, bool>> listener;

        /// <summary>
        /// Web search thread count, copied from the trackbar (1 to 12) when OK is clicked;
        /// RegisterConfiguration takes the threaded prefetch path only when it is above 1.
        /// </summary>
        private int @ref;

        /// <summary>
        /// Keyword checkbox state saved on OK; RevertMapping returns no lyrics when this is set and
        /// the lowercased title passes WrapperResolver.CustomizeSystem.
        /// </summary>
        private bool visitor;

        /// <summary>
        /// Cursor over the current run's paths, created fresh by RegisterConfiguration for every
        /// run.
        /// </summary>
        private ConnectionListStatus _Filter;

        /// <summary>
        /// Lock-protected counter returned by CancelProduct; the threaded write loop keeps waiting
        /// while it is non-zero, and each prefetch worker releases its share with ConcatMapping
        /// when done.
        /// </summary>
        private readonly ParserContainerConfig stub;

        /// <summary>
        /// Queue of prefetched descriptors waiting for ComputeMapping; workers in CollectExporter
        /// add to it only while it is empty.
        /// </summary>
        private readonly ConcurrentQueue<MethodContainerDescriptor> proxy;

        /// <summary>
        /// Paths whose prefetch is in progress, keyed by full path; ExcludeConfiguration shows the
        /// first of them in the progress text.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> creator;

        /// <summary>
        /// Lock object that the write loop pulses after each dequeue, waking a thread waiting on it
        /// before its timeout.
        /// </summary>
        private readonly object _Consumer;

        /// <summary>
        /// Set once WriteMapping has started a worker thread; every thread started after that runs
        /// at BelowNormal priority.
        /// </summary>
        private bool m_Param;

        /// <summary>
        /// Run counters read by ExcludeConfiguration and by the summary in InterruptProduct:
        /// attribute counts files written successfully, m_Queue failures, m_Reg files with nothing
        /// to write and _Descriptor every file ComputeMapping finished.
        /// </summary>
        private volatile int attribute;

        private volatile int m_Queue;

        private volatile int m_Reg;

        private volatile int _Descriptor;

        /// <summary>
        /// Pool of reference-counted temporary cover file names shared by all workers of a run.
        /// </summary>
        private readonly UtilsProductStruct m_Exception;

        /// <summary>
        /// Run log: InvokeMapping adds file names and error messages, and its ToString text ends
        /// the summary shown after the run.
        /// </summary>
        private readonly AnnotationListStatus printer;

        /// <summary>
        /// Maps the write mode display text shown in the combo boxes to the mode value stored in
        /// each row's cell Tag and saved with the selection.
        /// </summary>
        private readonly Dictionary<string, string> _Proccesor;

        /// <summary>
        /// Created per run by RegisterConfiguration and disposed at its end; ViewMapping passes it
        /// to the ServerProduct calls made after each save.
        /// </summary>
        private ServerProduct _Method;

        private IContainer _Instance;

        private FlowLayoutPanel _Record;

        /// <summary>
        /// Owner-drawn list with one checkable row per tag, each row holding an embedded mode combo
        /// box and an overwrite checkbox.
        /// </summary>
        private IndexerListStatus rule;

        private ColumnHeader _Issuer;

        private ColumnHeader m_Candidate;

        /// <summary>
        /// Overwrite column; its header Tag holds a bool that ResolveService draws as a checkbox
        /// and RevertService toggles on click.
        /// </summary>
        private ColumnHeader _Collection;

        private FlowLayoutPanel m_Attr;

        private FlowLayoutPanel m_Status;

        private Button repository;

        private Button indexer;

        private ImageList m_Annotation;

        private TrackBar expression;

        private Label m_Connection;

        private ColumnHeader m_Base;

        private CheckBox @class;

        /// <summary>
        /// Hands out the run's paths one at a time to any thread; the lock keeps two callers from
        /// receiving the same index.
        /// </summary>
        private class ConnectionListStatus
        {
            private string[] m_StubMerchant;

            private int _ProxyMerchant;

            public ConnectionListStatus(string[] info)
            {
                this.m_StubMerchant = info;
            }

            /// <summary>
            /// With three paths, successive calls return the first, second and third path and then
            /// null on every later call.
            /// </summary>
            public string RunMapping()
            {
                lock (this)
                {
                    if (this._ProxyMerchant >= this.m_StubMerchant.Length)
                    {
                        return null;
                    }
                    return this.m_StubMerchant[this._ProxyMerchant++];
                }
            }

            /// <summary>
            /// True while RunMapping still has a path to give; an empty path array makes it false
            /// from the start.
            /// </summary>
            public bool LoginMapping()
            {
                bool result;
                lock (this)
                {
                    result = (this._ProxyMerchant < this.m_StubMerchant.Length);
                }
                return result;
            }
        }

        /// <summary>
        /// A counter guarded by a private lock object: ChangeMapping adds one, ConcatMapping takes
        /// one away and ConnectMapping tests for zero. It serves both as the run's worker count and
        /// as each temporary cover slot's reference count.
        /// </summary>
        private class ParserContainerConfig
        {
            private int _PageMerchant;

            private readonly object m_CreatorMerchant = new object();

            private object InstantiateMapping()
            {
                return this.m_CreatorMerchant;
            }

            public void ChangeMapping()
            {
                object creator = this.InstantiateMapping();
                bool @lock = false;
                try
                {
                    Monitor.Enter(creator, ref @lock);
                    this._PageMerchant++;
                }
                finally
                {
                    if (@lock)
                    {
                        Monitor.Exit(creator);
                    }
                }
            }

            /// <summary>
            /// Never drops below zero: at zero it returns true without decrementing. From 2 it goes
            /// to 1 and returns false; from 1 it goes to 0 and returns true.
            /// </summary>
            public bool ConcatMapping()
            {
                object creator = this.InstantiateMapping();
                bool @lock = false;
                bool result;
                try
                {
                    Monitor.Enter(creator, ref @lock);
                    // ConnectMapping takes the same lock again, which Monitor allows on the thread
                    // that already owns it.
                    if (this.ConnectMapping())
                    {
                        result = true;
                    }
                    else
                    {
                        int num = --this._PageMerchant;
                        result = (num == 0);
                    }
                }
                finally
                {
                    if (@lock)
                    {
                        Monitor.Exit(creator);
                    }
                }
                return result;
            }

            public bool ConnectMapping()
            {
                object creator = this.InstantiateMapping();
                bool @lock = false;
                bool result;
                try
                {
                    Monitor.Enter(creator, ref @lock);
                    result = (this._PageMerchant == 0);
                }
                finally
                {
                    if (@lock)
                    {
                        Monitor.Exit(creator);
                    }
                }
                return result;
            }
        }

        private class UtilsProductStruct
        {
            /// <summary>
            /// A temporary cover slot: its inherited counter is the number of users, _ReponseAlgo
            /// is the cover key it holds and _AccountAlgo is how far that cover's download has got.
            /// </summary>
            public class IteratorListStatus : ParserContainerConfig
            {
                public string _ReponseAlgo;

                public GlobalParser.DlStatus _AccountAlgo = GlobalParser.DlStatus.NO_START;
            }

            private readonly Dictionary<string, IteratorListStatus> m_ConsumerMerchant = new Dictionary<string, IteratorListStatus>();

            /// <summary>
            /// Returns a slot name and slot for a cover key, taking one reference on it. A slot
            /// already holding the same key is shared, so one download serves every file that wants
            /// that cover; otherwise a slot whose count is zero is reset for the key; otherwise a
            /// new name is made.
            /// </summary>
            public (string, IteratorListStatus) VerifyMapping(string task)
            {
                lock (this)
                {
                    foreach (KeyValuePair<string, IteratorListStatus> keyValuePair in m_ConsumerMerchant)
                    {
                        string key = keyValuePair.Key;
                        IteratorListStatus value = keyValuePair.Value;
                        if (value._ReponseAlgo == task)
                        {
                            value.ChangeMapping();
                            return ValueTuple.Create(key, value);
                        }
                    }
                    foreach (KeyValuePair<string, IteratorListStatus> keyValuePair2 in m_ConsumerMerchant)
                    {
                        string key2 = keyValuePair2.Key;
                        IteratorListStatus value2 = keyValuePair2.Value;
                        if (value2.ConnectMapping())
                        {
                            // Reusing a slot resets its status to NO_START, so TestExporter
                            // downloads the new cover over the previous file.
                            value2._ReponseAlgo = task;
                            value2._AccountAlgo = GlobalParser.DlStatus.NO_START;
                            value2.ChangeMapping();
                            return ValueTuple.Create(key2, value2);
                        }
                    }
                    // Names are the RateAlgo prefix plus tempCover, then tempCover1, tempCover2
                    // and so on; with tempCover and tempCover1 taken, the loop tests both and
                    // creates tempCover2.
                    int num = 0;
                    while (true)
                    {
                        string text = RuleResolver.RateAlgo() + "tempCover" + ((num > 0) ? num.ToString() : "");
                        if (!this.m_ConsumerMerchant.ContainsKey(text))
                        {
                            IteratorListStatus iteratorListStatus = new IteratorListStatus
                            {
                                _ReponseAlgo = task
                            };
                            iteratorListStatus.ChangeMapping();
                            this.m_ConsumerMerchant.Add(text, iteratorListStatus);
                            return ValueTuple.Create(text, iteratorListStatus);
                        }
                        num++;
                    }
                }
            }

            /// <summary>
            /// Drops one reference on the named slot; a null or unknown name does nothing. A slot
            /// that reaches zero can be handed to another cover by the next VerifyMapping, which
            /// overwrites its file.
            /// </summary>
            public void StartMapping(string instance)
            {
                lock (this)
                {
                    if (instance == null)
                    {
                        return;
                    }
                    IteratorListStatus iteratorListStatus;
                    if (this.m_ConsumerMerchant.TryGetValue(instance, out iteratorListStatus))
                    {
                        iteratorListStatus.ConcatMapping();
                    }
                }
            }
        }

        private partial class MethodContainerDescriptor
        {
            /// <summary>
            /// Run state handed in from the form: the form itself, the selection, the in-progress
            /// path set, the worker counter, the threaded flag, the handoff queue, the wait object,
            /// the cancellation source and the temporary cover pool.
            /// </summary>
            private readonly ExpressionListStatus m_ParamMerchant;

            private readonly Dictionary<string, ValueTuple<string, bool>> _AttributeMerchant;

            private readonly ConcurrentDictionary<string, bool> queueMerchant;

            private readonly ParserContainerConfig m_RegMerchant;

            private readonly bool descriptorMerchant;

            private readonly ConcurrentQueue<MethodContainerDescriptor> _ExceptionMerchant;

            private readonly object printerMerchant;

            private readonly CancellationTokenSource m_ProccesorMerchant;

            private readonly UtilsProductStruct _MethodMerchant;

            /// <summary>
            /// instanceMerchant is this descriptor's audio path, set by WriteMapping;
            /// recordMerchant holds the error text when the prefetch could not read the file.
            /// </summary>
            private string instanceMerchant;

            private string recordMerchant;

            /// <summary>
            /// Per-file decisions made in CollectExporter and read by ComputeMapping: ruleMerchant
            /// embeds the cover, _IssuerMerchant writes a cover file, candidateMerchant embeds
            /// lyrics, _MessageMerchant writes a lyric file and m_CollectionMerchant writes text
            /// tags. Each is cleared again when the search finds nothing for it.
            /// </summary>
            private bool ruleMerchant;

            private bool _IssuerMerchant;

            private bool candidateMerchant;

            private bool _MessageMerchant;

            private bool m_CollectionMerchant;

            /// <summary>
            /// m_AttrMerchant is the temporary cover slot name taken in TestExporter, _ItemMerchant
            /// the downloaded cover file, _StatusMerchant the lyric text, and _DicMerchant and
            /// _RepositoryMerchant the title and artist read from the file, used to name the lyric
            /// file.
            /// </summary>
            private string m_AttrMerchant;

            private string _ItemMerchant;

            private string _StatusMerchant;

            private string _DicMerchant;

            private string _RepositoryMerchant;

            private StubResolver indexerMerchant;

            /// <summary>
            /// Text tag values found by the web search, kept only when at least one text key still
            /// needs writing; FillMapping copies them through SetExporter.
            /// </summary>
            private Dictionary<string, object> annotationMerchant;

            /// <summary>
            /// Passed to RuleResolver.ChangeAlgo together with the file before each save.
            /// </summary>
            private readonly bool expressionMerchant;

            private ExpressionListStatus SelectConfiguration()
            {
                return m_ParamMerchant;
            }

            private Dictionary<string, ValueTuple<string, bool>> m_SelectionMerchant;

            /// <summary>
            /// Lazily made private copy of the selection; CollectExporter removes keys that need no
            /// change from it, and that pruning must not affect the other files of the run.
            /// </summary>
            private Dictionary<string, ValueTuple<string, bool>> PublishConfiguration
            {
                get
                {
                    if (m_SelectionMerchant == null)
                    {
                        m_SelectionMerchant = new Dictionary<string, ValueTuple<string, bool>>(_AttributeMerchant);
                    }
                    return m_SelectionMerchant;
                }
            }

            private ConcurrentDictionary<string, bool> InterruptConfiguration()
            {
                return queueMerchant;
            }

            private ParserContainerConfig FlushConfiguration()
            {
                return m_RegMerchant;
            }

            private bool PostConfiguration()
            {
                return descriptorMerchant;
            }

            private ConcurrentQueue<MethodContainerDescriptor> CancelConfiguration()
            {
                return _ExceptionMerchant;
            }

            private object InsertConfiguration()
            {
                return printerMerchant;
            }

            private CancellationTokenSource ManageConfiguration()
            {
                return m_ProccesorMerchant;
            }

            private UtilsProductStruct PrepareConfiguration()
            {
                return _MethodMerchant;
            }

            public string CollectConfiguration()
            {
                return instanceMerchant;
            }

            private void AssetConfiguration(string spec)
            {
                instanceMerchant = spec;
            }

            private bool SetConfiguration()
            {
                return expressionMerchant;
            }

            /// <summary>
            /// Records the path and runs the prefetch for it, on a new thread when this descriptor
            /// is threaded and inline otherwise. The first thread of a run gets Normal priority and
            /// every later one BelowNormal, because m_Param is set only after the first start.
            /// </summary>
            private void WriteMapping(string param)
            {
                ObserverDatabaseItem observer = new ObserverDatabaseItem();
                observer.observerAlgo = this;
                observer.composerAlgo = param;
                AssetConfiguration(observer.composerAlgo);
                ThreadStart start = observer.CollectExporter;
                if (PostConfiguration())
                {
                    new Thread(start)
                    {
                        Priority = SelectConfiguration().m_Param ? ThreadPriority.BelowNormal : ThreadPriority.Normal
                    }.Start();
                    SelectConfiguration().m_Param = true;
                }
                else
                {
                    start();
                }
            }

            /// <summary>
            /// Write phase for one file, run by RegisterConfiguration after the prefetch. A read
            /// error stored in recordMerchant counts as a failure; otherwise the cover is loaded,
            /// tags are saved if anything goes into them, and then the cover and lyric files
            /// follow. One of the success, failure and unchanged counters rises, plus the processed
            /// counter, unless cancellation stops it at entry.
            /// </summary>
            public void ComputeMapping()
            {
                if (ManageConfiguration().IsCancellationRequested)
                {
                    return;
                }
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                if (recordMerchant == null)
                {
                    // A cover is loaded only when a download succeeded; if loading fails or the
                    // picture is rejected, both cover flags are cleared so nothing below uses a
                    // null cover.
                    StubResolver.ResolverServiceMock cover = null;
                    if (_ItemMerchant != null)
                    {
                        cover = LogoutMapping();
                    }
                    if (cover == null)
                    {
                        ruleMerchant = false;
                        _IssuerMerchant = false;
                    }
                    // The slot reference is released right after its file was read into memory, so
                    // the slot can be reused by another worker while this file is still being
                    // written.
                    PrepareConfiguration().StartMapping(m_AttrMerchant);
                    // When tags are saved, only FillMapping decides success; errors from the cover
                    // and lyric files are logged but do not change the counters. Cover data goes
                    // into FillMapping only when ruleMerchant is set, so a cover loaded just for
                    // the file is not embedded.
                    if (candidateMerchant || ruleMerchant || m_CollectionMerchant)
                    {
                        string error;
                        if ((error = FillMapping(ruleMerchant ? cover : null)) != null)
                        {
                            InvokeMapping(error);
                            SelectConfiguration().m_Queue += 1;
                        }
                        else
                        {
                            SelectConfiguration().attribute += 1;
                        }
                        if (_IssuerMerchant)
                        {
                            string coverError;
                            if ((coverError = ForgotMapping(cover)) != null)
                            {
                                InvokeMapping(coverError);
                            }
                        }
                        if (_MessageMerchant)
                        {
                            string lyricError;
                            if ((lyricError = PrintMapping()) != null)
                            {
                                InvokeMapping(lyricError);
                            }
                        }
                    }
                    else if (_IssuerMerchant || _MessageMerchant)
                    {
                        // With only file outputs, the file counts as a success only if every
                        // attempted write worked; a good cover file plus a failed lyric file
                        // counts as a failure.
                        bool success = true;
                        if (_IssuerMerchant)
                        {
                            string coverError;
                            if ((coverError = ForgotMapping(cover)) != null)
                            {
                                success = false;
                                InvokeMapping(coverError);
                            }
                        }
                        if (_MessageMerchant)
                        {
                            string lyricError;
                            if ((lyricError = PrintMapping()) != null)
                            {
                                success = false;
                                InvokeMapping(lyricError);
                            }
                        }
                        if (success)
                        {
                            SelectConfiguration().attribute += 1;
                        }
                        else
                        {
                            SelectConfiguration().m_Queue += 1;
                        }
                    }
                    else
                    {
                        // Nothing selected for this file needed a change.
                        SelectConfiguration().m_Reg++;
                    }
                }
                else
                {
                    // The prefetch could not read the file, so no write is tried and the stored
                    // error is reported.
                    InvokeMapping(recordMerchant);
                    SelectConfiguration().m_Queue += 1;
                }
                SelectConfiguration()._Descriptor++;
                stopwatch.Stop();
            }

            /// <summary>
            /// Text tag keys still selected, excluding cover and lyrics. The prefetch removes keys
            /// from this file's copy of the selection, so the result depends on when this is called.
            /// </summary>
            private IEnumerable<string> CloneMapping()
            {
                // ToList takes a snapshot, so callers may remove keys from the copy while walking
                // this result without breaking its enumeration.
                return PublishConfiguration.Keys.Where((string k) => k != "cover" && k != "lyrics").ToList();
            }

            /// <summary>
            /// Logs one error for the current file: a blank message becomes the default
            /// DestroyDecorator text, the full path and message go to RuleResolver.DisableAlgo, and
            /// the file name and message are added as two entries to the run log.
            /// </summary>
            private void InvokeMapping(string ident)
            {
                string message = string.IsNullOrWhiteSpace(ident) ? Resources.DestroyDecorator() : ident;
                RuleResolver.DisableAlgo(CollectConfiguration() + ": " + message);
                SelectConfiguration().MapProduct().CheckService(Path.GetFileName(CollectConfiguration()));
                SelectConfiguration().MapProduct().CheckService(message);
            }

            /// <summary>
            /// Reads the file's tags while holding the form's lock, so only one worker reads at a
            /// time. On a good read it captures title and artist and builds indexerMerchant for
            /// ViewMapping. The resolver is disposed when the using block ends; CollectExporter
            /// then reads its status, error text and tag values.
            /// </summary>
            private StubResolver DefineMapping()
            {
                lock (SelectConfiguration())
                {
                    using (StubResolver resolver = new StubResolver(CollectConfiguration()))
                    {
                        if (resolver.RateIdentifier())
                        {
                            RateMapping(resolver);
                            resolver.ForgotIdentifier();
                            resolver.PrintIdentifier();
                            resolver.ResolveIdentifier();
                            indexerMerchant = ServerProduct.ChangeAdapter(resolver, true);
                        }
                        return resolver;
                    }
                }
            }

            /// <summary>
            /// Captures title and artist for naming the lyric file; a value that is not a string
            /// gives null.
            /// </summary>
            private void RateMapping(StubResolver config)
            {
                config.ViewIdentifier();
                _DicMerchant = config["title"] as string;
                _RepositoryMerchant = config["artist"] as string;
            }

            /// <summary>
            /// Saves the tags through InterruptParams and returns false if that fails. After a
            /// save, errors from ConnectAdapter and InstantiateAdapter are logged but the result
            /// stays true, so they never make the file count as failed.
            /// </summary>
            private bool ViewMapping(StubResolver item)
            {
                if (!item.InterruptParams())
                {
                    return false;
                }
                _DicMerchant = item["title"] as string;
                _RepositoryMerchant = item["artist"] as string;
                ValueTuple<string, string> result = ServerProduct.ConnectAdapter(CollectConfiguration(), indexerMerchant, item, SelectConfiguration()._Method);
                string error = result.Item1;
                string state = result.Item2;
                if (error != null)
                {
                    InvokeMapping(error);
                }
                string adapterError = ServerProduct.InstantiateAdapter(indexerMerchant, state, SelectConfiguration()._Method);
                if (adapterError != null)
                {
                    InvokeMapping(adapterError);
                }
                return true;
            }

            /// <summary>
            /// Reopens the file and applies every pending tag change in one save: lyrics, the cover
            /// picture and web text tags. Returns null on success or an error message. The modified
            /// time read before the save is written back afterwards when SaveTagsKeepUpdateTime is
            /// set; a failure there is logged but the file still counts as a success.
            /// </summary>
            private string FillMapping(StubResolver.ResolverServiceMock asset)
            {
                FileInfo fileInfo = new FileInfo(CollectConfiguration());
                RuleResolver.ChangeAlgo(fileInfo, SetConfiguration());
                DateTime lastWriteTime = fileInfo.LastWriteTime;
                PredicateInterpreterFilter filter = new PredicateInterpreterFilter();
                filter.templateAlgo = this;
                filter.utilsAlgo = new StubResolver(CollectConfiguration());
                string result;
                try
                {
                    if (filter.utilsAlgo.RateIdentifier())
                    {
                        RateMapping(filter.utilsAlgo);
                        filter.utilsAlgo.ForgotIdentifier();
                        if (candidateMerchant && !string.IsNullOrWhiteSpace(_StatusMerchant))
                        {
                            filter.utilsAlgo["lyrics"] = _StatusMerchant;
                        }
                        if (asset != null)
                        {
                            List<StubResolver.ResolverServiceMock> pictures = new List<StubResolver.ResolverServiceMock> { asset };
                            filter.utilsAlgo["allpicturedata"] = pictures;
                        }
                        // Text tag values reach the file only for keys still left in the copy
                        // after CollectExporter pruned it; SetExporter decides each one.
                        if (annotationMerchant != null)
                        {
                            PageSystemConsumer.InsertResolver(CloneMapping(), filter.SetExporter);
                        }
                        if (ViewMapping(filter.utilsAlgo))
                        {
                            // A lyric file is written here only when _MessageMerchant is false,
                            // because ComputeMapping writes it itself when that flag is set; any
                            // error returned by this call is ignored.
                            if (MusicTagWinApp.Properties.Settings.Default.SaveLrcWhileSaveTags && !string.IsNullOrWhiteSpace(_StatusMerchant) && candidateMerchant && !_MessageMerchant)
                            {
                                PrintMapping();
                            }
                            result = null;
                        }
                        else
                        {
                            string error = filter.utilsAlgo.ResetParams();
                            if (error == null)
                            {
                                error = Resources.DestroyDecorator();
                            }
                            result = error;
                        }
                    }
                    else
                    {
                        result = Resources.DestroyDecorator();
                    }
                }
                finally
                {
                    // The resolver is disposed before the timestamp is restored, so the restore
                    // comes after the resolver is done with the file.
                    if (filter.utilsAlgo != null)
                    {
                        ((IDisposable)filter.utilsAlgo).Dispose();
                    }
                }
                if (result == null && MusicTagWinApp.Properties.Settings.Default.SaveTagsKeepUpdateTime)
                {
                    try
                    {
                        fileInfo.LastWriteTime = lastWriteTime;
                    }
                    catch (Exception ex)
                    {
                        InvokeMapping(ex.Message);
                    }
                }
                return result;
            }

            /// <summary>
            /// Writes the cover bytes as a picture file beside the audio file, with the extension
            /// from RuleResolver.SearchAlgo and .jpg as its fallback. When StopAlgo finds an
            /// existing cover file at a different path, such as an old .png while the new file is
            /// .jpg, the old one is deleted only after the new one was written. Any exception
            /// becomes a message prefixed with GetDecorator.
            /// </summary>
            private string ForgotMapping(StubResolver.ResolverServiceMock value)
            {
                try
                {
                    string extension = RuleResolver.SearchAlgo(value.expressionParams, ".jpg");
                    bool deleteOld = false;
                    string oldPath = RuleResolver.StopAlgo(CollectConfiguration());
                    string newPath = RuleResolver.CalculateAlgo(CollectConfiguration(), extension);
                    if (oldPath != null && newPath != oldPath)
                    {
                        deleteOld = true;
                    }
                    File.WriteAllBytes(newPath, value.m_IndexerParams);
                    if (deleteOld)
                    {
                        File.Delete(oldPath);
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    return Resources.GetDecorator() + ", " + ex.Message;
                }
            }

            /// <summary>
            /// Writes the lyric text to the path RestartAlgo builds from the audio path, title and
            /// artist, in the encoding named by the SaveLrcFileDefaultEncoding setting. An unknown
            /// encoding or an I/O error is caught and returned as a message prefixed with
            /// ExcludeDecorator.
            /// </summary>
            private string PrintMapping()
            {
                try
                {
                    File.WriteAllText(RuleResolver.RestartAlgo(CollectConfiguration(), _DicMerchant, _RepositoryMerchant), _StatusMerchant, Encoding.GetEncoding(MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding));
                    return null;
                }
                catch (Exception ex)
                {
                    return Resources.ExcludeDecorator() + ", " + ex.Message;
                }
            }

            /// <summary>
            /// Loads the downloaded cover file as one Front Cover picture and runs it through
            /// ComposerProductStruct.CustomizeDispatcher. Returns null when any picture comes back
            /// with m_ModelParams set or when reading fails, which makes ComputeMapping drop both
            /// cover outputs.
            /// </summary>
            private StubResolver.ResolverServiceMock LogoutMapping()
            {
                try
                {
                    byte[] data = File.ReadAllBytes(_ItemMerchant);
                    List<StubResolver.ResolverServiceMock> pictures = new List<StubResolver.ResolverServiceMock>
                    {
                        new StubResolver.ResolverServiceMock
                        {
                            m_IndexerParams = data,
                            m_AnnotationParams = "Front Cover"
                        }
                    };
                    ComposerProductStruct.CustomizeDispatcher(pictures, false);
                    if (!pictures.Exists((StubResolver.ResolverServiceMock c) => c.m_ModelParams))
                    {
                        return pictures[0];
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("CompressCover error:" + ex.Message);
                }
                return null;
            }

            /// <summary>
            /// Web search for one file; the three flags ask for lyrics, a cover and text tags. With
            /// none set the result is empty, and with only lyrics it goes straight to
            /// RevertMapping. Otherwise it searches for songs in stages and takes lyrics, cover and
            /// text tags from the best match, stored under lyric, coverFile and textTags.
            /// </summary>
            private Dictionary<string, object> ResolveMapping(StubResolver first, bool requiresivk, bool isutil, bool ignoreattr2)
            {
                FacadeAlgo facade = new FacadeAlgo();
                facade.m_PoolAlgo = this;
                facade.m_ConfigAlgo = new Dictionary<string, object>();
                if (!requiresivk && !isutil && !ignoreattr2)
                {
                    return facade.m_ConfigAlgo;
                }
                if (!isutil && !ignoreattr2)
                {
                    return RevertMapping(first, int.MaxValue);
                }
                facade.fieldAlgo = new IteratorAlgoFactory(first);
                // When ConnectOrder reports false no search is made and the result is empty.
                if (!facade.fieldAlgo.ConnectOrder())
                {
                    return facade.m_ConfigAlgo;
                }
                // _ContextAlgo is the total result budget and m_TaskAlgo the budget per source;
                // SetterAlgo.GetExporter spends both as results are kept.
                facade._ContextAlgo = RuleResolver.IncludeAlgo();
                facade.m_TaskAlgo = new Dictionary<SOURCE, int>();
                List<SourceItem> sources = WrapperResolver.PatchSystem();
                facade.serverAlgo = new List<WrapperResolver>();
                sources.ForEach(facade.SetupExporter);
                int index = 0;
                facade.m_WorkerAlgo = null;
                Action<bool> collect = facade.NewExporter;
                // Stages run in order, each only while nothing has been kept, nothing is cancelled
                // and budget remains: the preferred source from InitExporter when FillOrder.Item1
                // is positive, then every enabled non-IsOther source, then IsOther sources through
                // PopProduct, and last IsOther sources through SearchProduct.
                if (!facade.serverAlgo.Any() && !ManageConfiguration().IsCancellationRequested && facade._ContextAlgo > 0 && facade.fieldAlgo.FillOrder.Item1 > 0L)
                {
                    SourceItem preferred;
                    if ((preferred = sources.Find(facade.InitExporter)) != null)
                    {
                        facade.m_WorkerAlgo = new List<WrapperResolver>();
                        // index rises by one per search call across all stages and is passed to
                        // each call.
                        facade.m_WorkerAlgo.AddRange(DispatcherParserAnnotation.PopProduct(preferred.Src, false, facade.serverAlgo, index++, facade.fieldAlgo, ManageConfiguration()));
                        // collect(true) ranks the stage's results with QueryProduct and
                        // collect(false) with StopProduct before budgeted results are added to
                        // serverAlgo.
                        collect(true);
                    }
                }
                if (!facade.serverAlgo.Any() && !ManageConfiguration().IsCancellationRequested && facade._ContextAlgo > 0)
                {
                    facade.m_WorkerAlgo = new List<WrapperResolver>();
                    foreach (SourceItem source in sources)
                    {
                        if (!ManageConfiguration().IsCancellationRequested && source.Enabled && !source.IsOther && facade.m_TaskAlgo[source.Src] > 0)
                        {
                            facade.m_WorkerAlgo.AddRange(DispatcherParserAnnotation.PopProduct(source.Src, false, facade.serverAlgo, index++, facade.fieldAlgo, ManageConfiguration()));
                        }
                    }
                    collect(true);
                }
                if (!facade.serverAlgo.Any() && !ManageConfiguration().IsCancellationRequested && facade._ContextAlgo > 0)
                {
                    facade.m_WorkerAlgo = new List<WrapperResolver>();
                    foreach (SourceItem source in sources)
                    {
                        if (!ManageConfiguration().IsCancellationRequested && source.Enabled && source.IsOther && facade.m_TaskAlgo[source.Src] > 0)
                        {
                            facade.m_WorkerAlgo.AddRange(DispatcherParserAnnotation.PopProduct(source.Src, false, facade.serverAlgo, index++, facade.fieldAlgo, ManageConfiguration()));
                        }
                    }
                    collect(false);
                }
                if (!facade.serverAlgo.Any() && !ManageConfiguration().IsCancellationRequested && facade._ContextAlgo > 0)
                {
                    facade.m_WorkerAlgo = new List<WrapperResolver>();
                    foreach (SourceItem source in sources)
                    {
                        if (!ManageConfiguration().IsCancellationRequested && source.Enabled && source.IsOther && facade.m_TaskAlgo[source.Src] > 0)
                        {
                            facade.m_WorkerAlgo.AddRange(DispatcherParserAnnotation.SearchProduct(source.Src, facade.serverAlgo, index++, facade.fieldAlgo, ManageConfiguration()));
                        }
                    }
                    collect(false);
                }
                if (facade.serverAlgo.Any())
                {
                    // serverAlgo[0] is taken as the best match; the second result is used only as
                    // a fallback when its title, artist and album equal the best match's exactly.
                    WrapperResolver best = facade.serverAlgo[0];
                    if (!ManageConfiguration().IsCancellationRequested && requiresivk)
                    {
                        Action<WrapperResolver> addLyric = facade.EnableExporter;
                        if (best.GetDatabase() != null)
                        {
                            addLyric(best);
                        }
                        // The second result is tried for lyrics only if the first gave no lyric
                        // entry.
                        if (!ManageConfiguration().IsCancellationRequested && !facade.m_ConfigAlgo.ContainsKey("lyric"))
                        {
                            WrapperResolver second = facade.serverAlgo.Count > 1 ? facade.serverAlgo[1] : null;
                            if (second != null && second.GetDatabase() != null && second.Title == best.Title && second.Artist == best.Artist && second.Album == best.Album)
                            {
                                addLyric(second);
                            }
                        }
                    }
                    if (!ManageConfiguration().IsCancellationRequested && isutil)
                    {
                        Func<WrapperResolver, bool> addCover = facade.TestExporter;
                        if (best.NewDatabase() != null)
                        {
                            addCover(best);
                        }
                        if (!ManageConfiguration().IsCancellationRequested && !facade.m_ConfigAlgo.ContainsKey("coverFile"))
                        {
                            WrapperResolver second = facade.serverAlgo.Count > 1 ? facade.serverAlgo[1] : null;
                            // When the second result's cover is the one used, best switches to it,
                            // so the text tags below come from the same song as the cover.
                            if (second != null && second.NewDatabase() != null && second.Title == best.Title && second.Artist == best.Artist && second.Album == best.Album && addCover(second))
                            {
                                best = second;
                            }
                        }
                    }
                    if (!ManageConfiguration().IsCancellationRequested && ignoreattr2)
                    {
                        // With no year on the match while year is still wanted, the year is
                        // fetched separately and stored on the match before the text tags are
                        // built.
                        if (string.IsNullOrWhiteSpace(best.DestroyDatabase()))
                        {
                            if (CloneMapping().Any((string c) => c == "year"))
                            {
                                best.ReadDatabase(DispatcherParserAnnotation.RestartProduct(best, ManageConfiguration()));
                            }
                        }
                        // Numeric track and disc are kept as given, with string forms that are
                        // empty for zero: Track 7 gives trackstr 7, and Track 0 gives an empty
                        // string.
                        facade.m_ConfigAlgo.Add("textTags", new Dictionary<string, object>
                        {
                            { "title", (best.Title ?? "").Trim() },
                            { "artist", (best.Artist ?? "").Trim() },
                            { "album", (best.Album ?? "").Trim() },
                            { "year", (best.DestroyDatabase() ?? "").Trim() },
                            { "track", best.Track },
                            { "trackstr", (best.Track > 0) ? best.Track.ToString() : "" },
                            { "disc", best.Disc },
                            { "discstr", (best.Disc > 0) ? best.Disc.ToString() : "" },
                            { "genre", (best.InterruptDatabase() ?? "").Trim() },
                            { "comment", (best.Comment ?? "").Trim() }
                        });
                    }
                    // If lyrics are still missing after the song search, a lyric-only search with
                    // numpol 3 is tried unless the title passes WrapperResolver.CustomizeSystem;
                    // PageSystemConsumer.ManageResolver merges its result into the output.
                    if (!ManageConfiguration().IsCancellationRequested && requiresivk && !facade.m_ConfigAlgo.ContainsKey("lyric") && !WrapperResolver.CustomizeSystem(RuleResolver.CreateAlgo(facade.fieldAlgo.Title, "").ToLower()))
                    {
                        PageSystemConsumer.ManageResolver(facade.m_ConfigAlgo, RevertMapping(first, 3));
                    }
                }
                return facade.m_ConfigAlgo;
            }

            /// <summary>
            /// Lyric-only search. Returns an empty dictionary when ConnectOrder fails, or when the
            /// keyword checkbox was ticked and the lowercased title passes
            /// WrapperResolver.CustomizeSystem. Otherwise it collects candidates under a total
            /// budget from IncludeAlgo and per-source budgets, and stores the first candidate's
            /// lyric text under lyric when ChangeDatabase accepts it.
            /// </summary>
            private Dictionary<string, object> RevertMapping(StubResolver ident, int numpol)
            {
                AlgoContainerConfig limits = new AlgoContainerConfig();
                Dictionary<string, object> result = new Dictionary<string, object>();
                IteratorAlgoFactory factory = new IteratorAlgoFactory(ident);
                if (!factory.ConnectOrder() || (SelectConfiguration().visitor && WrapperResolver.CustomizeSystem(RuleResolver.CreateAlgo(factory.Title, "").ToLower())))
                {
                    return result;
                }
                List<MappingParser> found = new List<MappingParser>();
                limits.listenerAlgo = RuleResolver.IncludeAlgo();
                limits.m_StructAlgo = new Dictionary<SourceItem, int>();
                List<SourceItem> sources = MappingParser.RunDatabase();
                sources.ForEach(limits.SortExporter);
                Action<SourceItem, List<MappingParser>, List<MappingParser>> take = limits.ExcludeExporter;
                // The preferred source from RegisterExporter is asked first when FillOrder.Item1
                // is positive; the other sources are used only if it yields nothing.
                if (factory.FillOrder.Item1 > 0L)
                {
                    SourceItem preferred;
                    if ((preferred = sources.Find(limits.RegisterExporter)) != null)
                    {
                        take(preferred, MessageParserFilter.SetParser(preferred.Src, true, factory, numpol, found, 0, ManageConfiguration(), false), found);
                    }
                }
                if (!found.Any())
                {
                    int index = 0;
                    // With a finite total budget, songs are searched across enabled sources, each
                    // gets DeleteSystem with the file's title, artist and album, and the list goes
                    // through ResetSystem; lyrics are then fetched per song in that order while
                    // both budgets allow.
                    if (limits.listenerAlgo < int.MaxValue)
                    {
                        List<WrapperResolver> songs = new List<WrapperResolver>();
                        foreach (SourceItem source in sources)
                        {
                            if (!ManageConfiguration().IsCancellationRequested && source.Enabled)
                            {
                                songs.AddRange(MessageParserFilter.NewParser(source.Src, factory, index++, ManageConfiguration(), false));
                            }
                        }
                        foreach (WrapperResolver song in songs)
                        {
                            song.DeleteSystem(factory.Title, factory.Artist, factory.Album);
                        }
                        WrapperResolver.ResetSystem(songs);
                        foreach (WrapperResolver song in songs)
                        {
                            RefAlgo refAlgo = new RefAlgo();
                            refAlgo.m_VisitorAlgo = song;
                            // RefAlgo.DisableExporter matches the song's CloneSystem value against
                            // each source's Src to find the budget it spends.
                            SourceItem source = MappingParser.CustomizeDatabase().Find(refAlgo.DisableExporter);
                            if (!ManageConfiguration().IsCancellationRequested && limits.listenerAlgo > 0 && limits.m_StructAlgo[source] > 0)
                            {
                                MappingParser lyric;
                                if ((lyric = MessageParserFilter.EnableParser(refAlgo.m_VisitorAlgo, factory, ManageConfiguration())) != null)
                                {
                                    take(source, new List<MappingParser> { lyric }, found);
                                }
                            }
                        }
                    }
                    else
                    {
                        // With an unlimited total budget, each enabled source is asked for lyrics
                        // directly, and all candidates then go through ConnectDatabase and
                        // InstantiateDatabase before the first is picked.
                        foreach (SourceItem source in sources)
                        {
                            if (!ManageConfiguration().IsCancellationRequested && source.Enabled && limits.listenerAlgo > 0 && limits.m_StructAlgo[source] > 0)
                            {
                                take(source, MessageParserFilter.SetParser(source.Src, false, factory, numpol, found, index++, ManageConfiguration(), false), found);
                            }
                        }
                        foreach (MappingParser lyric in found)
                        {
                            lyric.ConnectDatabase(factory);
                        }
                        MappingParser.InstantiateDatabase(found);
                    }
                }
                if (!ManageConfiguration().IsCancellationRequested && found.Any())
                {
                    MappingParser bestLyric = found[0];
                    // A candidate with a SetOrder function is fetched lazily by calling it with
                    // the cancellation source; a null result gives no lyric.
                    if (bestLyric.SetOrder() != null)
                    {
                        bestLyric = bestLyric.SetOrder()(ManageConfiguration());
                    }
                    if (bestLyric != null && bestLyric.ChangeDatabase())
                    {
                        result.Add("lyric", bestLyric.DisableOrder());
                    }
                }
                return result;
            }

            /// <summary>
            /// Returns the worker counter of the form passed in.
            /// </summary>
            internal static object CollectSingleton(object a)
            {
                return ((ExpressionListStatus)a).CancelProduct();
            }

            /// <summary>
            /// Adds one to the counter passed in.
            /// </summary>
            internal static void VisitSingleton(object a)
            {
                ((ParserContainerConfig)a).ChangeMapping();
            }

            /// <summary>
            /// Carries the descriptor and audio path into the prefetch thread.
            /// </summary>
            private sealed class ObserverDatabaseItem
            {
                public MethodContainerDescriptor observerAlgo;

                public string composerAlgo;

                /// <summary>
                /// Prefetch for one file: reads the tags, decides per selected output whether work
                /// is needed, runs the web search and keeps only what it found. In threaded mode it
                /// then hands the descriptor to the write loop through the queue and creates the
                /// next worker; unless it returns early on cancellation, it ends by releasing one
                /// count on the shared worker counter.
                /// </summary>
                internal void CollectExporter()
                {
                    ParamsContainerConfig fixerAlgo = new ParamsContainerConfig();
                    fixerAlgo._WatcherAlgo = this;
                    if (this.observerAlgo.ManageConfiguration().IsCancellationRequested)
                    {
                        return;
                    }
                    // The path stays in the in-progress set until the search is done, so the
                    // progress text can show it meanwhile.
                    this.observerAlgo.InterruptConfiguration().TryAdd(composerAlgo, true);
                    Stopwatch stopwatch = new Stopwatch();
                    stopwatch.Start();
                    fixerAlgo._ManagerAlgo = this.observerAlgo.DefineMapping();
                    if (!fixerAlgo._ManagerAlgo.RateIdentifier())
                    {
                        // A failed read only stores the error; ComputeMapping reports it and
                        // counts the failure.
                        this.observerAlgo.recordMerchant = fixerAlgo._ManagerAlgo.ResetParams();
                    }
                    else
                    {
                        MethodServiceWatcher methodSys = new MethodServiceWatcher();
                        methodSys.invocationAlgo = fixerAlgo;
                        if (this.observerAlgo.ManageConfiguration().IsCancellationRequested)
                        {
                            return;
                        }
                        // Cover: embedding is needed when the tag reports haspicture as false or
                        // overwrite is on; a cover file is needed when StopAlgo finds no existing
                        // one or overwrite is on. SaveToTagAndFile checks both.
                        if (this.observerAlgo.PublishConfiguration.TryGetValue("cover", out var value))
                        {
                            if (value.Item1 == "SaveToTag" || value.Item1 == "SaveToTagAndFile")
                            {
                                if ((fixerAlgo._ManagerAlgo["haspicture"] is bool hasPicture && !hasPicture) || value.Item2)
                                {
                                    this.observerAlgo.ruleMerchant = true;
                                }
                            }
                            if (value.Item1 == "SaveToFile" || value.Item1 == "SaveToTagAndFile")
                            {
                                if (RuleResolver.StopAlgo(composerAlgo) == null || value.Item2)
                                {
                                    this.observerAlgo._IssuerMerchant = true;
                                }
                            }
                        }
                        // Lyrics: embedding is needed when the tag holds a blank lyrics string or
                        // overwrite is on, so a lyrics value that is not a string needs overwrite.
                        // A lyric file is needed when ListAlgo finds none or overwrite is on.
                        if (this.observerAlgo.PublishConfiguration.TryGetValue("lyrics", out var value3))
                        {
                            if (value3.Item1 == "SaveToTag" || value3.Item1 == "SaveToTagAndFile")
                            {
                                string text = fixerAlgo._ManagerAlgo["lyrics"] as string;
                                if ((text != null && string.IsNullOrWhiteSpace(text)) || value3.Item2)
                                {
                                    this.observerAlgo.candidateMerchant = true;
                                }
                            }
                            if (value3.Item1 == "SaveToFile" || value3.Item1 == "SaveToTagAndFile")
                            {
                                if (RuleResolver.ListAlgo(composerAlgo, fixerAlgo._ManagerAlgo, false) == null || value3.Item2)
                                {
                                    this.observerAlgo._MessageMerchant = true;
                                }
                            }
                        }
                        // AssetExporter checks each text key and turns text tags on when one is
                        // blank in the file or set to overwrite.
                        PageSystemConsumer.RemoveResolver(this.observerAlgo.CloneMapping(), fixerAlgo.AssetExporter);
                        Dictionary<string, object> dictionary = this.observerAlgo.ResolveMapping(fixerAlgo._ManagerAlgo, this.observerAlgo.candidateMerchant || this.observerAlgo._MessageMerchant, this.observerAlgo.ruleMerchant || this.observerAlgo._IssuerMerchant, this.observerAlgo.m_CollectionMerchant);
                        if (this.observerAlgo.ManageConfiguration().IsCancellationRequested)
                        {
                            return;
                        }
                        // Outputs whose data was not found are switched off here, so
                        // ComputeMapping does not try them.
                        if (dictionary.TryGetValue("coverFile", out object value10) && value10 is string text4)
                        {
                            this.observerAlgo._ItemMerchant = text4;
                        }
                        else
                        {
                            this.observerAlgo.ruleMerchant = false;
                            this.observerAlgo._IssuerMerchant = false;
                        }
                        if (dictionary.TryGetValue("lyric", out object value11) && value11 is string text5 && !string.IsNullOrWhiteSpace(text5))
                        {
                            this.observerAlgo._StatusMerchant = text5;
                        }
                        else
                        {
                            this.observerAlgo.candidateMerchant = false;
                            this.observerAlgo._MessageMerchant = false;
                        }
                        // MapExporter prunes text keys that would not change; if none remain, text
                        // tags are switched off, otherwise the found values are kept for
                        // FillMapping.
                        if (dictionary.TryGetValue("textTags", out object value12) && (methodSys._TestsAlgo = value12 as Dictionary<string, object>) != null)
                        {
                            PageSystemConsumer.InsertResolver(this.observerAlgo.CloneMapping(), methodSys.MapExporter);
                            if (this.observerAlgo.CloneMapping().Any())
                            {
                                this.observerAlgo.annotationMerchant = methodSys._TestsAlgo;
                            }
                            else
                            {
                                this.observerAlgo.m_CollectionMerchant = false;
                            }
                        }
                        else
                        {
                            this.observerAlgo.m_CollectionMerchant = false;
                        }
                    }
                    bool removed;
                    this.observerAlgo.InterruptConfiguration().TryRemove(composerAlgo, out removed);
                    stopwatch.Stop();
                    // Unthreaded, nothing is queued; only the worker counter is released.
                    if (!this.observerAlgo.PostConfiguration())
                    {
                        this.observerAlgo.FlushConfiguration().ConcatMapping();
                        return;
                    }
                    // Waits until the handoff queue is empty, then enqueues this descriptor under
                    // the queue's lock and pulses it; otherwise it waits up to 50 ms on the wait
                    // object and tries again. Cancellation ends the loop without enqueuing.
                    while (!this.observerAlgo.ManageConfiguration().IsCancellationRequested)
                    {
                        ConcurrentQueue<MethodContainerDescriptor> cancel = this.observerAlgo.CancelConfiguration();
                        bool enqueued = false;
                        lock (cancel)
                        {
                            if (this.observerAlgo.CancelConfiguration().IsEmpty)
                            {
                                this.observerAlgo.CancelConfiguration().Enqueue(this.observerAlgo);
                                Monitor.Pulse(this.observerAlgo.CancelConfiguration());
                                enqueued = true;
                            }
                        }
                        if (enqueued)
                        {
                            break;
                        }
                        object procException = this.observerAlgo.InsertConfiguration();
                        lock (procException)
                        {
                            Monitor.Wait(this.observerAlgo.InsertConfiguration(), 50);
                        }
                    }
                    // A new threaded descriptor for the next file is created before this worker
                    // releases its count with ConcatMapping.
                    new MethodContainerDescriptor(this.observerAlgo.SelectConfiguration(), true, this.observerAlgo.ManageConfiguration(), this.observerAlgo.SetConfiguration());
                    this.observerAlgo.FlushConfiguration().ConcatMapping();
                }
            }

            /// <summary>
            /// Holds the tags read from the file for the AssetExporter and MapExporter callbacks.
            /// </summary>
            private sealed class ParamsContainerConfig
            {
                public StubResolver _ManagerAlgo;

                public ObserverDatabaseItem _WatcherAlgo;

                /// <summary>
                /// Returns true, leaving text tags off, when the file's value is not a string or
                /// holds text while overwrite is off; returns false and turns text tags on when the
                /// value is blank or overwrite is on.
                /// </summary>
                internal bool AssetExporter(string init)
                {
                    bool overwrite = this._WatcherAlgo.observerAlgo.PublishConfiguration[init].Item2;
                    string text;
                    if ((text = (this._ManagerAlgo[init] as string)) == null)
                    {
                        return true;
                    }
                    if (!(string.IsNullOrWhiteSpace(text) | overwrite))
                    {
                        return true;
                    }
                    this._WatcherAlgo.observerAlgo.m_CollectionMerchant = true;
                    return false;
                }
            }

            private sealed class MethodServiceWatcher
            {
                public Dictionary<string, object> _TestsAlgo;

                public ParamsContainerConfig invocationAlgo;

                /// <summary>
                /// Removes a text key from the copy when writing would change nothing: the web
                /// value is blank, the file already has a value and overwrite is off, or both
                /// values are equal. File Foo, web Foo, overwrite on: removed. File empty, web Bar:
                /// kept. If either value is not a string, the key is left as is.
                /// </summary>
                internal void MapExporter(string param)
                {
                    bool overwrite = this.invocationAlgo._WatcherAlgo.observerAlgo.PublishConfiguration[param].Item2;
                    string text;
                    string oldValue;
                    if ((text = (this._TestsAlgo[param] as string)) == null || (oldValue = (this.invocationAlgo._ManagerAlgo[param] as string)) == null)
                    {
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(text))
                    {
                        this.invocationAlgo._WatcherAlgo.observerAlgo.PublishConfiguration.Remove(param);
                        return;
                    }
                    if (!string.IsNullOrWhiteSpace(oldValue) && !overwrite)
                    {
                        this.invocationAlgo._WatcherAlgo.observerAlgo.PublishConfiguration.Remove(param);
                        return;
                    }
                    if (string.Equals(oldValue, text))
                    {
                        this.invocationAlgo._WatcherAlgo.observerAlgo.PublishConfiguration.Remove(param);
                    }
                }
            }

            private sealed class PredicateInterpreterFilter
            {
                public StubResolver utilsAlgo;

                public MethodContainerDescriptor templateAlgo;

                /// <summary>
                /// Writes the web value into the tag being saved when it is not empty and the
                /// current value is empty or overwrite is on; keys where either value is not a
                /// string are left alone.
                /// </summary>
                internal void SetExporter(string reference)
                {
                    bool overwrite = this.templateAlgo.PublishConfiguration[reference].Item2;
                    string text;
                    string text2;
                    if ((text = (this.templateAlgo.annotationMerchant[reference] as string)) == null || (text2 = (this.utilsAlgo[reference] as string)) == null)
                    {
                        return;
                    }
                    if (!string.IsNullOrEmpty(text) && (string.IsNullOrEmpty(text2) | overwrite))
                    {
                        this.utilsAlgo[reference] = text;
                    }
                }
            }

            /// <summary>
            /// State for one ResolveMapping call, shared with its callbacks: per-source and total
            /// budgets, the current stage's results, the kept results in serverAlgo and the output
            /// dictionary.
            /// </summary>
            private sealed class FacadeAlgo
            {
                public Dictionary<SOURCE, int> m_TaskAlgo;

                public List<WrapperResolver> m_WorkerAlgo;

                public IteratorAlgoFactory fieldAlgo;

                public int _ContextAlgo;

                public List<WrapperResolver> serverAlgo;

                public MethodContainerDescriptor m_PoolAlgo;

                public Dictionary<string, object> m_ConfigAlgo;

                internal void SetupExporter(SourceItem i)
                {
                    m_TaskAlgo[i.Src] = i.GetWebSearchItemsLimit();
                }

                /// <summary>
                /// Ranks the current stage's results, then keeps those whose source still has
                /// budget, in order, spending one from both budgets per kept result.
                /// </summary>
                internal void NewExporter(bool isident)
                {
                    SetterAlgo setterAlgo = new SetterAlgo();
                    setterAlgo.m_ProducerAlgo = this;
                    if (isident)
                    {
                        DispatcherParserAnnotation.QueryProduct(m_WorkerAlgo, fieldAlgo);
                    }
                    else
                    {
                        DispatcherParserAnnotation.StopProduct(m_WorkerAlgo, fieldAlgo);
                    }
                    setterAlgo.bridgeAlgo = new List<WrapperResolver>();
                    m_WorkerAlgo.ForEach(setterAlgo.GetExporter);
                    serverAlgo.AddRange(setterAlgo.bridgeAlgo);
                }

                /// <summary>
                /// Picks the preferred first-stage source: enabled, not IsOther, with budget left
                /// and a Src equal to the one named here.
                /// </summary>
                internal bool InitExporter(SourceItem reference)
                {
                    return reference.Enabled && !reference.IsOther && m_TaskAlgo[reference.Src] > 0 && reference.Src == SOURCE.Music163;
                }

                /// <summary>
                /// Fetches the match's lyric with the cancellation source and adds it under lyric
                /// when ChangeDatabase accepts it; ResolveMapping calls it a second time only when
                /// no lyric key exists yet, so Add does not hit a duplicate.
                /// </summary>
                internal void EnableExporter(WrapperResolver setup)
                {
                    MappingParser param = setup.GetDatabase().SetOrder()(m_PoolAlgo.ManageConfiguration());
                    if (param != null && param.ChangeDatabase())
                    {
                        m_ConfigAlgo.Add("lyric", param.DisableOrder());
                    }
                }

                /// <summary>
                /// Downloads a match's cover into a temporary slot and adds the slot name under
                /// coverFile on success. The slot lock makes workers sharing a cover key wait for
                /// one download: the first sees NO_START and downloads, and later ones find SUCCESS
                /// and reuse the file. Other statuses, or a zero-byte download, return false. The
                /// slot name is stored even on failure, so ComputeMapping still releases the
                /// reference.
                /// </summary>
                internal bool TestExporter(WrapperResolver info)
                {
                    var (param, param2) = m_PoolAlgo.PrepareConfiguration().VerifyMapping(info.NewDatabase().CalculateOrder());
                    m_PoolAlgo.m_AttrMerchant = param;
                    lock (param2)
                    {
                        switch (param2._AccountAlgo)
                        {
                            case GlobalParser.DlStatus.SUCCESS:
                                m_ConfigAlgo.Add("coverFile", m_PoolAlgo.m_AttrMerchant);
                                return true;
                            case GlobalParser.DlStatus.NO_START:
                                {
                                    var (status, size) = info.NewDatabase().LoginOrder()(m_PoolAlgo.ManageConfiguration(), m_PoolAlgo.m_AttrMerchant, 100000);
                                    param2._AccountAlgo = status;
                                    if (param2._AccountAlgo == GlobalParser.DlStatus.SUCCESS && size > 0L)
                                    {
                                        m_ConfigAlgo.Add("coverFile", m_PoolAlgo.m_AttrMerchant);
                                        return true;
                                    }
                                    return false;
                                }
                            default:
                                return false;
                        }
                    }
                }
            }

            private sealed class SetterAlgo
            {
                public List<WrapperResolver> bridgeAlgo;

                public FacadeAlgo m_ProducerAlgo;

                /// <summary>
                /// With a total budget of 5 and a source budget of 2, four results from that source
                /// keep the first two, leaving that source at 0 and the total at 3.
                /// </summary>
                internal void GetExporter(WrapperResolver asset)
                {
                    if (m_ProducerAlgo._ContextAlgo > 0 && m_ProducerAlgo.m_TaskAlgo[asset.CloneSystem()] > 0)
                    {
                        bridgeAlgo.Add(asset);
                        m_ProducerAlgo.m_TaskAlgo[asset.CloneSystem()]--;
                        m_ProducerAlgo._ContextAlgo--;
                    }
                }
            }

            private sealed class AlgoContainerConfig
            {
                public Dictionary<SourceItem, int> m_StructAlgo;

                public int listenerAlgo;

                internal void SortExporter(SourceItem value)
                {
                    m_StructAlgo[value] = value.GetWebSearchItemsLimit();
                }

                /// <summary>
                /// Takes from the front of a source's candidates the smaller of the total budget,
                /// the list size and that source's budget, and subtracts the taken count from both
                /// budgets. With total 3, source budget 2 and five candidates, two are taken and
                /// the total drops to 1.
                /// </summary>
                internal void ExcludeExporter(SourceItem res, List<MappingParser> visitor, List<MappingParser> serv)
                {
                    List<MappingParser> list = visitor.Take(Math.Min(Math.Min(listenerAlgo, visitor.Count), m_StructAlgo[res])).ToList();
                    serv.AddRange(list);
                    listenerAlgo -= list.Count;
                    m_StructAlgo[res] -= list.Count;
                }

                /// <summary>
                /// Same preferred-source test as InitExporter, using the lyric search budgets.
                /// </summary>
                internal bool RegisterExporter(SourceItem spec)
                {
                    if (spec.Enabled && m_StructAlgo[spec] > 0)
                    {
                        return spec.Src == SOURCE.Music163;
                    }
                    return false;
                }
            }

            private sealed class RefAlgo
            {
                public WrapperResolver m_VisitorAlgo;

                internal bool DisableExporter(SourceItem reference)
                {
                    return reference.Src == m_VisitorAlgo.CloneSystem();
                }
            }
        }

        /// <summary>
        /// Builds the dialog's tag rows and keeps the overwrite header checkbox in step with them.
        /// </summary>
        private sealed class ConnectionMerchant
        {
            public ExpressionListStatus m_BaseMerchant;

            public Dictionary<string, ValueTuple<string, bool>> modelMerchant;

            public Action classMerchant;

            /// <summary>
            /// Ticks the overwrite header when every row other than title and artist has overwrite
            /// on; it never clears the header, which TestConfiguration does.
            /// </summary>
            internal void NewConfiguration()
            {
                if (!m_BaseMerchant.rule.Items.Cast<ListViewItem>().Any((ListViewItem c) => !(bool)c.SubItems["overwrite"].Tag && c.Tag as string != "title" && c.Tag as string != "artist"))
                {
                    m_BaseMerchant.rule.Columns[m_BaseMerchant._Collection.Index].Tag = true;
                    m_BaseMerchant.rule.Invalidate(true);
                }
            }

            /// <summary>
            /// Adds one tag row with an embedded write mode combo box and overwrite checkbox. Saved
            /// settings, when present, decide the row's check state, mode and overwrite; without
            /// them the row is ticked as isivk says and gets the first mode.
            /// </summary>
            internal void InitConfiguration(string param, bool isivk)
            {
                TagMerchant fileProcessAlgo = new TagMerchant();
                fileProcessAlgo._ValueMerchant = this;
                fileProcessAlgo.m_WrapperMerchant = param;
                fileProcessAlgo._IteratorMerchant = new Getter();
                fileProcessAlgo.schemaMerchant = new Getter();
                OrderListListener listItem = new OrderListListener("");
                (listItem.SubItems.Add(Resources.InsertBroadcaster.GetString(fileProcessAlgo.m_WrapperMerchant))).Name = "name";
                listItem.SubItems.Add(fileProcessAlgo._IteratorMerchant).Name = "writemode";

                listItem.SubItems.Add(fileProcessAlgo.schemaMerchant).Name = "overwrite";

                m_BaseMerchant.rule.Items.Add(listItem);

                m_BaseMerchant.rule.InitToken(fileProcessAlgo.stateMerchant = new ComboBox
                {
                    DropDownStyle = ComboBoxStyle.DropDownList
                }, fileProcessAlgo._IteratorMerchant);

                m_BaseMerchant.rule.InitToken(fileProcessAlgo.mockMerchant = new CheckBox
                {
                    CheckAlign = System.Drawing.ContentAlignment.MiddleCenter
                }, fileProcessAlgo.schemaMerchant);

                // Cover offers tag, file or both; lyrics offers tag or file; every other tag can
                // only be written to the tag.
                string text = fileProcessAlgo.m_WrapperMerchant;
                if (!(text == "cover"))
                {
                    if ((text == "lyrics"))
                    {
                        fileProcessAlgo.stateMerchant.Items.Add(Resources.SaveToTag);
                        fileProcessAlgo.stateMerchant.Items.Add(Resources.SaveToFile);
                    }
                    else
                    {
                        fileProcessAlgo.stateMerchant.Items.Add(Resources.SaveToTag);
                    }
                }
                else
                {
                    fileProcessAlgo.stateMerchant.Items.Add(Resources.SaveToTag);
                    fileProcessAlgo.stateMerchant.Items.Add(Resources.SaveToFile);
                    fileProcessAlgo.stateMerchant.Items.Add(Resources.SaveToTagAndFile);
                }
                if (modelMerchant != null)
                {
                    InfoListListener infoListListener = new InfoListListener();
                    if (modelMerchant.TryGetValue(fileProcessAlgo.m_WrapperMerchant, out infoListListener._ReaderMerchant))
                    {
                        listItem.Checked = true;
                        // The saved mode value is mapped back to display text by finding the
                        // SetupProduct entry with that value; First throws if none matches.
                        fileProcessAlgo.stateMerchant.SelectedItem = m_BaseMerchant.SetupProduct().First(infoListListener.GetConfiguration).Key;
                        fileProcessAlgo.mockMerchant.Checked = infoListListener._ReaderMerchant.Item2;
                    }
                    else
                    {
                        listItem.Checked = false;
                        fileProcessAlgo.stateMerchant.SelectedIndex = 0;
                    }
                }
                else
                {
                    listItem.Checked = isivk;
                    fileProcessAlgo.stateMerchant.SelectedIndex = 0;
                }
                // The row Tag holds the tag key and the cell Tags hold the mode value and
                // overwrite flag; ReflectProduct reads these on OK, and the handlers below keep
                // them current.
                listItem.Tag = fileProcessAlgo.m_WrapperMerchant;
                fileProcessAlgo._IteratorMerchant.Tag = m_BaseMerchant.SetupProduct()[fileProcessAlgo.stateMerchant.SelectedItem.ToString()];

                fileProcessAlgo.schemaMerchant.Tag = fileProcessAlgo.mockMerchant.Checked;

                fileProcessAlgo.stateMerchant.SelectedIndexChanged += fileProcessAlgo.EnableConfiguration;
                fileProcessAlgo.mockMerchant.CheckedChanged += fileProcessAlgo.TestConfiguration;
            }
        }

        private class TagMerchant
        {
            public Getter _IteratorMerchant;

            public ComboBox stateMerchant;

            public Getter schemaMerchant;

            public CheckBox mockMerchant;

            public string m_WrapperMerchant;

            public ConnectionMerchant _ValueMerchant;

            /// <summary>
            /// Keeps the writemode cell Tag equal to the mode value for the newly chosen display
            /// text.
            /// </summary>
            internal void EnableConfiguration(object info, EventArgs second)
            {
                _IteratorMerchant.Tag = _ValueMerchant.m_BaseMerchant.SetupProduct()[stateMerchant.SelectedItem.ToString()];
            }

            /// <summary>
            /// Unticking overwrite on any row other than title and artist clears the header;
            /// ticking one lets NewConfiguration decide whether all are now on.
            /// </summary>
            internal void TestConfiguration(object v, EventArgs cust)
            {
                schemaMerchant.Tag = mockMerchant.Checked;
                if (mockMerchant.Checked)
                {
                    _ValueMerchant.classMerchant();
                }
                else if (m_WrapperMerchant != "title" && m_WrapperMerchant != "artist")
                {
                    _ValueMerchant.m_BaseMerchant.rule.Columns[_ValueMerchant.m_BaseMerchant._Collection.Index].Tag = false;
                    _ValueMerchant.m_BaseMerchant.rule.Invalidate(true);
                }
            }
        }

        private class InfoListListener
        {
            public ValueTuple<string, bool> _ReaderMerchant;

            /// <summary>
            /// Matches the SetupProduct entry whose mode value equals the saved mode.
            /// </summary>
            internal bool GetConfiguration(KeyValuePair<string, string> item)
            {
                return item.Value == _ReaderMerchant.Item1;
            }
        }

        /// <summary>
        /// Holds one run's inputs and callbacks: the cancellation source, the file name being
        /// written, the progress target, the form, the paths and the flag passed to every
        /// descriptor.
        /// </summary>
        private sealed class ProcMerchant
        {
            public CancellationTokenSource tokenList;

            public string m_ServiceList;

            public RulesProduct m_ProductList;

            public ExpressionListStatus m_InterpreterList;

            public string[] m_ContainerList;

            public bool m_AdapterList;

            internal void SortConfiguration()
            {
                if (!tokenList.IsCancellationRequested)
                {
                    tokenList.Cancel();
                }
            }

            /// <summary>
            /// Builds the progress text: while the write loop works on a file, RemoveDecorator plus
            /// its name; otherwise CountDecorator plus the first in-progress prefetch name,
            /// followed by ...(3) when three files are in progress. The counters and path count go
            /// with it.
            /// </summary>
            internal void ExcludeConfiguration()
            {
                if (m_ServiceList != null)
                {
                    m_ProductList.ConnectContainer(Resources.RemoveDecorator() + m_ServiceList, m_InterpreterList._Descriptor, m_ContainerList.Length, m_InterpreterList.attribute, m_InterpreterList.m_Queue, m_InterpreterList.m_Reg, m_ContainerList.Length);
                    return;
                }
                StringBuilder builder = new StringBuilder(Resources.CountDecorator());
                lock (m_InterpreterList.ManageProduct())
                {
                    int count = m_InterpreterList.ManageProduct().Count();
                    if (count > 0)
                    {
                        builder.Append(Path.GetFileName(m_InterpreterList.ManageProduct().Keys.First()));
                        if (count > 1)
                        {
                            builder.Append(string.Format("...({0})", count));
                        }
                    }
                }
                m_ProductList.ConnectContainer(builder.ToString(), m_InterpreterList._Descriptor, m_ContainerList.Length, m_InterpreterList.attribute, m_InterpreterList.m_Queue, m_InterpreterList.m_Reg, m_ContainerList.Length);
            }

            /// <summary>
            /// Runs a whole batch on the background task and disposes the run's ServerProduct when
            /// the batch ends.
            /// </summary>
            internal void RegisterConfiguration()
            {
                m_InterpreterList._Filter = new ConnectionListStatus(m_ContainerList);
                m_InterpreterList._Method = new ServerProduct(true);
                ServerProduct.VerifyAdapter();
                // Threaded path: starts @ref prefetch workers, then writes descriptors one at a
                // time as they arrive. It waits while the worker counter is non-zero and the queue
                // is empty, and stops once the counter is zero and the queue is empty, or on
                // cancellation.
                if (m_InterpreterList.@ref > 1)
                {
                    for (int threadIndex = 0; threadIndex < m_InterpreterList.@ref; threadIndex++)
                    {
                        new MethodContainerDescriptor(m_InterpreterList, true, tokenList, m_AdapterList);
                    }
                    while (!tokenList.IsCancellationRequested)
                    {
                        if (!m_InterpreterList.CancelProduct().ConnectMapping())
                        {
                            if (m_InterpreterList.InsertProduct().IsEmpty)
                            {
                                ConcurrentQueue<MethodContainerDescriptor> cancel = m_InterpreterList.InsertProduct();
                                lock (cancel)
                                {
                                    Monitor.Wait(m_InterpreterList.InsertProduct(), 50);
                                }
                                continue;
                            }
                        }
                        else if (m_InterpreterList.InsertProduct().IsEmpty)
                        {
                            break;
                        }
                        MethodContainerDescriptor item2;
                        m_InterpreterList.InsertProduct().TryDequeue(out item2);
                        // Pulsing the wait object wakes a thread waiting on it before its 50 ms
                        // timeout.
                        object obj = m_InterpreterList.PrepareProduct();
                        lock (obj)
                        {
                            Monitor.Pulse(m_InterpreterList.PrepareProduct());
                        }
                        // m_ServiceList names the file being written for ExcludeConfiguration and
                        // is cleared once the write ends.
                        m_ServiceList = Path.GetFileName(item2.CollectConfiguration());
                        item2.ComputeMapping();
                        m_ServiceList = null;
                    }
                }
                else
                {
                    // Single-threaded path: each file's descriptor is created and written in turn
                    // while paths remain.
                    while (!tokenList.IsCancellationRequested && m_InterpreterList._Filter.LoginMapping())
                    {
                        MethodContainerDescriptor methodContainerDescriptor = new MethodContainerDescriptor(m_InterpreterList, false, tokenList, m_AdapterList);
                        if (tokenList.IsCancellationRequested)
                        {
                            break;
                        }
                        m_ServiceList = Path.GetFileName(methodContainerDescriptor.CollectConfiguration());
                        methodContainerDescriptor.ComputeMapping();
                        m_ServiceList = null;
                    }
                }
                m_InterpreterList._Method.Dispose();
            }
        }

        /// <summary>
        /// Starts a batch over the given paths and reports a summary through finallyCallback.
        /// Cancellation and progress callbacks are registered on the progress target before the
        /// task starts.
        /// </summary>
        internal async void InterruptProduct(string[] item, RulesProduct token, bool istemp, Action<ValueTuple<string, bool>> finallyCallback)
        {
            ProcMerchant procMerchant = new ProcMerchant();
            procMerchant.m_ProductList = token;
            procMerchant.m_InterpreterList = this;
            procMerchant.m_ContainerList = item;
            procMerchant.m_AdapterList = istemp;

            procMerchant.tokenList = new CancellationTokenSource();

            procMerchant.m_ProductList.CloneContainer(procMerchant.SortConfiguration);
            procMerchant.m_ServiceList = null;

            procMerchant.m_ProductList.RateContainer(procMerchant.ExcludeConfiguration);

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // The token only keeps the task from starting once cancelled; a running batch checks
            // IsCancellationRequested itself.
            await Task.Run(new Action(procMerchant.RegisterConfiguration), procMerchant.tokenList.Token);

            procMerchant.m_ProductList.RestartContainer();
            ValueTuple<string, bool> statusBarText = default(ValueTuple<string, bool>);
            statusBarText.Item2 = false;
            // Several files give the formatted counts plus the log; a single file gives the
            // success text, or the unchanged text when m_Reg is set; a single file that neither
            // succeeded nor was unchanged gets the log alone with Item2 true.
            if (procMerchant.m_ContainerList.Length > 1)
            {
                statusBarText.Item1 = string.Format(Resources.RevertGlobal() + "\n" + Resources.VisitGlobal(), attribute, m_Queue, m_Reg, _Descriptor) + "\n" + MapProduct().ToString();
            }
            else if (attribute > 0)
            {
                statusBarText.Item1 = Resources.RevertGlobal() + "\n" + MapProduct().ToString();
            }
            else if (m_Reg > 0)
            {
                statusBarText.Item1 = Resources.MoveDecorator() + "\n" + MapProduct().ToString();
            }
            else
            {
                statusBarText.Item1 = MapProduct().ToString();
                statusBarText.Item2 = true;
            }
            GC.Collect();
            stopwatch.Stop();
            finallyCallback(statusBarText);
        }

        /// <summary>
        /// True only when the selection is non-empty and every entry writes to files only; an empty
        /// selection gives false.
        /// </summary>
        internal bool PushProduct()
        {
            if (UpdateProduct.Any())
            {
                return UpdateProduct.Values.All((ValueTuple<string, bool> v) => v.Item1 == "SaveToFile");
            }
            return false;
        }

        private Dictionary<string, ValueTuple<string, bool>> UpdateProduct
        {
            get
            {
                return listener;
            }
        }

        private ParserContainerConfig CancelProduct()
        {
            return stub;
        }

        private ConcurrentQueue<MethodContainerDescriptor> InsertProduct()
        {
            return proxy;
        }

        private ConcurrentDictionary<string, bool> ManageProduct()
        {
            return creator;
        }

        private object PrepareProduct()
        {
            return _Consumer;
        }

        private UtilsProductStruct CollectProduct()
        {
            return m_Exception;
        }

        private AnnotationListStatus MapProduct()
        {
            return printer;
        }

        private Dictionary<string, string> SetupProduct()
        {
            return _Proccesor;
        }

        /// <summary>
        /// Sets up the list: scaled column widths, the saved selection and the ten tag rows, with
        /// cover and lyrics ticked by default.
        /// </summary>
        private void FillService()
        {
            ConnectionMerchant connectionMerchant = new ConnectionMerchant();
            connectionMerchant.m_BaseMerchant = this;
            // A 1-pixel-wide image list sets the ListView row height to the scaled 40, leaving
            // room for the embedded controls.
            m_Annotation.ImageSize = new Size(1, RuleResolver.StartAlgo(40f, false));
            foreach (ColumnHeader header in rule.Columns)
            {
                header.Width = RuleResolver.StartAlgo(header.Width, false);
            }
            connectionMerchant.modelMerchant = null;
            try
            {
                // A missing or unreadable saved selection is logged and treated as none, so the
                // rows fall back to their defaults.
                connectionMerchant.modelMerchant = JsonConvert.DeserializeObject<Dictionary<string, ValueTuple<string, bool>>>(MusicTagWinApp.Properties.Settings.Default.AutoMatchTagsCondition);
            }
            catch (Exception ex)
            {
                Console.WriteLine("DeserializeObject autoMatchTagsCondition fail " + ex.Message);
            }
            connectionMerchant.classMerchant = connectionMerchant.NewConfiguration;
            Action<string, bool> addRow = connectionMerchant.InitConfiguration;
            addRow("cover", true);
            addRow("lyrics", true);
            addRow("title", false);
            addRow("artist", false);
            addRow("album", false);
            addRow("year", false);
            addRow("trackstr", false);
            addRow("discstr", false);
            addRow("genre", false);
            addRow("comment", false);
            // Runs the header rule once so the overwrite header starts in the state the restored
            // rows imply.
            connectionMerchant.classMerchant();
            // The overwrite column is narrower for the zh-CHS and zh-CHT UI languages.
            if (ComposerProductStruct.ListMerchant() == "zh-CHS" || ComposerProductStruct.ListMerchant() == "zh-CHT")
            {
                _Collection.Width = RuleResolver.StartAlgo(55f, false);
            }
            else
            {
                _Collection.Width = RuleResolver.StartAlgo(80f, false);
            }
        }

        /// <summary>
        /// Replaces the designer's texts with localized resource strings.
        /// </summary>
        private void ForgotService()
        {
            this.Text = Resources.FindBroadcaster();
            repository.Text = Resources.OK;
            indexer.Text = Resources.Cancel;
            m_Candidate.Text = Resources.Item;
            m_Base.Text = Resources.QueryRegistry();
            _Collection.Text = Resources.overwrite;
            m_Connection.Text = Resources.StopRegistry();
            @class.Text = Resources.DontDownloadLyricWithInstrumentInTitle;
        }

        /// <summary>
        /// Gives the list the height left after the other controls and margins, and centers the
        /// button row: a 475-wide panel with a 220-wide button panel gets a left margin of 127.
        /// </summary>
        private void PrintService()
        {
            rule.Width = _Record.Width;
            rule.Height = _Record.Height - m_Attr.Height - expression.Height - m_Connection.Height - m_Connection.Margin.Top - @class.Height - @class.Margin.Top;
            expression.Width = _Record.Width - expression.Margin.Left - expression.Margin.Right;
            int left = (m_Attr.Width - m_Status.Width) / 2;
            m_Status.Margin = new Padding(left, m_Status.Margin.Top, 0, m_Status.Margin.Bottom);
        }

        private void LogoutService(object spec, EventArgs caller)
        {
            PrintService();
        }

        /// <summary>
        /// Draws only the overwrite header, as a checkbox showing the header Tag followed by its
        /// text, offset past the scaled glyph width.
        /// </summary>
        private void ResolveService(object init, DrawListViewColumnHeaderEventArgs caller)
        {
            if (caller.ColumnIndex != _Collection.Index)
            {
                return;
            }
            caller.DrawDefault = false;
            caller.DrawBackground();
            bool flag = false;
            if (caller.Header.Tag is bool value)
            {
                flag = value;
            }
            CheckBoxRenderer.DrawCheckBox(caller.Graphics, new Point(caller.Bounds.Left + 4, caller.Bounds.Top + RuleResolver.StartAlgo(4f, false)), flag ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            caller.Graphics.DrawString(caller.Header.Text, caller.Font, new SolidBrush(caller.ForeColor), (float)(caller.Bounds.Left + RuleResolver.StartAlgo(16f, false) + 4), (float)(caller.Bounds.Top + 4));
        }

        /// <summary>
        /// Clicking the overwrite header flips its Tag and sets every row's overwrite checkbox to
        /// match, except that turning on leaves title and artist unchanged. Each change runs
        /// TestConfiguration, which updates the row Tags.
        /// </summary>
        private void RevertService(object last, ColumnClickEventArgs map)
        {
            if (map.Column != _Collection.Index)
            {
                return;
            }
            bool flag = !(rule.Columns[map.Column].Tag is bool value && value);
            rule.Columns[map.Column].Tag = flag;
            foreach (ListViewItem item2 in rule.Items)
            {
                // Rows without a string key or without an overwrite cell holding a CheckBox are
                // skipped.
                if (!(item2.Tag is string text) || !(item2.SubItems["overwrite"] is Getter getter) || !(getter.ComputeToken() is CheckBox checkBox))
                {
                    continue;
                }
                if (flag && (text == "title" || text == "artist"))
                {
                    continue;
                }
                checkBox.Checked = flag;
            }
            rule.Invalidate();
        }

        /// <summary>
        /// OK rebuilds the selection from the ticked rows; with none it shows a message and keeps
        /// the dialog open. Otherwise it stores thread count and keyword option, saves them and the
        /// selection as JSON to settings, and closes with OK.
        /// </summary>
        private void SelectProduct(object res, EventArgs ord)
        {
            UpdateProduct.Clear();
            PageSystemConsumer.InsertResolver(rule.Items.Cast<ListViewItem>().Where((ListViewItem lvi) => lvi.Checked), ReflectProduct);
            if (!UpdateProduct.Any())
            {
                RuleResolver.MapAlgo(Resources.CalcGlobal());
                return;
            }
            @ref = expression.Value;
            visitor = @class.Checked;
            MusicTagWinApp.Properties.Settings @default = MusicTagWinApp.Properties.Settings.Default;
            @default.AutoMatchTagsWebSearchThreadCount = expression.Value;
            @default.DontDownloadLyricWithInstrumentInTitle = @class.Checked;
            @default.AutoMatchTagsCondition = JsonConvert.SerializeObject(UpdateProduct);
            @default.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void DestroyProduct(object def, EventArgs map)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ReadProduct(object param, EventArgs b)
        {
            // The label shows its base text followed by the current thread count.
            m_Connection.Text = Resources.StopRegistry() + expression.Value;
        }

        /// <summary>
        /// Keeps the header Tag of column 0 true only while every row is ticked.
        /// </summary>
        private void PublishProduct(object reference, ItemCheckedEventArgs ivk)
        {
            if (!ivk.Item.Checked)
            {
                rule.Columns[0].Tag = false;
                rule.Invalidate(true);
            }
            else if (!rule.Items.Cast<ListViewItem>().Any((ListViewItem lvi) => !lvi.Checked))
            {
                rule.Columns[0].Tag = true;
                rule.Invalidate(true);
            }
        }

        /// <summary>
        /// Adds the row as key to (mode value, overwrite); FillService adds each key once, so Add
        /// does not meet a repeated key.
        /// </summary>
        private void ReflectProduct(ListViewItem item)
        {
            UpdateProduct.Add(item.Tag as string, new ValueTuple<string, bool>(item.SubItems["writemode"].Tag as string, (bool)item.SubItems["overwrite"].Tag));
        }

        /// <summary>
        /// Disposes designer components along with the form.
        /// </summary>
        protected override void Dispose(bool countlast)
        {
            if (countlast && _Instance != null)
            {
                _Instance.Dispose();
            }
            base.Dispose(countlast);
        }

        /// <summary>
        /// Creates and lays out the dialog controls and wires their events; sizes are given at 96
        /// DPI and scale with AutoScaleMode.Dpi.
        /// </summary>
        private void FlushProduct()
        {
            _Instance = new Container();
            _Record = new FlowLayoutPanel();
            rule = new IndexerListStatus();
            _Issuer = new ColumnHeader();
            m_Candidate = new ColumnHeader();
            m_Base = new ColumnHeader();
            _Collection = new ColumnHeader();
            m_Annotation = new ImageList(_Instance);
            m_Connection = new Label();
            expression = new TrackBar();
            @class = new CheckBox();
            m_Attr = new FlowLayoutPanel();
            m_Status = new FlowLayoutPanel();
            repository = new Button();
            indexer = new Button();
            _Record.SuspendLayout();
            ((ISupportInitialize)expression).BeginInit();
            m_Attr.SuspendLayout();
            m_Status.SuspendLayout();
            this.SuspendLayout();
            // flowLayoutPanel1
            _Record.Controls.Add(rule);
            _Record.Controls.Add(m_Connection);
            _Record.Controls.Add(expression);
            _Record.Controls.Add(@class);
            _Record.Controls.Add(m_Attr);
            _Record.Dock = DockStyle.Fill;
            _Record.FlowDirection = FlowDirection.TopDown;
            _Record.Location = new Point(0, 0);
            _Record.Name = "flowLayoutPanel1";
            _Record.Size = new Size(484, 581);
            _Record.TabIndex = 1;
            _Record.WrapContents = false;
            _Record.SizeChanged += LogoutService;
            // listView1
            rule.CheckBoxes = true;
            rule.Columns.AddRange(new ColumnHeader[] { _Issuer, m_Candidate, m_Base, _Collection });
            rule.IncludeToken(4);
            rule.GridLines = true;
            rule.HideSelection = false;
            rule.Location = new Point(0, 0);
            rule.Margin = new Padding(0);
            rule.MultiSelect = false;
            rule.Name = "listView1";
            rule.OwnerDraw = true;
            rule.Size = new Size(475, 390);
            rule.SmallImageList = m_Annotation;
            rule.TabIndex = 0;
            rule.UseCompatibleStateImageBehavior = false;
            rule.View = View.Details;
            rule.ColumnClick += RevertService;
            rule.DrawColumnHeader += ResolveService;
            rule.ItemChecked += PublishProduct;
            _Issuer.Text = "";
            _Issuer.Width = 25;
            m_Candidate.Text = "Item";
            m_Candidate.Width = 100;
            m_Base.Text = "Write Mode";
            m_Base.Width = 120;
            _Collection.Text = "Overwrite";
            _Collection.TextAlign = HorizontalAlignment.Center;
            _Collection.Width = 80;
            m_Annotation.ColorDepth = ColorDepth.Depth8Bit;
            m_Annotation.ImageSize = new Size(1, 40);
            m_Annotation.TransparentColor = Color.Transparent;
            // lblWebSearchThreadCount
            m_Connection.AutoSize = true;
            m_Connection.Location = new Point(10, 400);
            m_Connection.Margin = new Padding(10, 10, 0, 0);
            m_Connection.Name = "lblWebSearchThreadCount";
            m_Connection.Size = new Size(148, 14);
            m_Connection.TabIndex = 9;
            m_Connection.Text = "Web search thread count";
            // tbWebSearchThreadCount
            expression.LargeChange = 1;
            expression.Location = new Point(10, 414);
            expression.Margin = new Padding(10, 0, 10, 0);
            expression.Maximum = 12;
            expression.Minimum = 1;
            expression.Name = "tbWebSearchThreadCount";
            expression.Size = new Size(455, 45);
            expression.TabIndex = 8;
            expression.TickStyle = TickStyle.TopLeft;
            expression.Value = 4;
            expression.ValueChanged += ReadProduct;
            // cbDontDownloadLyricWithInstrumentInTitle
            @class.Dock = DockStyle.Top;
            @class.Location = new Point(10, 459);
            @class.Margin = new Padding(10, 0, 0, 0);
            @class.Name = "cbDontDownloadLyricWithInstrumentInTitle";
            @class.Size = new Size(465, 40);
            @class.TabIndex = 10;
            @class.Text = "Don't download lyrics with keywords such as \"instrumental\", \"off vocal\", \"伴奏\", \"纯音乐\" in the title";
            @class.UseVisualStyleBackColor = true;
            // flowLayoutPanel2
            m_Attr.Controls.Add(m_Status);
            m_Attr.Dock = DockStyle.Fill;
            m_Attr.Location = new Point(0, 499);
            m_Attr.Margin = new Padding(0);
            m_Attr.Name = "flowLayoutPanel2";
            m_Attr.Size = new Size(475, 60);
            m_Attr.TabIndex = 7;
            m_Attr.WrapContents = false;
            // flowLayoutPanel3
            m_Status.Controls.Add(repository);
            m_Status.Controls.Add(indexer);
            m_Status.Location = new Point(0, 12);
            m_Status.Margin = new Padding(0, 12, 0, 0);
            m_Status.Name = "flowLayoutPanel3";
            m_Status.Size = new Size(220, 35);
            m_Status.TabIndex = 6;
            // btnOK
            repository.Location = new Point(0, 0);
            repository.Margin = new Padding(0);
            repository.Name = "btnOK";
            repository.Size = new Size(100, 35);
            repository.TabIndex = 1;
            repository.Text = "OK";
            repository.UseVisualStyleBackColor = true;
            repository.Click += SelectProduct;
            // btnCancel
            indexer.Location = new Point(120, 0);
            indexer.Margin = new Padding(20, 0, 0, 0);
            indexer.Name = "btnCancel";
            indexer.Size = new Size(100, 35);
            indexer.TabIndex = 2;
            indexer.Text = "Cancel";
            indexer.UseVisualStyleBackColor = true;
            indexer.Click += DestroyProduct;
            // FormAutoMatchTags
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(484, 581);
            this.Controls.Add(_Record);
            this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.MinimumSize = new Size(300, 300);
            this.Name = "FormAutoMatchTags";
            this.ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto match tags";
            _Record.ResumeLayout(false);
            _Record.PerformLayout();
            ((ISupportInitialize)expression).EndInit();
            m_Attr.ResumeLayout(false);
            m_Status.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
