/*
 * Classifies characters as letters or digits by fixed code-point ranges and builds a 65536-entry
 * table that folds four of those ranges onto ASCII lowercase letters and digits. The same bounds
 * drive both the table and the CollectStub and NewStub tests used for word-boundary checks.
 */
namespace MusicTag.Filters {
    class FactoryInitializer {
        public static readonly int itemInitializer = 65345;
        public static readonly int _RequestInitializer = 65370;
        public static readonly int m_InitializerInitializer = 65248;
        public static readonly int m_PoolInitializer = 65313;
        public static readonly int m_RulesInitializer = 65338;
        public static readonly int _AlgoInitializer = 65216;
        public static readonly int m_AuthenticationInitializer = 65;
        public static readonly int expressionInitializer = 90;
        /// <summary>
        /// Negative, so subtracting it adds 32: 65 ('A') maps to 97 ('a').
        /// </summary>
        public static readonly int _ProducerInitializer = -32;
        public static readonly int objectInitializer = 65296;
        public static readonly int _MockInitializer = 65305;
        public static readonly int _TagInitializer = 65248;
        /// <summary>
        /// One slot per UTF-16 code unit, filled once by the static constructor.
        /// </summary>
        private static readonly char[] charTable = new char[65536];

        static FactoryInitializer ()
        {
            for (int i = 0; i < charTable.Length; i++) {
                // The four ranges are disjoint, so the order of the tests does not change the
                // result. 65345..65370 minus 65248 gives 97..122 ('a'..'z'); 65313..65338 minus
                // 65216 gives the same 97..122.
                if (i >= itemInitializer && i <= _RequestInitializer) {
                    charTable[i] = (char)(i - m_InitializerInitializer);
                } else if (i >= m_PoolInitializer && i <= m_RulesInitializer) {
                    charTable[i] = (char)(i - _AlgoInitializer);
                } else {
                    if (i >= m_AuthenticationInitializer && i <= expressionInitializer) {
                        charTable[i] = (char)(i - _ProducerInitializer);
                    } else {
                        // 65296..65305 minus 65248 gives 48..57 ('0'..'9'); all remaining code
                        // units map to themselves.
                        if (i >= objectInitializer && i <= _MockInitializer) {
                            charTable[i] = (char)(i - _TagInitializer);
                        } else {
                            charTable[i] = (char)i;
                        }
                    }
                }
            }
        }
        
        public FactoryInitializer () {}
        /// <summary>
        /// True for 'a'..'z', 'A'..'Z' (65..90) and the two upper ranges that the table folds to
        /// 'a'..'z'.
        /// </summary>
        public static bool CollectStub (char task)
        {
            return task >= 'a' && task <= 'z'
                || task >= itemInitializer && task <= _RequestInitializer
                || task >= m_PoolInitializer && task <= m_RulesInitializer
                || task >= m_AuthenticationInitializer && task <= expressionInitializer;
        }

        /// <summary>
        /// True for '0'..'9' and for the upper range that the table folds onto them.
        /// </summary>
        public static bool NewStub (char reference)
        {
            return (reference >= '0' && reference <= '9') || reference >= objectInitializer && reference <= _MockInitializer;
        }
    }
}
