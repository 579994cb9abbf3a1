/*
 * Holds the descriptive and location fields of one media item; both constructors set UID, and the
 * default one sets it to -1.
 */
namespace was.media
{
    public class MediaItemDetail
    {
        public string Artist;
        public string Album;
        public string Name;
        public string SourcePath;
        public string LocalCopyPath;
        public int Duration;
        public bool Scrobblerable;
        public long UID;
        public bool IsVideo;
        public bool IsPodcast;

        public MediaItemDetail() { UID = -1; }

        /// <summary>
        /// Fills every field except LocalCopyPath, IsVideo and IsPodcast, which keep their
        /// defaults.
        /// </summary>
        public MediaItemDetail(
        string art,
        string album,
        string name,
        string path,
        int duration,
        bool scrobblerable, 
        long uid)
        {
            this.UID = uid;
            this.Name = name;
            this.Scrobblerable = scrobblerable;
            this.Artist = art;
            this.Duration = duration;
            this.SourcePath = path;
            this.Album = album;
        }
    }
}
