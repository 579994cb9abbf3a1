/*
 * Base for list-view sub-items that draw themselves: DoDraw takes the draw event, the current x
 * offset and the column, and returns the x offset for the next drawer.
 */
using System;

namespace MusicTagWinApp.Stubs {
    abstract partial class Printer : System.Windows.Forms.ListViewItem.ListViewSubItem {
        public Printer()
        {
        }

        public abstract int DoDraw(System.Windows.Forms.DrawListViewSubItemEventArgs init, int idx_counter, MusicTagWinApp.Common.Attribute filter);

        /// <summary>
        /// Empty until ValidateQueue stores a value.
        /// </summary>
        string product = "";

        public Printer(string res)
        {
            product = "";
            this.Text = res;
        }

        public string ResolveQueue()
        {
            return product;
        }

        public void ValidateQueue(string res)
        {
            product = res;
        }
    }
}
