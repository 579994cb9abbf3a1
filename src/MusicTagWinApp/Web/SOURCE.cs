using System.ComponentModel;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// The web services tags, covers and lyrics are looked up from. The description is the name
    /// shown in the menus and result lists (ErrorContainerConsumer.PrepareComparator).
    /// </summary>
    public enum SOURCE
    {
        [Description("163 Music")] Music163,
        [Description("QQ Music")] QQ,
        [Description("Xiami")] Xiami,
        [Description("Kugou")] Kugou,
        [Description("Kuwo")] Kuwo,
        [Description("MiniLyrics")] MiniLyrics,
        [Description("iTunes")] ITunes,
        [Description("Last.fm")] Lastfm,
        [Description("VGMdb")] Vgmdb,
        [Description("MusicBrainz")] Brainz
    }
}
