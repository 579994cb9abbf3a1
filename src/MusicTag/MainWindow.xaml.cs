/*
 * Hosts the main window of a music-tagging tool. It swaps one panel at a time in mainGrid: a
 * startup panel, the tag editor, an activation panel or an update-check panel. The constructor
 * shows the startup panel and starts a background thread. That thread creates a Fingerprinting
 * object on a second thread and waits for it. When it finishes in time, the editor is built on the
 * UI thread from that object. Menu handlers mostly forward to the editor, so most of them depend
 * on it having been created.
 */
using MusicTag.UpdateChecker;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using was.fingerprint;

namespace MusicTag
{
    public partial class MainWindow
    {
        /// <summary>
        /// Stays null until fingerprinting completes within the startup wait, so handlers that
        /// touch it without a null check depend on a successful start.
        /// </summary>
        MusicTagUserControl musicTagControl;
        /// <summary>
        /// Written on the fingerprinting thread and read on the UI thread only after the Join in
        /// OnLoaded has returned true.
        /// </summary>
        Fingerprinting fingerprinting;

        InitiatingServicesUserControl servicesControl;
        /// <summary>
        /// Runs OnLoaded so the wait for fingerprinting does not block the UI thread during
        /// construction.
        /// </summary>
        Thread loadThread;
        Thread fingerprintThread;

        /// <summary>
        /// Created on first use by the update-check menu item and then reused, so its close handler
        /// is subscribed only once.
        /// </summary>
        UpdateCheckContainer updateCheckContainer;
        /// <summary>
        /// Non-null while an activation panel is in use; Activate_Clicked uses it to refuse a
        /// second activation panel.
        /// </summary>
        ActivationContainerWindow activationWindow;

        public MainWindow()
        {
            InitializeComponent();

            servicesControl = new InitiatingServicesUserControl();
            mainGrid.Children.Add(servicesControl);

            loadThread = new Thread(OnLoaded);
            loadThread.Start();

            // The Purchase menu item is visible only when the activation check fails.
            TestVersion_Opened(!ActivationContainerWindow.IsActivated(StatusText.bvb(1328)));
        }
        
        
        ///////////////////////////////////////////////////////////////////////
        //restore the window and bring it to the front
        void BringWindowToFront()
        {
            WindowState old = this.WindowState;
            if (old == WindowState.Minimized)
            {
                this.WindowState = WindowState.Normal;
            }

            bool topmost = this.Topmost;
            // Setting Topmost to true raises the window above other windows, and restoring the old
            // value right after keeps it from staying pinned on top.
            this.Topmost = true;
            this.Topmost = topmost;
        }
        
        ///////////////////////////////////////////////////////////////////////
        //handle the received WM messages
        protected override void OnSourceInitialized(EventArgs e)
        {
            // The HwndSource exists only after the base call, so the hook can be added here but
            // not in the constructor.
            base.OnSourceInitialized(e);
            (PresentationSource.FromVisual(this) as HwndSource).AddHook(WndProc);
        }
        
        IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Any other message passes through untouched.
            if (msg == MessageIds.rr)
            {
                BringWindowToFront();
            }

            // Returning zero while leaving handled false lets normal message processing continue,
            // even for the message that triggered BringWindowToFront.
            return IntPtr.Zero;
        }

        void TestVersion_Opened(bool showPurchase)
        {
            menuPurchase.Visibility = showPurchase ? Visibility.Visible : Visibility.Hidden;
        }

        void OnLoaded()
        {
            fingerprintThread = new Thread(PerformFingerprinting);
            fingerprintThread.Start();
            // Join returns true only if fingerprinting finished within 3 seconds. On a timeout the
            // fingerprinting thread keeps running, but its result is never used.
            if (fingerprintThread.Join(TimeSpan.FromSeconds(3)))
            {
                // Dispatcher.Invoke marshals the call to the UI thread, because mainGrid and its
                // children can only be changed on the thread that owns them.
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(OnFingerprintingReady));
            }
            else
            {
                // The editor is never created on this path, so musicTagControl stays null.
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(OnFingerprintingTimedOut));
            }

        }

        void PerformFingerprinting()
        {
            fingerprinting = new Fingerprinting(StatusText.bvb(1312), StatusText.bvb(1321), false);
        }
        void W_OnDebug(object sender, OnDebugEventArgs e)
        {
            Console.WriteLine(e.DebugInfo.ToString() + StatusText.bvb(1304) + e.Description);
        }

        /// <summary>
        /// Replaces the services control with the tag editor, built on the fingerprinting object
        /// that has just been created.
        /// </summary>
        void OnFingerprintingReady()
        {
            // Removing the startup panel first leaves the editor as the only main panel in the
            // grid.
            mainGrid.Children.Remove(servicesControl);
            musicTagControl = new MusicTagUserControl(fingerprinting);
            mainGrid.Children.Add(musicTagControl);
        }

        void OnFingerprintingTimedOut()
        {
            // This is the only feedback for a slow start; the startup panel stays in place.
            servicesControl.ShowStartFailure();
        }

        void mName_About_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow about = new AboutWindow();
            about.Owner = this;
            about.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            about.ShowDialog();
        }

        ///////////////////////////////////////////////////////////////////////

        void Main_Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The save-state check runs only when the activation check passes and the editor
            // exists; otherwise the window always closes.
            if (ActivationContainerWindow.IsActivated(StatusText.bvb(1306)))
            {
                if (musicTagControl != null)
                {
                    if (musicTagControl.UpdateSaveState())
                    {
                        // Cancelling keeps the window open whenever UpdateSaveState reports true.
                        e.Cancel = true;
                    }
                }
            }
        }

        ///////////////////////////////////////////////////////////////////////

        void mMenu_File_AddFiles_Click(object sender, RoutedEventArgs e)
        {
            musicTagControl.AddFiles();
        }

        void mMenu_File_RemoveFilesFromList_Click(object sender, RoutedEventArgs e)
        {
            musicTagControl.RemoveSelectedFiles();
        }

        void mMenu_File_ScanFolders_Click(object sender, RoutedEventArgs e)
        {
            musicTagControl.BrowseForFolder();
        }

        void mMenu_File_Exit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        void mMenu_Tags_WriteTagChangesToFile_Click(object sender, RoutedEventArgs e)
        {
            musicTagControl.SaveAllChanges();
        }

        void mMenu_Tags_WriteSelectedTagChangesToFile_Click(object sender, RoutedEventArgs e)
        {
            musicTagControl.SaveSelectedChanges();
        }

        void mMenu_Tags_RemoveTags_Click(object sender, RoutedEventArgs e)
        {
            musicTagControl.OnSelectionChanged(null, null);
        }

        void uMenu_Help_Helpdesk_Click(object sender, RoutedEventArgs e)
        {
            // Any failure to launch the target is swallowed, so the menu item does nothing instead
            // of raising an error.
            try { System.Diagnostics.Process.Start(StatusText.bvb(1369)); }
            catch (Exception) { }
        }

        void uMenu_Help_UserGuide_Click(object sender, RoutedEventArgs e)
        {
            try { System.Diagnostics.Process.Start(Properties.Resources.StringResourceE); }
            catch (Exception) { }
        }

        void Puchase_Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                var url = Properties.Resources.StringResourceD;
                // When the registry value is non-null, it replaces the resource URL.
                var registryUrl = RegistryValueReader.ReadRegistryValue();
                if (registryUrl != null)
                {
                    url = registryUrl;
                }
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception) { }
        }

        void Activate_Clicked(object sender, RoutedEventArgs e)
        {
            // Only one activation panel can be open at a time; further clicks are ignored until it
            // is cancelled or dropped by the update check.
            if (activationWindow != null)
            {
                return;
            }

            if (updateCheckContainer != null)
            {
                // The update panel is taken out so it and the activation panel are never shown
                // together.
                if (mainGrid.Children.Contains(updateCheckContainer))
                {
                    mainGrid.Children.Remove(updateCheckContainer);
                }
            }

            activationWindow = new ActivationContainerWindow(StatusText.bvb(1290), StatusText.bvb(1396), StatusText.bvb(1401));
            activationWindow.OnActivatedSuccessfully += new EventHandler(Activation_SuccessfullyActivated);
            activationWindow.OnActivationCancelled += new EventHandler(Activation_OnActivationCancelled);
            mainGrid.Children.Add(activationWindow);
            activationWindow.UserActivate();
            // The editor is removed after the activation panel is added, so the grid is never left
            // without a panel.
            if (mainGrid.Children.Contains(musicTagControl))
            {
                mainGrid.Children.Remove(musicTagControl);
            }
        }

        void Activation_OnActivationCancelled(object sender, EventArgs e)
        {
            // Removing a newly created delegate works because delegate equality compares target
            // and method, so it matches the one added in Activate_Clicked.
            activationWindow.OnActivatedSuccessfully -= new EventHandler(Activation_SuccessfullyActivated);
            activationWindow.OnActivationCancelled -= new EventHandler(Activation_OnActivationCancelled);
            // Clearing the field lets Activate_Clicked open a new activation panel later.
            activationWindow = null;
            if (!mainGrid.Children.Contains(musicTagControl))
            {
                mainGrid.Children.Add(musicTagControl);
            }
        }

        void Activation_SuccessfullyActivated(object sender, EventArgs e)
        {
            // Only the Purchase item's visibility is refreshed here; the activation panel and
            // editor are left as they are.
            TestVersion_Opened(!ActivationContainerWindow.IsActivated(StatusText.bvb(1385)));
        }


        void mMenu_Tags_RefreshUnchangedItemsWithServerInBackground_Click(object sender, RoutedEventArgs e)
        {
            if (musicTagControl != null)
            {
                musicTagControl.DownloadMissingTags();
            }
        }

        ///////////////////////////////////////////////////////////////////////

        void mMenu_Tags_UndoChanges_Click(object sender, RoutedEventArgs e)
        {
            if (musicTagControl != null)
            {
                musicTagControl.SaveSelectedFiles();
            }
        }

        void mMenu_Help_CheckUpdates_Click(object sender, RoutedEventArgs e)
        {
            if (updateCheckContainer == null)
            {
                // The close event is subscribed only when the container is created, so reopening
                // the update check does not add duplicate handlers.
                updateCheckContainer = new UpdateCheckContainer();
                updateCheckContainer.OnUpdateCheckerClose += new EventHandler(UpdateCheckContainer_OnUpdateCheckerClose);
                UpdateCheckContainer uc = updateCheckContainer;
                uc.Opacity = ValueProvider.bvi(8);
            }
            if (mainGrid.Children.Contains(updateCheckContainer) == false)
            {
                mainGrid.Children.Add(updateCheckContainer);
            }
            if (mainGrid.Children.Contains(musicTagControl))
            {
                mainGrid.Children.Remove(musicTagControl);
            }

            // An open activation panel is dropped and unsubscribed, which also clears
            // activationWindow so activation can be started again afterwards.
            if (activationWindow != null)
            {
                if (mainGrid.Children.Contains(activationWindow))
                {
                    mainGrid.Children.Remove(activationWindow);
                    activationWindow.OnActivatedSuccessfully -= new EventHandler(Activation_SuccessfullyActivated);
                    activationWindow.OnActivationCancelled -= new EventHandler(Activation_OnActivationCancelled);
                    activationWindow = null;
                }
            }


            // The check starts after the grid holds only the update panel.
            updateCheckContainer.StartUpdateCheck();
        }

        void UpdateCheckContainer_OnUpdateCheckerClose(object sender, EventArgs e)
        {
            if (mainGrid.Children.Contains(updateCheckContainer))
            {
                mainGrid.Children.Remove(updateCheckContainer);
            }
            // Contains prevents adding the editor twice if it is already in the grid.
            if (!mainGrid.Children.Contains(musicTagControl))
            {
                mainGrid.Children.Add(musicTagControl);
            }
        }

        ///////////////////////////////////////////////////////////////////////

        void mMenu_View_LoadAllFiles_Click(object sender, RoutedEventArgs e)
        {
            musicTagControl.ApplyAllFilesView();
        }

        void mMenu_View_LoadPartiallyTaggedFile_Click(object sender, RoutedEventArgs e)
        {
            // If the filter cannot be applied, this item is unchecked and All Files is checked.
            // For example, a false result leaves Partially Tagged unchecked and All Files checked;
            // a true result checks this item and returns before All Files is touched.
            if (musicTagControl.ApplyPartiallyTaggedView() == false)
            {
                menuViewPartiallyTaggedFiles.IsChecked = false;
            }
            else
            {
                menuViewPartiallyTaggedFiles.IsChecked = true;
                return;
            }
            menuViewAllFiles.IsChecked = true;
        }

        void mMenu_View_LoadUntaggedFiles_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the partially tagged view: on false, Untagged is unchecked and All
            // Files is checked; on true, only Untagged is checked.
            if (musicTagControl.ApplyUntaggedView() == false)
            {
                menuViewUntaggedFiles.IsChecked = false;
            }
            else
            {
                menuViewUntaggedFiles.IsChecked = true;
                return;
            }
            menuViewAllFiles.IsChecked = true;
        }

        void mMenu_View_LoadModifiedFiles_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern again: a false result falls back to checking All Files, and a true
            // result checks Modified and returns.
            if (musicTagControl.ApplyModifiedView() == false)
            {
                menuViewModifiedFiles.IsChecked = false;
            }
            else
            {
                menuViewModifiedFiles.IsChecked = true;
                return;
            }
            menuViewAllFiles.IsChecked = true;
        }

        /// <summary>
        /// All four View items are enabled or disabled together each time the submenu opens, based
        /// on CanChangeView.
        /// </summary>
        void Settings_Opened(object sender, RoutedEventArgs e)
        {
            // Calls the editor without a null check, so opening the submenu relies on startup
            // having succeeded.
            bool val = musicTagControl.CanChangeView();
            menuViewAllFiles.IsEnabled = val;
            menuViewPartiallyTaggedFiles.IsEnabled = val;
            menuViewUntaggedFiles.IsEnabled = val;
            menuViewModifiedFiles.IsEnabled = val;
        }

        void ViewLoadedAsAllFiles(object sender, EventArgs e)
        {
            // All Files is checked only when ApplyAllFilesView returns true; otherwise its check state is
            // left as it was.
            if (musicTagControl.ApplyAllFilesView() == true)
            {
                menuViewAllFiles.IsChecked = true;
            }
        }
    }
}
