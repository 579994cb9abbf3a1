/*
 * Moves files on a background task while a progress form shows counts and can cancel, then maps
 * the results back onto the CloneMerchant list items and hands their indices and a summary to
 * ChangeDispatcher. EntityEvent and ReflectAsync each fill a state object whose methods serve as
 * the form's cancel and progress callbacks and as the worker, so the UI thread and the worker
 * share its counters. Each follows the same order: register callbacks, await the worker, call
 * RestartContainer, collect item indices, build the summary, call VerifyAdapter, then
 * ChangeDispatcher. The nested filter types bind one entry or one list item to that shared state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Annotations;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.States;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct : Form
    {
        /// <summary>
        /// Runs the ConnectionIdentifier worker against a copy of the ServerProduct list taken by
        /// CloneAdapter, then reports each CloneMerchant item that has a matching entry in that
        /// copy.
        /// </summary>
        private async void EntityEvent(RulesProduct frmProgress)
        {
            ConnectionIdentifier connection = new ConnectionIdentifier();
            connection.m_TagIdentifier = frmProgress;
            // The progress form's cancel callback and the worker share this token source. Task.Run
            // only uses the token to skip starting, so stopping a running worker depends on the
            // worker checking the token.
            connection.baseIdentifier = new CancellationTokenSource();
            connection.m_TagIdentifier.CloneContainer(connection.PrepareEvent);
            connection.m_ClassIdentifier = Configurations.ServerProduct.CloneAdapter();
            // These four counters are the values later passed to the summary format.
            connection.m_StateIdentifier = 0;
            connection._SchemaIdentifier = 0;
            connection.mockIdentifier = 0;
            connection.m_ModelIdentifier = 0;
            connection._IteratorIdentifier = null;
            connection.m_TagIdentifier.RateContainer(connection.MoveEvent);
            Stopwatch stopWatch = new Stopwatch();
            connection._WrapperIdentifier = new AnnotationListStatus();
            stopWatch.Start();
            // If cancellation comes before the task starts, the await throws and nothing below
            // runs.
            await Task.Run(connection.CollectEvent, connection.baseIdentifier.Token);
            List<ProccesorList> lstIds = new List<ProccesorList>();
            // The loop reuses m_ModelIdentifier as its index, so afterwards that field holds
            // CloneMerchant.Count, which becomes the fourth format value in the summary.
            for (connection.m_ModelIdentifier = 0; connection.m_ModelIdentifier < CloneMerchant.Count; connection.m_ModelIdentifier++)
            {
                ServerProductStruct productParamsCollection = new ServerProductStruct();
                productParamsCollection._ProductParams = CloneMerchant[connection.m_ModelIdentifier].Item1;
                StubResolver serverProducts = connection.m_ClassIdentifier.Find(productParamsCollection.MapEvent);
                // Only items with a match are reported, and their Tag is passed on unchanged.
                if (serverProducts != null)
                {
                    lstIds.Add(new ProccesorList
                    {
                        methodList = connection.m_ModelIdentifier,
                        instanceList = productParamsCollection._ProductParams.Tag as string
                    });
                }
            }

            connection.m_TagIdentifier.RestartContainer();
            (string, bool) resulttuple = default;
            resulttuple.Item2 = false;
            // With more than one entry, the summary lists all counts. Otherwise the first positive
            // counter picks the message, and only when neither counter is positive is Item2 set to
            // true.
            if (connection.m_ClassIdentifier.Count > 1)
            {
                resulttuple.Item1 = string.Format(MusicTagWinApp.Properties.Resources.SetDecorator() + "\n" + MusicTagWinApp.Properties.Resources.VisitGlobal(),
                            connection.m_StateIdentifier, connection._SchemaIdentifier, connection.mockIdentifier, connection.m_ModelIdentifier) + "\n" +
                            connection._WrapperIdentifier.ToString();
            }
            else if (connection.m_StateIdentifier > 0)
            {
                resulttuple.Item1 = MusicTagWinApp.Properties.Resources.SetDecorator() + "\n" +
                                    connection._WrapperIdentifier.ToString();
            }
            else if (connection.mockIdentifier > 0)
            {
                resulttuple.Item1 = MusicTagWinApp.Properties.Resources.MoveDecorator() + "\n" +
                                    connection._WrapperIdentifier.ToString();
            }
            else
            {
                resulttuple.Item1 = connection._WrapperIdentifier.ToString();
                resulttuple.Item2 = true;
            }

            Configurations.ServerProduct.VerifyAdapter();
            stopWatch.Stop();
            ChangeDispatcher(lstIds.ToArray(), false, true, true, resulttuple, true);
        }

        /// <summary>
        /// Moves the files listed by RateAdapter, retags the matching list items with their new
        /// paths, and reports them with a summary.
        /// </summary>
        private async void ReflectAsync(RulesProduct frmProgress)
        {
            InterpreterParams activityParamsCollection = new InterpreterParams();
            activityParamsCollection.m_ParserParams = frmProgress;
            activityParamsCollection.m_SystemParams = this;
            activityParamsCollection.containerParams = new CancellationTokenSource();
            // SetEvent cancels containerParams, so the form's cancel action reaches the worker
            // through this source.
            activityParamsCollection.m_ParserParams.CloneContainer(activityParamsCollection.SetEvent);
            // Each entry is (target path, current path, failed). The worker writes failures back
            // into this list, so the Find below sees what happened to each entry.
            activityParamsCollection.m_ResolverParams = Configurations.ServerProduct.RateAdapter;
            activityParamsCollection.m_MerchantParams = 0;
            activityParamsCollection.m_IdentifierParams = 0;
            activityParamsCollection._ParamsParams = 0;
            activityParamsCollection.m_AdapterParams = 0;
            activityParamsCollection.m_DispatcherParams = null;
            // SetupEvent reads the worker's counters from the UI side while the task runs.
            activityParamsCollection.m_ParserParams.RateContainer(activityParamsCollection.SetupEvent);
            activityParamsCollection.m_AlgoParams = new AnnotationListStatus();
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            await Task.Run(activityParamsCollection.NewEvent, activityParamsCollection.containerParams.Token);
            List<ProccesorList> lstIds = new List<ProccesorList>();
            // This loop uses its own index, so the worker's position in m_AdapterParams is kept
            // for the summary.
            for (int itemIndex = 0; itemIndex < CloneMerchant.Count; itemIndex++)
            {
                ProcessParamsCollection productParamsCollection = new ProcessParamsCollection();
                productParamsCollection._AuthenticationParams = CloneMerchant[itemIndex].Item1;
                (string, string, bool) filterIds = activityParamsCollection.m_ResolverParams.Find(productParamsCollection.EnableEvent);
                if (string.IsNullOrWhiteSpace(filterIds.Item1))
                {
                    continue;
                }

                // Only the catch in NewEvent sets Item3. An entry counted as missing keeps Item3
                // false, so its item's Tag still changes to the target path.
                if (!filterIds.Item3)
                {
                    productParamsCollection._AuthenticationParams.Tag = filterIds.Item1;
                }

                lstIds.Add(new ProccesorList
                                    { methodList = itemIndex, instanceList = productParamsCollection._AuthenticationParams.Tag as string });
            }

            activityParamsCollection.m_ParserParams.RestartContainer();
            (string, bool) resulttuple = default;
            resulttuple.Item2 = false;
            // Same choice as in EntityEvent. For example, with one entry whose move succeeded,
            // m_MerchantParams is 1 and the SetDecorator text is used. With one missing file, both
            // counters tested here are 0, so only the list text goes out and Item2 is true.
            if (activityParamsCollection.m_ResolverParams.Count > 1)
            {
                resulttuple.Item1 = string.Format(MusicTagWinApp.Properties.Resources.SetDecorator() + "\n" + MusicTagWinApp.Properties.Resources.VisitGlobal(),
                                    activityParamsCollection.m_MerchantParams, activityParamsCollection.m_IdentifierParams, activityParamsCollection._ParamsParams, activityParamsCollection.m_AdapterParams) + "\n" +
                                    activityParamsCollection.m_AlgoParams.ToString();
            }
            else if (activityParamsCollection.m_MerchantParams > 0)
            {
                resulttuple.Item1 = MusicTagWinApp.Properties.Resources.SetDecorator() + "\n" +
                                    activityParamsCollection.m_AlgoParams.ToString();
            }
            else if (activityParamsCollection._ParamsParams > 0)
            {
                resulttuple.Item1 = MusicTagWinApp.Properties.Resources.MoveDecorator() + "\n" +
                                    activityParamsCollection.m_AlgoParams.ToString();
            }
            else
            {
                resulttuple.Item1 = activityParamsCollection.m_AlgoParams.ToString();
                resulttuple.Item2 = true;
            }

            Configurations.ServerProduct.VerifyAdapter();
            stopWatch.Stop();
            ChangeDispatcher(lstIds.ToArray(), false, true, true, resulttuple, true);
        }

        /// <summary>
        /// State shared by ReflectAsync, the form callbacks and the worker. m_AdapterParams is the
        /// worker's position, m_MerchantParams counts completed moves, and m_IdentifierParams
        /// counts moves that threw or whose source file was missing.
        /// </summary>
        private sealed class InterpreterParams
        {
            public CancellationTokenSource containerParams;
            public int m_AdapterParams;
            public List<(string, string, bool)> m_ResolverParams;
            public RulesProduct m_ParserParams;
            public FileInfo m_DispatcherParams;
            public int m_MerchantParams;
            public int m_IdentifierParams;
            public int _ParamsParams;
            public AnnotationListStatus m_AlgoParams;
            public ComposerProductStruct m_SystemParams;

            /// <summary>
            /// Cancel callback that calls Cancel only while no cancellation has been requested yet.
            /// </summary>
            internal void SetEvent()
            {
                if (!containerParams.IsCancellationRequested)
                {
                    containerParams.Cancel();
                }
            }

            /// <summary>
            /// Progress callback that stops reporting once the worker's position reaches the entry
            /// count. Before the worker picks its first file, m_DispatcherParams is null and the
            /// name part is empty.
            /// </summary>
            internal void SetupEvent()
            {
                if (m_AdapterParams < m_ResolverParams.Count)
                {
                    m_ParserParams.ConnectContainer(MusicTagWinApp.Properties.Resources.ForgotGlobal() + m_DispatcherParams?.Name, m_AdapterParams, m_ResolverParams.Count, m_MerchantParams, m_IdentifierParams, _ParamsParams, m_ResolverParams.Count);
                }
            }

            /// <summary>
            /// Works through the entries from m_AdapterParams onward and checks for cancellation
            /// before each one, so a cancelled run leaves the remaining entries untouched.
            /// </summary>
            internal void NewEvent()
            {
                // A single ServerProduct serves every RestartAdapter call and is disposed after
                // the loop, whether the loop finished or broke on cancellation.
                Configurations.ServerProduct serverProduct = new Configurations.ServerProduct(true);
                while (m_AdapterParams < m_ResolverParams.Count)
                {
                    if (containerParams.IsCancellationRequested)
                    {
                        break;
                    }

                    SingletonInterpreterFilter filter = new SingletonInterpreterFilter();
                    filter.m_InfoParams = this;
                    (string, string, bool) filterIds = m_ResolverParams[m_AdapterParams];
                    filter._DatabaseParams = filterIds.Item2;
                    string fileSource = filterIds.Item1;
                    // m_DispatcherParams is set before the existence check, so the progress
                    // callback and InitEvent both name the file currently being handled.
                    m_DispatcherParams = new FileInfo(filter._DatabaseParams);
                    Action<string> info = filter.InitEvent;
                    if (m_DispatcherParams.Exists)
                    {
                        try
                        {
                            // The file is moved first. UpdateForAnyFile and RestartAdapter then
                            // receive the old and new paths, and neither runs if MoveTo throws.
                            m_DispatcherParams.MoveTo(fileSource);
                            m_SystemParams.ResolveMerchant().UpdateForAnyFile(
                                            filter._DatabaseParams, fileSource);
                            Configurations.ServerProduct.RestartAdapter(
                                filter._DatabaseParams, fileSource, serverProduct);
                            m_MerchantParams++;
                        }
                        catch (Exception e)
                        {
                            info(e.Message);
                            m_IdentifierParams++;
                            // List elements are tuple values, so the failed flag is set by storing
                            // a new tuple at the same index. Item3 being true stops ReflectAsync
                            // from retagging that item.
                            m_ResolverParams[m_AdapterParams] = (filterIds.Item1, filterIds.Item2, true);
                        }
                    }
                    else
                    {
                        info(MusicTagWinApp.Properties.Resources.CancelGlobal());
                        m_IdentifierParams++;
                    }

                    // The position advances after every outcome, including failures.
                    m_AdapterParams++;
                }

                serverProduct.Dispose();
            }
        }

        /// <summary>
        /// Binds one entry's current path to the shared state so failure messages are logged and
        /// added to the status list.
        /// </summary>
        private sealed class SingletonInterpreterFilter
        {
            public string _DatabaseParams;
            public InterpreterParams m_InfoParams;

            internal void InitEvent(string first)
            {
                // Logs "path: message", then adds the file name and the message to the status list
                // as two separate calls.
                RuleResolver.GetAlgo(_DatabaseParams + ": " + first);
                m_InfoParams.m_AlgoParams.CheckService(m_InfoParams.m_DispatcherParams.Name);
                m_InfoParams.m_AlgoParams.CheckService(first);
            }
        }

        private sealed class ProcessParamsCollection
        {
            public ListViewItem _AuthenticationParams;

            /// <summary>
            /// Predicate for Find. The as cast yields null for a Tag that is not a string, and
            /// string == compares by value.
            /// </summary>
            internal bool EnableEvent((string, string, bool) ur)
            {
                return ur.Item2 == _AuthenticationParams.Tag as string;
            }
        }

        private sealed partial class ItemParserFilter
        {
            public CancellationTokenSource _BroadcasterParams;
            public RulesProduct m_FactoryParams;
            public FileInfo advisorParams;
            public int _GlobalParams;
            public ProccesorList[] _DecoratorParams;
            public int registryParams;
            public int m_MappingParams;
            public bool m_ConfigurationParams;
            public AnnotationListStatus specificationParams;

            /// <summary>
            /// Cancel callback, following the same once-only pattern as SetEvent.
            /// </summary>
            internal void TestEvent()
            {
                if (!_BroadcasterParams.IsCancellationRequested)
                {
                    _BroadcasterParams.Cancel();
                }
            }

            /// <summary>
            /// Reports progress with the full path of advisorParams (empty while it is null) and
            /// position _GlobalParams, passing the length of _DecoratorParams as the total in two
            /// places.
            /// </summary>
            internal void GetEvent()
            {
                m_FactoryParams.ConcatContainer(
                            MusicTagWinApp.Properties.Resources.AwakeAdvisor() +
                            advisorParams?.FullName, _GlobalParams, _DecoratorParams.Length, registryParams,
                            m_MappingParams, _DecoratorParams.Length);
            }
        }
    }
}
