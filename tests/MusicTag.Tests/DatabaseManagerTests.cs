using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using MusicTag;
using was.fingerprint;
using Xunit;

public class DatabaseManagerTests
{
    private static SaveDataContainer Downloaded()
    {
        Recording recording = new Recording("song.mp3");
        recording.TrackTitle = "Title";
        recording.Artists.Add("Artist");
        recording.Genres.Add("Rock");
        foreach (string album in new[] { "First Album", "First Album", "Second Album" })
        {
            Release release = new Release("test");
            release.Release_Title = album;
            release.ReleaseDate = 1999;
            release.TrackNumber = 4;
            release.TotalTracks = 10;
            recording.Releases.Add(release);
        }
        SaveDataContainer save = new SaveDataContainer(new List<Recording> { recording }, "comment");
        save.CustomTagValues = new List<CustomTagValue> { new CustomTagValue("MOOD", "calm") };
        return save;
    }

    [Fact]
    public void DownloadedMatchesAreStoredReadBackAndRemoved()
    {
        DatabaseManager database = new DatabaseManager();
        List<int> ids = database.AddTrackDetail(new List<SaveDataContainer> { Downloaded(), Downloaded() });
        Assert.Equal(2, ids.Count);
        Assert.NotEqual(ids[0], ids[1]);

        // One match per distinct release title, in match order.
        List<TagLib.Tag> tags = database.GetDetails(ids[0]);
        Assert.Equal(new[] { "First Album", "Second Album" }, new[] { tags[0].Album, tags[1].Album });
        Assert.Equal("Title", tags[1].Title);
        Assert.Equal("Artist", tags[1].FirstPerformer);
        Assert.Equal(1999u, tags[0].Year);
        Assert.Equal(4u, tags[0].Track);
        Assert.Equal("comment", tags[0].Comment);

        CustomTagValue custom = Assert.Single(database.GetCustomTagValues(ids[0]));
        Assert.Equal("MOOD", custom.Identifier);
        Assert.Equal("calm", custom.Value);

        database.Remove(new List<int> { ids[0] });
        Assert.Empty(database.GetDetails(ids[0]));
        Assert.Empty(database.GetCustomTagValues(ids[0]));
        Assert.Equal(2, database.GetDetails(ids[1]).Count);
    }

    [Fact]
    public void EachFileSentForDownloadIsReadOnce()
    {
        string folder = TestAudio.NewFolder();
        string one = TestAudio.Mp3(folder, "one.mp3"), two = TestAudio.Mp3(folder, "two.mp3");
        List<string> read = new List<string>();
        WorkerTaglib worker = new WorkerTaglib(new DebugAndFailHandler());
        worker.OnTagReceived += (sender, e) => { lock (read) read.Add(Path.GetFileName(e.FilePath)); };
        worker.readFileTags(one);
        worker.readFileTags(two);
        for (int i = 0; i < 100 && read.Count < 2; i++)
            Thread.Sleep(50);
        Assert.Equal(new[] { "one.mp3", "two.mp3" }, read.OrderBy(name => name));
    }

    [Fact]
    public void AFileWithAnUpperCaseExtensionIsReadForDownload()
    {
        string path = TestAudio.Mp3(TestAudio.NewFolder(), "loud.MP3");
        string read = null;
        WorkerTaglib worker = new WorkerTaglib(new DebugAndFailHandler());
        worker.OnTagReceived += (sender, e) => read = e.FilePath;
        worker.readFileTags(path);
        for (int i = 0; i < 100 && read == null; i++)
            Thread.Sleep(50);
        Assert.Equal(path, read);
    }

    [Fact]
    public void EditOfAStoredMatchReplacesItInPlace()
    {
        DatabaseManager database = new DatabaseManager();
        int id = database.AddTrackDetail(new List<SaveDataContainer> { Downloaded() })[0];

        TaggedMusicFile file = new TaggedMusicFile("song.mp3") { DatabaseTrackId = id, SelectedMatchIndex = 1 };
        List<TagLib.Tag> tags = database.GetDetails(id);
        tags[1].Title = "Edited";
        SaveDataContainer edit = new TaggedMusicDataContainer(file, tags, null).GetSaveData();

        Assert.Equal(new[] { 1 }, database.AddTrackDetail(new List<SaveDataContainer> { edit }));
        tags = database.GetDetails(id);
        Assert.Equal(2, tags.Count);
        Assert.Equal("Title", tags[0].Title);
        Assert.Equal("Edited", tags[1].Title);
        Assert.Equal("Second Album", tags[1].Album);
    }

    [Fact]
    public void EditOfAFileWithoutARowGetsOneRowItsIndexFinds()
    {
        DatabaseManager database = new DatabaseManager();
        TaggedMusicFile file = new TaggedMusicFile("song.mp3");
        TagLib.Tag own = new TagLib.Id3v2.Tag { Title = "Edited" };
        TaggedMusicDataContainer container = new TaggedMusicDataContainer(file, new List<TagLib.Tag> { own }, null);

        // Two selection changes, each doing what CheckForChanges does with the returned list.
        for (int i = 0; i < 2; i++)
        {
            List<int> indices = database.AddTrackDetail(new List<SaveDataContainer> { container.GetSaveData() });
            if (indices.Count == 1)
                file.SelectedMatchIndex = indices[0];
        }

        Assert.Single(database.GetDetails(file.DatabaseTrackId));
        Assert.Equal("Edited", database.GetTagMap(file.DatabaseTrackId, file.SelectedMatchIndex, false).Title);
    }

    [Fact]
    public void RemovedCustomTagIsStillMarkedWhenSaveReadsIt()
    {
        DatabaseManager database = new DatabaseManager();
        int id = database.AddTrackDetail(new List<SaveDataContainer> { Downloaded() })[0];
        TaggedMusicFile file = new TaggedMusicFile("song.mp3") { DatabaseTrackId = id };

        // MOOD is removed in the custom tags panel, then the selection changes before Save.
        database.UpdateCustomTag(new CustomTagValue("MOOD", "", true), id);
        TaggedMusicDataContainer container = new TaggedMusicDataContainer(file, database.GetDetails(id), database.GetCustomTagValues(id));
        container.ModifiedCustomTagValues = new List<CustomTagValue>();
        database.AddTrackDetail(new List<SaveDataContainer> { container.GetSaveData() });

        Assert.True(Assert.Single(database.GetTagMap(id, 0, false).CustomTagValues).IsMarkedForRemoval);
    }

    [Fact]
    public void ArtworkIsStoredPerMatch()
    {
        DatabaseManager database = new DatabaseManager();
        Assert.False(database.IsArtworkEntryAvailable(5, 0));
        using (Bitmap image = new Bitmap(8, 8))
            database.SaveArtwork(image, 5, 0);
        Assert.True(database.IsArtworkEntryAvailable(5, 0));
        Assert.Equal(8, database.GetArtwork(5, 0).Width);
        Assert.Null(database.GetArtworkBytes(5, 1));
    }
}
