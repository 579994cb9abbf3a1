using MusicTag.States;
using MusicTagWinApp.Listeners;
using System;
using System.Linq;
using System.Windows.Forms;

namespace MusicTag.Composer
{
    /// <summary>
    /// Tags History: the earlier tags of one file, the latest first; OK gives the chosen one.
    /// </summary>
    internal class TestAccountComp : Form
    {
        private ListView m_ListAccount;
        private FlowLayoutPanel m_ButtonsAccount;
        private Button m_OkAccount;
        private Button m_CancelAccount;

        public TestAccountComp()
        {
            m_ListAccount = new ListView();
            m_ButtonsAccount = new FlowLayoutPanel();
            m_OkAccount = new Button();
            m_CancelAccount = new Button();
            SuspendLayout();
            // 
            // listView1
            // 
            m_ListAccount.Dock = DockStyle.Fill;
            m_ListAccount.FullRowSelect = true;
            m_ListAccount.GridLines = true;
            // Keeps the chosen row highlighted while focus is on the buttons.
            m_ListAccount.HideSelection = false;
            // A single selection is what PatchTag reads as SelectedItems[0].
            m_ListAccount.MultiSelect = false;
            m_ListAccount.Name = "listView1";
            m_ListAccount.View = View.Details;
            m_ListAccount.Columns.Add("Time", 150);
            // One column per history key after Time. The order must match the sub-items RunTag
            // adds.
            foreach (string key in WrapperTagListener.HistoryKeys)
            {
                // ResourceManager.GetString returns null for a key it lacks, which leaves that
                // header empty.
                m_ListAccount.Columns.Add(MusicTagWinApp.Properties.Resources.ExcludeProducer.GetString(key), 90);
            }
            // OK stays disabled until a row is selected.
            m_ListAccount.SelectedIndexChanged += (s, e) => m_OkAccount.Enabled = m_ListAccount.SelectedItems.Count > 0;
            // Double-clicking a row or pressing Enter on it acts as OK.
            m_ListAccount.ItemActivate += (s, e) => m_OkAccount.PerformClick();
            // 
            // flowLayoutPanel1
            // 
            m_ButtonsAccount.Controls.Add(m_CancelAccount);
            // Cancel is added first. With right-to-left flow it sits at the right edge, with OK to
            // its left.
            m_ButtonsAccount.Controls.Add(m_OkAccount);
            m_ButtonsAccount.Dock = DockStyle.Bottom;
            m_ButtonsAccount.FlowDirection = FlowDirection.RightToLeft;
            m_ButtonsAccount.Height = 47;
            m_ButtonsAccount.Name = "flowLayoutPanel1";
            m_ButtonsAccount.Padding = new Padding(6);
            // 
            // btnOK
            // 
            m_OkAccount.DialogResult = DialogResult.OK;
            m_OkAccount.Enabled = false;
            m_OkAccount.Name = "btnOK";
            m_OkAccount.Size = new System.Drawing.Size(100, 35);
            m_OkAccount.Text = "OK";
            // 
            // btnCancel
            // 
            m_CancelAccount.DialogResult = DialogResult.Cancel;
            m_CancelAccount.Name = "btnCancel";
            m_CancelAccount.Size = new System.Drawing.Size(100, 35);
            m_CancelAccount.Text = "Cancel";
            // 
            // FormTagsHistory
            // 
            AcceptButton = m_OkAccount;
            CancelButton = m_CancelAccount;
            ClientSize = new System.Drawing.Size(800, 400);
            // The Fill list is added before the bottom panel. The panel therefore docks first, and
            // the list fills only the space above it.
            Controls.Add(m_ListAccount);
            Controls.Add(m_ButtonsAccount);
            Font = new System.Drawing.Font("Tahoma", 9F);
            Name = "FormTagsHistory";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Tags History";
            ResumeLayout(false);
        }

        /// <summary>
        /// Lists the history entries of the file.
        /// </summary>
        public void RunTag(string path)
        {
            // Each call appends the file name to the title and adds its rows again.
            Text += " - " + System.IO.Path.GetFileName(path);
            foreach (ConfigDescriptorState entry in WrapperTagListener.ListTag(path))
            {
                // Missing values show as empty cells. The row's Tag holds the entry for PatchTag.
                var item = new ListViewItem(entry.GetText("time"));
                item.SubItems.AddRange(WrapperTagListener.HistoryKeys.Select(k => entry.GetText(k) ?? "").ToArray());
                item.Tag = entry;
                m_ListAccount.Items.Add(item);
            }
        }

        /// <summary>
        /// The chosen entry.
        /// </summary>
        public ConfigDescriptorState PatchTag()
        {
            // Call only after OK. With no row selected, SelectedItems[0] throws.
            return m_ListAccount.SelectedItems[0].Tag as ConfigDescriptorState;
        }
    }
}
