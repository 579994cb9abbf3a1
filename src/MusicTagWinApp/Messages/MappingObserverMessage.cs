/*
 * A message holding two string fields and a list of string dictionaries, which is reached only
 * through the tracks property.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Messages
{
    /// <summary>
    /// 記事のメッセージ
    /// </summary>
    class MappingObserverMessage
    {
        public string m_ManagerMock;

        private readonly List<Dictionary<string, string>> m_MapperMock=new List<Dictionary<string, string>>();
        /// <summary>
        /// The property returns the same list each time and has no setter, so callers add entries
        /// to it instead of replacing it.
        /// </summary>
        public List<Dictionary<string, string>> tracks {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_MapperMock;
            }
        }
        public string m_RequestMock;
    }
}
