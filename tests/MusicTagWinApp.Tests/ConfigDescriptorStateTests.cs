using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using MusicTag.States;
using Xunit;

namespace MusicTagWinApp.Tests
{
    public class ConfigDescriptorStateTests
    {
        private static string NewFile(string ext, byte[] data)
        {
            string path = Path.Combine(Path.GetTempPath(), "cds-" + Guid.NewGuid().ToString("N") + ext);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>40 MPEG-1 Layer III frames (128 kbps, 44.1 kHz, about one second).</summary>
        private static string Mp3()
        {
            var data = new List<byte>();
            for (int i = 0; i < 40; i++)
                data.AddRange(new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]));
            return NewFile(".mp3", data.ToArray());
        }

        /// <summary>"fLaC", a last STREAMINFO block (44.1 kHz, stereo, 16 bit, 44100 samples) and one frame header.</summary>
        private static string Flac()
        {
            var info = new byte[34];
            info[0] = info[2] = 0x10;
            // STREAMINFO packs the rate, channels − 1 and bits − 1 above a 36-bit sample count; 1
            // means stereo, 15 means 16 bit.
            ulong packed = (44100UL << 44) | (1UL << 41) | (15UL << 36) | 44100UL;
            for (int i = 0; i < 8; i++)
                info[10 + i] = (byte)(packed >> (56 - 8 * i));
            // 0x80 marks the block as the last one; 34 is its length.
            return NewFile(".flac", Encoding.ASCII.GetBytes("fLaC").Concat(new byte[] { 0x80, 0, 0, 34 }).Concat(info)
                .Concat(new byte[] { 0xFF, 0xF8, 0x69, 0x08, 0, 0, 0, 0 }).ToArray());
        }

        [Fact]
        public void SaveWritesChangedFieldsAndLyricsAndRemoveClearsTags()
        {
            string path = Mp3();
            using (var state = new ConfigDescriptorState(path))
            {
                Assert.True(state.IsOpened());
                state.ReadTextFields();
                state.ReadLyrics();
                state.ReadAudioProperties();
                // About 1.04 s shows as 00:01.
                Assert.Equal("00:01", state.GetText("durationinms"));
                state["title"] = "Song";
                // A value separated by "; " is stored as several performers.
                state["artist"] = "A; B";
                // "track/total" fills both Track and TrackCount.
                state["trackstr"] = "3/12";
                state["lyricist"] = "Writer";
                state["lyrics"] = "[00:01.00]la\n[00:02.00]lu";
                Assert.True(state.SaveChanges());
            }
            using (var file = TagLib.File.Create(path))
            {
                Assert.Equal("Song", file.Tag.Title);
                Assert.Equal(new[] { "A", "B" }, file.Tag.Performers);
                Assert.Equal(3u, file.Tag.Track);
                Assert.Equal(12u, file.Tag.TrackCount);
                Assert.Equal("[00:01.00]la\n[00:02.00]lu", file.Tag.Lyrics);
            }
            using (var state = new ConfigDescriptorState(path))
            {
                state.ReadTextFields();
                Assert.Equal("Writer", state["lyricist"]);
                // The same value again changes nothing, so nothing is saved.
                state["title"] = "Song";
                Assert.False(state.SaveChanges());
                // ResetRegistry removes every tag, so no tag type is left on disk.
                Assert.True(state.ResetRegistry());
            }
            using (var file = TagLib.File.Create(path))
                Assert.Equal(TagLib.TagTypes.None, file.TagTypesOnDisk);
        }

        [Fact]
        public void PictureAddedIsExtractedByteIdenticalAndCanBeRemoved()
        {
            string path = Flac();
            byte[] png;
            using (var bitmap = new Bitmap(3, 2))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }
            using (var state = new ConfigDescriptorState(path))
            {
                state.ReadAllPictures();
                // A FLAC without pictures gives an empty list, not null.
                Assert.Empty((List<ConfigDescriptorState.TestsRegistry>)state["allpicturedata"]);
                state["allpicturedata"] = new List<ConfigDescriptorState.TestsRegistry> { new ConfigDescriptorState.TestsRegistry { Data = png, TypeName = "Front Cover" } };
                Assert.True(state.SaveChanges());
            }
            using (var state = new ConfigDescriptorState(path))
            {
                state.ReadCover(false);
                state.ReadAllPictures();
                Assert.Equal(png, (byte[])state["picturedata"]);
                var picture = ((List<ConfigDescriptorState.TestsRegistry>)state["allpicturedata"]).Single();
                Assert.Equal(png, picture.Data);
                Assert.Equal("Front Cover", picture.TypeName);
                Assert.NotNull(ConfigDescriptorState.DecodePicture(picture));
                Assert.Equal(("image/png", 3, 2), (picture.MimeType, picture.Width, picture.Height));
                // An empty list removes every picture.
                state["allpicturedata"] = new List<ConfigDescriptorState.TestsRegistry>();
                Assert.True(state.SaveChanges());
            }
            using (var file = TagLib.File.Create(path))
                Assert.Empty(file.Tag.Pictures);
        }

        [Fact]
        public void TextNotReadAsLatin1StaysAsItIsOnReDecoding()
        {
            using (var state = new ConfigDescriptorState(Mp3()))
                Assert.Equal("中文标题", state.Redecode("title", "GBK", "中文标题"));
        }

        [Fact]
        public void UnreadableFileIsReportedThroughTheResults()
        {
            using (var state = new ConfigDescriptorState(NewFile(".mp3", Encoding.ASCII.GetBytes("not audio"))))
            {
                // A file TagLib cannot parse is not opened, gives an error text and saves nothing.
                Assert.False(state.IsOpened());
                Assert.False(string.IsNullOrWhiteSpace(state.GetError()));
                Assert.False(state.SaveChanges());
            }
        }

        [Fact]
        public void DurationTextShowsHoursOnlyFromOneHour()
        {
            // 65000 ms is 1 min 5 s, shown as minutes and seconds; 3723000 ms is 1 h 2 min 3 s, so
            // the hour appears, without a leading zero.
            Assert.Equal("01:05", ConfigDescriptorState.FormatDuration(65000));
            Assert.Equal("1:02:03", ConfigDescriptorState.FormatDuration(3723000));
        }
    }
}
