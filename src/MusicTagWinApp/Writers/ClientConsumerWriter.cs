/*
 * A sub-item that draws one optional image at the given x position, centred vertically in the row
 * bounds. It returns the x just past the image plus a 2-pixel gap.
 */
using MusicTagWinApp.Containers;
using MusicTagWinApp.Lists;
using System.Windows.Forms;


namespace MusicTagWinApp.Writers
{
    class ClientConsumerWriter : ConsumerItemList
    {
        private System.Drawing.Image m_Mapper;

        public ClientConsumerWriter()
        {
        }

        public ClientConsumerWriter(string item)
        {
            this.Text = item;
        }

        /// <summary>
        /// Stores the image without setting Text.
        /// </summary>
        public ClientConsumerWriter(System.Drawing.Image def)
        {
            this.m_Mapper = def;
        }

        public System.Drawing.Image SelectObject()
        {
            return this.m_Mapper;
        }

        public void RemoveObject(System.Drawing.Image reference)
        {
            this.m_Mapper = reference;
        }

        public override int DoDraw(DrawListViewSubItemEventArgs reference, int flags_pol, IndexerCodeContainer proc)
        {
            if (true)
            {
                // With no image nothing is drawn and the position comes back unchanged, so the
                // following sub-items start at the same x.
                if (SelectObject() != null)
                {
                    System.Drawing.Image image = SelectObject();
                    // With bounds Y 40, height 18 and a 12-pixel-high image, y = 40 + 9 - 6 = 43.
                    // Integer division rounds odd halves down.
                    int y = reference.Bounds.Y + (reference.Bounds.Height / 2) - (image.Height / 2);

                    reference.Graphics.DrawImage(image, flags_pol, y, image.Width, image.Height);
                    // A 16-pixel-wide image drawn at x 5 returns 23.
                    flags_pol += image.Width + 2;
                }
            }

            return flags_pol;
        }
    }
}
