using System.IO;
using System.Linq;
using System.Threading;
using MusicTag;
using Xunit;

public class DirectoryFileScanByTypeTests
{
    private static DirectoryFileScanByTypeCompleteEventArguments Scan(string folder, SearchOption option)
    {
        DirectoryFileScanByTypeCompleteEventArguments result = null;
        ManualResetEvent done = new ManualResetEvent(false);
        // The patterns are joined with '|', and each one is searched.
        DirectoryFileScanByType scanner = new DirectoryFileScanByType(folder, "*.mp3|*.flac", option);
        scanner.OnSearchComplete += (sender, e) => { result = e; done.Set(); };
        Assert.True(scanner.BeginSearch());
        // Completion is reported through the event; ten seconds bounds a scan that never ends.
        Assert.True(done.WaitOne(10000));
        return result;
    }

    [Fact]
    public void FindsFilesOfTheTypesInSubfoldersOrOnlyAtTop()
    {
        string folder = TestAudio.NewFolder();
        Directory.CreateDirectory(Path.Combine(folder, "sub"));
        File.WriteAllText(Path.Combine(folder, "a.mp3"), "");
        File.WriteAllText(Path.Combine(folder, "sub", "b.flac"), "");
        // c.txt matches neither pattern; sub/b.flac is found only with AllDirectories.
        File.WriteAllText(Path.Combine(folder, "c.txt"), "");

        DirectoryFileScanByTypeCompleteEventArguments all = Scan(folder, SearchOption.AllDirectories);
        Assert.True(all.Status);
        Assert.Equal(new[] { "a.mp3", "b.flac" }, all.Files.Select(Path.GetFileName).OrderBy(n => n));

        DirectoryFileScanByTypeCompleteEventArguments top = Scan(folder, SearchOption.TopDirectoryOnly);
        Assert.Equal(new[] { "a.mp3" }, top.Files.Select(Path.GetFileName));
    }

    [Fact]
    public void MissingFolderStartsNoScan()
    {
        // The folder does not exist, so BeginSearch returns false and no completion is awaited.
        Assert.False(new DirectoryFileScanByType(Path.Combine(TestAudio.NewFolder(), "none"), "*.mp3", SearchOption.AllDirectories).BeginSearch());
    }
}
