/*
 * Turns a list view into an editable, sortable grid with controls embedded in its cells. Callers
 * register control/cell pairs through InitToken and EnableToken, and WndProc lays those controls
 * out on every paint. A mouse handler picks the clicked cell and opens a shared editor over it:
 * the column's own control or the fallback TextBox. The key-press, leave and combo-selection
 * handlers then write the value back into the stored cell. Owner-draw handlers paint check-box
 * headers, sort and selection colours and cell images. A column-click handler toggles the sort
 * order and installs one of four comparers, each of which tries number, then date, then text
 * comparison.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MusicTag.Consumers;
using MusicTag.Listeners;
using MusicTag.Licensing;
using MusicTag.Mappers;
using MusicTag.Pages;
using MusicTag.Descriptors;
using MusicTag.Annotations;
using MusicTagWinApp.Common;
using MusicTagWinApp.Filters;
using MusicTagWinApp.Mocks;

namespace MusicTag.States
{
  internal partial class IndexerListStatus : MusicTagWinApp.Watchers.Tests
  {
    /// <summary>
    /// Binds user32 SendMessage under another name; its only shown caller, NewToken, ignores the
    /// returned value.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    private static extern bool SetupToken(nint task, uint visitor_Ptr, int comp, int cust2Z);
    #region Fields

    /// <summary>
    /// The subitem being edited. ExcludeToken sets it and the commit handlers (TestToken, GetToken,
    /// RegisterToken) write the editor text into it.
    /// </summary>
    private ListViewItem.ListViewSubItem m_Order;
    /// <summary>
    /// The row that owns m_Order. Each commit sets its Tag to null, clearing the "t" marker that
    /// DisableToken sets on mouse movement.
    /// </summary>
    private ListViewItem info;
    /// <summary>
    /// Column index of m_Order. RegisterToken treats 0 as the row's first column and updates the
    /// row object itself rather than the subitem.
    /// </summary>
    private int authentication;
    /// <summary>
    /// Fallback TextBox editor, used when a ParameterResolverPage column supplies no control of its
    /// own.
    /// </summary>
    private TextBox broadcaster;
    /// <summary>
    /// Index of the current sort column. PopToken also paints this column's cells with m_Advisor
    /// when FullRowSelect is on.
    /// </summary>
    private int m_Factory;
    private Brush m_Advisor;
    private Brush _Global;
    /// <summary>
    /// Selection brush used only when the list is unfocused and HideSelection is false; otherwise
    /// _Global paints selected cells.
    /// </summary>
    private Brush m_Decorator;
    /// <summary>
    /// Inset in pixels between a cell's bounds and the control embedded in it, applied on each side
    /// by WndProc.
    /// </summary>
    private int _Registry;
    /// <summary>
    /// Holds CallbackMerchant pairs; InitToken adds to it, EnableToken removes from it and WndProc
    /// lays them out.
    /// </summary>
    private ArrayList m_Mapping;
    private bool _Specification;

    /// <summary>
    /// When false (the default), FindToken still toggles check-box headers but ignores clicks on
    /// other columns, so no sorting happens.
    /// </summary>
    [DefaultValue(false)]
    [Category("Behavior")]
    [Description("Enable sort")]
    public bool CalculateToken
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this._Specification;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this._Specification = value;
      }
    }

    #endregion
    #region Base Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void WndProc(ref Message spec)
    {
      // 0x000F is WM_PAINT. Before each paint, every embedded control is moved to its cell's
      // current bounds, so controls follow scrolling and column resizing.
      if (spec.Msg == 0x000F)
      {
        foreach (IndexerListStatus.CallbackMerchant mapping in this.m_Mapping)
        {
          Rectangle bounds = mapping._PublisherMerchant.Bounds;
          // Only cells whose top lies strictly between 0 and the client height get a visible
          // control; all others are hidden, including a cell at Y 0.
          if (bounds.Y > 0 && bounds.Y < this.ClientRectangle.Height)
          {
            mapping.threadMerchant.Visible = true;
            if (mapping.threadMerchant is ComboBox comboBox)
            {
              // The height of a ComboBox is left unchanged, so it is centred instead. Example:
              // bounds Y=40, H=30 and combo height 21 give Y = 40 + 9/2 = 44 in integer division.
              comboBox.Bounds = new Rectangle(bounds.X + this._Registry, bounds.Y + (bounds.Height - StartModel(comboBox)) / 2, bounds.Width - 2 * this._Registry, StartModel(comboBox));
            }
            else
            {
              // Other controls fill the cell minus the inset. Example: inset 2 on a 100×20 cell
              // gives a 96×16 control offset by 2,2.
              mapping.threadMerchant.Bounds = new Rectangle(bounds.X + this._Registry, bounds.Y + this._Registry, bounds.Width - 2 * this._Registry, bounds.Height - 2 * this._Registry);
            }
          }
          else
          {
            CountModel(mapping.threadMerchant, false);
          }
        }
      }
      // 0x114, 0x115 and 0x20A are WM_HSCROLL, WM_VSCROLL and WM_MOUSEWHEEL. Taking focus on them
      // makes an open editor lose focus, so its Leave handler commits and hides it before the view
      // moves.
      switch (spec.Msg)
      {
        case 0x114:
        case 0x115:
        case 0x20A: this.Focus(); break;
      }
      base.WndProc(ref spec);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void NewToken(int lengthconfig, int offsetvis)
    {
      // 0x1014 is the list-view scroll message. lengthconfig and offsetvis are the horizontal and
      // vertical pixel amounts, so a negative first value scrolls left.
      _ = SetupToken(this.Handle, 0x1014, lengthconfig, offsetvis);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitToken(Control config, Getter selection)
    {
      // The control becomes a child of the list first, then the Getter receives it through
      // CloneToken, and the pair is recorded for layout in WndProc.
      QueryModel(this.Controls, config);
      selection.CloneToken(config);
      IndexerListStatus.CallbackMerchant mapping;
      mapping.threadMerchant = config;
      mapping._PublisherMerchant = selection;
      _ = EnableModel(this.m_Mapping, mapping);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EnableToken(Getter instance)
    {
      // The control is looked up through the Getter before the search, so it is available to
      // remove and dispose once the matching pair is found.
      Control control = (Control)RunModel(instance);
      for (int index = 0; index < this.m_Mapping.Count; index++)
      {
        // Matching is by reference on the Getter. Only the first matching pair is removed, and
        // nothing happens if none matches.
        if (((IndexerListStatus.CallbackMerchant)this.m_Mapping[index])._PublisherMerchant == instance)
        {
          this.m_Mapping.RemoveAt(index);
          instance.CloneToken(null);
          this.Controls.Remove(control);
          control.Dispose();
          return;
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int StopToken()
    {
      // StopToken and IncludeToken read and write the embedded-control inset used by WndProc.
      return this._Registry;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void IncludeToken(int ident)
    {
      this._Registry = ident;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Brush AwakeToken()
    {
      // AwakeToken and QueryToken expose the sort-column background brush.
      return this.m_Advisor;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void QueryToken(Brush v)
    {
      this.m_Advisor = v;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Brush CreateToken()
    {
      // CreateToken and DeleteToken expose the focused selection brush.
      return this._Global;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeleteToken(Brush def)
    {
      this._Global = def;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void TestToken(object value, KeyPressEventArgs ord)
    {
      // ResetModel always returns true, so this check never blocks. Only Enter commits the TextBox
      // text and hides the editor; other keys fall through to normal typing.
      if (ResetModel())
      {
        if (ord.KeyChar == (char)Keys.Enter)
        {
          this.m_Order.Text = this.broadcaster.Text;
          this.broadcaster.Visible = false;
          this.info.Tag = null;
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void GetToken(object i, EventArgs attr)
    {
      // Runs when an editor from a ParameterResolverPage column loses focus. It commits the
      // sender's text to the edited subitem and hides the sender.
      if (ResetModel())
      {
        Control control = (Control)i;
        this.m_Order.Text = control.Text;
        control.Visible = false;
        this.info.Tag = null;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SortToken(object task, MouseEventArgs attr)
    {
      // The X is read through MoveModel. If the subitem under the mouse starts left of the visible
      // area, the list scrolls by that negative offset so the subitem's left edge comes into view.
      ListViewItem.ListViewSubItem subItem = HitTest(MoveModel(attr), attr.Y).SubItem;
      if (subItem == null)
      {
        return;
      }
      int left = subItem.Bounds.Left;
      if (left < 0)
      {
        NewToken(left, 0);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ExcludeToken(object setup, MouseEventArgs cont)
    {
      // Only rows of type OrderListListener (or derived) can be edited; clicks on other rows or
      // empty space do nothing.
      OrderListListener item = GetItemAt(MoveModel(cont), cont.Y) as OrderListListener;
      if (item == null)
      {
        return;
      }
      this.info = item;
      Rectangle bounds = item.Bounds;
      int left = bounds.Left;
      // Sums column widths from the row's left edge until they pass the mouse X, then steps back
      // one column to get that column's left edge. Example: left 0, widths 100 and 80, X 150:
      // after column 0 the sum is 100, after column 1 it is 180 > 150, so left = 100 and column =
      // 1.
      int column = 0;
      for (; column < Columns.Count; column++)
      {
        left += Columns[column].Width;
        if (left > cont.X)
        {
          left -= Columns[column].Width;
          this.m_Order = item.SubItems[column];
          this.authentication = column;
          break;
        }
      }
      // Clicks past the last column, or in a column whose header is not an Event, stop here after
      // the row and subitem have already been recorded.
      if (column == Columns.Count || !(Columns[column] is Event))
      {
        return;
      }
      Event header = (Event)InstantiateModel(Columns, column);
      // The exact-type test means headers of subclasses of ParameterResolverPage take neither
      // branch.
      if (header.GetType() == FlushModel(typeof(ParameterResolverPage).TypeHandle))
      {
        ParameterResolverPage page = (ParameterResolverPage)header;
        if (FillModel(page) != null)
        {
          Control editor = (Control)FillModel(page);
          // A non-null Tag marks an editor not yet set up. It is added and wired once, and then
          // its Tag is cleared so later clicks reuse it without attaching the handlers again.
          if (editor.Tag != null)
          {
            this.Controls.Add(editor);
            editor.Tag = null;
            if (editor is ComboBox comboBox)
            {
              WriteModel(comboBox, new EventHandler(RegisterToken));
            }
            editor.Leave += new EventHandler(GetToken);
          }
          // The editor is placed at the column's left edge and the row's top, and is narrowed to
          // the client width when wider than the list.
          editor.Location = new Point(left, GetItemRect(ValidateModel(ManageModel(this), item)).Y);
          editor.Width = Columns[column].Width;
          if (FindModel(editor) > this.Width)
          {
            editor.Width = this.ClientRectangle.Width;
          }
          editor.Text = this.m_Order.Text;
          editor.Visible = true;
          editor.BringToFront();
          _ = editor.Focus();
          return;
        }
        // Fallback path: the shared TextBox is used in the same way; TestToken commits it on
        // Enter.
        this.broadcaster.Location = new Point(left, GetItemRect(this.Items.IndexOf(item)).Y);
        DeleteModel(this.broadcaster, Columns[column].Width);
        if (this.broadcaster.Width > this.Width)
        {
          this.broadcaster.Width = this.ClientRectangle.Width;
        }
        this.broadcaster.Text = this.m_Order.Text;
        this.broadcaster.Visible = true;
        InsertModel(this.broadcaster);
        _ = CalcModel(this.broadcaster);
      }
      else if (header.GetType() == typeof(MusicTagWinApp.Common.Object) && ((MusicTagWinApp.Common.Object)header).CustomizeToken())
      {
        // For a column whose header returns true from CustomizeToken, a click flips the cell's
        // state through LogoutToken/ResolveToken. Only that cell is invalidated so it redraws.
        ProccesorContainerDescriptor descriptor = (ProccesorContainerDescriptor)this.m_Order;
        if (descriptor.LogoutToken())
        {
          descriptor.ResolveToken(false);
        }
        else
        {
          descriptor.ResolveToken(true);
        }
        this.Invalidate(descriptor.Bounds);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RegisterToken(object instance, EventArgs connection)
    {
      // SelectedValueChanged also fires while an editor is hidden or before any cell was clicked;
      // such calls are ignored.
      if (!((Control)instance).Visible || this.m_Order == null)
      {
        return;
      }
      // Only a combo whose type is exactly DatabaseListListener carries rich selections. For every
      // combo the text is copied into the cell at the end of the method.
      if (instance.GetType() == typeof(DatabaseListListener))
      {
        object selected = InvokeModel((DatabaseListListener)instance);
        if (selected.GetType() == typeof(DatabaseListListener.HelperMerchant))
        {
          DatabaseListListener.HelperMerchant helper = (DatabaseListListener.HelperMerchant)selected;
          // In column 0 the selection changes the row itself: a Client gets an image, and a
          // Predicate's list is replaced by the single value.
          if (this.authentication == 0)
          {
            if (this.info.GetType() == typeof(Client))
            {
              ((Client)this.info).InterruptService(helper.RemoveMapping());
            }
            else if (this.info.GetType() == typeof(Predicate))
            {
              Predicate predicate = (Predicate)this.info;
              predicate.FlushService().Clear();
              predicate.FlushService().AddRange(new object[] { helper.RemoveMapping() });
            }
          }
          else if (CallModel(this.m_Order.GetType(), typeof(SerializerMerchantMapper)))
          {
            ((SerializerMerchantMapper)this.m_Order).RateToken(helper.RemoveMapping());
          }
          else if (this.m_Order.GetType() == FlushModel(typeof(SchemaMock).TypeHandle))
          {
            SchemaMock schema = (SchemaMock)this.m_Order;
            schema.FillToken().Clear();
            _ = schema.FillToken().Add(helper.RemoveMapping());
            // For a SchemaMock cell the list is replaced by the single value, and the second value
            // from the selection is passed to CheckToken.
            schema.CheckToken(helper.CancelMapping());
          }
        }
        else if (selected.GetType() == typeof(DatabaseListListener.ProcessMerchant))
        {
          DatabaseListListener.ProcessMerchant process = (DatabaseListListener.ProcessMerchant)selected;
          if (this.authentication == 0)
          {
            if (this.info.GetType() == typeof(Client))
            {
              ((Client)this.info).InterruptService((Image)((ArrayList)PopModel(process))[0]);
            }
            else if (this.info.GetType() == typeof(Predicate))
            {
              Predicate predicate = (Predicate)this.info;
              CalculateModel(predicate.FlushService());
              predicate.FlushService().AddRange((ICollection)process.PrepareMapping());
            }
          }
          else if (this.m_Order.GetType() == FlushModel(typeof(SerializerMerchantMapper).TypeHandle))
          {
            SerializerMerchantMapper mapper = (SerializerMerchantMapper)this.m_Order;
            if (process.PrepareMapping() != null)
            {
              // A SerializerMerchantMapper cell receives the first list element as its image, but
              // only when the list is not null.
              mapper.RateToken((Image)LoginModel(process.PrepareMapping(), 0));
            }
          }
          else if (this.m_Order.GetType() == typeof(SchemaMock))
          {
            SchemaMock schema = (SchemaMock)this.m_Order;
            schema.FillToken().Clear();
            schema.FillToken().AddRange((ICollection)process.PrepareMapping());
            ReflectModel(schema, process.CancelMapping());
          }
        }
      }
      // Every path ends here, so the instance must be a ComboBox. The cell text takes the combo's
      // text, the combo is hidden and the row's marker Tag is cleared.
      ComboBox comboBox = (ComboBox)instance;
      this.m_Order.Text = comboBox.Text;
      CountModel(comboBox, false);
      this.info.Tag = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void DisableToken(object spec, MouseEventArgs cfg)
    {
      // Marks the row under the mouse with Tag "t" and repaints it. Rows that already have a Tag
      // are skipped, so a row is marked only once until a commit or sort clears it.
      ListViewItem item = GetItemAt(MoveModel(cfg), cfg.Y);
      if (item != null && item.Tag == null)
      {
        this.Invalidate(item.Bounds);
        PublishModel(item, "t");
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CompareToken(object param, DrawListViewColumnHeaderEventArgs col)
    {
      // With CheckBoxes on, header 0 is drawn as a select-all box whose state comes from the
      // header's Tag. A Tag that cannot be converted to bool throws, is caught, and shows as
      // unchecked.
      if (CheckBoxes && col.ColumnIndex == 0)
      {
        col.DrawBackground();
        bool isChecked = false;
        try
        {
          isChecked = InterruptModel(col.Header.Tag);
        }
        catch (Exception) { }
        CheckBoxRenderer.DrawCheckBox(col.Graphics, new Point(col.Bounds.Left + 4, col.Bounds.Top + RuleResolver.StartAlgo(4f, false)), isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
        return;
      }
      col.DrawDefault = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PopToken(object i, DrawListViewSubItemEventArgs second)
    {
      // The check-box column keeps default drawing so the built-in boxes still appear.
      if (CheckBoxes && second.ColumnIndex == 0)
      {
        second.DrawDefault = true;
        return;
      }
      second.DrawBackground();
      if (FullRowSelect)
      {
        if (second.ColumnIndex == this.m_Factory)
        {
          second.Graphics.FillRectangle(this.m_Advisor, second.Bounds);
        }
        // Selected rows are filled after the sort-column fill, so selection colour wins on the
        // sort column.
        if ((second.ItemState & ListViewItemStates.Selected) != 0 && SelectedItems.Contains(second.Item))
        {
          second.Graphics.FillRectangle(!SelectModel(this) && !this.Focused ? this.m_Decorator : this._Global, second.Bounds);
        }
      }
      // Centres text vertically. Example: bounds Y=20, height 24 and font height 14 give top = 20
      // + 12 − 7 = 25.
      int top = second.Bounds.Y + second.Bounds.Height / 2 - second.SubItem.Font.Height / 2;
      int left = second.Bounds.X + 2;

      if (second.ColumnIndex == 0)
      {
        // Column 0 assumes every row is an OrderListListener. A Client with an image has it drawn
        // centred, and the text starts 2 pixels after the image.
        OrderListListener item = (OrderListListener)second.Item;
        if (item.GetType() == typeof(Client))
        {
          Client client = (Client)item;
          if (client.PublishService() != null)
          {
            Image image = client.PublishService();
            int imageTop = second.Bounds.Y + second.Bounds.Height / 2 - image.Height / 2;
            second.Graphics.DrawImage(image, left, imageTop, AssetModel(image), image.Height);
            left = left + image.Width + 2;
          }
        }
        second.Graphics.DrawString(second.SubItem.Text, second.SubItem.Font, new SolidBrush(second.SubItem.ForeColor), left, top);
      }
      else if (second.SubItem is Policy policy)
      {
        // Policy subitems draw their own content first and return the X where the text should
        // start.
        left = policy.DoDraw(second, left, Columns[second.ColumnIndex] as Event);
        second.Graphics.DrawString(second.SubItem.Text, second.SubItem.Font, new SolidBrush(second.SubItem.ForeColor), left, top);
      }
      else
      {
        second.DrawDefault = true;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void FindToken(object last, ColumnClickEventArgs counter)
    {
      // Clicking the check-box header flips its Tag and sets every row's Checked to the new value,
      // whatever the rows held before.
      if (CheckBoxes && counter.Column == 0)
      {
        bool isChecked = false;
        try
        {
          isChecked = InterruptModel(((ColumnHeader)InstantiateModel(Columns, counter.Column)).Tag);
        }
        catch (Exception) { }
        Columns[counter.Column].Tag = !isChecked;
        foreach (object value in this.Items)
        {
          ((ListViewItem)value).Checked = !isChecked;
        }
        this.Invalidate();
        return;
      }
      // Sorting runs only with items present and CalculateToken set. This check comes after the
      // check-box branch, so select-all works even with sorting off.
      if (this.Items.Count == 0 || !this.CalculateToken)
      {
        return;
      }
      for (int columnIndex = 0; columnIndex < Columns.Count; columnIndex++)
      {
        Columns[columnIndex].ImageKey = null;
      }
      // Clearing all row Tags drops the "t" markers set by DisableToken before the rows are
      // reordered.
      for (int itemIndex = 0; itemIndex < this.Items.Count; itemIndex++)
      {
        ((ListViewItem)PrintModel(this.Items, itemIndex)).Tag = null;
      }
      // A repeated click on the sort column reverses the order. A click on a new column makes it
      // the sort column in ascending order, and the arrow key goes on that header only.
      if (counter.Column == this.m_Factory)
      {
        if (PushModel(this) == SortOrder.Ascending)
        {
          Sorting = SortOrder.Descending;
          Columns[counter.Column].ImageKey = "down";
        }
        else
        {
          Sorting = SortOrder.Ascending;
          Columns[RestartModel(counter)].ImageKey = "up";
        }
      }
      else
      {
        this.m_Factory = counter.Column;
        Sorting = SortOrder.Ascending;
        Columns[counter.Column].ImageKey = "up";
      }
      // The comparer depends on the column and on the first row, which stands for all rows. Column
      // 0 compares item text when that row is exactly OrderListListener, and SelectService values
      // otherwise. Other columns compare Policy values when that row's cell is a Policy, and plain
      // subitem text otherwise.
      if (this.m_Factory == 0)
      {
        if (this.Items[0].GetType() == typeof(OrderListListener))
        {
          ListViewItemSorter = new ComposerMerchant(counter.Column, PushModel(this));
        }
        else
        {
          ListViewItemSorter = new QueueServiceWatcher(counter.Column, Sorting);
        }
      }
      else if (!(((ListViewItem.ListViewSubItemCollection)CheckModel(PrintModel(this.Items, 0)))[m_Factory] is Policy))
      {
        ListViewItemSorter = new ValOrderProducer(counter.Column, Sorting);
      }
      else
      {
        SetupModel(this, new ImporterInterpreterFilter(RestartModel(counter), Sorting));
      }
    }

    #endregion
    #region State

    /// <summary>
    /// Thin casting wrappers used above. ResetModel always returns true and SetModel always false,
    /// and each other helper casts its arguments and performs one member access or call.
    /// </summary>
    internal static bool ResetModel() => true;
    internal static bool SetModel() => false;
    internal static int StartModel(object a) => ((Control)a).Height;
    internal static void CountModel(object a, bool b) => ((Control)a).Visible = b;
    internal static void AwakeModel(object a) => ((IDisposable)a).Dispose();
    internal static void ConnectModel(object a, object b) => ((ListView)a).DrawSubItem += (DrawListViewSubItemEventHandler)b;
    internal static void QueryModel(object a, object b) => ((Control.ControlCollection)a).Add((Control)b);
    internal static int EnableModel(object a, object b) => ((ArrayList)a).Add(b);
    internal static object RunModel(object a) => ((Getter)a).ComputeToken();
    internal static int MoveModel(object a) => ((MouseEventArgs)a).X;
    internal static object InstantiateModel(object a, int b) => ((ListView.ColumnHeaderCollection)a)[b];
    internal static Type FlushModel(RuntimeTypeHandle a) => Type.GetTypeFromHandle(a);
    internal static object FillModel(object a) => ((ParameterResolverPage)a).ResetToken();
    internal static void WriteModel(object a, object b) => ((ListControl)a).SelectedValueChanged += (EventHandler)b;
    internal static object ManageModel(object a) => ((ListView)a).Items;
    internal static int ValidateModel(object a, object b) => ((ListView.ListViewItemCollection)a).IndexOf((ListViewItem)b);
    internal static int FindModel(object a) => ((Control)a).Width;
    internal static void DeleteModel(object a, int b) => ((Control)a).Width = b;
    internal static void InsertModel(object a) => ((Control)a).BringToFront();
    internal static bool CalcModel(object a) => ((Control)a).Focus();
    internal static object InvokeModel(object a) => ((ComboBox)a).SelectedItem;
    /// <summary>
    /// Compares types by equality, so subclasses do not match.
    /// </summary>
    internal static bool CallModel(Type a, Type b) => a == b;
    internal static object PopModel(object a) => ((DatabaseListListener.ProcessMerchant)a).PrepareMapping();
    internal static void CalculateModel(object a) => ((ArrayList)a).Clear();
    internal static object LoginModel(object a, int b) => ((ArrayList)a)[b];
    internal static void ReflectModel(object a, object b) => ((Policy)a).CheckToken((string)b);
    internal static void PublishModel(object a, object b) => ((ListViewItem)a).Tag = b;
    /// <summary>
    /// Convert.ToBoolean returns false for null, which is why an unset header Tag reads as
    /// unchecked.
    /// </summary>
    internal static bool InterruptModel(object a) => Convert.ToBoolean(a);
    internal static bool SelectModel(object a) => ((ListView)a).HideSelection;
    internal static int AssetModel(object a) => ((Image)a).Width;
    internal static object PrintModel(object a, int b) => ((ListView.ListViewItemCollection)a)[b];
    internal static SortOrder PushModel(object a) => ((ListView)a).Sorting;
    internal static int RestartModel(object a) => ((ColumnClickEventArgs)a).Column;
    internal static object CheckModel(object a) => ((ListViewItem)a).SubItems;
    internal static void SetupModel(object a, object b) => ((ListView)a).ListViewItemSorter = (IComparer)b;
    #endregion
    #region Class(+2)
    private partial class ValOrderProducer : IComparer
    {
      /// <summary>
      /// Index of the subitem whose text is compared.
      /// </summary>
      private int _ErrorMerchant;
      /// <summary>
      /// When Descending, the result is negated.
      /// </summary>
      private SortOrder reponseMerchant;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int Compare(object init, object cont)
      {
        int result = -1;
        // ChangeField always returns true, so the initial −1 is always replaced.
        if (ChangeField())
        {
          string first = ((ListViewItem)init).SubItems[this._ErrorMerchant].Text;
          string second = ((ListViewItem)cont).SubItems[this._ErrorMerchant].Text;
          // Numbers are tried first, then dates, then text. Example: "9" and "10" compare as 9 <
          // 10, while plain text would put "10" first. A number beside a non-number falls through
          // to the date or text comparison.
          if (decimal.TryParse(first, out decimal firstNumber) && decimal.TryParse(second, out decimal secondNumber))
          {
            result = decimal.Compare(firstNumber, secondNumber);
          }
          else if (DateTime.TryParse(first, out DateTime firstDate) && DateTime.TryParse(second, out DateTime secondDate))
          {
            result = DateTime.Compare(firstDate, secondDate);
          }
          else
          {
            result = string.Compare(first, second);
          }
        }
        if (this.reponseMerchant == SortOrder.Descending)
        {
          result *= -1;
        }
        return result;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool ChangeField() => true;
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool OrderField() => false;
    }

    private partial class ImporterInterpreterFilter : IComparer
    {
      /// <summary>
      /// Index of the subitem compared; every row's subitem there must be a Policy, whose CalcToken
      /// value is compared rather than the displayed text.
      /// </summary>
      private int m_AccountMerchant;
      private SortOrder observerMerchant;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int Compare(object key, object cust)
      {
        int result = -1;
        if (SearchField())
        {
          // Both cells are cast to Policy, so a row whose cell at this index is not a Policy
          // throws during the sort.
          string first = ((Policy)((ListViewItem)key).SubItems[this.m_AccountMerchant]).CalcToken();
          string second = ((Policy)ResetField(((ListViewItem)cust).SubItems, this.m_AccountMerchant)).CalcToken();
          if (decimal.TryParse(first, out decimal firstNumber) && decimal.TryParse(second, out decimal secondNumber))
          {
            result = SetField(firstNumber, secondNumber);
          }
          else if (DateTime.TryParse(first, out DateTime firstDate) && DateTime.TryParse(second, out DateTime secondDate))
          {
            result = DateTime.Compare(firstDate, secondDate);
          }
          else
          {
            result = string.Compare(first, second);
          }
        }
        if (this.observerMerchant == SortOrder.Descending)
        {
          result *= -1;
        }
        return result;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool SearchField() => true;
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool ExcludeField() => false;
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ResetField(object a, int b) => ((ListViewItem.ListViewSubItemCollection)a)[b];
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static int SetField(decimal a, decimal b) => decimal.Compare(a, b);
    }

    private partial class ComposerMerchant : IComparer
    {
      /// <summary>
      /// Sort direction is read from watcherMerchant; the compared value is each row's own Text,
      /// the first column.
      /// </summary>
      private int managerMerchant;
      private SortOrder watcherMerchant;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int Compare(object last, object vis)
      {
        int result = -1;
        if (StartField())
        {
          string first = ((ListViewItem)last).Text;
          string second = ((ListViewItem)vis).Text;
          if (decimal.TryParse(first, out decimal firstNumber) && decimal.TryParse(second, out decimal secondNumber))
          {
            result = decimal.Compare(firstNumber, secondNumber);
          }
          else if (DateTime.TryParse(first, out DateTime firstDate) && DateTime.TryParse(second, out DateTime secondDate))
          {
            result = DateTime.Compare(firstDate, secondDate);
          }
          else
          {
            result = string.Compare(first, second);
          }
        }
        if (this.watcherMerchant == SortOrder.Descending)
        {
          result *= -1;
        }
        return result;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool StartField() => true;
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool CountField() => false;
    }

    private partial class QueueServiceWatcher : IComparer
    {
      /// <summary>
      /// Compares the SelectService value of each row, so every row must be an OrderListListener.
      /// </summary>
      private int _TestsMerchant;
      private SortOrder m_InvocationMerchant;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int Compare(object key, object result)
      {
        int compare = -1;
        if (AwakeField())
        {
          string first = ((OrderListListener)key).SelectService();
          string second = ((OrderListListener)result).SelectService();
          if (decimal.TryParse(first, out decimal firstNumber) && decimal.TryParse(second, out decimal secondNumber))
          {
            compare = decimal.Compare(firstNumber, secondNumber);
          }
          else if (DateTime.TryParse(first, out DateTime firstDate) && DateTime.TryParse(second, out DateTime secondDate))
          {
            compare = DateTime.Compare(firstDate, secondDate);
          }
          else
          {
            // Falls back to culture-aware text comparison through QueryField when neither number
            // nor date parsing succeeds for both values.
            compare = QueryField(first, second);
          }
        }
        if (this.m_InvocationMerchant == SortOrder.Descending)
        {
          compare *= -1;
        }
        return compare;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool AwakeField() => true;
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool ConnectField() => false;
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static int QueryField(object a, object b) => string.Compare((string)a, (string)b);
    }

    /// <summary>
    /// Pairs an embedded control with the Getter whose Bounds position it. WndProc reads both
    /// fields, and EnableToken matches on the Getter.
    /// </summary>
    private struct CallbackMerchant
    {
      public Control threadMerchant;
      public Getter _PublisherMerchant;
    }
    #endregion
  }
}
