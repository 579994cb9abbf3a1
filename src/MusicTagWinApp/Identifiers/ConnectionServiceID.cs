/*
 * Shows a borderless modal wait dialog that has a spinner image, a message label and an optional
 * cancel button, and keeps the owning item's taskbar progress state in step with the dialog. The
 * caller builds it around a ProductFieldInstance, sets the message with ReflectRules, picks a
 * cancel callback with MapRules and a layout with CalculateRules, and then calls ConcatRules,
 * which blocks until MoveRules closes it. Showing the dialog passes Indeterminate to the item's
 * ChangeTag and closing it passes NoProgress; with a null item both calls are skipped.
 */
using MusicTagWinApp.Instances;
using MusicTagWinApp.Win32.Taskbar;
using System;
using System.Windows.Forms;

namespace MusicTagWinApp.Common
{
    internal class SchemaMapper : Form
    {
        private readonly ProductFieldInstance _RepositoryCustomer;
        private Action _AnnotationCustomer = null;
        private System.ComponentModel.IContainer tagCustomer;
        private Label m_DispatcherCustomer;
        private Label _WrapperCustomer;
        private Button _ConfigCustomer;

        /// <summary>
        /// CustomizeParser has to run first because it creates the button whose text is set two
        /// lines below; the resource text replaces the literal "Cancel" given in the layout code.
        /// </summary>
        public SchemaMapper(ProductFieldInstance item)
        {
            CustomizeParser();
            _RepositoryCustomer = item;
            _ConfigCustomer.Text = MusicTagWinApp.Properties.Resources.Cancel;
        }

        private ProductFieldInstance StopParser()
        {
            return _RepositoryCustomer;
        }

        protected override void OnShown(EventArgs instance)
        {
            base.OnShown(instance);
            // The null-conditional call lets the dialog work without an item and without any
            // taskbar update.
            StopParser()?.ChangeTag(TaskbarProgressBarStatus.Indeterminate);
        }

        protected override void OnClosed(EventArgs init)
        {
            base.OnClosed(init);
            // Runs on every close, including through MoveRules, so the indeterminate state set
            // in OnShown does not outlive the dialog.
            StopParser()?.ChangeTag(TaskbarProgressBarStatus.NoProgress);
        }

        /// <summary>
        /// ShowDialog blocks the caller until the form closes, so another thread or a callback
        /// running during the modal loop has to call MoveRules.
        /// </summary>
        public void ConcatRules()
        {
            if (!this.IsDisposed)
            {
                ShowDialog();
            }
        }

        public void MoveRules()
        {
            if (!this.IsDisposed)
            {
                // Closing a modal dialog hides it without disposing it, so ConcatRules can show
                // it again.
                this.Close();
            }
        }
        /// <summary>
        /// The default of true hides the cancel button and makes the form 60 high, which cuts off
        /// the button placed at y 60. Passing false shows it and uses 100, the same height as the
        /// designed client area.
        /// </summary>
        public void CalculateRules(bool overrideinstance = true)
        {
            _ConfigCustomer.Visible = !overrideinstance;
            this.Height = _ConfigCustomer.Visible ? 100 : 60;
        }

        public void ReflectRules(string item)
        {
            _WrapperCustomer.Text = item;
        }
        public string CalculateParser()
        {
            return _WrapperCustomer.Text;
        }

        /// <summary>
        /// Clicking the button only runs the callback from MapRules and does not close the form;
        /// with no callback set the click does nothing.
        /// </summary>
        private void CloneParser(object sender, EventArgs connection)
        {
            MoveParser()?.Invoke();
        }

        /// <summary>
        /// Only one callback is kept, and each call replaces the previous one.
        /// </summary>
        public void MapRules(Action def)
        {
            _AnnotationCustomer = def;
        }

        public Action MoveParser()
        {
            return _AnnotationCustomer;
        }

        protected override void Dispose(bool evaluateinit)
        {
            if (evaluateinit && tagCustomer != null) { tagCustomer.Dispose(); }
            base.Dispose(evaluateinit);
        }


        /// <summary>
        /// Builds the controls by hand. Because there is no border and no control box, the user
        /// cannot close the dialog from its frame, and only code paths such as MoveRules or the
        /// callback can end it.
        /// </summary>
        private void CustomizeParser()
        {
            this.m_DispatcherCustomer = new System.Windows.Forms.Label();
            this._WrapperCustomer = new System.Windows.Forms.Label();
            this._ConfigCustomer = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProgress
            // 
            this.m_DispatcherCustomer.Image = MusicTagWinApp.Properties.Resources.img_wait;
            this.m_DispatcherCustomer.Location = new System.Drawing.Point(16, 16);
            this.m_DispatcherCustomer.Margin = new System.Windows.Forms.Padding(0);
            this.m_DispatcherCustomer.Name = "lblProgress";
            this.m_DispatcherCustomer.Size = new System.Drawing.Size(32, 32);
            this.m_DispatcherCustomer.TabIndex = 8;
            // 
            // lblMessage
            // 
            this._WrapperCustomer.AutoSize = true;
            this._WrapperCustomer.Location = new System.Drawing.Point(64, 25);
            this._WrapperCustomer.Margin = new System.Windows.Forms.Padding(0);
            this._WrapperCustomer.Name = "lblMessage";
            this._WrapperCustomer.Size = new System.Drawing.Size(89, 14);
            this._WrapperCustomer.TabIndex = 9;
            this._WrapperCustomer.Text = "Downloading...";
            // 
            // btnCancel
            // 
            this._ConfigCustomer.Location = new System.Drawing.Point(150, 60);
            this._ConfigCustomer.Name = "btnCancel";
            this._ConfigCustomer.Size = new System.Drawing.Size(75, 23);
            this._ConfigCustomer.TabIndex = 10;
            this._ConfigCustomer.Text = "Cancel";
            this._ConfigCustomer.UseVisualStyleBackColor = true;
            this._ConfigCustomer.Click += new System.EventHandler(this.CloneParser);
            // 
            // FormProgress2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 100);
            this.ControlBox = false;
            this.Controls.Add(this._ConfigCustomer);
            this.Controls.Add(this._WrapperCustomer);
            this.Controls.Add(this.m_DispatcherCustomer);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormProgress2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormProgress2";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
