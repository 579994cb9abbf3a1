/*
 * Shows a thank-you screen after a purchase. The constructor loads the XAML, and the XAML loader
 * assigns the named element fields through Connect. The constructor then fills the thanks label
 * with the product name. A click on the continue button is passed on to subscribers of OnContinue.
 * InitializeComponent must run before any element field is used, because those fields stay null
 * until Connect assigns them.
 */
namespace MusicTag
{
    using MusicTag.Activation;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;

    public class TYFYPUserControl : UserControl, IComponentConnector
    {
        internal StackPanel stackPanel1;
        internal Label label1;
        internal Label label2;
        internal Label labelThanksForPurchasingProduct;
        internal Button buttonContinue;
        private bool _contentLoaded;

        /// <summary>
        /// Raised with this control as sender and an empty EventArgs when the continue button is
        /// clicked; with no subscriber the click does nothing.
        /// </summary>
        public event EventHandler OnContinue;

        public TYFYPUserControl(string ProductName)
        {
            this.InitializeComponent();
            // ProductName is passed as the first format argument of the resource text, and this
            // line works only because InitializeComponent has already assigned the label field.
            this.labelThanksForPurchasingProduct.Content = string.Format(TYFYPUserControlResources.TYFYPUserControl_WelcomeText, ProductName);
        }

        private void buttonContinue_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnContinue != null)
            {
                this.OnContinue(this, new EventArgs());
            }
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri("/MusicTag;component/tyfypusercontrol.xaml", UriKind.Relative));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Connection ids 1 to 5 map to the named XAML elements. Only id 5 also attaches a
            // handler, which is how the button's Click reaches buttonContinue_Click.
            switch (connectionId)
            {
                case 1:
                    this.stackPanel1 = (System.Windows.Controls.StackPanel) target;
                    return;

                case 2:
                    this.label1 = (System.Windows.Controls.Label) target;
                    return;

                case 3:
                    this.label2 = (System.Windows.Controls.Label) target;
                    return;

                case 4:
                    this.labelThanksForPurchasingProduct = (System.Windows.Controls.Label) target;
                    return;

                case 5:
                    this.buttonContinue = (System.Windows.Controls.Button) target;
                    this.buttonContinue.Click += new RoutedEventHandler(this.buttonContinue_Click);
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
