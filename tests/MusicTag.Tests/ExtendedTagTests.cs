using System.Collections.Generic;
using MusicTag;
using Xunit;

public class ExtendedTagTests
{
    [Fact]
    public void CustomFieldsAreWrittenReadAndListed()
    {
        ExtendedTag tag = new ExtendedTag(new TagLib.Id3v2.Tag(), -1);
        tag.Write("tmoo", "calm");
        // Identifiers are matched without regard to case: written lower case, read upper case.
        Assert.Equal("calm", tag.Read("TMOO"));

        // The first list names tags to add, the second tags to remove; TABC is added, then
        // removed.
        tag.WriteCTIS(new List<string> { "tmoo", "tabc" }, null);
        tag.WriteCTIS(null, new List<string> { "tabc" });
        List<string> listed = tag.ReadCTIS();
        Assert.Contains("TMOO", listed);
        Assert.DoesNotContain("TABC", listed);

        // A Vorbis comment of its own, as Ogg files carry it.
        ExtendedTag vorbis = new ExtendedTag(new TagLib.Ogg.XiphComment(), -1);
        vorbis.Write("tmoo", "calm");
        Assert.Equal("calm", vorbis.Read("TMOO"));
    }

    [Fact]
    public void KnownReadOnlyFieldsAndWrongLengthsAreRefused()
    {
        // With 4 as the second argument, an identifier of another length, such as TOOLONG, is not
        // written.
        ExtendedTag tag = new ExtendedTag(new TagLib.Id3v2.Tag(), 4);
        // TLEN is a known read-only field, so this write is dropped.
        tag.Write("TLEN", "1000");
        Assert.Null(tag.Read("TLEN"));
        tag.Write("TOOLONG", "x");
        Assert.Null(tag.Read("TOOLONG"));

        KnownTagDetail detail = tag.GetKnownTagDetail("tbpm");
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
            Assert.Equal(new[] { "TMOO" }, tag.ReadCTIS());
        }
    }
}
