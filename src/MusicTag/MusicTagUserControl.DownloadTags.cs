/*
 * Drives the tag editor from the file list and starts online lookups of missing tags. A selection
 * change swaps the placeholder for the editor. For one file it loads tags from the database (with
 * artwork read from the file) or straight from the file through TagLib, and it enables or disables
 * the editing commands. Selecting several files hands the work to a new thread. A download
 * collects the selected files, or all of them, marks each as attempted and passes the eligible
 * paths to the fingerprinter. The fingerprint results and the load-completion callbacks reach the
 * controls through synchronous Dispatcher.Invoke calls, with small state objects carrying the
 * data.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using TagLib;
using was.fingerprint;


namespace MusicTag
{
    /// <summary>
    /// Interaction logic for MusicTagUserControl.xaml
    /// </summary>
    public partial class MusicTagUserControl : UserControl
    {
        /// <summary>
        /// Rebuilds the right-hand panel for the new selection. The single-file branch fills the
        /// editor in place, while a multi-file selection starts ProcessPendingFiles on a new thread
        /// for each such change.
        /// </summary>
        private void OnSelectedFilesChanged(object sender, SelectionChangedEventArgs e)
        {
            // While busy, selection changes are ignored entirely, so the editor keeps showing what
            // it had.
            if (IsBusy)
                return;
            // The image display is dropped on every handled selection change, whatever is
            // selected.
            if (gridRightHandSide.Children.Contains(imageDisplay))
            {
                gridRightHandSide.Children.Remove(imageDisplay);
            }
            if (listBoxFiles.SelectedItems.Count > 0)
            {
                // The swap from placeholder to editor happens only when the editor is not already
                // a child, so repeated selections don't re-add it.
                if (!tagContent.Children.Contains(dataDisplay))
                {
                    tagContent.Children.Remove(SelectAFileDisplay);
                    tagContent.Children.Add(dataDisplay);
                    gridTopRowRight.Visibility = Visibility.Visible;
                }
                if (dataDisplay.Visibility != Visibility.Visible)
                    dataDisplay.Visibility = Visibility.Visible;
                // Runs against the editor's current content before it is cleared or refilled
                // below.
                dataDisplay.CheckForChanges();
                // Every selected file, not just a single one, is passed to FillTagsFromFileName
                // with false.
                foreach (TaggedMusicFile item in listBoxFiles.SelectedItems)
                    FillTagsFromFileName(item, false);
                if (listBoxFiles.SelectedItems.Count == 1)
                {
                    if (dataDisplay != null)
                    {
                        dataDisplay.Clear();
                        TaggedMusicFile taggedMusicFile = listBoxFiles.SelectedItem as TaggedMusicFile;
                        if (taggedMusicFile != null)
                        {
                            // The database path needs a non-negative track id and a file that is
                            // writable, uncorrupted and visible. Any other file has its tags read
                            // directly from disk in the else branch.
                            if (taggedMusicFile.DatabaseTrackId >= 0 && !taggedMusicFile.IsReadOnly && !taggedMusicFile.IsCorrupted
                                && taggedMusicFile.IsVisible)
                            {
                                List<TagLib.Tag> tagsListFromDatabase = database.GetDetails(taggedMusicFile.DatabaseTrackId);
                                List<CustomTagValue> customTagValues = database.GetCustomTagValues(taggedMusicFile.DatabaseTrackId);
                                // Artwork is read from disk only when the database returned at
                                // least one tag and the file's artwork is not flagged as loaded.
                                // The file's pictures are attached to the first database tag only.
                                if (tagsListFromDatabase.Count > 0)
                                {
                                    if (!taggedMusicFile.DidLoadArtwork)
                                    {
                                        if (System.IO.File.Exists(taggedMusicFile.FilePath))
                                        {
                                            try
                                            {
                                                using (TagLib.File mp3 = TagLib.File.Create(taggedMusicFile.FilePath))
                                                {
                                                    if (mp3 != null)
                                                        tagsListFromDatabase[0].Pictures = mp3.Tag.Pictures;
                                                }
                                            }
                                            catch (TagLib.CorruptFileException)
                                            {
                                                // These handlers mark the file corrupted, and the
                                                // database tags are still displayed below without
                                                // artwork. An IOException is swallowed without
                                                // setting the flag, so the file stays editable.
                                                taggedMusicFile.IsCorrupted = true;
                                            }
                                            catch (TagLib.UnsupportedFormatException)
                                            {
                                                taggedMusicFile.IsCorrupted = true;
                                            }
                                            catch (ArgumentOutOfRangeException)
                                            {
                                                taggedMusicFile.IsCorrupted = true;
                                            }
                                            catch (UnauthorizedAccessException)
                                            {
                                                taggedMusicFile.IsCorrupted = true;
                                            }
                                            catch (IndexOutOfRangeException)
                                            {
                                                taggedMusicFile.IsCorrupted = true;
                                            }
                                            catch (IOException)
                                            { }
                                        }
                                    }
                                }
                                // The container is built even when the database returned no tags,
                                // so the editor is always given one entry here.
                                TaggedMusicDataContainer taggedMusicDataContainer = new TaggedMusicDataContainer(taggedMusicFile,
                                    tagsListFromDatabase, customTagValues);
                                List<TaggedMusicDataContainer> list = new List<TaggedMusicDataContainer>();
                                list.Add(taggedMusicDataContainer);
                                dataDisplay.DisplayFileData(list);
                            }
                            else
                            {
                                // A missing file skips the read, and nothing is displayed for it
                                // after the Clear above.
                                if (System.IO.File.Exists(taggedMusicFile.FilePath))
                                {
                                    try
                                    {
                                        using (TagLib.File mp3 = TagLib.File.Create(taggedMusicFile.FilePath))
                                        {
                                            if (mp3 != null)
                                            {
                                                if (dataDisplay != null)
                                                {
                                                    List<TagLib.Tag> tagList = new List<TagLib.Tag>();
                                                    tagList.Add(mp3.Tag);
                                                    // Tags read straight from the file come with no
                                                    // custom tag values, so null is passed.
                                                    TaggedMusicDataContainer dataContainer = new TaggedMusicDataContainer(taggedMusicFile, tagList, null);
                                                    List<TaggedMusicDataContainer> list = new List<TaggedMusicDataContainer>();
                                                    list.Add(dataContainer);
                                                    dataDisplay.DisplayFileData(list);
                                                }
                                            }
                                        }
                                    }
                                    catch (TagLib.CorruptFileException)
                                    {
                                        taggedMusicFile.IsCorrupted = true;
                                    }
                                    catch (TagLib.UnsupportedFormatException)
                                    {
                                        taggedMusicFile.IsCorrupted = true;
                                    }
                                    catch (ArgumentOutOfRangeException)
                                    {
                                        taggedMusicFile.IsCorrupted = true;
                                    }
                                    catch (UnauthorizedAccessException)
                                    {
                                        taggedMusicFile.IsCorrupted = true;
                                    }
                                    catch (IOException)
                                    { }
                                }
                            }
                            // IsCorrupted may have just been set by the handlers above, so a
                            // failed read disables editing for the current selection.
                            if (!taggedMusicFile.IsCorrupted && !taggedMusicFile.IsReadOnly)
                            {
                                contextMenuFilesRemoveTags.IsEnabled = true;
                                tagContent.IsEnabled = true;
                                // The save button depends on IsFileModified, but the save and
                                // revert menu items are enabled for any editable file.
                                if (taggedMusicFile.IsFileModified)
                                    buttonSaveChanges.IsEnabled = true;
                                contextMenuFilesSaveChanges.IsEnabled = true;
                                contextMenuFilesRevertTags.IsEnabled = true;
                                // Download commands are enabled only when CanDownload is true.
                                // Otherwise they keep their previous state.
                                if (CanDownload)
                                {
                                    buttonDownload.IsEnabled = true;
                                    contextMenuFilesDownload.IsEnabled = true;
                                }
                            }
                            else
                            {
                                buttonDownload.IsEnabled = false;
                                contextMenuFilesDownload.IsEnabled = false;
                                contextMenuFilesRemoveTags.IsEnabled = false;
                                tagContent.IsEnabled = false;
                                contextMenuFilesSaveChanges.IsEnabled = false;
                                contextMenuFilesRevertTags.IsEnabled = false;
                            }
                        }
                    }
                }
                else if (listBoxFiles.SelectedItems.Count != 0)
                {
                    // Reached only when more than one file is selected, because the count is
                    // already known to be non-zero and not one.
                    Thread work = new Thread(ProcessPendingFiles);
                    work.Start();
                }
            }
            else
            {
                // On an empty selection, pending changes are checked before the editor is removed,
                // and the placeholder returns only if it is absent.
                if (!tagContent.Children.Contains(SelectAFileDisplay))
                {
                    dataDisplay.CheckForChanges();
                    tagContent.Children.Add(SelectAFileDisplay);
                    tagContent.Children.Remove(dataDisplay);
                    gridTopRowRight.Visibility = Visibility.Collapsed;
                }
                if (dataDisplay.Visibility != Visibility.Collapsed)
                    dataDisplay.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Packs the flag into a DispatchState so the parameterless UpdateOnlineStatus can run on
        /// the UI thread. Invoke blocks the caller until it completes.
        /// </summary>
        private void SetUiBusy(bool e)
        {
            DispatchState state = new DispatchState();
            state.IsOnline = e;
            state.Owner = this;
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(state.UpdateOnlineStatus));
        }
        /// <summary>
        /// This method seeks to populate the list of music files with the missing tag values for each file.
        /// </summary>
        public void DownloadMissingTags()
        {
            // The core handler ignores its sender and event arguments, so nulls are passed.
            DownloadMissingTagsCore(null, null);
        }

        private void DownloadMissingTagsCore(object sender, RoutedEventArgs e)
        {
            // The working set is the current selection, or every file in the list when nothing is
            // selected.
            List<TaggedMusicFile> list = new List<TaggedMusicFile>();
            if (listBoxFiles.SelectedItems.Count > 0)
            {
                list.AddRange(listBoxFiles.SelectedItems.Cast<TaggedMusicFile>());
            }
            else
            {
                list.AddRange(listBoxFiles.Items.Cast<TaggedMusicFile>());
            }

            // The progress total is set only for a non-empty set. For example, three selected
            // files give a total of 3.
            if (list.Count > 0)
                UpdateProgressTotal(list.Count, StatusText.bvb(865));

            // The paths are taken before the loop below sets DownloadTagsAttempted on every file in
            // the list, so files not attempted in an earlier run are sent.
            IEnumerable<string> filePaths = list.Cast<TaggedMusicFile>().Where(fileOut => !fileOut.DownloadTagsAttempted && !fileOut.SetArtworkOnly 
            && !fileOut.IsReadOnly && !fileOut.IsCorrupted && fileOut.IsVisible).Select(fileOut => fileOut.FilePath).ToList();
            List<int> offlineDatabaseTrackIdList = new List<int>();
            // Every file in the set is marked as attempted, including ones filtered out of the
            // path list. For a file with track id -1, SetArtworkOnly is cleared. For a file with a
            // valid id and SetArtworkOnly false, the flag stays false. With SetArtworkOnly true,
            // the flag is kept only if the file is writable, uncorrupted and visible, and is
            // cleared otherwise.
            foreach (TaggedMusicFile file in list)
            {
                file.DownloadTagsAttempted = true;
                if (file.DatabaseTrackId != -1)
                {
                    if (!file.SetArtworkOnly)
                        continue;
                    if (!file.IsReadOnly && !file.IsCorrupted && file.IsVisible)
                        continue;
                }
                file.SetArtworkOnly = false;
            }
            if (offlineDatabaseTrackIdList != null &&
                offlineDatabaseTrackIdList.Count() > 0)
                database.Remove(offlineDatabaseTrackIdList);
            // The path list may be empty if no file qualified. It is still passed to the
            // fingerprinter.
            fingerprinter.RetrieveAllMetaData(filePaths.ToList());
            list.Clear();
            list = null;
            offlineDatabaseTrackIdList.Clear();
            offlineDatabaseTrackIdList = null;
            // File removal is disabled while processing, and the progress display and top row are
            // refreshed to show the download state.
            buttonRemoveFiles.IsEnabled = false;
            contextMenuFilesRemoveFiles.IsEnabled = false;
            isProcessing = true;
            UpdateProgressDisplay(StatusText.bvb(865));
            RefreshTopRowLayout();
        }

        /// <summary>
        /// The field is copied to a local so the null check and the cancel call use the same
        /// reference. The busy state, loading overlay and content visibility are reset even when no
        /// scan was running.
        /// </summary>
        private void CancelDirectoryScan(object sender, RoutedEventArgs e)
        {
            DirectoryFileScanByType fileScan = directoryScanner;
            if (fileScan != null)
                fileScan.CancelOperation(ValueProvider.bvf(65));
            SetBusyState(false);
            SetLoadingVisibility(false);
            UpdateTagContentVisibility();
        }

        /// <summary>
        /// Showing the overlay dims the list to 40% opacity and hides the add-files control. Hiding
        /// it uses Hidden rather than Collapsed and restores full opacity. It then picks the
        /// content view from whether the tagged file list is empty.
        /// </summary>
        private void SetLoadingVisibility(bool e)
        {
            if (e)
            {
                gridLoadingFileList.Visibility = System.Windows.Visibility.Visible;
                listBoxFiles.Opacity = 0.4;
                SetAddFilesVisibility(false);
            }
            else
            {
                gridLoadingFileList.Visibility = System.Windows.Visibility.Hidden;
                listBoxFiles.Opacity = 1.0;
                SetTagContentView(taggedFiles.Count == 0);
            }
        }
        private void OnLoadComplete(object sender, EventArgs e)
        {
            // Controls are reset synchronously on the UI thread before RunOnUiThread is called, so
            // the reset finishes first.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(ResetControlsAfterLoad));
            RunOnUiThread();
        }

        /// <summary>
        /// Progress is advanced for every result, including empty ones, before the data is checked.
        /// </summary>
        private void OnFingerprintDataAvailable(object sender, OnDataAvailableEventArgs e)
        {
            FingerprintState state = new FingerprintState();
            state.Owner = this;
            state.DataArgs = e;
            IncrementProgressIfState(StatusText.bvb(850));
            // Null arguments, a null metadata list or an empty list all show the no-tags message,
            // and processing stops there.
            if (state.DataArgs == null || state.DataArgs.MetadataList == null || state.DataArgs.MetadataList.Count == 0)
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(state.ShowNoTagsMessage));
                return;
            }
            // The first tagged file that IsSameFilePath matches receives the tags. When no file
            // matches, the result is dropped without any message.
            state.TargetFile = taggedFiles.FirstOrDefault(state.IsSameFilePath);
            if (state.TargetFile != null)
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(state.ApplyRemoteTags));
            }
        }
    }
}
