/*
 * A sub-item that holds an ArrayList of images and draws them left to right from the given x
 * position, each centred vertically. It returns the x where the next drawing should start.
 */
using MusicTagWinApp.Containers;
using MusicTagWinApp.Lists;
using System.Collections;
using System.Windows.Forms;

namespace MusicTag.Templates
{
    class Indexer : ConsumerItemList
    {
        private ArrayList m_Process;

        public Indexer()
        {
        }

        public Indexer(string param)
        {
            this.Text = param;
        }

        /// <summary>
        /// Keeps the caller's list reference itself, so later changes to that list show up in the
        /// next draw.
        /// </summary>
        public Indexer(ArrayList last)
        {
            this.m_Process = last;
        }

        public ArrayList RestartObject()
        {
            return this.m_Process;
        }

        public void QueryObject(ArrayList param)
        {
            this.m_Process = param;
        }

        public override int DoDraw(DrawListViewSubItemEventArgs i, int version_attr, IndexerCodeContainer comp)
        {
            if (true)
            {
                // A null list draws nothing and returns the position unchanged. An empty list has
                // the same result.
                if (RestartObject() != null)
                {
                    for (int loop = 0; loop < RestartObject().Count; loop++)
                    {
                        // Each element is cast to Image, so an element of any other type throws
                        // InvalidCastException.
                        System.Drawing.Image image = (System.Drawing.Image)RestartObject()[loop];

                        int y = i.Bounds.Y + (i.Bounds.Height / 2) - (image.Height / 2);
                        i.Graphics.DrawImage(image, version_attr, y, image.Width, image.Height);
                        // For images 16 and 24 pixels wide starting at x 10, the second image is
                        // drawn at 28 and 54 is returned.
                        version_attr += image.Width + 2;
                    }
                }
            }

            return version_attr;
        }
    }
}
