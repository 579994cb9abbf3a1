/*
 * A Policy sub-item that draws a list of images in a row, each vertically centred in the cell. It
 * returns the x position after the last image.
 */
using System.Collections;
using System.Windows.Forms;
using MusicTag.Models;
using MusicTag.Mappers;
using MusicTagWinApp.Common;
using System.Drawing;

namespace MusicTagWinApp.Mocks
{
    class SchemaMock : Policy
    {
        private ArrayList customer;

        public SchemaMock()
        {
        }

        public SchemaMock(string key)
        {
            this.Text = key;
        }

        public SchemaMock(ArrayList value)
        {
            this.customer = value;
        }

        public ArrayList FillToken()
        {
            return this.customer;
        }

        public void ForgotToken(ArrayList last)
        {
            this.customer = last;
        }

        /// <summary>
        /// Each element is cast to Image, so any other type throws InvalidCastException. A null or
        /// empty list returns cfg_start unchanged. Example: a start of 0 and widths of 16 and 24
        /// draw the images at 0 and 18 and return 44.
        /// </summary>
        public override int DoDraw(DrawListViewSubItemEventArgs info, int cfg_start, Event rule)
        {
            if (FillToken() != null)
            {
                for (int i = 0; i < FillToken().Count; i++)
                {
                    Image image = (Image)FillToken()[i];
                    Rectangle rectangle = info.Bounds;
                    int y = rectangle.Y + rectangle.Height / 2 - image.Height / 2;
                    info.Graphics.DrawImage(image, cfg_start, y, image.Width, image.Height);
                    cfg_start += image.Width + 2;
                }
            }

            return cfg_start;
        }

    }
}
