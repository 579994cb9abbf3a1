/*
 * Extends a list control into an owner-drawn, details-view grid that can host child controls over
 * rows, edit cells in place and sort by clicking a column header. Embedded controls are registered
 * with a Composer and are repositioned or hidden in WndProc whenever the message number checked
 * there arrives. A double-click finds the clicked column and either shows that column's own
 * editor, the shared text box, or flips a check-style cell. The editor handlers then write the
 * value back into the remembered item and sub-item. Header clicks pick one of four nested
 * comparers from the type of the first row, and the draw handlers shade the sort column and
 * selection. The Common namespace holds the column header types that carry the per-column editor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Collections.Generic;
using MusicTagWinApp.Bridges;
using MusicTagWinApp.Common;
using MusicTag.Annotations;
using MusicTag.Definitions;
using MusicTagWinApp.Serialization;
using MusicTagWinApp.Messages;

namespace MusicTagWinApp.Consumers
{
    class Queue : TemplateInterceptorAnnotation
    {
        /// <summary>
        /// Shared fallback editor for columns that are Proxy but carry no editor of their own. It
        /// is created hidden in the constructor and is only shown and moved by the double-click
        /// handler.
        /// </summary>
        TextBox _EditBox;

        /// <summary>
        /// Index of the column last sorted, or -1 before any sort. Queue_DrawSubItem compares
        /// against it to shade that column when FullRowSelect is on.
        /// </summary>
        int _SortColumn;

        /// <summary>
        /// Fill brushes used by Queue_DrawSubItem. They start as system brushes, and the first two
        /// can be swapped through CalculateInstance and ListInstance.
        /// </summary>
        Brush _SortColumnBrush, _HighlightBrush, _InactiveSelectionBrush;

        /// <summary>
        /// Gates header-click sorting in Queue_ColumnClick. When false, clicks still toggle the
        /// check column but never sort.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Enable sort")]
        public bool SearchInstance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _Sortable; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _Sortable = value; }
        }

        /// <summary>
        /// Cell, row and column captured by the last double-click. The editor handlers later write
        /// into them, so they must be set before any editor becomes visible.
        /// </summary>
        ListViewItem.ListViewSubItem _EditSubItem;

        ListViewItem _EditItem;



        int _EditColumn;
        /// <summary>
        /// Inset in pixels between a row's bounds and the control embedded over it. It is read and
        /// written through ReadInstance and CustomizeInstance.
        /// </summary>
        int _EmbeddedPadding ;

        /// <summary>
        /// Boxed EmbeddedControl entries. Each one pairs a hosted control with the Composer that
        /// supplies its row bounds.
        /// </summary>
        ArrayList _EmbeddedControls ;


        //------------------Methods-------------
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern bool SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {

            // For this message, every registered control is laid out again from its owner's
            // current bounds. A control is shown only while its row's top edge lies strictly
            // between 0 and the client height; otherwise it is hidden.
            if (m.Msg == (int)0x0f)
            {
                foreach (EmbeddedControl embedded in _EmbeddedControls)
                {
                    System.Drawing.Rectangle r = embedded.Owner.Bounds;
                    if ((r.Y > 0) && (r.Y < this.ClientRectangle.Height))
                    {
                        embedded.Ctrl.Visible = true;
                        if (embedded.Ctrl is ComboBox)
                        {

                            // A ComboBox keeps its own height and is centred vertically. Integer
                            // division truncates, so with a row of height 20 and a combo of height
                            // 21 the offset is (20-21)/2 = 0, and the combo sits at the row top.
                            ComboBox combo = (ComboBox)embedded.Ctrl;
                            combo.Bounds = new System.Drawing.Rectangle(r.X + _EmbeddedPadding, r.Y + (r.Height - combo.Height) / 2, r.Width - (2 * _EmbeddedPadding), combo.Height);

                        }
                        else
                        {
                            // Other controls fill the row minus the padding on all sides. For
                            // example, a row (10,40,100,20) with padding 4 becomes (14,44,92,12).
                            embedded.Ctrl.Bounds = new System.Drawing.Rectangle(r.X + _EmbeddedPadding, r.Y + _EmbeddedPadding, r.Width - (2 * _EmbeddedPadding),
                                                       r.Height - (2 * _EmbeddedPadding));

                        }

                    }
                    else
                    {
                        embedded.Ctrl.Visible = false;
                    }

                }
            }

            // For these three messages the list takes focus before the default handling. Any
            // visible editor child then loses focus and raises Leave, which commits its text
            // through Editor_Leave.
            switch (m.Msg)
            {
                case (int)0x114:
                case (int)0x115:
                case (int)0x020A:
                    this.Focus();
                    break;
            }
            base.WndProc(ref m);

        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ScrollList(int dx, int dy)
        {
            // Forwards the pixel offsets to the native list through SendMessage. Queue_MouseDown
            // uses it to scroll horizontally.
            SendMessage(this.Handle, 0x1014, dx, dy);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Queue() : base()
        {
            // Defaults: 4 px padding, no sort column yet, and system brushes for shading.
            // OwnerDraw must be on, or the DrawColumnHeader and DrawSubItem handlers wired below
            // never run.
            _EmbeddedPadding = 4;

            _EmbeddedControls = new ArrayList();

            _SortColumn = -1;

            _SortColumnBrush = SystemBrushes.ControlLight;

            _HighlightBrush = SystemBrushes.Highlight;

            _InactiveSelectionBrush = SystemBrushes.Control;

            OwnerDraw = true;
            View = View.Details;

            this.MouseDown += new MouseEventHandler(Queue_MouseDown);

            this.MouseDoubleClick += new MouseEventHandler(Queue_MouseDoubleClick);

            DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(Queue_DrawColumnHeader);

            DrawSubItem += new DrawListViewSubItemEventHandler(Queue_DrawSubItem);

            this.MouseMove += new MouseEventHandler(Queue_MouseMove);

            ColumnClick += new ColumnClickEventHandler(Queue_ColumnClick);

            // The shared text box is a hidden child of the list. Enter and Leave both commit its
            // text to _EditSubItem.
            _EditBox = new TextBox();
            _EditBox.Visible = false;
            this.Controls.Add(_EditBox);
            _EditBox.Leave += new EventHandler(Editor_Leave);
            _EditBox.KeyPress += new KeyPressEventHandler(EditBox_KeyPress);

        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitInstance(Control i, Composer ord)
        {

            // The control becomes a child of the list, and the Composer is handed the control.
            // WndProc later places the control using the Composer's Bounds.
            this.Controls.Add(i);
            ord.PrepareInstance(i);

            EmbeddedControl member;

            member.Ctrl = i;
            member.Owner = ord;
            _EmbeddedControls.Add(member);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddInstance(Composer v)
        {
            // Removes the entry whose owner is v, despite the name. The control to remove and
            // dispose comes from v.CloneInstance(), not from the stored entry. The loop stops at
            // the first match, and nothing happens if v was never registered.
            Control ctrl = v.CloneInstance();

            for (int i = 0; i < _EmbeddedControls.Count; i++)
                if (((EmbeddedControl)_EmbeddedControls[i]).Owner == v)
                {
                    _EmbeddedControls.RemoveAt(i);
                    // The Composer is given null in place of the control before the control is
                    // removed from Controls and disposed.
                    v.PrepareInstance(null);
                    this.Controls.Remove(ctrl);
                    ctrl.Dispose();
                    break;
                }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ReadInstance()
        {
            // Plain accessors for the embedded padding and the two replaceable brushes. New values
            // take effect on the next layout or repaint.
            return _EmbeddedPadding;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CustomizeInstance(int initmax)
        {
            _EmbeddedPadding = initmax;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Brush PushInstance()
        {
            return _SortColumnBrush;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CalculateInstance(Brush item)
        {
            _SortColumnBrush = item;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Brush IncludeInstance()
        {
            return _HighlightBrush;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ListInstance(Brush asset)
        {
            _HighlightBrush = asset;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void EditBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter commits. The text goes to the cell chosen by the last double-click, the
            // box hides, and the row's Tag is cleared so the next hover repaints it.
            if (e.KeyChar == (char)Keys.Return)
            {
                _EditSubItem.Text = _EditBox.Text;
                _EditBox.Visible = false;
                _EditItem.Tag = null;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Editor_Leave(object sender, EventArgs e)
        {
            // Shared Leave handler for the text box and for column editors, so whichever control
            // lost focus supplies the text. It relies on _EditSubItem and _EditItem having been
            // set by a double-click.
            Control editor = (Control)sender;
            _EditSubItem.Text = editor.Text;
            editor.Visible = false;
            _EditItem.Tag = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Queue_MouseDown(object sender, MouseEventArgs e)
        {
            // When the pressed cell starts left of the visible area, the list scrolls by that
            // negative offset. For example, a Left of -40 scrolls 40 px left, so the cell's left
            // edge comes into view.
            ListViewHitTestInfo hit = this.HitTest(e.X, e.Y);
            if (hit.SubItem == null) return;
            int left = hit.SubItem.Bounds.Left;
            if (left < 0)
            {
                ScrollList(left, 0);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Queue_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            // Only Merchant rows can be edited; a double-click elsewhere does nothing. The row is
            // remembered even if the click then falls outside every column.
            Merchant item = GetItemAt(e.X, e.Y) as Merchant;
            if (item == null) return;
            _EditItem = item;
            int x = item.Bounds.Left;
            int column;
            // The column is found by summing widths from the row's left edge until the sum passes
            // the click. For example, with Left 0, widths 100 and 80, and a click at x 130: 100
            // does not pass, 180 does, so the column is 1 and x steps back to 100, that column's
            // left edge.
            for (column = 0; column < Columns.Count; column++)
            {
                x += Columns[column].Width;
                if (x > e.X)
                {
                    x -= Columns[column].Width;
                    _EditSubItem = item.SubItems[column];
                    _EditColumn = column;
                    break;
                }
            }

            // The column must be a Predicate; only the exact types Proxy and Client get handled
            // below.
            if (column >= Columns.Count) return;
            if (!(Columns[column] is Predicate)) return;
            Predicate col = (Predicate)Columns[column];
            if (col.GetType() == typeof(Proxy))
            {
                Proxy edit = (Proxy)col;
                if (edit.DeleteInstance() != null)
                {
                    Control editor = edit.DeleteInstance();

                    // A non-null Tag marks an editor that has not yet been attached.
                    // Proxy.ManageInstance sets it to "not_init", so the editor is added to
                    // Controls and its handlers are hooked only once, on first use.
                    if (editor.Tag != null)
                    {
                        this.Controls.Add(editor);
                        editor.Tag = null;
                        if (editor is ComboBox) ((ComboBox)editor).SelectedValueChanged += new EventHandler(Editor_SelectedValueChanged);
                        editor.Leave += new EventHandler(Editor_Leave);
                    }
                    // The editor is placed over the cell, at the column's left edge and the row's
                    // top. It takes the column width, but falls back to the client width when the
                    // column is wider than the list.
                    editor.Location = new Point(x, GetItemRect(this.Items.IndexOf(item)).Y);

                    editor.Width = Columns[column].Width;
                    if (editor.Width > this.Width) editor.Width = this.ClientRectangle.Width;
                    // The text is set before the editor becomes visible.
                    // Editor_SelectedValueChanged ignores hidden senders, so a combo that fires
                    // while its text is being set does not commit early.
                    editor.Text = _EditSubItem.Text;
                    editor.Visible = true;
                    editor.BringToFront();
                    editor.Focus();
                }
                else
                {
                    // No editor was given for this column, so the shared text box is laid out the
                    // same way instead.
                    _EditBox.Location = new Point(x, GetItemRect(this.Items.IndexOf(item)).Y);

                    _EditBox.Width = Columns[column].Width;
                    if (_EditBox.Width > this.Width) _EditBox.Width = this.ClientRectangle.Width;
                    _EditBox.Text = _EditSubItem.Text;
                    _EditBox.Visible = true;
                    _EditBox.BringToFront();
                    _EditBox.Focus();
                }

            }
            else if (col.GetType() == typeof(Client))
            {
                Client checkColumn = (Client)col;
                // For a Client column with CallInstance true, the cell is treated as a
                // MapperMessage and its state is flipped: RegisterInstance true leads to
                // RunInstance(false), and vice versa. Only the cell's bounds are then repainted.
                if (checkColumn.CallInstance())
                {
                    MapperMessage checkSubItem = (MapperMessage)_EditSubItem;
                    if (checkSubItem.RegisterInstance())
                    {
                        checkSubItem.RunInstance(false);
                    }
                    else
                    {
                        checkSubItem.RunInstance(true);
                    }
                    this.Invalidate(checkSubItem.Bounds);
                }
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Editor_SelectedValueChanged(object sender, EventArgs e)
        {

            // Hidden senders are ignored; this covers changes raised while the editor is being
            // filled before it is shown. A change with no edited cell is ignored as well.
            if (!((Control)sender).Visible || _EditSubItem == null) return;

            // Only a sender of exactly type Instance writes a typed value. Every other sender
            // skips to the text copy at the end.
            if (sender.GetType() == typeof(Instance))
            {
                Object selected = ((Instance)sender).SelectedItem;

                if (selected.GetType() == typeof(Instance.PredicateValueClass))
                {
                    Instance.PredicateValueClass textValue = (Instance.PredicateValueClass)selected;
                    // Column 0 writes the value to the row, and other columns write it to the
                    // cell. In both cases the target's exact type picks between setting a single
                    // value and replacing a list's contents.
                    if (_EditColumn == 0)
                    {
                        if (_EditItem.GetType() == typeof(BaseMessage))
                        {
                            ((BaseMessage)_EditItem).CheckInstance(textValue.InsertVisitor());

                        }
                        else if (_EditItem.GetType() == typeof(ComparatorObserverSerializer))
                        {
                            ComparatorObserverSerializer multiItem = (ComparatorObserverSerializer)_EditItem;
                            multiItem.InsertInstance().Clear();
                            multiItem.InsertInstance().AddRange(new object[] { textValue.InsertVisitor() });
                        }
                    }
                    else
                    {
                        if (_EditSubItem.GetType() == typeof(RequestMessage))
                        {
                            ((RequestMessage)_EditSubItem).ValidateInstance(textValue.InsertVisitor());
                        }
                        else if (_EditSubItem.GetType() == typeof(Watcher))
                        {
                            Watcher multiSubItem = (Watcher)_EditSubItem;
                            // The Watcher's list is cleared and refilled with the one value, and
                            // StopInstance then receives DisableVisitor from the same selection.
                            multiSubItem.InterruptInstance().Clear();
                            multiSubItem.InterruptInstance().Add(textValue.InsertVisitor());
                            multiSubItem.StopInstance(textValue.DisableVisitor());
                        }
                    }
                }
                else if (selected.GetType() == typeof(Instance.RulesDic))
                {
                    Instance.RulesDic imageValue = (Instance.RulesDic)selected;
                    if (_EditColumn == 0)
                    {
                        // An image selection supplies a list. Single-value targets take its first
                        // element cast to Image, and list targets take the whole list.
                        if (_EditItem.GetType() == typeof(BaseMessage))
                        {
                            ((BaseMessage)_EditItem).CheckInstance((Image)imageValue.PatchVisitor()[0]);

                        }
                        else if (_EditItem.GetType() == typeof(ComparatorObserverSerializer))
                        {
                            ComparatorObserverSerializer multiItem = (ComparatorObserverSerializer)_EditItem;
                            multiItem.InsertInstance().Clear();
                            multiItem.InsertInstance().AddRange(imageValue.PatchVisitor());
                        }
                    }
                    else
                    {
                        if (_EditSubItem.GetType() == typeof(RequestMessage))
                        {
                            RequestMessage  requestSubItem = (RequestMessage)_EditSubItem;
                            if (imageValue.PatchVisitor() != null)
                            {
                                requestSubItem.ValidateInstance((Image)imageValue.PatchVisitor()[0]);
                            }
                        }
                        else if (_EditSubItem.GetType() == typeof(Watcher))
                        {
                            
                            Watcher multiSubItem = (Watcher)_EditSubItem;
                            multiSubItem.InterruptInstance().Clear();
                            multiSubItem.InterruptInstance().AddRange(imageValue.PatchVisitor());
                            multiSubItem.StopInstance(imageValue.DisableVisitor());
                        }
                    }
                }

            }
            // Whatever the selection type, the combo's text is copied into the cell, the combo
            // hides, and the row's Tag is cleared. This path assumes the sender is a ComboBox.
            ComboBox combo = (ComboBox)sender;
            _EditSubItem.Text = combo.Text;
            combo.Visible = false;
            _EditItem.Tag = null;

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Queue_MouseMove(object sender, MouseEventArgs e)
        {
            // A null Tag means the row has not been repainted since it was last reset. The row is
            // invalidated once, then tagged so further moves over it cost nothing. The editors and
            // the header-click sort clear the tag again.
            ListViewItem item = GetItemAt(e.X, e.Y);
            if ((item != null) && (item.Tag == null))
            {
                this.Invalidate(item.Bounds);
                item.Tag = "t";
            }

        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Queue_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // With check boxes on, column 0's header is drawn as a check box placed 4 px in from
            // the header's top-left. Its state comes from the header Tag, which Queue_ColumnClick
            // toggles.
            if (this.CheckBoxes && e.ColumnIndex == 0)
            {
                e.DrawBackground();
                bool checkd = false;
                try
                {
                    // A null Tag converts to false. A Tag that cannot be converted throws, and the
                    // empty catch leaves the box unchecked.
                    checkd = Convert.ToBoolean(e.Header.Tag);
                }
                catch (Exception)
                {
                }
                CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.Bounds.Left + 4, e.Bounds.Top + 4), checkd ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                return;
            }

            e.DrawDefault = true;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Queue_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // The check-box column is left to default drawing, so the native check boxes still
            // appear.
            if (this.CheckBoxes && e.ColumnIndex == 0)
            {
                e.DrawDefault = true;
                return;
            }

            e.DrawBackground();

            // Shading happens only with full-row selection. The sort column is filled first, then
            // a selected row is filled over it. The inactive brush applies only when selection
            // stays visible while the list lacks focus.
            if (this.FullRowSelect)
            {
                if (e.ColumnIndex == _SortColumn)
                {
                    e.Graphics.FillRectangle(_SortColumnBrush, e.Bounds);
                }

                if (((e.ItemState & ListViewItemStates.Selected) != 0)
                                && this.SelectedItems.Contains(e.Item))
                {
                    e.Graphics.FillRectangle(this.HideSelection == false && this.Focused == false ? _InactiveSelectionBrush : _HighlightBrush, e.Bounds);
                }
            }
            // Text is centred vertically by halving both heights. For example, bounds Y 20 and
            // height 18 with a font height of 14 give 20 + 9 - 7 = 22.
            int textY = e.Bounds.Y + e.Bounds.Height / 2 - e.SubItem.Font.Height / 2;
            int textX = e.Bounds.X + 2;
            if (e.ColumnIndex == 0)
            {
                // Every row drawn in column 0 must be a Merchant, or this cast throws. Only exact
                // BaseMessage rows may show an image before their text.
                Merchant item = (Merchant)e.Item;
                if (item.GetType() == typeof(BaseMessage))
                {
                    BaseMessage idMessage = (BaseMessage)item;
                    if (idMessage.DisableInstance() != null)
                    {
                        Image img = idMessage.DisableInstance();
                        // The image is centred vertically and the text moves past it with a 2 px
                        // gap. A 16 px image moves the text from X+2 to X+20.
                        int ypos = e.Bounds.Y + e.Bounds.Height / 2 - img.Height / 2;
                        e.Graphics.DrawImage(img, textX, ypos, img.Width, img.Height);
                        textX += img.Width + 2;
                    }
                }

                e.Graphics.DrawString(e.SubItem.Text, e.SubItem.Font, new SolidBrush(e.SubItem.ForeColor), textX, textY);
            }
            else if (e.SubItem is MessageRecordDef)
            {
                MessageRecordDef sub = (MessageRecordDef)e.SubItem;
                // The custom sub-item draws its own content and returns the x at which the text
                // should start. It receives the column as a Predicate, or null when the column is
                // of another type.
                textX = sub.DoDraw(e, textX, Columns[e.ColumnIndex] as Predicate);

                e.Graphics.DrawString(e.SubItem.Text, e.SubItem.Font, new SolidBrush(e.SubItem.ForeColor), textX, textY);
            }
            else
                e.DrawDefault = true;

        }

        /// <summary>
        /// Orders rows by the text of one sub-item column. A pair that both parse as decimals
        /// compares numerically; otherwise a pair that both parse as dates compares by date;
        /// otherwise the texts compare as strings. For example, "9" and "10" compare as 9 &lt; 10,
        /// where plain string order would put "10" first.
        /// </summary>
        class SubItemTextComparer : System.Collections.IComparer
        {
            int _Column;
            SortOrder _Order;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SubItemTextComparer()
            {
                _Column = 0;
                _Order = SortOrder.Ascending;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SubItemTextComparer(int column, SortOrder order)
            {
                _Column = column;
                _Order = order;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int Compare(object x, object y)
            {
                // The initial -1 is always overwritten. Descending order only negates the final
                // result, so ties stay at 0.
                int result = -1;
                string one = ((ListViewItem)x).SubItems[_Column].Text;
                string two = ((ListViewItem)y).SubItems[_Column].Text;
                decimal number1, number2;
                if (decimal.TryParse(one, out number1) && decimal.TryParse(two, out number2))
                {
                    result = decimal.Compare(number1, number2);
                }
                else
                {
                    DateTime date1, date2;
                    if (DateTime.TryParse(one, out date1) && DateTime.TryParse(two, out date2))
                    {
                        result = DateTime.Compare(date1, date2);
                    }
                    else
                    {
                        result = string.Compare(one, two);
                    }
                }

                if (_Order == SortOrder.Descending)
                {
                    result *= -1;
                }

                return result;
            }
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Queue_ColumnClick(object sender, ColumnClickEventArgs e)
        {

            // With check boxes on, clicking column 0 never sorts. It flips the state stored in the
            // header Tag, sets every row's check to match, and repaints the whole list.
            if (this.CheckBoxes && e.Column == 0)
            {
                bool checkd = false;
                try
                {
                    checkd = Convert.ToBoolean(Columns[e.Column].Tag);
                }
                catch (Exception)
                {
                }
                Columns[e.Column].Tag = !checkd;
                foreach (ListViewItem lvi in Items)
                {
                    lvi.Checked = !checkd;
                }
                this.Invalidate();
                return;
            }

            // Sorting needs at least one row, because the comparer choice reads Items[0], and it
            // needs SearchInstance to be on.
            if ((Items.Count == 0) || (this.SearchInstance == false)) return;

            // Every sort arrow is cleared so that only the clicked column shows one. Every row tag
            // is reset so hovering repaints rows after they move.
            for (int i = 0; i < Columns.Count; i++)
            {
                Columns[i].ImageKey = null;
            }

            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].Tag = null;
            }

            // A new column always starts ascending. Clicking the same column again alternates the
            // direction, and the image key tracks it as "up" or "down".
            if (e.Column != _SortColumn)
            {
                _SortColumn = e.Column;
                Sorting = SortOrder.Ascending;
                Columns[e.Column].ImageKey = "up";
            }
            else
            {
                if (this.Sorting == SortOrder.Ascending)
                {
                    this.Sorting = SortOrder.Descending;
                    Columns[e.Column].ImageKey = "down";
                }
                else
                {
                    this.Sorting = SortOrder.Ascending;
                    Columns[e.Column].ImageKey = "up";
                }
            }

            // Column 0 sorts by the row's own text only when the first row is exactly Merchant.
            // Any other row type uses AssetInstance, which assumes every row is a Merchant.
            // Assigning ListViewItemSorter makes the list re-sort.
            if (_SortColumn == 0)
            {
                if (Items[0].GetType() == typeof(Merchant))
                {
                    this.ListViewItemSorter = new ItemTextComparer(e.Column, Sorting);
                    return;
                }
                else
                {
                    this.ListViewItemSorter = new ItemSortValueComparer(e.Column, Sorting);
                    return;
                }
            }
            else
            {
                // The sort is chosen by the first row's sub-item type: a plain sub-item sorts by
                // its text, and a MessageRecordDef by SetInstance. The value-based comparer casts
                // to MessageRecordDef, so it relies on sub-items being that type.
                if (!(Items[0].SubItems[_SortColumn] is MessageRecordDef))
                {
                    this.ListViewItemSorter = new SubItemTextComparer(e.Column, Sorting);
                    return;
                }
                this.ListViewItemSorter = new SubItemSortValueComparer(e.Column, Sorting);
            }
        }


        /// <summary>
        /// Same three-step numeric, date, then string ordering, applied to each cell's SetInstance
        /// value. Every cell in the column must be a MessageRecordDef, or the cast throws.
        /// </summary>
        class SubItemSortValueComparer : System.Collections.IComparer
        {
            int _Column;
            SortOrder _Order;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SubItemSortValueComparer()
            {
                _Column = 0;
                _Order = SortOrder.Ascending;

            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SubItemSortValueComparer(int column, SortOrder order)
            {
                _Column = column;
                _Order = order;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int Compare(object x, object y)
            {
                int result = -1;
                string one = ((MessageRecordDef)((ListViewItem)x).SubItems[_Column]).SetInstance();
                string two = ((MessageRecordDef)((ListViewItem)y).SubItems[_Column]).SetInstance();
                decimal number1, number2;
                if (decimal.TryParse(one, out number1) && decimal.TryParse(two, out number2))
                {
                    result = decimal.Compare(number1, number2);
                }
                else
                {
                    DateTime date1, date2;
                    if (DateTime.TryParse(one, out date1) && DateTime.TryParse(two, out date2))
                    {
                        result = DateTime.Compare(date1, date2);
                    }
                    else
                    {
                        result = string.Compare(one, two);
                    }
                }

                if (_Order == SortOrder.Descending)
                {
                    result *= -1;
                }

                return result;
            }
        }


        /// <summary>
        /// Compares the rows' own Text with the same numeric, date, then string steps. The stored
        /// column is not consulted.
        /// </summary>
        class ItemTextComparer : System.Collections.IComparer
        {
            int _Column;
            SortOrder _Order;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ItemTextComparer()
            {
                _Column = 0;
                _Order = SortOrder.Ascending;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ItemTextComparer(int column, SortOrder order)
            {
                _Column = column;
                _Order = order;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int Compare(object x, object y)
            {
                int result = -1;
                string one = ((ListViewItem)x).Text;
                string two = ((ListViewItem)y).Text;
                decimal number1, number2;
                if (decimal.TryParse(one, out number1) && decimal.TryParse(two, out number2))
                {
                    result = decimal.Compare(number1, number2);
                }
                else
                {
                    DateTime date1, date2;
                    if (DateTime.TryParse(one, out date1) && DateTime.TryParse(two, out date2))
                    {
                        result = DateTime.Compare(date1, date2);
                    }
                    else
                    {
                        result = string.Compare(one, two);
                    }
                }

                if (_Order == SortOrder.Descending)
                {
                    result *= -1;
                }

                return result;
            }
        }


        /// <summary>
        /// Compares Merchant.AssetInstance values with the same numeric, date, then string steps.
        /// Every row must be a Merchant, and the stored column is not consulted.
        /// </summary>
        class ItemSortValueComparer : System.Collections.IComparer
        {
            int _Column;
            SortOrder _Order;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ItemSortValueComparer()
            {
                _Column = 0;
                _Order = SortOrder.Ascending;

            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ItemSortValueComparer(int column, SortOrder order)
            {
                _Column = column;
                _Order = order;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int Compare(object x, object y)
            {
                int result = -1;
                string one = ((Merchant)x).AssetInstance();
                string two = ((Merchant)y).AssetInstance();
                decimal number1, number2;
                if (decimal.TryParse(one, out number1) && decimal.TryParse(two, out number2))
                {
                    result = decimal.Compare(number1, number2);
                }
                else
                {
                    DateTime date1, date2;
                    if (DateTime.TryParse(one, out date1) && DateTime.TryParse(two, out date2))
                    {
                        result = DateTime.Compare(date1, date2);
                    }
                    else
                    {
                        result = string.Compare(one, two);
                    }
                }

                if (_Order == SortOrder.Descending)
                {
                    result *= -1;
                }

                return result;
            }
        }


        /// <summary>
        /// Backing field for SearchInstance; it starts false, so sorting is off by default.
        /// </summary>
        bool _Sortable;

        /// <summary>
        /// Entry type kept in _EmbeddedControls. Being a struct, it is boxed in the list, so
        /// entries are added and removed whole rather than updated in place.
        /// </summary>
        struct EmbeddedControl
        {
            public Control Ctrl;
            public Composer Owner;
        }
    }

}

namespace MusicTagWinApp.Common
{

    /// <summary>
    /// Column header type that Queue recognises for editing. The constructors only set the caption
    /// and, optionally, the width.
    /// </summary>
    class Predicate : ColumnHeader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Predicate()
            : base()
        {


        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Predicate(string i)
            : base()
        {
            this.Text = i;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Predicate(string setup, int no__counter)
            : base()
        {
            this.Text = setup;
            this.Width = no__counter;
        }

    }

    /// <summary>
    /// Column that may carry its own editor control. Queue_MouseDoubleClick shows that editor for
    /// the column, or the shared text box when none was given.
    /// </summary>
    class Proxy : Predicate
    {
        private Control _Editor;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Proxy()
            : base()
        {


        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Proxy(string task)
            : base()
        {
            this.Text = task;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Proxy(string spec, int result)
            : base()
        {
            this.Text = spec;
            this.Width = result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Proxy(string reference, Control selection)
            : base()
        {
            this.Text = reference;
            ManageInstance(selection);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Proxy(string def, Control token, int res_start)
            : base()
        {
            this.Text = def;
            ManageInstance(token);
            this.Width = res_start;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Control DeleteInstance()
        {
            // Returns the column's editor, or null when none was set. Despite its name, it changes
            // nothing.
            return _Editor;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ManageInstance(Control task)
        {
            // Setting the editor hides it and marks its Tag "not_init". Queue_MouseDoubleClick
            // uses that mark to attach the editor and its handlers on first use, then clears it. A
            // null control throws here.
            _Editor = task;
            _Editor.Visible = false;
            _Editor.Tag = "not_init";
        }
    }

}
