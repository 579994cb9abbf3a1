/*
 * Drives the form's list view: select all, none or invert; removal of the selected rows while
 * keeping two running totals in controls' Tag values; a confirmed bulk action; file drag and drop;
 * column sorting with native header arrows; and context menus whose items are enabled by the
 * current selection. RestartRequest is the shared path for bulk selection changes. It detaches the
 * selection and text-change handlers, changes every row, reattaches the handlers, then runs the
 * follow-up once. SortSetting keeps the sort column and order between header clicks, and
 * _RecordDefinition indexes the current entry in the list from QueryRequest, which InitRequest
 * appends to and SelectRequest reads.
 */
using MusicTag.Bridges;
using MusicTag.Composer;
using MusicTag.Maps;
using MusicTag.Parsers;
using MusicTag.Strategies;
using MusicTagSharp.DAO;
using MusicTagSharp.Logger;
using MusicTagWinApp;
using MusicTagWinApp.Consumers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static MusicTag.Strategies.ExporterInitializerStrategy;
using static MusicTagWinApp.Consumers.SchemaPrinterConsumer;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        /// <summary>
        /// Sets the selection of every row by selectionMode: 0 selects, 1 deselects, 2 toggles, and
        /// any other value keeps the current state. The handlers are detached while rows change, so
        /// one bulk change does not run ValidateRequest once per row; the follow-up then runs a
        /// single time. With exactly one row left selected, ValidateRequest is called directly.
        /// Otherwise PostRequest gets the inverse of iscust and PrintRequest runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RestartRequest(int selectionMode, bool iscust)
        {
            // Paired with the EndUpdate lambda at the end; both go through QueryFactory over the
            // same CalculateInitializer values.
            ProccesorAlgoBridge.QueryFactory(CalculateInitializer().Values, cb => cb.BeginUpdate());
            _FacadeGetter.Focus();
            _FacadeGetter.ItemSelectionChanged -= ValidateRequest;
            foreach (var pair in LogoutInitializer)
            {
                // Each entry names a control key and a handler in Item2, and the same pairs are
                // re-added after the loop, so every handler detached here is attached again.
                CalculateInitializer()[pair.Key].TextChanged -= pair.Value.Item2;
            }
            MusicTag.Bridges.ProccesorAlgoBridge.QueryFactory(CalculateInitializer(), TestInitializer);
            foreach (ListViewItem lvi in _FacadeGetter.Items)
            {
                var container = new CodeDecoratorContainer();
                container.m_FilterRules = this;
                container.listenerRules = lvi;
                switch (selectionMode)
                {
                    case 0:
                        container.listenerRules.Selected = true;
                        break;
                    case 1:
                        container.listenerRules.Selected = false;
                        break;
                    case 2:
                        container.listenerRules.Selected = !container.listenerRules.Selected;
                        break;
                }
                // Only rows accepted by QueryMap after their selection change trigger the
                // container's RunEvent over InstantiateInitializer.
                if (QueryMap(container.listenerRules))
                {
                    ProccesorAlgoBridge.QueryFactory(InstantiateInitializer(), container.RunEvent);
                }
            }
            _FacadeGetter.ItemSelectionChanged += ValidateRequest;
            foreach (var pair in LogoutInitializer)
            {
                CalculateInitializer()[pair.Key].TextChanged += pair.Value.Item2;
            }
            // This counts the selection after all rows have changed and the handlers are back in
            // place.
            if (((ListView.SelectedListViewItemCollection)AddMap(_FacadeGetter)).Count == 1)
            {
                if (iscust)
                {
                    // With iscust true, PostRequest(true) runs in both branches: here before
                    // ValidateRequest, and below as !iscust being false only when iscust is false.
                    PostRequest(true);
                }
                ValidateRequest(null, null);
            }
            else
            {
                PostRequest(!iscust);
                PrintRequest();
            }
            AwakeRequest();
            ProccesorAlgoBridge.QueryFactory(CalculateInitializer().Values, cb => cb.EndUpdate());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string StopRequest(ListViewItem item, string caller)
        {
            // The column is looked up by its key, the caller string, so caller must match a column
            // name in _FacadeGetter.
            int num = CheckMap(_FacadeGetter.Columns[caller]);
            ListViewItem.ListViewSubItem listViewSubItem = item.SubItems[num];
            string text = listViewSubItem.Text;
            object length;
            // A comment cell is replaced by a fixed marker when ReflectMap yields an int that
            // differs from the shown text length. For example, shown text "abc" with a stored
            // length of 10 gives the marker. The marker is not blank, so it is returned as is.
            if (caller == "comment" && (length = ReflectMap(listViewSubItem)) is int && (int)length != text.Length)
            {
                text = "Y\tT";
            }
            // Blank or whitespace-only cells become the empty string for every column, including
            // lyrics.
            if (string.IsNullOrWhiteSpace(text))
            {
                return "";
            }
            // Any non-blank lyrics cell collapses to "Y", so the caller sees only whether lyrics
            // exist, not their text.
            if (caller == "lyrics")
            {
                return "Y";
            }
            return text;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CompareRequest(object setup, EventArgs pred)
        {
            _FacadeGetter.BeginUpdate();
            // With at most one item in the WriteMap collection, the single-item case is handled
            // directly. If the view has exactly one row, it is selected. If it has none, nothing
            // happens.
            if (((ListView.ListViewItemCollection)WriteMap(_FacadeGetter)).Count <= 1)
            {
                if (_FacadeGetter.Items.Count == 1)
                {
                    _FacadeGetter.Items[0].Selected = true;
                }
            }
            else
            {
                // Mode 0 selects every row through the shared bulk path.
                RestartRequest(0, false);
            }
            _FacadeGetter.EndUpdate();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReflectRequest(object v, EventArgs reg)
        {
            _FacadeGetter.BeginUpdate();
            // Mode 1 clears the selection of every row.
            RestartRequest(1, false);
            _FacadeGetter.EndUpdate();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InterruptRequest(object task, EventArgs ord)
        {
            _FacadeGetter.BeginUpdate();
            int num = 0;
            ListViewItem listViewItem = null;
            // Counts unselected rows but stops at two, because the branch below only needs to know
            // whether exactly one exists. The last unselected row seen is kept.
            foreach (ListViewItem candidate in _FacadeGetter.Items)
            {
                if (candidate.Selected) continue;
                listViewItem = candidate;
                num++;
                if (num > 1)
                {
                    break;
                }
            }
            // Example: three rows with two selected gives num = 1. Everything is deselected, then
            // only the previously unselected row is selected. That row's selection is set after
            // RestartRequest has reattached ValidateRequest, so its change raises
            // ItemSelectionChanged with the handler attached.
            if (num == 1)
            {
                RestartRequest(1, false);
                listViewItem.Selected = true;
            }
            else
            {
                // Zero or two-plus unselected rows: toggling every row inverts the selection. When
                // every row was selected, this deselects all of them.
                RestartRequest(2, false);
            }
            _FacadeGetter.EndUpdate();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PatchRequest(object spec, EventArgs selection)
        {
            object obj = specificationGetter.Tag;
            // Both totals default to (0, 0) when the Tag is not a pair of longs, so the first
            // removal on a fresh form starts from zero.
            ValueTuple<long, long> statusTotals = obj is ValueTuple<long, long> storedStatus ? storedStatus : new ValueTuple<long, long>(0L, 0L);
            obj = DeleteList(interpreterGetter);
            ValueTuple<long, long> selectionTotals = obj is ValueTuple<long, long> storedSelection ? storedSelection : new ValueTuple<long, long>(0L, 0L);
            _FacadeGetter.BeginUpdate();
            var flag = IncludeInitializer().IsAnyFileMode();
            foreach (ListViewItem listViewItem in _FacadeGetter.SelectedItems)
            {
                // ManageItem reports the two amounts the row contributes, and both totals drop by
                // them. For example, a total of (10, 5000) with a row of (1, 300) becomes (9,
                // 4700).
                ManageItem(listViewItem, out var t, out var t2);
                statusTotals.Item1 -= t;
                statusTotals.Item2 -= t2;
                selectionTotals.Item1 -= t;
                selectionTotals.Item2 -= t2;
                listViewItem.Remove();
                if (!flag)
                {
                    continue;
                }
                // Only in any-file mode is the row's path, read through RestartMap as a string,
                // also dropped from the initializer's file set.
                IncludeInitializer().RemoveForAnyFile(RestartMap(listViewItem) as string);
            }
            StartInitializer.RemoveAll((ValueTuple<ListViewItem, bool> l) => l.Item1.Selected);
            // The reduced totals are written back so the next removal continues from them, and
            // RateItem then refreshes from the new state.
            specificationGetter.Tag = statusTotals;
            interpreterGetter.Tag = selectionTotals;
            RateItem();
            _FacadeGetter.EndUpdate();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetRequest(object sender, EventArgs selection)
        {
            // The prompt includes the selected row count through the {0} format slot. A declined
            // confirmation returns before any work is done.
            if (!MusicTag.Composer.ValueItemComp.ViewAuthentication(string.Format(MusicTagWinApp.Properties.Resources.NewBridge() + "\n" + RateRequest(), (object)_FacadeGetter.SelectedItems.Count)))
            {
                return;
            }
            var array = ConnectItem();
            var mapItemComp = new MapItemComp(AwakePool());
            // RevertRequest works on the rows from ConnectItem with a fresh MapItemComp, and
            // ChangeGetter is called on that same object only after RevertRequest returns.
            RevertRequest(array, mapItemComp);
            mapItemComp.ChangeGetter();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CountRequest(object first, DragEventArgs connection)
        {
            try
            {
                // The mode is checked before it is switched below. LogoutItem therefore runs only
                // when the previous mode was not any-file, and later drops while already in
                // any-file mode skip it.
                if (!IncludeInitializer().IsAnyFileMode())
                {
                    LogoutItem();
                }
                // GetData returns null for data without a file list. The cast then yields null,
                // and StartItem receives it.
                string[] value = connection.Data.GetData(DataFormats.FileDrop, true) as string[];
                var mapItemComp = new MapItemComp(AwakePool());
                IncludeInitializer().DisableForDir();
                IncludeInitializer().EnableForAnyFile();
                CompareInitializer();
                StartItem(value, mapItemComp);
                DestroyMap(mapItemComp);
            }
            catch (Exception ex)
            {
                // Any failure in the drop is only written to the console, so a bad drop never
                // leaves this handler with an exception.
                Console.WriteLine("dropdrop error:" + ex.Message);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetRequest(object item, DragEventArgs col)
        {
            // The copy cursor is offered only when LoginMap finds file-drop data, which matches
            // what CountRequest reads.
            col.Effect = (LoginMap(col.Data, DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CloneRequest(object item, EventArgs selection)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FindRequest(object def, ColumnClickEventArgs map)
        {
            // A second click on the ascending column flips it to descending. Any other click, on a
            // new column or on a descending one, starts ascending. For example, clicking column 2
            // twice gives ascending then descending, and clicking column 3 next gives ascending.
            if (map.Column == SortSetting.Column && SortSetting.SortOrder == SortOrder.Ascending)
            {
                SortSetting.SortOrder = SortOrder.Descending;
            }
            else
            {
                SortSetting.SortOrder = SortOrder.Ascending;
            }
            EnableRequest(map.Column, ReadMap(SortSetting));
            // The previous column's arrow is cleared only when the sort moved to a different
            // column, so re-clicking one column keeps its arrow.
            if (SortSetting.Column.HasValue && SortSetting.Column != map.Column)
            {
                EnableRequest(SortSetting.Column, SortOrder.None);
            }
            SortSetting.Column = map.Column;
            // A new sorter is built from SortSetting each time, so it carries the column and order
            // just set before Sort runs.
            _FacadeGetter.ListViewItemSorter = new TagPoolTask(SortSetting);
            _FacadeGetter.Sort();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EnableRequest(int? first, SortOrder caller)
        {
            // A null column, as on the first sort when no column is stored yet, leaves the headers
            // untouched.
            if (!first.HasValue)
            {
                return;
            }
            // The first message to the list view handle returns the handle that the two following
            // messages address. Message 4619 reads the column's entry into the struct, and 4620
            // writes it back. Because this is a read-modify-write, only the bits changed below
            // differ.
            IntPtr param = StopExpression(_FacadeGetter.Handle, 4127, IntPtr.Zero, IntPtr.Zero);
            var poolAuthentication = default(PoolAuthentication);
            IntPtr intPtr = new IntPtr(first.Value);
            poolAuthentication.rulesAuthentication = 4;
            ReflectExpression(param, 4619, intPtr, ref poolAuthentication);
            switch (caller)
            {
                case SortOrder.Ascending:
                    // -513 clears bit 512 and -1025 clears bit 1024. Ascending keeps 1024,
                    // descending keeps 512, and any other order clears both through -1537, since
                    // 1536 = 512 + 1024.
                    poolAuthentication.objectAuthentication &= -513;
                    poolAuthentication.objectAuthentication |= 1024;
                    break;
                case SortOrder.Descending:
                    poolAuthentication.objectAuthentication &= -1025;
                    poolAuthentication.objectAuthentication |= 512;
                    break;
                default:
                    poolAuthentication.objectAuthentication &= -1537;
                    break;
            }
            ReflectExpression(param, 4620, intPtr, ref poolAuthentication);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void VisitRequest(object spec, EventArgs cust)
        {
            Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegisterRequest(object i, MouseEventArgs ivk)
        {
            if (ivk.Button == MouseButtons.Right)
            {
                // Only the right button opens the menu, placed at the click point in list
                // coordinates.
                _ManagerGetter.Show(_FacadeGetter, ivk.Location);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void VerifyRequest(object ident, ColumnClickEventArgs reg)
        {
            m_ParameterGetter.Text = MusicTagWinApp.Properties.Resources.DisableConfig();
            // ColumnClickEventArgs carries no position, so the screen cursor position is converted
            // to list coordinates for the menu.
            _CandidateGetter.Show(_FacadeGetter, _FacadeGetter.PointToClient(Cursor.Position));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SelectRequest(object sender, MouseEventArgs col)
        {
            if (RemoveMap(col) != MouseButtons.Right)
            {
                return;
            }
            // Every item's text is refreshed on each open. One label depends on schemaDefinition,
            // and poolGetter's text comes from SetMap.
            m_RequestGetter.Text = _DatabaseDefinition.GetString("panel1.AddCover");
            DisableList(m_InstanceTokenizer, _DatabaseDefinition.GetString(schemaDefinition ? "panel1.CancelChangeResolutionCover" : "panel1.ChangeResolutionCover"));
            _InitializerGetter.Text = _DatabaseDefinition.GetString("panel1.RemoveCover");
            poolGetter.Text = (string)SetMap();
            m_ComparatorGetter.Text = _DatabaseDefinition.GetString("panel1.CoverType");
            serializerGetter.Text = MusicTagWinApp.Properties.Resources.VisitState();
            m_AlgoGetter.Text = _DatabaseDefinition.GetString("panel1.AddCover.ChooseLocalFile");
            authenticationGetter.Text = _DatabaseDefinition.GetString("panel1.AddCover.SearchFromNetwork");
            _RegGetter.Text = MusicTagWinApp.Properties.Resources.AddTag();
            // Every action starts disabled except the first item, which needs at least one
            // selected row. The branches below enable the others by state.
            m_RequestGetter.Enabled = (_FacadeGetter.SelectedItems.Count > 0);
            m_InstanceTokenizer.Enabled = false;
            _InitializerGetter.Enabled = false;
            poolGetter.Enabled = false;
            serializerGetter.Enabled = false;
            authenticationGetter.Enabled = false;
            _RegGetter.Enabled = false;
            m_ComparatorGetter.Enabled = false;
            m_ComparatorGetter.DropDownItems.Clear();
            // Without either list, only the multi-selection action can be enabled, and the menu
            // opens early.
            if (_ClassDefinition == null && issuerDefinition == null)
            {
                if (_FacadeGetter.SelectedItems.Count > 1)
                {
                    _RegGetter.Enabled = true;
                }
                itemGetter.Show(m_ServerDefinition, FillMap(col));
                return;
            }
            List<RequestGetterID> list = QueryRequest();
            if (list.Count > 0)
            {
                _InitializerGetter.Enabled = true;
                poolGetter.Enabled = true;
                serializerGetter.Enabled = true;
                m_ComparatorGetter.Enabled = true;
                foreach (string coverType in MusicTagWinApp.Consumers.SchemaPrinterConsumer.RemoveAlgo())
                {
                    // Each cover type gets its own dispatcher and definition, so every menu item's
                    // DefineEvent handler is bound to that item's type.
                    var dispatcher = new MapperAuthenticationDispatcher();
                    dispatcher.m_ParamRules = this;
                    dispatcher.m_CreatorRules = coverType;
                    var definition = new InfoDefinitionAttribute();
                    definition.issuerRules = dispatcher;
                    var toolStripMenuItem = new ToolStripMenuItem(definition.issuerRules.m_CreatorRules);
                    definition._ClassRules = list[_RecordDefinition];
                    // The type of the current entry, list[_RecordDefinition], is shown checked.
                    if (definition._ClassRules._ThreadAlgo == definition.issuerRules.m_CreatorRules)
                    {
                        toolStripMenuItem.Checked = true;
                    }
                    EnableMap(m_ComparatorGetter.DropDownItems, toolStripMenuItem);
                    SetupMap(toolStripMenuItem, new EventHandler(definition.DefineEvent));
                }
            }
            else if (issuerDefinition != null)
            {
                _InitializerGetter.Enabled = true;
            }
            if (_FacadeGetter.SelectedItems.Count == 1)
            {
                authenticationGetter.Enabled = true;
            }
            if (((ListView.SelectedListViewItemCollection)AddMap(_FacadeGetter)).Count > 1)
            {
                _RegGetter.Enabled = true;
                // This action needs a multi-selection, an empty list and a positive
                // PictureResolutionLimits setting.
                if (!list.Any() && MusicTagWinApp.Properties.Settings.Default.PictureResolutionLimits > 0)
                {
                    m_InstanceTokenizer.Enabled = true;
                }
            }
            itemGetter.Show(m_ServerDefinition, FillMap(col));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitRequest(RequestGetterID first, bool getpol = false)
        {
            try
            {
                var list = QueryRequest();
                // With no current list and several rows selected, a new empty list is stored in
                // issuerDefinition and used, so a multi-selection can start collecting entries.
                if (list == null && _FacadeGetter.SelectedItems.Count > 1)
                {
                    issuerDefinition = new List<RequestGetterID>();
                    list = issuerDefinition;
                }
                if (list == null)
                {
                    return;
                }
                // The getpol argument or the checked databaseGetter makes the new entry replace
                // the list instead of being appended to it.
                if (getpol || databaseGetter.Checked)
                {
                    list.Clear();
                }
                list.Add(first);
                // The new entry becomes current. For example, a list of 2 entries that is not
                // cleared grows to 3, and _RecordDefinition becomes 2.
                _RecordDefinition = list.Count - 1;
                PublishRequest();
            }
            catch (Exception arg)
            {
                // Failures are reported in a message built from a resource string, ExcludeMap and
                // the exception message, and are not rethrown.
                MusicTag.Composer.ValueItemComp.MoveAuthentication((string)VerifyMap("{0}, {1}: {2}", MusicTagWinApp.Properties.Resources.ComputeInterceptor(), ExcludeMap(), arg.Message));
            }
        }
    }
}
