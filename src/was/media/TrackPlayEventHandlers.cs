namespace was.media
{
    /// <summary>
    /// Start and complete share TrackPlayEventArgs, and progress has its own arguments.
    /// </summary>
    public delegate void TrackPlayStartEventHandler(object sender, TrackPlayEventArgs e);
    public delegate void TrackPlayProgressEventHandler(object sender, TrackPlayProgressEventArgs e);
    public delegate void TrackPlayCompleteEventHandler(object sender, TrackPlayEventArgs e);
}
