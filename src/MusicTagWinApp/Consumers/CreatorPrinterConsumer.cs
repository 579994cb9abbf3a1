/*
 * Abstract base for custom list-view subitems. Each one holds a string, empty by default and set
 * by InstantiateVal, and implements DoDraw. DoDraw draws at a given x offset in a cell using the
 * column object and returns the next x offset.
 */
using MusicTagWinApp.Identifiers;
using System.Windows.Forms;

namespace MusicTagWinApp.Consumers
{
    abstract class CreatorPrinterConsumer : ListViewItem.ListViewSubItem
    {
        private string strategy = "";
        public CreatorPrinterConsumer():base()
        {
          
        }
        public string LogoutVal() { return this.strategy; }
        public void InstantiateVal(string info)
        {
            this.strategy = info;
        }
        public abstract int DoDraw(DrawListViewSubItemEventArgs param, int callerID, DecoratorGetterID control);
    }
}
