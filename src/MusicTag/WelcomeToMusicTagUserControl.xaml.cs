using System.Windows.Controls;

namespace MusicTag {
    /// <summary>
    /// Interaction logic for WelcomeToMusicTagUserControl.xaml
    /// </summary>
    public partial class WelcomeToMusicTagUserControl : UserControl {
        /// <summary>
        /// Initialize a new instance of WelcomeToMusicTagUserControl
        /// </summary>
        public WelcomeToMusicTagUserControl() {
            InitializeComponent();
        }

        private void buttonViewHelp_Click(object sender, System.Windows.RoutedEventArgs e) {
            try {
                // Opening the help resource hands it to the shell; any failure to start it is
                // ignored so the panel stays usable.
                System.Diagnostics.Process.Start(Properties.Resources.StringResourceE);
            }
            catch { }
        }
    }
}
