using System.Collections.Generic;
using was.fingerprint;
using System.Windows.Media;

namespace MusicTag
{
    /// <summary>
    /// Contains event data for the database operations
    /// </summary>
    public class DatabaseEventArguments : System.EventArgs  // class DatabaseEventArguments inherits class EventArgs
    {
        // DatabaseFileIdentifier
        public DatabaseFileIdentifier DFI;

        // Cover art image
        public System.Drawing.Image CoverArt;

        // Comment
        public string Comment;

        // For the cover arts to be displayed
        public ImageSource ImageSource;

        // Recognized recordings
        public List<Recording> Recordings;

        // Tags read with taglib-sharp
        public List<TagLib.Tag> TagList;

        // Saved data of the files
        public List<SaveDataContainer> SaveDataList;

        // custom tag values collection
        public List<CustomTagValue> CustomTagValues;
    }
}
