using MusicTag.States;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
    /// <summary>
    /// "File name-related" dialog: a pattern such as "&lt;artist&gt; - &lt;title&gt;" read out of
    /// the file names into the tags, or filled from the tags into new file names. Both jobs run
    /// over the selected files with the progress dialog.
    /// </summary>
    internal class EventRulesSchema : Form
    {
        /// <summary>
        /// The tag keys a pattern may name.
        /// </summary>
        private static readonly string[] m_KeysSchema = { "title", "artist", "album", "year", "trackstr", "discstr", "genre", "albumartist", "composer", "lyricist", "comment" };
        // The last choice is kept for the next time the dialog opens.
        private static string _LastPatternSchema = "<artist> - <title>";
        /// <summary>
        /// Static fields last only while the program runs; nothing here stores them in the
        /// settings.
        /// </summary>
        private static bool _LastFromNameSchema = true;

        private string m_PatternSchema;
        private RadioButton _FromNameSchema;
        private RadioButton _FromTagsSchema;
        private TextBox m_TextSchema;
        private Label _KeysLabelSchema;
        private Button _OkSchema;
        private Button _CancelSchema;

        public EventRulesSchema()
        {
            InitSchema();
            m_TextSchema.Text = _LastPatternSchema;
            _FromNameSchema.Checked = _LastFromNameSchema;
            _FromTagsSchema.Checked = !_LastFromNameSchema;
            _KeysLabelSchema.Text = string.Join(" ", m_KeysSchema.Select(k => "<" + k + ">"));
        }

        /// <summary>
        /// True for tags from file names, false for file names from tags.
        /// </summary>
        public bool PostField()
        {
            return _FromNameSchema.Checked;
        }

        /// <summary>
        /// Writes the tags the pattern reads out of each file's name (without extension). A name
        /// the pattern does not fit is left unchanged.
        /// </summary>
        internal async void EnableField(string[] paths, MerchantSystemContainer frmProgress, bool canCancelFileReadonly, Action<(string, bool)> finallyCallback)
        {
            // m_PatternSchema is set only by OkSchema; before that it is null and RegexSchema
            // throws.
            Regex regex = RegexSchema(m_PatternSchema);
            var cancel = new CancellationTokenSource();
            var page = new Page();
            int pos = 0, done = 0, failed = 0, same = 0;
            string name = null;
            // Cancel only sets the token; the loop checks it before each file, so the file in hand
            // is finished.
            frmProgress.SortSystem(delegate { if (!cancel.IsCancellationRequested) cancel.Cancel(); });
            // The progress callback reads pos, name and the counters this job updates, so it shows
            // the latest values.
            frmProgress.CancelSystem(delegate { frmProgress.PushSystem(Resources.SetDecorator() + name, pos, paths.Length, done, failed, same, paths.Length); });
            await Task.Run(() =>
            {
                var listener = new WrapperTagListener(true);
                WrapperTagListener.StartOperation();
                // pos outlives the loop, so after a cancel it counts the files reached; the report
                // gives it as processed.
                for (; pos < paths.Length && !cancel.IsCancellationRequested; pos++)
                {
                    var fi = new FileInfo(Path.GetFullPath(paths[pos]));
                    name = fi.Name;
                    // The extension is stripped first, so "<artist> - <title>" fits "A - B.mp3"
                    // with artist "A" and title "B".
                    Match match = regex.Match(Path.GetFileNameWithoutExtension(fi.Name));
                    if (!match.Success)
                    {
                        // A name the pattern does not fit counts as unchanged, not failed.
                        same++;
                        continue;
                    }
                    // The write time is taken before anything is saved so it can be put back
                    // afterwards.
                    DateTime time = fi.LastWriteTime;
                    ConfigDescriptorState config = null;
                    try
                    {
                        // The read-only flag is cleared before the file is opened for writing.
                        DatabaseMapper.DestroyContainer(fi, canCancelFileReadonly);
                        config = new ConfigDescriptorState(fi.FullName);
                        if (!config.IsOpened())
                        {
                            page.ValidateToken(fi.Name + ": " + config.GetError());
                            failed++;
                            continue;
                        }
                        config.ReadTextFields();
                        // A copy of the tags before the change, passed with the changed ones to
                        // PushTag and PushPictures.
                        ConfigDescriptorState before = WrapperTagListener.CopyTags(config, false);
                        foreach (string key in m_KeysSchema.Where(k => match.Groups[k].Success))
                        {
                            // Only groups that took part are written, trimmed: pattern
                            // "<artist>-<title>" on "A - B" gives "A" and "B".
                            config[key] = match.Groups[key].Value.Trim();
                        }
                        // A false result counts as unchanged, not failed.
                        if (!config.SaveChanges())
                        {
                            same++;
                            continue;
                        }
                        var (error, serial) = WrapperTagListener.PushTag(fi.FullName, before, config, listener);
                        // Pictures are pushed only when the tags went through; either error is
                        // logged, yet the file still counts as done.
                        error = error ?? WrapperTagListener.PushPictures(before, serial, listener);
                        if (error != null)
                        {
                            page.ValidateToken(fi.Name + ": " + error);
                        }
                        done++;
                    }
                    catch (Exception ex)
                    {
                        page.ValidateToken(fi.Name + ": " + ex.Message);
                        failed++;
                        // A failed file keeps its new write time; the restore below is skipped.
                        continue;
                    }
                    finally
                    {
                        // The file is closed before its write time is restored below.
                        config?.Dispose();
                    }
                    if (Settings.Default.SaveTagsKeepUpdateTime)
                    {
                        fi.LastWriteTime = time;
                    }
                }
                listener.Dispose();
            });
            // When started from the UI thread the await resumes there, so the progress dialog and
            // the callback run on that thread.
            frmProgress.PrepareSystem();
            finallyCallback(ResultSchema(paths.Length, pos, done, failed, same, page));
        }

        /// <summary>
        /// Renames each file to the pattern filled from its tags, keeping the extension. The new
        /// path goes into Item2 of its entry and into the folder setting; Item3 is the caller's.
        /// </summary>
        internal async void FindField((string, string, int)[] items, MerchantSystemContainer frmProgress, ListViewFileSetting setting, Action<(string, bool)> finallyCallback)
        {
            string pattern = m_PatternSchema;
            var cancel = new CancellationTokenSource();
            var page = new Page();
            int pos = 0, done = 0, failed = 0, same = 0;
            string name = null;
            frmProgress.SortSystem(delegate { if (!cancel.IsCancellationRequested) cancel.Cancel(); });
            frmProgress.CancelSystem(delegate { frmProgress.PushSystem(Resources.SetDecorator() + name, pos, items.Length, done, failed, same, items.Length); });
            await Task.Run(() =>
            {
                var listener = new WrapperTagListener(true);
                WrapperTagListener.StartOperation();
                for (; pos < items.Length && !cancel.IsCancellationRequested; pos++)
                {
                    string path = Path.GetFullPath(items[pos].Item1);
                    name = Path.GetFileName(path);
                    try
                    {
                        string newName;
                        using (var config = new ConfigDescriptorState(path))
                        {
                            if (!config.IsOpened())
                            {
                                page.ValidateToken(name + ": " + config.GetError());
                                failed++;
                                continue;
                            }
                            config.ReadTextFields();
                            // Only known keys are filled and a missing tag gives empty text; an
                            // unknown <key> stays as written.
                            newName = Regex.Replace(pattern, "<(\\w+)>", m => m_KeysSchema.Contains(m.Groups[1].Value) ? config.GetText(m.Groups[1].Value) ?? "" : m.Value);
                        }
                        // Characters not allowed in file names become "_", e.g. "AC/DC" gives
                        // "AC_DC".
                        newName = string.Concat(newName.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c)).Trim();
                        // The comparison is case-sensitive, so a change of case alone still
                        // renames.
                        if (newName.Length == 0 || newName + Path.GetExtension(path) == name)
                        {
                            same++;
                            continue;
                        }
                        string newPath = Path.Combine(Path.GetDirectoryName(path), newName + Path.GetExtension(path));
                        // File.Move throws when the target already exists; the catch counts that
                        // file as failed.
                        File.Move(path, newPath);
                        // Undo and the renamed path are recorded only after the move succeeded.
                        WrapperTagListener.AddUndoRename(path, newPath, listener);
                        WrapperTagListener.FollowRename(path, newPath);
                        // The lock serialises this update with other code that locks the same
                        // setting.
                        lock (setting)
                        {
                            setting.UpdateForAnyFile(path, newPath);
                        }
                        // items holds value tuples, so this writes into the caller's array element
                        // itself.
                        items[pos].Item2 = newPath;
                        done++;
                    }
                    catch (Exception ex)
                    {
                        page.ValidateToken(name + ": " + ex.Message);
                        failed++;
                    }
                }
                listener.Dispose();
            });
            frmProgress.PrepareSystem();
            finallyCallback(ResultSchema(items.Length, pos, done, failed, same, page));
        }

        /// <summary>
        /// The pattern as an anchored regex: each known &lt;key&gt; becomes a group of that name,
        /// everything else must match as written.
        /// </summary>
        internal static Regex RegexSchema(string pattern)
        {
            var builder = new StringBuilder("^");
            int last = 0;
            foreach (Match m in Regex.Matches(pattern, "<(\\w+)>"))
            {
                builder.Append(Regex.Escape(pattern.Substring(last, m.Index - last)));
                // Lazy groups let the literal text between keys decide the split and the anchors
                // make the whole name match, e.g. "<artist> - <title>" becomes ^(?<artist>.*?)\ -\
                // (?<title>.*?)$, and "A - B - C" gives artist "A", title "B - C". A key named
                // twice is allowed; Value then holds the last capture.
                builder.Append(m_KeysSchema.Contains(m.Groups[1].Value) ? "(?<" + m.Groups[1].Value + ">.*?)" : Regex.Escape(m.Value));
                last = m.Index + m.Length;
            }
            return new Regex(builder.Append(Regex.Escape(pattern.Substring(last))).Append("$").ToString());
        }

        /// <summary>
        /// The report both jobs hand to the caller, shaped as the other batch jobs shape theirs.
        /// </summary>
        private static (string, bool) ResultSchema(int count, int processed, int done, int failed, int same, Page page)
        {
            // With several files the report gives the counts; a single file gets one message.
            if (count > 1)
            {
                return (string.Format(Resources.StartDic() + "\n" + Resources.PublishDic(), done, failed, same, processed) + "\n" + page, false);
            }
            if (done > 0)
            {
                return (Resources.StartDic() + "\n" + page, false);
            }
            if (same > 0)
            {
                return (Resources.CalculateDecorator() + "\n" + page, false);
            }
            // Item2 is true only when one or no file was given and nothing was done or unchanged.
            return (page.ToString(), true);
        }

        private void OkSchema(object sender, EventArgs e)
        {
            // The pattern is kept for the jobs and for the next time the dialog opens.
            m_PatternSchema = _LastPatternSchema = m_TextSchema.Text;
            _LastFromNameSchema = _FromNameSchema.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitSchema()
        {
            _FromNameSchema = new RadioButton { Name = "rbTagsFromFileName", Text = "Tags from file name", AutoSize = true, Location = new Point(15, 15) };
            _FromTagsSchema = new RadioButton { Name = "rbFileNameFromTags", Text = "File name from tags", AutoSize = true, Location = new Point(15, 40) };
            m_TextSchema = new TextBox { Name = "tbPattern", Location = new Point(15, 72), Size = new Size(420, 22) };
            _KeysLabelSchema = new Label { Name = "lblKeys", Location = new Point(15, 102), Size = new Size(420, 34) };
            _OkSchema = new Button { Name = "btnOK", Text = "OK", Location = new Point(255, 145), Size = new Size(85, 28), UseVisualStyleBackColor = true };
            _OkSchema.Click += OkSchema;
            _CancelSchema = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(350, 145), Size = new Size(85, 28), UseVisualStyleBackColor = true };
            SuspendLayout();
            Controls.AddRange(new Control[] { _FromNameSchema, _FromTagsSchema, m_TextSchema, _KeysLabelSchema, _OkSchema, _CancelSchema });
            // 
            // FormFilenameRelated
            // 
            AcceptButton = _OkSchema;
            CancelButton = _CancelSchema;
            // Positions are laid out for 96 dpi and scaled to the display dpi.
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(450, 185);
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormFilenameRelated";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "File name-related";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
