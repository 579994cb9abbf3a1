/*
 * Provides thin static helpers for a Windows Forms form, plus three nested helper types. Most
 * helpers at the top take their target as object, cast it to the WinForms type they need, and then
 * set one property, call one method or return one member. A wrong argument type therefore fails
 * with an InvalidCastException at the cast. MerchantContainerConfig is an IComparer over
 * ListViewItem rows: it reads its column and direction from a mutable SortSetting and orders track
 * and disc columns with number-aware rules. CachedLambdas holds static delegate slots and a
 * singleton whose instance methods match those delegate signatures, covering column value tallies,
 * combo box redraw pairs and item tuple filters.
 */
using MusicTag.Annotations.StubResolver;
using MusicTag.Maps;

using MusicTagWinApp.Properties;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct : Form
    {
        /// <summary>
        /// Sets the form's window state, for example to minimized or maximized; the argument must
        /// be a Form or a subclass of it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelTask(object a, FormWindowState b)
        {
            ((Form)a).WindowState = b;
        }

        /// <summary>
        /// Turns a runtime type handle back into its Type object through Type.GetTypeFromHandle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type DefineTask(RuntimeTypeHandle a)
        {
            return Type.GetTypeFromHandle(a);
        }

        /// <summary>
        /// Returns the thread collection of a Process as object, so the caller must cast it back to
        /// ProcessThreadCollection to use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareTask(object a)
        {
            return ((Process)a).Threads;
        }

        /// <summary>
        /// SuspendLayout defers layout logic until a matching ResumeLayout, here AssetTask, so many
        /// property changes cause one layout pass instead of one per change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeTask(object a)
        {
            ((Control)a).SuspendLayout();
        }

        /// <summary>
        /// Returns a ToolStrip's item collection untyped; StartTask expects exactly this collection
        /// as its first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutTask(object a)
        {
            return ((ToolStrip)a).Items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestTask(object a, int b)
        {
            ((Control)a).TabIndex = b;
        }

        /// <summary>
        /// Casts b to string, so passing a non-string throws, while null sets a null name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapTask(object a, object b)
        {
            ((ToolStripItem)a).Name = (string)b;
        }

        /// <summary>
        /// Returns the fixed color magenta; OrderTask can take it as an item's transparent color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color ChangeTask()
        {
            return Color.Magenta;
        }

        /// <summary>
        /// Pixels of color b in the item's image are drawn transparent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderTask(object a, Color b)
        {
            ((ToolStripItem)a).ImageTransparentColor = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchTask(object a, Keys b)
        {
            ((ToolStripMenuItem)a).ShortcutKeys = b;
        }

        /// <summary>
        /// Returns a value from the project resources as object, so the caller casts it to the
        /// image type it needs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeTask()
        {
            return Resources.characterSetToolStripMenuItem_Image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetTask()
        {
            return Resources.chschtToolStripMenuItem_Image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTask(object a, Size b)
        {
            ((ToolStripItem)a).Size = b;
        }

        /// <summary>
        /// The second argument must be a ToolStripItem array; the items are appended in array
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartTask(object a, object b)
        {
            ((ToolStripItemCollection)a).AddRange((ToolStripItem[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountTask()
        {
            return Resources.combTagsSrcToolStripMenuItem_Image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AwakeTask()
        {
            return Resources.batchExtractCoverToolStripButton_Image;
        }

        /// <summary>
        /// Chooses whether the item shows text, image, both or neither.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConnectTask(object a, ToolStripItemDisplayStyle b)
        {
            ((ToolStripItem)a).DisplayStyle = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryTask()
        {
            return Resources.saveToolStripMenuItem_Image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableTask()
        {
            return Resources.unselectAllToolStripMenuItem_Image;
        }

        /// <summary>
        /// Subscribes the handler to the split button's main-part click; calling this twice with
        /// the same handler makes it run twice per click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunTask(object a, object b)
        {
            ((ToolStripSplitButton)a).ButtonClick += (EventHandler)b;
        }

        /// <summary>
        /// InitialDelay is the time in milliseconds before a tooltip appears.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveTask(object a, int b)
        {
            ((ToolTip)a).InitialDelay = b;
        }

        /// <summary>
        /// Attaches text c as the tooltip that this ToolTip shows for control b.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateTask(object a, object b, object c)
        {
            ((ToolTip)a).SetToolTip((Control)b, (string)c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushTask(object a, Padding b)
        {
            ((Control)a).Margin = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillTask(object a, object b)
        {
            ((Control)a).Name = (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteTask(object a, Size b)
        {
            ((Control)a).Size = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageTask(object a, bool b)
        {
            ((ButtonBase)a).UseVisualStyleBackColor = b;
        }

        /// <summary>
        /// Interval is in milliseconds, and the WinForms timer rejects values below 1 with an
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateTask(object a, int b)
        {
            ((Timer)a).Interval = b;
        }

        /// <summary>
        /// Returns the first panel of the split container; DeleteTask or SelectTask can then reach
        /// its child controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindTask(object a)
        {
            return ((SplitContainer)a).Panel1;
        }

        /// <summary>
        /// Same result as SelectTask: the control's child collection, which InsertTask adds to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteTask(object a)
        {
            return ((Control)a).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertTask(object a, object b)
        {
            ((Control.ControlCollection)a).Add((Control)b);
        }

        /// <summary>
        /// FormattingEnabled makes the list control apply its format settings when it shows items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcTask(object a, bool b)
        {
            ((ListControl)a).FormattingEnabled = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeTask(object a, bool b)
        {
            ((Control)a).AutoSize = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallTask(object a, Color b)
        {
            ((Control)a).BackColor = b;
        }

        /// <summary>
        /// Casts to PictureBox rather than Control, so only picture boxes are accepted, although it
        /// sets the same TabIndex property as TestTask.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopTask(object a, int b)
        {
            ((PictureBox)a).TabIndex = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateTask(object a, ContentAlignment b)
        {
            ((Label)a).TextAlign = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginTask(object a, bool b)
        {
            ((Control)a).AllowDrop = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectTask(object a, bool b)
        {
            ((ListView)a).FullRowSelect = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishTask(object a, bool b)
        {
            ((ToolStripItem)a).AutoSize = b;
        }

        /// <summary>
        /// Returns the system color for control faces, which CallTask can apply as a BackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color InterruptTask()
        {
            return SystemColors.Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectTask(object a)
        {
            return ((Control)a).Controls;
        }

        /// <summary>
        /// Ends a SuspendLayout; with b true, any layout deferred since then runs right away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetTask(object a, bool b)
        {
            ((Control)a).ResumeLayout(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintTask(object a)
        {
            return ((SplitContainer)a).Panel2;
        }

        /// <summary>
        /// Completes a BeginInit on a component that supports batched initialization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushTask(object a)
        {
            ((ISupportInitialize)a).EndInit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartTask(object a)
        {
            ((Control)a).PerformLayout();
        }

        /// <summary>
        /// Focus returns false when the control cannot take focus, for example when it is hidden or
        /// disabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckTask(object a)
        {
            return ((Control)a).Focus();
        }

        private partial class ProccesorList
        {
            /// <summary>
            /// The constructor runs ValidateBase on the new instance before the object initializer
            /// fields are assigned.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ProccesorList()
            {
                ValidateBase(this);
            }

            /// <summary>
            /// Filled by CreateProcessorList with the list view item's index.
            /// </summary>
            public int methodList;

            /// <summary>
            /// Filled with the item's Tag when that Tag is a string, and null otherwise.
            /// </summary>
            public string instanceList;
        }

        /// <summary>
        /// Compares two ListViewItem rows by the text of one sub-item column, using ascending,
        /// descending or no order.
        /// </summary>
        private class MerchantContainerConfig : IComparer
        {
            /// <summary>
            /// Returns the SortSetting passed to the constructor; Compare reads it on every call,
            /// so changing its Column or SortOrder changes the next sort.
            /// </summary>
            [SpecialName]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private ComposerProductStruct.MerchantContainerConfig.SortSetting CountSpecification()
            {
                return this.m_RecordList;
            }

            /// <summary>
            /// Stores the setting by reference; the field is readonly, but the SortSetting object
            /// itself stays mutable.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public MerchantContainerConfig(ComposerProductStruct.MerchantContainerConfig.SortSetting value)
            {
                this.m_RecordList = value;
            }

            /// <summary>
            /// Both arguments are expected to be ListViewItem rows; each comparison reads the
            /// current column and order from the shared setting.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Compare(object v, object caller)
            {
                ListViewItem firstItem = v as ListViewItem;
                ListViewItem secondItem = caller as ListViewItem;
                // Column must hold a value here, because .Value is read directly; that value
                // indexes both the sub-items and the column header list.
                int? column = CountSpecification().Column;
                int num = column.Value;
                string text = firstItem.SubItems[num].Text;
                string text2 = secondItem.SubItems[num].Text;
                // The column name, not its index, decides whether number-aware ordering is used.
                string columnName = ComposerProductStruct.ChangeMerchant()[num].Name;
                SortOrder sortSpecification = CountSpecification().SortOrder;
                // For track and disc columns, "2" vs "10" gives -1 through RemoveSpecification,
                // whereas a plain string compare would put "10" first.
                if (columnName == "trackstr" || columnName == "discstr")
                {
                    switch (sortSpecification)
                    {
                        case SortOrder.Ascending:
                            return RemoveSpecification(text, text2);
                        case SortOrder.Descending:
                            return RemoveSpecification(text2, text);
                    }
                    // Any SortOrder other than Ascending or Descending, such as None, reports the
                    // rows as equal.
                    return 0;
                }
                // All other columns use string.Compare; descending order swaps the arguments
                // instead of negating the result.
                switch (sortSpecification)
                {
                    case SortOrder.Ascending:
                        return string.Compare(text, text2);
                    case SortOrder.Descending:
                        return string.Compare(text2, text);
                }
                return 0;
            }

            /// <summary>
            /// Splits both strings into (non-digits, digits) pairs and compares them pair by pair.
            /// Text parts are compared as text, and digit parts numerically when the text before
            /// them matches.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private int RemoveSpecification(string param, string pred)
            {
                List<ValueTuple<string, string>> list2 = ManageSpecification(param);
                List<ValueTuple<string, string>> list = ManageSpecification(pred);
                // Only positions present in both lists are compared; any extra pairs are handled
                // by the length rule at the end.
                for (int num = 0; num < list2.Count && num < list.Count; num++)
                {
                    ValueTuple<string, string> left = list2[num];
                    ValueTuple<string, string> right = list[num];
                    // When the text parts differ, text plus digits are compared as whole strings,
                    // so "a5" vs "b1" is decided by the letters.
                    if (left.Item1 != right.Item1)
                    {
                        return string.Compare(left.Item1 + left.Item2, right.Item1 + right.Item2);
                    }
                    if (left.Item2 != right.Item2)
                    {
                        // long.Parse throws on an empty digit part or one too long for a long;
                        // both cases fall back to comparing the digit strings as text.
                        try
                        {
                            long num4 = long.Parse(left.Item2);
                            long num6 = long.Parse(right.Item2);
                            if (num4 < num6)
                            {
                                return -1;
                            }
                            if (num4 > num6)
                            {
                                return 1;
                            }
                            // Reached when the numbers are equal but the strings are not, e.g.
                            // "01" vs "1" both parse to 1, so the string compare decides.
                            return string.Compare(left.Item2, right.Item2);
                        }
                        catch (Exception)
                        {
                            return string.Compare(left.Item2, right.Item2);
                        }
                    }
                }
                // When every shared pair is equal, the string with fewer pairs sorts first, e.g.
                // "1" vs "1a" gives 1 - 2 = -1.
                return list2.Count - list.Count;
            }

            /// <summary>
            /// Tokenizes a string into a list of (non-digit run, digit run) pairs. For example,
            /// "10a" yields ("", "10") and then ("a", "").
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private List<ValueTuple<string, string>> ManageSpecification(string res)
            {
                List<ValueTuple<string, string>> list = new List<ValueTuple<string, string>>();
                foreach (Match match in ComposerProductStruct.MerchantContainerConfig.m_RuleList.Matches(res))
                {
                    string value = match.Groups[1].Value;
                    string value2 = match.Groups[2].Value;
                    // The pattern can match an empty string, for instance at the end of the input;
                    // such empty matches are dropped so they do not become extra pairs.
                    if (!string.IsNullOrEmpty(value) || !string.IsNullOrEmpty(value2))
                    {
                        list.Add(new ValueTuple<string, string>(value ?? "", value2 ?? ""));
                    }
                }
                return list;
            }

            private readonly ComposerProductStruct.MerchantContainerConfig.SortSetting m_RecordList;

            /// <summary>
            /// Each match takes a run of non-digits followed by a run of digits, and either run may
            /// be empty.
            /// </summary>
            private static readonly Regex m_RuleList = new Regex("(\\D*)(\\d*)");

            /// <summary>
            /// Returns true and takes no input.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool FindBase()
            {
                return true;
            }

            /// <summary>
            /// Returns false and takes no input.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DeleteBase()
            {
                return false;
            }

            /// <summary>
            /// Holds the column index and direction that MerchantContainerConfig reads on each
            /// comparison; it is serializable, so it can be stored with the rest of a serialized
            /// object.
            /// </summary>
            [Serializable]
            public class SortSetting
            {
                /// <summary>
                /// Nullable: null means no column is set, and MerchantContainerConfig.Compare then
                /// cannot run, because it reads .Value.
                /// </summary>
                public int? Column
                {
                    [MethodImpl(MethodImplOptions.NoInlining)]
                    get
                    {
                        return this.m_Column;
                    }
                    [MethodImpl(MethodImplOptions.NoInlining)]
                    set
                    {
                        this.m_Column = value;
                    }
                }

                public SortOrder SortOrder
                {
                    [MethodImpl(MethodImplOptions.NoInlining)]
                    get
                    {
                        return this.m_SortOrder;
                    }
                    [MethodImpl(MethodImplOptions.NoInlining)]
                    set
                    {
                        this.m_SortOrder = value;
                    }
                }

                private int? m_Column;

                private SortOrder m_SortOrder;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public SortSetting()
                {
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool GetThread()
                {
                    return true;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool RegisterThread()
                {
                    return false;
                }
            }
        }

        [Serializable]
        private sealed partial class CachedLambdas
        {
            public static Func<ListViewItem, ComposerProductStruct.ProccesorList> CreateProcessorListFunc;

            public static Action<ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>>> ClearColumnValuesAction;

            public static Action<string, Dictionary<string, int>, List<ValueTuple<string, bool>>, string> CountColumnValueAction;

            public static Action<ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>>> ResetColumnValuesAction;

            public static Action<ComboBox> BeginComboUpdateAction;

            public static Func<ValueTuple<ListViewItem, bool>, bool> IsCheckedFunc;

            public static Func<ValueTuple<ListViewItem, bool>, ListViewItem> GetCheckedItemFunc;

            public static Func<string, int> FindColumnIndexFunc;

            public static Func<ValueTuple<ListViewItem, bool>, bool> IsUncheckedFunc;

            public static Func<ValueTuple<ListViewItem, bool>, ListViewItem> GetUncheckedItemFunc;

            public static Action<ComboBox> EndComboUpdateAction;

            public static Action<ComboBox> BeginComboBoxUpdateAction;

            public static Action<ComboBox> EndComboBoxUpdateAction;

            public static Predicate<ValueTuple<ListViewItem, bool>> IsItemSelectedPredicate;

            public static Action<ComboBox, object> SetComboTextAction;

            public static Predicate<ResolverServiceMock> IsModelParamsPredicate;

            public static Predicate<ResolverServiceMock> HasModelParamsPredicate;

            public static Func<ComposerProductStruct.ProccesorList, string> ProcessorTextFunc;

            public static Func<ComposerProductStruct.ProccesorList, string> ProcessorTextFunc2;

            public static Func<ComposerProductStruct.ProccesorList, ValueTuple<string, string, int>> ProcessorTupleFunc;

            public static Func<ComposerProductStruct.ProccesorList, ValueTuple<string, string, int>> ProcessorTupleFunc2;

            public static Func<ComposerProductStruct.ProccesorList, ValueTuple<string, string, int>> ProcessorTupleFunc3;

            public static Predicate<ListViewFileSettingFileInfo> FileInfoPredicate;

            public static Action<ComboBox> ComboBoxAction;

            public static Func<string, string> StringTransformFunc;

            public static Action<IntPtr> HandleAction;

            /// <summary>
            /// The one shared instance whose methods match the delegate fields above.
            /// </summary>
            public static readonly ComposerProductStruct.CachedLambdas Instance = new ComposerProductStruct.CachedLambdas();

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CachedLambdas()
            {
            }

            /// <summary>
            /// Registers ext in reponseInterpreter with a value taken from m_SetterInterpreter.
            /// When InsertBase() returns true, it stops unless ext is present there and not yet
            /// registered. When InsertBase() returns false, both lookups are skipped and ext is
            /// added with a null value.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void AddResponseInterpreter(string ext)
            {
                string value = null;
                if (InsertBase())
                {
                    if (!ComposerProductStruct.m_SetterInterpreter.TryGetValue(ext, out value) || ComposerProductStruct.reponseInterpreter.ContainsKey(ext))
                    {
                        return;
                    }
                }
                ComposerProductStruct.reponseInterpreter.Add(ext, value);
            }

            /// <summary>
            /// Maps a list view item to a ProccesorList holding its index and its string Tag.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ComposerProductStruct.ProccesorList CreateProcessorList(ListViewItem lvi)
            {
                return new ComposerProductStruct.ProccesorList
                {
                    methodList = lvi.Index,
                    instanceList = (lvi.Tag as string)
                };
            }

            /// <summary>
            /// Empties both the value count map and the ordered value list that CountColumnValue
            /// fills; its body is the same as ResetColumnValues.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ClearColumnValues(ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>> v)
            {
                Dictionary<string, int> item = v.Item1;
                List<ValueTuple<string, bool>> item2 = v.Item2;
                item.Clear();
                item2.Clear();
            }

            /// <summary>
            /// Counts one column value. Null or whitespace is stored under the key "". A value seen
            /// for the first time gets count 1 and is appended to the list unflagged; a repeat only
            /// raises its count. For example, "Rock", " ", null, "Rock" gives counts Rock=2 and
            /// ""=2, and the list ("Rock", false), ("", false).
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CountColumnValue(string key, Dictionary<string, int> map, List<ValueTuple<string, bool>> list, string colVal)
            {
                if (string.IsNullOrWhiteSpace(colVal))
                {
                    colVal = "";
                }
                int num;
                if (map.TryGetValue(colVal, out num))
                {
                    num++;
                    map[colVal] = num;
                    return;
                }
                map.Add(colVal, 1);
                list.Add(new ValueTuple<string, bool>(colVal, false));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ResetColumnValues(ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>> v)
            {
                Dictionary<string, int> item = v.Item1;
                List<ValueTuple<string, bool>> item2 = v.Item2;
                item.Clear();
                item2.Clear();
            }

            /// <summary>
            /// Stops the combo box from redrawing until EndComboUpdate or EndComboBoxUpdate is
            /// called, so many item changes repaint only once.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void BeginComboUpdate(ComboBox cb)
            {
                cb.BeginUpdate();
            }

            /// <summary>
            /// For (item, flag) pairs, true when the flag is set; GetCheckedItem then takes the
            /// item from the pair.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsChecked(ValueTuple<ListViewItem, bool> l)
            {
                return l.Item2;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ListViewItem GetCheckedItem(ValueTuple<ListViewItem, bool> l)
            {
                return l.Item1;
            }

            /// <summary>
            /// Builds a PropertyIdentifier holding ft and uses its RestartSpecification as the
            /// predicate for FindIndex over the column header list.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal int FindColumnIndex(string ft)
            {
                ComposerProductStruct.PropertyIdentifier propertyIdentifier = new ComposerProductStruct.PropertyIdentifier();
                propertyIdentifier.writerIdentifier = ft;
                return ComposerProductStruct.ChangeMerchant().FindIndex(new Predicate<DecoratorAlgoMap.ColumnHeaderInfo>(propertyIdentifier.RestartSpecification));
            }

            /// <summary>
            /// The inverse of IsChecked; GetUncheckedItem takes the item from the pairs it keeps.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsUnchecked(ValueTuple<ListViewItem, bool> l)
            {
                return !l.Item2;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ListViewItem GetUncheckedItem(ValueTuple<ListViewItem, bool> l)
            {
                return l.Item1;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void EndComboUpdate(ComboBox cb)
            {
                cb.EndUpdate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void BeginComboBoxUpdate(ComboBox cb)
            {
                cb.BeginUpdate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void EndComboBoxUpdate(ComboBox cb)
            {
                cb.EndUpdate();
            }

            /// <summary>
            /// Uses the list view item's own Selected state and ignores the flag in the pair.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsItemSelected(ValueTuple<ListViewItem, bool> l)
            {
                return l.Item1.Selected;
            }

            /// <summary>
            /// Writes a value into the combo box text only when it is a non-blank string or a
            /// positive int. Null, a blank string, zero, a negative int or any other type leaves
            /// the text unchanged, and so does CalcBase() returning true. For example, 7 sets the
            /// text "7", and 0 changes nothing.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetComboText(ComboBox cb, object value)
            {
                if (value == null || CalcBase())
                {
                    return;
                }
                string text = value as string;
                if (text != null && !string.IsNullOrWhiteSpace(text))
                {
                    cb.Text = text;
                    return;
                }
                if (value is int && (int)value > 0)
                {
                    cb.Text = ((int)value).ToString();
                }
            }

            /// <summary>
            /// Returns the m_ModelParams flag of the given object; HasModelParams returns the same
            /// flag.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsModelParams(ResolverServiceMock c)
            {
                return c.m_ModelParams;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasModelParams(ResolverServiceMock c)
            {
                return c.m_ModelParams;
            }
        }
    }
}
