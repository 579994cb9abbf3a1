/*
 * Writes tag values to a batch of audio files on a background thread while a progress panel shows
 * counts and can cancel the run. PublishProxy fills an AttrParser with the files, the tag map, a
 * cancellation source and zeroed counters. It hands that object's cancel and progress methods to
 * the panel, awaits RunProxy on the thread pool, and then builds a summary from the counters and a
 * Token of collected messages. TaskParserExporter.SetProxy runs a similar loop over a list of
 * prepared tag sets, and SchemaParser and BroadcasterParser log each file's problems into the
 * shared Token. BridgeParser.LogoutProxy re-encodes an embedded picture step by step until its
 * bytes fit a size limit.
 */
using MusicTag.Factories;
using MusicTag.Producers;
using MusicTag.Templates;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Queues;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTag.Filters
{
    internal partial class ContextIdentifierFilter : Form
    {
        /// <summary>
        /// 多线程写入元数据
        /// </summary>
        /// <param name="frmProgress">进度面板</param>
        /// <param name="itemInfos">指定的文件列表</param>
        /// <param name="valueMap">要写入的标签</param>
        private async void PublishProxy(ResolverPredicateProducer frmProgress, IssuerParserFactory[] itemInfos, Dictionary<string, object> valueMap)
        {
            // One AttrParser carries all state shared by the UI side and the worker, so the
            // panel's callbacks and RunProxy read and write the same counters.
            var parser = new AttrParser()
            {
                m_AuthenticationParser = frmProgress,
                _AnnotationParser = itemInfos,
                m_WrapperParser = valueMap,
            };
            // A fresh source is made for each run, so a cancel left over from an earlier run
            // cannot stop this one.
            parser.m_MapperParser = new CancellationTokenSource();
            // PatchProxy cancels this source, and it skips the call if cancellation was already
            // requested.
            parser.m_AuthenticationParser.DestroySetter(parser.PatchProxy);
            // The counters are updated, unchanged, failed and files processed, in that order;
            // poolParser starts null, so CancelProxy prints no file name before the first file
            // opens.
            parser._RepositoryParser = 0;
            parser._TagParser = 0;
            parser.m_DispatcherParser = 0;
            parser.visitorParser = 0;
            parser.poolParser = null;
            // CancelProxy reads the counters while the worker is changing them, so the progress it
            // reports may lag by one file.
            parser.m_AuthenticationParser.ComputeSetter(parser.CancelProxy);

            var watchLrc = new Stopwatch();
            // The Token gathers message lines that RunProxy and ReadProxy add through
            // ResolveReponse, and the summary below appends it.
            parser.configParser = new Token();
            watchLrc.Start();

            //元数据写入
            await Task.Run(parser.RunProxy, parser.m_MapperParser.Token);

            // This runs after RunProxy returns, and on cancellation too, because RunProxy leaves
            // its loop with break rather than throwing.
            parser.m_AuthenticationParser.RegisterSetter();
            // Item1 holds the message, and Item2 becomes true only when a single file was neither
            // updated nor counted as failed.
            var resultSave = (message: "", addFail: false);
            // With several files the counts are listed; for example, 3 files with 2 saved and 1
            // unchanged give 2, 1, 0 and 3 followed by the collected messages.
            if (parser._AnnotationParser.Length > 1)
            {
                resultSave.Item1 = "已更新 " + parser._RepositoryParser + " 个文件\n"
                    + "未变化 " + parser._TagParser + " 个文件\n"
                    + "失败 " + parser.m_DispatcherParser + " 个文件\n"
                    + "共 " + parser.visitorParser + " 个文件\n"
                    + parser.configParser;
            }
            else if (parser._RepositoryParser > 0)
            {
                // A single file that was saved gets a resource message plus any collected
                // warnings.
                resultSave.Item1 = Resources.CollectAdvisor() + "\n" + parser.configParser;
            }
            else if (parser.m_DispatcherParser > 0)
            {
                // A single file reaches this branch only through StartProxy, which is the only
                // shown code that increases the failed count.
                resultSave.Item1 = Resources.NewListener() + "\n" + parser.configParser;
            }
            else
            {
                // Neither updated nor failed, so the collected messages alone are shown and the
                // flag is set.
                resultSave.Item1 = parser.configParser.ToString();
                resultSave.Item2 = true;
            }

            //总体内存回收
            GC.Collect();
            watchLrc.Stop();

            // PopTemplate receives the message and the flag along with three fixed booleans.
            PopTemplate(false, true, true, resultSave);
        }

        private sealed partial class BridgeParser
        {
            /// <summary>
            /// Each wrapper passes a fixed argument pair to collectionParser and returns its
            /// result; across the list the first value falls from 1200 to 50 while the second
            /// varies between 75 and 10.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool UpdateProxy() => collectionParser(1200, 75);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool PrintProxy() => collectionParser(1200, 55);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool TestProxy() => collectionParser(800, 75);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool VerifyProxy() => collectionParser(800, 55);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool SortProxy() => collectionParser(500, 75);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool InvokeProxy() => collectionParser(500, 55);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool RateProxy() => collectionParser(500, 30);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool AwakeProxy() => collectionParser(300, 50);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool RemoveProxy() => collectionParser(300, 30);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool VisitProxy() => collectionParser(100, 30);

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool PushProxy() => collectionParser(50, 10);

            /// <summary>
            /// Returns true once the embedded picture bytes are no larger than the limit in
            /// _ProducerParser, and false as soon as any step fails or the steps run out.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool LogoutProxy()
            {
                using (var msEmbeddedPicture = new MemoryStream(_MerchantParser._ServerParser.m_AnnotationIdentifier))
                {
                    // The decoded image stays in _InterceptorParser, so later passes can check its
                    // width and height.
                    _InterceptorParser = Image.FromStream(msEmbeddedPicture);
                    // The picture is re-encoded first when its MIME type is not in the accepted
                    // list, or when the setting demands JPG and the type is not image/jpeg.
                    if (!StructCustomer.ResolveIdentifier().Contains(_MerchantParser._ServerParser.m_TagIdentifier)
                        || (Settings.Default.PictureFormatLimits == "JPG" && _MerchantParser._ServerParser.m_TagIdentifier != "image/jpeg"))
                    {
                        // If this first re-encode fails, the method gives up before the size loop.
                        if (!m_ContextParser(85))
                        {
                            return false;
                        }
                    }
                    // j picks the next step from _TestsParser on later passes; it only moves
                    // forward, so each step is tried at most once.
                    int j = 0;
                    //如果图片超出限制
                    for (var i = 0; _MerchantParser._ServerParser.m_AnnotationIdentifier.Length > _MerchantParser._ProducerParser.m_ExporterParser; i++)
                    {
                        // The loop condition reads the stored byte array again before every pass,
                        // so the loop ends normally only when that array no longer exceeds the
                        // limit.
                        if (i > 0)
                        {
                            // When both sides are over 1200 pixels, m_SingletonParser is retried,
                            // and j stays where it is.
                            if (_InterceptorParser.Width > 1200 && _InterceptorParser.Height > 1200)
                            {
                                if (!m_SingletonParser())
                                {
                                    return false;
                                }
                                continue;
                            }
                            // Otherwise the next step in order is tried, and the loop continues
                            // only if it returns true.
                            if (j < _TestsParser.Length)
                            {
                                if (_TestsParser[j++]())
                                {
                                    continue;
                                }
                                return false;
                            }
                            // Once every step has been used and the picture is still too large,
                            // the method reports failure.
                            return false;
                        }
                        // On the first pass, re-encoding at 85 is tried before any of the other
                        // steps.
                        if (!m_ContextParser(85))
                        {
                            return false;
                        }
                    }
                }
                // The picture already fit the limit, or it fit after the steps above.
                return true;
            }
        }
        /// <summary>
        /// Holds the state shared by PublishProxy, the panel's callbacks and the worker loop for
        /// one batch.
        /// </summary>
        private sealed class AttrParser
        {
            /// <summary>
            /// Cancelled by PatchProxy and checked once before each file.
            /// </summary>
            public CancellationTokenSource m_MapperParser;
            public ResolverPredicateProducer m_AuthenticationParser;
            /// <summary>
            /// The file now being processed; progress messages and ReadProxy read its Name.
            /// </summary>
            public FileInfo poolParser;
            /// <summary>
            /// Index of the next file, and also the processed count shown on the panel.
            /// </summary>
            public int visitorParser;
            public IssuerParserFactory[] _AnnotationParser;
            /// <summary>
            /// Count of files saved.
            /// </summary>
            public int _RepositoryParser;
            /// <summary>
            /// Count of files that did not open or were reported unchanged.
            /// </summary>
            public int _TagParser;
            /// <summary>
            /// Count of files where a lyrics command could not be applied.
            /// </summary>
            public int m_DispatcherParser;
            public Dictionary<string, object> m_WrapperParser;
            public Token configParser;
            /// <summary>
            /// Set on first use in RunProxy to StartProxy, so later files reuse the same delegate.
            /// </summary>
            public Func<StructCustomer, string, bool> comparatorParser;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public AttrParser()
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void PatchProxy()
            {
                if (!m_MapperParser.IsCancellationRequested)
                {
                    m_MapperParser.Cancel();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void CancelProxy()
            {
                // Sends the current file name, the index, the total, and the updated, unchanged
                // and failed counts; the total is passed twice.
                m_AuthenticationParser.InstantiateSetter($"{Resources.InstantiateListener()}{poolParser?.Name}", visitorParser, _AnnotationParser.Length, _RepositoryParser, _TagParser, m_DispatcherParser, _AnnotationParser.Length);
            }

            /// <summary>
            /// Processes the files in order, applying either one lyrics command or every entry in
            /// the tag map, then saves each file and updates the counters.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void RunProxy()
            {
                // A picture list in the map is checked before any file is opened; if any item has
                // no data, the whole batch stops with one error message.
                if (m_WrapperParser.TryGetValue("allpicturedata", out var images))
                {
                    var pictureData = images as List<StructCustomer.ExpressionServiceID>;
                    RevertTemplate(pictureData);
                    if (pictureData.Exists(item => item.m_AnnotationIdentifier == null))
                    {
                        ErrorService.IncludePredicate(Resources.SetupAttribute());
                        configParser.ResolveReponse(Resources.SetupAttribute());
                        return;
                    }
                }
                // The ??= pattern keeps one delegate for the whole loop.
                var comparer = comparatorParser ?? (comparatorParser = StartProxy);
                // One container is shared by all files and disposed after the loop.
                var deleteEmbeddedPicture = new HelperCustomerContainer(true);
                HelperCustomerContainer.DefineCustomer();
                while (visitorParser < _AnnotationParser.Length)
                {
                    var item = new ExceptionCustomerContainer { _PolicyParser = this };
                    // Cancellation is checked before a file opens, so the current file always
                    // finishes and the index shows only completed files.
                    if (m_MapperParser.IsCancellationRequested)
                    {
                        break;
                    }
                    // The stored path is made absolute, and both the FileInfo and the messages use
                    // that form.
                    item.systemParser = Path.GetFullPath(_AnnotationParser[visitorParser].m_SerializerProperty);
                    poolParser = new FileInfo(item.systemParser);
                    // The old modification time is saved here, before writing, so it can be
                    // restored afterwards if the setting asks.
                    var lastWrite = poolParser.LastWriteTime;
                    var success = false;
                    var callback = new SchemaParser { callbackParser = item };
                    callback.m_PageParser = new StructCustomer(callback.callbackParser.systemParser);
                    try
                    {
                        // The callback tags each message with this file's path, and it falls back
                        // to SortIdentifier text when that is not blank.
                        Action<string> callbackOnFail = callback.ReadProxy;
                        //单个文件开始
                        if (callback.m_PageParser.PublishParser())
                        {
                            // success means only that the file opened, so an unchanged result
                            // still restores the timestamp.
                            success = true;
                            callback.m_PageParser.CollectParser();
                            callback.m_PageParser.PopParser();
                            // A snapshot taken before any change, and later passed with the edited
                            // file to GetCustomer and InstantiateCustomer.
                            var customer = HelperCustomerContainer.SelectCustomer(callback.m_PageParser, false);
                            var applied = true;
                            // When "lyrics_handle" is present, only that command runs and every
                            // other map entry is ignored.
                            if (m_WrapperParser.TryGetValue("lyrics_handle", out var lyricsHandling))
                            {
                                applied = comparer(callback.m_PageParser, lyricsHandling as string);
                            }
                            else
                            {
                                foreach (var tagItem in m_WrapperParser)
                                {
                                    string name = tagItem.Key, last;
                                    // The as cast gives null for any value that is not a string,
                                    // such as a picture list, and such values are assigned as they
                                    // are.
                                    switch (last = tagItem.Value as string)
                                    {
                                        case null:
                                            // For pictures, the file's current pictures are
                                            // loaded, passed to RevertParser, and put into the
                                            // snapshot before the new list replaces them.
                                            if (name == "allpicturedata")
                                            {
                                                callback.m_PageParser.ViewParser();
                                                var mapDatum = callback.m_PageParser["allpicturedata"] as List<StructCustomer.ExpressionServiceID>;
                                                foreach (var pvm in mapDatum)
                                                {
                                                    StructCustomer.RevertParser(pvm);
                                                }
                                                customer["allpicturedata"] = mapDatum;
                                            }
                                            callback.m_PageParser[tagItem.Key] = tagItem.Value;
                                            break;
                                        // The "<blank>" marker clears the tag by writing an empty
                                        // string.
                                        case "<blank>":
                                            callback.m_PageParser[tagItem.Key] = "";//写入空字符串
                                            break;
                                        // The "<keep>" marker leaves the file's value untouched.
                                        case "<keep>":
                                            break;
                                        default:
                                            callback.m_PageParser[tagItem.Key] = last;
                                            break;
                                    }
                                }
                            }
                            // A failed lyrics command skips saving and leaves success false, and
                            // StartProxy has already counted it as failed.
                            if (!applied)
                            {
                                success = false;
                            }
                            else if (callback.m_PageParser.SelectIdentifier())
                            {
                                //同时保存歌词文件
                                if (Settings.Default.SaveLrcWhileSaveTags
                                    && callback.m_PageParser["lyrics"] is string lyricsString
                                    && !string.IsNullOrWhiteSpace(lyricsString))
                                {
                                    try
                                    {
                                        var coding = Settings.Default.SaveLrcFileDefaultEncoding;
                                        // The .lrc path comes from the audio path and its tags,
                                        // and the encoding is looked up by the name stored in
                                        // settings.
                                        File.WriteAllText(ErrorService.InvokePredicate(callback.callbackParser.systemParser, callback.m_PageParser), lyricsString, Encoding.GetEncoding(coding));
                                    }
                                    catch (Exception ex)
                                    {
                                        // An error writing the lyrics file is only reported, and
                                        // the file still counts as updated.
                                        callbackOnFail(Resources.CustomizeListener() + ", " + ex.Message);
                                    }
                                }
                                // Item1 is a warning and Item2 is a picture path that
                                // InstantiateCustomer uses next.
                                var (Item1, Item2) = HelperCustomerContainer.GetCustomer(callback.callbackParser.systemParser, customer, callback.m_PageParser, deleteEmbeddedPicture);
                                var warning = Item1;
                                var popImagePath = Item2;
                                if (warning != null)
                                {
                                    callbackOnFail(warning);
                                }
                                var injectErr = HelperCustomerContainer.InstantiateCustomer(customer, popImagePath, deleteEmbeddedPicture);
                                if (injectErr != null)
                                {
                                    callbackOnFail(injectErr);
                                }
                                // The file counts as updated even if the calls above reported
                                // warnings.
                                _RepositoryParser++;
                            }
                            else
                            {
                                // A null message makes ReadProxy use its default text unless the
                                // file itself has error text.
                                callbackOnFail(null);
                                _TagParser++;
                            }
                        }
                        else
                        {
                            // A file that would not open is counted as unchanged, not failed.
                            callbackOnFail(null);
                            _TagParser++;
                        }
                    }
                    finally
                    {
                        // The finally block disposes the file object even when saving throws.
                        if (callback.m_PageParser is IDisposable idp)
                        {
                            idp.Dispose();
                        }
                    }
                    // Example: a file last written at 10:00 is saved now, then set back to 10:00
                    // when SaveTagsKeepUpdateTime is on.
                    if (success && Settings.Default.SaveTagsKeepUpdateTime)
                    {
                        poolParser.LastWriteTime = lastWrite;
                    }

                    //进度条刷新
                    visitorParser++;
                }
                deleteEmbeddedPicture.Dispose();
            }

            /// <summary>
            /// Applies one named lyrics command to the file's "lyrics" tag and returns true when
            /// the tag was set; an unknown command or blank lyrics increases the failed count and
            /// returns false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool StartProxy(StructCustomer spec, string second)
            {
                string SearchSucceeds;
                switch (second)
                {
                    // Takes text found by CloneService from the file's identifier, and blank
                    // results count as a failure.
                    case "menuStrip1.Batch.ImportLrcFile":
                        if ((SearchSucceeds = ModelPrinterTemplate.CloneService(spec.PrintIdentifier(), spec, null)) != null && !string.IsNullOrWhiteSpace(SearchSucceeds))
                        {
                            spec["lyrics"] = SearchSucceeds;
                            return true;
                        }
                        break;

                    // The three RateParser calls differ only in their flags: (false, false) here,
                    // (true, false) for deleting blank lines and (false, true) for deleting head
                    // tags.
                    case "menuStrip1.Batch.ReformatTimetag":
                        if ((SearchSucceeds = spec["lyrics"] as string) != null && !string.IsNullOrWhiteSpace(SearchSucceeds))
                        {
                            spec["lyrics"] = PageCustomer.RateParser(SearchSucceeds, false, false);
                            return true;
                        }
                        break;

                    case "menuStrip1.Batch.RemoveTimetag":
                        if ((SearchSucceeds = spec["lyrics"] as string) != null && !string.IsNullOrWhiteSpace(SearchSucceeds))
                        {
                            spec["lyrics"] = PageCustomer.TestParser(SearchSucceeds);
                            return true;
                        }
                        break;

                    case "menuStrip1.Batch.DeleteLinesOfBlankText":
                        if ((SearchSucceeds = spec["lyrics"] as string) != null && !string.IsNullOrWhiteSpace(SearchSucceeds))
                        {
                            spec["lyrics"] = PageCustomer.RateParser(SearchSucceeds, true, false);
                            return true;
                        }
                        break;

                    case "menuStrip1.Batch.DeleteHeadTags":
                        if ((SearchSucceeds = spec["lyrics"] as string) != null && !string.IsNullOrWhiteSpace(SearchSucceeds))
                        {
                            spec["lyrics"] = PageCustomer.RateParser(SearchSucceeds, false, true);
                            return true;
                        }
                        break;
                }

                // Reached through break when the source text was null or whitespace, or when the
                // command matched no case.
                m_DispatcherParser++;
                return false;
            }
        }
        /// <summary>
        /// Per-file holder of the absolute path plus a back reference, so the callback can reach
        /// the shared Token and the current FileInfo.
        /// </summary>
        private sealed class ExceptionCustomerContainer
        {
            public string systemParser;
            public AttrParser _PolicyParser;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ExceptionCustomerContainer()
            {
            }
        }
        /// <summary>
        /// Pairs the opened file with its holder and provides the failure callback for that file.
        /// </summary>
        private sealed class SchemaParser
        {
            public StructCustomer m_PageParser;
            public ExceptionCustomerContainer callbackParser;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SchemaParser()
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ReadProxy(string v)
            {
                // The file's own error text from SortIdentifier, when not blank, replaces both the
                // given message and the default.
                string warning = v ?? Resources.PopAdvisor();
                if (!string.IsNullOrWhiteSpace(m_PageParser.SortIdentifier()))
                {
                    warning = m_PageParser.SortIdentifier();
                }
                ErrorService.IncludePredicate($"{callbackParser.systemParser}: {warning}");
                // Two lines are added, the file name and then the warning; poolParser is still
                // this file because files run one at a time.
                callbackParser._PolicyParser.configParser.ResolveReponse(callbackParser._PolicyParser.poolParser.Name);
                callbackParser._PolicyParser.configParser.ResolveReponse(warning);
            }
        }

        /// <summary>
        /// Per-file holder for SetProxy: the path taken from the tag set, and the exporter whose
        /// Token collects messages.
        /// </summary>
        private sealed class MerchantIdentifierFilter
        {
            public string m_ComposerParser;
            public TaskParserExporter m_ObserverParser;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MerchantIdentifierFilter()
            {
            }
        }
        private sealed class BroadcasterParser
        {
            public StructCustomer _InfoParser;
            public MerchantIdentifierFilter m_FactoryParser;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public BroadcasterParser()
            {
            }

            /// <summary>
            /// Does the same as ReadProxy for SetProxy: the message falls back to a default unless
            /// the file has error text, then the path is logged and the name and message are added
            /// to the Token.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void AddProxy(string first)
            {
                string errParserFile = first ?? Resources.PopAdvisor();
                if (!string.IsNullOrWhiteSpace(_InfoParser.SortIdentifier()))
                {
                    errParserFile = _InfoParser.SortIdentifier();
                }
                ErrorService.IncludePredicate($"{m_FactoryParser.m_ComposerParser}: {errParserFile}");
                m_FactoryParser.m_ObserverParser.m_FilterParser.ResolveReponse(m_FactoryParser.m_ObserverParser.m_MappingParser.Name);
                m_FactoryParser.m_ObserverParser.m_FilterParser.ResolveReponse(errParserFile);
            }
        }
        /// <summary>
        /// State for saving a list of prepared tag sets; its counters are updated, unchanged or
        /// failed, and a third count that the progress report reads.
        /// </summary>
        private sealed class TaskParserExporter
        {
            public CancellationTokenSource _ParamsParser;
            public int _SerializerParser;
            public List<StructCustomer> _StubParser;
            public ResolverPredicateProducer _PublisherParser;
            public FileInfo m_MappingParser;
            public int _QueueParser;
            public int managerParser;
            public int m_ClientParser;
            public Token m_FilterParser;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TaskParserExporter()
            {
            }

            /// <summary>
            /// Cancels the run once, doing nothing if cancellation was already requested.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void PrepareProxy()
            {
                if (!_ParamsParser.IsCancellationRequested)
                {
                    _ParamsParser.Cancel();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void QueryProxy()
            {
                // The guard stops a progress report once the index has reached the end of the
                // list.
                if (_SerializerParser < _StubParser.Count)
                {
                    _PublisherParser.InstantiateSetter($"{Resources.InstantiateListener()}{m_MappingParser?.Name}"
                        , _SerializerParser, _StubParser.Count, _QueueParser, managerParser, m_ClientParser, _StubParser.Count);
                }
            }

            /// <summary>
            /// Saves each prepared tag set to the file named by its "filepath" entry, records its
            /// history, and counts each outcome.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void SetProxy()
            {
                // Passed to RestartCustomer for every file and disposed after the loop.
                var callbackFail = new HelperCustomerContainer(true);
                while (_SerializerParser < _StubParser.Count)
                {
                    var factory = new MerchantIdentifierFilter { m_ObserverParser = this };
                    if (_ParamsParser.IsCancellationRequested)
                    {
                        break;
                    }
                    // Each tag set must carry its own "filepath", because the path is not given
                    // separately.
                    var currTag = _StubParser[_SerializerParser];
                    factory.m_ComposerParser = currTag["filepath"] as string;
                    m_MappingParser = new FileInfo(factory.m_ComposerParser);
                    var lastWrite = m_MappingParser.LastWriteTime;
                    var success = false;
                    var broadcaster = new BroadcasterParser { m_FactoryParser = factory };
                    broadcaster._InfoParser = new StructCustomer(broadcaster.m_FactoryParser.m_ComposerParser);
                    try
                    {
                        Action<string> broadcasterOnAdd = broadcaster.AddProxy;
                        //单个文件开始
                        if (broadcaster._InfoParser.PublishParser())
                        {
                            success = true;
                            broadcaster._InfoParser.CollectParser();
                            broadcaster._InfoParser.PopParser();
                            // The prepared values are copied onto the opened file; a string
                            // returned by SearchCustomer means they could not be applied.
                            HelperCustomerContainer.FlushCustomer(currTag, broadcaster._InfoParser);
                            // In that case the file is not saved and success is cleared, so its
                            // timestamp is left alone.
                            if (HelperCustomerContainer.SearchCustomer(currTag) is string errSaveFile)
                            {
                                broadcasterOnAdd($"{Resources.MapAdvisor()}:{errSaveFile}");
                                managerParser++;
                                success = false;
                            }
                            else
                            {
                                var picturesReady = true;
                                // Pictures are checked per file here, so one bad picture list
                                // skips only that file.
                                if (currTag.InstantiateIdentifier("allpicturedata", out var images))
                                {
                                    var pictureData = images as List<StructCustomer.ExpressionServiceID>;
                                    RevertTemplate(pictureData);
                                    if (pictureData.Exists(item => item.m_AnnotationIdentifier == null))
                                    {
                                        broadcasterOnAdd(Resources.SetupAttribute());
                                        managerParser++;
                                        success = false;
                                        picturesReady = false;
                                    }
                                    else
                                    {
                                        broadcaster._InfoParser["allpicturedata"] = pictureData;
                                    }
                                }
                                // False only when the picture data check failed, so nothing is
                                // saved.
                                if (picturesReady)
                                {
                                    // On a save the lyrics file is written as in RunProxy, and a
                                    // "tags_history_serial" string is then recorded through
                                    // RestartCustomer.
                                    if (broadcaster._InfoParser.SelectIdentifier())
                                    {
                                        //同时保存歌词文件
                                        if (Settings.Default.SaveLrcWhileSaveTags
                                            && broadcaster._InfoParser["lyrics"] is string lyricsString
                                            && !string.IsNullOrWhiteSpace(lyricsString))
                                        {
                                            try
                                            {
                                                string coding = Settings.Default.SaveLrcFileDefaultEncoding;
                                                File.WriteAllText(ErrorService.InvokePredicate(broadcaster.m_FactoryParser.m_ComposerParser, broadcaster._InfoParser), lyricsString, Encoding.GetEncoding(coding));
                                            }
                                            catch (Exception ex)
                                            {
                                                broadcasterOnAdd(Resources.CustomizeListener() + ", " + ex.Message);
                                            }
                                        }
                                        //保存当前的标签的历史记录
                                        if (currTag["tags_history_serial"] is string infoString)
                                        {
                                            HelperCustomerContainer.RestartCustomer(infoString, callbackFail);
                                        }
                                        // The file counts as saved even if writing the lyrics file
                                        // failed.
                                        _QueueParser++;
                                    }
                                    else
                                    {
                                        // Reported and counted like a file that would not open,
                                        // but success stays true, so the timestamp is still
                                        // restored.
                                        broadcasterOnAdd(null);
                                        managerParser++;
                                    }
                                }
                            }
                        }
                        else
                        {
                            broadcasterOnAdd(null);
                            managerParser++;
                        }
                    }
                    finally
                    {
                        if (broadcaster._InfoParser is IDisposable idp)
                        {
                            idp.Dispose();
                        }
                    }
                    // The old time is put back only for files that opened and were not rejected by
                    // SearchCustomer or the picture check.
                    if (success && Settings.Default.SaveTagsKeepUpdateTime)
                    {
                        m_MappingParser.LastWriteTime = lastWrite;
                    }
                    //刷新进度条
                    _SerializerParser++;
                }
                callbackFail.Dispose();
            }
        }
        /// <summary>
        /// Matches a tag set to a list row through the row's Tag.
        /// </summary>
        private sealed class TaskParser
        {
            public ListViewItem structParser;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TaskParser()
            {
            }

            /// <summary>
            /// The static object.Equals accepts null on either side and compares strings by value,
            /// so a "filepath" string matches an equal string in the Tag.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MapProxy(StructCustomer ident) => Equals(ident["filepath"], structParser.Tag);
        }
    }
}
