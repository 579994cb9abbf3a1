using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace was.fingerprint
{
    /// <summary>
    /// Computes the acoustic fingerprint of a file with chromaprint's fpcalc (beside the program,
    /// else on the PATH) and reports it through OnFingerprintGenerated.
    /// </summary>
    public class MetadataLookup
    {
        public event OnFingerprintGeneratedEventHandler OnFingerprintGenerated;

        /// <summary>
        /// Set from outside to stop: no result is reported while it is set.
        /// </summary>
        public bool terminateThread;

        private DebugAndFailHandler dfail;

        public MetadataLookup(DebugAndFailHandler handler)
        {
            dfail = handler;
        }

        /// <summary>
        /// Starts the fingerprint of one file on the thread pool; tagMetadata travels with the result.
        /// </summary>
        public void locallyGeneratedFingerprintSetup(string filePath, Recording tagMetadata)
        {
            Task.Run(() => Generate(filePath, tagMetadata));
        }

        private void Generate(string filePath, Recording tagMetadata)
        {
            try
            {
                string local = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "fpcalc.exe");
                ProcessStartInfo info = new ProcessStartInfo(File.Exists(local) ? local : "fpcalc", "\"" + filePath + "\"");
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
                info.CreateNoWindow = true;

                OnFingerprintGeneratedEventArgs result = new OnFingerprintGeneratedEventArgs(filePath) { TagMetadata = tagMetadata };
                using (Process fpcalc = Process.Start(info))
                {
                    // fpcalc prints DURATION=<seconds> and FINGERPRINT=<text>, one per line.
                    string line;
                    while ((line = fpcalc.StandardOutput.ReadLine()) != null)
                    {
                        if (line.StartsWith("DURATION="))
                            result.ProducedDuration = (int)Math.Round(double.Parse(line.Substring(9), System.Globalization.CultureInfo.InvariantCulture));
                        else if (line.StartsWith("FINGERPRINT="))
                            result.ProducedFingerprint = line.Substring(12);
                    }
                    fpcalc.WaitForExit();
                }

                if (terminateThread)
                    return;

                if (string.IsNullOrEmpty(result.ProducedFingerprint))
                {
                    dfail.ErrorHandler(filePath, "fpcalc produced no fingerprint", ErrorTypes.INVALID_AUDIO_FILE, DebugInfo.Error, null, true, filePath);
                    return;
                }

                OnFingerprintGeneratedEventHandler handler = OnFingerprintGenerated;
                if (handler != null)
                    handler(this, result);
            }
            catch (Exception ex)
            {
                if (!terminateThread)
                    dfail.ErrorHandler(filePath, "fpcalc could not be run", ErrorTypes.MEDIA_LIBRARY_FILESYSTEM_ERROR, DebugInfo.Error, ex, true, filePath);
            }
        }
    }
}
