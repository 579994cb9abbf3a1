/*
 * Ranks and reorders music tag lookup results against a query title, artist and album. Each
 * instance is one result holding title, artist, album, several other strings, integer keys and a
 * three-element score array; OrderSystem fills that array with title, artist and album similarity
 * after normalizing both sides through LoginSystem. ResetSystem and StartSystem sort result lists
 * by those scores and then by three integer keys. ValidateSystem treats the first list entry as
 * the current best, so it expects an already ranked list, and applies ordered fallback rules that
 * move a better-fitting result to the front, using ChangeSystem to normalize, ConcatSystem to
 * match substrings either way and VerifySystem to swap an instrumental hit for its vocal
 * counterpart. A static part keeps a shared list of source entries synced with application
 * settings, and the Pool methods wrap string helpers behind object parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

using Newtonsoft.Json;

using MusicTag.Consumers;
using MusicTag.Filter;
using MusicTag.Items;

using MusicTagWinApp.Configurations;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Web;
using MusicTagWinApp.Common;

namespace MusicTagWinApp.Common
{
    /// <summary>
    /// Instances are plain mutable holders: every setter stores its argument unchanged and every
    /// getter returns the stored value, so no validation happens at assignment time.
    /// </summary>
    class WrapperResolver
    {
        /// <summary>
        /// Shared source table, one SourceItem per SOURCE value, each built with one int and two
        /// bool arguments; the static constructor hands this exact instance to
        /// SourceItem.JsonToSourceItemList together with the saved setting, and CalcSystem returns
        /// the same instance, so a change made by any caller is seen by all others.
        /// </summary>
        static readonly List<SourceItem> 对象快照 = new List<SourceItem> 
        {
            new SourceItem(SOURCE.Music163, 0, true, false),
            new SourceItem(SOURCE.QQ, 1, true, false),
            new SourceItem(SOURCE.ITunes, 3, false, false),
            new SourceItem(SOURCE.Kuwo, 3, false, false),
            new SourceItem(SOURCE.Brainz, 4, false, true),
            new SourceItem(SOURCE.Vgmdb, 5, false, true),
        };

        /// <summary>
        /// Returns the shared list itself rather than a copy, so CreateSystem later serializes
        /// whatever state callers have left in it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static List<SourceItem> CalcSystem() => 对象快照;

        /// <summary>
        /// The ordering rule belongs to SourceItem.GetSortedSourceItemList; this method only feeds
        /// it the shared list.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static List<SourceItem> PatchSystem() =>
            (SourceItem.GetSortedSourceItemList(CalcSystem()));

        /// <summary>
        /// Runs once, before the first static member access or instance creation, so the saved
        /// setting has already been applied by the time any caller reads the shared list.
        /// </summary>
        static WrapperResolver()
        {
            SourceItem.JsonToSourceItemList(Settings.Default.CombTagsInfo_SourceItemList, CalcSystem());
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void CreateSystem() {
            // Json.NET serializes the current contents of the shared list, including any changes
            // callers made through CalcSystem.
            string param = JsonConvert.SerializeObject(CalcSystem());
            // Only the in-memory setting value is assigned at this point.
            Settings.Default.CombTagsInfo_SourceItemList = param;
        }

        /// <summary>
        /// Scores by index: 0 is title, 1 is artist, 2 is album, as written by OrderSystem. The
        /// sort comparers read indexes 0 to 2 and ValidateSystem tests them against 0.8 and 0.5;
        /// readonly fixes only the reference, while the elements are overwritten in place.
        /// </summary>
        readonly private float[] 数组快照;

        private SOURCE m_ProcResolver;
        private string m_TokenParser;
        private string serviceParser;
        private string m_ProductParser;
        private string m_InterpreterParser;
        private string m_ContainerParser;
        private string adapterParser;
        private string m_ResolverParser;
        /// <summary>
        /// Extra text handed to OrderSystem as its alternate title input and combined with Title
        /// through RuleResolver.CreateAlgo to build the full title that ValidateSystem compares
        /// with the query.
        /// </summary>
        private string m_ParserParser;
        private int _DispatcherParser;
        private int m_MerchantParser;
        private string identifierParser;
        private string m_ParamsParser;
        private PublisherDatabaseItem m_AlgoParser;
        private MappingParser m_SystemParser;
        private string m_DatabaseParser;
        private string m_InfoParser;
        private int m_AuthenticationParser;
        /// <summary>
        /// Read through StopDatabase: third tie-breaker in the sorts, smaller first, and only
        /// results where it is zero enter ValidateSystem's candidate lists.
        /// </summary>
        private int m_BroadcasterParser;
        /// <summary>
        /// Read through AwakeDatabase: second tie-breaker, smaller first; ValidateSystem groups
        /// results by this value being below 1, below 2 or exactly 2.
        /// </summary>
        private int m_FactoryParser;
        /// <summary>
        /// Read through CreateDatabase: first tie-breaker after the three scores, with lower values
        /// sorting earlier.
        /// </summary>
        private int _AdvisorParser;

        /// <summary>
        /// Returns the array by reference, which is how DeleteSystem's writes through OrderSystem
        /// end up in this instance and how the comparers see them.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public float[] WriteSystem() => 数组快照;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void InvokeSystem(SOURCE v) { m_ProcResolver = v; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public SOURCE CloneSystem() => m_ProcResolver;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ViewSystem(string config) { m_TokenParser = config; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string RateSystem() => m_TokenParser;

        public string Title
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return serviceParser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { serviceParser = value; }
        }

        public string Artist
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return m_ProductParser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { m_ProductParser = value; }
        }

        public string Album
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return m_InterpreterParser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { m_InterpreterParser = value; }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ReadDatabase(string instance) { m_ContainerParser = instance; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string DestroyDatabase() => m_ContainerParser;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void PushDatabase(string def) { adapterParser = def; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string InterruptDatabase() => adapterParser;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void PostDatabase(string v) { m_ResolverParser = v; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string ReflectDatabase() => m_ResolverParser;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void CallDatabase(string asset) { m_ParserParser = asset; }

        /// <summary>
        /// The value returned here is the extra text, used both as OrderSystem's alternate title
        /// input and as the first argument of RuleResolver.CreateAlgo throughout ValidateSystem.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string CancelDatabase() => m_ParserParser;

        public int Track
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _DispatcherParser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { _DispatcherParser = value; }
        }

        public int Disc
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return m_MerchantParser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { m_MerchantParser = value; }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void CollectDatabase(string key) { identifierParser = key; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string MoveDatabase() => identifierParser;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SetDatabase(string info) { m_ParamsParser = info; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string MapDatabase() => m_ParamsParser;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void EnableDatabase(PublisherDatabaseItem task) { m_AlgoParser = task; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PublisherDatabaseItem NewDatabase() => m_AlgoParser;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SortDatabase(MappingParser key) { m_SystemParser = key; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public MappingParser GetDatabase() => m_SystemParser;

        public string Comment
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return m_DatabaseParser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { m_DatabaseParser = value; }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void PopDatabase(string task) { m_InfoParser = task; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string CompareDatabase() => m_InfoParser;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void VisitDatabase(int row_res) { m_AuthenticationParser = row_res; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public int SearchDatabase() => m_AuthenticationParser;

        /// <summary>
        /// Stores the value that the sorts use as their last tie-breaker and that ValidateSystem
        /// requires to be zero for candidates.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void IncludeDatabase(int end_value) { m_BroadcasterParser = end_value; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public int StopDatabase() => m_BroadcasterParser;

        /// <summary>
        /// Stores the value used as the second tie-breaker and as ValidateSystem's grouping key.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void QueryDatabase(int def_High) { m_FactoryParser = def_High; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public int AwakeDatabase() => m_FactoryParser;

        /// <summary>
        /// Stores the value used as the first tie-breaker after the scores.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void DeleteDatabase(int index_init) { _AdvisorParser = index_init; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public int CreateDatabase() => _AdvisorParser;

        /// <summary>
        /// Scores this result against a query: asset is the query title, col the query artist and
        /// consumer the query album. The candidate side is this instance's Title, Artist, Album and
        /// extra text, and the three results are written into this instance's score array.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void DeleteSystem(string asset, string col, string consumer)
        {
            OrderSystem(asset, col, consumer, Title, Artist, Album, CancelDatabase(), WriteSystem());
        }

        /// <summary>
        /// Computes the three scores into pol6[0..2] in place, so pol6 needs at least three slots.
        /// The query strings come in as config, col and field; the candidate strings come in as
        /// ivk2, cfg3, cust4 and v5.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void OrderSystem(string config, string col, string field, 
            string ivk2, string cfg3, string cust4, string v5, float[] pol6)
        {

            // Null candidate fields become empty strings so the concatenations and normalization
            // below never see null; the extra text is also trimmed.
            string title;
            if (ivk2 != null) { title = ivk2; }
            else { title = ""; }

            string artist = (cfg3 ?? "");
            string album = (cust4 ?? "");
            string extra = (v5 ?? "").Trim();

            string artistTitle = "", artistExtra = "", bareTitle = "", bareExtra = "";
            // With a blank query artist there is nothing to score the candidate artist against, so
            // the candidate artist is folded into title variants instead.
            if (string.IsNullOrWhiteSpace(col)) {
                string baseTitle = title;
                string baseExtra = extra;
                bareTitle = baseTitle;

                // Example: title "Song", artist "Band" gives title "Song Band", artistTitle "Band
                // Song" and bareTitle "Song"; after LoginSystem strips whitespace they become
                // "SongBand", "BandSong" and "Song".
                title = baseTitle + " " + artist;
                artistTitle = artist + " " + baseTitle;
                // Extra variants are built only when the extra text has visible characters;
                // otherwise bareExtra and artistExtra stay empty and the scoring loop skips them.
                if (!string.IsNullOrWhiteSpace(baseExtra)) {
                    bareExtra = baseExtra;
                    extra = baseExtra + " " + artist;
                    artistExtra = artist + " " + baseExtra;
                }

                // Clearing the artist means that, once whitespace is stripped, the artist score
                // compares two empty strings.
                artist = "";
            }

            // Slot layout: 0 is query title, 1 candidate title, 2 query artist, 3 candidate
            // artist, 4 query album, 5 candidate album, and 6 to 10 are alternate title forms.
            // LoginSystem rewrites the array in place, which is why the scores below read from
            // configs rather than from the locals.
            string[] configs = { config, title, col, artist, field, album, extra, artistTitle, artistExtra, bareTitle, bareExtra };
            LoginSystem(configs);

            // The title score is the highest result from comparing the query title with the main
            // title and with each non-empty alternate; for example, 0.4 for the main title and 0.9
            // for artistTitle gives 0.9. Slot 6, the extra text, is tried whether or not the query
            // artist was blank.
            pol6[0] = ManagerResolver.RegisterIdentifier(configs[0], configs[1]);
            for (int p = 6; p <= 10; ++p) {
                if (!string.IsNullOrEmpty((string)configs[p])) {
                    pol6[0] = Math.Max(ManagerResolver.RegisterIdentifier(configs[0], configs[p]), pol6[0]);
                }
            }

            // The artist score uses ManagerResolver.DisableIdentifier, a different scorer from the
            // one used for title and album.
            pol6[1] = ManagerResolver.DisableIdentifier(configs[2], configs[3]);
            pol6[2] = ManagerResolver.RegisterIdentifier(configs[4], configs[5]);
        }

        /// <summary>
        /// Sorts in place with scores descending and then integer keys ascending. List.Sort is not
        /// stable, so entries that compare equal may change their relative order.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void ResetSystem(List<WrapperResolver> spec)
        {
            spec.Sort((WrapperResolver lhs, WrapperResolver rhs) => {
                float[] lhsScores, rhsScores;

                lhsScores = lhs.WriteSystem(); 
                rhsScores = rhs.WriteSystem();

                { 
                    // Scores are compared index by index, and the first difference decides: lhs
                    // {0.9, 0.2, 0.5} sorts before rhs {0.8, 1.0, 1.0} because index 0 already
                    // differs. Both arrays need at least three entries.
                    for (int index = 0; index < 3; ++index) {
                        if (lhsScores[index] < rhsScores[index]) { return 1; }
                        if (lhsScores[index] > rhsScores[index]) { return -1; }
                    }

                    // Full score ties are broken by CreateDatabase, then AwakeDatabase, then
                    // StopDatabase, each ascending.
                    if (lhs.CreateDatabase() < rhs.CreateDatabase()) { return -1; }
                    if (lhs.CreateDatabase() > rhs.CreateDatabase()) { return 1; }
                    if (lhs.AwakeDatabase() < rhs.AwakeDatabase()) { return -1; }
                    if (lhs.AwakeDatabase() > rhs.AwakeDatabase()) { return 1; }
                    if (lhs.StopDatabase() < rhs.StopDatabase()) { return -1; }
                    if (lhs.StopDatabase() > rhs.StopDatabase()) { return 1; }
                }
                return 0;
            });
        }

        /// <summary>
        /// res, second and role are the query title, artist and album. The method can only reorder
        /// caller2, and the only change it makes is moving one chosen result to the front, possibly
        /// twice when the final vocal check also fires.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void ValidateSystem(string res, string second, string role, List<WrapperResolver> caller2)
        {
            // An empty list is left untouched.
            if (caller2.Any())
            {
                // The query strings go through the same ChangeSystem normalization as every
                // candidate field, so substring and equality tests compare like with like; the
                // reassignment affects only these parameters.
                res = ChangeSystem(res);
                second = ChangeSystem(second);
                role = ChangeSystem(role);

                bool found = false;
                // best is the current front entry. Every promotion goes through ConnectSystem,
                // which puts the chosen result at index 0 and keeps the other entries in their
                // order.
                WrapperResolver best = caller2[0];

                // Branch for a non-empty query artist when the front result's artist score is
                // below 0.8. The passes below run in order, and each one runs only if no earlier
                // pass found a result.
                if (second.Any() && best.WriteSystem()[1] < 0.8) {
                    List<WrapperResolver> candidates = new List<WrapperResolver>();
                    List<WrapperResolver> strictCandidates = new List<WrapperResolver>();
                    List<WrapperResolver> artistCandidates = new List<WrapperResolver>();

                    // best is always first in candidates and artistCandidates, while
                    // strictCandidates gets best only if best passes the filter itself.
                    candidates.Add(best);
                    artistCandidates.Add(best);
                    foreach (WrapperResolver cont in caller2) {
                        // Only results whose StopDatabase is zero enter any of the three lists;
                        // candidates takes AwakeDatabase below 2 and the strict and artist lists
                        // take below 1.
                        if (cont.StopDatabase() == 0) {
                            if (cont.AwakeDatabase() < 2 && cont != best) {
                                candidates.Add(cont);
                            }
                            if (cont.AwakeDatabase() < 1)
                            {
                                strictCandidates.Add(cont);
                                if (cont != best)
                                {
                                    artistCandidates.Add(cont);
                                }
                            }
                        }
                    }
                    // Reorders candidates with the artist score first, so the later passes over
                    // candidates, and candidates[0], favor strong artist matches; best may no
                    // longer be first in candidates.
                    StartSystem(candidates);
                    
                    {
                        string bestTitle;
                        string bestFullTitle;
                        string bestArtist;
                        string bestAlbum;
                        // best's normalized fields are computed once here and reused by the later
                        // passes; the full title joins the extra text and the title through
                        // RuleResolver.CreateAlgo.
                        bestTitle = ChangeSystem(best.Title);
                        {
                            bestFullTitle = ChangeSystem(RuleResolver.CreateAlgo(best.CancelDatabase(), best.Title));
                            {
                                bestArtist = ChangeSystem(best.Artist);
                                {
                                    bestAlbum = ChangeSystem(best.Album);
                                    // Pass 1: the first candidate other than best whose artist
                                    // score is at least 0.8, whose full title overlaps the query
                                    // title and whose album overlaps the query album.
                                    foreach (WrapperResolver cont in candidates) {
                                        if ((cont != best) && (cont.WriteSystem()[1] >= 0.8))
                                        {
                                            string title = ChangeSystem(cont.Title);
                                            string fullTitle = ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title));
                                            string album = ChangeSystem(cont.Album);
                                            // ConcatSystem counts an empty string as a match, so
                                            // the explicit Any() checks keep an empty album or
                                            // query album from passing.
                                            if (ConcatSystem(fullTitle, res)
                                                && album.Any() && role.Any() && ConcatSystem(album, role))
                                            {
                                                {
                                                    WrapperResolver chosen;
                                                    // If the query is not instrumental but this
                                                    // candidate's title is, a vocal counterpart is
                                                    // looked up in the full list; when none exists, the
                                                    // candidate itself is used.
                                                    chosen = (!InstantiateSystem(res, title) ? cont : VerifySystem(caller2, cont));
                                                    if (chosen == (WrapperResolver)null) { chosen = cont; }
                                                    ConnectSystem(caller2, chosen);
                                                }
                                                found = true;
                                                // The break makes the earliest qualifying candidate
                                                // win, so candidate order decides ties.
                                                break;
                                            }
                                        }
                                    }

                                    // Pass 2: the same as pass 1 but with no album requirement.
                                    if (!found) {
                                        foreach (WrapperResolver cont in candidates) {
                                            if ((cont != best) && (cont.WriteSystem()[1] >= 0.8))
                                            {
                                                string title = ChangeSystem(cont.Title);
                                                if (ConcatSystem(ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title)), res))
                                                {
                                                    {
                                                        WrapperResolver chosen;
                                                        chosen = (!InstantiateSystem(res, title) ? cont : VerifySystem(caller2, cont));
                                                        if (chosen == (WrapperResolver)null) { chosen = cont; }
                                                        ConnectSystem(caller2, chosen);
                                                    }
                                                    found = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // Pass 3, taken only when best has an album: searches the full
                                    // list for a result with AwakeDatabase exactly 2, which the
                                    // candidate lists leave out, and requires an exact album and
                                    // artist match. An instrumental mismatch rejects the result
                                    // rather than swapping it.
                                    if (!found
                                        && bestAlbum.Any())
                                    {
                                        foreach (WrapperResolver cont in caller2) {
                                            if (cont != best
                                                && cont.AwakeDatabase() == 2)
                                            {
                                                string title = ChangeSystem(cont.Title);
                                                {
                                                    string fullTitle = ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title));
                                                    {

                                                        string artist = ChangeSystem(cont.Artist);
                                                        string album = ChangeSystem(cont.Album);
                                                        if (album.Any() 
                                                            && album == role && artist == second
                                                            && ConcatSystem(fullTitle, res)
                                                            && !InstantiateSystem(res, title))
                                                        {
                                                            {
                                                                ConnectSystem(caller2, cont);
                                                            }
                                                            found = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Pass 4: AwakeDatabase below 2, album overlap instead of
                                    // equality, exact artist match, and title overlap.
                                    if (!found
                                        && bestAlbum.Any())
                                    {
                                        foreach (WrapperResolver cont in caller2) {
                                            if (cont != best
                                                && cont.AwakeDatabase() < 2)
                                            {
                                                string title = ChangeSystem(cont.Title);
                                                {
                                                    string fullTitle = ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title));
                                                    {
                                                        string artist = ChangeSystem(cont.Artist);
                                                        string album = ChangeSystem(cont.Album);
                                                        if (album.Any()
                                                            && ConcatSystem(album, role)
                                                            && artist == second
                                                            && ConcatSystem(fullTitle, res)
                                                            && !InstantiateSystem(res, title))
                                                        {
                                                            {
                                                                ConnectSystem(caller2, cont);
                                                            }
                                                            found = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Pass 5 iterates candidates including best and requires
                                    // artist, title and album overlap; if best itself qualifies,
                                    // ConnectSystem leaves it at the front.
                                    if (!found
                                        && bestAlbum.Any())
                                    {
                                        foreach (WrapperResolver cont in candidates) {
                                            if (ConcatSystem(ChangeSystem(cont.Artist), second))
                                            {
                                                string title = ChangeSystem(cont.Title);
                                                string fullTitle = ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title));
                                                {
                                                    string album = ChangeSystem(cont.Album);
                                                    if (album.Any()
                                                        && ConcatSystem(fullTitle, res)
                                                        && ConcatSystem(album, role))
                                                    {
                                                        {
                                                            WrapperResolver chosen;
                                                            chosen = (!InstantiateSystem(res, title) ? cont : VerifySystem(caller2, cont));
                                                            if (chosen == (WrapperResolver)null) { chosen = cont; }
                                                            ConnectSystem(caller2, chosen);
                                                        }
                                                        found = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Pass 6: artist and title overlap are enough, with no album
                                    // test, over best plus the results whose AwakeDatabase is
                                    // below 1.
                                    if (!found) {
                                        foreach (WrapperResolver cont in artistCandidates) {
                                            if (ConcatSystem(ChangeSystem(cont.Artist), second)
                                                && ConcatSystem(ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title)), res))
                                            {
                                                string title = ChangeSystem(cont.Title);
                                                {
                                                    WrapperResolver chosen;
                                                    chosen = (!InstantiateSystem(res, title) ? cont : VerifySystem(caller2, cont));
                                                    if (chosen == (WrapperResolver)null) { chosen = cont; }
                                                    ConnectSystem(caller2, chosen);
                                                }
                                                found = true;
                                                break;
                                            }
                                        }
                                    }
                                    {
                                        WrapperResolver top;
                                        // After StartSystem, candidates[0] is the candidate with
                                        // the strongest artist match.
                                        top = candidates[0];
                                        // Pass 7 promotes that candidate only if its artist score
                                        // is at least 0.8 and best fails both on title overlap and
                                        // on title score (below 0.8).
                                        if (!found
                                            && (top != best
                                                && top.WriteSystem()[1] >= 0.8
                                                && !ConcatSystem(bestFullTitle, res)
                                                && best.WriteSystem()[0] < 0.8))
                                        {
                                            string title;
                                            title = ChangeSystem(top.Title);
                                            {
                                                WrapperResolver chosen;
                                                chosen = (!InstantiateSystem(res, title) ? top : VerifySystem(caller2, top));
                                                if (chosen == (WrapperResolver)null) { chosen = top; }
                                                ConnectSystem(caller2, chosen);
                                            }
                                            found = true;
                                        }

                                        // Pass 8 runs only when some result has StopDatabase zero
                                        // and AwakeDatabase below 1.
                                        if (!found
                                            && strictCandidates.Any())
                                        {
                                            // matched means best already overlaps the query on
                                            // full title and album and agrees with the query on
                                            // being instrumental or not.
                                            bool matched = ConcatSystem(bestFullTitle, res)
                                                && bestAlbum.Any()
                                                && role.Any()
                                                && ConcatSystem(bestAlbum, role)
                                                && CustomizeSystem(res) == CustomizeSystem(bestTitle);
                                            // A replacement is sought only when best is not a full
                                            // match that also overlaps on artist.
                                            if (!matched || !ConcatSystem(bestArtist, second))
                                            {
                                                foreach (WrapperResolver cont in strictCandidates) {
                                                    // Meeting best while matched is already true ends
                                                    // the scan. best came first in caller2, so if it
                                                    // passed the filter it is also first here.
                                                    if (cont != best)
                                                    {
                                                        string title = ChangeSystem(cont.Title);
                                                        string fullTitle = ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title));
                                                        string artist = ChangeSystem(cont.Artist);
                                                        string album = ChangeSystem(cont.Album);
                                                        // The last clause lets a candidate displace a
                                                        // matched best only when best's title is an unwanted
                                                        // instrumental or the candidate's title score is at
                                                        // least best's. For example, best at 0.9 and the
                                                        // candidate at 0.85 with best matched and vocal
                                                        // means the candidate is rejected.
                                                        if (ConcatSystem(fullTitle, res)
                                                            && album.Any() && role.Any() && ConcatSystem(album, role)
                                                            && (InstantiateSystem(res, bestTitle) || matched != true || best.WriteSystem()[0] <= cont.WriteSystem()[0]))
                                                        {
                                                            WrapperResolver chosen;
                                                            chosen = (!InstantiateSystem(res, title) ? cont : VerifySystem(caller2, cont));
                                                            // With no vocal counterpart for an instrumental hit,
                                                            // this candidate is skipped rather than promoted.
                                                            if (chosen == (WrapperResolver)null) { continue; }
                                                            // A candidate whose normalized title, artist and
                                                            // album equal best's causes no move, but matched
                                                            // becomes true, which skips the final fallback
                                                            // below.
                                                            if (!(title == bestTitle && artist == bestArtist && album == bestAlbum)) {
                                                                ConnectSystem(caller2, chosen);
                                                                found = true;
                                                            }

                                                            matched = true;
                                                            break;
                                                        }
                                                    }
                                                    else if (matched) break;
                                                }

                                                // Final fallback, for when best's artist does not
                                                // overlap and its album gives no support: the query
                                                // album or best's album is empty, or best's album
                                                // score is below 0.8 with no overlap.
                                                if (!matched
                                                    && !ConcatSystem(bestArtist, second)
                                                    && (!role.Any() || !bestAlbum.Any() || (best.WriteSystem()[2] < 0.8 && !ConcatSystem(bestAlbum, role))))
                                                {
                                                    foreach (WrapperResolver cont in strictCandidates) {
                                                        // The loop stops at best. strictCandidates keeps
                                                        // caller2's order, so if best is in the list this
                                                        // loop ends at once.
                                                        if (cont == best)
                                                            break;
                                                        string title = ChangeSystem(cont.Title);
                                                        string fullTitle = ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title));
                                                        string artist = ChangeSystem(cont.Artist);
                                                        // A candidate needs title overlap, then either best
                                                        // failing on title or its own title score of at
                                                        // least 0.8, then either artist overlap, best's
                                                        // artist score below 0.5, or an artist score at
                                                        // least best's.
                                                        if (ConcatSystem(fullTitle, res)
                                                            && ((!ConcatSystem(bestFullTitle, res) && best.WriteSystem()[0] < 0.8) || cont.WriteSystem()[0] >= 0.8)
                                                            && (ConcatSystem(artist, second) || best.WriteSystem()[1] < 0.5 || cont.WriteSystem()[1] >= best.WriteSystem()[1]))
                                                        {
                                                            WrapperResolver chosen;
                                                            chosen = (!InstantiateSystem(res, title) ? cont : VerifySystem(caller2, cont));
                                                            // When no vocal counterpart exists, the next
                                                            // candidate is tried.
                                                            if (chosen != (WrapperResolver)null) {
                                                                ConnectSystem(caller2, chosen);
                                                                found = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                } else if (second.Any() && best.WriteSystem()[1] >= 0.8)
                {
                    // Branch for a non-empty query artist with a strong artist score on best: best
                    // is kept unless another result matches the album better.
                    string bestFullTitle = ChangeSystem(RuleResolver.CreateAlgo(best.CancelDatabase(), best.Title));
                    string bestAlbum = ChangeSystem(best.Album);
                    // Requires best to fit the title (by overlap or by a score of at least 0.8)
                    // while its album, with both sides non-empty, neither overlaps the query album
                    // nor scores 0.8.
                    if ((ConcatSystem(bestFullTitle, res) || best.WriteSystem()[0] >= 0.8)
                        && (role.Any() && bestAlbum.Any() && !ConcatSystem(bestAlbum, role) && best.WriteSystem()[2] < 0.8)) {
                        foreach (WrapperResolver cont in caller2) {
                            string title = ChangeSystem(cont.Title);
                            string fullTitle = ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title));
                            string artist = ChangeSystem(cont.Artist);
                            string album = ChangeSystem(cont.Album);
                            // The replacement must be a different result that overlaps on title
                            // (scoring at least 0.8 or containing best's full title), overlaps on
                            // artist with a score of at least 0.8, overlaps on album with a score
                            // at least best's, and is not an unwanted instrumental.
                            if (cont != best
                                && album.Any() && ConcatSystem(fullTitle, res)
                                && (cont.WriteSystem()[0] >= 0.8 || fullTitle.Contains(bestFullTitle))
                                && ConcatSystem(artist, second) && cont.WriteSystem()[1] >= 0.8 
                                && ConcatSystem(album, role) && cont.WriteSystem()[2] >= best.WriteSystem()[2]
                                && !InstantiateSystem(res, title))
                            {
                                ConnectSystem(caller2, cont);
                                found = true;
                                break;
                            }
                        }
                    }
                } else if (!second.Any()) {
                    // Branch for an empty query artist: the album plays no part, and best is
                    // replaced only when its title score is below 0.5 and its full title does not
                    // overlap the query.
                    string bestFullTitle = ChangeSystem(RuleResolver.CreateAlgo(best.CancelDatabase(), best.Title));
                    if (best.WriteSystem()[0] < 0.5 && !ConcatSystem(bestFullTitle, res)) {
                        foreach (WrapperResolver cont in caller2) {
                            // The first eligible result with StopDatabase zero, AwakeDatabase
                            // below 2 and a title overlap is promoted.
                            if (cont != best && cont.StopDatabase() == 0 && cont.AwakeDatabase() < 2
                                    && ConcatSystem(ChangeSystem(RuleResolver.CreateAlgo(cont.CancelDatabase(), cont.Title)), res))
                            {
                                ConnectSystem(caller2, cont);
                                found = true;
                                break;
                            }
                        }
                    }
                }
                
                // Final check, run after whichever branch applied: if the front entry, possibly
                // just promoted, is an instrumental the query did not ask for, its vocal
                // counterpart is moved in front of it.
                if (second.Any()
                        && caller2.Count > 1) {
                    string firstTitle;
                    firstTitle = ChangeSystem(caller2[0].Title);
                    if (InstantiateSystem(res, firstTitle)) {
                        WrapperResolver vocalVersion = VerifySystem(caller2, caller2[0]);
                        if (vocalVersion != (WrapperResolver)null) {
                            ConnectSystem(caller2, vocalVersion);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every match of the pattern in param with ord, in place, for each non-null
        /// entry; null entries stay null. The pattern is compiled once, so an invalid pattern
        /// throws from the Regex constructor before any entry changes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void RestartSystem(string param, string ord, string[] dir)
        {
            Regex regex = new Regex(param);
            for (int i = 0; i < dir.Length; i++)
            {
                if (dir[i] != null)
                {
                    dir[i] = regex.Replace(dir[i], ord);
                }
            }
        }

        /// <summary>
        /// Runs RunSystem over each non-null entry and writes the result back into the same slot.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void ListSystem(string[] spec)
        {
            for (int i = 0; i < spec.Length; i++)
            {
                if (spec[i] != null)
                {
                    spec[i] = RunSystem(spec[i]);
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string RunSystem(string first)
        {
            // The conversion itself is done by the object returned from
            // DispatcherMerchant.ListRegistry().
            return DispatcherMerchant.ListRegistry().RestartRegistry(first);
        }
        
        /// <summary>
        /// Normalizes the array in place for scoring. Whitespace is removed entirely first, which
        /// is why the joined title variants in OrderSystem lose their separating spaces.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void LoginSystem(string[] reference)
        {
            RestartSystem("\\s+", "", reference);

            // Full-width brackets, exclamation and question marks, the ellipsis, comma,
            // ideographic full stop, colon and full-width period are mapped to ASCII. None of
            // these characters is special in a regex pattern.
            RestartSystem("（", "(", reference);
            RestartSystem("）", ")", reference);
            RestartSystem("！", "!", reference);
            RestartSystem("？", "?", reference);
            RestartSystem("…", "...", reference);

            RestartSystem("，", ",", reference);
            RestartSystem("。", ".", reference);

            RestartSystem("：", ":", reference);
            RestartSystem("．", ".", reference);
            // RunSystem conversion is applied last, after punctuation has been unified.
            ListSystem(reference);
        }

        /// <summary>
        /// Normalizes one field for comparison, keeping single spaces, unlike LoginSystem, which
        /// strips them. Example: "Hello ，  World！" becomes "Hello ,  World!", then "Hello ,World!",
        /// and finally "hello ,world!"; the space before the comma stays because only spaces after
        /// punctuation are removed.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string ChangeSystem(string task)
        {
            // The input first goes through RuleResolver.CreateAlgo with an empty second argument,
            // the same helper that builds full titles elsewhere.
            task = RuleResolver.CreateAlgo(task, "");
            task = task.Replace("（", "(");
            task = task.Replace("）", ")");
            task = task.Replace("！", "!");
            task = task.Replace("？", "?");
            task = task.Replace("…", "...");
            task = task.Replace("，", ",");
            task = task.Replace("。", ".");
            task = task.Replace("：", ":");

            task = task.Replace("．", ".");
            // In .NET, \s matches every Unicode whitespace character, including tabs, newlines and
            // ideographic spaces, so each becomes a plain space.
            task = Regex.Replace(task, @"\s", " ");
            // Spaces following a colon, comma, period, exclamation mark or question mark are
            // dropped.
            task = Regex.Replace(task, @"[:] +", ":");
            task = Regex.Replace(task, @"[,] +", ",");
            task = Regex.Replace(task, @"[.] +", ".");
            task = Regex.Replace(task, @"[!] +", "!");
            task = Regex.Replace(task, @"[?] +", "?");
            // Spaces on either side of a slash are dropped, so "a / b" becomes "a/b".
            task = Regex.Replace(task, @" +[/]", "/");
            task = Regex.Replace(task, @"[/] +", "/");
            // Any remaining run of spaces collapses to a single space.
            task = Regex.Replace(task, @" {2,}", " ");
            task = RunSystem(task);
            // ToLower uses the current culture; trimming comes last, so leading and trailing
            // spaces left by the earlier steps are removed.
            return (task.ToLower().Trim());
        }

        /// <summary>
        /// True when either string contains the other, using an ordinal, case-sensitive test;
        /// "song" and "song (live)" match either way round. An empty string matches anything, and
        /// null input throws.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool ConcatSystem(string first, string reg)
        {
            return (first.Contains(reg) || reg.Contains(first));
        }

        /// <summary>
        /// Removes the first occurrence and reinserts it at index 0, so [A, B, C] with C becomes
        /// [C, A, B]. Every caller passes an element taken from the same list, so the count stays
        /// the same.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static void ConnectSystem(List<WrapperResolver> task, WrapperResolver second)
        {
            task.Remove(second);
            task.Insert(0, second);
        }

        /// <summary>
        /// True only when the query is not instrumental but the candidate title is, which is the
        /// case where a vocal version is preferred.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool InstantiateSystem(string def, string token)
        {
            return !CustomizeSystem(def) && CustomizeSystem(token);
        }

        /// <summary>
        /// Ordinal, case-sensitive substring test for the four markers, so callers pass lowercase
        /// text from ChangeSystem for the English ones to match.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool CustomizeSystem(string config)
        {
            bool result;
            result = false;
            if (config.Contains("纯音乐"))
                result = true;
            else if (config.Contains("off vocal"))
                result = true;
            else if (config.Contains("伴奏"))
                result = true;
            else if (config.Contains("instrumental"))
                result = true;
            return result;

        }

        /// <summary>
        /// Looks for the vocal counterpart of cfg in the list and returns the first match, or null.
        /// Example: cfg titled "song (off vocal)" on album "single (instrumental)" matches an entry
        /// titled "song" by the same artist on album "single".
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static WrapperResolver VerifySystem(List<WrapperResolver> key, WrapperResolver cfg)
        {
            string title = ChangeSystem(cfg.Title);
            string artist = ChangeSystem(cfg.Artist);
            string album = ChangeSystem(cfg.Album);
            foreach (WrapperResolver cont in key)
            {
                if (cont != cfg)
                {
                    string title1 = ChangeSystem(cont.Title);
                    string artist1 = ChangeSystem(cont.Artist);
                    string album1 = ChangeSystem(cont.Album);

                    bool instrumental = CustomizeSystem(title1);

                    // The entry's title must not be instrumental and must be a prefix of cfg's
                    // title, and the artists must be equal. The albums must be equal, or cfg's
                    // album must be instrumental and start with the entry's album; && binds
                    // tighter than ||.
                    if (!instrumental && title.StartsWith(title1)
                            && (artist1 == artist)
                            && (album1 == album || album.StartsWith(album1) && CustomizeSystem(album))
                        )
                    {
                        return cont;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same ordering as ResetSystem except that the artist score is compared before the title
        /// score, with album still third.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void StartSystem(List<WrapperResolver> init)
        {
            init.Sort(delegate (WrapperResolver value, WrapperResolver cont) {

                // Returns a swapped copy, so the scores stored on the results are not altered. An
                // array shorter than two is returned as is, but the loop below reads three
                // entries, so arrays need at least three.
                float[] getterAlgo(float[] level)
                {
                    if (level.Length >= 2)
                    {
                        float[] swapped = new float[level.Length];
                        Array.Copy(level, swapped, level.Length);

                        {
                            float swap = swapped[1];
                            swapped[1] = swapped[0];
                            swapped[0] = swap;
                        }
                        return swapped;
                    } else { return level; }
                };
                {
                    float[] valueScores = getterAlgo(value.WriteSystem());
                    float[] contScores = getterAlgo(cont.WriteSystem());
                    for (int index = 0; index < 3; ++index)
                    {
                        if (valueScores[index] < contScores[index]) { return 1; }
                        if (valueScores[index] > contScores[index]) { return -1; }
                    }

                    // Ties are broken by the same three integer keys, in the same ascending order,
                    // as in ResetSystem.
                    if (value.CreateDatabase() < cont.CreateDatabase()) { return -1; }
                    if (value.CreateDatabase() > cont.CreateDatabase()) { return 1; }
                    if (value.AwakeDatabase() < cont.AwakeDatabase()) { return -1; }
                    if (value.AwakeDatabase() > cont.AwakeDatabase()) { return 1; }
                    if (value.StopDatabase() < cont.StopDatabase()) { return -1; }
                    if (value.StopDatabase() > cont.StopDatabase()) { return 1; }
                    return 0;
                }
            });
        }

        /// <summary>
        /// Returns the constant true.
        /// </summary>
        internal static bool ListPool() 
        {
            return true;
        }

        /// <summary>
        /// Returns the constant false.
        /// </summary>
        internal static bool ClonePool()
        {
            return false;
        }

        /// <summary>
        /// Each argument is cast to string, so any other type throws InvalidCastException;
        /// string.Concat treats null as empty.
        /// </summary>
        internal static object ConcatPool(object a, object b, object c)
        {
            return string.Concat((string)a, (string)b, (string)c);
        }

        /// <summary>
        /// Casts the arguments and forwards them to RestartSystem, which changes the array in c in
        /// place.
        /// </summary>
        internal static void ViewPool(object a, object b, object c)
        {
            RestartSystem((string)a, (string)b, (string[])c);
        }

        /// <summary>
        /// Ordinal replacement of b with c in a; an empty or null b makes string.Replace throw.
        /// </summary>
        internal static object CreatePool(object a, object b, object c)
        {
            return ((string)a).Replace((string)b, (string)c);
        }

        /// <summary>
        /// b is a regex pattern and c a replacement string that may use substitution syntax such as
        /// $1.
        /// </summary>
        internal static object DestroyPool(object a, object b, object c)
        {
            return Regex.Replace((string)a, (string)b, (string)c);
        }

        /// <summary>
        /// Forwards to RunSystem after casting to string.
        /// </summary>
        internal static object IncludePool(object a)
        {
            return RunSystem((string)a);
        }

        /// <summary>
        /// Removes leading and trailing whitespace from a after casting to string.
        /// </summary>
        internal static object PreparePool(object a)
        {
            return ((string)a).Trim();
        }

        /// <summary>
        /// Ordinal, case-sensitive containment test of b within a.
        /// </summary>
        internal static bool ForgotPool(object a, object b)
        {
            return ((string)a).Contains((string)b);
        }

        /// <summary>
        /// Forwards to the instrumental-marker test, so the same case-sensitivity applies.
        /// </summary>
        internal static bool GetPool(object a) {
            return CustomizeSystem((string)a);
        }
    }
}
