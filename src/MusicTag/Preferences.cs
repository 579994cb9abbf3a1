/*
 * Exposes stored user settings from Settings.Default as static properties. Each read builds new
 * values, and each write saves at once.
 */
using System;
using System.Collections.Generic;
using MusicTag.Properties;

namespace MusicTag {

    public static class Preferences {

        /// <summary>
        /// Each read returns a new list, so changing an item does not persist until the whole list
        /// is assigned back. A stored index outside the text list gives a description with null
        /// text.
        /// </summary>
        public static List<PathSegmentDescription> FilePathSegments {
            get {
                return new List<PathSegmentDescription> {
                    new PathSegmentDescription(Settings.Default.fileNameChangePreferenceIndexOne),
                    new PathSegmentDescription(Settings.Default.fileNameChangePreferenceIndexTwo),
                    new PathSegmentDescription(Settings.Default.fileNameChangePreferenceIndexThree)
                };
            }
            // Stores the three indexes and saves at once; failures are swallowed like LastLoadPath's.
            set {
                // A list with fewer than three items throws after the earlier indexes are already
                // set, so they stay changed in memory but are not saved.
                try {
                    Settings.Default.fileNameChangePreferenceIndexOne = value[0].SegmentValueIndex;
                    Settings.Default.fileNameChangePreferenceIndexTwo = value[1].SegmentValueIndex;
                    Settings.Default.fileNameChangePreferenceIndexThree = value[2].SegmentValueIndex;
                    Settings.Default.Save();
                } catch (Exception ) {
                }
            }
        }

        public static string LastLoadPath {
            get {
                // Returns null if the setting cannot be read.
                try {
                    return Settings.Default.LastLoadPath;
                } catch (Exception ) {
                    return null;
                }
            }
            set {
                try {
                    Settings.Default.LastLoadPath = value;
                    Settings.Default.Save();
                } catch (Exception ) {
                }
            }
        }
    }
}
