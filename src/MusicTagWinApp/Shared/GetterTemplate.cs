/*
 * Holds fields plus three lists created once, and joins two of the lists into single strings.
 * Callers fill the lists through the accessor methods, then read them back as joined text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MusicTag.Polices;

namespace MusicTagWinApp.Shared
{
    internal class GetterTemplate
    {
        public long m_FacadeTemplate;
        public string m_ValTemplate;
        public string containerTemplate;
        public int? expressionTemplate;
        public string importerTemplate;
        readonly RoleTemplate requestTemplate = new RoleTemplate();
        readonly List<string> m_TokenTemplate = new List<string>();
        readonly List<string> invocationTemplate = new List<string>();
        /// <summary>
        /// Each accessor returns the same instance every time, so callers add items to it directly.
        /// None of these can be null.
        /// </summary>
        public RoleTemplate CancelOrder() => requestTemplate;
        public List<string> StartOrder() => m_TokenTemplate;
        public List<string> PrepareOrder() => invocationTemplate;



        public string SetOrder()
        {
            StringBuilder results = new StringBuilder();
            foreach (string item in StartOrder())
            {
                // Checking the builder length rather than the item position means empty leading
                // items add no separator. For example, ["a","b"] gives "a/b", but ["","b"] gives
                // "b".
                if (results.Length > 0)
                    results.Append("/");

                results.Append(item);
            }

            return results.ToString();
        }
        public string MapOrder()
        {
            StringBuilder results = new StringBuilder();
            foreach (string item in PrepareOrder())
            {
                // The same length check applies here: ["x","y"] gives "x\ny", and an empty list
                // gives "".
                if (results.Length > 0)
                    results.Append("\n");

                results.Append(item);
            }

            return results.ToString();
        }



    }
}
