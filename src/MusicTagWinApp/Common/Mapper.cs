/*
 * A Policy sub-item that draws nothing. DoDraw returns the incoming position, so the next sub-item
 * starts where this one would have.
 */
using MusicTag.Mappers;
using System.Windows.Forms;

namespace MusicTagWinApp.Common
{
    class Mapper : Policy
    {
        public Mapper()
        {

        }

        public Mapper(string reference)
        {
            this.Text = reference;
        }

        public override int DoDraw(DrawListViewSubItemEventArgs setup, int size_col, Event res)
        {
            return size_col;
        }
    }
}
