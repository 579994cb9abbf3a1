using System.Linq;
using System.Text;

namespace MusicTag.Serialization
{
    /// <summary>
    /// The encodings the Character Set dialog offers for decoding tag text again.
    /// </summary>
    internal static class ListStubSerializer
    {
        private static string[] m_NamesRegistry;

        /// <summary>
        /// Names of the installed encodings that read the printable ASCII bytes as ASCII, in code
        /// page order. Only these can have stored 8-bit tag text; UTF-16/32, UTF-7 and EBCDIC drop
        /// out. The dialog's rows and the caller's lookup index the same array.
        /// </summary>
        public static string[] CancelRegistry()
        {
            if (m_NamesRegistry == null)
            {
                byte[] ascii = Enumerable.Range(0x20, 0x5F).Select(b => (byte)b).ToArray();
                string text = Encoding.ASCII.GetString(ascii);
                m_NamesRegistry = Encoding.GetEncodings()
                    .Where(info => info.GetEncoding().GetString(ascii) == text)
                    .Select(info => info.Name).Distinct().ToArray();
            }
            return m_NamesRegistry;
        }
    }
}
