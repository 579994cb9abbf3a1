/*
 * Holds a list of string-keyed string dictionaries, and tracks returns that same list, so callers
 * add to it and read it directly.
 */
using System.Collections.Generic;

namespace MusicTag.Polices
{
    class MerchantResolverPolicy
    {
        public string m_InitializerStatus;
        public string _DefinitionStatus;
        private readonly List<Dictionary<string, string>> m_ErrorStatus = new List<Dictionary<string, string>>();
        public List<Dictionary<string, string>> tracks { get { return m_ErrorStatus; } }

    }
}
