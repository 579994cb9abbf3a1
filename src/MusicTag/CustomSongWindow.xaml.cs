/*
 * Dialog that asks for the first track number when auto-numbering tracks. The constructor hands
 * the count of selected tracks to the embedded control as its offset. After Confirm or Cancel,
 * TrackNumberStart reads the chosen start back from that control.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for CustomSongWindow.xaml
    /// </summary>
    public partial class AutoNumberSelectionWindow : Window
    {
        public UInt32 TrackNumberStart
        {
            get
            {
                return trackNumberStartUserControl.TrackNumberStart;
            }
        }

        public AutoNumberSelectionWindow(UInt32 numSelectedTracks)
        {
            this.InitializeComponent();

            // The offset is the selected track count, passed on unchanged.
            trackNumberStartUserControl.TrackNumberOffset = numSelectedTracks;
        }

        private void buttonConfirm_Click(Object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void buttonCancel_Click(Object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
