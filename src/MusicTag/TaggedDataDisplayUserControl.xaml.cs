/*
 * Partial WPF user control that keeps the state for showing tagged music data: data containers,
 * the current file, its tags, artwork images and comment text. An assigned ArtworkManager is wired
 * to this control's artwork handlers, and outside subscribers attach through internal events whose
 * delegates are kept in private fields.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TagLib;
using System.ServiceModel;
using System.Windows.Threading;
using System.Drawing.Imaging;
using was.fingerprint;
using was.media;

namespace MusicTag
{
    public partial class TaggedDataDisplayUserControl : System.Windows.Controls.UserControl
    {
        #region Fields and properties

        private ImageToImageSourceConverter imageConverter = new ImageToImageSourceConverter();

        private Fingerprinting fingerprintService;
        private string filePath;

        private WindowMediaPlayerForm mediaPlayerForm;

        public List<TaggedMusicDataContainer> CurrentDataContainerList
        {
            // Hands out the control's own list rather than a copy, so callers that change it
            // change the control's data.
            get { return dataContainers; }
        }

        public TaggedMusicFile FirstTMF
        {
            get { return currentFile; }
        }

        public ArtworkManager ArtworkManager
        {
            get { return artworkManager; }
            // Each assignment attaches the three handlers to the new manager. Assigning null
            // throws at the first subscription.
            set
            {
                artworkManager = value;
                artworkManager.ArtworkObtained += new OnArtworkObtainedEvent(OnArtworkRetrieved);
                artworkManager.RequestLoopStarted += new OnLoopStartedEvent(RefreshArtworkDisplay);
                artworkManager.RequestLoopFinished += new OnLoopFinishedEvent(ResetArtworkDisplay);
            }
        }

        /// <summary>
        /// Starts empty so CurrentDataContainerList has a list to return before any data is added.
        /// </summary>
        private List<TaggedMusicDataContainer> dataContainers = new List<TaggedMusicDataContainer>();
        private TaggedMusicFile currentFile;
        private List<TagLib.Tag> currentTags = new List<TagLib.Tag>();

        /// <summary>
        /// Starts false until connection state is recorded.
        /// </summary>
        private bool connectionStatus = false;
        private ImageSource artworkSource;
        private System.Drawing.Image artworkImage;
        private string commentText;
        private ArtworkManager artworkManager;
        private bool isConfirmArtworkShown = false;

        /// <summary>
        /// Backing delegates for the internal events; each stays null until a subscriber is added.
        /// </summary>
        private ArtworkCommitDelegate artworkCommitHandler;
        private ArtworkRequestHandler artworkRequested;
        private ArtworkSearchDelegate artworkSearchHandler;
        private ManualTrackDetailEventHandler manualTrackDetailHandler;
        private RemoveArtworkEventHandler removeArtworkHandler;
        private TagDataEditedEventHandler tagDataEditedHandler;
        private System.EventHandler connectionChangedHandler;
        private System.EventHandler loadCompleted;
        private ArtworkLoadTracker artworkLoadTracker;
        private CoverArtImageReceivedEventHandler coverArtReceivedHandler;

        private bool isDirty;

        #endregion

        #region Events

        /// <summary>
        /// Explicit accessors combine subscribers into artworkCommitHandler; removing the last
        /// subscriber sets the field back to null.
        /// </summary>
        internal event ArtworkCommitDelegate ArtworkCommitted
        {
            add { artworkCommitHandler += value; }
            remove { artworkCommitHandler -= value; }
        }

        /// <summary>
        /// Subscribers to TrackSearchRequested are stored in artworkRequested.
        /// </summary>
        internal event ArtworkRequestHandler TrackSearchRequested
        {
            add { artworkRequested += value; }
            remove { artworkRequested -= value; }
        }

        internal event ArtworkSearchDelegate ArtworkSearchRequested
        {
            add { artworkSearchHandler += value; }
            remove { artworkSearchHandler -= value; }
        }

        internal event ManualTrackDetailEventHandler ManualTrackDetailRequested
        {
            add { manualTrackDetailHandler += value; }
            remove { manualTrackDetailHandler -= value; }
        }

        /// <summary>
        /// Subscribers are combined into removeArtworkHandler in the same way as the other events.
        /// </summary>
        internal event RemoveArtworkEventHandler ArtworkRemoveRequested
        {
            add { removeArtworkHandler += value; }
            remove { removeArtworkHandler -= value; }
        }

        #endregion
    }
}
