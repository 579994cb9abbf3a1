/*
 * Loads entries into a PrototypeStub trie from either a ValContainerCandidate or a tab-separated
 * line. Both paths end in CreatePredicate, which stores the string-array values at the word's last
 * node.
 */
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Writers;

namespace MusicTagWinApp.Listeners
{
    class IssuerTagListener
    {
        public static void GetPredicate(PrototypeStub first, MusicTag.Candidates.ValContainerCandidate pol)
        {
            CreatePredicate(first, pol.CompareError(), (string[])AssetVal(pol));
        }

        /// <summary>
        /// The first tab field is the word and the rest are its values, so "run\tx\ty" stores
        /// {"x","y"} under "run"; a line with no tab stores an empty array.
        /// </summary>
        public static void SortPredicate(PrototypeStub res, string second)
        {
            string[] parts = null;
            string[] values = null;

            parts = second.Split('\t');

            second = parts[0];
            values = new string[parts.Length - 1];

            for (int i = 1; i < parts.Length; i++)
                values[i - 1] = parts[i];
            CreatePredicate(res, second, values);
        }

        /// <summary>
        /// Inserts one char per level, with state 1 for each char but the last and state 3 plus the
        /// values for the last, then descends through getBranch; an empty token stores nothing.
        /// </summary>
        static void CreatePredicate(PrototypeStub key, string token, params string[] param)
        {
            ListenerDescriptorAdapter<string[]> current = key;
            var chars = token.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                if (chars.Length == i + 1)
                {
                    current.CancelPredicate(new PrototypeStub(chars[i], 3, param));
                }
                else
                {
                    current.CancelPredicate(new PrototypeStub(chars[i], 1, null));
                }

                current = current.getBranch(chars[i]);
            }
        }

        static internal object AssetVal(object value)
        {
            return ((MusicTag.Candidates.ValContainerCandidate)value).RunError();
        }
        static internal bool PopVal()
        {
            return true;
        }
        static internal bool SelectVal()
        {
            return false;
        }
    }
}
