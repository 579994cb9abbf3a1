/*
 * Classifies characters as letters or digits, counting both ASCII and fullwidth forms. During type
 * initialization it also fills a 65536-entry table that folds fullwidth letters, fullwidth digits
 * and ASCII uppercase to ASCII, with letters in lowercase. ValueMock uses the two predicates to
 * decide whether a match runs into neighbouring text.
 */
using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Structs
{
    partial class DatabaseMerchant
    {
        #region 静態変数構文

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DatabaseMerchant()
        {
            // Static field initializers run before this body, so the range bounds declared below
            // are already set. U+FF41 minus 0xFEE0 gives 'a', U+FF21 minus 0xFEC0 also gives 'a',
            // 'A' minus -32 gives 'a', and U+FF10 minus 0xFEE0 gives '0'.
            for (int i = 0; i < m_ExporterMerchant.Length; i++)
                if (i >= infoMerchant && i <= m_AuthenticationMerchant)
                    m_ExporterMerchant[i] = (char)(i - _BroadcasterMerchant);
                else if (i >= m_FactoryMerchant && i <= m_AdvisorMerchant)
                    m_ExporterMerchant[i] = (char)(i - globalMerchant);
                else if (i >= m_DecoratorMerchant && i <= m_RegistryMerchant)
                    m_ExporterMerchant[i] = (char)(i - mappingMerchant);
                else if (i >= configurationMerchant && i <= specificationMerchant)
                    m_ExporterMerchant[i] = (char)(i - m_EventMerchant);
                else
                    m_ExporterMerchant[i] = (char)i;
        }

        public static readonly int infoMerchant = 0xFF41;
        public static readonly int m_AuthenticationMerchant = 0xFF5A;
        public static readonly int _BroadcasterMerchant = 0xFEE0;
        public static readonly int m_FactoryMerchant = 0xFF21;
        public static readonly int m_AdvisorMerchant = 0xFF3A;
        public static readonly int globalMerchant = 0xFEC0;
        public static readonly int m_DecoratorMerchant = 'A';
        public static readonly int m_RegistryMerchant = 'Z';
        /// <summary>
        /// This value is negative, so subtracting it adds 32 and moves ASCII uppercase to
        /// lowercase.
        /// </summary>
        public static readonly int mappingMerchant = -32;
        public static readonly int configurationMerchant = 0xFF10;
        public static readonly int specificationMerchant = 0xFF19;
        public static readonly int m_EventMerchant = 0xFF10 - 0x30;

        /// <summary>
        /// Holds one entry per UTF-16 code unit; characters outside the four ranges map to
        /// themselves.
        /// </summary>
        private static readonly char[] m_ExporterMerchant = new char[0x10000];

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ConcatRegistry(char reference)
        {
            // Covers ASCII lowercase and uppercase as well as fullwidth U+FF41..U+FF5A and
            // U+FF21..U+FF3A.
            if ((reference >= 'a' && reference <= 'z') || (reference >= infoMerchant && reference <= m_AuthenticationMerchant) || (reference >= m_FactoryMerchant && reference <= m_AdvisorMerchant))
                return true;

            return reference >= m_DecoratorMerchant && reference <= m_RegistryMerchant;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ConnectRegistry(char def)
        {
            // Covers '0'..'9' and fullwidth U+FF10..U+FF19.
            return (def >= '0' && def <= '9') || (def >= configurationMerchant && def <= specificationMerchant);
        }

        #endregion 静態変数構文

        #region デフォルトコンストラクタ

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatabaseMerchant()
        {
            RevertPrinter(this);
        }

        #endregion デフォルトコンストラクタ
    }
}
