/*
 * Part of a form that edits field values through combo boxes, each registered under a field key
 * together with a label, a suggestion map and list, and a TextChanged handler, all kept in
 * parallel lookups. Registration wires each label to show a marker when the box text differs from
 * the stored value of the single selected item. Other helpers detach and reattach those handlers,
 * clear suggestions, check entered text and reset caret positions. A nested comparer sorts list
 * view rows by the column held in a shared sort setting, comparing digits numerically for the
 * track and disc columns and using plain string order elsewhere.
 */
using MusicTag.Factories;
using MusicTagWinApp;
using MusicTagWinApp.Database;
using MusicTagWinApp.FileWorkers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Queues;
using MusicTagWinApp.Wrappers;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MusicTag.Filters
{
    partial class ContextIdentifierFilter : Form
    {
        class IssuerParserFactory
        {
            public int paramsProperty;

            public string m_SerializerProperty;
        }

        /// <summary>
        /// Compares two list view rows by the text of the subitem at the configured column; both
        /// arguments must be ListViewItem instances that have a subitem at that index.
        /// </summary>
        class RecordErrorConsumer : IComparer
        {
            [Serializable]
            public class SortSetting
            {
                public int? Column { get; set; }

                public SortOrder SortOrder { get; set; }
            }

            /// <summary>
            /// The comparer reads this setting on every call, so changing its Column or SortOrder
            /// affects the next sort without creating a new comparer.
            /// </summary>
            readonly SortSetting stubProperty;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RecordErrorConsumer(SortSetting item) => stubProperty = item;

            [MethodImpl(MethodImplOptions.NoInlining)]
            private SortSetting ManageThread() => stubProperty;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Compare(object value, object b)
            {
                ListViewItem lviX = value as ListViewItem;
                ListViewItem lviY = b as ListViewItem;
                var settings = ManageThread();

                // Column must be set before sorting, because reading Value on a null column throws
                // InvalidOperationException.
                int thisCol = settings.Column.Value;

                string xValue = lviX.SubItems[thisCol].Text;
                string yValue = lviY.SubItems[thisCol].Text;

                // 检查列名以确定是否为特殊列

                var cli = QueryError()[thisCol];
                string key = cli.Name;
                // The column descriptor's name picks the comparison: for "trackstr" and "discstr",
                // "2" sorts before "10", while other columns use culture-aware string order, where
                // "10" comes first.
                switch (key)
                {
                    case "trackstr":
                    case "discstr":
                        switch (settings.SortOrder)
                        {
                            case SortOrder.Ascending:
                                return PublishThread(xValue, yValue);
                            case SortOrder.Descending:
                                return PublishThread(yValue, xValue);
                            default:
                                // When SortOrder is None, every pair compares equal.
                                return 0;
                        }
                    default:
                        switch (settings.SortOrder)
                        {
                            case SortOrder.Ascending:
                                return string.Compare(xValue, yValue);
                            case SortOrder.Descending:
                                return string.Compare(yValue, xValue);
                            default:
                                return 0;
                        }
                }
            }

            /// <summary>
            /// Each match is a run of non-digits followed by a run of digits; the pattern also
            /// matches empty text at the end of the input, and CollectThread drops that match.
            /// </summary>
            static readonly Regex _PublisherProperty
                = new Regex(@"(\D*)(\d*)");

            [MethodImpl(MethodImplOptions.NoInlining)]
            private int PublishThread(string reference, string caller)
            {
                var result1 = CollectThread(reference);
                var result2 = CollectThread(caller);
                for (int i = 0; i < result1.Count && i < result2.Count; i++)
                {
                    var (strPart1, numPart1) = result1[i];
                    var (strPart2, numPart2) = result2[i];
                    if (strPart1 == strPart2)
                    {
                        if (numPart1 != numPart2)
                        {
                            try
                            {
                                long num1 = long.Parse(numPart1);
                                long num2 = long.Parse(numPart2);
                                if (num1 < num2)
                                {
                                    return -1;
                                }
                                if (num1 > num2)
                                {
                                    return 1;
                                }
                                // Digits that are numerically equal but written differently, such
                                // as "01" and "1", fall back to string order, so they still get an
                                // order.
                                return string.Compare(numPart1, numPart2);
                            }
                            catch (Exception)
                            {
                                // Reached when one digit run is empty or too large for a long,
                                // because Parse then throws; the raw digit text is compared as a
                                // string instead.
                                return string.Compare(numPart1, numPart2);
                            }
                        }
                        continue;
                    }
                    return string.Compare(strPart1 + numPart1, strPart2 + numPart2);
                }
                return result1.Count - result2.Count;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private List<(string StrPart, string NumPart)> CollectThread(string spec)
            {
                List<(string StrPart, string NumPart)> originScope = new List<(string StrPart, string NumPart)>();
                foreach (Match match in _PublisherProperty.Matches(spec))
                {
                    string strPart = match.Groups[1].Value;
                    string numPart = match.Groups[2].Value;
                    if (!(string.IsNullOrEmpty(strPart) && string.IsNullOrEmpty(numPart)))
                    {
                        originScope.Add((strPart ?? "", numPart ?? ""));
                    }
                }
                return originScope;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyError(string spec, ComboBox caller, Label rule)
        {
            PublishError().Add(spec, caller);
            AssetError().Add(spec, (new Dictionary<string, int>(), new List<(string colVal, bool Selected)>()));
            caller.Sorted = true;
            caller.Items.Add("<keep>");
            caller.Items.Add("<blank>");
            string key = Resources.LogoutMethod.GetString(spec);
            // Assigns the label text only when it actually changes, which avoids redundant label
            // updates on each keystroke.
            Action<string> act = s =>
            {
                if (s != rule.Text)
                {
                    rule.Text = s;
                }
            };
            void Handle(object sender, EventArgs e)
            {
                // The parenthesised suffix appears only when exactly one item is selected and its
                // stored value for spec is a string that differs from the box text. With no
                // selection, several selections, or a non-string value, the label shows the plain
                // name.
                if (m_PrinterProduct != null && initializerSetter.SelectedItems.Count == 1)
                {
                    if (m_PrinterProduct[spec] is string v && v != caller.Text)
                    {
                        act(key + "(" + Resources.CreateCandidate() + ")");
                    }
                    else
                    {
                        act(key);
                    }
                }
                else
                {
                    act(key);
                }
            }

            EventHandler handler = Handle;
            PopError.Add(spec, (rule, handler));
            caller.TextChanged += handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortError()
        {
            RestartTemplate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeError(KeyValuePair<string, (Label lblErrorWarning, EventHandler handler)> entry)
        {
            // Pairs with AwakeError: removing the handler lets the box text change without
            // updating the label. The same delegate instance from PopError has to be added back,
            // or label updates stay off.
            PublishError()[entry.Key].TextChanged -= entry.Value.handler;
        }

        /// <summary>
        /// 清除建议下拉内容
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RateError(KeyValuePair<string, ComboBox> v)
        {
            string cbID = v.Key;
            ComboBox cb = v.Value;
            var (map, list) = AssetError()[cbID];
            IncludeTemplate(cb);
            cb.Text = "";
            // The map and list are cleared in place, so any other reference to the same
            // collections also sees them empty.
            map.Clear();
            list.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AwakeError(KeyValuePair<string, (Label lblErrorWarning, EventHandler handler)> entry)
        {
            PublishError()[entry.Key].TextChanged += entry.Value.handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveError(string v, string attr)
        {
            ComboBox cb = PublishError()[v];
            string value = cb.Text;
            if (string.IsNullOrWhiteSpace(value) || value == "<keep>" || value == "<blank>" || RegisterError(value) > 0)
            {
                return true;
            }
            ErrorService.CalculatePredicate(attr);
            cb.Focus();
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string VisitError(string i) => PublishError()[i].Text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PushError((string thisColumnKey, bool isRegexColKey) msgWrapper)
        {
            // PushError and LogoutError make the same PopTemplate call with the same flags.
            PopTemplate(false, true, true, msgWrapper);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogoutError((string thisColumnKey, bool isRegexColKey) msgWrapper)
        {
            PopTemplate(false, true, true, msgWrapper);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PatchError() => paramSetter.Enabled = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelError() => paramSetter.Enabled = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunError()
        {
            // Select(0, 0) puts the caret at the start of each registered box with no text
            // highlighted.
            MethodParserFactory.PostCustomer<ComboBox>(PublishError().Values, cb => cb.Select(0, 0));
        }
    }
}
