using System;
using System.Collections.Generic;

namespace was.fingerprint
{
    /// <summary>
    /// The upper-case names are aliases with the same values, so Info, MESSAGE and Information are
    /// equal, and a switch that lists two of them will not compile.
    /// </summary>
    public enum DebugInfo
    {
        Information,
        Warning,
        Error,
        Info = Information,
        MESSAGE = Information,
        WARNING = Warning,
        ERROR = Error
    }

    /// <summary>
    /// The values are implicit and counted from 0 in order, so inserting a member renumbers every
    /// member after it.
    /// </summary>
    public enum ErrorTypes
    {
        ConnectionError,
        HashKey,
        SongInfoMissing,
        TRACK_FILE_MISSING,
        INVALID_AUDIO_FILE,
        TAGGING_LIBRARY_CRASH,
        MEDIA_LIBRARY_FILESYSTEM_ERROR,
        COVERART_HTTP_EXCEPTION,
        COVERART_INSUFFICIENT_INPUT
    }

    public delegate void OnDebugEventHandler(object sender, OnDebugEventArgs e);
    public delegate void OnFailEventHandler(object sender, OnFailEventArgs e);
    public delegate void OnInitializeEventHandler(object sender, OnInitializeEventArgs e);
    public delegate void OnDataAvailableEventHandler(object sender, OnDataAvailableEventArgs e);
    public delegate void OnTagReceivedEventHandler(object sender, OnTagReceivedEventArgs e);
    public delegate void OnQueueEmptyEventHandler(object sender, EventArgs e);
    public delegate void OnCoverartObtainedEventHandler(object sender, OnCoverartObtainedEventArgs e);
    public delegate void OnFingerprintGeneratedEventHandler(object sender, OnFingerprintGeneratedEventArgs e);

    public class OnDebugEventArgs : EventArgs
    {
        public string Description { get; private set; }
        public DebugInfo DebugInfo { get; private set; }

        public OnDebugEventArgs(string description, DebugInfo info)
        {
            Description = description;
            DebugInfo = info;
        }
    }

    public class OnInitializeEventArgs : EventArgs
    {
        public bool initializationSuccess;
        public string initializationIP;
        public int throttlingValue;
    }

    public class OnTagReceivedEventArgs : EventArgs
    {
        public string FilePath;
        public Recording TaggedMetadata;
        public bool NeedsFingerprinting;
    }

    public class OnCoverartObtainedEventArgs : EventArgs
    {
        public object CoverArtIdentifier;
        public List<string> CoverArtURLs;
    }

    /// <summary>
    /// The one place the workers report to: debug lines and failures are turned into events that
    /// Fingerprinting passes on.
    /// </summary>
    public class DebugAndFailHandler
    {
        public event OnDebugEventHandler OnDebug;
        public event OnFailEventHandler OnFail;

        public void DebugHandler(object sender, string description, DebugInfo info, Exception ex)
        {
            // The event is copied to a local, so an unsubscribe between the null check and the
            // call cannot leave it null.
            OnDebugEventHandler handler = OnDebug;
            // A null sender is replaced by this handler. An exception's message is added after a
            // space, so "read failed" plus "Access denied." gives "read failed Access denied.".
            if (handler != null)
                handler(sender ?? this, new OnDebugEventArgs(ex == null ? description : description + " " + ex.Message, info));
        }

        /// <param name="endOfThread">True when the failure ends the work on this file, so the queue moves on.</param>
        public void ErrorHandler(string filePath, string description, ErrorTypes errorType, DebugInfo info, Exception ex,
            bool endOfThread, object operationIdentifier)
        {
            // Every failure first goes out as a debug line, so OnDebug listeners see it before
            // OnFail is raised.
            DebugHandler(this, description, info, ex);

            OnFailEventHandler handler = OnFail;
            // With no OnFail listener the failure is dropped, and only the debug line remains.
            if (handler != null)
                handler(this, new OnFailEventArgs(filePath, errorType) { EndOfThread = endOfThread, OperationIdentifier = operationIdentifier });
        }
    }
}
