/*
 * Backs an overlay control that lets the user open an external link or dismiss the overlay. Every
 * way of dismissing it goes through ClosePage, which removes the control from its parent Grid.
 * That includes the close button, the close image and a click on the central area.
 */
using System.Windows.Media.Animation;

namespace MusicTag
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for DemoRestrictionUserControl.xaml
    /// </summary>
    public partial class DemoRestrictionUserControl : UserControl
    {
        public DemoRestrictionUserControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the continue area's layout space while it is not
        /// shown.
        /// </summary>
        public void ShowContinueControls(bool show)
        {
            gridContinue.Visibility = show ? Visibility.Visible : Visibility.Hidden;
        }

        private void buttonPurchaseMusicTag_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The resource string is the default target, and a non-null value from
                // RegistryValueReader replaces it. Any failure while reading it or starting the
                // process is swallowed, and the overlay closes either way.
                string purchaseLink = MusicTag.Properties.Resources.StringResourceD;
                string registryLink = RegistryValueReader.ReadRegistryValue();
                if (registryLink != null)
                    purchaseLink = registryLink;
                System.Diagnostics.Process.Start(purchaseLink);
            }
            catch (Exception)
            {
            }

            ClosePage();
        }

        private void buttonClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ClosePage();
        }

        private void gridCentralContent_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ClosePage();
        }

        private void imageCloseButton_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ClosePage();
        }

        /// <summary>
        /// Only a Grid parent is handled. If the control has no parent or sits in any other
        /// container, it stays where it is.
        /// </summary>
        private void ClosePage()
        {
            if (this.VisualParent != null)
                if(this.VisualParent is Grid)
                {
                    Grid p = this.VisualParent as Grid;
                    if (p != null)
                        if (p.Children != null)
                            if (p.Children.Contains(this))
                                ((Grid)this.VisualParent).Children.Remove(this);
                }
        }
    }
}
