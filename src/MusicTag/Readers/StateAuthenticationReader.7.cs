/*
 * Handlers of a tag-editing form that load, replace, remove, preview and resize cover pictures,
 * fill tag boxes from lookup dialogs, arrange list columns and save the edited tags. Picture loads
 * from a file, another selected file or a lookup all end in CheckRequest, which passes the bytes
 * to InitRequest. The current picture list lives in `_ClassDefinition["allpicturedata"]` or in
 * `issuerDefinition`, with `_RecordDefinition` as the index of the current picture. Save and batch
 * operations create a MapItemComp, pass it to a worker and call ChangeGetter on it only
 * afterwards.
 */
using MusicTag.Composer;
using MusicTag.Dispatcher;
using MusicTag.Strategies;
using MusicTagWinApp.Common;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MusicTag.Readers
{
	internal partial class StateAuthenticationReader : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckRequest(string value, bool isvisitor = false)
		{
			// Wraps the raw file bytes as a picture entry typed "Front Cover"; ReadAllBytes throws
			// if the file is missing or unreadable, so the caller's existence check matters.
			SchemaPrinterConsumer.RequestGetterID requestGetterID = new SchemaPrinterConsumer.RequestGetterID()
			{
				propertyAlgo = File.ReadAllBytes(value),
				_ThreadAlgo = "Front Cover"
			};
			this.InitRequest(requestGetterID, isvisitor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveRequest(object reference, EventArgs result)
		{
			// The filter, single selection and cleared file name are set again on each open, so a
			// dialog shared with other handlers starts clean.
			this._SystemDefinition.Filter = this._DatabaseDefinition.GetString("openFileDialog1.PictureFilter");
			this._SystemDefinition.Multiselect = false;
			this._SystemDefinition.FileName = "";
			if (this._SystemDefinition.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.CheckRequest(this._SystemDefinition.FileName, false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DestroyRequest(object res, EventArgs counter)
		{
			this.MapRequest(null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TestRequest(object task, EventArgs vis)
		{
			// The handler does nothing unless at least two list items are selected.
			if (this._FacadeGetter.SelectedItems.Count <= 1)
			{
				return;
			}
			List<string> strs = new List<string>();
			foreach (ListViewItem listViewItem in this._FacadeGetter.SelectedItems)
			{
				// Each item's Tag is taken as a file path; a Tag that is not a string becomes null
				// in the list.
				strs.Add(listViewItem.Tag as string);
			}
			RulesPrinter rulesPrinter = new RulesPrinter();
			rulesPrinter.RegisterGetter(strs);
			if (rulesPrinter.ShowDialog() == System.Windows.Forms.DialogResult.OK && rulesPrinter.SelectGetter() != null)
			{
				// The chosen entry is marked as a front cover before it replaces the current
				// picture.
				rulesPrinter.SelectGetter()._ThreadAlgo = "Front Cover";
				this.InitRequest(rulesPrinter.SelectGetter(), false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MapRequest(MusicTagWinApp.Web.SOURCE? res)
		{
			// No lookup is possible without loaded tag data for the current selection.
			if (this._ClassDefinition == null)
			{
				return;
			}
			StubAuthenticationReader stubAuthenticationReader = new StubAuthenticationReader();
			stubAuthenticationReader.IncludePool(this.MoveRequest());
			stubAuthenticationReader.AwakeRules(res);
			// The chosen picture is loaded only when the dialog returns OK and its path points to
			// an existing file.
			if (stubAuthenticationReader.ShowDialog() == System.Windows.Forms.DialogResult.OK && File.Exists(stubAuthenticationReader.DisableRules().SelectOrder()))
			{
				this.CheckRequest(stubAuthenticationReader.DisableRules().SelectOrder(), false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelRequest(MusicTagWinApp.Web.SOURCE? instance)
		{
			if (this._ClassDefinition == null)
			{
				return;
			}
			// Runs a tag lookup seeded from the current tag data, then copies each field that the
			// stored flags enable into its combo box.
			ClassPrinterConsumer classPrinterConsumer = new ClassPrinterConsumer();
			classPrinterConsumer.CallPrinter(this.MoveRequest());
			classPrinterConsumer.IncludePrinter(instance);
			if (classPrinterConsumer.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			MusicTag.Dispatcher.QueueAuthenticationDispatcher queueAuthenticationDispatcher = classPrinterConsumer.PrintDefinition();
			// The cast sends non-string values to the box as null.
			Action<ComboBox, object> setText = (ComboBox f, object e) => f.Text = e as string;
			Dictionary<string, bool> fields = RefInitializerStrategy.RestartDefinition();
			if (fields["title"])
			{
				setText(this.m_RegistryDefinition, queueAuthenticationDispatcher.Title);
			}
			if (fields["artist"])
			{
				setText(this.methodDefinition, queueAuthenticationDispatcher.Artist);
			}
			if (fields["album"])
			{
				setText(this._CodeDefinition, queueAuthenticationDispatcher.Album);
			}
			if (fields["year"])
			{
				setText(this._MessageDefinition, queueAuthenticationDispatcher.ValidateProducer());
			}
			if (fields["trackstr"])
			{
				setText(this.m_ProcGetter, queueAuthenticationDispatcher.Track);
			}
			if (fields["discstr"])
			{
				setText(this.m_GetterTokenizer, queueAuthenticationDispatcher.Disc);
			}
			if (fields["genre"])
			{
				setText(this._ReaderDefinition, queueAuthenticationDispatcher.SortProducer());
			}
			if (fields["comment"])
			{
				setText(this._WorkerDefinition, queueAuthenticationDispatcher.Comment);
			}
			if (fields["lyrics"])
			{
				setText(this.m_PolicyDefinition, queueAuthenticationDispatcher.CompareProducer()?.ResetOrder());
			}
			// The picture path must be non-blank and exist on disk; it is then loaded with the
			// second argument true, unlike the manual loads.
			if (fields["picture"] && queueAuthenticationDispatcher.OrderProducer() != null && !string.IsNullOrWhiteSpace(queueAuthenticationDispatcher.OrderProducer().SelectOrder()) && File.Exists(queueAuthenticationDispatcher.OrderProducer().SelectOrder()))
			{
				this.CheckRequest(queueAuthenticationDispatcher.OrderProducer().SelectOrder(), true);
			}
			// When the year is wanted but the lookup gave none, a second worker is created, handed
			// to InvokeRequest and only then started with CreateRules.
			if (fields["year"] && string.IsNullOrWhiteSpace(queueAuthenticationDispatcher.ValidateProducer()))
			{
				IssuerPrinterConsumer issuerPrinterConsumer = new IssuerPrinterConsumer(this.AwakePool());
				issuerPrinterConsumer.SetRules(MusicTagWinApp.Properties.Resources.SearchBridge());
				this.InvokeRequest(queueAuthenticationDispatcher, issuerPrinterConsumer);
				issuerPrinterConsumer.CreateRules();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CustomizeRequest(object sender, EventArgs pol)
		{
			// Toggles resizing to the configured limit; with a limit of 600 the label reads
			// "600x600", otherwise "<keep>".
			this.schemaDefinition = !this.schemaDefinition;
			int pictureResolutionLimits = MusicTagWinApp.Properties.Settings.Default.PictureResolutionLimits;
			this.m_WatcherDefinition.Text = (this.schemaDefinition ? string.Format("{0}x{1}", pictureResolutionLimits, pictureResolutionLimits) : "<keep>");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ChangeRequest(object instance, EventArgs selection)
		{
			List<SchemaPrinterConsumer.RequestGetterID> requestGetterIDs = this.QueryRequest();
			// With pictures present, the current one is removed and the index returns to the first
			// picture; RemoveAt throws if the index is past the end.
			if (requestGetterIDs.Any<SchemaPrinterConsumer.RequestGetterID>())
			{
				requestGetterIDs.RemoveAt(this._RecordDefinition);
				this._RecordDefinition = 0;
			}
			else if (this.issuerDefinition != null)
			{
				// With no per-file pictures, clearing the batch picture also turns resizing off
				// before the view is refreshed.
				this.issuerDefinition = null;
				this.schemaDefinition = false;
			}
			this.PublishRequest();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateRequest(object item, EventArgs cfg)
		{
			this.QueryInitializer(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssetRequest(object def, EventArgs selection)
		{
			string str;
			try
			{
				// Reads the current picture from the loaded data; any failure here, such as
				// missing data or a bad index, falls to the catch below.
				SchemaPrinterConsumer.RequestGetterID item = (this._ClassDefinition["allpicturedata"] as List<SchemaPrinterConsumer.RequestGetterID>)[this._RecordDefinition];
				if (item.m_WrapperAlgo != null)
				{
					// Only a picture with a known MIME type and both of these values above zero is
					// written out.
					if (item.testsAlgo > 0 && item._WorkerAlgo > 0)
					{
						str = MusicTag.Composer.ValueItemComp.EnableAuthentication(item.m_WrapperAlgo, "");
						// The temp file name joins the shared folder, "tempcover" and the
						// extension derived from the MIME type, so each preview overwrites the
						// last.
						string str2 = string.Concat(MusicTag.Composer.ValueItemComp.FillAuthentication(), "tempcover", str);
						File.WriteAllBytes(str2, item.propertyAlgo);
						// Opens the written file with the program that the shell associates with
						// it.
						Process.Start(str2);
					}
				}
			}
			catch (Exception exception)
			{
				string str3 = MusicTagWinApp.Properties.Resources.PrintInterceptor();
				string str4 = MusicTagWinApp.Properties.Resources.IncludeBridge();
				// Reports the failure as the two resource texts followed by the exception message.
				MusicTag.Composer.ValueItemComp.MoveAuthentication(string.Format("{0}, {1}: {2}", str3, str4, exception.Message));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InsertRequest(object instance, EventArgs selection)
		{
			this.CollectRequest(true, true, true, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectRequest(bool evaluatei, bool ismap, bool applyconsumer, (string, bool)? cust = null)
		{
			// Applies the current list selection with the given flags.
			this.NewRequest(this.ConnectItem(), evaluatei, ismap, applyconsumer, cust, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NewRequest(StateAuthenticationReader.RegistryPool[] init, bool removemap, bool movefield, bool testtoken, (string, bool)? caller = null, bool isident = false)
		{
			// A MapItemComp exists only when movefield is true; RevertItem then gets null, and the
			// final ChangeGetter is skipped.
			MusicTag.Composer.MapItemComp mapItemComp1 = (movefield ? new MusicTag.Composer.MapItemComp(this.AwakePool()) : null);
			this.RevertItem(init, mapItemComp1, removemap, testtoken, caller, isident);
			mapItemComp1?.ChangeGetter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConnectRequest(object asset, EventArgs ivk)
		{
			// These two steps run before the worker is created and handed to DeleteItem.
			this.LogoutItem();
			this.CompareInitializer();
			MusicTag.Composer.MapItemComp mapItemComp = new MusicTag.Composer.MapItemComp(this.AwakePool());
			this.DeleteItem(mapItemComp);
			mapItemComp.ChangeGetter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RunRequest()
		{
			// Stores the on-screen width of each visible column in its info tag so DefineRequest
			// can restore it.
			foreach (ColumnHeader column in this._FacadeGetter.Columns)
			{
				MusicTag.Dispatcher.CollectionAuthenticationDispatcher.ColumnHeaderInfo tag = column.Tag as MusicTag.Dispatcher.CollectionAuthenticationDispatcher.ColumnHeaderInfo;
				if (column.Width > 0)
				{
					tag.width = column.Width;
				}
				else if (tag.width == 0)
				{
					// A hidden column that has never had a width gets a default, scaled through
					// ConcatAuthentication from 100.
					tag.width = MusicTag.Composer.ValueItemComp.ConcatAuthentication(100f, false);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DefineRequest(object reference, EventArgs token)
		{
			// Current widths are saved before the column dialog can change which columns are
			// visible.
			this.RunRequest();
			MusicTag.Dispatcher.CollectionAuthenticationDispatcher collectionAuthenticationDispatcher = new MusicTag.Dispatcher.CollectionAuthenticationDispatcher();
			if (collectionAuthenticationDispatcher.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			int num = 0;
			foreach (ListViewItem listViewItem in collectionAuthenticationDispatcher.UpdateFactory())
			{
				MusicTag.Dispatcher.CollectionAuthenticationDispatcher.ColumnHeaderInfo item = listViewItem.Tag as MusicTag.Dispatcher.CollectionAuthenticationDispatcher.ColumnHeaderInfo;
				// Visible columns get consecutive display indices; a hidden one remembers the
				// index it would have had. For checked A, unchecked B and checked C: A gets 0, B
				// remembers 1, C gets 1.
				if (!listViewItem.Checked)
				{
					item.beforeHideDisplayIndex = num;
				}
				else
				{
					item.displayIndex = num++;
				}
				item.isShow = listViewItem.Checked;
			}
			// Hidden columns are then numbered after all visible ones, so in the example B gets 2.
			foreach (MusicTag.Dispatcher.CollectionAuthenticationDispatcher.ColumnHeaderInfo columnHeaderInfo in MusicTag.Dispatcher.CollectionAuthenticationDispatcher.CustomizeFactory())
			{
				if (columnHeaderInfo.isShow)
				{
					continue;
				}
				columnHeaderInfo.displayIndex = num++;
			}
			foreach (ColumnHeader columnHeader in this._FacadeGetter.Columns)
			{
				MusicTag.Dispatcher.CollectionAuthenticationDispatcher.ColumnHeaderInfo tag = columnHeader.Tag as MusicTag.Dispatcher.CollectionAuthenticationDispatcher.ColumnHeaderInfo;
				// Hiding sets width zero rather than removing the column, so its tag and index
				// survive.
				if (tag.isShow)
				{
					columnHeader.Width = tag.tempWidth;
				}
				else
				{
					columnHeader.Width = 0;
				}
				columnHeader.DisplayIndex = tag.displayIndex;
			}
			// The column layout is stored and the settings saved before the list is repainted.
			MusicTag.Dispatcher.CollectionAuthenticationDispatcher.VerifyFactory();
			MusicTagWinApp.Properties.Settings.Default.Save();
			this._FacadeGetter.Refresh();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CalculateRequest(List<SchemaPrinterConsumer.RequestGetterID> config, bool forcecust)
		{
			// Forced mode allows 10240000 bytes, no resolution limit and any format; otherwise the
			// settings give KB, so a 500 KB limit is 512000 bytes.
			StateAuthenticationReader.ReponseInitializerStrategy reponseInitializerStrategy = new StateAuthenticationReader.ReponseInitializerStrategy()
			{
				_ParameterRules = (forcecust ? 10240000 : MusicTagWinApp.Properties.Settings.Default.PictureSizeLimitsKB * 1024),
				_GlobalRules = (forcecust ? 0 : MusicTagWinApp.Properties.Settings.Default.PictureResolutionLimits),
				m_CandidateRules = (forcecust ? "AUTO" : MusicTagWinApp.Properties.Settings.Default.PictureFormatLimits)
			};
			// A size limit of zero or below means no size limit.
			if (reponseInitializerStrategy._ParameterRules <= 0)
			{
				reponseInitializerStrategy._ParameterRules = long.MaxValue;
			}
			using (List<SchemaPrinterConsumer.RequestGetterID>.Enumerator enumerator = config.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StateAuthenticationReader.SetterDefinitionAttribute setterDefinitionAttribute = new StateAuthenticationReader.SetterDefinitionAttribute()
					{
						_ComposerRules = reponseInitializerStrategy,
						m_ManagerRules = enumerator.Current
					};
					StateAuthenticationReader.ServiceRules serviceRule = new StateAuthenticationReader.ServiceRules()
					{
						containerRules = setterDefinitionAttribute
					};
					// Each picture starts unflagged; the flag is set only if processing below
					// fails.
					serviceRule.containerRules.m_ManagerRules._ServerAlgo = false;
					// A picture can be kept as is when it fits the size limit, its MIME type is in
					// the supported list, and the format setting is "AUTO" or the picture is
					// already JPEG.
					serviceRule.roleRules = serviceRule.containerRules.m_ManagerRules.propertyAlgo.Length <= serviceRule.containerRules._ComposerRules._ParameterRules && SchemaPrinterConsumer.VerifyAlgo().Contains<string>(serviceRule.containerRules.m_ManagerRules.m_WrapperAlgo) && (serviceRule.containerRules._ComposerRules.m_CandidateRules == "AUTO" || serviceRule.containerRules.m_ManagerRules.m_WrapperAlgo == "image/jpeg");
					// Pictures that break a rule, and all pictures when a resolution limit is set,
					// go through a step pipeline.
					if (!serviceRule.roleRules || serviceRule.containerRules._ComposerRules._GlobalRules != 0)
					{
						serviceRule._PageRules = null;
						serviceRule._UtilsRules = new Func<long, bool>(serviceRule.LoginEvent);
						serviceRule.m_VisitorRules = new Func<bool>(serviceRule.LogoutEvent);
						serviceRule.ruleRules = new Func<int, long, bool>(serviceRule.InstantiateEvent);
						if (serviceRule.containerRules._ComposerRules._GlobalRules != 0)
						{
							// With a resolution limit, a four-step pipeline is used; without one,
							// the eleven-step pipeline below.
							serviceRule.iteratorRules = new Func<bool>[] { new Func<bool>(serviceRule.IncludeEvent), new Func<bool>(serviceRule.RevertEvent), new Func<bool>(serviceRule.ValidateWriter), new Func<bool>(serviceRule.AwakeWriter) };
						}
						else
						{
							serviceRule.iteratorRules = new Func<bool>[] { new Func<bool>(serviceRule.ComputeEvent), new Func<bool>(serviceRule.AddEvent), new Func<bool>(serviceRule.StartEvent), new Func<bool>(serviceRule.DeleteEvent), new Func<bool>(serviceRule.FillEvent), new Func<bool>(serviceRule.RateEvent), new Func<bool>(serviceRule.ManageEvent), new Func<bool>(serviceRule.ForgotEvent), new Func<bool>(serviceRule.CallEvent), new Func<bool>(serviceRule.SearchEvent), new Func<bool>(serviceRule.PopEvent) };
						}
						try
						{
							Func<bool> func = new Func<bool>(serviceRule.PrintWriter);
							// The flag records failure: it is set when PrintWriter returns false
							// or throws.
							serviceRule.containerRules.m_ManagerRules._ServerAlgo = !func.Invoke();
						}
						catch (Exception exception)
						{
							serviceRule.containerRules.m_ManagerRules._ServerAlgo = true;
							Console.WriteLine(string.Concat("compress picture fail: ", exception.Message));
						}
						finally
						{
							// Any resource held in _PageRules is released whether processing
							// succeeds or fails.
							serviceRule._PageRules?.Dispose();
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ConcatRequest(string info)
		{
			// Reads only the leading digits: "3/12" gives 3, "abc" gives -1 because nothing
			// matched, and digits too large for an int give 0.
			Match match = Regex.Match(info, "^\\d+");
			if (!match.Success)
			{
				return -1;
			}
			int num = 0;
			if (!int.TryParse(match.Groups[0].Value, out num))
			{
				return 0;
			}
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoginRequest(object value, EventArgs vis)
		{
			Func<string, string, bool> q = new Func<string, string, bool>(this.MapInitializer);
			// The track and then the disc box must pass validation, each with its own message,
			// before anything is saved.
			if (!q("trackstr", MusicTagWinApp.Properties.Resources.ReflectInterceptor()))
			{
				return;
			}
			if (!q("discstr", (string)this.FlushMap()))
			{
				return;
			}
			// Saving to several files at once needs the user's confirmation, with the selection
			// count placed in the message.
			if (this._FacadeGetter.SelectedItems.Count > 1 && !MusicTag.Composer.ValueItemComp.ViewAuthentication(string.Format(string.Concat(MusicTagWinApp.Properties.Resources.LoginBridge(), "\n", this.RateRequest()), this._FacadeGetter.SelectedItems.Count)))
			{
				return;
			}
			Dictionary<string, object> strs = new Dictionary<string, object>();
			// Gathers the text of every tag box under its field key as the values to write.
			foreach (KeyValuePair<string, System.Windows.Forms.ComboBox> stringComboBox in this.CalculateInitializer())
			{
				strs.Add(stringComboBox.Key, stringComboBox.Value.Text);
			}
			StateAuthenticationReader.RegistryPool[] registryPoolArray = this.ConnectItem();
			bool? nullable = this.RunItem(registryPoolArray);
			bool valueOrDefault = nullable.GetValueOrDefault();
			// A null result from RunItem cancels the save; otherwise its value is passed on as a
			// flag.
			if (!nullable.HasValue)
			{
				return;
			}
			if (registryPoolArray.Count<StateAuthenticationReader.RegistryPool>() == 1)
			{
				// A single file keeps its own picture list, added only when tag data is loaded.
				if (this._ClassDefinition != null)
				{
					List<SchemaPrinterConsumer.RequestGetterID> requestGetterIDs = this._ClassDefinition["allpicturedata"] as List<SchemaPrinterConsumer.RequestGetterID>;
					strs.Add("allpicturedata", requestGetterIDs);
				}
			}
			else if (registryPoolArray.Count<StateAuthenticationReader.RegistryPool>() <= 1)
			{
				// An empty selection saves nothing.
				return;
			}
			else if (this.issuerDefinition != null)
			{
				// For several files, a non-empty batch picture list is written to all of them;
				// with no batch list, an empty list is passed instead.
				if (this.issuerDefinition.Any<SchemaPrinterConsumer.RequestGetterID>())
				{
					strs.Add("allpicturedata", this.issuerDefinition);
				}
			}
			else
			{
				strs.Add("allpicturedata", new List<SchemaPrinterConsumer.RequestGetterID>());
			}
			MusicTag.Composer.MapItemComp mapItemComp = new MusicTag.Composer.MapItemComp(this.AwakePool());
			this.ForgotRequest(registryPoolArray, mapItemComp, strs, valueOrDefault, this.schemaDefinition);
			mapItemComp.ChangeGetter();
		}
	}
}
