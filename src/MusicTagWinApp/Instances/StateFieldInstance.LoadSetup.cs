/*
 * Wires up the main form's menus, toolbars, images and tag-field controls at load time. Three
 * provider lists fill paired menu and toolbar drop-downs, and resource images are shared between
 * paired items. Tag-field buttons and panels get icons and resize listeners, the filter drop-down
 * is filled from the field keys, and each tag key is bound to its combo box and label. Hard-coded
 * pixel sizes pass through DatabaseMapper.RateContainer before use. Helper objects created here
 * keep a back-reference to the form and stay alive through the event subscriptions made on them.
 */
using MusicTag.Consumers;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Roles;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// Sets the window icon and fills three pairs of drop-downs, a menu one and a toolbar one,
        /// with one entry per provider source, so both entries for a source share a caption and
        /// click handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableDescriptor()
        {
            // The same icon object goes to m_PoolTag and to the form itself, so it is loaded only
            // once.
            Icon icon;
            MapPage(m_PoolTag, icon = Properties.Resources.LoginProducer());
            StartPage(this, icon);

            foreach (var item in FilterDescriptor.ListAccount())
            {
                // The caption comes from PrepareComparator(item.Src) and the raw Src value is
                // stored in Tag, where the shared handler can tell which source was clicked.
                var menuItem = codeSystem.DropDownItems.Add(ErrorContainerConsumer.PrepareComparator(item.Src));
                menuItem.Tag = item.Src;
                menuItem.Click += PatchStub;
                // The toolbar twin is passed to ManagePage with the source instead of having its
                // Tag set directly as the menu item does.
                var buttonItem = _InterpreterSystem.DropDownItems.Add(ErrorContainerConsumer.PrepareComparator(item.Src));
                ManagePage(buttonItem, item.Src);
                buttonItem.Click += PatchStub;
            }

            foreach (var item in GlobalDescriptorAdapter.InstantiateComparator())
            {
                // This collection is obtained through ConnectPage and cast, rather than read from
                // DropDownItems as in the other loops.
                var menuItem = ((ToolStripItemCollection)ConnectPage(workerSystem)).Add(ErrorContainerConsumer.PrepareComparator(item.Src));
                menuItem.Tag = item.Src;
                menuItem.Click += CloneStub;
                var buttonItem = tokenizerSystem.DropDownItems.Add(ErrorContainerConsumer.PrepareComparator(item.Src));
                ManagePage(buttonItem, item.Src);
                buttonItem.Click += CloneStub;
            }

            // Unlike the two loops above, both items in this pair get their Tag set directly.
            foreach (var item in TokenSystemRole.ResolveListener())
            {
                var menuItem = m_AuthenticationSystem.DropDownItems.Add(ErrorContainerConsumer.PrepareComparator(item.Src));
                menuItem.Tag = item.Src;
                menuItem.Click += CollectStub;
                var buttonItem = singletonSystem.DropDownItems.Add(ErrorContainerConsumer.PrepareComparator(item.Src));
                buttonItem.Tag = item.Src;
                buttonItem.Click += CollectStub;
            }

            m_CustomerTag.Click += ExitClick;
        }

        /// <summary>
        /// Runs only when GetContainer() is not 1. It then replaces item images with ones loaded by
        /// resource key and resizes the toolbar items by hand. In the other case the designer
        /// images and sizes stay as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckDescriptor()
        {
            if (DatabaseMapper.GetContainer() != 1)
            {
                Image image;
                // Each image is loaded once and given to two controls, a menu item and its toolbar
                // counterpart. Some go through ReflectPage and some through a plain Image
                // assignment.
                m_WrapperSystem.Image = image = DatabaseMapper.PushContainer("chgDirToolStripMenuItem_Image", true); ReflectPage(m_UtilsSystem, image);
                ReflectPage(exporterField, image = DatabaseMapper.PushContainer("addDirsToolStripMenuItem_Image", true)); _ValField.Image = image;
                _ParserSystem.Image = m_StatusSystem.Image = DatabaseMapper.PushContainer("manageDirsToolStripMenuItem_Image", true);
                m_FacadeField.Image = refField.Image = DatabaseMapper.PushContainer("saveToolStripMenuItem_Image", true);
                ReflectPage(_ProductSystem, image = DatabaseMapper.PushContainer("removeTagToolStripMenuItem_Image", true)); m_PrinterSystem.Image = image;
                expressionSystem.Image = methodSystem.Image = DatabaseMapper.PushContainer("undoToolStripMenuItem_Image", true);
                ReflectPage(m_AdvisorSystem, image = DatabaseMapper.PushContainer("readTagsToolStripMenuItem_Image", true)); m_ErrorSystem.Image = image;

                _ParameterSystem.Image = proxySystem.Image = DatabaseMapper.PushContainer("characterSetToolStripMenuItem_Image", true);
                decoratorTag.Image = image = DatabaseMapper.PushContainer("chschtToolStripMenuItem_Image", true); ReflectPage(attributeTag, image);
                valSystem.Image = exporterSystem.Image = DatabaseMapper.PushContainer("tagsHistoryToolStripMenuItem_Image", true);
                // The exit image goes to a single control only.
                ReflectPage(_CreatorField, DatabaseMapper.PushContainer("exitToolStripMenuItem_Image", true));

                m_ParameterField.Image = m_RequestSystem.Image = DatabaseMapper.PushContainer("selallfilesToolStripMenuItem_Image", true);
                m_ModelSystem.Image = _PredicateSystem.Image = DatabaseMapper.PushContainer("unselectAllToolStripMenuItem_Image", true);
                ReflectPage(repositorySystem, image = DatabaseMapper.PushContainer("refreshToolStripMenuItem_Image", true)); _SpecificationSystem.Image = image;
                codeSystem.Image = _InterpreterSystem.Image = DatabaseMapper.PushContainer("picSrcToolStripMenuItem_Image", true);
                workerSystem.Image = tokenizerSystem.Image = DatabaseMapper.PushContainer("lyricSrcToolStripMenuItem_Image", true);
                m_AuthenticationSystem.Image = singletonSystem.Image = DatabaseMapper.PushContainer("combTagsSrcToolStripMenuItem_Image", true);
                _BroadcasterSystem.Image = m_ServiceSystem.Image = DatabaseMapper.PushContainer("batchAutoMatchTagsToolStripButton_Image", true);
                _ValueSystem.Image = setterSystem.Image = DatabaseMapper.PushContainer("batchExtractCoverToolStripButton_Image", true);
                m_ClientSystem.Image = _ConfigSystem.Image = DatabaseMapper.PushContainer("batchSaveAsLrcFileToolStripSplitButton_Image", true);
                // This reuses the resource key already loaded for decoratorTag, but fetches the
                // image again rather than reusing that instance.
                m_CollectionTag.Image = m_RepositoryTag.Image = DatabaseMapper.PushContainer("chschtToolStripMenuItem_Image", true);
                identifierSystem.Image = m_ClassSystem.Image = DatabaseMapper.PushContainer("batchFilenameRelToolStripButton_Image", true);
                _ParamField.Image = messageSystem.Image = DatabaseMapper.PushContainer("optionsToolStripMenuItem_Image", true);

                // 16 is the base icon size. It is converted by the same RateContainer call used
                // for every hard-coded size in this file, then applied to all four strips.
                var scalingSize = new Size(DatabaseMapper.RateContainer((float)16), DatabaseMapper.RateContainer((float)16));
                CreatePage(m_RulesSystem, scalingSize);
                processField.ImageScalingSize = writerSystem.ImageScalingSize = scalingSize;
                CreatePage(m_MappingField, scalingSize);
                // AutoSize is switched off for every item, so only split buttons, buttons and
                // separators get an explicit size. Any other item type keeps its current size
                // without auto-sizing.
                foreach (ToolStripItem str in (ArrangedElementCollection)FlushPage(processField))
                {
                    str.AutoSize = false;

                    switch (str)
                    {
                        case ToolStripSplitButton d:
                            // The split button's total width of 32 includes its 11-wide arrow
                            // part, and both are scaled separately.
                            d.Size = new Size(DatabaseMapper.RateContainer((float)32), DatabaseMapper.RateContainer((float)22));d.DropDownButtonWidth = DatabaseMapper.RateContainer((float)11);
                            break;
                        case ToolStripButton r: FillPage(r, new Size(DatabaseMapper.RateContainer((float)23), DatabaseMapper.RateContainer((float)22)));
                            break;
                        case ToolStripSeparator i: i.Size = new Size(DatabaseMapper.RateContainer((float)6), DatabaseMapper.RateContainer((float)25));//分隔条
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a SpecificationContainerConsumer that holds the form, the 11 field panels and the
        /// field combo boxes. It then gives each field button a wrench icon and a field key, and
        /// subscribes resize handlers to the panels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareDescriptor()
        {
            var Global = new SpecificationContainerConsumer();
            Global.m_ItemGlobal = this;
            _FactoryField.Panel1MinSize = DatabaseMapper.RateContainer((float)320);
            // The font directory has to be set before any AsImage call below, because every
            // FontAwesome icon in this method is rendered from it.
            FontAwesome.SetFontFileDirectory(DatabaseMapper.CreateContainer() + "font");
            FontAwesome.DefaultProperties.Size = DatabaseMapper.RateContainer((float)18);
            FontAwesome.DefaultProperties.ShowBorder = false;

            var img = FontAwesomeExtensions.AsImage(FontAwesome.Type.Wrench);
            Global._RuleGlobal = new FlowLayoutPanel[] { m_CandidateSystem, m_StrategySystem, poolSystem, customerSystem, objectTag, descriptorTag, _ConfigurationSystem, _ServerSystem, _IteratorSystem, m_RulesTag, m_GetterSystem };
            Global.m_ConfigGlobal = new ComboBox[] { testsField, publisherField, configField, itemField, _FieldTag, interceptorTag, m_PropertyField, valueField, m_BroadcasterField, _RegistryTag, _AdvisorField };
            // Adds m_IdentifierField after the 11 combo boxes; Union also drops any repeated
            // reference. This sequence is the one the enumerator below walks.
            var temp = Global.m_ConfigGlobal.Union(new ComboBox[] { m_IdentifierField });

            ChangeStub(new Button[] { _InitializerSystem, m_FilterSystem, m_PrototypeSystem, m_TaskSystem, _SystemTag, _StubTag, structSystem, _ExceptionSystem, threadSystem, containerTag, resolverSystem, m_WatcherSystem });
            // The enumerator is created once and advanced once per button inside the loop. Its
            // position therefore moves in step with the buttons returned by LogoutStub. The
            // MoveNext result is not checked.
            Global._ManagerGlobal = temp.GetEnumerator();
            foreach (Button btn in LogoutStub())
            {
                Global._ManagerGlobal.MoveNext();
                btn.Image = img;
                btn.Text = "";
                // The predicate delegate is built from CalculateSpecification on first use and
                // cached in m_AnnotationGlobal, so later iterations reuse it. First throws if no
                // GetFieldComboBoxes entry matches, so every button must find a key.
                btn.Tag = GetFieldComboBoxes().First(Global.m_AnnotationGlobal ?? (Global.m_AnnotationGlobal = Global.CalculateSpecification)).Key;
                btn.Click += RegisterStub;
            }

            for (int i = 0; i < Global._RuleGlobal.Length; i++)
            {
                // One listener per panel carries that panel's index. For example, the SizeChanged
                // of the third panel (poolSystem) reaches UpdateSpecification with index 2.
                var param = new ParameterListenerMock
                {
                    _ParamsGlobal = Global,
                    _PropertyGlobal = i,
                };
                Global._RuleGlobal[i].SizeChanged += param.UpdateSpecification;
            }

            m_StubSystem.SizeChanged += Global.ReadSpecification;

            objectSystem.Image = FontAwesomeExtensions.AsImage(FontAwesome.Type.AngleLeft);
            CalculatePage(m_SystemSystem, FontAwesomeExtensions.AsImage(FontAwesome.Type.AngleRight));
            CalculatePage(m_GlobalSystem, FontAwesomeExtensions.AsImage(FontAwesome.Type.PencilSquareO));

            objectSystem.Text = m_SystemSystem.Text = m_GlobalSystem.Text = "";
            // The placeholder cover is requested at 96 by 96 scaled and centred, not stretched.
            m_ReaderField.Image = DatabaseMapper.DefineContainer("no_cover", new Size(DatabaseMapper.RateContainer((float)96), DatabaseMapper.RateContainer((float)96)));
            m_ReaderField.SizeMode = PictureBoxSizeMode.CenterImage;
            // The check state is read from the OverwritePictureboxPicture setting of the object
            // DeletePage returns, cast to Properties.Settings.
            roleSystem.Checked = ((Properties.Settings)DeletePage()).OverwritePictureboxPicture;
        }
        /// <summary>
        /// Fills the infoTag filter drop-down with "any" plus every field key. It then restores the
        /// saved filter type and keyword from settings and checks the menu entry for the active
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewDescriptor()
        {
            var vali = new ValueGlobal();
            vali.m_BroadcasterGlobal = this;

            // "any" comes first, and Union keeps only one copy if GetFieldKeys also returns it.
            var arr = new[] { "any" }.Union(GetFieldKeys());
            vali.setterGlobal = infoTag.DropDownItems;
            foreach (var item in arr)
            {
                // Each entry gets its own SystemSystemRole holding its key, so its click handler
                // knows which filter was chosen. All of them share the one ValueGlobal.
                var Global = new SystemSystemRole
                {
                    m_ConnectionGlobal = vali,
                };

                Global._ReaderGlobal = item;
                var sub = new ToolStripMenuItem
                {
                    Tag = Global._ReaderGlobal,
                    Text = Properties.Resources.ExcludeProducer.GetString(Global._ReaderGlobal)
                };
                sub.Click += Global.ManageSpecification;
                Global.m_ConnectionGlobal.setterGlobal.Add(sub);
            }

            vali.m_ServiceGlobal = Properties.Settings.Default.FilterListViewType;
            var keyword = Properties.Settings.Default.FilterListViewKeyword;
            // An empty or whitespace setting falls back to the value AwakePage and PushPage
            // produce for item 0, the "any" entry. If that value is not a string, the as cast
            // gives null.
            if (string.IsNullOrWhiteSpace(vali.m_ServiceGlobal))
                vali.m_ServiceGlobal = PushPage(AwakePage(vali.setterGlobal, 0)) as string;
            infoTag.Tag = vali.m_ServiceGlobal;
            infoTag.Text = Properties.Resources.ExcludeProducer.GetString(vali.m_ServiceGlobal);
            // First throws if ReflectSpecification accepts no item, so the saved type has to match
            // one of the keys added above.
            vali.setterGlobal.Cast<ToolStripMenuItem>().First(vali.ReflectSpecification).Checked = true;

            m_AccountTag.Text = keyword;
            infoTag.Width = DatabaseMapper.RateContainer((float)100);
            _FacadeSystem.Width = DatabaseMapper.RateContainer((float)190);
        }
        /// <summary>
        /// Binds each tag key to its combo box and label through EnableStub. The combo boxes come
        /// in the same order as the 12 collected in PrepareDescriptor, with lyrics last on
        /// m_IdentifierField.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchDescriptor()
        {
            var act = new Action<string, ComboBox, Label>(EnableStub);
            {

                act("title", testsField, _InstanceField);
                act("artist", publisherField, _ClientField);
                act("album", configField, m_ManagerField);
                act("year", itemField, m_RuleField);
                act("trackstr", _FieldTag, tokenTag);
                act("discstr", interceptorTag, m_MapperTag);
                act("genre", m_PropertyField, annotationField);
                act("albumartist", valueField, _ParamsField);
                act("composer", m_BroadcasterField, m_SetterField);
                act("lyricist", _RegistryTag, globalTag);
                act("comment", _AdvisorField, _ServiceField);
                act("lyrics", m_IdentifierField, m_ClassField);
            }
        }
    }
}
