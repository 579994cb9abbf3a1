/*
 * Per-field editing support for a form built around keyed combo boxes, plus a long run of small
 * static helpers. CheckInitializer registers each key by storing its combo box, an empty
 * dictionary/list pair, and a label-plus-handler pair, then wires the handler to the box's
 * TextChanged. The other instance methods later look these up by the same key to read, check or
 * reset the box. So CheckInitializer must run for a key before any of those lookups. Each static
 * helper takes its operands as object, casts them to the expected type and performs one member
 * access or library call.
 */
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTag.Maps;
using MusicTag.Strategies;
using MusicTagWinApp;
using MusicTagWinApp.Common;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;


namespace MusicTag.Readers {
	internal partial class StateAuthenticationReader : Form {

		/// <summary>
		/// Builds one CustomerDefinitionAttribute per key to hold the form, label, key and combo
		/// box, so its ViewEvent and OrderEvent callbacks can reach them. It then files the box and
		/// a fresh, empty dictionary/list pair under the key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckInitializer(string i, ComboBox second, Label serv) {
			StateAuthenticationReader.CustomerDefinitionAttribute f;
			(Label Item1, EventHandler Item2) tuple;
			f = new StateAuthenticationReader.CustomerDefinitionAttribute();
			f._HelperPool = this;
			f.m_MappingPool = serv;
			f.collectionPool = i;
			f._QueuePool = second;
			CalculateInitializer().Add(f.collectionPool, f._QueuePool);
			InstantiateInitializer().Add(f.collectionPool, (
				new Dictionary<string, int>(),
				new List<(string Item, bool isDirectory)>()));
			// Sorted is set before the two placeholder entries are added, so they and any later
			// items are placed in sorted order rather than insertion order.
			f._QueuePool.Sorted = true;
			f._QueuePool.Items.Add((object)"<keep>");
			f._QueuePool.Items.Add((object)"<blank>");
			f.m_WatcherPool = new Action<string>(f.ViewEvent);
			// The label and the exact EventHandler instance attached below are kept together under
			// the key, so code holding the key can reach both the label and the same delegate that
			// TextChanged holds.
			tuple.Item1 = f.m_MappingPool;
			tuple.Item2 = new EventHandler(f.OrderEvent);
			LogoutInitializer.Add(f.collectionPool, tuple);
			f._QueuePool.TextChanged += tuple.Item2;
		}

		/// <summary>
		/// Delegates entirely to ConcatItem.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveInitializer() {
			ConcatItem();
		}

		/// <summary>
		/// Gives four controls one shared size. The width is m_QueueDefinition's width minus its
		/// left and right padding, for example 300 - 6 - 6 = 288. The height comes from
		/// ValueItemComp.ConcatAuthentication(20f, false).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DestroyInitializer() {
			var i = m_WatcherDefinition;
			var c = helperDefinition;
			var a = m_MapperDefinition;
			var ch = _TaskDefinition;
			var dim = new Size(m_QueueDefinition.Width - m_QueueDefinition.Padding.Left - m_QueueDefinition.Padding.Right,
				ValueItemComp.ConcatAuthentication(20f, false));
			// _TaskDefinition goes through ChangeRole with the size, while the other three receive
			// it by direct assignment.
			ChangeRole(ch, dim);
			i.Size = c.Size = a.Size = dim;
		}

		/// <summary>
		/// Resets one registered field: the combo box named by the pair's value, and the dictionary
		/// and list stored under its key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TestInitializer(KeyValuePair<string, ComboBox> v) {
			string s = v.Key;
			ComboBox box = v.Value;
			var t3 = InstantiateInitializer()[s];
			Dictionary<string, int> dictionary = t3.Item1;
			List<(string, bool)> items = t3.Item2;
			// ResolveRequest runs on the box before its text is cleared.
			ResolveRequest(box);
			// Setting Text to "" raises TextChanged when the text was not already empty, which
			// runs the OrderEvent handler attached in CheckInitializer. Because the dictionary and
			// list are cleared only afterwards, that handler still sees their old contents.
			box.Text = "";
			dictionary.Clear();
			items.Clear();
		}

		/// <summary>
		/// Validates the text of the box registered under k. It returns true without side effects
		/// for blank text, either placeholder, or text for which ConcatRequest gives a positive
		/// result. Otherwise it passes the message s to ValueItemComp.MoveAuthentication, focuses
		/// the box and returns false. For example, "abc" with ConcatRequest("abc") == 0 returns
		/// false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MapInitializer(string k, string s) {
			ComboBox res = CalculateInitializer()[k];
			string text = res.Text;
			if (string.IsNullOrWhiteSpace(text) || text == "<keep>" || text == "<blank>" ||
			    ConcatRequest(text) > 0)
				return true;
			ValueItemComp.MoveAuthentication(s);
			res.Focus();
			return false;
		}

		/// <summary>
		/// Returns the box's raw text, which may be one of the placeholder strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string CancelInitializer(string i) {
			return CalculateInitializer()[i].Text;
		}

		/// <summary>
		/// Same CollectRequest call as CustomizeInitializer: flags false, true, true plus the given
		/// key/directory pair.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InvokeInitializer((string key, bool isDir) r) {
			CollectRequest(false, true, true, r);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CustomizeInitializer((string key, bool isDir) b) {
			CollectRequest(false, true, true, b);
		}

		/// <summary>
		/// Only sets _ModelGetter.Enabled; UpdateInitializer below does the same.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ChangeInitializer() {
			_ModelGetter.Enabled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateInitializer() {
			_ModelGetter.Enabled = true;
		}

		/// <summary>
		/// Constant result; PublishList is its false counterpart.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ComputeList() {
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PublishList() {
			return false;
		}

		/// <summary>
		/// Splits the string on any of the given characters. For example, "a,,b" with ',' and
		/// RemoveEmptyEntries gives ["a", "b"], and with None gives ["a", "", "b"].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetList(object o, object g, StringSplitOptions r) {
			return ((string)o).Split((char[])g, r);
		}

		/// <summary>
		/// Returns the application settings singleton, boxed as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object StopList() {
			return Settings.Default;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object IncludeList(object o) {
			return ((ToolStripDropDownItem)o).DropDownItems;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SOURCE ListList(object o) {
			return ((SourceItem)o).Src;
		}

		/// <summary>
		/// Adds a text-only item and returns the ToolStripItem that was created.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PrintList(object o, object r) {
			return ((ToolStripItemCollection)o).Add((string)r);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResolveList(object o, object r) {
			((ToolStripItem)o).Tag = r;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static float AwakeList() {
			return ValueItemComp.ComputeAuthentication();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CancelList(object i, object s) {
			((ToolStripItem)i).Image = (Image)s;
		}

		/// <summary>
		/// Sets the directory that FontAwesome loads its font file from.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CountList(object u) {
			FontAwesome.SetFontFileDirectory((string)u);
		}

		/// <summary>
		/// Together with CompareMap, walks a non-generic enumerator: MoveNext must return true
		/// before Current is read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MapList(object r) {
			return ((IEnumerator)r).MoveNext();
		}

		/// <summary>
		/// True for null, "" and whitespace-only strings such as "  ".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RegisterList(object s) {
			return string.IsNullOrWhiteSpace((string)s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CalculateList(object n, int k) {
			((ToolStripItem)n).Width = k;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ManageList() {
			return Resources.InterruptTag();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisableList(object d, object h) {
			((ToolStripItem)d).Text = (string)h;
		}
		/// <summary>
		/// ResourceManager.GetString returns null when no resource has that name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResetList(object s, object l) {
			return ((System.Resources.ResourceManager)s).GetString((string)l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PopList(object y) {
			return ((ToolStripItem)y).Text;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object NewList(object z) {
			return ((ListView)z).Columns;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PrepareList() {
			return Resources.CollectTag();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DefineList() {
			return Resources.ResolveTag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DeleteList(object b) {
			return ((ToolStripItem)b).Tag;
		}
		/// <summary>
		/// Client area only, excluding borders and title bar.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Size RevertList(object b) {
			return ((Control)b).ClientSize;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Padding CustomizeMap(object a) {
			return ((Control)a).Margin;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CalcMap(object z, int i) {
			((Control)z).Height = i;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int UpdateMap(object a) {
			return ((Control)a).Width;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Point SortMap(object a) {
			return ((Control)a).Location;
		}

		/// <summary>
		/// Empties a list of ListViewItem/recursive pairs in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CollectMap(object c) {
			((List<(System.Windows.Forms.ListViewItem item, bool recursive)>)c).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CloneMap(object v) {
			return ((ListViewFileSetting)v).IsAnyFileMode();
		}
		/// <summary>
		/// Number of currently selected items; 0 when none are selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int StartMap(object z) {
			return ((ListView.SelectedListViewItemCollection)z).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForgotMap(long z) {
			return SchemaPrinterConsumer.ResolveAlgo(z);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InsertMap(long h) {
			return ValueItemComp.CallAlgo(h);
		}

		/// <summary>
		/// Formats with three arguments. For example, "{0}/{1} {2}" with 3, 10, "files" gives "3/10
		/// files".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object VerifyMap(object a, object c, object d, object e) {
			return string.Format((string)a, c, d, e);
		}
		/// <summary>
		/// File size in bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static long SelectMap(object x) {
			return ((FileInfo)x).Length;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CompareMap(object s) {
			return ((IEnumerator)s).Current;
		}
		/// <summary>
		/// Reports whether the event's item became selected (true) or deselected (false).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool InvokeMap(object v) {
			return ((ListViewItemSelectionChangedEventArgs)v).IsSelected;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ViewMap(object s, bool n) {
			((ToolStripItem)s).Enabled = n;
		}
		/// <summary>
		/// Returns the ListView's current comparer, which may be null when none is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LogoutMap(object a) {
			return ((ListView)a).ListViewItemSorter;
		}

		/// <summary>
		/// Adds all items in one call instead of one Add per item.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AssetMap(object g, object w) {
			((ListView.ListViewItemCollection)g).AddRange((ListViewItem[])w);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ChangeMap(object x, Size y) {
			return ValueItemComp.CalculateAuthentication((string)x, y);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ConcatMap(object v, object e) {
			((PictureBox)v).Image = (Image)e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InstantiateMap(object u, PictureBoxSizeMode img) {
			((PictureBox)u).SizeMode = img;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void OrderMap(object s, object e) {
			((Control)s).Text = (string)e;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CreateMap(object n, object s) {
			((ClientInitializerStrategy)n).PostItem((string)s);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RateMap(object x) {
			return ((ClientInitializerStrategy)x).CalcItem();
		}
		/// <summary>
		/// Creates the builder that drives an async void state machine.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Runtime.CompilerServices.AsyncVoidMethodBuilder FindMap() {
			return AsyncVoidMethodBuilder.Create();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool QueryMap(object x) {
			return ((ListViewItem)x).Selected;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AddMap(object x) {
			return ((ListView)x).SelectedItems;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CheckMap(object s) {
			return ((ColumnHeader)s).Index;
		}
		/// <summary>
		/// Tag of a sub-item, separate from the owning item's Tag that RestartMap reads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReflectMap(object u) {
			return ((ListViewItem.ListViewSubItem)u).Tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object WriteMap(object u) {
			return ((ListView)u).Items;
		}

		/// <summary>
		/// Works for any IDisposable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InterruptMap(object z) {
			((IDisposable)z).Dispose();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RestartMap(object a) {
			return ((ListViewItem)a).Tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DestroyMap(object t) {
			((MapItemComp)t).ChangeGetter();
		}
		/// <summary>
		/// Checks whether drag or clipboard data is available in the named format.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LoginMap(object t, object a) {
			return ((IDataObject)t).GetDataPresent((string)a);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Windows.Forms.SortOrder ReadMap(object x) {
			return ((StateAuthenticationReader.TagPoolTask.SortSetting)x).SortOrder;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Windows.Forms.MouseButtons RemoveMap(object a) {
			return ((MouseEventArgs)a).Button;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SetMap() {
			return Resources.VerifyConfig();
		}
		/// <summary>
		/// Adds an existing item and returns its index in the collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int EnableMap(object f, object q) {
			return ((ToolStripItemCollection)f).Add((ToolStripItem)q);
		}
		/// <summary>
		/// Subscribes the handler; repeated calls attach it again, so it runs once per
		/// subscription.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetupMap(object k, object u) {
			((ToolStripItem)k).Click += (EventHandler)u;
		}
		/// <summary>
		/// Mouse position in the client coordinates of the control that raised the event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Point FillMap(object b) {
			return ((MouseEventArgs)b).Location;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExcludeMap() {
			return Resources.IncludeBridge();
		}
		/// <summary>
		/// Reads the whole file into memory at once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InitMap(object y) {
			return File.ReadAllBytes((string)y);
		}
		/// <summary>
		/// ConnectMap and SearchMap both show modally and block until the dialog closes, returning
		/// how it was dismissed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ConnectMap(object p) {
			return ((CommonDialog)p).ShowDialog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult SearchMap(object j) {
			return ((Form)j).ShowDialog();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FlushMap() {
			return Resources.PrepareInterceptor();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RunMap() {
			return Resources.InstantiateBridge();
		}
		/// <summary>
		/// Appends and returns the same builder, allowing chained calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallMap(object s, object a) {
			return ((StringBuilder)s).Append((string)a);
		}
		/// <summary>
		/// string.Concat treats null arguments as empty strings, so PostMap, PushMap and AwakeMap
		/// never produce null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PostMap(object j, object x) {
			return string.Concat((string)j, (string)x);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PatchMap() {
			return ValInitializer.ChangeStub();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PushMap(object z, object y, object x) {
			return string.Concat((string)z, (string)y, (string)x);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TestMap(object p) {
			return ValueItemComp.ViewAuthentication((string)p);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object VisitMap(object s) {
			return ((SpecificationRulesMap)s).CloneTokenizer();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object MoveMap(object a, object b) {
			return ((SchemaPrinterConsumer)a)[(string)b];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ComputeMap(object a) {
			return ((List<SchemaPrinterConsumer.RequestGetterID>)a).Count;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PublishMap(object r) {
			return ((SchemaPrinterConsumer)r).TestAlgo();
		}
		/// <summary>
		/// File.Exists returns false rather than throwing for null, empty or invalid paths.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetMap(object c) {
			return File.Exists((string)c);
		}
		/// <summary>
		/// Creates the file, or overwrites it completely if it exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StopMap(object o, object h) {
			File.WriteAllBytes((string)o, (byte[])h);
		}

		/// <summary>
		/// ValidateMap and IncludeMap set the folder a file dialog opens in and read the path
		/// chosen in it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ValidateMap(object u, object s) {
			((FileDialog)u).InitialDirectory = (string)s;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object IncludeMap(object x) {
			return ((FileDialog)x).FileName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ListMap() {
			return Resources.PrintInterceptor();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PrintMap(object g) {
			return ((Container)g).DisablePrinter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveMap() {
			return Resources.LoginBridge();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AwakeMap(object w) {
			return string.Concat((string[])w);
		}
		/// <summary>
		/// Desktop area of the primary display, excluding taskbars and docked toolbars.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Rectangle CancelMap() {
			return SystemInformation.WorkingArea;
		}
		/// <summary>
		/// Larger of two ints, for example CountMap(-5, 3) == 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CountMap(int z, int g) {
			return Math.Max(z, g);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Point MapMap(object u) {
			return ((Form)u).Location;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RegisterMap(object f, Point g) {
			((Form)f).Location = g;
		}

		/// <summary>
		/// Reads SortSetting from a Settings instance such as the one StopList returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CalculateMap(object x) {
			return ((Settings)x).SortSetting;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ManageMap(object s) {
			((Form)s).Close();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DisableMap(object s) {
			return ((Exception)s).Message;
		}
		/// <summary>
		/// Ordinal, case-sensitive comparison: "a" versus "A" gives true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ResetMap(object y, object z) {
			return (string)y != (string)z;
		}
		/// <summary>
		/// Full path of the file's directory.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PopMap(object p) {
			return ((FileInfo)p).DirectoryName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void NewMap(object m, object b, object v) {
			((ListViewFileSetting)m).UpdateForAnyFile((string)b, (string)v);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PrepareMap(object a) {
			((System.Windows.Forms.Timer)a).Start();
		}
		/// <summary>
		/// Setting CancelEdit to true discards the user's label edit and keeps the old text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefineMap(object p, bool s) {
			((LabelEditEventArgs)p).CancelEdit = s;
		}
		/// <summary>
		/// Current height of one SplitContainer panel.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int DeleteMap(object n) {
			return ((SplitterPanel)n).Height;
		}
		/// <summary>
		/// Moves the control to the given point in its parent's coordinates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RevertMap(object b, Point c) {
			((Control)b).Location = c;
		}
	}
}
