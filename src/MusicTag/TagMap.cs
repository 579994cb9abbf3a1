using System.Collections.Generic;

namespace MusicTag
{
    /// <summary>
    /// The values to write into a file: the stored match, its artwork and its custom tags. A file
    /// name parse fills only title, artist, album and the track numbers.
    /// </summary>
    public class TagMap
    {
        public string Title { get; set; }
        public string Artist { get; set; }
        public string Album { get; set; }
        public uint? TrackNumber { get; set; }
        public uint? TrackCount { get; set; }
        /// <summary>
        /// Null when artwork was not asked for; empty when none is stored.
        /// </summary>
        public byte[] ArtworkBytes { get; set; }
        public List<CustomTagValue> CustomTagValues { get; set; }

        /// <summary>
        /// The stored match the map was made from, with every field; null for a parsed file name.
        /// </summary>
        internal TagLib.Tag SourceTag { get; private set; }

        public TagMap()
        {
        }

        public TagMap(TagLib.Tag tag)
        {
            SourceTag = tag;
            Title = tag.Title;
            Artist = tag.FirstPerformer;
            Album = tag.Album;
            if (tag.Track != 0)
                TrackNumber = tag.Track;
            if (tag.TrackCount != 0)
                TrackCount = tag.TrackCount;
        }
    }

    /// <summary>
    /// Writes a TagMap into an audio file with TagLib.
    /// </summary>
    internal static class TagWriter
    {
        /// <param name="clearFirst">Empties the file's tags before writing, so only the map's values remain.</param>
        internal static void PopulateTagToMp3File(TagMap map, string filePath, bool clearFirst)
        {
            using (TagLib.File file = TagLib.File.Create(filePath))
            {
                if (clearFirst)
                    file.ClearTag();

                TagLib.Tag tag = file.Tag;
                // Only the fields the stored match holds are written; the file's others stay.
                TagLib.Tag stored = map.SourceTag;
                if (stored != null)
                {
                    tag.AlbumArtists = stored.AlbumArtists;
                    tag.Genres = stored.Genres;
                    tag.Composers = stored.Composers;
                    tag.Comment = stored.Comment;
                    tag.Lyrics = stored.Lyrics;
                    tag.Copyright = stored.Copyright;
                    tag.Year = stored.Year;
                    tag.Disc = stored.Disc;
                    tag.DiscCount = stored.DiscCount;
                    tag.BeatsPerMinute = stored.BeatsPerMinute;
                    tag.MusicBrainzTrackId = stored.MusicBrainzTrackId;
                    tag.MusicBrainzReleaseId = stored.MusicBrainzReleaseId;
                }
                tag.Title = map.Title;
                tag.Performers = string.IsNullOrEmpty(map.Artist) ? new string[0] : new[] { map.Artist };
                tag.Album = map.Album;
                tag.Track = map.TrackNumber ?? 0;
                tag.TrackCount = map.TrackCount ?? 0;

                // No artwork asked for (null) leaves the file's pictures; asked for but none
                // stored, as after Remove, clears them.
                if (map.ArtworkBytes != null && map.ArtworkBytes.Length > 0)
                {
                    TagLib.Picture picture = new TagLib.Picture(new TagLib.ByteVector(map.ArtworkBytes));
                    // Stored artwork is JPEG; a file's own cover keeps its bytes, whose type
                    // TagLib reads where it can.
                    if (picture.Type == TagLib.PictureType.NotAPicture)
                        picture.MimeType = "image/jpeg";
                    picture.Type = TagLib.PictureType.FrontCover;
                    tag.Pictures = new TagLib.IPicture[] { picture };
                }
                else if (map.ArtworkBytes != null)
                    tag.Pictures = new TagLib.IPicture[0];

                if (map.CustomTagValues != null && map.CustomTagValues.Count > 0)
                {
                    ExtendedTag extended = file.GetExtendedTag();
                    List<string> added = new List<string>();
                    List<string> removed = new List<string>();
                    foreach (CustomTagValue value in map.CustomTagValues)
                    {
                        extended.Write(value.Identifier, value.IsMarkedForRemoval ? null : value.Value);
                        (value.IsMarkedForRemoval ? removed : added).Add(value.Identifier);
                    }
                    extended.WriteCTIS(added, removed);
                }

                file.Save();
            }
        }
    }
}
