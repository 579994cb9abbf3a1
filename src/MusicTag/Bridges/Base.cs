/*
 * A list-view sub-item that draws no content of its own.
 */
using System;

namespace MusicTag.Bridges {
    class Base : MusicTagWinApp.Stubs.Printer {
        public Base()
        {
        }

        public Base(string value)
        {
            Text = value;
        }

        /// <summary>
        /// Returns the incoming x offset unchanged, so the next drawer starts there.
        /// </summary>
        public override int DoDraw(System.Windows.Forms.DrawListViewSubItemEventArgs spec, int indexOfselection, MusicTagWinApp.Common.Attribute dic)
        {
            return indexOfselection;
        }
    }
}
