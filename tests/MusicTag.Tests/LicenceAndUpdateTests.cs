using System.Collections;
using System.IO;
using System.Reflection;
using MusicTag;
using Xunit;

public class LicenceAndUpdateTests
{
    // ActivationContainerWindow is a WPF control, which Mono cannot load; IsActivated answers
    // false as soon as this first check fails, which it does without the vendor's expected hash.
    [Fact]
    public void CopyIsNotActivated()
    {
        Assert.False(was.dna.DNAProtection.CheckMD5());
    }

    [Fact]
    public void UpdateIsOfferedOnlyForANewerMajorVersion()
    {
        string source = Path.Combine(TestAudio.NewFolder(), "latest.txt");
        MusicTag.Properties.Settings.Default.LatestVersionSource = source;
        try
        {
            File.WriteAllText(source, "999.0\n");
            Assert.True(UpdateComparison.UpdateAvailable(typeof(UpdateComparison).Assembly));
            File.WriteAllText(source, "0.5\n");
            Assert.False(UpdateComparison.UpdateAvailable(typeof(UpdateComparison).Assembly));
        }
        finally
        {
            MusicTag.Properties.Settings.Default.LatestVersionSource = "";
        }
        Assert.False(UpdateComparison.UpdateAvailable(typeof(UpdateComparison).Assembly));
    }

    // The JSON stand-in decodes to the shapes its callers cast to.
    [Fact]
    public void JsonDecodesToTheShapesTheLookupsRead()
    {
        bool success = false;
        Hashtable json = Procurios.Public.JSON.JsonDecode("{\"status\":\"ok\",\"results\":[{\"score\":0.9,\"id\":null}]}", ref success) as Hashtable;
        Assert.True(success);
        Assert.Equal("ok", json["status"]);
        Hashtable first = (Hashtable)((ArrayList)json["results"])[0];
        Assert.Equal(0.9, first["score"] as double?);
        Assert.Null(first["id"]);

        Assert.Null(Procurios.Public.JSON.JsonDecode("{broken", ref success));
        Assert.False(success);
    }
}
