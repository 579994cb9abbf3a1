/*
 * Runs two background batch jobs over a list of entries: one writes each audio file's lyrics tag
 * to a text file in an encoding taken from settings, the other writes each file's embedded picture
 * bytes to an image file. Each job is an async state machine (ax for lyrics, ay for pictures) that
 * builds a worker with a new cancellation source, progress hooks, zeroed counters and an empty
 * error list, then runs the worker's loop on the thread pool with Task.Run. After the await it
 * resets the progress form and queues the worker's report method on the form's thread with
 * BeginInvoke. The loop and a per-entry error callback share the worker's current index, current
 * FileInfo, counters and error list. Two smaller holders set a control's text from a tag value,
 * and copy tags onto queue items before calling LoginDispatcher.
 */
using MusicTag.Annotations;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.States;
using MusicTagWinApp.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct : Form
    {
        private sealed partial class InterceptorInterpreterFilter
        {
            /// <summary>
            /// Thread-pool loop for the lyrics job. It resumes from m_SerializerParams, so that
            /// index must be 0 before the run, and afterwards it holds the number of entries
            /// visited. Each finished entry adds one to _RoleParams when a file was written, to
            /// propertyParams when the write threw, or to writerParams when there was nothing to
            /// write. An exception outside the inner try, for instance from opening the file, ends
            /// the loop and faults the task.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void VisitEvent()
            {
                while (m_SerializerParams < _PredicateParams.Length)
                {
                    // A new listener per entry pins the current path for the error callback, so
                    // each message is reported against its own file.
                    FactoryListListener listener = new FactoryListListener();
                    listener.helperParams = this;
                    // Cancellation is checked once per entry, before the file is opened, so the
                    // entry already in progress always finishes.
                    if (_CodeParams.IsCancellationRequested)
                    {
                        break;
                    }
                    listener._StrategyParams = Path.GetFullPath(_PredicateParams[m_SerializerParams].instanceList);
                    // clientParams is shared with the listener's StopEvent, which reads its Name
                    // for the error list.
                    clientParams = new FileInfo(listener._StrategyParams);
                    using (StubResolver metadata = new StubResolver(listener._StrategyParams))
                    {
                        Action<string> value = listener.StopEvent;
                        // When RateIdentifier returns false the file counts as skipped, not as
                        // failed.
                        if (metadata.RateIdentifier())
                        {
                            metadata.ViewIdentifier();
                            metadata.ForgotIdentifier();
                            // A lyrics tag that is missing, not a string, or only whitespace also
                            // counts as skipped.
                            string text = metadata["lyrics"] as string;
                            if (text != null && !string.IsNullOrWhiteSpace(text))
                            {
                                try
                                {
                                    // The encoding name is read from settings for each file;
                                    // Encoding.GetEncoding throws on an unknown name, the catch
                                    // below takes that, and each such file counts as failed.
                                    string saveLrcFileDefaultEncoding = Settings.Default.SaveLrcFileDefaultEncoding;
                                    // InitIssuer derives the target path from the audio path and
                                    // the open tag reader; File.WriteAllText replaces any file
                                    // already at that path.
                                    AddIssuer(InitIssuer(listener._StrategyParams, metadata), text, Encoding.GetEncoding(saveLrcFileDefaultEncoding));
                                    _RoleParams++;
                                }
                                catch (Exception ex)
                                {
                                    // The listener logs the message and appends the file name and
                                    // message to the shared error list.
                                    value(ex.Message);
                                    propertyParams++;
                                }
                            }
                            else
                            {
                                writerParams++;
                            }
                        }
                        else
                        {
                            writerParams++;
                        }
                    }
                    // Advanced after the using block, so the index also moves on after a failure
                    // or a skip.
                    m_SerializerParams++;
                }
            }

            /// <summary>
            /// Builds the report after the worker has finished. With one entry or none, it shows
            /// the success text when the write worked, and otherwise the error list, which holds no
            /// entry if the single file was only skipped.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CalculateEvent()
            {
                if (_PredicateParams.Length <= 1)
                {
                    if (_RoleParams > 0)
                    {
                        RuleResolver.AssetAlgo(string.Format(Resources.CallDecorator(), RuleResolver.OrderAlgo()));
                    }
                    else
                    {
                        RuleResolver.MapAlgo(initializerParams.ToString());
                    }
                    return;
                }
                // For ten files with seven written, one failed and two skipped, VisitGlobal
                // receives 7, 1, 2, 10; the error list follows on its own line.
                RuleResolver.AssetAlgo(string.Format(Resources.CallDecorator(), RuleResolver.OrderAlgo()) + "\n" + string.Format(Resources.VisitGlobal(), _RoleParams, propertyParams, writerParams, m_SerializerParams) + "\n" + initializerParams);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PatchIssuer(object a)
            {
                ((CancellationTokenSource)a).Cancel();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DisableIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResolveIssuer()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ComputeIssuer(object a)
            {
                return ((FileSystemInfo)a).Name;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object InitIssuer(object a, object b)
            {
                return RuleResolver.ValidateAlgo((string)a, (StubResolver)b);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AddIssuer(object a, object b, object c)
            {
                File.WriteAllText((string)a, (string)b, (Encoding)c);
            }
        }

        /// <summary>
        /// Per-entry holder tying the current audio path to the owning worker, so the error
        /// callback can reach the worker's error list and current FileInfo.
        /// </summary>
        private sealed class FactoryListListener
        {
            public string _StrategyParams;

            public InterceptorInterpreterFilter helperParams;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public FactoryListListener()
            {
            }

            /// <summary>
            /// Runs on the worker thread from the catch. A blank message is replaced by the
            /// DestroyDecorator text; the log line uses the full path, while the error list
            /// receives the bare file name and then the message as two separate entries.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void StopEvent(string v)
            {
                string text = Resources.DestroyDecorator();
                if (!CompareIssuer(v))
                {
                    text = v;
                }
                RuleResolver.ExcludeAlgo(_StrategyParams + ": " + text);
                CustomizeIssuer(helperParams.initializerParams, helperParams.clientParams.Name);
                helperParams.initializerParams.CheckService(text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CompareIssuer(object a)
            {
                return string.IsNullOrWhiteSpace((string)a);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CustomizeIssuer(object a, object b)
            {
                ((AnnotationListStatus)a).CheckService((string)b);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CancelIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DefineIssuer()
            {
                return false;
            }
        }

        /// <summary>
        /// State machine for the async void lyrics command: lg is 0 while the worker task is
        /// awaited and -2 once finished, and any other value starts a new run. Exceptions go to
        /// SetException on the async void builder.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct ax : IAsyncStateMachine
        {
            public int lg;

            public AsyncVoidMethodBuilder lh;

            public RulesProduct frmProgress;

            public ProccesorList[] itemInfos;

            private InterceptorInterpreterFilter filter;

            public ComposerProductStruct lk;

            private TaskAwaiter awaiter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.MoveNext()
            {
                int num = lg;
                ComposerProductStruct composerProductStruct = lk;
                try
                {
                    TaskAwaiter result;
                    if (num != 0)
                    {
                        filter = new InterceptorInterpreterFilter();
                        filter.m_DefinitionParams = frmProgress;
                        filter._PredicateParams = itemInfos;
                        filter._CodeParams = new CancellationTokenSource();
                        filter.m_DefinitionParams.CloneContainer(filter.FindEvent);
                        filter.m_SerializerParams = 0;
                        filter.clientParams = null;
                        filter.m_DefinitionParams.RateContainer(filter.SearchEvent);
                        filter._RoleParams = 0;
                        filter.propertyParams = 0;
                        filter.writerParams = 0;
                        filter.initializerParams = new AnnotationListStatus();
                        // The token passed to Task.Run only stops a task that has not started yet,
                        // which ends the await with a cancellation exception and no report. Once
                        // VisitEvent runs, cancellation is seen only through the loop's own check,
                        // and the task then completes normally, so the report is still shown.
                        result = Task.Run(new Action(filter.VisitEvent), filter._CodeParams.Token).GetAwaiter();
                        // If the worker has already finished, execution continues at once without
                        // suspending.
                        if (!result.IsCompleted)
                        {
                            lg = 0;
                            awaiter = result;
                            lh.AwaitUnsafeOnCompleted(ref result, ref this);
                            return;
                        }
                    }
                    else
                    {
                        result = awaiter;
                        awaiter = default(TaskAwaiter);
                        lg = -1;
                    }
                    result.GetResult();
                    // The progress form is reset first; BeginInvoke then queues CalculateEvent on
                    // the thread that owns the form and does not wait for it.
                    filter.m_DefinitionParams.RestartContainer();
                    composerProductStruct.BeginInvoke(new Action(filter.CalculateEvent));
                }
                catch (Exception ex)
                {
                    lg = -2;
                    lh.SetException(ex);
                    return;
                }
                lg = -2;
                lh.SetResult();
            }

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                lh.SetStateMachine(stateMachine);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LogoutIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool TestIssuer()
            {
                return false;
            }
        }

        /// <summary>
        /// Worker for the picture job, shaped like the lyrics worker: m_ThreadParams is the resume
        /// index and the visited count, reponseParams counts written images, _AccountParams skipped
        /// files, observerParams failures, and m_ErrorParams collects file names and messages.
        /// </summary>
        private sealed class RequestParams
        {
            public CancellationTokenSource processParams;

            public RulesProduct _PrototypeParams;

            public FileInfo m_CallbackParams;

            public int m_ThreadParams;

            public ProccesorList[] publisherParams;

            public AnnotationListStatus m_ErrorParams;

            public int reponseParams;

            public int _AccountParams;

            public int observerParams;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RequestParams()
            {
            }

            /// <summary>
            /// Passed to the progress form through CloneContainer. It only sets the token, and
            /// AwakeEvent notices that before its next entry.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void IncludeEvent()
            {
                if (!processParams.IsCancellationRequested)
                {
                    processParams.Cancel();
                }
            }

            /// <summary>
            /// Passed to the progress form through RateContainer. The label is the ReadGlobal text
            /// plus the current file name, or nothing after it while m_CallbackParams is still null
            /// before the first file, together with the current index and the total.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void AddEvent()
            {
                _PrototypeParams.ChangeContainer(Resources.ReadGlobal() + m_CallbackParams?.Name, m_ThreadParams, publisherParams.Length);
            }

            /// <summary>
            /// Thread-pool loop for the picture job. Like the lyrics loop, it checks cancellation
            /// once per entry and advances the index after the using block, whatever the outcome.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void AwakeEvent()
            {
                while (m_ThreadParams < publisherParams.Length)
                {
                    ComposerParams composerParams = new ComposerParams();
                    composerParams._WatcherParams = this;
                    if (processParams.IsCancellationRequested)
                    {
                        break;
                    }
                    composerParams.m_ManagerParams = Path.GetFullPath(publisherParams[m_ThreadParams].instanceList);
                    m_CallbackParams = new FileInfo(composerParams.m_ManagerParams);
                    using (StubResolver bid = new StubResolver(composerParams.m_ManagerParams))
                    {
                        Action<string> print = composerParams.PatchEvent;
                        if (bid.RateIdentifier())
                        {
                            bid.LogoutIdentifier(false);
                            // A file is a candidate only when haspicture is the boolean true and
                            // picturedata holds a byte array; anything else counts as skipped.
                            if (bid["haspicture"] is bool hasPicture && hasPicture && bid["picturedata"] is byte[] array)
                            {
                                try
                                {
                                    StubResolver.ResolverServiceMock mock = new StubResolver.ResolverServiceMock
                                    {
                                        m_IndexerParams = array
                                    };
                                    // The return value of SelectParams is discarded; only the
                                    // mock's fields are checked after the call.
                                    OrderIssuer(mock);
                                    // A null expressionParams, or a zero or negative
                                    // m_ConnectionParams or _BaseParams, sends the file to the
                                    // skipped counter, not the failed one.
                                    if (mock.expressionParams != null && mock.m_ConnectionParams > 0 && mock._BaseParams > 0)
                                    {
                                        // The name comes from expressionParams with ".jpg" passed
                                        // along, and SearchIssuer combines it with the audio path;
                                        // the picture bytes are written unchanged.
                                        string path = RuleResolver.SearchAlgo(mock.expressionParams, ".jpg");
                                        ExcludeIssuer(SearchIssuer(composerParams.m_ManagerParams, path), array);
                                        reponseParams++;
                                    }
                                    else
                                    {
                                        _AccountParams++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Exceptions from probing the picture or writing it end up
                                    // here and count as failures.
                                    print(ex.Message);
                                    observerParams++;
                                }
                            }
                            else
                            {
                                _AccountParams++;
                            }
                        }
                        else
                        {
                            _AccountParams++;
                        }
                    }
                    m_ThreadParams++;
                }
            }

            /// <summary>
            /// Report for the picture job. With one entry or none it shows the FlushGlobal text on
            /// success, and otherwise the error list. With more entries, FlushGlobal and
            /// VisitGlobal are joined into one format string before the counts are filled in, so
            /// the placeholders of both resources number against the same four arguments.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void QueryEvent()
            {
                if (publisherParams.Length <= 1)
                {
                    if (reponseParams > 0)
                    {
                        ResetIssuer(Resources.FlushGlobal());
                        return;
                    }
                    RuleResolver.MapAlgo(m_ErrorParams.ToString());
                    return;
                }
                // For five files with three images written, one failure and one file without a
                // picture, the arguments are 3, 1, 1, 5; the error list follows on its own line.
                ResetIssuer(string.Format(Resources.FlushGlobal() + "\n" + Resources.VisitGlobal(), reponseParams, observerParams, _AccountParams, m_ThreadParams) + "\n" + m_ErrorParams);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool MapIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ChangeIssuer()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object OrderIssuer(object a)
            {
                return StubResolver.SelectParams((StubResolver.ResolverServiceMock)a);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SearchIssuer(object a, object b)
            {
                return RuleResolver.CalculateAlgo((string)a, (string)b);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ExcludeIssuer(object a, object b)
            {
                File.WriteAllBytes((string)a, (byte[])b);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ResetIssuer(object a)
            {
                RuleResolver.AssetAlgo((string)a);
            }
        }

        /// <summary>
        /// Per-entry holder for the picture loop's error callback; it pins the current path and
        /// points back to the worker.
        /// </summary>
        private sealed class ComposerParams
        {
            public string m_ManagerParams;

            public RequestParams _WatcherParams;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ComposerParams()
            {
            }

            /// <summary>
            /// Same reporting as the lyrics listener, but logged through RegisterAlgo: a blank
            /// message falls back to DestroyDecorator, then the file name and the message go into
            /// the shared error list.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void PatchEvent(string def)
            {
                string text = Resources.DestroyDecorator();
                if (!string.IsNullOrWhiteSpace(def))
                {
                    text = def;
                }
                RuleResolver.RegisterAlgo(m_ManagerParams + ": " + text);
                _WatcherParams.m_ErrorParams.CheckService(_WatcherParams.m_CallbackParams.Name);
                _WatcherParams.m_ErrorParams.CheckService(text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SetIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StartIssuer()
            {
                return false;
            }
        }

        /// <summary>
        /// State machine for the async void picture command, built like ax: lm is 0 while the
        /// worker task is awaited and -2 when done, and any other value starts a new run.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct ay : IAsyncStateMachine
        {
            public int lm;

            public AsyncVoidMethodBuilder ln;

            public RulesProduct frmProgress;

            public ProccesorList[] itemInfos;

            private RequestParams request;

            public ComposerProductStruct lp;

            private TaskAwaiter awaiter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.MoveNext()
            {
                int num = lm;
                ComposerProductStruct composerProductStruct = lp;
                try
                {
                    TaskAwaiter result;
                    if (num != 0)
                    {
                        request = new RequestParams();
                        request._PrototypeParams = frmProgress;
                        request.publisherParams = itemInfos;
                        request.processParams = new CancellationTokenSource();
                        // IncludeEvent and AddEvent go to the progress form before Task.Run, so
                        // both are in place when the worker starts.
                        request._PrototypeParams.CloneContainer(request.IncludeEvent);
                        request.m_ThreadParams = 0;
                        request.m_CallbackParams = null;
                        request._PrototypeParams.RateContainer(request.AddEvent);
                        request.reponseParams = 0;
                        request.observerParams = 0;
                        request._AccountParams = 0;
                        request.m_ErrorParams = new AnnotationListStatus();
                        // As in the lyrics job, cancelling before the start ends the await with a
                        // cancellation exception and no report; cancelling later just stops the
                        // loop early.
                        result = Task.Run(new Action(request.AwakeEvent), request.processParams.Token).GetAwaiter();
                        if (!result.IsCompleted)
                        {
                            lm = 0;
                            awaiter = result;
                            ln.AwaitUnsafeOnCompleted(ref result, ref this);
                            return;
                        }
                    }
                    else
                    {
                        result = awaiter;
                        awaiter = default(TaskAwaiter);
                        lm = -1;
                    }
                    result.GetResult();
                    request._PrototypeParams.RestartContainer();
                    // QueryEvent is queued only after the worker has finished, so the counters no
                    // longer change while the report reads them.
                    composerProductStruct.BeginInvoke(new Action(request.QueryEvent));
                }
                catch (Exception ex)
                {
                    lm = -2;
                    ln.SetException(ex);
                    return;
                }
                lm = -2;
                ln.SetResult();
            }

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                ln.SetStateMachine(stateMachine);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CountIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AwakeIssuer()
            {
                return false;
            }
        }

        /// <summary>
        /// Pairs a tag reader with the form for a per-key callback.
        /// </summary>
        private sealed class TestsParams
        {
            public StubResolver m_InvocationParams;

            public ComposerProductStruct m_UtilsParams;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TestsParams()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CreateEvent(string v)
            {
                // The key v selects both the control from CustomizeMerchant() and the value from
                // UpdateParams.
                m_UtilsParams.CustomizeMerchant()[v].Text = m_InvocationParams.UpdateParams(v);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ConnectIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool QueryIssuer()
            {
                return false;
            }
        }

        private sealed class ClassListStatus
        {
            public ValueTuple<string, string, int>[] templateParams;

            public ComposerProductStruct facadeParams;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ClassListStatus()
            {
            }

            /// <summary>
            /// Reads only Item2, the tag, and Item3, a position in queueContainer.Items, from each
            /// tuple. A null tag leaves that item's Tag as it was, and every tuple is applied
            /// before LoginDispatcher is called with the passed tuple.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void DeleteEvent(ValueTuple<string, bool> msgWrapper)
            {
                foreach (ValueTuple<string, string, int> valueTuple in templateParams)
                {
                    string tag = valueTuple.Item2;
                    int index = valueTuple.Item3;
                    if (tag != null)
                    {
                        facadeParams.queueContainer.Items[index].Tag = tag;
                    }
                }
                facadeParams.LoginDispatcher(false, true, true, msgWrapper);
            }
        }
    }
}
