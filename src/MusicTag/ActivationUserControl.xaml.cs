/*
 * Collects an email address and password, each typed twice, for a first activation. It raises
 * OnActivateFirstTimeClick only once both pairs match, and the host then reads the values through
 * Password and EMail.
 */
using System;


using System.Windows;
using System.Windows.Controls;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for ActivationUserControl.xaml
    /// </summary>
    public partial class ActivationUserControl : UserControl
    {
        public event EventHandler OnActivateFirstTimeClick;

        /// <summary>
        /// Reads the confirmation box; since the event fires only when both password boxes are
        /// equal, this matches the first entry at that point.
        /// </summary>
        public string Password { get { return this.textBoxConfirmPassword.Password; } }

        public string EMail { get { return this.textBoxConfirmEmail.Text; } }

        public ActivationUserControl(string ProductName, string ActivationCode)
        {
            InitializeComponent();
            this.buttonActivate.Content = string.Format(Activation.ActivationUserControlResources.ActivationText01, ProductName);
            this.labelActivationCode.Content = ActivationCode;
        }

        private void buttonActivate_Click(object sender, RoutedEventArgs e)
        {
            // Both warnings are hidden first so that only the failure found on this click stays
            // visible.
            this.labelPasswordsMustMatch.Visibility = Visibility.Hidden;
            this.labelEmailAddressesMustMatch.Visibility = Visibility.Hidden;
            if (this.textBoxPassword.Password != this.textBoxConfirmPassword.Password)
            {
                this.labelPasswordsMustMatch.Visibility = Visibility.Visible;
            }
            else if (this.textBoxConfirmEmail.Text == "" || this.textBoxEmail.Text != this.textBoxConfirmEmail.Text)
            {
                this.labelEmailAddressesMustMatch.Visibility = Visibility.Visible;
            }
            else if (OnActivateFirstTimeClick != null)
            {
                OnActivateFirstTimeClick(this, new EventArgs());
            }
        }
    }
}
