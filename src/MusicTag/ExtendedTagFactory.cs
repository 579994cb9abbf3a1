/*
 * Wraps a TagLib file's tag in an ExtendedTag, with a FLAC-only value or -1; returns null when the
 * file has no tag.
 */
using TagLib;
using TagLib.Flac;

namespace MusicTag
{
	public static class ExtendedTagFactory
    {
		public static ExtendedTag GetExtendedTag(this TagLib.File file)
		{
             Tag tag = file.Tag;
             if (tag != null)
			{
				return new ExtendedTag(tag, (file.GetType() == typeof(TagLib.Flac.File)) ? ValueProvider.bvf(8) : -1);
			}
			return null;
		}
    }
}
