/*
 * Drives the artwork and match display of a tag-editing user control. It clears the tag fields,
 * steps through candidate matches and commits the chosen matches, and it takes in cover art read
 * from files or downloaded from URLs. RefreshTagData first asks artworkSearchHandler for artwork
 * already known. When there is none, it hands an ArtworkRequest to artworkManager, and the URLs
 * found reach HandleCoverArtObtained, which downloads the first image and passes it to
 * coverArtReceivedHandler. commentText is set by RefreshTagData and consumed once by the next
 * download, while isConfirmArtworkShown is raised by RefreshTagData and lowered by OnPopupNoClick
 * or the multi-file commit. HandleCoverArtObtained and ReadFileTags make their UI changes through
 * Dispatcher.Invoke, and the grids disabled during a commit are re-enabled where loadCompleted is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using was.fingerprint;
using TagLib;

namespace MusicTag
{
    /// <summary>
    /// This is the USERCONTROL class that contains the code for determining the visible metadata in a displayed track.
    /// </summary>
    public partial class TaggedDataDisplayUserControl : UserControl
    {
        #region interface

        /// <summary>
        /// Receives the cover art URLs found online for a track, downloads the first image and passes it on.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        /// Container for the FileID, selection index and the list of URL results.
        /// </param>
        /// <exception cref="T:System.InvalidCastException">The conversion does not succeed.</exception>
        private void HandleCoverArtObtained(object sender, OnCoverartObtainedEventArgs e)
        {
            // Results are only judged against FirstTMF, so with none the result is dropped and no
            // popup is closed.
            if (this.FirstTMF == null)
            {
                return;
            }
            // The cast is outside the try, so an identifier that isn't a DatabaseFileIdentifier
            // throws InvalidCastException back to whoever raised the event.
            DatabaseFileIdentifier dfi = (DatabaseFileIdentifier)e.CoverArtIdentifier;
            int receivedid, receivedselectionindex;
            receivedid = dfi.FileID;
            receivedselectionindex = dfi.SelectionIndex;
            // An empty result closes the popup only if it is for the track and match index shown
            // now. For example, a late empty result for match 1 while match 2 is displayed leaves
            // the popup open.
            if (e.CoverArtURLs == null || e.CoverArtURLs.Count <= 0)
            {
                if (receivedid == this.FirstTMF.DatabaseTrackId)
                {
                    if (receivedselectionindex == this.FirstTMF.SelectedMatchIndex)
                    {
                        this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(this.ClosePopup));
                    }
                }
                return;
            }
            try
            {
                // Only the first URL is tried. A failed request raises WebException, and bytes
                // that aren't an image make Image.FromStream raise ArgumentException; both are
                // caught below and close the popup when the result is current.
                using (WebResponse response = ((HttpWebRequest)WebRequest.Create(e.CoverArtURLs[0])).GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (System.Drawing.Image cai = System.Drawing.Image.FromStream(stream))
                        {
                            // Listeners get the image even when the result is stale, tagged with
                            // its identifier and the pending comment. The image is disposed when
                            // the using block ends, so a listener that keeps it must copy it.
                            if (this.coverArtReceivedHandler != null)
                            {
                                DatabaseEventArguments daej = new DatabaseEventArguments();
                                daej.DFI = dfi;
                                daej.CoverArt = cai;
                                daej.Comment = this.commentText;
                                this.coverArtReceivedHandler(this, daej);
                            }
                            // commentText is consumed by one download, so later images carry a
                            // null comment until RefreshTagData sets it again.
                            this.commentText = null;

                            if (receivedid == this.FirstTMF.DatabaseTrackId && receivedselectionindex == this.FirstTMF.SelectedMatchIndex)
                            {
                                // Dispatcher.Invoke blocks until _ShowArtworkImage returns, which
                                // keeps cai alive while the UI uses it; it is disposed right
                                // after.
                                this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => this._ShowArtworkImage(cai)));
                            }

                        }
                    }
                }
            }
            catch (WebException)
            {
                // close the popup if the failed request is still on display
                this.ClosePopupIfCurrent(receivedid, receivedselectionindex);
            }
            catch (ArgumentException)
            {
                this.ClosePopupIfCurrent(receivedid, receivedselectionindex);
                return;
            }
            catch (Exception)
            {
                // Any other failure is treated like a failed download: the popup is closed only if
                // the result is still the one on display.
                this.ClosePopupIfCurrent(receivedid, receivedselectionindex);
            }
        }

        /// <summary>
        /// FirstTMF is checked for null again here, and the popup is closed only when both the
        /// track ID and the match index still match it.
        /// </summary>
        private void ClosePopupIfCurrent(int fileId, int selectionIndex)
        {
            if (this.FirstTMF != null && fileId == this.FirstTMF.DatabaseTrackId && selectionIndex == this.FirstTMF.SelectedMatchIndex)
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(this.ClosePopup));
            }
        }

        /// <summary>
        /// Clears the display of the data in the UI.
        /// </summary>
        public void Clear()
        {
            // Only TextBox and TextBlock children of the grid are emptied; other elements keep
            // their state.
            System.Windows.Controls.TextBox item;
            foreach (System.Windows.UIElement uie in this.gridTextTags.Children)
            {
                if ((item = (uie as System.Windows.Controls.TextBox)) != null)
                {
                    item.Clear();
                }
                else if ((uie as System.Windows.Controls.TextBlock) != null)
                {
                    ((TextBlock)uie).Text = "";
                }

            }
            // With the candidate tags gone and the arrows collapsed, there is no match to step
            // through until tags are loaded again.
            this.currentTags.Clear();

            this.gridTopNavigation.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Click event for the "less than" backward navigation arrow in the UI
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        private void OnPreviousMatchClick(object e, MouseButtonEventArgs x)
        {
            if (this.currentFile != null)
            {
                // The new index is written to the file before DisplayMatch shows it, e.g. 2
                // becomes 1, and the file is then flagged as modified.
                int i = this.currentFile.SelectedMatchIndex - 1;
                this.currentFile.SelectedMatchIndex = i;
                DisplayMatch(i);
                this.currentFile.IsFileModified = true;
            }
        }

        /// <summary>
        /// Click event for the "greater than" forward navigation arrow in the UI
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        private void OnNextMatchClick(object e, MouseButtonEventArgs x)
        {
            if (this.currentFile != null)
            {
                // Mirrors the backward step: index 1 becomes 2, is shown, and the file is flagged
                // as modified.
                int i = this.currentFile.SelectedMatchIndex + 1;
                this.currentFile.SelectedMatchIndex = i;
                DisplayMatch(i);
                this.currentFile.IsFileModified = true;
            }
        }

        /// <summary>
        /// Commits the selected matches of the displayed files. Artwork already known for a database track is shown,
        /// otherwise artwork is requested for the selected release.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        private void RefreshTagData(object e, RoutedEventArgs x)
        {
            // Raised before anything else. The single-file path, including its early return,
            // leaves it raised; only the multi-file path and OnPopupNoClick lower it.
            this.isConfirmArtworkShown = true;
            // A snapshot, so the loops below work on a fixed list. With no containers the list is
            // empty and falls through to the multi-file path, which then only re-enables the grids
            // and raises loadCompleted.
            List<TaggedMusicDataContainer> savelist = (this.dataContainers == null) ? new List<TaggedMusicDataContainer>(0) : this.dataContainers.ToList();
            if (savelist.Count == 1)
            {
                // An empty title commits nothing, and the grids are left enabled because they
                // haven't been disabled yet.
                if (this.textBoxTitle.Text.Equals(""))
                {
                    return;
                }

                if (this.connectionChangedHandler != null)
                {
                    this.connectionChangedHandler(this, null);
                }
                // On this single-file path the grids are re-enabled only when known artwork is
                // found. When artwork is requested instead, they stay disabled here.
                this.gridTextTags.IsEnabled = false;
                this.gridTopNavigation.IsEnabled = false;

                System.Drawing.Image ConfirmedArtwork = null;
                DatabaseFileIdentifier tag = new DatabaseFileIdentifier();
                tag.FileID = this.currentFile.DatabaseTrackId;
                tag.SelectionIndex = this.currentFile.SelectedMatchIndex;
                // A file whose DatabaseTrackId isn't -1 may already have artwork known for its
                // selected match, so the handler is asked first.
                if (this.currentFile.DatabaseTrackId != -1)
                {
                    ArtworkSearchDelegate handler = this.artworkSearchHandler;
                    if (handler != null)
                    {
                        DatabaseEventArguments taret = new DatabaseEventArguments();
                        taret.DFI = tag;
                        taret.CoverArt = null;
                        CoverArtResponse rttapr;
                        if ((rttapr = handler(this, taret)) != null && rttapr.Artwork != null)
                        {
                            ConfirmedArtwork = rttapr.Artwork;
                        }
                    }
                }
                else
                {
                    // A file without a row is first given its row, as several files are below;
                    // the request is keyed by it.
                    ResolveManualMatches(savelist);
                    // The ID is read again after ResolveManualMatches so the identifier carries
                    // whatever row it assigned.
                    tag.FileID = this.currentFile.DatabaseTrackId;
                }

                if (ConfirmedArtwork == null)
                {
                    // A request is made only if the selected index is within currentTags, e.g.
                    // index 3 with 3 tags requests nothing. The comment set here is attached to
                    // the next image HandleCoverArtObtained downloads.
                    if (this.currentTags != null && this.currentTags.Count > this.currentFile.SelectedMatchIndex)
                    {
                        Tag matchTag = this.currentTags[this.currentFile.SelectedMatchIndex];
                        this.commentText = StatusText.Get(2058);
                        this.SetArtworkMode(StatusText.Get(2063));
                        ArtworkRequest arte = new ArtworkRequest(matchTag.FirstPerformer, matchTag.Title, matchTag.Album, matchTag.MusicBrainzReleaseId, tag, savelist[0]);
                        this.artworkManager.RequestArtwork(arte);
                    }
                }
                else
                {
                    // Known artwork is shown only while the identifier still names the displayed
                    // match; otherwise the same status as a corrupted bitmap is set.
                    if (tag.FileID == this.currentFile.DatabaseTrackId && tag.SelectionIndex == this.currentFile.SelectedMatchIndex)
                    {
                        try
                        {
                            // The image is scaled to 37 by 37. A corrupted bitmap throws
                            // FileFormatException, which clears the image instead.
                            ImageToBitmapSource.SetImageSourceUsingImage(ConfirmedArtwork, this.imageArtwork, new System.Drawing.Size(37, 37));
                            this.SetArtworkMode(StatusText.Get(2167));
                        }
                        catch (FileFormatException)
                        {
                            // the bitmap may be corrupted
                            this.imageArtwork.Source = null;
                            this.SetArtworkMode(StatusText.Get(2175));
                        }
                    }
                    else
                    {
                        this.SetArtworkMode(StatusText.Get(2175));
                    }
                    // Unlike the multi-file path, this path raises loadCompleted with null
                    // arguments.
                    if (this.loadCompleted != null)
                    {
                        this.loadCompleted(this, null);
                    }
                    this.gridTextTags.IsEnabled = true;
                    this.gridTopNavigation.IsEnabled = true;
                }
                // Every container is refreshed whichever branch ran, including the request branch
                // that leaves the grids disabled.
                savelist.ForEach(RefreshContainer);
                return;
            }

            if (this.connectionChangedHandler != null)
            {
                this.connectionChangedHandler(this, null);
            }
            this.gridTextTags.IsEnabled = false;
            this.gridTopNavigation.IsEnabled = false;
            // Containers without a file are skipped. Each remaining file gets its own lookup or
            // request keyed by its own ID and match index.
            foreach (TaggedMusicDataContainer tmdc in savelist)
            {
                TaggedMusicFile tmfile = tmdc.TMFile;
                if (tmfile == null)
                {
                    continue;
                }
                System.Drawing.Image ConfirmedArtwork = null;
                DatabaseFileIdentifier tag = new DatabaseFileIdentifier(tmfile.DatabaseTrackId, tmfile.SelectedMatchIndex);
                if (tmfile.DatabaseTrackId != -1)
                {
                    ArtworkSearchDelegate handler = this.artworkSearchHandler;
                    if (handler != null)
                    {
                        DatabaseEventArguments taret = new DatabaseEventArguments();
                        taret.DFI = tag;
                        taret.CoverArt = null;
                        CoverArtResponse rttapr;
                        if ((rttapr = handler(this, taret)) != null && rttapr.Artwork != null)
                        {
                            ConfirmedArtwork = rttapr.Artwork;
                        }
                    }
                }
                else
                {
                    // If this is a record found online, then it will need to be added to the database
                    List<TaggedMusicDataContainer> li = new List<TaggedMusicDataContainer>
                    {
                        {
                            tmdc
                        }
                    };
                    // A track found online is first added to the database, which gives the file
                    // its new row; the request is keyed by it.
                    List<int> myids = ResolveManualMatches(li);
                    tag.FileID = tmfile.DatabaseTrackId;

                    // The new ID is taken only when exactly one is returned for the single
                    // container. A null list or any other count leaves the ID as read from tmfile
                    // above.
                    if (myids != null)
                    {
                        if (myids.Count == 1)
                        {

                            int newdbid = myids[0];
                            tmfile.DatabaseTrackId = newdbid;
                            tag.FileID = newdbid;

                        }
                    }
                }

                if (ConfirmedArtwork == null)
                {
                    if (tmdc.ReleasesList != null)
                    {
                        if (tmdc.ReleasesList.Count > tmfile.SelectedMatchIndex)
                        {
                            Tag matchTag = tmdc.ReleasesList[tmfile.SelectedMatchIndex];
                            // A request needs a title plus an album or a performer. For example, a
                            // match with a title but a blank album and performer requests nothing
                            // and leaves the file's flags unchanged.
                            if (!String.IsNullOrWhiteSpace(matchTag.Title) && (!String.IsNullOrWhiteSpace(matchTag.Album) || !String.IsNullOrWhiteSpace(matchTag.FirstPerformer)))
                            {
                                tmfile.SetArtworkOnly = false;
                                tmfile.IsFileModified = true;
                                // The status is changed only for the file on display; requests for
                                // the other files run without touching it.
                                if (tmfile.Equals(this.currentFile))
                                {
                                    this.SetArtworkMode(StatusText.Get(2063));
                                }
                                ArtworkRequest arte = new ArtworkRequest(matchTag.FirstPerformer, matchTag.Title, matchTag.Album, matchTag.MusicBrainzReleaseId, tag, tmdc);
                                this.artworkManager.RequestArtwork(arte);
                            }
                        }
                    }
                }
                else // commit the manually selected artwork
                {
                    // Found artwork is applied only to the displayed file. For any other file the
                    // artwork isn't shown and its flags are left as they were.
                    if (tmfile.Equals(this.currentFile))
                    {
                        try
                        {

                            tmfile.SetArtworkOnly = false;
                            tmfile.IsFileModified = true;
                            ImageToBitmapSource.SetImageSourceUsingImage(ConfirmedArtwork, this.imageArtwork, new System.Drawing.Size(37, 37)); // just to refresh the screen
                            this.SetArtworkMode(StatusText.Get(2153));


                        }
                        catch (FileFormatException)
                        {
                            // the bitmap may be corrupted
                            this.imageArtwork.Source = null;
                            this.SetArtworkMode(StatusText.Get(2175));
                        }
                        catch (Exception)
                        {
                            this.imageArtwork.Source = null;
                            this.SetArtworkMode(StatusText.Get(2175));
                        }
                    }
                }
            }
            this.gridTextTags.IsEnabled = true;
            this.gridTopNavigation.IsEnabled = true;
            if (this.loadCompleted != null)
            {
                // loadCompleted gets an EventArgs while isConfirmArtworkShown is raised and null
                // otherwise. The flag is then lowered for the next commit.
                this.loadCompleted(this, this.isConfirmArtworkShown ? new EventArgs() : null);
            }
            this.isConfirmArtworkShown = false;
        }

        /// <summary>
        /// Discards the artwork selected for the displayed files and restores the original artwork, if there is any.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPopupNoClick(object sender, RoutedEventArgs e)
        {
            // This status is replaced right away by one of the two set below, whichever branch
            // runs.
            string MMS = StatusText.Get(2129);
            this.SetArtworkMode(MMS);
            // artworkSource is put back as the image. With no kept artwork, the image is cleared
            // and a different status is set.
            ImageSource keptArtwork = this.artworkSource;
            if (keptArtwork != null)
            {
                // restore the cover art displayed
                this.imageArtwork.Source = keptArtwork;
                this.SetArtworkMode(StatusText.Get(2137));

            }
            else
            {
                this.imageArtwork.Source = null;
                this.SetArtworkMode(StatusText.Get(2113));
            }
            this._showConfirmArtwork(false);
            // The pending artwork of every container is cleared, not only the displayed one's.
            this.dataContainers.ForEach(ClearContainerArtwork);
            if (this.loadCompleted != null)
            {
                // EventArgs is passed only while the flag raised by RefreshTagData is still up; it
                // is lowered at the end of this method.
                this.loadCompleted(this, this.isConfirmArtworkShown ? new EventArgs() : null);

            }
            this.gridTextTags.IsEnabled = true;
            this.gridTopNavigation.IsEnabled = true;
            this.isConfirmArtworkShown = false;
        }

        /// <summary>
        /// Notifies the database of the tracks of all displayed files.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        private void OnLoadAllClick(object e, RoutedEventArgs x)
        {
            this.SetArtworkMode(StatusText.Get(2123));
            // Artwork is cleared for every container before the first one is passed to
            // NotifyDatabaseTrackChanged.
            this.dataContainers.ForEach(ClearContainerArtwork);
            this.dataContainers.ForEach(this.NotifyDatabaseTrackChanged);
        }

        /// <summary>
        /// Reads the tags of the file in the container and shows the artwork embedded in it.
        /// </summary>
        /// <param name="e"></param>
        private void ReadFileTags(TaggedMusicDataContainer e)
        {
            // A null file throws NullReferenceException on the first use of its path inside the
            // try, and none of the catches below handle it.
            TaggedMusicFile targetfile = e.TMFile;

            Tag t = null;
            try
            {
                // A missing path is not treated as an error. The displayed file just gets the
                // no-artwork status, and the grids are still re-enabled below.
                if (System.IO.File.Exists(targetfile.FilePath))
                {
                    using (TagLib.File fp = TagLib.File.Create(targetfile.FilePath))
                    {
                        if (fp != null)
                        {
                            t = fp.Tag;
                            // DidLoadArtwork is reset on each read, before the embedded picture is
                            // extracted from the tag.
                            targetfile.DidLoadArtwork = false;
                            System.Drawing.Image artwork = this.LoadPictureImage(t);
                            if (artwork != null)
                            {
                                if (this.coverArtReceivedHandler != null)
                                {
                                    DatabaseFileIdentifier dfi = new DatabaseFileIdentifier();
                                    dfi.FileID = targetfile.DatabaseTrackId;
                                    dfi.SelectionIndex = targetfile.SelectedMatchIndex;
                                    DatabaseEventArguments dea = new DatabaseEventArguments();
                                    // Listeners get a copy that is disposed once the handler
                                    // returns, so the original artwork stays valid for
                                    // ShowLoadedArtwork. A listener that keeps the image must copy
                                    // it again.
                                    using (Bitmap copy = new Bitmap(artwork))
                                    {
                                        dea.CoverArt = copy;
                                        dea.DFI = dfi;
                                        dea.Comment = StatusText.Get(2227);
                                        this.coverArtReceivedHandler(this, dea);
                                    }
                                }
                                this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => this.ShowLoadedArtwork(targetfile, artwork)));
                            }
                            else if (targetfile.Equals(this.currentFile))
                            {
                                // A file with no embedded picture changes the status only when it
                                // is the file on display.
                                this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => this.SetArtworkMode(StatusText.Get(2231))));
                            }
                        }
                        else if (targetfile.Equals(this.currentFile))
                        {
                            this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => this.SetArtworkMode(StatusText.Get(2231))));
                        }
                    }
                }
                else 
                {
                    if (targetfile.Equals(this.currentFile))
                    {
                        this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => this.SetArtworkMode(StatusText.Get(2231))));
                    }
                }
            }
            catch(TagLib.CorruptFileException)
            {
                // Corrupt, unsupported, out-of-range or access-denied reads all flag the file as
                // corrupted. An IOException is swallowed and leaves the flag as it was.
                targetfile.IsCorrupted = true;
            }
            catch (TagLib.UnsupportedFormatException)
            {
                targetfile.IsCorrupted = true;
            }
            catch (ArgumentOutOfRangeException)
            {
                targetfile.IsCorrupted = true;
            }
            catch (UnauthorizedAccessException)
            {
                targetfile.IsCorrupted = true;
            }
            catch (IOException)
            {
            }

            // Runs after every handled outcome, including the caught exceptions, so each call
            // raises loadCompleted once and re-enables the grids.
            targetfile.SetArtworkOnly = false;
            this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
            {
                if (this.loadCompleted != null)
                {
                    this.loadCompleted(this, null);
                }
                this.gridTextTags.IsEnabled = true;
                this.gridTopNavigation.IsEnabled = true;
            }));
        }
        #endregion interface
    }
}
