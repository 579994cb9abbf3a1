using System;
using System.Linq;
using System.Xml.Linq;
using MusicTag.Properties;

internal partial class CoverArtFinder {

    /// <summary>
    /// Searches the artist's releases for the track and sorts their ids: releases titled like the
    /// album go to the primary list, releases that hold a track titled like the track to the
    /// secondary list.
    /// </summary>
    private void SearchReleaseIds(
        string track,
        string artistId,
        string album) {
        string format = Settings.Default.CoverArtReleaseSearch;
        if (string.IsNullOrEmpty(format)) {
            return;
        }

        try {
            string response = DownloadString(string.Format(format, ApiToken, artistId, Uri.EscapeDataString(track)));
            if (string.IsNullOrEmpty(response)) {
                return;
            }
            XDocument document = XDocument.Parse(response, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
            XmlReleaseContext context = new XmlReleaseContext();
            context.owner = this;
            context.resultNamespace = GetAttributeValue(StringTable.bvb(6453), document.Root);
            // A release is an element with an id attribute and a title child.
            var releases = document.Descendants()
                .Where(e => e.Attribute(StringTable.bvb(5801)) != null && e.Element(context.resultNamespace + StringTable.bvb(5777)) != null)
                .Select(context.CreateReleaseEntry);

            string wantedAlbum = album == null ? null : CleanTitle(album);
            string wantedTrack = CleanTitle(track);
            foreach (var release in releases) {
                if (string.IsNullOrEmpty(release.First)) {
                    continue;
                }
                if (wantedAlbum != null && CleanTitle(release.Third ?? "") == wantedAlbum) {
                    primaryIds.Add(release.First);
                } else if (release.Fourth.Any(disc => disc.Second != null && CleanTitle(disc.Second) == wantedTrack)) {
                    secondaryIds.Add(release.First);
                }
            }
        } catch (Exception ) {
        }
    }
}
