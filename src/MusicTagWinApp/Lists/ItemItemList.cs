/*
 * Carries the fields of one detail-list row and builds a display string from them. VisitResolver
 * takes the text derived from _PropertyStatus and strips out each code from workerStatus that
 * occurs in it. It joins the matched codes with the configured artist connector. The joined result
 * is returned only when the codes account for the whole text apart from slashes and spaces;
 * otherwise the raw _PropertyStatus comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MusicTag.Dispatcher;

namespace MusicTagWinApp.Lists
{
    /// <summary>
    /// Detail list parameter
    /// Track or digital alubm or physical attribute
    /// </summary>
    class ItemItemList
    {
        public string m_SerializerStatus;
        public string authenticationStatus;
        public string m_ThreadStatus;
        public List<ValPublisherDispatcher> workerStatus = new List<ValPublisherDispatcher>();
        public string attributeStatus;
        public string m_PublisherStatus;
        public string m_SingletonStatus;
        public string _PropertyStatus;
        public int? resolverStatus;
        public int? _InfoStatus;
        public string _ParameterStatus;
        public string observerStatus;
        public string facadeStatus;
        public long? _PrototypeStatus;
        public string _ProxyStatus;
        public string m_DecoratorStatus;
        public string m_ParserStatus;
        public string _ConfigurationStatus;
        public string advisorStatus;
        public int regStatus;
        public string m_PoolStatus;

        public string VisitResolver()
        {
            var dispatcherStats = new StringBuilder();
            // bgnStatus shrinks as matched codes are removed, and whatever remains is checked
            // after the loop.
            var bgnStatus = MusicTag.Descriptors.DispatcherStatusDescriptor.ReflectPublisher(_PropertyStatus, "");
            var anotherDispatcher = "";

            foreach (ValPublisherDispatcher methodDispatcher in workerStatus)
            {
                if (string.IsNullOrWhiteSpace(methodDispatcher.m_CodeStatus))
                {
                    continue;
                }

                // Replace removes every occurrence of the code. Because removal happens one code
                // at a time, a later code is matched only against what earlier codes left behind.
                anotherDispatcher = bgnStatus.Replace(methodDispatcher.m_CodeStatus, "");
                // Unchanged text means the code does not occur, so it is neither joined nor
                // counted.
                if (bgnStatus == anotherDispatcher)
                {
                    continue;
                }

                // The connector goes only between codes, never before the first one.
                if (dispatcherStats.Length > 0)
                {
                    dispatcherStats.Append(Properties.Settings.Default.ConnectorsArtists);
                }

                dispatcherStats.Append(methodDispatcher.m_CodeStatus);
                bgnStatus = anotherDispatcher;
            }

            // Example: with the text "A / B" and codes A and B, the remainder is " / ", so the
            // result is A, connector, B. With only code A, the leftover " / B" still holds B, so
            // _PropertyStatus is returned. Only the space character is accepted here, not tabs.
            var text = bgnStatus.ToCharArray();
            for (var i = 0; i < text.Length; ++i)
            {
                var ch = text[i];
                if (ch != '/' && ch != (char) 0x20) { return _PropertyStatus; }
            }
           
            // Also returns an empty string when no code matched and the text was empty or held
            // only slashes and spaces.
            return dispatcherStats.ToString();
        }

    }
}
