/*
 * Draws combo box items that each carry display text, with an optional single image or list of
 * images shown before the text. Each item is a RoleMerchantMapper, or one of its two subclasses
 * that add the image data. The method taking DrawItemEventArgs paints the row background and fills
 * a selected row with the brush set through MapToken. It then draws any images left to right and
 * writes the text after them. Small static helpers wrap the casts and Graphics calls used while
 * drawing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Windows.Forms;

namespace MusicTag.Listeners
{
    partial class DatabaseListListener : ComboBox
    {
        public partial class RoleMerchantMapper
        {
            /// <summary>
            /// Display text, returned by both ReflectMapping and ToString and drawn as the item's
            /// label.
            /// </summary>
            private string m_WriterMerchant;

            /// <summary>
            /// Second string, stored by CallMapping and read by CancelMapping; the draw code never
            /// uses it.
            /// </summary>
            private string _StrategyMerchant;

            public RoleMerchantMapper()
            {
                // Both strings start empty rather than null, so ToString and drawing always get a
                // string.
                m_WriterMerchant = "";
                _StrategyMerchant = "";
                CancelField(this);
            }

            public string ReflectMapping()
            {
                return m_WriterMerchant;
            }

            public void PostMapping(string spec)
            {
                m_WriterMerchant = spec;
            }

            public string CancelMapping()
            {
                return _StrategyMerchant;
            }

            public void CallMapping(string instance)
            {
                _StrategyMerchant = instance;
            }

            public override string ToString()
            {
                return m_WriterMerchant;
            }

            static internal bool InitField()
            {
                return true;
            }
            static internal bool AddField()
            {
                return false;
            }
        }

        /// <summary>
        /// Item variant with one optional image drawn before the text.
        /// </summary>
        public class HelperMerchant : RoleMerchantMapper
        {
            private Image requestMerchant;

            public HelperMerchant() { }

            public HelperMerchant(string param)
            {
                PostMapping(param);
            }
            public HelperMerchant(Image value)
            {
                requestMerchant = value;
            }

            public Image RemoveMapping()
            {
                return requestMerchant;
            }

            public void ManageMapping(Image first)
            {
                requestMerchant = first;
            }

            static internal bool DefineField()
            {
                return true;
            }
            static internal bool CompareField()
            {
                return false;
            }
        }

        /// <summary>
        /// Item variant whose list elements are drawn as images, in list order, before the text.
        /// </summary>
        public class ProcessMerchant : RoleMerchantMapper
        {
            /// <summary>
            /// Every element must be an Image, because the draw code casts each one.
            /// </summary>
            private ArrayList m_PrototypeMerchant;

            public ProcessMerchant() { }
            public ProcessMerchant(string value)
            {
                PostMapping(value);
            }
            public ProcessMerchant(ArrayList param)
            {
                m_PrototypeMerchant = param;
            }

            public ArrayList PrepareMapping()
            {
                return m_PrototypeMerchant;
            }

            public void MoveMapping(ArrayList item)
            {
                m_PrototypeMerchant = item;
            }

            static internal bool CustomizeField()
            {
                return true;
            }
            static internal bool LogoutField()
            {
                return false;
            }
        }

        /// <summary>
        /// Brush that fills the row of a selected item; read by AssetToken and set by MapToken.
        /// </summary>
        private Brush _Database;

        public Brush AssetToken()
        {
            return _Database;
        }

        public void MapToken(Brush param)
        {
            _Database = param;
        }

        private void CollectToken(object param, DrawItemEventArgs second)
        {
            // An index of -1 means there is no item to draw, so nothing is painted.
            if (second.Index == -1)
            {
                return;
            }
            // The background is painted first so that the selection fill, images and text land on
            // top of it.
            LogoutModel(second);
            if ((second.State & DrawItemState.Selected) != 0)
            {
                ChangeModel(TestModel(second), _Database, MapModel(second));
            }
            // Every entry in Items must be a RoleMerchantMapper, or this cast throws.
            RoleMerchantMapper x = (RoleMerchantMapper)this.Items[second.Index];
            Rectangle bounds = second.Bounds;
            // cur_x is the running left edge: it starts 2 pixels in and advances by each image's
            // width plus 2.
            int cur_x = bounds.X + 2;
            // Exact type comparison, so a further subclass of either variant matches neither
            // branch and draws only its text.
            if (x.GetType() == typeof(HelperMerchant))
            {
                Image image = ((HelperMerchant)x).RemoveMapping();
                if (image != null)
                {
                    // Centres the image vertically: with bounds Y 10, height 20 and image height
                    // 16, this gives 10 + 10 - 8 + 1 = 13.
                    int cury = bounds.Y + bounds.Height / 2 - image.Height / 2 + 1;
                    ExcludeModel(second.Graphics, image, cur_x, cury, OrderModel(image), SearchModel(image));
                    cur_x += image.Width + 2;
                }
            }
            else if (x.GetType() == typeof(ProcessMerchant))
            {
                ProcessMerchant pp = (ProcessMerchant)x;
                // A null list draws no images, and the text then starts at the initial offset.
                if (pp.PrepareMapping() != null)
                {
                    for (int i = 0; i < pp.PrepareMapping().Count; i++)
                    {
                        Image receiver = (Image)pp.PrepareMapping()[i];
                        int curY = bounds.Y + bounds.Height / 2 - receiver.Height / 2 + 1;
                        second.Graphics.DrawImage(receiver, cur_x, curY, receiver.Width, receiver.Height);
                        cur_x += receiver.Width + 2;
                    }
                }
            }
            // The text is centred on the font height and starts after the last image drawn.
            int y = bounds.Y + bounds.Height / 2 - second.Font.Height / 2;
            // A new SolidBrush in the item's foreground colour is created on each draw.
            second.Graphics.DrawString(x.ReflectMapping(), second.Font, new SolidBrush(second.ForeColor), cur_x, y);
            second.DrawFocusRectangle();
        }

        static internal void CustomizeModel(object a, DrawMode b)
        {
            ((ComboBox)a).DrawMode = b;
        }
        static internal bool DefineModel()
        {
            return true;
        }
        static internal bool CompareModel()
        {
            return false;
        }
        static internal void LogoutModel(object a)
        {
            ((DrawItemEventArgs)a).DrawBackground();
        }
        static internal object TestModel(object a)
        {
            return ((DrawItemEventArgs)a).Graphics;
        }
        static internal Rectangle MapModel(object a)
        {
            return ((DrawItemEventArgs)a).Bounds;
        }
        static internal void ChangeModel(object a, object b, Rectangle c)
        {
            ((Graphics)a).FillRectangle((Brush)b, c);
        }
        static internal int OrderModel(object a)
        {
            return ((Image)a).Width;
        }
        static internal int SearchModel(object a)
        {
            return ((Image)a).Height;
        }
        /// <summary>
        /// Draws image b at (c, e) scaled to width f and height h; the caller passes the image's
        /// own size, so the image is not resized.
        /// </summary>
        static internal void ExcludeModel(object a, object b, int c, int e, int f, int h)
        {
            ((Graphics)a).DrawImage((Image)b, c, e, f, h);
        }
    }
}
