using MusicTag;
using Xunit;

public class FileNameParserTests
{
    [Fact]
    public void TrackArtistAndTitleComeFromTheName()
    {
        TagMap map = FileNameParser.ParseMusicFileName("03 - Some Artist - A Song");
        Assert.Equal(3u, map.TrackNumber);
        Assert.Equal("Some Artist", map.Artist);
        Assert.Equal("A Song", map.Title);
        // Without "of N" in the name, the track count stays null.
        Assert.Null(map.TrackCount);
    }

    [Fact]
    public void TrackCountAndAlbumAreRecognised()
    {
        TagMap map = FileNameParser.ParseMusicFileName("07 of 12 Artist - Album - Title_Two");
        Assert.Equal(7u, map.TrackNumber);
        Assert.Equal(12u, map.TrackCount);
        Assert.Equal("Album", map.Album);
        // Underscores in the name become spaces.
        Assert.Equal("Title Two", map.Title);
    }

    [Fact]
    public void PathLosesFolderAndExtension()
    {
        TagMap map = FileNameParser.ParseMusicFilePath(@"C:\Music\Album\Just A Title.mp3");
        Assert.Equal("Just A Title", map.Title);
        // Without a leading number, the track number stays null.
        Assert.Null(map.TrackNumber);
    }
}
