/*
 * Holds a flat record of public string, long and int fields with no methods or constructor, so
 * each value is its type default until a caller assigns it.
 */
using Newtonsoft.Json;

namespace MusicTagWinApp.Containers
{
    /// <summary>
    /// Internal, so only code in this assembly can reach it; any such code may change fields at any
    /// time.
    /// </summary>
    internal class TestsSystemContainer
    {
        /// <summary>
        /// String fields start as null and numeric fields as 0; nothing here checks values.
        /// </summary>
        public string parameterInterceptor;
        public string _PolicyInterceptor;
        public long m_ParamInterceptor;
        public long _ProccesorInterceptor;
        public long dispatcherInterceptor;
        public string m_ProcessInterceptor;
        public string _RefInterceptor;
        public string _DatabaseInterceptor;
        public string _FactoryInterceptor;
        public string _MerchantInterceptor;
        public string m_InstanceInterceptor;
        public string _TestsInterceptor;
        public string clientInterceptor;
        public string publisherInterceptor;
        public int m_ManagerInterceptor;
        public int _ConfigInterceptor;
        public int ruleInterceptor;
        public int m_ItemInterceptor;
        public long _AnnotationInterceptor;
        public string propertyInterceptor;
        public string _ParamsInterceptor;
    }
}
