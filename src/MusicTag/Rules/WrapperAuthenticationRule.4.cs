/*
 * Event handlers for a WinForms form whose list view, m_ModelItem, holds one row per file: bulk
 * selection changes, removal of selected rows while keeping running totals in control Tags, file
 * drag-and-drop, column sorting with native header arrows, and a cover-image context menu. The
 * selection handlers all go through RevertStatus, which unhooks LogoutStatus while it changes many
 * rows, then rehooks it and refreshes dependent UI once. Most handlers that touch many rows wrap
 * the work in BeginUpdate/EndUpdate so the list redraws once. Cover files enter through
 * CreateDispatcher, which reads the bytes and passes them to CancelDispatcher to append to the
 * current cover list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using MusicTag.Consumers;
using MusicTag.Polices;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Writers;

namespace MusicTag.Rules
{
	internal partial class WrapperAuthenticationRule : Form
	{
		/// <summary>
		/// Applies a bulk selection mode to every row: 0 calls InsertError(row, true), 1 deselects,
		/// 2 sets Selected to the negation of GetError; other values leave rows as they are.
		/// BeforeRevertComboBox and AfterRevertComboBox bracket the whole change, and
		/// selectionclose is passed on to DisableStatus.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RevertStatus(int v_count, bool selectionclose)
		{
			PoolResolverPolicy.SelectMethod(MoveSerializer().Values, BeforeRevertComboBox);
			m_ModelItem.Focus();

			// Unhooked so that per-row selection changes do not run LogoutStatus once per row; it
			// is run by hand once the loop is done.
			m_ModelItem.ItemSelectionChanged -= LogoutStatus;
			foreach (var delegates in AwakeSerializer)
			{
				AwakeError(MoveSerializer()[delegates.Key], delegates.Value.Item2);
			}
			PoolResolverPolicy.SelectMethod(MoveSerializer(), CancelSerializer);

			foreach (ListViewItem item in m_ModelItem.Items)
			{
				var selection = new SchemaItemAttribute();
				selection.valAuthentication = this;
				selection._RegistryAuthentication = item;
				switch (v_count)
				{
					case 0:
						InsertError(selection._RegistryAuthentication, true);
						break;

					case 1:
						selection._RegistryAuthentication.Selected = false;
						break;

					case 2:
						selection._RegistryAuthentication.Selected = !GetError(selection._RegistryAuthentication);
						break;
				}

				// Each row that ends up selected is handed to RunAdvisor for every entry of
				// GetSerializer.
				if (selection._RegistryAuthentication.Selected)
				{
					PoolResolverPolicy.SelectMethod(GetSerializer(), selection.RunAdvisor);
				}
			}

			// Rehooked before the refresh below so later user clicks reach LogoutStatus again.
			m_ModelItem.ItemSelectionChanged += LogoutStatus;
			foreach (var delegates in AwakeSerializer)
			{
				ResolveError(MoveSerializer()[delegates.Key], delegates.Value.Item2);
			}

			// With exactly one selected row the single-selection handler is called directly,
			// because its events were missed while unhooked; otherwise the multi or empty state is
			// shown through DisableStatus and VisitStatus.
			if (m_ModelItem.SelectedItems.Count == 1)
			{
				if (selectionclose)
					DisableStatus(true);

				LogoutStatus(null, null);
			}
			else
			{
				DisableStatus(!selectionclose);
				VisitStatus();
			}

			CustomizeStatus();
			PoolResolverPolicy.SelectMethod(MoveSerializer().Values, AfterRevertComboBox);
		}

		/// <summary>
		/// Looks the column up by its key in the header collection and returns that cell's text.
		/// Blank text gives "", and the "lyrics" column turns any non-blank text into "Y", so a
		/// lyric "la la" gives "Y" while a title "Song" gives "Song".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string RunDispatcher(ListViewItem first, string cfg)
		{
			int subindex = ((ListView.ColumnHeaderCollection)VisitError(m_ModelItem))[cfg].Index;
			var val = first.SubItems[subindex].Text;
			if (string.IsNullOrWhiteSpace(val))
			{
				return "";
			}

			if (cfg == "lyrics")
			{
				return "Y";
			}

			return val;
		}

		/// <summary>
		/// Select-all: with several rows mode 0 is applied to each row, a single row is selected
		/// directly, and an empty list is left alone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CallDispatcher(global::System.Object asset, global::System.EventArgs ivk)
		{
			m_ModelItem.BeginUpdate();
			if (m_ModelItem.Items.Count > 1)
			{
				RevertStatus(0, false);
			}
			else if (m_ModelItem.Items.Count == 1)
			{
				m_ModelItem.Items[0].Selected = true;
			}
			m_ModelItem.EndUpdate();
		}

		/// <summary>
		/// Clears the selection through mode 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectDispatcher(global::System.Object item, global::System.EventArgs second)
		{
			m_ModelItem.BeginUpdate();
			RevertStatus(1, false);
			m_ModelItem.EndUpdate();
		}

		/// <summary>
		/// Inverts the selection. For example, with 5 rows and 4 selected, the result is that only
		/// the fifth row is selected; any other count falls back to mode 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ForgotDispatcher(global::System.Object i, global::System.EventArgs cust)
		{
			m_ModelItem.BeginUpdate();

			int count = 0;
			ListViewItem setted = null;
			foreach (ListViewItem item in m_ModelItem.Items)
			{
				if (item.Selected)
					continue;

				setted = item;
				// Counting stops at 2 because only the case of exactly one unselected row matters;
				// the selection is cleared and that row is selected directly.
				if ((count = (count + 1)) > 1)
					break;
			}

			if (count == 1)
			{
				RevertStatus(1, false);
				// Done after RevertStatus has rehooked LogoutStatus, so this change reaches the
				// handler like a user click.
				setted.Selected = true;
			}
			else
				RevertStatus(2, false);

			m_ModelItem.EndUpdate();
		}

		/// <summary>
		/// Removes the selected rows and subtracts each row's two ViewStatus values from both
		/// (long, long) totals kept in writerItem.Tag and m_AdapterItem.Tag; a Tag that holds no
		/// such tuple starts from (0, 0). For example, a total of (10, 5000) minus a row of (1,
		/// 1200) gives (9, 3800).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateDispatcher(global::System.Object setup, global::System.EventArgs pred)
		{
			(long, long) info = ExcludeSpecification(writerItem) is ValueTuple<long, long> total ? total : (0L, 0L);
			(long, long) ord = m_AdapterItem.Tag is ValueTuple<long, long> shown ? shown : (0L, 0L);

			m_ModelItem.BeginUpdate();
			bool deleteMode = DeleteSerializer().IsAnyFileMode();
			foreach (ListViewItem item4 in (ListView.SelectedListViewItemCollection)ConnectError(m_ModelItem))
			{
				ViewStatus(item4, out long idle, out long idle2);
				info.Item1 -= idle;
				info.Item2 -= idle2;
				ord.Item1 -= idle;
				ord.Item2 -= idle2;
				item4.Remove();
				// Only in any-file mode is the row's Tag path also dropped from the
				// DeleteSerializer file set.
				if (!deleteMode) continue;

				DeleteSerializer().RemoveForAnyFile(item4.Tag as string);
			}
			// Drops every InterruptSerializer entry whose ListViewItem still reports Selected.
			InterruptSerializer.RemoveAll(delegate ((ListViewItem, bool) l)
			{
				return l.Item1.Selected;
			}
			);
			// The tuples are value types, so the changed copies must be written back to the Tags.
			writerItem.Tag = info;
			m_AdapterItem.Tag = ord;
			DefineStatus();
			m_ModelItem.EndUpdate();
		}

		/// <summary>
		/// Asks for confirmation with the selected-row count formatted into the message and stops
		/// if it is declined; otherwise it runs StartDispatcher over the MoveStatus items, then
		/// calls PopItem on the writer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TestDispatcher(global::System.Object def, global::System.EventArgs caller)
		{
			if (!MusicTag.Descriptors.DispatcherStatusDescriptor.LoginAttribute(string.Format(Resources.CallPrototype() + "\n" + DefineDispatcher(), m_ModelItem.SelectedItems.Count)))
			{
				return;
			}

			TemplateAuthentication[] items = MoveStatus();
			RepositoryConsumerWriter writer = new RepositoryConsumerWriter(StartSerializer());
			StartDispatcher(items, writer);
			writer.PopItem();
		}

		/// <summary>
		/// Drop handler: if any-file mode is not already on, ListStatus runs first. The mode is
		/// then switched from directory to any-file before the dropped paths go to IncludeStatus.
		/// Any exception is only written to the console.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FindDispatcher(global::System.Object asset, global::System.Windows.Forms.DragEventArgs cont)
		{
			try
			{
				if (!DeleteSerializer().IsAnyFileMode())
				{
					ListStatus();
				}

				global::System.String[] names = cont.Data.GetData(global::System.Windows.Forms.DataFormats.FileDrop, true) as global::System.String[];
				RepositoryConsumerWriter writer = new RepositoryConsumerWriter(StartSerializer());
				DeleteSerializer().DisableForDir();
				DeleteSerializer().EnableForAnyFile();
				RevertDispatcher();
				IncludeStatus(names, writer);
				writer.PopItem();
			}
			catch (Exception e2)
			{
				Console.WriteLine("dropdrop error:" + e2.Message);
			}
		}

		/// <summary>
		/// Accepts a drag as Copy only when it carries a file list, so other data cannot be
		/// dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExcludeDispatcher(global::System.Object item, global::System.Windows.Forms.DragEventArgs caller)
		{
			caller.Effect = caller.Data.GetDataPresent(global::System.Windows.Forms.DataFormats.FileDrop) ? global::System.Windows.Forms.DragDropEffects.Copy : global::System.Windows.Forms.DragDropEffects.None;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssetDispatcher(global::System.Object task, global::System.EventArgs reg)
		{
		}

		/// <summary>
		/// Column click: the order becomes descending only when the same column is clicked again
		/// while it is sorted and ViewError does not report descending. Every other case, including
		/// a new column, restarts at ascending.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PostDispatcher(global::System.Object spec, global::System.Windows.Forms.ColumnClickEventArgs ivk)
		{
			int? val = SortSetting.Column;

			// same column: toggle the sort order
			if (val == ivk.Column && SortSetting.SortOrder != SortOrder.None && ViewError(SortSetting) != SortOrder.Descending)
			{
				SortSetting.SortOrder = SortOrder.Descending;
			}
			else
			{
				SortSetting.SortOrder = SortOrder.Ascending;
			}

			ReadDispatcher(ivk.Column, SortSetting.SortOrder);

			// clear the arrow of the previous column
			val = SortSetting.Column;
			// Clears the arrow on the previously sorted column so only one header shows an arrow.
			if (val.HasValue && val != ivk.Column)
			{
				ReadDispatcher(SortSetting.Column, SortOrder.None);
			}

			SortSetting.Column = ivk.Column;
			// A new comparer is built from the updated SortSetting before Sort runs.
			CountError(m_ModelItem, new PredicateAuthentication(SortSetting));
			m_ModelItem.Sort();
		}

		/// <summary>
		/// Sets the sort arrow of one column header through native header messages; a null column
		/// does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadDispatcher(int? setup, SortOrder reg)
		{
			const int LVM_GETHEADER = 0x101F;
			const int HDM_GETITEM = 0x120B;
			const int HDM_SETITEM = 0x120C;
			const int HDI_FORMAT = 0x0004;
			const int HDF_SORTDOWN = 0x0200;
			const int HDF_SORTUP = 0x0400;

			if (!setup.HasValue)
			{
				return;
			}

			IntPtr handle = SetterDispatcherConsumer.VerifyPublisher(m_ModelItem.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

			SetterDispatcherConsumer.AttributeStatusDescriptor _fileTag = default;

			// The column index travels as the message's wParam.
			IntPtr ptm = new IntPtr(setup.Value);
			_fileTag._CreatorAttribute = HDI_FORMAT;

			// Reads the current format flags first (only the format field is requested) so that
			// bits other than the two arrow flags are kept when the item is written back.
			SetterDispatcherConsumer.LoginPublisher(handle, HDM_GETITEM, ptm, ref _fileTag);

			#region NORMAL SORT
			switch (reg)
			{
				case SortOrder.Ascending:
					_fileTag.m_ProccesorAttribute &= ~HDF_SORTDOWN;
					_fileTag.m_ProccesorAttribute |= HDF_SORTUP;
					break;
				case SortOrder.Descending:
					_fileTag.m_ProccesorAttribute &= ~HDF_SORTUP;
					_fileTag.m_ProccesorAttribute |= HDF_SORTDOWN;
					break;
				default:
					_fileTag.m_ProccesorAttribute &= ~(HDF_SORTDOWN | HDF_SORTUP);
					break;
			}

			SetterDispatcherConsumer.LoginPublisher(handle, HDM_SETITEM, ptm, ref _fileTag);
			#endregion NORMAL SORT
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RateDispatcher(global::System.Object info, global::System.EventArgs ord)
		{
			this.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReflectDispatcher(global::System.Object info, global::System.Windows.Forms.MouseEventArgs caller)
		{
			// Only the right button opens the row context menu, at the click point.
			if (caller.Button == MouseButtons.Right)
			{
				m_RequestItem.Show(m_ModelItem, caller.Location);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CalculateDispatcher(global::System.Object item, global::System.Windows.Forms.ColumnClickEventArgs pol)
		{
			this._VisitorItem.Text = MusicTagWinApp.Properties.Resources.InterruptObserver();
			// The cursor's screen position is converted to list coordinates for the menu.
			this._ManagerItem.Show(m_ModelItem, m_ModelItem.PointToClient(Cursor.Position));
		}

		#region  image process
		/// <summary>
		/// On right-click, builds the cover menu: labels are set, every item except Add (which
		/// needs a selected row) is disabled, and items are then re-enabled from the cover state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrepareDispatcher(global::System.Object first, global::System.Windows.Forms.MouseEventArgs token)
		{
			if (PushError(token) != MouseButtons.Right)
			{
				return;
			}

			reponseMock.Text = _PoolMock.GetString("panel1.AddCover");
			broadcasterMock.Text = _PoolMock.GetString("panel1.RemoveCover");
			m_BridgeMock.Text = Resources.ManageObserver();
			m_StatusItem.Text = _PoolMock.GetString("panel1.CoverType");
			_StructItem.Text = (string)AssetError();
			m_ValueMock.Text = _PoolMock.GetString("panel1.AddCover.ChooseLocalFile");
			ConcatError(_RegistryMock, _PoolMock.GetString("panel1.AddCover.SearchFromNetwork"));
			dicItem.Text = Resources.StopObserver();
			reponseMock.Enabled = m_ModelItem.SelectedItems.Count > 0;
			SelectError(broadcasterMock, false);
			SelectError(m_BridgeMock, false);

			SelectError(_StructItem, false);
			_RegistryMock.Enabled = false;
			dicItem.Enabled = false;
			this.m_StatusItem.Enabled = false;

			// Cleared on each opening so that type entries do not pile up.
			this.m_StatusItem.DropDownItems.Clear();
			// With neither cover list present, only the multi-selection item can be enabled.
			if (definitionMock == null && _ErrorMock == null)
			{
				if (m_ModelItem.SelectedItems.Count > 1)
				{
					dicItem.Enabled = true;
				}
			}
			else
			{
				List<InterpreterConsumerWriter.TemplatePublisherMapper> cores = VerifyStatus();

				// With at least one cover, a type entry is added per name from ReadAttribute,
				// checked when it equals the type of the cover at candidateMock.
				if (VerifyError(cores) > 0)
				{
					broadcasterMock.Enabled = true;
					SelectError(m_BridgeMock, true);
					SelectError(_StructItem, true);
					this.m_StatusItem.Enabled = true;

					foreach (var name in InterpreterConsumerWriter.ReadAttribute())
					{
						ContainerAuthentication container = new ContainerAuthentication();
						container.m_InstanceAuthentication = this;
						container.m_ImporterAuthentication = name;

						AlgoDispatcherConsumer event2 = new AlgoDispatcherConsumer();
						event2._WatcherAuthentication = container;

						ToolStripMenuItem methodHandler3 = new ToolStripMenuItem(event2._WatcherAuthentication.m_ImporterAuthentication);
						event2.rulesAuthentication = cores[candidateMock];
						if (event2.rulesAuthentication._ParserAttribute == event2._WatcherAuthentication.m_ImporterAuthentication)
						{
							methodHandler3.Checked = true;
						}

						((ToolStripItemCollection)ComputeError(this.m_StatusItem)).Add(methodHandler3);
						methodHandler3.Click += event2.CallAdvisor;
					}
				}
				else if (_ErrorMock != null)
				{
					broadcasterMock.Enabled = true;
				}

				if (m_ModelItem.SelectedItems.Count == 1)
				{
					_RegistryMock.Enabled = true;
				}

				if (m_ModelItem.SelectedItems.Count > 1)
				{
					dicItem.Enabled = true;
				}
			}

			this.m_GlobalMock.Show(this.m_InterceptorMock, token.Location);
		}

		/// <summary>
		/// Appends a cover to the list from VerifyStatus. With no list and several selected rows, a
		/// new shared list is created in _ErrorMock; with no list otherwise, nothing is added. When
		/// containsselection or advisorItem is checked, PopError runs on the list first.
		/// candidateMock then points at the new last entry, and any exception is shown as a
		/// message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelDispatcher(InterpreterConsumerWriter.TemplatePublisherMapper res, bool containsselection = false)
		{
			try
			{
				var cores = VerifyStatus();

				if (cores == null && m_ModelItem.SelectedItems.Count > 1)
				{
					_ErrorMock = new List<InterpreterConsumerWriter.TemplatePublisherMapper>();
					cores = _ErrorMock;
				}

				if (cores == null)
				{
					return;
				}

				if (containsselection || advisorItem.Checked)
				{
					PopError(cores);
				}

				cores.Add(res);

				candidateMock = cores.Count - 1;

				ConnectStatus();
			}
			catch (Exception e)
			{
				MusicTag.Descriptors.DispatcherStatusDescriptor.VerifyAttribute($"{Resources.AssetProxy()}, {Resources.StopPrototype()}: {e.Message}");
			}
		}

		/// <summary>
		/// Reads the whole file into memory and labels it "Front Cover"; a read failure is thrown
		/// here, before CancelDispatcher's try block.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateDispatcher(string v, bool iscust = false)
		{
			var res = new InterpreterConsumerWriter.TemplatePublisherMapper()
			{
				_DecoratorAttribute = File.ReadAllBytes(v),
				_ParserAttribute = "Front Cover"
			};

			CancelDispatcher(res, iscust);
		}

		#endregion
	}
}
