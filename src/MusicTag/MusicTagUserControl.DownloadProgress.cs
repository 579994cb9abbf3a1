using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using was.fingerprint;

namespace MusicTag
{
	/// <summary>
	/// Main MusicTag user interface
	/// </summary>
	public partial class MusicTagUserControl : UserControl
	{
		#region Private methods...

		/// <summary>
		/// Moves the release whose title matches the album tag of the file to the first position
		/// </summary>
		/// <param name="e"></param>
		/// <param name="x"></param>
		private  void FilterReleasesByAlbum(TaggedMusicFile e, List<Recording> x)
		{
			//Length validation
			if( x is null || x.Count == 0 ) return;

			// The file is opened only to read its album tag, and the using block closes it again
			// before the method returns.
			using (var TagLibFile = TagLib.File.Create(e.FilePath))
			{
				var Tag = TagLibFile.Tag;
				
				//Does the mp3 file have an album tag? If so, is valid?
				var MP3Album = Tag?.Album;
				// A missing, empty or blank album tag leaves every release order as it was.
				if (string.IsNullOrWhiteSpace(MP3Album)) return;

				//Lower and trim
				MP3Album = MP3Album.ToLowerInvariant();

				//Iterate over the recordings to try to match the MP3 Album
				//with one of the release titles. If found, move it to the first position
				foreach (var R in x)
				{
					//Get the releases...
					var Releases = R.Releases;
					if( Releases is null || Releases.Count == 0) continue;

					//Iterate over the releases
					for (var c = 0; c < Releases.Count; c++)
					{
						//Get the release
						var Release = Releases[c];

						//Is valid?
						if(string.IsNullOrWhiteSpace(Release.Release_Title))continue;

						//If both of the releases are same...
						if (!MP3Album.Equals(Release.Release_Title.ToLowerInvariant())) continue;

						//They should be in the first position so remove and re-insert it
						Releases.RemoveAt(c);
						// Removing before inserting keeps the count unchanged. A match found at
						// index 0 ends up back at index 0.
						Releases.Insert(0, Release);
						// Only the first matching release within each recording is moved, so a
						// later duplicate title stays where it was. The break also stops the loop
						// right after the list was changed.
						break;
					}
				}
			}
		}

		/// <summary>
		/// Asks for album artwork
		/// </summary>
		/// <param name="e"></param>
		/// <param name="x"></param>
		private void RequestTrackArtwork(TaggedMusicFile e, List<Recording> x)
		{
			using (var T = TagLib.File.Create(e.FilePath))
			{
				//Check for image
				var Pictures = T?.Tag?.Pictures;
				// A file that already has at least one embedded picture gets no request at all, so
				// its existing artwork is never asked for again.
				if(Pictures != null && Pictures.Length != 0)return;
			}

			//Only if we have tag data for it
			if (e.DatabaseTrackId == -1)
			{
				// This saves the track details to get an id. The second check below covers a save
				// that returned null or an empty list.
				LookUpTrackId(e, x);
				if (e.DatabaseTrackId == -1) return;
			}
			
			//Name space extraction of info
			var Track = database.GetDetails(e.DatabaseTrackId);
			if(Track is null ||  Track.Count == 0) return;

			// Only an ID3v2 tag carries what the request needs. Any other tag type ends the method
			// quietly.
			var Tag = Track[0] as TagLib.Id3v2.Tag;
			if(Tag is null) return;

			//Request the artwork
			var Identifier = new DatabaseFileIdentifier(e.DatabaseTrackId, 0);
			// With no performer the request is sent with a null artist, while the title and album
			// are still passed.
			var Request = new ArtworkRequest(Tag.Performers.Length != 0 ? Tag.Performers[0] : null, Tag.Title, Tag.Album, Identifier) {RequestType = ArtworkRequestType.CACHE};

			artworkManager.RequestArtwork(Request);
		}

		/// <summary>
		/// Saves the tracks
		/// </summary>
		private void LookUpTrackId(TaggedMusicFile e, List<Recording> x)
		{
			//Results from the save track detail stuff
			List<SaveDataContainer> Tracks = null;
			List<int> DBIDS = null;

			//Flag it for artwork retrieval
			e.IsQueuedForArtworkRetrieval = true;

			//Save the track details
			Tracks = new List<SaveDataContainer> { new SaveDataContainer(x, string.Empty, string.Empty, string.Empty, 0u) };
			// The details are saved under empty strings and zero. Only the first returned id is
			// kept, even if more come back.
			DBIDS = database.AddTrackDetail(Tracks);
			if (DBIDS is null) return;

			//Assign it
			if (DBIDS.Count > 0) e.DatabaseTrackId = DBIDS[0];
		}

		/// <summary>
		/// Switches the content
		/// True = show welcome
		/// False = select a file
		/// </summary>
		private void SetTagContentView(bool e)
		{
			SetAddFilesVisibility(e);

			//Clear
			tagContent.Children.Clear();

			//Insert
			if(e)
				tagContent.Children.Add(welcomeControl);
			else
				tagContent.Children.Add(SelectAFileDisplay);

			//UI stuff
			gridTopRowRight.Visibility = Visibility.Collapsed;
			dataDisplay.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Cancels the current work or flags the download
		/// </summary>
		private void HandleDownloadClick(object sender, RoutedEventArgs e)
		{
			//Are we fingerprinting?
			if (currentState == StatusText.bvb(835))
			{
				fingerprinter.CancelFingeprinting();
				return;
			}

			// Cancelling in this state clears every queued artwork request, then resets the filter
			// state.
			if (currentState == StatusText.bvb(948))
			{
				//We need to clear the queue
				artworkManager.CancelAllRequests();

				//Tidy up
				RunOnUiThread();
				return;
			}

			// Otherwise the click starts a download, and the flag is set before the reset runs.
			isDownloading = true;
			RunOnUiThread();
		}

		#endregion

		#region Private handlers...

		/// <summary>
		/// Adds to the total count
		/// </summary>
		private void UpdateProgressTotal(int e, string x)
		{
			//Only if there is no state or it is the current one
			if (currentState == "" || currentState == x)
				pendingOperations += e;
		}

		/// <summary>
		/// Increments the count
		/// </summary>
		private void IncrementProgressIfState(string e)
		{
			//Only if we are in that state
			if (currentState == e)
				completedOperations += 1;
		}

		/// <summary>
		/// Updates the values in the status bars - with a source
		/// </summary>
		private void UpdateProgressDisplay(string e)
		{
			//Take over the state if there is none
			if (currentState == "") currentState = e;

			//Only for the current state
			if (e != currentState) return;

			//Set the buttons
			if (currentState == StatusText.bvb(936))
			{
				buttonCancelProgress.Content = StatusText.bvb(921);
				buttonDownload.IsEnabled = true;
			}
			else if (currentState == StatusText.bvb(896))
			{
				buttonCancelProgress.Content = StatusText.bvb(921);
				buttonDownload.IsEnabled = false;
			}
			else
			{
				buttonCancelProgress.Content = StatusText.bvb(1012);
				buttonDownload.IsEnabled = false;
			}

			//Set the source image
			if (e == StatusText.bvb(1018))
			{
				var P = MusicTag.Properties.Resources.BitmapResourceH;
				var R = imageConverter.Convert(P, typeof(ImageSource), null, null) as BitmapSource;

				//Assign
				image1.Source = R;
			}
			else if (e == StatusText.bvb(999))
			{
				var P = MusicTag.Properties.Resources.BitmapResourceJ;
				var R = imageConverter.Convert(P, typeof(ImageSource), null, null) as BitmapSource;

				//Assign
				image1.Source = R;
			}
			else if (e == StatusText.bvb(983))
			{
				var P = MusicTag.Properties.Resources.BitmapResourceI;
				var R = imageConverter.Convert(P, typeof(ImageSource), null, null) as BitmapSource;

				//Assign
				image1.Source = R;
			}
			else
			{
				var P = MusicTag.Properties.Resources.BitmapResourceA;
				var R = imageConverter.Convert(P, typeof(ImageSource), null, null) as BitmapSource;

				//Assign
				image1.Source = R;
			}

			//Nothing more to count
			if (completedOperations + 1 > pendingOperations) return;

			// The shown position is one past the completed count. For example, 3 completed out of
			// 10 pending reads as 4 of 10.
			labelDownloadProgress.Content = String.Format(e + StatusText.bvb(963), completedOperations + 1, pendingOperations);

			// When the next item is the last one, the bar switches to indeterminate rather than
			// showing a full bar.
			if (completedOperations + 1 != pendingOperations)
			{
				//Change the max
				progressBarDownloadProgress.Maximum = pendingOperations;

				//Set the value
				progressBarDownloadProgress.Value = completedOperations + 1;
				progressBarDownloadProgress.IsIndeterminate = false;
			}
			else
			{
				progressBarDownloadProgress.IsIndeterminate = true;
			}
		}

		/// <summary>
		/// Resets the filter state on the UI thread
		/// </summary>
		private void RunOnUiThread()
		{
			// Invoke blocks the calling thread until the reset has run at Render priority.
			this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new System.Action(ResetFilterState));
		}

		/// <summary>
		/// Updates the top row layout if needed
		/// </summary>
		private void RefreshTopRowLayout()
		{
			// The download flag is cleared whenever the layout refreshes, even if no animation
			// follows.
			isDownloading = false;

			//Only if we need to...
			if (gridTopRowRight.Height != ValueProvider.bvi(10))
			{
				// The animation is skipped when the height already equals the target value, which
				// avoids restarting it.
				Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(AnimateTopRowRight));
			}
		}

		/// <summary>
		/// Resets the top row layout
		/// </summary>
		private void UpdateLayoutOnDispatcher()
		{
			Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(AnimateTopRowReset));
		}

		/// <summary>
		/// Sets the busy state
		/// </summary>
		private void SetBusyState(bool e)
		{
			//Set it
			IsBusy = e;
			isProcessing = e;
			// Notifications stay suppressed for the whole busy period. Clearing busy turns them
			// back on before the selected action runs.
			taggedFiles.SetNotificationsSuppressed(e);

			//Done, so run the selected action
			if (!e) RunSelectedAction();
		}

		/// <summary>
		/// Sets the tag editing state
		/// </summary>
		private void SetTagEditingState(bool e)
		{
			//Set it
			IsBusy = e;
			isBusy = e;
			// Ending editing turns notifications back on before the selection is refreshed with
			// null arguments.
			taggedFiles.SetNotificationsSuppressed(e);

			//Done, so refresh the selection
			if (!e) OnSelectedFilesChanged(null, null);
		}

		/// <summary>
		/// Switches the content for the files that are tagged
		/// </summary>
		private void UpdateTagContentVisibility()
		{
			//We need to clear the data
			if (dataDisplay != null) dataDisplay.Clear();

			//Raise it
			this.SetTagContentView(taggedFiles.Count == 0 ? true : false);
		}

		/// <summary>
		/// The total has to grow before the display is refreshed, or the label would show the old
		/// count.
		/// </summary>
		private void ProcessStateChange(int e, string x)
		{
			UpdateProgressTotal(e, x);
			UpdateProgressDisplay(x);
			RefreshTopRowLayout();
		}

		private void ApplyStateChange(string e)
		{
			IncrementProgressIfState(e);
			UpdateProgressDisplay(e);
		}

		#endregion

		#region Utils...

		/// <summary>
		/// Checks whether the item is a visible tagged file
		/// </summary>
		private bool IsTaggedFileVisible(object e)
		{
			var R = e as TaggedMusicFile;

			//Is it only visiable
			if (R is null) return false;
			return R.IsVisible;
		}

		private void SetAddFilesVisibility(bool y)
		{
			try
			{
				//Show gridAddFilesHere only when asked for
				this.gridAddFilesHere.Visibility = y ? Visibility.Visible : Visibility.Hidden;

				var layer = AdornerLayer.GetAdornerLayer(borderFilesHere);

				//Add or remove
				if (y)
				{
					// The adorner layer can be null before the control is in the visual tree, so
					// the add and remove are skipped then.
					if (layer != null) layer.Add(dropAdorner);
				}
				else
				{
					if (layer != null) layer.Remove(dropAdorner);
				}
			}
			catch (Exception)
			{
			}
		}
		
		#endregion

		private void OnLoadedAttachAdorner(object sender, RoutedEventArgs e)
		{
			//Create overlay and add
			var L = AdornerLayer.GetAdornerLayer(borderFilesHere);
			if (L != null)
			{
				// The adorner is created only when a layer exists, so it may still be null when
				// shown or hidden later.
				dropAdorner = new DashedBorderAdorner(borderFilesHere);
				L.Add(dropAdorner);
			}

			//Show the add files area when the list is empty
			this.SetAddFilesVisibility(listBoxFiles.Items.Count == 0 ? true : false);

			//Start fingerprinter
			fingerprinter.Initialize();
		}

		private void SetSelectingFilesVisibility(bool visible)
		{
			this.gridSelectingFiles.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
		}
	}
}
