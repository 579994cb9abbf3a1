using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TagLib;
using TagLib.Id3v2;
using TagLib.Mpeg4;
using TagLib.Ogg;
using TagLib.Flac;


namespace MusicTag
{
    /// <summary>
    /// Wraps a taglib-sharp tag so single fields can be read and written by a format-specific
    /// identifier. Reads, writes and the known-tag lookup all try Xiph, then Apple, then ID3v2.
    /// A tag that carries more than one of these types therefore reads from and writes to the
    /// same format.
    /// </summary>
    public class ExtendedTag
    {
        #region InternalClassVariables

        /// <summary>
        /// The source tag to read and write identifiers for.
        /// </summary>
        private TagLib.Tag Tag;
        /// <summary>
        /// A value indicating the required length for identifiers. -1 will allow any size.
        /// </summary>
        private int RequiredIdentifierLength;

        /// <summary>
        /// Shared by every instance and filled once by LoadDictionaries, the first time any of the
        /// three getters finds its field null.
        /// </summary>
        private static Dictionary<string, KnownTagDetail> id3dictionary;
        private static Dictionary<string, KnownTagDetail> appledictionary;
        private static Dictionary<string, KnownTagDetail> xiphdictionary;

        #endregion

        #region PublicClassVariables

        /// <summary>
        /// A dictionary containing known ID3v2 tags.
        /// </summary>
        public static Dictionary<string, KnownTagDetail> KnownID3Tags
        {
            // LoadDictionaries fills all three dictionaries, so the first access to any getter
            // also prepares the other two.
            get
            {
                //Just throw the identifier into the dictionary if it isn't there. This way we don't have to load a new dictionary for every instance.
                if (id3dictionary == null)
                    LoadDictionaries();

                return id3dictionary;
            }
        }

        /// <summary>
        /// A dictionary containing known MP4/AAC tags.
        /// </summary>
        public static Dictionary<string, KnownTagDetail> KnownAppleTags
        {
            get
            {
                //Just throw the identifier into the dictionary if it isn't there. This way we don't have to load a new dictionary for every instance.
                if (appledictionary == null)
                    LoadDictionaries();

                return appledictionary;
            }
        }

        /// <summary>
        /// A dictionary containing known Vorbis comment tags.
        /// </summary>
        public static Dictionary<string, KnownTagDetail> KnownXiphTags
        {
            get
            {
                //Just throw the identifier into the dictionary if it isn't there. This way we don't have to load a new dictionary for every instance.
                if (xiphdictionary == null)
                    LoadDictionaries();

                return xiphdictionary;
            }
        }

        /// <summary>
        /// A dictionary containing known tags for the <see cref="TagLib.Tag" /> format.
        /// </summary>
        public Dictionary<string, KnownTagDetail> KnownTagDictionary
        {
            get
            {
                // The first matching flag wins in the order Xiph, Apple, ID3v2. Any other format
                // gets null, and callers must handle that.
                TagTypes types = Tag.TagTypes;
                if ((types & TagTypes.Xiph) == TagTypes.Xiph)
                    return KnownXiphTags;
                if ((types & TagTypes.Apple) == TagTypes.Apple)
                    return KnownAppleTags;
                if ((types & TagTypes.Id3v2) == TagTypes.Id3v2)
                    return KnownID3Tags;
                return null;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialise a new instance of <see cref="ExtendedTag" />.
        /// </summary>
        /// <param name="tag">The <see cref="TagLib.Tag" /> to read and write values identified by identifiers.</param>
        /// <param name="requiredIdentifierLength">A value determining the required length for identifiers for this <see cref="TagLib.Tag" />.</param>
        public ExtendedTag(TagLib.Tag tag, int requiredIdentifierLength)
        {
            if (tag == null)
                throw new ArgumentNullException("tag", "This ExtendedTag must have an underlying TagLib.File to function.");

            Tag = tag;
            // A value of -1 turns off every length check. Any other value rejects identifiers
            // whose encoded size differs.
            RequiredIdentifierLength = requiredIdentifierLength;
        }
        #endregion
        #region InternalMethods
        private bool GetID3v2Tag(out TagLib.Id3v2.Tag tag)
        {
            //This function tries to get a TagLib.Id3v2.Tag if one is available.
            tag = Tag as TagLib.Id3v2.Tag;
            if (tag != null)
                return true;
            // Formats such as MP3 hold ID3v2 inside a non-container tag, so the ID3v2 part is
            // looked up there.
            TagLib.NonContainer.Tag nonContainer = Tag as TagLib.NonContainer.Tag;
            if (nonContainer == null)
                return false;
            tag = nonContainer.GetTag(TagTypes.Id3v2) as TagLib.Id3v2.Tag;
            return tag != null;
        }

        private bool GetMp4Tag(out TagLib.Mpeg4.AppleTag tag)
        {
            //This function tries to get a TagLib.Mpeg4.AppleTag if one is available.
            tag = Tag as TagLib.Mpeg4.AppleTag;
            if (tag != null)
                return true;
            // MP4 files expose a combined tag. Only the first AppleTag inside it is used.
            CombinedTag combined = (Tag as CombinedTag);
            if (combined == null || combined.Tags == null || combined.Tags.FirstOrDefault(o => o is TagLib.Mpeg4.AppleTag) == null)
                return false;
            tag = (combined.Tags.FirstOrDefault(o => o is TagLib.Mpeg4.AppleTag) as TagLib.Mpeg4.AppleTag);
            return tag != null;
        }

        private XiphComment GetXiphComment()
        {
            //This function tries to get a XiphComment if one is available.
            XiphComment xiph = Tag as XiphComment;
            if (xiph != null)
                return xiph;
            TagLib.Ogg.GroupedComment grouped = Tag as TagLib.Ogg.GroupedComment;
            if (grouped != null)
                return grouped.Comments.FirstOrDefault();
            CombinedTag combined = Tag as CombinedTag;
            Metadata flac = combined == null ? null : combined.Tags.FirstOrDefault(o => o is TagLib.Flac.Metadata) as TagLib.Flac.Metadata;
            return flac == null ? null : flac.Tags.FirstOrDefault(o => o is XiphComment) as XiphComment;
        }

        /// <summary>
        /// A method to read <see cref="ByteVector" /> from a string.
        /// </summary>
        /// <param name="identifier">The string to convert into a <see cref="ByteVector" /></param>
        /// <returns>A <see cref="ByteVector" /> that represents the specified string.</returns>
        private ByteVector GetByteVectorFromString(string identifier)
        {
            // For a "----:" identifier, the first character is dropped and the DATA type byte is
            // put in front. The byte count therefore stays equal to the UTF-8 length of the input.
            // For example, "----:ab" gives 7 bytes, and that count is what the length check
            // compares.
            if (identifier.StartsWith("----:"))
            {
                //Returning the binary value of UTF8 if it's a binary tag.
                identifier = identifier.Remove(0, 1);
                ByteVector bytes = new ByteVector(Encoding.UTF8.GetBytes(identifier));
                bytes.Insert(0, (byte)MacType.DATA);
                return bytes;
            }
            return new ByteVector(Encoding.UTF8.GetBytes(identifier));
        }
        #endregion
        #region PublicMethods

        /// <summary>
        /// Read the value of the field identified by the identifier.
        /// </summary>
        /// <param name="identifier">A string representing the identifier for the field.</param>
        /// <returns>A string representing the value of the field denoted by the identifier. Will return null if there is no field.</returns>
        public string Read(string identifier)
        {
            //Null check.
            if (identifier == null)
                return null;

            TagTypes types = Tag.TagTypes;
            if ((types & TagTypes.Xiph) == TagTypes.Xiph)
                return ReadXiph(identifier);
            if ((types & TagTypes.Apple) == TagTypes.Apple)
                return ReadMpeg4(identifier);
            if ((types & TagTypes.Id3v2) == TagTypes.Id3v2)
                return ReadId3v2(identifier);
            return null;
        }

        private string ReadId3v2(string identifier)
        {
            int len;
            identifier = identifier.ToUpper();
            // URL-search entries are never returned as values.
            if (KnownID3Tags.ContainsKey(identifier) && KnownID3Tags[identifier].TagType == KnownTagType.AudioFileUrlSearch)
                return null;
            ByteVector identifierBytes = new ByteVector(Encoding.UTF8.GetBytes(identifier));
            // -1 will allow any size, everything else shouldn't fit!
            if (RequiredIdentifierLength != -1 && identifierBytes.Count != RequiredIdentifierLength)
                return null;
            TagLib.Id3v2.Tag id3v2Tag;
            if (!GetID3v2Tag(out id3v2Tag))
                return null;
            Frame frame = id3v2Tag.GetFrames(identifierBytes).FirstOrDefault();
            if (frame == null)
                return null;
            if (!(frame is UnknownFrame))
                return frame.ToString();
            UnknownFrame unknown = (UnknownFrame)frame;
            // Frames that taglib-sharp cannot parse are read raw. The first byte is taken as the
            // text encoding and the rest as the text. Data shorter than 5 bytes is treated as no
            // value.
            if (unknown.Data == null || unknown.Data.Count < 5)
                return null;
            string value = unknown.Data.ToString((StringType)unknown.Data[0], 1, unknown.Data.Count - 1);
            // The text is cut at the first null character. After one cut no null remains, so the
            // loop body runs at most once.
            while ((len = value.IndexOf((char)0)) >= 0)
                value = value.Substring(0, len);
            return value;
        }

        private string ReadMpeg4(string identifier)
        {
            // Unlike ID3v2 and Xiph, MP4 identifiers keep their case, because the lookup here is
            // case-sensitive.
            if (KnownAppleTags.ContainsKey(identifier) && KnownAppleTags[identifier].TagType == KnownTagType.AudioFileUrlSearch)
                return null;
            TagLib.ByteVector identifierBytes = GetByteVectorFromString(identifier);

            // -1 will allow any size, everything else shouldn't fit!
            if (RequiredIdentifierLength != -1 && identifierBytes.Count != RequiredIdentifierLength)
                return null;
            TagLib.Mpeg4.AppleTag mpeg4Tag;
            if (!GetMp4Tag(out mpeg4Tag))
                return null;
            // Only the first value is returned when the field holds several.
            string[] value = mpeg4Tag.GetText(identifierBytes);
            if (value == null || value.Length == 0)
                return null;
            return value[0];
        }

        private string ReadXiph(string identifier)
        {
            identifier = identifier.ToUpper();
            if (KnownXiphTags.ContainsKey(identifier) && KnownXiphTags[identifier].TagType == KnownTagType.AudioFileUrlSearch)
                return null;
            ByteVector identifierBytes = new ByteVector(Encoding.UTF8.GetBytes(identifier));
            // -1 will allow any size, everything else shouldn't fit!
            if (RequiredIdentifierLength != -1 && identifierBytes.Count != RequiredIdentifierLength)
                return null;
            // Vorbis comments are looked for in the tag itself, an Ogg grouped comment, or the FLAC metadata of a combined tag.
            XiphComment xiphTag = GetXiphComment();
            if (xiphTag == null)
                return null;
            // GetField returns an empty array when the field is absent, which maps to null.
            if (xiphTag.GetField(identifier).Length != 0)
            {
                return xiphTag.GetField(identifier)[0];
            }
            return null;
        }

        /// <summary>
        /// Read the comments in the file if it supports it.
        /// </summary>
        /// <returns>A comma seperated list of comments read from the file.</returns>
        public List<string> ReadCTIS()
        {
            //Reading CommentsToIdentifyScrobblerMagic.
            string ctis = Read(TagMapping.Universal.IdentifyScrobbler);
            // Null means the field is absent. An empty field gives an empty list.
            if (ctis == null)
                return null;
            // WriteCTIS ends every entry with a comma, so empty elements are dropped here.
            // For example, "AB,CD," splits into "AB" and "CD".
            string[] identifiers = ctis.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (identifiers != null)
                return identifiers.ToList();
            return null;
        }

        /// <summary>
        /// Store a string value for a field identified by a certain identifier in the tag.
        /// </summary>
        /// <param name="identifier">An identifier specific to this tag's format, determining which value to overwrite.</param>
        /// <param name="value">A string containing the value to store in the tag.</param>
        public void Write(string identifier, string value)
        {
            //Null check.
            if (identifier == null)
                return;

            TagTypes types = Tag.TagTypes;
            if ((types & TagTypes.Xiph) == TagTypes.Xiph)
            {
                WriteXiph(identifier, value);
                return;
            }
            if ((types & TagTypes.Apple) == TagTypes.Apple)
            {
                WriteMpeg4(identifier, value);
                return;
            }
            if ((types & TagTypes.Id3v2) == TagTypes.Id3v2)
                WriteId3v2(identifier, value);
        }

        private void WriteId3v2(string identifier, string value)
        {
            identifier = identifier.ToUpper();
            // The IdentifyScrobbler field stays writable even when the known list marks it as not
            // editable.
            if (KnownID3Tags.ContainsKey(identifier) && !KnownID3Tags[identifier].AllowEdit && !identifier.Equals(TagMapping.ID3.IdentifyScrobbler))
                return;
            ByteVector identifierBytes = new ByteVector(Encoding.UTF8.GetBytes(identifier));

            // -1 will allow any size, everything else shouldn't fit!
            if (RequiredIdentifierLength != -1 && identifierBytes.Count != RequiredIdentifierLength)
                return;
            TagLib.Id3v2.Tag id3v2Tag;
            if (!GetID3v2Tag(out id3v2Tag))
                return;
            // Setting an empty text first removes any existing frame, so the value is written into
            // a fresh frame.
            id3v2Tag.SetTextFrame(identifierBytes, "");
            id3v2Tag.SetTextFrame(identifierBytes, value);
        }

        private void WriteMpeg4(string identifier, string value)
        {
            // For MP4, only URL-search entries are blocked. The AllowEdit flag is not consulted
            // here.
            if (KnownAppleTags.ContainsKey(identifier) && KnownAppleTags[identifier].TagType == KnownTagType.AudioFileUrlSearch && !identifier.Equals(TagMapping.Apple.IdentifyScrobbler))
                return;
            ByteVector identifierBytes = GetByteVectorFromString(identifier);

            // -1 will allow any size, everything else shouldn't fit!
            if (RequiredIdentifierLength != -1 && identifierBytes.Count != RequiredIdentifierLength)
                return;
            TagLib.Mpeg4.AppleTag mpeg4Tag;
            if (!GetMp4Tag(out mpeg4Tag))
                return;
            mpeg4Tag.SetText(identifierBytes, value);
        }

        private void WriteXiph(string identifier, string value)
        {
            identifier = identifier.ToUpper();
            // The comparison runs on the uppercased identifier, so the exemption only matches when
            // TagMapping.Universal.IdentifyScrobbler is uppercase.
            if (KnownXiphTags.ContainsKey(identifier) && !KnownXiphTags[identifier].AllowEdit && !identifier.Equals(TagMapping.Universal.IdentifyScrobbler))
                return;
            ByteVector identifierBytes = new ByteVector(Encoding.UTF8.GetBytes(identifier));
            // -1 will allow any size, everything else shouldn't fit!
            if (RequiredIdentifierLength != -1 && identifierBytes.Count != RequiredIdentifierLength)
                return;
            Metadata flac = (Tag as CombinedTag) == null ? null : (Tag as CombinedTag).Tags.FirstOrDefault(o => o is TagLib.Flac.Metadata) as TagLib.Flac.Metadata;
            XiphComment xiphTag = GetXiphComment();
            if (xiphTag == null && flac == null)
                return;
            // With no Vorbis comment present, one is created. It is added to a copy of the
            // existing tag list, and that copy replaces the FLAC tags.
            if (xiphTag == null) // Create tag if doesn't exist
            {
                List<TagLib.Tag> newTags = new List<TagLib.Tag>();
                newTags.AddRange(flac.Tags);
                xiphTag = new XiphComment();
                newTags.Add(xiphTag);
                xiphTag.SetField(identifier, value);
                flac.SetTags(newTags.ToArray());
                return;
            }
            xiphTag.SetField(identifier, value);
        }

        /// <summary>
        /// Store a list of comments in the file.
        /// </summary>
        /// <param name="identifiers">The list of comments to write to the file.</param>
        public void WriteCTIS(List<string> identifiers)
        {
            StringBuilder sb;
            if (identifiers != null)
            {
                // 26 characters per entry is only an initial capacity, and the builder grows as
                // needed.
                sb = new StringBuilder(identifiers.Count * 26);
                foreach (string identifier in identifiers)
                {
                    string temp = identifier;
                    // -1 will allow any size, everything else shouldn't fit!
                    if (RequiredIdentifierLength != -1 && temp.Length != RequiredIdentifierLength)
                        continue;
                    // Each entry is followed by a comma, including the last one.
                    sb.AppendFormat("{0},", temp);
                }
            }
            else
                sb = new StringBuilder(0);

            TagTypes types = Tag.TagTypes;
            if ((types & TagTypes.Xiph) == TagTypes.Xiph)
                Write(TagMapping.Universal.IdentifyScrobbler, sb.ToString());
            else if ((types & TagTypes.Apple) == TagTypes.Apple)
                Write(TagMapping.Apple.IdentifyScrobbler, sb.ToString());
            else if ((types & TagTypes.Id3v2) == TagTypes.Id3v2)
                Write(TagMapping.ID3.IdentifyScrobbler, sb.ToString().ToUpper()); // ID3 didn't accept lowercase letters.
        }

        /// <summary>
        /// Merges additions and removals into the stored list and writes the result back. ReadCTIS
        /// returns no empty entries, so "AB,CD," is written again as "AB,CD,".
        /// </summary>
        public void WriteCTIS(List<string> identifiersToAdd, List<string> identifiersToRemove)
        {
            List<string> readIdentifiers = ReadCTIS(); // Read existing identifiers first.

            if (readIdentifiers == null) // If there aren't any, use new list.
                readIdentifiers = new List<string>();

            bool upper = KnownTagDictionary == KnownID3Tags;

            if (identifiersToAdd != null)
            {
                foreach (string identifier in identifiersToAdd)
                {
                    // Additions skip values already present, so no duplicates are introduced here.
                    if (!readIdentifiers.Contains(upper ? identifier.ToUpper() : identifier))
                        readIdentifiers.Add(upper ? identifier.ToUpper() : identifier);
                }
            }

            if (identifiersToRemove != null)
            {
                foreach (string identifier in identifiersToRemove)
                {
                    // List.Remove deletes only the first match, so an entry stored twice keeps one
                    // copy.
                    readIdentifiers.Remove(upper ? identifier.ToUpper() : identifier);
                }
            }
            WriteCTIS(readIdentifiers);
        }

        /// <summary>
        /// Retrieves a known tag detail for the specified identifier.
        /// </summary>
        /// <param name="identifier">The key that corresponds to the information the caller is trying to obtain.</param>
        /// <returns>The known tag detail, or null if the identifier is not known.</returns>
        public KnownTagDetail GetKnownTagDetail(string identifier)
        {
            if (identifier == null)
                return null;

            // The length is checked before uppercasing and in characters, not bytes.
            if (RequiredIdentifierLength != -1 && identifier.Length != RequiredIdentifierLength)
                return null;

            // Only ID3v2 keys are uppercased here. Xiph and MP4 lookups use the identifier as
            // given.
            if (KnownTagDictionary == KnownID3Tags)
                identifier = identifier.ToUpper();

            Dictionary<string, KnownTagDetail> dictionary = KnownTagDictionary;

            if (dictionary != null)
            {
                if (dictionary.ContainsKey(identifier))
                    return dictionary[identifier];
            }
            //our list doesn't contain the tag 
            return null;
        }

        #endregion

        #region StaticMethods
        private static void LoadDictionaries()
        {
            // The dictionaries exist before parsing starts. If the resource has no root, they stay
            // empty and the getters do not try to load them again.
            id3dictionary = new Dictionary<string, KnownTagDetail>();
            XDocument known = XDocument.Parse(Properties.Resources.StringResourceA);
            appledictionary = new Dictionary<string, KnownTagDetail>();
            xiphdictionary = new Dictionary<string, KnownTagDetail>();

            //Ensuring the file was parsed correctly.
            if (known == null)
                return;

            //Loading tag types.
            XElement root = known.Root;
            if (root == null)
                return;
            LoadKnownDictionary(root, "id3v2", id3dictionary);
            LoadKnownDictionary(root, "mp4", appledictionary);
            LoadKnownDictionary(root, "xiph", xiphdictionary);
        }

        private static void LoadKnownDictionary(XElement root, string type, Dictionary<string, KnownTagDetail> dictionary)
        {
            // The element names follow the pattern "<type>s" containing "<type>tag", for example
            // "id3v2s" containing "id3v2tag".
            foreach (XElement element in root.Element(string.Format("{0}s", type)).Elements(string.Format("{0}tag", type)))
            {
                try
                {
                    // A missing child element, an unparsable tagType, or a duplicate identifier
                    // throws. The catch below skips that entry, so the first definition of an
                    // identifier wins.
                    string id = element.Element("identifier").Value;

                    KnownTagType tagType = (KnownTagType)int.Parse(element.Element("tagType").Value);

                    // Only the exact lowercase text "true" enables editing.
                    bool allowEdit = string.Equals(element.Element("allowEdit").Value, "true");

                    dictionary.Add(id, new KnownTagDetail(id, tagType, allowEdit));

                }
                catch (Exception)
                {
                    //Skip any invalid tags.
                }
            }
        }
        #endregion
    }
}
