/*
 * Converts Chinese text between character forms using two shared converter instances built once
 * from embedded resources. Each converter holds a per-character table for the CJK Unified
 * Ideographs block and a trie of whole words loaded from "key=value" lines. RemoveDecorator walks
 * the text with a matcher drawn from the trie. It appends the first replacement of each dictionary
 * match and converts the gaps between matches one character at a time. ManageDecorator applies
 * only the per-character table, and the static constructor creates both instances before either
 * accessor can return them.
 */
using MusicTag.Consumers;
using MusicTag.Mappers;
using MusicTag.Queues;
using MusicTag.Services;
using MusicTag.Wrappers;
using System;
using System.IO;
using System.Linq;
using System.Text;
using MusicTag.Instances;
using MusicTag.Polices;

namespace MusicTag.Consumers
{
    /// <summary>
    /// 简繁体字符转换
    /// </summary>
    internal partial class FilterDispatcherConsumer
    { 
        /// <summary>
        /// Both shared instances are built in the static constructor; RestartDecorator returns this
        /// one and NewDecorator returns the other.
        /// </summary>
        private static readonly FilterDispatcherConsumer m_StructDispatcher;
        private static readonly FilterDispatcherConsumer m_UtilsDispatcher;
        /// <summary>
        /// Replacement table indexed by code point minus 19968; LoginDecorator reads it only for
        /// 19968 to 40869, so it needs at least 20902 entries.
        /// </summary>
        private char[] m_FieldDispatcher;
        /// <summary>
        /// Trie root holding the dictionary words; ConnectDecorator fills it and RemoveDecorator
        /// draws matchers from it.
        /// </summary>
        private ConnectionThreadWrapper m_ProductDispatcher;
        /// <summary>
        /// Length of the longest dictionary key seen so far.
        /// </summary>
        private int m_RuleDispatcher;

        public static FilterDispatcherConsumer RestartDecorator()
        {
            return m_StructDispatcher;
        }

        public static FilterDispatcherConsumer NewDecorator()
        {
            return m_UtilsDispatcher;
        }

        /// <summary>
        /// 构造字典树
        /// </summary>
        private void ConnectDecorator(string[] value)
        {
            // StopConnection is always false and MapConnection always true, so each call starts a
            // fresh trie and drops any earlier words.
            if (StopConnection()|| MapConnection())
                m_ProductDispatcher = new ConnectionThreadWrapper();
            foreach (string parser in value)
                switch (CalcConnection(parser))
                {
                    // Empty lines have length 0 and are skipped.
                    case 0:
                        continue;
                    default:
                        // Lines starting with '#' are treated as comments and skipped.
                        if (!parser.StartsWith('#'.ToString()))
                        {
                            // A line such as "abc=xyz" gives key "abc" and the single replacement
                            // "xyz"; text after a second '=' is dropped, and lines without '=' are
                            // ignored.
                            string[] fields = parser.Split('=');
                            if (fields.Length >= 2)
                            {
                                m_RuleDispatcher = (m_RuleDispatcher < fields[0].Length) ? fields[0].Length : m_RuleDispatcher;
                                TagDispatcher.AssetParser(m_ProductDispatcher, new ResolverAuthenticationQueue(fields[0], new string[] { fields[1] }));
                            }
                        }
                        break;
                }
        }

        /// <summary>
        /// 繁简体字符转换
        /// </summary>
        /// <param name="asset">原始字符</param>
        public char LoginDecorator(char asset)
        {
            // 在转换范围内
            return (asset >= 19968 && asset <= 40869) ? m_FieldDispatcher[asset - 19968] : asset;
        }

        /// <summary>
        /// 逐字转换字符
        /// </summary>
        private void SelectDecorator(string param, StringBuilder vis)
        {
            // Null or empty text leaves the builder unchanged.
            if (!StopConnection())
                if (!string.IsNullOrEmpty(param))
                    foreach (char word in param)
                        vis.Append(LoginDecorator(word));
                else return;
        }

        /// <summary>
        /// 将文字中匹配的词和字符进行转换
        /// </summary>
        public string RemoveDecorator(string def)
        {
            if (!MapConnection())
                return def;
            else 
            if (!DeleteConnection(def))
            {
                // The matcher scans def from the start and yields matches in order; after each
                // call its recordDispatcher holds the start index of the latest match.
                ContextDispatcher group = m_ProductDispatcher.getWord(def) as ContextDispatcher;

                StringBuilder label = new StringBuilder(def.Length);
                int count = 0;
                string child;
                // Trace: for def "XABCY" with dictionary key "ABC", the match starts at 1, so "X"
                // is converted by character, the replacement is appended, and count becomes 1 + 3
                // = 4, leaving "Y" for the tail step.
                while ((child = group.UpdateParser()) != null)
                {
                    // 处理首段
                    SelectDecorator(def.Substring(count, group.recordDispatcher - count), label);

                    // 替换匹配的词
                    label.Append(group.RunParser(0)); 
                    count = group.recordDispatcher + CalcConnection(child);
                }
                // 处理尾段
                if(count< def.Length)
                    SelectDecorator(def.Substring(count), label);
                return label.ToString();
            }
            // Null, empty or whitespace-only input is returned unchanged.
            return def;
        }


        /// <summary>
        /// convert nomatch chars
        /// </summary>
        public string ManageDecorator(string first)
        {
            StringReader input = new StringReader(first);
            StringWriter output = new StringWriter();
            try
            {
                int num;
                // Read returns -1 at the end of the text, which stops the loop.
                while ((num = input.Read()) > 0)
                    output.Write(LoginDecorator((char)num));
            }
            // 按原文输出
            catch (Exception ex)
            {
                // On any error the message goes to the console and the caller gets the input
                // unchanged instead of partial output.
                RemoveConnection("convertnomatch error:" + ex.Message);
                return first;
            }
            return output.ToString();
        }



        static FilterDispatcherConsumer()
        {
            // Both instances exist before RestartDecorator or NewDecorator can run, because the
            // static constructor completes on first use of the class.
            m_StructDispatcher = new FilterDispatcherConsumer(MusicTagWinApp.Properties.Resources.DefineDecorator());
            m_UtilsDispatcher = new FilterDispatcherConsumer((byte[])CreateConnection());
        }

        internal static bool MapConnection() { return true; }
        internal static bool StopConnection() { return false; }
        internal static int CalcConnection(object a) { return ((string)a).Length; }
        internal static bool DeleteConnection(object a) { return string.IsNullOrWhiteSpace((string)a); }
        internal static void RemoveConnection(object a) { Console.WriteLine((string)a); }
        internal static object CreateConnection() { return MusicTagWinApp.Properties.Resources.ResolveDecorator(); }
    }
}
