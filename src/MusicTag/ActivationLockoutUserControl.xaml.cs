/*
 * Shows a lockout message that contains the product name, with buttons that start external targets
 * through Process.Start.
 */
using System.Windows;

namespace MusicTag {

    /// <summary>
    /// ActivationLockoutUserControl
    /// </summary>
    public partial class ActivationLockoutUserControl : System.Windows.Controls.UserControl {

		public ActivationLockoutUserControl(string ProductName)
		{
			this.InitializeComponent();
			// ProductName is passed twice, so both {0} and {1} in the format string get the same
			// name.
			this.textBlockDetail.Text = System.String.Format(Activation.ActivationLockoutUserControlResources.LockoutText02, ProductName, ProductName);
		}

		private void buttonPurchase_Click(object sender, RoutedEventArgs e) {
			try {
				var text = Properties.Resources.StringResourceD;
				// A non-null registry value replaces the built-in resource. Any exception from
				// reading the value or starting the process is swallowed, so the click then does
				// nothing.
				var registryText = RegistryValueReader.ReadRegistryValue();
				if (registryText != null) {
					text = registryText;
				}
				System.Diagnostics.Process.Start(text);
			} catch (System.Exception) {
			}
		}

		private void buttonCustomerSupport_Click(object sender, RoutedEventArgs e)
		{
			System.Diagnostics.Process.Start(StringTable.GetString(7463));
		}
    }
}
