/*
 * A sub-item that holds a reference to one Control. ConnectObject sets it and VerifyObject reads
 * it back, and the sub-item draws nothing.
 */
using MusicTagWinApp.Lists;
using System.Windows.Forms;
using MusicTagWinApp.Containers;

namespace MusicTag.Polices
{
    class Reader : ConsumerItemList
    {
        private Control _Listener;

        public Reader()
        {

        }

        public Control VerifyObject()
        {
            return _Listener;
        }

        public void ConnectObject(Control item)
        {
            this._Listener = item;
        }

        /// <summary>
        /// Returns the incoming x position unchanged, so any sub-item drawn after this one starts
        /// where this one began.
        /// </summary>
        public override int DoDraw(DrawListViewSubItemEventArgs last, int indexOfvisitor, IndexerCodeContainer consumer)
        {
            return indexOfvisitor;
        }
    }
}
