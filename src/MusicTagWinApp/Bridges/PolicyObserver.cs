/*
 * A dialog that lists the directory entries of a shared ListViewFileSetting as checkable rows,
 * where checked means enabled. The user can toggle rows, or delete them with the Delete key, the
 * numpad decimal key or a right-click menu. Deleted rows are only collected in a pending list; the
 * settings object is not touched until OK. OK writes the toggles back, removes the pending
 * entries, clears the any-file entries if any enabled directory is left, and records whether
 * anything changed. Cancel closes without writing.
 */
namespace MusicTagWinApp.Bridges
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class PolicyObserver : Form
    {
        /// <summary>
        /// The settings object being edited. It is locked while its List is read, and it must be
        /// set through ResolveSchema before the form loads, because OnLoad locks on it.
        /// </summary>
        private ListViewFileSetting m_SpecificationObserver;
        /// <summary>
        /// Change flag read by callers through SetSchema. It is raised only when OK changes an
        /// enabled state or removes an entry that was enabled.
        /// </summary>
        private bool _FactoryObserver;
        private IContainer comparatorObserver;
        private FlowLayoutPanel m_FieldObserver;
        /// <summary>
        /// Holds one checkable row per directory entry, and each row's Tag keeps its
        /// ListViewFileSettingFileInfo so OK can write the check state back.
        /// </summary>
        private MusicTag.Annotations.TemplateInterceptorAnnotation _ServiceObserver;
        private ColumnHeader m_RepositoryObserver;
        private FlowLayoutPanel _RefObserver;
        private Button broadcasterObserver;
        private Button _ConfigObserver;
        private ContextMenuStrip structObserver;
        private ToolStripMenuItem m_SystemObserver;

        public void ResolveSchema(ListViewFileSetting asset)
        {
            this.m_SpecificationObserver = asset;
        }

        public ListViewFileSetting EnableSchema()
        {
            return this.m_SpecificationObserver;
        }

        /// <summary>
        /// Returns the readonly pending-removal list itself, so Add calls on the result change the
        /// form's own list.
        /// </summary>
        private List<ListViewFileSettingFileInfo> VisitSchema()
        {
            return this.m_ProductObserver;
        }

        /// <summary>
        /// After the dialog closes, tells the caller whether OK changed any entry. It stays false
        /// after Cancel.
        /// </summary>
        public bool SetSchema()
        {
            return this._FactoryObserver;
        }

        private void StopSchema(bool removetask)
        {
            this._FactoryObserver = removetask;
        }

        /// <summary>
        /// Entries taken out of the list view but not yet out of the settings. Only OK applies
        /// them, so Cancel drops the deletions.
        /// </summary>
        private readonly List<ListViewFileSettingFileInfo> m_ProductObserver = new List<ListViewFileSettingFileInfo>();

        public PolicyObserver()
        {
            // Controls must exist before DeleteSchema sizes them. The resource texts are set
            // afterwards so they replace the fixed designer texts.
            this.LogoutSchema();
            this.DeleteSchema();
            this.Text = MusicTagWinApp.Properties.Resources.ChangeContainer();
            this.broadcasterObserver.Text = MusicTagWinApp.Properties.Resources.OK;
            this._ConfigObserver.Text = MusicTagWinApp.Properties.Resources.Cancel;
            this.m_SystemObserver.Text = MusicTagWinApp.Properties.Resources.NewDefinition();
            // An image list 32 pixels high, which in a details view makes each row that tall while
            // adding almost no width.
            this._ServiceObserver.SmallImageList = new ImageList { ImageSize = new Size(1, 32) };
        }

        protected override void OnLoad(EventArgs reference)
        {
            base.OnLoad(reference);
            lock (this.EnableSchema())
            {
                // Entries for which IsAnyFile is true are never shown, so toggles and deletions in
                // this dialog only reach directory entries.
                foreach (ListViewFileSettingFileInfo info in this.EnableSchema().List)
                {
                    if (!info.IsAnyFile())
                    {
                        ListViewItem item = this._ServiceObserver.Items.Add(info.DirPath);
                        item.Tag = info;
                        // The check box shows the inverse of Disabled, which ManageSchema reverses
                        // when saving.
                        item.Checked = !info.Disabled;
                    }
                }
            }
        }

        private void RestartSchema(object sender, EventArgs e)
        {
            this.DeleteSchema();
        }

        /// <summary>
        /// Sizes the list to the outer panel's width and to its height less the button panel and
        /// its margins, then centres the buttons with equal side margins. At the designer sizes:
        /// 620 - 35 - 12 - 12 = 561 for the list height, and (484 - 220) / 2 = 132 for each side
        /// margin.
        /// </summary>
        private void DeleteSchema()
        {
            this._ServiceObserver.Width = this.m_FieldObserver.Width;
            this._ServiceObserver.Height = this.m_FieldObserver.Height - this._RefObserver.Height - this._RefObserver.Margin.Top - this._RefObserver.Margin.Bottom;
            int side = (this.m_FieldObserver.Width - this._RefObserver.Width) / 2;
            this._RefObserver.Margin = new Padding(side, this._RefObserver.Margin.Top, side, this._RefObserver.Margin.Bottom);
            // The single column fills the list's client width, so a path uses the whole row
            // without a horizontal scrollbar.
            this._ServiceObserver.Columns[0].Width = this._ServiceObserver.ClientSize.Width;
        }

        /// <summary>
        /// OK handler. It writes the check states back to the entries, applies the pending
        /// removals, and then clears any-file entries while an enabled directory remains.
        /// </summary>
        private void ManageSchema(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this._ServiceObserver.Items)
            {
                ListViewFileSettingFileInfo info = item.Tag as ListViewFileSettingFileInfo;
                // Equality means the row changed. For example, an entry with Disabled false shown
                // unchecked becomes Disabled true and raises the change flag.
                if (info.Disabled == item.Checked)
                {
                    info.Disabled = !item.Checked;
                    this.StopSchema(true);
                }
            }
            // Removing an entry that was already disabled does not raise the flag, since it had no
            // effect while it was enabled.
            foreach (ListViewFileSettingFileInfo info in this.VisitSchema())
            {
                this.EnableSchema().RemoveForDir(info);
                if (!info.Disabled)
                {
                    this.StopSchema(true);
                }
            }
            lock (this.EnableSchema())
            {
                // Once at least one enabled directory entry exists, ClearForAnyFile(true) is
                // called under the same lock as the check.
                if (this.EnableSchema().List.Exists(lvf => !lvf.IsAnyFile() && !lvf.Disabled))
                {
                    this.EnableSchema().ClearForAnyFile(true);
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void AwakeSchema(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Moves each selected row's entry to the pending-removal list and takes the row out of the
        /// view. The settings stay unchanged until OK.
        /// </summary>
        private void CompareSchema()
        {
            foreach (ListViewItem item in this._ServiceObserver.SelectedItems)
            {
                this.VisitSchema().Add(item.Tag as ListViewFileSettingFileInfo);
                this._ServiceObserver.Items.Remove(item);
            }
        }

        private void NewSchema(object sender, KeyEventArgs e)
        {
            if (this._ServiceObserver.FocusedItem != null && this._ServiceObserver.SelectedItems.Count > 0)
            {
                // Either key deletes. It only fires on key release while a row is focused and at
                // least one row is selected.
                if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Decimal)
                {
                    this.CompareSchema();
                }
            }
        }

        private void InstantiateSchema(object sender, MouseEventArgs e)
        {
            // The Delete menu only opens on a right-button release over a focused, selected row,
            // at the mouse position in list coordinates.
            if (e.Button == MouseButtons.Right && this._ServiceObserver.FocusedItem != null && this._ServiceObserver.SelectedItems.Count > 0)
            {
                this.structObserver.Show(this._ServiceObserver, e.Location);
            }
        }

        private void OrderSchema(object sender, EventArgs e)
        {
            this.CompareSchema();
        }

        protected override void Dispose(bool disposing)
        {
            // The context menu strip was created with this container, so disposing the container
            // releases it too.
            if (disposing && this.comparatorObserver != null)
            {
                this.comparatorObserver.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. Layout is suspended on every container until all
        /// properties are set, then resumed once at the end.
        /// </summary>
        private void LogoutSchema()
        {
            this.comparatorObserver = new Container();
            this.m_FieldObserver = new FlowLayoutPanel();
            this._ServiceObserver = new MusicTag.Annotations.TemplateInterceptorAnnotation();
            this.m_RepositoryObserver = new ColumnHeader();
            this._RefObserver = new FlowLayoutPanel();
            this.broadcasterObserver = new Button();
            this._ConfigObserver = new Button();
            this.structObserver = new ContextMenuStrip(this.comparatorObserver);
            this.m_SystemObserver = new ToolStripMenuItem();
            this.m_FieldObserver.SuspendLayout();
            this._RefObserver.SuspendLayout();
            this.structObserver.SuspendLayout();
            this.SuspendLayout();
            // flowLayoutPanel1
            this.m_FieldObserver.Controls.Add(this._ServiceObserver);
            this.m_FieldObserver.Controls.Add(this._RefObserver);
            this.m_FieldObserver.Dock = DockStyle.Fill;
            this.m_FieldObserver.FlowDirection = FlowDirection.TopDown;
            this.m_FieldObserver.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_FieldObserver.Location = new Point(0, 0);
            this.m_FieldObserver.Name = "flowLayoutPanel1";
            this.m_FieldObserver.Size = new Size(484, 620);
            this.m_FieldObserver.TabIndex = 1;
            this.m_FieldObserver.WrapContents = false;
            // Every resize of the outer panel reruns DeleteSchema, so the list and the centred
            // buttons follow the window size.
            this.m_FieldObserver.SizeChanged += new EventHandler(this.RestartSchema);
            // listView1
            this._ServiceObserver.CheckBoxes = true;
            this._ServiceObserver.Columns.AddRange(new ColumnHeader[] { this.m_RepositoryObserver });
            this._ServiceObserver.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._ServiceObserver.FullRowSelect = true;
            this._ServiceObserver.GridLines = true;
            this._ServiceObserver.HeaderStyle = ColumnHeaderStyle.None;
            this._ServiceObserver.HideSelection = false;
            this._ServiceObserver.Location = new Point(0, 0);
            this._ServiceObserver.Margin = new Padding(0);
            this._ServiceObserver.Name = "listView1";
            this._ServiceObserver.Size = new Size(481, 555);
            this._ServiceObserver.TabIndex = 0;
            this._ServiceObserver.UseCompatibleStateImageBehavior = false;
            this._ServiceObserver.View = View.Details;
            this._ServiceObserver.KeyUp += new KeyEventHandler(this.NewSchema);
            this._ServiceObserver.MouseUp += new MouseEventHandler(this.InstantiateSchema);
            // columnHeader1
            this.m_RepositoryObserver.Text = "";
            this.m_RepositoryObserver.Width = 150;
            // flowLayoutPanel2
            this._RefObserver.Controls.Add(this.broadcasterObserver);
            this._RefObserver.Controls.Add(this._ConfigObserver);
            this._RefObserver.Location = new Point(0, 567);
            this._RefObserver.Margin = new Padding(0, 12, 0, 12);
            this._RefObserver.Name = "flowLayoutPanel2";
            this._RefObserver.Size = new Size(220, 35);
            this._RefObserver.TabIndex = 5;
            // btnOK
            this.broadcasterObserver.Location = new Point(0, 0);
            this.broadcasterObserver.Margin = new Padding(0);
            this.broadcasterObserver.Name = "btnOK";
            this.broadcasterObserver.Size = new Size(100, 35);
            this.broadcasterObserver.TabIndex = 1;
            this.broadcasterObserver.Text = "OK";
            this.broadcasterObserver.UseVisualStyleBackColor = true;
            this.broadcasterObserver.Click += new EventHandler(this.ManageSchema);
            // btnCancel
            this._ConfigObserver.Location = new Point(120, 0);
            this._ConfigObserver.Margin = new Padding(20, 0, 0, 0);
            this._ConfigObserver.Name = "btnCancel";
            this._ConfigObserver.Size = new Size(100, 35);
            this._ConfigObserver.TabIndex = 2;
            this._ConfigObserver.Text = "Cancel";
            this._ConfigObserver.UseVisualStyleBackColor = true;
            this._ConfigObserver.Click += new EventHandler(this.AwakeSchema);
            // contextMenuStrip1
            this.structObserver.Items.AddRange(new ToolStripItem[] { this.m_SystemObserver });
            this.structObserver.Name = "contextMenuStrip1";
            this.structObserver.Size = new Size(114, 26);
            // deleteToolStripMenuItem
            this.m_SystemObserver.Name = "deleteToolStripMenuItem";
            this.m_SystemObserver.Size = new Size(113, 22);
            this.m_SystemObserver.Text = "Delete";
            this.m_SystemObserver.Click += new EventHandler(this.OrderSchema);
            // FormManageDirs
            this.AutoScaleDimensions = new SizeF(7f, 14f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(484, 620);
            this.Controls.Add(this.m_FieldObserver);
            this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            // Keeps the window tall enough for the list to keep room above the 35-pixel button row
            // and its 24 pixels of margin.
            this.MinimumSize = new Size(300, 500);
            this.Name = "FormManageDirs";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormManageDirs";
            this.m_FieldObserver.ResumeLayout(false);
            this._RefObserver.ResumeLayout(false);
            this.structObserver.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
