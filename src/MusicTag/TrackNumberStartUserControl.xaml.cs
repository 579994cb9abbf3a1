using System;
using System.Windows.Controls;

namespace MusicTag
{
    /// <summary>
    /// Asks for the first track number of an auto-numbering and shows the numbers the selected
    /// tracks will get.
    /// </summary>
    public partial class TrackNumberStartUserControl : UserControl
    {
        private uint trackNumberOffset;

        public TrackNumberStartUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The number typed in, or 1 when the text is not a positive number.
        /// </summary>
        public uint TrackNumberStart
        {
            get
            {
                uint start;
                return uint.TryParse(textBoxTrackNumberStart.Text.Trim(), out start) && start > 0 ? start : 1;
            }
        }

        /// <summary>
        /// How many tracks are numbered.
        /// </summary>
        public uint TrackNumberOffset
        {
            set
            {
                trackNumberOffset = value;
                ShowRange();
            }
        }

        private void TextBoxTrackNumberStart_TextChanged(object sender, TextChangedEventArgs e)
        {
            ShowRange();
        }

        private void ShowRange()
        {
            if (textBlockTrackNumberRange == null)
                return;
            uint start = TrackNumberStart;
            textBlockTrackNumberRange.Text = trackNumberOffset == 0 ? "" : string.Format("{0} - {1}", start, start + trackNumberOffset - 1);
        }
    }
}
