/*
 * One lyric search candidate, filled from a search reply by VerifyClient; its id and access key
 * together address the candidate's lyric.
 */
namespace MusicTag.Definitions
{
    class PolicyModel
    {
        public string _SpecificationModel; //accesskey
        public string productModel; //id
        public string m_FactoryModel; //song
        public string _ComparatorModel;// singer
        public string _FieldModel;// Uid
        public int _ServiceModel;//duration
        public int m_RepositoryModel;//score
    }
}
