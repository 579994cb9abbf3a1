/*
 * Holds one tag candidate fetched from a web site, meaning its title, artist, album, comment,
 * track, disc and several other values behind setter/getter pairs, plus a three-slot score array,
 * and ranks lists of such candidates against a title, artist and album query. AssetSingleton feeds
 * an entry's own fields to PostSingleton, which normalizes them with CancelSingleton and writes
 * title, artist and album similarity into that entry's score array. ReadSingleton orders a list by
 * those scores and three integer keys. RateSingleton then moves a better-matching entry to the
 * front, using mutual-substring tests on text normalized by CreateSingleton. Static members also
 * keep the site list as SourceItem objects, loaded from and written back to application settings
 * as JSON.
 */
using MusicTag.Consumers;
using MusicTag.Polices;
using MusicTag.Descriptors;
using MusicTagWinApp.Resolver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using MusicTag.Records;
using System.Runtime.CompilerServices;
using MusicTagWinApp.Web;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Common
{
  class FieldCode
  {
    //サイトに対しシリアライズ/デシリアライズを行う際に使用
    //シリアライズはソートルールに格納されたリストをJSON形式に変換し
    //アプリケーション設定に保存する操作
    //デシリアライズはアプリケーション設定に保存されたJSON文字列を
    //リストに変換する操作
    static readonly List<SourceItem> productCode = new List<SourceItem>
    {
      new SourceItem(SOURCE.Music163, 0, true, false),
      new SourceItem(SOURCE.QQ, 1, true, false),
      new SourceItem(SOURCE.Xiami, 2, false, false),
      new SourceItem(SOURCE.ITunes, 3, false, false),
      new SourceItem(SOURCE.Kuwo, 3, false, false),
      new SourceItem(SOURCE.Brainz, 4, false, true),
      new SourceItem(SOURCE.Vgmdb, 5, false, true),
    };
    /// <summary>
    /// Returns the shared static list itself, so any change made to the returned list or its items
    /// also changes what ExcludeSingleton later serializes.
    /// </summary>
    public static List<SourceItem> RegisterSingleton()
    {
      return productCode;
    }
    public static List<SourceItem> FindSingleton()
    {
      // Passes the shared list to SourceItem.GetSortedSourceItemList and returns that method's
      // result; the ordering rule lives there.
      return SourceItem.GetSortedSourceItemList(RegisterSingleton());
    }

    //コンストラクタ　デシリアライズ時に設定からコピーする
    static FieldCode()
    {
      // C# runs the productCode field initializer before this body, so the hard-coded list already
      // exists when the JSON stored in settings is applied to it.
      SourceItem.JsonToSourceItemList(Settings.Default.CombTagsInfo_SourceItemList, RegisterSingleton());
    }

    //シリアライズ操作
    public static void ExcludeSingleton()
    {
      // Serializes the same list RegisterSingleton returns and only assigns the string to the
      // setting; this method does not call Save on the settings.
      string jsN = JsonConvert.SerializeObject(RegisterSingleton());
      Settings.Default.CombTagsInfo_SourceItemList = jsN;
    }

    /// <summary>
    /// Three scores per candidate, as written by PostSingleton: index 0 is title, 1 is artist and 2
    /// is album. The reference is readonly but the elements are overwritten in place, and both
    /// comparers and RateSingleton read indices 0 to 2, so the array needs at least three slots.
    /// </summary>
    private readonly float[] _RuleCode;
    public float[] CalcSingleton()
    {
      return _RuleCode;
    }


    private SOURCE _ClassCode;
    public void PrintSingleton(SOURCE setup)
    {
      _ClassCode = setup;
    }
    public SOURCE PopSingleton()
    {
      return _ClassCode;
    }

    private string m_AnnotationCode;
    public void CompareSingleton(string i)
    {
      m_AnnotationCode = i;
    }
    public string MapSingleton()
    {
      return m_AnnotationCode;
    }

    //Webサイトから取得したタグ関連の情報を格納
    private string _InvocationCode;
    public string Title
    {
      get { return _InvocationCode; }
      set { _InvocationCode = value; }
    }

    private string m_FactoryCode;
    public string Artist
    {
      get { return m_FactoryCode; }
      set { m_FactoryCode = value; }
    }

    private string _SetterCode;
    public string Album
    {
      get { return _SetterCode; }
      set { _SetterCode = value; }
    }

    private string collectionCode;
    public void FillSingleton(string first)
    {
      collectionCode = first;
    }
    public string IncludeSingleton()
    {
      return collectionCode;
    }

    private string _EventCode;
    public void ViewSingleton(string item)
    {
      _EventCode = item;
    }
    public string DefineSingleton()
    {
      return _EventCode;
    }

    private string m_FilterCode;
    public void SortSingleton(string res)
    {
      m_FilterCode = res;
    }
    public string DeleteSingleton()
    {
      return m_FilterCode;
    }

    /// <summary>
    /// AssetSingleton reads this value as the comment text that is scored against the title query.
    /// RateSingleton passes it together with Title to DispatcherStatusDescriptor.ReflectPublisher
    /// whenever it tests a candidate's title.
    /// </summary>
    private string _AccountCode;
    public void ResetSingleton(string key)
    {
      _AccountCode = key;
    }
    public string StartSingleton()
    {
      return _AccountCode;
    }

    private int m_AlgoCode;
    public int Track
    {
      get { return m_AlgoCode; }
      set { m_AlgoCode = value; }
    }

    private int _ConnectionCode;
    public int Disc
    {
      get { return _ConnectionCode; }
      set { _ConnectionCode = value; }
    }

    private string mappingCode;
    public void InstantiateSingleton(string config)
    {
      mappingCode = config;
    }
    public string ValidateSingleton()
    {
      return mappingCode;
    }

    private string _SpecificationCode;
    public void DestroySingleton(string reference)
    {
      _SpecificationCode = reference;
    }
    public string DisableSingleton()
    {
      return _SpecificationCode;
    }

    private WatcherResolver tokenizerCode;
    public void AddSingleton(WatcherResolver res)
    {
      tokenizerCode = res;
    }
    public WatcherResolver CloneSingleton()
    {
      return tokenizerCode;
    }

    private WriterPropertyRecord m_ContextCode;
    public void LoginSingleton(WriterPropertyRecord first)
    {
      m_ContextCode = first;
    }
    public WriterPropertyRecord ConnectSingleton()
    {
      return m_ContextCode;
    }

    private string _GetterCode;
    public string Comment
    {
      get { return _GetterCode; }
      set { _GetterCode = value; }
    }

    private string m_RecordCode;
    public void QuerySingleton(string instance)
    {
      m_RecordCode = instance;
    }
    public string RestartSingleton()
    {
      return m_RecordCode;
    }

    private int baseCode;
    public void EnableSingleton(int lengthparam)
    {
      baseCode = lengthparam;
    }
    public int CountSingleton()
    {
      return baseCode;
    }

    /// <summary>
    /// RunProperty is the last integer tie-breaker in both sort orders, smaller first.
    /// RateSingleton's filtered lists only take entries where it is 0.
    /// </summary>
    private int _InterceptorCode;
    public void CallProperty(int paramsize)
    {
      _InterceptorCode = paramsize;
    }
    public int RunProperty()
    {
      return _InterceptorCode;
    }

    /// <summary>
    /// ForgotProperty is the second integer tie-breaker, smaller first. RateSingleton filters on it
    /// being below 2, below 1 or exactly 2.
    /// </summary>
    private int _ClientCode;
    public void UpdateProperty(int row_info)
    {
      _ClientCode = row_info;
    }
    public int ForgotProperty()
    {
      return _ClientCode;
    }

    /// <summary>
    /// FindProperty is the first integer tie-breaker after the three scores, smaller first.
    /// </summary>
    private int m_IteratorCode;
    public void ExcludeProperty(int length_def)
    {
      m_IteratorCode = length_def;
    }
    public int FindProperty()
    {
      return m_IteratorCode;
    }

    /// <summary>
    /// Scores this entry against title query def, artist query cust and album query field, using
    /// its own Title, Artist, Album and StartSingleton value as the comment. The results go into
    /// its own score array.
    /// </summary>
    public void AssetSingleton(string def, string cust, string field)
    {
      PostSingleton(
          def,
          cust,
          field,
          this.Title,
          this.Artist,
          this.Album,
          this.StartSingleton(),
          this.CalcSingleton()
      );
    }

    /// <summary>
    /// Fills t6[0] with the best ObserverCode.QueryAuthentication between title query v and any
    /// title variant. t6[1] gets ObserverCode.NewAuthentication between artist query pol and the
    /// artist, and t6[2] gets QueryAuthentication between album query field and the album. Null
    /// inputs count as empty strings, and t6 needs at least three slots.
    /// </summary>
    public static void PostSingleton(string v, string pol, string field,
        string map2, string first3, string setup4, string cont5, float[] t6)
    {
      string title = map2 ?? "";
      string artist = first3 ?? "";
      string album = setup4 ?? "";
      string comment = (cont5 ?? "").Trim();
      string artistTitle = "";
      string artistComment = "";
      string titleOnly = "";
      string commentOnly = "";
      // With no artist query, the artist text is folded into the title and comment variants and
      // the artist slot is emptied, so an artist written in either order inside a title can still
      // score. Example: title 'Song', artist 'Band' gives title 'Song Band', artistTitle 'Band
      // Song', titleOnly 'Song' and artist ''.
      if (string.IsNullOrWhiteSpace(pol))
      {
        string originalTitle = title;
        string originalComment = comment;
        titleOnly = originalTitle;
        title = string.Concat(originalTitle, " ", artist);
        artistTitle = string.Concat(artist, " ", originalTitle);
        // A blank comment leaves commentOnly and artistComment empty, so the scoring loop below
        // skips them.
        if (!string.IsNullOrWhiteSpace(originalComment))
        {
          commentOnly = originalComment;
          comment = string.Concat(originalComment, " ", artist);
          artistComment = (string)MapInterceptor(artist, " ", originalComment);
        }
        artist = "";
      }
      // Slot order matters: 0 title query, 1 title, 2 artist query, 3 artist, 4 album query, 5
      // album, and 6 to 10 the extra title variants read by the loop below.
      string[] qu = new string[] { v, title, pol, artist, field, album, comment, artistTitle, artistComment, titleOnly, commentOnly };
      // Normalizes all eleven slots in place, the queries included, so both sides of every
      // comparison lose all whitespace and full-width punctuation before scoring; 'Song Band' is
      // compared as 'SongBand'.
      CancelSingleton(qu);
      t6[0] = ObserverCode.QueryAuthentication(qu[0], qu[1]);
      // Slot 1 is always scored, and slots 6 to 10 compete with it when non-empty; the highest
      // similarity wins.
      for (int i = 6; i <= 10; i++)
      {
        if (!string.IsNullOrEmpty(qu[i]))
        {
          t6[0] = Math.Max(ObserverCode.QueryAuthentication(qu[0], qu[i]), t6[0]);
        }
      }
      t6[1] = ObserverCode.NewAuthentication(qu[2], qu[3]);
      t6[2] = ObserverCode.QueryAuthentication(qu[4], qu[5]);
    }



    /// <summary>
    /// Sorts in place by higher title score first, then higher artist score, then higher album
    /// score, then smaller FindProperty, ForgotProperty and RunProperty. Example: scores {0.9, 0.2,
    /// 0} come before {0.8, 1, 1} because index 0 decides first.
    /// </summary>
    public static void ReadSingleton(List<FieldCode> var1)
    {
      var1.Sort((lhs, rhs) =>
      {
        float[] lInd = lhs.CalcSingleton();
        float[] rInd = rhs.CalcSingleton();
        for (int i = 0; i < 3; i++)
        {
          if (lInd[i] < rInd[i])
            return 1;
          else if (lInd[i] > rInd[i])
            return -1;
        }
        if (lhs.FindProperty() < rhs.FindProperty())
          return -1;
        if (lhs.FindProperty() > rhs.FindProperty())
          return 1;
        if (lhs.ForgotProperty() < rhs.ForgotProperty())
          return -1;
        if (lhs.ForgotProperty() > rhs.ForgotProperty())
          return 1;
        if (lhs.RunProperty() < rhs.RunProperty())
          return -1;
        if (lhs.RunProperty() > rhs.RunProperty())
          return 1;
        return 0;
      });
      return;
    }

    /// <summary>
    /// Expects selection2 ordered with the favoured candidate first and all scores filled in; def,
    /// ord and dir are the title, artist and album queries. Each main pass stops at its first hit
    /// and sets flag, so later passes only run when earlier ones moved nothing. At most one entry
    /// is moved to the front there, then the front may be swapped for its vocal version. An empty
    /// list is left alone.
    /// </summary>
    public static void RateSingleton(string def, string ord, string dir, List<FieldCode> selection2)
    {
      if (selection2.Any())
      {
        bool flag = false;
        FieldCode fieldCode = selection2[0];
        // The queries get the same CreateSingleton form as candidate text, so the mutual-substring
        // tests compare like with like.
        def = CreateSingleton(def);
        ord = CreateSingleton(ord);
        dir = CreateSingleton(dir);

        // This branch handles an artist query whose front entry scores below 0.8 on artist. The
        // branches further down handle a good front artist score or no artist query.
        if (ord.Any() && fieldCode.CalcSingleton()[1] < 0.8)
        {
          // selectionBackup holds the front plus other entries with RunProperty 0 and
          // ForgotProperty below 2. selectionBackup2 holds every entry with RunProperty 0 and
          // ForgotProperty 0, including the front if it qualifies. selectionBackup3 holds the
          // front plus those same entries without repeating it.
          var selectionBackup = new List<FieldCode>();
          var selectionBackup2 = new List<FieldCode>();
          var selectionBackup3 = new List<FieldCode>();
          selectionBackup.Add(fieldCode);
          selectionBackup3.Add(fieldCode);
          foreach (FieldCode fieldCode2 in selection2)
          {
            if (fieldCode2.RunProperty() == 0)
            {
              if (fieldCode2.ForgotProperty() < 2 && fieldCode2 != fieldCode)
              {
                selectionBackup.Add(fieldCode2);
              }
              if (fieldCode2.ForgotProperty() < 1)
              {
                selectionBackup2.Add(fieldCode2);
                if (fieldCode2 != fieldCode)
                {
                  selectionBackup3.Add(fieldCode2);
                }
              }
            }
          }

          // Reorders only this helper list, with artist score deciding first. selectionBackup[0]
          // is later used as the best-artist entry and may be the front itself.
          SearchSingleton(selectionBackup);

          //候補の文字列配列
          var bestTitle = CreateSingleton(fieldCode.Title);
          // The front entry's normalized text, which later passes use to decide whether the front
          // already satisfies the query.
          var bestPub = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(fieldCode.StartSingleton(), fieldCode.Title));
          var bestArtist = CreateSingleton(fieldCode.Artist);
          var bestAlbum = CreateSingleton(fieldCode.Album);

          // First pass: an entry with artist score at least 0.8 whose title and album both match
          // the queries. For a vocal query with an instrumental title, ComputeSingleton looks for
          // the vocal entry, falling back to this one when none exists.
          foreach (FieldCode temp in selectionBackup)
          {
            //一番候補はスルー
            if (temp != fieldCode && temp.CalcSingleton()[1] >= 0.8)
            {
              //検索にかけるデータ
              var item3 = CreateSingleton(temp.Title);
              var item4 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(temp.StartSingleton(), temp.Title));
              var item6 = CreateSingleton(temp.Album);

              // dir.Any() is needed because InvokeSingleton treats an empty string as contained in
              // anything, so an empty album query would otherwise pass every album.
              if (InvokeSingleton(item4, def) && item6.Any() && dir.Any() && InvokeSingleton(item6, dir))
              {
                var r17 = StopSingleton(def, item3) ? ComputeSingleton(selection2, temp) : temp;
                PushSingleton(selection2, r17 ?? temp);
                flag = true;

                break;
              }
            }
          }

          if (!flag)
          {
            // Second pass, same as the first but without the album condition.
            foreach (FieldCode r15 in selectionBackup)
            {
              if (r15 != fieldCode && r15.CalcSingleton()[1] >= 0.8)
              {
                var item3 = CreateSingleton(r15.Title);
                if (InvokeSingleton(CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(r15.StartSingleton(), r15.Title)), def))
                {
                  var r20 = StopSingleton(def, item3) ? ComputeSingleton(selection2, r15) : r15;
                  PushSingleton(selection2, r20 ?? r15);
                  flag = true;

                  break;
                }
              }
            }
          }

          //アルバム名から検索 全部
          if (!flag && bestAlbum.Any())
          {
            // The album passes run only when the front has an album. This one requires
            // ForgotProperty exactly 2 and exact normalized equality for album and artist. It
            // skips instrumental titles for a vocal query instead of swapping them.
            foreach (FieldCode r22 in selection2)
            {
              if (r22 != fieldCode && r22.ForgotProperty() == 2)
              {
                var bestTitle2 = CreateSingleton(r22.Title);
                var bestPub2 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(r22.StartSingleton(), r22.Title));
                var bestArtist2 = CreateSingleton(r22.Artist);
                var bestAlbum2 = CreateSingleton(r22.Album);
                if (bestAlbum2.Any() && bestAlbum2 == dir && bestArtist2 == ord
                    && InvokeSingleton(bestPub2, def) && !StopSingleton(def, bestTitle2))
                {
                  PushSingleton(selection2, r22);
                  flag = true;

                  break;
                }
              }
            }
          }

          if (!flag && bestAlbum.Any())
          {
            // Same idea for ForgotProperty below 2, except the album only has to match in either
            // direction; the artist must still be equal.
            foreach (FieldCode r15 in selection2)
            {
              if (r15 != fieldCode && r15.ForgotProperty() < 2)
              {
                var item3 = CreateSingleton(r15.Title);
                var r19 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(r15.StartSingleton(), r15.Title));
                var r18 = CreateSingleton(r15.Artist);
                var r20 = CreateSingleton(r15.Album);
                if (r20.Any() && InvokeSingleton(r20, dir)
                    && r18 == ord && InvokeSingleton(r19, def) && !StopSingleton(def, item3))
                {
                  PushSingleton(selection2, r15);
                  flag = true;

                  break;
                }
              }
            }
          }

          //アルバム名から検索 アーティスト名一致
          if (!flag && bestAlbum.Any())
          {
            // Here the artist only needs a mutual-substring match, but title and album must both
            // match; an empty candidate artist matches any query.
            foreach (FieldCode r15 in selectionBackup)
            {
              if (InvokeSingleton(CreateSingleton(r15.Artist), ord))
              {
                var item3 = CreateSingleton(r15.Title);
                var r19 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(r15.StartSingleton(), r15.Title));
                var r20 = CreateSingleton(r15.Album);
                if (r20.Any() && InvokeSingleton(r19, def) && InvokeSingleton(r20, dir))
                {
                  var r25 = StopSingleton(def, item3)
                      ? ComputeSingleton(selection2, r15)
                      : r15;
                  PushSingleton(selection2, r25 ?? r15);
                  flag = true;

                  break;
                }
              }
            }
          }

          if (!flag)
          {
            // The last artist-based pass runs over selectionBackup3 and checks the title only,
            // without the album.
            foreach (FieldCode r15 in selectionBackup3)
            {
              if (InvokeSingleton(CreateSingleton(r15.Artist), ord))
              {
                var item3 = CreateSingleton(r15.Title);
                if (InvokeSingleton(CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(r15.StartSingleton(), r15.Title)), def))
                {
                  var r27 = StopSingleton(def, item3)
                      ? ComputeSingleton(selection2, r15)
                      : r15;
                  PushSingleton(selection2, r27 ?? r15);
                  flag = true;

                  break;
                }
              }
            }
          }

          // Falls back to the entry that sorts first by artist score, but only when the front's
          // title neither matches the query nor scores 0.8.
          FieldCode firstSelection = selectionBackup[0];
          if (!flag && firstSelection != fieldCode && firstSelection.CalcSingleton()[1] >= 0.8
              && !InvokeSingleton(bestPub, def) && fieldCode.CalcSingleton()[0] < 0.8)
          {
            var r13 = CreateSingleton(firstSelection.Title);
            var r14 = StopSingleton(def, r13)
                ? ComputeSingleton(selection2, firstSelection)
                : firstSelection;
            PushSingleton(selection2, r14 ?? firstSelection);
            flag = true;
          }

          // These passes run over entries with ForgotProperty 0. arg6 records that the front
          // already matches title and album and has the same instrumental status as the query.
          if (!flag && selectionBackup2.Any())
          {
            bool arg6 = false;
            if (InvokeSingleton(bestPub, def) && bestAlbum.Any() && dir.Any() && InvokeSingleton(bestAlbum, dir) && InsertSingleton(def) == InsertSingleton(bestTitle))
            {
              arg6 = true;
            }

            // Skipped only when the front matches title, album and artist all together.
            if (!arg6 || !InvokeSingleton(bestArtist, ord))
            {
              foreach (var r12 in selectionBackup2)
              {
                if (r12 != fieldCode)
                {
                  var r13 = CreateSingleton(r12.Title);
                  var r14 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(r12.StartSingleton(), r12.Title));
                  var r11 = CreateSingleton(r12.Artist);
                  var r15 = CreateSingleton(r12.Album);
                  if (InvokeSingleton(r14, def) && r15.Any() && dir.Any() && InvokeSingleton(r15, dir))
                  {
                    // Accepted when the front is an instrumental for a vocal query, or the front
                    // is not a full match, or this entry's title score is at least the front's.
                    if (StopSingleton(def, bestTitle) || !arg6 || fieldCode.CalcSingleton()[0] <= r12.CalcSingleton()[0])
                    {
                      var r16 = StopSingleton(def, r13) ? ComputeSingleton(selection2, r12) : r12;
                      if (r16 != null)
                      {
                        // If the chosen entry has the same normalized title, artist and album as
                        // the front, nothing moves, but arg6 is still set so that both loops end.
                        if (r13 != bestTitle || r11 != bestArtist || r15 != bestAlbum)
                        {
                          PushSingleton(selection2, r16);
                          flag = true;
                        }

                        arg6 = true;
                        break;
                      }
                    }
                  }
                }
                else if (arg6)
                {
                  // Reaching the front in this list while it is a full match ends the search, so
                  // entries after it are not considered.
                  break;
                }
              }

              // A looser pass for when the artist still differs and the album cannot decide. That
              // means there is no album query, the front has no album, or the front's album scores
              // below 0.8 and does not match.
              if (!arg6 && !InvokeSingleton(bestArtist, ord) && (!dir.Any() || !bestAlbum.Any() || (fieldCode.CalcSingleton()[2] < 0.8 && !InvokeSingleton(bestAlbum, dir))))
              {
                foreach (FieldCode r12 in selectionBackup2)
                {
                  // Only entries ahead of the front in selection2 order are considered, since
                  // selectionBackup2 keeps that order.
                  if (r12 == fieldCode)
                  {
                    break;
                  }

                  var r13 = CreateSingleton(r12.Title);
                  var r18 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(r12.StartSingleton(), r12.Title));
                  var r11 = CreateSingleton(r12.Artist);

                  // Needs a title match, plus either a weak front title (no match and score under
                  // 0.8) or this entry's own title score of 0.8 or more. It also needs an artist
                  // match, a front artist score under 0.5, or an artist score at least the
                  // front's. Example: a front artist score of 0.6 against this entry's 0.7 passes
                  // the last test even with differing artists.
                  if (InvokeSingleton(r18, def)
                      && ((!InvokeSingleton(bestPub, def) && fieldCode.CalcSingleton()[0] < 0.8)
                          || r12.CalcSingleton()[0] >= 0.8)
                      && (InvokeSingleton(r11, ord)
                          || fieldCode.CalcSingleton()[1] < 0.5
                          || r12.CalcSingleton()[1] >= fieldCode.CalcSingleton()[1]))
                  {
                    var r17 = StopSingleton(def, r13) ? ComputeSingleton(selection2, r12) : r12;
                    if (r17 != null)
                    {
                      PushSingleton(selection2, r17);
                      flag = true;

                      break;
                    }
                  }
                }
              }
            }
          }
        }
        else if (ord.Any() && fieldCode.CalcSingleton()[1] >= 0.8)
        {
          // This branch handles a good front artist score. It looks for an equally good artist
          // whose album matches the query when the front's album contradicts it.
          var r9 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(fieldCode.StartSingleton(), fieldCode.Title));
          var r10 = CreateSingleton(fieldCode.Album);
          if ((InvokeSingleton(r9, def) || fieldCode.CalcSingleton()[0] >= 0.8) && dir.Any() && r10.Any() && !InvokeSingleton(r10, dir) && fieldCode.CalcSingleton()[2] < 0.8)
          {
            foreach (FieldCode r12 in selection2)
            {
              var r6 = CreateSingleton(r12.Title);
              var r5 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(r12.StartSingleton(), r12.Title));
              var r3 = CreateSingleton(r12.Artist);
              var r4 = CreateSingleton(r12.Album);
              // r5.Contains(r9) accepts a candidate whose title text contains the front's even
              // with a title score under 0.8. The candidate's album score must also be at least
              // the front's.
              if (r12 != fieldCode && r4.Any() && InvokeSingleton(r5, def) && (r12.CalcSingleton()[0] >= 0.8 || r5.Contains(r9)) && InvokeSingleton(r3, ord) && r12.CalcSingleton()[1] >= 0.8 && InvokeSingleton(r4, dir) && r12.CalcSingleton()[2] >= fieldCode.CalcSingleton()[2] && !StopSingleton(def, r6))
              {
                PushSingleton(selection2, r12);
                flag = true;

                break;
              }
            }
          }
        }
        else if (!ord.Any())
        {
          // With no artist query, a front with title score under 0.5 and no title match is
          // replaced by the first other entry that has RunProperty 0, ForgotProperty below 2 and a
          // matching title.
          var r3 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(fieldCode.StartSingleton(), fieldCode.Title));
          if (fieldCode.CalcSingleton()[0] < 0.5 && !InvokeSingleton(r3, def))
          {
            foreach (FieldCode r12 in selection2)
            {
              if (r12 != fieldCode && r12.RunProperty() == 0 && r12.ForgotProperty() < 2)
              {
                var r4 = CreateSingleton(DispatcherStatusDescriptor.ReflectPublisher(r12.StartSingleton(), r12.Title));
                if (InvokeSingleton(r4, def))
                {
                  PushSingleton(selection2, r12);
                  flag = true;

                  break;
                }
              }
            }
          }
        }

        // The final pass runs even when nothing was moved. If the current front entry's title is
        // instrumental and the query is not, it is swapped for its vocal counterpart, if one is
        // found.
        if (ord.Any() && selection2.Count > 1)
        {
          // Only the front is checked. ComputeSingleton returns null when no vocal counterpart
          // exists, and the order then stays as it is.
          var r2 = CreateSingleton(selection2[0].Title);
          if (StopSingleton(def, r2))
          {
            var r1 = ComputeSingleton(selection2, selection2[0]);
            if (r1 != null)
            {
              PushSingleton(selection2, r1);
            }
          }
        }
      }

      return;
    }


    /// <summary>
    /// Builds one Regex from pattern info and replaces every match with map in each non-null
    /// element, changing the array in place; null elements stay null.
    /// </summary>
    public static void ReflectSingleton(string info, string map, string[] third)
    {
      Regex regex = new Regex(info);
      for (int i = 0; i < third.Length; i++)
      {
        if (third[i] != null)
        {
          third[i] = (string)StopInterceptor(regex, third[i], map);
        }
      }
    }

    /// <summary>
    /// Runs PrepareSingleton over each non-null element in place.
    /// </summary>
    public static void CalculateSingleton(string[] task)
    {
      for (int i = 0; i < task.Length; i++)
      {
        if (task[i] != null)
        {
          task[i] = PrepareSingleton(task[i]);
        }
      }
    }

    /// <summary>
    /// Delegates to the object that FilterDispatcherConsumer.RestartDecorator returns; this is the
    /// shared last step of both CancelSingleton and CreateSingleton.
    /// </summary>
    public static string PrepareSingleton(string key)
    {
      return FilterDispatcherConsumer.RestartDecorator().ManageDecorator(key);
    }

    /// <summary>
    /// Normalization for scoring: removes all whitespace and maps full-width brackets, punctuation
    /// and the ellipsis to ASCII before PrepareSingleton. The colon goes through CalcInterceptor,
    /// which forwards to ReflectSingleton, so every step is a regex replacement over the whole
    /// array. Unlike CreateSingleton, case is kept.
    /// </summary>
    public static void CancelSingleton(string[] param)
    {
      ReflectSingleton("\\s+", "", param);
      ReflectSingleton("（", "(", param);
      ReflectSingleton("）", ")", param);
      ReflectSingleton("！", "!", param);
      ReflectSingleton("？", "?", param);
      ReflectSingleton("…", "...", param);
      ReflectSingleton("，", ",", param);
      ReflectSingleton("。", ".", param);
      CalcInterceptor("：", ":", param);
      ReflectSingleton("．", ".", param);
      CalculateSingleton(param);
    }

    /// <summary>
    /// Normalization for matching: unlike CancelSingleton it keeps single spaces, drops spaces
    /// after : , . ! ? and around /, and lowercases. Example: 'A ， B：C' reaches PrepareSingleton as
    /// 'A ,B:C', and that result is then lowercased and trimmed.
    /// </summary>
    public static string CreateSingleton(string asset)
    {
      asset = DispatcherStatusDescriptor.ReflectPublisher(asset, "");
      asset = asset.Replace("（", "(");
      asset = asset.Replace("）", ")");
      asset = asset.Replace("！", "!");
      asset = asset.Replace("？", "?");
      asset = asset.Replace("…", "...");
      asset = asset.Replace("，", ",");
      asset = asset.Replace("。", ".");
      asset = asset.Replace("：", ":");
      asset = asset.Replace("．", ".");
      // \s also matches tabs and newlines, so every whitespace character becomes a plain space
      // before the space-collapsing steps.
      asset = Regex.Replace(asset, "\\s", " ");
      asset = Regex.Replace(asset, "[:] +", ":");
      asset = Regex.Replace(asset, "[,] +", ",");
      asset = (string)DeleteInterceptor(asset, "[.] +", ".");
      asset = Regex.Replace(asset, "[!] +", "!");
      asset = Regex.Replace(asset, "[?] +", "?");
      asset = Regex.Replace(asset, " +[/]", "/");
      asset = Regex.Replace(asset, "[/] +", "/");
      // Collapses any runs of spaces that remain, for example 'a   b' becomes 'a b'.
      asset = Regex.Replace(asset, " {2,}", " ");
      asset = PrepareSingleton(asset);
      return asset.ToLower().Trim();
    }

    /// <summary>
    /// Mutual containment: 'love song' and 'love' match in either order. An empty string matches
    /// everything, which is why callers check Any() on album text first.
    /// </summary>
    public static bool InvokeSingleton(string init, string caller)
    {
      return init.Contains(caller) || caller.Contains(init);
    }

    /// <summary>
    /// Moves vis to index 0. Remove drops only its first occurrence, so the list keeps its length
    /// when vis was already in it.
    /// </summary>
    private static void PushSingleton(List<FieldCode> last, FieldCode vis)
    {
      last.Remove(vis);
      last.Insert(0, vis);
    }

    /// <summary>
    /// True when the query item is not instrumental but the candidate text cont is, which is the
    /// case where a vocal counterpart is looked for.
    /// </summary>
    private static bool StopSingleton(string item, string cont)
    {
      return !InsertSingleton(item) && InsertSingleton(cont);
    }

    /// <summary>
    /// A marker check on already-normalized text. The English markers are matched in lowercase,
    /// which CreateSingleton provides.
    /// </summary>
    public static bool InsertSingleton(string config)
    {
      return config.Contains("instrumental")
          || config.Contains("off vocal")
          || RemoveInterceptor(config, "伴奏")
          || config.Contains("纯音乐");
    }

    /// <summary>
    /// Finds the first other entry whose normalized title is a prefix of token's title and is not
    /// instrumental, with an equal artist. Its album must be equal, or, when token's album is
    /// instrumental, must be a prefix of it. Example: token 'song (off vocal)' by 'band' matches an
    /// entry 'song' by 'band' on the same album. Returns null when none is found.
    /// </summary>
    static FieldCode ComputeSingleton(List<FieldCode> value, FieldCode token)
    {
      var bestTitle = CreateSingleton(token.Title);
      var bestArtist = CreateSingleton(token.Artist);
      var bestAlbum = CreateSingleton(token.Album);
      foreach (FieldCode r11a in value)
      {
        if (r11a != token)
        {
          // An entry whose normalized title is empty passes the prefix test, since every string
          // starts with an empty one.
          var r11aTitle = CreateSingleton(r11a.Title);
          var r11aArtist = CreateSingleton(r11a.Artist);
          var r11aAlbum = CreateSingleton(r11a.Album);
          // get first one
          if (!InsertSingleton(r11aTitle) && bestTitle.StartsWith(r11aTitle)
              && r11aArtist == bestArtist && (r11aAlbum == bestAlbum
              || (bestAlbum.StartsWith(r11aAlbum) && InsertSingleton(bestAlbum)))
              )
          {
            return r11a;
          }
        }
      }

      return null;
    }
    //並び替えを行う処理
    static public void SearchSingleton(List<FieldCode> def)
    {
      // Same order as ReadSingleton, but scores 0 and 1 are swapped for the comparison, so artist
      // score decides first, then title, then album; the integer tie-breakers follow unchanged.
      def.Sort(new HelperStatusService
      {
        _StructAttribute = level =>
        {
          float[] array;
          // Arrays shorter than two are compared as they are.
          if (level.Length < 2)
            return level;
          // Works on a copy, so the entry's stored scores keep title at index 0 and artist at
          // index 1.
          array = new float[level.Length];
          Array.Copy(level, array, level.Length);
          var swapped = array[1];
          array[1] = array[0];
          array[0] = swapped;
          return array;
        }

      }.PostReg);
    }
    internal static bool ComputeInterceptor()
    {
      return true;
    }

    internal static bool PopInterceptor()
    {
      return false;
    }

    /// <summary>
    /// These helpers forward to a string or Regex call with their object arguments cast; a non-null
    /// argument of another type throws InvalidCastException.
    /// </summary>
    internal static object MapInterceptor(object a, object b, object c)
    {
      return string.Concat((string)a, (string)b, (string)c);
    }

    internal static object StopInterceptor(object a, object b, object c)
    {
      return ((Regex)a).Replace((string)b, (string)c);
    }

    internal static void CalcInterceptor(object a, object b, object c)
    {
      ReflectSingleton((string)a, (string)b, (string[])c);
    }

    internal static object DeleteInterceptor(object a, object b, object c)
    {
      return Regex.Replace((string)a, (string)b, (string)c);
    }

    internal static bool RemoveInterceptor(object a, object b)
    {
      return ((string)a).Contains((string)b);
    }
    /// <summary>
    /// Comparer holder whose PostReg is passed to List.Sort; _StructAttribute transforms each score
    /// array before the comparison.
    /// </summary>
    private sealed class HelperStatusService
    {
      /// <summary>
      /// Must be set before sorting, because PostReg invokes it without a null check.
      /// </summary>
      public Func<float[], float[]> _StructAttribute;
      internal int PostReg(FieldCode init, FieldCode connection)
      {
        float[] array = _StructAttribute.Invoke(init.CalcSingleton());
        // NewVal and CustomizeVal only cast and read, so both sides are compared on the same
        // values the direct calls return.
        float[] array2 = _StructAttribute.Invoke((float[])NewVal(connection));
        for (int i = 0; i < 3; i++)
        {
          if (array[i] < array2[i])
          {
            return 1;
          }
          else if (array[i] > array2[i])
          {
            return -1;
          }
        }

        if (init.FindProperty() < connection.FindProperty())
          return -1;

        if (init.FindProperty() > connection.FindProperty())
          return 1;

        if (init.ForgotProperty() < connection.ForgotProperty())
          return -1;

        if (CustomizeVal(init) > connection.ForgotProperty())
          return 1;

        if (init.RunProperty() < connection.RunProperty())
          return -1;

        if (init.RunProperty() > connection.RunProperty())
          return 1;

        return 0;
      }

      internal static object NewVal(object a)
      {
        return ((FieldCode)a).CalcSingleton();
      }

      internal static int CustomizeVal(object a)
      {
        return ((FieldCode)a).ForgotProperty();
      }

      internal static bool RemoveVal()
      {
        return true;
      }

      internal static bool CreateVal()
      {
        return false;
      }
    }
  }
}
