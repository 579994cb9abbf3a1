/*
 * Switches the form's display language and relabels its menus, tooltips, field labels, list
 * columns and drop-down items. It also builds the file list's columns and image list and snapshots
 * the selected rows as path-and-index records. It asks before writing read-only files and lays out
 * the tag-editing panel, caching the last sizes so repeated layout passes can return early. It
 * also clears and reloads the file list from folders chosen in a dialog. The language routine
 * reads the saved setting or the installed UI culture, sets the thread cultures, and only then
 * assigns any text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MusicTag.Consumers;
using static MusicTagWinApp.Common.SetterObject;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Properties;
using static System.Double;
using static System.Reflection.BindingFlags;
using static System.Text.RegularExpressions.Regex;
using static System.Windows.Forms.AnchorStyles;
using static System.Windows.Forms.DialogResult;
using static System.Windows.Forms.ErrorProvider;
using Timer = System.Windows.Forms.Timer;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        #region 私有方法

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDescriptor(string item = null)
        {
            // A null argument reuses the saved Settings.Default.Language. A non-null name is first
            // written as the Language setting of the object DeletePage returns, and then
            // Settings.Default is saved.
            if (item == null)
            {
                item = Settings.Default.Language;
            }
            else
            {
                ((Properties.Settings) DeletePage()).Language = item;
                Settings.Default.Save();
            }

            // When no language is stored, the name comes from the installed UI culture. For
            // example "zh-TW", "zh-HK" or "zh-MO" give "zh-CHT", any other value starting with
            // "zh" such as "zh-CN" gives "zh-CHS", and "fr-FR" gives "en".
            if (string.IsNullOrEmpty(item))
            {
                string cultureName = (string) SetupPage(System.Globalization.CultureInfo.InstalledUICulture);
                item = cultureName == "zh-TW"
                    ? "zh-CHT"
                    : cultureName == "zh-HK"
                        ? "zh-CHT"
                        : cultureName == "zh-MO"
                            ? "zh-CHT"
                            : ((string) SetupPage(System.Globalization.CultureInfo.InstalledUICulture)).StartsWith("zh")
                                ? "zh-CHS"
                                : "en";
            }

            SearchStub(item);
            // All three language menu items are unchecked first, so after the switch exactly one
            // of them reflects the chosen name. The default branch covers "en" and any other name,
            // such as one stored by hand.
            m_MapperSystem.Checked = false;
            descriptorSystem.Checked = false;
            _InterceptorSystem.Checked = false;
            switch (item)
            {
                case "zh-CHS":
                    descriptorSystem.Checked = true;
                    break;
                case "zh-CHT":
                    PostPage(_InterceptorSystem, true);
                    break;
                default:
                    m_MapperSystem.Checked = true;
                    break;
            }

            // The thread cultures are set before any text below is assigned, so every lookup that
            // follows runs under the chosen culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(item);
            System.Threading.Thread.CurrentThread.CurrentCulture = (System.Globalization.CultureInfo) InvokePage(item);
            // The form caption and m_PoolTag share the same resource string.
            Text = MusicTagWinApp.Properties.Resources.CustomizeProducer();
            m_PoolTag.Text = MusicTagWinApp.Properties.Resources.CustomizeProducer();
            helperField.Text = (string) RemovePage(_RoleField, "menuStrip1.File");
            m_UtilsSystem.Text = _RoleField.GetString("menuStrip1.ChgDirs");
            m_WrapperSystem.Text = _RoleField.GetString("menuStrip1.ChgDirs");
            DestroyPage(_ValField, _RoleField.GetString("menuStrip1.AddDirs"));
            exporterField.Text = _RoleField.GetString("menuStrip1.AddDirs");
            _ParserSystem.Text = _RoleField.GetString("menuStrip1.ManageDirs");
            m_StatusSystem.Text = _RoleField.GetString("menuStrip1.ManageDirs");
            m_PrinterSystem.Text = _RoleField.GetString("menuStrip1.Removetags");
            _ProductSystem.Text = _RoleField.GetString("menuStrip1.Removetags");
            m_ErrorSystem.Text = _RoleField.GetString("menuStrip1.Readtags");
            _EventSystem.Text = _RoleField.GetString("menuStrip1.Rename");
            _DispatcherSystem.Text = _RoleField.GetString("menuStrip1.OpenDirectory");
            m_FacadeField.Text = _RoleField.GetString("menuStrip1.Save");
            _CreatorField.Text = _RoleField.GetString("menuStrip1.Exit");
            m_CustomerTag.Text = _RoleField.GetString("menuStrip1.Exit");
            _ConsumerField.Text = _RoleField.GetString("menuStrip1.Edit");
            m_ParameterField.Text = _RoleField.GetString("menuStrip1.SelectAllFiles");
            m_RequestSystem.Text = _RoleField.GetString("menuStrip1.SelectAllFiles");
            m_ModelSystem.Text = _RoleField.GetString("menuStrip1.UnSelectAllFiles");
            _PredicateSystem.Text = _RoleField.GetString("menuStrip1.UnSelectAllFiles");
            m_ProducerSystem.Text = _RoleField.GetString("menuStrip1.InvertSelectFiles");
            expressionSystem.Text = _RoleField.GetString("menuStrip1.Undo");
            methodSystem.Text = _RoleField.GetString("menuStrip1.Undo");
            decoratorSystem.Text = (string) RemovePage(_RoleField, "menuStrip1.RemoveItems");
            _AlgoSystem.Text = _RoleField.GetString("menuStrip1.RemoveFiles");
            _ParameterSystem.Text = _RoleField.GetString("menuStrip1.Characterset");
            proxySystem.Text = _RoleField.GetString("menuStrip1.Characterset");
            attributeTag.Text = _RoleField.GetString("menuStrip1.chschtToolStripMenuItem");
            decoratorTag.Text = _RoleField.GetString("menuStrip1.chschtToolStripMenuItem");
            predicateTag.Text = _RoleField.GetString("menuStrip1.chtToChsToolStripMenuItem");
            m_SpecificationTag.Text = _RoleField.GetString("menuStrip1.chtToChsToolStripMenuItem");
            _ErrorTag.Text = _RoleField.GetString("menuStrip1.chsToChtToolStripMenuItem");
            _BridgeTag.Text = _RoleField.GetString("menuStrip1.chsToChtToolStripMenuItem");
            DestroyPage(valSystem, _RoleField.GetString("menuStrip1.TagsHistory"));
            exporterSystem.Text = _RoleField.GetString("menuStrip1.TagsHistory");
            m_PolicyField.Text = _RoleField.GetString("menuStrip1.Tools");
            _ParamField.Text = _RoleField.GetString("menuStrip1.Options");
            DestroyPage(messageSystem, _RoleField.GetString("menuStrip1.Options"));
            m_ProccesorField.Text = (string) RemovePage(_RoleField, "menuStrip1.Help");
            producerTag.Text = _RoleField.GetString("menuStrip1.MusicTagWebsite");
            DestroyPage(observerSystem, _RoleField.GetString("menuStrip1.CheckForNewVersion"));
            dispatcherField.Text = _RoleField.GetString("menuStrip1.About");
            refField.Text = _RoleField.GetString("menuStrip1.Save");
            m_TagSystem.Text = (string) RemovePage(_RoleField, "menuStrip1.Language");
            m_MapperSystem.Text = (string) RemovePage(_RoleField, "menuStrip1.English");
            descriptorSystem.Text = _RoleField.GetString("menuStrip1.CHS");
            DestroyPage(_InterceptorSystem, _RoleField.GetString("menuStrip1.CHT"));
            _RegSystem.Text = _RoleField.GetString("menuStrip1.TagSources");
            codeSystem.Text = _RoleField.GetString("menuStrip1.TagSources.Picture");
            _InterpreterSystem.Text = _RoleField.GetString("menuStrip1.TagSources.PictureDefault");
            workerSystem.Text = _RoleField.GetString("menuStrip1.TagSources.Lyric");
            tokenizerSystem.Text = _RoleField.GetString("menuStrip1.TagSources.LyricDefault");
            m_AuthenticationSystem.Text = _RoleField.GetString("menuStrip1.TagSources.Combination");
            singletonSystem.Text = _RoleField.GetString("menuStrip1.TagSources.CombinationDefault");
            m_TemplateSystem.Text = _RoleField.GetString("menuStrip1.TagSources.Default");
            _MockSystem.Text = _RoleField.GetString("menuStrip1.TagSources.Default");
            _PageSystem.Text = _RoleField.GetString("menuStrip1.TagSources.Default");
            _AttributeSystem.Text = _RoleField.GetString("menuStrip1.View");
            _SpecificationSystem.Text = _RoleField.GetString("menuStrip1.Refresh");
            repositorySystem.Text = (string) RemovePage(_RoleField, "menuStrip1.Refresh");
            collectionSystem.Text = _RoleField.GetString("menuStrip1.Customizecolumns");
            roleSystem.Text = MusicTagWinApp.Properties.Resources.overwrite;
            _SchemaSystem.SetToolTip(roleSystem, _RoleField.GetString("panel1.OverwritePictureAfterAdding"));
            _SchemaSystem.SetToolTip(m_GlobalSystem, _RoleField.GetString("panel1.EditLyric"));
            DestroyPage(m_RefSystem, _RoleField.GetString("menuStrip1.Batch"));
            m_DatabaseSystem.Text = _RoleField.GetString("menuStrip1.Batch.Lyric");
            factorySystem.Text = _RoleField.GetString("menuStrip1.Batch.ReformatTimetag");
            merchantSystem.Text = _RoleField.GetString("menuStrip1.Batch.RemoveTimetag");
            _TestsSystem.Text = _RoleField.GetString("menuStrip1.Batch.DeleteHeadTags");
            _InstanceSystem.Text = _RoleField.GetString("menuStrip1.Batch.DeleteLinesOfBlankText");
            m_ClientSystem.Text = _RoleField.GetString("menuStrip1.Batch.SaveAsLrcFile");
            m_PublisherSystem.Text = _RoleField.GetString("menuStrip1.Batch.ImportLrcFile");
            _ValueSystem.Text = _RoleField.GetString("menuStrip1.Batch.ExtractCover");
            _BroadcasterSystem.Text = _RoleField.GetString("menuStrip1.Batch.AutoMatchTags");
            m_CollectionTag.Text = _RoleField.GetString("menuStrip1.Batch.Chscht");
            printerTag.Text = _RoleField.GetString("menuStrip1.Batch.TagsChtToChs");
            m_ProductTag.Text = _RoleField.GetString("menuStrip1.Batch.TagsChsToCht");
            _BaseTag.Text = _RoleField.GetString("menuStrip1.Batch.FilenameChtToChs");
            DestroyPage(m_StateTag, RemovePage(_RoleField, "menuStrip1.Batch.FilenameChsToCht"));
            identifierSystem.Text = _RoleField.GetString("menuStrip1.Batch.FilenameRel");
            _ComparatorTag.Text = (string) RemovePage(_RoleField, "statusStrip2.FilterLabel");
            // These items take their text from items labeled above rather than from resources, so
            // they must stay after the assignments they copy.
            m_AdvisorSystem.Text = m_ErrorSystem.Text;
            ruleSystem.Text = factorySystem.Text;
            _ItemSystem.Text = merchantSystem.Text;
            _PropertySystem.Text = _TestsSystem.Text;
            m_AnnotationSystem.Text = _InstanceSystem.Text;
            _ParamsSystem.Text = m_PublisherSystem.Text;
            DestroyPage(_ConfigSystem, m_ClientSystem.Text);
            setterSystem.Text = _ValueSystem.Text;
            m_ServiceSystem.Text = (string) InsertPage(_BroadcasterSystem);
            m_RepositoryTag.Text = m_CollectionTag.Text;
            initializerTag.Text = m_ProductTag.Text;
            _CandidateTag.Text = printerTag.Text;
            m_StrategyTag.Text = _BaseTag.Text;
            m_FilterTag.Text = m_StateTag.Text;
            m_ClassSystem.Text = identifierSystem.Text;
            // Each of these pairs mirrors both the text and the image of another menu item, so the
            // copy shows the same entry with the same icon.
            _SerializerSystem.Text = (string) InsertPage(m_FacadeField);
            _SerializerSystem.Image = m_FacadeField.Image;
            DestroyPage(importerSystem, m_PrinterSystem.Text);
            importerSystem.Image = m_PrinterSystem.Image;
            _HelperSystem.Text = (string) InsertPage(m_ErrorSystem);
            _HelperSystem.Image = m_ErrorSystem.Image;
            m_PolicySystem.Text = _ParameterSystem.Text;
            ReflectPage(m_PolicySystem, _ParameterSystem.Image);
            _IndexerSystem.Text = valSystem.Text;
            _IndexerSystem.Image = valSystem.Image;
            DestroyPage(_ContextSystem, _EventSystem.Text);
            _ContextSystem.Image = _EventSystem.Image;
            _ReponseSystem.Text = decoratorSystem.Text;
            ReflectPage(_ReponseSystem, DefinePage(decoratorSystem));
            recordSystem.Text = _AlgoSystem.Text;
            recordSystem.Image = _AlgoSystem.Image;
            _ProcessSystem.Text = _DispatcherSystem.Text;
            _ProcessSystem.Image = (Image) DefinePage(_DispatcherSystem);
            // Each label in FieldLabelsAndHandlers is relabeled from ExcludeProducer using its
            // dictionary key as the resource name. An entry is skipped whenever DisablePage
            // returns true.
            foreach (KeyValuePair<string, (Label lable, EventHandler click)> kv in FieldLabelsAndHandlers)
            {
                if (DisablePage()) continue;
                kv.Value.lable.Text = MusicTagWinApp.Properties.Resources.ExcludeProducer.GetString(kv.Key);
            }

            // Column captions are looked up by each header's Name, and this happens only when
            // ForgotPage returns true.
            foreach (ColumnHeader columnHeader in _ConsumerSystem.Columns)
            {
                if (!ForgotPage()) continue;
                columnHeader.Text = MusicTagWinApp.Properties.Resources.ExcludeProducer.GetString(columnHeader.Name);
            }

            // Each button from LogoutStub gets the string returned by RegisterPage as its tooltip.
            foreach (Button button in LogoutStub())
            {
                _SchemaSystem.SetToolTip(button, (string) RegisterPage());
            }

            // Drop-down items keep their resource key in Tag, and a Tag that is not a string
            // passes null to GetString.
            foreach (ToolStripItem infoTagDropDownItem in infoTag.DropDownItems)
            {
                if (DisablePage()) continue;
                infoTagDropDownItem.Text = MusicTagWinApp.Properties.Resources.ExcludeProducer.GetString(infoTagDropDownItem.Tag as string);
            }

            infoTag.Text = MusicTagWinApp.Properties.Resources.ExcludeProducer.GetString(infoTag.Tag as string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildColumns()
        {
            // Columns are created only when ForgotPage returns true. The image-list sizing after
            // this block runs either way.
            if (ForgotPage())
            {
                ListView.ColumnHeaderCollection columnHeaders = _ConsumerSystem.Columns;
                foreach (ColumnHeaderInfo columnInfo in GetColumnHeaderInfos())
                {
                    if (DisablePage()) continue;
                    // A hidden column is still added with width 0 rather than left out, so every
                    // column can be found by name and can be shown later. Tag keeps the
                    // ColumnHeaderInfo for later reference.
                    ColumnHeader columnHeader = new ColumnHeader
                    {
                        Name = columnInfo.Name,
                        Width = columnInfo.isShow ? columnInfo.width : 0,
                        TextAlign = columnInfo.textAlign,
                        Tag = columnInfo
                    };
                    columnHeaders.Add(columnHeader);
                }

                // Display order is applied in a second pass, once every column exists. A ListView
                // only accepts a display index that falls within its current column count.
                foreach (ColumnHeaderInfo columnInfo in GetColumnHeaderInfos())
                {
                    if (!ForgotPage()) continue;
                    columnHeaders[columnInfo.Name].DisplayIndex = columnInfo.displayIndex;
                }

                ChangePage(PushStub(), ColorDepth.Depth32Bit);
            }

            // Both sides use the same RateContainer(20f, false) value, so the small icons are
            // square. The size is set before the list is attached as SmallImageList.
            PushStub().ImageSize = new Size(DatabaseMapper.RateContainer(20f, false), DatabaseMapper.RateContainer(20f, false));
            _ConsumerSystem.SmallImageList = PushStub();
        }

        /// <summary>
        /// Plain accessors over _SerializerField and _ImporterField, with no checks or side
        /// effects.
        /// </summary>
        private FormPosSizeInfo MainFormPosSizeInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _SerializerField;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _SerializerField = value;
        }

        private CustomerMapperStructBuilder.SortSetting SortSetting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _ImporterField;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _ImporterField = value;
        }

        /// <summary>
        /// A row whose Tag is not a string yields a record with a null path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MerchantGlobal[] GetSelectedFiles()
        {
            // The selection is copied into plain objects holding the full path and the row index.
            // The copy no longer depends on the ListView selection changing later.
            return Enumerable.ToArray(Enumerable.Select(Enumerable.Cast<ListViewItem>(_ConsumerSystem.SelectedItems), item => new MerchantGlobal
            {
                _TestsGlobal = item.Tag as string,
                m_InstanceGlobal = item.Index
            }));
        }

        /// <summary>
        /// Returns true on Yes and null on any answer other than Yes or No. It returns false on No,
        /// and also when no read-only file is found, in which case no prompt is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool? AskToWriteReadOnlyFiles(MerchantGlobal[] spec)
        {
            string readOnlyFile = null;
            // Missing files are skipped, and the scan stops at the first existing read-only file.
            // For example, with three files where the second is read-only, the prompt names only
            // the second and the third is never checked.
            foreach (MerchantGlobal info in spec)
            {
                FileInfo fileInfo = new FileInfo(info._TestsGlobal);
                if (fileInfo.Exists == false || fileInfo.IsReadOnly == false) continue;
                readOnlyFile = info._TestsGlobal;
                break;
            }

            if (readOnlyFile != null)
            {
                DialogResult result = DatabaseMapper.MapContainer(string.Format(MusicTagWinApp.Properties.Resources.ResetDecorator(), readOnlyFile));
                switch (result)
                {
                    case Yes:
                        return true;
                    case No:
                        return false;
                    default:
                        return null;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstantiateDescriptor(object spec, EventArgs cfg)
        {
            // When callbackField is false nothing happens. When it is true, CallStub is queued
            // through BeginInvoke and runs on the form's thread after the current message, not
            // inside this handler.
            switch (callbackField)
            {
                case true:
                    this.BeginInvoke(new Action(CallStub));
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryDescriptor(object first, EventArgs second)
        {
            // Same pattern as InstantiateDescriptor, but it queues FlushStub.
            switch (callbackField)
            {
                case true:
                    this.BeginInvoke(new Action(FlushStub));
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutTagPanel()
        {
            Size size = _MerchantField.ClientSize;
            // Usable width is the client width minus margins and padding on both sides. For
            // example, a client width of 400 with margins of 3 and 3 and padding of 5 and 5 gives
            // 384.
            int width = size.Width - _MerchantField.Margin.Left - _MerchantField.Margin.Right - _MerchantField.Padding.Left - _MerchantField.Padding.Right;
            // Eleven controls are given that same width in one chained assignment.
            m_CandidateSystem.Width = m_StrategySystem.Width = poolSystem.Width = customerSystem.Width = _ConfigurationSystem.Width = _ServerSystem.Width = _IteratorSystem.Width = m_RulesTag.Width = m_GetterSystem.Width = m_StubSystem.Width = observerField.Width = width;
            VisitPage(_ProcSystem, ConcatPage(m_CandidateSystem) - ConcatPage(_InitializerSystem) - DatabaseMapper.RateContainer(5f, false));
            // Three controls share one height: the heights of tokenTag and objectTag plus
            // RateContainer(6f, true).
            _ProcSystem.Height = m_QueueTag.Height = m_TagTag.Height = tokenTag.Height + objectTag.Height + DatabaseMapper.RateContainer(6f, true);
            // The two columns split _ProcSystem's width. If RateContainer(5f, false) returns r and
            // _ProcSystem is 300 wide, m_QueueTag is 150 and m_TagTag is 150 − r with a left
            // margin of r, so the gap fits inside the half.
            m_QueueTag.Width = objectTag.Width = _ProcSystem.Width / 2;
            m_TagTag.Width = descriptorTag.Width = _ProcSystem.Width / 2 - DatabaseMapper.RateContainer(5f, false);
            m_TagTag.Margin = new Padding(DatabaseMapper.RateContainer(5f, false), 0, 0, 0);
            // roleSystem is centered horizontally within m_IndexerField and pushed down by a
            // scaled 50.
            roleSystem.Margin = new Padding((m_IndexerField.Width - roleSystem.Width) / 2, DatabaseMapper.RateContainer(50f, false), 0, 0);
            // From here on, width is reused to mean the space in observerField left of
            // m_IndexerField.
            width = observerField.Width - m_IndexerField.Width;
            int height = _MerchantField.Height;

            // isHeightOut says whether connectionSystem's bottom edge already passes the panel
            // height. isGrownHeightOut says whether it would pass it if the content grew by the
            // width gained since the last pass.
            int bottom = connectionSystem.Location.Y + connectionSystem.Height;
            bool isHeightOut = bottom > height;
            bool isGrownHeightOut = bottom + (width - m_ReponseField) > height;
            // The method returns early when the splitter has not moved, the width has not shrunk,
            // and either the width is unchanged or the content overflows now or would overflow if
            // grown. The height must also not have grown, or the last pass must not have
            // overflowed, or the content must overflow now. For example, with a cached width of
            // 200, a new width of 250, a bottom of 380 and an unchanged height of 400, the grown
            // bottom is 430, which exceeds 400, so the method returns.
            if (_AttrField == _FactoryField.SplitterDistance && width >= m_ReponseField
                && (width <= m_ReponseField || isHeightOut || isGrownHeightOut)
                && (height <= _AlgoField || !m_RecordField || isHeightOut)) return;
            // The size is capped at a scaled 500.
            if (width > DatabaseMapper.RateContainer(500f, false)) width = DatabaseMapper.RateContainer(500f, false);
            // m_ReaderField.Height is set to width, and that same value is passed to VisitPage.
            // observerField then takes the same height.
            VisitPage(m_ReaderField, m_ReaderField.Height = width);
            observerField.Height = m_ReaderField.Height;
            // These four cached values feed the early-return check on the next call, so they are
            // updated only when a layout pass actually runs.
            _AttrField = _FactoryField.SplitterDistance;
            m_ReponseField = width;
            _AlgoField = height;
            m_RecordField = isHeightOut;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private HashSet<string> RateDescriptor()
        {
            // Collects the Tag string of every row in AllRows. Duplicate paths collapse to one
            // entry, and any rows whose Tag is not a string add a single null.
            HashSet<string> result = new HashSet<string>();
            foreach (var (item, _) in AllRows)
            {
                result.Add(item.Tag as string);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResolveDescriptor()
        {
            // The list items and AllRows are cleared together, so the view and its backing
            // entries never disagree.
            if (!DisablePage())
            {
                _ConsumerSystem.Items.Clear();
            }

            AllRows.Clear();
            // The selection handler is invoked directly with null arguments, and the tag fields
            // are given null, so both are refreshed against the now empty list.
            ListItemSelectionChanged(null, null);
            ShowTagInFields(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateDescriptor(object sender, EventArgs result)
        {
            DatabaseTokenExporter queueRules = new DatabaseTokenExporter
            {
                _MethodGlobal = this,
                _ExpressionGlobal = new DecoratorContainerConsumer()
            };
            // Anything other than OK from the dialog ends the method before any state is touched,
            // so cancelling leaves the current list and file settings as they were.
            if (queueRules._ExpressionGlobal.ForgotTag(true, true) != OK) return;
            AdvisorGlobalAttribute advisor = new AdvisorGlobalAttribute
            {
                queueRules = queueRules
            };
            // The old file settings and rows are cleared only after the folders are confirmed.
            GetListViewFileSetting().Clear();
            ResolveDescriptor();
            // The list is created before ResetSpecification runs on each entry MapTag returns, and
            // that same list object is what AggregationPublicEvent receives.
            advisor.m_ProcGlobal = new List<ListViewFileSettingFileInfo>();
            advisor.queueRules._ExpressionGlobal.MapTag().ForEach(advisor.ResetSpecification);
            WriteStub();
            // The container is built around GetTaskbarProgress and is passed to
            // AggregationPublicEvent before CheckSystem is called on it.
            MerchantSystemContainer container = new MerchantSystemContainer(GetTaskbarProgress());
            AggregationPublicEvent(container, advisor.m_ProcGlobal);
            // CheckSystem runs only after AggregationPublicEvent has been handed the full list built from
            // every chosen folder.
            container.CheckSystem();
        }
    }

    #endregion
}
