/*
 * Shows an activation code and lets the user reactivate by entering the current password and a new
 * one twice. The click raises OnReActivateProductClicked only when the two new entries match, and
 * the host then reads CurrentPassword and NewPassword. Clicking the forgot-password label passes
 * the shown code to was.dna.DNAWrapper.DNA_SendPassword and reports the outcome in that same
 * label.
 */
using System;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for ReactivationUserControl.xaml
    /// </summary>
    public partial class ReactivationUserControl : UserControl
    {
        public event EventHandler OnReActivateProductClicked;


        public ReactivationUserControl(string ProductName, string ActivationCode)
        {
            InitializeComponent();
            this.labelActivationCode.Content = ActivationCode;
            this.buttonReactivate.Content = string.Format(Activation.ReactivationUserControlResources.ReactivationText08, ProductName);
        }

        public string CurrentPassword { get { return this.textBoxCurrentPassword.Password; } }
        /// <summary>
        /// Returns the confirmation box, which equals the first new-password entry whenever the
        /// event has been raised.
        /// </summary>
        public string NewPassword { get { return this.textBoxNewPasswordConfirmation.Password; } }

        private void buttonReactivate_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxNewPassword.Password != this.textBoxNewPasswordConfirmation.Password)
            {
                this.labelPasswordsDoNotMatch.Visibility = Visibility.Visible;
                return;
            }
            if (OnReActivateProductClicked != null)
            {
                OnReActivateProductClicked(this, new EventArgs());
            }
        }

        private void labelForgotPassword_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The activation code is read back from the label set in the constructor; a nonzero
            // return selects ReactivationText09 and zero selects ReactivationText06.
            if (was.dna.DNAWrapper.DNA_SendPassword(was.dna.DNAProtection.ProductKey, this.labelActivationCode.Content.ToString()) != 0)
            {
                this.labelForgotPassword.Content = Activation.ReactivationUserControlResources.ReactivationText09;
            }
            else
            {
                this.labelForgotPassword.Content = Activation.ReactivationUserControlResources.ReactivationText06;
            }
            this.labelForgotPassword.FontWeight = FontWeights.Bold;

        }
    }
}
