/*
 * Holds one lyric search result, together with a shared list of lyric sources. The static list of
 * four source entries is built once and updated from a saved settings string. It can be returned
 * as is, returned sorted, or written back to that setting as JSON. Each instance carries text
 * fields, a source, several integers and a three-element score array. DestroyComparator hands that
 * array to TokenSystemRole.Score, and PushComparator later sorts instances by it with two integer
 * tie-breakers. FormatLyric merges the original and translated text according to the
 * lyric-download settings.
 */
using System;
using System.Collections.Generic;
using MusicTagWinApp.Web;

namespace MusicTagWinApp.Adapter
{
    class GlobalDescriptorAdapter
    {
        /// <summary>
        /// One list shared by every caller; the accessors below hand out this same instance, so any
        /// change made through them is seen everywhere.
        /// </summary>
        private static readonly List<SourceItem> requestDescriptor;
        static GlobalDescriptorAdapter()
        {
            // Default entries: Music163, QQ and Kugou are built with the extra true flag, Kuwo
            // without it; Kugou and Kuwo share the number 3.
            requestDescriptor = new List<SourceItem>() { new SourceItem(SOURCE.Music163, 0, true), new SourceItem(SOURCE.QQ, 1, true),
            new SourceItem(SOURCE.Kugou, 3, true), new SourceItem(SOURCE.Kuwo, 3) };
            var list = InstantiateComparator();
            // Runs once, before the first static member is used, so every caller sees the list
            // after the saved setting string has been applied to it.
            SourceItem.JsonToSourceItemList(Properties.Settings.Default.LyricInfo_SourceItemList, list);

        }
        /// <summary>
        /// Returns the shared list itself, not a copy.
        /// </summary>
        public static List<SourceItem> InstantiateComparator()
        {
            return requestDescriptor;
        }
        /// <summary>
        /// Returns whatever GetSortedSourceItemList builds from the shared list.
        /// </summary>
        public static List<SourceItem> NewComparator()
        {
            return SourceItem.GetSortedSourceItemList(InstantiateComparator());
        }
        public static void SearchComparator()
        {
            //保存所有SourceItem的启用状态及顺序
            var list = InstantiateComparator();
            // The serialized form of the current list is what the static constructor reads back on
            // a later run.
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(list);
            Properties.Settings.Default.LyricInfo_SourceItemList = json;
        }

        private string decoratorDescriptor { get; set; }

        public string ResolveComparator()
        {
            return decoratorDescriptor;
        }

        public void ValidateComparator(String reference)
        {
            decoratorDescriptor = reference;
        }

        private string _PredicateDescriptor { get; set; }

        public string GetId()
        {
            return _PredicateDescriptor;
        }

        public void SetId(String init)
        {
            _PredicateDescriptor = init;
        }

        private string errorDescriptor { get; set; }

        public string GetTitle()
        {
            return errorDescriptor;
        }

        public void SetTitle(String key)
        {
            errorDescriptor = key;
        }

        private string attributeDescriptor { get; set; }

        public string GetArtist()
        {
            return attributeDescriptor;
        }

        public void SetArtist(String asset)
        {
            attributeDescriptor = asset;
        }

        private string _SpecificationDescriptor { get; set; }

        public string GetAlbum()
        {
            return _SpecificationDescriptor;
        }

        public void SetAlbum(String v)
        {
            _SpecificationDescriptor = v;
        }

        private string bridgeDescriptor { get; set; }

        public string PopAccount()
        {
            return bridgeDescriptor;
        }

        public void SelectAccount(String asset)
        {
            bridgeDescriptor = asset;
        }

        private SOURCE m_RepositoryDescriptor { get; set; }

        public SOURCE GetSource()
        {
            return m_RepositoryDescriptor;
        }

        public void SetSource(SOURCE config)
        {
            m_RepositoryDescriptor = config;
        }

        private int collectionDescriptor { get; set; }

        /// <summary>
        /// Three score slots, compared in index order by PushComparator; they start at 0 until
        /// DestroyComparator is run.
        /// </summary>
        private readonly float[] m_DicDescriptor = new float[3];

        public int ComputeAccount( ) {
            return collectionDescriptor;
        }
        public void PatchAccount( int end_param ) {
            collectionDescriptor = end_param;
        }

        private string m_PrinterDescriptor { get; set; }

        public string Lyric
        {
            get => m_PrinterDescriptor;
            set => m_PrinterDescriptor = value;
        }

        private string m_ProductDescriptor { get; set; }

        public string ExcludeAccount()
        {
            return m_ProductDescriptor;
        }

        public void SetAccount(String var1)
        {
            m_ProductDescriptor = var1;
        }

        private int m_BaseDescriptor { get; set; }

        public void MoveAccount(int speccounter)
        {
            m_BaseDescriptor = speccounter;
        }

        public int ConcatAccount()
        {
            return m_BaseDescriptor;
        }

        private bool _StateDescriptor { get; set; }

        public void UpdateAccount(Boolean isreference)
        {
            _StateDescriptor = isreference;
        }

        public bool ReadAccount()
        {
            return _StateDescriptor;
        }

        private Func<System.Threading.CancellationTokenSource, GlobalDescriptorAdapter> candidateDescriptor{ get; set; }

        public Func<System.Threading.CancellationTokenSource, GlobalDescriptorAdapter> ReflectAccount()
        {
            return candidateDescriptor;
        }

        public void ManageAccount(Func<System.Threading.CancellationTokenSource, GlobalDescriptorAdapter> instance)
        {
            candidateDescriptor = instance;
        }

        /// <summary>
        /// Read through MapAccount as the first tie-breaker in PushComparator.
        /// </summary>
        private int initializerDescriptor { get; set; }

        public void ResetAccount(int meanv)
        {
            initializerDescriptor = meanv;
        }

        public int MapAccount()
        {
            return initializerDescriptor;
        }

        /// <summary>
        /// Read through LoginAccount as the second tie-breaker in PushComparator.
        /// </summary>
        private int strategyDescriptor { get; set; }

        public void InitAccount(Int32 var1Position)
        {
            strategyDescriptor = var1Position;
        }

        public int LoginAccount()
        {
            return strategyDescriptor;
        }

        public string FormatLyric()
        {
            Properties.Settings _settings = Properties.Settings.Default;
            String lyricOriginal;
            String lyricTranslate;

            // 将原语言和翻译语言按顺序放在不同的变量里，后面好处理
            if (Properties.Settings.Default.LyricDownload_DownloadTrans_LyricFormat == 3)
            {
                // With format 3 the roles swap: the text from ExcludeAccount is treated as the
                // original and Lyric as the translation; a null Lyric becomes "" in either role.
                lyricOriginal = ExcludeAccount();
                lyricTranslate = this.Lyric ?? "";
            }
            else
            {
                lyricOriginal = this.Lyric ?? "";
                lyricTranslate = ExcludeAccount();
            }

            // 翻译文件处理
            if (!string.IsNullOrWhiteSpace(lyricTranslate))
            {
                // 翻译文件繁简转换
                switch (_settings.LyricDownload_DownloadTrans_ChineseConvMode)
                {
                    // Translation is converted only when it has non-whitespace text; modes other
                    // than 1 and 2 leave it unchanged.
                    case 1:
                        lyricTranslate = MusicTagWinApp.Structs.FilterMapperStructBuilder.PreparePredicate().DisablePredicate(lyricTranslate);
                        break;
                    case 2:
                        lyricTranslate = MusicTagWinApp.Structs.FilterMapperStructBuilder.SearchPredicate().DisablePredicate(lyricTranslate);
                        break;
                }
            }

            // 处理合并的歌词
            if (_settings.LyricDownload_DownloadTrans_Enable && _settings.LyricDownload_RemoveTimetag)
            {
                // Checked first, so when both translation and time-tag removal are on, the
                // reformat and delete options below are never consulted.
                return (string)MusicTag.Composer.MessageMapper.CheckRules(lyricOriginal, lyricTranslate, _settings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
            }
            if (_settings.LyricDownload_DownloadTrans_Enable)
            {
                // Any one of the three cleanup options is enough to take the PrepareRules path;
                // otherwise the two texts go to DisableRules as they are.
                if (_settings.LyricDownload_ReformatTimetag || _settings.LyricDownload_DeleteLinesOfBlankText || _settings.LyricDownload_DeleteHeadTag)
                {
                    return MusicTag.Composer.MessageMapper.PrepareRules(lyricOriginal, lyricTranslate, _settings.LyricDownload_DeleteLinesOfBlankText, _settings.LyricDownload_DeleteHeadTag, _settings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
                }
                return MusicTag.Composer.MessageMapper.DisableRules(lyricOriginal, lyricTranslate, _settings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
            }
            // From here translation is off, so the translated text prepared above is not used and
            // only the original is processed.
            if (_settings.LyricDownload_RemoveTimetag)
            {
                return MusicTag.Composer.MessageMapper.StopRules(lyricOriginal);
            }
            if (_settings.LyricDownload_ReformatTimetag || _settings.LyricDownload_DeleteLinesOfBlankText || _settings.LyricDownload_DeleteHeadTag)
            {
                return MusicTag.Composer.MessageMapper.NewRules(lyricOriginal, _settings.LyricDownload_DeleteLinesOfBlankText, _settings.LyricDownload_DeleteHeadTag);
            }
            // No option set: the original text is returned untouched, which may be null when
            // format 3 took it from ExcludeAccount.
            return lyricOriginal;
        }
        public bool HasLyric()
        {
            Properties.Settings _settings = Properties.Settings.Default;
            // When only the translation is wanted, either text counts; for example Lyric empty and
            // ExcludeAccount "abc" gives true here but false on the last line.
            if (_settings.LyricDownload_DownloadTrans_Enable && _settings.LyricDownload_DownloadTrans_DontDownloadOrigLyric)
            {
                return !string.IsNullOrEmpty(ExcludeAccount())
                        || !string.IsNullOrEmpty(Lyric);
            }
            return !string.IsNullOrEmpty(Lyric);
        }

        public void DestroyComparator(String first, String ord, String tag)
        {
            // DefineComparator returns the score array itself, not a copy, so Score
            // receives the same array the sort later reads.
            MusicTagWinApp.Roles.TokenSystemRole.Score(first, ord, tag, GetTitle(), GetArtist(), GetAlbum(), PopAccount(), DefineComparator());
        }

        /// <summary>
        /// Takes only Title, Artist and Album from the descriptor; the stored title, artist, album
        /// and PopAccount values come from this instance.
        /// </summary>
        public void SetupComparator(Containers.ExceptionDescriptor reference)
        {
            DestroyComparator(reference.Title, reference.Artist, reference.Album);
        }

        private float[] DefineComparator()
        {
            return m_DicDescriptor;
        }

        /// <summary>
        /// Sorts in place. Higher scores come first, then smaller MapAccount, then smaller
        /// LoginAccount.
        /// </summary>
        public static void PushComparator(List<GlobalDescriptorAdapter> task) { 
            IComparer<GlobalDescriptorAdapter> cmp = Comparer<GlobalDescriptorAdapter>.Create((lhs,  rhs) => {
                float[] ep = lhs.DefineComparator();
                float[] epon = rhs.DefineComparator();
                // Slots are compared in order and the first difference decides. For example, lhs
                // {0.9, 0.5, 0} and rhs {0.9, 0.7, 0} tie at index 0, then 0.5 < 0.7 returns 1, so
                // lhs sorts after rhs.
                for (int i = 0; i < 3; i++)
                {
                    var total = epon[i];
                    if (ep[i] < total)
                    {
                        return 1;
                    }
                    if (ep[i] > total)
                    {
                        return -1;
                    }
                }
                // Reached only when all three scores are equal; unlike the scores, these integers
                // order ascending.
                if (lhs.MapAccount() < rhs.MapAccount())
                {
                    return -1;
                }
                if (lhs.MapAccount() > rhs.MapAccount())
                {
                    return 1;
                }
                if (lhs.LoginAccount() < rhs.LoginAccount())
                {
                    return -1;
                }
                if (lhs.LoginAccount() > rhs.LoginAccount())
                {
                    return 1;
                }
                // Equal scores and equal tie-breakers compare as 0; List.Sort is not stable, so
                // such items may end up in any relative order.
                return 0;
            });
            task.Sort(cmp);
        }
    }

}
