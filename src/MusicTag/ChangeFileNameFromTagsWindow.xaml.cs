/*
 * Dialog where the user picks a file-name structure of path segments, which the caller reads after
 * closing. The embedded user control owns the live list. This window rechecks that list on each
 * change event to enable Save, and copies it into FileNameStructure when the window closes,
 * whether the user saved or cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for ChangeFileNameFromTagsWindow.xaml
    /// </summary>
    public partial class ChangeFileNameFromTagsWindow : Window
    {
        private List<PathSegmentDescription> fileNameStructure;
        public List<PathSegmentDescription> FileNameStructure
        {
            get
            {
                return fileNameStructure;
            }
            set
            {
                fileNameStructure = value;
            }
        }

        public ChangeFileNameFromTagsWindow()
        {
            this.InitializeComponent();

            Closing += new CancelEventHandler(this.OnWindowClosing);
            fileNameStructureUserControl.OnFileNameStructureChanged += new EventHandler(this.OnFileNameStructureChanged);
            // Called once by hand so that Save starts in the right state. The control already
            // built its list inside InitializeComponent, before this handler was attached.
            this.OnFileNameStructureChanged(null, null);
        }

        public void OnWindowClosing(Object sender, CancelEventArgs e)
        {
            FileNameStructure = fileNameStructureUserControl.FileNameStructure;
        }

        private void buttonSave_Click(Object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog, which raises Closing and
            // copies the structure out.
            this.DialogResult = true;
        }

        private void buttonCancel_Click(Object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void OnFileNameStructureChanged(Object sender, EventArgs e)
        {
            // Save is enabled only if at least one segment is something other than None.
            this.buttonSave.IsEnabled = this.fileNameStructureUserControl.FileNameStructure.Any(pathSegment => pathSegment.SegmentType != EPathSegmentTypes.None);
        }
    }
}
