/*
 * A sub-item that draws one optional image, centred vertically in the cell, at the x offset it is
 * given. DoDraw returns that offset moved past the image plus a two-pixel gap, or unchanged when
 * no image is set, so several drawers can be chained along one row.
 */
using System;

namespace MusicTag.Services {
    class ComparatorGlobalService : MusicTagWinApp.Stubs.Printer {
        System.Drawing.Image strategy;

        public ComparatorGlobalService()
        {
        }

        public ComparatorGlobalService(string init) : 
                this()
        {
            Text = init;
        }

        public ComparatorGlobalService(System.Drawing.Image last) : 
                this()
        {
            strategy = last;
        }

        public System.Drawing.Image TestQueue()
        {
            return this.strategy;
        }

        public void CancelQueue(System.Drawing.Image reference)
        {
            strategy = reference;
        }

        public override int DoDraw(System.Windows.Forms.DrawListViewSubItemEventArgs instance, int ivk_X, MusicTagWinApp.Common.Attribute consumer)
        {
            // With no image, nothing is drawn and x stays as passed in.
            if (this.TestQueue() != null) {
                System.Drawing.Image target;
                int y;

                target = TestQueue();
                // Centres the image: with bounds Y=10 and Height=20 and an image 16 high, y = 10 +
                // 10 - 8 = 12.
                y = instance.Bounds.Y + instance.Bounds.Height / 2 - target.Height / 2;
                InterruptAuthentication(instance.Graphics, target, ivk_X, y, target.Width, target.Height);

                ivk_X += target.Width + 2;
            }
            return ivk_X;
        }

        internal static void InterruptAuthentication(object graphics, object image, int x, int y, int width, int height)
        {
            ((System.Drawing.Graphics)graphics).DrawImage((System.Drawing.Image)image, x, y, width, height);
        }
    }
}
