/*
 * Handles the form's UI language, list view columns, layout and file loading. It picks the UI
 * language and fills menu, button and column text from resource strings. It builds the list view's
 * columns from a column configuration and resizes panels to the main container's width. It also
 * collects the selected list entries, checks them for read-only files, clears the list, and loads
 * a new file set chosen in a dialog. Layout state kept in fields between calls decides whether the
 * picture area is resized again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Maps;
using MusicTagWinApp.Configurations;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Structs
{
    partial class ComposerProductStruct : Form
    {
        #region localization
        /// <summary>
        /// Resolves a language code and applies it to the whole form. A null argument reads the
        /// stored setting; a non-null one is stored and saved first. An empty result is replaced
        /// from the installed OS culture. For example, "zh-HK" gives "zh-CHT", "zh-SG" gives
        /// "zh-CHS" and "fr-FR" gives "en". Then it checks one language menu item, sets both thread
        /// cultures and reassigns every localized text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void LoginParser(string last = null)
        {
            if (last == null)
            {
                last = Settings.Default.Language;
            }
            else
            {
                // Saving here means a later call with no argument restores this choice. An empty
                // string passed in is saved as empty, so the OS fallback below runs again on every
                // later start.
                Settings.Default.Language = last;
                Settings.Default.Save();
            }
            // Reached when the stored setting is empty or the caller passed "", not only on first
            // run.
            if (string.IsNullOrEmpty(last))
            {
                var culture = System.Globalization.CultureInfo.InstalledUICulture.Name;
                // These exact culture names map to the traditional code. Every other culture is
                // only tested by its "zh" prefix on the next branch.
                if (culture == "zh-TW" || culture == "zh-HK" || culture == "zh-MO")
                {
                    last = "zh-CHT";
                }
                else
                {
                    last = culture.StartsWith("zh") ? "zh-CHS" : "en";
                }
            }
            RunMerchant(last);
            // All three items are cleared first so that exactly one ends up checked, whatever was
            // checked before.
            merchantContainer.Checked = false;
            _IdentifierContainer.Checked = false;
            _ParamsContainer.Checked = false;
            // "zh-CHS" is matched with plain equality, while the traditional code goes through
            // VerifyProducer. Any other value, "en" included, checks the English item.
            if (last == "zh-CHS")
            {
                _IdentifierContainer.Checked = true;
            }
            else if (VerifyProducer(last, "zh-CHT"))
            {
                _ParamsContainer.Checked = true;
            }
            else
            {
                merchantContainer.Checked = true;
            }
            // Both cultures must be set before the text assignments below, so that lookups
            // depending on the thread culture return the newly chosen language.
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(last);
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(last);
            Text = MusicTagWinApp.Properties.Resources.ExcludeBroadcaster();

            _CodeAdapter.Text = MusicTagWinApp.Properties.Resources.ExcludeBroadcaster();
            // Several items are given the same key ("ChgDirs", "AddDirs", "ManageDirs" and
            // others). Renaming a key means updating every item that shares it.
            _PageInterpreter.Text = threadInterpreter.GetString("menuStrip1.File");
            _TaskContainer.Text = threadInterpreter.GetString("menuStrip1.ChgDirs");
            workerContainer.Text = threadInterpreter.GetString("menuStrip1.ChgDirs");
            _ValueInterpreter.Text = threadInterpreter.GetString("menuStrip1.AddDirs");
            m_ReaderInterpreter.Text = threadInterpreter.GetString("menuStrip1.AddDirs");
            m_FieldContainer.Text = threadInterpreter.GetString("menuStrip1.ManageDirs");
            contextContainer.Text = (string)StopProducer(threadInterpreter, "menuStrip1.ManageDirs");
            policyContainer.Text = (string)StopProducer(threadInterpreter, "menuStrip1.Removetags");
            m_RulesContainer.Text = threadInterpreter.GetString("menuStrip1.Removetags");
            _ExporterContainer.Text = threadInterpreter.GetString("menuStrip1.Readtags");
            m_FilterContainer.Text = threadInterpreter.GetString("menuStrip1.Rename");
            _ProccesorContainer.Text = threadInterpreter.GetString("menuStrip1.OpenDirectory");
            m_ConsumerInterpreter.Text = (string)StopProducer(threadInterpreter, "menuStrip1.Save");
            DisableProducer(_AttributeInterpreter, threadInterpreter.GetString("menuStrip1.Exit"));
            m_ClientAdapter.Text = threadInterpreter.GetString("menuStrip1.Exit");

            m_QueueInterpreter.Text = threadInterpreter.GetString("menuStrip1.Edit");
            m_RegInterpreter.Text = threadInterpreter.GetString("menuStrip1.SelectAllFiles");
            m_MappingContainer.Text = (string)StopProducer(threadInterpreter, "menuStrip1.SelectAllFiles");
            decoratorContainer.Text = (string)StopProducer(threadInterpreter, "menuStrip1.UnSelectAllFiles");
            _EventContainer.Text = threadInterpreter.GetString("menuStrip1.UnSelectAllFiles");
            registryContainer.Text = threadInterpreter.GetString("menuStrip1.InvertSelectFiles");
            m_TokenAdapter.Text = threadInterpreter.GetString("menuStrip1.Undo");

            serviceAdapter.Text = threadInterpreter.GetString("menuStrip1.Undo");
            m_SpecificationContainer.Text = threadInterpreter.GetString("menuStrip1.RemoveItems");
            DisableProducer(m_RefContainer, threadInterpreter.GetString("menuStrip1.RemoveFiles"));
            m_RegContainer.Text = (string)StopProducer(threadInterpreter, "menuStrip1.Characterset");
            _PrototypeContainer.Text = threadInterpreter.GetString("menuStrip1.Characterset");
            m_TokenizerAdapter.Text = threadInterpreter.GetString("menuStrip1.chschtToolStripMenuItem");
            specificationAdapter.Text = threadInterpreter.GetString("menuStrip1.chschtToolStripMenuItem");
            DisableProducer(m_EventAdapter, threadInterpreter.GetString("menuStrip1.chtToChsToolStripMenuItem"));

            _ObjectAdapter.Text = threadInterpreter.GetString("menuStrip1.chtToChsToolStripMenuItem");
            DisableProducer(_ExporterAdapter, threadInterpreter.GetString("menuStrip1.chsToChtToolStripMenuItem"));
            valAdapter.Text = threadInterpreter.GetString("menuStrip1.chsToChtToolStripMenuItem");
            m_ValueContainer.Text = threadInterpreter.GetString("menuStrip1.TagsHistory");
            m_ReaderContainer.Text = threadInterpreter.GetString("menuStrip1.TagsHistory");
            DisableProducer(descriptorInterpreter, threadInterpreter.GetString("menuStrip1.Tools"));
            _ExceptionInterpreter.Text = threadInterpreter.GetString("menuStrip1.Options");
            DisableProducer(m_FacadeContainer, threadInterpreter.GetString("menuStrip1.Options"));
            m_PrinterInterpreter.Text = (string)StopProducer(threadInterpreter, "menuStrip1.Help");
            _RegistryAdapter.Text = threadInterpreter.GetString("menuStrip1.MusicTagWebsite");
            wrapperContainer.Text = (string)StopProducer(threadInterpreter, "menuStrip1.CheckForNewVersion");
            _ProccesorInterpreter.Text = threadInterpreter.GetString("menuStrip1.About");
            _InstanceInterpreter.Text = threadInterpreter.GetString("menuStrip1.Save");

            _DispatcherContainer.Text = (string)StopProducer(threadInterpreter, "menuStrip1.Language");
            merchantContainer.Text = threadInterpreter.GetString("menuStrip1.English");
            _IdentifierContainer.Text = threadInterpreter.GetString("menuStrip1.CHS");
            DisableProducer(_ParamsContainer, threadInterpreter.GetString("menuStrip1.CHT"));
            errorContainer.Text = threadInterpreter.GetString("menuStrip1.TagSources");
            _ReponseContainer.Text = threadInterpreter.GetString("menuStrip1.TagSources.Picture");
            m_ManagerContainer.Text = threadInterpreter.GetString("menuStrip1.TagSources.PictureDefault");
            m_ObserverContainer.Text = threadInterpreter.GetString("menuStrip1.TagSources.Lyric");
            m_WatcherContainer.Text = threadInterpreter.GetString("menuStrip1.TagSources.LyricDefault");
            _TestsContainer.Text = threadInterpreter.GetString("menuStrip1.TagSources.Combination");
            DisableProducer(_InvocationContainer, threadInterpreter.GetString("menuStrip1.TagSources.CombinationDefault"));
            accountContainer.Text = threadInterpreter.GetString("menuStrip1.TagSources.Default");
            composerContainer.Text = threadInterpreter.GetString("menuStrip1.TagSources.Default");
            DisableProducer(m_UtilsContainer, threadInterpreter.GetString("menuStrip1.TagSources.Default"));
            DisableProducer(m_TokenizerContainer, threadInterpreter.GetString("menuStrip1.View"));

            objectContainer.Text = threadInterpreter.GetString("menuStrip1.Refresh");
            DisableProducer(_ComparatorContainer, threadInterpreter.GetString("menuStrip1.Refresh"));

            _ImporterContainer.Text = threadInterpreter.GetString("menuStrip1.Customizecolumns");
            // Besides text, this also applies an image resource and tooltips for the panel buttons
            // through publisherContainer.
            ResolveProducer(m_ThreadContainer, MusicTagWinApp.Properties.Resources.overwrite);
            publisherContainer.SetToolTip(m_ThreadContainer, (string)StopProducer(threadInterpreter, "panel1.OverwritePictureAfterAdding"));
            publisherContainer.SetToolTip(_SystemContainer, threadInterpreter.GetString("panel1.EditLyric"));
            _InstanceContainer.Text = threadInterpreter.GetString("menuStrip1.Batch");

            _RecordContainer.Text = threadInterpreter.GetString("menuStrip1.Batch.Lyric");
            _RuleContainer.Text = threadInterpreter.GetString("menuStrip1.Batch.ReformatTimetag");
            _IssuerContainer.Text = threadInterpreter.GetString("menuStrip1.Batch.RemoveTimetag");
            m_MessageContainer.Text = threadInterpreter.GetString("menuStrip1.Batch.DeleteHeadTags");
            m_CandidateContainer.Text = threadInterpreter.GetString("menuStrip1.Batch.DeleteLinesOfBlankText");
            collectionContainer.Text = threadInterpreter.GetString("menuStrip1.Batch.SaveAsLrcFile");
            DisableProducer(_AttrContainer, threadInterpreter.GetString("menuStrip1.Batch.ImportLrcFile"));
            connectionContainer.Text = threadInterpreter.GetString("menuStrip1.Batch.ExtractCover");
            m_ModelContainer.Text = threadInterpreter.GetString("menuStrip1.Batch.AutoMatchTags");
            DisableProducer(m_ImporterAdapter, threadInterpreter.GetString("menuStrip1.Batch.Chscht"));
            DisableProducer(_PolicyAdapter, threadInterpreter.GetString("menuStrip1.Batch.TagsChtToChs"));
            DisableProducer(_RulesAdapter, threadInterpreter.GetString("menuStrip1.Batch.TagsChsToCht"));
            mapperAdapter.Text = threadInterpreter.GetString("menuStrip1.Batch.FilenameChtToChs");
            DisableProducer(_GetterAdapter, threadInterpreter.GetString("menuStrip1.Batch.FilenameChsToCht"));
            _MockContainer.Text = threadInterpreter.GetString("menuStrip1.Batch.FilenameRel");
            factoryAdapter.Text = threadInterpreter.GetString("statusStrip2.FilterLabel");

            // These items copy text from items already filled above instead of looking the key up
            // again. The block must stay after the primary assignments, or it would copy text in
            // the previous language.
            m_TagContainer.Text = _ExporterContainer.Text;
            dicContainer.Text = _RuleContainer.Text;
            m_RepositoryContainer.Text = _IssuerContainer.Text;
            _AnnotationContainer.Text = m_MessageContainer.Text;
            m_IndexerContainer.Text = m_CandidateContainer.Text;
            m_ExpressionContainer.Text = _AttrContainer.Text;
            statusContainer.Text = (string)PatchProducer(collectionContainer);
            baseContainer.Text = connectionContainer.Text;
            _ClassContainer.Text = (string)PatchProducer(m_ModelContainer);
            _ComparatorAdapter.Text = m_ImporterAdapter.Text;
            DisableProducer(singletonAdapter, _RulesAdapter.Text);
            DisableProducer(m_ParameterAdapter, _PolicyAdapter.Text);
            m_InterceptorAdapter.Text = mapperAdapter.Text;
            m_CustomerAdapter.Text = _GetterAdapter.Text;
            _SchemaContainer.Text = (string)PatchProducer(_MockContainer);

            // Both Text and Image are copied from the primary items, so these items stay visually
            // identical to the ones they mirror.
            m_BridgeContainer.Text = m_ConsumerInterpreter.Text;
            PostProducer(m_BridgeContainer, m_ConsumerInterpreter.Image);
            m_ProducerContainer.Text = policyContainer.Text;
            m_ProducerContainer.Image = policyContainer.Image;
            DisableProducer(pageContainer, _ExporterContainer.Text);
            PostProducer(pageContainer, _ExporterContainer.Image);
            descriptorContainer.Text = m_RegContainer.Text;
            descriptorContainer.Image = m_RegContainer.Image;
            procContainer.Text = m_ValueContainer.Text;
            procContainer.Image = m_ValueContainer.Image;
            m_StubContainer.Text = m_FilterContainer.Text;
            m_StubContainer.Image = m_FilterContainer.Image;
            _ListenerContainer.Text = m_SpecificationContainer.Text;
            _ListenerContainer.Image = m_SpecificationContainer.Image;
            _VisitorContainer.Text = m_RefContainer.Text;
            _VisitorContainer.Image = m_RefContainer.Image;
            methodContainer.Text = (string)PatchProducer(_ProccesorContainer);
            methodContainer.Image = _ProccesorContainer.Image;

            // Each entry's Key is the resource key, and the control in Value.Item1 receives the
            // translated text.
            foreach (var optionsToken in CalcMerchant)
            {
                optionsToken.Value.Item1.Text = MusicTagWinApp.Properties.Resources.InsertBroadcaster.GetString(optionsToken.Key);
            }
            foreach (ColumnHeader columnHeader in queueContainer.Columns)
            {
                // The resource key for each column comes from ComputeProducer applied to the
                // header itself.
                columnHeader.Text = MusicTagWinApp.Properties.Resources.InsertBroadcaster.GetString((string)ComputeProducer(columnHeader));
            }
            foreach (Button button in ForgotMerchant())
            {
                // InitProducer is called once per button with no argument.
                publisherContainer.SetToolTip(button, (string)InitProducer());
            }
            foreach (ToolStripItem menu in globalAdapter.DropDownItems)
            {
                // Drop-down items keep their resource key in Tag. A Tag that is not a string
                // becomes null through the "as" cast.
                menu.Text = MusicTagWinApp.Properties.Resources.InsertBroadcaster.GetString(menu.Tag as string);
            }
            globalAdapter.Text = ((ResourceManager)NewProducer()).GetString(AddProducer(globalAdapter) as string);
        }
        #endregion
        #region resize
        /// <summary>
        /// Builds the list view columns from the column configuration returned by ChangeMerchant,
        /// then sets up the small image list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ChangeParser()
        {
            ListView.ColumnHeaderCollection columnHeaders = (ListView.ColumnHeaderCollection)CancelProducer(queueContainer);

            foreach (DecoratorAlgoMap.ColumnHeaderInfo columnShow in ChangeMerchant())
            {
                ColumnHeader columnHeader = new ColumnHeader();
                DefineProducer(columnHeader, columnShow.Name);
                // A hidden column is kept with width 0 instead of being left out. For example,
                // width 120 with isShow false gives 0, so the column can be shown again without
                // rebuilding.
                columnHeader.Width = columnShow.isShow ? columnShow.width : 0;
                CompareProducer(columnHeader, columnShow.textAlign);
                // The full configuration object is kept in Tag for later use of the column's
                // settings.
                columnHeader.Tag = columnShow;
                columnHeaders.Add(columnHeader);
            }
            // Display order is set in a second pass, only after every column exists, so each
            // displayIndex refers to the complete set of columns. The lookup by name relies on
            // DefineProducer having given each header that name; an unknown name returns null from
            // the indexer.
            foreach (DecoratorAlgoMap.ColumnHeaderInfo optionAccessConfigStruct in ChangeMerchant())
            {
                columnHeaders[optionAccessConfigStruct.Name].DisplayIndex = optionAccessConfigStruct.displayIndex;
            }
            CustomizeProducer(ConnectMerchant(), ColorDepth.Depth32Bit);
            // The image list is square, with each side set to the value RuleResolver.StartAlgo
            // returns for 20.
            ConnectMerchant().ImageSize = new Size(RuleResolver.StartAlgo(20f, false), RuleResolver.StartAlgo(20f, false));
            queueContainer.SmallImageList = ConnectMerchant();
        }
        #endregion

        /// <summary>
        /// Plain pass-through to the bridgeInterpreter field.
        /// </summary>
        FormPosSizeInfo MainFormPosSizeInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bridgeInterpreter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { bridgeInterpreter = value; }
        }

        /// <summary>
        /// Plain pass-through to the m_ProducerInterpreter field.
        /// </summary>
        MerchantContainerConfig.SortSetting SortSetting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ProducerInterpreter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ProducerInterpreter = value; }
        }

        /// <summary>
        /// Returns the Tag of each selected list item as a ProccesorList, in the order of
        /// SelectedItems. An empty selection gives an empty array, and a Tag of another type throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ProccesorList[] ConcatParser()
        {
            return (from ListViewItem item in queueContainer.SelectedItems
                    select (ProccesorList)item.Tag).ToArray();
        }

        /// <summary>
        /// Returns false when no entry's path is an existing read-only file, and does so without
        /// asking. Otherwise it asks about the first such file only: Yes gives true, No gives
        /// false, and any other dialog result gives null, so callers must handle all three states.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool? ConnectParser(ProccesorList[] res)
        {
            string readonlyFile;

            // FirstOrDefault stops at the first match, so only one file name appears in the
            // prompt. FileInfo is built for every path it checks, so a malformed or empty path
            // throws ArgumentException.
            readonlyFile = (from readonlyList in res
                            let create = new FileInfo(readonlyList.instanceList)
                            where create.Exists && create.IsReadOnly
                            select readonlyList.instanceList).FirstOrDefault();
            if (readonlyFile != null)
            {
                switch (RuleResolver.NewAlgo(string.Format(MusicTagWinApp.Properties.Resources.EnableDecorator(), readonlyFile)))
                {
                    case DialogResult.Yes:
                        return true;
                    case DialogResult.No:
                        return false;
                    default:
                        return null;
                }
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void InstantiateParser(object sender, EventArgs e)
        {
            // The handler does nothing unless serverInterpreter is set.
            if (serverInterpreter)
            {
                LogoutProducer(this, new Action(AwakeMerchant));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CustomizeParser(object sender, EventArgs e)
        {
            if (serverInterpreter)
            {
                // BeginInvoke queues QueryMerchant on the form's message loop, so it runs after
                // this handler returns rather than inside it.
                BeginInvoke(new Action(QueryMerchant));
            }
        }

        /// <summary>
        /// Lays out the main panels to the usable width of m_IssuerInterpreter. It then resizes the
        /// picture area only when the splitter, picture height or overflow state has changed since
        /// the last applied resize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void VerifyParser()
        {
            Size clientSize = m_IssuerInterpreter.ClientSize;
            // Usable width is the client width minus both horizontal margins and paddings. For
            // example, 800 − 3 − 3 − 2 − 2 = 790.
            int mainWidth = clientSize.Width - m_IssuerInterpreter.Margin.Left - m_IssuerInterpreter.Margin.Right - m_IssuerInterpreter.Padding.Left - m_IssuerInterpreter.Padding.Right;

            m_AlgoContainer.Width = wrapperInterpreter.Width = mainWidth;
            helperContainer.Width = mainWidth;
            databaseAdapter.Width = mainWidth;
            m_WriterContainer.Width = mainWidth;
            _RoleContainer.Width = mainWidth;
            m_PredicateContainer.Width = mainWidth;
            clientContainer.Width = mainWidth;
            m_CodeContainer.Width = mainWidth;
            m_InterceptorContainer.Width = mainWidth;
            TestProducer(_ParameterContainer, mainWidth);

            // The right panel takes what remains of _ParameterContainer after m_SingletonContainer
            // and a StartAlgo(5) gap.
            _ProductAdapter.Width = _ParameterContainer.Width - m_SingletonContainer.Width - RuleResolver.StartAlgo(5f, false);
            int panelHeight = _ContainerAdapter.Height + m_AdapterAdapter.Height + RuleResolver.StartAlgo(6f, true);
            dispatcherAdapter.Height = panelHeight;
            interpreterAdapter.Height = panelHeight;
            _ProductAdapter.Height = panelHeight;
            int halfWidth = _ProductAdapter.Width / 2;
            m_AdapterAdapter.Width = halfWidth;
            interpreterAdapter.Width = halfWidth;
            // These two panels are narrower than half by the StartAlgo(5) value, and
            // dispatcherAdapter gets a left margin of that same value. For a 600-wide panel, that
            // is 300 − gap each, plus the gap as margin.
            int identifierWidth = _ProductAdapter.Width / 2 - RuleResolver.StartAlgo(5f, false);
            identifierAdapter.Width = identifierWidth;
            dispatcherAdapter.Width = identifierWidth;
            dispatcherAdapter.Margin = new Padding(RuleResolver.StartAlgo(5f, false), 0, 0, 0);

            // The left margin centers m_ThreadContainer horizontally in _ProcInterpreter. With
            // widths 200 and 48, integer division gives (200 − 48) / 2 = 76.
            m_ThreadContainer.Margin = new Padding((_ProcInterpreter.Width - MapProducer(m_ThreadContainer)) / 2, RuleResolver.StartAlgo(50f, false), 0, 0);
            int pictureHeight = MapProducer(wrapperInterpreter) - MapProducer(_ProcInterpreter);
            int height = m_IssuerInterpreter.Height;
            int bottom = stateContainer.Location.Y + stateContainer.Height;
            // overflow is true when the bottom of stateContainer already lies below the container.
            // overflowAfter predicts the same after the picture grows by its change since the last
            // applied height.
            bool overflow = bottom > height;
            bool overflowAfter = bottom + (pictureHeight - _ListenerInterpreter) > height;

            // A resize happens if the splitter moved, the picture shrank, it grew with no overflow
            // now or after, or the container got taller after a recorded overflow that is now
            // gone. Example: last height 300, new 350, bottom 700, height 720 → overflowAfter is
            // 750 > 720, so growth alone does not resize.
            bool resize = structInterpreter != m_RuleInterpreter.SplitterDistance
                || pictureHeight < _ListenerInterpreter
                || (pictureHeight > _ListenerInterpreter && !overflow && !overflowAfter)
                || (height > _RefInterpreter && _VisitorInterpreter && !overflow);
            if (!resize)
            {
                return;
            }

            // The applied height is capped at the StartAlgo(500) value.
            if (pictureHeight > RuleResolver.StartAlgo(500f, false))
            {
                pictureHeight = RuleResolver.StartAlgo(500f, false);
            }
            ChangeProducer(iteratorInterpreter, pictureHeight);
            TestProducer(iteratorInterpreter, pictureHeight);
            // wrapperInterpreter takes the height iteratorInterpreter actually ended with, which
            // may differ from pictureHeight.
            wrapperInterpreter.Height = iteratorInterpreter.Height;

            // These four fields are updated only when a resize ran, so the next call compares
            // against the last applied layout. The stored picture height is the capped value.
            structInterpreter = m_RuleInterpreter.SplitterDistance;
            _ListenerInterpreter = pictureHeight;
            _RefInterpreter = height;
            _VisitorInterpreter = overflow;
        }

        /// <summary>
        /// Collects the string Tags of the Item1 controls in CloneMerchant. Duplicates collapse
        /// into one entry, and any non-string Tag adds a single null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        HashSet<string> StartParser()
        {
            HashSet<string> helperValue = new HashSet<string>();
            foreach (var sorterConfig in CloneMerchant)
            {
                helperValue.Add(sorterConfig.Item1.Tag as string);
            }

            return helperValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CalcParser()
        {
            // Items and CloneMerchant are cleared together so they stay in step. The two calls
            // after them then run with null arguments for an empty list.
            queueContainer.Items.Clear();
            CloneMerchant.Clear();
            SelectDispatcher(null, null);
            UpdateDispatcher(null);
        }

        /// <summary>
        /// Opens the directory dialog and, only on OK, replaces the current list with the files it
        /// yields. Cancelling returns before anything is cleared, so the existing list stays as it
        /// was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CheckParser(object sender, EventArgs e)
        {
            CodeResolverPage codeResolverPage;
            ReaderList readerList;
            RulesProduct rules;

            codeResolverPage = new CodeResolverPage();
            // The dialog page holds a reference back to this form and to a fresh configuration
            // object.
            codeResolverPage.valueList = this;
            codeResolverPage.wrapperList = new ProductContainerConfig();
            if (codeResolverPage.wrapperList.CancelAdapter(true, true) != DialogResult.OK)
            {
                return;
            }
            readerList = new ReaderList();
            readerList.m_TokenIdentifier = codeResolverPage;

            // Old state is cleared only after the dialog succeeds, so loading never starts from a
            // list that is partly cleared.
            ResolveMerchant().Clear();
            CalcParser();
            // The list must exist before the ForEach below, because each entry is handed to
            // readerList.EnableSpecification.
            readerList.m_ProcList = new List<ListViewFileSettingFileInfo>();
            readerList.m_TokenIdentifier.wrapperList.NewAdapter().ForEach(readerList.EnableSpecification);
            EnableMerchant();
            // RulesProduct is built from DestroyList() after EnableMerchant, and ValidateContainer
            // runs only after CloneParser has received the collected files.
            rules = new RulesProduct(DestroyList());
            CloneParser(readerList.m_ProcList, rules);
            rules.ValidateContainer();
        }
    }
}
