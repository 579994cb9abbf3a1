/*
 * Sets up and relabels the controls of a Windows Forms window, then loads files and folders into
 * its list view. ManageService gives buttons icons and tags and hooks size handlers. PopService
 * builds the filter-type dropdown from saved settings. AssetService binds each tag field to a
 * combo box and label. CountService picks and saves a UI language, then re-reads every localized
 * text. ViewService builds the list columns, the layout handlers resize controls, and the loading
 * handlers confirm a RegConfigurationEntry dialog, clear the list through SelectTemplate and pass
 * the chosen paths to SearchTemplate, which reports progress through a ResolverPredicateProducer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using MusicTag.Producers;
using MusicTagWinApp;
using MusicTagWinApp.Database;
using static MusicTagWinApp.Wrappers.RuleWrapper;

namespace MusicTag.Filters
{
    internal partial class ContextIdentifierFilter : Form
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ManageService()
        {
            // managerHandle holds this form and the control arrays built below, so the event
            // handlers created from it later can reach the same controls.
            var managerHandle = new MappingProperty{
            _FilterProperty = this
            };
            // The font directory has to be set before any AsImage call below, because every icon
            // in this method is drawn from that font.
            FontAwesome.SetFontFileDirectory(global::MusicTagWinApp.Queues.ErrorService.PushPredicate() + "font");
            FontAwesome.DefaultProperties.Size = 18;
            FontAwesome.DefaultProperties.ShowBorder = false;

            // One wrench image is shared by every button that FlushProperty returns, rather than
            // each button getting its own copy.
            Image noImg = FontAwesome.Type.Wrench.AsImage(null);
            // These eleven controls each get a SizeChanged handler in the loop below that knows
            // its position in this array.
            managerHandle.clientProperty = new[] { _PublisherProduct, queueProduct, _ClientProduct, composerProduct, recordSetter, bridgeSetter, m_BroadcasterProduct, m_FactoryProduct, _StructProduct, _SingletonSetter, _SpecificationProduct };
            managerHandle._ManagerProperty = new[] { requestProduct, _InvocationProduct, m_ProccesorProduct, m_DatabaseProduct, m_ExporterSetter, _InterceptorSetter, readerProduct, m_InterpreterProduct, _ParameterProduct, m_TestsSetter, m_EventProduct };
            // Union appends m_DicProduct after the eleven combo boxes and drops any duplicates, so
            // the sequence has twelve entries unless m_DicProduct is already among them.
            var cmbs = managerHandle._ManagerProperty.Union(new[] { m_DicProduct});
            GetProperty(new[] { mappingProduct, m_ManagerProduct, filterProduct, _ObserverProduct, _CodeSetter, contextSetter, m_InfoProduct, _TaskProduct, _ModelProduct, m_MerchantSetter, m_RuleProduct, _TokenizerProduct });


            // The enumerator is shared and moves forward once per button, so the buttons step
            // through the combo sequence in order.
            managerHandle._QueueProperty = cmbs.GetEnumerator();
            foreach (var statisticsHandle in FlushProperty())
            {
                    managerHandle._QueueProperty.MoveNext();
                    statisticsHandle.Image = noImg;
                    statisticsHandle.Text = "";
                    // The predicate is built from AssetThread only on the first button and is then
                    // reused from composerProperty. First throws if no entry of PublishError
                    // matches.
                    statisticsHandle.Tag = PublishError().First(managerHandle.composerProperty ?? (managerHandle.composerProperty = managerHandle.AssetThread)).Key;
                    statisticsHandle.Click += ComputeError;
            }

            for (int myIndex = 0; myIndex < managerHandle.clientProperty.Length; myIndex++)
            {
                // Each ObserverProperty keeps its own index, so ViewThread can tell which of the
                // clientProperty controls changed size.
                var regionHandle = new ObserverProperty
                {
                infoProperty = managerHandle,
                broadcasterProperty = myIndex
                };
                managerHandle.clientProperty[myIndex].SizeChanged += regionHandle.ViewThread;
            }
            // This control is not in clientProperty, so it gets the shared CountThread handler
            // instead of an indexed one.
            m_ContextProduct.SizeChanged += managerHandle.CountThread;

            recordProduct.Image = FontAwesome.Type.AngleLeft.AsImage(null);
            codeProduct.Image = FontAwesome.Type.AngleRight.AsImage(null);
            m_CollectionProduct.Image = FontAwesome.Type.Edit.AsImage(null);

            // The text is cleared so that these buttons show only their icons.
            recordProduct.Text = "";
            codeProduct.Text = "";
            m_CollectionProduct.Text = "";

            _RegProduct.Image = global::MusicTagWinApp.Properties.Resources.OrderListener();
            _RegProduct.SizeMode = PictureBoxSizeMode.CenterImage;

            // The checkbox starts from the saved OverwritePictureboxPicture setting.
            m_MessageProduct.Checked = global::MusicTagWinApp.Properties.Settings.Default.OverwritePictureboxPicture;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopService()
        {
            // structHandle carries this form, the dropdown's item collection and the current type,
            // so the click handlers and the RevertThread predicate can share them.
            var structHandle = new FactoryProperty{
            _StructProperty = this
            };
            // "any" always comes first. Union keeps first-seen order and removes duplicates, so
            // "any" appears once even if RevertError also yields it.
            IEnumerable<string> noAny = new[] { "any" }.Union(RevertError());

            structHandle._TaskProperty = _PoolSetter.DropDownItems;
            using (IEnumerator<string> someEnumerator = noAny.GetEnumerator())
            {
                while (someEnumerator.MoveNext())
                {
                    // Each menu item gets its own ExpressionPropertySchema that holds its key, so
                    // RegisterProxy knows which entry was clicked.
                    var intHandle = new ExpressionPropertySchema
                    {
                        m_TokenizerProperty = structHandle,


                        m_RuleProperty = someEnumerator.Current
                    };

                    // Tag keeps the raw key while Text holds the localized string. CountService
                    // later re-localizes every item from this Tag.
                    var hsh = new ToolStripMenuItem
                    {
                        Tag = intHandle.m_RuleProperty,
                        Text = global::MusicTagWinApp.Properties.Resources.LogoutMethod.GetString(intHandle.m_RuleProperty)



                    };

                    hsh.Click += intHandle.RegisterProxy;


                    intHandle.m_TokenizerProperty._TaskProperty.Add(hsh);
                }

            }

            structHandle._ModelProperty = global::MusicTagWinApp.Properties.Settings.Default.FilterListViewType;
            string definitionHandle = global::MusicTagWinApp.Properties.Settings.Default.FilterListViewKeyword;

            // A blank saved type falls back to the first item's key. That key is "any" when the
            // dropdown held no items before this method ran.
            if (string.IsNullOrWhiteSpace(structHandle._ModelProperty))
            {
                structHandle._ModelProperty = structHandle._TaskProperty[0].Tag as string;
            }
            // The dropdown's own Tag stores the current key, so CountService can re-localize its
            // caption.
            _PoolSetter.Tag = structHandle._ModelProperty;
            _PoolSetter.Text = MusicTagWinApp.Properties.Resources.LogoutMethod.GetString(
                structHandle._ModelProperty);
            // Marks the menu entry chosen by RevertThread. First throws InvalidOperationException
            // if no item matches, for example when the saved type is no longer offered.
            structHandle._TaskProperty.Cast<ToolStripMenuItem>().First(structHandle.RevertThread).Checked = true;

            _AuthenticationSetter.Text = definitionHandle;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssetService()
        {
            // Every call pairs a tag field key with its combo box and its label. Twelve fields are
            // bound through VerifyError in this fixed order.
            Action<string, ComboBox, Label> actionHandle =VerifyError;
            actionHandle("title", requestProduct, importerProduct);
            actionHandle("artist", _InvocationProduct, tokenProduct);
            actionHandle("album", m_ProccesorProduct, _WatcherProduct);
            actionHandle("year", m_DatabaseProduct, _ResolverProduct);
            actionHandle("trackstr", m_ExporterSetter, _DecoratorSetter);
            actionHandle("discstr", _InterceptorSetter, _ProducerSetter);
            actionHandle("genre", readerProduct, algoProduct);
            actionHandle("albumartist", m_InterpreterProduct, m_InstanceProduct);
            actionHandle("composer", _ParameterProduct, classProduct);
            actionHandle("lyricist", m_TestsSetter, m_CollectionSetter);
            actionHandle("comment", m_EventProduct, _ItemProduct);
            actionHandle("lyrics", m_DicProduct, _CreatorProduct);
        }
        private MusicTagWinApp.FormPosSizeInfo MainFormPosSizeInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_IssuerProduct;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_IssuerProduct = value;
            }
        }

        private RecordErrorConsumer.SortSetting SortSetting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return prototypeProduct;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                prototypeProduct = value;
            }
        }

        /// <summary>
        /// Casts the Tag of every selected list item to IssuerParserFactory. An empty selection
        /// gives an empty array, and a Tag of another type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IssuerParserFactory[] FindService()
        {
            return (from ListViewItem li in initializerSetter.SelectedItems
                    select (IssuerParserFactory)li.Tag).ToArray();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CountService(string language = null)
        {
            // A non-null language is a new choice and is saved at once. Null means the saved
            // setting is used.
            if (language != null)
            {
                global::MusicTagWinApp.Properties.Settings.Default.Language = language;
                global::MusicTagWinApp.Properties.Settings.Default.Save();
            }
            else
            {
                language = global::MusicTagWinApp.Properties.Settings.Default.Language;
            }
            // With no saved language, the OS UI culture decides. zh-TW, zh-HK and zh-MO give
            // "zh-CHT", any other "zh" culture such as "zh-SG" gives "zh-CHS", and anything else,
            // such as "fr-FR", gives "en".
            if (string.IsNullOrEmpty(language))
            {
                string lang = CultureInfo.InstalledUICulture.Name;
                if (lang == "zh-TW" || lang == "zh-HK" || lang == "zh-MO")
                    language = "zh-CHT";
                else
                {
                    language = CultureInfo.InstalledUICulture.Name.StartsWith("zh") ? "zh-CHS" : "en";
                }
            }

            ReadError(language);

            // All three language checkmarks are cleared first, so exactly one ends up checked. The
            // default branch covers every value other than the two Chinese ones.
            producerProduct.Checked = false;
            m_BridgeProduct.Checked = false;
            _InterceptorProduct.Checked = false;
            switch (language)
            {
                case "zh-CHS":
                    m_BridgeProduct.Checked = true;
                    break;
                case "zh-CHT":
                    _InterceptorProduct.Checked = true;
                    break;
                default:
                    producerProduct.Checked = true;
                    break;
            }
            // The thread's UI culture must be switched before the resource lookups below, or they
            // would return text in the old language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            // リソースの再取得と設定
            this.Text = MusicTagWinApp.Properties.Resources.CountMethod();

            // menuStrip1
            _IteratorProduct.Text =
_ObjectProduct.GetString("menuStrip1.File");
            // Menu items and their toolbar counterparts read the same resource key, which is why
            // several keys repeat below.
            m_PredicateSetter.Text =
_ObjectProduct.GetString("menuStrip1.ChgDirs");
            _PrinterSetter.Text =
_ObjectProduct.GetString("menuStrip1.ChgDirs");
            helperProduct.Text =
_ObjectProduct.GetString("menuStrip1.AddDirs");
            rulesProduct.Text =
_ObjectProduct.GetString("menuStrip1.AddDirs");
            mockSetter.Text =
_ObjectProduct.GetString("menuStrip1.ManageDirs");
            valueSetter.Text =
_ObjectProduct.GetString("menuStrip1.ManageDirs");
            callbackProduct.Text =
_ObjectProduct.GetString("menuStrip1.Removetags");
            m_ParamsProduct.Text =
_ObjectProduct.GetString("menuStrip1.Removetags");
            m_ConfigProduct.Text =
_ObjectProduct.GetString("menuStrip1.Readtags");
            definitionSetter.Text =
_ObjectProduct.GetString("menuStrip1.Rename");
            m_ConnectionSetter.Text =
_ObjectProduct.GetString("menuStrip1.OpenDirectory");
            consumerProduct.Text =
_ObjectProduct.GetString("menuStrip1.Save");
            m_StatusProduct.Text =
_ObjectProduct.GetString("menuStrip1.Exit");
            _InitializerProduct.Text =
_ObjectProduct.GetString("menuStrip1.Edit");
            m_ProcessProduct.Text =
_ObjectProduct.GetString("menuStrip1.SelectAllFiles");
            repositoryProduct.Text =
_ObjectProduct.GetString("menuStrip1.SelectAllFiles");
            m_VisitorProduct.Text =
_ObjectProduct.GetString("menuStrip1.UnSelectAllFiles");
            wrapperProduct.Text =
_ObjectProduct.GetString("menuStrip1.UnSelectAllFiles");
            annotationProduct.Text =
_ObjectProduct.GetString("menuStrip1.InvertSelectFiles");
            m_AdapterSetter.Text =
_ObjectProduct.GetString("menuStrip1.Undo");
            _AccountSetter.Text =
_ObjectProduct.GetString("menuStrip1.Undo");

            dispatcherProduct.Text =
_ObjectProduct.GetString("menuStrip1.RemoveItems");
            proxySetter.Text =
_ObjectProduct.GetString("menuStrip1.RemoveFiles");
            m_ProcessSetter.Text =
_ObjectProduct.GetString("menuStrip1.Characterset");
            m_BaseProduct.Text =
_ObjectProduct.GetString("menuStrip1.Characterset");
            helperSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagsHistory");
            m_RulesSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagsHistory");
            _StateProduct.Text =
_ObjectProduct.GetString("menuStrip1.Tools");
            m_StrategyProduct.Text =
_ObjectProduct.GetString("menuStrip1.Options");
            m_IdentifierSetter.Text =
_ObjectProduct.GetString("menuStrip1.Options");
            m_RefProduct.Text =
_ObjectProduct.GetString("menuStrip1.Help");

            _AnnotationSetter.Text =
_ObjectProduct.GetString("menuStrip1.MusicTagWebsite");
            paramSetter.Text =
_ObjectProduct.GetString("menuStrip1.CheckForNewVersion");
            m_ConnectionProduct.Text =
_ObjectProduct.GetString("menuStrip1.About");

            _FacadeProduct.Text =
_ObjectProduct.GetString("menuStrip1.Save");
            m_ServerProduct.Text =
_ObjectProduct.GetString("menuStrip1.Language");
            producerProduct.Text =
_ObjectProduct.GetString("menuStrip1.English");

            m_BridgeProduct.Text =
_ObjectProduct.GetString("menuStrip1.CHS");
            _InterceptorProduct.Text =
_ObjectProduct.GetString("menuStrip1.CHT");

            _ObjectSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources");
            reponseSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources.Picture");


            _CustomerSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources.PictureDefault");
            productSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources.Lyric");



            _ServiceSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources.LyricDefault");
            _TemplateSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources.Combination");
            m_ErrorSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources.CombinationDefault");


            m_ConfigurationSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources.Default");
            m_SetterSetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources.Default");

            _PropertySetter.Text =
_ObjectProduct.GetString("menuStrip1.TagSources.Default");

            comparatorProduct.Text =
_ObjectProduct.GetString("menuStrip1.View");
            _SystemProduct.Text =
_ObjectProduct.GetString("menuStrip1.Refresh");
            schemaProduct.Text =
_ObjectProduct.GetString("menuStrip1.Refresh");
            m_PageProduct.Text =
_ObjectProduct.GetString("menuStrip1.Customizecolumns");

            // panel
            m_MessageProduct.Text =
MusicTagWinApp.Properties.Resources.overwrite;
            procProduct.SetToolTip(
                m_MessageProduct,
_ObjectProduct.GetString("panel1.OverwritePictureAfterAdding"));
            procProduct.SetToolTip(
                m_CollectionProduct,
_ObjectProduct.GetString("panel1.EditLyric"));

            // contextMenuStrip1
            _FacadeSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch");
            valSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch.Lyric");
            m_ContainerSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch.ReformatTimetag");
            _ExpressionSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch.RemoveTimetag");
            requestSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch.DeleteHeadTags");
            _ImporterSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch."
                + "DeleteLinesOfBlankText");
            _TokenSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch."
                + "SaveAsLrcFile");
            m_InvocationSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch.ImportLrcFile");
            _InterpreterSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch.ExtractCover");
            _ParameterSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch."
                + "AutoMatchTags");
            dicSetter.Text =
_ObjectProduct.GetString("menuStrip1.Batch.FilenameRel");

            // panel
            _MapperSetter.Text =
_ObjectProduct.GetString("statusStrip2.FilterLabel");

            // explorerBar1
            eventSetter.Text = m_ConfigProduct.Text;
            // These assignments copy text already set above, so they must stay after the
            // assignments of their sources.
            _ResolverSetter.Text = m_ContainerSetter.Text;
            databaseSetter.Text = _ExpressionSetter.Text;
            _ReaderSetter.Text = requestSetter.Text;
            algoSetter.Text = _ImporterSetter.Text;
            m_InstanceSetter.Text = m_InvocationSetter.Text;
            m_ProccesorSetter.Text = _TokenSetter.Text;
            _ClassSetter.Text = _InterpreterSetter.Text;
            m_ItemSetter.Text = _ParameterSetter.Text;
            creatorSetter.Text = dicSetter.Text;

            // Toolbar items take both text and image from their menu counterparts, so changing a
            // menu icon also changes the toolbar.
            m_ListenerSetter.Text =
consumerProduct.Text;
            m_ListenerSetter.Image =
consumerProduct.Image;

            _IssuerSetter.Text =
callbackProduct.Text;
            _IssuerSetter.Image =
callbackProduct.Image;

            iteratorSetter.Text =
m_ConfigProduct.Text;
            iteratorSetter.Image =
m_ConfigProduct.Image;

            _StateSetter.Text =
m_ProcessSetter.Text;
            _StateSetter.Image =
m_ProcessSetter.Image;

            _FieldSetter.Text =
helperSetter.Text;
            _FieldSetter.Image =
helperSetter.Image;

            m_RoleSetter.Text =
definitionSetter.Text;
            m_RoleSetter.Image =
definitionSetter.Image;

            threadSetter.Text =
dispatcherProduct.Text;
            threadSetter.Image =
dispatcherProduct.Image;

            m_WorkerSetter.Text =
proxySetter.Text;
            m_WorkerSetter.Image =
proxySetter.Image;

            getterSetter.Text =
m_ConnectionSetter.Text;
            getterSetter.Image =
m_ConnectionSetter.Image;

            // warning panels
            foreach (KeyValuePair<string, (Label, EventHandler)> tup in PopError)
            {
                // Each PopError key doubles as the resource name for its warning label.
                tup.Value.Item1.Text = MusicTagWinApp.Properties.Resources.LogoutMethod.GetString(tup.Key);
            }
            // columnHeader
            foreach (ColumnHeader header in initializerSetter.Columns)
            {
                // Headers are localized by Name, which ViewService sets from
                // ColumnHeaderInfo.Name.
                header.Text = MusicTagWinApp.Properties.Resources.LogoutMethod.GetString(header.Name);
            }

            // hint
            foreach (Button btn in FlushProperty())
            {
                // Every button from FlushProperty gets the same tooltip text.
                procProduct.SetToolTip(btn, MusicTagWinApp.Properties.Resources.DestroyCandidate());
            }

            // dropdown menuitem text
            foreach (ToolStripItem item in _PoolSetter.DropDownItems)
            {
                // Dropdown items are re-localized from the keys that PopService put in their Tag.
                item.Text = MusicTagWinApp.Properties.Resources.LogoutMethod
                    .GetString(item.Tag as string);
            }
            _PoolSetter.Text = MusicTagWinApp.Properties.Resources.LogoutMethod
            .GetString(_PoolSetter.Tag as string);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ViewService()
        {
            // Columns are added in QueryError order. A hidden column stays in the list with width
            // 0, so it can be shown again without being recreated.
            var indexHandle = initializerSetter.Columns;
            // タグ項目初期化用のプロパティを使用して初期化する
            foreach (ColumnHeaderInfo headerInfo in QueryError())
            {
                var headerHandle = new ColumnHeader
                {
                    Name = headerInfo.Name,
                    Width = (headerInfo.isShow ? headerInfo.width : 0),
                    TextAlign = headerInfo.textAlign,
                    Tag = headerInfo
                };
                indexHandle.Add(headerHandle);
            }

            // タグ項目の表示順を変更する
            foreach (ColumnHeaderInfo headerInfo in QueryError())
            {
                // DisplayIndex is set in a second pass, after every header exists in the
                // collection. The lookup is by Name, so names must be unique.
                indexHandle[headerInfo.Name].DisplayIndex = headerInfo.displayIndex;
            }

            // AddError is called three times here. These settings only reach the list view if it
            // returns the same ImageList each time.
            AddError().ColorDepth = ColorDepth.Depth32Bit;
            AddError().ImageSize = new Size(20, 20);
            initializerSetter.SmallImageList = AddError();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RevertService(object task, EventArgs second)
        {
            // SortError is queued with BeginInvoke, so it runs on the UI thread after the current
            // event has finished. It is queued only while _CandidateProduct is true.
            if (_CandidateProduct)
            {
                this.BeginInvoke(new Action(SortError));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterTemplate(object first, System.EventArgs caller)
        {
            // The three controls fill the inner width of _FieldProduct. For example, a width of
            // 300 with padding of 5 on each side gives 290.
            accountProduct.Width = exceptionProduct.Width = _FieldProduct.Width - _FieldProduct.Padding.Left - _FieldProduct.Padding.Right;
            m_AdapterProduct.Width = accountProduct.Width;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestartTemplate()
        {
            int width, height;
            // The usable width is the client width minus the horizontal margins and padding. Every
            // row control in the next line is set to it.
            width = this.expressionProduct.ClientSize.Width - this.expressionProduct.Margin.Left - this.expressionProduct.Margin.Right - this.expressionProduct.Padding.Left - this.expressionProduct.Padding.Right;
            _PublisherProduct.Width = queueProduct.Width = _ClientProduct.Width = composerProduct.Width = m_BroadcasterProduct.Width = m_FactoryProduct.Width = _StructProduct.Width = _SingletonSetter.Width = _SpecificationProduct.Width = m_ContextProduct.Width = m_ParamProduct.Width = width;
            // The 5 pixels leave a gap beside mappingProduct. Each half below is found by integer
            // division, so 401 gives 200, and 195 for the pair that also carries a 5-pixel left
            // margin.
            m_ExceptionSetter.Width = _PublisherProduct.Width - mappingProduct.Width - 5;
            registrySetter.Width = recordSetter.Width = m_ExceptionSetter.Width / 2;
            m_ServerSetter.Width = bridgeSetter.Width = m_ExceptionSetter.Width / 2 - 5;
            m_ServerSetter.Margin = new Padding(5, 0, 0, 0);
            // This centres the checkbox horizontally within _FieldProduct, 50 pixels below the
            // control above it.
            m_MessageProduct.Margin = new Padding((_FieldProduct.Width - m_MessageProduct.Width) / 2, 50, 0, 0);

            // The picture's side is the width left beside _FieldProduct. m_ThreadProduct,
            // _ProxyProduct, workerProduct and definitionProduct cache the splitter position,
            // side, height and overflow from the last resize.
            width = m_ParamProduct.Width - _FieldProduct.Width;
            height = expressionProduct.Height;
            int bottom = _WriterSetter.Location.Y + _WriterSetter.Height;
            // overflow tells whether _WriterSetter already reaches below the visible height.
            // overflowAfterGrow tells whether it would once the picture grows by the difference
            // from the cached side.
            bool overflow = bottom > height;
            bool overflowAfterGrow = bottom + (width - _ProxyProduct) > height;
            // The picture is resized when the splitter moved, when space shrank, when it can grow
            // without overflow, or when the height grew while the last layout overflowed and the
            // current one does not. && binds tighter than ||.
            if (m_ThreadProduct != m_ContainerProduct.SplitterDistance
                || width < _ProxyProduct
                || (width > _ProxyProduct
                && overflow == false && overflowAfterGrow == false
                || height > workerProduct
                && definitionProduct && overflow == false))
            {
                // The picture is capped at 500 pixels square, so a spare width of 620 gives a 500
                // by 500 picture.
                if (width > 500)
                {
                    width = 500;
                }
                _RegProduct.Width = _RegProduct.Height = width;
                m_ParamProduct.Height = _RegProduct.Height;
                m_ThreadProduct = m_ContainerProduct.SplitterDistance;
                _ProxyProduct = width;
                workerProduct = height;
                definitionProduct = overflow;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HashSet<string> InterruptTemplate()
        {
            var workingPaths = new HashSet<string>();
            // The Tag of each ListViewItem in FindError is taken as a path. Duplicate paths
            // collapse into one entry, and non-string tags add a single null.
            foreach ((ListViewItem li, bool _) in FindError)
            {
                workingPaths.Add(li.Tag as string);
            }
            return workingPaths;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectTemplate()
        {
            // The list view and FindError are cleared together. The two calls that follow then run
            // with no event sender, so callers can reload from an empty state.
            initializerSetter.Items.Clear();
            FindError.Clear();
            ComputeTemplate(null, null);
            StopTemplate(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FlushTemplate(object sender, EventArgs counter)
        {
            var identifierParser = new ConfigurationParser{
            m_SetterParser = this
            };
            identifierParser._ProductParser = new RegConfigurationEntry();
            // Nothing changes unless the dialog returns OK.
            if (identifierParser._ProductParser.DisableSetter(true) == DialogResult.OK)
            {
                var printerTemplate = new IndexerPrinterTemplate{
                _ServiceParser = identifierParser
                };
                // This handler replaces the whole content: the SearchProperty state and the list
                // are both cleared before the entries from the dialog are collected.
                SearchProperty().Clear();

                SelectTemplate();
                printerTemplate.m_CustomerParser = new List<ListViewFileSettingFileInfo>();
                // SelectProxy adds each entry from the dialog to m_CustomerParser, and that list
                // is then passed to SearchTemplate.
                printerTemplate._ServiceParser._ProductParser.SortSetter().ForEach(printerTemplate.SelectProxy);
                DisableError();

                ResolverPredicateProducer displayForMergingInfoForValueOrNullUpdated
                    = new ResolverPredicateProducer(NewProperty());

                SearchTemplate(printerTemplate.m_CustomerParser, displayForMergingInfoForValueOrNullUpdated);

                // SearchTemplate is async void, so this line runs as soon as the first awaited
                // load yields.
                displayForMergingInfoForValueOrNullUpdated.RevertProduct();
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetTemplate(object res, EventArgs visitor)
        {
            var serviceSetterQueue = new ServiceSetterQueue{
            _ErrorParser = this
            };
            serviceSetterQueue.templateParser = new RegConfigurationEntry();
            if (serviceSetterQueue.templateParser.DisableSetter(true) == DialogResult.OK)
            {
                var propertyParser = new PropertyParser{
                identifierParser = serviceSetterQueue
                };
                // Unlike FlushTemplate, the existing list is cleared only in any-file mode.
                // Otherwise the new entries are added to what is already shown.
                if(SearchProperty().IsAnyFileMode())
                {
                    SelectTemplate();
                    CreateTemplate(false);
                }
                propertyParser._ParserParser = new List<ListViewFileSettingFileInfo>();
                propertyParser.identifierParser.templateParser.SortSetter().ForEach(propertyParser.FlushProxy);
                DisableError();

                ResolverPredicateProducer displayForMergingInfoForValueOrNullUpdated
                    = new ResolverPredicateProducer(NewProperty());

                SearchTemplate(propertyParser._ParserParser, displayForMergingInfoForValueOrNullUpdated);

                displayForMergingInfoForValueOrNullUpdated.RevertProduct();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstantiateTemplate(object config, EventArgs ord)
        {
            var editor =
                new MusicTag.Watchers.UtilsOrderWatcher();
            editor.FillProduct(SearchProperty());
            // A refresh is triggered only when the editor returns OK, UpdateProduct reports true
            // and the view is not in any-file mode. Clicking _SystemProduct runs the same handler
            // as the Refresh menu item.
            if (editor.ShowDialog() == DialogResult.OK
            && editor.UpdateProduct()
            && SearchProperty().IsAnyFileMode() == false)
            {
                _SystemProduct.PerformClick();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void SearchTemplate(IEnumerable<object> param, MusicTag.Producers.ResolverPredicateProducer result)
        {
            // Paths are loaded one at a time. Each await finishes before the next path starts.
            foreach (var some in param)
            {

                string pathInfo = some as string;

                // ファイル関連
                // New file selected
                if (pathInfo.Length == 0)
                {
                    // An empty path stops the whole loop, so paths after it are not loaded.
                    break;
                }

                // The progress update is marshalled to the UI thread. For three paths it reports
                // (3,1), (3,2) and (3,3), and a repeated path reports the position where it first
                // appears.
                this.Invoke(
                (MethodInvoker)delegate
                {
                    // バー
                    result.DefineProxy(param.Count(), param.ToList().IndexOf(some) + 1);
                });

                await SearchTemplate(pathInfo);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DefineTemplate(MusicTag.Producers.ResolverPredicateProducer param)
        {

            // Any-file mode loads the individual file list. Otherwise the directory list is
            // loaded.
            if (SearchProperty().IsAnyFileMode())
            {
                SearchTemplate(SearchProperty().ToAnyFilePathList(), param);
                return;
            }
            SearchTemplate(SearchProperty().ToDirPathList(), param);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitTemplate(IEnumerable<string> param = null)
        {
            try
            {
                SelectTemplate();
                ResolverPredicateProducer displayForMergingInfoForValueOrNullUpdated
                    = new ResolverPredicateProducer(NewProperty());
                // This switches the view to any-file mode before loading. With no argument, the
                // paths come from CreateProperty.
                SearchProperty().DisableForDir();
                SearchProperty().EnableForAnyFile();
                DisableError();

                SearchTemplate(param ?? CreateProperty(), displayForMergingInfoForValueOrNullUpdated);

                displayForMergingInfoForValueOrNullUpdated.RevertProduct();
            }
            catch (Exception e)
            {
                // Errors are written to the console rather than shown to the user.
                System.Console.WriteLine("AddFilesFromParams error:" + e.Message);
            }
        }
    }
}
