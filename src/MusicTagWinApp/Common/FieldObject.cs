/*
 * Shows a dialog that lists the directory entries of a ListViewFileSetting, lets the user enable
 * or disable each one by its checkbox, and lets the user delete entries. The result is written
 * back only when OK is pressed. FillSystem must hand in the setting before the form loads; OnLoad
 * then fills the list view from it under a lock and skips entries for which IsAnyFile is true.
 * Deleting, by the Delete or Decimal key or the context menu, only parks the entry in a pending
 * list. RunSystem applies checkbox states, removes the pending entries from the setting and
 * records in a flag, read through ReadSystem, whether anything changed.
 */
using MusicTagWinApp.Exporters;
using MusicTagWinApp.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MusicTagWinApp.Common
{
    class FieldObject : Form
    {

        /// <summary>
        /// Last
        /// </summary>
        private ListViewFileSetting _SystemObject;
        /// <summary>
        /// Entries deleted from the list but not yet removed from the setting. RunSystem applies
        /// them only on OK, so Cancel leaves the setting as it was.
        /// </summary>
        private readonly List<ListViewFileSettingFileInfo> tagObject = new List<ListViewFileSettingFileInfo>();
        /// <summary>
        /// Starts false and is only ever set to true, by RunSystem when OK applies a change.
        /// </summary>
        private bool m_MapperObject = false;
        /// <summary>
        /// Container that owns the context menu, so disposing it in Dispose releases the menu.
        /// </summary>
        private IContainer descriptorObject;
        /// <summary>
        /// Top-down panel docked to fill the form, holding the list and, below it, the button row.
        /// </summary>
        private FlowLayoutPanel _InterceptorObject;
        /// <summary>
        /// Checkbox list with one row per directory entry; each row's Tag holds the
        /// ListViewFileSettingFileInfo it shows.
        /// </summary>
        private ProccesorTokenExporter _StubObject;
        /// <summary>
        /// Dirname column header
        /// </summary>
        private ColumnHeader m_GlobalObject;
        /// <summary>
        /// Button row whose left and right margins CompareSystem recomputes to centre it.
        /// </summary>
        private FlowLayoutPanel _RulesObject;
        private Button _RegistryObject;
        private Button _ContainerObject;
        private ContextMenuStrip _ListenerObject;
        private ToolStripMenuItem _ComparatorObject;

        public FieldObject()
        {
            // Controls must exist before the layout and text calls below use them, so the setup
            // runs first.
            ExcludeSystem();
            // The layout is sized once here; after that every resize of the panel reruns it.
            CompareSystem();
            // Localized strings from Resources replace the literal texts set during setup, for the
            // title, both buttons and the menu item.
            ResetSingleton(this, Resources.ChangeContainer());
            ResetSingleton(_RegistryObject, Resources.OK);
            ResetSingleton(_ContainerObject, LoginSingleton());
            _ComparatorObject.Text = Resources.NewDefinition();
        }

        /// <summary>
        /// Fills the last.
        /// </summary>
        /// <param name="last">The last.</param>
        public void FillSystem(ListViewFileSetting last)
        {
            // Must be called before the form is shown: OnLoad locks and walks this object, and
            // Monitor.Enter throws on a null argument.
            _SystemObject = last;
        }

        public ListViewFileSetting SetSystem()
        {
            return _SystemObject;
        }

        private List<ListViewFileSettingFileInfo> MoveSystem()
        {
            return tagObject;
        }

        /// <summary>
        /// Reads the changed.
        /// </summary>
        public bool ReadSystem()
        {
            // Callers read this after the dialog closes to learn whether OK changed the setting.
            return m_MapperObject;
        }

        /// <summary>
        /// Updates the changed.
        /// </summary>
        /// <param name="explicititem">if set to <c>true</c> [changed].</param>
        private void UpdateSystem(bool explicititem)
        {
            m_MapperObject = explicititem;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load" /> event.
        /// </summary>
        /// <param name="asset">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        override protected void OnLoad(EventArgs asset)
        {
            base.OnLoad(asset);
            var last = SetSystem();
            bool entry = false;
            try
            {
                // Takes the setting's monitor while reading its List, the same lock RunSystem
                // takes; entry tells the finally block whether the lock was actually acquired.
                System.Threading.Monitor.Enter(last, ref entry);
                foreach (var ln in SetSystem().List)
                {
                    // Entries for which IsAnyFile is true are not listed, so they can't be
                    // unchecked or deleted here.
                    if (ln.IsAnyFile())
                    {
                        continue;
                    }

                    ListViewItem lvi = _StubObject.Items.Add(ln.DirPath);
                    lvi.Tag = ln;
                    // A checked box means enabled, so it is the inverse of Disabled.
                    lvi.Checked = !ln.Disabled;
                }
            }
            finally
            {
                if (entry)
                {
                    System.Threading.Monitor.Exit(last);
                }
            }
        }

        private void DeleteSystem(object instance, EventArgs attr)
        {
            CompareSystem();
        }

        private void CompareSystem()
        {
            _StubObject.Width = _InterceptorObject.Width;
            // The list gets what is left after the button row and both of its vertical margins;
            // with the designed 620-pixel panel, a 35-pixel row and 12-pixel margins, that is 620
            // - 35 - 12 - 12 = 561.
            _StubObject.Height = _InterceptorObject.Height - _RulesObject.Height - _RulesObject.Margin.Top - LogoutSingleton(_RulesObject).Bottom;


            // Equal side margins centre the button row; with a 484-pixel panel and a 220-pixel
            // row, x = (484 - 220) / 2 = 132.
            int x = (_InterceptorObject.Width - RunSingleton(_RulesObject)) / 2;
            _RulesObject.Margin = new Padding(x, _RulesObject.Margin.Top, x, _RulesObject.Margin.Bottom);


            // The only column is stretched to the client width, which leaves out any scrollbar, so
            // each row spans the list without a horizontal scroll.
            NewSingleton(_StubObject.Columns[0], _StubObject.ClientSize.Width);
        }

        private void RunSystem(object spec, EventArgs pred)
        {
            // Disabled equal to Checked means the box disagrees with the stored state. For
            // example, an enabled entry (Disabled false) left unchecked gets Disabled set to true,
            // and the change is recorded.
            foreach (ListViewItem item in _StubObject.Items)
            {
                var lvf = item.Tag as ListViewFileSettingFileInfo;
                if (lvf.Disabled == item.Checked)
                {
                    lvf.Disabled = !item.Checked;
                    UpdateSystem(true);
                }
            }

            // Each pending entry is removed from the setting through RemoveForDir, but only a
            // removed entry that was enabled marks the setting changed.
            foreach (var lvf in MoveSystem())
            {
                SetSystem().RemoveForDir(lvf);
                if (lvf.Disabled)
                {
                    continue;
                }

                UpdateSystem(true);
            }

            // If any listed directory entry is still enabled, ClearForAnyFile(true) is called,
            // under the same lock OnLoad takes.
            lock (SetSystem())
            {
                if (SetSystem().List.Exists(lvf => !lvf.IsAnyFile() && !lvf.Disabled))
                {
                    SetSystem().ClearForAnyFile(true);
                }
            }


            // DialogResult is set to OK before closing so the caller can tell an accepted dialog
            // from a cancelled one.
            WriteSingleton(this, DialogResult.OK);
            Close();
        }

        private void ComputeSystem(object first, EventArgs token)
        {
            // Checkbox edits and pending deletions live only in the list and tagObject, so closing
            // here leaves the setting untouched.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void PatchSystem()
        {
            // Parks each selected row's entry in the pending list and drops the row; the setting
            // itself is changed only by RunSystem.
            foreach (ListViewItem item in _StubObject.SelectedItems)
            {
                MoveSystem().Add(SetSingleton(item) as ListViewFileSettingFileInfo);
                _StubObject.Items.Remove(item);
            }
        }

        /// <param name="info">The information.</param>
        /// <param name="ord">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void CloneSystem(object info, KeyEventArgs ord)
        {
            // A key is ignored unless there is both a focused row and a selection.
            if (RateSingleton(_StubObject) == null || _StubObject.SelectedItems.Count <= 0)
            {
                return;
            }

            // ViewSingleton returns the same KeyCode, so either Delete or the numeric keypad
            // decimal key removes the selected rows.
            if (ord.KeyCode == Keys.Delete || ViewSingleton(ord) == Keys.Decimal)
            {
                PatchSystem();
            }
        }

        /// <param name="asset">The asset.</param>
        /// <param name="cfg">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void CollectSystem(object asset, MouseEventArgs cfg)
        {
            // The menu opens only on a right click while a row is focused and selected, and it is
            // placed at the click point in list coordinates.
            if (cfg.Button == MouseButtons.Right)
            {
                if (_StubObject.FocusedItem == null || _StubObject.SelectedItems.Count <= 0)
                {
                    return;
                }

                _ListenerObject.Show(_StubObject, cfg.Location);
            }
        }

        private void ForgotSystem(object ident, EventArgs attr)
        {
            PatchSystem();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="extractsetup">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool extractsetup)
        {
            // Only when disposing from code is the container disposed, taking the context menu
            // with it; the base class disposes the controls.
            if (extractsetup && descriptorObject != null)
            {
                descriptorObject.Dispose();
            }

            base.Dispose(extractsetup);
        }

        #region Windows Form Designer 生成のコード

        private void ExcludeSystem()
        {
            descriptorObject = new System.ComponentModel.Container();
            _InterceptorObject = new FlowLayoutPanel();
            _StubObject = new ProccesorTokenExporter();
            m_GlobalObject = new ColumnHeader();
            _RulesObject = new FlowLayoutPanel();
            _RegistryObject = new Button();
            _ContainerObject = new Button();
            _ListenerObject = new ContextMenuStrip(descriptorObject);
            _ComparatorObject = new ToolStripMenuItem();
            // Layout is suspended on each container while properties are set, and resumed at the
            // end without forcing an immediate layout pass.
            _InterceptorObject.SuspendLayout();
            _RulesObject.SuspendLayout();
            _ListenerObject.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            CheckSingleton(_InterceptorObject.Controls, _StubObject);
            _InterceptorObject.Controls.Add(_RulesObject);
            _InterceptorObject.Dock = DockStyle.Fill;
            _InterceptorObject.FlowDirection = FlowDirection.TopDown;
            _InterceptorObject.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _InterceptorObject.Location = new System.Drawing.Point(0, 0);
            _InterceptorObject.Name = "flowLayoutPanel1";
            _InterceptorObject.Size = new System.Drawing.Size(484, 620);
            _InterceptorObject.TabIndex = 1;
            _InterceptorObject.WrapContents = false;
            _InterceptorObject.SizeChanged += DeleteSystem;
            // 
            // listView1
            // 
            _StubObject.CheckBoxes = true;
            ((ListView.ColumnHeaderCollection)AddSingleton(_StubObject)).AddRange(new ColumnHeader[] {
            m_GlobalObject});
            _StubObject.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _StubObject.FullRowSelect = true;
            _StubObject.GridLines = true;
            _StubObject.HeaderStyle = ColumnHeaderStyle.None;
            _StubObject.HideSelection = false;
            _StubObject.Location = new System.Drawing.Point(0, 0);
            _StubObject.Margin = new Padding(0);
            _StubObject.Name = "listView1";
            _StubObject.Size = new System.Drawing.Size(481, 555);
            _StubObject.TabIndex = 0;
            _StubObject.UseCompatibleStateImageBehavior = false;
            UpdateSingleton(_StubObject, View.Details);
            // Releasing a key or the mouse over the list drives deletion and the context menu.
            _StubObject.KeyUp += new System.Windows.Forms.KeyEventHandler(CloneSystem);
            _StubObject.MouseUp += new System.Windows.Forms.MouseEventHandler(CollectSystem);
            // 
            // columnHeader
            // 
            m_GlobalObject.Text = "";
            // Initial width only; CompareSystem later sets it to the list's client width.
            m_GlobalObject.Width = 150;
            // 
            // flowLayoutPanel2
            // 
            _RulesObject.Controls.Add(_RegistryObject);
            ((Control.ControlCollection)CountSingleton(_RulesObject)).Add(_ContainerObject);
            _RulesObject.Location = new System.Drawing.Point(0, 567);
            // These top and bottom margins are subtracted from the list height in CompareSystem,
            // while the left and right margins are overwritten there.
            _RulesObject.Margin = new Padding(0, 12, 0, 12);
            _RulesObject.Name = "flowLayoutPanel2";
            _RulesObject.Size = new System.Drawing.Size(220, 35);
            _RulesObject.TabIndex = 5;
            // 
            // btnOK
            // 
            _RegistryObject.Location = new System.Drawing.Point(0, 0);
            _RegistryObject.Margin = new Padding(0);
            _RegistryObject.Name = "btnOK";
            _RegistryObject.Size = new System.Drawing.Size(100, 35);
            _RegistryObject.TabIndex = 1;
            _RegistryObject.Text = "OK";
            _RegistryObject.UseVisualStyleBackColor = true;
            // OK applies the edits through RunSystem; Cancel discards them through ComputeSystem.
            _RegistryObject.Click += RunSystem;
            // 
            // btnCancel
            // 
            _ContainerObject.Location = new System.Drawing.Point(120, 0);
            _ContainerObject.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            _ContainerObject.Name = "btnCancel";
            _ContainerObject.Size = new System.Drawing.Size(100, 35);
            EnableSingleton(_ContainerObject, 2);
            _ContainerObject.Text = "Cancel";
            _ContainerObject.UseVisualStyleBackColor = true;
            _ContainerObject.Click += ComputeSystem;
            // 
            // contextMenuStrip1
            // 
            _ListenerObject.Items.AddRange(new ToolStripItem[] {
            _ComparatorObject});
            RevertSingleton(_ListenerObject, "contextMenuStrip1");
            PrepareAdvisor(_ListenerObject, new System.Drawing.Size(114, 26));
            // 
            // deleteToolStripMenuItem
            // 
            _ComparatorObject.Name = "deleteToolStripMenuItem";
            _ComparatorObject.Size = new System.Drawing.Size(113, 22);
            _ComparatorObject.Text = "Delete";
            _ComparatorObject.Click += ForgotSystem;
            // 
            // FormManageDirs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            // Dpi scaling against the 96-DPI design base resizes the form and its controls on
            // screens with other densities.
            this.AutoScaleMode = AutoScaleMode.Dpi;
            ExcludeAdvisor(this, new System.Drawing.Size(484, 620));
            this.Controls.Add(_InterceptorObject);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FindAdvisor(this, new System.Drawing.Size(300, 500));
            this.Name = "FormManageDirs";
            ShowIcon = false;
            // CenterParent centres the dialog on its owner when shown through ShowDialog with an
            // owner.
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormManageDirs";
            _InterceptorObject.ResumeLayout(false);
            SortAdvisor(_RulesObject, false);
            _ListenerObject.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Return fixed values: true here, false in CollectSingleton.
        /// </summary>
        internal static bool StopSingleton()
        {
            return true;
        }

        internal static bool CollectSingleton()
        {
            return false;
        }

        /// <summary>
        /// Each helper from here on casts its object argument with as and reads or sets one
        /// WinForms member; an argument of another type becomes null, and the member access then
        /// throws NullReferenceException.
        /// </summary>
        internal static void ResetSingleton(object a, object b)
        {
            (a as Control).Text = b as string;
        }

        internal static object LoginSingleton()
        {
            return Resources.Cancel;
        }

        internal static Padding LogoutSingleton(object a)
        {
            return (a as Control).Margin;
        }

        internal static int RunSingleton(object a)
        {
            return (a as Control).Width;
        }

        internal static void NewSingleton(object a, int b)
        {
            (a as ColumnHeader).Width = b;
        }

        internal static bool ComputeSingleton(object a)
        {
            // Advances the enumerator and reports whether another element exists.
            return (a as System.Collections.IEnumerator).MoveNext();
        }

        internal static void WriteSingleton(object a, DialogResult b)
        {
            (a as Form).DialogResult = b;
        }

        internal static object SetSingleton(object a)
        {
            return (a as ListViewItem).Tag;
        }

        internal static void OrderSingleton(object a)
        {
            (a as IDisposable).Dispose();
        }

        /// <summary>
        /// Gives the focused row, or null when there is none; CloneSystem uses null to ignore keys.
        /// </summary>
        internal static object RateSingleton(object a)
        {
            return (a as ListView).FocusedItem;
        }

        internal static Keys ViewSingleton(object a)
        {
            return (a as KeyEventArgs).KeyCode;
        }

        internal static void CheckSingleton(object a, object b)
        {
            (a as Control.ControlCollection).Add(b as Control);
        }

        internal static object AddSingleton(object a)
        {
            return (a as ListView).Columns;
        }

        internal static void UpdateSingleton(object a, View b)
        {
            (a as ListView).View = b;
        }

        internal static object CountSingleton(object a)
        {
            return (a as Control).Controls;
        }

        internal static void EnableSingleton(object a, int b)
        {
            (a as Control).TabIndex = b;
        }

        internal static void RevertSingleton(object a, object b)
        {
            (a as Control).Name = b as string;
        }

        internal static void PrepareAdvisor(object a, System.Drawing.Size b)
        {
            (a as Control).Size = b;
        }

        internal static void ExcludeAdvisor(object a, System.Drawing.Size b)
        {
            (a as Form).ClientSize = b;
        }

        internal static void FindAdvisor(object a, System.Drawing.Size b)
        {
            (a as Control).MinimumSize = b;
        }

        internal static void SortAdvisor(object a, bool b)
        {
            (a as Control).ResumeLayout(b);
        }
    }
}
