/*
 * Reads the embedded tags of one audio file on a background task and reports them through the
 * OnTagReceived event. A caller invokes readFileTags, which records the path and queues
 * readFileTagsDoWork. That task checks that the file exists and has an accepted extension, then
 * opens it with TagLib#. It copies the tag values into a Recording with one Release, then asks
 * ExtractTagsFromPath whether the tags are complete enough to skip fingerprinting. Failures go to
 * the DebugAndFailHandler given to the constructor, and the StartShutdown flag, read by the task,
 * silences error reports and the event once set and can stop work before the file is opened.
 */
using System;
using System.Linq;
using TagLib;
using System.IO;
using System.Threading.Tasks;
using was.media;

namespace was.fingerprint
{
    #region Class Start
    /// <summary>
    /// Taglib# library reader class.
    /// </summary>
    public class WorkerTaglib
    {
        /// <summary>
        /// On tag recieved handler.
        /// </summary>
        public event OnTagReceivedEventHandler OnTagReceived;
        /// <summary>
        /// Shutdown flag.
        /// </summary>
        private bool     m_shutdownFlag;
        /// <summary>
        /// Track object.
        /// </summary>
        private Recording       m_track;
        /// <summary>
        /// Object mutex.
        /// </summary>
        private ApplicationContext          m_workerMutex;
        /// <summary>
        /// Track file path.
        /// </summary>
        private string          m_filePath;
        /// <summary>
        /// Debug and fail handler.
        /// </summary>
        private DebugAndFailHandler     m_debugAndFail;

        /// <summary>
        /// Read by the background task between steps; setting it true suppresses later error
        /// reports and the OnTagReceived event, and if set before the file is opened the task
        /// returns without reading anything.
        /// </summary>
        public bool StartShutdown
        {
            get { return m_shutdownFlag; }
            set { m_shutdownFlag = value; }
        }
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="DebugAndFailHandler">Debug and fail handler.</param>
        public WorkerTaglib(DebugAndFailHandler DebugAndFailHandler)
        {
            // A fresh object per worker, used only as the lock target in readFileTags.
            m_workerMutex = new ApplicationContext();
            m_debugAndFail = DebugAndFailHandler;
            StartShutdown = false;
        }
        /// <summary>
        /// Reads file tags.
        /// </summary>
        /// <param name="Path">Input path.</param>
        public void readFileTags(string Path)
        {
            // Each task is handed the path it was queued with, so a second call before the task
            // starts cannot replace the path it reads.
            lock (m_workerMutex)
            {
                // Print something
                m_debugAndFail.DebugHandler(null, "(taglib worker) Started..", DebugInfo.MESSAGE, null);
                // Set file path
                m_filePath = Path;
                // Start reading tags
                Task.Run(() => { this.readFileTagsDoWork(Path); });
            }


        }
        /// <summary>
        /// Reads file's tags.
        /// Runs the file in another thread.
        /// </summary>
        private void readFileTagsDoWork(string filePath)
        {
            // Only three exception types are caught: a corrupt file, an out-of-range value raised
            // while parsing, and IO errors; each is reported as a warning unless shutdown has
            // begun. Any other exception type is not handled here.
            try
            {
                // Check if file exists... if not fail and return
                if (System.IO.File.Exists(filePath) == false)
                {
                    // A missing file is reported, unless shutting down, and the task ends without
                    // raising OnTagReceived.
                    if (StartShutdown == false)
                        m_debugAndFail.ErrorHandler(m_filePath, "THe target file does not exist", ErrorTypes.TRACK_FILE_MISSING, DebugInfo.ERROR, null, true, m_filePath);

                    return;
                }

                // Check file extension and proceed only with the listed file types, in any case
                string extension = System.IO.Path.GetExtension(filePath).ToLower();
                // GetExtension keeps the leading dot and the value was lower-cased, so "Song.FLAC"
                // yields ".flac" and passes, while ".wav" is rejected and reported.
                if (extension != ".m4a" &&
                    extension != ".mp3" &&
                    extension != ".oga" &&
                    extension != ".ogg" &&
                    extension != ".flac")
                {
                    if (StartShutdown == false)
                        m_debugAndFail.ErrorHandler(m_filePath, "Invalid audio file", ErrorTypes.INVALID_AUDIO_FILE, DebugInfo.ERROR, null, true, m_filePath);

                    return;
                }

                // Last shutdown check before the file is opened; later checks only suppress
                // reporting.
                if (StartShutdown)
                    return;

                // Open file.
                using (var file = TagLib.File.Create(filePath))
                {
                    // Everything read below is stored in new Recording and Release objects before
                    // the using block disposes the TagLib file.
                    if(file != null)
                    {
                        // Create new file tags.
                        Recording tmp_file_tags = new Recording(filePath);
                        
                        // Read artists list.
                        int count = file.Tag.AlbumArtists.Count();
                        // Album artists fill the recording's Artists; a file with none leaves the
                        // list empty, which the binding step further down may fill from
                        // performers.
                        for (int i = 0; i < count; i++)
                        {
                            tmp_file_tags.Artists.Add(file.Tag.AlbumArtists[i]);
                        }

                        // Read track title.
                        if (file.Tag.Title != null)
                        {
                            tmp_file_tags.TrackTitle = file.Tag.Title;
                        }
                         
                        // Track's release object.
                        Release track_release = new Release("Track Release");
                      
                        // Read release date.
                        if (file.Tag.Year != 0)
                        {
                            // TagLib reports unset numeric fields as 0, so each one here and below
                            // is stored only when nonzero and the Release keeps its own value
                            // otherwise; the unsigned values are cast to int.
                            track_release.ReleaseDate = (int)file.Tag.Year;
                        }

                        // Read track number.
                        if (file.Tag.Track != 0)
                        {
                            track_release.TrackNumber = (int)file.Tag.Track;
                        }

                        // Read total number of tracks
                        if (file.Tag.TrackCount != 0)
                        {
                            track_release.TotalTracks = (int)file.Tag.TrackCount;
                        }

                        // Read track's disc number.
                        if (file.Tag.Disc != 0)
                        {
                            track_release.DiscNumber = (int)file.Tag.Disc;
                        }

                        // Read total number of discs.
                        if (file.Tag.DiscCount != 0)
                        {
                            track_release.TotalDiscs = (int)file.Tag.DiscCount;
                        }

                        // Read track's release title.
                        if (file.Tag.Album != null)
                        {
                            track_release.Release_Title = file.Tag.Album;
                        }

                        // Read composers.
                        if (file.Tag.Composers != null)
                        {
                            count = file.Tag.Composers.Count();
                            for (int i = 0; i < count; i++)
                            {
                                track_release.Composers.Add(file.Tag.Composers[i]);
                            }
                        }

                        // Read performers.
                        if (file.Tag.Performers != null)
                        {
                            count = file.Tag.Performers.Count();
                            for (int i = 0; i < count; i++)
                            {
                                track_release.SecondaryArtists.Add(file.Tag.Performers[i]);
                            }
                        }

                        // Read artists
                        if (file.Tag.AlbumArtists != null)
                        {
                            foreach (string art in file.Tag.AlbumArtists)
                            {
                                // Album artists are added a second time here, to the release, so
                                // they appear both on the recording and as ReleaseArtists.
                                track_release.ReleaseArtists.Add(art);
                            }
                        }

                        // Read pictures.
                        if (file.Tag.Pictures.Length > 0)
                        {
                            // Only the presence of embedded pictures is recorded; no image data is
                            // kept.
                            track_release.HasCoverArtOnTags = true;
                        }

                        // Read generes
                        int num_genres = file.Tag.Genres.Count();
                        for (int i = 0; i < num_genres; i++)
                        {
                            tmp_file_tags.Genres.Add(file.Tag.Genres[i]);
                        }

                        // Binding artists from release and recording stuff
                        if (track_release.SecondaryArtists.Count() == 0)
                        {
                            // If no performers were read, the release takes the recording's artist
                            // list; the next check then lets the recording take the release's
                            // list. Example: no album artists but performers ["A"] gives the
                            // release ["A"] and, through the second step, the recording ["A"] as
                            // well.
                            track_release.SecondaryArtists = tmp_file_tags.Artists;
                        }

                        if (tmp_file_tags.Artists.Count() == 0)
                        {
                            tmp_file_tags.Artists = track_release.SecondaryArtists;
                        }

                        // ExtractTagsFromPath reopens the file by its path and returns true when
                        // fingerprinting is needed; its result is passed on as
                        // NeedsFingerprinting.
                        bool needsfinger = ExtractTagsFromPath(tmp_file_tags, track_release, filePath);

                        // Add track's release.
                        tmp_file_tags.Releases.Add(track_release);

                        // Save the loaded track.
                        m_track = tmp_file_tags;

                        // The finished Recording is stored in m_track before this check, so it is
                        // kept even when shutdown suppresses the event.
                        if (StartShutdown == false)
                        {
                            m_debugAndFail.DebugHandler(null, "Taglib reading done..", DebugInfo.MESSAGE, null);
                            // Call to the parent parser.
                            if (OnTagReceived != null)
                            {
                                OnTagReceived(this,
                                    new OnTagReceivedEventArgs()
                                    {
                                        FilePath = filePath,
                                        TaggedMetadata = m_track,
                                        NeedsFingerprinting = needsfinger
                                    });
                            }
                        }
                    }
                    else
                    {
                        // Both the error report and the event are skipped during shutdown;
                        // otherwise the listener receives null TaggedMetadata with
                        // NeedsFingerprinting true, so it still gets a result for this path.
                        if (StartShutdown == false)
                            m_debugAndFail.ErrorHandler(m_filePath, "File is NULL!", ErrorTypes.TAGGING_LIBRARY_CRASH, DebugInfo.ERROR, null, false, m_filePath);

                        if (StartShutdown == false)
                        {
                            if (OnTagReceived != null)
                            {
                                OnTagReceived(this,
                                    new OnTagReceivedEventArgs()
                                {
                                    FilePath = filePath,
                                    TaggedMetadata = null,
                                    NeedsFingerprinting = true
                                });
                            }
                        }
                    }
                }
            }
            catch (TagLib.CorruptFileException ex_corrupt)
            {
                if (StartShutdown == false)
                    m_debugAndFail.ErrorHandler(m_filePath, "taglib-sharp - Corrupted file", ErrorTypes.TAGGING_LIBRARY_CRASH, DebugInfo.WARNING, ex_corrupt, true, m_filePath);
            }
            catch (ArgumentOutOfRangeException ex_range_out)
            {
                if (StartShutdown == false)
                    m_debugAndFail.ErrorHandler(m_filePath, "taglib-sharp - Value in stream does not exist", ErrorTypes.TAGGING_LIBRARY_CRASH, DebugInfo.WARNING, ex_range_out, true, m_filePath);
            }
            catch (IOException ex)
            {
                if (StartShutdown == false)
                    m_debugAndFail.ErrorHandler(m_filePath, "taglib-sharp - IO exception", ErrorTypes.MEDIA_LIBRARY_FILESYSTEM_ERROR, DebugInfo.WARNING, ex, true, m_filePath);
            }

        }

        /// <summary>
        /// Decides whether the file's tags are too incomplete to identify the track, returning true
        /// to request fingerprinting. It opens the file again and returns true when the title or
        /// album is missing, there are neither album artists nor performers, or the year, track
        /// number or track count is 0. Shutdown, a null file and any exception also return true, so
        /// false means every listed field is present. Example: a fully tagged track 3 whose total
        /// track count is unset returns true.
        /// </summary>
        private bool ExtractTagsFromPath(Recording File, Release Release, string FilePath)
        {
            try
            {
                m_debugAndFail.DebugHandler(null, "Checking tags for fingerprinting..", DebugInfo.MESSAGE, null);

                if (StartShutdown)
                    return true;

                var tmpFile = TagLib.File.Create(FilePath);
                if (tmpFile != null)
                {
                    m_debugAndFail.DebugHandler(null, "path has an audio file inside", DebugInfo.MESSAGE, null);
                    if (tmpFile.Tag.Title == null ||
                        (tmpFile.Tag.AlbumArtists.Count() == 0 && tmpFile.Tag.Performers.Count() == 0) ||
                        tmpFile.Tag.Album == null ||
                        tmpFile.Tag.Year == 0 || tmpFile.Tag.Track == 0 ||
                        tmpFile.Tag.TrackCount == 0)
                        return true;

                    return false;
                }
                else
                {
                    if (StartShutdown == false)
                        m_debugAndFail.ErrorHandler(m_filePath, "file does not contain anything?", ErrorTypes.TAGGING_LIBRARY_CRASH, DebugInfo.ERROR, null, false, m_filePath);

                    return true;
                }
            }
            catch (Exception Ex)
            {
                // Every exception is caught here, written to the console and, unless shutting
                // down, reported as a warning; the result still asks for fingerprinting.
                Console.WriteLine("taglib path has no media? " + Ex.ToString());
                if (StartShutdown == false)
                    m_debugAndFail.ErrorHandler(m_filePath, "Taglib had some IO/media issues. possibly path to non media.", ErrorTypes.MEDIA_LIBRARY_FILESYSTEM_ERROR, DebugInfo.WARNING, Ex,
                        false, m_filePath);

                return true;
            }
        }
    }
    #endregion
}
