using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;

namespace MusicTag.UpdateChecker
{
    public class NoUpdatesControl : UserControl, IComponentConnector
    {
        private bool _contentLoaded;

        public NoUpdatesControl()
        {
            InitializeComponent();
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (!_contentLoaded)
            {
                _contentLoaded = true;
                Application.LoadComponent(this, new Uri("/musictag;component/updatechecker/nou" + "pdatescontrol.xaml", UriKind.Relative));
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, Object target)
        {
            _contentLoaded = true;
        }
    }
}
