/// <summary>
/// The program's hidden text table. The table itself is not part of the source, so nothing is
/// decoded: every entry hands back its own number as text.
/// </summary>
internal static class StringTable
{
    internal static string bvb(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static string GetString(int id)
    {
        return bvb(id);
    }
}
