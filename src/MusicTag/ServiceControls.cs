using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MusicTag
{
    /// <summary>
    /// Shown in the main window while the fingerprinting services start.
    /// </summary>
    public class InitiatingServicesUserControl : UserControl
    {
        private readonly TextBlock message;
        private readonly ProgressBar progress;

        public InitiatingServicesUserControl()
        {
            message = new TextBlock { Text = "Starting services...", HorizontalAlignment = HorizontalAlignment.Center };
            progress = new ProgressBar { IsIndeterminate = true, Width = 200, Height = 12 };
            StackPanel panel = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
            panel.Children.Add(message);
            panel.Children.Add(progress);
            Content = panel;
        }

        /// <summary>
        /// The services did not start in time: the waiting ends and the failure is shown.
        /// </summary>
        public void ShowStartFailure()
        {
            progress.IsIndeterminate = false;
            progress.Visibility = Visibility.Collapsed;
            message.Text = "The services could not be started. Restart the program to try again.";
        }
    }

    /// <summary>
    /// Shows one artwork image large in the right-hand pane; a click closes it.
    /// </summary>
    public class ImageDisplayUserControl : UserControl
    {
        internal Image imageDisplayArtwork;

        public event EventHandler OnClosedEventHandler;

        public ImageDisplayUserControl()
        {
            imageDisplayArtwork = new Image { Stretch = Stretch.Uniform };
            imageDisplayArtwork.MouseUp += (sender, e) =>
            {
                EventHandler handler = OnClosedEventHandler;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            };
            Grid.SetRow(this, 1);
            Content = imageDisplayArtwork;
        }
    }

    /// <summary>
    /// Shown in the tag pane while files are listed but none is selected.
    /// </summary>
    public class SelectAFileUserControl : UserControl
    {
        public SelectAFileUserControl()
        {
            Content = new TextBlock
            {
                Text = "Select one or more files to see their tags.",
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
        }
    }

    /// <summary>
    /// Turns a System.Drawing image into a WPF image source.
    /// </summary>
    public class ImageToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            System.Drawing.Image image = value as System.Drawing.Image;
            if (image == null)
                return null;

            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                bitmap.Freeze();
                return bitmap;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
