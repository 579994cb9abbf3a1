/*
 * Keeps an application-wide list of picture sources, each a SourceItem with an order number and
 * two flags, and also carries per-instance lookup settings. The static constructor builds the
 * default list and then passes it, together with the saved PictureInfo_SourceItemList setting, to
 * JsonToSourceItemList. QueryProperty writes the list back to that setting as JSON. The instance
 * methods are paired setters and getters over private fields, including a download delegate that
 * reports a status and a size.
 */
using System;
using System.Collections.Generic;
using MusicTagWinApp.Web;
using System.Threading;
using MusicTag.Polices;
using MusicTagWinApp.Testers;
using static MusicTagWinApp.Resolver.WatcherResolver;
using static MusicTag.Polices.ComparatorResolverPolicy;
using MusicTag.Commanders;
using MusicTagWinApp.Parsers;


namespace MusicTagWinApp.Resolver
{
    internal class WatcherResolver
    {
        private static readonly List<SourceItem> globalCode;
        private string m_ReponseCode;
        private string _BroadcasterCode;
        private MusicTagWinApp.Web.SOURCE m_BridgeCode;
        private int m_RefCode;
        private bool m_ValueCode;
        private Func<CancellationTokenSource, string, int, (DlStatus status, long size)> m_RegistryCode;

        /// <summary>
        /// Returns the shared list itself rather than a copy, so edits made through it are what
        /// QueryProperty later saves.
        /// </summary>
        public static List<SourceItem> NewProperty() { return globalCode; }
        public static List<SourceItem> RestartProperty()
        {
            // Sorting is done by GetSortedSourceItemList over the shared list each time this is
            // called.
            return SourceItem.GetSortedSourceItemList(NewProperty());
        }
        static WatcherResolver()
        {
            globalCode = new List<SourceItem>
            {
                new SourceItem(MusicTagWinApp.Web.SOURCE.Music163, 0, true, false),
                new SourceItem(MusicTagWinApp.Web.SOURCE.QQ, 1, true, false),
                new SourceItem(MusicTagWinApp.Web.SOURCE.Xiami, 2, false, false),
                new SourceItem(MusicTagWinApp.Web.SOURCE.ITunes, 3, false, false),
                new SourceItem(MusicTagWinApp.Web.SOURCE.Kuwo, 3, false, false),
                new SourceItem(MusicTagWinApp.Web.SOURCE.Lastfm, 4, false, true),
                new SourceItem(MusicTagWinApp.Web.SOURCE.Vgmdb, 5, false, true)
            };
            // Runs after the defaults are built, so JsonToSourceItemList receives all seven
            // entries together with the stored setting text.
            SourceItem.JsonToSourceItemList(Properties.Settings.Default.PictureInfo_SourceItemList, NewProperty());
        }

        public static void QueryProperty()
        {
            // The whole shared list is serialized with Json.NET's default settings.
            string localCode = Newtonsoft.Json.JsonConvert.SerializeObject(NewProperty());
            // This changes the in-memory setting only; it persists once Settings.Default.Save is
            // called.
            Properties.Settings.Default.PictureInfo_SourceItemList = localCode;
        }

        public void RevertProperty(string value) { m_ReponseCode = value; }
        public string EnableProperty() { return m_ReponseCode; }

        public void CollectResolver(string ident) { _BroadcasterCode = ident; }
        public string CallResolver() { return _BroadcasterCode; }

        public void TestResolver(MusicTagWinApp.Web.SOURCE v) { m_BridgeCode = v; }

        public MusicTagWinApp.Web.SOURCE UpdateResolver() { return m_BridgeCode; }

        public void AssetResolver(int spec_low) { m_RefCode = spec_low; }

        public int ExcludeResolver() { return m_RefCode; }

        public void RateResolver(bool referenceneeded) { m_ValueCode = referenceneeded; }

        public bool ReadResolver() { return m_ValueCode; }

        public Func<CancellationTokenSource, string, int, (DlStatus status, long size)> CalculateResolver() { return m_RegistryCode; }

        /// <summary>
        /// Until this is called, CalculateResolver returns null.
        /// </summary>
        public void PrepareResolver(Func<CancellationTokenSource, string, int, (DlStatus status, long size)> spec) { m_RegistryCode = spec; }

        internal static bool RateInterceptor()
        {
            return true;
        }
        internal static bool UpdateInterceptor()
        {
            return false;
        }
    }
}
