/*
 * Holds one trie entry as a key string plus a string array, and ToString renders it in the
 * tab-separated form that TagDispatcher.PostParser splits back into key and payload.
 */
using System.Runtime.CompilerServices;
using System.Text;


namespace MusicTag.Queues
{
    internal class ResolverAuthenticationQueue
    {
        private string _TaskDispatcher;
        private string[] m_ExporterDispatcher;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ChangeParser()
        {
            return _TaskDispatcher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] CalcParser()
        {
            return m_ExporterDispatcher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            StringBuilder writer = new StringBuilder();
            writer.Append(_TaskDispatcher);

            // Each element is preceded by a tab, so key "k" with ["a","b"] gives "k\ta\tb"; a null
            // array throws NullReferenceException here.
            for (int i = 0; i < m_ExporterDispatcher.Length; i++)
            {
                writer.Append("\t");
                writer.Append(m_ExporterDispatcher[i]);
            }

            return writer.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RateConnection()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateConnection()
        {
            return false;
        }
    }
}
