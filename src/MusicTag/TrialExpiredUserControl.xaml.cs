/*
 * Shows the trial-expired screen, where the user either enters an activation code or opens a
 * purchase page. The constructor loads the XAML, puts the product name into the welcome label and
 * the upper-cased prefix into the invalid-code message, and keeps a lower-cased copy of the prefix
 * for checking. Clicking activate only tests whether the entered text starts with that prefix. On
 * a match OnActivateClicked fires and the caller reads the raw text through ActivationCode;
 * otherwise the invalid-code message is shown.
 */
namespace MusicTag
{
    using MusicTag.Activation;
    using MusicTag.Properties;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;

    public class TrialExpiredUserControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// Held lower-cased so that the comparison in buttonActivate_Click ignores case.
        /// </summary>
        private string codePrefix;
        internal Label labelWelcome;
        internal TextBlock textBlock1;
        internal TextBox textBoxActivationCode;
        internal Button buttonActivate;
        internal Label label2;
        internal TextBlock buyAtWebStoreTextBlock;
        internal Button buttonBuyNow;
        internal TextBlock textBlockInvalidActivationCode;
        private bool _contentLoaded;

        public event EventHandler OnActivateClicked;

        public TrialExpiredUserControl(string productName, string CodePrefix)
        {
            this.InitializeComponent();
            this.labelWelcome.Content = string.Format(TrialExpiredUserControlResources.TrialExpiredText07, productName);
            this.textBlockInvalidActivationCode.Text = string.Format(TrialExpiredUserControlResources.TrialExpiredText04, CodePrefix.ToUpper());
            // An empty CodePrefix makes any entered text, even a blank box, pass the prefix test.
            this.codePrefix = CodePrefix.ToLower();
        }

        private void buttonActivate_Click(object sender, RoutedEventArgs e)
        {
            // Before the check, leading and trailing spaces are removed and case is folded. With
            // prefix "AB", the input " ab-123 " becomes "ab-123" and passes, while "x-ab" fails.
            // Only the prefix is tested here, not the rest of the code.
            if (this.textBoxActivationCode.Text.Trim().ToLower().StartsWith(this.codePrefix))
            {
                // Hidden keeps the message's layout space, so the view does not shift when the
                // message toggles.
                this.textBlockInvalidActivationCode.Visibility = Visibility.Hidden;
                if (this.OnActivateClicked != null)
                {
                    this.OnActivateClicked(this, new EventArgs());
                }
            }
            else
            {
                this.textBlockInvalidActivationCode.Visibility = Visibility.Visible;
            }
        }

        private void buttonBuyNow_Click(object sender, RoutedEventArgs e)
        {
            // Any failure while reading the value or starting the process is caught and ignored,
            // so on failure the click has no visible effect.
            try
            {
                string purchaseSite = MusicTag.Properties.Resources.StringResourceD;
                // A non-null registry value replaces the resource default, and Process.Start then
                // opens whichever string remains with the shell's handler.
                string registryPurchaseSite = RegistryValueReader.ReadRegistryValue();
                if (registryPurchaseSite != null)
                {
                    purchaseSite = registryPurchaseSite;
                }
                Process.Start(purchaseSite);
            }
            catch (Exception)
            {
            }
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri("/MusicTag;component/trialexpireduserControl.xaml", UriKind.Relative));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Ids 1 to 8 map to the named XAML elements. Only ids 4 and 7 also attach Click
            // handlers, which wire the activate and buy buttons to their methods.
            switch (connectionId)
            {
                case 1:
                    this.labelWelcome = (System.Windows.Controls.Label) target;
                    return;

                case 2:
                    this.textBlock1 = (System.Windows.Controls.TextBlock) target;
                    return;

                case 3:
                    this.textBoxActivationCode = (System.Windows.Controls.TextBox) target;
                    return;

                case 4:
                    this.buttonActivate = (System.Windows.Controls.Button) target;
                    this.buttonActivate.Click += new RoutedEventHandler(this.buttonActivate_Click);
                    return;

                case 5:
                    this.label2 = (System.Windows.Controls.Label) target;
                    return;

                case 6:
                    this.buyAtWebStoreTextBlock = (System.Windows.Controls.TextBlock) target;
                    return;

                case 7:
                    this.buttonBuyNow = (System.Windows.Controls.Button) target;
                    this.buttonBuyNow.Click += new RoutedEventHandler(this.buttonBuyNow_Click);
                    return;

                case 8:
                    this.textBlockInvalidActivationCode = (System.Windows.Controls.TextBlock) target;
                    return;
            }
            this._contentLoaded = true;
        }

        /// <summary>
        /// Returns the box text untrimmed and in its original case, unlike the trimmed, lower-cased
        /// text used in the prefix check.
        /// </summary>
        public string ActivationCode
        {
            get
            {
                return this.textBoxActivationCode.Text;
            }
        }
    }
}
