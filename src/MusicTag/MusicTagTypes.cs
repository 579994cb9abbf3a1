namespace MusicTag
{
    /// <summary>
    /// The tag fields a file name can be built from. The declared order is the order of
    /// PathSegmentDescription.PathSegmentTextList.
    /// </summary>
    public enum EPathSegmentTypes
    {
        None,
        Artist,
        Album,
        Title,
        Genre,
        Year,
        Tracknumber,
        Totaltracks,
        Discnumber,
        Totaldiscs
    }

    /// <summary>
    /// Kind of an artwork request: None for the user's own "get artwork" over the selection, CACHE
    /// for artwork fetched after a download, SearchToDownload for the displayed file.
    /// </summary>
    public enum ArtworkRequestType
    {
        None,
        CACHE,
        SearchToDownload
    }

    /// <summary>
    /// The request kind that reports its progress in the status area.
    /// </summary>
    internal static class SearchType
    {
        internal const ArtworkRequestType Single = ArtworkRequestType.None;
    }

    /// <summary>
    /// Kind of a known tag, as numbered in the known-tags list.
    /// </summary>
    public enum KnownTagType
    {
        TextType,
        IntegerType,
        AudioFileUrlSearch
    }

    /// <summary>
    /// Type byte put in front of a freeform MP4 identifier.
    /// </summary>
    public enum MacType : byte
    {
        DATA = 0xA9
    }

    /// <summary>
    /// The field, per tag format, that lists the custom tag identifiers a file carries.
    /// </summary>
    public static class TagMapping
    {
        public static class ID3
        {
            public const string IdentifyScrobbler = "CTIS";
        }

        public static class Apple
        {
            public const string IdentifyScrobbler = "----:com.apple.iTunes:CTIS";
        }

        public static class Universal
        {
            public const string IdentifyScrobbler = "CTIS";
        }
    }

    /// <summary>
    /// The stored artwork of a file and match, and whether an entry existed for them.
    /// </summary>
    public class CoverArtResponse
    {
        public bool IsAvailable { get; set; }
        public System.Drawing.Image Artwork { get; set; }
    }

    /// <summary>
    /// Carries one music file.
    /// </summary>
    public class TaggedMusicFileEventArgs : System.EventArgs
    {
        public TaggedMusicFile File { get; set; }
        public TaggedMusicFile MusicFile { get { return File; } }
        public TaggedMusicFile TMF { get { return File; } }
    }

    /// <summary>
    /// Predicates over the listed files used to pick the files of each command.
    /// </summary>
    internal sealed class EventHandlers
    {
        internal static readonly EventHandlers Instance = new EventHandlers();

        // Files with unsaved changes that can be written.
        internal bool IsVisibleUnmodified(TaggedMusicFile f) { return f.IsFileModified && !f.IsReadOnly && !f.IsCorrupted; }
        internal bool IsVisibleUnmodifiedAlt(TaggedMusicFile f) { return IsVisibleUnmodified(f); }
        internal bool IsVisibleUnmodifiedCheck(TaggedMusicFile f) { return IsVisibleUnmodified(f); }
        internal bool IsVisibleUnmodifiedSecond(TaggedMusicFile f) { return IsVisibleUnmodified(f); }
        // Files with unsaved changes at all.
        internal bool IsVisibleUnmodifiedThird(TaggedMusicFile f) { return f.IsFileModified; }
        // Files whose tags can be changed.
        internal bool IsVisibleReadOnly(TaggedMusicFile f) { return !f.IsReadOnly && !f.IsCorrupted; }
        internal bool IsVisibleReadOnlyAlt(TaggedMusicFile f) { return IsVisibleReadOnly(f); }
        // Files holding downloaded data in the database.
        internal bool IsVisibleWhenClean(TaggedMusicFile f) { return f.DatabaseTrackId != -1; }
        // Readable files with unsaved changes.
        internal bool IsCorruptMatch(TaggedMusicFile f) { return f.IsFileModified && !f.IsCorrupted; }
    }
}
