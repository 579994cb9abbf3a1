/*
 * Classifies characters as letters or digits across ASCII and full-width forms, and builds a
 * 65536-entry table that maps each UTF-16 code unit to a normalized form. Full-width letters fold
 * to ASCII lowercase, ASCII uppercase folds to lowercase, full-width digits fold to ASCII digits,
 * and every other code unit maps to itself. The static constructor sets the range bounds and
 * offsets first, then fills the table from them. The trie matcher's boundary check uses the letter
 * and digit tests to decide whether a match touches a neighbouring word.
 */
namespace MusicTag.Services
{
    /// <summary>
    /// 字符检查工具
    /// </summary>
    internal partial class ClassDispatcher
    {
        /// <summary>
        /// 全角小写字母 a
        /// </summary>
        public static readonly int annotationDispatcher;

        /// <summary>
        /// 全角小写字母 z
        /// </summary>
        public static readonly int _InvocationDispatcher;

        /// <summary>
        /// 全角小写字母到半角小写字母的偏移
        /// </summary>
        public static readonly int m_FactoryDispatcher;

        /// <summary>
        /// 全角大写字母 A
        /// </summary>
        public static readonly int setterDispatcher;

        /// <summary>
        /// 全角大写字母 Z
        /// </summary>
        public static readonly int _CollectionDispatcher;

        /// <summary>
        /// 全角大写字母到半角小写字母的偏移
        /// </summary>
        public static readonly int _EventDispatcher;

        /// <summary>
        /// 大写字母 A
        /// </summary>
        public static readonly int filterDispatcher;

        /// <summary>
        /// 大写字母 Z
        /// </summary>
        public static readonly int accountDispatcher;

        /// <summary>
        /// 大写字母到小写字母的偏移
        /// </summary>
        public static readonly int algoDispatcher;

        /// <summary>
        /// 全角数字 0
        /// </summary>
        public static readonly int m_ConnectionDispatcher;

        /// <summary>
        /// 全角数字 9
        /// </summary>
        public static readonly int _MappingDispatcher;

        /// <summary>
        /// 全角数字到半角数字的偏移
        /// </summary>
        public static readonly int specificationDispatcher;
        private static readonly char[] m_TokenizerDispatcher;
        static ClassDispatcher()
        {
            // Full-width forms sit at a fixed distance from ASCII: full-width 'a' at 65345 minus
            // 65248 gives 97, ASCII 'a'.
            annotationDispatcher = 65345;
            _InvocationDispatcher = 65370;
            m_FactoryDispatcher = 65248;
            setterDispatcher = 65313;
            _CollectionDispatcher = 65338;
            // This offset is 32 smaller than the full-width lowercase one, so full-width 'A' at
            // 65313 maps to 97, lowercase 'a', not 65.
            _EventDispatcher = 65216;
            filterDispatcher = 65;
            accountDispatcher = 90;
            // Negative, so subtracting it adds 32: 'A' at 65 becomes 97.
            algoDispatcher = -32;
            m_ConnectionDispatcher = 65296;
            _MappingDispatcher = 65305;
            // Full-width '0' at 65296 minus 65248 gives 48, ASCII '0'.
            specificationDispatcher = 65248;

            // The table is filled only after all bounds are set, because static readonly ints read
            // as 0 before assignment.
            m_TokenizerDispatcher = new char[65536];
            for (int i = 0; i < 65536; i++)
            {
                // 全角小写字母转为半角小写字母
                if (i >= annotationDispatcher && i <= _InvocationDispatcher) m_TokenizerDispatcher[i] = (char)(i - m_FactoryDispatcher);
                // 全角大写字母转为半角小写字母
                else if (i >= setterDispatcher && i <= _CollectionDispatcher) m_TokenizerDispatcher[i] = (char)(i - _EventDispatcher);
                // 大写字母转为小写字母
                else if (i >= filterDispatcher && i <= accountDispatcher) m_TokenizerDispatcher[i] = (char)(i - algoDispatcher);
                // 全角数字转为半角数字
                else if (i >= m_ConnectionDispatcher && i <= _MappingDispatcher) m_TokenizerDispatcher[i] = (char)(i - specificationDispatcher);
                // 其他符号
                else m_TokenizerDispatcher[i] = (char)i;
            }
        }

        /// <summary>
        /// 是否为字母（含全角字母）
        /// </summary>
        public static bool EnableDecorator(char key)
        {
            // 小写字母
            return ((key >= 'a' && key <= 'z')
                // 全角小写字母
                || (key >= annotationDispatcher && key <= _InvocationDispatcher)) 
                // 全角大写字母
                || (key >= setterDispatcher && key <= _CollectionDispatcher)
                // or, the English capital letters
                || (key >= filterDispatcher && key <= accountDispatcher);
        }

        /// <summary>
        /// 是否为数字（含全角数字）
        /// </summary>
        public static bool RevertDecorator(char ident)
        {
            // Only ASCII digits and full-width digits count; other digit characters return false.
            return (ident >= '0' && ident <= '9') 
                    || (ident >= m_ConnectionDispatcher && ident <= _MappingDispatcher);
        }

        /// <summary>
        /// constructor
        /// </summary>
        public ClassDispatcher()
        {
            SearchConnection(this);
        }

        internal static bool ListConnection() { return true; }
        internal static bool TestConnection() { return false; }
    }
}
