using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace MusicTag
{
    public static partial class FileNameParser
    {
        public static TagMap ParseMusicFilePath(string filePath)
        {
            // Any failure, including one inside ParseMusicFileName, yields an empty TagMap rather
            // than an exception.
            try
            {
                if (string.IsNullOrEmpty(filePath)) return new TagMap();

                // Only backslashes split the path, so a path with forward slashes is treated as
                // one file name.
                var splitPath = filePath.Split('\\');

                if (splitPath?.Length > 0)
                {
                    var musicFileName = splitPath.LastOrDefault();

                    var splitFilType = musicFileName.Split('.');
                    if (splitFilType != null)
                    {
                        if (splitFilType.Length > 1)
                            musicFileName = musicFileName.Remove(musicFileName.Length - 1 - splitFilType.LastOrDefault().Length);//dot and file extension

                    }

                    return ParseMusicFileName(musicFileName);
                }
                else
                {
                    return new TagMap();
                }

            }
            catch (Exception)
            {
                return new TagMap();
            }
        }

        /// <summary>
        /// Guesses tags from a file name without extension. A leading number is the track number,
        /// "03 of 12" or "03/12" also gives the count; the rest is split on " - " into artist,
        /// album and title, the last part being the title. Underscores count as spaces.
        /// Example: "03 - Artist - Song" gives track 3, artist "Artist", title "Song".
        /// </summary>
        public static TagMap ParseMusicFileName(string fileName)
        {
            var map = new TagMap();
            if (string.IsNullOrWhiteSpace(fileName)) return map;

            var name = fileName.Replace('_', ' ').Trim();
            var match = Regex.Match(name, @"^(\d{1,3})(?:\s*(?:of|/)\s*(\d{1,3}))?(?:\s*[-.)]\s*|\s+)(.+)$", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                map.TrackNumber = uint.Parse(match.Groups[1].Value);
                if (match.Groups[2].Success) map.TrackCount = uint.Parse(match.Groups[2].Value);
                name = match.Groups[3].Value;
            }

            var parts = name.Split(new[] { " - " }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).Where(p => p.Length > 0).ToArray();
            if (parts.Length == 0) return map;
            map.Title = parts[parts.Length - 1];
            if (parts.Length > 1) map.Artist = parts[0];
            if (parts.Length > 2) map.Album = parts[1];
            return map;
        }
    }
}
