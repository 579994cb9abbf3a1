/*
 * Draws tool strip menus in the professional style with a narrower image margin, its own check
 * image, drop-down text moved to a fixed left edge, custom separator lines and a filled arrow on
 * split buttons. The margin width and the text left edge both come from one value read once at
 * type load. OnRenderSeparator hands the item's size, in its own coordinates, to LogoutConsumer,
 * which picks lines and insets by orientation, parent menu and right-to-left layout. The one-line
 * static helpers cast an object argument and read or call a single member, so a wrong argument
 * type throws InvalidCastException.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using MusicTag.Descriptors;

namespace MusicTag.Objects
{
    internal class Identifier : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Shared base for the margin width (m_Composer + 9) and the text left edge (m_Composer +
        /// 17). If the call returned 16, the margin would be 25 pixels wide and drop-down text
        /// would start at x = 33.
        /// </summary>
        private static readonly int m_Composer = DispatcherStatusDescriptor.PopPublisher(16f, false);
        private static readonly int m_TextLeft = (m_Composer) + (17);

        /********** OVERRIDES ***********/
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRenderImageMargin(ToolStripRenderEventArgs spec)
        {
            Rectangle loc = spec.AffectedBounds;
            // Replaces the margin width from the event; the height and position stay as given.
            loc.Width = m_Composer + 9;
            base.OnRenderImageMargin(new ToolStripRenderEventArgs(spec.Graphics, spec.ToolStrip, loc, spec.BackColor));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs reference)
        {
            Rectangle rect = reference.ImageRectangle;
            // Fetched on every check render, and this method never disposes the fetched image
            // itself.
            Image img = MusicTag.Descriptors.DispatcherStatusDescriptor.RegisterPublisher("check", false);

            if (rect != Rectangle.Empty && img != null)
            {
                bool flush = false;
                // A disabled item gets a greyed copy made here, so only that copy is owned here
                // and disposed after drawing.
                if (((ToolStripItem)ManagePage(reference)).Enabled == false)
                {
                    img = ToolStripRenderer.CreateDisabledImage(img);
                    flush = true;
                }

                // The base renderer is given a null image, so it paints only the check background
                // and frame, and the custom image is then drawn over it.
                base.OnRenderItemCheck(new ToolStripItemImageRenderEventArgs(reference.Graphics, reference.Item, null, reference.ImageRectangle));

                // Scales the whole source image into the check rectangle.
                reference.Graphics.DrawImage(img, rect, new Rectangle(Point.Empty, img.Size), GraphicsUnit.Pixel);

                if (flush)
                {
                    img.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs v)
        {
            Rectangle rect = v.TextRectangle;

            // Only items on a drop-down get the fixed left edge, which keeps menu text aligned
            // past the narrowed margin; other items keep their computed position.
            if (v.Item.IsOnDropDown)
                rect.X = m_TextLeft;

            base.OnRenderItemText(new ToolStripItemTextRenderEventArgs(v.Graphics, (ToolStripItem)ManagePage(v), v.Text, rect, v.TextColor, v.TextFont, FlushPage(v)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs v)
        {
            // The rectangle starts at the origin with the item's size, so LogoutConsumer draws in
            // the item's own coordinates.
            LogoutConsumer(v.Graphics, v.Item, new Rectangle(Point.Empty, AddPage(ManagePage(v))), v.Vertical);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs ident)
        {
            // The base background is painted first, and the arrow is then drawn on top of it.
            base.OnRenderSplitButtonBackground(ident);

            ToolStripSplitButton btn = ident.Item as ToolStripSplitButton;
            Rectangle r = btn.DropDownButtonBounds;
            // Centre of the drop-down part of the button, which the three arrow points are placed
            // around.
            Point pt = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);

            // Two points above and to either side of the centre plus one below it form a downward
            // triangle.
            Point[] pts = new Point[] {
                new Point(pt.X - MusicTag.Descriptors.DispatcherStatusDescriptor.PopPublisher(2f, false), pt.Y - MusicTag.Descriptors.DispatcherStatusDescriptor.PopPublisher(1f, false)),
                new Point(pt.X + MusicTag.Descriptors.DispatcherStatusDescriptor.PopPublisher(3f, true), pt.Y - MusicTag.Descriptors.DispatcherStatusDescriptor.PopPublisher(1f, false)),
                new Point(pt.X, pt.Y + MusicTag.Descriptors.DispatcherStatusDescriptor.PopPublisher(2f, true))
            };

            // The arrow uses ControlText when the button is enabled and ControlDark when it is
            // disabled; the brush is disposed once the fill is done.
            using (SolidBrush brush = new SolidBrush(btn.Enabled ? SystemColors.ControlText : SystemColors.ControlDark))
            {
                StartPage(ident.Graphics, brush, pts);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RatePage()
        { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdatePage()
        { return false; }

        /// <summary>
        /// Works for text, separator and image render arguments alike, since all of them derive
        /// from ToolStripItemRenderEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManagePage(Object a)
        { return ((ToolStripItemRenderEventArgs)(a)).Item; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TextFormatFlags FlushPage(Object a)
        { return ((ToolStripItemTextRenderEventArgs)(a)).TextFormat; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size AddPage(Object a)
        { return ((ToolStripItem)(a)).Size; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartPage(Object a, Object b, Object c)
        { ((Graphics)(a)).FillPolygon(((Brush)(b)), ((Point[])(c))); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color ChangePage(Object a)
        { return ((ProfessionalColorTable)(a)).SeparatorDark; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ExcludePage(Object a)
        { return ((ToolStripProfessionalRenderer)(a)).ColorTable; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color RevertPage(Object a)
        { return ((ProfessionalColorTable)(a)).SeparatorLight; }

        /********** METHODS ***********/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogoutConsumer(Graphics info, ToolStripItem reg, Rectangle third, Boolean loadvalue2)
        {
            // Both colours come from the same ColorTable, one read directly and one through
            // ExcludePage(this).
            Color dark = ChangePage(ColorTable);
            Color light = RevertPage(ExcludePage(this));

            using (Pen darkPen = new Pen(dark))
            using (Pen lightPen = new Pen(light))
            {
                bool isSeparator = reg is ToolStripSeparator;
                bool outsideMenu = false;

                if (isSeparator)
                {
                    // A vertical separator outside a drop-down loses 3 pixels at both top and
                    // bottom, and its height is clamped so it never goes below zero.
                    if (loadvalue2)
                    {
                        if (!reg.IsOnDropDown)
                        {
                            third.Y += 3;
                            third.Height = Math.Max(0, third.Height - 6);
                        }
                    }
                    else
                    {
                        ToolStripDropDownMenu parent = reg.GetCurrentParent() as ToolStripDropDownMenu;
                        if (parent == null)
                        {
                            // A horizontal separator with no drop-down menu parent sits on a plain
                            // strip, so it later gets end insets and a second, light line.
                            outsideMenu = true;
                        }
                        else if (parent.RightToLeft == RightToLeft.No)
                        {
                            // Starts the line just before the text edge and runs to the menu's
                            // right side. For example, with m_TextLeft 33, X 0 and menu width 200,
                            // X becomes 31 and the width 169.
                            third.X += m_TextLeft - 2;
                            third.Width = parent.Width - third.X;
                        }
                        else
                        {
                            // In right-to-left menus the line starts 2 pixels in and stops before
                            // the menu's right padding.
                            third.X += 2;
                            third.Width = parent.Width - third.X - parent.Padding.Right;
                        }
                    }
                }

                if (loadvalue2)
                {
                    // The 2-pixel trim at each end only happens when at least 4 pixels remain, so
                    // the height cannot go negative.
                    if (third.Height >= 4)
                        third.Inflate(0, -2);

                    bool rightToLeft = reg.RightToLeft == RightToLeft.Yes;
                    // Right-to-left layout swaps the pens, so the light line comes first.
                    Pen first = rightToLeft ? lightPen : darkPen;
                    Pen second = rightToLeft ? darkPen : lightPen;
                    // x is half the width and ignores third.X. For width 6, the lines are at x = 3
                    // and x = 4, and the second is shifted down one pixel.
                    int m = third.Width / 2;
                    info.DrawLine(first, m, third.Top, m, third.Bottom - 1);

                    m++;
                    info.DrawLine(second, m, third.Top + 1, m, third.Bottom);
                }
                else
                {
                    if (outsideMenu && third.Width >= 4)
                        third.Inflate(-2, 0);

                    // y is half the height and ignores third.Y, which only matters if the
                    // rectangle was moved.
                    int y = third.Height / 2;
                    info.DrawLine(darkPen, third.Left, y, third.Right - 1, y);

                    // Separators inside a drop-down menu get only the dark line.
                    if (!isSeparator || outsideMenu)
                    {
                        y++;
                        info.DrawLine(lightPen, third.Left + 1, y, third.Right - 1, y);
                    }
                }
            }
        }
    }
}
