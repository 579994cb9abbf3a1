/*
 * Filters the track list by the search box text, fills the field boxes from the selected tag,
 * pages through that tag's cover pictures and opens the lyric dialogs. ApplyFilter rebuilds the
 * list from AllRows and sets each row's hidden flag. While it does so it detaches the selection
 * handler and every combo box TextChanged handler, then reattaches them and schedules a totals
 * refresh through m_ReaderSystem, whose Tag carries a bool. ShowTagInFields sets m_MessageField or
 * m_UtilsField, which GetPictures reads, and resets m_PictureIndex, which ShowCurrentPicture and
 * the previous/next handlers move. The lyric handlers do nothing unless m_MessageField is set.
 */
using MusicTag.Readers;
using MusicTag.States;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Exporters;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// Applies the search box text as a filter over the track list, keeping each row paired
        /// with a hidden flag in AllRows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyFilter(bool isClean, bool isAppend)
        {
            // customerRulesSchema holds the form and the trimmed search text, and is the shared
            // state for every per-combo and per-row callback below.
            VisitorRulesSchema customerRulesSchema = new VisitorRulesSchema();
            customerRulesSchema.configurationRules = this;
            _ModelTag.Stop();
            customerRulesSchema.structRules = m_AccountTag.Text.Trim();
            // isClean requests a filter only when there is search text; otherwise nothing is done
            // if the text equals the last applied filter from GetLastFilterText.
            if (isClean)
            {
                if (!customerRulesSchema.structRules.Any<char>())
                {
                    return;
                }
            }
            else if (customerRulesSchema.structRules == GetLastFilterText())
            {
                return;
            }
            // Every field combo box gets BeginUpdate here and EndUpdate as the method's last step;
            // the early returns above come before this, so the calls stay balanced.
            InstanceObject.SetMapper(GetFieldComboBoxes().Values, (Action<ComboBox>)((value) =>
            {
                value.BeginUpdate();
            }));
            IComparer comparer = null;
            // With isAppend, the list's sorter is saved in comparer and removed so rows added
            // during the rebuild are not sorted; it is put back only after EndUpdate at the end.
            if (isAppend)
            {
                PublishPage(this._ConsumerSystem);
                comparer = this._ConsumerSystem.ListViewItemSorter;
                this._ConsumerSystem.ListViewItemSorter = null;
            }
            // Detaching these handlers keeps the rebuild, the deselection of hidden rows and the
            // combo box changes from firing them; they are reattached only after the new filter
            // text is stored.
            this._ConsumerSystem.ItemSelectionChanged -= this.ListItemSelectionChanged;
            foreach (KeyValuePair<string, ValueTuple<Label, EventHandler>> current in FieldLabelsAndHandlers)
            {
                GetFieldComboBoxes()[current.Key].TextChanged -= current.Value.Item2;
            }
            InstanceObject.SetMapper(GetFieldComboBoxes(), new Action<KeyValuePair<string, ComboBox>>(customerRulesSchema.StopSpecification));

            // Empty search text: the list is not cleared, so visible rows stay and the previously
            // hidden rows are appended after them.
            if (!customerRulesSchema.structRules.Any<char>())
            {
                this._ConsumerSystem.Items.AddRange((from v in AllRows
                                                     where v.Item2
                                                     select v.Item1).ToArray<ListViewItem>());
                for (int j = 0; j < AllRows.Count; j++)
                {
                    ServerRules customerRules = new ServerRules();
                    customerRules.m_IteratorRules = customerRulesSchema;
                    ValueTuple<ListViewItem, bool> valueTuple2 = AllRows[j];
                    customerRules.exceptionRules = valueTuple2.Item1;
                    // Hidden rows get their flag cleared; rows already visible and selected go to
                    // DisableSpecification for each field. Example: AllRows [(A,false),(B,true)]
                    // with A selected appends B, stores (B,false), and passes A to
                    // DisableSpecification once per field entry.
                    if (valueTuple2.Item2)
                    {
                        AllRows[j] = new ValueTuple<ListViewItem, bool>(customerRules.exceptionRules, false);
                    }
                    else if (customerRules.exceptionRules.Selected)
                    {
                        InstanceObject.SetMapper(GetFieldValueCounts(), new Action<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(customerRules.DisableSpecification));
                    }
                }
            }
            else
            {
                // The "any" tag searches every column key from GetFieldKeys; otherwise only the
                // column key the tag holds.
                string[] keys = (this.infoTag.Tag as string == "any") ? GetFieldKeys() : new string[] { this.infoTag.Tag as string };
                // Deferred query: each key's column position is looked up again on every Any call
                // in the loop below, once per row.
                IEnumerable<int> columns = keys.Select((string key) => GetColumnHeaderInfos().FindIndex(c => c.Name == key));
                // Each row is tested against the chosen columns; a match unhides it and, if
                // selected, feeds NewSpecification, while a miss hides and deselects it.
                for (int m = 0; m < AllRows.Count; m++)
                {
                    MerchantTokenExporter serverTokenExporter = new MerchantTokenExporter
                    {
                        resolverRules = customerRulesSchema
                    };
                    ValueTuple<ListViewItem, bool> valueTuple2 = AllRows[m];
                    serverTokenExporter.getterRules = valueTuple2.Item1;
                    bool hidden = valueTuple2.Item2;
                    // Any stops at the first column for which PrepareSpecification returns true,
                    // so later columns of that row are not tested.
                    if (columns.Any(serverTokenExporter.PrepareSpecification))
                    {
                        if (hidden)
                        {
                            AllRows[m] = new ValueTuple<ListViewItem, bool>(serverTokenExporter.getterRules, false);
                        }
                        if (serverTokenExporter.getterRules.Selected)
                        {
                            InstanceObject.SetMapper(GetFieldValueCounts(), new Action<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(serverTokenExporter.NewSpecification));
                        }
                    }
                    else
                    {
                        // Deselecting a row that is about to be removed keeps SelectedItems
                        // limited to visible rows, which matters for the single-selection check
                        // after the rebuild.
                        if (!hidden)
                        {
                            AllRows[m] = new ValueTuple<ListViewItem, bool>(serverTokenExporter.getterRules, true);
                        }
                        if (serverTokenExporter.getterRules.Selected)
                        {
                            serverTokenExporter.getterRules.Selected = false;
                        }
                    }
                }
                // The list is cleared and rebuilt from AllRows in its stored order, so only rows
                // not flagged hidden remain.
                ReadPage(this._ConsumerSystem.Items);
                this._ConsumerSystem.Items.AddRange((from value in AllRows
                                                     where !value.Item2
                                                     select value.Item1).ToArray<ListViewItem>());
            }
            // The stored text is what the non-clean path compares against, so later calls with
            // unchanged text return before touching the list.
            SetLastFilterText(customerRulesSchema.structRules);
            this._ConsumerSystem.ItemSelectionChanged += this.ListItemSelectionChanged;
            foreach (KeyValuePair<string, ValueTuple<Label, EventHandler>> current2 in FieldLabelsAndHandlers)
            {
                // CalcPage receives each combo box together with the same handler that was removed
                // before the rebuild.
                CalcPage(GetFieldComboBoxes()[current2.Key], current2.Value.Item2);
            }
            // Passes false as the flag that TotalsTimerTick later hands to UpdateTotals.
            this.ScheduleTotalsUpdate(false);
            // With exactly one row selected, the selection handler is called directly with null
            // sender and args to refresh the fields; with zero or several, RegisterInterceptor
            // runs instead.
            if (this._ConsumerSystem.SelectedItems.Count == 1)
            {
                this.ListItemSelectionChanged(null, null);
            }
            else
            {
                this.RegisterInterceptor();
            }
            this.EnableSelectionCommands();
            if (isAppend)
            {
                this._ConsumerSystem.EndUpdate();
                this._ConsumerSystem.ListViewItemSorter = comparer;
            }
            InstanceObject.SetMapper(GetFieldComboBoxes().Values, (Action<ComboBox>)((a) =>
            {
                a.EndUpdate();
            }));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterTimerTick(object instance, EventArgs attr)
        {
            // The timer path uses isClean false and isAppend true, so it returns early when the
            // text has not changed and otherwise detaches the sorter during the rebuild.
            this.ApplyFilter(false, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ScheduleTotalsUpdate(bool containstask)
        {
            // The flag rides on the Tag, so several requests before the tick collapse into one
            // UpdateTotals call that uses the last flag stored; Start is called only when not
            // already enabled.
            this.m_ReaderSystem.Tag = containstask;
            if (!this.m_ReaderSystem.Enabled)
            {
                this.m_ReaderSystem.Start();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TotalsTimerTick(object var1, EventArgs selection)
        {
            bool flag = false;
            // A Tag that is not a bool, such as null, leaves flag false.
            if (this.m_ReaderSystem.Tag is bool)
            {
                flag = (bool)this.m_ReaderSystem.Tag;
            }
            this.UpdateTotals(flag);
            // Stopping after the update makes each scheduled refresh run once.
            this.m_ReaderSystem.Stop();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowTagInFields(ConfigDescriptorState reference)
        {
            // The builder carries the form and the tag as state for the per-combo callbacks chosen
            // below.
            StateFieldInstance.TaskMapperStructBuilder taskMapperStructBuilder = new StateFieldInstance.TaskMapperStructBuilder();
            taskMapperStructBuilder.m_WatcherRules = this;
            taskMapperStructBuilder._ProxyRules = reference;
            // Both fields are reset first so a previous multi-selection state does not carry over
            // into the single-tag or empty case.
            this.m_UtilsField = null;
            this._WrapperField = false;
            // Three cases. A tag passing QueryPage fills the boxes through SearchSpecification and
            // shows its pictures. Otherwise, zero or one selected rows clears them through
            // DestroySpecification and shows no cover. Several selected rows use AddSpecification
            // with an empty m_UtilsField, so ShowCurrentPicture takes its out-of-range branch.
            if (taskMapperStructBuilder._ProxyRules != null && QueryPage(taskMapperStructBuilder._ProxyRules))
            {
                this.m_MessageField = taskMapperStructBuilder._ProxyRules;
                InstanceObject.SetMapper(GetFieldComboBoxes(), new Action<KeyValuePair<string, ComboBox>>(taskMapperStructBuilder.SearchSpecification));
                this.m_PictureIndex = 0;
                this.ShowCurrentPicture();
                return;
            }
            this.m_MessageField = null;
            this.m_PictureIndex = 0;
            if (this._ConsumerSystem.SelectedItems.Count <= 1)
            {
                InstanceObject.SetMapper(GetFieldComboBoxes(), new Action<KeyValuePair<string, ComboBox>>(taskMapperStructBuilder.DestroySpecification));
                this.ShowNoCover();
                return;
            }
            InstanceObject.SetMapper(GetFieldComboBoxes(), new Action<KeyValuePair<string, ComboBox>>(taskMapperStructBuilder.AddSpecification));
            this.m_UtilsField = new List<ConfigDescriptorState.TestsRegistry>();
            this.ShowCurrentPicture();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetComboBoxItems(ComboBox spec)
        {
            // Lists that ResolvePage counts at two or fewer are left alone; larger ones go through
            // PopPage and then get "<keep>" and "<blank>" appended.
            if (ResolvePage(spec.Items) <= 2)
            {
                return;
            }
            ComboBox.ObjectCollection items = spec.Items;
            PopPage(items);
            items.Add("<keep>");
            items.Add("<blank>");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowNoCover()
        {
            // The placeholder image and text clearing run only when SizeMode is not CenterImage;
            // because they set CenterImage, repeated calls skip them, while _ExpressionField is
            // still cleared each time.
            if (this.m_ReaderField.SizeMode != PictureBoxSizeMode.CenterImage)
            {
                this.m_ReaderField.Image = DatabaseMapper.DefineContainer("no_cover", new Size(DatabaseMapper.RateContainer(96f, false), DatabaseMapper.RateContainer(96f, false)));
                this.m_ReaderField.SizeMode = PictureBoxSizeMode.CenterImage;
                this._MethodField.Text = this.procField.Text = this.queueSystem.Text = "";
                this._TokenSystem.Visible = false;
            }
            if (this._ExpressionField.Text != "")
            {
                this._ExpressionField.Text = "";
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<ConfigDescriptorState.TestsRegistry> GetPictures()
        {
            // Without a tag this returns m_UtilsField, which is null for zero or one selected row
            // and an empty list when several are selected.
            if (this.m_MessageField == null)
            {
                return this.m_UtilsField;
            }
            // The as-cast gives null when the entry is not a picture list, and ShowCurrentPicture
            // then shows no cover.
            return this.m_MessageField["allpicturedata"] as List<ConfigDescriptorState.TestsRegistry>;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowCurrentPicture()
        {
            List<ConfigDescriptorState.TestsRegistry> list = this.GetPictures();
            if (list == null)
            {
                this.ShowNoCover();
                return;
            }
            // Navigation is shown only when SelectPage reports more than one picture. The counter
            // is one-based: index 0 of 3 shows "1/3", with previous disabled and next enabled.
            this._TokenSystem.Visible = (SelectPage(list) > 1);
            if (this._TokenSystem.Visible)
            {
                this._FieldSystem.Text = this.m_PictureIndex + 1 + "/" + list.Count;
                this.objectSystem.Enabled = (this.m_PictureIndex > 0);
                this.m_SystemSystem.Enabled = (this.m_PictureIndex < list.Count - 1);
            }
            // If decoding returns null, the method returns and the previously shown image and its
            // text stay in place.
            if (this.m_PictureIndex >= 0 && this.m_PictureIndex < list.Count)
            {
                ConfigDescriptorState.TestsRegistry reference = list[this.m_PictureIndex];
                Image image = ConfigDescriptorState.DecodePicture(reference);
                if (image == null)
                {
                    return;
                }
                this.m_ReaderField.Image = image;
                this.m_ReaderField.SizeMode = PictureBoxSizeMode.Zoom;
                this._ExpressionField.Text = reference.MimeType;
                AssetPage(this._MethodField, image.Width + "x" + image.Height);
                this.procField.Text = (string)TestPage(reference.Data.Length);
                this.queueSystem.Text = reference.TypeName;
                return;
            }
            // Reached when the index is outside the list; with m_UtilsField set (several rows
            // selected, empty list) the placeholder is shown and _ExpressionField reads, for a
            // limit setting of 500, "500x500" when _WrapperField is true, or "<keep>" otherwise.
            if (this.m_UtilsField != null)
            {
                this.ShowNoCover();
                int pictureResolutionLimits = MusicTagWinApp.Properties.Settings.Default.PictureResolutionLimits;
                this._ExpressionField.Text = (this._WrapperField ? string.Format("{0}x{1}", pictureResolutionLimits, pictureResolutionLimits) : "<keep>");
                return;
            }
            this.ShowNoCover();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PreviousPictureClick(object setup, EventArgs reg)
        {
            // At index 0 there is no previous picture, so nothing changes.
            if (this.m_PictureIndex <= 0)
            {
                return;
            }
            this.m_PictureIndex--;
            this.ShowCurrentPicture();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NextPictureClick(object last, EventArgs token)
        {
            List<ConfigDescriptorState.TestsRegistry> list = this.GetPictures();
            // A null list or an index already at the last picture leaves everything unchanged.
            if (list != null && this.m_PictureIndex < list.Count - 1)
            {
                this.m_PictureIndex++;
                this.ShowCurrentPicture();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CalculateInterceptor(object init, EventArgs col)
        {
            // These three handlers differ only in the culture name passed to AddDescriptor: "en",
            // "zh-CHS" or "zh-CHT".
            this.AddDescriptor("en");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadInterceptor(object key, EventArgs ord)
        {
            this.AddDescriptor("zh-CHS");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateInterceptor(object info, EventArgs cont)
        {
            this.AddDescriptor("zh-CHT");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ExceptionDescriptor RestartInterceptor()
        {
            // Built from the current tag plus the text now in the title, album and comment boxes,
            // so unsaved edits are used; artist is read through StopPage instead of Text.
            return new ExceptionDescriptor(this.m_MessageField, GetFieldComboBoxes()["title"].Text, (string)StopPage(GetFieldComboBoxes()["artist"]), GetFieldComboBoxes()["album"].Text, GetFieldComboBoxes()["comment"].Text);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EditLyricsClick(object init, EventArgs cust)
        {
            // Lyric editing needs a single loaded tag; with none, or with several rows selected,
            // nothing happens.
            if (this.m_MessageField == null)
            {
                return;
            }
            BaseFieldInstance patch = new BaseFieldInstance();
            patch.RegisterDescriptor(this.RestartInterceptor());
            CollectPage(patch, this.m_IdentifierField.Text);
            BaseFieldInstance baseFieldService = patch;
            // Cancelling leaves m_IdentifierField untouched; on OK its text is replaced, and when
            // CollectDescriptor returns true m_FacadeField is clicked as well.
            if (baseFieldService.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.m_IdentifierField.Text = baseFieldService.ComputeDescriptor();
            if (baseFieldService.CollectDescriptor())
            {
                this.m_FacadeField.PerformClick();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ManageInterceptor(SOURCE? info)
        {
            if (this.m_MessageField == null)
            {
                return;
            }
            PrinterField printerField = new PrinterField();
            printerField.VerifyDescriptor(this.RestartInterceptor());
            printerField.PublishDescriptor(info);
            PrinterField printerField2 = printerField;
            if (printerField2.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            GlobalDescriptorAdapter lyricInfo = printerField2.GetSelectedLyric();
            // A lyric whose ReflectAccount is null is written to m_IdentifierField at once;
            // otherwise a SchemaMapper tied to the taskbar progress is set up, LoadLyricIdentifier
            // is applied to it, and ConcatRules then runs.
            if (lyricInfo.ReflectAccount() == null)
            {
                this.m_IdentifierField.Text = lyricInfo.FormatLyric();
                return;
            }
            MusicTagWinApp.Common.SchemaMapper schemaMapper = new MusicTagWinApp.Common.SchemaMapper(GetTaskbarProgress());
            schemaMapper.ReflectRules(Resources.CountMap());
            MusicTagWinApp.Common.SchemaMapper form = schemaMapper;
            this.LoadLyricIdentifier(form, lyricInfo);
            form.ConcatRules();
        }
    }
}
