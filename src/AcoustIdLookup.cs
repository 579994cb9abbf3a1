/*
 * Resolves an audio fingerprint into track metadata by chaining two web lookups. Lookup queues
 * ExecuteLookup on the thread pool. Under a lock shared by every instance, FindBestMatch asks the
 * AcoustID service for a title, artist and album. SearchRecordings then queries a
 * MusicBrainz-style XML search with those values and turns the matches into Recording and Release
 * objects, which it filters, de-duplicates and sorts. The finished list is delivered through the
 * DataAvailable event. serviceUrl stays empty until SetClientName runs, and every search URL
 * starts with it. While DebugEnabled is true the network steps are skipped, and all progress and
 * errors are reported through the DebugAndFailHandler given to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using Procurios.Public;
using was.fingerprint;

/// <summary>
/// Holds the API key, service URL and debug switch that every lookup step reads. The steps pass
/// their intermediate results along through ref parameters rather than fields.
/// </summary>
internal class AcoustIdLookup
{
    #region Fields

    /// <summary>
    /// Raised by ExecuteLookup on a thread-pool thread while respLock is still held, so a slow
    /// handler delays every other pending lookup.
    /// </summary>
    public event OnDataAvailableEventHandler DataAvailable;

    /// <summary>
    /// Write-only. ExecuteLookup will not start a lookup while this is null or empty.
    /// </summary>
    public string ApiKey
    {
        set
        {
            apiKey = value;
        }
    }

    const string basic_url = "http://api.acoustid.org/v2/lookup?client=";
    /// <summary>
    /// Starts empty and changes only when SetClientName receives a non-blank name.
    /// </summary>
    string Client { get; set; }
    const String mb_basic_url = "https://musicbrainz.org";

    /// <summary>
    /// Receives every progress message and error report produced by the lookup steps.
    /// </summary>
    private DebugAndFailHandler dfail;

    /// <summary>
    /// Shared ApplicationContext used by the fingerprint path for downloads and album escaping.
    /// FindArtistId and FindRecordingId each create their own context instead.
    /// </summary>
    private ApplicationContext MBHelper;

    /// <summary>
    /// When true, ExecuteLookup skips each network step and raises no event. FindBestMatch,
    /// FindArtistId and FindRecordingId also return early.
    /// </summary>
    private bool debugEnabled;
    public bool DebugEnabled
    {
        get { return debugEnabled; }
        set { debugEnabled = value; }
    }

    /// <summary>
    /// Set only through ApiKey and read once per lookup by ExecuteLookup.
    /// </summary>
    private string apiKey;
    /// <summary>
    /// Empty until InitServiceUrl runs. SearchReleases returns without a request while it is empty.
    /// </summary>
    private string serviceUrl;

    /// <summary>
    /// Static, so ExecuteLookup calls from all instances run one after another, each lasting for
    /// its full network round trips.
    /// </summary>
    private static readonly object respLock = new object();
    #endregion

    #region Constructors

    /// <summary>
    /// Leaves serviceUrl empty and debug off. SetClientName and ApiKey must still be set before a
    /// lookup can produce results.
    /// </summary>
    public AcoustIdLookup(DebugAndFailHandler df)
    {
        Client = "";
        MBHelper = new ApplicationContext();
        dfail = df;
        DebugEnabled = false;
        serviceUrl = "";
    }

    #endregion

    /// <summary>
    /// Returns at once. The work runs on a thread-pool task that is never awaited, so callers learn
    /// the outcome only through DataAvailable or dfail. ExecuteLookup passes true for fullinquiry
    /// to SearchRecordings regardless of this argument.
    /// </summary>
    public void Lookup(string FileName, string fingerprint, int duration, bool fullinquiry, Recording r)
    {
        dfail.DebugHandler(null, StringTable.bvb(10036), DebugInfo.Info, null);
        Task.Run(() => ExecuteLookup(FileName, fingerprint, duration, fullinquiry, r));
    }

    /// <summary>
    /// Runs the lookup chain: the fingerprint match fills title, artist and album, the recording
    /// search fills recordings, and the event publishes them. DebugEnabled is re-read before each
    /// step, so turning it on mid-lookup stops the remaining steps.
    /// </summary>
    private void ExecuteLookup(string FileName, string fingerprint, int duration, bool fullinquiry, Recording r)
    {
        string artist = "", title = "", album = "";

        // A missing key is reported and ends the lookup before the lock is taken, and
        // DataAvailable is not raised for this file.
        if (string.IsNullOrEmpty(apiKey))
        {
            dfail.DebugHandler(null, StringTable.bvb(10009), DebugInfo.Error, null);
            return;
        }

        lock (respLock)
        {
            try
            {
                // Created fresh for each lookup and handed to the event even when no step adds
                // anything, so handlers can receive an empty list.
                List<Recording> recordings = new List<Recording>();

                if (!DebugEnabled)
                {
                    dfail.DebugHandler(null, StringTable.bvb(10083), DebugInfo.Info, null);
                    // If no match is found, title, artist and album stay "". SearchRecordings then
                    // returns at once, and the event carries an empty list.
                    FindBestMatch(apiKey, fingerprint, duration, ref title, ref artist, ref album);
                }

                if (!DebugEnabled)
                {
                    dfail.DebugHandler(null, StringTable.bvb(10060), DebugInfo.Info, null);
                    SearchRecordings(FileName, title, album, artist, true, ref r, ref recordings);
                }

                if (!DebugEnabled)
                {
                    dfail.DebugHandler(null, StringTable.bvb(10136), DebugInfo.Info, null);
                    // Copies the delegate to a local so an unsubscribe on another thread between
                    // the null check and the call cannot cause a null invocation.
                    OnDataAvailableEventHandler handler = DataAvailable;
                    if (handler != null)
                        handler(this, new OnDataAvailableEventArgs(FileName, recordings));
                }
            }
            catch (Exception e)
            {
                // Any failure in the chain is written to the console and, unless debugging,
                // reported as a connection error. DataAvailable is not raised in this case.
                Console.WriteLine(StringTable.bvb(10209) + e.ToString());
                if (!DebugEnabled)
                    dfail.ErrorHandler(FileName, StringTable.bvb(10200), ErrorTypes.ConnectionError, DebugInfo.Warning, e, true, FileName);
            }
        }
    }

    /// <summary>
    /// Called only from SetClientName, so the service URL exists only after that call.
    /// </summary>
    private void InitServiceUrl()
    {
        serviceUrl = StringTable.bvb(9266);
    }

    /// <summary>
    /// A blank name leaves Client as it was, but the service URL is still initialised.
    /// </summary>
    public void SetClientName(string name)
    {
        if (!string.IsNullOrWhiteSpace(name))
            Client = StringTable.bvb(9258) + name + StringTable.bvb(9234);

        InitServiceUrl();
    }

    /// <summary>
    /// Downloads the fingerprint lookup as JSON and requires a status entry equal to the expected
    /// value plus a results array. It uses the first result that yields any parsed candidates and
    /// ignores later results. The outputs are left untouched on every early return.
    /// </summary>
    private void FindBestMatch(string key, string fingerprint, int duration, ref string title, ref string artist, ref string album)
    {
        if (DebugEnabled || string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(fingerprint))
            return;

        // Uses an object array so string.Concat formats the int duration itself.
        string url = string.Concat(new object[] { StringTable.bvb(9240), key, StringTable.bvb(9314), duration, StringTable.bvb(9309), fingerprint });
        string response = MBHelper.DownloadString(url, "");
        if (DebugEnabled || string.IsNullOrWhiteSpace(response))
            return;

        bool success = false;
        Hashtable json = JSON.JsonDecode(response, ref success) as Hashtable;
        // Rejects an undecodable body, a non-object root, a missing status or results key, and any
        // status value other than the expected one.
        if (!success || json == null || !json.ContainsKey(StringTable.bvb(9291)) || !json.ContainsKey(StringTable.bvb(9394))
            || (json[StringTable.bvb(9291)] as string) != StringTable.bvb(9402))
            return;

        ArrayList results = json[StringTable.bvb(9394)] as ArrayList;
        if (results == null || results.Count == 0)
            return;

        SearchResult best = null;
        // Stops at the first result with candidates, so a later result with better matches is
        // never considered.
        foreach (object result in results)
        {
            List<SearchResult> candidates = ParseResult(result);
            if (candidates != null && candidates.Count != 0)
            {
                best = SelectBestResult(candidates, duration);
                break;
            }
        }

        if (best == null)
            return;

        title = best.Title;
        artist = best.Artist;
        album = best.ReleaseName;
    }

    /// <summary>
    /// Returns null when the result has no recordings array. Otherwise it returns one SearchResult
    /// per recording that has a non-empty group list. Artist and ReleaseName come from the first
    /// group only.
    /// </summary>
    private List<SearchResult> ParseResult(object result)
    {
        ArrayList recordings = getJson(result, StringTable.bvb(9405));
        if (recordings == null || recordings.Count == 0)
            return null;

        List<SearchResult> list = new List<SearchResult>();
        foreach (Hashtable recording in recordings)
        {
            try
            {
                // Recordings without the group key are skipped rather than added with empty
                // fields.
                if (!recording.ContainsKey(StringTable.bvb(9384)))
                    continue;

                ArrayList groups = recording[StringTable.bvb(9384)] as ArrayList;
                if (groups == null || groups.Count == 0)
                    continue;

                Hashtable group = groups[0] as Hashtable;
                if (group == null)
                    continue;

                // The score must decode as a double. It is truncated toward zero, so 93.8 becomes
                // 93. Any other type makes .Value throw, and the catch below drops the entry.
                list.Add(new SearchResult
                {
                    Score = recording.ContainsKey(StringTable.bvb(9360)) ? (int)(recording[StringTable.bvb(9360)] as double?).Value : 0,
                    Title = recording.ContainsKey(StringTable.bvb(9369)) ? recording[StringTable.bvb(9369)] as string : null,
                    Album = recording.ContainsKey(StringTable.bvb(9375)) ? recording[StringTable.bvb(9375)] as string : null,
                    Artist = group[StringTable.bvb(9346)] as string,
                    ReleaseName = group[StringTable.bvb(9375)] as string
                });
            }
            catch (Exception)
            {
            }
        }
        return list;
    }

    /// <summary>
    /// Picks the release name shared by the most candidates. Within that group it takes the first
    /// candidate whose Score equals targetScore, or else the first candidate. Example: A(release
    /// X), B(release Y), C(release X) gives group X with two entries, and with no exact score A is
    /// chosen. Ties go to the group seen first, because OrderByDescending is a stable sort.
    /// </summary>
    private SearchResult SelectBestResult(List<SearchResult> candidates, int targetScore)
    {
        if (candidates.Count == 1)
            return candidates[0];

        // GroupBy accepts null keys, so candidates without a release name form their own group and
        // can win. First requires a non-empty list, which FindBestMatch guarantees.
        IGrouping<string, SearchResult> group = candidates
            .GroupBy(c => c.ReleaseName)
            .OrderByDescending(g => g.Count())
            .First();

        SearchResult best = group.FirstOrDefault(c => c.Score == targetScore);
        if (best == null)
            best = group.First();

        return best;
    }

    /// <summary>
    /// Walks every result and every recording that has both required keys. Each match overwrites
    /// the outputs, so the values end up from the last qualifying recording. The release title and
    /// id come from that recording's first group, when present.
    /// </summary>
    private void FindRecordingDetails(string key, string fingerprint, int duration, ref string title, ref string artist, ref string releaseId, ref string releaseTitle)
    {
        if (DebugEnabled || string.IsNullOrWhiteSpace(key) || string.IsNullOrEmpty(fingerprint))
            return;

        string url = string.Concat(new string[] { StringTable.bvb(9351), key, StringTable.bvb(9425), duration.ToString(), StringTable.bvb(9420), fingerprint });
        string response = MBHelper.DownloadString(url, "");
        if (DebugEnabled || string.IsNullOrWhiteSpace(response))
            return;

        bool success = false;
        Hashtable json = JSON.JsonDecode(response, ref success) as Hashtable;
        if (!success || json == null || !json.ContainsKey(StringTable.bvb(9530))
            || (json[StringTable.bvb(9530)] as string) != StringTable.bvb(9505) || !json.ContainsKey(StringTable.bvb(9508)))
            return;

        ArrayList results = json[StringTable.bvb(9508)] as ArrayList;
        if (results == null || results.Count == 0)
            return;

        foreach (object result in results)
        {
            ArrayList recordings = getJson(result, StringTable.bvb(9516));
            if (recordings == null || recordings.Count == 0)
                continue;

            foreach (object item in recordings)
            {
                Hashtable recording = item as Hashtable;
                if (recording == null || !recording.ContainsKey(StringTable.bvb(9495)) || !recording.ContainsKey(StringTable.bvb(9501)))
                    continue;

                title = recording[StringTable.bvb(9501)] as string;
                artist = recording[StringTable.bvb(9495)] as string;

                ArrayList groups = getJson(item, StringTable.bvb(9472));
                if (groups != null && groups.Count > 0)
                {
                    Hashtable group = groups[0] as Hashtable;
                    if (group != null)
                    {
                        if (group.ContainsKey(StringTable.bvb(9501)))
                            releaseTitle = group[StringTable.bvb(9501)] as string;
                        if (group.ContainsKey(StringTable.bvb(9480)))
                            releaseId = group[StringTable.bvb(9480)] as string;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns with recordings unchanged when either query or serviceUrl is empty. Otherwise it
    /// adds parsed recordings, or a single placeholder built from artist and title when the
    /// response is empty or carries a marker string.
    /// </summary>
    private void SearchReleases(string FileName, string releaseQuery, string artistQuery, string artist, string title, bool fullinquiry,
        ref Recording rec, ref List<Recording> recordings)
    {
        if (string.IsNullOrEmpty(releaseQuery) || string.IsNullOrEmpty(artistQuery))
            return;

        if (serviceUrl == "" || serviceUrl == null)
            return;

        string response = "";
        string url = "";
        string albumTitle = "";
        string encodedAlbum = "";

        // When rec has a first release with a title, that title is escaped by MBHelper and added
        // as an extra query term.
        if (rec != null && rec.Releases[0] != null && rec.Releases[0].Release_Title != null)
        {
            albumTitle = rec.Releases[0].Release_Title;
            encodedAlbum = MBHelper.EscapeQuery(albumTitle);
        }

        // releaseQuery passes through the local EscapeQuery, but artistQuery is appended as given.
        url = string.Concat(new string[] { serviceUrl, StringTable.bvb(9485), EscapeQuery(releaseQuery), StringTable.bvb(9576), artistQuery });
        url += StringTable.bvb(9638);
        url += StringTable.bvb(9562);
        url += StringTable.bvb(9651);
        url += StringTable.bvb(9707);

        if (albumTitle != "")
            url = string.Concat(url, StringTable.bvb(8825), encodedAlbum);

        // fullinquiry selects which of two fixed suffixes ends the URL.
        if (!fullinquiry)
            url += StringTable.bvb(8803);
        else
            url += StringTable.bvb(8812);

        // DownloadString receives the current empty response as its second argument.
        response = MBHelper.DownloadString(url, response);

        // An empty response falls through to the SongInfoMissing report at the bottom. A response
        // containing either marker goes to the HashKey report. Only other responses are parsed.
        if (response != "")
        {
            if (!response.Contains(StringTable.bvb(8790)) && !response.Contains(StringTable.bvb(8880)))
            {
                dfail.DebugHandler(null, StringTable.bvb(8890), DebugInfo.Info, null);

                // XDocument.Parse throws on malformed XML, and the exception propagates to the
                // caller.
                XDocument doc = XDocument.Parse(response, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
                XNamespace ns = StringTable.bvb(8932);

                // The query is deferred, so the projection runs only when the foreach below
                // enumerates it. Nested paths are checked with Elements(...).Any() before
                // Element(...) is dereferenced, and DefaultIfEmpty followed by Elements yields an
                // empty sequence when a container element is missing.
                var results = doc.Descendants(ns + StringTable.bvb(8903)).Select(e => new
                {
                    Id = getJsonAttribute(e, StringTable.bvb(23624)),
                    Title = getJsonElement(e, ns + StringTable.bvb(23627)),
                    Artist = e.Elements(ns + StringTable.bvb(23729)).Elements(ns + StringTable.bvb(23743))
                        .Elements(ns + StringTable.bvb(23723)).Elements(ns + StringTable.bvb(23698)).Any()
                        ? (e.Element(ns + StringTable.bvb(23729)).Element(ns + StringTable.bvb(23743))
                            .Element(ns + StringTable.bvb(23723)).Element(ns + StringTable.bvb(23698)).Value ?? string.Empty)
                        : null,
                    Releases = e.Descendants(ns + StringTable.bvb(23703)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23684)).Select(rel => new
                    {
                        Id = getJsonAttribute(rel, StringTable.bvb(23801)),
                        Title = getJsonElement(rel, ns + StringTable.bvb(23804)),
                        Status = getJsonElement(rel, ns + StringTable.bvb(23778)),
                        PrimaryType = rel.Elements(ns + StringTable.bvb(23785)).Elements(ns + StringTable.bvb(23767)).Any()
                            ? (rel.Element(ns + StringTable.bvb(23785)).Element(ns + StringTable.bvb(23767)).Value ?? string.Empty)
                            : null,
                        SecondaryTypes = rel.Descendants(ns + StringTable.bvb(23785)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23748))
                            .Select(t => new { Type = getJsonElement(t, ns + StringTable.bvb(23812)) }),
                        Date = getJsonElement(rel, ns + StringTable.bvb(23864)),
                        Country = getJsonElement(rel, ns + StringTable.bvb(23869)),
                        TotalTracks = rel.Elements(ns + StringTable.bvb(23845)).Elements(ns + StringTable.bvb(23825)).Any()
                            ? (rel.Element(ns + StringTable.bvb(23845)).Element(ns + StringTable.bvb(23825)).Value ?? string.Empty)
                            : null,
                        Media = rel.Descendants(ns + StringTable.bvb(23845)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23837)).Select(m => new
                        {
                            Format = getJsonElement(m, ns + StringTable.bvb(23923)),
                            Tracks = m.Descendants(ns + StringTable.bvb(23930)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23909)).Select(t => new
                            {
                                Number = getJsonElement(t, ns + StringTable.bvb(23915)),
                                Artists = t.Descendants(ns + StringTable.bvb(23890)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23872))
                                    .Elements(ns + StringTable.bvb(23884)).Select(a => new { Name = getJsonElement(a, ns + StringTable.bvb(23987)) })
                            })
                        })
                    }),
                    Genres = e.Descendants(ns + StringTable.bvb(23692)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23797))
                        .Select(g => new { Genre = getJsonElement(g, ns + StringTable.bvb(23992)) })
                });

                if (results != null)
                {
                    foreach (var item in results)
                    {
                        Recording recording = new Recording(FileName);
                        if (item.Title != null)
                            recording.TrackTitle = item.Title;
                        if (item.Id != null)
                            recording.Recording_MBID = item.Id;
                        if (item.Artist != null)
                            recording.Artists.Add(item.Artist);

                        if (item.Releases != null)
                        {
                            foreach (var rel in item.Releases)
                            {
                                // Each release is constructed with the recording id, not the
                                // release id, which is set separately below.
                                Release release = new Release(item.Id);
                                if (rel.Title != null)
                                    release.Release_Title = rel.Title;
                                if (rel.Status != null)
                                    release.ReleaseStatus = rel.Status;
                                if (rel.Id != null)
                                    release.Release_MBID = rel.Id;
                                if (rel.PrimaryType != null)
                                    release.PrimaryType = rel.PrimaryType;
                                if (rel.SecondaryTypes != null)
                                    foreach (var st in rel.SecondaryTypes)
                                    {
                                        if (st.Type != null)
                                            release.SecondaryTypes.Add(st.Type);
                                    }
                                if (rel.Date != null)
                                {
                                    // A bare year such as 2004 parses directly. A full date such
                                    // as 2004-05-17 fails the int parse and leaves 0, and
                                    // getJsonDate then extracts the year 2004.
                                    int.TryParse(rel.Date, out release.ReleaseDate);
                                    if (release.ReleaseDate == 0)
                                        release.ReleaseDate = getJsonDate(rel.Date);
                                }
                                if (rel.Country != null)
                                    release.ReleaseCountry = rel.Country;
                                if (rel.TotalTracks != null)
                                    int.TryParse(rel.TotalTracks, out release.TotalTracks);
                                // Each medium overwrites ReleaseFormat, so the last medium's
                                // format wins. Likewise the last parsed track number wins, while
                                // track artists accumulate across all tracks, duplicates included.
                                if (rel.Media != null)
                                    foreach (var md in rel.Media)
                                    {
                                        if (md.Format != null)
                                            release.ReleaseFormat = md.Format;
                                        if (md.Tracks != null)
                                            foreach (var track in md.Tracks)
                                            {
                                                if (track.Number != null)
                                                    int.TryParse(track.Number, out release.TrackNumber);
                                                foreach (var ptrack in track.Artists)
                                                {
                                                    if (ptrack.Name != null)
                                                        release.SecondaryArtists.Add(ptrack.Name);
                                                }
                                            }
                                    }
                                recording.Releases.Add(release);
                            }

                            if (recording.Releases != null)
                            {
                                // Drops a release whose country is the empty string (null is
                                // kept), whose country equals a table value (compared in upper
                                // case), whose date is 0, whose status differs from a table value
                                // (compared in lower case), or whose format differs from a table
                                // value. A null status or format is kept.
                                recording.Releases.RemoveAll(
                                    x => x.ReleaseCountry == "" ||
                                    (x.ReleaseCountry != null && x.ReleaseCountry.ToUpper() == StringTable.bvb(23658)) ||
                                    x.ReleaseDate == 0 ||
                                    (x.ReleaseStatus != null && x.ReleaseStatus.ToLower() != StringTable.bvb(23661)) ||
                                    (x.ReleaseFormat != null && x.ReleaseFormat.ToUpper() != StringTable.bvb(23638)));
                            }
                        }

                        if (item.Genres != null)
                            foreach (var g in item.Genres)
                            {
                                if (g.Genre != null)
                                    recording.Genres.Add(g.Genre);
                            }

                        recordings.Add(recording);
                    }
                }

                dfail.DebugHandler(null, StringTable.bvb(9009), DebugInfo.Info, null);
                return;
            }

            // A marker in the response produces a placeholder holding only the caller's artist and
            // title, so the file still appears in the results.
            dfail.ErrorHandler(FileName, StringTable.bvb(9077), ErrorTypes.HashKey, DebugInfo.Info, null, false, response);
            Recording mr = new Recording(FileName);
            mr.Artists.Add(artist);
            mr.TrackTitle = title;
            recordings.Add(mr);
            return;
        }

        // An empty response is reported as missing song info and still yields a placeholder.
        dfail.ErrorHandler(FileName, StringTable.bvb(9106), ErrorTypes.SongInfoMissing, DebugInfo.Error, null, false, response);
        Recording missing = new Recording(FileName);
        missing.Artists.Add(artist);
        missing.TrackTitle = title;
        recordings.Add(missing);
    }

    /// <summary>
    /// Requires both title and album to be non-blank, so a failed fingerprint match ends here
    /// without adding anything. The search URL is built from serviceUrl without checking it.
    /// </summary>
    private void SearchRecordings(string FileName, string title, string album, string artist, bool fullinquiry,
        ref Recording rec, ref List<Recording> recordings)
    {
        if (string.IsNullOrWhiteSpace(title) || string.IsNullOrWhiteSpace(album))
            return;

        // album is appended through EscapeQuery, like title.
        string url = string.Concat(new string[]
        {
            serviceUrl, StringTable.bvb(8255), EscapeQuery(title), StringTable.bvb(8194), EscapeQuery(album),
            StringTable.bvb(8307), StringTable.bvb(8309), StringTable.bvb(8378), StringTable.bvb(8341), StringTable.bvb(8330)
        });
        // fullinquiry selects which of two fixed values follows the trailing parameter.
        url = string.Concat(url, StringTable.bvb(8475), fullinquiry ? StringTable.bvb(8453) : StringTable.bvb(8451));

        string response = MBHelper.DownloadString(url, null);

        // An empty response or one containing either marker string ends the search with a
        // placeholder. The placeholder is added only when the list exists.
        if (string.IsNullOrWhiteSpace(response) || response.Contains(StringTable.bvb(8456)) || response.Contains(StringTable.bvb(8547)))
        {
            if (string.IsNullOrWhiteSpace(response))
                dfail.ErrorHandler(FileName, StringTable.bvb(8557), ErrorTypes.SongInfoMissing, DebugInfo.Error, null, false, response);
            else
                dfail.ErrorHandler(FileName, StringTable.bvb(8698), ErrorTypes.HashKey, DebugInfo.Info, null, false, response);

            Recording mr = new Recording(FileName);
            mr.Artists.Add(artist);
            mr.TrackTitle = title;
            if (recordings == null)
                return;
            recordings.Add(mr);
            return;
        }

        dfail.DebugHandler(null, StringTable.bvb(24087), DebugInfo.Info, null);

        // A malformed body makes XDocument.Parse throw, which ExecuteLookup reports as a
        // connection error.
        XDocument doc = XDocument.Parse(response, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
        XNamespace ns = StringTable.bvb(24129);

        // Same deferred projection as in SearchReleases, with the release artist added. The query
        // is re-run each time it is enumerated, including by Count() below.
        var results = doc.Descendants(ns + StringTable.bvb(24228)).Select(e => new
        {
            Id = getJsonAttribute(e, StringTable.bvb(23997)),
            Title = getJsonElement(e, ns + StringTable.bvb(23968)),
            Artist = e.Elements(ns + StringTable.bvb(23974)).Elements(ns + StringTable.bvb(23956))
                .Elements(ns + StringTable.bvb(23936)).Elements(ns + StringTable.bvb(23943)).Any()
                ? (e.Element(ns + StringTable.bvb(23974)).Element(ns + StringTable.bvb(23956))
                    .Element(ns + StringTable.bvb(23936)).Element(ns + StringTable.bvb(23943)).Value ?? string.Empty)
                : null,
            Releases = e.Descendants(ns + StringTable.bvb(23948)).DefaultIfEmpty().Elements(ns + StringTable.bvb(24057)).Select(rel => new
            {
                Id = getJsonAttribute(rel, StringTable.bvb(24046)),
                Title = getJsonElement(rel, ns + StringTable.bvb(24017)),
                Status = getJsonElement(rel, ns + StringTable.bvb(24023)),
                Artist = rel.Elements(ns + StringTable.bvb(24030)).Elements(ns + StringTable.bvb(24012))
                    .Elements(ns + StringTable.bvb(23096)).Elements(ns + StringTable.bvb(23103)).Any()
                    ? (rel.Element(ns + StringTable.bvb(24030)).Element(ns + StringTable.bvb(24012))
                        .Element(ns + StringTable.bvb(23096)).Element(ns + StringTable.bvb(23103)).Value ?? string.Empty)
                    : null,
                PrimaryType = rel.Elements(ns + StringTable.bvb(23076)).Elements(ns + StringTable.bvb(23058)).Any()
                    ? (rel.Element(ns + StringTable.bvb(23076)).Element(ns + StringTable.bvb(23058)).Value ?? string.Empty)
                    : null,
                SecondaryTypes = rel.Descendants(ns + StringTable.bvb(23076)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23071))
                    .Select(t => new { Type = getJsonElement(t, ns + StringTable.bvb(23135)) }),
                Date = getJsonElement(rel, ns + StringTable.bvb(23155)),
                Country = getJsonElement(rel, ns + StringTable.bvb(23160)),
                TotalTracks = rel.Elements(ns + StringTable.bvb(23136)).Elements(ns + StringTable.bvb(23148)).Any()
                    ? (rel.Element(ns + StringTable.bvb(23136)).Element(ns + StringTable.bvb(23148)).Value ?? string.Empty)
                    : null,
                Media = rel.Descendants(ns + StringTable.bvb(23136)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23128)).Select(m => new
                {
                    Format = getJsonElement(m, ns + StringTable.bvb(23118)),
                    Tracks = m.Descendants(ns + StringTable.bvb(23221)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23200)).Select(t => new
                    {
                        Number = getJsonElement(t, ns + StringTable.bvb(23206)),
                        Artists = t.Descendants(ns + StringTable.bvb(23213)).DefaultIfEmpty().Elements(ns + StringTable.bvb(23195))
                            .Elements(ns + StringTable.bvb(23175)).Select(a => new { Name = getJsonElement(a, ns + StringTable.bvb(23182)) })
                    })
                })
            }),
            Genres = e.Descendants(ns + StringTable.bvb(24033)).DefaultIfEmpty().Elements(ns + StringTable.bvb(24042))
                .Select(g => new { Genre = getJsonElement(g, ns + StringTable.bvb(23283)) })
        });

        if (results != null)
        {
            // The album used for filtering comes from the first release of the caller's Recording,
            // not from the album found by fingerprint.
            string targetAlbum = null;
            if (rec != null && rec.Releases != null)
            {
                Release firstRelease = rec.Releases.FirstOrDefault();
                if (firstRelease != null)
                    targetAlbum = firstRelease.Release_Title;
            }

            bool filterByAlbum = false;
            if (!string.IsNullOrEmpty(targetAlbum))
            {
                // Keeps only items that have at least one release whose title matches the target
                // album. If none match, the unfiltered results are used and no release-level album
                // filter applies.
                var matching = results.Where(item => item != null && item.Releases != null
                    && item.Releases.Any(rel => SongInfoComparer.Matches(rel != null ? rel.Title : null, targetAlbum)));

                if (matching != null && matching.Count() > 0)
                {
                    filterByAlbum = true;
                    results = matching;
                }
            }

            foreach (var item in results)
            {
                // title is always non-blank here because of the check at entry, so every item must
                // match it to be kept.
                if (!string.IsNullOrEmpty(title) && !SongInfoComparer.Matches(item.Title, title))
                    continue;

                Recording recording = new Recording(FileName);
                if (item.Title != null)
                    recording.TrackTitle = item.Title;
                if (item.Id != null)
                    recording.Recording_MBID = item.Id;
                if (item.Artist != null)
                    recording.Artists.Add(item.Artist);

                if (item.Releases != null)
                {
                    foreach (var rel in item.Releases)
                    {
                        // With album filtering on, releases of a kept item whose titles do not
                        // match the album are skipped individually.
                        if (filterByAlbum && !SongInfoComparer.Matches(rel != null ? rel.Title : null, targetAlbum))
                            continue;

                        Release release = new Release(item.Id);
                        if (rel.Title != null)
                            release.Release_Title = rel.Title;
                        if (rel.Status != null)
                            release.ReleaseStatus = rel.Status;
                        if (rel.Id != null)
                            release.Release_MBID = rel.Id;
                        if (rel.PrimaryType != null)
                            release.PrimaryType = rel.PrimaryType;
                        if (rel.Artist != null)
                            release.ReleaseArtists.Add(rel.Artist);
                        if (rel.SecondaryTypes != null)
                            foreach (var st in rel.SecondaryTypes)
                            {
                                if (st.Type != null)
                                    release.SecondaryTypes.Add(st.Type);
                            }
                        if (rel.Date != null)
                        {
                            // Same year handling as in SearchReleases: an int parse first, then
                            // getJsonDate for full dates.
                            int.TryParse(rel.Date, out release.ReleaseDate);
                            if (release.ReleaseDate == 0)
                                release.ReleaseDate = getJsonDate(rel.Date);
                        }
                        if (rel.Country != null)
                            release.ReleaseCountry = rel.Country;
                        if (rel.TotalTracks != null)
                            int.TryParse(rel.TotalTracks, out release.TotalTracks);
                        if (rel.Media != null)
                            foreach (var md in rel.Media)
                            {
                                if (md.Format != null)
                                    release.ReleaseFormat = md.Format;
                                if (md.Tracks != null)
                                    foreach (var track in md.Tracks)
                                    {
                                        if (track.Number != null)
                                            int.TryParse(track.Number, out release.TrackNumber);
                                        foreach (var ptrack in track.Artists)
                                        {
                                            if (ptrack.Name != null)
                                                release.SecondaryArtists.Add(ptrack.Name);
                                        }
                                    }
                            }
                        recording.Releases.Add(release);
                    }

                    if (recording.Releases != null)
                    {
                        // Same removal rules as in SearchReleases, using this method's own table
                        // entries.
                        recording.Releases.RemoveAll(
                            x => x.ReleaseCountry == "" ||
                            (x.ReleaseCountry != null && x.ReleaseCountry.ToUpper() == StringTable.bvb(23641)) ||
                            x.ReleaseDate == 0 ||
                            (x.ReleaseStatus != null && x.ReleaseStatus.ToLower() != StringTable.bvb(23644)) ||
                            (x.ReleaseFormat != null && x.ReleaseFormat.ToUpper() != StringTable.bvb(23621)));

                        // Keeps the first release for each pair of title and track count, in the
                        // order they were added. Example: two 12-track releases titled "A" from
                        // different countries collapse to one.
                        List<Release> distinctReleases = new List<Release>();
                        foreach (var group in recording.Releases.GroupBy(x => new { x.Release_Title, x.TotalTracks }))
                            distinctReleases.Add(group.First());
                        recording.Releases = distinctReleases;
                    }

                    // Orders the surviving releases with RelDateComparer after filtering and
                    // de-duplication.
                    recording.Releases.Sort(new RelDateComparer());
                }

                if (item.Genres != null)
                    foreach (var g in item.Genres)
                    {
                        if (g.Genre != null)
                            recording.Genres.Add(g.Genre);
                    }

                // A recording is added even when all of its releases were filtered out.
                recordings.Add(recording);
            }
        }

        dfail.DebugHandler(null, StringTable.bvb(24238), DebugInfo.Info, null);
    }

    /// <summary>
    /// Returns null when debugging, on an empty response or on either marker string. It returns ""
    /// when no artist name matches. Otherwise it returns the id of the first artist whose name
    /// equals artistName ignoring case; for "Queen", a result named "QUEEN" matches but "Queen +
    /// Guest" does not.
    /// </summary>
    private string FindArtistId(string artistName)
    {
        string response = "", artistId = "";

        if (DebugEnabled)
            return null;

        // Uses its own ApplicationContext rather than the shared MBHelper.
        ApplicationContext context = new ApplicationContext();
        try
        {
            string url = "";
            response = "";
            artistId = "";
            url = serviceUrl + StringTable.bvb(24274) + EscapeQuery(artistName);
            response = context.DownloadString(url, null);

            // An empty response means no id; a null response from DownloadString would throw at Contains.
            if (response == "")
                return null;

            if (response.Contains(StringTable.bvb(24271)) || response.Contains(StringTable.bvb(24358)))
                return null;

            XDocument doc = XDocument.Parse(response, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
            XNamespace ns = StringTable.bvb(24336);
            var artists = doc.Descendants(ns + StringTable.bvb(24435)).Select(e => new
            {
                Id = getJsonAttribute(e, StringTable.bvb(23288)),
                Name = getJsonElement(e, ns + StringTable.bvb(23291))
            });

            if (artists != null)
            {
                foreach (var a in artists)
                {
                    if (a.Id != null && a.Name != null && a.Name.ToLower().Equals(artistName.ToLower()))
                    {
                        artistId = a.Id;
                        break;
                    }
                }
            }

            return artistId;
        }
        catch (WebException ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Two requests: the first finds a recording reference by artist id and title, the second
    /// fetches that reference and returns the first non-empty link attribute. It returns null on
    /// null input, debug mode, no artist id, empty responses, markers or other non-web errors.
    /// </summary>
    public string FindRecordingId(string artist, string title)
    {
        string artistId = "", recordingRef = "";

        if (artist == null || title == null)
            return null;

        string response = "";
        string url = "";
        ApplicationContext context = new ApplicationContext();
        try
        {
            artist = artist.Trim();
            title = title.Trim();
            artistId = FindArtistId(artist);

            // An empty id from FindArtistId (no exact name match) is not null, so the search still
            // runs with it.
            if (DebugEnabled || artistId == null)
                return null;

            url = string.Concat(new string[] { serviceUrl, StringTable.bvb(24442), artistId, StringTable.bvb(24411), context.EscapeQuery(title) });
            url += StringTable.bvb(24498);
            url += StringTable.bvb(24491);
            response = context.DownloadString(url, null);

            if (response == "")
                return null;

            if (response.Contains(StringTable.bvb(24471)))
                return null;

            XDocument doc = XDocument.Parse(response, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
            XNamespace ns = StringTable.bvb(24449);
            var items = doc.Descendants(ns + StringTable.bvb(24548)).Select(e => new { Value = getJsonAttribute(e, StringTable.bvb(23652)) });

            if (items != null)
            {
                // Overwrites on every non-empty value, so the reference comes from the last
                // matching element. With none, it stays "" and the second URL is built with an
                // empty reference.
                foreach (var item in items)
                {
                    if (item.Value != null && item.Value != "")
                        recordingRef = item.Value;
                }
            }

            url = serviceUrl + StringTable.bvb(24530) + recordingRef + StringTable.bvb(24525);
            response = context.DownloadString(url, null);

            if (response == "")
                return null;

            // Besides the marker checked above, a second marker string also ends the search.
            if (response.Contains(StringTable.bvb(24471)) || response.Contains(StringTable.bvb(23608)))
                return null;

            doc = XDocument.Parse(response, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
            ns = StringTable.bvb(24449);
            var links = doc.Descendants(ns + StringTable.bvb(23599)).Select(e => new { Link = getJsonAttribute(e, StringTable.bvb(23655)) });

            if (links != null)
            {
                foreach (var link in links)
                {
                    if (link.Link != null && link.Link != "")
                        return link.Link;
                }
            }

            return null;
        }
        catch (WebException ex)
        {
            throw ex;
        }
        catch (Exception ex)
        {
            Console.WriteLine(StringTable.bvb(23575) + ex.ToString());
            return null;
        }
    }

    #region SupportMethods

    /// <summary>
    /// Returns the list stored under the given key of the given object.
    /// </summary>
    private ArrayList getJson(object o, string key)
    {
        // Returns null when o is not a Hashtable, lacks the key, or holds a non-list value under
        // it.
        Hashtable JSON = o as Hashtable;

        if (JSON == null || !JSON.ContainsKey(key))
            return null;
        return JSON[key] as ArrayList;
    }

    /// <summary>
    /// Returns the value of the given named attribute of the given element.
    /// </summary>
    private string getJsonAttribute(XElement e, XName x)
    {
        // An existing attribute's Value is never null, so the attribute's text is returned as is.
        return ((e.Attribute(x).Value != null) ? e.Attribute(x).Value : string.Empty);
    }

    /// <summary>
    /// Returns the value of the first child of the given element with the given name.
    /// </summary>
    private string getJsonElement(XElement e, XName x)
    {
        // Returns null when no such child exists. Otherwise it returns the first child's Value,
        // which is the concatenated text of all its descendants.
        if (e.Elements(x).ToArray().Length == 0)
            return null;

        return (e.Element(x).Value != null) ? e.Element(x).Value : string.Empty;
    }

    /// <summary>
    /// Used to get the year out of a date, found in release field.
    /// </summary>
    private int getJsonDate(string Date)
    {
        // Returns 0 when the text does not parse as a date under the current culture, otherwise
        // the four-digit year.
        int Year = 0;

        DateTime fe;
        if (DateTime.TryParse(Date, out fe))
        {
            int.TryParse(fe.Year.ToString(), out Year);
        }

        return Year;
    }

    /// <summary>
    /// Applies five replacements from StringTable in order, so each step sees the output of the
    /// previous ones. A null query is returned unchanged.
    /// </summary>
    private string EscapeQuery(string query)
    {
        if (query != null)
            return query.Replace(StringTable.bvb(23566), "").Replace(StringTable.bvb(23664), "")
                .Replace(StringTable.bvb(23666), StringTable.bvb(23668))
                .Replace(StringTable.bvb(23672), StringTable.bvb(23674))
                .Replace(StringTable.bvb(23678), StringTable.bvb(23648));
        return query;
    }

    #endregion

    /// <summary>
    /// One parsed fingerprint candidate. SelectBestResult reads only Score and ReleaseName, and
    /// FindBestMatch copies Title, Artist and ReleaseName out of the winner.
    /// </summary>
    private class SearchResult
    {
        public int Score { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Filled from the recording itself, while ReleaseName comes from its first group. Only
        /// ReleaseName reaches the album output.
        /// </summary>
        public string Album { get; set; }
        public string Artist { get; set; }
        public string ReleaseName { get; set; }
    }
}
