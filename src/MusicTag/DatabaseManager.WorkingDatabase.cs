using System;
using System.Data.SQLite;
using System.IO;

namespace MusicTag
{
    public partial class DatabaseManager
    {
        /// <summary>
        /// Comments of an artwork change telling the tag control to drop the stored artwork or to
        /// load it anew.
        /// </summary>
        public const string ARTWORK_CHANGED_TO_NULL = "ARTWORK_CHANGED_TO_NULL";
        public const string ARTWORK_CHANGED_TO_NEW_VALUE = "ARTWORK_CHANGED_TO_NEW_VALUE";

        /// <summary>
        /// Highest FileId handed out so far.
        /// </summary>
        int LastTrackId;

        /// <summary>
        /// Creates this manager's working database, a new SQLite file in the temp folder that
        /// CloseDatabase deletes again, and opens it. Tracks holds one row per file and match,
        /// kept in (FileId, MatchIndex) order; CustomTags and ArtworkData hang off the FileId.
        /// </summary>
        void CreateCalculatorDatabase()
        {
            DatabaseFileName = Path.Combine(Path.GetTempPath(), "MusicTag-" + Guid.NewGuid().ToString("N") + ".sqlite");
            SQLiteConnection.CreateFile(DatabaseFileName);
            SQLiteConnection = new SQLiteConnection("Data Source=" + DatabaseFileName + ";Version=3;");
            SQLiteConnection.Open();

            using (var command = new SQLiteCommand(
                "CREATE TABLE Tracks (FileId INTEGER NOT NULL, MatchIndex INTEGER NOT NULL, ArtistsName TEXT, AlbumName TEXT, " +
                "AlbumArtistName TEXT, TrackTitle TEXT, GenresName TEXT, ComposersName TEXT, TrackCommentName TEXT, TrackLyricsName TEXT, " +
                "TrackCopyrightName TEXT, ReleaseDateName INTEGER, TrackNumberName INTEGER, TrackTotalName INTEGER, DiscNumberName INTEGER, " +
                "DiscTotalName INTEGER, BeatsPerMinuteName INTEGER, RecordingID TEXT, ReleaseID TEXT, PRIMARY KEY (FileId, MatchIndex)) WITHOUT ROWID;" +
                "CREATE TABLE CustomTags (TrackId INTEGER NOT NULL, Name TEXT, Value TEXT, MarkedForRemoval INTEGER NOT NULL DEFAULT 0);" +
                "CREATE TABLE ArtworkData (ArtworkId INTEGER PRIMARY KEY AUTOINCREMENT, TrackId INTEGER NOT NULL, MatchIndex INTEGER NOT NULL, AlbumData BLOB);",
                SQLiteConnection))
            {
                command.ExecuteNonQuery();
            }
        }

        private sealed partial class TagInsertContext
        {
            /// <summary>
            /// Writes one save data item. Without a database row (no DFI, or FileID -1) the item
            /// gets a new FileId, its recordings become matches 0, 1, ... and the new FileId is
            /// returned; a file's own save data (TMFile set) gives it to the file instead, with
            /// the file's cover, and returns nothing, so the caller keeps the file's match index.
            /// With a row, the selected match is written again in its place, the file's custom
            /// tags are replaced except those marked for removal, which Save still has to read,
            /// and the selection index is returned.
            /// </summary>
            internal void InsertSaveData(SaveDataContainer saveData)
            {
                bool known = saveData.DFI != null && saveData.DFI.FileID >= 0;
                Owner.TracksTableId = known ? saveData.DFI.FileID : ++Owner.LastTrackId;

                var inserter = new RecordInserter();
                inserter.SaveData = saveData;
                inserter.Context = this;
                inserter.RecordCounter = known ? saveData.DFI.SelectionIndex : 0;

                if (known)
                {
                    using (var command = new SQLiteCommand("DELETE FROM Tracks WHERE FileId = @FileId AND MatchIndex = @MatchIndex;", Owner.SQLiteConnection, Transaction))
                    {
                        command.Parameters.Add(new SQLiteParameter("@FileId", Owner.TracksTableId));
                        command.Parameters.Add(new SQLiteParameter("@MatchIndex", saveData.DFI.SelectionIndex));
                        command.ExecuteNonQuery();
                    }
                    if (saveData.CustomTagValues != null)
                    {
                        using (var command = new SQLiteCommand("DELETE FROM CustomTags WHERE TrackId = @FileId AND MarkedForRemoval = 0;", Owner.SQLiteConnection, Transaction))
                        {
                            command.Parameters.Add(new SQLiteParameter("@FileId", Owner.TracksTableId));
                            command.ExecuteNonQuery();
                        }
                    }
                }

                if (saveData.RecordingList != null)
                    saveData.RecordingList.ForEach(inserter.InsertRecording);
                if (saveData.CustomTagValues != null)
                    saveData.CustomTagValues.ForEach(TagAction ?? (TagAction = InsertCustomTag));

                if (known || saveData.TMFile == null)
                    InsertedIds.Add(known ? saveData.DFI.SelectionIndex : Owner.TracksTableId);
                else
                {
                    saveData.TMFile.DatabaseTrackId = Owner.TracksTableId;
                    // Its cover, shown while it had no row, stands under FileID -1, which every
                    // such file shares; the file's own cover goes under its new row instead.
                    if (saveData.Artwork != null)
                    {
                        using (var command = new SQLiteCommand("INSERT INTO ArtworkData (TrackId, MatchIndex, AlbumData) VALUES (@FileId, @MatchIndex, @AlbumData);", Owner.SQLiteConnection, Transaction))
                        {
                            command.Parameters.Add(new SQLiteParameter("@FileId", Owner.TracksTableId));
                            command.Parameters.Add(new SQLiteParameter("@MatchIndex", saveData.DFI.SelectionIndex));
                            command.Parameters.Add(new SQLiteParameter("@AlbumData", saveData.Artwork));
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
        }
    }
}
