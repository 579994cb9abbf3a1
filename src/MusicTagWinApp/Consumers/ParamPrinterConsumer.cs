/*
 * Draws context and drop-down menus with a custom check-mark image, text moved to a fixed offset,
 * two-tone separators and a filled drop-down arrow for split buttons. The offset and margin come
 * from one size, _ScaledImageSize, so the image margin, the text and the drop-down separators line
 * up. Each override hands adjusted bounds to the base renderer or draws on top of what it drew.
 * OnRenderSeparator passes item-relative bounds to DrawSeparator, which trims them by orientation,
 * parent menu and reading direction before drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MusicTagWinApp.Instances;
namespace MusicTagWinApp.Consumers
{
      //Menu renderer with a custom check-mark image, text offset, separators and drop down arrow
      internal class ParamPrinterConsumer : ToolStripProfessionalRenderer
      {
            /// <summary>
            /// Image size from DatabaseMapper.RateContainer, read once when the type loads; both
            /// the margin width and the text offset are derived from it.
            /// </summary>
            static readonly int _ScaledImageSize = DatabaseMapper.RateContainer(16f,false);
            /// <summary>
            /// Text start for drop-down items; for a size of 16 this is 33.
            /// </summary>
            static readonly int _TextOffset = _ScaledImageSize + 17;

            //Widens the image margin so it fits the "check-mark" image
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
            {
                  Rectangle margin = e.AffectedBounds;
                  // Only the width is replaced, keeping the margin's position and height; for a
                  // size of 16 the margin is 25 wide.
                  margin.Width = _ScaledImageSize + 9;
                  base.OnRenderImageMargin(new ToolStripRenderEventArgs
                  (e.Graphics, e.ToolStrip, margin, e.BackColor));
            }

            //Renders the check-mark image and disables it when the menu is disabled
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
            {
                  Rectangle imageRect = e.ImageRectangle;
                  Image image = DatabaseMapper.PushContainer("check", false);
                  // Returns before anything is drawn, including the base check background, when
                  // there is no room or no image.
                  if (imageRect == Rectangle.Empty || image == null)
                        return;
                  // Tracks whether the image is a copy made here, since only that copy may be
                  // disposed at the end.
                  bool isDisabledCopy = false;
                  if (!e.Item.Enabled)
                  {
                        image = CreateDisabledImage(image);
                        isDisabledCopy = true;
                  }
                  // Gives the base renderer no image, so it draws only the check background and
                  // the custom image goes on top.
                  base.OnRenderItemCheck(new ToolStripItemImageRenderEventArgs
                  (e.Graphics, e.Item, null, e.ImageRectangle));
                  e.Graphics.DrawImage(image, imageRect, new Rectangle
                  (Point.Empty, image.Size), GraphicsUnit.Pixel);
                  // The image returned by DatabaseMapper.PushContainer is left undisposed here;
                  // only the disabled copy from CreateDisabledImage is released.
                  if (isDisabledCopy)
                        image.Dispose();
            }

            /*Renders the menu item text, moved to a fixed offset 
            when an item is on drop down*/
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                  Rectangle textRect = e.TextRectangle;
                  // Only items in a drop-down move; X is replaced, not shifted, and the width
                  // stays the same.
                  if (e.Item.IsOnDropDown)
                        textRect.X = _TextOffset;
                  base.OnRenderItemText(new ToolStripItemTextRenderEventArgs(e.Graphics,
                  e.Item, e.Text, textRect, e.TextColor, e.TextFont, 
                  e.TextFormat));
            }

            //Repaints menu separators
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
            {
                  // Bounds start at (0, 0) with the item's size, so DrawSeparator works in
                  // coordinates relative to the item.
                  DrawSeparator(e.Graphics, e.Item, 
                        new Rectangle(Point.Empty, e.Item.Size), e.Vertical);
            }

            //Repaints the drop down arrow on the menu item
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
            {
                  base.OnRenderSplitButtonBackground(e);
                  ToolStripSplitButton button = e.Item as ToolStripSplitButton;
                  Rectangle bounds = button.DropDownButtonBounds;
                  // Integer centre of the drop-down part; bounds at Left 80, Top 0, 11 wide and 22
                  // high give (85, 11).
                  Point center = new Point(bounds.Left + (bounds.Width / 2), bounds.Top + (bounds.Height / 2));
                  // Downward triangle: two top corners one step above the centre and the tip below
                  // it; with results 2, 1, 3 and 2 and centre (85, 11), the points are (83, 10),
                  // (88, 10) and (85, 13).
                  Point[] arrow = new Point[] { new Point(center.X - DatabaseMapper.RateContainer(2f,false), 
                        center.Y - DatabaseMapper.RateContainer(1f,false)), 
                        new Point(center.X + DatabaseMapper.RateContainer(3f,true), 
                        center.Y - DatabaseMapper.RateContainer(1f,false)), 
                        new Point(center.X, center.Y + DatabaseMapper.RateContainer(2f,true)) };
                  // Disabled buttons get a greyed arrow; the using block releases the brush after
                  // filling.
                  using (SolidBrush brush = new SolidBrush(button.Enabled ?
                        SystemColors.ControlText : SystemColors.ControlDark))
                  {
                        e.Graphics.FillPolygon(brush, arrow);
                  }
            }

            /*Draws a separator line in the color table's dark and light separator 
            colors, aligned with the item text when the separator is in a drop down menu*/
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void DrawSeparator(Graphics graphics, ToolStripItem item, 
                  Rectangle bounds, bool vertical)
            {
                  // New pens each call; the finally block below disposes both even if drawing
                  // throws.
                  Pen darkPen = new Pen(ColorTable.SeparatorDark);
                  Pen lightPen = new Pen(ColorTable.SeparatorLight);
                  // Bounds are trimmed only for real ToolStripSeparator items; other items keep
                  // the full bounds.
                  bool isSeparator = item is ToolStripSeparator;
                  bool outsideDropDown = false;
                  if (isSeparator)
                  {
                        if (vertical)
                        {
                              if (!item.IsOnDropDown)
                              {
                                    bounds.Y += 3;
                                    // Max keeps the height from going negative; a height of 25
                                    // becomes Y 3, height 19.
                                    bounds.Height = Math.Max(0, bounds.Height - 6);
                              }
                        }
                        else
                        {
                              ToolStripDropDownMenu menu = item.GetCurrentParent() as ToolStripDropDownMenu;
                              if (menu == null)
                              {
                                    // A horizontal separator whose parent isn't a drop-down menu,
                                    // such as one on a toolbar, is inset later and gets both
                                    // lines.
                                    outsideDropDown = true;
                              }
                              else if (menu.RightToLeft == RightToLeft.No)
                              {
                                    bounds.X += _TextOffset - 2;
                                    bounds.Width = menu.Width - bounds.X;
                              }
                              else
                              {
                                    bounds.X += 2;
                                    // Right-to-left menus start 2 pixels in and stop before the
                                    // menu's right padding.
                                    bounds.Width = menu.Width - bounds.X - menu.Padding.Right;
                              }
                        }
                  }
                  try
                  {
                        if (vertical)
                        {
                              // Shrinks top and bottom by 2 each only when there is room, so the
                              // height can't go negative.
                              if (bounds.Height >= 4)
                                    bounds.Inflate(0, -2);
                              bool rightToLeft = item.RightToLeft == RightToLeft.Yes;
                              // In right-to-left layout the pens swap, keeping the dark line on
                              // the reading-start side.
                              Pen leftPen = rightToLeft ? lightPen : darkPen;
                              Pen rightPen = rightToLeft ? darkPen : lightPen;
                              // X is half the width measured from 0, not from bounds.Left.
                              int x = bounds.Width / 2;
                              graphics.DrawLine(leftPen, x, bounds.Top, x, bounds.Bottom - 1);
                              x++;
                              // The light line sits one pixel right and starts one pixel lower
                              // than the dark one.
                              graphics.DrawLine(rightPen, x, bounds.Top + 1, x, bounds.Bottom);
                        }
                        else
                        {
                              // Only separators outside a drop-down get a 2-pixel inset on each
                              // side.
                              if (outsideDropDown && bounds.Width >= 4)
                                    bounds.Inflate(-2, 0);
                              // Y is half the height measured from 0, not from bounds.Top.
                              int y = bounds.Height / 2;
                              graphics.DrawLine(darkPen, bounds.Left, y, bounds.Right - 1, y);
                              // Separators inside a drop-down menu get only the dark line; all
                              // other cases add a light line one pixel below.
                              if (!isSeparator || outsideDropDown)
                              {
                                    y++;
                                    graphics.DrawLine(lightPen, bounds.Left + 1, y, bounds.Right - 1, y);
                              }
                        }
                  }
                  finally
                  {
                        darkPen.Dispose();
                        lightPen.Dispose();
                  }
            }
      }
}
