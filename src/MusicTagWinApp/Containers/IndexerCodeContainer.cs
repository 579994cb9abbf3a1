/*
 * A list view column header that adds only a constructor setting the header text. It is the column
 * type that DoDraw receives.
 */
using System.Windows.Forms;


namespace MusicTagWinApp.Containers
{
    class IndexerCodeContainer : ColumnHeader
    {
        public IndexerCodeContainer()
        {
        }

        public IndexerCodeContainer(string info)
        {
            this.Text = info;
        }
    }
}
