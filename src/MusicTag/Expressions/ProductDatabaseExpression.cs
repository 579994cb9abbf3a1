/*
 * Holds lookup data and builds display strings from it. The getter methods return the object's own
 * collections, so callers fill them through those getters before asking for results.
 * UpdatePredicate takes the first non-empty match from the list of dictionaries. It tries the
 * requested key first and then the fixed fallback keys en, ja and ja-latn. CreatePredicate looks
 * up a name in the single dictionary, may replace it with facadeMock or a fallback, and splits the
 * result at its last slash into two trimmed parts.
 */
using MusicTagWinApp.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace MusicTag.Expressions
{
    class ProductDatabaseExpression{

        /// <summary>
        /// The single dictionary read by CreatePredicate; its keys are matched against the
        /// requested value and against en, ja and ja-latn.
        /// </summary>
        private readonly Dictionary<string, string> _GetterMock = new Dictionary<string, string>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> ConnectPredicate()
        {
            return _GetterMock;
        }

        /// <summary>
        /// Ordered dictionaries scanned by UpdatePredicate; earlier entries win over later ones.
        /// </summary>
        private readonly List<Dictionary<string, string>> m_ClassMock = new List<Dictionary<string, string>>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Dictionary<string, string>> ViewPredicate()
        {
            return m_ClassMock;
        }
        private readonly List<Dictionary<string, string>> m_MessageMock = new List<Dictionary<string, string>>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Dictionary<string, string>> RevertPredicate()
        {
            return m_MessageMock;
        }

        private readonly List<MappingObserverMessage> m_TaskMock = new List<MappingObserverMessage>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MappingObserverMessage> ComputeConsumer()
        {
            return m_TaskMock;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string UpdatePredicate(string i)
        {
            // The builder also acts as the found flag: once anything is appended, the next
            // iteration stops the loop.
            StringBuilder builder = new StringBuilder();
            foreach (Dictionary<string,string> playlists in ViewPredicate())
            {
                // If a dictionary's matched value is an empty string, nothing is appended and the
                // scan moves on. Example: with i = "de" and the list [{"fr":"A"}, {"en":"B"}], the
                // first entry matches no key and the second yields "B".
                if (builder.Length > 0)
                {
                    break;
                }
                if (playlists.ContainsKey(i))
                {
                    builder.Append(playlists[i]);
                }
                else if (playlists.ContainsKey("en"))
                {
                    builder.Append(playlists["en"]);
                } 
                else if (playlists.ContainsKey("ja"))
                {
                    builder.Append(playlists["ja"]);
                } 
                else if (playlists.ContainsKey("ja-latn"))
                {
                    builder.Append(playlists["ja-latn"]);
                }
            }
            // An empty list, or no match in any dictionary, gives an empty string.
            return builder.ToString();
        }
        public string m_MethodMock;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] CreatePredicate(string value,bool outputcfg)
        {
            // These stay empty when no lookup below finds a key, and then both returned elements
            // are empty.
            string api_path = "";
            string attrspec = "";
            if (ConnectPredicate().ContainsKey(value))
            {
                api_path=  ConnectPredicate()[value];

            }
            // When outputcfg is set, facadeMock if not blank replaces the name looked up by value;
            // else, when value has no name, the en/ja/ja-latn chain is used.
            if (outputcfg)
            {
                if (!string.IsNullOrWhiteSpace(facadeMock))
                {
                    api_path = facadeMock;
                }
                else if (!ConnectPredicate().ContainsKey(value))
                {
                    if (ConnectPredicate().ContainsKey("en"))
                    {
                        api_path = ConnectPredicate()["en"];
                    }
                    else if (ConnectPredicate().ContainsKey("ja"))
                    {
                        api_path = ConnectPredicate()["ja"];
                    }
                    else if (ConnectPredicate().ContainsKey("ja-latn"))
                    {
                        api_path = ConnectPredicate()["ja-latn"];
                    }
                }
            }
            // The split is at the last slash, so earlier slashes stay in the first part; "Rock /
            // Pop / Jazz" becomes ["Rock / Pop", "Jazz"].
            int lastIndex = api_path.LastIndexOf('/');
            if (lastIndex >= 0)
            {
                // The unsplit string is kept because api_path is overwritten before the second
                // part is cut from it.
                string headPath = api_path;
                api_path = api_path.Substring(0, lastIndex).Trim();
                try
                {
                    // A slash at the very end gives an empty second part.
                    attrspec = headPath.Substring(lastIndex + 1).Trim();

                } catch (Exception error)
                {
                    Console.WriteLine("substring error:"+error.Message);
                }
            }
            // Without a slash, the whole name comes back first and the second element is empty.
            return new string[] { api_path, attrspec };
        }

        public string _IndexerMock;
        public string authenticationMock;
        public string facadeMock;
        public string processMock;
        public string _ExpressionMock;
        public string m_WrapperMock;
    }
}
