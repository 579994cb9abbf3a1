/*
 * Holds text keyed by language code: one title map and a list of maps for another name. It
 * resolves each to a single string, falling back through "en", "ja" and "ja-latn". PrepareObject
 * picks a title this way and splits it at its last '/' into title and trailing artist. ReadObject
 * takes the first usable entry from the list of maps. The accessors return the live collections,
 * so callers populate them before reading.
 */
using MusicTagWinApp.States;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MusicTagWinApp.Common
{
    class IteratorItem
    {
        public string m_ContainerItem;
        public string _ExceptionItem;
        public string _BaseItem;
        public string specificationItem;
        public string m_InterpreterItem;
        public string attributeItem;
        public string _FacadeItem;

        private readonly Dictionary<string, string> m_StructItem = new Dictionary<string, string> { };
        private readonly List<Dictionary<string, string>> m_PredicateItem = new List<Dictionary<string, string>> { };
        private readonly List<Dictionary<string, string>> m_RegItem = new List<Dictionary<string, string>>();
        private readonly List<TaskStatus> m_SerializerItem = new List<TaskStatus> { };

        /// <summary>
        /// Return the stored instances themselves rather than copies, so callers can change the
        /// contents.
        /// </summary>
        public Dictionary<string, string> MoveObject()
        {
            return m_StructItem;
        }
        public List<Dictionary<string, string>> ViewObject()
        {
            return m_PredicateItem;
        }
        public List<Dictionary<string, string>> RestartObject()
        {
            return m_RegItem;
        }
        public List<TaskStatus> CompareObject()
        {
            return m_SerializerItem;
        }
        /// <summary>
        /// Returns the requested language, else the first fallback present, from the first map that
        /// gives a non-empty value. An empty list yields "".
        /// </summary>
        public string ReadObject(string spec)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Dictionary<string, string> reg in ViewObject())
            {
                // A matched but empty value leaves sb empty, so the search continues with the next
                // map.
                if (sb.Length > 0) { break; }
                if (reg.ContainsKey(spec))
                {
                    sb.Append(reg[spec]);
                }
                else if (reg.ContainsKey("en"))
                {
                    sb.Append(reg["en"]);
                }
                else if (reg.ContainsKey("ja"))
                {
                    sb.Append(reg["ja"]);
                }
                else if (reg.ContainsKey("ja-latn"))
                {
                    sb.Append(reg["ja-latn"]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Always returns two elements: the title, then the artist ("" if there is no '/').
        /// </summary>
        public string[] PrepareObject(string config, bool issecond)
        {
            string fullTitle = "";
            string artist = "";
            int dash;
            string subTitle;
            if (MoveObject().ContainsKey(config))
            {
                fullTitle = MoveObject()[config];
            }
            // In the second mode, a non-blank _FacadeItem overrides the config lookup. Otherwise
            // the fallback languages are tried in order, and if none exists the config value is
            // kept.
            if (issecond)
            {
                if (!string.IsNullOrWhiteSpace(_FacadeItem))
                {
                    fullTitle = _FacadeItem;
                }
                else if (MoveObject().ContainsKey("en"))
                {
                    fullTitle = MoveObject()["en"];
                }
                else if (MoveObject().ContainsKey("ja"))
                {
                    fullTitle = MoveObject()["ja"];
                }
                else if (MoveObject().ContainsKey("ja-latn"))
                {
                    fullTitle = MoveObject()["ja-latn"];
                }
            }
            // Uses the last '/', so "A/B / Singer" gives title "A/B" and artist "Singer".
            dash = WriteIndexer(fullTitle, '/');
            if (dash < 0)
            {
                // Without a slash the text is returned as found, untrimmed.
                return new string[] { fullTitle, artist };
            }
            subTitle = fullTitle;
            fullTitle = (string)InterruptIndexer(fullTitle.Substring(0, dash));
            try
            {
                // A trailing slash gives dash + 1 equal to the length, so Substring returns ""
                // rather than throwing.
                artist = subTitle.Substring(dash + 1).Trim();
            }
            catch (Exception e)
            {
                Console.WriteLine("substring error:" + e.Message);
            }
            return new string[] { fullTitle, artist };
        }

        internal static int WriteIndexer(object a, char b){
            return ((string)a).LastIndexOf(b);
        }

        internal static object InterruptIndexer(object a){
            return ((string)a).Trim();
        }
    }
}
