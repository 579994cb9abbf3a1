/*
 * Collects up to twenty strings into a buffer, each followed by a newline; once twenty are stored,
 * later strings are dropped and a single "..." marker is added instead, which ToString returns
 * with the lines.
 */
using System.Text;

namespace MusicTag.Listeners
{
    internal class ExceptionParameterListener
    {
        private StringBuilder _lines = new StringBuilder();
        /// <summary>
        /// Counts stored strings only, so it stops at 20.
        /// </summary>
        private int _lineCount;

        public int ResolveObserver()
        {
            return _lineCount;
        }

        private void SetLineCount(int spec)
        {
            _lineCount = spec;
        }

        public void EnableObserver(string value)
        {
            if (ResolveObserver() < 20)
            {
                _lines.Append(value + "\n");
                int a = ResolveObserver();
                SetLineCount(a + 1);
            }
            else
            {
                // Stored lines end in "\n", so this check adds the marker only once.
                if (!_lines.ToString().EndsWith("..."))
                {
                    _lines.Append("...");
                }
            }
        }

        public override string ToString()
        {
            return _lines.ToString();
        }
    }
}
