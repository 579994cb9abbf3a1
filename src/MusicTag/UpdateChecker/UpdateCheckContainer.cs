namespace MusicTag.UpdateChecker
{
    using MusicTag.Properties;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Threading;

    public partial class UpdateCheckContainer : UserControl, IComponentConnector
    {
        private EventHandler OnUpdateCheckerCloseEvent;
        private Thread updateThread;
        private UpdateProgressControl updateProgress;
        private UpdateAvailableControl updateAvailable;
        private NoUpdatesControl noUpdates;
        private bool isChecking;
        private bool _contentLoaded;

        public event EventHandler OnUpdateCheckerClose
        {
            add
            {
                EventHandler OnUpdateCheckerClose = this.OnUpdateCheckerCloseEvent;
                while (true)
                {
                    EventHandler e = OnUpdateCheckerClose;
                    OnUpdateCheckerClose = Interlocked.CompareExchange<EventHandler>(ref this.OnUpdateCheckerCloseEvent, (EventHandler) Delegate.Combine(OnUpdateCheckerClose, value), OnUpdateCheckerClose);
                    if (ReferenceEquals(OnUpdateCheckerClose, e))
                    {
                        return;
                    }
                }
            }
            remove
            {
                EventHandler OnUpdateCheckerClose = this.OnUpdateCheckerCloseEvent;
                while (true)
                {
                    EventHandler e = OnUpdateCheckerClose;
                    OnUpdateCheckerClose = Interlocked.CompareExchange<EventHandler>(ref this.OnUpdateCheckerCloseEvent, (EventHandler) Delegate.Remove(OnUpdateCheckerClose, value), OnUpdateCheckerClose);
                    if (ReferenceEquals(OnUpdateCheckerClose, e))
                    {
                        return;
                    }
                }
            }
        }

        public UpdateCheckContainer()
        {
            this.InitializeComponent();
            this.isChecking = false;
            this.updateProgress = new UpdateProgressControl();
            this.updateAvailable = new UpdateAvailableControl();
            this.noUpdates = new NoUpdatesControl();
        }

        public void StartUpdateCheck()
        {
            if (this.isChecking)
            {
                return;
            }
            this.isChecking = true;
            updateProgressContainer.Children.Clear();
            updateProgressContainer.Children.Add(this.updateProgress);
            this.updateThread = new Thread(new ThreadStart(this.BackgroundCheck));
            this.updateThread.Start();
        }

        private void BackgroundCheck()
        {
            if (UpdateComparison.UpdateAvailable(Assembly.GetExecutingAssembly()))
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(this.UpdateAvailable));
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(this.UpdateNotAvailable));
            }
            this.isChecking = false;
        }

        private void imageCloseButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.OnCancelButtonClick(null, null);
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri(StringTable.bvb(16345), UriKind.Relative));
            }
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            if (this.OnUpdateCheckerCloseEvent != null)
            {
                this.OnUpdateCheckerCloseEvent(this, null);
            }
        }

        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 2:
                    this.gridPanelAlignCenter = (Grid) target;
                    return;

                case 3:
                    this.imageCloseButton = (Image) target;
                    this.imageCloseButton.MouseUp += new MouseButtonEventHandler(this.imageCloseButton_MouseUp);
                    return;

                case 4:
                    this.updateProgressContainer = (Grid) target;
                    return;

                case 5:
                    this.buttonCancel = (System.Windows.Controls.Button) target;
                    this.buttonCancel.Click += new RoutedEventHandler(this.OnCancelButtonClick);
                    return;

                default:
                    this._contentLoaded = true;
                    return;
            }
        }

        private void UpdateAvailable()
        {
            updateProgressContainer.Children.Clear();
            this.UpdateLayout();
            updateProgressContainer.Children.Add(this.updateAvailable);
        }

        private void UpdateNotAvailable()
        {
            updateProgressContainer.Children.Clear();
            this.UpdateLayout();
            updateProgressContainer.Children.Add(this.noUpdates);
        }

        internal Grid gridPanelAlignCenter;
        internal Image imageCloseButton;
        internal Grid updateProgressContainer;
        internal System.Windows.Controls.Button buttonCancel;
    }
}
