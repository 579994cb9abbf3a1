/*
 * Stores and reads back track tag data in a SQLite database through one shared connection, using
 * three tables: Tracks holds tag fields keyed by FileId and MatchIndex, ArtworkData holds
 * JPEG-encoded cover images, and CustomTags holds name/value pairs per track. Most public methods
 * return null, false, an empty list or nothing when the connection is null or closed. Otherwise
 * they take DatabaseManagerMutex around their commands so calls from different threads do not
 * interleave on the connection. Writes run inside a transaction that is committed at the end, and
 * reads build TagLib Id3v2 tags, images or byte arrays from the rows. AddTrackDetail passes each
 * save-data item to a TagInsertContext, and the nested RecordInserter writes one Tracks row per
 * distinct release title of a fingerprint recording. CloseDatabase closes the connection and then
 * deletes the database file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using TagLib;
using TagLib.Id3v2;
using Encoding = System.Text.Encoding;
using Tag = TagLib.Tag;

namespace MusicTag
{
    public partial class DatabaseManager
    {
        #region Variables

        /// <summary>
        /// Shared by every command in the class and, through Owner, by the nested helpers; when it
        /// is null or closed the public methods return early instead of querying.
        /// </summary>
        SQLiteConnection SQLiteConnection;
        /// <summary>
        /// Path of the database file; CloseDatabase deletes the file at this path after closing the
        /// connection.
        /// </summary>
        string DatabaseFileName;
        /// <summary>
        /// Written as the FileId of Tracks rows and the TrackId of CustomTags rows by the nested
        /// insert helpers; the constructor starts it at 0.
        /// </summary>
        int TracksTableId;
        /// <summary>
        /// Serializes access to the connection: each database method calls WaitOne before its
        /// commands and ReleaseMutex after them, so a method that skips the release leaves later
        /// callers on other threads waiting.
        /// </summary>
        Mutex DatabaseManagerMutex;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseManager"/> class.
        /// This class is not accessible to public from anywhere other than the MusicTag.exe file
        /// </summary>
        internal DatabaseManager()
        {
            // The comparison evaluates to false, so the mutex is created without being owned by
            // the constructing thread and the first WaitOne from any thread succeeds at once.
            DatabaseManagerMutex = new Mutex(Boolean.FalseString == "True");
            TracksTableId = 0;
            // Called last, once the mutex exists and TracksTableId is 0.
            CreateCalculatorDatabase();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds new track entries to the database for the specified fingerprint match results.
        /// Returns a list of <see cref="Int32"/> identifiers for each new track added to the database.
        /// Will return null if the database connection is invalid.
        /// </summary>
        /// <returns>The new track identifiers.</returns>
        /// <param name="SaveDataList">Save data list.</param>
        public List<Int32> AddTrackDetail(List<SaveDataContainer> SaveDataList)
        {
            // One context carries the owner, the transaction and the list of new ids across all
            // the inserts made by this call.
            var context = new TagInsertContext();
            context.Owner = this;

            // The null or closed check runs before the mutex is taken, so an unusable connection
            // returns null without blocking other callers.
            if (SQLiteConnection == null || SQLiteConnection.State == ConnectionState.Closed)
            {
                return null;
            }

            // The try/finally releases the mutex even if an insert throws. In that case the using
            // block disposes the transaction uncommitted, which rolls it back, and the exception
            // reaches the caller.
            DatabaseManagerMutex.WaitOne();
            try
            {
                context.InsertedIds = new List<Int32>();
                context.Transaction = SQLiteConnection.BeginTransaction();

                using (context.Transaction)
                {
                    // Every item is inserted inside the same transaction, so the items are either
                    // committed together or, on an exception, all discarded.
                    SaveDataList.ForEach(context.InsertSaveData);
                    context.Transaction.Commit();
                }
            }
            finally
            {
                DatabaseManagerMutex.ReleaseMutex();
            }

            // Returns the ids the context collected while inserting; an empty SaveDataList never
            // calls InsertSaveData and gives an empty list.
            return context.InsertedIds;
        }

        /// <summary>
        /// Fix strings that have "
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="Original">Original.</param>
        public string FixString(string Original)
        {
            // Doubles each double quote so the text can sit inside a double-quoted SQL string,
            // e.g. a"b becomes a""b. A null Original throws NullReferenceException.
            return Original.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Removes tracks from database.
        /// </summary>
        /// <param name="idList">IdList.</param>
        public void Remove(List<Int32> idList)
        {
            // Returns before locking, so nothing is deleted and the caller gets no signal when the
            // connection is unusable.
            if (SQLiteConnection == null || SQLiteConnection.State == ConnectionState.Closed)
            {
                return;
            }

            // Child rows in ArtworkData and CustomTags are deleted before the Tracks rows, all in
            // one transaction, so the three deletes are committed together.
            DatabaseManagerMutex.WaitOne();
            using (var transaction = SQLiteConnection.BeginTransaction())
            {
                // The ids are joined into a comma list for the IN clauses, e.g. [3, 7] becomes
                // 3,7; the values are ints, so the text holds only digits, minus signs and commas.
                var ids = String.Join(",", idList.ToArray());
                using (var cmd = new SQLiteCommand("DELETE FROM ArtworkData WHERE TrackId IN (" + ids + ");", SQLiteConnection, transaction))
                {
                    cmd.ExecuteNonQuery();
                }
                using (var cmd = new SQLiteCommand("DELETE FROM CustomTags WHERE TrackId IN (" + ids + ");", SQLiteConnection, transaction))
                {
                    cmd.ExecuteNonQuery();
                }
                // Tracks rows are matched on FileId, the same value the other two tables store as
                // TrackId.
                using (var cmd = new SQLiteCommand("DELETE FROM Tracks WHERE FileId IN (" + ids + ");", SQLiteConnection, transaction))
                {
                    cmd.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            DatabaseManagerMutex.ReleaseMutex();
        }

        /// <summary>
        /// Gets tag detail from the database.
        /// Returns an instance of <see cref="TagLib.Tag"/> containing the tag metadata.
        /// If the id is invalid, this function will return null.
        /// </summary>
        /// <returns>Tag detail</returns>
        /// <param name="fileId">File id</param>
        /// <param name="matchId">Match id</param>
        public Tag GetDetail(int fileId, int matchId)
        {
            if (SQLiteConnection == null || SQLiteConnection.State == ConnectionState.Closed) return null;

            // Negative match ids are rejected before any query runs.
            if (matchId < 0) return null;

            // matchId is used as a position in the list of rows read, not compared with the
            // MatchIndex column; e.g. matchId 2 returns the third row read.
            var tagsList = GetDetails(fileId);

            if (tagsList.Count == 0) return null;

            // GetDetails reads at most 10 rows, so any matchId of 10 or more returns null here.
            if (matchId < tagsList.Count)
            {
                return tagsList [matchId];
            }
            return null;
        }

        /// <summary>
        /// Gets tag detail from the database. 
        /// Returns an instance of <see cref="TagMap"/> corresponding to the specified identifier.
        /// If the id is invalid this function will return null.
        /// </summary>
        /// <returns>Tag detail</returns>
        /// <param name="fileId">File id</param>
        /// <param name="matchId">Match id</param>
        /// <param name="includeArtwork">Include the artwork image</param>
        public TagMap GetTagMap(int fileId, int matchId, bool includeArtwork)
        {
            // Returns null whenever GetDetail does: closed connection, negative or out-of-range
            // matchId, or no rows for fileId.
            var loadedTags = GetDetail(fileId, matchId);
            if (loadedTags == null) return null;
            var retMap = new TagMap(loadedTags);
            // Custom tags are looked up by fileId only, so every match of the same file gets the
            // same custom tag list.
            retMap.CustomTagValues = GetCustomTagValues(fileId);
            if (includeArtwork)
            {
                // Artwork is read by fileId and matchId. A missing, NULL or empty image becomes an
                // empty array, so when includeArtwork is true the caller gets a non-null array.
                retMap.ArtworkBytes = GetArtworkBytes(fileId, matchId);
                if (retMap.ArtworkBytes == null) retMap.ArtworkBytes = new byte[0];
            }
            return retMap;
        }

        /// <summary>
        /// Gets all tag details from the database.
        /// Returns a list of <see cref="TagLib.Tag"/> containing the tag metadata corresponding to the specified identifier.
        /// If the id is invalid this function will return null.
        /// </summary>
        /// <returns>The detail.</returns>
        public List<Tag> GetDetails(Int32 fileId)
        {
            // Returns null only for a null or closed connection; a fileId with no rows gives an
            // empty list.
            if (SQLiteConnection == null) return null;
            if (SQLiteConnection.State == ConnectionState.Closed) return null;

            DatabaseManagerMutex.WaitOne();
            var Tags = new List<Tag>();
            // At most 10 rows are read and no ORDER BY is given, so the list order is whatever
            // SQLite returns; GetDetail indexes this list by position.
            using (var command = new SQLiteCommand("SELECT * FROM Tracks WHERE FileId = " + fileId.ToString() + " LIMIT 10;", this.SQLiteConnection))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row becomes a fresh Id3v2 tag. NULL columns are skipped and leave
                        // that property at the tag's default.
                        var tags = new TagLib.Id3v2.Tag();
                        if (!reader.IsDBNull(reader.GetOrdinal("TrackTitle")))
                        {
                            tags.Title = reader.GetString(reader.GetOrdinal("TrackTitle"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("AlbumName")))
                        {
                            tags.Album = reader.GetString(reader.GetOrdinal("AlbumName"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("ArtistsName")))
                        {
                            // The table keeps a single artist, album artist, genre and composer,
                            // so each one is wrapped in a one-element array.
                            tags.Performers = new string[] { reader.GetString(reader.GetOrdinal("ArtistsName")) };
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("AlbumArtistName")))
                        {
                            tags.AlbumArtists = new string[] { reader.GetString(reader.GetOrdinal("AlbumArtistName")) };
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("GenresName")))
                        {
                            tags.Genres = new string[] { reader.GetString(reader.GetOrdinal("GenresName")) };
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("ComposersName")))
                        {
                            tags.Composers = new string[] { reader.GetString(reader.GetOrdinal("ComposersName")) };
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("TrackCommentName")))
                        {
                            tags.Comment = reader.GetString(reader.GetOrdinal("TrackCommentName"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("TrackLyricsName")))
                        {
                            tags.Lyrics = reader.GetString(reader.GetOrdinal("TrackLyricsName"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("TrackCopyrightName")))
                        {
                            tags.Copyright = reader.GetString(reader.GetOrdinal("TrackCopyrightName"));

                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("TrackNumberName")))
                        {
                            // Integer columns are read as Int32 and cast to UInt32; in the default
                            // unchecked context a stored -1 would become 4294967295.
                            tags.Track = (UInt32)reader.GetInt32(reader.GetOrdinal("TrackNumberName"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("TrackTotalName")))
                        {
                            tags.TrackCount = (UInt32)reader.GetInt32(reader.GetOrdinal("TrackTotalName"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("DiscNumberName")))
                        {
                            tags.Disc = (UInt32)reader.GetInt32(reader.GetOrdinal("DiscNumberName"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("DiscTotalName")))
                        {
                            tags.DiscCount = (UInt32)reader.GetInt32(reader.GetOrdinal("DiscTotalName"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("ReleaseDateName")))
                        {
                            // The year is kept in the ReleaseDateName column as an integer, not as
                            // a full date.
                            tags.Year = (UInt32)reader.GetInt32(reader.GetOrdinal("ReleaseDateName"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("BeatsPerMinuteName")))
                        {
                            tags.BeatsPerMinute = (UInt32)reader.GetInt32(reader.GetOrdinal("BeatsPerMinuteName"));
                        }

                        // RecordingID and ReleaseID are written by RecordInserter but not by
                        // Update, so they keep the values from the first insert.
                        if (!reader.IsDBNull(reader.GetOrdinal("RecordingID")))
                        {
                            tags.MusicBrainzTrackId = reader.GetString(reader.GetOrdinal("RecordingID"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("ReleaseID")))
                        {
                            tags.MusicBrainzReleaseId = reader.GetString(reader.GetOrdinal("ReleaseID"));
                        }

                        Tags.Add(tags);
                    }

                    reader.Close();
                }
            }
            DatabaseManagerMutex.ReleaseMutex();

            return Tags;
        }

        /// <summary>
        /// Saves the artwork to the database. 
        /// </summary>
        /// <returns>This function doesn't have a return value.</returns>
        /// <param name="artwork">Artwork.</param>
        /// <param name="fileId">File id</param>
        /// <param name="matchId">Match id</param>
        public void SaveArtwork(Image artwork, Int32 fileId, Int32 matchId)
        {
            if (SQLiteConnection == null) return;
            if (SQLiteConnection.State == ConnectionState.Closed) return;
            // The lock is taken after the connection checks, and the release below sits outside
            // the try/catch.
            DatabaseManagerMutex.WaitOne();

            // Each call inserts a new row rather than replacing an existing one. Readers pick the
            // row with the highest ArtworkId for the same fileId and matchId, so the latest save
            // wins.
            using (var transaction = SQLiteConnection.BeginTransaction())
            {
                try
                {
                    using (var command = new SQLiteCommand("INSERT INTO ArtworkData (TrackId, MatchIndex, AlbumData) VALUES " +
                                                           "(" + fileId.ToString() + ", " + matchId.ToString() + ", " + "@AlbumData" + ");", this.SQLiteConnection, transaction))
                    {
                        // A null image stores a NULL blob, which GetArtwork and GetArtworkBytes
                        // treat as no artwork but IsArtworkEntryAvailable still counts.
                        if (artwork == null)
                        {
                            command.Parameters.Add("@AlbumData", System.Data.DbType.Binary, 0).Value = null;
                        }
                        else
                        {
                            byte[] payload = new byte[0];
                            using (var stream = new MemoryStream())
                            {
                                // An ExternalException from encoding is caught here, so the stream
                                // is still disposed and execution still reaches ExecuteNonQuery.
                                try
                                {
                                    // The image is re-encoded as JPEG whatever its source format,
                                    // so reading it back gives JPEG data.
                                    artwork.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                                    payload = stream.ToArray();
                                    command.Parameters.Add("@AlbumData", System.Data.DbType.Binary, payload.Length).Value = payload;
                                }
                                catch (ExternalException)
                                {
                                }
                            }
                        }

                        command.ExecuteNonQuery();
                    }

                    // A SQLiteException from the insert or commit is swallowed. The transaction is
                    // then disposed uncommitted, so nothing is stored and the caller is not told.
                    transaction.Commit();
                }
                catch (SQLiteException)
                {
                    // Databse error. 
                }
            }
            // Reached after the using block whether or not a SQLiteException was caught.
            DatabaseManagerMutex.ReleaseMutex();
        }

        /// <summary>
        /// Gets the artwork.
        /// </summary>
        /// <returns>The artwork image.</returns>
        /// <param name="fileId">File id</param>
        /// <param name="matchId">Match id</param>
        public Image GetArtwork(int fileId, int matchId)
        {
            if (SQLiteConnection == null) return null;
            if (SQLiteConnection.State == ConnectionState.Closed) return null;
            DatabaseManagerMutex.WaitOne();

            Image ReturnValue = null;
            // LENGTH(AlbumData) is selected with the blob so the buffer can be sized before
            // GetBytes, and ORDER BY ArtworkId DESC LIMIT 1 picks the newest row for the pair.
            using (var command = new SQLiteCommand("SELECT LENGTH(AlbumData), AlbumData FROM ArtworkData WHERE TrackId = " + fileId.ToString() + " AND MatchIndex = " + matchId.ToString() + " ORDER BY ArtworkId DESC LIMIT 1;", this.SQLiteConnection))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var buffersize = 0;
                        // The length column is looked up by the expression text itself,
                        // LENGTH(AlbumData), as its name.
                        if (!reader.IsDBNull(reader.GetOrdinal("LENGTH(AlbumData)")))
                        {
                            buffersize = reader.GetInt32(reader.GetOrdinal("LENGTH(AlbumData)"));
                        }

                        // A NULL or zero-length blob leaves the result null.
                        if (buffersize <= 0) break;
                        if (reader.IsDBNull(reader.GetOrdinal("AlbumData"))) break;

                        var income = new byte[buffersize];
                        reader.GetBytes(reader.GetOrdinal("AlbumData"), 0, income, 0, buffersize);

                        using (var stream = new MemoryStream(income, false))
                        using (var loaded = System.Drawing.Image.FromStream(stream))
                        {
                            // Image.FromStream needs its stream for the image's lifetime, so the
                            // pixels are copied into a new Bitmap that stays valid after the
                            // stream and the loaded image are disposed.
                            ReturnValue = new Bitmap(loaded);
                        }

                        // Only the first row is used, and LIMIT 1 already makes it the only one.
                        break;
                    }

                    // Closed explicitly before the using block disposes the reader.
                    reader.Close();
                }
            }
            // If decoding throws, the exception leaves before this line runs.
            DatabaseManagerMutex.ReleaseMutex();

            return ReturnValue;
        }

        /// <summary>
        /// Removes the artwork.
        /// </summary>
        /// <param name="fieldId">Field id</param>
        /// <param name="matchId">Match id</param>
        public void RemoveArtwork(int fieldId, int matchId)
        {
            if (SQLiteConnection == null || SQLiteConnection.State == ConnectionState.Closed)
            {
                return;
            }

            DatabaseManagerMutex.WaitOne();
            using (var transaction = SQLiteConnection.BeginTransaction())
            {
                // Deletes every artwork row for the pair, including older rows that repeated
                // SaveArtwork calls left behind.
                using (var cmd = new SQLiteCommand("DELETE FROM ArtworkData WHERE TrackId = " + fieldId.ToString() + " AND MatchIndex = " + matchId.ToString() + ";", this.SQLiteConnection, transaction))
                {
                    cmd.ExecuteNonQuery();
                }

                // Nothing is deleted from Tracks or CustomTags, so the track's tags remain.
                transaction.Commit();
            }
            DatabaseManagerMutex.ReleaseMutex();
        }

        /// <summary>
        /// Determines whether the specified fileId and matchId are available in the database.
        /// </summary>
        /// <returns><c>true</c> if the specified fileId and matchId are available in the database; otherwise, does not return <c>true</c>.</returns>
        /// <param name="fileId">File id</param>
        /// <param name="matchId">Match id</param>
        public bool IsArtworkEntryAvailable(int fileId, int matchId)
        {
            if (SQLiteConnection == null || SQLiteConnection.State == ConnectionState.Closed) return false;
            DatabaseManagerMutex.WaitOne();

            var ReturnValue = false;
            // COUNT(*) returns exactly one row, so the loop runs once and sets true when at least
            // one artwork row exists, even if its blob is NULL.
            using (var command = new SQLiteCommand("SELECT COUNT(*) FROM ArtworkData WHERE TrackId = " + fileId.ToString() + " AND MatchIndex = " + matchId.ToString() + ";", this.SQLiteConnection))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var count = reader.GetInt32(0);
                        if (count > 0)
                        {
                            ReturnValue = true;
                        }
                    }

                    reader.Close();
                }
            }
            DatabaseManagerMutex.ReleaseMutex();

            return ReturnValue;
        }

        /// <summary>
        /// Gets the artwork bytes.
        /// </summary>
        /// <returns>The artwork bytes.</returns>
        /// <param name="fileId">File id</param>
        /// <param name="matchId">Match id</param>
        public byte[] GetArtworkBytes(int fileId, int matchId)
        {
            if (SQLiteConnection == null) return null;
            if (SQLiteConnection.State == ConnectionState.Closed) return null;
            DatabaseManagerMutex.WaitOne();

            byte[] ReturnValue = null;
            // Same query as GetArtwork, but returns the stored JPEG bytes without decoding them;
            // null when there is no row or the blob is NULL or empty.
            using (var command = new SQLiteCommand("SELECT LENGTH(AlbumData), AlbumData FROM ArtworkData WHERE TrackId = " +
                                                   fileId.ToString() + 
                                                   " AND MatchIndex = " +
                                                   matchId.ToString() + 
                                                   " ORDER BY ArtworkId DESC LIMIT 1;", this.SQLiteConnection))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var buffersize = 0;
                        if (!reader.IsDBNull(reader.GetOrdinal("LENGTH(AlbumData)"))) 
                        {
                            buffersize = reader.GetInt32(reader.GetOrdinal("LENGTH(AlbumData)"));
                        }
                        
                        if(buffersize <= 0) break;
                        if (reader.IsDBNull(reader.GetOrdinal("AlbumData"))) break;

                        ReturnValue = new byte[buffersize];
                        // The whole blob is copied in one call, because the buffer was sized from
                        // LENGTH(AlbumData) for the same row.
                        reader.GetBytes(reader.GetOrdinal("AlbumData"), 0, ReturnValue, 0, buffersize);
                        break;
                    }

                    reader.Close();
                }
            }
            DatabaseManagerMutex.ReleaseMutex();

            return ReturnValue;
        }

        /// <summary>
        /// Reads the custom tags stored for fileId; never returns null, giving an empty list for a
        /// null or closed connection or when no rows match.
        /// </summary>
        public List<CustomTagValue> GetCustomTagValues(int fileId)
        {
            var ReturnValue = new List<CustomTagValue>();
            if (SQLiteConnection == null) return ReturnValue;
            if (SQLiteConnection.State == ConnectionState.Closed) return ReturnValue;
            DatabaseManagerMutex.WaitOne();
            using (var command = new SQLiteCommand(String.Format("SELECT * FROM CustomTags WHERE TrackId = {0}", fileId), SQLiteConnection))
            {
                using (var reader = command.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            // Rows with a NULL Value, Name or MarkedForRemoval are skipped rather
                            // than returned with defaults.
                            var value_idx = reader.GetOrdinal("Value");
                            if (!reader.IsDBNull(value_idx)) 
                            {
                                var name_idx = reader.GetOrdinal("Name");
                                var mark_idx = reader.GetOrdinal("MarkedForRemoval");

                                if (!reader.IsDBNull(name_idx) &&
                                    !reader.IsDBNull(mark_idx))
                                {
                                    // Only a stored 1 counts as marked for removal; 0 or any other
                                    // integer reads as false.
                                    ReturnValue.Add(new CustomTagValue(
                                        reader.GetString(name_idx),
                                        reader.GetString(value_idx),
                                        reader.GetInt32(mark_idx) == 1
                                    ));
                                }
                            }
                        }
                    }
                }
            }

            DatabaseManagerMutex.ReleaseMutex();

            return ReturnValue;
        }


        /// <summary>
        /// Updates an existing database entry
        /// </summary>
        /// <returns>This function doesn't have a return value.</returns>
        /// <param name="tags">Tags</param>
        /// <param name="fileID">File ID</param>
        /// <param name="matchID">Match ID</param>
        public void Update(Tag tags, Int32 fileID, Int32 matchID)
        {
            if (SQLiteConnection == null) return;
            if (SQLiteConnection.State == ConnectionState.Closed) return;
            DatabaseManagerMutex.WaitOne();

            using (var SqlTransaction = SQLiteConnection.BeginTransaction())
            {
                using (var command = new SQLiteCommand("", SQLiteConnection, SqlTransaction))
                {
                    // The SET clause names every tag column, and values go in as parameters, so
                    // quotes in titles or lyrics need no escaping.
                    var sbuilder = new StringBuilder("UPDATE Tracks SET ");

                    // Multi-value fields are reduced to their first entry, matching the single
                    // column each has in Tracks.
                    command.Parameters.Add(new SQLiteParameter("@ArtistsName", tags.FirstPerformer));
                    sbuilder.Append("ArtistsName = @ArtistsName, ");
                    command.Parameters.Add(new SQLiteParameter("@AlbumName", tags.Album));
                    sbuilder.Append("AlbumName = @AlbumName, ");
                    command.Parameters.Add(new SQLiteParameter("@AlbumArtistName", tags.FirstAlbumArtist));
                    sbuilder.Append("AlbumArtistName = @AlbumArtistName, ");
                    command.Parameters.Add(new SQLiteParameter("@TrackTitle", tags.Title));
                    sbuilder.Append("TrackTitle = @TrackTitle, ");
                    command.Parameters.Add(new SQLiteParameter("@GenresName", tags.FirstGenre));
                    sbuilder.Append("GenresName = @GenresName, ");
                    command.Parameters.Add(new SQLiteParameter("@ComposersName", tags.FirstComposer));
                    sbuilder.Append("ComposersName = @ComposersName, ");
                    command.Parameters.Add(new SQLiteParameter("@TrackCommentName", tags.Comment));
                    sbuilder.Append("TrackCommentName = @TrackCommentName, ");
                    command.Parameters.Add(new SQLiteParameter("@TrackLyricsName", tags.Lyrics));
                    sbuilder.Append("TrackLyricsName = @TrackLyricsName, ");
                    command.Parameters.Add(new SQLiteParameter("@TrackCopyrightName", tags.Copyright));
                    sbuilder.Append("TrackCopyrightName = @TrackCopyrightName, ");
                    // Numeric fields are written even when zero, so a tag with no year, track or
                    // disc set stores 0 in those columns.
                    command.Parameters.Add(new SQLiteParameter("@ReleaseDateName", tags.Year));
                    sbuilder.Append("ReleaseDateName = @ReleaseDateName, ");
                    command.Parameters.Add(new SQLiteParameter("@TrackNumberName", tags.Track));
                    sbuilder.Append("TrackNumberName = @TrackNumberName, ");
                    command.Parameters.Add(new SQLiteParameter("@TrackTotalName", tags.TrackCount));
                    sbuilder.Append("TrackTotalName = @TrackTotalName, ");
                    command.Parameters.Add(new SQLiteParameter("@DiscNumberName", tags.Disc));
                    sbuilder.Append("DiscNumberName = @DiscNumberName, ");
                    command.Parameters.Add(new SQLiteParameter("@DiscTotalName", tags.DiscCount));
                    sbuilder.Append("DiscTotalName = @DiscTotalName, ");
                    command.Parameters.Add(new SQLiteParameter("@BeatsPerMinuteName", tags.BeatsPerMinute));
                    // Rows are matched on the MatchIndex column, whereas GetDetail picks a match
                    // by its position in the rows read.
                    sbuilder.Append("BeatsPerMinuteName = @BeatsPerMinuteName WHERE FileId = @TracksTableId AND MatchIndex = @MatchTableIndex;");
                    
                    command.Parameters.Add(new SQLiteParameter("@TracksTableId", fileID));
                    command.Parameters.Add(new SQLiteParameter("@MatchTableIndex", matchID));

                    command.CommandText = sbuilder.ToString();
                    // If no row has this FileId and MatchIndex, the update changes nothing and no
                    // error is raised.
                    command.ExecuteNonQuery();
                    SqlTransaction.Commit();
                }
            }

            DatabaseManagerMutex.ReleaseMutex();
        }

        /// <summary>
        /// Updates an existing database entry
        /// </summary>
        /// <param name="tags">Tags.</param>
        /// <param name="customTagValues">Custom tag values.</param>
        /// <param name="fileId">File id.</param>
        /// <param name="matchId">Match id.</param>
        public void Update(Tag tags, List<CustomTagValue> customTagValues, int fileId, int matchId)
        {
            // Tags and custom tags are saved in two separate transactions, so a failure in the
            // second leaves the first committed.
            this.Update(tags, fileId, matchId);
            // Custom tags are stored per file, not per match, so matchId does not reach this call.
            this.UpdateCustomTags(customTagValues, fileId);
        }

        /// <summary>
        /// Inserts or updates each custom tag of fileId by name, all inside one transaction.
        /// </summary>
        public void UpdateCustomTags(List<CustomTagValue> customTagValues, int fileId)
        {
            if (SQLiteConnection == null) return;
            if (SQLiteConnection.State == ConnectionState.Closed) return;
            // A null or empty list returns before the mutex is taken.
            if (customTagValues == null) return;
            if (customTagValues.Count == 0) return;

            DatabaseManagerMutex.WaitOne();

            using (var transaction = SQLiteConnection.BeginTransaction())
            {
                foreach (var customTagValue in customTagValues)
                {
                    bool nameAlreadyExists = false;
                    // The count runs inside the same transaction as earlier writes in this loop,
                    // so a name repeated in the list is inserted once and then updated. For
                    // example, mood=calm followed by mood=dark ends as one row with the value
                    // dark.
                    using (var cmd = new SQLiteCommand(String.Format("SELECT COUNT(*) FROM CustomTags WHERE TrackId = {0} AND Name = @Name", fileId), SQLiteConnection, transaction))
                    {
                        // A null Identifier is looked up and stored as an empty string, the same
                        // value the insert or update below uses.
                        cmd.Parameters.Add(new SQLiteParameter("@Name", customTagValue.Identifier ?? String.Empty));
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader != null &&
                                reader.Read())
                            {
                                nameAlreadyExists = reader.GetInt32(0) != 0;
                            }
                        }
                    }

                    // The removal flag is written straight into the SQL text as 1 or 0, and fileId
                    // as an int; name and value go in as parameters.
                    var command = nameAlreadyExists
                    ? String.Format("UPDATE CustomTags SET Value = @Value, MarkedForRemoval = {0} WHERE TrackId = {1} AND Name = @Name", 
                        customTagValue.IsMarkedForRemoval ? 1 : 0, fileId)
                    : String.Format("INSERT INTO CustomTags (TrackId, Name, Value, MarkedForRemoval) VALUES ({0}, @Name, @Value, {1})", 
                        fileId, customTagValue.IsMarkedForRemoval ? 1 : 0);

                    using (var cmd = new SQLiteCommand(command, SQLiteConnection, transaction))
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@Name", customTagValue.Identifier ?? String.Empty));
                        cmd.Parameters.Add(new SQLiteParameter("@Value", customTagValue.Value ?? String.Empty));
                        cmd.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }

            DatabaseManagerMutex.ReleaseMutex();
        }

        /// <summary>
        /// Single-value form of UpdateCustomTags: the same count-then-update-or-insert by name, in
        /// its own transaction.
        /// </summary>
        public void UpdateCustomTag(CustomTagValue customTagValue, int fileId)
        {
            if (SQLiteConnection == null) return;
            if (SQLiteConnection.State == ConnectionState.Closed) return;
            // A null value returns before the mutex is taken.
            if (customTagValue == null) return;

            DatabaseManagerMutex.WaitOne();

            using (var transaction = SQLiteConnection.BeginTransaction())
            {
                bool nameAlreadyExists = false;
                using (var cmd = new SQLiteCommand(String.Format("SELECT COUNT(*) FROM CustomTags WHERE TrackId = {0} AND Name = @Name", fileId), SQLiteConnection, transaction))
                {
                    cmd.Parameters.Add(new SQLiteParameter("@Name", customTagValue.Identifier ?? String.Empty));
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader != null &&
                            reader.Read())
                        {
                            nameAlreadyExists = reader.GetInt32(0) != 0;
                        }
                    }
                }

                var command = nameAlreadyExists
                    ? String.Format("UPDATE CustomTags SET Value = @Value, MarkedForRemoval = {0} WHERE TrackId = {1} AND Name = @Name", 
                        customTagValue.IsMarkedForRemoval ? 1 : 0, fileId)
                    : String.Format("INSERT INTO CustomTags (TrackId, Name, Value, MarkedForRemoval) VALUES ({0}, @Name, @Value, {1})", 
                        fileId, customTagValue.IsMarkedForRemoval ? 1 : 0);

                using (var cmd = new SQLiteCommand(command, SQLiteConnection, transaction))
                {
                    cmd.Parameters.Add(new SQLiteParameter("@Name", customTagValue.Identifier ?? String.Empty));
                    cmd.Parameters.Add(new SQLiteParameter("@Value", customTagValue.Value ?? String.Empty));
                    cmd.ExecuteNonQuery();
                }

                transaction.Commit();
            }

            DatabaseManagerMutex.ReleaseMutex();
        }

        /// <summary>
        /// Closes the connection to the database.
        /// </summary>
        void CloseDatabase()
        {
            // Each step swallows every exception, so a failed close does not stop the delete
            // attempt and neither failure reaches the caller.
            try
            {
                if (SQLiteConnection != null)
                {
                    SQLiteConnection.Close();
                }
            }
            catch (Exception)
            {
              // Do nothing 
            }
            // Runs after the close so the connection no longer holds the file open; the whole
            // database is removed, not just disconnected.
            try
            {
                if (System.IO.File.Exists(this.DatabaseFileName))
                {
                    System.IO.File.Delete(this.DatabaseFileName);
                }
            }
            catch (Exception)
            {
              // Do nothing 
            }
        }

        #endregion

        #region Nested types

        private sealed partial class TagInsertContext
        {
            /// <summary>
            /// Per-call state for AddTrackDetail. Owner supplies the connection and TracksTableId,
            /// Transaction is the one transaction every insert of the call joins, and InsertedIds
            /// collects the ids returned to the caller.
            /// </summary>
            public DatabaseManager Owner;
            public List<Int32> InsertedIds;
            public SQLiteTransaction Transaction;
            public Action<CustomTagValue> TagAction;

            internal void InsertCustomTag(CustomTagValue customTagValue)
            {
                // TrackId comes from Owner.TracksTableId at the moment of the call, and no
                // MarkedForRemoval value is written, whereas UpdateCustomTags sets it in both its
                // insert and update.
                using (var command = new SQLiteCommand(String.Format("INSERT INTO CustomTags (TrackId, Name, Value) VALUES ({0}, @Name, @Value)", Owner.TracksTableId), Owner.SQLiteConnection, Transaction))
                {
                    // A null Identifier or Value is stored as an empty string.
                    command.Parameters.Add(new SQLiteParameter("@Name", customTagValue.Identifier ?? String.Empty));
                    command.Parameters.Add(new SQLiteParameter("@Value", customTagValue.Value ?? String.Empty));
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Writes the Tracks rows for one fingerprint recording and keeps the running match index
        /// in RecordCounter across calls on the same instance.
        /// </summary>
        private sealed class RecordInserter
        {
            /// <summary>
            /// Next MatchIndex to write; it grows by one per release title group, so consecutive
            /// groups get consecutive indexes under the same FileId.
            /// </summary>
            public int RecordCounter;
            public SaveDataContainer SaveData;
            public TagInsertContext Context;

            internal void InsertRecording(was.fingerprint.Recording recording)
            {
                // Releases are grouped by title and only the first release of each group is
                // written. For example, releases titled A, B, A give two rows: one for the first A
                // release and one for B.
                foreach (var releaseGroup in recording.Releases.GroupBy(release => release.Release_Title))
                {
                    var rls = releaseGroup.FirstOrDefault();
                    if (rls == null) continue;

                    // INSERT OR IGNORE skips a row that would break a constraint such as a
                    // duplicate key, without raising an error, yet RecordCounter still advances
                    // below.
                    var squery = "INSERT OR IGNORE INTO Tracks (FileId, MatchIndex, ArtistsName, AlbumName, AlbumArtistName, TrackTitle, GenresName, ComposersName, TrackCommentName, TrackLyricsName, TrackCopyrightName, ReleaseDateName, TrackNumberName, TrackTotalName, DiscNumberName, DiscTotalName, BeatsPerMinuteName, RecordingID, ReleaseID) " +
                                 "VALUES (@FileId, @MatchIndex, @ArtistsName, @AlbumName, @AlbumArtistName, @TrackTitle, @GenresName, @ComposersName, @TrackCommentName, @TrackLyricsName, @TrackCopyrightName, @ReleaseDateName, @TrackNumberName, @TrackTotalName, @DiscNumberName, @DiscTotalName, @BeatsPerMinuteName, @RecordingID, @ReleaseID);";
                    using (var sqlCommand = new SQLiteCommand(squery, Context.Owner.SQLiteConnection, Context.Transaction))
                    {
                        // Every row of this recording shares the owner's current TracksTableId as
                        // FileId and differs only in MatchIndex.
                        sqlCommand.Parameters.Add(new SQLiteParameter("@FileId", Context.Owner.TracksTableId));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@MatchIndex", RecordCounter));
                        // A null or empty list becomes NULL; only the first artist, album artist,
                        // genre and composer is kept.
                        sqlCommand.Parameters.Add(new SQLiteParameter("@ArtistsName", recording.Artists != null && recording.Artists.Count > 0 ? recording.Artists[0] : null));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@AlbumName", rls.Release_Title));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@AlbumArtistName", rls.ReleaseArtists != null && rls.ReleaseArtists.Count > 0 ? rls.ReleaseArtists[0] : null));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@TrackTitle", recording.TrackTitle));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@GenresName", recording.Genres != null && recording.Genres.Count > 0 ? recording.Genres[0] : null));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@ComposersName", rls.Composers != null && rls.Composers.Count > 0 ? rls.Composers[0] : null));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@TrackCommentName", SaveData.Comment));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@TrackLyricsName", SaveData.Lyrics));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@TrackCopyrightName", SaveData.Copyright));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@ReleaseDateName", (object)rls.ReleaseDate));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@TrackNumberName", (object)rls.TrackNumber));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@TrackTotalName", (object)rls.TotalTracks));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@DiscNumberName", (object)rls.DiscNumber));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@DiscTotalName", (object)rls.TotalDiscs));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@BeatsPerMinuteName", SaveData.BeatsPerMinute));
                        // The recording and release ids are stored so GetDetails can fill the
                        // MusicBrainz fields; Update leaves these columns alone.
                        sqlCommand.Parameters.Add(new SQLiteParameter("@RecordingID", recording.Recording_MBID));
                        sqlCommand.Parameters.Add(new SQLiteParameter("@ReleaseID", rls.Release_MBID));
                        sqlCommand.ExecuteNonQuery();
                    }

                    // Incremented after the insert, so the first group of a new RecordInserter
                    // uses whatever value RecordCounter started with.
                    RecordCounter++;
                }
            }
        }

        #endregion
    }
}
