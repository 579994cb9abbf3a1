/*
 * Reads tags from a batch of audio files on a worker task, streams the results back to the form's
 * list view in timed batches, and keeps per-field value tallies that drive the editing combo
 * boxes. ReadTagsIntoList fills an ExporterContainerCandidate with the shared state: file array,
 * loop index, cancellation source, error page and the list's saved sorter. It then detaches the
 * sorter, suspends drawing and runs CallSpecification on a pool thread. After the task ends it
 * refreshes the selection, resumes drawing and queues FlushSpecification on the UI thread. Most
 * other nested classes carry captured state for callbacks that count field values across list
 * items and record which values were added or removed, so combo box items can be updated later.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.Threading;
using MusicTag.Readers;
using System.IO;
using System.Threading.Tasks;
using System.Diagnostics;
using MusicTag.States;
using System.Linq;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;

namespace MusicTagWinApp.Instances
{
    partial class StateFieldInstance : Form
    {
        private sealed partial class ExporterContainerCandidate
        {
            /// <summary>
            /// Runs on the worker thread. It walks m_RepositoryRules from bridgeRules to the end
            /// and opens each file with ConfigDescriptorState. Each result is collected with its
            /// MerchantGlobal and the dictionary from StartDescriptor, and the results are sent to
            /// the UI in batches through baseRules. Cancellation is checked only before each file,
            /// so a file already being read is finished. Because bridgeRules is a field, after a
            /// break it holds the index of the first file not processed.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void CallSpecification()
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                List<(MerchantGlobal, ConfigDescriptorState, Dictionary<string, string>)> item2 = new List<(MerchantGlobal, ConfigDescriptorState, Dictionary<string, string>)>();
                // bridgeRules starts at 0, set in ReadTagsIntoList before the task is started;
                // with an empty array the loop body never runs.
                while (bridgeRules < m_RepositoryRules.Length)
                {
                    if (_ErrorRules.IsCancellationRequested)
                        break;
                    MerchantGlobal info = m_RepositoryRules[bridgeRules];
                    // The path is normalized once so FileInfo and ConfigDescriptorState both
                    // receive the same absolute name.
                    string fullName = Path.GetFullPath(info._TestsGlobal);
                    specificationRules = new FileInfo(fullName);
                    // StartDescriptor runs on the owner form from this worker thread; its
                    // dictionary travels with the file state into the batch.
                    Dictionary<string, string> tagAfterList = printerRules.StartDescriptor(specificationRules);
                    using (ConfigDescriptorState cfgManager = new ConfigDescriptorState(fullName))
                    {
                        // When IsOpened is false, the file name and the GetError result are
                        // both added to _ProductRules; FlushSpecification shows that collection if
                        // it is not empty.
                        if (cfgManager.IsOpened())
                        {
                            // When the file opened, text fields are read first through
                            // InterruptConnection, then audio properties, the cover (with argument
                            // true) and the lyrics.
                            InterruptConnection(cfgManager);
                            cfgManager.ReadAudioProperties();
                            cfgManager.ReadCover(true);
                            cfgManager.ReadLyrics();
                        }
                        else
                        {
                            _ProductRules.ValidateToken(specificationRules.Name);
                            ListConnection(_ProductRules, PatchConnection(cfgManager));
                        }
                        // The tuple is added whether or not the file opened, so files that failed
                        // still reach FindSpecification.
                        item2.Add((info, cfgManager, tagAfterList));
                        // Example: at about 120 ms per file, the fifth file brings elapsed time to
                        // about 600 ms, so the first batch holds 5 entries; the restart then
                        // begins a new 500 ms window.
                        if (sw.ElapsedMilliseconds >= 500L)
                        {
                            // baseRules was built on the UI thread, so Progress<T> posts
                            // FindSpecification to that thread's context instead of running it
                            // here.
                            baseRules.Report(item2);
                            CustomizeConnection(sw);
                            // A fresh list is needed because the reported list is handed to a
                            // callback that may run later on the UI thread; clearing and reusing
                            // it would change data still queued.
                            item2 = new List<(MerchantGlobal, ConfigDescriptorState, Dictionary<string, string>)>();
                        }
                    }
                    ++bridgeRules;
                }
                // Sends the last batch, which stayed under the time threshold; if nothing was
                // read, no report is made.
                if (item2.Any())
                    baseRules.Report(item2);
                sw.Stop();
            }
            /// <summary>
            /// Runs on the UI thread, queued by BeginInvoke after loading ends. It puts the saved
            /// sorter back, then shows the earlier message: text flagged as changed goes to
            /// ReflectContainer, otherwise to RestartContainer. Last, it shows the collected errors
            /// only when the caller asked for an error box.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void FlushSpecification()
            {
                // Assigning the sorter back makes the ListView sort once over the finished rows,
                // rather than re-sorting as each row arrived while it was null.
                printerRules._ConsumerSystem.ListViewItemSorter = _StateRules;
                if (candidateRules.HasValue)
                {
                    if (candidateRules.Value.changed)
                        DatabaseMapper.ReflectContainer(candidateRules.Value.text);
                    else
                        DatabaseMapper.RestartContainer(candidateRules.Value.text);
                }
                if (m_InitializerRules && _ProductRules.AssetToken() > 0)
                {
                    DatabaseMapper.ReflectContainer(_ProductRules.ToString());
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool SortConnection() => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool SearchConnection() => false;
            /// <summary>
            /// Takes object and casts, so any argument other than a ConfigDescriptorState throws
            /// InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InterruptConnection(object a)
            {
                ((ConfigDescriptorState) a).ReadTextFields();
            }
            /// <summary>
            /// The GetError result is passed on as object; ListConnection casts it to string, which
            /// succeeds for null as well.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PatchConnection(object a)
            {
                return ((ConfigDescriptorState) a).GetError();
            }
            /// <summary>
            /// The first argument must be a Page, here _ProductRules; the error text is added to it
            /// after the file name.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ListConnection(object a, object b)
            {
                ((Page) a).ValidateToken((string) b);
            }
            /// <summary>
            /// Restart sets elapsed time to zero and keeps the stopwatch running, starting the next
            /// batch window.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CustomizeConnection(object a)
            {
                ((Stopwatch) a).Restart();
            }
        }

        /// <summary>
        /// Declared async void, so the caller is not awaited and gets control back at the first
        /// await when a progress form is given. With a form, the task is awaited and the UI stays
        /// responsive while the form holds two callbacks of the candidate. Without one, the UI
        /// thread blocks until the task ends. In both cases the code from the ChangeSelection call
        /// onward runs on the UI thread after every batch has been delivered.
        /// </summary>
        private async void ReadTagsIntoList (MerchantSystemContainer frmProgress, MerchantGlobal[] itemInfos, bool listForMirror, (string text, bool changed)? prevMsgWrapper, bool showErrorMessageBox, bool refreshStatusAllInfo)
        {
            StateFieldInstance owner = this;
            var exportCandidate = new ExporterContainerCandidate
            {
              m_AttributeRules = frmProgress,
              m_RepositoryRules = itemInfos,
              m_CollectionRules = listForMirror,
              printerRules = owner,
              candidateRules = prevMsgWrapper,
              m_InitializerRules = showErrorMessageBox,
            };
            // The same token is passed to Task.Run and checked inside the loop. If it is cancelled
            // before the task starts, CallSpecification never runs and the awaited task ends as
            // cancelled.
            exportCandidate._ErrorRules = new CancellationTokenSource();
            exportCandidate.specificationRules = null;
            exportCandidate.bridgeRules = 0;
            var source = exportCandidate.m_AttributeRules;
            // The null-conditional calls hand the candidate's ConnectSpecification and
            // OrderSpecification to the progress form only when one was supplied.
            source?.SortSystem(exportCandidate.ConnectSpecification);
            source?.CancelSystem(exportCandidate.OrderSpecification);
            // Progress<T> captures the current synchronization context when constructed, so it
            // must be created here on the UI thread for FindSpecification to run there.
            exportCandidate.baseRules = new Progress<List<(MerchantGlobal, ConfigDescriptorState, Dictionary<string, string>)>>(new Action<List<(MerchantGlobal, ConfigDescriptorState, Dictionary<string, string>)>>(exportCandidate.FindSpecification));
            exportCandidate._ProductRules = new Page();
            // The current sorter is saved and cleared so rows added during loading are not
            // re-sorted one by one; FlushSpecification restores it.
            exportCandidate._StateRules = owner._ConsumerSystem.ListViewItemSorter;
            owner._ConsumerSystem.ListViewItemSorter = (System.Collections.IComparer) null;
            // BeginUpdate stops redrawing until EndUpdate below, so batched row updates do not
            // repaint the list each time.
            owner._ConsumerSystem.BeginUpdate();
            Task task = Task.Run(new Action(exportCandidate.CallSpecification), exportCandidate._ErrorRules.Token);
            // Without a progress form the UI thread blocks on Wait; Progress callbacks posted
            // meanwhile are run by DoEvents, before the refresh below reads the rows.
            if (exportCandidate.m_AttributeRules != null)
            {
                try
                {
                    // A cancelled task rethrows OperationCanceledException on await; it is
                    // swallowed so the cleanup below still runs after a cancel.
                    await task;
                }
                catch (OperationCanceledException)
                {
                }
            }
            else
            {
                task.Wait();
                Application.DoEvents();
            }

            // Runs after every batch has been applied and before EndUpdate, so the selection
            // refresh sees the full set of rows while drawing is still suspended.
            owner.ChangeSelection(3, refreshStatusAllInfo);
            owner._ConsumerSystem.EndUpdate();
            MerchantSystemContainer frmProgress1 = exportCandidate.m_AttributeRules;
            frmProgress1?.PrepareSystem();
            // BeginInvoke queues FlushSpecification behind the pending messages instead of calling
            // it now, so the sorter is restored and message boxes appear after this method has
            // returned.
            owner.BeginInvoke((Delegate) new Action(exportCandidate.FlushSpecification));
        }

        /// <summary>
        /// Holds the form and the selection-change arguments that PostSpecification reads to decide
        /// whether to count a value up or down.
        /// </summary>
        private sealed class FactoryTokenExporter
        {
            public StateFieldInstance m_FilterRules;
            public ListViewItemSelectionChangedEventArgs _PoolRules;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public FactoryTokenExporter () {
            }
            /// <summary>
            /// Builds a PolicyListenerMock bound to this object, the list item and cfg. It then
            /// passes the form's field-value map and the mock's PrintSpecification, which takes one
            /// key and value pair of that map, to InstanceObject.SetMapper.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void InsertSpecification(ListViewItem info, Action<string, Dictionary<string, int>, List<(string, bool)>, string> cfg)
            {
                var stateListener = new PolicyListenerMock();
                stateListener.taskRules = this;
                stateListener._PrototypeRules = info;
                stateListener.m_CustomerRules = cfg;
                InstanceObject.SetMapper(m_FilterRules.GetFieldValueCounts(), new Action<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(stateListener.PrintSpecification));
            }
            /// <summary>
            /// Updates one field's tally when an item's selection changes. Blank or whitespace
            /// values count as "". A known value goes up on select and down on deselect, and when
            /// it reaches zero it is removed and recorded as (value, true). An unknown value is
            /// added with count 1 and recorded as (value, false), but only on select. Example: with
            /// {"Rock":1}, deselecting an item whose value is "Rock" leaves 0, so "Rock" is removed
            /// and ("Rock", true) is appended.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void PostSpecification(string res, Dictionary<string, int> pol, List<(string, bool)> c, string item2)
            {
                if (string.IsNullOrWhiteSpace(item2))
                    item2 = "";
                int stateMapperCount;
                if (pol.TryGetValue(item2, out stateMapperCount))
                {
                    if (_PoolRules.IsSelected)
                        ++stateMapperCount;
                    else
                        --stateMapperCount;
                    if (stateMapperCount > 0)
                    {
                        pol[item2] = stateMapperCount;
                    }
                    else
                    {
                        pol.Remove(item2);
                        c.Add((item2, true));
                    }
                }
                else
                {
                    if (!_PoolRules.IsSelected)
                        return;
                    pol.Add(item2, 1);
                    c.Add((item2, false));
                }
            }
        }

        /// <summary>
        /// Carries the list item and target action so that each field entry can be turned into a
        /// call with the item's own value for that field.
        /// </summary>
        private sealed class PolicyListenerMock
        {
            public ListViewItem _PrototypeRules;
            public Action<string, Dictionary<string, int>, List<(string, bool)>, string> m_CustomerRules;
            public StateFieldInstance.FactoryTokenExporter taskRules;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PolicyListenerMock () {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void PrintSpecification (KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)> def)
            {
                string key = def.Key;
                (Dictionary<string, int> dictionary, List<(string, bool)> valueTupleList) = def.Value;
                // ResetInterceptor on the form yields the item's text for this field key; that
                // text becomes the last argument of m_CustomerRules.
                string text = this.taskRules.m_FilterRules.ResetInterceptor(this._PrototypeRules, key);
                this.m_CustomerRules(key, dictionary, valueTupleList, text);
            }
        }

        private sealed class VisitorRulesSchema
        {
            public StateFieldInstance configurationRules;
            public string structRules;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public VisitorRulesSchema () {
            }
            /// <summary>
            /// Resets one field fully: combo items and text are cleared along with both the value
            /// counts and the pending change list. The indexer throws KeyNotFoundException if the
            /// key has no entry in GetFieldValueCounts.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void StopSpecification(KeyValuePair<string, ComboBox> def)
            {
                string key = def.Key;
                ComboBox comboBox = def.Value;
                var map = configurationRules.GetFieldValueCounts()[key];
                Dictionary<string, int> dictionary = map.Item1;
                List<(string, bool)> valueTupleList = map.Item2;
                configurationRules.ResetComboBoxItems(comboBox);
                comboBox.Text = "";
                dictionary.Clear();
                valueTupleList.Clear();
            }
        }

        private sealed class ServerRules
        {
            public ListViewItem exceptionRules;
            public VisitorRulesSchema m_IteratorRules;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ServerRules () {
            }
            /// <summary>
            /// Adds the item's value for one field to the tally, recording (value, false) the first
            /// time it appears. Unlike PostSpecification, it never decrements and does not turn
            /// whitespace into "".
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void DisableSpecification(KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)> last)
            {
                string key = last.Key;
                (Dictionary<string, int> dictionary, List<(string, bool)> valueTupleList) = last.Value;
                string text = this.m_IteratorRules.configurationRules.ResetInterceptor(this.exceptionRules, key);
                int stateMapperCount;
                if (dictionary.TryGetValue(text, out stateMapperCount))
                {
                    ++stateMapperCount;
                    dictionary[text] = stateMapperCount;
                }
                else
                {
                    dictionary.Add(text, 1);
                    valueTupleList.Add((text, false));
                }
            }
        }

        private sealed class StateAccountComp
        {
            public string threadRules;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public StateAccountComp () {
            }
            /// <summary>
            /// Matches a column header by exact, case-sensitive comparison of its Name with
            /// threadRules.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CheckSpecification(SetterObject.ColumnHeaderInfo item)
            {
                return item.Name == threadRules;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool FlushConnection()
            {
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool FillConnection()
            {
                return false;
            }
        }

        private sealed class MerchantTokenExporter
        {
            public ListViewItem getterRules;
            public VisitorRulesSchema resolverRules;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MerchantTokenExporter () {
            }
            /// <summary>
            /// Case-insensitive substring test of structRules against the subitem at the given
            /// index; an index outside SubItems throws. Example: subitem "Hard Rock" with
            /// structRules "rock" gives IndexOf 5, so the result is true.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool PrepareSpecification(int insert_TASKAt)
            {
                 return this.getterRules.SubItems[insert_TASKAt].Text.IndexOf(this.resolverRules.structRules, StringComparison.OrdinalIgnoreCase) >= 0;
            }
            /// <summary>
            /// Same counting as DisableSpecification, driven by getterRules and the form reached
            /// through resolverRules.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void NewSpecification(KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)> spec)
            {
                string key = spec.Key;
                (Dictionary<string, int> dictionary, List<(string, bool)> valueTupleList) = spec.Value;
                string text = this.resolverRules.configurationRules.ResetInterceptor(this.getterRules, key);
                int stateMapperCount;
                if (dictionary.TryGetValue(text, out stateMapperCount))
                {
                    ++stateMapperCount;
                    dictionary[text] = stateMapperCount;
                }
                else
                {
                    dictionary.Add(text, 1);
                    valueTupleList.Add((text, false));
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CalculateConnection()
            {
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DeleteConnection()
            {
                return false;
            }
        }

        private sealed class TaskMapperStructBuilder
        {
            public StateFieldInstance m_WatcherRules;
            public ConfigDescriptorState _ProxyRules;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TaskMapperStructBuilder () {
            }
            /// <summary>
            /// Shows one file's value for a field. The combo box is emptied, its text set from
            /// _ProxyRules, and that text becomes the only item when it is not blank; the field's
            /// pending change list is then dropped. Whitespace-only text is neither added nor
            /// toggled.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void SearchSpecification(KeyValuePair<string, ComboBox> init)
            {
                string key = init.Key;
                ComboBox comboBox = init.Value;
                List<(string, bool)> valueTupleList = this.m_WatcherRules.GetFieldValueCounts()[key].Item2;
                this.m_WatcherRules.ResetComboBoxItems(comboBox);
                comboBox.Text = this._ProxyRules.GetText(init.Key);
                if (!string.IsNullOrWhiteSpace(comboBox.Text))
                    comboBox.Items.Add((object) comboBox.Text);
                else if (comboBox.Text == "")
                {
                    // Passing through a non-empty value means the Text setter sees two real
                    // changes, so TextChanged handlers run even when the box was already empty.
                    comboBox.Text = "x";
                    comboBox.Text = "";
                }
                valueTupleList.Clear();
            }
            /// <summary>
            /// Applies the tallies for one field to its combo box. For fields other than "lyrics",
            /// the pending added and removed values update the items. Exactly one distinct value is
            /// shown as is; more than one, or none, shows "&lt;keep&gt;". Example: two selected
            /// items with "Rock" and "Jazz" give Count 2, so the box shows "&lt;keep&gt;". The text
            /// is assigned only when it differs, so no change event fires for an equal value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void AddSpecification(KeyValuePair<string, ComboBox> v)
            {
                var listenerMock = new DefinitionRules();
                string key = v.Key;
                listenerMock.m_RoleRules = v.Value;
                var stateMapperInstancePriority = this.m_WatcherRules.GetFieldValueCounts()[key];
                Dictionary<string, int> dictionary = stateMapperInstancePriority.Item1;
                List<(string, bool)> valueTupleList = stateMapperInstancePriority.Item2;
                if (key != "lyrics")
                {
                    valueTupleList.ForEach(new Action<(string, bool)>(listenerMock.SetupSpecification));
                    valueTupleList.Clear();
                    if (dictionary.Count == 1)
                    {
                        string str = dictionary.First<KeyValuePair<string, int>>().Key;
                        // For "comment", this one literal value is shown as "<keep>" rather than
                        // as itself.
                        if (str == "Y\tT" && key == "comment")
                        {
                            if (listenerMock.m_RoleRules.Text != "<keep>")
                                listenerMock.m_RoleRules.Text = "<keep>";
                        }
                        else
                            listenerMock.m_RoleRules.Text = str;
                    }
                    else if (listenerMock.m_RoleRules.Text != "<keep>")
                        listenerMock.m_RoleRules.Text = "<keep>";
                }
                else
                {
                    // Lyrics get no item list. The box is blank only when every counted value is
                    // "", and shows "<keep>" otherwise.
                    valueTupleList.Clear();
                    this.m_WatcherRules.ResetComboBoxItems(listenerMock.m_RoleRules);
                    if (dictionary.Count == 1 && dictionary.First<KeyValuePair<string, int>>().Key == "")
                    {
                        if (listenerMock.m_RoleRules.Text != "")
                            listenerMock.m_RoleRules.Text = "";
                    }
                    else if (listenerMock.m_RoleRules.Text != "<keep>")
                        listenerMock.m_RoleRules.Text = "<keep>";
                }
            }
            /// <summary>
            /// Clears the combo box and the pending change list for the field but keeps the value
            /// counts, unlike StopSpecification, which clears both.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void DestroySpecification(KeyValuePair<string, ComboBox> i)
            {
                string key = i.Key;
                ComboBox comboBox = i.Value;
                List<(string, bool)> valueTupleList = this.m_WatcherRules.GetFieldValueCounts()[key].Item2;
                this.m_WatcherRules.ResetComboBoxItems(comboBox);
                comboBox.Text = "";
                valueTupleList.Clear();
            }
        }

        private sealed class DefinitionRules
        {
            public ComboBox m_RoleRules;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DefinitionRules () {
            }
            /// <summary>
            /// Applies one recorded change: true removes the value from the combo items, false adds
            /// it. Empty or null values are skipped, matching the "" that PostSpecification uses
            /// for blanks.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void SetupSpecification(ValueTuple<string, bool> param)
            {
                (string text, bool changed) tuple = param;
                string text = tuple.text;
                bool changed = tuple.changed;
                if (string.IsNullOrEmpty(text))
                    return;
                if (changed)
                    this.m_RoleRules.Items.Remove((object) text);
                else
                    this.m_RoleRules.Items.Add((object) text);
            }
        }

        private sealed class RequestGlobalService
        {
            public CancellationTokenSource schemaRules;
            public SchemaMapper m_RegRules;
            public GlobalDescriptorAdapter m_CodeRules;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public RequestGlobalService () {
            }
            /// <summary>
            /// Cancels the shared source first, then calls MoveRules on m_RegRules.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void PushSpecification()
            {
                this.schemaRules.Cancel();
                this.m_RegRules.MoveRules();
            }
            /// <summary>
            /// ReflectAccount returns a delegate that is invoked with the shared cancellation
            /// source; a null result gives "" instead of a FormatLyric call.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string InstantiateSpecification()
            {
                return this.m_CodeRules.ReflectAccount().Invoke(this.schemaRules)?.FormatLyric() ?? "";}
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InvokeConnection()
            {
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RemoveConnection()
            {
                return false;
            }
        }
    }
}
