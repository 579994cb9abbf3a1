/*
 * Runs long jobs for the tag list form on a background thread and then saves application settings.
 * SaveAsLrc and ExtractCovers follow the same sequence. Each builds a state object holding the
 * progress container, the selected items and a CancellationTokenSource. It hands that object's
 * cancel and progress callbacks to the container, runs the work method through Task.Run, and
 * ignores cancellation. It then calls PrepareSystem and queues the summary callback back onto the
 * form. The worker loop and the summary read the same counters and index, so the summary runs only
 * after the awaited task has finished. SaveSettings reads form state on the UI thread first, then
 * writes the settings file and user settings in the background.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.States;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using Newtonsoft.Json;
using Page = MusicTagWinApp.Common.Page;

namespace MusicTagWinApp.Instances
{
    /// <summary>
    /// 標籤清單Form
    /// </summary>
    internal partial class StateFieldInstance
    {

        /// <summary>
        /// Follows the same setup, run and finish order as ExtractCovers, using MapGlobalService as
        /// the state holder, with ListBridge, CalcBridge, PublishBridge and InterruptBridge in the
        /// matching roles.
        /// </summary>
        private async void SaveAsLrc(MerchantSystemContainer frmProgress, MerchantGlobal[] itemInfos)
        {
            MapGlobalService _MapGlobalService = new MapGlobalService();
            _MapGlobalService._StrategyRegistry = frmProgress;
            _MapGlobalService.prototypeRegistry = itemInfos;
            _MapGlobalService.m_InitializerRegistry = new CancellationTokenSource();
            _MapGlobalService._StrategyRegistry.SortSystem(_MapGlobalService.ListBridge);
            _MapGlobalService._PoolRegistry = 0;
            _MapGlobalService.m_FilterRegistry = null;
            _MapGlobalService._StrategyRegistry.CancelSystem(_MapGlobalService.CalcBridge);
            _MapGlobalService._TaskRegistry = 0;
            _MapGlobalService._ConfigurationRegistry = 0;
            _MapGlobalService.m_StructRegistry = 0;
            _MapGlobalService.m_CustomerRegistry = new Page();

            try
            {
                await Task.Run(new Action(_MapGlobalService.PublishBridge), _MapGlobalService.m_InitializerRegistry.Token);
            }
            catch (OperationCanceledException)
            {
            }

            _MapGlobalService._StrategyRegistry.PrepareSystem();
            BeginInvoke(new Action(_MapGlobalService.InterruptBridge));
        }

        #region 啟用圖檔區


        // 以背景執行緒啟用圖檔區
        private async void ExtractCovers(MerchantSystemContainer frmProgress, MerchantGlobal[] itemInfos)
        {
            IteratorRegistry _IteratorRegistry = new IteratorRegistry();
            _IteratorRegistry.m_GetterRegistry = frmProgress;
            _IteratorRegistry._ProxyRegistry = itemInfos;
            _IteratorRegistry.threadRegistry = new CancellationTokenSource();
            // OrderBridge cancels the token source, so registering it here lets the progress
            // container stop the loop between files.
            _IteratorRegistry.m_GetterRegistry.SortSystem(_IteratorRegistry.OrderBridge);
            _IteratorRegistry.m_WatcherRegistry = 0;
            _IteratorRegistry.m_ResolverRegistry = null;
            // Registers FindBridge with the container, which can then show the current file name,
            // its index and the total.
            _IteratorRegistry.m_GetterRegistry.CancelSystem(_IteratorRegistry.FindBridge);
            _IteratorRegistry._RoleRegistry = 0;
            _IteratorRegistry.regRegistry = 0;
            _IteratorRegistry.schemaRegistry = 0;
            _IteratorRegistry.definitionRegistry = new Page();

            try
            {
                // The token only stops the task if cancellation was requested before it starts;
                // afterwards the loop itself checks the flag and exits normally, so the catch
                // covers just that early case.
                await Task.Run(new Action(_IteratorRegistry.EnableBridge), _IteratorRegistry.threadRegistry.Token);
            }
            catch (OperationCanceledException)
            {
            }

            // Runs only after the worker has returned or was cancelled, so every counter read by
            // CallBridge is final.
            _IteratorRegistry.m_GetterRegistry.PrepareSystem();
            // BeginInvoke posts the summary to the form's message loop instead of running it
            // inline.
            BeginInvoke(new Action(_IteratorRegistry.CallBridge));
        }


        /// <summary>
        /// Shared state for one cover extraction run: the worker thread advances the index and
        /// counters, while FindBridge and CallBridge read them.
        /// </summary>
        private sealed class IteratorRegistry
        {
            public CancellationTokenSource threadRegistry;
            public MerchantSystemContainer m_GetterRegistry;
            public FileInfo m_ResolverRegistry;
            /// <summary>
            /// Index of the next item to process; because it is incremented after each file, it
            /// also equals the number of files handled when the loop ends or is cancelled.
            /// </summary>
            public int m_WatcherRegistry;
            public MerchantGlobal[] _ProxyRegistry;
            /// <summary>
            /// Collects a file name and message line pair for every file whose picture could not be
            /// written.
            /// </summary>
            public Page definitionRegistry;
            /// <summary>
            /// Counts pictures written; schemaRegistry counts files skipped, and regRegistry counts
            /// files that threw during decode or write.
            /// </summary>
            public int _RoleRegistry;
            public int schemaRegistry;
            public int regRegistry;

            /// <summary>
            /// 取消執行緒的執行
            /// </summary>
            internal void OrderBridge()
            {
                // Skips Cancel once a request has already been recorded, so repeated cancel clicks
                // do nothing more.
                if (!threadRegistry.IsCancellationRequested)
                {
                    threadRegistry.Cancel();
                }
            }

            internal void FindBridge()
            {
                // Before the first file is opened, m_ResolverRegistry is null, so the
                // null-conditional call adds nothing and only the resource prefix is shown.
                m_GetterRegistry.DestroySystem(Resources.SelectDic() + m_ResolverRegistry?.Name, m_WatcherRegistry, _ProxyRegistry.Length);
            }

            /// <summary>
            /// 啟用圖檔區
            /// </summary>
            internal void EnableBridge()
            {
                // With an empty item array the loop never runs and all counters stay zero.
                while (m_WatcherRegistry < _ProxyRegistry.Length)
                {
                    CodeRegistry _CodeRegistry = new CodeRegistry { _WorkerRegistry = this };
                    // The flag is checked only at the top of each pass, so a file already being
                    // processed is always finished before the loop stops.
                    if (threadRegistry.IsCancellationRequested)
                        break;

                    // The current file is stored on the shared object so progress display and
                    // error logging can use its name.
                    _CodeRegistry.templateRegistry = Path.GetFullPath(_ProxyRegistry[m_WatcherRegistry]._TestsGlobal);
                    m_ResolverRegistry = new FileInfo(_CodeRegistry.templateRegistry);

                    using (ConfigDescriptorState mp3R = new ConfigDescriptorState(_CodeRegistry.templateRegistry))
                    {
                        if (mp3R.IsOpened())
                        {
                            mp3R.ReadCover(false);
                            // The pattern match needs a boxed true value; a missing, non-bool or
                            // false entry counts as skipped.
                            if (mp3R["haspicture"] is bool picFlag && picFlag)
                            {
                                // 從AP1 tag抽出圖檔資訊
                                if (mp3R["picturedata"] is byte[] imgBytes)
                                {
                                    try
                                    {
                                        var imgInfo = new ConfigDescriptorState.TestsRegistry { Data = imgBytes };
                                        ConfigDescriptorState.DecodePicture(imgInfo);
                                        // The picture counts as extracted only when DecodePicture
                                        // produced a name and both of the other values are above
                                        // zero; anything else counts as skipped, not failed.
                                        if (imgInfo.MimeType != null && imgInfo.Width > 0 && imgInfo.Height > 0)
                                        {
                                            // 產出圖檔
                                            var outputFile = DatabaseMapper.PublishContainer(imgInfo.MimeType, ".jpg");
                                            // Writes the original picture bytes, not re-encoded
                                            // ones, to the path built from the source file
                                            // location and the generated name.
                                            File.WriteAllBytes(DatabaseMapper.ConnectContainer(_CodeRegistry.templateRegistry, outputFile), imgBytes);
                                            ++_RoleRegistry;
                                        }
                                        else
                                        {
                                            ++schemaRegistry;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The error is logged and recorded, and the loop moves on
                                        // to the next file instead of stopping the batch.
                                        _CodeRegistry.FlushBridge(ex.Message);
                                        ++regRegistry;
                                    }
                                }
                                else
                                {
                                    ++schemaRegistry;
                                }
                            }
                            else
                            {
                                ++schemaRegistry;
                            }
                        }
                        else
                        {
                            ++schemaRegistry;
                        }
                    }

                    ++m_WatcherRegistry;
                }
            }

            /// <summary>
            /// 圖檔區偵測完後的反應
            /// </summary>
            internal void CallBridge()
            {
                // For a batch, the counts fill the format in the order written, extracted, failed,
                // skipped, processed. For example, five files with three written, one without a
                // picture and one throwing give (3, 1, 1, 5), followed by the failure lines.
                if (_ProxyRegistry.Length > 1)
                {
                    DatabaseMapper.RestartContainer(String.Format(Resources.RunDic() + "\n" + Resources.PublishDic(), _RoleRegistry, regRegistry, schemaRegistry, m_WatcherRegistry) + "\n" + definitionRegistry.ToString());
                    return;
                }

                // For a single file with nothing written, only the collected log text is shown; it
                // is empty when the file was skipped rather than failed.
                if (_RoleRegistry <= 0)
                {
                    DatabaseMapper.ReflectContainer(definitionRegistry.ToString());
                    return;
                }

                DatabaseMapper.RestartContainer(Resources.RunDic());
            }
        }

        /// <summary>
        /// Per-file helper created on every loop pass, linking the file's full path to the shared
        /// run state for error reporting.
        /// </summary>
        private sealed class CodeRegistry
        {
            public string templateRegistry;
            public IteratorRegistry _WorkerRegistry;

            internal void FlushBridge(string last)
            {
                // The resource text is the fallback; a non-blank exception message replaces it.
                string message = Resources.PopDecorator();
                if (!string.IsNullOrWhiteSpace(last))
                {
                    message = last;
                }

                DatabaseMapper.ViewContainer(templateRegistry + ": " + message);
                // Adds the short file name and then the message to the run's log, in that order,
                // for the summary shown later.
                _WorkerRegistry.definitionRegistry.ValidateToken(_WorkerRegistry.m_ResolverRegistry.Name);
                _WorkerRegistry.definitionRegistry.ValidateToken(message);
            }
        }


        private sealed class MockRegistry
        {
            public ConfigDescriptorState interpreterRegistry;
            public StateFieldInstance _TokenizerRegistry;

            internal void InsertBridge(string init)
            {
                // Copies one tag's text from the reader into the combo box keyed by the same tag
                // name.
                _TokenizerRegistry.GetFieldComboBoxes()[init].Text = interpreterRegistry.GetText(init);
            }

        }

        #endregion

        private sealed class SerializerInterceptorReader
        {
            public (string, string, int)[] m_AuthenticationRegistry;
            public StateFieldInstance singletonRegistry;

            internal void PostBridge((string, bool) msgWrapper)
            {
                // Each entry supplies a tag in Item2 and a list item index in Item3; entries whose
                // tag is null leave that item's Tag unchanged.
                foreach (var authentication in m_AuthenticationRegistry)
                {
                    string tag = authentication.Item2;
                    int index = authentication.Item3;
                    if (tag != null)
                    {
                        singletonRegistry._ConsumerSystem.Items[index].Tag = tag;
                    }
                }

                // Refreshes the selected tags only after every list item tag has been assigned.
                singletonRegistry.RefreshSelectedTags(false, true, true, msgWrapper);
            }
        }

        private sealed class SerializerTagListener
        {
            public AppSettingData appSettingData;
            public StateFieldInstance mainForm;
            public string filterTypeRegistry;
            public string filterKeywordRegistry;

            internal void SaveToFiles()
            {
                // FileMode.Create replaces any existing settings file, so each save writes a full
                // snapshot.
                using (FileStream stream = new FileStream(AppSettingData.AppSettingDataPath, FileMode.Create))
                {
                    new BinaryFormatter().Serialize(stream, appSettingData);
                }

                // Every Settings.Default value is assigned before Save, so all of them are stored
                // together.
                Settings.Default.SortSetting = JsonConvert.SerializeObject(mainForm.SortSetting);
                Settings.Default.MainFormPosSizeInfo = JsonConvert.SerializeObject(mainForm.MainFormPosSizeInfo);
                Settings.Default.FilterListViewType = filterTypeRegistry;
                Settings.Default.FilterListViewKeyword = filterKeywordRegistry;
                Settings.Default.LastVersionCode = 17;
                SetterObject.ConnectMapper();
                Settings.Default.Save();
                WrapperTagListener.StartOperation();
                WrapperTagListener.EndSession();
            }
        }

        private async void SaveSettings(SchemaMapper form)
        {
            SerializerTagListener _SerializerTagListener = new SerializerTagListener { mainForm = this };
            StoreColumnWidths();
            _SerializerTagListener.appSettingData = new AppSettingData { ListViewFileSetting = GetListViewFileSetting() };
            // The as cast stores null when the filter control's Tag is not a string.
            _SerializerTagListener.filterTypeRegistry = infoTag.Tag as string;
            _SerializerTagListener.filterKeywordRegistry = m_AccountTag.Text;
            // Position and size are updated only while the form is visible; otherwise the
            // previously stored values are saved.
            if (Visible)
            {
                MainFormPosSizeInfo.Location = Location;
                MainFormPosSizeInfo.Size = Size;
                MainFormPosSizeInfo.Maximized = WindowState == FormWindowState.Maximized;
            }

            // All control values were read above on the UI thread, so the background task touches
            // only the captured data and the form's settings objects.
            await Task.Run(new Action(_SerializerTagListener.SaveToFiles));

            // Called after the file and user settings have been written, when the awaited task
            // completes.
            form.MoveRules();
        }

        private sealed partial class ConfigSystemContainer
        {
            public string messageRegistry;
            public string utilsRegistry;
            public string _WrapperRegistry;
        }
    }
}
