/*
 * Folds characters through a 65536-entry table and classifies them as letters or digits, with the
 * range bounds held in static fields. The static constructor fills the table: each listed range is
 * shifted by a fixed offset onto ASCII, and every other code keeps its own value. CallIssuer and
 * DisableIssuer test the same ranges directly, without the table. Scanners use them to tell
 * whether two adjacent characters both belong to a word or both to a number.
 */
using System.Windows.Forms;

namespace MusicTag.Templates
{
    class RulePrinterTemplate
    {
        public static readonly int m_IssuerError;

        public static readonly int prototypeError;

        public static readonly int threadError;

        public static readonly int proxyError;

        public static readonly int _WorkerError;

        public static readonly int definitionError;

        public static readonly int roleError;

        public static readonly int _DescriptorError;

        public static readonly int iteratorError;

        public static readonly int m_UtilsError;

        public static readonly int consumerError;

        public static readonly int _GlobalError;

        /// <summary>
        /// One entry per UTF-16 code unit, so any char indexes it directly.
        /// </summary>
        private static readonly char[] _StatusError;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static RulePrinterTemplate()
        {
            m_IssuerError
                = 65345;
            prototypeError
                = 65370;
            threadError
                = 65248;
            proxyError
                = 65313;
            _WorkerError
                = 65338;
            definitionError
                = 65216;
            RulePrinterTemplate.roleError
                = 65;
            RulePrinterTemplate._DescriptorError
                = 90;
            RulePrinterTemplate.iteratorError
                = -32;
            RulePrinterTemplate.m_UtilsError
                = 65296;
            RulePrinterTemplate.consumerError
                = 65305;
            RulePrinterTemplate._GlobalError
                = 65248;
            RulePrinterTemplate._StatusError
                = new char[65536];
            for (int i =0; i < RulePrinterTemplate._StatusError.Length; i++)
            {
                if (
                    (i >= m_IssuerError && i <= prototypeError)
                    )
                {
                    // 65345 - 65248 = 97, which is 'a'; the top of the range, 65370, maps to 122,
                    // which is 'z'.
                    RulePrinterTemplate._StatusError[i] =
                        (char)(i - threadError);
                }
                else if (i >= proxyError && i <= _WorkerError)
                {
                    // 65313 - 65216 = 97, so this range also lands on 'a'..'z' and is folded onto
                    // lowercase.
                    RulePrinterTemplate._StatusError[i] = (char)(i - definitionError);
                }
                else if(
                    (i >= RulePrinterTemplate.roleError 
                    && i <= RulePrinterTemplate._DescriptorError))
                {
                    // The offset is -32, so this adds 32: 'A' (65) becomes 'a' (97).
                    RulePrinterTemplate._StatusError[i] =
                        (char)(i - RulePrinterTemplate.iteratorError);
                }
                else if(
                    i >= RulePrinterTemplate.m_UtilsError
                    && i <= RulePrinterTemplate.consumerError
                    )
                {
                    // 65296 - 65248 = 48, which is '0'; 65305 maps to 57, which is '9'.
                    RulePrinterTemplate._StatusError[i] =
                        (char)(i - RulePrinterTemplate._GlobalError);
                }
                else
                {
                    // Code units outside the four ranges map to themselves.
                    RulePrinterTemplate._StatusError[i] = (char)i;
                }
            }   
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CallIssuer(char config)
        {
            // Letters are 'a'..'z', the two high ranges the table folds to lowercase, and
            // 'A'..'Z', checked below.
            if (
                (config >= 'a'
                && config <= 'z')
                || 
                ((config >= m_IssuerError 
                && config <= prototypeError))
                || 
                (config >= proxyError
                && config <= _WorkerError))
            {
                return true;
            }
            return 
                (config >= RulePrinterTemplate.roleError
                && config <= RulePrinterTemplate._DescriptorError);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool DisableIssuer(char config)
        {
            // Digits are '0'..'9' plus the high range the table maps onto them.
            return (config >= '0'
                   && config <= '9') || (config >= RulePrinterTemplate.m_UtilsError
                                                      && config <= RulePrinterTemplate.consumerError);
        }
    }
}
