/*
 * Holds two public strings and a track list. The tracks property hands out the readonly list
 * instance itself, so callers add entries through it directly.
 */
using System.Collections.Generic;

namespace MusicTagWinApp.States
{
    class TaskStatus
    {
        public string m_DispatcherItem;
        public string m_ConnectionItem;

        public List<Dictionary<string, string>> tracks
        {
            get
            {
                return m_CallbackItem;
            }
        }
        private readonly List<Dictionary<string, string>> m_CallbackItem = new List<Dictionary<string, string>>();
    }
}
