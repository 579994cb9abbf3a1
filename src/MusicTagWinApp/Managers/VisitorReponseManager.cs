/*
 * Runs an owner-drawn details list whose cells can be edited in place, which can host child
 * controls over cells, and which sorts by header clicks. A double-click finds the cell under the
 * pointer and shows either the column's own editor control or the shared TextBox over it. Pressing
 * Enter, leaving the editor or picking a combo entry copies the value back into the remembered
 * cell and clears the remembered item's Tag. Controls registered with InstantiateObject are moved
 * over their cells on each WM_PAINT and hidden once their cell leaves the visible area. Header
 * clicks pick a comparer from the first item's shape and toggle the sort direction.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.InteropServices;
using MusicTag.Polices;
using MusicTag.Factories;
using MusicTag.Strategies;
using MusicTag.Filters;
using MusicTag.Producers;
using MusicTag.Exporters;
using MusicTag.Watchers;
using Object = MusicTag.Polices.Object;


namespace MusicTagWinApp.Managers
{
    internal class VisitorReponseManager : FilterParserExporter
    {
        /// <summary>
        /// Win32 message number for a paint request.
        /// </summary>
        private const int WM_PAINT = 15;


        /// <summary>
        /// Cell being edited, set by InsertObject and written back by the Enter, Leave and combo
        /// handlers; it is null until the first double-click on an item.
        /// </summary>
        private ListViewItem.ListViewSubItem configuration;

        /// <summary>
        /// Item that holds the edited cell; its Tag is cleared after each commit so EnableObject
        /// repaints it again on hover.
        /// </summary>
        private ListViewItem product;

        /// <summary>
        /// Column index of the edited cell; 0 makes CreateObject update the item itself instead of
        /// a sub-item.
        /// </summary>
        private int _Setter;

        /// <summary>
        /// Shared TextBox editor, used by editor columns that have no control of their own.
        /// </summary>
        private TextBox customer;

        /// <summary>
        /// Index of the sorted column, -1 before any sort; DestroyObject tints this column with
        /// _Template when FullRowSelect is on.
        /// </summary>
        private int _Service;

        /// <summary>
        /// Sorted-column tint, selection fill when focused or HideSelection is set, and selection
        /// fill otherwise.
        /// </summary>
        private Brush _Template, _Property, _Parser;

        /// <summary>
        /// Padding in pixels between a hosted control and the edges of its cell; 4 by default.
        /// </summary>
        private int m_Identifier;

        /// <summary>
        /// Boxed HelperConfigurationEntry pairs linking each hosted control to the Issuer whose
        /// cell it covers.
        /// </summary>
        private ArrayList predicate;

        private bool m_Printer;

        /// <summary>
        /// Must be true for header clicks to sort; checkbox-column clicks work either way.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior"), Description("Enable sort")]
        public bool CloneObject
        {
            get { return m_Printer; }
            set { m_Printer = value; }
        }


        /// <summary>
        /// Win32 SendMessage, used here only to send LVM_SCROLL.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        extern static bool FlushObject(IntPtr info,
            uint lengthresult, int offset_filter, int result2end);

        /// <summary>
        /// Positions hosted controls before the base class paints. A cell counts as visible only if
        /// its top is strictly above 0 and below the client height. For a cell at (10, 40, 100, 20)
        /// with padding 4, a non-combo control gets (14, 44, 92, 12). A combo keeps its own height
        /// and is centred: a 20-high combo in a 24-high cell goes to Y + 2.
        /// </summary>
        protected override void WndProc(ref Message value)
        {
            if (value.Msg == WM_PAINT)
            {
                foreach (HelperConfigurationEntry b in predicate)
                {
                    Rectangle c = b.m_CreatorError.Bounds;
                    if (c.Y > 0 && c.Y < this.ClientRectangle.Height)
                    {
                        b.writerError.Visible = true;
                        if (b.writerError is ComboBox f)
                        {
                            f.Bounds = new Rectangle(c.X + m_Identifier, c.Y + (c.Height - f.Height) / 2,
                                c.Width - 2 * m_Identifier, f.Height);
                        }
                        else
                        {
                            b.writerError.Bounds = new Rectangle(c.X + m_Identifier, c.Y + m_Identifier,
                                c.Width - 2 * m_Identifier, c.Height - 2 * m_Identifier);
                        }
                    }
                    else
                    {
                        b.writerError.Visible = false;
                    }
                }
            }
            // Scroll and wheel messages move focus to the list, so an editor that had focus gets
            // its Leave event before the view moves.
            switch (value.Msg)
            {
                case 276:
                    // WM_HSCROLL
                case 277:
                    // WM_VSCROLL
                case 522:
                    // WM_MOUSEWHEEL
                    this.Focus();
                    break;

            }

            base.WndProc(ref value);
        }

        /// <summary>
        /// Sends LVM_SCROLL with the given horizontal and vertical pixel deltas.
        /// </summary>
        private void GetObject(int sumlast, int connectionhigh)
        {
            const int LVM_SCROLL = 0x1014;

            FlushObject(Handle, LVM_SCROLL, sumlast, connectionhigh);
        }

        /// <summary>
        /// OwnerDraw must be on for the DrawColumnHeader and DrawSubItem handlers to be raised. The
        /// shared TextBox starts hidden as a child of the list.
        /// </summary>
        public VisitorReponseManager()
        {
            m_Identifier = 4;

            predicate = new ArrayList();

            _Service = -1;

            _Template = SystemBrushes.ControlLight;

            _Property = SystemBrushes.Highlight;

            _Parser = SystemBrushes.Control;

            OwnerDraw = true;
            View = View.Details;
            MouseDown += NewObject;

            MouseDoubleClick += InsertObject;

            DrawColumnHeader += ValidateObject;

            DrawSubItem += DestroyObject;

            MouseMove += EnableObject;

            ColumnClick += ConnectObject;

            customer = new TextBox();
            customer.Visible = false;
            Controls.Add(customer);
            customer.Leave += InitObject;
            customer.KeyPress += DefineObject;
        }

        /// <summary>
        /// Adds the control as a child, passes it to the Issuer, and records the pair; WndProc
        /// gives it bounds on the next paint.
        /// </summary>
        public void InstantiateObject(Control asset, Issuer caller)
        {
            Controls.Add(asset);
            caller.TestObject(asset);
            // Both struct fields are assigned before the Add, which stores a boxed copy.
            HelperConfigurationEntry a;
            a.writerError = asset;
            a.m_CreatorError = caller;
            predicate.Add(a);
        }

        /// <summary>
        /// Removes only the first entry whose Issuer equals the argument, then clears the Issuer's
        /// control and disposes it. With no match, nothing is removed or disposed.
        /// </summary>
        public void SearchObject(Issuer first)
        {
            Control a = first.PrintObject();
            for (int b = 0; b < predicate.Count; b++)
            {
                if (((HelperConfigurationEntry)predicate[b]).m_CreatorError == first)
                {
                    predicate.RemoveAt(b);
                    first.TestObject(null);
                    Controls.Remove(a);
                    a.Dispose();
                    return;
                }
            }
        }

        /// <summary>
        /// Hosted-control padding; a new value takes effect on the next paint.
        /// </summary>
        public int CustomizeObject()
        {
            return m_Identifier;
        }

        public void CalculateObject(int row_value)
        {
            m_Identifier = row_value;
        }

        public Brush ListObject()
        {
            return _Template;
        }

        public void MoveObject(Brush first)
        {
            _Template = first;
        }

        public Brush ReflectObject()
        {
            return _Property;
        }

        public void StopObject(Brush first)
        {
            _Property = first;
        }

        /// <summary>
        /// KeyPress handler of the shared TextBox. Enter ('\r') commits the text to the edited cell
        /// and hides the box; other keys pass through.
        /// </summary>
        private void DefineObject(object info, KeyPressEventArgs pred)
        {
            if (pred.KeyChar == '\r')
            {
                configuration.Text = customer.Text;
                customer.Visible = false;
                product.Tag = null;
            }
        }

        /// <summary>
        /// Leave handler shared by the TextBox and the column editors. It copies the sender's Text
        /// into the edited cell and hides the sender.
        /// </summary>
        private void InitObject(object value, EventArgs cont)
        {
            Control a = (Control)value;
            configuration.Text = a.Text;
            a.Visible = false;
            product.Tag = null;
        }

        /// <summary>
        /// On mouse down over a cell whose left edge is scrolled off the left side, scrolls by that
        /// amount to bring the cell into view. For example, Left = -30 sends GetObject(-30, 0).
        /// </summary>
        private void NewObject(object reference, MouseEventArgs vis)
        {
            ListViewItem.ListViewSubItem a = HitTest(vis.X, vis.Y).SubItem;
            if (a == null) return;
            int b = a.Bounds.Left;
            if (b < 0)
            {
                GetObject(b, 0);
            }
        }

        /// <summary>
        /// Double-click editing, only for items that are MapperMockStrategy. The column is found by
        /// summing widths from the item's left edge. With Left = -20, widths 100 and 80 and a click
        /// at X = 120: after column 0 b = 80, which is not past 120. Column 1 gives b = 160, so b
        /// steps back to 80 and column 1 is chosen, with b as its left x.
        /// </summary>
        private void InsertObject(object param, MouseEventArgs attr)
        {
            if (!(GetItemAt(attr.X, attr.Y) is MapperMockStrategy a)) return;
            product = a;
            int b = a.Bounds.Left;
            int c;
            for (c = 0; c < Columns.Count; c++)
            {
                b += Columns[c].Width;
                if (b > attr.X)
                {
                    b -= Columns[c].Width;
                    configuration = a.SubItems[c];
                    _Setter = c;
                    break;
                }
            }
            // The item, and the cell when one was hit, are already remembered here. Clicks past
            // the last column and non-Mock columns stop without showing an editor.
            if (c == Columns.Count || !(Columns[c] is Mock)) return;
            Mock e = (Mock)Columns[c];
            // Exact type checks, so subclasses of these column types get no editor.
            if (e.GetType() == typeof(ProccesorPredicateProducer))
            {
                ProccesorPredicateProducer i = (ProccesorPredicateProducer)e;
                if (i.WriteObject() != null)
                {
                    Control k = i.WriteObject();
                    // A non-null Tag means first use: the control is added as a child and its
                    // handlers hooked once. Clearing the Tag keeps later edits from subscribing
                    // again.
                    if (k.Tag != null)
                    {
                        Controls.Add(k);
                        k.Tag = null;
                        if (k is ComboBox)
                            ((ComboBox)k).SelectedValueChanged += CreateObject;
                        k.Leave += InitObject;
                    }
                    // Top comes from the row rectangle. The width is the column's, narrowed to the
                    // client width when it exceeds the control's Width.
                    k.Location = new Point(b, GetItemRect(Items.IndexOf(a)).Y);
                    k.Width = Columns[c].Width;
                    if (k.Width > Width)
                        k.Width = ClientRectangle.Width;
                    // Text is set while the control is still hidden, so a combo's selection change
                    // here is ignored by CreateObject.
                    k.Text = configuration.Text;
                    k.Visible = true;
                    k.BringToFront();
                    k.Focus();
                }
                else
                {
                    customer.Location = new Point(b, GetItemRect(Items.IndexOf(a)).Y);
                    customer.Width = Columns[c].Width;
                    if (customer.Width > Width)
                        customer.Width = ClientRectangle.Width;
                    customer.Text = configuration.Text;
                    customer.Visible = true;
                    customer.BringToFront();
                    customer.Focus();
                }
            }
            else if (e.GetType() == typeof(ValueParserFactory))
            {
                // Toggle column: the cell must be a Worker. Its state is flipped via PushObject
                // and LogoutObject, and only that cell is repainted.
                if (((ValueParserFactory)e).ResolveObject())
                {
                    Worker l = (Worker)configuration;
                    if (l.PushObject()) { l.LogoutObject(false); }
                    else { l.LogoutObject(true); }
                    Invalidate(l.Bounds);
                }
            }
        }

        /// <summary>
        /// Selection handler of combo editors. It does nothing while the combo is hidden or before
        /// any cell is chosen.
        /// </summary>
        private void CreateObject(object config, EventArgs ivk)
        {
            if (!((Control)config).Visible || configuration == null)
                return;

            // For the MusicTag.Polices.Object combo, the selected entry's payload is pushed into
            // the model. In column 0 it goes to the row item, chosen by its exact type. In other
            // columns it goes to the edited cell, chosen by that cell's exact type.
            if (config.GetType() == typeof(Object))
            {
                object b = ((Object)config).SelectedItem;
                if (b.GetType() == typeof(Object.ItemError))
                {
                    Object.ItemError c = (Object.ItemError)b;
                    if (_Setter == 0)
                    {
                        if (product.GetType() == typeof(InterceptorIdentifierFilter))
                        {
                            ((InterceptorIdentifierFilter)product).PrepareObject(c.ManageIssuer());
                        }
                        else if (product.GetType() == typeof(AuthenticationMockStrategy))
                        {
                            AuthenticationMockStrategy i = (AuthenticationMockStrategy)product;
                            i.SetObject().Clear();
                            i.SetObject().AddRange(new object[] { c.ManageIssuer() });
                        }
                    }
                    else if (configuration.GetType() == typeof(Database.EventConfigurationEntry))
                    {
                        ((Database.EventConfigurationEntry)configuration).InvokeObject(c.ManageIssuer());
                    }
                    else if (configuration.GetType() == typeof(IteratorOrderWatcher))
                    {
                        IteratorOrderWatcher k = (IteratorOrderWatcher)configuration;
                        k.AwakeObject().Clear();
                        k.AwakeObject().Add(c.ManageIssuer());
                        k.DeleteObject(c.MapIssuer());
                    }
                }
                else if (b.GetType() == typeof(Object.ParamConfigurationEntry))
                {
                    // Same routing as above, but the entry carries a list; consumers that take a
                    // single image get its first element.
                    Object.ParamConfigurationEntry e = (Object.ParamConfigurationEntry)b;
                    if (_Setter == 0)
                    {
                        if (product.GetType() == typeof(InterceptorIdentifierFilter))
                        {
                            ((InterceptorIdentifierFilter)product).PrepareObject((Image)e.CountIssuer()[0]);
                        }
                        else if (product.GetType() == typeof(AuthenticationMockStrategy))
                        {
                            AuthenticationMockStrategy l = (AuthenticationMockStrategy)product;
                            l.SetObject().Clear();
                            l.SetObject().AddRange(e.CountIssuer());
                        }
                    }
                    else if (configuration.GetType() == typeof(Database.EventConfigurationEntry))
                    {
                        Database.EventConfigurationEntry f = (Database.EventConfigurationEntry)configuration;
                        if (e.CountIssuer() != null)
                            f.InvokeObject((Image)e.CountIssuer()[0]);
                    }
                    else if (configuration.GetType() == typeof(IteratorOrderWatcher))
                    {
                        IteratorOrderWatcher r = (IteratorOrderWatcher)configuration;
                        r.AwakeObject().Clear();
                        r.AwakeObject().AddRange(e.CountIssuer());
                        r.DeleteObject(e.MapIssuer());
                    }
                }
            }

            // Every combo, whatever its type, has its text copied into the cell, is hidden, and
            // has its row's hover mark cleared.
            ComboBox combo = (ComboBox)config;
            configuration.Text = combo.Text;
            combo.Visible = false;
            product.Tag = null;
        }

        /// <summary>
        /// Repaints an item the first time the pointer moves over it, then marks its Tag. Sorting
        /// and committed edits clear the mark.
        /// </summary>
        private void EnableObject(object item, MouseEventArgs cust)
        {
            ListViewItem a = GetItemAt(cust.X, cust.Y);
            if (a != null && a.Tag == null)
            {
                Invalidate(a.Bounds);
                a.Tag = "t";
            }
        }

        /// <summary>
        /// With CheckBoxes on, header 0 draws a check box from its Tag: null gives false, and an
        /// unconvertible Tag falls into the catch and also gives false. Other headers use default
        /// drawing.
        /// </summary>
        private void ValidateObject(object def, DrawListViewColumnHeaderEventArgs b)
        {
            if (CheckBoxes && b.ColumnIndex == 0)
            {
                b.DrawBackground();
                bool a = false;
                try
                {
                    a = Convert.ToBoolean(b.Header.Tag);
                }
                catch (Exception) { }
                CheckBoxRenderer.DrawCheckBox(b.Graphics,
                    new Point(b.Bounds.Left + 4, b.Bounds.Top + 4),
                    a ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            }
            else
            {
                b.DrawDefault = true;
            }
        }

        /// <summary>
        /// Draws one cell. The checkbox column uses default drawing. With FullRowSelect, the
        /// sorted-column tint is laid down first, and a selected row is painted over it.
        /// </summary>
        private void DestroyObject(object def, DrawListViewSubItemEventArgs second)
        {
            if (CheckBoxes && second.ColumnIndex == 0)
            {
                second.DrawDefault = true;
                return;
            }

            second.DrawBackground();
            if (FullRowSelect)
            {
                if (second.ColumnIndex == _Service)
                    second.Graphics.FillRectangle(_Template, second.Bounds);
                if ((second.ItemState & ListViewItemStates.Selected) != 0 &&
                    SelectedItems.Contains(second.Item))
                    second.Graphics.FillRectangle(HideSelection || Focused ?
                        _Property : _Parser, second.Bounds);
            }
            // Text is centred vertically: Y 20, height 18 and font height 13 give 20 + 9 - 6 = 23.
            int a = second.Bounds.Y + second.Bounds.Height / 2 - second.SubItem.Font.Height / 2;
            int b = second.Bounds.X + 2;
            // Column 0 treats every item as MapperMockStrategy; an image, when present, is drawn
            // first and the text is shifted right by its width plus 2.
            if (second.ColumnIndex == 0)
            {
                MapperMockStrategy f = (MapperMockStrategy)second.Item;
                if (f.GetType() == typeof(InterceptorIdentifierFilter))
                {
                    InterceptorIdentifierFilter i = (InterceptorIdentifierFilter)f;
                    if (i.ReadObject() != null)
                    {
                        Image k = i.ReadObject();
                        int l = second.Bounds.Y + second.Bounds.Height / 2 - k.Height / 2;
                        second.Graphics.DrawImage(k, b, l, k.Width, k.Height);
                        b += k.Width + 2;
                    }
                }
                second.Graphics.DrawString(second.SubItem.Text, second.SubItem.Font,
                    new SolidBrush(second.SubItem.ForeColor), b, a);
                return;
            }

            // Other columns draw by default unless the cell is an OrderParserFactory, whose DoDraw
            // returns the x at which the text is then drawn.
            if (!(second.SubItem is OrderParserFactory c))
            {
                second.DrawDefault = true;
                return;
            }
            b = c.DoDraw(second, b, Columns[second.ColumnIndex] as Mock);
            second.Graphics.DrawString(second.SubItem.Text, second.SubItem.Font,
                new SolidBrush(second.SubItem.ForeColor), b, a);
        }

        /// <summary>
        /// Orders items by the text of one sub-item. Pairs that both parse as decimal compare
        /// numerically, so "9" sorts before "10". Pairs that both parse as dates compare as dates,
        /// and all others compare as strings. Descending negates the result.
        /// </summary>
        private class DicError : IComparer
        {
            private int m_ParamError;
            private SortOrder helperError;

            public DicError()
            {
                m_ParamError = 0;
                helperError = SortOrder.Ascending;
            }

            public DicError(int idxvalue, SortOrder cust)
            {
                m_ParamError = idxvalue;
                helperError = cust;
            }

            public int Compare(object first, object cust)
            {
                int value = -1;
                string a = ((ListViewItem)first).SubItems[m_ParamError].Text,
                        b = ((ListViewItem)cust).SubItems[m_ParamError].Text;
                if (decimal.TryParse(a, out decimal c) && decimal.TryParse(b, out decimal d))
                {
                    value = decimal.Compare(c, d);
                }
                else if (DateTime.TryParse(a, out DateTime e) && DateTime.TryParse(b, out DateTime f))
                {
                    value = DateTime.Compare(e, f);
                }
                else
                {
                    value = string.Compare(a, b);
                }
                if (helperError == SortOrder.Descending)
                {
                    value *= -1;
                }
                return value;
            }
        }

        /// <summary>
        /// Same ordering as DicError, but applied to SetupObject() of the sub-item; every compared
        /// item must hold an OrderParserFactory at that index.
        /// </summary>
        private class RulesConfigurationEntry : IComparer
        {
            private int rulesError;
            private SortOrder m_FieldError;

            public RulesConfigurationEntry()
            {
                rulesError = 0;
                m_FieldError = SortOrder.Ascending;
            }

            public RulesConfigurationEntry(int length_ident, SortOrder ivk)
            {
                rulesError = length_ident;
                m_FieldError = ivk;
            }

            public int Compare(object def, object cust)
            {
                int a = -1;
                string b = ((OrderParserFactory)((ListViewItem)def).SubItems[rulesError]).SetupObject(),
                        c = ((OrderParserFactory)((ListViewItem)cust).SubItems[rulesError]).SetupObject();
                if (decimal.TryParse(b, out decimal d) && decimal.TryParse(c, out decimal e))
                {
                    a = decimal.Compare(d, e);
                }
                else if (DateTime.TryParse(b, out DateTime f) && DateTime.TryParse(c, out DateTime g))
                {
                    a = DateTime.Compare(f, g);
                }
                else
                {
                    a = string.Compare(b, c);
                }
                if (m_FieldError == SortOrder.Descending)
                {
                    a *= -1;
                }
                return a;
            }
        }

        /// <summary>
        /// Same decimal, date, then string ordering, applied to each item's Text.
        /// </summary>
        private class AdapterError : IComparer
        {
            private int m_AccountError;
            private SortOrder _ExceptionError;

            public AdapterError()
            {
                m_AccountError = 0;
                _ExceptionError = SortOrder.Ascending;
            }

            public AdapterError(int resID, SortOrder connection)
            {
                m_AccountError = resID;
                _ExceptionError = connection;
            }

            public int Compare(object reference, object caller)
            {
                int value = -1;
                string a = ((ListViewItem)reference).Text;
                string b = ((ListViewItem)caller).Text;
                if (decimal.TryParse(a, out decimal c) && decimal.TryParse(b, out decimal d))
                {
                    value = decimal.Compare(c, d);
                }
                else if (DateTime.TryParse(a, out DateTime e) && DateTime.TryParse(b, out DateTime f))
                {
                    value = DateTime.Compare(e, f);
                }
                else
                {
                    value = string.Compare(a, b);
                }
                if (_ExceptionError == SortOrder.Descending)
                {
                    value *= -1;
                }
                return value;
            }
        }

        /// <summary>
        /// Same ordering applied to CancelObject() of each item, which must be a
        /// MapperMockStrategy.
        /// </summary>
        private class FieldConfigurationEntry : IComparer
        {
            private int m_RegistryError;
            private SortOrder m_DecoratorError;

            public FieldConfigurationEntry()
            {
                m_RegistryError = 0;
                m_DecoratorError = SortOrder.Ascending;
            }

            public FieldConfigurationEntry(int v, SortOrder ivk)
            {
                m_RegistryError = v;
                m_DecoratorError = ivk;
            }

            public int Compare(object config, object selection)
            {
                int a = -1;
                string b = ((MapperMockStrategy)config).CancelObject(),
                        c = ((MapperMockStrategy)selection).CancelObject();
                if (decimal.TryParse(b, out decimal d) && decimal.TryParse(c, out decimal e))
                {
                    a = decimal.Compare(d, e);
                }
                else if (DateTime.TryParse(b, out DateTime f) && DateTime.TryParse(c, out DateTime g))
                {
                    a = DateTime.Compare(f, g);
                }
                else
                {
                    a = string.Compare(b, c);
                }
                if (m_DecoratorError == SortOrder.Descending)
                {
                    a *= -1;
                }
                return a;
            }
        }


        /// <summary>
        /// Pairs a hosted control with the Issuer whose Bounds it is placed over.
        /// </summary>
        private struct HelperConfigurationEntry
        {
            public Control writerError;
            public Issuer m_CreatorError;
        }

        /// <summary>
        /// Header click. In the checkbox column it toggles the header's Tag and every item's
        /// Checked value, then repaints the whole list so ValidateObject redraws the box.
        /// </summary>
        private void ConnectObject(object ident, ColumnClickEventArgs cont)
        {
            if (CheckBoxes && cont.Column == 0)
            {
                bool a = false;
                try
                {
                    a = Convert.ToBoolean(Columns[cont.Column].Tag);
                }
                catch (Exception) { }
                Columns[cont.Column].Tag = !a;
                foreach (ListViewItem b in Items)
                {
                    b.Checked = !a;
                }
                Invalidate();
                return;
            }
            if (Items.Count == 0 || !CloneObject)
            {
                return;
            }
            // Clears all header arrows and all hover marks before the new sort.
            for (int e = 0; e < Columns.Count; e++)
            {
                Columns[e].ImageKey = null;
            }
            for (int f = 0; f < Items.Count; f++)
            {
                Items[f].Tag = null;
            }
            // A new column starts ascending; clicking the same column again flips the direction.
            // Clicking column 2 twice gives ascending then descending, and clicking column 3 next
            // gives ascending again.
            if (cont.Column != _Service)
            {
                _Service = cont.Column;
                Sorting = SortOrder.Ascending;
                Columns[cont.Column].ImageKey = "up";
            }
            else
            {
                if (Sorting == SortOrder.Ascending)
                {
                    Sorting = SortOrder.Descending;
                    Columns[cont.Column].ImageKey = "down";
                }
                else
                {
                    Sorting = SortOrder.Ascending;
                    Columns[cont.Column].ImageKey = "up";
                }
            }
            // The comparer is chosen from the first item only. In column 0, an exact
            // MapperMockStrategy gets AdapterError and a derived type gets
            // FieldConfigurationEntry. In other columns, an OrderParserFactory cell gets
            // RulesConfigurationEntry and any other cell gets DicError.
            if (_Service == 0)
            {
                if (Items[0].GetType() == typeof(MapperMockStrategy))
                {
                    ListViewItemSorter = new AdapterError(cont.Column, Sorting);
                }
                else
                {
                    ListViewItemSorter = new FieldConfigurationEntry(cont.Column, Sorting);
                }
            }
            else
            {
                if (!(Items[0].SubItems[_Service] is OrderParserFactory))
                {
                    ListViewItemSorter = new DicError(cont.Column, Sorting);
                }
                else
                {
                    ListViewItemSorter = new RulesConfigurationEntry(cont.Column, Sorting);
                }
            }
        }
    }
}
