/*
 * Loads a set of files into the form's list view. The slow work runs on a worker thread, and rows
 * are added back on the UI thread. AggregationPublicEvent runs a TagRules job on the thread pool
 * to collect file names, then gives them to FillFileList. FillFileList runs
 * InfoDescriptorAdapter.PublishSpecification in the background. That method opens each file,
 * records problems in a Page, and reports batches through Progress<T> to CalcSpecification, which
 * builds the rows. ExporterContainerCandidate holds the state of a second job, which finds
 * existing rows by index and hands them to ChangeDescriptor. Each handler is registered on the
 * MerchantSystemContainer before its worker starts and passed to it again after the worker ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag;
using MusicTag.States;

using MusicTagWinApp.Properties;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        async void AggregationPublicEvent(MerchantSystemContainer frmProgress, IEnumerable<object> anyFileInfos)
        {
            var dialog = new TagRules
            {
                m_DescriptorRules = frmProgress,
                m_StubRules = anyFileInfos,
                mapperRules = new CancellationTokenSource(),
            };
            // The two bridges are kept in locals so that the same instances reach CreateSystem and
            // IncludeSystem after the worker finishes.
            var cancelHandler = new MerchantSystemContainer.SchemaRegistryBridge(dialog.LoginSpecification);
            var progressHandler = new MerchantSystemContainer.SchemaRegistryBridge(dialog.InitSpecification);
            dialog.m_DescriptorRules.SortSystem(cancelHandler);
            dialog.m_DescriptorRules.CancelSystem(progressHandler);

            // _InterceptorRules starts empty and is the list given to FillFileList below.
            // globalRules starts null, so ViewSpecification is posted only if the run set it.
            dialog._InterceptorRules = new List<string>();
            dialog.globalRules = null;

            // The await returns to the calling context, so the container calls and the
            // FillFileList call below run there.
            await Task.Run(new Action(dialog.CustomizeSpecification));
            dialog.m_DescriptorRules.CreateSystem(cancelHandler);
            dialog.m_DescriptorRules.IncludeSystem(progressHandler);

            // On cancellation the file list is not filled and PrepareSystem is called here.
            // Otherwise FillFileList calls PrepareSystem itself once loading ends.
            if (dialog.mapperRules.IsCancellationRequested)
            {
                dialog.m_DescriptorRules.PrepareSystem();
            }
            else
            {
                // FillFileList is async void and is not awaited. It returns at its first await, so
                // the check below can run while files are still loading.
                this.FillFileList(dialog.m_DescriptorRules, dialog._InterceptorRules);
            }

            if (dialog.globalRules != null)
            {
                // BeginInvoke queues ViewSpecification on the form's thread, so it runs only after
                // this handler returns.
                this.BeginInvoke(new Action(dialog.ViewSpecification));
            }

        }

        /// <summary>
        /// Must start on the UI thread. The Progress created here posts batches back to the context
        /// current at construction, and CalcSpecification adds list view items from those batches.
        /// </summary>
        async void FillFileList(MerchantSystemContainer frmProgress, List<string> fileNames)
        {
            var adapter = new InfoDescriptorAdapter
            {
                _ComparatorRules = frmProgress,
                m_ModelRules = fileNames,
                _ProducerRules = this,
            };
            // Paths in this set are skipped by PublishSpecification.
            adapter.dicRules = this.RateDescriptor();
            adapter.listenerRules = new CancellationTokenSource();
            adapter._ComparatorRules.SortSystem(new MerchantSystemContainer.SchemaRegistryBridge(adapter.VerifySpecification));
            // infoRules is the index of the next name to read, and m_AccountRules is the current
            // file. ListSpecification reads both, and its name is null until the first file is
            // reached.
            adapter.infoRules = 0;
            adapter.m_AccountRules = null;
            adapter._ComparatorRules.CancelSystem(new MerchantSystemContainer.SchemaRegistryBridge(adapter.ListSpecification));
            adapter.predicateRules = new Progress<List<(ConfigDescriptorState config, Dictionary<string, string> specialProps, string filePath)>>(adapter.CalcSpecification);
            // Icon thumbnails are drawn at the image list's size, so every extension's image
            // matches.
            adapter.decoratorRules = new Size(this.PushStub().ImageSize.Width, this.PushStub().ImageSize.Height);
            adapter._RequestRules = new Page();

            // The sorter is removed during the bulk insert so the list is not re-sorted for each
            // added item. Restoring it after EndUpdate sorts the list once.
            IComparer sorter = this._ConsumerSystem.ListViewItemSorter;
            this._ConsumerSystem.ListViewItemSorter = null;
            this._ConsumerSystem.BeginUpdate();

            try
            {
                // The token is checked only at start here. If cancellation comes first, Task.Run
                // throws OperationCanceledException, which is caught so the cleanup below still
                // runs.
                await Task.Run(new Action(adapter.PublishSpecification), adapter.listenerRules.Token);
            }
            catch (OperationCanceledException)
            {
            }

            this.ApplyFilter(true, false);
            this._ConsumerSystem.EndUpdate();
            this._ConsumerSystem.ListViewItemSorter = sorter;
            adapter._ComparatorRules.PrepareSystem();
            this.UpdateTotals(false);
            if (adapter._RequestRules.AssetToken() > 0)
            {
                // Runs only when the page reports a positive AssetToken value. The page's text is
                // then passed to DatabaseMapper.ReflectContainer on the UI thread.
                this.BeginInvoke(new Action(adapter.InterruptSpecification));
            }
        }


        private sealed class InfoDescriptorAdapter
        {
            public CancellationTokenSource listenerRules;
            public MerchantSystemContainer _ComparatorRules;
            public FileInfo m_AccountRules;
            public int infoRules;
            public List<string> m_ModelRules;
            public StateFieldInstance _ProducerRules;
            public Page _RequestRules;
            public HashSet<string> dicRules;
            public Size decoratorRules;
            public IProgress<List<(ConfigDescriptorState config, Dictionary<string, string> specialProps, string filePath)>> predicateRules;

            /// <summary>
            /// Registered on the container through SortSystem. The worker checks the token before
            /// each file and stops at the next one.
            /// </summary>
            internal void VerifySpecification()
            {
                if (!listenerRules.IsCancellationRequested)
                {
                    listenerRules.Cancel();
                }
            }


            internal void ListSpecification()
            {
                // Passes the current file name, the index reached and the total number of names.
                _ComparatorRules.DestroySystem(m_AccountRules?.Name, infoRules, m_ModelRules.Count);
            }

            /// <summary>
            /// Runs on the UI thread for each batch from PublishSpecification, turning every entry
            /// into one list view row.
            /// </summary>
            internal void CalcSpecification(List<(ConfigDescriptorState config, Dictionary<string, string> specialProps, string filePath)> asset)
            {
                // Read once per batch, not once per row.
                var anyFileMode = _ProducerRules.GetListViewFileSetting().IsAnyFileMode();
                foreach (var (config, specialProps, filePath) in asset)
                {
                    ListViewItem item = null;
                    foreach (var column in StateFieldInstance.GetColumnHeaderInfos())
                    {
                        // Values from specialProps take precedence. The tag text is used only when
                        // the file opened, and any other missing value becomes an empty string.
                        if (!specialProps.TryGetValue(column.Name, out var value))
                        {
                            if (config != null && config.IsOpened())
                            {
                                value = config.GetText(column.Name);
                            }
                        }

                        if (value == null)
                        {
                            value = string.Empty;
                        }

                        // The full length is kept before truncation. For an 85-character comment
                        // the cell shows at most 20 characters, trimmed, and its Tag holds 85.
                        int length = value.Length;
                        if (column.Name == "lyrics" || column.Name == "comment")
                        {
                            if (value.Length > 20)
                                value = value.Substring(0, 20).Trim();
                        }


                        // The first column creates the row, keyed by file path. Its lowercase
                        // extension matches the image list key added in PublishSpecification.
                        // Later columns become subitems only once the row exists.
                        if (column.Name == StateFieldInstance.GetColumnHeaderInfos()[0].Name)
                        {
                            item = new ListViewItem(value)
                            {
                                Tag = filePath,
                                ImageKey = Path.GetExtension(filePath).ToLower()
                            };
                        }
                        else if (item != null)
                        {
                            var subitem = item.SubItems.Add(value);
                            if ((column.Name == "durationinms") && (value != ""))
                            {
                                subitem.Tag = config[column.Name];
                            }
                            if (column.Name == "comment")
                            {
                                subitem.Tag = length;
                            }
                        }
                    }

                    if (item != null)
                    {
                        // Files that could not be opened still get a row, drawn in red.
                        if (config == null || !config.IsOpened())
                        {
                            item.ForeColor = Color.Red;
                        }

                        _ProducerRules._ConsumerSystem.Items.Add(item);
                        // The row is also stored in AllRows with false, and
                        // ExporterContainerCandidate can look rows up there by index.
                        _ProducerRules.AllRows.Add((item, false));
                        if (anyFileMode)
                        {
                            _ProducerRules.GetListViewFileSetting().AddForAnyFile(filePath);
                        }
                    }
                }
            }

            /// <summary>
            /// Walks m_ModelRules from infoRules onward and advances infoRules on every path, so
            /// the index ListSpecification reports moves even for skipped files.
            /// </summary>
            internal void PublishSpecification()
            {
                _ProducerRules.GetListViewFileSetting().IsAnyFileMode();
                var swDataService = new Stopwatch();
                swDataService.Start();
                var infos = new List<(ConfigDescriptorState config, Dictionary<string, string> specialProps, string filePath)>();
                while (infoRules < m_ModelRules.Count)
                {
                    if (this.listenerRules.IsCancellationRequested)
                    {
                        break;
                    }

                    var file = this.m_ModelRules[infoRules];
                    string filePath = null;
                    try
                    {
                        // If the path cannot be resolved, the name and exception message are
                        // recorded on the page and the file is skipped.
                        filePath = Path.GetFullPath(file);
                    }
                    catch (Exception ex)
                    {
                        this._RequestRules.ValidateToken(file);
                        this._RequestRules.ValidateToken(ex.Message);
                        infoRules++;
                        continue;
                    }

                    m_AccountRules = new FileInfo(filePath);

                    string ext = m_AccountRules.Extension.ToLower();
                    // Skips files that do not exist, extensions that are not keys of codeField,
                    // and paths already in dicRules.
                    if (!m_AccountRules.Exists || !StateFieldInstance.codeField.ContainsKey(ext) || dicRules.Contains(filePath))
                    {
                        infoRules++;
                        continue;
                    }

                    // One icon is added per lowercase extension, taken from the first file seen
                    // with it. The icon is centred on a canvas of the image list size: a 16×16
                    // icon on a 32×32 canvas is drawn at (8, 8).
                    if (!_ProducerRules.PushStub().Images.ContainsKey(ext))
                    {
                        var image = DatabaseMapper.EnableContainer(filePath).ToBitmap();
                        var thImage = new Bitmap(decoratorRules.Width, decoratorRules.Height);
                        Graphics g = Graphics.FromImage(thImage);
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(image, new Point((decoratorRules.Width - image.Width) / 2, (decoratorRules.Height - image.Height) / 2));
                        _ProducerRules.PushStub().Images.Add(ext, thImage);
                        g.Dispose();
                        // The bitmap stays alive: Mono's ImageList keeps the added image itself and
                        // copies it only when it first draws it.
                        image.Dispose();
                    }

                    var props = _ProducerRules.StartDescriptor(m_AccountRules);
                    using (var _config = new ConfigDescriptorState(filePath))
                    {
                        if (_config.IsOpened())
                        {
                            _config.ReadTextFields();
                            _config.ReadAudioProperties();
                            _config.ReadCover(true);
                            _config.ReadLyrics();
                            // A file that opens but fails during reading is dropped with no row
                            // and no page entry. A file that fails to open is recorded on the page
                            // and still listed.
                            if (_config.HasReadError())
                            {
                                infoRules++;
                                continue;
                            }
                        }
                        else
                        {
                            this._RequestRules.ValidateToken(m_AccountRules.Name);
                            this._RequestRules.ValidateToken(_config.GetError());
                        }

                        infos.Add((_config, props, filePath));
                        // Batches are flushed at most about every 500 ms. A new list is created
                        // after each Report, so the list already handed to the UI thread is never
                        // added to again.
                        if (swDataService.ElapsedMilliseconds >= 500)
                        {
                            predicateRules.Report(infos);
                            swDataService.Restart();

                            infos = new List<(ConfigDescriptorState config, Dictionary<string, string> specialProps, string filePath)>();
                        }
                    }
                    infoRules++;
                }

                // Flushes the last partial batch. This also runs after a cancellation break, so
                // items already read are still shown.
                if (infos.Any())
                {
                    predicateRules.Report(infos);
                }

                swDataService.Stop();
            }

            internal void InterruptSpecification()
            {
                DatabaseMapper.ReflectContainer(_RequestRules.ToString());
            }
        }

        private sealed partial class ExporterContainerCandidate
        {
            public CancellationTokenSource _ErrorRules;

            public MerchantSystemContainer m_AttributeRules;

            public FileInfo specificationRules;

            public int bridgeRules;

            public MerchantGlobal[] m_RepositoryRules;

            public bool m_CollectionRules;

            public StateFieldInstance printerRules;

            public Page _ProductRules;

            public IProgress<List<(MerchantGlobal config, ConfigDescriptorState info, Dictionary<string, string> setter)>> baseRules;

            public IComparer _StateRules;

            public (string text, bool changed)? candidateRules;

            public bool m_InitializerRules;

            public Action<(MerchantGlobal config, ConfigDescriptorState info, Dictionary<string, string> setter)> m_StrategyRules;

            internal void ConnectSpecification()
            {
                if (!_ErrorRules.IsCancellationRequested)
                {
                    _ErrorRules.Cancel();
                }
            }


            internal void OrderSpecification()
            {
                // Passes the CreateDic text joined with the current file name, then the index
                // reached and the length of m_RepositoryRules.
                m_AttributeRules.DestroySystem(Resources.CreateDic() + specificationRules?.Name, bridgeRules, m_RepositoryRules.Length);
            }

            internal void FindSpecification(List<(MerchantGlobal config, ConfigDescriptorState info, Dictionary<string, string> setter)> spec)
            {
                // The delegate is created on the first batch and cached in m_StrategyRules, so
                // later batches reuse it. Each entry is handled by EnableSpecification in list
                // order.
                spec.ForEach(m_StrategyRules ?? (m_StrategyRules = EnableSpecification));
            }

            internal void EnableSpecification((MerchantGlobal config, ConfigDescriptorState info, Dictionary<string, string> setter) info)
            {
                var (merchantGlobal, configDescriptorState, dictionary) = info;
                // m_InstanceGlobal is an index into AllRows or into the ListView items, depending
                // on m_CollectionRules; the two can differ once the list has been sorted.
                ListViewItem listViewItem = m_CollectionRules ? printerRules.AllRows[merchantGlobal.m_InstanceGlobal].Item1 : printerRules._ConsumerSystem.Items[merchantGlobal.m_InstanceGlobal];
                // Hands the row, the opened tag state and the setter dictionary to
                // ChangeDescriptor.
                printerRules.ChangeDescriptor(listViewItem, configDescriptorState, dictionary);
            }
        }
    }
}
