/*
 * Resolves display names from language-keyed string dictionaries. ValidateResolver walks the
 * dictionaries returned by DestroyResolver and takes the first value found under the requested
 * language, then en, ja, ja-latn. InstantiateResolver picks one name from the FlushResolver
 * dictionary, optionally preferring _ListenerStatus or the fallback languages. It then splits that
 * name at its last slash into a spelling and a reading. The accessor methods return the held
 * collections themselves, so callers share them and can change them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MusicTag.Polices;

namespace MusicTagWinApp.Resolver
{
    /// <summary>
    /// 解決ルールクラス
    /// </summary>
    class ProducerResolver
    {
        public string m_TemplateStatus;
        private readonly Dictionary<string, string> m_StateStatus;
        private readonly List<Dictionary<string, string>> mapperStatus;
        private readonly List<Dictionary<string, string>> m_IndexerStatus;
        public string m_ComparatorStatus;
        public string _MerchantStatus;
        public string m_PredicateStatus;
        public string m_ReaderStatus;
        public string pageStatus;
        private readonly List<MerchantResolverPolicy> _ProcessStatus;
        public string _ListenerStatus;

        /// <summary>
        /// 言語ごとの名前
        /// </summary>
        public Dictionary<string, string> FlushResolver()
        {
            return m_StateStatus;
        }

        /// <summary>
        /// コレクション
        /// </summary>
        public List<Dictionary<string, string>> DestroyResolver()
        {
            return mapperStatus;
        }

        /// <summary>
        /// 役割
        /// </summary>
        public List<Dictionary<string, string>> CloneResolver()
        {
            return m_IndexerStatus;
        }

        /// <summary>
        /// 1トラック
        /// </summary>
        public List<MerchantResolverPolicy> VerifyResolver()
        {
            return _ProcessStatus;
        }

        /// <summary>
        /// 解決して文字列を返す。
        /// </summary>
        /// <param name="task">言語</param>
        public string ValidateResolver(string task)
        {
            var sb = new StringBuilder();
            // Each dictionary is tried in list order. A dictionary with none of the four keys adds
            // nothing, and the next one is tried.
            foreach (var d in DestroyResolver())
            {
                // Stops after the first dictionary that appended text. An empty value leaves the
                // length at zero, so the search carries on to the next dictionary.
                if (sb.Length > 0)
                {
                    break;
                }

                //優先順位： 指定言語、en、ja、ja-latn
                if (d.ContainsKey(task))
                {
                    sb.Append(d[task]);
                }
                else if (d.ContainsKey("en"))
                {
                    sb.Append(d["en"]);
                }
                else if (d.ContainsKey("ja"))
                {
                    sb.Append(d["ja"]);
                }
                else if (d.ContainsKey("ja-latn"))
                {
                    sb.Append(d["ja-latn"]);
                }
            }
            // Empty when the list is empty or no dictionary matched.
            return sb.ToString();
        }

        /// <summary>
        /// 解決
        /// </summary>
        /// <param name="init">言語</param>
        /// <param name="isreg">指定言語より他の名前を優先する場合、true</param>
        /// <return>スペル</return>
        public string[] InstantiateResolver(string init, bool isreg)
        {
            string text = "";
            var b = "";
            // Starts with the name in the requested language. If isreg is false and that key is
            // absent, text stays empty and both results are empty.
            if (FlushResolver().ContainsKey(init))
            {
                text = FlushResolver()[init];
            }

            // When isreg is true, the fallback chain overrides the requested language. If none of
            // its keys exist, the requested-language name is kept.
            if (isreg)
            {
                if (!string.IsNullOrWhiteSpace(_ListenerStatus))
                {
                    text = _ListenerStatus;
                }
                else if (FlushResolver().ContainsKey("en"))
                {
                    text = FlushResolver()["en"];
                }
                else if (FlushResolver().ContainsKey("ja"))
                {
                    text = FlushResolver()["ja"];
                }
                else if (FlushResolver().ContainsKey("ja-latn"))
                {
                    text = FlushResolver()["ja-latn"];
                }
            }

            //スペルと読みを分離
            var src = text;
            // Splitting at the final slash keeps any earlier slashes in the spelling. Example:
            // "Name A / name-a" gives "Name A" and "name-a".
            var idxOf = src.LastIndexOf('/');
            if (idxOf >= 0)
            {
                text = src.Substring(0, idxOf).Trim();
                try
                {
                    b = src.Substring(idxOf + 1).Trim();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("substring error:" + ex.Message);
                }
            }
            // Index 0 is the spelling and index 1 the reading, which is empty when the name has no
            // slash.
            return new[] { text, b };
        }
    }
}
