/*
 * A sub-item that draws one of the two images held by its column's Bridge header, choosing between
 * them by a stored flag. StartQueue sets the flag and also stores its text through ValidateQueue.
 */
using System;
using MusicTagWinApp.Stubs;
using MusicTagWinApp.Common;

namespace MusicTagWinApp.Containers {
    class FactorySystemContainer : MusicTagWinApp.Stubs.Printer {
        bool prototype;

        public FactorySystemContainer()
        {
        }

        public bool CountQueue()
        {
            return prototype;
        }

        public void StartQueue(bool isident)
        {
            this.prototype = isident;
            this.ValidateQueue(isident.ToString());
        }

        public override int DoDraw(System.Windows.Forms.DrawListViewSubItemEventArgs config, int bHigh, MusicTagWinApp.Common.Attribute template)
        {
            System.Drawing.Image target;

            // The column passed in must be a Bridge, or this cast throws.
            Bridge bridge = (Bridge)template;
            // True picks the Bridge's SearchQueue image and false its SetupQueue image, and the
            // one picked must be non-null.
            if (CountQueue()) {
                target = bridge.SearchQueue();
            } else {
                target = bridge.SetupQueue();
            }
            int y = config.Bounds.Y + CompareAuthentication(config).Height / 2 - target.Height / 2;
            config.Graphics.DrawImage(target, bHigh, y, target.Width, target.Height);

            // Advances past the image plus a two-pixel gap for the next drawer.
            bHigh += target.Width + 2;
            return bHigh;
        }

        internal static System.Drawing.Rectangle CompareAuthentication(object args)
        {
            return ((System.Windows.Forms.DrawListViewSubItemEventArgs)args).Bounds;
        }
    }
}
