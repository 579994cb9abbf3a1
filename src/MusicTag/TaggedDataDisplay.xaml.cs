/*
 * A WPF user control that builds its own layout in code. The layout has navigation between tag
 * matches, an artwork pane that accepts dropped files and has a context menu and buttons, a
 * confirmation popup, a preview button and a scrolling column of tag text boxes. Artwork picked in
 * the file dialog and artwork dropped on the pane both go to LoadArtworkFromFile, and the enabled
 * state of the load button gates the drop and drag paths. Preview playback uses a media player
 * form that is created on first use and then kept in a field for reuse. Track changes reported to
 * the database are followed by a fresh read of the file's tags.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using TagLib;

using was.media;

using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using DataFormats = System.Windows.DataFormats;
using Bitmap = System.Drawing.Bitmap;
using Encoding = System.Text.Encoding;
using File = System.IO.File;
using Image = System.Drawing.Image;
using DragEventArgs = System.Windows.DragEventArgs;
using DragDropEffects = System.Windows.DragDropEffects;
using Resources = MusicTag.Properties.Resources;
using IPicture = TagLib.IPicture;
using Picture = TagLib.Picture;
using PictureType = TagLib.PictureType;
using TextBox = System.Windows.Controls.TextBox;
using TagLib.Mpeg;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for TaggedDataDisplayUserControl.xaml
    /// </summary>
    public partial class TaggedDataDisplayUserControl : System.Windows.Controls.UserControl
    {

        #region Layout

        private Grid gridTopNavigation;
        private StackPanel topStackPanel;
        private StackPanel stackPanelPrevious;
        private Label labelMatchCountAndIndex;
        private StackPanel stackPanelNext;
        private StackPanel stackPanelNoInformationFound;
        private Grid tagContent;
        private Grid gridArtwork;
        private Grid gridArtworkDisplay;
        private System.Windows.Controls.Image imageArtwork;
        /// <summary>
        /// Hosts a WinForms PictureBox inside the WPF tree, because a WPF panel cannot hold a
        /// WinForms control directly.
        /// </summary>
        private System.Windows.Forms.Integration.WindowsFormsHost imageLoadingHost;
        private System.Windows.Forms.PictureBox artworkPictureBox;
        private Label labelNoArtwork;
        private MenuItem contextArtworkDownload;
        private MenuItem contextArtworkLoad;
        private MenuItem contextArtworkRestore;
        private MenuItem contextArtworkRemove;
        private Grid gridArtworkControls;
        private Button buttonGetArtwork;
        private Button buttonLoadArtwork;
        private Button buttonRevertArtwork;
        private Button buttonRemoveArtwork;
        private Border borderConfirmArtwork;
        private TextBlock labelPopup;
        private Button buttonPopupYes;
        private Button buttonPopupNo;
        private Button buttonPreview;
        private System.Windows.Controls.Image imageButtonPreview;
        private Label labelButtonPreview;
        private Grid gridTextTags;
        private ScrollViewer scrollViewer;
        private Label labelTitle;
        /// <summary>
        /// Internal rather than private, so other code in the same assembly can reach this box and
        /// the two track boxes below.
        /// </summary>
        internal TextBox textBoxTitle;
        private Label labelArtist;
        private TextBox textBoxArtist;
        private Label labelAlbum;
        private TextBox textBoxAlbum;
        private Label labelAlbumArtist;
        private TextBox textBoxAlbumArtist;
        private Label labelGenre;
        private TextBox textBoxGenre;
        private Label labelYear;
        private TextBox textBoxYear;
        private Label labelTrackNumber;
        internal TextBox textBoxTrackNumber;
        internal TextBox textBoxTrackCount;
        private Label labelDiscNumber;
        private TextBox textBoxDiscNumber;
        private TextBox textBoxDiscCount;
        private Label labelBeatsPerMinute;
        private TextBox textBoxBeatsPerMinute;
        private Expander expanderAdditionalTags;
        private TextBox textBoxComposer;
        private TextBox textBoxComments;
        private TextBox textBoxLyrics;
        private TextBox textBoxCopyright;
        private CustomTagsUserControl customTagsUserControl;
        private TextBlock textBlockFilePath;

        /// <summary>
        /// Builds the controls of the display and wires up their events.
        /// </summary>
        public void InitializeComponent()
        {
            Loaded += new RoutedEventHandler(AttachKeyDownHandler);

            DockPanel root = new DockPanel();

            // Navigation between the matches.
            gridTopNavigation = new Grid();
            topStackPanel = new StackPanel();
            topStackPanel.Orientation = Orientation.Horizontal;

            stackPanelPrevious = new StackPanel();
            stackPanelPrevious.MouseUp += new MouseButtonEventHandler(OnPreviousMatchClick);
            topStackPanel.Children.Add(stackPanelPrevious);

            labelMatchCountAndIndex = new Label();
            topStackPanel.Children.Add(labelMatchCountAndIndex);

            stackPanelNext = new StackPanel();
            stackPanelNext.MouseUp += new MouseButtonEventHandler(OnNextMatchClick);
            topStackPanel.Children.Add(stackPanelNext);

            gridTopNavigation.Children.Add(topStackPanel);
            DockPanel.SetDock(gridTopNavigation, Dock.Top);
            root.Children.Add(gridTopNavigation);

            stackPanelNoInformationFound = new StackPanel();
            DockPanel.SetDock(stackPanelNoInformationFound, Dock.Top);
            root.Children.Add(stackPanelNoInformationFound);

            // Tag content: artwork on the left, text tags on the right.
            tagContent = new Grid();
            tagContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            tagContent.ColumnDefinitions.Add(new ColumnDefinition());

            gridArtwork = new Grid();
            gridArtwork.RowDefinitions.Add(new RowDefinition());
            gridArtwork.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridArtwork.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            gridArtworkDisplay = new Grid();
            gridArtworkDisplay.AllowDrop = true;
            gridArtworkDisplay.Drop += new System.Windows.DragEventHandler(HandleArtworkDrop);
            gridArtworkDisplay.DragEnter += new System.Windows.DragEventHandler(HandleArtworkDragEnter);

            imageArtwork = new System.Windows.Controls.Image();
            imageArtwork.MouseUp += new MouseButtonEventHandler(OnArtworkMouseDown);
            gridArtworkDisplay.Children.Add(imageArtwork);

            imageLoadingHost = new System.Windows.Forms.Integration.WindowsFormsHost();
            artworkPictureBox = new System.Windows.Forms.PictureBox();
            imageLoadingHost.Child = artworkPictureBox;
            gridArtworkDisplay.Children.Add(imageLoadingHost);

            labelNoArtwork = new Label();
            gridArtworkDisplay.Children.Add(labelNoArtwork);

            ContextMenu artworkMenu = new ContextMenu();

            contextArtworkDownload = new MenuItem();
            contextArtworkDownload.Click += new RoutedEventHandler(RefreshTagData);
            artworkMenu.Items.Add(contextArtworkDownload);

            contextArtworkLoad = new MenuItem();
            contextArtworkLoad.Click += new RoutedEventHandler(BrowseArtworkFile);
            artworkMenu.Items.Add(contextArtworkLoad);

            contextArtworkRestore = new MenuItem();
            contextArtworkRestore.Click += new RoutedEventHandler(OnLoadAllClick);
            artworkMenu.Items.Add(contextArtworkRestore);

            contextArtworkRemove = new MenuItem();
            contextArtworkRemove.Click += new RoutedEventHandler(OnRemoveArtworkClick);
            artworkMenu.Items.Add(contextArtworkRemove);

            gridArtworkDisplay.ContextMenu = artworkMenu;
            gridArtwork.Children.Add(gridArtworkDisplay);

            gridArtworkControls = new Grid();
            StackPanel artworkButtons = new StackPanel();
            artworkButtons.Orientation = Orientation.Horizontal;

            buttonGetArtwork = new Button();
            buttonGetArtwork.Click += new RoutedEventHandler(RefreshTagData);
            artworkButtons.Children.Add(buttonGetArtwork);

            buttonLoadArtwork = new Button();
            buttonLoadArtwork.Click += new RoutedEventHandler(BrowseArtworkFile);
            artworkButtons.Children.Add(buttonLoadArtwork);

            buttonRevertArtwork = new Button();
            buttonRevertArtwork.Click += new RoutedEventHandler(OnLoadAllClick);
            artworkButtons.Children.Add(buttonRevertArtwork);

            buttonRemoveArtwork = new Button();
            buttonRemoveArtwork.Click += new RoutedEventHandler(OnRemoveArtworkClick);
            artworkButtons.Children.Add(buttonRemoveArtwork);

            gridArtworkControls.Children.Add(artworkButtons);
            Grid.SetRow(gridArtworkControls, 1);
            gridArtwork.Children.Add(gridArtworkControls);

            // Confirmation popup.
            borderConfirmArtwork = new Border();
            StackPanel popupPanel = new StackPanel();

            labelPopup = new TextBlock();
            popupPanel.Children.Add(labelPopup);

            StackPanel popupButtons = new StackPanel();
            popupButtons.Orientation = Orientation.Horizontal;

            buttonPopupYes = new Button();
            buttonPopupYes.Click += new RoutedEventHandler(OnPopupYesClick);
            popupButtons.Children.Add(buttonPopupYes);

            buttonPopupNo = new Button();
            buttonPopupNo.Click += new RoutedEventHandler(OnPopupNoClick);
            popupButtons.Children.Add(buttonPopupNo);

            popupPanel.Children.Add(popupButtons);
            borderConfirmArtwork.Child = popupPanel;
            gridArtwork.Children.Add(borderConfirmArtwork);

            // Preview button.
            buttonPreview = new Button();
            buttonPreview.Click += new RoutedEventHandler(OnPreviewClick);
            StackPanel previewContent = new StackPanel();
            previewContent.Orientation = Orientation.Horizontal;

            imageButtonPreview = new System.Windows.Controls.Image();
            previewContent.Children.Add(imageButtonPreview);

            labelButtonPreview = new Label();
            previewContent.Children.Add(labelButtonPreview);

            buttonPreview.Content = previewContent;
            Grid.SetRow(buttonPreview, 2);
            gridArtwork.Children.Add(buttonPreview);

            Grid.SetColumn(gridArtwork, 0);
            tagContent.Children.Add(gridArtwork);

            // Text tags.
            gridTextTags = new Grid();
            scrollViewer = new ScrollViewer();
            StackPanel textTags = new StackPanel();

            labelTitle = new Label();
            textTags.Children.Add(labelTitle);
            textBoxTitle = new TextBox();
            textBoxTitle.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            textTags.Children.Add(textBoxTitle);

            labelArtist = new Label();
            textTags.Children.Add(labelArtist);
            textBoxArtist = new TextBox();
            textBoxArtist.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            textTags.Children.Add(textBoxArtist);

            labelAlbum = new Label();
            textTags.Children.Add(labelAlbum);
            textBoxAlbum = new TextBox();
            textBoxAlbum.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            textTags.Children.Add(textBoxAlbum);

            labelAlbumArtist = new Label();
            textTags.Children.Add(labelAlbumArtist);
            textBoxAlbumArtist = new TextBox();
            textBoxAlbumArtist.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            textTags.Children.Add(textBoxAlbumArtist);

            labelGenre = new Label();
            textTags.Children.Add(labelGenre);
            textBoxGenre = new TextBox();
            textBoxGenre.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            textTags.Children.Add(textBoxGenre);

            labelYear = new Label();
            textTags.Children.Add(labelYear);
            textBoxYear = new TextBox();
            textBoxYear.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            textTags.Children.Add(textBoxYear);

            labelTrackNumber = new Label();
            textTags.Children.Add(labelTrackNumber);
            StackPanel trackPanel = new StackPanel();
            trackPanel.Orientation = Orientation.Horizontal;
            textBoxTrackNumber = new TextBox();
            textBoxTrackNumber.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            trackPanel.Children.Add(textBoxTrackNumber);
            textBoxTrackCount = new TextBox();
            textBoxTrackCount.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            trackPanel.Children.Add(textBoxTrackCount);
            textTags.Children.Add(trackPanel);

            labelDiscNumber = new Label();
            textTags.Children.Add(labelDiscNumber);
            StackPanel discPanel = new StackPanel();
            discPanel.Orientation = Orientation.Horizontal;
            textBoxDiscNumber = new TextBox();
            textBoxDiscNumber.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            discPanel.Children.Add(textBoxDiscNumber);
            textBoxDiscCount = new TextBox();
            textBoxDiscCount.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            discPanel.Children.Add(textBoxDiscCount);
            textTags.Children.Add(discPanel);

            labelBeatsPerMinute = new Label();
            textTags.Children.Add(labelBeatsPerMinute);
            textBoxBeatsPerMinute = new TextBox();
            textBoxBeatsPerMinute.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            textTags.Children.Add(textBoxBeatsPerMinute);

            // Additional tags.
            expanderAdditionalTags = new Expander();
            expanderAdditionalTags.Expanded += new RoutedEventHandler(ClearAdditionalTagsToolTip);
            expanderAdditionalTags.Collapsed += new RoutedEventHandler(ShowAdditionalTagsToolTip);
            StackPanel additionalTags = new StackPanel();

            textBoxComposer = new TextBox();
            textBoxComposer.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            additionalTags.Children.Add(textBoxComposer);

            textBoxComments = new TextBox();
            textBoxComments.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            additionalTags.Children.Add(textBoxComments);

            textBoxLyrics = new TextBox();
            textBoxLyrics.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            additionalTags.Children.Add(textBoxLyrics);

            textBoxCopyright = new TextBox();
            textBoxCopyright.KeyUp += new KeyEventHandler(UpdateArtworkButtons);
            additionalTags.Children.Add(textBoxCopyright);

            customTagsUserControl = new CustomTagsUserControl();
            additionalTags.Children.Add(customTagsUserControl);

            expanderAdditionalTags.Content = additionalTags;
            textTags.Children.Add(expanderAdditionalTags);

            scrollViewer.Content = textTags;
            gridTextTags.Children.Add(scrollViewer);
            Grid.SetColumn(gridTextTags, 1);
            tagContent.Children.Add(gridTextTags);

            textBlockFilePath = new TextBlock();
            DockPanel.SetDock(textBlockFilePath, Dock.Bottom);
            root.Children.Add(textBlockFilePath);

            root.Children.Add(tagContent);

            Content = root;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Opens a dialog to load a new artwork image from.
        /// </summary>
        /// <param name="e">Source of the event.</param>
        /// <param name="x">Event parameters.</param>
        private void BrowseArtworkFile(Object e, System.Windows.RoutedEventArgs x)
        {
            // This is the WinForms dialog brought in by the alias above, so its result is checked
            // against System.Windows.Forms.DialogResult and not a WPF bool.
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Title = "Load Artwork";
            // Several files may be selected, but FileName returns only the first of them, so just
            // one image is loaded.
            dlg.Multiselect = true;
            // The filter is a list of description|pattern pairs. The first pair, which is the
            // default, combines every listed image extension.
            dlg.Filter = "Image Files (*.JPG, *.GIF, *.PNG, *.BMP, *.TIF, *.JPEG, *.TIFF)|*.JPG;*.GIF;*.PNG;*.BMP;*.TIF;*.JPEG;*.TIFF|JPEG (*.JPG; *.JPEG)|*.JPG;*.JPEG|GIF (*.GIF)|*.GIF|PNG (*.PNG)|*.PNG|Bitmap (*.BMP)|*.BMP|TIFF (*.TIF; *.TIFF)|*.TIF;*.TIFF";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Runs only on OK, so cancelling the dialog leaves the current artwork as it is.
                LoadArtworkFromFile(dlg.FileName);
            }
        }

        /// <summary>
        /// Loads the first file dropped onto the artwork display as the new artwork.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="ex"></param>
        private void HandleArtworkDrop(object e, DragEventArgs ex)
        {
            // A drop is ignored while the load button is disabled, so that button's state decides
            // whether artwork can change by any route.
            if (!buttonLoadArtwork.IsEnabled)
                return;

            // Passing false means no conversion from other formats, so a drag that carries no file
            // list gives null here.
            string[] files = (string[])ex
                .Data
                .GetData(DataFormats.FileDrop, false);

            // Stops drops that carry no files before FirstOrDefault is called.
            if (files == null ||
                files.Count() == 0)
                return;

            // Only the first dropped path is used, and any further files are ignored.
            string file = files.FirstOrDefault();
            if (file != null)
                LoadArtworkFromFile(file);
        }

        /// <summary>
        /// Just visual information to let the user know that the artwork can be droppend at this position. Each file dragged onto the artworkpdisplay (image) will be indicated.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="ex"></param>
        private void HandleArtworkDragEnter(object e, DragEventArgs ex)
        {
            // Mirrors the check in HandleArtworkDrop, so the cursor shows "no drop" exactly when a
            // drop would be ignored.
            if (!buttonLoadArtwork.IsEnabled)
            {
                ex.Effects = DragDropEffects.None;
                return;
            }

            if (ex.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                // Copy is the only effect offered, and only for file lists.
                ex.Effects = DragDropEffects.Copy;
                return;
            }

            // Any other dragged data, such as text, is refused.
            ex.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// Hande for the preview button.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        private void OnPreviewClick(object e, System.Windows.RoutedEventArgs x)
        {
            // Copies the field into a local so that the null check, the existence check and the
            // call all see the same object.
            TaggedMusicFile tmf = currentFile;
            if (tmf != null &&
                tmf.FilePath != null &&
                File.Exists(tmf.FilePath))
                StartPreviewPlayback(tmf.FilePath);
        }

        /// <summary>
        /// Starts the preview of a specific file, or stops it when one is playing.
        /// </summary>
        /// <param name="filePath"></param>
        private void StartPreviewPlayback(String filePath)
        {
            // Setup or try to revive...
            if (mediaPlayerForm == null)
                try
                {
                    // The form is created only while the field is null. If the constructor throws,
                    // the field stays null and the next click tries again. The volume and the
                    // completion handler are set only when a player is available.
                    mediaPlayerForm = new WindowMediaPlayerForm();
                    if (mediaPlayerForm.getIsPlayerAvailable())
                    {
                        mediaPlayerForm.setVolume(80);
                        mediaPlayerForm.OnPlayListCompleteEvent += new EventHandler(OnPlaylistCompleted);
                    }
                }
                catch (Exception)
                {
                    // Any failure while setting up the player hides the preview button instead of
                    // passing the error on.
                    buttonPreview.Visibility = Visibility.Hidden;
                }

            // Ok check if valid otherwise leave.
            if (mediaPlayerForm == null)
                return;

            // Is it playing currently? Then stop.
            if (mediaPlayerForm.IsPlaying())
                StopPreview();

            // Otherwise create one and play the file.
            else if (filePath != null)
            {
                // We define a new media item.
                MediaItemDetail mi = new MediaItemDetail();

                // The new item is marked below as audio that is not scrobbled. Only the source
                // path comes from the caller.
                mi.UID = 0;

                mi.SourcePath = filePath;

                mi.Scrobblerable = false;
                mi.IsVideo = false;

                // Add it to the list and invoke play!
                mediaPlayerForm.AddTrackToPlaylist(mi);
                // Playback is started by SkipNext after the item is queued, not by a separate play
                // call. Because of this, a second click while playing goes to StopPreview instead.
                mediaPlayerForm.SkipNext();

                // Change graphical appereance.
                Image image = MusicTag.Properties.Resources.BitmapResourceE;

                // Converts the GDI+ resource image into a WPF BitmapSource. The as cast leaves the
                // source null if the converter returns some other type.
                imageButtonPreview.Source = imageConverter.Convert(image, typeof(System.Windows.Media.ImageSource), null, null) as BitmapSource;
                // The label text is looked up by its numeric id in StatusText.
                labelButtonPreview.Content = StatusText.Get(2465);
            }
        }

        /// <summary>
        /// Stop the preview and change the visual appereance of the button.
        /// </summary>
        private void StopPreview()
        {
            // Stopping happens only while something is playing, but the icon and label reset below
            // always run. The method can therefore be used to reset the button after playback has
            // already ended.
            if (mediaPlayerForm != null &&
                mediaPlayerForm.IsPlaying())
            {
                mediaPlayerForm.Stop();
                // Clears the playlist after stopping, so the next preview starts from an emptied
                // list.
                mediaPlayerForm.ClearPlaylist();
            }

            // Change graphical appereance.
            Image image = MusicTag.Properties.Resources.BitmapResourceD;

            imageButtonPreview.Source = imageConverter.Convert(image, typeof(System.Windows.Media.ImageSource), null, null) as BitmapSource;
            labelButtonPreview.Content = "Preview";
        }

        /// <summary>
        /// Occurs when playlist completes, so we have to ensure that it is in propper GUI state.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void OnPlaylistCompleted(object o, EventArgs e)
        {
            // Invoke runs the reset synchronously through the control's Dispatcher, so the WPF
            // controls are touched on their own thread even when the player raises this event
            // elsewhere.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(StopPreviewOnDispatcher));
        }

        #endregion

        #region Artwork State

        /// <summary>
        /// Disables the artwork download button when no request is active, otherwise switches the artwork mode.
        /// </summary>
        private void UpdateGetArtworkState()
        {
            // With no active request there is nothing to fetch, so the button is disabled and the
            // artwork mode is left unchanged.
            if (artworkManager.ActiveRequestType == ArtworkRequestType.None)
            {
                buttonGetArtwork.IsEnabled = false;
                return;
            }

            SetArtworkMode(StatusText.Get(2529));
        }

        /// <summary>
        /// Enables the artwork download button.
        /// </summary>
        private void SetGetArtworkEnabled()
        {
            buttonGetArtwork.IsEnabled = true;
        }

        /// <summary>
        /// Closes the confirmation popup.
        /// </summary>
        private void ClosePopup()
        {
            // Reuses the No handler with null event args, so OnPopupNoClick must not read its
            // arguments.
            OnPopupNoClick(this, null);
        }

        /// <summary>
        /// Informs the listeners about the database track of the given container and reloads its tags.
        /// </summary>
        /// <param name="container"></param>
        private void NotifyDatabaseTrackChanged(TaggedMusicDataContainer container)
        {
            // A container without a file is ignored entirely. No listener is told and no tags are
            // reread.
            if (container.TMFile == null)
                return;

            DatabaseFileIdentifier identifier = new DatabaseFileIdentifier();

            // A DatabaseTrackId of -1 means the file has no database track, so the listener is
            // skipped but the tags are still reread below.
            if (container.TMFile.DatabaseTrackId != -1)
            {
                identifier.SelectionIndex = container.TMFile.SelectedMatchIndex;
                identifier.FileID = container.TMFile.DatabaseTrackId;

                // The handler is null when nothing has subscribed, and invoking it then would
                // throw.
                if (removeArtworkHandler != null)
                {
                    DatabaseEventArguments args = new DatabaseEventArguments();
                    args.DFI = identifier;
                    // The arguments name the track and the selected match but carry no cover art.
                    args.CoverArt = null;
                    removeArtworkHandler.Invoke(this, args);
                }
            }

            // When only artwork was set, the modified flag is cleared before the reread, so the
            // file no longer counts as changed.
            if (container.TMFile.SetArtworkOnly)
                container.TMFile.IsFileModified = false;

            // Reading the tags again refreshes the display from the container. The revert option
            // is then switched off.
            ReadFileTags(container);
            SetRevertArtworkEnabled(false);
        }

        #endregion

    }
}
