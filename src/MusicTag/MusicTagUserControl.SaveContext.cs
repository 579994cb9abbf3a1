using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using TagLib;
using was.fingerprint;

namespace MusicTag
{
    public partial class MusicTagUserControl : UserControl
    {
        private sealed partial class SaveContext
        {
            internal void AddRecordingsFromTags(TaggedMusicDataContainer item)
            {
                TaggedMusicFile file = item.TMFile;
                List<Tag> tags = item.ReleasesList;
                string currentValue = "";
                string lyricsValue = "";
                string copyrightValue = "";
                uint tempoValue = 0;
                List<Recording> recordings = new List<Recording>();
                // When the list is null or empty, or the index is above its count, no recording is
                // built. An entry is still added, with an empty recordings list, empty strings and
                // a tempo of 0.
                if (tags != null && Enumerable.Count(tags) >= file.SelectedMatchIndex && Enumerable.Count(tags) != 0)
                {
                    Tag tag = tags[file.SelectedMatchIndex];
                    Recording recording = new Recording(file.FilePath);
                    string firstPerformer = tag.FirstPerformer;
                    // Each null tag field is swapped for an empty string, so the recording, the
                    // release and the save entry never receive null text.
                    if (firstPerformer == null)
                    {
                        firstPerformer = "";
                    }
                    recording.Artists.Add(firstPerformer);
                    string title = tag.Title;
                    if (title == null)
                    {
                        title = "";
                    }
                    recording.TrackTitle = title;
                    string firstGenre = tag.FirstGenre;
                    if (firstGenre == null)
                    {
                        firstGenre = "";
                    }
                    recording.Genres.Add(firstGenre);
                    Release release = new Release("Sybedex");
                    string album = tag.Album;
                    if (album == null)
                    {
                        album = "";
                    }
                    release.Release_Title = album;
                    // These are unchecked casts from TagLib's unsigned values; a field the file
                    // does not set arrives as 0 and stays 0.
                    release.DiscNumber = (int)tag.Disc;
                    release.TotalDiscs = (int)tag.DiscCount;
                    release.TrackNumber = (int)tag.Track;
                    release.TotalTracks = (int)tag.TrackCount;
                    release.ReleaseDate = (int)tag.Year;
                    string firstComposer = tag.FirstComposer;
                    if (firstComposer == null)
                    {
                        firstComposer = "";
                    }
                    release.Composers.Add(firstComposer);
                    string comment = tag.Comment;
                    if (comment == null)
                    {
                        comment = "";
                    }
                    currentValue = comment;
                    string lyrics = tag.Lyrics;
                    if (lyrics == null)
                    {
                        lyrics = "";
                    }
                    lyricsValue = lyrics;
                    string copyright = tag.Copyright;
                    if (copyright == null)
                    {
                        copyright = "";
                    }
                    copyrightValue = copyright;
                    // TagLib reports 0 here when the file has no tempo.
                    tempoValue = tag.BeatsPerMinute;
                    recording.Releases.Add(release);
                    recordings.Add(recording);
                }
                // The identifier is filled whether or not a tag was found, so the entry still
                // points at the file's database row and selection.
                DatabaseFileIdentifier databaseFileIdentifier = new DatabaseFileIdentifier();
                databaseFileIdentifier.SelectionIndex = file.SelectedMatchIndex;
                databaseFileIdentifier.FileID = file.DatabaseTrackId;
                SaveDataContainer saveContainer = new SaveDataContainer(recordings, currentValue, lyricsValue, copyrightValue, tempoValue);
                saveContainer.DFI = databaseFileIdentifier;
                // Containers must hold at least one element. Every entry takes its custom values
                // from the first container, not from the item being saved.
                saveContainer.CustomTagValues = Containers[0].CustomTagValues;
                SaveContainers.Add(saveContainer);
            }
        }
    }
}
