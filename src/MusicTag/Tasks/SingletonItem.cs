/*
 * Joins the m_ReponseItem values in utilsItem that occur in a title derived from m_IssuerItem. The
 * joined text is returned only if stripping those values from the title leaves nothing but slashes
 * and spaces. Otherwise m_IssuerItem comes back unchanged.
 */
using Microsoft.VisualBasic;
using MusicTag.Composer;
using MusicTagWinApp.Common;
using MusicTagWinApp.UC;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;

using static MusicTag.Composer.ValueItemComp;
using static MusicTagWinApp.Properties.Settings;

namespace MusicTag.Tasks
{
    class SingletonItem
    {
        public string m_ConfigurationItem;
        public string m_ListenerItem;
        public string m_FilterItem;
        public string m_CreatorItem;
        public string _ParamItem;
        public string classItem;
        public string m_IssuerItem;
        public int? m_SchemaItem;
        public int? recordItem;
        public string m_ImporterItem;
        public string _GlobalItem;
        public string _CandidateItem;
        public long? parameterItem;
        public string _ManagerItem;
        public string _ComposerItem;
        public string serviceItem;
        public string pageItem;
        public string ruleItem;
        public int m_RoleItem;
        public string visitorItem;

        /// <summary>
        /// Filled by callers before SetupObject runs. With an empty list, the result is either an
        /// empty string or m_IssuerItem.
        /// </summary>
        public List<PropertyItemComp> utilsItem = new List<PropertyItemComp>();

        public SingletonItem()
        {
            
        }

        public string SetupObject()
        {
            StringBuilder sb = new StringBuilder();
            String pretitle = "";
            String title = TestAuthentication(m_IssuerItem, "");
            foreach (PropertyItemComp am in utilsItem) 
            {
                // Skipping blank entries also keeps string.Replace from getting an empty search
                // string, which it rejects.
                if (string.IsNullOrWhiteSpace(am.m_ReponseItem))
                {
                    continue;
                }
                pretitle = title;
                title = (string)QueryIndexer(pretitle, am.m_ReponseItem, "");
                // An unchanged title means the value was absent from what remains, for example a
                // repeat of an earlier value, so it is not joined.
                if (pretitle == title)
                {
                    continue;
                }
                if (sb.Length > 0)
                {
                    sb.Append(Default.ConnectorsArtists);
                }
                sb.Append(am.m_ReponseItem);
            }
            char[] charArray = title.ToCharArray();
            // Example: title "A / B" with values "A" and "B" leaves " / ", so "A" +
            // ConnectorsArtists + "B" is returned. With only "A", the leftover "B" returns
            // m_IssuerItem.
            for (int i = 0; i < charArray.Length; i++)
            {
                char s = charArray[i];
                if (s == '/' || s == ' '){
                    continue;
                }
                return m_IssuerItem;
            }
            return sb.ToString();
        }

        internal static object QueryIndexer(object a, object b, object c){
            return ((string)a).Replace((string)b, (string)c);
        }
    }
}
