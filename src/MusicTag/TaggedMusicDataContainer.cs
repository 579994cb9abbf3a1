using System.Collections.Generic;
using was.fingerprint;

namespace MusicTag
{
    /// <summary>
    /// What the tag panel shows for one file: its matches (one tag each), its custom tags, and
    /// the changes made to them in the panel.
    /// </summary>
    public class TaggedMusicDataContainer
    {
        public TaggedMusicFile TMFile { get; private set; }
        public List<TagLib.Tag> ReleasesList { get; private set; }
        public List<CustomTagValue> CustomTagValues { get; private set; }
        public List<CustomTagValue> ModifiedCustomTagValues { get; set; }
        public bool DidChangeCustomTags { get; set; }
        /// <summary>
        /// The artwork shown (a WPF ImageSource) when the file was loaded, and after the changes.
        /// Typed object so that this data class loads without WPF.
        /// </summary>
        public object OriginalCoverArt { get; set; }
        public object ModifiedCoverArt { get; set; }
        public bool DidChangeCoverArtImage { get; set; }

        public TaggedMusicDataContainer(TaggedMusicFile file, List<TagLib.Tag> releases, List<CustomTagValue> customTagValues)
        {
            TMFile = file;
            ReleasesList = releases;
            CustomTagValues = customTagValues;
        }

        /// <summary>
        /// The selected match, as it stands after the panel's edits, ready for the database: one
        /// recording with one release, the file's database row, the changed custom tags, and the
        /// file and the cover its tags hold (none once removed), which get the new row when the
        /// file has none.
        /// </summary>
        public SaveDataContainer GetSaveData()
        {
            List<Recording> recordings = new List<Recording>();
            string comment = "", lyrics = "", copyright = "";
            uint bpm = 0;
            byte[] artwork = null;
            int index = TMFile.SelectedMatchIndex;
            if (ReleasesList != null && index >= 0 && index < ReleasesList.Count)
            {
                TagLib.Tag tag = ReleasesList[index];
                Recording recording = new Recording(TMFile.FilePath);
                recording.TrackTitle = tag.Title ?? "";
                recording.Recording_MBID = tag.MusicBrainzTrackId;
                recording.Artists.Add(tag.FirstPerformer ?? "");
                recording.Genres.Add(tag.FirstGenre ?? "");
                Release release = new Release(TMFile.FilePath);
                release.Release_Title = tag.Album ?? "";
                release.Release_MBID = tag.MusicBrainzReleaseId;
                release.ReleaseArtists.Add(tag.FirstAlbumArtist ?? "");
                release.Composers.Add(tag.FirstComposer ?? "");
                release.ReleaseDate = (int)tag.Year;
                release.TrackNumber = (int)tag.Track;
                release.TotalTracks = (int)tag.TrackCount;
                release.DiscNumber = (int)tag.Disc;
                release.TotalDiscs = (int)tag.DiscCount;
                recording.Releases.Add(release);
                recordings.Add(recording);
                comment = tag.Comment ?? "";
                lyrics = tag.Lyrics ?? "";
                copyright = tag.Copyright ?? "";
                bpm = tag.BeatsPerMinute;
                if (tag.Pictures.Length > 0 && !(DidChangeCoverArtImage && ModifiedCoverArt == null))
                    artwork = tag.Pictures[0].Data.Data;
            }

            SaveDataContainer save = new SaveDataContainer(recordings, comment, lyrics, copyright, bpm);
            save.DFI = new DatabaseFileIdentifier(TMFile.DatabaseTrackId, index);
            save.CustomTagValues = ModifiedCustomTagValues ?? CustomTagValues;
            save.TMFile = TMFile;
            save.Artwork = artwork;
            return save;
        }
    }
}
