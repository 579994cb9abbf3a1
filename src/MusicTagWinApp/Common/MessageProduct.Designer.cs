using System.Runtime.CompilerServices;
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using MusicTag.Consumers;
using MusicTag.Annotations;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Watchers;
namespace MusicTagWinApp.Common
{
    internal class MessageProduct : Form
    {
        private StubResolver stubResolver;
        private string[] headers;
        private string[] lines;
        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private Tests listView1;
        private FlowLayoutPanel flowLayoutPanel2;
        private Button btnOK;
        private Button btnCancel;
        private ColumnHeader clmEncoding;
        private ColumnHeader clmText;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableResolver(StubResolver resolver)
        {
            stubResolver = resolver;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private StubResolver GetStubResolver()
        {
            return stubResolver;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SortResolver(string[] values)
        {
            headers = values;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] GetHeaders()
        {
            return headers;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableResolver(string[] values)
        {
            lines = values;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] GetLines()
        {
            return lines;
        }
        /// <summary>
        /// The index of the item that was selected
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int PopResolver()
        {
            return ((ListViewItem)InterruptClient(listView1.SelectedItems, 0)).Index;
        }

        /// <summary>
        /// Populate the list view with an item per encoding
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            foreach (var encoding in PrinterResolver.RateParams())
            {
                var item = new ListViewItem(encoding);
                var builder = new StringBuilder();

                int index = 0;
                while (index < GetHeaders().Length)
                {
                    var value = (string)SelectClient(GetStubResolver(), GetHeaders()[index], encoding, GetLines()[index]);
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(";");
                        }

                        builder.Append(value);
                    }
                    index++;
                }

                var content = builder.ToString();
                content = content.Substring(0, content.Length > 1000 ? 1000 : content.Length);
                AssetClient(item.SubItems, content);
                ((ListView.ListViewItemCollection)PrintClient(listView1)).Add(item);
            }

            PushClient(this, new Action(DelayedArrange));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            ArrangeControls();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ArrangeControls()
        {
            int margin = 0;

            listView1.Width = flowLayoutPanel1.Width;
            listView1.Height = flowLayoutPanel1.Height - RestartClient(flowLayoutPanel2) - flowLayoutPanel2.Margin.Top - flowLayoutPanel2.Margin.Bottom;
            margin = (flowLayoutPanel1.Width - flowLayoutPanel2.Width) / 2;

            flowLayoutPanel2.Margin = new Padding(margin, flowLayoutPanel2.Margin.Top, margin, flowLayoutPanel2.Margin.Bottom);

            listView1.Columns[1].Width = CheckClient(listView1).Width - listView1.Columns[0].Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                RuleResolver.MapAlgo(Resources.WriteGlobal());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            if (listView1.FocusedItem != null && listView1.SelectedItems.Count > 0)
            {
                btnOK.PerformClick();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            listView1 = new Tests();
            clmEncoding = new System.Windows.Forms.ColumnHeader();
            clmText = new System.Windows.Forms.ColumnHeader();
            flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            SuspendLayout();
            flowLayoutPanel1.Controls.Add(listView1);
            flowLayoutPanel1.Controls.Add(flowLayoutPanel2);
            flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel1.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel1.Location = new Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(484, 620);
            flowLayoutPanel1.TabIndex = 0;
            flowLayoutPanel1.WrapContents = false;
            flowLayoutPanel1.SizeChanged += flowLayoutPanel1_SizeChanged;
            // 
            // listView1
            // 
            listView1.Columns.AddRange(new ColumnHeader[] { clmEncoding, clmText });
            listView1.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView1.HideSelection = false;
            listView1.Location = new Point(0, 0);
            listView1.Margin = new Padding(0);
            listView1.MultiSelect = false;
            listView1.Name = "listView1";
            listView1.Size = new Size(481, 555);
            listView1.TabIndex = 0;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            listView1.DoubleClick += listView1_DoubleClick;
            // 
            // clmEncoding
            // 
            clmEncoding.Text = "Encoding";
            clmEncoding.Width = 150;
            // 
            // clmText
            // 
            clmText.Text = "Content";
            clmText.Width = 381;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(btnOK);
            flowLayoutPanel2.Controls.Add(btnCancel);
            flowLayoutPanel2.Location = new Point(0, 567);
            flowLayoutPanel2.Margin = new Padding(0, 12, 0, 12);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(220, 35);
            flowLayoutPanel2.TabIndex = 5;
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(0, 0);
            btnOK.Margin = new Padding(0);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(100, 35);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new Point(120, 0);
            btnCancel.Margin = new Padding(20, 0, 0, 0);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 35);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // FormCharacterSet
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(484, 620);
            Controls.Add(flowLayoutPanel1);
            MinimumSize = new Size(300, 500);
            Name = "FormCharacterSet";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Character Set";
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DelayedArrange()
        {
            ArrangeControls();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptClient(object a, int b)
        {
            return ((ListView.SelectedListViewItemCollection)a)[b];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectClient(object a, object b, object c, object e)
        {
            return ((StubResolver)a).ReadParams((string)b, (string)c, (string)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetClient(object a, object b)
        {
            return ((ListViewItem.ListViewSubItemCollection)a).Add((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintClient(object a)
        {
            return ((ListView)a).Items;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushClient(object a, object b)
        {
            return ((Control)a).BeginInvoke((Delegate)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RestartClient(object a)
        {
            return ((Control)a).Height;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size CheckClient(object a)
        {
            return ((Control)a).ClientSize;
        }
    }
}
