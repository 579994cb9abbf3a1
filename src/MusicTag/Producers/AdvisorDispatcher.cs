using System.Collections.Generic;
using System.Text;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Watchers;
using Newtonsoft.Json.Linq;

namespace MusicTag.Producers
{
    /// <summary>
    /// Tagging details for one track; the getters below return the live lists and arrays, not
    /// copies.
    /// </summary>
    class AdvisorDispatcher

    {
        public long _GlobalDispatcher;
        public string m_DecoratorDispatcher;
        public string m_RegistryDispatcher;
        public int? _MappingDispatcher;
        public string m_ConfigurationDispatcher;
        public long? m_SpecificationDispatcher;
        public long? _EventDispatcher;
        private readonly AttributeServiceWatcher m_ExporterDispatcher;
        private readonly List<string> tokenizerDispatcher;
        private readonly List<string> _ObjectDispatcher;
        private readonly JArray m_ValDispatcher;
        private readonly JArray _ComparatorDispatcher;
        public string m_ImporterDispatcher;

        public AttributeServiceWatcher PostAuthentication()
        {
            return m_ExporterDispatcher;
        }

        public List<string> CancelAuthentication()
        {
            return tokenizerDispatcher;
        }

        public List<string> InsertAuthentication()
        {
            return _ObjectDispatcher;
        }

        public JArray ManageAuthentication()
        {
            return m_ValDispatcher;
        }

        public JArray PrepareAuthentication()
        {
            return _ComparatorDispatcher;
        }

        /// <summary>
        /// Joins the candidate artist names with the configured ConnectorsArtists separator; an
        /// empty list gives an empty string.
        /// </summary>
        public string CollectAuthentication()
        {
            StringBuilder collectString = null;
            if (CollectPrinter())
            {
                collectString = new StringBuilder();
            }

            foreach (var collectCandidateString in CancelAuthentication())
            {
                if (CollectPrinter())
                {
                    // The separator goes only between entries once text exists, so empty leading
                    // names add no separator: "", "A", "B" gives "A" + separator + "B".
                    if (collectString.Length > 0)
                    {
                        collectString.Append(Settings.Default.ConnectorsArtists);
                    }
                }

                collectString.Append(collectCandidateString);
            }

            return collectString.ToString();
        }


        public string MapAuthentication()
        {
            // CollectPrinter always returns true and VisitPrinter always false, so the builder is
            // always created here.
            StringBuilder collectString = CollectPrinter() && !VisitPrinter() ? new StringBuilder() : null;

            foreach (var collectCandidateString in InsertAuthentication())
            {
                if (CollectPrinter())
                {
                    if (collectString.Length > 0)
                    {
                        // Extra lines are joined with a bare "\n", not Environment.NewLine.
                        collectString.Append("\n");
                    }
                }

                collectString.Append(collectCandidateString);
            }

            return collectString.ToString();
        }

        internal static bool CollectPrinter()
        {
            return true;
        }

        internal static bool VisitPrinter()
        {
            return false;
        }
    }
}
