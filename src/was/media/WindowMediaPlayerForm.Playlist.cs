using System;
using System.ComponentModel;
using System.IO;
using System.Timers;

namespace was.media
{
    public partial class WindowMediaPlayerForm
    {
        /// <summary>
        /// Creates the player control inside the form, and the form's handle: the form is never
        /// shown, and the timer's BeginInvoke needs the handle to reach the UI thread. A machine
        /// without the player is marked unavailable instead of failing.
        /// </summary>
        private void initPlayer()
        {
            try
            {
                _timeScale = 100;
                mediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
                mediaPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
                Controls.Add(mediaPlayer);
                CreateHandle();
                FormClosing += new System.Windows.Forms.FormClosingEventHandler(mediaPlayer_Closing);
            }
            catch (Exception)
            {
                _playerInstalled = false;
            }
        }

        /// <summary>
        /// Queues an item; its source path is played when its turn comes.
        /// </summary>
        public void AddTrackToPlaylist(MediaItemDetail item)
        {
            _trackList.Enqueue(item);
        }

        /// <summary>
        /// Stops the current track and starts the next one of the playlist; with none left the
        /// playlist is complete.
        /// </summary>
        public void SkipNext()
        {
            mediaPlayer.Ctlcontrols.stop();
            progressTimer.Stop();
            MediaItemDetail item;
            string path = getNextTrackToPlay(out item);
            if (path == null)
            {
                PlaylistCompletedActions();
                return;
            }

            currentlyPlaying = item ?? new MediaItemDetail { SourcePath = path };
            mediaPlayer.URL = path;
            _trackPlayTimeMax = (int)getTotalTrackTime();
            Play();
            progressTimer.Start();
            _startNextDelayTimerRunning();

            if (OnTrackStartEvent != null)
                OnTrackStartEvent(this, new TrackPlayEventArgs { UID = currentlyPlaying.UID, Artist = currentlyPlaying.Artist, Name = currentlyPlaying.Name, IsVideo = currentlyPlaying.IsVideo, Successful = true });
        }

        /// <summary>
        /// Play position of the current track, in the same unit as getTotalTrackTime.
        /// </summary>
        protected virtual double getTrackTime()
        {
            return ConvertToMilliseconds(mediaPlayer.Ctlcontrols.currentPosition);
        }

        /// <summary>
        /// Watches the current track; once its time is up the track is complete and the next one starts.
        /// </summary>
        private void _startNextDelay_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!_playing || _paused || getTrackTime() < _trackPlayTimeMax)
                return;

            UpdateDelay.Enabled = false;
            _playing = false;
            if (OnTrackCompleteEvent != null)
                OnTrackCompleteEvent(this, new TrackPlayEventArgs { UID = currentlyPlaying.UID, Artist = currentlyPlaying.Artist, Name = currentlyPlaying.Name, IsVideo = currentlyPlaying.IsVideo, Successful = true });
            BeginInvoke(new System.Windows.Forms.MethodInvoker(SkipNext));
        }

        /// <summary>
        /// Background copy of the current track into the media cache.
        /// </summary>
        private void thread_DoWork(object sender, DoWorkEventArgs e)
        {
            if (currentlyPlaying == null || string.IsNullOrEmpty(currentlyPlaying.SourcePath))
                return;
            string target = Path.Combine(_mediaCacheDirectoryPath, Path.GetFileName(currentlyPlaying.SourcePath));
            File.Copy(currentlyPlaying.SourcePath, target, true);
            currentlyPlaying.LocalCopyPath = target;
            e.Cancel = _backgroundThreadCopy.CancellationPending;
        }

        /// <summary>
        /// Removes a cached local copy once playback is over.
        /// </summary>
        private void ProcessCopyThread(object localCopyPath)
        {
            string path = localCopyPath as string;
            if (File.Exists(path))
                File.Delete(path);
            if (OnPreCopyComplete != null)
                OnPreCopyComplete(this, EventArgs.Empty);
        }
    }
}
