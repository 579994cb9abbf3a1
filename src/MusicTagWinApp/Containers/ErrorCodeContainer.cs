/*
 * Plain data holder: public string and nullable int fields with no logic, read and written
 * directly by callers; every field starts null.
 */
using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Containers
{
    internal class ErrorCodeContainer
    {
        public string m_DescriptorDispatcher;
        public string _CustomerDispatcher;
        public string m_TestsDispatcher;
        public string strategyDispatcher;
        public string m_CreatorDispatcher;
        public string _ServerDispatcher;
        public string serviceDispatcher;
        public string _ParamDispatcher;
        public string _QueueDispatcher;
        public string m_ProccesorDispatcher;
        public string _WriterDispatcher;
        /// <summary>
        /// Nullable ints keep an unset value (null) apart from zero.
        /// </summary>
        public int? _AdapterDispatcher;
        public int? identifierDispatcher;
        public int? _ModelDispatcher;
        public int? exceptionDispatcher;
        /// <summary>
        /// Stops the JIT from inlining this empty constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorCodeContainer()
        {
        }
    }
}
