namespace MusicTag
{
    /// <summary>
    /// Class that contains the database file identification number and the index of the file selected from the database
    /// </summary>
    public class DatabaseFileIdentifier
    {
        // Private Member that holds the ID of the file within the database
        private int FileIDField;
        /// <summary>
        /// <see cref="int"/> Database ID
        /// </summary>
        public int FileID
        {
            // The default constructor leaves this at 0, so an identifier that was never filled in
            // reads as FileID 0.
            get { return FileIDField; }
            set { FileIDField = value; }
        } // End of definition of FileID Property

        // Private Member that holds the index of the selected entry
        private int SelectionIndexField;
        /// <summary>
        /// <see cref="int"/> SelectionIndexField Property of the listview
        /// </summary>
        public int SelectionIndex
        {
            // No range check; negative or out-of-range indexes are stored as given, and the
            // default is 0.
            get { return SelectionIndexField; }
            set { SelectionIndexField = value; }
        } // End of definition of SelectionIndex Property

        /// <summary>
        /// Default constructor
        /// </summary>
        public DatabaseFileIdentifier()
        { }

        /// <summary>
        /// Constructor with file Id and selection Id
        /// </summary>
        /// <param name="fileId">The database file Id</param>
        /// <param name="selectionId">The currently selected Id</param>
        public DatabaseFileIdentifier(int fileId, int selectionId)
        { FileID = fileId; SelectionIndex = selectionId; }

    } // End of the scope of DatabaseFileIdentifier class
} // End of the scope of namespace MusicTag
