/*
 * Event handlers for a WinForms form that run batch commands on tracks and edit tag fields. Batch
 * commands ask for confirmation first; the message shows a count and, for selection-based
 * commands, up to ten selected names. After confirmation, each creates a RepositoryConsumerWriter
 * from StartSerializer(), runs its step through that writer and then calls PopItem. The
 * field-editing handlers need definitionMock and write dialog results back into the combo boxes
 * that MoveSerializer() returns, keyed by field name. The menu-item handlers read a SOURCE from
 * the item's Tag and pass it on, or pass null.
 */
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Mappers;
using MusicTag.Polices;
using MusicTag.Records;
using MusicTag.Words;
using MusicTagWinApp;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Services;
using MusicTagWinApp.TrackTag.WinForms;
using MusicTagWinApp.Web;
using MusicTagWinApp.Writers;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace MusicTag.Rules
{
	internal partial class WrapperAuthenticationRule : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ListDispatcher(object info, EventArgs second)
		{
			// The ViewMethod branch always returns, so SortMethod is checked only when ViewMethod
			// yields nothing.
			if (ProccesorPropertyRecord.ViewMethod().Any())
			{
				// The joined text is a format string that receives the ViewMethod count; a false
				// result from LoginAttribute cancels the command before any writer exists.
				if (!DispatcherStatusDescriptor.LoginAttribute(string.Format(string.Concat((string)RemoveError(), "\n", ProccesorPropertyRecord.IncludeMethod()), ProccesorPropertyRecord.ViewMethod().Count)))
				{
					return;
				}
				RepositoryConsumerWriter repositoryConsumerWriter = new RepositoryConsumerWriter(StartSerializer());
				OrderDispatcher(repositoryConsumerWriter);
				// PopItem runs only after OrderDispatcher has finished with the writer; the other
				// batch handlers keep the same order.
				repositoryConsumerWriter.PopItem();
				return;
			}
			// With both sources empty, the two menu items are disabled and no prompt appears.
			if (!ProccesorPropertyRecord.SortMethod.Any())
			{
				m_PolicyItem.Enabled = false;
				_TagItem.Enabled = false;
				return;
			}
			if (DispatcherStatusDescriptor.LoginAttribute(string.Format(string.Concat(Resources.ExcludePrototype(), "\n", ProccesorPropertyRecord.WriteMethod()), ProccesorPropertyRecord.SortMethod.Count)))
			{
				RepositoryConsumerWriter repositoryConsumerWriter2 = new RepositoryConsumerWriter(StartSerializer());
				DeleteDispatcher(repositoryConsumerWriter2);
				repositoryConsumerWriter2.PopItem();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InterruptDispatcher(object last, EventArgs cust)
		{
			InitDispatcher("menuStrip1.Batch.ReformatTimetag");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConcatDispatcher(object def, EventArgs attr)
		{
			InitDispatcher("menuStrip1.Batch.RemoveTimetag");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResolveDispatcher(object key, EventArgs attr)
		{
			InitDispatcher("menuStrip1.Batch.DeleteLinesOfBlankText");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void IncludeDispatcher(object first, EventArgs cont)
		{
			InitDispatcher("menuStrip1.Batch.DeleteHeadTags");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillDispatcher(object def, EventArgs result)
		{
			InitDispatcher("menuStrip1.Batch.ImportLrcFile");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteDispatcher(object last, EventArgs cfg)
		{
			// The prompt gets the selected-item count along with the name list built by
			// DefineDispatcher.
			if (!DispatcherStatusDescriptor.LoginAttribute((string)DeleteError(string.Concat(Resources.CountFacade(), "\n", DefineDispatcher()), m_ModelItem.SelectedItems.Count)))
			{
				return;
			}
			TemplateAuthentication[] array = MoveStatus();
			// A null from MapStatus cancels the command; otherwise its bool is passed straight to
			// SortDispatcher.
			bool? b = MapStatus(array);
			if (!b.HasValue)
			{
				return;
			}
			bool value = b.Value;
			RepositoryConsumerWriter repositoryConsumerWriter = new RepositoryConsumerWriter(StartSerializer());
			SortDispatcher(array, repositoryConsumerWriter, value);
			repositoryConsumerWriter.PopItem();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string DefineDispatcher()
		{
			// Lists at most ten names, one per line. With 13 selected, ten names are added, and
			// when the eleventh is reached num is 10, so "..." is added and the loop stops. With
			// exactly ten selected, no "..." appears.
			StringBuilder stringBuilder = new StringBuilder();
			int num = 0;
			foreach (ListViewItem listViewItem in m_ModelItem.SelectedItems)
			{
				if (num >= 10)
				{
					stringBuilder.Append("...");
					break;
				}
				CreateError(stringBuilder, listViewItem.Text + "\n");
				num++;
			}
			return stringBuilder.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitDispatcher(string handle)
		{
			// An empty selection returns at once, without a prompt.
			int num = m_ModelItem.SelectedItems.Count;
			if (num == 0)
			{
				return;
			}
			// The handle's localized text from _PoolMock appears in parentheses in the prompt, and
			// the selection count fills the format placeholder.
			if (!CustomizeError(string.Format(string.Concat((string)NewError(), "(", _PoolMock.GetString(handle), ")\n", DefineDispatcher()), num)))
			{
				return;
			}
			// ViewDispatcher receives the handle under the key "lyrics_handle", so each menu
			// command differs from the others only in this string.
			Dictionary<string, object> dictionary = new Dictionary<string, object>
			{
				{
					"lyrics_handle",
					handle
				}
			};
			RepositoryConsumerWriter repositoryConsumerWriter = new RepositoryConsumerWriter(StartSerializer());
			TemplateAuthentication[] array = MoveStatus();
			bool? b = MapStatus(array);
			if (!b.HasValue)
			{
				return;
			}
			bool value = b.Value;
			ViewDispatcher(array, repositoryConsumerWriter, dictionary, value);
			repositoryConsumerWriter.PopItem();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LogoutDispatcher(object v, EventArgs counter)
		{
			// All later steps depend on definitionMock, so the handler does nothing unless it
			// exists and AwakeThread returns true.
			if (definitionMock == null || !definitionMock.AwakeThread())
			{
				return;
			}
			// The sender's Tag is used both as the field name shown in the dialog and as the key
			// that selects the combo box from MoveSerializer().
			string text = (string)(v as Button).Tag;
			FactoryDispatcherConsumer factoryDispatcherConsumer = new FactoryDispatcherConsumer();
			factoryDispatcherConsumer.UpdateCode(definitionMock);
			ListError(factoryDispatcherConsumer, new string[] { text });
			factoryDispatcherConsumer.ReadCode(new string[] { MoveSerializer()[text].Text });
			if (factoryDispatcherConsumer.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// ReflectCode's result indexes TestsCode.ListAttribute(). DefineThread gets the field
			// name, that entry and the current text, and its result replaces the box's text.
			MoveSerializer()[text].Text = definitionMock.DefineThread(text, TestsCode.ListAttribute()[factoryDispatcherConsumer.ReflectCode()], MoveSerializer()[text].Text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CustomizeDispatcher(object instance, EventArgs connection)
		{
			if (definitionMock == null || !definitionMock.AwakeThread())
			{
				return;
			}
			// Each of these ten names is later used to index MoveSerializer(), so each must be a
			// key in it.
			string[] array = new string[10]
			{
				"title",
				"artist",
				"album",
				"year",
				"genre",
				"albumartist",
				"composer",
				"lyricist",
				"comment",
				"lyrics"
			};
			FactoryDispatcherConsumer factoryDispatcherConsumer = new FactoryDispatcherConsumer();
			factoryDispatcherConsumer.UpdateCode(definitionMock);
			factoryDispatcherConsumer.ExcludeCode(array);
			// Initial values come from InvokeSerializer, in the same order as the names.
			factoryDispatcherConsumer.ReadCode((from all in array
												select InvokeSerializer(all)).ToArray());
			if (factoryDispatcherConsumer.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			foreach (string text in array)
			{
				// One dialog choice is applied to all ten fields in turn.
				MoveSerializer()[text].Text = definitionMock.DefineThread(text, TestsCode.ListAttribute()[factoryDispatcherConsumer.ReflectCode()], MoveSerializer()[text].Text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void VisitDispatcher(object def, EventArgs col)
		{
			foreach (ComboBox value in MoveSerializer().Values)
			{
				// Each box's text is replaced directly with the RestartDecorator result.
				value.Text = FilterDispatcherConsumer.RestartDecorator().RemoveDecorator(value.Text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckDispatcher(object value, EventArgs reg)
		{
			foreach (ComboBox value2 in MoveSerializer().Values)
			{
				// Unlike VisitDispatcher, this handler uses NewDecorator and writes through
				// UpdateSpecification instead of setting Text.
				UpdateSpecification(value2, FilterDispatcherConsumer.NewDecorator().RemoveDecorator(value2.Text));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateDispatcher(object instance, EventArgs ivk)
		{
			if (definitionMock == null)
			{
				return;
			}
			// The dialog starts from definitionMock's ReflectAttribute value.
			ConfigurationAttr configurationAttr = new ConfigurationAttr();
			configurationAttr.DestroyItem(definitionMock.ReflectAttribute());
			if (configurationAttr.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			MessageThread messageThread = new MessageThread
			{
				_ExporterThread = this
			};
			messageThread.m_TaskThread = configurationAttr.CloneItem();
			// After OK, a MessageThread carrying this form and the dialog's CloneItem result is
			// handed as a callback to SelectMethod along with queueAttr.
			PoolResolverPolicy.SelectMethod<string>(ProccesorPropertyRecord.queueAttr, messageThread.CustomizeAdvisor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InstantiateDispatcher(object first, EventArgs cont)
		{
			object obj = null;
			// If the sender is not a ToolStripMenuItem, or its Tag is null, InsertDispatcher
			// receives null. A non-null Tag is cast to SOURCE.
			if (first is ToolStripMenuItem)
			{
				obj = (first as ToolStripMenuItem).Tag;
			}
			if (obj != null)
			{
				InsertDispatcher((SOURCE)obj);
				return;
			}
			InsertDispatcher(null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FlushDispatcher(object item, EventArgs ivk)
		{
			object obj = null;
			if (item is ToolStripMenuItem)
			{
				obj = (item as ToolStripMenuItem).Tag;
			}
			if (obj != null)
			{
				CountStatus((SOURCE)obj);
				return;
			}
			CountStatus(null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableDispatcher(object setup, EventArgs ord)
		{
			object obj = null;
			if (setup is ToolStripMenuItem)
			{
				obj = (setup as ToolStripMenuItem).Tag;
			}
			if (obj != null)
			{
				ComputeDispatcher((SOURCE)obj);
				return;
			}
			ComputeDispatcher(null);
		}
	}
}
