/*
 * A sub-item that holds a control through SortQueue and GetQueue but draws nothing.
 */
using System;

namespace MusicTagWinApp.Listeners {
    class UtilsTagListener : MusicTagWinApp.Stubs.Printer {
        System.Windows.Forms.Control m_Candidate;

        public UtilsTagListener()
        {
        }

        public System.Windows.Forms.Control GetQueue()
        {
            return m_Candidate;
        }

        public void SortQueue(System.Windows.Forms.Control ident)
        {
            this.m_Candidate = ident;
        }

        /// <summary>
        /// Returns the x offset untouched, so later drawers in the row are not shifted.
        /// </summary>
        public override int DoDraw(System.Windows.Forms.DrawListViewSubItemEventArgs last, int maxconnection, MusicTagWinApp.Common.Attribute proc)
        {
            return maxconnection;
        }
    }
}
