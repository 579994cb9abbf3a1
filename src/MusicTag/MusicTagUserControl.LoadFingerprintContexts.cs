/*
 * Nested helper classes of the user control, each holding an Owner reference to reach the
 * control's list box, collections, database and display. ScanCompleteContext moves scanned paths
 * into the file collection and then resets the busy and loading UI. TagLoadRequest snapshots the
 * selection, then builds one data container per file through AddTagsForFile, from the database or
 * from the file's own tags, before UpdateMenuState shows them. DispatchState sets the CanDownload
 * flag that UpdateMenuState later reads. FingerprintState applies a lookup result to one file,
 * then either asks for artwork or looks up the track id.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using was.fingerprint;

namespace MusicTag
{
    public partial class MusicTagUserControl : UserControl
    {
        private sealed partial class ScanCompleteContext
        {
            /// <summary>
            /// Adds each scanned path not already in taggedFiles, as judged by TaggedMusicFile
            /// equality, and subscribes the control to its property changes. The busy, loading and
            /// add-files UI is reset after the loop even when nothing was added.
            /// </summary>
            internal void LoadScannedFiles()
            {
                // ReSharper disable LoopCanBeConvertedToQuery
                foreach (var file in ScanArgs.Files)
                // ReSharper restore LoopCanBeConvertedToQuery
                {
                    var singin = file;
                    // ReSharper disable once UseObjectOrCollectionInitializer
                    var musicTaggedFile = new TaggedMusicFile(singin);

                    if (!Owner.taggedFiles.Contains(musicTaggedFile))
                    {
                        musicTaggedFile.PropertyChanged += Owner.OnFilesPropertyChanged;
                        try
                        {
                            // Paths of 260 characters or more are skipped without notice. A
                            // 259-character path is added, a 260-character one is not; a
                            // PathTooLongException from FileInfo is swallowed the same way.
                            if (singin.Length < 260)
                            {
                                var getFileInfo = new FileInfo(singin);
                                // The read-only flag set here later makes AddTagsForFile refuse to
                                // build a tag container for the file.
                                if (getFileInfo.IsReadOnly)
                                {
                                    musicTaggedFile.IsReadOnly = true;
                                }

                                Owner.taggedFiles.Add(musicTaggedFile);
                            }
                        }
                        catch (PathTooLongException)
                        {

                        }
                    }
                }

                Owner.SetBusyState(false);
                Owner.SetLoadingVisibility(false);
                Owner.SetAddFilesVisibility(false);
                Owner.UpdateTagContentVisibility();
            }
        }

        /// <summary>
        /// Carries one tag-loading pass. Callers fill DataContainers through AddTagsForFile, one
        /// file at a time, and then call UpdateMenuState to show the result.
        /// </summary>
        private sealed class TagLoadRequest
        {
            public List<TaggedMusicFile> SelectedFiles;
            public List<TaggedMusicDataContainer> DataContainers;
            public bool ArtworkWasLoaded;
            public MusicTagUserControl Owner;

            /// <summary>
            /// Casting the selected items throws if any of them is not a TaggedMusicFile.
            /// </summary>
            internal void LoadSelectedFiles()
            {
                var selectedFiles =
                    from file in Owner.listBoxFiles.SelectedItems.Cast<TaggedMusicFile>()
                    select file;

                // ToList copies the selection, so later changes in the list box do not alter
                // SelectedFiles.
                SelectedFiles = selectedFiles.ToList();
            }

            /// <summary>
            /// Takes the database path when the file has a track id of zero or more and is
            /// writable, intact and visible. Otherwise it reads tags straight from the file. A
            /// cancel request or a null file adds nothing, but the artwork flag is still reset.
            /// </summary>
            internal void AddTagsForFile(TaggedMusicFile file)
            {
                if (!Owner.cancelRequested && file != null)
                {
                    if (file.DatabaseTrackId >= 0 && !file.IsReadOnly && !file.IsCorrupted && file.IsVisible)
                    {
                        var metadataDetailList = Owner.database.GetDetails(file.DatabaseTrackId);
                        var customTagValues = Owner.database.GetCustomTagValues(file.DatabaseTrackId);

                        // Only show files that are in our database
                        if (metadataDetailList.Count > 0)
                        {
                            // Only files with stored details get a container. Custom tag values
                            // come from the database on this path.
                            var metadataDetailContainer = new TaggedMusicDataContainer(file,
                                                    metadataDetailList, customTagValues);
                            DataContainers.Add(metadataDetailContainer);
                        }
                    }
                    else if (File.Exists(file.FilePath))
                    {
                        try
                        {
                            // This branch also runs for files with an id that failed the first
                            // check. The inner condition then rejects read-only, corrupted or
                            // hidden files, although opening the file can still mark it corrupted.
                            using (var isFile = TagLib.File.Create(file.FilePath))
                            {
                                // Prevent read-only files from being tagged
                                if (isFile != null && !file.IsReadOnly && !file.IsCorrupted && file.IsVisible &&
                                    Owner.dataDisplay != null)
                                {
                                    var details = new List<TagLib.Tag>();
                                    var tag = isFile.Tag;

                                    // Clearing Pictures changes only the in-memory tag, because
                                    // the file is disposed without being saved. The artwork on
                                    // disk is kept.
                                    if (!ArtworkWasLoaded)
                                    {
                                        tag.Pictures = null;
                                        file.DidLoadArtwork = false;
                                    }

                                    details.Add(tag);

                                    // A container read from the file carries no custom tag values.
                                    var taggedMusicDataContainer = new TaggedMusicDataContainer(file, details, null);

                                    DataContainers.Add(taggedMusicDataContainer);
                                }
                            }
                        }
                        catch (TagLib.CorruptFileException)
                        {
                            // A corrupted file fails the first check on later calls, and the inner
                            // check then keeps it out of DataContainers.
                            file.IsCorrupted = true;
                        }
                        catch (TagLib.UnsupportedFormatException)
                        {
                            file.IsCorrupted = true;
                        }
                        catch (System.ArgumentOutOfRangeException)
                        {
                            file.IsCorrupted = true;
                        }
                        catch (System.UnauthorizedAccessException)
                        {
                            file.IsCorrupted = true;
                        }
                        catch (System.ArgumentException)
                        {
                            file.IsCorrupted = true;
                        }
                        catch (IOException) { }
                    }
                }

                // Reset after every call, so only the first call after setting the flag keeps
                // artwork. For example, set true, file A keeps its pictures and file B has them
                // cleared.
                ArtworkWasLoaded = false;
            }

            /// <summary>
            /// Shows the containers only when there is at least one. It then enables the editing
            /// menus every time. Download controls are only ever switched on here, never off.
            /// </summary>
            internal void UpdateMenuState()
            {
                if (DataContainers != null && DataContainers.Count > 0)
                {
                    Owner.dataDisplay.DisplayFileData(DataContainers);
                }

                Owner.contextMenuFilesRemoveTags.IsEnabled = true;
                Owner.tagContent.IsEnabled = true;
                Owner.contextMenuFilesSaveChanges.IsEnabled = true;
                Owner.contextMenuFilesRevertTags.IsEnabled = true;

                if (CanDownload)
                {
                    Owner.buttonDownload.IsEnabled = true;
                    Owner.contextMenuFilesDownload.IsEnabled = true;
                }
            }
        }

        private sealed class DispatchState
        {
            public bool IsOnline;
            public MusicTagUserControl Owner;

            /// <summary>
            /// Sets the status image, label, download controls and CanDownload from IsOnline, and
            /// passes the same status to dataDisplay.
            /// </summary>
            internal void UpdateOnlineStatus()
            {
                var bitmap = IsOnline
                                 ? MusicTag.Properties.Resources.BitmapResourceC
                                 : MusicTag.Properties.Resources.BitmapResourceB;
                // The as-cast leaves the image source null if the converter returns anything other
                // than a BitmapSource.
                var source = Owner.imageConverter.Convert(bitmap, typeof(ImageSource), null, null) as BitmapSource;
                Owner.imageOnlineStatus.Source = source;

                if (IsOnline)
                {
                    Owner.labelOnlineStatus.Content = MusicTag.Properties.Resources.StringResourceC;
                    Owner.buttonDownload.IsEnabled = true;
                    Owner.contextMenuFilesDownload.IsEnabled = true;
                    CanDownload = true;
                    Owner.dataDisplay.SetConnectionStatus(IsOnline);
                }
                else
                {
                    Owner.labelOnlineStatus.Content = MusicTag.Properties.Resources.StringResourceB;
                    Owner.buttonDownload.IsEnabled = false;
                    Owner.contextMenuFilesDownload.IsEnabled = false;
                    CanDownload = false;
                    Owner.dataDisplay.SetConnectionStatus(IsOnline);
                }
            }
        }

        /// <summary>
        /// Holds one fingerprint lookup result, DataArgs, and the file it belongs to, TargetFile.
        /// </summary>
        private sealed class FingerprintState
        {
            public MusicTagUserControl Owner;
            public OnDataAvailableEventArgs DataArgs;
            public TaggedMusicFile TargetFile;

            internal void ShowNoTagsMessage()
            {
                Owner.dataDisplay.ShowNoRemoteTagsAvailable(true);
            }

            /// <summary>
            /// This is an exact, case-sensitive string comparison. Two paths that differ only in
            /// letter case do not match.
            /// </summary>
            internal bool IsSameFilePath(TaggedMusicFile file)
            {
                return file.FilePath == DataArgs.FilePath;
            }

            /// <summary>
            /// When HasDataOnTags is true, stored details may be shown again. Otherwise the
            /// metadata is filtered, saved and read back to set the file's track id and match
            /// count. In both cases the file is then opened to check for embedded artwork.
            /// </summary>
            internal void ApplyRemoteTags()
            {
                Owner.UpdateProgressDisplay(StatusText.bvb(354));
                // The selection is captured before any database work and compared by path
                // afterward. The display changes only if the target file is the one selected.
                var selectedFile = Owner.listBoxFiles.SelectedItem as TaggedMusicFile;

                if (DataArgs.HasDataOnTags)
                {
                    TargetFile.NoRemoteTagsFound = false;

                    // Only the first recording is examined. A null or empty MetadataList leaves
                    // recording null, and the redisplay below is skipped.
                    var recording = DataArgs.MetadataList != null && DataArgs.MetadataList.Count != 0
                                        ? DataArgs.MetadataList[0]
                                        : null;

                    // Stored details are redisplayed only when the first release has no cover art
                    // and the first artist is non-empty. An empty Artists list is skipped before
                    // indexing [0].
                    if (recording != null && recording.Releases != null && recording.Releases.Count != 0 &&
                        recording.Releases[0] != null && !recording.Releases[0].HasCoverArtOnTags &&
                        recording.Artists != null && recording.Artists.Count != 0 &&
                        recording.Artists[0] != null && recording.Artists[0] != "")
                    {
                        var details = Owner.database.GetDetails(TargetFile.DatabaseTrackId);
                        var customTagValues = Owner.database.GetCustomTagValues(TargetFile.DatabaseTrackId);

                        if (details != null && details.Count > 0 && selectedFile != null &&
                            selectedFile.FilePath == TargetFile.FilePath)
                        {
                            var metadataDetailContainer = new TaggedMusicDataContainer(TargetFile, details,
                                                                            customTagValues);
                            var fileData = new List<TaggedMusicDataContainer>();
                            fileData.Add(metadataDetailContainer);
                            Owner.dataDisplay.DisplayFileData(fileData);
                        }
                    }
                }
                else
                {
                    // Releases are filtered before saving, so the database stores only the
                    // filtered list. A file that can no longer be read keeps the release order;
                    // the artwork step below opens it again and handles the same failures.
                    try
                    {
                        Owner.FilterReleasesByAlbum(TargetFile, DataArgs.MetadataList);
                    }
                    catch (TagLib.CorruptFileException) { }
                    catch (TagLib.UnsupportedFormatException) { }
                    catch (System.UnauthorizedAccessException) { }
                    catch (System.ArgumentException) { }
                    catch (IOException) { }

                    var saveDataCollection = new List<SaveDataContainer>();
                    var musicData = new SaveDataContainer(DataArgs.MetadataList, "", "", "", 0);
                    saveDataCollection.Add(musicData);

                    // Only the first returned id is used. A null list leaves @base null, so
                    // NoRemoteTagsFound keeps its earlier value.
                    var databaseList = Owner.database.AddTrackDetail(saveDataCollection);
                    List<TagLib.Tag> @base = null;
                    List<CustomTagValue> customTagValues = null;

                    if (databaseList != null)
                    {
                        @base = Owner.database.GetDetails(databaseList[0]);
                        customTagValues = Owner.database.GetCustomTagValues(databaseList[0]);
                    }
                    // The selection is read again after the save. The no-tags message below is
                    // compared against this later value.
                    var selectedItem = (TaggedMusicFile)Owner.listBoxFiles.SelectedItem;
                    if (@base != null)
                    {
                        // The flag is set from the count read back. Zero tag sets gives true, and
                        // three gives false.
                        TargetFile.NoRemoteTagsFound = @base.Count <= 0;
                        if (@base.Count > 0 && @base[0] != null)
                        {
                            TargetFile.DatabaseTrackId = databaseList[0];
                            // Single needs exactly one entry in taggedFiles with the result's
                            // path, or it throws InvalidOperationException. MatchCount becomes the
                            // number of stored tag sets, for example 3.
                            Owner.taggedFiles.Single(MatchesResultFile).MatchCount = @base.Count;

                            if (selectedFile != null && selectedFile.FilePath == TargetFile.FilePath)
                            {
                                var metadataDetailContainer = new TaggedMusicDataContainer(TargetFile, @base,
                                                                                customTagValues);
                                var fileData = new List<TaggedMusicDataContainer>();
                                fileData.Add(metadataDetailContainer);
                                Owner.dataDisplay.DisplayFileData(fileData);
                            }
                        }
                    }

                    if (selectedItem != null && selectedItem.FilePath == TargetFile.FilePath)
                    {
                        // The no-tags message is shown only while the target file is selected.
                        Owner.dataDisplay.ShowNoRemoteTagsAvailable(TargetFile.NoRemoteTagsFound);
                    }
                }

                try
                {
                    using (var taggedFile = TagLib.File.Create(TargetFile.FilePath))
                    {
                        // A null file or a null tag is treated the same as having no pictures.
                        var pictures = taggedFile == null || taggedFile.Tag == null ? null : taggedFile.Tag.Pictures;

                        if (pictures == null || pictures.Length == 0)
                        {
                            if (selectedFile != null && selectedFile.FilePath == TargetFile.FilePath)
                            {
                                // The return leaves the using block, which disposes the file. A
                                // selected file gets an artwork request, while any other file
                                // without artwork gets a track id lookup instead.
                                Owner.RequestTrackArtwork(TargetFile, DataArgs.MetadataList);
                                return;
                            }
                            Owner.LookUpTrackId(TargetFile, DataArgs.MetadataList);
                        }
                    }
                }
                catch (TagLib.CorruptFileException)
                {
                    // Open failures here mark the target corrupted, but any tags already saved
                    // above are kept.
                    TargetFile.IsCorrupted = true;
                }
                catch (TagLib.UnsupportedFormatException)
                {
                    TargetFile.IsCorrupted = true;
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    TargetFile.IsCorrupted = true;
                }
                catch (System.UnauthorizedAccessException)
                {
                    TargetFile.IsCorrupted = true;
                }
                catch (System.ArgumentException)
                {
                    TargetFile.IsCorrupted = true;
                }
                catch (IOException) { }
            }

            /// <summary>
            /// Used as the predicate for Single in ApplyRemoteTags. It applies the same path
            /// comparison as IsSameFilePath.
            /// </summary>
            internal bool MatchesResultFile(TaggedMusicFile file)
            {
                return file.FilePath == DataArgs.FilePath;
            }
        }

        private sealed class FileSelectionRequest
        {
            public TaggedMusicFile File;
            public MusicTagUserControl Owner;

            internal void SelectFile()
            {
                // The file is added to the existing multi-selection rather than replacing it.
                Owner.listBoxFiles.SelectedItems.Add(File);
            }
        }

        private sealed partial class SaveContext
        {
            /// <summary>
            /// Public fields that the caller fills. Nothing in this class checks them for null.
            /// </summary>
            public List<TaggedMusicDataContainer> Containers;
            public List<SaveDataContainer> SaveContainers;
        }
    }
}
