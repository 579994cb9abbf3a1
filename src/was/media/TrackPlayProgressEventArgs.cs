/*
 * Plain data for play progress: identity, artist, album, track name, total and current time.
 */
namespace was.media
{
    public class TrackPlayProgressEventArgs
    {
        public long UID;
        public string Artist;
        public string Album;
        public string TrackName;
        public double TotalTime;
        public double CurrentTime;

        public TrackPlayProgressEventArgs() { }
    }
}
