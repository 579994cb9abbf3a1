/*
 * Scores search results from several tag sources against the title, artist and album being looked
 * up, then reorders the result list so a better candidate sits first. A static list of source
 * settings is built from defaults, has a stored JSON setting applied, and is written back by
 * StopPrinter. Each instance holds one candidate's fields and a three-slot score array, which
 * IncludePrinter fills through WritePrinter after both sides are normalized. ConcatPrinter and
 * CheckPrinter both read those scores, so scoring must happen first. CheckPrinter takes the list's
 * first entry as the current pick and applies ordered fallback rules built on ForgotPrinter
 * normalization, containment tests and instrumental-version checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MusicTag.Filters;
using MusicTag.Exporters;
using MusicTag.Producers;
using MusicTagWinApp.Queues;
using MusicTagWinApp.Web;
using Newtonsoft.Json;

namespace MusicTag.Watchers
{
    /// <summary>
    /// Each instance is one candidate result: tag text, track and disc numbers, a
    /// BroadcasterParserExporter and a DatabasePredicateProducer reference, a SOURCE value, three
    /// ranking integers and the score array. The static members operate on lists of these.
    /// </summary>
    internal class InitializerOrderWatcher
    {
        /// <summary>
        /// Shared by the whole type and built once by the static constructor. DeletePrinter returns
        /// this same list object, so any edit made through it changes what StopPrinter saves.
        /// </summary>
        private static readonly List<SourceItem> listenerService;

        public static List<SourceItem> DeletePrinter()
        {
            return listenerService;
        }

        /// <summary>
        /// Passes the shared list to SourceItem.GetSortedSourceItemList and returns that method's
        /// result; the ordering rules live there.
        /// </summary>
        public static List<SourceItem> ReflectPrinter()
        {
            return SourceItem.GetSortedSourceItemList(DeletePrinter());
        }

        /// <summary>
        /// Runs once, before the type is first used. The seven defaults are created first, then the
        /// stored settings string and this list go to SourceItem.JsonToSourceItemList. Stored
        /// values therefore act on the defaults, and the readonly field keeps pointing at the same
        /// list.
        /// </summary>
        static InitializerOrderWatcher()
        {
            listenerService = new List<SourceItem>
            {
                new SourceItem(SOURCE.Music163, 0, true, false),
                new SourceItem(SOURCE.QQ, 1, true, false),
                new SourceItem(SOURCE.Xiami, 2, false, false),
                new SourceItem(SOURCE.ITunes, 3, false, false),
                new SourceItem(SOURCE.Kuwo, 3, false, false),
                new SourceItem(SOURCE.Brainz, 4, false, true),
                new SourceItem(SOURCE.Vgmdb, 5, false, true)
            };
            SourceItem.JsonToSourceItemList(MusicTagWinApp.Properties.Settings.Default.CombTagsInfo_SourceItemList, DeletePrinter());
        }

        /// <summary>
        /// Serializes the shared list with Json.NET into the setting the static constructor reads.
        /// It only assigns the property; nothing here calls Save, which ApplicationSettingsBase
        /// needs before the value persists.
        /// </summary>
        public static void StopPrinter()
        {
            var json = JsonConvert.SerializeObject(DeletePrinter());
            MusicTagWinApp.Properties.Settings.Default.CombTagsInfo_SourceItemList = json;
        }

        /// <summary>
        /// Slot 0 holds the title score, slot 1 the artist score and slot 2 the album score, as
        /// WritePrinter writes them. The comparers and CheckPrinter read these indices directly,
        /// using 0.8 and 0.5 as thresholds.
        /// </summary>
        readonly float[] issuerService = new float[3]; // 用于存储各属性的匹配度

        /// <summary>
        /// Returns the live array, not a copy. That is how IncludePrinter's call to WritePrinter
        /// updates this instance's scores in place.
        /// </summary>
        public float[] PrintPrinter()
        {
            return issuerService;
        }

        public SOURCE VerifyPrinter() { return _PrototypeService; }

        public void SortPrinter(SOURCE reference) { _PrototypeService = reference; }

        private MusicTagWinApp.Web.SOURCE _PrototypeService;
        public string RatePrinter() { return _ThreadService; }

        public void AwakePrinter(string res) { _ThreadService = res; }

        private string _ThreadService;
        public string Title { get { return _ProxyService; } set { _ProxyService = value; } }

        private string _ProxyService;
        public string Artist { get { return _WorkerService; } set { _WorkerService = value; } }

        private string _WorkerService;
        public string Album { get { return definitionService; } set { definitionService = value; } }

        private string definitionService;
        public string StartPrinter() { return m_RoleService; }

        public void ReadPrinter(string v) { m_RoleService = v; }

        private string m_RoleService;
        public string QueryPrinter() { return descriptorService; }

        public void SetPrinter(string value) { descriptorService = value; }

        private string descriptorService;
        public string MapPrinter() { return _IteratorService; }

        public void PublishPrinter(string last) { _IteratorService = last; }

        private string _IteratorService;
        public string ManagePrinter() { return utilsService; }

        public void PopPrinter(string spec) { utilsService = spec; }

        private string utilsService;
        public int Track { get { return consumerService; } set { consumerService = value; } }

        private int consumerService;
        public int Disc { get { return _GlobalService; } set { _GlobalService = value; } }

        private int _GlobalService;
        public string RegisterMock() { return statusService; }

        public void RestartMock(string task) { statusService = task; }

        private string statusService;
        public string SelectMock() { return m_InitializerService; }

        public void FlushMock(string v) { m_InitializerService = v; }

        private string m_InitializerService;
        public BroadcasterParserExporter InstantiateMock() { return m_ProcessService; }

        public void SearchMock(BroadcasterParserExporter item) { m_ProcessService = item; }

        private BroadcasterParserExporter m_ProcessService;
        public DatabasePredicateProducer InitMock() { return m_StateService; }

        public void NewMock(DatabasePredicateProducer ident) { m_StateService = ident; }

        private DatabasePredicateProducer m_StateService;
        public string Comment { get { return m_StrategyService; } set { m_StrategyService = value; } }

        private string m_StrategyService;
        public string ValidateMock() { return m_RefService; }

        public void DestroyMock(string spec) { m_RefService = spec; }

        private string m_RefService;
        /// <summary>
        /// ResetMock, CustomizeMock and ListMock start at -1. Both comparers order them ascending,
        /// so on tied scores an unset -1 ranks ahead of any non-negative value.
        /// </summary>
        public int ResetMock() { return m_ConnectionService; }

        public void ComputeMock(int value) { m_ConnectionService = value; }

        private int m_ConnectionService = -1;

        /// <summary>
        /// CheckPrinter uses this value as a gate: below 2 admits an entry to its gt list, below 1
        /// to ft, and exactly 2 selects one of its album passes.
        /// </summary>
        public int CustomizeMock() { return m_GetterService; }

        public void CalculateMock(int indexOf_key) { m_GetterService = indexOf_key; }

        private int m_GetterService = -1;

        public int ListMock() { return m_FacadeService; }

        public void MoveMock(int length_v) { m_FacadeService = length_v; }

        private int m_FacadeService = -1;

        /// <summary>
        /// Scores this instance against a query title, artist and album. It uses its own Title,
        /// Artist and Album, plus the ManagePrinter string as an alternate title, and writes the
        /// results into PrintPrinter's array.
        /// </summary>
        public void IncludePrinter(string instance, string attr, string res)
        {
            WritePrinter(instance, attr, res, Title, Artist, Album, ManagePrinter(), PrintPrinter());
        }

        //匹配结果
        public static void WritePrinter(string value, string reg, string state,
            string res2, string setup3, string visitor4, string ident5, float[] visitor6)
        {
            // Null candidate fields become empty strings so the concatenations below never see
            // null. The alternate title is also trimmed.
            var title = res2 ?? "";
            var artist = setup3 ?? "";
            var album = visitor4 ?? "";
            var original = (ident5 ?? "").Trim();

            var artistTitle = ""; // artist + " " + title
            var artistOriginal = ""; // artist + " " + original
            var plainTitle = ""; // 存储title
            var plainOriginal = ""; // 存储original

            // Without a query artist, the candidate artist is folded into title forms and then
            // cleared, so slot 1 compares the blank query artist with an empty string. Example:
            // title "Song" and artist "Band" give "Song Band", "Band Song" and "Song". After
            // DisablePrinter these become "SongBand", "BandSong" and "Song".
            if (string.IsNullOrWhiteSpace(reg))
            {
                var titleValue = title;
                var originalValue = original;
                plainTitle = titleValue;
                title = titleValue + " " + artist;
                artistTitle = artist + " " + titleValue;
                // Alternate-title forms are made only when an alternate title exists. Otherwise
                // slots 6, 8 and 10 stay empty and the title loop skips them.
                if (!string.IsNullOrWhiteSpace(originalValue))
                {
                    plainOriginal = originalValue;
                    original = originalValue + " " + artist;
                    artistOriginal = artist + " " + originalValue;
                }

                artist = "";
            }

            // Positions matter: 0 is the query title, 1 the candidate title, 2 the query artist, 3
            // the candidate artist, 4 the query album, 5 the candidate album, and 6 to 10 the
            // alternate title forms. When a query artist is given, slots 7 to 10 stay empty.
            var strs = new[] { value, title, reg, artist, state, album, original, artistTitle, artistOriginal, plainTitle, plainOriginal };
            // Normalizes every entry in place, so the scores below compare whitespace-free,
            // ASCII-punctuated, converted text.
            DisablePrinter(strs);

            // The title score is the best over the main title and each non-empty alternate form.
            // For example, if slot 1 scores 0.4 and slot 9 scores 0.9, the result's slot 0 is 0.9.
            visitor6[0] = CollectionIdentifierFilter.CheckParser(strs[0], strs[1]);
            for (var v = 6; v <= 10; v++)
            {
                if (string.IsNullOrEmpty(strs[v])) continue;
                visitor6[0] = Math.Max(CollectionIdentifierFilter.CheckParser(strs[0], strs[v]), visitor6[0]);
            }

            // The artist uses CompareParser, while title and album use CheckParser. The passed
            // array must have at least three slots.
            visitor6[1] = CollectionIdentifierFilter.CompareParser(strs[2], strs[3]);
            visitor6[2] = CollectionIdentifierFilter.CheckParser(strs[4], strs[5]);
        }

        /// <summary>
        /// Sorts best-first. The scores are compared title, then artist, then album, higher first;
        /// only a full tie falls through to ListMock, CustomizeMock and ResetMock, lower first.
        /// Example: {0.9, 0.2, 0} ranks ahead of {0.8, 1, 1} because the title slot decides.
        /// List.Sort is not stable, so complete ties may land in either order.
        /// </summary>
        public static void ConcatPrinter(List<InitializerOrderWatcher> ident)
        {
            Comparison<InitializerOrderWatcher> comparer = (lhs, rhs) =>
            {
                var prin_lhs = lhs.PrintPrinter();
                var prin_rhs = rhs.PrintPrinter();
                for (var i = 0; i < 3; ++i)
                {
                    if (prin_lhs[i] < prin_rhs[i])
                        return 1;
                    if (prin_lhs[i] > prin_rhs[i])
                        return -1;
                }

                if (lhs.ListMock() < rhs.ListMock()) return -1;
                if (lhs.ListMock() > rhs.ListMock()) return 1;

                // 歌词等级
                if (lhs.CustomizeMock() < rhs.CustomizeMock()) return -1;
                if (lhs.CustomizeMock() > rhs.CustomizeMock()) return 1;

                // 优先取最快匹配的网站返回的结果
                if (lhs.ResetMock() < rhs.ResetMock()) return -1;
                if (lhs.ResetMock() > rhs.ResetMock()) return 1;
                return 0;
            };

            ident.Sort(comparer);
        }

        //尝试修正匹配结果
        public static void CheckPrinter(string i, string cont, string filter, List<InitializerOrderWatcher> first2)
        {
            // Reorders first2 in place; i, cont and filter are the query title, artist and album.
            // The branch chosen below moves at most one entry to the front, and the final
            // instrumental check may move one more. An empty list has nothing to reorder.
            if (!first2.Any())
            {
                return;
            }

            // The query values get the same ForgotPrinter form as the candidate fields, so the
            // containment and equality tests below compare like with like.
            i = ForgotPrinter(i);
            cont = ForgotPrinter(cont);
            filter = ForgotPrinter(filter);

            var hasExchanged = false;

            // The current first entry is the pick to challenge. This reference stays fixed even
            // after another entry is moved in front of it. One of three cases runs, chosen by
            // whether a query artist exists and whether top's artist score reaches 0.8.
            var top = first2[0];
            if ((cont.Any()) && (top.PrintPrinter()[1] < 0.8))
                // 如果艺人信息不为空 才进行修正 艺术家相似度小于0.8 置顶
            {
                #region 修正艺术家

                // gt is top plus entries with ResetMock 0 and CustomizeMock below 2. ft is entries
                // with ResetMock 0 and CustomizeMock below 1, which can include top. all is top
                // plus ft without repeating top. ft keeps first2 order, so if top qualifies it is
                // ft[0].
                List<InitializerOrderWatcher> gt = new List<InitializerOrderWatcher>();
                List<InitializerOrderWatcher> ft = new List<InitializerOrderWatcher>();
                List<InitializerOrderWatcher> all = new List<InitializerOrderWatcher>();

                gt.Add(top);
                all.Add(top);

                foreach (var item in first2)
                {
                    if ((item.ResetMock() != 0))
                    {
                        continue;
                    }

                    if (item.CustomizeMock() < 2 && item != top)
                    {
                        gt.Add(item);
                    }

                    if (item.CustomizeMock() < 1)
                    {
                        ft.Add(item);
                        if (item != top)
                        {
                            all.Add(item);
                        }
                    }
                }

                // Re-sorts gt with the artist score compared before the title score, so gt[0]
                // becomes its best artist match; the name check further down relies on that.
                SetupPrinter(gt);

                // The Origin forms pass ManagePrinter and Title through
                // ErrorService.PrintPredicate before normalizing. Title containment tests use
                // these forms, while instrumental checks use the plain Title forms.
                var topTitleFix = ForgotPrinter(top.Title);
                var topTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(top.ManagePrinter(), top.Title));
                var topArtistFix = ForgotPrinter(top.Artist);
                var topAlbumFix = ForgotPrinter(top.Album);

                //修正艺人信息
                foreach (var item in gt)
                {
                    // The first pass takes the first artist-confident gt entry (artist score 0.8
                    // or more) whose title and album both contain, or are contained in, the
                    // query's. Empty albums are excluded explicitly because PostPrinter treats an
                    // empty string as matching anything.
                    if (item == top)
                    {
                        continue;
                    }

                    if (item.PrintPrinter()[1] < 0.8)
                    {
                        continue;
                    }

                    var itemTitleFix = ForgotPrinter(item.Title);
                    var itemTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(item.ManagePrinter(), item.Title));
                    var itemAlbumFix = ForgotPrinter(item.Album);

                    if (!PostPrinter(itemTitleOrigin, i))
                    {
                        continue;
                    }

                    if (!(itemAlbumFix.Any() && filter.Any() && PostPrinter(itemAlbumFix, filter)))
                    {
                        continue;
                    }

                    // If the query is not an instrumental but this entry's title is,
                    // ExcludePrinter looks for the matching vocal entry; when none exists, the
                    // entry itself is used.
                    var sel = ResolvePrinter(i, itemTitleFix) ? ExcludePrinter(first2, item) : item;
                    if (sel == null)
                    {
                        sel = item;
                    }

                    LoginPrinter(first2, sel);

                    // Setting the flag and breaking stops every later pass, so only the first
                    // passing entry in list order is promoted.
                    hasExchanged = true;
                    break;
                }

                //修正艺人信息
                if (!hasExchanged)
                {
                    // The second pass repeats the first without the album condition, so an entry
                    // whose album is empty or differs can still win on artist and title.
                    foreach (var item in gt)
                    {
                        if (item == top)
                        {
                            continue;
                        }

                        if (item.PrintPrinter()[1] < 0.8)
                        {
                            continue;
                        }

                        var itemTitleFix = ForgotPrinter(item.Title);
                        var itemTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(item.ManagePrinter(), item.Title));

                        if (!PostPrinter(itemTitleOrigin, i))
                        {
                            continue;
                        }

                        var sel = ResolvePrinter(i, itemTitleFix) ? ExcludePrinter(first2, item) : item;
                        if (sel == null)
                        {
                            sel = item;
                        }

                        LoginPrinter(first2, sel);

                        hasExchanged = true;
                        break;
                    }
                }

                //通过专辑与歌名
                if (!hasExchanged && topAlbumFix.Any())
                {
                    // Scans the whole list, but only entries whose CustomizeMock is exactly 2,
                    // which gt and ft exclude. Album and artist must equal the query exactly. An
                    // instrumental mismatch skips the entry instead of searching for a vocal
                    // counterpart.
                    foreach (var item in first2)
                    {
                        if (item == top)
                        {
                            continue;
                        }

                        if (item.CustomizeMock() != 2)
                        {
                            continue;
                        }

                        var itemTitleFix = ForgotPrinter(item.Title);
                        var itemTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(item.ManagePrinter(), item.Title));
                        var itemArtistFix = ForgotPrinter(item.Artist);
                        var itemAlbumFix = ForgotPrinter(item.Album);

                        if (!itemAlbumFix.Any())
                        {
                            continue;
                        }

                        if (itemAlbumFix != filter)
                        {
                            continue;
                        }

                        if (itemArtistFix != cont)
                        {
                            continue;
                        }

                        if (!PostPrinter(itemTitleOrigin, i))
                        {
                            continue;
                        }

                        if (ResolvePrinter(i, itemTitleFix))
                        {
                            continue;
                        }

                        LoginPrinter(first2, item);

                        hasExchanged = true;
                        break;
                    }
                }

                //通过专辑与标题
                if (!hasExchanged && topAlbumFix.Any())
                {
                    // Same as the previous pass, but for entries with CustomizeMock below 2, and
                    // the album only needs containment rather than equality. Both passes run only
                    // when top has an album.
                    foreach (var item in first2)
                    {
                        if (item == top)
                        {
                            continue;
                        }

                        if (item.CustomizeMock() >= 2)
                        {
                            continue;
                        }

                        var itemTitleFix = ForgotPrinter(item.Title);
                        var itemTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(item.ManagePrinter(), item.Title));
                        var itemArtistFix = ForgotPrinter(item.Artist);
                        var itemAlbumFix = ForgotPrinter(item.Album);

                        if (!itemAlbumFix.Any())
                        {
                            continue;
                        }

                        if (!PostPrinter(itemAlbumFix, filter))
                        {
                            continue;
                        }

                        if (itemArtistFix != cont)
                        {
                            continue;
                        }

                        if (!PostPrinter(itemTitleOrigin, i))
                        {
                            continue;
                        }

                        if (ResolvePrinter(i, itemTitleFix))
                        {
                            continue;
                        }

                        LoginPrinter(first2, item);
                        hasExchanged = true;
                        break;
                    }
                }

                //通过专辑与艺术家
                if (!hasExchanged && topAlbumFix.Any())
                {
                    // Iterates gt with top included, requiring artist, title and album all to
                    // contain-match the query. Because top is not skipped, a top that passes ends
                    // the search and stays first.
                    foreach (var item in gt)
                    {
                        if (!PostPrinter(ForgotPrinter(item.Artist), cont))
                        {
                            continue;
                        }

                        var itemTitleFix = ForgotPrinter(item.Title);
                        var itemTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(item.ManagePrinter(), item.Title));
                        var itemAlbumFix = ForgotPrinter(item.Album);

                        if (!itemAlbumFix.Any())
                        {
                            continue;
                        }

                        if (!PostPrinter(itemTitleOrigin, i))
                        {
                            continue;
                        }

                        if (!PostPrinter(itemAlbumFix, filter))
                        {
                            continue;
                        }

                        var sel = ResolvePrinter(i, itemTitleFix) ? ExcludePrinter(first2, item) : item;
                        if (sel == null)
                        {
                            sel = item;
                        }

                        LoginPrinter(first2, sel);

                        hasExchanged = true;
                        break;
                    }
                }

                if (!hasExchanged)
                {
                    // The last artist pass covers all and needs only artist and title containment.
                    // An empty artist or title on the entry passes PostPrinter trivially.
                    foreach (var item in all)
                    {
                        if (!PostPrinter(ForgotPrinter(item.Artist), cont))
                        {
                            continue;
                        }

                        var itemTitleFix = ForgotPrinter(item.Title);

                        if (!PostPrinter(ForgotPrinter(ErrorService.PrintPredicate(item.ManagePrinter(), item.Title)), i))
                        {
                            continue;
                        }

                        var sel = ResolvePrinter(i, itemTitleFix) ? ExcludePrinter(first2, item) : item;
                        if (sel == null)
                        {
                            sel = item;
                        }

                        LoginPrinter(first2, sel);

                        hasExchanged = true;
                        break;
                    }
                }

                #endregion

                #region 修正名称

                // Name check: gt always holds top, so gt[0] exists. It replaces top when nothing
                // has moved yet, it differs from top, its artist score is at least 0.8, and top's
                // title neither contain-matches the query nor scores 0.8.
                var topTest = gt[0];
                if (!hasExchanged && (topTest != top) && (topTest.PrintPrinter()[1] >= 0.8) &&
                    !PostPrinter(topTitleOrigin, i) && (top.PrintPrinter()[0] < 0.8))
                {
                    var itemTitleFix = ForgotPrinter(topTest.Title);
                    var sel = ResolvePrinter(i, itemTitleFix) ? ExcludePrinter(first2, topTest) : topTest;
                    if (sel == null)
                    {
                        sel = topTest;
                    }

                    LoginPrinter(first2, sel);

                    hasExchanged = true;
                }

                // settled means top already agrees with the query on title, album and instrumental
                // status. Example: query "song" against top title "song (off vocal)" gives
                // different FillPrinter results, so settled is false even with a matching album.
                if (!hasExchanged && ft.Any())
                {
                    var settled = PostPrinter(topTitleOrigin, i) && topAlbumFix.Any() && filter.Any() &&
                                  PostPrinter(topAlbumFix, filter) && FillPrinter(i) == FillPrinter(topTitleFix);

                    // Runs unless top is settled and its artist also contain-matches. Reaching top
                    // inside ft ends the loop when settled; since top can only be ft[0], a settled
                    // top means no other entry is examined.
                    if (!settled || !PostPrinter(topArtistFix, cont))
                    {
                        foreach (var item in ft)
                        {
                            if (item == top)
                            {
                                if (settled)
                                {
                                    break;
                                }

                                continue;
                            }

                            var itemTitleFix = ForgotPrinter(item.Title);
                            var itemTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(item.ManagePrinter(), item.Title));
                            var itemArtistFix = ForgotPrinter(item.Artist);
                            var itemAlbumFix = ForgotPrinter(item.Album);

                            // An entry qualifies on title and album containment plus one of these:
                            // the query is non-instrumental while top's title is instrumental, top
                            // is not settled, or top's title score is not above the entry's.
                            if (!(PostPrinter(itemTitleOrigin, i) &&
                                  itemAlbumFix.Any() && filter.Any() && PostPrinter(itemAlbumFix, filter) &&
                                  (ResolvePrinter(i, topTitleFix) || !settled || top.PrintPrinter()[0] <= item.PrintPrinter()[0])))
                            {
                                continue;
                            }

                            var sel = ResolvePrinter(i, itemTitleFix) ? ExcludePrinter(first2, item) : item;
                            // Unlike the earlier passes, a missing vocal counterpart skips the
                            // entry instead of falling back to it.
                            if (sel == null)
                            {
                                continue;
                            }

                            // The entry is promoted only if its normalized title, artist or album
                            // differs from top's. An identical entry just marks the case settled,
                            // which also blocks the fallback search below.
                            if (itemTitleFix != topTitleFix || itemArtistFix != topArtistFix || itemAlbumFix != topAlbumFix)
                            {
                                LoginPrinter(first2, sel);
                                hasExchanged = true;
                            }

                            settled = true;
                            break;
                        }

                        // The fallback runs only when nothing settled and top's artist does not
                        // contain-match. It also needs top's album to be missing on either side,
                        // or to score below 0.8 and fail containment.
                        if (!settled && !PostPrinter(topArtistFix, cont) &&
                            (!filter.Any() || !topAlbumFix.Any() || (top.PrintPrinter()[2] < 0.8 && !PostPrinter(topAlbumFix, filter))))
                        {
                            // This loop stops at top, and top can only be ft[0], so it examines
                            // entries only when top was not admitted to ft.
                            foreach (var itemOuter in ft)
                            {
                                if (itemOuter == top)
                                {
                                    break;
                                }

                                var itemTitleFix = ForgotPrinter(itemOuter.Title);
                                var itemTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(itemOuter.ManagePrinter(), itemOuter.Title));
                                var itemArtistFix = ForgotPrinter(itemOuter.Artist);
                                if (!PostPrinter(itemTitleOrigin, i))
                                {
                                    continue;
                                }

                                // The title must match and either top's title is weak (no
                                // containment and a score below 0.8) or this entry's title scores
                                // 0.8. Then the artist must contain-match, or top's artist score
                                // must be below 0.5, or this entry's artist score must be at least
                                // top's.
                                if (!((!PostPrinter(topTitleOrigin, i) && top.PrintPrinter()[0] < 0.8) || itemOuter.PrintPrinter()[0] >= 0.8))
                                {
                                    continue;
                                }

                                if (!(PostPrinter(itemArtistFix, cont) || top.PrintPrinter()[1] < 0.5 || itemOuter.PrintPrinter()[1] >= top.PrintPrinter()[1]))
                                {
                                    continue;
                                }

                                var sel = ResolvePrinter(i, itemTitleFix) ? ExcludePrinter(first2, itemOuter) : itemOuter;
                                if (sel == null)
                                {
                                    continue;
                                }

                                LoginPrinter(first2, sel);
                                hasExchanged = true;
                                break;
                            }
                        }
                    }
                }

                #endregion
            }
            else if ((cont.Any()) && (top.PrintPrinter()[1] >= 0.8))
            {
                // Top's artist is trusted here, so only the album is corrected. If top's title is
                // acceptable but its album neither contain-matches nor scores 0.8, the first other
                // entry matching on every field, with an album score no lower than top's, is
                // promoted.
                var topTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(top.ManagePrinter(), top.Title));
                var topAlbumFix = ForgotPrinter(top.Album);

                #region 修正歌名

                if ((PostPrinter(topTitleOrigin, i) || (top.PrintPrinter()[0] >= 0.8)))
                {
                    if (filter.Any() && topAlbumFix.Any() && !PostPrinter(topAlbumFix, filter) && top.PrintPrinter()[2] < 0.8)
                    {
                        foreach (var item in first2)
                        {
                            var itemTitleFix = ForgotPrinter(item.Title);
                            var itemTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(item.ManagePrinter(), item.Title));
                            var itemArtistFix = ForgotPrinter(item.Artist);
                            var itemAlbumFix = ForgotPrinter(item.Album);

                            if (item == top)
                            {
                                continue;
                            }

                            if (!itemAlbumFix.Any())
                            {
                                continue;
                            }

                            if (!PostPrinter(itemTitleOrigin, i))
                            {
                                continue;
                            }

                            // The title needs a 0.8 score or must contain top's own title form,
                            // keeping any replacement close to the title already accepted.
                            if (!(item.PrintPrinter()[0] >= 0.8) && !itemTitleOrigin.Contains(topTitleOrigin))
                            {
                                continue;
                            }

                            if (!PostPrinter(itemArtistFix, cont))
                            {
                                continue;
                            }

                            if (!(item.PrintPrinter()[1] >= 0.8))
                            {
                                continue;
                            }

                            if (!PostPrinter(itemAlbumFix, filter))
                            {
                                continue;
                            }

                            if (!((item.PrintPrinter()[2] >= top.PrintPrinter()[2])))
                            {
                                continue;
                            }

                            if (ResolvePrinter(i, itemTitleFix))
                            {
                                continue;
                            }

                            LoginPrinter(first2, item);
                            hasExchanged = true;
                            break;
                        }
                    }
                }

                #endregion
            }
            else if (!cont.Any())
            {
                // Without a query artist, only a weak title is corrected. Top is replaced when its
                // title scores below 0.5 and fails containment, by the first entry with ResetMock
                // 0, CustomizeMock below 2 and a matching title.
                var topTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(top.ManagePrinter(), top.Title));

                #region 修正艺人信息

                if (top.PrintPrinter()[0] < 0.5)
                // 置顶相似度小于 0.5 置顶
                {
                    if (!PostPrinter(topTitleOrigin, i))
                    {
                        foreach (var item in first2)
                        {
                            if (item == top)
                            {
                                continue;
                            }

                            if (item.ResetMock() != 0)
                            {
                                continue;
                            }

                            if (item.CustomizeMock() >= 2)
                            {
                                continue;
                            }

                            var itemTitleOrigin = ForgotPrinter(ErrorService.PrintPredicate(item.ManagePrinter(), item.Title));

                            if (!PostPrinter(itemTitleOrigin, i))
                            {
                                continue;
                            }

                            LoginPrinter(first2, item);
                            hasExchanged = true;
                            break;
                        }
                    }
                }

                #endregion
            }

            //强制还原
            if ((cont.Any()) && (first2.Count > 1))
            {
                // This check runs in every branch that has a query artist. If the current first
                // entry is an instrumental and the query is not, a vocal counterpart found by
                // ExcludePrinter is moved to the front; otherwise the order stays.
                var fix = ForgotPrinter(first2[0].Title);

                if (ResolvePrinter(i, fix))
                {
                    var sel = ExcludePrinter(first2, first2[0]);
                    if (sel != null)
                    {
                        LoginPrinter(first2, sel);
                    }
                }
            }
        }

        public static void ComparePrinter(string last, string map, string[] consumer)
        {
            // Builds the regular expression once per call and rewrites each non-null entry in
            // place. The full-width punctuation patterns from DisablePrinter work literally
            // because those characters have no regex meaning.
            var rgx = new Regex(last);
            for (var i = 0; i < consumer.Length; i++)
            {
                if (consumer[i] == null)
                {
                    continue;
                }

                consumer[i] = rgx.Replace(consumer[i], map);
            }
        }

        //简体化
        public static void ChangePrinter(string[] i)
        {
            // Nulls are skipped and left in place, so positional slots such as WritePrinter's keep
            // their meaning.
            for (var index = 0; index < i.Length; ++index)
            {
                if (i[index] == null)
                {
                    continue;
                }

                i[index] = CallPrinter(i[index]);
            }
        }
        public static string CallPrinter(string v)
        {
            // Gets the converter from ConfigurationSetterQueue.ConcatIssuer on every call and
            // returns WriteIssuer's result. Both normalizers end with this step.
            return ConfigurationSetterQueue.ConcatIssuer().WriteIssuer(v);
        }
        public static void DisablePrinter(string[] asset)
        {
            // Removes all whitespace rather than collapsing it, so "Song Band" scores as
            // "SongBand". Full-width punctuation is mapped to ASCII next, and conversion runs
            // last. Unlike ForgotPrinter, nothing is lowercased here.
            ComparePrinter(@"\s+", "", asset);
            ComparePrinter("（", "(", asset);
            ComparePrinter("）", ")", asset);
            ComparePrinter("！", "!", asset);
            ComparePrinter("？", "?", asset);
            ComparePrinter("…", "...", asset);
            ComparePrinter("，", ",", asset);
            ComparePrinter("。", ".", asset);
            ComparePrinter("：", ":", asset);
            ComparePrinter("．", ".", asset);

            ChangePrinter(asset);
        }

        //固定格式
        public static string ForgotPrinter(string v)
        {
            // ErrorService.PrintPredicate runs first with an empty second argument. Then
            // full-width punctuation becomes ASCII, and every whitespace character becomes a plain
            // space.
            v = ErrorService.PrintPredicate(v, "");
            v = v.Replace("（", "(");
            v = v.Replace("）", ")");
            v = v.Replace("！", "!");
            v = v.Replace("？", "?");
            v = v.Replace("…", "...");
            v = v.Replace("，", ",");
            v = v.Replace("。", ".");
            v = v.Replace("：", ":");
            v = v.Replace("．", ".");
            v = Regex.Replace(v, @"\s", " ");
            // Spaces after : , . ! ? and on either side of / are dropped, and any remaining runs
            // collapse to one space. Example: "A：  B / C" becomes "A:  B / C", then "A:B / C",
            // then "A:B/C", and finally "a:b/c" after conversion, lowercasing and trimming.
            v = Regex.Replace(v, @"[:] +", ":");
            v = Regex.Replace(v, @"[,] +", ",");
            v = Regex.Replace(v, @"[.] +", ".");
            v = Regex.Replace(v, @"[!] +", "!");
            v = Regex.Replace(v, @"[?] +", "?");
            v = Regex.Replace(v, @" +[/]", "/");
            v = Regex.Replace(v, @"[/] +", "/");
            v = Regex.Replace(v, @" {2,}", @" ");
            v = CallPrinter(v);

            return v.ToLower().Trim();
        }
        /// <summary>
        /// True when either string contains the other. An empty string is contained in every
        /// string, so an empty side always matches; callers that need real data test Any() first.
        /// </summary>
        private static bool PostPrinter(string task, string pol)
        {
            return task.Contains(pol) || pol.Contains(task);
        }

        /// <summary>
        /// Moves the entry to index 0 and shifts the rest down. Callers pass entries taken from the
        /// same list, so Remove finds it and the count is unchanged.
        /// </summary>
        static private void LoginPrinter(List<InitializerOrderWatcher> v, InitializerOrderWatcher vis)
        {
            v.Remove(vis);
            v.Insert(0, vis);
        }


        /// <summary>
        /// True when the query has no instrumental marker but the candidate title does, meaning the
        /// candidate is an instrumental version of a vocal query.
        /// </summary>
        static private bool ResolvePrinter(string first, string connection)
        {
            return !FillPrinter(first) && FillPrinter(connection);
        }

        /// <summary>
        /// A case-sensitive substring test for English and Chinese instrumental markers. The
        /// English markers match only lowercase text, which ForgotPrinter output provides.
        /// </summary>
        static private bool FillPrinter(string key)
        {
            return key.Contains("instrumental") || key.Contains("off vocal") || key.Contains("伴奏") || key.Contains("纯音乐");
        }

        /// <summary>
        /// Finds another entry that looks like b's vocal version. Its title must be
        /// non-instrumental and a prefix of b's title, its artist must equal b's, and its album
        /// must equal b's or be a prefix of b's instrumental-marked album. Example: b titled "song
        /// (instrumental)" matches an entry titled "song" with the same artist and album. Returns
        /// the first such entry in list order, or null.
        /// </summary>
        static private InitializerOrderWatcher ExcludePrinter(List<InitializerOrderWatcher> i, InitializerOrderWatcher b)
        {
            var title = ForgotPrinter(b.Title);
            var artist = ForgotPrinter(b.Artist);
            var album = ForgotPrinter(b.Album);
            foreach (var item in i)
            {
                if (item == b)
                {
                    continue;
                }

                var itemTitle = ForgotPrinter(item.Title);
                var itemArtist = ForgotPrinter(item.Artist);
                var itemAlbum = ForgotPrinter(item.Album);

                if (FillPrinter(itemTitle))
                {
                    continue;
                }

                if (!title.StartsWith(itemTitle))
                {
                    continue;
                }

                if (itemArtist != artist)
                {
                    continue;
                }

                if (!(itemAlbum == album || (album.StartsWith(itemAlbum) && FillPrinter(album))))
                {
                    continue;
                }

                return item;
            }

            return null;
        }

        //根据匹配度从高到低排序
        public static void SetupPrinter(List<InitializerOrderWatcher> key)
        {
            // 交换歌名与艺术家的匹配度，使艺术家优先比较
            Func<float[], float[]> swapLevel = level =>
            {
                // Arrays shorter than two are returned unchanged. Otherwise the swap is done on a
                // copy, so the stored scores are never altered.
                if (level.Length < 2)
                {
                    return level;
                }

                var res = new float[level.Length];
                Array.Copy(level, res, level.Length);
                var temp = res[1];
                res[1] = res[0];
                res[0] = temp;
                return res;
            };

            // The same ordering as ConcatPrinter, except the artist score is compared before the
            // title score. Example: {0.9, 0.5, 1} against {0.6, 0.95, 0} becomes {0.5, 0.9, 1}
            // against {0.95, 0.6, 0}, so the second entry sorts first.
            Comparison<InitializerOrderWatcher> comparer = (config, reg) =>
            {
                var config_fix = swapLevel(config.PrintPrinter());
                var reg_fix = swapLevel(reg.PrintPrinter());
                for (var i = 0; i < 3; ++i)
                {
                    if (config_fix[i] < reg_fix[i])
                        return 1;
                    if (config_fix[i] > reg_fix[i])
                        return -1;
                }

                if (config.ListMock() < reg.ListMock()) return -1;
                if (config.ListMock() > reg.ListMock()) return 1;

                // 歌词等级
                if (config.CustomizeMock() < reg.CustomizeMock()) return -1;
                if (config.CustomizeMock() > reg.CustomizeMock()) return 1;

                // 优先取最快匹配的网站返回的结果
                if (config.ResetMock() < reg.ResetMock()) return -1;
                if (config.ResetMock() > reg.ResetMock()) return 1;
                return 0;
            };
            // Sorts the passed list in place. List.Sort is unstable, so entries tying on every key
            // may end up in either order.
            key.Sort(comparer);
        }
    }
}
