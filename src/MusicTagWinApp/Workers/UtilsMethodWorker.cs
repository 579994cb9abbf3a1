/*
 * Holds ten public string fields and two int fields, with no methods that use them; other code
 * sets and reads them directly. Nothing is initialized here, so the strings start as null and the
 * ints start at zero.
 */
using MusicTag;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using MusicTagWinApp;
using MusicTagWinApp.Accessories;
using MusicTagWinApp.Services;


namespace MusicTagWinApp.Workers
{
    class UtilsMethodWorker
    {
        #region FIELDS
        public string _DispatcherDispatcher;
        public string m_SerializerDispatcher;
        public string authenticationDispatcher;
        public string threadDispatcher;
        public string m_AttributeDispatcher;
        public string publisherDispatcher;
        public string m_SingletonDispatcher;
        public string propertyDispatcher;
        public string m_ResolverDispatcher;
        public string _InfoDispatcher;

        public int parameterDispatcher;

        public int _ObserverDispatcher;

        #endregion FIELDS
        #region CONSTRUCTORS
        /// <summary>
        /// The empty constructor keeps those defaults, and NoInlining stops the JIT from inlining
        /// calls to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UtilsMethodWorker()
        {
        }
        #endregion CONSTRUCTORS
    }
}
