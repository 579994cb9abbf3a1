/*
 * Plain data holder with six public fields, one long, two nullable longs and three strings, and no
 * behavior.
 */
namespace MusicTagWinApp.Watchers
{
    class AttributeServiceWatcher
    {
        public long adapterDispatcher;
        public string resolverDispatcher;
        public string m_ParserDispatcher;
        public long? dispatcherDispatcher;
        public string merchantDispatcher;
        public long? m_IdentifierDispatcher;
    }
}
