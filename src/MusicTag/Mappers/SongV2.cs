/*
 * Holds one song's data and builds an artist display string from its artist list. ArtistNames
 * rebuilds the text only when the listed artists account for the whole of the processed
 * artistString. Otherwise it returns artistString unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MusicTag.Consumers;
using MusicTag.Pools;

namespace MusicTag.Mappers
{
    /// <summary>
    /// V2対応楽曲情報
    /// </summary>
    class SongV2
    {
        public string name;
        public string defaultName;
        public string defaultNameLanguage;
        public string songType;
        public string status;
        public string createDate;
        public string artistString;
        /// <summary>
        /// Starts empty, so a song with no artists still lets ArtistNames run its loop.
        /// </summary>
        public List<ArtistV2> artists = new List<ArtistV2>();
        public int? lengthSeconds;
        public int? favoritedTimes;
        public string publishDate;
        public string pvServices;
        public string thumbUrl;
        public long? id;
        public string albumName;
        public string discNumber;
        public string trackNumber;
        public string genre;
        public string year;
        public int ratingScore;
        public string comment;

        public string ArtistNames
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                // Here rest is the text not yet claimed by an artist. Each matched artist removes
                // every occurrence of its name from it.
                string rest = RuleResolver.CreateAlgo(artistString, "");
                foreach (var artist in this.artists)
                {
                    // データがなければ次へ
                    if (string.IsNullOrWhiteSpace(artist.name)) continue;
                    string replaced = rest.Replace(artist.name, "");
                    // An artist whose name is absent from rest is left out of the result.
                    if (rest == replaced) continue;
                    if (builder.Length > 0)
                    {
                        // The separator text is read from application settings and placed between
                        // names.
                        builder.Append(MusicTagWinApp.Properties.Settings.Default.ConnectorsArtists);
                    }
                    builder.Append(artist.name);
                    rest = replaced;
                }
                // Any leftover character other than a space or slash means the list did not cover
                // the string, and the original text is returned. For example, if rest were "A / B"
                // with artists A and B, it ends as " / " and the result is A, connector, B. With
                // only A listed, "B" remains and artistString is returned.
                foreach (char c in rest.ToCharArray())
                {
                    if (c == ' ') continue;
                    if (c == '/')
                    {
                        continue;
                    }
                    return artistString;
                }
                return builder.ToString();
            }
        }
    }
}
