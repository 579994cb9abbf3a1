using MusicTag.Services;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
    /// <summary>
    /// About box: the program's name and version, taken from its assembly.
    /// </summary>
    internal class Wrapper : Form
    {
        private Label m_NameWrapper;
        private Button _OkWrapper;

        public Wrapper()
        {
            InitWrapper();
            // Name and version are joined with a single space. AutoSize lets the label grow to fit
            // the text.
            m_NameWrapper.Text = AccountGlobalService.ManageToken() + " " + AccountGlobalService.ReadToken();
        }

        private void InitWrapper()
        {
            m_NameWrapper = new Label();
            _OkWrapper = new Button();
            SuspendLayout();
            // 
            // lblName
            // 
            m_NameWrapper.AutoSize = true;
            m_NameWrapper.Font = new Font("Tahoma", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_NameWrapper.Location = new Point(20, 20);
            m_NameWrapper.Name = "lblName";
            // 
            // btnOK
            // 
            _OkWrapper.DialogResult = DialogResult.OK;
            _OkWrapper.Location = new Point(215, 60);
            _OkWrapper.Name = "btnOK";
            _OkWrapper.Size = new Size(75, 25);
            _OkWrapper.Text = "OK";
            _OkWrapper.UseVisualStyleBackColor = true;
            // 
            // FormAbout
            // 
            AcceptButton = _OkWrapper;
            AutoScaleDimensions = new SizeF(96F, 96F);
            // Layout is designed at 96 DPI and scaled to the screen's DPI.
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(310, 100);
            Controls.Add(m_NameWrapper);
            Controls.Add(_OkWrapper);
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormAbout";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
