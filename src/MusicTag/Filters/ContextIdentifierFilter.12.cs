/*
 * Runs batch jobs over an array of selected items behind a progress form, plus a routine that
 * saves the form's settings. Each batch method gives the progress form a cancel handler and a
 * progress-text callback. It then runs its per-file loop on the thread pool, calls RegisterSetter
 * on the progress form, and uses BeginInvoke to show a result report on the UI thread. The lyrics
 * and picture jobs share one pattern. A single index drives both the loop and the progress text,
 * three counters tally the outcomes, and a Token collects a line for each failed file for the
 * final report.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Factories;
using MusicTag.Producers;
using MusicTagWinApp;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Queues;
using MusicTagWinApp.Utils;
using MusicTagWinApp.Wrappers;
using Newtonsoft.Json;

namespace MusicTag.Filters
{
    partial class ContextIdentifierFilter : Form
    {
        private async void ProcessItemsCustomizer(ResolverPredicateProducer frmProgress, IssuerParserFactory[] itemInfos)
        {
            // All state for this job lives on the AttributeIdentifier instance, so the registered
            // handlers and the background loop share it through that object rather than through
            // captured locals.
            var worker = new AttributeIdentifier
            {
                listenerIdentifier = frmProgress,
                _ThreadIdentifier = itemInfos,
                m_RoleIdentifier = this,
                m_AdvisorIdentifier = new CancellationTokenSource()
            };

            // Fills the same DestroySetter slot that the other two methods fill with their cancel
            // function.
            worker.listenerIdentifier.DestroySetter(worker.RegisterWorker);

            worker._PrototypeIdentifier = 0;
            worker._IssuerIdentifier = null;

            // Fills the ComputeSetter slot, which the other methods fill with their progress-text
            // callback.
            worker.listenerIdentifier.ComputeSetter(worker.RestartWorker);

            worker.proxyIdentifier = 0;
            worker._DefinitionIdentifier = 0;
            worker._WorkerIdentifier = new Token();

            // Passing the token to Task.Run only stops a task that has not started yet. A loop
            // that is already running stops only if it checks the token itself, as the other two
            // loops do.
            await Task.Run(new Action(worker.InterruptWorker), worker.m_AdvisorIdentifier.Token);

            worker.listenerIdentifier.RegisterSetter();
            // BeginInvoke puts the report on the UI thread once the background work has finished.
            BeginInvoke(new Action(worker.SelectWorker));
        }

        /// <summary>
        /// Writes each item's embedded lyrics to a file at a path that ErrorService.InvokePredicate
        /// builds from the audio path and its tags, using the encoding named in settings.
        /// </summary>
        private async void WriteCustomizer(ResolverPredicateProducer frmProgress, IssuerParserFactory[] itemInfos)
        {
            var cancellationTokenSource = new CancellationTokenSource();

            // Cancel handler for the progress form; the check avoids calling Cancel again if it
            // fires more than once.
            void FlushWorker()
            {
                if (!cancellationTokenSource.IsCancellationRequested)
                {
                    cancellationTokenSource.Cancel();
                }
            }

            frmProgress.DestroySetter(FlushWorker);

            var index = 0;
            FileInfo fileInfo = null;

            // Progress callback that reads index and fileInfo, which the loop keeps updating; for
            // example, while the third of ten items is handled it reports index 2 of 10.
            void RowWorker()
            {
                frmProgress.FlushSetter($"{Resources.RegisterListener()}{fileInfo?.Name}", index, itemInfos.Length);
            }

            frmProgress.ComputeSetter(RowWorker);

            var countOfSaveSucceed = 0;
            var countOfSaveFailed = 0;
            var countOfExtractNoLyricInFile = 0;

            var token = new Token();

            void InstantiateWorker()
            {
                // Cancellation is checked only before each item, so the current item always
                // finishes. When the loop ends, index equals the number of items handled, and the
                // summary reports that figure.
                while (index < itemInfos.Length)
                {
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    var filePath = Path.GetFullPath(itemInfos[index].m_SerializerProperty);
                    fileInfo = new FileInfo(filePath);

                    // Disposed at the end of every iteration, including the continue paths.
                    using var tagInfo = new StructCustomer(filePath);

                    // A file whose tags cannot be read is counted with the files that have no
                    // lyrics.
                    if (!tagInfo.PublishParser())
                    {
                        countOfExtractNoLyricInFile++;
                        index++;
                        continue;
                    }

                    tagInfo.CollectParser();
                    tagInfo.PopParser();

                    // A lyrics tag that is missing, not a string, or blank (for example only
                    // spaces) counts as no lyrics.
                    if (!(tagInfo["lyrics"] is string lyrics) || string.IsNullOrWhiteSpace(lyrics))
                    {
                        countOfExtractNoLyricInFile++;
                        index++;
                        continue;
                    }

                    try
                    {
                        var encodingStr = Settings.Default.SaveLrcFileDefaultEncoding;
                        // An unknown encoding name in settings also throws inside this try, so it
                        // is counted as a failed save and the loop goes on.
                        File.WriteAllText(ErrorService.InvokePredicate(filePath, tagInfo), lyrics, Encoding.GetEncoding(encodingStr));
                        countOfSaveSucceed++;
                    }
                    catch (Exception ex)
                    {
                        DefineWorker(ex.Message);
                        countOfSaveFailed++;
                    }

                    index++;

                    // Declared inside the loop so it captures this iteration's filePath. A blank
                    // exception message falls back to the resource text, and the file name and
                    // message are added to token for the report.
                    void DefineWorker(string instance)
                    {
                        var message = Resources.PopAdvisor();
                        if (!string.IsNullOrWhiteSpace(instance))
                        {
                            message = instance;
                        }

                        ErrorService.ConcatPredicate($"{filePath}: {message}");

                        token.ResolveReponse(fileInfo.Name);
                        token.ResolveReponse(message);
                    }
                }
            }

            await Task.Run(InstantiateWorker, cancellationTokenSource.Token);

            frmProgress.RegisterSetter();
            BeginInvoke(new Action(SearchWorker));
            return;

            void SearchWorker()
            {
                // With several items, a summary shows the saved, failed, no-lyrics and handled
                // counts plus the collected failures. With one item, only a success line appears,
                // or else only the failure text.
                if (itemInfos.Length > 1)
                {
                    // FlushListener is a format string whose placeholder is filled with
                    // ErrorService.VerifyPredicate().
                    ErrorService.CustomizePredicate($"{string.Format($"{Resources.FlushListener()}", ErrorService.VerifyPredicate())}\n" +
                                               $"{string.Format($"{Resources.WriteAdvisor()}", countOfSaveSucceed, countOfSaveFailed, countOfExtractNoLyricInFile, index)}\n" +
                                               $"{token}");
                }
                else if (countOfSaveSucceed > 0)
                {
                    ErrorService.CustomizePredicate($"{string.Format($"{Resources.FlushListener()}", ErrorService.VerifyPredicate())}");
                }
                else
                {
                    ErrorService.CalculatePredicate($"{token}");
                }
            }
        }

        /// <summary>
        /// Writes each item's embedded picture to a .jpg file, following the same cancel, progress
        /// and report pattern as WriteCustomizer.
        /// </summary>
        private async void ReadWriteByteCustomizer(ResolverPredicateProducer frmProgress, IssuerParserFactory[] itemInfos)
        {
            var cancellationTokenSource = new CancellationTokenSource();

            void InitWorker()
            {
                if (!cancellationTokenSource.IsCancellationRequested)
                {
                    cancellationTokenSource.Cancel();
                }
            }

            frmProgress.DestroySetter(InitWorker);

            var index = 0;

            FileInfo fileInfo = null;

            void NewWorker()
            {
                frmProgress.FlushSetter($"{Resources.AssetAttribute()}{fileInfo?.Name}", index, itemInfos.Length);
            }

            frmProgress.ComputeSetter(NewWorker);

            var countOfWriteSucceed = 0;
            var countOfWriteFailed = 0;
            var countOfNoPictureDataHeaderInFile = 0;

            var token = new Token();

            void InsertWorker()
            {
                while (index < itemInfos.Length)
                {
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }
                    var filePath = Path.GetFullPath(itemInfos[index].m_SerializerProperty);
                    fileInfo = new FileInfo(filePath);

                    using var tagInfo = new StructCustomer(filePath);

                    if (!tagInfo.PublishParser())
                    {
                        countOfNoPictureDataHeaderInFile++;
                        index++;
                        continue;
                    }

                    tagInfo.CountParser(false);

                    // The file counts as lacking picture data unless haspicture is true and
                    // picturedata is a byte array.
                    if (!(tagInfo["haspicture"] is bool hasPicture && hasPicture)
                        || !(tagInfo["picturedata"] is byte[] pictureData))
                    {
                        countOfNoPictureDataHeaderInFile++;
                        index++;
                        continue;
                    }

                    try
                    {
                        var header = new StructCustomer.ExpressionServiceID
                        {
                            m_AnnotationIdentifier = pictureData
                        };

                        // RevertParser fills the header fields from the bytes in
                        // m_AnnotationIdentifier. A null m_TagIdentifier, or 0 or less in either
                        // numeric field, rejects the file.
                        StructCustomer.RevertParser(header);
                        if (header.m_TagIdentifier == null || header.m_DispatcherIdentifier <= 0 || header.m_WrapperIdentifier <= 0)
                        {
                            // This skip sits inside the try, so it needs its own index increment
                            // before continue.
                            countOfNoPictureDataHeaderInFile++;
                            index++;
                            continue;
                        }
                        // The file name is built from m_TagIdentifier and ".jpg", the path from
                        // the audio file's path and that name, and the raw pictureData bytes are
                        // written there.
                        var filename = ErrorService.ForgotPredicate(header.m_TagIdentifier, ".jpg");
                        File.WriteAllBytes(ErrorService.LoginPredicate(filePath, filename), pictureData);
                        countOfWriteSucceed++;
                    }
                    catch (Exception ex)
                    {
                        DefineWorker(ex.Message);
                        countOfWriteFailed++;
                    }

                    index++;

                    void DefineWorker(string instance)
                    {
                        var message = Resources.PopAdvisor();
                        if (!string.IsNullOrWhiteSpace(instance))
                        {
                            message = instance;
                        }

                        // Failures in this job are logged through CheckPredicate rather than
                        // ConcatPredicate.
                        ErrorService.CheckPredicate($"{filePath}: {message}");

                        token.ResolveReponse(fileInfo.Name);
                        token.ResolveReponse(message);
                    }
                }
            }

            await Task.Run(InsertWorker, cancellationTokenSource.Token);

            frmProgress.RegisterSetter();
            BeginInvoke(new Action(CreateWorker));
            return;

            void CreateWorker()
            {
                if (itemInfos.Length > 1)
                {
                    // RevertAttribute and WriteAdvisor are joined into one format string before
                    // the four counts fill its placeholders.
                    ErrorService.CustomizePredicate($"{string.Format($"{Resources.RevertAttribute()}" + $"\n" +
                                               $"{Resources.WriteAdvisor()}", countOfWriteSucceed, countOfWriteFailed, countOfNoPictureDataHeaderInFile, index)}\n" +
                                               $"{token}");
                }
                else if (countOfWriteSucceed > 0)
                {
                    // A single successful item shows only the RevertAttribute text, without
                    // counts.
                    ErrorService.CustomizePredicate($"{Resources.RevertAttribute()}");
                }
                else
                {
                    ErrorService.CalculatePredicate($"{token}");
                }
            }
        }

        /// <summary>
        /// Saves list view, window and filter settings, then calls ResetParser on the given form.
        /// </summary>
        private async void ViewTableAsync(ConnectionServiceID form)
        {
            ViewTemplate();
            var customer = new AppSettingData { ListViewFileSetting = SearchProperty() };
            // Window position, size and maximized state are read here on the UI thread, before the
            // work moves to the thread pool.
            MainFormPosSizeInfo.Location = Location;
            MainFormPosSizeInfo.Size = Size;
            MainFormPosSizeInfo.Maximized = WindowState == FormWindowState.Maximized;
            await Task.Run(ConnectWorker);
            // ResetParser runs only after the background save has completed.
            form.ResetParser();
            return;

            void ConnectWorker()
            {
                // FileMode.Create replaces any existing file, so every save writes the whole
                // AppSettingData from scratch.
                using (var stream = new FileStream(AppSettingData.AppSettingDataPath, FileMode.Create))
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(stream, customer);
                }

                // Sort and window data are stored in Settings as JSON strings.
                Settings.Default.SortSetting = JsonConvert.SerializeObject(SortSetting);
                Settings.Default.MainFormPosSizeInfo = JsonConvert.SerializeObject(MainFormPosSizeInfo);
                Settings.Default.FilterListViewType = _PoolSetter.Tag as string;
                Settings.Default.FilterListViewKeyword = _AuthenticationSetter.Text;
                // The stored version code is a fixed 12.
                Settings.Default.LastVersionCode = 12;
                RuleWrapper.QueryCustomer();
                // All Settings fields above are persisted by this single Save call.
                Settings.Default.Save();
                HelperCustomerContainer.DefineCustomer();
                HelperCustomerContainer.SetSetter();
            }
        }
    }
}
