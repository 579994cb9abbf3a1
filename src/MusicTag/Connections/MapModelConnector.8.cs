/*
 * Runs four long file jobs for the form: renaming files from a prepared rename list, saving tags
 * back to files, deleting selected files, and exporting embedded lyrics to LRC files. Each runs on
 * a thread-pool task while a DicModelProducer window shows progress and offers cancel. Each entry
 * method fills a small private state object with the window, the input items, a
 * CancellationTokenSource and zeroed counters. It registers that object's cancel and progress
 * methods with the window, awaits the object's loop through Task.Run, calls PrintSchema on the
 * window, then builds a summary. Each loop checks the token before every file and leaves its index
 * field at the number of items handled, which the summaries and progress callbacks read; failures
 * collect in an ExceptionParameterListener whose text is appended to the summary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Descriptors;
using MusicTag.Listeners;
using MusicTag.Producers;
using MusicTag.Wav;
using MusicTagWinApp.Common;
using MusicTagWinApp.Messages;
using MusicTagWinApp.Properties;
using Settings = MusicTagWinApp.Properties.Settings;
namespace MusicTag.Connections
{
    internal partial class MapModelConnector : Form
    {
        /// <summary>
        ///     按重命名列表重命名文件
        /// </summary>
        private async void WriteModel(DicModelProducer frmProgress)
        {
            // ReSharper disable once UseObjectOrCollectionInitializer
            var mapper = new MapperValue();
            // MapperValue carries all state of the rename run; the worker loop, the progress
            // callback and the post-processing below read and write its fields, so every field is
            // set before Task.Run starts.
            mapper._InstanceIdentifier = frmProgress;
                    mapper.m_MockIdentifier = this;
                    mapper.m_BaseValue = new CancellationTokenSource();
            mapper._InstanceIdentifier.DefineMapping(mapper.ForgotProxy); //连接取消按钮
            // Each entry is (new name, original full path, invalid flag); ReflectProxy walks it in
            // order and sets the flag to true when a move throws.
            mapper.m_ProcValue = PrinterQueue.ResetParameter; //重命名后的新名字都存到这儿
            mapper.m_QueueIdentifier = 0;
            mapper._SchemaIdentifier = 0;
            mapper._MappingIdentifier = 0;
            mapper.m_ProducerValue = 0; //记录当前所在行
            mapper.m_ObserverIdentifier = null; //最后一个文件名
            mapper._InstanceIdentifier.ExcludeMapping(mapper.InsertProxy); //重命名过程中汇报完成情况
            var stopwatch = new Stopwatch();
                    mapper.m_ParameterIdentifier = new ExceptionParameterListener(); //异常汇报器
                    stopwatch.Start();
                    // The token only stops the task from starting if it is already cancelled; once
                    // running, ReflectProxy polls IsCancellationRequested itself before each file.
                    await Task.Run(mapper.ReflectProxy, mapper.m_BaseValue.Token);
            var correctList = new List<StubListener>(); //重命名过的
            mapper.m_ProducerValue = 0; //恢复到0进度显示
            // Walks every row of RemoveDic, not just renamed ones, so each row whose original path
            // appears in the rename list gets an entry keyed by its row index.
            while (mapper.m_ProducerValue < RemoveDic.Count)
            {
                // A fresh matcher per row holds the row's ListViewItem so PatchProxy can compare
                // its Tag with each entry's original path.
                var output = new InvocationQueueConsumer();
                output.m_ValueIdentifier = RemoveDic[mapper.m_ProducerValue].Item1;
                // Looks entries up by original path (Item2); a row with no matching entry, or
                // whose entry has a blank new name, is left out of correctList.
                var (newName, _, invalid) = mapper.m_ProcValue.Find(output.PatchProxy);
                if (!string.IsNullOrWhiteSpace(newName)) //没改名就更新到
                {
                    if (!invalid) //只有命名合法才有用，不然不能还原目录
                    {
                        // Rows whose move threw keep their old Tag. An entry for a file that did
                        // not exist is counted as failed but keeps the flag false, so its row
                        // still takes the new name.
                        output.m_ValueIdentifier.Tag = newName;
                    }

                    // The recorded path is the row's Tag after the update above: the new name on
                    // success, the original path when the move threw.
                    correctList.Add(new StubListener
                    {
                        m_AttributeListener = mapper.m_ProducerValue, 
                        indexerListener = output.m_ValueIdentifier.Tag as string
                    }); //必须是含盖所有的文件
                }

                mapper.m_ProducerValue++;
            }

            // PrintSchema runs only after the post-processing loop, so the progress window stays
            // up until correctList is built.
            mapper._InstanceIdentifier.PrintSchema();

            //更新状态信息
            var message = ("", false);
            // With several entries the format gets successes, failures, _MappingIdentifier and
            // m_ProducerValue; the last now equals RemoveDic.Count because the loop above left it
            // there.
            if (mapper.m_ProcValue.Count > 1)
            {
                message = (string.Format(Resources.WriteBridge() + $"\n{Resources.CalculateConnection()}", mapper.m_QueueIdentifier, mapper._SchemaIdentifier,
                               mapper._MappingIdentifier, mapper.m_ProducerValue)
                           + "\n" + mapper.m_ParameterIdentifier, false);
            }
            else
            {
                // For at most one entry, the first counter above zero picks the message; the flag
                // becomes true only when neither counter is above zero, and the text is then just
                // the collected errors.
                if (mapper.m_QueueIdentifier > 0)
                {
                    message = (Resources.WriteBridge() + "\n" + mapper.m_ParameterIdentifier, false);
                }
                else if (mapper._MappingIdentifier > 0)
                {
                    message = (Resources.QueryBridge() + "\n" + mapper.m_ParameterIdentifier, false);
                }
                else
                {
                    message = (mapper.m_ParameterIdentifier.ToString(), true);
                }
            }

            PrinterQueue.InitParameter();
            stopwatch.Stop();

            UpdateModel(correctList.ToArray(), false, true, true, message, true);
        }

        /// <summary>
        ///     将标签保存到文件
        /// </summary>
        /// <param name="frmProgress"></param>
        /// <param name="itemInfos"></param>
        private async void BuildModel(DicModelProducer frmProgress,
            StubListener[] itemInfos)
        {
            // IdentifierIdentifier holds the save run's state; CreateProxy advances
            // m_PredicateIdentifier while UpdateProxy reads it for the progress display.
            var reader = new IdentifierIdentifier();
                    reader.recordIdentifier = frmProgress;
                    reader.consumerIdentifier = itemInfos;
                    reader.interceptorIdentifier = new CancellationTokenSource();
            reader.recordIdentifier.DefineMapping(reader.MapProxy); //连接取消按钮
            reader._ClientIdentifier = 0;
            reader.m_DefinitionIdentifier = 0;
            reader.m_PredicateIdentifier = 0;
            // databaseIdentifier stays null until the first file is opened, which is why
            // UpdateProxy reads it with ?.Name.
            reader.databaseIdentifier = null;
            reader.recordIdentifier.ExcludeMapping(reader.UpdateProxy); //保存过程中汇报完成情况
                    reader._ContainerIdentifier = new ExceptionParameterListener(); //异常汇报器
                    await Task.Run(reader.CreateProxy, reader.interceptorIdentifier.Token);
                    reader.recordIdentifier.PrintSchema();
            var messsage = ("", false); //是否直接刷新树，仅在出错的时候成立
            // Summary counts are saved files, failed files, and m_PredicateIdentifier, the number
            // of items handled, which falls short of the total when the run was cancelled.
            if (reader.consumerIdentifier.Length > 1)
            {
                        messsage = (string.Format(Resources.OrderContainer() + $"\n{Resources.MoveConnection()}", reader._ClientIdentifier, reader.m_DefinitionIdentifier,
                                        reader.m_PredicateIdentifier)
                                    + "\n" + reader._ContainerIdentifier, false);
            }
            else //从前小于总数大于0的现象已基本搞清楚
            {
                        // For a single item the message is plain success text when it was saved,
                        // otherwise the collected error text with the flag set to true.
                        messsage = reader._ClientIdentifier > 0
                            ? (Resources.OrderContainer(), false)
                            : (reader._ContainerIdentifier.ToString(), true);
            }

            GC.Collect();
            //更新状态信息
            MapModel(false, true, true, messsage);
        }

        /// <summary>
        ///     删除选中的文件
        /// </summary>
        /// <param name="frmProgress"></param>
        /// <param name="itemInfos"></param>
        private async void ReadModel(DicModelProducer frmProgress, 
            StubListener[] itemInfos)
        {
            // MerchantConsumerReader keeps a reference to this form so RevertProxy can click
            // m_StructSchema once the deletions finish.
            var attacher = new MerchantConsumerReader();
                    attacher.m_WorkerIdentifier = frmProgress;
                    attacher.m_InterpreterIdentifier = itemInfos;
                    attacher.merchantIdentifier = this;
                    attacher.proxyIdentifier = new CancellationTokenSource();
            attacher.m_WorkerIdentifier.DefineMapping(attacher.RemoveProxy); //连接取消按钮
            attacher._DecoratorIdentifier = 0;
            // _AttrIdentifier stays null until the first file is examined, hence ViewProxy's
            // ?.Name.
            attacher._AttrIdentifier = null;
            attacher.m_WorkerIdentifier.ExcludeMapping(attacher.ViewProxy); //删除过程中汇报完成情况
            attacher.m_WatcherIdentifier = 0;
            attacher.m_TestsIdentifier = 0;
                    attacher._PrinterIdentifier = new ExceptionParameterListener(); //异常汇报器
                    await Task.Run(attacher.PrintProxy, attacher.proxyIdentifier.Token);
                    attacher.m_WorkerIdentifier.PrintSchema();
            // BeginInvoke queues RevertProxy on the form's UI thread; the summary for deletions is
            // shown there rather than in this method.
            BeginInvoke(new Action(attacher.RevertProxy));
        }

        /// <summary>
        ///     将标签中的歌词保存为LRC文件
        /// </summary>
        /// <param name="frmProgress"></param>
        /// <param name="itemInfos"></param>
        private async void GetModel(DicModelProducer frmProgress, 
            StubListener[] itemInfos)
        {
            // IdentifierObserverMessage holds the lyric export state; DestroyWorker advances
            // m_InfoIdentifier while ComputeWorker reads it for progress.
            var worker = new IdentifierObserverMessage();
                    worker.m_ErrorIdentifier = frmProgress;
                    worker.advisorIdentifier = itemInfos;
                    worker.m_StatusIdentifier = new CancellationTokenSource();
            worker.m_ErrorIdentifier.DefineMapping(worker.GetWorker); //连接取消按钮
            worker.globalIdentifier = 0;
            worker.m_CustomerIdentifier = 0;
            worker.m_InfoIdentifier = 0;
            worker.utilsIdentifier = null;
            worker.m_ErrorIdentifier.ExcludeMapping(worker.ComputeWorker); //保存过程中汇报完成情况
                    worker.paramsIdentifier = new ExceptionParameterListener(); //异常汇报器
                    // No token is passed to Task.Run here; cancellation works only through
                    // DestroyWorker's own check of m_StatusIdentifier before each file.
                    await Task.Run(worker.DestroyWorker);
                    worker.m_ErrorIdentifier.PrintSchema();
            var message = ("", false); //是否直接刷新树，仅在出错的时候成立
            // Summary counts, in order: lyric files written, write failures, files skipped for
            // having no lyrics or failing to open, and files handled.
            if (worker.advisorIdentifier.Length > 1)
            {
                message = (string.Format(Resources.ConnectConnection() +
                                         $"\n{Resources.CalculateConnection()}", worker._IteratorIdentifier,
                    worker.globalIdentifier, worker.m_CustomerIdentifier, worker.m_InfoIdentifier)
                           + "\n" + worker.paramsIdentifier, false);
            }
            else //从前小于总数大于0的现象已基本搞清楚
            {
                // For one item, a file skipped for lacking lyrics also takes the error branch,
                // because only a written file counts as success.
                message = worker._IteratorIdentifier > 0
                    ? (Resources.ConnectConnection(), false)
                    : (worker.paramsIdentifier.ToString(), true);
            }

            //更新状态信息
            MapModel(false, true, true, message);


        }

        /// <summary>
        /// Per-file carrier made inside CreateProxy's loop: the file's full path plus a link back
        /// to the running IdentifierIdentifier, so VisitorIdentifier can reach the shared error
        /// listener and current FileInfo.
        /// </summary>
        private sealed class ExporterQueueConsumer
        {
            public string m_ConnectionIdentifier;
            public MapModelConnector.IdentifierIdentifier _BridgeIdentifier;
        }

        /// <summary>
        /// State of one tag-saving run: _ClientIdentifier counts saved files,
        /// m_DefinitionIdentifier counts files where PatchValue or CollectIdentifier returned
        /// false, and m_PredicateIdentifier is both loop index and progress position.
        /// </summary>
        private sealed class IdentifierIdentifier
        {
            public int _ClientIdentifier;
            public ExceptionParameterListener _ContainerIdentifier;

            internal void CreateProxy()
            {
                // One PrinterQueue is shared by every file of the run, passed to SortParameter and
                // CollectParameter, and disposed after the loop.
                var queue = new PrinterQueue(true);
                PrinterQueue.InitParameter();
                while (m_PredicateIdentifier < consumerIdentifier.Length)
                {
                    var exporter = new ExporterQueueConsumer();
                    exporter._BridgeIdentifier = this;
                    // Cancellation is checked before each file, so a cancel lets the current file
                    // finish and then stops with m_PredicateIdentifier at the count handled.
                    if (interceptorIdentifier.IsCancellationRequested)
                    {
                        break;
                    }

                    // databaseIdentifier is replaced before the file is opened so the progress
                    // callback shows the file being worked on.
                    exporter.m_ConnectionIdentifier = Path.GetFullPath(consumerIdentifier[m_PredicateIdentifier].indexerListener);
                    databaseIdentifier = new FileInfo(exporter.m_ConnectionIdentifier);
                    // The modification time is captured before the file is opened and written, for
                    // the optional restore below.
                    var lastWriteTime = databaseIdentifier.LastWriteTime;
                    var saved = false;
                    var visitor = new VisitorIdentifier();
                    visitor.composerIdentifier = exporter;
                    visitor.m_ThreadIdentifier = new ProcMessage(visitor.composerIdentifier.m_ConnectionIdentifier);
                    using (visitor.m_ThreadIdentifier)
                    {
                        Action<string> report = visitor.ConnectProxy;
                        // saved becomes true as soon as PatchValue succeeds, before
                        // CollectIdentifier is asked, so the time restore below also runs for a
                        // file later counted as failed.
                        if (visitor.m_ThreadIdentifier.PatchValue())
                        {
                            saved = true;
                            visitor.m_ThreadIdentifier.MapValue();
                            visitor.m_ThreadIdentifier.CreateValue();
                            visitor.m_ThreadIdentifier.ViewValue();
                            // ComputeParameter builds tag data from the opened file; SortParameter
                            // returns an error text or null plus a path, and CollectParameter uses
                            // that path and returns its own message or null.
                            var tagMessage = PrinterQueue.ComputeParameter(visitor.m_ThreadIdentifier, true);
                            if (visitor.m_ThreadIdentifier.CollectIdentifier())
                            {
                                var (error, path) = PrinterQueue.SortParameter(visitor.composerIdentifier.m_ConnectionIdentifier, tagMessage, null, queue);
                                if (error != null)
                                {
                                    report(error);
                                }

                                var result = PrinterQueue.CollectParameter(tagMessage, path, queue);
                                if (result != null)
                                {
                                    report(result);
                                }

                                // The file counts as saved even when SortParameter or
                                // CollectParameter reported a message, since neither report
                                // changes the flow.
                                _ClientIdentifier++;
                            }
                            else
                            {
                                // Passing null makes ConnectProxy fall back to its default text or
                                // to the ProcMessage's own message.
                                report(null);
                                m_DefinitionIdentifier++;
                            }
                        }
                        else
                        {
                            report(null);
                            m_DefinitionIdentifier++;
                        }
                    }

                    // Runs after the using block, so the timestamp is set back once the
                    // ProcMessage has been disposed.
                    if (saved && Settings.Default.SaveTagsKeepUpdateTime)
                    {
                        databaseIdentifier.LastWriteTime = lastWriteTime;
                    }

                    m_PredicateIdentifier++;
                }

                queue.Dispose();
            }

            /// <summary>
            /// Cancel handler for the progress window: it only sets the token, and the worker
            /// notices at its next per-file check.
            /// </summary>
            internal void MapProxy()
            {
                if (!interceptorIdentifier.IsCancellationRequested)
                {
                    interceptorIdentifier.Cancel();
                }
            }

            /// <summary>
            /// Progress callback passing the current file name, position, total, saved and failed
            /// counts, and the total again; it reads fields the worker is still updating.
            /// </summary>
            internal void UpdateProxy()
            {
                recordIdentifier.SortMapping(Resources.NewContainer() + databaseIdentifier?.Name, m_PredicateIdentifier,
                    consumerIdentifier.Length, _ClientIdentifier, m_DefinitionIdentifier, consumerIdentifier.Length);
            }

            /// <summary>
            /// Items to save; each indexerListener holds a file path that CreateProxy makes
            /// absolute.
            /// </summary>
            public MapModelConnector.StubListener[] consumerIdentifier;
            public FileInfo databaseIdentifier;
            public int m_DefinitionIdentifier;
            public int m_PredicateIdentifier;
            public CancellationTokenSource interceptorIdentifier;
            public DicModelProducer recordIdentifier;
    }

        private sealed partial class IdentifierObserverMessage
        {
            /// <summary>
            /// globalIdentifier counts lyric writes that threw; m_CustomerIdentifier counts files
            /// skipped for blank lyrics or a false PatchValue.
            /// </summary>
            public int globalIdentifier;
            public int _IteratorIdentifier;
            public int m_CustomerIdentifier;

            /// <summary>
            /// Progress callback passing the current file name, index and total.
            /// </summary>
            internal void ComputeWorker()
            {
                m_ErrorIdentifier.DestroyMapping(Resources.ConnectConnection() + utilsIdentifier?.Name, m_InfoIdentifier, advisorIdentifier.Length);
            }

            /// <summary>
            /// Opens each file, reads the tag's lyrics entry and writes it to the path
            /// IdentifierMock.ValidateInterceptor builds from the file path and tag; only write
            /// failures are reported.
            /// </summary>
            internal void DestroyWorker()
            {
                while (m_InfoIdentifier < advisorIdentifier.Length)
                {
                    var status = new StatusConsumerReader();
                    status.m_SerializerIdentifier = this;
                    if (m_StatusIdentifier.IsCancellationRequested)
                    {
                        break;
                    }

                    status.itemIdentifier = Path.GetFullPath(advisorIdentifier[m_InfoIdentifier].indexerListener);
                    utilsIdentifier = new FileInfo(status.itemIdentifier);
                    using (var tagMessage = new ProcMessage(status.itemIdentifier))
                    {
                        Action<string> report = status.CollectWorker;
                        if (tagMessage.PatchValue())
                        {
                            tagMessage.MapValue();
                            tagMessage.CreateValue();
                            // The as cast turns null and non-string values into null, which the
                            // blank check treats the same as empty lyrics.
                            var lyrics = tagMessage["lyrics"] as string;
                            if (!string.IsNullOrWhiteSpace(lyrics))
                            {
                                try
                                {
                                    // Encoding.GetEncoding throws for an unknown encoding name, so
                                    // a bad setting sends every write into the catch below as a
                                    // failure.
                                    var encodingName = Settings.Default.SaveLrcFileDefaultEncoding;
                                    File.WriteAllText(IdentifierMock.ValidateInterceptor(status.itemIdentifier, tagMessage), lyrics,
                                        Encoding.GetEncoding(encodingName));
                                    // _IteratorIdentifier counts the lyric files written.
                                    _IteratorIdentifier++;
                                }
                                catch (Exception e)
                                {
                                    report(e.Message);
                                    globalIdentifier++;
                                }
                            }
                            else
                            {
                                // Blank lyrics are skipped silently: counted, but nothing is
                                // reported.
                                m_CustomerIdentifier++;
                            }
                        }
                        else
                        {
                            m_CustomerIdentifier++;
                        }
                    }

                    m_InfoIdentifier++;
                }
            }

            /// <summary>
            /// Cancel handler; it only sets the token that DestroyWorker polls.
            /// </summary>
            internal void GetWorker()
            {
                if (!m_StatusIdentifier.IsCancellationRequested)
                {
                    m_StatusIdentifier.Cancel();
                }
            }

            public FileInfo utilsIdentifier;
            public int m_InfoIdentifier;
            public MapModelConnector.StubListener[] advisorIdentifier;
            public ExceptionParameterListener paramsIdentifier;
            public CancellationTokenSource m_StatusIdentifier;
            public DicModelProducer m_ErrorIdentifier;
}

        /// <summary>
        /// Predicate for finding a rename entry by a row's original path.
        /// </summary>
        private sealed class InvocationQueueConsumer
        {
            internal bool PatchProxy(ValueTuple<string, string, bool> ur)
            {
                // Compares Item2, the original full path, with the row's Tag by string equality,
                // so the match is exact and case-sensitive; a non-string Tag becomes null.
                return ur.Item2 == m_ValueIdentifier.Tag as string;
            }

            public ListViewItem m_ValueIdentifier;
        }

        private sealed partial class MapperValue
        {
            /// <summary>
            /// Progress callback; the guard skips reporting once m_ProducerValue has reached
            /// m_ProcValue.Count, as it does when the loop ends.
            /// </summary>
            internal void InsertProxy()
            {
                if (m_ProducerValue < m_ProcValue.Count)
                {
                    _InstanceIdentifier.CollectMapping(Resources.TestConnection() + m_ObserverIdentifier?.Name, m_ProducerValue,
                        m_ProcValue.Count, m_QueueIdentifier, _SchemaIdentifier, _MappingIdentifier, m_ProcValue.Count);
                }
            }

            /// <summary>
            /// Renames each entry of m_ProcValue in order, counting successes and failures and
            /// leaving m_ProducerValue at the number of entries handled.
            /// </summary>
            internal void ReflectProxy()
            {
                var queue = new PrinterQueue(true);
                while (m_ProducerValue < m_ProcValue.Count)
                {
                    var model = new ModelIdentifier();
                    model.listenerIdentifier = this;
                    if (m_BaseValue.IsCancellationRequested)
                    {
                        break;
                    }

                    var entry = m_ProcValue[m_ProducerValue];
                    model.m_DicIdentifier = entry.Item2;
                    var newName = entry.Item1;
                    // m_ObserverIdentifier is set before any report so PublishProxy and
                    // InsertProxy see the current file.
                    m_ObserverIdentifier = new FileInfo(model.m_DicIdentifier);
                    Action<string> report = model.PublishProxy;
                    if (m_ObserverIdentifier.Exists)
                    {
                        try
                        {
                            // The two notifications after MoveTo run only when it did not throw; a
                            // throw from any of the three lands in the catch.
                            m_ObserverIdentifier.MoveTo(newName);
                            m_MockIdentifier.QueryListener().UpdateForAnyFile(model.m_DicIdentifier, newName);
                            PrinterQueue.ViewMapping(model.m_DicIdentifier, newName, queue);
                            m_QueueIdentifier++;
                        }
                        catch (Exception e)
                        {
                            report(e.Message);
                            _SchemaIdentifier++;
                            // Marking the entry invalid tells WriteModel to keep the row's old
                            // Tag.
                            m_ProcValue[m_ProducerValue] = (entry.Item1, entry.Item2, true);
                        }
                    }
                    else
                    {
                        // A missing source file is reported and counted as failed without touching
                        // the entry's flag.
                        report(Resources.GetConnection());
                        _SchemaIdentifier++;
                    }

                    m_ProducerValue++;
                }

                queue.Dispose();
            }
        }

        /// <summary>
        /// State of one delete run: _DecoratorIdentifier is the loop index, m_WatcherIdentifier
        /// counts deleted files and m_TestsIdentifier counts missing files or thrown errors.
        /// </summary>
        private sealed class MerchantConsumerReader
        {
            public MapModelConnector merchantIdentifier;
            public int _DecoratorIdentifier;
            public int m_WatcherIdentifier;
            public int m_TestsIdentifier;

            /// <summary>
            /// The try covers the existence check, the delete and the follow-up PrinterQueue calls;
            /// each failure records the file name followed by a message.
            /// </summary>
            internal void PrintProxy()
            {
                var queue = new PrinterQueue(true);
                while (_DecoratorIdentifier < m_InterpreterIdentifier.Length)
                {
                    if (proxyIdentifier.IsCancellationRequested)
                    {
                        break;
                    }

                    var path = m_InterpreterIdentifier[_DecoratorIdentifier].indexerListener;
                    _AttrIdentifier = new FileInfo(path);
                    try
                    {
                        if (_AttrIdentifier.Exists)
                        {
                            _AttrIdentifier.Delete();
                            m_WatcherIdentifier++;
                            // These PrinterQueue calls run only after Delete returned.
                            PrinterQueue.PrintMapping(path, queue);
                            PrinterQueue.FlushParameter(path);
                        }
                        else
                        {
                            _PrinterIdentifier.EnableObserver(_AttrIdentifier.Name);
                            _PrinterIdentifier.EnableObserver(Resources.GetConnection());
                            m_TestsIdentifier++;
                        }
                    }
                    catch (Exception e)
                    {
                        _PrinterIdentifier.EnableObserver(_AttrIdentifier.Name);
                        _PrinterIdentifier.EnableObserver(e.Message);
                        m_TestsIdentifier++;
                    }

                    _DecoratorIdentifier++;
                }

                queue.Dispose();
            }

            internal void RemoveProxy()
            {
                if (!proxyIdentifier.IsCancellationRequested)
                {
                    proxyIdentifier.Cancel();
                }
            }

            /// <summary>
            /// Several items get a formatted summary of deleted, failed and handled counts plus
            /// errors; a single item shows plain success text or the error text; either way
            /// m_StructSchema's click is then performed.
            /// </summary>
            internal void RevertProxy()
            {
                if (m_InterpreterIdentifier.Length > 1)
                {
                    IdentifierMock.ReadInterceptor(string.Format(Resources.CheckContainer() + "\n" + Resources.MoveConnection(),
                                                       m_WatcherIdentifier, m_TestsIdentifier, _DecoratorIdentifier)
                                                   + "\n" + _PrinterIdentifier);
                }
                else if (m_WatcherIdentifier > 0)
                {
                    IdentifierMock.ReadInterceptor(Resources.CheckContainer());
                }
                else
                {
                    IdentifierMock.CustomizeInterceptor(_PrinterIdentifier.ToString());
                }

                merchantIdentifier.m_StructSchema.PerformClick();
            }

            /// <summary>
            /// Progress callback passing the current file name, index and total.
            /// </summary>
            internal void ViewProxy()
            {
                m_WorkerIdentifier.DestroyMapping(Resources.CountContainer() + _AttrIdentifier?.Name, _DecoratorIdentifier, m_InterpreterIdentifier.Length);
            }

            public  StubListener[] m_InterpreterIdentifier;
            public FileInfo _AttrIdentifier;
            public ExceptionParameterListener _PrinterIdentifier;
            public CancellationTokenSource proxyIdentifier;
            public DicModelProducer m_WorkerIdentifier;
        }

        /// <summary>
        /// Error reporter for one rename; m_DicIdentifier is the original path of the current
        /// entry.
        /// </summary>
        private sealed class ModelIdentifier
        {
            public string m_DicIdentifier;

            /// <summary>
            /// Sends "path: message" to IdentifierMock.RestartInterceptor and adds the current
            /// file's name and the message to the run's error list, which WriteModel appends to its
            /// summary.
            /// </summary>
            internal void PublishProxy(string item)
            {
                IdentifierMock.RestartInterceptor(m_DicIdentifier + ": " + item);
                listenerIdentifier.m_ParameterIdentifier.EnableObserver(listenerIdentifier.m_ObserverIdentifier.Name);
                listenerIdentifier.m_ParameterIdentifier.EnableObserver(item);
            }

            public MapModelConnector.MapperValue listenerIdentifier;
        }

        /// <summary>
        /// Error reporter for one tag save, bound to the opened ProcMessage and the file's carrier.
        /// </summary>
        private sealed class VisitorIdentifier
        {
            public MapModelConnector.ExporterQueueConsumer composerIdentifier;
            public ProcMessage m_ThreadIdentifier;

            /// <summary>
            /// A null argument falls back to ReflectConnection's text, and any non-blank text from
            /// SetupIdentifier replaces both, so the ProcMessage's own message wins over one passed
            /// in.
            /// </summary>
            internal void ConnectProxy(string asset)
            {
                var message = asset ?? Resources.ReflectConnection();
                if (!string.IsNullOrWhiteSpace(m_ThreadIdentifier.SetupIdentifier()))
                {
                    message = m_ThreadIdentifier.SetupIdentifier();
                }

                // Logs the full path with the message, then records the file name and message in
                // the run's error list.
                IdentifierMock.DeleteInterceptor(composerIdentifier.m_ConnectionIdentifier + ": " + message);
                composerIdentifier._BridgeIdentifier._ContainerIdentifier.EnableObserver(composerIdentifier._BridgeIdentifier.databaseIdentifier.Name);
                composerIdentifier._BridgeIdentifier._ContainerIdentifier.EnableObserver(message);
            }
        }
    }
}
