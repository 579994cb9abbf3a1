using System;
using System.Collections.Generic;

namespace MusicTag
{
    // Event handler types of the tag editor, as their handlers take them.
    public delegate void CustomTagEventHandler(object sender, CustomTagEventArgs e);
    public delegate bool AllowIdentifierUpdateEventHandler(object sender, string newIdentifier);
    public delegate void TagDataEditedEventHandler(object sender, DatabaseEventArguments e);
    /// <summary>
    /// The handler returns the DatabaseManager to use.
    /// </summary>
    public delegate DatabaseManager ArtworkLoadTracker(object sender, EventArgs e);
    public delegate void ArtworkCommitDelegate(object sender, TaggedMusicFileEventArgs e);
    /// <summary>
    /// BuildArtworkInfo returns null when the event carries no entry info.
    /// </summary>
    public delegate CoverArtResponse ArtworkSearchDelegate(object sender, DatabaseEventArguments e);
    internal delegate void ArtworkRequestHandler(object sender, CoverImageEventArgs e);
    public delegate void CoverArtImageReceivedEventHandler(object sender, DatabaseEventArguments e);
    public delegate List<int> ManualTrackDetailEventHandler(object sender, DatabaseEventArguments e);
    public delegate void RemoveArtworkEventHandler(object sender, DatabaseEventArguments e);
    public delegate void OnArtworkObtainedEvent(object sender, System.Drawing.Image artwork, ArtworkRequest request);
    public delegate void OnLoopStartedEvent(object sender);
    public delegate void OnLoopFinishedEvent(object sender);
    /// <summary>
    /// DoOperation raises this on the scan thread, so handlers that touch the UI must marshal.
    /// </summary>
    public delegate void SeachCompleteCompleteHandler(object sender, DirectoryFileScanByTypeCompleteEventArguments e);
}
