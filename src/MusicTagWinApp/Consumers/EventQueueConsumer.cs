/*
 * Scores and reorders candidate track tags against a queried title, artist and album. Each
 * instance holds one candidate's tags and a three-slot score array. ListRecord normalizes the
 * query and candidate strings and fills the scores in title, artist, album order. DeleteRecord
 * sorts a list by those scores, using three integer keys as tie-breakers, and ManageRecord then
 * moves a better-fitting entry to the front through a series of passes. A static list of
 * SourceItem entries is shared by all instances and is loaded from and written back to the
 * application settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MusicTagWinApp.Serialization;
using MusicTagWinApp.Web;
using MusicTagWinApp.Common;
using MusicTag.Expressions;
using MusicTagWinApp.Messages;
using Newtonsoft.Json;
using MusicTagWinApp;

namespace MusicTagWinApp.Consumers
{
	/// <summary>
	/// One candidate: plain tag properties, paired setter/getter string and int slots, and a score
	/// array that ListRecord fills and the sorts and ManageRecord read.
	/// </summary>
	class EventQueueConsumer
	{
		#region 排序
		/// <summary>
		/// Slot 0 is the title score, slot 1 the artist score and slot 2 the album score, all
		/// written by RestartRecord; they stay 0 until ListRecord runs.
		/// </summary>
		private readonly float[] _scores = new float[3];

		/// <summary>
		/// Returns the live array, not a copy, so RestartRecord writes through it and the comparers
		/// read current values.
		/// </summary>
		public float[] InvokeRecord() {
			return _scores;
		}

		/// <summary>
		/// Shared by every instance; the static constructor overwrites its state from the saved
		/// setting before first use.
		/// </summary>
		private static readonly List<SourceItem> _sourceItems = new List<SourceItem> {
			new SourceItem(SOURCE.Music163, 0, true, false),
			new SourceItem(SOURCE.QQ, 1, true, false),
			new SourceItem(SOURCE.Xiami, 2, false, false),
			new SourceItem(SOURCE.ITunes, 3, false, false),
			new SourceItem(SOURCE.Kuwo, 3, false, false),
			new SourceItem(SOURCE.Brainz, 4, false, true),
			new SourceItem(SOURCE.Vgmdb, 5, false, true),
		};

		/// <summary>
		/// Hands out the same list instance, so any change a caller makes is seen by VerifyRecord
		/// and IncludeRecord.
		/// </summary>
		public static List<SourceItem> SetRecord() {
			return _sourceItems;
		}

		public static List<SourceItem> VerifyRecord() {
			return SourceItem.GetSortedSourceItemList(SetRecord());
		}

		/// <summary>
		/// Runs once before the class is first used, merging the saved JSON into the default list
		/// built above.
		/// </summary>
		static EventQueueConsumer() {
			SourceItem.JsonToSourceItemList(Properties.Settings.Default.CombTagsInfo_SourceItemList, SetRecord());
		}

		/// <summary>
		/// Only assigns the setting; this method does not call Settings.Default.Save, so the value
		/// is not persisted by this call alone.
		/// </summary>
		public static void IncludeRecord() {
			string str = JsonConvert.SerializeObject(SetRecord());
			Properties.Settings.Default.CombTagsInfo_SourceItemList = str;
		}

		private SOURCE _source;

		public void FindRecord(SOURCE init) {
			_source = init;
		}

		public SOURCE PrepareRecord() {
			return _source;
		}
		
		private string _AttrMock;

		public void FillRecord(string res) {
			_AttrMock = res;
		}

		public string ValidateRecord() {
			return _AttrMock;
		}

		private string _title;

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		private string _artist;

		public string Artist
		{
			get { return _artist; }
			set { _artist = value; }
		}
		private string _album;

        public string Album
        {
            get { return _album; }
            set { _album = value; }
        }

		private string m_PrinterMock;

		public void CountRecord(string config) {
			m_PrinterMock = config;
		}

		public string TestRecord() {
			return m_PrinterMock;
		}
		private string testsMock;

		public void ForgotRecord(string spec) {
			testsMock = spec;
		}

		public string CheckRecord() {
			return testsMock;
		}

		private string _MerchantMock;

		public void PublishRecord(string last) {
			_MerchantMock = last;
		}

		public string ReflectRecord() {
			return _MerchantMock;
		}

		private string _StatusMock;

		public void UpdateRecord(string spec) {
			_StatusMock = spec;
		}

		public string MapRecord() {
			return _StatusMock;
		}

		private int _track;

		public int Track
		{
			get { return _track; }
			set { _track = value; }
		}
		private int _disc;
		
		public int Disc
		{
			get { return _disc; }
			set { _disc = value; }
		}
		
		private string _InfoMock;

		public void GetDatabase(string i) {
			_InfoMock = i;
		}

		public string RevertRecord() {
			return _InfoMock;
		}

		private string m_AdvisorMock;

		public void SortDatabase(string value) {
			m_AdvisorMock = value;
		}

		public string DestroyDatabase() {
			return m_AdvisorMock;
		}

		private QueueObserverMessage m_ParamsMock;

		public void AddDatabase(QueueObserverMessage def) {
			m_ParamsMock = def;
		}

		public QueueObserverMessage QueryDatabase() {
			return m_ParamsMock;
		}

		private SpecificationDatabaseExpression iteratorMock;

		public void ChangeDatabase(SpecificationDatabaseExpression asset) {
			iteratorMock = asset;
		}

		public SpecificationDatabaseExpression WriteDatabase() {
			return iteratorMock;
		}

		private string _comment;

		public string Comment
		{
			get { return _comment; }
			set { _comment = value; }
		}
		private string m_CustomerMock;

		public void ResetDatabase(string item) {
			m_CustomerMock = item;
		}

		public string RateDatabase() {
			return m_CustomerMock;
		}
		
		/// <summary>
		/// The -1 defaults matter: ManageRecord admits only ConcatDatabase() == 0 into its
		/// candidate lists, so an unset value is excluded there, while ReadDatabase() &lt; 2 still
		/// lets an unset -1 through.
		/// </summary>
		private int itemMock = -1;
        private int serializerMock = -1;

		public void CalcDatabase(int mean_instance) {
			itemMock = mean_instance;
		}

		public int ConcatDatabase() {
			return itemMock;
		}

		public void CustomizeDatabase(int firstamount) {
			serializerMock = firstamount;
		}

		public int ReadDatabase() {
			return serializerMock;
		}

		/// <summary>
		/// PushDatabase is the first tie-breaker in both sorts, ahead of ReadDatabase and
		/// ConcatDatabase; smaller values rank first.
		/// </summary>
		private int filterMock = -1;

		public void CalculateDatabase(int maxkey) {
			filterMock = maxkey;
		}

		public int PushDatabase() {
			return filterMock;
		}

		/// <summary>
		/// Compares the three query strings with this candidate's Title, Artist, Album and
		/// MapRecord() value, and writes the result into this instance's own score array.
		/// </summary>
		public void ListRecord(string setup, string ivk, string state) {
			RestartRecord(setup, ivk, state, Title, Artist, Album, MapRecord(), InvokeRecord());
		}

		/// <summary>
		/// Arguments in order: query title, query artist, query album, candidate title, candidate
		/// artist, candidate album, an extra title form, and the score array to fill. Null strings
		/// become empty, and the extra title form is also trimmed.
		/// </summary>
		public static void RestartRecord(string last, string cont, string field, string cust2, string v3, string vis4, string ident5, float[] asset6) {
			string albumName = cust2 ?? "";
			string trackArtistName = v3 ?? "";
			string strFull = vis4 ?? "";
			string imprecise = (ident5 ?? "").Trim();

			string lastStrFirst = "";
			string lastStrSecond = "";
			string lastStrFirstRev = "";
			string lastStrSecondRev = "";

			// With no query artist, the candidate artist is folded into title variants and then
			// cleared. For title "Song", artist "Band" and extra form "Alt", the variants are
			// "Song Band", "Band Song", "Song", "Alt Band", "Band Alt" and "Alt".
			if (string.IsNullOrWhiteSpace(cont)) {
				string t = albumName;
				string f = imprecise;
				lastStrSecondRev = t;
				albumName = t + " " + trackArtistName;
				lastStrFirst = trackArtistName + " " + t;
				if (!string.IsNullOrWhiteSpace(f)) {
					lastStrFirstRev = f;
					imprecise = f + " " + trackArtistName;
					lastStrSecond = trackArtistName + " " + f;
				}
				trackArtistName = "";
			}

			// Index layout: 0 and 1 are the query and candidate titles, 2 and 3 the artists, 4 and
			// 5 the albums, and 6 to 10 the alternate title forms, which are empty when no variant
			// was built.
			string[] src = new string[]
			{
				last,      // ref 0
                albumName,      // ref 1
                cont,      // ref 2
                trackArtistName,      // ref 3
                field,      // ref 4
                strFull,      // ref 5
                imprecise,      // ref 6
                lastStrFirst,      // ref 7
                lastStrSecond,      // ref 8
                lastStrSecondRev,      // ref 9
                lastStrFirstRev      // ref 10
			}.ToArray();
			// Normalizes every slot in place, removing all whitespace, so "Song Band" is scored as
			// "SongBand". A null query artist stays null in slot 2.
			InstantiateRecord(src);

			// The title score is the best ManageValue over the candidate title and each non-empty
			// alternate in slots 6 to 10. Math.Max keeps the highest, so an alternate can only
			// raise the score, never lower it.
			asset6[0] = InitializerQueueConsumer.ManageValue(src[0], src[1]);
			for (int i = 6; i <= 10; ++i) {
				if (!string.IsNullOrEmpty(src[i])) {
					asset6[0] = Math.Max(InitializerQueueConsumer.ManageValue(src[0], src[i]), asset6[0]);
				}
			}

			// When the query artist was blank, slot 3 was cleared above, so the artist score
			// compares a blank query with an empty string.
			asset6[1] = InitializerQueueConsumer.AwakeValue(src[2], src[3]);
			asset6[2] = InitializerQueueConsumer.ManageValue(src[4], src[5]);
		}

		/// <summary>
		/// Sorts in place, highest score first, comparing title, then artist, then album. List.Sort
		/// is not stable, so entries equal on every key may come out in any order.
		/// </summary>
		public static void DeleteRecord(List<EventQueueConsumer> v) {
			v.Sort((lhs, rhs) => {
						float[] fs1 = lhs.InvokeRecord();
						float[] fs2 = rhs.InvokeRecord();
						for (int i = 0; i < 3; ++i) {
							if (fs1[i] < fs2[i]) return 1;  //数值大的在前边
							if (fs1[i] > fs2[i]) return -1;
						}
						// Ties on all three scores fall back to PushDatabase, then ReadDatabase,
						// then ConcatDatabase, each ascending; an unset -1 sorts ahead of 0.
						if (lhs.PushDatabase() < rhs.PushDatabase()) return -1;  //Index小的在前边
						if (lhs.PushDatabase() > rhs.PushDatabase()) return 1;
						if (lhs.ReadDatabase() < rhs.ReadDatabase()) return -1;
						if (lhs.ReadDatabase() > rhs.ReadDatabase()) return 1;
						if (lhs.ConcatDatabase() < rhs.ConcatDatabase()) return -1;
						if (lhs.ConcatDatabase() > rhs.ConcatDatabase()) return 1;

						return 0;
					});
		}

		/// <summary>
		/// Expects the list already ranked, for example by DeleteRecord, and only reorders it
		/// through MoveToFront; an empty list is left untouched. The three strings are the query
		/// title, artist and album.
		/// </summary>
		public static void ManageRecord(string instance, string selection, string helper, List<EventQueueConsumer> visitor2) {
			if (visitor2.Any())
			{
				// OrderRecord lowercases and respaces these, so every later comparison is between
				// strings normalized the same way.
				instance = OrderRecord(instance);
				selection= OrderRecord(selection);
				helper = OrderRecord(helper);

				bool isMatched = false;

				// The current top entry is the baseline that each pass tries to replace.
				var mostReal = visitor2[0];
				// First branch: a query artist exists but the top entry's artist score is below
				// 0.8, so the passes below look for a candidate whose artist fits better.
				if (!string.IsNullOrWhiteSpace(selection) && mostReal.InvokeRecord()[1] < 0.8)
				{
					var targets = new List<EventQueueConsumer>();
					var sameArtistList = new List<EventQueueConsumer>();
					var sameAlbumList = new List<EventQueueConsumer>();

					targets.Add(mostReal);
					sameAlbumList.Add(mostReal);

					// The three lists keep visitor2 order. sameArtistList and sameAlbumList hold
					// the same entries, except that mostReal is always first in sameAlbumList but
					// appears in sameArtistList only if it passes the ReadDatabase() < 1 test.
					foreach (var track in visitor2)  // Remove奇怪的东西
					{
						if (track.ConcatDatabase() == 0)
						{
							if (track.ReadDatabase() < 2 && track != mostReal)  //ArtistName正常或和已记录的ArtistName不同,每个Artist候补一个
							{
								targets.Add(track);
							}

							if (track.ReadDatabase() < 1)  //AlbumName正常,每个Album候补一个
							{
								sameArtistList.Add(track);
								if (track != mostReal)
								{
									sameAlbumList.Add(track);
								}
							}
						}
					}

					// Reorders targets by artist score first (see LoginRecord), so mostReal may no
					// longer be at index 0.
					LoginRecord(targets);  //统一型度量保证准确度靠前
					var mostRealTitle = OrderRecord(mostReal.Title);
					var mostRealTitleDecoratedRemoved = OrderRecord(IdentifierMock.CloneInterceptor(mostReal.MapRecord(), mostReal.Title));
					var mostRealArtist = OrderRecord(mostReal.Artist);
					var mostRealAlbum = OrderRecord(mostReal.Album);

					// Pass 1: the first target other than mostReal with an artist score of at
					// least 0.8 whose title and album each contain, or are contained in, the query
					// values.
					foreach (var cur in targets)  //已经确定AlbumName只需查找该AlbumName下是否有当前track
					{
						if (cur != mostReal && cur.InvokeRecord()[1] >= 0.8)
						{
							var curTitle = OrderRecord(cur.Title);
							var curTitleDecorateRemoved = OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title));
							var curAlbum = OrderRecord(cur.Album);
							if ((ContainsEither(curTitleDecorateRemoved, instance)) && !string.IsNullOrWhiteSpace(curAlbum) &&
							   !string.IsNullOrWhiteSpace(helper) && ContainsEither(curAlbum, helper))
							{
								// If the query is not instrumental but the match is, its
								// non-instrumental parent is promoted instead; when no parent
								// exists, the match itself is used.
								var value = IsUnwantedInstrumental(instance, curTitle) ?
											  FindParent(visitor2, cur) :
											  cur;
								MoveToFront(visitor2, value ?? cur);

								isMatched = true;
								break;
							}
						}
					}

					// Pass 2: the same as pass 1, but the album is not checked.
					if (!isMatched)
					{
						foreach (var cur in targets)  //仅靠Match追加的TitleDecoratedRemoved匹配
						{
							if (cur != mostReal && cur.InvokeRecord()[1] >= 0.8)
							{
								var curTitle = OrderRecord(cur.Title);
								if ((ContainsEither(OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title)), instance)))
								{
									var value = IsUnwantedInstrumental(instance, curTitle) ?
												  FindParent(visitor2, cur) :
												  cur;
									MoveToFront(visitor2, value ?? cur);

									isMatched = true;
									break;
								}
							}
						}
					}

					// Pass 3 needs exact equality of the normalized album and artist, and only
					// takes entries with ReadDatabase() == 2, which targets excludes.
					if (!isMatched && !string.IsNullOrWhiteSpace(mostRealAlbum))
					{
						foreach (var cur in visitor2)  //同Album下歌手名同歌手名绝对名次优先
						{
							if (cur != mostReal && cur.ReadDatabase() == 2)
							{
								var curTitle = OrderRecord(cur.Title);
								var curTitleDecoratRemoved = OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title));
								var curArtist = OrderRecord(cur.Artist);
								var curAlbum = OrderRecord(cur.Album);
								if (!string.IsNullOrWhiteSpace(curAlbum) && curAlbum == helper && curArtist == selection &&
									ContainsEither(curTitleDecoratRemoved, instance) && !IsUnwantedInstrumental(instance, curTitle))
								{
									MoveToFront(visitor2, cur);
									isMatched = true;
									break;
								}
							}
						}
					}

					// Pass 4 relaxes the album to a containment check and takes ReadDatabase() <
					// 2; the artist must still be exactly equal.
					if (!isMatched && !string.IsNullOrWhiteSpace(mostRealAlbum))
					{
						foreach (var cur in visitor2)  //完整匹配同名TitleDecoratedRemoved的Album
						{
							if (cur != mostReal && cur.ReadDatabase() < 2)
							{
								var curTitle = OrderRecord(cur.Title);
								var curTitleDecoratRemoved = OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title));
								var curArtist = OrderRecord(cur.Artist);
								var curAlbum = OrderRecord(cur.Album);
								if (!string.IsNullOrWhiteSpace(curAlbum) && ContainsEither(curAlbum, helper) && curArtist == selection &&
									ContainsEither(curTitleDecoratRemoved, instance) && !IsUnwantedInstrumental(instance, curTitle))
								{
									MoveToFront(visitor2, cur);
									isMatched = true;
									break;
								}
							}
						}
					}

					// Pass 5 uses containment for artist, title and album. mostReal is among the
					// targets, so a hit on it moves it to the front again and ends the search.
					if (!isMatched && !string.IsNullOrWhiteSpace(mostRealAlbum))
					{
						foreach (var cur in targets)  //完整匹配同名TitleDecoratedRemoved的Artist
						{
							if (ContainsEither(OrderRecord(cur.Artist), selection))
							{
								var curTitle = OrderRecord(cur.Title);
								var curTitleDecoratRemoved = OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title));
								var curAlbum = OrderRecord(cur.Album);
								if (!string.IsNullOrWhiteSpace(curAlbum) && ContainsEither(curTitleDecoratRemoved, instance) &&
									ContainsEither(curAlbum, helper))
								{
									var value = IsUnwantedInstrumental(instance, curTitle) ?
												  FindParent(visitor2, cur) :
												  cur;
									MoveToFront(visitor2, value ?? cur);

									isMatched = true;
									break;
								}
							}
						}
					}

					// Pass 6 ignores the album. Because mostReal is first in sameAlbumList, it
					// wins whenever it passes the artist and title checks.
					if (!isMatched)
					{
						foreach (var cur in sameAlbumList)  //完整匹配同名TitleDecoratedRemoved的Artist同时本身成立
						{
							if (ContainsEither(OrderRecord(cur.Artist), selection))
							{
								var curTitle = OrderRecord(cur.Title);
								if (ContainsEither(OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title)), instance))
								{
									var value = IsUnwantedInstrumental(instance, curTitle) ?
												  FindParent(visitor2, cur) :
												  cur;
									MoveToFront(visitor2, value ?? cur);
									isMatched = true;
									break;
								}
							}
						}
					}

					{
						// Falls back to the entry with the best artist score, but only when the
						// top entry's title neither contains nor is contained in the query and its
						// title score is below 0.8.
						var topestLevel = targets[0];
						if (!isMatched && topestLevel != mostReal && topestLevel.InvokeRecord()[1] >= 0.8 &&
							!ContainsEither(mostRealTitleDecoratedRemoved, instance) && mostReal.InvokeRecord()[0]<0.8)  //已经置顶AlbumName保证主版本高置信度
						{
							var curTitle = OrderRecord(topestLevel.Title);
							var value = IsUnwantedInstrumental(instance, curTitle) ?
										  FindParent(visitor2, topestLevel) :
										  topestLevel;
							MoveToFront(visitor2, value ?? topestLevel);

							isMatched = true;
						}

						if (!isMatched && sameArtistList.Any())
						{
							// commonMatch is true when the top entry already fits the title and
							// album and has the same instrumental status as the query.
							var commonMatch = ContainsEither(mostRealTitleDecoratedRemoved, instance) && !string.IsNullOrWhiteSpace(mostRealAlbum) &&
										   !string.IsNullOrWhiteSpace(helper) && ContainsEither(mostRealAlbum, helper) && IsInstrumental(instance) == IsInstrumental(mostRealTitle);
							if (!commonMatch || !ContainsEither(mostRealArtist, selection))
							{
								// Scans in list order, looking for an entry that fits title and
								// album and whose title score is at least the top's. This
								// condition is waived when the top is an unwanted instrumental or
								// not a common match.
								foreach (var cur in sameArtistList)  //轮询优先级依序完全一致优先
								{
									if (cur != mostReal)
									{
										var curTitle = OrderRecord(cur.Title);
										var curTitleDecoratRemoved = OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title));
										var curArtist = OrderRecord(cur.Artist);
										var curAlbum = OrderRecord(cur.Album);
										if (ContainsEither(curTitleDecoratRemoved, instance) && !string.IsNullOrWhiteSpace(curAlbum) && !string.IsNullOrWhiteSpace(helper) && ContainsEither(curAlbum, helper)
											&& (IsUnwantedInstrumental(instance, mostRealTitle) || !commonMatch ||
											mostReal.InvokeRecord()[0] <= cur.InvokeRecord()[0]))
										{
											var value = IsUnwantedInstrumental(instance, curTitle) ?
														  FindParent(visitor2, cur) :
														  cur;
											if (value != null)
											{
												// An entry identical in normalized title, artist and
												// album to the top is not moved, but it still marks
												// commonMatch and ends the scan.
												if (curTitle != mostRealTitle || curArtist != mostRealArtist ||
													curAlbum != mostRealAlbum)
												{
													MoveToFront(visitor2, value ?? cur);
													isMatched = true;
												}
												commonMatch = true;
												break;
											}
										}
									}
									else {
										// Reaching mostReal after a common match stops the scan,
										// so only entries listed before it could displace it.
										// mostReal is the first element whenever it is present, so
										// in that case the scan ends at once.
										if (commonMatch) break;
									}
								}

								// The last fallback applies only when the top's artist does not
								// match and its album is blank, differs from the query, or has a
								// score below 0.8.
								if (!commonMatch)  //无可用匹配Artist名称则取最高的Artist名称 否则取置顶
								{
									if (!ContainsEither(mostRealArtist, selection) &&
									   (string.IsNullOrWhiteSpace(helper) || string.IsNullOrWhiteSpace(mostRealAlbum) ||
									   !(mostReal.InvokeRecord()[2] >= 0.8 || ContainsEither(mostRealAlbum, helper))))  //限制AlbumName高置信度时使用
									{
										foreach (var cur in sameArtistList)
										{
											// Only entries ahead of mostReal are tried. mostReal,
											// when it is in sameArtistList, is its first element,
											// so this loop then ends without a move.
											if (cur == mostReal)  //Album内无可用匹配Artist名称时第一个忠实于字面的匹配且Album正确
											{
												break;
											}

											var curTitle = OrderRecord(cur.Title);
											var curTitleDecoratRemoved = OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title));
											var curArtist = OrderRecord(cur.Artist);

											if (ContainsEither(curTitleDecoratRemoved, instance))
											{
												// Skips a candidate unless the top's title both
												// fails the containment check and scores below 0.8,
												// or the candidate's own title score is at least
												// 0.8.
												if (!(
														 !ContainsEither(mostRealTitleDecoratedRemoved, instance) && mostReal.InvokeRecord()[0] < 0.8 ||
													 cur.InvokeRecord()[0] >= 0.8 //译名符者
												 )) continue;

												// Also skips a candidate whose artist does not match
												// and whose artist score is below that of a top
												// entry scoring at least 0.5.
												if (!ContainsEither(curArtist, selection) && mostReal.InvokeRecord()[1] >= 0.5 && cur.InvokeRecord()[1] < mostReal.InvokeRecord()[1])
													continue;

												var value = IsUnwantedInstrumental(instance, curTitle) ?
															  FindParent(visitor2, cur) :
															  cur;
												if (value != null)
												{
													MoveToFront(visitor2, value);
													isMatched = true;
													break;
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else if (!string.IsNullOrWhiteSpace(selection) && mostReal.InvokeRecord()[1] >= 0.8)  //归一型度量强行取可信度高的
				{
					// Second branch: the top entry's artist is trusted, at 0.8 or above. A swap is
					// tried only when the top's title fits but its album neither contains nor is
					// contained in the query album and scores below 0.8.
					var mostRealTitleDecoratedRemoved = OrderRecord(IdentifierMock.CloneInterceptor(mostReal.MapRecord(), mostReal.Title));

					var mostRealAlbum = OrderRecord(mostReal.Album);

					if ((ContainsEither(mostRealTitleDecoratedRemoved, instance) || mostReal.InvokeRecord()[0] >= 0.8) &&
						(!string.IsNullOrWhiteSpace(helper) && !string.IsNullOrWhiteSpace(mostRealAlbum) &&
							!ContainsEither(mostRealAlbum, helper) && (mostReal.InvokeRecord()[2] < 0.8))) //其中存在可能Album取值和helper一致
					{
						foreach (var cur in visitor2)
						{
							var curTitle = OrderRecord(cur.Title);
							var curTitleDecoratedRemoved = OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title));
							var curArtist = OrderRecord(cur.Artist);
							var curAlbum = OrderRecord(cur.Album);
							if (cur != mostReal && !string.IsNullOrWhiteSpace(curAlbum) &&
								ContainsEither(curTitleDecoratedRemoved, instance))
							{
								// A replacement must match on all three fields, score at least 0.8
								// on title or contain the top's title, score at least 0.8 on
								// artist, and score no lower than the top on album.
								if ((cur.InvokeRecord()[0] >= 0.8 || curTitleDecoratedRemoved.Contains(mostRealTitleDecoratedRemoved)) && ContainsEither(curArtist, selection) &&
									cur.InvokeRecord()[1] >= 0.8 && ContainsEither(curAlbum, helper) && cur.InvokeRecord()[2] >= mostReal.InvokeRecord()[2] && !IsUnwantedInstrumental(instance, curTitle))
								{
									MoveToFront(visitor2, cur);
									isMatched = true;
									break;
								}
							}
						}
					}
				}
				else if (string.IsNullOrWhiteSpace(selection))
				{
					// Third branch: no query artist. The first entry with ConcatDatabase() == 0
					// and ReadDatabase() < 2 whose title fits is promoted, but only if the top's
					// title scores below 0.5 and does not fit.
					var mostRealTitleDecoratedRemoved = OrderRecord(IdentifierMock.CloneInterceptor(mostReal.MapRecord(), mostReal.Title));
					if (mostReal.InvokeRecord()[0] < 0.5 && !ContainsEither(mostRealTitleDecoratedRemoved, instance))  //否则如果可以找到完全符合的TitleDecoratedRemoved则优先
					{
						foreach (var cur in visitor2)
						{
							if (cur != mostReal && cur.ConcatDatabase() == 0 && cur.ReadDatabase() < 2 && ContainsEither(OrderRecord(IdentifierMock.CloneInterceptor(cur.MapRecord(), cur.Title)), instance))
							{
								MoveToFront(visitor2, cur);
								isMatched = true;
								break;
							}
						}
					}
				}

				// Final pass: if the current front is an unwanted instrumental version, its parent
				// is moved up instead.
				if (!string.IsNullOrWhiteSpace(selection) && visitor2.Count > 1)
				{
					// This runs after every branch, but only with a query artist and at least two
					// entries; if no parent is found, the order is left as it is.
					var mostTitle = OrderRecord(visitor2[0].Title);
					if (IsUnwantedInstrumental(instance, mostTitle))
					{
						var curTrack = FindParent(visitor2, visitor2[0]);
						if (curTrack != null)
						{
							MoveToFront(visitor2, curTrack);
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies one regex replacement in place to every non-null element; a new Regex is
		/// compiled on each call.
		/// </summary>
		public static void AwakeRecord(string info, string vis, string[] util) {
			var regex = new Regex(info);
			for (int i = 0; i < util.Length; ++i)
			{
				if (util[i] != null)
				{
					util[i] = regex.Replace(util[i], vis);
				}
			}
		}

		/// <summary>
		/// Passes each non-null element through NewRecord in place.
		/// </summary>
		public static void CompareRecord(string[] first) {
			for (int i = 0; i < first.Length; ++i)
			{
				if (first[i] != null)
				{
					first[i] = NewRecord(first[i]);
				}
			}
		}

		/// <summary>
		/// Delegates to ClientDic's CalculateVisitor and adds no handling of its own.
		/// </summary>
		public static string NewRecord(string info) => ClientDic.VerifyVisitor().CalculateVisitor(info);

		/// <summary>
		/// Whitespace is removed first, then full-width punctuation is mapped to ASCII, for example
		/// "Song （Live）" becomes "Song(Live)". Case is kept, unlike in OrderRecord.
		/// </summary>
		public static void InstantiateRecord(string[] task) {
			AwakeRecord("\\s+", "", task);
			AwakeRecord("（", "(", task);
			AwakeRecord("）", ")", task);
			AwakeRecord("！", "!", task);
			AwakeRecord("？", "?", task);
			AwakeRecord("…", "...", task);
			AwakeRecord("，", ",", task);
			AwakeRecord("。", ".", task);
			AwakeRecord("：", ":", task);
			AwakeRecord("．", ".", task);

			CompareRecord(task);
		}

		/// <summary>
		/// Single spaces are kept and the result is lowercased. For example, "Hello ， World  /  B"
		/// becomes "hello ,world/b": the space after the comma goes, the spaces around the slash
		/// go, and the space before the comma stays.
		/// </summary>
		public static string OrderRecord(string instance) {
			instance = IdentifierMock.CloneInterceptor(instance, "");
			instance = instance.Replace("（", "(");
			instance = instance.Replace("）", ")");
			instance = instance.Replace("！", "!");
			instance = instance.Replace("？", "?");
			instance = instance.Replace("…", "...");
			instance = instance.Replace("，", ",");
			instance = instance.Replace("。", ".");
			instance = instance.Replace("：", ":");
			instance = instance.Replace("．", ".");
			
			// Each whitespace character, including tabs and newlines, becomes a space before the
			// punctuation rules run, so those rules only need to match spaces.
			instance = Regex.Replace(instance, @"\s", " ");  //首先统一标点符号前后的空格 空格先行
			instance = Regex.Replace(instance, @"[:] +", ":");
			instance = Regex.Replace(instance, @"[,] +", ",");
			instance = Regex.Replace(instance, @"[.] +", ".");
			instance = Regex.Replace(instance, @"[!] +", "!");
			instance = Regex.Replace(instance, @"[?] +", "?");
			instance = Regex.Replace(instance, @" +[/]", "/");
			instance = Regex.Replace(instance, @"[/] +", "/");

			// Collapses the runs that are left, for example two spaces between words become one.
			instance = Regex.Replace(instance, @" {2,}", " ");
			instance = NewRecord(instance);
			return instance.ToLower().Trim();
		}

		/// <summary>
		/// True when either string is a substring of the other. An empty string is contained in
		/// every string, so an empty value matches anything.
		/// </summary>
		private static bool ContainsEither(string res, string caller) => res.Contains(caller) || caller.Contains(res);

		/// <summary>
		/// Remove finds the entry by reference, because this class does not override Equals; the
		/// others shift down by one place.
		/// </summary>
		private static void MoveToFront(List<EventQueueConsumer> def, EventQueueConsumer pol) {
			def.Remove(pol);
			def.Insert(0, pol);
		}

		/// <summary>
		/// True only when the query is not instrumental but the candidate title is; it expects the
		/// lowercased strings that OrderRecord produces.
		/// </summary>
		private static bool IsUnwantedInstrumental(string ident, string counter) => !IsInstrumental(ident) && IsInstrumental(counter);

		/// <summary>
		/// Matches two lowercase English phrases and two Chinese keywords as plain substrings.
		/// </summary>
		private static bool IsInstrumental(string first) => first.Contains("instrumental") || first.Contains("off vocal") || first.Contains("伴奏") || first.Contains("纯音乐");
		/// <summary>
		/// Returns the first other candidate in list order that qualifies as the parent, or null
		/// when none does.
		/// </summary>
		private static EventQueueConsumer FindParent(List<EventQueueConsumer> candidates, EventQueueConsumer visitor) {
			var refine = OrderRecord(visitor.Title);
			var artist_q = OrderRecord(visitor.Artist);
			var album_q = OrderRecord(visitor.Album);

			foreach (var maybeParent in candidates)
			{
				if (maybeParent != visitor)
				{
					var refine_s = OrderRecord(maybeParent.Title);
					var artist_s = OrderRecord(maybeParent.Artist);
					var album_s = OrderRecord(maybeParent.Album);
					// The parent's title must be a prefix of the child's and the artists must be
					// equal. For example, "song (instrumental)" by "a" on "x (off vocal)" finds
					// "song" by "a" on "x", because the child's album starts with "x" and is
					// instrumental.
					if (!IsInstrumental(refine_s) && refine.StartsWith(refine_s) && artist_s == artist_q &&
						(album_s == album_q || (album_q.StartsWith(album_s) && IsInstrumental(album_q))))  //存在父子关系，或者ChildAlbum记录有误差,父名不为后缀
					{
						return maybeParent;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Sorts in place like DeleteRecord but ranks the artist score ahead of the title score.
		/// For example, [0.9, 0.5, 1] and [0.6, 0.7, 0] compare as [0.5, 0.9] against [0.7, 0.6],
		/// so the second entry comes first.
		/// </summary>
		public static void LoginRecord(List<EventQueueConsumer> config) {
			// Swaps on a copy, so the stored score arrays that InvokeRecord returns are never
			// changed by sorting.
			Func<float[], float[]> swapFirstTwo = level => {
						if (level.Length < 2) return level;
						var copy = new float[level.Length];
						Array.Copy(level, copy, level.Length);
						float tmp = copy[1];
						copy[1] = copy[0];
						copy[0] = tmp;
						return copy;
					};
			config.Sort((last, visitor) => {
						var NewArr = swapFirstTwo(last.InvokeRecord());
						var CustArr = swapFirstTwo(visitor.InvokeRecord());
						for (int i = 0; i < 3; ++i)
						{
							if (NewArr[i] < CustArr[i]) return 1;  //数值大的在前边
							if (NewArr[i] > CustArr[i]) return -1;
						}

						if (last.PushDatabase() < visitor.PushDatabase()) return -1;  //Index小的在前边
						if (last.PushDatabase() > visitor.PushDatabase()) return 1;
						if (last.ReadDatabase() < visitor.ReadDatabase()) return -1;
						if (last.ReadDatabase() > visitor.ReadDatabase()) return 1;
						if (last.ConcatDatabase() < visitor.ConcatDatabase()) return -1;
						if (last.ConcatDatabase() > visitor.ConcatDatabase()) return 1;

						return 0;
					});
		}
		#endregion
	}
}
