/*
 * Manages the artwork panel and custom tags of the tag display control. Artwork comes from a file
 * path, from the clipboard (an image, or the first file in a drop list) or from a bare LeftCtrl+V
 * press. It is drawn into imageArtwork and then applied to each data container once unresolved
 * database matches have been resolved. SetArtworkMode switches which of the loading host, the
 * no-artwork label and the image is visible. Custom tag events go to SaveCustomTag, which gets a
 * DatabaseManager from the artworkLoadTracker delegate and writes the tag against each container's
 * database track id. The handlers share dataContainers, currentFile and connectionStatus with the
 * rest of the partial class.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Generic;
using MusicTag.Properties;

namespace MusicTag
{
    public partial class TaggedDataDisplayUserControl : UserControl
    {
        /// <summary>
        /// Compares mode with three StatusText strings. The first shows only the no-artwork label,
        /// the second only the loading host, and the third only the image. Any other string leaves
        /// all three visibilities as they were.
        /// </summary>
        private void SetArtworkMode(string mode)
        {
            if (mode == StatusText.bvb(2219))
            {
                imageLoadingHost.Visibility = System.Windows.Visibility.Hidden;
                labelNoArtwork.Visibility = System.Windows.Visibility.Visible;
                imageArtwork.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (mode == StatusText.bvb(2197))
            {
                imageLoadingHost.Visibility = System.Windows.Visibility.Visible;
                imageArtwork.Visibility = System.Windows.Visibility.Hidden;
                labelNoArtwork.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (mode == StatusText.bvb(2205))
            {
                imageLoadingHost.Visibility = System.Windows.Visibility.Hidden;
                labelNoArtwork.Visibility = System.Windows.Visibility.Hidden;
                imageArtwork.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void OnArtworkPasteKeyDown(object sender, KeyEventArgs e)
        {
            // Skips the shortcut while any of the fifteen tag text boxes has focus, so Ctrl+V
            // there pastes text into the box rather than replacing the artwork.
            if (
                (this.textBoxTitle.IsFocused)
                ||
                (this.textBoxArtist.IsFocused)
                ||
                (this.textBoxAlbum.IsFocused)
                ||
                (this.textBoxAlbumArtist.IsFocused)
                ||
                (this.textBoxGenre.IsFocused)
                ||
                (this.textBoxYear.IsFocused)
                ||
                (this.textBoxTrackNumber.IsFocused)
                ||
                (this.textBoxTrackCount.IsFocused)
                ||
                (this.textBoxDiscNumber.IsFocused)
                ||
                (this.textBoxDiscCount.IsFocused)
                ||
                (this.textBoxBeatsPerMinute.IsFocused)
                ||
                (this.textBoxComposer.IsFocused)
                ||
                (this.textBoxComments.IsFocused)
                ||
                (this.textBoxLyrics.IsFocused)
                ||
                (this.textBoxCopyright.IsFocused))
            {
                return;
            }

            // Every Key value except None is checked. The paste runs only when LeftCtrl and V are
            // down and every other key is up. For example, Ctrl+Shift+V or RightCtrl+V does
            // nothing.
            bool _pasteKeysOnly = true;
            foreach (Key _k in Enum.GetValues(typeof(Key)))
            {
                if (_k == Key.None)
                    continue;

                bool _expectedDown = _k == Key.LeftCtrl || _k == Key.V;
                if (e.KeyboardDevice.IsKeyDown(_k) != _expectedDown)
                {
                    _pasteKeysOnly = false;
                    break;
                }
            }

            if (_pasteKeysOnly)
            {
                this.PasteArtworkFromClipboard();
            }
        }

        private void PasteArtworkFromClipboard()
        {
            // Image data is checked before a file list. The image itself is read through the
            // Windows Forms clipboard because SetArtworkImage takes a System.Drawing.Image.
            if (System.Windows.Clipboard.ContainsImage())
            {
                var _clipboardImage = System.Windows.Forms.Clipboard.GetImage();
                this.SetArtworkImage(_clipboardImage);
            }
            else if (System.Windows.Clipboard.ContainsFileDropList())
            {
                var _fileDropList = System.Windows.Clipboard.GetFileDropList();
                // Only the first path in the drop list is loaded, and it goes through the same
                // null and unreadable-file handling as any other path.
                this.LoadArtworkFromFile(_fileDropList[0]);
            }
        }

        private void SetRevertArtworkEnabled(bool enabled)
        {
            this.buttonRevertArtwork.IsEnabled = (((enabled) ? 1 : 0) != 0);
        }

        /// <summary>
        /// Only a left click raises artworkRequested. The handler receives the current image
        /// source, which is null when no artwork is loaded. Other buttons are ignored.
        /// </summary>
        private void OnArtworkMouseDown(object sender, MouseButtonEventArgs e)
        {
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    {
                        if (this.artworkRequested != null)
                        {
                            var _e = new CoverImageEventArgs(this.imageArtwork.Source);
                            this.artworkRequested(this, _e);
                        }
                    }
                    break;
            }
        }

        private void ClearAdditionalTagsToolTip(object sender, System.Windows.RoutedEventArgs e)
        {
            this.expanderAdditionalTags.ToolTip = null;
        }

        /// <summary>
        /// Builds a new label and tooltip on each call. ClearAdditionalTagsToolTip removes it again
        /// by setting the expander's tooltip to null.
        /// </summary>
        private void ShowAdditionalTagsToolTip(object sender, System.Windows.RoutedEventArgs e)
        {
            var _expandHelpLabel = new Label();
            var _expandHelpTooltip = new ToolTip();
            _expandHelpTooltip.Content = _expandHelpLabel;
            this.expanderAdditionalTags.ToolTip = _expandHelpTooltip;
            _expandHelpLabel.Content = StatusText.bvb(2181);
        }

        private void UpdateArtworkButtons(object sender, KeyEventArgs e)
        {
            // First copies the edited text box's content into the matching containers through
            // TextBoxKeyContext. This step is skipped when the sender is not a TextBox or there
            // are no containers.
            var _context = new TextBoxKeyContext();
            _context.Owner = this;
            _context.EditedTextBox = sender as TextBox;

            if (_context.EditedTextBox != null && this.dataContainers != null)
            {
                this.dataContainers.ForEach(_context.ApplyTextToSelectedMatch);
            }

            // Get Artwork is enabled only while connected and when title or artist is non-empty.
            // With both empty, or while disconnected, it stays disabled.
            if (this.connectionStatus)
            {
                this.buttonGetArtwork.IsEnabled = (this.textBoxTitle.Text != "" || this.textBoxArtist.Text != "") ? true : false;
            }
            else
            {
                this.buttonGetArtwork.IsEnabled = false;
            }

            // Load Artwork is enabled only when a current file exists and is not read-only.
            this.buttonLoadArtwork.IsEnabled = (this.currentFile != null) ? !this.currentFile.IsReadOnly : false;
        }

        private void SaveCustomTag(CustomTagValue tagValue)
        {
            // A null tag, a missing container list or no current file ends the call before
            // anything is marked or written.
            if (((tagValue)) == null) return;
            if (this.dataContainers == null)
            {
                return;
            }

            if (this.currentFile == null)
            {
                return;
            }

            DatabaseManager _manager = null;
            // The manager comes from the artworkLoadTracker delegate. If the delegate is unset or
            // returns null, the loop returns at the first container that has a file, before any
            // file is flagged.
            var _tracker = this.artworkLoadTracker;
            if (_tracker != null)
            {
                _manager = _tracker(this, new EventArgs());
            }

            this.ResolveManualMatches(this.dataContainers);

            foreach (var _dataContainer in this.dataContainers)
            {
                if (_dataContainer.TMFile == null) continue;

                var _trackFile = _dataContainer.TMFile;

                if (_manager == null)
                {
                    return;
                }

                // Both flags are set before the database write, so the file counts as hand-edited
                // even if resolution below ends the loop.
                _trackFile.IsFileModified = true;
                _trackFile.ManualChanges = true;

                List<int> _results = null;

                // A track id of -1 means the file has no database match yet. That container is
                // resolved on its own, and the first returned id is stored on the file. If no id
                // comes back, the method returns and later containers are not processed.
                if (_trackFile.DatabaseTrackId == -1)
                {
                    _results = this.ResolveManualMatches(new List<TaggedMusicDataContainer>() { _dataContainer });

                    if (_results.Count == 0)
                        return;

                    _trackFile.DatabaseTrackId = _results[0];
                }

                _manager.UpdateCustomTag(tagValue, _trackFile.DatabaseTrackId);
            }
        }

        private void OnCustomTagChanged(object sender, CustomTagEventArgs e)
        {
            // Both custom tag handlers ignore null event args and forward the tag value to
            // SaveCustomTag.
            if ((((e != null) ? 1 : 0)) == 0)
            {
                return;
            }

            this.SaveCustomTag(e.CustomTagValue);
        }

        private void OnCustomTagSelected(object sender, CustomTagEventArgs e)
        {
            if (((e)) == null)
            {
                return;
            }

            this.SaveCustomTag(e.CustomTagValue);
        }

        private void MarkFilesModified(object sender, CustomTagEventArgs e)
        {
            if (this.dataContainers == null)
            {
                return;
            }

            if (this.currentFile == null)
            {
                return;
            }

            // With more than one container, every container that has a file is flagged. With zero
            // or one container, only currentFile is flagged.
            if (this.dataContainers.Count > 1)
            {
                foreach (var _dataContainer in this.dataContainers)
                {
                    if (_dataContainer.TMFile == null) continue;
                    _dataContainer.TMFile.IsFileModified = ((true ? 1 : 0) != 0);
                    _dataContainer.TMFile.ManualChanges = ((true ? 1 : 0) != 0);
                }

                return;
            }

            this.currentFile.IsFileModified = ((true ? 1 : 0) != 0);
            this.currentFile.ManualChanges = ((true ? 1 : 0) != 0);
        }

        private List<CustomTagValue> GetModifiedCustomTags()
        {
            var _file = this.currentFile;
            // Path.GetExtension returns null for a null path, so with no current file the
            // comparison below fails and the control's modified values are returned.
            string _extension = Path.GetExtension(_file == null ? null : _file.FilePath);
            string _lowerExtension = _extension == null ? null : _extension.ToLower();

            // For files whose lower-cased extension equals this StatusText string, an empty list
            // is returned, so no custom tag values are reported for them.
            if (_lowerExtension != StatusText.bvb(2362))
            {
                return this.customTagsUserControl.ModifiedCustomTagValues;
            }

            return new List<CustomTagValue>();
        }

        public void _showConfirmArtwork(bool show)
        {
            // The confirm border and the artwork controls grid are always shown opposite each
            // other: one visible, the other hidden.
            borderConfirmArtwork.Visibility = (((show) ? 1 : 0) != 0) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            gridArtworkControls.Visibility = (((show) ? 1 : 0) != 0) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
        }

        private void LoadArtworkFromFile(string artworkPath)
        {
            // A null path, or a file Image.FromFile cannot open (any exception is swallowed),
            // clears the image and sets the same artwork mode in both cases.
            if (artworkPath == null)
            {
                this.imageArtwork.Source = null;
                this.SetArtworkMode(StatusText.bvb(2367));
                return;
            }

            System.Drawing.Image _artwork = null;
            try
            {
                _artwork = System.Drawing.Image.FromFile(artworkPath);
            }
            catch (Exception) { }

            if (_artwork == null)
            {
                this.imageArtwork.Source = null;
                this.SetArtworkMode(StatusText.bvb(2367));
                return;
            }

            this.SetArtworkImage(_artwork);
        }

        private void SetArtworkImage(System.Drawing.Image artworkImage)
        {
            var _context = new ArtworkLoadContext();
            _context.Owner = this;
            _context.Artwork = artworkImage;

            try
            {
                // The image is rendered into imageArtwork with a 74 by 74 size. If this throws,
                // the catch blocks below run, and no container receives the artwork.
                ImageToBitmapSource.SetImageSourceUsingImage(_context.Artwork, this.imageArtwork, new System.Drawing.Size(74, 74));

                this.SetArtworkMode(StatusText.bvb(2345));

                // The first pass collects the containers whose matches must be resolved. The
                // second pass uses the resolved ids, with NextResolvedIndex starting at 0, to apply the image to
                // each container.
                _context.UnmatchedContainers = new List<TaggedMusicDataContainer>();
                this.dataContainers.ForEach(_context.CollectUnmatched);
                // The resolved ids are read in the same order in which CollectUnmatched gathered
                // the containers, so ApplyArtwork can take them one by one through
                // NextResolvedIndex.
                _context.ResolvedTrackIds = this.ResolveManualMatches(_context.UnmatchedContainers);
                _context.NextResolvedIndex = 0;
                this.dataContainers.ForEach(_context.ApplyArtwork);

                // Revert is enabled only after the image has been shown and applied to the
                // containers without an exception.
                this.SetRevertArtworkEnabled(true);
            }
            catch (System.IO.FileFormatException)
            {
                // A format error and any other failure are handled the same way: the image is
                // cleared and the same artwork mode is set.
                this.imageArtwork.Source = null;
                this.SetArtworkMode(StatusText.bvb(2321));
            }
            catch (Exception)
            {
                this.imageArtwork.Source = null;
                this.SetArtworkMode(StatusText.bvb(2321));
            }
        }
    }
}
