/*
 * Event handlers and helpers for a WinForms tag-editing form. They pick a cover picture from a
 * file, a template dialog or the other selected items, fill the tag combo boxes from a lookup
 * dialog, and remove, preview or save pictures. They also reorder and hide list columns and
 * recompress oversized pictures. Several handlers share form state: definitionMock, whose
 * "allpicturedata" entry holds the current item's picture list; candidateMock, the index into that
 * list; _ErrorMock, the picture list for a multi-selection; and the list view m_ModelItem. Saves
 * follow one order: build a RepositoryConsumerWriter from StartSerializer, hand it to a status
 * routine, then call PopItem on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MusicTag.Descriptors;
using MusicTag.Dispatcher;
using MusicTag.Polices;
using MusicTag.Templates;
using MusicTagWinApp.Common;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Resolver;
using MusicTagWinApp.Web;
using MusicTagWinApp.Writers;
using ColumnHeaderInfo = MusicTagWinApp.Resolver.ImporterResolver.ColumnHeaderInfo;

namespace MusicTag.Rules
{
	internal partial class WrapperAuthenticationRule : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InvokeDispatcher(object v, EventArgs counter)
		{
			_ClientMock.Filter = _PoolMock.GetString("openFileDialog1.PictureFilter");
			_ClientMock.Multiselect = false;
			// Clearing FileName keeps an earlier choice from being offered again.
			_ClientMock.FileName = "";
			if (_ClientMock.ShowDialog() == DialogResult.OK)
			{
				// render is false here, while the lookup path in ComputeDispatcher passes true.
				CreateDispatcher(_ClientMock.FileName, render: false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PushDispatcher(object instance, EventArgs cust)
		{
			// Passing null opens the template dialog with no preset item.
			InsertDispatcher(null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StopDispatcher(object v, EventArgs cust)
		{
			// Picking a picture from other items only makes sense with at least two selected; with
			// one or none the handler does nothing.
			if (m_ModelItem.SelectedItems.Count <= 1)
			{
				return;
			}
			List<string> list = new List<string>();
			foreach (ListViewItem selectedItem in m_ModelItem.SelectedItems)
			{
				// A tag that is not a string is added as a null entry.
				list.Add(selectedItem.Tag as string);
			}
			RecordSingletonTemplate recordSingletonTemplate = new RecordSingletonTemplate();
			recordSingletonTemplate.CancelItem(list);
			if (recordSingletonTemplate.ShowDialog() == DialogResult.OK && recordSingletonTemplate.InvokeItem() != null)
			{
				// The chosen picture is labelled "Front Cover" before CancelDispatcher takes it,
				// so every picture taken this way gets that type.
				recordSingletonTemplate.InvokeItem()._ParserAttribute = "Front Cover";
				CancelDispatcher(recordSingletonTemplate.InvokeItem(), render: false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InsertDispatcher(SOURCE? item)
		{
			// Without a loaded tag dictionary there is nothing to apply a template to, so no
			// dialog is shown.
			if (definitionMock == null)
			{
				return;
			}
			TemplateResolverPolicy templateResolverPolicy = new TemplateResolverPolicy();
			templateResolverPolicy.IncludeAuthentication(QueryStatus());
			templateResolverPolicy.DefineAuthentication(item);
			TemplateResolverPolicy templateResolverPolicy2 = templateResolverPolicy;
			// The resolved path must exist on disk; cancelling or a missing file leaves the
			// picture unchanged.
			if (templateResolverPolicy2.ShowDialog() == DialogResult.OK && File.Exists(templateResolverPolicy2.SortAuthentication().CallResolver()))
			{
				CreateDispatcher(templateResolverPolicy2.SortAuthentication().CallResolver(), render: false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeDispatcher(SOURCE? asset)
		{
			if (definitionMock == null)
			{
				return;
			}
			Instance instance = new Instance();
			instance.QueryAttr(QueryStatus());
			instance.EnableAttr(asset);
			Instance instance2 = instance;
			if (instance2.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			FieldCode fieldCode = instance2.CollectMock();
			Action<ComboBox, object> action = delegate(ComboBox comboBox, object value)
			{
				// A null field value sets the combo text to null, clearing the box.
				comboBox.Text = value?.ToString();
			};
			// The dictionary decides which fields the lookup may overwrite; each field below is
			// copied only when its key maps to true.
			Dictionary<string, bool> dictionary = RegistryPublisherDispatcher.RegisterMock();
			if (dictionary["title"])
			{
				action(factoryMock, fieldCode.Title);
			}
			if (dictionary["artist"])
			{
				action(collectionMock, fieldCode.Artist);
			}
			if (dictionary["album"])
			{
				action(m_FilterMock, fieldCode.Album);
			}
			if (dictionary["year"])
			{
				action(algoMock, fieldCode.IncludeSingleton());
			}
			if (dictionary["trackstr"])
			{
				action(m_ParamsItem, fieldCode.Track);
			}
			if (dictionary["discstr"])
			{
				action(_TokenItem, fieldCode.Disc);
			}
			if (dictionary["genre"])
			{
				action(_MappingMock, fieldCode.DefineSingleton());
			}
			if (dictionary["comment"])
			{
				action(baseMock, fieldCode.Comment);
			}
			if (dictionary["lyrics"])
			{
				// Null-conditional access gives null, and so an empty box, when the result has no
				// lyrics object.
				action(stubMock, fieldCode.ConnectSingleton()?.RemoveProperty());
			}
			// The picture is applied only when a path is set, is not blank and points to an
			// existing file.
			if (dictionary["picture"] && fieldCode.CloneSingleton() != null && !string.IsNullOrWhiteSpace(fieldCode.CloneSingleton().CallResolver()) && File.Exists(fieldCode.CloneSingleton().CallResolver()))
			{
				CreateDispatcher(fieldCode.CloneSingleton().CallResolver(), render: true);
			}
			// When year is allowed but the lookup gave no year, a second pass runs through an
			// AttributeCode built on the serializer. SearchDispatcher runs before
			// ValidateAuthentication.
			if (dictionary["year"] && string.IsNullOrWhiteSpace(fieldCode.IncludeSingleton()))
			{
				AttributeCode attributeCode = new AttributeCode(StartSerializer());
				attributeCode.CloneAuthentication(Resources.InvokePrototype());
				AttributeCode attributeCode2 = attributeCode;
				SearchDispatcher(fieldCode, attributeCode2);
				attributeCode2.ValidateAuthentication();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterDispatcher(object first, EventArgs cust)
		{
			List<InterpreterConsumerWriter.TemplatePublisherMapper> list = VerifyStatus();
			if (list.Any())
			{
				// Removes the picture at candidateMock and resets the index to 0 so it cannot
				// point past the shortened list. Example: three pictures with index 2 removes the
				// third and leaves index 0.
				list.RemoveAt(candidateMock);
				candidateMock = 0;
			}
			else if (_ErrorMock != null)
			{
				// With no pictures in the list, the multi-selection picture list is dropped
				// instead.
				_ErrorMock = null;
			}
			// Runs on both paths so the display matches the changed list.
			ConnectStatus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ChangeDispatcher(object config, EventArgs cust)
		{
			CloneDispatcher(isPreviewing: true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CalcDispatcher(object value, EventArgs connection)
		{
			try
			{
				// Throws if no dictionary is loaded or candidateMock is out of range; the catch
				// below reports that as an error message.
				InterpreterConsumerWriter.TemplatePublisherMapper templatePublisherMapper = (definitionMock["allpicturedata"] as List<InterpreterConsumerWriter.TemplatePublisherMapper>)[candidateMock];
				// Only a picture with a configurationAttribute and positive m_WorkerAttribute and
				// _AdvisorAttribute is written out.
				if (templatePublisherMapper.configurationAttribute != null && templatePublisherMapper.m_WorkerAttribute > 0 && templatePublisherMapper._AdvisorAttribute > 0)
				{
					string text = DispatcherStatusDescriptor.ForgotPublisher(templatePublisherMapper.configurationAttribute, "");
					// A fixed name, "tempcover" plus the extension taken from
					// configurationAttribute, so each preview overwrites the previous temp file.
					string path = DispatcherStatusDescriptor.ListPublisher() + "tempcover" + text;
					File.WriteAllBytes(path, templatePublisherMapper._DecoratorAttribute);
					MapError(path);
				}
			}
			catch (Exception ex)
			{
				DispatcherStatusDescriptor.VerifyAttribute($"{Resources.RegisterPrototype()}, {Resources.StopPrototype()}: {ex.Message}");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PatchDispatcher(object asset, EventArgs map)
		{
			PopDispatcher(calcitem: true, movetoken: true, isres: true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PopDispatcher(bool calcitem, bool movetoken, bool isres, (string val, bool isnew)? cont2 = default((string, bool)?))
		{
			PrintDispatcher(MoveStatus(), calcitem, movetoken, isres, cont2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrintDispatcher(TemplateAuthentication[] ident, bool appendord, bool istemplate, bool isreference2, (string val, bool isnew)? setup3 = default((string, bool)?), bool updatereference4 = false)
		{
			// A writer exists only when istemplate is true. The null-conditional PopItem below
			// then runs only for a writer that was created.
			RepositoryConsumerWriter repositoryConsumerWriter = (istemplate ? new RepositoryConsumerWriter(StartSerializer()) : null);
			ResetStatus(ident, repositoryConsumerWriter, appendord, isreference2, setup3, updatereference4);
			repositoryConsumerWriter?.PopItem();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MoveDispatcher(object last, EventArgs pol)
		{
			// ListStatus and RevertDispatcher run before the writer is built, so FillStatus works
			// on the state they leave.
			ListStatus();
			RevertDispatcher();
			RepositoryConsumerWriter repositoryConsumerWriter = new RepositoryConsumerWriter(StartSerializer());
			FillStatus(repositoryConsumerWriter);
			repositoryConsumerWriter.PopItem();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MapDispatcher()
		{
			foreach (ColumnHeader item in m_ModelItem.Columns)
			{
				ColumnHeaderInfo columnHeaderInfo = item.Tag as ColumnHeaderInfo;
				// Visible columns record their current width. A hidden column (width 0) keeps its
				// stored width, or gets a default from PopPublisher when none was stored, so
				// showing it again does not give a zero-width column.
				if (item.Width > 0)
				{
					columnHeaderInfo.width = item.Width;
				}
				else if (columnHeaderInfo.width == 0)
				{
					columnHeaderInfo.width = DispatcherStatusDescriptor.PopPublisher(100f, false);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CompareDispatcher(object last, EventArgs map)
		{
			// Widths are captured before the dialog so they are not lost when columns are hidden.
			MapDispatcher();
			ImporterResolver importerResolver = new ImporterResolver();
			if (importerResolver.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			int num2 = 0;
			foreach (ListViewItem item in importerResolver.PrintCode())
			{
				ColumnHeaderInfo columnHeaderInfo = item.Tag as ColumnHeaderInfo;
				if (item.Checked)
				{
					// Checked columns get consecutive display indexes in dialog order. An
					// unchecked one records the index it would have had. Example: checked A,
					// unchecked B, checked C gives A=0, B.beforeHideDisplayIndex=1, C=1.
					columnHeaderInfo.displayIndex = num2++;
				}
				else
				{
					columnHeaderInfo.beforeHideDisplayIndex = num2;
				}
				columnHeaderInfo.isShow = item.Checked;
			}
			foreach (ColumnHeaderInfo item2 in ImporterResolver.PatchCode())
			{
				if (!item2.isShow)
				{
					// Hidden columns are numbered after all shown ones; in the example B gets 2.
					item2.displayIndex = num2++;
				}
			}
			foreach (ColumnHeader column in m_ModelItem.Columns)
			{
				ColumnHeaderInfo columnHeaderInfo2 = column.Tag as ColumnHeaderInfo;
				if (columnHeaderInfo2.isShow)
				{
					// Shown columns are restored from tempWidth and hidden ones collapse to width
					// 0.
					column.Width = columnHeaderInfo2.tempWidth;
				}
				else
				{
					column.Width = 0;
				}
				column.DisplayIndex = columnHeaderInfo2.displayIndex;
			}
			ImporterResolver.CreateCode();
			MusicTagWinApp.Properties.Settings.Default.Save();
			m_ModelItem.Refresh();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AwakeDispatcher(List<InterpreterConsumerWriter.TemplatePublisherMapper> value)
		{
			ConsumerThread worker = new ConsumerThread();
			// The limit is set in kilobytes. Zero or a negative value means no limit, because it
			// is replaced by long.MaxValue.
			worker.attrThread = MusicTagWinApp.Properties.Settings.Default.PictureSizeLimitsKB * 1024;
			if (worker.attrThread <= 0L)
			{
				worker.attrThread = long.MaxValue;
			}
			foreach (InterpreterConsumerWriter.TemplatePublisherMapper item in value)
			{
				MockThread mockThread = new MockThread();
				mockThread.methodThread = worker;
				mockThread._ItemThread = item;
				RulesPublisherDispatcher rulesPublisherDispatcher = new RulesPublisherDispatcher();
				rulesPublisherDispatcher.m_ThreadThread = mockThread;
				// The flag starts false for each picture and ends true only when processing below
				// fails.
				rulesPublisherDispatcher.m_ThreadThread._ItemThread.regAttribute = false;
				// The picture is left as is when it is within the size limit, its MIME type is in
				// the FindAttribute list, and the format setting is "AUTO" or the type is
				// image/jpeg. Otherwise it goes through the advisor steps.
				if (rulesPublisherDispatcher.m_ThreadThread._ItemThread._DecoratorAttribute.Length <= rulesPublisherDispatcher.m_ThreadThread.methodThread.attrThread && InterpreterConsumerWriter.FindAttribute().Contains(rulesPublisherDispatcher.m_ThreadThread._ItemThread.configurationAttribute) && (MusicTagWinApp.Properties.Settings.Default.PictureFormatLimits == "AUTO" || !(rulesPublisherDispatcher.m_ThreadThread._ItemThread.configurationAttribute != "image/jpeg")))
				{
					continue;
				}
				rulesPublisherDispatcher._CodeThread = null;
				rulesPublisherDispatcher.m_StatusThread = rulesPublisherDispatcher.UpdateAdvisor;
				rulesPublisherDispatcher.serializerThread = rulesPublisherDispatcher.TestAdvisor;
				rulesPublisherDispatcher.dispatcherThread = rulesPublisherDispatcher.FindAdvisor;
				rulesPublisherDispatcher.authenticationThread = new Func<bool>[11]
				{
					rulesPublisherDispatcher.ExcludeAdvisor,
					rulesPublisherDispatcher.AssetAdvisor,
					rulesPublisherDispatcher.PostAdvisor,
					rulesPublisherDispatcher.ReadAdvisor,
					rulesPublisherDispatcher.RateAdvisor,
					rulesPublisherDispatcher.ReflectAdvisor,
					rulesPublisherDispatcher.CalculateAdvisor,
					rulesPublisherDispatcher.PrepareAdvisor,
					rulesPublisherDispatcher.CancelAdvisor,
					rulesPublisherDispatcher.CreateAdvisor,
					rulesPublisherDispatcher.InvokeAdvisor
				};
				try
				{
					Func<bool> func = rulesPublisherDispatcher.PushAdvisor;
					// A false result from PushAdvisor, or an exception, marks the picture with
					// regAttribute = true.
					rulesPublisherDispatcher.m_ThreadThread._ItemThread.regAttribute = !func();
				}
				catch (Exception ex)
				{
					rulesPublisherDispatcher.m_ThreadThread._ItemThread.regAttribute = true;
					Console.WriteLine("compress picture fail: " + ex.Message);
				}
				finally
				{
					// _CodeThread is set to null before the try, so Dispose runs only on an object
					// the steps created.
					rulesPublisherDispatcher._CodeThread?.Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetDispatcher(string def)
		{
			// Reads only the leading digits: "12/14" gives 12. A value with no leading digit gives
			// -1, and a digit run too large for int, such as "99999999999", gives 0.
			Match match = Regex.Match(def, "^\\d+");
			if (!match.Success)
			{
				return -1;
			}
			if (int.TryParse(match.Groups[0].Value, out var result))
			{
				return result;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetupDispatcher(object spec, EventArgs selection)
		{
			Func<string, string, bool> func = CreateSerializer;
			// Track and disc text are checked before anything else; if either check fails, nothing
			// is saved.
			if (!func("trackstr", Resources.InitPrototype()) || !func("discstr", Resources.IncludePrototype()))
			{
				return;
			}
			// Saving to several items first asks for confirmation and stops if it is declined.
			if (m_ModelItem.SelectedItems.Count > 1 && !DispatcherStatusDescriptor.LoginAttribute((string)DeleteError(Resources.TestPrototype() + "\n" + DefineDispatcher(), WriteError(ConnectError(m_ModelItem)))))
			{
				return;
			}
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			foreach (KeyValuePair<string, ComboBox> item in MoveSerializer())
			{
				dictionary.Add(item.Key, item.Value.Text);
			}
			TemplateAuthentication[] array = MoveStatus();
			// A null result aborts the save. Otherwise its value is passed to ViewDispatcher as
			// the final argument.
			bool? num2 = MapStatus(array);
			bool arg = num2.GetValueOrDefault();
			if (!num2.HasValue)
			{
				return;
			}
			if (Enumerable.Count(array) == 1)
			{
				if (definitionMock != null)
				{
					// For a single item the current picture list is saved, but only when a tag
					// dictionary is loaded.
					List<InterpreterConsumerWriter.TemplatePublisherMapper> value2 = definitionMock["allpicturedata"] as List<InterpreterConsumerWriter.TemplatePublisherMapper>;
					dictionary.Add("allpicturedata", value2);
				}
			}
			else if (Enumerable.Count(array) > 1)
			{
				if (_ErrorMock == null)
				{
					// For several items with no shared picture list, an empty list is sent. A
					// non-empty list is sent as is, and an empty non-null list adds no picture
					// entry.
					dictionary.Add("allpicturedata", new List<InterpreterConsumerWriter.TemplatePublisherMapper>());
				}
				else if (_ErrorMock.Any())
				{
					dictionary.Add("allpicturedata", _ErrorMock);
				}
			}
			else
			{
				// With no items to save, nothing is written.
				return;
			}
			RepositoryConsumerWriter repositoryConsumerWriter = new RepositoryConsumerWriter(StartSerializer());
			ViewDispatcher(array, repositoryConsumerWriter, dictionary, arg);
			repositoryConsumerWriter.PopItem();
		}
	}
}
