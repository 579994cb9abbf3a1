/*
 * Shows an activation failure message picked from an integer error code, and passes the two button
 * clicks on to subscribers through events. The constructor calls InitializeComponent first,
 * because the text block it fills only exists after that call. Each button handler raises its
 * event with this control as the sender.
 */
using System;
using System.Windows;

namespace MusicTag {

    /// <summary>
    /// ActivationErrorUserControl
    /// </summary>
    public partial class ActivationErrorUserControl : System.Windows.Controls.UserControl {

		public event System.EventHandler OnCancelClick;

		public event System.EventHandler OnTryAgainClick;

		public ActivationErrorUserControl(int errorCode)
		{
			this.InitializeComponent();
			// Each mapped code sets its text and returns at once. Codes 0, 3, 4 and 5, and any
			// code not listed, reach ErrorText09 after the switch. For example, 18 gets
			// ErrorText03, while 20 gets ErrorText09.
			switch (errorCode)
			{
			case 7:
				this.textBlockFailureReason.Text = Activation.ActivationErrorUserControlResources.ErrorText08;
				return;
			case 6:
				this.textBlockFailureReason.Text = Activation.ActivationErrorUserControlResources.ErrorText04;
				return;
			case 2:
				this.textBlockFailureReason.Text = Activation.ActivationErrorUserControlResources.ErrorText05;
				return;
			case 1:
				this.textBlockFailureReason.Text = Activation.ActivationErrorUserControlResources.ErrorText07;
				return;
			case -1:
				this.textBlockFailureReason.Text = Activation.ActivationErrorUserControlResources.ErrorText10;
				return;
			case 0:
			case 3:
			case 4:
			case 5:
				break;
			default:
				if (errorCode == 18)
				{
					this.textBlockFailureReason.Text = Activation.ActivationErrorUserControlResources.ErrorText03;
					return;
				}
				if (errorCode == 19)
				{
					this.textBlockFailureReason.Text = Activation.ActivationErrorUserControlResources.ErrorText06;
					return;
				}
				break;
			}
			this.textBlockFailureReason.Text = Activation.ActivationErrorUserControlResources.ErrorText09;
		}

		private void buttonCancel_Click(object sender, RoutedEventArgs e) {
			// Raising an event that has no subscribers would throw a NullReferenceException, so
			// the event is raised only when it is not null.
			if (this.OnCancelClick != null) {
				this.OnCancelClick(this, new EventArgs());
			}
		}

		private void buttonTryAgain_Click(object sender, RoutedEventArgs e) {
			if (this.OnTryAgainClick != null)
			{
				this.OnTryAgainClick(this, new EventArgs());
			}
		}
    }
}
