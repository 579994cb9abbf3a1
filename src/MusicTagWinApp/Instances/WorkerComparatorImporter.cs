using MusicTagWinApp.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
    /// <summary>
    /// Options dialog. OK writes the settings it shows and saves them; the caller then asks which
    /// groups changed, to refresh the file list or the tray icon.
    /// </summary>
    internal class WorkerComparatorImporter : Form
    {
        private bool m_ExtsImporter;
        private bool _TrayImporter;
        private CheckedListBox _ListImporter;
        private CheckBox m_AlwaysIconImporter;
        private CheckBox m_MinimizeImporter;
        private ComboBox _EncodingImporter;
        private CheckBox m_SaveLrcImporter;
        private NumericUpDown _SizeImporter;
        private NumericUpDown _ResolutionImporter;
        private ComboBox _FormatImporter;
        private CheckBox m_KeepTimeImporter;
        private CheckBox m_UpdateImporter;
        private Button _OkImporter;
        private Button _CancelImporter;

        public WorkerComparatorImporter()
        {
            InitImporter();
            Settings settings = Settings.Default;
            // Every known extension is listed, and it is checked when it is currently allowed in
            // codeField.
            foreach (string ext in StateFieldInstance.writerField.Keys)
            {
                _ListImporter.Items.Add(ext, StateFieldInstance.codeField.ContainsKey(ext));
            }
            m_AlwaysIconImporter.Checked = settings.AlwaysShowIconInNofiArea;
            m_MinimizeImporter.Checked = settings.MinimizeToNotiArea;
            // The presets are the ones the save-LRC dialog offers; a saved name outside them is
            // kept as an extra item so OK does not change it.
            _EncodingImporter.Items.AddRange(Resources.PopMap().Split('|'));
            if (!_EncodingImporter.Items.Contains(settings.SaveLrcFileDefaultEncoding))
            {
                _EncodingImporter.Items.Add(settings.SaveLrcFileDefaultEncoding);
            }
            _EncodingImporter.SelectedItem = settings.SaveLrcFileDefaultEncoding;
            m_SaveLrcImporter.Checked = settings.SaveLrcWhileSaveTags;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // the saved value is clamped first. For example, 200000 becomes 102400.
            _SizeImporter.Value = Math.Max(_SizeImporter.Minimum, Math.Min(_SizeImporter.Maximum, settings.PictureSizeLimitsKB));
            // Any saved value other than "JPG" shows as AUTO, so OK then saves "AUTO".
            _FormatImporter.SelectedItem = settings.PictureFormatLimits == "JPG" ? "JPG" : "AUTO";
            // Clamped the same way; a negative saved value shows as 0, the default Minimum.
            _ResolutionImporter.Value = Math.Max(_ResolutionImporter.Minimum, Math.Min(_ResolutionImporter.Maximum, settings.PictureResolutionLimits));
            m_KeepTimeImporter.Checked = settings.SaveTagsKeepUpdateTime;
            m_UpdateImporter.Checked = settings.CheckForUpdatesOnStartup;
        }

        /// <summary>
        /// True when OK changed the allowed extensions, so the file list has to be read again.
        /// </summary>
        public bool StopGlobal()
        {
            return m_ExtsImporter;
        }

        /// <summary>
        /// True when OK changed a tray icon option.
        /// </summary>
        public bool PrepareGlobal()
        {
            return _TrayImporter;
        }

        private void SaveImporter(object sender, EventArgs e)
        {
            Settings settings = Settings.Default;
            List<string> exts = _ListImporter.CheckedItems.Cast<string>().ToList();
            // SetEquals ignores order, so a reordered list with the same extensions does not count
            // as a change.
            m_ExtsImporter = !new HashSet<string>(exts).SetEquals(StateFieldInstance.codeField.Keys);
            if (m_ExtsImporter)
            {
                // The list is kept as the start builds it: ';' after every extension.
                settings.RestrictFileExts = string.Concat(exts.Select(ext => ext + ";"));
                StateFieldInstance.codeField.Clear();
                // Values come from writerField, the table the list was filled from, so every
                // checked extension has a key there.
                exts.ForEach(ext => StateFieldInstance.codeField.Add(ext, StateFieldInstance.writerField[ext]));
            }
            // This must be compared before the two settings are written below, or it would always
            // be false.
            _TrayImporter = settings.AlwaysShowIconInNofiArea != m_AlwaysIconImporter.Checked || settings.MinimizeToNotiArea != m_MinimizeImporter.Checked;
            settings.AlwaysShowIconInNofiArea = m_AlwaysIconImporter.Checked;
            settings.MinimizeToNotiArea = m_MinimizeImporter.Checked;
            // Never null, since the constructor always adds and selects the saved name.
            settings.SaveLrcFileDefaultEncoding = (string)_EncodingImporter.SelectedItem;
            settings.SaveLrcWhileSaveTags = m_SaveLrcImporter.Checked;
            settings.PictureSizeLimitsKB = (int)_SizeImporter.Value;
            settings.PictureFormatLimits = (string)_FormatImporter.SelectedItem;
            settings.PictureResolutionLimits = (int)_ResolutionImporter.Value;
            settings.SaveTagsKeepUpdateTime = m_KeepTimeImporter.Checked;
            settings.CheckForUpdatesOnStartup = m_UpdateImporter.Checked;
            settings.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        private static CheckBox NewImporter(string name, string text, int y)
        {
            return new CheckBox { Name = name, Text = text, AutoSize = true, Location = new Point(190, y) };
        }

        private static Label LabelImporter(string text, int x, int y)
        {
            return new Label { Text = text, AutoSize = true, Location = new Point(x, y) };
        }

        private void InitImporter()
        {
            _ListImporter = new CheckedListBox { Name = "clbExtensions", CheckOnClick = true, Location = new Point(15, 35), Size = new Size(160, 300) };
            m_AlwaysIconImporter = NewImporter("cbAlwaysShowIcon", "Always show icon in notification area", 35);
            m_MinimizeImporter = NewImporter("cbMinimizeToNotiArea", "Minimize to notification area", 60);
            _EncodingImporter = new ComboBox { Name = "cbLrcEncoding", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(410, 92), Size = new Size(150, 22) };
            m_SaveLrcImporter = NewImporter("cbSaveLrcWhileSaveTags", "Save lrc file while saving tags", 122);
            // 102400 KB is 100 MB (100 × 1024). 0 means no limit, as its label says.
            _SizeImporter = new NumericUpDown { Name = "nudPictureSizeKB", Maximum = 102400, Location = new Point(410, 157), Size = new Size(80, 22) };
            _FormatImporter = new ComboBox { Name = "cbPictureFormat", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(410, 187), Size = new Size(80, 22) };
            _FormatImporter.Items.AddRange(new object[] { "AUTO", "JPG" });
            // 0 keeps the resolution, as its label says.
            _ResolutionImporter = new NumericUpDown { Name = "nudPictureResolution", Maximum = 10000, Location = new Point(410, 277), Size = new Size(80, 22) };
            m_KeepTimeImporter = NewImporter("cbKeepUpdateTime", "Keep file modified time when saving tags", 222);
            m_UpdateImporter = NewImporter("cbCheckForUpdates", "Check for updates on startup", 247);
            _OkImporter = new Button { Name = "btnOK", Text = "OK", Location = new Point(380, 310), Size = new Size(85, 28), UseVisualStyleBackColor = true };
            _OkImporter.Click += SaveImporter;
            // Cancel closes through its DialogResult without calling SaveImporter, so both change
            // flags stay false.
            _CancelImporter = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(475, 310), Size = new Size(85, 28), UseVisualStyleBackColor = true };
            SuspendLayout();
            Controls.AddRange(new Control[] {
                LabelImporter("File extensions", 15, 12), _ListImporter, m_AlwaysIconImporter, m_MinimizeImporter,
                LabelImporter("Lrc file encoding", 190, 95), _EncodingImporter, m_SaveLrcImporter,
                LabelImporter("Picture size limit (KB, 0 = none)", 190, 160), _SizeImporter,
                LabelImporter("Picture format", 190, 190), _FormatImporter,
                LabelImporter("Picture resolution (px, 0 = keep)", 190, 280), _ResolutionImporter,
                m_KeepTimeImporter, m_UpdateImporter, _OkImporter, _CancelImporter });
            // 
            // FormOptions
            // 
            AcceptButton = _OkImporter;
            // Esc triggers Cancel, and Enter triggers OK through AcceptButton.
            CancelButton = _CancelImporter;
            AutoScaleDimensions = new SizeF(96F, 96F);
            // Layout is designed at 96 DPI and scaled to the screen's DPI.
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(580, 350);
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormOptions";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
