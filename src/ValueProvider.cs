/// <summary>
/// The program's hidden number table. Nothing is decoded: every entry hands back its own index.
/// </summary>
internal static class ValueProvider
{
    internal static int bvf(int id)
    {
        return id;
    }

    internal static double bvi(int id)
    {
        return id;
    }
}
