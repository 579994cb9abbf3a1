/*
 * A sub-item that draws one of two images held by the column's Object header. A stored flag picks
 * which image is drawn, and the horizontal draw position is moved past it.
 */
using MusicTag.Mappers;
using MusicTagWinApp.Common;
using System;
using System.Windows.Forms;

namespace MusicTag.Descriptors
{
    class ProccesorContainerDescriptor : Policy
    {
        Boolean m_Code;

        public ProccesorContainerDescriptor()
        {
        }

        public bool LogoutToken()
        {
            return this.m_Code;
        }

        /// <summary>
        /// Also writes the flag's text form, "True" or "False", into the base Policy string, so
        /// CalcToken reflects the flag.
        /// </summary>
        public void ResolveToken(bool evaluatetask)
        {
            this.m_Code = evaluatetask;
            CheckToken(evaluatetask.ToString());
        }

        /// <summary>
        /// The cast throws InvalidCastException if the column is not an Object. Example: bounds
        /// Y=10, Height=20, a 16x16 image and x=100 give y=12 and return 118.
        /// </summary>
        public override int DoDraw(DrawListViewSubItemEventArgs setup, int previous_b, Event control)
        {
            MusicTagWinApp.Common.Object o = null;
            System.Drawing.Image i = null;
            o = (MusicTagWinApp.Common.Object)control;
            if (LogoutToken())
                i = o.RunToken();
            else
                i = o.ConcatToken();
            int y = setup.Bounds.Y + setup.Bounds.Height / 2 - i.Height / 2;
            setup.Graphics.DrawImage(i, previous_b, y, i.Width, i.Height);
            previous_b += i.Width + 2;
            return previous_b;
        }
    }
}
