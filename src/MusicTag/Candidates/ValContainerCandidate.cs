/*
 * Holds a word with its array of values, gives both back through getters that return the stored
 * references, and renders them as one tab-separated line.
 */
using System.Text;

namespace MusicTag.Candidates
{
    class ValContainerCandidate
    {
        string iteratorStub;
        string[] threadStub;

        public ValContainerCandidate(string word, string[] values)
        {
            iteratorStub = word;
            threadStub = values;
        }

        public string CompareError()
        {
            return iteratorStub;
        }

        public string[] RunError()
        {
            return threadStub;
        }
        /// <summary>
        /// Writes the word first, then a tab before each value, so word "a" with values {"x","y"}
        /// gives "a\tx\ty", the same layout IssuerTagListener.SortPredicate splits apart.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(iteratorStub);
            for (int i = 0; i < threadStub.Length; i++)
            {
                builder.Append("\t");
                builder.Append(threadStub[i]);
            }

            return builder.ToString();
        }
        static internal bool LogoutVal()
        {
            return true;
        }
        static internal bool RunVal()
        {
            return false;
        }
    }
}
