using System.Collections.Generic;

namespace MusicTag
{
    /// <summary>
    /// Container for saving the original and changed values of was.fingerprint.Recording(s). <seealso cref="was.fingerprint.Recording"/>
    /// </summary>
    public class SaveDataContainer
    {
        // This is a List with all relevant Recordings of a file, with the best recording first at index 0
        private List<was.fingerprint.Recording> RecordingsList;
        /// <summary>
        /// Collection of relevant was.fingerprint.Recordings <seealso cref="was.fingerprint.Recording"/>
        /// </summary>
        public List<was.fingerprint.Recording> RecordingList
        {
            // The best-first order is not enforced here; whoever fills the list must keep the best
            // recording at index 0.
            get { return RecordingsList; }
            set { RecordingsList = value; }
        }

        // List that contains all CustomTags of this file
        private List<CustomTagValue> CustomTags;
        /// <summary>
        /// Collection of user defined tag/frame values 
        /// </summary>
        public List<CustomTagValue> CustomTagValues
        {
            // Not set by the constructor, so this is null until a caller assigns a list.
            get { return CustomTags; }
            set { CustomTags = value; }
        }

        // Field for Comment
        private string SavedComment;
        /// <summary>
        /// For storing the comment
        /// </summary>
        public string Comment
        {
            get { return SavedComment; }
            set { SavedComment = value; }
        }

        // Field for saving Lyrics
        private string SavedLyrics;
        /// <summary>
        /// For storing the lyrics
        /// </summary>
        public string Lyrics
        {
            get { return SavedLyrics; }
            set { SavedLyrics = value; }
        }

        private string _copyright;
        /// <summary>
        /// For storing the copyright information
        /// </summary>
        public string Copyright
        {
            get { return _copyright; }
            set { _copyright = value; }
        }

        /// <summary>
        /// Unsigned, so it can never be negative; 0 is the constructor default and stands for no
        /// value given.
        /// </summary>
        private uint bpm;
        /// <summary>
        /// For storing the beats per minute information
        /// </summary>
        public uint BeatsPerMinute
        {
            get { return bpm; }
            set { bpm = value; }
        }

        /// <summary>
        /// Instantiates the SaveDataContainer objects
        /// </summary>
        /// <param name="RecordingsList"><seealso cref="was.fingerprint.Recording"/> List</param>
        /// <param name="comment">Any comment</param>
        /// <param name="lyrics">The lyrics</param>
        /// <param name="copyright">Any copyright information</param>
        /// <param name="beatsPerMinute">Value BPM</param>
        public SaveDataContainer(List<was.fingerprint.Recording> RecordingsList, string comment = "", string lyrics = "", string copyright = "", uint beatsPerMinute = 0)
        {
            // Keeps the caller's list instance without copying it, so later changes to that list
            // show here; null is accepted.
            this.RecordingList = RecordingsList;
            // The optional parameters default to empty strings, so omitted text values read as ""
            // rather than null.
            Comment = comment;
            Lyrics = lyrics;
            Copyright = copyright;
            BeatsPerMinute = beatsPerMinute;
        }

        // Reference to the database entry of this file
        private DatabaseFileIdentifier dfiField;
        /// <summary>
        /// <seealso cref="DatabaseFileIdentifier"/>
        /// </summary>
        public DatabaseFileIdentifier DFI
        {
            // Not set by the constructor; stays null until the database entry is assigned.
            get { return dfiField; }
            set { dfiField = value; }
        }

        /// <summary>
        /// The file whose own tags these are, if any; a file without a database row is given the
        /// new one.
        /// </summary>
        public TaggedMusicFile TMFile { get; set; }

        /// <summary>The cover of the file's own tags, unless removed; a new row for the file keeps it.</summary>
        public byte[] Artwork { get; set; }
    }

}
