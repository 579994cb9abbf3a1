using MusicTag.Composer;
using MusicTag.States;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Properties;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
    /// <summary>
    /// Lyric editor: the lyric of one file with the lyric text tools and Import Lrc file. OK gives
    /// the text; Save tags also asks the caller to save at once.
    /// </summary>
    internal class BaseFieldInstance : Form
    {
        private ExceptionDescriptor m_StateField;
        private bool m_SaveField;
        private TextBox m_TextField;
        private ToolStrip m_ToolsField;
        private FlowLayoutPanel m_ButtonsField;

        public BaseFieldInstance()
        {
            m_TextField = new TextBox();
            m_ToolsField = new ToolStrip();
            m_ButtonsField = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            m_ToolsField.Name = "toolStrip1";
            m_ToolsField.Items.Add("Reformat timetag", null, (s, e) => m_TextField.Text = LineDescriptor(MessageMapper.NewRules(m_TextField.Text, false, false)));
            m_ToolsField.Items.Add("Remove timetag", null, (s, e) => m_TextField.Text = LineDescriptor(MessageMapper.StopRules(m_TextField.Text)));
            m_ToolsField.Items.Add("Delete lines of blank text", null, (s, e) => m_TextField.Text = LineDescriptor(MessageMapper.NewRules(m_TextField.Text, true, false)));
            m_ToolsField.Items.Add("Delete head tags", null, (s, e) => m_TextField.Text = LineDescriptor(MessageMapper.NewRules(m_TextField.Text, false, true)));
            m_ToolsField.Items.Add("Import Lrc file", null, ImportDescriptor);
            // 
            // textBox1
            // 
            m_TextField.AcceptsReturn = true;
            m_TextField.Dock = DockStyle.Fill;
            m_TextField.Multiline = true;
            m_TextField.Name = "textBox1";
            m_TextField.ScrollBars = ScrollBars.Both;
            m_TextField.WordWrap = false;
            // 
            // flowLayoutPanel1
            // 
            m_ButtonsField.Dock = DockStyle.Bottom;
            m_ButtonsField.FlowDirection = FlowDirection.RightToLeft;
            m_ButtonsField.Height = 47;
            m_ButtonsField.Name = "flowLayoutPanel1";
            m_ButtonsField.Padding = new Padding(6);
            var cancel = new Button { DialogResult = DialogResult.Cancel, Name = "btnCancel", Size = new System.Drawing.Size(100, 35), Text = "Cancel" };
            var ok = new Button { DialogResult = DialogResult.OK, Name = "btnOK", Size = new System.Drawing.Size(100, 35), Text = "OK" };
            var save = new Button { DialogResult = DialogResult.OK, Name = "btnSave", Size = new System.Drawing.Size(100, 35), Text = "&Save tags" };
            save.Click += (s, e) => m_SaveField = true;
            m_ButtonsField.Controls.AddRange(new Control[] { cancel, ok, save });
            // 
            // FormLyric
            // 
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(760, 600);
            Controls.Add(m_TextField);
            Controls.Add(m_ToolsField);
            Controls.Add(m_ButtonsField);
            Font = new System.Drawing.Font("Tahoma", 9F);
            Name = "FormLyric";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Lyric";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The file whose lyric is edited; its title and artist name the window.
        /// </summary>
        public void RegisterDescriptor(ExceptionDescriptor state)
        {
            m_StateField = state;
            Text += " - " + state.Artist + " - " + state.Title;
        }

        public void PatchDescriptor(string lyric)
        {
            m_TextField.Text = LineDescriptor(lyric);
        }

        public string ComputeDescriptor()
        {
            return m_TextField.Text;
        }

        /// <summary>
        /// True when the dialog was closed with Save tags.
        /// </summary>
        public bool CollectDescriptor()
        {
            return m_SaveField;
        }

        private static string LineDescriptor(string text) => Regex.Replace(text ?? "", "\r\n|\r|\n", "\r\n");

        private void ImportDescriptor(object sender, EventArgs e)
        {
            ConfigDescriptorState state = m_StateField.SortAccount();
            string lyric = StartMapper(state.GetPath(), state, this);
            if (lyric != null)
            {
                m_TextField.Text = LineDescriptor(lyric);
            }
        }

        /// <summary>
        /// Reads the LRC file of an audio file (the file's LRC path). Without one, an owner window
        /// lets the user choose a file; with none, or on cancel, the result is null. A file with a
        /// byte order mark is read in its encoding, other files as UTF-8 when they are valid UTF-8,
        /// else in the default LRC encoding.
        /// </summary>
        public static string StartMapper(string path, ConfigDescriptorState state, IWin32Window owner)
        {
            string lrc = DatabaseMapper.CheckContainer(path, state);
            if (!File.Exists(lrc))
            {
                if (owner == null)
                {
                    return null;
                }
                using (var dialog = new OpenFileDialog { Filter = "LRC (*.lrc)|*.lrc|*.*|*.*", InitialDirectory = Path.GetDirectoryName(path) })
                {
                    if (dialog.ShowDialog(owner) != DialogResult.OK)
                    {
                        return null;
                    }
                    lrc = dialog.FileName;
                }
            }
            byte[] data = File.ReadAllBytes(lrc);
            try
            {
                using (var reader = new StreamReader(new MemoryStream(data), new UTF8Encoding(false, true), true))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(Settings.Default.SaveLrcFileDefaultEncoding).GetString(data);
            }
        }
    }
}
