/*
 * A sub-item that keeps a boolean and uses it to choose which of two images from its column to
 * draw. After drawing, it moves the horizontal drawing position past the image.
 */
using MusicTagWinApp.Containers;
using MusicTagWinApp.Lists;
using System.Windows.Forms;

namespace MusicTag.Records
{
    class QueuePropertyRecord : ConsumerItemList
    {
        private bool m_Order;

        public QueuePropertyRecord()
        {
        }

        public bool CountObject()
        {
            return this.m_Order;
        }

        /// <summary>
        /// Stores the flag and also records its text form through CloneObject, so PublishObject
        /// then returns "True" or "False".
        /// </summary>
        public void EnableObject(bool isparam)
        {
            this.m_Order = isparam;
            CloneObject(isparam.ToString());
        }

        public override int DoDraw(DrawListViewSubItemEventArgs first, int pred_Position, IndexerCodeContainer temp)
        {
            if (true)
            {
                // The cast throws InvalidCastException unless the column passed in is a
                // ProcessCodeContainer.
                ProcessCodeContainer container = (ProcessCodeContainer)temp;
                System.Drawing.Image image;

                // True selects the image from LogoutObject and false selects the one from
                // CheckObject.
                if (CountObject())
                {
                    image = container.LogoutObject();
                }
                else
                {
                    image = container.CheckObject();
                }
                // Centres the image vertically. With bounds Y 100, height 20 and a 16-pixel-high
                // image, y is 100 + 10 - 8 = 102.
                int y = first.Bounds.Y + (first.Bounds.Height / 2) - (image.Height / 2);
                first.Graphics.DrawImage(image, pred_Position, y, image.Width, image.Height);
                // The next sub-item starts past this image plus a 2-pixel gap.
                pred_Position += image.Width + 2;
            }

            return pred_Position;
        }
    }
}
