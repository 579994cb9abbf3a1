/*
 * Plain data holder with four public fields and an empty constructor; SingletonItem reads its
 * m_ReponseItem field.
 */
using Newtonsoft.Json;
using static MusicTagWinApp.Properties.Settings;

namespace MusicTag.Composer
{
    class PropertyItemComp
    {
        public long proccesorItem;
        public string m_ReponseItem;
        public string m_AdvisorItem;
        public string tokenItem;

        public PropertyItemComp()
        {
            
        }

    }
}
