using MusicTag.States;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace MusicTagWinApp.Listeners
{
    /// <summary>
    /// The tags history: every save keeps the tags the file had before it in a SQLite file in the
    /// settings folder. Also the undo lists of the last operation (tag changes and renames) and the
    /// check at start for a run that did not end cleanly. An instance is one batch: a transaction
    /// on the store, committed on Dispose.
    /// </summary>
    internal class WrapperTagListener : IDisposable
    {
        /// <summary>
        /// The text fields each history entry keeps.
        /// </summary>
        internal static readonly string[] HistoryKeys = { "title", "artist", "album", "year", "trackstr", "discstr", "genre", "albumartist", "composer", "lyricist", "comment", "lyrics" };

        /// <summary>
        /// The store, in the settings folder unless set before the first use.
        /// </summary>
        internal static string m_PathTag;

        private static readonly object m_LockTag = new object();
        private static SQLiteConnection m_SharedTag;
        /// <summary>
        /// History entries the last operation wrote, in the order written.
        /// </summary>
        private static readonly List<(long Serial, string Path)> m_UndoTag = new List<(long, string)>();
        /// <summary>
        /// Renames of the last operation: (path to restore, current path, failed).
        /// </summary>
        private static readonly List<(string, string, bool)> m_RenameTag = new List<(string, string, bool)>();

        private readonly SQLiteTransaction m_TransactionTag;

        public WrapperTagListener(bool transaction)
        {
            lock (m_LockTag)
            {
                if (transaction)
                {
                    m_TransactionTag = SharedTag().BeginTransaction();
                }
            }
        }

        public void Dispose()
        {
            lock (m_LockTag)
            {
                m_TransactionTag?.Commit();
                m_TransactionTag?.Dispose();
            }
        }

        private static SQLiteConnection ConnectTag()
        {
            m_PathTag = m_PathTag ?? Path.Combine(Path.GetDirectoryName(AppSettingData.AppSettingDataPath), "TagsHistory.db");
            Directory.CreateDirectory(Path.GetDirectoryName(m_PathTag));
            var connection = new SQLiteConnection("Data Source=" + m_PathTag);
            connection.Open();
            using (var command = CommandTag(connection, "CREATE TABLE IF NOT EXISTS history(serial INTEGER PRIMARY KEY AUTOINCREMENT, path TEXT NOT NULL, time TEXT NOT NULL, tags TEXT NOT NULL, pictures INTEGER NOT NULL DEFAULT 0);" +
                "CREATE TABLE IF NOT EXISTS picture(serial INTEGER NOT NULL, data BLOB NOT NULL, mime TEXT, type TEXT, width INTEGER, height INTEGER);" +
                "CREATE TABLE IF NOT EXISTS session(pid INTEGER, started TEXT);"))
            {
                command.ExecuteNonQuery();
            }
            return connection;
        }

        private static SQLiteConnection SharedTag() => m_SharedTag ?? (m_SharedTag = ConnectTag());

        private static SQLiteCommand CommandTag(SQLiteConnection connection, string sql, params object[] values)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }

        private static object ScalarTag(SQLiteTransaction transaction, string sql, params object[] values)
        {
            lock (m_LockTag)
            {
                using (var command = CommandTag(SharedTag(), sql, values))
                {
                    command.Transaction = transaction;
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// At start: opens the store and marks this run as open. When the mark of an earlier run is
        /// still there, that run did not end cleanly: the mark is cleared and the store's path
        /// returned. Also the path when the store can't be opened.
        /// </summary>
        internal static string StartSession()
        {
            lock (m_LockTag)
            {
                try
                {
                    bool left = (long)ScalarTag(null, "SELECT COUNT(*) FROM session") > 0;
                    ScalarTag(null, "DELETE FROM session");
                    if (left)
                    {
                        return m_PathTag;
                    }
                    ScalarTag(null, "INSERT INTO session(pid, started) VALUES(@p0, @p1)", Process.GetCurrentProcess().Id, DateTime.Now.ToString("s"));
                    return null;
                }
                catch (SQLiteException)
                {
                    return m_PathTag;
                }
            }
        }

        /// <summary>
        /// At a clean exit: clears the mark of this run and closes the store.
        /// </summary>
        internal static void EndSession()
        {
            lock (m_LockTag)
            {
                ScalarTag(null, "DELETE FROM session");
                m_SharedTag.Dispose();
                m_SharedTag = null;
            }
        }

        /// <summary>
        /// Starts a new operation: the undo lists of the last one are dropped.
        /// </summary>
        internal static void StartOperation()
        {
            lock (m_LockTag)
            {
                m_UndoTag.Clear();
                m_RenameTag.Clear();
            }
        }

        internal static bool CanUndo()
        {
            lock (m_LockTag)
            {
                return m_UndoTag.Any() || m_RenameTag.Any();
            }
        }

        /// <summary>
        /// The renames of the last operation, as a copy: (path to restore, current path, failed).
        /// </summary>
        internal static List<(string, string, bool)> LastRenames
        {
            get
            {
                lock (m_LockTag)
                {
                    return new List<(string, string, bool)>(m_RenameTag);
                }
            }
        }

        /// <summary>
        /// The tags the last operation replaced, the latest first, each with its "filepath" and
        /// "tags_history_serial"; the pictures are read by <see cref="QueryTag"/>.
        /// </summary>
        internal static List<ConfigDescriptorState> GetUndoEntries()
        {
            lock (m_LockTag)
            {
                var serials = m_UndoTag.Select(u => u.Serial).Reverse().ToList();
                var entries = ReadTag("SELECT serial, path, tags FROM history WHERE serial >= @p0", serials.Count > 0 ? serials.Min() : long.MaxValue);
                return serials.Select(s => entries.Find(e => (string)e["tags_history_serial"] == s.ToString())).Where(e => e != null).ToList();
            }
        }

        /// <summary>
        /// Every history entry of a file, the latest first, with its "time".
        /// </summary>
        internal static List<ConfigDescriptorState> ListTag(string path)
        {
            lock (m_LockTag)
            {
                return ReadTag("SELECT serial, path, tags, time FROM history WHERE path = @p0 ORDER BY serial DESC", path);
            }
        }

        private static List<ConfigDescriptorState> ReadTag(string sql, params object[] values)
        {
            var entries = new List<ConfigDescriptorState>();
            using (var command = CommandTag(SharedTag(), sql, values))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // The key map stays readable after Dispose, so the file is not held open.
                    var entry = new ConfigDescriptorState(reader.GetString(1));
                    entry.Dispose();
                    foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.GetString(2)))
                    {
                        entry[pair.Key] = pair.Value;
                    }
                    entry["tags_history_serial"] = reader.GetInt64(0).ToString();
                    if (reader.FieldCount > 3)
                    {
                        entry["time"] = reader.GetString(3);
                    }
                    entries.Add(entry);
                }
            }
            return entries;
        }

        private static string NamesTag(IEnumerable<string> names)
        {
            var list = names.ToList();
            return string.Join("\n", list.Take(10)) + (list.Count > 10 ? "\n..." : "");
        }

        /// <summary>
        /// The files whose tags the undo would put back.
        /// </summary>
        internal static string UndoFileNames()
        {
            lock (m_LockTag)
            {
                return NamesTag(m_UndoTag.Select(u => Path.GetFileName(u.Path)).Distinct());
            }
        }

        /// <summary>
        /// The renames the undo would put back.
        /// </summary>
        internal static string UndoRenameNames()
        {
            lock (m_LockTag)
            {
                return NamesTag(m_RenameTag.Select(r => Path.GetFileName(r.Item2) + " -> " + Path.GetFileName(r.Item1)));
            }
        }

        /// <summary>
        /// A copy of the text fields of the tags, and with pictures also a copy of the pictures.
        /// </summary>
        internal static ConfigDescriptorState CopyTags(ConfigDescriptorState state, bool pictures)
        {
            var copy = new ConfigDescriptorState(state.GetPath());
            copy.Dispose();
            foreach (string key in HistoryKeys)
            {
                if (state.TryGetValue(key, out object value))
                {
                    copy[key] = value;
                }
            }
            if (pictures && state["allpicturedata"] is List<ConfigDescriptorState.TestsRegistry> list)
            {
                copy["allpicturedata"] = list.Select(p => new ConfigDescriptorState.TestsRegistry
                {
                    Data = (byte[])p.Data.Clone(),
                    TypeName = p.TypeName,
                    MimeType = p.MimeType,
                    Width = p.Width,
                    Height = p.Height
                }).ToList();
            }
            return copy;
        }

        /// <summary>
        /// After a save: keeps the tags the file had before it as a history entry and puts it on
        /// the undo list. Gives (error, serial); the serial is set when the save changed pictures,
        /// so that <see cref="PushPictures"/> keeps the pictures of before.
        /// </summary>
        internal static (string, string) PushTag(string path, ConfigDescriptorState before, ConfigDescriptorState after, WrapperTagListener listener)
        {
            try
            {
                var tags = HistoryKeys.Where(k => before[k] != null).ToDictionary(k => k, k => before[k].ToString());
                long serial = (long)ScalarTag(listener.m_TransactionTag, "INSERT INTO history(path, time, tags) VALUES(@p0, @p1, @p2); SELECT last_insert_rowid();", path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), JsonConvert.SerializeObject(tags));
                lock (m_LockTag)
                {
                    m_UndoTag.Add((serial, path));
                }
                bool pictures = before.TryGetValue("allpicturedata", out _) && after.TryGetValue("allpicturedata", out _);
                return (null, pictures ? serial.ToString() : null);
            }
            catch (Exception ex)
            {
                return (ex.Message, null);
            }
        }

        /// <summary>
        /// Keeps the pictures of before with the history entry the serial names. Gives an error
        /// text, or null.
        /// </summary>
        internal static string PushPictures(ConfigDescriptorState before, string serial, WrapperTagListener listener)
        {
            if (serial == null)
            {
                return null;
            }
            try
            {
                ScalarTag(listener.m_TransactionTag, "UPDATE history SET pictures = 1 WHERE serial = @p0", long.Parse(serial));
                foreach (var p in (List<ConfigDescriptorState.TestsRegistry>)before["allpicturedata"])
                {
                    ScalarTag(listener.m_TransactionTag, "INSERT INTO picture(serial, data, mime, type, width, height) VALUES(@p0, @p1, @p2, @p3, @p4, @p5)", long.Parse(serial), p.Data, p.MimeType, p.TypeName, p.Width, p.Height);
                }
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Puts the text fields of a history entry into the tags of the file.
        /// </summary>
        internal static void SetupTag(ConfigDescriptorState entry, ConfigDescriptorState state)
        {
            foreach (string key in HistoryKeys)
            {
                if (entry.TryGetValue(key, out object value))
                {
                    state[key] = value;
                }
            }
        }

        /// <summary>
        /// Reads the pictures kept with a history entry into its "allpicturedata". Gives an error
        /// text, or null.
        /// </summary>
        internal static string QueryTag(ConfigDescriptorState entry)
        {
            try
            {
                lock (m_LockTag)
                {
                    long serial = long.Parse((string)entry["tags_history_serial"]);
                    if ((long)ScalarTag(null, "SELECT pictures FROM history WHERE serial = @p0", serial) == 0)
                    {
                        return null;
                    }
                    var list = new List<ConfigDescriptorState.TestsRegistry>();
                    using (var command = CommandTag(SharedTag(), "SELECT data, mime, type, width, height FROM picture WHERE serial = @p0 ORDER BY rowid", serial))
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            list.Add(new ConfigDescriptorState.TestsRegistry
                            {
                                Data = (byte[])reader["data"],
                                MimeType = reader["mime"] as string,
                                TypeName = reader["type"] as string,
                                Width = Convert.ToInt32(reader["width"]),
                                Height = Convert.ToInt32(reader["height"])
                            });
                        }
                    }
                    entry["allpicturedata"] = list;
                    return null;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// After an undo put the entry's tags back: the entry is no longer history.
        /// </summary>
        internal static void DeleteEntry(string serial, WrapperTagListener listener)
        {
            ScalarTag(listener.m_TransactionTag, "DELETE FROM picture WHERE serial = @p0; DELETE FROM history WHERE serial = @p0", long.Parse(serial));
        }

        /// <summary>
        /// A file was deleted: its history goes with it.
        /// </summary>
        internal static void DeleteFileHistory(string path, WrapperTagListener listener)
        {
            ScalarTag(listener.m_TransactionTag, "DELETE FROM picture WHERE serial IN (SELECT serial FROM history WHERE path = @p0); DELETE FROM history WHERE path = @p0", path);
        }

        /// <summary>
        /// A file was deleted: the undo lists no longer name it.
        /// </summary>
        internal static void ForgetFile(string path)
        {
            lock (m_LockTag)
            {
                m_UndoTag.RemoveAll(u => u.Path == path);
                m_RenameTag.RemoveAll(r => r.Item2 == path);
            }
        }

        /// <summary>
        /// A rename the undo can put back; the file's history follows it.
        /// </summary>
        internal static void AddUndoRename(string oldPath, string newPath, WrapperTagListener listener)
        {
            ScalarTag(listener.m_TransactionTag, "UPDATE history SET path = @p1 WHERE path = @p0", oldPath, newPath);
            lock (m_LockTag)
            {
                m_RenameTag.Add((oldPath, newPath, false));
            }
        }

        /// <summary>
        /// A file was renamed: its history and undo entries follow it.
        /// </summary>
        internal static void FollowRename(string oldPath, string newPath)
        {
            lock (m_LockTag)
            {
                ScalarTag(null, "UPDATE history SET path = @p1 WHERE path = @p0", oldPath, newPath);
                for (int i = 0; i < m_UndoTag.Count; i++)
                {
                    if (m_UndoTag[i].Path == oldPath)
                    {
                        m_UndoTag[i] = (m_UndoTag[i].Serial, newPath);
                    }
                }
            }
        }
    }
}
