using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TagLib;

namespace MusicTag.States
{
    /// <summary>
    /// Tags of one audio file, read through TagLib. The Read steps read groups of values into the
    /// key map, the indexer gives and takes them, and SaveChanges writes back the ones that
    /// differ from the file. The key map stays readable after Dispose.
    /// </summary>
    internal class ConfigDescriptorState : IDisposable
    {
        /// <summary>
        /// One picture of the tag: data, size, MIME type, picture type text and the flag the picture
        /// checks set when the picture cannot be used.
        /// </summary>
        public class TestsRegistry
        {
            public byte[] Data;
            public int Width;
            public int Height;
            public string MimeType;
            public string TypeName;
            public bool ConvertFailed;
        }

        private static readonly string[] m_TextRegistry = { "title", "artist", "album", "year", "trackstr", "discstr", "genre", "albumartist", "composer", "lyricist", "comment" };
        private static readonly Encoding _LatinRegistry = Encoding.GetEncoding("iso-8859-1");

        private readonly Dictionary<string, object> m_ValueRegistry = new Dictionary<string, object>();
        private TagLib.File _FileRegistry;
        private readonly bool m_LoadedRegistry;
        private string _MessageRegistry;
        private bool m_BrokenRegistry;

        public ConfigDescriptorState(string path)
        {
            m_ValueRegistry["filepath"] = path;
            try
            {
                _FileRegistry = TagLib.File.Create(path);
                m_LoadedRegistry = true;
            }
            catch (Exception ex)
            {
                _MessageRegistry = ex.Message;
            }
        }

        public object this[string key]
        {
            get => m_ValueRegistry.TryGetValue(key, out var value) ? value : null;
            set => m_ValueRegistry[key] = value;
        }

        /// <summary>True when TagLib opened the file; stays true after Dispose.</summary>
        public bool IsOpened() => m_LoadedRegistry;

        /// <summary>The reason of the last failure to open, read or save, or null.</summary>
        public string GetError() => _MessageRegistry;

        /// <summary>True when a read step failed after the file was opened.</summary>
        public bool HasReadError() => m_BrokenRegistry;

        public string GetPath() => (string)m_ValueRegistry["filepath"];

        public bool TryGetValue(string key, out object value) => m_ValueRegistry.TryGetValue(key, out value);

        /// <summary>The value of a key as display text; the duration is formatted.</summary>
        public string GetText(string key)
        {
            object value = this[key];
            return key == "durationinms" && value is int ms ? FormatDuration(ms) : value?.ToString();
        }

        /// <summary>Reads the text fields and the tag types present on disk.</summary>
        public void ReadTextFields() => ReadStep(() =>
        {
            foreach (string key in m_TextRegistry)
                m_ValueRegistry[key] = ReadText(key);
            TagTypes types = _FileRegistry.TagTypesOnDisk;
            m_ValueRegistry["tagtypes"] = types == TagTypes.None ? "" : types.ToString();
        });

        /// <summary>Reads the lyrics.</summary>
        public void ReadLyrics() => ReadStep(() => m_ValueRegistry["lyrics"] = ReadText("lyrics"));

        /// <summary>Reads the audio properties.</summary>
        public void ReadAudioProperties() => ReadStep(() =>
        {
            Properties p = _FileRegistry.Properties;
            m_ValueRegistry["durationinms"] = (int)p.Duration.TotalMilliseconds;
            m_ValueRegistry["bitrate"] = p.AudioBitrate;
            m_ValueRegistry["samplerate"] = p.AudioSampleRate;
            m_ValueRegistry["channels"] = p.AudioChannels;
        });

        /// <summary>Reads the codec description and returns it.</summary>
        public string ReadCodec()
        {
            ReadStep(() => m_ValueRegistry["codec"] = _FileRegistry.Properties.Description);
            return this["codec"] as string;
        }

        /// <summary>
        /// Reads whether the file has a picture; without onlyFlag also the data of the front
        /// cover, or of the first picture.
        /// </summary>
        public void ReadCover(bool onlyFlag) => ReadStep(() =>
        {
            IPicture[] pictures = _FileRegistry.Tag.Pictures;
            m_ValueRegistry["haspicture"] = pictures.Length > 0;
            if (!onlyFlag && pictures.Length > 0)
                m_ValueRegistry["picturedata"] = (pictures.FirstOrDefault(p => p.Type == PictureType.FrontCover) ?? pictures[0]).Data.Data;
        });

        /// <summary>Reads every picture into "allpicturedata".</summary>
        public void ReadAllPictures() => ReadStep(() =>
        {
            IPicture[] pictures = _FileRegistry.Tag.Pictures;
            m_ValueRegistry["haspicture"] = pictures.Length > 0;
            m_ValueRegistry["allpicturedata"] = pictures.Select(p => new TestsRegistry
            {
                Data = p.Data.Data,
                MimeType = p.MimeType,
                TypeName = TypeText(p.Type)
            }).ToList();
        });

        /// <summary>
        /// Writes the text fields, lyrics and pictures whose values differ from the file. True when
        /// the file was changed; false when nothing differed or the save failed (see GetError).
        /// </summary>
        public bool SaveChanges()
        {
            try
            {
                bool changed = false;
                foreach (string key in m_TextRegistry.Append("lyrics").Where(m_ValueRegistry.ContainsKey))
                {
                    string value = this[key] as string ?? "";
                    if (value != ReadText(key))
                    {
                        WriteText(key, value);
                        changed = true;
                    }
                }
                if (this["allpicturedata"] is List<TestsRegistry> pictures && !SamePictures(pictures))
                {
                    _FileRegistry.Tag.Pictures = pictures.Select(ToPicture).ToArray();
                    changed = true;
                }
                if (changed)
                    _FileRegistry.Save();
                return changed;
            }
            catch (Exception ex)
            {
                _MessageRegistry = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Removes every tag from the file. True when the file had tags and was saved; false when it
        /// had none or the save failed (see GetError).
        /// </summary>
        public bool ResetRegistry()
        {
            try
            {
                if (_FileRegistry.TagTypesOnDisk == TagTypes.None)
                    return false;
                _FileRegistry.RemoveTags(TagTypes.AllTags);
                _FileRegistry.Save();
                return true;
            }
            catch (Exception ex)
            {
                _MessageRegistry = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Decodes a text again with the named code page, for text that was read as Latin-1 (ID3v1,
        /// ID3v2 Latin-1 frames). Text holding characters beyond Latin-1 was not read that way and
        /// comes back unchanged. With no text, the value read for the key is used.
        /// </summary>
        public string Redecode(string key, string encoding, string text)
        {
            text = text ?? GetText(key) ?? "";
            if (text.Any(c => c > '\u00FF'))
                return text;
            return Encoding.GetEncoding(encoding).GetString(_LatinRegistry.GetBytes(text));
        }

        /// <summary>Duration text: "mm:ss", or "h:mm:ss" from one hour on.</summary>
        public static string FormatDuration(long ms)
        {
            TimeSpan t = TimeSpan.FromMilliseconds(ms);
            return t.TotalHours >= 1 ? $"{(long)t.TotalHours}:{t:mm\\:ss}" : $"{t:mm\\:ss}";
        }

        /// <summary>The picture type texts, e.g. "Front Cover".</summary>
        public static IEnumerable<string> PictureTypeTexts() => Enum.GetValues(typeof(PictureType)).Cast<PictureType>().Select(TypeText);

        /// <summary>The MIME types a picture may keep without being converted.</summary>
        public static List<string> AcceptedMimeTypes() => new List<string> { "image/jpeg", "image/png" };

        /// <summary>
        /// Decodes the picture data and fills in width, height and MIME type. Null when the data is
        /// not a picture.
        /// </summary>
        public static Image DecodePicture(TestsRegistry picture)
        {
            try
            {
                Image image = Image.FromStream(new MemoryStream(picture.Data));
                picture.Width = image.Width;
                picture.Height = image.Height;
                picture.MimeType = ImageCodecInfo.GetImageDecoders().FirstOrDefault(c => c.FormatID == image.RawFormat.Guid)?.MimeType;
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Dispose()
        {
            _FileRegistry?.Dispose();
            _FileRegistry = null;
        }

        private void ReadStep(Action step)
        {
            try
            {
                step();
            }
            catch (Exception ex)
            {
                _MessageRegistry = ex.Message;
                m_BrokenRegistry = true;
            }
        }

        private static string TypeText(PictureType type) => Regex.Replace(type.ToString(), "(?<=[a-z])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");

        private static string Join(string[] values) => string.Join("; ", values);

        private static string[] Split(string value) => value.Split(';').Select(s => s.Trim()).Where(s => s != "").ToArray();

        private static string Pair(uint number, uint count) => number == 0 ? "" : count == 0 ? number.ToString() : number + "/" + count;

        private static uint Number(string value) => uint.TryParse(new string(value.Trim().TakeWhile(char.IsDigit).ToArray()), out uint n) ? n : 0;

        /// <summary>The single tags of the file (a combined tag is opened up).</summary>
        private IEnumerable<Tag> Tags(Tag tag) => tag is CombinedTag combined ? combined.Tags.Where(t => t != null).SelectMany(Tags) : new[] { tag };

        private string ReadText(string key)
        {
            Tag tag = _FileRegistry.Tag;
            switch (key)
            {
                case "title": return tag.Title ?? "";
                case "artist": return Join(tag.Performers);
                case "album": return tag.Album ?? "";
                case "year": return tag.Year == 0 ? "" : tag.Year.ToString();
                case "trackstr": return Pair(tag.Track, tag.TrackCount);
                case "discstr": return Pair(tag.Disc, tag.DiscCount);
                case "genre": return Join(tag.Genres);
                case "albumartist": return Join(tag.AlbumArtists);
                case "composer": return Join(tag.Composers);
                case "comment": return tag.Comment ?? "";
                case "lyrics": return tag.Lyrics ?? "";
                default: // "lyricist"
                    return Tags(tag).Select(Lyricist).FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? "";
            }
        }

        private void WriteText(string key, string value)
        {
            Tag tag = _FileRegistry.Tag;
            string[] parts = value.Split('/');
            switch (key)
            {
                case "title": tag.Title = value; break;
                case "artist": tag.Performers = Split(value); break;
                case "album": tag.Album = value; break;
                case "year": tag.Year = Number(value); break;
                case "trackstr": tag.Track = Number(parts[0]); tag.TrackCount = parts.Length > 1 ? Number(parts[1]) : 0; break;
                case "discstr": tag.Disc = Number(parts[0]); tag.DiscCount = parts.Length > 1 ? Number(parts[1]) : 0; break;
                case "genre": tag.Genres = Split(value); break;
                case "albumartist": tag.AlbumArtists = Split(value); break;
                case "composer": tag.Composers = Split(value); break;
                case "comment": tag.Comment = value; break;
                case "lyrics": tag.Lyrics = value; break;
                default: // "lyricist"
                    foreach (Tag single in Tags(tag))
                        Lyricist(single, value);
                    break;
            }
        }

        /// <summary>The lyricist, which TagLib's common tag does not carry: one field per format.</summary>
        private static string Lyricist(Tag tag)
        {
            switch (tag)
            {
                case TagLib.Id3v2.Tag id3: return id3.GetTextAsString("TEXT");
                case TagLib.Ogg.XiphComment xiph: return xiph.GetFirstField("LYRICIST");
                case TagLib.Ape.Tag ape: return ape.GetItem("Lyricist")?.ToString();
                case TagLib.Mpeg4.AppleTag apple: return apple.GetDashBox("com.apple.iTunes", "LYRICIST");
                case TagLib.Asf.Tag asf: return asf.GetDescriptorString("WM/Writer");
                default: return null;
            }
        }

        private static void Lyricist(Tag tag, string value)
        {
            switch (tag)
            {
                case TagLib.Id3v2.Tag id3: id3.SetTextFrame("TEXT", value); break;
                case TagLib.Ogg.XiphComment xiph: xiph.SetField("LYRICIST", value); break;
                case TagLib.Ape.Tag ape: ape.SetValue("Lyricist", value); break;
                case TagLib.Mpeg4.AppleTag apple: apple.SetDashBox("com.apple.iTunes", "LYRICIST", value); break;
                case TagLib.Asf.Tag asf: asf.SetDescriptorString(value, "WM/Writer"); break;
            }
        }

        private bool SamePictures(List<TestsRegistry> pictures)
        {
            IPicture[] current = _FileRegistry.Tag.Pictures;
            return current.Length == pictures.Count && current.Zip(pictures, (c, p) =>
                TypeText(c.Type) == p.TypeName && c.Data.Data.SequenceEqual(p.Data)).All(same => same);
        }

        private static IPicture ToPicture(TestsRegistry picture)
        {
            if (picture.MimeType == null)
                DecodePicture(picture)?.Dispose();
            return new Picture(new ByteVector(picture.Data))
            {
                Type = Enum.TryParse(picture.TypeName?.Replace(" ", ""), out PictureType type) ? type : PictureType.FrontCover,
                MimeType = picture.MimeType
            };
        }
    }
}
