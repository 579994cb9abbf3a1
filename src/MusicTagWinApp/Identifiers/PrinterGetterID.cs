/*
 * Collects text lines in a StringBuilder, capped at twenty; after that, further lines are dropped
 * and one "..." marker is appended instead. lineCount, read through ComputeDecorator, rises only
 * after a line is stored, and ToString returns the collected text.
 */
using System;
using System.Text;

namespace MusicTagWinApp.Identifiers
{
    internal partial class PrinterGetterID
    {
        private StringBuilder m_Builder;

        /// <summary>
        /// Number of lines stored so far; it starts at zero and stops at 20, because
        /// InstantiateDecorator returns before incrementing once the cap is reached.
        /// </summary>
        private int lineCount;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ComputeDecorator()
        {
            return lineCount;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetLineCount(int value)
        {
            lineCount = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InstantiateDecorator(string line)
        {
            if (ComputeDecorator() >= 20)
            {
                // The EndsWith check stops repeated calls past the cap from adding more markers;
                // the 21st and 22nd calls together add "..." once.
                if (!m_Builder.ToString().EndsWith("..."))
                {
                    m_Builder.Append("...");
                }
                return;
            }
            // Each stored line ends with "\n", so the marker lands after the last line's newline.
            m_Builder.Append(line + "\n");
            var count = this.ComputeDecorator();
            this.SetLineCount(count + 1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return m_Builder.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PrinterGetterID()
        {
            m_Builder = new StringBuilder();
            VerifySystem(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ForgotSystem()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InsertSystem()
        {
            return false;
        }
    }
}
