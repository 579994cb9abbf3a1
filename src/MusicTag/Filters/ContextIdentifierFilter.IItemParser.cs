/*
 * Keeps a file list view's summary labels, row cells, picture area and control states in step with
 * the selection and a text filter. Each row's cells come from a StructCustomer opened on the path
 * in the item's Tag, plus facts read from disk. Totals of duration and file size are cached as
 * tuples in the Tag of two labels, so a selection change can adjust them without a rescan.
 * CustomizeTemplate, CalcTemplate and OrderTemplate arm m_DescriptorSetter, _RegSetter and
 * visitorSetter. The (object, EventArgs) handlers do the work and stop the same member. Update
 * jobs are queued on m_RuleSetter.JobFactory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MusicTag.Daos;
using MusicTag.Factories;
using MusicTag.Parsers;
using MusicTag.Producers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Queues;

namespace MusicTag.Filters
{
    internal partial class ContextIdentifierFilter
    {
        #region Functions

        /// <summary>
        /// Rebuilds both summary labels from the (duration, size) tuples that CreateTemplate and
        /// ComputeTemplate cache in their Tag, paired with the live item counts; a Tag that is not
        /// such a tuple counts as (0, 0). No rows are rescanned here.
        /// </summary>
        void NewTemplate()
        {
            var lv_Counts = m_ConsumerSetter.Tag is ValueTuple<long, long> lv_Selected ? lv_Selected : (0L, 0L);
            var lv_Sizes = _GlobalSetter.Tag is ValueTuple<long, long> lv_Total ? lv_Total : (0L, 0L);
            m_ConsumerSetter.Text = $"{initializerSetter.SelectedItems.Count} ({StructCustomer.NewIdentifier(lv_Counts.Item1)} | {ErrorService.ViewIdentifier(lv_Counts.Item2)})";
            _GlobalSetter.Text = $"{initializerSetter.Items.Count} ({StructCustomer.NewIdentifier(lv_Sizes.Item1)} | {ErrorService.ViewIdentifier(lv_Sizes.Item2)})";
        }

        /// <summary>
        /// Returns one row's share of the totals. caller gets the int duration that
        /// ValidateTemplate stored in the durationinms cell's Tag, or 0 when there is none. comp
        /// gets the length of the file at the path in the item's Tag, or 0 when the file no longer
        /// exists. The Tag must hold a path string, because FileInfo rejects null.
        /// </summary>
        void InsertTemplate(ListViewItem def, out long caller, out long comp)
        {
            var lv_Index = initializerSetter.Columns["durationinms"].Index;
            var lv_File = new FileInfo(def.Tag as string);
            comp = lv_File.Exists ? lv_File.Length : 0L;
            caller = def.SubItems[lv_Index].Tag is int lv_Duration ? lv_Duration : 0;
        }

        /// <summary>
        /// When assetstop is true, only the selected rows are recounted and the overall label is
        /// left as it is. When false, one pass over every row sums the totals and the selected
        /// subset together. Example: row A (3000 ms, 1 MB, selected) and row B (2000 ms, 2 MB) give
        /// overall (5000, 3 MB) and selection (3000, 1 MB).
        /// </summary>
        void CreateTemplate(bool assetstop)
        {
            long total_count = 0, total_size = 0, sel_count = 0, sel_size = 0;

            if (assetstop)
            {
                foreach (ListViewItem lv_Item in initializerSetter.SelectedItems)
                {
                    InsertTemplate(lv_Item, out var lv_Count, out var lv_Size);
                    sel_size += lv_Size;
                    sel_count += lv_Count;
                }
            }
            else
            {
                foreach (ListViewItem lv_Item in initializerSetter.Items)
                {
                    InsertTemplate(lv_Item, out var lv_Count, out var lv_Size);
                    total_size += lv_Size;
                    total_count += lv_Count;

                    if (lv_Item.Selected)
                    {
                        sel_size += lv_Size;
                        sel_count += lv_Count;
                    }
                }

                _GlobalSetter.Text = $"{initializerSetter.Items.Count} ({StructCustomer.NewIdentifier(total_count)} | {ErrorService.ViewIdentifier(total_size)})";
                // Cached so that NewTemplate can redraw this label without rescanning.
                _GlobalSetter.Tag = (total_count, total_size);
            }

            m_ConsumerSetter.Text = $"{initializerSetter.SelectedItems.Count} ({StructCustomer.NewIdentifier(sel_count)} | {ErrorService.ViewIdentifier(sel_size)})";
            // ComputeTemplate later adjusts this tuple one row at a time, so it has to match the
            // current selection.
            m_ConsumerSetter.Tag = (sel_count, sel_size);
        }

        /// <summary>
        /// Queues one update per processed item that stamps updatetime and sets hasdata. The
        /// timestamp and the column list are built once, before the job runs, so every queued entry
        /// shares the same list instance and the same time. Because the method is async void,
        /// callers cannot wait for it to finish.
        /// </summary>
        async void EnableTemplate(List<string> config, ResolverPredicateProducer ord)
        {
            var lv_Time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            var lv_Record = MainTagFactory.CreateResolved();
            var lv_NeedUpdate = new List<MainTagDao.UpdateColumnInfo> { lv_Record.CreateUpdateColumnInfo("updatetime", lv_Time), lv_Record.CreateUpdateColumnInfo("hasdata", App.True) };

            await DoJobAsync(config, item =>
            {
                // When m_RuleSetter is null, nothing is queued, but DoJobAsync still runs over
                // config.
                m_RuleSetter?.JobFactory.Append(new KeyValuePair<lib_Item.MainTag, List<MainTagDao.UpdateColumnInfo>>(item.Item1, lv_NeedUpdate));
            });
        }

        /// <summary>
        /// Writes one value per column from QueryError() into the cell at the same position, so the
        /// order of those columns must match the item's SubItems order. A value in role takes
        /// precedence over the parsed file. caller is consulted only when role lacks the column and
        /// caller parsed successfully.
        /// </summary>
        void ValidateTemplate(ListViewItem asset, StructCustomer caller, Dictionary<string, string> role)
        {
            var lv_Index = 0;

            foreach (var lv_Column in QueryError())
            {
                if (!role.TryGetValue(lv_Column.Name, out var lv_ColVal) && caller?.PublishParser() == true)
                {
                    lv_ColVal = caller.DefineIdentifier(lv_Column.Name);
                }

                // A missing value becomes empty text, so the comparison below clears stale cell
                // text instead of keeping it.
                lv_ColVal = lv_ColVal ?? string.Empty;

                if (lv_Column.Name == "lyrics" || lv_Column.Name == "comment")
                {
                    // Long lyrics and comments are shortened for display: a 30-character comment
                    // keeps its first 20 characters, and Trim can shorten it further if those end
                    // in spaces.
                    if (lv_ColVal.Length > 20)
                    {
                        lv_ColVal = lv_ColVal.Substring(0, 20).Trim();
                    }
                }

                var lv_SubItem = asset.SubItems[lv_Index];

                // A cell is written only when its text actually differs from the new value.
                if (lv_SubItem.Text != lv_ColVal)
                {
                    lv_SubItem.Text = lv_ColVal;

                    // The durationinms cell's Tag holds the raw value that InsertTemplate sums. It
                    // is refreshed only together with a changed, non-empty text.
                    if (lv_Column.Name == "durationinms" && lv_ColVal != string.Empty)
                    {
                        lv_SubItem.Tag = caller[lv_Column.Name];
                    }
                }

                lv_Index++;
            }

            // A row whose file did not parse, or that has no caller, is drawn red, and a
            // successful parse restores the normal text color. Each branch checks the current
            // color first, so an unchanged color is not reassigned.
            if (caller?.PublishParser() == true)
            {
                if (asset.ForeColor == Color.Red)
                {
                    asset.ForeColor = SystemColors.WindowText;
                }
            }
            else if (asset.ForeColor != Color.Red)
            {
                asset.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Disk facts for the path from PrintIdentifier are passed as role, so filename, filedir
        /// and updatetime come from the file system rather than from the parsed tags.
        /// </summary>
        void DestroyTemplate(ListViewItem listItem, StructCustomer pol)
        {
            ValidateTemplate(listItem, pol, ConnectTemplate(new FileInfo(pol.PrintIdentifier())));
        }

        /// <summary>
        /// The name and directory are taken from the path even when the file is missing; only
        /// updatetime needs the file and is empty otherwise. A null DirectoryName, as for a root
        /// path, becomes empty text in ValidateTemplate.
        /// </summary>
        Dictionary<string, string> ConnectTemplate(FileInfo last)
        {
            if (last.Exists)
            {
                return new Dictionary<string, string> { { "filename", last.Name }, { "filedir", last.DirectoryName }, { "updatetime", last.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss") } };
            }

            return new Dictionary<string, string> { { "filename", last.Name }, { "filedir", last.DirectoryName }, { "updatetime", string.Empty } };
        }

        /// <summary>
        /// Queues a single entry whose MainTag key is null, whereas EnableTemplate keys each entry
        /// by item. The column list is whatever MainTagFactory.GetExtendProxyOrDefault builds from
        /// item with the two proxies given, the first of which yields an updatetime column set to
        /// null. Nothing is awaited despite the async modifier.
        /// </summary>
        async void ResetTemplate(IssuerParserFactory[] item,
                                 ResolverPredicateProducer counter,
                                 bool istemp,
                                 bool evaluatetoken2,
                                 (string, bool)? prevMsgWrapper = default,
                                 bool skipitem4 = false)
        {
            // 파일 정보를 갱신 요청하고 ListView에 반영한다.
            m_RuleSetter?.JobFactory.Append(new KeyValuePair<lib_Item.MainTag, List<MainTagDao.UpdateColumnInfo>>(null, MainTagFactory.GetExtendProxyOrDefault(item,
                                                                                                                                                                   extendProxy: _ => _.Dao.CreateUpdateColumnInfo("updatetime", null),
                                                                                                                                                                   invokeProxy: _ => null)));
        }

        /// <summary>
        /// Handles selection changes in three ways. With exactly one row selected, it reparses that
        /// file and recounts exactly. With several, it shifts the cached selection totals by the
        /// single row in token. With none, it clears the tallies. token is read only in the
        /// several-rows branch, which lets ListTemplate call this with default arguments when one
        /// row is selected.
        /// </summary>
        void ComputeTemplate(object v, ListViewItemSelectionChangedEventArgs token)
        {
            var lv_SelCount = initializerSetter.SelectedItems.Count;
            Action<ListViewItem, Action<string, Dictionary<string, int>, List<ValueTuple<string, bool>>, string>> lv_Specify = CalculateProxy;

            if (lv_SelCount == 1)
            {
                // Cancels any refresh armed by CustomizeTemplate, because this branch recounts
                // directly through CreateTemplate(true).
                m_DescriptorSetter.Stop();
                AssetError().Values.PostCustomer(_ =>
                {
                    var (lv_CountMap, lv_Diff) = _;
                    lv_CountMap.Clear();
                    lv_Diff.Clear();
                });
                var lv_Item = initializerSetter.SelectedItems[0];

                using (var lv_OPath = new StructCustomer(lv_Item.Tag as string))
                {
                    // The five parser calls run only after a successful parse. DestroyTemplate
                    // runs either way, so an unreadable file still gets its row refreshed and
                    // turned red.
                    if (lv_OPath.PublishParser())
                    {
                        lv_OPath.CollectParser();
                        lv_OPath.AssetParser();
                        lv_OPath.ManageParser();
                        lv_OPath.ViewParser();
                        lv_OPath.PopParser();
                    }

                    DestroyTemplate(lv_Item, lv_OPath);
                    // Tallies how often each value occurs; blank or whitespace values count under
                    // the empty key. The first time a value appears it is also appended to list as
                    // (value, false), so list keeps first-seen order while map holds the counts.
                    // Example: a, a, blank give map {a:2, "":1} and list [(a,false), ("",false)].
                    lv_Specify(lv_Item, (key, map, list, value) =>
                    {
                        if (string.IsNullOrWhiteSpace(value))
                        {
                            value = string.Empty;
                        }

                        if (map.TryGetValue(value, out var lv_C))
                        {
                            lv_C++;
                            map[value] = lv_C;
                        }
                        else
                        {
                            map.Add(value, 1);
                            list.Add((value, false));
                        }
                    });
                    // Runs while lv_OPath is still open. CreateTemplate(true) then replaces the
                    // cached selection tuple with an exact recount of the single selected row.
                    StopTemplate(lv_OPath);
                    CreateTemplate(true);
                }
            }
            else if (lv_SelCount > 0)
            {
                var lv_Item = token.Item;
                lv_Specify(lv_Item, OrderProxy);
                // The changed row is added to or subtracted from the cached tuple instead of
                // rescanning. Example: a cached (5000, 3 MB) minus a deselected row of (2000, 1
                // MB) gives (3000, 2 MB).
                var (lv_Count, lv_Size) = m_ConsumerSetter.Tag is ValueTuple<long, long> lv_Tag ? lv_Tag : (0L, 0L);

                InsertTemplate(lv_Item, out var lv_NewCount, out var lv_NewSize);

                if (token.IsSelected)
                {
                    lv_Count += lv_NewCount;
                    lv_Size += lv_NewSize;
                }
                else
                {
                    lv_Count -= lv_NewCount;
                    lv_Size -= lv_NewSize;
                }

                // Clamping stops the totals from going negative when a subtracted row now counts
                // for more than it did when it was added, for example because its file grew in the
                // meantime.
                if (lv_Count < 0)
                {
                    lv_Count = 0;
                }

                if (lv_Size < 0)
                {
                    lv_Size = 0;
                }

                m_ConsumerSetter.Tag = (lv_Count, lv_Size);
                // The labels are not redrawn here. CustomizeTemplate arms m_DescriptorSetter, and
                // CalculateTemplate later redraws them from the tuple.
                CustomizeTemplate();
            }
            else
            {
                AssetError().Values.PostCustomer(_ =>
                {
                    var (lv_CountMap, lv_Diff) = _;
                    lv_CountMap.Clear();
                    lv_Diff.Clear();
                });
                m_ConsumerSetter.Tag = (0L, 0L);
                CustomizeTemplate();
            }

            // Runs on every branch, so control availability follows the final selection count.
            CloneTemplate();
        }

        /// <summary>
        /// Controls in the first group need at least one selected row, and those in the second need
        /// exactly one. The last two follow HelperCustomerContainer.InitCustomer() whatever the
        /// selection.
        /// </summary>
        void CloneTemplate()
        {
            var lv_SelCount = initializerSetter.SelectedItems.Count;

            if (lv_SelCount > 0)
            {
                consumerProduct.Enabled = true;
                callbackProduct.Enabled = true;
                m_ConfigProduct.Enabled = true;
                eventSetter.Enabled = true;
                dispatcherProduct.Enabled = true;
                proxySetter.Enabled = true;
                _FacadeProduct.Enabled = true;
                m_ParamsProduct.Enabled = true;
                _FacadeSetter.Enabled = true;
                m_ProccesorSetter.Enabled = true;
                _ClassSetter.Enabled = true;

                m_ItemSetter.Enabled = true;
                creatorSetter.Enabled = true;
            }
            else
            {
                consumerProduct.Enabled = false;
                callbackProduct.Enabled = false;
                m_ConfigProduct.Enabled = false;
                eventSetter.Enabled = false;
                dispatcherProduct.Enabled = false;
                proxySetter.Enabled = false;
                _FacadeProduct.Enabled = false;
                m_ParamsProduct.Enabled = false;
                _FacadeSetter.Enabled = false;
                m_ProccesorSetter.Enabled = false;
                _ClassSetter.Enabled = false;

                m_ItemSetter.Enabled = false;
                creatorSetter.Enabled = false;
            }

            if (lv_SelCount == 1)
            {
                definitionSetter.Enabled = true;
                m_RoleSetter.Enabled = true;
                m_ConnectionSetter.Enabled = true;
                getterSetter.Enabled = true;
                m_ProcessSetter.Enabled = true;
                _StateSetter.Enabled = true;
                helperSetter.Enabled = true;
                _FieldSetter.Enabled = true;
                _ObjectSetter.Enabled = true;
                m_BaseProduct.Enabled = true;
                m_RulesSetter.Enabled = true;
                _CustomerSetter.Enabled = true;
                _ServiceSetter.Enabled = true;
                m_ErrorSetter.Enabled = true;
            }
            else
            {
                definitionSetter.Enabled = false;
                m_RoleSetter.Enabled = false;
                m_ConnectionSetter.Enabled = false;
                getterSetter.Enabled = false;
                m_ProcessSetter.Enabled = false;
                _StateSetter.Enabled = false;
                helperSetter.Enabled = false;
                _FieldSetter.Enabled = false;
                _ObjectSetter.Enabled = false;
                m_BaseProduct.Enabled = false;
                m_RulesSetter.Enabled = false;
                _CustomerSetter.Enabled = false;
                _ServiceSetter.Enabled = false;
                m_ErrorSetter.Enabled = false;
            }

            m_AdapterSetter.Enabled = HelperCustomerContainer.InitCustomer();
            _AccountSetter.Enabled = m_AdapterSetter.Enabled;
        }

        void CustomizeTemplate()
        {
            // 현재 상태정보 갱신
            if (!m_DescriptorSetter.Enabled)
            {
                // m_DescriptorSetter is started only when idle, so an already armed one is left
                // running unchanged.
                m_DescriptorSetter.Start();
            }
        }

        /// <summary>
        /// Clears the picture state for the current selection, redraws both labels from the cached
        /// tuples, then stops m_DescriptorSetter so that it does its work once per arming.
        /// </summary>
        void CalculateTemplate(object config, EventArgs ord)
        {
            StopTemplate(null);
            NewTemplate();
            m_DescriptorSetter.Stop();
        }

        /// <summary>
        /// Stopping an enabled visitorSetter before Start restarts it, so a burst of calls ends in
        /// one pending run counted from the last call.
        /// </summary>
        void OrderTemplate()
        {
            if (visitorSetter.Enabled)
            {
                visitorSetter.Stop();
            }

            visitorSetter.Start();
        }

        /// <summary>
        /// Applies the trimmed filter text. FindError holds every row with a flag that is true
        /// while the row is hidden; the ListView shows only unflagged rows. With rejecttask true,
        /// an empty filter is skipped. With rejecttask false, a filter equal to RestartProperty()
        /// is skipped, and InterruptProperty receives the applied text at the end. removeconnection
        /// wraps the rebuild in BeginUpdate/EndUpdate and detaches the sorter.
        /// </summary>
        void ListTemplate(bool rejecttask, bool removeconnection)
        {
            visitorSetter.Stop();
            var lv_ProductScalar = _AuthenticationSetter.Text.Trim();

            if (rejecttask)
            {
                if (!lv_ProductScalar.Any())
                {
                    return;
                }
            }
            else if (lv_ProductScalar == RestartProperty())
            {
                return;
            }

            // Paired with the BindMap call at the end of this method, around the rebuild.
            PublishError().Values.PostCustomer(_ => _.NativeStack());
            IComparer lv_Sort = null;

            if (removeconnection)
            {
                initializerSetter.BeginUpdate();
                lv_Sort = initializerSetter.ListViewItemSorter;
                // With the sorter detached, AddRange does not sort on each insert. Assigning the
                // sorter back at the end sorts the list once.
                initializerSetter.ListViewItemSorter = null;
            }

            // Unhooked so that the selection and item changes below do not fire ComputeTemplate
            // once per row. It is rehooked afterward, and the selection is handled once.
            initializerSetter.ItemSelectionChanged -= ComputeTemplate;
            PopError.PostCustomer(_ => _.Value.Item1.FastMoveProxy(__ => __.NativeMap(_.Key)));
            PublishError().PostCustomer(_ => _.Value.NativeMapProxy(_.Key));

            // An empty filter shows everything: rows hidden earlier are appended, and every flag
            // is cleared.
            if (!lv_ProductScalar.Any())
            {
                initializerSetter.Items.AddRange(FindError.Where(_ => _.Item2)
                                                          .Select(_ => _.Item1)
                                                          .ToArray());

                for (var lv_Index = 0; lv_Index < FindError.Count; lv_Index++)
                {
                    var lv_Item = FindError[lv_Index];
                    var lv_Except = lv_Item.Item1;

                    if (lv_Item.Item2)
                    {
                        FindError[lv_Index] = (lv_Except, false);
                    }
                    else if (lv_Except.Selected)
                    {
                        AssetError().PostCustomer(_ => _.Value.NativeSort(_.Key));
                    }
                }
            }
            else
            {
                // _PoolSetter.Tag names the one column to search, or "any" to search every column
                // that RevertError() returns. Each name is then mapped to a subitem index.
                var lv_View = _PoolSetter.Tag as string == "any"
                                  ? RevertError()
                                  : new[] { _PoolSetter.Tag as string };

                var lv_Ignore = lv_View.Select(_ => _Index.GetMatcherProxyOrDefault(_));

                for (var lv_Index = 0; lv_Index < FindError.Count; lv_Index++)
                {
                    var lv_Item = FindError[lv_Index];
                    var lv_Except = lv_Item.Item1;
                    var lv_Been = lv_Item.Item2;

                    // If the check returns true for any searched cell, the row stays visible with
                    // flag false. Otherwise the row is hidden with flag true and deselected, so
                    // the selection holds only visible rows.
                    if (lv_Ignore.Any(_ => ObjectNotExists(lv_ProductScalar, lv_Except.SubItems[_].Text)))
                    {
                        if (lv_Been)
                        {
                            FindError[lv_Index] = (lv_Except, false);
                        }

                        if (lv_Except.Selected)
                        {
                            AssetError().PostCustomer(_ => _.Value.MergeParser(_.Key));
                        }
                    }
                    else
                    {
                        if (!lv_Been)
                        {
                            FindError[lv_Index] = (lv_Except, true);
                        }

                        if (lv_Except.Selected)
                        {
                            lv_Except.Selected = false;
                        }
                    }
                }

                // The list is rebuilt from the unflagged entries in FindError order, which keeps the
                // items in their original order.
                initializerSetter.Items.Clear();
                initializerSetter.Items.AddRange(FindError.Where(_ => !_.Item2)
                                                          .Select(_ => _.Item1)
                                                          .ToArray());
            }

            InterruptProperty(lv_ProductScalar);
            initializerSetter.ItemSelectionChanged += ComputeTemplate;
            PopError.PostCustomer(_ => _.Value.Item1.DuplicateProxy(__ => __.BindMap(_.Key)));
            // The set of visible rows changed, so CalcTemplate(false) schedules a full recount. A
            // single selected row is then re-evaluated directly; in every other case only the
            // label refresh is armed.
            CalcTemplate(false);

            if (initializerSetter.SelectedItems.Count == 1)
            {
                ComputeTemplate(default, default);
            }
            else
            {
                CustomizeTemplate();
            }

            CloneTemplate();

            if (removeconnection)
            {
                initializerSetter.EndUpdate();
                initializerSetter.ListViewItemSorter = lv_Sort;
            }

            PublishError().Values.PostCustomer(_ => _.BindMap());
        }

        /// <summary>
        /// Runs a filter pass that skips an unchanged filter and batches the list update.
        /// </summary>
        void MoveTemplate(object param, EventArgs visitor)
        {
            ListTemplate(false, true);
        }

        /// <summary>
        /// Stores the recount mode in _RegSetter.Tag for ReflectTemplate and arms _RegSetter only
        /// when it is idle. The last flag written wins: if CalcTemplate(false) is followed by
        /// CalcTemplate(true) before it fires, only the selection is recounted and the overall
        /// label keeps its old value.
        /// </summary>
        void CalcTemplate(bool overridei)
        {
            _RegSetter.Tag = overridei;

            if (!_RegSetter.Enabled)
            {
                _RegSetter.Start();
            }
        }

        void ReflectTemplate(object info, EventArgs second)
        {
            // A Tag that is not true, including no Tag at all, means a full recount of all rows.
            CreateTemplate(_RegSetter.Tag is bool lv_CV && lv_CV);
            _RegSetter.Stop();
        }

        /// <summary>
        /// Sets up the picture state from setup. A parsed file becomes m_PrinterProduct and goes to
        /// CheckTemplate with _ValueProduct reset to 0. Otherwise, several selected rows get an
        /// empty mockProduct list, and zero or one selected row gets the placeholder from
        /// WriteTemplate.
        /// </summary>
        void StopTemplate(StructCustomer setup)
        {
            // 그림 정보 갱신
            mockProduct = default;

            if (setup?.PublishParser() == true)
            {
                m_PrinterProduct = setup;
                PublishError().PostCustomer(_ => _.Value.NativeIndex(_.Key));
                _ValueProduct = 0;
                CheckTemplate();
            }
            else
            {
                m_PrinterProduct = default;
                _ValueProduct = default;

                if (initializerSetter.SelectedItems.Count > 1)
                {
                    PublishError().PostCustomer(_ => _.Value.NativeErase(_.Key));
                    mockProduct = new List<StructCustomer.ExpressionServiceID>();
                    CheckTemplate();
                }
                else
                {
                    PublishError().PostCustomer(_ => _.Value.PaintParser(_.Key));
                    WriteTemplate();
                }
            }
        }

        /// <summary>
        /// Resets a combo box to its two fixed entries. With two or fewer items it returns without
        /// any change, on the assumption that those entries are already present.
        /// </summary>
        void IncludeTemplate(ComboBox key)
        {
            if (key.Items.Count <= 2)
            {
                return;
            }

            var lv_Items = key.Items;
            lv_Items.Clear();
            lv_Items.Add("<keep>");
            lv_Items.Add("<blank>");
        }

        void WriteTemplate()
        {
            // A SizeMode of CenterImage marks the placeholder as already shown, so repeated calls
            // skip reloading the resource image, clearing the three labels and hiding
            // _DecoratorProduct.
            if (_RegProduct.SizeMode != PictureBoxSizeMode.CenterImage)
            {
                _RegProduct.Image = MusicTagWinApp.Properties.Resources.OrderListener();
                _RegProduct.SizeMode = PictureBoxSizeMode.CenterImage;
                accountProduct.Text = exceptionProduct.Text = m_RegistryProduct.Text = string.Empty;
                _DecoratorProduct.Visible = false;
            }

            // The text is cleared only when it is not already empty.
            if (m_AdapterProduct.Text != string.Empty)
            {
                m_AdapterProduct.Text = string.Empty;
            }
        }

        /// <summary>
        /// Returns the picture list for the current state. When m_PrinterProduct is set, it returns
        /// that file's allpicturedata entry. Otherwise it returns mockProduct, which StopTemplate
        /// leaves as an empty list when several rows are selected and as default in every other
        /// case.
        /// </summary>
        List<StructCustomer.ExpressionServiceID> ConcatTemplate()
        {
            return m_PrinterProduct == null
                       ? mockProduct
                       : m_PrinterProduct["allpicturedata"] as List<StructCustomer.ExpressionServiceID>;
        }

        #endregion
    }
}
