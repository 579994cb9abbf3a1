/*
 * Holds album metadata and picks display names from language maps. Each name map is a dictionary
 * keyed by a language code such as en, ja or ja-latn. GetArtistName reads the per-artist maps, and
 * GetNameByLanguage reads Names. When the requested key is missing, both fall back through en, ja
 * and ja-latn in that order. The public fields are plain values with no checks, and overrideName
 * feeds GetNameByLanguage only when fallback is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MusicTagWinApp.Configurations;

namespace MusicTag.Listeners
{
    class AlbumInfo
    {
        /// <summary>
        /// Maps a language code to the album name. The chosen value may hold a slash-separated
        /// extra part, which GetNameByLanguage splits off.
        /// </summary>
        private readonly Dictionary<string, string> names;
        /// <summary>
        /// One language map per artist, in list order. GetArtistName takes its result from the
        /// first map that yields non-empty text.
        /// </summary>
        private readonly List<Dictionary<string, string>> artistNames;
        private readonly List<Dictionary<string, string>> labelNames;
        private readonly List<DiscConfig> discs;
        public string title;
        public string artistString;
        public string catalogNumber;
        public string releaseDate;
        public string discType;
        public string status;
        /// <summary>
        /// If it is not blank and fallback is requested, it replaces any name found for the
        /// requested language.
        /// </summary>
        public string overrideName;
        public Dictionary<string, string> Names { get { return this.names; } }
        public List<Dictionary<string, string>> ArtistNames { get { return this.artistNames; } }
        public List<Dictionary<string, string>> LabelNames { get { return this.labelNames; } }
        public List<DiscConfig> Discs { get { return discs; } }

        /// <summary>
        /// アーティスト文字列より、国際名付与要素のみ取得する
        /// </summary>
        /// <param name="key"></param>
        /// <returns>抽出後アーティスト文字列</returns>
        public string GetArtistName(string key)
        {
            StringBuilder builder = new StringBuilder();

            // Each map is tried with key, then en, ja and ja-latn. A map that matches none of
            // these, or matches an empty value, leaves the builder empty and the next map is
            // tried. An empty list gives an empty string.
            foreach (var data in this.ArtistNames)
            {
                // Stops once any map has contributed text, so the result never joins several
                // artists.
                if (builder.Length > 0)
                {
                    break;
                }
                //キー文字列があればそれを最優先
                if (data.ContainsKey(key))
                {
                    builder.Append(data[key]);
                }
                //次に英語
                else if (data.ContainsKey("en"))
                {
                    builder.Append(data["en"]);
                }
                //次に日本語
                else if (data.ContainsKey("ja"))
                {
                    builder.Append(data["ja"]);
                }
                //発音くらいしかない場合は発音のみ
                else if (data.ContainsKey("ja-latn"))
                {
                    builder.Append(data["ja-latn"]);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 国別アーティスト名を抽出
        /// </summary>
        /// <param name="language">取得したい国コード</param>
        /// <param name="fallback">取得した国コードで要素が存在しない場合、存在するもので置き換えるならTrue</param>
        /// <returns>名前と補足情報</returns>
        public string[] GetNameByLanguage(string language, bool fallback)
        {
            // Both start empty. Without fallback, a missing language returns two empty strings
            // rather than null.
            string name = "",
                extra = "";
            int index;
            string source;
            if (Names.ContainsKey(language))
            {
                name = Names[language];
            }
            // With fallback on, overrideName is used in place of the language match; else, when the
            // language is missing, the first of en, ja, ja-latn is used, if any is present.
            if (fallback == true)
            {
                if (!string.IsNullOrWhiteSpace(overrideName))
                {
                    name = overrideName;
                }
                else if (!Names.ContainsKey(language))
                {
                    if (Names.ContainsKey("en"))
                    {
                        name = Names["en"];
                    }
                    else if (Names.ContainsKey("ja"))
                    {
                        name = Names["ja"];
                    }
                    else if (Names.ContainsKey("ja-latn"))
                    {
                        name = Names["ja-latn"];
                    }
                }
            }
            // Splits at the last slash, so "A / B / C" gives name "A / B" and extra "C". A
            // trailing slash gives an empty extra.
            index = name.LastIndexOf('/');
            // 区切り文字「/」が無い場合はparam2は空で返しておく
            if (index < 0)
            {
                return new string[] { name, extra };
            }

            source = name;
            // Both parts are trimmed, so spaces around the slash are dropped.
            name = name.Substring(0, index).Trim();
            try
            {
                extra = source.Substring(index + 1).Trim();
            }
            catch (Exception ex)
            {
                Console.WriteLine("substring error:" + ex.Message);
            }
            return new string[] { name, extra };
        }
    }
}
