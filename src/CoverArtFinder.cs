/*
 * Finds a cover image URL for an artist and track, optionally within an album. ResolveCoverUrl
 * first gets an artist id from an XML search response through FindArtistId. It then has
 * SearchReleaseIds fill primaryIds and secondaryIds, and passes each id to QueryCover, which reads
 * a JSON response, until one returns a non-empty URL. Every request goes through DownloadString,
 * and FindArtistId, QueryCover and DownloadString return null on exceptions instead of throwing.
 * The isBusy flag and the two id lists are instance state, so one instance runs one lookup at a
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Procurios.Public;

internal partial class CoverArtFinder {

    /// <summary>
    /// Set for the whole of ResolveCoverUrl, so a call that arrives while a lookup runs gets null
    /// at once and does not share the id lists.
    /// </summary>
    private bool isBusy;

    /// <summary>
    /// Filled by SearchReleaseIds for the current lookup and emptied before ResolveCoverUrl returns, so each call
    /// starts with empty lists.
    /// </summary>
    private List<string> primaryIds;
    /// <summary>
    /// Read only when no primary id gives a cover, and passed to QueryCover with primary set to
    /// false so the request uses the other URL segment.
    /// </summary>
    private List<string> secondaryIds;

#region Private API ID's

    /// <summary>
    /// Static, so the value is read from StringTable.bvb(6386) on the first ApiToken access and
    /// then shared by every instance.
    /// </summary>
    static string apiToken;
    string ApiToken {
        get {
            if (apiToken == null) {
                apiToken = StringTable.bvb(6386);
            }
            return apiToken;
        }
    }

#endregion Private API ID's

    public CoverArtFinder() {
        primaryIds = new List<string>();
        secondaryIds = new List<string>();
    }

    /// <summary>
    /// Passes a null album, so the lookup is done as a single track.
    /// </summary>
    public string SearchCover(
        string artist,
        string track) {
        return ResolveCoverUrl(null, artist, track);
    }

    /// <summary>
    /// </summary>
    /// <param name="album">use null for single track</param>
    /// <param name="artist"></param>
    /// <param name="track"></param>
    /// <returns>the cover url found, or null if there is no match</returns>
    public string ResolveCoverUrl(
        string album,
        string artist,
        string track) {

        // Album may be null, but an empty artist or track ends the call before any state changes.
        if (isBusy || string.IsNullOrEmpty(artist) || string.IsNullOrEmpty(track)) {
            return null;
        }

        isBusy = true;
        string artistId = FindArtistId(artist);
        // The flag must be cleared on this early return, or every later call would return null at
        // the guard above.
        if (string.IsNullOrEmpty(artistId)) {
            isBusy = false;
            return null;
        }

        SearchReleaseIds(track, artistId, album);

        string result = null;

        // The loop stops at the first non-empty URL, so result stays null or empty only if every
        // primary id fails.
        foreach (string s in primaryIds) {
            result = QueryCover(s, true);
            if (!string.IsNullOrEmpty(result)) {
                break;
            }
        }

        // Secondary ids are tried in list order, and only after all primary ids fail. For example,
        // with two primary ids that both give null, the first secondary id is queried next.
        if (string.IsNullOrEmpty(result)) {
            foreach (string s in secondaryIds) {
                result = QueryCover(s, false);
                if (!string.IsNullOrEmpty(result)) {
                    break;
                }
            }
        }

        // The lists are cleared before isBusy is released, so the next lookup cannot see this
        // lookup's ids.
        primaryIds.Clear();
        secondaryIds.Clear();
        isBusy = false;
        return result;
    }

    /// <summary>
    /// </summary>
    /// <param name="artist">artist name</param>
    /// <returns>the id of the matching artist</returns>
    private string FindArtistId(string artist) {
        if (string.IsNullOrEmpty(artist)) {
            return null;
        }

        try {
            XmlAlbumContext context = new XmlAlbumContext();
            context.owner = this;
            // The artist is escaped with Uri.EscapeDataString, so spaces or '&' in a name stay
            // inside a single query value.
            string url = string.Format(StringTable.bvb(6370), ApiToken, Uri.EscapeDataString(artist));
            string response = DownloadString(url);
            // A response that contains the marker string from StringTable.bvb(6347) is treated
            // like an empty response.
            if (string.IsNullOrEmpty(response) || response.Contains(StringTable.bvb(6347))) {
                return null;
            }
            XDocument document = XDocument.Parse(response, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
            // The namespace comes from an attribute on the root and is stored in the context, so
            // the descendant and element lookups match the names qualified by it.
            context.ResultNamespace = GetAttributeValue(StringTable.bvb(6453), document.Root);
            // Select is lazy, so each entry is built while the loop runs, and the loop returns at
            // the first match in document order.
            IEnumerable<Triple<string, string, IEnumerable<Wrapper<string>>>> entries =
              document.Descendants(context.ResultNamespace + StringTable.bvb(6459))
                .Select(context.CreateAlbumEntry);
            foreach (var entry in entries) {
                // An entry without an id is skipped even if its name matches, because only the id
                // can be returned.
                if (string.IsNullOrEmpty(entry.First)) {
                    continue;
                }
                if (NamesMatch(entry.Second, artist)) {
                    return entry.First;
                }
                // When the main name does not match, the names under the entry are checked. Any
                // one of them that matches makes this entry's id the result.
                if (entry.Third != null) {
                    foreach (var release in entry.Third) {
                        if (NamesMatch(release.Value, artist)) {
                            return entry.First;
                        }
                    }
                }
            }
        } catch (WebException ) {
            return null;
        } catch (Exception ) {
            return null;
        }
        return null;
    }

    /// <summary>
    /// A null candidate matches only a null name, and a null name matches any non-null candidate.
    /// Otherwise both strings are normalized and compared with the invariant culture, ignoring
    /// case.
    /// </summary>
    private bool NamesMatch(
        string candidate,
        string name) {
        if (candidate == null) {
            return name == null;
        }
        if (name == null) {
            return true;
        }
        return NormalizeName(candidate).Equals(NormalizeName(name), StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Every occurrence of one character is replaced by another, so names that differ only in that
    /// character compare equal.
    /// </summary>
    private string NormalizeName(string e) {
        return e.Replace((char)ValueProvider.bvf(31), (char)ValueProvider.bvf(26));
    }

    private string GetElementValue(
        XName e,
        XElement x) {
        XElement y = x.Element(e);
        if (y != null) {
            return y.Value;
        }
        return null;
    }

    private string GetAttributeValue(
        XName e,
        XElement x) {
        XAttribute y = x.Attribute(e);
        if (y != null) {
            return y.Value;
        }
        return null;
    }

    private string CleanTitle(string e) {
        // Lowercasing comes first because string.Replace is ordinal and case-sensitive, so the
        // removal strings below are matched against lowercased text.
        e = e.ToLowerInvariant();
        e = StripBracketed(e);

        string[] x = {StringTable.bvb(6542), StringTable.bvb(6640), StringTable.bvb(6642), StringTable.bvb(6644), StringTable.bvb(6646), StringTable.bvb(6642), StringTable.bvb(6648), StringTable.bvb(6650), StringTable.bvb(6627)};
        string y;
        // Each removal works on the result of the one before it, so removing one string can expose
        // text that a later string then removes.
        for (int i = 0; i < x.Length; ++i) {
            y = x[i];
            e = e.Replace(y, "");
        }

        e = e.Replace(StringTable.bvb(6632), StringTable.bvb(6635));
        return e.Trim();
    }

    private string StripBracketed(string e) {
        return System.Text.RegularExpressions.Regex.Replace(e, StringTable.bvb(6637),"").Trim();
    }

    private string QueryCover(
        string id,
        bool primary) {
        try {
            // The primary flag picks the first format argument, and the id is placed in the
            // second.
            string url = string.Format(StringTable.bvb(6623), (primary ? StringTable.bvb(5675) : StringTable.bvb(5667)), id);

            string response = DownloadString(url);
            if (string.IsNullOrEmpty(response) || response.Contains(StringTable.bvb(5657))) {
                return null;
            }

            bool success = false;
            // JsonDecode reports a parse failure through success. The casts below expect JSON
            // objects as Hashtable and arrays as ArrayList.
            object decoded = JSON.JsonDecode(response, ref success);
            if (!success) {
                return null;
            }
            Hashtable root = decoded as Hashtable;
            if (root == null) {
                return null;
            }
            // Only the first element of the results array is used. Any missing or wrongly typed
            // level on the way returns null.
            ArrayList results = root[StringTable.bvb(5635)] as ArrayList;
            if (results == null || results.Count == 0) {
                return null;
            }
            Hashtable firstResult = results[0] as Hashtable;
            if (firstResult == null) {
                return null;
            }
            Hashtable images = firstResult[StringTable.bvb(5642)] as Hashtable;
            if (images == null) {
                return null;
            }
            // The second image key is used only when the first is missing, is not a string or is
            // empty.
            string cover = images[StringTable.bvb(5749)] as string;
            if (string.IsNullOrEmpty(cover)) {
                cover = images[StringTable.bvb(5755)] as string;
            }
            return cover;
        } catch (InvalidCastException ) {
            return null;
        } catch (WebException ) {
            return null;
        } catch (Exception ) {
            return null;
        }

    }

    /// <summary>
    /// Returns the whole response body as text, or null for an empty URL or any failure. HTTP error
    /// statuses also give null, because GetResponse throws WebException for them.
    /// </summary>
    private string DownloadString(
        string url) {
        if (string.IsNullOrEmpty(url)) {
            return null;
        }

        try {
            // A URL whose scheme does not create an HttpWebRequest gives null here.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            if (request == null) {
                return null;
            }

            request.Referer = StringTable.bvb(5729);
            request.UserAgent = StringTable.bvb(5698);
            // HttpWebRequest.Timeout is in milliseconds.
            request.Timeout = ValueProvider.bvf(34);
            string content = null;

            using (Stream stream = request.GetResponse().GetResponseStream())
            using (StreamReader reader = new StreamReader(stream)) {
                content = reader.ReadToEnd();
            }
            return content;
        }
        catch (WebException ) {
            return null;
        } catch (Exception ) {
            return null;
        }
    }

    /// <summary>
    /// The wrapped value is null when the element lacks the attribute.
    /// </summary>
    private Wrapper<string> CreateNameEntry(
        XElement e) {
        return new Wrapper<string>(
            GetAttributeValue(StringTable.bvb(5809), e)
        );
    }

    /// <summary>
    /// Carries the namespace read from the response root into the Select delegate, and uses owner
    /// to reach the finder's private helpers.
    /// </summary>
    private sealed class XmlAlbumContext {

        public XNamespace ResultNamespace;
        public CoverArtFinder owner;

        internal Triple<string, string, IEnumerable<Wrapper<string>>> CreateAlbumEntry(
            XElement e) {
            // First is the attribute value that FindArtistId returns as the id, Second is a child
            // element's text, and Third is a lazy sequence of name entries from the descendants.
            return new Triple<string, string, IEnumerable<Wrapper<string>>>(
                owner.GetAttributeValue(StringTable.bvb(5819), e),
                owner.GetElementValue(ResultNamespace + StringTable.bvb(5822), e),
                e.Descendants(ResultNamespace + StringTable.bvb(5795)).Select(owner.CreateNameEntry)
            );
        }
    }

    /// <summary>
    /// Builds entries from four values: two attributes, one element text, and a lazy sequence of
    /// Trio values made by CreateDiscEntry from descendants, each holding one attribute and two
    /// element texts.
    /// </summary>
    private sealed class XmlReleaseContext {

        public CoverArtFinder owner;
        public XNamespace resultNamespace;

        internal Quad<string, string, string, IEnumerable<Trio<string, string, string>>> CreateReleaseEntry(
            XElement e) {
            return new Quad<string, string, string, IEnumerable<Trio<string, string, string>>>(
                owner.GetAttributeValue(StringTable.bvb(5801), e),
                owner.GetAttributeValue(StringTable.bvb(5804), e),
                owner.GetElementValue(resultNamespace + StringTable.bvb(5777), e),
                e.Descendants(resultNamespace + StringTable.bvb(5783)).Select(CreateDiscEntry)
            );
        }

        internal Trio<string, string, string> CreateDiscEntry(
            XElement e) {
            return new Trio<string, string, string>(
                owner.GetAttributeValue(StringTable.bvb(5791), e),
                owner.GetElementValue(resultNamespace + StringTable.bvb(5762), e),
                owner.GetElementValue(resultNamespace + StringTable.bvb(5768), e)
            );
        }
    }
}
