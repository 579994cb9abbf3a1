/*
 * Carries public status fields plus read-only artist and album collections, and turns some of them
 * into display text. CreateInfo walks the artist list returned by CalculateInfo, skips blank
 * entries and joins the rest through CustomerCode.PrintAttribute with a separator taken from
 * application settings. PushInfo maps the nullable numeric code in m_DicStatus to a genre name.
 */
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Lists;
using MusicTagWinApp.Managers;
using MusicTagWinApp.Properties;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace MusicTag.Consumers
{
  internal class WriterStatus
  {
    public long _AdapterStatus;
    public string _IdentifierStatus;
    public string _ModelStatus;
    /// <summary>
    /// Readonly, so the list reference cannot change after construction; CalculateInfo hands out
    /// this same list.
    /// </summary>
    private readonly List<MerchantMockID> _artists;
    private readonly CodeItemList _album;
    public int? m_DicStatus;
    public int? structStatus;
    public int? _UtilsStatus;
    public string fieldStatus;
    public long? _ProductStatus;
    public string m_RuleStatus;
    public string classStatus;
    public string annotationStatus;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<MerchantMockID> CalculateInfo() => this._artists;

    public CodeItemList Album
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this._album;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string CreateInfo()
    {
      StringBuilder stringBuilder = new StringBuilder();
      foreach (MerchantMockID current in this.CalculateInfo())
      {
        // Entries whose m_QueueStatus is null, empty or whitespace add nothing, not even a
        // separator.
        if (string.IsNullOrWhiteSpace(current.m_QueueStatus))
          continue;
        // The separator goes only between kept entries, so none leads or trails; entries A, blank,
        // B give A, separator, B.
        if (stringBuilder.Length > 0)
          stringBuilder.Append(Settings.Default.ConnectorsArtists);
        stringBuilder.Append(CustomerCode.PrintAttribute(current.m_QueueStatus));
      }
      // An empty list, or one with only blank entries, gives an empty string.
      return stringBuilder.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string PushInfo()
    {
      int? genreId = this.m_DicStatus;
      // A null code and any code missing from the switch both give an empty string, never null.
      if (!genreId.HasValue)
        return "";
      // Codes are not contiguous: 22 gives Electronic, while 4 falls through to default.
      switch (genreId.GetValueOrDefault())
      {
        case 1:
          return "Pop";
        case 2:
          return "Classical";
        case 3:
          return "Jazz";
        case 15:
          return "Blues";
        case 19:
          return "Country";
        case 20:
          return "Dance";
        case 21:
          return "Easy Listening";
        case 22:
          return "Electronic";
        case 23:
          return "Folk";
        case 27:
          return "Latin";
        case 28:
          return "Metal";
        case 31:
          return "New Age";
        case 33:
          return "R&B";
        case 34:
          return "Rap";
        case 36:
          return "Rock";
        case 37:
          return "Soundtrack";
        case 39:
          return "World Music";
        case 50:
          return "Alternative";
        case 65:
          return "Religious";
        default:
          return "";
      }
    }

    /// <summary>
    /// Returns a constant true and reads no state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RemoveUtils() => true;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CreateUtils() => false;
  }
}
