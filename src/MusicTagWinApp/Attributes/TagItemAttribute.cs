/*
 * Collects at most twenty text lines, each ending in a newline, and marks later input with one
 * trailing ellipsis instead; ToString returns the text so far.
 */
using System;
using System.Linq;
using System.Text;

namespace MusicTagWinApp.Attributes
{
    class TagItemAttribute
    {
        StringBuilder m_Rule = new StringBuilder();

        public void AppendLine(string line)
        {
            // Lines are counted only when kept, so the twenty-first call is the first to be
            // dropped.
            if (GetLineCount() < 20)
            {
                m_Rule.Append($"{line}\n");

                int lineCount = GetLineCount();

                SetLineCount(lineCount + 1);
            }
            else if (!m_Rule.ToString().EndsWith("..."))
            {
                // The EndsWith check keeps repeated overflow calls from adding more than one
                // ellipsis.
                m_Rule.Append("...");
            }
        }

        public override string ToString()
        {
            return m_Rule.ToString();
        }

        int _lineCount;

        public int GetLineCount()
        {
            return this._lineCount;
        }

        void SetLineCount(int value)
        {
            this._lineCount = value;
        }

        internal static bool RestartSetter()
        {
            return true;
        }

        internal static bool InstantiateSetter()
        {
            return false;
        }
    }
}
