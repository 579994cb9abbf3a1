/*
 * Manages a set of keyed combo boxes on a WinForms form and gives untyped access to many WinForms,
 * IO and library members. AddMerchant registers each combo box under a string key together with
 * its label, a TextChanged handler and a per-key pair of an empty Dictionary<string, int> and
 * List<(string, bool)>. PatchMerchant later resets that key, and CreateMerchant and DeleteMerchant
 * read the combo text through the same key, so AddMerchant must run for a key before any of them.
 * Each internal static member takes object arguments, casts them to one concrete type and does a
 * single property read or write, event subscription or call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Fkosoft.FontAwesome;
using MusicTag.Annotations;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Factories;
using MusicTag.Licensing;
using MusicTag.Mappers;
using MusicTag.Producers;
using MusicTagWinApp.Watchers;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct : Form
    {
        /// <summary>
        /// Registers one key in three places: the combo box through CustomizeMerchant(), an empty
        /// tracking pair through CheckMerchant(), and the label with its handler in CalcMerchant.
        /// All three use the same key string, which later lookups in PatchMerchant, CreateMerchant
        /// and DeleteMerchant depend on. The ClassList instance carries the form, label, key and
        /// combo box, so the handlers created below can reach them after this method returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddMerchant(string last, ComboBox comboBox, Label control)
        {
          ClassList closure = new ClassList();
          closure.m_MockList = this;
          closure.m_TagList = control;
          closure.iteratorList = last;
          closure.m_StateList = comboBox;
          // Later lookups by key in CreateMerchant, DeleteMerchant and PatchMerchant find this
          // combo box through this entry.
          CustomizeMerchant().Add(closure.iteratorList, closure.m_StateList);
          // Each key gets its own new, empty dictionary and list, so clearing one key's pair in
          // PatchMerchant leaves other keys untouched.
          CheckMerchant().Add(closure.iteratorList, (new Dictionary<string, int>(), new List<(string, bool)>()));
          // Sorted is turned on before the placeholders are added, so they are inserted in sorted
          // order. For example, "<blank>" comes before "<keep>" because 'b' sorts before 'k'.
          closure.m_StateList.Sorted = true;
          // These two placeholder entries are the texts that CreateMerchant treats like an empty
          // field and returns true for.
          closure.m_StateList.Items.Add("<keep>");
          closure.m_StateList.Items.Add("<blank>");
          // Binds the delegate to this key's closure instance, so NewSpecification runs with this
          // key's combo box and label.
          closure._SchemaList = new Action<string>(closure.NewSpecification);
          // Builds the handler once and keeps the label with it. The same delegate instance is
          // stored below and subscribed, so it can later be removed from TextChanged with an equal
          // delegate.
          var labelHandler = (closure.m_TagList, new EventHandler(closure.InitSpecification));
          // CalcMerchant maps the key to the label and its TextChanged handler.
          CalcMerchant.Add(closure.iteratorList, labelHandler);
          // From here on, every change to the combo box text runs InitSpecification on this key's
          // closure, including changes made in code such as PatchMerchant setting Text to "".
          closure.m_StateList.TextChanged += labelHandler.Item2;
        }
        /// <summary>
        /// Forwards directly to VerifyParser with no other work.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AwakeMerchant()
        {
          VerifyParser();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void QueryMerchant()
        {
          // The four labels get the same size, so they line up at the full inner width of
          // _ProcInterpreter.
          Label containerControl1 = tokenContainer;
          Label _containerControl1 = _ServiceContainer;
          Label containerControl2 = productContainer;
          Label twoContainerControl = _InterpreterContainer;
          // The width is the panel width minus its left and right padding. For example, a width of
          // 400 with padding 10 on each side gives 380. The height comes from
          // RuleResolver.StartAlgo(20f, false).
          var _size = new Size(_ProcInterpreter.Width - _ProcInterpreter.Padding.Left - _ProcInterpreter.Padding.Right, MusicTag.Consumers.RuleResolver.StartAlgo(20f, false));
          twoContainerControl.Size = _size;
          var size = _size;
          containerControl2.Size = size;
          Size size1 = size;
          // This label gets the shared size through WriteTask instead of a direct Size assignment
          // like the other three. Size is a struct, so each label receives its own copy.
          WriteTask(_containerControl1, size1);
          Size size2 = size1;
          containerControl1.Size = size2;
        }
        /// <summary>
        /// Resets one registered key: it cancels dispatcher state for its combo box, empties the
        /// text and clears that key's dictionary and list. The key must have been added by
        /// AddMerchant, because it is looked up in CheckMerchant().
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PatchMerchant(KeyValuePair<string, ComboBox> reference)
        {
          string entry = reference.Key;
          ComboBox container = reference.Value;
          (Dictionary<string, int> tag_ROWS, List<(string, bool)> marketing_ROWS) = CheckMerchant()[entry];
          // CancelDispatcher runs on the combo box before its text is cleared, while the box still
          // shows its old value.
          CancelDispatcher(container);
          // If the text was not already empty, this raises TextChanged, so the InitSpecification
          // handler from AddMerchant runs here, before the two collections below are cleared.
          container.Text = "";
          tag_ROWS.Clear();
          marketing_ROWS.Clear();
        }
        /// <summary>
        /// Returns true, and does nothing else, when the combo box text under key param is null or
        /// whitespace, is "&lt;keep&gt;" or "&lt;blank&gt;", or VerifyDispatcher gives a positive
        /// result for it. Otherwise it calls RuleResolver.MapAlgo(map) and CheckTask on the combo
        /// box, then returns false. For example, "  " or "&lt;blank&gt;" returns true at once.
        /// "Rock" with VerifyDispatcher returning 0 takes the second path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CreateMerchant(string param, string map)
        {
          ComboBox container = CustomizeMerchant()[param];
          string _container = container.Text;
          // Each `!(x != "...")` is simply an equality test with a placeholder. The checks are
          // short-circuit ORs, so VerifyDispatcher is reached only for non-blank text other than
          // the two placeholders.
          if(string.IsNullOrWhiteSpace(_container) || !(_container != "<keep>") || !(_container != "<blank>") || VerifyDispatcher(_container) > 0)
          {
            return true;
          }
          MusicTag.Consumers.RuleResolver.MapAlgo(map);
          CheckTask(container);
          return false;
        }
        /// <summary>
        /// Returns the current text of the combo box registered under the key. This may be a
        /// placeholder such as "&lt;keep&gt;", because the text is not filtered here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string DeleteMerchant(string key)
        {
          return CustomizeMerchant()[key].Text;
        }
        /// <summary>
        /// Passes the tuple to LoginDispatcher with the fixed flags false, true, true.
        /// ResetMerchant has the same body.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OrderMerchant((string, bool) msgWrapper)
        {
          LoginDispatcher(false, true, true, msgWrapper);
        }
        /// <summary>
        /// Same call as OrderMerchant: LoginDispatcher(false, true, true, msgWrapper).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetMerchant((string, bool) msgWrapper)
        {
          LoginDispatcher(false, true, true, msgWrapper);
        }
        /// <summary>
        /// Re-enables wrapperContainer. RestartMerchant does the same.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ValidateMerchant()
        {
          wrapperContainer.Enabled = true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RestartMerchant()
        {
          wrapperContainer.Enabled = true;
        }
        /// <summary>
        /// PrepareRef always returns true and ForgotRef always returns false. Neither reads any
        /// state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PrepareRef()
        {
        return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ForgotRef()
        {
          return false;
        }
        /// <summary>
        /// Sets ServicePointManager.SecurityProtocol for the whole application domain, so it
        /// applies to later connections made through ServicePointManager, not only to this form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void GetRef(System.Net.SecurityProtocolType protocol)
        {
          System.Net.ServicePointManager.SecurityProtocol = protocol;
        }
        /// <summary>
        /// Like the helpers below, this uses a direct cast, so an argument of another type throws
        /// InvalidCastException. Reading a member of a null target throws NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RegisterRef(object target)
        {
          return ((ToolStripDropDownItem)target).DropDownItems;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RevertRef(object target, object value)
        {
          ((ToolStripItem)target).Tag = value;
        }
        /// <summary>
        /// Forwards the enum value to ParamServiceWatcher.ListDatabase and returns its result as
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RemoveProducer(System.Enum value)
        {
        return MusicTagWinApp.Watchers.ParamServiceWatcher.ListDatabase(value);
        }
        /// <summary>
        /// Adds the handler to the item's Click event. Each call adds one more subscription, so
        /// calling it twice makes the handler run twice per click.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CollectProducer(object target, object handler)
        {
          ((ToolStripItem)target).Click += (EventHandler)handler;
        }
        /// <summary>
        /// Returns the float from RuleResolver.ComputeAlgo unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static float VisitProducer()
        {
        return MusicTag.Consumers.RuleResolver.ComputeAlgo();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PostProducer(object target, object image)
        {
          ((ToolStripItem)target).Image = (Image)image;
        }
        /// <summary>
        /// Both casts accept null, and C# string concatenation treats null as empty. For example,
        /// "ab" and null give "ab", and two nulls give "".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RateProducer(object first, object second)
        {
          return (string)first + (string)second;
        }
        /// <summary>
        /// Returns FontAwesome.DefaultProperties as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SortProducer()
        {
          return FontAwesome.DefaultProperties;
        }
        /// <summary>
        /// Disposes any IDisposable passed in. A value that does not implement it throws
        /// InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateProducer(object target)
        {
          ((IDisposable)target).Dispose();
        }
        /// <summary>
        /// NewProducer reads a Resources property. InitProducer, ReflectProducer, ConcatProducer,
        /// GetProducer, RegisterProducer and ReadTask call Resources methods and return their
        /// results as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object NewProducer()
        {
        return MusicTagWinApp.Properties.Resources.InsertBroadcaster;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReadProducer(object target, int width)
        {
          ((ToolStripItem)target).Width = width;
        }
        /// <summary>
        /// The string == operator compares by value, ordinally. Two nulls compare equal, and null
        /// never equals a non-null string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool VerifyProducer(object left, object right)
        {
          return (string)left == (string)right;
        }
        /// <summary>
        /// ResourceManager.GetString uses the current UI culture and returns null when no resource
        /// has that name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StopProducer(object manager, object name)
        {
          return ((ResourceManager)manager).GetString((string)name);
        }
        /// <summary>
        /// DisableProducer sets a ToolStripItem's text and ResolveProducer sets a Control's text.
        /// They are separate because ToolStripItem does not derive from Control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisableProducer(object target, object text)
        {
          ((ToolStripItem)target).Text = (string)text;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResolveProducer(object target, object text)
        {
          ((Control)target).Text = (string)text;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PatchProducer(object target)
        {
          return ((ToolStripItem)target).Text;
        }
        /// <summary>
        /// Reads a ColumnHeader's Name. DefineProducer writes it and PrintProducer reads its Width.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ComputeProducer(object target)
        {
          return ((ColumnHeader)target).Name;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InitProducer()
        {
          return MusicTagWinApp.Properties.Resources.ConcatBroadcaster();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddProducer(object target)
        {
          return ((ToolStripItem)target).Tag;
        }
        /// <summary>
        /// Returns the ListView's live column collection, not a copy, so changes made through it
        /// affect the view.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CancelProducer(object target)
        {
          return ((ListView)target).Columns;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DefineProducer(object target, object name)
        {
          ((ColumnHeader)target).Name = (string)name;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CompareProducer(object target, HorizontalAlignment alignment)
        {
          ((ColumnHeader)target).TextAlign = alignment;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CustomizeProducer(object target, ColorDepth depth)
        {
          ((ImageList)target).ColorDepth = depth;
        }
        /// <summary>
        /// BeginInvoke queues the delegate to run on the thread that owns the control's handle and
        /// returns an IAsyncResult at once, without waiting for the delegate to finish.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LogoutProducer(object control, object method)
        {
          return ((Control)control).BeginInvoke((Delegate)method);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TestProducer(object target, int width)
        {
          ((Control)target).Width = width;
        }
        /// <summary>
        /// TestProducer and MapProducer set and read a control's Width, and ChangeProducer and
        /// UpdateTask do the same for Height.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int MapProducer(object target)
        {
          return ((Control)target).Width;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ChangeProducer(object target, int height)
        {
          ((Control)target).Height = height;
        }
        /// <summary>
        /// Forwards to ListViewFileSetting.IsAnyFileMode. PatchTask passes two strings to
        /// UpdateForAnyFile on the same type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool OrderProducer(object target)
        {
          return ((ListViewFileSetting)target).IsAnyFileMode();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SearchProducer(object target)
        {
          return ((MerchantParserAnnotation)target).MoveContainer();
        }
        /// <summary>
        /// The subitem collection indexer throws ArgumentOutOfRangeException for an index outside 0
        /// to Count - 1. Index 0 is the item's own first column.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExcludeProducer(object target, int index)
        {
          return ((ListViewItem.ListViewSubItemCollection)target)[index];
        }
        /// <summary>
        /// Passes the long to RuleResolver.PrintParams and returns its result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResetProducer(long number)
        {
        return MusicTag.Consumers.RuleResolver.PrintParams(number);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int SetProducer(object target)
        {
          return ((ListView.SelectedListViewItemCollection)target).Count;
        }
        /// <summary>
        /// StartProducer calls PrintIdentifier and CountProducer calls ForgotIdentifier on the same
        /// StubResolver instance type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StartProducer(object target)
        {
          ((StubResolver)target).PrintIdentifier();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CountProducer(object target)
        {
          ((StubResolver)target).ForgotIdentifier();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AwakeProducer(object target, bool enabled)
        {
          ((ToolStripItem)target).Enabled = enabled;
        }
        /// <summary>
        /// Stops the WinForms Timer, so it raises no further Tick events until it is started again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ConnectProducer(object target)
        {
          ((Timer)target).Stop();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool QueryProducer(object target)
        {
          return ((ListViewItem)target).Selected;
        }
        /// <summary>
        /// EnableProducer counts a list of (ListViewItem, bool) pairs, InterruptProducer counts a
        /// list of ResolverServiceMock, and MoveProducer counts a combo box's items. The combo box
        /// count includes the two placeholders that AddMerchant adds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int EnableProducer(object target)
        {
          return ((List<(ListViewItem, bool)>)target).Count;
        }
        /// <summary>
        /// Adds to the control's TextChanged in the same way AddMerchant subscribes its handler,
        /// one more subscription per call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunProducer(object target, object handler)
        {
          ((Control)target).TextChanged += (EventHandler)handler;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int MoveProducer(object target)
        {
          return ((ComboBox.ObjectCollection)target).Count;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InstantiateProducer(object target)
        {
          return ((Control)target).Visible;
        }
        /// <summary>
        /// Passes a ResolverServiceMock to StubResolver.SelectParams and returns the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FlushProducer(object target)
        {
        return MusicTag.Annotations.StubResolver.SelectParams((StubResolver.ResolverServiceMock)target);
        }
        /// <summary>
        /// FillProducer and WriteProducer return an image's pixel width and height.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int FillProducer(object target)
        {
          return ((Image)target).Width;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int WriteProducer(object target)
        {
          return ((Image)target).Height;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ManageProducer(object target)
        {
          return ((Control)target).Text;
        }
        /// <summary>
        /// Creates a new AsyncVoidMethodBuilder, the builder type C# uses to drive an async void
        /// method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Runtime.CompilerServices.AsyncVoidMethodBuilder ValidateProducer()
        {
        return System.Runtime.CompilerServices.AsyncVoidMethodBuilder.Create();
        }
        /// <summary>
        /// Returns a non-generic enumerator over the ListView's items. Callers must call
        /// CalculateProducer (MoveNext) and get true before reading PopProducer (Current).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FindProducer(object target)
        {
          return ((ListView.ListViewItemCollection)target).GetEnumerator();
        }
        /// <summary>
        /// Adds the handler to ItemSelectionChanged, which fires once for each item whose selection
        /// state changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteProducer(object target, object handler)
        {
          ((ListView)target).ItemSelectionChanged += (ListViewItemSelectionChangedEventHandler)handler;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InsertProducer(object target)
        {
          return ((ListView)target).SelectedItems;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CalcProducer(object target)
        {
          return ((ListViewItem.ListViewSubItem)target).Text;
        }
        /// <summary>
        /// Setting Selected can raise the ListView's ItemSelectionChanged, which reaches handlers
        /// added through DeleteProducer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeProducer(object target, bool selected)
        {
          ((ListViewItem)target).Selected = selected;
        }
        /// <summary>
        /// EndUpdate resumes drawing after a matching BeginUpdate on the same ListView.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CallProducer(object target)
        {
          ((ListView)target).EndUpdate();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PopProducer(object target)
        {
          return ((System.Collections.IEnumerator)target).Current;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CalculateProducer(object target)
        {
          return ((System.Collections.IEnumerator)target).MoveNext();
        }
        /// <summary>
        /// Passes the string to RuleResolver.SetupAlgo and returns its boolean result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LoginProducer(object target)
        {
          return MusicTag.Consumers.RuleResolver.SetupAlgo((string)target);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReflectProducer()
        {
          return MusicTagWinApp.Properties.Resources.CalculateDecorator();
        }
        /// <summary>
        /// Removes every item from the tool strip item collection, such as one obtained from
        /// RegisterRef.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PublishProducer(object target)
        {
          ((ToolStripItemCollection)target).Clear();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int InterruptProducer(object target)
        {
          return ((List<StubResolver.ResolverServiceMock>)target).Count;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SelectProducer(object target, bool isChecked)
        {
          ((ToolStripMenuItem)target).Checked = isChecked;
        }
        /// <summary>
        /// FileDialog.Filter expects pairs of the form "description|pattern" separated by '|', and
        /// throws ArgumentException when the string is not in that form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AssetProducer(object target, object filter)
        {
          ((FileDialog)target).Filter = (string)filter;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int PrintProducer(object target)
        {
          return ((ColumnHeader)target).Width;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PushProducer(object target)
        {
          return ((ListViewItem)target).Checked;
        }
        /// <summary>
        /// SettingsBase.Save writes the current values of the settings object to its settings
        /// provider.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RestartProducer(object target)
        {
          ((SettingsBase)target).Save();
        }
        /// <summary>
        /// The Groups collection always has group 0, which is the whole match, and numbered or
        /// named groups follow it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CheckProducer(object target)
        {
          return ((Match)target).Groups;
        }
        /// <summary>
        /// SetupProducer and ListProducer forward to EnableResolver and PopResolver on the same
        /// MessageProduct instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetupProducer(object target, object resolver)
        {
          ((MusicTagWinApp.Common.MessageProduct)target).EnableResolver((StubResolver)resolver);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ListProducer(object target)
        {
          return ((MusicTagWinApp.Common.MessageProduct)target).PopResolver();
        }
        /// <summary>
        /// ShowDialog blocks the calling code until the form closes, then returns the DialogResult
        /// it closed with.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DialogResult CloneProducer(object target)
        {
          return ((Form)target).ShowDialog();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatProducer()
        {
          return MusicTagWinApp.Properties.Resources.StartAdvisor();
        }
        /// <summary>
        /// Returns the absolute path of the file or directory as a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ViewProducer(object target)
        {
          return ((FileSystemInfo)target).FullName;
        }
        /// <summary>
        /// Returns the Encoding property of a TemplateProduct.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateProducer(object target)
        {
          return ((TemplateProduct)target).Encoding;
        }
        /// <summary>
        /// Calls the same RuleResolver.MapAlgo that CreateMerchant reaches on its second path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DestroyProducer(object target)
        {
        MusicTag.Consumers.RuleResolver.MapAlgo((string)target);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void IncludeProducer(object target)
        {
          ((RulesProduct)target).ValidateContainer();
        }
        /// <summary>
        /// Only the last extension is removed. For example, "dir\a.b.mp3" gives "a.b". A null path
        /// returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrepareProducer(object path)
        {
          return Path.GetFileNameWithoutExtension((string)path);
        }
        /// <summary>
        /// File.WriteAllBytes creates the file, or overwrites an existing one, with exactly these
        /// bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ForgotProducer(object path, object bytes)
        {
          File.WriteAllBytes((string)path, (byte[])bytes);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetProducer()
        {
        return MusicTagWinApp.Properties.Resources.InsertGlobal();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RegisterProducer()
        {
        return MusicTagWinApp.Properties.Resources.InterruptGlobal();
        }
        /// <summary>
        /// Forwards to PredicateMerchantMapper.CreateInterpreter, and RemoveTask forwards to
        /// TagAlgoFactory.ListList. Both return the callee's boolean.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RevertProducer(object target)
        {
          return ((PredicateMerchantMapper)target).CreateInterpreter();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RemoveTask(object target)
        {
          return ((TagAlgoFactory)target).ListList();
        }
        /// <summary>
        /// CollectTask sets a Control's visibility, and VisitTask shows or hides a NotifyIcon in
        /// the notification area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CollectTask(object target, bool visible)
        {
          ((Control)target).Visible = visible;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VisitTask(object target, bool visible)
        {
          ((NotifyIcon)target).Visible = visible;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PostTask(object target)
        {
          return ((CheckBox)target).Checked;
        }
        /// <summary>
        /// Returns the larger of the two values. For example, 120 and 80 give 120.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int RateTask(int first, int second)
        {
          return Math.Max(first, second);
        }
        /// <summary>
        /// Reads the SortOrder stored in a MerchantContainerConfig.SortSetting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static SortOrder SortTask(object target)
        {
          return ((MerchantContainerConfig.SortSetting)target).SortOrder;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int UpdateTask(object target)
        {
          return ((Control)target).Height;
        }
        /// <summary>
        /// BinaryFormatter.Deserialize reads one object graph from the stream's current position
        /// and advances the stream past it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object NewTask(object formatter, object stream)
        {
          return ((BinaryFormatter)formatter).Deserialize((Stream)stream);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadTask()
        {
          return MusicTagWinApp.Properties.Resources.PushDecorator();
        }
        /// <summary>
        /// Calls CountIdentifier on a TokenizerOrderProducer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VerifyTask(object target)
        {
        ((TokenizerOrderProducer)target).CountIdentifier();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StopTask(object target)
        {
          return ((ListViewItem)target).Text;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DisableTask(object target)
        {
          return ((ListView)target).Items;
        }
        /// <summary>
        /// Returns the index of the item whose label was edited, taken from the label-edit event
        /// arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ResolveTask(object target)
        {
          return ((LabelEditEventArgs)target).Item;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PatchTask(object target, object first, object second)
        {
          ((ListViewFileSetting)target).UpdateForAnyFile((string)first, (string)second);
        }
        /// <summary>
        /// Moves the control so its top-left corner is at the given point, in its parent's client
        /// coordinates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ComputeTask(object target, Point location)
        {
          ((Control)target).Location = location;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int InitTask(object target)
        {
          return ((ToolStripItem)target).Width;
        }
        /// <summary>
        /// Returns which mouse button the MouseEventArgs reports.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MouseButtons AddTask(object target)
        {
          return ((MouseEventArgs)target).Button;
        }
    }
}
