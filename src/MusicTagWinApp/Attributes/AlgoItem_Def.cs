/*
 * Holds the per-source settings and the per-result data for one lyric lookup. A static list of
 * SourceItem entries is loaded from the LyricInfo_SourceItemList setting when the type is first
 * used, and AssetProducer writes it back as JSON. Each instance carries a lyric, a second text,
 * three float scores and two integer keys. ConnectProducer ranks instances by those scores and
 * keys. ResetOrder shapes the final lyric text according to the LyricDownload_* settings.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using MusicTag.Adapter;
using MusicTag.Dictionaries;
using MusicTag.Dispatcher;
using MusicTagWinApp.Common;
using MusicTagWinApp.Web;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Attributes
{
    partial class AlgoItem
    {
        #region SourceList

        /// <summary>
        /// Default source entries; the static constructor passes this list and the saved setting to
        /// JsonToSourceItemList, so these values are what that call starts from.
        /// </summary>
        static readonly private List<SourceItem> _AuthenticationItem = new List<SourceItem>()
        {
            new SourceItem(SOURCE.Music163,0,true,false),

            new SourceItem(SOURCE.QQ,1,true,false),

            new SourceItem(SOURCE.Xiami,2,false,false),

            new SourceItem(SOURCE.Kugou,3,true,false),

            new SourceItem(SOURCE.Kuwo,3,false,false),
        };

        /// <summary>
        /// Returns the shared static list itself, so changes a caller makes to it are what
        /// AssetProducer later serializes.
        /// </summary>
        static public List<SourceItem> RunProducer()
        {
            return _AuthenticationItem;
        }

        /// <summary>
        /// Returns whatever SourceItem.GetSortedSourceItemList produces for the shared list.
        /// </summary>
        static public List<SourceItem> UpdateProducer()
        {
            return SourceItem.GetSortedSourceItemList(_AuthenticationItem);
        }

        #endregion SourceList

        static AlgoItem()
        {
            // Runs once, before any static or instance member is used.
            SourceItem.JsonToSourceItemList(Properties.Settings.Default.LyricInfo_SourceItemList, _AuthenticationItem);
        }

        /// <summary>
        /// Stores the list's JSON in the settings object returned by ManageMapping; nothing here
        /// calls Save, so persisting it to disk is left to the caller.
        /// </summary>
        static public void AssetProducer()
        {
            string parse = JsonConvert.SerializeObject(_AuthenticationItem);
            ((Settings)ManageMapping()).LyricInfo_SourceItemList = parse;
        }

        /// <summary>
        /// Three scores. CollectProducer passes this array to CancelExpression, and ConnectProducer
        /// compares the three entries in order.
        /// </summary>
        private readonly float[] expressionItem;

        public AlgoItem()
        {
            expressionItem = new float[3];

            // The new instance is handed to DefineMapping only after the score array exists.
            DefineMapping(this);
        }

        /// <summary>
        /// Returns the live array, not a copy, so writes to it change the sort order.
        /// </summary>
        private float[] CalculateProducer() { return expressionItem; }

        private string producerItem;

        public string LoginProducer() { return producerItem; }

        public void LogoutProducer(string value) { producerItem = value; }

        private string m_ObjectItem;

        public string ComputeProducer() { return m_ObjectItem; }

        public void AddProducer(string value) { m_ObjectItem = value; }

        private string mockItem;

        public string DeleteProducer() { return mockItem; }

        public void FillProducer(string value) { mockItem = value; }

        private string _TagItem;

        public string ManageProducer() { return _TagItem; }

        public void ForgotProducer(string value) { _TagItem = value; }

        private string m_ConfigItem;

        public string SearchProducer() { return m_ConfigItem; }

        public void PopProducer(string init) { m_ConfigItem = init; }

        private string m_BridgeItem;

        public string RevertProducer() { return m_BridgeItem; }

        public void ValidateOrder(string init) { m_BridgeItem = init; }

        private SOURCE interceptorItem;

        public SOURCE PrintOrder() { return interceptorItem; }

        public void ListOrder(SOURCE instance) { interceptorItem = instance; }

        private int stateItem;

        public int ExcludeOrder() { return stateItem; }

        public void PostOrder(int last) { stateItem = last; }

        /// <summary>
        /// Main lyric text read by ResetOrder and InsertProducer; null is treated as empty.
        /// </summary>
        private string _StubItem;

        public string Lyric
        {
            get { return _StubItem; }
            set { _StubItem = value; }
        }

        /// <summary>
        /// Second text, which ResetOrder converts and merges with Lyric.
        /// </summary>
        private string m_FieldItem;

        public string FlushOrder() { return m_FieldItem; }

        public void QueryOrder(string def) { m_FieldItem = def; }

        private int annotationItem;

        public void SetupOrder(int first_X) { annotationItem = first_X; }

        public int CreateOrder() { return annotationItem; }

        private bool _EventItem;

        public void PrepareOrder(bool removeitem) { _EventItem = removeitem; }

        public bool ReadOrder() { return _EventItem; }

        /// <summary>
        /// Stored and returned only; nothing shown here invokes it.
        /// </summary>
        private Func<System.Threading.CancellationTokenSource, AlgoItem> writerItem;

        public Func<System.Threading.CancellationTokenSource, AlgoItem> SetOrder() { return writerItem; }

        public void ViewOrder(Func<System.Threading.CancellationTokenSource, AlgoItem> def) { writerItem = def; }

        /// <summary>
        /// Secondary and tertiary sort keys for ConnectProducer, where smaller values come first.
        /// </summary>
        private int parserItem;

        public void StopOrder(int min_reference) { parserItem = min_reference; }

        public int RestartOrder() { return parserItem; }

        private int _ComparatorItem;

        public void InterruptOrder(int insertSPECAt) { _ComparatorItem = insertSPECAt; }

        public int ReflectOrder() { return _ComparatorItem; }

        /// <summary>
        /// Builds the text to output from Lyric, the second text and the current settings.
        /// </summary>
        public string ResetOrder()
        {
            Settings settings = Settings.Default;

            string lyric = Lyric ?? "";

            string translyric = FlushOrder();

            // Conversion is skipped for a null, empty or blank second text. Mode 1 uses
            // ChangeStub, mode 2 uses AssetStub, and any other mode leaves the text as it is.
            if (!string.IsNullOrWhiteSpace(translyric))
            {
                switch (DisableMapping(settings))
                {
                    case 1:
                        {
                            translyric = ValInitializer.ChangeStub().InvokeStub(translyric);
                            break;
                        }
                    case 2:
                        {
                            translyric = (string)ResetMapping(ValInitializer.AssetStub(), translyric);
                            break;
                        }
                }
            }

            // With translation enabled, the branches are tried in order: RemoveTimetag first, then
            // any of the reformat, blank-line or head-tag flags, then a plain merge. The first
            // branch that matches returns.
            if (settings.LyricDownload_DownloadTrans_Enable)
            {
                if (settings.LyricDownload_RemoveTimetag)
                    return CreatorFactory.ChangeRules(lyric, translyric, settings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
                // ReformatTimetag only selects this branch; it is not passed to UpdateRules.
                if (settings.LyricDownload_ReformatTimetag || settings.LyricDownload_DeleteLinesOfBlankText ||
                    settings.LyricDownload_DeleteHeadTag)
                    return CreatorFactory.UpdateRules(lyric, translyric, settings.LyricDownload_DeleteLinesOfBlankText,
                        settings.LyricDownload_DeleteHeadTag, settings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
                return (string)PopMapping(lyric, translyric, settings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
            }
            // Without translation, only Lyric is used, and the second text is ignored even if it
            // was converted above.
            if (settings.LyricDownload_RemoveTimetag)
                return CreatorFactory.InvokeRules(lyric);
            if (settings.LyricDownload_ReformatTimetag || settings.LyricDownload_DeleteLinesOfBlankText ||
                settings.LyricDownload_DeleteHeadTag)
                return CreatorFactory.AssetRules(lyric, settings.LyricDownload_DeleteLinesOfBlankText,
                    settings.LyricDownload_DeleteHeadTag);
            // With no formatting flag set, Lyric is returned unchanged, and null has already been
            // turned into "".
            return lyric;
        }

        /// <summary>
        /// Reports whether there is something to output.
        /// </summary>
        public bool InsertProducer()
        {
            Settings settings = Settings.Default;

            if (settings.LyricDownload_DownloadTrans_Enable)
            {
                // NewMapping is true for null or empty text. For example, when both translation
                // flags are on and the second text is "abc", the result is true even if Lyric is
                // empty.
                if (settings.LyricDownload_DownloadTrans_DontDownloadOrigLyric && !NewMapping(FlushOrder()))
                {
                    return true;
                }
            }
            return !string.IsNullOrEmpty(Lyric);
        }

        /// <summary>
        /// The three strings are passed to CancelExpression together with four stored fields and
        /// the live score array.
        /// </summary>
        public void CollectProducer(string spec, string col, string comp)
        {
            QueueAuthenticationDispatcher.CancelExpression(spec, col, comp,
            DeleteProducer(), ManageProducer(), SearchProducer(),
            RevertProducer(), CalculateProducer());
        }

        public void NewProducer(AttrItem reference)
        {
            CollectProducer(reference.Title, reference.Artist, reference.Album);
        }

        /// <summary>
        /// Sorts the given list in place and throws if it is null.
        /// </summary>
        public static void ConnectProducer(List<AlgoItem> def)
        {
            def.Sort((AlgoItem lhs, AlgoItem rhs) =>
            {
                float[] lm = lhs.CalculateProducer(), rm = rhs.CalculateProducer();
                // Scores are compared lexicographically in descending order. For example,
                // {0.9,0.1,0} comes before {0.8,0.9,0.9} because the first entries already differ.
                for (int i = 0; i < 3; i++)
                {
                    if (lm[i] < rm[i])
                        return 1;
                    else if (lm[i] > rm[i])
                        return -1;
                }

                // Items with equal scores are ordered by RestartOrder ascending, then by
                // ReflectOrder ascending.
                if (lhs.RestartOrder() < rhs.RestartOrder())
                    return -1;
                else if (lhs.RestartOrder() > rhs.RestartOrder())
                    return 1;

                if (lhs.ReflectOrder() < rhs.ReflectOrder())
                    return -1;
                else if (lhs.ReflectOrder() > rhs.ReflectOrder())
                    return 1;

                return 0;
            });
        }

        static internal bool RegisterMapping()
        {
            return true;
        }

        static internal bool CalculateMapping()
        {
            return false;
        }

        static internal object ManageMapping()
        {
            return Settings.Default;
        }

        /// <summary>
        /// Throws InvalidCastException unless it is given a Settings object.
        /// </summary>
        static internal int DisableMapping(object a)
        {
            return ((Settings)a).LyricDownload_DownloadTrans_ChineseConvMode;
        }

        /// <summary>
        /// Casts its arguments to ValInitializer and string and returns the converted text.
        /// </summary>
        static internal object ResetMapping(object a, object b)
        {
            return ((ValInitializer)a).InvokeStub((string)b);
        }

        static internal object PopMapping(object a, object b, bool stripfilter)
        {
            return CreatorFactory.CustomizeRules((string)a, (string)b, stripfilter);
        }

        /// <summary>
        /// Casts to string, so a non-string argument throws.
        /// </summary>
        static internal bool NewMapping(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        static internal bool PrepareMapping(object a)
        {
            return ((Settings)a).LyricDownload_RemoveTimetag;
        }

    }
}
