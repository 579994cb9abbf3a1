/*
 * Event handlers of a Windows Forms window that confirm a batch action over the selected list
 * items, run the work on a pool thread, and report the outcome. Most handlers build a confirmation
 * text from a resource format string plus RateRequest's list of selected names, and ask
 * ValueItemComp.ViewAuthentication. They then create a MapItemComp progress form from AwakePool()
 * and start an async void worker. Each worker awaits Task.Run, then uses Invoke to close the
 * progress form with LittleFilter and show a BetterMessageBox. The other handlers rewrite the
 * combo boxes returned by CalculateInitializer, or forward a menu item's Tag as a SOURCE value.
 */
using Fkosoft.FontAwesome;
using MusicTag.Bridges;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTag.Maps;
using MusicTag.Models;
using MusicTag.Tags;
using MusicTagWinApp;
using MusicTagWinApp.ExBackgroundWorker;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Token;
using MusicTagWinApp.Web;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        /// <summary>
        /// Checks two queues in a fixed order: entries from CandidatePrinter.StartTokenizer() are
        /// offered first (handled by CallRequest), and RateTokenizer only when the first is empty
        /// (handled by SearchRequest). Each branch returns whether the user accepts or declines.
        /// _WatcherGetter and helperGetter are disabled here only when both queues are empty.
        /// </summary>
        private void LogoutRequest(object res, EventArgs counter)
        {
            if (CandidatePrinter.StartTokenizer().Any())
            {
                // The queue's count fills the {0} placeholder of the resource format string, and
                // the tokenizer's text follows after a newline.
                if (ValueItemComp.ViewAuthentication(string.Format(MusicTagWinApp.Properties.Resources.AddBridge()
                    + "\n" + CandidatePrinter.LogoutTokenizer(), CandidatePrinter.StartTokenizer().Count)))
                {
                    // CallRequest is async void, so ChangeGetter runs as soon as the worker
                    // reaches its first await, not after the work completes.
                    MapItemComp frm = new MapItemComp(AwakePool());
                    CallRequest(frm);
                    frm.ChangeGetter();
                }

                return;
            }
            else if (CandidatePrinter.RateTokenizer.Any())
            {
                if (ValueItemComp.ViewAuthentication(string.Format(RunMap()
                    + "\n" + CandidatePrinter.ComputeTokenizer(), CandidatePrinter.RateTokenizer.Count)))
                {
                    MapItemComp frm = new MapItemComp(AwakePool());
                    SearchRequest(frm);
                    frm.ChangeGetter();
                }

                return;
            }

            _WatcherGetter.Enabled = false;
            helperGetter.Enabled = false;
        }

        /// <summary>
        /// These five menu handlers differ only in the resource key. IncludeRequest uses that key
        /// both to label the confirmation and as the "lyrics_handle" value passed to ForgotRequest.
        /// </summary>
        private void InstantiateRequest(object var1, EventArgs cfg)
        {
            IncludeRequest("menuStrip1.Batch.ReformatTimetag");
        }

        private void ComputeRequest(object info, EventArgs pol)
        {
            IncludeRequest("menuStrip1.Batch.RemoveTimetag");
        }

        private void AddRequest(object spec, EventArgs pol)
        {
            IncludeRequest("menuStrip1.Batch.DeleteLinesOfBlankText");
        }

        private void StartRequest(object v, EventArgs counter)
        {
            IncludeRequest("menuStrip1.Batch.DeleteHeadTags");
        }

        private void DeleteRequest(object info, EventArgs second)
        {
            IncludeRequest("menuStrip1.Batch.ImportLrcFile");
        }

        /// <summary>
        /// Confirms against the selected count, gathers the records with ConnectItem, and lets
        /// RunItem decide the flag passed to PopRequest. A null from RunItem means the user backed
        /// out, so no progress form is created.
        /// </summary>
        private void FillRequest(object init, EventArgs cfg)
        {
            if (!ValueItemComp.ViewAuthentication(string.Format(MusicTagWinApp.Properties.Resources.UpdateBridge()
                + "\n" + RateRequest(), _FacadeGetter.SelectedItems.Count)))
            {
                return;
            }

            var infos = ConnectItem();
            bool? needUpdatePictureResolotionTask = RunItem(infos);
            if (needUpdatePictureResolotionTask == null)
            {
                return;
            }
            bool needUpdatePictureResolotion = (bool)needUpdatePictureResolotionTask;

            MapItemComp frm = new MapItemComp(AwakePool());
            PopRequest(infos, frm, needUpdatePictureResolotion);
            frm.ChangeGetter();
        }

        /// <summary>
        /// Lists at most ten selected names, each followed by "\n". With 12 selected, the check
        /// runs before each append, so the eleventh item appends "..." and stops. With exactly 10
        /// selected, no ellipsis is added, and with none the result is an empty string.
        /// </summary>
        private string RateRequest()
        {
            StringBuilder sb = new StringBuilder();
            int count = 0;
            foreach (ListViewItem item in _FacadeGetter.SelectedItems)
            {
                if (count >= 10)
                {
                    sb.Append("...");
                    break;
                }
                sb.Append(item.Text + "\n");

                count++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Runs Convert on a pool thread; its return value is the number of items it changed.
        /// </summary>
        private async void ManageRequest(
            (string rightProp, string leftProp, int count)[] itemInfos,
            MapItemComp frmProgress,
            bool isChs2Cht)
        {
            var result = await Task.Run<int>(() =>
            {
                return Convert(itemInfos, frmProgress, isChs2Cht);
            });

            Invoke(new Action(() =>
            {
                frmProgress.LittleFilter();

                int updateCount = result;
                // Reports both the total requested (itemInfos.Length) and the number changed. For
                // example, 5 requested and 3 changed formats as (5, 3), while a result of 0
                // switches to the NoSongsWereTranslated text.
                string message = updateCount > 0 ? string.Format(MusicTagWinApp.Properties.Resources.Success_Translate(), itemInfos.Length, updateCount)
                    : MusicTagWinApp.Properties.Resources.NoSongsWereTranslated();
                BetterMessageBox.ShowInfo(ValueItemComp.AQUA_COLOR, message);
            }));
        }

        /// <summary>
        /// Builds a TupleCollectionsReader with KeyMap from the records, four id values read
        /// through ValueItemComp.GetConfigValue, the progress form, the options in role and the two
        /// flags. Its result is then fed to up to four parallel filter tasks.
        /// </summary>
        private async void ForgotRequest(
            RegistryPool[] key,
            MapItemComp reg,
            Dictionary<string, object> role,
            bool readdef2,
            bool wanttask3 = false)
        {
            Task<TupleCollectionsReader> mTask = Task.Run(() =>
            {
                return KeyMap(key,
                           ValueItemComp.GetConfigValue(ValueItemComp.DefaultValue.netease.id),
                           ValueItemComp.GetConfigValue(ValueItemComp.DefaultValue.qqmusic.id),
                           ValueItemComp.GetConfigValue(ValueItemComp.DefaultValue.cloudmusic.id),
                           ValueItemComp.GetConfigValue(ValueItemComp.DefaultValue.xiami.id),
                           reg, role, readdef2, wanttask3);
            });

            // The array holds exactly the one awaited result, so the block below runs whenever
            // KeyMap returns without throwing.
            TupleCollectionsReader[] taskResult = { await mTask };

            if (taskResult.Count() > 0)
            {
                TupleCollectionsReader updateTableTask = taskResult[0];
                var handlers = new List<Task>();
                // Each non-empty pool adds two tasks that run concurrently over the same pool, the
                // same updateTableTask and MapFilter().pagesource. With both pools empty the list
                // stays empty and WhenAll completes at once.
                if (Watcher.pool.Count > 0)
                {
                    handlers.Add(Task.Run(() =>
                    {
                        DownloadFilter(Watcher.pool, updateTableTask, MapFilter().pagesource);
                    }));
                    handlers.Add(Task.Run(() =>
                    {
                        UploadFilter(Watcher.pool, updateTableTask, MapFilter().pagesource);
                    }));
                }
                if (Helper.pool.Count > 0)
                {
                    handlers.Add(Task.Run(() =>
                    {
                        RuntimeFilter(Helper.pool, updateTableTask, MapFilter().pagesource);
                    }));
                    handlers.Add(Task.Run(() =>
                    {
                        UsageFilter(Helper.pool, updateTableTask, MapFilter().pagesource);
                    }));
                }

                await Task.WhenAll(handlers);

                // Success_Translate() is shown here without format arguments, unlike its use in
                // ManageRequest.
                Invoke(new Action(() =>
                {
                    reg.LittleFilter();
                    BetterMessageBox.ShowInfo(ValueItemComp.AQUA_COLOR, MusicTagWinApp.Properties.Resources.Success_Translate());

                }));
            }
        }

        /// <summary>
        /// Validates the entries in PoolMap.ValidTokens with ValueMap and NormalizerFilter(),
        /// getting success and failure lists. With any successes, it disables the two controls,
        /// passes the selected names and the failures to CompareRequest, and sends the successes to
        /// UploadHandler.
        /// </summary>
        private async void CallRequest(MapItemComp key)
        {
            ConnectionOp<ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, long?>>>>>>>>, List<DownloadFilter>> idListTask = await Task.Run<ConnectionOp<ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, long?>>>>>>>>, List<DownloadFilter>>>(() =>
            {
                return ValueMap(PoolMap.ValidTokens, NormalizerFilter());
            });

            if (idListTask.success.Count > 0)
            {
                _WatcherGetter.Enabled = false;
                helperGetter.Enabled = false;
                string nf = RateRequest();
                List<DownloadFilter> nameFailPage = idListTask.failure;
                CompareRequest(nf, nameFailPage);
                UploadHandler(PoolMap.ValidTokens, idListTask.success);
            }
            Invoke(new Action(() =>
            {
                // The progress form is closed here only when nothing succeeded. The count dialog
                // below is shown in both cases.
                if (idListTask.success.Count <= 0)
                {
                    key.LittleFilter();
                    BetterMessageBox.ShowInfo(ValueItemComp.AQUA_COLOR, MusicTagWinApp.Properties.Resources.AllConversionsAreUpToDate());
                }

                // Empty unless _ImporterAlgo.ExpirePool.IsClosed. In that case the localized
                // "Rule_InValidCookie" text is wrapped in full-width parentheses and inserted
                // before the newline of the message.
                string invalidCookie = _ImporterAlgo.ExpirePool.IsClosed ? "（" + _ImporterAlgo._StateObserverAlgo.GetString("Rule_InValidCookie") + "）" : "";
                if (BetterMessageBox.ShowInfo(ValueItemComp.AQUA_COLOR,
                    string.Format(MusicTagWinApp.Properties.Resources.UploadBridge() + invalidCookie + "\n" + RateRequest(), idListTask.success.Count))
                    == DialogResult.OK)
                {
                }
            }));
        }

        /// <summary>
        /// Follows the same flow as CallRequest, but over PoolMap.RateTokenizer.
        /// </summary>
        private async void SearchRequest(MapItemComp info)
        {
            ConnectionOp<ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, long?>>>>>>>>, List<DownloadFilter>> idListTask = await Task.Run<ConnectionOp<ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, long?>>>>>>>>, List<DownloadFilter>>>(() =>
            {
                return ValueMap(PoolMap.RateTokenizer, NormalizerFilter());
            });
            if (idListTask.success.Count > 0)
            {
                _WatcherGetter.Enabled = false;
                helperGetter.Enabled = false;
                string nf = RateRequest();
                List<DownloadFilter> nameFailPage = idListTask.failure;
                CompareRequest(nf, nameFailPage);
                UploadHandler(PoolMap.RateTokenizer, idListTask.success);
            }
            Invoke(new Action(() =>
            {
                if (idListTask.success.Count <= 0)
                {
                    info.LittleFilter();
                    BetterMessageBox.ShowInfo(ValueItemComp.AQUA_COLOR, MusicTagWinApp.Properties.Resources.AllConversionsAreUpToDate());
                }
                string invalidCookie = _ImporterAlgo.ExpirePool.IsClosed ? "（" + _ImporterAlgo._StateObserverAlgo.GetString("Rule_InValidCookie") + "）" : "";
                if (BetterMessageBox.ShowInfo(ValueItemComp.AQUA_COLOR, string.Format(MusicTagWinApp.Properties.Resources.UploadBridge() + invalidCookie + "\n" + RateRequest(), idListTask.success.Count))
                    == DialogResult.OK)
                {
                }
            }));
        }

        /// <summary>
        /// Matches records that hold song ids against the ids ValueMap returns, grouped by each
        /// record's leftProp. The "Menu_File" label is folded into "Menu_FileSchemaNow" so both
        /// labels form one group. It then asks whether to update the matched songs.
        /// </summary>
        private async void PopRequest(RegistryPool[] first, MapItemComp connection, bool isfilter)
        {
            Dictionary<long?, DownloadFilter> idAll = null;
            await Task.Run(() =>
            {
                idAll = ValueMap(first);
            });

            Dictionary<string, HashSet<long>> invenNeedUpdateMap = new Dictionary<string, HashSet<long>>();
            // The loop runs once per record rather than once per distinct label, so a label shared
            // by three records is processed three times. Repeats are harmless because the ids are
            // merged into a HashSet with UnionWith.
            foreach (string i in first.Select(
                record =>
                record.leftProp is var leftProp && leftProp.Equals(_ImporterAlgo._StateObserverAlgo.GetString("Menu_File"), StringComparison.Ordinal) ? this._ImporterAlgo._StateObserverAlgo.GetString("Menu_FileSchemaNow") : leftProp))
            {
                List<RegistryPool> list = new List<RegistryPool>();
                foreach (RegistryPool r in first.Where((record) => Equals(i, (record.leftProp is var recordLeftProp && recordLeftProp.Equals(_ImporterAlgo._StateObserverAlgo.GetString("Menu_File"), StringComparison.Ordinal) ? _ImporterAlgo._StateObserverAlgo.GetString("Menu_FileSchemaNow") : recordLeftProp))))
                {
                    list.Add(r);
                }

                // Only records whose rightProp equals the "Request_SongID" string take part. The
                // compared text is modifyLyrics when Chs2Cht or Cht2Chs is set, otherwise
                // modifiedTextProp, trimmed in both cases. An entry with a null songid compares as
                // "-1".
                var idQuery =
                    from record in list
                    where record.rightProp is var rightProp && rightProp.Equals(_ImporterAlgo._StateObserverAlgo.GetString("Request_SongID"), StringComparison.Ordinal)
                    from id in idAll
                    where (record.Chs2Cht || record.Cht2Chs ? record.modifyLyrics.Trim() : record.modifiedTextProp.Trim())
                    .Equals(id.Value is var song && song.songid != null ? id.Value.songid + string.Empty : "-1")
                    select id.Value.songid;
                // Ordering by a constant key keeps the original order, since OrderBy is a stable
                // sort. Distinct then drops repeated ids.
                var inven = idQuery.OrderBy((_) =>
                {
                    return true;
                }).Distinct();

                Debug.WriteLine(string.Format("inven = {0}", inven));
                if (inven.Count() > 0)
                {
                    if (!invenNeedUpdateMap.ContainsKey(i))
                    {
                        invenNeedUpdateMap[i] = new HashSet<long>();
                    }
                    var idSet = new HashSet<long>(inven);
                    invenNeedUpdateMap[i].UnionWith(idSet);
                }
            }

            // Reached when no group matched any id, so the run ends with the up-to-date message.
            if (invenNeedUpdateMap.Count <= 0)
            {
                Invoke(new Action(() =>
                {
                    connection.LittleFilter();
                    BetterMessageBox.ShowInfo(ValueItemComp.AQUA_COLOR, MusicTagWinApp.Properties.Resources.AllConversionsAreUpToDate());
                }));
                return;
            }

            var matchResultList = new List<KeyValuePair<long, DownloadFilter>>();
            // Ids are flattened from every group, so an id found under two labels is added twice.
            foreach (long? val in invenNeedUpdateMap.SelectMany(x => x.Value))
            {
                if (idAll.ContainsKey(val))
                {
                    matchResultList.Add(new KeyValuePair<long, DownloadFilter>(val ?? -1, idAll[val]));
                }
            }

            Invoke(new Action(() =>
            {
                connection.LittleFilter();
                // The {0} placeholder receives the number of matched pairs. Only OK passes them on
                // to RevertRequest with the same progress form.
                if (BetterMessageBox.ShowInfo(ValueItemComp.AQUA_COLOR, string.Format(MusicTagWinApp.Properties.Resources.UpdateBridge() + "\n" + RateRequest(), matchResultList.Count)) == DialogResult.OK)
                {
                    RevertRequest(matchResultList.ToArray(), connection);
                }
            }));
        }

        /// <summary>
        /// Does nothing when no row is selected. Otherwise it confirms with the localized name of
        /// ident, then starts ForgotRequest with ident stored under "lyrics_handle".
        /// </summary>
        private void IncludeRequest(string ident)
        {
            int selectcnt = _FacadeGetter.SelectedItems.Count;

            if (selectcnt > 0)
            {
                if (!ValueItemComp.ViewAuthentication(string.Format(MusicTagWinApp.Properties.Resources.LoginBridge()
                    + "(" + _DatabaseDefinition.GetString(ident) + ")\n" + RateRequest(), selectcnt)))
                {
                    return;
                }

                MapItemComp frm = new MapItemComp(AwakePool());

                Dictionary<string, object> valueMap = new Dictionary<string, object>
                {
                    { "lyrics_handle", ident }
                };

                var infos = ConnectItem();
                bool? needUpdatePictureResolotionTask = RunItem(infos);

                // A null from RunItem aborts after confirmation. The MapItemComp created above is
                // then simply dropped.
                if (needUpdatePictureResolotionTask == null)
                {
                    return;
                }

                bool needUpdatePictureResolotion = (bool)needUpdatePictureResolotionTask;

                // ForgotRequest is async void, so DestroyMap(frm) runs as soon as the worker
                // reaches its first await, while the batch is still in progress.
                ForgotRequest(infos, frm, valueMap, needUpdatePictureResolotion);

                DestroyMap(frm);

                return;
            }

        }

        /// <summary>
        /// Awaits SavePage for one record at a time in array order, so saves never overlap. The
        /// success message appears only after the last one completes.
        /// </summary>
        private async void RevertRequest(RegistryPool[] init, MapItemComp cfg)
        {
            var idInvenProcess = init;

            foreach (RegistryPool idInven in idInvenProcess)
            {
                await SavePage(idInven, cfg);
            }
            Invoke(new Action(() =>
            {
                cfg.LittleFilter();
                BetterMessageBox.ShowInfo(ValueItemComp.AQUA_COLOR, MusicTagWinApp.Properties.Resources.Success_Update());
            }));
        }

        /// <summary>
        /// Turns each record into a SongFilter, checks the ids with PageMap on a pool thread, and
        /// clears modifyLyricsProp on every record reported as failed.
        /// </summary>
        private async void ValidateInitializer(RegistryPool[] task, MapItemComp connection)
        {
            var songInfos = task.Select(x => (songId: x.modifyLyrics, songName: x.modifiedTextProp, index: x.index)).ToArray();

            await Task.Run(() =>
            {
                SongFilter[] songs = songInfos.Select(
                    x => new SongFilter()
                    {
                        id = long.TryParse(x.songId + "", out long songIdVal) ? songIdVal : (long?)null,
                        name = x.songName,
                        index = x.index,
                    }).ToArray();

                ConnectionOp<ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, ConnectionFilter<SongFilter, SongFilter<SongFilter.Entry, long?>>>>>>>>, List<DownloadFilter>> invalidSongIDsResult
                        = PageMap(songs);

                foreach (DownloadFilter invalidSong in invalidSongIDsResult.failure)
                {
                    invalidSong.modifyLyricsProp = "";
                }
            });
        }

        /// <summary>
        /// Awaits LV1(true) first, because its count sizes the progress step and fills the
        /// CheckingIDsProgress text. Then it resolves song data for the records with XEntry on a
        /// pool thread.
        /// </summary>
        private async void AwakeInitializer(RegistryPool[] config, MapItemComp selection)
        {
            var pendingConvertTasks = await LV1(true);

            var songInfos = config.Select(x => (songId: x.modifyLyrics, songName: x.modifiedTextProp, index: x.index)).ToArray();

            Dictionary<long, JObject> idItemMap = null;
            await Task.Run(() =>
            {
                SongFilter[] songs = songInfos.Select(
                    x => new SongFilter()
                    {
                        id = long.TryParse(x.songId + "", out long songIdVal) ? songIdVal : (long?)null,
                        name = x.songName,
                        index = x.index,
                    }).ToArray();

                // ToDictionary throws ArgumentException if two successful entries share the same
                // id.
                idItemMap = (XEntry(songs, GenericEntry(), selection.DefineFilter(pendingConvertTasks.Count(), string.Format(MusicTagWinApp.Properties.Resources.CheckingIDsProgress(), pendingConvertTasks.Count()))))
                    .success.ToDictionary(r => r.id, r => r.song_data);
            });

            Invoke(new Action(() =>
            {
                selection.LittleFilter();
            }));
        }

        /// <summary>
        /// Edits one field. The clicked button's Tag names the key of a combo box in
        /// CalculateInitializer(), and RegistryPrinter is opened with that key and its current
        /// text. It does nothing if _ClassDefinition is null or FillRules() returns false.
        /// </summary>
        private void PrintInitializer(object task, EventArgs map)
        {
            if (_ClassDefinition == null) return;

            if (!_ClassDefinition.FillRules()) { return; }

            // The cast throws if the sender is not a Button or its Tag is not a string.
            string key = (string)((Button)task).Tag;

            RegistryPrinter format = new RegistryPrinter();
            format.CompareFactory(_ClassDefinition);
            format.PatchFactory(new[] { key });
            format.GetFactory(new[] { CalculateInitializer()[key].Text });
            if (format.ShowDialog() == DialogResult.OK)
            {
                // FindFactory() selects the rule from PredicateFactory.FillAlgo(), and AwakeAlgo
                // applies it to the field's current text.
                CalculateInitializer()[key].Text = _ClassDefinition.AwakeAlgo(key, PredicateFactory.FillAlgo()[format.FindFactory()], CalculateInitializer()[key].Text);
            }
        }

        /// <summary>
        /// Runs the same rule dialog as PrintInitializer, but over ten fixed tag keys at once. The
        /// initial values come from CancelInitializer, and the one chosen rule is applied to every
        /// key in order.
        /// </summary>
        private void SortInitializer(object setup, EventArgs cfg)
        {
            if (_ClassDefinition == null) return;

            if (!_ClassDefinition.FillRules()) { return; }

            string[] reqWebCoverItemMapKeys = { "title", "artist", "album", "year", "genre", "albumartist", "composer", "lyricist", "comment", "lyrics" };

            RegistryPrinter format = new RegistryPrinter();
            format.CompareFactory(_ClassDefinition);
            format.PatchFactory(reqWebCoverItemMapKeys);
            format.GetFactory(reqWebCoverItemMapKeys.Select(CancelInitializer).ToArray());
            if (format.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < reqWebCoverItemMapKeys.Length; i++)
                {
                    string key = reqWebCoverItemMapKeys[i];
                    CalculateInitializer()[key].Text = _ClassDefinition.AwakeAlgo(key, PredicateFactory.FillAlgo()[format.FindFactory()], CalculateInitializer()[key].Text);
                }
            }
        }

        private void ListInitializer(object i, EventArgs connection)
        {
            // Replaces every combo box's text with the result of ValInitializer.TrimStub(). The
            // foreach cast throws if any value is not a ComboBox.
            foreach (ComboBox lvRenameMatch in CalculateInitializer().Values)
            {
                lvRenameMatch.Text = ValInitializer.TrimStub().InvokeStub(lvRenameMatch.Text);
            }
        }

        private void DisableInitializer(object instance, EventArgs ivk)
        {
            // Applies the same per-field rewrite with ValInitializer.AssetStub() instead.
            foreach (ComboBox lvRenameMatch in CalculateInitializer().Values)
            {
                lvRenameMatch.Text = ValInitializer.AssetStub().InvokeStub(lvRenameMatch.Text);
            }
        }

        /// <summary>
        /// Lets the user pick an entry from _ClassDefinition.TestAlgo(). On OK it wraps the pick
        /// and this form in a SchemaAlgo, and runs RemoveWriter over
        /// CandidatePrinter.m_ServicePrinter through ProccesorAlgoBridge.QueryFactory.
        /// </summary>
        private void ExcludeInitializer(object spec, EventArgs ord)
        {
            if (_ClassDefinition == null) return;

            CustomerPrinter format = new CustomerPrinter();
            format.DisableTokenizer(_ClassDefinition.TestAlgo());
            if (format.ShowDialog() != DialogResult.OK) { return; }

            SchemaAlgo structure = new SchemaAlgo();
            structure._ImporterAlgo = this;
            structure.recordAlgo = format.PostTokenizer();
            ProccesorAlgoBridge.QueryFactory<string>(CandidatePrinter.m_ServicePrinter, structure.RemoveWriter);
        }

        /// <summary>
        /// Reads a SOURCE value from the Tag of a ToolStripMenuItem sender. Any other sender, or a
        /// null Tag, passes null to MapRequest. A Tag of another type makes the cast throw.
        /// </summary>
        private void PostInitializer(object value, EventArgs selection)
        {
            object key = null;
            if (value is ToolStripMenuItem)
                key = ((ToolStripMenuItem)value).Tag;
            if (key != null)
            {
                MapRequest((SOURCE)key);
            }
            else
            {
                MapRequest(null);
            }
        }

        /// <summary>
        /// Uses the same Tag-to-SOURCE dispatch, targeting ViewRequest.
        /// </summary>
        private void PushInitializer(object instance, EventArgs cfg)
        {
            object key = null;
            if (instance is ToolStripMenuItem)
                key = ((ToolStripMenuItem)instance).Tag;
            if (key != null)
            {
                ViewRequest((SOURCE)key);
            }
            else
            {
                ViewRequest(null);
            }
        }

        /// <summary>
        /// Uses the same Tag-to-SOURCE dispatch, targeting CancelRequest.
        /// </summary>
        private void CalcInitializer(object task, EventArgs counter)
        {
            object key = null;
            if (task is ToolStripMenuItem)
                key = ((ToolStripMenuItem)task).Tag;
            if (key != null)
            {
                CancelRequest((SOURCE)key);
            }
            else
            {
                CancelRequest(null);
            }
        }
    }
}
