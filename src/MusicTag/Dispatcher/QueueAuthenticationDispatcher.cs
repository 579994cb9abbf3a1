/*
 * Holds one search candidate for a music tag lookup and ranks lists of such candidates against a
 * query title, artist and album. MapExpression normalizes the query and candidate strings and
 * writes title, artist and album similarity scores into the instance's three-element rate array.
 * InvokeExpression or ConcatExpression then sort candidates by those scores and by three integer
 * tie-breakers. CustomizeExpression treats the list head as the current best match and may move
 * one candidate in front of it through a series of string-containment passes, preferring a vocal
 * version when the query is not instrumental. A static source list, handed to
 * SourceItem.JsonToSourceItemList with the saved settings string in the static constructor, is
 * shared by all callers, and CollectExpression is the common normalizer behind the containment
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTag.Listeners;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Web;

namespace MusicTag.Dispatcher
{
    internal partial class QueueAuthenticationDispatcher
    {
        /// <summary>
        /// 全局的搜索源排序表
        /// </summary>
        private static readonly List<SourceItem> _sourceItemList = new List<SourceItem>
        {
            new SourceItem(SOURCE.Music163, 0, true, false),
            new SourceItem(SOURCE.QQ, 1, true, false),
            new SourceItem(SOURCE.Xiami, 2, false, false),
            new SourceItem(SOURCE.ITunes, 3, false, false),
            new SourceItem(SOURCE.Kuwo, 3, false, false),
            new SourceItem(SOURCE.Brainz, 4, false, true),
            new SourceItem(SOURCE.Vgmdb, 5, false, true)
        };

        /// <summary>
        /// 静态构造器
        /// </summary>
        static QueueAuthenticationDispatcher()
        {
            // Passes the saved settings string together with the built-in default list, so the
            // entries above are what the list holds before this call; the readonly field means the
            // list object itself is never replaced, only handed over.
            SourceItem.JsonToSourceItemList(MusicTagWinApp.Properties.Settings.Default.CombTagsInfo_SourceItemList, _sourceItemList);
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        public static void TestExpression()
        {
            // Serializes the current live list, including any changes callers made through
            // LoginExpression, and assigns the JSON to the same settings property the static
            // constructor reads.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(_sourceItemList);
            MusicTagWinApp.Properties.Settings.Default.CombTagsInfo_SourceItemList = json;
        }


        /// <summary>
        /// Returns the shared static list itself, not a copy, so a caller's changes are seen by
        /// every later caller and by TestExpression.
        /// </summary>
        public static List<SourceItem> LoginExpression()
        {
            return _sourceItemList;
        }

        /// <summary>
        /// 获取排序后的源列表
        /// </summary>
        public static List<SourceItem> DestroyExpression()
        {
            // The shared list goes to SourceItem.GetSortedSourceItemList, and whatever that
            // returns is handed back unchanged.
            return SourceItem.GetSortedSourceItemList(LoginExpression());
        }

        /// <summary>
        /// Similarity scores for this candidate: index 0 is title, 1 is artist and 2 is album.
        /// CancelExpression fills them through InstantiateExpression, which hands out this same
        /// array, and both sort comparers read indexes 0 to 2.
        /// </summary>
        private readonly float[] m_PolicyFactory;

        /// <summary>
        /// 源类型
        /// </summary>
        private SOURCE SourceFactory;

        private string keyFactory;

        private string m_CollectionFactory;

        private string queueFactory;

        private string m_WatcherFactory;

        /// <summary>
        /// The rate array is always three long, which the comparers' fixed loop of three relies on.
        /// The three tie-breaker integers start at -1, while factoryItem and the string fields keep
        /// their defaults of 0 and null.
        /// </summary>
        public QueueAuthenticationDispatcher()
        {
            m_PolicyFactory = new float[3];
            itemItem = -1;
            requestItem = -1;
            initializerItem = -1;
            ValidateMapping(this);
        }

        public void StartExpression(SOURCE spec)
        {
            SourceFactory = spec;
        }

        public SOURCE AddExpression()
        {
            return SourceFactory;
        }

        public void RateExpression(string instance)
        {
            keyFactory = instance;
        }

        public string FillExpression()
        {
            return keyFactory;
        }

        /// <summary>
        /// Candidate title. MapExpression scores it against the query title, and
        /// CustomizeExpression normalizes it for its containment tests.
        /// </summary>
        public string Title
        {
            get => m_CollectionFactory;
            set => m_CollectionFactory = value;
        }

        public string Artist
        {
            get => queueFactory;
            set => queueFactory = value;
        }

        public string Album
        {
            get => m_WatcherFactory;
            set => m_WatcherFactory = value;
        }

        public void AwakeProducer(string first)
        {
            _HelperFactory = first;
        }

        public string ValidateProducer()
        {
            return _HelperFactory;
        }

        public void ListProducer(string value)
        {
            _MapperFactory = value;
        }

        public string SortProducer()
        {
            return _MapperFactory;
        }

        public void PostProducer(string key)
        {
            _TaskFactory = key;
        }

        public string ExcludeProducer()
        {
            return _TaskFactory;
        }

        public void ResolveProducer(string value)
        {
            _ConsumerFactory = value;
        }

        public string CalcProducer()
        {
            return _ConsumerFactory;
        }

        public int Track
        {
            get => m_StatusFactory;
            set => m_StatusFactory = value;
        }

        public int Disc
        {
            get => m_ProcFactory;
            set => m_ProcFactory = value;
        }

        private string _HelperFactory;

        private string _MapperFactory;

        private string valItem;

        private string decoratorItem;

        public void ReadProducer(string setup)
        {
            valItem = setup;
        }

        public string WriteProducer()
        {
            return valItem;
        }

        public void SetProducer(string value)
        {
            decoratorItem = value;
        }

        public string MoveProducer()
        {
            return decoratorItem;
        }

        private string _GetterItem;

        public string Comment
        {
            get => _GetterItem;
            set => _GetterItem = value;
        }

        private ObserverItem m_PrinterItem;

        private AlgoItem m_DefinitionItem;

        public void RestartProducer(ObserverItem spec)
        {
            m_PrinterItem = spec;
        }

        public ObserverItem OrderProducer()
        {
            return m_PrinterItem;
        }

        public void ReflectProducer(AlgoItem instance)
        {
            m_DefinitionItem = instance;
        }

        public AlgoItem CompareProducer()
        {
            return m_DefinitionItem;
        }

        /// <summary>
        /// Returns the live rate array, not a copy, so writing into the result changes this
        /// candidate's scores.
        /// </summary>
        public float[] InstantiateExpression()
        {
            return m_PolicyFactory;
        }

        private int m_ProcFactory;

        /// <summary>
        /// Returned by CalcProducer. MapExpression passes it as extra text that is compared against
        /// the query title, and CustomizeExpression passes it with Title to
        /// ValueItemComp.TestAuthentication to get a song name.
        /// </summary>
        private string _ConsumerFactory;

        private string _TaskFactory;

        private int m_StatusFactory;

        private string m_TokenizerItem;

        private int factoryItem;

        /// <summary>
        /// Read by RegisterProducer. It is the third tie-breaker in both comparers, and
        /// CustomizeExpression admits a candidate to its preferred groups only when this equals 0.
        /// </summary>
        private int itemItem;

        /// <summary>
        /// Read by InitProducer. It is the second tie-breaker, and CustomizeExpression groups
        /// candidates by whether it is below 1, below 2 or exactly 2.
        /// </summary>
        private int requestItem;

        /// <summary>
        /// Read by DestroyProducer. It is the first tie-breaker after the three scores, and lower
        /// values sort first.
        /// </summary>
        private int initializerItem;

        public void GetProducer(string info)
        {
            m_TokenizerItem = info;
        }

        public string CountProducer()
        {
            return m_TokenizerItem;
        }

        public void EnableProducer(int value)
        {
            factoryItem = value;
        }

        public int FindProducer()
        {
            return factoryItem;
        }

        public void VerifyProducer(int value)
        {
            itemItem = value;
        }

        public int RegisterProducer()
        {
            return itemItem;
        }

        public void CheckProducer(int value)
        {
            requestItem = value;
        }

        public int InitProducer()
        {
            return requestItem;
        }

        public void TestProducer(int value)
        {
            initializerItem = value;
        }

        public int DestroyProducer()
        {
            return initializerItem;
        }


        /// <summary>
        /// 计算本项与搜索信息在标题、艺术家、专辑上的相似度
        /// </summary>
        public void MapExpression(string res, string result, string serv)
        {
            // Compares the query title, artist and album (res, result, serv) with this candidate's
            // own fields. The scores land in this instance because InstantiateExpression returns
            // the array itself.
            CancelExpression(
                res, result, serv,
                Title, Artist, Album,
                CalcProducer(), InstantiateExpression()
            );
        }

        /// <summary>
        /// 计算标题、艺术家、专辑的相似度并写入 rates
        /// </summary>
        public static void CancelExpression(
            string title, string artist, string album,
            string itemTitle, string itemArtist, string itemAlbum,
            string itemExtra, float[] rates)
        {
            // Null candidate fields become empty strings, so the concatenations below never see
            // null. The query strings are not defaulted here, but InsertExpression skips null
            // entries in the array.
            string candidateTitle = itemTitle ?? "";
            string candidateArtist = itemArtist ?? "";
            string candidateAlbum = itemAlbum ?? "";
            string extraText = (itemExtra ?? "").Trim();
            string artistWithTitle = "";
            string artistWithExtra = "";
            string plainTitle = "";
            string plainExtra = "";

            // With no query artist, the candidate's artist is folded into its title variants so a
            // query title that contains the artist can still match. Example: title "Hello", artist
            // "Adele" and no extra text give candidateTitle "Hello Adele", artistWithTitle "Adele
            // Hello" and plainTitle "Hello". After InsertExpression strips whitespace these become
            // "HelloAdele", "AdeleHello" and "Hello".
            if (string.IsNullOrWhiteSpace(artist))
            {
                string originalTitle = candidateTitle;
                string originalExtra = extraText;
                plainTitle = originalTitle;
                candidateTitle = string.Concat(originalTitle, " ", candidateArtist);
                artistWithTitle = string.Concat(candidateArtist, " ", originalTitle);
                if (!string.IsNullOrWhiteSpace(originalExtra))
                {
                    plainExtra = originalExtra;
                    extraText = string.Concat(originalExtra, " ", candidateArtist);

                    //加上演唱者试试
                    artistWithExtra = (string) TestMapping(candidateArtist, " ", originalExtra);
                }

                // The artist slot is emptied, so the artist score compares the blank query artist
                // with an empty string instead of with the candidate's artist.
                candidateArtist = "";
            }

            // The index layout matters. Indexes 0 and 1 are the query and candidate title, 2 and 3
            // the artist, 4 and 5 the album, and 6 to 10 alternative title forms. Unused
            // alternatives stay empty and the loop below skips them.
            string[] cmp =
            {
                title,
                candidateTitle,
                artist,
                candidateArtist,
                album,
                candidateAlbum,
                extraText,
                artistWithTitle,
                artistWithExtra,
                plainTitle,
                plainExtra
            };
            // Normalizes every element in place: all whitespace is removed, full-width punctuation
            // is converted, then AssetExpression is applied. The separating spaces inserted above
            // are therefore gone before scoring.
            VisitMapping(cmp);
            // The title score is the best of the plain title comparison and each non-empty
            // alternative at indexes 6 to 10. Extra text therefore counts toward the title score
            // even when the query has an artist.
            rates[0] = UtilsRequestListener.ResetRules(cmp[0], cmp[1]);
            for (int j = 6; j <= 10; j++)
            {
                if (!string.IsNullOrEmpty(cmp[j]))
                {
                    rates[0] =
                        Math.Max(UtilsRequestListener.ResetRules(cmp[0], cmp[j]),
                            rates[0]);
                }
            }

            // The artist score uses CountRules, while title and album use ResetRules.
            rates[1] = UtilsRequestListener.CountRules(cmp[2], cmp[3]);
            rates[2] = UtilsRequestListener.ResetRules(cmp[4], cmp[5]);
        }


        /// <summary>
        /// 参照标题对搜索结果进行排序
        /// </summary>
        /// <param name="task"></param>
        public static void InvokeExpression(List<QueueAuthenticationDispatcher> task)
        {
            // Orders candidates best first. A higher title score wins, then a higher artist score,
            // then a higher album score. When all three are equal, lower DestroyProducer, then
            // InitProducer, then RegisterProducer values come first. Example: rates {0.9, 0.5, 0}
            // sort ahead of {0.9, 0.4, 1} because the artist index decides. Ties on all six keys
            // return 0, and List.Sort does not keep the original order of such ties.
            task.Sort((lhs, rhs) =>
            {
                float[] lShortnessDegree = lhs.InstantiateExpression();
                float[] rShortnessDegree = rhs.InstantiateExpression();

                // Higher scores sort first, so a lower left score returns 1 to place the left item
                // after the right one.
                for (int i = 0; i < 3; i++)
                {
                    if (lShortnessDegree[i] < rShortnessDegree[i])
                    {
                        return 1;
                    }

                    if (lShortnessDegree[i] > rShortnessDegree[i])
                    {
                        return -1;
                    }
                }

                // These checks run only once all three scores are equal, and smaller values go
                // first.
                if (lhs.DestroyProducer() < rhs.DestroyProducer())
                {
                    return -1;
                }

                if (lhs.DestroyProducer() > rhs.DestroyProducer())
                {
                    return 1;
                }

                if (lhs.InitProducer() < rhs.InitProducer())
                {
                    return -1;
                }

                if (lhs.InitProducer() > rhs.InitProducer())
                {
                    return 1;
                }

                if (lhs.RegisterProducer() < rhs.RegisterProducer())
                {
                    return -1;
                }

                if (lhs.RegisterProducer() > rhs.RegisterProducer())
                {
                    return 1;
                }

                return 0;
            });
        }


        /// <summary>
        /// 参照首选项、专辑名和标题对搜索结果进行优先级排序
        /// </summary>
        public static void CustomizeExpression(string asset, string cfg, string proc,
            List<QueueAuthenticationDispatcher> pol2)
        {
            // An empty list is left untouched. The three query strings are normalized once here,
            // so every containment test below compares normalized forms. asset is used as the
            // title, cfg as the artist and proc as the album.
            if (pol2.Any())
            {
                asset = CollectExpression(asset);
                cfg = CollectExpression(cfg);
                proc = CollectExpression(proc);

                /** Move First Priority **/
                var sorted = false;
                // Every pass below tries to replace this head. Each pass moves at most one item to
                // the front and sets sorted, which stops the later passes.
                QueueAuthenticationDispatcher f = pol2[0];
                // This branch runs when a query artist exists but the head's artist score is below
                // 0.8. cfg.Any() tests the string as a character sequence, so it means non-empty.
                if (cfg.Any() &&
                    f.InstantiateExpression()[1] < 0.8 // artist 不完全准确 
                )
                {
                    // abs gets the head plus candidates whose RegisterProducer is 0 and
                    // InitProducer is below 2. sabs gets candidates with RegisterProducer 0 and
                    // InitProducer below 1, including the head if it qualifies. nfiles gets the
                    // head plus the other sabs members.
                    var abs = new List<QueueAuthenticationDispatcher>();
                    var sabs = new List<QueueAuthenticationDispatcher>();
                    var nfiles = new List<QueueAuthenticationDispatcher>();
                    abs.Add(f);
                    nfiles.Add(f);
                    foreach (QueueAuthenticationDispatcher t in pol2)
                    {
                        if (t.RegisterProducer() == 0)
                        {
                            if (t.InitProducer() < 2)
                            {
                                if (t != f)
                                {
                                    abs.Add(t);
                                }
                            }

                            if (t.InitProducer() < 1)
                            {
                                sabs.Add(t);
                                if (t != f)
                                {
                                    nfiles.Add(t);
                                }
                            }
                        }
                    }

                    // abs is reordered with the artist score before the title score, so abs[0] may
                    // no longer be the head; pol2 keeps its order.
                    ConcatExpression(abs);
                    // Head values are normalized once for reuse. The song name is
                    // ValueItemComp.TestAuthentication applied to CalcProducer and Title, then
                    // passed through CollectExpression.
                    string f_title = CollectExpression(f.Title);
                    string f_song_name = CollectExpression(ValueItemComp.TestAuthentication(f.CalcProducer(), f.Title));
                    string f_artist = CollectExpression(f.Artist);
                    string f_album = CollectExpression(f.Album);
                    // First pass: looks for a candidate whose artist score is at least 0.8 and
                    // whose song name and album both overlap the query; both albums must be
                    // non-empty. NewExpression accepts containment either way, so "love" and "love
                    // song" match.
                    foreach (QueueAuthenticationDispatcher nr in abs)
                    {
                        if (nr != f && nr.InstantiateExpression()[1] >= 0.8)
                        {
                            string r_title = CollectExpression(nr.Title);
                            string r_song_name = CollectExpression(ValueItemComp.TestAuthentication(nr.CalcProducer(),
                                nr.Title));
                            string r_album = CollectExpression(nr.Album);
                            if ((NewExpression(r_song_name, asset) && r_album.Any() &&
                                 proc.Any() && NewExpression(r_album, proc)))
                            {
                                // If the query is not instrumental but this candidate's title is,
                                // the candidate's vocal twin from CalculateExpression is promoted
                                // instead. When no twin exists, the candidate itself is used.
                                QueueAuthenticationDispatcher r = RunExpression(asset, r_title)
                                    ? CalculateExpression(pol2, nr)
                                    : nr;
                                r = r ?? nr;
                                ConnectExpression(pol2, r);
                                sorted = true;
                                break;
                            }
                        }
                    }

                    //同名
                    if (!sorted)
                    {
                        // Second pass: matches on song name only, for abs members with an artist
                        // score of at least 0.8.
                        foreach (QueueAuthenticationDispatcher nr in abs)
                        {
                            if (nr != f && nr.InstantiateExpression()[1] >= 0.8)
                            {
                                var nr_title = CollectExpression(nr.Title);
                                if (NewExpression(CollectExpression(
                                            ValueItemComp.TestAuthentication(nr.CalcProducer(), nr.Title)), asset))
                                {
                                    QueueAuthenticationDispatcher r = RunExpression(asset, nr_title)
                                        ? CalculateExpression(pol2, nr)
                                        : nr;
                                    r = r ?? nr;
                                    ConnectExpression(pol2, r);

                                    sorted = true;
                                    break;
                                }
                            }
                        } //same song name
                    }

                    //专辑
                    if (!sorted && f_album.Any())
                    {
                        // Third pass, run only when the head has an album. It scans the whole list
                        // for an InitProducer of exactly 2, album and artist equal to the
                        // normalized query, and an overlapping song name. Instrumental titles are
                        // rejected here instead of being swapped for a twin.
                        foreach (QueueAuthenticationDispatcher nr in pol2)
                        {
                            if (nr != f && nr.InitProducer() == 2)
                            {
                                var nr_title = CollectExpression(nr.Title);
                                string song_name =
                                    CollectExpression(ValueItemComp.TestAuthentication(nr.CalcProducer(), nr.Title));
                                string narts = CollectExpression(nr.Artist);
                                string nras = CollectExpression(nr.Album);
                                
                                    if (nras.Any() && nras == proc && narts == cfg &&
                                        NewExpression(song_name, asset) && !RunExpression(asset, nr_title))
                                    {
                                        ConnectExpression(pol2, nr);

                                        sorted = true;
                                        break;
                                    }
                            }
                        }
                    }

                    if (!sorted && f_album.Any())
                    {
                        // Fourth pass: like the third but for InitProducer below 2, and with album
                        // containment instead of equality. The artist must still equal the query
                        // exactly.
                        foreach (QueueAuthenticationDispatcher nr in pol2)
                        {
                            if ((nr != f) && nr.InitProducer() < 2)
                            {
                                var nr_title = CollectExpression(nr.Title);
                                string song_name =
                                    CollectExpression(ValueItemComp.TestAuthentication(nr.CalcProducer(), nr.Title));
                                string narts = CollectExpression(nr.Artist);
                                string nras = CollectExpression(nr.Album);
                                if (nras.Any() && NewExpression(nras, proc) && narts == cfg &&
                                    NewExpression(song_name, asset) && !RunExpression(asset, nr_title))
                                {
                                    ConnectExpression(pol2, nr);

                                    sorted = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!sorted && f_album.Any())
                    {
                        // Fifth pass: abs members whose artist, song name and album all overlap
                        // the query. Here the artist is tested by containment rather than by the
                        // 0.8 score.
                        foreach (QueueAuthenticationDispatcher nr in abs)
                        {
                            if (NewExpression(CollectExpression(nr.Artist), cfg))
                            {
                                var nr_title = CollectExpression(nr.Title);
                                string song_name =
                                    CollectExpression(ValueItemComp.TestAuthentication(nr.CalcProducer(), nr.Title));
                                string nalbum = CollectExpression(nr.Album);
                                if (nalbum.Any() && NewExpression(song_name, asset) && NewExpression(nalbum, proc))
                                {
                                    QueueAuthenticationDispatcher r = RunExpression(asset, nr_title)
                                        ? CalculateExpression(pol2, nr)
                                        : nr;
                                    r = r ?? nr;
                                    ConnectExpression(pol2, r);
                                    sorted = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!sorted)
                    {
                        // Sixth pass: nfiles members whose artist and song name overlap the query,
                        // with no album check. nfiles begins with the head, so a head that passes
                        // ends the search and leaves the list unchanged.
                        foreach (QueueAuthenticationDispatcher nr in nfiles)
                        {
                            if (NewExpression(CollectExpression(nr.Artist), cfg))
                            {
                                var nr_title = CollectExpression(nr.Title);
                                if (NewExpression(CollectExpression(
                                            ValueItemComp.TestAuthentication(nr.CalcProducer(), nr.Title)), asset))
                                {
                                    QueueAuthenticationDispatcher r = RunExpression(asset, nr_title)
                                        ? CalculateExpression(pol2, nr)
                                        : nr;
                                    r = r ?? nr;
                                    ConnectExpression(pol2, r);
                                    sorted = true;
                                    break;
                                }
                            }
                        }
                    }

                    /** Title **/
                    QueueAuthenticationDispatcher firstAb = abs[0];
                    // Title pass: promotes the best-artist entry of abs when it is not the head
                    // and has an artist score of at least 0.8. The head must also have a song name
                    // that does not overlap the query and a title score below 0.8.
                    if (!sorted && firstAb != f && firstAb.InstantiateExpression()[1] >= 0.8 &&
                        !NewExpression(f_song_name, asset) && f.InstantiateExpression()[0] < 0.8)
                    {
                        string firstTitle = CollectExpression(firstAb.Title);
                        QueueAuthenticationDispatcher first = RunExpression(asset, firstTitle)
                            ? CalculateExpression(pol2, firstAb)
                            : firstAb;
                        first = first ?? firstAb;
                        ConnectExpression(pol2, first);
                        sorted = true;
                    }

                    if (!sorted && sabs.Any())
                    {
                        // matched says the head already fits. Its song name and album overlap the
                        // query, both albums are present, and the head title and the query agree
                        // on being instrumental. The loop runs when this fails or when the head's
                        // artist does not overlap the query artist.
                        bool matched = NewExpression(f_song_name, asset) && f_album.Any() && proc.Any() &&
                                       NewExpression(f_album, proc) &&
                                       DefineExpression(asset) == DefineExpression(f_title);
                        if (!matched || !NewExpression(f_artist, cfg))
                        {
                            foreach (QueueAuthenticationDispatcher nr in sabs)
                            {
                                if (nr != f)
                                {
                                    string nr_title = CollectExpression(nr.Title);
                                    string song_name =
                                        CollectExpression(ValueItemComp.TestAuthentication(nr.CalcProducer(), nr.Title));
                                    string narts = CollectExpression(nr.Artist);
                                    string nras = CollectExpression(nr.Album);
                                    // Skips candidates whose song name and album do not both
                                    // overlap the query. It also skips a candidate when the head
                                    // already matched, the head title is not an instrumental of a
                                    // vocal query, and the head's title score is higher than the
                                    // candidate's.
                                    if (!NewExpression(song_name, asset) || !nras.Any() || !proc.Any() ||
                                        !NewExpression(nras, proc) ||
                                        (!RunExpression(asset, f_title) && matched &&
                                         f.InstantiateExpression()[0] > nr.InstantiateExpression()[0]))
                                    {
                                        continue;
                                    }

                                    QueueAuthenticationDispatcher r = RunExpression(asset, nr_title)
                                        ? CalculateExpression(pol2, nr)
                                        : nr;
                                    // Unlike the earlier passes, a missing twin drops this
                                    // candidate and the search continues.
                                    if (r == null)
                                    {
                                        continue;
                                    }

                                    // A candidate identical to the head in normalized title,
                                    // artist and album is not moved, but it still counts as
                                    // matched, so the fallback below is skipped.
                                    if (nr_title != f_title || narts != f_artist || nras != f_album)
                                    {
                                        ConnectExpression(pol2, r);
                                        sorted = true;
                                    }

                                    matched = true;
                                    break;
                                }

                                // Reached only when nr is the head, since every other path
                                // continues or breaks. The loop therefore stops at the head if
                                // matched was already true before the loop.
                                if (matched)
                                {
                                    break;
                                }
                            }

                            // Fallback for when nothing matched and the head's artist does not
                            // overlap the query. It also needs the query or head album to be
                            // missing, or the head's album score below 0.8 with no album overlap.
                            if (!matched && !NewExpression(f_artist, cfg) &&
                                (!proc.Any() || !f_album.Any() ||
                                 (f.InstantiateExpression()[2] < 0.8 && !NewExpression(f_album, proc))))
                            {
                                // Only candidates placed before the head in sabs are examined; the
                                // loop ends on reaching the head.
                                foreach (QueueAuthenticationDispatcher nr in sabs)
                                {
                                    if (nr == f)
                                    {
                                        break;
                                    }

                                    string nr_title = CollectExpression(nr.Title);
                                    string song_name =
                                        CollectExpression(ValueItemComp.TestAuthentication(nr.CalcProducer(), nr.Title));
                                    string narts = CollectExpression(nr.Artist);
                                    if (NewExpression(song_name, asset))
                                    {
                                        // A candidate qualifies when the head's song is a poor fit
                                        // (no overlap and a title score below 0.8) or when the
                                        // candidate's own title score is at least 0.8. The next
                                        // test then needs an artist overlap, a head artist score
                                        // below 0.5, or a candidate artist score at least equal to
                                        // the head's.
                                        if ((!NewExpression(f_song_name, asset) && f.InstantiateExpression()[0] < 0.8) ||
                                            nr.InstantiateExpression()[0] >= 0.8)
                                        {
                                            if (NewExpression(narts, cfg) || f.InstantiateExpression()[1] < 0.5 ||
                                                nr.InstantiateExpression()[1] >= f.InstantiateExpression()[1])
                                            {
                                                QueueAuthenticationDispatcher r = RunExpression(asset, nr_title)
                                                    ? CalculateExpression(pol2, nr)
                                                    : nr;
                                                if (r != null)
                                                {
                                                    ConnectExpression(pol2, r);
                                                    sorted = true;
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
                else if (cfg.Any() && f.InstantiateExpression()[1] >= 0.8)
                {
                    // Branch for a head whose artist score is at least 0.8. It looks for the same
                    // song on a better album only when the head's song overlaps the query or its
                    // title score is at least 0.8. Both albums must also be present, must not
                    // overlap, and the head's album score must be below 0.8.
                    string f_song_name = CollectExpression(ValueItemComp.TestAuthentication(f.CalcProducer(), f.Title));
                    string f_album = CollectExpression(f.Album);
                    if ((NewExpression(f_song_name, asset) || f.InstantiateExpression()[0] >= 0.8) &&
                        proc.Any() && f_album.Any() && !NewExpression(f_album, proc) &&
                        f.InstantiateExpression()[2] < 0.8)
                    {
                        foreach (QueueAuthenticationDispatcher nr in pol2)
                        {
                            string nr_title = CollectExpression(nr.Title);
                            string song_name =
                                CollectExpression(ValueItemComp.TestAuthentication(nr.CalcProducer(), nr.Title));
                            string narts = CollectExpression(nr.Artist);
                            string nras = CollectExpression(nr.Album);
                            if (nr != f && nras.Any() && NewExpression(song_name, asset))
                            {
                                // The candidate's song must be close to the head's, either by a
                                // title score of at least 0.8 or by containing the head's song
                                // name. After that, artist overlap, an artist score of at least
                                // 0.8, album overlap and an album score no lower than the head's
                                // are required.
                                if (nr.InstantiateExpression()[0] >= 0.8 || song_name.Contains(f_song_name))
                                {
                                    if (NewExpression(narts, cfg) && nr.InstantiateExpression()[1] >= 0.8 &&
                                        NewExpression(nras, proc) &&
                                        nr.InstantiateExpression()[2] >= f.InstantiateExpression()[2] &&
                                        !RunExpression(asset, nr_title))
                                    {
                                        ConnectExpression(pol2, nr);
                                        sorted = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (!cfg.Any())
                {
                    // With no query artist, a head whose title score is below 0.5 and whose song
                    // name does not overlap the query is replaced. The replacement is the first
                    // other candidate with RegisterProducer 0, InitProducer below 2 and an
                    // overlapping song name.
                    string f_song_name = CollectExpression(ValueItemComp.TestAuthentication(f.CalcProducer(), f.Title));
                    if (f.InstantiateExpression()[0] < 0.5 && !NewExpression(f_song_name, asset))
                    {
                        foreach (QueueAuthenticationDispatcher nr in pol2)
                        {
                            if (nr != f && nr.RegisterProducer() == 0 && nr.InitProducer() < 2 &&
                                NewExpression(CollectExpression(
                                    ValueItemComp.TestAuthentication(nr.CalcProducer(), nr.Title)), asset))
                            {
                                ConnectExpression(pol2, nr);
                                sorted = true;
                                break;
                            }
                        }
                    }
                }

                // This final accompaniment check also runs after an earlier pass has moved an
                // item. Both the test and the twin look-up use pol2[0], the current head.
                if (cfg.Any() && pol2.Count > 1)
                {
                    // If the head is instrumental while the query is not, the head's vocal twin is
                    // moved in front of it; with no twin, the order stays as it is.
                    string f_title = CollectExpression(pol2[0].Title);
                    if (RunExpression(asset, f_title))
                    {
                        QueueAuthenticationDispatcher r = CalculateExpression(pol2, pol2[0]);
                        if (r != null)
                        {
                            ConnectExpression(pol2, r);
                        }
                    }
                }
            }
        }

        public static void ChangeExpression(string key, string col, string[] pool)
        {
            // key is compiled as a regular expression, not literal text; the full-width characters
            // InsertExpression passes contain no regex metacharacters. Null entries stay null and
            // the array is changed in place.
            Regex pattern = new Regex(key);
            for (int i = 0; i < pool.Length; i++)
            {
                if (pool[i] != null)
                {
                    pool[i] = pattern.Replace(pool[i], col);
                }
            }
        }


        public static void UpdateExpression(string[] def)
        {
            // Replaces each non-null element in place with its AssetExpression result.
            for (int i = 0; i < def.Length; i++)
            {
                if (def[i] != null)
                {
                    def[i] = AssetExpression(def[i]);
                }
            }
        }

        public static string AssetExpression(string ident)
        {
            // Delegates to the object returned by ValInitializer.ChangeStub. InsertExpression and
            // CollectExpression both end with this step.
            return ValInitializer.ChangeStub().CustomizeStub(ident);
        }

        public static void InsertExpression(string[] item)
        {
            // Unlike CollectExpression, this removes whitespace entirely and does not lowercase.
            // Example: "Love  Song （Live）" becomes "LoveSong(Live)" before the final
            // AssetExpression pass.
            MoveMapping(@"\s+", "", item);
            ChangeExpression("（", "(", item);
            ChangeExpression("）", ")", item);
            ChangeExpression("！", "!", item);
            ChangeExpression("？", "?", item);
            ChangeExpression("…", "...", item);
            ChangeExpression("，", ",", item);
            ChangeExpression("。", ".", item);
            ChangeExpression("：", ":", item);
            MoveMapping(@"．", ".", item);
            UpdateExpression(item);
        }


        /// <summary>
        /// 清理，将常见符号转换为半角，多余空格清理
        /// 该方法常用
        /// </summary>
        public static string CollectExpression(string config)
        {
            // Order matters. Whitespace is unified to plain spaces before the spaces after
            // punctuation and around slashes are stripped, and runs of spaces are collapsed last.
            // Example: "Love Song （Live）：  Part 2 / B" becomes "Love Song (Live):Part 2/B" at the
            // collapse step, then goes through AssetExpression, lowercasing and trimming.
            config = ValueItemComp.TestAuthentication(config, "");
            config = (string) ComputeMapping(config, "（", "(");
            config = config.Replace("）", ")");
            config = config.Replace("！", "!");
            config = config.Replace("？", "?");
            config = config.Replace("\u2026", "...");
            config = config.Replace("\uFF0C", ",");
            config = (string) ComputeMapping(config, "。", ".");
            config = config.Replace("\uFF1A", ":");
            config = (string) ComputeMapping(config, "．", ".");
            config = Regex.Replace(config, @"\s", " ");
            config = Regex.Replace(config, @":[ ]+", ":");
            config = Regex.Replace(config, @",[ ]+", ",");
            config = (string) PublishMapping(config, @"\.[ ]+", ".");
            config = Regex.Replace(config, @"\![ ]+", "!");
            config = Regex.Replace(config, @"\?[ ]+", "?");
            config = Regex.Replace(config, @" +[/]", "/");
            config = Regex.Replace(config, @"[/][ ]+", "/");
            config = Regex.Replace(config, @" {2,}", " ");
            config = AssetExpression(config);
            // Lowercasing makes later equality and Contains tests on these values
            // case-insensitive, including the English instrumental markers DefineExpression looks
            // for.
            return ((string) GetMapping(config)).Trim();
        }

        /// <summary>
        /// 检查两段文字中是否有一段包含另一段
        /// </summary>
        public static bool NewExpression(string asset, string token)
        {
            // True when either string contains the other, so the argument order does not matter.
            // An empty string on either side yields true, which means an empty query title matches
            // every song name.
            return asset.Contains(token) || StopMapping(token, asset);
        }

        /// <summary>
        /// 将指定项移到列表首位
        /// </summary>
        private static void ConnectExpression(List<QueueAuthenticationDispatcher> instance,
            QueueAuthenticationDispatcher second)
        {
            // Remove drops only the first occurrence, so moving the current head leaves the list
            // unchanged. An item not already in the list is simply inserted, growing the list by
            // one.
            instance.Remove(second);
            instance.Insert(0, second);
        }


        /// <summary>
        /// key 不是伴奏而 ivk 是伴奏
        /// </summary>
        private static bool RunExpression(string key, string ivk)
        {
            // True only when the query side is not instrumental and the candidate side is. Both
            // arguments are expected in normalized form.
            return !DefineExpression(key) && DefineExpression(ivk);
        }


        /// <summary>
        /// 判断一段文字是否包含伴奏的相关词
        /// </summary>
        public static bool DefineExpression(string setup)
        {
            // The checks are case-sensitive, so the English markers are found only in lowercased
            // text such as CollectExpression output.
            if (setup.Contains("instrumental") || setup.Contains("off vocal") || StopMapping(setup, "伴奏"))
            {
                return true;
            }

            return setup.Contains("纯音乐");
        }


        /// <summary>
        /// 从搜索队列里寻找歌名和专辑名都有一部分匹配的项
        /// 找不到则返回 null
        /// </summary>
        private static QueueAuthenticationDispatcher CalculateExpression(List<QueueAuthenticationDispatcher> task,
            QueueAuthenticationDispatcher second)
        {
            // Returns the first other candidate whose title is not instrumental and is a prefix of
            // this candidate's title, with the same artist. Its album must be the same, or a
            // prefix of this candidate's album when that album is instrumental. Example: "song
            // (off vocal)" pairs with "song" by the same artist on the same album.
            string second_title = CollectExpression(second.Title);
            string second_artist = CollectExpression(second.Artist);
            string second_album = CollectExpression(second.Album);
            foreach (QueueAuthenticationDispatcher f in task)
            {
                if (f != second)
                {
                    string first_title = CollectExpression(f.Title);
                    string first_artist = CollectExpression(f.Artist);
                    string first_album = CollectExpression(f.Album);
                    if (!DefineExpression(first_title))
                    {
                        if (second_title.StartsWith(first_title) && first_artist == second_artist)
                        {
                            if (first_album == second_album ||
                                (second_album.StartsWith(first_album) && DefineExpression(second_album)))
                            {
                                return f;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 参照标题和其他信息对搜索结果进行排序
        /// </summary>
        public static void ConcatExpression(List<QueueAuthenticationDispatcher> def)
        {
            // 交换前两项，使艺术家相似度先于标题相似度比较
            Func<float[], float[]> swapRates = level =>
            {
                // Arrays shorter than two are returned as they are. Otherwise a copy is swapped,
                // so the candidates' stored rates keep their order.
                if (level.Length < 2)
                {
                    return level;
                }

                float[] swapped = new float[level.Length];
                Array.Copy(level, swapped, level.Length);
                float temp = swapped[1];
                swapped[1] = swapped[0];
                swapped[0] = temp;
                return swapped;
            };

            // Same ordering as InvokeExpression, except that the artist score decides before the
            // title score. The album score and the three tie-breakers follow unchanged.
            def.Sort((first, second) =>
            {
                float[] firstAuthenticationRate = swapRates(first.InstantiateExpression());
                float[] secondAuthenticationRate = swapRates(second.InstantiateExpression());
                for (int i = 0; i < 3; i++)
                {
                    if (firstAuthenticationRate[i] < secondAuthenticationRate[i])
                    {
                        return 1;
                    }

                    if (firstAuthenticationRate[i] > secondAuthenticationRate[i])
                    {
                        return -1;
                    }
                }

                if (first.DestroyProducer() < second.DestroyProducer())
                {
                    return -1;
                }

                if (first.DestroyProducer() > second.DestroyProducer())
                {
                    return 1;
                }

                if (first.InitProducer() < second.InitProducer())
                {
                    return -1;
                }

                if (first.InitProducer() > second.InitProducer())
                {
                    return 1;
                }

                if (first.RegisterProducer() < second.RegisterProducer())
                {
                    return -1;
                }

                if (first.RegisterProducer() > second.RegisterProducer())
                {
                    return 1;
                }

                return 0;
            });
        }
        

        /// <summary>
        /// Always returns true, with no side effects.
        /// </summary>
        internal static bool PatchMapping()
        {
            return true;
        }

        internal static bool PushMapping()
        {
            return false;
        }

        /// <summary>
        /// Concatenates the three values as strings. A null operand adds nothing, and a non-string
        /// argument throws InvalidCastException.
        /// </summary>
        internal static object TestMapping(object a, object b, object c)
        {
            return (string) a + (string) b + (string) c;
        }

        /// <summary>
        /// Casts the argument to a string array and normalizes it in place through
        /// InsertExpression.
        /// </summary>
        internal static void VisitMapping(object a)
        {
            InsertExpression((string[]) a);
        }

        /// <summary>
        /// Forwards to ChangeExpression, so the first argument is used as a regular expression
        /// pattern.
        /// </summary>
        internal static void MoveMapping(object a, object b, object c)
        {
            ChangeExpression((string) a, (string) b, (string[]) c);
        }

        internal static object ComputeMapping(object a, object b, object c)
        {
            // Plain text replacement; unlike PublishMapping, no regex is involved.
            return ((string) a).Replace((string) b, (string) c);
        }

        internal static object PublishMapping(object a, object b, object c)
        {
            // Regex replacement, so the second argument is a pattern.
            return Regex.Replace((string) a, (string) b, (string) c);
        }

        internal static object GetMapping(object a)
        {
            // ToLower without arguments follows the current culture's casing rules.
            return ((string) a).ToLower();
        }

        internal static bool StopMapping(object a, object b)
        {
            // Ordinal test of whether b occurs in a. The argument order matters here, unlike
            // NewExpression.
            return ((string) a).Contains((string) b);
        }
    }
}
