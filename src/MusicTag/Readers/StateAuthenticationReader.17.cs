/*
 * Runs three batch jobs over an array of items whose methodPool holds a file path: a background
 * task walks the array while a progress dialog shows the current file name and position. Each job
 * ties the dialog's cancel callback to a CancellationTokenSource and shares a running index and
 * current FileInfo with the progress callback. It counts outcomes and logs the file name plus a
 * message to a PrinterGetterID for each problem. When the task ends, it calls UpdateGetter on the
 * dialog and builds a summary. With more than one item, the summary is formatted counts followed
 * by the log. A single success gives a short text, and anything else shows only the log.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;

using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;

using MusicTag.Composer;
using MusicTag.Dictionaries;

// ReSharper disable InconsistentNaming
// ReSharper disable IdentifierTypo

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        #region 调整数据库

        /// <summary>
        /// For each existing file, calls AttrsPrinter.RemovePrinter.IntPrinter and then
        /// CandidatePrinter.MapPrinter. Missing files and thrown exceptions are logged and counted
        /// in countEtag, and the outcome goes to CollectRequest as a text and flag pair.
        /// </summary>
        private async void ReplacePrinterFromDatabase(MapItemComp frmProgress, RegistryPool[] itemInfos, bool canCancelFileReadonly)
        {
            (string, bool) ps = default;
            // Cancellation is cooperative: the loop checks the token before each item, so the file
            // in progress always finishes, and a cancel before the task starts ends the loop at
            // its first check.
            var token = new CancellationTokenSource();
            frmProgress.StartGetter(() =>
            {
                if (!token.IsCancellationRequested) token.Cancel();
            });
            // createTag counts successes, countEtag counts failures and configRow is the shared
            // position that the progress lambda reads while the worker advances it.
            var createTag = 0;
            var countEtag = 0;
            var configRow = 0;
            FileInfo fi = null;
            // The lambda reads fi and configRow through the closure, so it reports whatever item
            // the worker is on; fi?.Name covers the moment before the first FileInfo exists.
            frmProgress.RateGetter(() => frmProgress.NewGetter(MusicTagWinApp.Properties.Resources.RemoveBridge() + fi?.Name, configRow, itemInfos.Length));
            var tw = new PrinterGetterID();
            // Passing CancellationToken.None means Task.Run itself is never cancelled; only the
            // loop's own check stops work, so the counters always describe the items actually
            // visited.
            await Task.Run(() =>
            {
                while (configRow < itemInfos.Length)
                {
                    if (token.IsCancellationRequested) break;

                    var item = itemInfos[configRow].methodPool; // 更新当前item值
                    fi = new FileInfo(item);
                    try
                    {
                        if (!fi.Exists)
                        {
                            tw.InstantiateDecorator(fi.Name);
                            tw.InstantiateDecorator(MusicTagWinApp.Properties.Resources.PushInterceptor());
                            countEtag++;
                        }
                        else
                        {
                            AttrsPrinter.RemovePrinter.IntPrinter(item);
                            CandidatePrinter.MapPrinter(item);
                            createTag++;
                        }
                    }
                    catch (Exception ex)
                    {
                        tw.InstantiateDecorator(fi.Name);
                        tw.InstantiateDecorator(ex.Message);
                        countEtag++;
                    }

                    // The position advances after success and failure alike, so it ends as the
                    // number of items visited. For example, with 5 items, 3 processed and 2
                    // missing, the format receives 3, 2, 5.
                    configRow++;
                }
            }, CancellationToken.None);
            frmProgress.UpdateGetter();

            // Item2 becomes true only in the last branch, when a single item did not succeed;
            // Item1 then carries just the log.
            ps.Item2 = false;
            if (itemInfos.Length > 1)
            {
                ps.Item1 = string.Format(MusicTagWinApp.Properties.Resources.RemoveBridge() +
                                         "\n" + MusicTagWinApp.Properties.Resources.CloneInterceptor()
                                         , createTag, countEtag, configRow) + "\n" + tw.ToString();
            }
            else if (createTag > 0)
            {
                ps.Item1 = MusicTagWinApp.Properties.Resources.RemoveBridge();
            }
            else
            {
                ps.Item1 = tw.ToString();
                ps.Item2 = true;
            }
            GC.Collect();
            CollectRequest(false, true, true, ps);
        }

        /// <summary>
        /// Deletes each existing file, then passes its path to CandidatePrinter.AssetTokenizer with
        /// one shared CandidatePrinter and to AddTokenizer. Missing files and exceptions are logged
        /// and counted as failures.
        /// </summary>
        private async void PerformWriter(MapItemComp frmProgress, RegistryPool[] itemInfos)
        {
            var token = new CancellationTokenSource();
            frmProgress.StartGetter(() =>
            {
                if (!token.IsCancellationRequested) token.Cancel();
            });
            var index = 0;
            FileInfo fi = null;
            frmProgress.RateGetter(() => frmProgress.NewGetter(MusicTagWinApp.Properties.Resources.RateBridge() + fi?.Name, index, itemInfos.Length));
            var createTag = 0;
            var countEtag = 0;
            var tw = new PrinterGetterID();
            await Task.Run(() =>
            {
                // One instance is shared by every item of the run and disposed after the loop,
                // both when it finishes and when it breaks on cancellation.
                var db = new CandidatePrinter(true);
                while (index < itemInfos.Length)
                {
                    if (token.IsCancellationRequested) break;

                    var item = itemInfos[index].methodPool;  // 更新当前item值
                    fi = new FileInfo(item);
                    try
                    {
                        if (fi.Exists)
                        {
                            // Deletion comes first, so if it throws, neither tokenizer call runs
                            // and the item is only counted as a failure.
                            fi.Delete();
                            createTag++;
                            CandidatePrinter.AssetTokenizer(item, db);
                            CandidatePrinter.AddTokenizer(item);
                        }
                        else
                        {
                            tw.InstantiateDecorator(fi.Name);
                            tw.InstantiateDecorator(MusicTagWinApp.Properties.Resources.PushInterceptor());
                            countEtag++;
                        }
                    }
                    catch (Exception ex)
                    {
                        tw.InstantiateDecorator(fi.Name);
                        tw.InstantiateDecorator(ex.Message);
                        countEtag++;
                    }

                    index++;
                }
                db.Dispose();
            }, CancellationToken.None);
            frmProgress.UpdateGetter();

            // Reporting is posted to the UI thread with BeginInvoke. Every branch ends with a
            // programmatic click on m_TagGetter.
            BeginInvoke(new Action(() =>
            {
                if (itemInfos.Length > 1)
                {
                    ValueItemComp.PrepareAuthentication(string.Format(MusicTagWinApp.Properties.Resources.ForgotBridge()
                                                                      + "\n" + MusicTagWinApp.Properties.Resources.CloneInterceptor(), createTag, countEtag, index)
                                                        + "\n" + tw.ToString());
                }
                else if (createTag > 0)
                {
                    ValueItemComp.PrepareAuthentication(MusicTagWinApp.Properties.Resources.ForgotBridge());
                }
                else
                {
                    ValueItemComp.MoveAuthentication(tw.ToString());
                }
                m_TagGetter.PerformClick();
            }));
        }

        #region 保存歌词/文件

        /// <summary>
        /// Writes each file's lyrics to a separate file. countItem counts files written, countError
        /// counts failed writes and countEtag counts items with nothing to write.
        /// </summary>
        private async void StateChangeWriter(MapItemComp frmProgress, RegistryPool[] itemInfos)
        {
            var token = new CancellationTokenSource();
            frmProgress.StartGetter(() =>
            {
                if (!token.IsCancellationRequested) token.Cancel();
            });
            var index = 0;
            FileInfo fi = null;
            frmProgress.RateGetter(() => frmProgress.NewGetter(MusicTagWinApp.Properties.Resources.DisableState() + fi?.Name, index, itemInfos.Length));
            int countItem = 0, countError = 0, countEtag = 0;
            var tw = new PrinterGetterID();
            await Task.Run(() =>
            {
                // On a break the for-increment is skipped, so index stays at the unprocessed item
                // and equals the number of items visited.
                for (; index < itemInfos.Length; index++)
                {
                    if (token.IsCancellationRequested) break;
                    // Resolving to an absolute path gives the reader and the error messages the
                    // same full path even when methodPool is relative.
                    var item = Path.GetFullPath(itemInfos[index].methodPool);
                    fi = new FileInfo(item);
                    using (SchemaPrinterConsumer reader = new SchemaPrinterConsumer(item))
                    {
                        // Reports an error both to ValueItemComp.PatchAuthentication, with the
                        // full path, and to the log, with the file name. It uses the
                        // RevertInterceptor text when the message is blank.
                        Action<string> e = message =>
                        {
                            var text = MusicTagWinApp.Properties.Resources.RevertInterceptor();
                            if (!string.IsNullOrWhiteSpace(message)) text = message;
                            ValueItemComp.PatchAuthentication(item + ": " + text);
                            tw.InstantiateDecorator(fi.Name);
                            tw.InstantiateDecorator(text);
                        };
                        // Items the reader cannot fill, and items without lyrics, only raise
                        // countEtag and add nothing to the log.
                        if (reader.FillRules())
                        {
                            reader.RateRules(); reader.ForgotRules();
                            // The pattern match rejects a null value or a non-string value, and
                            // the whitespace check skips blank lyrics.
                            if (reader["lyrics"] is string lyrics && !string.IsNullOrWhiteSpace(lyrics))  // 获取歌词
                            {
                                try
                                {
                                    // An encoding name that Encoding.GetEncoding does not know
                                    // throws inside this try, so it is counted in countError like
                                    // a failed write.
                                    var getEN = MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding;
                                    File.WriteAllText(ValueItemComp.CustomizeAuthentication(item, reader), lyrics, Encoding.GetEncoding(getEN));
                                    countItem++;
                                }
                                catch (Exception ex)
                                {
                                    e(ex.Message);
                                    countError++;
                                }
                            }
                            else { countEtag++; }
                        }
                        else { countEtag++; }
                    }
                }
            }, CancellationToken.None);
            frmProgress.UpdateGetter();

            BeginInvoke(new Action(() =>
            {
                if (itemInfos.Length > 1)
                {
                    // The second line gets the counts in order: written, failed, empty, visited.
                    // For example, with 4 items, 2 written, 1 failed and 1 without lyrics, it gets
                    // 2, 1, 1, 4.
                    ValueItemComp.PrepareAuthentication(string.Format(MusicTagWinApp.Properties.Resources.CalcState(), ValueItemComp.CancelAuthentication())
                                                        + "\n" + string.Format(MusicTagWinApp.Properties.Resources.EnableInterceptor(), countItem, countError, countEtag, index)
                                                        + "\n" + tw.ToString());
                }
                else if (countItem > 0)
                {
                    ValueItemComp.PrepareAuthentication(string.Format(MusicTagWinApp.Properties.Resources.CalcState(), ValueItemComp.CancelAuthentication()));
                }
                else
                {
                    // For a single item without lyrics the log is empty, because only write
                    // failures add entries to it.
                    ValueItemComp.MoveAuthentication(tw.ToString());
                }
            }));
        }

        #endregion

        #endregion
    }
}
