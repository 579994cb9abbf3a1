/*
 * Describes one disc as a list of tracks plus two text flags, and each track is a string-keyed
 * dictionary. The list is created empty and cannot be replaced, so callers fill it through tracks.
 */
using System.Collections.Generic;

namespace MusicTagWinApp.Configurations
{
    /// <summary>
    /// オーディオの結果格納
    /// </summary>
    class DiscConfig
    {
        /// <summary>
        /// この条件を評価に使用するかどうか(設定値:true/false)
        /// </summary>
        public string enabled;

        /// <summary>
        /// trackの値を評価するか(設定値:true/false)
        /// </summary>
        public string checkTrack;

        /// <summary>
        /// オーディオの要素格納配列
        /// </summary>
        private readonly List<Dictionary<string, string>> trackList = new List<Dictionary<string, string>>();
        /// <summary>
        /// Returns the same list instance on each call, so entries added through it are kept.
        /// </summary>
        public List<Dictionary<string, string>> tracks { get { return this.trackList; } }
    }
}
