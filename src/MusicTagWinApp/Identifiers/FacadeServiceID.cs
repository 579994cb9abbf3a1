/*
 * Holds one file's metadata: a language-keyed title map, a list of language-keyed label maps,
 * another list of maps, ModelService sections and several string fields. The accessor methods
 * return the stored collections themselves, so callers fill them in place. AssetValue and
 * CountValue read these collections and pick display text by language fallback, and CountValue
 * also splits the text after the last slash off as feat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MusicTagWinApp.Connections;
namespace MusicTagWinApp.Identifiers
{
    // ファイル情報の格納
    class FacadeServiceID
    {
        /// <summary>
        /// Maps a language code to title text. It is filled through ViewValue and read by
        /// CountValue.
        /// </summary>
        private readonly Dictionary<string, string> _InfoService = new Dictionary<string, string>();
        /// <summary>
        /// Label maps that AssetValue scans in order.
        /// </summary>
        private readonly List<Dictionary<string, string>> factoryService = new List<Dictionary<string, string>>();
        private readonly List<Dictionary<string, string>> _TaskService = new List<Dictionary<string, string>>();
        private readonly List<ModelService> m_StructService = new List<ModelService>();
        public string m_QueueService;
        public string managerService;
        public string m_ClientService;
        public string filterService;
        public string composerService;
        public string observerService;
        /// <summary>
        /// When not blank and isselection is true, CountValue uses this string as the title instead
        /// of any map lookup.
        /// </summary>
        public string m_BroadcasterService;

        // テキストボックスのタイトルに使用
        public Dictionary<string, string> ViewValue()
        {
            return this._InfoService;
        }

        // 対応する言語のラベルのリストを返す
        public List<Dictionary<string, string>> RevertValue()
        {
            return this.factoryService;
        }

        public List<Dictionary<string, string>> RestartOrder()
        {
            return this._TaskService;
        }

        // ファイルセクションのリストを返す
        public List<ModelService> SelectOrder()
        {
            return this.m_StructService;
        }

        // アセットの内容を返す
        public string AssetValue(string asset)
        {
            // The builder doubles as a found flag. Each pass starts by stopping if text was
            // already appended, so an empty value lets the search go on to the next map.
            var sb = new StringBuilder();
            foreach (Dictionary<string, string> list in this.RevertValue())
            {
                if (sb.Length > 0)
                {
                    break;
                }

                // Within each map the requested key wins over en, then ja, then ja-latn. For
                // example, asset "fr" against a map with only ja and en gives the en text, and no
                // match in any map returns "".
                if (list.ContainsKey(asset))
                {
                    sb.Append(list[asset]);
                }
                else if (list.ContainsKey("en"))
                {
                    sb.Append(list["en"]);
                }
                else if (list.ContainsKey("ja"))
                {
                    sb.Append(list["ja"]);
                }
                else if (list.ContainsKey("ja-latn"))
                {
                    sb.Append(list["ja-latn"]);
                }
            }
            return sb.ToString();
        }

        public string[] CountValue(string first, bool isselection)
        {
            string title = "";
            string feat = "";
            // 言語情報があれば取得する
            if (this.ViewValue().ContainsKey(first))
            {
                // This value is kept only when isselection is false, or when neither the override
                // nor a fallback key applies; otherwise title stays "".
                title = this.ViewValue()[first];
            }

            // 言語検索を行いプレースホルドを出す
            if (isselection)
            {
                // 選択した言語があればそれを優先して探す
                if (!String.IsNullOrWhiteSpace(this.m_BroadcasterService))
                {
                    title = this.m_BroadcasterService;
                }
                else if (this.ViewValue().ContainsKey("en"))
                {
                    title = this.ViewValue()["en"];
                }
                else if (this.ViewValue().ContainsKey("ja"))
                {
                    title = this.ViewValue()["ja"];
                }
                else if (this.ViewValue().ContainsKey("ja-latn"))
                {
                    title = this.ViewValue()["ja-latn"];
                }
            }

            // feat付きかどうかチェック
            int featSeparatorPos = title.LastIndexOf('/');
            // Splits at the last slash, so "Song / A / B" gives title "Song / A" and feat "B", and
            // "Song/" gives feat "".
            if (featSeparatorPos >= 0)
            {
                string tmpTitle = title;
                title = title.Substring(0, featSeparatorPos).Trim();
                try
                {
                    feat = tmpTitle.Substring(featSeparatorPos + 1).Trim();
                }
                catch (Exception e)
                {
                    Console.WriteLine("substring error:" + e.Message);
                }
            }
            return new String[] { title, feat };
        }
    }
}
