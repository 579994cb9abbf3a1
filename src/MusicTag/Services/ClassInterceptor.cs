/*
 * Holds eleven public string fields and four nullable int fields, with an empty constructor that
 * sets none of them.
 */
using System.Runtime.CompilerServices;
namespace MusicTag.Services
{
    class ClassInterceptor
    {
        public string identifierInterceptor;
        public string observerInterceptor;
        public string _ValInterceptor;
        public string m_ExporterInterceptor;
        public string _IndexerInterceptor;
        public string expressionInterceptor;
        public string _MethodInterceptor;
        public string procInterceptor;
        public string queueStub;
        public string m_TokenStub;
        public string objectStub;
        /// <summary>
        /// These nullable ints start as null rather than 0, so an unset value stays distinct from a
        /// stored zero.
        /// </summary>
        public int? _FieldStub;
        public int? systemStub;
        public int? m_TagStub;
        public int? mapperStub;
        /// <summary>
        /// NoInlining stops the JIT from inlining this empty constructor into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClassInterceptor()
        {
        }
    }
}
