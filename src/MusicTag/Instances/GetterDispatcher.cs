/*
 * Finds dictionary words in a character array by walking a trie, one match per call, preferring
 * the longer word at each start position. FindParser moves a start index and a scan index through
 * the text. It caches a shorter word when the node reached can still extend, and falls back to
 * that cache when the path breaks. CollectParser rejects matches whose ASCII edge letter or digit
 * touches a letter or digit in the text, and UpdateParser repeats until a match is accepted or
 * null marks the end. The indexes only move forward, so one instance serves one pass over its
 * text.
 */
using MusicTag.Services;
using MusicTag.Wrappers;
using MusicTagWinApp.Workers;
using System;

namespace MusicTag.Instances
{
    /// <summary>
    /// 中文简繁体转换基类
    /// </summary>
    internal class GetterDispatcher<T>
    {
        /// <summary>
        /// Start index of the latest returned match, read by callers and by CollectParser.
        /// </summary>
        public int recordDispatcher;
        /// <summary>
        /// Start of the candidate word being matched.
        /// </summary>
        private int m_BaseDispatcher;
        /// <summary>
        /// Index of the next character fed to the trie; it reaches the text length on the final
        /// step, which flushes any cached match.
        /// </summary>
        private int interceptorDispatcher;
        /// <summary>
        /// True while a shorter complete word is cached and a longer one is still being tried.
        /// </summary>
        private bool _ClientDispatcher;
        /// <summary>
        /// Trie root; the walk returns here after every match or dead end.
        /// </summary>
        private FieldMethodWorker<T> iteratorDispatcher;
        private char[] m_StubDispatcher;
        private string _RepositoryDispatcher;
        /// <summary>
        /// Length of the cached word.
        /// </summary>
        private int databaseDispatcher;
        /// <summary>
        /// Value stored with the latest match, returned by ExcludeParser.
        /// </summary>
        private T interpreterDispatcher;
        /// <summary>
        /// Current trie node during the walk.
        /// </summary>
        private FieldMethodWorker<T> _ConfigDispatcher;
        public GetterDispatcher(FieldMethodWorker<T> key, string visitor)
        {
            m_StubDispatcher = visitor.ToCharArray();
            iteratorDispatcher = key;
            _ConfigDispatcher = key;
        }

        /// <summary>
        /// The array is stored as given, not copied, so it must not change during matching.
        /// </summary>
        public GetterDispatcher(FieldMethodWorker<T> setup, char[] result)
        {
            m_StubDispatcher = result;
            iteratorDispatcher = setup;
            _ConfigDispatcher = setup;
        }

        /// <summary>
        /// 检查匹配词的边界
        /// </summary>
        private string CollectParser(string task)
        {
            // 空字符串直接返回
            if (task == null || "".Equals(task))
                return task;

            // Example: in text "xcaty" the word "cat" starts at 1; 'c' and the preceding 'x' are
            // both letters, so the match is rejected. First or last characters at or above 127,
            // such as Chinese, are not checked.
            char ch = task[0], perm = ch;
            // 首字符为单字节字符且不在开头时，与前一个字符检查是否相连
            if (ch<127 && recordDispatcher > 0) 
                if (ForgotParser(ch, m_StubDispatcher[recordDispatcher - 1])) return "";
            // 取末尾字符
            if (task.Length > 1)
            {
                perm = task[task.Length - 1];
            }
            // The character after the match is checked only when it lies inside the text.
            if (perm<127 && recordDispatcher+ task.Length < m_StubDispatcher.Length)
                if (ForgotParser(perm, m_StubDispatcher[recordDispatcher + task.Length])) return "";

            return task;

        }

        /// <summary>
        /// 判断两个字符是否同为字母或同为数字
        /// </summary>
        private bool ForgotParser(char res, char cfg)
        {
            // 同为字母
            if (ClassDispatcher.EnableDecorator(res) && ClassDispatcher.EnableDecorator(cfg))
                return true;
            // 同为数字
            if (ClassDispatcher.RevertDecorator(res) && ClassDispatcher.RevertDecorator(cfg))
                return true;

            return false;
        }

        /// <summary>
        /// 查询下一个匹配词
        /// </summary>
        public string UpdateParser()
        {
            string recipient;
            do
            {
                // An empty result means a rejected match and the search continues; null ends the
                // loop and is returned.
                recipient = CollectParser(FindParser());
            } while ("".Equals(recipient));
            return recipient;
        }

        /// <summary>
        /// 控制根节点的查询方法
        /// </summary>
        private string FindParser()
        {
            // 字典树开始查询
            while (interceptorDispatcher < m_StubDispatcher.Length + 1)
            {
                // 到达末尾时结束当前分支
                if (interceptorDispatcher == m_StubDispatcher.Length)
                    _ConfigDispatcher = null;
                else
                    _ConfigDispatcher = _ConfigDispatcher.getBranch(m_StubDispatcher[interceptorDispatcher]);

                if (_ConfigDispatcher == null)
                {
                    // 重置为头节点
                    _ConfigDispatcher = iteratorDispatcher;
                    // Example with words "AB" (state 2) and "ABC": in "ABD" the walk caches "AB",
                    // fails at 'D', returns "AB" with start 0 and resumes scanning at index 2.
                    if (_ClientDispatcher)
                    {
                        // 返回已缓存的匹配词
                        recordDispatcher = m_BaseDispatcher;
                        _RepositoryDispatcher = new string(m_StubDispatcher, m_BaseDispatcher, databaseDispatcher);
                        if (_RepositoryDispatcher.Length == 0)
                        {
                            m_BaseDispatcher++;
                            interceptorDispatcher = m_BaseDispatcher;
                        }
                        else
                        {
                            interceptorDispatcher = m_BaseDispatcher + databaseDispatcher;
                            m_BaseDispatcher = interceptorDispatcher;
                        }
                        _ClientDispatcher = false;
                        return _RepositoryDispatcher;
                    }
                    // 头节点后移
                    interceptorDispatcher = m_BaseDispatcher;
                    m_BaseDispatcher++;
                }
                else
                {
                    // For any state other than 2 or 3 the walk just moves on to the next
                    // character.
                    byte state = _ConfigDispatcher.CancelParser();
                    if (state == 2)
                    {
                        // 缓存匹配词，继续查找更长的词
                        _ClientDispatcher = true;
                        // Example: start 1 and scan index 2 give a cached length of 2.
                        databaseDispatcher = interceptorDispatcher - m_BaseDispatcher + 1;
                        interpreterDispatcher = _ConfigDispatcher.PushParser();
                    }
                    else if (state == 3)
                    {
                        // 匹配结束
                        recordDispatcher = m_BaseDispatcher;
                        _RepositoryDispatcher = new string(m_StubDispatcher, m_BaseDispatcher, interceptorDispatcher - m_BaseDispatcher + 1);
                        interpreterDispatcher = _ConfigDispatcher.PushParser();
                        _ConfigDispatcher = iteratorDispatcher;
                        _ClientDispatcher = false;
                        if (_RepositoryDispatcher.Length > 0)
                        {
                            interceptorDispatcher++;
                            m_BaseDispatcher = interceptorDispatcher;
                        }
                        else
                            interceptorDispatcher = m_BaseDispatcher + 1;
                        return _RepositoryDispatcher;
                    }
                }
                interceptorDispatcher++;
            }

            databaseDispatcher += m_StubDispatcher.Length;
            // 查询结束标志
            return null;
        }

        /// <summary>
        /// 查询方法
        /// </summary>
        public T ExcludeParser()
        {
            return interpreterDispatcher;
        }

        internal static bool ResetConnection() { return true; }
        internal static bool PrintConnection() { return false; }
    }
}
