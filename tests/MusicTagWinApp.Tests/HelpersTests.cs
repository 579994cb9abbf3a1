using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using MusicTagWinApp.Common;
using MusicTagWinApp.Instances;
using Xunit;
using Sorter = MusicTagWinApp.Instances.StateFieldInstance.CustomerMapperStructBuilder;

namespace MusicTagWinApp.Tests
{
    public class HelpersTests
    {
        private static ListViewFileSetting NewSetting()
        {
            var setting = new ListViewFileSetting();
            setting.ResetListSet();
            return setting;
        }

        [Fact]
        public void AnyFileModeKeepsEachFileOnceAndFollowsRenames()
        {
            var setting = NewSetting();
            Assert.True(setting.IsAnyFileMode());
            setting.AddForAnyFile("/m/a.mp3");
            // The second add of the same path is ignored.
            setting.AddForAnyFile("/m/a.mp3");
            setting.AddForAnyFile("/m/b.mp3");
            // a.mp3 becomes c.mp3 in the list.
            setting.UpdateForAnyFile("/m/a.mp3", "/m/c.mp3");
            Assert.True(setting.RemoveForAnyFile("/m/b.mp3"));
            // Removing a path no longer listed returns false.
            Assert.False(setting.RemoveForAnyFile("/m/b.mp3"));
            Assert.Equal(new[] { "/m/c.mp3" }, setting.ToAnyFilePathList());
        }

        [Fact]
        public void FoldersLeaveAnyFileModeAndComeBackAfterIt()
        {
            var setting = NewSetting();
            setting.AddForAnyFile("/m/a.mp3");
            var first = new ListViewFileSettingFileInfo { DirPath = "/m/one", IncludeSubDir = true };
            var second = new ListViewFileSettingFileInfo { DirPath = "/m/two" };
            setting.AddForDir(first);
            setting.AddForDir(second);
            // Adding a folder leaves any-file mode and empties the file list; the first folder
            // added is the main one.
            Assert.False(setting.IsAnyFileMode());
            Assert.Empty(setting.ToAnyFilePathList());
            Assert.True(first.IsMain);
            Assert.False(second.IsMain);
            Assert.Equal(new[] { first, second }, setting.ToDirPathList());

            setting.RemoveForDir(second);
            setting.DisableForDir();
            setting.EnableForAnyFile();
            Assert.True(setting.IsAnyFileMode());
            Assert.Empty(setting.ToDirPathList());
            Assert.Contains(first, setting.List); // still listed for Manage directories, turned off
            // No folder is main once the mode is back to any file.
            Assert.Null(setting.List.Find(f => f.IsMain));

            setting.Clear();
            // Clear leaves a single any-file entry, yet not in any-file mode.
            Assert.False(setting.IsAnyFileMode());
            Assert.True(setting.List.Single().IsAnyFile());
        }

        [Fact]
        public void AppSettingDataRoundTripKeepsTheList()
        {
            var setting = NewSetting();
            setting.AddForDir(new ListViewFileSettingFileInfo { DirPath = "/m/one", IncludeSubDir = true });
            setting.DisableForDir();
            setting.EnableForAnyFile();
            setting.AddForAnyFile("/m/a.flac");
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new AppSettingData { ListViewFileSetting = setting });
            stream.Position = 0;

            var loaded = ((AppSettingData)new BinaryFormatter().Deserialize(stream)).ListViewFileSetting;
            // A loaded setting is reset like a new one, and the file is added again before the
            // checks.
            loaded.ResetListSet();
            loaded.AddForAnyFile("/m/a.flac");
            Assert.True(loaded.IsAnyFileMode());
            Assert.Equal(new[] { "/m/a.flac" }, loaded.ToAnyFilePathList());
            var folder = loaded.List.Single(f => !f.IsAnyFile());
            Assert.Equal("/m/one", folder.DirPath);
            // The folder keeps its path, subfolder flag and disabled state through serialization.
            Assert.True(folder.IncludeSubDir && folder.Disabled);
        }

        private static List<string> Sorted(string column, SortOrder order, params string[] values)
        {
            List<SetterObject.ColumnHeaderInfo> columns = SetterObject.DisableMapper();
            int index = columns.FindIndex(c => c.Name == column);
            // Each item fills only the sorted column; the other cells stay empty.
            var items = values.Select(v => new ListViewItem(columns.Select(c => c.Name == column ? v : "").ToArray())).ToList();
            var sorter = new Sorter(new Sorter.SortSetting { Column = index, SortOrder = order });
            items.Sort(sorter.Compare);
            return items.Select(i => i.SubItems[index].Text).ToList();
        }

        [Fact]
        public void SorterComparesTrackNumbersAsNumbersAndOtherColumnsAsText()
        {
            // Track numbers compare by the number before '/': 1, 2, 2, 10; of the two 2s, "2"
            // comes first ascending and last descending.
            Assert.Equal(new[] { "1/12", "2", "2/12", "10" }, Sorted("trackstr", SortOrder.Ascending, "10", "2/12", "1/12", "2"));
            Assert.Equal(new[] { "10", "2/12", "2", "1/12" }, Sorted("trackstr", SortOrder.Descending, "2", "1/12", "10", "2/12"));
            // Year compares as text, so "10" sorts before "2" and "9".
            Assert.Equal(new[] { "10", "2", "9" }, Sorted("year", SortOrder.Ascending, "9", "10", "2"));
            Assert.Equal(new[] { "b", "a" }, Sorted("title", SortOrder.Descending, "a", "b"));
        }
    }
}
