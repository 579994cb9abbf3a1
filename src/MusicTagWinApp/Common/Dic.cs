/*
 * Draws a subitem as a single image at the x offset it is given, centered vertically in the cell.
 * The image comes from the constructor or from RateVal. With no image, DoDraw draws nothing and
 * returns the offset unchanged; otherwise it returns the offset past the image plus a 2-pixel gap.
 */
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;
using System.Drawing;
using System.Windows.Forms;
namespace MusicTagWinApp.Common
{
    class Dic : CreatorPrinterConsumer
    {
        private Image m_Indexer;
        public Dic() : base()
        {

        }

        public Dic(string last)
        {
            this.Text = last;
        }

        public Dic(Image first)
        {
            this.m_Indexer = first;
        }
        public Image FillVal() { return this.m_Indexer; }
        public void RateVal(Image param)
        {
            this.m_Indexer = param;
        }

        public override int DoDraw(DrawListViewSubItemEventArgs param, int version_attr, DecoratorGetterID field)
        {
            if (this.FillVal() != null)
            {
                Image icon1 = this.FillVal();
                // Integer centering example: cell Y=20, height 30, image height 16 gives top = 20
                // + 15 - 8 = 27.
                int top = param.Bounds.Y + param.Bounds.Height / 2 - icon1.Height / 2;
                param.Graphics.DrawImage(icon1, version_attr, top, icon1.Width, icon1.Height);
                version_attr += icon1.Width + 2;
            }
            return version_attr;
        }
    }

}
