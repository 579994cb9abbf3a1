/*
 * Holds the shared list of web sources used for picture info, and one download entry's settings.
 * The default six-source list is built first, then the static constructor passes the saved
 * PictureInfo_SourceItemList setting and that list to JsonToSourceItemList. PopOrder returns the
 * sorted form of that list, and FindOrder serializes it back into the setting. The instance part
 * stores values for one entry through paired setter and getter methods.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using MusicTagWinApp.Configurations;

namespace MusicTag.Items
{
    using Web = MusicTagWinApp.Web;
    using Properties = MusicTagWinApp.Properties;

    internal class PublisherDatabaseItem
    {
        public PublisherDatabaseItem() { }

        internal static bool CompareInitializer() { return true; }

        internal static Boolean CustomizeInitializer() { return false; }

        /// <summary>
        /// Each entry gives a source, a number, and one or two flags.
        /// </summary>
        private static readonly List<Web.SourceItem> _searchOrder = new List<Web.SourceItem> {
                new Web.SourceItem(Web.SOURCE.Music163, 0, true),
                new Web.SourceItem(Web.SOURCE.QQ, 1, true),
                new Web.SourceItem(Web.SOURCE.ITunes,3,false),
                new Web.SourceItem(Web.SOURCE.Kuwo,3,false),
                new Web.SourceItem(Web.SOURCE.Lastfm,4,false,true),
                new Web.SourceItem(Web.SOURCE.Vgmdb,5,false,true),
            };

        /// <summary>
        /// Runs once, before the type is first used, so callers never see the list before the saved
        /// setting has been applied.
        /// </summary>
        static PublisherDatabaseItem()
        {
            Web.SourceItem.JsonToSourceItemList(Properties.Settings.Default.PictureInfo_SourceItemList, SearchOrder());
        }

        /// <summary>
        /// Returns the same instance each time, so changes made by callers alter the order that
        /// FindOrder saves.
        /// </summary>
        public static List<Web.SourceItem> SearchOrder()
        {
            return _searchOrder;
        }
        public static List<Web.SourceItem> PopOrder() => Web.SourceItem.GetSortedSourceItemList(SearchOrder());

        public static void FindOrder()
        {
            var orderJson = Newtonsoft.Json.JsonConvert.SerializeObject(SearchOrder());
            Properties.Settings.Default.PictureInfo_SourceItemList = orderJson;
        }

        private string _definition;
        private string _clientValue;
        private Web.SOURCE _origin;
        private int _status;
        private bool _isList;
        /// <summary>
        /// Given a cancellation source, a string and an int, it returns a download status and a
        /// length.
        /// </summary>
        private Func<CancellationTokenSource, string, int, (GlobalParser.DlStatus status, long length)> _loginOrder;

        public void StopOrder(string value) { _definition = value; }
        public string CalculateOrder() => _definition;

        public void AwakeOrder(string value) { _clientValue = value; }
        public string AddOrder() => _clientValue;

        public void CreateOrder(Web.SOURCE value) { _origin = value; }
        public Web.SOURCE PatchOrder() => _origin;

        public void ResetOrder(int value) { _status = value; }
        public int OrderOrder() => _status;

        public void ListOrder(bool value) { _isList = value; }
        public bool RestartOrder() => _isList;

        public Func<CancellationTokenSource, string, int, (GlobalParser.DlStatus status, long length)> LoginOrder() => _loginOrder;
        public void ChangeOrder(Func<CancellationTokenSource, string, int, (GlobalParser.DlStatus status, long length)> value) { _loginOrder = value; }
    }
}
