/*
 * Holds one entry's status fields, chiefly m_CodeStatus, which ItemItemList matches; the
 * constructor passes each new instance to DestroyUtils.
 */
namespace MusicTag.Dispatcher
{
    partial class ValPublisherDispatcher
    {
        public long methodStatus;
        public string m_CodeStatus;
        public string _StatusStatus;
        public string _DispatcherStatus;

        public ValPublisherDispatcher()
        {
            DestroyUtils(this);
        }
    }
}
