/*
 * Drives part of a tag-editing form: a cover preview with paging, menus and dialogs that fill the
 * tag combo boxes or add covers, bulk selection of the file list, removing rows, dropped files,
 * and column sorting with header arrows. The cover list comes from ConcatTemplate, and the shared
 * index _ValueProduct picks the current cover in it. Any handler that adds a cover, removes one or
 * moves the index calls CheckTemplate afterwards to redraw the preview. mockProduct holds a cover
 * list of its own when several rows are selected and ConcatTemplate returns no list. Selection
 * changes go through ExcludeTemplate, and sorting state lives in SortSetting.
 */
using MusicTag.Exporters;
using MusicTag.Factories;
using MusicTag.Producers;
using MusicTag.Templates;
using MusicTag.Watchers;
using MusicTagWinApp;
using MusicTagWinApp.Dictionaries;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Queues;
using MusicTagWinApp.Tasks;
using MusicTagWinApp.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace MusicTag.Filters
{
    internal partial class ContextIdentifierFilter : Form
    {
        /// <summary>
        /// Redraws the cover preview and the paging controls from the cover list and _ValueProduct.
        /// When the list is null, or the index is out of range, the preview is reset through
        /// WriteTemplate instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckTemplate()
        {
            // A null list means there are no covers to show, so the preview is reset and nothing
            // else is updated.
            List<StructCustomer.ExpressionServiceID> list = ConcatTemplate();
            if (list == null)
            {
                WriteTemplate();
                return;
            }
            // The pager only shows when there is more than one cover. For example, index 0 in a
            // list of 3 shows "1/3", disables previous and enables next.
            _DecoratorProduct.Visible = list.Count > 1;
            if (_DecoratorProduct.Visible)
            {
                m_ExporterProduct.Text = string.Concat((_ValueProduct + 1), "/", list.Count);
                recordProduct.Enabled = (_ValueProduct > 0);
                codeProduct.Enabled = (_ValueProduct < list.Count - 1);
            }
            // The index can be out of range, for example -1 or past the end after the list
            // shrinks, so it is checked before indexing.
            bool flag = _ValueProduct >= 0 && _ValueProduct < list.Count;
            if (flag)
            {
                StructCustomer.ExpressionServiceID cover = list[_ValueProduct];
                // When RevertParser yields no image, the labels and picture are left as they are
                // and nothing is reset.
                Image image = StructCustomer.RevertParser(cover);
                bool flag2 = image != null;
                if (flag2)
                {
                    _RegProduct.Image = image;
                    _RegProduct.SizeMode = PictureBoxSizeMode.Zoom;
                    m_AdapterProduct.Text = cover.m_TagIdentifier;
                    accountProduct.Text = image.Width + "x" + image.Height;
                    // The size label is based on the byte length of the raw cover data, not on the
                    // pixel size.
                    exceptionProduct.Text = ErrorService.ViewIdentifier(cover.m_AnnotationIdentifier.Length);
                    m_RegistryProduct.Text = cover._RepositoryIdentifier;
                    return;
                }
            }
            else if (mockProduct != null)
            {
                // An out-of-range index while mockProduct exists resets the preview, then labels
                // the cover "<keep>".
                WriteTemplate();
                m_AdapterProduct.Text = "<keep>";
            }
            else
            {
                WriteTemplate();
            }
        }

        /// <summary>
        /// Previous-cover handler. It stops at index 0, so clicking at the first cover does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CompareTemplate(object asset, EventArgs pol)
        {
            bool flag = _ValueProduct > 0;
            if (flag)
            {
                _ValueProduct--;
                CheckTemplate();
            }
        }

        /// <summary>
        /// Next-cover handler. It checks for a null list because ConcatTemplate can return null,
        /// and it stops at the last index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeTemplate(object config, EventArgs attr)
        {
            List<StructCustomer.ExpressionServiceID> list = ConcatTemplate();
            bool flag = list != null && _ValueProduct < list.Count - 1;
            if (flag)
            {
                _ValueProduct++;
                CheckTemplate();
            }
        }

        /// <summary>
        /// Calls CountService with the .NET culture name for English. The two handlers below pass
        /// Simplified and Traditional Chinese in the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallTemplate(object i, EventArgs b)
        {
            CountService("en");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableTemplate(object v, EventArgs ord)
        {
            CountService("zh-CHS");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ForgotTemplate(object config, EventArgs map)
        {
            CountService("zh-CHT");
        }

        /// <summary>
        /// Builds a StubTemplateDic from m_PrinterProduct and the current text of the combo boxes
        /// keyed "title", "artist", "album" and "comment" in PublishError(). The dialogs below all
        /// start from this snapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private StubTemplateDic PostTemplate()
        {
            return new StubTemplateDic(m_PrinterProduct, PublishError()["title"].Text, PublishError()["artist"].Text, PublishError()["album"].Text, PublishError()["comment"].Text);
        }

        /// <summary>
        /// Runs only when m_PrinterProduct is set. The dialog is seeded with the tag snapshot and
        /// the current m_DicProduct text. On OK, its text is written back to m_DicProduct.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginTemplate(object key, EventArgs cust)
        {
            bool flag = m_PrinterProduct != null;
            if (flag)
            {
                ModelPrinterTemplate modelPrinter = new ModelPrinterTemplate();
                modelPrinter.ListService(PostTemplate());
                modelPrinter.IncludeService(m_DicProduct.Text);
                ModelPrinterTemplate fm = modelPrinter;
                bool flag2 = fm.ShowDialog() == DialogResult.OK;
                if (flag2)
                {
                    m_DicProduct.Text = fm.StopService();
                    bool flag3 = fm.ConcatService();
                    if (flag3)
                    {
                        // When ConcatService reports true, consumerProduct is clicked in code,
                        // which runs its Click handlers as if the user had clicked it.
                        consumerProduct.PerformClick();
                    }
                }
            }
        }

        /// <summary>
        /// Opens a SerializerConfiguration dialog seeded with the tag snapshot and the optional
        /// SOURCE. Its result goes one of two ways: if RegisterValue is non-null, the work is
        /// handed to FillTemplate; otherwise m_DicProduct is filled from NewValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResolveTemplate(SOURCE? v)
        {
            SerializerConfiguration serializerConfiguration = new SerializerConfiguration();
            serializerConfiguration.RemoveService(PostTemplate());
            serializerConfiguration.LogoutService(v);
            SerializerConfiguration fm = serializerConfiguration;
            bool flag = fm.ShowDialog() == DialogResult.OK;
            if (flag)
            {
                DatabasePredicateProducer databasePredicateProducer = fm.CancelService();
                bool flag2 = databasePredicateProducer.RegisterValue() != null;
                if (flag2)
                {
                    ConnectionServiceID connectionServiceID = new ConnectionServiceID(NewProperty());
                    // The ConnectionServiceID is set up with OrderParser before FillTemplate uses
                    // it, and ConnectParser is called only after FillTemplate returns.
                    connectionServiceID.OrderParser(Resources.PublishAttribute());
                    ConnectionServiceID fm2 = connectionServiceID;
                    FillTemplate(databasePredicateProducer, fm2);
                    fm2.ConnectParser();
                }
                else
                {
                    m_DicProduct.Text = databasePredicateProducer.NewValue();
                }
            }
        }

        /// <summary>
        /// Applies a bulk selection change to the file list and then rebuilds the tag editors once.
        /// init_high 0 selects every row, 1 clears every row and 2 inverts every row; any other
        /// value leaves the selection as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExcludeTemplate(int init_high, bool iscaller)
        {
            // The combo boxes are emptied first. The final step puts "<keep>" back at index 0 of
            // each one.
            MethodParserFactory.PostCustomer<ComboBox>(PublishError().Values, delegate (ComboBox c)
            {
                c.Items.Clear();
            });

            initializerSetter.Focus();
            // The ItemSelectionChanged handler is detached so that changing the selection row by
            // row does not run ComputeTemplate once per row. It is reattached after the loop.
            initializerSetter.ItemSelectionChanged -= new ListViewItemSelectionChangedEventHandler(ComputeTemplate);
            // PopError entries are passed to PostCustomer with InvokeError here, and with
            // AwakeError after the loop, bracketing the bulk change.
            MethodParserFactory.PostCustomer<KeyValuePair<string, ValueTuple<Label, EventHandler>>>(PopError, InvokeError);
            MethodParserFactory.PostCustomer<KeyValuePair<string, ComboBox>>(PublishError(), RateError);
            // This is the expanded form of a foreach: the finally block disposes the enumerator
            // only when it implements IDisposable.
            IEnumerator enumerator = initializerSetter.Items.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    // Each row gets its own ContainerServiceID holding the form and the row. Its
                    // PostProxy is then run over AssetError() for every row that ends up selected.
                    ContainerServiceID selection = new ContainerServiceID();
                    selection.m_HelperParser = this;
                    selection.m_ParamParser = (ListViewItem)enumerator.Current;
                    switch (init_high)
                    {
                        case 0:
                            selection.m_ParamParser.Selected = true;
                            break;
                        case 1:
                            selection.m_ParamParser.Selected = false;
                            break;
                        case 2:
                            selection.m_ParamParser.Selected = !selection.m_ParamParser.Selected;
                            break;
                    }
                    bool flag7 = selection.m_ParamParser.Selected;
                    if (flag7)
                    {
                        MethodParserFactory.PostCustomer<KeyValuePair<string, ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>>>>(AssetError(), selection.PostProxy);
                    }
                }
            }
            finally
            {
                IDisposable disposable;
                if ((disposable = (enumerator as IDisposable)) != null)
                {
                    disposable.Dispose();
                }
            }
            initializerSetter.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(ComputeTemplate);
            MethodParserFactory.PostCustomer<KeyValuePair<string, ValueTuple<Label, EventHandler>>>(PopError, AwakeError);
            // ComputeTemplate is called directly because the event was detached while the
            // selection changed. With exactly one row, CalcTemplate(true) runs first only when
            // iscaller is true.
            bool flag2 = initializerSetter.SelectedItems.Count == 1;
            if (flag2)
            {
                bool flag3 = iscaller;
                if (flag3)
                {
                    CalcTemplate(true);
                }
                this.ComputeTemplate(null, null);
            }
            else
            {
                // With zero or several rows selected, CalcTemplate gets the inverse of iscaller
                // and CustomizeTemplate runs instead of ComputeTemplate.
                CalcTemplate(!iscaller);
                CustomizeTemplate();
            }
            CloneTemplate();
            MethodParserFactory.PostCustomer<ComboBox>(PublishError().Values, delegate (ComboBox c)
            {
                c.Items.Insert(0, "<keep>");
            });
        }

        /// <summary>
        /// Returns the cell text of a row for the column keyed ord. The column must exist under
        /// that key, because its Index is read without a check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string SetupTemplate(ListViewItem def, string ord)
        {
            int index = initializerSetter.Columns[ord].Index;
            string text2 = def.SubItems[index].Text;
            bool flag = string.IsNullOrWhiteSpace(text2);
            string result;
            if (flag)
            {
                // Empty or whitespace cells come back as "", so callers can treat them as blank.
                result = "";
            }
            else
            {
                // The "lyrics" column returns "Y" whenever it has any text, instead of the text
                // itself. For example, a cell holding several lines of lyrics yields "Y".
                bool flag2 = ord == "lyrics";
                if (flag2)
                {
                    result = "Y";
                }
                else
                {
                    result = text2;
                }
            }
            return result;
        }

        /// <summary>
        /// Select-all handler. BeginUpdate and EndUpdate hold back repainting while the rows
        /// change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteTemplate(object info, EventArgs visitor)
        {
            initializerSetter.BeginUpdate();
            if (initializerSetter.Items.Count > 1)
            {
                // With two or more rows, the change goes through ExcludeTemplate mode 0. A single
                // row is selected directly, so the normal selection event fires for it. An empty
                // list is left alone.
                ExcludeTemplate(0, false);
            }
            else if (initializerSetter.Items.Count == 1)
            {
                initializerSetter.Items[0].Selected = true;
            }
            initializerSetter.EndUpdate();
        }

        /// <summary>
        /// Clear-selection handler. It uses ExcludeTemplate mode 1 between BeginUpdate and
        /// EndUpdate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateTemplate(object task, EventArgs b)
        {
            initializerSetter.BeginUpdate();
            ExcludeTemplate(1, false);
            initializerSetter.EndUpdate();
        }

        /// <summary>
        /// Invert-selection handler. When exactly one row is unselected, inverting is the same as
        /// selecting only it, so the selection is cleared and it is selected directly. Counting
        /// stops at two because that is enough to decide.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintTemplate(object last, EventArgs vis)
        {
            initializerSetter.BeginUpdate();
            int unselectedCount = 0;
            ListViewItem unselected = null;
            foreach (ListViewItem item in initializerSetter.Items)
            {
                if (!item.Selected)
                {
                    unselected = item;
                    unselectedCount++;
                    if (unselectedCount > 1)
                    {
                        break;
                    }
                }
            }
            if (unselectedCount == 1)
            {
                ExcludeTemplate(1, false);
                // The direct assignment comes after ExcludeTemplate, which has already reattached
                // the selection handler, so selecting this row runs ComputeTemplate as usual. For
                // example, with 5 rows and 4 selected, only the fifth ends up selected.
                unselected.Selected = true;
            }
            else
            {
                // With no unselected rows, mode 2 clears the whole selection. With two or more, it
                // flips every row.
                ExcludeTemplate(2, false);
            }
            initializerSetter.EndUpdate();
        }

        /// <summary>
        /// Removes the selected rows. Two running totals are kept as long pairs in the Tag of
        /// m_ConsumerSetter and _GlobalSetter, and a missing Tag or one of another type counts as
        /// (0, 0).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TestTemplate(object info, EventArgs map)
        {
            ValueTuple<long, long> tuple4 = m_ConsumerSetter.Tag is ValueTuple<long, long> ? (ValueTuple<long, long>)m_ConsumerSetter.Tag : new ValueTuple<long, long>(0L, 0L);
            ValueTuple<long, long> tuple8 = _GlobalSetter.Tag is ValueTuple<long, long> ? (ValueTuple<long, long>)_GlobalSetter.Tag : new ValueTuple<long, long>(0L, 0L);
            initializerSetter.BeginUpdate();
            bool isAnyFileMode = SearchProperty().IsAnyFileMode();
            foreach (ListViewItem item in initializerSetter.SelectedItems)
            {
                long first;
                long second;
                // InsertTemplate gives two amounts for the row, which are taken off both totals.
                // For example, a total of (10, 5000) and a row giving (1, 1200) leaves (9, 3800).
                InsertTemplate(item, out first, out second);
                tuple4.Item1 -= first;
                tuple4.Item2 -= second;
                tuple8.Item1 -= first;
                tuple8.Item2 -= second;
                item.Remove();
                bool flag3 = isAnyFileMode;
                if (flag3)
                {
                    // In any-file mode the row's Tag string is also passed to RemoveForAnyFile.
                    SearchProperty().RemoveForAnyFile(item.Tag as string);
                }
            }
            // Drops the FindError entries whose ListViewItem still reports Selected.
            FindError.RemoveAll((ValueTuple<ListViewItem, bool> l) => {return l.Item1.Selected;});
            // ValueTuple is a value type, so the changed copies must be stored back into the Tags
            // for the new totals to persist.
            m_ConsumerSetter.Tag = tuple4;
            _GlobalSetter.Tag = tuple8;
            NewTemplate();
            initializerSetter.EndUpdate();
        }

        /// <summary>
        /// Asks for confirmation with a message formatted with the number of selected rows. Only on
        /// confirmation does it pass FindService() and a new ResolverPredicateProducer to
        /// DestroyError, then call RevertProduct.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyTemplate(object item, EventArgs map)
        {
            bool flag = ErrorService.ListPredicate(string.Format(Resources.RateAttribute() + "\n" + InitError(), initializerSetter.SelectedItems.Count));
            if (flag)
            {
                IssuerParserFactory[] array = FindService();
                ResolverPredicateProducer resolverPredicateProducer = new ResolverPredicateProducer(NewProperty());
                DestroyError(array, resolverPredicateProducer);
                resolverPredicateProducer.RevertProduct();
            }
        }

        /// <summary>
        /// Handles a file drop. If the search is not yet in any-file mode, SelectTemplate runs
        /// first. The search is then switched from directory mode to any-file mode before the
        /// dropped items are handed to SearchTemplate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortTemplate(object instance, DragEventArgs pred)
        {
            try
            {
                bool flag = !SearchProperty().IsAnyFileMode();
                if (flag)
                {
                    SelectTemplate();
                }
                // With autoConvert set, GetData returns the dropped items as a string array. The
                // as cast gives null if the data has another type.
                string[] data = pred.Data.GetData(DataFormats.FileDrop, true) as string[];
                ResolverPredicateProducer resolverPredicateProducer = new ResolverPredicateProducer(NewProperty());
                SearchProperty().DisableForDir();
                SearchProperty().EnableForAnyFile();
                DisableError();
                SearchTemplate(data, resolverPredicateProducer);
                resolverPredicateProducer.RevertProduct();
            }
            catch (Exception ex)
            {
                // Errors are only written to the console, so a failed drop shows nothing to the
                // user.
                Console.WriteLine("dropdrop error:" + ex.Message);
            }
        }

        /// <summary>
        /// Allows a copy only when the dragged data carries a file drop; any other data is refused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeTemplate(object key, DragEventArgs map)
        {
            map.Effect = (map.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RateTemplate(object config, EventArgs counter)
        {
        }

        /// <summary>
        /// Column-click sort toggle. A second click on the column that is already sorted ascending
        /// makes it descending. A click on any other column, or after descending or no order, sorts
        /// ascending. For example, clicking column 2 three times gives ascending, descending, then
        /// ascending again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AwakeTemplate(object setup, ColumnClickEventArgs cont)
        {
            int column = cont.Column;
            int? column2 = SortSetting.Column;
            bool flag = column == column2.GetValueOrDefault() && column2 != null && SortSetting.SortOrder != SortOrder.None && SortSetting.SortOrder != SortOrder.Descending;
            if (flag)
            {
                SortSetting.SortOrder = SortOrder.Descending;
            }
            else
            {
                SortSetting.SortOrder = SortOrder.Ascending;
            }
            // The arrow on the clicked header is set first. The arrow on the previously sorted
            // column is then cleared when it was a different column.
            RemoveTemplate(new int?(cont.Column), SortSetting.SortOrder);
            column2 = SortSetting.Column;
            bool flag2 = column2 != null;
            if (flag2)
            {
                column2 = SortSetting.Column;
                int column3 = cont.Column;
                bool flag3 = column2.GetValueOrDefault() != column3 || column2 == null;
                if (flag3)
                {
                    RemoveTemplate(SortSetting.Column, SortOrder.None);
                }
            }
            SortSetting.Column = new int?(cont.Column);
            // A new RecordErrorConsumer built from the updated SortSetting is installed before
            // Sort, so the comparer sees the new column and order.
            initializerSetter.ListViewItemSorter = new RecordErrorConsumer(SortSetting);
            initializerSetter.Sort();
        }

        /// <summary>
        /// Sets the sort-arrow flags on a header of the list through native messages. It does
        /// nothing for a null column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveTemplate(int? task, SortOrder token)
        {
            bool flag = task == null;
            if (!flag)
            {
                // The header item's format structure is read with one message, its flags are
                // changed, and it is written back with another message. This way the other fields
                // keep the values just read.
                IntPtr intPtr = SingletonIdentifierFilter.InitPrinter(initializerSetter.Handle, 4127, IntPtr.Zero, IntPtr.Zero);
                SingletonIdentifierFilter.AuthenticationIdentifierFilter authenticationIdentifierFilter = default(SingletonIdentifierFilter.AuthenticationIdentifierFilter);
                IntPtr intPtr2 = new IntPtr(task.Value);
                authenticationIdentifierFilter.m_RuleIdentifier = 4;
                SingletonIdentifierFilter.InsertPrinter(intPtr, 4619, intPtr2, ref authenticationIdentifierFilter);
                switch (token)
                {
                    case SortOrder.Ascending:
                        // Each mask is the bitwise complement of the bits it clears: -513 is ~512,
                        // -1025 is ~1024 and -1537 is ~(512 | 1024). Ascending clears 512 and sets
                        // 1024, descending does the reverse, and any other order clears both.
                        authenticationIdentifierFilter.m_ProcIdentifier &= -513;
                        authenticationIdentifierFilter.m_ProcIdentifier |= 1024;
                        break;
                    case SortOrder.Descending:
                        authenticationIdentifierFilter.m_ProcIdentifier &= -1025;
                        authenticationIdentifierFilter.m_ProcIdentifier |= 512;
                        break;
                    default:
                        authenticationIdentifierFilter.m_ProcIdentifier &= -1537;
                        break;
                }
                SingletonIdentifierFilter.InsertPrinter(intPtr, 4620, intPtr2, ref authenticationIdentifierFilter);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VisitTemplate(object spec, EventArgs attr)
        {
            Close();
        }

        /// <summary>
        /// Shows the m_AdvisorSetter menu at the point of a right-click on the list. Other buttons
        /// are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PushTemplate(object value, MouseEventArgs counter)
        {
            if (counter.Button == MouseButtons.Right)
            {
                m_AdvisorSetter.Show(initializerSetter, counter.Location);
            }
        }

        /// <summary>
        /// ColumnClickEventArgs carries no location, so the menu is placed at the mouse cursor,
        /// converted into the list's client coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogoutTemplate(object init, ColumnClickEventArgs cust)
        {
            m_AttributeSetter.Text = Resources.CallCandidate();
            m_CandidateSetter.Show(initializerSetter, initializerSetter.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Builds the cover context menu on each right-click over the preview. All texts are
        /// reloaded, every entry that depends on state is disabled, and the entries that current
        /// conditions allow are then switched back on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PatchTemplate(object init, MouseEventArgs cont)
        {
            bool flag = cont.Button == MouseButtons.Right;
            if (flag)
            {
                _TestsProduct.Text = _ObjectProduct.GetString("panel1.AddCover");
                merchantProduct.Text = _ObjectProduct.GetString("panel1.RemoveCover");
                _AttrProduct.Text = Resources.RunCandidate();
                m_StubProduct.Text = _ObjectProduct.GetString("panel1.CoverType");
                m_RefSetter.Text = Resources.StopListener();
                authenticationProduct.Text = _ObjectProduct.GetString("panel1.AddCover.ChooseLocalFile");
                poolProduct.Text = _ObjectProduct.GetString("panel1.AddCover.SearchFromNetwork");
                strategySetter.Text = Resources.CalculateCandidate();
                // Adding a cover needs at least one selected row. The choose-local-file entry is
                // never disabled here.
                _TestsProduct.Enabled = (initializerSetter.SelectedItems.Count > 0);
                merchantProduct.Enabled = false;
                _AttrProduct.Enabled = false;
                m_RefSetter.Enabled = false;
                poolProduct.Enabled = false;
                strategySetter.Enabled = false;
                m_StubProduct.Enabled = false;
                m_StubProduct.DropDownItems.Clear();
                bool flag2 = m_PrinterProduct != null || mockProduct != null;
                if (flag2)
                {
                    // The cover-type submenu is rebuilt from scratch, with one item per name from
                    // DeleteIdentifier. The item matching the current cover's
                    // _RepositoryIdentifier is checked.
                    List<StructCustomer.ExpressionServiceID> list = ConcatTemplate();
                    bool flag3 = list.Count > 0;
                    if (flag3)
                    {
                        merchantProduct.Enabled = true;
                        _AttrProduct.Enabled = true;
                        m_RefSetter.Enabled = true;
                        m_StubProduct.Enabled = true;
                        foreach (string text in StructCustomer.DeleteIdentifier())
                        {
                            ParserTemplateConnector connector = new ParserTemplateConnector();
                            connector._FieldParser = this;
                            connector.rulesParser = text;
                            PageSetterListener listener = new PageSetterListener();
                            listener._AccountParser = connector;
                            ToolStripMenuItem tool = new ToolStripMenuItem(text);
                            // Each item gets its own listener holding the cover that was current
                            // when the menu was built, together with a connector that carries the
                            // form and the type name.
                            listener._AdapterParser = list[_ValueProduct];
                            bool flag4 = listener._AdapterParser._RepositoryIdentifier == text;
                            if (flag4)
                            {
                                tool.Checked = true;
                            }
                            m_StubProduct.DropDownItems.Add(tool);
                            tool.Click += listener.LoginProxy;
                        }
                    }
                    else if (mockProduct != null)
                    {
                        // With no covers but a mockProduct list present, only removal is offered.
                        merchantProduct.Enabled = true;
                    }
                    bool flag7 = initializerSetter.SelectedItems.Count == 1;
                    if (flag7)
                    {
                        // Searching the network needs exactly one selected row, and the
                        // strategySetter entry needs more than one.
                        poolProduct.Enabled = true;
                    }
                    bool flag8 = initializerSetter.SelectedItems.Count > 1;
                    if (flag8)
                    {
                        strategySetter.Enabled = true;
                    }
                }
                else
                {
                    bool flag9 = initializerSetter.SelectedItems.Count > 1;
                    if (flag9)
                    {
                        strategySetter.Enabled = true;
                    }
                }
                singletonProduct.Show(_RegProduct, cont.Location);
            }
        }

        /// <summary>
        /// Adds a cover to the current cover list and shows it. If several rows are selected and
        /// there is no list, a new mockProduct list is created to hold the cover. If there is no
        /// list and at most one row is selected, nothing is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelTemplate(StructCustomer.ExpressionServiceID ident, bool containssecond = false)
        {
            try
            {
                List<StructCustomer.ExpressionServiceID> list = ConcatTemplate();
                bool flag = list == null && initializerSetter.SelectedItems.Count > 1;
                if (flag)
                {
                    mockProduct = new List<StructCustomer.ExpressionServiceID>();
                    list = mockProduct;
                }
                bool flag2 = list != null;
                if (flag2)
                {
                    // The list is cleared first when the caller asks for replacement or
                    // m_MessageProduct is checked. Otherwise the cover is appended; for example, 2
                    // covers become 3, with the index set to 2 and the label showing "3/3".
                    bool flag3 = containssecond || m_MessageProduct.Checked;
                    if (flag3)
                    {
                        list.Clear();
                    }
                    list.Add(ident);
                    _ValueProduct = list.Count - 1;
                    CheckTemplate();
                }
            }
            catch (Exception ex)
            {
                // Any failure while adding is reported through CalculatePredicate instead of being
                // thrown.
                ErrorService.CalculatePredicate(string.Format("{0}, {1}: {2}", Resources.CancelAdvisor(), Resources.ManageAttribute(), ex.Message));
            }
        }

        /// <summary>
        /// Wraps a whole file as a cover of type "Front Cover". The file is read before
        /// CancelTemplate's try block, so a read error goes to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunTemplate(string init, bool contclose = false)
        {
            StructCustomer.ExpressionServiceID ident = new StructCustomer.ExpressionServiceID
            {
                m_AnnotationIdentifier = File.ReadAllBytes(init),
                _RepositoryIdentifier = "Front Cover"
            };
            CancelTemplate(ident, contclose);
        }

        /// <summary>
        /// Picks one image file with the dialog. FileName is cleared so that the last choice is not
        /// filled in. The chosen file is added without replacing the existing covers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartTemplate(object init, EventArgs pol)
        {
            m_WriterProduct.Filter = _ObjectProduct.GetString("openFileDialog1.PictureFilter");
            m_WriterProduct.Multiselect = false;
            m_WriterProduct.FileName = "";
            bool flag = m_WriterProduct.ShowDialog() == DialogResult.OK;
            if (flag)
            {
                RunTemplate(m_WriterProduct.FileName, false);
            }
        }

        /// <summary>
        /// Opens the cover search with no SOURCE.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadTemplate(object key, EventArgs attr)
        {
            QueryTemplate(default(SOURCE?));
        }

        /// <summary>
        /// Collects the Tag string of every selected row, but only when more than one row is
        /// selected. These are passed to a ConfigReponse dialog, and the cover it returns is added
        /// as "Front Cover".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareTemplate(object res, EventArgs map)
        {
            bool flag = initializerSetter.SelectedItems.Count > 1;
            if (flag)
            {
                List<string> list = new List<string>();
                foreach (object obj in initializerSetter.SelectedItems)
                {
                    list.Add(((ListViewItem)obj).Tag as string);
                }
                ConfigReponse configReponse = new ConfigReponse();
                configReponse.QueryProduct(list);
                ConfigReponse fm = configReponse;
                bool flag2 = fm.ShowDialog() == DialogResult.OK && fm.AddProduct() != null;
                if (flag2)
                {
                    fm.AddProduct()._RepositoryIdentifier = "Front Cover";
                    CancelTemplate(fm.AddProduct(), false);
                }
            }
        }

        /// <summary>
        /// Runs only when m_PrinterProduct is set. The chosen cover is added only on OK and only
        /// when its path names an existing file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryTemplate(SOURCE? ident)
        {
            bool flag = m_PrinterProduct != null;
            if (flag)
            {
                HelperCustomer helperCustomer = new HelperCustomer();
                helperCustomer.RegisterParser(PostTemplate());
                helperCustomer.SelectParser(ident);
                HelperCustomer fm = helperCustomer;
                bool flag2 = fm.ShowDialog() == DialogResult.OK && File.Exists(fm.SearchParser().CloneValue());
                if (flag2)
                {
                    RunTemplate(fm.SearchParser().CloneValue(), false);
                }
            }
        }

        /// <summary>
        /// Runs a lookup dialog seeded with the tag snapshot. On OK, it copies only the fields that
        /// ComposerParserExporter.ViewConfiguration marks true into the matching combo boxes. Every
        /// key read below must be present in that dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTemplate(SOURCE? instance)
        {
            bool flag = m_PrinterProduct != null;
            if (flag)
            {
                MusicTagWinApp.Identifiers.Repository repository = new MusicTagWinApp.Identifiers.Repository();
                repository.UpdateConfiguration(PostTemplate());
                repository.VerifyConfiguration(instance);
                MusicTagWinApp.Identifiers.Repository fm = repository;
                bool flag2 = fm.ShowDialog() == DialogResult.OK;
                if (flag2)
                {
                    InitializerOrderWatcher ctr = fm.AwakeConfiguration();
                    Action<ComboBox, object> action = delegate (ComboBox l, object r)
                    {
                        l.Text = (r as string);
                    };
                    Dictionary<string, bool> dictionary = ComposerParserExporter.ViewConfiguration();
                    bool flag3 = dictionary["title"];
                    if (flag3)
                    {
                        action(requestProduct, ctr.Title);
                    }
                    bool flag4 = dictionary["artist"];
                    if (flag4)
                    {
                        action(_InvocationProduct, ctr.Artist);
                    }
                    bool flag5 = dictionary["album"];
                    if (flag5)
                    {
                        action(m_ProccesorProduct, ctr.Album);
                    }
                    bool flag6 = dictionary["year"];
                    if (flag6)
                    {
                        action(m_DatabaseProduct, ctr.StartPrinter());
                    }
                    bool flag7 = dictionary["trackstr"];
                    if (flag7)
                    {
                        action(m_ExporterSetter, ctr.Track);
                    }
                    bool flag8 = dictionary["discstr"];
                    if (flag8)
                    {
                        action(_InterceptorSetter, ctr.Disc);
                    }
                    bool flag9 = dictionary["comment"];
                    if (flag9)
                    {
                        action(m_EventProduct, ctr.Comment);
                    }
                    bool flag10 = dictionary["lyrics"];
                    if (flag10)
                    {
                        // The null-conditional means a missing InitMock result sets the lyrics
                        // text to null.
                        action(m_DicProduct, ctr.InitMock()?.NewValue());
                    }
                    // A picture is taken only when it is enabled and its path is non-blank and
                    // names an existing file. It is then added with replacement, so the current
                    // covers are cleared first.
                    bool flag11 = dictionary["picture"] && ctr.InstantiateMock() != null && !string.IsNullOrWhiteSpace(ctr.InstantiateMock().CloneValue()) && File.Exists(ctr.InstantiateMock().CloneValue());
                    if (flag11)
                    {
                        RunTemplate(ctr.InstantiateMock().CloneValue(), true);
                    }
                    // When the year is enabled but the result has no year, a ConnectionServiceID
                    // runs AddTemplate to fill it in.
                    bool flag12 = dictionary["year"] && string.IsNullOrWhiteSpace(ctr.StartPrinter());
                    if (flag12)
                    {
                        ConnectionServiceID connectionServiceID = new ConnectionServiceID(NewProperty());
                        connectionServiceID.OrderParser(Resources.PublishAttribute());
                        ConnectionServiceID fm2 = connectionServiceID;
                        AddTemplate(ctr, fm2);
                        fm2.ConnectParser();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the current cover and resets the index to 0 instead of moving to a neighbour.
        /// For example, removing index 2 of 3 leaves 2 covers and shows "1/2".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MapTemplate(object instance, EventArgs visitor)
        {
            List<StructCustomer.ExpressionServiceID> list = ConcatTemplate();
            bool flag = list.Any();
            if (flag)
            {
                list.RemoveAt(_ValueProduct);
                _ValueProduct = 0;
            }
            else
            {
                // When there are no covers left to remove, mockProduct is dropped so the preview
                // no longer treats a shared list as present.
                bool flag2 = mockProduct != null;
                if (flag2)
                {
                    mockProduct = null;
                }
            }
            CheckTemplate();
        }

        /// <summary>
        /// Passes true to ReflectError.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PublishTemplate(object first, EventArgs selection)
        {
            ReflectError(true);
        }
    }
}
