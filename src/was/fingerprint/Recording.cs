using System.Collections.Generic;

namespace was.fingerprint
{
    /// <summary>
    /// One recording found for a file, from its own tags or from the online lookup, with the
    /// releases it appears on.
    /// </summary>
    public class Recording
    {
        public string TrackTitle;
        public string Recording_MBID;
        public List<string> Artists;
        public List<string> Genres;
        public List<Release> Releases;

        /// <param name="filePath">The audio file the recording was found for.</param>
        public Recording(string filePath)
        {
            Artists = new List<string>();
            Genres = new List<string>();
            Releases = new List<Release>();
        }
    }

    /// <summary>
    /// One release (album, single, ...) of a recording. Zero in a number field means unknown.
    /// </summary>
    public class Release
    {
        public string Release_Title;
        public string Release_MBID;
        public string ReleaseStatus;
        public string ReleaseCountry;
        public string ReleaseFormat;
        public string PrimaryType;
        public int ReleaseDate;
        public int TrackNumber;
        public int TotalTracks;
        public int DiscNumber;
        public int TotalDiscs;
        public bool HasCoverArtOnTags;
        public List<string> ReleaseArtists;
        public List<string> SecondaryArtists;
        public List<string> SecondaryTypes;
        public List<string> Composers;

        /// <param name="source">Where the release came from (a label or the recording id).</param>
        public Release(string source)
        {
            ReleaseArtists = new List<string>();
            SecondaryArtists = new List<string>();
            SecondaryTypes = new List<string>();
            Composers = new List<string>();
        }
    }

    /// <summary>
    /// Orders releases oldest first; releases without a year (0) go last.
    /// </summary>
    public class RelDateComparer : IComparer<Release>
    {
        public int Compare(Release x, Release y)
        {
            int a = x.ReleaseDate == 0 ? int.MaxValue : x.ReleaseDate;
            int b = y.ReleaseDate == 0 ? int.MaxValue : y.ReleaseDate;
            return a.CompareTo(b);
        }
    }
}
