/*
 * Applies tag edits to a batch of audio files on a background thread, then reports counts and
 * collected messages. The ap state machine fills a fresh VisitorSerializerObject, runs its
 * ComputeAdvisor through Task.Run, and builds a summary from its counters. ComputeAdvisor opens
 * each file with InterpreterConsumerWriter and either applies a lyrics command (SearchAdvisor) or
 * copies field values from _FacadeThread. It then saves, may write a lyrics file and may restore
 * the write time. IteratorSingletonTemplate.PatchAdvisor runs a similar loop that writes
 * already-loaded tag objects back to the files named by their "filepath" entries, and small holder
 * classes give failure callbacks the path and the owning worker.
 */
using System;
using System.Collections.Generic;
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
using MusicTagWinApp.Common;
using MusicTagWinApp.Lists;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Writers;

namespace MusicTag.Rules
{
    partial class WrapperAuthenticationRule : Form
    {
        private sealed partial class VisitorSerializerObject
        {
            /// <summary>
            /// Runs on a worker thread and relies on the fields the ap state machine sets first.
            /// _PropertyThread is a field, not a local, so after a cancel it still holds how many
            /// files were reached, and the summary prints it.
            /// </summary>
            internal void ComputeAdvisor()
            {
                // Picture data is checked before any file is touched. If AwakeDispatcher leaves
                // any entry with regAttribute set, the whole batch stops with the ManageFacade
                // message and every counter stays at zero.
                if (_FacadeThread.TryGetValue("allpicturedata", out object val))
                {
                    List<InterpreterConsumerWriter.TemplatePublisherMapper> list = val as List<InterpreterConsumerWriter.TemplatePublisherMapper>;
                    AwakeDispatcher(list);
                    if (list.Exists((InterpreterConsumerWriter.TemplatePublisherMapper c) => c.regAttribute))
                    {
                        DispatcherStatusDescriptor.QueryAttribute(Resources.ManageFacade());
                        m_PrototypeThread.CloneConsumer(Resources.ManageFacade());
                        return;
                    }
                }
                // SearchAdvisor is cached once as a delegate in _DecoratorThread and reused for
                // every file.
                Func<InterpreterConsumerWriter, string, bool> decorator = _DecoratorThread;
                if (decorator == null)
                {
                    Func<InterpreterConsumerWriter, string, bool> func = (_DecoratorThread = SearchAdvisor);
                    decorator = func;
                }
                // One record is shared by every file's SetupMethod and ListMethod call and is
                // disposed only after the loop ends.
                using (ProccesorPropertyRecord procAlgorithmRecord = new ProccesorPropertyRecord(true))
                {
                    ProccesorPropertyRecord.ConcatMethod();
                    // Cancellation is checked once at the start of each pass, so a file already
                    // being written is always finished before the loop stops.
                    while (_PropertyThread < m_ResolverThread.Length)
                    {
                        ParserThread pathData = new ParserThread();
                        pathData.workerThread = this;
                        if (attributeThread.IsCancellationRequested)
                        {
                            break;
                        }
                        // The full path is used for the FileInfo, for opening the writer and as
                        // the prefix of failure messages.
                        pathData.configurationThread = Path.GetFullPath(m_ResolverThread[_PropertyThread].merchantAuthentication);
                        singletonThread = new FileInfo(pathData.configurationThread);
                        DispatcherStatusDescriptor.ComputePublisher(singletonThread, m_ProxyThread);
                        // The timestamp is captured before any save so that it can be put back
                        // after the write.
                        DateTime lastWriteTime = singletonThread.LastWriteTime;
                        bool completeUpdate = false;
                        // Binds the writer and the path so that RegisterAdvisor, used as
                        // showFailedFiles, can report against this file.
                        AdvisorThread writerData = new AdvisorThread();
                        writerData.m_PoolThread = pathData;
                        writerData.regThread = new InterpreterConsumerWriter(writerData.m_PoolThread.configurationThread);
                        try
                        {
                            Action<string> showFailedFiles = writerData.RegisterAdvisor;
                            // When AwakeThread returns false the file is not edited and counts as
                            // a failure in the final else branch.
                            if (writerData.regThread.AwakeThread())
                            {
                                completeUpdate = true;
                                writerData.regThread.GetThread();
                                writerData.regThread.ListThread();
                                // consumerWriter is obtained after GetThread and ListThread but
                                // before any value is changed. It is later handed to SetupMethod
                                // and ListMethod together with the edited writer.
                                InterpreterConsumerWriter consumerWriter = ProccesorPropertyRecord.AwakeMethod(writerData.regThread, false);
                                // A "lyrics_handle" entry switches to lyrics mode. If the
                                // decorator rejects the file, nothing is saved and completeUpdate
                                // is cleared; SearchAdvisor has already counted the skip. If it
                                // accepts, the field copy is skipped and the save below runs.
                                bool hasHandle = _FacadeThread.TryGetValue("lyrics_handle", out object value);
                                if (hasHandle && !decorator(writerData.regThread, value as string))
                                {
                                    completeUpdate = false;
                                }
                                else
                                {
                                    if (!hasHandle)
                                    {
                                        // String values are special: "<blank>" clears the field,
                                        // "<keep>" leaves it as read, and any other string is
                                        // written as given. Non-string values are written
                                        // unchanged.
                                        foreach (KeyValuePair<string, object> fInfo in _FacadeThread)
                                        {
                                            if (fInfo.Value is string attribute)
                                            {
                                                if (attribute == "<blank>")
                                                {
                                                    writerData.regThread[fInfo.Key] = "";
                                                }
                                                else if (attribute != "<keep>")
                                                {
                                                    writerData.regThread[fInfo.Key] = attribute;
                                                }
                                            }
                                            else
                                            {
                                                if (fInfo.Key == "allpicturedata")
                                                {
                                                    writerData.regThread.ResolveThread();
                                                    List<InterpreterConsumerWriter.TemplatePublisherMapper> list2 = writerData.regThread["allpicturedata"] as List<InterpreterConsumerWriter.TemplatePublisherMapper>;
                                                    foreach (InterpreterConsumerWriter.TemplatePublisherMapper item in list2)
                                                    {
                                                        InterpreterConsumerWriter.FillThread(item);
                                                    }
                                                    consumerWriter["allpicturedata"] = list2;
                                                }
                                                writerData.regThread[fInfo.Key] = fInfo.Value;
                                            }
                                        }
                                    }
                                    // A true result from OrderThread counts the file as saved
                                    // (infoThread); false counts it as failed (m_ParameterThread).
                                    if (writerData.regThread.OrderThread())
                                    {
                                        // The lyrics file is written only when this setting is on
                                        // and the lyrics are non-blank, using the encoding name
                                        // from settings. A write error is reported but does not
                                        // change the file's success count.
                                        if (Settings.Default.SaveLrcWhileSaveTags)
                                        {
                                            string text3 = writerData.regThread["lyrics"] as string;
                                            if (text3 != null && !string.IsNullOrWhiteSpace(text3))
                                            {
                                                try
                                                {
                                                    string name = Settings.Default.SaveLrcFileDefaultEncoding;
                                                    File.WriteAllText(DispatcherStatusDescriptor.CreatePublisher(writerData.m_PoolThread.configurationThread, writerData.regThread), text3, System.Text.Encoding.GetEncoding(name));
                                                }
                                                catch (Exception ex2)
                                                {
                                                    showFailedFiles(Resources.StartProxy() + ", " + ex2.Message);
                                                }
                                            }
                                        }
                                        // SetupMethod returns an optional message and a value that
                                        // is passed on to ListMethod. Any non-null message from
                                        // either call is reported without affecting the counters.
                                        var (text4, param4) = ProccesorPropertyRecord.SetupMethod(writerData.m_PoolThread.configurationThread, consumerWriter, writerData.regThread, procAlgorithmRecord);
                                        if (text4 != null)
                                        {
                                            showFailedFiles(text4);
                                        }
                                        string text5 = ProccesorPropertyRecord.ListMethod(consumerWriter, param4, procAlgorithmRecord);
                                        if (text5 != null)
                                        {
                                            showFailedFiles(text5);
                                        }
                                        infoThread++;
                                    }
                                    else
                                    {
                                        // A null message makes RegisterAdvisor fall back to its
                                        // default text.
                                        showFailedFiles(null);
                                        m_ParameterThread++;
                                    }
                                }
                            }
                            else
                            {
                                showFailedFiles(null);
                                m_ParameterThread++;
                            }
                        }
                        finally
                        {
                            // Disposing in finally releases the file even when an exception
                            // escapes. That exception then leaves the loop and the task.
                            if (writerData.regThread != null)
                            {
                                ((IDisposable)writerData.regThread).Dispose();
                            }
                        }
                        // The old write time is restored only when the file was opened and not
                        // rejected in lyrics mode. It is restored even if the save itself failed.
                        if (completeUpdate && Settings.Default.SaveTagsKeepUpdateTime)
                        {
                            singletonThread.LastWriteTime = lastWriteTime;
                        }
                        // The index advances for every file, whether it was saved, failed or
                        // skipped.
                        _PropertyThread++;
                    }
                }
            }

            /// <summary>
            /// Returns true only when v["lyrics"] has been set and the file should be saved; every
            /// false result increments observerThread, the skip count. Import needs non-blank text
            /// from ParamsAttr.StartCode. Every other command needs existing non-blank lyrics.
            /// </summary>
            internal bool SearchAdvisor(InterpreterConsumerWriter v, string cont)
            {
                if (cont == "menuStrip1.Batch.ImportLrcFile")
                {
                    string value = ParamsAttr.StartCode(v.ReflectAttribute(), v, null);
                    if (value != null && !string.IsNullOrWhiteSpace(value))
                    {
                        v["lyrics"] = value;
                        return true;
                    }
                    observerThread++;
                    return false;
                }
                string text = v["lyrics"] as string;
                if (text == null || string.IsNullOrWhiteSpace(text))
                {
                    observerThread++;
                    return false;
                }
                // Each command picks one CreateThread flag pair: ReformatTimetag uses (false,
                // false), DeleteLinesOfBlankText uses (true, false) and DeleteHeadTags uses
                // (false, true). RemoveTimetag calls ReflectThread instead. Any unrecognized
                // command string is counted as a skip.
                switch (cont)
                {
                    case "menuStrip1.Batch.ReformatTimetag":
                        v["lyrics"] = MockItemList.CreateThread(text, false, false);
                        break;
                    case "menuStrip1.Batch.RemoveTimetag":
                        v["lyrics"] = MockItemList.ReflectThread(text);
                        break;
                    case "menuStrip1.Batch.DeleteLinesOfBlankText":
                        v["lyrics"] = MockItemList.CreateThread(text, true, false);
                        break;
                    case "menuStrip1.Batch.DeleteHeadTags":
                        v["lyrics"] = MockItemList.CreateThread(text, false, true);
                        break;
                    default:
                        observerThread++;
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Per-file holder that pairs the full path with the worker that owns the counters and the
        /// message collector.
        /// </summary>
        private sealed class ParserThread
        {
            public string configurationThread;

            public VisitorSerializerObject workerThread;
        }

        private sealed class AdvisorThread
        {
            public InterpreterConsumerWriter regThread;

            public ParserThread m_PoolThread;

            /// <summary>
            /// Message priority is: the writer's non-blank CancelAttribute first, then param, then
            /// the InsertProxy default. It logs "path: message" and adds both the current file's
            /// name and the message to the collector. The call happens synchronously inside the
            /// loop, so singletonThread still refers to this file.
            /// </summary>
            internal void RegisterAdvisor(string param)
            {
                string message = param ?? Resources.InsertProxy();
                if (!string.IsNullOrWhiteSpace(regThread.CancelAttribute()))
                {
                    message = regThread.CancelAttribute();
                }
                DispatcherStatusDescriptor.QueryAttribute(m_PoolThread.configurationThread + ": " + message);
                m_PoolThread.workerThread.m_PrototypeThread.CloneConsumer(m_PoolThread.workerThread.singletonThread.Name);
                m_PoolThread.workerThread.m_PrototypeThread.CloneConsumer(message);
            }
        }

        /// <summary>
        /// Drives one run of the batch. jr is -1 while running, 0 while waiting on the task, and -2
        /// once the result or exception is handed to js.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct ap : IAsyncStateMachine
        {
            public int jr;

            public AsyncVoidMethodBuilder js;

            public RepositoryConsumerWriter frmProgress;

            public TemplateAuthentication[] itemInfos;

            public Dictionary<string, object> valueMap;

            public bool canCancelFileReadonly;

            private VisitorSerializerObject workerData;

            public WrapperAuthenticationRule ju;

            private Stopwatch stopwatch;

            private TaskAwaiter pendingAwaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int num = jr;
                WrapperAuthenticationRule wrapperAuthenticationRule = ju;
                (string, bool) tuple = default((string, bool));
                TaskAwaiter awaiter;
                try
                {
                    // Re-entry with jr at 0 takes back the stored awaiter. Any other value means
                    // first entry, which does the setup.
                    if (num == 0)
                    {
                        awaiter = pendingAwaiter;
                        pendingAwaiter = default(TaskAwaiter);
                        jr = -1;
                    }
                    else
                    {
                        // Each run gets a new worker with zeroed counters, a new collector and a
                        // new cancellation source. Two of its methods are handed to the progress
                        // form before work starts.
                        workerData = new VisitorSerializerObject();
                        workerData.m_PublisherThread = frmProgress;
                        workerData.m_ResolverThread = itemInfos;
                        workerData._FacadeThread = valueMap;
                        workerData.m_ProxyThread = canCancelFileReadonly;
                        workerData.attributeThread = new CancellationTokenSource();
                        workerData.m_PublisherThread.ViewItem(workerData.StopAdvisor);
                        workerData.infoThread = 0;
                        workerData.m_ParameterThread = 0;
                        workerData.observerThread = 0;
                        workerData._PropertyThread = 0;
                        workerData.singletonThread = null;
                        workerData.m_PublisherThread.SortItem(workerData.InsertAdvisor);
                        stopwatch = new Stopwatch();
                        workerData.m_PrototypeThread = new TagItemAttribute();
                        stopwatch.Start();
                        // If the task is not finished, the awaiter is stored, jr becomes 0 and
                        // MoveNext returns. It is called again when the task completes.
                        awaiter = Task.Run(new Action(workerData.ComputeAdvisor), workerData.attributeThread.Token).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            jr = 0;
                            pendingAwaiter = awaiter;
                            js.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    // GetResult rethrows anything ComputeAdvisor threw; the catch below passes it
                    // to the builder, and no summary is shown.
                    awaiter.GetResult();
                    workerData.m_PublisherThread.PrintItem();
                    tuple.Item2 = false;
                    // With more than one file, the counts are formatted in the order saved,
                    // failed, skipped, reached. For example, three files with two saved and one
                    // skipped give (2, 0, 1, 3).
                    if (workerData.m_ResolverThread.Length > 1)
                    {
                        tuple.Item1 = string.Format(Resources.PushProxy() + "\n" + Resources.ValidatePrototype(), workerData.infoThread, workerData.m_ParameterThread, workerData.observerThread, workerData._PropertyThread) + "\n" + workerData.m_PrototypeThread.ToString();
                    }
                    else if (workerData.infoThread > 0)
                    {
                        tuple.Item1 = Resources.PushProxy() + "\n" + workerData.m_PrototypeThread.ToString();
                    }
                    else if (workerData.observerThread > 0)
                    {
                        tuple.Item1 = Resources.InterruptProxy() + "\n" + workerData.m_PrototypeThread.ToString();
                    }
                    else
                    {
                        tuple.Item1 = workerData.m_PrototypeThread.ToString();
                        tuple.Item2 = true;
                    }
                    // Forces a collection after the batch, then hands the message to PopDispatcher
                    // on the form.
                    GC.Collect();
                    stopwatch.Stop();
                    wrapperAuthenticationRule.PopDispatcher(false, isNormalRun: true, isShowCancelButton: true, tuple);
                }
                catch (Exception exception)
                {
                    // Marking the state -2 before SetException means later calls see the run as
                    // finished.
                    jr = -2;
                    js.SetException(exception);
                    return;
                }
                jr = -2;
                js.SetResult();
            }

            /// <summary>
            /// Forwards the boxed machine to the builder, which is required by IAsyncStateMachine.
            /// </summary>
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                js.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Shared state for writing back a list of loaded tag objects. m_ComparatorThread is the
        /// position, _PageThread counts saves and m_ListenerThread counts failures.
        /// </summary>
        private sealed class IteratorSingletonTemplate
        {
            public CancellationTokenSource templateThread;

            public int m_ComparatorThread;

            public List<InterpreterConsumerWriter> _MerchantThread;

            public RepositoryConsumerWriter m_PredicateThread;

            public FileInfo m_ReaderThread;

            public int _PageThread;

            public int m_ListenerThread;

            public int m_StateThread;

            public TagItemAttribute m_MapperThread;

            /// <summary>
            /// Cancellation is guarded so a repeat call does nothing. The running loop notices it
            /// at its next pass.
            /// </summary>
            internal void ChangeAdvisor()
            {
                CancellationTokenSource templateThread = this.templateThread;
                if (!templateThread.IsCancellationRequested)
                {
                    templateThread.Cancel();
                }
            }

            /// <summary>
            /// Progress is reported only while files remain. The name is null-conditional because
            /// no FileInfo exists before the first file.
            /// </summary>
            internal void CalcAdvisor()
            {
                if (m_ComparatorThread < _MerchantThread.Count)
                {
                    m_PredicateThread.SetupItem(Resources.AwakeProxy() + m_ReaderThread?.Name, m_ComparatorThread, _MerchantThread.Count, _PageThread, m_ListenerThread, m_StateThread, _MerchantThread.Count);
                }
            }

            internal void PatchAdvisor()
            {
                // As in ComputeAdvisor, one record is shared by every MapMethod call and disposed
                // after the loop.
                using (ProccesorPropertyRecord procAlgorithmRecord = new ProccesorPropertyRecord(true))
                {
                    while (m_ComparatorThread < _MerchantThread.Count)
                    {
                        ModelAttrManager localData = new ModelAttrManager
                        {
                            m_ProcessThread = this
                        };
                        // Checked once per pass, so the current file always completes before the
                        // loop stops.
                        if (templateThread.IsCancellationRequested)
                        {
                            break;
                        }
                        // The in-memory object is the source, and its "filepath" string names the
                        // file that is opened and written.
                        InterpreterConsumerWriter interpreterConsumerWriter = _MerchantThread[m_ComparatorThread];
                        localData.m_IndexerThread = interpreterConsumerWriter["filepath"] as string;
                        m_ReaderThread = new FileInfo(localData.m_IndexerThread);
                        DateTime lastWriteTime = m_ReaderThread.LastWriteTime;
                        bool updated = false;
                        SerializerItemList serializerItemList = new SerializerItemList
                        {
                            _DefinitionThread = localData
                        };
                        serializerItemList.m_InitializerThread = new InterpreterConsumerWriter(serializerItemList._DefinitionThread.m_IndexerThread);
                        try
                        {
                            Action<string> UpdateStatus = serializerItemList.PopAdvisor;
                            if (serializerItemList.m_InitializerThread.AwakeThread())
                            {
                                updated = true;
                                serializerItemList.m_InitializerThread.GetThread();
                                serializerItemList.m_InitializerThread.ListThread();
                                // GetMethod is given the source object and the freshly opened file
                                // before any checks run.
                                ProccesorPropertyRecord.GetMethod(interpreterConsumerWriter, serializerItemList.m_InitializerThread);
                                bool failed = false;
                                // A non-null result from InterruptMethod marks this file failed,
                                // with the CreateProxy prefix.
                                string text2 = ProccesorPropertyRecord.InterruptMethod(interpreterConsumerWriter);
                                if (text2 != null)
                                {
                                    UpdateStatus(Resources.CreateProxy() + ":" + text2);
                                    failed = true;
                                }
                                else if (interpreterConsumerWriter.InitThread("allpicturedata", out object trapBody))
                                {
                                    List<InterpreterConsumerWriter.TemplatePublisherMapper> list = trapBody as List<InterpreterConsumerWriter.TemplatePublisherMapper>;
                                    AwakeDispatcher(list);
                                    if (list.Exists((InterpreterConsumerWriter.TemplatePublisherMapper c) => c.regAttribute))
                                    {
                                        UpdateStatus(Resources.ManageFacade());
                                        failed = true;
                                    }
                                    else
                                    {
                                        serializerItemList.m_InitializerThread["allpicturedata"] = list;
                                    }
                                }
                                // A failure is counted once, and updated is cleared so the old
                                // write time is not restored.
                                if (failed)
                                {
                                    m_ListenerThread++;
                                    updated = false;
                                }
                                else if (serializerItemList.m_InitializerThread.OrderThread())
                                {
                                    if (Settings.Default.SaveLrcWhileSaveTags)
                                    {
                                        string lyrics = serializerItemList.m_InitializerThread["lyrics"] as string;
                                        if (lyrics != null && !string.IsNullOrWhiteSpace(lyrics))
                                        {
                                            try
                                            {
                                                string name = Settings.Default.SaveLrcFileDefaultEncoding;
                                                File.WriteAllText(DispatcherStatusDescriptor.CreatePublisher(serializerItemList._DefinitionThread.m_IndexerThread, serializerItemList.m_InitializerThread), lyrics, System.Text.Encoding.GetEncoding(name));
                                            }
                                            catch (Exception ex2)
                                            {
                                                UpdateStatus(Resources.StartProxy() + ", " + ex2.Message);
                                            }
                                        }
                                    }
                                    // When the source carries a "tags_history_serial" string, it
                                    // is passed with the shared record to MapMethod after a
                                    // successful save.
                                    string text3 = interpreterConsumerWriter["tags_history_serial"] as string;
                                    if (text3 != null)
                                    {
                                        ProccesorPropertyRecord.MapMethod(text3, procAlgorithmRecord);
                                    }
                                    _PageThread++;
                                }
                                else
                                {
                                    // Save failure: a null message gives the default text, and the
                                    // file counts as failed.
                                    UpdateStatus(null);
                                    m_ListenerThread++;
                                }
                            }
                            else
                            {
                                // The file could not be opened, so it counts as failed with the
                                // default message.
                                UpdateStatus(null);
                                m_ListenerThread++;
                            }
                        }
                        finally
                        {
                            // Disposing in finally releases the file even if an exception leaves
                            // the loop.
                            if (serializerItemList.m_InitializerThread != null)
                            {
                                ((IDisposable)serializerItemList.m_InitializerThread).Dispose();
                            }
                        }
                        // The original time is put back only for files that were opened and not
                        // marked failed.
                        if (updated && Settings.Default.SaveTagsKeepUpdateTime)
                        {
                            m_ReaderThread.LastWriteTime = lastWriteTime;
                        }
                        // Advances past every file regardless of outcome; CalcAdvisor reads this
                        // same index for progress.
                        m_ComparatorThread++;
                    }
                }
            }
        }

        /// <summary>
        /// Per-file holder pairing the file path with the owning template, so the status callback
        /// can reach the shared state.
        /// </summary>
        private sealed class ModelAttrManager
        {
            public string m_IndexerThread;

            public IteratorSingletonTemplate m_ProcessThread;
        }
    }
}
