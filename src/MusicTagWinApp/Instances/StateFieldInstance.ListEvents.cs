/*
 * Handles the form's file list view (_ConsumerSystem): bulk selection commands, removing rows,
 * dropping files onto the list, sorting by column header clicks, and building the right-click
 * cover menu. ChangeSelection drives select-all, unselect-all and invert. It detaches the
 * selection and field-box TextChanged handlers while it walks every item, then reattaches them and
 * raises the selection handler once itself. Two (long, long) running totals live in the Tag
 * properties of _FacadeSystem and adapterSystem, and CustomizeInterceptor subtracts from them as
 * rows go. Sort state is kept in SortSetting, and CalcInterceptor mirrors it onto the header's
 * sort-arrow bits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MusicTag;
using MusicTag.States;
using System.Web;
using MusicTag.Readers;
using MusicTagWinApp.Exporters;
using System.Text;
using MusicTagWinApp.Containers;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// Sets the selection of every list item by mode: 0 selects, 1 deselects, 2 toggles, and
        /// any other value leaves selection alone. For each selected item it passes that item's
        /// QuerySpecification to SetMapper with the value counts. polinstall decides which argument
        /// ScheduleTotalsUpdate receives.
        /// </summary>
        private void ChangeSelection(int value, bool polinstall)
        {
            bool r = DisablePage();
            if(ForgotPage())
            {
                // Hands the field combo boxes to SetMapper with a delegate that calls Refresh on
                // each one.
                MusicTag.Readers.InstanceObject.SetMapper(GetFieldComboBoxes().Values, (t) => { t.Refresh(); });
                _ConsumerSystem.Focus();
            }

            // Setting Selected on an item raises ItemSelectionChanged, so the handler is detached
            // here; otherwise it would run once per item. It is invoked a single time at the end
            // instead.
            _ConsumerSystem.ItemSelectionChanged -= new ListViewItemSelectionChangedEventHandler(ListItemSelectionChanged);

            // Detaches the combo-box TextChanged handlers so the SetMapper pass below does not
            // fire them. The same condition is used when they are reattached.
            foreach (var item in FieldLabelsAndHandlers)
            {
                if (!DisablePage())
                {
                    GetFieldComboBoxes()[item.Key].TextChanged -= item.Value.Item2;
                }
            }
            MusicTag.Readers.InstanceObject.SetMapper(GetFieldComboBoxes(), InsertStub);
            foreach (ListViewItem item in _ConsumerSystem.Items)
            {
                // Pairs this form with the current item so QuerySpecification can be passed as the
                // per-item delegate.
                TagSystemRole frame = new()
                {
                    _WorkerRules = this,
                    _TemplateRules = item,
                };
                switch (value)
                {
                    case 0:
                        frame._TemplateRules.Selected = true;
                        break;
                    case 1:
                        frame._TemplateRules.Selected = false;
                        break;
                    case 2:
                        frame._TemplateRules.Selected = !frame._TemplateRules.Selected;
                        // In toggle mode this branch feeds the item to SetMapper whatever its new
                        // state is, and continue skips the selected-only check below.
                        if (!ForgotPage())
                        {
                            MusicTag.Readers.InstanceObject.SetMapper(GetFieldValueCounts(), frame.QuerySpecification);
                            continue;
                        }
                        break;
                    default:
                        break;
                }
                // Only items that end up selected reach the SetMapper call.
                if(!frame._TemplateRules.Selected)
                {
                    continue;
                }
                MusicTag.Readers.InstanceObject.SetMapper(GetFieldValueCounts(), frame.QuerySpecification);
            }
            _ConsumerSystem.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(ListItemSelectionChanged);
            foreach (var item in FieldLabelsAndHandlers)
            {
                if (!DisablePage())
                {
                    GetFieldComboBoxes()[item.Key].TextChanged += item.Value.Item2;
                }
            }
            // With exactly one item selected, the detached selection handler is called directly,
            // because the loop's changes raised no events. Any other count reschedules the totals
            // with the inverted flag and calls RegisterInterceptor.
            if (_ConsumerSystem.SelectedItems.Count == 1)
            {
                if(polinstall)
                {
                    ScheduleTotalsUpdate(true);
                }
                ListItemSelectionChanged(null, null);
            }
            else
            {
                ScheduleTotalsUpdate(!polinstall);
                RegisterInterceptor();
            }
            EnableSelectionCommands();
            MusicTag.Readers.InstanceObject.SetMapper(GetFieldComboBoxes().Values, (t) => { t.Refresh(); });
        }

        /// <summary>
        /// Returns the text shown for column key vis of an item. vis must be the key of an existing
        /// column, or Columns[vis] yields null before Index is read.
        /// </summary>
        private string ResetInterceptor(ListViewItem last, string vis)
        {
            int index = _ConsumerSystem.Columns[vis].Index;
            bool whileRules = DisablePage();
            string subItemText;
            if(ForgotPage())
            {
                ListViewItem.ListViewSubItem subItem = last.SubItems[index];
                // Surrounding double quotes are stripped, so "\"abc\"" becomes "abc".
                subItemText = last.SubItems[index].Text.Trim('"');

                // For the comment column an int Tag is compared with the trimmed length. For
                // example, trimmed text of length 3 with a Tag of 5 returns the fixed marker
                // string in place of the text.
                if (vis == "comment" && subItem.Tag is int subItemTextOriLength)
                {
                    if(subItemTextOriLength != subItemText.Length)
                    {
                        subItemText = "Y\tT";
                    }
                }
            }
            else
            {
                subItemText = "Y\tT";
            }

            // The blank check runs before the lyrics check, so empty lyrics give "" and any
            // non-blank lyrics give "Y".
            if(String.IsNullOrWhiteSpace(subItemText))
            {
                return "";
            }
            if (vis == "lyrics")
            {
                return "Y";

            }
            return subItemText;
        }

        private void SelectAllClick(object spec, EventArgs attr)
        {
            if(ForgotPage())
            {
                _ConsumerSystem.BeginUpdate();
            }
            
            // With several items, ChangeSelection batches the work. A single item is selected
            // directly, which raises ItemSelectionChanged through the attached handler. An empty
            // list changes nothing.
            if(_ConsumerSystem.Items.Count > 1)
            {
                ChangeSelection(0, false);
            }
            else if (_ConsumerSystem.Items.Count == 1)
            {
                _ConsumerSystem.Items[0].Selected = true;
            }
            _ConsumerSystem.EndUpdate();
        }

        private void UnselectAllClick(object ident, EventArgs attr)
        {
            // BeginUpdate/EndUpdate suppress repainting while every item's selection changes.
            _ConsumerSystem.BeginUpdate();
            if (ForgotPage())
            {
                ChangeSelection(1, false);
            }
            _ConsumerSystem.EndUpdate();
        }

        private void InvertSelectionClick(object config, EventArgs visitor)
        {
            _ConsumerSystem.BeginUpdate();
            if (ForgotPage())
            {
                // Counts unselected items (or every item when DisablePage is true) and stops at
                // the second. Despite its name, selectedNum holds that count.
                int selectedNum = 0;
                ListViewItem lastItem = null;
                foreach (ListViewItem item in _ConsumerSystem.Items)
                {
                    if (!DisablePage() && item.Selected)
                    {
                        continue;
                    }
                    lastItem = item;
                    if (++selectedNum > 1)
                    {
                        break;
                    }
                }
                // Exactly one unselected item: deselect all, then hand that one item to RunPage.
                // For example, 5 items with 4 selected take this path; 0 or 2 or more unselected
                // items fall back to a plain toggle.
                if (selectedNum == 1)
                {
                    ChangeSelection(1, false);
                    RunPage(lastItem, true);
                }
                else
                {
                    ChangeSelection(2, false);
                }
            }
            else if (!ForgotPage())
            {
                return;
            }
            _ConsumerSystem.EndUpdate();
        }

        /// <summary>
        /// Removes the selected rows from the view and subtracts each row's two sizes from both
        /// running totals.
        /// </summary>
        private void CustomizeInterceptor(object var1, EventArgs second)
        {
            (long, long) subOffsets;
            {
                // A Tag that does not hold a (long, long) pair starts the facade totals at (0, 0).
                if (_FacadeSystem.Tag is ValueTuple<long, long> facadeOffsets)
                {
                    subOffsets = facadeOffsets;
                }
                else
                {
                    subOffsets = (0, 0);
                }
            }
            (long revisedStructure, long revisedDescriptor) change = (0, 0);
            if (adapterSystem.Tag is ValueTuple<long, long> adapterOffsets)
            {
                // When adapterSystem already holds a pair and ForgotPage is false, its total is
                // reset to (0, 0) and nothing is removed.
                if (!ForgotPage())
                {
                    adapterSystem.Tag = change;
                    CancelDescriptor();
                    _ConsumerSystem.EndUpdate();
                    return;
                }
                change = adapterOffsets;
            }
            _ConsumerSystem.BeginUpdate();
            bool isAnyFileMode = GetListViewFileSetting().IsAnyFileMode();

            foreach (ListViewItem item in _ConsumerSystem.SelectedItems)
            {
                // IncludeDescriptor yields the row's two values, which are subtracted from both
                // pairs. For example, facade (1000, 200) minus a row's (300, 50) gives (700, 150).
                IncludeDescriptor(item, out long renderedStructure, out long renderedDescriptor);
                subOffsets.Item1 -= renderedStructure;
                subOffsets.Item2 -= renderedDescriptor;
                change.revisedStructure -= renderedStructure;
                change.revisedDescriptor -= renderedDescriptor;

                if (!DisablePage() && ForgotPage())
                {
                    item.Remove();
                    // Outside any-file mode a removed row skips ComputePage. Otherwise ComputePage
                    // receives the row's Tag, which is null if the Tag is not a string.
                    if(!isAnyFileMode)
                    {
                        continue;
                    }
                }

                ComputePage(GetListViewFileSetting(), item.Tag as string);
            }
            // Drops AllRows entries whose first element still reports Selected.
            AllRows.RemoveAll(l => l.Item1.Selected);
            // The totals are stored back as ValueTuple<long, long>. A different type would fail
            // the pattern tests above and reset the totals to (0, 0) on the next call.
            _FacadeSystem.Tag = subOffsets;
            adapterSystem.Tag = change;
            CancelDescriptor();
            _ConsumerSystem.EndUpdate();
        }

        private void RemoveInterceptor(object res, EventArgs reg)
        {
            // When ForgotPage is true the user must confirm a message built from the selected
            // count plus CancelInterceptor's text; a false answer aborts. The selected files are
            // then reverted through a progress container, and CheckSystem runs after
            // RevertInterceptor.
            if (ForgotPage())
            {
                if (!DatabaseMapper.VisitContainer(string.Format(MusicTagWinApp.Properties.Resources.SetupMap(),
                        _ConsumerSystem.SelectedItems.Count) + "\n" + CancelInterceptor()))
                {
                    return;
                }
            }
            MerchantGlobal[] warmStructure = GetSelectedFiles();
            MerchantSystemContainer container = new(GetTaskbarProgress());
            RevertInterceptor(warmStructure, container);
            container.CheckSystem();
        }

        private void ViewInterceptor(object info, DragEventArgs attr)
        {
            try
            {
                // ResolveDescriptor runs while the old mode is still set, before the mode is
                // switched to any-file below.
                if (!GetListViewFileSetting().IsAnyFileMode())
                {
                    ResolveDescriptor();
                }
                // The FileDrop format carries the dropped paths as a string[]; the as cast yields
                // null for any other payload.
                string[] scalingUncertainties = ((IDataObject)WritePage(attr)).GetData(DataFormats.FileDrop, true) as string[];
                MerchantSystemContainer source = new(GetTaskbarProgress());
                GetListViewFileSetting().DisableForDir();
                GetListViewFileSetting().EnableForAnyFile();
                WriteStub();
                AggregationPublicEvent(source, scalingUncertainties);
                source.CheckSystem();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("dropdrop error:" + ex.Message);
            }
        }

        private void AwakeInterceptor(object res, DragEventArgs connection)
        {
            // Copy is offered only for file drops. Leaving the effect at None keeps WinForms from
            // raising DragDrop for anything else.
            connection.Effect = connection.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void VerifyInterceptor(object instance, EventArgs pol)
        {

        }

        private void ListInterceptor(object setup, ColumnClickEventArgs connection)
        {
            if(ForgotPage())
            {
                // A new column starts ascending. Repeated clicks on the same column alternate:
                // None or Descending becomes Ascending, and Ascending becomes Descending.
                if (connection.Column != SortSetting.Column)
                {
                    SortSetting.SortOrder = SortOrder.Ascending;
                }
                else if (SortSetting.SortOrder is SortOrder.None or SortOrder.Descending)
                {
                    SortSetting.SortOrder = SortOrder.Ascending;
                }
                else
                {
                    SortSetting.SortOrder = SortOrder.Descending;
                }
                CalcInterceptor(SetPage(connection), SortSetting.SortOrder);
                // Clears the arrow on the previously sorted column so only one header shows a sort
                // mark.
                if (SortSetting.Column != null &&
                    SortSetting.Column != connection.Column)
                {
                    CalcInterceptor(SortSetting.Column, SortOrder.None);
                }
            }
            // The column is recorded and the list re-sorted even when ForgotPage is false, using a
            // comparer built from SortSetting.
            SortSetting.Column = SetPage(connection);
            _ConsumerSystem.ListViewItemSorter = new CustomerMapperStructBuilder(SortSetting);
            _ConsumerSystem.Sort();
        }

        /// <summary>
        /// Sets the sort-arrow bits of header column config; a null column does nothing. It fetches
        /// a handle with message 0x1000+31 on the list view, reads the column's item struct (mask
        /// bit 4) with 0x1200+11, edits containerContainer, and writes it back with 0x1200+12. The
        /// read-modify-write keeps the column's other format bits.
        /// </summary>
        void CalcInterceptor(int? config, SortOrder counter)
        {
            if (config is not null)
            {
                var predicate = InstanceSystemContainer.WriteListener(_ConsumerSystem.Handle, 0x1000 + 31, (nint)0, (nint)0);
                var lvcol = new InstanceSystemContainer.DescriptorContainer
                {
                    _InterceptorContainer = 0x1 << 2
                };
                nint paramPtr = config.Value;
                InstanceSystemContainer.InitListener(predicate, 0x1200 + 11, paramPtr, ref lvcol);
                switch (counter)
                {
                    case SortOrder.Ascending:
                        lvcol.containerContainer &= ~0x0200;
                        lvcol.containerContainer |= 0x0400;
                        break;
                    case SortOrder.Descending:
                        lvcol.containerContainer &= ~0x0400;
                        lvcol.containerContainer |= 0x0200;
                        break;
                    default:
                        // 0x0600 is 0x0400 | 0x0200, so SortOrder.None clears both arrow bits.
                        lvcol.containerContainer &= ~0x0600;
                        break;
                }
                InstanceSystemContainer.InitListener(predicate, 0x1200 + 12, paramPtr, ref lvcol);
            }
        }
        private void ExitClick(object i, EventArgs cont)
        {
            Close();
        }

        private void InterruptInterceptor(object task, MouseEventArgs ivk)
        {
            // Only right clicks open writerSystem's menu, placed at the click point.
            if (ivk.Button == MouseButtons.Right)
            {
                writerSystem.Show(_ConsumerSystem, ivk.Location);
            }
        }

        private void ConnectInterceptor(object value, ColumnClickEventArgs token)
        {
            // The label text is set before the menu is shown. The cursor position is converted to
            // list-view client coordinates because Show takes a point relative to _ConsumerSystem.
            invocationSystem.Text = MusicTagWinApp.Properties.Resources.ComputeRequest();
            issuerSystem.Show(_ConsumerSystem, _ConsumerSystem.PointToClient(Cursor.Position));
        }

        private void OrderInterceptor(object reference, MouseEventArgs ivk)
        {
            if (ivk.Button != MouseButtons.Right)
            {
                return;
            }

            // Rebuilds the cover menu on each right click. It sets every caption, disables every
            // entry, then enables entries by the current picture state and selection count before
            // showing the menu.
            DestroyPage(m_RegistrySystem, _RoleField.GetString("panel1.AddCover"));
            // The caption depends on _WrapperField, switching between the change-resolution and
            // cancel texts.
            _TaskTag.Text = _RoleField.GetString(_WrapperField ? "panel1.CancelChangeResolutionCover" : "panel1.ChangeResolutionCover");
            m_ContainerSystem.Text = _RoleField.GetString("panel1.RemoveCover");
            _ListenerSystem.Text = MusicTagWinApp.Properties.Resources.OrderRequest();
            _StateSystem.Text = _RoleField.GetString("panel1.CoverType");
            _ProccesorSystem.Text = MusicTagWinApp.Properties.Resources.SearchProducerByWebsite();
            DestroyPage(m_AccountSystem, _RoleField.GetString("panel1.AddCover.ChooseLocalFile"));

            _InfoSystem.Text = _RoleField.GetString("panel1.AddCover.SearchFromNetwork");
            DestroyPage(m_ParamSystem, MusicTagWinApp.Properties.Resources.SortProducer());
            m_RegistrySystem.Enabled = _ConsumerSystem.SelectedItems.Count > 0;

            _TaskTag.Enabled = false;
            SetItemEnabled(m_ContainerSystem, false);
            _ListenerSystem.Enabled = false;
            _ProccesorSystem.Enabled = false;
            _InfoSystem.Enabled = false;
            SetItemEnabled(m_ParamSystem, false);
            _StateSystem.Enabled = false;
            // The picture-type submenu is passed to ViewPage before new type entries are added.
            ViewPage(_StateSystem.DropDownItems);

            if (m_MessageField != null || m_UtilsField != null)
            {
                // When pictures exist, removal, the two picture entries and the type submenu are
                // enabled, with one entry per known picture type.
                List<MusicTag.States.ConfigDescriptorState.TestsRegistry> matches = GetPictures();
                if (matches != null && matches.Count > 0)
                {
                    m_ContainerSystem.Enabled = true;
                    SetItemEnabled(_ListenerSystem, true);
                    SetItemEnabled(_ProccesorSystem, true);
                    _StateSystem.Enabled = true;
                    foreach (var match in MusicTag.States.ConfigDescriptorState.PictureTypeTexts())
                    {
                        MockRules source = new()
                        {
                            _TokenizerRules = this,
                            m_InterpreterRules = match,
                        };
                        ManagerSystemContainer detail = new()
                        {
                            singletonRules = source,
                        };
                        ToolStripMenuItem item = new(detail.singletonRules.m_InterpreterRules);
                        // matches[m_PictureIndex] requires m_PictureIndex to be within matches.
                        // The entry whose text equals that picture's TypeName is passed to
                        // PostPage.
                        detail.authenticationRules = matches[m_PictureIndex];
                        if (detail.authenticationRules.TypeName == detail.singletonRules.m_InterpreterRules)
                        {
                            PostPage(item, true);
                        }
                        _StateSystem.DropDownItems.Add(item);
                        // Each entry's click goes to its own ManagerSystemContainer, which carries
                        // the form, the type text and the current picture.
                        item.Click += new EventHandler(detail.DefineSpecification);
                    }
                }
                else if (m_UtilsField != null)
                {
                    m_ContainerSystem.Enabled = true;
                }

                if (_ConsumerSystem.SelectedItems.Count == 1)
                {
                    _InfoSystem.Enabled = true;
                }
                // Multiple selection enables m_ParamSystem. _TaskTag is enabled as well when there
                // are no pictures and PictureResolutionLimits is positive.
                if (_ConsumerSystem.SelectedItems.Count > 1)
                {
                    m_ParamSystem.Enabled = true;
                    if (!matches.Any() && MusicTagWinApp.Properties.Settings.Default.PictureResolutionLimits > 0)
                    {
                        _TaskTag.Enabled = true;
                    }
                }
            }
            else if (_ConsumerSystem.SelectedItems.Count > 1)
            {
                m_ParamSystem.Enabled = true;
            }
            // The menu is shown at the click point, relative to m_ReaderField.
            m_RulesSystem.Show(m_ReaderField, ivk.Location);
        }
    }
}
