/*
 * Switches the main form's language and fills its visible text, and also builds the file list's
 * columns, sizes a side panel, and gathers file paths from list rows. CollectItem picks a language
 * from its argument, the saved setting or the installed UI culture. It sets both thread cultures
 * and then assigns every menu, toolbar, label, column and tooltip text from resource lookups.
 * Duplicate controls copy text and images from items filled earlier in the same pass. RunItem
 * turns the selected rows from ConnectItem into a yes/no/cancel answer whenever one of their files
 * is read-only. ConcatItem caches its last measurements in fields so it can skip resizing the
 * square panel when nothing relevant changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using MusicTag.Composer;
using MusicTagWinApp;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        /// <summary>
        /// A null argument means "use the saved language"; any non-null argument, even an empty
        /// one, is written to the settings and saved before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectItem(string config = null)
        {
            if (config == null)
            {
                // The saved value may itself be empty, which falls through to detection from the
                // installed UI culture below.
                config = MusicTagWinApp.Properties.Settings.Default.Language;
            }
            else
            {
                ((MusicTagWinApp.Properties.Settings)StopList()).Language = config;
                // Saving right away makes the chosen language survive a restart; the value is
                // stored before the empty check, so an empty argument is saved as empty.
                MusicTagWinApp.Properties.Settings.Default.Save();
            }

            // Detection example: installed culture "zh-HK" gives "zh-CHT", "zh-CN" gives "zh-CHS",
            // and "fr-FR" or "en-US" gives "en".
            if (string.IsNullOrEmpty(config))
            {
                var cultureName = CultureInfo.InstalledUICulture.Name;
                if (cultureName == "zh-TW" || cultureName == "zh-HK" || cultureName == "zh-MO")
                {
                    config = "zh-CHT";
                }
                else
                {
                    // Any other name starting with "zh", for example "zh-CN" or "zh-SG", is
                    // treated as simplified Chinese.
                    config = CultureInfo.InstalledUICulture.Name.StartsWith("zh") ? "zh-CHS" : "en";
                }
            }

            InsertInitializer(config);
            // All three language items are cleared first so that exactly one ends up checked; the
            // default branch checks English for "en" and for any value not matched below.
            printerGetter.Checked = false;
            m_DefinitionGetter.Checked = false;
            _GetterGetter.Checked = false;
            switch (config)
            {
                case "zh-CHS":
                    m_DefinitionGetter.Checked = true;
                    break;
                case "zh-CHT":
                    _GetterGetter.Checked = true;
                    break;
                default:
                    printerGetter.Checked = true;
                    break;
            }

            // CurrentCulture has to be a specific culture, so both cultures go through
            // CreateSpecificCulture instead of taking the neutral names directly. They are set
            // before the lookups below, so lookups that follow the current UI culture return text
            // in the new language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(config);
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(config);
            Text = (string)ManageList();
            m_IndexerTokenizer.Text = MusicTagWinApp.Properties.Resources.InterruptTag();
            // Several pairs of controls share one resource key, such as ChgDirs or Removetags, so
            // a menu item and its matching toolbar or context item always show the same text.
            exceptionDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.File");
            DisableList(issuerGetter, _DatabaseDefinition.GetString("menuStrip1.ChgDirs"));
            m_SchemaGetter.Text = _DatabaseDefinition.GetString("menuStrip1.ChgDirs");
            _MappingDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.AddDirs");
            collectionDefinition.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.AddDirs");
            _RecordGetter.Text = _DatabaseDefinition.GetString("menuStrip1.ManageDirs");
            _ImporterGetter.Text = _DatabaseDefinition.GetString("menuStrip1.ManageDirs");
            _EventGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Removetags");
            m_WriterGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Removetags");
            _BridgeGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Readtags");
            DisableList(visitorGetter, _DatabaseDefinition.GetString("menuStrip1.Rename"));
            _DispatcherGetter.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.OpenDirectory");
            _SpecificationDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.Save");
            attributeDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.Exit");
            m_ProductTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.Exit");
            _FacadeDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.Edit");
            _StructDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.SelectAllFiles");
            _ObjectGetter.Text = _DatabaseDefinition.GetString("menuStrip1.SelectAllFiles");
            m_ExpressionGetter.Text = _DatabaseDefinition.GetString("menuStrip1.UnSelectAllFiles");
            m_ConfigGetter.Text = _DatabaseDefinition.GetString("menuStrip1.UnSelectAllFiles");
            m_ProducerGetter.Text = _DatabaseDefinition.GetString("menuStrip1.InvertSelectFiles");
            _WatcherGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Undo");
            helperGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Undo");
            m_TagGetter.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.RemoveItems");
            _RuleGetter.Text = _DatabaseDefinition.GetString("menuStrip1.RemoveFiles");
            structGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Characterset");
            DisableList(m_ExporterGetter, _DatabaseDefinition.GetString("menuStrip1.Characterset"));
            m_InterceptorTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.chschtToolStripMenuItem");
            tagTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.chschtToolStripMenuItem");
            m_ConfigTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.chtToChsToolStripMenuItem");
            m_StateTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.chtToChsToolStripMenuItem");
            bridgeTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.chsToChtToolStripMenuItem");
            m_StubTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.chsToChtToolStripMenuItem");
            mappingGetter.Text = _DatabaseDefinition.GetString("menuStrip1.TagsHistory");
            _CollectionGetter.Text = _DatabaseDefinition.GetString("menuStrip1.TagsHistory");
            m_PredicateDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.Tools");
            regDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.Options");
            classGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Options");
            serializerDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.Help");

            m_ProducerTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.MusicTagWebsite");
            _ModelGetter.Text = _DatabaseDefinition.GetString("menuStrip1.CheckForNewVersion");
            dispatcherDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.About");
            callbackDefinition.Text = _DatabaseDefinition.GetString("menuStrip1.Save");

            // The three language items are relabelled here, after their check marks were set
            // above, so the checked state survives the text change.
            DisableList(_DecoratorGetter, _DatabaseDefinition.GetString("menuStrip1.Language"));
            printerGetter.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.English");
            m_DefinitionGetter.Text = _DatabaseDefinition.GetString("menuStrip1.CHS");
            _GetterGetter.Text = _DatabaseDefinition.GetString("menuStrip1.CHT");
            _DescriptorGetter.Text = _DatabaseDefinition.GetString("menuStrip1.TagSources");
            DisableList(_ProccesorGetter, _DatabaseDefinition.GetString("menuStrip1.TagSources.Picture"));
            singletonGetter.Text = _DatabaseDefinition.GetString("menuStrip1.TagSources.PictureDefault");

            advisorGetter.Text = _DatabaseDefinition.GetString("menuStrip1.TagSources.Lyric");
            m_ConfigurationGetter.Text = _DatabaseDefinition.GetString("menuStrip1.TagSources.LyricDefault");
            listenerGetter.Text = _DatabaseDefinition.GetString("menuStrip1.TagSources.Combination");
            filterGetter.Text = _DatabaseDefinition.GetString("menuStrip1.TagSources.CombinationDefault");
            _ReponseGetter.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.TagSources.Default");
            tokenGetter.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.TagSources.Default");
            creatorGetter.Text = _DatabaseDefinition.GetString("menuStrip1.TagSources.Default");
            m_InterceptorGetter.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.View");
            _StateGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Refresh");
            m_FieldGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Refresh");
            _AnnotationGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Customizecolumns");
            databaseGetter.Text = MusicTagWinApp.Properties.Resources.overwrite;
            // Only tooltips are set for the overwrite button and the lyric editor button; the
            // button's own text comes from a plain resource property on the line above.
            _ParamsGetter.SetToolTip(databaseGetter, _DatabaseDefinition.GetString("panel1.OverwritePictureAfterAdding"));
            _ParamsGetter.SetToolTip(m_FactoryGetter, _DatabaseDefinition.GetString("panel1.EditLyric"));

            _CallbackGetter.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.Batch");
            _IdentifierGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.Lyric");
            _ContextGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.ReformatTimetag");
            m_ProcessGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.RemoveTimetag");
            m_RegistryGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.DeleteHeadTags");
            _RepositoryGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.DeleteLinesOfBlankText");
            _TemplateGetter.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.Batch.SaveAsLrcFile");
            methodGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.ImportLrcFile");
            m_PropertyGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.ExtractCover");
            _WrapperGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.AutoMatchTags");
            annotationTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.Chscht");
            _EventTokenizer.Text = (string)ResetList(_DatabaseDefinition, "menuStrip1.Batch.TagsChtToChs");
            DisableList(writerTokenizer, _DatabaseDefinition.GetString("menuStrip1.Batch.TagsChsToCht"));
            m_ParserTokenizer.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.FilenameChtToChs");
            DisableList(m_ComparatorTokenizer, _DatabaseDefinition.GetString("menuStrip1.Batch.FilenameChsToCht"));
            policyGetter.Text = _DatabaseDefinition.GetString("menuStrip1.Batch.FilenameRel");
            DisableList(m_RulesTokenizer, _DatabaseDefinition.GetString("statusStrip2.FilterLabel"));
            DisableList(workerGetter, PopList(_BridgeGetter));

            // These lines copy text from items filled earlier in this method, so they must stay
            // after those assignments or they would keep the previous language's text.
            _BroadcasterGetter.Text = _ContextGetter.Text;
            messageGetter.Text = m_ProcessGetter.Text;
            m_ReaderGetter.Text = (string)PopList(m_RegistryGetter);
            _MerchantGetter.Text = _RepositoryGetter.Text;
            _ValueGetter.Text = methodGetter.Text;
            m_CodeGetter.Text = (string)PopList(_TemplateGetter);
            threadGetter.Text = m_PropertyGetter.Text;
            DisableList(m_TestsGetter, _WrapperGetter.Text);
            _FieldTokenizer.Text = annotationTokenizer.Text;
            strategyTokenizer.Text = writerTokenizer.Text;
            m_ObserverTokenizer.Text = _EventTokenizer.Text;
            _ProxyTokenizer.Text = m_ParserTokenizer.Text;
            dicTokenizer.Text = m_ComparatorTokenizer.Text;
            _InvocationGetter.Text = policyGetter.Text;

            // The secondary items mirror both the text and the image of their primary items, so a
            // primary item's image has to be set before this runs.
            composerGetter.Text = _SpecificationDefinition.Text;
            composerGetter.Image = _SpecificationDefinition.Image;
            serviceGetter.Text = (string)PopList(_EventGetter);
            serviceGetter.Image = _EventGetter.Image;
            m_ExceptionGetter.Text = _BridgeGetter.Text;
            m_ExceptionGetter.Image = _BridgeGetter.Image;
            _PredicateGetter.Text = structGetter.Text;
            _PredicateGetter.Image = structGetter.Image;
            queueGetter.Text = mappingGetter.Text;
            queueGetter.Image = mappingGetter.Image;
            m_IteratorGetter.Text = visitorGetter.Text;
            m_IteratorGetter.Image = visitorGetter.Image;
            utilsGetter.Text = m_TagGetter.Text;
            utilsGetter.Image = m_TagGetter.Image;
            _RoleGetter.Text = _RuleGetter.Text;
            _RoleGetter.Image = _RuleGetter.Image;
            connectionGetter.Text = _DispatcherGetter.Text;
            CancelList(connectionGetter, _DispatcherGetter.Image);

            // Each entry's key is the resource name and its first item is the label to relabel;
            // the event handler in the entry is left untouched.
            foreach (KeyValuePair<string, (Label, EventHandler)> entry in LogoutInitializer)
            {
                entry.Value.Item1.Text = MusicTagWinApp.Properties.Resources.ResolveTag.GetString(entry.Key);
            }

            // Each column's Name doubles as its resource key; NewItem sets those names from the
            // column info.
            foreach (ColumnHeader column in (ListView.ColumnHeaderCollection)NewList(_FacadeGetter))
            {
                column.Text = MusicTagWinApp.Properties.Resources.ResolveTag.GetString(column.Name);
            }

            var buttons = CallInitializer();
            foreach (var button in buttons)
            {
                // Each button from CallInitializer gets its tooltip from a fresh PrepareList call.
                _ParamsGetter.SetToolTip(button, (string)PrepareList());
            }

            foreach (ToolStripItem menuItem in authenticationTokenizer.DropDownItems)
            {
                // Each drop-down item's resource key comes from DeleteList(menuItem); if that
                // result is not a string, the "as" cast turns it into null.
                menuItem.Text = ((ResourceManager)DefineList()).GetString(DeleteList(menuItem) as string);
            }

            // The parent item is relabelled after its children, using the same key lookup through
            // DeleteList.
            authenticationTokenizer.Text =
                (string)ResetList(MusicTagWinApp.Properties.Resources.ResolveTag, DeleteList(authenticationTokenizer) as string);
        }

        /// <summary>
        /// Builds the list view columns in two passes. DisplayIndex can only name a position that
        /// already exists, so it is assigned only after every column has been added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewItem()
        {
            var columns = _FacadeGetter.Columns;
            foreach (var info in NewInitializer())
            {
                // A hidden column is still added with width 0, so lookup by Name and the display
                // order stay valid for every column. Tag keeps the info object for later use.
                var header = new ColumnHeader {
                    Name = info.Name,
                    Width = info.isShow ? info.width : 0,
                    TextAlign = info.textAlign,
                    Tag = info
                };
                columns.Add(header);
            }

            foreach (var info in NewInitializer())
            {
                // The string indexer finds a column by its Name key; if two infos share a name,
                // the first matching column is the one reordered.
                columns[info.Name].DisplayIndex = info.displayIndex;
            }

            // The image list gets 32-bit colour and a square size, taken from the value
            // ConcatAuthentication returns for 20, before it is attached as the list view's small
            // image list.
            RunInitializer()
                .ColorDepth = ColorDepth.Depth32Bit;
            RunInitializer()
                .ImageSize = new Size(ValueItemComp.ConcatAuthentication(20f, false),
                    ValueItemComp.ConcatAuthentication(20f, false));
            _FacadeGetter.SmallImageList = RunInitializer();
        }

        private FormPosSizeInfo MainFormPosSizeInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _ComposerDefinition;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _ComposerDefinition = value;
        }

        private TagPoolTask.SortSetting SortSetting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _ServiceDefinition;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _ServiceDefinition = value;
        }

        /// <summary>
        /// Produces one RegistryPool per selected row, in selection order. Each holds the row's Tag
        /// as a path string, or null when the Tag is not a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RegistryPool[] ConnectItem()
        {
            return _FacadeGetter.SelectedItems.Cast<ListViewItem>().Select(record => new RegistryPool {
                methodPool = record.Tag as string,
            }).ToArray();
        }

        /// <summary>
        /// Returns false when no existing file in the task is read-only, without asking. Otherwise
        /// it asks once and maps Yes to true, No to false, and any other answer, such as Cancel, to
        /// null, so callers must handle three states.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool? RunItem(RegistryPool[] task)
        {
            string readOnlyFilename = null;
            foreach (var item in task)
            {
                var info = new FileInfo(item.methodPool);
                // A path that no longer exists is skipped. The loop stops at the first read-only
                // file, so at most one file name appears in the prompt.
                if (info.Exists && info.IsReadOnly)
                {
                    readOnlyFilename = item.methodPool;
                    break;
                }
            }

            if (readOnlyFilename != null)
            {
                // The resource text is a format string whose {0} receives the read-only path.
                var result = ValueItemComp.OrderAuthentication(string.Format(MusicTagWinApp.Properties.Resources.RestartState(), readOnlyFilename));
                switch (result)
                {
                    case DialogResult.Yes:
                        return true;
                    case DialogResult.No:
                        return false;
                    default:
                        return null;
                }
            }

            return false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DefineItem(object task, EventArgs second)
        {
            // When globalDefinition is set, the real work is queued with BeginInvoke and runs on
            // the UI thread after this event handler returns; when it is not set, the event is
            // ignored.
            if (globalDefinition)
            {
                BeginInvoke(new Action(RemoveInitializer));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateItem(object reference, EventArgs selection)
        {
            // Works the same way as DefineItem, but queues DestroyInitializer instead.
            if (globalDefinition)
            {
                BeginInvoke(new Action(DestroyInitializer));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConcatItem()
        {
            // innerWidth is the panel width minus its left margin, the Right value from
            // CustomizeMap, and both paddings. For example, 400 - 3 - 3 - 2 - 2 = 390, and every
            // stacked control gets that width.
            var panelSize = RevertList(m_ProcessDefinition);
            var innerWidth = panelSize.Width - m_ProcessDefinition.Margin.Left - CustomizeMap(m_ProcessDefinition).Right -
                m_ProcessDefinition.Padding.Left - m_ProcessDefinition.Padding.Right;
            m_ObserverGetter.Width = proxyGetter.Width = m_IndexerGetter.Width = productGetter.Width =
                m_AttrGetter.Width = customerGetter.Width = _InfoGetter.Width = m_ItemTokenizer.Width =
                    _AdapterGetter.Width = m_TokenizerGetter.Width = m_ModelDefinition.Width = innerWidth;
            // The editor area takes the full row width minus the neighbouring control and a 5-unit
            // gap, so it must be computed after the widths above are set.
            mapperGetter.Width = m_ObserverGetter.Width -
                strategyGetter.Width - ValueItemComp.ConcatAuthentication(5f, false);
            var height = m_ConsumerGetter.Height + m_StatusGetter.Height + ValueItemComp.ConcatAuthentication(6f, true);
            _DecoratorTokenizer.Height = height;
            _TaskGetter.Height = height;
            CalcMap(mapperGetter, height);
            // The editor width is split in half between the two pairs. For example, 300 gives 150
            // to each, and the decorator pair also loses the 5-unit gap that becomes its left
            // margin.
            _TaskGetter.Width = m_StatusGetter.Width = mapperGetter.Width / 2;
            _DecoratorTokenizer.Width = definitionTokenizer.Width = mapperGetter.Width / 2 - ValueItemComp.ConcatAuthentication(5f, false);
            _DecoratorTokenizer.Margin = new Padding(ValueItemComp.ConcatAuthentication(5f, false), 0, 0, 0);
            // The left margin centres databaseGetter inside m_QueueDefinition. For example, (200 -
            // 80) / 2 = 60.
            databaseGetter.Margin = new Padding((m_QueueDefinition.Width - UpdateMap(databaseGetter)) / 2,
                ValueItemComp.ConcatAuthentication(50f, false), 0, 0);

            // a is the space left beside m_QueueDefinition, b is the panel height, and bottom is
            // where m_SystemGetter ends. c says that bottom already overflows the panel, and e
            // says it would overflow if the square grew by the width gained since the last resize.
            var a = m_ModelDefinition.Width - m_QueueDefinition.Width;
            var b = m_ProcessDefinition.Height;
            var bottom = SortMap(m_SystemGetter).Y + m_SystemGetter.Height;
            var c = bottom > b;
            var e = bottom + (a - m_UtilsDefinition) > b;
            // Skips resizing only when the splitter has not moved and a has not shrunk below the
            // cached width. For example, with a cached width of 300, a equal to 300 and b no
            // taller than the cached height, the method returns here.
            if (pageDefinition == contextDefinition.SplitterDistance &&
                a >= m_UtilsDefinition &&
                ((a <= m_UtilsDefinition || c || e) &&
                 (b <= m_RuleDefinition || !_RoleDefinition || c)))
            {
                return;
            }

            // The square side is capped at the value ConcatAuthentication returns for 500. For
            // example, a = 700 with a cap of 500 gives a 500 by 500 square.
            if (a > ValueItemComp.ConcatAuthentication(500f, false))
            {
                a = ValueItemComp.ConcatAuthentication(500f, false);
            }

            m_ServerDefinition.Width = m_ServerDefinition.Height = a;
            m_ModelDefinition.Height = m_ServerDefinition.Height;
            pageDefinition = contextDefinition.SplitterDistance;
            // The cached width stores a after the cap, so the next call compares against the size
            // actually applied; the splitter distance, the height and the overflow flag are cached
            // alongside it for the skip test.
            m_UtilsDefinition = a;
            m_RuleDefinition = b;
            _RoleDefinition = c;
        }

        /// <summary>
        /// Collects the Tag string of the row in each StartInitializer entry into a set. Duplicate
        /// paths collapse to one element, and a non-string Tag is added once as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HashSet<string> LoginItem()
        {
            var revDevices = new HashSet<string>();
            foreach (var info in StartInitializer)
            {
                var (lvi, _) = info;
                revDevices.Add(lvi.Tag as string);
            }

            return revDevices;
        }

        /// <summary>
        /// Clears the visible rows first, then hands StartInitializer to CollectMap, and then runs
        /// ValidateRequest and CalcRequest with null arguments, in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogoutItem()
        {
            _FacadeGetter.Items.Clear();
            CollectMap(StartInitializer);
            ValidateRequest(null, null);
            CalcRequest(null);
        }
    }
}
