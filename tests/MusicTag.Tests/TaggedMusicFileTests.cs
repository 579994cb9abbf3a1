using System.Collections.Generic;
using MusicTag;
using Xunit;

public class TaggedMusicFileTests
{
    /// <summary>
    /// Only the track count differs: 9 when complete, 0 otherwise, and FullyTagged turns on that.
    /// </summary>
    private static string TaggedMp3(bool complete)
    {
        string path = TestAudio.Mp3(TestAudio.NewFolder(), "song.mp3");
        using (TagLib.File file = TagLib.File.Create(path))
        {
            file.Tag.Title = "Song";
            file.Tag.Performers = new[] { "Artist" };
            file.Tag.Genres = new[] { "Jazz" };
            file.Tag.Album = "Album";
            file.Tag.Year = 2001;
            file.Tag.Track = 2;
            file.Tag.TrackCount = complete ? 9u : 0u;
            // None of the edits below sets Conductor, so it shows which fields a save leaves
            // alone.
            file.Tag.Conductor = "Conductor";
            // A three-byte picture, compared byte for byte after the save.
            file.Tag.Pictures = new TagLib.IPicture[] { new TagLib.Picture(new TagLib.ByteVector(1, 2, 3)) };
            file.Save();
        }
        return path;
    }

    [Fact]
    public void FileSummarisesItsTagsAndEqualsByPath()
    {
        string path = TaggedMp3(true);
        TaggedMusicFile file = new TaggedMusicFile(path);
        Assert.True(file.FullyTagged);
        Assert.Equal("Artist", file.PrimaryArtist);
        Assert.Equal("Song", file.TaggedTitle);
        // FileName drops the folder and the extension.
        Assert.Equal("song", file.FileName);
        // -1 until the file gets a database row.
        Assert.Equal(-1, file.DatabaseTrackId);
        Assert.Equal(file, new TaggedMusicFile(path));

        Assert.False(new TaggedMusicFile(TaggedMp3(false)).FullyTagged);
    }

    [Fact]
    public void SaveDataHoldsTheSelectedMatchAndTheFileRow()
    {
        TaggedMusicFile file = new TaggedMusicFile(TaggedMp3(true)) { DatabaseTrackId = 7, SelectedMatchIndex = 1 };
        TagLib.Tag other = new TagLib.Id3v2.Tag { Title = "Other" };
        TagLib.Tag chosen = new TagLib.Id3v2.Tag { Title = "Chosen", Album = "Best Of", Performers = new[] { "Band" }, Year = 1988, Track = 5, BeatsPerMinute = 120 };
        // Selected match index 1 picks chosen, not other, for the save data.
        TaggedMusicDataContainer container = new TaggedMusicDataContainer(file, new List<TagLib.Tag> { other, chosen }, null);
        container.ModifiedCustomTagValues = new List<CustomTagValue> { new CustomTagValue("MOOD", "sad") };

        SaveDataContainer save = container.GetSaveData();
        // DFI carries the file's row id and its selection.
        Assert.Equal(7, save.DFI.FileID);
        Assert.Equal(1, save.DFI.SelectionIndex);
        Assert.Equal(120u, save.BeatsPerMinute);
        was.fingerprint.Recording recording = Assert.Single(save.RecordingList);
        Assert.Equal("Chosen", recording.TrackTitle);
        Assert.Equal("Band", recording.Artists[0]);
        Assert.Equal("Best Of", recording.Releases[0].Release_Title);
        Assert.Equal(1988, recording.Releases[0].ReleaseDate);
        Assert.Equal("sad", save.CustomTagValues[0].Value);
    }

    [Fact]
    public void SavingWritesTheStoredMatchIntoTheFile()
    {
        string path = TaggedMp3(false);
        DatabaseManager database = new DatabaseManager();
        TaggedMusicFile file = new TaggedMusicFile(path);
        TagLib.Tag edited = new TagLib.Id3v2.Tag { Title = "New Title", Album = "New Album", Performers = new[] { "New Artist" }, Year = 2010, Track = 3, TrackCount = 11 };
        database.AddTrackDetail(new List<SaveDataContainer> { new TaggedMusicDataContainer(file, new List<TagLib.Tag> { edited }, null).GetSaveData() });

        TagWriter.PopulateTagToMp3File(database.GetTagMap(file.DatabaseTrackId, 0, true), path, false);

        using (TagLib.File written = TagLib.File.Create(path))
        {
            Assert.Equal("New Title", written.Tag.Title);
            Assert.Equal("New Artist", written.Tag.FirstPerformer);
            Assert.Equal(2010u, written.Tag.Year);
            Assert.Equal(11u, written.Tag.TrackCount);
            Assert.Equal("New Album", written.Tag.Album);
            // Conductor is not in the stored match, yet it survives the write.
            Assert.Equal("Conductor", written.Tag.Conductor);
        }
    }

    [Fact]
    public void SavingKeepsTheFilesArtworkUntilItIsRemoved()
    {
        DatabaseManager database = new DatabaseManager();
        foreach (bool removed in new[] { false, true })
        {
            // A file without a row, shown from its own tags; OnArtworkChanged stores the shown
            // picture under the file's ids at that moment (-1, 0), which every such file shares.
            string path = TaggedMp3(true);
            TaggedMusicFile file = new TaggedMusicFile(path);
            TaggedMusicDataContainer container;
            using (TagLib.File own = TagLib.File.Create(path))
                container = new TaggedMusicDataContainer(file, new List<TagLib.Tag> { own.Tag }, null);
            // Each pass uses a new file under the same ids (-1, 0), so the previous pass's artwork
            // is cleared first.
            database.RemoveArtwork(-1, 0);
            using (System.Drawing.Bitmap shown = new System.Drawing.Bitmap(8, 8))
                database.SaveArtwork(shown, -1, 0);
            // Marks the artwork as shown, so the tag map below is asked for with artwork.
            file.DidLoadArtwork = true;
            if (removed)
            {
                // As Remove leaves the container.
                container.ModifiedCoverArt = null;
                container.DidChangeCoverArtImage = true;
            }

            // Selecting another file gives this one its row; Save then asks for the artwork.
            database.AddTrackDetail(new List<SaveDataContainer> { container.GetSaveData() });
            TagWriter.PopulateTagToMp3File(database.GetTagMap(file.DatabaseTrackId, 0, file.DidLoadArtwork), path, false);
            using (TagLib.File written = TagLib.File.Create(path))
            {
                if (removed)
                    Assert.Empty(written.Tag.Pictures);
                else
                    Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(written.Tag.Pictures).Data.Data);
            }
        }
    }
}
