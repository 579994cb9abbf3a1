/*
 * Builds the tag editor control's layout in code. The root grid has three columns: the file list
 * with its overlay panels on the left, a splitter in the middle, and commands, download progress,
 * the tag area and a status bar on the right, with two confirmation popups added to the root.
 * InitializeComponent runs once per instance and must run before any helper here, because every
 * helper reads controls that it stores in the internal fields. The helpers build tag containers
 * for a file, map a path segment type to a tag value and save containers to the database. Others
 * switch command states and remove the selected tracks from a background thread, reaching the list
 * only through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using TagLib;
using File = System.IO.File;
using Image = System.Windows.Controls.Image;
using Label = System.Windows.Controls.Label;
using ListBox = System.Windows.Controls.ListBox;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for MusicTagUserControl.xaml
    /// </summary>
    public partial class MusicTagUserControl : UserControl
    {
        /// <summary>
        /// Set on the first InitializeComponent call, so a later call returns at once instead of
        /// building a second tree and attaching every handler twice.
        /// </summary>
        private bool contentLoaded;

        internal Grid gridLeft;
        /// <summary>
        /// Middle row of gridLeft, which holds gridFilterDescription; it is the only row definition
        /// of gridLeft kept in a field.
        /// </summary>
        internal RowDefinition viewStatusRow;
        internal Grid gridTopRowLeft;
        internal Button buttonScanFolder;
        internal Button buttonAddFiles;
        internal Button buttonRemoveFiles;
        internal Button buttonSelectAll;
        internal Grid gridFilterDescription;
        internal Label labelCancelFilter;
        internal Grid gridListFiles;
        internal ListBox listBoxFiles;
        internal MenuItem contextMenuFilesAddFiles;
        internal MenuItem contextMenuFilesRemoveFiles;
        internal MenuItem contextMenuFilesDownload;
        internal MenuItem contextMenuFilesSaveChanges;
        internal MenuItem contextMenuFilesRevertTags;
        internal MenuItem contextMenuGuessTitleFromFileName;
        internal MenuItem contextMenuChangeFileNameFromTags;
        internal MenuItem contextMenuAutoNumberSelectedTracks;
        internal MenuItem contextMenuFilesOpenLocation;
        internal MenuItem contextMenuFilesRemoveTags;
        /// <summary>
        /// This grid, like gridLoadingFileList, gridSelectingFiles and gridFilteringFiles, goes
        /// into row 2 of gridLeft, the same cell as gridListFiles, so they overlap and later
        /// children draw above earlier ones.
        /// </summary>
        internal Grid gridAddFilesHere;
        internal Border borderFilesHere;
        internal TextBlock textBlockAddFilesHere;
        internal Grid gridLoadingFileList;
        /// <summary>
        /// A Windows Forms picture box, placed into the WPF tree through HostPictureBox.
        /// </summary>
        internal System.Windows.Forms.PictureBox pictureBoxLoading;
        internal Button buttonLoadFilesCancel;
        internal Grid gridSelectingFiles;
        internal System.Windows.Forms.PictureBox pictureBoxSelecting;
        internal Grid gridFilteringFiles;
        internal System.Windows.Forms.PictureBox pictureBoxFiltering;
        internal GridSplitter splitterVertical;
        internal Grid gridRightHandSide;
        internal Grid gridTopRowRight;
        internal Button buttonDownload;
        internal Button buttonSaveChanges;
        internal Grid gridDownloadProgressDisplay;
        internal Label labelDownloadProgress;
        internal ProgressBar progressBarDownloadProgress;
        internal Image image1;
        internal Button buttonCancelProgress;
        internal Grid tagContent;
        internal Grid gridStatusBar;
        internal Label labelFileCount;
        internal Label labelOnlineStatus;
        internal Image imageOnlineStatus;
        internal Popup popupSaveOnClose;
        internal TextBlock labelPopup;
        internal Button buttonPopupSaveYes;
        internal Button buttonPopupSaveNo;
        internal Popup popupRemoveTags;
        internal TextBlock labelPopup2;
        internal Button buttonPopupRemoveYes;
        internal Button buttonPopupRemoveNo;

        /// <summary>
        /// Builds the control's layout and hooks up its events.
        /// </summary>
        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            contentLoaded = true;

            Loaded += OnLoadedAttachAdorner;

            var root = new Grid();
            root.ColumnDefinitions.Add(new ColumnDefinition());
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.ColumnDefinitions.Add(new ColumnDefinition());

            // Left hand side: the file list and the overlays shown in its place
            gridLeft = new Grid();
            gridLeft.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            viewStatusRow = new RowDefinition { Height = GridLength.Auto };
            gridLeft.RowDefinitions.Add(viewStatusRow);
            gridLeft.RowDefinitions.Add(new RowDefinition());
            Grid.SetColumn(gridLeft, 0);
            root.Children.Add(gridLeft);

            gridTopRowLeft = new Grid();
            var topRowLeftPanel = new StackPanel { Orientation = Orientation.Horizontal };
            buttonScanFolder = new Button();
            buttonScanFolder.Click += OnBrowseFolderClick;
            topRowLeftPanel.Children.Add(buttonScanFolder);
            buttonAddFiles = new Button();
            buttonAddFiles.Click += OnAddFilesClick;
            topRowLeftPanel.Children.Add(buttonAddFiles);
            buttonRemoveFiles = new Button();
            buttonRemoveFiles.Click += OnProcessSelectedClick;
            topRowLeftPanel.Children.Add(buttonRemoveFiles);
            buttonSelectAll = new Button();
            buttonSelectAll.Click += OnStartClick;
            topRowLeftPanel.Children.Add(buttonSelectAll);
            gridTopRowLeft.Children.Add(topRowLeftPanel);
            Grid.SetRow(gridTopRowLeft, 0);
            gridLeft.Children.Add(gridTopRowLeft);

            gridFilterDescription = new Grid();
            var filterPanel = new StackPanel { Orientation = Orientation.Horizontal };
            labelCancelFilter = new Label();
            filterPanel.Children.Add(labelCancelFilter);
            var imageCancelFilter = new Image();
            imageCancelFilter.MouseLeftButtonUp += RaiseCompleted;
            filterPanel.Children.Add(imageCancelFilter);
            gridFilterDescription.Children.Add(filterPanel);
            Grid.SetRow(gridFilterDescription, 1);
            gridLeft.Children.Add(gridFilterDescription);

            gridListFiles = new Grid();
            listBoxFiles = new ListBox { SelectionMode = SelectionMode.Extended, AllowDrop = true };
            listBoxFiles.SelectionChanged += OnSelectedFilesChanged;
            listBoxFiles.Drop += OnFileDrop;
            listBoxFiles.KeyUp += OnKeyDown;
            listBoxFiles.DragEnter += OnFileDragOver;

            var contextMenuFiles = new ContextMenu();
            contextMenuFilesAddFiles = new MenuItem();
            contextMenuFilesAddFiles.Click += OnAddFilesClick;
            contextMenuFiles.Items.Add(contextMenuFilesAddFiles);
            contextMenuFilesRemoveFiles = new MenuItem();
            contextMenuFilesRemoveFiles.Click += OnProcessSelectedClick;
            contextMenuFiles.Items.Add(contextMenuFilesRemoveFiles);
            contextMenuFilesDownload = new MenuItem();
            contextMenuFilesDownload.Click += DownloadMissingTagsCore;
            contextMenuFiles.Items.Add(contextMenuFilesDownload);
            contextMenuFilesSaveChanges = new MenuItem();
            contextMenuFilesSaveChanges.Click += OnShowSelectedClick;
            contextMenuFiles.Items.Add(contextMenuFilesSaveChanges);
            contextMenuFilesRevertTags = new MenuItem();
            contextMenuFilesRevertTags.Click += OnSaveSelectedClick;
            contextMenuFiles.Items.Add(contextMenuFilesRevertTags);
            contextMenuGuessTitleFromFileName = new MenuItem();
            contextMenuGuessTitleFromFileName.Click += FillSelectedFromFileName;
            contextMenuFiles.Items.Add(contextMenuGuessTitleFromFileName);
            contextMenuChangeFileNameFromTags = new MenuItem();
            contextMenuChangeFileNameFromTags.Click += OnRenameFilesClick;
            contextMenuFiles.Items.Add(contextMenuChangeFileNameFromTags);
            contextMenuAutoNumberSelectedTracks = new MenuItem();
            contextMenuAutoNumberSelectedTracks.Click += OnAutoNumberClick;
            contextMenuFiles.Items.Add(contextMenuAutoNumberSelectedTracks);
            contextMenuFilesOpenLocation = new MenuItem();
            contextMenuFilesOpenLocation.Click += OpenSelectedItemLocation;
            contextMenuFiles.Items.Add(contextMenuFilesOpenLocation);
            contextMenuFilesRemoveTags = new MenuItem();
            contextMenuFilesRemoveTags.Click += OnSelectionChanged;
            contextMenuFiles.Items.Add(contextMenuFilesRemoveTags);
            listBoxFiles.ContextMenu = contextMenuFiles;

            gridListFiles.Children.Add(listBoxFiles);
            Grid.SetRow(gridListFiles, 2);
            gridLeft.Children.Add(gridListFiles);

            gridAddFilesHere = new Grid();
            borderFilesHere = new Border { AllowDrop = true };
            borderFilesHere.DragEnter += OnFileDragOver;
            borderFilesHere.Drop += OnFileDrop;
            textBlockAddFilesHere = new TextBlock();
            borderFilesHere.Child = textBlockAddFilesHere;
            gridAddFilesHere.Children.Add(borderFilesHere);
            Grid.SetRow(gridAddFilesHere, 2);
            gridLeft.Children.Add(gridAddFilesHere);

            gridLoadingFileList = new Grid();
            var loadingPanel = new StackPanel();
            pictureBoxLoading = new System.Windows.Forms.PictureBox();
            loadingPanel.Children.Add(HostPictureBox(pictureBoxLoading));
            buttonLoadFilesCancel = new Button();
            buttonLoadFilesCancel.Click += CancelDirectoryScan;
            loadingPanel.Children.Add(buttonLoadFilesCancel);
            gridLoadingFileList.Children.Add(loadingPanel);
            Grid.SetRow(gridLoadingFileList, 2);
            gridLeft.Children.Add(gridLoadingFileList);

            gridSelectingFiles = new Grid();
            pictureBoxSelecting = new System.Windows.Forms.PictureBox();
            gridSelectingFiles.Children.Add(HostPictureBox(pictureBoxSelecting));
            Grid.SetRow(gridSelectingFiles, 2);
            gridLeft.Children.Add(gridSelectingFiles);

            gridFilteringFiles = new Grid();
            pictureBoxFiltering = new System.Windows.Forms.PictureBox();
            gridFilteringFiles.Children.Add(HostPictureBox(pictureBoxFiltering));
            Grid.SetRow(gridFilteringFiles, 2);
            gridLeft.Children.Add(gridFilteringFiles);

            splitterVertical = new GridSplitter { Width = 5, HorizontalAlignment = HorizontalAlignment.Stretch };
            Grid.SetColumn(splitterVertical, 1);
            root.Children.Add(splitterVertical);

            // Right hand side: commands, download progress, tags and the status bar
            gridRightHandSide = new Grid();
            gridRightHandSide.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridRightHandSide.RowDefinitions.Add(new RowDefinition());
            gridRightHandSide.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetColumn(gridRightHandSide, 2);
            root.Children.Add(gridRightHandSide);

            gridTopRowRight = new Grid();
            var topRowRightPanel = new StackPanel { Orientation = Orientation.Horizontal };
            buttonDownload = new Button();
            buttonDownload.Click += DownloadMissingTagsCore;
            topRowRightPanel.Children.Add(buttonDownload);
            buttonSaveChanges = new Button();
            buttonSaveChanges.Click += ShowSelectedFilesOnClick;
            topRowRightPanel.Children.Add(buttonSaveChanges);
            gridTopRowRight.Children.Add(topRowRightPanel);
            Grid.SetRow(gridTopRowRight, 0);
            gridRightHandSide.Children.Add(gridTopRowRight);

            gridDownloadProgressDisplay = new Grid();
            var downloadPanel = new StackPanel();
            labelDownloadProgress = new Label();
            downloadPanel.Children.Add(labelDownloadProgress);
            progressBarDownloadProgress = new ProgressBar();
            downloadPanel.Children.Add(progressBarDownloadProgress);
            image1 = new Image();
            downloadPanel.Children.Add(image1);
            buttonCancelProgress = new Button();
            buttonCancelProgress.Click += HandleDownloadClick;
            downloadPanel.Children.Add(buttonCancelProgress);
            gridDownloadProgressDisplay.Children.Add(downloadPanel);
            Grid.SetRow(gridDownloadProgressDisplay, 1);
            gridRightHandSide.Children.Add(gridDownloadProgressDisplay);

            tagContent = new Grid();
            Grid.SetRow(tagContent, 1);
            gridRightHandSide.Children.Add(tagContent);

            gridStatusBar = new Grid();
            var statusPanel = new StackPanel { Orientation = Orientation.Horizontal };
            labelFileCount = new Label();
            statusPanel.Children.Add(labelFileCount);
            labelOnlineStatus = new Label();
            statusPanel.Children.Add(labelOnlineStatus);
            imageOnlineStatus = new Image();
            statusPanel.Children.Add(imageOnlineStatus);
            gridStatusBar.Children.Add(statusPanel);
            Grid.SetRow(gridStatusBar, 2);
            gridRightHandSide.Children.Add(gridStatusBar);

            // Confirmation popups
            popupSaveOnClose = new Popup();
            var saveOnClosePanel = new StackPanel();
            labelPopup = new TextBlock();
            saveOnClosePanel.Children.Add(labelPopup);
            buttonPopupSaveYes = new Button();
            buttonPopupSaveYes.Click += OnSaveOnCloseClick;
            saveOnClosePanel.Children.Add(buttonPopupSaveYes);
            buttonPopupSaveNo = new Button();
            buttonPopupSaveNo.Click += OnSaveOnCloseDeclined;
            saveOnClosePanel.Children.Add(buttonPopupSaveNo);
            popupSaveOnClose.Child = saveOnClosePanel;
            root.Children.Add(popupSaveOnClose);

            popupRemoveTags = new Popup();
            var removeTagsPanel = new StackPanel();
            labelPopup2 = new TextBlock();
            removeTagsPanel.Children.Add(labelPopup2);
            buttonPopupRemoveYes = new Button();
            buttonPopupRemoveYes.Click += OnRemoveTagsConfirmed;
            removeTagsPanel.Children.Add(buttonPopupRemoveYes);
            buttonPopupRemoveNo = new Button();
            buttonPopupRemoveNo.Click += OnRemoveTagsCancelled;
            removeTagsPanel.Children.Add(buttonPopupRemoveNo);
            popupRemoveTags.Child = removeTagsPanel;
            root.Children.Add(popupRemoveTags);

            // The list shows the files through the collection view source the constructor looks up.
            var fileListSource = new System.Windows.Data.CollectionViewSource();
            Resources[StatusText.bvb(1474)] = fileListSource;
            listBoxFiles.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding { Source = fileListSource });

            Content = root;
        }

        /// <summary>
        /// Each call creates a new WindowsFormsHost, so each picture box gets its own host.
        /// </summary>
        private static WindowsFormsHost HostPictureBox(System.Windows.Forms.PictureBox pictureBox)
        {
            return new WindowsFormsHost { Child = pictureBox };
        }

        /// <summary>
        /// Builds the tag containers for a file: from the database when the track is known there and usable,
        /// otherwise from the tags in the file itself.
        /// </summary>
        private List<TaggedMusicDataContainer> BuildDataContainers(TaggedMusicFile t)
        {
            // Stays null when neither branch applies, for example when the track is not usable
            // from the database and its file no longer exists, so callers must handle a null list.
            List<TaggedMusicDataContainer> taggedMusicDataContainers = null;

            // The database path needs a non-negative track id and a visible file that is neither
            // read-only nor corrupted; any other case reads the tags from the file on disk.
            if (t.DatabaseTrackId >= 0 && !t.IsReadOnly && !t.IsCorrupted && t.IsVisible)
            {
                taggedMusicDataContainers = new List<TaggedMusicDataContainer> {new TaggedMusicDataContainer(t, database.GetDetails(t.DatabaseTrackId), database.GetCustomTagValues(t.DatabaseTrackId))};
            }
            else if (File.Exists(t.FilePath))
            {
                using (TagLib.File tagFile = TagLib.File.Create(t.FilePath))
                {
                    if (tagFile != null)
                    {
                        // The file branch wraps the single TagLib tag in a one-item list and
                        // passes null for the custom tag values, which only the database branch
                        // supplies.
                        taggedMusicDataContainers = new List<TaggedMusicDataContainer> {new TaggedMusicDataContainer(t, new List<Tag> {tagFile.Tag}, null)};
                    }
                }
            }

            return taggedMusicDataContainers;
        }

        /// <summary>
        /// Gets the value of one path segment from a tag
        /// </summary>
        private string GetSegmentValue(Tag tag, EPathSegmentTypes type)
        {
            if (tag == null)
            {
                return null;
            }

            // Numeric fields treat 0 as absent and return null rather than "0": Track 7 gives "7"
            // and Track 0 gives null. Enum values without a case fall through to the final null.
            switch (type)
            {
                case EPathSegmentTypes.None:
                    return null;

                case EPathSegmentTypes.Artist:
                    // Only the first performer and, below, the first genre are used when a tag
                    // holds several.
                    return tag.FirstPerformer;

                case EPathSegmentTypes.Album:
                    return tag.Album;

                case EPathSegmentTypes.Title:
                    return tag.Title;

                case EPathSegmentTypes.Genre:
                    return tag.FirstGenre;

                case EPathSegmentTypes.Tracknumber:
                    uint t = tag.Track;
                    return t == 0 ? null : t.ToString();

                case EPathSegmentTypes.Totaltracks:
                    return tag.TrackCount == 0 ? null : tag.TrackCount.ToString();

                case EPathSegmentTypes.Discnumber:
                    if (tag.Disc != 0)
                    {
                        uint disc = tag.Disc;
                        return disc.ToString();
                    }
                    return null;

                case EPathSegmentTypes.Totaldiscs:
                    if (tag.DiscCount != 0)
                    {
                        uint discCount = tag.DiscCount;
                        return discCount.ToString();
                    }
                    return null;

                case EPathSegmentTypes.Year:
                    if (tag.Year != 0)
                    {
                        uint year = tag.Year;
                        return year.ToString();
                    }
                    return null;
            }

            return null;
        }

        /// <summary>
        /// Saves the given tracks to the database. Returns the saved track ids, or null unless every track was saved.
        /// </summary>
        private List<int> SaveTracksToDatabase(List<TaggedMusicDataContainer> containers)
        {
            List<int> savedIds = null;

            var context = new SaveContext();
            context.Containers = containers;
            context.SaveContainers = new List<SaveDataContainer>();
            // AddRecordingsFromTags runs once per container and fills context.SaveContainers, the
            // list handed to SaveTrackDetails below.
            context.Containers.ForEach(context.AddRecordingsFromTags);

            var saveInfo = new DatabaseEventArguments {SaveDataList = context.SaveContainers};
            savedIds = SaveTrackDetails(this, saveInfo);

            // All or nothing: with three containers and two returned ids the method returns null,
            // so the caller cannot tell which tracks were saved.
            if (savedIds != null && savedIds.Count == context.Containers.Count())
            {
                return savedIds;
            }
            return null;
        }

        /// <summary>
        /// Disables the file commands while no files can be acted on
        /// </summary>
        private void UpdateFileCommandStates()
        {
            // Paired with UpdateMenuStates, which enables the same three commands again and clears
            // fileCommandsDisabled.
            buttonRemoveFiles.IsEnabled = false;
            contextMenuFilesRemoveFiles.IsEnabled = false;
            contextMenuFilesDownload.IsEnabled = false;
            fileCommandsDisabled = true;
            SetTagEditingState(true);
            // The progress total is the number of files selected when the method runs.
            UpdateProgressTotal(listBoxFiles.SelectedItems.Count, StatusText.bvb(209));
            UpdateProgressDisplay(StatusText.bvb(209));
            RefreshTopRowLayout();
        }

        /// <summary>
        /// Enables the file commands again
        /// </summary>
        private void UpdateMenuStates()
        {
            RunOnUiThread();
            buttonRemoveFiles.IsEnabled = true;
            contextMenuFilesRemoveFiles.IsEnabled = true;
            contextMenuFilesDownload.IsEnabled = true;
            fileCommandsDisabled = false;
        }

        private void ScanFolder()
        {
            ApplyStateChange(StatusText.bvb(197));
        }

        /// <summary>
        /// Disables saving and reverting of tag changes
        /// </summary>
        private void UpdateSaveChangesState()
        {
            // The save button and the save and revert menu items are switched off together;
            // nothing in this method enables them again.
            buttonSaveChanges.IsEnabled = false;
            contextMenuFilesSaveChanges.IsEnabled = false;
            contextMenuFilesRevertTags.IsEnabled = false;
        }

        /// <summary>
        /// Removes the selected tracks from the list and the database, unless the operation was cancelled.
        /// </summary>
        private void RemoveTracksInBackground()
        {
            // When cancelRequested is set, nothing is removed, but OnTracksRemoved is still
            // dispatched at the end.
            if (!cancelRequested)
            {
                var context = new RefreshContext();
                context.Owner = this;
                context.SelectedTracks = null;
                // Dispatcher.Invoke waits for CaptureSelection to finish on the UI thread, so
                // context.SelectedTracks is filled before the next line reads it.
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(context.CaptureSelection));

                // Select is deferred: the ids are read from context.SelectedTracks only at ToList
                // below, after RemoveSelectedTracks has run on the UI thread.
                IEnumerable<int> trackIds = context.SelectedTracks.Select(track => track.DatabaseTrackId);
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(context.RemoveSelectedTracks));
                // The database removal runs on the calling thread, outside the dispatcher.
                database.Remove(trackIds.ToList());
            }
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(OnTracksRemoved));
        }
    }
}
