/*
 * Base for list view sub-items that draw themselves. DoDraw gets the paint event, a starting x and
 * the column, and returns the x for whatever is drawn next.
 */
using MusicTagWinApp.Containers;
using System.Windows.Forms;

namespace MusicTagWinApp.Lists
{
    abstract class ConsumerItemList : ListViewItem.ListViewSubItem
    {
        /// <summary>
        /// Initialised so PublishObject returns a non-null string unless CloneObject is passed
        /// null.
        /// </summary>
        private string merchant = "";

        public abstract int DoDraw(DrawListViewSubItemEventArgs ident, int resultPosition, IndexerCodeContainer util);

        public ConsumerItemList()
        {
        }

        public string PublishObject()
        {
            return merchant;
        }

        public void CloneObject(string param)
        {
            merchant = param;
        }
    }
}
