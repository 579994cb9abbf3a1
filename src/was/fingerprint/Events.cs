/*
 * Event-argument classes that pair a file path with either a list of Recording metadata or a
 * fingerprint string, an integer duration and one Recording.
 */
using System;
using System.Collections.Generic;

namespace was.fingerprint
{
  public class OnDataAvailableEventArgs : System.EventArgs
  {
    public string FilePath;
    public List<Recording> MetadataList;
    public bool HasDataOnTags;

    public OnDataAvailableEventArgs(string Path, List<Recording> Metadata)
    {
      FilePath = Path;
      MetadataList = Metadata;
      HasDataOnTags = false;
    }

    /// <summary>
    /// FilePath and MetadataList stay null here until the caller assigns them.
    /// </summary>
    public OnDataAvailableEventArgs()
    {
    }
  }


  public class OnFingerprintGeneratedEventArgs : System.EventArgs
  {
    public string FilePath;
    public string ProducedFingerprint;
    public int ProducedDuration;
    public Recording TagMetadata;
  
    public OnFingerprintGeneratedEventArgs()
    {
    }

    /// <summary>
    /// Only FilePath is set, so the fingerprint and TagMetadata stay null and the duration stays
    /// zero until assigned.
    /// </summary>
    public OnFingerprintGeneratedEventArgs(string Path)
    {
      FilePath = Path;
    }    
  }
}
