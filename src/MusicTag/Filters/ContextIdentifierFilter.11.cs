/*
 * Runs four batch jobs over the form's files, each on a background task with a progress dialog:
 * one runs TaskParserExporter.SetProxy, one renames files, one writes tags and one deletes files.
 * Each entry method creates a private state object and passes that object's cancel and progress
 * methods to the dialog through DestroySetter and ComputeSetter. It then awaits the object's
 * worker loop on Task.Run, calls RegisterSetter on the dialog and builds a result message. The
 * worker loop and the progress callback read and advance the same index and counters on that
 * object. Per-file failures go into a Token as a name line and a message line, and the final
 * message is chosen from the item count and the counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Factories;
using MusicTag.Producers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Production;
using MusicTagWinApp.Queues;

namespace MusicTag.Filters
{
    internal partial class ContextIdentifierFilter : Form
    {
        /// <summary>
        /// Runs TaskParserExporter.SetProxy in the background, then collects the list rows that
        /// match an entry of the container list and passes them, with a result message, to
        /// AssetTemplate.
        /// </summary>
        private async void _DialogSetProperty(ResolverPredicateProducer frmProgress, int actionType = 0)
        {
            TaskParserExporter _item = new TaskParserExporter();
            _item._PublisherParser = frmProgress;
            _item._ParamsParser = new CancellationTokenSource();

            _item._PublisherParser.DestroySetter(_item.PrepareProxy);// 绑定按钮取消事件
            // The Count of this list decides below whether the multi-file summary or a single-file
            // message is built.
            _item._StubParser = HelperCustomerContainer.ValidateCustomer();// tempFile 集合复制，对修改的数据回滚到原来的值
            // All counters start at zero because both the worker and the progress callback read
            // and advance them in place.
            _item._QueueParser = 0;
            _item.managerParser = 0; // 修改成功数量
            _item.m_ClientParser = 0; // 修改失败数量
            _item._SerializerParser = 0;
            _item.m_MappingParser = null;

            //进度条控件绑定的方法。加载完成后触发
            _item._PublisherParser.ComputeSetter(_item.QueryProxy);
            Stopwatch _timer = new Stopwatch();//用于后台操作进度
            _item.m_FilterParser = new MusicTagWinApp.Containers.Token();

            _timer.Start();
            // The token only decides whether Task.Run starts the delegate; it does not interrupt
            // SetProxy once it is running.
            await Task.Run(_item.SetProxy, _item._ParamsParser.Token);

            //构建要修改的文件清单
            List<IssuerParserFactory> _ItemParser = new List<IssuerParserFactory>();
            // _SerializerParser is reused as the row index, so after the loop it equals
            // FindError.Count, and that is the fourth value given to the summary format below;
            // with 5 rows it passes 5.
            _item._SerializerParser = 0;
            while (_item._SerializerParser < FindError.Count)
            {
                TaskParser _Parser1 = new TaskParser();
                _Parser1.structParser = FindError[_item._SerializerParser].Item1;
                // A row is added only when Find, using MapProxy as the predicate, returns a
                // non-null entry; the added item keeps the row index and the row's Tag string as
                // its path.
                if (_item._StubParser.Find(_Parser1.MapProxy) != null)
                {
                    _ItemParser.Add(new IssuerParserFactory { paramsProperty = _item._SerializerParser, m_SerializerProperty = _Parser1.structParser.Tag as string });
                }
                _item._SerializerParser++;
            }

            // RegisterSetter is called on the dialog only after both the background task and the
            // row scan have finished.
            _item._PublisherParser.RegisterSetter();
            ValueTuple<string, bool> ErrorMsg = new ValueTuple<string, bool>();
            ErrorMsg.Item2 = false;
            // With more than one entry, the two resource strings are joined, formatted with the
            // four counters, and followed by the Token's error lines; with one entry or none, the
            // message depends on which counter is above zero.
            if (_item._StubParser.Count > 1)
            {
                ErrorMsg.Item1 = string.Format(MusicTagWinApp.Properties.Resources.ValidateListener() + "\n" + MusicTagWinApp.Properties.Resources.WriteAdvisor(),
                                    _item._QueueParser, _item.managerParser, _item.m_ClientParser, _item._SerializerParser)
                                    + "\n" + _item.m_FilterParser.ToString();
            }
            else
            {
                if (_item._QueueParser > 0)
                {
                    ErrorMsg.Item1 = MusicTagWinApp.Properties.Resources.ValidateListener() + "\n" + _item.m_FilterParser.ToString();
                }
                else
                {
                    if (_item.m_ClientParser > 0)
                    {
                        ErrorMsg.Item1 = MusicTagWinApp.Properties.Resources.NewListener() + "\n" + _item.m_FilterParser.ToString();
                    }
                    else
                    {
                        // When no counter is above zero, the message is only the Token text and
                        // Item2 is set to true; AssetTemplate receives this as the tuple's flag.
                        ErrorMsg.Item1 = _item.m_FilterParser.ToString();
                        ErrorMsg.Item2 = true;
                    }
                }
            }
            // DefineCustomer runs after the message is built, so the counts and Token text above
            // are read before it.
            HelperCustomerContainer.DefineCustomer();
            _timer.Stop();
            AssetTemplate(_ItemParser.ToArray(), false, true, true, ErrorMsg, true);
        }

        /// <summary>
        /// Renames files in the background from the entries of
        /// HelperCustomerContainer.ResetCustomer. It then points the Tag of each matching list row
        /// at the new name and passes those rows, with a result message, to AssetTemplate.
        /// </summary>
        private async void ModifyTag(ResolverPredicateProducer frmProgress, int actionType = 0)
        {
            ModelParser _item = new ModelParser();
            _item._BaseParser = frmProgress;
            _item._ConfigurationIdentifier = this;
            _item.specificationParser = new CancellationTokenSource();

            _item._BaseParser.DestroySetter(_item.PublishProxy);// 绑定按钮取消事件
            // Each entry is read as Item1 the new name, Item2 the current path, and Item3 a flag
            // that ManageProxy sets when a move throws.
            _item.m_TokenizerParser = HelperCustomerContainer.ResetCustomer;// tempFile 集合复制，对修改的数据回滚到原来的值
            _item.m_MessageParser = 0; // 修改成功数量
            _item._ProcParser = 0; // 修改失败数量
            _item.objectIdentifier = 0;
            _item.ruleParser = 0;
            _item.m_IndexerParser = null;

            //进度条控件绑定的方法。加载完成后触发
            _item._BaseParser.ComputeSetter(_item.CollectProxy);
            Stopwatch _timer = new Stopwatch();//用于后台操作进度
            _item.m_ReponseIdentifier = new MusicTagWinApp.Containers.Token();

            _timer.Start();
            // As with the other batches, the token only affects whether the task starts;
            // ManageProxy checks cancellation itself between entries.
            await Task.Run(_item.ManageProxy, _item.specificationParser.Token);

            //构建要修改的文件清单
            List<IssuerParserFactory> _ItemParser = new List<IssuerParserFactory>();
            // ruleParser is reset and reused as the row index, so after this loop it equals
            // FindError.Count, and that is the fourth value in the summary format below.
            _item.ruleParser = 0;
            while (_item.ruleParser < FindError.Count)
            {
                ThreadPrinterDeSerializer _Parser1 = new ThreadPrinterDeSerializer();
                // 集合中磁盘文件名与界面上文件名对应赋值
                _Parser1.customerIdentifier = FindError[_item.ruleParser].Item1;
                // List.Find returns a default tuple when no entry's Item2 equals the row's Tag, so
                // Item1 is null and the blank check below skips the row.
                ValueTuple<string, string, bool> _Parser2 = _item.m_TokenizerParser.Find(_Parser1.AssetProxy);
                if (!string.IsNullOrWhiteSpace(_Parser2.Item1))
                {
                    // Rows whose move threw keep their old Tag, and other matched rows get the new
                    // name as Tag; both kinds are still added to the list passed on.
                    if (!_Parser2.Item3)
                    {
                        _Parser1.customerIdentifier.Tag = _Parser2.Item1;
                    }
                    _ItemParser.Add(new IssuerParserFactory { paramsProperty = _item.ruleParser, m_SerializerProperty = _Parser1.customerIdentifier.Tag as string });
                }

                _item.ruleParser++;
            }

            _item._BaseParser.RegisterSetter();
            ValueTuple<string, bool> ErrorMsg = new ValueTuple<string, bool>();
            ErrorMsg.Item2 = false;
            // More than one entry gives the formatted summary of m_MessageParser, _ProcParser,
            // objectIdentifier and ruleParser, followed by the Token text.
            if (_item.m_TokenizerParser.Count > 1)
            {
                ErrorMsg.Item1 = string.Format(MusicTagWinApp.Properties.Resources.ValidateListener() + "\n" + MusicTagWinApp.Properties.Resources.WriteAdvisor(),
                                    _item.m_MessageParser, _item._ProcParser, _item.objectIdentifier, _item.ruleParser)
                                    + "\n" + _item.m_ReponseIdentifier.ToString();
            }
            else
            {
                // For a single entry, a successful move gives the ValidateListener text plus the
                // Token text.
                if (_item.m_MessageParser > 0)
                {
                    ErrorMsg.Item1 = MusicTagWinApp.Properties.Resources.ValidateListener()+"\n" + _item.m_ReponseIdentifier.ToString();
                }
                else
                {
                    if (_item.objectIdentifier > 0)
                    {
                        ErrorMsg.Item1 = MusicTagWinApp.Properties.Resources.NewListener() + "\n" + _item.m_ReponseIdentifier.ToString();
                    }
                    else
                    {
                        // With no counter above zero, the message is the Token text alone and the
                        // flag is set to true.
                        ErrorMsg.Item1 = _item.m_ReponseIdentifier.ToString();
                        ErrorMsg.Item2 = true;
                    }
                }
            }
            HelperCustomerContainer.DefineCustomer();
            _timer.Stop();
            AssetTemplate(_ItemParser.ToArray(), false, true, true, ErrorMsg, true);
        }

        /// <summary>
        /// Writes tags for each given file in the background through
        /// ListPredicateProducer.FindProxy, then builds a result message and hands it to
        /// PopTemplate.
        /// </summary>
        private async void _UnisetTag_Click(ResolverPredicateProducer frmProgress, IssuerParserFactory[] itemInfos)
        {
            ListPredicateProducer _item = new ListPredicateProducer();
            _item.m_TemplateIdentifier = frmProgress;
            _item.m_ParserIdentifier = itemInfos;
            
            //在取消按钮事件中增加类属性变量
            _item._ServiceIdentifier = new CancellationTokenSource();
            // Binds the dialog's cancel button to CountProxy, which requests cancellation on
            // _ServiceIdentifier.
            _item.m_TemplateIdentifier.DestroySetter(_item.CountProxy);

            _item._IdentifierIdentifier = 0;//修改成功数量
            _item.m_PredicateIdentifier = 0;//修改失败数量
            _item._PropertyIdentifier = 0;
            _item.errorIdentifier = null;

            //进度条控件绑定的方法。加载完成后触发
            _item.m_TemplateIdentifier.ComputeSetter(_item.ViewProxy);

            //用于后台操作进度
            _item.printerIdentifier = new MusicTagWinApp.Containers.Token();

            //构建要修改的文件清单
            await Task.Run(_item.FindProxy, _item._ServiceIdentifier.Token);

            _item.m_TemplateIdentifier.RegisterSetter();

            ValueTuple<string, bool> ErrorMsg = new ValueTuple<string, bool>();
            ErrorMsg.Item2 = false;
            // _PropertyIdentifier holds how many files the loop reached; for example, 10 files
            // cancelled after 4 gives 4. A single successful file gives only the LoginAttribute
            // text, without the Token lines.
            if (_item.m_ParserIdentifier.Length > 1)
            {
                ErrorMsg.Item1 = string.Format(MusicTagWinApp.Properties.Resources.LoginAttribute() + "\n"
                    + MusicTagWinApp.Properties.Resources.StopAdvisor(), _item._IdentifierIdentifier, _item.m_PredicateIdentifier,
                    _item._PropertyIdentifier) + "\n" + _item.printerIdentifier.ToString();
            }
            else
            {
                if (_item._IdentifierIdentifier > 0)
                {
                    ErrorMsg.Item1 = MusicTagWinApp.Properties.Resources.LoginAttribute();
                }
                else
                {
                    ErrorMsg.Item1 = _item.printerIdentifier.ToString();
                    ErrorMsg.Item2 = true;
                }
            }
            // A full collection is forced after every tag batch, before the dialog result is
            // shown.
            GC.Collect();
            PopTemplate(false, true, true, ErrorMsg);
        }

        /// <summary>
        /// Deletes the given files in the background through AttributeIdentifier.InterruptWorker;
        /// SelectWorker then reports the outcome and clicks the form's dispatcherProduct button.
        /// </summary>
        private async void UnisetTag(ResolverPredicateProducer frmProgress, IssuerParserFactory[] itemInfos)
        {
            AttributeIdentifier _item = new AttributeIdentifier();
            _item.m_AdvisorIdentifier = new CancellationTokenSource();
            _item.listenerIdentifier = frmProgress;
            _item._ThreadIdentifier = itemInfos;
            _item.m_RoleIdentifier = this;

            // The cancel button calls RegisterWorker; the delete loop stops at its next check,
            // because no token is passed to Task.Run here.
            _item.listenerIdentifier.DestroySetter(_item.RegisterWorker);// 绑定按钮取消事件

            _item._PrototypeIdentifier = 0;
            _item.proxyIdentifier = 0; // 修改成功数量
            _item._DefinitionIdentifier = 0; // 修改失败数量
            _item._IssuerIdentifier = null;

            //进度条控件绑定的方法。加载完成后触发
            _item.listenerIdentifier.ComputeSetter(_item.RestartWorker);

            _item._WorkerIdentifier = new MusicTagWinApp.Containers.Token();//用于后台操作进度

            HelperCustomerContainer _tempContainer = new HelperCustomerContainer(true);//剪切对象

            //构建要修改的文件清单
            await Task.Run(_item.InterruptWorker);

            _item.listenerIdentifier.RegisterSetter();
            // A collection is forced only for batches of more than 50 files; batches of 50 or
            // fewer skip it.
            if (_item._ThreadIdentifier.Length>50) System.GC.Collect();
            // Reporting happens only after RegisterSetter has been called on the dialog.
            _item.SelectWorker();
        }

        /// <summary>
        /// State shared by ModifyTag, the dialog callbacks and the rename loop: ruleParser is the
        /// entry index, m_MessageParser counts moves that succeeded, _ProcParser counts failures,
        /// m_IndexerParser is the current file and m_ReponseIdentifier collects error lines.
        /// </summary>
        private sealed class ModelParser
        {
            public CancellationTokenSource specificationParser;
            public int ruleParser;
            public List<ValueTuple<string, string, bool>> m_TokenizerParser;
            public ResolverPredicateProducer _BaseParser;
            public FileInfo m_IndexerParser;
            public int m_MessageParser;
            public int _ProcParser;
            public int objectIdentifier;
            public MusicTagWinApp.Containers.Token m_ReponseIdentifier;
            public ContextIdentifierFilter _ConfigurationIdentifier;

            /// <summary>
            /// Cancel handler bound to the dialog. It requests cancellation only if none is
            /// pending, and the rename loop stops at its next check.
            /// </summary>
            internal void PublishProxy()
            {
                if (!specificationParser.IsCancellationRequested)
                {
                    specificationParser.Cancel();
                }
            }

            /// <summary>
            /// Progress callback: it reports the current file name, the index, the total and the
            /// counters only while ruleParser is inside the list; with 3 entries and an index of 3
            /// it reports nothing.
            /// </summary>
            internal void CollectProxy()
            {
                if (ruleParser < m_TokenizerParser.Count)
                {
                    _BaseParser.InstantiateSetter(MusicTagWinApp.Properties.Resources.SetAdvisor() + m_IndexerParser?.Name, ruleParser, m_TokenizerParser.Count,
                        m_MessageParser, _ProcParser, objectIdentifier, m_TokenizerParser.Count);
                }
            }

            /// <summary>
            /// Moves each entry's file from Item2 to the Item1 name, in list order, until every
            /// entry is done or cancellation is requested.
            /// </summary>
            internal void ManageProxy()
            {
                // One container serves the whole batch; it is passed to RevertSetter after each
                // successful move and disposed after the loop.
                HelperCustomerContainer _container = new HelperCustomerContainer(true);
                while (ruleParser < m_TokenizerParser.Count)
                {
                    // A new scope object for each entry holds that entry's path, so the error
                    // callback reports the file being handled.
                    InterpreterPredicateProducer _scope = new InterpreterPredicateProducer();
                    _scope.m_SetterIdentifier = this;
                    // Cancellation is checked before each entry, so an entry already started
                    // always finishes, and ruleParser then points at the first entry not handled.
                    if (specificationParser.IsCancellationRequested)
                    {
                        break;
                    }
                    ValueTuple<string, string, bool> _entry = m_TokenizerParser[ruleParser];
                    _scope.m_ProductIdentifier = _entry.Item2;
                    string _newName = _entry.Item1;
                    m_IndexerParser = new FileInfo(_scope.m_ProductIdentifier);
                    Action<string> _reportError = _scope.PopProxy;
                    if (m_IndexerParser.Exists)
                    {
                        try
                        {
                            // The move comes first; the form's record and the container are
                            // updated, and the success count raised, only if the move did not
                            // throw.
                            m_IndexerParser.MoveTo(_newName);
                            _ConfigurationIdentifier.SearchProperty().UpdateForAnyFile(_scope.m_ProductIdentifier, _newName);
                            HelperCustomerContainer.RevertSetter(_scope.m_ProductIdentifier, _newName, _container);
                            m_MessageParser++;
                        }
                        catch (Exception ex)
                        {
                            _reportError(ex.Message);
                            _ProcParser++;
                            // Setting Item3 to true makes ModifyTag keep this row's old Tag.
                            m_TokenizerParser[ruleParser] = new ValueTuple<string, string, bool>(_entry.Item1, _entry.Item2, true);
                        }
                    }
                    else
                    {
                        // A missing source file counts as a failure but leaves Item3 false.
                        _reportError(MusicTagWinApp.Properties.Resources.SelectAdvisor());
                        _ProcParser++;
                    }
                    ruleParser++;
                }
                _container.Dispose();
            }
        }

        /// <summary>
        /// Error reporter for one rename entry: it logs "path: message" through
        /// ErrorService.IncludePredicate and adds the file name and the message as two lines to the
        /// shared Token.
        /// </summary>
        private sealed class InterpreterPredicateProducer
        {
            public string m_ProductIdentifier;
            public ModelParser m_SetterIdentifier;

            internal void PopProxy(string message)
            {
                ErrorService.IncludePredicate(m_ProductIdentifier + ": " + message);
                // m_IndexerParser is the FileInfo for the entry being handled, so its Name is the
                // current file.
                m_SetterIdentifier.m_ReponseIdentifier.ResolveReponse(m_SetterIdentifier.m_IndexerParser.Name);
                m_SetterIdentifier.m_ReponseIdentifier.ResolveReponse(message);
            }
        }

        /// <summary>
        /// Predicate holder that matches an entry whose Item2 equals the row's Tag string. A Tag
        /// that is not a string becomes null and matches only an entry whose Item2 is null.
        /// </summary>
        private sealed class ThreadPrinterDeSerializer
        {
            public ListViewItem customerIdentifier;

            internal bool AssetProxy(ValueTuple<string, string, bool> entry)
            {
                return entry.Item2 == customerIdentifier.Tag as string;
            }
        }

        /// <summary>
        /// State for the tag-saving batch: _PropertyIdentifier is the file index,
        /// _IdentifierIdentifier counts saved files, m_PredicateIdentifier counts failures,
        /// errorIdentifier is the current FileInfo and printerIdentifier collects error lines.
        /// </summary>
        private sealed class ListPredicateProducer
        {
            public CancellationTokenSource _ServiceIdentifier;
            public ResolverPredicateProducer m_TemplateIdentifier;
            public FileInfo errorIdentifier;
            public int _PropertyIdentifier;
            public IssuerParserFactory[] m_ParserIdentifier;
            public int _IdentifierIdentifier;
            public int m_PredicateIdentifier;
            public MusicTagWinApp.Containers.Token printerIdentifier;

            internal void CountProxy()
            {
                if (!_ServiceIdentifier.IsCancellationRequested)
                {
                    _ServiceIdentifier.Cancel();
                }
            }

            /// <summary>
            /// Progress callback with no bounds check; it passes the index, the array length as the
            /// total, both counters, and the length again.
            /// </summary>
            internal void ViewProxy()
            {
                m_TemplateIdentifier.GetSetter(MusicTagWinApp.Properties.Resources.ForgotAttribute() + errorIdentifier?.Name, _PropertyIdentifier, m_ParserIdentifier.Length,
                    _IdentifierIdentifier, m_PredicateIdentifier, m_ParserIdentifier.Length);
            }

            /// <summary>
            /// Saves tags file by file until every file is done or cancellation is requested,
            /// checking cancellation before each file.
            /// </summary>
            internal void FindProxy()
            {
                HelperCustomerContainer _container = new HelperCustomerContainer(true);
                // DefineCustomer is called once, before the first file.
                HelperCustomerContainer.DefineCustomer();
                while (_PropertyIdentifier < m_ParserIdentifier.Length)
                {
                    TemplateSetterQueue _fileScope = new TemplateSetterQueue();
                    _fileScope.valueIdentifier = this;
                    if (_ServiceIdentifier.IsCancellationRequested)
                    {
                        break;
                    }
                    // GetFullPath makes the path used for the FileInfo, the StructCustomer and the
                    // error messages absolute.
                    _fileScope.m_MockIdentifier = Path.GetFullPath(m_ParserIdentifier[_PropertyIdentifier].m_SerializerProperty);
                    errorIdentifier = new FileInfo(_fileScope.m_MockIdentifier);
                    // The timestamp is read before anything is written, so it can be put back
                    // afterwards.
                    DateTime _lastWriteTime = errorIdentifier.LastWriteTime;
                    bool _saved = false;
                    ProcPrinterTemplate _tagScope = new ProcPrinterTemplate();
                    _tagScope.m_CandidateIdentifier = _fileScope;
                    _tagScope.m_MethodIdentifier = new StructCustomer(_tagScope.m_CandidateIdentifier.m_MockIdentifier);
                    using (_tagScope.m_MethodIdentifier)
                    {
                        Action<string> _reportError = _tagScope.RevertProxy;
                        // If PublishParser returns false, nothing else is called on the file, and
                        // it counts as a failure with the default message.
                        if (_tagScope.m_MethodIdentifier.PublishParser())
                        {
                            // _saved is set as soon as PublishParser succeeds, so the timestamp is
                            // restored even if FlushIdentifier fails later.
                            _saved = true;
                            _tagScope.m_MethodIdentifier.CollectParser();
                            _tagScope.m_MethodIdentifier.PopParser();
                            _tagScope.m_MethodIdentifier.ViewParser();
                            // SelectCustomer is called before FlushIdentifier, and the
                            // StructCustomer it returns is the one GetCustomer and
                            // InstantiateCustomer receive.
                            StructCustomer _stored = HelperCustomerContainer.SelectCustomer(_tagScope.m_MethodIdentifier, true);
                            if (_tagScope.m_MethodIdentifier.FlushIdentifier())
                            {
                                // An error text from GetCustomer or InstantiateCustomer is
                                // reported, but the file still counts as saved.
                                ValueTuple<string, string> _result = HelperCustomerContainer.GetCustomer(_tagScope.m_CandidateIdentifier.m_MockIdentifier, _stored, null, _container);
                                if (_result.Item1 != null)
                                {
                                    _reportError(_result.Item1);
                                }
                                string _error = HelperCustomerContainer.InstantiateCustomer(_stored, _result.Item2, _container);
                                if (_error != null)
                                {
                                    _reportError(_error);
                                }
                                _IdentifierIdentifier++;
                            }
                            else
                            {
                                // Passing null makes RevertProxy fall back to the PopAdvisor text,
                                // unless the StructCustomer supplies its own message.
                                _reportError(null);
                                m_PredicateIdentifier++;
                            }
                        }
                        else
                        {
                            _reportError(null);
                            m_PredicateIdentifier++;
                        }
                    }
                    // The restore runs after the using block has disposed the StructCustomer, and
                    // only when the SaveTagsKeepUpdateTime setting is on.
                    if (_saved && MusicTagWinApp.Properties.Settings.Default.SaveTagsKeepUpdateTime)
                    {
                        errorIdentifier.LastWriteTime = _lastWriteTime;
                    }
                    _PropertyIdentifier++;
                }
                _container.Dispose();
            }
        }

        /// <summary>
        /// Holds the current file's full path and a link back to the batch state, for the error
        /// reporter.
        /// </summary>
        private sealed class TemplateSetterQueue
        {
            public string m_MockIdentifier;
            public ListPredicateProducer valueIdentifier;
        }

        /// <summary>
        /// Error reporter for one file in the tag batch; it joins the file's StructCustomer with
        /// the path and the batch state.
        /// </summary>
        private sealed class ProcPrinterTemplate
        {
            public StructCustomer m_MethodIdentifier;
            public TemplateSetterQueue m_CandidateIdentifier;

            internal void RevertProxy(string instance)
            {
                // Message priority: a non-blank SortIdentifier() from the StructCustomer wins,
                // then the text passed in, then PopAdvisor when that text is null.
                string _message = instance ?? MusicTagWinApp.Properties.Resources.PopAdvisor();
                if (!string.IsNullOrWhiteSpace(m_MethodIdentifier.SortIdentifier()))
                {
                    _message = m_MethodIdentifier.SortIdentifier();
                }
                // Logs through ErrorService.WritePredicate, then adds the file name and the
                // message as two lines to the batch Token.
                ErrorService.WritePredicate(m_CandidateIdentifier.m_MockIdentifier + ": " + _message);
                m_CandidateIdentifier.valueIdentifier.printerIdentifier.ResolveReponse(m_CandidateIdentifier.valueIdentifier.errorIdentifier.Name);
                m_CandidateIdentifier.valueIdentifier.printerIdentifier.ResolveReponse(_message);
            }
        }

        /// <summary>
        /// State for the delete batch: _PrototypeIdentifier is the file index, proxyIdentifier
        /// counts deletions, _DefinitionIdentifier counts failures, _IssuerIdentifier is the
        /// current FileInfo and _WorkerIdentifier collects error lines.
        /// </summary>
        private sealed class AttributeIdentifier
        {
            public CancellationTokenSource m_AdvisorIdentifier;
            public ResolverPredicateProducer listenerIdentifier;
            public FileInfo _IssuerIdentifier;
            public int _PrototypeIdentifier;
            public IssuerParserFactory[] _ThreadIdentifier;
            public int proxyIdentifier;
            public MusicTagWinApp.Containers.Token _WorkerIdentifier;
            public int _DefinitionIdentifier;
            public ContextIdentifierFilter m_RoleIdentifier;

            internal void RegisterWorker()
            {
                if (!m_AdvisorIdentifier.IsCancellationRequested)
                {
                    m_AdvisorIdentifier.Cancel();
                }
            }

            /// <summary>
            /// Progress callback; it passes the current file name, the index and the total.
            /// </summary>
            internal void RestartWorker()
            {
                listenerIdentifier.FlushSetter(MusicTagWinApp.Properties.Resources.QueryAttribute() + _IssuerIdentifier?.Name, _PrototypeIdentifier, _ThreadIdentifier.Length);
            }

            /// <summary>
            /// Deletes the files in order until every file is done or cancellation is requested.
            /// </summary>
            internal void InterruptWorker()
            {
                HelperCustomerContainer _container = new HelperCustomerContainer(true);
                while (_PrototypeIdentifier < _ThreadIdentifier.Length)
                {
                    if (m_AdvisorIdentifier.IsCancellationRequested)
                    {
                        break;
                    }
                    string _path = _ThreadIdentifier[_PrototypeIdentifier].m_SerializerProperty;
                    _IssuerIdentifier = new FileInfo(_path);
                    try
                    {
                        if (_IssuerIdentifier.Exists)
                        {
                            // The deletion is counted before the container calls; RegisterCustomer
                            // receives the batch container, and EnableCustomer receives only the
                            // path.
                            _IssuerIdentifier.Delete();
                            proxyIdentifier++;
                            HelperCustomerContainer.RegisterCustomer(_path, _container);
                            HelperCustomerContainer.EnableCustomer(_path);
                        }
                        else
                        {
                            // A missing file adds its name and the SelectAdvisor text to the Token
                            // and counts as a failure.
                            _WorkerIdentifier.ResolveReponse(_IssuerIdentifier.Name);
                            _WorkerIdentifier.ResolveReponse(MusicTagWinApp.Properties.Resources.SelectAdvisor());
                            _DefinitionIdentifier++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from Exists, Delete or the container calls are recorded the
                        // same way, with the exception message.
                        _WorkerIdentifier.ResolveReponse(_IssuerIdentifier.Name);
                        _WorkerIdentifier.ResolveReponse(ex.Message);
                        _DefinitionIdentifier++;
                    }
                    _PrototypeIdentifier++;
                }
                // The batch container is disposed after the loop, whether the loop ended normally
                // or was cancelled.
                _container.Dispose();
            }

            /// <summary>
            /// For more than one file, the report is the formatted summary of deleted, failed and
            /// reached counts, plus the Token text. One deleted file gives only the AddAttribute
            /// text; otherwise the Token text goes through CalculatePredicate.
            /// </summary>
            internal void SelectWorker()
            {
                if (_ThreadIdentifier.Length > 1)
                {
                    ErrorService.CustomizePredicate(string.Format(MusicTagWinApp.Properties.Resources.AddAttribute() + "\n" + MusicTagWinApp.Properties.Resources.StopAdvisor(),
                        proxyIdentifier, _DefinitionIdentifier, _PrototypeIdentifier) + "\n" + _WorkerIdentifier.ToString());
                }
                else if (proxyIdentifier > 0)
                {
                    ErrorService.CustomizePredicate(MusicTagWinApp.Properties.Resources.AddAttribute());
                }
                else
                {
                    ErrorService.CalculatePredicate(_WorkerIdentifier.ToString());
                }
                // The form's dispatcherProduct button is clicked after the report, whichever
                // branch ran.
                m_RoleIdentifier.dispatcherProduct.PerformClick();
            }
        }
    }
}
