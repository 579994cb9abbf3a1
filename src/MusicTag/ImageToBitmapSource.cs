/*
 * Shows a System.Drawing image in a WPF Image control by copying it to a Bitmap, converting that
 * through a GDI handle into a BitmapSource, then freeing the handle and the copy. It returns false
 * only when either argument is null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace MusicTag
{
    public static class ImageToBitmapSource
    {
        [DllImport("gdi32.dll")]
        private extern static bool DeleteObject(IntPtr p0);

        public static bool SetImageSourceUsingImage(Image image, System.Windows.Controls.Image imageControl, System.Drawing.Size destinationSize)
        {
            if (image == null || imageControl == null) return false;

            Bitmap bitmap = null;
            try
            {
                // Resizing happens only when both sides exceed the target, and it ignores aspect
                // ratio: 800x600 into 300x300 gives 300x300, while 800x200 stays 800x200.
                if (image.Size.Width > destinationSize.Width)
                {
                    if (image.Size.Height > destinationSize.Height)
                        bitmap = new Bitmap(image, destinationSize);
                    else
                         bitmap = new Bitmap(image);
                }
                else if (image.Size.Height > destinationSize.Height)
                    bitmap = new Bitmap(image);
                else
                    bitmap = new Bitmap(image);

                var intPtr = bitmap.GetHbitmap();
                BitmapSource bitmapSource;
                bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                imageControl.Source = bitmapSource;
                // The GDI handle from GetHbitmap is not garbage collected, so it has to be deleted
                // explicitly.
                DeleteObject(intPtr);
            }
            finally
            {
                if (bitmap != null) bitmap.Dispose();
            }
            return true;
        }
    }
}
