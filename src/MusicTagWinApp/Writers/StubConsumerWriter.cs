/*
 * A dialog that lists the directory entries of a shared ListViewFileSetting as checkable rows and
 * applies the user's edits to it on OK. OnLoad fills the list from the setting's List, skipping
 * entries for which IsAnyFile() is true and checking each row whose entry is not Disabled.
 * Deleting rows by key or context menu only queues their entries in a pending list, and changed
 * check boxes are read only when OK is clicked. On OK, DestroyMock writes the edits back, records
 * in a flag whether anything changed, and closes with DialogResult.OK, while Cancel closes without
 * touching the setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MusicTagWinApp.Containers;

namespace MusicTagWinApp.Writers
{
    internal class StubConsumerWriter : Form
    {
        /// <summary>
        /// The setting being edited, set through RemoveMock and used as the lock object while its
        /// List is read.
        /// </summary>
        private ListViewFileSetting m_GlobalConsumer;
        /// <summary>
        /// Entries whose rows were deleted, held until OK calls RemoveForDir on each.
        /// </summary>
        private readonly List<ListViewFileSettingFileInfo> _ReponseConsumer;
        /// <summary>
        /// Flag set to true on OK when any entry was enabled, disabled, or an enabled entry was
        /// removed, and read back through NewMock.
        /// </summary>
        private bool _BroadcasterConsumer;
        private IContainer m_BridgeConsumer;
        private FlowLayoutPanel _RefConsumer;
        private Utils valueConsumer;
        private ColumnHeader m_RegistryConsumer;
        private FlowLayoutPanel m_ValConsumer;
        private Button _ContainerConsumer;
        private Button m_ImporterConsumer;
        private ContextMenuStrip _InstanceConsumer;
        private ToolStripMenuItem rulesConsumer;

		public void RemoveMock(ListViewFileSetting last)
		{
			this.m_GlobalConsumer = last;
		}

		public ListViewFileSetting SelectMock()
		{
			return this.m_GlobalConsumer;
		}

		private List<ListViewFileSettingFileInfo> RestartMock()
		{
			return this._ReponseConsumer;
		}

		public bool NewMock()
		{
			return this._BroadcasterConsumer;
		}

		private void CountMock(bool wantlast)
		{
			this._BroadcasterConsumer = wantlast;
		}

		protected override void OnLoad(EventArgs setup)
		{
			base.OnLoad(setup);
			// The setting is locked for the whole walk over its List, the same lock DestroyMock
			// takes around its Exists check.
			lock (this.SelectMock())
			{
				foreach (ListViewFileSettingFileInfo viewFileDirInfo in this.SelectMock().List)
				{
					if (viewFileDirInfo.IsAnyFile())
					{
						continue;
					}
					ListViewItem listViewItem = this.valueConsumer.Items.Add(viewFileDirInfo.DirPath);
					listViewItem.Tag = viewFileDirInfo;
					// A checked row means an enabled entry, so the check mark is the inverse of
					// Disabled.
					listViewItem.Checked = !viewFileDirInfo.Disabled;
				}
			}
		}

		private void FlushMock(object v, EventArgs pol)
		{
			this.DisableMock();
		}

		/// <summary>
		/// Sizes the list to fill the outer panel above the button row and centres the buttons.
		/// With the design sizes the list height is 620 - 35 - 12 - 12 = 561, and the button
		/// margins become (484 - 220) / 2 = 132 on each side. The single column then takes the
		/// list's full client width.
		/// </summary>
		private void DisableMock()
		{
			this.valueConsumer.Width = this._RefConsumer.Width;
			this.valueConsumer.Height = this._RefConsumer.Height - this.m_ValConsumer.Height - this.m_ValConsumer.Margin.Top - this.m_ValConsumer.Margin.Bottom;
			int left = (this._RefConsumer.Width - this.m_ValConsumer.Width) / 2;
			this.m_ValConsumer.Margin = new Padding(left, this.m_ValConsumer.Margin.Top, left, this.m_ValConsumer.Margin.Bottom);
			this.valueConsumer.Columns[0].Width = this.valueConsumer.ClientSize.Width;
		}

		private void DestroyMock(object ident, EventArgs visitor)
		{
			foreach (ListViewItem listViewItem in this.valueConsumer.Items)
			{
				ListViewFileSettingFileInfo viewFileDirInfo = listViewItem.Tag as ListViewFileSettingFileInfo;
				// Disabled equal to Checked means the row and entry disagree. For example,
				// Disabled true with the row checked sets Disabled to false and raises the changed
				// flag; rows already in agreement leave the flag alone.
				if (viewFileDirInfo.Disabled == listViewItem.Checked)
				{
					viewFileDirInfo.Disabled = !listViewItem.Checked;
					this.CountMock(true);
				}
			}
			// Each queued entry is removed from the setting, but the flag is set only for removed
			// entries that were enabled, so removing a disabled entry counts as no change.
			foreach (ListViewFileSettingFileInfo viewFileDirInfo in this.RestartMock())
			{
				this.SelectMock().RemoveForDir(viewFileDirInfo);
				if (viewFileDirInfo.Disabled)
				{
					continue;
				}
				this.CountMock(true);
			}
			lock (this.SelectMock())
			{
				// If at least one directory entry is still enabled, the setting's "any file"
				// entries are cleared through ClearForAnyFile(true).
				if (this.SelectMock().List.Exists(lvf => !lvf.IsAnyFile() && !lvf.Disabled))
				{
					this.SelectMock().ClearForAnyFile(true);
				}
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void PublishMock(object reference, EventArgs ivk)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Moves each selected row's entry into the pending list and takes the row out of the view.
		/// The setting itself is not changed until OK, so Cancel discards these deletions.
		/// </summary>
		private void CloneMock()
		{
			foreach (ListViewItem item in this.valueConsumer.SelectedItems)
			{
				this.RestartMock().Add(item.Tag as ListViewFileSettingFileInfo);
				this.valueConsumer.Items.Remove(item);
			}
		}

		/// <summary>
		/// Deletes only when an item has focus, at least one row is selected and the released key
		/// is Delete or Decimal.
		/// </summary>
		private void AddMock(object value, KeyEventArgs ivk)
		{
			if (this.valueConsumer.FocusedItem == null)
			{
				return;
			}
			if (this.valueConsumer.SelectedItems.Count <= 0)
			{
				return;
			}
			if (ivk.KeyCode != Keys.Delete && ivk.KeyCode != Keys.Decimal)
			{
				return;
			}
			this.CloneMock();
		}

		/// <summary>
		/// Opens the Delete menu at the mouse position on a right-button release, and only while an
		/// item has focus and a row is selected.
		/// </summary>
		private void VerifyMock(object init, MouseEventArgs result)
		{
			if (result.Button != MouseButtons.Right)
			{
				return;
			}
			if (this.valueConsumer.FocusedItem == null)
			{
				return;
			}
			if (this.valueConsumer.SelectedItems.Count > 0)
			{
				this._InstanceConsumer.Show(this.valueConsumer, result.Location);
			}
		}

		private void ConnectMock(object ident, EventArgs col)
		{
			this.CloneMock();
		}

		protected override void Dispose(bool identopen)
		{
			// The components container owns the context menu, which was created with it in
			// LoginMock, so disposing the container also releases the menu.
			if (identopen && this.m_BridgeConsumer != null)
			{
				this.m_BridgeConsumer.Dispose();
			}
			base.Dispose(identopen);
		}

		/// <summary>
		/// Builds the controls and wires their handlers. The list and the two buttons sit in a
		/// top-down panel that fills the form, and resizing that panel runs DisableMock through
		/// FlushMock.
		/// </summary>
		private void LoginMock()
		{
			this.m_BridgeConsumer = new Container();
			this._RefConsumer = new FlowLayoutPanel();
			this.valueConsumer = new Utils();
			this.m_RegistryConsumer = new ColumnHeader();
			this.m_ValConsumer = new FlowLayoutPanel();
			this._ContainerConsumer = new Button();
			this.m_ImporterConsumer = new Button();
			this._InstanceConsumer = new ContextMenuStrip(this.m_BridgeConsumer);
			this.rulesConsumer = new ToolStripMenuItem();
			// Layout is suspended while properties are set and resumed at the end so the panels do
			// not re-lay themselves after every property change.
			this._RefConsumer.SuspendLayout();
			this.m_ValConsumer.SuspendLayout();
			this._InstanceConsumer.SuspendLayout();
			this.SuspendLayout();
			this._RefConsumer.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this._RefConsumer.Location = new Point(0, 0);
			this._RefConsumer.Name = "flowLayoutPanel1";
			this._RefConsumer.Size = new Size(484, 620);
			this._RefConsumer.Controls.Add(this.valueConsumer);
			this._RefConsumer.Controls.Add(this.m_ValConsumer);
			this._RefConsumer.Dock = DockStyle.Fill;
			this._RefConsumer.FlowDirection = FlowDirection.TopDown;
			this._RefConsumer.TabIndex = 1;
			this._RefConsumer.WrapContents = false;
			this._RefConsumer.SizeChanged += new EventHandler(this.FlushMock);
			this.valueConsumer.CheckBoxes = true;
			this.valueConsumer.Columns.AddRange(new ColumnHeader[]
			{
				this.m_RegistryConsumer
			});
			this.valueConsumer.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.valueConsumer.FullRowSelect = true;
			this.valueConsumer.GridLines = true;
			// With the header hidden and one column, each row shows only the entry's DirPath.
			this.valueConsumer.HeaderStyle = ColumnHeaderStyle.None;
			this.valueConsumer.HideSelection = false;
			this.valueConsumer.Location = new Point(0, 0);
			this.valueConsumer.Margin = new Padding(0);
			this.valueConsumer.Name = "listView1";
			this.valueConsumer.Size = new Size(481, 555);
			this.valueConsumer.TabIndex = 0;
			this.valueConsumer.UseCompatibleStateImageBehavior = false;
			this.valueConsumer.View = View.Details;
			this.valueConsumer.KeyUp += new KeyEventHandler(this.AddMock);
			this.valueConsumer.MouseUp += new MouseEventHandler(this.VerifyMock);
			this.m_RegistryConsumer.Text = "";
			this.m_RegistryConsumer.Width = 150;
			this.m_ValConsumer.Controls.Add(this._ContainerConsumer);
			this.m_ValConsumer.Controls.Add(this.m_ImporterConsumer);
			this.m_ValConsumer.Location = new Point(0, 567);
			this.m_ValConsumer.Margin = new Padding(0, 12, 0, 12);
			this.m_ValConsumer.Name = "flowLayoutPanel2";
			this.m_ValConsumer.Size = new Size(220, 35);
			this.m_ValConsumer.TabIndex = 5;
			this._ContainerConsumer.Location = new Point(0, 0);
			this._ContainerConsumer.Margin = new Padding(0);
			this._ContainerConsumer.Name = "btnOK";
			this._ContainerConsumer.Size = new Size(100, 35);
			this._ContainerConsumer.TabIndex = 1;
			this._ContainerConsumer.Text = "OK";
			this._ContainerConsumer.UseVisualStyleBackColor = true;
			this._ContainerConsumer.Click += new EventHandler(this.DestroyMock);
			this.m_ImporterConsumer.Location = new Point(120, 0);
			this.m_ImporterConsumer.Margin = new Padding(20, 0, 0, 0);
			this.m_ImporterConsumer.Name = "btnCancel";
			this.m_ImporterConsumer.Size = new Size(100, 35);
			this.m_ImporterConsumer.TabIndex = 2;
			this.m_ImporterConsumer.Text = "Cancel";
			this.m_ImporterConsumer.UseVisualStyleBackColor = true;
			this.m_ImporterConsumer.Click += new EventHandler(this.PublishMock);
			this._InstanceConsumer.Items.AddRange(new ToolStripItem[]
			{
				this.rulesConsumer
			});
			this._InstanceConsumer.Name = "contextMenuStrip1";
			this._InstanceConsumer.Size = new Size(114, 26);
			this.rulesConsumer.Name = "deleteToolStripMenuItem";
			this.rulesConsumer.Size = new Size(113, 22);
			this.rulesConsumer.Text = "Delete";
			this.rulesConsumer.Click += new EventHandler(this.ConnectMock);
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(484, 620);
			base.Controls.Add(this._RefConsumer);
			this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			// The minimum size keeps the form taller than the button row and its margins, so the
			// list height computed in DisableMock stays above zero (500 - 59 at the smallest
			// form).
			base.MinimumSize = new Size(300, 500);
			base.Name = "FormManageDirs";
			this.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "FormManageDirs";
			this._RefConsumer.ResumeLayout(false);
			this.m_ValConsumer.ResumeLayout(false);
			this._InstanceConsumer.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
