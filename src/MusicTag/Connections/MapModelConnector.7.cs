/*
 * Runs batch tag jobs over audio files and shrinks embedded pictures until they fit a size limit.
 * ApplyModel and RevertModel each build a state object that holds a cancellation source, the
 * progress producer, a running file index, result counters and a log listener. They hand that
 * object's cancel and refresh methods to the producer, then run its worker loop with Task.Run. The
 * loop updates the same index and counters that the refresh method reads. After the loop, the
 * counters choose a summary message that goes to MapModel or UpdateModel. A file whose tags were
 * opened can get its earlier last-write time back when SaveTagsKeepUpdateTime is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using MusicTag.Producers;
using MusicTag.Listeners;
using static MusicTagWinApp.Messages.ProcMessage;
using MusicTagWinApp.Messages;
using MusicTagWinApp.Common;
using MusicTagWinApp.Properties;
using MusicTag.Definitions;
using MusicTag.Descriptors;
using MusicTag.Annotations;

namespace MusicTag.Connections
{
    internal partial class MapModelConnector
    {
        private sealed partial class ListenerObserverMessage
        {
            /// <summary>
            /// Decodes the stored picture bytes into m_ObjectValue and returns true once the byte
            /// array is no longer than m_PoolValue.annotationValue. It returns false as soon as any
            /// shrinking step fails. The loop condition rereads the stored bytes on every pass, so
            /// it ends when a step leaves them within the limit. Pass 0 re-encodes with
            /// _SingletonValue(85L). Each later pass calls m_TokenValue while both sides exceed
            /// 1200 pixels, and otherwise calls the next entry of m_CodeValue. For example, a
            /// 1000x800 picture that is still too large tries m_CodeValue[0], then [1], and so on,
            /// and returns false once stepIndex reaches m_CodeValue.Length.
            /// </summary>
            internal bool InterruptProxy()
            {
                using (MemoryStream pictureStream = new MemoryStream(m_PolicyValue.m_DescriptorValue._ConfigIdentifier))
                {
                    m_ObjectValue = Image.FromStream(pictureStream);
                    // Because && binds tighter than ||, this reads as "MIME type not in the
                    // supported list" OR "JPG-only limit set and the type is not image/jpeg".
                    // Either case forces a re-encode before any size check.
                    if (!ProcMessage.CallIdentifier().Contains(m_PolicyValue.m_DescriptorValue.m_SystemIdentifier)
                        || Settings.Default.PictureFormatLimits == "JPG" && m_PolicyValue.m_DescriptorValue.m_SystemIdentifier != "image/jpeg")
                    {
                        if (!_SingletonValue(85L))
                        {
                            return false;
                        }
                    }

                    int attempt = 0;
                    int stepIndex = 0;
                    // The attempt counter only tells the first pass apart from later ones.
                    // stepIndex walks m_CodeValue in order, so each fallback step is tried at most
                    // once per call.
                    for (; m_PolicyValue.m_DescriptorValue._ConfigIdentifier.Length > m_PolicyValue.m_PoolValue.annotationValue; attempt++)
                    {
                        if (attempt > 0)
                        {
                            // Both dimensions must be above 1200. A 2000x900 picture goes straight
                            // to the m_CodeValue steps.
                            if (m_ObjectValue.Width > 1200 && m_ObjectValue.Height > 1200)
                            {
                                if (m_TokenValue())
                                {
                                    continue;
                                }

                                return false;
                            }

                            if (stepIndex < m_CodeValue.Length)
                            {
                                if (m_CodeValue[stepIndex++]())
                                {
                                    continue;
                                }

                                return false;
                            }

                            return false;
                        }

                        if (!_SingletonValue(85L))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Writes the values in valueMap to every file in itemInfos on a background task. It then
        /// builds a summary from the counters in the ValueObserverMessage. m_ServiceValue counts
        /// saved files, _RepositoryValue counts files that could not be opened or saved, _RefValue
        /// counts files skipped by the lyrics command, and comparatorValue is the current file
        /// index. Being async void, any exception that escapes after the await is not returned to
        /// the caller.
        /// </summary>
        private async void ApplyModel(DicModelProducer frmProgress, StubListener[] itemInfos, Dictionary<string, object> valueMap)
        {
            ValueObserverMessage status = new ValueObserverMessage();
            status._ProductValue = frmProgress;
            status._FieldValue = itemInfos;
            status.m_BroadcasterValue = valueMap;
            status.specificationValue = new CancellationTokenSource();

            // The producer gets CancelProxy as its cancel action and SelectProxy as its refresh
            // action. Both read and write the same status object that the worker thread updates.
            status._ProductValue.DefineMapping(status.CancelProxy);
            status.m_ServiceValue = 0;
            status._RepositoryValue = 0;
            status._RefValue = 0;
            status.comparatorValue = 0;
            status.factoryValue = null;
            status._ProductValue.ExcludeMapping(status.SelectProxy);

            Stopwatch stopwatch = new Stopwatch();
            status._ConfigValue = new ExceptionParameterListener();
            stopwatch.Start();

            // The token given to Task.Run only stops the task from starting if cancellation was
            // already requested. Once RegisterProxy runs, it stops by checking
            // IsCancellationRequested before each file.
            await Task.Run(() => status.RegisterProxy(), status.specificationValue.Token);
            status._ProductValue.PrintSchema();

            (string message, bool completed) summary = default;
            summary.completed = false;
            // With more than one item, the formatted message shows saved, failed, skipped and
            // processed counts. With a single item, the branches choose by outcome: a save gives
            // ForgotConnection and a lyrics skip gives QueryBridge. Only the last branch sets
            // completed to true.
            if (status._FieldValue.Length > 1)
            {
                summary.message = string.Format(Resources.ForgotConnection() + "\n" + Resources.CalculateConnection(),
                                      status.m_ServiceValue, status._RepositoryValue, status._RefValue, status.comparatorValue) +
                                  "\n" + status._ConfigValue.ToString();
            }
            else if (status.m_ServiceValue > 0)
            {
                summary.message = Resources.ForgotConnection() + "\n" + status._ConfigValue.ToString();
            }
            else if (status._RefValue > 0)
            {
                summary.message = Resources.QueryBridge() + "\n" + status._ConfigValue.ToString();
            }
            else
            {
                summary.message = status._ConfigValue.ToString();
                summary.completed = true;
            }

            GC.Collect();
            stopwatch.Stop();
            MapModel(false, true, true, summary);
        }

        /// <summary>
        /// Applies each record returned by PrinterQueue.PostParameter back onto the file named by
        /// its "filepath" entry, using AlgoValue.CountProxy on a background task. It then collects
        /// the list rows from RemoveDic whose Tag matches one of those records and passes them to
        /// UpdateModel with the summary.
        /// </summary>
        private async void RevertModel(DicModelProducer frmProgress)
        {
            AlgoValue status = new AlgoValue();
            status.indexerValue = frmProgress;
            status.tokenizerValue = new CancellationTokenSource();

            status.indexerValue.DefineMapping(status.AssetProxy);
            status.attributeValue = PrinterQueue.PostParameter();
            status._MethodValue = 0;
            status.expressionValue = 0;
            status.wrapperValue = 0;
            status.m_StubValue = 0;
            status.m_AuthenticationValue = null;
            status.indexerValue.ExcludeMapping(status.TestProxy);

            Stopwatch stopwatch = new Stopwatch();
            status.m_ProcessValue = new ExceptionParameterListener();
            stopwatch.Start();

            // As in ApplyModel, the token only blocks the start. CountProxy checks cancellation
            // before each record.
            await Task.Run(() => status.CountProxy(), status.tokenizerValue.Token);

            List<StubListener> targeted = new List<StubListener>();
            // m_StubValue is reused here as the RemoveDic index. After this loop it equals
            // RemoveDic.Count, and that is the value the multi-record summary below formats.
            for (status.m_StubValue = 0; status.m_StubValue < RemoveDic.Count; status.m_StubValue++)
            {
                DecoratorRecordDescriptor removed = new DecoratorRecordDescriptor();
                removed._RequestValue = RemoveDic[status.m_StubValue].Item1;
                // List.Find with CheckProxy returns the first record whose "filepath" equals the
                // row's Tag. A row is targeted only when such a record exists.
                var startKey = status.attributeValue.Find(removed.CheckProxy);
                if (startKey != null)
                {
                    targeted.Add(new StubListener()
                    {
                        m_AttributeListener = status.m_StubValue,
                        indexerListener = removed._RequestValue.Tag as string,
                    });
                }
            }

            status.indexerValue.PrintSchema();

            (string message, bool completed) summary = default;
            summary.completed = false;
            // Same message selection as in ApplyModel. _MethodValue counts saved files,
            // expressionValue counts failures and wrapperValue picks the QueryBridge message.
            if (status.attributeValue.Count > 1)
            {
                summary.message = string.Format(Resources.WriteBridge() + "\n" + Resources.CalculateConnection(),
                                      status._MethodValue, status.expressionValue, status.wrapperValue, status.m_StubValue) +
                                  "\n" + status.m_ProcessValue.ToString();
            }
            else if (status._MethodValue > 0)
            {
                summary.message = Resources.WriteBridge() + "\n" + status.m_ProcessValue.ToString();
            }
            else if (status.wrapperValue > 0)
            {
                summary.message = Resources.QueryBridge() + "\n" + status.m_ProcessValue.ToString();
            }
            else
            {
                summary.message = status.m_ProcessValue.ToString();
                summary.completed = true;
            }

            PrinterQueue.InitParameter();
            stopwatch.Stop();
            UpdateModel(targeted.ToArray(), false, true, true, summary, true);
        }

        /// <summary>
        /// Shared state for one RevertModel run. AssetProxy and TestProxy run from the progress
        /// producer, and CountProxy runs on the worker thread; all three use these fields.
        /// </summary>
        private sealed class AlgoValue
        {
            public CancellationTokenSource tokenizerValue;
            /// <summary>
            /// Index of the record being processed. TestProxy reports it as progress, and
            /// CountProxy advances it.
            /// </summary>
            public int m_StubValue;
            public List<ProcMessage> attributeValue;
            public DicModelProducer indexerValue;
            /// <summary>
            /// The file currently being written. Its Name appears in progress text and in the log,
            /// and its LastWriteTime is restored after the save.
            /// </summary>
            public FileInfo m_AuthenticationValue;
            public int _MethodValue;
            public int expressionValue;
            public int wrapperValue;
            public ExceptionParameterListener m_ProcessValue;
            public void AssetProxy()
            {
                if (!(tokenizerValue.IsCancellationRequested))
                {
                    tokenizerValue.Cancel();
                }
            }
            /// <summary>
            /// Skips the report once the index has reached the record count, so the producer is not
            /// refreshed after the loop has run past the end.
            /// </summary>
            public void TestProxy()
            {
                if (m_StubValue < attributeValue.Count)
                {
                    indexerValue.CollectMapping(Resources.ComputeBridge() + (m_AuthenticationValue?.Name),
                        m_StubValue, attributeValue.Count, _MethodValue,
                        expressionValue, wrapperValue, attributeValue.Count);
                }
            }
            /// <summary>
            /// For each record, checks for cancellation, opens the file at record["filepath"],
            /// applies the record to it, checks for a conflict and forbidden pictures, and saves.
            /// It then writes an LRC file and replays the history serial when those apply. Success
            /// raises _MethodValue. A failed open, a failed save, a conflict or a forbidden picture
            /// raises expressionValue. The history queue is created once for the whole loop and
            /// disposed after it.
            /// </summary>
            public void CountProxy()
            {
                PrinterQueue historyQueue = new PrinterQueue(true);
                for (; m_StubValue < attributeValue.Count; m_StubValue++)
                {
                    FacadeValue current = new FacadeValue();
                    current.m_ClassValue = this;
                    if (tokenizerValue.IsCancellationRequested)
                    {
                        break;
                    }

                    ProcMessage record = attributeValue[m_StubValue];
                    current.getterValue = record["filepath"] as string;
                    m_AuthenticationValue = new FileInfo(current.getterValue);
                    // The timestamp is captured before the file is opened, so the original value
                    // can be put back after the save.
                    DateTime lastWriteTime = m_AuthenticationValue.LastWriteTime;
                    bool writeOK = false;

                    MessageValue message = new MessageValue();
                    message.managerValue = current;
                    message._TaskValue = new ProcMessage(message.managerValue.getterValue);

                    try
                    {
                        // DisableProxy logs the file path with a headline. A null argument means
                        // the default ReflectConnection text, and any error text from the tag
                        // object overrides both.
                        Action<string> primaryAction = new Action<string>(message.DisableProxy);
                        // writeOK becomes true as soon as the file opens. The timestamp restore
                        // below therefore also runs when the later save fails.
                        if (message._TaskValue.PatchValue())
                        {
                            writeOK = true;
                            message._TaskValue.MapValue();
                            message._TaskValue.CreateValue();
                            PrinterQueue.DestroyParameter(record, message._TaskValue);

                            // A non-null result is logged as a conflict and counts as a failure.
                            // The continue still runs the finally, but skips both the save and the
                            // timestamp restore.
                            string conflict = PrinterQueue.QueryParameter(record);
                            if (conflict != null)
                            {
                                primaryAction(Resources.DisableConnection() + ":" + conflict);
                                expressionValue++;
                                continue;
                            }

                            if (record.InitIdentifier("allpicturedata", out object pictureData))
                            {
                                var pictures = pictureData as List<ProcMessage.RegistrySchemaBridge>;
                                ViewModel(pictures);
                                // If any picture carries the identifier from
                                // PrinterQueue.DisableIdentifier, the whole record is refused
                                // before anything is saved.
                                if (pictures.Exists(val => val.m_ContextValue == PrinterQueue.DisableIdentifier()))
                                {
                                    primaryAction(Resources.CallContainer());
                                    expressionValue++;
                                    continue;
                                }

                                message._TaskValue["allpicturedata"] = pictures;
                            }

                            // SortIdentifier decides whether the file counts as saved. The LRC
                            // export and the history replay happen only on that path.
                            if (message._TaskValue.SortIdentifier())
                            {
                                if (Settings.Default.SaveLrcWhileSaveTags)
                                {
                                    if (message._TaskValue["lyrics"] as string is string lyrics && !string.IsNullOrWhiteSpace(lyrics))
                                    {
                                        try
                                        {
                                            string encodeName = Settings.Default.SaveLrcFileDefaultEncoding;
                                            var outputPath = IdentifierMock.ValidateInterceptor(message.managerValue.getterValue, message._TaskValue);
                                            // Encoding.GetEncoding throws for an unknown name.
                                            // That, like any write error, is caught and logged
                                            // without changing the file's saved count.
                                            File.WriteAllText(outputPath, lyrics, Encoding.GetEncoding(encodeName));
                                        }
                                        catch (Exception ex)
                                        {
                                            primaryAction(Resources.ResetBridge() + ", " + ex.Message);
                                        }
                                    }
                                }

                                // Only records that carry a string history serial are passed to
                                // RevertMapping, and they all share the one queue created for this
                                // run.
                                if (record["tags_history_serial"] is string serial)
                                {
                                    PrinterQueue.RevertMapping(serial, historyQueue);
                                }

                                _MethodValue++;
                            }
                            else
                            {
                                primaryAction(null);
                                expressionValue++;
                            }
                        }
                        else
                        {
                            primaryAction(null);
                            expressionValue++;
                        }
                    }
                    finally
                    {
                        ((IDisposable)message._TaskValue)?.Dispose();
                    }

                    // Puts back the timestamp read before opening, so a restored file keeps its
                    // earlier modification time.
                    if (writeOK && Settings.Default.SaveTagsKeepUpdateTime)
                    {
                        m_AuthenticationValue.LastWriteTime = lastWriteTime;
                    }
                }

                historyQueue.Dispose();
            }
        }

        /// <summary>
        /// Shared state for one ApplyModel run. m_BroadcasterValue maps tag keys to new values. A
        /// "lyrics_handle" key switches to lyrics processing, and an "allpicturedata" key carries a
        /// picture list.
        /// </summary>
        private sealed class ValueObserverMessage
        {
            public CancellationTokenSource specificationValue;
            public DicModelProducer _ProductValue;
            public FileInfo factoryValue;
            public int comparatorValue;
            public StubListener[] _FieldValue;
            public int m_ServiceValue;
            public int _RepositoryValue;
            public int _RefValue;
            public Dictionary<string, object> m_BroadcasterValue;
            public ExceptionParameterListener _ConfigValue;
            public ValueObserverMessage()
            {
            }
            public void CancelProxy()
            {
                if (!(specificationValue.IsCancellationRequested))
                {
                    specificationValue.Cancel();
                }
            }
            /// <summary>
            /// Builds progress text from the current file's name. factoryValue is null before the
            /// first file, which leaves the name part empty.
            /// </summary>
            public void SelectProxy()
            {
                _ProductValue.CollectMapping(Resources.ComputeBridge() + factoryValue?.Name,
                    comparatorValue, _FieldValue.Length, m_ServiceValue,
                    _RepositoryValue, _RefValue, _FieldValue.Length);
            }
            /// <summary>
            /// Applies the lyrics command cust to res and returns whether the file should go on to
            /// be saved. Every false return raises _RefValue. ImportLrcFile replaces the lyrics
            /// with the non-blank text from ConcatMock. Every other command needs existing
            /// non-blank lyrics. The FillValue flags choose the operation: (false,false) reformats,
            /// (true,false) drops blank-text lines and (false,true) drops head tags. An unknown
            /// command is skipped like missing lyrics.
            /// </summary>
            public bool RunProxy(ProcMessage res, string cust)
            {
                if (cust == "menuStrip1.Batch.ImportLrcFile")
                {
                    if (!(HelperInterceptorAnnotation.ConcatMock(res.CloneIdentifier(), res, null) is string tmpLyrics1 && !string.IsNullOrWhiteSpace(tmpLyrics1)))
                    {
                        _RefValue++;
                        return false;
                    }

                    res["lyrics"] = tmpLyrics1;
                    return true;
                }

                if (!(res["lyrics"] as string is string rawLyrics && !string.IsNullOrWhiteSpace(rawLyrics)))
                {
                    _RefValue++;
                    return false;
                }

                switch (cust)
                {
                    case "menuStrip1.Batch.ReformatTimetag":
                        res["lyrics"] = StubParameter.FillValue(rawLyrics, false, false);
                        break;
                    case "menuStrip1.Batch.RemoveTimetag":
                        res["lyrics"] = StubParameter.PrepareValue(rawLyrics);
                        break;
                    case "menuStrip1.Batch.DeleteLinesOfBlankText":
                        res["lyrics"] = StubParameter.FillValue(rawLyrics, true, false);
                        break;
                    case "menuStrip1.Batch.DeleteHeadTags":
                        res["lyrics"] = StubParameter.FillValue(rawLyrics, false, true);
                        break;
                    default:
                        _RefValue++;
                        return false;
                }

                return true;
            }
            /// <summary>
            /// Checks the new picture list once, before touching any file. If it holds a picture
            /// with the forbidden identifier, the whole batch stops with a message and no file is
            /// opened. Otherwise it runs through _FieldValue, starting at the current
            /// comparatorValue.
            /// </summary>
            public void RegisterProxy()
            {
                if (m_BroadcasterValue.TryGetValue("allpicturedata", out object varPicData))
                {
                    var myPicsData = varPicData as List<ProcMessage.RegistrySchemaBridge>;
                    ViewModel(myPicsData);
                    if (myPicsData.Exists(val => val.m_ContextValue == PrinterQueue.DisableIdentifier()))
                    {
                        IdentifierMock.RestartInterceptor(Resources.CallContainer());
                        _ConfigValue.EnableObserver(Resources.CallContainer());
                        return;
                    }
                }

                Func<ProcMessage, string, bool> lyricsHandler = RunProxy;
                PrinterQueue historyQueue = new PrinterQueue(true);
                PrinterQueue.InitParameter();
                // comparatorValue is both the loop index and the progress position that
                // SelectProxy reports.
                for (; comparatorValue < _FieldValue.Length; comparatorValue++)
                {
                    GlobalMockEntry systemObject = new GlobalMockEntry();
                    systemObject.m_CallbackValue = this;
                    if (specificationValue.IsCancellationRequested)
                    {
                        break;
                    }

                    // The full path is both the file to open and the text used in log lines for
                    // that file.
                    systemObject.systemValue = Path.GetFullPath(_FieldValue[comparatorValue].indexerListener);
                    factoryValue = new FileInfo(systemObject.systemValue);
                    DateTime dicMapVerTime = factoryValue.LastWriteTime;
                    bool dicMapVerWriteOK = false;

                    CandidateValue candidate = new CandidateValue();
                    candidate._AdapterValue = systemObject;
                    candidate._RegValue = new ProcMessage(candidate._AdapterValue.systemValue);

                    try
                    {
                        Action<string> primaryAction = new Action<string>(candidate.StartProxy);
                        if (candidate._RegValue.PatchValue())
                        {
                            dicMapVerWriteOK = true;
                            candidate._RegValue.MapValue();
                            candidate._RegValue.CreateValue();

                            // tmpParam is taken before any field is changed. It is later passed to
                            // SortParameter and CollectParameter together with the edited object.
                            ProcMessage tmpParam = PrinterQueue.ComputeParameter(candidate._RegValue, false);

                            // When a lyrics command is present, only that command runs and the
                            // other entries in the map are not applied. A false result skips the
                            // save and the timestamp restore, and adds no other counter.
                            if (m_BroadcasterValue.TryGetValue("lyrics_handle", out object cmd))
                            {
                                if (!lyricsHandler(candidate._RegValue, cmd as string))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // String values act as commands: "<blank>" clears the field,
                                // "<keep>" leaves it alone and any other text is written as is.
                                // For example, {title:"<blank>", artist:"<keep>", album:"X"} gives
                                // an empty title, an unchanged artist and album X. A non-string
                                // value, null included, is assigned directly.
                                foreach (var token in m_BroadcasterValue)
                                {
                                    string identifier = token.Key;
                                    if (token.Value is string text)
                                    {
                                        switch (text)
                                        {
                                            case "<blank>":
                                                candidate._RegValue[identifier] = "";
                                                break;
                                            case "<keep>":
                                                break;
                                            default:
                                                candidate._RegValue[identifier] = text;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // For pictures, the file's current list is loaded and each
                                        // entry is passed to RevertValue, and the list is stored
                                        // in tmpParam. Only after that does the new list replace
                                        // it on the file object.
                                        if (identifier == "allpicturedata")
                                        {
                                            candidate._RegValue.ViewValue();
                                            var rawValue = candidate._RegValue["allpicturedata"] as List<ProcMessage.RegistrySchemaBridge>;
                                            foreach (var val in rawValue)
                                            {
                                                ProcMessage.RevertValue(val);
                                            }

                                            tmpParam["allpicturedata"] = rawValue;
                                        }

                                        candidate._RegValue[identifier] = token.Value;
                                    }
                                }
                            }

                            if (candidate._RegValue.SortIdentifier())
                            {
                                if (Settings.Default.SaveLrcWhileSaveTags)
                                {
                                    if (candidate._RegValue["lyrics"] as string is string lyrics && !string.IsNullOrWhiteSpace(lyrics))
                                    {
                                        try
                                        {
                                            string encodeName = Settings.Default.SaveLrcFileDefaultEncoding;
                                            var outputPath = IdentifierMock.ValidateInterceptor(candidate._AdapterValue.systemValue, candidate._RegValue);
                                            File.WriteAllText(outputPath, lyrics, Encoding.GetEncoding(encodeName));
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed LRC write is only logged. The tag save
                                            // still counts as successful.
                                            primaryAction?.Invoke($"{Resources.ResetBridge()}, " + ex.Message);
                                        }
                                    }
                                }

                                // SortParameter returns an optional error text and a status. The
                                // status is passed on to CollectParameter, whose optional log text
                                // is reported too.
                                var (PrimaryException, ExceptionStatus) = PrinterQueue.SortParameter(candidate._AdapterValue.systemValue, tmpParam, candidate._RegValue, historyQueue);
                                if (PrimaryException != null)
                                {
                                    primaryAction?.Invoke(PrimaryException);
                                }

                                var tmpLog = PrinterQueue.CollectParameter(tmpParam, ExceptionStatus, historyQueue);
                                if (tmpLog != null)
                                {
                                    primaryAction?.Invoke(tmpLog);
                                }

                                m_ServiceValue++;
                            }
                            else
                            {
                                primaryAction?.Invoke(null);
                                _RepositoryValue++;
                            }
                        }
                        else
                        {
                            primaryAction?.Invoke(null);
                            _RepositoryValue++;
                        }
                    }
                    finally
                    {
                        ((IDisposable)candidate._RegValue)?.Dispose();
                    }

                    // Restores the timestamp for every file that opened, including one whose save
                    // failed, but not for one skipped by a continue.
                    if (dicMapVerWriteOK && Settings.Default.SaveTagsKeepUpdateTime)
                    {
                        factoryValue.LastWriteTime = dicMapVerTime;
                    }
                }

                historyQueue.Dispose();
            }
        }

        /// <summary>
        /// Links one file path to its ApplyModel state so that CandidateValue.StartProxy can log
        /// against it.
        /// </summary>
        private sealed class GlobalMockEntry
        {
            public string systemValue;
            public ValueObserverMessage m_CallbackValue;
            public GlobalMockEntry()
            {
            }
        }

        private sealed class CandidateValue
        {
            public ProcMessage _RegValue;
            public GlobalMockEntry _AdapterValue;
            public CandidateValue()
            {
            }
            /// <summary>
            /// Chooses the headline in this order: error text from SetupIdentifier if it is
            /// non-blank, then task, then the ReflectConnection default. It logs "path: headline",
            /// then adds the current file name and the headline to the run's log listener.
            /// factoryValue must already point at the current file.
            /// </summary>
            public void StartProxy(string task)
            {
                string headline = task ?? Resources.ReflectConnection();
                if (!string.IsNullOrWhiteSpace(_RegValue.SetupIdentifier()))
                {
                    headline = _RegValue.SetupIdentifier();
                }

                IdentifierMock.RestartInterceptor((_AdapterValue.systemValue) + ": " + headline);
                _AdapterValue.m_CallbackValue._ConfigValue.EnableObserver(_AdapterValue.m_CallbackValue.factoryValue.Name);
                _AdapterValue.m_CallbackValue._ConfigValue.EnableObserver(headline);
            }
        }

        private sealed class DecoratorRecordDescriptor
        {
            public ListViewItem _RequestValue;
            /// <summary>
            /// Predicate for List.Find. string.Equals is ordinal and returns true when both values
            /// are null, so a record without a path matches a row without a string Tag.
            /// </summary>
            public bool CheckProxy(ProcMessage task)
            {
                return string.Equals(task["filepath"] as string, _RequestValue.Tag as string);
            }
        }

        /// <summary>
        /// Links one record's file path to the AlgoValue run, for MessageValue.DisableProxy.
        /// </summary>
        private sealed class FacadeValue
        {
            public string getterValue;
            public AlgoValue m_ClassValue;
        }

        private sealed class MessageValue
        {
            public FacadeValue managerValue;
            public ProcMessage _TaskValue;
            /// <summary>
            /// Same headline order and logging as CandidateValue.StartProxy, but written to the
            /// RevertModel run's log and file name.
            /// </summary>
            public void DisableProxy(string task)
            {
                string headline = task ?? Resources.ReflectConnection();
                if (!string.IsNullOrWhiteSpace(this._TaskValue.SetupIdentifier()))
                {
                    headline = this._TaskValue.SetupIdentifier();
                }
                IdentifierMock.RestartInterceptor(((managerValue.getterValue)) + ": " + headline);
                managerValue.m_ClassValue.m_ProcessValue.EnableObserver(managerValue.m_ClassValue.m_AuthenticationValue.Name);
                managerValue.m_ClassValue.m_ProcessValue.EnableObserver(headline);
            }
        }

        private sealed partial class MapperValue
        {
            public CancellationTokenSource m_BaseValue;
            public int m_ProducerValue;
            /// <summary>
            /// Each entry holds two version strings and a flag; only the cancel method below is
            /// defined here.
            /// </summary>
            public List<(string dicVer, string versionValue, bool newAppears)> m_ProcValue;
            public DicModelProducer _InstanceIdentifier;
            public FileInfo m_ObserverIdentifier;
            public int m_QueueIdentifier;
            public int _SchemaIdentifier;
            public int _MappingIdentifier;
            public ExceptionParameterListener m_ParameterIdentifier;
            public MapModelConnector m_MockIdentifier;
            /// <summary>
            /// Requests cancellation once. Later calls do nothing because the token is already
            /// marked.
            /// </summary>
            public void ForgotProxy()
            {
                if (!(m_BaseValue.IsCancellationRequested))
                {
                    m_BaseValue.Cancel();
                }
            }
        }
    }
}
