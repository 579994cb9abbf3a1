/*
 * Exports data embedded in audio files in background batches: one batch writes each track's lyrics
 * to a text file, another writes each track's embedded picture as a .jpg file. Each batch is run
 * by a hand-written async state machine that builds a closure object, registers a cancel callback
 * and a progress callback on the frmProgress object, runs the per-file loop through Task.Run, then
 * calls PrintItem and queues a summary on the form's thread with BeginInvoke. The closure holds
 * all state shared by the loop and the callbacks: the item array, the current index, the saved,
 * failed and skipped counters, the current file and an error log that the per-file error helpers
 * append to. A smaller class copies a tag value into the Text of a control looked up by the same
 * key.
 */
using MusicTagWinApp.Writers;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : Form
    {
        #region 类对象接口
        private sealed partial class ExceptionAttrManager
        {
            /// <summary>
            /// Array of (old name, new name, count) tuples, one per entry.
            /// </summary>
            public (string oldFName, string newFName, int count)[] m_HelperThread;

            /// <summary>
            /// Back-reference to the owning form.
            /// </summary>
            public WrapperAuthenticationRule tokenThread;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ExceptionAttrManager()
            {
            }
        }

        private sealed partial class ConnectionThread
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OrderAdvisor()
            {
                // _ContextThread is both the loop index and the processed count shown in the
                // summary, so it is incremented after every item, whether saved, skipped or
                // failed; a cancel leaves it at the number of items finished.
                while (_ContextThread < getterThread.Length)
                {
                    // A new holder per item, so the error callback made below captures this item's
                    // path and not a later one.
                    StrategyAttributeInstance strAttrManager = new StrategyAttributeInstance();
                    strAttrManager._StubThread = this;
                    // Checked once per pass, so a cancel takes effect between files; the file
                    // being handled always finishes first.
                    if (ManageRef(_MappingThread))
                    {
                        break;
                    }
                    // m_TokenizerThread is kept on the closure so the progress text and the error
                    // log can use the current file's name.
                    strAttrManager.iteratorThread = Path.GetFullPath(getterThread[_ContextThread].merchantAuthentication);
                    m_TokenizerThread = new FileInfo(strAttrManager.iteratorThread);
                    // The reader is disposed at the end of each pass, also when an exception
                    // escapes the loop.
                    using (InterpreterConsumerWriter audio = new InterpreterConsumerWriter(strAttrManager.iteratorThread))
                    {
                        Action<string> showError = new Action<string>(strAttrManager.SortAdvisor);

                        // A file that AwakeThread rejects counts as skipped (m_ClientThread), not
                        // failed.
                        if (audio.AwakeThread())
                        {
                            audio.GetThread();
                            audio.ListThread();

                            // The value is used only if it is a string that is not blank; a
                            // missing key, a non-string value or an empty or whitespace text
                            // counts as skipped.
                            var lyrStr = audio["lyrics"] as string;
                            var y = lyrStr;
                            if (lyrStr != null && !string.IsNullOrWhiteSpace(y))
                            {
                                try
                                {
                                    // The encoding name comes from user settings; an unknown name
                                    // makes Encoding.GetEncoding throw, which the catch below
                                    // counts as a failure.
                                    string typeLrc = MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding;
                                    File.WriteAllText(Descriptors.DispatcherStatusDescriptor.CreatePublisher(strAttrManager.iteratorThread, audio), y, Encoding.GetEncoding(typeLrc));
                                    _BaseThread++;
                                }
                                catch (Exception ex)
                                {
                                    // SortAdvisor logs the message and adds the file name and the
                                    // message to the error log.
                                    showError(ex.Message);
                                    _InterceptorThread++;
                                }
                            }
                            else
                            {
                                m_ClientThread++;
                            }
                        }
                        else
                        {
                            m_ClientThread++;
                        }
                    }
                    _ContextThread++;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void DeleteAdvisor()
            {
                // With more than one item the full summary is shown, the counts in the order
                // saved, failed, skipped, processed, then the error log; e.g. three files, one
                // saved, one whose write threw, one without lyrics give 1, 1, 1, 3.
                if (getterThread.Length > 1)
                {
                    Descriptors.DispatcherStatusDescriptor.AddAttribute(string.Format(MusicTagWinApp.Properties.Resources.MapProxy(), Descriptors.DispatcherStatusDescriptor.PreparePublisher()) + "\n" + string.Format(MusicTagWinApp.Properties.Resources.ValidatePrototype(), new object[] { _BaseThread, _InterceptorThread, m_ClientThread, _ContextThread }) + "\n" + recordThread.ToString());
                    return;
                }
                // One file and nothing saved: only the error log text is shown, through
                // VerifyAttribute.
                if (_BaseThread <= 0)
                {
                    Descriptors.DispatcherStatusDescriptor.VerifyAttribute(recordThread.ToString());
                    return;
                }
                // One file saved: only the success message is shown.
                Descriptors.DispatcherStatusDescriptor.AddAttribute(string.Format(MusicTagWinApp.Properties.Resources.MapProxy(), Descriptors.DispatcherStatusDescriptor.PreparePublisher()));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ManageRef(object tokenSource)
            {
                // The argument is cast, so anything other than a CancellationTokenSource throws
                // InvalidCastException.
                return ((CancellationTokenSource)tokenSource).IsCancellationRequested;
            }
        }

        private sealed class StrategyAttributeInstance
        {
            public string iteratorThread;

            public ConnectionThread _StubThread;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public StrategyAttributeInstance()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SortAdvisor(string message)
            {
                // A blank or null message is replaced by a fixed resource text.
                string s = MusicTagWinApp.Properties.Resources.InsertProxy();
                if (!ExcludeRef(message))
                {
                    s = message;
                }
                // The log line uses the full path, while the error log gets the short file name
                // and the message as two separate entries; the name comes from m_TokenizerThread,
                // which OrderAdvisor set for the current file.
                Descriptors.DispatcherStatusDescriptor.CountAttribute(iteratorThread + ": " + s);
                _StubThread.recordThread.CloneConsumer(_StubThread.m_TokenizerThread.Name);
                _StubThread.recordThread.CloneConsumer(s);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ExcludeRef(object value)
            {
                // A null value casts without error and counts as blank.
                return string.IsNullOrWhiteSpace((string)value);
            }
        }

        [StructLayout(LayoutKind.Auto)]
        private struct LyricsSaveStateMachine : IAsyncStateMachine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.MoveNext()
            {
                // Any state other than 0 means a first entry; 0 means resuming after the awaited
                // task; -2 is written once the method has finished.
                int num = state;
                WrapperAuthenticationRule tar11 = owner;
                try
                {
                    TaskAwaiter task;
                    if (num != 0)
                    {
                        // The closure lives in the state machine's field so it survives the
                        // suspension at the await.
                        closure = new ConnectionThread();
                        closure.m_SpecificationThread = frmProgress;
                        closure.getterThread = itemInfos;
                        closure._MappingThread = new CancellationTokenSource();
                        // The cancel callback is registered before the loop starts, so a cancel
                        // during the first file is seen at the next pass.
                        closure.m_SpecificationThread.ViewItem(new RepositoryConsumerWriter.ImporterPublisherDispatcher(closure.DefineAdvisor));
                        closure._ContextThread = 0;
                        closure.m_TokenizerThread = null;
                        closure.m_SpecificationThread.SortItem(new RepositoryConsumerWriter.ImporterPublisherDispatcher(closure.ViewAdvisor));
                        closure._BaseThread = 0;
                        closure._InterceptorThread = 0;
                        closure.m_ClientThread = 0;
                        closure.recordThread = new MusicTagWinApp.Attributes.TagItemAttribute();
                        // The token only stops the task from starting if it is already cancelled;
                        // a cancel while the loop runs relies on the loop's own check.
                        task = Task.Run(new Action(closure.OrderAdvisor), closure._MappingThread.Token).GetAwaiter();
                        if (!task.IsCompleted)
                        {
                            // Suspends: the awaiter is stored and the builder calls MoveNext again
                            // when the task ends, which then takes the else branch.
                            num = (state = 0);
                            awaiter = task;
                            builder.AwaitUnsafeOnCompleted<TaskAwaiter, LyricsSaveStateMachine>(ref task, ref this);
                            return;
                        }
                    }
                    else
                    {
                        task = awaiter;
                        awaiter = default;
                        num = (state = -1);
                    }
                    // GetResult rethrows any exception from the loop, which skips PrintItem and
                    // the summary and goes to the catch.
                    task.GetResult();
                    closure.m_SpecificationThread.PrintItem();
                    // BeginInvoke queues DeleteAdvisor on the form's thread and returns without
                    // waiting for it.
                    tar11.BeginInvoke(new Action(closure.DeleteAdvisor));
                }
                catch (Exception exception)
                {
                    state = -2;
                    // An async void builder has no caller to receive the exception; it is raised
                    // on the captured synchronization context or the thread pool.
                    builder.SetException(exception);
                    return;
                }
                state = -2;
                builder.SetResult();
            }

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                builder.SetStateMachine(stateMachine);
            }

            public int state;

            /// <summary>
            /// AsyncVoidMethodBuilder means whoever starts this method cannot await it or observe
            /// its completion.
            /// </summary>
            public AsyncVoidMethodBuilder builder;

            public RepositoryConsumerWriter frmProgress;

            public TemplateAuthentication[] itemInfos;

            private ConnectionThread closure;

            public WrapperAuthenticationRule owner;

            private TaskAwaiter awaiter;
        }

        private sealed class MessageConsumerWriter
        {
            /// <summary>
            /// Shared by the cancel callback InitAdvisor and the loop ResetAdvisor, which polls it.
            /// </summary>
            public CancellationTokenSource repositoryThread;

            public RepositoryConsumerWriter _DatabaseThread;

            public FileInfo interpreterThread;

            /// <summary>
            /// Loop index and processed count, read by the progress callback and the summary.
            /// </summary>
            public int _ConfigThread;

            public TemplateAuthentication[] _PolicyThread;

            public MusicTagWinApp.Attributes.TagItemAttribute _TagThread;

            /// <summary>
            /// Counters: printerThread counts saved pictures, callbackThread skipped files,
            /// m_SchemaThread failures.
            /// </summary>
            public int printerThread;

            public int callbackThread;

            public int m_SchemaThread;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public MessageConsumerWriter()
            {
                // Passes the new instance to FillReponse before the state machine sets any of its
                // fields.
                FillReponse(this);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void InitAdvisor()
            {
                // The check keeps a second cancel request from calling Cancel again.
                if (!repositoryThread.IsCancellationRequested)
                {
                    repositoryThread.Cancel();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void StartAdvisor()
            {
                // The ?. is needed because interpreterThread is null until the first file is
                // opened; the text is a resource prefix plus the file name, with the index and the
                // total count.
                _DatabaseThread.AwakeItem(MusicTagWinApp.Properties.Resources.ComputePrototype() + interpreterThread?.Name, _ConfigThread, _PolicyThread.Length);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ResetAdvisor()
            {
                while (_ConfigThread < _PolicyThread.Length)
                {
                    RegPublisherMapper paramsManager = new RegPublisherMapper();
                    paramsManager.paramsThread = this;
                    if (repositoryThread.IsCancellationRequested)
                    {
                        break;
                    }
                    paramsManager.m_SystemThread = Path.GetFullPath(_PolicyThread[_ConfigThread].merchantAuthentication);
                    interpreterThread = new FileInfo(paramsManager.m_SystemThread);
                    using (InterpreterConsumerWriter audio = new InterpreterConsumerWriter(paramsManager.m_SystemThread))
                    {
                        Action<string> showErrorAction = new Action<string>(paramsManager.LogoutAdvisor);
                        if (audio.AwakeThread())
                        {
                            // Called with false before the picture keys are read.
                            audio.ConcatThread(false);
                            object obj3;
                            byte[] pictureData;
                            bool a;
                            // Only a boxed bool true counts; a missing key or a value of another
                            // type is treated as no picture.
                            if ((obj3 = audio["haspicture"]) is bool)
                            {
                                a = (bool)obj3;
                            }
                            else
                            {
                                a = false;
                            }
                            // With no picture flag or no byte[] picture data the file counts as
                            // skipped.
                            if (a
                                && (pictureData = (audio["picturedata"] as byte[])) != null)
                            {
                                try
                                {
                                    InterpreterConsumerWriter.TemplatePublisherMapper picInfo = new InterpreterConsumerWriter.TemplatePublisherMapper
                                    {
                                        _DecoratorAttribute = pictureData
                                    };
                                    // FillThread fills picInfo from the bytes; the file is written
                                    // only if configurationAttribute is not null and both numeric
                                    // fields are above zero, otherwise it counts as skipped.
                                    InterpreterConsumerWriter.FillThread(picInfo);
                                    if (picInfo.configurationAttribute != null && picInfo.m_WorkerAttribute > 0 && picInfo._AdvisorAttribute > 0)
                                    {
                                        // The name part is built from configurationAttribute with
                                        // ".jpg" passed in, and the target path from the track's
                                        // path; the original bytes are written unchanged.
                                        string str = Descriptors.DispatcherStatusDescriptor.ForgotPublisher(picInfo.configurationAttribute, ".jpg");
                                        File.WriteAllBytes(Descriptors.DispatcherStatusDescriptor.TestPublisher(paramsManager.m_SystemThread, str), pictureData);
                                        printerThread++;
                                    }
                                    else
                                    {
                                        callbackThread++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Exceptions from FillThread, building the path or the write
                                    // are logged and counted as failures; the loop goes on with
                                    // the next file.
                                    showErrorAction(ex.Message);
                                    m_SchemaThread++;
                                }
                            }
                            else
                            {
                                callbackThread++;
                            }
                        }
                        else
                        {
                            callbackThread++;
                        }
                    }
                    _ConfigThread++;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetAdvisor()
            {
                // With several items the success text and the count line are joined and used
                // together as the format string, filled with saved, failed, skipped and processed
                // counts, then followed by the error log.
                if (_PolicyThread.Length > 1)
                {
                    string b = (string)CompareReponse();
                    Descriptors.DispatcherStatusDescriptor.AddAttribute(string.Format(b + "\n" + MusicTagWinApp.Properties.Resources.ValidatePrototype(), printerThread, m_SchemaThread, callbackThread, _ConfigThread) + "\n" + _TagThread.ToString());
                    return;
                }
                // One file saved: only the success message.
                if (printerThread > 0)
                {
                    Descriptors.DispatcherStatusDescriptor.AddAttribute(MusicTagWinApp.Properties.Resources.CalcPrototype());
                    return;
                }
                // One file not saved: only the error log text is shown.
                CollectReponse(_TagThread.ToString());
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CompareReponse()
            {
                return MusicTagWinApp.Properties.Resources.CalcPrototype();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CollectReponse(object message)
            {
                Descriptors.DispatcherStatusDescriptor.VerifyAttribute((string)message);
            }
        }

        private sealed class RegPublisherMapper
        {
            public string m_SystemThread;

            public MessageConsumerWriter paramsThread;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RegPublisherMapper()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void LogoutAdvisor(string init)
            {
                // Same fallback as SortAdvisor, but the line is logged through EnableAttribute.
                string t = MusicTagWinApp.Properties.Resources.InsertProxy();
                if (!string.IsNullOrWhiteSpace(init))
                {
                    t = init;
                }
                Descriptors.DispatcherStatusDescriptor.EnableAttribute(m_SystemThread + ": " + t);
                // Reads interpreterThread, which ResetAdvisor set for the file being handled.
                paramsThread._TagThread.CloneConsumer(paramsThread.interpreterThread.Name);
                paramsThread._TagThread.CloneConsumer(t);
            }
        }

        [StructLayout(LayoutKind.Auto)]
        private struct CoverSaveStateMachine : IAsyncStateMachine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.MoveNext()
            {
                int num = state;
                WrapperAuthenticationRule tar12 = owner;
                try
                {
                    TaskAwaiter task;
                    if (num != 0)
                    {
                        // Same setup as LyricsSaveStateMachine, but the loop is ResetAdvisor and
                        // the summary SetAdvisor.
                        closure = new MessageConsumerWriter();
                        closure._DatabaseThread = frmProgress;
                        closure._PolicyThread = itemInfos;
                        closure.repositoryThread = new CancellationTokenSource();
                        closure._DatabaseThread.ViewItem(new RepositoryConsumerWriter.ImporterPublisherDispatcher(closure.InitAdvisor));
                        closure._ConfigThread = 0;
                        closure.interpreterThread = null;
                        closure._DatabaseThread.SortItem(new RepositoryConsumerWriter.ImporterPublisherDispatcher(closure.StartAdvisor));
                        closure.printerThread = 0;
                        closure.m_SchemaThread = 0;
                        closure.callbackThread = 0;
                        closure._TagThread = new MusicTagWinApp.Attributes.TagItemAttribute();
                        // RestartReponse only casts and takes the awaiter; the token again only
                        // blocks a start after a cancel.
                        task = RestartReponse(Task.Run(new Action(closure.ResetAdvisor), closure.repositoryThread.Token));
                        if (!task.IsCompleted)
                        {
                            num = (state = 0);
                            awaiter = task;
                            builder.AwaitUnsafeOnCompleted<TaskAwaiter, CoverSaveStateMachine>(ref task, ref this);
                            return;
                        }
                    }
                    else
                    {
                        task = awaiter;
                        awaiter = default;
                        num = (state = -1);
                    }
                    // An exception from ResetAdvisor surfaces here and skips PrintItem and
                    // SetAdvisor.
                    task.GetResult();
                    closure._DatabaseThread.PrintItem();
                    tar12.BeginInvoke(new Action(closure.SetAdvisor));
                }
                catch (Exception exception)
                {
                    state = -2;
                    builder.SetException(exception);
                    return;
                }
                state = -2;
                builder.SetResult();
            }

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                this.builder.SetStateMachine(stateMachine);
            }

            public int state;

            public AsyncVoidMethodBuilder builder;

            public RepositoryConsumerWriter frmProgress;

            public TemplateAuthentication[] itemInfos;

            private MessageConsumerWriter closure;

            public WrapperAuthenticationRule owner;

            private TaskAwaiter awaiter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static TaskAwaiter RestartReponse(object task)
            {
                // A non-Task argument throws InvalidCastException.
                return ((Task)task).GetAwaiter();
            }
        }

        private sealed class MessageThread
        {
            public InterpreterConsumerWriter m_TaskThread;

            public WrapperAuthenticationRule _ExporterThread;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public MessageThread()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CustomizeAdvisor(string key)
            {
                // The same key selects the control in MoveSerializer's collection and the value
                // from the writer; a key with no matching control fails on the lookup.
                _ExporterThread.MoveSerializer()[key].Text = (string)PublishReponse(m_TaskThread, key);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PublishReponse(object writer, object key)
            {
                // The result is returned as object; CustomizeAdvisor casts it to string, so a
                // non-string value throws there.
                return ((InterpreterConsumerWriter)writer).SetThread((string)key);
            }
        }
        #endregion
    }
}
