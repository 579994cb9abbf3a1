namespace MusicTag.Serialization
{
    internal static class InfoDescriptor
    {
        /// <summary>
        /// State of a picture download.
        /// </summary>
        public enum DlStatus
        {
            NO_START,
            END,
            FAIL
        }
    }
}
