/*
 * Event handlers for the main list form: saving lyric text, saving embedded pictures, batch tag
 * and file-name conversions, dialogs launched from the menu, and restoring window geometry and
 * sort order at load. Most batch handlers follow one sequence: read the selection count, ask for
 * confirmation with that count, take a snapshot of the selected rows with ConcatParser, create a
 * RulesProduct from DestroyList, pass both to a worker, and finally call ValidateContainer on the
 * RulesProduct. Several handlers also call ConnectParser, which returns a nullable bool; null
 * cancels the handler, and any other value is passed on as a flag. Single-item paths instead
 * depend on the shared _FacadeInterpreter, which must be present, report true from RateIdentifier,
 * and point to an existing file.
 */
using MusicTag.Annotations;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Licensing;
using MusicTagWinApp.Common;
using MusicTagWinApp.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace MusicTagWinApp.Structs
{
	internal partial class ComposerProductStruct : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelMerchant(object spec, EventArgs args)
		{
			// More than one selected item takes the batch path, and exactly one takes the
			// single-file path; zero selected returns without doing anything.
			if (SetProducer(queueContainer.SelectedItems) > 1)
			{
				// The selection count is the string.Format argument for the confirmation text, and
				// a false result from SetupAlgo cancels before any rows are read.
				if (!RuleResolver.SetupAlgo(string.Format((string)ConcatProducer() + "\n" + RateDispatcher(), queueContainer.SelectedItems.Count)))
				{
					return;
				}
				ComposerProductStruct.ProccesorList[] particleValue = ConcatParser();
				RulesProduct rulesProduct = new RulesProduct(DestroyList());
				SelectMerchant(particleValue, rulesProduct);
				rulesProduct.ValidateContainer();
				return;
			}
			if (SetProducer(queueContainer.SelectedItems) != 1)
			{
				return;
			}
			// The single-file save runs only when the current item's file still exists on disk and
			// the text box holds non-blank text; otherwise the message from
			// Resources.RegisterGlobal is shown instead.
			if (_FacadeInterpreter != null && _FacadeInterpreter.RateIdentifier() && File.Exists(_FacadeInterpreter.CreateParams()) && !string.IsNullOrWhiteSpace((string)ManageProducer(m_MockInterpreter)))
			{
				try
				{
					TemplateProduct templateProduct = new TemplateProduct();
					FileInfo fileInfo = new FileInfo(_FacadeInterpreter.CreateParams());
					templateProduct.RegisterAdapter(RuleResolver.DeleteAlgo(fileInfo.FullName));
					templateProduct.PopAdapter(RuleResolver.ResetAlgo((string)ViewProducer(fileInfo), _FacadeInterpreter));
					// The target path joins the folder part and the name part returned by the
					// TemplateProduct with a backslash.
					string text = templateProduct.ExcludeAdapter() + "\\" + templateProduct.CompareAdapter();
					if (!File.Exists(text))
					{
						// A new file is written without prompting, using the encoding name stored
						// in the SaveLrcFileDefaultEncoding setting.
						File.WriteAllText(text, m_MockInterpreter.Text, Encoding.GetEncoding(MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding));
						RuleResolver.AssetAlgo(string.Format(Resources.ManageGlobal(), text));
					}
					else if (templateProduct.EnableAdapter() == DialogResult.OK)
					{
						// When the file already exists, nothing is written unless the dialog
						// returns OK; the write then goes to CompareAdapter() alone, using the
						// encoding chosen through CreateProducer.
						File.WriteAllText(templateProduct.CompareAdapter(), m_MockInterpreter.Text, Encoding.GetEncoding((string)CreateProducer(templateProduct)));
					}
				}
				catch (Exception ex)
				{
					// Any I/O or encoding failure is caught here, so only its message reaches
					// MapAlgo.
					RuleResolver.MapAlgo(ex.Message);
				}
			}
			else
			{
				DestroyProducer(Resources.RegisterGlobal());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CallMerchant(object param, EventArgs pol)
		{
			if (queueContainer.SelectedItems.Count > 1)
			{
				// The batch path reads the count directly from SelectedItems, and the same value
				// is used in the prompt.
				if (RuleResolver.SetupAlgo(string.Format(Resources.ChangeAdvisor() + "\n" + RateDispatcher(), queueContainer.SelectedItems.Count)))
				{
					ComposerProductStruct.ProccesorList[] particleValue = ConcatParser();
					RulesProduct rulesProduct = new RulesProduct(DestroyList());
					DestroyMerchant(particleValue, rulesProduct);
					IncludeProducer(rulesProduct);
				}
			}
			else if (queueContainer.SelectedItems.Count == 1)
			{
				// Passing true always opens the save dialog, even when no file would be
				// overwritten.
				InsertMerchant(stripinstance: true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InsertMerchant(bool stripinstance)
		{
			// The same RateAdvisor message covers every precondition failure: no current item, an
			// unusable item, or a missing file, an empty or missing picture list, an index out of
			// range, and empty or zero-sized picture data.
			if (_FacadeInterpreter == null || !_FacadeInterpreter.RateIdentifier() || !File.Exists(_FacadeInterpreter.CreateParams()))
			{
				RuleResolver.MapAlgo(Resources.RateAdvisor());
				return;
			}
			// The picture list is looked up by the "allpicturedata" key; a missing key or a
			// different type gives null and ends the method.
			List<StubResolver.ResolverServiceMock> list = _FacadeInterpreter["allpicturedata"] as List<StubResolver.ResolverServiceMock>;
			if (list == null || _FieldInterpreter >= list.Count)
			{
				RuleResolver.MapAlgo(Resources.RateAdvisor());
				return;
			}
			try
			{
				StubResolver.ResolverServiceMock resolverServiceMock = list[_FieldInterpreter];
				if (resolverServiceMock.expressionParams == null || resolverServiceMock.m_ConnectionParams <= 0 || resolverServiceMock._BaseParams <= 0)
				{
					RuleResolver.MapAlgo(Resources.RateAdvisor());
					return;
				}
				string directoryName = Path.GetDirectoryName(_FacadeInterpreter.CreateParams());
				string text = (string)PrepareProducer(_FacadeInterpreter.CreateParams());
				// The default output name is the audio file's folder plus the name from
				// PrepareProducer, with an extension from SearchAlgo, which is given ".jpg" as its
				// second argument.
				string fileupdate = directoryName + "\\" + text + RuleResolver.SearchAlgo(resolverServiceMock.expressionParams, ".jpg");
				// If stripinstance is false and the default name is not taken yet, the bytes are
				// written straight to that name; otherwise the user chooses the target in the
				// dialog.
				if (stripinstance || File.Exists(fileupdate))
				{
					string filter = RuleResolver.VisitAlgo(resolverServiceMock.expressionParams);
					if (!string.IsNullOrWhiteSpace(filter))
					{
						// A blank filter from VisitAlgo leaves the dialog's existing filter
						// unchanged.
						m_FactoryContainer.Filter = filter;
					}
					m_FactoryContainer.InitialDirectory = directoryName;
					m_FactoryContainer.FileName = text;
					if (m_FactoryContainer.ShowDialog() == DialogResult.OK)
					{
						File.WriteAllBytes(m_FactoryContainer.FileName, resolverServiceMock.m_IndexerParams);
					}
				}
				else
				{
					ForgotProducer(fileupdate, resolverServiceMock.m_IndexerParams);
					RuleResolver.AssetAlgo((string)GetProducer());
				}
			}
			catch (Exception arg)
			{
				RuleResolver.MapAlgo($"{RegisterProducer()}, {Resources.SelectGlobal()}: {arg.Message}");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveMerchant(object item, EventArgs pol)
		{
			MusicTag.States.ExpressionListStatus expressionListStatus = new MusicTag.States.ExpressionListStatus();
			if (expressionListStatus.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			ComposerProductStruct.ProccesorList[] instanceList = ConcatParser();
			bool flag = false;
			// When PushProduct is true, ConnectParser is never called and the flag stays false.
			if (!expressionListStatus.PushProduct())
			{
				bool? connectParser = ConnectParser(instanceList);
				bool valueOrDefault = connectParser.GetValueOrDefault();
				if (!connectParser.HasValue)
				{
					return;
				}
				flag = valueOrDefault;
			}
			RulesProduct rulesProduct = new RulesProduct(DestroyList());
			// Only the first field of each selected row is passed on, and OrderMerchant is given
			// as a callback.
			expressionListStatus.InterruptProduct((from lvi in instanceList
				select lvi.instanceList).ToArray(), rulesProduct, flag, OrderMerchant);
			rulesProduct.ValidateContainer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ManageMerchant(object value, EventArgs map)
		{
			MusicTag.Mappers.PredicateMerchantMapper predicateMerchantMapper = new MusicTag.Mappers.PredicateMerchantMapper();
			if (predicateMerchantMapper.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			ComposerProductStruct.ProccesorList[] instancelist = ConcatParser();
			bool? flag = ConnectParser(instancelist);
			bool valueOrDefault = flag.GetValueOrDefault();
			if (!flag.HasValue)
			{
				return;
			}
			RulesProduct rulesProduct = new RulesProduct(DestroyList());
			// RevertProducer picks between two calls: one that receives only first fields plus the
			// ConnectParser flag, and one that receives full three-field tuples plus
			// ResolveMerchant().
			if (RevertProducer(predicateMerchantMapper))
			{
				predicateMerchantMapper.AddInterpreter((from lvi in instancelist
					select lvi.instanceList).ToArray(), rulesProduct, valueOrDefault, ResetMerchant);
			}
			else
			{
				// The ClassListStatus keeps a reference to this form and to the tuple array, and
				// its DeleteEvent is the callback for the second path.
				ComposerProductStruct.ClassListStatus classListStatus = new ComposerProductStruct.ClassListStatus();
				classListStatus.facadeParams = this;
				classListStatus.templateParams = (from lvi in instancelist
					select (lvi.instanceList, lvi.expressionList, lvi.methodList)).ToArray();
				predicateMerchantMapper.IncludeInterpreter(classListStatus.templateParams, rulesProduct, ResolveMerchant(), classListStatus.DeleteEvent);
			}
			rulesProduct.ValidateContainer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountMerchant(object spec, EventArgs col)
		{
			int num = queueContainer.SelectedItems.Count;
			// A zero count returns before any prompt; this handler confirms through LoginProducer,
			// while the matching PrepareMerchant confirms through RuleResolver.SetupAlgo.
			if (num == 0 || !LoginProducer(string.Format(Resources.CheckAdvisor() + "(" + threadInterpreter.GetString("menuStrip1.Batch.TagsChtToChs") + ")\n" + RateDispatcher(), num)))
			{
				return;
			}
			// The "chscht_handle" value is false here and true in PrepareMerchant; it is the only
			// parameter that differs between the two conversions.
			Dictionary<string, object> templateparams = new Dictionary<string, object>
			{
				{
					"chscht_handle",
					false
				}
			};
			RulesProduct rulesProduct = new RulesProduct(DestroyList());
			ComposerProductStruct.ProccesorList[] instancelist = ConcatParser();
			bool? flag = ConnectParser(instancelist);
			bool issubmit = flag.GetValueOrDefault();
			if (!flag.HasValue)
			{
				return;
			}
			FillDispatcher(instancelist, rulesProduct, templateparams, issubmit, false);
			rulesProduct.ValidateContainer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrepareMerchant(object def, EventArgs ord)
		{
			int num = queueContainer.SelectedItems.Count;
			if (num == 0 || !RuleResolver.SetupAlgo(string.Format(Resources.CheckAdvisor() + "(" + threadInterpreter.GetString("menuStrip1.Batch.TagsChsToCht") + ")\n" + RateDispatcher(), num)))
			{
				return;
			}
			Dictionary<string, object> templateParams = new Dictionary<string, object> { 
			{
				"chscht_handle",
				true
			} };
			RulesProduct rulesProduct = new RulesProduct(DestroyList());
			ComposerProductStruct.ProccesorList[] instanceList = ConcatParser();
			bool? connectParser = ConnectParser(instanceList);
			bool valueOrDefault = connectParser.GetValueOrDefault();
			if (!connectParser.HasValue)
			{
				return;
			}
			FillDispatcher(instanceList, rulesProduct, templateParams, valueOrDefault, false);
			rulesProduct.ValidateContainer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MoveMerchant(object asset, EventArgs ivk)
		{
			// The selection count is taken from InsertProducer(queueContainer) cast to the list
			// view's selection collection, not read directly from SelectedItems.
			int selectedCount = ((ListView.SelectedListViewItemCollection)InsertProducer(queueContainer)).Count;
			if (selectedCount == 0 || !RuleResolver.SetupAlgo(string.Format(Resources.CustomizeAdvisor() + "(" + threadInterpreter.GetString("menuStrip1.Batch.FilenameChtToChs") + ")\n" + RateDispatcher(), selectedCount)))
			{
				return;
			}
			RulesProduct rulesProduct = new RulesProduct(DestroyList());
			(string, string, int)[] items = ConcatParser().Select<ComposerProductStruct.ProccesorList, (string, string, int)>((ComposerProductStruct.ProccesorList lvi) => (lvi.instanceList, null, lvi.methodList)).ToArray();
			// MoveMerchant and CollectMerchant differ only in the prompt text and in this
			// reversemethodinvocation flag.
			ViewDispatcher(items, rulesProduct, reversemethodinvocation: false);
			rulesProduct.ValidateContainer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectMerchant(object init, EventArgs reg)
		{
			int num = queueContainer.SelectedItems.Count;
			if (num == 0 || !RuleResolver.SetupAlgo(string.Format(Resources.CustomizeAdvisor() + "(" + threadInterpreter.GetString("menuStrip1.Batch.FilenameChsToCht") + ")\n" + RateDispatcher(), num)))
			{
				return;
			}
			RulesProduct rulesProduct = new RulesProduct(DestroyList());
			(string, string, int)[] items = ConcatParser().Select<ComposerProductStruct.ProccesorList, (string, string, int)>((ComposerProductStruct.ProccesorList lvi) => (lvi.instanceList, null, lvi.methodList)).ToArray();
			ViewDispatcher(items, rulesProduct, reversemethodinvocation: true);
			rulesProduct.ValidateContainer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssetMerchant(object instance, EventArgs ivk)
		{
			MusicTag.Factories.TagAlgoFactory tagAlgoFactory = new MusicTag.Factories.TagAlgoFactory();
			if (tagAlgoFactory.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// The extra click on objectContainer happens before the RemoveTask check, so it runs
			// even if that check later stops the handler.
			if (tagAlgoFactory.ResetList())
			{
				objectContainer.PerformClick();
			}
			if (!RemoveTask(tagAlgoFactory))
			{
				return;
			}
			// The value is false only when the form is minimized and MinimizeToNotiArea is on; for
			// example, a normal window with the setting on gives true.
			CollectTask(this, WindowState != FormWindowState.Minimized || !MusicTagWinApp.Properties.Settings.Default.MinimizeToNotiArea);
			// The tray argument is true whenever AlwaysShowIconInNofiArea is set, or when the form
			// is minimized and MinimizeToNotiArea is on.
			VisitTask(_CodeAdapter, MusicTagWinApp.Properties.Settings.Default.AlwaysShowIconInNofiArea || (MusicTagWinApp.Properties.Settings.Default.MinimizeToNotiArea && WindowState == FormWindowState.Minimized));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MapMerchant(object sender, EventArgs pred)
		{
			AwakeProducer(wrapperContainer, ischecked: false);
			MusicTagWinApp.Common.Role.ManageService(pluginHandle: false, ValidateMerchant);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetMerchant(object spec, EventArgs connection)
		{
			Process.Start(MusicTagWinApp.Common.Role.property);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetupMerchant(object def, EventArgs selection)
		{
			new ObserverProductStruct().ShowDialog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NewMerchant(object res, EventArgs col)
		{
			// The setting is saved right away, so the checkbox state still holds if the
			// application ends without a normal shutdown.
			MusicTagWinApp.Properties.Settings.Default.OverwritePictureboxPicture = PostTask(m_ThreadContainer);
			MusicTagWinApp.Properties.Settings.Default.Save();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnLoad(EventArgs last)
		{
			base.OnLoad(last);
			try
			{
				// The two try blocks are independent, so a bad geometry setting does not stop the
				// sort settings from loading; each failure is only written to the console.
				MainFormPosSizeInfo = JsonConvert.DeserializeObject<FormPosSizeInfo>(MusicTagWinApp.Properties.Settings.Default.MainFormPosSizeInfo);
				if (MainFormPosSizeInfo == null)
				{
					MainFormPosSizeInfo = new FormPosSizeInfo();
				}
				// A maximized state overrides the stored size and location, which are then not
				// applied at all.
				if (MainFormPosSizeInfo.Maximized)
				{
					WindowState = FormWindowState.Maximized;
				}
				else
				{
					if (MainFormPosSizeInfo.Size.HasValue)
					{
						Size = MainFormPosSizeInfo.Size.Value;
					}
					if (MainFormPosSizeInfo.Location.HasValue)
					{
						Location = MainFormPosSizeInfo.Location.Value;
					}
					Rectangle workingArea = SystemInformation.WorkingArea;
					int width = workingArea.Width;
					int height = workingArea.Height;
					// The limits keep the top-left corner at least 20 pixels inside the working
					// area; for a height of 1040 the limit is min(max(1020, 20), 1040) = 1020.
					Size maxPosition = new Size(Math.Min(RateTask(width - 20, 20), width), Math.Min(Math.Max(height - 20, 20), height));
					// The size is clamped to the working area before positions are checked; for
					// example, a stored width of 2500 on a 1920-wide area becomes 1920.
					Size = new Size(Math.Min(Size.Width, width), Math.Min(Size.Height, height));
					if (Location.X > maxPosition.Width)
					{
						Location = new Point(maxPosition.Width, Location.Y);
					}
					if (Location.Y > maxPosition.Height)
					{
						Location = new Point(Location.X, maxPosition.Height);
					}
					// A window whose right or bottom edge lies less than 20 pixels from the
					// origin, for example X = -500 with width 400, giving -100, is moved to (0,
					// 0).
					if (Location.X + Size.Width < 20 || Location.Y + Size.Height < 20)
					{
						Location = new Point(0, 0);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("mainformpossizeinfo fail " + ex.Message);
			}
			try
			{
				SortSetting = JsonConvert.DeserializeObject<MerchantContainerConfig.SortSetting>(MusicTagWinApp.Properties.Settings.Default.SortSetting);
				if (SortSetting == null)
				{
					SortSetting = new MerchantContainerConfig.SortSetting();
				}
				// The defaults are column 0 and ascending order, so the sorter never gets a
				// missing column or an order of None.
				if (!SortSetting.Column.HasValue)
				{
					SortSetting.Column = 0;
				}
				if ((SortOrder)SortTask(SortSetting) == SortOrder.None)
				{
					SortSetting.SortOrder = SortOrder.Ascending;
				}
				FindDispatcher(SortSetting.Column, SortSetting.SortOrder);
				// The comparer is set before Sort is called, so the list is reordered right away
				// using the loaded setting.
				queueContainer.ListViewItemSorter = new MerchantContainerConfig(SortSetting);
				queueContainer.Sort();
				// If no file-list setting exists yet, a new one is registered and then reset, so
				// later code can call ResolveMerchant() without a null check.
				if (ResolveMerchant() == null)
				{
					RevertMerchant(new ListViewFileSetting());
					ResolveMerchant().ResetListSet();
				}
			}
			catch (Exception ex2)
			{
				Console.WriteLine("sortsetting fail " + ex2.Message);
			}
		}
	}
}
