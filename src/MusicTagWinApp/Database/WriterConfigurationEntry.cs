/*
 * A plain data record of one long and four string fields, with no behaviour of its own.
 */
using System.Windows.Forms;

using MusicTag;
using MusicTag.Templates;
using MusicTagWinApp.Connections;

namespace MusicTagWinApp.Database
{
    class WriterConfigurationEntry
    {
        public long m_ObjectTemplate;
        public string reponseTemplate;
        public string _ConfigurationTemplate;
        public string m_ProductTemplate;
        public string m_SetterTemplate;
    }
}
