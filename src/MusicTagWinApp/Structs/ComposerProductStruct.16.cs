/*
 * Runs two batch jobs for the form away from the UI thread and reports what happened. For
 * renaming, an async state machine fills a RecordContainerDescriptor with (original path, new
 * path, list index) items and runs its PostEvent loop through Task.Run with a cancellation token.
 * It then writes each new path back into the matching list item's Tag and builds a summary from
 * the loop's counters. For tag writing, ParameterInterpreterFilter walks its file list and opens
 * each file's tag. It applies a lyrics operation, a handler chosen by the chscht_handle key, or a
 * key/value edit map, then saves and can restore the file's last-write time. Each loop shares its
 * counters and error list with the progress and summary code, so those fields must be reset before
 * a run starts.
 */
using MusicTag.Annotations;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Filter;
using MusicTag.Pages;
using MusicTag.States;
using MusicTagWinApp.Configurations;
using MusicTagWinApp.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct : System.Windows.Forms.Form
    {
        /// <summary>
        /// Per-item holder for the rename loop: it keeps the item's full path and a reference back
        /// to the loop, so UpdateEvent can report a failure with both.
        /// </summary>
        private sealed class DescriptorServiceWatcher
        {
            public string queueIdentifier;

            public RecordContainerDescriptor regIdentifier;

            internal void UpdateEvent(string value)
            {
                // A null message is replaced by a resource text, so the log line and the error
                // list always receive a message.
                string text = value ?? MusicTagWinApp.Properties.Resources.DestroyDecorator();
                RuleResolver.CompareAlgo(queueIdentifier + ": " + text);
                // Adds two entries to the shared error list: the current file name, then the
                // message. The loop must already have set _FilterIdentifier to this item's file
                // before an error is reported.
                regIdentifier._ParamIdentifier.CheckService(regIdentifier._FilterIdentifier.Name);
                regIdentifier._ParamIdentifier.CheckService(text);
            }
        }

        private sealed partial class RecordContainerDescriptor
        {
            /// <summary>
            /// Body handed to Task.Run. _StubIdentifier is both the loop index and the processed
            /// count, and it starts where the caller set it. m_PageIdentifier counts renamed files,
            /// _CreatorIdentifier counts failures and consumerIdentifier counts names that needed
            /// no change. Example: three items, one renamed, one failing and one already correct
            /// give 1, 1, 1 and a processed count of 3.
            /// </summary>
            internal void PostEvent()
            {
                // One ServerProduct is shared by every rename in this run and disposed after the
                // loop.
                ServerProduct serverProduct = new ServerProduct(true);
                ServerProduct.VerifyAdapter();
                while (_StubIdentifier < m_ProxyIdentifier.Length)
                {
                    DescriptorServiceWatcher descriptorServiceWatcher = new DescriptorServiceWatcher();
                    descriptorServiceWatcher.regIdentifier = this;
                    // Cancellation is checked only before each item, so a cancel stops at the next
                    // item boundary and _StubIdentifier then counts just the items handled.
                    if (m_RefIdentifier.IsCancellationRequested)
                    {
                        break;
                    }
                    // The FileInfo is set before any error can be reported, because UpdateEvent
                    // reads its Name.
                    descriptorServiceWatcher.queueIdentifier = Path.GetFullPath(m_ProxyIdentifier[_StubIdentifier].Item1);
                    string text = Path.GetDirectoryName(descriptorServiceWatcher.queueIdentifier);
                    _FilterIdentifier = new FileInfo(descriptorServiceWatcher.queueIdentifier);
                    Action<string> updateEvent = descriptorServiceWatcher.UpdateEvent;
                    string name = _FilterIdentifier.Name;
                    // _AttributeIdentifier, which the caller fills from isChs2Cht, picks which of
                    // two DispatcherMerchant registries converts the name. Only the file name is
                    // converted; the directory is kept and recombined below.
                    string text2 = _AttributeIdentifier ? DispatcherMerchant.LoginRegistry().ValidateRegistry(name) : DispatcherMerchant.ListRegistry().ValidateRegistry(name);
                    // An unchanged name means there is nothing to move. Such items count as
                    // unchanged and keep the Item2 the caller supplied.
                    if (name != text2)
                    {
                        string text3 = Path.Combine(text, text2);
                        // An exception from the move or from either adapter call is reported
                        // through UpdateEvent and counted as a failure; the Item2 update and the
                        // renamed count are then skipped.
                        try
                        {
                            File.Move(descriptorServiceWatcher.queueIdentifier, text3);
                            ServerProduct.RestartAdapter(descriptorServiceWatcher.queueIdentifier, text3, serverProduct);
                            ServerProduct.CheckAdapter(descriptorServiceWatcher.queueIdentifier, text3);
                            // Assigning through the array element changes the stored value tuple
                            // itself, which is how the state machine later sees the new path.
                            m_ProxyIdentifier[_StubIdentifier].Item2 = text3;
                            m_PageIdentifier++;
                        }
                        catch (Exception ex)
                        {
                            updateEvent(ex.Message);
                            _CreatorIdentifier++;
                        }
                    }
                    else
                    {
                        consumerIdentifier++;
                    }
                    _StubIdentifier++;
                }
                serverProduct.Dispose();
            }

            /// <summary>
            /// Returns the Name of a FileSystemInfo passed as object.
            /// </summary>
            internal static object IncludeSetter(object a)
            {
                return ((FileSystemInfo)a).Name;
            }

            /// <summary>
            /// Concatenates two strings passed as objects.
            /// </summary>
            internal static object PrepareSetter(object a, object b)
            {
                return (string)a + (string)b;
            }
        }

        /// <summary>
        /// State machine of an async void rename method. Any state other than 0 runs the method
        /// from the start, 0 resumes after the background task, and -2 marks it finished.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct ConvertFileNamesStateMachine : IAsyncStateMachine
        {
            public int state;

            public AsyncVoidMethodBuilder builder;

            public RulesProduct frmProgress;

            public (string origPath, string newPath, int listIndex)[] itemInfos;

            public bool isChs2Cht;

            private RecordContainerDescriptor closure;

            public ComposerProductStruct owner;

            private TaskAwaiter awaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int num = state;
                ComposerProductStruct form1 = owner;
                try
                {
                    (string, bool) nullable = default((string, bool));
                    TaskAwaiter result;
                    if (num != 0)
                    {
                        // A fresh RecordContainerDescriptor per call carries the progress form,
                        // the items, the direction flag and a new cancellation source into the
                        // background loop.
                        closure = new RecordContainerDescriptor();
                        closure.m_VisitorIdentifier = frmProgress;
                        closure.m_ProxyIdentifier = itemInfos;
                        closure._AttributeIdentifier = isChs2Cht;
                        closure.m_RefIdentifier = new CancellationTokenSource();
                        // Hands the loop's FlushEvent and ReflectEvent delegates to the progress
                        // form, through CloneContainer and RateContainer, before any work starts.
                        RemoveInvocation(closure.m_VisitorIdentifier, new RulesProduct.ManagerList(closure.FlushEvent));
                        // Counters and the index are zeroed here, because PostEvent starts at
                        // _StubIdentifier and only increments.
                        closure.m_PageIdentifier = 0;
                        closure._CreatorIdentifier = 0;
                        closure.consumerIdentifier = 0;
                        closure._StubIdentifier = 0;
                        closure._FilterIdentifier = null;
                        closure.m_VisitorIdentifier.RateContainer(new RulesProduct.ManagerList(closure.ReflectEvent));
                        closure._ParamIdentifier = new AnnotationListStatus();
                        // The token passed to Task.Run only stops the task if it is already
                        // cancelled; the loop itself polls the same source between items.
                        result = Task.Run(new Action(closure.PostEvent), CollectInvocation(closure.m_RefIdentifier)).GetAwaiter();
                        // If the task has already finished, execution continues without
                        // suspending. Otherwise the awaiter is saved and MoveNext returns until
                        // the builder calls it again.
                        if (!result.IsCompleted)
                        {
                            num = 0;
                            state = 0;
                            awaiter = result;
                            builder.AwaitUnsafeOnCompleted(ref result, ref this);
                            return;
                        }
                    }
                    else
                    {
                        result = awaiter;
                        // The stored awaiter is cleared once it is taken back, and state -1 marks
                        // the method as running.
                        awaiter = default(TaskAwaiter);
                        num = -1;
                        state = -1;
                    }
                    // GetResult rethrows any exception from PostEvent, which reaches the catch
                    // below and SetException.
                    result.GetResult();
                    closure.m_VisitorIdentifier.RestartContainer();
                    // Only items with a non-null new path update their list row; the row is found
                    // through the listIndex stored with each item.
                    foreach ((string, string, int) tuple in closure.m_ProxyIdentifier)
                    {
                        string a3 = tuple.Item2;
                        int a4 = tuple.Item3;
                        if (a3 != null)
                        {
                            form1.queueContainer.Items[a4].Tag = a3;
                        }
                    }
                    // Item2 of the result pair stays false unless the single-item case ends with
                    // neither a rename nor an unchanged name.
                    nullable.Item2 = false;
                    // With several items the summary fills the resource format with renamed,
                    // failed, unchanged and processed counts, in that order, and appends the error
                    // list.
                    if (closure.m_ProxyIdentifier.Length > 1)
                    {
                        nullable.Item1 = string.Format((string)VisitInvocation() + "\n" + Resources.VisitGlobal(), closure.m_PageIdentifier, closure._CreatorIdentifier, closure.consumerIdentifier, closure._StubIdentifier) + "\n" + closure._ParamIdentifier.ToString();
                    }
                    else if (closure.m_PageIdentifier > 0)
                    {
                        nullable.Item1 = (string)PostInvocation(Resources.RevertGlobal(), "\n", closure._ParamIdentifier.ToString());
                    }
                    else if (closure.consumerIdentifier > 0)
                    {
                        nullable.Item1 = (string)PostInvocation(Resources.MoveDecorator(), "\n", closure._ParamIdentifier.ToString());
                    }
                    else
                    {
                        // A single item that failed or was cancelled shows only the error list and
                        // sets the flag to true.
                        nullable.Item1 = closure._ParamIdentifier.ToString();
                        nullable.Item2 = true;
                    }
                    // Forces a garbage collection before handing the summary to LoginDispatcher.
                    RateInvocation();
                    form1.LoginDispatcher(false, true, true, nullable);
                }
                catch (Exception exception)
                {
                    // Any exception ends the machine in state -2 and is passed to the builder
                    // instead of completing normally.
                    state = -2;
                    builder.SetException(exception);
                    return;
                }
                state = -2;
                builder.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                builder.SetStateMachine(stateMachine);
            }

            /// <summary>
            /// Passes a ManagerList delegate to the progress form's CloneContainer.
            /// </summary>
            internal static void RemoveInvocation(object a, object b)
            {
                ((RulesProduct)a).CloneContainer((RulesProduct.ManagerList)b);
            }

            /// <summary>
            /// Returns the token of a CancellationTokenSource passed as object.
            /// </summary>
            internal static CancellationToken CollectInvocation(object a)
            {
                return ((CancellationTokenSource)a).Token;
            }

            /// <summary>
            /// Returns the resource text that heads the multi-item summary.
            /// </summary>
            internal static object VisitInvocation()
            {
                return Resources.RevertGlobal();
            }

            /// <summary>
            /// Concatenates three strings passed as objects.
            /// </summary>
            internal static object PostInvocation(object a, object b, object c)
            {
                return (string)a + (string)b + (string)c;
            }

            /// <summary>
            /// Forces a full garbage collection.
            /// </summary>
            internal static void RateInvocation()
            {
                GC.Collect();
            }
        }

        private sealed partial class ParameterInterpreterFilter
        {
            /// <summary>
            /// Polled before each file; CancelEvent sets it.
            /// </summary>
            public CancellationTokenSource _DescriptorIdentifier;

            public RulesProduct m_ExceptionIdentifier;

            /// <summary>
            /// The file currently being processed, or null before the first one; CallEvent shows
            /// its name.
            /// </summary>
            public FileInfo _PrinterIdentifier;

            /// <summary>
            /// Loop index into _MethodIdentifier. It also serves as the processed count shown in
            /// progress.
            /// </summary>
            public int proccesorIdentifier;

            public ProccesorList[] _MethodIdentifier;

            /// <summary>
            /// Count of files whose tag was saved.
            /// </summary>
            public int m_InstanceIdentifier;

            /// <summary>
            /// Count of files that failed to load or had nothing to save.
            /// </summary>
            public int _RecordIdentifier;

            /// <summary>
            /// Count of files skipped by RemoveEvent, either for missing lyrics or for an unknown
            /// command.
            /// </summary>
            public int ruleIdentifier;

            /// <summary>
            /// Edit map: string values are new field values, possibly holding the &lt;blank&gt; or
            /// &lt;keep&gt; markers, while the keys allpicturedata, chscht_handle and lyrics_handle
            /// select special handling.
            /// </summary>
            public Dictionary<string, object> m_IssuerIdentifier;

            public AnnotationListStatus _CandidateIdentifier;

            public ComposerProductStruct messageIdentifier;

            /// <summary>
            /// Passed with each file to ReadInvocation.
            /// </summary>
            public bool m_CollectionIdentifier;

            /// <summary>
            /// When set and the map carries no pictures, each file's existing pictures are copied
            /// into the second resolver before saving.
            /// </summary>
            public bool m_AttrIdentifier;

            /// <summary>
            /// Delegate cache for RemoveEvent and ManageEvent, filled on first use in InsertEvent.
            /// </summary>
            public Func<StubResolver, string, bool> m_ItemIdentifier;

            public Func<StubResolver, bool, bool> _StatusIdentifier;

            /// <summary>
            /// The check keeps Cancel from being called again on a source already cancelled.
            /// </summary>
            internal void CancelEvent()
            {
                if (!_DescriptorIdentifier.IsCancellationRequested)
                {
                    _DescriptorIdentifier.Cancel();
                }
            }

            internal void CallEvent()
            {
                // Progress text is a resource prefix plus the current file name, with nothing
                // appended before the first file. It is followed by the index, the total, saved,
                // skipped and lyrics-skipped counts, and the total again.
                m_ExceptionIdentifier.ConnectContainer(Resources.RemoveDecorator() + (_PrinterIdentifier == null ? null : (string)NewInvocation(_PrinterIdentifier)), proccesorIdentifier, _MethodIdentifier.Length, m_InstanceIdentifier, _RecordIdentifier, ruleIdentifier, _MethodIdentifier.Length);
            }

            /// <summary>
            /// Tag-writing loop. It stops before touching any file if the supplied pictures fail
            /// the check, and otherwise processes files from proccesorIdentifier onward.
            /// </summary>
            internal void InsertEvent()
            {
                bool flag = false;
                object value;
                // flag records that pictures were supplied in the map. If any supplied picture
                // matches the predicate, a message is logged, added to the error list, and the
                // method returns without processing any file.
                if (m_IssuerIdentifier.TryGetValue("allpicturedata", out value))
                {
                    List<StubResolver.ResolverServiceMock> pictures = value as List<StubResolver.ResolverServiceMock>;
                    CustomizeDispatcher(pictures, false);
                    if (pictures.Exists(ak.gq.ij))
                    {
                        RuleResolver.GetAlgo(Resources.ResetAdvisor());
                        _CandidateIdentifier.CheckService(Resources.ResetAdvisor());
                        return;
                    }
                    flag = true;
                }
                Func<StubResolver, string, bool> func = m_ItemIdentifier ?? (m_ItemIdentifier = RemoveEvent);
                Func<StubResolver, bool, bool> func2 = _StatusIdentifier ?? (_StatusIdentifier = ManageEvent);
                ServerProduct serverProduct = new ServerProduct(true);
                ServerProduct.VerifyAdapter();
                // The loop continues from the current proccesorIdentifier rather than zero, so
                // callers must reset it for a new run.
                for (; proccesorIdentifier < _MethodIdentifier.Length; proccesorIdentifier++)
                {
                    TemplateAdapterPool templateAdapterPool = new TemplateAdapterPool();
                    templateAdapterPool._RepositoryIdentifier = this;
                    if (_DescriptorIdentifier.IsCancellationRequested)
                    {
                        break;
                    }
                    templateAdapterPool.m_DicIdentifier = Path.GetFullPath(_MethodIdentifier[proccesorIdentifier].instanceList);
                    _PrinterIdentifier = new FileInfo(templateAdapterPool.m_DicIdentifier);
                    ReadInvocation(_PrinterIdentifier, m_CollectionIdentifier);
                    // The write time is captured before anything changes, so it can be restored
                    // after saving.
                    DateTime lastWriteTime = _PrinterIdentifier.LastWriteTime;
                    bool flag2 = false;
                    IndexerIdentifier indexerIdentifier = new IndexerIdentifier();
                    indexerIdentifier._ExpressionIdentifier = templateAdapterPool;
                    indexerIdentifier._AnnotationIdentifier = new StubResolver(indexerIdentifier._ExpressionIdentifier.m_DicIdentifier);
                    try
                    {
                        Action<string> action = indexerIdentifier.CountEvent;
                        // A file whose tag cannot be loaded is reported with the default message
                        // and counted as skipped.
                        if (!indexerIdentifier._AnnotationIdentifier.RateIdentifier())
                        {
                            action(null);
                            _RecordIdentifier++;
                        }
                        else
                        {
                            flag2 = true;
                            indexerIdentifier._AnnotationIdentifier.ViewIdentifier();
                            indexerIdentifier._AnnotationIdentifier.ForgotIdentifier();
                            // ChangeAdapter yields a second resolver. It receives picture data and
                            // is passed, together with the edited resolver, to ConnectAdapter.
                            StubResolver stubResolver = ServerProduct.ChangeAdapter(indexerIdentifier._AnnotationIdentifier, false);
                            object value2;
                            object item;
                            // Only one mode applies: chscht_handle first, then lyrics_handle,
                            // otherwise the field edits in the map.
                            if (m_IssuerIdentifier.TryGetValue("chscht_handle", out value2))
                            {
                                if (!func2(indexerIdentifier._AnnotationIdentifier, (bool)value2))
                                {
                                    // A false result skips saving. The finally block still runs,
                                    // but the timestamp restore after it is skipped for this file.
                                    continue;
                                }
                            }
                            else if (m_IssuerIdentifier.TryGetValue("lyrics_handle", out item))
                            {
                                if (!func(indexerIdentifier._AnnotationIdentifier, item as string))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                foreach (KeyValuePair<string, object> item2 in m_IssuerIdentifier)
                                {
                                    string b;
                                    if ((b = (item2.Value as string)) != null)
                                    {
                                        // <blank> clears the field, <keep> leaves it as it is, and
                                        // any other string replaces it.
                                        if (b == "<blank>")
                                        {
                                            indexerIdentifier._AnnotationIdentifier[item2.Key] = "";
                                        }
                                        else if (b != "<keep>")
                                        {
                                            // A value holding <keep> is a template. For example,
                                            // existing "Live" with "<keep> (Remaster)" becomes
                                            // "Live (Remaster)", and a missing value is treated as
                                            // empty.
                                            if (b.Contains("<keep>"))
                                            {
                                                string value3 = indexerIdentifier._AnnotationIdentifier[item2.Key] != null ? indexerIdentifier._AnnotationIdentifier[item2.Key].ToString() : "";
                                                indexerIdentifier._AnnotationIdentifier[item2.Key] = b.Replace("<keep>", value3);
                                            }
                                            else
                                            {
                                                indexerIdentifier._AnnotationIdentifier[item2.Key] = b;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For supplied pictures, the file's current pictures are
                                        // loaded into the second resolver first; the supplied list
                                        // then replaces them on the edited one.
                                        if (item2.Key == "allpicturedata")
                                        {
                                            indexerIdentifier._AnnotationIdentifier.ResolveIdentifier();
                                            List<StubResolver.ResolverServiceMock> list2 = indexerIdentifier._AnnotationIdentifier["allpicturedata"] as List<StubResolver.ResolverServiceMock>;
                                            foreach (StubResolver.ResolverServiceMock item3 in list2)
                                            {
                                                StubResolver.SelectParams(item3);
                                            }
                                            stubResolver["allpicturedata"] = list2;
                                        }
                                        indexerIdentifier._AnnotationIdentifier[item2.Key] = item2.Value;
                                    }
                                }
                                // If no pictures were supplied and the copy option is set, the
                                // file's existing pictures are copied into the second resolver.
                                if (!flag && m_AttrIdentifier)
                                {
                                    indexerIdentifier._AnnotationIdentifier.ResolveIdentifier();
                                    List<StubResolver.ResolverServiceMock> list = indexerIdentifier._AnnotationIdentifier["allpicturedata"] as List<StubResolver.ResolverServiceMock>;
                                    List<StubResolver.ResolverServiceMock> list3 = new List<StubResolver.ResolverServiceMock>();
                                    foreach (StubResolver.ResolverServiceMock item4 in list)
                                    {
                                        StubResolver.SelectParams(item4);
                                        // Clone gives each copy its own byte array, so the copies
                                        // share no data buffer with the original entries.
                                        list3.Add(new StubResolver.ResolverServiceMock
                                        {
                                            m_IndexerParams = (byte[])item4.m_IndexerParams.Clone(),
                                            m_AnnotationParams = item4.m_AnnotationParams,
                                            expressionParams = item4.expressionParams,
                                            m_ConnectionParams = item4.m_ConnectionParams,
                                            _BaseParams = item4._BaseParams
                                        });
                                    }
                                    stubResolver["allpicturedata"] = list3;
                                    CustomizeDispatcher(list, false);
                                }
                            }
                            // InterruptParams decides whether anything is saved. When it returns
                            // false, the file counts as skipped.
                            if (indexerIdentifier._AnnotationIdentifier.InterruptParams())
                            {
                                // When the setting is on and the lyrics are not blank, they are
                                // also written to a separate file in the configured encoding. A
                                // failure there, including an unknown encoding name, is reported
                                // but does not stop the tag save.
                                if (MusicTagWinApp.Properties.Settings.Default.SaveLrcWhileSaveTags)
                                {
                                    string text = indexerIdentifier._AnnotationIdentifier["lyrics"] as string;
                                    if (text != null && !string.IsNullOrWhiteSpace(text))
                                    {
                                        try
                                        {
                                            string saveLrcFileDefaultEncoding = MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding;
                                            File.WriteAllText(RuleResolver.ValidateAlgo(indexerIdentifier._ExpressionIdentifier.m_DicIdentifier, indexerIdentifier._AnnotationIdentifier), text, Encoding.GetEncoding(saveLrcFileDefaultEncoding));
                                        }
                                        catch (Exception ex)
                                        {
                                            action(MusicTagWinApp.Properties.Resources.ExcludeDecorator() + ", " + ex.Message);
                                        }
                                    }
                                }
                                (string, string) tuple = ServerProduct.ConnectAdapter(indexerIdentifier._ExpressionIdentifier.m_DicIdentifier, stubResolver, indexerIdentifier._AnnotationIdentifier, serverProduct);
                                // A non-null first string from ConnectAdapter is reported as this
                                // file's message. The second string goes to InstantiateAdapter,
                                // whose non-null result is reported too, and the file still counts
                                // as saved.
                                string s = tuple.Item1;
                                string s2 = tuple.Item2;
                                if (s != null)
                                {
                                    action(s);
                                }
                                string text3 = ServerProduct.InstantiateAdapter(stubResolver, s2, serverProduct);
                                if (text3 != null)
                                {
                                    action(text3);
                                }
                                m_InstanceIdentifier++;
                            }
                            else
                            {
                                action(null);
                                _RecordIdentifier++;
                            }
                        }
                    }
                    finally
                    {
                        // Runs on every path out of the try, including continue and exceptions, so
                        // each loaded resolver is passed to VerifyInvocation.
                        if (indexerIdentifier._AnnotationIdentifier != null)
                        {
                            VerifyInvocation(indexerIdentifier._AnnotationIdentifier);
                        }
                    }
                    // The original write time is restored only for files whose tag loaded, and
                    // only when StopInvocation allows it under the current settings. A failure is
                    // logged and added to the error list without stopping the loop.
                    if (flag2 && StopInvocation(MusicTagWinApp.Properties.Settings.Default))
                    {
                        try
                        {
                            _PrinterIdentifier.LastWriteTime = lastWriteTime;
                        }
                        catch (Exception ex2)
                        {
                            RuleResolver.GetAlgo(templateAdapterPool.m_DicIdentifier + ": " + ex2.Message);
                            _CandidateIdentifier.CheckService(_PrinterIdentifier.Name);
                            _CandidateIdentifier.CheckService(ex2.Message);
                        }
                    }
                }
                serverProduct.Dispose();
            }

            /// <summary>
            /// Applies the lyrics command named by ord to the loaded tag. True means the tag
            /// changed and should be saved; false bumps ruleIdentifier and makes the loop skip
            /// saving.
            /// </summary>
            internal bool RemoveEvent(StubResolver init, string ord)
            {
                // Import does not need existing lyrics. It takes the text TokenInterpreter finds
                // for the tag and fails only when that text is blank.
                if (ord == "menuStrip1.Batch.ImportLrcFile")
                {
                    string text4 = TokenInterpreter.ResolveResolver(init.CreateParams(), init, null);
                    if (text4 == null || string.IsNullOrWhiteSpace(text4))
                    {
                        ruleIdentifier++;
                        return false;
                    }
                    init["lyrics"] = text4;
                    return true;
                }
                // Every other command needs existing, non-blank lyrics.
                string text = init["lyrics"] as string;
                if (text == null || string.IsNullOrWhiteSpace(text))
                {
                    ruleIdentifier++;
                    return false;
                }
                switch (ord)
                {
                    // The three RunIdentifier commands differ only in their two flags: reformat
                    // passes false, false, deleting blank lines passes true, false, and deleting
                    // head tags passes false, true.
                    case "menuStrip1.Batch.ReformatTimetag":
                        init["lyrics"] = TemplateResolver.RunIdentifier(text, false, false);
                        return true;
                    case "menuStrip1.Batch.RemoveTimetag":
                        init["lyrics"] = TemplateResolver.ResetIdentifier(text);
                        return true;
                    case "menuStrip1.Batch.DeleteLinesOfBlankText":
                        // This case stores its result through DisableInvocation rather than by
                        // direct assignment.
                        DisableInvocation(init, "lyrics", TemplateResolver.RunIdentifier(text, true, false));
                        return true;
                    case "menuStrip1.Batch.DeleteHeadTags":
                        init["lyrics"] = TemplateResolver.RunIdentifier(text, false, true);
                        return true;
                    // An unknown command counts as skipped and saves nothing.
                    default:
                        ruleIdentifier++;
                        return false;
                }
            }
        }
    }
}
