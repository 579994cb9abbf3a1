/*
 * Searches one lyrics source for candidates and retrieves their lyric text. A search goes through
 * ReadClient, which fills the tokenModel format string, passes it to LogoutAttr and parses the
 * reply into PolicyModel candidates with VerifyClient. A lyric fetch goes through MoveClient,
 * which fills codeModel with a candidate's id and access key and turns the reply into a
 * SpecificationDatabaseExpression through IncludeClient. CustomizeClient fetches lyrics straight
 * away. CalculateClient only builds EventQueueConsumer entries and defers each fetch through an
 * AlgoObserverSerializer delegate. Cancellation is read from the base class's registryMock.
 */
using Newtonsoft.Json.Linq;
using MusicTagWinApp.Web;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Messages;
using System.Collections.Generic;
using MusicTag.Definitions;
using MusicTag.Expressions;
using MusicTagWinApp.Common;
using System.Threading;
using System;
using System.Linq;
using System.Net.Http;
using System.Net;
using System.Runtime.InteropServices;

namespace MusicTag.Descriptors
{
    class CreatorModel : ObserverObserverMessage
    {
        #region Fields
        [DllImport("MusicTag.dll", EntryPoint = "nh")]
        private static extern IntPtr ListClient();
        /// <summary>
        /// Both format strings are read from the native library when the type is first initialized.
        /// If that call fails, every later use of CreatorModel throws TypeInitializationException.
        /// </summary>
        private static readonly string tokenModel = Marshal.PtrToStringUni(ListClient());
        [DllImport("MusicTag.dll", EntryPoint = "ni")]
        private static extern IntPtr RestartClient();
        private static readonly string codeModel = Marshal.PtrToStringUni(RestartClient());
        #endregion
        /// <summary>
        /// Captures one candidate so that TestWorker can be handed out as a delegate. The delegate
        /// fetches that candidate's lyric later, after the search that produced it has already
        /// returned.
        /// </summary>
        private sealed class AlgoObserverSerializer
        {
            public PolicyModel _ItemInterceptor;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public AlgoObserverSerializer()
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal SpecificationDatabaseExpression TestWorker(CancellationTokenSource ident)
            {

                // A fresh CreatorModel is built for each call with the caller's token source and
                // disposed once the fetch returns. The deferred fetch therefore does not rely on
                // the instance that ran the search.
                using (var navigator =  new CreatorModel(ident))
                {
                    return navigator.MoveClient(_ItemInterceptor);
                }
            }
        }

        #region Constructors
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CreatorModel(CancellationTokenSource ident) : base(ident)
        {
        }
        #endregion

        /// <summary>
        /// Every call builds a new client with gzip and deflate decompression, a 20-second timeout
        /// and browser-style User-Agent and Accept headers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HttpClient DeleteClient()
        {
            var md = new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
            };
            return new HttpClient(md)
            {
                Timeout = TimeSpan.FromSeconds(20),
                DefaultRequestHeaders = { {"user-agent", "Mozilla/5.0 (Windows NT 6.3; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/68.0.3440.106 Safari/537.36" }, {"Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3" } }
            };
        }
        #region Method
        /// <summary>
        /// Fixed source tag that stamps every result and decides which entries of the exclusion
        /// lists in CalculateClient count.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override SOURCE CompareAttr()
        {
            return SOURCE.Kugou;
        }

        /// <summary>
        /// Hands out a new client each time the base class asks for one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override HttpClient NewAttr()
        {
            return DeleteClient();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<PolicyModel> ReadClient(string init, string result)
        {
            // Cancellation is checked before the search request and again after it, so a cancelled
            // search yields an empty list instead of parsed candidates.
            if (registryMock.IsCancellationRequested)
                return new List<PolicyModel>();
            // init is escaped with IdentifierMock.ExcludeInterceptor before it fills slot {0};
            // result fills slot {1} unchanged.
            var keyword = LogoutAttr(string.Format(tokenModel, IdentifierMock.ExcludeInterceptor(init), result));
            if (registryMock.IsCancellationRequested)
                return new List<PolicyModel>();
            return VerifyClient(keyword);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<SpecificationDatabaseExpression> CustomizeClient(string res, string pred, int start_role, int size_x2)
        {
            List<SpecificationDatabaseExpression> list = new List<SpecificationDatabaseExpression>();
            // Take with zero or a negative count yields no candidates, but the search request has
            // already been made by then.
            IEnumerable<PolicyModel> iterator = ReadClient(res, pred).Take<PolicyModel>(start_role);
            var param3 = 0;
            foreach (var iter in iterator)
            {
                if (registryMock.IsCancellationRequested)
                    break;
                SpecificationDatabaseExpression lp = MoveClient(iter);
                // A candidate whose fetch gives null is skipped without using up an index. With
                // candidates A, B and C where B fails, A gets 0 and C gets 1, and every kept
                // result also gets size_x2.
                if(lp != null)
                {
                    lp.AddPredicate(param3++);
                    lp.CollectPredicate(size_x2);
                    list.Add(lp);
                }
            }
            return list;
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SpecificationDatabaseExpression MoveClient(PolicyModel config)
        {
            var ivk = LogoutAttr(string.Format(codeModel,  config.productModel,  config._SpecificationModel));
            return IncludeClient(config, ivk);
        }
     
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SpecificationDatabaseExpression PushClient(EventQueueConsumer v)
        {
            PolicyModel config = new PolicyModel()
            {
                productModel = v.ValidateRecord(),
                m_FactoryModel = v.Title,
                _ComparatorModel = v.Artist,
                _SpecificationModel = v.RevertRecord(),
            };
            return MoveClient(config);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<EventQueueConsumer> CalculateClient(string last, string caller, int mean_state, int param2, int index_v3, List<EventQueueConsumer> vis4, List<EventQueueConsumer> pol5)
        {
            List<EventQueueConsumer> list = new List<EventQueueConsumer>();
           IEnumerable<PolicyModel> iterator = ReadClient(last, caller).Take<PolicyModel>(mean_state);
                Dictionary<string, EventQueueConsumer> ht = new Dictionary<string, EventQueueConsumer>();
                var hts = new List<string>();
                var set = new HashSet<string>();
                // Only entries whose PrepareRecord matches this source can block a candidate. A
                // null vis4 or pol5 throws here.
                foreach (var item in vis4)
                {
                    if (item.PrepareRecord() != CompareAttr())
                        continue;
                    if (set.Contains(item.ValidateRecord()))
                        continue;
                    set.Add(item.ValidateRecord());
                }
                foreach (var item in pol5)
                {
                        if (item.PrepareRecord() != CompareAttr())
                            continue;
                        if (set.Contains(item.ValidateRecord()))
                            continue;
                        set.Add(item.ValidateRecord());
                }
                foreach (PolicyModel item in iterator)
                {

                    // Each candidate gets its own AlgoObserverSerializer, so the TestWorker
                    // delegate attached to its expression fetches that candidate's lyric only when
                    // invoked.
                    var tokenSource = new AlgoObserverSerializer();
                    tokenSource._ItemInterceptor = item;
                    EventQueueConsumer consumer = new EventQueueConsumer();
                    consumer.FindRecord(CompareAttr());
                    consumer.FillRecord(tokenSource._ItemInterceptor.productModel);
                    consumer.Title = tokenSource._ItemInterceptor.m_FactoryModel;
                    consumer.Artist = tokenSource._ItemInterceptor._ComparatorModel;
                    consumer.Album = "";
                    consumer.GetDatabase(tokenSource._ItemInterceptor._SpecificationModel);
                    var value = consumer;
                    var changeSet = value;
                    SpecificationDatabaseExpression action = new SpecificationDatabaseExpression();
                    // The expression carries the filled codeModel string alongside the delegate.
                    action.LoginDatabase(string.Format(codeModel, tokenSource._ItemInterceptor.productModel,  tokenSource._ItemInterceptor._SpecificationModel));
                    action.CountDatabase(CompareAttr());
                    action.ComputePredicate((tokenSource.TestWorker));
                    changeSet.ChangeDatabase(action);
                    // The first candidate with a given ValidateRecord key wins, and hts keeps
                    // arrival order because the dictionary alone does not promise one. For ids a,
                    // b, a, c with b already in vis4, the result is a then c.
                    if (!ht.ContainsKey(value.ValidateRecord()))
                    {
                        if (!set.Contains(value.ValidateRecord()))
                        {
                            hts.Add(value.ValidateRecord());
                            ht.Add(value.ValidateRecord(), value);
                        }
                    }
            }
            foreach (var tatik in hts)
            {
                list.Add(ht[tatik]);
            }
            // Indices are assigned after deduplication, so they run 0, 1, 2 without gaps; param2
            // and index_v3 go to every entry unchanged.
            var int24 = 0;
            foreach(var item in list)
            {
                item.CalcDatabase(int24++);
                item.CustomizeDatabase(param2);
                item.CalculateDatabase(index_v3);
            }
            return list;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<PolicyModel> VerifyClient(string def)
        {
            List<PolicyModel> result = new List<PolicyModel>();
            try
            {
                JObject data = JObject.Parse(def);
                foreach (JToken item in data["candidates"])
                {
                    var sitem = new PolicyModel()
                    {
                        _SpecificationModel = item["accesskey"].ToString(),
                        productModel = item["id"].ToString(),
                        m_FactoryModel = item["song"]?.ToString() ?? "",
                        _ComparatorModel = item["singer"]?.ToString() ?? "",
                        _FieldModel = item["uid"]?.ToString() ?? "",
                        _ServiceModel = item["duration"] == null ? 0 : item["duration"].Value<int>(),//duration
                        m_RepositoryModel = item["score"] == null ? 0 : item["score"].Value<int>(),
                    };
                    result.Add(sitem);
                }

            }
            catch (Exception tne)
            {
                Console.WriteLine("ParseSongsJson error:" + IdentifierMock.CancelInterceptor(tne));
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SpecificationDatabaseExpression IncludeClient(PolicyModel init, string ivk)
        {
            SpecificationDatabaseExpression expression = null;
            try
            {
                var ltrc = JObject.Parse(ivk);
                var decoderc = ltrc["content"].ToString();
                string lyric = IdentifierMock.RevertIdentifier(decoderc, "UTF-8");
                if (!string.IsNullOrWhiteSpace(lyric))
                {
                    expression = new SpecificationDatabaseExpression();
                    expression.Lyric = lyric;
                    // With a null candidate, the expression carries only the lyric and the source
                    // tag.
                    if (init != null)
                    {
                        expression.InvokeDatabase(init.productModel);
                        expression.FindDatabase(init.m_FactoryModel);
                        expression.FillDatabase(init._ComparatorModel);
                        expression.SelectDatabase("");
                    }
                    expression.CountDatabase(CompareAttr());
                    return expression;
                }

            }
            catch (Exception tne)
            {
                Console.WriteLine("ParseSongsJson error:" + IdentifierMock.CancelInterceptor(tne));
            }
            return expression;
        }
    }

}
