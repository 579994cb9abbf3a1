/*
 * Draws the rows of a ComboBox subclass by hand. PrepareVal paints each row's background, fills
 * selected rows with a stored brush, draws zero, one or several images, and then draws the row's
 * text. The nested classes carry the row data. InfoInitializer holds the text,
 * CandidateTokenizerWriter adds one image, and ComparatorOrderAdapter adds a list of images. The
 * static helpers cast their object argument back to event arguments or items for the drawing code.
 * The brush must be set with SetVal before any selected row is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.CompilerServices;

namespace MusicTag.Maps
{
    partial class BaseRulesMap : ComboBox
    {
        /// <summary>
        /// Brush that fills the bounds of a selected row; it stays null until SetVal assigns it.
        /// </summary>
        private Brush authentication;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Brush MoveVal()
        {
            return this.authentication;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVal(Brush instance)
        {
            this.authentication = instance;
        }

        /// <summary>
        /// Paints one row from its DrawItemEventArgs, using the row's item to decide which images
        /// go before the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareVal(object init, DrawItemEventArgs ord)
        {
            // An index of -1 means there is no item to paint, and reading Items with it would
            // fail, so the method returns before drawing anything.
            if (ord.Index == -1)
            {
                return;
            }

            ord.DrawBackground();
            // The highlight is filled after DrawBackground so that it covers the default
            // background of selected rows.
            if ((ord.State & DrawItemState.Selected) != 0)
            {
                ord.Graphics.FillRectangle(authentication, ReflectSingleton((object)ord));
            }

            // Every entry in Items is cast to InfoInitializer, so adding any other type to the
            // list throws here on the next repaint.
            InfoInitializer item = (InfoInitializer)this.Items[WriteSingleton((object)ord)];
            Rectangle bounds = ord.Bounds;
            // Horizontal cursor that starts 2 pixels inside the row. Each image moves it right by
            // its width plus 2, so the text starts after the last image.
            int left = bounds.X + 2;
            // The exact-type comparison means a class derived from either image type falls through
            // and draws text only.
            if (item.GetType() == typeof(CandidateTokenizerWriter))
            {
                CandidateTokenizerWriter imageItem = (CandidateTokenizerWriter)item;
                if (InterruptSingleton(imageItem) != null)
                {
                    System.Drawing.Image img = imageItem.FlushField();
                    // Centres the image vertically, one pixel lower. With Y=10, Height=20 and an
                    // image 16 high, top = 10 + 10 - 8 + 1 = 13.
                    int top = bounds.Y + bounds.Height / 2 - img.Height / 2 + 1;
                    ord.Graphics.DrawImage(img, left, top, img.Width, img.Height);
                    left += img.Width + 2;
                }
            }
            else if (item.GetType() == typeof(ComparatorOrderAdapter))
            {
                ComparatorOrderAdapter imagesItem = (ComparatorOrderAdapter)item;
                if (imagesItem.CreateField() != null)
                {
                    // Every list element is cast to Image. The images are laid out left to right
                    // in list order, and a null list skips this loop.
                    for (int index = 0; index < imagesItem.CreateField().Count; index++)
                    {
                        System.Drawing.Image img = (System.Drawing.Image)imagesItem.CreateField()[index];
                        int top = bounds.Y + bounds.Height / 2 - RestartSingleton((object)img) / 2 + 1;
                        ord.Graphics.DrawImage(img, left, top, img.Width, img.Height);
                        left += img.Width + 2;
                    }
                }
            }

            // The text is centred on the font height, without the extra pixel the images get.
            int textTop = bounds.Y + bounds.Height / 2 - ord.Font.Height / 2;
            ((Graphics)DestroySingleton((object)ord)).DrawString((string)LoginSingleton((object)item), ord.Font, new SolidBrush(ord.ForeColor), (float)left, (float)textTop);
            // The focus rectangle is drawn last so that it sits on top of the images and the text.
            ord.DrawFocusRectangle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AddSingleton()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckSingleton()
        {
            return false;
        }

        /// <summary>
        /// Each helper below casts its object argument to a fixed type, so passing any other type
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle ReflectSingleton(object a)
        {
            return ((System.Windows.Forms.DrawItemEventArgs)a).Bounds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int WriteSingleton(object a)
        {
            return ((System.Windows.Forms.DrawItemEventArgs)a).Index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptSingleton(object a)
        {
            return ((MusicTag.Maps.BaseRulesMap.CandidateTokenizerWriter)a).FlushField();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RestartSingleton(object a)
        {
            return ((System.Drawing.Image)a).Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DestroySingleton(object a)
        {
            return ((System.Windows.Forms.DrawItemEventArgs)a).Graphics;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginSingleton(object a)
        {
            return ((MusicTag.Maps.BaseRulesMap.InfoInitializer)a).DisableField();
        }

        public partial class InfoInitializer
        {
            /// <summary>
            /// Text drawn for the row and returned by ToString. The constructor starts it empty.
            /// </summary>
            private string m_SetterInitializer;
            /// <summary>
            /// Second string, read and written only through PushField and CalcField. The drawing
            /// code never reads it.
            /// </summary>
            private string m_AdapterInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public InfoInitializer()
            {
                this.m_SetterInitializer = "";
                m_AdapterInitializer = "";
                CloneIssuer(this);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string DisableField()
            {
                return this.m_SetterInitializer;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ExcludeField(string first)
            {
                this.m_SetterInitializer = first;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string PushField()
            {
                return this.m_AdapterInitializer;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CalcField(string item)
            {
                this.m_AdapterInitializer = item;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                // Returns the same text that PrepareVal draws, so the plain ComboBox display
                // matches the painted row.
                return m_SetterInitializer;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SortIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CollectIssuer()
            {
                return false;
            }
        }

        public class CandidateTokenizerWriter : MusicTag.Maps.BaseRulesMap.InfoInitializer
        {
            private System.Drawing.Image _RefInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CandidateTokenizerWriter()
            {
            }

            /// <summary>
            /// Sets only the text. The image constructor leaves the text empty, so a row built from
            /// an image alone shows no text until ExcludeField is called.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CandidateTokenizerWriter(string init)
            {
                ExcludeField(init);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CandidateTokenizerWriter(System.Drawing.Image task)
            {
                _RefInitializer = task;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public System.Drawing.Image FlushField()
            {
                return _RefInitializer;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void QueryField(System.Drawing.Image task)
            {
                _RefInitializer = task;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StartIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ForgotIssuer()
            {
                return false;
            }
        }

        public class ComparatorOrderAdapter : MusicTag.Maps.BaseRulesMap.InfoInitializer
        {
            private System.Collections.ArrayList clientInitializer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ComparatorOrderAdapter()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ComparatorOrderAdapter(string config)
            {
                ExcludeField(config);
            }

            /// <summary>
            /// Keeps the given list itself rather than a copy, so later changes to that list appear
            /// on the next repaint.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ComparatorOrderAdapter(System.Collections.ArrayList info)
            {
                clientInitializer = info;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public System.Collections.ArrayList CreateField()
            {
                return clientInitializer;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetupField(System.Collections.ArrayList task)
            {
                clientInitializer = task;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InsertIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VerifyIssuer()
            {
                return false;
            }
        }
    }
}
