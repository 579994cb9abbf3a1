/*
 * Supplies nested helpers and static setters for the WrapperAuthenticationRule form.
 * PredicateAuthentication sorts ListViewItems by the column and direction in a SortSetting it
 * keeps by reference. For columns whose name is "trackstr" or "discstr" it splits each cell into
 * (non-digit, digit) chunks and compares the digits as numbers; other columns use plain string
 * comparison. The nested aj class holds delegate fields and small instance methods that handle
 * tag/index snapshots, value-count tallies, (item, flag) tuples and combo-box updates. The
 * remaining static methods each cast an object argument to a WinForms type and set one property or
 * attach one event handler.
 */
using MusicTag.Descriptors;
using MusicTagWinApp;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Writers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : Form
    {
        /// <summary>
        /// Snapshot of a list item's position and its Tag as a string. The constructor calls
        /// PostParam(this) before any object-initializer assignments run, so at that point both
        /// fields still hold their defaults (0 and null).
        /// </summary>
        private class TemplateAuthentication
        {
            /// <summary>
            /// Item index copied from ListViewItem.Index by hm; it is -1 for an item that is not in
            /// a ListView.
            /// </summary>
            public int m_ComparatorAuthentication;
            /// <summary>
            /// The item's Tag when it is a string, otherwise null, because hm reads it with "as
            /// string".
            /// </summary>
            public string merchantAuthentication;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TemplateAuthentication()
            {
                PostParam(this);
            }
        }

        /// <summary>
        /// IComparer for ListView sorting. Every call to Compare reads the current Column and
        /// SortOrder from the shared SortSetting, so changing that object changes the next sort
        /// without building a new comparer.
        /// </summary>
        private class PredicateAuthentication : IComparer
        {
            /// <summary>
            /// Mutable sort state: the column to sort by and the direction.
            /// </summary>
            [Serializable]
            public class SortSetting 
            {
                /// <summary>
                /// Must hold a value before a sort runs. Compare reads Column.Value, and that
                /// throws InvalidOperationException when the nullable is empty.
                /// </summary>
                private int? _column;
                private SortOrder _sortOrder;
        
                public int? Column 
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get 
                    {
                        return _column;
                    }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set 
                    {
                        _column = value;
                    }
                }
        
                public SortOrder SortOrder
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get 
                    {
                        return _sortOrder;
                    }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set 
                    {
                        _sortOrder = value;
                    }
                }
        
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public SortSetting() 
                {
                }
                /// <summary>
                /// Both static helpers return fixed values: CustomizeOrder always returns true and
                /// ListOrder always returns false.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static bool CustomizeOrder()
                {
                    return
        true;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static bool ListOrder()
                {
                    return
        false;
                }
            }
            /// <summary>
            /// Keeps a reference to the caller's SortSetting, not a copy, because SortSetting is a
            /// class. Later edits to its properties are seen by Compare.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PredicateAuthentication(SortSetting first)
            {
                _ReaderAuthentication
         = first;
            }
            
            private readonly SortSetting _ReaderAuthentication
            ;
            /// <summary>
            /// Each match is a run of non-digits followed by a run of digits, and either part may
            /// be empty. For "Track 12b" the matches are ("Track ", "12"), then ("b", ""), then an
            /// empty match at the end of the string.
            /// </summary>
            private static readonly Regex _PageAuthentication
             = new Regex("(\\D*)(\\d*)");
    
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            private SortSetting GetWorker()
            {
                return
         _ReaderAuthentication
        ;
            }
        
            /// <summary>
            /// Both arguments must be ListViewItems with more than Column sub-items. The column's
            /// name comes from CalcSerializer()[Column].Name and picks the comparison mode.
            /// SortOrder.None makes every pair compare equal, which leaves the order unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int Compare(object last, object reg)
            {
                var lhx = last as ListViewItem;
                var reg2 = reg as ListViewItem;
                int? column = GetWorker().Column;
                int lastIndex = column.Value;
                string left = lhx.SubItems[lastIndex].Text;
                // Reads the right-hand item's sub-items through LoginParam, which returns them as
                // object, so the result is cast back before indexing.
                string right = ((ListViewItem.ListViewSubItemCollection)LoginParam(reg2))[lastIndex].Text;
                string value = CalcSerializer()[lastIndex].Name;
                // Only these two column names get digit-aware ordering. For them, "2" sorts before
                // "10", while a plain string comparison would put "10" first.
                if (value == "trackstr" || AwakeParam(value, "discstr"))
                {
                    var order = GetWorker().SortOrder;
                    // Descending works by swapping the arguments rather than negating the result.
                    if (order == SortOrder.Ascending)
                        return CompareWorker(left, right);
                    else if (order == SortOrder.Descending)
                        return CompareWorker(right, left);
                    else
                        return 0;
                }

                // Other columns use string.Compare with the current culture, so numbers in them
                // sort as text.
                switch (GetWorker().SortOrder)
                {
                    case SortOrder.Ascending:
                        return string.Compare
        (left, right);
                    case SortOrder.Descending:
                        return string.Compare
        (right, left);
                    default:
                        return 0;
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private int CompareWorker(string setup, string cust)
            {
                var customizeStores = AwakeWorker(setup)
        ;
                var listStores = AwakeWorker(cust)
        ;
                for (int index = 0; index < customizeStores.Count; index++)
                {
                    // The right string ran out of chunks first, so the left one is longer and the
                    // positive count difference puts it after. For example, "Disc 1a" compared
                    // with "Disc 1" returns 1.
                    if (index >= listStores.Count)
                    {
                        return customizeStores.Count - listStores.Count;
                    }

                    var x = customizeStores[index];
                    var y = listStores[index];
                    if (x.Item1 != y.Item1)
                    {
                        // Example: "a1" against "b1" compares the strings "a1" and "b1". The
                        // digits are kept with the prefix so the result still reflects both parts.
                        return string.Compare(x.Item1 + x.Item2, y.Item1 + y.Item2);
                    }

                    // Identical digit runs carry no order information, so the next chunk pair
                    // decides.
                    if (x.Item2 == y.Item2)
                    {
                        continue;
                    }

                    int result;
                    try
                    {
                        // long.Parse throws FormatException when one side has no digits (""), and
                        // OverflowException beyond the range of long. The catch below falls back
                        // to string order in both cases.
                        long v1 = long.Parse(x.Item2);
                        long v2 = long.Parse(y.Item2);
                        if (v1 < v2)
                        {
                            result = -1;
                        }
                        else if (v1 > v2)
                        {
                            result = 1;
                        }
                        else
                        {
                            // Reached when the values are equal but the text differs, such as "07"
                            // and "7". String order then gives a stable decision between them.
                            result = string.Compare(x.Item2, y.Item2);
                        }
                    }
                    catch (Exception)
                    {
                        result = string.Compare(x.Item2, y.Item2);
                    }

                    return result;
                }

                // Every left chunk matched, so the left string is the same length or a prefix. The
                // count difference gives 0 or a negative value. For example, "Disc 1" against
                // "Disc 1a" yields -1.
                return customizeStores.Count - listStores.Count;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private List<(string, string)> AwakeWorker(string first)
            {
                var result = new List<(string, string)>();
                foreach (Match match in _PageAuthentication.Matches(first)
        )
                {
                    string item = match.Groups[1]
                        .Value
        ;
                    string item2 = match.Groups[2
                        ].Value
        ;
                    // Drops matches where both groups are empty, such as the zero-length match the
                    // pattern produces at the end of every input.
                    if (!string.IsNullOrEmpty(item) || !string.IsNullOrEmpty(item2))
                    {
                        result
        .Add((item ?? "", item2 ?? ""));
                    }
                }

                return result;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool SelectParam()
            {
                return
        true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PatchParam()
            {
                return
        false;
            }

            /// <summary>
            /// Returns the item's SubItems typed as object. A null argument throws on member
            /// access, and a non-ListViewItem throws InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object LoginParam(object a)
            {
                return ((ListViewItem)
        a).SubItems;
            }

            /// <summary>
            /// Casts both arguments to string and uses string ==, so the comparison is ordinal and
            /// case-sensitive. Two nulls compare equal.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AwakeParam(object a, object b)
            {
                return (string)a ==
        (string)b;
            }
        }

        [Serializable]
        private sealed partial class aj
        {
            /// <summary>
            /// Single shared instance, created when the type is initialized.
            /// </summary>
            public static readonly aj gm = new aj();

            /// <summary>
            /// Static delegate fields whose signatures match the instance methods below. Each is
            /// null until something assigns it.
            /// </summary>
            public static Func<ListViewItem, TemplateAuthentication> gn;

            public static Action<(Dictionary<string, int>, List<(string, bool)>)> go;

            public static Action<string, Dictionary<string, int>, List<(string, bool)>, string>
                gp;

            public static Action<(Dictionary<string, int>, List<(string, bool)>)> gq;

            public static Action<ComboBox> gr;

            public static Func<(ListViewItem, bool), bool> gs;

            public static Func<(ListViewItem, bool), ListViewItem> gt;

            public static Func<string, int> gu;

            public static Func<(ListViewItem, bool), bool> gv;

            public static Func<(ListViewItem, bool), ListViewItem> gw;

            public static Action<ComboBox> gx;

            public static Action<ComboBox> gy;

            public static Action<ComboBox> gz;

            public static Predicate<(ListViewItem, bool)> ha;

            public static Action<ComboBox, object> hb;

            public static Predicate<InterpreterConsumerWriter.TemplatePublisherMapper> hc;

            public static Predicate<InterpreterConsumerWriter.TemplatePublisherMapper> hd;

            public static Func<TemplateAuthentication, string> he;

            public static Func<TemplateAuthentication, string> hf;

            public static Func<TemplateAuthentication,
                (string, string, int)> hg;

            public static Predicate<ListViewFileSettingFileInfo> hh;

            public static Action<ComboBox> hi;

            public static Func<string, string> hj;

            public static Action<IntPtr> hk;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public aj() { }
            /// <summary>
            /// Copies the _RoleMock value for ext into merchantMock only when _RoleMock has the key
            /// and merchantMock does not. An existing entry is never overwritten, and repeat calls
            /// with the same ext change nothing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void hl(string ext)
            {
                if (_RoleMock.TryGetValue(ext, out var v) && !merchantMock.ContainsKey(ext))
                {
                    merchantMock.Add(ext, v);
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal TemplateAuthentication hm(ListViewItem lvi)
            {
                return new TemplateAuthentication()
                {
                    m_ComparatorAuthentication
         = lvi.Index,
                    merchantAuthentication = lvi.Tag as string
                };
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void hn((Dictionary<string, int>, List<(string, bool)>) v)
            {
                var (ExistinMock, listMock) = v;
                ExistinMock
        .Clear();
                listMock.Clear();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ho(string key, Dictionary<string, int> map,
                List<(string, bool)> list, string colVal)
            {
                if
                    (string.IsNullOrWhiteSpace(colVal))
                {
                    colVal = "";
                }

                if (map.TryGetValue(
                    colVal, out var s))
                {
                    // s is a local copy of the stored int, so the incremented value has to be
                    // written back to the map.
                    s++;
                    map[colVal] =
        s;
                    return;
                }

                map.Add(colVal, 1);
                list.Add((colVal, false)
        );
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void hp((Dictionary<string, int>, List<(string, bool)>) v)
            {
                var (ExistinMock, listMock) = v;
                ExistinMock.Clear();
                listMock.Clear();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void hq(ComboBox cb)
            {
                ResolveParam(cb);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool hs((ListViewItem, bool) l)
            {
                return
        l.Item2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal ListViewItem ht((ListViewItem, bool) l)
            {
                return
        l.Item1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal int hu(string ft)
            {
                var value = new IndexerMockID { m_HelperAuthentication = ft }
        ;
                return CalcSerializer().FindIndex(value.SelectWorker);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool hv((ListViewItem, bool) l)
            {
                return !l.Item2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal ListViewItem hw((ListViewItem, bool) l)
            {
                return
        l.Item1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void hx(ComboBox cb)
            {
                CountParam(cb);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void hy(ComboBox cb)
            {
                ResolveParam(cb);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void hz(ComboBox cb)
            {
                cb.EndUpdate();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ia((ListViewItem, bool) l)
            {
                return
        l.Item1.Selected;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ib(ComboBox cb, object value)
            {
                if (value == null)
                {
                    return;
                }

                var mgvar2 = value as string;
                string text = mgvar2;
                if (mgvar2 != null && !SetParam(text))
                {
                    cb.Text =
        text;
                    return;
                }

                if (value is int num && num > 0)
                {
                    cb.Text =
        num.ToString();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ic(InterpreterConsumerWriter.TemplatePublisherMapper c)
            {
                return
        c.regAttribute;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool id(InterpreterConsumerWriter.TemplatePublisherMapper c)
            {
                return
        c.regAttribute;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string ie(TemplateAuthentication lvii)
            {
                return
        lvii.merchantAuthentication;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string ig(TemplateAuthentication lvii)
            {
                return
        lvii.merchantAuthentication;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal (string, string, int)
                ih(TemplateAuthentication lvii)
            {
                return
        (lvii.merchantAuthentication, null
        , lvii.m_ComparatorAuthentication);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ii(ListViewFileSettingFileInfo c)
            {
                if (!c.Disabled)
                {
                    return !LogoutParam(c);
                }

                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ij(ComboBox cb)
            {
                cb.Select(0, 0);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string ik(string a)
            {
                return a.Replace("\"", "").Trim();
            }
        }

        /// <summary>
        /// The static methods from here on cast their object argument to the named WinForms type
        /// and set one member. An argument of the wrong type throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CollectInterpreter(object a, object b)
        {
            ((Control)a).Name = (string)
        b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ValidateInterpreter(object a, Size b)
        {
            ((Control)a).Size = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void OrderInterpreter(object a, ToolStripItemDisplayStyle b)
        {
            ((ToolStripItem)
        a).DisplayStyle = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SetupInterpreter()
        {
            // Returns the tagsHistoryToolStripMenuItem image from the project resources, typed as
            // object.
            return
        Resources.tagsHistoryToolStripMenuItem_Image;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color CallInterpreter()
        {
            return
        Color.Magenta;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RestartInterpreter(object a, bool b)
        {
            ((OpenFileDialog)
        a).Multiselect = b;
        }

        /// <summary>
        /// Sets RestoreDirectory on the FileDialog base type, so it works for any file dialog, not
        /// just open dialogs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InstantiateInterpreter(object a, bool b)
        {
            ((FileDialog)
        a).RestoreDirectory = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MoveInterpreter(object a, Padding b)
        {
            ((Control)
        a).Margin = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PublishInterpreter(object a, bool b)
        {
            ((ButtonBase)
        a).UseVisualStyleBackColor = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReflectInterpreter(object a, bool b)
        {
            ((Control)
        a).Visible = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeInterpreter(object a, int b)
        {
            ((Control)
        a).TabIndex = b;
        }

        /// <summary>
        /// Uses +=, so calling this twice with the same handler attaches it twice and it runs twice
        /// per click. The same holds for the other event helpers below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RegisterInterpreter(object a, object b)
        {
            ((Control)
        a).Click += (EventHandler)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ConnectInterpreter(object a, bool b)
        {
            ((Control)
        a).AutoSize = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DestroyInterpreter(object a, RightToLeft b)
        {
            ((Control)
        a).RightToLeft = b;
        }

        /// <summary>
        /// Interval is in milliseconds on a Windows Forms timer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PrepareInterpreter(object a, int b)
        {
            ((Timer)
        a).Interval = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReadInterpreter(object a, int b)
        {
            ((SplitContainer)
        a).Panel1MinSize = b;
        }

        /// <summary>
        /// Adds control b to collection a. Pair it with SelectInterpreter or InitInterpreter, which
        /// return a control's Controls collection as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteInterpreter(object a, object b)
        {
            ((Control.ControlCollection)
        a).Add((Control)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PostInterpreter(object a, object b)
        {
            ((SplitContainer)
        a).SplitterMoved += (SplitterEventHandler)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SelectInterpreter(object a)
        {
            return ((Control)
        a).Controls;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PatchInterpreter(object a, bool b)
        {
            ((ListControl)
        a).FormattingEnabled = b;
        }

        /// <summary>
        /// With c true, the flow panel starts a new row or column after control b.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LoginInterpreter(object a, object b, bool c)
        {
            ((FlowLayoutPanel)
        a).SetFlowBreak((Control)b, c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AwakeInterpreter(object a, ContentAlignment b)
        {
            ((Label)
        a).TextAlign = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FindInterpreter(object a, DockStyle b)
        {
            ((Control)
        a).Dock = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisableInterpreter(object a, object b)
        {
            ((ListView)
        a).ColumnClick += (ColumnClickEventHandler)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResolveInterpreter(object a, object b)
        {
            ((Control)
        a).DragEnter += (DragEventHandler)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CountInterpreter(object a, object b)
        {
            ((Control)
        a).DragLeave += (EventHandler)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetInterpreter(object a, object b)
        {
            ((Control)
        a).MouseUp += (MouseEventHandler)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LogoutInterpreter(object a, object b)
        {
            ((Control)
        a).SizeChanged += (EventHandler)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ForgotInterpreter(object a, bool b)
        {
            ((ToolStripItem)
        a).AutoSize = b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InitInterpreter(object a)
        {
            return ((Control)
        a).Controls;
        }

        /// <summary>
        /// ResumeLayout(true) also runs any layout that was deferred since SuspendLayout, and false
        /// only re-enables layout. VisitInterpreter does the same.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void GetInterpreter(object a, bool b)
        {
            ((Control)
        a).ResumeLayout(b);
        }

        /// <summary>
        /// Forces a layout pass right away, for example after adding controls while layout was
        /// suspended.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InsertInterpreter(object a)
        {
            ((Control)
        a).PerformLayout();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VisitInterpreter(object a, bool b)
        {
            ((Control)
        a).ResumeLayout(b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ViewInterpreter(object a)
        {
            // Casts the argument to string and passes it to
            // DispatcherStatusDescriptor.VerifyAttribute.
            DispatcherStatusDescriptor.VerifyAttribute((string)a);
        }
    }
}
