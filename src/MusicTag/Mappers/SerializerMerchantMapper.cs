/*
 * A sub-item that draws at most one image, vertically centred in the cell, and returns the x
 * position just past it.
 */
using MusicTagWinApp.Common;
using System.Windows.Forms;

namespace MusicTag.Mappers
{
    class SerializerMerchantMapper : Policy
    {
        private System.Drawing.Image m_Singleton;
        public SerializerMerchantMapper() : 	base()
        {

        }

        public SerializerMerchantMapper(string res) : base()
        {
            this.Text = res;
        }

        /// <summary>
        /// This constructor has no explicit base() call, but C# still runs the parameterless Policy
        /// constructor.
        /// </summary>
        public SerializerMerchantMapper(System.Drawing.Image res)
        {
            this.m_Singleton = res;
        }

        public System.Drawing.Image DefineToken()
        {
            return this.m_Singleton;
        }

        public void RateToken(System.Drawing.Image last)
        {
            this.m_Singleton = last;
        }

        /// <summary>
        /// With no image, nothing is drawn and the position is returned unchanged. Example: bounds
        /// Y=0, Height=24, a 20x16 image and x=50 give y=4 and return 72, which leaves a 2-pixel
        /// gap before the next item.
        /// </summary>
        public override int DoDraw(DrawListViewSubItemEventArgs item, int length_pred, Event dic)
        {
            System.Drawing.Image d = null;

            if (DefineToken() != null) {
                d = DefineToken();
                int y = item.Bounds.Y + item.Bounds.Height / 2 - d.Height / 2;
                item.Graphics.DrawImage(d, length_pred, y, d.Width, d.Height);
                length_pred += d.Width + 2;
            }
            return length_pred;
        }

        
    }
}
