using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for TaggedDataDisplayUserControl.xaml
    /// </summary>
    public partial class TaggedDataDisplayUserControl : UserControl
    {
        #region Methods

        /// <summary>
        /// Displays the data of the specified <see cref="TaggedMusicFile"/>, which should include
        /// the selected match's information, if a match has been selected.
        /// </summary>
        /// <param name="ContainerList">The data to be displayed.  If the first container holds no file,
        /// nothing is displayed.
        /// <para/>There will always be at least one result in the <see cref="List{T}"/>, if it is not null.  Despite
        /// this, the option of more than one <see cref="TaggedMusicDataContainer"/> exists because multi-disc albums
        /// require such a display for Disc and DiscCount.</param>
        public void DisplayFileData(List<TaggedMusicDataContainer> ContainerList)
        {
            // Only the first container drives the display; the others exist for multi-disc Disc
            // and DiscCount values.
            TaggedMusicFile tempFile = ContainerList[0].TMFile;

            if (tempFile != null)
            {
                this.ShowNoRemoteTagsAvailable(ContainerList[0].TMFile.NoRemoteTagsFound);
                this.currentTags = ContainerList[0].ReleasesList;
                this.SetTopNavigationVisible((this.currentTags != null && this.currentTags.Count > 1) ? true : false);
                this.currentFile = ContainerList[0].TMFile;
                this.dataContainers = ContainerList;
                this.textBlockFilePath.Text = this.currentFile.FilePath;
                // Cleared before DisplayMatch, because the download paths in DisplayMatch return
                // without setting a new image, and the previous file's artwork would otherwise
                // stay visible.
                this.imageArtwork.Source = null;
                // An out-of-range stored index makes DisplayMatch return at once, leaving the
                // fields from the previous file in place.
                this.DisplayMatch(this.currentFile.SelectedMatchIndex);
                this.StopPreview();
            }
        }

        /// <summary>
        /// Checks if any changes have been made to tags and automatically informs the
        /// provided <see cref="List{TaggedMusicFile}"/> of such changes.
        /// 
        /// <para>Checking includes comparison between the initial values of the <see cref="TaggedMusicFile"/>s
        /// in the list to the modified tags, as well as for the existence of a non-null artwork image.</para>
        /// </summary>
        public void CheckForChanges()
        {
            var changedContainers = new List<TaggedMusicDataContainer>();
            var customTagValues = this.GetModifiedCustomTags();

            // Every container gets the same custom tag values and the same artwork, since one
            // panel edits them all together.
            this.dataContainers.ForEach(tmdc =>
            {
                tmdc.ModifiedCustomTagValues = customTagValues;
                tmdc.DidChangeCustomTags = customTagsUserControl.DidChange;

                if (this.imageArtwork.Source == null)
                {
                    tmdc.ModifiedCoverArt = null;
                }
                else
                {
                    tmdc.ModifiedCoverArt = this.artworkSource;
                    // DidChangeCoverArtImage is only updated while an image is shown; when the
                    // image is cleared, the flag keeps whatever value it had before.
                    tmdc.DidChangeCoverArtImage = (tmdc.ModifiedCoverArt == tmdc.OriginalCoverArt) ? false : true;
                }

                changedContainers.Add(tmdc);
            });

            // Every container is added above, so this block runs whenever dataContainers is not
            // empty.
            if (changedContainers != null && changedContainers.Count() > 0)
            {
                // Indices map to containers by position. ResolveManualMatches returns null unless
                // it holds exactly one index per container, so indexing by position cannot run
                // past the list.
                List<int> selectionIndices = this.ResolveManualMatches(changedContainers);
                int index = 0;

                this.dataContainers.ForEach(tmdc =>
                {
                    if (selectionIndices != null)
                    {
                        tmdc.TMFile.SelectedMatchIndex = selectionIndices[index];
                    }
                    index++;
                });
            }
        }

        /// <summary>
        /// Shows that no there are no metadata available given the <see cref="TaggedMusicDataContainer"/>'s
        /// current values.
        /// </summary>
        /// <param name="show">
        /// If true, displays the <see cref="Visibility.Visible"/> flag with a stack panel warning against 
        /// using the empty placeholder tags.
        /// 
        /// If false, insures the warning is hidden from the user.
        /// </param>
        public void ShowNoRemoteTagsAvailable(bool show)
        {
            stackPanelNoInformationFound.Visibility = ((show == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
        }

        /// <summary>
        /// Controls Visibility of the top navigation bar.
        /// </summary>
        /// <param name="e">
        /// <para>True - the control is shown.</para>
        /// <para>False - the control is hidden.</para>
        /// </param>
        private void SetTopNavigationVisible(bool e)
        {
            this.gridTopNavigation.Visibility = ((e == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
        }

        private void DisplayMatch(int chosenIndex)
        {
            TagLib.Tag tag = null;
            // This also covers an empty match list: with Count 0, every index is rejected and
            // nothing on screen changes.
            if (this.currentTags == null || chosenIndex < 0 || chosenIndex >= this.currentTags.Count)
            {
                return;
            }
            // Stored before the commit handler fires, so the handler sees the newly chosen index.
            this.currentFile.SelectedMatchIndex = chosenIndex;

            // Fires on every display, including the redisplay triggered from OnArtworkRetrieved.
            if (artworkCommitHandler != null)
            {
                var e = new TaggedMusicFileEventArgs();
                e.File = this.currentFile;

                artworkCommitHandler(this, e);
            }

            // The index is shown one-based. For index 2 of 3 matches, the label reads "3 of 3",
            // Previous is enabled and Next is disabled.
            this.labelMatchCountAndIndex.Content = String.Format("{0} of {1}", chosenIndex + 1, this.currentTags.Count);
            this.stackPanelPrevious.IsEnabled = ((chosenIndex == 0) ? false : true);
            this.stackPanelNext.IsEnabled = ((chosenIndex + 1 < this.currentTags.Count) ? true : false);
            tag = this.currentTags[chosenIndex];

            this.textBoxAlbumArtist.Text = tag.FirstAlbumArtist;
            this.textBoxAlbum.Text = tag.Album;
            this.textBoxArtist.Text = tag.FirstPerformer;
            this.textBoxTitle.Text = tag.Title;
            // Numeric tag fields use 0 for "not set", so zero is shown as an empty box rather than
            // "0".
            this.textBoxYear.Text = (tag.Year > 0) ? tag.Year.ToString() : "";
            this.textBoxTrackNumber.Text = (tag.Track > 0) ? tag.Track.ToString() : "";
            this.textBoxTrackCount.Text = (tag.TrackCount > 0) ? tag.TrackCount.ToString() : "";
            this.textBoxDiscCount.Text = (tag.DiscCount > 0) ? tag.DiscCount.ToString() : "";
            this.textBoxDiscNumber.Text = (tag.Disc > 0) ? tag.Disc.ToString() : "";
            this.textBoxBeatsPerMinute.Text = (tag.BeatsPerMinute > 0) ? tag.BeatsPerMinute.ToString() : "";
            this.textBoxComposer.Text = tag.FirstComposer;
            this.textBoxComments.Text = tag.Comment;
            this.textBoxGenre.Text = tag.FirstGenre;
            this.textBoxLyrics.Text = tag.Lyrics;
            this.textBoxCopyright.Text = tag.Copyright;

            // A null path gives a null extension here, which does not equal the FLAC extension, so
            // the custom tag panel is still shown.
            if (System.IO.Path.GetExtension(this.currentFile?.FilePath)?.ToLower() != Properties.Resources.FlacFileExtension)
            {
                this.customTagsUserControl.Visibility = System.Windows.Visibility.Visible;
                this.customTagsUserControl.ActiveFilePath = this.currentFile.FilePath;

                if (this.dataContainers != null && this.dataContainers.Count > 0)
                {
                    this.customTagsUserControl.ModifiedCustomTagValues = this.dataContainers[0].CustomTagValues;
                }
            }
            else
            {
                this.customTagsUserControl.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (this.connectionStatus)
            {
                // Allow the 'Get' button only if both the Title and the Artist text boxes hold text
                this.buttonGetArtwork.IsEnabled = ((this.textBoxTitle.Text != "") && (this.textBoxArtist.Text != "")) ? true : false;
            }
            else
            {
                this.buttonGetArtwork.IsEnabled = false;
            }

            // Allow the 'Load' button if the file is not read-only
            this.buttonLoadArtwork.IsEnabled = !this.currentFile.IsReadOnly;

            // Load the specified cover art image
            System.Drawing.Image bitmap = null;

            // -1 marks a file with no database track; only its embedded picture is used then.
            if (this.currentFile.DatabaseTrackId != -1)
            {
                if (this.artworkSearchHandler != null)
                {
                    var trackInformation = new DatabaseEventArguments();
                    {
                        trackInformation.CoverArt = null;
                        trackInformation.DFI = new DatabaseFileIdentifier(this.currentFile.DatabaseTrackId, this.currentFile.SelectedMatchIndex);
                    }


                    var artQueryResults = this.artworkSearchHandler(this, trackInformation);
                    // if we have art, enable the revert button on the artwork control
                    if (artQueryResults.IsAvailable)
                    {
                        this.buttonRevertArtwork.IsEnabled = true;

                        // now display whatever it is we have
                        if (artQueryResults.Artwork != null)
                        {
                            // Cloned so that disposing the display bitmap below leaves the
                            // handler's image untouched.
                            bitmap = (System.Drawing.Image)artQueryResults.Artwork.Clone();
                        }
                    }
                    else
                    {
                        // A queued file starts a download tied to selection index 0 and returns
                        // with the artwork cleared. OnArtworkRetrieved redisplays only if match 0
                        // is still selected when the image arrives.
                        if (this.currentFile.IsQueuedForArtworkRetrieval)
                        {
                            // Recording the index here stops the embedded-picture search below
                            // from sending a second request for the same match.
                            this.currentFile.LastArtworkIndex = this.currentFile.SelectedMatchIndex;

                            // Now do the web search to download the artwork
                            this.SetArtworkMode(Properties.Resources.StatusTextAttemptingToDownloadCoverArtImage);

                            var dbids = new DatabaseFileIdentifier(this.currentFile.DatabaseTrackId, 0);
                            ArtworkRequest ar = new ArtworkRequest(
                                (tag.Performers.Length > 0) ? tag.Performers[0] : null,
                                tag.Title,
                                tag.Album,
                                dbids);
                            ar.RequestType = ArtworkRequestType.SearchToDownload;

                            this.artworkManager.RequestArtwork(ar);
                            // Returning leaves the status on "attempting to download";
                            // OnArtworkRetrieved updates the display when the result comes back.
                            return;
                        }

                        bitmap = this.LoadPictureImage(tag);

                        // No embedded picture: search for the artwork of this match, once per match index
                        if (bitmap == null && this.currentFile.DownloadTagsAttempted &&
                            !this.currentFile.NoRemoteTagsFound && this.currentFile.LastArtworkIndex != chosenIndex)
                        {
                            this.currentFile.LastArtworkIndex = chosenIndex;

                            this.SetArtworkMode(Properties.Resources.StatusTextAttemptingToDownloadCoverArtImage);

                            // This request carries the chosen index, so the result only redisplays
                            // if this match is still selected when it arrives.
                            var matchIds = new DatabaseFileIdentifier(this.currentFile.DatabaseTrackId, chosenIndex);
                            ArtworkRequest matchRequest = new ArtworkRequest(
                                (tag.Performers.Length > 0) ? tag.Performers[0] : null,
                                tag.Title,
                                tag.Album,
                                matchIds);
                            matchRequest.RequestType = ArtworkRequestType.SearchToDownload;

                            this.artworkManager.RequestArtwork(matchRequest);
                            return;
                        }
                    }
                }
            }
            else
            {
                bitmap = this.LoadPictureImage(tag);
            }

            if (bitmap != null)
            {
                // Resize bitmap as needed for display
                Size desired = new Size(100, 100);
                try
                {
                    ImageToBitmapSource.SetImageSourceUsingImage(bitmap, this.imageArtwork, desired);
                    this.artworkSource = this.imageArtwork.Source;

                    // The bitmap is not used after conversion, so it is released here.
                    bitmap.Dispose();
                    bitmap = null;

                    this.SetArtworkMode(Properties.Resources.StatusTextCoverArtImageRetrieved);
                }
                catch (System.IO.FileFormatException)
                {
                    this.imageArtwork.Source = null;
                    // artworkSource is kept in step with the displayed image, because
                    // CheckForChanges reads it as the artwork to save.
                    this.artworkSource = this.imageArtwork.Source;
                    this.SetArtworkMode(Properties.Resources.StatusTextNoCoverArtImageFound);
                }
            }
            else
            {
                // Couldn't find a tag, or find an image after searching
                this.imageArtwork.Source = null;
                this.artworkSource = this.imageArtwork.Source;
                this.SetArtworkMode(Properties.Resources.StatusTextNoCoverArtImageFound);
            }
        }

        /// <summary>
        /// Passes the save data of the given containers to the manual track detail handler.
        /// </summary>
        /// <returns>
        /// An <see cref="List{int}"/> of selection indices — one for each <see cref="TaggedMusicDataContainer"/> — if
        /// the handler returns one for each container, otherwise returns null.
        /// </returns>
        private List<int> ResolveManualMatches(List<TaggedMusicDataContainer> tmdc)
        {
            List<int> aggregateHash = null;
            var customTagValues = this.GetModifiedCustomTags();
            var saveDataList = new List<SaveDataContainer>();

            tmdc.ForEach(container =>
            {
                container.ModifiedCustomTagValues = customTagValues;
                saveDataList.Add(container.GetSaveData());
            });

            if (this.manualTrackDetailHandler != null)
            {
                var e = new DatabaseEventArguments();

                e.SaveDataList = saveDataList;

                aggregateHash = this.manualTrackDetailHandler(this, e);
            }

            // A missing or wrong-length result becomes null, so the caller leaves every selection
            // index unchanged.
            if (aggregateHash != null && aggregateHash.Count == tmdc.Count())
            {
                return aggregateHash;
            }
            else
            {
                return null;
            }
        }

        private System.Drawing.Image LoadPictureImage(TagLib.Tag tag)
        {
            System.Drawing.Image bitmap = null;
            if (tag.Pictures.Length > 0)
            {
                try
                {
                    // The capacity is preset to the picture size, so the stream does not grow
                    // while writing.
                    using (MemoryStream mem = new MemoryStream(tag.Pictures[0].Data.Count))
                    {
                        mem.Write((byte[])tag.Pictures[0].Data.Data, 0, tag.Pictures[0].Data.Count);
                        mem.Flush();
                        using (System.Drawing.Image decoded = System.Drawing.Image.FromStream(mem))
                        {
                            bitmap = new Bitmap(decoded);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any decode failure yields null, which the caller treats the same as having
                    // no embedded picture.
                    Console.WriteLine(ex.ToString());
                }
            }
            return bitmap;
        }

        private void RefreshArtworkDisplay(object sender)
        {
            // Invoke runs the update on the UI thread and blocks the calling thread until it
            // completes.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(UpdateGetArtworkState));
        }

        private void ResetArtworkDisplay(object sender)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(SetGetArtworkEnabled));
        }

        /// <summary>
        /// Fires when the <see cref="ArtworkManager"/> has downloaded artwork for the user control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="image"></param>
        /// <param name="ar"></param>
        private void OnArtworkRetrieved(object sender, System.Drawing.Image image, ArtworkRequest ar)
        {
            TaggedMusicFile metaFile = null;
            // A request without a database identifier cannot be matched to any file, so it is
            // ignored.
            var dbids = (ar != null) ? ar.DFI : null;

            if (dbids == null)
            {
                return;
            }

            // A request that names its own container is applied to that file; otherwise it must
            // match the displayed file's track id.
            var input = (ar != null) ? ar.TMDC : null;
            if (input != null && input.TMFile != null)
            {
                metaFile = input.TMFile;
            }
            else
            {
                if (dbids == null)
                {
                    return;
                }
                else if (this.currentFile == null)
                {
                    return;
                }
                else if (this.currentFile.DatabaseTrackId != dbids.FileID)
                {
                    return;
                }
                else
                {
                    metaFile = this.currentFile;
                    // Clearing the queue flag keeps the next DisplayMatch from starting the same
                    // download again.
                    metaFile.IsQueuedForArtworkRetrieval = false;
                }
            }

            if (image != null)
            {
                // Set the retrieved image as the 'artwork' used for this tag
                metaFile.DidLoadArtwork = true;

                if (this.coverArtReceivedHandler != null)
                {
                    var te = new DatabaseEventArguments();
                    te.DFI = dbids;
                    te.Comment = this.commentText;
                    te.CoverArt = image;

                    this.coverArtReceivedHandler(this, te);
                }

                // The comment text goes out with one received image only.
                this.commentText = null;

                // Reload the data only if the metafile represents the currently displayed file
                // and the image belongs to the selected index
                if (this.currentFile != null)
                {
                    // A result for another file or another match is still passed to the handler,
                    // but it does not change what is on screen.
                    if (metaFile.Equals(this.currentFile) && dbids.SelectionIndex == this.currentFile.SelectedMatchIndex)
                    {
                        // DisplayMatch touches controls, so it must run on the UI thread rather
                        // than on the thread that delivered the image.
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                            () => { this.DisplayMatch(this.currentFile.SelectedMatchIndex); }
                            ));
                    }
                }
            }
            else if (this.currentFile != null)
            {
                // A failed download clears the artwork only when it belongs to the match currently
                // shown.
                if (metaFile.Equals(this.currentFile) && dbids.SelectionIndex == this.currentFile.SelectedMatchIndex)
                {
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                        () =>
                        {
                            this.imageArtwork.Source = null;
                            this.artworkSource = this.imageArtwork.Source;
                            this.SetArtworkMode(Properties.Resources.StatusTextNoCoverArtImageFound);
                        }
                        ));
                }
            }
        }
        #endregion

    }
}
