/*
 * Holds part of a configuration class made of public string, long and int fields with no logic of
 * their own, plus a parameterless constructor that hands each new instance to ValidatePrinter.
 */
using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Configurations
{
    partial class AdapterContainerConfig
    {
        public string _CreatorDispatcher;

        public string m_ConsumerDispatcher;

        public long m_ParamDispatcher;

        public long attributeDispatcher;

        public long _QueueDispatcher;

        public string regDispatcher;

        public string _DescriptorDispatcher;

        public string m_ExceptionDispatcher;

        public string printerDispatcher;

        public string _ProccesorDispatcher;

        public string methodDispatcher;

        public string _InstanceDispatcher;

        public string _RecordDispatcher;

        public string ruleDispatcher;

        public int _IssuerDispatcher;

        public int m_CandidateDispatcher;

        public int _MessageDispatcher;

        public int collectionDispatcher;

        public long attrDispatcher;

        public string _ItemDispatcher;

        public string statusDispatcher;
        /// <summary>
        /// NoInlining keeps the JIT from inlining this constructor, so it stays its own frame in
        /// stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdapterContainerConfig()
        {
            // The constructor body runs before any object initializer, so ValidatePrinter sees the
            // instance before callers set these public fields.
            ValidatePrinter(this);
        }
    }
}
