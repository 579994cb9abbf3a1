using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TagLib;
using System.Linq;

namespace MusicTag
{
    /// <summary>
    /// UserControl which contains custom tag value editing controls, along with
    /// a "box" for adding more custom tags.
    /// </summary>
    public partial class CustomTagsUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// True while the tag entry is shown and the tag values are editable. ShowTagEntry sets it
        /// and HideTagEntry clears it, so the add/remove button uses it to decide between opening
        /// and closing the entry.
        /// </summary>
        private bool CustomTagsModified;
        /// <summary>
        /// A value of -1 means identifiers of any length. Any other value is the exact length an
        /// identifier must have, not just an upper bound.
        /// </summary>
        private int currCTIdentifierMaxLen;
        private List<CustomTagUserControl> CTUserControlsList;
        private ExtendedTag activeExtendedTag;
        private string requiredIdentifierSyntaxPrompt;

        #region Constructor

        public string RequiredIdentifierSyntaxPrompt
        {
            get { return requiredIdentifierSyntaxPrompt;}
            set
            {
                requiredIdentifierSyntaxPrompt = value;
                // The handler is copied to a local first so that a subscriber removed between the
                // null check and the call cannot cause a null invocation.
                var h = PropertyChanged;
                if (h == null)
                    return;
                h(this, new PropertyChangedEventArgs("RequiredIdentifierSyntaxPrompt"));
            }
        }

        /// <summary>
        /// Public constructor
        /// </summary>
        public CustomTagsUserControl()
        {
            InitializeComponent();
            CustomTagsModified = false;
            // The control is its own DataContext so that XAML bindings can reach
            // RequiredIdentifierSyntaxPrompt.
            DataContext = this;

            CTUserControlsList = new List<CustomTagUserControl>();
        }

        #endregion Constructor

        #region Public

        public string ActiveFilePath
        {
            set
            {
                // The tag is cleared before the new path is checked. An empty path or a failed
                // load therefore leaves no tag behind from the previous file.
                activeExtendedTag = null;
                while (CTUserControlsList.Count > 0)
                    RemoveCustomTag(CTUserControlsList[0]);

                if (string.IsNullOrWhiteSpace(value))
                    return;

                try
                {
                    TagLib.File CustomTagFile = TagLib.File.Create(value);
                    if (CustomTagFile == null)
                        return;

                    // Only FLAC files get unlimited identifiers (-1). Every other format TagLib
                    // opens is held to 4-character identifiers.
                    currCTIdentifierMaxLen = CustomTagFile.GetType() == typeof(TagLib.Flac.File) ? -1 : 4;

                    switch (currCTIdentifierMaxLen)
                    {
                        // Formats supporting unlimited length custom identifiers
                        case -1:
                            tbEntryId.MaxLength = 0;                // 0 = no limit
                            RequiredIdentifierSyntaxPrompt = "";
                            break;

                        // Known format supporting only a specific length for custom identifers
                        default:
                            tbEntryId.MaxLength = currCTIdentifierMaxLen;
                            RequiredIdentifierSyntaxPrompt = "Required syntax for custom tag is character-length limited.";     // Caution against wanting to create long custom tag names
                            break;
                    }

                    // The extended tag is built after the length limit is set, because
                    // m_DisplayCustomTags filters identifiers by that limit.
                    activeExtendedTag = ExtendedTagFactory.GetExtendedTag(CustomTagFile);

                    m_DisplayCustomTags();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Gets a list of CustomTagValue objects, representing the tag values that
        /// were modified since the active file was loaded
        /// </summary>
        public List<CustomTagValue> ModifiedCustomTagValues
        {
            get
            {
                List<CustomTagValue> ret = new List<CustomTagValue>();

                foreach (CustomTagUserControl cTagUserControl in CTUserControlsList)
                {
                    if (cTagUserControl.IsTagValueModified) {
                        // The removal flag is false because this list reports edited values only.
                        // Removals are reported through the TagRemoved event instead.
                        ret.Add(new CustomTagValue(cTagUserControl.Identifier, cTagUserControl.ModifiedTagValue, false));
                                }
                }

                return ret;
            }
            set
            {
                if (value == null)
                    return;

                foreach (CustomTagValue cTagValue in value)
                {
                    if (cTagValue.IsMarkedForRemoval)
                    {
                        CustomTagUserControl tmpCtuc = null;
                        foreach (CustomTagUserControl cTagUserControl in CTUserControlsList)
                        {
                            // Identifiers match case-insensitively, so "Mood" and "MOOD" refer to
                            // the same control.
                            if (cTagUserControl.Identifier.ToUpper().Equals(cTagValue.Identifier.ToUpper()))
                            {
                                tmpCtuc = cTagUserControl;
                                break;
                            }
                        }
                        if (tmpCtuc != null)
                            RemoveCustomTag(tmpCtuc);
                        continue;
                    }

                    bool foundTag = false;
                    CustomTagUserControl ctuc;
                    foreach (CustomTagUserControl cTagUserControl in CTUserControlsList)
                    {
                        if (cTagUserControl.Identifier.ToUpper().Equals(cTagValue.Identifier.ToUpper()))
                        {
                            cTagUserControl.TagValue = cTagValue.Value;
                            foundTag = true;
                            break;
                        }
                    }

                    // Add new CustomTagUserControl
                    if (!foundTag)
                    {
                        // The control is created with edit mode off, whatever the current entry
                        // state is.
                        ctuc = new CustomTagUserControl(cTagValue.Identifier, currCTIdentifierMaxLen, false);
                        if (activeExtendedTag != null)
                            ctuc.KnownTagDetail = activeExtendedTag.GetKnownTagDetail(cTagValue.Identifier);
                        AddCustomTagToCtrlCollection(ctuc);
                        // The value is assigned after AddCustomTagToCtrlCollection because that
                        // method overwrites TagValue with the value read from the file. Setting it
                        // earlier would lose the incoming value.
                        ctuc.TagValue = cTagValue.Value;
                    }
                }
            }
        }

        /// <summary>
        /// True when a tag value was changed since the active file was loaded.
        /// </summary>
        public bool DidChange
        {
            get { return ModifiedCustomTagValues.Count > 0; }
        }

        #endregion

        #region Private


        /// <summary>
        /// Raised when a TagValue is changed in a contained control
        /// </summary>
        public event CustomTagEventHandler TagValueChanged;

        /// <summary>
        /// Raised when a custom tag is added
        /// </summary>
        public event CustomTagEventHandler TagAdded;

        /// <summary>
        /// Raised when a custom tag is removed
        /// </summary>
        public event CustomTagEventHandler TagRemoved;

        public event PropertyChangedEventHandler PropertyChanged;
                #region List etc.
        /// <summary>
        /// Adds a CustomTagUserControl to a collection and to the grid
        /// </summary>
        private void AddCustomTagToCtrlCollection(CustomTagUserControl ctuc)
        {
            // These handlers are detached in RemoveCustomTag, so every control in the list has
            // exactly one subscription to each.
            ctuc.AllowIdentifierUpdate += CTUserControl_AllowIdentifierUpdate;
            ctuc.RemoveSelected += CTUserControl_RemoveSelected;
            ctuc.TagValueChanged += CTUserControl_TagValueChanged;

            CTUserControlsList.Add(ctuc);

            if (activeExtendedTag != null)
            {
                string identifier = ctuc.Identifier;
                ctuc.KnownTagDetail = activeExtendedTag.GetKnownTagDetail(identifier);
                // The control starts with the value currently stored in the file for this
                // identifier.
                ctuc.TagValue = activeExtendedTag.Read(identifier);
            }

            // The header appears only with the first tag. Later additions leave it as it is.
            if (CTUserControlsList.Count == 1)
            {
                tbHeader.Visibility = Visibility.Visible;
                cdEntry.Width = new GridLength(1);
            }

            // Each tag adds one row. RemoveCustomTag removes one row per tag, which keeps the row
            // count equal to the fixed rows plus the number of tags.
            gridMain.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            // The new tag takes the row of the entry controls, which move one row down
            int rowForButton = Grid.GetRow(btnAddRemove);
            // For example, with the button in row 2, the button moves to row 3, the entry grid
            // takes row 2, and the new tag takes row 1. Tags therefore stay in insertion order
            // above the entry.
            Grid.SetRow(btnAddRemove, rowForButton + 1);
            Grid.SetRow(entryGrid, rowForButton);
            Grid.SetRow(ctuc, rowForButton - 1);
            gridMain.Children.Add(ctuc);
        }

        /// <summary>
        /// Removes a CustomTagUserControl from a collection and the grid
        /// </summary>
        private void RemoveCustomTag(CustomTagUserControl ctuc)
        {
            ctuc.AllowIdentifierUpdate -= CTUserControl_AllowIdentifierUpdate;
            ctuc.RemoveSelected -= CTUserControl_RemoveSelected;
            ctuc.TagValueChanged -= CTUserControl_TagValueChanged;

            CTUserControlsList.Remove(ctuc);

            if (CTUserControlsList.Count == 0)
            {
                // The header stays visible while the entry is open, even when no tags remain.
                if (!CustomTagsModified)
                    tbHeader.Visibility = Visibility.Collapsed;
                cdEntry.Width = new GridLength(0);
            }

            // Remove the control entirely from the grid.  This assumes that every control
            // explicitly uses Grid.SetRow to correctly set their respective rows.
            gridMain.Children.Remove(ctuc);

            // The freed row is filled by shifting the following custom tags up
            int rowForEntry = Grid.GetRow(ctuc);

            foreach (CustomTagUserControl ctControl in CTUserControlsList)
            {
                if (Grid.GetRow(ctControl) > rowForEntry)
                    Grid.SetRow(ctControl, rowForEntry++);
            }

            // The entry grid and the button follow directly after the last shifted tag. For
            // example, removing the tag in row 1 of tags in rows 1 and 2 moves the second tag to
            // row 1, the entry to row 2 and the button to row 3.
            Grid.SetRow(entryGrid, rowForEntry);

            // The last row definition is dropped because the content has been compacted upward,
            // leaving the final row unused.
            gridMain.RowDefinitions.RemoveAt(gridMain.RowDefinitions.Count - 1);
            Grid.SetRow(btnAddRemove, rowForEntry + 1);
        }

        private bool TagExists(string candidateTag)
        {
            // Comparison is case-insensitive, matching how identifiers are looked up elsewhere in
            // this control.
            candidateTag = candidateTag.ToUpper();
            foreach (CustomTagUserControl ctuc in CTUserControlsList)
            {
                if (string.Equals(candidateTag, ctuc.Identifier.ToUpper()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the entry for a new custom tag and makes all custom tag values editable
        /// </summary>
        private void ShowTagEntry()
        {
            // The entry column is widened only when tags already exist. With no tags,
            // AddCustomTagToCtrlCollection widens it when the first tag is added.
            if (CTUserControlsList.Count > 0)
            {
                cdEntry.Width = new GridLength(1);

                foreach (CustomTagUserControl ctuc in CTUserControlsList)
                    ctuc.IsInEditMode = true;
            }

            tbHeader.Visibility = Visibility.Visible;

            entryGrid.Visibility = Visibility.Visible;
            CustomTagsModified = true;
            btnAddRemove.Content = "-";
        }

        /// <summary>
        /// Hides the entry for a new custom tag and makes all custom tag values read-only
        /// </summary>
        private void HideTagEntry()
        {
            entryGrid.Visibility = Visibility.Collapsed;
            // The typed text is cleared so that reopening the entry starts from an empty
            // identifier.
            tbEntryId.Text = "";

            if (CTUserControlsList.Count == 0)
                tbHeader.Visibility = Visibility.Collapsed;

            foreach (CustomTagUserControl ctuc in CTUserControlsList)
                ctuc.IsInEditMode = false;

            btnAddRemove.Content = "+";
            CustomTagsModified = false;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Called when the user tries to edit the identifier of a contained control.
        /// This method is called to verify that the new identifier does not conflict
        /// with any other existing identifiers.
        /// </summary>
        private bool CTUserControl_AllowIdentifierUpdate(object sender, string newIdentifier)
        {
            CustomTagUserControl ctControl = sender as CustomTagUserControl;

            // A blank identifier is refused before the duplicate check.
            if ((ctControl == null) || string.IsNullOrWhiteSpace(newIdentifier))
                return false;

            // A rename is allowed only when no control already has the identifier, ignoring case.
            // This includes the control being renamed, so a change that only alters case is
            // refused.
            bool allowUpdate = !TagExists(newIdentifier);

            // Raise events that tell listeners that one tag was "replaced" with another
            if (allowUpdate)
            {
                var removedHandler = TagRemoved;
                // Listeners never hear about RATING. A rename is reported as a removal of the old
                // identifier followed by an addition of the new one, each sent only when that
                // identifier is not RATING.
                if (!ctControl.Identifier.ToUpper().Equals("RATING") && removedHandler != null)
                    removedHandler(this, new CustomTagEventArgs(new CustomTagValue(ctControl.Identifier, "", true)));

                var addedHandler = TagAdded;
                if (!newIdentifier.ToUpper().Equals("RATING") && addedHandler != null)
                    addedHandler(this, new CustomTagEventArgs(new CustomTagValue(newIdentifier, "", false)));
            }
            return allowUpdate;
        }

        /// <summary>
        /// Called when a contained control has been selected to be removed
        /// </summary>
        private void CTUserControl_RemoveSelected(object sender, EventArgs e)
        {
            CustomTagUserControl ctuc = sender as CustomTagUserControl;
            if (ctuc != null)
                RemoveCustomTag(ctuc);

            var handler = TagRemoved;

            if (!ctuc.Identifier.ToUpper().Equals("RATING"))
            {
            if (handler != null)
                handler(this, new CustomTagEventArgs(new CustomTagValue(ctuc.Identifier, "", true)));
            }
        }

        private void CTUserControl_TagValueChanged(object sender, CustomTagEventArgs e)
        {
            var handler = TagValueChanged;

            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Called when the user clicks the button to show the tag entry or to add a new tag
        /// </summary>
        private void btn_AddRemoveClick(object sender, RoutedEventArgs e)
        {
            if (CustomTagsModified)
            {
                // Semicolons are stripped from the typed identifier before it is used.
                string tagId = tbEntryId.Text.Trim().Replace(";", "");

                // Length-limited identifiers are added as soon as they are complete
                if ((tagId.Length != 0) && (currCTIdentifierMaxLen == -1) && (tbEntryId.Background != CustomTagUserControl.ErrorBrush))
                    m_AddNewCustomTag(tagId);

                // The entry background is reset so that an error colour does not carry over to the
                // next time the entry is opened.
                tbEntryId.Background = System.Windows.Media.Brushes.White;
                HideTagEntry();
                return;
            }

            ShowTagEntry();
        }

        /// <summary>
        /// Called when the text of the new tag identifier changes
        /// </summary>
        private void txt_EntryIdChanged(object sender, TextChangedEventArgs e)
        {
            string tagId = tbEntryId.Text.Trim().Replace("~", "");

            // In a length-limited format, any length other than the exact one is marked as an
            // error, except an empty box, which stays neutral.
            if ((currCTIdentifierMaxLen != -1) && (tagId.Length != currCTIdentifierMaxLen))
            {
                tbEntryId.Background = tagId.Length == 0 ? System.Windows.Media.Brushes.White : CustomTagUserControl.ErrorBrush;
                return;
            }

            // Duplicates are rejected case-insensitively before any tag is added.
            if (TagExists(tagId))
            {
                tbEntryId.Background = CustomTagUserControl.ErrorBrush;
                return;
            }

            if (currCTIdentifierMaxLen != -1)  // Requirements met for identifier to be Succinct
            {
                // In a length-limited format, the tag is added the moment a unique identifier
                // reaches the required length. No button click is needed.
                m_AddNewCustomTag(tagId);
                return;
            }

            if (!tbEntryId.Text.Contains("~"))
            {
                RequiredIdentifierSyntaxPrompt = "Required syntax for custom tag is character-length limited.";
                tbEntryId.Background = System.Windows.Media.Brushes.White;
                return;
            }

            RequiredIdentifierSyntaxPrompt = "Custom tag identifier contains an invalid character.";
            tbEntryId.Background = CustomTagUserControl.ErrorBrush;
        }

        #endregion Event Handlers

        #region Utility

        /// <summary>
        /// Rebuilds the custom tag controls from the active extended tag
        /// </summary>
        private void m_DisplayCustomTags()
        {
            if (activeExtendedTag == null)
                return;

            int count = CTUserControlsList.Count;
            // The count is captured beforehand because every removal shrinks the list. Removing
            // index 0 that many times empties it.
            for (int i = 0; i < count; i++)
                RemoveCustomTag(CTUserControlsList[0]);

            List<string> allCTIdentifiers = activeExtendedTag.ReadCTIS();
            if ((allCTIdentifiers == null) || allCTIdentifiers.Count == 0)
                return;

            foreach (string tmpCTIS in allCTIdentifiers)
            {
                // Blank identifiers read from the file are skipped rather than shown.
                if (string.IsNullOrWhiteSpace(tmpCTIS))
                    continue;

                // Identifiers of a length-limited format must have exactly that length
                if ((currCTIdentifierMaxLen != -1) && (tmpCTIS.Length != currCTIdentifierMaxLen))
                    continue;

                // New controls take the current edit state, so tags loaded while the entry is open
                // are editable at once.
                CustomTagUserControl newCTUC = new CustomTagUserControl(tmpCTIS, currCTIdentifierMaxLen, CustomTagsModified);
                newCTUC.KnownTagDetail = activeExtendedTag.GetKnownTagDetail(tmpCTIS);

                AddCustomTagToCtrlCollection(newCTUC);
            }
        }

        private void m_AddNewCustomTag(string tagIdentifier)
        {
            CustomTagUserControl ctControl = new CustomTagUserControl(tagIdentifier, currCTIdentifierMaxLen, true);
            
            if (activeExtendedTag != null)
                ctControl.KnownTagDetail = activeExtendedTag.GetKnownTagDetail(tagIdentifier);

            AddCustomTagToCtrlCollection(ctControl);

            // Raise an event that tells listeners a tag was added
            var handler = TagAdded;

            // RATING is added to the panel but not reported to listeners, consistent with the
            // rename and remove events.
            if (!tagIdentifier.ToUpper().Equals("RATING"))
            {
             if (handler != null)
                 handler(this, new CustomTagEventArgs(new CustomTagValue(tagIdentifier, "", false)));
            }

            // The box is cleared so the next identifier can be typed straight away.
            tbEntryId.Text = "";
            tbEntryId.Background = System.Windows.Media.Brushes.White;
         }
        #endregion

        #endregion
    }
}
