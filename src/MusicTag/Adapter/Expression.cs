/*
 * Turns a list control into an in-place grid editor with custom drawing and column sorting. A
 * click on a cell finds its column from the column widths. Depending on the column header, it then
 * opens a shared editor control, a fallback text box, or toggles a flag on the cell. Each editor
 * writes its text back to the remembered sub-item when it commits, and clears the row's Tag so the
 * next mouse event over that row repaints it. Controls pinned to containers are repositioned on
 * every paint. Header clicks pick one of four comparers that try decimal, then date, then text
 * ordering.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using MusicTag.Bridges;
using MusicTag.Composer;
using MusicTag.Dispatcher;
using MusicTag.Filters;
using MusicTag.Maps;
using MusicTagWinApp.Common;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.States;

namespace MusicTag.Adapter
{
    internal partial class Expression : Maps.Param
    {
        /// <summary>
        /// Win32 SendMessage, used only to send LVM_SCROLL so a partly hidden cell can be scrolled
        /// into view.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern bool OrderVal(IntPtr task, uint pol, int idx_rule, int attr2_max);

        /// <summary>
        /// Sub-item currently being edited; editors copy their committed text into it.
        /// </summary>
        ListViewItem.ListViewSubItem producer;
        /// <summary>
        /// Row of the cell being edited; its Tag is cleared on commit so hover invalidation fires
        /// again for that row.
        /// </summary>
        private ListViewItem m_Order;
        /// <summary>
        /// Column index of the edited cell; 0 means changes go to the row object rather than to a
        /// sub-item.
        /// </summary>
        private int @object;
        private TextBox mock;
        private bool _Event = false;
        /// <summary>
        /// Index of the column last sorted. It is tinted with the config brush when drawing and
        /// compared against on header clicks to flip the direction.
        /// </summary>
        private int m_Tag = 0;

        /// <summary>
        /// Padding in pixels between an embedded control and the bounds of the container that hosts
        /// it.
        /// </summary>
        private int _Field = 2;

        /// <summary>
        /// Background brush for the sorted column.
        /// </summary>
        private Brush config = new SolidBrush(Color.FromArgb(0xF1, 0xF4, 0xF5));
        /// <summary>
        /// Selection fill used while the list is focused or HideSelection is set.
        /// </summary>
        private Brush _Bridge = new SolidBrush(Color.FromArgb(0x38, 0x64, 0x95));
        /// <summary>
        /// Selection fill used when the list is unfocused and HideSelection is off.
        /// </summary>
        private Brush m_Interceptor = new SolidBrush(Color.FromArgb(0x45, 0x45, 0x45));

        /// <summary>
        /// Boxed ExporterInitializer pairs linking each embedded control to the container whose
        /// bounds place it.
        /// </summary>
        private ArrayList m_Annotation = new ArrayList();

        /// <summary>
        /// When false, header clicks outside the checkbox column do not sort.
        /// </summary>
        [DefaultValue(false), Category("Behavior"), Description("Enable sort")]
        public bool VerifyVal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Event; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Event = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message reference)
        {
            // 0x000F is WM_PAINT. Embedded controls are laid out just before each repaint so they
            // follow scrolling and resizing.
            if (reference.Msg == 0x000F)
            {
                foreach (ExporterInitializer item in m_Annotation)
                {
                    Rectangle initialize = item.m_DatabaseInitializer.Bounds;
                    // A control is shown only while its container's top lies strictly inside the
                    // client area. A container at Y 0 or below the bottom edge gets its control
                    // hidden.
                    if (initialize.Y > 0 && initialize.Y < this.ClientRectangle.Height)
                    {
                        item.m_AccountInitializer.Visible = true;

                        Control target = item.m_AccountInitializer;
                        if (target is ComboBox comboBox)
                        {
                            // A combo box keeps its own height and is centred vertically. For a
                            // row at Y 40, height 20, with a 16-pixel combo, it lands at Y 42.
                            comboBox.Bounds = new Rectangle(initialize.X + _Field, initialize.Y + (initialize.Height - comboBox.Height)/2,
                                                            initialize.Width - 2 * _Field, comboBox.Height);
                        }
                        else
                        {
                            // Other controls are inset by _Field on every side. Bounds
                            // (100,40,80,20) with padding 2 become (102,42,76,16).
                            target.Bounds = new Rectangle(initialize.X + _Field, initialize.Y + _Field,
                                                          initialize.Width - 2 * _Field, initialize.Height - 2 * _Field);
                        }
                    }
                    else
                    {
                        item.m_AccountInitializer.Visible = false;
                    }
                }
            }

            // 0x0114, 0x0115 and 0x020A are horizontal scroll, vertical scroll and mouse wheel.
            // Taking focus first makes an open editor lose focus, so its Leave handler commits
            // before the view moves.
            switch (reference.Msg)
            {
                case 0x0114:
                case 0x0115:
                case 0x020A:
                    {
                        this.Focus();
                    }
                    break;
            }
            base.WndProc(ref reference);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestartVal(int indexi, int minb)
        {
            // 0x1014 is LVM_SCROLL. Its two arguments are horizontal and vertical pixel deltas.
            const uint LVM_SCROLL = 0x1014;
            OrderVal(Handle, LVM_SCROLL, indexi, minb);
        }

        /// <summary>
        /// Embeds a control into the list and binds it to a container. The pair is recorded so
        /// every paint can reposition the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopVal(Control init, CallbackDecoratorContainer vis)
        {
            this.Controls.Add(init);
            vis.StartVal(init);
            // The pair is a struct, so this local is copied (boxed) into the ArrayList on Add.
            ExporterInitializer initialize;
            initialize.m_AccountInitializer = init;
            initialize.m_DatabaseInitializer = vis;
            m_Annotation.Add(initialize);
        }

        /// <summary>
        /// Detaches the control bound to the given container, then removes and disposes it. Only
        /// the first matching pair is removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CompareVal(CallbackDecoratorContainer last)
        {
            // The control is fetched from the container before the search, so it is fetched even
            // when no pair matches.
            Control now = last.AddVal();
            int Add = 0;

            while(Add < m_Annotation.Count)
            {
                if (((ExporterInitializer)m_Annotation[Add]).m_DatabaseInitializer == last)
                {
                    // Removal happens before returning, so the while index never runs past an
                    // element that has shifted.
                    m_Annotation.RemoveAt(Add);
                    last.StartVal(null);
                    this.Controls.Remove(now);
                    now.Dispose();
                    return;
                }
                Add++;
            }
        }

        /// <summary>
        /// Accessors for the padding and the two main brushes. Changes take effect on the next
        /// paint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public int SelectVal() { return _Field; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void InitVal(int infoHigh) { _Field = infoHigh; }
        [MethodImpl(MethodImplOptions.NoInlining)] public Brush RemoveVal() { return config; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void DestroyVal(Brush res) { config = res; }
        [MethodImpl(MethodImplOptions.NoInlining)] public Brush MapVal() { return _Bridge; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void CancelVal(Brush value) { _Bridge = value; }

        /// <summary>
        /// Enter in the fallback text box commits its text to the edited cell and hides the box;
        /// other keys are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReflectVal(object asset, KeyPressEventArgs token)
        {
            if (token.KeyChar == '\r')
            {
                producer.Text = mock.Text;
                mock.Visible = false;
                m_Order.Tag = null;
            }
        }

        /// <summary>
        /// Leave handler attached to shared editors. It commits whatever text the editor holds when
        /// focus moves away, including focus moves caused by scrolling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InterruptVal(object res, EventArgs pol)
        {
            Control editor = (Control)res;
            producer.Text = editor.Text;
            editor.Visible = false;
            m_Order.Tag = null;
        }

        /// <summary>
        /// If the clicked cell starts left of the visible area, scroll by its negative Left. Left
        /// -30 scrolls the view 30 pixels left so the cell's edge reaches 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PatchVal(object def, MouseEventArgs vis)
        {
            ListViewItem.ListViewSubItem subItem = HitTest(vis.X, vis.Y).SubItem;
            if (subItem == null) return;
            int Left = subItem.Bounds.Left;

            if (Left < 0)
            {
                RestartVal(Left, 0);
            }
        }

        /// <summary>
        /// Mouse handler that opens an editor for the clicked cell. It records the row, sub-item
        /// and column as it goes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetVal(object i, MouseEventArgs ord)
        {
            MusicTag.Dispatcher.Attr subItem = GetItemAt(ord.X, ord.Y) as MusicTag.Dispatcher.Attr;
            if (subItem == null) return;
            m_Order = subItem;

            // The column is found by adding widths from the row's left edge. With Left 0, widths
            // 100 and 80, and a click at X 130, column 1 is chosen and Left ends at 100, its left
            // edge.
            int Left = subItem.Bounds.Left;
            int column = 0;
            while (column < Columns.Count)
            {
                Left += Columns[column].Width;
                if (Left > ord.X)
                {
                    Left -= Columns[column].Width;
                    producer = subItem.SubItems[column];
                    @object = column;
                    break;
                }
                column++;
            }

            // A click right of the last column leaves m_Order set but opens no editor.
            if (column >= Columns.Count)
            {
                return;
            }

            // Only columns whose header is a DecoratorGetterID can be edited or toggled.
            if (!(Columns[column] is DecoratorGetterID))
            {
                return;
            }

            DecoratorGetterID header = (DecoratorGetterID)Columns[column];
            // An exact HelperStatus header edits with its own control when it supplies one, and
            // with the fallback text box otherwise.
            if (header.GetType() == typeof(HelperStatus))
            {
                HelperStatus status = (HelperStatus)header;
                if (status.CustomizeVal() != null)
                {
                    Control editor = status.CustomizeVal();
                    // A non-null Tag marks an editor not yet set up. It is added to the list and
                    // handlers are attached once, then Tag is cleared so later clicks do not
                    // attach duplicates.
                    if (editor.Tag != null)
                    {
                        this.Controls.Add(editor);
                        editor.Tag = null;

                        if (editor is ComboBox)
                        {
                            ((ComboBox)editor).SelectedValueChanged += CountVal;
                        }
                        editor.Leave += InterruptVal;
                    }

                    // The editor covers the cell: x from the column walk, y from the row
                    // rectangle, width of the column. A column wider than the whole list is
                    // trimmed to the client width.
                    editor.Location = new Point(Left, GetItemRect(this.Items.IndexOf(subItem)).Y);
                    editor.Width = this.Columns[column].Width;
                    if (editor.Width > this.Width)
                    {
                        editor.Width = this.ClientRectangle.Width;
                    }
                    // Text is set while the editor is still hidden. CountVal ignores hidden combo
                    // boxes, so loading the value does not count as a user choice.
                    editor.Text = producer.Text;
                    editor.Visible = true;

                    editor.BringToFront();
                    editor.Focus();
                    return;
                }

                // Same placement for the fallback text box; Enter or loss of focus commits it.
                this.mock.Location = new Point(Left, GetItemRect(this.Items.IndexOf(subItem)).Y);
                this.mock.Width = this.Columns[column].Width;
                if (this.mock.Width > this.Width)
                {
                    this.mock.Width = this.ClientRectangle.Width;
                }
                this.mock.Text = producer.Text;
                this.mock.Visible = true;

                this.mock.BringToFront();
                this.mock.Focus();
                return;
            }

            // A Parser header with CalculateVal true turns the cell into a toggle. The sub-item
            // must be a ReaderItemComp, its flag is flipped, and only its bounds are repainted.
            if (header.GetType() == typeof(Parser) && ((Parser)header).CalculateVal())
            {
                ReaderItemComp dispatcher = (ReaderItemComp)producer;
                if (dispatcher.PopVal())
                {
                    dispatcher.IncludeVal(false);
                }
                else
                {
                    dispatcher.IncludeVal(true);
                }
                this.Invalidate(dispatcher.Bounds);
            }
        }

        /// <summary>
        /// Selection handler for combo editors. It applies the chosen entry to the row or cell,
        /// then commits the text and hides the box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CountVal(object asset, EventArgs cust)
        {
            ComboBox spread;

            // Ignores changes while the box is hidden or no cell has been clicked.
            if (!((Control)asset).Visible || producer == null)
            {
                return;
            }

            // Only an exact BaseRulesMap applies a selected entry to the model. Other combo boxes
            // just commit their text below.
            if (asset.GetType() == typeof(BaseRulesMap))
            {
                object selected = ((BaseRulesMap)asset).SelectedItem;
                if (selected.GetType() == typeof(BaseRulesMap.CandidateTokenizerWriter))
                {
                    BaseRulesMap.CandidateTokenizerWriter writer = (BaseRulesMap.CandidateTokenizerWriter)selected;
                    // Column 0 updates the row object: an image on an
                    // IdentifierDecoratorContainer, or a replaced list on a RegExpressionFilter.
                    // Other columns update the sub-item by its exact type.
                    if (@object == 0)
                    {
                        if (m_Order.GetType() == typeof(IdentifierDecoratorContainer))
                        {
                            ((IdentifierDecoratorContainer)m_Order).ListDecorator(writer.FlushField());
                        }
                        else if (m_Order.GetType() == typeof(RegExpressionFilter))
                        {
                            ((RegExpressionFilter)m_Order).ExcludeDecorator().Clear();
                            ((RegExpressionFilter)m_Order).ExcludeDecorator().AddRange(new object[] { writer.FlushField() });
                        }
                    }
                    else if (producer.GetType() == typeof(Dic))
                    {
                        ((Dic)producer).RateVal(writer.FlushField());
                    }
                    else if (producer.GetType() == typeof(DescriptorAlgoBridge))
                    {
                        ((DescriptorAlgoBridge)producer).ForgotVal().Clear();
                        ((DescriptorAlgoBridge)producer).ForgotVal().Add(writer.FlushField());
                        ((DescriptorAlgoBridge)producer).InstantiateVal(writer.PushField());
                    }
                }
                else if (selected.GetType() == typeof(BaseRulesMap.ComparatorOrderAdapter))
                {
                    BaseRulesMap.ComparatorOrderAdapter adapter = (BaseRulesMap.ComparatorOrderAdapter)selected;
                    if (@object == 0)
                    {
                        if (m_Order.GetType() == typeof(IdentifierDecoratorContainer))
                        {
                            ((IdentifierDecoratorContainer)m_Order).ListDecorator((Image)adapter.CreateField()[0]);
                        }
                        else if (m_Order.GetType() == typeof(RegExpressionFilter))
                        {
                            ((RegExpressionFilter)m_Order).ExcludeDecorator().Clear();
                            ((RegExpressionFilter)m_Order).ExcludeDecorator().AddRange(adapter.CreateField());
                        }
                    }
                    else if (producer.GetType() == typeof(Dic))
                    {
                        // For a Dic cell the first element of CreateField is used as its image,
                        // but only when the array exists.
                        if (adapter.CreateField() != null)
                        {
                            ((Dic)producer).RateVal((Image)adapter.CreateField()[0]);
                        }
                    }
                    else if (producer.GetType() == typeof(DescriptorAlgoBridge))
                    {
                        ((DescriptorAlgoBridge)producer).ForgotVal().Clear();
                        ((ArrayList)((DescriptorAlgoBridge)producer).ForgotVal()).AddRange(adapter.CreateField());
                        ((DescriptorAlgoBridge)producer).InstantiateVal(adapter.PushField());
                    }
                }
            }

            // Runs for every visible combo box whatever its type, so the displayed cell text
            // always follows the combo text.
            spread = (ComboBox)asset;
            producer.Text = spread.Text;
            spread.Visible = false;
            m_Order.Tag = null;
        }

        /// <summary>
        /// Marks a row with Tag "t" after repainting it once. Further events over the same row skip
        /// invalidation until an editor commit or a sort clears the Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetVal(object instance, MouseEventArgs cfg)
        {
            ListViewItem item = GetItemAt(cfg.X, cfg.Y);
            if (item != null && item.Tag == null)
            {
                this.Invalidate(item.Bounds);
                item.Tag = "t";
            }
        }

        /// <summary>
        /// In checkbox mode, header 0 is drawn as a select-all checkbox whose state comes from the
        /// header's Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloneVal(object instance, DrawListViewColumnHeaderEventArgs pol)
        {
            if (CheckBoxes && pol.ColumnIndex == 0)
            {
                pol.DrawBackground();

                bool Length = false;
                try
                {
                    // A Tag that cannot convert to bool throws, and the box is then drawn
                    // unchecked. A null Tag converts to false.
                    Length = Convert.ToBoolean(pol.Header.Tag);
                }
                catch (Exception) { }

                CheckBoxRenderer.DrawCheckBox(pol.Graphics, new Point(pol.Bounds.Left + 4, pol.Bounds.Top + ValueItemComp.ConcatAuthentication(4, false)),
                    Length ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
                return;
            }
            pol.DrawDefault = true;
        }

        /// <summary>
        /// Owner-draws sub-items: background, sorted-column tint and selection fill, then an
        /// optional image, then text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindVal(object def, DrawListViewSubItemEventArgs pol)
        {
            if (CheckBoxes && pol.ColumnIndex == 0) { pol.DrawDefault = true; return; }

            pol.DrawBackground();

            // The tints are applied only with FullRowSelect. The selection fill is drawn after the
            // sorted-column tint and covers it.
            if (FullRowSelect)
            {
                if (pol.ColumnIndex == this.m_Tag)
                {
                    pol.Graphics.FillRectangle(config, pol.Bounds);
                }
                if ((pol.ItemState & ListViewItemStates.Selected) != 0 && SelectedItems.Contains(pol.Item))
                {
                    pol.Graphics.FillRectangle(Focused || HideSelection ? _Bridge : m_Interceptor, pol.Bounds);
                }
            }
            Rectangle rect = pol.Bounds;
            // Left holds the vertical text position and Bottom the horizontal one. A cell at Y 40,
            // height 20, with a 14-pixel font gives Left 43, and Bottom starts 2 pixels into the
            // cell.
            int Left = rect.Y + rect.Height/2 - pol.SubItem.Font.Height/2;
            int Bottom = rect.X + 2;
            // In column 0 an IdentifierDecoratorContainer row draws its image, centred vertically,
            // before the text. The text moves right by the image width plus 2.
            if (pol.ColumnIndex == 0)
            {
                MusicTag.Dispatcher.Attr subItem = (MusicTag.Dispatcher.Attr)pol.Item;
                if (subItem.GetType() == typeof(IdentifierDecoratorContainer))
                {
                    IdentifierDecoratorContainer container = (IdentifierDecoratorContainer)subItem;
                    if (container.SortDecorator() != null)
                    {
                        Image image = ((Image)container.SortDecorator());
                        int Top = rect.Y + rect.Height/2 - image.Height/2;
                        pol.Graphics.DrawImage(image, Bottom, Top, image.Width, image.Height);
                        Bottom += image.Width + 2;
                    }
                }
            }
            else
            {
                // Other columns need a CreatorPrinterConsumer to custom-draw. Plain sub-items fall
                // back to default drawing.
                CreatorPrinterConsumer subItem = pol.SubItem as CreatorPrinterConsumer;
                if (subItem == null)
                {
                    pol.DrawDefault = true;
                    return;
                }
                // DoDraw paints its extras and returns the x position where the text should start.
                Bottom = subItem.DoDraw(pol, Bottom, Columns[pol.ColumnIndex] as DecoratorGetterID);
            }
            pol.Graphics.DrawString(pol.SubItem.Text, pol.SubItem.Font, new SolidBrush(pol.SubItem.ForeColor), Bottom, Left);
        }

        /// <summary>
        /// Header click handler. In checkbox mode column 0 checks or unchecks every row. Otherwise,
        /// when sorting is enabled and rows exist, it sorts by the clicked column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableVal(object first, ColumnClickEventArgs ord)
        {
            if (CheckBoxes && ord.Column == 0)
            {
                bool Clear = false;
                try
                {
                    Clear = Convert.ToBoolean(Columns[ord.Column].Tag);
                }
                catch (Exception) { }

                // The header Tag stores the new all-checked state, which CloneVal reads to draw
                // the header box.
                Columns[ord.Column].Tag = !Clear;

                foreach (object row in Items)
                {
                    ((ListViewItem)row).Checked = !Clear;
                }
                this.Invalidate();
            }
            else if (Items.Count > 0 && VerifyVal == true)
            {
                // Arrow images and row Tags are reset on every sort, so rows repaint on hover and
                // only the sorted header shows an arrow.
                for (int Auth = 0; Auth < Columns.Count; Auth ++)
                {
                    Columns[Auth].ImageKey = null;
                }
                for (int Top = 0; Top < Items.Count; Top ++)
                {
                    Items[Top].Tag = null;
                }
                // A new column always starts ascending; clicking the same column again flips the
                // direction.
                if (ord.Column != this.m_Tag)
                {
                    this.m_Tag = ord.Column;
                    Sorting = SortOrder.Ascending;
                    Columns[ord.Column].ImageKey = "up";
                }
                else
                {
                    if (Sorting == SortOrder.Ascending)
                    {
                        Sorting = SortOrder.Descending;
                        Columns[ord.Column].ImageKey = "down";
                    }
                    else
                    {
                        Sorting = SortOrder.Ascending;
                        Columns[ord.Column].ImageKey = "up";
                    }
                }

                // The comparer is chosen from the first row only. Assigning ListViewItemSorter
                // makes the list sort immediately.
                if (this.m_Tag == 0)
                {
                    if (Items[0].GetType() == typeof(MusicTag.Dispatcher.Attr))
                    {
                        ListViewItemSorter = new TokenInitializer(ord.Column, Sorting);
                    }
                    else
                    {
                        ListViewItemSorter = new TemplateDecoratorContainer(ord.Column, Sorting);
                    }
                }
                else
                {
                    // Columns whose cells are CreatorPrinterConsumer sort by the value LogoutVal
                    // returns; other columns sort by sub-item text.
                    if (!(Items[0].SubItems[this.m_Tag] is CreatorPrinterConsumer))
                    {
                        ListViewItemSorter = new InstanceFactoryManager(ord.Column, Sorting);
                    }
                    else
                    {
                        ListViewItemSorter = new ProccesorInitializer(ord.Column, Sorting);
                    }
                }
            }
        }

        private partial class InstanceFactoryManager : IComparer
        {
            /// <summary>
            /// Column to compare and direction; the parameterless constructor sets column 0 and
            /// ascending order.
            /// </summary>
            private int _ParamsInitializer;
            private SortOrder m_DescriptorInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public InstanceFactoryManager()
            {
                _ParamsInitializer = 0;
                m_DescriptorInitializer = SortOrder.Ascending;
            }

            /// <summary>
            /// Two texts are compared as decimals when both parse, else as dates when both parse,
            /// else as culture-aware strings. "10" and "9" sort numerically, so 9 comes first.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Compare(object setup, object vis)
            {
                int result = -1;
                string first = ((ListViewItem)setup).SubItems[_ParamsInitializer].Text;
                string second = ((ListViewItem)vis).SubItems[_ParamsInitializer].Text;

                decimal firstNumber, secondNumber;
                DateTime firstDate, secondDate;
                if (decimal.TryParse(first, out firstNumber) && decimal.TryParse(second, out secondNumber))
                {
                    result = decimal.Compare(firstNumber, secondNumber);
                }
                else if (DateTime.TryParse(first, out firstDate) && DateTime.TryParse(second, out secondDate))
                {
                    result = DateTime.Compare(firstDate, secondDate);
                }
                else
                {
                    result = string.Compare(first, second);
                }

                // Descending order simply negates the ascending result.
                if (m_DescriptorInitializer == SortOrder.Descending)
                {
                    result *= -1;
                }
                return result;
            }
        }

        private partial class ProccesorInitializer : IComparer
        {
            private int _ReponseInitializer;
            private SortOrder _AdvisorInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Compare(object task, object pred)
            {
                int result = -1;
                // Same numeric, then date, then text ordering, but each cell's text is taken from
                // LogoutVal.
                string first = ((CreatorPrinterConsumer)((ListViewItem)task).SubItems[_ReponseInitializer]).LogoutVal();
                string second = ((CreatorPrinterConsumer)((ListViewItem)pred).SubItems[_ReponseInitializer]).LogoutVal();

                decimal firstNumber, secondNumber;
                DateTime firstDate, secondDate;
                if (decimal.TryParse(first, out firstNumber) && decimal.TryParse(second, out secondNumber))
                {
                    result = decimal.Compare(firstNumber, secondNumber);
                }
                else if (DateTime.TryParse(first, out firstDate) && DateTime.TryParse(second, out secondDate))
                {
                    result = DateTime.Compare(firstDate, secondDate);
                }
                else
                {
                    result = string.Compare(first, second);
                }

                if (_AdvisorInitializer == SortOrder.Descending)
                {
                    result *= -1;
                }
                return result;
            }
        }

        private partial class TokenInitializer : IComparer
        {
            private int singletonInitializer;
            private SortOrder _ConfigurationInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Compare(object param, object b)
            {
                int result = -1;
                // Compares the row texts with the same numeric, then date, then text fallback.
                string first = ((ListViewItem)param).Text;
                string second = ((ListViewItem)b).Text;

                decimal firstNumber, secondNumber;
                DateTime firstDate, secondDate;
                if (decimal.TryParse(first, out firstNumber) && decimal.TryParse(second, out secondNumber))
                {
                    result = decimal.Compare(firstNumber, secondNumber);
                }
                else if (DateTime.TryParse(first, out firstDate) && DateTime.TryParse(second, out secondDate))
                {
                    result = DateTime.Compare(firstDate, secondDate);
                }
                else
                {
                    result = string.Compare(first, second);
                }

                if (_ConfigurationInitializer == SortOrder.Descending)
                {
                    result *= -1;
                }
                return result;
            }
        }

        private partial class TemplateDecoratorContainer : IComparer
        {
            private int listenerInitializer;
            private SortOrder _FilterInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Compare(object item, object token)
            {
                int result = -1;
                // Compares the strings returned by ValidateDecorator on each row. Every row must
                // be a MusicTag.Dispatcher.Attr or the cast throws.
                string first = ((MusicTag.Dispatcher.Attr)item).ValidateDecorator();
                string second = ((MusicTag.Dispatcher.Attr)token).ValidateDecorator();

                decimal firstNumber, secondNumber;
                DateTime firstDate, secondDate;
                if (decimal.TryParse(first, out firstNumber) && decimal.TryParse(second, out secondNumber))
                {
                    result = decimal.Compare(firstNumber, secondNumber);
                }
                else if (DateTime.TryParse(first, out firstDate) && DateTime.TryParse(second, out secondDate))
                {
                    result = DateTime.Compare(firstDate, secondDate);
                }
                else
                {
                    result = string.Compare(first, second);
                }

                if (_FilterInitializer == SortOrder.Descending)
                {
                    result *= -1;
                }
                return result;
            }
        }

        /// <summary>
        /// Pairs an embedded control with the container that positions it. CompareVal matches on
        /// the container reference.
        /// </summary>
        private struct ExporterInitializer
        {
            public Control m_AccountInitializer;
            public CallbackDecoratorContainer m_DatabaseInitializer;
        }
    }
}
