/*
 * Draws a combo box's items by hand: each item supplies a text string, and two item subclasses can
 * also supply one image or a list of images to paint to the left of that text. The drawing routine
 * casts every entry in Items to the base item type, so only such objects may be added. The
 * highlight brush is stored through InsertObject and read back with StopObject; the drawing
 * routine paints a selected item's bounds with that field. The static helpers take a
 * DrawItemEventArgs typed as object and return its state, bounds or Graphics.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTagWinApp.Attributes
{
    internal class Publisher : ComboBox
    {
        /// <summary>
        /// Brush used to fill the bounds of a selected item; it stays null until InsertObject
        /// assigns one.
        /// </summary>
        private Brush borderItem = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Brush StopObject()
        {
            return borderItem;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InsertObject(Brush first)
        {
            borderItem = first;
        }

        /// <summary>
        /// Layout runs left to right with a cursor that starts 2 pixels inside the item bounds and
        /// moves past each image plus a 2-pixel gap. For an item at X=0 with one 16-pixel-wide
        /// image, the cursor goes from 2 to 20, and the text starts there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PushObject(object item, DrawItemEventArgs reg)
        {
            // Windows Forms can ask to draw with index -1 when there is no item to draw, and
            // reading Items[-1] would throw.
            if (reg.Index == -1)
                return;
            reg.DrawBackground();
            // A brush must have been set through InsertObject before a selected item is drawn,
            // because FillRectangle throws on a null brush.
            if ((ResolveBase(reg) & DrawItemState.Selected) != 0)
                reg.Graphics.FillRectangle(borderItem, CountBase(reg));
            // The cast throws InvalidCastException if any entry in Items is not a
            // ReponseAuthenticationRule.
            ReponseAuthenticationRule itemValue = (ReponseAuthenticationRule)this.Items[reg.Index];
            Rectangle bounds = reg.Bounds;
            int leftRight = bounds.X + 2;
            // GetType is compared exactly, so an object of a class derived from either subclass
            // matches neither branch and is drawn as text only.
            if (itemValue.GetType() == typeof(IssuerDispatcher))
            {
                IssuerDispatcher keyValue = (IssuerDispatcher)itemValue;
                if (keyValue.AwakeParser() != null)
                {
                    Image imagesh = keyValue.AwakeParser();
                    // Centres the image vertically, with a one-pixel downward nudge. With bounds
                    // Y=10, height 20 and an image 16 high: 10 + 10 - 8 + 1 = 13.
                    int imageY = bounds.Y + bounds.Height / 2 - imagesh.Height / 2 + 1;
                    reg.Graphics.DrawImage(imagesh, leftRight, imageY, imagesh.Width, imagesh.Height);
                    leftRight += imagesh.Width + 2;
                }
            }
            else if (itemValue.GetType() == typeof(PolicyConsumerWriter))
            {
                PolicyConsumerWriter recordValue = (PolicyConsumerWriter)itemValue;
                // A null list means no images; an empty list also draws nothing and leaves the
                // cursor where it was.
                if (recordValue.ListParser() != null)
                {
                    for (int i = 0; i < recordValue.ListParser().Count; i++)
                    {
                        // Each list element must be an Image, or this cast throws.
                        Image img = (Image)recordValue.ListParser()[i];
                        int imageWY = bounds.Y + bounds.Height / 2 - img.Height / 2 + 1;
                        ((Graphics)SetBase(reg)).DrawImage(img, leftRight, imageWY, img.Width, img.Height);
                        leftRight += img.Width + 2;
                    }
                }
            }
            // Centres the text with integer division. With Y=10, height 20 and a font 13 high: 10
            // + 10 - 6 = 14.
            int dtspY = bounds.Y + bounds.Height / 2 - reg.Font.Height / 2;
            // Draws with the control's foreground colour supplied in the event data, at the cursor
            // left after any images.
            reg.Graphics.DrawString(itemValue.PatchParser(), reg.Font, new SolidBrush(reg.ForeColor), leftRight, dtspY);
            reg.DrawFocusRectangle();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FindBase()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DisableBase()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DrawItemState ResolveBase(object args)
        {
            return ((DrawItemEventArgs)args).State;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Rectangle CountBase(object args)
        {
            return ((DrawItemEventArgs)args).Bounds;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SetBase(object args)
        {
            return ((DrawItemEventArgs)args).Graphics;
        }

        /// <summary>
        /// Base item: holds two strings. The first is the drawn label and also the ToString result,
        /// so any code that shows items through ToString gets the same text. The drawing routine
        /// here does not read the second string, which is kept through MapParser and MoveParser.
        /// </summary>
        public class ReponseAuthenticationRule
        {
            private string helperDispatcher;
            private string tokenDispatcher;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string PatchParser()
            {
                return helperDispatcher;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void PopParser(string item)
            {
                helperDispatcher = item;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string MoveParser()
            {
                return tokenDispatcher;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void MapParser(string value)
            {
                tokenDispatcher = value;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return helperDispatcher;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AddConnection()
            {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StartConnection()
            {
                return false;
            }
        }

        /// <summary>
        /// Item with a single optional image. Each constructor sets only the text or only the
        /// image; the other must be set through PopParser or GetParser.
        /// </summary>
        public class IssuerDispatcher : ReponseAuthenticationRule
        {
            /// <summary>
            /// Image drawn at its own width and height before the text; a null image gives a
            /// text-only row.
            /// </summary>
            private Image wrapperDispatcher;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public IssuerDispatcher() { }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public IssuerDispatcher(string reference)
            {
                PopParser(reference);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public IssuerDispatcher(Image param)
            {
                this.wrapperDispatcher = param;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Image AwakeParser()
            {
                return wrapperDispatcher;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void GetParser(Image image)
            {
                wrapperDispatcher = image;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ChangeConnection()
            {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ExcludeConnection()
            {
                return false;
            }
        }

        /// <summary>
        /// Item with an optional list of images, drawn in list order before the text.
        /// </summary>
        public class PolicyConsumerWriter : ReponseAuthenticationRule
        {
            /// <summary>
            /// Untyped list; the drawing routine casts each element to Image.
            /// </summary>
            private ArrayList globalDispatcher;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PolicyConsumerWriter() { }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PolicyConsumerWriter(string ident)
            {
                PopParser(ident);
            }
            
            /// <summary>
            /// Stores the given list itself without copying it, so later changes to that list show
            /// up the next time the item is drawn.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PolicyConsumerWriter(ArrayList images)
            {
                globalDispatcher = images;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ArrayList ListParser()
            {
                return globalDispatcher;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void InterruptParser(ArrayList info)
            {
                globalDispatcher = info;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RevertConnection()
            {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool SortDic()
            {
                return false;
            }
        }
    }
}
