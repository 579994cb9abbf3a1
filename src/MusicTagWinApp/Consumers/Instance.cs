/*
 * Draws a combo box whose entries can show one picture or a row of pictures before their caption.
 * The constructor switches the control to fixed-height owner drawing and hooks OnDrawItem, which
 * paints each row from the item object stored in Items. Those objects are the nested item classes:
 * a base class with a caption and a separate value, a subclass with one image and a subclass with
 * a list of images. The fill brush for selected rows is shared state: ComputeInstance reads it,
 * DestroyInstance replaces it, and every repaint uses it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTagWinApp.Consumers
{
    class Instance : ComboBox
    {
        /// <summary>
        /// Starts as the system highlight brush; after DestroyInstance swaps it, the new brush is
        /// used from the next repaint.
        /// </summary>
        private Brush _highlightBrush;

        public Instance()
        {
            _highlightBrush = SystemBrushes.Highlight;

            // OwnerDrawFixed gives every row the same height, so OnDrawItem only centres content
            // inside e.Bounds and never measures items.
            DrawMode = DrawMode.OwnerDrawFixed;

            this.DrawItem += OnDrawItem;
        }

        public Brush ComputeInstance()
        {
            return (_highlightBrush);
        }
        public void DestroyInstance(Brush brush)
        {
            _highlightBrush = brush;
        }

        private void OnDrawItem(Object sender, DrawItemEventArgs e)
        {
            // Index -1 means there is no item to paint, so nothing is drawn, not even the
            // background.
            if (e.Index == -1) return;

            e.DrawBackground();

            //highlight the background when selected
            if ((e.State & DrawItemState.Selected) != 0)
            {
                e.Graphics.FillRectangle(_highlightBrush, e.Bounds);
            }

            // Every entry in Items must be the base item class or one of its subclasses, or this
            // cast throws.
            IteratorSchemaBridge item = (IteratorSchemaBridge)Items[e.Index];

            Rectangle bounds = e.Bounds;
            // Running x position: it starts 2 pixels in and moves past each drawn image plus a
            // 2-pixel gap, so the text lands after the pictures.
            int left_loc = bounds.X + 2;
            int top_loc;

            // The type check is exact, so a further subclass of either image item is drawn as text
            // only.
            if (item.GetType() == typeof(PredicateValueClass))
            {
                //draw the image defined in the PredicateValueClass
                PredicateValueClass imageItem = (PredicateValueClass)item;
                if (imageItem.InsertVisitor() != null)
                {
                    Image img = imageItem.InsertVisitor();
                    // Centres the image vertically and nudges it one pixel down; for Y 10, height
                    // 20 and a 16-pixel image, 10 + 10 - 8 + 1 = 13.
                    int imgY = bounds.Y + (bounds.Height / 2) - (img.Height / 2) + 1;
                    e.Graphics.DrawImage(img, left_loc, imgY, img.Width, img.Height);
                    left_loc += (img.Width + 2);
                }
            }
            else if (item.GetType() == typeof(RulesDic))
            {
                //draw the images defined in the RulesDic ArrayList
                RulesDic imagesItem = (RulesDic)item;
                if (imagesItem.PatchVisitor() != null)
                {
                    for (int i = 0; i < imagesItem.PatchVisitor().Count; i++)
                    {
                        // Each list entry is cast to Image, so the list may hold only images.
                        Image img = (Image)imagesItem.PatchVisitor()[i];
                        int imgY = bounds.Y + (bounds.Height / 2) - (img.Height / 2) + 1;
                        e.Graphics.DrawImage(img, left_loc, imgY, img.Width, img.Height);
                        left_loc += (img.Width + 2);
                    }
                }
            }

            // Centres the text by font height the same way as the images, but without the
            // one-pixel nudge.
            top_loc = bounds.Y + bounds.Height / 2 - e.Font.Height / 2;

            //draw the text
            using (SolidBrush textBrush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(item.AssetVisitor(), e.Font,
                    textBrush, left_loc, top_loc);
            }

            e.DrawFocusRectangle();
        }

        // base item: display text and value
        public class IteratorSchemaBridge
        {
            private String _text = "";
            private String _value = "";

            public IteratorSchemaBridge() { }
            /// <summary>
            /// The value stays empty unless CheckVisitor sets it; drawing uses only the caption.
            /// </summary>
            public IteratorSchemaBridge(String text) => _text = text;

            public String AssetVisitor() => _text;
            public void TestVisitor(string text) => _text = text;

            public String DisableVisitor() => (_value);
            public void CheckVisitor(String value) => _value = value;

            /// <summary>
            /// Returning the caption means the item shows its caption wherever it is turned into a
            /// string.
            /// </summary>
            public override string ToString() => (_text);
        }

        // item with a single image
        public class PredicateValueClass : IteratorSchemaBridge
        {
            private Image _image;

            public PredicateValueClass() { }
            public PredicateValueClass(String text) => TestVisitor(text);
            public PredicateValueClass(Image image) => _image = image;
            public PredicateValueClass(String text, Image image)
            {
                TestVisitor(text);
                _image = image;
            }
            /// <summary>
            /// Leaves the caption empty, so only the image is drawn.
            /// </summary>
            public PredicateValueClass(Image image, String value)
            {
                _image = image;
                CheckVisitor(value);
            }
            public PredicateValueClass(String text, Image image, String value)
            {
                TestVisitor(text);
                _image = image;
                CheckVisitor(value);
            }

            public Image InsertVisitor() => _image;
            public void ReflectVisitor(Image image) => _image = image;
        }

        public class RulesDic : IteratorSchemaBridge
        {
            private ArrayList _images;

            public RulesDic() { }
            public RulesDic(String text) => TestVisitor(text);
            public RulesDic(ArrayList images) => _images = images;
            public RulesDic(String text, ArrayList images)
            {
                TestVisitor(text);
                _images = images;
            }
            public RulesDic(ArrayList images, String value)
            {
                _images = images;
                CheckVisitor(value);
            }
            public RulesDic(String text, ArrayList images, String value)
            {
                TestVisitor(text);
                _images = images;
                CheckVisitor(value);
            }

            public ArrayList PatchVisitor() => _images;
            public void MapVisitor(ArrayList images) => _images = images;
        }
    }
}
