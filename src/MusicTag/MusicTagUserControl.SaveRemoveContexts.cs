/*
 * Nested context classes hold the state for background save, clear and remove jobs, plus small
 * helpers used as delegates and predicates. The worker-side loops read each file's tag map from
 * Owner.database, download artwork if the file is queued for it, and write the tags with
 * TagWriter. Any step that touches the UI goes through a synchronous Owner.Dispatcher.Invoke, so
 * the worker waits until the UI has run it. Each job ends with one last invoke that turns the
 * controls back on and clears the busy state. Remove jobs delete all the track ids from the
 * database in one batch after the loop.
 */
using System.Windows.Controls;
using TagLib;
using System;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using WMPLib;
using was.fingerprint;

namespace MusicTag
{
	public partial class MusicTagUserControl : UserControl
	{
		private sealed partial class ProcessContext
		{
			/// <summary>
			/// Stops at the first file where a cancel or a download is pending, so the remaining
			/// files are not written, but FinishSave still runs to restore the UI.
			/// </summary>
			internal void SaveAllTags()
			{
				byte[] artworkBytes = null;
				foreach (var file in Files)
				{
					var context = new TrackContext();
					context.TrackItem = file;
					if (Owner.cancelRequested || Owner.isDownloading)
					{
						break;
					}
					// The status delegate is created on the first pass and then reused, so the
					// loop does not allocate a new Action for every file.
					Owner.Dispatcher.Invoke(DispatcherPriority.Normal, RefreshAction ?? (RefreshAction = new Action(ReportStatus)));

					if (System.IO.File.Exists(context.TrackItem.FilePath))
					{
						// A null map skips the file, which leaves its IsFileModified flag
						// unchanged.
						var tag = Owner.database.GetTagMap(context.TrackItem.DatabaseTrackId, context.TrackItem.SelectedMatchIndex, context.TrackItem.DidLoadArtwork);
						if (tag != null)
						{
							if (context.TrackItem.IsQueuedForArtworkRetrieval)
							{
								// The queue flag is cleared before the download, so a download
								// that fails is not tried again on the next save.
								context.TrackItem.IsQueuedForArtworkRetrieval = false;
								artworkBytes = Owner.DownloadArtwork(tag);
								// A null or empty download keeps whatever artwork the tag map
								// already holds.
								if ((artworkBytes != null) && (artworkBytes.Length > 0))
								{
									tag.ArtworkBytes = artworkBytes;
								}
							}
							TagWriter.PopulateTagToMp3File(tag, context.TrackItem.FilePath, false);
							// The file is marked unmodified only after PopulateTagToMp3File has
							// returned.
							Owner.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(context.MarkFileModified));
						}
					}
				}
				Owner.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(FinishSave));
			}

			internal void ReportStatus()
			{
				Owner.ApplyStateChange(Properties.Resources.ReadingTags);
			}

			internal void FinishSave()
			{
				Owner.SetControlsEnabled(true);
				Owner.RunOnUiThread();
				Owner.SetBusyState(false);
			}
		}

		private sealed class TrackContext
		{
			public TaggedMusicFile TrackItem;

			internal void MarkFileModified()
			{
				TrackItem.IsFileModified = false;
			}
		}

		private sealed class FileContext
		{
			public TaggedMusicFile TargetFile;

			internal bool MatchesFile(TaggedMusicDataContainer container)
			{
				// The casts to object force a reference comparison, so any overloaded == on the
				// file type is bypassed.
				return (object)container.TMFile == (object)TargetFile;
			}
		}

		private sealed partial class ArtworkSaveContext
		{
			public List<TaggedMusicFile> Files;
			public MusicTagUserControl Owner;
			public Action RefreshAction;

			/// <summary>
			/// Unlike SaveAllTags, this ignores cancelRequested and always asks the database for
			/// artwork. After the loop it shuts down fingerprinting and ends the process.
			/// </summary>
			internal void WriteTagsAndArtwork()
			{
				foreach (var file in Files)
				{
					var context = new CurrentTrackContext();
					context.CurrentTrack = file;
					if (Owner.isDownloading)
					{
						break;
					}
					Owner.Dispatcher.Invoke(DispatcherPriority.Normal, RefreshAction ?? (RefreshAction = new Action(ReportStatus)));

					if (System.IO.File.Exists(context.CurrentTrack.FilePath))
					{
						var tag = Owner.database.GetTagMap(context.CurrentTrack.DatabaseTrackId, context.CurrentTrack.SelectedMatchIndex, true);
						if (tag != null)
						{
							if (context.CurrentTrack.IsQueuedForArtworkRetrieval)
							{
								context.CurrentTrack.IsQueuedForArtworkRetrieval = false;
								var artworkBytes = Owner.DownloadArtwork(tag);
								if ((artworkBytes != null) && (artworkBytes.Length > 0))
								{
									tag.ArtworkBytes = artworkBytes;
								}
							}
							TagWriter.PopulateTagToMp3File(tag, context.CurrentTrack.FilePath, false);
							Owner.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(context.MarkCurrentModified));
						}
					}
				}
				Owner.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(CompleteWrite));
				Owner.ShutdownFingerprinting();
				// Terminates the process with exit code 0. No code after this call runs.
				Environment.Exit(0);
			}

			internal void ReportStatus()
			{
				Owner.ApplyStateChange(Properties.Resources.Undo);
			}
		}

		private sealed class CurrentTrackContext
		{
			public TaggedMusicFile CurrentTrack;

			internal void MarkCurrentModified()
			{
				CurrentTrack.IsFileModified = false;
			}
		}

		private sealed class RemoveContext
		{
			public IEnumerable<TaggedMusicFile> Tracks;
			public MusicTagUserControl Owner;
			public Action RefreshAction;

			internal void ProcessTracks()
			{
				// This query is deferred and runs only at the ToList below. It covers every track,
				// including tracks skipped by the cancel check or missing on disk, so all of them
				// are removed from the database.
				var ids = Tracks.Select(p => p.DatabaseTrackId);
				foreach (var tmf in Tracks)
				{
					// The continue still visits every remaining track but does nothing for it, so
					// the database removal after the loop still happens.
					if (Owner.cancelRequested || Owner.isDownloading)
					{
						continue;
					}
					Owner.Dispatcher.Invoke(DispatcherPriority.Normal, RefreshAction ?? (RefreshAction = new Action(ReportScanStatus)));

					if (System.IO.File.Exists(tmf.FilePath))
					{
						try
						{
							using (var tagFile = TagLib.File.Create(tmf.FilePath))
							{
								// When the file holds a CombinedTag, the tag is cleared and saved
								// before RemoveTags strips every tag type and saves again.
								if ((tagFile.Tag != null) && (tagFile.Tag.GetType() == typeof(CombinedTag)))
								{
									tagFile.ClearTag();
									tagFile.Save();
								}
								tagFile.RemoveTags(TagTypes.AllTags);
								tagFile.Save();
							}
						}
						catch (CorruptFileException)
						{
							// If TagLib rejects the file, it is flagged as corrupted. The tooltip
							// below is still set for it.
							tmf.IsCorrupted = true;
						}
						catch (UnsupportedFormatException)
						{
							tmf.IsCorrupted = true;
						}
						catch (ArgumentOutOfRangeException)
						{
							tmf.IsCorrupted = true;
						}
						catch (System.UnauthorizedAccessException)
						{
							tmf.IsCorrupted = true;
						}
						catch (IOException)
						{
						}
						// Runs on the worker thread for each existing file, whether the clear
						// succeeded or not.
						Owner.SetClearTagsTooltip(tmf);
					}
				}
				Owner.database.Remove(ids.ToList());
				Owner.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(RefreshTrackList));
			}

			internal void ReportScanStatus()
			{
				Owner.ApplyStateChange(Properties.Resources.ClearingAll);
			}

			internal void RefreshTrackList()
			{
				var match = new MatchContext();
				match.Parent = this;
				match.IsMatched = false;
				// CheckTrackMatch does not use its argument, so every call gives the same answer.
				// When Tracks is not empty, the display is cleared if taggedFiles still contains
				// the display's first file.
				Tracks.ToList().ForEach(new Action<TaggedMusicFile>(match.CheckTrackMatch));
				if (match.IsMatched)
				{
					Owner.dataDisplay.Clear();
				}
				Owner.SetControlsEnabled(true);
				Owner.RunOnUiThread();
				Owner.SetBusyState(false);
			}
		}

		private sealed class MatchContext
		{
			public bool IsMatched;
			public RemoveContext Parent;

			internal void CheckTrackMatch(TaggedMusicFile file)
			{
				if (Parent.Owner.taggedFiles.Contains(Parent.Owner.dataDisplay.FirstTMF))
				{
					IsMatched = true;
				}
			}
		}

		private sealed class MissingTrackContext
		{
			public IEnumerable<TaggedMusicFile> Tracks;
			public MusicTagUserControl Owner;
			public Action RefreshAction;

			internal void RemoveMissingTracks()
			{
				// This query is also deferred, and it removes the ids of every track, whatever the
				// cancel state.
				var ids = Tracks.Select(p => p.DatabaseTrackId);
				foreach (var tmf in Tracks)
				{
					if (Owner.cancelRequested || Owner.isDownloading)
					{
						continue;
					}
					Owner.Dispatcher.Invoke(DispatcherPriority.Normal, RefreshAction ?? (RefreshAction = new Action(ReportStatusMessage)));
					// Only the tooltip is updated here. These files are not opened.
					Owner.SetClearTagsTooltip(tmf);
				}
				Owner.database.Remove(ids.ToList());
				Owner.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(UpdateFirstTrackState));
			}

			internal void ReportStatusMessage()
			{
				Owner.ApplyStateChange(StatusText.GetText(370));
			}

			internal void UpdateFirstTrackState()
			{
				// The guard handles a display that shows no file.
				if (Owner.dataDisplay.FirstTMF != null)
				{
					Owner.dataDisplay.FirstTMF.IsFileModified = false;
					Owner.dataDisplay.FirstTMF.ManualChanges = false;
				}
				Owner.SetControlsEnabled(true);
				Owner.RunOnUiThread();
				Owner.SetBusyState(false);
			}
		}

		private sealed class ArtworkDisplayContext
		{
			public MusicTagUserControl Owner;
			public CoverImageEventArgs Artwork;

			internal void ShowArtwork()
			{
				Owner.imageDisplay.imageDisplayArtwork.Source = Artwork.CoverImage;
			}
		}

		private sealed class SelectionContext
		{
			public TaggedMusicFileEventArgs Selection;

			internal bool MatchesSelection(TaggedMusicFile file)
			{
				// Ordinal string equality, so paths that differ only in letter case do not match.
				return file.FilePath == Selection.MusicFile.FilePath;
			}
		}

		private sealed class InitializeContext
		{
			public MusicTagUserControl Owner;
			public OnInitializeEventArgs InitArgs;

			internal void ApplyInitResult()
			{
				Owner.SetUiBusy(InitArgs.initializationSuccess);
			}
		}

		private sealed class RefreshContext
		{
			public List<TaggedMusicFile> SelectedTracks;
			public MusicTagUserControl Owner;

			internal void CaptureSelection()
			{
				// Copies the selection so the loop in RemoveSelectedTracks works on a fixed list.
				// CaptureSelection must run first, or SelectedTracks is null.
				SelectedTracks = new List<TaggedMusicFile>(Owner.listBoxFiles.SelectedItems.Cast<TaggedMusicFile>());
			}

			internal void RemoveSelectedTracks()
			{
				foreach (var file in SelectedTracks)
				{
					// Removes the files only from taggedFiles. Neither the database nor the files
					// on disk are touched.
					Owner.taggedFiles.Remove(file);
				}
			}
		}

		private sealed partial class ScanCompleteContext
		{
			public DirectoryFileScanByTypeCompleteEventArguments ScanArgs;
			public MusicTagUserControl Owner;
		}
	}
}
