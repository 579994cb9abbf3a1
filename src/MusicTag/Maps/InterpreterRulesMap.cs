/*
 * Builds display strings from stored rule lists by joining them. WriteMock joins the terms list
 * using the ConnectorsArtists application setting, read through PopIndexer. PrepareMock joins the
 * excludes list with newlines. In both joins, a separator goes in only once the buffer is
 * non-empty, because ResetIndexer returns false.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace MusicTag.Maps
{
    class InterpreterRulesMap
    {
        public long _AlgoRequest;
        public string authenticationRequest;
        public string m_ExpressionRequest;
        public int? producerRequest;
        public string _ObjectRequest;
        public long? m_MockRequest;
        public long? _TagRequest;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MusicTagWinApp.Identifiers.GetterGetterID ExcludeMock()
        {
            return _id;
        }

        readonly MusicTagWinApp.Identifiers.GetterGetterID _id;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> PushMock()
        {
            return _terms;
        }

        readonly List<string> _terms;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> ResolveMock()
        {
            return _excludes;
        }

        readonly List<string> _excludes;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JArray QueryMock()
        {
            return _connectorsArtists;
        }

        readonly JArray _connectorsArtists;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JArray CreateMock()
        {
            return _connectorsArtistFeatured;
        }

        readonly JArray _connectorsArtistFeatured;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string WriteMock()
        {
            StringBuilder buffer = new StringBuilder();

            foreach (string term in PushMock())
            {
                // The separator check uses the buffer length, not the loop position. Leading empty
                // terms add nothing, so the first non-empty term still gets no separator; for
                // example, ["", "a", "b"] with separator S gives "aSb".
                bool firstTerm = buffer.Length == 0;
                // ResetIndexer always returns false, so only firstTerm decides here. For example,
                // ["a", "b"] with separator S gives "aSb".
                if (!firstTerm || ResetIndexer())
                    buffer.Append((string)PopIndexer(MusicTagWinApp.Properties.Settings.Default));

                buffer.Append(term);
            }

            return buffer.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string PrepareMock()
        {
            StringBuilder buffer = new StringBuilder();

            foreach (string exclude in ResolveMock())
            {
                // Works like the term join. For example, ["x", "y"] gives "x\ny", and an empty
                // list gives "".
                if (buffer.Length > 0 || ResetIndexer())
                    buffer.Append("\n");

                buffer.Append(exclude);
            }

            return buffer.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PopIndexer(object a) => ((MusicTagWinApp.Properties.Settings) a).ConnectorsArtists;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DisableIndexer() => true;

        /// <summary>
        /// The constant false here keeps both join loops from adding a leading separator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetIndexer() => false;

        public string fieldRequest;
    }
}
