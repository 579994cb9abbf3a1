/*
 * Lets the user build a file path from three combo boxes, each picking a segment from
 * PathSegmentDescription.PathSegmentTextList. The control shows a preview path and publishes the
 * choice as a three-item list. The constructor preselects the boxes from the saved
 * Preferences.FilePathSegments and then builds the list. Each selection change rebuilds both the
 * preview and the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for FileNameStructureUserControl.xaml
    /// </summary>
    public partial class FileNameStructureUserControl : UserControl
    {
        public event System.EventHandler OnFileNameStructureChanged;
        private List<PathSegmentDescription> fileNameStructure;
        
        public List<PathSegmentDescription> FileNameStructure
        {
            get
            {
                return fileNameStructure;
            }
            // Private so only this control replaces the list. Every set raises
            // OnFileNameStructureChanged with a null sender and null args, even when the new list
            // equals the old one.
            private set
            {
                fileNameStructure = value;

                if (OnFileNameStructureChanged != null)
                    OnFileNameStructureChanged(null, null);
            }
        }

        public FileNameStructureUserControl()
        {
            this.InitializeComponent();

            comboBoxFileName1.ItemsSource = PathSegmentDescription.PathSegmentTextList;
            comboBoxFileName2.ItemsSource = PathSegmentDescription.PathSegmentTextList;
            comboBoxFileName3.ItemsSource = PathSegmentDescription.PathSegmentTextList;

            // Needs at least three saved entries; with fewer, the indexing below throws.
            List<PathSegmentDescription> filePathSegment = Preferences.FilePathSegments;
            comboBoxFileName1.SelectedIndex = filePathSegment[0].SegmentValueIndex;
            comboBoxFileName2.SelectedIndex = filePathSegment[1].SegmentValueIndex;
            comboBoxFileName3.SelectedIndex = filePathSegment[2].SegmentValueIndex;

            // Built from the boxes' selected indexes, so the list matches what is displayed.
            this.FileNameStructure = new List<PathSegmentDescription>() { new PathSegmentDescription(comboBoxFileName1.SelectedIndex), new PathSegmentDescription(comboBoxFileName2.SelectedIndex), new PathSegmentDescription(comboBoxFileName3.SelectedIndex) };
        }

        private void ComboBox_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            GenerateLabelExampleFilePath();
            this.FileNameStructure = new List<PathSegmentDescription>() { new PathSegmentDescription(comboBoxFileName1.SelectedIndex), new PathSegmentDescription(comboBoxFileName2.SelectedIndex), new PathSegmentDescription(comboBoxFileName3.SelectedIndex) };
        }

        private void GenerateLabelExampleFilePath()
        {
            String filePath = "";

            // A box with no selection, or with an empty text item, adds nothing to the preview.
            if (string.IsNullOrEmpty((String)comboBoxFileName1.SelectedItem) == false)
                filePath = filePath + comboBoxFileName1.SelectedItem.ToString() + @"\";

            if (string.IsNullOrEmpty((String)comboBoxFileName2.SelectedItem) == false)
                filePath = filePath + comboBoxFileName2.SelectedItem.ToString() + @"\";

            if (string.IsNullOrEmpty((String)comboBoxFileName3.SelectedItem) == false)
                filePath = filePath + comboBoxFileName3.SelectedItem.ToString();

            // Drops one trailing separator left by an empty later box. For example, "A\B\" becomes
            // "A\B", and "A\" becomes "A".
            if (filePath.EndsWith(@"\") == true)
                filePath = filePath.Remove(filePath.Length - 1, 1);

            labelFilePathExample.Text = filePath;
        }
    }
}
