/*
 * Holds a flat set of public string, 64-bit and 32-bit integer fields, and its constructor passes
 * each new instance to AwakeConnection.
 */
using System;

namespace MusicTag.Records
{
    partial class AdapterPropertyRecord
    {
        public string _ProxyDispatcher;

        public string m_DecoratorDispatcher;

        public Int64 parserDispatcher;

        public Int64 m_ConfigurationDispatcher;

        public Int64 workerDispatcher;

        public string advisorDispatcher;

        public string _RegDispatcher;

        public string _PoolDispatcher;

        public string templateDispatcher;

        public string _ComparatorDispatcher;

        public string m_MerchantDispatcher;

        public string m_PredicateDispatcher;

        public string m_ReaderDispatcher;

        public string _PageDispatcher;

        public int listenerDispatcher;

        public int stateDispatcher;

        public int m_MapperDispatcher;

        public int _IndexerDispatcher;

        public Int64 m_ProcessDispatcher;

        public string initializerDispatcher;

        public string m_DefinitionDispatcher;

        /// <summary>
        /// NoInlining keeps this constructor as its own method when JIT-compiled, rather than
        /// merged into its callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AdapterPropertyRecord()
        {
            // No field has an initializer, so this call sees every string as null and every
            // integer as zero.
            AwakeConnection(this);
        }
    }
}
