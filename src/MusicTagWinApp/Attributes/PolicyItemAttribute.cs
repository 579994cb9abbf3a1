/*
 * Turns a list view into an editable, sortable grid that can host child controls. Each hosted
 * control is paired with a Reader in m_Configuration; whenever message 15 arrives, WndProc lays
 * each control over its reader's Bounds and hides any that fall outside the client area. A mouse
 * click (MoveObject) finds the clicked cell, remembers it in m_Resolver and its row in _Info, and
 * then either shows an editor over the cell or toggles a QueuePropertyRecord. The edit is
 * committed by PatchObject when Enter is pressed, by PopObject when the editor loses focus, or by
 * MapObject when a combo box selection changes. Column clicks either toggle every checkbox or
 * choose one of four comparers for sorting, and the owner-draw handlers paint the checkbox header,
 * the sorted column and the selection.
 */
#region using

using MusicTag.Descriptors;
using MusicTag.Polices;
using MusicTag.Records;
using MusicTag.Services;
using MusicTag.Templates;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Lists;
using MusicTagWinApp.Writers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

#endregion

namespace MusicTagWinApp.Attributes
{
    internal partial class PolicyItemAttribute : Utils
    {
        /// <summary>
        /// Imports the user32 SendMessage function under the name SearchObject; RegisterObject
        /// calls it with this control's handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern Boolean SearchObject(IntPtr hWnd, UInt32 msg, Int32 wParam, Int32 lParam);

        /// <summary>
        /// Runs before base.WndProc, so the hosted controls are placed before the base handler
        /// processes the message. For other message numbers only the focus switch below applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message instance)
        {
            // Holds the current reader's Bounds so the visibility test and the new layout use the
            // same rectangle.
            Rectangle t;
            if (instance.Msg == 15)
                foreach (ReponseDispatcher p in m_Configuration)
                {
                    // A reader whose top edge is at or above 0, or at or below the client height,
                    // gets a hidden control. A row that starts exactly at Y = 0 is also hidden.
                    if ((t = p.m_BridgeDispatcher.Bounds).Y <= 0 || t.Y >= ClientRectangle.Height)
                    {
                        p.m_BroadcasterDispatcher.Visible = false;
                        continue;
                    }

                    // Combo boxes keep their own height and are centred vertically; every other
                    // control is inset by parser pixels on each side.
                    p.m_BroadcasterDispatcher.Visible = true;
                    if (p.m_BroadcasterDispatcher is ComboBox)
                    {
                        // Example: bounds (10, 40, 100, 20), parser 2 and a combo height of 21
                        // give X 12, Y 40 + (20 - 21) / 2 = 40 (integer division), width 96 and
                        // height 21. A text box at the same bounds gets (12, 42, 96, 16).
                        ComboBox s;
                        (s = p.m_BroadcasterDispatcher as ComboBox).Bounds = new Rectangle(
                            t.X + this.parser, t.Y + (t.Height - s.Height) / 2,
                            t.Width - 2 * this.parser, InitBase(s));
                    }
                    else
                        p.m_BroadcasterDispatcher.Bounds = new Rectangle(
                            t.X + parser, t.Y + parser,
                            t.Width - 2 * parser, t.Height - 2 * parser);
                }

            // Message numbers 522, 276 and 277 make the list take focus before the base handler
            // runs.
            switch (instance.Msg)
            {
                case 522:
                case 276:
                case 277:
                    Focus();
                    break;
            }
            // Called for every message, after any repositioning above.
            base.WndProc(ref instance);
        }

        /// <summary>
        /// Sends message 0x1014 to this control's own handle, with dx as wParam and dy as lParam;
        /// the Boolean result is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterObject(Int32 dx, Int32 dy) { SearchObject(Handle, 0x1014, dx, dy); }

        /// <summary>
        /// Hosts a control for a reader: it adds the control to Controls, connects it to the reader
        /// and appends the pair, so WndProc positions it on the next message 15. Duplicates are not
        /// checked, so the same reader added twice gives two entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeObject(Control param, Reader ord)
        {
            (this.Controls).Add(param);
            // Hands the control to the reader; CalcObject undoes this with ConnectObject(null).
            ord.ConnectObject(param);
            // ReponseDispatcher is a struct, so it is filled field by field and boxed into the
            // ArrayList as a copy.
            ReponseDispatcher a;
            a.m_BroadcasterDispatcher = param;
            a.m_BridgeDispatcher = ord;
            m_Configuration.Add(a);
        }

        /// <summary>
        /// Removes the first pair whose reader is res, disconnects the reader, and removes and
        /// disposes its control. When no pair matches, nothing changes and the control is neither
        /// removed nor disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CalcObject(Reader res)
        {
            // The control is fetched before the search because ConnectObject(null) runs before
            // Controls.Remove needs it.
            Control a = res.VerifyObject();
            for (Int32 b = 0; b < m_Configuration.Count; ++b)
                if (((ReponseDispatcher)m_Configuration[b]).m_BridgeDispatcher == res)
                {
                    // Returning right after RemoveAt means the index shift caused by the removal
                    // never affects the loop.
                    m_Configuration.RemoveAt(b);
                    res.ConnectObject(null);
                    Controls.Remove(a);
                    a.Dispose();
                    return;
                }
        }

        /// <summary>
        /// Gets or sets parser, the inset in pixels that WndProc applies around hosted controls (2
        /// by default).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 ResolveObject() { return this.parser; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IncludeObject(Int32 value) { this.parser = value; }

        /// <summary>
        /// Gets or sets the brush that GetObject uses to fill cells of the sorted column when
        /// FullRowSelect is on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Brush WriteObject() { return this._Prototype; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DefineObject(Brush param) { this._Prototype = param; }

        /// <summary>
        /// Gets or sets the brush that GetObject uses to fill selected rows when the list is
        /// focused or HideSelection is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Brush OrderObject() { return this._Proxy; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteObject(Brush brush) { this._Proxy = brush; }

        /// <summary>
        /// Gates sorting in SetupObject. Toggling the checkbox column with a click on column 0
        /// works whether or not this is set.
        /// </summary>
        [DefaultValue(false), Description("Enable sort"), Category("Behavior")]
        public Boolean ConcatObject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return worker; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { worker = value; }
        }


        #region event handling

        /// <summary>
        /// Commits the shared text box when Enter is pressed: the text goes into the last clicked
        /// cell, the box is hidden and the row's Tag is cleared, so CompareObject will invalidate
        /// that row again. It always reads _Observer, whichever control raised the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PatchObject(Object param, KeyPressEventArgs attr)
        {
            if (attr.KeyChar == (int)Keys.Enter)
            {
                this.m_Resolver.Text = _Observer.Text;
                _Observer.Visible = false;
                VisitBase(_Info, null);
            }
        }

        /// <summary>
        /// Commits an Advisor editor when it loses focus. MoveObject attaches this handler once per
        /// editor; the sender's text goes into the last clicked cell, the sender is hidden and the
        /// row's Tag is cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopObject(Object task, EventArgs ivk)
        {
            Control dat = (Control)task;
            this.m_Resolver.Text = dat.Text;
            dat.Visible = false;
            _Info.Tag = null;
        }

        /// <summary>
        /// When the clicked cell starts left of the client origin, its negative left edge is passed
        /// as dx to RegisterObject with dy 0. Example: Left = -35 sends RegisterObject(-35, 0);
        /// cells with Left &gt;= 0 and clicks outside any cell do nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintObject(Object sender, MouseEventArgs col)
        {
            ListViewItem.ListViewSubItem attrs = HitTest(col.X, col.Y).SubItem;
            if (attrs == null) return;

            Int32 vitem = attrs.Bounds.Left;
            if (vitem < 0) RegisterObject(vitem, 0);

        }

        /// <summary>
        /// Starts a cell edit. Only Initializer rows react; the row, cell and column index are
        /// recorded before the column type is checked, so clicks on non-editable columns still
        /// update m_Resolver and parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveObject(Object first, MouseEventArgs b)
        {
            Initializer attr;
            if ((attr = GetItemAt(b.X, b.Y) as Initializer) == null)
                return;

            _Info = attr;

            // l walks the column edges from the row's left edge. Example: row left 0 and widths
            // 100, 80, 120 with a click at X = 150. After column 0, l = 100, which is not > 150;
            // after column 1, l = 180 > 150, so l goes back to 100 and column 1 is chosen.
            Int32 l, i;
            for (l = attr.Bounds.Left, i = 0; i < Columns.Count; i++)
            {
                l += Columns[i].Width;
                if (l > b.X)
                {
                    l -= Columns[i].Width;
                    m_Resolver = attr.SubItems[i];
                    parameter = i;
                    break;
                }
            }

            // When the click is right of the last column, the loop ends with i == Columns.Count,
            // and there is no cell to edit.
            if (i == Columns.Count) return;
            // Only IndexerCodeContainer columns are editable; clicks on other columns stop here.
            if (!(Columns[i] is IndexerCodeContainer)) return;
            IndexerCodeContainer flg;
            flg = (IndexerCodeContainer)Columns[i];

            // This is an exact type test, so a subclass of Advisor falls to the else branch.
            if (flg.GetType() == typeof(Advisor))
            {
                Advisor adv = (Advisor)flg;
                // An Advisor that supplies its own control uses it as the editor; otherwise the
                // shared _Observer text box is used.
                if (adv.InitObject() != null)
                {
                    Control atr;
                    atr = adv.InitObject() as Control;
                    // A non-null Tag marks an editor that has not been hosted yet. Clearing it
                    // after the first setup keeps later clicks from adding the control again or
                    // subscribing its handlers twice.
                    if (atr.Tag != null)
                    {
                        this.Controls.Add(atr);
                        atr.Tag = null;
                        if (atr is ComboBox) ((ComboBox)atr).SelectedValueChanged+= new EventHandler(MapObject);
                        atr.Leave+= new EventHandler(PopObject);
                    }

                    // The editor is placed at the column's left edge l and at the row's top, taken
                    // from GetItemRect.
                    atr.Location = new Point(l, GetItemRect(Items.IndexOf(attr)).Y);
                    atr.Width = Columns[i].Width;
                    // An editor wider than the whole list is cut down to the client width.
                    if (atr.Width > this.Width) atr.Width = ClientRectangle.Width;

                    // Loads the cell's current text into the editor before it is shown.
                    PopBase(atr, this.m_Resolver.Text);

                    atr.Visible = true;
                    atr.BringToFront();
                    atr.Focus();
                    return;
                }

                // Fallback editor: the shared text box gets the same placement and width clamp,
                // and it is committed by PatchObject on Enter.
                this._Observer.Location =new Point(l,GetItemRect(Items.IndexOf(attr)).Y);
                StopBase(this._Observer, Columns[i].Width);
                if (this._Observer.Width > this.Width) this._Observer.Width = ClientRectangle.Width;
                this._Observer.Text = this.m_Resolver.Text;
                this._Observer.Visible = true;
                this._Observer.BringToFront();
                this._Observer.Focus();
            }
            else
            {
                // An exact ProcessCodeContainer column with FlushObject true has no editor; it
                // flips the cell's state and repaints just that cell. The cell must be a
                // QueuePropertyRecord for the cast to succeed.
                if (flg.GetType() == typeof(ProcessCodeContainer) && ((ProcessCodeContainer)flg).FlushObject())
                {
                    QueuePropertyRecord qbyhubProperty;
                    // CountObject true leads to EnableObject(false), and false leads to
                    // EnableObject(true).
                    if ((qbyhubProperty = (QueuePropertyRecord)m_Resolver).CountObject()) qbyhubProperty.EnableObject(false);
                    else qbyhubProperty.EnableObject(true);
                    Invalidate(qbyhubProperty.Bounds);
                }
            }
        }


        /// <summary>
        /// Commits a combo box selection into the last clicked cell or row. Events from a hidden
        /// combo, or when no cell has been clicked, are ignored. Every sender that passes those
        /// checks must be a ComboBox, because of the cast at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MapObject(Object first, EventArgs selection)
        {
            if (!CreateBase((Control)first)) return;
            if (m_Resolver == null) return;

            // Only a Publisher sender pushes typed values; any other combo commits just its text
            // below.
            if (first.GetType() == typeof(Publisher))
            {
                Object sel = ((Publisher)first).SelectedItem;

                // An IssuerDispatcher selection supplies a single value from AwakeParser and, for
                // Indexer cells, a second value from MoveParser.
                if (sel.GetType() == typeof(Publisher.IssuerDispatcher))
                {
                    Publisher.IssuerDispatcher author = (Publisher.IssuerDispatcher)sel;
                    // parameter is the column index from the last click; column 0 updates the row
                    // object _Info rather than a cell.
                    if (parameter == 0)
                    {
                        // A Candidate row takes the value through UpdateConsumer, and an
                        // IteratorConsumerWriter row has its list replaced by a one-element list.
                        if (_Info.GetType() == typeof(Candidate))
                            ((Candidate)_Info).UpdateConsumer(author.AwakeParser());
                        else if (NewBase(_Info.GetType(), PushBase(typeof(IteratorConsumerWriter).TypeHandle)))
                        {
                            IteratorConsumerWriter per = (IteratorConsumerWriter)_Info;
                            per.FindConsumer().Clear();
                            per.FindConsumer().AddRange(new Object[] { author.AwakeParser() });
                        }
                    }
                    else
                    {
                        // In other columns, a ClientConsumerWriter cell gets RemoveObject with the
                        // value, and an Indexer cell has its list replaced by that single value
                        // plus CloneObject with MoveParser.
                        if (NewBase(m_Resolver.GetType(), typeof(ClientConsumerWriter)))
                            ((ClientConsumerWriter)m_Resolver).RemoveObject(author.AwakeParser());
                        else if (m_Resolver.GetType() == PushBase(typeof(Indexer).TypeHandle))
                        {
                            Indexer inst;
                            inst = (Indexer)m_Resolver;
                            inst.RestartObject().Clear();
                            inst.RestartObject().Add(author.AwakeParser());
                            inst.CloneObject(author.MoveParser());
                        }
                    }

                }
                else if (sel.GetType() == PushBase(typeof(Publisher.PolicyConsumerWriter).TypeHandle))
                {
                    // A PolicyConsumerWriter selection supplies a list from ListParser rather than
                    // a single value.
                    Publisher.PolicyConsumerWriter per;
                    per = (Publisher.PolicyConsumerWriter)sel;
                    if (parameter == 0)
                    {
                        // A Candidate row takes the first list element, which must be an Image;
                        // CustomizeBase returns that same ListParser result, cast to ArrayList.
                        if (_Info.GetType() == typeof(Candidate))
                            ((Candidate)_Info).UpdateConsumer((Image)((ArrayList)CustomizeBase(per))[0]);
                        else if (_Info.GetType() == PushBase(typeof(IteratorConsumerWriter).TypeHandle))
                        {
                            IteratorConsumerWriter kq;
                            (kq = (IteratorConsumerWriter)_Info).FindConsumer().Clear();
                            kq.FindConsumer().AddRange(per.ListParser());
                        }
                    }
                    else if (m_Resolver.GetType() == typeof(ClientConsumerWriter))
                    {
                        // Only this path checks the list for null before reading its first element
                        // as an Image.
                        if (per.ListParser() != null)
                            ((ClientConsumerWriter)m_Resolver).RemoveObject((Image)per.ListParser()[0]);
                    }
                    else if (m_Resolver.GetType() == PushBase(typeof(Indexer).TypeHandle))
                    {
                        Indexer inst;
                        inst = (Indexer)m_Resolver;
                        inst.RestartObject().Clear();
                        inst.RestartObject().AddRange(per.ListParser());
                        // ListBase casts inst to ConsumerItemList and MoveParser's result to
                        // String, so this path relies on both casts holding.
                        ListBase(inst, per.MoveParser());
                    }
                }
            }

            // The combo text is written to the cell after any typed update, then the combo is
            // hidden and the row's Tag is cleared so CompareObject can repaint the row again.
            ComboBox combo = (ComboBox)first;
            m_Resolver.Text = (String)TestBase(combo);
            DeleteBase(combo, false);
            _Info.Tag = null;
        }

        /// <summary>
        /// Invalidates a row's bounds the first time the mouse event lands on it, then marks the
        /// row with Tag "t". The editor commits and SetupObject clear the Tag, which allows the row
        /// to be invalidated again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CompareObject(Object setup, MouseEventArgs reg)
        {
            ListViewItem jbj;

            jbj = GetItemAt(reg.X, reg.Y);
            if (jbj == null || jbj.Tag != null) return;

            SearchBase(this, jbj.Bounds);
            jbj.Tag = "t";
        }

        /// <summary>
        /// With CheckBoxes on, the header of column 0 is drawn as a checkbox showing the header's
        /// Tag; SetupObject flips that Tag. Every other header uses default drawing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AwakeObject(Object task, DrawListViewColumnHeaderEventArgs reg)
        {
            if (CheckBoxes && EnableBase(reg) == 0)
            {
                reg.DrawBackground();

                Boolean fix = false;
                // A Tag that cannot convert to Boolean is swallowed and leaves the box unchecked;
                // a null Tag converts to false.
                try { fix = Convert.ToBoolean(reg.Header.Tag); }
                catch (Exception) { }

                CheckBoxRenderer.DrawCheckBox(reg.Graphics, new Point(
                    reg.Bounds.Left + 4, reg.Bounds.Top + DispatcherStatusDescriptor.PopPublisher(4, false)), 
                    (fix ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal));
                return;
            }

            reg.DrawDefault = true;
        }


        /// <summary>
        /// Paints one cell. With CheckBoxes on, column 0 keeps default drawing; other cells get the
        /// background, the sort and selection fills, and then either custom content or default
        /// drawing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetObject(Object ident, DrawListViewSubItemEventArgs caller)
        {
            Int32 ptY, ptX;

            if (CheckBoxes && caller.ColumnIndex == 0)
            {
                caller.DrawDefault = true;
                return;
            }

            caller.DrawBackground();
            if (FullRowSelect)
            {
                // The sorted column, _Facade, is filled with _Prototype first; the selection fill
                // that follows paints over it on selected rows.
                if (caller.ColumnIndex == this._Facade) CheckBase(caller.Graphics, this._Prototype, caller.Bounds);
                // _Decorator (silver) shows a selection while the list is unfocused and
                // HideSelection is off; otherwise _Proxy is used.
                if ((caller.ItemState & ListViewItemStates.Selected) != 0 && SelectedItems.Contains(caller.Item))
                    caller.Graphics.FillRectangle((!HideSelection && !Focused) ? _Decorator : _Proxy, ResetBase(caller));
            }

            // Centres the text vertically. Example: bounds Y 40, height 20 and font height 13 give
            // 40 + 10 - 6 = 44.
            ptY = caller.Bounds.Y + caller.Bounds.Height / 2 - caller.SubItem.Font.Height / 2;
            ptX = caller.Bounds.X + 2;

            // Column 0 casts the item to Initializer, so every row drawn here must be one. A
            // Candidate with an image draws it centred at the left edge and shifts the text right
            // by the image width plus 2.
            if (caller.ColumnIndex == 0)
            {
                Initializer icc;
                if ((icc = (Initializer)caller.Item).GetType() == typeof(Candidate))
                {
                    Candidate all;
                    all = (Candidate)icc;
                    if (all.ForgotConsumer() != null)
                    {
                        Image call = all.ForgotConsumer();
                        Int32 ar = caller.Bounds.Y + caller.Bounds.Height / 2 - call.Height / 2;
                        ((Graphics)PrintBase(caller)).DrawImage(call, ptX, ar, call.Width, call.Height);
                        ptX += call.Width + 2;
                    }
                }

                ((Graphics)PrintBase(caller)).DrawString(caller.SubItem.Text, caller.SubItem.Font, new SolidBrush(
                    caller.SubItem.ForeColor), ptX, ptY);
                return;
            }

            // Cells that are not ConsumerItemList get default drawing. A ConsumerItemList draws
            // its own content through DoDraw, which returns the x at which the text continues.
            ConsumerItemList items = caller.SubItem as ConsumerItemList;
            if (items == null)
            {
                caller.DrawDefault = true;
                return;
            }
            ptX = items.DoDraw(caller, ptX, Columns[caller.ColumnIndex] as IndexerCodeContainer);
            caller.Graphics.DrawString(caller.SubItem.Text, caller.SubItem.Font, new SolidBrush(
                IncludeBase(caller.SubItem)), ptX, ptY);
        }

        /// <summary>
        /// Handles column clicks. With CheckBoxes on, a click on column 0 toggles every item's
        /// check state; otherwise, with items present and ConcatObject set, it cycles the sort
        /// order and chooses a comparer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupObject(Object i, ColumnClickEventArgs connection)
        {
            UInt16 bfr;
            if (CheckBoxes)
                if (connection.Column == 0)
                {
                    // Reads the header's current Boolean Tag (false when it is missing or not
                    // convertible), stores the negation in it and applies that negation to every
                    // item. AwakeObject then draws the header from the new Tag.
                    Boolean filter = false;
                    try { filter = Convert.ToBoolean(CalculateBase(CloneBase(Columns, connection.Column))); }
                    catch (Exception) { }
                    QueryBase(Columns[connection.Column], !filter);
                    IEnumerator atr = (IEnumerator)RunBase(Items);
                    while (atr.MoveNext())
                        ((ListViewItem)DefineBase(atr)).Checked = !filter;
                    Invalidate();
                    return;
                }

            // Sorting needs at least one item, because Items[0] decides the comparer below.
            if (Items.Count == 0 || !ConcatObject) return;

            // Clears every header arrow and every row's Tag, which also lets CompareObject
            // invalidate the rows again.
            for (bfr = 0; bfr < Columns.Count; bfr++) Columns[bfr].ImageKey =null;
            for (bfr = 0; bfr < Items.Count; bfr++) Items[bfr].Tag =null;

            // A new column starts ascending, and repeated clicks alternate. Example: clicking
            // column 2 three times gives ascending "up", then descending "down", then ascending
            // "up". _Facade starts at -1, so the first click always counts as a new column.
            if (connection.Column != this._Facade)
            {
                this._Facade = connection.Column;
                Sorting = SortOrder.Ascending;
                ((ListView.ColumnHeaderCollection)InterruptBase(this))[connection.Column].ImageKey = "up";
            }
            else if (Sorting == SortOrder.Ascending)
            {
                Sorting = SortOrder.Descending;
                Columns[connection.Column].ImageKey = "down";
            }
            else
            {
                Sorting = SortOrder.Ascending;
                ((ColumnHeader)CloneBase(Columns, connection.Column)).ImageKey = "up";
            }

            // The comparer depends only on the first item. In column 0, a row whose exact type is
            // Initializer gets StatusItemList and any other row gets RulesDispatcher. Other
            // columns get AccountDispatcherConsumer when that first row's cell is a
            // ConsumerItemList, and RefDispatcher otherwise.
            if (_Facade == 0)
            {
                if (Items[0].GetType() == typeof(Initializer))
                {
                    ListViewItemSorter = new StatusItemList(connection.Column, Sorting);
                }
                else
                {
                    ListViewItemSorter = new RulesDispatcher(connection.Column, Sorting);
                }
            }
            else if (Items[0].SubItems[_Facade] is ConsumerItemList)
            {
                RateBase(this, new AccountDispatcherConsumer(connection.Column, Sorting));
            }
            else ListViewItemSorter = new RefDispatcher(connection.Column, Sorting);
        }

        /// <summary>
        /// Constant helpers returning true and false respectively.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean LogoutBase() { return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean ForgotBase() { return false; }
        /// <summary>
        /// These one-line helpers cast Object arguments to WinForms types and forward a single
        /// property, indexer or call; the handlers above use them in place of direct member access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 InitBase(Object a) { return ((Control)a).Height; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetBase() { return SystemBrushes.Control; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertBase(Object a, Object b) { 
            ((Control.ControlCollection)a).Add((Control)b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitBase(Object a, Object b) { ((ListViewItem)a).Tag = b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ViewBase(Object a) { return ((ListViewItem)a).SubItems; }
        /// <summary>
        /// Type.GetTypeFromHandle on typeof(X).TypeHandle yields the same Type as typeof(X), so
        /// comparisons against it are exact type checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type PushBase(RuntimeTypeHandle a) { return Type.GetTypeFromHandle(a); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle AssetBase(Object a, Int32 b) { return ((ListView)a).GetItemRect(b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int VerifyBase(Object a) { return ((ColumnHeader)a).Width; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeBase(Object a) { return ((Control)a).Width; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopBase(Object a, Object b) { ((Control)a).Text = (String)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapBase(Object a, Point b) { ((Control)a).Location = b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopBase(Object a, Int32 b) { ((Control)a).Width = b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle CalcBase(Object a) { return ((Control)a).ClientRectangle; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteBase(Object a, bool b) { ((Control)a).Visible = b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle RemoveBase(Object a) { return ((ListViewItem.ListViewSubItem)a).Bounds; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean CreateBase(Object a) { return ((Control)a).Visible; }
        /// <summary>
        /// Compares Type objects with ==, so only exact types match, not subclasses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean NewBase(Type a, Type b) { return a == b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CustomizeBase(Object a) { return ((Publisher.PolicyConsumerWriter)a).ListParser(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListBase(Object a, Object b) { ((ConsumerItemList)a).CloneObject((String)b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object TestBase(Object a) { return ((Control)a).Text; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchBase(Object a, Rectangle b) { ((Control)a).Invalidate(b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int EnableBase(Object a) { return ((DrawListViewColumnHeaderEventArgs)a).ColumnIndex; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckBase(Object a, Object b, Rectangle c) { ((Graphics)a).FillRectangle((Brush)b, c); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle ResetBase(Object a) { return ((DrawListViewSubItemEventArgs)a).Bounds; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object PrintBase(Object a) { return ((DrawListViewSubItemEventArgs)a).Graphics; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color IncludeBase(Object a) { return ((ListViewItem.ListViewSubItem)a).ForeColor; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CloneBase(Object a, Int32 b) { return ((ListView.ColumnHeaderCollection)a)[b]; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CalculateBase(Object a) { return ((ColumnHeader)a).Tag; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QueryBase(Object a, Object b) { ((ColumnHeader)a).Tag = b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object RunBase(Object a) { return ((ListView.ListViewItemCollection)a).GetEnumerator(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object DefineBase(Object a) { return ((IEnumerator)a).Current; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object InterruptBase(Object a) { return ((ListView)a).Columns; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateBase(Object a, Object b) { ((ListView)a).ListViewItemSorter = (IComparer)b; }

        #endregion

        #region IComparer

        private partial class RefDispatcher : IComparer
        {
            private Int32 m_ValueDispatcher;
            private SortOrder registryDispatcher;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RefDispatcher(Int32 column, SortOrder pol)
            {
                CollectDic(this);
                m_ValueDispatcher = column; registryDispatcher = pol;
            }

            /// <summary>
            /// Compares the two items' text in column m_ValueDispatcher. The numeric test comes
            /// first, then date, then culture-sensitive string order. Example: "10" against "9"
            /// parses as decimals and gives 1, where a string comparison would put "10" first. A
            /// numeric or date comparison needs both texts to parse; otherwise the strings are
            /// compared.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Int32 Compare(Object key, Object selection)
            {
                Int32 i = 1;
                String condition, b;
                condition = ((ListViewItem.ListViewSubItem)OrderDic(ValidateDic((ListViewItem)key), m_ValueDispatcher)).Text;
                b = ((ListViewItem)selection).SubItems[m_ValueDispatcher].Text;
                if (Decimal.TryParse(condition, out Decimal x)
                    && Decimal.TryParse(b, out Decimal y)) 
                    i = Decimal.Compare(x, y);
                else if (DateTime.TryParse(condition, out DateTime dateX)
                    && DateTime.TryParse(b, out DateTime dateY))
                    i = DateTime.Compare(dateX, dateY);
                else i = (String.Compare(condition, b));
                // Descending order negates the ascending result.
                if (registryDispatcher == SortOrder.Descending) i *= -1;
                return i;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean FillDic() { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean CompareDic() { return false; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object ValidateDic(Object a) { return ((ListViewItem)a).SubItems; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object OrderDic(Object a, Int32 b) { return ((ListViewItem.ListViewSubItemCollection)a)[b]; }
        }

        private partial class AccountDispatcherConsumer : IComparer
        {
            private Int32 m_ValDispatcher;
            private SortOrder containerDispatcher;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public AccountDispatcherConsumer()
            {
                RestartDic(this);
                this.m_ValDispatcher = 0; this.containerDispatcher = SortOrder.Ascending;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public AccountDispatcherConsumer(Int32 column, SortOrder reg)
            {
                RestartDic(this);
                this.m_ValDispatcher = column; this.containerDispatcher = reg;
            }

            /// <summary>
            /// Works like RefDispatcher but compares the PublishObject() strings of
            /// ConsumerItemList cells. Both items must hold a ConsumerItemList in that column, or
            /// the casts throw. The parameterless constructor sorts column 0 ascending.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Int32 Compare(Object task, Object reg)
            {
                Int32 t;
                String strX, strY;
                strX = ((ConsumerItemList)((ListViewItem)task).SubItems[m_ValDispatcher]).PublishObject();
                strY = ((ConsumerItemList)((ListViewItem)reg).SubItems[m_ValDispatcher]).PublishObject();
                Decimal x, y;
                DateTime dateX, dateY;
                if (Decimal.TryParse(strX, out x) && Decimal.TryParse(strY, out y)) 
                    t = Decimal.Compare(x, y);
                else if (DateTime.TryParse(strX, out dateX) && DateTime.TryParse(strY, out dateY))
                    t = DateTime.Compare(dateX, dateY);
                else t = (String.Compare(strX, strY));
                if (containerDispatcher == SortOrder.Descending) t *= -1;
                return t;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean SetupDic() { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean CallDic() { return false; }
        }

        private partial class StatusItemList : IComparer
        {
            private Int32 m_ImporterDispatcher;
            private SortOrder instanceDispatcher;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public StatusItemList()
            {
                PublishDic(this);
                this.m_ImporterDispatcher = 0; this.instanceDispatcher = SortOrder.Ascending;
            }

            /// <summary>
            /// Compares the items' own Text (the first subitem), again trying decimal first, then
            /// date, then string order, and negates the result for Descending.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Int32 Compare(Object i, Object selection)
            {
                Int32 i_comp = 0;
                String cond_x = (String)ReflectDic((ListViewItem)i);
                String cond_y = ((ListViewItem)selection).Text;

                if (!(Decimal.TryParse(cond_x, out Decimal x)
                    && Decimal.TryParse(cond_y, out Decimal y))
                    )
                {
                    if (DateTime.TryParse(cond_x, out DateTime dateX) && 
                        DateTime.TryParse(cond_y, out DateTime dateY))
                        i_comp = DateTime.Compare(dateX, dateY);
                    else i_comp = String.Compare(cond_x, cond_y);
                }
                else i_comp = InvokeDic(x, y);

                if (instanceDispatcher == SortOrder.Descending) i_comp *= -1;
                return i_comp;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean InstantiateDic() { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean MoveDic() { return false; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object ReflectDic(Object a) { return ((ListViewItem)a).Text; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Int32 InvokeDic(Decimal a, Decimal b) { return Decimal.Compare(a, b); }
        }

        private partial class RulesDispatcher : IComparer
        {
            private Int32 m_WatcherDispatcher;
            private SortOrder m_ProducerDispatcher;

            /// <summary>
            /// Compares the RunConsumer() strings of two Initializer items with the same decimal,
            /// date and string fallback, negating the result when m_ProducerDispatcher is
            /// Descending.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Int32 Compare(Object init, Object caller)
            {
                Int32 a;
                String X, Y;
                X = ((Initializer)init).RunConsumer();
                Y = ((Initializer)caller).RunConsumer();

                if (Decimal.TryParse(X, out Decimal x) && Decimal.TryParse(Y, out Decimal y)) a = Decimal.Compare(x, y);
                else if (DateTime.TryParse(X, out DateTime dateX) && DateTime.TryParse(Y, out DateTime dateY2))
                {
                    a = DateTime.Compare(dateX, dateY2);
                }
                else a = String.Compare(X, Y); 

                if (m_ProducerDispatcher == SortOrder.Descending) a *= -1;
                return a;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean RegisterDic() { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean ConnectDic() { return false; }
        }

        #endregion

        /// <summary>
        /// Pairs a hosted control with the Reader whose Bounds WndProc uses to place it;
        /// m_Configuration stores these as boxed copies.
        /// </summary>
        private struct ReponseDispatcher
        {
            public Control m_BroadcasterDispatcher;
            public Reader m_BridgeDispatcher;
        };

        #region Private Area

        /// <summary>
        /// Cell and row of the last MoveObject click; all three commit handlers write to them.
        /// </summary>
        private ListViewItem.ListViewSubItem m_Resolver = null;
        private ListViewItem _Info;
        /// <summary>
        /// Column index of the last clicked cell; -1 until the first click. MapObject treats 0 as
        /// an update to the row.
        /// </summary>
        private Int32 parameter = -1;
        /// <summary>
        /// Shared fallback text editor; it is used by MoveObject and PatchObject.
        /// </summary>
        private TextBox _Observer = null;
        /// <summary>
        /// Index of the sorted column; -1 until the first sort.
        /// </summary>
        private Int32 _Facade = -1;

        private Brush _Prototype = new SolidBrush(SystemColors.HighlightText);
        private Brush _Proxy = new SolidBrush(SystemColors.Highlight);
        /// <summary>
        /// Selection fill for an unfocused list when HideSelection is off.
        /// </summary>
        private Brush _Decorator = new SolidBrush(Color.Silver);

        private Int32 parser = 2;
        /// <summary>
        /// Holds the boxed ReponseDispatcher pairs that ChangeObject adds and CalcObject removes.
        /// </summary>
        private ArrayList m_Configuration = new ArrayList();
        private Boolean worker;

        #endregion
    }
}
