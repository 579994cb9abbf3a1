/*
 * Declares a plain class of public mutable fields with no methods or validation, so callers read
 * and assign each field directly.
 */
using SplitButton;
using System.Data.SQLite;
using System.Drawing.Imaging;
using System.Web;
using System.Windows.Forms;

namespace MusicTagWinApp.Database
{
    /// <summary>
    /// Default accessibility keeps the class visible only within its assembly; with no constructor,
    /// every string starts null and every number zero.
    /// </summary>
    class DicConfigurationEntry
    {
        public string m_ComparatorTemplate;
        public string m_SystemTemplate;
        public long m_PolicyTemplate;
        public long schemaTemplate;
        public long m_PageTemplate;
        public string callbackTemplate;
        public string paramsTemplate;
        public string _SerializerTemplate;
        public string _StubTemplate;
        public string m_PublisherTemplate;
        public string m_MappingTemplate;
        public string m_QueueTemplate;
        public string m_ManagerTemplate;
        public string _ClientTemplate;
        /// <summary>
        /// These four fields are 32-bit ints, unlike the long fields, so assigning a long value to
        /// them needs an explicit cast.
        /// </summary>
        public int _FilterTemplate;
        public int m_ComposerTemplate;
        public int observerTemplate;
        public int broadcasterTemplate;
        public long infoTemplate;
        public string factoryTemplate;
        public string taskTemplate;
    }
}
