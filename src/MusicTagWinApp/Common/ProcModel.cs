/*
 * Holds eleven string fields and four nullable int fields as public mutable data, with no behavior
 * or checks tying them together.
 */
namespace MusicTagWinApp.Common
{
    class ProcModel
    {
        public string m_InstanceDic;
        public string _ObserverDic;
        public string queueDic;
        public string m_SchemaDic;
        public string mappingDic;
        public string parameterDic;
        public string m_MockDic;
        public string modelDic;
        public string m_DicDic;
        public string m_ListenerDic;
        public string _ValueDic;
        /// <summary>
        /// Being nullable, these four can stay unset rather than default to zero.
        /// </summary>
        public int? _IdentifierDic;
        public int? interceptorDic;
        public int? recordDic;
        public int? _DatabaseDic;
    }
}
