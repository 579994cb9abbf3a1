using System;
using System.Linq;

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


    }
}
