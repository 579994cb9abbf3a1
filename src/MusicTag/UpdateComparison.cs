/*
 * Decides whether a newer release exists by comparing the running assembly's major version with
 * the string returned by file.numberReader.latestVersion, both parsed as doubles.
 */
using System;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Windows;
using TagLib;
using MusicTag;
using System.Windows.Controls;
using System.Reflection;

namespace MusicTag {
    public class UpdateComparison {
        /// <summary>
        /// Returns a boolean value indicating whether an update is available
        /// </summary>
        /// <param name="assem">The assembly version to check</param>
        /// <returns>Boolean</returns>
        public static bool UpdateAvailable(System.Reflection.Assembly assem) {
            string currentVersion = "", latestVersion = "";
            
            try {
                int majorVersion = assem.GetName().Version.Major;
                // Only the major part counts: major 2 becomes "2.0", so a latest value of "2.5"
                // gives 2.5 > 2.0 and returns true.
                currentVersion = majorVersion.ToString() + ".0";
                latestVersion = file.numberReader.latestVersion();

                if (latestVersion != null) {
                    double latestVersionDouble = Convert.ToDouble(latestVersion);
                    double currentVersionDouble = Convert.ToDouble(currentVersion);
                    if (latestVersionDouble > currentVersionDouble) {
                        return true;
                    }
                }
            }
            catch {}

            // Reached on a null latest version, an equal or older one, or any exception such as an
            // unparsable string.
            return false;
        }

    }

}
