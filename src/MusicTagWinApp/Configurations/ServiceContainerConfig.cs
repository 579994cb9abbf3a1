/*
 * Adds find, find-previous, replace and replace-all to a single TextBox. The search text and a
 * match-case flag are held in two fields and set through their accessor pairs. Each search derives
 * its start from the box's current selection and selects what it finds, so repeated calls step
 * from match to match. The constructor wires a nested key handler to the box: Ctrl+A selects all,
 * Ctrl+Z undoes, F2 searches backward and F3 searches forward.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using MusicTag.Consumers;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Configurations {
    partial class ServiceContainerConfig {
        TextBox m_MockService;
        /// <summary>
        /// Match-case flag: true compares with CurrentCulture, false with CurrentCultureIgnoreCase
        /// (Binary or Text in replace-all).
        /// </summary>
        bool wrapperService;
        /// <summary>
        /// Search text; it starts as "", and every search or replace returns at once while it is
        /// empty.
        /// </summary>
        string m_ValueService;

        public void ViewInterpreter(bool addspec) {
            wrapperService = addspec;
        }

        public bool RateInterpreter() {
            return wrapperService;
        }

        public void PrintInterpreter(string first) {
            m_ValueService = first;
        }

        public string ForgotInterpreter() {
            return m_ValueService;
        }

        /// <summary>
        /// The handler gets the box and this instance before KeyDown is hooked, because its F2 and
        /// F3 keys call back into the search methods.
        /// </summary>
        public ServiceContainerConfig(TextBox first) {
            m_ValueService = "";
            ParamsParserAnnotation handler = new ParamsParserAnnotation();
            handler.publisherList = first;
            ManageAttribute(this);
            handler.m_ErrorList = this;
            m_MockService = first;
            m_MockService.KeyDown += handler.ComputeConfiguration;
        }

        /// <summary>
        /// Searches backward from the character just before the selection start, so a match that is
        /// already selected is skipped. For "abcabc" searching "abc" with the selection at 3, the
        /// search starts at 2 and finds 0. With the caret at 0 no search runs and -1 is reported as
        /// not found.
        /// </summary>
        public void ComputeInterpreter() {
            if (!ForgotInterpreter().Any()) {
                return;
            }
            int no_info = -1;
            if (m_MockService.SelectionStart > 0) {
                no_info = m_MockService.Text.LastIndexOf(ForgotInterpreter(), m_MockService.SelectionStart - 1, RateInterpreter() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
            }
            InvokeInterpreter(no_info);
        }

        public void CloneInterpreter() {
            if (!ForgotInterpreter().Any()) {
                return;
            }
            // Starting at the selection end skips the current match: in "abcabc" with 0..3
            // selected, the search starts at 3 and finds 3.
            int no_info = m_MockService.Text.IndexOf(ForgotInterpreter(), m_MockService.SelectionStart + m_MockService.SelectionLength, RateInterpreter() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
            InvokeInterpreter(no_info);
        }

        /// <summary>
        /// A non-negative index selects the match and scrolls to it. Otherwise a message built from
        /// a resource format string and the search text is passed to RuleResolver.AssetAlgo.
        /// </summary>
        void InvokeInterpreter(int no_info) {
            if (no_info >= 0) {
                m_MockService.SelectionStart = no_info;
                m_MockService.SelectionLength = ForgotInterpreter().Length;
                m_MockService.ScrollToCaret();
            } else {
                RuleResolver.AssetAlgo(string.Format(Resources.DisableAdvisor(), ForgotInterpreter()));
            }
        }

        /// <summary>
        /// Replaces only when the selected text equals the search text under the current case rule.
        /// The replacement is pasted and then selected, so the forward search that follows starts
        /// after it.
        /// </summary>
        public void Replace(string replaceText) {
            if (!ForgotInterpreter().Any()) {
                return;
            }
            int no_info = -1;
            if (string.Equals((FindAttribute(m_MockService) ?? "").ToString(), ForgotInterpreter(), RateInterpreter() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase)) {
                no_info = m_MockService.SelectionStart;
                m_MockService.Paste(replaceText);
                m_MockService.SelectionStart = no_info;
                m_MockService.SelectionLength = replaceText.Length;
            }
            CloneInterpreter();
        }

        /// <summary>
        /// Replace-all. It returns when the replacement equals the search text, using ordinal
        /// equality even when case is ignored. It first counts non-overlapping matches, stepping
        /// past each one.
        /// </summary>
        public void DefineInterpreter(string i) {
            if (!ForgotInterpreter().Any()) {
                return;
            }
            if (i == ForgotInterpreter()) {
                return;
            }
            int no_info = 0;
            int x = 0;
            int last = 0;
            no_info = m_MockService.Text.IndexOf(ForgotInterpreter(), no_info, RateInterpreter() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
            while (no_info >= 0) {
                x++;
                last = no_info;
                no_info = no_info + ForgotInterpreter().Length;
                no_info = m_MockService.Text.IndexOf(ForgotInterpreter(), no_info, RateInterpreter() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
            }
            // With one match, only that span is pasted over, and the caret is then put at 0.
            if (x == 1) {
                m_MockService.SelectionStart = last;
                m_MockService.SelectionLength = ForgotInterpreter().Length;
                m_MockService.Paste(i);
                DeleteAttribute(m_MockService, 0);
                m_MockService.SelectionLength = 0;
                m_MockService.ScrollToCaret();
                return;
            }
            // With several matches, the whole text is replaced in one paste; Start 1 and Count -1
            // make Strings.Replace replace every match. With no matches nothing changes and no
            // message is shown.
            if (x > 1) {
                m_MockService.SelectAll();
                m_MockService.Paste(Strings.Replace(m_MockService.Text, ForgotInterpreter(), i, 1, -1, RateInterpreter() ? CompareMethod.Binary : CompareMethod.Text));
                m_MockService.SelectionStart = 0;
                m_MockService.SelectionLength = 0;
                m_MockService.ScrollToCaret();
            }
        }

        internal static bool FillAttribute() {
            return true;
        }

        internal static bool WriteAttribute() {
            return false;
        }

        /// <summary>
        /// Casts its argument to string, so any other type throws.
        /// </summary>
        internal static int ValidateAttribute(object a) {
            return ((string)a).Length;
        }

        internal static object FindAttribute(object a) {
            return ((TextBoxBase)a).SelectedText;
        }

        internal static void DeleteAttribute(object a, int b) {
            ((TextBoxBase)a).SelectionStart = b;
        }

        sealed class ParamsParserAnnotation {
            public TextBox publisherList;
            public ServiceContainerConfig m_ErrorList;

            internal void ComputeConfiguration(object asset, KeyEventArgs connection) {
                if (connection.Control && connection.KeyCode == Keys.A) {
                    publisherList.SelectAll();
                    return;
                }
                if (connection.Control && connection.KeyCode == Keys.Z) {
                    if (publisherList.CanUndo) {
                        RestartMap(publisherList);
                    }
                    // The key press is suppressed even when there is nothing to undo.
                    connection.SuppressKeyPress = true;
                    return;
                }
                if (connection.KeyCode == Keys.F2) {
                    m_ErrorList.ComputeInterpreter();
                } else if (connection.KeyCode == Keys.F3) {
                    m_ErrorList.CloneInterpreter();
                }
            }

            internal static void RestartMap(object a) {
                ((TextBoxBase)a).Undo();
            }

            internal static bool PrintMap() {
                return true;
            }

            internal static bool PushMap() {
                return false;
            }
        }
    }
}
