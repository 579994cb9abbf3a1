/*
 * Resets the common TagLib tag fields on a file in memory: null for text, empty arrays for lists
 * and pictures, and 0 for numbers. It then clears the ExtendedTag CTIS value if one is present.
 */
using MusicTag;
using TagLib;

namespace MusicTag
{
	public static class TagLibFileExtensions
	{
		public static void ClearTag(this File file)
		{
			ExtendedTag extendedTag;
			Tag tag = file.Tag;
			// A file without a tag is left untouched.
			if (tag == null)
			{
				return;
			}
			tag.Album = null;
			tag.AlbumArtists = new string[0];
			tag.AlbumArtistsSort = new string[0];
			tag.AlbumSort = null;
			tag.AmazonId = null;
			tag.BeatsPerMinute = 0;
			tag.Comment = null;
			tag.Composers = new string[0];
			tag.ComposersSort = new string[0];
			tag.Conductor = null;
			tag.Copyright = null;
			tag.Disc = 0;
			tag.DiscCount = 0;
			tag.Genres = new string[0];
			tag.Grouping = null;
			tag.Lyrics = null;
			tag.MusicBrainzArtistId = null;
			tag.MusicBrainzDiscId = null;
			tag.MusicBrainzReleaseArtistId = null;
			tag.MusicBrainzReleaseCountry = null;
			tag.MusicBrainzReleaseId = null;
			tag.MusicBrainzReleaseStatus = null;
			tag.MusicBrainzReleaseType = null;
			tag.MusicBrainzTrackId = null;
			tag.MusicIpId = null;
			tag.Performers = new string[0];
			tag.PerformersSort = new string[0];
			tag.Pictures = new IPicture[0];
			tag.Title = null;
			tag.TitleSort = null;
			tag.Track = 0;
			tag.TrackCount = 0;
			tag.Year = 0;
			// GetExtendedTag returns null when there is no tag, and CTIS is written only when a
			// value is already present.
			if ((extendedTag = file.GetExtendedTag()) != null)
			{
				if (extendedTag.ReadCTIS() != null)
				{
					extendedTag.WriteCTIS(null);
				}
			}
		}
	}
}
