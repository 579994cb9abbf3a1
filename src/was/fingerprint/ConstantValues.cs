namespace was.fingerprint.properties
{
    /// <summary>
    /// Debug messages of Fingerprinting.
    /// </summary>
    public static class ConstantValues
    {
        /// <summary>
        /// These are public constants, so their values are copied into every assembly compiled
        /// against them. A change reaches those assemblies only when they are rebuilt.
        /// </summary>
        public const string DEBUG_constructing = "Fingerprinting: constructing";
        public const string DEBUG_alreadySetup = "Fingerprinting: already set up";
        public const string DEBUG_alreadyShutdown = "Fingerprinting: set-up or shutdown already running";
        public const string DEBUG_setupCommenced = "Fingerprinting: set-up commenced";
        public const string DEBUG_setupComplete = "Fingerprinting: set-up complete";
        public const string DEBUG_fingerprintFromPath = "Fingerprinting: files queued";
        public const string DEBUG_startFileHandling = "Fingerprinting: file handling started";
        public const string DEBUG_nullHandling = "Fingerprinting: not set up, queue dropped";
        public const string DEBUG_queueEmpty = "Fingerprinting: queue empty";
        public const string DEBUG_serviceUnavailable = "Fingerprinting: service unavailable";
        public const string DEBUG_fileNotFound = "Fingerprinting: file not found";
        public const string DEBUG_readingTags = "Fingerprinting: reading tags";
        public const string DEBUG_processingStopped = "Fingerprinting: processing stopped";
        public const string DEBUG_tagswithfilepathfingerprint = "Fingerprinting: tags incomplete, fingerprinting";
        public const string DEBUG_tagswithfilepath = "Fingerprinting: tags complete";
        public const string DEBUG_fingerprintGenerated = "Fingerprinting: fingerprint generated";
        public const string DEBUG_datareceivedmetadata = "Fingerprinting: metadata received";
        public const string DEBUG_startCoverartDownload = "Fingerprinting: cover art search started";
        public const string DEBUG_coverartInsufficientInput = "Fingerprinting: cover art search needs artist, track, release and id";
        public const string DEBUG_startCoverartDownloadError = "Fingerprinting: cover art search refused";
        public const string DEBUG_startCoverartDownloadSuccess = "Fingerprinting: cover art found";
        public const string DEBUG_commencingShutdown = "Fingerprinting: shutdown commenced";
        public const string DEBUG_shutdownComplete = "Fingerprinting: shutdown complete";
        public const string DEBUG_cancelled = "Fingerprinting: cancelled";
        public const string DEBUG_cancelCoverartDownload = "Fingerprinting: cover art search cancelled";
    }
}
