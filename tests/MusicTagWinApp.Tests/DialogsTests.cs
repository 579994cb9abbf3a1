using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MusicTag.Consumers;
using MusicTag.Serialization;
using MusicTag.States;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using Xunit;

namespace MusicTagWinApp.Tests
{
    // Settings and the history store are static: the tests that use them run one at a time.
    public class DialogsTests
    {
        public DialogsTests()
        {
            WrapperTagListener.m_PathTag = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N") + ".db");
        }

        /// <summary>An MPEG-1 Layer III stream of 40 silent frames, then an optional ID3v1 tag.</summary>
        private static string Mp3(string dir, string name, byte[] id3v1 = null)
        {
            var data = new List<byte>();
            for (int i = 0; i < 40; i++)
                data.AddRange(new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]));
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data.Concat(id3v1 ?? new byte[0]).ToArray());
            return path;
        }

        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        private static EventRulesSchema FileNameDialog(bool fromName, string pattern)
        {
            var dialog = new EventRulesSchema();
            dialog.Show();
            Find<RadioButton>(dialog, fromName ? "rbTagsFromFileName" : "rbFileNameFromTags").Checked = true;
            Find<TextBox>(dialog, "tbPattern").Text = pattern;
            Find<Button>(dialog, "btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(fromName, dialog.PostField());
            return dialog;
        }

        [Fact]
        public void FileNameRelatedReadsTagsFromNamesAndRenamesFromTags()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "names-" + Guid.NewGuid().ToString("N"))).FullName;
            string path = Mp3(dir, "Artist A - 07 - Song B.mp3");
            string other = Mp3(dir, "no pattern here.mp3");
            (string, bool) result = default;
            // The batch jobs go on on this thread's message loop, as on the main form.
            UiThread.Use();

            var progress = new MerchantSystemContainer(null);
            FileNameDialog(true, "<artist> - <trackstr> - <title>").EnableField(new[] { path, other }, progress, false, r => result = r);
            progress.CheckSystem();
            Assert.False(result.Item2);
            using (var state = new ConfigDescriptorState(path))
            {
                state.ReadTextFields();
                Assert.Equal(new[] { "Song B", "Artist A", "7" }, new[] { "title", "artist", "trackstr" }.Select(state.GetText));
            }

            var setting = new ListViewFileSetting();
            setting.ResetListSet();
            setting.AddForAnyFile(path);
            var items = new[] { (path, (string)null, 0) };
            progress = new MerchantSystemContainer(null);
            FileNameDialog(false, "<title> (<artist>)").FindField(items, progress, setting, r => result = r);
            progress.CheckSystem();
            string renamed = Path.Combine(dir, "Song B (Artist A).mp3");
            Assert.True(File.Exists(renamed) && !File.Exists(path));
            Assert.Equal(renamed, items[0].Item2);
            Assert.Equal(new[] { renamed }, setting.ToAnyFilePathList());
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CharacterSetListsEncodingsAndDecodesTheTagWithTheChosenOne()
        {
            string dir = Path.GetTempPath();
            // ID3v1 keeps bytes as they are; this title is "中文" in GB2312, read back as Latin-1.
            byte[] tag = new byte[128];
            Encoding.ASCII.GetBytes("TAG").CopyTo(tag, 0);
            new byte[] { 0xD6, 0xD0, 0xCE, 0xC4 }.CopyTo(tag, 3);
            tag[127] = 255;
            string path = Mp3(dir, "cs-" + Guid.NewGuid().ToString("N") + ".mp3", tag);
            using (var state = new ConfigDescriptorState(path))
            using (var dialog = new PredicateContainerConsumer())
            {
                state.ReadTextFields();
                string read = state.GetText("title");
                dialog.WriteMapper(state);
                dialog.CustomizeMapper(new[] { "title" });
                dialog.AwakeMapper(new[] { read });
                dialog.Show();
                Application.DoEvents();
                ListView list = Find<ListView>(dialog, "listView1");
                Assert.Equal(ListStubSerializer.CancelRegistry(), list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.DoesNotContain("utf-16", ListStubSerializer.CancelRegistry());
                ListViewItem gb = list.Items.Cast<ListViewItem>().Single(i => i.Text == "gb2312");
                Assert.Equal("中文", gb.SubItems[1].Text);
                gb.Selected = true;
                // The main form looks the chosen row up in the same list and decodes the field with it.
                Assert.Equal("中文", state.Redecode("title", ListStubSerializer.CancelRegistry()[dialog.ListMapper()], read));
            }
            File.Delete(path);
        }

        [Fact]
        public void ManageDirectoriesRemovesTheDeletedFolderOnOkOnly()
        {
            var setting = new ListViewFileSetting();
            setting.ResetListSet();
            var one = new ListViewFileSettingFileInfo { DirPath = "/m/one" };
            var two = new ListViewFileSettingFileInfo { DirPath = "/m/two" };
            setting.AddForDir(one);
            setting.AddForDir(two);
            using (var dialog = new FieldObject())
            {
                dialog.FillSystem(setting);
                dialog.Show();
                Assert.Equal(Resources.ChangeContainer(), dialog.Text);
                ListView list = Find<ListView>(dialog, "listView1");
                // The layout is sized when the dialog is made: the path column spans the list.
                Assert.Equal(list.ClientSize.Width, list.Columns[0].Width);
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "/m/two").Selected = true;
                // The list's context menu item Delete takes the row off the view only.
                var delete = (ToolStripMenuItem)typeof(FieldObject).GetField("_ComparatorObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Assert.Equal(Resources.NewDefinition(), delete.Text);
                delete.PerformClick();
                Assert.Equal(new[] { "/m/one" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Contains(two, setting.List);
                Find<Button>(dialog, "btnOK").PerformClick();
                Assert.True(dialog.ReadSystem());
            }
            Assert.Equal(new[] { one }, setting.ToDirPathList());
        }

        [Fact]
        public void FolderAndLrcPickersOpenWithoutAnOwner()
        {
            // With no active form (a bare X server) the owner is null; each picker opens and is closed here.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                timer.Start();
                Assert.Equal(DialogResult.Cancel, new DecoratorContainerConsumer().ShowDialog(null, true, false));
                Assert.Equal(DialogResult.Cancel, new MusicTag.Services.UtilsObject().ShowDialog(null));
            }
        }

        [Fact]
        public void FolderPickerShownAgainGivesOnlyTheNewPick()
        {
            string one = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pick-" + Guid.NewGuid().ToString("N"))).FullName;
            string two = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pick-" + Guid.NewGuid().ToString("N"))).FullName;
            var picker = new DecoratorContainerConsumer();
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // The picker opens at the initial folder; accepting it picks that folder.
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.DialogResult = DialogResult.OK);
                timer.Start();
                picker.SetInitialDirectory(one);
                Assert.Equal(DialogResult.OK, picker.ShowDialog(null, true, false));
                picker.SetInitialDirectory(two);
                Assert.Equal(DialogResult.OK, picker.ShowDialog(null, true, false));
            }
            Assert.Equal(new[] { two }, picker.MapTag());
        }

        [Fact]
        public void OptionsSavesTheChangedOptions()
        {
            Settings settings = Settings.Default;
            bool keepTime = settings.SaveTagsKeepUpdateTime;
            string exts = settings.RestrictFileExts;
            var codes = new Dictionary<string, string>(StateFieldInstance.codeField);
            try
            {
                var dialog = new WorkerComparatorImporter();
                dialog.Show();
                Find<CheckBox>(dialog, "cbKeepUpdateTime").Checked = !keepTime;
                var list = Find<CheckedListBox>(dialog, "clbExtensions");
                list.SetItemChecked(list.Items.IndexOf(".wav"), !codes.ContainsKey(".wav"));
                Find<Button>(dialog, "btnOK").PerformClick();

                Assert.True(dialog.StopGlobal());
                Assert.False(dialog.PrepareGlobal());
                Assert.NotEqual(codes.ContainsKey(".wav"), StateFieldInstance.codeField.ContainsKey(".wav"));
                settings.Reload();
                Assert.Equal(!keepTime, settings.SaveTagsKeepUpdateTime);
                Assert.Equal(StateFieldInstance.codeField.Keys.OrderBy(k => k), settings.RestrictFileExts.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(k => k));
            }
            finally
            {
                settings.SaveTagsKeepUpdateTime = keepTime;
                settings.RestrictFileExts = exts;
                settings.Save();
                StateFieldInstance.codeField.Clear();
                foreach (var kv in codes)
                    StateFieldInstance.codeField.Add(kv.Key, kv.Value);
            }
        }
    }
}
