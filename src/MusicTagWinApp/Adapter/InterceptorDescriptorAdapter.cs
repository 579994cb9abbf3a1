/*
 * Shows a dialog for choosing which tags (cover, lyrics and eight text fields) to fill
 * automatically, each with a write mode and an overwrite flag, saves that choice to the
 * application settings, and then runs the matching over a list of audio files. Each row keeps its
 * choice in control Tag values, and the OK handler gathers the checked rows into the conditions
 * dictionary that every worker copies. MatchFiles runs the job on a background task. With one
 * search thread, each file is read, searched and saved in turn. With more threads, worker threads
 * read and search files in a chain and hand each finished worker through a one-slot queue to the
 * task's loop, which runs the saving step for every file. The workers share a lock-guarded count
 * of live workers, a set of files in progress and a pool of temporary cover files, and counts of
 * succeeded, failed, skipped and processed files feed the progress form and the final message.
 */
using MusicTag.Candidates;
using MusicTag.Readers;
using MusicTag.States;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Exporters;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Roles;
using MusicTagWinApp.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace MusicTagWinApp.Adapter
{

	internal partial class InterceptorDescriptorAdapter : Form
	{
		#region FIELD

		/// <summary>
		/// Conditions chosen in the dialog: a tag key such as "cover" or "year" maps to a pair of
		/// write-mode key and overwrite flag. PopObject fills it from the checked rows and
		/// serializes it into the AutoMatchTagsCondition setting; each worker takes its own copy.
		/// </summary>
		private readonly Dictionary<string, (string, bool)> autoMatchCondition;
		/// <summary>
		/// Copied from the slider only when OK is accepted. A value above 1 makes RemoveAttribute
		/// use parallel worker threads; otherwise files are handled one by one.
		/// </summary>
		private int webSearchThreadCount;
		/// <summary>
		/// Copied from the check box on OK; when it is set, StartError returns no lyric for a title
		/// flagged by TokenSystemRole.QueryListener.
		/// </summary>
		private bool dontDownloadLyricWithInstrumentInTitle;
		/// <summary>
		/// Cursor over the paths of the current run, created by RemoveAttribute and shared by every
		/// worker, each of which takes its next path from it.
		/// </summary>
		private AdapterStub pathQueue;
		/// <summary>
		/// Number of live workers: raised in the ProccesorStub constructor before a path is taken
		/// and lowered when that worker is done. The writing loop stops when it reads zero and no
		/// worker is waiting to be written.
		/// </summary>
		private readonly AccountDescriptorAdapter runningCounter;
		/// <summary>
		/// Hand-off from worker threads to the writing loop. A worker only enqueues itself when the
		/// queue is empty, so the queue holds at most one worker at a time.
		/// </summary>
		private readonly ConcurrentQueue<ProccesorStub> finishedQueue;
		/// <summary>
		/// Paths whose read and search is under way, keyed by full path; CustomizeAttribute shows
		/// the first key and the count in the progress text.
		/// </summary>
		private readonly ConcurrentDictionary<string, bool> processingFiles;
		/// <summary>
		/// Monitor that waiting worker threads sleep on; the writing loop pulses it after taking a
		/// worker off the queue, so a waiting worker can try to enqueue.
		/// </summary>
		private readonly object waitLock;
		/// <summary>
		/// Set after the first worker thread starts, so that later threads run at BelowNormal
		/// priority.
		/// </summary>
		private bool threadStarted;
		/// <summary>
		/// The four counters are raised only by AssetError, which runs on the background task's
		/// thread, and are read by the progress callback and the final message.
		/// </summary>
		private volatile int succeededCount;
		private volatile int failedCount;
		private volatile int skippedCount;
		private volatile int processedCount;
		/// <summary>
		/// Pool of temporary cover file names shared by the workers, so that a cover URL is
		/// downloaded once and a file name is reused once no worker holds it.
		/// </summary>
		private readonly ContextRulesSchema coverFiles;
		/// <summary>
		/// Collects the file name and message of each error through SortError; its text is appended
		/// to the final message.
		/// </summary>
		private readonly Page errorPage;
		/// <summary>
		/// Used in both directions: looked up by label when a combo selection changes, and searched
		/// by value when a saved mode is restored.
		/// </summary>
		private readonly Dictionary<string, string> writeModes;
		/// <summary>
		/// Created at the start of each run, passed to every tag save and disposed when the run
		/// ends.
		/// </summary>
		private WrapperTagListener tagWriter;

		private System.ComponentModel.IContainer components;
		private FlowLayoutPanel flowLayoutPanel1;
		private MusicTagWinApp.Roles.Container listView;
		private ColumnHeader colCheckBox;
		private ColumnHeader colItem;
		private ColumnHeader colOverwrite;
		private FlowLayoutPanel flowLayoutPanel2;
		private FlowLayoutPanel flowLayoutPanel3;
		private Button btnOK;
		private Button btnCancel;
		private ImageList imageList;
		private TrackBar tbWebSearchThreadCount;
		private Label lblWebSearchThreadCount;
		private ColumnHeader colWriteMode;
		private CheckBox cbDontDownloadLyricWithInstrumentInTitle;

		#endregion

		#region PROPERTY

		/// <summary>
		/// Accessors for the shared fields; the nested worker types reach the form's state through
		/// these and the fields themselves.
		/// </summary>
		private Dictionary<string, (string, bool)> CollectObject => autoMatchCondition;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private AccountDescriptorAdapter ForgotObject() => runningCounter;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ConcurrentQueue<ProccesorStub> SetObject() => finishedQueue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ConcurrentDictionary<string, bool> ConcatObject() => processingFiles;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object CalculateObject() => waitLock;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ContextRulesSchema UpdateObject() => coverFiles;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Page ReflectObject() => errorPage;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dictionary<string, string> VisitObject() => writeModes;

		#endregion

		#region FORM_INIT

		/// <summary>
		/// The order matters. ComputeObject must create the controls before texts, rows and
		/// settings are applied to them. RegisterObject is called directly because assigning the
		/// slider its current value raises no ValueChanged, which would leave the label without its
		/// number. ChangeToken lays the controls out once before any resize happens.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public InterceptorDescriptorAdapter()
		{
			autoMatchCondition = new Dictionary<string, (string, bool)>();
			runningCounter = new AccountDescriptorAdapter();
			finishedQueue = new ConcurrentQueue<ProccesorStub>();
			processingFiles = new ConcurrentDictionary<string, bool>();
			waitLock = new object();
			coverFiles = new ContextRulesSchema();
			errorPage = new Page();
			// Combo label -> the write mode key stored in the AutoMatchTagsCondition setting.
			writeModes = new Dictionary<string, string>()
			{
				{ Properties.Resources.SaveToTag, "SaveToTag" },
				{ Properties.Resources.SaveToFile, "SaveToFile" },
				{ Properties.Resources.SaveToTagAndFile, "SaveToTagAndFile" }
			};
			ComputeObject();
			LogoutToken();
			InvokeToken();
			tbWebSearchThreadCount.Value = Properties.Settings.Default.AutoMatchTagsWebSearchThreadCount;
			cbDontDownloadLyricWithInstrumentInTitle.Checked = Properties.Settings.Default.DontDownloadLyricWithInstrumentInTitle;
			RegisterObject(this, EventArgs.Empty);
			ChangeToken();
		}

		/// <summary>
		/// Scales the list's sizes, reads the saved conditions and adds the ten rows through
		/// ClassStub, whose callbacks keep references to this form and to the saved dictionary.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InvokeToken()
		{
			ClassStub stub = new ClassStub();
			stub._IdentifierStub = this;
			// An image list with one-pixel-wide images of this height sets the row height of the
			// details view, which leaves room for the combo box and check box embedded in each
			// row.
			imageList.ImageSize = new Size(1, DatabaseMapper.RateContainer(40F, false));
			foreach (ColumnHeader header in listView.Columns)
			{
				header.Width = DatabaseMapper.RateContainer(header.Width, false);
			}
			stub._ObserverStub = null;

			// If deserializing throws, _ObserverStub stays null, so MapAttribute falls back to the
			// default checks (cover and lyrics on, the rest off) instead of failing the dialog.
			try
			{
				stub._ObserverStub = JsonConvert.DeserializeObject<Dictionary<string, (string, bool)>>(Properties.Settings.Default.AutoMatchTagsCondition);
			}
			catch (Exception ex)
			{
				Console.WriteLine("DeserializeObject autoMatchTagsCondition fail " + ex.Message);
			}
			// valStub is stored before the rows are made because each row's overwrite check box
			// later calls it, through ExporterStub.WriteAttribute, to recompute the header check.
			stub.valStub = new Action(stub.VisitAttribute);
			Action<string, bool> createItemAction = new Action<string, bool>(stub.MapAttribute);
			// The second argument is the row's default checked state, used only when no saved
			// conditions could be read.
			createItemAction(@"cover", true);
			createItemAction(@"lyrics", true);
			createItemAction(@"title", false);
			createItemAction(@"artist", false);
			createItemAction(@"album", false);
			createItemAction(@"year", false);
			createItemAction(@"trackstr", false);
			createItemAction(@"discstr", false);
			createItemAction(@"genre", false);
			createItemAction(@"comment", false);
			// Checks the overwrite header when the restored rows already have overwrite on for
			// every key except title and artist.
			stub.valStub();
			// For the zh-CHS and zh-CHT UI cultures the overwrite column is narrower: 55 instead
			// of 80, before scaling.
			if ((string)ConcatInitializer() == "zh-CHS" || StateFieldInstance.NewStub() == "zh-CHT")
			{
				colOverwrite.Width = DatabaseMapper.RateContainer(55F, false);
			}
			else
			{
				colOverwrite.Width = DatabaseMapper.RateContainer(80F, false);
			}
		}

		#region BasicControls

		/// <summary>
		/// Applies the localized texts; RegisterObject later adds the number to the thread count
		/// label.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LogoutToken()
		{
			lblWebSearchThreadCount.Text = Properties.Resources.ConnectPredicate();
			cbDontDownloadLyricWithInstrumentInTitle.Text = Properties.Resources.DontDownloadLyricWithInstrumentInTitle;
			btnOK.Text = Properties.Resources.OK;
			btnCancel.Text = Properties.Resources.Cancel;

			colItem.Text = Properties.Resources.Item;
			colWriteMode.Text = Properties.Resources.CallPredicate();
			colOverwrite.Text = Properties.Resources.overwrite;
			this.Text = Properties.Resources.ListProducer();
		}

		#region MOUSE_CLOCK

		/// <summary>
		/// Gives the list whatever height is left in the top-down panel after the label, slider and
		/// check box (with their top margins) and the button row. It also stretches the slider
		/// across the panel's width, less its margins.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ChangeToken()
		{
			listView.Width = flowLayoutPanel1.Width;
			listView.Height = flowLayoutPanel1.Height - flowLayoutPanel2.Height - tbWebSearchThreadCount.Height - lblWebSearchThreadCount.Height - lblWebSearchThreadCount.Margin.Top - cbDontDownloadLyricWithInstrumentInTitle.Height - cbDontDownloadLyricWithInstrumentInTitle.Margin.Top;
			tbWebSearchThreadCount.Width = flowLayoutPanel1.Width - tbWebSearchThreadCount.Margin.Left - tbWebSearchThreadCount.Margin.Right;

			// Centers the button panel through its left margin; at the designer sizes this is (475
			// - 220) / 2 = 127.
			int pos = (flowLayoutPanel2.Width - flowLayoutPanel3.Width) / 2;
			flowLayoutPanel3.Margin = new Padding(pos, flowLayoutPanel3.Margin.Top, 0, flowLayoutPanel3.Margin.Bottom);
		}

		/// <summary>
		/// Runs on every size change of the outer panel, so the layout follows the window.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountToken(object init, EventArgs result)
		{
			ChangeToken();
		}

		#endregion MOUSE_CLOCK

		#region COLUMN_CLOCK

		/// <summary>
		/// Owner-draws only the overwrite column header, as a check box followed by its text. The
		/// check state comes from the header's Tag, which RevertToken, ClassStub.VisitAttribute and
		/// ExporterStub.WriteAttribute keep up to date.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartToken(object ident, DrawListViewColumnHeaderEventArgs pol)
		{
			if (pol.ColumnIndex == colOverwrite.Index)
			{
				pol.DrawDefault = false;
				pol.DrawBackground(); //不然选过了就看不清。

				bool isChecked = false;
				// Tag is null until first set, so the header starts unchecked unless
				// VisitAttribute has already set it.
				if (pol.Header.Tag is bool)
					isChecked = (bool)pol.Header.Tag;

				// The check box sits 4 pixels in from the left, and the text starts a scaled 16
				// plus 4 pixels in, which leaves room for the box.
				CheckBoxRenderer.DrawCheckBox(pol.Graphics, new Point(pol.Bounds.Left + 4, pol.Bounds.Top + DatabaseMapper.RateContainer(4F, false)), isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
				pol.Graphics.DrawString(pol.Header.Text, pol.Font, new SolidBrush(pol.ForeColor), pol.Bounds.Left + DatabaseMapper.RateContainer(16F, false) + 4, pol.Bounds.Top + 4);
			}
		}

		/// <summary>
		/// A click on the overwrite header flips the header's Tag and pushes the new state into
		/// every row's check box. Each change raises that box's CheckedChanged, so
		/// ExporterStub.WriteAttribute updates the row's overwrite Tag and the header check as
		/// usual.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RevertToken(object info, ColumnClickEventArgs cfg)
		{
			if (cfg.Column == colOverwrite.Index)
			{
				bool isChecked = false;
				if (listView.Columns[cfg.Column].Tag is bool)
					isChecked = (bool)listView.Columns[cfg.Column].Tag;

				isChecked = !isChecked;
				listView.Columns[cfg.Column].Tag = isChecked;
				foreach (ListViewItem item in listView.Items)
				{
					// Rows without a string key, or without the embedded check box, are skipped
					// rather than failing.
					string key;
					if ((key = item.Tag as string) == null)
					{
						continue;
					}
					UtilsTagListener tag;
					if ((tag = item.SubItems["overwrite"] as UtilsTagListener) == null)
					{
						continue;
					}
					CheckBox checkBox;
					if ((checkBox = tag.GetQueue() as CheckBox) == null)
					{
						continue;
					}
					if (isChecked)
					{
						// Turning overwrite on for all rows leaves title and artist as they were,
						// so those two change only when checked one by one. Turning it off clears
						// them too.
						if (key == "title" || key == "artist")
						{
							continue;
						}
						checkBox.Checked = isChecked;
					}
					else
					{
						checkBox.Checked = isChecked;
					}
				}
				// Redraws the list so StartToken shows the new header state.
				this.listView.Invalidate();
			}
		}

		#endregion COLUMN_CLOCK

		#region CLICK_CLOCK

		/// <summary>
		/// OK handler: gathers the checked rows and, when none is checked, shows a message and
		/// keeps the dialog open. Otherwise it fixes the run's options, saves them and closes with
		/// OK.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PopObject(object param, EventArgs result)
		{
			// Rebuilt from scratch on each click, so the dictionary always mirrors the current
			// rows.
			CollectObject.Clear();
			InstanceObject.SetMapper<ListViewItem>(listView.Items.Cast<ListViewItem>().Where(lvi => lvi.Checked), new Action<ListViewItem>(PatchObject));
			if (!CollectObject.Any())
			{
				DatabaseMapper.ReflectContainer(Properties.Resources.RateDic());
				return;
			}
			// The run reads these fields rather than the controls, so it uses the options accepted
			// here.
			webSearchThreadCount = tbWebSearchThreadCount.Value;
			dontDownloadLyricWithInstrumentInTitle = cbDontDownloadLyricWithInstrumentInTitle.Checked;
			Properties.Settings.Default.AutoMatchTagsWebSearchThreadCount = tbWebSearchThreadCount.Value;
			Properties.Settings.Default.DontDownloadLyricWithInstrumentInTitle = cbDontDownloadLyricWithInstrumentInTitle.Checked;
			// Stored as JSON of key to (mode, overwrite); InvokeToken reads it back to restore the
			// rows the next time.
			Properties.Settings.Default.AutoMatchTagsCondition = JsonConvert.SerializeObject(CollectObject);
			Properties.Settings.Default.Save();
			DialogResult = DialogResult.OK;
			this.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SelectObject(object res, EventArgs cfg)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Reads the row's key from its Tag, the mode key from the writemode sub item and the
		/// overwrite flag from the overwrite sub item. ClassStub.MapAttribute sets all three and
		/// ExporterStub keeps them current. Each key appears on one row only, so Add meets no
		/// duplicate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PatchObject(ListViewItem res)
		{
			CollectObject.Add(res.Tag as string, (res.SubItems["writemode"].Tag as string, (bool)res.SubItems["overwrite"].Tag));
		}

		#endregion CLICK_CLOCK

		#region EVENT_CLOCK

		/// <summary>
		/// Shows the slider value after the label text; at the designer default this puts 4 after
		/// the text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterObject(object first, EventArgs pol)
		{
			lblWebSearchThreadCount.Text = Properties.Resources.ConnectPredicate() + tbWebSearchThreadCount.Value;
		}

		/// <summary>
		/// Keeps column 0's Tag true only while every row is checked: checking the last unchecked
		/// row sets it, and unchecking any row clears it. Invalidate(true) redraws the list
		/// together with its child controls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DeleteObject(object param, ItemCheckedEventArgs counter)
		{
			if (counter.Item.Checked)
			{
				if (!listView.Items.Cast<ListViewItem>().Any(lvi => !lvi.Checked))
				{
					listView.Columns[0].Tag = true;
					listView.Invalidate(true);
				}
			}
			else
			{
				listView.Columns[0].Tag = false;
				listView.Invalidate(true);
			}
		}

		#endregion EVENT_CLOCK

		#endregion BasicControls

		#endregion FORM_INIT

		#region websearch

		/// <summary>
		/// Runs the match for the given paths on a background task and reports the outcome through
		/// finallyCallback. The progress form's cancel callback cancels the token, and its refresh
		/// callback shows the current file and the counts. The callback receives the message text
		/// and a flag that is true only for a single path that neither succeeded nor was skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal async void MatchFiles(string[] paths, MerchantSystemContainer frmProgress, bool canCancelFileReadonly, Action<(string, bool)> finallyCallback)
		{
			InterpreterComparatorImporter importer = new InterpreterComparatorImporter();
			importer.tagGlobal = frmProgress;
			importer.m_MapperGlobal = this;
			importer.m_DescriptorGlobal = paths;
			importer._InterceptorGlobal = canCancelFileReadonly;
			importer._FieldGlobal = new CancellationTokenSource();
			importer.tagGlobal.SortSystem(new MerchantSystemContainer.SchemaRegistryBridge(importer.InitAttribute));
			importer.m_SystemGlobal = null;
			importer.tagGlobal.CancelSystem(new MerchantSystemContainer.SchemaRegistryBridge(importer.CustomizeAttribute));
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			try
			{
				// Task.Run throws OperationCanceledException when the token is cancelled before
				// the task starts; that case ends the run like any other.
				await Task.Run(new Action(importer.RemoveAttribute), importer._FieldGlobal.Token);
			}
			catch (OperationCanceledException)
			{
			}
			importer.tagGlobal.PrepareSystem();

			(string, bool) status = default;
			status.Item2 = false;
			// With one path, the message names the outcome: success, skipped, or only the error
			// text. For example, a single file that could not be opened gives just its errors,
			// with Item2 true.
			if (importer.m_DescriptorGlobal.Length <= 1)
			{
				if (succeededCount > 0)
				{
					status.Item1 = Properties.Resources.StartDic() + "\n" + ReflectObject().ToString();
				}
				else if (skippedCount > 0)
				{
					status.Item1 = Properties.Resources.CalculateDecorator() + "\n" + ReflectObject().ToString();
				}
				else
				{
					status.Item1 = ReflectObject().ToString();
					status.Item2 = true;
				}
			}
			else
			{
				// With several paths, the format receives the succeeded, failed, skipped and
				// processed counts in that order, followed by the collected errors.
				status.Item1 = string.Format(Properties.Resources.StartDic() + "\n" + Properties.Resources.PublishDic(), succeededCount, failedCount, skippedCount, processedCount) + "\n" + ReflectObject().ToString();
			}
			GC.Collect();
			stopwatch.Stop();
			finallyCallback(status);
		}

		/// <summary>
		/// True only when conditions exist and every one of them uses SaveToFile. For example,
		/// cover and lyrics both set to SaveToFile give true; adding title, which can only go to
		/// the tag, gives false. No conditions at all also gives false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool SavesToFileOnly()
		{
			if (CollectObject.Any())
			{
				return CollectObject.Values.All(v => v.Item1 == "SaveToFile");
			}
			return false;
		}

		#endregion websearch

		#region DESIGNER

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: creates the controls, nests them in the three flow panels and wires the
		/// handlers. Layout stays suspended while the properties are set and is resumed at the end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeObject()
		{
			this.components = new System.ComponentModel.Container();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.listView = new MusicTagWinApp.Roles.Container();
			this.colCheckBox = new ColumnHeader();
			this.colItem = new ColumnHeader();
			this.colWriteMode = new ColumnHeader();
			this.colOverwrite = new ColumnHeader();
			this.imageList = new ImageList(this.components);
			this.lblWebSearchThreadCount = new Label();
			this.tbWebSearchThreadCount = new TrackBar();
			this.cbDontDownloadLyricWithInstrumentInTitle = new CheckBox();
			this.flowLayoutPanel2 = new FlowLayoutPanel();
			this.flowLayoutPanel3 = new FlowLayoutPanel();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.flowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.tbWebSearchThreadCount).BeginInit();
			this.flowLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.listView);
			this.flowLayoutPanel1.Controls.Add(this.lblWebSearchThreadCount);
			this.flowLayoutPanel1.Controls.Add(this.tbWebSearchThreadCount);
			this.flowLayoutPanel1.Controls.Add(this.cbDontDownloadLyricWithInstrumentInTitle);
			this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel2);
			this.flowLayoutPanel1.Dock = DockStyle.Fill;
			this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new Point(0, 0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new Size(484, 581);
			this.flowLayoutPanel1.TabIndex = 1;
			this.flowLayoutPanel1.WrapContents = false;
			// Resizing the outer panel re-runs ChangeToken through CountToken.
			this.flowLayoutPanel1.SizeChanged += new EventHandler(this.CountToken);
			// 
			// listView
			// 
			this.listView.CheckBoxes = true;
			this.listView.Columns.AddRange(new ColumnHeader[] {
			this.colCheckBox,
			this.colItem,
			this.colWriteMode,
			this.colOverwrite});
			this.listView.FindQueue(4);
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.Location = new Point(0, 0);
			this.listView.Margin = new Padding(0);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView1";
			// OwnerDraw is needed for the DrawColumnHeader handler to paint the overwrite header's
			// check box.
			this.listView.OwnerDraw = true;
			this.listView.Size = new Size(475, 390);
			this.listView.SmallImageList = this.imageList;
			this.listView.TabIndex = 0;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = View.Details;
			// A header click toggles overwrite for all rows, a header draw paints that check, and
			// a row check keeps column 0's all-checked state.
			this.listView.ColumnClick += new ColumnClickEventHandler(this.RevertToken);
			this.listView.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(this.StartToken);
			this.listView.ItemChecked += new ItemCheckedEventHandler(this.DeleteObject);
			// 
			// colCheckBox
			// 
			this.colCheckBox.Text = "";
			this.colCheckBox.Width = 25;
			// 
			// colItem
			// 
			this.colItem.Text = "Item";
			this.colItem.Width = 100;
			// 
			// colWriteMode
			// 
			this.colWriteMode.Text = "Write Mode";
			this.colWriteMode.Width = 120;
			// 
			// colOverwrite
			// 
			this.colOverwrite.Text = "Overwrite";
			this.colOverwrite.TextAlign = HorizontalAlignment.Center;
			this.colOverwrite.Width = 80;
			// 
			// imageList
			// 
			this.imageList.ColorDepth = ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new Size(1, 40);
			this.imageList.TransparentColor = Color.Transparent;
			// 
			// lblWebSearchThreadCount
			// 
			this.lblWebSearchThreadCount.AutoSize = true;
			this.lblWebSearchThreadCount.Location = new Point(10, 400);
			this.lblWebSearchThreadCount.Margin = new Padding(10, 10, 0, 0);
			this.lblWebSearchThreadCount.Name = "lblWebSearchThreadCount";
			this.lblWebSearchThreadCount.Size = new Size(148, 14);
			this.lblWebSearchThreadCount.TabIndex = 9;
			this.lblWebSearchThreadCount.Text = "Web search thread count";
			// 
			// tbWebSearchThreadCount
			// 
			this.tbWebSearchThreadCount.LargeChange = 1;
			this.tbWebSearchThreadCount.Location = new Point(10, 414);
			this.tbWebSearchThreadCount.Margin = new Padding(10, 0, 10, 0);
			// The slider allows 1 to 12 search threads; a value of 1 selects the sequential path
			// in RemoveAttribute.
			this.tbWebSearchThreadCount.Maximum = 12;
			this.tbWebSearchThreadCount.Minimum = 1;
			this.tbWebSearchThreadCount.Name = "tbWebSearchThreadCount";
			this.tbWebSearchThreadCount.Size = new Size(455, 45);
			this.tbWebSearchThreadCount.TabIndex = 8;
			this.tbWebSearchThreadCount.TickStyle = TickStyle.TopLeft;
			this.tbWebSearchThreadCount.Value = 4;
			// ValueChanged refreshes the number shown in the label.
			this.tbWebSearchThreadCount.ValueChanged += new EventHandler(this.RegisterObject);
			// 
			// cbDontDownloadLyricWithInstrumentInTitle
			// 
			this.cbDontDownloadLyricWithInstrumentInTitle.Dock = DockStyle.Top;
			this.cbDontDownloadLyricWithInstrumentInTitle.Location = new Point(10, 459);
			this.cbDontDownloadLyricWithInstrumentInTitle.Margin = new Padding(10, 0, 0, 0);
			this.cbDontDownloadLyricWithInstrumentInTitle.Name = "cbDontDownloadLyricWithInstrumentInTitle";
			this.cbDontDownloadLyricWithInstrumentInTitle.Size = new Size(465, 40);
			this.cbDontDownloadLyricWithInstrumentInTitle.TabIndex = 10;
			this.cbDontDownloadLyricWithInstrumentInTitle.Text = "Don't download lyrics with keywords such as \"instrumental\", \"off vocal\", \"伴奏\", \"纯音乐\" in the title";
			this.cbDontDownloadLyricWithInstrumentInTitle.UseVisualStyleBackColor = true;
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.flowLayoutPanel3);
			this.flowLayoutPanel2.Dock = DockStyle.Fill;
			this.flowLayoutPanel2.Location = new Point(0, 499);
			this.flowLayoutPanel2.Margin = new Padding(0);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new Size(475, 60);
			this.flowLayoutPanel2.TabIndex = 7;
			this.flowLayoutPanel2.WrapContents = false;
			// 
			// flowLayoutPanel3
			// 
			this.flowLayoutPanel3.Controls.Add(this.btnOK);
			this.flowLayoutPanel3.Controls.Add(this.btnCancel);
			this.flowLayoutPanel3.Location = new Point(0, 12);
			this.flowLayoutPanel3.Margin = new Padding(0, 12, 0, 0);
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			this.flowLayoutPanel3.Size = new Size(220, 35);
			this.flowLayoutPanel3.TabIndex = 6;
			// 
			// btnOK
			// 
			this.btnOK.Location = new Point(0, 0);
			this.btnOK.Margin = new Padding(0);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(100, 35);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.PopObject);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new Point(120, 0);
			this.btnCancel.Margin = new Padding(20, 0, 0, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(100, 35);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.SelectObject);
			// 
			// FormAutoMatchTags
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(484, 581);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.MinimumSize = new Size(300, 300);
			this.Name = "FormAutoMatchTags";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Auto match tags";
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.tbWebSearchThreadCount).EndInit();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion DESIGNER

		#region ROLE
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object ValidateInitializer() => Properties.Resources.SaveToFile;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object RegisterInitializer() => Properties.Settings.Default;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool InsertInitializer() => true;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool DefineInitializer() => false;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object CallInitializer(object a) => ((ListView)a).Columns;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object ChangeInitializer(object a) => ((System.Collections.IEnumerator)a).Current;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object ConcatInitializer() => StateFieldInstance.NewStub();

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object VisitInitializer() => Properties.Resources.Item;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object InitInitializer() => Properties.Resources.overwrite;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static int GetInitializer(object a) => ((Control)a).Width;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object MoveInitializer(object a) => ((DrawListViewColumnHeaderEventArgs)a).Header;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object RestartInitializer(object a) => ((ColumnHeader)a).Text;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object PrintInitializer(object a, int b) => ((ListView.ColumnHeaderCollection)a)[b];

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void IncludeInitializer(object a) => ((Control)a).Invalidate();

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object CancelInitializer() => Properties.Resources.RateDic();

		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool InstantiateInitializer(object a) => ((CheckBox)a).Checked;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void PublishInitializer(object a, bool value) => ((Properties.Settings)a).DontDownloadLyricWithInstrumentInTitle = value;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void ReadInitializer(object a) => ((SettingsBase)a).Save();

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void CalcInitializer(object a) => ((Form)a).Close();

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object QueryInitializer() => Properties.Resources.ConnectPredicate();

		[MethodImpl(MethodImplOptions.NoInlining)] internal static object ResolveInitializer(object a, object b) => string.Concat(a, b);

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void PopInitializer(object a, Point b) => ((Control)a).Location = b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SelectInitializer(object a, Size b) => ((Control)a).Size = b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void AssetInitializer(object a, object b) => ((Control)a).SizeChanged += (EventHandler)b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void TestInitializer(object a, bool b) => ((ListView)a).GridLines = b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void StopInitializer(object a, object b) => ((ColumnHeader)a).Text = (string)b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void CollectInitializer(object a, object b) => ((Control)a).Name = (string)b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void ResetInitializer(object a, TickStyle b) => ((TrackBar)a).TickStyle = b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void LoginInitializer(object a, int b) => ((Control)a).TabIndex = b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void LogoutInitializer(object a, bool b) => ((ButtonBase)a).UseVisualStyleBackColor = b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void RunInitializer(object a, Size b) => ((Control)a).MinimumSize = b;

		[MethodImpl(MethodImplOptions.NoInlining)] internal static void NewInitializer(object a) => ((System.ComponentModel.ISupportInitialize)a).EndInit();
		#endregion

		#region AdapterProcessor

		private partial class AdapterStub
		{
			/// <summary>
			/// Paths of the run and the index of the next one to hand out; the index only grows.
			/// </summary>
			private readonly string[] _CreatorStub;
			private int consumerStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public AdapterStub(string[] last)
			{
				_CreatorStub = last;
			}

			/// <summary>
			/// Synchronized on the instance, so two worker threads never receive the same path. It
			/// returns null once every path has been handed out; with two paths, successive calls
			/// return the first, then the second, then null.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			public string NewError()
			{
				if (consumerStub >= _CreatorStub.Length)
				{
					return null;
				}

				return _CreatorStub[consumerStub++];
			}

			/// <summary>
			/// Whether any path is left. The sequential loop checks it before creating each worker,
			/// and a worker still copes with a null path if another caller took the last one.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			public bool SearchError()
			{
				return consumerStub < _CreatorStub.Length;
			}

			#region ROLE
			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool ConcatRole() => true;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool VisitRole() => false;
			#endregion
		}

		#endregion AdapterProcessor

		#region RecordProcessor

		/// <summary>
		/// Counter guarded by its own lock. It serves as the live-worker count and as the reference
		/// count of a temporary cover file.
		/// </summary>
		private class AccountDescriptorAdapter
		{
			private int parameterStub;
			private readonly object m_PolicyStub = new object();

			[MethodImpl(MethodImplOptions.NoInlining)]
			private object PushError() => m_PolicyStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AddError()
			{
				object l = null;
				bool lockTaken = false;
				try
				{
					l = PushError();
					Monitor.Enter(l, ref lockTaken);
					parameterStub++;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(l);
					}
				}
			}

			/// <summary>
			/// Never goes below zero: at zero it returns true without changing anything; otherwise
			/// it lowers the count and reports whether that reached zero. Starting from 2,
			/// successive calls return false, true, then true again.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool DestroyError()
			{
				object l = null;
				bool lockTaken = false;
				try
				{
					l = PushError();
					Monitor.Enter(l, ref lockTaken);
					// SetupError takes the same lock again, which Monitor allows for the thread
					// that already holds it.
					if (SetupError())
						return true;
					parameterStub--;
					return parameterStub == 0;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(l);
					}
				}
			}

			/// <summary>
			/// True when no workers or references remain; read under the same lock as the changes.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool SetupError()
			{
				object l = null;
				bool lockTaken = false;
				try
				{
					l = PushError();
					Monitor.Enter(l, ref lockTaken);
					return parameterStub == 0;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(l);
					}
				}
			}

			#region Role

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool GetRole() => true;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool MoveRole() => false;

			#endregion
		}

		/// <summary>
		/// Maps each temporary cover file name to its current URL, download status and reference
		/// count. Both public methods are synchronized on the instance, so lookups and
		/// reassignments do not interleave between threads.
		/// </summary>
		private class ContextRulesSchema
		{
			private readonly Dictionary<string, SetterDescriptorState> _ParamStub = new Dictionary<string, SetterDescriptorState>();

			[MethodImpl(MethodImplOptions.NoInlining)]
			private Dictionary<string, SetterDescriptorState> RateError() => _ParamStub;

			/// <summary>
			/// Finds a file name for a cover URL and takes a reference to it. It tries, in order:
			/// an entry already holding that URL, so a shared cover is downloaded once; then any
			/// entry with no references, which is reset to the new URL and NO_START; and last a new
			/// name.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			public System.ValueTuple<string, SetterDescriptorState> QueryError(string key)
			{
				foreach (KeyValuePair<string, ContextRulesSchema.SetterDescriptorState> state in RateError())
				{
					string registryProp = state.Key;
					SetterDescriptorState descriptor = state.Value;
					if (descriptor.m_DefinitionContainer == key)
					{
						descriptor.AddError();
						return (registryProp, descriptor);
					}
				}

				foreach (KeyValuePair<string, ContextRulesSchema.SetterDescriptorState> state in RateError())
				{
					string registryProp = state.Key;
					SetterDescriptorState descriptor = state.Value;
					if (descriptor.SetupError())
					{
						descriptor.m_DefinitionContainer = key;
						descriptor._RoleContainer = MusicTag.Serialization.InfoDescriptor.DlStatus.NO_START;
						descriptor.AddError();
						return (registryProp, descriptor);
					}
				}

				for (int acc = 0; ; acc++)
				{
					// Names are the DatabaseMapper.CancelContainer prefix followed by "tempCover",
					// then "tempCover1", "tempCover2" and so on; the first name not yet in the
					// pool is used.
					string propName = DatabaseMapper.CancelContainer() + "tempCover" + (acc > 0 ? acc.ToString() : "");
					if (!RateError().ContainsKey(propName))
					{
						SetterDescriptorState setter = new SetterDescriptorState()
						{
							m_DefinitionContainer = key
						};
						setter.AddError();
						RateError().Add(propName, setter);

						return (propName, setter);
					}
				}
			}

			/// <summary>
			/// Drops one reference to a file name; null or unknown names are ignored. Once the
			/// count is zero, QueryError may hand the name to another URL.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			public void DefineError(string setup)
			{
				SetterDescriptorState setter;
				if (setup == null)
				{
					return;
				}
				if (RateError().TryGetValue(setup, out setter))
				{
					setter.DestroyError();
				}
			}

			#region ROLE
			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool RestartRole() => true;
			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool PrintRole() => false;
			#endregion

			/// <summary>
			/// A pool entry: the inherited counter holds its references, m_DefinitionContainer the
			/// URL whose data the file holds, and _RoleContainer the download status that WriteTest
			/// checks while holding a lock on the entry.
			/// </summary>
			public class SetterDescriptorState : AccountDescriptorAdapter
			{
				#region FIELD
				public string m_DefinitionContainer;
				public MusicTag.Serialization.InfoDescriptor.DlStatus _RoleContainer = MusicTag.Serialization.InfoDescriptor.DlStatus.NO_START;
				#endregion

				#region ROLE
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool RemoveObserver() => true;

				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool DestroyObserver() => false;
				#endregion
			}
		}

		#endregion

		#region PropertyProccesor

		private partial class ProccesorStub
		{
			#region Field

			private readonly InterceptorDescriptorAdapter _DispatcherStub;
			/// <summary>
			/// Private copy of the conditions; RestartTest removes text keys from it that need no
			/// write, leaving the form's dictionary untouched.
			/// </summary>
			private readonly Dictionary<string, (string, bool)> m_ProcessStub;
			private readonly ConcurrentDictionary<string, bool> refStub;
			private readonly AccountDescriptorAdapter m_DatabaseStub;
			private readonly bool factoryStub;
			private readonly ConcurrentQueue<ProccesorStub> merchantStub;
			private readonly object m_InstanceStub;
			private readonly CancellationTokenSource testsStub;
			private readonly ContextRulesSchema m_ClientStub;
			/// <summary>
			/// Full path of the file this worker handles.
			/// </summary>
			private string m_PublisherStub;
			/// <summary>
			/// Error text from opening the file. When it is set, AssetError logs it and counts a
			/// failure without writing anything.
			/// </summary>
			private string _ManagerStub;
			/// <summary>
			/// Write flags, set in ReadTest and cleared when the search finds nothing to write:
			/// configStub for the cover into the tag, ruleStub for the cover file, _ItemStub for
			/// lyrics into the tag, _AnnotationStub for the lyrics file and m_PropertyStub for the
			/// text tags.
			/// </summary>
			private bool configStub;
			private bool ruleStub;
			private bool _ItemStub;
			private bool _AnnotationStub;
			private bool m_PropertyStub;
			/// <summary>
			/// Name of the temporary cover file this worker holds a reference to; AssetError
			/// releases it.
			/// </summary>
			private string _ParamsStub;
			/// <summary>
			/// Path of the downloaded cover file, read back by ChangeError.
			/// </summary>
			private string m_ValueStub;
			/// <summary>
			/// Lyric text found by the search.
			/// </summary>
			private string setterStub;
			/// <summary>
			/// Title and artist last read from or saved to the file; LogoutError uses them to name
			/// the lyrics file.
			/// </summary>
			private string _BroadcasterStub;
			private string _ServiceStub;
			/// <summary>
			/// Copy of the tags as first read, passed to WrapperTagListener when saving.
			/// </summary>
			private ConfigDescriptorState _AdvisorStub;
			/// <summary>
			/// Text tags from the chosen candidate, keyed like the conditions;
			/// InstanceTokenExporter applies them.
			/// </summary>
			private Dictionary<string, object> readerStub;
			/// <summary>
			/// The caller's canCancelFileReadonly flag, passed on to
			/// DatabaseMapper.DestroyContainer before a save.
			/// </summary>
			private readonly bool m_ConnectionStub;

			#endregion

			#region Property

			[MethodImpl(MethodImplOptions.NoInlining)]
			private InterceptorDescriptorAdapter RevertError() => _DispatcherStub;

			private Dictionary<string, (string, bool)> RegisterAttribute => m_ProcessStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private ConcurrentDictionary<string, bool> DeleteAttribute() => refStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private AccountDescriptorAdapter RunAttribute() => m_DatabaseStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool PatchAttribute() => factoryStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private ConcurrentQueue<ProccesorStub> CollectAttribute() => merchantStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private object ExcludeAttribute() => m_InstanceStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private CancellationTokenSource FillAttribute() => testsStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private ContextRulesSchema MoveAttribute() => m_ClientStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string ReadAttribute() => m_PublisherStub;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void UpdateAttribute(string res) => m_PublisherStub = res;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool ReflectAttribute() => m_ConnectionStub;

			#endregion

			#region Method

			/// <summary>
			/// A worker: it copies the run's settings (the conditions as its own copy, since it
			/// drops keys from them), takes the next path and reads and searches it, on a thread
			/// of its own when parallel. It counts as running before it asks for a path, so the
			/// writing loop never sees zero while a path is being handed out.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ProccesorStub(InterceptorDescriptorAdapter owner, bool parallel, CancellationTokenSource cts, bool canCancelFileReadonly)
			{
				_DispatcherStub = owner;
				m_ProcessStub = new Dictionary<string, (string, bool)>(owner.CollectObject);
				refStub = owner.ConcatObject();
				m_DatabaseStub = owner.ForgotObject();
				factoryStub = parallel;
				merchantStub = owner.SetObject();
				m_InstanceStub = owner.CalculateObject();
				testsStub = cts;
				m_ClientStub = owner.UpdateObject();
				m_ConnectionStub = canCancelFileReadonly;
				RunAttribute().AddError();
				string path = owner.pathQueue.NewError();
				if (path != null)
				{
					ValidateError(path);
					return;
				}
				// No path is left, so the count raised above is dropped again.
				RunAttribute().DestroyError();
			}

			/// <summary>
			/// Records the path and runs ReadTest: on a new thread when parallel, and on the
			/// caller's thread otherwise.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ValidateError(string path)
			{
				SchemaContainer schema = new SchemaContainer();
				schema.regContainer = this;
				schema.codeContainer = path;
				UpdateAttribute(schema.codeContainer);
				ThreadStart start = new ThreadStart(schema.ReadTest);
				if (PatchAttribute())
				{
					Thread thread = new Thread(start);
					// Only the form's first worker thread runs at Normal priority; every later one
					// runs at BelowNormal.
					ReadRole(thread, RevertError().threadStarted ? ThreadPriority.BelowNormal : ThreadPriority.Normal);
					thread.Start();
					RevertError().threadStarted = true;
				}
				else
				{
					start();
				}
			}

			/// <summary>
			/// Saving step for one file, always run on the background task's loop thread. A tag
			/// write (lyric, cover or text tags) decides success or failure on its own, and
			/// cover-file and lyrics-file errors are only logged. With files only, any failed file
			/// write fails the file. With nothing to write, the file is skipped, and a read error
			/// fails it. processedCount rises in every case except cancellation.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AssetError()
			{
				if (FillAttribute().IsCancellationRequested)
				{
					return;
				}
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				if (_ManagerStub == null)
				{
					// A cover that cannot be read or converted clears both cover flags, so nothing
					// is written for it.
					ConfigDescriptorState.TestsRegistry cover = null;
					if (m_ValueStub != null)
					{
						cover = ChangeError();
					}
					if (cover == null)
					{
						configStub = false;
						ruleStub = false;
					}
					// The temporary file is now in memory, so its reference is released and the
					// name can serve another URL.
					MoveAttribute().DefineError(_ParamsStub);
					if (_ItemStub || configStub || m_PropertyStub)
					{
						string tagError;
						// The cover goes into the tag only when configStub is set; a cover found
						// only for the cover file is not embedded.
						if ((tagError = IncludeError(configStub ? cover : null)) != null)
						{
							SortError(tagError);
							RevertError().failedCount++;
						}
						else
						{
							RevertError().succeededCount++;
						}
						if (ruleStub)
						{
							string coverError;
							if ((coverError = InvokeError(cover)) != null)
							{
								SortError(coverError);
							}
						}
						if (_AnnotationStub)
						{
							string lyricError;
							if ((lyricError = LogoutError()) != null)
							{
								SortError(lyricError);
							}
						}
					}
					else if (ruleStub || _AnnotationStub)
					{
						bool succeeded = true;
						if (ruleStub)
						{
							string coverError;
							if ((coverError = InvokeError(cover)) != null)
							{
								succeeded = false;
								SortError(coverError);
							}
						}
						if (_AnnotationStub)
						{
							string lyricError;
							if ((lyricError = LogoutError()) != null)
							{
								succeeded = false;
								SortError(lyricError);
							}
						}
						if (succeeded)
						{
							RevertError().succeededCount++;
						}
						else
						{
							RevertError().failedCount++;
						}
					}
					else
					{
						RevertError().skippedCount++;
					}
				}
				else
				{
					SortError(_ManagerStub);
					RevertError().failedCount++;
				}
				RevertError().processedCount++;
				stopwatch.Stop();
			}

			/// <summary>
			/// Keys of the text tags still under consideration. ToList takes a snapshot, so callers
			/// can remove keys from the conditions while iterating over it.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private IEnumerable<string> GetError()
			{
				return RegisterAttribute.Keys.Where(k => k != "cover" && k != "lyrics").ToList();
			}

			/// <summary>
			/// Logs the message with the file path and appends the file name and message to the
			/// shared error page; a blank message is replaced by the generic failure text.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void SortError(string reference)
			{
				string message = Properties.Resources.PopDecorator();
				if (!string.IsNullOrWhiteSpace(reference))
				{
					message = reference;
				}
				DatabaseMapper.AwakeContainer(ReadAttribute() + ": " + message);
				RevertError().ReflectObject().ValidateToken(Path.GetFileName(ReadAttribute()));
				RevertError().ReflectObject().ValidateToken(message);
			}

			/// <summary>
			/// Opens and reads the file while holding a lock on the form, so only one worker thread
			/// reads a file at a time. When the file opens, it reads the text fields, lyrics, audio
			/// properties and pictures and keeps a copy of the tags for the later save. The state
			/// is returned either way, so the caller can check IsOpened and its error.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ConfigDescriptorState CreateError()
			{
				lock (RevertError())
				{
					using (ConfigDescriptorState state = new ConfigDescriptorState(ReadAttribute()))
					{
						if (state.IsOpened())
						{
							TestError(state);
							state.ReadLyrics();
							state.ReadAudioProperties();
							state.ReadAllPictures();
							_AdvisorStub = WrapperTagListener.CopyTags(state, true);
						}
						return state;
					}
				}
			}

			/// <summary>
			/// Reads the text fields and keeps title and artist, which LogoutError uses to name the
			/// lyrics file.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void TestError(ConfigDescriptorState instance)
			{
				instance.ReadTextFields();
				_BroadcasterStub = instance["title"] as string;
				_ServiceStub = instance["artist"] as string;
			}

			/// <summary>
			/// Saves the changed state. Only when that works does it refresh title and artist from
			/// the saved state and pass the original copy and the saved state to WrapperTagListener
			/// for the tag and picture writes. Errors or warnings from those writes are logged
			/// without failing the save.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool CancelError(ConfigDescriptorState value)
			{
				if (!value.SaveChanges())
				{
					return false;
				}
				_BroadcasterStub = value["title"] as string;
				_ServiceStub = value["artist"] as string;
				(string, string) result = WrapperTagListener.PushTag(ReadAttribute(), _AdvisorStub, value, RevertError().tagWriter);
				if (result.Item1 != null)
				{
					SortError(result.Item1);
				}
				string warning = WrapperTagListener.PushPictures(_AdvisorStub, result.Item2, RevertError().tagWriter);
				if (warning != null)
				{
					SortError(warning);
				}
				return true;
			}

			/// <summary>
			/// Writes the lyric, the optional cover and the text tags into the file, and returns
			/// null on success or an error text. The last write time is taken before the save and
			/// put back afterwards when SaveTagsKeepUpdateTime is set.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private string IncludeError(ConfigDescriptorState.TestsRegistry task)
			{
				string error;
				FileInfo fileInfo = new FileInfo(ReadAttribute());
				DatabaseMapper.DestroyContainer(fileInfo, ReflectAttribute());
				DateTime lastWriteTime = fileInfo.LastWriteTime;
				InstanceTokenExporter exporter = new InstanceTokenExporter();
				exporter._SingletonContainer = this;
				using (ConfigDescriptorState state = new ConfigDescriptorState(ReadAttribute()))
				{
					exporter.authenticationContainer = state;
					if (state.IsOpened())
					{
						TestError(state);
						SelectRole(state);
						// The lyric goes into the tag only when a non-blank lyric was found and
						// the lyrics-to-tag flag is set.
						if (_ItemStub && !string.IsNullOrWhiteSpace(setterStub))
						{
							state["lyrics"] = setterStub;
						}
						if (task != null)
						{
							// A cover replaces the whole picture list with this single picture.
							state["allpicturedata"] = new List<ConfigDescriptorState.TestsRegistry>() { task };
						}
						if (readerStub != null)
						{
							// Each remaining text key is copied from the candidate by
							// InstanceTokenExporter.ReflectTest.
							InstanceObject.SetMapper<string>(GetError(), new Action<string>(exporter.ReflectTest));
						}
						if (CancelError(state))
						{
							if (Properties.Settings.Default.SaveLrcWhileSaveTags && !string.IsNullOrWhiteSpace(setterStub))
							{
								// When lyrics go to the tag but no lyrics file was requested,
								// SaveLrcWhileSaveTags still writes the file. When a file was
								// requested, AssetError writes it, so it is never written twice.
								// Any error from this write is dropped.
								if (_ItemStub && !_AnnotationStub)
								{
									LogoutError();
								}
							}
							error = null;
						}
						else
						{
							// Falls back to the generic failure text when the state reports no
							// error of its own.
							error = state.GetError() ?? Properties.Resources.PopDecorator();
						}
					}
					else
					{
						error = Properties.Resources.PopDecorator();
					}
				}
				// The time is restored only after a successful save; a failure to restore it only
				// adds a logged message.
				if (error == null && Properties.Settings.Default.SaveTagsKeepUpdateTime)
				{
					try
					{
						fileInfo.LastWriteTime = lastWriteTime;
					}
					catch (Exception ex)
					{
						SortError(ex.Message);
					}
				}
				return error;
			}

			/// <summary>
			/// Writes the cover image next to the audio file. When OrderContainer gives an existing
			/// path that differs from the new one, that file is deleted after the new one is
			/// written; for example, a .png cover replaced by a .jpg one. ".jpg" is passed to
			/// PublishContainer as the fallback extension for the MIME type.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private string InvokeError(ConfigDescriptorState.TestsRegistry info)
			{
				try
				{
					string extension = DatabaseMapper.PublishContainer(info.MimeType, ".jpg");
					bool deleteOldFile = false;
					string oldFile = DatabaseMapper.OrderContainer(ReadAttribute());
					string newFile = DatabaseMapper.ConnectContainer(ReadAttribute(), extension);
					if (oldFile != null && newFile != oldFile)
					{
						deleteOldFile = true;
					}
					// Writing before deleting means a failed write leaves the old cover in place.
					File.WriteAllBytes(newFile, info.Data);
					if (deleteOldFile)
					{
						File.Delete(oldFile);
					}
					return null;
				}
				catch (Exception ex)
				{
					return (string)ResetRole() + ", " + ex.Message;
				}
			}

			/// <summary>
			/// Writes the lyric to the path DatabaseMapper.PrepareContainer builds from the file
			/// path, title and artist, in the encoding named by SaveLrcFileDefaultEncoding. Any
			/// exception becomes a message instead of being thrown.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private string LogoutError()
			{
				try
				{
					File.WriteAllText(DatabaseMapper.PrepareContainer(ReadAttribute(), _BroadcasterStub, _ServiceStub), setterStub, Encoding.GetEncoding(Properties.Settings.Default.SaveLrcFileDefaultEncoding));
					return null;
				}
				catch (Exception ex)
				{
					return Properties.Resources.CustomizeDecorator() + ", " + ex.Message;
				}
			}

			/// <summary>
			/// Loads the downloaded cover as a single Front Cover picture and lets
			/// StateFieldInstance.QueryInterceptor process it. A picture marked ConvertFailed, or
			/// any exception, gives null.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ConfigDescriptorState.TestsRegistry ChangeError()
			{
				try
				{
					byte[] data = File.ReadAllBytes(m_ValueStub);
					List<ConfigDescriptorState.TestsRegistry> pictures = new List<ConfigDescriptorState.TestsRegistry>()
					{
						new ConfigDescriptorState.TestsRegistry() { Data = data, TypeName = "Front Cover" }
					};
					StateFieldInstance.QueryInterceptor(pictures, false);
					if (!pictures.Exists(picture => picture.ConvertFailed))
					{
						return pictures[0];
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine("CompressCover error:" + ex.Message);
				}
				return null;
			}

			/// <summary>
			/// Web search for one file, returning a dictionary holding any of "lyric", "coverFile"
			/// and "textTags". A lyric-only request goes to StartError with no result limit.
			/// Otherwise candidates are gathered in up to four stages, each run only while nothing
			/// has been kept, the search is not cancelled and budget is left: the preferred source
			/// (only when CancelAccount.Item1 is positive), every enabled source outside the other
			/// group ranked by song, the other group ranked by album, and finally the other group
			/// searched by title.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Dictionary<string, object> CountError(ConfigDescriptorState state, bool needLyric, bool needCover, bool needTextTags)
			{
				MethodContainerCandidate search = new MethodContainerCandidate();
				search.m_ParserContainer = this;
				search._StatusContainer = new Dictionary<string, object>();
				if (!needLyric && !needCover && !needTextTags)
				{
					return search._StatusContainer;
				}
				if (!needCover && !needTextTags)
				{
					return StartError(state, int.MaxValue);
				}
				search.messageContainer = new ExceptionDescriptor(state);
				// When DestroyAccount reports false, the empty result is returned without
				// searching.
				if (!search.messageContainer.DestroyAccount())
				{
					return search._StatusContainer;
				}
				// An overall budget and one budget per source, both spent by
				// DicDescriptorAdapter.LoginTest as candidates are kept. For example, with an
				// overall budget of 5 and a source limit of 2, only that source's two best-ranked
				// candidates are kept.
				search.m_UtilsContainer = DatabaseMapper.FindContainer();
				search.m_PageContainer = new Dictionary<SOURCE, int>();
				List<SourceItem> sources = TokenSystemRole.InsertListener();
				search.wrapperContainer = new List<TokenSystemRole>();
				sources.ForEach(new Action<SourceItem>(search.ManageTest));
				int index = 0;
				search._ComposerContainer = null;
				Action<bool> collect = new Action<bool>(search.VisitTest);

				if (!search.wrapperContainer.Any() && !FillAttribute().IsCancellationRequested && search.m_UtilsContainer > 0 && search.messageContainer.CancelAccount.Item1 > 0L)
				{
					SourceItem first;
					if ((first = sources.Find(new Predicate<SourceItem>(search.MapTest))) != null)
					{
						search._ComposerContainer = new List<TokenSystemRole>();
						search._ComposerContainer.AddRange(CreatorListenerMock.SearchSource(first.Src, false, search.wrapperContainer, index++, search.messageContainer, FillAttribute()));
						collect(true);
					}
				}
				if (!search.wrapperContainer.Any() && !FillAttribute().IsCancellationRequested && search.m_UtilsContainer > 0)
				{
					search._ComposerContainer = new List<TokenSystemRole>();
					foreach (SourceItem source in sources)
					{
						if (!FillAttribute().IsCancellationRequested && source.Enabled && !source.IsOther && search.m_PageContainer[source.Src] > 0)
						{
							search._ComposerContainer.AddRange(CreatorListenerMock.SearchSource(source.Src, false, search.wrapperContainer, index++, search.messageContainer, FillAttribute()));
						}
					}
					collect(true);
				}
				if (!search.wrapperContainer.Any() && !FillAttribute().IsCancellationRequested && search.m_UtilsContainer > 0)
				{
					search._ComposerContainer = new List<TokenSystemRole>();
					foreach (SourceItem source in sources)
					{
						if (!FillAttribute().IsCancellationRequested && source.Enabled && source.IsOther && search.m_PageContainer[source.Src] > 0)
						{
							search._ComposerContainer.AddRange(CreatorListenerMock.SearchSource(source.Src, false, search.wrapperContainer, index++, search.messageContainer, FillAttribute()));
						}
					}
					collect(false);
				}
				if (!search.wrapperContainer.Any() && !FillAttribute().IsCancellationRequested && search.m_UtilsContainer > 0)
				{
					search._ComposerContainer = new List<TokenSystemRole>();
					foreach (SourceItem source in sources)
					{
						if (!FillAttribute().IsCancellationRequested && source.Enabled && source.IsOther && search.m_PageContainer[source.Src] > 0)
						{
							search._ComposerContainer.AddRange(CreatorListenerMock.SearchSourceByTitle(source.Src, search.wrapperContainer, index++, search.messageContainer, FillAttribute()));
						}
					}
					collect(false);
				}

				// The first kept candidate counts as the best. Its lyric and cover are used when
				// present; otherwise the second candidate is tried, but only when its title,
				// artist and album equal the best one's.
				if (search.wrapperContainer.Any())
				{
					TokenSystemRole best = search.wrapperContainer[0];
					if (!FillAttribute().IsCancellationRequested && needLyric)
					{
						Action<TokenSystemRole> takeLyric = new Action<TokenSystemRole>(search.ResetTest);
						if (best.GetLyric() != null)
						{
							takeLyric(best);
						}
						if (!FillAttribute().IsCancellationRequested && !search._StatusContainer.ContainsKey("lyric"))
						{
							TokenSystemRole second = search.wrapperContainer.Count > 1 ? search.wrapperContainer[1] : null;
							if (second != null && second.GetLyric() != null && second.Title == best.Title && second.Artist == best.Artist && second.Album == best.Album)
							{
								takeLyric(second);
							}
						}
					}
					if (!FillAttribute().IsCancellationRequested && needCover)
					{
						Func<TokenSystemRole, bool> takeCover = new Func<TokenSystemRole, bool>(search.WriteTest);
						if (best.GetCover() != null)
						{
							takeCover(best);
						}
						if (!FillAttribute().IsCancellationRequested && !search._StatusContainer.ContainsKey("coverFile"))
						{
							TokenSystemRole second = search.wrapperContainer.Count > 1 ? search.wrapperContainer[1] : null;
							if (second != null && second.GetCover() != null && second.Title == best.Title && second.Artist == best.Artist && second.Album == best.Album && takeCover(second))
							{
								// When the cover comes from the second candidate, that candidate
								// also supplies the text tags, so tags and cover come from one
								// candidate.
								best = second;
							}
						}
					}
					if (!FillAttribute().IsCancellationRequested && needTextTags)
					{
						// A missing year is looked up with a further call, but only while "year"
						// is still among the keys to write.
						if (string.IsNullOrWhiteSpace(best.GetYear()))
						{
							if (GetError().Any(key => key == "year"))
							{
								best.SetYear(CreatorListenerMock.PrepareObject(best, FillAttribute()));
							}
						}
						// Strings are trimmed and null becomes empty. Track and disc are kept as
						// numbers and also as text, which is empty when the number is zero or
						// less.
						search._StatusContainer.Add("textTags", new Dictionary<string, object>()
						{
							{ "title", (best.Title ?? "").Trim() },
							{ "artist", (best.Artist ?? "").Trim() },
							{ "album", (best.Album ?? "").Trim() },
							{ "year", (best.GetYear() ?? "").Trim() },
							{ "track", best.Track },
							{ "trackstr", best.Track > 0 ? best.Track.ToString() : "" },
							{ "disc", best.Disc },
							{ "discstr", best.Disc > 0 ? best.Disc.ToString() : "" },
							{ "genre", (best.CompareComparator() ?? "").Trim() },
							{ "comment", (best.Comment ?? "").Trim() }
						});
					}
					// Still no lyric: fall back to StartError with 3 as its second argument,
					// unless the title is flagged by TokenSystemRole.QueryListener, which is
					// checked here whatever the option says.
					if (!FillAttribute().IsCancellationRequested && needLyric && !search._StatusContainer.ContainsKey("lyric") && !TokenSystemRole.QueryListener(DatabaseMapper.PostContainer(search.messageContainer.Title, "").ToLower()))
					{
						InstanceObject.ConcatMapper<string, object>(search._StatusContainer, StartError(state, 3));
					}
				}
				return search._StatusContainer;
			}

			/// <summary>
			/// Lyric search for one file. It returns nothing when DestroyAccount fails or, with the
			/// option on, when the title is flagged. The preferred source is tried first when
			/// CancelAccount.Item1 is positive. If that keeps nothing, a budget below int.MaxValue
			/// leads to a song-candidate search: candidates from every enabled source are scored
			/// against title, artist and album, and lyrics are fetched in score order. An unlimited
			/// budget asks each source for lyrics directly and sorts the lyrics found.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Dictionary<string, object> StartError(ConfigDescriptorState item, int indexOftoken)
			{
				InvocationContainer quota = new InvocationContainer();
				Dictionary<string, object> result = new Dictionary<string, object>();
				ExceptionDescriptor descriptor = new ExceptionDescriptor(item);
				if (!descriptor.DestroyAccount() || RevertError().dontDownloadLyricWithInstrumentInTitle && TokenSystemRole.QueryListener(DatabaseMapper.PostContainer(descriptor.Title, "").ToLower()))
				{
					return result;
				}
				List<GlobalDescriptorAdapter> lyrics = new List<GlobalDescriptorAdapter>();
				quota._SerializerContainer = DatabaseMapper.FindContainer();
				quota.writerContainer = new Dictionary<SourceItem, int>();
				List<SourceItem> sources = GlobalDescriptorAdapter.NewComparator();
				sources.ForEach(new Action<SourceItem>(quota.InitTest));
				Action<SourceItem, List<GlobalDescriptorAdapter>, List<GlobalDescriptorAdapter>> take = new Action<SourceItem, List<GlobalDescriptorAdapter>, List<GlobalDescriptorAdapter>>(quota.CustomizeTest);
				if (descriptor.CancelAccount.Item1 > 0L)
				{
					SourceItem first;
					if ((first = sources.Find(new Predicate<SourceItem>(quota.RemoveTest))) != null)
					{
						take(first, PrinterField.SearchLyrics(first.Src, true, descriptor, indexOftoken, lyrics, 0, FillAttribute(), false), lyrics);
					}
				}
				if (!lyrics.Any())
				{
					int index = 0;
					if (quota._SerializerContainer < int.MaxValue)
					{
						List<TokenSystemRole> songs = new List<TokenSystemRole>();
						foreach (SourceItem source in sources)
						{
							if (!FillAttribute().IsCancellationRequested && source.Enabled)
							{
								songs.AddRange(PrinterField.SearchCandidates(source.Src, descriptor, index++, FillAttribute(), false));
							}
						}
						foreach (TokenSystemRole song in songs)
						{
							song.ScoreAgainst(descriptor.Title, descriptor.Artist, descriptor.Album);
						}
						TokenSystemRole.SortByScores(songs);
						foreach (TokenSystemRole song in songs)
						{
							ImporterContainer matcher = new ImporterContainer();
							matcher._AttrContainer = song;
							// The candidate's source item is found by its SOURCE value, so the
							// right per-source budget is charged.
							SourceItem source = GlobalDescriptorAdapter.InstantiateComparator().Find(new Predicate<SourceItem>(matcher.ViewTest));
							if (!FillAttribute().IsCancellationRequested && quota._SerializerContainer > 0 && quota.writerContainer[source] > 0)
							{
								GlobalDescriptorAdapter lyric;
								if ((lyric = PrinterField.FetchLyric(matcher._AttrContainer, descriptor, FillAttribute())) != null)
								{
									take(source, new List<GlobalDescriptorAdapter>() { lyric }, lyrics);
								}
							}
						}
					}
					else
					{
						foreach (SourceItem source in sources)
						{
							if (!FillAttribute().IsCancellationRequested && source.Enabled && quota._SerializerContainer > 0 && quota.writerContainer[source] > 0)
							{
								take(source, PrinterField.SearchLyrics(source.Src, false, descriptor, indexOftoken, lyrics, index++, FillAttribute(), false), lyrics);
							}
						}
						foreach (GlobalDescriptorAdapter lyric in lyrics)
						{
							lyric.SetupComparator(descriptor);
						}
						GlobalDescriptorAdapter.PushComparator(lyrics);
					}
				}
				// When the best entry has a ReflectAccount function, its result replaces the entry
				// before HasLyric is checked.
				if (!FillAttribute().IsCancellationRequested && lyrics.Any())
				{
					GlobalDescriptorAdapter best = lyrics[0];
					if (best.ReflectAccount() != null)
					{
						best = best.ReflectAccount().Invoke(FillAttribute());
					}
					if (best != null && best.HasLyric())
					{
						result.Add("lyric", best.FormatLyric());
					}
				}
				return result;
			}

			#endregion

			#region ROLE
			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool IncludeRole() => true;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool CancelRole() => false;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static object InstantiateRole(object a) => ((InterceptorDescriptorAdapter)a).UpdateObject();

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool PublishRole(object a) => ((InterceptorDescriptorAdapter.AccountDescriptorAdapter)a).DestroyError();

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void ReadRole(object a, ThreadPriority b) => ((Thread)a).Priority = b;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void CalcRole(object a) => ((Stopwatch)a).Start();

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void QueryRole(object a) => ((Stopwatch)a).Stop();

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool ResolveRole(object a) => string.IsNullOrWhiteSpace((string)a);

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void PopRole(object a, object b) => ((Page)a).ValidateToken((string)b);

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void SelectRole(object a) => ((ConfigDescriptorState)a).ReadLyrics();

			[MethodImpl(MethodImplOptions.NoInlining)] internal static object AssetRole() => Properties.Settings.Default;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static object TestRole(object a) => ((Exception)a).Message;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void StopRole(object a, object b) => File.WriteAllBytes((string)a, (byte[])b);

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void CollectRole(object a) => File.Delete((string)a);

			[MethodImpl(MethodImplOptions.NoInlining)] internal static object ResetRole() => Properties.Resources.LoginDecorator();
			#endregion

			#region SchemaProccesor

			private sealed partial class SchemaContainer
			{
				/// <summary>
				/// The worker this read runs for.
				/// </summary>
				public ProccesorStub regContainer;
				/// <summary>
				/// Path of that worker's file.
				/// </summary>
				public string codeContainer;

				[MethodImpl(MethodImplOptions.NoInlining)]
				public SchemaContainer()
				{
				}

				/// <summary>
				/// Read-and-search step of a worker, run on its own thread in parallel mode. It
				/// opens the file, sets the write flags from the conditions and from what the file
				/// already holds, runs CountError, clears the flags whose search found nothing, and
				/// keeps the results on the worker. In parallel mode it then waits to hand the
				/// worker to the writing loop and starts the next worker before dropping its own
				/// count, so the live count stays above zero while paths remain.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void ReadTest()
				{
					TemplateContainer template = new TemplateContainer();
					template._MockContainer = this;
					if (regContainer.FillAttribute().IsCancellationRequested)
						return;
					// Listed as in progress for the progress text until the search is over.
					regContainer.DeleteAttribute().TryAdd(codeContainer, true);
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					template.workerContainer = regContainer.CreateError();
					if (!template.workerContainer.IsOpened())
					{
						// An unopened file keeps its error text, which AssetError logs and counts
						// as a failure.
						regContainer._ManagerStub = (string)RegisterObserver(template.workerContainer);
					}
					else
					{
						MapDescriptorAdapter descriptor = new MapDescriptorAdapter();
						descriptor.tokenizerContainer = template;
						if (regContainer.FillAttribute().IsCancellationRequested)
							return;

						(string, bool) cover;
						if (regContainer.RegisterAttribute.TryGetValue("cover", out cover))
						{
							if (cover.Item1 == "SaveToTag" || cover.Item1 == "SaveToTagAndFile")
							{
								// The cover is wanted in the tag when the file reports no picture
								// or overwrite is on; a haspicture value that is not a bool counts
								// as having a picture.
								if ((descriptor.tokenizerContainer.workerContainer["haspicture"] is bool hasPicture && !hasPicture) || cover.Item2)
								{
									regContainer.configStub = true;
								}
							}
							if (cover.Item1 == "SaveToFile" || cover.Item1 == "SaveToTagAndFile")
							{
								// A cover file is wanted when OrderContainer finds no existing
								// cover or overwrite is on.
								if (DatabaseMapper.OrderContainer(codeContainer) == null || cover.Item2)
								{
									regContainer.ruleStub = true;
								}
							}
						}

						(string, bool) lyrics;
						if (regContainer.RegisterAttribute.TryGetValue("lyrics", out lyrics))
						{
							if (lyrics.Item1 == "SaveToTag" || lyrics.Item1 == "SaveToTagAndFile")
							{
								string oldLyrics = descriptor.tokenizerContainer.workerContainer["lyrics"] as string;
								// Lyrics are wanted in the tag when the existing lyrics are a
								// blank string or overwrite is on; null lyrics do not count as
								// blank here.
								if ((oldLyrics != null && string.IsNullOrWhiteSpace(oldLyrics)) || lyrics.Item2)
								{
									regContainer._ItemStub = true;
								}
							}
							if (lyrics.Item1 == "SaveToFile" || lyrics.Item1 == "SaveToTagAndFile")
							{
								// A lyrics file is wanted when NewContainer gives null for this
								// file or overwrite is on.
								if (DatabaseMapper.NewContainer(codeContainer, descriptor.tokenizerContainer.workerContainer, false) == null || lyrics.Item2)
								{
									regContainer._AnnotationStub = true;
								}
							}
						}

						// Sets m_PropertyStub when some text key is blank in the file or has
						// overwrite on.
						InstanceObject.FillMapper<string>(regContainer.GetError(), new Func<string, bool>(descriptor.tokenizerContainer.UpdateTest));

						// The lyric is searched when it goes to the tag or a file, the cover when
						// it goes to the tag or a file, and the text tags when any key needs them.
						Dictionary<string, object> found = regContainer.CountError(descriptor.tokenizerContainer.workerContainer, regContainer._ItemStub || regContainer._AnnotationStub, regContainer.configStub || regContainer.ruleStub, regContainer.m_PropertyStub);
						if (regContainer.FillAttribute().IsCancellationRequested)
							return;

						object value;
						// Without a downloaded cover, both cover flags are cleared, so AssetError
						// has no cover to write.
						if (found.TryGetValue("coverFile", out value) && value is string coverFile)
						{
							regContainer.m_ValueStub = coverFile;
						}
						else
						{
							regContainer.configStub = false;
							regContainer.ruleStub = false;
						}

						if (found.TryGetValue("lyric", out value) && value is string lyric && !string.IsNullOrWhiteSpace(lyric))
						{
							regContainer.setterStub = lyric;
						}
						else
						{
							regContainer._ItemStub = false;
							regContainer._AnnotationStub = false;
						}

						if (!found.TryGetValue("textTags", out value) || (descriptor._InterpreterContainer = value as Dictionary<string, object>) == null)
						{
							regContainer.m_PropertyStub = false;
						}
						else
						{
							// RestartTest removes the keys that need no write. With none left, the
							// text tags are dropped; otherwise the candidate's values are kept for
							// IncludeError.
							InstanceObject.SetMapper<string>(regContainer.GetError(), new Action<string>(descriptor.RestartTest));
							if (!regContainer.GetError().Any())
							{
								regContainer.m_PropertyStub = false;
							}
							else
							{
								regContainer.readerStub = descriptor._InterpreterContainer;
							}
						}
					}

					bool removed;
					// Removed from the progress list before the hand-off wait, so the list shows
					// only files still being searched.
					regContainer.DeleteAttribute().TryRemove(codeContainer, out removed);
					stopwatch.Stop();
					if (regContainer.PatchAttribute())
					{
						// Only one finished worker waits in the queue at a time. The others wait
						// on the shared monitor for up to 50 ms and try again, and the writing
						// loop pulses that monitor after each dequeue. Cancellation ends the wait
						// without enqueueing.
						while (!regContainer.FillAttribute().IsCancellationRequested)
						{
							lock (regContainer.CollectAttribute())
							{
								if (regContainer.CollectAttribute().IsEmpty)
								{
									regContainer.CollectAttribute().Enqueue(regContainer);
									Monitor.Pulse(regContainer.CollectAttribute());
									break;
								}
							}
							lock (regContainer.ExcludeAttribute())
							{
								Monitor.Wait(regContainer.ExcludeAttribute(), 50);
							}
						}
						// The next worker is created before this one's count drops, so the live
						// count stays above zero while paths remain; its constructor starts the
						// next thread.
						new ProccesorStub(regContainer.RevertError(), true, regContainer.FillAttribute(), regContainer.ReflectAttribute());
					}
					// Runs in both modes. In sequential mode it balances the count raised in the
					// constructor, which has already returned by the time AssetError runs.
					regContainer.RunAttribute().DestroyError();
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				internal static object RegisterObserver(object a) => ((ConfigDescriptorState)a).GetError();

				[MethodImpl(MethodImplOptions.NoInlining)]
				internal static void CallObserver(object a) => Monitor.Exit(a);

				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool InsertObserver() => true;

				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool DefineObserver() => false;
			}

			/// <summary>
			/// Holds the opened file state for ReadTest and its callbacks.
			/// </summary>
			private sealed class TemplateContainer
			{
				public ConfigDescriptorState workerContainer;
				public SchemaContainer _MockContainer;

				/// <summary>
				/// Returns false and sets m_PropertyStub when a key's value in the file is blank or
				/// overwrite is on for that key; a non-string value returns true. For example, an
				/// empty year in the file sets the flag.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal bool UpdateTest(string key)
				{
					bool overwrite = _MockContainer.regContainer.RegisterAttribute[key].Item2;

					string val;
					if ((val = workerContainer[key] as string) == null)
						return true;
					if (VisitObserver(val) | overwrite)
					{
						_MockContainer.regContainer.m_PropertyStub = true;
						return false;
					}
					return true;
				}

				#region ROLE
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool VisitObserver(object a) => string.IsNullOrWhiteSpace((string)a);
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool ChangeObserver() => true;
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool ConcatObserver() => false;
				#endregion
			}

			/// <summary>
			/// Holds the candidate's text tags and ReadTest's state for RestartTest.
			/// </summary>
			private sealed class MapDescriptorAdapter
			{
				public Dictionary<string, object> _InterpreterContainer;
				public TemplateContainer tokenizerContainer;

				/// <summary>
				/// Drops a text key from the worker's conditions when writing it would change
				/// nothing: the found value is blank, or the file already has a value and overwrite
				/// is off, or both values are equal. For example, a file title "A" with found title
				/// "B" stays only when overwrite is on, while an empty file title with "B" found
				/// stays. Keys where either value is not a string are left as they are.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void RestartTest(string spec)
				{
					bool overwrite = tokenizerContainer._MockContainer.regContainer.RegisterAttribute[spec].Item2;
					string val;
					string oriVal;
					if ((val = _InterpreterContainer[spec] as string) == null || (oriVal = tokenizerContainer.workerContainer[spec] as string) == null)
						return;
					if (string.IsNullOrWhiteSpace(val))
					{
						tokenizerContainer._MockContainer.regContainer.RegisterAttribute.Remove(spec);
						return;
					}
					if (!string.IsNullOrWhiteSpace(oriVal) && !overwrite)
					{
						tokenizerContainer._MockContainer.regContainer.RegisterAttribute.Remove(spec);
						return;
					}
					if (string.Equals(oriVal, val))
						tokenizerContainer._MockContainer.regContainer.RegisterAttribute.Remove(spec);
				}

				#region ROLE
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool InitObserver() => true;
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool GetObserver() => false;
				#endregion
			}

			/// <summary>
			/// Copies the found text tags into the state being saved.
			/// </summary>
			private sealed class InstanceTokenExporter
			{
				public ConfigDescriptorState authenticationContainer;
				public ProccesorStub _SingletonContainer;

				/// <summary>
				/// Writes the found value into the state when it is non-empty and the current value
				/// is empty or overwrite is on; non-string values on either side are skipped.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void ReflectTest(string info)
				{
					bool overwrite = _SingletonContainer.RegisterAttribute[info].Item2;
					string val;
					string oriVal;
					if ((val = _SingletonContainer.readerStub[info] as string) == null || (oriVal = authenticationContainer[info] as string) == null)
						return;
					if (!string.IsNullOrEmpty(val) && (string.IsNullOrEmpty(oriVal) || overwrite))
						authenticationContainer[info] = val;
				}

				#region ROLE
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool PrintObserver() => true;
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool IncludeObserver() => false;
				#endregion
			}

			/// <summary>
			/// State of one CountError search: the budgets, the file's descriptor, the kept
			/// candidates, the current stage's batch and the result dictionary that the callbacks
			/// fill.
			/// </summary>
			private sealed class MethodContainerCandidate
			{
				/// <summary>
				/// Per-source candidate budget, starting from each source's web search item limit.
				/// </summary>
				public Dictionary<SOURCE, int> m_PageContainer;
				public List<TokenSystemRole> _ComposerContainer;
				public ExceptionDescriptor messageContainer;
				/// <summary>
				/// Overall candidate budget left, starting from DatabaseMapper.FindContainer.
				/// </summary>
				public int m_UtilsContainer;
				public List<TokenSystemRole> wrapperContainer;
				public ProccesorStub m_ParserContainer;
				public Dictionary<string, object> _StatusContainer;

				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void ManageTest(SourceItem key)
				{
					m_PageContainer[key.Src] = key.GetWebSearchItemsLimit();
				}

				/// <summary>
				/// Ranks the current stage's batch by song (true) or by album (false), then keeps
				/// candidates in that order while the budgets allow and appends them to the kept
				/// list.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void VisitTest(bool includevalue)
				{
					DicDescriptorAdapter accessor = new DicDescriptorAdapter();
					accessor.issuerContainer = this;
					if (includevalue)
						CreatorListenerMock.RankCandidates(_ComposerContainer, messageContainer);
					else
						CreatorListenerMock.RankAlbumCandidates(_ComposerContainer, messageContainer);

					accessor._CallbackContainer = new List<TokenSystemRole>();
					_ComposerContainer.ForEach(new Action<TokenSystemRole>(accessor.LoginTest));
					wrapperContainer.AddRange(accessor._CallbackContainer);
				}

				/// <summary>
				/// Picks the preferred source: enabled, outside the other group, with budget left,
				/// and matching the one SOURCE value compared here.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal bool MapTest(SourceItem v)
				{
					return v.Enabled && !v.IsOther && m_PageContainer[PublishObserver(v)] > 0 && v.Src == SOURCE.Music163;
				}

				/// <summary>
				/// Loads the candidate's lyric through its ReflectAccount function and stores the
				/// formatted text under "lyric" when HasLyric is true. It is only called while
				/// "lyric" is absent, so Add meets no duplicate.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void ResetTest(TokenSystemRole spec)
				{
					GlobalDescriptorAdapter lyric;
					if ((lyric = spec.GetLyric().ReflectAccount().Invoke(m_ParserContainer.FillAttribute())) != null && lyric.HasLyric())
					{
						_StatusContainer.Add("lyric", lyric.FormatLyric());
					}
				}

				/// <summary>
				/// Downloads the candidate's cover into a pooled temporary file, sharing downloads
				/// by URL. The entry lock makes a second worker with the same URL wait for the
				/// first download and then reuse the file once its status is END. Any status other
				/// than NO_START, such as a failed download, gives false without retrying. A
				/// download counts only when it ends with END and a positive size.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal bool WriteTest(TokenSystemRole param)
				{
					const string coverFile = "coverFile";
					System.ValueTuple<string, ContextRulesSchema.SetterDescriptorState> entry = m_ParserContainer.MoveAttribute().QueryError(param.GetCover().PublishAccount());
					m_ParserContainer._ParamsStub = entry.Item1;
					ContextRulesSchema.SetterDescriptorState targetCandidate = entry.Item2;

					lock (targetCandidate)
					{
						if (targetCandidate._RoleContainer == MusicTag.Serialization.InfoDescriptor.DlStatus.END)
						{
							_StatusContainer.Add(coverFile, m_ParserContainer._ParamsStub);
							return true;
						}
						if (targetCandidate._RoleContainer != MusicTag.Serialization.InfoDescriptor.DlStatus.NO_START)
						{
							return false;
						}
						// The download runs while the entry is locked, so any waiter sees its
						// final status.
						System.ValueTuple<MusicTag.Serialization.InfoDescriptor.DlStatus, long> result = ((FilterDescriptor)ReadObserver(param)).NewAccount().Invoke(m_ParserContainer.FillAttribute(), m_ParserContainer._ParamsStub, 100000);
						targetCandidate._RoleContainer = result.Item1;
						if (targetCandidate._RoleContainer != MusicTag.Serialization.InfoDescriptor.DlStatus.END || result.Item2 <= 0L)
						{
							return false;
						}
						_StatusContainer.Add(coverFile, m_ParserContainer._ParamsStub);
						return true;
					}
				}

				#region ROLE
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool CancelObserver() => true;

				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool InstantiateObserver() => false;

				[MethodImpl(MethodImplOptions.NoInlining)] internal static SOURCE PublishObserver(object a) => ((SourceItem)a).Src;

				[MethodImpl(MethodImplOptions.NoInlining)] internal static object ReadObserver(object a) => ((TokenSystemRole)a).GetCover();
				#endregion
			}

			private sealed class DicDescriptorAdapter
			{
				public List<TokenSystemRole> _CallbackContainer;
				public MethodContainerCandidate issuerContainer;

				/// <summary>
				/// Keeps a candidate only while both the overall budget and its source's budget are
				/// positive, spending one of each. With an overall budget of 3 and a per-source
				/// budget of 2, candidates from sources A, A, A, B keep A, A and B.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void LoginTest(TokenSystemRole config)
				{
					if (issuerContainer.m_UtilsContainer <= 0)
					{
						return;
					}
					if (issuerContainer.m_PageContainer[config.GetSource()] <= 0)
					{
						return;
					}
					_CallbackContainer.Add(config);
					issuerContainer.m_PageContainer[config.GetSource()]--;
					issuerContainer.m_UtilsContainer--;
				}

				#region ROLE
				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool CalcObserver() => true;

				[MethodImpl(MethodImplOptions.NoInlining)] internal static bool QueryObserver() => false;
				#endregion
			}

			/// <summary>
			/// Budgets for StartError: one per source item, plus an overall one.
			/// </summary>
			private sealed class InvocationContainer
			{
				public Dictionary<SourceItem, int> writerContainer;
				public int _SerializerContainer;

				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void InitTest(SourceItem item)
				{
					writerContainer[item] = item.GetWebSearchItemsLimit();
				}

				/// <summary>
				/// Moves the first results into the pool, as many as the smallest of the overall
				/// budget, the result count and the source's budget, and charges both budgets. With
				/// 5 results, an overall budget of 3 and a source budget of 2, it takes 2, leaving
				/// 1 overall and 0 for that source.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void CustomizeTest(SourceItem v, List<GlobalDescriptorAdapter> pred, List<GlobalDescriptorAdapter> pool)
				{
					List<GlobalDescriptorAdapter> list = pred.Take(Math.Min(Math.Min(_SerializerContainer, pred.Count), writerContainer[v])).ToList();

					pool.AddRange(list);

					_SerializerContainer -= list.Count;
					writerContainer[v] -= list.Count;
				}

				/// <summary>
				/// Preferred source for the first lyric attempt: enabled, with budget left, and
				/// matching the fixed SOURCE value.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal bool RemoveTest(SourceItem res)
				{
					return res.Enabled && writerContainer[res] > 0 && SelectObserver(res) == SOURCE.Music163;
				}

				#region ROLE
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal static bool ResolveObserver()
				{
					return true;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				internal static bool PopObserver()
				{
					return false;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				internal static SOURCE SelectObserver(object a)
				{
					return ((SourceItem)a).Src;
				}
				#endregion
			}

			private sealed class ImporterContainer
			{
				public TokenSystemRole _AttrContainer;

				/// <summary>
				/// Matches a source item to the candidate's own source.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal bool ViewTest(SourceItem def)
				{
					return def.Src == _AttrContainer.GetSource();
				}

				#region ROLE
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal static bool AssetObserver()
				{
					return true;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				internal static bool TestObserver()
				{
					return false;
				}
				#endregion
			}

			#endregion
		}

		#endregion

		#region ClassProcessor

		/// <summary>
		/// Shared state for building the rows: the form, the saved conditions (null when none could
		/// be read) and the header recompute callback.
		/// </summary>
		private sealed class ClassStub
		{
			public InterceptorDescriptorAdapter _IdentifierStub;
			public Dictionary<string, (string, bool)> _ObserverStub;
			public Action valStub;

			/// <summary>
			/// Checks the overwrite header when every row except title and artist has overwrite on.
			/// It never unchecks the header; WriteAttribute does that.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void VisitAttribute()
			{
				if (!_IdentifierStub.listView.Items.Cast<ListViewItem>().Any(lvi => !(bool)lvi.SubItems["overwrite"].Tag && lvi.Tag as string != "title" && lvi.Tag as string != "artist"))
				{
					_IdentifierStub.listView.Columns[_IdentifierStub.colOverwrite.Index].Tag = true;
					_IdentifierStub.listView.Invalidate(true);
				}
			}

			/// <summary>
			/// Adds one row for a tag key with an embedded combo box and check box. It fills the
			/// combo with the modes the key supports (three for cover, two for lyrics, tag only for
			/// the rest), restores or defaults the choices, and mirrors them into the sub item Tags
			/// that PatchObject reads.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void MapAttribute(string res, bool cancust)
			{
				ExporterStub exporter = new ExporterStub();
				exporter._TokenGlobal = this;
				exporter.queueGlobal = res;
				exporter.m_IndexerStub = new UtilsTagListener();
				exporter.m_MethodStub = new UtilsTagListener();

				IdentifierContainerCandidate item = new IdentifierContainerCandidate("");
				// Localized display name for the key; the writemode and overwrite sub items carry
				// the embedded controls.
				item.SubItems.Add(Properties.Resources.ExcludeProducer.GetString(exporter.queueGlobal)).Name = "name";
				item.SubItems.Add(exporter.m_IndexerStub).Name = "writemode";
				item.SubItems.Add(exporter.m_MethodStub).Name = "overwrite";
				_IdentifierStub.listView.Items.Add(item);

				exporter.expressionStub = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
				_IdentifierStub.listView.ResetQueue(exporter.expressionStub, exporter.m_IndexerStub);
				exporter.procStub = new CheckBox() { CheckAlign = System.Drawing.ContentAlignment.MiddleCenter };
				_IdentifierStub.listView.ResetQueue(exporter.procStub, exporter.m_MethodStub);

				switch (exporter.queueGlobal)
				{
					#region COMBOBOX

					case "cover":
						exporter.expressionStub.Items.Add(Properties.Resources.SaveToTag);
						exporter.expressionStub.Items.Add(Properties.Resources.SaveToFile);
						exporter.expressionStub.Items.Add(Properties.Resources.SaveToTagAndFile);
						break;
					case "lyrics":
						exporter.expressionStub.Items.Add(Properties.Resources.SaveToTag);
						exporter.expressionStub.Items.Add(Properties.Resources.SaveToFile);
						break;
					default:
						exporter.expressionStub.Items.Add(Properties.Resources.SaveToTag);
						break;
					#endregion
				}

				#region AutoMatchFile

				// With saved conditions, a saved key checks the row and restores its mode and
				// overwrite flag, while a key that was not saved is unchecked with the first mode.
				// Without saved conditions, the row's checked state is the given default.
				if (_ObserverStub != null)
				{
					MappingRulesSchema rule = new MappingRulesSchema();
					if (_ObserverStub.TryGetValue(exporter.queueGlobal, out rule.m_ObjectGlobal))
					{
						item.Checked = true;
						// The saved mode key is turned back into its label by searching the
						// writeModes values.
						exporter.expressionStub.SelectedItem = _IdentifierStub.VisitObject().First(new Func<KeyValuePair<string, string>, bool>(rule.LoginAttribute)).Key;
						exporter.procStub.Checked = rule.m_ObjectGlobal.Item2;
					}
					else
					{
						item.Checked = false;
						exporter.expressionStub.SelectedIndex = 0;
					}
				}
				else
				{
					item.Checked = cancust;
					exporter.expressionStub.SelectedIndex = 0;
				}
				item.Tag = exporter.queueGlobal;
				exporter.m_IndexerStub.Tag = _IdentifierStub.VisitObject()[exporter.expressionStub.SelectedItem.ToString()];
				exporter.m_MethodStub.Tag = exporter.procStub.Checked;

				#endregion

				// Handlers are attached after the initial values, so the assignments above do not
				// run ResetAttribute or WriteAttribute.
				exporter.expressionStub.SelectedIndexChanged += new EventHandler(exporter.ResetAttribute);
				exporter.procStub.CheckedChanged += new EventHandler(exporter.WriteAttribute);
			}

			#region ROLE
			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool LoginRole() => true;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool LogoutRole() => false;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void RunRole(object a, object b) => ((ListViewItem.ListViewSubItem)a).Name = (string)b;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static object NewRole(object a, object b) => ((ListView.ListViewItemCollection)a).Add((ListViewItem)b);

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void ComputeRole(object a, object b, object c) => ((MusicTagWinApp.Roles.Container)a).ResetQueue((Control)b, (UtilsTagListener)c);

			[MethodImpl(MethodImplOptions.NoInlining)] internal static object WriteRole(object a) => ((ComboBox)a).Items;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static int SetRole(object a, object b) => ((ComboBox.ObjectCollection)a).Add(b);

			[MethodImpl(MethodImplOptions.NoInlining)] internal static object OrderRole(object a) => ((ComboBox)a).SelectedItem;
			#endregion
		}

		#endregion

		/// <summary>
		/// Per-row callbacks that link the embedded controls to the row's sub item Tags.
		/// </summary>
		private sealed class ExporterStub
		{
			public UtilsTagListener m_IndexerStub;
			public ComboBox expressionStub;
			public UtilsTagListener m_MethodStub;
			public CheckBox procStub;
			public string queueGlobal;
			public ClassStub _TokenGlobal;

			/// <summary>
			/// Stores the mode key for the newly chosen label; the SaveToFile label, for example,
			/// stores "SaveToFile".
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ResetAttribute(object asset, EventArgs b)
			{
				this.m_IndexerStub.Tag = this._TokenGlobal._IdentifierStub.VisitObject()[expressionStub.SelectedItem.ToString()];
			}

			#region SchemaProcessor
			/// <summary>
			/// Stores the overwrite choice and keeps the header check in step. Turning it on asks
			/// VisitAttribute whether every row is now on; turning it off clears the header, unless
			/// the row is title or artist, which the header ignores.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void WriteAttribute(object first, EventArgs selection)
			{
				m_MethodStub.Tag = CheckRole(procStub);
				if (procStub.Checked)
				{
					_TokenGlobal.valStub();
				}
				else
				{
					if (queueGlobal != "title" && queueGlobal != "artist")
					{
						_TokenGlobal._IdentifierStub.listView.Columns[_TokenGlobal._IdentifierStub.colOverwrite.Index].Tag = false;
						_TokenGlobal._IdentifierStub.listView.Invalidate(true);
					}
				}
			}

			#region Role

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool RateRole() => true;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool ViewRole() => false;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool CheckRole(object a) => ((CheckBox)a).Checked;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static object AddRole(object a, int b) => ((ListView.ColumnHeaderCollection)a)[b];

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void UpdateRole(object a, object b) => ((ColumnHeader)a).Tag = b;

			#endregion

			#endregion
		}

		private sealed class MappingRulesSchema
		{
			public (string, bool) m_ObjectGlobal;

			/// <summary>
			/// Matches the writeModes entry whose value equals the saved mode.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool LoginAttribute(KeyValuePair<string, string> def)
			{
				return def.Value == m_ObjectGlobal.Item1;
			}
		}

		#region ACTION

		/// <summary>
		/// State of one run, shared by MatchFiles, the progress callbacks and the background task.
		/// </summary>
		private sealed class InterpreterComparatorImporter
		{
			public CancellationTokenSource _FieldGlobal;
			/// <summary>
			/// Name of the file being written, or null between writes; the progress text shows it
			/// when set.
			/// </summary>
			public string m_SystemGlobal;
			public MerchantSystemContainer tagGlobal;
			public InterceptorDescriptorAdapter m_MapperGlobal;
			public string[] m_DescriptorGlobal;
			public bool _InterceptorGlobal;

			/// <summary>
			/// Cancel callback from the progress form; it cancels the token at most once.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void InitAttribute()
			{
				if (!_FieldGlobal.IsCancellationRequested)
				{
					_FieldGlobal.Cancel();
				}
			}

			/// <summary>
			/// Refresh callback for the progress form. Between writes it shows the first file being
			/// searched and, when more than one is in progress, their count: with a.mp3, b.mp3 and
			/// c.mp3 in progress the text can end with a.mp3...(3). During a write it shows that
			/// file's name instead. Both branches pass processed, total, succeeded, failed, skipped
			/// and the total again.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void CustomizeAttribute()
			{
				if (m_SystemGlobal == null)
				{
					StringBuilder str = new StringBuilder(Properties.Resources.ConcatDecorator());
					lock (m_MapperGlobal.ConcatObject())
					{
						int count = m_MapperGlobal.ConcatObject().Count();
						if (count > 0)
						{
							str.Append(Path.GetFileName(m_MapperGlobal.ConcatObject().Keys.First()));
							if (count > 1)
							{
								str.Append(string.Format("...({0})", count));
							}
						}
					}
					tagGlobal.PushSystem(str.ToString(), m_MapperGlobal.processedCount, m_DescriptorGlobal.Length, m_MapperGlobal.succeededCount, m_MapperGlobal.failedCount, m_MapperGlobal.skippedCount, m_DescriptorGlobal.Length);
				}
				else
				{
					tagGlobal.PushSystem(Properties.Resources.SetDecorator() + m_SystemGlobal, m_MapperGlobal.processedCount, m_DescriptorGlobal.Length, m_MapperGlobal.succeededCount, m_MapperGlobal.failedCount, m_MapperGlobal.skippedCount, m_DescriptorGlobal.Length);
				}
			}

			/// <summary>
			/// Body of the background task. It sets up the path cursor and a tag writer, then
			/// either starts webSearchThreadCount chained workers and writes the finished ones one
			/// at a time, or handles the files one after another on this thread. The tag writer is
			/// disposed once the loop ends.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void RemoveAttribute()
			{
				m_MapperGlobal.pathQueue = new AdapterStub(m_DescriptorGlobal);
				m_MapperGlobal.tagWriter = new WrapperTagListener(true);
				InterruptIterator();
				if (m_MapperGlobal.webSearchThreadCount > 1)
				{
					for (int i = 0; i < m_MapperGlobal.webSearchThreadCount; i++)
					{
						// Each constructor takes a path and starts a thread; with fewer paths than
						// threads, the extra workers only undo their count.
						new ProccesorStub(m_MapperGlobal, true, _FieldGlobal, _InterceptorGlobal);
					}
					while (!_FieldGlobal.IsCancellationRequested)
					{
						// The loop is done when no worker is live and none is waiting to be
						// written. The queue check matters because a worker drops its count only
						// after enqueueing itself.
						if (m_MapperGlobal.ForgotObject().SetupError() && m_MapperGlobal.SetObject().IsEmpty)
						{
							break;
						}
						if (!m_MapperGlobal.SetObject().IsEmpty)
						{
							ProccesorStub advisor;
							m_MapperGlobal.SetObject().TryDequeue(out advisor);
							// Wakes a worker waiting to enqueue, now that the slot is free.
							lock (m_MapperGlobal.CalculateObject())
							{
								Monitor.Pulse(m_MapperGlobal.CalculateObject());
							}
							m_SystemGlobal = Path.GetFileName(advisor.ReadAttribute());
							advisor.AssetError();
							m_SystemGlobal = null;
						}
						else
						{
							// Sleeps for up to 50 ms, or until a worker pulses the queue after
							// enqueueing.
							lock (m_MapperGlobal.SetObject())
							{
								Monitor.Wait(m_MapperGlobal.SetObject(), 50);
							}
						}
					}
				}
				else
				{
					// Sequential path: each constructor reads and searches its file before
					// returning, so AssetError can write it right away.
					while (!_FieldGlobal.IsCancellationRequested && m_MapperGlobal.pathQueue.SearchError())
					{
						ProccesorStub advisor = new ProccesorStub(m_MapperGlobal, false, _FieldGlobal, _InterceptorGlobal);
						// A cancellation during the search skips the write.
						if (_FieldGlobal.IsCancellationRequested)
						{
							break;
						}
						m_SystemGlobal = Path.GetFileName(advisor.ReadAttribute());
						advisor.AssetError();
						m_SystemGlobal = null;
					}
				}
				m_MapperGlobal.tagWriter.Dispose();
			}

			#region ROLE
			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool SearchIterator(object a) => ((CancellationTokenSource)a).IsCancellationRequested;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool FindIterator() => true;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool SortIterator() => false;

			[MethodImpl(MethodImplOptions.NoInlining)] internal static void InterruptIterator() => WrapperTagListener.StartOperation();

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool PatchIterator(object a) => ((AccountDescriptorAdapter)a).SetupError();

			[MethodImpl(MethodImplOptions.NoInlining)] internal static bool ListIterator(object a, int b) => Monitor.Wait(a, b);
			#endregion
		}

		#endregion
	}
}
