/*
 * Loads, refreshes and saves the rows of a Windows Forms list view of music files, and keeps its
 * status labels and buttons in step with the selection. The click handlers collect entries after a
 * dialog, then hand them with a progress form to StartItem. StartItem reads them on a background
 * task, running a Parallel.ForEach over a single MusicTagAnalyzerCounter, and reports the result
 * in a message box. Selection changes go through ValidateRequest, which refreshes rows via PopItem
 * and SearchItem, then restarts the timer and updates button states. The two status labels keep
 * (time, size) tuples in their Tag, which ForgotItem rebuilds and RateItem and ValidateRequest
 * read back.
 */
using FontAwesome;
using Microsoft.VisualBasic;
using MusicTag.Adapter;
using MusicTag.Bridges;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTag.Dispatcher;
using MusicTag.Enums;
using MusicTag.Helpers;
using MusicTag.Readers;
using MusicTagWinApp;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Dictionaries;
using MusicTagWinApp.Readers;
using MusicTagWinApp.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {

        #region クリックイベント

        /// <summary>
        /// Stops if the dialog returned by ResolveTokenizer is not confirmed with OK. Otherwise it
        /// clears the current entries and the list view, gathers new entries into a fresh list and
        /// starts the background load. Because StartItem is async void, it returns at its first
        /// await, so the ChangeGetter call at the end runs while the load is still in progress.
        /// </summary>
        private void InstantiateItem(object def, EventArgs cont)
        {
            AttributeRulesMap item = new AttributeRulesMap();
            item._TaskPool = this;
            item._MapperPool = new ParserOrderAdapter();
            // Cancelling the dialog returns before anything is cleared, so the existing list view
            // is kept.
            if (item._MapperPool.ResolveTokenizer(true, true) != DialogResult.OK) return;

            ImporterPrinterConsumer ccfg = new ImporterPrinterConsumer();
            ccfg._StatusPool = item;

            // Clearing happens only after the dialog succeeds; the list view is emptied by
            // LogoutItem, as FillItem's own comment on that call says.
            IncludeInitializer().Clear();
            LogoutItem();

            // The list must exist before the loop below, because StartItem later receives this
            // same list object.
            ccfg._ConsumerPool = new List<ListViewFileSettingFileInfo>();

            // Every item returned by RestartTokenizer is handed to ccfg.RestartEvent, in the order
            // RestartTokenizer yields them.
            ccfg._StatusPool._MapperPool.RestartTokenizer().ForEach(ccfg.RestartEvent);
            CompareInitializer();

            var frmProgress = new MapItemComp(AwakePool());
            // The progress form is passed in so the background work can check its Visible flag to
            // detect cancellation.
            StartItem(ccfg._ConsumerPool, frmProgress);
            frmProgress.ChangeGetter();
        }

        /// <summary>
        /// Works like InstantiateItem but clears the list only in any-file mode. In that case it
        /// also calls ForgotItem(false), which recomputes both status totals from the now-cleared
        /// list.
        /// </summary>
        private void ComputeItem(object config, EventArgs cfg)
        {
            MerchantGetterRecord ctx = new MerchantGetterRecord();
            ctx._ValRules = this;
            ctx._ProcPool = new ParserOrderAdapter();
            // A dialog result other than OK leaves the list and the totals untouched.
            if (ctx._ProcPool.ResolveTokenizer(true, true) != DialogResult.OK) return;

            DecoratorRules services = new DecoratorRules();
            services.m_DefinitionRules = ctx;

            if (IncludeInitializer().IsAnyFileMode())
            {
                LogoutItem();
                // With false, ForgotItem walks all rows rather than only the selection, so both
                // status labels are rewritten.
                ForgotItem(false);
            }

            //解析項目
            services.printerRules = new List<ListViewFileSettingFileInfo>();

            // Each tokenizer item goes to services.StopEvent; StartItem later loads
            // services.printerRules.
            services.m_DefinitionRules._ProcPool.RestartTokenizer().ForEach(services.StopEvent);
            CompareInitializer();

            var frmProgress = new MapItemComp(AwakePool());
            StartItem(services.printerRules, frmProgress);
            frmProgress.ChangeGetter();
        }

        private void AddItem(object def, EventArgs col)
        {
            // The dialog is first given the object returned by IncludeInitializer.
            ContextDecoratorContainer app = new ContextDecoratorContainer();
            app.PublishGetter(IncludeInitializer());
            // The dialog must close with OK and ReadGetter must also return true; otherwise
            // nothing happens.
            if (app.ShowDialog() == DialogResult.OK && app.ReadGetter())
            {
                // When CloneMap returns true, the handler stops here and the button click below is
                // skipped.
                if (CloneMap(IncludeInitializer()))
                {
                    return;
                }

                // PerformClick raises _StateGetter's Click event, so that button's handler runs as
                // if the user had clicked it.
                _StateGetter.PerformClick();
            }
        }

        /// <summary>
        /// 非同期でファイル情報を非同期でリストビューにセットします。
        /// </summary>
        private async void StartItem(IEnumerable<object> value, MapItemComp col)
        {
            //ロード開始元を記録しておく
            _ExpressionGetter.Enabled = false;

            // The heavy work runs on a thread-pool task, and the UI thread resumes after the
            // await. The task always returns an ItemComp whose Error flag picks the icon of the
            // final message.
            var Results = await Task.Run(() =>
            {

                ItemComp errorInfo = new ItemComp();
                try
                {
                    // A hidden progress form means the user already closed it, so loading is
                    // skipped.
                    if (!col.Visible) return errorInfo;

                    // One analyzer instance is shared by all parallel iterations below, so its
                    // FillRules and PopRules calls run concurrently.
                    MusicTagWinApp.MusicTagAnalyzerCounter frmMain = new MusicTagWinApp.MusicTagAnalyzerCounter();

                    // The work is split over multiple threads. Closing the progress form or
                    // hitting an unknown entry type ends the loop early.
                    Parallel.ForEach(value, (anyFileInfo, loopState) =>
                    {
                        if (!col.Visible)
                        {
                            // Break still lets iterations with lower indexes finish. Stop, used in
                            // the default case, halts further iterations as soon as possible.
                            loopState.Break();
                            return;
                        }

                        switch (anyFileInfo)
                        {
                            // FileInfo entries are analysed by full path, and string entries are
                            // treated as directory paths.
                            case FileInfo file:

                                frmMain.FillRules(file.FullName);
                                break;

                            case string dirPath:

                                frmMain.PopRules(dirPath);
                                break;

                            default:
                                // This is the only place where Error is set inside the loop; the
                                // check after the loop then returns without building a summary.
                                errorInfo.Error = true;
                                errorInfo.Message = "想定しないオブジェクト型です。";
                                loopState.Stop();
                                return;

                        }
                    });

                    if (errorInfo.Error) return errorInfo;
                    // A form closed during the loop also skips the summary, so no message is
                    // built.
                    if (!col.Visible) return errorInfo;

                    // Each returned pair is written to the console as a trace, before the error
                    // summary is built.
                    var lstRep = frmMain.ExceptionRules();

                    foreach (var item in lstRep)
                    {
                        System.Console.WriteLine($"key = {item.StringAlgo()}, val = {item.Item2}");
                    }
                    //エラーがあれば表示

                    int errCnt = frmMain.RateRules();

                    StringBuilder msgBuilder = new StringBuilder();
                    // Summary lines are added only when RateRules reports a count above zero. Each
                    // line starts with a newline, so the message begins with an empty line. For
                    // example, the pair ("X", 3) becomes a newline followed by "X 3回".
                    if (errCnt > 0)
                    {
                        foreach (var item in lstRep)
                        {
                            // Entries whose key contains the Cannot_get_lock text get a longer
                            // suffix saying creation stopped until the lock is released.
                            if (item.Item1.Contains(MusicTagWinApp.MusicTagAnalyzerCounter.Cannot_get_lock))
                            {
                                msgBuilder.Append($"{System.Environment.NewLine}{item.Item1} {item.Item2}回ロック解除されるまで作成中止");
                            }
                            else
                            {
                                msgBuilder.Append($"{System.Environment.NewLine}{item.Item1} {item.Item2}回");
                            }
                        }
                    }
                    // With no errors the message is empty, yet the success branch still shows an
                    // information box when the form is visible.
                    var msg = msgBuilder.ToString();

                    errorInfo.Message = msg;
                    errorInfo.Error = false;
                }
                catch (Exception ex)
                {
                    // The text joins the stack trace and message of the exception and of its inner
                    // exception. A missing inner exception contributes empty strings.
                    errorInfo.Message = ex.StackTrace + Environment.NewLine + ex.Message + Environment.NewLine + (ex.InnerException?.StackTrace ?? "") + Environment.NewLine + (ex.InnerException?.Message ?? "");
                    errorInfo.Error = true;
                    // Debug.Write only produces output in builds where DEBUG is defined.
                    Debug.Write(errorInfo.Message);
                }
                return errorInfo;
            });

            //復帰したのでロード開始元を記録していたコントロールを復帰させる
            _ExpressionGetter.Enabled = true;

            //終了時
            col.ChangeGetter();

            // Errors are shown even if the progress form was closed. The information box below
            // appears only while the form is still visible.
            if (Results.Error)
            {
                MessageBox.Show(this, Results.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (col.Visible)
                {
                    MessageBox.Show(this, Results.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

        }

        /// <summary>
        /// Chooses the entry list by mode: file paths in any-file mode, otherwise directory paths.
        /// The list is loaded with the caller's progress form.
        /// </summary>
        private void DeleteItem(MapItemComp info)
        {
            if (IncludeInitializer().IsAnyFileMode())
            {
                StartItem(IncludeInitializer().ToAnyFilePathList(), info);
            }
            else
            {
                StartItem(IncludeInitializer().ToDirPathList(), info);
            }
        }

        /// <summary>
        /// 非同期で曲情報をファイルに書き込む。
        /// </summary>
        private void FillItem(IEnumerable<string> i = null)
        {
            try
            {
                //リストビューをクリア
                LogoutItem();

                //進捗画面を開く。
                var frmProgress = new MapItemComp(AwakePool());

                //解析モードを固定する。
                IncludeInitializer().DisableForDir();
                // The mode is forced to any-file before loading, so later mode checks such as
                // those in ManageItem use the per-file duration column.
                IncludeInitializer().EnableForAnyFile();

                CompareInitializer();

                //別スレッドで参照しているのでスレッドセーフなインスタンスのみを渡す。
                StartItem(i ?? SortPool(), frmProgress);

                // This runs right after StartItem hits its first await, so the background load
                // continues after this call.
                frmProgress.ChangeGetter();

            }
            catch (System.Exception ex)
            {
                // Only exceptions raised before StartItem's first await reach this handler. They
                // are written to the console and not shown to the user.
                System.Console.WriteLine("AddFilesFromParams error:" + ex.Message);
            }

        }

        /// <summary>
        /// Rebuilds both status label texts from the tuples cached in their Tag by ForgotItem and
        /// ValidateRequest. A Tag that is not a (long, long) tuple is read as (0, 0).
        /// </summary>
        private void RateItem()
        {
            (long cnt, long size) anyFileSumInfo = specificationGetter.Tag is ValueTuple<long, long> item2 ? item2 : (0, 0);

            // The tuple's first field is the total time (ForgotItem stores (time, size)), which is
            // why it is formatted with ResolveAlgo, the same formatter used for times elsewhere.
            specificationGetter.Text = string.Format("{0} ({1} | {2})", StartMap(_FacadeGetter.SelectedItems), SchemaPrinterConsumer.ResolveAlgo(anyFileSumInfo.cnt), ValueItemComp.CallAlgo(anyFileSumInfo.size));

            (long cnt, long size) forderSumInfo = interpreterGetter.Tag is ValueTuple<long, long> item1 ? item1 : (0, 0);

            DisableList(interpreterGetter, VerifyMap("{0} ({1} | {2})", _FacadeGetter.Items.Count, ForgotMap(forderSumInfo.cnt), InsertMap(forderSumInfo.size)));
        }

        #endregion

        /// <summary>
        /// 指定したリストビュー項目に対応するファイルの情報を取得する。
        /// </summary>
        private void ManageItem(ListViewItem setup, out long token, out long dic)
        {
            // This returns the row's duration through token and its file size in bytes through
            // dic. ForgotItem and ValidateRequest add or subtract these values.
            int anyFileSizeIndex;

            var ColumnHeaderCollection = NewList(_FacadeGetter);
            // The duration column differs by mode: durationinms for single files,
            // childdurationinms otherwise.
            if (IncludeInitializer().IsAnyFileMode())
            {
                anyFileSizeIndex = ColumnHeaderCollection["durationinms"].Index;
            }
            else
            {
                anyFileSizeIndex = ColumnHeaderCollection["childdurationinms"].Index;
            }

            // The row's Tag is expected to hold the file path. A missing file gives a size of 0.
            var filePath = setup.Tag as string;
            var fileInfo = new FileInfo(filePath);
            var m_newPath = fileInfo.Exists ? SelectMap(fileInfo) : 0;

            // Only an int stored in the cell's Tag counts as a duration; any other Tag gives 0.
            // SearchItem is where the durationinms cell's Tag is set.
            token = setup.SubItems[anyFileSizeIndex].Tag is int tokenVal ? tokenVal : 0;
            dic = m_newPath;
        }


        /// <summary>
        /// 全項目と選択項目の件数、合計時間、合計サイズをステータスに表示する。
        /// </summary>
        private void ForgotItem(bool createinstance)
        {
            //合計ファイルサイズ
            long totalFileSize = 0;

            //合計時間
            long totalTime = 0;

            //選択した項目の計
            long SelectedtotalFileSize = 0;

            //選択した項目の計
            long SelectedtotalTime = 0;


            // With true, only the selected rows are summed and only the selection label is
            // updated. With false, every row is walked and both labels are rewritten.
            if (createinstance)
            {
                foreach (ListViewItem selectedItem in _FacadeGetter.SelectedItems)
                {

                    ManageItem(selectedItem, out long anyFileSumInfo, out long forderSumInfo);
                    // ManageItem's first out value is the time and the second is the size, so the
                    // names here are swapped relative to their contents.
                    SelectedtotalFileSize += forderSumInfo;
                    SelectedtotalTime += anyFileSumInfo;
                }
            }
            else
            {
                foreach (ListViewItem item in _FacadeGetter.Items)
                {

                    ManageItem(item, out long anyFileSumInfo, out long forderSumInfo);
                    totalFileSize += forderSumInfo;
                    totalTime += anyFileSumInfo;
                    // In the full walk, the selection totals come from the same pass, so the rows
                    // are not walked a second time.
                    if (item.Selected)
                    {
                        SelectedtotalFileSize += forderSumInfo;
                        SelectedtotalTime += anyFileSumInfo;
                    }
                }
                interpreterGetter.Text = $"{_FacadeGetter.Items.Count} ({SchemaPrinterConsumer.ResolveAlgo(totalTime)} | {ValueItemComp.CallAlgo(totalFileSize)})";
                // The (time, size) tuple is cached for RateItem, which reformats it later without
                // re-reading the files.
                interpreterGetter.Tag = (totalTime, totalFileSize);
            }

            specificationGetter.Text = $"{_FacadeGetter.SelectedItems.Count} ({SchemaPrinterConsumer.ResolveAlgo(SelectedtotalTime)} | {ValueItemComp.CallAlgo(SelectedtotalFileSize)})";
            // Stored as a (long, long) tuple so that the pattern checks in RateItem and
            // ValidateRequest match.
            specificationGetter.Tag = (SelectedtotalTime, SelectedtotalFileSize);
        }

        /// <summary>
        /// 非同期でファイル情報をファイルに書き込む。
        /// </summary>
        private async void CallItem(List<string> item, MapItemComp reg)
        {
            //ロード開始元を記録しておく。
            _ExpressionGetter.Enabled = false;

            // The task writes the listed files on a background thread and returns an ItemComp
            // describing the outcome.
            var Results = await Task.Run(() =>
            {
                ItemComp filterInfo = new ItemComp();
                try
                {
                    // An empty list is reported as an error with a "nothing to update" message.
                    if (item.Count == 0)
                    {
                        filterInfo.Message = "更新対象がありませんでした。";
                        filterInfo.Error = true;
                        return filterInfo;
                    }

                    // If the progress form was already closed, the task returns without writing.
                    if (!reg.Visible)
                    {
                        return filterInfo;
                    }

                    // SchemaGetter returns one message per entry. Blank messages are dropped and
                    // any remaining text is treated as a failure.
                    var msgls = InterceptorInitializer().SchemaGetter(item);

                    StringBuilder sb = new StringBuilder();
                    foreach (var resMsg in msgls)
                    {
                        if (!string.IsNullOrWhiteSpace(resMsg))
                        {
                            sb.AppendLine(resMsg);
                        }
                    }


                    var itemMsg = sb.ToString();

                    if (!string.IsNullOrWhiteSpace(itemMsg))
                    {
                        filterInfo.Message = itemMsg;
                        filterInfo.Error = true;
                        return filterInfo;

                    }
                }
                catch (Exception ex)
                {
                    // Unlike StartItem, only the exception's message is kept, without stack
                    // traces.
                    filterInfo.Message = ex.Message;
                    filterInfo.Error = true;
                }
                return filterInfo;
            });

            //ロード開始元を記録していたコントロールを復帰させる。
            _ExpressionGetter.Enabled = true;

            //終了時。
            reg.ChangeGetter();


            if (Results.Error)
            {
                // An error with an empty message shows no dialog.
                if (!string.IsNullOrEmpty(Results.Message))
                {
                    MessageBox.Show(this, Results.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // The completion notice appears only if the progress form is still open.
                if (reg.Visible)
                {
                    MessageBox.Show(this, "ファイルシステムの更新が完了しました。", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }


        /// <summary>
        /// Writes one row's cells in header order. Values come from filter first, then from cust
        /// when its FillRules returns true, else an empty string. The row is coloured red when cust
        /// is null or FillRules fails.
        /// </summary>
        private void SearchItem(ListViewItem def, SchemaPrinterConsumer cust, Dictionary<string, string> filter)
        {

            // This counts header positions and serves as the SubItems index, so the row needs at
            // least as many subitems as NewInitializer yields headers.
            int result = 0;
            foreach (CollectionAuthenticationDispatcher.ColumnHeaderInfo oriHeader in NewInitializer())
            {
                // Filter keys (filename, filedir, updatetime) override anything cust could provide
                // for the same column.
                if (!filter.TryGetValue(oriHeader.Name, out string val1))
                {
                    if (cust != null)
                    {
                        val1 = cust.FillRules() ? cust.PushAlgo(oriHeader.Name) : null;
                    }
                }


                if (val1 == null)
                {
                    val1 = "";
                }

                // The length is taken before truncation so the comment cell's Tag keeps the full
                // character count.
                int len = val1.Length;
                // For example, a 25-character comment shows its first 20 characters, trimmed,
                // while its Tag stays 25.
                if (oriHeader.Name == "lyrics" || oriHeader.Name == "comment")
                {
                    //1文字だとカラム横幅が縮むので20文字桁切りしておく。
                    if (val1.Length > 20)
                    {
                        val1 = val1.Substring(0, 20).Trim();
                    }
                }

                var cell = def.SubItems[result];
                // Cells are only touched when the text changes. If the text is unchanged, the Tag
                // keeps its previous value.
                if (cell.Text != val1)
                {
                    cell.Text = val1;

                    if (oriHeader.Name == "durationinms")
                    {
                        if (val1 != "")
                        {
                            // This Tag is the value that ManageItem later reads as the duration,
                            // provided it is an int.
                            cell.Tag = cust[oriHeader.Name];
                        }
                    }

                    if (oriHeader.Name == "comment")
                    {
                        cell.Tag = len;//文字数
                    }
                }
                result++;
            }

            // Colours are assigned only when they differ. A readable tag restores the normal text
            // colour, and anything else marks the row red.
            if (cust != null && cust.FillRules())
            {
                if (def.ForeColor == Color.Red) def.ForeColor = SystemColors.WindowText;
            }
            else
            {
                if (def.ForeColor != Color.Red) def.ForeColor = Color.Red;
            }


        }

        /// <summary>
        /// 指定したファイル情報をリストビューのセットする
        /// </summary>
        private void PopItem(ListViewItem info, SchemaPrinterConsumer pred)
        {
            //黒か赤
            SearchItem(info, pred, IncludeItem(new FileInfo(pred.TestAlgo())));
        }

        /// <summary>
        /// リストビューに入れる情報を返す
        /// </summary>
        private Dictionary<string, string> IncludeItem(FileInfo info)
        {
            // The update time is empty for a missing file. In the custom format, "/" becomes the
            // current culture's date separator.
            return new Dictionary<string, string>{
                { "filename",  info.Name },
                { "filedir",  info.DirectoryName },
                { "updatetime",  info.Exists?info.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss"):""}
            };
        }

        /// <summary>
        /// 非同期で曲情報の読み込みを行い、成功した場合は編集画面にセットする
        /// </summary>
        private async void RevertItem(RegistryPool[] reference, MapItemComp caller, bool excludetemp, bool overrideasset2, (string message, bool isCanceled)? prevMsgWrapper = null, bool haveident4 = false)
        {
            // The task processes each entry in turn. It returns the default tuple, whose message
            // is null and whose isCanceled flag is false.
            var Results = await Task.Run(() =>
            {

                foreach (var itemInfo in reference)
                {
                    // The progress form is updated per entry, and its m_ErrorRules flag can end
                    // the loop early.
                    caller.ChangeGetter(itemInfo.TagDecoratorRules);

                    if (caller.m_ErrorRules) return default((string message, bool isCanceled));

                    // For files other than .wav, the target is built from the parent folder plus
                    // the folder's own name. For C:\Music\Album\x.mp3 this gives
                    // C:\Music\Album\x.mp3. For .wav files the source is passed as the target.
                    if (!Path.GetExtension(itemInfo._Ident1).Equals(".wav", StringComparison.OrdinalIgnoreCase))
                    {

                        //親ディレクトリの同名ディレクトリの場所へ移動させる
                        BackupItem(itemInfo._Ident1,
                            Path.Combine(
                                Path.Combine(
                                    new DirectoryInfo(Path.GetDirectoryName(itemInfo._Ident1)).Parent.FullName,
                                    Path.GetFileName(Path.GetDirectoryName(itemInfo._Ident1))),
                                Path.GetFileName(itemInfo._Ident1)));
                    }
                    else
                    {
                        BackupItem(itemInfo._Ident1,
                            itemInfo._Ident1);
                    }


                    // In any-file mode, a file-name candidate is built from three text fields, and
                    // characters not allowed in Windows file names are removed.
                    if (itemInfo.TagDecoratorRules.m_FavRules.IsAnyFileMode())
                    {
                        //曲名も曲の主だとわかる名前にしたいので、以下の条件に当てはまる場合のみ変更します。
                        //除く記号を片っ端から除く。
                        var fileName = ((new Func<string>(() =>
                        {
                            // An empty property20 is filled with property18's text, followed by "
                            // - " and property17's text when property17 is not blank, each passed
                            // through RemoveBrackets.
                            if (String.IsNullOrWhiteSpace(itemInfo.TagDecoratorRules.m_FavRules.property20.Text))
                            {
                                //可能な限り推測して追加する。
                                itemInfo.TagDecoratorRules.m_FavRules.property20.Text = AppUtils.RemoveBrackets(itemInfo.TagDecoratorRules.m_FavRules.property18.Text) + (string.IsNullOrWhiteSpace(itemInfo.TagDecoratorRules.m_FavRules.property17.Text) ? "" : " - " + AppUtils.RemoveBrackets(itemInfo.TagDecoratorRules.m_FavRules.property17.Text));
                            }

                            if (String.IsNullOrWhiteSpace(itemInfo.TagDecoratorRules.m_FavRules.property18.Text))
                            {
                                // When property18 is blank and property20 contains a hyphen with
                                // whitespace on both sides, every hyphen becomes a space. For
                                // example, "A - B" becomes "A   B".
                                if (Regex.IsMatch(itemInfo.TagDecoratorRules.m_FavRules.property20.Text, @"\s+-\s+"))
                                {
                                    itemInfo.TagDecoratorRules.m_FavRules.property20.Text = itemInfo.TagDecoratorRules.m_FavRules.property20.Text.Replace("-", " ");
                                    return itemInfo.TagDecoratorRules.m_FavRules.property20.Text;
                                }
                            }

                            // The space in the template plus the " - " prefix gives "Title  -
                            // Artist" with two spaces, or "Title " with a trailing space when
                            // property17 is blank.
                            return $"{AppUtils.RemoveBrackets(itemInfo.TagDecoratorRules.m_FavRules.property18.Text)} {(string.IsNullOrWhiteSpace(itemInfo.TagDecoratorRules.m_FavRules.property17.Text) ? "" : " - " + AppUtils.RemoveBrackets(itemInfo.TagDecoratorRules.m_FavRules.property17.Text))}";
                        }))()).Where(w => !new char[] { '\\', '/', ':', '*', '?', '\"', '<', '>', '|' }.Contains(w)).ToArray<char>();
                    }

                    // The shared _errRules field is passed by reference, so ExpectItem can change
                    // it across entries.
                    ExpectItem(caller, itemInfo, ref _errRules, excludetemp, overrideasset2);

                }

                if (caller.m_ErrorRules) return default((string message, bool isCanceled));

                return default((string message, bool isCanceled));
            });


            //終了時
            caller.ChangeGetter();


            // A null or empty message, as in the default tuple the task returns, leads to the
            // success branch further down.
            if (!string.IsNullOrEmpty(Results.message))
            {
                if (!Results.isCanceled)
                {
                    if (caller.Visible)
                        MessageBox.Show(this, Results.message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    if (caller.Visible)
                    {
                        //「キャンセルがクリックされました。」

                        string m_Status = @"編集内容が無かったためキャンセルしますか？";
                        // Button2 is the default, so pressing Enter answers No.
                        if (MessageBox.Show(this,
                            m_Status,
                            "",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            // For each selected row, its old duration and size are first
                            // subtracted from the running totals. The tag is then reloaded from
                            // the row's path, and the row is redrawn.
                            if (!haveident4)
                            {

                                foreach (var item in _FacadeGetter.SelectedItems
                                    .OfType<ListViewItem>())
                                {
                                    ManageItem(item, out long dTotal, out long dAnyFileSizeInfo);

                                    // ManageItem's second out value is the size, and the first is
                                    // the duration, so this field loses bytes and
                                    // _ManagerDispatcher loses time.
                                    _SpecificationAuthenticationModel -= dAnyFileSizeInfo;
                                    _ManagerDispatcher -= dTotal;

                                    // A Tag that is not a string gives an empty path.
                                    var item3 = new SchemaPrinterConsumer((item.Tag is string item1) ? item1 : "");

                                    item3.CallRules();
                                    item3.ManageRules();
                                    item3.PopRules();
                                    item3.ForgotRules();

                                    PopItem(item, item3);

                                    CalcRequest(item3);

                                    item3.RateRules(true);
                                }

                                // After every selected row is reloaded, the selection label is
                                // recomputed from scratch.
                                ForgotItem(true);

                            }

                        }
                    }
                }
            }
            else
            {
                if (caller.Visible)
                {
                    //アルバム情報一括変更
                    if (haveident4)
                    {
                        // For batch album edits, the text shown depends on the earlier message. If
                        // no earlier message was passed, control falls through to the generic
                        // notice at the end.
                        if (prevMsgWrapper != null)
                        {
                            // A "no applicable items" result is still reported as a completed
                            // batch change.
                            if (prevMsgWrapper.Value.message.Equals("適用項目がありません。"))
                            {
                                caller.m_SandboxWatcherRules.SigDisplay(OwlManageKit.OneSignal.Information, $"アルバム情報一括変更が完了しました。");
                                return;
                            }
                            else
                            {
                                // With an empty entry array, the user is told no column is being
                                // batch edited, instead of being shown the earlier message.
                                if (reference.Length == 0)
                                {
                                    caller.m_SandboxWatcherRules.SigDisplay(OwlManageKit.OneSignal.Information, @"一括で編集中のカラム情報がありません。");
                                    return;
                                }
                                caller.m_SandboxWatcherRules.SigDisplay(OwlManageKit.OneSignal.Information, prevMsgWrapper.Value.message);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Ordinary saves always end here with a "saved to file" notice.
                        caller.m_SandboxWatcherRules.SigDisplay(OwlManageKit.OneSignal.Information, "編集内容をファイルに保存しました。");
                        return;
                    }

                    if (prevMsgWrapper != null)
                    {
                        caller.m_SandboxWatcherRules.SigDisplay($"{prevMsgWrapper.Value}");
                        return;
                    }

                    // This is only reached for batch edits with no earlier message; it asks the
                    // user to close the detail editor.
                    caller.m_SandboxWatcherRules.SigDisplay("詳細編集画面を閉じてください。");
                }
            }
        }

        /// <summary>
        /// 処理に応じてボタンを有効、無効
        /// </summary>
        private void ValidateRequest(object def, ListViewItemSelectionChangedEventArgs second)
        {
            #region 右下ステータス
            // The rules object carries this form and the selection event args, and its RemoveEvent
            // and DestroyEvent methods are used as callbacks below.
            IndexerRules rules = new IndexerRules();
            rules.errorRules = this;
            rules._ProductRules = second;

            var selected = _FacadeGetter.SelectedItems.Count;
            Action<ListViewItem, Action<string, Dictionary<string, int>, List<(string, bool)>, string>> addfunc = rules.RemoveEvent;

            // There are three cases: exactly one selected row is fully reloaded, more than one
            // updates the totals by the changed row only, and none resets everything.
            if (selected == 1)
            {
                // The timer is stopped while the single row is reloaded. PrintRequest at the end
                // restarts it.
                _ContainerGetter.Stop();
                // Both collections of every value from InstantiateInitializer are emptied before
                // the row's values are counted again.
                ProccesorAlgoBridge.QueryFactory(InstantiateInitializer().Values, v =>
                {
                    v.Item1.Clear();
                    v.Item2.Clear();
                });
                var selectedItem = _FacadeGetter.SelectedItems[0];
                // The using block disposes the tag reader after the row, counts and totals are
                // updated.
                using (var item1 = new SchemaPrinterConsumer(selectedItem.Tag as string))
                {
                    // Tag data is read only when FillRules succeeds. PopItem still runs either
                    // way, so a failed read turns the row red.
                    if (item1.FillRules())
                    {
                        item1.CallRules();
                        item1.ManageRules();
                        item1.PopRules();
                        item1.ForgotRules();


                    }
                    PopItem(selectedItem, item1);

                    // The callback counts each column value. The first occurrence adds the count 1
                    // and a (value, false) entry to the list. For example, "Rock", "Rock" and a
                    // blank give {Rock: 2, "": 1} with two list entries.
                    addfunc(selectedItem, (key, map, list, colVal) =>
                    {
                        //カラム名が取得出来なかった時
                        //どうしていいかわからないので空にする。
                        if (string.IsNullOrWhiteSpace(colVal))
                        {
                            // Blank or null values are counted under the empty string, so they
                            // form one group.
                            colVal = "";
                        }

                        if (map.TryGetValue(colVal, out var lastInfo))
                        {
                            lastInfo = ++lastInfo;
                            map[colVal] = lastInfo;
                        }
                        else
                        {
                            map.Add(colVal, 1);
                            list.Add((colVal, false));
                        }
                    });
                    CalcRequest(item1);
                    item1.RateRules();
                    // Selection totals are rebuilt by walking the current selection, not adjusted
                    // incrementally.
                    ForgotItem(true);
                }
            }
            else if (selected > 0)
            {
                // With several rows selected, only the row that changed in this event is
                // processed.
                var item = rules._ProductRules.Item;
                addfunc(item, rules.DestroyEvent);

                (long cnt, long size) anyFileSumInfo = specificationGetter.Tag is ValueTuple<long, long> item2 ? item2 : (0, 0);
                // Despite the name, the first field holds the total time, matching the (time,
                // size) order ForgotItem stores.
                long cnt = anyFileSumInfo.cnt;
                long size = anyFileSumInfo.size;

                ManageItem(item, out long item4, out long item3);

                //選択時は加算し、選択解除時は減算する。
                if (InvokeMap(rules._ProductRules))
                {
                    // For example, Tag (300000, 5000000) with a deselected row of (200000,
                    // 6000000) gives (100000, -1000000). The clamp below then turns the size into
                    // 0.
                    cnt += item4;
                    size += item3;
                }
                else
                {
                    cnt -= item4;
                    size -= item3;
                }
                // The clamp keeps the totals from going negative when a row's values changed after
                // it was added.
                if (cnt < 0)
                {
                    cnt = 0;
                }
                if (size < 0)
                {
                    size = 0;
                }

                // Only the Tag is updated here; the label text keeps its old value until something
                // reformats it, such as RateItem.
                specificationGetter.Tag = (cnt, size);


            }
            else
            {
                ProccesorAlgoBridge.QueryFactory(InstantiateInitializer().Values, v =>
                {
                    v.Item1.Clear();
                    v.Item2.Clear();
                });

                // The L suffixes make this a (long, long) tuple. Plain zeros would box as (int,
                // int) and fail the pattern checks that read this Tag.
                specificationGetter.Tag = (0L, 0L);
            }

            // The timer restarts after every selection change, including after the stop in the
            // single-row case.
            PrintRequest();
            AwakeRequest();
            #endregion

        }

        /// <summary>
        /// ボタンの活性状態調整
        /// </summary>
        private void AwakeRequest()
        {
            #region 起動時まとめ


            // Enabled states come from two independent checks. Any selection turns on the first
            // group, and exactly one selection turns on the second.
            var selected = _FacadeGetter.SelectedItems.Count;
            if (selected > 0)
            {
                _SpecificationDefinition.Enabled = true;
                composerGetter.Enabled = true;
                _EventGetter.Enabled = true;
                serviceGetter.Enabled = true;
                _BridgeGetter.Enabled = true;

                m_ExceptionGetter.Enabled = true;
                workerGetter.Enabled = true;
                m_TagGetter.Enabled = true;
                utilsGetter.Enabled = true;
                _RuleGetter.Enabled = true;
                _RoleGetter.Enabled = true;
                callbackDefinition.Enabled = true;
                m_WriterGetter.Enabled = true;
                _CallbackGetter.Enabled = true;
                m_CodeGetter.Enabled = true;
                threadGetter.Enabled = true;
                m_TestsGetter.Enabled = true;

                // Some controls are switched through ViewMap instead of their Enabled property.
                ViewMap(_FieldTokenizer, true);

                _InvocationGetter.Enabled = true;
            }
            else
            {
                ViewMap(_SpecificationDefinition, false);
                composerGetter.Enabled = false;
                _EventGetter.Enabled = false;
                serviceGetter.Enabled = false;
                _BridgeGetter.Enabled = false;

                m_ExceptionGetter.Enabled = false;
                workerGetter.Enabled = false;
                m_TagGetter.Enabled = false;
                utilsGetter.Enabled = false;
                _RuleGetter.Enabled = false;
                _RoleGetter.Enabled = false;
                callbackDefinition.Enabled = false;
                m_WriterGetter.Enabled = false;
                _CallbackGetter.Enabled = false;
                m_CodeGetter.Enabled = false;
                ViewMap(threadGetter, false);
                m_TestsGetter.Enabled = false;
                _FieldTokenizer.Enabled = false;
                _InvocationGetter.Enabled = false;
            }

            // Controls that act on a single item are enabled only when exactly one row is
            // selected.
            if (selected == 1)
            {
                //1件選択した場合

                visitorGetter.Enabled = true;
                m_IteratorGetter.Enabled = true;
                _DispatcherGetter.Enabled = true;
                ViewMap(connectionGetter, true);
                ViewMap(structGetter, true);
                _PredicateGetter.Enabled = true;
                ViewMap(mappingGetter, true);
                queueGetter.Enabled = true;
                _DescriptorGetter.Enabled = true;
                m_ExporterGetter.Enabled = true;
                m_InterceptorTokenizer.Enabled = true;

                tagTokenizer.Enabled = true;
                _CollectionGetter.Enabled = true;
                singletonGetter.Enabled = true;
                m_ConfigurationGetter.Enabled = true;

                filterGetter.Enabled = true;
            }
            else
            {
                //複数選択した場合または、未選択の場合
                //未選択の場合はすべて非表示のままにしておいて問題ない。

                visitorGetter.Enabled = false;
                m_IteratorGetter.Enabled = false;
                _DispatcherGetter.Enabled = false;
                ViewMap(connectionGetter, false);
                structGetter.Enabled = false;
                _PredicateGetter.Enabled = false;
                mappingGetter.Enabled = false;
                queueGetter.Enabled = false;
                _DescriptorGetter.Enabled = false;
                m_ExporterGetter.Enabled = false;
                m_InterceptorTokenizer.Enabled = false;

                tagTokenizer.Enabled = false;
                _CollectionGetter.Enabled = false;
                singletonGetter.Enabled = false;
                m_ConfigurationGetter.Enabled = false;

                filterGetter.Enabled = false;

            }

            // These two controls ignore the selection; their state follows
            // CandidatePrinter.LoginTokenizer alone.
            _WatcherGetter.Enabled = CandidatePrinter.LoginTokenizer();
            helperGetter.Enabled = _WatcherGetter.Enabled;
            #endregion
        }

        /// <summary>
        /// タイマー再開
        /// </summary>
        private void PrintRequest()
        {
            //タイマー再開
            //数値変更時は直ちに反映させるため新たな処理を開始する
            if (!_ContainerGetter.Enabled)
                _ContainerGetter.Start();

        }

    }

}
