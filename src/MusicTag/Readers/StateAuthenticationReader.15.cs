using MusicTag;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Installers;
using MusicTagWinApp.Presenters;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Tokenizers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Text;
using MusicTagWinApp.Identifiers;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        /// <summary>
        /// Bundles the arguments and fresh counters into one CallbackRules context, hooks its
        /// callbacks to the progress window, runs ctx.CalcWriter on the thread pool, then picks a
        /// summary from the counters it leaves behind. The await resumes on the form's context, so
        /// the window update and CollectRequest happen after the worker has returned.
        /// </summary>
        private async void PostWriter(MapItemComp frmProgress, RegistryPool[] itemInfos, Dictionary<string, object> valueMap, bool canCancelFileReadonly = false, bool needUpdatePictureResolution = false)
        {
            CallbackRules ctx = new CallbackRules
            {
                // args
                m_ContextRules = frmProgress,
                registryRules = itemInfos,
                m_CodeRules = valueMap,
                m_MessageRules = this,
                _MerchantRules = canCancelFileReadonly,
                readerRules = needUpdatePictureResolution,

                // internal
                _IdentifierRules = new CancellationTokenSource()
            };
            // The window receives ctx.PostWriter before any work is queued, so it is already wired
            // when the worker starts.
            ctx.m_ContextRules.StartGetter(ctx.PostWriter);

            // Counters and the current item are set before ctx.PushWriter is registered as the
            // progress callback, so the first report reads zeros and no item.
            ctx.templateRules = 0;
            ctx.methodRules = 0;
            ctx.prototypeRules = 0;
            ctx._RepositoryRules = 0;
            ctx._ProcessRules = null;
            ctx.m_ContextRules.RateGetter(ctx.PushWriter);

            Stopwatch sw = new Stopwatch();
            ctx._BroadcasterRules = new PrinterGetterID();

            // Task.Run only checks the token before the delegate starts: if it is already
            // cancelled, the task never runs and the await throws OperationCanceledException; once
            // CalcWriter is running, stopping depends on what it checks itself.
            sw.Start();
            // 开始处理数据
            await Task.Run(ctx.CalcWriter, ctx._IdentifierRules.Token);

            ctx.m_ContextRules.UpdateGetter();

            string msg;
            bool failed = false;
            // More than one item always gives the batch text, with the four counters filling
            // placeholders {0} to {3} in that order. For a single item, templateRules > 0 wins
            // over prototypeRules > 0; for example templateRules = 0 and prototypeRules = 1 gives
            // the warning text.
            if (ctx.registryRules.Length > 1)
            {
                // 批量
                msg = string.Format(Resources.PopInterceptor() + "\n" + Resources.EnableInterceptor(),
                    ctx.templateRules, ctx.methodRules, ctx.prototypeRules, ctx._RepositoryRules) + "\n" + ctx._BroadcasterRules.ToString();
            }
            else if (ctx.templateRules > 0)
            {
                // 成功
                msg = Resources.PopInterceptor() + "\n" + ctx._BroadcasterRules.ToString();
            }
            else if (ctx.prototypeRules > 0)
            {
                // 警告
                msg = Resources.SetupState() + "\n" + ctx._BroadcasterRules.ToString();
            }
            else
            {
                // Reached only for a single item where neither counter rose, so the message is
                // just the collected details and the result is flagged as failed.
                msg = ctx._BroadcasterRules.ToString();
                failed = true;
            }

            GC.Collect();
            sw.Stop();

            // The message and failure flag travel together as one named tuple.
            CollectRequest(false, true, true, (ResourceAlgo: msg, FieldAlgo: failed));
        }

        /// <summary>
        /// Shared state for the tag-saving run: the UI thread fills it in and registers its
        /// callbacks, SetupWriter advances the index and counters on a worker thread, and
        /// CreateWriter reads the same fields to report progress. _CollectionRules counts saved
        /// files and _QueueRules counts failed or skipped ones, while m_HelperRules gathers
        /// per-file messages for the final summary.
        /// </summary>
        private sealed class FactoryGetterID
        {
            // 状态缓存
            public CancellationTokenSource systemRules;
            public int m_InvocationRules;
            public List<SchemaPrinterConsumer> m_PolicyRules;
            public MapItemComp m_ModelRules;
            public FileInfo _MappingRules;
            public int _CollectionRules;
            public int _QueueRules;
            public int watcherRules;
            public PrinterGetterID m_HelperRules;

            public FactoryGetterID()
            {
                ReadServer(this);
            }

            /// <summary>
            /// The early return means a repeated cancel from the window calls Cancel on the source
            /// only once.
            /// </summary>
            internal void PublishWriter()
            {
                if (systemRules.IsCancellationRequested)
                {
                    return;
                }

                // 请求取消
                systemRules.Cancel();
            }

            /// <summary>
            /// Reports only while the index is inside the list, so nothing is reported once the
            /// loop has run past the end. The label is the resource text followed by the current
            /// file name, or just the text before any file is set.
            /// </summary>
            internal void CreateWriter()
            {
                if (m_InvocationRules < m_PolicyRules.Count)
                {
                    m_ModelRules.RunGetter($"{RemoveServer()}{_MappingRules?.Name}", m_InvocationRules, m_PolicyRules.Count, _CollectionRules, _QueueRules, watcherRules, m_PolicyRules.Count);
                }
            }

            /// <summary>
            /// Saves every queued tag set back to its file, one file per pass, starting from the
            /// current index. A file is counted as saved only when it loads, passes validation, has
            /// no flagged album picture and SortAlgo reports success; every other outcome goes
            /// through writeInfo and adds to _QueueRules.
            /// </summary>
            internal void SetupWriter()
            {
                if (DestroyServer())
                {
                    // A single instance is created for the whole run, so history tags from every
                    // file go into the same object.
                    CandidatePrinter tagOutputter = new CandidatePrinter(true);
                    // The bound is re-read on each pass. The index is the shared field, so the
                    // progress callback sees the file currently being handled.
                    for (; m_InvocationRules < FlushServer(m_PolicyRules); m_InvocationRules++)
                    {
                        // Links the path to this context, so the message callback can reach
                        // m_HelperRules and the current FileInfo.
                        MapperRules argInfo = new MapperRules();
                        argInfo.consumerRules = this;
                        // 任务中断
                        if (SetServer(systemRules))
                        {
                            break;
                        }

                        // 取得歌曲
                        SchemaPrinterConsumer config = m_PolicyRules[m_InvocationRules];
                        argInfo._TaskRules = EnableServer(config, "filepath") as string;
                        _MappingRules = new FileInfo(argInfo._TaskRules);
                        // The timestamp is read before anything is written, so it can be put back
                        // afterwards.
                        DateTime lastWriteTime = _MappingRules.LastWriteTime;

                        // Set only once the file has loaded; it guards the timestamp restore
                        // below.
                        bool proposal = false;
                        PoolItemDic procInfo = new PoolItemDic();
                        procInfo.m_ProcRules = argInfo;
                        procInfo.statusRules = new SchemaPrinterConsumer(procInfo.m_ProcRules._TaskRules);

                        try
                        {
                            // Bound to this file's procInfo, so every message carries this file's
                            // path.
                            Action<string> writeInfo = procInfo.WriteWriter;
                            if (procInfo.statusRules.FillRules())
                            {
                                proposal = true;
                                procInfo.statusRules.RateRules();
                                procInfo.statusRules.ForgotRules();

                                CandidatePrinter.ConnectTokenizer(config, procInfo.statusRules);

                                // Only a non-null string counts as a rejection. For example, a
                                // reason "x" logs "<resource text>:x" and adds one to _QueueRules.
                                if (SetupServer(config) is string reason)
                                {
                                    writeInfo($"{Resources.CallInterceptor()}:{reason}");
                                    _QueueRules++;
                                    // The finally block still disposes the file, but the timestamp
                                    // restore after the try is skipped on this path.
                                    continue;
                                }

                                if (config.ExcludeAlgo("allpicturedata", out object pictureData))
                                {
                                    List<SchemaPrinterConsumer.RequestGetterID> albumPics = pictureData as List<SchemaPrinterConsumer.RequestGetterID>;
                                    // 查找匹配的专辑图像
                                    CalculateRequest(albumPics, true);
                                    // If any picture is still flagged after CalculateRequest, the
                                    // file is counted as failed and nothing is written for it.
                                    if (albumPics.Exists(c => c._ServerAlgo))
                                    {
                                        // 取消歌曲专辑
                                        writeInfo(Resources.CancelBridge());
                                        _QueueRules++;
                                        continue;
                                    }

                                    // 更新专辑图像
                                    FillServer(procInfo.statusRules, "allpicturedata", albumPics);
                                }

                                // A false result goes to writeInfo(null), whose message falls back
                                // to the file's last error or a resource text.
                                if (procInfo.statusRules.SortAlgo())
                                {
                                    // 保存歌词
                                    if (((Settings)ExcludeServer()).SaveLrcWhileSaveTags)
                                    {
                                        // Lyrics are written only when the value is a string that
                                        // is not null, empty or whitespace.
                                        if (procInfo.statusRules["lyrics"] is string lyricContent
                                            && !InitServer(lyricContent))
                                        {
                                            // 保存歌词
                                            try
                                            {
                                                // Encoding.GetEncoding throws for an unknown or null
                                                // name. That error, and any I/O error, is caught
                                                // below, so a lyrics failure is logged but the tag
                                                // save still counts as a success.
                                                string saveLrcFileDefaultEncoding = Settings.Default.SaveLrcFileDefaultEncoding;
                                                File.WriteAllText(ValueItemComp.CustomizeAuthentication(procInfo.m_ProcRules._TaskRules, procInfo.statusRules), lyricContent, (Encoding)ConnectServer(saveLrcFileDefaultEncoding));
                                            }
                                            catch (Exception ex)
                                            {
                                                writeInfo($"{SearchServer()}, {ex.Message}");
                                            }
                                        }
                                    }

                                    // 历史解析
                                    if (config["tags_history_serial"] is string historyTags)
                                    {
                                        // Only history tags stored as a string are passed on to
                                        // the shared tagOutputter.
                                        CandidatePrinter.InsertTokenizer(historyTags, tagOutputter);
                                    }

                                    // 标签保存成功
                                    _CollectionRules++;
                                }
                                else
                                {
                                    writeInfo(null);
                                    _QueueRules++;
                                }
                            }
                            else
                            {
                                // The file did not load, so proposal stays false and its timestamp
                                // is never touched.
                                writeInfo(null);
                                _QueueRules++;
                            }
                        }
                        finally
                        {
                            // Runs on every path, including continue and exceptions, so each file
                            // is released before the next pass.
                            procInfo.statusRules?.Dispose();
                        }

                        // Applies only to files that loaded and reached the end of the pass: a
                        // saved file or one whose save failed, but not a rejected or
                        // picture-cancelled one.
                        if (proposal && Settings.Default.SaveTagsKeepUpdateTime)
                        {
                            // 保存没有被修改
                            _MappingRules.LastWriteTime = lastWriteTime;
                        }
                    }
                    // Runs after the loop ends normally or through a cancel break.
                    tagOutputter.Dispose();
                }
            }

            /// <summary>
            /// Returns true, so the body of SetupWriter is entered on every call.
            /// </summary>
            internal static bool DestroyServer()
            {
                return true;
            }

            internal static bool LoginServer()
            {
                return false;
            }

            internal static object RemoveServer()
            {
                return Resources.FlushState();
            }

            /// <summary>
            /// The object parameters of these helpers are cast directly, so an argument of another
            /// type throws InvalidCastException.
            /// </summary>
            internal static bool SetServer(object a)
            {
                return ((CancellationTokenSource)a).IsCancellationRequested;
            }

            internal static object EnableServer(object a, object b)
            {
                return ((SchemaPrinterConsumer)a)[(string)b];
            }

            /// <summary>
            /// The result is either null, meaning the values are accepted, or a reason string
            /// consumed by the pattern check in SetupWriter.
            /// </summary>
            internal static object SetupServer(object a)
            {
                return CandidatePrinter.CalculateTokenizer((SchemaPrinterConsumer)a);
            }

            internal static void FillServer(object a, object b, object c)
            {
                ((SchemaPrinterConsumer)a)[(string)b] = c;
            }

            internal static object ExcludeServer()
            {
                return Settings.Default;
            }

            /// <summary>
            /// True for null, empty or whitespace-only text, which is how blank lyrics are skipped.
            /// </summary>
            internal static bool InitServer(object a)
            {
                return string.IsNullOrWhiteSpace((string)a);
            }

            internal static object ConnectServer(object a)
            {
                return Encoding.GetEncoding((string)a);
            }

            internal static object SearchServer()
            {
                return Resources.InterruptState();
            }

            /// <summary>
            /// Re-evaluated on each pass of the save loop, so the loop follows the list's current
            /// size.
            /// </summary>
            internal static int FlushServer(object a)
            {
                return ((List<SchemaPrinterConsumer>)a).Count;
            }
        }

        /// <summary>
        /// Carries one file's path along with its owning run context.
        /// </summary>
        private sealed class MapperRules
        {
            public string _TaskRules;
            public FactoryGetterID consumerRules;
        }

        /// <summary>
        /// Pairs a loaded file with its path record for the duration of one pass.
        /// </summary>
        private sealed class PoolItemDic
        {
            public SchemaPrinterConsumer statusRules;
            public MapperRules m_ProcRules;

            /// <summary>
            /// Builds one message with this priority: the file's own last error if it is not blank,
            /// then the given item, then a resource fallback. For example, a blank last error and a
            /// null item give the fallback text. The message is logged as "path: message", then the
            /// file name and the message are added to the collector as two separate entries.
            /// </summary>
            internal void WriteWriter(string item)
            {
                string lastError = statusRules.InvokeAlgo();
                string message = string.IsNullOrWhiteSpace(lastError) ? item ?? Resources.RevertInterceptor() : lastError;
                // 保存失败
                ValueItemComp.ReflectAuthentication(m_ProcRules._TaskRules + ": " + message);

                m_ProcRules.consumerRules.m_HelperRules.InstantiateDecorator(m_ProcRules.consumerRules._MappingRules.Name);
                m_ProcRules.consumerRules.m_HelperRules.InstantiateDecorator(message);
            }

            internal static bool PostServer()
            {
                return true;
            }

            internal static bool PatchServer()
            {
                return false;
            }
        }

        /// <summary>
        /// Matches a list-view row to a config by comparing the row's Tag with the config's file
        /// path.
        /// </summary>
        private sealed class ValAlgo
        {
            public ListViewItem decoratorAlgo;

            internal ValAlgo()
            {
                VisitServer(this);
            }

            /// <summary>
            /// Uses static Equals, so a null path and a null Tag count as a match instead of
            /// throwing; the method is used as the Find predicate below.
            /// </summary>
            internal bool ReadWriter(SchemaPrinterConsumer config)
            {
                return Equals(config["filepath"], decoratorAlgo.Tag);
            }

            internal static bool PushServer()
            {
                return true;
            }

            internal static bool TestServer()
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the save run: it takes the queued tag sets from StartTokenizer, runs SetupWriter
        /// on the thread pool and then collects the list rows whose Tag matches a queued path. It
        /// builds the summary from the counters, clears the queue with ConcatTokenizer and passes
        /// the matched rows and the result to NewRequest.
        /// </summary>
        private async void WriteWriter(MapItemComp frmProgress)
        {
            FactoryGetterID ctx = new FactoryGetterID();

            ctx.m_ModelRules = frmProgress;
            ctx.systemRules = new CancellationTokenSource();
            // Cancel is wired before the worker starts, so the window can stop the loop at any
            // point.
            ctx.m_ModelRules.StartGetter(ctx.PublishWriter);

            // 转换格式开始
            ctx.m_PolicyRules = CandidatePrinter.StartTokenizer();

            ctx._CollectionRules = 0;
            ctx._QueueRules = 0;
            ctx.watcherRules = 0;
            // SetupWriter begins at this index, so it must be zero for the whole list to be
            // processed.
            ctx.m_InvocationRules = 0;
            ctx._MappingRules = null;

            ctx.m_ModelRules.RateGetter(ctx.CreateWriter);
            Stopwatch sw = new Stopwatch();
            ctx.m_HelperRules = new PrinterGetterID();

            sw.Start(); // 计时开始
            await Task.Run(ctx.SetupWriter, ctx.systemRules.Token);

            List<RegistryPool> items = new List<RegistryPool>();
            // The shared index is reused to walk the rows. After this loop it equals
            // StartInitializer.Count, and that is the last argument of the batch format below.
            for (ctx.m_InvocationRules = 0; ctx.m_InvocationRules < StartInitializer.Count; ctx.m_InvocationRules++)
            {
                ValAlgo memory = new ValAlgo();
                // 查找源歌曲
                memory.decoratorAlgo = StartInitializer[ctx.m_InvocationRules].Item1;
                // Keeps only rows whose path matches a queued config. For example, if rows 1 and 3
                // match out of five, items holds indexes 1 and 3 with their paths.
                if (ctx.m_PolicyRules.Find(memory.ReadWriter) != null)
                {
                    items.Add(new RegistryPool { templatePool = ctx.m_InvocationRules, methodPool = memory.decoratorAlgo.Tag as string });
                }
            }

            ctx.m_ModelRules.UpdateGetter();

            string msg;
            bool failed = false;
            // The batch text depends on the queue size, not on how many rows matched.
            if (ctx.m_PolicyRules.Count > 1)
            {
                msg = string.Format(Resources.MoveState() + "\n" + Resources.EnableInterceptor(), ctx._CollectionRules, ctx._QueueRules, ctx.watcherRules, ctx.m_InvocationRules)
                    + "\n" + ctx.m_HelperRules.ToString();
            }
            else if (ctx._CollectionRules > 0)
            {
                msg = Resources.MoveState() + "\n" + ctx.m_HelperRules.ToString();
            }
            else if (ctx.watcherRules > 0)
            {
                msg = Resources.SetupState() + "\n" + ctx.m_HelperRules.ToString();
            }
            else
            {
                // A single file that was neither saved nor warned about is reported as a failure.
                msg = ctx.m_HelperRules.ToString();
                failed = true;
            }

            // 清除映射表
            CandidatePrinter.ConcatTokenizer();

            sw.Stop(); // 计时

            NewRequest(items.ToArray(), false, true, true, (ResourceAlgo: msg, FieldAlgo: failed), true);
        }

        private sealed partial class GlobalPrinterConsumer
        {
            // 状态缓存
            public CancellationTokenSource printerAlgo;
            /// <summary>
            /// Same progress layout as FactoryGetterID, except that the queue is a list of string,
            /// string and bool triples and the run keeps a reference back to the reader form.
            /// </summary>
            public int _DefinitionAlgo;
            public List<ValueTuple<string, string, bool>> m_GetterAlgo;
            public MapItemComp tokenizerAlgo;
            public FileInfo factoryAlgo;
            public int m_ItemAlgo;
            public int m_RequestAlgo;
            public int initializerAlgo;
            public PrinterGetterID m_PoolAlgo;
            public StateAuthenticationReader rulesAlgo;

            /// <summary>
            /// Cancels only if no cancel is already pending, so repeated requests have no further
            /// effect.
            /// </summary>
            internal void PrepareWriter()
            {
                if (printerAlgo.IsCancellationRequested)
                {
                    return;
                }

                // 请求取消
                printerAlgo.Cancel();
            }

            /// <summary>
            /// Reports only while the index is within the triple list, labelling each step with the
            /// resource text and the current file name when a file is set.
            /// </summary>
            internal void MoveWriter()
            {
                if (_DefinitionAlgo < m_GetterAlgo.Count)
                {
                    tokenizerAlgo.RunGetter($"{Resources.ManageInterceptor()}{factoryAlgo?.Name}", _DefinitionAlgo, m_GetterAlgo.Count, m_ItemAlgo, m_RequestAlgo, initializerAlgo, m_GetterAlgo.Count);
                }
            }
        }
    }
}
