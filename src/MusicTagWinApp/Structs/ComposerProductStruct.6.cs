/*
 * Handles user actions on the list view queueContainer and its menus: bulk select, deselect and
 * invert, removal of selected items, file drops, column sorting with header arrows, and the
 * context menus for the list, its columns and the cover panel. Bulk selection goes through
 * NewDispatcher, which detaches the selection and text-change handlers, changes each item's
 * selection, runs every selected item through CheckMerchant's entries, then reattaches the text
 * handlers and refreshes the editors once. SortSetting is shared by the column-click handler and
 * the header-arrow helper. IncludeDispatcher sets _FieldInterpreter, the index that StopDispatcher
 * uses to check a cover type in its menu.
 */
using MusicTag;
using MusicTag.Annotations;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTagWinApp.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct
    {
        /// <summary>
        /// Applies a bulk selection change: mode 0 selects every item, 1 deselects every item, 2
        /// inverts each one, and any other value leaves selection as it is. Handlers are detached
        /// first so the per-item changes do not fire SelectDispatcher or the editors' TextChanged
        /// handlers once per item. Afterwards SelectDispatcher runs when exactly one item ends
        /// selected and ReadDispatcher runs otherwise. containsord sets the ReflectDispatcher
        /// argument in those two cases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewDispatcher(int removeSPECAt, bool containsord)
        {
            // BeginUpdate here is paired with EndUpdate at the end, so the editors are not
            // repainted while they are being refilled.
            PageSystemConsumer.InsertResolver(CustomizeMerchant().Values, cb => cb.BeginUpdate());
            queueContainer.Focus();

            queueContainer.ItemSelectionChanged -= new
                System.Windows.Forms.ListViewItemSelectionChangedEventHandler
                (this.SelectDispatcher);
            // Detaching each stored TextChanged handler keeps PatchMerchant and the per-item work
            // below from firing those handlers; the same handlers are reattached after the loop.
            foreach (var kv in CalcMerchant)
            {
                CustomizeMerchant()[kv.Key].TextChanged -= kv.Value.Item2;
            }
            PageSystemConsumer.InsertResolver(CustomizeMerchant(), PatchMerchant);

            var itemEnumerator = (IEnumerator)FindProducer(queueContainer.Items);
            try
            {
                while (itemEnumerator.MoveNext())
                {
                    var reponseIdentifier = (ListViewItem)itemEnumerator.Current;

                    switch (removeSPECAt)
                    {
                        case 0:
                            reponseIdentifier.Selected = true;
                            break;
                        case 1:
                            reponseIdentifier.Selected = false;
                            break;
                        case 2:
                            reponseIdentifier.Selected = !reponseIdentifier.Selected;
                            break;
                    }

                    // Only items that end up selected go on to CheckMerchant's entries.
                    if (!reponseIdentifier.Selected)
                    {
                        continue;
                    }

                    // Each selected item is wrapped together with this form, and its
                    // VerifySpecification is applied to every entry CheckMerchant returns.
                    PageSystemConsumer.InsertResolver(
                            CheckMerchant(), new RegServiceWatcher() { m_AccountIdentifier = this, reponseIdentifier = reponseIdentifier }.VerifySpecification
                            );
                }
            }
            finally
            {
                (itemEnumerator as IDisposable)?.Dispose();
            }

            DeleteProducer(queueContainer, SelectDispatcher);

            // Reattached only after all selection changes are done, matching the removal at the
            // start.
            foreach (var kv in CalcMerchant)
            {
                CustomizeMerchant()[kv.Key].TextChanged += kv.Value.Item2;
            }

            // Example: mode 2 on three items where one was selected leaves two selected, so
            // ReflectDispatcher(!containsord) and ReadDispatcher run.
            if (((ListView.SelectedListViewItemCollection)InsertProducer(queueContainer)).Count == 1)
            {
                if (containsord)
                {
                    ReflectDispatcher(true);
                }
                SelectDispatcher(null, null);
            }
            else
            {
                ReflectDispatcher(!containsord);
                ReadDispatcher();
            }

            DestroyDispatcher();
            PageSystemConsumer.InsertResolver(CustomizeMerchant().Values, cb => cb.EndUpdate());
        }

        /// <summary>
        /// Returns the value of column reg for item i. reg must be the key of an existing column,
        /// or the column lookup yields null. Blank text becomes an empty string. A comment whose
        /// length differs from the int stored in the cell's Tag is replaced by a fixed marker, and
        /// non-blank lyrics always come back as "Y" rather than as their text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string InitDispatcher(ListViewItem i, string reg)
        {
            int columnIndex;
            ListViewItem.ListViewSubItem subItem;
            string text;

            columnIndex = queueContainer.Columns[reg].Index;
            subItem = i.SubItems[columnIndex];
            text = (string)CalcProducer(subItem);

            // Example: if Tag holds 40 but the text is 12 characters long, the text is swapped for
            // the marker; a cell without an int Tag keeps its text.
            if (reg == "comment" && subItem.Tag is int storedLength && storedLength != text.Length)
            {
                text = "Y\tT";
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                return "";
            }

            if (!(reg == "lyrics"))
            {
                return text;
            }

            return "Y";
        }

        /// <summary>
        /// Selects every item. Several items go through the bulk path of NewDispatcher, a single
        /// item goes to InvokeProducer instead, and an empty list is left alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableDispatcher(object config, System.EventArgs cust)
        {
            queueContainer.BeginUpdate();

            if (queueContainer.Items.Count > 1)
            {
                NewDispatcher(0, false);
            }
            else if (queueContainer.Items.Count == 1)
            {
                InvokeProducer(queueContainer.Items[0], true);
            }

            queueContainer.EndUpdate();
        }

        /// <summary>
        /// Deselects every item through mode 1 of NewDispatcher, then hands the list to
        /// CallProducer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TestDispatcher(object task, System.EventArgs ord)
        {
            queueContainer.BeginUpdate();
            NewDispatcher(1, false);
            CallProducer(queueContainer);
        }

        /// <summary>
        /// Inverts the selection. The scan counts unselected items but stops at the second one,
        /// since only the exactly-one case needs different handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetDispatcher(object res, System.EventArgs pred)
        {
            int unselectedCount;
            ListViewItem lastUnselected;

            queueContainer.BeginUpdate();

            unselectedCount = 0;
            lastUnselected = null;

            var itemEnumerator = (IEnumerator)FindProducer(queueContainer.Items);
            try
            {
                while (CalculateProducer(itemEnumerator))
                {
                    var item = (ListViewItem)PopProducer(itemEnumerator);

                    if (item.Selected)
                    {
                        continue;
                    }

                    lastUnselected = item;

                    // Example: five items with four selected give unselectedCount 1 and set
                    // lastUnselected, while two unselected items end the scan with the count at 2.
                    if ((++unselectedCount) > 1)
                    {
                        break;
                    }
                }
            }
            finally
            {
                (itemEnumerator as IDisposable)?.Dispose();
            }

            // If exactly one track was unselected, inverting means selecting only it, so the bulk
            // inversion is skipped.
            if (unselectedCount == 1)
            {
                NewDispatcher(1, false);
                lastUnselected.Selected = true;
            }
            else
            {
                // Mode 2 toggles each item, so when every item was selected (count 0) the whole
                // selection is cleared.
                NewDispatcher(2, false);
            }
            queueContainer.EndUpdate();
        }

        /// <summary>
        /// Removes all selected items. The two (long, long) totals kept in the Tag of
        /// consumerContainer and paramContainer start from (0, 0) when no tuple is stored. Each
        /// removed item's two values from ViewParser are subtracted from both totals, which are
        /// written back once at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortDispatcher(object def, System.EventArgs second)
        {
            ValueTuple<long, long> consumerTotals, paramTotals;
            long m = 0, si = 0;

            if (consumerContainer.Tag is ValueTuple<long, long> consumerTag)
            {
                consumerTotals = consumerTag;
            }
            else
            {
                consumerTotals = new ValueTuple<long, long>(0L, 0L);
            }

            if (paramContainer.Tag is ValueTuple<long, long> paramTag)
            {
                paramTotals = paramTag;
            }
            else
            {
                paramTotals = new ValueTuple<long, long>(0L, 0L);
            }

            queueContainer.BeginUpdate();
            var anyFileMode = ResolveMerchant().IsAnyFileMode();
            foreach (ListViewItem ax in (ListView.SelectedListViewItemCollection)InsertProducer(queueContainer))
            {
                ViewParser(ax, out m, out si);

                // Example: a stored total of (10, 5000) and an item reporting m = 2 and si = 800
                // leave (8, 4200).
                consumerTotals.Item1 -= m;
                consumerTotals.Item2 -= si;
                paramTotals.Item1 -= m;
                paramTotals.Item2 -= si;
                ax.Remove();

                // In any-file mode the item's Tag string is also passed to RemoveForAnyFile.
                if (anyFileMode)
                {
                    ResolveMerchant().RemoveForAnyFile(ax.Tag as string);
                }
            }

            // Entries of CloneMerchant whose item is selected are removed here, after the loop.
            CloneMerchant.RemoveAll((l) => l.Item1.Selected);

            consumerContainer.Tag = consumerTotals;
            paramContainer.Tag = paramTotals;

            RateParser();
            queueContainer.EndUpdate();
        }

        /// <summary>
        /// Asks for confirmation with a message built from a resource string, RateDispatcher's text
        /// and SetProducer's result for the selected items; a false answer leaves everything
        /// unchanged. Otherwise the data from ConcatParser goes through RevertDispatcher with a new
        /// RulesProduct, and ValidateContainer runs only after that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExcludeDispatcher(object i, System.EventArgs col)
        {
            if (!LoginProducer(
                        string.Format(Resources.ConnectAdvisor() + "\n" + RateDispatcher(), SetProducer(queueContainer.SelectedItems))
                   ))
            {
                return;
            }

            var dirContextInfos = ConcatParser();

            var rulesByAlgoDefault = new RulesProduct(DestroyList());
            RevertDispatcher(dirContextInfos, rulesByAlgoDefault);

            rulesByAlgoDefault.ValidateContainer();
        }

        /// <summary>
        /// Handles a file drop. CalcParser runs only when the form was not already in any-file
        /// mode, and it runs before the mode switch. The mode is then set to any-file instead of
        /// directory, and the dropped paths go to CloneParser. Any exception is only written to the
        /// console, so a failed drop shows no message in the window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterDispatcher(object asset, DragEventArgs connection)
        {
            try
            {
                if (!ResolveMerchant().IsAnyFileMode())
                {
                    CalcParser();
                }

                // GetData with autoconvert true returns the dropped paths as a string array; the
                // as cast gives null for any other data.
                string[] files = connection.Data.GetData(DataFormats.FileDrop, true) as string[];

                var rulesByAlgoDefault = new RulesProduct(DestroyList());

                ResolveMerchant().DisableForDir();
                ResolveMerchant().EnableForAnyFile();
                EnableMerchant();
                CloneParser(files, rulesByAlgoDefault);

                rulesByAlgoDefault.ValidateContainer();
            }
            catch (Exception err)
            {
                System.Console.WriteLine("dropdrop error:" + err.Message);
            }
        }

        /// <summary>
        /// Accepts a drag with the copy effect only when it carries files; anything else gets the
        /// no-drop effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableDispatcher(object key, DragEventArgs col)
        {
            col.Effect = col.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CompareDispatcher(object item, System.EventArgs map)
        {
        }

        /// <summary>
        /// Sorts on a clicked column. Clicking the column that is already sorted ascending switches
        /// it to descending; every other case, including a new column or a descending or unsorted
        /// one, sorts ascending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopDispatcher(object param, ColumnClickEventArgs attr)
        {
            if (SortSetting.Column == attr.Column &&
                (SortSetting.SortOrder != SortOrder.None) && (SortSetting.SortOrder != SortOrder.Descending))
            {
                SortSetting.SortOrder = SortOrder.Descending;
            }
            else
            {
                SortSetting.SortOrder = SortOrder.Ascending;
            }

            FindDispatcher(attr.Column, SortSetting.SortOrder);

            // The old column's arrow is cleared before SortSetting.Column is overwritten, since
            // the old index is lost after that.
            if (SortSetting.Column is int previousColumn && previousColumn != attr.Column)
            {
                FindDispatcher(SortSetting.Column, SortOrder.None);
            }

            SortSetting.Column = attr.Column;
            // A new comparer is built from SortSetting on each click, and Sort applies it at once.
            queueContainer.ListViewItemSorter = new MerchantContainerConfig(SortSetting);
            queueContainer.Sort();
        }

        /// <summary>
        /// Sets the sort bits on the header item of column param; a null column does nothing. It
        /// reads the item's current flags, changes only the two sort bits and writes the struct
        /// back, so the other bits in registryAlgo stay as they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindDispatcher(int? param, SortOrder selection)
        {
            if (param == null)
            {
                return;
            }

            IntPtr reg;
            reg = MusicTagWinApp.Common.AttrResolver.EnableSystem(queueContainer.Handle, 4127, IntPtr.Zero, IntPtr.Zero);

            MusicTagWinApp.Common.AttrResolver.AuthenticationAlgo tag;
            tag = new MusicTagWinApp.Common.AttrResolver.AuthenticationAlgo();
            IntPtr cb;
            cb = new IntPtr(param.Value);
            // The value 4 in m_BroadcasterAlgo is set before the read, so the struct passed to
            // both calls carries it.
            tag.m_BroadcasterAlgo = 4;

            MusicTagWinApp.Common.AttrResolver.GetSystem(reg, 4619, cb, ref tag);

            // Ascending clears 0x200 and sets 0x400, descending does the reverse, and any other
            // order clears both, so at most one of the two bits ends up set.
            switch (selection)
            {
                case SortOrder.Ascending:
                    tag.registryAlgo &= ~0x200;
                    tag.registryAlgo |= 0x400;
                    break;
                case SortOrder.Descending:
                    tag.registryAlgo &= ~0x400;
                    tag.registryAlgo |= 0x200;
                    break;
                default:
                    tag.registryAlgo &= ~0x600;
                    break;
            }

            MusicTagWinApp.Common.AttrResolver.GetSystem(reg, 4620, cb, ref tag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchDispatcher(object init, System.EventArgs token)
        {
            Close();
        }
        /// <summary>
        /// Only a right click opens the context menu, at the click point on the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VisitDispatcher(object res, MouseEventArgs selection)
        {
            if (selection.Button == MouseButtons.Right)
            {
                _SetterContainer.Show(queueContainer, selection.Location);
            }
        }

        /// <summary>
        /// Column-click arguments carry no position, so the menu is placed at the current cursor
        /// position converted to list coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateDispatcher(object key, ColumnClickEventArgs reg)
        {
            m_ConfigContainer.Text = Resources.ReflectFactory();

            poolContainer.Show(queueContainer, queueContainer.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Builds and shows the cover menu on a right click. Every item is disabled first and
        /// enabled again only by the checks below, so states from an earlier opening do not carry
        /// over. m_InfoContainer alone depends on SetProducer's result for the selection being
        /// positive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopDispatcher(object key, MouseEventArgs b)
        {
            List<StubResolver.ResolverServiceMock> configs = null;

            if (b.Button != MouseButtons.Right)
            {
                return;
            }

            m_InfoContainer.Text = threadInterpreter.GetString("panel1.AddCover");
            _SerializerAdapter.Text = (string)StopProducer(threadInterpreter, m_WorkerInterpreter ?
                     "panel1.CancelChangeResolutionCover" : "panel1.ChangeResolutionCover");
            m_AuthenticationContainer.Text = threadInterpreter.GetString("panel1.RemoveCover");
            broadcasterContainer.Text = Resources.IncludeFactory();

            getterContainer.Text = threadInterpreter.GetString("panel1.CoverType");

            DisableProducer(printerContainer, ReflectProducer());

            advisorContainer.Text = threadInterpreter.GetString("panel1.AddCover.ChooseLocalFile");
            m_GlobalContainer.Text = threadInterpreter.GetString("panel1.AddCover.SearchFromNetwork");
            _ExceptionContainer.Text = Resources.InvokeBroadcaster();

            m_InfoContainer.Enabled = SetProducer(queueContainer.SelectedItems) > 0;
            _SerializerAdapter.Enabled = false;
            m_AuthenticationContainer.Enabled = false;
            broadcasterContainer.Enabled = false;

            printerContainer.Enabled = false;
            m_GlobalContainer.Enabled = false;
            _ExceptionContainer.Enabled = false;

            getterContainer.Enabled = false;

            PublishProducer(getterContainer.DropDownItems);

            // Cover entries exist only when one of the two lists is set. When InterruptProducer's
            // result for them is positive, removal, type and related items are enabled; otherwise
            // a set _TaskInterpreter still allows removal.
            if (_FacadeInterpreter != null || _TaskInterpreter != null)
            {
                configs = InsertDispatcher();

                if (InterruptProducer(configs) > 0)
                {
                    m_AuthenticationContainer.Enabled = true;
                    broadcasterContainer.Enabled = true;

                    printerContainer.Enabled = true;
                    getterContainer.Enabled = true;

                    // Adds one menu item per cover type from QueryParams. Each click object
                    // captures its own type, and the item matching the type of entry
                    // _FieldInterpreter is checked.
                    foreach (string coverType in StubResolver.QueryParams())
                    {
                        var descriptor = new InstanceContainerDescriptor() { composerIdentifier = this, m_ObserverIdentifier = coverType };
                        var status = new ModelListStatus() { m_WatcherIdentifier = descriptor };
                        var menuItem = new ToolStripMenuItem(status.m_WatcherIdentifier.m_ObserverIdentifier);
                        status.managerIdentifier = configs[_FieldInterpreter];

                        if (status.managerIdentifier.m_AnnotationParams == status.m_WatcherIdentifier.m_ObserverIdentifier)
                        {
                            SelectProducer(menuItem, true);
                        }

                        getterContainer.DropDownItems.Add(menuItem);
                        menuItem.Click += status.StartSpecification;
                    }
                }
                else if (_TaskInterpreter != null)
                {
                    m_AuthenticationContainer.Enabled = true;
                }

                if (queueContainer.SelectedItems.Count == 1)
                {
                    AwakeProducer(m_GlobalContainer, true);
                }

                // With several items selected and no entries, the resolution item is enabled only
                // when the picture resolution limit setting is above zero.
                if (SetProducer(queueContainer.SelectedItems) > 1)
                {
                    AwakeProducer(_ExceptionContainer, true);

                    if ((!configs.Any()) && (Settings.Default.PictureResolutionLimits > 0))
                    {
                        AwakeProducer(_SerializerAdapter, true);
                    }
                }
            }
            else if (queueContainer.SelectedItems.Count > 1)
            {
                // Without either entry list, only the multi-selection item can be enabled.
                _ExceptionContainer.Enabled = true;
            }

            _DatabaseContainer.Show(iteratorInterpreter, b.Location);
        }

        /// <summary>
        /// Adds the cover entry res to the current entry list. When InsertDispatcher returns null
        /// and several items are selected, a new list is created and stored in _TaskInterpreter;
        /// when it returns null and at most one item is selected, nothing is added. isivk or a
        /// checked m_ThreadContainer clears the list first, so res replaces the old entries instead
        /// of joining them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IncludeDispatcher(StubResolver.ResolverServiceMock res, bool isivk = false)
        {
            try
            {
                List<StubResolver.ResolverServiceMock> grp = InsertDispatcher();

                if (grp == null)
                {
                    if (queueContainer.SelectedItems.Count > 1)
                    {
                        _TaskInterpreter = new List<StubResolver.ResolverServiceMock>();
                        grp = _TaskInterpreter;
                    }
                }

                if (grp != null)
                {
                    if (isivk || m_ThreadContainer.Checked)
                    {
                        grp.Clear();
                    }

                    grp.Add(res);
                    // Example: two existing entries that are not cleared give a count of 3 and an
                    // index of 2; after a clear the index is 0. StopDispatcher uses this index to
                    // check the matching type.
                    _FieldInterpreter = grp.Count - 1;
                    RemoveDispatcher();
                }
            }
            catch (Exception err)
            {
                // Failures are reported through RuleResolver.MapAlgo with the exception message
                // instead of being thrown.
                RuleResolver.MapAlgo(string.Format("{0}, {1}: {2}", Resources.CloneGlobal(), Resources.SelectGlobal(), err.Message));
            }
        }
    }
}
