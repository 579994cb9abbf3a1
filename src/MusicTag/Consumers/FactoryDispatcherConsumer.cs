/*
 * A modal dialog lists every encoding from TestsCode.ListAttribute() next to a preview of text
 * decoded with it, and lets the user pick one. The caller supplies the decoder with UpdateCode and
 * two parallel arrays with ExcludeCode and ReadCode before showing the form. OnShown then asks the
 * decoder about each source and field pair, once per encoding, and fills the rows. OK closes with
 * DialogResult.OK only when a row is selected; ReflectCode then gives that row's index.
 * CountMethod recomputes the layout whenever the outer panel resizes, and once more after the form
 * is first shown.
 */
using MusicTag.Descriptors;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MusicTagWinApp.Writers;
using System.Runtime.CompilerServices;

namespace MusicTag.Consumers
{
	internal class FactoryDispatcherConsumer : Form
	{
		/// <summary>
		/// Decoder whose DefineThread call produces each preview piece; OnShown calls it for every
		/// source entry of every encoding, so it must be set before the form is shown.
		/// </summary>
		private MusicTagWinApp.Writers.InterpreterConsumerWriter routable;
		/// <summary>
		/// Passed as the first DefineThread argument; its length sets how many pieces each row's
		/// preview can have.
		/// </summary>
		private string[] sources;
		/// <summary>
		/// Read at the same index as sources, so it needs at least as many entries as sources or
		/// OnShown throws IndexOutOfRangeException.
		/// </summary>
		private string[] fields;
		private IContainer components;
		private FlowLayoutPanel flowLayoutPanel1;
		/// <summary>
		/// PushException casts this control to ListView, so its type has to derive from ListView.
		/// </summary>
		private Utils listView1;
		private FlowLayoutPanel flowLayoutPanel2;
		private Button btnOK;
		private Button btnCancel;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateCode(MusicTagWinApp.Writers.InterpreterConsumerWriter ident)
		{
			routable = ident;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MusicTagWinApp.Writers.InterpreterConsumerWriter ForgotCode()
		{
			return this.routable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExcludeCode(string[] reference)
		{
			sources = reference;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] FindCode()
		{
			return this.sources;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReadCode(string[] i)
		{
			fields = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] PostCode()
		{
			return this.fields;
		}

		/// <summary>
		/// Rows are added in the order TestsCode.ListAttribute() yields encodings, and that order
		/// sets the index returned here. With nothing selected, SelectedItems[0] throws
		/// ArgumentOutOfRangeException, so call this only after the dialog returned OK.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ReflectCode()
		{
			return this.listView1.SelectedItems[0].Index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnShown(EventArgs var1)
		{
			base.OnShown(var1);
			// One row per encoding; the row's second column joins the non-empty DefineThread
			// results for all source entries with ";".
			foreach (string encoding in TestsCode.ListAttribute())
			{
				ListViewItem lvi = new ListViewItem(encoding);
				StringBuilder stringBuilder = new StringBuilder();
				for (int index = 0; index < this.FindCode().Length; ++index)
				{
					// For example, two sources giving "A" and "" for an encoding yield the preview
					// "A"; a null or empty result adds neither text nor a separator.
					string str = this.ForgotCode().DefineThread(this.FindCode()[index], encoding, this.PostCode()[index]);
					if (!string.IsNullOrEmpty(str))
					{
						if (stringBuilder.Length > 0)
							stringBuilder.Append(";");
						stringBuilder.Append(str);
					}
				}
				string str1 = stringBuilder.ToString();
				// Caps the preview at 1000 characters: a 1500-character join keeps its first 1000,
				// and a 20-character one stays whole.
				string text = str1.Substring(0, str1.Length > 1000 ? 1000 : str1.Length);
				lvi.SubItems.Add(text);
				this.listView1.Items.Add(lvi);
			}
			// Queues the layout pass to run after OnShown returns and the message loop reaches it,
			// so the sizes are applied once the form is on screen.
			this.BeginInvoke(new Action(this.CollectCode));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NewMethod(object reference, EventArgs b)
		{
			CountMethod();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountMethod()
		{
			this.listView1.Width = this.flowLayoutPanel1.Width;
			// The list takes the outer panel's width and leaves room below for the button bar and
			// its vertical margins. At the designed 620-pixel height, with a 35-pixel bar and
			// 12-pixel margins, the list gets 620 − 35 − 12 − 12 = 561.
			this.listView1.Height = this.flowLayoutPanel1.Height - this.flowLayoutPanel2.Height - FactoryDispatcherConsumer.VisitException(this.flowLayoutPanel2).Top - this.flowLayoutPanel2.Margin.Bottom;
			// Centres the button bar with equal left and right margins: (484 − 220) / 2 = 132 each
			// at the design width.
			this.flowLayoutPanel2.Margin = new Padding((this.flowLayoutPanel1.Width - this.flowLayoutPanel2.Width) / 2, this.flowLayoutPanel2.Margin.Top, (this.flowLayoutPanel1.Width - this.flowLayoutPanel2.Width) / 2, this.flowLayoutPanel2.Margin.Bottom);
			// The Content column takes whatever client width the Encoding column leaves, so no
			// horizontal gap or overflow appears after a resize.
			this.listView1.Columns[1].Width = this.listView1.ClientSize.Width - this.listView1.Columns[0].Width;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableMethod(object instance, EventArgs cfg)
		{
			// With nothing selected the dialog stays open, and Resources.FindProxy() is passed to
			// DispatcherStatusDescriptor.VerifyAttribute instead.
			if (this.listView1.SelectedItems.Count > 0)
			{
				// DialogResult is set before Close so that a ShowDialog caller sees OK and can
				// then call ReflectCode.
				FactoryDispatcherConsumer.ViewException(this, DialogResult.OK);
				this.Close();
			}
			else
			{
				DispatcherStatusDescriptor.VerifyAttribute(Resources.FindProxy());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RevertMethod(object reference, EventArgs counter)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RunCode(object first, EventArgs connection)
		{
			// A double-click acts as OK only when a row is both focused and selected; a
			// double-click on empty space does nothing.
			if (this.listView1.FocusedItem != null && ((ListView.SelectedListViewItemCollection)FactoryDispatcherConsumer.PushException(this.listView1)).Count > 0)
				this.btnOK.PerformClick();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool readi)
		{
			if (readi && this.components != null)
				this.components.Dispose();
			base.Dispose(readi);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CallCode()
		{
			// Builds and configures every child control. Layout is suspended on the form and both
			// panels while properties change, then resumed at the end, so the controls are laid
			// out once with their final settings.
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.listView1 = new Utils();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.flowLayoutPanel2 = new FlowLayoutPanel();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.flowLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			this.flowLayoutPanel1.Controls.Add(this.listView1);
			((Control.ControlCollection)FactoryDispatcherConsumer.AssetException(this.flowLayoutPanel1)).Add(this.flowLayoutPanel2);
			this.flowLayoutPanel1.Dock = DockStyle.Fill;
			this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
			this.flowLayoutPanel1.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.flowLayoutPanel1.Location = new Point(0, 0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			FactoryDispatcherConsumer.VerifyException(this.flowLayoutPanel1, new Size(484, 620));
			this.flowLayoutPanel1.TabIndex = 0;
			this.flowLayoutPanel1.WrapContents = false;
			// The outer panel is docked Fill, so its SizeChanged fires whenever the form resizes
			// and drives NewMethod, which reruns CountMethod.
			FactoryDispatcherConsumer.ComputeException(this.flowLayoutPanel1, new EventHandler(this.NewMethod));
			this.listView1.Columns.AddRange(new ColumnHeader[]
			{
				this.columnHeader1,
				this.columnHeader2
			});
			this.listView1.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			FactoryDispatcherConsumer.PopException(this.listView1, true);
			this.listView1.GridLines = true;
			FactoryDispatcherConsumer.MapException(this.listView1, ColumnHeaderStyle.Nonclickable);
			this.listView1.HideSelection = false;
			this.listView1.Location = new Point(0, 0);
			this.listView1.Margin = new Padding(0);
			// Only one row can be selected, so SelectedItems[0] in ReflectCode is the single
			// choice.
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new Size(481, 555);
			this.listView1.TabIndex = 0;
			FactoryDispatcherConsumer.StopException(this.listView1, false);
			FactoryDispatcherConsumer.CalcException(this.listView1, View.Details);
			this.listView1.DoubleClick += new EventHandler(this.RunCode);
			this.columnHeader1.Text = "Encoding";
			this.columnHeader1.Width = 150;
			this.columnHeader2.Text = "Content";
			this.columnHeader2.Width = 381;
			this.flowLayoutPanel2.Controls.Add(this.btnOK);
			this.flowLayoutPanel2.Controls.Add(this.btnCancel);
			this.flowLayoutPanel2.Location = new Point(0, 567);
			this.flowLayoutPanel2.Margin = new Padding(0, 12, 0, 12);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new Size(220, 35);
			this.flowLayoutPanel2.TabIndex = 5;
			this.btnOK.Location = new Point(0, 0);
			this.btnOK.Margin = new Padding(0);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(100, 35);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.EnableMethod);
			this.btnCancel.Location = new Point(120, 0);
			this.btnCancel.Margin = new Padding(20, 0, 0, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(100, 35);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.RevertMethod);
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(484, 620);
			this.Controls.Add(this.flowLayoutPanel1);
			this.MinimumSize = new Size(300, 500);
			this.Name = "FormCharacterSet";
			FactoryDispatcherConsumer.DeleteException(this, false);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Character Set";
			FactoryDispatcherConsumer.RemoveException(this.flowLayoutPanel1, false);
			this.flowLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectCode()
		{
			CountMethod();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CountException()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SetException()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LogoutException()
		{
			return Resources.OK;
		}

		/// <summary>
		/// Each static helper from here to the end casts its object argument to the WinForms type
		/// used in its body and gets or sets one member; an argument of another type throws
		/// InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ForgotException(object a, object b)
		{
			((Control)a).Text = (string)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InitException(object a)
		{
			return ((System.Collections.IEnumerator)a).Current;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetException(object a)
		{
			return ((System.Collections.IEnumerator)a).MoveNext();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int InsertException(object a)
		{
			return ((string)a).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Padding VisitException(object a)
		{
			return ((Control)a).Margin;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ViewException(object a, DialogResult b)
		{
			((Form)a).DialogResult = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PushException(object a)
		{
			return ((ListView)a).SelectedItems;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AssetException(object a)
		{
			return ((Control)a).Controls;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void VerifyException(object a, Size b)
		{
			((Control)a).Size = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ComputeException(object a, object b)
		{
			((Control)a).SizeChanged += (EventHandler)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PopException(object a, bool b)
		{
			((ListView)a).FullRowSelect = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void MapException(object a, ColumnHeaderStyle b)
		{
			((ListView)a).HeaderStyle = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StopException(object a, bool b)
		{
			((ListView)a).UseCompatibleStateImageBehavior = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CalcException(object a, View b)
		{
			((ListView)a).View = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DeleteException(object a, bool b)
		{
			((Form)a).ShowIcon = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RemoveException(object a, bool b)
		{
			((Control)a).ResumeLayout(b);
		}
	}
}
