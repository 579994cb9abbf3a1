/*
 * A column header base class. The string constructor calls ConcatModel before it sets the header
 * text.
 */
using System.Windows.Forms;

namespace MusicTagWinApp.Common
{
    partial class Event : ColumnHeader
    {
        public Event()
        {
        }

        public Event(string init)
        {
            ConcatModel(this);
            this.Text = init;
        }
    }
}
