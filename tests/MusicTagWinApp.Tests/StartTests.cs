using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Listeners;
using Xunit;

namespace MusicTagWinApp.Tests
{
    /// <summary>
    /// These tests read and save Properties.Settings (closing the form saves the filter text). The
    /// shared collection keeps them from running in parallel with other tests that do the same.
    /// </summary>
    [Collection("Settings")]
    public class StartTests
    {
        /// <summary>
        /// Starts the main form with the files and waits until it lists them all.
        /// </summary>
        private static StateFieldInstance Start(string[] files, out ListView list)
        {
            // As under Application.Run, the form's awaits come back to the UI thread.
            UiThread.Use();
            // The run before this one ended cleanly.
            WrapperTagListener.StartSession();
            WrapperTagListener.EndSession();
            var form = new StateFieldInstance(files);
            form.Show();
            // GetField returns null for an unknown name, so renaming this private field makes this
            // line throw a NullReferenceException.
            list = (ListView)typeof(StateFieldInstance).GetField("_ConsumerSystem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            // Loading is asynchronous. Messages are pumped so the form's awaits can continue, for
            // up to 400 × 50 ms = 20 s. If time runs out, the form is still returned and the
            // caller's asserts fail.
            for (int i = 0; i < 400 && list.Items.Count < files.Length; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            return form;
        }

        [Fact]
        public void FormStartedWithAFileListsItAndShowsItsTags()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "start " + Guid.NewGuid().ToString("N"))).FullName;
            string file = Path.Combine(folder, "one.mp3");
            // Each frame is 4 + 413 = 417 bytes, and 40 copies make a 16,680-byte file for TagLib
            // to open and tag.
            var frame = new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]);
            File.WriteAllBytes(file, Enumerable.Repeat(frame, 40).SelectMany(v => v).ToArray());
            using (var tag = TagLib.File.Create(file))
            {
                tag.Tag.Title = "Started";
                tag.Save();
            }
            ListView list;
            using (var form = Start(new[] { file }, out list))
            {
                // "Music Tag" is 9 characters. Only that prefix is checked, because the title may
                // carry more after it.
                Assert.Equal("Music Tag", form.Text.Substring(0, 9));
                // Each item's Tag holds its full path, and exactly one item must carry this file's
                // path.
                var item = Assert.Single(list.Items.Cast<ListViewItem>(), v => file.Equals(v.Tag));
                Assert.Contains("Started", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(v => v.Text));
                form.Close();
            }
        }

        [Fact]
        public void FilterBoxKeepsOnlyTheFilesWhoseFieldsMatch()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "filter " + Guid.NewGuid().ToString("N"))).FullName;
            var frame = new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]);
            string[] files = new[] { "Alpha", "Beta" }.Select(title =>
            {
                string file = Path.Combine(folder, title + ".mp3");
                File.WriteAllBytes(file, Enumerable.Repeat(frame, 40).SelectMany(v => v).ToArray());
                using (var tag = TagLib.File.Create(file))
                {
                    tag.Tag.Title = title + " song";
                    tag.Save();
                }
                return file;
            }).ToArray();
            ListView list;
            using (var form = Start(files, out list))
            {
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                ((ToolStripItem)typeof(StateFieldInstance).GetField("infoTag", flags).GetValue(form)).Tag = "any";
                var filter = (ToolStripTextBox)typeof(StateFieldInstance).GetField("m_AccountTag", flags).GetValue(form);
                // Lower-case "beta" still keeps "Beta song", so the match ignores case.
                filter.Text = "beta";
                typeof(StateFieldInstance).GetMethod("ApplyFilter", flags).Invoke(form, new object[] { false, true });
                Assert.Equal(files[1], Assert.Single(list.Items.Cast<ListViewItem>()).Tag);
                // Closing saves the filter text; the next start must show every file again.
                filter.Text = "";
                form.Close();
            }
        }

        [Fact]
        public void InvertSelectionWithAllButOneSelectedLeavesThatOneAlone()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "invert " + Guid.NewGuid().ToString("N"))).FullName;
            var frame = new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]);
            string[] files = new[] { "a", "b", "c", "d" }.Select(name => Path.Combine(folder, name + ".mp3")).ToArray();
            foreach (string file in files)
                File.WriteAllBytes(file, Enumerable.Repeat(frame, 40).SelectMany(v => v).ToArray());
            ListView list;
            using (var form = Start(files, out list))
            {
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                // Selects a, b and c and leaves d unselected.
                foreach (ListViewItem item in list.Items)
                    item.Selected = !files[3].Equals(item.Tag);
                // Edit > Invert selection
                ((ToolStripMenuItem)typeof(StateFieldInstance).GetField("m_ProducerSystem", flags).GetValue(form)).PerformClick();
                // After inverting, d alone is selected. The three that were selected become
                // unselected, rather than the whole list being selected.
                Assert.Equal(files[3], Assert.Single(list.SelectedItems.Cast<ListViewItem>()).Tag);
                form.Close();
            }
        }

        [Fact]
        public void RefreshWithoutProgressFormFillsTheFieldsFromTheNewTags()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "refresh " + Guid.NewGuid().ToString("N"))).FullName;
            var frame = new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]);
            string[] files = new[] { "a", "b" }.Select(name => Path.Combine(folder, name + ".mp3")).ToArray();
            foreach (string file in files)
                File.WriteAllBytes(file, Enumerable.Repeat(frame, 40).SelectMany(v => v).ToArray());
            ListView list;
            using (var form = Start(files, out list))
            {
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                // 20 × 50 ms = 1 s of message pumping, so handlers for the selection and the
                // refresh can run.
                Action pump = () => { for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); } };
                foreach (ListViewItem item in list.Items)
                    item.Selected = true;
                // The fields are filled from the old tags first. The later assert therefore shows
                // they were refilled from disk, not filled for the first time.
                pump();
                foreach (string file in files)
                    using (var tag = TagLib.File.Create(file))
                    {
                        tag.Tag.Title = "New";
                        tag.Save();
                    }
                // The refresh that a rename starts: no progress form.
                typeof(StateFieldInstance).GetMethod("RefreshSelectedTags", flags).Invoke(form, new object[] { true, false, false, null });
                pump();
                // The combo boxes are keyed by field name, for example "title".
                var fields = (Dictionary<string, ComboBox>)typeof(StateFieldInstance).GetMethod("GetFieldComboBoxes", flags).Invoke(form, null);
                Assert.Equal("New", fields["title"].Text);
                form.Close();
            }
        }
    }
}
