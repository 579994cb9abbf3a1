/*
 * Holds a flat set of public string fields plus one GlobalDescriptorAdapter reference, with no
 * logic of its own. Callers read and write the fields directly, so every field stays null until
 * something assigns it.
 */
using System.Runtime.CompilerServices;
using MusicTagWinApp.Adapter;

namespace MusicTagWinApp.Common
{
    internal class PropertyDispatcher
    {
        // Fields
        public string writerDispatcher;
        public string m_StrategyDispatcher;
        public string _HelperDispatcher;
        public string m_RequestDispatcher;
        public string processDispatcher;
        public string _PrototypeDispatcher;
        public string _CallbackDispatcher;
        public string m_ThreadDispatcher;
        public string publisherDispatcher;
        public string _ErrorDispatcher;
        public string m_ReponseDispatcher;
        public string _AccountDispatcher;
        public string _ObserverDispatcher;
        public string m_ComposerDispatcher;
        public string _ManagerDispatcher;
        public string watcherDispatcher;
        public string _TestsDispatcher;
        public string _InvocationDispatcher;
        public string m_UtilsDispatcher;
        public string m_TemplateDispatcher;
        public string m_FacadeDispatcher;
        public string taskDispatcher;
        /// <summary>
        /// The only field whose type comes from the Adapter namespace, which is why that using
        /// directive is needed; it starts null like the strings.
        /// </summary>
        public GlobalDescriptorAdapter workerDispatcher;


        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyDispatcher()
        {
        }
    }

 
}
