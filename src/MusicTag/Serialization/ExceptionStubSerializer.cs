/*
 * Runs find-previous, find-next, replace and replace-all over the text of the WinForms TextBox
 * held in valToken, using a stored search string and a flag that picks case-sensitive or
 * case-insensitive current-culture comparison. GetField searches backward from just before the
 * caret and SortField searches forward from the end of the selection; both hand the hit to
 * CreateField, which selects it or shows a formatted not-found message. Replace overwrites a
 * selection that matches the search text and then moves on, and TestField replaces one or every
 * occurrence. The nested key handler sends Ctrl+A, Ctrl+Z, F2 and F3 to the box and these
 * searches.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MusicTag.Serialization
{
	class ExceptionStubSerializer
	{
		public void IncludeField(bool isi) => m_ExporterToken = isi;
		public bool CancelField() => m_ExporterToken;

		public void ChangeField(string item) => m_IndexerToken = item;
		public string LogoutField() => m_IndexerToken;

		public void GetField()
		{
			if (RestartSingleton() ||
				!LogoutField().Any())
			{
				return;
			}
			// With the caret at 0 nothing precedes it, so -1 goes to CreateField and the message
			// shows; with the caret at 10, LastIndexOf starts at index 9, so a match ending at the
			// caret is not found again.
			int selectedPos = valToken.SelectionStart > 0 ? PrintSingleton(valToken.Text, LogoutField(), valToken.SelectionStart - 1, CancelField() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase) : -1;
			CreateField(selectedPos);
		}

		public void SortField()
		{
			if (!LogoutField().Any())
			{
				return;
			}
			// Starting after the selection skips the current hit, so repeated F3 advances: a match
			// at 4 of length 3 resumes at 7.
			int index = ((string)IncludeSingleton(valToken)).IndexOf(LogoutField(), valToken.SelectionStart + valToken.SelectionLength, CancelField() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
			CreateField(index);
		}
		private void CreateField(int position)
		{
			if (RestartSingleton()) {
				MusicTagWinApp.Instances.DatabaseMapper.RestartContainer((string)CancelSingleton(MusicTagWinApp.Properties.Resources.ViewMap(), LogoutField()));
				return;
			}
			// A found position selects exactly the search length; a negative one falls through to
			// the not-found message with the search text formatted in.
			if (
			position >= 0) {
				valToken.SelectionStart = position;
				valToken.SelectionLength = LogoutField().Length;
				valToken.ScrollToCaret();
				return;
			}
			MusicTagWinApp.Instances.DatabaseMapper.RestartContainer((string)CancelSingleton(MusicTagWinApp.Properties.Resources.ViewMap(), LogoutField()));
		}

		public void Replace(string replaceText)
		{
			if (!LogoutField().Any())
			{
				return;
			}
			// When the selection isn't the search text, this call only finds the next match, so a
			// first Replace selects and a second one replaces.
			if (!(valToken.SelectedText ?? "").Equals(LogoutField(), CancelField() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase))
			{
				SortField();
				return;
			}
			// The start is saved before Paste so the new text can be reselected; SortField then
			// searches after it.
			int selected = InstantiateSingleton(valToken);
			valToken.Paste(replaceText);
			valToken.SelectionStart = selected;
			valToken.SelectionLength = replaceText.Length;
			SortField();
		}

		public void TestField(string i)
		{
			// The equality check uses ordinal ==, whatever the case flag says.
			if (!LogoutField().Any() ||
				i == LogoutField())
			{
				return;
			}
			int pos = 0, count = 0, firstPos = 0;
			while (true)
			{
				pos = valToken.Text.IndexOf(LogoutField(), pos, CancelField() ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
				if (pos < 0)
				{
					break;
				}
				count++;
				firstPos = pos;
				// Skipping the whole match counts overlapping hits once: "aa" in "aaa" counts 1.
				pos += LogoutField().Length;
			}
			if (count == 1)
			{
				valToken.SelectionStart = firstPos;
				valToken.SelectionLength = LogoutField().Length;
				valToken.Paste(i);
				valToken.SelectionStart = 0;
				valToken.SelectionLength = 0;
				valToken.ScrollToCaret();
			}
			else if (count > 1)
			{
				valToken.SelectAll();
				// Binary compare matches the case-sensitive flag and Text the ignore-case one;
				// pasting over the full selection swaps in the whole result.
				PublishSingleton(valToken, Microsoft.VisualBasic.Strings.Replace(valToken.Text, LogoutField(), i, 1, -1, CancelField() ? Microsoft.VisualBasic.CompareMethod.Binary : Microsoft.VisualBasic.CompareMethod.Text));
				valToken.SelectionStart = 0;
				valToken.SelectionLength = 0;
				valToken.ScrollToCaret();
			}
		}

		TextBox valToken;
		bool m_ExporterToken;
		string m_IndexerToken;
		internal static bool MoveSingleton()
		{
			return true;
		}
		internal static bool RestartSingleton()
		{
			return false;
		}
		internal static int PrintSingleton(object a, object b, int c, StringComparison e)
		{
			return ((string)a).LastIndexOf((string)b, c, e);
		}
		internal static object IncludeSingleton(object a)
		{
			return ((Control)a).Text;
		}

		private sealed class ModelGlobalService
		{
			internal void AssetAttribute(object res, KeyEventArgs b)
			{
				if (b.Control && b.KeyCode == Keys.A)
				{
					_TokenizerGlobal.SelectAll();
				}
				else if (b.Control && b.KeyCode == Keys.Z)
				{
					if (_TokenizerGlobal.CanUndo)
					{
						_TokenizerGlobal.Undo();
					}
					// Suppressing the key press keeps Ctrl+Z from also reaching the box after the
					// explicit Undo.
					b.SuppressKeyPress = true;
				}
				else if (b.KeyCode == Keys.F2)
				{
					m_AuthenticationGlobal.GetField();
				}
				else if (VisitContext(b) == Keys.F3)
				{
					m_AuthenticationGlobal.SortField();
				}
			}

			internal static Keys VisitContext(object a)
			{
				return ((KeyEventArgs)a).KeyCode;
			}
			internal static bool ChangeContext()
			{
				return true;
			}
			internal static bool ConcatContext()
			{
				return false;
			}
			public TextBox _TokenizerGlobal;
			public ExceptionStubSerializer m_AuthenticationGlobal;
		}

		internal static int InstantiateSingleton(object a)
		{
			return ((TextBoxBase)a).SelectionStart;
		}

		internal static void PublishSingleton(object a, object b)
		{
			((TextBox)a).Paste((string)b);
		}
		internal static object CancelSingleton(object a, object b)
		{
			return string.Format((string)a, b);
		}
	}
}
