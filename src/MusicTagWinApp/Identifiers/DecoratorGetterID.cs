/*
 * A list-view column header, titled at construction if a string is given, that custom subitems
 * receive in DoDraw.
 */
using System.Windows.Forms;
namespace MusicTagWinApp.Identifiers
{
    class DecoratorGetterID : ColumnHeader
    {
        public DecoratorGetterID() : base()
        {
        }

        public DecoratorGetterID(string ident) : base()
        {
            this.Text = ident;
        }
    }
}
