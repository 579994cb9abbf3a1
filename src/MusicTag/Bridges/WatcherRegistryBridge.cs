/*
 * Draws each ComboBox item itself, as a row of zero or more images followed by a text, with the
 * item's type choosing the images. Items are InvocationTagListener objects, or one of its two
 * subclasses, which add a single Image or an ArrayList of images. UpdateQueue has the shape of a
 * DrawItem handler: it reads the item at the event's index and paints, in order, the background,
 * the selection fill, the images and then the text. The selection brush is shared state set
 * through ReflectQueue, and the static helpers do the casts and property reads the drawing needs.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Wed = System.Windows.Forms;
namespace MusicTag.Bridges
{
    class WatcherRegistryBridge : ComboBox
    {
        /// <summary>
        /// Holds a list whose entries UpdateQueue casts to Image one by one, so every entry must be
        /// an Image.
        /// </summary>
        public class ComparatorDescriptorAdapter : InvocationTagListener 
        {
            public ComparatorDescriptorAdapter(){}
            public ComparatorDescriptorAdapter(string i) { PatchError(i); }
            public ComparatorDescriptorAdapter(System.Collections.ArrayList img) {
            AccessorHolder = img;}
            System.Collections.ArrayList AccessorHolder;
            public System.Collections.ArrayList MoveError() { return AccessorHolder; }
            public void CalculateError(System.Collections.ArrayList images) { AccessorHolder = images; }

            internal static bool ViewVal() => true;
            internal static bool CheckVal() => false;
}
        /// <summary>
        /// Base item: WatcherGroup is the drawn text and also what ToString returns; HandlerNode is
        /// stored and read back but plays no part in drawing.
        /// </summary>
        public class InvocationTagListener
        {
            string WatcherGroup;
            string HandlerNode;
            public String ComputeError()
            {
                return WatcherGroup;
            }
            public void PatchError(String reference)
            {
                WatcherGroup = reference;
            }
            public String CollectError()
            {
                return HandlerNode;
            }
            public void ForgotError(String res)
            {
                HandlerNode = res;
            }
            public override String ToString()
            {
                return WatcherGroup;
            }

            internal static bool WriteVal() => true;
            internal static bool SetVal() => false;
}
        /// <summary>
        /// Holds one optional image; when it is null the item is drawn as text only.
        /// </summary>
        public class CollectionAccountComp : InvocationTagListener
        {
            public CollectionAccountComp() { }
            public CollectionAccountComp(String spec) { PatchError(spec); }
            public CollectionAccountComp(System.Drawing.Image img) { watcherGroup = img; }

            System.Drawing.Image watcherGroup;
            public Image SetError() { return watcherGroup; }
            public void FillError(Image ident) { watcherGroup = ident; }

            internal static bool OrderVal() => true;
            internal static bool RateVal() => false;
}

        
        /// <summary>
        /// Fill for the selected item's bounds; it must be set through ReflectQueue before a
        /// selected item is drawn.
        /// </summary>
        Brush _Registry;
        public Brush RestartQueue() { return _Registry; }
        public void ReflectQueue(Brush brush) { _Registry = brush; }
        private void UpdateQueue(object last, DrawItemEventArgs col)
        {
            // An index of -1 means there is no item to paint, so the method stops before touching
            // Items.
            if (CreateDispatcher(col) == -1)
            {
                return;
            }
            col.DrawBackground();
            // Filled after DrawBackground, so the selection brush covers the default highlight.
            if ((col.State & DrawItemState.Selected) != Wed.DrawItemState.None)
            {
                col.Graphics.FillRectangle(_Registry, col.Bounds);
            }
            InvocationTagListener setSlot = (InvocationTagListener)Items[col.Index];
            Rectangle activeProps = col.Bounds;
            // Horizontal cursor that starts 2 px inside the left edge and advances by each image's
            // width plus 2, so the text lands after the last image.
            int rectCalls = activeProps.X + 2;
            // Exact type comparison, so a further subclass of either type is drawn as text only.
            if (setSlot.GetType() == typeof(CollectionAccountComp))
            {
                CollectionAccountComp registrationMarker = (CollectionAccountComp)setSlot;
                var setMarker = registrationMarker.SetError();
                if (setMarker != null)
                {
                    Image locationProxy = (Image)setMarker;
                    // Centres the image vertically: with Y=20, Height=18 and an image 16 high, it
                    // is drawn at 20+9-8+1=22.
                    var callValue = activeProps.Y + activeProps.Height / 2 - FlushDispatcher(locationProxy) / 2 + 1;
                    col.Graphics.DrawImage(locationProxy, rectCalls, callValue, locationProxy.Width, locationProxy.Height);
                    rectCalls += locationProxy.Width + 2;
                }
            }
            else if (setSlot.GetType() == typeof(ComparatorDescriptorAdapter))
            {
                ComparatorDescriptorAdapter vendorMap = (ComparatorDescriptorAdapter)setSlot;
                // A null list skips the image loop, leaving only the text.
                if (FillDispatcher(vendorMap) != null)
                {
                    for (int iter = 0; iter < vendorMap.MoveError().Count; iter++)
                    {
                        Image itemMap = (Image)vendorMap.MoveError()[iter];
                        var rectPops = activeProps.Y + activeProps.Height / 2 - FlushDispatcher(itemMap) / 2 + 1;
                        col.Graphics.DrawImage(itemMap, rectCalls, rectPops, itemMap.Width, itemMap.Height);
                        rectCalls += itemMap.Width + 2;
                    }
                }
            }
            // Centres the text the same way: with Y=20, Height=18 and a font 14 high, it is drawn
            // at 20+9-7=22.
            var adaptValue = activeProps.Y + activeProps.Height / 2 - col.Font.Height / 2;
            // The text colour follows the event's ForeColor, so it changes with the selection
            // state.
            col.Graphics.DrawString((string)CalculateDispatcher(setSlot), col.Font, new SolidBrush(DeleteDispatcher(col)), rectCalls, adaptValue);
            col.DrawFocusRectangle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConnectDispatcher() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReflectDispatcher() => false;

        /// <summary>
        /// Each helper casts its argument and throws InvalidCastException when given another type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CreateDispatcher(object args) => ((DrawItemEventArgs)args).Index;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FlushDispatcher(object image) => ((Image)image).Height;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillDispatcher(object item) => ((ComparatorDescriptorAdapter)item).MoveError();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateDispatcher(object item) => ((InvocationTagListener)item).ComputeError();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color DeleteDispatcher(object args) => ((DrawItemEventArgs)args).ForeColor;

}
}
