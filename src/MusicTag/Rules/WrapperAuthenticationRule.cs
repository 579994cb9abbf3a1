/*
 * Part of a Windows Forms form that fills and styles its own controls. SearchStatus adds source
 * entries to three pairs of drop-down menus, and RegisterStatus swaps in toolbar images and sizes
 * unless the scale check says nothing is needed. ChangeStatus wires action buttons and size-change
 * handlers through a ListenerAuthentication holder that points back at this form. CalcStatus
 * builds the view-filter drop-down from saved settings, and PatchStatus ties each tag field name
 * to its combo box and label.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MusicTag.Descriptors;
using MusicTag.Records;
using MusicTagWinApp.Common;
using MusicTagWinApp.Resolver;

namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : Form
    {
        /// <summary>
        /// Each source is added to two menus, with its Src as the Tag and as the text passed
        /// through ReflectProperty. Both copies share one click handler per list, so that handler
        /// can only tell the chosen source by reading the clicked item's Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchStatus()
        {
            Icon = (Icon)DefineSpecification();

            foreach (var source in WatcherResolver.NewProperty())
            {
                var fillItem = templateItem.DropDownItems.Add(RulesResolver.ReflectProperty(source.Src));
                fillItem.Tag = source.Src;
                fillItem.Click += new EventHandler(InstantiateDispatcher);
                var item = _ReaderItem.DropDownItems.Add(RulesResolver.ReflectProperty(source.Src));
                item.Tag = source.Src;
                item.Click += new EventHandler(InstantiateDispatcher);
            }

            // Same pairing as above for a second source list, whose items go to FlushDispatcher.
            foreach (var source in WriterPropertyRecord.StopProperty())
            {
                var item1 = _MerchantItem.DropDownItems.Add(RulesResolver.ReflectProperty(source.Src));
                item1.Tag = source.Src;
                item1.Click += new EventHandler(FlushDispatcher);
                var item2 = m_PageItem.DropDownItems.Add(RulesResolver.ReflectProperty(source.Src));
                item2.Tag = source.Src;
                item2.Click += new EventHandler(FlushDispatcher);
            }

            // Third source list. Its two menu copies both route to DisableDispatcher.
            foreach (var source in FieldCode.RegisterSingleton())
            {
                var item1 = _ListenerItem.DropDownItems.Add(RulesResolver.ReflectProperty(source.Src));
                item1.Tag = source.Src;
                item1.Click += new EventHandler(DisableDispatcher);
                var item2 = m_StateItem.DropDownItems.Add(RulesResolver.ReflectProperty(source.Src));
                item2.Tag = source.Src;
                item2.Click += new EventHandler(DisableDispatcher);
            }
        }

        /// <summary>
        /// Each RegisterPublisher call loads one named image. Chained assignment gives the same
        /// instance to two menu or toolbar items that stand for the same action, so one load serves
        /// both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterStatus()
        {
            // When ComparePublisher returns exactly 1, the designer images and sizes are left as
            // they are and nothing below runs.
            if (DispatcherStatusDescriptor.ComparePublisher() == 1f)
                return;

            initializerItem.Image = m_DefinitionItem.Image = DispatcherStatusDescriptor.RegisterPublisher("chgDirToolStripMenuItem_Image", true);
            m_DatabaseMock.Image = _InterpreterMock.Image = DispatcherStatusDescriptor.RegisterPublisher("addDirsToolStripMenuItem_Image", true);
            var manageDirsImage = DispatcherStatusDescriptor.RegisterPublisher("manageDirsToolStripMenuItem_Image", true);
            // This item takes its image through InterruptSpecification rather than the Image
            // property, while its twin below is set directly with the same image.
            InterruptSpecification(m_CandidateItem, manageDirsImage);
            errorItem.Image = manageDirsImage;
            _WriterMock.Image = _ProductMock.Image = DispatcherStatusDescriptor.RegisterPublisher("saveToolStripMenuItem_Image", true);
            var removeTagImage = DispatcherStatusDescriptor.RegisterPublisher("removeTagToolStripMenuItem_Image", true);
            InterruptSpecification(m_MethodItem, removeTagImage);
            itemItem.Image = removeTagImage;
            m_PolicyItem.Image = _TagItem.Image = DispatcherStatusDescriptor.RegisterPublisher("undoToolStripMenuItem_Image", true);
            m_ProducerMock.Image = _BaseItem.Image = DispatcherStatusDescriptor.RegisterPublisher("readTagsToolStripMenuItem_Image", true);

            exceptionItem.Image = m_ConfigurationItem.Image = DispatcherStatusDescriptor.RegisterPublisher("characterSetToolStripMenuItem_Image", true);
            // The same resource key is loaded again further down for mockMethod and attrMethod, so
            // those pairs get separate image instances.
            _ProcItem.Image = rulesItem.Image = DispatcherStatusDescriptor.RegisterPublisher("chschtToolStripMenuItem_Image", true);

            _DatabaseItem.Image = m_InterpreterItem.Image = DispatcherStatusDescriptor.RegisterPublisher("tagsHistoryToolStripMenuItem_Image", true);
            m_IdentifierMock.Image = DispatcherStatusDescriptor.RegisterPublisher("exitToolStripMenuItem_Image", true);
            m_ExceptionMock.Image = _ImporterMock.Image = DispatcherStatusDescriptor.RegisterPublisher("selallfilesToolStripMenuItem_Image", true);
            _ValMock.Image = watcherMock.Image = DispatcherStatusDescriptor.RegisterPublisher("unselectAllToolStripMenuItem_Image", true);
            objectItem.Image = m_AttrItem.Image = DispatcherStatusDescriptor.RegisterPublisher("refreshToolStripMenuItem_Image", true);
            templateItem.Image = _ReaderItem.Image = DispatcherStatusDescriptor.RegisterPublisher("picSrcToolStripMenuItem_Image", true);
            _MerchantItem.Image = m_PageItem.Image = DispatcherStatusDescriptor.RegisterPublisher("lyricSrcToolStripMenuItem_Image", true);
            _ListenerItem.Image = m_StateItem.Image = DispatcherStatusDescriptor.RegisterPublisher("combTagsSrcToolStripMenuItem_Image", true);

            m_GetterItem.Image = m_RecordItem.Image = DispatcherStatusDescriptor.RegisterPublisher("batchAutoMatchTagsToolStripButton_Image", true);
            // The loaded image is kept in a local so that InterruptSpecification can apply it to
            // tokenizerItem as well.
            Image extractCoverImage = _ContextItem.Image = DispatcherStatusDescriptor.RegisterPublisher("batchExtractCoverToolStripButton_Image", true);
            InterruptSpecification(tokenizerItem, extractCoverImage);
            setterItem.Image = filterItem.Image = DispatcherStatusDescriptor.RegisterPublisher("batchSaveAsLrcFileToolStripSplitButton_Image", true);
            mockMethod.Image = attrMethod.Image = DispatcherStatusDescriptor.RegisterPublisher("chschtToolStripMenuItem_Image", true);
            Image filenameRelImage = m_IteratorItem.Image = DispatcherStatusDescriptor.RegisterPublisher("batchFilenameRelToolStripButton_Image", true);
            InterruptSpecification(m_StubItem, filenameRelImage);
            dicMock.Image = m_ProcessItem.Image = DispatcherStatusDescriptor.RegisterPublisher("optionsToolStripMenuItem_Image", true);

            // All four strips get one square scaling size. Both sides come from PopPublisher(16f,
            // false), so width and height always match.
            _ParamMock.ImageScalingSize = fieldMock.ImageScalingSize = m_RequestItem.ImageScalingSize = m_GlobalMock.ImageScalingSize =
                new Size(DispatcherStatusDescriptor.PopPublisher(16f, false), DispatcherStatusDescriptor.PopPublisher(16f, false));

            // AutoSize is switched off for every item on fieldMock, so the explicit sizes set here
            // stick. Split buttons get 32 by 22 with an 11-wide arrow, plain buttons get 23 by 22
            // and separators get 6 by 25, all through PopPublisher. Any other item type keeps
            // AutoSize off and gets no size.
            foreach (ToolStripItem item in fieldMock.Items)
            {
                item.AutoSize = false;
                var nativeItem = item as ToolStripSplitButton;
                if (nativeItem != null)
                {
                    nativeItem.Size = new Size(DispatcherStatusDescriptor.PopPublisher(32f, false), DispatcherStatusDescriptor.PopPublisher(22f, false));
                    nativeItem.DropDownButtonWidth = DispatcherStatusDescriptor.PopPublisher(11f, false);
                    continue;
                }
                var listItem = item as ToolStripButton;
                if (listItem != null)
                {
                    listItem.Size = new Size(DispatcherStatusDescriptor.PopPublisher(23f, false), DispatcherStatusDescriptor.PopPublisher(22f, false));
                    continue;
                }
                var subtractItem = item as ToolStripSeparator;
                if (subtractItem != null)
                    subtractItem.Size = new Size(DispatcherStatusDescriptor.PopPublisher(6f, false), DispatcherStatusDescriptor.PopPublisher(25f, false));
            }
        }

        /// <summary>
        /// The holder object shares this form with the handlers made below, so they can reach its
        /// controls after the method returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeStatus()
        {
            var selectViewer = new ListenerAuthentication();

            selectViewer.m_ProcessAuthentication = this;
            _ClassMock.Panel1MinSize = DispatcherStatusDescriptor.PopPublisher(320f, false);
            // The directory is plain string concatenation, so whatever GetPublisher returns must
            // already end with a separator.
            FontAwesome.SetFontFileDirectory(DispatcherStatusDescriptor.GetPublisher() + "font");
            ((FontAwesome.Properties)RateSpecification()).Size = DispatcherStatusDescriptor.PopPublisher(18f, false);
            FontAwesome.DefaultProperties.ShowBorder = false;
            var wrenchImage = FontAwesomeExtensions.AsImage(FontAwesome.Type.Wrench, null);
            // The two arrays have eleven entries each and are matched by position. The enumerator
            // covers the eleven combo boxes plus stubMock, which gives twelve, because Union only
            // drops duplicates.
            selectViewer.m_IndexerAuthentication = new[] { _DispatcherItem, m_AuthenticationItem, attributeItem, m_SingletonItem, systemItem, helperItem,  _ResolverItem, parameterItem, _FacadeItem, globalItem, proxyItem  };
            selectViewer.mapperAuthentication = new[] { factoryMock, collectionMock, m_FilterMock, algoMock, m_ParamsItem, _TokenItem, _MappingMock, m_TokenizerMock, getterMock, m_ReponseItem, baseMock };
            selectViewer._StateAuthentication = selectViewer.mapperAuthentication.Union(new[] { stubMock }).GetEnumerator();
            ViewSerializer(new Button[] { m_SerializerItem, threadItem, _PublisherItem, _PropertyItem, m_MessageItem, _IssuerItem, infoItem, _ObserverItem, _PrototypeItem, _BroadcasterItem, decoratorItem, m_ParserItem });
            // The shared enumerator is advanced once before each button is used. That lines the
            // first button up with the first combo box, the second with the second, and so on. The
            // lookup predicate is created on first use and cached in m_InitializerAuthentication,
            // so every later button reuses that one delegate. First throws if no entry of
            // MoveSerializer matches.
            foreach (var actBtn in DefineSerializer())
            {
                selectViewer._StateAuthentication.MoveNext();
                actBtn.Image = wrenchImage;
                UpdateSpecification(actBtn, "");
                actBtn.Tag = MoveSerializer().First(selectViewer.m_InitializerAuthentication ?? (selectViewer.m_InitializerAuthentication = selectViewer.ListWorker)).Key;
                actBtn.Click += new EventHandler(LogoutDispatcher);
            }

            // A new WorkerPublisherMapper is made for each position, so every SizeChanged handler
            // carries its own index. If one shared object were used, every handler would see the
            // last index.
            for (var index = 0; index < selectViewer.m_IndexerAuthentication.Length; index++)
            {
                var sizeMapper = new WorkerPublisherMapper();
                sizeMapper.m_ErrorAuthentication = selectViewer;
                sizeMapper.definitionAuthentication = index;
                selectViewer.m_IndexerAuthentication[index].SizeChanged += new EventHandler(sizeMapper.ConcatWorker);
            }
            m_IssuerMock.SizeChanged += new EventHandler(selectViewer.InterruptWorker);

            // The text is cleared after the images are set, so these three controls show only
            // their icons.
            m_SystemMock.Image = (Image)ManageSpecification(FontAwesome.Type.Angle_left, null);
            messageMock.Image = FontAwesomeExtensions.AsImage(FontAwesome.Type.Angle_right, null);
            m_WrapperMock.Image = (Image)ManageSpecification(FontAwesome.Type.Pencil_square_o, null);
            m_SystemMock.Text = "";
            messageMock.Text = "";
            m_WrapperMock.Text = "";
            // A placeholder picture, scaled from 96 by 96, fills the cover box and is centered
            // rather than stretched.
            FlushSpecification(m_InterceptorMock, DispatcherStatusDescriptor.PatchPublisher("no_cover", new Size(DispatcherStatusDescriptor.PopPublisher(96f, false), DispatcherStatusDescriptor.PopPublisher(96f, false))));
            m_InterceptorMock.SizeMode = PictureBoxSizeMode.CenterImage;
            AddSpecification(advisorItem, MusicTagWinApp.Properties.Settings.Default.OverwritePictureboxPicture);
        }

        /// <summary>
        /// Builds the view-filter entries as "any" followed by the values from ConcatSerializer.
        /// Union keeps "any" first and drops any repeat of it. Each menu item gets its own
        /// RoleAuthentication that holds its key, and all of them share assignViewer, so FillWorker
        /// can reach the drop-down collection and this form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalcStatus()
        {
            var assignViewer = new CandidateAuthentication();
            assignViewer.managerAuthentication = this;

            var dropDownItems = new[] { "any" }.Union(ConcatSerializer());
            assignViewer.expressionAuthentication = _RegistryItem.DropDownItems;
            foreach (var dropDownItem1 in dropDownItems)
            {
                var dropdownInvoker = new RoleAuthentication();
                dropdownInvoker._CustomerAuthentication = assignViewer;
                dropdownInvoker.m_DescriptorAuthentication = dropDownItem1;
                var dropDownItem = new ToolStripMenuItem()
                {
                    Tag = dropdownInvoker.m_DescriptorAuthentication,
                    Text = (string)StartSpecification(MusicTagWinApp.Properties.Resources.ViewParameter, dropdownInvoker.m_DescriptorAuthentication)
                };

                dropDownItem.Click += new EventHandler(dropdownInvoker.FillWorker);
                dropdownInvoker._CustomerAuthentication.expressionAuthentication.Add(dropDownItem);
            }
            // The saved view comes from the settings object. If it is null, empty or whitespace, a
            // value is taken from the first drop-down item instead.
            assignViewer._VisitorAuthentication = (string)ChangeSpecification(MusicTagWinApp.Properties.Settings.Default);
            var keyword = MusicTagWinApp.Properties.Settings.Default.FilterListViewKeyword;

            if (string.IsNullOrWhiteSpace(assignViewer._VisitorAuthentication))
                assignViewer._VisitorAuthentication = ExcludeSpecification(assignViewer.expressionAuthentication[0]) as string;
            // Tag keeps the raw key, while the text shown below is the localized string looked up
            // by that key.
            _RegistryItem.Tag = assignViewer._VisitorAuthentication;

            _RegistryItem.Text = MusicTagWinApp.Properties.Resources.ViewParameter.GetString(assignViewer._VisitorAuthentication);
            // First throws if IncludeWorker matches no item, so the chosen view must be one of the
            // keys added above.
            assignViewer.expressionAuthentication.Cast<ToolStripMenuItem>().First(assignViewer.IncludeWorker).Checked = true;
            _ValueItem.Text = keyword;
            // Both widths go through PopPublisher like the other sizes in this form.
            _RegistryItem.Width = DispatcherStatusDescriptor.PopPublisher(100f, false);
            writerItem.Width = DispatcherStatusDescriptor.PopPublisher(190f, false);
        }

        /// <summary>
        /// Each call ties one tag field name to its combo box and label. The combo boxes are the
        /// eleven in the ChangeStatus array, in the same order, with stubMock last for lyrics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PatchStatus()
        {
            Action<string, ComboBox, Label> testArri4 = ReflectSerializer;
            testArri4("title", factoryMock, invocationMock);
            testArri4("artist", collectionMock, m_SetterMock);
            testArri4("album", m_FilterMock, eventMock);
            testArri4("year", algoMock, _AccountMock);
            testArri4("trackstr", m_ParamsItem, schemaItem);
            testArri4("discstr", _TokenItem, _ExporterItem);
            testArri4("genre", _MappingMock, _ConnectionMock);
            testArri4("albumartist", m_TokenizerMock, m_SpecificationMock);
            testArri4("composer", getterMock, contextMock);
            testArri4("lyricist", m_ReponseItem, m_WrapperItem);
            testArri4("comment", baseMock, recordMock);
            testArri4("lyrics", stubMock, m_IteratorMock);
        }
    }
}
