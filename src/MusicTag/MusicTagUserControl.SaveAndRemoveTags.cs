/*
 * Handles the save, fill-from-file-name, tag-removal and database callbacks of the music tag
 * editor control. Each batch action follows one pattern: disable the UI, set busy state, report
 * the item count and a status text through ProcessStateChange, then give a list of files to a
 * context object whose Owner is this control and run that context's method on a new thread.
 * Without activation, ProcessMusicFiles and PrepareFilesForSave show a demo restriction control
 * and allow one run on a single file, tracked by the shared continueShown flag. The database
 * handlers read and write through the database field, keyed by DFI.FileID and SelectionIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
namespace MusicTag
{
	/// <summary>
	/// Interaction logic for MusicTagUserControl.xaml
	/// </summary>
    public partial class MusicTagUserControl : UserControl
    {
        private void FillSelectedFromFileName(object sender, RoutedEventArgs e)
        {
            // Only selected files accepted by IsVisibleReadOnly are filled, and passing overwrite
            // as true means files that were already guessed are parsed again.
            var selectedfvitems = listBoxFiles.SelectedItems.Cast<TaggedMusicFile>().Where(EventHandlers.Instance.IsVisibleReadOnly);
            foreach (var item in selectedfvitems)
            {
                if (item != null)
                {
                    FillTagsFromFileName(item, true);
                }
            }
        }

        private void OnSaveOnCloseClick(object sender, RoutedEventArgs e)
        {
            SaveAllChangesBeforeClose();
            popupSaveOnClose.IsOpen = false;
        }

        private void ProcessMusicFiles(IEnumerable<TaggedMusicFile> files)
        {
            ProcessContext context = new ProcessContext();
            context.Owner = this;

            // A null or empty sequence returns before the activation check, so no demo control is
            // shown and no thread starts.
            if (files == null || files.Count() == 0)
            {
                return;
            }

            bool activated = ActivationContainerWindow.IsActivated("Music Tag Editor");

            if (!activated)
            {
                DemoRestrictionUserControl demoUserControl = new DemoRestrictionUserControl();
                (this.VisualParent as Grid).Children.Add(demoUserControl);
                demoUserControl.ShowContinueControls(!continueShown);

                // ShowContinueControls gets true only on the first unactivated run; that run sets
                // continueShown and goes on, while every later unactivated run returns with
                // nothing processed.
                if (continueShown)
                {
                    return;
                }
                continueShown = true;

                // The selection is cut down to its first file, so five selected files give one
                // saved file.
                var temp = files.ToList();
                temp.Clear();
                temp.Add(files.First());

                files = temp;
            }

            SetControlsEnabled(false);
            SetBusyState(true);
            ProcessStateChange(files.ToList().Count, StatusText.Get(524));
            // Files is a materialized list, so the worker thread gets a snapshot instead of the
            // live selection.
            context.Files = files.ToList();
            // The method returns as soon as the thread starts, while SaveAllTags runs in the
            // background.
            new Thread(context.SaveAllTags).Start();
        }

        private void FillTagsFromFileName(TaggedMusicFile file, bool overwrite)
        {
            FileContext context = new FileContext();
            context.TargetFile = file;

            // With overwrite false, a file whose name was already parsed keeps its earlier
            // guesses.
            if (context.TargetFile.HasGuessedData && !overwrite)
            {
                return;
            }

            try
            {
                // The flag is set before parsing, so a file whose parse throws is still marked as
                // guessed, because the catch below swallows the error.
                context.TargetFile.HasGuessedData = true;
                List<TaggedMusicDataContainer> containers = BuildDataContainers(context.TargetFile);
                if (containers != null && containers.Count > 0)
                {
                    dataDisplay.DisplayFileData(containers);
                    TagMap parsed = FileNameParser.ParseMusicFileName(context.TargetFile.FileName);
                    if (!string.IsNullOrEmpty(parsed.Title))
                    {
                        // Takes the container that context.MatchesFile accepts, then that
                        // container's release tag at the first file's SelectedMatchIndex.
                        TagLib.Tag tag = dataDisplay.CurrentDataContainerList.FirstOrDefault(context.MatchesFile).ReleasesList[dataDisplay.FirstTMF.SelectedMatchIndex];
                        // Parsed values only fill gaps: the title only if empty, and track number
                        // and count only if 0; for example, a parsed track 3 is written only when
                        // the tag's track is 0.
                        if (string.IsNullOrEmpty(tag.Title))
                        {
                            dataDisplay.textBoxTitle.Text = parsed.Title;
                            tag.Title = parsed.Title;

                            if (parsed.TrackNumber.HasValue)
                            {
                                if (tag.Track == 0)
                                {
                                    tag.Track = parsed.TrackNumber.Value;
                                    dataDisplay.textBoxTrackNumber.Text = parsed.TrackNumber.ToString();
                                }
                            }

                            if (parsed.TrackCount.HasValue)
                            {
                                if (tag.TrackCount == 0)
                                {
                                    tag.TrackCount = parsed.TrackCount.Value;
                                    dataDisplay.textBoxTrackCount.Text = parsed.TrackCount.ToString();
                                }
                            }

                            // Marking the file as modified and manually changed lets
                            // CheckForChanges pick up the parsed values.
                            dataDisplay.FirstTMF.IsFileModified = true;
                            dataDisplay.FirstTMF.ManualChanges = true;
                            dataDisplay.CheckForChanges();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resolves a cover URL from title, artist and album, downloads the image, and returns it
        /// as JPEG bytes; it returns null when no URL is found or when any step throws.
        /// </summary>
        private byte[] DownloadArtwork(TagMap tags)
        {
            try
            {
                CoverArtFinder finder = new CoverArtFinder();
                string url = finder.ResolveCoverUrl(tags.Title, tags.Artist, tags.Album);

                if (string.IsNullOrEmpty(url))
                {
                    return null;
                }

                using (WebResponse response = ((HttpWebRequest)WebRequest.Create(url)).GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                using (MemoryStream ms = new MemoryStream())
                {
                    // The image is re-encoded as JPEG whatever format the server sent.
                    image.Save(ms, ImageFormat.Jpeg);
                    return ms.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same demo gate and single-file limit as ProcessMusicFiles, but leaves the
        /// controls enabled and runs WriteTagsAndArtwork on the worker thread.
        /// </summary>
        private void PrepareFilesForSave(IEnumerable<TaggedMusicFile> selectedfvitems)
        {
            ArtworkSaveContext context = new ArtworkSaveContext();
            context.Owner = this;

            bool activated = ActivationContainerWindow.IsActivated("Music Tag Editor");

            if (!activated)
            {
                DemoRestrictionUserControl demoUserControl = new DemoRestrictionUserControl();
                (this.VisualParent as Grid).Children.Add(demoUserControl);
                demoUserControl.ShowContinueControls(!continueShown);

                if (continueShown)
                {
                    return;
                }
                continueShown = true;

                var temp = selectedfvitems.ToList();
                temp.Clear();
                temp.Add(selectedfvitems.First());

                selectedfvitems = temp;
            }

            SetBusyState(true);
            ProcessStateChange(selectedfvitems.ToList().Count, StatusText.Get(616));
            context.Files = selectedfvitems.ToList();
            new Thread(context.WriteTagsAndArtwork).Start();
        }

        /// <summary>
        /// Any selection change that leaves at least one item selected opens the remove-tags
        /// confirmation popup; an empty selection leaves the popup as it is.
        /// </summary>
        internal void OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (listBoxFiles.SelectedItems.Count > 0)
            {
                this.popupRemoveTags.IsOpen = true;
            }
        }

        private void OnRemoveTagsConfirmed(object sender, RoutedEventArgs e)
        {
            this.RemoveTagsFromSelected();
            this.popupRemoveTags.IsOpen = false;
        }

        private void OnRemoveTagsCancelled(object sender, RoutedEventArgs e)
        {
            this.popupRemoveTags.IsOpen = false;
        }

        internal void RemoveTagsFromSelected()
        {
            RemoveContext context = new RemoveContext();
            context.Owner = this;
            SetControlsEnabled(false);
            SetBusyState(true);
            // Tracks holds a deferred query over SelectedItems, not a list, so it is evaluated
            // when Count runs and again each time it is enumerated afterwards.
            context.Tracks = listBoxFiles.SelectedItems.Cast<TaggedMusicFile>().Where(EventHandlers.Instance.IsVisibleReadOnlyAlt);
            ProcessStateChange(context.Tracks.Count(), StatusText.Get(596));
            new Thread(context.ProcessTracks).Start();
        }

        private void OnSaveSelectedClick(object sender, RoutedEventArgs e)
        {
            SaveSelectedFiles();
        }

        internal void SaveSelectedFiles()
        {
            MissingTrackContext context = new MissingTrackContext();
            context.Owner = this;

            // With nothing selected, the method returns before any UI state changes.
            if (listBoxFiles.SelectedItems.Count == 0)
            {
                return;
            }

            SetControlsEnabled(false);
            SetBusyState(true);
            context.Tracks = listBoxFiles.SelectedItems.Cast<TaggedMusicFile>().Where(EventHandlers.Instance.IsVisibleWhenClean);
            ProcessStateChange(context.Tracks.Count(), StatusText.Get(577));
            new Thread(context.RemoveMissingTracks).Start();
        }

        private void OnFilesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If any file matches IsCorruptMatch, saving is enabled outright; otherwise
            // UpdateSaveChangesState decides. Dispatcher.Invoke runs either action on the
            // control's UI thread and waits for it.
            if (taggedFiles.Count(EventHandlers.Instance.IsCorruptMatch) > 0)
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(EnableSaveChanges));
                return;
            }
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(UpdateSaveChangesState));
        }

        /// <summary>
        /// Returns the stored artwork bytes for the file and selection index, or null when no DFI
        /// is given.
        /// </summary>
        private object ProvideArtwork(object sender, DatabaseEventArguments e)
        {
            if (e.DFI != null)
            {
                return database.GetArtworkBytes(e.DFI.FileID, e.DFI.SelectionIndex);
            }
            return null;
        }

        private void OnDataLoaded(object sender, EventArgs e)
        {
            // Turns the file list back on after EnableFileList turned it off; non-null event
            // arguments also switch tag editing off.
            listBoxFiles.IsEnabled = true;
            if (e != null)
            {
                SetTagEditingState(false);
            }
        }

        private void EnableFileList(object sender, EventArgs e)
        {
            // Disables the file list while data loads; OnDataLoaded enables it again.
            listBoxFiles.IsEnabled = false;
        }

        /// <summary>
        /// Details changed
        /// </summary>
        private void UpdateTagsFromDatabase(object sender, DatabaseEventArguments e)
        {
            // A negative FileID means the file has no stored record, so nothing is updated.
            if (e.DFI.FileID < 0)
            {
                return;
            }

            List<TagLib.Tag> storedTags = database.GetDetails(e.DFI.FileID);
            // If the number of incoming tags differs from the number of stored tags, the whole
            // update is skipped, because the tags are matched by position.
            if (storedTags.Count != e.TagList.Count)
            {
                return;
            }

            int index = 0;
            foreach (TagLib.Tag tag in e.TagList)
            {
                // When custom tag values are present, every tag is written without comparing it to
                // the stored one.
                if (e.CustomTagValues != null && e.CustomTagValues.Count > 0)
                {
                    database.Update(tag, e.CustomTagValues, e.DFI.FileID, e.DFI.SelectionIndex);
                    index++;
                }
                else
                {
                    // Without custom values, each tag is compared field by field with the stored
                    // tag at the same position, and only differing ones are written; for two tags
                    // where only the second title changed, Update is called once.
                    TagLib.Tag stored = storedTags[index];
                    bool changed = tag.Title != stored.Title
                        || tag.Album != stored.Album
                        || tag.FirstAlbumArtist != stored.FirstAlbumArtist
                        || tag.FirstPerformer != stored.FirstPerformer
                        || tag.Year != stored.Year
                        || tag.Track != stored.Track
                        || tag.TrackCount != stored.TrackCount
                        || tag.Disc != stored.Disc
                        || tag.DiscCount != stored.DiscCount
                        || tag.BeatsPerMinute != stored.BeatsPerMinute
                        || tag.FirstGenre != stored.FirstGenre
                        || tag.FirstComposer != stored.FirstComposer
                        || tag.Comment != stored.Comment
                        || tag.Lyrics != stored.Lyrics
                        || tag.Copyright != stored.Copyright;

                    if (changed)
                    {
                        database.Update(tag, e.CustomTagValues, e.DFI.FileID, e.DFI.SelectionIndex);
                    }
                    // The index moves on whether or not the tag changed, keeping incoming and
                    // stored tags aligned.
                    index++;
                }
            }
        }

        private void RemoveArtworkFromDatabase(object sender, DatabaseEventArguments x)
        {
            // Removes the artwork stored for this file and selection index.
            database.RemoveArtwork(x.DFI.FileID, x.DFI.SelectionIndex);
        }

        private List<int> SaveTrackDetails(object sender, DatabaseEventArguments x)
        {
            // Passes the event's SaveDataList to the database and returns the list of integers
            // that AddTrackDetail produces.
            return database.AddTrackDetail(x.SaveDataList);
        }
    }
}
