using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace MusicTag
{
    /// <summary>
    /// Command states, filters and list updates of the tag control.
    /// </summary>
    public partial class MusicTagUserControl : UserControl
    {
        /// <summary>
        /// Set once the control shuts down, so no filter or pass starts any more.
        /// </summary>
        private bool isStopping;

        /// <summary>
        /// Set while an artwork search over the selection keeps the file commands off.
        /// </summary>
        private bool fileCommandsDisabled;

        private sealed partial class ProcessContext
        {
            public List<TaggedMusicFile> Files;
            public MusicTagUserControl Owner;
            public Action RefreshAction;
        }

        private sealed partial class ArtworkSaveContext
        {
            internal void CompleteWrite()
            {
                Owner.SetControlsEnabled(true);
                Owner.RunOnUiThread();
                Owner.SetBusyState(false);
            }
        }

        /// <summary>
        /// Turns the file commands on or off together; download also needs the online service.
        /// </summary>
        private void SetControlsEnabled(bool enabled)
        {
            buttonScanFolder.IsEnabled = enabled;
            buttonAddFiles.IsEnabled = enabled;
            buttonRemoveFiles.IsEnabled = enabled;
            buttonSelectAll.IsEnabled = enabled;
            contextMenuFilesAddFiles.IsEnabled = enabled;
            contextMenuFilesRemoveFiles.IsEnabled = enabled;
            contextMenuGuessTitleFromFileName.IsEnabled = enabled;
            contextMenuChangeFileNameFromTags.IsEnabled = enabled;
            contextMenuAutoNumberSelectedTracks.IsEnabled = enabled;
            contextMenuFilesOpenLocation.IsEnabled = enabled;
            buttonDownload.IsEnabled = enabled && CanDownload;
            contextMenuFilesDownload.IsEnabled = enabled && CanDownload;
        }

        private void EnableSaveChanges()
        {
            buttonSaveChanges.IsEnabled = true;
            contextMenuFilesSaveChanges.IsEnabled = true;
            contextMenuFilesRevertTags.IsEnabled = true;
        }

        /// <summary>
        /// Drops what the program holds for a file besides the file itself (its database row,
        /// match, artwork and edit state) and reads its own tags again.
        /// </summary>
        private void SetClearTagsTooltip(TaggedMusicFile file)
        {
            file.DatabaseTrackId = -1;
            file.SelectedMatchIndex = 0;
            file.MatchCount = 0;
            file.LastArtworkIndex = -1;
            file.IsFileModified = false;
            file.ManualChanges = false;
            file.DownloadTagsAttempted = false;
            file.NoRemoteTagsFound = false;
            file.HasGuessedData = false;
            file.DidLoadArtwork = false;
            file.IsQueuedForArtworkRetrieval = false;
            file.SetArtworkOnly = false;
            file.ReadTags();
        }

        /// <summary>
        /// Attaches or detaches the handlers that remove files, so no second removal starts while
        /// one runs.
        /// </summary>
        private void RemoveOptionButtonHandlers(bool attach)
        {
            buttonRemoveFiles.Click -= OnProcessSelectedClick;
            contextMenuFilesRemoveFiles.Click -= OnProcessSelectedClick;
            listBoxFiles.KeyUp -= OnKeyDown;
            if (!attach)
                return;
            buttonRemoveFiles.Click += OnProcessSelectedClick;
            contextMenuFilesRemoveFiles.Click += OnProcessSelectedClick;
            listBoxFiles.KeyUp += OnKeyDown;
        }

        private void OnTracksRemoved()
        {
            RemoveOptionButtonHandlers(true);
            SetBusyState(false);
            UpdateTagContentVisibility();
        }

        /// <summary>
        /// The fingerprinting queue is done: the download run is over.
        /// </summary>
        private void ResetControlsAfterLoad()
        {
            isProcessing = false;
            buttonRemoveFiles.IsEnabled = true;
            contextMenuFilesRemoveFiles.IsEnabled = true;
            OnSelectedFilesChanged(null, null);
        }

        /// <summary>
        /// Shows only the files a pass marked visible and gives the commands back.
        /// </summary>
        private void ResetView()
        {
            fileListView.Filter = IsTaggedFileVisible;
            SetControlsEnabled(true);
            SetTagEditingState(false);
            SetFilteringVisibility(false);
        }

        /// <summary>
        /// A pass was cancelled: the filter is dropped and the commands come back.
        /// </summary>
        private void UpdateStatusText()
        {
            SetFilteringVisibility(false);
            SetCancelFilterLabel(null);
            SetControlsEnabled(true);
            SetTagEditingState(false);
        }

        /// <summary>
        /// Opens the filter description, the reverse of AnimateFilterDescription.
        /// </summary>
        private void ExpandFilterDescription()
        {
            Duration duration = new Duration(TimeSpan.FromSeconds(ValueProvider.bvi(12)));
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            doubleAnimation.From = ValueProvider.bvi(0);
            doubleAnimation.To = ValueProvider.bvf(69);
            doubleAnimation.Duration = duration;

            gridFilterDescription.BeginAnimation(FrameworkElement.HeightProperty, doubleAnimation);
        }

        /// <summary>
        /// The "untagged" pass: only files missing all four checked items stay visible.
        /// </summary>
        private void MarkUntaggedFiles()
        {
            if (cancelRequested)
            {
                this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(UpdateStatusText));
                return;
            }
            taggedFiles.ToList().ForEach(MarkUntaggedVisible);
            this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(ResetView));
        }

        private void MarkUntaggedVisible(TaggedMusicFile tmf)
        {
            if (cancelRequested)
                return;
            try
            {
                using (var taggedFile = TagLib.File.Create(tmf.FilePath))
                {
                    var tag = taggedFile.Tag;
                    tmf.IsVisible = tag.Performers.Length == 0 && string.IsNullOrEmpty(tag.Album)
                        && string.IsNullOrEmpty(tag.Title) && tag.Pictures.Length == 0;
                }
            }
            catch (Exception)
            {
                tmf.IsCorrupted = true;
            }
        }

        /// <summary>
        /// One file of a rename is done.
        /// </summary>
        private void ReloadFiles()
        {
            ApplyStateChange(StatusText.bvb(172));
        }

        /// <summary>
        /// The rename is over: the list shows the new names and the commands come back.
        /// </summary>
        private void RefreshFileList()
        {
            fileListView.Refresh();
            SetControlsEnabled(true);
            RunOnUiThread();
            SetBusyState(false);
        }

        /// <summary>
        /// "No" in the save-on-close popup: the changes are dropped and the program ends.
        /// </summary>
        private void OnSaveOnCloseDeclined(object sender, RoutedEventArgs e)
        {
            popupSaveOnClose.IsOpen = false;
            ShutdownFingerprinting();
            Environment.Exit(0);
        }

        /// <summary>
        /// A click on the artwork shows it large in place of the tag panel.
        /// </summary>
        private void OnTrackSearchRequested(object sender, CoverImageEventArgs e)
        {
            ArtworkDisplayContext context = new ArtworkDisplayContext();
            context.Owner = this;
            context.Artwork = e;
            dataDisplay.Visibility = Visibility.Collapsed;
            if (!gridRightHandSide.Children.Contains(imageDisplay))
                gridRightHandSide.Children.Add(imageDisplay);
            context.ShowArtwork();
        }

        /// <summary>
        /// Numbers the selected tracks in list order from the chosen start; the count becomes the
        /// last number. The numbers go to the database like an edit, to be written by Save.
        /// </summary>
        private void OnAutoNumberClick(object sender, RoutedEventArgs e)
        {
            List<TaggedMusicFile> files = listBoxFiles.SelectedItems.Cast<TaggedMusicFile>()
                .Where(EventHandlers.Instance.IsVisibleReadOnly).OrderBy(file => listBoxFiles.Items.IndexOf(file)).ToList();
            if (files.Count == 0)
                return;

            AutoNumberSelectionWindow dialog = new AutoNumberSelectionWindow((uint)files.Count);
            dialog.Owner = Window.GetWindow(this);
            if (dialog.ShowDialog() != true)
                return;

            dataDisplay.CheckForChanges();
            uint number = dialog.TrackNumberStart;
            uint last = number + (uint)files.Count - 1;
            foreach (TaggedMusicFile file in files)
            {
                List<TaggedMusicDataContainer> containers = BuildDataContainers(file);
                if (containers == null || containers[0].ReleasesList == null || containers[0].ReleasesList.Count <= file.SelectedMatchIndex)
                    continue;

                TagLib.Tag tag = containers[0].ReleasesList[file.SelectedMatchIndex];
                tag.Track = number++;
                tag.TrackCount = last;
                List<int> ids = SaveTracksToDatabase(containers);
                if (ids != null && file.DatabaseTrackId == -1)
                    file.DatabaseTrackId = ids[0];
                file.IsFileModified = true;
                file.ManualChanges = true;
            }
            // The panel's containers still hold the old numbers; emptied, the refresh stores none.
            dataDisplay.CurrentDataContainerList.Clear();
            OnSelectedFilesChanged(null, null);
        }
    }
}
