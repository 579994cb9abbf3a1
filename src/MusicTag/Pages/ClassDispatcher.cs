/*
 * Holds plain public string and nullable int fields with no behaviour of their own, so callers
 * read and set them directly.
 */
namespace MusicTag.Pages
{
    class ClassDispatcher
    {
        /// <summary>
        /// The runtime keeps this empty constructor from being inlined, so construction leaves
        /// every field at its default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ClassDispatcher()
        {

        }
        /// <summary>
        /// String fields stay null until assigned.
        /// </summary>
        public string m_TagDispatcher;
        public string m_IteratorDispatcher;
        public string stateDispatcher;
        public string schemaDispatcher;
        public string m_MockDispatcher;
        public string wrapperDispatcher;
        public string _ValueDispatcher;
        public string _ReaderDispatcher;
        public string m_ProcDispatcher;
        public string _TokenMerchant;
        public string m_ServiceMerchant;
        /// <summary>
        /// The explicit null matches the default for int?, so unset stays distinct from zero.
        /// </summary>
        public int? _ProductMerchant=null;
        public int? m_InterpreterMerchant=null;
        public int? _ContainerMerchant=null;
        public int?adapterMerchant = null;
    }
}
