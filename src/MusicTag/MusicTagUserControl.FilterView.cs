/*
 * Loads tags for the selected files, re-selects marked files, flags files whose tags are partly
 * missing, and runs the height and color animations of the filter area. Every list, selection or
 * display change is sent through Dispatcher.Invoke, at a priority read from ValueProvider, so it
 * runs on the control's UI thread. The work methods check the shared cancelRequested flag at entry
 * and again for each item. A cancel mid-run stops per-item work, but the closing UI step still
 * runs.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

#endregion

namespace MusicTag
{
	/// <summary>
	/// Interaction logic for MusicTagUserControl.xaml
	/// </summary>
    public partial class MusicTagUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds a fresh TagLoadRequest and runs its steps in order: clear the display, load the
        /// selected files, add each file's tags, update the menu, then hide the selecting-files
        /// indicator.
        /// </summary>
        private void ProcessPendingFiles()
        {
            // Cancelling here returns before any UI change, so the display keeps its old contents.
            if (cancelRequested)
            {
                return;
            }

            TagLoadRequest request = new TagLoadRequest();
            request.Owner = this;
            // Shows the selecting-files indicator that ApplyFilterVisibility hides at the end of
            // this method.
            this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(ClearDataDisplay));
            request.DataContainers = new List<TaggedMusicDataContainer>();
            // The ForEach below depends on LoadSelectedFiles filling SelectedFiles; if it stays
            // null, that call throws a NullReferenceException.
            request.SelectedFiles = null;
            this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(request.LoadSelectedFiles));
            // Set before each file's tags are added, since AddTagsForFile clears it after every
            // file, so every file keeps its pictures.
            request.SelectedFiles.ForEach(file => { request.ArtworkWasLoaded = true; request.AddTagsForFile(file); });
            this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(request.UpdateMenuState));
            this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(ApplyFilterVisibility));
        }

        /// <summary>
        /// A null dataDisplay skips the clear, but the indicator is still shown.
        /// </summary>
        private void ClearDataDisplay()
        {
            if (dataDisplay != null)
            {
                dataDisplay.Clear();
            }
            SetSelectingFilesVisibility(true);
        }

        private void ApplyFilterVisibility()
        {
            SetSelectingFilesVisibility(false);
        }

        /// <summary>
        /// Zeroes both operation counters and empties currentState before the layout update, so the
        /// layout sees the reset values.
        /// </summary>
        private void ResetFilterState()
        {
            pendingOperations = 0;
            completedOperations = 0;
            currentState = "";
            UpdateLayoutOnDispatcher();
        }

        /// <summary>
        /// Over ValueProvider.bvi(11) seconds, animates the row height from bvf(67) to bvf(68) and
        /// fades the background from backgroundColor to accentColor. AnimateTopRowReset runs the
        /// same animations in reverse.
        /// </summary>
        private void AnimateTopRowRight()
        {
            Duration duration = new Duration(TimeSpan.FromSeconds(ValueProvider.bvi(11)));
            System.Windows.Media.Animation.DoubleAnimation doubleAnimation = new System.Windows.Media.Animation.DoubleAnimation();
            doubleAnimation.Completed += delegate { };

            doubleAnimation.From = ValueProvider.bvf(67);
            doubleAnimation.To = ValueProvider.bvf(68);
            doubleAnimation.Duration = duration;
            // BeginAnimation replaces any height animation already running on this property, so
            // calling this and the reset in quick succession does not stack animations.
            gridTopRowRight.BeginAnimation(FrameworkElement.HeightProperty, doubleAnimation);

            System.Windows.Media.Animation.ColorAnimation colorAnimation = new System.Windows.Media.Animation.ColorAnimation();
            colorAnimation.From = backgroundColor;
            colorAnimation.To = accentColor;
            colorAnimation.Duration = duration;

            // A new brush is set as Background before its color is animated, so the animation acts
            // on a brush only this grid holds, starting from the From color.
            SolidColorBrush brush = new SolidColorBrush(backgroundColor);
            gridTopRowRight.Background = brush;
            brush.BeginAnimation(SolidColorBrush.ColorProperty, colorAnimation);
        }

        /// <summary>
        /// Mirror of AnimateTopRowRight: height goes from bvf(68) back to bvf(67), and the color
        /// fades from accentColor back to backgroundColor.
        /// </summary>
        private void AnimateTopRowReset()
        {
            Duration duration = new Duration(TimeSpan.FromSeconds(ValueProvider.bvi(11)));
            System.Windows.Media.Animation.DoubleAnimation doubleAnimation = new System.Windows.Media.Animation.DoubleAnimation();

            doubleAnimation.From = ValueProvider.bvf(68);
            doubleAnimation.To = ValueProvider.bvf(67);
            doubleAnimation.Duration = duration;
            gridTopRowRight.BeginAnimation(FrameworkElement.HeightProperty, doubleAnimation);

            System.Windows.Media.Animation.ColorAnimation colorAnimation = new System.Windows.Media.Animation.ColorAnimation();
            colorAnimation.From = accentColor;
            colorAnimation.To = backgroundColor;
            colorAnimation.Duration = duration;

            SolidColorBrush brush = new SolidColorBrush(accentColor);
            gridTopRowRight.Background = brush;
            brush.BeginAnimation(SolidColorBrush.ColorProperty, colorAnimation);
        }

        /// <summary>
        /// Clears the list box selection, then adds back each item whose IsSelected is true, one
        /// dispatcher call per item. The busy and indicator UI is restored at the end even if a
        /// cancel stops the adds partway.
        /// </summary>
        private void SelectMatchingFiles()
        {
            if (!cancelRequested)
            {
                this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(ClearSelection));
                // Reads listBoxFiles.Items through the dispatcher into a list, like the
                // selection changes around it.
                IEnumerable<TaggedMusicFile> items = (IEnumerable<TaggedMusicFile>)this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Func<object>(() => listBoxFiles.Items.Cast<TaggedMusicFile>().ToList()));
                // The comparison == true selects only items flagged true. Clearing first means the
                // final selection holds exactly these items.
                items.Where(filter => filter.IsSelected == true).ToList().ForEach(SelectFile);
                this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(RefreshFilterDisplay));
            }
        }

        private void ClearSelection()
        {
            listBoxFiles.SelectedItems.Clear();
        }

        private void SelectFile(TaggedMusicFile item)
        {
            // Each add checks cancelRequested again, so a cancel stops the remaining selections.
            if (!cancelRequested)
            {
                this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(delegate
                                                            {
                                                                listBoxFiles.SelectedItems.Add(item);
                                                            }));
            }
        }

        private void RefreshFilterDisplay()
        {
            SetControlsEnabled(true);
            SetBusyState(false);
            SetSelectingFilesVisibility(false);
        }

        /// <summary>
        /// Collapses the description grid's height from bvf(69) to 0 over bvi(12) seconds. With the
        /// default FillBehavior, the height stays at 0 after the animation ends.
        /// </summary>
        private void AnimateFilterDescription()
        {
            Duration duration = new Duration(TimeSpan.FromSeconds(ValueProvider.bvi(12)));
            System.Windows.Media.Animation.DoubleAnimation doubleAnimation = new System.Windows.Media.Animation.DoubleAnimation();
            doubleAnimation.From = ValueProvider.bvf(69);
            doubleAnimation.To = ValueProvider.bvi(0);
            doubleAnimation.Duration = duration;

            gridFilterDescription.BeginAnimation(FrameworkElement.HeightProperty, doubleAnimation);
        }

        /// <summary>
        /// A cancel before the run only refreshes the status text. Otherwise every tagged file is
        /// checked and ResetView runs afterward, even if a cancel stops the checks partway.
        /// </summary>
        private void MarkPartiallyTaggedFiles()
        {
            if (cancelRequested)
            {
                this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(UpdateStatusText));
            }
            else
            {
                // Iterates a copied list. Each item rechecks cancelRequested.
                taggedFiles.ToList().ForEach(MarkPartiallyTaggedVisible);
                this.Dispatcher.Invoke((DispatcherPriority)ValueProvider.bvf(16), new Action(ResetView));
            }
        }

        /// <summary>
        /// Opens the file with TagLib and counts four gaps: no performers, an empty album, an empty
        /// title and no pictures. The using block disposes the file.
        /// </summary>
        private void MarkPartiallyTaggedVisible(TaggedMusicFile tmf)
        {
            if (!cancelRequested)
            {
                try
                {
                    using (var taggedFile = TagLib.File.Create(tmf.FilePath))
                    {
                        // If the file or dataDisplay is null, IsVisible is left unchanged.
                        if (taggedFile != null && dataDisplay != null)
                        {
                            var missingTagCount = 0;
                            var hasMissingTags = false;

                            if (taggedFile.Tag.Performers.Count() == 0)
                            {
                                hasMissingTags = true;
                                missingTagCount++;
                            }
                            if (taggedFile.Tag.Album == null || taggedFile.Tag.Album == "")
                            {
                                hasMissingTags = true;
                                missingTagCount++;
                            }
                            if (taggedFile.Tag.Title == null || taggedFile.Tag.Title == "")
                            {
                                hasMissingTags = true;
                                missingTagCount++;
                            }
                            if (taggedFile.Tag.Pictures.Count() == 0)
                            {
                                hasMissingTags = true;
                                missingTagCount++;
                            }

                            // hasMissingTags is true exactly when the count is above zero, so only
                            // 1 to 3 gaps make the file visible. Example: no performers and no
                            // pictures gives 2, so it is visible. All four missing gives 4, and
                            // none missing gives 0; both are hidden.
                            if (hasMissingTags && missingTagCount != 4)
                            {
                                tmf.IsVisible = hasMissingTags;
                            }
                            else
                            {
                                tmf.IsVisible = false;
                            }
                        }
                    }
                }
                catch (TagLib.CorruptFileException)
                {
                    // Corrupt, unsupported, out-of-range or access-denied files are flagged as
                    // corrupted, with IsVisible untouched. Any other exception leaves both flags
                    // as they were.
                    tmf.IsCorrupted = true;
                }
                catch (TagLib.UnsupportedFormatException)
                {
                    tmf.IsCorrupted = true;
                }
                catch (ArgumentOutOfRangeException)
                {
                    tmf.IsCorrupted = true;
                }
                catch (UnauthorizedAccessException)
                {
                    tmf.IsCorrupted = true;
                }
                catch
                {
                }
            }
        }
    }
}
