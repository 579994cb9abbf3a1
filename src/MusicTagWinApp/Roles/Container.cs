/*
 * Turns a details-view list into an owner-drawn grid with in-place cell editing, controls embedded
 * in cells, a select-all checkbox in the header and click-to-sort columns. A double-click works
 * out which cell was hit, records its row, column and sub-item in shared fields, and opens either
 * the column's own editor or one shared text box over that cell. Enter, losing focus or a combo
 * selection writes the value back and clears the row's Tag. That Tag is also the marker the hover
 * handler uses to repaint a row once. Column clicks pick one of four nested comparers, each of
 * which orders cells as numbers, then dates, then text.
 */
using MusicTag.Candidates;
using MusicTagWinApp.Common;
using MusicTagWinApp.Exporters;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Stubs;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MusicTag.Consumers;
using MusicTagWinApp.Containers;
using MusicTag.Bridges;
using MusicTag.Services;

namespace MusicTagWinApp.Roles
{
    partial class Container:MusicTagWinApp.Exporters.ProccesorTokenExporter
    {
        /// <summary>
        /// Pairs of embedded control and host cell, added by ResetQueue and removed by WriteQueue;
        /// PlaceQueue walks them to keep each control over its cell.
        /// </summary>
        private ArrayList m_Decorator;
        /// <summary>
        /// Index of the column currently sorted on, or -1 before any sort. A second click on the
        /// same column reverses the order, and the painter fills this column with m_Producer.
        /// </summary>
        private int _Model;
        /// <summary>
        /// Column index of the cell last hit by a double-click. ViewQueue treats 0 as an edit of
        /// the row itself and any other value as an edit of a sub-item.
        /// </summary>
        private int account;
        /// <summary>
        /// Padding in pixels between an embedded control and its cell's edges; starts at 4 and is
        /// read and set through OrderQueue and FindQueue.
        /// </summary>
        private int _Dic;
        /// <summary>
        /// Background for the sorted column when full-row select is on.
        /// </summary>
        private Brush m_Producer;
        /// <summary>
        /// Fill for selected rows while the list has focus, or while HideSelection is set.
        /// </summary>
        private Brush request;
        /// <summary>
        /// Fill for selected rows when HideSelection is off and the list has lost focus.
        /// </summary>
        private Brush _Map;
        /// <summary>
        /// Single text box reused for every cell whose column supplies no editor of its own. It is
        /// hidden until a double-click moves it over a cell.
        /// </summary>
        private TextBox info;
        /// <summary>
        /// Sub-item being edited; the commit handlers write the edited text into it.
        /// </summary>
        private ListViewItem.ListViewSubItem _Listener;
        /// <summary>
        /// Row being edited; its Tag is set to null when an edit ends, so the next hover repaints
        /// it.
        /// </summary>
        private ListViewItem _Comparator;
        /// <summary>
        /// Backing field for ConnectQueue; while false, column clicks only act on the header
        /// checkbox.
        /// </summary>
        private bool _Predicate;

        /// <summary>
        /// When true, clicking a column header sorts the rows by that column.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Enable sort")]
        public bool ConnectQueue { get => _Predicate; set => _Predicate = value; }

        /// <summary>
        /// Hooks every mouse, draw and column event the grid relies on, then adds the hidden shared
        /// editor as a child control. OwnerDraw must be set, because DrawColumnHeader and
        /// DrawSubItem fire only in owner-draw mode. Details view is needed for columns and
        /// sub-items to exist at all.
        /// </summary>
        public Container() : base()
        {
            _Dic = 4;
            m_Decorator = new ArrayList();
            _Model = -1;
            m_Producer = SystemBrushes.ControlLight;
            request = SystemBrushes.Highlight;
            _Map = SystemBrushes.Control;
            OwnerDraw = true;
            View = View.Details;
            this.MouseDown += new MouseEventHandler(CustomizeQueue);
            this.MouseDoubleClick += new MouseEventHandler(RemoveQueue);
            DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(VerifyQueue);
            DrawSubItem += new DrawListViewSubItemEventHandler(ListQueue);
            this.MouseMove += new MouseEventHandler(AwakeQueue);
            ColumnClick += new ColumnClickEventHandler(CalcQueue);
            info = new TextBox();
            info.Visible = false;
            this.Controls.Add(info);
            info.Leave += new EventHandler(InitQueue);
            info.KeyPress += new KeyPressEventHandler(LoginQueue);
        }

        /// <summary>
        /// Win32 SendMessage. MapQueue uses it to send the list view a scroll request.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        extern static bool VisitQueue(IntPtr ident, UInt32 maxtoken, Int32 filter_end, Int32 insertVISITOR2At);
        /// <summary>
        /// On WM_PAINT (0xf) embedded controls are moved into place before the base painting runs.
        /// WM_HSCROLL, WM_VSCROLL and WM_MOUSEWHEEL pull focus back to the list, so an open editor
        /// gets Leave, commits and hides instead of floating over rows that have scrolled away.
        /// </summary>
        protected override void WndProc(ref Message info)
        {
            if (info.Msg == 0xf)
                PlaceQueue();
            if (info.Msg == 0x114 || info.Msg == 0x115

                || info.Msg == 0x20a)
            {
                this.Focus();
            }
            base.WndProc(ref info);
        }

        /// <summary>
        /// Moves each embedded control onto its cell. Under Mono the rows are painted by an inner
        /// control and the list gets no WM_PAINT, so the cell painter (ListQueue) calls this too.
        /// </summary>
        private void PlaceQueue()
        {
            // Bounds of the host cell are read fresh on every pass, so after scrolling or resizing
            // a column the controls follow their cells.
            foreach (DefinitionStub item in m_Decorator)
            {
                Rectangle rect = item.schemaStub.Bounds;
                // A cell counts as on screen only if its top lies strictly between 0 and the
                // client height; a row at Y 0 or below the bottom edge has its control hidden.
                if (rect.Y > 0 && rect.Y < this.ClientRectangle.Height)
                {
                    item.roleStub.Visible = true;
                    // A combo box keeps its own height and is centred vertically. For example, a
                    // cell at Y 40 with height 24 and a combo of height 21 gives Y 40 + (3 / 2) =
                    // 41, and width is the cell width minus twice the padding.
                    if (item.roleStub is ComboBox combo)
                    {
                        combo.Bounds = new Rectangle(rect.X + _Dic,
                                                    rect.Y + (rect.Height - combo.Height) / 2,
                                                    rect.Width - 2 * _Dic,
                                                    combo.Height);
                    }
                    else
                    {
                        // Any other control is inset by the padding on all four sides. With the
                        // default 4, a 100 by 24 cell gives an 92 by 16 control.
                        item.roleStub.Bounds = new Rectangle(rect.X + _Dic,
                                                    rect.Y + _Dic,
                                                    rect.Width - 2 * _Dic,
                                                    rect.Height - 2 * _Dic);
                    }
                }
                else
                {
                    item.roleStub.Visible = false;
                }
            }
        }

        /// <summary>
        /// Sends LVM_SCROLL (0x1014) to scroll the list by the given horizontal and vertical pixel
        /// amounts.
        /// </summary>
        private void MapQueue(int infoPosition, int custmax)
        {
            VisitQueue(this.Handle, 0x1014, infoPosition, custmax);
        }

        /// <summary>
        /// Embeds a control in a cell: it becomes a child of the list, the cell is told about it
        /// through SortQueue, and the pair is stored so that PlaceQueue positions it and WriteQueue
        /// can remove it.
        /// </summary>
        public void ResetQueue(Control item, UtilsTagListener col)
        {
            this.Controls.Add(item);
            col.SortQueue(item);

            m_Decorator.Add(new DefinitionStub
            {
                roleStub = item,
                schemaStub = col
            });
        }

        /// <summary>
        /// Removes the first control embedded in the given cell, tells the cell through
        /// SortQueue(null), and detaches and disposes the control. The break is required because
        /// the ArrayList has just changed, and the foreach enumerator would throw on its next step.
        /// A cell with no embedded control is left as is.
        /// </summary>
        public void WriteQueue(UtilsTagListener last)
        {
            foreach (DefinitionStub item in m_Decorator)
            {
                if (item.schemaStub == last)
                {
                    m_Decorator.Remove(item);
                    last.SortQueue(null);
                    this.Controls.Remove(item.roleStub);
                    item.roleStub.Dispose();
                    break;
                }
            }
        }

        /// <summary>
        /// Current padding around embedded controls; a new value set through FindQueue applies on
        /// the next PlaceQueue pass.
        /// </summary>
        public int OrderQueue()
        {
            return _Dic;
        }

        public void FindQueue(int value)
        {
            _Dic = value;
        }
        /// <summary>
        /// Read and replace the sorted-column brush and the focused selection brush; they take
        /// effect on the next repaint.
        /// </summary>
        public Brush CallQueue() { return m_Producer; }
        public void FlushQueue(Brush value) { m_Producer = value; }
        public Brush PostQueue() { return request; }
        public void PrintQueue(Brush i) { request = i; }

        /// <summary>
        /// Enter in the shared text box commits its text to the edited sub-item and hides the box.
        /// Other keys pass through to normal editing.
        /// </summary>
        private void LoginQueue(object def, KeyPressEventArgs second)
        {
            if (second.KeyChar == '\r')
            {
                _Listener.Text = info.Text;
                info.Visible = false;
                _Comparator.Tag = null;
            }
        }

        /// <summary>
        /// Leave handler for the shared text box and for column-supplied editors. It commits the
        /// sender's text and hides it, then clears the row's Tag so hover repaints resume.
        /// </summary>
        private void InitQueue(object i, EventArgs cont)
        {
            if (i is Control ctrl)
            {
                _Listener.Text = ctrl.Text;
                ctrl.Visible = false;
            }
            _Comparator.Tag = null;
        }

        /// <summary>
        /// On any mouse press over a cell whose left edge is scrolled past the list's left edge,
        /// scrolls horizontally by that negative offset so the whole cell comes into view. Cells
        /// already fully visible, and clicks on no cell, return early.
        /// </summary>
        private void CustomizeQueue(object key, MouseEventArgs attr)
        {
            ListViewItem.ListViewSubItem ViewSubItem = this.HitTest(attr.X, attr.Y).SubItem;

            if (ViewSubItem is null)
                return;
            int dicstart = ViewSubItem.Bounds.Left;
            if (dicstart >= 0)
                return;
            MapQueue(dicstart, 0);
        }

        private void RemoveQueue(object i, MouseEventArgs visitor)
        {
            IdentifierContainerCandidate idcand;
            int dicstart,cbIndex;
            Control cb;

            // Only rows of the candidate type can be edited; a double-click on another row type or
            // on empty space does nothing.
            idcand = this.GetItemAt(visitor.X, visitor.Y) as IdentifierContainerCandidate;

            if(idcand is null)
            {
                return;
            }

            _Comparator = idcand;

            Rectangle idcandRect = idcand.Bounds;
            // Finds the column under the pointer by adding column widths to the row's left edge.
            // For example, with the row left at -10, widths 100 and 80 and a click at X 120: after
            // column 0 the sum is 90, not past 120; after column 1 it is 170, which is past 120,
            // so the width is taken back off to get 90 as the cell's left and column 1 is chosen.
            dicstart = idcandRect.Left;

            for (cbIndex = 0; cbIndex < this.Columns.Count; cbIndex++ )
            {
                 dicstart += this.Columns[cbIndex].Width;
                if(dicstart > visitor.X)
                {
                    dicstart -= this.Columns[cbIndex].Width;
                    _Listener = idcand.SubItems[cbIndex];
                    account = cbIndex;
                    break;
                }
            }

            // The click lay to the right of the last column, so no cell was hit.
            if (cbIndex >= this.Columns.Count)
            {
                return;
            }

            // Only columns of the shared attribute type offer editing; plain column headers are
            // left read-only.
            if (!(this.Columns[cbIndex] is Common.Attribute))
            {
                return;
            }

            Common.Attribute column = (Common.Attribute)this.Columns[cbIndex];
            if (column.GetType() == typeof(DicContainerConsumer))
            {
                DicContainerConsumer consumer = (DicContainerConsumer)column;
                if(consumer.DisableQueue() != null)
                {
                    cb = consumer.DisableQueue();
                    // A non-null Tag marks an editor not yet set up. It is added to the list once
                    // and its Tag cleared, so its handlers are attached only on its first use.
                    if (cb.Tag != null)
                    {
                        this.Controls.Add(cb);
                        cb.Tag = null;
                        if (cb is ComboBox)
                            ((ComboBox)cb).SelectedValueChanged += ViewQueue;
                        cb.Leave += InitQueue;
                    }
                    // The editor is laid over the cell with the column's width. If that is wider
                    // than the whole list it is cut to the client width, and it is filled with the
                    // cell's current text.
                    cb.Location = new Point(dicstart, idcandRect.Y);
                    cb.Width = this.Columns[cbIndex].Width;
                    if(cb.Width > this.Width)
                        cb.Width = this.ClientRectangle.Width;
                    cb.Text = _Listener.Text;
                    cb.Visible = true;
                    cb.BringToFront();
                    cb.Focus();
                }
                else
                {
                    // With no editor of its own, the column uses the shared text box, placed and
                    // sized the same way.
                    info.Location = new Point(dicstart, idcandRect.Y);
                    info.Width = this.Columns[cbIndex].Width;
                    if(info.Width > this.Width)
                        info.Width = this.ClientRectangle.Width;
                    info.Text = _Listener.Text;
                    info.Visible = true;
                    info.BringToFront();
                    info.Focus();
                }
            }
            else if(column.GetType() == typeof(Bridge) && ((Bridge)column).QueryQueue())
            {
                FactorySystemContainer stub = (FactorySystemContainer)_Listener;
                if (stub.CountQueue())
                {
                    stub.StartQueue(false);
                }
                else
                {
                    stub.StartQueue(true);
                }
                this.Invalidate(stub.Bounds);
            }
        }

        /// <summary>
        /// Commits a combo selection. A hidden combo is ignored, so value changes made while it is
        /// off screen do not write to any cell. The text is committed only after any typed payload
        /// below has been copied.
        /// </summary>
        private void ViewQueue(object last, EventArgs pred)
        {
            object val;
            ComboBox combobox = (ComboBox)last;

            if (!combobox.Visible)
            {
                return;
            }

            if (_Listener is null)
            {
                return;
            }

            // For this combo type the selected entry also carries a value that goes to the row
            // itself (column 0) or to the sub-item (other columns), depending on the item and
            // sub-item types.
            if (last.GetType() == typeof(WatcherRegistryBridge))
            {
                val = ((WatcherRegistryBridge)last).SelectedItem;

                if (val.GetType() == typeof(WatcherRegistryBridge.CollectionAccountComp))
                {
                    // Single-value entries: column 0 rows either take the value directly or have
                    // their list replaced by one element. Sub-items take it either by a direct
                    // call or as the only element of their list plus the entry's CollectError
                    // value.
                    WatcherRegistryBridge.CollectionAccountComp filter = (WatcherRegistryBridge.CollectionAccountComp)val;
                    if (account == 0)
                    {
                        if (_Comparator.GetType() == typeof(PrinterFieldInstance))
                        {
                            ((PrinterFieldInstance)_Comparator).CompareToken(filter.SetError());
                        }
                        else if (_Comparator.GetType() == typeof(ParamTokenExporter))
                        {
                            ParamTokenExporter stub = (ParamTokenExporter)_Comparator;
                            stub.ComputeToken().Clear();
                            stub.ComputeToken().AddRange(new object[] { filter.SetError() });
                        }
                    }
                    else
                    {
                        if (_Listener.GetType() == typeof(ComparatorGlobalService))
                        {
                            ((ComparatorGlobalService)_Listener).CancelQueue(filter.SetError());
                        }
                        else if (_Listener.GetType() == typeof(Filter))
                        {
                            Filter filter1 = (Filter)_Listener;
                            filter1.InvokeQueue().Clear();
                            filter1.InvokeQueue().Add(filter.SetError());
                            filter1.ValidateQueue(filter.CollectError());
                        }
                    }
                }
                else if (val.GetType() == typeof(WatcherRegistryBridge.ComparatorDescriptorAdapter))
                {
                    // Multi-value entries: the list form takes every element, and the single-value
                    // form takes the first element as an Image.
                    WatcherRegistryBridge.ComparatorDescriptorAdapter adapter = (WatcherRegistryBridge.ComparatorDescriptorAdapter)val;
                    if (account == 0)
                    {
                        if (_Comparator.GetType() == typeof(PrinterFieldInstance))
                        {
                            ((PrinterFieldInstance)_Comparator).CompareToken((Image)adapter.MoveError()[0]);
                        }
                        else if (_Comparator.GetType() == typeof(ParamTokenExporter))
                        {
                            ParamTokenExporter stub = (ParamTokenExporter)_Comparator;
                            stub.ComputeToken().Clear();
                            stub.ComputeToken().AddRange((ICollection)adapter.MoveError());
                        }
                    }
                    else
                    {
                        if (_Listener.GetType() == typeof(ComparatorGlobalService))
                        {
                            if (adapter.MoveError() != null)
                            {
                                ((ComparatorGlobalService)_Listener).CancelQueue((Image)adapter.MoveError()[0]);
                            }
                        }
                        else if (_Listener.GetType() == typeof(Filter))
                        {
                            Filter filter1 = (Filter)_Listener;
                            filter1.InvokeQueue().Clear();
                            filter1.InvokeQueue().AddRange((ICollection)adapter.MoveError());
                            filter1.ValidateQueue(adapter.CollectError());
                        }
                    }
                }
            }

            // Whatever the entry type, the combo's visible text becomes the cell text. The combo
            // is then hidden and the row's Tag cleared, ending the edit.
            _Listener.Text = combobox.Text;
            combobox.Visible = false;
            _Comparator.Tag = null;
        }

        /// <summary>
        /// Hover repaint: the first time the pointer moves over a row whose Tag is null, the row is
        /// invalidated and tagged, so later moves over it cause no further repaints until an edit
        /// or a sort clears the Tag.
        /// </summary>
        private void AwakeQueue(object task, MouseEventArgs cfg)
        {
            ListViewItem item;

            item = this.GetItemAt(cfg.X, cfg.Y);
            if (item is null)
            {
                return;
            }
            if (item.Tag == null)
            {
                this.Invalidate(item.Bounds);
                item.Tag = "t";
            }
        }

        /// <summary>
        /// With checkboxes on, column 0's header shows a select-all checkbox whose state is the
        /// header Tag read as a boolean. A null Tag reads as false, and a Tag that cannot be
        /// converted throws and leaves it false. All other headers use default drawing.
        /// </summary>
        private void VerifyQueue(object spec, DrawListViewColumnHeaderEventArgs selection)
        {
            if (this.CheckBoxes && selection.ColumnIndex == 0)
            {
                selection.DrawBackground();
                bool check = false;
                try
                {
                    check = Convert.ToBoolean(selection.Header.Tag);
                }
                catch (Exception)
                {

                }
                CheckBoxRenderer.DrawCheckBox(selection.Graphics,
                    new Point(selection.Bounds.Left + 4, selection.Bounds.Top + DatabaseMapper.RateContainer(4f, false)),

                    check ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
            }
            else
            {
                selection.DrawDefault = true;
            }
        }


        /// <summary>
        /// Paints one cell. Checkbox column 0 is drawn by default. Otherwise the background is
        /// drawn, then under full-row select the sorted-column brush and the selection brush are
        /// layered, then an optional image and the text.
        /// </summary>
        private void ListQueue(object init, DrawListViewSubItemEventArgs col)
        {
            int iniBeginString = 0, itemBeginImage = 0;
            Image x;
            if (col.SubItem is UtilsTagListener)
                PlaceQueue();
            if (this.CheckBoxes && col.ColumnIndex == 0)
            {
                col.DrawDefault = true;
                return;
            }

            col.DrawBackground();
            if (FullRowSelect)
            {
                if (col.ColumnIndex == _Model)
                    col.Graphics.FillRectangle(m_Producer, col.Bounds);
                // Selection fill needs both the item state and membership in SelectedItems. The
                // unfocused brush is used only when HideSelection is off and the list lacks focus.
                if ((col.ItemState & ListViewItemStates.Selected) != 0 && this.SelectedItems.Contains(col.Item))
                    col.Graphics.FillRectangle(!this.HideSelection && !this.Focused ? _Map : request, col.Bounds);
            }
            // Text is centred vertically in the cell: a cell at Y 20, height 24, with a 14-pixel
            // font starts its text at 20 + 12 - 7 = 25.
            iniBeginString = col.Bounds.Y + col.Bounds.Height / 2 - col.SubItem.Font.Height / 2;
            itemBeginImage = col.Bounds.X + 2;
            // In column 0 an item of this type may have an image. It is drawn at the left and
            // centred vertically, and the text is moved right by the image width plus 2.
            if (col.ColumnIndex == 0)
            {
                IdentifierContainerCandidate indice = (IdentifierContainerCandidate)col.Item;
                if (indice.GetType() == typeof(PrinterFieldInstance))
                {
                    PrinterFieldInstance item = (PrinterFieldInstance)indice;
                    if (item.DeleteToken() != null)
                    {
                        x = item.DeleteToken();
                        col.Graphics.DrawImage(x, itemBeginImage, col.Bounds.Y + col.Bounds.Height / 2 - x.Height / 2, x.Width, x.Height);
                        itemBeginImage += x.Width + 2;
                    }
                }
                col.Graphics.DrawString(col.SubItem.Text, col.SubItem.Font, new SolidBrush(col.SubItem.ForeColor), itemBeginImage, iniBeginString);
            }
            else if(col.SubItem is Printer printer)
            {
                // Cells of this type draw their own decoration and return the X at which the text
                // must start.
                itemBeginImage = printer.DoDraw(col, itemBeginImage, Columns[col.ColumnIndex] as Common.Attribute);
                col.Graphics.DrawString(col.SubItem.Text, col.SubItem.Font, new SolidBrush(col.SubItem.ForeColor), itemBeginImage, iniBeginString);
            }
            else
                col.DrawDefault = true;
        }

        /// <summary>
        /// Header click. With checkboxes on, column 0 flips its select-all state, sets every row's
        /// Checked to match and repaints the whole list. Otherwise, if there are rows and sorting
        /// is enabled, the sort order and comparer are updated.
        /// </summary>
        private void CalcQueue(object instance, ColumnClickEventArgs token)
        {
            int i;
            if (this.CheckBoxes && token.Column == 0)
            {
                bool tag = false;
                try
                {
                    tag = Convert.ToBoolean(Columns[token.Column].Tag);
                }
                catch (Exception)
                {

                }
                Columns[token.Column].Tag = !tag;
                foreach (ListViewItem item in Items)
                {
                    item.Checked = !tag;
                }
                this.Invalidate();
                return;
            }
            if (this.Items.Count > 0 && ConnectQueue)
            {
                // Every header's arrow is cleared and every row's Tag reset before the new arrow
                // is set, so only one header shows an arrow and hover repaints start fresh after
                // the reorder.
                for (i = 0; i < this.Columns.Count; i++)
                {
                    this.Columns[i].ImageKey = null;
                }
                for (int j = 0; j < this.Items.Count; j++)
                {
                    this.Items[j].Tag = null;

                }
                // A repeat click on the sorted column toggles between ascending and descending; a
                // new column always starts ascending.
                if (token.Column == _Model)
                {
                    if (Sorting == SortOrder.Ascending)
                    {

                        Sorting = SortOrder.Descending;
                        Columns[token.Column].ImageKey = "down";
                    }
                    else
                    {
                        Sorting = SortOrder.Ascending;
                        Columns[token.Column].ImageKey = "up";
                    }

                }
                else
                {
                    _Model = token.Column;
                    Sorting = SortOrder.Ascending;
                    Columns[token.Column].ImageKey = "up";
                }
                if (_Model == 0)
                {
                    // The comparer is picked from the first row's exact type or the first cell's
                    // type, so all rows are assumed to share that type.
                    if (Items[0].GetType() == typeof(IdentifierContainerCandidate))
                        this.ListViewItemSorter = new InterpreterStub(token.Column, Sorting);
                    else
                        this.ListViewItemSorter = new SingletonStub(token.Column, Sorting);
                }
                else
                {
                    // The first row's cell in the sorted column decides the comparer: this
                    // sub-item type sorts on its own resolved value, and any other type sorts on
                    // its displayed text.
                    if (!(this.Items[0].SubItems[_Model] is Printer))
                        this.ListViewItemSorter = new RegStub(token.Column, Sorting);
                    else
                        this.ListViewItemSorter = new PrinterAccountComp(token.Column, Sorting);
                }
            }
        }


        internal static bool AwakeDispatcher()
        {
            return true;
        }

        internal static bool PushDispatcher()
        {
            return false;
        }

        /// <summary>
        /// Returns the enumerator of the given ArrayList.
        /// </summary>
        internal static object SetupDispatcher(object list)
        {
            return ((ArrayList)list).GetEnumerator();
        }

        internal static int PostDispatcher(object control)
        {
            return ((Control)control).Height;
        }

        internal static IntPtr InvokeDispatcher(object control)
        {
            return (IntPtr)((Control)control).Handle;
        }

        /// <summary>
        /// Subscribes the handler to the control's MouseDoubleClick event.
        /// </summary>
        internal static void RemoveDispatcher(object control, object handler)
        {
            ((Control)control).MouseDoubleClick += (MouseEventHandler)handler;
        }

        /// <summary>
        /// Subscribes the handler to the control's MouseMove event.
        /// </summary>
        internal static void DestroyDispatcher(object control, object handler)
        {
            ((Control)control).MouseMove += (MouseEventHandler)handler;
        }

        internal static void InsertDispatcher(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }

        internal static object DefineDispatcher(object control)
        {
            return (Control.ControlCollection)((Control)control).Controls;
        }

        internal static void ValidateDispatcher(object subItem, object text)
        {
            ((ListViewItem.ListViewSubItem)subItem).Text = (string)text;
        }

        internal static void RegisterDispatcher(object control, bool visible)
        {
            ((Control)control).Visible = visible;
        }

        internal static int CallDispatcher(object args)
        {
            return (int)((MouseEventArgs)args).X;
        }

        internal static object ChangeDispatcher(object columns, int index)
        {
            return ((ListView.ColumnHeaderCollection)columns)[index];
        }

        /// <summary>
        /// Subscribes the handler to the list control's SelectedValueChanged event.
        /// </summary>
        internal static void ConcatDispatcher(object listControl, object handler)
        {
            ((ListControl)listControl).SelectedValueChanged += (EventHandler)handler;
        }

        internal static void VisitDispatcher(object control, Point location)
        {
            ((Control)control).Location = (Point)location;
        }

        internal static void InitDispatcher(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        internal static void GetDispatcher(object control)
        {
            ((Control)control).BringToFront();
        }

        internal static Type MoveDispatcher(RuntimeTypeHandle handle)
        {
            return (Type)Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Compares two Type objects with ==.
        /// </summary>
        internal static bool RestartDispatcher(Type left, Type right)
        {
            return (bool)(left == right);
        }

        /// <summary>
        /// Returns the item's token list as an ArrayList.
        /// </summary>
        internal static object PrintDispatcher(object exporter)
        {
            return (ArrayList)((ParamTokenExporter)exporter).ComputeToken();
        }

        internal static void IncludeDispatcher(object list, object items)
        {
            ((ArrayList)list).AddRange((ICollection)items);
        }

        internal static object CancelDispatcher(object comp)
        {
            return ((WatcherRegistryBridge.CollectionAccountComp)comp).SetError();
        }

        internal static object InstantiateDispatcher(object adapter)
        {
            return (object)((WatcherRegistryBridge.ComparatorDescriptorAdapter)adapter).MoveError();
        }

        internal static object PublishDispatcher(object listView, int x, int y)
        {
            return ((ListView)listView).GetItemAt(x, y);
        }

        internal static int ReadDispatcher(object args)
        {
            return (int)((DrawListViewColumnHeaderEventArgs)args).ColumnIndex;
        }

        internal static object CalcDispatcher(object header)
        {
            return ((ColumnHeader)header).Tag;
        }

        internal static object QueryDispatcher(object args)
        {
            return ((DrawListViewColumnHeaderEventArgs)args).Graphics;
        }

        internal static void ResolveDispatcher(object graphics, Point location, System.Windows.Forms.VisualStyles.CheckBoxState state)
        {
            CheckBoxRenderer.DrawCheckBox((Graphics)graphics, location, state);
        }

        internal static object PopDispatcher(object listView)
        {
            return (object)((ListView)listView).SelectedItems;
        }

        internal static object SelectDispatcher(object args)
        {
            return ((DrawListViewSubItemEventArgs)args).SubItem;
        }

        internal static object AssetDispatcher(object subItem)
        {
            return ((ListViewItem.ListViewSubItem)subItem).Font;
        }

        /// <summary>
        /// Forwards a sub-item draw call and returns the X at which text should start.
        /// </summary>
        internal static int TestDispatcher(object printer, object args, int idx_counter, object column)
        {
            return (int)((Printer)printer).DoDraw((DrawListViewSubItemEventArgs)args, idx_counter, (Common.Attribute)column);
        }

        internal static object StopDispatcher(object args)
        {
            return (object)((DrawListViewSubItemEventArgs)args).Graphics;
        }

        internal static Color CollectDispatcher(object subItem)
        {
            return ((ListViewItem.ListViewSubItem)subItem).ForeColor;
        }

        internal static int ResetDispatcher(object args)
        {
            return (int)((ColumnClickEventArgs)args).Column;
        }

        internal static object LoginDispatcher(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        internal static object LogoutDispatcher(object listView)
        {
            return (object)((ListView)listView).Items;
        }

        internal static void RunDispatcher(object header, object key)
        {
            ((ColumnHeader)header).ImageKey = (string)key;
        }

        internal static object NewDispatcher(object items, int index)
        {
            return ((ListView.ListViewItemCollection)items)[index];
        }

        partial class RegStub : IComparer
        {
            int m_CodeStub;
            SortOrder templateStub;

            public RegStub(int column, SortOrder order)
            {
                m_CodeStub = column;
                templateStub = order;
            }

            /// <summary>
            /// Text is tried first as decimals, then as dates, then compared as culture-aware
            /// strings. A pair falls through unless both sides parse, so "10" and "9" order as 10
            /// after 9, while "10" and "abc" are compared as strings.
            /// </summary>
            public int Compare(object instance, object selection)
            {
                int x = 0;
                string tag_i, tag_2;

                tag_i = ((ListViewItem)instance).SubItems[m_CodeStub].Text;
                tag_2 = ((ListViewItem)selection).SubItems[m_CodeStub].Text;
                decimal res, res2;
                if (decimal.TryParse(tag_i, out res) && decimal.TryParse(tag_2, out res2))
                {
                    x = decimal.Compare(res, res2);
                }
                else
                {
                    DateTime res3, res4;
                    if (DateTime.TryParse(tag_i, out res3) && DateTime.TryParse(tag_2, out res4))
                    {
                        x = DateTime.Compare(res3, res4);
                    }
                    else
                    {
                        x = string.Compare(tag_i, tag_2);
                    }
                }

                // Descending order negates the result.
                if (templateStub == SortOrder.Descending)
                    x *= -1;

                return x;
            }

            internal static bool CountVal()
            {
                return true;
            }

            internal static bool EnableVal()
            {
                return false;
            }

            internal static object RevertVal(object subItems, int index)
            {
                return ((ListViewItem.ListViewSubItemCollection)subItems)[index];
            }
        }

        partial class PrinterAccountComp : IComparer
        {
            int m_WorkerStub;
            SortOrder m_MockStub;

            public PrinterAccountComp(int column, SortOrder order)
            {
                m_WorkerStub = column;
                m_MockStub = order;
            }

            public int Compare(object def, object vis)
            {
                int re = 0;

                string tag_i = ((Printer)((ListViewItem)def).SubItems[m_WorkerStub]).ResolveQueue();
                string tag_2 = ((Printer)((ListViewItem)vis).SubItems[m_WorkerStub]).ResolveQueue();
                decimal res, res2;
                if (decimal.TryParse(tag_i, out res) && decimal.TryParse(tag_2, out res2))
                {
                    re = decimal.Compare(res, res2);
                }
                else
                {
                    DateTime res3, res4;
                    if (DateTime.TryParse(tag_i, out res3) && DateTime.TryParse(tag_2, out res4))
                    {
                        re = DateTime.Compare(res3, res4);
                    }
                    else
                    {
                        re = string.Compare(tag_i, tag_2);
                    }
                }

                if (m_MockStub == SortOrder.Descending)
                    re *= -1;

                return re;
            }

            internal static bool PrepareRole()
            {
                return true;
            }

            internal static bool ExcludeRole()
            {
                return false;
            }
        }

        partial class InterpreterStub : IComparer
        {
            int m_TokenizerStub;
            SortOrder authenticationStub;

            public InterpreterStub(int column, SortOrder order)
            {
                m_TokenizerStub = column;
                authenticationStub = order;
            }

            public int Compare(object instance, object cust)
            {
                int re = 0;

                string tag_i = ((ListViewItem)instance).Text;
                string tag_2 = (string)((ListViewItem)cust).Text;
                decimal res, res2;
                if (decimal.TryParse(tag_i, out res) && decimal.TryParse(tag_2, out res2))
                {
                    re = decimal.Compare(res, res2);
                }
                else
                {
                    DateTime res3, res4;
                    if (DateTime.TryParse(tag_i, out res3) && DateTime.TryParse(tag_2, out res4))
                    {
                        re = DateTime.Compare(res3, res4);
                    }
                    else
                    {
                        re = string.Compare(tag_i, tag_2);
                    }
                }

                if (authenticationStub == SortOrder.Descending)
                    re *= -1;

                return re;
            }

            internal static bool FindRole()
            {
                return true;
            }

            internal static bool SortRole()
            {
                return false;
            }

            internal static object SearchRole(object item)
            {
                return ((ListViewItem)item).Text;
            }
        }

        partial class SingletonStub : IComparer
        {
            int _PageStub;
            SortOrder m_ComposerStub;

            public SingletonStub(int column, SortOrder order)
            {
                _PageStub = column;
                m_ComposerStub = order;
            }

            public int Compare(object init, object col)
            {
                int re = 0;

                string tag_i = ((IdentifierContainerCandidate)init).PopToken();
                string tag_2 = ((IdentifierContainerCandidate)col).PopToken();
                decimal res, res2;
                if (decimal.TryParse(tag_i, out res) && decimal.TryParse(tag_2, out res2))
                {
                    re = decimal.Compare(res, res2);
                }
                else
                {
                    DateTime res3, res4;
                    if (DateTime.TryParse(tag_i, out res3) && DateTime.TryParse(tag_2, out res4))
                    {
                        re = DateTime.Compare(res3, res4);
                    }
                    else
                    {
                        re = string.Compare(tag_i, tag_2);
                    }
                }

                if (m_ComposerStub == SortOrder.Descending)
                    re *= -1;

                return re;
            }

            internal static bool InterruptRole()
            {
                return true;
            }

            internal static bool PatchRole()
            {
                return false;
            }
        }

        /// <summary>
        /// Pairs a control placed over a list cell with that cell.
        /// </summary>
        struct DefinitionStub
        {
            /// <summary>
            /// The control drawn over the cell.
            /// </summary>
            public Control roleStub;
            /// <summary>
            /// The cell that hosts the control; PlaceQueue reads its Bounds and WriteQueue searches
            /// by it.
            /// </summary>
            public UtilsTagListener schemaStub;
        }
    }
}
