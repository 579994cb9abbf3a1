/*
 * Event handlers and lifecycle overrides for a WinForms form built around a list view of files.
 * With several rows selected, the batch handlers ask for confirmation and then run their work
 * inside one RepositoryConsumerWriter, created from StartSerializer() and finished with PopItem().
 * With one row selected, the handlers write stubMock's text or embedded picture bytes next to the
 * source file. OnLoad restores window geometry and sorting from Settings, OnShown loads saved list
 * settings from a binary file, and OnClosing hands an AttributeCode to EnableDispatcher.
 */
namespace MusicTag.Rules {
	using MusicTag.Descriptors;
	using MusicTag.Mappers;
	using MusicTag.Records;
	using MusicTag.Services;
	using MusicTagWinApp;
	using MusicTagWinApp.Attributes;
	using MusicTagWinApp.Common;
	using MusicTagWinApp.Identifiers;
	using MusicTagWinApp.Properties;
	using MusicTagWinApp.Writers;
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Text;
	using System.Windows.Forms;

	partial class WrapperAuthenticationRule {

		/// <summary>
		/// With several rows selected, the selection count is formatted into the confirmation text,
		/// and the items from MoveStatus go to ResetDispatcher under one writer. With exactly one
		/// row, the text is saved to a file whose folder and name come from RoleAttr. With no
		/// selection, nothing happens.
		/// </summary>
		private void DestroyDispatcher(object sender, EventArgs e)
		{
			if (m_ModelItem.SelectedItems.Count > 1)
			{
				if (!DispatcherStatusDescriptor.LoginAttribute(string.Format(Resources.ForgotPrototype() + "\n" + DefineDispatcher(), m_ModelItem.SelectedItems.Count)))
					return;
				var items = MoveStatus();
				var data = new RepositoryConsumerWriter(StartSerializer());
				ResetDispatcher(items, data);
				data.PopItem();
				return;
			}
			if (m_ModelItem.SelectedItems.Count != 1)
				return;
			// Needs a loaded definitionMock whose file still exists on disk, plus non-blank text;
			// otherwise only the ResetPrototype message is shown.
			if (definitionMock == null || !definitionMock.AwakeThread() || !File.Exists(definitionMock.ReflectAttribute()) || string.IsNullOrWhiteSpace(stubMock.Text))
			{
				DispatcherStatusDescriptor.VerifyAttribute(Resources.ResetPrototype());
				return;
			}
			try
			{
				var dlg = new RoleAttr();
				var file = new FileInfo(definitionMock.ReflectAttribute());
				dlg.PostMethod(DispatcherStatusDescriptor.CalculatePublisher(file.FullName));
				dlg.ReflectMethod(DispatcherStatusDescriptor.CancelPublisher(file.FullName, definitionMock));
				var path = dlg.AssetMethod() + "\\" + dlg.RateMethod();
				// A new target is written silently, using the encoding stored in settings. For an
				// existing one, writing happens only after the dialog returns OK, to RateMethod()
				// with the encoding picked in the dialog.
				if (!File.Exists(path))
				{
					File.WriteAllText(path, stubMock.Text, Encoding.GetEncoding(Settings.Default.SaveLrcFileDefaultEncoding));
					DispatcherStatusDescriptor.AddAttribute(string.Format(Resources.GetPrototype(), path));
				}
				else if (dlg.UpdateMethod() == DialogResult.OK)
				{
					File.WriteAllText(dlg.RateMethod(), stubMock.Text, Encoding.GetEncoding(dlg.Encoding));
				}
			}
			catch (Exception ex)
			{
				// Failures are reported as their message instead of escaping the event handler.
				DispatcherStatusDescriptor.VerifyAttribute(ex.Message);
			}
		}

		/// <summary>
		/// Same selection split as DestroyDispatcher; a single row goes to CloneDispatcher(true),
		/// which skips the direct write and opens the save dialog.
		/// </summary>
		private void PublishDispatcher(object sender, EventArgs e)
		{
			if (m_ModelItem.SelectedItems.Count > 1)
			{
				if (!DispatcherStatusDescriptor.LoginAttribute(string.Format(Resources.RevertFacade() + "\n" + DefineDispatcher(), m_ModelItem.SelectedItems.Count)))
					return;
				var items = MoveStatus();
				var data = new RepositoryConsumerWriter(StartSerializer());
				SetDispatcher(items, data);
				data.PopItem();
			}
			else if (m_ModelItem.SelectedItems.Count == 1)
			{
				CloneDispatcher(true);
			}
		}

		/// <summary>
		/// Saves the picture at index candidateMock from the item's "allpicturedata" list. The path
		/// is the item's folder, plus the name from EnableError(SearchError(...)), plus the
		/// extension CheckError returns when given the picture's configurationAttribute and ".jpg".
		/// </summary>
		private void CloneDispatcher(bool calcasset)
		{
			if (definitionMock != null && TestError(definitionMock) && File.Exists(definitionMock.ReflectAttribute())
				&& definitionMock["allpicturedata"] is List<InterpreterConsumerWriter.TemplatePublisherMapper> pictures && candidateMock < pictures.Count)
			{
				try
				{
					var picture = pictures[candidateMock];
					// A null configurationAttribute, or a non-positive m_WorkerAttribute or
					// _AdvisorAttribute, is treated as no usable picture and gets the same message
					// as an item failing the outer checks.
					if (picture.configurationAttribute == null || picture.m_WorkerAttribute <= 0 || picture._AdvisorAttribute <= 0)
					{
						DispatcherStatusDescriptor.VerifyAttribute(Resources.RatePrototype());
						return;
					}
					var dir = Path.GetDirectoryName(definitionMock.ReflectAttribute());
					var name = (string)EnableError(SearchError(definitionMock));
					var path = dir + "\\" + name + (string)CheckError(picture.configurationAttribute, ".jpg");
					// With calcasset false and no file at the path, the bytes are written without
					// asking. Otherwise the dialog opens in the same folder with the same name, so
					// an existing file is only replaced by the user's choice.
					if (!calcasset && !File.Exists(path))
					{
						File.WriteAllBytes(path, picture._DecoratorAttribute);
						DispatcherStatusDescriptor.AddAttribute(Resources.ComparePrototype());
						return;
					}
					var filter = DispatcherStatusDescriptor.UpdatePublisher(picture.configurationAttribute);
					// When no filter is derived, the dialog keeps whatever filter it already had.
					if (!string.IsNullOrWhiteSpace(filter))
						_RefMock.Filter = filter;
					_RefMock.InitialDirectory = dir;
					_RefMock.FileName = name;
					if (_RefMock.ShowDialog() == DialogResult.OK)
						File.WriteAllBytes(_RefMock.FileName, picture._DecoratorAttribute);
				}
				catch (Exception ex)
				{
					DispatcherStatusDescriptor.VerifyAttribute(string.Format("{0}, {1}: {2}", PrintError(), Resources.StopPrototype(), ex.Message));
				}
				// Returning here keeps the final RatePrototype message for items that fail the
				// outer condition.
				return;
			}
			DispatcherStatusDescriptor.VerifyAttribute(Resources.RatePrototype());
		}

		/// <summary>
		/// If the dialog's TestAttr() is false, MapStatus decides whether existing data is
		/// overwritten. A null result cancels the action before any writer is created.
		/// </summary>
		private void AddDispatcher(object sender, EventArgs e)
		{
			var dlg = new ProxyPublisherMapper();
			if (dlg.ShowDialog() != DialogResult.OK)
				return;
			var items = MoveStatus();
			var overwrite = false;
			if (!dlg.TestAttr())
			{
				var result = MapStatus(items);
				if (!result.HasValue)
					return;
				overwrite = result.Value;
			}
			var data = new RepositoryConsumerWriter(StartSerializer());
			dlg.UpdateAttr(items.Select(o => o.FilePath).ToArray(), data, overwrite, PushSerializer);
			data.PopItem();
		}

		/// <summary>
		/// Unlike AddDispatcher, MapStatus is always consulted. OrderMock() picks between passing
		/// plain file paths and passing (FilePath, RetryTrackPath, TrackNum) tuples with
		/// DeleteSerializer()'s settings. Each callback result goes to VisitAdvisor with the same
		/// args array.
		/// </summary>
		private void VerifyDispatcher(object sender, EventArgs e)
		{
			var dlg = new ProcessConsumer();
			if (dlg.ShowDialog() != DialogResult.OK)
				return;
			var items = MoveStatus();
			var overwrite = MapStatus(items);
			if (!overwrite.HasValue)
				return;
			var data = new RepositoryConsumerWriter(StartSerializer());
			if (dlg.OrderMock())
			{
				dlg.FillMock(items.Select(o => o.FilePath).ToArray(), data, overwrite.Value, StopSerializer);
			}
			else
			{
				var args = items.Select(o => (o.FilePath, o.RetryTrackPath, o.TrackNum)).ToArray();
				dlg.IncludeMock(args, data, DeleteSerializer(), r => VisitAdvisor(args, r));
			}
			data.PopItem();
		}

		private void ConnectDispatcher(object sender, EventArgs e)
		{
		}

		private void LoginDispatcher(object sender, EventArgs e)
		{
		}

		private void SelectDispatcher(object sender, EventArgs e)
		{
		}

		private void RemoveDispatcher(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Clicks objectItem programmatically only when the dialog returns OK and
		/// CancelAuthentication() is true.
		/// </summary>
		private void ManageDispatcher(object sender, EventArgs e)
		{
			var dlg = new MessageStatusService();
			if (dlg.ShowDialog() == DialogResult.OK && dlg.CancelAuthentication())
				objectItem.PerformClick();
		}

		private void RestartDispatcher(object sender, EventArgs e)
		{
			// m_RepositoryItem is disabled before PrepareConsumer starts, with InsertSerializer
			// passed as the callback.
			m_RepositoryItem.Enabled = false;
			Role.PrepareConsumer(false, InsertSerializer);
		}

		private void QueryDispatcher(object sender, EventArgs e)
		{
			Process.Start(Role.descriptor);
		}

		private void NewDispatcher(object sender, EventArgs e)
		{
			new Annotation().ShowDialog();
		}

		private void CountDispatcher(object sender, EventArgs e)
		{
			// The checkbox state is persisted immediately, not at close.
			Settings.Default.OverwritePictureboxPicture = advisorItem.Checked;
			Settings.Default.Save();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				// The deserialized geometry can be null, so defaults replace it; a maximized state
				// skips all size and position clamping.
				MainFormPosSizeInfo = JsonConvert.DeserializeObject<FormPosSizeInfo>((string)IncludeError(Settings.Default));
				if (MainFormPosSizeInfo == null)
					MainFormPosSizeInfo = new FormPosSizeInfo();
				if (MainFormPosSizeInfo.Maximized)
				{
					WindowState = FormWindowState.Maximized;
				}
				else
				{
					if (MainFormPosSizeInfo.Size.HasValue)
						Size = MainFormPosSizeInfo.Size.Value;
					if (MainFormPosSizeInfo.Location.HasValue)
						Location = MainFormPosSizeInfo.Location.Value;
					// Clamping example: a working-area width of 1920 gives max.Width 1900, so a
					// window stored at X=2500 moves to X=1900. A width of 10 gives Max(-10,20)=20
					// and then Min(20,10)=10. If the right or bottom edge lands left of or above
					// 20, the window resets to the origin.
					var width = SystemInformation.WorkingArea.Width;
					var height = CloneError().Height;
					var max = new Size(Math.Min(Math.Max(width - 20, 20), width), Math.Min(Math.Max(height - 20, 20), height));
					Size = new Size(Math.Min(Size.Width, width), Math.Min(Size.Height, height));
					if (Location.X > max.Width)
						Location = new Point(max.Width, Location.Y);
					if (Location.Y > max.Height)
						Location = new Point(Location.X, max.Height);
					if (Location.X + Size.Width < 20 || Location.Y + Size.Height < 20)
						Location = new Point(0, 0);
				}
			}
			catch (Exception ex)
			{
				// Failures are only logged, so the form still opens with its designer geometry.
				Console.WriteLine("mainformpossizeinfo fail " + ex.Message);
			}
			try
			{
				// A missing column becomes 0 and SortOrder.None becomes Ascending, so
				// ReadDispatcher and the sorter always get a concrete column and direction.
				SortSetting = JsonConvert.DeserializeObject<PredicateAuthentication.SortSetting>(Settings.Default.SortSetting);
				if (SortSetting == null)
					SortSetting = new PredicateAuthentication.SortSetting();
				if (!SortSetting.Column.HasValue)
					SortSetting.Column = 0;
				if (SortSetting.SortOrder == SortOrder.None)
					SortSetting.SortOrder = SortOrder.Ascending;
				ReadDispatcher(SortSetting.Column, SortSetting.SortOrder);
				m_ModelItem.ListViewItemSorter = new PredicateAuthentication(SortSetting);
				m_ModelItem.Sort();
				// Without stored list settings, a fresh ListViewFileSetting is installed and
				// reset, so later DeleteSerializer() calls return an object.
				if (DeleteSerializer() == null)
				{
					SortSerializer(new ListViewFileSetting());
					DeleteSerializer().ResetListSet();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("sortsetting fail " + ex.Message);
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			managerMock = true;
			// managerMock is set first; GetStatus runs only when m_ClientItem's bottom edge
			// extends past annotationMock's height.
			if (annotationMock.Height < m_ClientItem.Location.Y + m_ClientItem.Height)
				GetStatus();
			m_RepositoryItem.Enabled = false;
			Role.PrepareConsumer(true, ComputeSerializer);
			string error;
			// A non-null string from PushMethod is fatal: m_VisitorMock makes OnClosing skip its
			// save, and the form closes right away.
			if ((error = ProccesorPropertyRecord.PushMethod()) != null)
			{
				m_VisitorMock = true;
				DispatcherStatusDescriptor.VerifyAttribute(string.Format(Resources.ConcatPrototype(), error));
				Close();
				return;
			}
			// With no saved settings file, only WriteStatus(null) runs, and only when
			// SetSerializer() has entries.
			if (!File.Exists(AppSettingData.AppSettingDataPath))
			{
				if (SetSerializer().Any())
					WriteStatus(null);
				return;
			}
			RepositoryConsumerWriter data = null;
			try
			{
				using (var fs = new FileStream(AppSettingData.AppSettingDataPath, FileMode.Open))
				{
					// The saved list settings replace the current ones. Entries from
					// SetSerializer() take priority over rebuilding the list through
					// RevertDispatcher and FillStatus inside a writer.
					var setting = new BinaryFormatter().Deserialize(fs) as AppSettingData;
					SortSerializer(setting.ListViewFileSetting);
					DeleteSerializer().ResetListSet();
					if (SetSerializer().Any())
					{
						WriteStatus(null);
					}
					else
					{
						RevertDispatcher();
						data = new RepositoryConsumerWriter(StartSerializer());
						FillStatus(data);
						data.PopItem();
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("open appsettingdatapath fail " + ex.Message);
				// data is non-null only if the failure came after the writer was created;
				// PrintItem is then called on it in place of PopItem.
				data?.PrintItem();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// ReadSerializer runs even after a startup failure; only the AttributeCode steps below
			// are skipped when m_VisitorMock is set.
			base.OnClosing(e);
			ReadSerializer();
			if (m_VisitorMock)
				return;
			// Steps run in a fixed order: CloneAuthentication with the resource text,
			// FlushAuthentication(true), EnableDispatcher, and ValidateAuthentication last.
			var code = new AttributeCode(StartSerializer());
			code.CloneAuthentication(Resources.ChangeProxy());
			code.FlushAuthentication(true);
			EnableDispatcher(code);
			code.ValidateAuthentication();
		}
	}
}
