/*
 * A sub-item that draws a list of images side by side, each centred vertically in the cell. DoDraw
 * starts at the x offset it receives, advances by each image's width plus two pixels, and returns
 * where the next drawer should begin.
 */
using System;

namespace MusicTagWinApp.Common {
    class Filter : MusicTagWinApp.Stubs.Printer {
        /// <summary>
        /// Every element must be a System.Drawing.Image, because any other type makes the cast in
        /// DoDraw throw.
        /// </summary>
        System.Collections.ArrayList pool;

        public Filter()
        {
        }

        public Filter(string info) : 
                this()
        {
            Text = info;
        }

        public Filter(System.Collections.ArrayList task) : 
                this()
        {
            pool = task;
        }

        public System.Collections.ArrayList InvokeQueue()
        {
            return pool;
        }

        public void LogoutQueue(System.Collections.ArrayList value)
        {
            pool = value;
        }

        public override int DoDraw(System.Windows.Forms.DrawListViewSubItemEventArgs i, int pol, Attribute dir)
        {
            int counter;

            if (InvokeQueue() != null) {
                for (counter = 0; counter < InvokeQueue().Count; counter++) {
                    System.Drawing.Image target;
                    int y;

                    target = (System.Drawing.Image)InvokeQueue()[counter];
                    y = i.Bounds.Y + i.Bounds.Height / 2 - VerifyAuthentication(target) / 2;
                    i.Graphics.DrawImage(target, pol, y, target.Width, target.Height);
                    // With images 16 and 24 wide starting at x=5, they are drawn at 5 and 23, and
                    // 49 is returned.
                    pol += target.Width + 2;
                }
            }
            return pol;
        }

        internal static int VerifyAuthentication(object image)
        {
            return ((System.Drawing.Image)image).Height;
        }
    }
}
