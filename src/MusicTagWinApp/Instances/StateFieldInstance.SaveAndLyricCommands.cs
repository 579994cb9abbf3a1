/*
 * Handles the tag editor's save, undo, remove, batch lyric and field re-encoding commands for the
 * selected list items. Most commands follow the same path. They confirm with
 * DatabaseMapper.VisitContainer, showing a count and the name list from CancelInterceptor, then
 * collect the selected files. Next, AskToWriteReadOnlyFiles asks whether read-only files may be
 * written, and a null answer cancels. Finally a MerchantSystemContainer is built from the taskbar
 * progress and handed to a worker such as SaveTags, RemoveTags or SaveAllTags. The per-field
 * commands instead read and rewrite the Text of the combo boxes from GetFieldComboBoxes, whose
 * keys double as tag names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MusicTag;
using MusicTag.Consumers;
using MusicTagWinApp.Structs;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Exporters;
using MusicTag.Readers;
using MusicTag.Composer;
using MusicTag.States;
using MusicTag.Serialization;

namespace MusicTagWinApp.Instances
{
    partial class StateFieldInstance : Form
    {
        void SaveTagsClick(object init, EventArgs caller)
        {
            // PostStub runs for the track and disc fields with their resource arguments; a false
            // result from either stops the save before anything is confirmed or written.
            Func<string, string, bool> func = PostStub;

            if (!func("trackstr", Resources.InitDic()) || !func("discstr", Resources.RestartDic()))
            {
                return;
            }

            // A single-item save goes ahead without asking; with several items the user must
            // confirm, seeing the count and up to ten names.
            if (_ConsumerSystem.SelectedItems.Count > 1)
            {
                if (!DatabaseMapper.VisitContainer($"{string.Format(Resources.ResolveMap(), _ConsumerSystem.SelectedItems.Count)}{"\n"}{CancelInterceptor()}"))
                {
                    return;
                }
            }

            // Every field's current text is passed along keyed by its combo box key, including
            // fields left empty.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            foreach (var item in GetFieldComboBoxes())
            {
                dic.Add(item.Key, item.Value.Text);
            }

            var itemInfos = GetSelectedFiles();
            // Null means the user cancelled the read-only prompt; otherwise the value says whether
            // read-only files may be written and becomes the canCancelFileReadonly argument.
            var checkState = AskToWriteReadOnlyFiles(itemInfos);
            if (!checkState.HasValue)
            {
                return;
            }
            bool validOp = checkState.Value;

            // For one file the picture list comes from RevertPage on m_MessageField; the as-cast
            // yields null for any other type, and no key is added when m_MessageField is null.
            if (itemInfos.Count() == 1)
            {
                if (m_MessageField != null)
                {
                    var literal = RevertPage(m_MessageField, "allpicturedata") as List<ConfigDescriptorState.TestsRegistry>;
                    dic.Add("allpicturedata", literal);
                }
            }
            else if (itemInfos.Count() > 1)
            {
                // For several files a non-empty m_UtilsField is applied to all of them, an empty
                // one adds no key, and a null one adds an empty list.
                if (m_UtilsField != null)
                {
                    if (m_UtilsField.Any())
                    {
                        dic.Add("allpicturedata", m_UtilsField);
                    }
                }
                else
                {
                    dic.Add("allpicturedata", new List<ConfigDescriptorState.TestsRegistry>());
                }
            }
            else
            {
                // An empty selection leaves nothing to save.
                return;
            }

            MerchantSystemContainer frmProgress = new MerchantSystemContainer(GetTaskbarProgress());
            // _WrapperField is passed as needUpdatePictureResolution, and the progress window then
            // goes to InitPage, unlike the other commands here, which call CheckSystem.
            InvokeInterceptor(itemInfos, frmProgress, dic, validOp, _WrapperField);
            InitPage(frmProgress);
        }


        void UndoClick(object instance, EventArgs token)
        {
            // Pending tag undo entries take priority, so renames are undone only when there are no
            // undo entries.
            if (MusicTagWinApp.Listeners.WrapperTagListener.GetUndoEntries().Any())
            {
                if (DatabaseMapper.VisitContainer($"{string.Format(Resources.SortMap(), MusicTagWinApp.Listeners.WrapperTagListener.GetUndoEntries().Count)}{"\n"}{MusicTagWinApp.Listeners.WrapperTagListener.UndoFileNames()}"))
                {
                    MerchantSystemContainer frmProgress = new MerchantSystemContainer(GetTaskbarProgress());
                    LogoutInterceptor(frmProgress);
                    frmProgress.CheckSystem();
                }
            }
            else if (MusicTagWinApp.Listeners.WrapperTagListener.LastRenames.Any())
            {
                if (DatabaseMapper.VisitContainer($"{string.Format(Resources.AssetMap(), MusicTagWinApp.Listeners.WrapperTagListener.LastRenames.Count)}{"\n"}{MusicTagWinApp.Listeners.WrapperTagListener.UndoRenameNames()}"))
                {
                    MerchantSystemContainer frmProgress = new MerchantSystemContainer(GetTaskbarProgress());
                    ChangeInterceptor(frmProgress);
                    frmProgress.CheckSystem();
                }
            }
            else
            {
                // With nothing to undo, the undo controls are disabled.
                expressionSystem.Enabled = false;
                SetItemEnabled(methodSystem, false);
            }
        }

        void ValidateInterceptor(object res, EventArgs ord)
        {
            // Each batch lyric handler passes its own key; StartInterceptor uses it to look up the
            // text shown in the prompt and as the lyrics_handle value for SaveTags.
            StartInterceptor("menuStrip1.Batch.ReformatTimetag");
        }

        void AssetInterceptor(object sender, EventArgs attr)
        {
            StartInterceptor("menuStrip1.Batch.RemoveTimetag");
        }

        void GetInterceptor(object key, EventArgs map)
        {
            StartInterceptor("menuStrip1.Batch.DeleteLinesOfBlankText");
        }

        void SortInterceptor(object config, EventArgs col)
        {
            StartInterceptor("menuStrip1.Batch.DeleteHeadTags");
        }

        void CreateInterceptor(object reference, EventArgs connection)
        {
            StartInterceptor("menuStrip1.Batch.ImportLrcFile");
        }

        void RemoveTagsClick(object def, EventArgs pred)
        {
            // Unlike saving, removal asks for confirmation even for a single item, using the
            // format from PrepareValue with the selection count.
            if (DatabaseMapper.VisitContainer($"{string.Format((string)PrepareValue(), _ConsumerSystem.SelectedItems.Count)}{"\n"}{CancelInterceptor()}"))
            {
                MerchantGlobal[] stubs = GetSelectedFiles();
                var checkState = AskToWriteReadOnlyFiles(stubs);
                if (!checkState.HasValue)
                {
                    return;
                }
                // This flag is the read-only answer and reaches RemoveTags as
                // canCancelFileReadonly.
                bool isChs2Cht = checkState.Value;

                MerchantSystemContainer frmProgress = new MerchantSystemContainer(GetTaskbarProgress());
                CountInterceptor(stubs, frmProgress, isChs2Cht);
                frmProgress.CheckSystem();
            }
        }



        /// <summary>
        /// Builds the name list for confirmation prompts, with each selected item's text on its own
        /// line and at most ten of them. The check runs before appending, so exactly ten items get
        /// no ellipsis, while twelve items list the first ten followed by "...".
        /// </summary>
        string CancelInterceptor()
        {
            StringBuilder stringBuilder = new StringBuilder();

            int ord = 0;
            foreach (ListViewItem item in _ConsumerSystem.SelectedItems)
            {
                if (ord == 10)
                {
                    stringBuilder.Append("...");
                    break;
                }

                stringBuilder.Append(item.Text + "\n");
                ord++;
            }

            return stringBuilder.ToString();
        }


        void IncludeInterceptor(ValueTuple<string, string, int>[] itemInfos, MerchantSystemContainer frmProgress, bool isChs2Cht)
        {
            // Only forwards to ConvertFileNames, with the first two arguments reordered to match
            // its signature.
            ConvertFileNames(frmProgress, itemInfos, isChs2Cht);
        }


        /// <summary>
        /// 设置文件标签
        /// </summary>
        void InvokeInterceptor(MerchantGlobal[] itemInfos, MerchantSystemContainer frmProgress, Dictionary<string, object> valueMap, bool canCancelFileReadonly, bool needUpdatePictureResolution = false)
        {
            // Forwards to SaveTags; needUpdatePictureResolution defaults to false, which the batch
            // lyric commands rely on.
            SaveTags(frmProgress, itemInfos, valueMap, canCancelFileReadonly, needUpdatePictureResolution);
        }

        void LogoutInterceptor(MerchantSystemContainer frmProgress)
        {
            SaveAllTags(frmProgress);
        }

        void ChangeInterceptor(MerchantSystemContainer frmProgress)
        {
            UndoRenames(frmProgress);
        }


        /// <summary>
        /// 获取文件标签
        /// </summary>
        void CountInterceptor(MerchantGlobal[] itemInfos, MerchantSystemContainer frmProgress, bool canCancelFileReadonly)
        {
            // Forwards to RemoveTags, the worker that RemoveTagsClick drives.
            RemoveTags(frmProgress, itemInfos, canCancelFileReadonly);
        }


        void StartInterceptor(string info)
        {
            // The variable holds the selected item count; with no selection the command does
            // nothing.
            int canCancelFileReadonly = _ConsumerSystem.SelectedItems.Count;

            if (canCancelFileReadonly > 0)
            {
                if (DatabaseMapper.VisitContainer($"{string.Format(Resources.ResolveMap(), canCancelFileReadonly)}{"("}{_RoleField.GetString(info)}{")\n"}{CancelInterceptor()}"))
                {
                    // Only the lyrics_handle entry is sent, so SaveTags receives the operation key
                    // and no field values.
                    Dictionary<string, object> valueMap = new Dictionary<string, object>
                    {
                        { "lyrics_handle", info }
                    };

                    // The progress window is created before the read-only prompt, so cancelling
                    // there returns without CheckSystem being called on it.
                    MerchantSystemContainer frmProgress = new MerchantSystemContainer(GetTaskbarProgress());

                    var itemInfos = GetSelectedFiles();
                    var checkState = AskToWriteReadOnlyFiles(itemInfos);
                    if (!checkState.HasValue)
                    {
                        return;
                    }
                    var validOp = checkState.Value;

                    InvokeInterceptor(itemInfos, frmProgress, valueMap, validOp);
                    frmProgress.CheckSystem();
                }
            }
        }



        void RevertInterceptor(MerchantGlobal[] itemInfos, MerchantSystemContainer frmProgress)
        {
            DeleteFiles(frmProgress, itemInfos);
        }





        void PopStub(MerchantGlobal[] itemInfos, MerchantSystemContainer frmProgress)
        {
            SaveAsLrc(frmProgress, itemInfos);
        }

        void SelectStub(MerchantGlobal[] itemInfos, MerchantSystemContainer frmProgress)
        {
            ExtractCovers(frmProgress, itemInfos);
        }


        void RegisterStub(object init, EventArgs attr)
        {
            if (m_MessageField != null)
            {
                if (m_MessageField.IsOpened())
                {
                    // The clicked button's Tag holds a field key, which indexes GetFieldComboBoxes
                    // and names the single field shown in the editor.
                    string tag = (string)(init as Button).Tag;
                    PredicateContainerConsumer tagEditFrm = new PredicateContainerConsumer();
                    tagEditFrm.WriteMapper(m_MessageField);
                    tagEditFrm.CustomizeMapper(new string[] { tag });

                    tagEditFrm.AwakeMapper(new string[] { GetFieldComboBoxes()[tag].Text });

                    if (tagEditFrm.ShowDialog() == DialogResult.OK)
                    {
                        // On OK the field's current text is re-decoded with the entry that
                        // ListMapper's result selects from CancelRegistry, and the result replaces
                        // the text.
                        GetFieldComboBoxes()[tag].Text = m_MessageField.Redecode(tag, ListStubSerializer.CancelRegistry()[tagEditFrm.ListMapper()], GetFieldComboBoxes()[tag].Text);
                    }
                }
            }
        }

        void CharacterSetClick(object param, EventArgs attr)
        {
            if (m_MessageField != null)
            {
                // QueryPage gates this command, whereas RegisterStub checks IsOpened instead.
                if (QueryPage(m_MessageField))
                {
                    // All ten keys must exist in GetFieldComboBoxes, since each is indexed there
                    // after the dialog closes.
                    var headers = new[]
                    {
                        "title",
                        "artist",
                        "album",
                        "year",
                        "genre",
                        "albumartist",
                        "composer",
                        "lyricist",
                        "comment",
                        "lyrics",
                    };

                    PredicateContainerConsumer tagEditFrm = new PredicateContainerConsumer();
                    tagEditFrm.WriteMapper(m_MessageField);
                    tagEditFrm.CustomizeMapper(headers);

                    // The editor is seeded with PrintStub's value for each key, in the same order
                    // as headers.
                    var tags = headers.Select(key =>
                    {
                        return PrintStub(key);
                    }).ToArray();

                    tagEditFrm.AwakeMapper(tags);

                    if (tagEditFrm.ShowDialog() == DialogResult.OK)
                    {
                        foreach (var item in headers)
                        {
                            // Each field is re-decoded from its combo box text, not from the
                            // PrintStub value the editor showed.
                            GetFieldComboBoxes()[item].Text = m_MessageField.Redecode(item, ListStubSerializer.CancelRegistry()[tagEditFrm.ListMapper()], GetFieldComboBoxes()[item].Text);
                        }
                    }
                }
            }
        }

        void CompareStub(object task, EventArgs token)
        {
            foreach (ComboBox item in GetFieldComboBoxes().Values)
            {
                // Applies the same DisablePredicate transform to every field's text in place.
                item.Text = FilterMapperStructBuilder.PreparePredicate().DisablePredicate(item.Text);
            }
        }

        void RunStub(object task, EventArgs reg)
        {
            foreach (ComboBox item in GetFieldComboBoxes().Values)
            {
                // Each field's text is replaced by SearchValue applied to SortValue() and that
                // combo box's StopPage result, cast to string.
                item.Text = (string)SearchValue(SortValue(), StopPage(item));
            }
        }






        /// <summary>
        /// 高级设置
        /// </summary>
        void TagsHistoryClick(object info, EventArgs ord)
        {
            if (m_MessageField != null)
            {
                TestAccountComp frmSetting = new TestAccountComp();
                // The settings dialog opens with the current file's path from m_MessageField.
                frmSetting.RunTag(m_MessageField.GetPath());

                if (frmSetting.ShowDialog() == DialogResult.OK)
                {
                    // On OK a MockRegistry pairs this form with the dialog's PatchTag result, and
                    // its InsertBridge is passed to InstanceObject.SetMapper<string> under
                    // WrapperTagListener.HistoryKeys.
                    MockRegistry registry = new MockRegistry();
                    registry._TokenizerRegistry = this;
                    registry.interpreterRegistry = frmSetting.PatchTag();

                    InstanceObject.SetMapper<string>(WrapperTagListener.HistoryKeys, registry.InsertBridge);
                }
            }
        }
    }
}
