/*
 * Runs three background jobs for the MapModelConnector form and reports their results back to the
 * form. Two state machines each start a per-file worker with Task.Run under a
 * CancellationTokenSource. Before that, they give the progress producer a cancel callback and a
 * progress callback. When the worker ends, they call PrintSchema on the producer and BeginInvoke a
 * summary method onto the form. The third job reads window and list settings on the calling
 * thread, writes them from a pool thread, then calls ExcludeValue on its RefParameter. Small
 * holder classes carry the state these callbacks share, including counters that the worker fills
 * and the summary reads.
 */
using MusicTagWinApp;
using MusicTagWinApp.Common;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Text;
using System.Windows.Forms;
using MusicTagWinApp.Messages;
using MusicTag.Producers;
using MusicTag.Descriptors;
using System.Threading;
using MusicTag.Listeners;
using System.Diagnostics;
using Fkosoft.FontAwesome4;
using System.Runtime.CompilerServices;
using Properties = MusicTagWinApp.Properties;

namespace MusicTag.Connections
{
    partial class MapModelConnector : Form
    {
        /// <summary>
        /// Drives the first per-file job. kq holds the resume point, kr completes the operation,
        /// and closure keeps the shared state and counters alive between the start and the resume
        /// after the await.
        /// </summary>
        [CompilerGenerated]
        [StructLayout(LayoutKind.Auto)]
        private struct au : IAsyncStateMachine
        {
            /// <summary>
            /// Resume point: 0 means suspended at the single await, -1 means running and -2 means
            /// finished. Any value other than 0 starts from the beginning.
            /// </summary>
            public int kq;
            public AsyncVoidMethodBuilder kr;
            /// <summary>
            /// Progress producer and file list supplied by the caller; both are copied into closure
            /// before the worker starts.
            /// </summary>
            public DicModelProducer frmProgress;
            public StubListener[] itemInfos;
            /// <summary>
            /// Shared by the worker, the producer callbacks and SortWorker, so the counters the
            /// worker writes are the ones the summary reads.
            /// </summary>
            private IdentifierObserverMessage closure;
            public MapModelConnector kt;
            /// <summary>
            /// Holds the awaiter across the suspension so the resumed call can read its result.
            /// </summary>
            private TaskAwaiter pendingAwaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int num = kq;
                MapModelConnector mapModelConnector = kt;
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        // The producer is wired before Task.Run so its callbacks already point at
                        // this closure and its token source when the first file is handled.
                        closure = new IdentifierObserverMessage();
                        closure.m_ErrorIdentifier = frmProgress;
                        closure.advisorIdentifier = itemInfos;
                        closure.m_StatusIdentifier = new CancellationTokenSource();
                        closure.m_ErrorIdentifier.DefineMapping(closure.GetWorker);
                        // The counters and the current-file field are reset here, so each run's
                        // summary starts from zero.
                        closure.m_InfoIdentifier = 0;
                        closure.utilsIdentifier = null;
                        closure.m_ErrorIdentifier.ExcludeMapping(closure.ComputeWorker);
                        closure._IteratorIdentifier = 0;
                        closure.globalIdentifier = 0;
                        closure.m_CustomerIdentifier = 0;
                        closure.paramsIdentifier = new ExceptionParameterListener();
                        // Passing the token lets Task.Run skip the worker if cancellation was
                        // requested before it started; GetResult then throws and the catch
                        // completes the builder with that exception.
                        awaiter = Task.Run(closure.DestroyWorker, closure.m_StatusIdentifier.Token).GetAwaiter();
                        // If the worker has already finished, control falls straight through to
                        // GetResult without suspending.
                        if (!awaiter.IsCompleted)
                        {
                            int num2 = 0;
                            num = num2;
                            kq = num2;
                            pendingAwaiter = awaiter;
                            // Stores the state and schedules MoveNext to run again when the task
                            // completes; returning here leaves the rest of the work to that second
                            // call.
                            kr.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        // Resumed path: takes back the saved awaiter and clears the field so it no
                        // longer references the finished task.
                        awaiter = pendingAwaiter;
                        pendingAwaiter = default(TaskAwaiter);
                        int num3 = -1;
                        num = num3;
                        kq = num3;
                    }
                    // Rethrows any exception the worker left unhandled, which skips PrintSchema
                    // and the summary and goes to the catch.
                    awaiter.GetResult();
                    closure.m_ErrorIdentifier.PrintSchema();
                    // BeginInvoke queues SortWorker to run on the thread that owns the form's
                    // handle, after the worker has finished writing the counters.
                    mapModelConnector.BeginInvoke(new Action(closure.SortWorker));
                }
                catch (Exception exception)
                {
                    // -2 marks the machine finished so no later MoveNext resumes it.
                    kq = -2;
                    kr.SetException(exception);
                    return;
                }
                kq = -2;
                kr.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                kr.SetStateMachine(stateMachine);
            }
        }

        private sealed partial class IdentifierObserverMessage
        {
            /// <summary>
            /// Picks one of three reports after the first job. With more than one file, it shows
            /// the RevertConnection text filled with FindInterceptor's result, then
            /// CalculateConnection filled in order with _IteratorIdentifier, globalIdentifier,
            /// m_CustomerIdentifier and m_InfoIdentifier, then the collected error text. With zero
            /// or one file, it shows only the RevertConnection text when _IteratorIdentifier is
            /// positive. Otherwise it passes the error text alone to CustomizeInterceptor.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SortWorker()
            {
                if (advisorIdentifier.Length > 1)
                {
                    IdentifierMock.ReadInterceptor(string.Format(Properties.Resources.RevertConnection(), IdentifierMock.FindInterceptor()) + "\n" + string.Format(Properties.Resources.CalculateConnection(), _IteratorIdentifier, globalIdentifier, m_CustomerIdentifier, m_InfoIdentifier) + "\n" + paramsIdentifier);
                }
                else if (_IteratorIdentifier > 0)
                {
                    IdentifierMock.ReadInterceptor(string.Format(Properties.Resources.RevertConnection(), IdentifierMock.FindInterceptor()));
                }
                else
                {
                    IdentifierMock.CustomizeInterceptor(paramsIdentifier.ToString());
                }
            }
        }

        /// <summary>
        /// Drives the second per-file job in the same way as the first, but with
        /// InterceptorObserverMessage, whose AddWorker writes out embedded pictures; kv is the
        /// resume point and kw completes the operation.
        /// </summary>
        [CompilerGenerated]
        [StructLayout(LayoutKind.Auto)]
        private struct av : IAsyncStateMachine
        {
            public int kv;
            public AsyncVoidMethodBuilder kw;
            public DicModelProducer frmProgress;
            public StubListener[] itemInfos;
            private InterceptorObserverMessage closure;
            public MapModelConnector ky;
            private TaskAwaiter pendingAwaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int num = kv;
                MapModelConnector mapModelConnector = ky;
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        closure = new InterceptorObserverMessage();
                        closure.propertyIdentifier = frmProgress;
                        closure.roleIdentifier = itemInfos;
                        closure.m_FilterIdentifier = new CancellationTokenSource();
                        // QueryWorker cancels m_FilterIdentifier, so handing it to DefineMapping
                        // lets the producer stop the loop, which checks the token before each
                        // file.
                        closure.propertyIdentifier.DefineMapping(closure.QueryWorker);
                        closure.strategyIdentifier = 0;
                        // registryIdentifier stays null until the first file is opened, which
                        // InitWorker tolerates through its null-conditional access.
                        closure.registryIdentifier = null;
                        // InitWorker reads the current index and file name, so the producer can
                        // report progress at any point in the loop.
                        closure.propertyIdentifier.ExcludeMapping(closure.InitWorker);
                        closure.paramIdentifier = 0;
                        closure.m_HelperIdentifier = 0;
                        closure._TemplateIdentifier = 0;
                        closure._ServerIdentifier = new ExceptionParameterListener();
                        // Runs AddWorker on the thread pool. The token only prevents a start that
                        // was cancelled beforehand; later cancellation is seen by the loop itself.
                        awaiter = Task.Run(closure.AddWorker, closure.m_FilterIdentifier.Token).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            int num2 = 0;
                            num = num2;
                            kv = num2;
                            pendingAwaiter = awaiter;
                            kw.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = pendingAwaiter;
                        pendingAwaiter = default(TaskAwaiter);
                        int num3 = -1;
                        num = num3;
                        kv = num3;
                    }
                    // Exceptions thrown outside AddWorker's inner try, such as from resolving the
                    // path or opening the file, surface here and skip the summary.
                    awaiter.GetResult();
                    closure.propertyIdentifier.PrintSchema();
                    // PopWorker reads counters written on a pool thread, so it is queued only
                    // after the task has completed.
                    mapModelConnector.BeginInvoke(new Action(closure.PopWorker));
                }
                catch (Exception exception)
                {
                    kv = -2;
                    kw.SetException(exception);
                    return;
                }
                kv = -2;
                kw.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                kw.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Shared state for the picture job: token source, producer, file list, current file,
        /// index, and the counters that AddWorker fills and PopWorker reports.
        /// </summary>
        [CompilerGenerated]
        private sealed class InterceptorObserverMessage
        {
            public CancellationTokenSource m_FilterIdentifier;

            public DicModelProducer propertyIdentifier;

            /// <summary>
            /// The file being processed; WriteWorker and InitWorker read its Name.
            /// </summary>
            public FileInfo registryIdentifier;

            /// <summary>
            /// Index of the next file; after the loop, it is the number of files handled.
            /// </summary>
            public int strategyIdentifier;

            public StubListener[] roleIdentifier;

            /// <summary>
            /// Collects file names and error messages through EnableObserver; PopWorker shows its
            /// text.
            /// </summary>
            public ExceptionParameterListener _ServerIdentifier;

            /// <summary>
            /// Count of pictures written to disk.
            /// </summary>
            public int paramIdentifier;

            /// <summary>
            /// Count of files skipped: tags not read, haspicture not true, no byte array, or
            /// RevertValue results that fail any of the three checks.
            /// </summary>
            public int _TemplateIdentifier;

            /// <summary>
            /// Count of files whose picture handling threw.
            /// </summary>
            public int m_HelperIdentifier;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void QueryWorker()
            {
                if (!m_FilterIdentifier.IsCancellationRequested)
                {
                    m_FilterIdentifier.Cancel();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void InitWorker()
            {
                propertyIdentifier.DestroyMapping(Properties.Resources.MapContainer() + registryIdentifier?.Name, strategyIdentifier, roleIdentifier.Length);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void AddWorker()
            {
                while (strategyIdentifier < roleIdentifier.Length)
                {
                    // A new visitor is created per file, so its WriteWorker callback reports that
                    // file's own path.
                    QueueMappingVisitor @queueMappingVisitor = new QueueMappingVisitor();
                    @queueMappingVisitor.ruleIdentifier = this;
                    // Breaking here leaves strategyIdentifier at the number of files finished,
                    // which PopWorker reports.
                    if (m_FilterIdentifier.IsCancellationRequested)
                    {
                        break;
                    }
                    @queueMappingVisitor._PublisherIdentifier = Path.GetFullPath(roleIdentifier[strategyIdentifier].indexerListener);
                    // Set before the file is opened, so WriteWorker and InitWorker see this file's
                    // name.
                    registryIdentifier = new FileInfo(@queueMappingVisitor._PublisherIdentifier);
                    Action<string> action = @queueMappingVisitor.WriteWorker;
                    // The using block disposes the tag reader for each file, even when an
                    // exception leaves the loop.
                    using (ProcMessage processMessage = new ProcMessage(@queueMappingVisitor._PublisherIdentifier))
                    {
                        if (processMessage.PatchValue())
                        {
                            processMessage.RemoveValue(false);
                            // The pattern match treats a missing or non-bool value as no picture.
                            if (processMessage["haspicture"] is bool data && data)
                            {
                                if (processMessage["picturedata"] is byte[] pictureData)
                                {
                                    try
                                    {
                                        ProcMessage.RegistrySchemaBridge defineBridgeRef = new ProcMessage.RegistrySchemaBridge { _ConfigIdentifier = pictureData };
                                        ProcMessage.RevertValue(defineBridgeRef);
                                        if (defineBridgeRef.m_SystemIdentifier != null)
                                        {
                                            if (defineBridgeRef._CallbackIdentifier > 0)
                                            {
                                                if (defineBridgeRef.candidateIdentifier > 0)
                                                {
                                                    // The name is built from m_SystemIdentifier with
                                                    // ".jpg" passed alongside, and ResolveInterceptor
                                                    // builds the destination path from the source path
                                                    // and that name. The picture bytes are written
                                                    // unchanged.
                                                    string returnExtensionName = IdentifierMock.LogoutInterceptor(defineBridgeRef.m_SystemIdentifier, ".jpg");
                                                    File.WriteAllBytes(IdentifierMock.ResolveInterceptor(@queueMappingVisitor._PublisherIdentifier, returnExtensionName), pictureData);
                                                    paramIdentifier++;
                                                }
                                                else
                                                {
                                                    _TemplateIdentifier++;
                                                }
                                            }
                                            else
                                            {
                                                _TemplateIdentifier++;
                                            }
                                        }
                                        else
                                        {
                                            _TemplateIdentifier++;
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        action(exception.Message);
                                        m_HelperIdentifier++;
                                    }
                                }
                                else
                                {
                                    _TemplateIdentifier++;
                                }
                            }
                            else
                            {
                                _TemplateIdentifier++;
                            }
                        }
                        else
                        {
                            _TemplateIdentifier++;
                        }
                    }
                    // The index advances for skipped and failed files too, so each file is visited
                    // once.
                    strategyIdentifier++;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void PopWorker()
            {
                if (roleIdentifier.Length > 1)
                {
                    IdentifierMock.ReadInterceptor(string.Format(Properties.Resources.RemoveContainer() + "\n" + Properties.Resources.CalculateConnection(), paramIdentifier, m_HelperIdentifier, _TemplateIdentifier, strategyIdentifier) + "\n" + _ServerIdentifier);
                }
                else if (paramIdentifier > 0)
                {
                    IdentifierMock.ReadInterceptor(Properties.Resources.RemoveContainer());
                }
                else
                {
                    IdentifierMock.CustomizeInterceptor(_ServerIdentifier.ToString());
                }
            }
        }

        [CompilerGenerated]
        private sealed class QueueMappingVisitor
        {
            public string _PublisherIdentifier;

            public InterceptorObserverMessage ruleIdentifier;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public QueueMappingVisitor()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void WriteWorker(string config)
            {
                string message = string.IsNullOrWhiteSpace(config) ? Properties.Resources.ReflectConnection() : config;
                IdentifierMock.AwakeInterceptor(_PublisherIdentifier + ": " + message);
                ruleIdentifier._ServerIdentifier.EnableObserver(ruleIdentifier.registryIdentifier.Name);
                ruleIdentifier._ServerIdentifier.EnableObserver(message);
            }
        }

        [CompilerGenerated]
        private sealed class StatusConsumerReader
        {
            public string itemIdentifier;

            public IdentifierObserverMessage m_SerializerIdentifier;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public StatusConsumerReader()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CollectWorker(string last)
            {
                string text = Properties.Resources.ReflectConnection();
                if (!string.IsNullOrWhiteSpace(last))
                {
                    text = last;
                }
                IdentifierMock.ManageInterceptor(itemIdentifier + ": " + text);
                m_SerializerIdentifier.paramsIdentifier.EnableObserver(m_SerializerIdentifier.utilsIdentifier.Name);
                m_SerializerIdentifier.paramsIdentifier.EnableObserver(text);
            }
        }

        [CompilerGenerated]
        [StructLayout(LayoutKind.Auto)]
        private struct aw : IAsyncStateMachine
        {
            public int la;
            public AsyncVoidMethodBuilder lb;
            public MapModelConnector lc;
            public RefParameter form;
            private TaskAwaiter pendingAwaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int num = la;
                MapModelConnector mapModelConnector = lc;
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        // ConnectModel runs before the values are read. The bridge captures those
                        // values, so PostWorker touches no controls from the pool thread.
                        MapModelConnector.FilterSchemaBridge defineBridgeRef = new MapModelConnector.FilterSchemaBridge() { dispatcherIdentifier = lc };
                        mapModelConnector.ConnectModel();
                        defineBridgeRef.m_RulesIdentifier = new AppSettingData
                        {
                            ListViewFileSetting = mapModelConnector.QueryListener()
                        };
                        // The as cast yields null when the tag holds no string, and that null is
                        // stored as the filter type.
                        defineBridgeRef.m_FilterTypeIdentifier = mapModelConnector._ServiceMapping.Tag as string;
                        defineBridgeRef.m_FilterKeywordIdentifier = mapModelConnector.fieldMapping.Text;
                        // MainFormPosSizeInfo is updated on the form here and serialized later by
                        // PostWorker.
                        mapModelConnector.MainFormPosSizeInfo.Location = mapModelConnector.Location;
                        mapModelConnector.MainFormPosSizeInfo.Size = mapModelConnector.Size;
                        mapModelConnector.MainFormPosSizeInfo.Maximized = mapModelConnector.WindowState == FormWindowState.Maximized;
                        // No token is passed, so the write cannot be cancelled.
                        awaiter = Task.Run(defineBridgeRef.PostWorker).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            int num2 = 0;
                            num = num2;
                            la = num2;
                            pendingAwaiter = awaiter;
                            lb.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = pendingAwaiter;
                        pendingAwaiter = default(TaskAwaiter);
                        int num3 = -1;
                        num = num3;
                        la = num3;
                    }
                    // A failed write rethrows here; ExcludeValue is then skipped and the builder
                    // receives the exception.
                    awaiter.GetResult();
                    form.ExcludeValue();
                }
                catch (Exception exception)
                {
                    la = -2;
                    lb.SetException(exception);
                    return;
                }
                la = -2;
                lb.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                lb.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Carries the settings captured on the UI thread into PostWorker.
        /// </summary>
        [CompilerGenerated]
        private sealed class FilterSchemaBridge
        {
            public AppSettingData m_RulesIdentifier;

            public MapModelConnector dispatcherIdentifier;

            public string m_FilterTypeIdentifier;

            public string m_FilterKeywordIdentifier;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public FilterSchemaBridge()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void PostWorker()
            {
                using (FileStream fileStream = new FileStream(AppSettingData.AppSettingDataPath, FileMode.Create))
                {
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fileStream, m_RulesIdentifier);
                }
                Properties.Settings.Default.SortSetting = JsonConvert.SerializeObject(dispatcherIdentifier.SortSetting);
                Properties.Settings.Default.MainFormPosSizeInfo = JsonConvert.SerializeObject(dispatcherIdentifier.MainFormPosSizeInfo);
                Properties.Settings.Default.FilterListViewType = m_FilterTypeIdentifier;
                Properties.Settings.Default.FilterListViewKeyword = m_FilterKeywordIdentifier;
                Properties.Settings.Default.LastVersionCode = 9;
                IssuerQueue.DisableParameter();
                Properties.Settings.Default.Save();
                PrinterQueue.InitParameter();
                PrinterQueue.CheckMapping();
            }
        }

        [CompilerGenerated]
        private sealed class ResolverIdentifier
        {
            public string _StateIdentifier;

            public string initializerIdentifier;

            public string _ConfigurationIdentifier;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ResolverIdentifier()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void DefineWorker()
            {
                using (PrinterQueue printerQueue = new PrinterQueue(false))
                {
                    PrinterQueue.ViewMapping(_StateIdentifier, initializerIdentifier, printerQueue);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void RateWorker()
            {
                IdentifierMock.CustomizeInterceptor((initializerIdentifier ?? _ConfigurationIdentifier) + "\n" + Properties.Resources.GetConnection());
            }
        }

        [CompilerGenerated]
        private sealed class PropertySchemaBridge
        {
            public Exception _ContextIdentifier;

            public ResolverIdentifier _EventIdentifier;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PropertySchemaBridge()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ResetWorker()
            {
                IdentifierMock.CustomizeInterceptor((_EventIdentifier.initializerIdentifier ?? _EventIdentifier._ConfigurationIdentifier) + "\n" + _ContextIdentifier.Message);
            }
        }

        [CompilerGenerated]
        private sealed class ProccesorIdentifier
        {
            public ProcMessage m_WriterIdentifier;

            public MapModelConnector m_SetterIdentifier;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ProccesorIdentifier()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ChangeWorker(string res)
            {
                m_SetterIdentifier.ReflectDic()[res].Text = m_WriterIdentifier.PopIdentifier(res);
            }
        }

        [CompilerGenerated]
        private sealed class ManagerRecordDef
        {
            public (string, string, int)[] m_ValIdentifier;

            public MapModelConnector readerIdentifier;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ManagerRecordDef()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void FlushWorker((string, bool) msgWrapper)
            {
                (string, string, int)[] val = m_ValIdentifier;
                foreach ((string, string, int) tuple in val)
                {
                    var tag = tuple.Item2;
                    var col = tuple.Item3;
                    if (tag != null)
                    {
                        readerIdentifier.m_IteratorMapping.Items[col].Tag = tag;
                    }
                }
                readerIdentifier.MapModel(false, true, true, msgWrapper);
            }
        }

        [CompilerGenerated]
        private sealed class RecordObserverMessage
        {
            public int exceptionIdentifier;

            public StringBuilder prototypeIdentifier;

            public StringBuilder issuerIdentifier;

            public List<IntPtr> _ReponseIdentifier;

            /// <summary>
            /// Caches the CalcWorker delegate, so ConcatWorker creates it once and reuses it for
            /// every thread.
            /// </summary>
            public DatabaseMock.ManagerIdentifier parserIdentifier;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RecordObserverMessage()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ExcludeWorker(ProcessThread instance)
            {
                return instance.Id != exceptionIdentifier;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ConcatWorker(ProcessThread first)
            {
                DatabaseMock.MoveRecord(first.Id, parserIdentifier ?? (parserIdentifier = CalcWorker), IntPtr.Zero);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CalcWorker(IntPtr def, int result_low)
            {
                DatabaseMock.PushRecord(def, prototypeIdentifier, prototypeIdentifier.Capacity);
                if (prototypeIdentifier.ToString() == "#32770")
                {
                    DatabaseMock.DefineRecord(def, 13, issuerIdentifier.Capacity, issuerIdentifier);
                    string a = issuerIdentifier.ToString();
                    if (a == Properties.Resources.ConnectDefinition() || a == Properties.Resources.InterruptDefinition() || a == Properties.Resources.VerifyDefinition())
                    {
                        _ReponseIdentifier.Add(def);
                    }
                }
                return true;
            }
        }
    }
}
