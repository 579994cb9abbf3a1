/*
 * Event handlers and helpers for a partial Windows Forms window that edits tags for the tracks
 * selected in the list view `initializerSetter`. Most actions follow the same path: read the
 * selection with `FindService`, confirm batch work with `ErrorService.ListPredicate`, then pass
 * the items to a worker method. That worker call sits between constructing a
 * `ResolverPredicateProducer` from `NewProperty()` and calling its `RevertProduct`, and this order
 * is kept at every call site. The single loaded item in `m_PrinterProduct` is used for per-file
 * work such as field transforms, picture preview and saving lyrics. `RevertTemplate` is static and
 * processes a picture list independently of the form.
 */
#region using
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using MusicTag;
using MusicTag.Exporters;
using MusicTag.Factories;
using MusicTag.Producers;
using MusicTag.Serialization;
using MusicTagWinApp;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Managers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Queues;
using MusicTagWinApp.Shared;
using MusicTagWinApp.Web;
using MusicTagWinApp.Wrappers;
using Newtonsoft.Json;
#endregion

namespace MusicTag.Filters
{
	internal partial class ContextIdentifierFilter : Form
	{
		/// <summary>
		/// Writes the picture at index `_ValueProduct` of the current item's "allpicturedata" list
		/// to a temp file, then opens it. The file is built from the `PatchPredicate` directory,
		/// the fixed "tempcover" name and a suffix derived from the picture's MIME type.
		/// `Process.Start` on a file path opens the file in its associated application. Nothing
		/// happens unless the MIME value is set and both numeric fields are positive. Any failure
		/// is reported through `CalculatePredicate` with the exception message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectTemplate(object instance, EventArgs connection)
		{
			try
			{
				StructCustomer.ExpressionServiceID expressionServiceID = (m_PrinterProduct["allpicturedata"] as List<StructCustomer.ExpressionServiceID>)[_ValueProduct];
				if (expressionServiceID.m_TagIdentifier != null && expressionServiceID.m_DispatcherIdentifier > 0 && expressionServiceID.m_WrapperIdentifier > 0)
				{
					string text = ErrorService.ForgotPredicate(expressionServiceID.m_TagIdentifier, "");
					string text2 = ErrorService.PatchPredicate() + "tempcover" + text;
					File.WriteAllBytes(text2, expressionServiceID.m_AnnotationIdentifier);
					Process.Start(text2);
				}
			}
			catch (Exception ex)
			{
				ErrorService.CalculatePredicate(string.Format("{0}, {1}: {2}", Resources.ViewAttribute(), Resources.ManageAttribute(), ex.Message));
			}
		}

		/// <summary>
		/// Menu handler that runs `PopTemplate` on the current selection with all three options
		/// switched on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ManageTemplate(object init, EventArgs caller)
		{
			PopTemplate(isinstance: true, createreg: true, poolinstall: true);
		}

		/// <summary>
		/// Reads the current selection and forwards it to `AssetTemplate`, always with `allowtask4`
		/// false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PopTemplate(bool isinstance, bool createreg, bool poolinstall, (string temp, bool selecttrue)? pred2 = null)
		{
			IssuerParserFactory[] array = FindService();
			AssetTemplate(array, isinstance, createreg, poolinstall, pred2, allowtask4: false);
		}

		/// <summary>
		/// The producer is created only when `removeres` is true. Otherwise `ResetTemplate`
		/// receives null, and the null-conditional call skips `RevertProduct`.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssetTemplate(IssuerParserFactory[] setup, bool countb, bool removeres, bool task2close, (string temp, bool selecttrue)? info3 = null, bool allowtask4 = false)
		{
			ResolverPredicateProducer resolverPredicateProducer = (removeres ? new ResolverPredicateProducer(NewProperty()) : null);
			ResetTemplate(setup, resolverPredicateProducer, countb, task2close, info3, allowtask4);
			resolverPredicateProducer?.RevertProduct();
		}

		/// <summary>
		/// Runs `SelectTemplate` and then `DisableError` before `DefineTemplate`, which runs
		/// between constructing the producer and calling its `RevertProduct`.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountTemplate(object asset, EventArgs reg)
		{
			SelectTemplate();
			DisableError();
			ResolverPredicateProducer resolverPredicateProducer = new ResolverPredicateProducer(NewProperty());
			DefineTemplate(resolverPredicateProducer);
			resolverPredicateProducer.RevertProduct();
		}

		/// <summary>
		/// Copies each column's current on-screen width into its `ColumnHeaderInfo` before the
		/// column dialog opens. A width of 0 is treated as a hidden column, so the stored width is
		/// kept. If nothing has been stored yet, it falls back to 100.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ViewTemplate()
		{
			foreach (ColumnHeader column in initializerSetter.Columns)
			{
				RuleWrapper.ColumnHeaderInfo columnHeaderInfo = column.Tag as RuleWrapper.ColumnHeaderInfo;
				if (column.Width > 0)
				{
					columnHeaderInfo.width = column.Width;
				}
				else if (columnHeaderInfo.width == 0)
				{
					columnHeaderInfo.width = 100;
				}
			}
		}

		/// <summary>
		/// Shows the column chooser and applies its result to `initializerSetter`. In dialog order,
		/// each checked entry gets the next display index. Each unchecked entry records, as
		/// `beforeHideDisplayIndex`, the index it would have taken. For example, with A checked, B
		/// unchecked and C checked: A=0, B records 1, and C=1. The second loop then places every
		/// hidden column after all shown ones, so B becomes 2. Shown columns get their `tempWidth`
		/// and hidden ones width 0. The layout is then persisted through `QueryCustomer` and
		/// `Settings.Default.Save()`.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FindTemplate(object reference, EventArgs connection)
		{
			ViewTemplate();
			RuleWrapper ruleWrapper = new RuleWrapper();
			if (ruleWrapper.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			int num = 0;
			foreach (ListViewItem column in ruleWrapper.RevertCustomer())
			{
				RuleWrapper.ColumnHeaderInfo columnHeaderInfo = column.Tag as RuleWrapper.ColumnHeaderInfo;
				if (column.Checked)
				{
					columnHeaderInfo.displayIndex = num++;
				}
				else
				{
					columnHeaderInfo.beforeHideDisplayIndex = num;
				}
				columnHeaderInfo.isShow = column.Checked;
			}
			foreach (RuleWrapper.ColumnHeaderInfo item in RuleWrapper.ViewCustomer())
			{
				if (!item.isShow)
				{
					item.displayIndex = num++;
				}
			}
			foreach (ColumnHeader column2 in initializerSetter.Columns)
			{
				RuleWrapper.ColumnHeaderInfo columnHeaderInfo2 = column2.Tag as RuleWrapper.ColumnHeaderInfo;
				if (columnHeaderInfo2.isShow)
				{
					column2.Width = columnHeaderInfo2.tempWidth;
				}
				else
				{
					column2.Width = 0;
				}
				column2.DisplayIndex = columnHeaderInfo2.displayIndex;
			}
			RuleWrapper.QueryCustomer();
			Settings.Default.Save();
			initializerSetter.Refresh();
		}

		/// <summary>
		/// Checks each picture against the size and format settings and processes the ones that
		/// fail. The `configIdentifier` flag is cleared first, so pictures that pass keep it false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RevertTemplate(List<StructCustomer.ExpressionServiceID> var1)
		{
			QueueTemplateDic queueTemplateDic = new QueueTemplateDic();
			// The setting is in kilobytes, so 200 becomes 204800 bytes. A value of zero or less
			// means no size limit.
			queueTemplateDic.m_ExporterParser = Settings.Default.PictureSizeLimitsKB * 1024;
			if (queueTemplateDic.m_ExporterParser <= 0)
			{
				queueTemplateDic.m_ExporterParser = long.MaxValue;
			}
			foreach (StructCustomer.ExpressionServiceID item in var1)
			{
				CodeParser codeParser = new CodeParser();
				codeParser._ProducerParser = queueTemplateDic;
				codeParser._ServerParser = item;
				BridgeParser bridgeParser = new BridgeParser();
				bridgeParser._MerchantParser = codeParser;
				bridgeParser._MerchantParser._ServerParser.configIdentifier = false;
				// A picture is left untouched when all three hold: its size is within the limit,
				// its MIME type is in `ResolveIdentifier()`, and either the format setting is
				// "AUTO" or the type is "image/jpeg".
				if (bridgeParser._MerchantParser._ServerParser.m_AnnotationIdentifier.Length <= bridgeParser._MerchantParser._ProducerParser.m_ExporterParser && StructCustomer.ResolveIdentifier().Contains(bridgeParser._MerchantParser._ServerParser.m_TagIdentifier) && (Settings.Default.PictureFormatLimits == "AUTO" || !(bridgeParser._MerchantParser._ServerParser.m_TagIdentifier != "image/jpeg")))
				{
					continue;
				}
				bridgeParser._InterceptorParser = null;
				bridgeParser.m_ContextParser = bridgeParser.ExcludeProxy;
				bridgeParser.m_SingletonParser = bridgeParser.SetupProxy;
				bridgeParser.collectionParser = bridgeParser.DeleteProxy;
				// These eleven delegates are wired into the `BridgeParser` before `LogoutProxy`
				// runs. They are stored in the order given here.
				bridgeParser._TestsParser = new Func<bool>[11]
				{
					bridgeParser.UpdateProxy,
					bridgeParser.PrintProxy,
					bridgeParser.TestProxy,
					bridgeParser.VerifyProxy,
					bridgeParser.SortProxy,
					bridgeParser.InvokeProxy,
					bridgeParser.RateProxy,
					bridgeParser.AwakeProxy,
					bridgeParser.RemoveProxy,
					bridgeParser.VisitProxy,
					bridgeParser.PushProxy
				};
				try
				{
					// `configIdentifier` ends up true when `LogoutProxy` returns false or throws.
					// A throw is also written to the console. The `finally` block disposes
					// `_InterceptorParser` if the run assigned one.
					Func<bool> func = new Func<bool>(bridgeParser.LogoutProxy);
					bridgeParser._MerchantParser._ServerParser.configIdentifier = !func();
				}
				catch (Exception ex)
				{
					bridgeParser._MerchantParser._ServerParser.configIdentifier = true;
					Console.WriteLine("compress picture fail: " + ex.Message);
				}
				finally
				{
					bridgeParser._InterceptorParser?.Dispose();
				}
			}
		}

		/// <summary>
		/// Parses the leading digits of `config`. It returns -1 when the text does not start with a
		/// digit, and 0 when the digits do not fit in an int. For example, "12/15" gives 12, "abc"
		/// gives -1, and "99999999999" gives 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int RegisterError(string config)
		{
			Match match = Regex.Match(config, "^\\d+");
			if (!match.Success)
			{
				return -1;
			}
			if (!int.TryParse(match.Groups[0].Value, out var result))
			{
				return 0;
			}
			return result;
		}

		/// <summary>
		/// Applies the values from every field combo box to the selection. It stops early if either
		/// the track or the disc field fails `RemoveError`. With more than one selected item, the
		/// user must also confirm.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestartError(object def, EventArgs ord)
		{
			Func<string, string, bool> func = RemoveError;
			if (!func("trackstr", Resources.CalculateAdvisor()) || !func("discstr", Resources.EnableAdvisor()))
			{
				return;
			}
			if (initializerSetter.SelectedItems.Count > 1 && !ErrorService.ListPredicate(string.Format(Resources.PushAttribute() + "\n" + InitError(), initializerSetter.SelectedItems.Count)))
			{
				return;
			}
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			foreach (KeyValuePair<string, ComboBox> item in PublishError())
			{
				dictionary.Add(item.Key, item.Value.Text);
			}
			IssuerParserFactory[] array = FindService();
			// For exactly one item, the edited picture list of the loaded item is sent. For
			// several items, `mockProduct` is sent only if it is non-empty. A non-null empty list
			// leaves the key out, and a null list sends an empty list. With nothing selected, the
			// method returns without applying anything.
			if (array.Count() == 1)
			{
				if (m_PrinterProduct != null)
				{
					List<StructCustomer.ExpressionServiceID> value = m_PrinterProduct["allpicturedata"] as List<StructCustomer.ExpressionServiceID>;
					dictionary.Add("allpicturedata", value);
				}
			}
			else
			{
				if (array.Count() <= 1)
				{
					return;
				}
				if (mockProduct != null)
				{
					if (mockProduct.Any())
					{
						dictionary.Add("allpicturedata", mockProduct);
					}
				}
				else
				{
					dictionary.Add("allpicturedata", new List<StructCustomer.ExpressionServiceID>());
				}
			}
			ResolverPredicateProducer resolverPredicateProducer = new ResolverPredicateProducer(NewProperty());
			NewError(array, resolverPredicateProducer, dictionary);
			resolverPredicateProducer.RevertProduct();
		}

		/// <summary>
		/// Offers to process one of two pending lists in `HelperCustomerContainer`, checking
		/// `ValidateCustomer` first. When both lists are empty, the two related controls are
		/// disabled instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InterruptError(object spec, EventArgs result)
		{
			if (HelperCustomerContainer.ValidateCustomer().Any())
			{
				if (!ErrorService.ListPredicate(string.Format(Resources.RunAttribute() + "\n" + HelperCustomerContainer.NewCustomer(), HelperCustomerContainer.ValidateCustomer().Count)))
				{
					return;
				}
				ResolverPredicateProducer resolverPredicateProducer = new ResolverPredicateProducer(NewProperty());
				InsertError(resolverPredicateProducer);
				resolverPredicateProducer.RevertProduct();
			}
			else if (HelperCustomerContainer.ResetCustomer.Any())
			{
				if (!ErrorService.ListPredicate(string.Format(Resources.PatchAttribute() + "\n" + HelperCustomerContainer.CreateCustomer(), HelperCustomerContainer.ResetCustomer.Count)))
				{
					return;
				}
				ResolverPredicateProducer resolverPredicateProducer2 = new ResolverPredicateProducer(NewProperty());
				CreateError(resolverPredicateProducer2);
				resolverPredicateProducer2.RevertProduct();
			}
			else
			{
				m_AdapterSetter.Enabled = false;
				_AccountSetter.Enabled = false;
			}
		}

		/// <summary>
		/// The next five handlers each pass a fixed menu resource key to `ValidateError`. That key
		/// both labels the confirmation and selects the lyrics operation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SelectError(object var1, EventArgs result)
		{
			ValidateError("menuStrip1.Batch.ReformatTimetag");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FlushError(object ident, EventArgs selection)
		{
			ValidateError("menuStrip1.Batch.RemoveTimetag");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GetError(object config, EventArgs selection)
		{
			ValidateError("menuStrip1.Batch.DeleteLinesOfBlankText");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InstantiateError(object item, EventArgs visitor)
		{
			ValidateError("menuStrip1.Batch.DeleteHeadTags");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SearchError(object spec, EventArgs pred)
		{
			ValidateError("menuStrip1.Batch.ImportLrcFile");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DefineError(object setup, EventArgs reg)
		{
			if (ErrorService.ListPredicate(string.Format(Resources.TestAttribute() + "\n" + InitError(), initializerSetter.SelectedItems.Count)))
			{
				IssuerParserFactory[] array = FindService();
				ResolverPredicateProducer resolverPredicateProducer = new ResolverPredicateProducer(NewProperty());
				EnableError(array, resolverPredicateProducer);
				resolverPredicateProducer.RevertProduct();
			}
		}

		/// <summary>
		/// Builds the confirmation text listing the selected items' names, one per line. It stops
		/// at ten names: with 12 selected, ten names are followed by "...".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string InitError()
		{
			StringBuilder stringBuilder = new StringBuilder();
			int num = 0;
			foreach (ListViewItem selectedItem in initializerSetter.SelectedItems)
			{
				if (num >= 10)
				{
					stringBuilder.Append("...");
					break;
				}
				stringBuilder.Append(selectedItem.Text + "\n");
				num++;
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Does nothing when no item is selected or the user declines. The confirmation shows the
		/// localized name of `spec`, which comes from `_ObjectProduct`. `spec` is then passed to
		/// `NewError` under the "lyrics_handle" key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateError(string spec)
		{
			int count = initializerSetter.SelectedItems.Count;
			if (count == 0 || !ErrorService.ListPredicate(string.Format(Resources.PushAttribute() + "(" + _ObjectProduct.GetString(spec) + ")\n" + InitError(), count)))
			{
				return;
			}
			Dictionary<string, object> valueMap = new Dictionary<string, object> { { "lyrics_handle", spec } };
			ResolverPredicateProducer resolverPredicateProducer = new ResolverPredicateProducer(NewProperty());
			NewError(FindService(), resolverPredicateProducer, valueMap);
			resolverPredicateProducer.RevertProduct();
		}

		/// <summary>
		/// Handler for a per-field button, whose `Tag` holds the field key. The dialog is seeded
		/// with the loaded item and that field's current combo text. On OK, `RestartIdentifier`
		/// computes the new text using the `ManageIdentifier` entry chosen in the dialog. The
		/// handler requires a loaded item for which `PublishParser()` returns true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeError(object init, EventArgs selection)
		{
			if (m_PrinterProduct == null || !m_PrinterProduct.PublishParser())
			{
				return;
			}
			string text = (string)(init as Button).Tag;
			ReaderConfiguration readerConfiguration = new ReaderConfiguration();
			readerConfiguration.RateCustomer(m_PrinterProduct);
			readerConfiguration.VisitCustomer(new string[1] { text });
			readerConfiguration.PatchCustomer(new string[1] { PublishError()[text].Text });
			ReaderConfiguration readerConfiguration2 = readerConfiguration;
			if (readerConfiguration2.ShowDialog() == DialogResult.OK)
			{
				PublishError()[text].Text = m_PrinterProduct.RestartIdentifier(text, ProductService.ManageIdentifier()[readerConfiguration2.RunCustomer()], PublishError()[text].Text);
			}
		}

		/// <summary>
		/// Same flow as `ComputeError`, but covering these ten fixed fields at once. Initial values
		/// come from `VisitError`, and on OK the chosen entry is applied to each field in turn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CloneError(object v, EventArgs connection)
		{
			if (m_PrinterProduct == null || !m_PrinterProduct.PublishParser())
			{
				return;
			}
			string[] array = new string[10] { "title", "artist", "album", "year", "genre", "albumartist", "composer", "lyricist", "comment", "lyrics" };
			ReaderConfiguration readerConfiguration = new ReaderConfiguration();
			readerConfiguration.RateCustomer(m_PrinterProduct);
			readerConfiguration.VisitCustomer(array);
			readerConfiguration.PatchCustomer(Enumerable.Select(array, new Func<string, string>(VisitError)).ToArray());
			ReaderConfiguration readerConfiguration2 = readerConfiguration;
			if (readerConfiguration2.ShowDialog() == DialogResult.OK)
			{
				string[] array2 = array;
				foreach (string text in array2)
				{
					PublishError()[text].Text = m_PrinterProduct.RestartIdentifier(text, ProductService.ManageIdentifier()[readerConfiguration2.RunCustomer()], PublishError()[text].Text);
				}
			}
		}

		/// <summary>
		/// Opens a dialog seeded with `PrintIdentifier()` of the loaded item. On OK, a
		/// `TagReponseManager` holding this form and the dialog's result is registered as the
		/// callback for `PostCustomer`.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CustomizeError(object info, EventArgs map)
		{
			if (m_PrinterProduct == null)
			{
				return;
			}
			MessageReponse messageReponse = new MessageReponse();
			messageReponse.ConcatSetter(m_PrinterProduct.PrintIdentifier());
			MessageReponse messageReponse2 = messageReponse;
			if (messageReponse2.ShowDialog() == DialogResult.OK)
			{
				TagReponseManager tagReponseManager = new TagReponseManager();
				tagReponseManager.m_ResolverIdentifier = this;
				tagReponseManager._ProccesorIdentifier = messageReponse2.CompareSetter();
				MethodParserFactory.PostCustomer(HelperCustomerContainer.m_UtilsConfiguration, new Action<string>(tagReponseManager.ValidateWorker));
			}
		}

		/// <summary>
		/// These three handlers take the `SOURCE` value from the `Tag` of the menu item that fired
		/// them. They pass null when the sender is not a menu item or its `Tag` is empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CalculateError(object instance, EventArgs selection)
		{
			object obj = null;
			if (instance is ToolStripMenuItem)
			{
				obj = (instance as ToolStripMenuItem).Tag;
			}
			if (obj != null)
			{
				QueryTemplate((SOURCE)obj);
			}
			else
			{
				QueryTemplate(null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OrderError(object value, EventArgs token)
		{
			object obj = null;
			if (value is ToolStripMenuItem)
			{
				obj = (value as ToolStripMenuItem).Tag;
			}
			if (obj != null)
			{
				ResolveTemplate((SOURCE)obj);
			}
			else
			{
				ResolveTemplate(null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ListError(object instance, EventArgs connection)
		{
			object obj = null;
			if (instance is ToolStripMenuItem)
			{
				obj = (instance as ToolStripMenuItem).Tag;
			}
			if (obj != null)
			{
				SetTemplate((SOURCE)obj);
			}
			else
			{
				SetTemplate(null);
			}
		}

		/// <summary>
		/// With several items selected and confirmed, the batch runs through `ConnectError`. If the
		/// user declines, the count is still not 1, so nothing happens. With exactly one item, the
		/// current lyrics text is saved next to the loaded file. This requires that the file exists
		/// and the lyrics box is not blank; otherwise a message is shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MoveError(object spec, EventArgs token)
		{
			if (initializerSetter.SelectedItems.Count > 1 && ErrorService.ListPredicate(string.Format(Resources.RemoveAttribute() + "\n" + InitError(), initializerSetter.SelectedItems.Count)))
			{
				IssuerParserFactory[] array = FindService();
				ResolverPredicateProducer resolverPredicateProducer = new ResolverPredicateProducer(NewProperty());
				ConnectError(array, resolverPredicateProducer);
				resolverPredicateProducer.RevertProduct();
			}
			else
			{
				if (initializerSetter.SelectedItems.Count != 1)
				{
					return;
				}
				if (m_PrinterProduct == null || !m_PrinterProduct.PublishParser() || !File.Exists(m_PrinterProduct.PrintIdentifier()) || string.IsNullOrWhiteSpace(m_DicProduct.Text))
				{
					ErrorService.CalculatePredicate(Resources.ListAdvisor());
					return;
				}
				try
				{
					RefServiceID refServiceID = new RefServiceID();
					FileInfo fileInfo = new FileInfo(m_PrinterProduct.PrintIdentifier());
					refServiceID.LogoutSetter(ErrorService.TestPredicate(fileInfo.FullName));
					refServiceID.RunSetter(ErrorService.SortPredicate(fileInfo.FullName, m_PrinterProduct));
					// The target path joins the folder and the name returned by `RefServiceID`. A
					// new file is written in the default lyrics encoding, and a notice is shown.
					// If the file already exists, the `RefServiceID` dialog decides whether to
					// write and which encoding to use.
					string text = refServiceID.PushSetter() + "\\" + refServiceID.CancelSetter();
					if (!File.Exists(text))
					{
						File.WriteAllText(text, m_DicProduct.Text, Encoding.GetEncoding(Settings.Default.SaveLrcFileDefaultEncoding));
						ErrorService.CustomizePredicate(string.Format(Resources.SearchAdvisor(), text));
					}
					else if (refServiceID.RateSetter() == DialogResult.OK)
					{
						File.WriteAllText(refServiceID.CancelSetter(), m_DicProduct.Text, Encoding.GetEncoding(refServiceID.Encoding));
					}
				}
				catch (Exception ex)
				{
					ErrorService.CalculatePredicate(ex.Message);
				}
			}
		}

		/// <summary>
		/// Several selected and confirmed runs `ResetError` over the batch. A declined
		/// multi-selection does nothing, and a single item goes to `ReflectError(true)`.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CalcError(object v, EventArgs result)
		{
			if (initializerSetter.SelectedItems.Count > 1 && ErrorService.ListPredicate(string.Format(Resources.SortAttribute() + "\n" + InitError(), initializerSetter.SelectedItems.Count)))
			{
				IssuerParserFactory[] array = FindService();
				ResolverPredicateProducer resolverPredicateProducer = new ResolverPredicateProducer(NewProperty());
				ResetError(array, resolverPredicateProducer);
				resolverPredicateProducer.RevertProduct();
			}
			else if (initializerSetter.SelectedItems.Count == 1)
			{
				ReflectError(true);
			}
		}
	}
}
