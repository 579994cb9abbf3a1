/*
 * Saves edited tags, pictures and lyrics back to audio files on a worker thread while a progress
 * window shows counts and lets the user cancel. SaveTags passes its inputs to an
 * AnnotationDescriptorState, whose ExcludeBridge does the work. SaveAllTags walks the undo entries
 * from WrapperTagListener itself, opening each file, applying the stored values and saving it.
 * Both methods give the progress window a cancel callback and a progress callback before starting,
 * and they share their counters with those callbacks through captured state. When the worker ends,
 * they close the window with PrepareSystem and build a (text, flag) result for the list refresh.
 * The nested AnnotationRules and GetterStubSerializer hold a per-file report step and a cancel
 * step shaped like the delegates in SaveAllTags.
 */
using MusicTag;
using MusicTag.States;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
    /// <summary>
    /// 乐符号属性类
    /// </summary>
    internal partial class StateFieldInstance : Form
    {
        private sealed partial class AnnotationRules
        {
            /// <summary>
            /// Reports one file's outcome for the SaveTags path. It logs the text through
            /// DatabaseMapper.InitContainer, prefixed with paramsRules._RuleRules and ": ". It then
            /// passes the processed item's name and the outcome text to ValidateToken on the shared
            /// result Page, two calls per report.
            /// </summary>
            internal void ConcatBridge(string res)
            {
                // A null argument means the file succeeded, so it is shown as
                // Resources.Successfully.
                if (res == null)
                {
                    res = Resources.Successfully;
                }
                // An error recorded on m_PropertyRules takes priority over both a passed message
                // and the success text.
                if (!string.IsNullOrWhiteSpace(m_PropertyRules.GetError()))
                {
                    res = m_PropertyRules.GetError();
                }
                DatabaseMapper.InitContainer(paramsRules._RuleRules + ": " + res);
                paramsRules.itemRules._InstanceRules.ValidateToken(paramsRules.itemRules.m_ProccesorRules.Name);
                paramsRules.itemRules._InstanceRules.ValidateToken(res);
            }
        }

        private sealed partial class GetterStubSerializer
        {
            public CancellationTokenSource procRules;
            public int _QueueRegistry;
            public List<(string, string, bool)> tokenRegistry;
            public MerchantSystemContainer m_ObjectRegistry;
            public FileInfo fieldRegistry;
            public int _SystemRegistry;
            public int _TagRegistry;
            public int _MapperRegistry;
            public Page descriptorRegistry;
            public StateFieldInstance m_InterceptorRegistry;

            /// <summary>
            /// Cancel callback: it only calls Cancel when no cancellation is pending yet, so
            /// repeated clicks on the progress window's cancel control do nothing after the first.
            /// </summary>
            internal void ReflectBridge()
            {
                if (!procRules.IsCancellationRequested)
                {
                    procRules.Cancel();
                }
            }
        }

        /// <summary>
        /// 保存标签、图片、歌词
        /// </summary>
        private async void SaveTags(MerchantSystemContainer frmProgress, MerchantGlobal[] itemInfos, Dictionary<string, object> valueMap, bool canCancelFileReadonly, bool needUpdatePictureResolution)
        {
            // All inputs, counters and the result Page live on this one object, so the worker
            // (ExcludeBridge) and the progress-window callbacks (CollectBridge, ForgotBridge) read
            // and write the same state.
            AnnotationDescriptorState cdpInner = new AnnotationDescriptorState();
            cdpInner.m_ParamRules = frmProgress;
            cdpInner._ProcessRules = itemInfos;
            cdpInner.merchantRules = valueMap;
            cdpInner.m_TestsRules = this;
            cdpInner.clientRules = canCancelFileReadonly;
            cdpInner._PublisherRules = needUpdatePictureResolution;
            cdpInner._PolicyRules = new CancellationTokenSource();
            // SaveAllTags registers its cancel delegate through SortSystem in the same way, so
            // CollectBridge is registered at the same point as that cancel hook.
            cdpInner.m_ParamRules.SortSystem(cdpInner.CollectBridge);
            // The four counters and the current item must be reset before the progress callback is
            // registered and before the worker starts reading them.
            cdpInner._RefRules = 0;
            cdpInner._DatabaseRules = 0;
            cdpInner.m_FactoryRules = 0;
            cdpInner.m_DispatcherRules = 0;
            cdpInner.m_ProccesorRules = null;
            // The progress callback is registered after the counters are zeroed, so it never
            // reports values left over from an earlier run.
            cdpInner.m_ParamRules.CancelSystem(cdpInner.ForgotBridge);
            Stopwatch sw = new Stopwatch();
            cdpInner._InstanceRules = new Page();
            sw.Start();
            try
            {
                // The token is passed to Task.Run as well as held in _PolicyRules. If it is
                // cancelled before the task starts, the await throws OperationCanceledException.
                // That exception is swallowed so the window still closes and partial results are
                // still shown.
                await Task.Run(() => cdpInner.ExcludeBridge(), cdpInner._PolicyRules.Token);
            }
            catch (OperationCanceledException)
            {
            }
            cdpInner.m_ParamRules.PrepareSystem();
            (string, bool) result = default;
            result.Item2 = false;
            // With several items, ApplyTagsResult and ResultStatus are formatted with the four
            // counters in order: _RefRules, _DatabaseRules, m_FactoryRules, m_DispatcherRules.
            // With one item, the header depends on which counter is non-zero.
            if (cdpInner._ProcessRules.Length > 1)
            {
                result.Item1 = string.Concat(string.Format(string.Concat(Resources.ApplyTagsResult, "\n", Resources.ResultStatus), cdpInner._RefRules, cdpInner._DatabaseRules, cdpInner.m_FactoryRules, cdpInner.m_DispatcherRules), "\n", cdpInner._InstanceRules.ToString());
            }
            else if (cdpInner._RefRules > 0)
            {
                result.Item1 = string.Concat(Resources.ApplyTagsResult, "\n", cdpInner._InstanceRules.ToString());
            }
            else if (cdpInner.m_FactoryRules > 0)
            {
                result.Item1 = string.Concat(Resources.SomeFilesFailed, "\n", cdpInner._InstanceRules.ToString());
            }
            else
            {
                // Item2 is true only when a single item was neither counted in _RefRules nor in
                // m_FactoryRules. The text is then just the collected per-file lines.
                result.Item1 = cdpInner._InstanceRules.ToString();
                result.Item2 = true;
            }
            GC.Collect();
            sw.Stop();
            // The counted result is handed on to RefreshSelectedTags, which receives it only after
            // the progress window has been closed.
            RefreshSelectedTags(false, true, true, result);
        }

        /// <summary>
        /// 保存所有被修改的标签
        /// </summary>
        private async void SaveAllTags(MerchantSystemContainer frmProgress)
        {
            // This token is never passed to Task.Run below. The worker loop checks it itself at
            // the top of each iteration, so a cancel takes effect only between files, never
            // partway through one.
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            frmProgress.SortSystem(delegate
            {
                if (!cancelTokenSource.IsCancellationRequested)
                {
                    cancelTokenSource.Cancel();
                }
            });
            // 包含 MusicTag.States.ConfigDescriptorState 实例的列表
            List<ConfigDescriptorState> descriptorStates = WrapperTagListener.GetUndoEntries();
            // These counters and fi are captured by both the worker and the progress delegate. The
            // delegate reads them while the worker thread is changing them.
            int iChangeTagsCount = 0;
            int iKeepFileTagsCount = 0;
            int iFailedCount = 0;
            int iCurCount = 0;
            FileInfo fi = null;
            frmProgress.CancelSystem(delegate
            {
                // The guard stops progress pushes once the loop has moved past the last entry,
                // whether it finished or broke early.
                if (iCurCount < descriptorStates.Count)
                {
                    frmProgress.PushSystem(string.Concat(Resources.SavingTags, fi?.Name), iCurCount, descriptorStates.Count, iChangeTagsCount, iKeepFileTagsCount, iFailedCount, descriptorStates.Count);
                }
            });
            Stopwatch innerSw = new Stopwatch();
            Page innerResult = new Page();
            innerSw.Start();
            await Task.Run(delegate
            {
                // This one WrapperTagListener is created on the worker thread, used only for
                // DeleteEntry calls, and disposed after the loop.
                WrapperTagListener wrapperTag = new WrapperTagListener(true);
                for (; iCurCount < descriptorStates.Count; iCurCount++)
                {
                    if (cancelTokenSource.IsCancellationRequested)
                    {
                        break;
                    }
                    ConfigDescriptorState descriptor = descriptorStates[iCurCount];
                    try
                    {
                        string text = descriptor["filepath"] as string;
                        fi = new FileInfo(text);
                        // The old write time is read before the file is opened and saved, so it
                        // can be restored after saving if SaveTagsKeepUpdateTime is on.
                        DateTime lastWriteTime = fi.LastWriteTime;
                        bool needChangeTime = false;
                        using (ConfigDescriptorState inst = new ConfigDescriptorState(text))
                        {
                            // Reports one file's outcome. A null result means success, and a
                            // non-blank GetError() message on the instance replaces whatever
                            // text was passed in.
                            Action<string> action = delegate (string res)
                            {
                                if (res == null)
                                {
                                    res = Resources.Successfully;
                                }
                                if (!string.IsNullOrWhiteSpace(inst.GetError()))
                                {
                                    res = inst.GetError();
                                }
                                DatabaseMapper.InitContainer(text + ": " + res);
                                innerResult.ValidateToken(fi.Name);
                                innerResult.ValidateToken(res);
                            };
                            // needChangeTime is set only for opened files. A file that cannot be
                            // opened is counted as kept, and its timestamp is left alone.
                            if (inst.IsOpened())
                            {
                                needChangeTime = true;
                                // Text fields and lyrics are read from disk first. SetupTag then
                                // overlays the values stored in the descriptor onto this freshly
                                // read instance.
                                inst.ReadTextFields();
                                inst.ReadLyrics();

                                WrapperTagListener.SetupTag(descriptor, inst);

                                string failReason;
                                // A non-null QueryTag result marks the file failed. The continue
                                // leaves the using block, so inst is still disposed, and it also
                                // skips the timestamp restore. The for increment still advances
                                // iCurCount.
                                if ((failReason = WrapperTagListener.QueryTag(descriptor)) != null)
                                {
                                    action(Resources.FailedWhileSave + ":" + failReason);
                                    iFailedCount++;
                                    continue;
                                }

                                // The picture list is only handled when the descriptor has an
                                // allpicturedata entry, so files without picture edits keep their
                                // existing pictures.
                                if (descriptor.TryGetValue("allpicturedata", out object lastPictureRead))
                                {
                                    List<ConfigDescriptorState.TestsRegistry> pic = lastPictureRead as List<ConfigDescriptorState.TestsRegistry>;
                                    QueryInterceptor(pic, true);
                                    // Any picture with ConvertFailed set after QueryInterceptor
                                    // makes the whole file fail, and the picture list is not
                                    // written to inst.
                                    if (pic.Exists((MusicTag.States.ConfigDescriptorState.TestsRegistry c) => c.ConvertFailed))
                                    {
                                        action(Resources.WritePictureFailDueToRevertPictureModification);
                                        iFailedCount++;
                                        continue;
                                    }
                                    inst["allpicturedata"] = pic;
                                }

                                // Only a true SaveChanges() counts as a change; otherwise the
                                // file is counted as kept, the same as when IsOpened() is false.
                                if (inst.SaveChanges())
                                {
                                    // Lyrics are written to a separate file only after a
                                    // successful tag save, only when the setting is on and only
                                    // when the text is not blank.
                                    if (MusicTagWinApp.Properties.Settings.Default.SaveLrcWhileSaveTags)
                                    {
                                        string s = inst["lyrics"] as string;
                                        if (s != null && !string.IsNullOrWhiteSpace(s))
                                        {
                                            try
                                            {
                                                // The encoding is looked up by the name stored in
                                                // settings. A bad name makes GetEncoding throw, and
                                                // that is caught with the write failure below.
                                                string text2 = MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding;
                                                File.WriteAllText(DatabaseMapper.CheckContainer(descriptor["filepath"] as string, inst), s, System.Text.Encoding.GetEncoding(text2));
                                            }
                                            catch (Exception ex3)
                                            {
                                                // A lyrics failure is reported but does not change
                                                // the counts. action(null) below still runs, so the
                                                // file gets both a failure line and a success line
                                                // and is counted as changed.
                                                action(Resources.FailedWhileSaveLyrics + ", " + ex3.Message);
                                            }
                                        }
                                    }

                                    // When the descriptor carries a tags_history_serial string,
                                    // that serial is passed to DeleteEntry only after SaveChanges
                                    // succeeded.
                                    string obj = descriptor["tags_history_serial"] as string;
                                    if (obj != null)
                                    {
                                        WrapperTagListener.DeleteEntry(obj, wrapperTag);
                                    }

                                    action(null);
                                    iChangeTagsCount++;
                                }
                                else
                                {
                                    action(null);
                                    iKeepFileTagsCount++;
                                }
                            }
                            else
                            {
                                action(null);
                                iKeepFileTagsCount++;
                            }
                        }
                        // The restore runs after the using block has disposed inst, so it is
                        // applied once the save has finished.
                        if (needChangeTime && MusicTagWinApp.Properties.Settings.Default.SaveTagsKeepUpdateTime)
                        {
                            try
                            {
                                // EXE程序可能会因为无权限修改而报错
                                fi.LastWriteTime = lastWriteTime;
                            }
                            catch (Exception ex)
                            {
                                // A failed timestamp restore is logged and recorded in the result
                                // but not counted in iFailedCount, because the tags themselves
                                // were saved.
                                DatabaseMapper.InitContainer(descriptor["filepath"] as string + ": " + ex.Message);
                                innerResult.ValidateToken(fi.Name);
                                innerResult.ValidateToken(ex.Message);
                            }
                        }
                    }
                    catch (Exception ex4)
                    {
                        // Any other exception, such as a missing filepath or an I/O error, counts
                        // the file as failed. When fi is still null, the label falls back to the
                        // descriptor path, then to Resources.Unknown.
                        iFailedCount++;
                        innerResult.ValidateToken(fi == null ? ((descriptor["filepath"] as string) ?? Resources.Unknown) : fi?.Name);
                        innerResult.ValidateToken((string)ex4.Message);
                        DatabaseMapper.InitContainer((descriptor["filepath"] as string) + ": " + ex4.Message);
                    }
                }
                wrapperTag.Dispose();
            }, CancellationToken.None);
            // 被修改了的 item 在内存实例中的索引
            List<MerchantGlobal> merchantGlobals = new List<MerchantGlobal>();
            // Each row whose path matches a saved descriptor is collected with its row index and
            // path, so RefreshTags can reload just those rows.
            for (int i = 0; i < AllRows.Count; i++)
            {
                ListViewItem listItem = AllRows[i].Item1;
                // The path in the descriptor is compared with the list item's Tag as text.
                if (descriptorStates.Find((ConfigDescriptorState reference) => reference["filepath"] as string == listItem.Tag as string) != null)
                {
                    merchantGlobals.Add(new MerchantGlobal
                    {
                        m_InstanceGlobal = i,
                        _TestsGlobal = listItem.Tag as string
                    });
                }
            }
            // The worker has finished here, so the progress window is closed before the result
            // text is built.
            frmProgress.PrepareSystem();
            (string, bool) result = default;
            result.Item2 = false;
            // Example: one descriptor that saved gives SaveTagsResult plus the per-file lines. One
            // that failed gives SomeFilesFailed. One that was kept, or no descriptors at all,
            // gives just the collected lines with Item2 set to true.
            if (descriptorStates.Count > 1)
            {
                // The four counts fill the ResultStatus placeholders in this order: changed, kept,
                // failed, then iCurCount, the number of files the worker processed.
                result.Item1 = string.Concat(string.Format(string.Concat(Resources.SaveTagsResult, "\n", Resources.ResultStatus), iChangeTagsCount, iKeepFileTagsCount, iFailedCount, iCurCount), "\n", innerResult.ToString());
            }
            else if (iChangeTagsCount > 0)
            {
                result.Item1 = string.Concat(Resources.SaveTagsResult, "\n", innerResult.ToString());
            }
            else if (iFailedCount > 0)
            {
                result.Item1 = string.Concat(Resources.SomeFilesFailed, "\n", innerResult.ToString());
            }
            else
            {
                result.Item1 = innerResult.ToString();
                result.Item2 = true;
            }
            // StartOperation runs after all files are processed and before the progress window hands
            // the result to RefreshTags.
            WrapperTagListener.StartOperation();
            innerSw.Stop();
            // The last argument is true here, while SaveTags calls RefreshSelectedTags instead, so
            // this path refreshes rows by the collected indices.
            RefreshTags(merchantGlobals.ToArray(), false, true, true, result, true);
        }
    }
}
