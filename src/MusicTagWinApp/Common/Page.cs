/*
 * Collects text lines into a capped buffer: ValidateToken appends each line plus a newline until
 * 20 are stored, then adds one "..." truncation mark, and ToString returns the text.
 */
using System;
using System.Linq;
using System.Text;


namespace MusicTagWinApp.Common
{
    class Page
    {
        /// <summary>
        /// Lines appended so far; it never passes 20.
        /// </summary>
        int _lineCount;
        StringBuilder m_Text = new StringBuilder();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int AssetToken()
        {
            return _lineCount;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void SetLineCount(int lastlength)
        {
            _lineCount = lastlength;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ValidateToken(string res)
        {
            // Example: the 21st call sees 20 and appends "..." instead of its line.
            if (AssetToken() >= 20)
            {
                // Stored lines end in "\n", so only an earlier mark ends the text with "..."; this
                // stops the mark from repeating.
                if (!m_Text.ToString().EndsWith("..."))
                    m_Text.Append("...");
                return;
            }
                {
                m_Text.Append(res + "\n");
                int length = AssetToken();
                SetLineCount(length + 1);
                return;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return m_Text.ToString();
        }
    }
  }
