/*
 * Registers, checks and resets per-field combo boxes that share a string key, and sizes a set of
 * child controls to the inner width of a container. The rest is a run of static one-line helpers,
 * each taking loosely typed object arguments, casting them to a concrete WinForms, settings,
 * resource or collection type, and doing one member access or call. ReflectSerializer puts each
 * field into three key-based maps: MoveSerializer() for the combo box, GetSerializer() for a pair
 * of collections, and AwakeSerializer for a label and handler. CancelSerializer, CreateSerializer
 * and InvokeSerializer later look fields up by that key, so a field must be registered before any
 * of them is called for it.
 */
using FontAwesome;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Records;
using MusicTagWinApp;
using MusicTagWinApp.Properties;
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;

namespace MusicTag.Rules
{
    partial class WrapperAuthenticationRule : Form
    {
        /// <summary>
        /// Gathers the form, label, key and combo box in an ObjectConsumerResolver, which supplies
        /// the delegates that are attached later, and then registers the field under the key.
        /// </summary>
        private void ReflectSerializer(string ident, ComboBox result, Label role)
        {
            var consumer = new ObjectConsumerResolver
            {
                _ServiceAuthentication = this,
                _TestsAuthentication = role,
                strategyAuthentication = ident,
                creatorAuthentication = result
            };

            // Both maps are filled under the same key, so a later lookup by key finds the combo
            // box and its two fresh, empty collections together.
            MoveSerializer()
                .Add(consumer.strategyAuthentication,
                    consumer.creatorAuthentication);
            GetSerializer()
                .Add(consumer.strategyAuthentication,
                    new(new(), new()));

            // Sorting is on before the two entries are added, so they land in ordinal order:
            // "<blank>" comes before "<keep>" because 'b' sorts before 'k'.
            consumer.creatorAuthentication.Sorted = true;
            // CreateSerializer treats these two entries as valid without further checks.
            consumer.creatorAuthentication.Items
                .Add("<keep>");
            consumer.creatorAuthentication.Items
                .Add("<blank>");
            consumer.serverAuthentication = consumer.WriteWorker;

            (Label, EventHandler) handler = (consumer._TestsAuthentication, consumer.DefineWorker);
            // The same delegate instance that is subscribed on the next line is kept here, because
            // removing a handler with -= only works with an equal delegate.
            AwakeSerializer.Add(consumer.strategyAuthentication, handler);
            consumer.creatorAuthentication.TextChanged += handler.Item2;
        }

        private void CalculateSerializer() => GetStatus();

        /// <summary>
        /// The width is the container width minus its left and right padding; for example, a width
        /// of 400 with padding 10 and 10 gives 380. The same Size value is then given to each of
        /// the four controls.
        /// </summary>
        private void PrepareSerializer()
        {
            var new_size = new Size(m_ConfigMock.Width - m_ConfigMock.Padding.Left - m_ConfigMock.Padding.Right,
                DispatcherStatusDescriptor.PopPublisher(20f, false));
            _CallbackMock.Size = new_size;
            printerMock.Size = new_size;

            ValidateInterpreter(tagMock, new_size);

            policyMock.Size = new_size;
        }

        /// <summary>
        /// Resets one registered field. CloneStatus receives the combo box before its text is
        /// cleared, and the key's two collections are emptied afterwards.
        /// </summary>
        private void CancelSerializer(KeyValuePair<string, ComboBox> instance)
        {
            var (text, cb) = (instance.Key, instance.Value);
            var (pairs, lines) = GetSerializer()[text];

            CloneStatus(cb);
            cb.Text = "";
            pairs.Clear();
            lines.Clear();
        }

        /// <summary>
        /// Returns true when the combo text is empty or whitespace, is either entry added by
        /// ReflectSerializer, or GetDispatcher gives a positive result. Otherwise it passes counter
        /// to ViewInterpreter, moves focus to the combo box and returns false. Because of
        /// short-circuiting, "&lt;keep&gt;" returns true without calling GetDispatcher.
        /// </summary>
        private bool CreateSerializer(string asset, string counter)
        {
            ComboBox combo = MoveSerializer()[asset];
            string text = combo.Text;

            if (string.IsNullOrWhiteSpace(text) || text == "<keep>" || text == "<blank>" || GetDispatcher(text) > 0) return true;
            ViewInterpreter(counter);
            combo.Focus();
            return false;
        }
        /// <summary>
        /// Reads the current text of the combo box registered under setup.
        /// </summary>
        private string InvokeSerializer(string setup) => MoveSerializer()[setup].Text;
        /// <summary>
        /// Identical to StopSerializer: both forward the tuple to PopDispatcher with the same three
        /// flags.
        /// </summary>
        private void PushSerializer((string, bool) msgWrapper) => PopDispatcher(false, true, true, msgWrapper);
        private void StopSerializer((string, bool) msgWrapper) => PopDispatcher(false, true, true, msgWrapper);
        private void InsertSerializer() => m_RepositoryItem.Enabled = true;
        /// <summary>
        /// Has the same effect as InsertSerializer, but goes through the SelectError helper.
        /// </summary>
        private void ComputeSerializer() => SelectError(m_RepositoryItem, true);
        internal static bool IncludeSpecification() => true;
        internal static bool CloneSpecification() => false;
        /// <summary>
        /// Every helper from here on uses direct casts, so an argument of the wrong runtime type
        /// throws InvalidCastException, and a null reference passes the cast and then fails when
        /// its member is used. Here b must be a char array holding the separators.
        /// </summary>
        internal static object CalculateSpecification(object a, object b, StringSplitOptions c) => ((string)a).Split((char[]) b, c);

        /// <summary>
        /// Sorts the list in place with the default string comparer.
        /// </summary>
        internal static void QuerySpecification(object a) => ((List<string>)a).Sort();

        /// <summary>
        /// Returns the settings instance as object. ChangeSpecification, RevertSpecification and
        /// IncludeError cast it back to Settings.
        /// </summary>
        internal static object RunSpecification() => Settings.Default;

        internal static object DefineSpecification() => Resources.DisableParameter();
        internal static void InterruptSpecification(object a, object b) => ((ToolStripItem)a).Image = (Image)b;

        internal static object RateSpecification() => FontAwesome.DefaultProperties;

        internal static void UpdateSpecification(object a, object b) => ((Control)a).Text = (string)b;

        /// <summary>
        /// b must be a FontAwesome.Properties value, such as the one RateSpecification returns.
        /// </summary>
        internal static object ManageSpecification(FontAwesome.Type a, object b) => FontAwesomeExtensions.AsImage(a, (FontAwesome.Properties)b);

        internal static void FlushSpecification(object a, object b) => ((PictureBox)a).Image = (Image)b;
        internal static void AddSpecification(object a, bool b) => ((CheckBox)a).Checked = b;
        /// <summary>
        /// ResourceManager.GetString returns null when no resource has the given name.
        /// </summary>
        internal static object StartSpecification(object a, object b) => ((ResourceManager)a).GetString((string)b);

        internal static object ChangeSpecification(object a) => ((Settings)a).FilterListViewType;

        internal static object ExcludeSpecification(object a) => ((ToolStripItem)a).Tag;

        internal static void RevertSpecification(object a, object b) => ((Settings)a).Language = (string)b;

        internal static object SortError(object a) => ((CultureInfo)a).Name;
        /// <summary>
        /// StartsWith(string) compares using the current culture and throws ArgumentNullException
        /// when b is null.
        /// </summary>
        internal static bool CancelError(object a, object b) => ((string)a).StartsWith((string)b);

        internal static void ConcatError(object a, object b) => ((ToolStripItem)a).Text = (string)b;

        internal static void FillError(object a, object b, object c) => ((ToolTip)a).SetToolTip((Control)b, (string)c);
        internal static object CompareError(object a) => ((ToolStripItem)a).Image;

        internal static object CollectError(object a) => ((ToolStripItem)a).Text;

        internal static object ValidateError() => Resources.ViewParameter;

        internal static void OrderError(object a) => ((IDisposable)a).Dispose();
        internal static void SetupError(object a, int b) => ((ColumnHeader)a).Width = b;

        /// <summary>
        /// Returns the index the column was added at.
        /// </summary>
        internal static int CallError(object a, object b) => ((ListView.ColumnHeaderCollection)a).Add((ColumnHeader)b);

        internal static void RestartError(object a, object b) => ((ListView)a).SmallImageList = (ImageList)b;

        internal static Size InstantiateError(object a) => ((Control)a).ClientSize;

        internal static Padding MoveError(object a) => ((Control)a).Padding;

        internal static void PublishError(object a, int b) => ((Control)a).Width = b;

        internal static int ReflectError(object a) => ((Control)a).Height;

        internal static void InvokeError(object a) => ((ListView.ListViewItemCollection)a).Clear();

        /// <summary>
        /// Returns whatever IsAnyFileMode reports for the ListViewFileSetting.
        /// </summary>
        internal static bool RegisterError(object a) => ((ListViewFileSetting)a).IsAnyFileMode();
        internal static object ConnectError(object a) => ((ListView)a).SelectedItems;

        internal static object DestroyError(long key_size) => MusicTagWinApp.Writers.InterpreterConsumerWriter.CustomizeThread(key_size);

        internal static object PrepareError(object a) => ((ListViewItem)a).Tag;

        /// <summary>
        /// Returns the enumerator boxed as object. CalcError advances it, and MoveNext returns
        /// false once the end is passed.
        /// </summary>
        internal static object ReadError(object a) => ((ListView.ListViewItemCollection)a).GetEnumerator();

        internal static int WriteError(object a) => ((ListView.SelectedListViewItemCollection)a).Count;

        internal static bool PostError(object a) => ((ListViewItemSelectionChangedEventArgs)a).IsSelected;

        internal static void SelectError(object a, bool b) => ((ToolStripItem)a).Enabled = b;

        internal static void PatchError(object a) => ((Timer)a).Stop();

        internal static object LoginError(object a) => ((ListView)a).ListViewItemSorter;

        /// <summary>
        /// Only detaches a handler if b equals a delegate that was added earlier, for example
        /// through ResolveError.
        /// </summary>
        internal static void AwakeError(object a, object b) => ((Control)a).TextChanged -= (EventHandler)b;

        internal static int FindError(object a) => ((List<(ListViewItem, bool)>)a).Count;

        internal static void DisableError(object a, object b) => ((ListView)a).ItemSelectionChanged += (ListViewItemSelectionChangedEventHandler)b;
        internal static void ResolveError(object a, object b) => ((Control)a).TextChanged += (EventHandler)b;

        internal static void CountError(object a, object b) => ((ListView)a).ListViewItemSorter = (System.Collections.IComparer)b;

        internal static void SetError(object a, object b) => ((Timer)a).Tag = b;

        internal static void LogoutError(object a) => ((Timer)a).Start();

        internal static object ForgotError(object a) => ((ComboBox)a).Items;

        internal static void InitError(object a) => ((ComboBox.ObjectCollection)a).Clear();
        internal static bool GetError(object a) => ((ListViewItem)a).Selected;

        internal static void InsertError(object a, bool b) => ((ListViewItem)a).Selected = b;

        internal static object VisitError(object a) => ((ListView)a).Columns;

        /// <summary>
        /// Reads the sort direction from a PredicateAuthentication.SortSetting.
        /// </summary>
        internal static SortOrder ViewError(object a) => ((PredicateAuthentication.SortSetting)a).SortOrder;

        internal static MouseButtons PushError(object a) => ((MouseEventArgs)a).Button;

        internal static object AssetError() => Resources.InstantiateProxy();

        internal static int VerifyError(object a) => ((List<MusicTagWinApp.Writers.InterpreterConsumerWriter.TemplatePublisherMapper>)a).Count;

        internal static object ComputeError(object a) => ((ToolStripDropDownItem)a).DropDownItems;

        internal static void PopError(object a) => ((List<MusicTagWinApp.Writers.InterpreterConsumerWriter.TemplatePublisherMapper>)a).Clear();

        /// <summary>
        /// Process.Start returns null when no new process is started.
        /// </summary>
        internal static object MapError(object a) => Process.Start((string)a);

        internal static int StopError(object a) => ((ColumnHeader)a).Width;

        internal static bool CalcError(object a) => ((System.Collections.IEnumerator)a).MoveNext();

        /// <summary>
        /// Formats with a single argument, so a format string that refers to {1} or beyond throws
        /// FormatException.
        /// </summary>
        internal static object DeleteError(object a, object b) => string.Format((string)a, b);

        internal static object RemoveError() => Resources.PostPrototype();

        internal static object CreateError(object a, object b) => ((StringBuilder)a).Append((string)b);

        internal static object NewError() => Resources.TestPrototype();

        internal static bool CustomizeError(object a) => DispatcherStatusDescriptor.LoginAttribute((string)a);

        /// <summary>
        /// b must be a string array, which ExcludeCode receives unchanged.
        /// </summary>
        internal static void ListError(object a, object b) => ((MusicTag.Consumers.FactoryDispatcherConsumer)a).ExcludeCode((string[])b);

        internal static bool TestError(object a) => ((MusicTagWinApp.Writers.InterpreterConsumerWriter)a).AwakeThread();
        internal static object SearchError(object a) => ((MusicTagWinApp.Writers.InterpreterConsumerWriter)a).ReflectAttribute();

        /// <summary>
        /// Strips the directory and the last extension; for example, "a/b/song.mp3" gives "song".
        /// </summary>
        internal static object EnableError(object a) => Path.GetFileNameWithoutExtension((string)a);

        internal static object CheckError(object a, object b) => ((string)a).ForgotPublisher((string)b);

        internal static object ResetError(object a) => ((FileDialog)a).FileName;

        internal static object PrintError() => Resources.RegisterPrototype();

        internal static object IncludeError(object a) => ((Settings)a).MainFormPosSizeInfo;

        /// <summary>
        /// Returns the working area of the primary display, which leaves out space taken by the
        /// taskbar.
        /// </summary>
        internal static Rectangle CloneError() => SystemInformation.WorkingArea;

        /// <summary>
        /// Together with QueryError this can clamp a value: QueryError(0, CalculateError(1200,
        /// 1000)) gives 1000.
        /// </summary>
        internal static int CalculateError(int a, int b) => Math.Min(a, b);

        internal static int QueryError(int a, int b) => Math.Max(a, b);

        internal static Point RunError(object a) => ((Form)a).Location;

        /// <summary>
        /// The index must be between 0 and Count - 1 (see WriteError), or the indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static object DefineError(object a, int b) => ((ListView.SelectedListViewItemCollection)a)[b];
        internal static object InterruptError(object a) => ((ListView)a).Items;

        /// <summary>
        /// Returns the index of the item whose label is being edited.
        /// </summary>
        internal static int RateError(object a) => ((LabelEditEventArgs)a).Item;

        internal static void UpdateError() => ProccesorPropertyRecord.ConcatMethod();

        internal static bool ManageError(object a) => ((Control)a).Focused;

        /// <summary>
        /// Turns a runtime type handle back into its System.Type.
        /// </summary>
        internal static System.Type FlushError(RuntimeTypeHandle a) => System.Type.GetTypeFromHandle(a);
        /// <summary>
        /// Reading Handle creates the control's window handle if it does not exist yet.
        /// </summary>
        internal static nint AddError(object a) => ((Control)a).Handle;
        internal static void StartError(object a, Padding b) => ((Control)a).Padding = b;

        /// <summary>
        /// b must be a ToolStripItem array, and its items are appended in array order.
        /// </summary>
        internal static void ChangeError(object a, object b) => ((ToolStripItemCollection)a).AddRange((ToolStripItem[])b);

        internal static object ExcludeError() => Resources.addDirsToolStripMenuItem_Image;

        /// <summary>
        /// Each call adds another subscription, so calling it twice with the same delegate makes
        /// the handler run twice per click.
        /// </summary>
        internal static void RevertError(object a, object b) => ((ToolStripItem)a).Click += (EventHandler)b;

        internal static void SortInterpreter(object a, object b) => ((ToolStripItem)a).Name = (string)b;

        /// <summary>
        /// Sets the item's size as given.
        /// </summary>
        internal static void CancelInterpreter(object a, Size b) => ((ToolStripItem)a).Size = b;

        internal static object ConcatInterpreter() => Resources.exitToolStripMenuItem_Image;

        internal static object FillInterpreter() => Resources.refreshToolStripMenuItem_Image;

        /// <summary>
        /// Positions the control relative to its parent's client area.
        /// </summary>
        internal static void CompareInterpreter(object a, Point b) => ((Control)a).Location = b;
    }
}
