/*
 * Tag-field combo boxes are registered in per-field dictionaries keyed by field name, then reset,
 * validated and read through that key, and sized to their host panel. EnableStub has to run for a
 * key before InsertStub, PostStub or PrintStub use it, because those methods index
 * GetFieldComboBoxes and GetFieldValueCounts directly, and an unregistered key throws
 * KeyNotFoundException. Per-field state lives in a ClassGlobal object whose methods become the
 * combo's TextChanged handler and a stored Action<string>. The long run of static one-line helpers
 * after that each performs a single WinForms, settings, resource or file operation. Their
 * arguments are typed as object and cast on entry, so an argument of the wrong type throws
 * InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using static System.IO.Directory;
using static System.IO.File;
using static System.IO.Path;
using static System.Windows.Forms.Application;
using WinApp = MusicTagWinApp.Properties.Resources;
using Set = MusicTagWinApp.Properties.Settings;
using System.Windows.Forms;
using System.Net.Http;
using System.Runtime.CompilerServices;
using MusicTagWinApp;
using MusicTag.States;
using MusicTag.Services;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Structs;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        #region Forms
        #region [combobox] event handlers
        /// <summary>
        /// Registers one field under key v: it stores the combo box, creates an empty count
        /// dictionary and list, seeds the two marker items and hooks TextChanged. Dictionary.Add
        /// throws ArgumentException on a duplicate key, so a second call with the same v fails at
        /// the first Add, before the combo box is touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableStub(string v, System.Windows.Forms.ComboBox attr, Label tag)
        {
            // The ClassGlobal object carries the form, label, key and combo box so that its
            // MapSpecification and VisitSpecification methods can reach them. The delegates
            // created below keep it reachable.
            var state = new ClassGlobal();
            state.m_IndexerGlobal = this;
            state.m_IdentifierGlobal = tag;
            state.observerGlobal = v;
            state._ValGlobal = attr;

            GetFieldComboBoxes().Add(state.observerGlobal, state._ValGlobal);
            // Each field gets its own pair of a value-to-int dictionary and a (string, bool) list.
            // InsertStub later empties both of them in place.
            GetFieldValueCounts().Add(state.observerGlobal, (new Dictionary<string, int>(), new List<(string, bool)>()));

            // Because Sorted is true, items are kept in comparison order, so where the two markers
            // appear depends on the text of whatever items are added later.
            state._ValGlobal.Sorted = true;
            // These two literals are the same ones PostStub accepts as valid without consulting
            // DefineInterceptor.
            state._ValGlobal.Items.Add("<keep>");
            state._ValGlobal.Items.Add("<blank>");

            state._ExporterGlobal = new Action<string>(state.VisitSpecification);

            (Label, EventHandler) handler = (state.m_IdentifierGlobal, new EventHandler(state.MapSpecification));
            FieldLabelsAndHandlers.Add(state.observerGlobal, handler);

            // Subscribing as the last step means an exception from either Add above leaves no
            // handler attached to the combo box.
            state._ValGlobal.TextChanged += handler.Item2;
        }

        private void CallStub() =>
            LayoutTagPanel();
        #endregion

        /// <summary>
        /// Gives four controls the same size. The width is m_IndexerField's inner width and the
        /// height comes from DatabaseMapper.RateContainer(20f, false). Two of the controls go
        /// through MoveValue, and the other two get Size assigned directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FlushStub()
        {
            var l = _ExpressionField;
            var l2 = _MethodField;
            var l4 = procField;
            var l5 = queueSystem;

            // The padding is subtracted from both sides. For example, a width of 300 with 6 left
            // and 6 right padding gives a width of 288.
            var s = new Size(m_IndexerField.Width - m_IndexerField.Padding.Left - m_IndexerField.Padding.Right, DatabaseMapper.RateContainer(20f, false));
            MoveValue(l5, s);
            MoveValue(l4, s);
            l2.Size = s; l.Size = s;
        }

        #region Private functions
        /// <summary>
        /// Resets one registered field: it restores the combo items, empties the text and clears
        /// that field's counts. An unknown key throws KeyNotFoundException before anything is
        /// changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertStub(KeyValuePair<string, System.Windows.Forms.ComboBox> reference)
        {
            string id = reference.Key;
            var c = reference.Value;

            // The tuple is a value copy, but its two members are references to the same
            // collections that are stored in GetFieldValueCounts.
            var dict_and_list = GetFieldValueCounts()[id];
            var dict = dict_and_list.Item1;
            var list = dict_and_list.Item2;

            ResetComboBoxItems(c);
            c.Text = "";

            // Clearing in place, rather than replacing the collections, is what empties the stored
            // entry, since the dictionary still holds these same objects.
            dict.Clear();
            list.Clear();
        }
        #endregion
        #endregion

        #region Utils
        /// <summary>
        /// Validates a field's current text and returns true or false. On failure it shows message
        /// through DatabaseMapper.ReflectContainer and moves focus to the combo box, so the caller
        /// can stop there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PostStub(string id, string message)
        {
            System.Windows.Forms.ComboBox c = GetFieldComboBoxes()[id];
            string text = c.Text;

            // Empty or whitespace text passes, as do the exact markers (ordinal, case-sensitive,
            // so "<Keep>" falls through), as does any text for which DefineInterceptor returns
            // more than zero. Short-circuiting means DefineInterceptor runs only when the earlier
            // checks fail. For example, "   " returns true at the first test.
            if (string.IsNullOrWhiteSpace(text) || text == "<keep>" || text == "<blank>" || DefineInterceptor(text) > 0)
                return true;

            DatabaseMapper.ReflectContainer(message);
            c.Focus();
            return false;
        }

        /// <summary>
        /// Returns the raw combo text, markers included, with no validation. An unregistered key
        /// throws KeyNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string PrintStub(string value) => GetFieldComboBoxes()[value].Text;
        #endregion

        /// <summary>
        /// Both StopStub and DisableStub forward to RefreshSelectedTags with identical flags
        /// (false, true, true) and pass msgWrapper through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopStub((string, bool) msgWrapper) =>
            RefreshSelectedTags(false, true, true, msgWrapper);

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableStub((string, bool) msgWrapper) =>
            RefreshSelectedTags(false, true, true, msgWrapper);

        /// <summary>
        /// !(false) evaluates to true, so this enables observerSystem. PrepareStub sets the same
        /// value through SetItemEnabled, which casts its argument to ToolStripItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckStub() => observerSystem.Enabled = !(false);

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareStub() => SetItemEnabled(observerSystem, true);

        /// <summary>
        /// ForgotPage and DisablePage take no input and return constant true and false
        /// respectively.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ForgotPage() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DisablePage() => false;

        /// <summary>
        /// b must be a char[], and the result is a string[] returned as object. For example, "a,,b"
        /// split on ',' gives {"a","","b"} with None and {"a","b"} with RemoveEmptyEntries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComparePage(object a, object b, StringSplitOptions c) => ((string)a).Split((char[])b, c);

        /// <summary>
        /// The value is assigned to the Settings instance passed in. This helper does not call
        /// Save, so the change only persists if something saves the settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClonePage(object a, object b) => ((MusicTagWinApp.Properties.Settings)a).RestrictFileExts = (string)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapPage(object a, object b) => ((System.Windows.Forms.NotifyIcon)a).Icon = (Icon)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartPage(object a, object b) => ((System.Windows.Forms.Form)a).Icon = (Icon)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManagePage(object a, object b) => ((ToolStripItem)a).Tag = b;

        /// <summary>
        /// Returns the live item collection, not a copy, so changes made through it show up on the
        /// menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectPage(object a) => ((ToolStripDropDownItem)a).DropDownItems;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectPage(object a, object b) => ((ToolStripItem)a).Image = (Image)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreatePage(object a, Size b) => ((ToolStrip)a).ImageScalingSize = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushPage(object a) => ((ToolStrip)a).Items;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillPage(object a, Size b) => ((ToolStripItem)a).Size = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculatePage(object a, object b) => ((ButtonBase)a).Image = (Image)b;

        /// <summary>
        /// Returns the shared Settings.Default instance as object, ready to pass to ClonePage or
        /// ManageValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeletePage() => Set.Default;

        /// <summary>
        /// The collection indexer throws ArgumentOutOfRangeException for an index outside 0 to
        /// Count minus 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AwakePage(object a, int b) => ((ToolStripItemCollection)a)[b];

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushPage(object a) => ((ToolStripItem)a).Tag;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupPage(object a) => ((System.Globalization.CultureInfo)a).Name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostPage(object a, bool b) => ((ToolStripMenuItem)a).Checked = b;

        /// <summary>
        /// CreateSpecificCulture turns a neutral name into a specific culture, for example "en"
        /// into "en-US", and throws CultureNotFoundException for unknown names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokePage(object a) => System.Globalization.CultureInfo.CreateSpecificCulture((string)a);

        /// <summary>
        /// ResourceManager.GetString returns null when no resource has that name, so callers of
        /// this helper can receive null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemovePage(object a, object b) => ((System.Resources.ResourceManager)a).GetString((string)b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyPage(object a, object b) => ((ToolStripItem)a).Text = (string)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertPage(object a) => ((ToolStripItem)a).Text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefinePage(object a) => ((ToolStripItem)a).Image;

        /// <summary>
        /// Disposes whatever is passed in; after this call the object should not be used again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidatePage(object a) => ((IDisposable)a).Dispose();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterPage() => MusicTagWinApp.Properties.Resources.DestroyProducer();

        /// <summary>
        /// This pairs with ExcludeValue: Current is only valid after MoveNext has returned true, so
        /// the enumerators from NewPage and EnablePage are driven by calling this first on each
        /// step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallPage(object a) => ((System.Collections.IEnumerator)a).MoveNext();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangePage(object a, ColorDepth b) => ((ImageList)a).ColorDepth = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConcatPage(object a) => ((System.Windows.Forms.Control)a).Width;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitPage(object a, int b) => ((System.Windows.Forms.Control)a).Width = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitPage(object a) => ((MerchantSystemContainer)a).CheckSystem();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPage(object a) => ((System.Windows.Forms.ListViewItem)a).Tag;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MovePage(object a) => ((ListViewItem)a).Selected;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartPage(object a) => ((ConfigDescriptorState)a).ReadAudioProperties();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintPage(object a) => ((ConfigDescriptorState)a).ReadCodec();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemEnabled(object a, bool b) => ((ToolStripItem)a).Enabled = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelPage(object a) => ((System.Windows.Forms.Timer)a).Start();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiatePage(object a) => ((System.Windows.Forms.Timer)a).Stop();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishPage(object a) => ((System.Windows.Forms.ListView)a).BeginUpdate();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadPage(object a) => ((ListView.ListViewItemCollection)a).Clear();

        /// <summary>
        /// b must be an EventHandler, or the cast throws. Each call adds another subscription, so
        /// calling it twice makes the handler run twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcPage(object a, object b) => ((System.Windows.Forms.Control)a).TextChanged += (EventHandler)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QueryPage(object a) => ((ConfigDescriptorState)a).IsOpened();

        /// <summary>
        /// Count includes the two marker items added by EnableStub.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ResolvePage(object a) => ((ComboBox.ObjectCollection)a).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopPage(object a) => ((ComboBox.ObjectCollection)a).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SelectPage(object a) => ((List<ConfigDescriptorState.TestsRegistry>)a).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetPage(object a, object b) => ((System.Windows.Forms.Control)a).Text = (string)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestPage(long firstend) => DatabaseMapper.ChangeRegistry(firstend);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopPage(object a) => ((System.Windows.Forms.Control)a).Text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectPage(object a, object b) => ((BaseFieldInstance)a).PatchDescriptor((string)b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetPage(object a) => ((ListViewItem)a).SubItems;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginPage(object a) => ((ListViewItem.ListViewSubItem)a).Text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutPage(object a, int b) => ((ListView.ListViewItemCollection)a)[b];

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunPage(object a, bool b) => ((System.Windows.Forms.ListViewItem)a).Selected = b;

        /// <summary>
        /// This is a non-generic IEnumerator over the selected items, so each element comes back as
        /// object from ExcludeValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewPage(object a) => ((ListView.SelectedListViewItemCollection)a).GetEnumerator();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputePage(object a, object b) => ((ListViewFileSetting)a).RemoveForAnyFile((string)b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WritePage(object a) => ((System.Windows.Forms.DragEventArgs)a).Data;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetPage(object a) => ((System.Windows.Forms.ColumnClickEventArgs)a).Column;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MouseButtons OrderPage(object a) => ((System.Windows.Forms.MouseEventArgs)a).Button;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RatePage() => WinApp.InterruptDecorator();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewPage(object a) => ((System.Windows.Forms.ToolStripItemCollection)a).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckPage(object a) => ((System.Windows.Forms.ListView)a).SelectedItems;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddPage() => WinApp.GetDic();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int UpdatePage(object a) => ((System.Windows.Forms.ListView.SelectedListViewItemCollection)a).Count;

        /// <summary>
        /// String concatenation treats null as empty, so "a", null and "c" yield "ac".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountPage(object a, object b, object c) => (string)a + (string)b + (string)c;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnablePage(object a) => ((ListView.ListViewItemCollection)a).GetEnumerator();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertPage(object a, object b) => ((ConfigDescriptorState)a)[(string)b];

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareValue() => WinApp.NewMap();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeValue(object a) => ((System.Collections.IEnumerator)a).Current;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AsyncVoidMethodBuilder FindValue() => AsyncVoidMethodBuilder.Create();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortValue() => FilterMapperStructBuilder.SearchPredicate();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchValue(object a, object b) => ((FilterMapperStructBuilder)a).DisablePredicate((string)b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptValue(object a) => ((System.IO.FileSystemInfo)a).FullName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchValue(object a) => ((UtilsObject)a).VerifyTag();

        /// <summary>
        /// Encoding.GetEncoding throws ArgumentException for a name it does not recognise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListValue(object a) => System.Text.Encoding.GetEncoding((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeValue(object a) => DatabaseMapper.RestartContainer((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyValue(object a) => DatabaseMapper.ReflectContainer((string)a);

        /// <summary>
        /// File.Exists returns false instead of throwing for null, empty or invalid paths and for
        /// paths the caller cannot access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ForgotValue(object a) => File.Exists((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableValue(object a) => ((ConfigDescriptorState)a).GetPath();

        /// <summary>
        /// ShowDialog blocks until the dialog closes and returns the button result, for example OK
        /// or Cancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CompareValue(object a) => ((System.Windows.Forms.CommonDialog)a).ShowDialog();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneValue() => WinApp.DeleteDic();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MapValue(object a) => ((EventRulesSchema)a).PostField();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartValue(object a) => DatabaseMapper.VisitContainer((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ManageValue(object a) => ((Set)a).MinimizeToNotiArea;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConnectValue(object a, bool b) => ((System.Windows.Forms.NotifyIcon)a).Visible = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectValue(object a, Size b) => ((System.Windows.Forms.Form)a).Size = b;

        /// <summary>
        /// WorkingArea is the primary display's area excluding taskbars and docked bars, which
        /// suits clamping a window size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle CreateValue() => SystemInformation.WorkingArea;

        /// <summary>
        /// Returns the larger of the two values, so (3, 7) gives 7. This can enforce a minimum
        /// dimension.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FlushValue(int a, int b) => Math.Max(a, b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size FillValue(object a) => ((System.Windows.Forms.Form)a).Size;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateValue(object a) => ((Exception)a).Message;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr DeleteValue(int a) => (IntPtr)a;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AwakeValue(object a) => ((FileSystemInfo)a).Name;

        /// <summary>
        /// BeginInvoke queues the delegate on the control's UI thread and returns an IAsyncResult
        /// without waiting. It throws if the control's handle has not been created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushValue(object a, object b) => ((System.Windows.Forms.Control)a).BeginInvoke((Delegate)b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupValue(object a) => ((SplitContainer)a).Panel2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PostValue(object a) => ((System.Windows.Forms.Control)a).Height;

        /// <summary>
        /// Layout stays suspended on this control until ResumeLayout is called on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeValue(object a) => ((System.Windows.Forms.Control)a).SuspendLayout();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveValue(object a, object b) => ((ToolStripItemCollection)a).AddRange((ToolStripItem[])b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyValue(object a, Color b) => ((ToolStripItem)a).ImageTransparentColor = b;

        /// <summary>
        /// Each call adds another Click subscription; nothing here removes earlier ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertValue(object a, object b) => ((ToolStripItem)a).Click += (EventHandler)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineValue(object a, object b) => ((ToolStripItem)a).Name = (string)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateValue() => WinApp.selallfilesToolStripMenuItem_Image;
    }
}
