using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Timers;
using MusicTag.Properties;
using was.media;
using AxWMPLib;

namespace was.media
{
    /// <summary>
    /// Music Player Control
    /// </summary>
    public partial class WindowMediaPlayerForm : System.Windows.Forms.Form
    {
        public event EventHandler OnPlayListCompleteEvent;

        public event TrackPlayProgressEventHandler OnTrackPlaybackProgressEvent;

        public event TrackPlayCompleteEventHandler OnTrackCompleteEvent;

        public event TrackPlayStartEventHandler OnTrackStartEvent;

        public event EventHandler OnWindowClosed;

        public event EventHandler OnStartCopyComplete;

        public event EventHandler OnPreCopyComplete;

        private object MessageBoxDialog;
        private MediaItemDetail currentlyPlaying;
        private MediaItemDetail updatedCurrentlyPlaying;
        private BackgroundWorker _backgroundThreadCopy;
        private System.Timers.Timer UpdateDelay;
        private System.Timers.Timer progressTimer;
        private System.ComponentModel.IContainer components;
        private AxWMPLib.AxWindowsMediaPlayer mediaPlayer;

        //characteristics that can be set.
        #region characteristics

        protected bool _playerInstalled; //is Windows Media Player installed/accessible on the computer
        protected int _trackPlayTimeMax;
        protected int _trackPauseTime;
        protected int _timeScale;
        protected float _volume;

        protected System.Collections.Queue _trackList;
        protected bool _playing, _paused;

        protected bool _cachedTrackAvailable; //if there's a cached track available
        private bool _enableCaching;
        private bool _progressReportEnable;
        private bool _preparingToPlay;
        string _mediaCacheDirectoryPath;
        string _temporaryDirectoryPath;
        #endregion

        /// <summary>
        /// method that sets the temporary directory path
        /// </summary>
        /// <param name="value">the temporary directory path</param>
        public void setTemporaryDirectoryPath(string value)
        {
            _temporaryDirectoryPath = value;
        }
        /// <summary>
        /// gets the preparing to play flag
        /// </summary>
        public bool IsCaching_CHECKIFNEEDED
        {
            get
            {
                return _preparingToPlay;
            }
        }

        public virtual void setVolume(float setVol)
        {
            _volume = setVol;
            // The player expects an integer volume, so the fractional part is truncated: 42.9
            // becomes 42.
            mediaPlayer.settings.volume = (int)_volume;
        }


        /// <summary>
        /// see if the player is currently playing
        /// </summary>
        /// <returns>if the player is playing or not</returns>
        public bool IsPlaying()
        {
            return _playing;
        }

        /// <summary>
        /// get the currently playing UID
        /// </summary>
        /// <returns>long - the currently playing song UID</returns>
        public long getCurrentlyPlayingUID()
        {
            // Returns -1 when nothing is set. The constructor assigns an empty MediaItemDetail, so
            // before any track plays this returns that item's default UID rather than -1.
            if (currentlyPlaying == null)
            {
                return -1;
            }
            else
            {
                return currentlyPlaying.UID;
            }
        }

        /// <summary>
        /// get the currently playing song name
        /// </summary>
        /// <returns>string - the currently playing song name</returns>
        public string getCurrentlyPlayingName()
        {
            if (currentlyPlaying == null)
            {
                return "";
            }
            else
            {
                return currentlyPlaying.Name;
            }
        }

        /// <summary>
        /// get the currently playing album
        /// </summary>
        /// <returns>string - the currently playing album</returns>
        public string getCurrentlyPlayingAlbum()
        {
            if (currentlyPlaying == null)
            {
                return "";
            }
            else
            {
                return currentlyPlaying.Album;
            }
        }
        
        /// <summary>
        /// returns the currently playing URL
        /// </summary>
        /// <returns></returns>
        public virtual string getCurrentlyPlayingURL()
        {
            string url = "";
            Console.WriteLine(mediaPlayer.URL);
            url = mediaPlayer.URL;
            return (url);
        }
        /// <summary>
        /// determine if the player caches the media
        /// </summary>
        /// <param name="value">Boolean whether Player should cache the media</param>
        public void setEnableCaching(bool value)
        {
            _enableCaching = value;
            // The worker is created only once, on the first enable; disabling later leaves it and
            // its handlers in place.
            if (value && _backgroundThreadCopy == null)
            {
                _backgroundThreadCopy = new BackgroundWorker();
                _backgroundThreadCopy.WorkerReportsProgress = false;
                _backgroundThreadCopy.WorkerSupportsCancellation = true;
                _backgroundThreadCopy.DoWork += new DoWorkEventHandler(thread_DoWork);
                _backgroundThreadCopy.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_Complete);
            }
        }

        /// <summary>
        /// get the total time in ms of the currently playing track
        /// </summary>
        /// <returns>double - the currently playing track total time in ms</returns>
        protected virtual double getTotalTrackTime()
        {
            double returnValue = 0;
            // Reads currentMedia directly, so this throws when no media is loaded; the progress
            // tick catches and logs that.
            returnValue = ConvertToMilliseconds(mediaPlayer.currentMedia.duration);
            return (returnValue);
        }
        /// <summary>
        /// gets if the player is available
        /// </summary>
        /// <returns></returns>
        public bool getIsPlayerAvailable()
        {
            return _playerInstalled;
        }
        /// <summary>
        /// sets the percentage buffering complete
        /// </summary>
        /// <param name="value">the percentage buffered</param>
        public void setPercentageBufferingComplete(Int32 value)
        {
        }
        /// <summary>
        /// sets if progress report should be done
        /// </summary>
        /// <param name="value"></param>
        public void setProgressReportEnable(bool value)
        {
            _progressReportEnable = value;
        }


        /// <summary>
        /// sets the player availability
        /// </summary>
        /// <param name="available"></param>
        public void setIsPlayerAvailable(bool available)
        {
            _playerInstalled = available;
        }

        /// <summary>
        /// gets if the player is currently preparing to play
        /// </summary>
        /// <returns></returns>
        public bool IsPreparingToPlay()
        {
            return _preparingToPlay;
        }

        /// <summary>
        /// constructor
        /// </summary>
        public WindowMediaPlayerForm()
            : base()
        {
            MessageBoxDialog = null;
            _temporaryDirectoryPath = "";
            _playerInstalled = true;
            // The cache directory is the local application data folder with a trailing separator,
            // so file names can be appended directly.
            _mediaCacheDirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar.ToString();
            components = null;
            // Called before the queue and timers below are created, so the player setup must not
            // depend on them.
            initPlayer();
            _trackList = new Queue();
            _playing = false;
            _trackPlayTimeMax = 0;
            _trackPauseTime = 0;
            currentlyPlaying = new MediaItemDetail();
            // Fires every 20 ms once started; it is created stopped and Stop() stops it again.
            progressTimer = new System.Timers.Timer(20);
            progressTimer.Elapsed += new ElapsedEventHandler(this.progressTimer_Tick);
            progressTimer.Stop();
            // Enabled by _startNextDelayTimerRunning; this timer is not set to AutoReset false, so
            // it keeps firing every 200 ms until disabled.
            UpdateDelay = new System.Timers.Timer(200);
            UpdateDelay.Elapsed += new ElapsedEventHandler(_startNextDelay_Elapsed);
        }

        public void ShowPleaseWaitNotice(bool value)
        {
        }

        private void PleaseWaitNoticeHandler(object sender, bool value)
        {
        }

        /// <summary>
        /// delegate
        /// </summary>
        /// <param name="p0"></param>
        private delegate void FlagHandler(Boolean p0);

        protected delegate void _InvokeDelegateNoParams();

        /// <summary>
        /// called when the progress timer fires; reports the playback progress of the current track
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void progressTimer_Tick(object sender, ElapsedEventArgs e)
        {
            // The elapsed handler runs on a thread-pool thread, not the UI thread, so listeners
            // must marshal any UI work themselves. Each check is read separately, so state may
            // change between the check and the reads below.
            if (_progressReportEnable == true && OnTrackPlaybackProgressEvent != null && currentlyPlaying != null && _playing == true)
            {
                try
                {
                    TrackPlayProgressEventArgs arg = new TrackPlayProgressEventArgs();
                    arg.UID = currentlyPlaying.UID;
                    arg.TrackName = currentlyPlaying.Name;
                    arg.Artist = currentlyPlaying.Artist;
                    arg.Album = currentlyPlaying.Album;
                    arg.CurrentTime = getTrackTime();
                    arg.TotalTime = getTotalTrackTime();
                    // Exceptions from listeners and from the media player are caught and written
                    // to the console so a failing tick does not stop later ticks.
                    OnTrackPlaybackProgressEvent(this, arg);
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
        }
        #region Playlist / playback members

        /// <summary>
        /// add a file to the internally held queue to be played sequentially.
        /// </summary>
        /// <param name="trackPath">path of the song on disk</param>
        public void AddTrackToPlaylist(string trackPath)
        {
            _trackList.Enqueue(trackPath);
        }
        /// <summary>
        /// sets a track queue to play from
        /// </summary>
        /// <param name="playQueue"></param>
        public void setPlayList(ref Queue playQueue)
        {
            // Copies the caller's queue, so later changes to either queue do not affect the other.
            _trackList = new Queue(playQueue);
        }
        /// <summary>
        /// clear the set playlist, and perform actions to clean up when playback is completed.
        /// </summary>
        public virtual void ClearPlaylist()
        {
            if (_playerInstalled)
            {
                _playing = false;
                _paused = false;
                try
                {
                    _trackList.Clear();
                    // Both the current and the updated item are handed to the copy step; either
                    // may be null, which InitiateCopyOperation skips.
                    InitiateCopyOperation(currentlyPlaying);
                    InitiateCopyOperation(updatedCurrentlyPlaying);
                }
                catch (Exception)
                {
                    _playerInstalled = false;
                }
                _cachedTrackAvailable = false;
                _trackPlayTimeMax = 0;
            }
        }
        /// <summary>
        /// play the current tracks
        /// </summary>
        public virtual void Play()
        {
            // Starting playback always discards any stored pause position.
            if (_trackPauseTime != 0)
            {
                _trackPauseTime = 0;
            }
            _playing = true;
            _paused = false;
            mediaPlayer.Ctlcontrols.play();
            // Only the report flag is set here; progress events also need the progress timer
            // running, and Play does not start it.
            _progressReportEnable = true;
        }
        /// <summary>
        /// stop all tracks from playing, stop progress timer, and supporting actions.
        /// </summary>
        public virtual void Stop()
        {
            _trackPlayTimeMax = 0;
            _playing = false;
            _paused = false;
            mediaPlayer.Ctlcontrols.stop();
            progressTimer.Stop();
        }

        #endregion

        /// <summary>
        /// start a thread copying the item to its local copy path
        /// </summary>
        /// <param name="e"></param>
        private void InitiateCopyOperation(MediaItemDetail e)
        {
            Thread copyThread = default(Thread);
            try
            {
                // MessageBoxDialog is set to null in the constructor and assigned nowhere in this
                // class, so no copy thread starts unless something else sets it.
                if (MessageBoxDialog != null)
                {
                    if (e != null)
                    {
                        if (!String.IsNullOrEmpty(e.LocalCopyPath))
                        {
                            // A new thread is started per call; nothing here keeps, joins or
                            // cancels it, and any failure to start is swallowed by the empty
                            // catch.
                            copyThread = new Thread(new ParameterizedThreadStart(ProcessCopyThread));
                            copyThread.Start(e.LocalCopyPath);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// called when the background copy has finished; marks the cached track available unless cancelled.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        private void thread_Complete(Object e, RunWorkerCompletedEventArgs x)
        {
            bool Cancelled = default(bool);
            System.Console.WriteLine("DONE CACHING: setting to true: " + x.Cancelled);
            // A cancelled copy or one that ended in error leaves no cached track; any other
            // completion marks it as available.
            Cancelled = x.Cancelled || x.Error != null;
            if (Cancelled)
            {
                _cachedTrackAvailable = false;
            }
            else
            {
                _cachedTrackAvailable = true;
            }
        }
        /// <summary>
        /// get next track to play from the designated playlist
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private string getNextTrackToPlay(out MediaItemDetail e)
        {
            // The queue may hold MediaItemDetail objects or plain path strings. A string entry
            // returns its path with e set to null, so callers cannot rely on e being set whenever
            // a path is returned.
            string returnValue = null;
            if (_trackList == null || _trackList.Count == 0)
            {
                e = null;
                return null;
            }
            System.Object nextItemObj = _trackList.Dequeue();
            if (nextItemObj == null)
            {
                e = null;
                return null;
            }
            MediaItemDetail currentItem = null;
            if (nextItemObj is MediaItemDetail)
            {
                currentItem = (MediaItemDetail)nextItemObj;
                returnValue = currentItem.SourcePath;
            }
            else
            {
                // Any entry that is neither a MediaItemDetail nor a string throws
                // InvalidCastException after it has already been dequeued.
                returnValue = (string)nextItemObj;
            }
            e = currentItem;
            return (returnValue);
        }
        /// <summary>
        /// sets the currently playing values empty
        /// </summary>
        protected virtual void ClearCurrentlyPlaying()
        {
            _trackPlayTimeMax = 0;
        }

        /// <summary>
        /// hides the control window
        /// </summary>
        public void HideWrapper()
        {
            try
            {
                // Invoke blocks until the UI thread runs the delegate; errors, including the
                // handle not existing yet, are silently ignored.
                this.Invoke((System.Delegate)new MethodInvoker(_hideWrapper));
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// HideWrapper helper - invoked on the UI thread
        /// </summary>
        protected void _hideWrapper()
        {
            this.Visible = false;
        }

        /// <summary>
        /// Shows the control window
        /// </summary>
        public void ShowWrapper()
        {
            try
            {
                this.Invoke((System.Delegate)new MethodInvoker(_showWrapper));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ShowWrapper helper - invoked on the UI thread
        /// </summary>
        protected void _showWrapper()
        {
            this.Visible = true;
        }
        /// <summary>
        /// convert a time unit to milliseconds using the current timescale.
        /// </summary>
        /// <param name="timeunit">the time unit to convert to MS</param>
        /// <returns></returns>
        protected double ConvertToMilliseconds(double timeunit)
        {
            double returnValue = default(double);
            float MSPer = default(float);
            // Divided as a float, so _timeScale 250 gives 2.5; a _timeScale of 0 gives 0 and the
            // next line divides by zero. With _timeScale 200 and timeunit 5, the result is
            // 5 / 2 = 2.5.
            MSPer = _timeScale / 100f;
            // The input is narrowed to float before dividing, so precision beyond float is lost
            // even though the result is a double.
            returnValue = (float)timeunit / MSPer;
            return (returnValue);
        }
        /// <summary>
        /// convert milliseconds to the current timescale
        /// </summary>
        /// <param name="milliseconds">the time in milliseconds to convert to a current timescale</param>
        /// <returns></returns>
        protected double ConvertToTimeScale(double milliseconds)
        {
            float ratio = default(float);
            double returnValue = default(double);
            // Float division as in ConvertToMilliseconds: _timeScale 250 gives a ratio of 2.5, and
            // 50 gives 0.5.
            ratio = _timeScale / 100f;
            returnValue = (float)milliseconds * ratio;
            return (returnValue);
        }

        /// <summary>
        /// starts the delay timer
        /// </summary>
        protected void _startNextDelayTimerRunning()
        {
            UpdateDelay.Enabled = true;
        }
        /// <summary>
        /// called when the playlist is completed playing (cleanup actions)
        /// </summary>
        protected void PlaylistCompletedActions()
        {
            _playing = false;
            _paused = false;
            if (OnPlayListCompleteEvent != null)
            {
                // Raised before hiding so listeners can still read the form's state.
                OnPlayListCompleteEvent(this, new EventArgs());
            }
            this.Hide();
        }

        /// <summary>
        /// called when the window is closing; stops playback and hides the window instead of closing it
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        private void mediaPlayer_Closing(Object e, System.Windows.Forms.FormClosingEventArgs x)
        {
            Stop();
            // Cancelling the close keeps the form and its player control alive so it can be shown
            // again; listeners get both the playlist-complete and window-closed events.
            x.Cancel = true;
            if (OnPlayListCompleteEvent != null)
            {
                OnPlayListCompleteEvent(this, new EventArgs());
            }
            if (OnWindowClosed != null)
            {
                OnWindowClosed(this, new EventArgs());
            }
            this.Hide();
        }

        /// <summary>
        /// called when the class is disposed
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    
}
