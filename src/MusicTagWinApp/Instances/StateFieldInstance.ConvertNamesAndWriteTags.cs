/*
 * Runs two batch jobs for the form and reports their results. ConvertFileNames runs a
 * MapperSystemRole worker on a background task that can be cancelled. It then copies the resulting
 * item texts back onto list items and builds a summary for RefreshSelectedTags.
 * AnnotationDescriptorState.ExcludeBridge walks its file list, opens each file's tags and applies
 * the edit chosen by merchantRules, then saves the file and counts it as saved, failed or skipped.
 * ForgotBridge reports progress from the same shared index and counters, and CollectBridge stops
 * the loop through the shared token source.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using System.Windows.Forms;
using MusicTag.Composer;
using MusicTag.States;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Structs;
using Page = MusicTagWinApp.Common.Page;

#endregion

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// All worker state lives in one MapperSystemRole object, so the callbacks registered on
        /// the progress container and the background task read and write the same fields that the
        /// summary below reads.
        /// </summary>
        private async void ConvertFileNames(MerchantSystemContainer frmProgress, ValueTuple<string, string, int>[] itemInfos, bool isChs2Cht)
        {
            var mapper = new MapperSystemRole();
            mapper._RecordRules = frmProgress;
            mapper.mappingRules = itemInfos;
            mapper._CreatorRules = isChs2Cht;
            // The token is passed to Task.Run; if it is cancelled before the task starts, the
            // await throws OperationCanceledException, which the empty catch below absorbs.
            mapper.m_AlgoRules = new CancellationTokenSource();
            mapper._RecordRules.SortSystem(mapper.RunBridge);
            // The four counters start at zero and are read only after the await, as format
            // arguments or branch conditions for the summary message.
            mapper.helperRules = 0;
            mapper.m_VisitorRules = 0;
            mapper.m_FacadeRules = 0;
            mapper._ContextRules = 0;
            // _EventRules stays null until the worker sets it, and CloneBridge dereferences its
            // Name, so reporting must not happen before that.
            mapper._EventRules = null;
            mapper._RecordRules.CancelSystem(mapper.ComputeBridge);
            mapper._AdapterRules = new Page();
            try
            {
                // When this method is started on the UI thread, the code after the await resumes
                // there, and the list item updates below depend on that.
                await Task.Run(mapper.PatchBridge, mapper.m_AlgoRules.Token);
            }
            catch (OperationCanceledException)
            {
            }
            // Runs whether the worker finished or was cancelled, before any list item is touched.
            mapper._RecordRules.PrepareSystem();

            // Each tuple carries an unused first value, the new text and the list index; a null
            // text leaves that item's Tag unchanged.
            foreach (var (_, itemText, index) in mapper.mappingRules)
            {
                if (itemText != null)
                    _ConsumerSystem.Items[index].Tag = itemText;
            }

            // Item2 becomes true only in the last branch, where no leading resource text is added.
            ValueTuple<string, bool> ifo = default;
            ifo.Item2 = false;
            // With more than one entry the full summary is always used, even when every counter is
            // zero; for a single entry with helperRules 1, the text is the StartDic resource, a
            // newline and the page text.
            if (mapper.mappingRules.Length > 1)
            {
                ifo.Item1 = string.Format(MusicTagWinApp.Properties.Resources.StartDic() + "\n" +
                                          MusicTagWinApp.Properties.Resources.PublishDic(),
                    mapper.helperRules,
                    mapper.m_VisitorRules,
                    mapper.m_FacadeRules,
                    mapper._ContextRules) + "\n" + mapper._AdapterRules.ToString();
            }
            else if (mapper.helperRules > 0)
            {
                ifo.Item1 = MusicTagWinApp.Properties.Resources.StartDic() + "\n" + mapper._AdapterRules.ToString();
            }
            else if (mapper.m_FacadeRules > 0)
            {
                ifo.Item1 = MusicTagWinApp.Properties.Resources.CalculateDecorator() + "\n" + mapper._AdapterRules.ToString();
            }
            else
            {
                ifo.Item1 = mapper._AdapterRules.ToString();
                ifo.Item2 = true;
            }

            GC.Collect();
            RefreshSelectedTags(false, true, true, ifo);
        }

        private sealed partial class MapperSystemRole
        {
            /// <summary>
            /// Both arguments are cast to string, so a non-string argument throws
            /// InvalidCastException while null passes through as null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void TestConnection(object a, object b)
            {
                WrapperTagListener.FollowRename((string)a, (string)b);
            }
        }

        /// <summary>
        /// Pairs a label, used as the log prefix, with the mapper whose page collects the message.
        /// </summary>
        private sealed class ConfigurationMapperStructBuilder
        {
            public string m_ConsumerRules;
            public MapperSystemRole m_ParameterRules;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CloneBridge(string config)
            {
                // A null message is replaced by the PopDecorator resource text, so the log line
                // and the page never get an empty message from a null.
                string formatString = config ?? MusicTagWinApp.Properties.Resources.PopDecorator();

                // The log line has the form "label: message".
                DatabaseMapper.VerifyContainer(m_ConsumerRules + ": " + formatString);

                // Both the current file's name and the message are added to the page, so
                // _EventRules must be set before this runs; it is null when ConvertFileNames starts.
                m_ParameterRules._AdapterRules.ValidateToken(m_ParameterRules._EventRules.Name);
                m_ParameterRules._AdapterRules.ValidateToken(formatString);
            }
        }

        /// <summary>
        /// Holds the whole state of one tag-writing batch, so ExcludeBridge, the progress callback
        /// and the cancel callback share the file index, the counters and the current file.
        /// </summary>
        private sealed class AnnotationDescriptorState
        {
            public CancellationTokenSource _PolicyRules;
            public MerchantSystemContainer m_ParamRules;
            /// <summary>
            /// Replaced at the start of each iteration and read by ForgotBridge to name the file in
            /// progress.
            /// </summary>
            public FileInfo m_ProccesorRules;
            /// <summary>
            /// Kept as a field rather than a loop variable so ForgotBridge can report how far the
            /// loop has reached.
            /// </summary>
            public int m_DispatcherRules;
            public MerchantGlobal[] _ProcessRules;
            /// <summary>
            /// _RefRules counts saved files, _DatabaseRules counts files that failed to open or
            /// save, and m_FactoryRules counts files that a handler declined.
            /// </summary>
            public int _RefRules;
            public int _DatabaseRules;
            public int m_FactoryRules;
            /// <summary>
            /// Maps a field key to its new value or to a marker string; the keys "allpicturedata",
            /// "chscht_handle" and "lyrics_handle" change how ExcludeBridge behaves.
            /// </summary>
            public Dictionary<string, object> merchantRules;
            public Page _InstanceRules;
            public StateFieldInstance m_TestsRules;
            public bool clientRules;
            public bool _PublisherRules;
            /// <summary>
            /// These two delegates start empty and are filled once by ExcludeBridge, so later runs
            /// reuse the same delegate instances.
            /// </summary>
            public Func<ConfigDescriptorState, string, bool> m_ManagerRules;
            public Func<ConfigDescriptorState, bool, bool> m_ConfigRules;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CollectBridge()
            {
                // The check makes repeated calls do nothing after the first cancel.
                if (!_PolicyRules.IsCancellationRequested)
                    _PolicyRules.Cancel();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForgotBridge()
            {
                // The null-conditional means that before the first file is opened only the
                // resource prefix is shown; the file count is passed twice, in the third and last
                // positions.
                m_ParamRules.PushSystem(
                    MusicTagWinApp.Properties.Resources.SetDecorator() + m_ProccesorRules?.Name, m_DispatcherRules,
                    _ProcessRules.Length,
                    _RefRules,
                    _DatabaseRules,
                    m_FactoryRules,
                    _ProcessRules.Length);
            }

#pragma warning disable
            /// <summary>
            /// Processes files from the current index to the end, one opened tag object at a time,
            /// and counts each file as saved, failed or skipped.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ExcludeBridge()
            {
                var lyricAsValue = false;

                // Supplied pictures are checked before any file is opened: if any entry has
                // ConvertFailed set, the batch ends with one message and no file is changed.
                if (merchantRules.TryGetValue("allpicturedata", out var apd))
                {
                    var allPictureData = apd as List<ConfigDescriptorState.TestsRegistry>;
                    QueryInterceptor(allPictureData, false);
                    if (allPictureData.Exists(c => c.ConvertFailed))
                    {
                        DatabaseMapper.InitContainer(MusicTagWinApp.Properties.Resources.StopMap());
                        _InstanceRules.ValidateToken(MusicTagWinApp.Properties.Resources.StopMap());
                        return;
                    }

                    // Set only when pictures are supplied explicitly; it suppresses the picture
                    // copy done for _PublisherRules further down.
                    lyricAsValue = true;
                }

                Func<ConfigDescriptorState, string, bool> beforeEach = m_ManagerRules ?? (m_ManagerRules = SetBridge);

                Func<ConfigDescriptorState, bool, bool> afterEach = m_ConfigRules ?? (m_ConfigRules = FillBridge);

                // One listener is shared by every file in the batch and disposed once after the
                // loop.
                WrapperTagListener globalTempFile = new WrapperTagListener(true);
                WrapperTagListener.StartOperation();

                // The loop resumes from the stored index rather than from zero.
                for (; m_DispatcherRules < _ProcessRules.Length; m_DispatcherRules++)
                {
                    var paramsRules = new DescriptorSystemRole
                    {
                        itemRules = this
                    };

                    // Cancellation is checked before each file, so a file already being written is
                    // finished first.
                    if (_PolicyRules.IsCancellationRequested)
                        break;

                    paramsRules._RuleRules = Path.GetFullPath(_ProcessRules[m_DispatcherRules]._TestsGlobal);
                    m_ProccesorRules = new FileInfo(paramsRules._RuleRules);

                    DatabaseMapper.DestroyContainer(m_ProccesorRules, clientRules);

                    // The timestamp is captured before any write so it can be restored afterwards.
                    DateTime dateTime = m_ProccesorRules.LastWriteTime;
                    // Set to true as soon as the file opens, whatever happens to the save, so it
                    // marks opened files for the timestamp restore.
                    bool lastWriteTimeChanged = false;
                    bool skipped = false;
                    var annotation = new AnnotationRules
                    {
                        paramsRules = paramsRules
                    };
                    annotation.m_PropertyRules = new ConfigDescriptorState(annotation.paramsRules._RuleRules);
                    ConfigDescriptorState config = annotation.m_PropertyRules;
                    try
                    {
                        Action<string> disp = annotation.ConcatBridge;

                        if (config.IsOpened())
                        {
                            lastWriteTimeChanged = true;
                            config.ReadTextFields();
                            config.ReadLyrics();

                            // Snapshot taken after reading but before any edit; it is later passed
                            // to PushTag alongside the edited config.
                            ConfigDescriptorState cfg =
                                WrapperTagListener.CopyTags(config, false);

                            bool handled;
                            // Only one mode applies per batch: "chscht_handle" wins over
                            // "lyrics_handle", and the plain field map is used only when neither
                            // key exists.
                            if (merchantRules.TryGetValue("chscht_handle", out var chscht_handle))
                            {
                                handled = afterEach(config, (bool)chscht_handle);
                            }
                            else if (merchantRules.TryGetValue("lyrics_handle", out var chscht_lyrics))
                            {
                                handled = beforeEach(config, chscht_lyrics as string);
                            }
                            else
                            {
                                // The field-map mode always counts as handled, even if no value
                                // actually changes.
                                handled = true;
                                foreach (var kv in merchantRules)
                                {
                                    switch (kv.Value)
                                    {
                                        case "<blank>":
                                            config[kv.Key] = "";
                                            break;
                                        case "<keep>":
                                            break;
                                        // Example: a value "Live - <keep>" with a current title
                                        // "Song" gives "Live - Song"; an absent current value
                                        // gives "Live - ".
                                        case string s when s.Contains("<keep>"):
                                            {
                                                string replacement = config[kv.Key] != null
                                                    ? config[kv.Key].ToString()
                                                    : "";
                                                config[kv.Key] = s.Replace("<keep>", replacement);
                                                break;
                                            }
                                        case string s:
                                            config[kv.Key] = s;
                                            break;
                                        // Non-string values are assigned as they are; for
                                        // pictures, the decoded originals are kept in the snapshot
                                        // before the new list replaces them.
                                        default:
                                            if (kv.Key == "allpicturedata")
                                            {
                                                config.ReadAllPictures();
                                                List<ConfigDescriptorState.TestsRegistry>
                                                    origAllPics =
                                                        config[
                                                            kv.Key] as List<ConfigDescriptorState.TestsRegistry>;
                                                foreach (ConfigDescriptorState.TestsRegistry item in
                                                    origAllPics)
                                                {
                                                    ConfigDescriptorState
                                                        .DecodePicture(item);
                                                }

                                                cfg[kv.Key] = origAllPics;
                                            }

                                            config[kv.Key] = kv.Value;
                                            break;
                                    }
                                }

                                // Runs only when no pictures were supplied, copying the current
                                // pictures into the snapshot.
                                if ((!lyricAsValue) && _PublisherRules)
                                {
                                    config.ReadAllPictures();
                                    List<ConfigDescriptorState.TestsRegistry>
                                        origAllPics =
                                            config["allpicturedata"] as
                                                List<ConfigDescriptorState.TestsRegistry>;
                                    var replaceAllPics = new List<ConfigDescriptorState.TestsRegistry>();
                                    foreach (var item in origAllPics)
                                    {
                                        ConfigDescriptorState.DecodePicture(item);
                                        // The byte data is cloned so the snapshot keeps its own
                                        // buffers after the originals are handed to
                                        // QueryInterceptor.
                                        replaceAllPics.Add(new ConfigDescriptorState.TestsRegistry
                                        {
                                            Data = (byte[])item.Data.Clone(),
                                            TypeName = item.TypeName,
                                            MimeType = item.MimeType,
                                            Width = item.Width,
                                            Height = item.Height
                                        });
                                    }

                                    cfg["allpicturedata"] = replaceAllPics;
                                    QueryInterceptor(origAllPics, false);
                                }
                            }

                            // A declined file is neither saved nor counted here; the handler has
                            // already increased m_FactoryRules.
                            if (!handled)
                            {
                                skipped = true;
                            }
                            else if (config.SaveChanges())
                            {
                                // A lyrics file is written only after a successful tag save and
                                // only when the lyrics are not blank; a failure here is reported
                                // but the file still counts as saved.
                                if (Settings.Default.SaveLrcWhileSaveTags)
                                {
                                    if (config["lyrics"] is string lyricText &&
                                        !string.IsNullOrWhiteSpace(lyricText))
                                    {
                                        try
                                        {
                                            string lyricFileEncoding =
                                                MusicTagWinApp.Properties.Settings.Default
                                                    .SaveLrcFileDefaultEncoding;
                                            var lyricFile = DatabaseMapper.CheckContainer(paramsRules._RuleRules, config);
                                            File.WriteAllText(lyricFile, lyricText,
                                                Encoding.GetEncoding(lyricFileEncoding));
                                        }
                                        catch (Exception ex)
                                        {
                                            disp(MusicTagWinApp.Properties.Resources.CustomizeDecorator() + ", " +
                                                 ex.Message);
                                        }
                                    }
                                }

                                // PushTag gets both the pre-edit snapshot and the edited tags, and
                                // its second result is passed on to PushPictures.
                                var (item, msg) = WrapperTagListener.PushTag(paramsRules._RuleRules, cfg, config, globalTempFile);

                                if (item != null)
                                {
                                    disp(item);
                                }

                                item = WrapperTagListener.PushPictures(cfg, msg, globalTempFile);

                                if (item != null)
                                {
                                    disp(item);
                                }

                                // Counted once per saved file, whatever messages PushTag or
                                // PushPictures returned.
                                ++_RefRules;
                            }
                            else
                            {
                                // A failed save and a file that would not open are reported and
                                // counted the same way.
                                disp(null);
                                ++_DatabaseRules;
                            }
                        }
                        else
                        {
                            disp(null);
                            ++_DatabaseRules;
                        }
                    }
                    finally
                    {
                        // The tag object is disposed even when an exception leaves the try block.
                        config?.Dispose();
                    }

                    // The timestamp is restored for every opened file that was not skipped,
                    // including ones whose save failed.
                    if (!skipped && lastWriteTimeChanged)
                    {
                        if (MusicTagWinApp.Properties.Settings.Default.SaveTagsKeepUpdateTime)
                        {
                            try
                            {
                                m_ProccesorRules.LastWriteTime = dateTime;
                            }
                            catch (Exception e)
                            {
                                // A failure to restore the time is logged and added to the page,
                                // and the loop goes on with the next file.
                                DatabaseMapper.InitContainer(paramsRules._RuleRules + ": " + e.Message);
                                _InstanceRules.ValidateToken(m_ProccesorRules.Name);
                                _InstanceRules.ValidateToken(e.Message);
                            }
                        }
                    }
                }

                globalTempFile.Dispose();
            }
#pragma warning restore

            /// <summary>
            /// counter holds the name of the menu command; a false return makes ExcludeBridge skip
            /// the save and counts the file in m_FactoryRules.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool SetBridge(ConfigDescriptorState i, string counter)
            {
                // Importing is the only command that does not need existing lyrics; it succeeds
                // only when StartMapper returns non-blank text.
                if (counter == "menuStrip1.Batch.ImportLrcFile")
                {
                    string ls = BaseFieldInstance.StartMapper(i.GetPath(), i, null);
                    if (ls != null && !string.IsNullOrWhiteSpace(ls))
                    {
                        i["lyrics"] = ls;
                        return true;
                    }

                    ++m_FactoryRules;
                    return false;
                }

                // Every other command needs non-blank lyrics already in the file, otherwise the
                // file is counted as skipped.
                string lyrics = i["lyrics"] as string;
                if (lyrics == null ||
                    string.IsNullOrWhiteSpace(lyrics))
                {
                    ++m_FactoryRules;
                    return false;
                }

                switch (counter)
                {
                    // The two flags separate the NewRules cases: reformat passes both false,
                    // blank-line deletion sets the first, and head-tag deletion sets the second.
                    case "menuStrip1.Batch.ReformatTimetag":
                        i["lyrics"] = MessageMapper.NewRules(lyrics, false, false);
                        return true;
                    case "menuStrip1.Batch.RemoveTimetag":
                        i["lyrics"] = MessageMapper.StopRules(lyrics);
                        return true;
                    case "menuStrip1.Batch.DeleteLinesOfBlankText":
                        i["lyrics"] = MessageMapper.NewRules(lyrics, true, false);
                        return true;
                    case "menuStrip1.Batch.DeleteHeadTags":
                        i["lyrics"] = MessageMapper.NewRules(lyrics, false, true);
                        return true;
                    // An unrecognised command counts as skipped rather than throwing.
                    default:
                        ++m_FactoryRules;
                        return false;
                }
            }

            /// <summary>
            /// m_FactoryRules grows by one per file, not per field, and only when no field had
            /// text.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool FillBridge(ConfigDescriptorState config, bool istoken)
            {
                bool allBlank = true;
                // Converts every field listed in FieldLabelsAndHandlers that has text. The flag chooses which
                // of the two converters is used. A file with no text in any of these fields counts
                // as one with nothing to change.
                foreach (string next in m_TestsRules.FieldLabelsAndHandlers.Keys)
                {
                    string lyrics = config[next] as string;
                    if (lyrics == null || string.IsNullOrWhiteSpace(lyrics))
                        continue;

                    // A true flag selects the SearchPredicate converter and false selects
                    // PreparePredicate; both read the field's current text through
                    // DisablePredicate.
                    config[next] = istoken
                        ? FilterMapperStructBuilder
                            .SearchPredicate()
                            .DisablePredicate(config[next] as string)
                        : FilterMapperStructBuilder
                            .PreparePredicate()
                            .DisablePredicate(config[next] as string);
                    allBlank = false;
                }

                if (allBlank)
                {
                    ++m_FactoryRules;
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// One instance is created per file: the full path plus a reference back to the batch
        /// state.
        /// </summary>
        private sealed class DescriptorSystemRole
        {
            public string _RuleRules;
            public AnnotationDescriptorState itemRules;
        }

        private sealed partial class AnnotationRules
        {
            /// <summary>
            /// The tag object opened for the current file; its owner's ConcatBridge serves as the
            /// message callback during that file's processing.
            /// </summary>
            public ConfigDescriptorState m_PropertyRules;
            public DescriptorSystemRole paramsRules;
        }
    }
}
