/*
 * Handles the user actions of the tagging control: starting a background file selection, opening
 * the folders of selected files, filtering the file list by whether files are fully tagged,
 * starting background marking passes, and renaming selected files from their tag data.
 * RunSelectedAction compares currentMode with several status texts and calls the matching scan or
 * filter method, or OnSelectedFilesChanged when none match. The scan starters disable the controls
 * and enter the tag-editing state before they start a worker thread. The filter methods set
 * fileListView.Filter and re-enable the controls right away. The shared flags cancelRequested and
 * isStopping stop or skip work, and the rename loop edits taggedFiles in place.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Xml.Linq;

namespace MusicTag
{
    /// <summary>
    /// Логика взаимодействия для MusicTagUserControl.xaml
    /// </summary>
    public partial class MusicTagUserControl : UserControl
    {       
        #region Private Methods

        /// <summary>
        /// Start button click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event.</param>
        private void OnStartClick(object sender, RoutedEventArgs args)
        {
            // The busy state is set before SelectMatchingFiles starts on its own thread, and the
            // controls are disabled after it starts; code on that thread must go through the
            // Dispatcher to touch WPF controls.
            SetBusyState(true);
            Thread worker = new Thread(SelectMatchingFiles);
            worker.Start();
            SetControlsEnabled(false);
            SetSelectingFilesVisibility(true);
        }

        /// <summary>
        /// Open file button click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event.</param>
        private void OpenSelectedItemLocation(object sender, RoutedEventArgs args)
        {
            // With exactly one selected file, the process named by StatusText.bvb(57) is started
            // with StatusText.bvb(38) placed before the path, and the method returns; nothing is
            // started if the path is null or the file no longer exists.
            if (listBoxFiles.SelectedItems.Count == 1)
            {
                TaggedMusicFile selectedFile = listBoxFiles.SelectedItems[0] as TaggedMusicFile;
                if (selectedFile != null && selectedFile.FilePath != null && File.Exists(selectedFile.FilePath))
                {
                    Process.Start(StatusText.bvb(57), StatusText.bvb(38) + selectedFile.FilePath);
                }

                return;
            }

            // With zero or several selected files, the files are grouped by directory so that each
            // folder is opened once; for example, three files in two folders start two processes,
            // and no selection starts none.
            IEnumerable<TaggedMusicFile> selectedFiles = listBoxFiles.SelectedItems.Cast<TaggedMusicFile>();
            var groups = selectedFiles.GroupBy(file => Path.GetDirectoryName(file.FilePath)).Select(group => group.ToList());
            // The enumerator is walked by hand and disposed in the finally block, as a foreach
            // loop would do.
            IEnumerator<List<TaggedMusicFile>> enumerator = groups.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    TaggedMusicFile firstFile = enumerator.Current.FirstOrDefault();
                    if (firstFile != null)
                    {
                        String directory = Path.GetDirectoryName(firstFile.FilePath);
                        // Folders that no longer exist are skipped and never passed to
                        // Process.Start.
                        if (directory != null && Directory.Exists(directory))
                        {
                            Process.Start(directory);
                        }
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// Grid filtering files.
        /// </summary>
        /// <param name="visible">If true, shows gridFilteringFiles.</param>
        private void SetFilteringVisibility(Boolean visible)
        {
            // Hidden keeps the grid's layout space, unlike Collapsed, so the controls around it do
            // not move.
            if (visible == true)
            {
                gridFilteringFiles.Visibility = Visibility.Visible;
            }
            else
            {
                gridFilteringFiles.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Cancel filter label.
        /// </summary>
        /// <param name="text">label content.</param>
        private void SetCancelFilterLabel(string text)
        {
            // A non-null text puts StatusText.bvb(16) in front of it on the label and expands the
            // description grid only when its height is exactly 0. A null text shows
            // StatusText.bvb(25) and animates the grid only when its height is above 0.
            if (text != null)
            {
                labelCancelFilter.Content = StatusText.bvb(16) + text;

                if (gridFilterDescription.Height != 0)
                {
                    return;
                }

                // Dispatcher.Invoke is synchronous, and Background priority lets pending layout
                // and rendering work run first.
                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(ExpandFilterDescription));
            }
            else
            {
                labelCancelFilter.Content = StatusText.bvb(25);

                if (gridFilterDescription.Height <= 0)
                {
                    return;
                }

                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(AnimateFilterDescription));
            }
        }

        /// <summary>
        /// Cancel click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event.</param>
        private void RaiseCompleted(object sender, RoutedEventArgs args)
        {
            // The handler receives a null sender, so subscribers cannot use the sender to identify
            // this control.
            if (closeRequestedHandler != null)
            {
                closeRequestedHandler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Filters the file list.
        /// </summary>
        private void ShowFullyTaggedFiles()
        {
            // On cancel or stop this method returns without changing the control state, unlike
            // ShowNotFullyTaggedFiles, which re-enables the controls.
            if (cancelRequested == true || isStopping == true)
            {
                return;
            }

            SetCancelFilterLabel(null);
            SetControlsEnabled(false);
            SetTagEditingState(true);

            // Shows only files whose FullyTagged is true. ShowNotFullyTaggedFiles shows the opposite
            // set.
            fileListView.Filter = ((Object o) =>
            {
                // Items that are not TaggedMusicFile keep the default false and are hidden.
                Boolean visible = false;
                if (o is TaggedMusicFile)
                {
                    TaggedMusicFile file = o as TaggedMusicFile;
                    visible = file.FullyTagged == true;
                }

                return visible;
            });

            SetControlsEnabled(true);
            SetTagEditingState(false);
        }

        /// <summary>
        /// Starts processing of all files.
        /// </summary>
        private void StartPartiallyTaggedScan()
        {
            // An empty list or a pending stop restores the controls instead of starting the
            // thread, so the UI is not left disabled.
            Int32 count = taggedFiles.Count();

            if (count <= 0 || isStopping == true)
            {
                SetControlsEnabled(true);
                SetTagEditingState(false);
                return;
            }

            SetCancelFilterLabel(StatusText.bvb(15));
            SetControlsEnabled(false);
            SetTagEditingState(true);
            SetFilteringVisibility(true);

            // A new Thread is a foreground thread by default, so the process keeps running until
            // MarkPartiallyTaggedFiles returns.
            Thread worker = new Thread(MarkPartiallyTaggedFiles);
            worker.Start();
        }

        /// <summary>
        /// Starts the second processing of all files.
        /// </summary>
        private void StartUntaggedScan()
        {
            // Same guard as StartPartiallyTaggedScan, but this starts the second processing pass.
            Int32 count = taggedFiles.Count();

            if (count <= 0 || isStopping == true)
            {
                SetControlsEnabled(true);
                SetTagEditingState(false);
                return;
            }

            // Same sequence as StartPartiallyTaggedScan, but with the label text
            // StatusText.bvb(102) and MarkUntaggedFiles as the worker.
            SetCancelFilterLabel(StatusText.bvb(102));
            SetControlsEnabled(false);
            SetTagEditingState(true);
            SetFilteringVisibility(true);

            Thread worker = new Thread(MarkUntaggedFiles);
            worker.Start();
        }

        /// <summary>
        /// Filters the file list by tagging state.
        /// </summary>
        private void ShowNotFullyTaggedFiles()
        {
            // On cancel the controls are restored before returning, so the UI does not stay
            // disabled.
            if (cancelRequested == true)
            {
                SetControlsEnabled(true);
                SetTagEditingState(false);
                return;
            }

            Int32 count = taggedFiles.Count();

            if (count <= 0 || isStopping == true)
            {
                SetControlsEnabled(true);
                SetTagEditingState(false);
                return;
            }

            SetCancelFilterLabel(StatusText.bvb(85));
            SetControlsEnabled(false);
            SetTagEditingState(true);
            SetFilteringVisibility(true);

            fileListView.Filter = ((Object o) =>
            {
                Boolean visible = false;
                if (o is TaggedMusicFile)
                {
                    TaggedMusicFile file = o as TaggedMusicFile;
                    // Testing != true gives the exact complement of the == true filter, so each
                    // TaggedMusicFile appears in exactly one of the two views.
                    visible = file.FullyTagged != true;
                }

                return visible;
            });

            SetControlsEnabled(true);
            SetTagEditingState(false);
            // The filter is applied synchronously above, so the filtering grid is hidden again
            // before this method returns.
            SetFilteringVisibility(false);
        }

        /// <summary>
        /// Run.
        /// </summary>
        private void RunSelectedAction()
        {
            // A mode that matches none of the three texts falls through to OnSelectedFilesChanged
            // with null event args.
            if (currentMode == StatusText.bvb(68))
            {
                StartUntaggedScan();
                return;
            }

            if (currentMode == StatusText.bvb(75))
            {
                StartPartiallyTaggedScan();
                return;
            }

            if (currentMode == StatusText.bvb(179))
            {
                ShowNotFullyTaggedFiles();
                return;
            }

            OnSelectedFilesChanged(this, null);
        }

        /// <summary>
        /// Rename files.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event.</param>
        private void OnRenameFilesClick(object sender, RoutedEventArgs args)
        {
            ChangeFileNameFromTagsWindow dialog = new ChangeFileNameFromTagsWindow();

            dialog.ShowDialog();

            Boolean? result = dialog.DialogResult;

            // Renaming goes ahead only when DialogResult is true; the chosen structure is then
            // saved to Preferences.FilePathSegments.
            if (result != true)
            {
                return;
            }

            Preferences.FilePathSegments = dialog.FileNameStructure;

            // Because && binds tighter than ||, a file qualifies if FullyTagged is true, or if it
            // has at least one artist and a non-blank primary artist, title and genre.
            IEnumerable<TaggedMusicFile> files = listBoxFiles.SelectedItems.Cast<TaggedMusicFile>().Where(candidate => candidate.FullyTagged == true || candidate.Artists != null && candidate.Artists.Count > 0 && !String.IsNullOrWhiteSpace(candidate.PrimaryArtist) && !String.IsNullOrWhiteSpace(candidate.TaggedTitle) && !String.IsNullOrWhiteSpace(candidate.PrimaryGenre));

            // Without activation, the demo control is added to the parent grid. The first run then
            // renames only the first qualifying file and sets continueShown; later runs return
            // without renaming anything.
            if (ActivationContainerWindow.IsActivated(StatusText.bvb(188)) != true)
            {
                DemoRestrictionUserControl demo = new DemoRestrictionUserControl();
                ((Grid)this.VisualParent).Children.Add(demo);
                demo.ShowContinueControls(continueShown == false);

                if (continueShown == true)
                {
                    return;
                }

                continueShown = true;

                // ToList copies the query into a new list, so clearing that list does not change
                // files, and files.First() runs the query again.
                List<TaggedMusicFile> firstOnly = files.ToList();
                firstOnly.Clear();
                firstOnly.Add(files.First());
                files = firstOnly;
            }           

            SetControlsEnabled(false);
            SetBusyState(true);
            ProcessStateChange(files.Count(), StatusText.bvb(172));

            // ToList takes a snapshot, so removing items from taggedFiles and inserting them again
            // inside the loop does not disturb the iteration.
            foreach (var file in files.ToList())
            {
                // A cancel or an active download ends the loop; files already renamed keep their
                // new names.
                if (cancelRequested == true)
                {
                    break;
                }

                if (isDownloading == true)
                {
                    break;
                }

                try
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(ReloadFiles));

                    List<TaggedMusicDataContainer> containers = BuildDataContainers(file);

                    if (containers == null || containers.Count == 0)
                    {
                        continue;
                    }

                    String newName = "";

                    // The name is built from the first three segments of the chosen structure,
                    // each read from the first tag of the first container. A StatusText.bvb(128)
                    // separator follows each non-empty segment at positions 0 and 1; for example,
                    // segments A, B, C give A, separator, B, separator, C.
                    for (int i = 0; i < 3; i++)
                    {
                        TaggedMusicDataContainer container = containers.FirstOrDefault();
                        TagLib.Tag tag = container == null ? null : container.ReleasesList.FirstOrDefault();
                        String segment = GetSegmentValue(tag, dialog.FileNameStructure[i].SegmentType);

                        if (!String.IsNullOrEmpty(segment))
                        {
                            newName += segment + (i < 2 ? StatusText.bvb(128) : "");
                        }
                    }

                    if (String.IsNullOrWhiteSpace(newName))
                    {
                        continue;
                    }

                    // If the third segment is empty, a separator is left at the end; the code cuts
                    // the last three characters to remove it.
                    if (newName.EndsWith(StatusText.bvb(128)))
                    {
                        newName = newName.Remove(newName.Length - 3, 3);
                    }

                    // Names longer than 250 characters are skipped instead of being shortened.
                    if (newName.Length > 250)
                    {
                        continue;
                    }

                    String newPath = Path.Combine(Path.GetDirectoryName(file.FilePath), (newName + Path.GetExtension(file.FilePath)));

                    // An existing target file is never overwritten; the source file keeps its
                    // name.
                    if (File.Exists(newPath))
                    {
                        continue;
                    }

                    // Removing the file and inserting it again at the same index makes the list
                    // show the new path; a file missing from taggedFiles is not renamed.
                    Int32 index = taggedFiles.IndexOf(file);

                    if (index == -1)
                    {
                        continue;
                    }

                    taggedFiles.Remove(file);

                    try
                    {
                        // FilePath and FileName change only after File.Move succeeds; if the move
                        // throws, the unchanged file is inserted back at its old position.
                        File.Move(file.FilePath, newPath);
                        file.FilePath = newPath;
                        file.FileName = newName;
                    }
                    catch (Exception)
                    {
                    }

                    taggedFiles.Insert(index, file);
                }
                catch (Exception)
                {
                }
            }

            // The list is refreshed once after the loop ends, including when the loop ended early
            // by break.
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(RefreshFileList));
        }
        #endregion
    }
}
