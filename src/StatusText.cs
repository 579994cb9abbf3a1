/// <summary>
/// The hidden status and label texts of the user interface. Nothing is decoded: every entry
/// hands back its own number as text.
/// </summary>
internal static class StatusText
{
    internal static string bvb(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static string Get(int id)
    {
        return bvb(id);
    }

    internal static string GetText(int id)
    {
        return bvb(id);
    }
}
