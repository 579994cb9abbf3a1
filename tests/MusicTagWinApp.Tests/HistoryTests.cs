using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using MusicTag.Composer;
using MusicTag.States;
using MusicTagWinApp.Common;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Writers;
using Xunit;

namespace MusicTagWinApp.Tests
{
    [Collection("Settings")] // with the other tests of static state (the history store)
    public class HistoryTests
    {
        public HistoryTests()
        {
            // Each test instance points the history store at a new file name in the temp folder.
            WrapperTagListener.m_PathTag = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N") + ".db");
        }

        [Fact]
        public void UndoGivesTheLatestSaveFirst()
        {
            WrapperTagListener.StartOperation();
            using (var listener = new WrapperTagListener(true))
            {
                // All three saves fall in the one operation started above.
                foreach (string title in new[] { "first", "second", "third" })
                {
                    var before = new ConfigDescriptorState("/tmp/" + title + ".mp3");
                    before["title"] = title;
                    Assert.Null(WrapperTagListener.PushTag("/tmp/" + title + ".mp3", before, before, listener).Item1);
                }
            }
            Assert.True(WrapperTagListener.CanUndo());
            // Undo gives the entries latest first.
            Assert.Equal(new[] { "third", "second", "first" }, WrapperTagListener.GetUndoEntries().Select(s => s["title"]));
            WrapperTagListener.StartOperation();
            // A new operation starts with nothing to undo.
            Assert.False(WrapperTagListener.CanUndo());
            WrapperTagListener.EndSession();
        }

        [Fact]
        public void UndoRenameMovesTheFileBackWithItsHistory()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string old = Path.Combine(dir, "old.mp3"), renamed = Path.Combine(dir, "new.mp3");
            // Only the renamed file exists on disk; the undo has to move it back to the old name.
            File.WriteAllText(renamed, "x");
            using (var listener = new WrapperTagListener(true))
            {
                var before = new ConfigDescriptorState(old);
                before["title"] = "kept";
                WrapperTagListener.PushTag(old, before, before, listener);
                WrapperTagListener.StartOperation(); // a save, then a rename: only the rename is to undo
                WrapperTagListener.AddUndoRename(old, renamed, listener);
            }
            var files = new ListViewFileSetting();
            files.ResetListSet();
            files.AddForAnyFile(renamed);
            using (var form = new StateFieldInstance())
            {
                // The form's file list is swapped for this one, so the test can see it follow the
                // rename back.
                typeof(StateFieldInstance).GetField("_ComposerField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, files);
                // The nested job is built by reflection with its fields set by hand, then its move
                // step is run directly.
                Type jobType = typeof(StateFieldInstance).GetNestedType("GetterStubSerializer", BindingFlags.NonPublic);
                object job = Activator.CreateInstance(jobType);
                jobType.GetField("tokenRegistry").SetValue(job, WrapperTagListener.LastRenames);
                jobType.GetField("procRules").SetValue(job, new System.Threading.CancellationTokenSource());
                jobType.GetField("descriptorRegistry").SetValue(job, new Page());
                jobType.GetField("m_InterceptorRegistry").SetValue(job, form);
                jobType.GetMethod("MoveBridge", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(job, null);
                Assert.Equal(1, jobType.GetField("_SystemRegistry").GetValue(job));
            }
            Assert.True(File.Exists(old));
            Assert.False(File.Exists(renamed));
            Assert.Equal(new[] { old }, files.ToAnyFilePathList());
            // The history saved under the old path is found there again.
            Assert.Equal("kept", WrapperTagListener.ListTag(old).Single()["title"]);
            WrapperTagListener.EndSession();
        }

        [Fact]
        public void RunNotClosedIsReportedAtNextStartOnce()
        {
            // The first start has no earlier run to report.
            Assert.Null(WrapperTagListener.StartSession());
            WrapperTagListener.EndSession();
            Assert.Null(WrapperTagListener.StartSession()); // the clean run before is not reported
            Assert.Equal(WrapperTagListener.m_PathTag, WrapperTagListener.StartSession()); // this run never closed
            Assert.Null(WrapperTagListener.StartSession());
            WrapperTagListener.EndSession();
        }

        const string Lrc = "[ti:Song]\r\n[00:10.5]two\r\n[00:01.00][00:20]one\r\n[00:05.00]\r\n";

        [Fact]
        public void LyricTextOperations()
        {
            // Lines come sorted by time, each time written as [mm:ss.xx] ("10.5" gives "10.50",
            // "20" gives "20.00"); a line with two times becomes two lines; the [ti:] header stays
            // first; "\r\n" joins them with none at the end.
            Assert.Equal("[ti:Song]\r\n[00:01.00]one\r\n[00:05.00]\r\n[00:10.50]two\r\n[00:20.00]one", MessageMapper.NewRules(Lrc, false, false));
            // Text only, in time order: tags and header dropped, the empty line at 00:05 kept as
            // an empty line.
            Assert.Equal("one\r\n\r\ntwo\r\none", MessageMapper.StopRules(Lrc));
            // True as the second argument drops the line with no text.
            Assert.Equal("[ti:Song]\r\n[00:01.00]one\r\n[00:10.50]two\r\n[00:20.00]one", MessageMapper.NewRules(Lrc, true, false));
            // True as the third argument drops the header.
            Assert.Equal("[00:01.00]one\r\n[00:05.00]\r\n[00:10.50]two\r\n[00:20.00]one", MessageMapper.NewRules(Lrc, false, true));
        }

        [Fact]
        public void TranslationGoesUnderItsLine()
        {
            // "\n"-separated input is sorted too, and the translation line with the same time goes
            // right after its original.
            Assert.Equal("[00:01.00]one\r\n[00:01.00]uno\r\n[00:10.50]two", MessageMapper.PrepareRules("[00:10.5]two\n[00:01]one", "[00:01.00]uno", false, true, false));
            Assert.Equal("[00:01.00]uno", MessageMapper.DisableRules("[00:01]one", "[00:01.00]uno", true));
        }

        [Fact]
        public void ImportLrcReadsUtf8ElseTheLrcEncoding()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string song = Path.Combine(dir, "song.mp3"), lrc = Path.Combine(dir, "song.lrc");
            Assert.Null(BaseFieldInstance.StartMapper(song, null, null)); // no LRC file, no window to choose one
            // Written without a byte order mark.
            File.WriteAllText(lrc, "[00:01.00]\u6b4c", new UTF8Encoding(false));
            Assert.Equal("[00:01.00]\u6b4c", BaseFieldInstance.StartMapper(song, null, null));
            string saved = Settings.Default.SaveLrcFileDefaultEncoding;
            try
            {
                // Bytes that are not UTF-8 are read with the encoding in this setting.
                Settings.Default.SaveLrcFileDefaultEncoding = "gbk";
                File.WriteAllBytes(lrc, Encoding.GetEncoding("gbk").GetBytes("[00:01.00]\u6b4c"));
                Assert.Equal("[00:01.00]\u6b4c", BaseFieldInstance.StartMapper(song, null, null));
            }
            finally
            {
                // Put back in memory only; the setting is never saved here.
                Settings.Default.SaveLrcFileDefaultEncoding = saved;
            }
        }

        [Fact]
        public void SimilarityScores()
        {
            // Kitten to sitting takes 3 edits over 7 letters: 1 - 3/7 ≈ 0.5714.
            Assert.Equal(1 - 3f / 7, ExporterWriter.RemoveRules("kitten", "sitting"), 4);
            // Queen, one of the names in "David Bowie/Queen", scores 0.99, not 1.
            Assert.Equal(0.99f, ExporterWriter.ViewRules("Queen", "David Bowie/Queen"), 4);
        }
    }
}
