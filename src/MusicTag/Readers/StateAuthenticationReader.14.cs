/*
 * Runs batch tag edits for the form: CallbackRules carries one run's file list, counters, tag
 * values and cancellation source, and CalcWriter walks the files from the current index, changes
 * each file's tags and saves them. Each file's tags are changed in one of three ways, chosen from
 * special keys in the value map: Chinese text conversion, a lyrics command, or plain per-key
 * assignment. TestsRules ties one opened file to its path entry and reports per-file messages
 * through the run's broadcaster. ConvertChineseTags starts a conversion on a background task,
 * waits for it, writes the returned tags back to the list items and passes a summary on.
 */
using MusicTag.Adapter;
using MusicTag.Asserters;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTagWinApp;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static MusicTagWinApp.Consumers.SchemaPrinterConsumer;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : System.Windows.Forms.Form
    {
        /// <summary>
        /// Per-run state shared by CalcWriter, the two handlers and the progress reporting; the
        /// counters and the current index stay in these fields so PushWriter can report them while
        /// the run is going.
        /// </summary>
        private sealed class CallbackRules
        {
            /// <summary>
            /// CalcWriter checks this before each file, and PostWriter cancels it, so a cancel
            /// stops the run between files, never in the middle of one.
            /// </summary>
            public CancellationTokenSource _IdentifierRules;
            public MapItemComp m_ContextRules;
            public FileInfo _ProcessRules;
            /// <summary>
            /// Index of the next entry in registryRules; the loop in CalcWriter advances this field
            /// itself rather than a local, so a later call resumes where the last one stopped.
            /// </summary>
            public int _RepositoryRules;
            public RegistryPool[] registryRules;
            /// <summary>
            /// templateRules counts files whose save step returned true, methodRules files that
            /// could not be read or saved, and prototypeRules files the handlers declined to
            /// change.
            /// </summary>
            public int templateRules;
            public int methodRules;
            public int prototypeRules;
            /// <summary>
            /// Tag key to new value; the keys "allpicturedata", "chscht_handle" and "lyrics_handle"
            /// pick special paths, and the string values "&lt;blank&gt;" and "&lt;keep&gt;" mean
            /// clear and leave unchanged.
            /// </summary>
            public Dictionary<String, Object> m_CodeRules;
            public PrinterGetterID _BroadcasterRules;
            public StateAuthenticationReader m_MessageRules;
            public bool _MerchantRules;
            public bool readerRules;
            /// <summary>
            /// Cached handler delegates, filled in on first use by CalcWriter.
            /// </summary>
            public Func<SchemaPrinterConsumer, String, bool> m_ValueRules;
            public Func<SchemaPrinterConsumer, bool, bool> _PropertyRules;
            

            internal void PostWriter()
            {
                // The check means a second call makes no further Cancel call once the source is
                // already cancelled.
                if (!_IdentifierRules.IsCancellationRequested)
                    _IdentifierRules.Cancel();
            }



            internal void PushWriter()
            {
                // The current file name is appended to the resource text; with no file yet, `?.`
                // gives null and the text appears alone. The total count is passed twice, once in
                // each of two argument positions.
                m_ContextRules.RunGetter(MusicTagWinApp.Properties.Resources.FlushState() + _ProcessRules?.Name, _RepositoryRules, registryRules.Length, templateRules, methodRules, prototypeRules, registryRules.Length);
            }

            internal void CalcWriter()
            {
                // VerifyServer returns true, so the body runs on every call.
                if (VerifyServer())
                {
                    bool hasPictureData = false;
                    // Given pictures are checked before any file is touched: if any entry has
                    // _ServerAlgo set, the run logs a message, sends it to the broadcaster and
                    // ends with no file changed.
                    if (m_CodeRules.TryGetValue("allpicturedata", out object picsObj))
                    {
                        var picsVal = picsObj as List<SchemaPrinterConsumer.RequestGetterID>;
                        CalculateRequest(picsVal, false);
                        if (picsVal.Exists(c => c._ServerAlgo))
                        {
                            ValueItemComp.ReflectAuthentication(MusicTagWinApp.Properties.Resources.CancelBridge());
                            _BroadcasterRules.InstantiateDecorator((String)CompareServer());
                            return;
                        }
                        // Marks that new pictures were supplied, which turns off the copy of
                        // existing pictures further down.
                        hasPictureData = true;
                    }

                    // Creates each delegate once and keeps it in its field, so later calls reuse
                    // it.
                    Func<SchemaPrinterConsumer, String, bool> setLrc = m_ValueRules ?? (m_ValueRules = ResolveWriter);
                    Func<SchemaPrinterConsumer, bool, bool> setChsCht = _PropertyRules ?? (_PropertyRules = FlushWriter);

                    // One provider is shared by every file in the run and disposed after the loop.
                    var candFilesProvider = new CandidatePrinter(true);
                    CandidatePrinter.ConcatTokenizer();

                    // Starts from the stored index, not zero; with 3 entries and _RepositoryRules
                    // at 1, only entries 1 and 2 are handled.
                    for (; _RepositoryRules < registryRules.Length; ++_RepositoryRules)
                    {
                        RegistryPool fileAttr = registryRules[_RepositoryRules];
                        // Cancellation is checked after the entry is read but before the file is
                        // opened, so the index is left on the first file not yet handled.
                        if (_IdentifierRules.IsCancellationRequested)
                            break;

                        var callbackParse = new AdapterDefinitionAttribute() { _WrapperRules = this };
                        // The full path is stored so messages and the saved file use the same
                        // path; _ProcessRules is replaced too, so progress shows this file's name.
                        callbackParse._ThreadRules = Path.GetFullPath(fileAttr.methodPool);
                        _ProcessRules = new FileInfo(callbackParse._ThreadRules);

                        // A do/while(false) block, so that `break` leaves only this file's work,
                        // skipping the timestamp restore, while the for loop goes on to the next
                        // file.
                        do
                        {
                            ValueItemComp.CollectAuthentication(_ProcessRules, _MerchantRules);

                            // Taken before saving so the old write time can be put back
                            // afterwards.
                            DateTime lastWt = _ProcessRules.LastWriteTime;

                            bool hasTagsValid = false;
                            var tester = new TestsRules();
                            tester.m_ServerRules = callbackParse;
                            // The consumer opens the file at this path; the finally block disposes
                            // it whichever way the block exits, including through `break`.
                            tester._WorkerRules = new SchemaPrinterConsumer(tester.m_ServerRules._ThreadRules);

                            try
                            {
                                // Every per-file message goes through QueryWriter, which prefixes
                                // the path and forwards it to the broadcaster.
                                Action<string> outObj = new Action<string>(tester.QueryWriter);

                                // When reading fails, the null message makes QueryWriter use its
                                // default text, and the file counts in methodRules.
                                if (tester._WorkerRules.FillRules())
                                {
                                    hasTagsValid = true;

                                    tester._WorkerRules.RateRules();
                                    tester._WorkerRules.ForgotRules();

                                    // Taken after the two prep calls and before any change, then
                                    // passed with the changed consumer to RunTokenizer and
                                    // DefineTokenizer at save time.
                                    SchemaPrinterConsumer schemAlgo =
                                            CandidatePrinter.NewTokenizer(tester._WorkerRules, false);

                                    // The modes are checked in order: Chinese conversion wins over
                                    // lyrics, and plain assignment runs only when neither key is
                                    // present. A handler returning false breaks out without
                                    // saving; the handler has already counted the skip.
                                    if (m_CodeRules.TryGetValue("chscht_handle", out object tmpObj))
                                    {
                                        // The stored value must be a boxed bool, or the cast
                                        // throws.
                                        if (!setChsCht.Invoke(tester._WorkerRules, (bool)tmpObj))
                                            break;
                                    }
                                    else if (m_CodeRules.TryGetValue("lyrics_handle", out object lrcObj))
                                    {
                                        if (!setLrc.Invoke(tester._WorkerRules, lrcObj as String))
                                            break;
                                    }
                                    else
                                    {
                                        // Each string value is applied by the switch below; any
                                        // other value is assigned as it is, with pictures handled
                                        // first.
                                        foreach (var keyPair in m_CodeRules)
                                        {
                                            if (keyPair.Value is String setVal)
                                            {
                                                switch (setVal)
                                                {
                                                    case "<blank>":
                                                        tester._WorkerRules[keyPair.Key] = "";
                                                        break;
                                                    case "<keep>":
                                                        break;
                                                    default:
                                                        tester._WorkerRules[keyPair.Key] = setVal;
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                if (keyPair.Key == "allpicturedata")
                                                {
                                                    tester._WorkerRules.PopRules();
                                                    List<SchemaPrinterConsumer.RequestGetterID> imageList =
                                                        tester._WorkerRules["allpicturedata"] as List<RequestGetterID>;
                                                    foreach (RequestGetterID imageInfo in imageList)
                                                    {
                                                        SchemaPrinterConsumer.RevertRules(imageInfo);
                                                    }
                                                    schemAlgo["allpicturedata"] = imageList;
                                                }

                                                tester._WorkerRules[keyPair.Key] = keyPair.Value;
                                            }
                                        }

                                        // With readerRules set and no new pictures given,
                                        // schemAlgo gets its own copies of the current pictures,
                                        // with each byte array cloned, so later changes to the
                                        // originals leave the copies as they were.
                                        if (!hasPictureData && readerRules)
                                        {
                                            tester._WorkerRules.PopRules();
                                            List<SchemaPrinterConsumer.RequestGetterID> oldPics =
                                                    tester._WorkerRules["allpicturedata"] as List<RequestGetterID>;
                                            List<SchemaPrinterConsumer.RequestGetterID> varFiles =
                                                    new List<RequestGetterID>();
                                            foreach (RequestGetterID imginfo in oldPics)
                                            {
                                                SchemaPrinterConsumer.RevertRules(imginfo);
                                                varFiles.Add(new RequestGetterID()
                                                {
                                                    propertyAlgo = (byte[])imginfo.propertyAlgo.Clone(),
                                                    _ThreadAlgo = imginfo._ThreadAlgo,
                                                    m_WrapperAlgo = imginfo.m_WrapperAlgo,
                                                    testsAlgo = imginfo.testsAlgo,
                                                    _WorkerAlgo = imginfo._WorkerAlgo
                                                });
                                            }
                                            schemAlgo["allpicturedata"] = varFiles;
                                            // Runs on the original list only after every copy has
                                            // been made.
                                            CalculateRequest(oldPics, false);
                                        }
                                    }

                                    // When saving fails, the default message is reported and the
                                    // file counts in methodRules.
                                    if (tester._WorkerRules.SortAlgo())
                                    {
                                        // A lyrics file is written only when this setting is on
                                        // and the lyrics are non-blank; its path comes from the
                                        // file path and tags, and its encoding from the setting's
                                        // encoding name.
                                        if (MusicTagWinApp.Properties.Settings.Default.SaveLrcWhileSaveTags)
                                        {
                                            String lyrVal = tester._WorkerRules["lyrics"] as String;
                                            if (lyrVal != null && !String.IsNullOrWhiteSpace(lyrVal))
                                            {
                                                try
                                                {
                                                    String lrcMode = MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding;
                                                    File.WriteAllText(
                                                            ValueItemComp.CustomizeAuthentication(tester.m_ServerRules._ThreadRules, tester._WorkerRules),
                                                            lyrVal, Encoding.GetEncoding(lrcMode));
                                                }
                                                catch (Exception error)
                                                {
                                                    // A failed lyrics write is reported but does not
                                                    // stop the tag save or the count.
                                                    outObj(MusicTagWinApp.Properties.Resources.InterruptState() + ", " + error.Message);
                                                }
                                            }
                                        }

                                        // Item1 is an optional message to report; Item2 is passed
                                        // on to DefineTokenizer with the same provider.
                                        ValueTuple<String, String> tmpTuple =
                                                CandidatePrinter.RunTokenizer(callbackParse._ThreadRules, schemAlgo, tester._WorkerRules, candFilesProvider);
                                        String tmpStr = tmpTuple.Item1;
                                        String ret = tmpTuple.Item2;
                                        if (tmpStr != null)
                                            outObj(tmpStr);
                                        String outMessage = CandidatePrinter.DefineTokenizer(schemAlgo, ret, candFilesProvider);
                                        if (outMessage != null)
                                            outObj(outMessage);
                                        ++templateRules;
                                    }
                                    else
                                    {
                                        outObj(null);
                                        ++methodRules;
                                    }
                                }
                                else
                                {
                                    outObj(null);
                                    ++methodRules;
                                }
                            }
                            finally
                            {
                                tester._WorkerRules?.Dispose();
                            }

                            // Reached only after the try block, so a file that could not be read
                            // keeps whatever write time it now has.
                            if (!hasTagsValid)
                                break;

                            if (MusicTagWinApp.Properties.Settings.Default.SaveTagsKeepUpdateTime)
                            {
                                // Puts back the time read before the save, so the edit leaves the
                                // file's modified time unchanged.
                                OrderServer(_ProcessRules, lastWt);
                            }
                        }
                        while (false);
                    }

                    candFilesProvider.Dispose();
                    return;
                }
            }

            /// <summary>
            /// Applies the lyrics command named by cfg. True means the file should be saved; false
            /// counts a skip, for example when there are no lyrics to work on or the command is not
            /// known.
            /// </summary>
            internal bool ResolveWriter(SchemaPrinterConsumer init, String cfg)
            {
                // SelectServer returns false, so this branch does not run.
                if (SelectServer())
                {
                    ++prototypeRules;
                    return false;
                }

                // Import fills lyrics from IncludeFactory whatever the file held; a null or blank
                // result is counted as a skip.
                if (cfg == "menuStrip1.Batch.ImportLrcFile")
                {
                    String genLrc = MusicTag.Strategies.ClientInitializerStrategy.IncludeFactory(init.TestAlgo(), init, null);
                    if (genLrc == null || String.IsNullOrWhiteSpace(genLrc))
                    {
                        ++prototypeRules;
                        return false;
                    }
                    init["lyrics"] = genLrc;
                    return true;
                }

                // Every other command needs lyrics already in the file; a missing or blank value
                // counts as a skip.
                if (init["lyrics"] is String lrcVal &&
                    !String.IsNullOrWhiteSpace(lrcVal))
                {
                    if (cfg == "menuStrip1.Batch.ReformatTimetag")
                        init["lyrics"] = CreatorFactory.AssetRules(lrcVal, false, false);
                    else if (cfg == "menuStrip1.Batch.RemoveTimetag")
                        init["lyrics"] = CreatorFactory.InvokeRules(lrcVal);
                    else if (cfg == "menuStrip1.Batch.DeleteLinesOfBlankText")
                        init["lyrics"] = CallbackRules.CreateServer(lrcVal, true, false);
                    else if (cfg == "menuStrip1.Batch.DeleteHeadTags")
                    {
                        init["lyrics"] = CreatorFactory.AssetRules(lrcVal, false, true);
                    }
                    else
                    {
                        ++prototypeRules;
                        return false;
                    }
                    return true;
                }

                ++prototypeRules;
                return false;
            }

            /// <summary>
            /// Converts every non-blank string tag whose key is in
            /// m_MessageRules.LogoutInitializer; useattr chooses the AssetStub converter over the
            /// ChangeStub one. A file with no such tag counts as a skip and is not saved. A tag
            /// counts as changed once it is non-blank, even if the conversion gives back the same
            /// text.
            /// </summary>
            internal bool FlushWriter(SchemaPrinterConsumer v, bool useattr)
            {
                bool isUnchanged = true;

                if (SelectServer())
                {
                    ++prototypeRules;
                    return false;
                }

                foreach (String tags in m_MessageRules.LogoutInitializer.Keys)
                {
                    if (v[tags] is string v0)
                    {
                        if (!String.IsNullOrWhiteSpace(v0))
                        {
                            v[tags] = useattr ? ValInitializer.AssetStub().InvokeStub(v[tags] as String) : ValInitializer.ChangeStub().InvokeStub(v[tags] as String);
                            isUnchanged = false;
                        }
                    }
                }

                if (isUnchanged)
                {
                    ++prototypeRules;
                    return false;
                }
                return true;
            }

            internal static bool VerifyServer() => true;

            internal static bool SelectServer() => false;



            internal static object CompareServer()
            {
                return MusicTagWinApp.Properties.Resources.CancelBridge();
            }

            /// <summary>
            /// Both values are cast to String first, so a value of any other type throws
            /// InvalidCastException; two nulls compare equal.
            /// </summary>
            internal static bool InvokeServer(object a, object b)
            {
                return (String)a == (String)b;
            }

            internal static void ViewServer(object a, object b, object c)
            {
                ((SchemaPrinterConsumer)a)[(string)b] = c;
            }

            internal static object LogoutServer(object a)
            {
                return SchemaPrinterConsumer.RevertRules((RequestGetterID)a);
            }

            internal static object AssetServer(object a)
            {
                // Array.Clone makes a shallow copy, so a byte array gets new storage but reference
                // elements are shared.
                return ((Array)a).Clone();
            }

            internal static object ChangeServer(object a)
            {
                // Encoding.GetEncoding throws ArgumentException for a name it does not know.
                return Encoding.GetEncoding((string)a);
            }

            internal static object ConcatServer()
            {
                return MusicTagWinApp.Properties.Resources.InterruptState();
            }

            internal static object InstantiateServer(object a)
            {
                return ((Exception)a).Message;
            }

            /// <summary>
            /// Works for a FileInfo such as _ProcessRules, since it derives from FileSystemInfo.
            /// </summary>
            internal static void OrderServer(object a, DateTime b)
            {
                ((FileSystemInfo)a).LastWriteTime = b;
            }

            internal static object CreateServer(object a, bool movecust, bool istag)
            {
                return CreatorFactory.AssetRules((String)a, movecust, istag);
            }
        }

        /// <summary>
        /// Joins a file's full path to the run it belongs to, so TestsRules can reach the run's
        /// broadcaster and current file.
        /// </summary>
        private sealed class AdapterDefinitionAttribute
        {
            public String _ThreadRules;
            public CallbackRules _WrapperRules;
        }

        /// <summary>
        /// Holds one opened file for one pass of the loop; its QueryWriter is the message sink for
        /// that file.
        /// </summary>
        private sealed class TestsRules
        {
            public SchemaPrinterConsumer _WorkerRules;
            public AdapterDefinitionAttribute m_ServerRules;

            /// <summary>
            /// A null message becomes the default resource text, and any non-blank text from
            /// InvokeAlgo replaces either one. The result is logged as "path: text", and the file
            /// name and then the text are sent to the broadcaster. It must run before the consumer
            /// is disposed.
            /// </summary>
            internal void QueryWriter(string message)
            {
                String outStr = message ?? MusicTagWinApp.Properties.Resources.RevertInterceptor();
                if (!String.IsNullOrWhiteSpace(_WorkerRules.InvokeAlgo()))
                {
                    outStr = _WorkerRules.InvokeAlgo();
                }
                ValueItemComp.ReflectAuthentication(m_ServerRules._ThreadRules + ": " + outStr);
                m_ServerRules._WrapperRules._BroadcasterRules.InstantiateDecorator(m_ServerRules._WrapperRules._ProcessRules.Name);
                m_ServerRules._WrapperRules._BroadcasterRules.InstantiateDecorator(outStr);
            }

            internal static bool QueryServer()
            {
                return true;
            }

            internal static bool AddServer()
            {
                return false;
            }
        }

        /// <summary>
        /// async void: callers cannot await it, and an exception after the await is not passed back
        /// to them. Both callbacks are registered with the progress object before the counters are
        /// zeroed and DisableWriter runs on the thread pool.
        /// </summary>
        private async void ConvertChineseTags(
        MapItemComp frmProgress,
        ValueTuple<String, String, int>[] itemInfos,
        bool isChs2Cht)
        {
            var d = new IdentifierExpressionFilter();

            d._BaseRules = frmProgress;
            d._AttributeRules = itemInfos;
            d._SerializerRules = isChs2Cht;
            d.exceptionRules = new CancellationTokenSource();

            d._BaseRules.StartGetter(new MapItemComp.AttrDefinitionAttribute(d.SortWriter));
            d._FacadeRules = 0;
            d.structRules = 0;
            d.m_PredicateRules = 0;
            d.interpreterRules = 0;
            d._SpecificationRules = null;
            d._BaseRules.RateGetter(new MapItemComp.AttrDefinitionAttribute(d.ListWriter));
            d.regRules = new PrinterGetterID();

            // The token only stops the task from starting; once DisableWriter is running it must
            // check cancellation itself.
            await Task.Run(new Action(d.DisableWriter), d.exceptionRules.Token);

            d._BaseRules.UpdateGetter();
            // Item3 is an index into _FacadeGetter.Items and must be in range; entries with a null
            // Item2 keep their old Tag.
            foreach (ValueTuple<String, String, int> item in d._AttributeRules)
            {
                String tag = item.Item2;
                if (tag != null)
                    _FacadeGetter.Items[item.Item3].Tag = tag;
            }

            ValueTuple<String, bool> result = default(ValueTuple<String, bool>);
            // More than one item gives the formatted text with all four counts. For a single item,
            // a positive _FacadeRules count is checked first, then m_PredicateRules; otherwise
            // only regRules' text is shown and Item2 is set to true.
            if (d._AttributeRules.Length > 1)
            {
                result.Item1 = String.Format(MusicTagWinApp.Properties.Resources.PopInterceptor() + "\n" + MusicTagWinApp.Properties.Resources.EnableInterceptor(),
                        d._FacadeRules, d.structRules, d.m_PredicateRules, d.interpreterRules) + "\n" + d.regRules.ToString();
            }
            else if (d._FacadeRules > 0)
            {
                result.Item1 = MusicTagWinApp.Properties.Resources.PopInterceptor() + "\n" + d.regRules.ToString();
            }
            else if (d.m_PredicateRules > 0)
            {
                result.Item1 = MusicTagWinApp.Properties.Resources.SetupState() + "\n" + d.regRules.ToString();
            }
            else
            {
                result.Item1 = d.regRules.ToString();
                result.Item2 = true;
            }
            GC.Collect();

            // The tuple carries the summary text and whether the plain case was taken.
            CollectRequest(false, true, true, result);
        }
    }

}
