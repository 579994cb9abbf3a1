/*
 * Runs three bulk operations on selected items behind a progress dialog: one removes tags, one
 * deletes files from disk, and one writes each file's embedded lyrics to a separate lyrics file.
 * Each operation keeps its state in one object: the item array, a cancellation source, counters
 * and a Page that collects per-file error text. The dialog gets a cancel callback through
 * SortSystem and a progress callback through CancelSystem. The work loop then runs on Task.Run,
 * and the dialog is closed with PrepareSystem. Finally a summary is built from the counters, with
 * an itemised breakdown when more than one item was processed.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTagWinApp.Common;
using Newtonsoft.Json;
using MusicTagWinApp.Containers;
using MusicTag.States;
 
using MusicTagWinApp.Listeners;

using Newtonsoft.Json.Linq;
using MusicTagWinApp.Properties;
using File = System.IO.File;
using MusicTag;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// Sets up the bridge state, awaits InitBridge in the background, then reads the bridge's
        /// counters to decide what RefreshSelectedTags shows.
        /// </summary>
        private async void RemoveTags(MerchantSystemContainer frmProgress, MerchantGlobal[] itemInfos, bool canCancelFileReadonly)
        {  
            var codeRegistryBridge = new CodeRegistryBridge()
            {
                containerRegistry = frmProgress,
                accountRegistry = itemInfos,
                _ProducerRegistry = canCancelFileReadonly,
                registryRegistry = new CancellationTokenSource()
            };
            codeRegistryBridge.containerRegistry.SortSystem(codeRegistryBridge.WriteBridge);
            // The counters and the current-item slot are reset before any callback can run, so
            // progress and summary start from zero.
            codeRegistryBridge._InfoRegistry = 0;
            codeRegistryBridge._ModelRegistry = 0;
            codeRegistryBridge._ComparatorRegistry = 0;
            codeRegistryBridge._ListenerRegistry = null;
            codeRegistryBridge.containerRegistry.CancelSystem(codeRegistryBridge.LoginBridge);
            codeRegistryBridge.requestRegistry = new Page();

            try
            {
                // The token only stops the task from starting if cancellation came first; once
                // running, the work must watch the token itself. Catching the cancellation
                // exception lets the summary below still run after a cancel.
                await Task.Run(new Action(codeRegistryBridge.InitBridge), codeRegistryBridge.registryRegistry.Token);
            }
            catch (OperationCanceledException)
            {
            }

            // Runs whether the work finished or was cancelled, so the dialog is always closed
            // before the result is shown.
            codeRegistryBridge.containerRegistry.PrepareSystem();

            ValueTuple<string, bool> result = default(ValueTuple<string, bool>);
            result.Item2 = false;
            // With several items, the summary is the formatted counts followed by the collected
            // error log. With one item and a positive _InfoRegistry, it is the plain success text.
            // Otherwise, for example one item with _InfoRegistry 0, it is the error log with Item2
            // set to true.
            if (codeRegistryBridge.accountRegistry.Length > 1)
            {
                result.Item1 = string.Format(
                                   MusicTagWinApp.Properties.Resources.FlushMap() + "\n" +
                                   MusicTagWinApp.Properties.Resources.ListDic(),
                                   codeRegistryBridge._InfoRegistry, codeRegistryBridge._ModelRegistry, codeRegistryBridge._ComparatorRegistry) + "\n" +
                               codeRegistryBridge.requestRegistry.ToString();
            }
            else if (codeRegistryBridge._InfoRegistry > 0)
            {
                result.Item1 = MusicTagWinApp.Properties.Resources.FlushMap();
            }
            else
            {
                result.Item1 = codeRegistryBridge.requestRegistry.ToString();
                result.Item2 = true;
            }

            GC.Collect();
            RefreshSelectedTags(false, true, true, result);
        }

        /// <summary>
        /// Holds the shared state for DeleteFiles. The progress callback reads the index and
        /// current file while the worker thread changes them.
        /// </summary>
        private sealed class AttributeRegistry
        {
            public CancellationTokenSource specificationRegistry;
            public MerchantSystemContainer m_BridgeRegistry;
            public FileInfo _RepositoryRegistry;
            public int collectionRegistry;
            public MerchantGlobal[] m_PrinterRegistry;
            public int _ProductRegistry;
            public Page baseRegistry;
            public int m_StateRegistry;
             public StateFieldInstance candidateRegistry;

        /// <summary>
        /// Returns early once cancellation has been requested, so repeated clicks on the dialog's
        /// cancel do nothing more.
        /// </summary>
        internal void RemoveBridge()
            {
                if (specificationRegistry.IsCancellationRequested)
                {
                    return;
                }

                specificationRegistry.Cancel();
            }

            /// <summary>
            /// Progress text is a resource prefix plus the current file name. That name is empty
            /// before the first file is picked, because of the null-conditional access.
            /// </summary>
            internal void ViewBridge()
            {
                m_BridgeRegistry.DestroySystem(
                        MusicTagWinApp.Properties.Resources.IncludeMap() + _RepositoryRegistry?.Name,
                        collectionRegistry,
                        m_PrinterRegistry.Length);
            }

            /// <summary>
            /// Stops when cancelled or when every item has been visited. With 3 items and a cancel
            /// after the first, collectionRegistry ends at 1, and that number appears in the
            /// summary.
            /// </summary>
            internal void AwakeBridge()
            {
                WrapperTagListener wrapperTagListener = new WrapperTagListener(true);

                while (!specificationRegistry.IsCancellationRequested && collectionRegistry < m_PrinterRegistry.Length)
                {
                    string tag = m_PrinterRegistry[collectionRegistry]._TestsGlobal;
             

                    _RepositoryRegistry = new FileInfo(tag);
                    try
                    {

                        // An existing file is deleted, counted as a success and removed from the
                        // listener's history. A missing file logs its name and a resource message
                        // and counts as a failure.
                        if (_RepositoryRegistry.Exists)
                        {
                            _RepositoryRegistry.Delete();
                            int lpFileInfoSetOkNum = _ProductRegistry;
                            _ProductRegistry = lpFileInfoSetOkNum + 1;
                            WrapperTagListener.DeleteFileHistory(tag, wrapperTagListener);
                            WrapperTagListener.ForgetFile(tag);
                        }
                        else
                        {
                            baseRegistry.ValidateToken(_RepositoryRegistry.Name);
                            baseRegistry.ValidateToken(MusicTagWinApp.Properties.Resources.CollectDic());
                            int lpFileInfoSetOkNum = m_StateRegistry;
                            m_StateRegistry = lpFileInfoSetOkNum + 1;
                        }
          
                    }
                    catch (Exception ex)
                    {
                        // Any exception, whether from Delete or from the listener calls, logs the
                        // file name and the message and counts as a failure, so the loop goes on
                        // to the next item.
                        baseRegistry.ValidateToken(_RepositoryRegistry.Name);
                        baseRegistry.ValidateToken(ex.Message);
                        int lpFileInfoSetOkNum = m_StateRegistry;
                        m_StateRegistry = lpFileInfoSetOkNum + 1;
                    }

                    // Advanced on every path, including failures, so the loop always moves
                    // forward.
                    int index = collectionRegistry;
                    collectionRegistry = index + 1;
                }

                wrapperTagListener.Dispose();
           }

            /// <summary>
            /// Runs on the UI thread through BeginInvoke in DeleteFiles. After reporting the
            /// result, it triggers the form's decoratorSystem click.
            /// </summary>
            internal void VerifyBridge()
            {
                if (m_PrinterRegistry.Length > 1)
                {
                    // Arguments are success count, failure count and items processed. The last
                    // equals the array length unless the run was cancelled.
                    DatabaseMapper.RestartContainer(
                        string.Format(
                            MusicTagWinApp.Properties.Resources.LogoutMap() + "\n" +
                            MusicTagWinApp.Properties.Resources.ListDic(),
                            _ProductRegistry, m_StateRegistry, collectionRegistry) + "\n" +
                        baseRegistry.ToString());
                 }
                else
                {
                    // With a single item, a success gets the plain message and anything else shows
                    // the collected error text.
                    if (_ProductRegistry > 0)
                    {
                        DatabaseMapper.RestartContainer(
                            MusicTagWinApp.Properties.Resources.LogoutMap());
                    }
                    else
                    {
                        DatabaseMapper.ReflectContainer(baseRegistry.ToString());
                    }
                }
                candidateRegistry.decoratorSystem.PerformClick();
            }
        }

        /// <summary>
        /// Deletes the given files in the background and then posts the summary back to the form.
        /// </summary>
        private async void DeleteFiles(MerchantSystemContainer frmProgress, MerchantGlobal[] itemInfos)
        {
            var attributeRegistry = new AttributeRegistry()
            {
                m_PrinterRegistry = itemInfos,
                candidateRegistry = this,
                specificationRegistry = new CancellationTokenSource(),
                m_BridgeRegistry = frmProgress
            };
            // The cancel and progress callbacks are registered before the task starts, so the
            // dialog can stop or report the loop from its first item.
            attributeRegistry.m_BridgeRegistry.SortSystem(attributeRegistry.RemoveBridge);
            attributeRegistry.collectionRegistry = 0;
            attributeRegistry._RepositoryRegistry = null;
            attributeRegistry.m_BridgeRegistry.CancelSystem(attributeRegistry.ViewBridge);

            attributeRegistry._ProductRegistry = 0;
            attributeRegistry.m_StateRegistry = 0;
            attributeRegistry.baseRegistry = new Page();

            try
            {
                // As in RemoveTags, a cancel that arrives after start is seen by the loop's own
                // check, and the swallowed exception lets the dialog still close.
                await Task.Run(new Action(attributeRegistry.AwakeBridge), attributeRegistry.specificationRegistry.Token);
            }
            catch (OperationCanceledException)
            {
            }

            attributeRegistry.m_BridgeRegistry.PrepareSystem();
            // Queued with BeginInvoke because VerifyBridge clicks a form control and so must run
            // on the UI thread.
            BeginInvoke(new Action(attributeRegistry.VerifyBridge));
        } 

        /// <summary>
        /// Holds the state for exporting lyrics. _TaskRegistry counts files written,
        /// _ConfigurationRegistry counts write failures, m_StructRegistry counts skipped files and
        /// _PoolRegistry is the current index.
        /// </summary>
        private sealed class MapGlobalService
        {
            public CancellationTokenSource m_InitializerRegistry;
            public MerchantSystemContainer _StrategyRegistry;
            public FileInfo m_FilterRegistry;
            public int _PoolRegistry;
            public MerchantGlobal[] prototypeRegistry;
            public Page m_CustomerRegistry;
            public int _TaskRegistry;
            public int _ConfigurationRegistry;
            public int m_StructRegistry;

        internal void ListBridge()
        {
            if (m_InitializerRegistry.IsCancellationRequested)
            {
                return;
            }

            m_InitializerRegistry.Cancel();
         }

        /// <summary>
        /// Same progress pattern as ViewBridge, with a different resource prefix and this export's
        /// counters.
        /// </summary>
        internal void CalcBridge()
        {
        _StrategyRegistry.DestroySystem(
            MusicTagWinApp.Properties.Resources.ComputeDecorator() + m_FilterRegistry?.Name,
            _PoolRegistry,
            prototypeRegistry.Length);
        }

        internal void PublishBridge()
        {
          while (_PoolRegistry < prototypeRegistry.Length)
            {
                // A fresh error handler is made for each file, so an error message is tagged with
                // that file's full path.
                IndexerContainerCandidate indexerContainerCandidate = new IndexerContainerCandidate();
                if (m_InitializerRegistry.IsCancellationRequested)
                {
                    break;
                }

                indexerContainerCandidate.m_ExceptionRegistry = this;
                string serverPath = prototypeRegistry[_PoolRegistry]._TestsGlobal;

                // The normalised full path is used for the FileInfo, the tag reader and, through
                // CheckContainer, for the lyrics file location.
                indexerContainerCandidate._ServerRegistry = Path.GetFullPath(serverPath);
                m_FilterRegistry = new FileInfo(indexerContainerCandidate._ServerRegistry);
                ConfigDescriptorState mwConfigState = new ConfigDescriptorState(indexerContainerCandidate._ServerRegistry);
                try
                {
                    Action<string> onException = indexerContainerCandidate.ConnectBridge;

                    // Files that fail IsOpened are counted as skipped; they never reach the write
                    // or the failure counter.
                    if (mwConfigState.IsOpened())
                    {
                        // Text fields and lyrics are read before the "lyrics" entry is looked up.
                        mwConfigState.ReadTextFields();
                        mwConfigState.ReadLyrics();

                            string lrc;
                        // A missing, non-string or whitespace-only lyrics entry counts as skipped,
                        // not as a failure.
                        if ((lrc = mwConfigState["lyrics"] as string) != null && !String.IsNullOrWhiteSpace(lrc))
                        {
                            try
                            {
                                // The encoding name comes from user settings. An unknown name
                                // makes GetEncoding throw inside this try, so it is counted as a
                                // write failure.
                                string encoding = MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding;

                                // Write the lyrics to the .lrc file using the configured encoding.
                                File.WriteAllText(DatabaseMapper.CheckContainer(indexerContainerCandidate._ServerRegistry,mwConfigState), lrc, Encoding.GetEncoding(encoding));
                                     _TaskRegistry++;
                            }
                            catch (Exception ex)
                            {
                                // Sends the message to the per-file handler, which logs it and
                                // adds it to the error page before the failure counter rises.
                                onException(ex.Message);
                                _ConfigurationRegistry++;
 
                            }
                        }
                        else
                        {
                            m_StructRegistry++;
   
                        }
                    }
                    else
                    {
                        m_StructRegistry++;
        
                     }
                }
                finally
                {
                    // Disposes the reader even when opening or reading throws, before that
                    // exception leaves the loop.
                    mwConfigState?.Dispose();
                }

                // Moves to the next item after each file, whatever the outcome.
                _PoolRegistry++;
            }
        }

        /// <summary>
        /// Builds the export summary. With several items it shows a header formatted with
        /// StopContainer's value, then written, failed, skipped and processed counts, then the
        /// error log. With one item it shows the success text or the error log.
        /// </summary>
        internal void InterruptBridge()
        {
             if (prototypeRegistry.Length > 1)
            {
                DatabaseMapper.RestartContainer(string.Format(MusicTagWinApp.Properties.Resources.ForgotDecorator(),
                    DatabaseMapper.StopContainer()) + "\n" + string.Format(MusicTagWinApp.Properties.Resources.PublishDic(), _TaskRegistry, _ConfigurationRegistry, m_StructRegistry, _PoolRegistry) + "\n" +
                    m_CustomerRegistry.ToString());
              }
            else
            {
                if (_TaskRegistry > 0)
                {
                    DatabaseMapper.RestartContainer(string.Format(
                        MusicTagWinApp.Properties.Resources.ForgotDecorator(),
                        DatabaseMapper.StopContainer()));
                }
                else
                {
                    DatabaseMapper.ReflectContainer(m_CustomerRegistry.ToString());
                }
            }
        }
        }

        /// <summary>
        /// Per-file error handler. It keeps the file's full path and a link back to the export
        /// state.
        /// </summary>
        private sealed class IndexerContainerCandidate
        {
            public string _ServerRegistry;
        public MapGlobalService m_ExceptionRegistry;

            internal void ConnectBridge(string instance)
            {
                // A blank exception message is replaced by a resource text, so the log never has
                // an empty reason.
                string message = string.IsNullOrWhiteSpace(instance) ? MusicTagWinApp.Properties.Resources.PopDecorator() : instance;
                DatabaseMapper.RemoveContainer(_ServerRegistry + ": " + message);

                // m_FilterRegistry still points at the current file here, because the handler is
                // called within the same iteration.
                m_ExceptionRegistry.m_CustomerRegistry.ValidateToken(m_ExceptionRegistry.m_FilterRegistry.Name);
                m_ExceptionRegistry.m_CustomerRegistry.ValidateToken(message);
            }
        }
    }
}
