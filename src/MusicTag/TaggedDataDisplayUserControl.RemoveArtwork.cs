using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TextBox = System.Windows.Controls.TextBox;

namespace MusicTag
{
    public partial class TaggedDataDisplayUserControl : UserControl
    {
        /// <summary>
        /// Remove button: the artwork of the displayed files is dropped from the database and the
        /// files count as changed, with their artwork loaded so that Save writes the removal.
        /// </summary>
        private void OnRemoveArtworkClick(object sender, RoutedEventArgs e)
        {
            this.imageArtwork.Source = null;
            this.SetArtworkMode(Properties.Resources.StatusTextNoCoverArtImageFound);
            foreach (TaggedMusicDataContainer container in this.dataContainers)
            {
                if (container.TMFile == null)
                    continue;
                container.ModifiedCoverArt = null;
                container.DidChangeCoverArtImage = true;
                container.TMFile.IsFileModified = true;
                container.TMFile.DidLoadArtwork = true;
                if (this.coverArtReceivedHandler != null && container.TMFile.DatabaseTrackId != -1)
                {
                    DatabaseEventArguments args = new DatabaseEventArguments();
                    args.DFI = new DatabaseFileIdentifier(container.TMFile.DatabaseTrackId, container.TMFile.SelectedMatchIndex);
                    args.Comment = DatabaseManager.ARTWORK_CHANGED_TO_NULL;
                    this.coverArtReceivedHandler(this, args);
                }
            }
            this.SetRevertArtworkEnabled(true);
        }

        /// <summary>
        /// "Yes" in the confirm popup: the artwork found online and shown is kept for the displayed
        /// files.
        /// </summary>
        private void OnPopupYesClick(object sender, RoutedEventArgs e)
        {
            this.artworkSource = this.imageArtwork.Source;
            foreach (TaggedMusicDataContainer container in this.dataContainers)
            {
                if (container.TMFile == null)
                    continue;
                container.ModifiedCoverArt = this.artworkSource;
                container.DidChangeCoverArtImage = true;
                container.TMFile.IsFileModified = true;
            }
            this._showConfirmArtwork(false);
            this.SetRevertArtworkEnabled(true);
            if (this.loadCompleted != null)
                this.loadCompleted(this, new EventArgs());
            this.gridTextTags.IsEnabled = true;
            this.gridTopNavigation.IsEnabled = true;
            this.isConfirmArtworkShown = false;
        }

        private void StopPreviewOnDispatcher()
        {
            StopPreview();
        }

        /// <summary>
        /// Takes back an artwork change not yet confirmed.
        /// </summary>
        private void ClearContainerArtwork(TaggedMusicDataContainer container)
        {
            container.ModifiedCoverArt = container.OriginalCoverArt;
            container.DidChangeCoverArtImage = false;
        }

        /// <summary>
        /// Hands the container's edited tags to the database.
        /// </summary>
        private void RefreshContainer(TaggedMusicDataContainer container)
        {
            if (container.TMFile == null || this.tagDataEditedHandler == null)
                return;
            DatabaseEventArguments args = new DatabaseEventArguments();
            args.DFI = new DatabaseFileIdentifier(container.TMFile.DatabaseTrackId, container.TMFile.SelectedMatchIndex);
            args.TagList = container.ReleasesList;
            args.CustomTagValues = container.ModifiedCustomTagValues;
            this.tagDataEditedHandler(this, args);
        }

        /// <summary>
        /// Shows the artwork read back from a file's own tags, which is then its original artwork.
        /// </summary>
        private void ShowLoadedArtwork(TaggedMusicFile file, System.Drawing.Image artwork)
        {
            file.DidLoadArtwork = true;
            if (!file.Equals(this.currentFile))
                return;
            ImageToBitmapSource.SetImageSourceUsingImage(artwork, this.imageArtwork, new System.Drawing.Size(100, 100));
            this.artworkSource = this.imageArtwork.Source;
            foreach (TaggedMusicDataContainer container in this.dataContainers.Where(c => file.Equals(c.TMFile)))
            {
                container.OriginalCoverArt = this.artworkSource;
                container.ModifiedCoverArt = this.artworkSource;
                container.DidChangeCoverArtImage = false;
            }
            this.SetArtworkMode(Properties.Resources.StatusTextCoverArtImageRetrieved);
        }

        /// <summary>
        /// Shows artwork found online and asks whether to keep it.
        /// </summary>
        private void _ShowArtworkImage(System.Drawing.Image artwork)
        {
            ImageToBitmapSource.SetImageSourceUsingImage(artwork, this.imageArtwork, new System.Drawing.Size(100, 100));
            this.SetArtworkMode(Properties.Resources.StatusTextCoverArtImageRetrieved);
            this._showConfirmArtwork(true);
        }

        /// <summary>
        /// Carries a key press in a tag box into the selected match of each displayed file.
        /// </summary>
        private sealed class TextBoxKeyContext
        {
            public TaggedDataDisplayUserControl Owner;
            public TextBox EditedTextBox;

            internal void ApplyTextToSelectedMatch(TaggedMusicDataContainer container)
            {
                if (container.TMFile == null || container.ReleasesList == null)
                    return;
                int index = container.TMFile.SelectedMatchIndex;
                if (index < 0 || index >= container.ReleasesList.Count)
                    return;

                TagLib.Tag tag = container.ReleasesList[index];
                string text = EditedTextBox.Text;
                string[] list = string.IsNullOrWhiteSpace(text) ? new string[0] : new[] { text };
                uint number = 0;
                bool isNumber = text.Trim().Length == 0 || uint.TryParse(text.Trim(), out number);
                bool changed;

                if (EditedTextBox == Owner.textBoxTitle) { changed = (tag.Title ?? "") != text; tag.Title = text; }
                else if (EditedTextBox == Owner.textBoxArtist) { changed = (tag.FirstPerformer ?? "") != text; tag.Performers = list; }
                else if (EditedTextBox == Owner.textBoxAlbum) { changed = (tag.Album ?? "") != text; tag.Album = text; }
                else if (EditedTextBox == Owner.textBoxAlbumArtist) { changed = (tag.FirstAlbumArtist ?? "") != text; tag.AlbumArtists = list; }
                else if (EditedTextBox == Owner.textBoxGenre) { changed = (tag.FirstGenre ?? "") != text; tag.Genres = list; }
                else if (EditedTextBox == Owner.textBoxComposer) { changed = (tag.FirstComposer ?? "") != text; tag.Composers = list; }
                else if (EditedTextBox == Owner.textBoxComments) { changed = (tag.Comment ?? "") != text; tag.Comment = text; }
                else if (EditedTextBox == Owner.textBoxLyrics) { changed = (tag.Lyrics ?? "") != text; tag.Lyrics = text; }
                else if (EditedTextBox == Owner.textBoxCopyright) { changed = (tag.Copyright ?? "") != text; tag.Copyright = text; }
                else if (!isNumber) return;
                else if (EditedTextBox == Owner.textBoxYear) { changed = tag.Year != number; tag.Year = number; }
                else if (EditedTextBox == Owner.textBoxTrackNumber) { changed = tag.Track != number; tag.Track = number; }
                else if (EditedTextBox == Owner.textBoxTrackCount) { changed = tag.TrackCount != number; tag.TrackCount = number; }
                else if (EditedTextBox == Owner.textBoxDiscNumber) { changed = tag.Disc != number; tag.Disc = number; }
                else if (EditedTextBox == Owner.textBoxDiscCount) { changed = tag.DiscCount != number; tag.DiscCount = number; }
                else if (EditedTextBox == Owner.textBoxBeatsPerMinute) { changed = tag.BeatsPerMinute != number; tag.BeatsPerMinute = number; }
                else return;

                if (changed)
                {
                    container.TMFile.IsFileModified = true;
                    container.TMFile.ManualChanges = true;
                }
            }
        }

        /// <summary>
        /// Applies a loaded or pasted artwork image to each displayed file: files without a
        /// database row get one first (UnmatchedContainers collects them; ResolveManualMatches gives each file
        /// its row), then the image is stored for each file's selected match.
        /// </summary>
        private sealed class ArtworkLoadContext
        {
            public TaggedDataDisplayUserControl Owner;
            public System.Drawing.Image Artwork;
            public List<TaggedMusicDataContainer> UnmatchedContainers;
            public List<int> ResolvedTrackIds;
            public int NextResolvedIndex;

            internal void CollectUnmatched(TaggedMusicDataContainer container)
            {
                if (container.TMFile != null && container.TMFile.DatabaseTrackId == -1)
                    UnmatchedContainers.Add(container);
            }

            internal void ApplyArtwork(TaggedMusicDataContainer container)
            {
                TaggedMusicFile file = container.TMFile;
                if (file == null)
                    return;
                if (file.DatabaseTrackId == -1)
                {
                    if (ResolvedTrackIds == null || NextResolvedIndex >= ResolvedTrackIds.Count)
                        return;
                    file.DatabaseTrackId = ResolvedTrackIds[NextResolvedIndex++];
                }

                container.ModifiedCoverArt = Owner.imageArtwork.Source;
                container.DidChangeCoverArtImage = true;
                file.SetArtworkOnly = !file.ManualChanges;
                file.IsFileModified = true;
                if (Owner.coverArtReceivedHandler != null)
                {
                    DatabaseEventArguments args = new DatabaseEventArguments();
                    args.DFI = new DatabaseFileIdentifier(file.DatabaseTrackId, file.SelectedMatchIndex);
                    args.CoverArt = Artwork;
                    Owner.coverArtReceivedHandler(Owner, args);
                }
            }
        }
    }
}
