/*
 * Plain data holder of public string, long and int fields with no methods, constructors or
 * initializers. Every field therefore starts at null or 0 until assigned, and as a class its
 * instances are shared by reference and can be changed freely.
 */
namespace MusicTagWinApp.Common
{
    class BroadcasterModel
    {

        public string _ConfigModel;
        public string structModel;
        public long _SystemModel;
        public long callbackModel;
        public long _CandidateModel;
        public string m_RegModel;
        public string adapterModel;

        public string m_AlgoModel;

        public string tokenizerModel;
        public string m_StubModel;
        public string m_AttributeModel;
        public string m_IndexerModel;
        public string m_AuthenticationModel;
        public string m_MethodModel;

        public int _ExpressionModel;
        public int m_WrapperModel;
        public int _ProcessModel;
        public int m_FacadeModel;
        public long m_GetterModel;

        public string classModel;
        public string _MessageModel;
    }
}
