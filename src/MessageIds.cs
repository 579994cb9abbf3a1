/// <summary>
/// The hidden window message that asks a running copy to come to the front. Its value is not
/// decoded; -1 is no message id Windows ever sends, so the hook never acts on it.
/// </summary>
internal static class MessageIds
{
    internal static readonly int rr = -1;
}
