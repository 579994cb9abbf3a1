using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using MusicTag;
using Xunit;

public class ExtendedTagTests
{
    /// <summary>
    /// The program's resources sit behind the undecoded string table, so the known-tags list
    /// ExtendedTag reads is handed in here.
    /// </summary>
    private sealed class KnownTags : ResourceManager
    {
        public override string GetString(string name, CultureInfo culture)
        {
            return "<known><id3v2s>" +
                "<id3v2tag><identifier>TLOC</identifier><tagType>0</tagType><allowEdit>false</allowEdit></id3v2tag>" +
                "<id3v2tag><identifier>TBPX</identifier><tagType>1</tagType><allowEdit>true</allowEdit></id3v2tag>" +
                "</id3v2s><mp4s /><xiphs /></known>";
        }
    }

    static ExtendedTagTests()
    {
        typeof(MusicTag.Properties.Resources).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new KnownTags());
    }

    [Fact]
    public void CustomFieldsAreWrittenReadAndListed()
    {
        ExtendedTag tag = new ExtendedTag(new TagLib.Id3v2.Tag(), -1);
        tag.Write("tmoo", "calm");
        Assert.Equal("calm", tag.Read("TMOO"));

        tag.WriteCTIS(new List<string> { "tmoo", "tabc" }, null);
        tag.WriteCTIS(null, new List<string> { "tabc" });
        List<string> listed = tag.ReadCTIS();
        Assert.Contains("TMOO", listed);
        Assert.DoesNotContain("TABC", listed);
    }

    [Fact]
    public void KnownReadOnlyFieldsAndWrongLengthsAreRefused()
    {
        ExtendedTag tag = new ExtendedTag(new TagLib.Id3v2.Tag(), 4);
        tag.Write("TLOC", "somewhere");
        Assert.Null(tag.Read("TLOC"));
        tag.Write("TOOLONG", "x");
        Assert.Null(tag.Read("TOOLONG"));

        KnownTagDetail detail = tag.GetKnownTagDetail("tbpx");
        Assert.Equal(KnownTagType.IntegerType, detail.TagType);
        Assert.True(detail.AllowEdit);
        Assert.Null(tag.GetKnownTagDetail("TXYZ"));
    }

    [Fact]
    public void FactoryTagWritesIntoTheFile()
    {
        string path = TestAudio.Mp3(TestAudio.NewFolder(), "a.mp3");
        using (TagLib.File file = TagLib.File.Create(path))
        {
            ExtendedTag tag = file.GetExtendedTag();
            tag.Write("TMOO", "calm");
            tag.WriteCTIS(new List<string> { "TMOO" }, null);
            file.Save();
        }
        using (TagLib.File file = TagLib.File.Create(path))
        {
            ExtendedTag tag = file.GetExtendedTag();
            Assert.Equal("calm", tag.Read("TMOO"));
            Assert.Equal(new[] { "TMOO", "" }, tag.ReadCTIS());
        }
    }
}
