/*
 * Holds public string fields for various statuses and dispatchers, plus one WriterPropertyRecord
 * reference, and has no behavior of its own; callers read and write the fields directly. No field
 * has an initializer and the constructor assigns nothing, so every field starts as null until some
 * caller sets it.
 */
using System.Windows.Forms;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using MusicTagWinApp;
using MusicTagWinApp.Accessories;
using MusicTag;

namespace MusicTagWinApp.Containers
{
    class TokenStatus
    {
        #region FIELDS
        public string issuerStatus;       
        public string _WrapperStatus;
        public string _GlobalStatus;
        public string _ReponseStatus;
        public string _BroadcasterStatus;
        public string bridgeStatus;
        public string m_RefStatus;
        public string valueStatus;
        public string m_RegistryStatus;
        public string valStatus;
        public string _ContainerStatus;
        public string importerStatus;
        public string _InstanceStatus;
        public string m_RulesStatus;
        public string watcherStatus;
        public string _ProducerStatus;
        public string procStatus;
        public string m_ObjectDispatcher;
        public string _ConsumerDispatcher;
        public string m_AttrDispatcher;
        public string mockDispatcher;
        public string m_ItemDispatcher;
        /// <summary>
        /// The only non-string field; like the strings it starts null, so code reading it must
        /// handle an unset record.
        /// </summary>
        public MusicTag.Records.WriterPropertyRecord _MethodDispatcher;


        #endregion FIELDS
        #region CONSTRUCTORS
        /// <summary>
        /// NoInlining keeps the JIT from inlining calls to this empty constructor, which does no
        /// work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TokenStatus()
        {
        }
        #endregion CONSTRUCTORS
    }
}
