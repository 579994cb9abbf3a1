/*
 * Runs long jobs for a WinForms form on a worker thread and posts their results back to the UI
 * thread. Two async state machines, ax and ay, each build a worker object, hook its cancel and
 * progress callbacks into a progress object, run one method on the thread pool, and await it. When
 * the work finishes, they refresh the progress object and queue a final method with BeginInvoke.
 * In ay's job, ProccesorAlgo walks a list of entries. For each file that reports an embedded
 * picture, it writes the picture bytes to a .jpg file and counts results. The smaller closure
 * classes update list items, apply tags, or save settings.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using MusicTag.Dispatcher;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTagWinApp;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        private partial struct ax : IAsyncStateMachine
        {
            void IAsyncStateMachine.MoveNext()
            {
                // The state is 0 only when resuming after an await. Every other value starts the
                // job from scratch.
                int num = lg;
                StateAuthenticationReader stateAuthenticationReader = lk;
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        // Builds the worker object and resets its progress fields and counters
                        // before any thread-pool work starts. The steps match ay's setup with
                        // ProccesorAlgo.
                        lj = new CustomerAlgo();
                        lj.infoAlgo = frmProgress;
                        lj.refAlgo = itemInfos;
                        lj.m_ResolverAlgo = new CancellationTokenSource();
                        lj.infoAlgo.StartGetter(lj.GetWriter);
                        lj.adapterAlgo = 0;
                        lj.m_SetterAlgo = null;
                        lj.infoAlgo.RateGetter(lj.CloneWriter);
                        lj.m_ExporterAlgo = 0;
                        lj.m_AccountAlgo = 0;
                        lj.databaseAlgo = 0;
                        lj.clientAlgo = new PrinterGetterID();
                        // The cancellation token only stops FindWriter from starting if it is
                        // already cancelled. Once the task is cancelled, GetResult throws, and
                        // that exception reaches the catch below.
                        awaiter = Task.Run(new Action(lj.FindWriter), lj.m_ResolverAlgo.Token).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            // Saves state 0 and the awaiter, then asks the builder to call
                            // MoveNext again when the task completes. It returns at once so the
                            // caller is not blocked.
                            lg = 0;
                            ll = awaiter;
                            lh.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        // Resume path: restores the stored awaiter, clears the field, and marks
                        // the machine as running (-1).
                        awaiter = ll;
                        ll = default(TaskAwaiter);
                        lg = -1;
                    }
                    // Rethrows any exception from FindWriter, so a failed worker skips
                    // UpdateGetter and EnableWriter.
                    awaiter.GetResult();
                    lj.infoAlgo.UpdateGetter();
                    // BeginInvoke queues EnableWriter on the form's UI thread and returns without
                    // waiting for it.
                    stateAuthenticationReader.BeginInvoke(new Action(lj.EnableWriter));
                }
                catch (Exception exception)
                {
                    // State -2 marks the machine finished. The exception goes to the builder
                    // instead of propagating out of MoveNext.
                    lg = -2;
                    lh.SetException(exception);
                    return;
                }
                lg = -2;
                lh.SetResult();
            }

            /// <summary>
            /// Forwards to the builder, which keeps the reference to this machine for later
            /// resumptions.
            /// </summary>
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                lh.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Holds all state shared between the UI callbacks and the worker loop in SelectWriter. Its
        /// counters are written on the worker thread and read by InitWriter after the await.
        /// </summary>
        private sealed class ProccesorAlgo
        {
            public CancellationTokenSource _ReponseAlgo;

            public MapItemComp _AdvisorAlgo;

            public FileInfo _TokenAlgo;

            /// <summary>
            /// Index of the entry being processed. After the loop it equals the number of entries
            /// handled, which is fewer than the total if cancelled.
            /// </summary>
            public int m_SingletonAlgo;

            public RegistryPool[] m_ConfigurationAlgo;

            public PrinterGetterID listenerAlgo;

            /// <summary>
            /// Number of pictures written to disk.
            /// </summary>
            public int _FilterAlgo;

            /// <summary>
            /// Number of entries skipped: the file could not be read, it has no picture, or the
            /// picture was rejected.
            /// </summary>
            public int creatorAlgo;

            /// <summary>
            /// Number of entries whose picture handling threw.
            /// </summary>
            public int _ParamAlgo;

            public ProccesorAlgo()
            {
            }

            /// <summary>
            /// Registered as the progress object's cancel callback. It requests cancellation only
            /// if none is pending yet.
            /// </summary>
            internal void RegisterWriter()
            {
                if (SetSerializer(_ReponseAlgo))
                {
                    return;
                }
                _ReponseAlgo.Cancel();
            }

            internal void VerifyWriter()
            {
                // Reports progress as a resource text followed by the current file name, plus the
                // index and total. Before the first file, _TokenAlgo is null and only the resource
                // text is shown.
                _AdvisorAlgo.NewGetter(Resources.ValidateInterceptor() + (_TokenAlgo != null ? EnableSerializer(_TokenAlgo) : null), m_SingletonAlgo, m_ConfigurationAlgo.Length);
            }

            internal void SelectWriter()
            {
                // Cancellation is checked once per entry, so the current file always finishes
                // before the loop stops.
                while (m_SingletonAlgo < m_ConfigurationAlgo.Length)
                {
                    TaskAuthenticationDispatcher dispatcher = new TaskAuthenticationDispatcher();
                    dispatcher._IssuerAlgo = this;
                    if (_ReponseAlgo.IsCancellationRequested)
                    {
                        return;
                    }
                    // Normalises the entry's path. _TokenAlgo is then set so that progress and
                    // error messages name this file.
                    dispatcher.m_ClassAlgo = Path.GetFullPath(m_ConfigurationAlgo[m_SingletonAlgo].methodPool);
                    _TokenAlgo = new FileInfo(dispatcher.m_ClassAlgo);
                    using (SchemaPrinterConsumer testerAlgo = new SchemaPrinterConsumer(dispatcher.m_ClassAlgo))
                    {
                        Action<string> registerAlgo = dispatcher.CheckWriter;
                        // When FillRules returns false, the file is counted as skipped and no
                        // picture lookup happens.
                        if (testerAlgo.FillRules())
                        {
                            SetupSerializer(testerAlgo, false);
                            object obj = testerAlgo["haspicture"];
                            byte[] pictureData;
                            // The "haspicture" value must be a boxed true, and "picturedata" must
                            // be a byte array. Any other value counts as skipped.
                            if (obj is bool && (bool)obj && (pictureData = testerAlgo["picturedata"] as byte[]) != null)
                            {
                                try
                                {
                                    SchemaPrinterConsumer.RequestGetterID request = new SchemaPrinterConsumer.RequestGetterID
                                    {
                                        propertyAlgo = pictureData
                                    };
                                    // RevertRules fills the request from the bytes. The image is
                                    // kept only if m_WrapperAlgo is set and both testsAlgo and
                                    // _WorkerAlgo are positive.
                                    SchemaPrinterConsumer.RevertRules(request);
                                    if (request.m_WrapperAlgo != null && request.testsAlgo > 0 && request._WorkerAlgo > 0)
                                    {
                                        // The output path is derived from the source file and an
                                        // extension chosen from m_WrapperAlgo with ".jpg" as
                                        // fallback. The original bytes are written unchanged.
                                        string text = ValueItemComp.EnableAuthentication(request.m_WrapperAlgo, ".jpg");
                                        System.IO.File.WriteAllBytes(ValueItemComp.RegisterAuthentication(dispatcher.m_ClassAlgo, text), pictureData);
                                        _FilterAlgo++;
                                    }
                                    else
                                    {
                                        creatorAlgo++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    registerAlgo(ex.Message);
                                    _ParamAlgo++;
                                }
                            }
                            else
                            {
                                creatorAlgo++;
                            }
                        }
                        else
                        {
                            creatorAlgo++;
                        }
                    }
                    // Advances after the consumer is disposed, so the next file opens only after
                    // this one is released.
                    m_SingletonAlgo++;
                }
            }

            internal void InitWriter()
            {
                // With several entries, the summary fills the format with written, failed, skipped
                // and processed counts, in that order, followed by the collected error text. For
                // example, 10 entries with 6 written, 1 failed and 3 skipped give 6, 1, 3, 10.
                if (m_ConfigurationAlgo.Length > 1)
                {
                    ValueItemComp.PrepareAuthentication(string.Format(Resources.ListInterceptor() + "\n" + Resources.EnableInterceptor(), new object[]
                    {
                        _FilterAlgo,
                        _ParamAlgo,
                        creatorAlgo,
                        m_SingletonAlgo
                    }) + "\n" + listenerAlgo.ToString());
                    return;
                }
                // With a single entry, a successful write shows only the short message. Otherwise
                // the collected error text is shown, which is empty when the file was just
                // skipped.
                if (_FilterAlgo > 0)
                {
                    ValueItemComp.PrepareAuthentication(Resources.ListInterceptor());
                    return;
                }
                ValueItemComp.MoveAuthentication(listenerAlgo.ToString());
            }

            /// <summary>
            /// These static helpers only cast their object argument and forward one call.
            /// </summary>
            internal static bool SetSerializer(object a)
            {
                return ((CancellationTokenSource)a).IsCancellationRequested;
            }

            internal static object EnableSerializer(object a)
            {
                return ((FileSystemInfo)a).Name;
            }

            internal static void SetupSerializer(object a, bool comparevalue)
            {
                ((SchemaPrinterConsumer)a).SearchRules(comparevalue);
            }
        }

        /// <summary>
        /// One is created per entry so that CheckWriter can report that entry's full path.
        /// </summary>
        private sealed class TaskAuthenticationDispatcher
        {
            public string m_ClassAlgo;

            public ProccesorAlgo _IssuerAlgo;

            public TaskAuthenticationDispatcher()
            {
                InitSerializer(this);
            }

            internal void CheckWriter(string first)
            {
                // Falls back to a resource text when the exception message is blank.
                string text = Resources.RevertInterceptor();
                if (!string.IsNullOrWhiteSpace(first))
                {
                    text = first;
                }
                // Logs the full path with the message, then adds the short file name and the
                // message to the summary collector used by InitWriter.
                ConnectSerializer(m_ClassAlgo + ": " + text);
                _IssuerAlgo.listenerAlgo.InstantiateDecorator(_IssuerAlgo._TokenAlgo.Name);
                _IssuerAlgo.listenerAlgo.InstantiateDecorator(text);
            }

            internal static void ConnectSerializer(object a)
            {
                ValueItemComp.ResetAuthentication((string)a);
            }
        }

        private struct ay : IAsyncStateMachine
        {
            /// <summary>
            /// Machine state: 0 while waiting on the task, -1 while running, -2 once finished.
            /// </summary>
            public int lm;
            public AsyncVoidMethodBuilder ln;
            public MapItemComp frmProgress;
            public RegistryPool[] itemInfos;
            ProccesorAlgo processor;
            public StateAuthenticationReader lp;
            TaskAwaiter pendingAwaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int num = lm;
                StateAuthenticationReader stateAuthenticationReader = lp;
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        processor = new ProccesorAlgo();
                        processor._AdvisorAlgo = frmProgress;
                        processor.m_ConfigurationAlgo = itemInfos;
                        processor._ReponseAlgo = new CancellationTokenSource();
                        // Registers RegisterWriter so that cancelling from the progress object
                        // cancels the token read by SelectWriter.
                        RunSerializer(processor._AdvisorAlgo, new MapItemComp.AttrDefinitionAttribute(processor.RegisterWriter));
                        processor.m_SingletonAlgo = 0;
                        processor._TokenAlgo = null;
                        // Registers VerifyWriter so that the progress object can request the
                        // current file name and position.
                        processor._AdvisorAlgo.RateGetter(processor.VerifyWriter);
                        processor._FilterAlgo = 0;
                        processor._ParamAlgo = 0;
                        processor.creatorAlgo = 0;
                        processor.listenerAlgo = new PrinterGetterID();
                        // Runs the entry loop on the thread pool with the processor's token. Its
                        // awaiter is handled like the one in ax.
                        awaiter = PostSerializer(Task.Run(new Action(processor.SelectWriter), CallSerializer(processor._ReponseAlgo)));
                        if (!awaiter.IsCompleted)
                        {
                            lm = 0;
                            pendingAwaiter = awaiter;
                            ln.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = pendingAwaiter;
                        pendingAwaiter = default(TaskAwaiter);
                        lm = -1;
                    }
                    // A crash in SelectWriter surfaces here, so the summary is not shown.
                    awaiter.GetResult();
                    processor._AdvisorAlgo.UpdateGetter();
                    // Shows the summary through BeginInvoke so that InitWriter's message calls run
                    // on the form's UI thread.
                    PatchSerializer(stateAuthenticationReader, new Action(processor.InitWriter));
                }
                catch (Exception exception)
                {
                    lm = -2;
                    ln.SetException(exception);
                    return;
                }
                lm = -2;
                ln.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                ln.SetStateMachine(stateMachine);
            }

            /// <summary>
            /// Each helper below casts its arguments and performs one call. This keeps the MoveNext
            /// body free of explicit types.
            /// </summary>
            internal static void RunSerializer(object a, object b)
            {
                ((MapItemComp)a).StartGetter((MapItemComp.AttrDefinitionAttribute)b);
            }

            internal static CancellationToken CallSerializer(object a)
            {
                return ((CancellationTokenSource)a).Token;
            }

            internal static TaskAwaiter PostSerializer(object a)
            {
                return ((Task)a).GetAwaiter();
            }

            internal static object PatchSerializer(object a, object b)
            {
                return ((Control)a).BeginInvoke((Delegate)b);
            }
        }

        private sealed class SchemaAlgo
        {
            public SchemaPrinterConsumer recordAlgo;
            public StateAuthenticationReader _ImporterAlgo;

            public SchemaAlgo()
            {
            }

            internal void RemoveWriter(string item)
            {
                // Looks up the item by key in the collection returned by CalculateInitializer and
                // replaces its text with the value computed for that key.
                _ImporterAlgo.CalculateInitializer()[item].Text = recordAlgo.PushAlgo(item);
            }
        }

        private sealed class FacadeRulesMap
        {
            public ValueTuple<string, string, int>[] globalAlgo;
            public StateAuthenticationReader m_CandidateAlgo;

            public FacadeRulesMap()
            {
            }

            /// <summary>
            /// For each tuple, a non-null second value becomes the Tag of the list item at the
            /// index in the third value. Afterwards, CollectRequest runs once with fixed flags and
            /// the incoming message tuple.
            /// </summary>
            internal void DestroyWriter(ValueTuple<string, bool> msgWrapper)
            {
                ValueTuple<string, string, int>[] array = globalAlgo;
                foreach (ValueTuple<string, string, int> valueTuple in array)
                {
                    string text = valueTuple.Item2;
                    int item = valueTuple.Item3;
                    if (text != null)
                    {
                        m_CandidateAlgo._FacadeGetter.Items[item].Tag = text;
                    }
                }
                m_CandidateAlgo.CollectRequest(false, true, true, msgWrapper);
            }
        }

        private sealed class StrategyOrderAdapter
        {
            public AppSettingData _ParameterAlgo;

            public StateAuthenticationReader m_ManagerAlgo;

            public StrategyOrderAdapter()
            {
            }

            internal void TestWriter()
            {
                // FileMode.Create creates the file, or truncates an existing one, before the
                // binary serialization of _ParameterAlgo.
                using (FileStream fileStream = new FileStream(AppSettingData.AppSettingDataPath, FileMode.Create))
                {
                    GetSerializer(new BinaryFormatter(), fileStream, _ParameterAlgo);
                }
                // The sort and window-position objects are stored as JSON strings in the
                // application settings.
                Settings.Default.SortSetting = JsonConvert.SerializeObject(m_ManagerAlgo.SortSetting);
                ((Settings)StopSerializer()).MainFormPosSizeInfo = JsonConvert.SerializeObject(m_ManagerAlgo.MainFormPosSizeInfo);
                // The as cast stores null when the item's Tag is not a string.
                Settings.Default.FilterListViewType = m_ManagerAlgo.authenticationTokenizer.Tag as string;
                Settings.Default.FilterListViewKeyword = (string)ValidateSerializer(m_ManagerAlgo._AlgoTokenizer);
                // All settings are assigned, and VerifyFactory runs, before Save persists them.
                // The two CandidatePrinter calls follow the save.
                Settings.Default.LastVersionCode = 15;
                CollectionAuthenticationDispatcher.VerifyFactory();
                Settings.Default.Save();
                CandidatePrinter.ConcatTokenizer();
                CandidatePrinter.SelectTokenizer();
            }

            internal static void GetSerializer(object a, object b, object c)
            {
                ((BinaryFormatter)a).Serialize((Stream)b, c);
            }

            internal static object StopSerializer()
            {
                return Settings.Default;
            }

            internal static object ValidateSerializer(object a)
            {
                return ((ToolStripItem)a).Text;
            }
        }

        private partial struct az : IAsyncStateMachine
        {
            /// <summary>
            /// Same layout as ay: lr is the state, ls the builder, lt the owning form, and lu the
            /// pending awaiter.
            /// </summary>
            public int lr;
            public AsyncVoidMethodBuilder ls;
            public StateAuthenticationReader lt;
            public IssuerPrinterConsumer form;
            TaskAwaiter lu;
        }
    }
}
