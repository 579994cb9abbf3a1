/*
 * Runs background lookups that fill form fields, tallies tag occurrences, shrinks cover image data
 * until it fits a byte limit, and renames a batch of files with progress counters. Each lookup
 * builds a helper that holds the mapper, its input and a fresh CancellationTokenSource, registers
 * a callback through MapRules, runs the work with Task.Run and calls MoveRules only when the work
 * finishes without cancellation. The cover code decodes the stored bytes, then calls resize and
 * encode steps in a fixed order until the data length drops to the limit or the steps run out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using MusicTag.States;

using MusicTagWinApp.Adapter;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Roles;
using MusicTagWinApp.Structs;

namespace MusicTagWinApp.Instances
{
	internal partial class StateFieldInstance : Form
	{
		private async void LoadLyricIdentifier(SchemaMapper form, GlobalDescriptorAdapter lyricInfo)
		{
			var service = new RequestGlobalService();
			service.m_RegRules = form;
			service.m_CodeRules = lyricInfo;
			service.schemaRules = new CancellationTokenSource();
			// The callback is registered before the task starts, so the mapper can reach it while
			// the lookup runs.
			service.m_RegRules.MapRules(service.PushSpecification);
			try
			{
				// The result is written even when empty, unlike LoadCreatorInfo, which keeps the
				// old text.
				m_IdentifierField.Text = await Task.Run<string>(service.InstantiateSpecification, service.schemaRules.Token);
			}
			catch (OperationCanceledException)
			{
				// A cancelled lookup returns here, so MoveRules below is skipped on this path.
				return;
			}
			service.m_RegRules.MoveRules();
		}
		private async void LoadCreatorInfo(SchemaMapper form, TokenSystemRole cti)
		{
			var adapter = new ModelDescriptorAdapter();
			adapter.m_ComposerRules = form;
			adapter._MessageRules = cti;
			adapter._PageRules = new CancellationTokenSource();
			// RateSpecification cancels this adapter's token and then calls MoveRules itself.
			adapter.m_ComposerRules.MapRules(adapter.RateSpecification);
			string result;
			try
			{
				result = await Task.Run<string>(adapter.ResolveSpecification, adapter._PageRules.Token);
			}
			catch (OperationCanceledException)
			{
				return;
			}
			// Only a non-blank result replaces itemField, so an empty lookup leaves the current
			// text.
			if(!string.IsNullOrWhiteSpace(result))
			{
				itemField.Text = result;
			}
			adapter.m_ComposerRules.MoveRules();
		}
		private sealed class TagSystemRole
		{
			public ListViewItem _TemplateRules;
			public StateFieldInstance _WorkerRules;
			/// <summary>
			/// Counts each tag and keeps first-seen order: for "Rock", "Pop", "Rock" the map ends
			/// as {Rock: 2, Pop: 1} and the list as [(Rock, false), (Pop, false)]; repeats only
			/// raise the count.
			/// </summary>
			internal void QuerySpecification(KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)> ident)
			{
				var (counts, tags) = ident.Value;
				string tag = _WorkerRules.ResetInterceptor(_TemplateRules, ident.Key);
				if(counts.TryGetValue(tag, out int count))
				{
					counts[tag] = count + 1;
					return;
				}
				counts.Add(tag, 1);
				tags.Add((tag, false));
			}
		}
		private sealed class MockRules
		{
			public string m_InterpreterRules;
			public StateFieldInstance _TokenizerRules;
		}
		private sealed class ManagerSystemContainer
		{
			public ConfigDescriptorState.TestsRegistry authenticationRules;
			public MockRules singletonRules;
			/// <summary>
			/// Has an event-handler signature; copies the same string into TypeName and the
			/// queueSystem text so both stay equal.
			/// </summary>
			internal void DefineSpecification(object setup, EventArgs counter)
			{
				authenticationRules.TypeName = singletonRules.m_InterpreterRules;
				singletonRules._TokenizerRules.queueSystem.Text = singletonRules.m_InterpreterRules;
			}
		}
		private sealed class ModelDescriptorAdapter
		{
			public CancellationTokenSource _PageRules;
			public SchemaMapper m_ComposerRules;
			public TokenSystemRole _MessageRules;
			internal void RateSpecification()
			{
				_PageRules.Cancel();
				m_ComposerRules.MoveRules();
			}
			internal string ResolveSpecification()
			{
				return CreatorListenerMock.PrepareObject(_MessageRules, _PageRules);
			}
		}
		/// <summary>
		/// m_UtilsRules is compared with the image's longer side and passed as the size to
		/// writerRules, with 0 meaning no size is set; _ParserRules is the byte limit that
		/// CompareBridge loops against.
		/// </summary>
		private sealed class ExpressionWriter
		{
			public int m_UtilsRules;
			public string m_WrapperRules;
			public long _ParserRules;
		}
		private sealed class ItemDescriptorState
		{
			public ConfigDescriptorState.TestsRegistry _StatusRules;
			public ExpressionWriter m_CallbackRules;
		}
		private sealed class ReaderGlobalAttribute
		{
			public Image issuerRules;
			public Func<long, bool> _InvocationRules;
			public Func<int, long, bool> writerRules;
			public bool serializerRules;
			public Func<bool> m_ImporterRules;
			public Func<bool>[] _AttrRules;
			public ItemDescriptorState reponseRules;
			/// <summary>
			/// On a null result it returns false and leaves the stored data, type and size
			/// untouched; otherwise it stores the bytes as "image/jpeg" with the current image's
			/// width and height.
			/// </summary>
			internal bool ValidateSpecification(long icount)
			{
				byte[] data = DatabaseMapper.PatchContainer(issuerRules, icount, InterpolationMode.HighQualityBicubic);
				if(data == null)
				{
					return false;
				}
				reponseRules._StatusRules.Data = data;
				reponseRules._StatusRules.MimeType = "image/jpeg";
				reponseRules._StatusRules.Width = issuerRules.Width;
				reponseRules._StatusRules.Height = issuerRules.Height;
				return true;
			}
			internal bool AssetSpecification()
			{
				// Scales by 0.75; on failure the original image is kept, otherwise the old bitmap
				// is disposed before being replaced and then re-encoded with 85.
				Bitmap scaled = DatabaseMapper.CompareContainer(issuerRules, 0.75f, InterpolationMode.HighQualityBicubic);
				if(scaled == null)
				{
					return false;
				}
				issuerRules.Dispose();
				issuerRules = scaled;
				return _InvocationRules(85L);
			}
			internal bool GetSpecification(int ident_ID, long map_offset)
			{
				// Resizes to a square of ident_ID by ident_ID, replaces the current image the same
				// way, then encodes with map_offset.
				Bitmap resized = DatabaseMapper.RunContainer(issuerRules, new Size(ident_ID, ident_ID), false, InterpolationMode.HighQualityBicubic);
				if(resized == null)
				{
					return false;
				}
				issuerRules.Dispose();
				issuerRules = resized;
				return _InvocationRules(map_offset);
			}
			/// <summary>
			/// These fixed steps pass a size and a long value to writerRules, running from (1200,
			/// 75) down to (50, 10).
			/// </summary>
			internal bool SortSpecification()
			{
				return writerRules(1200, 75L);
			}
			internal bool CreateSpecification()
			{
				return writerRules(1200, 55L);
			}
			internal bool TestSpecification()
			{
				return writerRules(800, 75L);
			}
			internal bool CancelSpecification()
			{
				return writerRules(800, 55L);
			}
			internal bool IncludeSpecification()
			{
				return writerRules(500, 75L);
			}
			internal bool InvokeSpecification()
			{
				return writerRules(500, 55L);
			}
			internal bool LogoutSpecification()
			{
				return writerRules(500, 30L);
			}
			internal bool ChangeSpecification()
			{
				return writerRules(300, 50L);
			}
			internal bool CountSpecification()
			{
				return writerRules(300, 30L);
			}
			internal bool StartSpecification()
			{
				return writerRules(100, 30L);
			}
			internal bool RevertSpecification()
			{
				return writerRules(50, 10L);
			}
			/// <summary>
			/// Same as the fixed steps, but with the configured size from m_UtilsRules.
			/// </summary>
			internal bool PopBridge()
			{
				return writerRules(reponseRules.m_CallbackRules.m_UtilsRules, 75L);
			}
			internal bool SelectBridge()
			{
				return writerRules(reponseRules.m_CallbackRules.m_UtilsRules, 50L);
			}
			internal bool RegisterBridge()
			{
				return writerRules(reponseRules.m_CallbackRules.m_UtilsRules, 30L);
			}
			internal bool DeleteBridge()
			{
				return writerRules(reponseRules.m_CallbackRules.m_UtilsRules, 10L);
			}
			internal bool CompareBridge()
			{
				using(var stream = new MemoryStream(reponseRules._StatusRules.Data))
				{
					issuerRules = Image.FromStream(stream);
					// With a size set that differs from the longer side, the image is first
					// re-encoded at that size: 1000x800 with size 500 gives writerRules(500, 85).
					if(reponseRules.m_CallbackRules.m_UtilsRules != 0 && reponseRules.m_CallbackRules.m_UtilsRules != Math.Max(issuerRules.Width, issuerRules.Height))
					{
						if(!writerRules(reponseRules.m_CallbackRules.m_UtilsRules, 85L))
						{
							return false;
						}
					}
					else
					{
						// With no size change needed, serializerRules returns true at once and
						// skips the byte-limit loop below.
						if(serializerRules)
						{
							return true;
						}
						bool supported = ConfigDescriptorState.AcceptedMimeTypes().Contains(reponseRules._StatusRules.MimeType);
						// Re-encodes with 85 only when the MIME type is not accepted, or the
						// format is "JPG" but the data is not "image/jpeg"; the short-circuit
						// keeps _InvocationRules from running otherwise.
						if((!supported || (reponseRules.m_CallbackRules.m_WrapperRules == "JPG" && reponseRules._StatusRules.MimeType != "image/jpeg")) && !_InvocationRules(85L))
						{
							return false;
						}
					}
					int attempts = 0;
					int next = 0;
					// Each pass makes one more reduction until the data length is at most the
					// limit; data already within it skips the loop.
					while(reponseRules._StatusRules.Data.Length > reponseRules.m_CallbackRules._ParserRules)
					{
						bool done;
						if(reponseRules.m_CallbackRules.m_UtilsRules == 0)
						{
							// With no size set, the first pass only re-encodes with 85; later
							// passes use m_ImporterRules while both sides exceed 1200, then take
							// _AttrRules entries in order, failing when they run out.
							if(attempts > 0)
							{
								if(issuerRules.Width > 1200 && issuerRules.Height > 1200)
								{
									done = m_ImporterRules();
								}
								else if(next < _AttrRules.Length)
								{
									done = _AttrRules[next++]();
								}
								else
								{
									return false;
								}
							}
							else
							{
								done = _InvocationRules(85L);
							}
						}
						else
						{
							// With a size set, only _AttrRules entries are used, one per pass, and
							// the method fails once they are used up.
							if(next >= _AttrRules.Length)
							{
								return false;
							}
							done = _AttrRules[next++]();
						}
						// Any step that returns false ends the whole method with false.
						if(!done)
						{
							return false;
						}
						attempts++;
					}
				}
				return true;
			}
		}
		private sealed partial class MapperSystemRole
		{
			public CancellationTokenSource m_AlgoRules;
			public MerchantSystemContainer _RecordRules;
			public FileInfo _EventRules;
			/// <summary>
			/// Index of the next entry in mappingRules; the rename loop starts from it, so a later
			/// call resumes where a cancelled run stopped.
			/// </summary>
			public int _ContextRules;
			/// <summary>
			/// Item1 holds the source path; Item2 gets the new path after a successful rename.
			/// </summary>
			public (string, string, int)[] mappingRules;
			public int helperRules;
			public int m_VisitorRules;
			public int m_FacadeRules;
			public Page _AdapterRules;
			public bool _CreatorRules;
			internal void RunBridge()
			{
				// Cancels only once; later calls do nothing.
				if(!m_AlgoRules.IsCancellationRequested)
				{
					m_AlgoRules.Cancel();
				}
			}
			internal void ComputeBridge()
			{
				// The current file name is appended null-safely, so a report before the first file
				// shows only the resource text.
				_RecordRules.PushSystem(Properties.Resources.SetDecorator() + _EventRules?.Name, _ContextRules, mappingRules.Length, helperRules, m_VisitorRules, m_FacadeRules, mappingRules.Length);
			}
			internal void PatchBridge()
			{
				var listener = new WrapperTagListener(true);
				WrapperTagListener.StartOperation();
				while(_ContextRules < mappingRules.Length)
				{
					var builder = new ConfigurationMapperStructBuilder();
					builder.m_ParameterRules = this;
					// Cancellation is checked before each file, so the file being moved always
					// finishes and _ContextRules stays on the first unprocessed entry.
					if(m_AlgoRules.IsCancellationRequested)
					{
						break;
					}
					builder.m_ConsumerRules = Path.GetFullPath(mappingRules[_ContextRules].Item1);
					string directory = Path.GetDirectoryName(builder.m_ConsumerRules);
					_EventRules = new FileInfo(builder.m_ConsumerRules);
					Action<string> report = builder.CloneBridge;
					string oldName = _EventRules.Name;
					// _CreatorRules selects which name transform is used.
					string newName = _CreatorRules ? FilterMapperStructBuilder.SearchPredicate().DisablePredicate(oldName) : FilterMapperStructBuilder.PreparePredicate().DisablePredicate(oldName);
					if(oldName != newName)
					{
						string newPath = Path.Combine(directory, newName);
						try
						{
							File.Move(builder.m_ConsumerRules, newPath);
							// The undo entry is recorded only after the move succeeds.
							WrapperTagListener.AddUndoRename(builder.m_ConsumerRules, newPath, listener);
							TestConnection(builder.m_ConsumerRules, newPath);
							mappingRules[_ContextRules].Item2 = newPath;
							helperRules++;
						}
						catch(Exception ex)
						{
							// Any exception in this block is reported through the builder and
							// counted as a failure.
							report(ex.Message);
							m_VisitorRules++;
						}
					}
					else
					{
						// A name that the transform leaves unchanged is counted without touching
						// the file.
						m_FacadeRules++;
					}
					// The index moves forward in every case, so a failed file is not retried by
					// this loop.
					_ContextRules++;
				}
				// The listener is disposed after the loop, including when it stops early on
				// cancellation.
				listener.Dispose();
			}
		}
	}
}
