/*
 * Runs two kinds of batch file work on a worker thread and reports the results back to the form.
 * The at and au state machines each build a closure object that holds the progress window, the
 * item array, a CancellationTokenSource, counters and a TagItemAttribute log. Each hooks closure
 * methods into the progress window and then awaits Task.Run of the closure's loop.
 * ParamsConsumerWriter's loop puts each file through an InterpreterConsumerWriter, and
 * WatcherPublisherDispatcher reports per-file messages; DescriptorCodeContainer's loop deletes
 * each file. The state machines read the shared counters only after the awaited task ends, and use
 * them to build a summary.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Descriptors;
using MusicTag.Records;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Writers;

namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : Form
    {
        private sealed partial class ParamsConsumerWriter
        {
            /// <summary>
            /// Worker loop started by at.MoveNext through Task.Run. modelThread is the cursor into
            /// m_ExceptionThread and, at the end, the number of items reached. A pass through every
            /// step adds to composerThread, while a rejected file or a caught exception adds to
            /// m_DicThread. Cancellation is checked once per item, so an item already under way
            /// finishes first. Example: with four items and a cancel during the third, the third
            /// completes and modelThread ends at 3.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void InterruptAdvisor()
            {
                // One record serves the whole batch: SetupMethod and ListMethod receive it for
                // every file, and it is disposed after the loop.
                ProccesorPropertyRecord propertyRecord = new ProccesorPropertyRecord(true);
                ProccesorPropertyRecord.ConcatMethod();
                while (modelThread < m_ExceptionThread.Length)
                {
                    // A new container per item pairs the resolved path with this object, so
                    // ConcatAdvisor can reach the shared log and the current FileInfo.
                    RoleCodeContainer roleThread = new RoleCodeContainer();
                    roleThread.productThread = this;
                    if (writerThread.IsCancellationRequested)
                    {
                        break;
                    }

                    // GetFullPath throws on a malformed path. The catch below counts that as a
                    // failure of this file only, and the batch goes on.
                    try
                    {
                    roleThread.fieldThread = Path.GetFullPath(m_ExceptionThread[modelThread].merchantAuthentication);
                    // m_IdentifierThread is shared state that ConcatAdvisor reads for the file
                    // name it logs, so it has to be set before any message can be reported.
                    m_IdentifierThread = new FileInfo(roleThread.fieldThread);
                    DispatcherStatusDescriptor.ComputePublisher(m_IdentifierThread, _StructThread);
                    // Captured before any processing, so the original modification time can be put
                    // back after the writer has closed.
                    DateTime lastWriteTime = m_IdentifierThread.LastWriteTime;

                    // flag becomes true once the file passes PopRef, and only then is the write
                    // time restored below.
                    bool flag = false;
                    WatcherPublisherDispatcher dispatcher = new WatcherPublisherDispatcher();
                    dispatcher.classThread = roleThread;
                    // The using block disposes the writer before the time is restored below, so
                    // anything the writer does while closing happens first.
                    using (dispatcher._RuleThread = new InterpreterConsumerWriter(dispatcher.classThread.fieldThread))
                    {
                        // Per-file messages go through ConcatAdvisor, which sends the
                        // path-prefixed text to the status descriptor and appends the name and
                        // text to the batch log.
                        Action<string> action = dispatcher.ConcatAdvisor;
                        // PopRef calls AwakeThread. A false result rejects the file before any
                        // step runs, and passing null lets ConcatAdvisor choose the message.
                        if (!PopRef(dispatcher._RuleThread))
                        {
                            action(null);
                            m_DicThread++;
                        }
                        else
                        {
                            flag = true;
                            // These three steps run in this order on the open writer before
                            // AwakeMethod yields the writer used by SetupMethod and ListMethod.
                            dispatcher._RuleThread.GetThread();
                            dispatcher._RuleThread.ListThread();
                            dispatcher._RuleThread.ResolveThread();
                            InterpreterConsumerWriter writer = ProccesorPropertyRecord.AwakeMethod(dispatcher._RuleThread, true);
                            // A false result from DeleteThread counts as a failure, but flag is
                            // already true, so the write time is still restored for this file.
                            if (!dispatcher._RuleThread.DeleteThread())
                            {
                                action(null);
                                m_DicThread++;
                            }
                            else
                            {
                                // SetupMethod returns a message and a tags string. A null message
                                // means there is nothing to report, and the tags go on to
                                // ListMethod either way.
                                ValueTuple<string, string> setupResult = ProccesorPropertyRecord.SetupMethod(dispatcher.classThread.fieldThread, writer, null, propertyRecord);
                                string message = setupResult.Item1;
                                string tags = setupResult.Item2;
                                if (message != null)
                                {
                                    action(message);
                                }

                                string s = ProccesorPropertyRecord.ListMethod(writer, tags, propertyRecord);
                                if (s != null)
                                {
                                    action(s);
                                }

                                // Reached only after DeleteThread succeeded; reporting messages
                                // above does not stop the file from counting as a success.
                                composerThread++;
                            }
                        }
                    }

                    // Restores the captured time only when SaveTagsKeepUpdateTime is set. Example:
                    // a file last written at time T and processed later ends with T as its write
                    // time again.
                    if (flag && MapRef(MusicTagWinApp.Properties.Settings.Default))
                    {
                        m_IdentifierThread.LastWriteTime = lastWriteTime;
                    }
                    }
                    catch (Exception ex)
                    {
                        // Logs the raw item path rather than the resolved one, because GetFullPath
                        // itself may be what threw.
                        m_UtilsThread.CloneConsumer(m_ExceptionThread[modelThread].merchantAuthentication);
                        m_UtilsThread.CloneConsumer(ex.Message);
                        m_DicThread++;
                    }

                    // Advanced for every item, failures included, so the loop never handles the
                    // same item twice.
                    modelThread++;
                }

                propertyRecord.Dispose();
            }

            /// <summary>
            /// Casts its argument, so any object other than a CancellationTokenSource throws
            /// InvalidCastException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VerifyRef(object a)
            {
                return ((CancellationTokenSource)a).IsCancellationRequested;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PushRef()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AssetRef()
            {
                return false;
            }

            /// <summary>
            /// Returns the resource text from AddFacade as an object.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ComputeRef()
            {
                return MusicTagWinApp.Properties.Resources.AddFacade();
            }

            /// <summary>
            /// Casts to InterpreterConsumerWriter and returns AwakeThread, which InterruptAdvisor
            /// uses as its gate for opening a file.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PopRef(object a)
            {
                return ((InterpreterConsumerWriter)a).AwakeThread();
            }

            /// <summary>
            /// Reads SaveTagsKeepUpdateTime from the settings instance passed in; InterruptAdvisor
            /// passes Settings.Default.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool MapRef(object a)
            {
                return ((MusicTagWinApp.Properties.Settings)a).SaveTagsKeepUpdateTime;
            }
        }

        /// <summary>
        /// Per-item link between the resolved full path and the worker that owns the shared log and
        /// FileInfo.
        /// </summary>
        private sealed class RoleCodeContainer
        {
            public string fieldThread;

            public ParamsConsumerWriter productThread;
        }

        /// <summary>
        /// Holds one file's open writer and container, and turns that file's messages into log
        /// entries.
        /// </summary>
        private sealed class WatcherPublisherDispatcher
        {
            public InterpreterConsumerWriter _RuleThread;

            public RoleCodeContainer classThread;

            /// <summary>
            /// Chooses the text in three steps: the given text, else a default resource text, and a
            /// non-blank CancelAttribute from the writer overrides both. Example: i = null with
            /// CancelAttribute returning spaces gives the default text, while CancelAttribute
            /// returning "locked" gives "locked". The text goes to the status descriptor prefixed
            /// by the full path, and to the log as file name, then text. It needs _RuleThread set
            /// and still open.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ConcatAdvisor(string i)
            {
                string text = i ?? MusicTagWinApp.Properties.Resources.InsertProxy();
                if (!CreateRef(_RuleThread.CancelAttribute()))
                {
                    text = _RuleThread.CancelAttribute();
                }

                DispatcherStatusDescriptor.NewAttribute(classThread.fieldThread + ": " + text);
                classThread.productThread.m_UtilsThread.CloneConsumer(classThread.productThread.m_IdentifierThread.Name);
                classThread.productThread.m_UtilsThread.CloneConsumer(text);
            }

            /// <summary>
            /// True for null, empty or whitespace-only text; ConcatAdvisor keeps its own text only
            /// when this is true.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CreateRef(object a)
            {
                return string.IsNullOrWhiteSpace((string)a);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DeleteRef()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RemoveRef()
            {
                return false;
            }
        }

        /// <summary>
        /// Async-void state machine for the batch that ParamsConsumerWriter runs. A state of 0
        /// means it is suspended at the single await, -2 means it has finished, and any other value
        /// starts the work.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct at : IAsyncStateMachine
        {
            public int state;

            public AsyncVoidMethodBuilder builder;

            public RepositoryConsumerWriter frmProgress;

            public TemplateAuthentication[] itemInfos;

            /// <summary>
            /// Copied into _StructThread, which InterruptAdvisor passes to ComputePublisher for
            /// each file.
            /// </summary>
            public bool canCancelFileReadonly;

            private ParamsConsumerWriter closure;

            public WrapperAuthenticationRule owner;

            /// <summary>
            /// Holds the awaiter across the suspension and is cleared on resume.
            /// </summary>
            private TaskAwaiter pendingAwaiter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.MoveNext()
            {
                int num = state;
                WrapperAuthenticationRule wrapperAuthenticationRule = owner;
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        // The closure carries all batch state, so the worker and the later summary
                        // read the same counters.
                        closure = new ParamsConsumerWriter
                        {
                            m_AdapterThread = frmProgress,
                            m_ExceptionThread = itemInfos,
                            _StructThread = canCancelFileReadonly,
                            writerThread = new CancellationTokenSource()
                        };
                        closure.m_AdapterThread.ViewItem(closure.SetupAdvisor);
                        closure.composerThread = 0;
                        closure.m_DicThread = 0;
                        closure.modelThread = 0;
                        closure.m_IdentifierThread = null;
                        ListRef(closure.m_AdapterThread, new RepositoryConsumerWriter.ImporterPublisherDispatcher(closure.ListAdvisor));
                        closure.m_UtilsThread = new TagItemAttribute();
                        // The token only stops Task.Run from starting the loop; once it is
                        // running, InterruptAdvisor polls writerThread itself. If the token is
                        // cancelled before the start, GetResult throws.
                        awaiter = Task.Run(new Action(closure.InterruptAdvisor), closure.writerThread.Token).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            state = 0;
                            pendingAwaiter = awaiter;
                            // state is set to 0 before suspending, so the resumed call takes the
                            // else branch instead of starting a second batch.
                            builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = pendingAwaiter;
                        pendingAwaiter = default(TaskAwaiter);
                        state = -1;
                    }

                    // Rethrows any exception that escaped InterruptAdvisor, which the catch below
                    // passes to the builder; per-file errors are already caught inside the loop.
                    awaiter.GetResult();
                    closure.m_AdapterThread.PrintItem();
                    (string, bool) tuple = default((string, bool));
                    tuple.Item2 = false;
                    // With more than one item, the successes, failures and items reached are
                    // formatted into a resource string and followed by the log. Example: five
                    // items, three tagged, one failed and a cancel after the fourth give 3, 1, 4.
                    if (closure.m_ExceptionThread.Length > 1)
                    {
                        tuple.Item1 = string.Concat(string.Format(string.Concat(MusicTagWinApp.Properties.Resources.ConnectFacade(), "\n", (string)TestRef()), closure.composerThread, closure.m_DicThread, closure.modelThread), "\n", closure.m_UtilsThread.ToString());
                    }
                    else if (closure.composerThread > 0)
                    {
                        // With a single item that succeeded, only the success text is shown.
                        tuple.Item1 = MusicTagWinApp.Properties.Resources.ConnectFacade();
                    }
                    else
                    {
                        // Otherwise only the log text is shown, with Item2 set to true; an empty
                        // item array also ends here, because composerThread stays 0.
                        tuple.Item1 = closure.m_UtilsThread.ToString();
                        tuple.Item2 = true;
                    }

                    // Forces a collection once the batch's writers and records are done, before
                    // the form is updated.
                    GC.Collect();
                    wrapperAuthenticationRule.PopDispatcher(false, true, true, tuple);
                }
                catch (Exception exception)
                {
                    // For an async void method, SetException raises the exception on the captured
                    // synchronization context, or on the thread pool if there is none.
                    state = -2;
                    builder.SetException(exception);
                    return;
                }

                state = -2;
                builder.SetResult();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                builder.SetStateMachine(stateMachine);
            }

            /// <summary>
            /// Casts both arguments and registers the handler with the progress window through
            /// SortItem.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ListRef(object a, object b)
            {
                ((RepositoryConsumerWriter)a).SortItem((RepositoryConsumerWriter.ImporterPublisherDispatcher)b);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object TestRef()
            {
                // Resource text used as the second line of the multi-item summary format.
                return MusicTagWinApp.Properties.Resources.VisitPrototype();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NewRef()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CustomizeRef()
            {
                return false;
            }
        }

        /// <summary>
        /// Closure for the delete batch that au starts; the worker writes the counters and
        /// WriteAdvisor reads them afterwards on the form's thread.
        /// </summary>
        private sealed class DescriptorCodeContainer
        {
            public CancellationTokenSource annotationThread;

            public RepositoryConsumerWriter invocationThread;

            public FileInfo factoryThread;

            public int setterThread;

            public TemplateAuthentication[] _CollectionThread;

            public int m_EventThread;

            public TagItemAttribute m_FilterThread;

            public int accountThread;

            public WrapperAuthenticationRule algoThread;

            /// <summary>
            /// Registered with the progress window through ViewItem; it requests cancellation once
            /// and leaves an already-cancelled source alone.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ResolveAdvisor()
            {
                if (!annotationThread.IsCancellationRequested)
                {
                    annotationThread.Cancel();
                }
            }

            /// <summary>
            /// Registered through SortItem. It sends resource text plus the current file name, the
            /// index and the total. factoryThread is null before the first file, so ?.Name adds
            /// nothing then.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void IncludeAdvisor()
            {
                invocationThread.AwakeItem(MusicTagWinApp.Properties.Resources.CalculatePrototype() + factoryThread?.Name, setterThread, _CollectionThread.Length);
            }

            /// <summary>
            /// Worker loop started by au through Task.Run. Each existing file is deleted and its
            /// path passed to MoveMethod and DefineMethod. A missing file or any exception is
            /// logged by name and counted in accountThread, and the loop moves on.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void FillAdvisor()
            {
                ProccesorPropertyRecord propertyRecord = new ProccesorPropertyRecord(true);
                // setterThread is the cursor and, after a cancel break, the number of files
                // reached; continue still advances it through the for step.
                for (; setterThread < _CollectionThread.Length; setterThread++)
                {
                    if (annotationThread.IsCancellationRequested)
                    {
                        break;
                    }

                    string text = _CollectionThread[setterThread].merchantAuthentication;
                    factoryThread = new FileInfo(text);
                    try
                    {
                        // A missing file is not an exception here: its name and a resource message
                        // are logged and it counts as a failure.
                        if (!factoryThread.Exists)
                        {
                            m_FilterThread.CloneConsumer(factoryThread.Name);
                            PrintRef(m_FilterThread, MusicTagWinApp.Properties.Resources.MovePrototype());
                            int num2 = accountThread;
                            accountThread = num2 + 1;
                            continue;
                        }

                        factoryThread.Delete();
                        int num = m_EventThread;
                        m_EventThread = num + 1;
                        // Both calls receive the path string, not the FileInfo, after the delete
                        // has succeeded and been counted.
                        ProccesorPropertyRecord.MoveMethod(text, propertyRecord);
                        ProccesorPropertyRecord.DefineMethod(text);
                    }
                    catch (Exception ex)
                    {
                        m_FilterThread.CloneConsumer(factoryThread.Name);
                        m_FilterThread.CloneConsumer(ex.Message);
                        int num2 = accountThread;
                        accountThread = num2 + 1;
                    }
                }

                // Disposes the shared record once every file has been handled or the loop was
                // cancelled.
                CloneRef(propertyRecord);
            }

            /// <summary>
            /// Posted to the form with BeginInvoke after the worker ends. It picks one of three
            /// summaries and then triggers _RulesMock's click handling.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void WriteAdvisor()
            {
                if (_CollectionThread.Length > 1)
                {
                    // Multi-item summary: deletions, failures and files reached fill the format,
                    // followed by the log. Example: four files, two deleted, one missing and a
                    // cancel after the third give 2, 1, 3.
                    DispatcherStatusDescriptor.AddAttribute(string.Concat(string.Format(string.Concat((string)CalculateRef(), "\n", MusicTagWinApp.Properties.Resources.VisitPrototype()), m_EventThread, accountThread, setterThread), "\n", m_FilterThread.ToString()));
                }
                else if (m_EventThread <= 0)
                {
                    // A single file that was not deleted shows only the log text.
                    QueryRef(m_FilterThread.ToString());
                }
                else
                {
                    // A single file that was deleted shows only the resource text.
                    DispatcherStatusDescriptor.AddAttribute(MusicTagWinApp.Properties.Resources.CancelPrototype());
                }

                algoThread._RulesMock.PerformClick();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SearchRef()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool EnableRef()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ResetRef()
            {
                return MusicTagWinApp.Properties.Resources.CalculatePrototype();
            }

            /// <summary>
            /// Casts both arguments and appends the text to the log.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PrintRef(object a, object b)
            {
                ((TagItemAttribute)a).CloneConsumer((string)b);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object IncludeRef(object a)
            {
                return ((Exception)a).Message;
            }

            /// <summary>
            /// Casts to ProccesorPropertyRecord and disposes it; FillAdvisor uses this for its
            /// shared record.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CloneRef(object a)
            {
                ((ProccesorPropertyRecord)a).Dispose();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CalculateRef()
            {
                return MusicTagWinApp.Properties.Resources.CancelPrototype();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void QueryRef(object a)
            {
                DispatcherStatusDescriptor.VerifyAttribute((string)a);
            }
        }

        /// <summary>
        /// Async-void state machine for the delete batch, with the same states as at: 0 means
        /// suspended at the await and -2 means finished.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct au : IAsyncStateMachine
        {
            public int state;

            public AsyncVoidMethodBuilder builder;

            public RepositoryConsumerWriter frmProgress;

            public TemplateAuthentication[] itemInfos;

            public WrapperAuthenticationRule owner;

            private DescriptorCodeContainer closure;

            private TaskAwaiter pendingAwaiter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.MoveNext()
            {
                int num = state;
                WrapperAuthenticationRule wrapperAuthenticationRule = owner;
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        closure = new DescriptorCodeContainer();
                        closure.invocationThread = frmProgress;
                        closure._CollectionThread = itemInfos;
                        closure.algoThread = owner;
                        closure.annotationThread = new CancellationTokenSource();
                        // The cancel handler is registered before the worker starts, so a cancel
                        // from the progress window can reach the token at any point.
                        closure.invocationThread.ViewItem(new RepositoryConsumerWriter.ImporterPublisherDispatcher(closure.ResolveAdvisor));
                        closure.setterThread = 0;
                        closure.factoryThread = null;
                        closure.invocationThread.SortItem(new RepositoryConsumerWriter.ImporterPublisherDispatcher(closure.IncludeAdvisor));
                        closure.m_EventThread = 0;
                        closure.accountThread = 0;
                        closure.m_FilterThread = new TagItemAttribute();
                        // As in at, the token only stops the task from starting; FillAdvisor polls
                        // annotationThread between files.
                        awaiter = Task.Run(new Action(closure.FillAdvisor), closure.annotationThread.Token).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            state = 0;
                            pendingAwaiter = awaiter;
                            builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = pendingAwaiter;
                        pendingAwaiter = default(TaskAwaiter);
                        state = -1;
                    }

                    awaiter.GetResult();
                    closure.invocationThread.PrintItem();
                    // The summary is posted to the form's thread with BeginInvoke rather than run
                    // here, and MoveNext finishes without waiting for it.
                    wrapperAuthenticationRule.BeginInvoke(new Action(closure.WriteAdvisor));
                }
                catch (Exception exception)
                {
                    // A failure from the worker or from BeginInvoke ends the machine through the
                    // builder instead of reaching WriteAdvisor.
                    state = -2;
                    builder.SetException(exception);
                    return;
                }

                state = -2;
                builder.SetResult();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                builder.SetStateMachine(stateMachine);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RunRef()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DefineRef()
            {
                return false;
            }
        }

        private sealed partial class ConnectionThread
        {
            /// <summary>
            /// Holds the same kind of batch state as the other closures: a cancel source, the
            /// progress window, the current file, a cursor, the items, a log and counters.
            /// </summary>
            public CancellationTokenSource _MappingThread;

            public RepositoryConsumerWriter m_SpecificationThread;

            public FileInfo m_TokenizerThread;

            public int _ContextThread;

            public TemplateAuthentication[] getterThread;

            public TagItemAttribute recordThread;

            public int _BaseThread;

            public int _InterceptorThread;

            public int m_ClientThread;

            /// <summary>
            /// The constructor passes the new instance to UpdateRef before any field is set.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ConnectionThread()
            {
                UpdateRef(this);
            }

            /// <summary>
            /// Requests cancellation once and leaves an already-cancelled source alone.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void DefineAdvisor()
            {
                if (!_MappingThread.IsCancellationRequested)
                {
                    _MappingThread.Cancel();
                }
            }

            /// <summary>
            /// Sends resource text plus the current file name, the cursor and the total to the
            /// progress window; a null m_TokenizerThread adds no name.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ViewAdvisor()
            {
                m_SpecificationThread.AwakeItem(MusicTagWinApp.Properties.Resources.PatchProxy() + m_TokenizerThread?.Name, _ContextThread, getterThread.Length);
            }
        }
    }
}
