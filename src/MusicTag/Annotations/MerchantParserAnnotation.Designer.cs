namespace MusicTag.Annotations
{
    partial class MerchantParserAnnotation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer parserProduct = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="loadinfo">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool loadinfo)
        {
            if (loadinfo)
            {
                if (parserProduct != null)
                {
                    parserProduct.Dispose();
                }
            }
            base.Dispose(loadinfo);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void CallContainer()
        {
            this.parserProduct = new System.ComponentModel.Container();
            this.dispatcherProduct = new System.Windows.Forms.FlowLayoutPanel();
            this._MerchantProduct = new MusicTagWinApp.Watchers.Tests();
            this.m_IdentifierProduct = new System.Windows.Forms.ColumnHeader();
            this.paramsProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.algoProduct = new System.Windows.Forms.Button();
            this.m_SystemProduct = new System.Windows.Forms.Button();
            this.databaseProduct = new System.Windows.Forms.ContextMenuStrip(this.parserProduct);
            this._InfoProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.dispatcherProduct.SuspendLayout();
            this.paramsProduct.SuspendLayout();
            this.databaseProduct.SuspendLayout();
            this.SuspendLayout();
            // 
            // dispatcherProduct
            // 
            this.dispatcherProduct.Controls.Add(this._MerchantProduct);
            this.dispatcherProduct.Controls.Add(this.paramsProduct);
            this.dispatcherProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dispatcherProduct.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.dispatcherProduct.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dispatcherProduct.Location = new System.Drawing.Point(0, 0);
            this.dispatcherProduct.Name = "flowLayoutPanel1";
            this.dispatcherProduct.Size = new System.Drawing.Size(484, 620);
            this.dispatcherProduct.TabIndex = 1;
            this.dispatcherProduct.WrapContents = false;
            this.dispatcherProduct.SizeChanged += new System.EventHandler(this.PublishContainer);
            // 
            // _MerchantProduct
            // 
            this._MerchantProduct.CheckBoxes = true;
            this._MerchantProduct.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_IdentifierProduct});
            this._MerchantProduct.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MerchantProduct.FullRowSelect = true;
            this._MerchantProduct.GridLines = true;
            this._MerchantProduct.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._MerchantProduct.HideSelection = false;
            this._MerchantProduct.Location = new System.Drawing.Point(0, 0);
            this._MerchantProduct.Margin = new System.Windows.Forms.Padding(0);
            this._MerchantProduct.Name = "listView1";
            this._MerchantProduct.Size = new System.Drawing.Size(481, 555);
            this._MerchantProduct.TabIndex = 0;
            this._MerchantProduct.UseCompatibleStateImageBehavior = false;
            this._MerchantProduct.View = System.Windows.Forms.View.Details;
            this._MerchantProduct.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PostContainer);
            this._MerchantProduct.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UpdateContainer);
            // 
            // paramsProduct
            // 
            this.paramsProduct.Controls.Add(this.algoProduct);
            this.paramsProduct.Controls.Add(this.m_SystemProduct);
            this.paramsProduct.Location = new System.Drawing.Point(0, 567);
            this.paramsProduct.Margin = new System.Windows.Forms.Padding(0, 12, 0, 12);
            this.paramsProduct.Name = "flowLayoutPanel2";
            this.paramsProduct.Size = new System.Drawing.Size(220, 35);
            this.paramsProduct.TabIndex = 5;
            // 
            // m_IdentifierProduct
            // 
            this.m_IdentifierProduct.Text = "";
            this.m_IdentifierProduct.Width = 150;
            // 
            // algoProduct
            // 
            this.algoProduct.Location = new System.Drawing.Point(0, 0);
            this.algoProduct.Margin = new System.Windows.Forms.Padding(0);
            this.algoProduct.Name = "btnOK";
            this.algoProduct.Size = new System.Drawing.Size(100, 35);
            this.algoProduct.TabIndex = 1;
            this.algoProduct.Text = "OK";
            this.algoProduct.UseVisualStyleBackColor = true;
            this.algoProduct.Click += new System.EventHandler(this.PushContainer);
            // 
            // m_SystemProduct
            // 
            this.m_SystemProduct.Location = new System.Drawing.Point(120, 0);
            this.m_SystemProduct.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.m_SystemProduct.Name = "btnCancel";
            this.m_SystemProduct.Size = new System.Drawing.Size(100, 35);
            this.m_SystemProduct.TabIndex = 2;
            this.m_SystemProduct.Text = "Cancel";
            this.m_SystemProduct.UseVisualStyleBackColor = true;
            this.m_SystemProduct.Click += new System.EventHandler(this.FlushContainer);
            // 
            // contextMenuStrip1
            // 
            this.databaseProduct.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._InfoProduct});
            this.databaseProduct.Name = "contextMenuStrip1";
            this.databaseProduct.Size = new System.Drawing.Size(114, 26);
            // 
            // deleteToolStripMenuItem
            // 
            this._InfoProduct.Name = "deleteToolStripMenuItem";
            this._InfoProduct.Size = new System.Drawing.Size(113, 22);
            this._InfoProduct.Text = "Delete";
            this._InfoProduct.Click += new System.EventHandler(this.CancelContainer);
            // 
            // FormManageDirs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(484, 620);
            this.Controls.Add(this.dispatcherProduct);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(300, 500);
            this.Name = "FormManageDirs";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormManageDirs";
            this.dispatcherProduct.ResumeLayout(false);
            this.paramsProduct.ResumeLayout(false);
            this.databaseProduct.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel dispatcherProduct;
        private MusicTagWinApp.Watchers.Tests _MerchantProduct;
        private System.Windows.Forms.ColumnHeader m_IdentifierProduct;
        private System.Windows.Forms.FlowLayoutPanel paramsProduct;
        private System.Windows.Forms.Button algoProduct;
        private System.Windows.Forms.Button m_SystemProduct;
        private System.Windows.Forms.ContextMenuStrip databaseProduct;
        private System.Windows.Forms.ToolStripMenuItem _InfoProduct;
    }
}
