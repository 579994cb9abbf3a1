/*
 * Recognizes Latin letters and digits in both their ASCII and full-width forms. When the type
 * loads, it fills a table that folds each such letter to ASCII lowercase and each full-width digit
 * to its ASCII digit. Every other code unit maps to itself.
 */
namespace MusicTagWinApp.Serialization
{
    class RepositoryObserverSerializer
    {
        /// <summary>
        /// Pairs of range bounds and offsets. For example, full-width 'Ａ' (0xFF21) minus 0xFEC0
        /// gives 0x61, which is 'a'.
        /// </summary>
        public static readonly int m_ThreadDic = 0xFF41, m_ComposerDic = 0xFF5A,
            proxyDic = 0xFEE0, workerDic = 0xFF21,
            _AttrDic = 0xFF3A, m_DecoratorDic = 0xFEC0,
            _InterpreterDic = 0x41, watcherDic = 0x5A,
            printerDic = -0x20, testsDic = 0xFF10,
            m_MerchantDic = 0xFF19, m_StatusDic = 0xFEE0;
        private static readonly char[] normalizedChars;

        static RepositoryObserverSerializer()
        {
            // One slot for every possible char value, so any char can index it directly.
            normalizedChars = new char[0xFFFF + 1];
            for (int idx = 0; idx < normalizedChars.Length; idx++)
            {
                if (idx >= m_ThreadDic && idx <= m_ComposerDic)
                {
                    normalizedChars[idx] = (char)(idx - proxyDic);
                }
                else if (idx >= workerDic && idx <= _AttrDic)
                {
                    normalizedChars[idx] = (char)(idx - m_DecoratorDic);
                }
                else if (idx >= _InterpreterDic && idx <= watcherDic)
                {
                    // Subtracting -0x20 adds 0x20, so ASCII 'A' (0x41) becomes 'a' (0x61).
                    normalizedChars[idx] = (char)(idx - printerDic);
                }
                else if (idx >= testsDic && idx <= m_MerchantDic)
                {
                    // Full-width '０' (0xFF10) minus 0xFEE0 gives '0' (0x30).
                    normalizedChars[idx] = (char)(idx - m_StatusDic);
                }
                else
                {
                    normalizedChars[idx] = (char)idx;
                }
            }
        }


        public static bool DeleteVisitor(char spec)
        {
            // True for any ASCII or full-width Latin letter, in either case.
            if ((spec >= 'a' && spec <= 'z') || (spec >= m_ThreadDic && spec <= m_ComposerDic) ||
                (spec >= workerDic && spec <= _AttrDic) || (spec >= _InterpreterDic && spec <= watcherDic))
            {
                return true;
            }
            return false;
        }

        public static bool ManageVisitor(char ident)
        {
            // True for an ASCII digit or a full-width digit from 0xFF10 to 0xFF19.
            return (ident >= '0' && ident <= '9') || (ident >= testsDic && ident <= m_MerchantDic);
        
        }
    }
}
