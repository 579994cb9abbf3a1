/*
 * Holds the settings for one lookup: a query string, a context string, a source, a number, a flag
 * and a download delegate, each set and read through a pair of methods. Also keeps one static list
 * of source items shared by all instances. That list is filled from a saved JSON setting when the
 * class is first used, and can be written back to that setting as JSON.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using Newtonsoft.Json;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Messages
{
	internal class QueueObserverMessage
	{
		private string query;
		private string context;
		private Web.SOURCE source;
		private int number;
		private bool flag;

		/// <summary>
		/// The delegate is stored and handed back unchanged; this class never invokes it.
		/// </summary>
		private System.Func<System.Threading.CancellationTokenSource, string, int, System.ValueTuple<ObserverObserverMessage.DlStatus, long>> action;

		#region SourceItemList

		/// <summary>
		/// Every caller gets this same list object, so changes made through DefinePredicate are
		/// what PostPredicate later serializes.
		/// </summary>
		private static readonly List<Web.SourceItem> sourceItemList = new List<Web.SourceItem>
		{
			new Web.SourceItem(Web.SOURCE.Music163, 0, true, false),
			new Web.SourceItem(Web.SOURCE.QQ, 1, true, false),
			new Web.SourceItem(Web.SOURCE.Xiami, 2, false, false),
			new Web.SourceItem(Web.SOURCE.ITunes, 3, false, false),
			new Web.SourceItem(Web.SOURCE.Kuwo, 3, false, false),
			new Web.SourceItem(Web.SOURCE.Lastfm, 4, false, true),
			new Web.SourceItem(Web.SOURCE.Vgmdb, 5, false, true)
		};

		/// <summary>
		/// Runs once, before the class is first used, and passes the saved JSON setting together
		/// with the shared list to JsonToSourceItemList.
		/// </summary>
		static QueueObserverMessage()
		{
			Web.SourceItem.JsonToSourceItemList(Settings.Default.PictureInfo_SourceItemList, DefinePredicate());
		}

		public static List<Web.SourceItem> DefinePredicate()
		{
			return sourceItemList;
		}

		public static List<Web.SourceItem> FlushPredicate()
		{
			// Passes the shared list to GetSortedSourceItemList and returns its result.
			return Web.SourceItem.GetSortedSourceItemList(DefinePredicate());
		}

		public static void PostPredicate()
		{
			var json = JsonConvert.SerializeObject(DefinePredicate());
			Settings.Default.PictureInfo_SourceItemList = json;
		}

		#endregion

		/// <summary>
		/// Each setter here is paired with the getter below it, for example ExcludePredicate with
		/// ResetPredicate for query.
		/// </summary>
		public void ExcludePredicate(string value)
		{
			query = value;
		}

		public string ResetPredicate()
		{
			return query;
		}

		public void SearchPredicate(string value)
		{
			context = value;
		}

		public string CalcPredicate()
		{
			return context;
		}

		public void MovePredicate(Web.SOURCE value)
		{
			source = value;
		}

		public Web.SOURCE CustomizePredicate()
		{
			return source;
		}

		public void VerifyPredicate(int value)
		{
			number = value;
		}

		public int CalculatePredicate()
		{
			return number;
		}
		public void RestartPredicate(bool value)
		{
			flag = value;
		}

		public bool ListPredicate()
		{
			return flag;
		}

		public void AwakePredicate(Func<CancellationTokenSource, string, int, (ObserverObserverMessage.DlStatus, long)> Action)
		{
			this.action = Action;
		}

		public Func<CancellationTokenSource, string, int, (ObserverObserverMessage.DlStatus, long)> ManagePredicate()
		{
			return action;
		}
	}
}
