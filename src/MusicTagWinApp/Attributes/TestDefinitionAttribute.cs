using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace MusicTagWinApp.Attributes
{
    /// <summary>
    /// Find and replace support for a text box.
    /// </summary>
    class TestDefinitionAttribute
    {

        TextBox m_CollectionDecorator;
        bool m_QueueDecorator;
        string m_WatcherDecorator;

        /// <summary>
        /// Set the match case property.
        /// </summary>
        public void ManageDefinition(bool skipasset) { this.m_QueueDecorator = skipasset; }

        /// <summary>
        /// The match case property. When true, matching is case sensitive.
        /// </summary>
        /// <returns>The current value of the match case property.</returns>
        public bool RateDefinition() { return m_QueueDecorator; }

        /// <summary>
        /// Set the search string.
        /// </summary>
        /// <param name="def">The search string.</param>
        public void SearchDefinition(string def) { m_WatcherDecorator = def; }

        /// <summary>
        /// The search string.
        /// </summary>
        /// <returns>The current value of the search string.</returns>
        public string CallDefinition() { return m_WatcherDecorator; }

        /// <summary>
        /// Find the previous match before the current position.
        /// </summary>
        public void AddDefinition()
        {
            // An empty search string does nothing. It must not be null, because Any throws on
            // null.
            if (!CallDefinition().Any())
            {
                return;
            }

            int indexstart = -1;
            if (m_CollectionDecorator.SelectionStart > 0)
            {
                // Searches backward from the character just before the selection start, so the
                // current selection is not found again. With the caret at 0 the search is skipped
                // and the index stays -1, which is reported as not found.
                indexstart = m_CollectionDecorator.Text.LastIndexOf(CallDefinition(), m_CollectionDecorator.SelectionStart - 1, RateDefinition() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
            }

            DeleteDefinition(indexstart);
        }

        /// <summary>
        /// Find the next match after the current selection.
        /// </summary>
        public void StartDefinition()
        {
            if (!CallDefinition().Any())
            {
                return;
            }

            // Searches from the end of the selection, so a selected match is skipped. For example,
            // a selection at 10 with length 4 starts the search at 14.
            int indexstart = m_CollectionDecorator.Text.IndexOf(CallDefinition(), EnableConfiguration(m_CollectionDecorator) + SetupConfiguration(m_CollectionDecorator), RateDefinition() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);

            DeleteDefinition(indexstart);
        }

        /// <summary>
        /// Select the match at the given index, or report that the search string was not found.
        /// </summary>
        /// <param name="index"></param>
        void DeleteDefinition(int index)
        {
            if (index >= 0)
            {
                m_CollectionDecorator.SelectionStart = index;
                m_CollectionDecorator.SelectionLength = CallDefinition().Length;
                m_CollectionDecorator.ScrollToCaret();
                return;
            }

            // The message shows the search string that was not found.
            FillConfiguration(String.Format(MusicTagWinApp.Properties.Resources.ResetBridge(), CallDefinition()));
        }

        /// <summary>
        /// Replace the currently selected search match with new text.
        /// </summary>
        public void Replace(string replaceText)
        {
            if (!CallDefinition().Any())
            {
                return;
            }

            // A null selection is treated as empty, so it never equals the search string.
            string st = m_CollectionDecorator.SelectedText == null ? "" : m_CollectionDecorator.SelectedText;

            if (st.Equals(CallDefinition(), RateDefinition() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase))
            {
                int ndx = EnableConfiguration(m_CollectionDecorator);
                m_CollectionDecorator.Paste(replaceText);

                // Paste leaves the caret after the inserted text. Reselecting the replacement
                // makes the following search start after it, so the replacement is never matched
                // again.
                m_CollectionDecorator.SelectionStart = ndx;
                m_CollectionDecorator.SelectionLength = replaceText.Length;
            }

            // Runs even when the selection was not a match, so the first Replace only moves to the
            // next match.
            StartDefinition();
        }

        /// <summary>
        /// Replace all search matches with new text.
        /// </summary>
        public void FillDefinition(string value)
        {
            if (!CallDefinition().Any())
            {
                return;
            }

            //Prevent an infinite loop by doing nothing.
            if (value == CallDefinition())
            {
                return;
            }

            int start = 0, count = 0, NewInd = 0;

            //Find all indices of the search string.
            while (true)
            {
                start = m_CollectionDecorator.Text.IndexOf(CallDefinition(), start, RateDefinition() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
                if (start < 0)
                {
                    break;
                }

                count++;
                NewInd = start;
                // Advancing by the search length counts only non-overlapping matches. For example,
                // "aaaa" holds two matches of "aa".
                start += CallDefinition().Length;
            }

            //Count <= 0 means the search string was not found.
            if (count > 1)
            {
                // SelectAll followed by Paste replaces the whole text as one edit of the text box.
                m_CollectionDecorator.SelectAll();
                // Start 1 is one-based and count -1 replaces every match. Binary compares case,
                // while Text ignores it.
                m_CollectionDecorator.Paste(Strings.Replace(m_CollectionDecorator.Text, CallDefinition(), value, 1, -1, RateDefinition() ? Microsoft.VisualBasic.CompareMethod.Binary : Microsoft.VisualBasic.CompareMethod.Text));

                //Reset search point.
                m_CollectionDecorator.SelectionStart = 0;
                m_CollectionDecorator.SelectionLength = 0;
                m_CollectionDecorator.ScrollToCaret();
            }
            else if (count == 1)
            {
                // With only one match, only that span is selected and replaced. NewInd holds its
                // start.
                m_CollectionDecorator.SelectionStart = NewInd;
                m_CollectionDecorator.SelectionLength = CallDefinition().Length;
                m_CollectionDecorator.Paste(value);
                m_CollectionDecorator.SelectionStart = 0;
                m_CollectionDecorator.SelectionLength = 0;
                m_CollectionDecorator.ScrollToCaret();
            }
        }

        /// <summary>
        /// Handle the accelerator key sequences.
        /// </summary>
        private sealed class BroadcasterGetterRecord
        {
            public TextBox filterPool;
            public TestDefinitionAttribute creatorPool;

            /// <summary>
            /// Process Key events in the Find/Replace dialog.
            /// </summary>
            /// <param name="first"></param>
            /// <param name="pred"></param>
            internal void InstantiateAnnotation(object first, KeyEventArgs pred)
            {
                if (pred.Control && pred.KeyCode == Keys.A)
                {
                    filterPool.SelectAll();
                    return;
                }

                if (pred.Control && pred.KeyCode == Keys.Z)
                {
                    //Undo once to revert a search match replacement.
                    if (filterPool.CanUndo)
                    {
                        filterPool.Undo();
                    }
                    pred.SuppressKeyPress = true;
                    return;
                }

                if (pred.KeyCode == Keys.F2)
                {
                    creatorPool.AddDefinition();
                    return;
                }

                if (pred.KeyCode == Keys.F3)
                {
                    creatorPool.StartDefinition();
                }
            }
        }

        internal static int EnableConfiguration(object a)
        {
            // The argument must be a TextBoxBase, or the cast throws.
            return ((TextBoxBase)a).SelectionStart;
        }

        internal static int SetupConfiguration(object a)
        {
            return ((TextBoxBase)a).SelectionLength;
        }

        internal static void FillConfiguration(object a)
        {
            MusicTag.Composer.ValueItemComp.PrepareAuthentication((string)a);
        }
    }
}
