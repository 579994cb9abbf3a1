using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Services;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Exporters;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Roles;
using MusicTagWinApp.Web;
using Xunit;
using DlStatus = MusicTag.Serialization.InfoDescriptor.DlStatus;

namespace MusicTagWinApp.Tests
{
    /// <summary>
    /// Starts stubs/WebServer on a free port over a catalogue of its own and points the program's
    /// web sources at it.
    /// </summary>
    public sealed class WebServerFixture : IDisposable
    {
        /// <summary>
        /// Each fixture gets its own folder, which Dispose deletes.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "webcat-" + Guid.NewGuid().ToString("N"));
        public readonly byte[] Cover;
        public readonly string BaseUrl;
        private readonly Process server;

        public WebServerFixture()
        {
            Directory.CreateDirectory(Folder);
            // A 4×4 PNG with one red pixel. Downloaded covers are compared with Cover byte for
            // byte.
            using (var bitmap = new Bitmap(4, 4))
            using (var stream = new MemoryStream())
            {
                bitmap.SetPixel(1, 1, Color.Red);
                bitmap.Save(stream, ImageFormat.Png);
                Cover = stream.ToArray();
            }
            File.WriteAllBytes(Path.Combine(Folder, "c.png"), Cover);
            // Song 8 has an empty lyric and no duration. Auto match relies on it to leave that
            // file's lyric empty.
            File.WriteAllText(Path.Combine(Folder, "catalogue.json"), @"[
 {""id"": 7, ""title"": ""Morning Light"", ""artist"": ""Test Band"", ""album"": ""Test Album"", ""year"": ""2011"", ""track"": 2, ""disc"": 1,
  ""duration"": 200, ""lyric"": ""[00:01.00]first line\n[00:04.00]second line\n"", ""cover"": ""c.png""},
 {""id"": 8, ""title"": ""Other Song"", ""artist"": ""Someone Else"", ""album"": ""Another Album"", ""year"": ""1999"", ""track"": 1, ""lyric"": """", ""cover"": ""c.png""}]");
            // The server serves version.txt, and the update-check test overwrites it through
            // SetVersion.
            SetVersion("1.0.0.0");
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output folder until the stubs folder is found. If none exists,
            // GetDirectoryName eventually returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "WebServer", "webserver.py")))
                dir = Path.GetDirectoryName(dir);
            // Port 0 makes the server take a free port. It prints its base URL as the first line
            // on stdout.
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "WebServer", "webserver.py") + "\" \"" + Folder + "\" 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Stderr is read and dropped so that a full pipe never blocks the server.
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            // Blocks until the server has printed its URL.
            BaseUrl = server.StandardOutput.ReadLine();
        }

        public void SetVersion(string version) => File.WriteAllText(Path.Combine(Folder, "version.txt"), version);

        public void Dispose()
        {
            // The server is killed before its folder is deleted.
            server.Kill();
            Directory.Delete(Folder, true);
        }
    }

    public class WebTests : IClassFixture<WebServerFixture>
    {
        private readonly WebServerFixture web;
        /// <summary>
        /// Never cancelled. It only satisfies the search methods' token parameter.
        /// </summary>
        private readonly CancellationTokenSource cts = new CancellationTokenSource();

        public WebTests(WebServerFixture web)
        {
            this.web = web;
            // Set for each test: other tests reload the settings, which drops it.
            Properties.Settings.Default["WebBaseUrl"] = web.BaseUrl;
        }

        private static ExceptionDescriptor Song(string title, string artist, string album = "", string comment = "")
            => new ExceptionDescriptor(null, title, artist, album, comment);

        [Theory]
        [InlineData(SOURCE.Music163)]
        [InlineData(SOURCE.QQ)]
        [InlineData(SOURCE.Xiami)]
        [InlineData(SOURCE.Kugou)]
        [InlineData(SOURCE.Kuwo)]
        [InlineData(SOURCE.MiniLyrics)]
        public void LyricSourceFindsTheLyricOrNothing(SOURCE source)
        {
            var found = PrinterField.SearchLyrics(source, false, Song("Morning Light", "Test Band"), int.MaxValue, new List<GlobalDescriptorAdapter>(), 0, cts, false);
            Assert.Equal("Morning Light", found.Single().GetTitle());
            Assert.Contains("[00:04.00]second line", found.Single().Lyric);
            // A title that is not in the catalogue gives an empty result, not null.
            Assert.Empty(PrinterField.SearchLyrics(source, false, Song("Nothing Like It", "Test Band"), int.MaxValue, new List<GlobalDescriptorAdapter>(), 0, cts, false));
        }

        [Theory]
        [InlineData(SOURCE.Music163)]
        [InlineData(SOURCE.QQ)]
        [InlineData(SOURCE.Kuwo)]
        [InlineData(SOURCE.ITunes)]
        [InlineData(SOURCE.Lastfm)]
        [InlineData(SOURCE.Vgmdb)]
        [InlineData(SOURCE.Brainz)]
        public void TagSourceFindsTheSongAndItsCoverOrNothing(SOURCE source)
        {
            var found = CreatorListenerMock.SearchSource(source, false, new List<TokenSystemRole>(), 0, Song("Morning Light", "Test Band", "Test Album"), cts).ToList();
            CreatorListenerMock.RankCandidates(found, Song("Morning Light", "Test Band", "Test Album"));
            // After ranking, the catalogue match must come first. For Lastfm the title is not
            // checked.
            Assert.Equal(("Test Band", "Test Album"), (found[0].Artist, found[0].Album));
            if (source != SOURCE.Lastfm)
                Assert.Equal("Morning Light", found[0].Title);
            string path = Path.Combine(web.Folder, "got-" + source);
            // The download's first item must be END, and the saved file must equal the served
            // cover.
            Assert.Equal(DlStatus.END, found[0].GetCover().NewAccount()(cts, path, 100000).Item1);
            Assert.Equal(web.Cover, File.ReadAllBytes(path));
            Assert.Empty(CreatorListenerMock.SearchSource(source, false, new List<TokenSystemRole>(), 0, Song("Nothing Like It", "Nobody", "Zzyzx"), cts));
        }

        [Fact]
        public void CombinationTagsGiveYearAndLyricOfTheChosenCandidate()
        {
            var song = Song("Morning Light", "Test Band", "Test Album");
            var found = new List<TokenSystemRole>();
            found.AddRange(CreatorListenerMock.SearchSource(SOURCE.QQ, false, found, 0, song, cts));
            found.AddRange(CreatorListenerMock.SearchSource(SOURCE.QQ, false, found, 1, song, cts));
            Assert.Single(found); // the second search leaves out what the first found
            // The QQ result carries no year until PrepareObject looks it up, which returns the
            // catalogue's "2011".
            Assert.Null(found[0].GetYear());
            Assert.Equal("2011", CreatorListenerMock.PrepareObject(found[0], cts));
            Assert.Contains("first line", found[0].GetLyric().ReflectAccount()(cts).Lyric);
        }

        [Fact]
        public void A163KeyInTheCommentLooksTheSongUpById()
        {
            // The plain text names id 7 while the song's title is changed below, so a hit can only
            // come from the id.
            byte[] plain = Encoding.UTF8.GetBytes("music:{\"musicId\":7,\"musicName\":\"Morning Light\",\"artist\":[[\"Test Band\",1]],\"album\":\"Test Album\"}");
            string key;
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                // ECB with a 16-byte ASCII key, matching AES-128's key size.
                aes.Key = Encoding.ASCII.GetBytes("#14ljk_!\\]&0U<'(");
                using (var encryptor = aes.CreateEncryptor())
                    key = Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
            var song = Song("Renamed Title", "", "", "163 key(Don't modify):" + key);
            // The comment is read when the descriptor is built, and Item1 holds the id 7.
            Assert.Equal(7L, song.CancelAccount.Item1);
            var found = PrinterField.SearchLyrics(SOURCE.Music163, true, song, int.MaxValue, new List<GlobalDescriptorAdapter>(), 0, cts, false);
            Assert.Equal("7", found.Single().GetId());
        }

        /// <summary>
        /// Help › Check for new version against the served version page: "up to date" for the
        /// program's own version; a newer one is offered, and answering No skips that version.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UpdateCheckSaysUpToDateOrOffersTheNewerVersion(bool newer)
        {
            // When not newer, the served version equals the program's own, so the check should say
            // it is up to date.
            web.SetVersion(newer ? "99.0.0.0" : AccountGlobalService.InitToken());
            Properties.Settings.Default.IgnoreCheckSpecAppVersion = "";
            // The check shows a modal box, so it runs on another thread. The test polls
            // Application.OpenForms for the caption for up to 200 × 100 ms = 20 s.
            Task.Run(() => AccountGlobalService.ConcatToken(false, () => { }));
            string caption = newer ? Properties.Resources.Confirm : Properties.Resources.Information;
            Form box = null;
            for (int i = 0; i < 200 && box == null; i++)
            {
                Thread.Sleep(100);
                box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption);
            }
            Assert.NotNull(box);
            // The result is set on the box's own thread, which closes it.
            box.Invoke(new Action(() => box.DialogResult = newer ? DialogResult.No : DialogResult.OK));
            // The skipped version is saved on the other thread after the box closes, so the test
            // waits up to 50 × 100 ms = 5 s.
            for (int i = 0; i < 50 && newer && Properties.Settings.Default.IgnoreCheckSpecAppVersion == ""; i++)
                Thread.Sleep(100);
            Assert.Equal(newer ? "99.0.0.0" : "", Properties.Settings.Default.IgnoreCheckSpecAppVersion);
            // Cleared so that later runs start with no version skipped.
            Properties.Settings.Default.IgnoreCheckSpecAppVersion = "";
        }

        /// <summary>
        /// Batch › Auto match tags over two files: the dialog's write-mode boxes sit on their cells,
        /// OK keeps the conditions, and the run saves album, cover (tag and file) and lyric.
        /// </summary>
        [Fact]
        public void AutoMatchTagsSavesTagsCoverAndLyricOfEachFile()
        {
            // A history database of its own, so runs never share history.
            WrapperTagListener.m_PathTag = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N") + ".db");
            string dir = Directory.CreateDirectory(Path.Combine(web.Folder, "auto")).FullName;
            string[] paths = new[] { ("a.mp3", "Morning Light", "Test Band"), ("b.mp3", "Other Song", "Someone Else") }.Select(f =>
            {
                string path = Path.Combine(dir, f.Item1);
                File.WriteAllBytes(path, Enumerable.Range(0, 40).SelectMany(i => new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413])).ToArray());
                using (var state = new MusicTag.States.ConfigDescriptorState(path))
                {
                    state["title"] = f.Item2;
                    state["artist"] = f.Item3;
                    Assert.True(state.SaveChanges());
                }
                return path;
            }).ToArray();
            // Saved before the dialog is made, so the dialog opens with these write modes.
            Properties.Settings.Default.AutoMatchTagsCondition = "{\"cover\":{\"Item1\":\"SaveToTagAndFile\",\"Item2\":false},\"lyrics\":{\"Item1\":\"SaveToTag\",\"Item2\":false},\"album\":{\"Item1\":\"SaveToTag\",\"Item2\":false}}";
            var dialog = new InterceptorDescriptorAdapter();
            var list = (ListView)dialog.Controls.Find("listView1", true).Single();
            var cell = list.Items[0].SubItems["writemode"];
            bool placed = false;
            int ticks = 0;
            // The timer ticks inside ShowDialog's modal loop. It presses OK once the box sits in
            // its cell, or after 50 × 100 ms = 5 s, so the test never hangs.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Control box = ((UtilsTagListener)cell).GetQueue();
                placed = box.Visible && cell.Bounds.Contains(box.Location);
                if (placed || ++ticks == 50)
                {
                    timer.Stop();
                    ((Button)dialog.Controls.Find("btnOK", true).Single()).PerformClick();
                }
            };
            timer.Start();
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            Assert.True(placed);
            // The run goes on on this thread's message loop, as on the main form.
            UiThread.Use();
            var progress = new MerchantSystemContainer(null);
            dialog.MatchFiles(paths, progress, false, r => { });
            progress.CheckSystem();
            foreach (var (path, album, lyric) in new[] { (paths[0], "Test Album", "second line"), (paths[1], "Another Album", null) })
                using (var state = new MusicTag.States.ConfigDescriptorState(path))
                {
                    state.ReadTextFields();
                    state.ReadLyrics();
                    state.ReadAllPictures();
                    Assert.Equal(album, state.GetText("album"));
                    // When lyric is null, "\0" is searched for. Tag text without a NUL gives
                    // false, which matches the expected empty lyric.
                    Assert.Equal(lyric != null, (state.GetText("lyrics") ?? "").Contains(lyric ?? "\0"));
                    Assert.Single((List<MusicTag.States.ConfigDescriptorState.TestsRegistry>)state["allpicturedata"]);
                    // Exactly one non-mp3 file shares the song's base name: the cover saved beside
                    // it.
                    Assert.Single(Directory.GetFiles(dir, Path.GetFileNameWithoutExtension(path) + ".*").Where(f => !f.EndsWith(".mp3")));
                }
        }

        [Fact]
        public void SourceOrderAndFlagsComeBackFromTheSetting()
        {
            var sources = GlobalDescriptorAdapter.InstantiateComparator();
            // 9 - Order reverses the order and every flag is flipped, so the saved setting differs
            // from the defaults.
            sources.ForEach(s => { s.Order = 9 - s.Order; s.Enabled = !s.Enabled; });
            GlobalDescriptorAdapter.SearchComparator();
            var restarted = new List<SourceItem> { new SourceItem(SOURCE.Music163, 0, true), new SourceItem(SOURCE.QQ, 1, true), new SourceItem(SOURCE.Kugou, 3, true), new SourceItem(SOURCE.Kuwo, 3) };
            // The saved setting is applied onto this list. It must then sort to the same sources
            // and flags as the live list.
            SourceItem.JsonToSourceItemList(Properties.Settings.Default.LyricInfo_SourceItemList, restarted);
            Assert.Equal(GlobalDescriptorAdapter.NewComparator().Select(s => (s.Src, s.Enabled)), SourceItem.GetSortedSourceItemList(restarted).Select(s => (s.Src, s.Enabled)));
            // 9 - (9 - x) = x, so applying the same change again restores the shared list for
            // other tests.
            sources.ForEach(s => { s.Order = 9 - s.Order; s.Enabled = !s.Enabled; });
        }
    }
}
