/*
 * Represents one candidate tag result (source, id, title, artist, album, track, cover, lyric and
 * other fields) together with static helpers that score, order and re-rank lists of such
 * candidates. Score, usually through ScoreAgainst, compares a query title, artist and album with a
 * candidate's text and writes three scores into the candidate's array. SortByScores and
 * SortByArtistScore order a list by those scores. PutBestMatchFirst then reads the scores and text
 * again and may move a different candidate to index 0. The static source list is shared by all
 * instances and is round-tripped through the CombTagsInfo_SourceItemList setting as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Web;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Writers;
using Newtonsoft.Json;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Structs;
using MusicTagWinApp.Properties;


namespace MusicTagWinApp.Roles
{
    partial class TokenSystemRole
    {
        /// <summary>
        /// Shared by every instance and every caller. The static constructor overwrites these
        /// defaults from the saved setting, and PostListener writes the list back to it.
        /// </summary>
        private static readonly List<SourceItem> _ValMapper = new List<SourceItem> {
                new SourceItem(SOURCE.Music163, 0, true,false),
                new SourceItem(SOURCE.QQ, 1, true,false),
                new SourceItem(SOURCE.ITunes, 3, false,false),
                new SourceItem(SOURCE.Kuwo, 3, false,false)  ,
                new SourceItem(SOURCE.Brainz, 4, false, true),
                new SourceItem(SOURCE.Vgmdb, 5, false, true)};

        /// <summary>
        /// Returns the shared list object itself, so changes a caller makes to its entries are what
        /// PostListener later serializes.
        /// </summary>
        public static List<SourceItem> ResolveListener()
        {
            return _ValMapper;
        }

        /// <summary>
        /// The order comes from SourceItem.GetSortedSourceItemList applied to the shared list.
        /// </summary>
        public static List<SourceItem> InsertListener()
        {
            List<SourceItem> tmp = SourceItem.GetSortedSourceItemList(ResolveListener());
            return tmp;
        }
        /// <summary>
        /// Static field initializers run before this body, so _ValMapper already holds its defaults
        /// when JsonToSourceItemList applies the saved JSON to them.
        /// </summary>
        static TokenSystemRole()
        {
            SourceItem.JsonToSourceItemList(Settings.Default.CombTagsInfo_SourceItemList, ResolveListener());
        }
        /// <summary>
        /// Serializes the whole shared list with Json.NET into the same setting the static
        /// constructor reads.
        /// </summary>
        public static void PostListener()
        {
            string str = JsonConvert.SerializeObject(ResolveListener());
            Settings.Default.CombTagsInfo_SourceItemList = str;
        }

        public TokenSystemRole()
        {
        }

        /// <summary>
        /// Three scores filled by Score: [0] title, [1] artist, [2] album. The sorts compare
        /// them in that index order.
        /// </summary>
        private readonly float[] m_ExporterMapper = new float[3];
        /// <summary>
        /// Returns the live array rather than a copy. ScoreAgainst writes into it through this
        /// reference, and both sorts and PutBestMatchFirst read it.
        /// </summary>
        public float[] GetScores()
        {
            return m_ExporterMapper;
        }

        private SOURCE m_IndexerMapper;
        public void SetSource(SOURCE instance)
        {
            m_IndexerMapper = instance;
        }
        public SOURCE GetSource()
        {
            return m_IndexerMapper;
        }

        private string expressionMapper;
        public void SetId(string reference)
        {
            expressionMapper = reference;
        }
        public string GetId()
        {
            return expressionMapper;
        }

        private string methodMapper;
        public string Title
        {
            get { return methodMapper; }
            set { methodMapper = value; }
        }

        private string procMapper;
        public string Artist
        {
            get { return procMapper; }
            set { procMapper = value; }
        }

        private string queueDescriptor;
        public string Album
        {get { return queueDescriptor; }
            set { queueDescriptor = value; }
        }

        private string _TokenDescriptor;
        public void SetYear(string last)
        {
            _TokenDescriptor = last;
        }
        public string GetYear()
        {
            return _TokenDescriptor;
        }
        private string objectDescriptor;
        public void RunComparator(string config)
        {
            objectDescriptor = config;
        }
        public string CompareComparator()
        {
            return objectDescriptor;
        }
        private string _FieldDescriptor;
        public void CloneComparator(string i)
        {
            _FieldDescriptor = i;
        }
        public string PatchComparator()
        {
            return _FieldDescriptor;
        }
        private string _SystemDescriptor;
        public void SetAlias(string init)
        {
            _SystemDescriptor = init;
        }
        public string GetAlias()
        {
            return _SystemDescriptor;
        }

        private int tagDescriptor;
        public int Track
        {
            get { return tagDescriptor; }
            set { tagDescriptor = value; }
        }


        private int _MapperDescriptor;
        public int Disc
        {
            get { return _MapperDescriptor; }
            set { _MapperDescriptor = value; }
        }

        private string m_DescriptorDescriptor;
        public void UpdateComparator(string init)
        {
            m_DescriptorDescriptor = init;
        }
        public string ReadComparator()
        {
            return m_DescriptorDescriptor;
        }

        private string _InterceptorDescriptor;
        public void ManageComparator(string res)
        {
            _InterceptorDescriptor = res;
        }
        public string ReflectComparator()
        {
            return _InterceptorDescriptor;
        }

        private FilterDescriptor m_StubDescriptor;
        public void SetCover(FilterDescriptor param)
        {
            m_StubDescriptor = param;
        }
        public FilterDescriptor GetCover()
        {
            return m_StubDescriptor;
        }

        private GlobalDescriptorAdapter _GlobalDescriptor;
        public void SetLyric(GlobalDescriptorAdapter instance)
        {
            _GlobalDescriptor = instance;
        }
        public GlobalDescriptorAdapter GetLyric()
        {
            return _GlobalDescriptor;
        }

        private string _RulesDescriptor;
        public string Comment
        {get { return _RulesDescriptor; }
            set { _RulesDescriptor = value; }
        }
        private string _RegistryDescriptor;
        public void VerifyComparator(string asset)
        {
            _RegistryDescriptor = asset;
        }
        public string AwakeComparator()
        {
            return _RegistryDescriptor;
        }

        private int containerDescriptor;
        public void PublishComparator(int resoffset)
        {
            containerDescriptor = resoffset;
        }
        public int CalcComparator()
        {
            return containerDescriptor;
        }

        /// <summary>
        /// Read through ConnectComparator. It is the last tie-breaker in both sorts.
        /// PutBestMatchFirst builds its candidate lists only from entries where it is 0, so an
        /// entry left at -1 never enters them.
        /// </summary>
        private int _ListenerDescriptor = -1;
        public void OrderComparator(int startreference)
        {
            _ListenerDescriptor = startreference;
        }
        public int ConnectComparator()
        {
            return _ListenerDescriptor;
        }

        /// <summary>
        /// Read through EnableComparator. It is the second tie-breaker in both sorts. In
        /// PutBestMatchFirst, values below 2 qualify for exactList, values below 1 for similarList
        /// and combiList, and exactly 2 for one later pass. The -1 default satisfies both "below"
        /// tests.
        /// </summary>
        private int _ComparatorDescriptor = -1;
        public void CallComparator(int setup_X)
        {
            _ComparatorDescriptor = setup_X;
        }
        public int EnableComparator()
        {
            return _ComparatorDescriptor;
        }

        /// <summary>
        /// Read through InsertComparator. It is the first tie-breaker after the scores, ascending,
        /// so when scores tie an entry left at -1 sorts ahead of one set to 0 or more.
        /// </summary>
        private int accountDescriptor = -1;
        public void PostComparator(int column_key)
        {
            accountDescriptor = column_key;
        }
        public int InsertComparator()
        {
            return accountDescriptor;
        }

        /// <summary>
        /// The three arguments become Score's first three parameters. Score compares them with this
        /// candidate's Title, Artist, Album and GetAlias text and writes the result into this
        /// object's own score array.
        /// </summary>
        public void ScoreAgainst(string spec, string map, string consumer)
        {
            Score(spec, map, consumer, Title, Artist, Album, GetAlias(),GetScores());
        }

        /// <summary>
        /// The first, third and fifth arguments are the file's own title, artist and album. The
        /// fourth to seventh are the candidate's title, artist, album and the extra text from
        /// GetAlias. Scores are written into def6, which needs at least 3 elements.
        /// </summary>
        public static void Score(string init, string token, string tag, string x2, string last3, string v4, string init5,float[] def6)
        {
            // Nulls become empty strings so the concatenations below never see null. recA, recB
            // and recC start as the candidate's title, artist and album, and recE as the trimmed
            // alias. recD, recF, recG and recH stay empty unless the query artist is blank.
            string recA = x2 ?? "";
            string recB = last3 ?? "";
            string recC = v4 ?? "";
            string recE = (init5 ?? "").Trim();
            string recF = "";
            string recH = "";
            string recG = "";
            string recD = "";
            // With no query artist, the query title may carry the artist too, so the candidate
            // title is joined with the candidate artist in both orders. Example: query title
            // "Artist Song" and candidate title "Song", artist "Artist" give recA "Song Artist"
            // and recF "Artist Song". Once AddListener strips whitespace, recF and the query both
            // read "ArtistSong".
            if (string.IsNullOrWhiteSpace(token))
            {
                var a = recA;
                var b = recE;
                recG = a;
                recA = a + " " + recB;
                recF = recB + " " + a;
                // The alias combinations are built only when there is non-blank alias text.
                // Otherwise recE stays the empty trimmed alias and is skipped by the loop below.
                if (!string.IsNullOrWhiteSpace(b))
                {
                    recD = b;
                    recE = b + " " + recB;
                    recH = recB + " " + b;
                }
                // Clearing the candidate artist means the artist score compares the blank query
                // artist with an empty string instead of penalizing a missing query artist.
                recB = "";
            }
            // Even indexes 0, 2 and 4 hold the query title, artist and album; odd indexes 1, 3 and
            // 5 hold the candidate's. Indexes 6 to 10 hold alternative candidate title forms.
            // AddListener rewrites the array in place, so the scores below see normalized text.
            string[] recs = new string[] { init, recA, token, recB, tag, recC, recE, recF, recH, recG, recD };
            AddListener(recs);
            // The title score is the highest RemoveRules result between the query title and
            // recs[1] or any non-empty alternative. With a non-blank query artist, only recs[6],
            // the alias, can be non-empty, so the score is the better of "vs title" and "vs
            // alias".
            def6[0] = MusicTagWinApp.Writers.ExporterWriter.RemoveRules(recs[0], recs[1]);
            for (int i = 6; i <= 10; i++)
            {
                if (!string.IsNullOrEmpty(recs[i]))
                {
                    def6[0] = Math.Max(MusicTagWinApp.Writers.ExporterWriter.RemoveRules(recs[0], recs[i]), def6[0]);
                }
            }
            // The artist score uses ViewRules, while title and album use RemoveRules.
            def6[1] = MusicTagWinApp.Writers.ExporterWriter.ViewRules(recs[2], recs[3]);
            def6[2] = MusicTagWinApp.Writers.ExporterWriter.RemoveRules(recs[4], recs[5]);
        }

        /// <summary>
        /// Orders candidates by title score, then artist, then album, each descending. Ties fall
        /// back to InsertComparator, EnableComparator and ConnectComparator, each ascending.
        /// List.Sort is not stable, so entries that tie on all six keys may end up in any order.
        /// </summary>
        public static void SortByScores(List<TokenSystemRole> key)
        {
            key.Sort((lhs, rhs) =>
             {
                 float[] lv = lhs.GetScores();
                 float[] rv = rhs.GetScores();
                 // The first index where the two scores differ decides the order. Returning 1 when
                 // the left score is lower puts higher scores first.
                 for (int i = 0; i < lv.Length; i++)
                 {
                     if (lv[i] < rv[i])
                         return 1;
                     if (lv[i] > rv[i])
                         return -1;
                 }
                 if (lhs.InsertComparator() < rhs.InsertComparator())
                     return -1;
                 if (lhs.InsertComparator() > rhs.InsertComparator())
                     return 1;
                 if (lhs.EnableComparator() < rhs.EnableComparator())
                     return -1;
                 if (lhs.EnableComparator() > rhs.EnableComparator())
                     return 1;
                 if (lhs.ConnectComparator() < rhs.ConnectComparator())
                     return -1;
                 if (lhs.ConnectComparator() > rhs.ConnectComparator())
                     return 1;
                 return 0;
             });
        }
    
        /// <summary>
        /// item, map and dir are the query title, artist and album. They are compared with each
        /// candidate's title (with alias folded in by PostContainer), artist and album. res2 is
        /// reordered in place, with res2[0] taken as the current best. Which rules run depends on
        /// whether the query has an artist and whether the top candidate's artist score reaches
        /// 0.8. A final step may then swap an instrumental top result for a matching vocal one.
        /// Each stage is skipped once hasMatched is set.
        /// </summary>
        public static void PutBestMatchFirst(string item, string map, string dir, List<TokenSystemRole> res2)
        {
            if (res2.Any())
            {
                // Query text is normalized the same way as candidate text, because every
                // comparison below runs on DestroyListener output (lowercased).
                item = DestroyListener(item);
                map = DestroyListener(map);
                dir = DestroyListener(dir);

                bool hasMatched = false;
                var n = res2[0];
                // This branch runs when the query has an artist but the top candidate's artist
                // score is below 0.8, so the candidates are searched for one that fits the query
                // artist better.
                if (map.Any() && n.GetScores()[1] < 0.8f)
                {
                    // exactList and combiList always start with the current top candidate, n, so
                    // index 0 of exactList is n until SortByArtistScore re-sorts it.
                    var exactList = new List<TokenSystemRole>();
                    var similarList = new List<TokenSystemRole>();
                    var combiList = new List<TokenSystemRole> { };
                    exactList.Add(n);
                    combiList.Add(n);

                    #region 匹配列表分类
                    // Candidates whose ConnectComparator is not 0 are left out of all three lists.
                    // similarList and combiList take the same entries (EnableComparator below 1),
                    // except that combiList always starts with n and similarList holds n only if n
                    // passes the filter. Each list keeps res2's order.
                    foreach (var id in res2)
                    {
                        if (id.ConnectComparator() != 0)
                        {
                            continue;
                        }
                        if (id.EnableComparator() < 2)
                        {
                            if (id != n)
                            {
                                exactList.Add(id);
                            }
                        }
                        if (id.EnableComparator() < 1)
                        {
                            similarList.Add(id);
                            if (id != n)
                            {
                                combiList.Add(id);
                            }
                        }
                    }
                    #endregion
                    // After this sort, exactList[0] is the entry with the best artist score, then
                    // title, then album, rather than necessarily n.
                    SortByArtistScore(exactList);
                    {
                        // u, s, ar and divi are n's normalized title, alias-folded title, artist
                        // and album. The later fallbacks compare candidates against them.
                        var u = DestroyListener(n.Title);
                        {
                            // Candidate titles are compared after PostContainer folds in the
                            // GetAlias text.
                            var s = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(n.GetAlias(), n.Title));
                            {
                                var ar = DestroyListener(n.Artist);
                                {
                                    var divi = DestroyListener(n.Album);
                                    //找到相似度最高，并且歌曲名、专辑名都符合的结果
                                    foreach (var l in exactList)
                                    {
                                        // This pass needs an artist score of at least 0.8, title
                                        // overlap and album overlap, with both albums non-empty.
                                        if (l != n && l.GetScores()[1] >= 0.8)
                                        {
                                            var ib = DestroyListener(l.Title);
                                            var ie = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title));
                                            var int_ = DestroyListener(l.Album);
                                            if (SetupListener(ie, item) && int_.Any() && dir.Any() && SetupListener(int_, dir))
                                            {
                                                // If the query title is not marked instrumental but
                                                // this candidate's title is, DefineListener looks
                                                // for a vocal version. When it finds none, the
                                                // candidate itself is used.
                                                var newPredicate = InstantiateListener(item, ib) ? DefineListener(res2, l) : l;
                                                newPredicate = newPredicate ?? l;
                                                PushListener(res2, newPredicate);
                                                hasMatched = true;
                                                break;
                                            }
                                        }
                                    }
                                    //找到相似度最高并且歌曲名符合的结果
                                    if (!hasMatched)
                                    {
                                        // Same as the pass above, but without the album condition.
                                        foreach (var l in exactList)
                                        {
                                            if (l != n && l.GetScores()[1] >= 0.8)
                                            {
                                                var rb = DestroyListener(l.Title);
                                                if (SetupListener(DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title)), item))
                                                {
                                                    var newPredicate = InstantiateListener(item, rb) ? DefineListener(res2, l) : l;
                                                    newPredicate = newPredicate ?? l;
                                                    PushListener(res2, newPredicate);
                                                    hasMatched = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // The next three passes run only when n has a non-empty
                                    // normalized album.
                                    if (!hasMatched && divi.Any()) { 
                                    //找到歌曲名、专辑名（若存在）、艺术家都符合的结果
                                    foreach (var l in res2)
                                    {
                                        // This pass needs exact equality on artist and album, plus
                                        // title overlap, among candidates whose EnableComparator
                                        // is exactly 2. A candidate whose title is marked
                                        // instrumental when the query's is not is rejected
                                        // outright instead of being swapped.
                                        if (l != n && l.EnableComparator() == 2)
                                        {
                                            var cb = DestroyListener(l.Title);
                                            var cf = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title));
                                            var db = DestroyListener(l.Artist);
                                            var eb = DestroyListener(l.Album);
                                            if (eb.Any() && eb == dir && db == map && SetupListener(cf, item) && !InstantiateListener(item, cb))
                                            {
                                                PushListener(res2, l);
                                                hasMatched = true;
                                                break;
                                            }
                                        }
                                    }
                                    }
                                    //找到专辑名（若存在）、艺术家符合的结果
                                    if (!hasMatched && divi.Any()){
                                        // Looser than the pass above: the album only has to
                                        // overlap, and any EnableComparator below 2 qualifies. The
                                        // artist must still equal the query artist exactly.
                                        foreach (var l in res2)
                                        {
                                            if (l != n && l.EnableComparator() < 2)
                                            {
                                                var gb = DestroyListener(l.Title);
                                                var hb = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title));
                                                var mb = DestroyListener(l.Artist);
                                                var ob = DestroyListener(l.Album);
                                                if (ob.Any() && SetupListener(ob, dir) && mb == map && SetupListener(hb, item) && !InstantiateListener(item, gb))
                                                {
                                                    PushListener(res2, l);
                                                    hasMatched = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    //找到艺术家符合的结果
                                    if (!hasMatched && divi.Any()){
                                    // Unlike the passes above, this one does not exclude n. If n
                                    // matches, PushListener just keeps it at index 0.
                                    foreach (var l in exactList)
                                    {
                                        if (SetupListener(DestroyListener(l.Artist), map))
                                        {
                                            var pb = DestroyListener(l.Title);
                                            var qb = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title));
                                            var sb = DestroyListener(l.Album);
                                            if (sb.Any() && SetupListener(qb, item) && SetupListener(sb, dir))
                                            {
                                                var newPredicate = InstantiateListener(item, pb) ? DefineListener(res2, l) : l;
                                                newPredicate = newPredicate ?? l;
                                                PushListener(res2, newPredicate);
                                                hasMatched = true;
                                                break;
                                            }
                                        }
                                    }
                                    }
                                    //找到艺术家（特殊字符所分割的多艺术家列表）符合的结果
                                    if (!hasMatched)
                                    {
                                        // combiList also includes n. Because SetupListener checks
                                        // substrings both ways, an artist field listing several
                                        // names still matches when it contains the query artist.
                                        foreach (var l in combiList)
                                        {
                                            if (SetupListener(DestroyListener(l.Artist), map))
                                            {
                                                var vb = DestroyListener(l.Title);
                                                if (SetupListener(DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title)), item))
                                                {
                                                    var newPredicate = InstantiateListener(item, vb) ? DefineListener(res2, l) : l;
                                                    newPredicate = newPredicate ?? l;
                                                    PushListener(res2, newPredicate);
                                                    hasMatched = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    //只有歌曲名相符，正确标签中的歌曲名为文件名，正确标签中的艺术家不一定与原数据一致（次选）
                                    {
                                        // Falls back to the best entry by artist score when n's
                                        // own title neither overlaps the query title nor scores
                                        // 0.8.
                                        var wb = exactList[0];
                                        if (!hasMatched && wb != n && wb.GetScores()[1] >= 0.8 && !SetupListener(s, item) && n.GetScores()[0] < 0.8)
                                        {
                                            var c = DestroyListener(wb.Title);
                                            var newPredicate = InstantiateListener(item, c) ? DefineListener(res2, wb) : wb;
                                            newPredicate = newPredicate ?? wb;
                                            PushListener(res2, newPredicate);
                                            hasMatched = true;
                                        }
                                        if (!hasMatched && similarList.Any())
                                        {
                                            // forceMatch starts true only when n already fits on
                                            // title and album, and n's title and the query title
                                            // agree on being marked instrumental or not.
                                            bool forceMatch = SetupListener(s, item) && divi.Any() && dir.Any() && SetupListener(divi, dir) && QueryListener(item) == QueryListener(u);
                                            // When forceMatch is true and n's artist overlaps the
                                            // query artist, n is kept and nothing below runs.
                                            if (forceMatch == false || !SetupListener(ar, map))
                                            {
                                                //歌曲名为文件名，专辑名正确，正确标签中的艺术家不一定与原数据一致(次优先)，正确标签中的歌曲名不一定与原数据一致
                                                foreach (var l in similarList)
                                                {
                                                    if (l != n)
                                                    {
                                                        var d = DestroyListener(l.Title);
                                                        var g = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title));
                                                        var h = DestroyListener(l.Artist);
                                                        var b = DestroyListener(l.Album);
                                                        // && binds tighter than ||, so the last three
                                                        // conditions form one clause. Under forceMatch, a
                                                        // candidate is also skipped when the query title is
                                                        // not instrumental-marked and n has the higher title
                                                        // score.
                                                        if (!SetupListener(g, item) || !b.Any() || !dir.Any() || !SetupListener(b, dir)
                                                            || !InstantiateListener(item, u) && forceMatch && n.GetScores()[0] > l.GetScores()[0])
                                                        {
                                                            continue;
                                                        }
                                                        var newPredicate = InstantiateListener(item, d) ? DefineListener(res2, l) : l;
                                                        // If a vocal version was needed but DefineListener
                                                        // found none, the candidate is skipped rather than
                                                        // used.
                                                        if (newPredicate == null)
                                                        {
                                                            continue;
                                                        }
                                                        // A candidate identical to n in normalized title,
                                                        // artist and album is not moved. It still ends the
                                                        // search, because forceMatch is set.
                                                        if (d != u || h != ar || b != divi)
                                                        {
                                                            PushListener(res2, newPredicate);
                                                            hasMatched = true;
                                                        }
                                                        forceMatch = true;
                                                        break;
                                                    }
                                                    // Reached only for n itself, because other entries
                                                    // either continue or break above. Once forceMatch is
                                                    // true, entries after n in similarList are not
                                                    // considered.
                                                    if (forceMatch)
                                                    {
                                                        break;
                                                    }
                                                }
                                                // This is the last fallback. It applies when nothing
                                                // was accepted and n's artist does not overlap the
                                                // query artist.
                                                if (forceMatch == false && !SetupListener(ar, map))
                                                {
                                                    // Read as: no query album, or no album on n, or (n's
                                                    // album score below 0.8 and n's album not
                                                    // overlapping the query album).
                                                    if (!dir.Any() || !divi.Any() || n.GetScores()[2] < 0.8 && !SetupListener(divi, dir))
                                                    {
                                                        foreach (var l in similarList)
                                                        {
                                                            // n is res2[0] and similarList keeps res2's order,
                                                            // so if n qualified for similarList this loop ends
                                                            // at its first element.
                                                            if (l == n)
                                                            {
                                                                break;
                                                            }
                                                            var a = DestroyListener(l.Title);
                                                            var e = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title));
                                                            var f = DestroyListener(l.Artist);
                                                            if (SetupListener(e, item))
                                                            {
                                                                // A candidate is considered when n's title fits
                                                                // poorly (no overlap and a score below 0.8) or when
                                                                // the candidate's own title score reaches 0.8.
                                                                if (!SetupListener(s, item) && n.GetScores()[0] < 0.8 || l.GetScores()[0] >= 0.8)
                                                                {
                                                                    // A candidate is skipped when its artist does not
                                                                    // overlap the query, n's artist score is at least
                                                                    // 0.5, and the candidate's artist score is lower
                                                                    // than n's.
                                                                    if (!SetupListener(f, map) && n.GetScores()[1] >= 0.5 && l.GetScores()[1] < n.GetScores()[1])
                                                                    {
                                                                        continue;
                                                                    }
                                                                    var newPredicate = InstantiateListener(item, a) ? DefineListener(res2, l) : l;
                                                                    if (newPredicate != null)
                                                                    {
                                                                        PushListener(res2, newPredicate);
                                                                        hasMatched = true;
                                                                        break;
                                                                    }
                                                                    continue;
                                                                }
                                                                continue;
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
                }
                else if (map.Any() && n.GetScores()[1] >= 0.8)
                {
                    //歌曲名为文件名，专辑名不一致，正确标签中的艺术家符合，正确标签中的歌曲名不一定和原数据一致
                    var of = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(n.GetAlias(), n.Title));
                    // The condition below requires n's title to fit (overlap or a score of at
                    // least 0.8), and n's album to differ from a non-empty query album with an
                    // album score below 0.8.
                    var og = DestroyListener(n.Album);
                    if ((SetupListener(of, item) || n.GetScores()[0] >= 0.8) && (dir.Any() && og.Any() && !SetupListener(og, dir) && n.GetScores()[2] < 0.8))
                    {
                        // The search is for another candidate with the same title that also fits
                        // on artist (overlap and a score of at least 0.8) and album (overlap and
                        // an album score not below n's).
                        foreach (var l in res2)
                        {
                            var px = DestroyListener(l.Title);
                            var oj = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title));
                            var ol = DestroyListener(l.Artist);
                            var om = DestroyListener(l.Album);
                            if (l != n && om.Any() && SetupListener(oj, item))
                            {
                                // A title score of at least 0.8 qualifies, and so does a folded
                                // title that contains n's folded title. For example, "song (live)"
                                // contains "song".
                                if (l.GetScores()[0] >= 0.8 || oj.Contains(of))
                                {
                                    if (SetupListener(ol, map) && l.GetScores()[1] >= 0.8 && SetupListener(om, dir) && l.GetScores()[2] >= n.GetScores()[2] && !InstantiateListener(item, px))
                                    {
                                        PushListener(res2, l);
                                        hasMatched = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (!map.Any())
                {
                    //只有曲目
                    var ow = DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(n.GetAlias(), n.Title));

                    // With no query artist, another candidate is sought only when n's title score
                    // is below 0.5 and n's title does not overlap the query title.
                    if (n.GetScores()[0] < 0.5 && !SetupListener(ow, item))
                    {
                        foreach (var l in res2)
                        {
                            //歌曲名为文件名
                            if (l != n && l.ConnectComparator() == 0 && l.EnableComparator() < 2 && SetupListener(DestroyListener(MusicTagWinApp.Instances.DatabaseMapper.PostContainer(l.GetAlias(), l.Title)), item))
                            {
                                // The first candidate in res2 order that passes the same
                                // ConnectComparator and EnableComparator filters as exactList and
                                // overlaps the query title is taken.
                                PushListener(res2, l);
                                hasMatched = true;
                                break;
                            }
                        }
                    }
                }
                // This final step runs whether or not an earlier rule matched. If the candidate
                // now at index 0 is instrumental-marked while the query title is not, a vocal
                // sibling from DefineListener replaces it when one exists.
                if (map.Any() && res2.Count > 1)
                {
                    var ox = DestroyListener(res2[0].Title);
                    if (InstantiateListener(item, ox))
                    {
                        var newPredicate = DefineListener(res2, res2[0]);
                        if (newPredicate != null)
                        {
                            PushListener(res2, newPredicate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// setup is compiled as a regular expression and cfg is used as a replacement pattern. Each
        /// non-null element is rewritten in place, and null elements are left null.
        /// </summary>
        public static void PrepareListener(string setup, string cfg, string[] consumer)
        {
            Regex re = new Regex(setup);
            for (int i = 0; i < consumer.Length; i++)
            {
                if (consumer[i] != null)
                {
                    consumer[i] = re.Replace(consumer[i], cfg);
                }
            }
        }

        /// <summary>
        /// Applies SearchListener in place to each non-null element.
        /// </summary>
        public static void NewListener(string[] key)
        {
            for (int i = 0; i < key.Length; i++)
            {
                if (key[i] != null)
                {
                    key[i] = SearchListener(key[i]);
                }
            }
        }

        /// <summary>
        /// All text normalization here ends with this call, which passes the string to the
        /// predicate that FilterMapperStructBuilder.PreparePredicate returns.
        /// </summary>
        public static string SearchListener(string def)
        {
            return FilterMapperStructBuilder.PreparePredicate().CheckPredicate(def);
        }

        /// <summary>
        /// Normalization for Score. Unlike DestroyListener, it deletes all whitespace rather than
        /// collapsing it and does not lowercase. Full-width brackets and punctuation become their
        /// ASCII forms before SearchListener runs.
        /// </summary>
        public static void AddListener(string[] config)
        {
            PrepareListener("\\s+", "", config);
            PrepareListener("（", "(", config);
            PrepareListener("）", ")", config);
            PrepareListener("！", "!", config);
            PrepareListener("？", "?", config);
            PrepareListener("…", "...", config);
            PrepareListener("，", ",", config);
            PrepareListener("。", ".", config);
            PrepareListener("：", ":", config);
            PrepareListener("．", ".", config);
            NewListener(config);
        }

        /// <summary>
        /// Normalization for the text comparisons in PutBestMatchFirst. Results are lowercased and
        /// trimmed, so both sides of every equality and substring test must pass through here.
        /// </summary>
        public static string DestroyListener(string init)
        {
            init = MusicTagWinApp.Instances.DatabaseMapper.PostContainer(init, "");
            init = init.Replace("（", "(");
            init = init.Replace("）", ")");
            init = init.Replace("！", "!");
            init = init.Replace("？", "?");
            init = init.Replace("…", "...");
            init = init.Replace("，", ",");
            init = init.Replace("。", ".");
            init = init.Replace("：", ":");
            init = init.Replace("．", ".");
            // Every whitespace character becomes a plain space first, so the patterns below only
            // need to handle spaces.
            init = Regex.Replace(init, "\\s", " ");
            // Spaces after : , . ! ? and on either side of / are removed. For example, "Song：
            // Live / Ver" becomes "Song:Live/Ver" before SearchListener and lowercasing.
            init = Regex.Replace(init, "[:] +", ":");
            init = Regex.Replace(init, "[,] +", ",");
            init = Regex.Replace(init, "[.] +", ".");
            init = Regex.Replace(init, "[!] +", "!");
            init = Regex.Replace(init, "[?] +", "?");
            init = Regex.Replace(init, " +[/]", "/");
            init = Regex.Replace(init, "[/] +", "/");
            // Any remaining runs of two or more spaces collapse to one.
            init = Regex.Replace(init, " {2,}", " ");
            init = SearchListener(init);
            return init.ToLower().Trim();
        }

        /// <summary>
        /// Returns true when either string contains the other. An empty string is contained in
        /// every string, so an empty argument always matches. Both arguments must be non-null.
        /// </summary>
        public static bool SetupListener(string spec,string ord)
        {
            if (spec.Contains(ord))
            {
                return true;
            }
            if (ord.Contains(spec))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves cfg to index 0 by removing its first occurrence and inserting it at the front. If
        /// cfg was not in the list, the list grows by one.
        /// </summary>
        private static void PushListener(List<TokenSystemRole> setup, TokenSystemRole cfg)
        {
            setup.Remove(cfg);
            setup.Insert(0, cfg);
        }

        /// <summary>
        /// Returns true only when reg is instrumental-marked and spec is not. Every caller passes
        /// the query title as spec and a candidate title as reg.
        /// </summary>
        private static bool InstantiateListener(string spec,string reg)
        {
            if (!QueryListener(spec) && QueryListener(reg))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The test is case-sensitive. Callers pass lowercased DestroyListener output, so
        /// "Instrumental" in the original text is still found.
        /// </summary>
        public static bool QueryListener(string asset)
        {
            if (asset.Contains("instrumental"))
            {
                return true;
            }
            if (asset.Contains("off vocal"))
            {
                return true;
            }
            if (asset.Contains("伴奏"))
            {
                return true;
            }
            return asset.Contains("纯音乐");
        }

        /// <summary>
        /// Searches for a vocal counterpart of cont. This is another entry whose normalized title
        /// is not instrumental-marked, is a prefix of cont's title, and has the same artist. Its
        /// album must also equal cont's, or be a prefix of cont's album when that album is
        /// instrumental-marked. Example: "song (instrumental)" matches "song" by the same artist on
        /// the same album. The first match in list order is returned, or null if there is none.
        /// </summary>
        private static TokenSystemRole DefineListener(List<TokenSystemRole> spec, TokenSystemRole cont)
        {
            var nb = DestroyListener(cont.Title);
            var variables = DestroyListener(cont.Artist);
            var o = DestroyListener(cont.Album);
            foreach(var op in spec)
            {
                if (op != cont)
                {
                    var adapter = DestroyListener(op.Title);
                    var op_1 = DestroyListener(op.Artist);
                    var op_2 = DestroyListener(op.Album);
                    if (!QueryListener(adapter) && nb.StartsWith(adapter) && op_1 == variables )
                    {
                        if (op_2 == o)
                        {
                            return op;
                        }
                        if (o.StartsWith(op_2)&&QueryListener(o))
                        {
                            return op;
                        }
                    }
                }
            }
            return null;
        }
        #region 匹配结果主排序
        /// <summary>
        /// Same ordering as SortByScores, but the artist score is compared before the title score.
        /// The album score and the three tie-breakers come after, as before.
        /// </summary>
        public static void SortByArtistScore(List<TokenSystemRole> res)
        {

            res.Sort(new Comparison<TokenSystemRole>((ident, col) =>
            {
                // The scores are copied before swapping indexes 0 and 1, so the stored arrays are
                // left unchanged. For example, scores {0.9, 0.4, 1} are compared as {0.4, 0.9, 1}.
                float[] ap = new Func<float[],float[]>(upper=>{
                    if (upper.Length >= 2) {
                        float[] t = new float[upper.Length];
                        Array.Copy(upper, t, upper.Length);
                        float tmp = t[1];
                        t[1] = t[0];
                        t[0] = tmp;
                        return t;
                    }
                    return upper;
                })(ident.GetScores());
            float[] ado = new Func<float[],float[]>(adapter=>{ 
                    if (adapter.Length >= 2) {
                        float[] a = new float[adapter.Length];
                        Array.Copy(adapter, a, adapter.Length);
                        float tmp = a[1];
                        a[1] = a[0];
                        a[0] = tmp;
                        return a;
                    }
                    return adapter;
                })(col.GetScores());
                for (int ao = 0; ao < ap.Length; ao++)
                {
                    if (ap[ao] < ado[ao])
                        return 1;
                    if (ap[ao] > ado[ao])
                        return -1;
                }
                    // The ascending tie-breakers match those in SortByScores.
                    if (ident.InsertComparator() < col.InsertComparator())
                        return -1;
                    if (ident.InsertComparator() > col.InsertComparator())
                        return 1;
                    if (ident.EnableComparator() < col.EnableComparator())
                        return -1;
                    if (ident.EnableComparator() > col.EnableComparator())
                        return 1;
                    if (ident.ConnectComparator() < col.ConnectComparator())
                        return -1;
                    if (ident.ConnectComparator() > col.ConnectComparator())
                        return 1;
                return 0;
            }));
        }
        #endregion
    }
}
