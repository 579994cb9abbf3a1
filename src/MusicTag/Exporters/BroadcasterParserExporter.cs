/*
 * Keeps one process-wide list of metadata sources, each built from a SOURCE value, an integer and
 * two flags. A static constructor seeds the list with defaults and then applies a JSON string kept
 * in application settings. Callers read the list directly or through SourceItem's sorting helper,
 * and SaveSourceItemListAndWeight writes the list back as JSON. Each instance separately holds a
 * URL, a name, a source, an index, a checked flag and a delegate.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Collections.Generic;
using MusicTag;
using MusicTagWinApp.Web;
using MusicTag.Polices;


namespace MusicTag.Exporters
{
    class BroadcasterParserExporter
    {
        /// <summary>
        /// Being readonly, this reference is fixed by the static constructor, so loading from
        /// settings and saving to settings both act on this same list.
        /// </summary>
        private static readonly List<MusicTagWinApp.Web.SourceItem> valueResult;
        public static List<MusicTagWinApp.Web.SourceItem> SourceItemList
        {
            get
            {
                return valueResult;
            }
        }

        /// <summary>
        /// The ordering rule lives in SourceItem; this only passes it the shared list.
        /// </summary>
        public static List<SourceItem> GetSortedSourceItemList()
        {
            return SourceItem.GetSortedSourceItemList(BroadcasterParserExporter.SourceItemList);
        }

        /// <summary>
        /// Runs once before any static member is first used, so SourceItemList has been seeded and
        /// overlaid before any caller reads it.
        /// </summary>
        static BroadcasterParserExporter()
        {
            // The defaults are built before the stored JSON is applied, because
            // JsonToSourceItemList is given this list as its target.
            valueResult = new List<SourceItem>() {
    new SourceItem(SOURCE.Music163, 0, true, false),
    new SourceItem(SOURCE.QQ, 1, true, false),
    new SourceItem(SOURCE.Xiami, 2, false, false),
    new SourceItem(SOURCE.ITunes, 3, false, false  ),
    new SourceItem(SOURCE.Kuwo, 3, false, false),
    new SourceItem(SOURCE.Lastfm, 4, false, true),
    new SourceItem(SOURCE.Vgmdb, 5, false, true) };

            SourceItem.JsonToSourceItemList(MusicTagWinApp.Properties.Settings.Default.PictureInfo_SourceItemList, BroadcasterParserExporter.SourceItemList);
        }

        public static void SaveSourceItemListAndWeight()
        {
            string jsonStr = JsonConvert.SerializeObject(BroadcasterParserExporter.SourceItemList);
            // Only sets the in-memory setting; writing Settings.Default to disk happens elsewhere.
            MusicTagWinApp.Properties.Settings.Default.PictureInfo_SourceItemList = jsonStr;
        }
        private string _url;
        public string Url
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = value;
            }
        }

        private string _name;
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        private MusicTagWinApp.Web.SOURCE _source;
        public MusicTagWinApp.Web.SOURCE Source
        {
            get
            {
                return this._source;
            }
            set
            {
                this._source = value;
            }
        }

        private int _index;
        public int Index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                this._isChecked = value;
            }
        }

        /// <summary>
        /// The class only stores this delegate and never calls it; it takes a
        /// CancellationTokenSource, a string and an int, and returns a DlStatus paired with a long.
        /// </summary>
        private Func<CancellationTokenSource, string, int, (ParameterValuePolicy.DlStatus, long)> _GetResponse;
        public Func<CancellationTokenSource, string, int, (ParameterValuePolicy.DlStatus, long)> GetResponse
        {
            get
            {
                return _GetResponse;
            }
            set
            {
                _GetResponse = value;
            }
        }
    }

}
