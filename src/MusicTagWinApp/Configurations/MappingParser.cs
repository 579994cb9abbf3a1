/*
 * Keeps one shared, settings-backed list of lyric sources, and per instance the data for one lyric
 * search result: several strings, a SOURCE value, integer keys and a three-value match score. The
 * static constructor builds four default source entries and then applies the saved
 * LyricInfo_SourceItemList JSON onto that same list, while LoginDatabase serializes the list back
 * into the setting. ConcatDatabase hands an instance's strings and score array to
 * WrapperResolver.OrderSystem, and InstantiateDatabase ranks instances by that score. DisableOrder
 * turns an instance's two lyric texts into the final output according to the current lyric
 * download settings, and ChangeDatabase reports whether there is anything to output.
 */
using MusicTag.Consumers;
using MusicTag.Factories;
using MusicTag.Filter;
using MusicTagWinApp.Common;
using MusicTagWinApp.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;

namespace MusicTagWinApp.Configurations
{
    partial class MappingParser
    {
        /// <summary>
        /// Static, so every instance and caller shares one list; CustomizeDatabase returns this
        /// same reference, so the settings load and any caller edit the live list.
        /// </summary>
        private static readonly List<SourceItem> m_ConfigurationParser;

        public static List<SourceItem> CustomizeDatabase()
        {
            return m_ConfigurationParser;
        }


        /// <summary>
        /// Three match values read by InstantiateDatabase at indices 0 to 2, where larger values
        /// rank first; StartDatabase hands out the array itself rather than a copy.
        /// </summary>
        private readonly float[] specificationParser;

        private string _EventParser;
        private string m_ExporterParser;
        private string _TokenizerParser;
        private string _ObjectParser;

        private string m_ValParser;

        private string m_ComparatorParser;
        private SOURCE importerParser;
        private int m_PolicyParser;
        private string m_RulesParser;
        private string m_MapperParser;
        private int _GetterParser;

        private bool parameterParser;

        private Func<CancellationTokenSource, MappingParser> _SingletonParser;

        public static List<SourceItem> RunDatabase()
        {
            return SourceItem.GetSortedSourceItemList(CustomizeDatabase());
        }


        static MappingParser()
        {
            // The defaults are built first because JsonToSourceItemList is given this list to
            // apply the saved setting onto.
            m_ConfigurationParser = new List<SourceItem>()
            {
                new SourceItem(SOURCE.Music163, 0, true, false),
                new SourceItem(SOURCE.QQ, 1, true, false),
                new SourceItem(SOURCE.Kugou, 3, true, false),
                new SourceItem(SOURCE.Kuwo, 3, false, false)
            };

            // 第一次运行时，同样加载设置
            SourceItem.JsonToSourceItemList(
                Properties.Settings.Default.LyricInfo_SourceItemList,
                CustomizeDatabase()
                );


        }

        public MappingParser()
        {
            // Must have exactly three elements before any sort, because the comparer in
            // InstantiateDatabase indexes 0 to 2 without checking the length.
            this.specificationParser = new float[3];
            DefineInitializer(this);
        }

        public static void LoginDatabase()
        {
            // Only the in-memory setting changes here; nothing reaches disk until
            // Properties.Settings.Default.Save is called.
            var temp = JsonConvert.SerializeObject(CustomizeDatabase());
            Properties.Settings.Default.LyricInfo_SourceItemList = temp;
        }

        private float[] StartDatabase()
        {
            return specificationParser;
        }

        public string CheckDatabase()
        {
            return _EventParser;
        }

        public void WriteDatabase(string instance)
        {
            _EventParser = instance;
        }

        public string CloneDatabase()
        {
            return m_ExporterParser;
        }

        public void InvokeDatabase(string task)
        {
            m_ExporterParser = task;
        }

        public string RateDatabase()
        {
            return _TokenizerParser;
        }

        public void ViewDatabase(string instance)
        {
            _TokenizerParser = instance;
        }

        public string ForgotDatabase()
        {
            return _ObjectParser;
        }

        public void PrintDatabase(string config)
        {
            _ObjectParser = config;
        }

        public string ResolveDatabase()
        {
            return m_ValParser;
        }

        public void RevertDatabase(string value)
        {
            m_ValParser = value;
        }

        public string DestroyOrder()
        {
            return m_ComparatorParser;
        }

        public void ReadOrder(string reference)
        {
            m_ComparatorParser = reference;
        }

        public SOURCE InterruptOrder()
        {
            return importerParser;
        }

        public void PushOrder(SOURCE value)
        {
            importerParser = value;
        }

        public int ReflectOrder()
        {
            return m_PolicyParser;
        }

        public void PostOrder(int vsize)
        {
            m_PolicyParser = vsize;
        }

        public string Lyric
        {
            get { return m_RulesParser; }
            set { m_RulesParser = value; }
        }

        public string InsertOrder()
        {
            return m_MapperParser;
        }

        public void RemoveOrder(string first)
        {
            m_MapperParser = first;
        }


        public void PrepareOrder(int res)
        {
            _GetterParser = res;
        }

        public int CountOrder()
        {
            return _GetterParser;
        }


        public void AssetOrder(bool isi)
        {
            parameterParser = isi;
        }

        public bool CollectOrder()
        {
            return parameterParser;
        }

        public Func<CancellationTokenSource, MappingParser> SetOrder()
        {
            return _SingletonParser;
        }

        public void SetupOrder(Func<CancellationTokenSource, MappingParser> value)
        {
            _SingletonParser = value;
        }

        private int interceptorParser;
        public void EnableOrder(int res_Ptr)
        {
            interceptorParser = res_Ptr;
        }

        public int InitOrder()
        {
            return interceptorParser;
        }

        private int customerParser;
        public void ExcludeOrder(int reference)
        {
            customerParser = reference;
        }

        public int GetOrder()
        {
            return customerParser;
        }

        /// <summary>
        /// Chooses which lyric is primary (text) and which is secondary (text2), converts the
        /// secondary's Chinese script if configured, and then passes them to one TemplateResolver
        /// routine picked by the download flags. A null Lyric is replaced by an empty string, but
        /// InsertOrder's value may stay null.
        /// </summary>
        public string DisableOrder()
        {
            Properties.Settings pSettings = Properties.Settings.Default;
            string text;
            string text2;
            // LyricFormat 3 swaps the roles, so the InsertOrder string becomes primary and Lyric
            // becomes secondary; every other value keeps Lyric as primary.
            if (Properties.Settings.Default.LyricDownload_DownloadTrans_LyricFormat == 3)
            {
                text = this.InsertOrder();
                text2 = ((this.Lyric != null) ? this.Lyric : "");
            }
            else
            {
                text = (this.Lyric != null) ? this.Lyric : "";
                text2 = this.InsertOrder();
            }
            // Only the secondary text is converted, and only when it has visible characters; mode
            // 1 uses ListRegistry, mode 2 uses LoginRegistry, and any other mode leaves it
            // unchanged.
            if (!string.IsNullOrWhiteSpace(text2))
            {
                int lyricDownload_DownloadTrans_ChineseConvMode = pSettings.LyricDownload_DownloadTrans_ChineseConvMode;
                if (lyricDownload_DownloadTrans_ChineseConvMode != 1)
                {
                    if (lyricDownload_DownloadTrans_ChineseConvMode == 2)
                    {
                        text2 = DispatcherMerchant.LoginRegistry().ValidateRegistry(text2);
                    }
                }
                else
                {
                    text2 = DispatcherMerchant.ListRegistry().ValidateRegistry(text2);
                }
            }
            // The checks run in priority order, and the first match returns. For example, with
            // translation enabled, RemoveTimetag off and DeleteHeadTag on, the first test fails
            // and ListIdentifier is used rather than ValidateIdentifier.
            if (pSettings.LyricDownload_DownloadTrans_Enable && pSettings.LyricDownload_RemoveTimetag)
            {
                return TemplateResolver.RestartIdentifier(text, text2, pSettings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
            }
            if (pSettings.LyricDownload_DownloadTrans_Enable)
            {
                // ReformatTimetag only decides that ListIdentifier is used; it is not passed on,
                // so only the blank-line and head-tag flags reach the call.
                if (pSettings.LyricDownload_ReformatTimetag || pSettings.LyricDownload_DeleteLinesOfBlankText || pSettings.LyricDownload_DeleteHeadTag)
                {
                    return TemplateResolver.ListIdentifier(text, text2, pSettings.LyricDownload_DeleteLinesOfBlankText, pSettings.LyricDownload_DeleteHeadTag, pSettings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
                }
            }
            if (pSettings.LyricDownload_DownloadTrans_Enable)
            {
                return TemplateResolver.ValidateIdentifier(text, text2, pSettings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
            }
            // Without translation, removing timetags takes priority over the other three cleanup
            // flags, and only the primary text is used.
            if (pSettings.LyricDownload_RemoveTimetag)
            {
                return TemplateResolver.ResetIdentifier(text);
            }
            // With all three cleanup flags off, the primary text is returned untouched; otherwise
            // RunIdentifier gets the blank-line and head-tag flags, with ReformatTimetag again
            // only selecting the call.
            if (!pSettings.LyricDownload_ReformatTimetag)
            {
                if (!pSettings.LyricDownload_DeleteLinesOfBlankText)
                {
                    if (!pSettings.LyricDownload_DeleteHeadTag)
                    {
                        return text;
                    }
                }
            }
            return TemplateResolver.RunIdentifier(text, pSettings.LyricDownload_DeleteLinesOfBlankText, pSettings.LyricDownload_DeleteHeadTag);
        }

        /// <summary>
        /// Reports whether output would have content. Lyric must be non-empty unless translation is
        /// on and the original is skipped; in that case, a non-empty InsertOrder value or a
        /// non-empty Lyric is enough.
        /// </summary>
        public bool ChangeDatabase()
        {
            Properties.Settings pSettings = Properties.Settings.Default;
            if (pSettings.LyricDownload_DownloadTrans_Enable)
            {
                if (!pSettings.LyricDownload_DownloadTrans_DontDownloadOrigLyric)
                {
                    return !string.IsNullOrEmpty(Lyric);
                }
                // CancelInitializer is true for null or empty, so the negation means that Lyric
                // has content.
                return !string.IsNullOrEmpty(InsertOrder()) || !CancelInitializer(Lyric);
            }
            return !string.IsNullOrEmpty(Lyric);
        }

        public void ConcatDatabase(string init, string counter, string dir)
        {
            // The score array is passed by reference, so any values OrderSystem writes into it go
            // straight into this instance's score used for sorting.
            WrapperResolver.OrderSystem(init, counter, dir, RateDatabase(), ForgotDatabase(), ResolveDatabase(), DestroyOrder(), StartDatabase());
        }

        public void ConnectDatabase(IteratorAlgoFactory item)
        {
            ConcatDatabase(item.Title, item.Artist, item.Album);
        }

        public static void InstantiateDatabase(List<MappingParser> ident)
        {

            // Sorts in place, descending by score and compared element by element. For example,
            // {0.9, 0.5, 0} against {0.9, 0.7, 0} ties at index 0, and at index 1 0.5 < 0.7
            // returns 1, so the second item comes first. List.Sort is not stable, so items that
            // compare equal may be reordered.
            ident.Sort((lhs, rhs) =>
            {
                var va = lhs.StartDatabase();
                var vb = rhs.StartDatabase();

                // 因为匹配指数是越大越好，所以返回1时，将大的排在前面
                for (int i = 0; i < 3; i++)
                {
                    if (va[i] < vb[i]) return 1;
                    if (va[i] > vb[i]) return -1;
                }

                // On a full score tie, the lower InitOrder value comes first, then the lower
                // GetOrder value; both are ascending, unlike the score.
                if (lhs.InitOrder() < rhs.InitOrder()) return -1;
                if (lhs.InitOrder() > rhs.InitOrder()) return 1;
                if (lhs.GetOrder() < rhs.GetOrder()) return -1;
                if (lhs.GetOrder() > rhs.GetOrder()) return 1;

                return 0;
            });
        }

        internal static bool DisableInitializer()
        {
            return true;
        }

        internal static bool ResolveInitializer()
        {
            return false;
        }

        /// <summary>
        /// These helpers take object and cast it, so passing anything other than
        /// Properties.Settings throws InvalidCastException.
        /// </summary>
        internal static bool PatchInitializer(object a)
        {
            return ((Properties.Settings)a).LyricDownload_DeleteLinesOfBlankText;
        }

        internal static object ComputeInitializer(object a, bool isvisitor, bool calcstate)
        {
            return TemplateResolver.RunIdentifier((string)a, isvisitor, calcstate);
        }

        internal static bool InitInitializer(object a)
        {
            return ((Properties.Settings)a).LyricDownload_DownloadTrans_DontDownloadOrigLyric;
        }

        internal static bool AddInitializer(object a)
        {
            return ((Properties.Settings)a).LyricDownload_DownloadTrans_Enable;
        }

        /// <summary>
        /// True for both null and an empty string; a non-string argument throws on the cast.
        /// </summary>
        internal static bool CancelInitializer(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
    }
}
