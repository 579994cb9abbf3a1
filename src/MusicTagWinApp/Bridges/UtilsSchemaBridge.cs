/*
 * A data holder made only of public fields, with no methods. The nullable int and long fields can
 * be null, which keeps an absent value apart from zero. The one collection field holds schema
 * messages.
 */
using MusicTagWinApp.Messages;
using System.Collections.Generic;

namespace MusicTagWinApp.Bridges
{
    /// <summary>
    /// 記事のブローカ
    /// </summary>
    class UtilsSchemaBridge
    {
        public string _PolicyMock;
        public string _SpecificationMock;
        public string m_ProductMock;
        public string m_FactoryMock;
        public string comparatorMock;
        public string fieldMock;
        public string _ServiceMock;
        public int? _RepositoryMock;
        public int? refMock;
        public string _BroadcasterMock;
        public string _ConfigMock;
        public string m_StructMock;
        public long? m_SystemMock;
        public string callbackMock;
        public string candidateMock;
        public string _RegMock;
        public string adapterMock;
        /// <summary>
        /// The list is created with the object, so it starts empty rather than null. Because it is
        /// a public field, it can still be replaced.
        /// </summary>
        public List<SchemaObserverMessage> _AlgoMock=new List<SchemaObserverMessage>();
        public string _TokenizerMock;
        public int stubMock;
        public string attributeMock;
    }
}
