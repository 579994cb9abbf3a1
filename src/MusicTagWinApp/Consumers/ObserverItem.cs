/*
 * Keeps a process-wide list of picture sources, restored from the saved settings when the type is
 * first used and written back as JSON by CloneOrder. Each instance also carries settable state:
 * two strings, a chosen SOURCE, an int, a flag and a download delegate, each with a setter and
 * getter method.
 */
using Fkosoft;
using MusicTag.Composer;
using MusicTagWinApp.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;

namespace MusicTagWinApp.Consumers
{
    partial class ObserverItem
	{
		/// <summary>
		/// Seven entries; Kuwo shares the value 3 in the second argument with ITunes.
		/// </summary>
		private static readonly List<SourceItem> strategyItem = new List<SourceItem>
		{
			new SourceItem(MusicTagWinApp.Web.SOURCE.Music163, 0, true, false),
			new SourceItem(MusicTagWinApp.Web.SOURCE.QQ, 1, true, false),
			new SourceItem(MusicTagWinApp.Web.SOURCE.Xiami, 2, false, false),
			new SourceItem(MusicTagWinApp.Web.SOURCE.ITunes, 3, false, false),
			new SourceItem(MusicTagWinApp.Web.SOURCE.Kuwo, 3, false, false),
			new SourceItem(MusicTagWinApp.Web.SOURCE.Lastfm, 4, false, true),
			new SourceItem(MusicTagWinApp.Web.SOURCE.Vgmdb, 5, false, true)
		};
		private string m_ProxyItem;
		private string _DicItem;
		private SOURCE _IndexerItem;

		private int errorItem;

		private bool _ProductItem;

		/// <summary>
		/// Takes a CancellationTokenSource, a string and an int, and returns a download status with
		/// a long. It stays null until InsertOrder sets it.
		/// </summary>
		private Func<CancellationTokenSource, string, int, (RecordPrinterConsumer.DlStatus, long)> _InstanceItem;
		/// <summary>
		/// Returns the shared static list itself, so changes made through it are seen by every
		/// caller and by CloneOrder.
		/// </summary>
		public static List<SourceItem> FindOrder()
		{
			return strategyItem;
		}
		public static List<SourceItem> GetOrder()
		{
			return SourceItem.GetSortedSourceItemList(FindOrder());
		}
		/// <summary>
		/// Runs once, before any static member or instance is used, so FindOrder and GetOrder only
		/// see the list after JsonToSourceItemList has processed the saved setting.
		/// </summary>
		static ObserverItem()
		{
			SourceItem.JsonToSourceItemList(Properties.Settings.Default.PictureInfo_SourceItemList, FindOrder());
		}
		/// <summary>
		/// Only assigns the setting in memory; it does not call Save.
		/// </summary>
		public static void CloneOrder()
		{
			string value = JsonConvert.SerializeObject(FindOrder());
			Properties.Settings.Default.PictureInfo_SourceItemList = value;
		}
		public void RegisterOrder(string instance)
		{
			m_ProxyItem = instance;
		}
		public string VisitOrder()
		{
			return m_ProxyItem;
		}
		public void InitOrder(string value)
		{
			_DicItem = value;
		}
		public string SelectOrder()
		{
			return _DicItem;
		}
		public void DestroyOrder(SOURCE key)
		{
			_IndexerItem = key;
		}
		public SOURCE RemoveOrder()
		{
			return _IndexerItem;
		}
		public void CancelOrder(int config)
		{
			errorItem = config;
		}
		public int MapOrder()
		{
			return errorItem;
		}
		public void ChangeOrder(bool readconfig)
		{
			_ProductItem = readconfig;
		}
		public bool CustomizeOrder()
		{
			return _ProductItem;
		}
		public Func<CancellationTokenSource, string, int, (RecordPrinterConsumer.DlStatus, long)> AssetOrder()
		{
			return _InstanceItem;
		}
		public void InsertOrder(Func<CancellationTokenSource, string, int, (RecordPrinterConsumer.DlStatus, long)> last)
		{
			_InstanceItem = last;
		}
		/// <summary>
		/// Passes the new instance to CustomizeIndexer before the constructor returns.
		/// </summary>
		public ObserverItem()
		{
		   CustomizeIndexer(this);
		}
		internal static bool DeleteMapping()
		{
			return true;
		}
		internal static bool RevertMapping()
		{
			return false;
		}
	}
}
