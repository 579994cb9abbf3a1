using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace was.fingerprint
{
    /// <summary>
    /// Looks up the cover art address of a release on the thread pool through CoverArtFinder and
    /// reports the addresses found (possibly none) through OnCoverArtObtained.
    /// </summary>
    public class CoverArtFetcher
    {
        public event OnCoverartObtainedEventHandler OnCoverArtObtained;

        /// <summary>
        /// Set from outside to stop: searches not yet reported are dropped.
        /// </summary>
        public bool cancelFetching;

        private DebugAndFailHandler dfail;

        public CoverArtFetcher(DebugAndFailHandler handler)
        {
            dfail = handler;
        }

        public void ArtSearch(string artist, string track, string release, string mbid, object coverArtIdentifier)
        {
            cancelFetching = false;
            Task.Run(() =>
            {
                try
                {
                    List<string> urls = new List<string>();
                    string url = new CoverArtFinder().ResolveCoverUrl(release, artist, track);
                    if (!string.IsNullOrEmpty(url))
                        urls.Add(url);

                    OnCoverartObtainedEventHandler handler = OnCoverArtObtained;
                    if (!cancelFetching && handler != null)
                        handler(this, new OnCoverartObtainedEventArgs { CoverArtIdentifier = coverArtIdentifier, CoverArtURLs = urls });
                }
                catch (Exception ex)
                {
                    if (!cancelFetching)
                        dfail.ErrorHandler(null, "cover art search failed for " + mbid, ErrorTypes.COVERART_HTTP_EXCEPTION, DebugInfo.Error, ex, false, coverArtIdentifier);
                }
            });
        }
    }
}
