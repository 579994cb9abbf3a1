/*
 * Draws a list-view subitem as a horizontal row of images taken from an ArrayList, which is
 * supplied by a constructor or by CallVal and read back through ForgotVal. DoDraw starts at the x
 * offset it is given and centers each image vertically in the cell. It returns the offset just
 * past the last image, so a caller can chain more drawing after it.
 */
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTag.Bridges
{
    class DescriptorAlgoBridge : CreatorPrinterConsumer
    {
        private ArrayList _Product;
        public DescriptorAlgoBridge() : base()
        {

        }
        public DescriptorAlgoBridge(string instance)
        {
            this.Text = instance;
        }
        public DescriptorAlgoBridge(ArrayList res) : base()
        {
            this._Product = res;
        }
        public ArrayList ForgotVal() { return this._Product; }
        public void CallVal(ArrayList setup)
        {
            this._Product = setup;
        }
        

        public override int DoDraw(DrawListViewSubItemEventArgs config, int attrID, DecoratorGetterID comp)
        {
            // A null list draws nothing and returns the offset unchanged.
            if (this.ForgotVal() != null)
            {
                int value_ = 0;
                for (; value_ < this.ForgotVal().Count; value_++)
                {
                    // Each element must be an Image, or the cast throws InvalidCastException.
                    Image value2 = (Image)this.ForgotVal()[value_];
                    int top = (config).Bounds.Y + (config).Bounds.Height / 2 - value2.Height / 2;
                    config.Graphics.DrawImage(value2, attrID, top, value2.Width, value2.Height);
                    // Each image moves the offset by its width plus a 2-pixel gap: two 16-wide
                    // images starting at x=10 return 46.
                    attrID += value2.Width + 2;
                }
            }
            return attrID;
        }
    }
}
