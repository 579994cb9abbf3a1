using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using TagLib;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Media;
using System.ComponentModel;
using was.fingerprint;
using System.Windows.Threading;
using MusicTag.Properties;
using System.Windows.Forms.Integration;

namespace MusicTag
{
    public partial class MusicTagUserControl : UserControl
    {
        private CustomObservableCollection<TaggedMusicFile> taggedFiles;
        private DirectoryFileScanByType directoryScanner;
        private Fingerprinting fingerprinter;
        private DatabaseManager database;
        private ArtworkManager artworkManager;
        private WelcomeToMusicTagUserControl welcomeControl;
        private TaggedDataDisplayUserControl dataDisplay;
        private ImageDisplayUserControl imageDisplay;
        private SelectAFileUserControl SelectAFileDisplay;
        private ImageToImageSourceConverter imageConverter;
        private CollectionViewSource fileListViewSource;
        private ListCollectionView fileListView;
        private EventHandler closeRequestedHandler;
        private int pendingOperations;
        private int completedOperations;
        private bool continueShown;
        private bool IsBusy;
        private bool isBusy;
        private bool isProcessing;
        private string currentMode = @"NOT SET";
        private static bool CanDownload;
        private bool cancelRequested;
        private bool isDownloading;
        private const int coverAlphaThreshold = 34;
        private const int coverBrightnessThreshold = 93;
        private Color backgroundColor = Colors.LightGray;
        private Color accentColor = Color.FromRgb(219, 219, 219);
        private string currentState = "";
        private DashedBorderAdorner dropAdorner;

        /// <summary>
        /// Explicit accessors keep subscribers in the private delegate field, which is what code
        /// raising the event has to invoke.
        /// </summary>
        internal event EventHandler CloseRequested
        {
            add { closeRequestedHandler += value; }
            remove { closeRequestedHandler -= value; }
        }

        /// <summary>
        /// Exposes the live collection under its base type. Changes made through it reach the bound
        /// list.
        /// </summary>
        internal ObservableCollection<TaggedMusicFile> Files
        {
            get { return taggedFiles; }
        }

        public MusicTagUserControl(Fingerprinting fingerprinting)
        {
            InitializeComponent();

            // hide the filter description
            gridFilterDescription.Background = 
                new SolidColorBrush(Color.FromRgb(247, 247, 247));

            // an image to image source converter
            imageConverter = new ImageToImageSourceConverter();

            // create our user controls that sit in the right hand side pane
            welcomeControl = new WelcomeToMusicTagUserControl();

            // an instance of the database connection handler
            database = new DatabaseManager();

            // Created before the view source is wired to it, since Source is assigned from this
            // field.
            taggedFiles = new CustomObservableCollection<TaggedMusicFile>();

            // One bitmap resource is shared by all three busy indicators.
            pictureBoxLoading.Image = Properties.Resources.BitmapResourceK;
            pictureBoxSelecting.Image = Properties.Resources.BitmapResourceK;
            pictureBoxFiltering.Image = Properties.Resources.BitmapResourceK;

            // The key comes from StatusText. The cast throws if the resource is missing or is not
            // a CollectionViewSource.
            fileListViewSource = (CollectionViewSource)this.Resources[StatusText.bvb(1474)];

            // set our businesss model as the data source of the collection view source
            fileListViewSource.Source = taggedFiles;

            // set up our local list collection view
            fileListView = (ListCollectionView)fileListViewSource.View;

            // The sort is added to the collection's default view. In WPF that view is separate
            // from the one the CollectionViewSource above created for fileListView.
            ICollectionView defaultView = CollectionViewSource.GetDefaultView(taggedFiles);
            // Cleared first so this stays the single sort key even if the view already had one.
            defaultView.SortDescriptions.Clear();
            defaultView.SortDescriptions.Add(
                new SortDescription(StatusText.bvb(1497), ListSortDirection.Ascending));

            // save a reference to the fingerprinting object that is passed to us
            fingerprinter = fingerprinting;

            // register the event handler for fingerprint available
            fingerprinter.OnDataAvailable += OnFingerprintDataAvailable;

            // register the event handler for fingerprint queue
            fingerprinter.OnQueueEmpty += OnLoadComplete;

            // and for on fail
            fingerprinter.OnFail += OnFingerprintFailed;
            
            // and initialized
            fingerprinter.OnInitialized += OnFingerprintInitialized;

            // and indicate that we will produce lists
            fingerprinter.ProduceLists = true;

            // an instance of the artwork manager
            artworkManager = new ArtworkManager();

            // set up event handlers for the artwork search manager
            artworkManager.ArtworkObtained += HandleArtworkObtained;
            artworkManager.RequestLoopStarted += HandleLoopStarted;
            artworkManager.RequestLoopFinished += HandleLoopFinished;

            // and the data display (this is the one that displays the ID3 tag stuff)
            dataDisplay = new TaggedDataDisplayUserControl(fingerprinter);

            // A committed artwork reuses the selection handler, so the list refresh runs the same
            // way as a new selection.
            dataDisplay.ArtworkCommitted += OnSelectionChanged;

            // we need to be notified if a cover art image is received
            dataDisplay.OnCoverArtImageReceived += OnArtworkChanged;

            dataDisplay.ArtworkSearchRequested += BuildArtworkInfo;
            dataDisplay.TrackSearchRequested += OnTrackSearchRequested;

            // we need to be notified if a track detail edit should be applied
            // to other tracks that are selected
            dataDisplay.ManualTrackDetailRequested += SaveTrackDetails;

            // request remove artwork thumbnail from list
            dataDisplay.ArtworkRemoveRequested += RemoveArtworkFromDatabase;

            dataDisplay.TagDataEdited += UpdateTagsFromDatabase;
            dataDisplay.ConnectionChanged += EnableFileList;
            dataDisplay.TagsSaved += OnDataLoaded;

            // request database manager as needed
            dataDisplay.ProgressChanged += GetDatabaseManager;
            // The display gets the same manager whose events are wired above, so searches it
            // starts report back to this control.
            dataDisplay.ArtworkManager = artworkManager;

            // Runs only after dataDisplay exists, because the tag content view may show it.
            SetTagContentView(true);

            // again, but the image display user control
            imageDisplay = new ImageDisplayUserControl();
            imageDisplay.OnClosedEventHandler += ClearImageDisplay;

            // and the select a file user control;
            SelectAFileDisplay = new SelectAFileUserControl();
        }

        // provides a reference to our database manager to show information 
        // in the right hand side tag content
        private DatabaseManager GetDatabaseManager(object sender, EventArgs e)
        {
            // send it
            return database;
        }

        // respond to our artwork search loop starting
        private void HandleLoopStarted(object sender)
        {
            // if this is NOT a full search, then update the display
            if (artworkManager.ActiveRequestType == SearchType.Single)
                this.Dispatcher.Invoke(DispatcherPriority.Normal,
                    new Action(UpdateFileCommandStates));
        }

        // respond to our artwork search loop finishing
        private void HandleLoopFinished(object sender)
        {
            // if this is a NOT a full search, 
            // then indicate searching is complete
            if (artworkManager.ActiveRequestType == SearchType.Single)
                this.Dispatcher.Invoke(DispatcherPriority.Normal,
                    new Action(UpdateMenuStates));
        }

        // respond to one of our artwork queries returning an image
        private void HandleArtworkObtained(object sender,
            System.Drawing.Image artwork ,ArtworkRequest info)
        {
            // Only single-item requests rescan. Invoke blocks the artwork thread until ScanFolder
            // has run on the UI thread.
            if (info.RequestType == SearchType.Single)
                this.Dispatcher.Invoke(DispatcherPriority.Normal,
                    new Action(ScanFolder));
        }

        internal void ShutdownFingerprinting()
        {
            isStopping = true;

            // Only present once a scan has started. It is cancelled before the fingerprinter shuts
            // down, so the scanner stops handing over files first.
            if (directoryScanner != null)
                directoryScanner.CancelOperation(0);

            // The shutdown is guarded the same way, so calling this twice or before setup does not
            // throw.
            if (fingerprinter != null)
                fingerprinter.CommenceShutdown();
        }

        /// <summary>
        /// This entry point reuses the click handler with null event args, so the handler must not
        /// read them.
        /// </summary>
        internal void AddFiles()
        {
            OnAddFilesClick(this, null);
        }

        /// <summary>
        /// Same pattern; the selected-click handler is called without event args.
        /// </summary>
        internal void RemoveSelectedFiles()
        {
            OnProcessSelectedClick(this, null);
        }

        internal bool ApplyAllFilesView()
        {
            // This always returns true. The filter and the mode change only happen when no
            // processing is running, so a busy control is never refiltered.
            if (!isProcessing)
            {
                currentMode = StatusText.bvb(544);
                ShowFullyTaggedFiles();
            }
            return true;
        }

        internal bool ApplyPartiallyTaggedView()
        {
            // An empty list returns false before the mode is touched, so the current mode stays
            // unchanged on a no-op.
            if (taggedFiles.Count() <= 0)
                return false;
            if (isProcessing)
                return false;

            // The mode is set before the count check, which runs under the new mode.
            currentMode = StatusText.bvb(548);
            StartPartiallyTaggedScan();
            return true;
        }

        internal bool ApplyUntaggedView()
        {
            if (taggedFiles.Count() <= 0)
                return false;
            if (isProcessing)
                return false;

            currentMode = StatusText.bvb(556);
            StartUntaggedScan();
            return true;
        }

        internal bool ApplyModifiedView()
        {
            if (taggedFiles.Count() <= 0)
                return false;
            if (isProcessing)
                return false;

            // Same order as the partially tagged view: set the mode, then filter.
            currentMode = StatusText.bvb(531);
            ShowNotFullyTaggedFiles();
            return true;
        }

        /// <summary>
        /// The browse handler gets a null argument here as well.
        /// </summary>
        internal void BrowseForFolder()
        {
            OnBrowseFolderClick(this, null);
        }

        /// <summary>
        /// Same guards as the view methods above, but the mode and the filter are left untouched.
        /// </summary>
        internal bool CanChangeView()
        {
            if (taggedFiles.Count() == 0)
                return false;
            if (isProcessing)
                return false;
            return true;
        }

        private void ShowSelectedFilesOnClick(object sender, RoutedEventArgs e)
        {
            dataDisplay.CheckForChanges();
            // Pending edits are checked first so the filter sees current modified state. The cast
            // throws if the list holds anything other than TaggedMusicFile.
            IEnumerable<TaggedMusicFile> files = listBoxFiles.SelectedItems.Cast<TaggedMusicFile>()
                .Where(EventHandlers.Instance.IsVisibleUnmodified);
            ProcessMusicFiles(files);
        }

        internal void SaveAllChanges()
        {
            dataDisplay.CheckForChanges();
            // Same as above, but over every file rather than the selection.
            IEnumerable<TaggedMusicFile> files = taggedFiles.Cast<TaggedMusicFile>()
                .Where(EventHandlers.Instance.IsVisibleUnmodifiedAlt);
            ProcessMusicFiles(files);
        }

        internal void SaveSelectedChanges()
        {
            dataDisplay.CheckForChanges();
            IEnumerable<TaggedMusicFile> files = listBoxFiles.SelectedItems.Cast<TaggedMusicFile>()
                .Where(EventHandlers.Instance.IsVisibleUnmodifiedCheck);
            ProcessMusicFiles(files);
        }

        private void OnShowSelectedClick(object sender, RoutedEventArgs e)
        {
            SaveSelectedChanges();
        }

        internal void SaveAllChangesBeforeClose()
        {
            dataDisplay.CheckForChanges();
            // The result goes to the save preparation rather than to the display.
            IEnumerable<TaggedMusicFile> files = taggedFiles.Cast<TaggedMusicFile>()
                .Where(EventHandlers.Instance.IsVisibleUnmodifiedSecond);
            PrepareFilesForSave(files);
        }

        internal bool UpdateSaveState()
        {
            // Controls and the save button are disabled and the cancel flag is set before the
            // check. Either path, popup or shutdown, then runs with no user command able to start
            // new work.
            SetControlsEnabled(false);
            buttonSaveChanges.IsEnabled = false;
            this.cancelRequested = true;

            // Close is deferred when any file matches this check: the save popup opens and true is
            // returned, so fingerprinting keeps running until the popup is answered. Only when no
            // file matches does shutdown start here and false come back.
            if (taggedFiles.Any(EventHandlers.Instance.IsVisibleUnmodifiedThird))
            {
                popupSaveOnClose.IsOpen = true;
                return true;
            }

            ShutdownFingerprinting();
            return false;
        }
    }
}
