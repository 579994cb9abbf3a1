/*
 * Loads music-file tag data into the list view m_IteratorMapping in the background while a
 * DicModelProducer progress dialog shows status and offers cancellation. Disable re-reads and
 * rewrites tags for rows that already exist. FlushModel walks folders and paths to collect files
 * whose lower-cased names end with a valueSchema key, then passes that list to another FlushModel
 * overload. DestroyModel reads such a list and appends one new row per file. Each method wires a
 * CancellationTokenSource to the dialog, does the file work inside Task.Run, and returns results
 * in batches through a Progress<T> created on the UI thread; the list view's sorter stays detached
 * and BeginUpdate held until the worker ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Listeners;
using MusicTag.Producers;
using MusicTagWinApp;
using MusicTagWinApp.Common;
using MusicTagWinApp.Messages;
using MusicTagWinApp.Properties;

namespace MusicTag.Connections
{
    internal partial class MapModelConnector
    {
        /// <summary>
        ///     項目のタグ情報を再読み込みする
        /// </summary>
        /// <param name="itemInfos">提供</param>
        /// <param name="frmProgress">フォーム進捗</param>
        /// <param name="showErrorMessageBox">エラーメッセージボックス表示</param>
        /// <param name="refreshStatusAllInfo">すべて情報リフレッシュ</param>
        /// <param name="listForMirror">ミラーのリスト</param>
        /// <param name="prevMsgWrapper">前のメッセージ</param>
        internal async void Disable(StubListener[] itemInfos, DicModelProducer frmProgress,
            (string, bool)? prevMsgWrapper,
            bool showErrorMessageBox, bool refreshStatusAllInfo, bool listForMirror)
        {
            // REM: ファイル検索のスレッドを開始
            var treadSrc = new CancellationTokenSource();
            // Passes the dialog a callback that cancels the token if it is not already cancelled;
            // the worker checks the token before each file, so cancellation takes effect between
            // files rather than in the middle of one.
            frmProgress?.DefineMapping(() =>
            {
                if (!treadSrc.IsCancellationRequested)
                {
                    treadSrc.Cancel();
                }
            });

            // The worker writes currFile and currCount, and the status callback below reads them;
            // it builds its text from the resource string plus the current file name and a count
            // out of itemInfos.Length, e.g. 3 of 10.
            FileInfo currFile = null;
            var currCount = 0;
            frmProgress?.ExcludeMapping(() =>
                frmProgress.DestroyMapping(Resources.RegisterConnection() + currFile?.Name, currCount,
                    itemInfos.Length));

            // Created here on the UI thread, so each reported batch runs there. A tuple's
            // m_AttributeListener indexes RemoveDic when listForMirror is set and the list view's
            // Items otherwise, and PostModel updates the row it finds.
            IProgress<List<(StubListener, ProcMessage, Dictionary<string, string>)>> progress =
                new Progress<List<(StubListener, ProcMessage, Dictionary<string, string>)>>(asset =>
                    asset.ForEach(item =>
                    {
                        var (listViewItemInfo, msg, fileInfoDic) = item;
                        var listViewItem = listForMirror
                            ? RemoveDic[listViewItemInfo.m_AttributeListener].Item1
                            : m_IteratorMapping.Items[listViewItemInfo.m_AttributeListener];
                        PostModel(listViewItem, msg, fileInfoDic);
                    })); //⑦
            // Gathers the names and messages of files whose ProcMessage could not be loaded, for
            // the optional error box shown at the end.
            var elExceptionListener = new ExceptionParameterListener();
            // The sorter is removed during the load so rows are not re-sorted on every change; it
            // is put back only in the BeginInvoke at the end.
            var orderer = m_IteratorMapping.ListViewItemSorter;
            m_IteratorMapping.ListViewItemSorter = null;
            m_IteratorMapping.BeginUpdate();
            // REM: ファイル検索のスレッド
            var task = Task.Run(() =>
            {
                // The stopwatch limits UI traffic: results collect in localList and are reported
                // about every 500 ms at most, plus one final partial batch after the loop.
                var stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();
                var localList = new List<(StubListener, ProcMessage, Dictionary<string, string>)>(); //⑤

                // currCount is both the loop index and the count shown in the dialog; it advances
                // after every file, including files that failed to load.
                while (currCount < itemInfos.Length)
                {
                    if (treadSrc.IsCancellationRequested)
                    {
                        break;
                    }

                    var queryReqCount = itemInfos[currCount];
                    var currFileName = Path.GetFullPath(queryReqCount.indexerListener);
                    currFile = new FileInfo(currFileName);
                    // RateModel works from the FileInfo alone, and its dictionary travels with the
                    // message to PostModel.
                    var fileInfoDic = RateModel(currFile);
                    using (var msg = new ProcMessage(currFileName))
                    {
                        // When PatchValue reports success, the four calls run in this order on the
                        // loaded tag data. Otherwise the file name and SetupIdentifier's text are
                        // logged, but the entry is still queued, so its row still reaches
                        // PostModel.
                        if (msg.PatchValue())
                        {
                            msg.MapValue();
                            msg.ConnectValue();
                            msg.RemoveValue(true);
                            msg.CreateValue();
                        }
                        else //Mp3Info作れない場合のログ
                        {
                            elExceptionListener.EnableObserver(currFile.Name);
                            elExceptionListener.EnableObserver(msg.SetupIdentifier());
                        }

                        localList.Add((queryReqCount, msg, fileInfoDic)); //⑥
                        if (stopwatch.ElapsedMilliseconds >= 500) // 0.5秒経過したら，進捗を更新する．
                        {
                            progress.Report(localList);
                            stopwatch.Restart();
                            // A fresh list is started rather than the old one cleared, because the
                            // reported list has been handed to the UI thread and may still be read
                            // there.
                            localList = new List<(StubListener, ProcMessage, Dictionary<string, string>)>();
                        }
                    }

                    currCount++;
                }

                // Sends the files processed since the last report, e.g. the final 200 ms of work,
                // which the timer check alone would never send.
                if (localList.Any())
                {
                    progress.Report(localList);
                }

                stopwatch.Stop();
            }, treadSrc.Token); //④

            // ReSharper disable once MergeConditionalExpression
            if (frmProgress != null)
            {
                // With no dialog, the UI thread blocks until the task ends. Progress reports
                // posted back to the UI thread meanwhile are run by DoEvents once Wait returns,
                // so rows update before the refresh.
                await task;
            }
            else
            {
                task.Wait();
                Application.DoEvents();
            }

            // After the worker ends, CallModel runs with Describe and refreshStatusAllInfo, then
            // the batched list view update is closed and the dialog's PrintSchema is called.
            CallModel(ModelCallType.Describe, refreshStatusAllInfo);
            m_IteratorMapping.EndUpdate();
            frmProgress?.PrintSchema();
            // Restoring the sorter and showing messages are posted to the form's message loop
            // rather than run inline, so they happen after this method has returned.
            BeginInvoke(new Action(delegate
            {
                m_IteratorMapping.ListViewItemSorter = orderer;

                if (prevMsgWrapper != null)
                {
                    // Item2 chooses which IdentifierMock call shows the earlier message in Item1:
                    // CustomizeInterceptor when true, ReadInterceptor when false.
                    if (prevMsgWrapper.Value.Item2)
                    {
                        IdentifierMock.CustomizeInterceptor(prevMsgWrapper.Value.Item1);
                    }
                    else
                    {
                        IdentifierMock.ReadInterceptor(prevMsgWrapper.Value.Item1);
                    }
                }

                if (showErrorMessageBox)
                {
                    // The collected error text appears only when showErrorMessageBox is set and at
                    // least one entry was logged.
                    if (elExceptionListener.ResolveObserver() > 0)
                    {
                        IdentifierMock.CustomizeInterceptor(elExceptionListener.ToString());
                    }
                }
            }));
        }

        /// <summary>
        ///     現在のフォルダを再帰的に検索してファイル一覧を作り出す
        /// </summary>
        /// <param name="frmProgress">フォーム進捗</param>
        /// <param name="anyFileInfos">あらゆるファイル情報</param>
        private async void FlushModel(DicModelProducer frmProgress, IEnumerable<object> anyFileInfos)
        {
            var treadSrc = new CancellationTokenSource();
            // The cancel and status handlers are kept in variables because the same delegates must
            // be passed to RateMapping and ConcatMapping after the scan to detach them from the
            // dialog.
            DicModelProducer.ClientValueClass cancelHandler = () =>
            {
                if (!treadSrc.IsCancellationRequested)
                {
                    treadSrc.Cancel();
                }
            };
            DicModelProducer.ClientValueClass progressHandler =
                () => frmProgress.GetMapping(Resources.EnableContainer());
            frmProgress.DefineMapping(cancelHandler);
            frmProgress.ExcludeMapping(progressHandler);

            // The worker thread fills this list, and it is read only after the await, once the
            // worker has finished.
            var witnessValue = new List<string>();

            await Task.Run(() =>
            {
                // REM: ファイルを再帰的に読み込む
                foreach (var item in anyFileInfos)
                {
                    if (treadSrc.IsCancellationRequested)
                    {
                        break;
                    }

                    // ReSharper disable once ConvertIfStatementToSwitchStatement
                    if (item is ListViewFileSettingFileInfo info)
                    {
                        // A settings entry whose folder is missing is skipped. A folder scan that
                        // returns false was cancelled, so the whole loop stops.
                        if (!Directory.Exists(info.DirPath) ||
                            RateMapping(info))
                        {
                            continue;
                        }

                        break;
                    }

                    // A plain string is scanned as a folder with subfolders when such a directory
                    // exists, and is otherwise checked as a single file path; items of any other
                    // type are ignored.
                    if (item is string path)
                    {
                        if (Directory.Exists(path))
                        {
                            var Record = new ListViewFileSettingFileInfo
                            {
                                DirPath = path,
                                IncludeSubDir = true
                            };

                            if (RateMapping(Record))
                            {
                                continue;
                            }

                            break;
                        }

                        if (!ExecuteMapping(path))
                        {
                            break;
                        }
                    }
                }
            });

            // Detaches both handlers, so the dialog stops calling into this scan's cancel and
            // status code.
            frmProgress.RateMapping(cancelHandler);
            frmProgress.ConcatMapping(progressHandler);

            // Only a scan that was not cancelled hands its list to the FlushModel overload that
            // takes the list first; a cancelled scan just calls PrintSchema on the dialog.
            if (!treadSrc.IsCancellationRequested)
            {
                FlushModel(witnessValue, frmProgress);
            }
            else
            {
                frmProgress.PrintSchema();
            }

            return;

            // Enumerates every file in the folder, recursing when IncludeSubDir is set. It returns
            // false only on cancellation, because ExecuteMapping returns false only in that case.
            bool RateMapping(ListViewFileSettingFileInfo item)
            {
                foreach (var item0 in Directory.EnumerateFiles(item.DirPath, "*.*", item.IncludeSubDir
                    ? SearchOption.AllDirectories
                    : SearchOption.TopDirectoryOnly))
                {
                    if (treadSrc.IsCancellationRequested)
                    {
                        return false;
                    }

                    if (!ExecuteMapping(item0))
                    {
                        return false;
                    }
                }

                return true;
            }

            // Adds the path when its lower-cased form ends with any valueSchema key, e.g. Song.MP3
            // matches a key ".mp3"; the break stops a path that matches several keys from being
            // added twice. Paths that match nothing still return true, so only cancellation stops
            // the scan.
            bool ExecuteMapping(string item0)
            {
                foreach (var item2 in valueSchema.Keys)
                {
                    if (treadSrc.IsCancellationRequested)
                    {
                        return false;
                    }

                    if (!item0.ToLower().EndsWith(item2))
                    {
                        continue;
                    }

                    witnessValue.Add(item0);
                    break;
                }

                return true;
            }
        }

        /// <summary>
        ///     ファイル一覧からリスト項目を作成する
        /// </summary>
        /// <param name="frmProgress">フォーム進捗</param>
        /// <param name="fileNames">ファイル名</param>
        private async void DestroyModel(DicModelProducer frmProgress, List<string> fileNames)
        {
            // Paths already registered; files whose full path is in this collection are skipped
            // instead of getting another row.
            var registeredPaths = GetModel();
            var treadSrc = new CancellationTokenSource();
            frmProgress.DefineMapping(() =>
            {
                if (!treadSrc.IsCancellationRequested)
                {
                    treadSrc.Cancel();
                }
            });
            var currCount = 0;
            FileInfo currFile = null;
            // The status text shows the current file name and currCount out of fileNames.Count,
            // both of which the worker updates.
            frmProgress.ExcludeMapping(() =>
                frmProgress.DestroyMapping(currFile?.Name,
                    currCount, fileNames.Count));

            IProgress<List<(ProcMessage, Dictionary<string, string>, string)>> progress =
                new Progress<List<(ProcMessage, Dictionary<string, string>, string)>>(key =>
                {
                    // Runs on the UI thread for each batch. Each header in DisableDic() supplies
                    // one cell, taken from fileInfoDic by header name or, when missing there and
                    // the message loaded, from PopIdentifier; a null becomes an empty string.
                    var isItemsMode = QueryListener().IsAnyFileMode();

                    foreach (var (msg, fileInfoDic, fileName) in key)
                    {
                        ListViewItem viewItem = null;
                        foreach (var headerInfo in DisableDic())
                        {
                            if (!fileInfoDic.TryGetValue(headerInfo.Name, out var value) &&
                                msg?.PatchValue() == true)
                            {
                                value = msg.PopIdentifier(headerInfo.Name);
                            }

                            value ??= "";

                            // REM: 20文字以上は表示しない。(DBに格納するときは20文字以上でも格納して良い。)
                            if (headerInfo.Name == "lyrics" || headerInfo.Name == "comment")
                            {
                                // Only lyrics and comment are shortened for display: a
                                // 25-character comment keeps its first 20 characters, then
                                // surrounding spaces are trimmed.
                                if (value.Length > 20)
                                {
                                    value = value.Substring(0, 20).Trim();
                                }
                            }

                            // The first header's value becomes the item's main text. Tag keeps the
                            // full path, and ImageKey keeps the lower-cased extension, the same
                            // key the worker uses when it adds the icon to the image list.
                            if (headerInfo.Name == DisableDic()[0].Name)
                            {
                                viewItem = new ListViewItem(value)
                                {
                                    Tag = fileName,
                                    ImageKey = new FileInfo(fileName).Extension.ToLower()
                                };
                                continue;
                            }

                            // Subitems are added only once the item exists, so values for headers
                            // reached before it are dropped.
                            if (viewItem == null)
                            {
                                continue;
                            }

                            var elementItem = viewItem.SubItems.Add(value);
                            // For a non-empty duration cell, the subitem's Tag keeps the message's
                            // own durationinms value alongside the displayed text.
                            if (headerInfo.Name == "durationinms" && value != "")
                            {
                                elementItem.Tag = msg[headerInfo.Name];
                            }
                        }

                        if (viewItem == null)
                        {
                            continue;
                        }

                        // Rows whose tag data did not load are still added, but drawn in red.
                        if (msg == null || !msg.PatchValue())
                        {
                            viewItem.ForeColor = System.Drawing.Color.Red;
                        }

                        m_IteratorMapping.Items.Add(viewItem);

                        // Every new row is also recorded in RemoveDic with false, and in any-file
                        // mode its path is passed to AddForAnyFile.
                        RemoveDic.Add((viewItem, false));

                        if (isItemsMode)
                        {
                            QueryListener().AddForAnyFile(fileName);
                        }
                    }
                }); //⓾
            // ImageSize is read here, before the worker starts, and sizes each new icon bitmap.
            var imageSize = ForgotDic().ImageSize;
            var elExceptionListener = new ExceptionParameterListener();
            var orderer = m_IteratorMapping.ListViewItemSorter;
            m_IteratorMapping.ListViewItemSorter = null;
            m_IteratorMapping.BeginUpdate();

            await Task.Run(() =>
            {
                QueryListener().IsAnyFileMode();
                // Uses the same 500 ms batching as Disable, with a final report for any remainder.
                var stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();
                var localList =
                    new List<(ProcMessage, Dictionary<string, string>, string)>(); //⑩
                while (currCount < fileNames.Count)
                {
                    if (treadSrc.IsCancellationRequested)
                    {
                        break;
                    }

                    var currFileNames = Path.GetFullPath(fileNames[currCount]);
                    currFile = new FileInfo(currFileNames);

                    var ext = currFile.Extension.ToLower();
                    // A file is processed only if it exists, its extension is a valueSchema key
                    // and its full path is not already registered; any other file only advances
                    // currCount.
                    if (currFile.Exists && valueSchema.ContainsKey(ext) &&
                        !registeredPaths.Contains(currFileNames))
                    {
                        // REM: イメージがイメージリストに含まれてない場合は、読み込む
                        if (!ForgotDic().Images.ContainsKey(ext))
                        {
                            // Builds an icon for an extension not yet in the image list by drawing
                            // the file's bitmap centred on a canvas of the list's image size. For
                            // a 16x16 list and a 32x32 icon the offset is (16-32)/2 = -8, so the
                            // icon is centred and cropped.
                            var fileBitmap =
                                IdentifierMock.LoginInterceptor(currFileNames)
                                    .ToBitmap();
                            var backBitmap = new System.Drawing.Bitmap(imageSize.Width,
                                imageSize.Height);
                            var beforeBitmap =
                                System.Drawing.Graphics.FromImage(backBitmap);
                            beforeBitmap.InterpolationMode =
                                System.Drawing.Drawing2D.InterpolationMode
                                    .HighQualityBicubic; // 補完方法の指定（高品質設定）
                            beforeBitmap.DrawImage(fileBitmap,
                                new System.Drawing.Point(
                                    (imageSize.Width - fileBitmap.Width) / 2,
                                    (imageSize.Height - fileBitmap.Height) / 2));
                            ForgotDic().Images.Add(ext, backBitmap);
                            beforeBitmap.Dispose();
                            backBitmap.Dispose();
                            fileBitmap.Dispose();
                        }

                        var fileInfoDic = RateModel(currFile); //⑪

                        using (var msg = new ProcMessage(currFileNames))
                        {
                            if (msg.PatchValue())
                            {
                                msg.MapValue(); // REM: 必要な情報を書き込む。
                                msg.ConnectValue(); // REM: 空白の情報を置換する。
                                msg.RemoveValue(true); // REM: 残留ゴミを除去する。
                                msg.CreateValue();
                                // When DestroyIdentifier returns true the file gets no row.
                                // currCount is advanced here because continue skips the increment
                                // at the end of the loop.
                                if (msg.DestroyIdentifier())
                                {
                                    currCount++;
                                    continue;
                                }
                            }
                            else //Mp3Info作れない場合のログ
                            {
                                elExceptionListener.EnableObserver(currFile.Name);
                                elExceptionListener.EnableObserver(msg.SetupIdentifier());
                            }

                            // Files that failed to load are queued as well, so they appear as red
                            // rows while their names also go to the error log.
                            localList.Add((msg, fileInfoDic, currFileNames)); //⑫
                            if (stopwatch.ElapsedMilliseconds >= 500) // 0.5秒経過したら，進捗を更新する．
                            {
                                progress.Report(localList);
                                stopwatch.Restart();
                                localList =
                                    new List<(ProcMessage, Dictionary<string, string>, string)>();
                            }
                        }
                    }

                    currCount++;
                }

                if (localList.Any())
                {
                    progress.Report(localList);
                }

                stopwatch.Stop();
            }, treadSrc.Token);

            // After the worker ends, CustomizeModel runs, the update is closed and the sorter is
            // restored directly. The error text, if any entries were logged, is shown later
            // through BeginInvoke.
            CustomizeModel(true, false);
            m_IteratorMapping.EndUpdate();
            m_IteratorMapping.ListViewItemSorter = orderer;
            frmProgress.PrintSchema(); // REM: フォーム進捗ダイアログをオフにする。

            ChangeModel(false);

            if (elExceptionListener.ResolveObserver() > 0)
            {
                BeginInvoke(new Action(AntMsgA));

                void AntMsgA()
                {
                    IdentifierMock.CustomizeInterceptor(elExceptionListener.ToString());
                }
            }
        }
    }
}
