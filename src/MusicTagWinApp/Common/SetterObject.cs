using MusicTagWinApp.Instances;
using MusicTagWinApp.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MusicTagWinApp.Common
{
    /// <summary>
    /// The column chooser of the file list: which columns show, and in which order.
    /// </summary>
    class SetterObject : Form
    {
        /// <summary>
        /// One column of the file list. The list of them is kept in the settings as JSON.
        /// </summary>
        public class ColumnHeaderInfo
        {
            public string Name;
            public int width;
            public int displayIndex;
            public bool isShow;
            public HorizontalAlignment textAlign;
            public int tempWidth;
            public int beforeHideDisplayIndex;
        }

        private static List<ColumnHeaderInfo> columnHeaderInfos;

        private readonly ListView listView;

        /// <summary>
        /// The columns of the file list, in the order their sub-items are filled: the saved ones, or
        /// the default ones when none were saved or the saved ones name other columns. Every call
        /// gives the same list.
        /// </summary>
        public static List<ColumnHeaderInfo> DisableMapper()
        {
            if (columnHeaderInfos == null)
            {
                List<ColumnHeaderInfo> defaults = new List<ColumnHeaderInfo>();
                foreach (var (name, width, show) in new[] { ("filename", 250, true), ("title", 150, true), ("artist", 120, true), ("album", 150, true), ("year", 50, true), ("trackstr", 50, true), ("discstr", 50, true), ("genre", 80, true), ("albumartist", 120, true), ("composer", 100, false), ("lyricist", 100, false), ("comment", 120, true), ("lyrics", 120, false), ("durationinms", 70, true), ("tagtypes", 100, true), ("filedir", 250, true), ("updatetime", 130, false) })
                {
                    defaults.Add(new ColumnHeaderInfo
                    {
                        Name = name,
                        width = DatabaseMapper.RateContainer(width),
                        displayIndex = defaults.Count,
                        beforeHideDisplayIndex = defaults.Count,
                        isShow = show,
                        textAlign = name == "durationinms" ? HorizontalAlignment.Right : HorizontalAlignment.Left
                    });
                }
                List<ColumnHeaderInfo> saved = null;
                try
                {
                    saved = JsonConvert.DeserializeObject<List<ColumnHeaderInfo>>(Settings.Default.ColumnHeaderInfos);
                }
                catch (JsonException)
                {
                }
                columnHeaderInfos = saved != null && saved.Select(c => c.Name).OrderBy(n => n).SequenceEqual(defaults.Select(c => c.Name).OrderBy(n => n)) ? saved : defaults;
            }
            return columnHeaderInfos;
        }

        /// <summary>
        /// Puts the columns into the settings; the caller saves them.
        /// </summary>
        public static void ConnectMapper()
        {
            Settings.Default.ColumnHeaderInfos = JsonConvert.SerializeObject(DisableMapper());
        }

        public SetterObject()
        {
            listView = new ListView { CheckBoxes = true, Dock = DockStyle.Fill, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None, HideSelection = false, MultiSelect = false, View = View.Details };
            listView.Columns.Add("", DatabaseMapper.RateContainer(260f));
            // A hidden column is listed where it stood before it was hidden.
            foreach (ColumnHeaderInfo info in DisableMapper().OrderBy(c => c.isShow ? c.displayIndex : c.beforeHideDisplayIndex).ThenBy(c => c.isShow))
            {
                listView.Items.Add(new ListViewItem(Resources.ExcludeProducer.GetString(info.Name)) { Tag = info, Checked = info.isShow });
            }
            Button up = new Button { Text = "\u25B2", AutoSize = true };
            Button down = new Button { Text = "\u25BC", AutoSize = true };
            Button ok = new Button { Text = Resources.OK, AutoSize = true };
            Button cancel = new Button { Text = Resources.Cancel, AutoSize = true, DialogResult = DialogResult.Cancel };
            up.Click += (sender, e) => MoveItem(-1);
            down.Click += (sender, e) => MoveItem(1);
            ok.Click += OkClick;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok, down, up });
            Controls.Add(listView);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(DatabaseMapper.RateContainer(340f), DatabaseMapper.RateContainer(420f, true));
            Font = new System.Drawing.Font("Tahoma", 9F);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Columns";
        }

        /// <summary>
        /// The rows of the dialog in its order; each Tag is its ColumnHeaderInfo.
        /// </summary>
        public ListView.ListViewItemCollection PrepareMapper()
        {
            return listView.Items;
        }

        private void MoveItem(int step)
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = listView.SelectedItems[0];
            int index = item.Index + step;
            if (index < 0 || index >= listView.Items.Count)
            {
                return;
            }
            listView.Items.Remove(item);
            listView.Items.Insert(index, item);
            item.Selected = true;
        }

        private void OkClick(object sender, EventArgs e)
        {
            // A column that is shown gets the width it had when last shown.
            foreach (ListViewItem item in listView.Items)
            {
                ColumnHeaderInfo info = (ColumnHeaderInfo)item.Tag;
                info.tempWidth = info.width;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
