/// <summary>
/// Small immutable holders of one, three and four values, the siblings of IRecordingNode.
/// </summary>
internal sealed class Wrapper<T>
{
    /// <summary>
    /// The setter is private, so the value is fixed once the constructor has run.
    /// </summary>
    public T Value { get; private set; }

    public Wrapper(T value)
    {
        Value = value;
    }
}

/// <summary>
/// Unlike its siblings this class is not sealed, so that Trio can derive from it.
/// </summary>
internal class Triple<T0, T1, T2>
{
    public T0 First { get; private set; }
    public T1 Second { get; private set; }
    public T2 Third { get; private set; }

    public Triple(T0 first, T1 second, T2 third)
    {
        First = first;
        Second = second;
        Third = third;
    }
}

/// <summary>
/// Trio adds no members, yet a Triple is not a Trio, so code typed on Trio accepts only this class.
/// </summary>
internal sealed class Trio<T0, T1, T2> : Triple<T0, T1, T2>
{
    public Trio(T0 first, T1 second, T2 third) : base(first, second, third)
    {
    }
}

internal sealed class Quad<T0, T1, T2, T3>
{
    public T0 First { get; private set; }
    public T1 Second { get; private set; }
    public T2 Third { get; private set; }
    public T3 Fourth { get; private set; }

    public Quad(T0 first, T1 second, T2 third, T3 fourth)
    {
        First = first;
        Second = second;
        Third = third;
        Fourth = fourth;
    }
}
