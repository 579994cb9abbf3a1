/*
 * Holds the data of one lyric candidate: identifying strings and integers, a SOURCE value, the
 * lyric and translation texts, and a three-value similarity array used for ranking. A static list
 * of SourceItem entries is filled from saved JSON settings when the type is first used, and
 * PrepareProperty writes it back. RemoveProperty builds the final lyric text by picking one
 * MockItemList routine from the current Settings. CancelProperty says whether there is anything to
 * output, and PushProperty sorts records by similarity and then by two integer keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

using Newtonsoft.Json;
using MusicTag.Consumers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Lists;
using MusicTagWinApp.Web;

namespace MusicTag.Records
{
    class WriterPropertyRecord
    {
        private string _ConfigCode;
        private string policyCode;
        private string tagCode;
        private string m_PrinterCode;
        private string callbackCode;
        private string m_SchemaCode;
        private SOURCE _SystemCode;
        private int m_ParamsCode;
        private string m_TaskCode;
        private int exporterCode;
        private bool helperCode;
        private Func<CancellationTokenSource, WriterPropertyRecord> tokenCode;
        private int _IssuerCode;
        private int wrapperCode;
        /// <summary>
        /// Three similarity scores compared in index order by PushProperty. ComputeProperty returns
        /// this same array, so CreateProperty passes the live array to FieldCode.PostSingleton
        /// rather than a snapshot.
        /// </summary>
        private readonly float[] interpreterCode = new float[3];

        /// <summary>
        /// Returns the shared static list itself, so any change a caller makes to it is what
        /// PrepareProperty later serializes.
        /// </summary>
        public static List<SourceItem> StopProperty()
        {
            return m_DatabaseCode;
        }

        public static List<SourceItem> CalculateProperty()
        {
            return SourceItem.GetSortedSourceItemList(StopProperty());
        }

        /// <summary>
        /// Default entries; static field initializers run before the static constructor body, so
        /// this list already exists when it is handed to JsonToSourceItemList.
        /// </summary>
        private static readonly List<SourceItem> m_DatabaseCode = new List<SourceItem> {
            new SourceItem(SOURCE.Music163, 0, true, false),
            new SourceItem(SOURCE.QQ, 1, true, false),
            new SourceItem(SOURCE.Xiami, 2, false, false),
            new SourceItem(SOURCE.Kugou, 3, true, false),
            new SourceItem(SOURCE.Kuwo, 3, false, false)
        };

        /// <summary>
        /// Merges the saved JSON setting into the default list once, before the first use of the
        /// type.
        /// </summary>
        static WriterPropertyRecord()
        {
            SourceItem.JsonToSourceItemList(Settings.Default.LyricInfo_SourceItemList, m_DatabaseCode);
        }

        /// <summary>
        /// Serializes the shared list into the same setting the static constructor reads; it only
        /// assigns the setting and does not call Save here.
        /// </summary>
        public static void PrepareProperty()
        {
            string json = JsonConvert.SerializeObject(StopProperty());

            Settings.Default.LyricInfo_SourceItemList = json;
        }

        private float[] ComputeProperty()
        {
            return interpreterCode;
        }
        #region Parse
        public string RegisterProperty()
        {
            return _ConfigCode;
        }

        public void ChangeProperty(string i)
        {
            _ConfigCode = i;
        }

        public string PatchProperty()
        {
            return policyCode;
        }

        public void PopProperty(string def)
        {
            policyCode = def;
        }

        public string MoveProperty()
        {
            return tagCode;
        }

        public void MapProperty(string config)
        {
            tagCode = config;
        }

        public string AwakeProperty()
        {
            return m_PrinterCode;
        }

        public void GetProperty(string i)
        {
            m_PrinterCode = i;
        }

        public string ListProperty()
        {
            return callbackCode;
        }

        public void InterruptProperty(string value)
        {
            callbackCode = value;
        }

        public string ResolveProperty()
        {
            return m_SchemaCode;
        }

        public void IncludeProperty(string value)
        {
            m_SchemaCode = value;
        }

        public SOURCE WriteProperty()
        {
            return _SystemCode;
        }

        public void DefineProperty(SOURCE param)
        {
            _SystemCode = param;
        }

        public int OrderProperty()
        {
            return m_ParamsCode;
        }

        public void DeleteProperty(int v)
        {
            m_ParamsCode = v;
        }

        /// <summary>
        /// Main lyric text; RemoveProperty treats null as an empty string.
        /// </summary>
        public string Lyric { get; set; }

        public string ResetProperty()
        {
            return m_TaskCode;
        }

        /// <summary>
        /// Sets the translation text that RemoveProperty and CancelProperty read through
        /// ResetProperty.
        /// </summary>
        public void SetProperty(string reference)
        {
            m_TaskCode = reference;
        }

        #endregion

        public void VisitProperty(int flags_last)
        {
            exporterCode = flags_last;
        }

        public int CustomizeProperty()
        {
            return exporterCode;
        }

        public void InstantiateProperty(bool insertres)
        {
            helperCode = insertres;
        }

        public bool ValidateProperty()
        {
            return helperCode;
        }

        public Func<CancellationTokenSource,WriterPropertyRecord> DisableProperty()
        {
            return tokenCode;
        }

        public void DestroyProperty(Func<CancellationTokenSource,WriterPropertyRecord> config)
        {
            tokenCode = config;
        }
        #region Sync
        public void AddProperty(int spec_Y)
        {
            _IssuerCode = spec_Y;
        }

        public int CloneProperty()
        {
            return _IssuerCode;
        }

        public void LoginProperty(int offset_config)
        {
            wrapperCode = offset_config;
        }

        public int ConnectProperty()
        {
            return wrapperCode;
        }
        #endregion

        #region Open
        /// <summary>
        /// These helpers take object and cast it, so passing anything other than Settings (or
        /// string for DefineInterceptor) throws InvalidCastException.
        /// </summary>
        internal static bool QueryInterceptor(object a) {
            return ((Settings)a).LyricDownload_RemoveTimetag;
        }

        internal static bool RunInterceptor(object a) {
            return ((Settings)a).LyricDownload_DownloadTrans_DontDownloadOrigLyric;
        }

        /// <summary>
        /// True for null or empty; whitespace-only text counts as present.
        /// </summary>
        internal static bool DefineInterceptor(object a) {
            return string.IsNullOrEmpty((string)a);
        }


        internal static bool InterruptInterceptor(object a) {
            return ((Settings)a).LyricDownload_ReformatTimetag;
        }
        #endregion

        public string RemoveProperty()
        {
			Settings currentSettings = Settings.Default;
			// Null lyric becomes "" so every formatting branch receives a non-null string.
			string txLCleared = Lyric ?? "";
			string txLTrans = ResetProperty();

			// Chinese conversion runs only on a non-blank translation; mode 1 and mode 2 pick
			// different converters, and any other mode leaves the text unchanged.
			if (!string.IsNullOrWhiteSpace(txLTrans))
			{
				switch (currentSettings.LyricDownload_DownloadTrans_ChineseConvMode)
				{
				case 1:
					txLTrans = FilterDispatcherConsumer.RestartDecorator().RemoveDecorator(txLTrans);
					break;
				case 2:
					txLTrans = FilterDispatcherConsumer.NewDecorator().RemoveDecorator(txLTrans);
					break;
				}
			}

			// Any one of the three cleanup options is enough to send the text through a
			// reformatting routine.
			bool reformat = currentSettings.LyricDownload_ReformatTimetag
				|| currentSettings.LyricDownload_DeleteLinesOfBlankText
				|| currentSettings.LyricDownload_DeleteHeadTag;

			// With translations enabled, removing timetags takes priority over reformatting. For
			// example, RemoveTimetag false and DeleteHeadTag true leads to CancelThread; with all
			// cleanup options off, the texts are only merged by CalculateThread.
			if (currentSettings.LyricDownload_DownloadTrans_Enable)
			{
				if (QueryInterceptor(currentSettings))
				{
					return MockItemList.PrepareThread(txLCleared, txLTrans, currentSettings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
				}
				if (reformat)
				{
					return MockItemList.CancelThread(txLCleared, txLTrans, currentSettings.LyricDownload_DeleteLinesOfBlankText, currentSettings.LyricDownload_DeleteHeadTag, currentSettings.LyricDownload_DownloadTrans_DontDownloadOrigLyric);
				}
				return MockItemList.CalculateThread(txLCleared, txLTrans, RunInterceptor(currentSettings));
			}

			// Without translations the same priority applies, and if no option is set the lyric is
			// returned untouched.
			if (currentSettings.LyricDownload_RemoveTimetag)
			{
				return MockItemList.ReflectThread(txLCleared);
			}
			if (reformat)
			{
				return MockItemList.CreateThread(txLCleared, currentSettings.LyricDownload_DeleteLinesOfBlankText, currentSettings.LyricDownload_DeleteHeadTag);
			}
			return txLCleared;
		}

		/// <summary>
		/// True in translation-only mode when a translation exists, even if Lyric is empty;
		/// otherwise true only when Lyric is non-empty. A whitespace-only translation passes here
		/// although RemoveProperty skips converting it.
		/// </summary>
		public bool CancelProperty()
		{
			Settings currentSettings = Settings.Default;

			if (currentSettings.LyricDownload_DownloadTrans_Enable
				&& currentSettings.LyricDownload_DownloadTrans_DontDownloadOrigLyric
				&& !DefineInterceptor(ResetProperty()))
			{
				return true;
			}
			return !string.IsNullOrEmpty(Lyric);
		}

		public void CreateProperty(string title, string artist, string album)
		{
			// Arrays are passed by reference, so the callee receives the same similarity array
			// that PushProperty later compares.
			FieldCode.PostSingleton(title, artist, album, MoveProperty(), AwakeProperty(), ListProperty(), ResolveProperty(), ComputeProperty());
		}

		public void InvokeProperty(InitializerCodeContainer container)
		{
			CreateProperty(container.Title, container.Artist, container.Album);
		}

		/// <summary>
		/// Sorts the list in place, putting higher similarity first, compared lexicographically.
		/// For example, [0.9, 0.5, 0] against [0.9, 0.7, 0] puts the second first, because index 1
		/// decides. Remaining ties put the smaller CloneProperty value first and then the smaller
		/// ConnectProperty value. List.Sort is not stable, so records equal on all keys may change
		/// order.
		/// </summary>
		public static void PushProperty(List<WriterPropertyRecord> config)
		{
			config.Sort((lhs, rhs) =>
			{
				float[] aSimilarity = lhs.ComputeProperty();
				float[] bSimilarity = rhs.ComputeProperty();
				for (int i = 0; i < 3; ++i)
				{
					if (aSimilarity[i] < bSimilarity[i])
						return 1;
					if (aSimilarity[i] > bSimilarity[i])
						return -1;
				}

				if (lhs.CloneProperty() < rhs.CloneProperty())
					return -1;
				if (lhs.CloneProperty() > rhs.CloneProperty())
					return 1;

				if (lhs.ConnectProperty() < rhs.ConnectProperty())
				{
					return -1;
				}
				else if (lhs.ConnectProperty() > rhs.ConnectProperty())
				{
					return 1;
				}
				return 0;
			});
		}
	}
}
