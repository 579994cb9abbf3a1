using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;

namespace MusicTag.UpdateChecker
{
    public class UpdateAvailableControl : UserControl, IComponentConnector
    {
        internal StackPanel stackPanel1;

        internal Button buttonGetUpdate;

        private bool _contentLoaded;

        public UpdateAvailableControl()
        {
            InitializeComponent();
        }

        private void ButtonGetUpdate_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(StringTable.bvb(16201));
            }
            catch (Exception)
            {
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (!_contentLoaded)
            {
                _contentLoaded = true;
                Application.LoadComponent(this, new Uri("/musictag;component/updatechecker/upd" + "ateavailablecontrol.xaml", UriKind.Relative));
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, Object target)
        {
            switch (connectionId)
            {
                case 1:
                    stackPanel1 = (StackPanel)target;
                    return;

                case 2:
                    buttonGetUpdate = (Button)target;
                    buttonGetUpdate.Click += new RoutedEventHandler(ButtonGetUpdate_OnClick);
                    return;

                default:
                    _contentLoaded = true;
                    return;
            }
        }
    }
}
