/*
 * Presents a modal picker that lists every encoding returned by ProductService.ManageIdentifier()
 * next to a preview text built for that encoding, and reports which row the user chose. Before
 * showing the form, the caller supplies a StructCustomer and two parallel string arrays through
 * RateCustomer, VisitCustomer and PatchCustomer. OnShown then passes each array pair, together
 * with each encoding, to RestartIdentifier to fill the Content column. OK, Cancel and double-click
 * set DialogResult, and after OK the caller reads the chosen row with RunCustomer. DeleteCustomer
 * recomputes the layout on each resize of the outer panel and once more after the first show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using MusicTag.Exporters;
using MusicTag.Factories;
using MusicTagWinApp.Managers;
using MusicTagWinApp.Queues;

namespace MusicTag.Serialization
{
    internal class ReaderConfiguration : Form
    {
        /// <summary>
        /// Object whose RestartIdentifier produces each preview fragment; it must be set through
        /// RateCustomer before the form is shown, because OnShown dereferences it.
        /// </summary>
        private StructCustomer _InstanceConfiguration;
        /// <summary>
        /// First argument array for RestartIdentifier; its length sets how many fragments each row
        /// combines.
        /// </summary>
        private string[] interpreterConfiguration;
        /// <summary>
        /// Second argument array, read at the same index as interpreterConfiguration, so it must
        /// hold at least as many entries.
        /// </summary>
        private string[] _ClassConfiguration;
        private IContainer m_ParameterConfiguration;
        private FlowLayoutPanel _ItemConfiguration;
        /// <summary>
        /// List with one row per encoding: column 0 holds the encoding, column 1 the joined
        /// preview.
        /// </summary>
        private FilterParserExporter _EventConfiguration;
        /// <summary>
        /// Button strip below the list; its width and margins drive the centring in DeleteCustomer.
        /// </summary>
        private FlowLayoutPanel m_RegConfiguration;
        private Button m_WriterConfiguration;
        private Button creatorConfiguration;
        private ColumnHeader dicConfiguration;
        private ColumnHeader _ParamConfiguration;

        public void RateCustomer(StructCustomer last)
        {
            _InstanceConfiguration = last;
        }

        private StructCustomer InvokeCustomer()
        {
            return _InstanceConfiguration;
        }

        public void VisitCustomer(string[] ident)
        {
            interpreterConfiguration = ident;
        }

        private string[] RemoveCustomer()
        {
            return interpreterConfiguration;
        }

        public void PatchCustomer(string[] key)
        {
            _ClassConfiguration = key;
        }

        private string[] LogoutCustomer()
        {
            return _ClassConfiguration;
        }

        /// <summary>
        /// Index of the selected row, which matches the encoding's position in the ManageIdentifier
        /// sequence because rows are added in that order. SelectedItems[0] needs a selection, which
        /// UpdateCustomer ensures before closing with DialogResult.OK.
        /// </summary>
        public int RunCustomer()
        {
            return _EventConfiguration.SelectedItems[0].Index;
        }

        public ReaderConfiguration()
        {
            // Must run first, because it creates the controls that the following lines relabel
            // with resource strings, replacing the literal texts it sets.
            VerifyCustomer();
            Text = MusicTagWinApp.Properties.Resources.DestroyCandidate();
            dicConfiguration.Text = MusicTagWinApp.Properties.Resources.SetupCandidate();
            _ParamConfiguration.Text = MusicTagWinApp.Properties.Resources.content;
            m_WriterConfiguration.Text = MusicTagWinApp.Properties.Resources.OK;
            creatorConfiguration.Text = MusicTagWinApp.Properties.Resources.Cancel;
            // The 1-pixel width keeps the icon indent negligible, while the 32-pixel height sets
            // each row's minimum height.
            _EventConfiguration.SmallImageList = new ImageList { ImageSize = new System.Drawing.Size(1, 32) }; //row height adjusting
        }

        protected override void OnShown(EventArgs setup)
        {
            base.OnShown(setup);
            // Each encoding yields exactly one row, appended in enumeration order, which
            // RunCustomer's index relies on.
            foreach (var encoding in ProductService.ManageIdentifier())
            {
                var item = new ListViewItem(encoding);
                var sb = new StringBuilder();
                // Pair i of the two arrays yields one fragment; null or empty fragments are
                // skipped and the rest are joined with ";", so fragments "a", "", "b" give "a;b".
                for (int i = 0; i < RemoveCustomer().Length; i++)
                {
                    var part = InvokeCustomer().RestartIdentifier(RemoveCustomer()[i], encoding, LogoutCustomer()[i]);
                    if (!string.IsNullOrEmpty(part))
                    {
                        if (sb.Length > 0)
                            sb.Append(";");
                        sb.Append(part);
                    }
                }

                string text = sb.ToString();
                // Caps the preview at 1000 characters: a 1500-character string keeps its first
                // 1000, and shorter strings, including empty ones, stay whole.
                text = text.Substring(0, text.Length > 1000 ? 1000 : text.Length);
                item.SubItems.Add(text);
                _EventConfiguration.Items.Add(item);
            }

            // Queued through the message loop so the layout pass runs after OnShown returns, once
            // the form has its displayed size.
            BeginInvoke(new Action(SortCustomer));
        }

        private void SetupCustomer(object key, EventArgs cont)
        {
            DeleteCustomer();
        }

        /// <summary>
        /// Fits the list and buttons into the outer panel. With the designer sizes, the list height
        /// is 620 - 35 - 12 - 12 = 561, and the strip gets side margins of (484 - 220) / 2 = 132 to
        /// centre it. The Content column takes whatever client width remains after the 150-pixel
        /// Encoding column.
        /// </summary>
        private void DeleteCustomer()
        {
            _EventConfiguration.Width = _ItemConfiguration.Width;
            _EventConfiguration.Height = _ItemConfiguration.Height - m_RegConfiguration.Height - m_RegConfiguration.Margin.Top - m_RegConfiguration.Margin.Bottom;
            var left = (_ItemConfiguration.Width - m_RegConfiguration.Width) / 2;
            m_RegConfiguration.Margin = new Padding(left, m_RegConfiguration.Margin.Top, left, m_RegConfiguration.Margin.Bottom);
            _EventConfiguration.Columns[1].Width = _EventConfiguration.ClientSize.Width - _EventConfiguration.Columns[0].Width;
        }

        /// <summary>
        /// OK handler: closes with DialogResult.OK only when a row is selected; otherwise it passes
        /// the LogoutAdvisor message to ErrorService and leaves the dialog open.
        /// </summary>
        private void UpdateCustomer(object reference, EventArgs counter)
        {
            if (_EventConfiguration.SelectedItems.Count > 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                ErrorService.CalculatePredicate(MusicTagWinApp.Properties.Resources.LogoutAdvisor());
            }
        }

        private void PrintCustomer(object param, EventArgs attr)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Double-click reuses the OK path, but only when a row is both focused and selected, so a
        /// double-click with nothing selected does nothing.
        /// </summary>
        private void TestCustomer(object value, EventArgs map)
        {
            if (_EventConfiguration.FocusedItem != null && _EventConfiguration.SelectedItems.Count > 0)
            {
                m_WriterConfiguration.PerformClick();
            }
        }

        /// <summary>
        /// Releases the components container only on an explicit Dispose call, not from
        /// finalization, then lets the base form free its controls.
        /// </summary>
        protected override void Dispose(bool skiptask)
        {
            if (skiptask && (m_ParameterConfiguration != null))
            {
                m_ParameterConfiguration.Dispose();
            }
            base.Dispose(skiptask);
        }

        /// <summary>
        /// Builds the control tree: an outer top-down panel holding the list with the button strip
        /// beneath it. Layout stays suspended on all three containers while properties are set and
        /// resumes at the end, so no layout pass runs on half-configured controls.
        /// </summary>
        private void VerifyCustomer()
        {
            _ItemConfiguration = new System.Windows.Forms.FlowLayoutPanel();
            _EventConfiguration = new MusicTag.Exporters.FilterParserExporter();
            this.dicConfiguration = new System.Windows.Forms.ColumnHeader();
            this._ParamConfiguration = new System.Windows.Forms.ColumnHeader();
            m_RegConfiguration = new System.Windows.Forms.FlowLayoutPanel();
            m_WriterConfiguration = new System.Windows.Forms.Button();
            creatorConfiguration = new System.Windows.Forms.Button();
            _ItemConfiguration.SuspendLayout();
            m_RegConfiguration.SuspendLayout();
            this.SuspendLayout();
            //
            // flowLayoutPanel1
            //
            _ItemConfiguration.Controls.Add(_EventConfiguration);
            _ItemConfiguration.Controls.Add(m_RegConfiguration);
            _ItemConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            _ItemConfiguration.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            _ItemConfiguration.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _ItemConfiguration.Location = new System.Drawing.Point(0, 0);
            _ItemConfiguration.Name = "flowLayoutPanel1";
            _ItemConfiguration.Size = new System.Drawing.Size(484, 620);
            _ItemConfiguration.TabIndex = 0;
            // With wrapping off, the list and the button strip stay in one column even when the
            // panel is narrower than they are.
            _ItemConfiguration.WrapContents = false;
            // Every resize of the outer panel, including the one caused by docking it to the form,
            // reruns the layout through SetupCustomer.
            _ItemConfiguration.SizeChanged += new System.EventHandler(SetupCustomer);
            // 
            // listView1
            // 
            _EventConfiguration.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dicConfiguration,
            this._ParamConfiguration});
            _EventConfiguration.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _EventConfiguration.FullRowSelect = true;
            _EventConfiguration.GridLines = true;
            _EventConfiguration.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            // Keeps the chosen row highlighted while focus is on the buttons.
            _EventConfiguration.HideSelection = false;
            _EventConfiguration.Location = new System.Drawing.Point(0, 0);
            _EventConfiguration.Margin = new System.Windows.Forms.Padding(0);
            // With single selection, SelectedItems[0] in RunCustomer is the only selected row.
            _EventConfiguration.MultiSelect = false;
            _EventConfiguration.Name = "listView1";
            _EventConfiguration.Size = new System.Drawing.Size(481, 555);
            _EventConfiguration.TabIndex = 0;
            _EventConfiguration.UseCompatibleStateImageBehavior = false;
            _EventConfiguration.View = System.Windows.Forms.View.Details;
            _EventConfiguration.DoubleClick += new System.EventHandler(TestCustomer);
            // 
            // columnHeader1
            // 
            this.dicConfiguration.Text = "Encoding";
            this.dicConfiguration.Width = 150;
            // 
            // columnHeader2
            // 
            this._ParamConfiguration.Text = "Content";
            this._ParamConfiguration.Width = 381;
            // 
            // flowLayoutPanel2
            // 
            m_RegConfiguration.Controls.Add(m_WriterConfiguration);
            m_RegConfiguration.Controls.Add(creatorConfiguration);
            m_RegConfiguration.Location = new System.Drawing.Point(0, 567);
            m_RegConfiguration.Margin = new System.Windows.Forms.Padding(0, 12, 0, 12);
            m_RegConfiguration.Name = "flowLayoutPanel2";
            m_RegConfiguration.Size = new System.Drawing.Size(220, 35);
            m_RegConfiguration.TabIndex = 5;
            // 
            // btnOK
            // 
            m_WriterConfiguration.Location = new System.Drawing.Point(0, 0);
            m_WriterConfiguration.Margin = new System.Windows.Forms.Padding(0);
            m_WriterConfiguration.Name = "btnOK";
            m_WriterConfiguration.Size = new System.Drawing.Size(100, 35);
            m_WriterConfiguration.TabIndex = 1;
            m_WriterConfiguration.Text = "OK";
            m_WriterConfiguration.UseVisualStyleBackColor = true;
            m_WriterConfiguration.Click += new System.EventHandler(UpdateCustomer);
            // 
            // btnCancel
            // 
            creatorConfiguration.Location = new System.Drawing.Point(120, 0);
            creatorConfiguration.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            creatorConfiguration.Name = "btnCancel";
            creatorConfiguration.Size = new System.Drawing.Size(100, 35);
            creatorConfiguration.TabIndex = 2;
            creatorConfiguration.Text = "Cancel";
            creatorConfiguration.UseVisualStyleBackColor = true;
            creatorConfiguration.Click += new System.EventHandler(PrintCustomer);
            // 
            // FormCharacterSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 620);
            this.Controls.Add(_ItemConfiguration);
            // Lower bound on the form size; DeleteCustomer's arithmetic works from whatever panel
            // size results.
            this.MinimumSize = new System.Drawing.Size(300, 500);
            this.Name = "FormCharacterSet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Character Set";
            _ItemConfiguration.ResumeLayout(false);
            m_RegConfiguration.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Target of the deferred BeginInvoke in OnShown; it only runs the layout pass.
        /// </summary>
        private void SortCustomer()
        {
            DeleteCustomer();
        }
    }
}
