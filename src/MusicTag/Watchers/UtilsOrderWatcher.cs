/*
 * A dialog that shows the directory entries of a shared setting object in a checkable list, where
 * the user can enable, disable or delete them. The caller passes the setting in through
 * FillProduct before the form loads. OnLoad then fills the list from it. Checkbox changes and
 * deletions stay inside the dialog until OK, which writes them back, records whether anything
 * changed and closes. Cancel discards them. The layout is recomputed whenever the outer panel
 * resizes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTag.Watchers
{
    internal class UtilsOrderWatcher : Form
    {
        /// <summary>
        /// Setting object edited by the dialog; it must be set before OnLoad, which locks on it and
        /// reads its List.
        /// </summary>
        private MusicTagWinApp.ListViewFileSetting _ContextReponse;
        /// <summary>
        /// Becomes true once OK applies at least one real change; nothing ever resets it to false.
        /// </summary>
        private bool m_OrderReponse;
        private IContainer components;
        private FlowLayoutPanel _EntityReponse;
        private Exporters.FilterParserExporter m_TransactionReponse;
        private ColumnHeader _SecurityReponse;
        private FlowLayoutPanel m_StrategyReponse;
        private Button m_ValidatorReponse;
        private Button _ChartReponse;
        private ContextMenuStrip m_ResolverReponse;
        private ToolStripMenuItem _IdentifierReponse;
        /// <summary>
        /// Must be called before the form is shown; OnLoad would fail on a null setting.
        /// </summary>
        public void FillProduct(MusicTagWinApp.ListViewFileSetting i)
        {
            _ContextReponse = i;
        }
        public MusicTagWinApp.ListViewFileSetting ResolveProduct()
        {
            return _ContextReponse;
        }
        /// <summary>
        /// Entries the user deleted; they are only removed from the setting when OK is pressed.
        /// </summary>
        private List<MusicTagWinApp.ListViewFileSettingFileInfo> SetupProduct()
        {
            return m_EndpointReponse;
        }

        private readonly List<MusicTagWinApp.ListViewFileSettingFileInfo> m_EndpointReponse = new List<MusicTagWinApp.ListViewFileSettingFileInfo>();

        /// <summary>
        /// Tells the caller after the dialog closes whether OK changed anything; it stays false
        /// after Cancel.
        /// </summary>
        public bool UpdateProduct()
        {
            return m_OrderReponse;
        }
        private void PrintProduct(bool removetask)
        {
            m_OrderReponse = removetask;
        }
        public UtilsOrderWatcher()
        {
            // Controls must exist before CheckProduct sizes them and before the resource texts
            // below replace the designer defaults.
            LoginProduct();
            CheckProduct();
            Text = MusicTagWinApp.Properties.Resources.EnableAttribute();
            m_ValidatorReponse.Text = MusicTagWinApp.Properties.Resources.OK;
            _ChartReponse.Text = MusicTagWinApp.Properties.Resources.Cancel;
            _IdentifierReponse.Text = MusicTagWinApp.Properties.Resources.ForgotCandidate();
            // In details view the row height follows the small image list height, so these 1×32
            // images make each row about 32 pixels tall.
            m_TransactionReponse.SmallImageList = new ImageList
            {
                ImageSize = new Size(1, 32)
            };
        }
        protected override void OnLoad(EventArgs ident)
        {
            base.OnLoad(ident);
            // Reading the list under a lock on the setting object keeps it in step with any other
            // code that locks the same instance.
            lock (ResolveProduct())
            {
                foreach (var fi in ResolveProduct().List)
                {
                    // Entries for which IsAnyFile is true are left out. A check mark means the
                    // entry is enabled, so Checked is the inverse of Disabled.
                    if (!fi.IsAnyFile())
                    {
                        var item = m_TransactionReponse.Items.Add(fi.DirPath);
                        item.Tag = fi;
                        item.Checked = !fi.Disabled;
                    }
                }
            }
        }
        private void ConcatProduct(object spec, EventArgs b)
        {
            CheckProduct();
        }
        private void CheckProduct()
        {
            // The list fills the width, and its height is whatever is left after the button row
            // and its margins. At the initial 620‑pixel panel this is 620 − 35 − 12 − 12 = 561.
            m_TransactionReponse.Width = _EntityReponse.Width;
            m_TransactionReponse.Height = _EntityReponse.Height - m_StrategyReponse.Height - m_StrategyReponse.Margin.Top - m_StrategyReponse.Margin.Bottom;
            // Centres the button row with equal side margins; for a 484‑wide panel and a 220‑wide
            // row this gives (484 − 220) / 2 = 132 on each side.
            var marginleftright = (_EntityReponse.Width - m_StrategyReponse.Width) / 2;
            m_StrategyReponse.Margin = new Padding(marginleftright, m_StrategyReponse.Margin.Top, marginleftright, m_StrategyReponse.Margin.Bottom);
            // The single headerless column is stretched to the client width so its text and grid
            // lines span the whole list.
            m_TransactionReponse.Columns[0].Width = m_TransactionReponse.ClientSize.Width;
        }
        private void CompareProduct(object param, EventArgs connection)
        {
            foreach (ListViewItem item in m_TransactionReponse.Items)
            {
                var fi = item.Tag as MusicTagWinApp.ListViewFileSettingFileInfo;
                // Disabled equal to Checked means the box no longer matches the entry. For
                // example, an entry with Disabled true that is now checked gets Disabled false,
                // and the change flag is set.
                if (fi.Disabled == item.Checked)
                {
                    fi.Disabled = !item.Checked;
                    PrintProduct(true);
                }
            }
            // Deleted items left the list view before the loop above ran, so their Disabled still
            // holds the loaded value. Removing an entry that was already disabled does not count
            // as a change.
            foreach (var fi in SetupProduct())
            {
                ResolveProduct().RemoveForDir(fi);
                if (!fi.Disabled)
                {
                    PrintProduct(true);
                }
            }
            lock (ResolveProduct())
            {
                // If any enabled directory entry remains, ClearForAnyFile(true) is called on the
                // setting.
                if (ResolveProduct().List.Exists(lvf => !lvf.IsAnyFile() && !lvf.Disabled))
                {
                    ResolveProduct().ClearForAnyFile(true);
                }
            }
            // Setting DialogResult makes ShowDialog return OK to the caller. UpdateProduct then
            // says whether the setting was actually altered.
            DialogResult = DialogResult.OK;
            Close();
        }
        private void ChangeProduct(object instance, EventArgs selection)
        {
            // Leaves the setting untouched; pending deletions and checkbox edits are dropped with
            // the form.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void CallProduct()
        {
            // Each selected entry moves from the list view into the pending‑delete list, which OK
            // applies later.
            foreach (ListViewItem item in m_TransactionReponse.SelectedItems)
            {
                var fi = item.Tag as MusicTagWinApp.ListViewFileSettingFileInfo;
                SetupProduct().Add(fi);
                m_TransactionReponse.Items.Remove(item);
            }
        }
        private void DisableProduct(object task, KeyEventArgs ord)
        {
            // Deletion by key only happens when there is a focused item and a non‑empty selection.
            // Keys.Decimal also accepts the numeric keypad's delete key while Num Lock is on.
            if (m_TransactionReponse.FocusedItem != null && m_TransactionReponse.SelectedItems.Count > 0)
            {
                if (
                    ord.KeyCode == Keys.Delete
                    ||
                    ord.KeyCode == Keys.Decimal
                )
                {
                    CallProduct();
                }
            }
        }
        private void ForgotProduct(object config, MouseEventArgs cust)
        {
            // The context menu opens only on a right‑button release over a selection, at the mouse
            // position relative to the list.
            if (cust.Button == MouseButtons.Right && m_TransactionReponse.FocusedItem != null && m_TransactionReponse.SelectedItems.Count > 0)
            {
                m_ResolverReponse.Show(m_TransactionReponse, cust.Location);
            }
        }

        private void PostProduct(object v, EventArgs cust)
        {
            CallProduct();
        }
        protected override void Dispose(bool readlast)
        {
            // components holds the context menu, so disposing it frees the menu along with the
            // form.
            if (readlast && components != null)
            {
                components.Dispose();
            }
            base.Dispose(readlast);
        }
        /// <summary>
        /// Builds and wires every control. Layout stays suspended until all properties are set,
        /// then resumes in one pass.
        /// </summary>
        private void LoginProduct()
        {
            components = new Container();
            _EntityReponse = new FlowLayoutPanel();
            m_TransactionReponse = new Exporters.FilterParserExporter();
            _SecurityReponse = new ColumnHeader();
            m_StrategyReponse = new FlowLayoutPanel();
            m_ValidatorReponse = new Button();
            _ChartReponse = new Button();
            m_ResolverReponse = new ContextMenuStrip(components);
            _IdentifierReponse = new ToolStripMenuItem();
            _EntityReponse.SuspendLayout();
            m_StrategyReponse.SuspendLayout();
            m_ResolverReponse.SuspendLayout();
            SuspendLayout();
            _EntityReponse.Controls.Add(m_TransactionReponse);
            _EntityReponse.Controls.Add(m_StrategyReponse);
            _EntityReponse.Dock = DockStyle.Fill;
            _EntityReponse.FlowDirection = FlowDirection.TopDown;
            _EntityReponse.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            _EntityReponse.Location = new Point(0, 0);
            _EntityReponse.Name = "flowLayoutPanel1";
            _EntityReponse.Size = new Size(484, 620);
            _EntityReponse.TabIndex = 1;
            _EntityReponse.WrapContents = false;
            // Resizing the panel re‑runs the size calculation; the constructor also calls it once
            // for the initial size.
            _EntityReponse.SizeChanged += ConcatProduct;
            m_TransactionReponse.CheckBoxes = true;
            m_TransactionReponse.Columns.AddRange(new ColumnHeader[] {
            _SecurityReponse});
            m_TransactionReponse.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_TransactionReponse.FullRowSelect = true;
            m_TransactionReponse.GridLines = true;
            m_TransactionReponse.HeaderStyle = ColumnHeaderStyle.None;
            m_TransactionReponse.HideSelection = false;
            m_TransactionReponse.Location = new Point(0, 0);
            m_TransactionReponse.Margin = new Padding(0);
            m_TransactionReponse.Name = "listView1";
            m_TransactionReponse.Size = new Size(481, 555);
            m_TransactionReponse.TabIndex = 0;
            m_TransactionReponse.UseCompatibleStateImageBehavior = false;
            m_TransactionReponse.View = View.Details;
            // Key and mouse releases on the list drive the two delete paths: keyboard delete and
            // the right‑click menu.
            m_TransactionReponse.KeyUp += DisableProduct;
            m_TransactionReponse.MouseUp += ForgotProduct;
            _SecurityReponse.Text = "";
            _SecurityReponse.Width = 150;
            m_StrategyReponse.Controls.Add(m_ValidatorReponse);
            m_StrategyReponse.Controls.Add(_ChartReponse);
            m_StrategyReponse.Location = new Point(0, 567);
            m_StrategyReponse.Margin = new Padding(0, 12, 0, 12);
            m_StrategyReponse.Name = "flowLayoutPanel2";
            m_StrategyReponse.Size = new Size(220, 35);
            m_StrategyReponse.TabIndex = 5;
            m_ValidatorReponse.Location = new Point(0, 0);
            m_ValidatorReponse.Margin = new Padding(0);
            m_ValidatorReponse.Name = "btnOK";
            m_ValidatorReponse.Size = new Size(100, 35);
            m_ValidatorReponse.TabIndex = 1;
            m_ValidatorReponse.Text = "OK";
            m_ValidatorReponse.UseVisualStyleBackColor = true;
            // OK applies the edits and Cancel discards them; both close the form.
            m_ValidatorReponse.Click += CompareProduct;
            _ChartReponse.Location = new Point(120, 0);
            _ChartReponse.Margin = new Padding(20, 0, 0, 0);
            _ChartReponse.Name = "btnCancel";
            _ChartReponse.Size = new Size(100, 35);
            _ChartReponse.TabIndex = 2;
            _ChartReponse.Text = "Cancel";
            _ChartReponse.UseVisualStyleBackColor = true;
            _ChartReponse.Click += ChangeProduct;
            m_ResolverReponse.Items.AddRange(new ToolStripItem[] {
            _IdentifierReponse});
            m_ResolverReponse.Name = "contextMenuStrip1";
            m_ResolverReponse.Size = new Size(114, 26);
            _IdentifierReponse.Name = "deleteToolStripMenuItem";
            _IdentifierReponse.Size = new Size(113, 22);
            _IdentifierReponse.Text = "Delete";
            // The menu's Delete item uses the same removal path as the Delete key.
            _IdentifierReponse.Click += PostProduct;
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(484, 620);
            Controls.Add(_EntityReponse);
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            // The minimum size keeps the computed list height positive and the centring margins
            // non‑negative at the smallest window.
            MinimumSize = new Size(300, 500);
            Name = "FormManageDirs";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "FormManageDirs";
            _EntityReponse.ResumeLayout(false);
            m_StrategyReponse.ResumeLayout(false);
            m_ResolverReponse.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
