/*
 * Loads files into the tag editor's list view, refreshes each row from file-system data and tag
 * text, and tracks which commands the current selection allows. Every load goes through
 * AggregationPublicEvent with a MerchantSystemContainer built from the taskbar progress; the path
 * list comes from a dialog, from start arguments, or from the current mode's list. Row duration
 * and file size feed two summary labels, adapterSystem for all rows and _FacadeSystem for the
 * selection. Each label's Tag holds a (duration, size) long tuple that later code reads back.
 * UpdateTotals rebuilds these tuples by scanning rows, while ListItemSelectionChanged adjusts the
 * selected tuple one row at a time and leaves the label text to CancelDescriptor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using Newtonsoft.Json;

using MusicTag;
using MusicTag.Consumers;
using MusicTag.Readers;
using MusicTag.States;

using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Listeners;

namespace MusicTagWinApp.Instances
{
	internal partial class StateFieldInstance: Form
	{
		/// <summary>
		/// Event handler that returns early unless tokenRules.ForgotTag reports OK. After that it
		/// builds the load list, clears the view state through WriteStub, and loads that list with
		/// a new progress container.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssetDescriptor(object value, EventArgs cont)
		{
			RuleDescriptorState dialog;
			ThreadStubSerializer obj;

			dialog = new RuleDescriptorState
			{
				_ObjectRules = this,
				tokenRules = new DecoratorContainerConsumer(),
			};

			if (dialog.tokenRules.ForgotTag(true, true) != DialogResult.OK)
			{
				return;
			}
			obj = new ThreadStubSerializer
			{
				systemRules = dialog
			};
			// In any-file mode, ResolveDescriptor runs and the totals are recomputed over all rows
			// before the new files are added.
			if (GetListViewFileSetting().IsAnyFileMode())
			{
				ResolveDescriptor();
				UpdateTotals(false);
			}
			// The list starts empty on each run. It is the list AggregationPublicEvent receives
			// after every MapTag result has been handed to WriteSpecification.
			obj.fieldRules = new List<ListViewFileSettingFileInfo>();
			obj.systemRules.tokenRules.MapTag().ForEach(obj.WriteSpecification);
			WriteStub();
			var frmProgress = new MerchantSystemContainer(GetTaskbarProgress());
			AggregationPublicEvent(frmProgress, obj.fieldRules);
			InitPage(frmProgress);
		}

		/// <summary>
		/// Clicks _SpecificationSystem only if the dialog returns OK, ReadSystem returns true and
		/// the list is not in any-file mode. In every other case the list is left untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GetDescriptor(object value, EventArgs cust)
		{
			FieldObject rpt = new FieldObject();
			rpt.FillSystem(GetListViewFileSetting());

			if (rpt.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			if (!rpt.ReadSystem() || GetListViewFileSetting().IsAnyFileMode())
			{
				return;
			}
			_SpecificationSystem.PerformClick();
		}

		/// <summary>
		/// Reloads the paths that match the current mode: individual file paths in any-file mode,
		/// directory paths otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateDescriptor(MerchantSystemContainer item)
		{
			if (GetListViewFileSetting().IsAnyFileMode())
			{
				AggregationPublicEvent(item, GetListViewFileSetting().ToAnyFilePathList());
			}
			else
			{
				AggregationPublicEvent(item, GetListViewFileSetting().ToDirPathList());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TestDescriptor(IEnumerable<string> filePaths = null)
		{
			// Puts the list into any-file mode (DisableForDir, then EnableForAnyFile) before
			// loading. Any exception is only printed to the console, so callers get no failure
			// signal.
			try
			{
				ResolveDescriptor();
				var frmProgress = new MerchantSystemContainer(GetTaskbarProgress());
				GetListViewFileSetting().DisableForDir();
				GetListViewFileSetting().EnableForAnyFile();
				WriteStub();
				// Falls back to GetStartArgs when no paths are passed.
				AggregationPublicEvent(frmProgress, filePaths ?? GetStartArgs());
				frmProgress.CheckSystem();
			}
			catch (Exception ex)
			{
				Console.WriteLine("AddFilesFromParams error:" + ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelDescriptor()
		{
			// Reads the all-rows totals cached in the Tag when UpdateTotals last ran over
			// every row; falls back to zero when no tuple has been stored yet.
			var (allDuration, allSize) = adapterSystem.Tag is ValueTuple<long, long> allTotals ? allTotals : (0L, 0L);
			DestroyPage(adapterSystem, $"{_ConsumerSystem.Items.Count} ({MusicTag.States.ConfigDescriptorState.FormatDuration(allDuration)} | {DatabaseMapper.ChangeRegistry(allSize)})");

			// The selected totals come back through PushPage, not straight from _FacadeSystem.Tag,
			// and are re-rendered with the same "count (duration | size)" format UpdateTotals
			// uses.
			var (selectedDuration, selectedSize) = PushPage(_FacadeSystem) is ValueTuple<long, long> selectedTotals ? selectedTotals : (0L, 0L);
			_FacadeSystem.Text = $"{_ConsumerSystem.SelectedItems.Count} ({MusicTag.States.ConfigDescriptorState.FormatDuration(selectedDuration)} | {DatabaseMapper.ChangeRegistry(selectedSize)})";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void IncludeDescriptor(ListViewItem param, out long cont, out long proc)
		{
			// The out order is easy to mix up: cont receives the duration and proc the size. A
			// path that no longer exists counts as size 0.
			var fi = new FileInfo(GetPage(param) as string);
			proc = fi.Exists ? fi.Length : 0;

			// Only an int stored by ChangeDescriptor in the durationinms sub-item Tag counts; an
			// empty cell or any other Tag value adds 0.
			cont = param.SubItems[_ConsumerSystem.Columns["durationinms"].Index].Tag is int duration ? duration : 0;
		}

		/// <summary>
		/// A true argument sums only the selected rows and updates only _FacadeSystem, leaving the
		/// all-rows label and its cached tuple untouched. A false argument scans every row once and
		/// builds both totals in the same pass.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateTotals(bool extractinstance)
		{
			long totalDuration = 0;
			long totalSize = 0;
			long selectedDuration = 0;
			long selectedSize = 0;

			if (extractinstance)
			{
				foreach (ListViewItem item in _ConsumerSystem.SelectedItems)
				{
					IncludeDescriptor(item, out long duration, out long size);
					selectedDuration += duration;
					selectedSize += size;
				}
			}
			else
			{
				foreach (ListViewItem item in _ConsumerSystem.Items)
				{
					IncludeDescriptor(item, out long duration, out long size);
					totalDuration += duration;
					totalSize += size;
					// Example: rows with (180000, 4 MB) and (120000, 1 MB) and only the first
					// selected give all-rows (300000, 5 MB) and selected (180000, 4 MB).
					if (MovePage(item))
					{
						selectedDuration += duration;
						selectedSize += size;
					}
				}

				adapterSystem.Text = $"{_ConsumerSystem.Items.Count} ({MusicTag.States.ConfigDescriptorState.FormatDuration(totalDuration)} | {DatabaseMapper.ChangeRegistry(totalSize)})";
				// The Tag must stay a ValueTuple<long, long>, because CancelDescriptor and
				// ListItemSelectionChanged pattern-match on that exact type.
				adapterSystem.Tag = (totalDuration, totalSize);
			}

			_FacadeSystem.Text = $"{_ConsumerSystem.SelectedItems.Count} ({MusicTag.States.ConfigDescriptorState.FormatDuration(selectedDuration)} | {DatabaseMapper.ChangeRegistry(selectedSize)})";
			_FacadeSystem.Tag = (selectedDuration, selectedSize);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ChangeDescriptor(ListViewItem listItem, MusicTag.States.ConfigDescriptorState token, Dictionary<string, string> dir)
		{
			int i = 0;
			// Sub-items are matched to column headers by position, so the row must have at least
			// as many sub-items as GetColumnHeaderInfos returns.
			foreach (SetterObject.ColumnHeaderInfo v in GetColumnHeaderInfos())
			{
				// Values from the dictionary, the file-system fields, win; a tag value is read
				// only when the key is absent and the tag object reports itself readable through
				// IsOpened.
				if (!dir.TryGetValue(v.Name, out string item) && token != null && token.IsOpened())
				{
					item = token.GetText(v.Name);
				}
				if (item == null)
				{
					item = "";
				}

				// The length is taken before truncation, so the comment column can still record
				// the full size.
				var len = item.Length;
				// Example: a 45-character comment is shown as its first 20 characters, trimmed,
				// while its Tag becomes 45.
				if ((v.Name == "lyrics" || v.Name == "comment") && (item.Length > 20))
				{
					item = item.Substring(0, 20).Trim();
				}

				ListViewItem.ListViewSubItem val = listItem.SubItems[i];
				// Sub-item Tags are set only when the text changes, so an unchanged cell keeps its
				// earlier Tag.
				if (val.Text != item)
				{
					val.Text = item;
					if (v.Name == "durationinms" && item != "")
					{
						// A non-empty duration can only have come from an open token, because
						// StartDescriptor supplies no durationinms key.
						val.Tag = token[v.Name];
					}
					if (v.Name == "comment")
					{
						val.Tag = len;
					}
				}
				i++;
			}

			// A row whose tag could not be opened turns red. Recovery resets only the red colour,
			// so other custom colours are kept.
			if (token != null && token.IsOpened())
			{
				if (listItem.ForeColor == Color.Red)
				{
					listItem.ForeColor = SystemColors.WindowText;
				}
			}
			else if (listItem.ForeColor != Color.Red)
			{
				listItem.ForeColor = Color.Red;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountDescriptor(ListViewItem value, MusicTag.States.ConfigDescriptorState visitor)
		{
			// visitor must be non-null here, since its path is read before ChangeDescriptor runs.
			FileInfo fileInfo = new FileInfo(visitor.GetPath());
			ChangeDescriptor(value, visitor, StartDescriptor(fileInfo));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dictionary<string, string> StartDescriptor(FileInfo instance)
		{
			// A missing file still keeps its name and directory, but its update time is left
			// blank.
			if (instance.Exists)
			{
				return new Dictionary<string, string>
				{
					["filename"] = instance.Name,
					["filedir"] = instance.DirectoryName,
					["updatetime"] = instance.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss")
				};
			}
			return new Dictionary<string, string>
			{
				["filename"] = instance.Name,
				["filedir"] = instance.DirectoryName,
				["updatetime"] = "",
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ListItemSelectionChanged(object task, ListViewItemSelectionChangedEventArgs cont)
		{
			FactoryTokenExporter emp = new FactoryTokenExporter
			{
				m_FilterRules = this,
				_PoolRules = cont
			};

			// Exactly one selected row gets a full reload from its file. Any other count changes
			// the selection state one row at a time.
			int cnt = _ConsumerSystem.SelectedItems.Count;
			Action<ListViewItem, Action<string, Dictionary<string, int>, List<(string, bool)>, string>> cfgData = emp.InsertSpecification;

			if (cnt == 1)
			{
				// The stored field-value counts are cleared before the single row's values are
				// counted again.
				_MappingSystem.Stop();
				InstanceObject.SetMapper(GetFieldValueCounts().Values, (v) =>
				{
					var (cenCount, colChanged) = v;
					cenCount.Clear(); colChanged.Clear();
				});

				var chg = _ConsumerSystem.SelectedItems[0];
				// The tag object is disposed at the end of this block, so the row refresh,
				// counting and field display must all finish inside it.
				using (var visitor = new MusicTag.States.ConfigDescriptorState(chg.Tag as string))
				{
					if (visitor.IsOpened())
					{
						visitor.ReadTextFields();
						RestartPage(visitor);
						PrintPage(visitor);
						visitor.ReadAllPictures();
						visitor.ReadLyrics();
					}

					// The row is refreshed even when the file cannot be opened, which is how it
					// gets marked red.
					CountDescriptor(chg, visitor);
					cfgData(chg, (key, map, list, colVal) =>
					{
						// Blank or whitespace values share the "" key. A first "Rock" adds map
						// entry Rock=1 and the list entry ("Rock", false); a second "Rock" only
						// raises the count to 2.
						if (string.IsNullOrWhiteSpace(colVal))
						{
							colVal = "";
						}
						if (map.TryGetValue(colVal, out int item))
						{
							item++;
							map[colVal] = item;
							return;
						}
						map.Add(colVal, 1);
						list.Add((colVal, false));
					});
					ShowTagInFields(visitor);
					// A true argument recomputes only the selection label from the selected rows.
					UpdateTotals(true);
				}
			}
			else
			{
				if (cnt > 0)
				{
					// The changed row's duration and size are added to or removed from the cached
					// selection tuple instead of rescanning every row.
					var changedItem = emp._PoolRules.Item;
					cfgData(changedItem, emp.PostSpecification);

					var (m, r) = (_FacadeSystem.Tag is ValueTuple<long, long> totals) ? totals : (0L, 0L);
					IncludeDescriptor(changedItem, out var ft, out var ut);
					if (emp._PoolRules.IsSelected)
					{
						m += ft; r += ut;
					}
					else
					{
						m -= ft; r -= ut;
					}

					// Each total is clamped at zero. For example, a cached (100, 5) minus a row of
					// (180, 4) becomes (0, 1).
					if (m < 0)
					{
						m = 0;
					}
					if (r < 0)
					{
						r = 0;
					}

					// Only the Tag changes here; CancelDescriptor later turns it into label text.
					_FacadeSystem.Tag = (m, r);
				}
				else
				{
					// With no selection left, both the value counts and the selected totals go
					// back to zero.
					InstanceObject.SetMapper(GetFieldValueCounts().Values, (v) =>
					{
						var (cenCount, colChanged) = v;
						cenCount.Clear(); colChanged.Clear();
					});
					_FacadeSystem.Tag = (0L, 0L);
				}

				RegisterInterceptor();
			}

			EnableSelectionCommands();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableSelectionCommands()
		{
			// Commands in the first group need at least one selected row, and those in the second
			// need exactly one.
			var cnt = _ConsumerSystem.SelectedItems.Count;
			if (cnt > 0)
			{
				m_FacadeField.Enabled = true;
				_SerializerSystem.Enabled = true;
				m_PrinterSystem.Enabled = true;
				SetItemEnabled(importerSystem, true);
				m_ErrorSystem.Enabled = true;
				_HelperSystem.Enabled = true;
				m_AdvisorSystem.Enabled = true;
				decoratorSystem.Enabled = true;
				_ReponseSystem.Enabled = true;
				SetItemEnabled(_AlgoSystem, true);
				recordSystem.Enabled = true;
				refField.Enabled = true;
				_ProductSystem.Enabled = true;
				m_RefSystem.Enabled = true;
				_ConfigSystem.Enabled = true;
				setterSystem.Enabled = true;
				m_ServiceSystem.Enabled = true;
				m_RepositoryTag.Enabled = true;
				SetItemEnabled(m_ClassSystem, true);
			}
			else
			{
				m_FacadeField.Enabled = false;
				_SerializerSystem.Enabled = false;
				SetItemEnabled(m_PrinterSystem, false);
				importerSystem.Enabled = false;
				m_ErrorSystem.Enabled = false;
				_HelperSystem.Enabled = false;
				m_AdvisorSystem.Enabled = false;
				SetItemEnabled(decoratorSystem, false);
				_ReponseSystem.Enabled = false;
				_AlgoSystem.Enabled = false;
				recordSystem.Enabled = false;
				refField.Enabled = false;
				_ProductSystem.Enabled = false;
				m_RefSystem.Enabled = false;
				_ConfigSystem.Enabled = false;
				setterSystem.Enabled = false;
				m_ServiceSystem.Enabled = false;
				SetItemEnabled(m_RepositoryTag, false);
				SetItemEnabled(m_ClassSystem, false);
			}

			if (cnt == 1)
			{
				_EventSystem.Enabled = true;
				_ContextSystem.Enabled = true;
				_DispatcherSystem.Enabled = true;
				_ProcessSystem.Enabled = true;
				SetItemEnabled(_ParameterSystem, true);
				m_PolicySystem.Enabled = true;
				SetItemEnabled(valSystem, true);
				_IndexerSystem.Enabled = true;
				_RegSystem.Enabled = true;
				proxySystem.Enabled = true;
				attributeTag.Enabled = true;
				decoratorTag.Enabled = true;
				exporterSystem.Enabled = true;
				_InterpreterSystem.Enabled = true; tokenizerSystem.Enabled = true; singletonSystem.Enabled = true;
			}
			else
			{
				_EventSystem.Enabled = false;
				_ContextSystem.Enabled = false;
				SetItemEnabled(_DispatcherSystem, false);
				_ProcessSystem.Enabled = false;
				SetItemEnabled(_ParameterSystem, false);
				m_PolicySystem.Enabled = false;
				valSystem.Enabled = false;
				_IndexerSystem.Enabled = false;
				_RegSystem.Enabled = false;
				proxySystem.Enabled = false;
				attributeTag.Enabled = false;
				decoratorTag.Enabled = false;
				exporterSystem.Enabled = false;
				_InterpreterSystem.Enabled = false;
				tokenizerSystem.Enabled = false;
				singletonSystem.Enabled = false;
			}

			// These two commands depend on WrapperTagListener.CanUndo rather than on the
			// selection.
			expressionSystem.Enabled = MusicTagWinApp.Listeners.WrapperTagListener.CanUndo();
			methodSystem.Enabled = expressionSystem.Enabled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterInterceptor()
		{
			// CancelPage runs only while _MappingSystem is disabled; nothing happens when it is
			// already enabled.
			if (!(_MappingSystem.Enabled))
			{
				CancelPage(_MappingSystem);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DeleteInterceptor(object v, EventArgs cust)
		{
			// Clears the field display and redraws both summary labels from the cached tuples,
			// then calls InstantiatePage on _MappingSystem.
			ShowTagInFields(null);
			CancelDescriptor();
			InstantiatePage(_MappingSystem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestartFilterTimer()
		{
			// InstantiatePage runs only when _ModelTag is already enabled, while Start is called
			// every time.
			if (_ModelTag.Enabled)
			{
				InstantiatePage(_ModelTag);
			}

			_ModelTag.Start();
		}
	}
}
