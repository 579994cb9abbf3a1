/*
 * Specializes the trie matcher for dictionaries whose values are string arrays, giving indexed
 * access to the value stored with the latest match. RunParser returns null when no value is stored
 * or the index is past the end; RemoveDecorator uses index 0 as the replacement text.
 */
using MusicTag.Instances;
using MusicTag.Wrappers;

namespace MusicTag.Mappers
{
    /// <summary>
    /// 集合管理类
    /// </summary>
    internal class ContextDispatcher : GetterDispatcher<string[]>
    {
        public ContextDispatcher(ConnectionThreadWrapper v, char[] pred): base(v, pred){}

        /// <summary>
        /// 查询方法
        /// </summary>
        public string RunParser(int spec)
        {
            string[] collection = ExcludeParser();
            if (collection == null)
                return null;
            if (spec < collection.Length)
                return collection[spec];
            return null;
        }

        /// <summary>
        /// 查询方法
        /// </summary>
        public string[] CallParser()
        {
            return ExcludeParser();
        }

        internal static bool EnableConnection() { return true; }
        internal static bool CheckConnection() { return false; }
    }
}
