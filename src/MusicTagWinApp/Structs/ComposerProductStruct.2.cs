/*
 * Sets up the form's menus, toolbars and tag-editing controls. ResetParser fills pairs of
 * drop-down menus with source entries whose Src is kept in each item's Tag, so one click handler
 * per group can tell which entry was picked. ValidateParser gives toolbar and menu items their
 * images and fixed sizes, but only when VisitProducer does not return 1f. RestartParser builds a
 * ReponseDatabaseItem that holds this form and ordered lists of controls, and its handlers work
 * through that shared object. ListParser builds the filter drop-down from saved settings, and
 * RunParser binds each tag field name to its combo box and label.
 */
using MusicTag.Consumers;
using MusicTag.Items;
using MusicTagWinApp.Common;
using MusicTagWinApp.Configurations;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Watchers;
using MusicTagWinApp.Web;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct : Form
    {
        /// <summary>
        /// Three loops, each adding one entry per source to two drop-downs. The twin entries share
        /// one Click handler (ReflectMerchant, PostMerchant or UpdateMerchant), and that handler
        /// must read Tag to learn which source was chosen.
        /// </summary>
        private void ResetParser()
        {
            foreach (var searchOrder in PublisherDatabaseItem.SearchOrder())
            {
                var item = m_ManagerContainer.DropDownItems
                .Add(ParamServiceWatcher.ListDatabase(searchOrder.Src));
                // Tag stores the raw Src and not the display text, so a handler can tell sources
                // apart even when their labels are the same.
                item.Tag = searchOrder.Src;
                item.Click += ReflectMerchant;
                var item1 = _ReponseContainer.DropDownItems.Add(
                    ParamServiceWatcher.ListDatabase(searchOrder.Src));
                item1.Tag = searchOrder.Src; item1.Click += ReflectMerchant;
            }

            foreach (var searchOrderNotCore in MappingParser.CustomizeDatabase())
            {
                // This entry's text comes from RemoveProducer while its twin on
                // m_ObserverContainer uses ListDatabase, so the two menus may label the same Src
                // differently.
                var item = m_WatcherContainer.DropDownItems
                .Add(RemoveProducer(searchOrderNotCore.Src));
                item.Tag = searchOrderNotCore.Src; 
                item.Click += PostMerchant;

                var item1 = m_ObserverContainer.DropDownItems
                .Add(ParamServiceWatcher.ListDatabase(searchOrderNotCore.Src));
                item1.Tag = searchOrderNotCore.Src; item1.Click += PostMerchant;
            }
            foreach (var searchOrderSearchType in WrapperResolver.CalcSystem())
            {
                var item = _InvocationContainer.DropDownItems.Add(
                    ParamServiceWatcher.ListDatabase(searchOrderSearchType.Src));
                item.Tag = searchOrderSearchType.Src;
                item.Click += UpdateMerchant;

                var item1 = _TestsContainer.DropDownItems
                .Add(ParamServiceWatcher.ListDatabase(searchOrderSearchType.Src));
                item1.Tag = searchOrderSearchType.Src; item1.Click += UpdateMerchant;
            }
            // Runs once, after all three loops have filled the menus.
            CollectProducer(m_ClientAdapter, SearchDispatcher);
            // The form and _CodeAdapter are given the same icon resource in one chained
            // assignment.
            Icon = _CodeAdapter.Icon = Properties.Resources.Broadcaster;
        }
        /// <summary>
        /// Most statements here set two items to one image, such as a menu entry and its toolbar
        /// twin. Each image is loaded by key through ConnectAlgo with true as the second argument.
        /// </summary>
        private void ValidateParser()
        {
            // This is an exact float comparison. Any other value, even one close to 1f, goes on to
            // reassign the images and sizes below.
            if (VisitProducer() == 1f)
                return;

            _TaskContainer.Image = workerContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("chgDirToolStripMenuItem_Image", true);
            _ValueInterpreter.Image = m_ReaderInterpreter.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("addDirsToolStripMenuItem_Image", true);
            m_FieldContainer.Image = contextContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("manageDirsToolStripMenuItem_Image", true);
            m_ConsumerInterpreter.Image = _InstanceInterpreter.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("saveToolStripMenuItem_Image", true);
            policyContainer.Image = m_RulesContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("removeTagToolStripMenuItem_Image", true);
            m_TokenAdapter.Image = serviceAdapter.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("undoToolStripMenuItem_Image", true);
            _ExporterContainer.Image = m_TagContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("readTagsToolStripMenuItem_Image", true);
            m_RegContainer.Image = _PrototypeContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("characterSetToolStripMenuItem_Image", true);
            m_TokenizerAdapter.Image = specificationAdapter.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("chschtToolStripMenuItem_Image", true);
            m_ValueContainer.Image = m_ReaderContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("tagsHistoryToolStripMenuItem_Image", true);
            _AttributeInterpreter.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("exitToolStripMenuItem_Image", true);
            m_RegInterpreter.Image = m_MappingContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("selallfilesToolStripMenuItem_Image", true);
            decoratorContainer.Image = _EventContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("unselectAllToolStripMenuItem_Image", true);
            objectContainer.Image = _ComparatorContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("refreshToolStripMenuItem_Image", true);
            _ReponseContainer.Image = m_ManagerContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("picSrcToolStripMenuItem_Image", true);
            m_ObserverContainer.Image = m_WatcherContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("lyricSrcToolStripMenuItem_Image", true);
            _TestsContainer.Image = _InvocationContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("combTagsSrcToolStripMenuItem_Image", true);
            m_ModelContainer.Image = _ClassContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("batchAutoMatchTagsToolStripButton_Image", true);
            connectionContainer.Image = baseContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("batchExtractCoverToolStripButton_Image", true);
            collectionContainer.Image = statusContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("batchSaveAsLrcFileToolStripSplitButton_Image", true);
            m_ImporterAdapter.Image = _ComparatorAdapter.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("chschtToolStripMenuItem_Image", true);
            _MockContainer.Image = _SchemaContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("batchFilenameRelToolStripButton_Image", true);
            _ExceptionInterpreter.Image = m_FacadeContainer.Image = MusicTag.Consumers.RuleResolver.ConnectAlgo("optionsToolStripMenuItem_Image", true);

            // All four strips share one Size. Its width and height are both StartAlgo(16.0f,
            // false), so their image areas stay square.
            m_ProxyInterpreter.ImageScalingSize = methodInterpreter.ImageScalingSize
                = _SetterContainer.ImageScalingSize
                = _DatabaseContainer.ImageScalingSize = new Size(
                    MusicTag.Consumers.RuleResolver.StartAlgo(16.0f, false), 
                    MusicTag.Consumers.RuleResolver.StartAlgo(16.0f, false));

            // Only methodInterpreter's items are resized here. AutoSize is turned off first
            // because WinForms would otherwise recompute the size and replace the explicit one.
            // Items that are not buttons, separators or split buttons lose AutoSize but keep their
            // current size.
            foreach (ToolStripItem point in methodInterpreter.Items)
            {
                point.AutoSize = false;
                switch (point)
                {
                    case ToolStripButton tempPoint:tempPoint.Size = new Size(
                        MusicTag.Consumers.RuleResolver.StartAlgo( 23, 
                            false), MusicTag.Consumers.RuleResolver.
                            StartAlgo(22, false));
                        break;
                    case ToolStripSeparator tempPoint1:
                        tempPoint1.Size = new Size(
                            MusicTag.Consumers.RuleResolver.StartAlgo(
                                6, false), MusicTag.Consumers.RuleResolver.
                                StartAlgo(25, false));
                        break;
                    // A split button gets a width value of 32 and a drop-down arrow part of 11,
                    // and each passes through StartAlgo like the other sizes.
                    case ToolStripSplitButton tempPoint3:
                        tempPoint3.Size = new Size(MusicTag.Consumers.
                            RuleResolver.StartAlgo(32, false), 
                            MusicTag.Consumers.RuleResolver.StartAlgo(
                                22, false));
                        tempPoint3.DropDownButtonWidth = MusicTag.Consumers.
                            RuleResolver.StartAlgo(11, false);
                        break;
                }
            }

        }
        /// <summary>
        /// databaseItem is the shared state for the tag editor: it holds a back-reference to this
        /// form, the panels (_MessageList), the combo boxes (candidateList) and an enumerator over
        /// them. The event handlers wired below are its methods, so they keep it alive after this
        /// method returns.
        /// </summary>
        private void RestartParser()
        {
            var databaseItem = new ReponseDatabaseItem();
            databaseItem.collectionList = this;

            m_RuleInterpreter.Panel1MinSize = MusicTag.Consumers.RuleResolver.StartAlgo(320.0f, false);

            // The font directory must be set before any FontAwesome image is created on the lines
            // that follow.
            FontAwesome.SetFontFileDirectory(RateProducer(
                MusicTag.Consumers.RuleResolver.InvokeAlgo(), "font"));

            FontAwesome.DefaultProperties.Size = MusicTag.Consumers.RuleResolver.StartAlgo(18.0f, false);
            FontAwesome.DefaultProperties.ShowBorder = false;

            // One wrench image is created here and reused on every button from ForgotMerchant, not
            // rendered once per button.
            var tempImage = FontAwesomeExtensions.AsImage(FontAwesome.Type.Wrench, null);

            // Both arrays have 11 entries and are matched by index. Panel i belongs with combo box
            // i, and the loop at the end depends on this pairing.
            databaseItem._MessageList = new[]
            {
                _ParameterContainer,
                m_InterceptorContainer,
                m_CodeContainer,
                clientContainer,
                m_AdapterAdapter, 
                identifierAdapter,
                m_PredicateContainer,
                _RoleContainer,
                m_WriterContainer,
                databaseAdapter,
                helperContainer
            };
            databaseItem.candidateList = new[]
            {
                messageInterpreter,
                _AttrInterpreter,
                _StatusInterpreter,
                _RepositoryInterpreter,
                m_ResolverAdapter,
                _ParamsAdapter,
                annotationInterpreter,
                connectionInterpreter,
                m_ModelInterpreter,
                _InfoAdapter,
                tagInterpreter
            };

            // Union keeps first-seen order and drops duplicates, so m_MockInterpreter becomes the
            // twelfth and last element. This is the same set of combo boxes that RunParser binds,
            // in the same order.
            var combined = databaseItem.candidateList.Union(new[] { m_MockInterpreter });
            PrintMerchant(new[]
            {
                m_SingletonContainer,
                m_CustomerContainer, 
                m_DefinitionContainer,
                serializerContainer,
                m_ParserAdapter,
                algoAdapter,
                _InitializerContainer,
                propertyContainer,
                strategyContainer, 
                m_AuthenticationAdapter,
                _RequestContainer,
                m_ProcessContainer
            });
            // A new enumerator sits before its first element, which is why MoveNext is called
            // before each button uses it.
            databaseItem.issuerList = combined.GetEnumerator();
            foreach (Button button in ForgotMerchant())
            {
                // The enumerator advances one combo box per button, and the predicate passed to
                // First below is a method of databaseItem, which holds this enumerator. First
                // throws InvalidOperationException if no key matches, and it also throws when
                // CustomizeMerchant returns nothing. CustomizeMerchant is called again for each
                // button.
                databaseItem.issuerList.MoveNext();

                button.Image = tempImage;
                button.Text = "";
                var keys = CustomizeMerchant();
                button.Tag = keys.First(databaseItem.MoveSpecification).Key;
                button.Click += ReadMerchant;
            }

            // Each ItemList stores its own index i, so every panel's SizeChanged handler knows
            // which of the 11 entries it serves. All of these handlers share the one databaseItem.
            for (int i = 0; i < databaseItem._MessageList.Length; i++)
            {
                var itemImp = new ItemList
                {
                    m_DicList = databaseItem, m_StatusList = i
                };
                itemImp.m_DicList._MessageList[i].SizeChanged += itemImp.AssetSpecification;
            }
            m_AlgoContainer.SizeChanged += databaseItem.CollectSpecification;

            _AdapterContainer.Image = FontAwesomeExtensions.AsImage(FontAwesome.Type.AngleLeft, null);
            _ParserContainer.Image = FontAwesomeExtensions.AsImage(FontAwesome.Type.AngleRight, null);
            _SystemContainer.Image = FontAwesomeExtensions.AsImage(FontAwesome.Type.PencilSquareO, null);
            _AdapterContainer.Text = "";
            _ParserContainer.Text = "";
            _SystemContainer.Text = "";

            // The placeholder "no_cover" image is requested at a size of StartAlgo(96.0f, false)
            // on each side and is centred rather than stretched.
            iteratorInterpreter.Image = MusicTag.Consumers.RuleResolver.VerifyAlgo("no_cover", new Size(
                MusicTag.Consumers.RuleResolver.StartAlgo(96.0f, false),
                MusicTag.Consumers.RuleResolver.StartAlgo(96.0f, false)));
            iteratorInterpreter.SizeMode = PictureBoxSizeMode.CenterImage;
            // The checked state is read from the saved setting here, at setup time.
            m_ThreadContainer.Checked = Settings.Default.OverwritePictureboxPicture;
        }
        /// <summary>
        /// Builds the filter-type drop-down and restores the saved filter type and keyword. All
        /// entries share one ListContainerConfig, which holds this form, the item collection and
        /// the selected type.
        /// </summary>
        private void ListParser()
        {
            var temp = new ListContainerConfig();
            temp.m_IndexerList = this;

            // "any" always comes first. Union also removes an "any" returned by InvokeMerchant, so
            // the entry is never listed twice.
            var services = new[] { "any" }.Union(InvokeMerchant());

            temp.m_RepositoryList = globalAdapter.DropDownItems;

            foreach (var service in services)
            {
                // Each ConnectionList records its service key and the shared config, so its
                // SetupSpecification click handler can act on the right entry.
                var item = new ConnectionList();
                item._ModelList = temp;
                item._BaseList = service;
                var menuItem = new ToolStripMenuItem
                {
                    Tag = item._BaseList,
                    Text = Properties.Resources.InsertBroadcaster.GetString(
                        item._BaseList)
                };
                menuItem.Click += item.SetupSpecification;
                item._ModelList.m_RepositoryList.Add(menuItem);
            }

            temp._AnnotationList = Settings.Default.FilterListViewType;
            var keyword = Settings.Default.FilterListViewKeyword;
            // A blank or whitespace setting falls back to the first item's Tag. That is "any" when
            // the drop-down was empty before the loop ran.
            if (string.IsNullOrWhiteSpace(temp._AnnotationList))
            {
                temp._AnnotationList = temp.m_RepositoryList[0].Tag as string;
            }
            globalAdapter.Tag = temp._AnnotationList;
            globalAdapter.Text = Properties.Resources.InsertBroadcaster.GetString(temp._AnnotationList);
            // Exactly one entry is checked on start. First throws when SetSpecification accepts no
            // item, for example when the saved type is no longer among the services.
            temp.m_RepositoryList.Cast<ToolStripMenuItem>().First(temp.SetSpecification).Checked = true;

            m_AdvisorAdapter.Text = keyword;

            globalAdapter.Width = MusicTag.Consumers.RuleResolver.
                StartAlgo(100.0f, false);

            // consumerContainer gets a value of StartAlgo(190.0f, false) through ReadProducer, in
            // the same way as the width of 100 set above.
            ReadProducer(consumerContainer, MusicTag.Consumers.RuleResolver.
                StartAlgo(190.0f, false));
        }
        /// <summary>
        /// Each call binds a field key to its editing combo box and its caption label through
        /// AddMerchant. The 12 combo boxes follow the same order as the combined list in
        /// RestartParser, with "lyrics" and m_MockInterpreter last.
        /// </summary>
        private void RunParser()
        {
            Action<string, ComboBox, Label> SpecificOrder = AddMerchant;

            SpecificOrder("title", messageInterpreter, candidateInterpreter);
            SpecificOrder("artist", _AttrInterpreter, collectionInterpreter);
            SpecificOrder("album", _StatusInterpreter, _ItemInterpreter);
            SpecificOrder("year", _RepositoryInterpreter, _DicInterpreter);
            SpecificOrder("trackstr", m_ResolverAdapter, _ContainerAdapter);
            SpecificOrder("discstr", _ParamsAdapter, _MerchantAdapter);
            SpecificOrder("genre", annotationInterpreter, _IndexerInterpreter);
            SpecificOrder("albumartist", connectionInterpreter, expressionInterpreter);
            SpecificOrder("composer", m_ModelInterpreter, m_BaseInterpreter);
            SpecificOrder("lyricist", _InfoAdapter, m_SystemAdapter);
            SpecificOrder("comment", tagInterpreter, classInterpreter);
            SpecificOrder("lyrics", m_MockInterpreter, _SchemaInterpreter);
        }
    }
}
