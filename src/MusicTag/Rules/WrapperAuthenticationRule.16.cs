/*
 * Runs two background batch jobs for the form, saving tag changes and renaming files, and then
 * matches their results back to list-view rows. Each job fills a fresh state object, hooks state
 * methods into the progress window through ViewItem and SortItem, starts a stopwatch and a
 * TagItemAttribute log, and awaits the worker on Task.Run. It then walks InterruptSerializer to
 * collect affected rows, closes progress with PrintItem, and builds a summary from the run's
 * counters. ProccesorPropertyRecord.ConcatMethod is called before rows and summary go to
 * PrintDispatcher. The nested classes hold per-run state and the small delegate targets these jobs
 * use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Descriptors;
using MusicTag.Records;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Writers;

namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : Form
    {
        private async void SaveTagChanges(RepositoryConsumerWriter frmProgress)
        {
            // The state object is shared by this method, the worker task and the progress window
            // callbacks, so its counters are reset here before any callback is registered.
            var state = new IteratorSingletonTemplate();
            state.m_PredicateThread = frmProgress;
            state.templateThread = new CancellationTokenSource();
            state.m_PredicateThread.ViewItem(state.ChangeAdvisor);
            // The record snapshot taken here is used twice: its Count picks the summary form, and
            // Find matches records to rows.
            state._MerchantThread = ProccesorPropertyRecord.ViewMethod();
            state._PageThread = 0;
            state.m_ListenerThread = 0;
            state.m_StateThread = 0;
            state.m_ComparatorThread = 0;
            state.m_ReaderThread = null;
            state.m_PredicateThread.SortItem(state.CalcAdvisor);

            var stopwatch = new Stopwatch();
            state.m_MapperThread = new TagItemAttribute();
            stopwatch.Start();
            // The token passed to Task.Run only prevents a start that has not begun; it does not
            // stop a worker already running.
            await Task.Run(new Action(state.PatchAdvisor), state.templateThread.Token);

            var items = new List<TemplateAuthentication>();
            // This loop reuses m_ComparatorThread as its index, so once it ends the field equals
            // InterruptSerializer.Count, and that is the fourth value formatted into the
            // multi-record summary.
            for (state.m_ComparatorThread = 0;
                 state.m_ComparatorThread < InterruptSerializer.Count;
                 state.m_ComparatorThread++)
            {
                var wrapper = new SpecificationThreadWrapper
                {
                    errorThread = InterruptSerializer[state.m_ComparatorThread].Item1
                };
                // PrintAdvisor compares the record's "filepath" with the row's Tag, so a row is
                // collected only when a record exists for exactly that path.
                if (state._MerchantThread.Find(wrapper.PrintAdvisor) != null)
                    items.Add(new TemplateAuthentication
                    {
                        m_ComparatorAuthentication = state.m_ComparatorThread,
                        merchantAuthentication = wrapper.errorThread.Tag as string
                    });
            }

            state.m_PredicateThread.PrintItem();

            string summary;
            var completed = false;
            // Example: three records give the formatted counters plus the log. One record with
            // _PageThread at 1 gives FillProxy plus the log. Only when no branch above applies is
            // completed set true.
            if (state._MerchantThread.Count > 1)
                summary = string.Format(Resources.FillProxy() + "\n" + Resources.ValidatePrototype(),
                              state._PageThread, state.m_ListenerThread, state.m_StateThread,
                              state.m_ComparatorThread) + "\n" + state.m_MapperThread.ToString();
            else if (state._PageThread > 0)
                summary = Resources.FillProxy() + "\n" + state.m_MapperThread.ToString();
            else if (state.m_ListenerThread > 0)
                summary = Resources.InterruptProxy() + "\n" + state.m_MapperThread.ToString();
            else
            {
                summary = state.m_MapperThread.ToString();
                completed = true;
            }

            ProccesorPropertyRecord.ConcatMethod();
            stopwatch.Stop();
            PrintDispatcher(items.ToArray(), false, true, true, (summary, completed), true);
        }

        private async void RenameFiles(RepositoryConsumerWriter frmProgress)
        {
            var state = new CandidateThread();
            state._RequestThread = frmProgress;
            state.creatorThread = this;
            state._ExpressionThread = new CancellationTokenSource();
            state._RequestThread.ViewItem(state.MoveAdvisor);
            // Each entry is (new path, old path, failed flag); CompareAdvisor reads the paths and
            // sets the flag.
            state._VisitorThread = ProccesorPropertyRecord.SortMethod;
            state.descriptorThread = 0;
            state.customerThread = 0;
            state._TestsThread = 0;
            state.managerThread = 0;
            state._RoleThread = null;
            state._RequestThread.SortItem(state.MapAdvisor);

            var stopwatch = new Stopwatch();
            state.m_StrategyThread = new TagItemAttribute();
            stopwatch.Start();
            await Task.Run(new Action(state.CompareAdvisor), state._ExpressionThread.Token);

            var items = new List<TemplateAuthentication>();
            // managerThread is reset here because the worker left it at its stopping point. After
            // this loop it equals InterruptSerializer.Count, which is the fourth summary value.
            for (state.managerThread = 0; state.managerThread < InterruptSerializer.Count; state.managerThread++)
            {
                var queue = new QueueThread
                {
                    _ProccesorThread = InterruptSerializer[state.managerThread].Item1
                };
                // Find returns the default tuple when no entry has this row's old path; its null
                // Item1 makes the check below skip the row.
                var entry = state._VisitorThread.Find(queue.GetAdvisor);
                if (string.IsNullOrWhiteSpace(entry.Item1))
                    continue;

                // A row whose move threw keeps its old path in Tag. A missing source file is never
                // flagged, so that row's Tag is also changed to the new path.
                if (!entry.Item3)
                    queue._ProccesorThread.Tag = entry.Item1;

                // The row is collected whether or not its Tag changed, with whatever path it now
                // holds.
                items.Add(new TemplateAuthentication
                {
                    m_ComparatorAuthentication = state.managerThread,
                    merchantAuthentication = queue._ProccesorThread.Tag as string
                });
            }

            state._RequestThread.PrintItem();

            string summary;
            var completed = false;
            if (state._VisitorThread.Count > 1)
                summary = string.Format(Resources.FillProxy() + "\n" + Resources.ValidatePrototype(),
                              state.descriptorThread, state.customerThread, state._TestsThread,
                              state.managerThread) + "\n" + state.m_StrategyThread.ToString();
            else if (state.descriptorThread > 0)
                summary = Resources.FillProxy() + "\n" + state.m_StrategyThread.ToString();
            else if (state.customerThread > 0)
                summary = Resources.InterruptProxy() + "\n" + state.m_StrategyThread.ToString();
            else
            {
                summary = state.m_StrategyThread.ToString();
                completed = true;
            }

            ProccesorPropertyRecord.ConcatMethod();
            stopwatch.Stop();
            PrintDispatcher(items.ToArray(), false, true, true, (summary, completed), true);
        }

        private sealed class SerializerItemList
        {
            public InterpreterConsumerWriter m_InitializerThread;
            public ModelAttrManager _DefinitionThread;

            /// <summary>
            /// A null task falls back to the default text, and non-blank text from CancelAttribute
            /// overrides either value.
            /// </summary>
            internal void PopAdvisor(string task)
            {
                var message = task ?? Resources.InsertProxy();
                if (!string.IsNullOrWhiteSpace(m_InitializerThread.CancelAttribute()))
                    message = m_InitializerThread.CancelAttribute();

                // One prefixed status line is written, then the log gets two entries: the current
                // file name and then the message.
                DispatcherStatusDescriptor.QueryAttribute(_DefinitionThread.m_IndexerThread + ": " + message);
                _DefinitionThread.m_ProcessThread.m_MapperThread.CloneConsumer(
                    _DefinitionThread.m_ProcessThread.m_ReaderThread.Name);
                _DefinitionThread.m_ProcessThread.m_MapperThread.CloneConsumer(message);
            }
        }

        private sealed class SpecificationThreadWrapper
        {
            public ListViewItem errorThread;

            internal bool PrintAdvisor(InterpreterConsumerWriter ident)
            {
                // The static object Equals counts two nulls as a match, and otherwise uses the
                // path value's own Equals against the Tag.
                return Equals(ident["filepath"], errorThread.Tag);
            }
        }

        private sealed class CandidateThread
        {
            public CancellationTokenSource _ExpressionThread;
            /// <summary>
            /// Index of the entry being processed; the worker advances it while MapAdvisor reads it
            /// for progress.
            /// </summary>
            public int managerThread;
            public List<(string, string, bool)> _VisitorThread;
            public RepositoryConsumerWriter _RequestThread;
            public FileInfo _RoleThread;
            /// <summary>
            /// descriptorThread counts successful moves and customerThread counts failures, both
            /// missing sources and thrown moves.
            /// </summary>
            public int descriptorThread;
            public int customerThread;
            public int _TestsThread;
            public TagItemAttribute m_StrategyThread;
            public WrapperAuthenticationRule creatorThread;

            internal void MoveAdvisor()
            {
                // Cancellation is only requested here; CompareAdvisor sees it at the top of its
                // next iteration, so a move already in progress completes.
                if (!_ExpressionThread.IsCancellationRequested)
                    _ExpressionThread.Cancel();
            }

            internal void MapAdvisor()
            {
                // Once the worker has passed the last entry, no progress is pushed. _RoleThread is
                // null before the first file, so the name part is then empty. The entry count is
                // passed as both total and last argument.
                if (managerThread < _VisitorThread.Count)
                    _RequestThread.SetupItem(Resources.PrepareProxy() + _RoleThread?.Name, managerThread,
                        _VisitorThread.Count, descriptorThread, customerThread, _TestsThread, _VisitorThread.Count);
            }

            internal void CompareAdvisor()
            {
                var record = new ProccesorPropertyRecord(true);
                // The loop has no initializer and continues from the current managerThread, which
                // RenameFiles sets to zero.
                for (; managerThread < _VisitorThread.Count; managerThread++)
                {
                    // A new ServerThread per entry lets the report delegate carry this entry's old
                    // path.
                    var server = new ServerThread { _ParamThread = this };
                    // When the check breaks the loop, managerThread stays at the first entry that
                    // was not processed.
                    if (_ExpressionThread.IsCancellationRequested)
                        break;

                    var entry = _VisitorThread[managerThread];
                    server.serviceThread = entry.Item2;
                    var newPath = entry.Item1;
                    _RoleThread = new FileInfo(server.serviceThread);
                    Action<string> report = server.AwakeAdvisor;

                    if (_RoleThread.Exists)
                    {
                        try
                        {
                            // The repository update and the record both run only after a
                            // successful move; a throw from any of the three steps lands in the
                            // catch.
                            _RoleThread.MoveTo(newPath);
                            creatorThread.DeleteSerializer().UpdateForAnyFile(server.serviceThread, newPath);
                            ProccesorPropertyRecord.PrintMethod(server.serviceThread, newPath, record);
                            descriptorThread++;
                        }
                        catch (Exception ex)
                        {
                            report(ex.Message);
                            customerThread++;
                            // Tuples are values, so the whole entry is replaced with the flag set;
                            // RenameFiles then leaves that row's Tag on the old path.
                            _VisitorThread[managerThread] = (entry.Item1, entry.Item2, true);
                        }
                    }
                    else
                    {
                        // A missing source counts as a failure but leaves the flag false.
                        report(Resources.MovePrototype());
                        customerThread++;
                    }
                }

                // The record is disposed once, after the loop ends normally or by break.
                record.Dispose();
            }
        }

        private sealed class ServerThread
        {
            public string serviceThread;
            public CandidateThread _ParamThread;

            internal void AwakeAdvisor(string init)
            {
                DispatcherStatusDescriptor.QueryAttribute(serviceThread + ": " + init);
                // _RoleThread.Name is the current file, because CompareAdvisor sets _RoleThread
                // before any report can run.
                _ParamThread.m_StrategyThread.CloneConsumer(_ParamThread._RoleThread.Name);
                _ParamThread.m_StrategyThread.CloneConsumer(init);
            }
        }

        private sealed class QueueThread
        {
            public ListViewItem _ProccesorThread;

            internal bool GetAdvisor((string, string, bool) ur)
            {
                // A Tag that is not a string becomes null here and can only match an entry whose
                // old path is null.
                return ur.Item2 == _ProccesorThread.Tag as string;
            }
        }

        private sealed partial class ParamsConsumerWriter
        {
            public CancellationTokenSource writerThread;
            public RepositoryConsumerWriter m_AdapterThread;
            public FileInfo m_IdentifierThread;
            public int modelThread;
            public TemplateAuthentication[] m_ExceptionThread;
            public int composerThread;
            public int m_DicThread;
            public bool _StructThread;
            public TagItemAttribute m_UtilsThread;

            internal void SetupAdvisor()
            {
                // Cancellation is requested only when VerifyRef returns false for the source.
                if (!VerifyRef(writerThread))
                    writerThread.Cancel();
            }

            internal void ListAdvisor()
            {
                // The array length is passed as both the total and the last argument. With no
                // current file, m_IdentifierThread?.Name adds nothing to the text.
                m_AdapterThread.GetItem(ComputeRef() + m_IdentifierThread?.Name, modelThread,
                    m_ExceptionThread.Length, composerThread, m_DicThread, m_ExceptionThread.Length);
            }
        }
    }
}
