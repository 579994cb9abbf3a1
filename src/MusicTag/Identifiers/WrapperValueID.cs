/*
 * A plain data holder with one long and four string public fields, and no behaviour.
 */
namespace MusicTag.Identifiers
{
    class WrapperValueID{


        public long _InstanceModel;
        public string observerModel;
        public string _QueueModel;
        public string schemaModel;
        public string m_MappingModel;
    }

}
