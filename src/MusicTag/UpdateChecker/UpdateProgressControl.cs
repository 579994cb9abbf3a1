namespace MusicTag.UpdateChecker
{
    using MusicTag.Properties;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public class UpdateProgressControl : UserControl, IComponentConnector
    {
        private bool _contentLoaded;

        public UpdateProgressControl()
        {
            this.InitializeComponent();
            this.progressPicture.Image = MusicTag.Properties.Resources.BitmapResourceK;
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri(StringTable.bvb(15381), UriKind.Relative));
            }
        }

        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 2:
                    this.label1 = (Label) target;
                    return;

                case 3:
                    this.progressPicture = (System.Windows.Forms.PictureBox) target;
                    return;
            }
            this._contentLoaded = true;
        }

        internal Label label1;
        internal System.Windows.Forms.PictureBox progressPicture;
    }
}
