/*
 * Event handlers and helpers for the MapModelConnector form, which edits tag fields (title,
 * artist, album, year, track, disc, comment, lyrics, picture) for files listed in the list view
 * m_IteratorMapping. The handlers cover bulk selection, removing files, loading files by
 * drag-and-drop or dialog, column sorting with header arrows, a column chooser, and cover-picture
 * menus. Select-all, clear and invert go through CallModel, which unhooks the ItemSelectionChanged
 * handler while it rewrites the selection and then runs the follow-up calls once. Picture actions
 * share the list returned by RestartModel and the index visitorSchema: RunModel adds to that list,
 * InsertModel removes from it, and both finish with DeleteModel. Sort state lives in SortSetting,
 * which ValidateModel updates before FillModel redraws the header arrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MusicTagWinApp.Messages;
using MusicTagWinApp.Common;
using MusicTagWinApp.Serialization;
using MusicTagWinApp.Web;
using Newtonsoft.Json;
using MusicTagWinApp;
using System.Runtime.CompilerServices;
using MusicTag.Annotations;

namespace MusicTag.Connections
{
    internal partial class MapModelConnector : Form
    {
        /// <summary>
        /// Sets the selection of every list item in one pass. sum_asset 0 selects all, 1 clears all
        /// and 2 inverts; any other value leaves each item's Selected flag as it is. isord decides
        /// which PushModel argument is used afterwards. Per-item selection events are suppressed
        /// during the loop and replaced by a single round of follow-up calls at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallModel(int sum_asset, bool isord)
        {
            // Passes every combo box from ReflectDic, with the ai.gv action, to OrderParameter
            // before the selection is touched. The delegate is built on first use and cached in
            // ai.gv. A matching pass with ai.gw ends the method.
            ProducerMessage.OrderParameter(ReflectDic().Values, ai.gv ?? (ai.gv = new Action<ComboBox>(ai.gj.hv)));
            m_IteratorMapping.Focus();
            // Unhooking ExcludeModel keeps it from running once for every item whose Selected flag
            // changes in the loop below. The handler is hooked back on after the loop.
            m_IteratorMapping.ItemSelectionChanged -= new ListViewItemSelectionChangedEventHandler(ExcludeModel);
            ProducerMessage.OrderParameter(MapDic, new Action<KeyValuePair<string, (Label, EventHandler)>>(FindDic));
            ProducerMessage.OrderParameter(ReflectDic(), new Action<KeyValuePair<string, ComboBox>>(SetupDic));
            foreach (ListViewItem listItem in m_IteratorMapping.Items)
            {
                // Each item gets its own record holding this form and the item, so that NewProxy
                // can act on that particular item.
                var info = new CallbackMappingRecord
                {
                    _PrototypeValue = this,
                    m_ExceptionValue = listItem
                };
                switch (sum_asset)
                {
                    case 1:
                        info.m_ExceptionValue.Selected = false;
                        break;
                    case 2:
                        info.m_ExceptionValue.Selected = !info.m_ExceptionValue.Selected;
                        break;
                    case 0:
                        info.m_ExceptionValue.Selected = true;
                        break;
                }
                if (info.m_ExceptionValue.Selected)
                {
                    // Only items that end up selected are passed, with the UpdateDic entries, to
                    // OrderParameter through the item's NewProxy.
                    ProducerMessage.OrderParameter(UpdateDic(), new Action<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(info.NewProxy));
                }
            }
            m_IteratorMapping.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(ExcludeModel);
            ProducerMessage.OrderParameter(MapDic, new Action<KeyValuePair<string, (Label, EventHandler)>>(ValidateDic));
            // With exactly one item selected, ExcludeModel is called directly with null arguments,
            // standing in for the selection event that was suppressed. It is preceded by
            // PushModel(true) only when isord is set. With zero or several items selected,
            // PushModel(!isord) and CalcModel run instead.
            if (m_IteratorMapping.SelectedItems.Count == 1)
            {
                if (isord)
                {
                    PushModel(true);
                }

                ExcludeModel(null, null);
            }
            else
            {
                PushModel(!isord);
                CalcModel();
            }

            ConcatModel();
            ProducerMessage.OrderParameter(ReflectDic().Values, ai.gw ?? (ai.gw = new Action<ComboBox>(ai.gj.hw)));
        }

        /// <summary>
        /// Returns the text of the cell in the column whose key is token. token must be an existing
        /// column key in m_IteratorMapping. An empty or whitespace-only cell gives "". A non-empty
        /// "lyrics" cell is reduced to "Y", so the lyrics text itself is never returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string VisitModel(ListViewItem res, string token)
        {
            var column = m_IteratorMapping.Columns[token];
            int pos = column.Index;
            string m_MergeValue = res.SubItems[pos].Text;
            if (string.IsNullOrWhiteSpace(m_MergeValue))
            {
                return "";
            }
            if (token == "lyrics")
            {
                return "Y";
            }
            return m_MergeValue;
        }

        /// <summary>
        /// Select-all handler, run between BeginUpdate and EndUpdate so the list redraws only once.
        /// With two or more items it uses CallModel(0, false). With exactly one item it sets
        /// Selected directly, which fires the ordinary ItemSelectionChanged path. An empty list is
        /// left unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginModel(object item, EventArgs vis)
        {
            m_IteratorMapping.BeginUpdate();
            if (m_IteratorMapping.Items.Count > 1)
            {
                CallModel(0, false);
            }
            else if (m_IteratorMapping.Items.Count == 1)
            {
                m_IteratorMapping.Items[0].Selected = true;
            }
            m_IteratorMapping.EndUpdate();
        }

        /// <summary>
        /// Clears the whole selection through CallModel mode 1, with redrawing suspended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetModel(object first, EventArgs visitor)
        {
            m_IteratorMapping.BeginUpdate();
            CallModel(1, false);
            m_IteratorMapping.EndUpdate();
        }

        /// <summary>
        /// Invert-selection handler. It counts unselected items, stopping once a second one is
        /// found, because the only question is whether exactly one item is unselected. For example,
        /// with five items of which four are selected, the count ends at 1 and that one item
        /// becomes the only selection. With two or more unselected items, or none, mode 2 flips
        /// every item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopModel(object setup, EventArgs second)
        {
            m_IteratorMapping.BeginUpdate();

            int notSelectedItemCount = 0;
            ListViewItem notSelectedItem = null;
            foreach (ListViewItem item in m_IteratorMapping.Items)
            {
                if (!item.Selected)
                {
                    notSelectedItem = item;
                    if (++notSelectedItemCount > 1)
                    {
                        break;
                    }
                }
            }
            // When only one item is unselected, inverting the selection means selecting just that
            // item: the selection is cleared and that item is set directly, which fires the
            // ordinary selection event.
            if (notSelectedItemCount == 1)
            {
                CallModel(1, false);
                notSelectedItem.Selected = true;
            }
            else
            {
                CallModel(2, false);
            }
            m_IteratorMapping.EndUpdate();
        }

        /// <summary>
        /// Removes the selected items from the list and subtracts each one's size and file count
        /// from both running totals. One total is stored in infoMapping.Tag and covers all files;
        /// the other is stored in _AdvisorMapping.Tag and covers selected files. A Tag that does
        /// not hold a (long, long) tuple is read as (0, 0).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeModel(object config, EventArgs ord)
        {
            // 去除删除项的文件大小，文件数
            var (totalFileSize, totalFileCount) = (infoMapping.Tag as (long totalFileSize, long totalFileCount)?) ?? (0, 0);
            // Both totals are reduced by the same amounts, because every removed item is a
            // selected one. For example, totals of (1000, 10) and (400, 4), minus one item of size
            // 300 and count 1, become (700, 9) and (100, 3).
            var (totalSelectedFileSize, totalSelectedFileCount) = (_AdvisorMapping.Tag as (long totalFileSize, long totalFileCount)?) ?? (0, 0);

            m_IteratorMapping.BeginUpdate();

            var isAnyFileMode = QueryListener().IsAnyFileMode();
            foreach (ListViewItem item in m_IteratorMapping.SelectedItems)
            {
                WriteModel(item, out var fileSize, out var fileCount);
                totalFileSize -= fileSize;
                totalFileCount -= fileCount;
                totalSelectedFileSize -= fileSize;
                totalSelectedFileCount -= fileCount;
                item.Remove();
                if (isAnyFileMode)
                {
                    // In any-file mode, the listener also drops the file's path, which is read
                    // from the item's Tag after the item has left the list.
                    QueryListener().RemoveForAnyFile(item.Tag as string);
                }
            }

            // Removes every RemoveDic entry whose first element is still marked as selected.
            RemoveDic.RemoveAll(l => l.Item1.Selected);

            infoMapping.Tag = (totalFileSize, totalFileCount);
            _AdvisorMapping.Tag = (totalSelectedFileSize, totalSelectedFileCount);

            // PopModel runs only after both updated totals have been written back to the Tags.
            PopModel();

            m_IteratorMapping.EndUpdate();
        }

        /// <summary>
        /// Runs only when IdentifierMock.PushInterceptor returns true. It is given a message built
        /// from a resource string plus AddDic, formatted with the number of selected items. Before
        /// the dialog is shown, the current selection is captured and handed, with the new
        /// DicModelProducer, to DefineDic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloneModel(object value, EventArgs b)
        {
            if (IdentifierMock.PushInterceptor(
                    string.Format(MusicTagWinApp.Properties.Resources.FindContainer() + "\n" + AddDic(), m_IteratorMapping.SelectedItems.Count)))
            {
                var currentSelectedItems = RemoveMock();
                var dlg = new Producers.DicModelProducer(PopListener());
                DefineDic(currentSelectedItems, dlg);
                dlg.ViewSchema();
            }
        }

        /// <summary>
        /// Drop handler. When the list is not already in any-file mode, ComputeModel runs first.
        /// The mode check happens before the listener is switched, so it reflects the earlier mode.
        /// The dropped paths are then loaded through QueryModel into a new DicModelProducer. Any
        /// exception is only written to the console.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareModel(object key, DragEventArgs vis)
        {
            try
            {
                // 如果不是任意文件模式，就先清空列表，只保留通过拖放添加的文件
                if (!QueryListener().IsAnyFileMode())
                {
                    ComputeModel();
                }
                // The as-cast gives null when the drop data is not a string array.
                var files = vis.Data.GetData(DataFormats.FileDrop, true) as string[];
                var dlg = new Producers.DicModelProducer(PopListener());
                QueryListener().DisableForDir();
                QueryListener().EnableForAnyFile();
                NewDic();
                QueryModel(files, dlg);
                dlg.ViewSchema();
            }
            catch (Exception ex)
            {
                Console.WriteLine("dropdrop error:" + ex.Message);
            }
        }

        /// <summary>
        /// Drag-over feedback: the Copy effect is offered only when the data carries dropped files.
        /// Any other data gets None, so no drop is accepted for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindModel(object info, DragEventArgs token)
        {
            token.Effect = token.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupModel(object key, EventArgs connection)
        {

        }

        /// <summary>
        /// Column-click sort. Clicking the column that is already sorted ascending switches it to
        /// descending. Clicking any other column, or a column that is unsorted or descending, sorts
        /// ascending. For example, three clicks on one column give ascending, descending,
        /// ascending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateModel(object value, ColumnClickEventArgs reg)
        {
            if (reg.Column != SortSetting.Column || SortSetting.SortOrder == SortOrder.None || SortSetting.SortOrder == SortOrder.Descending)
            {
                SortSetting.SortOrder = SortOrder.Ascending;
            }
            else
            {
                SortSetting.SortOrder = SortOrder.Descending;
            }
            FillModel(reg.Column, SortSetting.SortOrder);
            // When the sort moves to a different column, the arrow on the previous column is
            // cleared. SortSetting.Column still holds the old column at this point.
            if (SortSetting.Column != null && SortSetting.Column != reg.Column)
            {
                FillModel(SortSetting.Column, SortOrder.None);
            }
            SortSetting.Column = reg.Column;
            // A new comparer is built from the updated SortSetting before Sort, so the sort uses
            // the new column and direction.
            m_IteratorMapping.ListViewItemSorter = new SystemObserverSerializer(SortSetting);
            m_IteratorMapping.Sort();
        }

        /// <summary>
        /// Draws the sort arrow on header column config. Through DatabaseMock it fetches the header
        /// handle, reads the column's format flags, changes only the two sort bits, and writes the
        /// flags back. Because only those bits change, the rest of the format is kept. A null
        /// column does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillModel(int? config, SortOrder selection)
        {
            const int LVM_GETHEADER = 0x101F;
            const int HDM_GETITEM = 0x120B;
            const int HDM_SETITEM = 0x120C;
            const int HDI_FORMAT = 0x0004;
            const int HDF_SORTDOWN = 0x0200;
            const int HDF_SORTUP = 0x0400;

            if (config.HasValue == false)
            {
                return;
            }
            var hdItem = DatabaseMock.PopRecord(m_IteratorMapping.Handle, LVM_GETHEADER, IntPtr.Zero,
                IntPtr.Zero);

            var hdrItem = new DatabaseMock.ModelInterceptor();
            var iptr = new IntPtr(config.Value);
            // Only the format member is requested, so the GETITEM call fills just the flags that
            // are edited below.
            hdrItem.m_DicInterceptor = HDI_FORMAT;
            DatabaseMock.ChangeRecord(hdItem, HDM_GETITEM, iptr, ref hdrItem);
            switch (selection)
            {
                case SortOrder.Ascending:
                    hdrItem.recordInterceptor &= ~HDF_SORTDOWN;
                    hdrItem.recordInterceptor |= HDF_SORTUP;
                    break;
                case SortOrder.Descending:
                    hdrItem.recordInterceptor &= ~HDF_SORTUP;
                    hdrItem.recordInterceptor |= HDF_SORTDOWN;
                    break;
                // SortOrder.None, or any other value, removes both arrow bits.
                default:
                    hdrItem.recordInterceptor &= ~(HDF_SORTDOWN |
                        HDF_SORTUP);
                    break;
            }
            DatabaseMock.ChangeRecord(hdItem, HDM_SETITEM, iptr, ref hdrItem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InterruptModel(object init, EventArgs cont)
        {
            Close();
        }

        /// <summary>
        /// Right-clicking the list opens _ProxyMapping at the mouse point, which is already in list
        /// coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelModel(object key, MouseEventArgs cont)
        {
            if (cont.Button == MouseButtons.Right)
            {
                _ProxyMapping.Show(m_IteratorMapping, cont.Location);
            }
        }

        /// <summary>
        /// Refreshes the _ComposerMapping caption, then shows threadMapping at the cursor. The
        /// cursor position is converted from screen to list coordinates first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectModel(object ident, ColumnClickEventArgs caller)
        {
            _ComposerMapping.Text = MusicTagWinApp.Properties.Resources.AwakeDefinition();
            threadMapping.Show(m_IteratorMapping, m_IteratorMapping.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// On right-click, builds the cover-picture menu. It resets every caption from resources,
        /// disables most entries, and re-enables them according to the picture list and the
        /// selection count. Type entries are rebuilt from scratch each time, so entries from an
        /// earlier opening do not pile up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterModel(object ident, MouseEventArgs selection)
        {
            if (selection.Button == MouseButtons.Right)
            {
                specificationSchema.Text = _ModelSchema.GetString("panel1.AddCover");
                m_ProductSchema.Text = _ModelSchema.GetString("panel1.RemoveCover");
                m_FactorySchema.Text = MusicTagWinApp.Properties.Resources.RunDefinition();
                authenticationSchema.Text = _ModelSchema.GetString("panel1.CoverType");
                serializerMapping.Text = MusicTagWinApp.Properties.Resources.MoveBridge();
                fieldSchema.Text = _ModelSchema.GetString("panel1.AddCover.ChooseLocalFile");
                m_ServiceSchema.Text = _ModelSchema.GetString("panel1.AddCover.SearchFromNetwork");
                itemMapping.Text = MusicTagWinApp.Properties.Resources.CalcDefinition();

                // Adding a picture needs at least one selected item. Every other entry starts
                // disabled and is enabled below only when its condition holds.
                specificationSchema.Enabled = m_IteratorMapping.SelectedItems.Count > 0;
                m_ProductSchema.Enabled = false;
                m_FactorySchema.Enabled = false;
                serializerMapping.Enabled = false;
                m_ServiceSchema.Enabled = false;
                itemMapping.Enabled = false;

                authenticationSchema.Enabled = false;
                authenticationSchema.DropDownItems.Clear();

                // Picture entries depend on a picture source existing, either connectionSchema or
                // a _BridgeSchema list made for a multi-selection.
                if (connectionSchema != null || _BridgeSchema != null)
                {
                    var RegistrySchemaBridgeList = RestartModel();
                    if (RegistrySchemaBridgeList.Count > 0)
                    {
                        m_ProductSchema.Enabled = true;
                        m_FactorySchema.Enabled = true;
                        serializerMapping.Enabled = true;
                        authenticationSchema.Enabled = true;
                        // One radio entry is added per type name from StopIdentifier. The entry
                        // whose name matches the type of the current picture,
                        // RegistrySchemaBridgeList[visitorSchema], is checked. Each entry's
                        // container keeps its own type name for InstantiateProxy when the entry is
                        // clicked.
                        foreach (var reponse in ProcMessage.StopIdentifier())
                        {
                            var item = new IssuerValue
                            {
                                m_ParserValue = this,
                                reponseValue = reponse
                            };
                            var container = new ImporterDicContainer
                            {
                                _AccountValue = item
                            };
                            var radioItem = new ToolStripMenuItem(container._AccountValue.reponseValue);
                            container._CollectionValue = RegistrySchemaBridgeList[visitorSchema];
                            if (container._CollectionValue.structIdentifier == container._AccountValue.reponseValue)
                                radioItem.Checked = true;
                            authenticationSchema.DropDownItems.Add(radioItem);
                            radioItem.Click += container.InstantiateProxy;
                        }
                    }
                    else if (_BridgeSchema != null)
                    {
                        m_ProductSchema.Enabled = true;
                    }

                    if (m_IteratorMapping.SelectedItems.Count == 1)
                    {
                        m_ServiceSchema.Enabled = true;
                    }

                    if (m_IteratorMapping.SelectedItems.Count > 1)
                    {
                        itemMapping.Enabled = true;
                    }
                }
                else if (m_IteratorMapping.SelectedItems.Count > 1)
                {
                    itemMapping.Enabled = true;
                }
                m_PolicySchema.Show(_ContextSchema, selection.Location);
            }
        }

        /// <summary>
        /// Adds bridge to the current picture list and makes it the current picture. If
        /// RestartModel returns null and more than one item is selected, a fresh _BridgeSchema list
        /// is created to hold it. With a null list and one or no selected items, nothing is added.
        /// When allowconnection is true or _MappingMapping is checked, the list is cleared first,
        /// so the new picture replaces the existing ones. Errors are reported through
        /// CustomizeInterceptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunModel(ProcMessage.RegistrySchemaBridge bridge, bool allowconnection = false)
        {
            try
            {
                var RegistrySchemaBridgeList = RestartModel();
                if (RegistrySchemaBridgeList == null && m_IteratorMapping.SelectedItems.Count > 1)
                {
                    _BridgeSchema = new List<ProcMessage.RegistrySchemaBridge>();
                    RegistrySchemaBridgeList = _BridgeSchema;
                }
                if (RegistrySchemaBridgeList != null)
                {
                    if (allowconnection || _MappingMapping.Checked)
                    {
                        RegistrySchemaBridgeList.Clear();
                    }
                    RegistrySchemaBridgeList.Add(bridge);
                    // visitorSchema points at the entry just added, which is the last index. For
                    // example, adding to a list of two pictures sets it to 2.
                    visitorSchema = RegistrySchemaBridgeList.Count - 1;
                    DeleteModel();
                }
            }
            catch (Exception e)
            {
                IdentifierMock.CustomizeInterceptor($"{MusicTagWinApp.Properties.Resources.CancelConnection()}, {MusicTagWinApp.Properties.Resources.PublishContainer()}: {e.Message}");
            }
        }

        /// <summary>
        /// Reads the whole image file and passes it on as a "Front Cover" picture. The file is read
        /// before RunModel's try block, so read errors reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartModel(string ident, bool updateresult = false)
        {
            var RegistrySchemaBridge = new ProcMessage.RegistrySchemaBridge
            {
                _ConfigIdentifier = System.IO.File.ReadAllBytes(ident),
                structIdentifier = "Front Cover"
            };
            RunModel(RegistrySchemaBridge, updateresult);
        }

        /// <summary>
        /// Lets the user pick one image file. The file name is cleared each time so an earlier
        /// choice is not pre-filled. Cancelling the dialog adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssetModel(object instance, EventArgs pol)
        {
            eventSchema.Filter = _ModelSchema.GetString("openFileDialog1.PictureFilter");
            eventSchema.Multiselect = false;
            eventSchema.FileName = "";
            if (eventSchema.ShowDialog() == DialogResult.OK)
            {
                StartModel(eventSchema.FileName);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TestModel(object i, EventArgs ivk)
        {
            DisableModel(null);
        }

        /// <summary>
        /// Acts only with more than one item selected. It hands the selected items' paths (their
        /// Tags) to the MerchantSchemaBridge dialog. A picture returned after OK is marked "Front
        /// Cover" and added with the default allowconnection of false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CountModel(object i, EventArgs counter)
        {
            if (m_IteratorMapping.SelectedItems.Count > 1)
            {
                var strMp3FileList = new List<string>();
                foreach (ListViewItem item in m_IteratorMapping.SelectedItems)
                {
                    strMp3FileList.Add(item.Tag as string);
                }
                var dlg = new MusicTagWinApp.Bridges.MerchantSchemaBridge();
                dlg.DisableSchema(strMp3FileList);
                if (dlg.ShowDialog() == DialogResult.OK && dlg.ForgotSchema() != null)
                {
                    dlg.ForgotSchema().structIdentifier = "Front Cover";
                    RunModel(dlg.ForgotSchema());
                }
            }
        }

        /// <summary>
        /// Requires connectionSchema. It opens ReponseParameter seeded with OrderModel and the
        /// source last. The chosen picture is added only if the dialog returns OK and the path it
        /// reports exists on disk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableModel(SOURCE? last)
        {
            if (connectionSchema != null)
            {
                ReponseParameter form;
                form = new ReponseParameter();
                form.PrintListener(OrderModel());
                form.DestroyValue(last);
                if (form.ShowDialog() == DialogResult.OK && System.IO.File.Exists(form.InitValue().CalcPredicate()))
                {
                    StartModel(form.InitValue().CalcPredicate());
                }
            }
        }

        /// <summary>
        /// Requires connectionSchema. It opens the lookup dialog seeded with OrderModel and the
        /// source res. On OK, it copies each field whose flag is set in ConnectQueue's result into
        /// the matching combo box through the cached ai.gy action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckModel(SOURCE? res)
        {
            if (connectionSchema != null)
            {
                var form = new Listeners.Callback();
                form.SetQueue(OrderModel());
                form.CloneQueue(res);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    var selectedInfo = form.ValidateQueue();

                    var modifyAction = ai.gy ?? (ai.gy = new Action<ComboBox, object>(ai.gj.hy));
                    var checkData = MusicTagWinApp.Consumers.DispatcherQueueConsumer.ConnectQueue();
                    if (checkData["title"]) modifyAction(templateSchema, selectedInfo.Title);
                    if (checkData["artist"]) modifyAction(_PublisherSchema, selectedInfo.Artist);
                    if (checkData["album"]) modifyAction(_ProccesorSchema, selectedInfo.Album);
                    if (checkData["year"]) modifyAction(m_SetterSchema, selectedInfo.TestRecord());
                    if (checkData["trackstr"]) modifyAction(_TagMapping, selectedInfo.Track);
                    if (checkData["discstr"]) modifyAction(creatorMapping, selectedInfo.Disc);
                    if (checkData["comment"]) modifyAction(m_ConfigurationSchema, selectedInfo.Comment);
                    // If the result carries no lyrics object, the null-conditional chain passes
                    // null.
                    if (checkData["lyrics"]) modifyAction(m_PrototypeSchema, selectedInfo.WriteDatabase()?.WritePredicate());
                    // The picture is taken only when its path is non-blank and the file exists. It
                    // is loaded with updateresult true, which clears the list in RunModel, so it
                    // replaces the current pictures.
                    if (checkData["picture"] &&
                        selectedInfo.QueryDatabase() != null && !string.IsNullOrWhiteSpace(selectedInfo.QueryDatabase().CalcPredicate()) && System.IO.File.Exists(selectedInfo.QueryDatabase().CalcPredicate()))
                        StartModel(selectedInfo.QueryDatabase().CalcPredicate(), true);
                    // When the year is wanted but the result has none, a second RefParameter pass
                    // runs with its own message, and ForgotModel works on the selected result.
                    if (checkData["year"] && string.IsNullOrWhiteSpace(selectedInfo.TestRecord()))
                    {
                        var form1 = new MusicTagWinApp.Consumers.RefParameter(PopListener());
                        form1.CustomizeValue(MusicTagWinApp.Properties.Resources.InsertContainer());
                        ForgotModel(selectedInfo, form1);
                        form1.ResetValue();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the current picture at visitorSchema and resets the index to 0. When the list is
        /// empty but a multi-selection _BridgeSchema exists, that list is dropped instead.
        /// DeleteModel runs in every case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertModel(object def, EventArgs b)
        {
            var RegistrySchemaBridgeList = RestartModel();
            if (RegistrySchemaBridgeList.Any())
            {
                RegistrySchemaBridgeList.RemoveAt(visitorSchema);
                visitorSchema = 0;
            }
            else if (_BridgeSchema != null)
            {
                _BridgeSchema = null;
            }
            DeleteModel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReflectModel(object ident, EventArgs reg)
        {
            CalculateDic(true);
        }

        /// <summary>
        /// Writes the current picture to a file named from RunInterceptor, "tempcover" and the part
        /// LogoutInterceptor derives from m_SystemIdentifier, and passes that path to
        /// Process.Start. It acts only if m_SystemIdentifier is non-null and both numeric fields
        /// are positive. A missing "allpicturedata" entry, a bad index or a write failure is caught
        /// and reported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PublishModel(object info, EventArgs connection)
        {
            try
            {
                var _StatusFactory = (connectionSchema["allpicturedata"] as List<ProcMessage.RegistrySchemaBridge>)[visitorSchema];
                if (_StatusFactory.m_SystemIdentifier != null && _StatusFactory._CallbackIdentifier > 0 && _StatusFactory.candidateIdentifier > 0)
                {
                    var ex = IdentifierMock.LogoutInterceptor(_StatusFactory.m_SystemIdentifier, "");
                    var m = IdentifierMock.RunInterceptor() + "tempcover" + ex;
                    System.IO.File.WriteAllBytes(m, _StatusFactory._ConfigIdentifier);
                    System.Diagnostics.Process.Start(m);
                }
            }
            catch (Exception e)
            {
                IdentifierMock.CustomizeInterceptor($"{MusicTagWinApp.Properties.Resources.CreateContainer()}, {MusicTagWinApp.Properties.Resources.PublishContainer()}: {e.Message}");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PatchModel(object setup, EventArgs map)
        {
            MapModel(true, true, true);
        }

        /// <summary>
        /// Captures the current selection through RemoveMock and passes it, with the flags, to
        /// UpdateModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MapModel(bool isconfig, bool isb, bool appendtag, (string Sign, bool Flat)? value2 = null)
        {
            var currentSelectedItems = RemoveMock();
            UpdateModel(currentSelectedItems, isconfig, isb, appendtag, value2);
        }

        /// <summary>
        /// Creates a DicModelProducer only when extractpool is set, and shows it after ResetModel
        /// has used it. Otherwise ResetModel receives null and no dialog is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateModel(StubListener[] item, bool rejecttoken, bool extractpool, bool isitem2, (string Title, bool Flat)? var13 = null, bool isinit4 = false)
        {
            Producers.DicModelProducer dic;
            if (extractpool)
            {
                dic = new Producers.DicModelProducer(PopListener());
            }
            else
            {
                dic = null;
            }
            ResetModel(item, dic, rejecttoken, isitem2, var13, isinit4);
            dic?.ViewSchema();
        }

        /// <summary>
        /// Same loading sequence as the drop handler, except that the list is always cleared and
        /// the listener's mode is left as it is. InitModel fills the dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateModel(object first, EventArgs visitor)
        {
            ComputeModel();
            NewDic();
            var dlg = new Producers.DicModelProducer(PopListener());
            InitModel(dlg);
            dlg.ViewSchema();
        }

        /// <summary>
        /// Copies each visible column's width into its ColumnHeaderInfo. A hidden column (width 0)
        /// keeps its stored width, and gets 100 if none was ever stored. Every column's Tag is
        /// expected to hold a ColumnHeaderInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConnectModel()
        {
            //设置栏目宽度
            foreach (ColumnHeader col in m_IteratorMapping.Columns)
            {
                var hdi = col.Tag as Producers.IssuerQueue.ColumnHeaderInfo;
                if (col.Width > 0)
                {
                    hdi.width = col.Width;
                }
                else if (hdi.width == 0)
                {
                    hdi.width = 100;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveModel(object v, EventArgs token)
        {
            ConnectModel();              //不要删除
            // The column chooser works from the widths that ConnectModel has just saved.
            var frm = new Producers.IssuerQueue();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                var columnChooserItemList = frm.ViewParameter();
                //设置栏目显示顺序及是否显示，并保存到默认值
                int displayIndex = 0;
                foreach (ListViewItem item in columnChooserItemList)
                {
                    var hdi = item.Tag as Producers.IssuerQueue.ColumnHeaderInfo;
                    if (item.Checked)
                    {
                        // Checked columns get consecutive display slots from 0. An unchecked
                        // column records the slot it would have taken. For example, with A, B, C,
                        // D, E and only A, C and E checked, A, C and E get 0, 1 and 2, while B
                        // records 1 and D records 2.
                        hdi.displayIndex = displayIndex++;
                    }
                    else
                    {
                        hdi.beforeHideDisplayIndex = displayIndex;
                    }
                    hdi.isShow = item.Checked;
                }
                // Hidden columns are then numbered after all visible ones, in ConnectParameter
                // order. In the example above, B and D get 3 and 4.
                foreach (Producers.IssuerQueue.ColumnHeaderInfo hdi in Producers.IssuerQueue.ConnectParameter())
                {
                    if (hdi.isShow == false)
                    {
                        hdi.displayIndex = displayIndex++;
                    }
                }

                //确保 Header Collection 和 List collection 的栏目个数和顺序相同
                foreach (ColumnHeader col in m_IteratorMapping.Columns)
                {
                    var hdi = col.Tag as Producers.IssuerQueue.ColumnHeaderInfo;
                    if (hdi.isShow)
                    {
                        // A shown column is restored from tempWidth. A hidden column is collapsed
                        // to width 0 rather than removed.
                        col.Width = hdi.tempWidth;
                    }
                    else
                    {
                        col.Width = 0;
                    }
                    col.DisplayIndex = hdi.displayIndex;
                }

                // Settings are saved after DisableParameter has run.
                Producers.IssuerQueue.DisableParameter();
                MusicTagWinApp.Properties.Settings.Default.Save();
                //重绘m_IteratorMapping
                m_IteratorMapping.Refresh();
            }
        }
    }
}
