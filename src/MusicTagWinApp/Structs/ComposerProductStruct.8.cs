/*
 * Handles the batch lyric and tag commands of a partial WinForms form: menu and button events ask
 * for confirmation, collect the selected list items and start async workers that read, write, copy
 * or check the tags of each file. Each batch worker method is async void and first awaits
 * Task.Yield, so it returns to its caller at once and the caller can then call ValidateContainer
 * on the progress form. Per-file work runs through Task.WhenAll, but every task first waits on the
 * shared gate ServerProduct.m_LocalConfig.Item2 and releases it in a finally block, which caps how
 * many files are handled at once. Each task checks the progress form's isEventStop and the shared
 * ServerProduct._IsCanceled flag, and result rows for queueContainer are handed back to the UI
 * thread through Invoke or BeginInvoke.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MusicTag.Utils;
using MusicTag.Annotations;
using MusicTagWinApp.Watchers;
using MusicTagWinApp.Controls;
using MusicTagWinApp.Common;
using MusicTagWinApp.Configurations;
using MusicTagWinApp.Handlers;
using MusicTagWinApp.Hosts;
using MusicTagWinApp.Utils;
using MusicTag;
using MusicTag.Interfaces;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Adapters.TagLibrary;
using MusicTag.Filter;
using MusicTag.Correctors;
using ConvertProduct = MusicTag.Factories.ConvertProduct;
using FormatProduct = MusicTag.Factories.FormatProduct;
using PredicateProduct = MusicTag.Factories.PredicateProduct;
using EncodingProduct = MusicTag.Farmework.EncodingProduct;
using EncodingProductAll = MusicTag.Adapters.TagLibrary.EncodingProduct;
using Action = System.Action;
using static MusicTagWinApp.Structs.ProducerProduct;

namespace MusicTagWinApp.Structs
{
	internal partial class ComposerProductStruct
	{
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void CalcDispatcher(object sender, EventArgs e)
		{
			// Copy work takes priority over write work: when both CloneAdapter and RateAdapter
			// hold entries, only the copy batch runs.
			if (ServerProduct.CloneAdapter().Any())
			{
				// The count fills the format placeholder of the confirmation text; declining the
				// prompt ends the handler without action.
				if (RuleResolver.SetupAlgo(string.Format($"{Properties.Resources.InvokeAdvisor()}\n{ServerProduct.CalcAdapter()}", ServerProduct.CloneAdapter().Count)))
				{
					var frmProgress = new RulesProduct(DestroyList());
					ForgotDispatcher(frmProgress);
					// ForgotDispatcher has already returned at its first await, so
					// ValidateContainer runs while the copy batch is still pending.
					frmProgress.ValidateContainer();
				}
			}
			else if (ServerProduct.RateAdapter.Any())
			{
				if (RuleResolver.SetupAlgo(string.Format($"{Properties.Resources.ComputeAdvisor()}\n{ServerProduct.WriteAdapter()}", ServerProduct.RateAdapter.Count)))
				{
					var frmProgress = new RulesProduct(DestroyList());
					PrintDispatcher(frmProgress);
					frmProgress.ValidateContainer();
				}
			}
			else
			{
				// With nothing queued in either adapter, the handler resets through AwakeProducer
				// and disables serviceAdapter so the command can't be started again empty.
				AwakeProducer(m_TokenAdapter, false);
				serviceAdapter.Enabled = false;
			}
		}

		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void CheckDispatcher(object sender, EventArgs e)
		{
			// The key passed here and by the handlers below is both the lookup key for the
			// operation's display name and the "lyrics_handle" value in ResolveDispatcher.
			ResolveDispatcher("menuStrip1.Batch.ReformatTimetag");
		}

		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void WriteDispatcher(object sender, EventArgs e)
		{
			ResolveDispatcher("menuStrip1.Batch.RemoveTimetag");
		}

		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void ComputeDispatcher(object sender, EventArgs e)
		{
			ResolveDispatcher("menuStrip1.Batch.DeleteLinesOfBlankText");
		}

		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void CloneDispatcher(object sender, EventArgs e)
		{
			ResolveDispatcher("menuStrip1.Batch.DeleteHeadTags");
		}

		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void InvokeDispatcher(object sender, EventArgs e)
		{
			ResolveDispatcher("menuStrip1.Batch.ImportLrcFile");
		}

		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void DefineDispatcher(object sender, EventArgs e)
		{
			// Cancelling the confirmation prompt stops the handler before any list items are
			// collected.
			if (!RuleResolver.SetupAlgo(string.Format($"{Properties.Resources.RunAdvisor()}\n{RateDispatcher()}", queueContainer.SelectedItems.Count)))
			{
				return;
			}
			var arrLvi = ConcatParser();
			// ConnectParser returns a nullable flag: null ends the command, and a value is passed
			// on as canCancelFileReadonly, which picks whether the original or the cleaned lyric
			// text is written.
			var res = ConnectParser(arrLvi);
			bool testPool;
			if (res == null)
			{
				return;
			}
			else
			{
				testPool = res.Value;
			}
			var frmProgress = new RulesProduct(DestroyList());
			// LogoutDispatcher returns at its first await, so ValidateContainer runs before any
			// file is processed.
			LogoutDispatcher(arrLvi, frmProgress, testPool);
			frmProgress.ValidateContainer();
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private string RateDispatcher()
		{
			StringBuilder stringBuilder;
			int i;

			stringBuilder = new StringBuilder();
			i = 0;
			foreach (ListViewItem item in queueContainer.SelectedItems)
			{
				if (i >= 10)
				{
					stringBuilder.Append($"...");
					break;
				}
				stringBuilder.Append($"{item.Text}\n");
				i++;
			}
			return stringBuilder.ToString();
		}
		/// <summary>
		/// 获取相对于指定目录的路径
		/// </summary>
		/// <param name="basePath">基准目录</param>
		/// <param name="path">文件路径</param>
		/// <returns>相对路径</returns>
		private static string GetRelativeFilePath(string basePath, string path)
		{
			if (string.IsNullOrEmpty(basePath) || string.IsNullOrEmpty(path))
			{
				return path;
			}
			// A trailing separator is added so Uri treats the base as a directory; without it the
			// last segment counts as a file name and would appear again in the relative result.
			var baseUri = new Uri(basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar);
			var relativeUri = baseUri.MakeRelativeUri(new Uri(path));
			// MakeRelativeUri gives escaped, forward-slash text, so escapes such as %20 are
			// decoded back to spaces and slashes become the platform separator.
			return Uri.UnescapeDataString(relativeUri.ToString()).Replace('/', Path.DirectorySeparatorChar);
		}
		/// <summary>
		/// 更新多个文件的标签信息
		/// </summary>
		/// <param name="itemInfos">包含多个文件路径、文本和模式信息的元组列表</param>
		/// <param name="frmProgress">进度条信息</param>
		/// <param name="isChs2Cht">指示是否为转换为繁体中文</param>
		private async void ViewDispatcher(ValueTuple<string, string, int>[] itemInfos, RulesProduct frmProgress, bool isChs2Cht)
		{
			await Task.Yield();
			if (itemInfos.Any())
			{
				var listChanged = new List<ListViewItem>();
				// The rows list is a plain List, so adds from parallel tasks are serialized with
				// this lock.
				object lockObj = new object();

				await Task.WhenAll(itemInfos.WithIndex().Select(async pairwr =>
				{
					(ValueTuple<string, string, int> valueC, int index) = pairwr;
					bool isMatch = false;
					(string filename, string text, int patternValueKey) = valueC;

					await ServerProduct.m_LocalConfig.Item2.WaitAsync().ConfigureAwait(false);

					try
					{
						if (Volatile.Read(ref frmProgress.isEventStop))
						{
							return;
						}

						if (Volatile.Read(ref ServerProduct._IsCanceled))
						{
							// After reporting the cancel, the shared flag is reset to false,
							// leaving the next batch free to run.
							CancelProducer(frmProgress, ServerProduct.m_TokenAdapter, -1);
							Volatile.Write(ref ServerProduct._IsCanceled, false);
							return;
						}

						string status;

						try
						{
							(string originalResultv, List<object> _, bool matched) = ServerProduct._MyMusicTagCache.WriteTags(filename, text, (IAdaptingPattern)MusicTagProduct.finalPatternCache[patternValueKey], containNonChineseLyrics: ServerProduct._ContainAscii);
							isMatch = matched;
							// Status is picked in order: a match while converting whose original
							// text is simplified Chinese, any other match, no match; an exception
							// gives the failure status instead.
							status = isMatch ? ((isChs2Cht && RuleResolver.IsChineseSimpleText(originalResultv)) ? Properties.Resources.RemoveSuccessResolver() : Properties.Resources.InsertSuccessResolver()) : Properties.Resources.LookupSuccessResolver();
						}
						catch (Exception ex)
						{
							status = Properties.Resources.RemoveFailureResolver();
							Trace.WriteLine(ex);
						}

						// Interlocked.Increment on the local copy of index then subtracting 1
						// gives back this item's own index, so the Tag is read from the queue item
						// at the same position as the input.
						string filenameF = (string)queueContainer.Items[Interlocked.Increment(ref index) - 1].Tag, shFileInfoPath = GetRelativeFilePath(ServerProduct._FolderPath, filename);

						await CloneResolver();

						if (ServerProduct._IsCanceled)
						{
							CancelProducer(frmProgress, ServerProduct.m_TokenAdapter, -1);
							ServerProduct._IsCanceled = false;
							return;
						}

						var lvi = new ListViewItem(new[] { Path.GetFileName(shFileInfoPath), status, Path.GetFileName((string)MusicTagProduct.finalPatternCache[patternValueKey]), shFileInfoPath, Path.GetFileName(filenameF), filenameF, (string)MusicTagProduct.finalPatternCache[patternValueKey] })
						{
							// Image 1 marks a match and 2 a miss. A status with the modification
							// prefix shows normal text on light green, one with the lookup prefix
							// black on white, and any other status red on pink.
							ImageIndex = isMatch ? 1 : 2,
							ToolTipText = !isMatch ? Properties.Resources.FailedTooltip() : string.Empty,
							ForeColor = status.Contains(Properties.Resources.ModificationPrefixCapture()) ? SystemColors.ControlText : status.Contains(Properties.Resources.LookupPrefixDetection()) ? Color.Black : Color.Red,
							BackColor = status.Contains(Properties.Resources.ModificationPrefixCapture()) ? Color.LightGreen : status.Contains(Properties.Resources.LookupPrefixDetection()) ? Color.White : Color.Pink
						};

						lock (lockObj)
							listChanged.Add(lvi);
					}
					finally
					{
						ServerProduct.m_LocalConfig.Item2.Release();
					}
				})).ConfigureAwait(false);

				// BeginInvoke only posts the row adds to the UI thread, so the method can finish
				// before they appear in the list.
				queueContainer.BeginInvoke(new Action(() =>
				{
					foreach (var item in listChanged)
					{
						CacheProducer(item);
					}
				}));
			}
			else
			{
				// With an empty batch only the progress form's text is updated, through
				// SwitchResolver.
				await SwitchResolver(frmProgress.UpdateParams, Properties.Resources.ConnectionLabelText(), -1);
			}
		}
		/// <summary>
		/// 批量处理选中文件的标签
		/// </summary>
		/// <param name="itemInfos">待处理的文件信息</param>
		/// <param name="frmProgress">进度条信息</param>
		/// <param name="valueMap">操作参数</param>
		/// <param name="canCancelFileReadonly">指示是否为可修改模式</param>
		/// <param name="needUpdatePictureResolution">数据更新时是否更新图片资源</param>
		private async void FillDispatcher(ProccesorList[] itemInfos, RulesProduct frmProgress, Dictionary<string, object> valueMap, bool canCancelFileReadonly, bool needUpdatePictureResolution = false)
		{
			await Task.Yield();
			if (itemInfos.Any())
			{
				ConcurrentBag<ListViewItem> bag = new ConcurrentBag<ListViewItem>();

				await Task.WhenAll(itemInfos.WithIndex().Select(async pairwr =>
				{
					(ProccesorList item, int index) = pairwr;
					string fileInfoPath = item.path;
					int shapeIdx = item.id;

					await ServerProduct.m_LocalConfig.Item2.WaitAsync().ConfigureAwait(false);

					try
					{
						if (Volatile.Read(ref frmProgress.isEventStop))
						{
							return;
						}

						if (Volatile.Read(ref ServerProduct._IsCanceled))
						{
							CancelProducer(frmProgress, ServerProduct.m_TokenAdapter, -1);
							Volatile.Write(ref ServerProduct._IsCanceled, false);
							return;
						}

						string status, lyMardFileDir = "";

						try
						{
							var err = false;
							try
							{
								var res = ServerProduct._MyMusicTagCache.WriteTags(fileInfoPath, lyMardFileDir, isEraseAllLyrics: true, needUpdatePictureResolution: needUpdatePictureResolution);
								// Item1.Item3 of the result is the write flag. A thrown write
								// sets err, so it reports the error status.
								err = !res.Item1.Item3;
								// TryJoin(null) turns the second part of the write result into one
								// traced string, so the expected and actual values can be compared
								// in the trace output.
								Trace.WriteLine($"Undo: {fileInfoPath} $ Expected: `{lyMardFileDir}` ---- Actual: {res.Item1.Item2.TryJoin(null)}");
							}
							catch (Exception fallbackSuccess)
							{
								err = true;
								Trace.WriteLine(fallbackSuccess);
							}

							// The error status covers both a thrown write and a write whose flag
							// came back false.
							status = err ? Properties.Resources.GenerateErrorPrefixDetection() : Properties.Resources.RollbackPrefixResolver();

							var ps = new FormatProduct(shapeIdx).GetPatternValue();

							string filenameF = Path.Combine(CheckProducer(), shFileInfoSum);
							string relativePath = GetRelativeFilePath(ServerProduct._FolderPath, fileInfoPath);

							ListViewItem lvi = new ListViewItem(new[] { Path.GetFileName(relativePath), status, Path.GetFileName(ps), relativePath, Path.GetFileName(filenameF), filenameF, (string)MusicTagProduct.finalPatternCache[shapeIdx] });

							bag.Add(lvi);
						}
						finally
						{
							// CloneResolver runs in the inner finally block, so it is awaited for
							// every file that got past the stop and cancel checks, whether or not
							// the row was built.
							await CloneResolver();
						}
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex);
					}
					finally
					{
						ServerProduct.m_LocalConfig.Item2.Release();
					}
				})).ConfigureAwait(false);

				// Invoke blocks until every row has been added through DeclareProducer on the UI
				// thread.
				queueContainer.Invoke(new Action(() =>
				{
					foreach (var lvi in bag)
					{
						DeclareProducer(lvi);
					}
				}));
			}
			else
			{
				await SwitchResolver(frmProgress.UpdateParams, Properties.Resources.ConnectionLabelText(), -1);
			}
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		/// <param name="frmProgress">进度条信息</param>
		private async void ForgotDispatcher(RulesProduct frmProgress)
		{
			await Task.Yield();
			await Task.Run(async () =>
			{
				using (var progress = frmProgress is null ? new RulesProduct(DestroyList()) : frmProgress)
				{
					var itemInfos = ConcatParser().Reverse().ToArray();
					await Task.WhenAll(itemInfos.WithIndex().Select(async pairwr =>
					{
						(ProccesorList item, int index) = pairwr;
						string fileInfoPath = item.path;

						await ServerProduct.m_LocalConfig.Item2.WaitAsync().ConfigureAwait(false);

						try
						{
							if (ServerProduct._IsCanceled)
							{
								CancelProducer(progress, ServerProduct.m_TokenAdapter, -1);
								ServerProduct._IsCanceled = false;
								return;
							}

							try
							{
								// A failing copy is traced and skipped, so one bad file doesn't
								// stop the rest of the batch.
								ServerProduct._MyMusicTagCache.CopyTags(fileInfoPath, true);
							}
							catch (Exception ex)
							{
								Trace.WriteLine(ex);
							}
						}
						finally
						{
							// CloneResolver is awaited before the gate is released, so it still
							// counts against the concurrency limit.
							await CloneResolver();
							ServerProduct.m_LocalConfig.Item2.Release();
						}
					})).ConfigureAwait(false);
				}
			}).ConfigureAwait(false);
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		/// <param name="frmProgress">进度条信息</param>
		private async void PrintDispatcher(RulesProduct frmProgress)
		{
			// With a sorter set on the list, GenProducer runs first, before any selected items are
			// read.
			if (queueContainer.ListViewItemSorter != null)
			{
				GenProducer(MapAdapter);
			}
			// The text is read on the UI thread before the first await, because later code may run
			// off it.
			var useExternLyricsModifierObj = QuestResolver().Text;
			var result = new List<(string, string, int)>();
			// Whether this batch converts is fixed once here from LookupParser's type and passed
			// to ResolveMerchant.
			var isChs2Cht = LookupParser().Type == PoolConstHintConsumer.ConstPrefix;
			await Task.Yield();
			// Only selected items whose Tag key is found in MergeDict give a tuple of path,
			// combined text and mode; other items are skipped.
			await Task.WhenAll(queueContainer.SelectedItems.OfType<ListViewItem>().WithIndex().Select(async pair =>
			{
				await ServerProduct.m_LocalConfig.Item2.WaitAsync().ConfigureAwait(false);
				try
				{
					(ListViewItem lvi, int idx) = pair;
					if (ServerProduct._IsCanceled)
					{
						CancelProducer(frmProgress, ServerProduct.m_TokenAdapter, -1);
						ServerProduct._IsCanceled = false;
						return;
					}
					string itemKey = (string)lvi.Tag;
					if (MergeDict.TryGetValue(itemKey, out var formParams))
					{
						string text = formParams.Combine();
						if (text.Length > 0)
						{
							// Only non-empty combined text is passed to DeclarationProducer, but
							// every found item still adds a tuple.
							DeclarationProducer(useExternLyricsModifierObj, text);
						}
						// result is a plain List shared by the parallel tasks, so each add takes
						// its lock.
						lock (result)
							result.Add(((string)lvi.SubItems[pathText].Tag, text, Convert.ToInt32(lvi.SubItems[modeText].Tag)));
					}
				}
				finally
				{
					ServerProduct.m_LocalConfig.Item2.Release();
				}
			}));
			// The mode tabs and the per-property buttons are disabled while the batch runs and
			// turned back on in the steps after ResolveMerchant completes.
			tabControlMode.Enabled = false;
			foreach (var propInfo in PropProducer())
			{
				// The button is picked from the list stored under KillAdvisor() by the index
				// ListProducer gives for this entry.
				Button buttonVar = ((List<Button>)ServerProduct._FinalParams.GetTargetByName(KillAdvisor()))[ListProducer(propInfo)];
				DisableParser(buttonVar, buttonVar == propInfo.Key && !propInfo.Value);
			}
			DisableProducer(pictureBox1);

			buttonCancel.Text = Properties.Resources.TerminateLabel();
			ValidateParser(false);
			// The second list is passed empty, so ResolveMerchant only gets the path, text and
			// mode tuples gathered above.
			await ResolveMerchant(result, new List<(string, string, bool)>(), frmProgress, posValidateFormError, isChs2Cht);
			SwapResolver(false);
			NotifyParser();
			tabControlMode.Enabled = true;
			EnableResolver(foldTest);
			EnableAlgorithm(foldFilter);
			EnableConsumer(ValidateParser(), ValidateResolver(), pictureBox1);
			PushProducer();
			CacheResolver();
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		/// <param name="itemInfos">待处理的文件信息</param>
		/// <param name="frmProgress">进度条信息</param>
		/// <param name="canCancelFileReadonly">指示是否保留原始文本</param>
		private async void LogoutDispatcher(ProccesorList[] itemInfos, RulesProduct frmProgress, bool canCancelFileReadonly)
		{
			await Task.Yield();
			if (itemInfos.Any())
			{
				await Task.WhenAll(itemInfos.WithIndex().Select(async pairwr =>
				{
					(ProccesorList item, int index) = pairwr;
					string fileInfoPath = item.path;
					int shapeIdx = item.id;

					await ServerProduct.m_LocalConfig.Item2.WaitAsync().ConfigureAwait(false);

					try
					{
						if (Volatile.Read(ref frmProgress.isEventStop))
						{
							return;
						}

						if (Volatile.Read(ref ServerProduct._IsCanceled))
						{
							CancelProducer(frmProgress, ServerProduct.m_TokenAdapter, -1);
							Volatile.Write(ref ServerProduct._IsCanceled, false);
							return;
						}

						bool success = false;

						string status;

						try
						{
							var convertToc = ServerProduct._MyMusicTagCache.ReadTags(fileInfoPath);
							success = convertToc.Item1;
							string result = TimetagRegrex.ReplaceTimestampWithoutPattern(convertToc.Item2, MusicTag.Properties.Resources.AutocorrectReplacement());
							// The nested condition comes down to: canCancelFileReadonly true
							// writes the text as read, false writes the text with time tags
							// replaced.
							string originalModifyResultText = !canCancelFileReadonly ? result : canCancelFileReadonly ? convertToc.Item2 : result;

							List<object> infoObjectList = new List<object>();
							// When the write flag differs from the read flag, WriteTagsToFiles
							// decides success; when they match, the read flag stands. For example,
							// read true and write false give the WriteTagsToFiles result.
							success = success != ServerProduct._MyMusicTagCache.WriteTags(fileInfoPath, originalModifyResultText, isEraseAllLyrics: false).Item1 ? ServerProduct._MyMusicTagCache.WriteTagsToFiles(fileInfoPath, infoObjectList) : success;
						}
						catch (Exception ex)
						{
							Trace.WriteLine(ex);
						}

						// A thrown exception leaves success at its last value, which is false when
						// the read itself threw.
						status = success ? Properties.Resources.LoadingCompleteResolver() : Properties.Resources.ProcessError();

						ListViewItem lvi = new ListViewItem(new[] { Path.GetFileName(fileInfoPath), status, Path.GetFileName((string)MusicTagProduct.finalPatternCache[shapeIdx]), fileInfoPath, Path.GetFileName(fileInfoPath), Path.Combine(CheckProducer(), shFileInfoSum), (string)MusicTagProduct.finalPatternCache[shapeIdx] });

						await CloneResolver();

						// The cancel check comes after the row is built but before it is posted,
						// so a cancelled item gets no row.
						if (ServerProduct._IsCanceled)
						{
							CancelProducer(frmProgress, ServerProduct.m_TokenAdapter, -1);
							ServerProduct._IsCanceled = false;
							return;
						}

						queueContainer.BeginInvoke(new Action(() =>
						{
							CacheProducer(lvi);
						}));
					}
					finally
					{
						ServerProduct.m_LocalConfig.Item2.Release();
					}
				})).ConfigureAwait(false);
			}
			else
			{
				await SwitchResolver(frmProgress.UpdateParams, Properties.Resources.ConnectionLabelText(), -1);
			}
		}
		/// <summary>
		/// 确认并批量处理选中的文件
		/// </summary>
		/// <param name="info">操作名称的资源键</param>
		private void ResolveDispatcher(string info)
		{
			int taskCount;
			Dictionary<string, object> keyValuePairsProcessing;

			taskCount = queueContainer.SelectedItems.Count;
			// With no selection, no prompt is shown and nothing runs.
			if (taskCount == 0)
			{
				return;
			}
			if (!RuleResolver.SetupAlgo(string.Format($"{Properties.Resources.CheckAdvisor()}({threadInterpreter.GetString(info)})\n{RateDispatcher()}", taskCount)))
			{
				return;
			}

			keyValuePairsProcessing = new Dictionary<string, object>()
			{
				{ "lyrics_handle", info }
			};
			RulesProduct frmProgress = new RulesProduct(DestroyList());
			ProccesorList[] arrLvi = ConcatParser();
			var res = ConnectParser(arrLvi);
			if (res == null)
			{
				return;
			}
			// Picture resolution is not updated for these menu batches, since the last argument is
			// fixed to false.
			FillDispatcher(arrLvi, frmProgress, keyValuePairsProcessing, res.Value, false);
			frmProgress.ValidateContainer();
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		/// <param name="itemInfos">待处理的文件信息</param>
		/// <param name="frmProgress">进度条信息</param>
		private async void RevertDispatcher(ProccesorList[] itemInfos, RulesProduct frmProgress)
		{
			await Task.Yield();
			if (itemInfos.Any())
			{
				await Task.WhenAll(itemInfos.WithIndex().Select(async pairwr =>
				{
					(ProccesorList item, int index) = pairwr;
					string fileInfoPath = item.path;
					// Here the stop flag is checked before waiting on the gate, so a stopped batch
					// doesn't queue for it.
					if (Volatile.Read(ref frmProgress.isEventStop))
					{
						return;
					}
					await ServerProduct.m_LocalConfig.Item2.WaitAsync().ConfigureAwait(false);

					try
					{
						if (Volatile.Read(ref ServerProduct._IsCanceled))
						{
							CancelProducer(frmProgress, ServerProduct.m_TokenAdapter, -1);
							Volatile.Write(ref ServerProduct._IsCanceled, false);
							return;
						}

						byte[] doubleTextEncodingPattern = new byte[] { 239, 187, 191 };
						// The second prefix candidate is ten space characters converted to bytes.
						byte[] singleQuoteBracketIndex = new string(' ', 10).Select(c => (byte)c).ToArray();
						int t = 0;
						var result = ServerProduct._MyMusicTagCache.GetExtractedLyrics(fileInfoPath);
						if (result.Item2 != null)
						{
							// Both searches compare only the first byte of each prefix and take
							// the first matching position.
							var doubleTextEncodingPatternIndex = result.Item1.Select((b, i) => (b, i)).Where(p => p.Item1 == doubleTextEncodingPattern[0]).Select(p => p.Item2);
							var singleQuoteBracketIndexBanIndex = result.Item1.Select((b, i) => (b, i)).Where(p => p.Item1 == singleQuoteBracketIndex[0]).Select(p => p.Item2);
							if (doubleTextEncodingPatternIndex.Any())
							{
								// A prefix is kept only when its first byte is at index 0; in
								// every other case the empty array is used and t becomes 0, so no
								// bytes are skipped.
								doubleTextEncodingPattern = doubleTextEncodingPatternIndex.First() == 0 ? doubleTextEncodingPattern : new byte[0];
							}
							else if (singleQuoteBracketIndexBanIndex.Any())
							{
								doubleTextEncodingPattern = singleQuoteBracketIndexBanIndex.First() == 0 ? singleQuoteBracketIndex : new byte[0];
							}
							else
							{
								doubleTextEncodingPattern = new byte[0];
							}

							t = doubleTextEncodingPattern.Length;
							// The text is decoded only when the bytes after the prefix are
							// detected as the same encoding that was extracted; otherwise the
							// trace records a text length of 0.
							if (result.Item1.Skip(t).ToArray().DetectEncoding() == result.Item2)
							{
								byte[] lyricsData = result.Item1.Skip(t).ToArray();
								using LrcContainer lrcContainer = new LrcContainer(lyricsData, result.Item2);
								// Newlines are made CRLF without doubling existing ones. For
								// example, "a\r\nb" becomes "a\r\r\nb" after the first replace and
								// "a\r\nb" after the second.
								string lrc = lrcContainer.m_InvokeParams.GetText(false).Replace("\n", "\r\n").Replace("\r\r", "\r");
								// TryAdd fails for a byte digest already present, so the trace
								// line is written only the first time a given lyric payload is
								// seen.
								if (deplicatedTextProcessor.TryAdd(FurorProducer.CalcDigest(lyricsData), bracketedTextScalarLruProducer.Digest(lrc)))
								{
									Trace.WriteLine($"DC-Verify Info: `{lyricsData.Length}`, `{lrc.Length}`, `{fileInfoPath}`");
								}
							}
							else
							{
								Trace.WriteLine($"DC-Verify Info: `{result.Item1.Length}`, `{0}`, `{fileInfoPath}`");
							}
						}
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex);
					}
					finally
					{
						ServerProduct.m_LocalConfig.Item2.Release();
					}
				})).ConfigureAwait(false);
			}
			else
			{
				await SwitchResolver(frmProgress.UpdateParams, Properties.Resources.ConnectionLabelText(), -1);
			}
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		/// <param name="itemInfos">待处理的文件信息</param>
		/// <param name="frmProgress">进度条信息</param>
		private async void SelectMerchant(ProccesorList[] itemInfos, RulesProduct frmProgress)
		{
			await Task.Yield();
			if (!itemInfos.Any())
			{
				return;
			}
			await ResolveMerchant(itemInfos.Select(item => (item.path, item.id)), true, frmProgress, filterInfoEmpty);
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		/// <param name="itemInfos">待处理的文件信息</param>
		/// <param name="frmProgress">进度条信息</param>
		private async void DestroyMerchant(ProccesorList[] itemInfos, RulesProduct frmProgress)
		{
			await Task.Yield();
			if (itemInfos.Any())
			{
				await Task.WhenAll(itemInfos.WithIndex().Select(async pairwr =>
				{
					if (Volatile.Read(ref frmProgress.isEventStop))
					{
						return;
					}
					await ServerProduct.m_LocalConfig.Item2.WaitAsync().ConfigureAwait(false);

					try
					{
						if (Volatile.Read(ref ServerProduct._IsCanceled))
						{
							CancelProducer(frmProgress, ServerProduct.m_TokenAdapter, -1);
							Volatile.Write(ref ServerProduct._IsCanceled, false);
							return;
						}

						FileChangeAliteProducer(ServerProduct._FolderPath);
					}
					finally
					{
						await CloneResolver();
						ServerProduct.m_LocalConfig.Item2.Release();
					}
				})).ConfigureAwait(false);
			}
			else
			{
				await SwitchResolver(frmProgress.UpdateParams, Properties.Resources.ConnectionLabelText(), -1);
			}
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void ReadMerchant(object sender, EventArgs e)
		{
			if (_FacadeInterpreter == null)
			{
				return;
			}
			if (!_FacadeInterpreter.RateIdentifier())
			{
				return;
			}
			var itemKey = (string)((Button)sender).Tag;
			var form = new MessageProduct();
			SetupProducer(form, _FacadeInterpreter);
			form.SortResolver(new[] { itemKey });

			form.DisableResolver(new[] { CustomizeMerchant()[itemKey].Text });

			if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			// The current combo text is passed in as the base, so ReadParams builds the new value
			// from it.
			CustomizeMerchant()[itemKey].Text = _FacadeInterpreter.ReadParams(itemKey, PrinterResolver.RateParams()[form.PopResolver()], CustomizeMerchant()[itemKey].Text);
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void PublishMerchant(object sender, EventArgs e)
		{
			if (_FacadeInterpreter == null)
			{
				return;
			}
			if (!_FacadeInterpreter.RateIdentifier())
			{
				return;
			}
			// These ten keys are offered together, and after OK each one's combo text is rewritten
			// in this order.
			string[] itemKeys = { "title", "artist", "album", "year", "genre", "albumartist", "composer", "lyricist", "comment", "lyrics" };
			var form = new MessageProduct();
			SetupProducer(form, _FacadeInterpreter);
			form.SortResolver(itemKeys);
			// Each key's current value is found through DeleteMerchant and shown in the dialog.
			form.DisableResolver(itemKeys.Select(DeleteMerchant).ToArray());

			if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			foreach (string itemKey in itemKeys)
			{
				// ListProducer(form) is evaluated again for each key, and its result indexes the
				// same RateParams table used by the single-key handler.
				CustomizeMerchant()[itemKey].Text = _FacadeInterpreter.ReadParams(itemKey, PrinterResolver.RateParams()[ListProducer(form)], CustomizeMerchant()[itemKey].Text);
			}
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void InterruptMerchant(object sender, EventArgs e)
		{
			// Every combo box's text is passed through the ListRegistry validator, which
			// overwrites all tag fields at once.
			foreach (ComboBox physicsState in CustomizeMerchant().Values)
			{
				physicsState.Text = MusicTag.Filter.DispatcherMerchant.ListRegistry().ValidateRegistry(physicsState.Text);
			}
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void PushMerchant(object sender, EventArgs e)
		{
			// Same as the handler above, but with the LoginRegistry validator.
			foreach (ComboBox physicsState in CustomizeMerchant().Values)
			{
				physicsState.Text = MusicTag.Filter.DispatcherMerchant.LoginRegistry().ValidateRegistry(physicsState.Text);
			}
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void FlushMerchant(object sender, EventArgs e)
		{
			if (_FacadeInterpreter == null)
			{
				return;
			}
			var form = new PredicateProduct();
			form.PushAdapter(_FacadeInterpreter.CreateParams());

			if (CloneProducer(form) != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			var batchTimetagContainer = new TestsParams
			{
				m_UtilsParams = this,
				m_InvocationParams = form.ReflectAdapter()
			};
			PageSystemConsumer.InsertResolver<string>(ServerProduct.bridgeProduct, batchTimetagContainer.CreateEvent);
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void ReflectMerchant(object sender, EventArgs e)
		{
			// A menu item whose Tag is a Web.SOURCE gives that source; any other sender, or a
			// missing or different Tag, gives null.
			var dictProcessType = sender switch
			{
				ToolStripMenuItem toolStripMenuItem when toolStripMenuItem.Tag is Web.SOURCE tag => tag,
				_ => (Web.SOURCE?)null
			};
			// Both branches pass the same value, so CreateDispatcher gets either the chosen source
			// or null.
			if (dictProcessType == null)
			{
				CreateDispatcher(null);
			}
			else
			{
				CreateDispatcher(dictProcessType);
			}
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void PostMerchant(object sender, EventArgs e)
		{
			// Same sender to source mapping as ReflectMerchant, here passed to SetDispatcher.
			var source = sender switch
			{
				ToolStripMenuItem toolStripMenuItem when toolStripMenuItem.Tag is Web.SOURCE tag => tag,
				_ => (Web.SOURCE?)null
			};
			if (source == null)
			{
				SetDispatcher(null);
			}
			else
			{
				SetDispatcher(source);
			}
		}
		/// <summary>
		/// 通用处理函数
		/// </summary>
		private void UpdateMerchant(object sender, EventArgs e)
		{
			// Same sender to source mapping, here passed to DeleteDispatcher, with null for
			// senders that aren't tagged menu items.
			var source = sender switch
			{
				ToolStripMenuItem toolStripMenuItem when toolStripMenuItem.Tag is Web.SOURCE tag => tag,
				_ => (Web.SOURCE?)null
			};
			if (source != null)
			{
				DeleteDispatcher(source);
			}
			else
			{
				DeleteDispatcher(null);
			}
		}
	}
}
