/*
 * Fills in the About window from the running assembly's version and the stored settings, and opens
 * a web page when either image is clicked; launch failures are swallowed so a click never throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Microsoft.Win32;

namespace MusicTag {
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window {
        /// <summary>
        /// Initializes new instance of AboutWindow
        /// </summary>
        public AboutWindow() {
            InitializeComponent();

            // Only the major and minor parts are shown, with a fixed middle zero and the minor
            // padded to two digits: version 3.5 shows as "Version: 3.0.05".
            labelVersion.Content = "Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + ".0." + String.Format("{0:d2}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor);

            // The link stays visible if any one of the three settings is non-null.
            if (MusicTag.Properties.Settings.Default.AmazonAccessKeyId == null) {
                if (MusicTag.Properties.Settings.Default.AmazonSecretAccessKey == null) {
                    if (MusicTag.Properties.Settings.Default.AmazonAssociateTag == null) {
                        labelWelnoVexSoftwareLink.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
        }

        private void imageWelnoVex_MouseUp(object sender, MouseButtonEventArgs e) {
            try {
                System.Diagnostics.Process.Start("http://www.viddler.com/v/c1de402f");
            }
            catch { }
        }

        private void imageMusicBrainz_MouseUp(object sender, MouseButtonEventArgs e) {
            try {
                System.Diagnostics.Process.Start("http://www.tagging-site.example/MusicBrainz"); 
            }
            catch { }
        }

    }
}
