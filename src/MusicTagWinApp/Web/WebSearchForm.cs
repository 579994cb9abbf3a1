using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Consumers;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// The frame of the web search dialogs: a result list, OK / Cancel, a status line and, for a
    /// "Default" search, the editor of the source order. Closing the dialog cancels its search.
    /// </summary>
    internal abstract class WebSearchForm : Form
    {
        protected readonly CancellationTokenSource cancel = new CancellationTokenSource();
        protected readonly ListView list = new ListView { Dock = DockStyle.Fill, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly Label status = new Label { AutoSize = true, Margin = new Padding(20, 10, 0, 0) };
        private readonly FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(10) };

        protected WebSearchForm(string text)
        {
            Text = text;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Font = new Font("Tahoma", 9f);
            ClientSize = new Size(DatabaseMapper.RateContainer(720f, false), DatabaseMapper.RateContainer(520f, false));
            Button ok = new Button { Text = Resources.OK, AutoSize = true };
            Button cancelButton = new Button { Text = Resources.Cancel, AutoSize = true };
            ok.Click += (s, e) => Choose();
            list.DoubleClick += (s, e) => Choose();
            cancelButton.Click += (s, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };
            bottom.Controls.AddRange(new Control[] { ok, cancelButton, status });
            Controls.Add(list);
            Controls.Add(bottom);
        }

        /// <summary>
        /// Shows the source order editor beside the list.
        /// </summary>
        protected void AddSourceEditor(List<SourceItem> sources, Action save)
        {
            Controls.Add(new SourceListEditor(sources, save) { Dock = DockStyle.Right });
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            cancel.Cancel();
        }

        /// <summary>
        /// Runs work off the UI thread, then show with its result, unless the dialog closed.
        /// </summary>
        protected async void Run<T>(string busy, Func<T> work, Action<T> show)
        {
            status.Text = busy;
            T result = await Task.Run(work);
            if (IsDisposed || cancel.IsCancellationRequested)
                return;
            status.Text = "";
            show(result);
        }

        protected void ShowNothingFound()
        {
            status.Text = "Nothing found";
        }

        /// <summary>
        /// OK or a double click on a row: Accept decides, from the selected row, whether the
        /// dialog closes with OK.
        /// </summary>
        private void Choose()
        {
            if (list.SelectedItems.Count == 0)
            {
                DatabaseMapper.ReflectContainer(Resources.ValidateDic());
                return;
            }
            Run("Downloading...", () => Accept(list.SelectedItems[0].Tag), accepted =>
            {
                if (!accepted)
                    return;
                DialogResult = DialogResult.OK;
                Close();
            });
        }

        /// <summary>
        /// Runs off the UI thread with the Tag of the chosen row.
        /// </summary>
        protected abstract bool Accept(object chosen);

        /// <summary>
        /// The rows as large thumbnails of the given pictures.
        /// </summary>
        protected void ShowPictures(List<(Image picture, string text, object tag)> pictures)
        {
            ImageList images = new ImageList { ImageSize = new Size(DatabaseMapper.RateContainer(128f, false), DatabaseMapper.RateContainer(128f, false)), ColorDepth = ColorDepth.Depth24Bit };
            list.View = View.LargeIcon;
            list.LargeImageList = images;
            foreach (var (picture, text, tag) in pictures)
            {
                images.Images.Add(picture);
                list.Items.Add(new ListViewItem(text, images.Images.Count - 1) { Tag = tag });
            }
            if (pictures.Count == 0)
                ShowNothingFound();
        }
    }

    /// <summary>
    /// Edits a source list: the check sets whether "Default" searches use a source, the buttons
    /// move the selected one. Every change renumbers the orders and is stored through save.
    /// </summary>
    internal class SourceListEditor : FlowLayoutPanel
    {
        private readonly CheckedListBox box = new CheckedListBox { CheckOnClick = true, IntegralHeight = false, Width = 120, Height = 160 };
        private readonly List<SourceItem> items;
        private readonly Action save;
        private bool filling;

        public SourceListEditor(List<SourceItem> sources, Action save)
        {
            FlowDirection = FlowDirection.TopDown;
            AutoSize = true;
            WrapContents = false;
            this.save = save;
            items = SourceItem.GetSortedSourceItemList(sources);
            Button up = new Button { Text = "▲", Width = 120 };
            Button down = new Button { Text = "▼", Width = 120 };
            up.Click += (s, e) => Shift(-1);
            down.Click += (s, e) => Shift(1);
            box.ItemCheck += (s, e) =>
            {
                if (filling)
                    return;
                items[e.Index].Enabled = e.NewValue == CheckState.Checked;
                Store();
            };
            Controls.AddRange(new Control[] { box, up, down });
            Fill();
        }

        private void Fill()
        {
            filling = true;
            box.Items.Clear();
            foreach (SourceItem item in items)
                box.Items.Add(ErrorContainerConsumer.PrepareComparator(item.Src), item.Enabled);
            // Under Mono the refilled last row keeps its old check mark until repainted.
            box.Invalidate();
            filling = false;
        }

        private void Shift(int step)
        {
            int from = box.SelectedIndex, to = from + step;
            if (from < 0 || to < 0 || to >= items.Count)
                return;
            SourceItem item = items[from];
            items.RemoveAt(from);
            items.Insert(to, item);
            Fill();
            box.SelectedIndex = to;
            Store();
        }

        private void Store()
        {
            for (int i = 0; i < items.Count; i++)
                items[i].Order = i;
            save();
            Settings.Default.Save();
        }
    }
}
