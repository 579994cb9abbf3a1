/*
 * Brings audio files into the taggedFiles collection and answers the database's artwork and
 * fingerprint callbacks. Files arrive from a multi-select open dialog, from drag-and-drop, or from
 * a recursive folder scan. The dialog and drop paths add files inline, while the folder path hands
 * off to DirectoryFileScanByType and receives the result later in OnDirectoryScanComplete. The
 * isBusy flag gates the add, remove and scan entry points; each of ScanFolder and
 * OnDirectoryScanComplete also does nothing while isBusy is true. Callbacks raised off the UI
 * thread are marshalled through Dispatcher.Invoke using small context objects that carry this
 * control and the event arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Input;

using was.fingerprint;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for MusicTagUserControl.xaml
    /// </summary>
    public partial class MusicTagUserControl : UserControl
    {
        #region DatabaseManger.OnRequestArtwork event handler
        /// <summary>
        /// Answers an artwork request for the entry in e.DFI, returning null when the event carries
        /// no entry. GetArtwork is called in both branches, so IsAvailable, not Artwork, is what
        /// tells the caller whether an artwork entry exists for that FileID and SelectionIndex.
        /// </summary>
        CoverArtResponse BuildArtworkInfo(object sender, DatabaseEventArguments e)
        {
            if (e.DFI != null)
            {
                if (database.IsArtworkEntryAvailable(e.DFI.FileID, e.DFI.SelectionIndex) == true)
                {
                    return new CoverArtResponse { IsAvailable = true, Artwork = database.GetArtwork(e.DFI.FileID, e.DFI.SelectionIndex) };
                }
                else
                {
                    return new CoverArtResponse { IsAvailable = false, Artwork = database.GetArtwork(e.DFI.FileID, e.DFI.SelectionIndex) };
                }
            }
            return null;
        }
        #endregion

        #region DatabaseManager.OnArtworkContentUpdated event hander
        void OnArtworkChanged(object sender, DatabaseEventArguments e)
        {
            if (e.DFI != null) //Database entry info
            {
                // The stored artwork is removed first in every case, so each branch below starts
                // from an empty slot for this FileID and SelectionIndex.
                database.RemoveArtwork(e.DFI.FileID, e.DFI.SelectionIndex);

                // ARTWORK_CHANGED_TO_NULL stores an explicit null artwork in place of the removed
                // one.
                if (string.Equals(e.Comment, DatabaseManager.ARTWORK_CHANGED_TO_NULL))
                {
                    database.SaveArtwork(null, e.DFI.FileID, e.DFI.SelectionIndex);
                }
                else if (string.Equals(e.Comment, DatabaseManager.ARTWORK_CHANGED_TO_NEW_VALUE))
                {
                    // For ARTWORK_CHANGED_TO_NEW_VALUE nothing is saved here; only the first file
                    // whose DatabaseTrackId matches is flagged as not loaded.
                    foreach (TaggedMusicFile tmf in taggedFiles)
                    {
                        if (tmf.DatabaseTrackId == e.DFI.FileID)
                        {
                            tmf.DidLoadArtwork = false; //Flag as not loaded
                            break;
                        }
                    }
                }
                else
                {
                    // Any other comment means e.CoverArt holds the new artwork: the matching file
                    // is flagged as loaded and the artwork is saved.
                    foreach (TaggedMusicFile tmf in taggedFiles)
                    {
                        if (tmf.DatabaseTrackId == e.DFI.FileID)
                        {
                            tmf.DidLoadArtwork = true;
                            break;
                        }
                    }
                    database.SaveArtwork(e.CoverArt, e.DFI.FileID, e.DFI.SelectionIndex);
                }
            }
        }
        #endregion

        private void OnSelectionChanged(object sender, TaggedMusicFileEventArgs e)
        {
            if (taggedFiles.FirstOrDefault(x => x == e.TMF) != null) //Still contained in dataset
            {
                _ = e.TMF;
            }
        }

        
        #region Close image display event handler
        /// <summary>
        /// Takes the artwork overlay out of the right-hand grid, drops its image source and shows
        /// the data display again.
        /// </summary>
        void ClearImageDisplay(object sender, EventArgs e)
        {
            gridRightHandSide.Children.Remove(imageDisplay);
            imageDisplay.imageDisplayArtwork.Source = null;
            dataDisplay.Visibility = Visibility.Visible;
        }
        #endregion

        #region DatabaseManager fingerprint event handlers
        void OnFingerprintFailed(object sender, OnFailEventArgs e)
        {
            // Fingerprint failures are only written to the console with the path and error type.
            Console.WriteLine(e.FilePath + " failed fingerprinting" + " " + e.ErrorType.ToString());
        }

        void OnFingerprintInitialized(object sender, OnInitializeEventArgs e)
        {
            // Initialization is reported from outside the UI thread, so it is marshalled through
            // the dispatcher before the online status is shown.
            InitializeContext context = new InitializeContext();
            context.Owner = this;
            context.InitArgs = e;
            // Dispatcher.Invoke is synchronous, so this handler returns only after ApplyInitResult
            // has run on the UI thread.
            this.Dispatcher.Invoke(new Action(context.ApplyInitResult));
        }
        #endregion

        #region listBoxItem 'Clear' button clicked event handler
        /// <summary>
        /// Removes the selected list items on a background thread, and does nothing when busy or
        /// when nothing is selected.
        /// </summary>
        void OnProcessSelectedClick(object sender, RoutedEventArgs e)
        {
            if (!isBusy)
            {
                if (listBoxFiles.SelectedItems.Count > 0)
                {
                    // The option button handlers are detached and busy is set on the UI thread
                    // before the thread starts, so while busy a second click or Delete press is
                    // ignored.
                    RemoveOptionButtonHandlers(false);
                    SetBusyState(true);
                    // No reference to the thread is kept; RemoveTracksInBackground runs entirely
                    // off the UI thread.
                    new Thread(new ThreadStart(() => { RemoveTracksInBackground(); })).Start();
                }
            }
        }
        #endregion

        #region listBoxItem 'Add Files' button clicked event handler
        void OnAddFilesClick(object sender, RoutedEventArgs e)
        {
            if (!isBusy)
            {
                // The loading indicator is shown before the dialog and hidden after it whether the
                // user confirms or cancels, and UpdateTagContentVisibility runs in both cases.
                SetLoadingVisibility(true);

                System.Windows.Forms.OpenFileDialog openFile = new System.Windows.Forms.OpenFileDialog();

                openFile.Title = "Add File(s) ...";
                openFile.Multiselect = true;
                // The filter string is "description|patterns", with the patterns separated by
                // semicolons.
                openFile.Filter = "File(s) (*.m4a, *.mp3, *.oga, *.ogg, *.flac)|" +
                                    "*.m4a;*.mp3;*.oga;*.ogg;*.flac";


                if (openFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string[] fileNames = openFile.FileNames;

                    SetBusyState(true);

                    foreach (string fileName in fileNames)
                    {
                        TaggedMusicFile tmf = new TaggedMusicFile(fileName);
                         
                        // Duplicates are found by taggedFiles.Contains on a freshly built
                        // TaggedMusicFile, so skipping depends on how TaggedMusicFile defines
                        // equality.
                        if (taggedFiles.Contains(tmf) == false)
                        {
                            tmf.PropertyChanged += OnFilesPropertyChanged;
                            
                            
                            try
                            {
                                // Paths of 259 characters or more are skipped without notice: a
                                // 258-character path is added, a 259-character one is not.
                                // PathTooLongException thrown by FileInfo is swallowed in the same
                                // way.
                                if (fileName.Length < 259)
                                {
                                    FileInfo finfo = new FileInfo(fileName);

                                    // The file system's read-only attribute is copied onto the
                                    // tagged file.
                                    if (finfo.IsReadOnly == true)
                                    {
                                        tmf.IsReadOnly = true;
                                    }

                                    taggedFiles.Add(tmf);
                                }
                            }
                            catch (PathTooLongException pe) { }
                        }
                                                
                    }

                    SetBusyState(false);
                }
                SetLoadingVisibility(false);
                UpdateTagContentVisibility();
            }
        }
        #endregion

        #region listBoxItem 'Browse' clicked even handler
        void OnBrowseFolderClick(object sender, RoutedEventArgs e)
        {
            if (!isBusy)
            {
                // The dialog opens on LastLoadPath if that folder exists, otherwise on My Music if
                // it exists, otherwise on the dialog's own default.
                string defaultPath = Preferences.LastLoadPath;

                System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
                fbd.Description = "Select directory containing audio file(s)";
                if (string.IsNullOrWhiteSpace(defaultPath))
                {
                    defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    if (string.IsNullOrWhiteSpace(defaultPath) == false)
                    {
                        if (Directory.Exists(defaultPath) == true)
                        {
                            fbd.SelectedPath = defaultPath;
                        }
                    }
                }
                else
                {
                    if (Directory.Exists(defaultPath) == true)
                    {
                        fbd.SelectedPath = defaultPath;
                    }
                    else
                    {
                        defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                        if (string.IsNullOrWhiteSpace(defaultPath) == false)
                        {
                            if (Directory.Exists(defaultPath) == true)
                            {
                                fbd.SelectedPath = defaultPath;
                            }
                        }
                    }
                }
                
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The chosen folder is saved as the next starting path before any scanning is
                    // attempted.
                    Preferences.LastLoadPath = fbd.SelectedPath;
                    SetBusyState(true);
                    SetLoadingVisibility(true);
                    ScanFolder(fbd.SelectedPath);
                }
            }
        }
        #endregion

        #region 'ScanFolder' method call
        /// <summary>
        /// Each call builds a new DirectoryFileScanByType and stores it in directoryScanner,
        /// replacing any earlier scanner, and the scan then runs through BeginSearch with
        /// OnDirectoryScanComplete attached.
        /// </summary>
        void ScanFolder(string path)
        {
            if (!isBusy)
            {
                directoryScanner = new DirectoryFileScanByType();
                directoryScanner.SearchOptions = System.IO.SearchOption.AllDirectories;
                directoryScanner.Path = path;
                // Several extensions are passed as one pipe-separated pattern, and AllDirectories
                // makes the search include subfolders.
                directoryScanner.SearchPattern = "*.m4a|*.mp3|*.oga|*.ogg|*.flac";
                directoryScanner.OnSearchComplete += OnDirectoryScanComplete;
                directoryScanner.BeginSearch();
            }
        }
        #endregion

        #region 'OnDirectoryScanComplete' method callback
        /// <summary>
        /// The completion callback can arrive off the UI thread, so the scanned files are added to
        /// the list through Dispatcher.Invoke. It is also dropped whenever isBusy is true, so the
        /// busy flag decides whether the list hears about the result.
        /// </summary>
        void OnDirectoryScanComplete(object sender, DirectoryFileScanByTypeCompleteEventArguments e)
        {
            if (!isBusy)
            {
                ScanCompleteContext context = new ScanCompleteContext();
                context.ScanArgs = e;
                context.Owner = this;
                // The scan results reach the list only through LoadScannedFiles, run synchronously
                // on the UI thread.
                this.Dispatcher.Invoke(new Action(context.LoadScannedFiles));
            }
        }
        #endregion



        #region 'UserControl_Drop' event handler
        void OnFileDrop(object sender, DragEventArgs e)
        {
            if (!isBusy)
            {
                SetLoadingVisibility(true);

                // GetData returns null when the drop carries no file list, and the handler then
                // returns straight away.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                List<string> dirs = null;

                if (files == null)
                {
                    return;
                }

                SetBusyState(true);

                // Dropped entries are sorted into audio files, which are added now, and
                // directories, which are collected for scanning afterwards.
                for (int i = 0; i < files.Length; i++)
                {

                    string name = files[i];

                    if (File.Exists(name))
                    {
                        string extension = System.IO.Path.GetExtension(name);
                        // The extension is lower-cased so that, for example, "Song.MP3" gives
                        // ".mp3" and passes the check below.
                        extension = extension.ToLower();

                        if (extension != ".m4a" && extension != ".mp3" &&
                            extension != ".ogg" && extension != ".oga" && extension != ".flac")
                        {
                            continue;
                        }

                        TaggedMusicFile tmf = new TaggedMusicFile(name);
                       
                        
                        if (taggedFiles.Contains(tmf) == false)
                        {
                            tmf.PropertyChanged += OnFilesPropertyChanged;

                            try
                            {
                                if (name.Length < 259)
                                {
                                    FileInfo finfo = new FileInfo(name);

                                    if (finfo.IsReadOnly == true)
                                    {
                                        tmf.IsReadOnly = true;
                                    }

                                    taggedFiles.Add(tmf);
                                }
                            }
                            catch (PathTooLongException pe) { }
                        }
                    }
                    else if (Directory.Exists(name) == true)
                    {
                        if (dirs == null)
                        {
                            dirs = new List<string>();
                        }
                        dirs.Add(name);
                    }
                }

                // When any directory was dropped, each is passed to ScanFolder and the method
                // returns without clearing busy state, hiding the loading indicator or updating
                // tag content visibility.
                if (dirs != null)
                {
                    foreach (string d in dirs)
                    {
                        ScanFolder(d);
                    }

                    dirs.Clear();
                    return;
                }

                SetBusyState(false);
                SetLoadingVisibility(false);
                UpdateTagContentVisibility();
            }
        }
        #endregion

        #region 'UserControl_PreviewDragOver' event handler
        void OnFileDragOver(object sender, DragEventArgs e)
        {
            // Copy is offered only when file-drop data is present; None tells the source that the
            // drop is not accepted.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }
        #endregion

        #region Key Down event handler
        void OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Delete runs the same removal path as the 'Clear' button; the null event
                // arguments are never read by OnProcessSelectedClick.
                case Key.Delete:
                    OnProcessSelectedClick(this, null);
                    break;
            }
        }
        #endregion
    }
}
