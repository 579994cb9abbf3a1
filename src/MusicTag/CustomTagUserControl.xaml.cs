using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MusicTag
{
    /// <summary>
    /// Interaction logic for CustomTagUserControl.xaml
    /// </summary>
    public partial class CustomTagUserControl : UserControl
    {
        #region Members
        public event AllowIdentifierUpdateEventHandler AllowIdentifierUpdate;
        public event EventHandler RemoveSelected;
        public event CustomTagEventHandler TagValueChanged;

        private int requiredIdentifierLength;

        //value that ignore TextChanged events on control
        private bool suspendEvents = false;

        private CustomTagValue tagValue;
        public static SolidColorBrush ErrorBrush;

        //tracks modifications to tag value by user, ignore mods made by C# code
        private bool modified;        

        private KnownTagDetail knownTagDetail;
        
        
        #endregion Members

        static CustomTagUserControl()
        {
            // This is a light red brush that is shared by every instance. Any change to it affects
            // all rows.
            ErrorBrush = new SolidColorBrush(Color.FromArgb(255, 255, 200, 200));
        }

        /// <summary>
        /// Returns the value the tag was last set to
        /// </summary>
        public string TagValue { 
            get
            {
                return tagValue.Value;
            }
            set
            {
                //initialize with set value and unmodified state
                tagValue.Value = value;

                // Setting the text raises tbValue_TextChanged. Suspending events keeps this
                // programmatic load from marking the row modified or raising TagValueChanged.
                SetSuspendEvents(new Action(delegate() {
                    tbValue.Text = (value == null) ? "" : value;
                }));

                // This runs after the text is set, so a freshly loaded value always starts in the
                // unmodified state.
                IsTagValueModified = false;
            }
        }

        /// <summary>
        /// Identifier value either from known tag or custom tag
        /// </summary>
        public string Identifier
        {
            get
            {
                return tagValue.Identifier;
            }
            set
            {
                //update field and display
                tagValue = new CustomTagValue(value);

                // Replacing tagValue with a new CustomTagValue drops the previous value, so the
                // value box is cleared as well to keep the display in step.
                SetSuspendEvents(new Action(delegate() {
                    if (tbIdentifier != null)
                    {
                        tbIdentifier.Text = (value == null) ? "" : value;
                    }
                    if (txtIdentifier.Text != null)
                    {
                        txtIdentifier.Text = (value == null) ? "" : value;
                    }
                    if (tbValue != null)
                    {
                        tbValue.Text = "";
                    }
                }));
            }
        }

        /// <summary>
        /// Returns the value currently entered by the user
        /// </summary>
        public string ModifiedTagValue
        {
            get
            {
                return tbValue.Text;
            }
        }

        /// <summary>
        /// Indicates the user altered the value
        /// </summary>
        public bool IsTagValueModified
        {
            get
            {
                return modified;
            }
            private set
            {
                modified = value;
            }
        }

        /// <summary>
        /// Indicates whether the control is in edit mode.
        /// Edit mode toggles display of identifier textbox and label.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                if (txtIdentifier != null)
                {
                    // Edit mode is read from the label's visibility, which the constructor sets
                    // opposite to the textbox.
                    return txtIdentifier.Visibility == Visibility.Collapsed;
                }
                return false;
            }
            set
            {
                txtIdentifier.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
                tbIdentifier.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns the KnownTagDetail for underlying identifier value
        /// </summary>
        public KnownTagDetail KnownTagDetail
        {
            get
            {
                return knownTagDetail;
            }
            set
            {
                // A known tag that may not be edited shows its value read-only.
                knownTagDetail = value;
                tbValue.IsReadOnly = value != null && !value.AllowEdit;
            }
        }


        /// <summary>
        /// Instantiates new custom-tag control. By default, displays value using label. Use
        /// edit-mode for editing purposes.
        /// </summary>
        /// <param name="identifier">tag name for known tags, user-generated for custom tags</param>
        /// <param name="requiredIdentifierLength">required length of identifier text, use -1 for documentor tag, 4 for ID3v2.4 tags</param>
        public CustomTagUserControl(String identifier, int requiredIdentifierLength, bool editMode = false)
        {
            InitializeComponent();
            this.requiredIdentifierLength = requiredIdentifierLength;
            txtIdentifier.Visibility = editMode ? Visibility.Collapsed : Visibility.Visible;
            tbIdentifier.Visibility = editMode ? Visibility.Visible : Visibility.Collapsed;

            // A value of -1 means there is no fixed length, so MaxLength is left at its default of
            // unlimited.
            if (requiredIdentifierLength != -1)
            {
                tbIdentifier.MaxLength = requiredIdentifierLength;
            }

            // The visibility is set before this line, so IsInEditMode is already correct while the
            // identifier is being loaded.
            Identifier = identifier;
            txtIdentifier.Text = identifier;
            tbIdentifier.Text = identifier;
            IsTagValueModified = false;
        }

        #region Component Event Handlers
        /// <summary>
        /// Updates identifier text, first checks against required length
        /// </summary>
        private void tbIdentifier_TextChanged(object sender, TextChangedEventArgs e)
        {
            //remove interior spaces
            String name = tbIdentifier.Text.Trim().Replace(@" ","");
            // A name such as " a b c d " becomes "abcd" before these comparisons, so it counts as
            // length 4.
            String origName = this.Identifier;

            //check for equivalence to move on
            if (origName == null || !name.Equals(origName))
            {
                //disallow typing of identifiers up to required length
                if (requiredIdentifierLength != -1 && name.Length != requiredIdentifierLength)
                {
                    tbIdentifier.Background = ErrorBrush;
                    return;
                }

                //allow check for identifier in use
                bool newNameAllowed = true;
                // If no handler is attached, any name of the right length is accepted.
                if (AllowIdentifierUpdate != null)
                {
                    newNameAllowed = AllowIdentifierUpdate(this, name);
                }

                // When the host rejects the name, the identifier stays at its previous value and
                // only the box is marked.
                if (!newNameAllowed)
                {
                    tbIdentifier.Background = ErrorBrush;
                    return;
                }

                //update textbox and label's name
                Identifier = name;
                tbIdentifier.Background = Brushes.White;
                txtIdentifier.Text = name;
            }
            else
            {
                // Retyping the current name clears an error colour left by an earlier invalid
                // entry.
                tbIdentifier.Background = Brushes.White;
            }
        }

        /// <summary>
        /// Updates value text
        /// </summary>
        private void tbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = tbValue.Text;

            // Empty text is never flagged, so a numeric tag may be left blank. For an integer tag,
            // "12" passes and "12a" or "1.5" is flagged.
            if (text != null && text.Length > 0 && knownTagDetail != null && knownTagDetail.TagType == KnownTagType.IntegerType)
            {
                int i;

                //flag fields as not acceptable unless value is null or numeric
                if (!Int32.TryParse(text, out i))
                {
                    tbValue.Background = ErrorBrush;
                }
                else
                {
                    tbValue.Background = Brushes.White;
                }
            }
            else
            {
                tbValue.Background = Brushes.White;
            }

            // The background is recomputed before this check, so values set by code are flagged
            // for numeric tags too. Only user typing sets the modified state or notifies the host.
            if (suspendEvents)
            {
                return;
            }

            IsTagValueModified = true;

            // The handler is copied first so that an unsubscribe between the null check and the
            // call cannot leave a null delegate.
            CustomTagEventHandler localEvent = TagValueChanged;
            if (localEvent != null)
            {
                localEvent(this, new CustomTagEventArgs(new CustomTagValue(Identifier, text, false)));
            }
        }


        /// <summary>
        /// Pass remove click to parent
        /// </summary>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            EventHandler localRemoveSelected = RemoveSelected;

            if (localRemoveSelected != null)
            {
                localRemoveSelected(this, new EventArgs());
            }
        }
        #endregion Component Event Handlers
        
        #region Misc Methods
        /// <summary>
        /// Sets suspendEvents flag that prevents calls to event
        /// handlers for TextChanged
        /// </summary>
        private void SetSuspendEvents(Action e)
        {
            suspendEvents = true;
            try
            {
                // Dispatcher.Invoke runs the action synchronously, and TextChanged fires during
                // the assignment, so the handlers still see suspendEvents as true. The finally
                // block clears the flag even if the action throws, so later user edits are not
                // silently ignored.
                this.Dispatcher.Invoke(e);
            }
            finally
            {
                suspendEvents = false;
            }
        }
        #endregion Misc Methods

        
    }
}
