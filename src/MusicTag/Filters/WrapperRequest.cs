/*
 * Holds public string and nullable integer fields with no logic; callers set and read them
 * directly.
 */
using System.Runtime.CompilerServices;

namespace MusicTag.Filters
{
    internal class WrapperRequest
    {
        public string testsRequest;

        public string m_WorkerRequest;

        public string m_ServerRequest;

        public string systemRequest;

        public string _InvocationRequest;

        public string m_PolicyRequest;

        public string m_ModelRequest;

        public string m_MappingRequest;

        public string m_CollectionRequest;

        public string _QueueRequest;

        public string m_WatcherRequest;

        /// <summary>
        /// Nullable ints start null, so an unset value differs from zero.
        /// </summary>
        public int? helperRequest;

        public int? m_MapperRequest;

        public int? m_TaskRequest;

        public int? _ConsumerRequest;

        /// <summary>
        /// The empty constructor sets nothing, so every field starts null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WrapperRequest()
        {
        }
    }
}
