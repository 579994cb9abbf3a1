using MusicTagWinApp.Managers;
using MusicTagWinApp.Queues;
using MusicTag.Serialization;
using System;

namespace MusicTag.Strategies
{
    class RepositoryMockStrategy
    {
        //
        // Description:
        // adds the string and values held by cont to the trie rooted at value.
        // 
        // Parameters:
        // - value: root of the trie
        // 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void UpdateIssuer(RequestError value, AnnotationReponseManager cont)
        {
            // The word is not null-checked, so a null word throws inside TestIssuer.
            TestIssuer(value, cont.ReadIssuer(), cont.PrepareIssuer());
        }

        //
        // Description: adds a tab separated line (string, then values)
        // to the trie rooted at i.
        // 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void PrintIssuer(RequestError i, String pol)
        {
            // "word\tA\tB" gives the word "word" and the values {"A","B"}. A line with no tab
            // gives an empty value array. An empty line adds nothing.
            String[] opt = pol.Split('\t');
            pol = opt[0];
            String[] comm = new String[opt.Length - 1];
            for (int num = 1; num < opt.Length; num++)
            {
                comm[num - 1] = opt[num];
            }

            TestIssuer(i, pol, comm);
        }

        //Description: adds a whole string to the initialized trie-based
        // dictionary. As addition is being done, trie structure is being
        // better organized.
        // For instance, trie can contain 7 dictionary item, *name, names,
        // spot, spots, both, bothers, bothered. 
        // 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void TestIssuer(RequestError value, String pol, params String[] param) 
        {
            TokenError<String[]> a = value;
            // Inner characters are added as state 1 with no value, and the last character as state
            // 3 with param. SortIssuer merges these with existing nodes, so a word that is a
            // prefix of another word ends up in state 2.
            char[] b = pol.ToCharArray();
            for (int c = 0; c < b.Length; c++) {
                if (b.Length == c + 1)
                {
                    a.SortIssuer(
                        new
                        RequestError(b[c], 3, param));
                }
                else {
                    a.SortIssuer(
                        new RequestError(b[c], 1, null));
                }
                // Descends through the node now stored for b[c], which may be an existing node
                // rather than the one just created.
                a = a.getBranch(b[c]);
            }
        }

    }
}
