/*
 * A dialog lists the directory entries of a ListViewFileSetting as checkable rows, where checked
 * means enabled; entries for which IsAnyFile() is true are not shown. Rows deleted with the Delete
 * key, the numpad decimal key or the context menu are queued in a pending list and not yet removed
 * from the setting. OK writes the check states back, removes the queued entries with RemoveForDir
 * and raises a changed flag that MoveContainer reports. Cancel only closes the dialog, so the
 * setting is left as it was. Call RemoveContainer before the form loads, because OnLoad reads the
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MusicTagWinApp;
using MusicTagWinApp.Watchers;

namespace MusicTag.Annotations
{
    internal partial class MerchantParserAnnotation : Form
    {
        private ListViewFileSetting m_ContainerProduct;

        private readonly List<ListViewFileSettingFileInfo> adapterProduct;

        /// <summary>
        /// Set to true by PushContainer when a check state changed or an enabled entry was removed;
        /// it is never reset to false here.
        /// </summary>
        private bool _ResolverProduct;

        public void RemoveContainer(ListViewFileSetting config)
        {
            m_ContainerProduct = config;
        }

        public ListViewFileSetting InsertContainer()
        {
            return m_ContainerProduct;
        }

        private List<ListViewFileSettingFileInfo> CountContainer()
        {
            return adapterProduct;
        }

        public bool MoveContainer()
        {
            return _ResolverProduct;
        }

        private void CollectContainer(bool updateconfig)
        {
            _ResolverProduct = updateconfig;
        }

        protected override void OnLoad(EventArgs param)
        {
            base.OnLoad(param);

            // The setting object is locked while its List is enumerated.
            lock (InsertContainer())
            {
                foreach (var item in InsertContainer().List)
                {
                    if (item.IsAnyFile() == true)
                    {
                        continue;
                    }

                    var lvi = _MerchantProduct.Items.Add(item.DirPath);
                    lvi.Tag = item;
                    // A row is checked exactly when its entry is not disabled; PushContainer
                    // reverses this mapping.
                    lvi.Checked = item.Disabled == false;
                }
            }
        }

        private void PublishContainer(object res, EventArgs ivk)
        {
            InterruptContainer();
        }

        private void InterruptContainer()
        {
            // Keeps the list above the button row and centres the buttons. At the designer size of
            // 484×620, the list height is 620 − 35 − 12 − 12 = 561, and the side margin is (484 −
            // 220) / 2 = 132.
            _MerchantProduct.Width = dispatcherProduct.Width;

            _MerchantProduct.Height = dispatcherProduct.Height - paramsProduct.Height -
                                      paramsProduct.Margin.Top -
                                      paramsProduct.Margin.Bottom;

            var paramsProductX = (dispatcherProduct.Width - paramsProduct.Width) / 2;
            paramsProduct.Margin = new Padding(paramsProductX, paramsProduct.Margin.Top, paramsProductX,
                paramsProduct.Margin.Bottom);

            // The header is hidden, so the single column is made as wide as the client area.
            _MerchantProduct.Columns[0].Width = _MerchantProduct.ClientSize.Width;
        }

        private void PushContainer(object item, EventArgs selection)
        {
            foreach (ListViewItem tmp in _MerchantProduct.Items)
            {
                var lvf = tmp.Tag as ListViewFileSettingFileInfo;
                // The entry is unchanged when Disabled is the opposite of Checked, for example
                // Disabled=false with Checked=true. Only rows whose check state was toggled are
                // written back.
                if (lvf.Disabled != tmp.Checked)
                {
                    continue;
                }

                lvf.Disabled = tmp.Checked == false;

                CollectContainer(true);
            }

            // Entries deleted from the list are removed from the setting here. Removing an entry
            // that was enabled counts as a change.
            foreach (var lvf in CountContainer())
            {
                InsertContainer().RemoveForDir(lvf);

                if (lvf.Disabled)
                {
                    continue;
                }

                CollectContainer(true);
            }

            lock (InsertContainer())
            {
                // If any enabled directory entry remains, ClearForAnyFile(true) is called on the
                // setting.
                if (InsertContainer().List.Exists(lvf => !lvf.IsAnyFile() && !lvf.Disabled))
                {
                    InsertContainer().ClearForAnyFile(true);
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void FlushContainer(object info, EventArgs reg)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Deleted rows are queued rather than removed from the setting, so the deletion only takes
        /// effect when OK is pressed.
        /// </summary>
        private void ReflectContainer()
        {
            foreach (ListViewItem item in _MerchantProduct.SelectedItems)
            {
                CountContainer().Add(item.Tag as ListViewFileSettingFileInfo);
                _MerchantProduct.Items.Remove(item);
            }
        }

        private void PostContainer(object info, KeyEventArgs ivk)
        {
            if (_MerchantProduct.SelectedItems.Count <= 0)
            {
                return;
            }

            if (_MerchantProduct.FocusedItem == null)
            {
                return;
            }

            // Keys.Decimal is the numpad decimal key, which also acts as Delete.
            if (ivk.KeyCode == Keys.Delete || ivk.KeyCode == Keys.Decimal)
            {
                ReflectContainer();
            }
        }

        private void UpdateContainer(object v, MouseEventArgs pred)
        {
            if (_MerchantProduct.SelectedItems.Count <= 0)
            {
                return;
            }

            if (pred.Button != MouseButtons.Right)
            {
                return;
            }

            if (_MerchantProduct.FocusedItem == null)
            {
                return;
            }

            // The Delete menu is shown only on a right click when at least one row is selected and
            // a row has focus.
            databaseProduct.Show(_MerchantProduct, pred.Location);
        }

        private void CancelContainer(object key, EventArgs ord)
        {
            ReflectContainer();
        }
    }
}
