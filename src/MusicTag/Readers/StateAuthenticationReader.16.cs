/*
 * Renames audio files on a background task and saves edited tags file by file, reporting progress
 * and per-file messages through a progress form. RateWriter connects a GlobalPrinterConsumer to
 * that form and runs its SetWriter rename loop through Task.Run. It then maps each list view row's
 * Tag path to its new path and passes the changed rows to NewRequest with a summary text.
 * ProducerAlgo holds the cancellation source, counters and message collector for the tag-saving
 * loop in CompareWriter, and AnnotationAlgo and ItemGetterID route that loop's per-file log calls
 * back to this shared state. ValDecoratorStatus does the same for the rename loop, and
 * ParamProducerExpression is the predicate that pairs list rows with rename entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;

namespace MusicTag.Readers
{
    partial class StateAuthenticationReader : Form
    {
        /// <summary>
        /// Each m_GetterAlgo entry is a (new path, old path, failed flag) tuple. The counters are
        /// zeroed before SetWriter runs because it starts from _DefinitionAlgo and increments the
        /// others in place.
        /// </summary>
        private async void RateWriter(MapItemComp frmProgress)
        {
            GlobalPrinterConsumer info = new GlobalPrinterConsumer()
            {
                tokenizerAlgo = frmProgress,
                rulesAlgo = this,
                printerAlgo = new CancellationTokenSource()
            };

            info.tokenizerAlgo.StartGetter(new MapItemComp.AttrDefinitionAttribute(info.PrepareWriter));
            info.m_GetterAlgo = CandidatePrinter.RateTokenizer;
            info.m_ItemAlgo = 0;
            info.m_RequestAlgo = 0;
            info.initializerAlgo = 0;
            info._DefinitionAlgo = 0;
            info.factoryAlgo = null;

            var onLogInfo = new MapItemComp.AttrDefinitionAttribute(info.MoveWriter);

            info.tokenizerAlgo.RateGetter(onLogInfo);
            var watch = new Stopwatch();
            info.m_PoolAlgo = new PrinterGetterID();
            watch.Start();
            // SetWriter runs on a thread-pool thread. Everything below reads the counters and
            // failed flags it wrote, so it must stay after this await. The same token is polled
            // once per entry, so a cancel stops the loop between files, not during a move.
            await Task.Run(new Action(info.SetWriter), info.printerAlgo.Token);

            List<RegistryPool> result = new List<RegistryPool>();
            // _DefinitionAlgo is reused as the row index over StartInitializer. After this loop it
            // holds StartInitializer.Count, which is the fourth value given to the summary format
            // below.
            info._DefinitionAlgo = 0;
            while (info._DefinitionAlgo < StartInitializer.Count)
            {
                var ruleInfo = new ParamProducerExpression();
                ruleInfo.expressionAlgo = StartInitializer[info._DefinitionAlgo].Item1;
                (string outFile, _, bool hasOriginalFile) = info.m_GetterAlgo.Find(ruleInfo.OrderWriter);
                if (!string.IsNullOrWhiteSpace(outFile))
                {
                    // A flagged (failed) entry leaves the row on its old path; otherwise the Tag
                    // switches to the new path. Either way the row index and current Tag are
                    // reported: row 3 renamed from a.mp3 to b.mp3 yields templatePool 3 and
                    // methodPool b.mp3.
                    if (!hasOriginalFile)
                    {
                        ruleInfo.expressionAlgo.Tag = outFile;
                    }
                    result.Add(new RegistryPool
                    {
                        templatePool = info._DefinitionAlgo,
                        methodPool = ruleInfo.expressionAlgo.Tag as string
                    });
                }
                info._DefinitionAlgo++;
            }

            info.tokenizerAlgo.UpdateGetter();
            (string, bool) notify = (null, false);
            // With more than one entry the summary shows every count. With one entry it is a
            // single status line plus the collected messages. Only when there is at most one entry
            // and neither counter is positive is the bare message list used, with the second flag
            // set to true.
            if (info.m_GetterAlgo.Count > 1)
            {
                notify.Item1 = string.Format(Resources.MoveState() + "\n" + Resources.EnableInterceptor(),
                    info.m_ItemAlgo, info.m_RequestAlgo, info.initializerAlgo, info._DefinitionAlgo) + "\n" + info.m_PoolAlgo;
            }
            else if (info.m_ItemAlgo > 0)
                notify.Item1 = Resources.MoveState() + "\n" + info.m_PoolAlgo;
            else if (info.initializerAlgo > 0)
                notify.Item1 = Resources.SetupState() + "\n" + info.m_PoolAlgo;
            else
            {
                notify.Item1 = info.m_PoolAlgo.ToString();
                notify.Item2 = true;
            }
            CandidatePrinter.ConcatTokenizer();
            watch.Stop();
            NewRequest(result.ToArray(), false, true, true, notify, true);
        }

        /// <summary>
        /// Shared state for one tag-saving pass. configAlgo is the next index into bridgeAlgo,
        /// m_InterceptorAlgo counts saved files, stateAlgo counts files that failed to load or
        /// validate, and m_FieldAlgo collects per-file messages.
        /// </summary>
        sealed class ProducerAlgo
        {
            public CancellationTokenSource m_ObjectAlgo;
            public MapItemComp _MockAlgo;
            public FileInfo _TagAlgo;
            public int configAlgo;
            public RegistryPool[] bridgeAlgo;
            public int m_InterceptorAlgo;
            public int stateAlgo;
            public bool _StubAlgo;
            public PrinterGetterID m_FieldAlgo;

            #region 辅助方法
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void RestartWriter()
            {
                // CompareWriter checks this at the top of each iteration, so the file in progress
                // still finishes.
                if (!m_ObjectAlgo.IsCancellationRequested)
                {
                    m_ObjectAlgo.Cancel();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void StopWriter()
            {
                // Reports the current index, the total, and the saved and failed counts. _TagAlgo
                // is null until the first file is opened, hence the null-conditional.
                _MockAlgo.ConnectGetter(Resources.InitBridge() + _TagAlgo?.Name, configAlgo, bridgeAlgo.Length, m_InterceptorAlgo, stateAlgo, bridgeAlgo.Length);
            }

            /// <summary>
            /// Starts at configAlgo, so a second call resumes where the first stopped. Each file is
            /// loaded, adjusted, validated and written, and a failure is logged against that file
            /// instead of ending the batch.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CompareWriter()
            {
                var dList = new CandidatePrinter(true);
                CandidatePrinter.ConcatTokenizer();
                while (configAlgo < bridgeAlgo.Length)
                {
                    var annotation = new AnnotationAlgo
                    {
                        m_WriterAlgo = this
                    };
                    // Breaking here happens before configAlgo advances, so it still points at the
                    // first unprocessed file.
                    if (m_ObjectAlgo.IsCancellationRequested) { break; }

                    annotation.m_EventAlgo = Path.GetFullPath(bridgeAlgo[configAlgo].methodPool);
                    _TagAlgo = new FileInfo(annotation.m_EventAlgo);
                    ValueItemComp.CollectAuthentication(_TagAlgo, _StubAlgo);
                    // Captured before opening so it can be restored after writing when
                    // SaveTagsKeepUpdateTime is set.
                    var lastWriteTime = _TagAlgo.LastWriteTime;
                    bool hasSave = false;

                    var itemGetter = new ItemGetterID
                    {
                        comparatorAlgo = annotation
                    };
                    itemGetter._ParserAlgo = new SchemaPrinterConsumer(itemGetter.comparatorAlgo.m_EventAlgo);
                    try
                    {
                        var log = new Action<string>(itemGetter.ReflectWriter);
                        // A file that cannot be loaded is logged with the default message and
                        // counted as failed. hasSave stays false, so its timestamp is left alone.
                        if (!itemGetter._ParserAlgo.FillRules())
                        {
                            log(null);
                            stateAlgo++;
                        }
                        else
                        {
                            // hasSave is set before validation, so the timestamp is restored even
                            // when ListAlgo rejects the file.
                            hasSave = true;
                            itemGetter._ParserAlgo.RateRules();
                            itemGetter._ParserAlgo.ForgotRules();
                            itemGetter._ParserAlgo.PopRules();
                            var schema = CandidatePrinter.NewTokenizer(itemGetter._ParserAlgo, true);
                            if (!itemGetter._ParserAlgo.ListAlgo())
                            {
                                log(null);
                                stateAlgo++;
                            }
                            else
                            {
                                (string first, string second) = CandidatePrinter.RunTokenizer(itemGetter.comparatorAlgo.m_EventAlgo, schema, null, dList);
                                // Both returned messages are optional. The file still counts as
                                // saved after they are logged.
                                if (first != null)
                                {
                                    log(first);
                                }
                                var errMsg = CandidatePrinter.DefineTokenizer(schema, second, dList);
                                if (errMsg != null)
                                {
                                    log(errMsg);
                                }
                                m_InterceptorAlgo++;
                            }
                        }
                    }
                    finally
                    {
                        // Disposing in finally closes the file when a step throws. Such an
                        // exception leaves the loop with configAlgo still at that file.
                        itemGetter._ParserAlgo?.Dispose();
                    }
                    if (hasSave && Settings.Default.SaveTagsKeepUpdateTime)
                    {
                        _TagAlgo.LastWriteTime = lastWriteTime;
                    }

                    configAlgo++;
                }
                dList.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// Pairs the current file's full path with its owning ProducerAlgo, so the log delegate can
        /// reach the shared collector and current FileInfo.
        /// </summary>
        sealed class AnnotationAlgo
        {
            public string m_EventAlgo;
            public ProducerAlgo m_WriterAlgo;
        }

        sealed class ItemGetterID
        {
            public SchemaPrinterConsumer _ParserAlgo;
            public AnnotationAlgo comparatorAlgo;

            #region 辅助方法
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ReflectWriter(string spec)
            {
                string text = spec ?? Resources.RevertInterceptor();
                string message = string.IsNullOrWhiteSpace(_ParserAlgo.InvokeAlgo()) ? text : _ParserAlgo.InvokeAlgo();
                ValueItemComp.InterruptAuthentication(comparatorAlgo.m_EventAlgo + ": " + message);
                comparatorAlgo.m_WriterAlgo.m_FieldAlgo.InstantiateDecorator(comparatorAlgo.m_WriterAlgo._TagAlgo.Name);
                comparatorAlgo.m_WriterAlgo.m_FieldAlgo.InstantiateDecorator(message);
            }

            #endregion
        }

        /// <summary>
        /// Per-entry context for the rename loop: the old path plus the consumer whose collector
        /// and current FileInfo are used when logging.
        /// </summary>
        sealed class ValDecoratorStatus
        {
            public string algoAlgo;

            public GlobalPrinterConsumer _AuthenticationAlgo;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ValDecoratorStatus()
            {
                // SetWriter creates one instance per entry, so RegisterServer runs once per entry.
                RegisterServer(this);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ViewWriter(string init)
            {
                ValueItemComp.ReflectAuthentication(algoAlgo + ": " + init);
                // factoryAlgo is the FileInfo set for the entry being processed, so logging within
                // the same iteration names that entry.
                _AuthenticationAlgo.m_PoolAlgo.InstantiateDecorator(_AuthenticationAlgo.factoryAlgo.Name);
                _AuthenticationAlgo.m_PoolAlgo.InstantiateDecorator(init);
            }
        }

        sealed class ParamProducerExpression
        {
            public ListViewItem expressionAlgo;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool OrderWriter((string, string, bool) ur)
            {
                return ur.Item2 == expressionAlgo.Tag as string;
            }
        }

        private sealed partial class GlobalPrinterConsumer
        {
            #region 辅助方法
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetWriter()
            {
                var cSet = new CandidatePrinter(true);
                while (_DefinitionAlgo < m_GetterAlgo.Count)
                {
                    var ruleInfo = new ValDecoratorStatus { _AuthenticationAlgo = this };
                    // Checked once per entry, before any work on it.
                    if (PrintServer(printerAlgo))
                    {
                        break;
                    }
                    (string outFile, string oldFile, _) = m_GetterAlgo[_DefinitionAlgo];
                    ruleInfo.algoAlgo = oldFile;

                    factoryAlgo = new FileInfo(ruleInfo.algoAlgo);
                    var log = new Action<string>(ruleInfo.ViewWriter);
                    if (ResolveServer(factoryAlgo))
                    {
                        // An exception from the move or either update counts as a failure and
                        // flags the entry. RateWriter reads that flag to keep the row's old path.
                        try
                        {
                            factoryAlgo.MoveTo(outFile);
                            rulesAlgo.IncludeInitializer().UpdateForAnyFile(ruleInfo.algoAlgo, outFile);
                            AwakeServer(ruleInfo.algoAlgo, outFile, cSet);
                            m_ItemAlgo++;
                        }
                        catch (Exception ex)
                        {
                            log(ex.Message);
                            m_RequestAlgo++;
                            m_GetterAlgo[_DefinitionAlgo] = (outFile, oldFile, true);
                        }
                    }
                    else
                    {
                        // A missing source file is logged and counted as failed, but the entry's
                        // flag is not set.
                        log((string)CancelServer());
                        m_RequestAlgo++;
                    }
                    _DefinitionAlgo++;
                }
                cSet.Dispose();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ValidateServer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IncludeServer()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ListServer(object a)
            {
                return ((FileSystemInfo)a).Name;
            }

            /// <summary>
            /// These helpers cast their object argument, so any other type throws
            /// InvalidCastException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PrintServer(object a)
            {
                return ((CancellationTokenSource)a).IsCancellationRequested;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResolveServer(object a)
            {
                return ((FileSystemInfo)a).Exists;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int AwakeServer(object a, object b, object c)
            {
                // Returns UpdateTokenizer's result, which SetWriter does not use.
                return CandidatePrinter.UpdateTokenizer((string)a, (string)b, (CandidatePrinter)c);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CancelServer()
            {
                return Resources.PushInterceptor();
            }
            #endregion
        }
    }
}
