/*
 * Plain data for a track play: identity, artist, name, video flag and outcome.
 */
namespace was.media
{
    public class TrackPlayEventArgs
    {
        public long UID;
        public string Artist;
        public string Name;
        public bool IsVideo;
        public bool Successful;

        public TrackPlayEventArgs() { }
    }
}
