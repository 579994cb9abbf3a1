/*
 * Shows a modal picker that lists every name returned by ListStubSerializer.CancelRegistry in a
 * two-column list and reports which row the user chose. Callers must supply the state object and
 * the two string arrays through WriteMapper, CustomizeMapper and AwakeMapper before the form is
 * shown, because OnShown reads them to build each row's second column. OK closes with
 * DialogResult.OK only when a row is selected, and ListMapper then gives that row's index. Cancel
 * closes with DialogResult.Cancel. Resizing the outer panel, plus one queued call after showing,
 * keeps the list filling the form and the buttons centred.
 */
namespace MusicTag.Consumers
{
    using MusicTag.Serialization;
    using MusicTag.States;
    using MusicTagWinApp.Exporters;
    using MusicTagWinApp.Instances;
    using MusicTagWinApp.Properties;
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;

    internal class PredicateContainerConsumer : Form
    {
        /// <summary>
        /// Receives every Redecode call in OnShown, so it must be set before the form is shown
        /// whenever the first array is non-empty.
        /// </summary>
        private ConfigDescriptorState m_TestsObject;
        /// <summary>
        /// Drives the loop in OnShown: its length sets how many Redecode calls each row gets, and
        /// entry i is paired with publisherObject[i].
        /// </summary>
        private string[] _ClientObject;
        /// <summary>
        /// Read by the same index as _ClientObject, so it must be at least as long as that array or
        /// OnShown throws IndexOutOfRangeException.
        /// </summary>
        private string[] publisherObject;
        private System.ComponentModel.IContainer m_ManagerObject;
        private FlowLayoutPanel m_ConfigObject;
        /// <summary>
        /// The list holding one row per registry name. Its selection is what OK checks and what
        /// ListMapper reports.
        /// </summary>
        private ProccesorTokenExporter ruleObject;
        private FlowLayoutPanel itemObject;
        private Button annotationObject;
        private Button propertyObject;
        private ColumnHeader m_ParamsObject;
        private ColumnHeader valueObject;

        public PredicateContainerConsumer()
        {
            // Must run first: it creates the buttons whose Text is set on the next lines, which
            // would otherwise be null here.
            VisitMapper();
            // Replaces the designer captions with resource strings, so the texts set in
            // VisitMapper are only defaults.
            Text = Resources.DestroyProducer();
            annotationObject.Text = Resources.OK;
            propertyObject.Text = Resources.Cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteMapper(
            ConfigDescriptorState spec)
        {
            this.m_TestsObject = spec;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ConfigDescriptorState ResetMapper()
        {
            return this.m_TestsObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CustomizeMapper(
            string[] reference)
        {
            this._ClientObject = reference;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] InitMapper()
        {
            return this._ClientObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AwakeMapper(
            string[] config)
        {
            this.publisherObject = config;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] ViewMapper()
        {
            return this.publisherObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ListMapper()
        {
            // Assumes a selected row exists. MultiSelect is off, so index 0 is the only selection,
            // and RestartMapper returns OK only when one is present.
            return this.ruleObject.SelectedItems[0].Index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnShown(
            EventArgs i)
        {
            base.OnShown(i);
            // One list row per name, in the order the registry returns them.
            foreach (string name in ListStubSerializer.CancelRegistry())
            {
                var listItem = new ListViewItem(name);
                var builder = new StringBuilder();
                for (int index = 0; index < this.InitMapper().Length; index++)
                {
                    // Calls Redecode once for each index of the paired arrays with the current
                    // name, so with two entries a row gets up to two pieces.
                    var text = this.ResetMapper().Redecode(this.InitMapper()[index], name, this.ViewMapper()[index]);
                    // Empty or null results are dropped, so they neither add text nor cause a
                    // stray separator.
                    if (string.IsNullOrEmpty(text))
                    {
                        continue;
                    }
                    // A separator goes only between pieces: results "a", "" and "b" give "a;b".
                    if (builder.Length > 0)
                    {
                        builder.Append(";");
                    }
                    builder.Append(text);

                }
                var content = builder.ToString();
                // Caps the cell at 1000 characters. A 1500-character join keeps its first 1000,
                // and a 40-character one is kept whole.
                content = content.Substring(0, content.Length > 1000 ? 1000 : content.Length);
                listItem.SubItems.Add(content);
                this.ruleObject.Items.Add(listItem);
            }
            // Queued on the UI thread, so the first sizing pass runs after OnShown returns instead
            // of inside the show handler.
            this.BeginInvoke(new Action(MapMapper));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadMapper(
            object item,
            EventArgs result)
        {
            // Wired to the outer panel's SizeChanged, so every resize of the form re-fits the list
            // and buttons.
            UpdateMapper();            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateMapper()
        {
            this.ruleObject.Width = this.m_ConfigObject.Width;
            // With the designer sizes, 620 minus the 35-pixel button panel and its 12 + 12 margins
            // leaves the list 561 pixels tall.
            this.ruleObject.Height = this.m_ConfigObject.Height - this.itemObject.Height - this.itemObject.Margin.Top - this.itemObject.Margin.Bottom;
            // Equal left and right margins centre the button panel in the top-down flow. At 484
            // wide, (484 - 220) / 2 gives 132 on each side.
            var sideMargin = (this.m_ConfigObject.Width - this.itemObject.Width) / 2;
            this.itemObject.Margin = new Padding(sideMargin, this.itemObject.Margin.Top, sideMargin, this.itemObject.Margin.Bottom);
            // The second column takes all client width left after the first, so it grows and
            // shrinks with the form while the first stays fixed.
            this.ruleObject.Columns[1].Width = this.ruleObject.ClientSize.Width - this.ruleObject.Columns[0].Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestartMapper(
            object spec,
            EventArgs cont)
        {
            // With nothing selected the dialog stays open, and a resource message is passed to
            // DatabaseMapper.ReflectContainer instead.
            if (this.ruleObject.SelectedItems.Count <= 0)
            {
                DatabaseMapper.ReflectContainer(Resources.ValidateDic());
                return;
            }
            // Setting DialogResult before Close is what a ShowDialog caller receives as the
            // outcome.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReflectMapper(
            object sender,
            EventArgs counter)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ManageMapper(
            object key,
            EventArgs token)
        {
            // Double-clicking empty space or with no selection does nothing. Otherwise the click
            // goes through OK, so the same selection check and close path apply.
            if (this.ruleObject.FocusedItem == null || this.ruleObject.SelectedItems.Count <= 0)
            {
                return;
            }
            this.annotationObject.PerformClick();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(
            bool disposing)
        {
            if (disposing)
            {
                if (m_ManagerObject != null)
                {
                    m_ManagerObject.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VisitMapper()
        {
            this.m_ConfigObject = new System.Windows.Forms.FlowLayoutPanel();
            this.ruleObject = new MusicTagWinApp.Exporters.ProccesorTokenExporter();
            this.m_ParamsObject = new System.Windows.Forms.ColumnHeader();
            this.valueObject = new System.Windows.Forms.ColumnHeader();
            this.itemObject = new System.Windows.Forms.FlowLayoutPanel();
            this.annotationObject = new System.Windows.Forms.Button();
            this.propertyObject = new System.Windows.Forms.Button();
            // Layout is suspended on both panels and the form while controls are added, then
            // resumed without forcing a pass at the end.
            this.m_ConfigObject.SuspendLayout();
            this.itemObject.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.m_ConfigObject.Controls.Add(this.ruleObject);
            this.m_ConfigObject.Controls.Add(this.itemObject);
            this.m_ConfigObject.Dock = System.Windows.Forms.DockStyle.Fill;
            // Top-down with no wrapping keeps the list above the button panel in one column, which
            // the height arithmetic in UpdateMapper relies on.
            this.m_ConfigObject.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.m_ConfigObject.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ConfigObject.Location = new System.Drawing.Point(0, 0);
            this.m_ConfigObject.Name = "flowLayoutPanel1";
            this.m_ConfigObject.Size = new System.Drawing.Size(484, 620);
            this.m_ConfigObject.TabIndex = 0;
            this.m_ConfigObject.WrapContents = false;
            this.m_ConfigObject.SizeChanged += new System.EventHandler(this.ReadMapper);
            // 
            // listView1
            // 
            this.ruleObject.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ParamsObject,
            this.valueObject});
            this.ruleObject.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ruleObject.FullRowSelect = true;
            this.ruleObject.GridLines = true;
            this.ruleObject.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            // Keeps the chosen row highlighted while focus moves to the OK or Cancel button.
            this.ruleObject.HideSelection = false;
            this.ruleObject.Location = new System.Drawing.Point(0, 0);
            this.ruleObject.Margin = new System.Windows.Forms.Padding(0);
            // Single selection guarantees SelectedItems holds at most one row for ListMapper.
            this.ruleObject.MultiSelect = false;
            this.ruleObject.Name = "listView1";
            this.ruleObject.Size = new System.Drawing.Size(481, 555);
            this.ruleObject.TabIndex = 0;
            this.ruleObject.UseCompatibleStateImageBehavior = false;
            this.ruleObject.View = System.Windows.Forms.View.Details;
            this.ruleObject.DoubleClick += new System.EventHandler(this.ManageMapper);
            // 
            // columnHeader1
            // 
            this.m_ParamsObject.Text = "Encoding";
            this.m_ParamsObject.Width = 150;
            // 
            // columnHeader2
            // 
            this.valueObject.Text = "Content";
            // These starting widths are replaced by UpdateMapper, which fits the second column to
            // the list's client width.
            this.valueObject.Width = 381;
            // 
            // flowLayoutPanel2
            // 
            this.itemObject.Controls.Add(this.annotationObject);
            this.itemObject.Controls.Add(this.propertyObject);
            // The list's 555-pixel height plus the panel's 12-pixel top margin puts the buttons at
            // y = 567.
            this.itemObject.Location = new System.Drawing.Point(0, 567);
            this.itemObject.Margin = new System.Windows.Forms.Padding(0, 12, 0, 12);
            this.itemObject.Name = "flowLayoutPanel2";
            this.itemObject.Size = new System.Drawing.Size(220, 35);
            this.itemObject.TabIndex = 5;
            // 
            // btnOK
            // 
            this.annotationObject.Location = new System.Drawing.Point(0, 0);
            this.annotationObject.Margin = new System.Windows.Forms.Padding(0);
            this.annotationObject.Name = "btnOK";
            this.annotationObject.Size = new System.Drawing.Size(100, 35);
            this.annotationObject.TabIndex = 1;
            this.annotationObject.Text = "OK";
            this.annotationObject.UseVisualStyleBackColor = true;
            this.annotationObject.Click += new System.EventHandler(this.RestartMapper);
            // 
            // btnCancel
            // 
            this.propertyObject.Location = new System.Drawing.Point(120, 0);
            this.propertyObject.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.propertyObject.Name = "btnCancel";
            this.propertyObject.Size = new System.Drawing.Size(100, 35);
            this.propertyObject.TabIndex = 2;
            this.propertyObject.Text = "Cancel";
            this.propertyObject.UseVisualStyleBackColor = true;
            this.propertyObject.Click += new System.EventHandler(this.ReflectMapper);
            // 
            // FormCharacterSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            // Dpi scaling against the 96-dpi base rescales the form and controls on displays with
            // other settings.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(484, 620);
            this.Controls.Add(this.m_ConfigObject);
            this.MinimumSize = new System.Drawing.Size(300, 500);
            this.Name = "FormCharacterSet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Character Set";
            this.m_ConfigObject.ResumeLayout(false);
            this.itemObject.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MapMapper()
        {
            // The deferred counterpart of the resize handler, queued by OnShown.
            UpdateMapper();
        }
    }
}
