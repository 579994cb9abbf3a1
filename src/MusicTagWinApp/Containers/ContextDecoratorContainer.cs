/*
 * Shows a dialog for editing the directory entries held in a ListViewFileSetting. OnLoad copies
 * each entry that is not an any-file entry into a checkbox list, and the list's checkboxes mirror
 * each entry's Disabled flag. Delete, numpad Decimal or the context menu moves selected rows into
 * a pending-removal list. Only the OK handler writes edits and removals back to the shared
 * setting, under a lock on that setting, and records whether anything changed. Cancel closes
 * without touching the setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MusicTag;
using MusicTag.Maps;

namespace MusicTagWinApp.Containers
{
    class ContextDecoratorContainer : Form
    {
        // Properties
        ListViewFileSetting _ProcDecorator;
        /// <summary>
        /// The setting must be supplied before the form loads, because OnLoad and the OK handler
        /// lock on it and read its List.
        /// </summary>
        public void PublishGetter(ListViewFileSetting init) { _ProcDecorator = init; }
        public ListViewFileSetting QueryGetter() { return _ProcDecorator; }

        /// <summary>
        /// Holds entries the user removed from the view. They are applied to the setting only when
        /// OK is pressed, so Cancel discards them.
        /// </summary>
        readonly List<ListViewFileSettingFileInfo> m_ValPrinter;
        /// <summary>
        /// Set to true by the OK handler when a checkbox disagrees with its entry or an enabled
        /// entry is removed. Nothing here resets it to false; callers read it through ReadGetter.
        /// </summary>
        bool m_DecoratorPrinter;
        List<ListViewFileSettingFileInfo> SetupGetter() { return m_ValPrinter; }
        public bool ReadGetter() { return m_DecoratorPrinter; }
        void PrepareGetter(bool dospec) { m_DecoratorPrinter = dospec; }

        protected override void OnLoad(EventArgs task)
        {
            base.OnLoad(task);
            // Locks on the setting object itself, the same object the OK handler locks, so the
            // list is not read while another holder of the lock changes it.
            var lockObject = QueryGetter();
            lock (lockObject)
            {
                foreach (var printer in QueryGetter().List)
                {
                    // Entries for which IsAnyFile is true are never shown, so the user cannot
                    // check or remove them here.
                    if (printer.IsAnyFile()) continue;
                    var discriminator = _GetterPrinter.Items.Add(printer.DirPath);
                    discriminator.Tag = printer;
                    // A checked row means the entry is enabled, the inverse of Disabled.
                    discriminator.Checked = !printer.Disabled;
                }
            }
        }
        void SortGetter(object ident, EventArgs second) { ListGetter(); }
        /// <summary>
        /// Fits the list above the button row and centres the buttons. With the designed sizes the
        /// list height is 620 - 35 - 12 - 12 = 561, and the side margin is (484 - 220) / 2 = 132.
        /// </summary>
        void ListGetter()
        {
            _GetterPrinter.Width = definitionPrinter.Width;
            _GetterPrinter.Height = definitionPrinter.Height - _FactoryPrinter.Height - _FactoryPrinter.Margin.Top - _FactoryPrinter.Margin.Bottom;
            var margin = (definitionPrinter.Width - _FactoryPrinter.Width) / 2;
            _FactoryPrinter.Margin = new Padding(margin, _FactoryPrinter.Margin.Top, margin, _FactoryPrinter.Margin.Bottom);
            // Uses ClientSize rather than Width so the single hidden-header column spans the
            // visible area without a horizontal scrollbar.
            _GetterPrinter.Columns[0].Width = _GetterPrinter.ClientSize.Width;
        }

        void DisableGetter(object init, EventArgs result)
        {
            // Disabled equal to Checked means the row and its entry disagree. Only those rows are
            // written back, so untouched rows do not raise the change flag.
            foreach (ListViewItem printer in _GetterPrinter.Items)
                if (printer.Tag is ListViewFileSettingFileInfo printerTag && (printerTag.Disabled == printer.Checked))
                {
                    printerTag.Disabled = !printer.Checked;
                    PrepareGetter(true);
                }
            // Removing an entry that was already disabled does not raise the change flag. Only
            // removal of an enabled entry does.
            foreach (var printer in SetupGetter())
            {
                QueryGetter().RemoveForDir(printer);
                if (!printer.Disabled) PrepareGetter(true);
            }
            var lockObj = QueryGetter();
            lock (lockObj)
            {
                // Runs only while at least one non-any-file entry is still enabled after the edits
                // above, and it runs inside the lock so the check and the call see the same list.
                if (QueryGetter().List.Exists(lvf => !lvf.IsAnyFile() && !lvf.Disabled)) QueryGetter().ClearForAnyFile(true);
            }
            // Setting OK tells a caller of ShowDialog that the edits were applied.
            DialogResult = DialogResult.OK;
            Close();
        }

        void ExcludeGetter(object sender, EventArgs cust)
        {
            // Edits and removals are written to the setting only in the OK handler, so closing
            // here leaves the setting as it was.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        void PostGetter()
        {
            // Each selected row is recorded for removal by its tagged entry and then taken out of
            // the view. The setting itself is not touched until OK.
            foreach (ListViewItem printer in _GetterPrinter.SelectedItems)
            {
                SetupGetter().Add(printer.Tag as ListViewFileSettingFileInfo);
                _GetterPrinter.Items.Remove(printer);
            }
        }

        void PushGetter(object first, KeyEventArgs cfg)
        {
            // Keys.Decimal also covers the numpad Del key when NumLock is on. A selection and a
            // focused item are both required, so pressing Delete on an empty list does nothing.
            if (_GetterPrinter.FocusedItem != null && _GetterPrinter.SelectedItems.Count > 0
                && (cfg.KeyCode == Keys.Delete || cfg.KeyCode == Keys.Decimal)) PostGetter();
        }

        void CalcGetter(object task, MouseEventArgs pol)
        {
            // Shows the menu only for a right click that has a selection, placed at the mouse
            // point relative to the list.
            if (pol.Button == MouseButtons.Right && _GetterPrinter.FocusedItem != null && _GetterPrinter.SelectedItems.Count > 0)
                m_InitializerPrinter.Show(_GetterPrinter, pol.Location);
        }
        void ResolveGetter(object value, EventArgs token) { PostGetter(); }

        // Definitions
        IContainer m_PrinterPrinter;
        FlowLayoutPanel definitionPrinter;
        Param _GetterPrinter;
        ColumnHeader _TokenizerPrinter;
        FlowLayoutPanel _FactoryPrinter;
        Button _ItemPrinter;
        Button requestPrinter;
        ContextMenuStrip m_InitializerPrinter;
        ToolStripMenuItem m_PoolPrinter;
        protected override void Dispose(bool insertfirst)
        {
            // The context menu was created with this container, so disposing the container also
            // disposes the menu.
            if (insertfirst && (m_PrinterPrinter != null)) m_PrinterPrinter.Dispose();
            base.Dispose(insertfirst);
        }
        /// <summary>
        /// Builds the whole control tree. Layout stays suspended on each container until every
        /// property is set, so no intermediate layout runs.
        /// </summary>
        void FlushGetter()
        {
            {
                m_PrinterPrinter = new System.ComponentModel.Container();
                definitionPrinter = new FlowLayoutPanel();
                _GetterPrinter = new MusicTag.Maps.Param();
                _TokenizerPrinter = new ColumnHeader();
                _FactoryPrinter = new FlowLayoutPanel();
                _ItemPrinter = new Button();
                _ItemPrinter.TabIndex = 1;
                _ItemPrinter.Text = "OK";
                _ItemPrinter.UseVisualStyleBackColor = true;
                requestPrinter = new Button();
                m_InitializerPrinter = new ContextMenuStrip(m_PrinterPrinter);
                m_PoolPrinter = new ToolStripMenuItem();

                definitionPrinter.SuspendLayout();
                _FactoryPrinter.SuspendLayout();
                m_InitializerPrinter.SuspendLayout();
                this.SuspendLayout();

                {
                    definitionPrinter.Controls.Add(this._GetterPrinter);
                    definitionPrinter.Controls.Add(this._FactoryPrinter);
                    definitionPrinter.Dock = DockStyle.Fill;

                    this._GetterPrinter.Location = new System.Drawing.Point(0, 0);
                    this._GetterPrinter.Margin = new System.Windows.Forms.Padding(0);
                    this._GetterPrinter.Name = "listView1";
                    this._GetterPrinter.Size = new System.Drawing.Size(481, 555);
                    this._GetterPrinter.TabIndex = 0;
                    this._GetterPrinter.UseCompatibleStateImageBehavior = false;
                    this._GetterPrinter.View = View.Details;

                    _GetterPrinter.CheckBoxes = true;
                    _GetterPrinter.Columns.AddRange(new ColumnHeader[] { _TokenizerPrinter });
                    _GetterPrinter.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                    _GetterPrinter.FullRowSelect = true;
                    _GetterPrinter.GridLines = true;
                    //リストビュー１のヘッダを見えなくする
                    _GetterPrinter.HeaderStyle = ColumnHeaderStyle.None;
                    _GetterPrinter.HideSelection = false;

                    // Key and mouse releases on the list are the only routes, besides the menu
                    // item, into PostGetter.
                    _GetterPrinter.KeyUp += PushGetter;
                    _GetterPrinter.MouseUp += CalcGetter;
                }
                _TokenizerPrinter.Text = "";
                _TokenizerPrinter.Width = 150;


                {
                    _FactoryPrinter.Controls.Add(_ItemPrinter);
                    _FactoryPrinter.Controls.Add(requestPrinter);

                    //ボタンを横に並べる時のフレーム
                    this._FactoryPrinter.Location = new System.Drawing.Point(0, 567);
                    // These 12-pixel top and bottom margins are subtracted in ListGetter when it
                    // sizes the list.
                    this._FactoryPrinter.Margin = new System.Windows.Forms.Padding(0, 12, 0, 12);
                    this._FactoryPrinter.Name = "flowLayoutPanel2";
                    this._FactoryPrinter.Size = new System.Drawing.Size(220, 35);
                    this._FactoryPrinter.TabIndex = 5;

                    _ItemPrinter.Location = new System.Drawing.Point(0, 0);
                    _ItemPrinter.Margin = new System.Windows.Forms.Padding(0);
                    _ItemPrinter.Name = "btnOK";
                    _ItemPrinter.Size = new System.Drawing.Size(100, 35);
                    _ItemPrinter.Click += DisableGetter;

                    requestPrinter.Location = new System.Drawing.Point(120, 0);
                    // The 20-pixel left margin spaces the buttons apart: 100 + 20 + 100 = 220, the
                    // button panel's width.
                    requestPrinter.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
                    requestPrinter.Name = "btnCancel";
                    requestPrinter.Size = new System.Drawing.Size(100, 35);
                    requestPrinter.TabIndex = 2;
                    requestPrinter.Text = "Cancel";
                    requestPrinter.UseVisualStyleBackColor = true;
                    requestPrinter.Click += ExcludeGetter;
                }

                {
                    // TopDown flow without wrapping stacks the list above the button panel in a
                    // single column.
                    definitionPrinter.FlowDirection = FlowDirection.TopDown;
                    definitionPrinter.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                    definitionPrinter.Size = new System.Drawing.Size(484, 620);
                    definitionPrinter.TabIndex = 1;

                    definitionPrinter.Location = new System.Drawing.Point(0, 0);
                    definitionPrinter.Name = "flowLayoutPanel1";

                    definitionPrinter.WrapContents = false;
                    // Every resize of the outer panel, which is docked to fill the form, reruns
                    // ListGetter so the list and buttons follow the window size.
                    definitionPrinter.SizeChanged += SortGetter;
                }

                {
                    m_InitializerPrinter.Items.AddRange(new ToolStripItem[] { m_PoolPrinter });
                    m_InitializerPrinter.Name = "contextMenuStrip1";
                    m_InitializerPrinter.Size = new Size(114, 26);

                    m_PoolPrinter.Name = "deleteToolStripMenuItem";
                    m_PoolPrinter.Size = new Size(113, 22);
                    m_PoolPrinter.Text = "Delete";
                    m_PoolPrinter.Click += ResolveGetter;
                }

                this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                // DPI scaling at a 96 DPI base keeps these pixel sizes proportional on higher-DPI
                // screens.
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                this.ClientSize = new System.Drawing.Size(484, 620);
                this.Controls.Add(definitionPrinter);
                this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                this.MinimumSize = new System.Drawing.Size(300, 500);
                this.Name = "FormManageDirs";
                this.ShowIcon = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "FormManageDirs";

                // Layout is resumed for the inner containers before the form, and false defers the
                // actual layout pass.
                definitionPrinter.ResumeLayout(false);
                _FactoryPrinter.ResumeLayout(false);
                m_InitializerPrinter.ResumeLayout(false);
                this.ResumeLayout(false);
            }
        }
    }
}
