/*
 * Builds the whole main window in one pass: InvokeDic creates every menu, toolbar, context menu,
 * dialog, timer and panel, wires their events to handler methods of this class, and docks them
 * into a menu bar, a toolbar and a two-pane area below. Many commands appear in two or three
 * places (a main-menu item, a toolbar button and an item in a list context menu), and each copy is
 * wired to the same handler and usually the same image, so they behave alike. Layout is suspended
 * on every container before any property is set and resumed only at the end. Context menus, the
 * tool tip and the timers are created against the m_MerchantSchema container, so disposing that
 * container disposes them.
 */
using System.Windows.Forms;

namespace MusicTag.Connections
{
    internal partial class MapModelConnector : Form
    {

        /// <summary>
        /// Creates and configures every child component of the form. It must run once, before the
        /// form is shown and before any handler reads these fields, because each field stays null
        /// until it is assigned here. The method has three phases in a fixed order: construct all
        /// objects, set each object's properties and events, then resume layout on the containers
        /// and the form.
        /// </summary>
        private void InvokeDic()
        {
            // Components constructed with this container as an argument (the context menus, the
            // tool tip and the four timers) are added to it, so disposing the container disposes
            // all of them together.
            m_MerchantSchema = new System.ComponentModel.Container();
            // Reads this form's embedded resources keyed by the MapModelConnector type. Only two
            // values come from it in this method: the open dialog's filter string and the image of
            // the filter drop-down button; every other image comes from the
            // MusicTagWinApp.Properties.Resources methods.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapModelConnector));
            // Every object is constructed first, before any is configured, because the
            // configuration sections below add items and controls to one another's collections in
            // an order that does not follow this one; a field must already hold an object before
            // it can be added to a parent's collection.
            statusSchema = new MenuStrip();
            _ErrorSchema = new ToolStripMenuItem();
            definitionMapping = new ToolStripMenuItem();
            m_ReponseSchema = new ToolStripMenuItem();
            m_ConnectionMapping = new ToolStripMenuItem();
            utilsSchema = new ToolStripSeparator();
            _InfoSchema = new ToolStripMenuItem();
            m_StubSchema = new ToolStripMenuItem();
            callbackSchema = new ToolStripMenuItem();
            _GlobalMapping = new ToolStripMenuItem();
            m_ReponseMapping = new ToolStripMenuItem();
            m_AdvisorSchema = new ToolStripSeparator();
            paramsSchema = new ToolStripMenuItem();
            iteratorSchema = new ToolStripMenuItem();
            globalSchema = new ToolStripMenuItem();
            m_RepositorySchema = new ToolStripMenuItem();
            refSchema = new ToolStripMenuItem();
            _ConfigSchema = new ToolStripSeparator();
            m_AccountMapping = new ToolStripMenuItem();
            testsMapping = new ToolStripMenuItem();
            m_StructSchema = new ToolStripMenuItem();
            watcherMapping = new ToolStripMenuItem();
            m_FilterMapping = new ToolStripMenuItem();
            m_CandidateSchema = new ToolStripMenuItem();
            regSchema = new ToolStripMenuItem();
            m_TokenizerSchema = new ToolStripMenuItem();
            mockMapping = new ToolStripMenuItem();
            m_ModelMapping = new ToolStripMenuItem();
            dicMapping = new ToolStripMenuItem();
            listenerMapping = new ToolStripMenuItem();
            valueMapping = new ToolStripMenuItem();
            recordMapping = new ToolStripMenuItem();
            m_PredicateMapping = new ToolStripMenuItem();
            _RegistryMapping = new ToolStripMenuItem();
            stateMapping = new ToolStripMenuItem();
            _StrategyMapping = new ToolStripMenuItem();
            m_RoleMapping = new ToolStripMenuItem();
            serverMapping = new ToolStripMenuItem();
            _ParamMapping = new ToolStripMenuItem();
            _TemplateMapping = new ToolStripMenuItem();
            helperMapping = new ToolStripMenuItem();
            publisherMapping = new ToolStripMenuItem();
            m_DispatcherMapping = new ToolStripMenuItem();
            prototypeMapping = new ToolStripMenuItem();
            m_CustomerSchema = new ToolStripMenuItem();
            itemSchema = new ToolStripMenuItem();
            poolSchema = new ToolStripMenuItem();
            objectSchema = new ToolStripMenuItem();
            m_SingletonSchema = new ToolStripMenuItem();
            creatorSchema = new ToolStripMenuItem();
            _SerializerSchema = new ToolStripMenuItem();
            m_IssuerMapping = new ToolStripMenuItem();
            refMapping = new ToolStripMenuItem();
            m_FilterSchema = new ToolStripMenuItem();
            m_PropertySchema = new ToolStrip();
            _ContainerMapping = new ToolStripButton();
            m_ParserSchema = new ToolStripButton();
            _BridgeMapping = new ToolStripButton();
            visitorMapping = new ToolStripSeparator();
            _RegistrySchema = new ToolStripButton();
            _AttributeSchema = new ToolStripButton();
            invocationMapping = new ToolStripButton();
            m_ConfigurationMapping = new ToolStripButton();
            _QueueMapping = new ToolStripButton();
            m_ParserMapping = new ToolStripButton();
            strategySchema = new ToolStripSeparator();
            m_BroadcasterSchema = new ToolStripButton();
            _SystemSchema = new ToolStripButton();
            _AdapterSchema = new ToolStripSeparator();
            _AlgoSchema = new ToolStripButton();
            schemaMapping = new ToolStripSeparator();
            identifierMapping = new ToolStripSplitButton();
            interceptorMapping = new ToolStripSplitButton();
            _DatabaseMapping = new ToolStripSplitButton();
            m_RuleMapping = new ToolStripSeparator();
            initializerMapping = new ToolStripButton();
            _ProccesorMapping = new ToolStripSplitButton();
            _WriterMapping = new ToolStripMenuItem();
            setterMapping = new ToolStripMenuItem();
            _ValMapping = new ToolStripMenuItem();
            _ReaderMapping = new ToolStripMenuItem();
            rulesMapping = new ToolStripMenuItem();
            resolverMapping = new ToolStripButton();
            _ExceptionMapping = new ToolStripButton();
            consumerMapping = new ToolStripSeparator();
            m_ClientMapping = new ToolStripButton();
            // The open dialog is set up later for picking several files at once; the save dialog
            // gets only RestoreDirectory. Neither is shown by this method.
            eventSchema = new OpenFileDialog();
            // Context menus take the m_MerchantSchema container so they are disposed with it; they
            // are filled below but this method does not assign any of them to a control's
            // ContextMenuStrip property.
            m_PolicySchema = new ContextMenuStrip(m_MerchantSchema);
            specificationSchema = new ToolStripMenuItem();
            fieldSchema = new ToolStripMenuItem();
            m_ServiceSchema = new ToolStripMenuItem();
            itemMapping = new ToolStripMenuItem();
            m_ProductSchema = new ToolStripMenuItem();
            serializerMapping = new ToolStripMenuItem();
            m_FactorySchema = new ToolStripMenuItem();
            indexerSchema = new ToolStripSeparator();
            authenticationSchema = new ToolStripMenuItem();
            comparatorSchema = new SaveFileDialog();
            // One tool tip component serves many controls: each control's text is registered
            // through SetToolTip on this component rather than on the control.
            _ParameterMapping = new ToolTip(m_MerchantSchema);
            m_ExpressionSchema = new System.Windows.Forms.Button();
            _ProcessSchema = new System.Windows.Forms.Button();
            _GetterSchema = new System.Windows.Forms.Button();
            _MessageSchema = new System.Windows.Forms.Button();
            descriptorMapping = new System.Windows.Forms.Button();
            m_TokenMapping = new System.Windows.Forms.Button();
            _ManagerSchema = new System.Windows.Forms.Button();
            m_MapperSchema = new System.Windows.Forms.Button();
            m_ProducerSchema = new System.Windows.Forms.Button();
            _ProductMapping = new System.Windows.Forms.Button();
            instanceMapping = new System.Windows.Forms.Button();
            m_CodeSchema = new System.Windows.Forms.Button();
            _ObserverMapping = new System.Windows.Forms.Button();
            _MappingMapping = new System.Windows.Forms.CheckBox();
            threadMapping = new ContextMenuStrip(m_MerchantSchema);
            _ComposerMapping = new ToolStripMenuItem();
            _ProxyMapping = new ContextMenuStrip(m_MerchantSchema);
            _WorkerMapping = new ToolStripMenuItem();
            m_AttrMapping = new ToolStripMenuItem();
            _ErrorMapping = new ToolStripMenuItem();
            _CustomerMapping = new ToolStripMenuItem();
            m_CollectionMapping = new ToolStripMenuItem();
            m_DecoratorMapping = new ToolStripSeparator();
            m_MerchantMapping = new ToolStripMenuItem();
            interpreterMapping = new ToolStripMenuItem();
            m_PrinterMapping = new ToolStripMenuItem();
            _PropertyMapping = new ToolStripMenuItem();
            // Four Windows Forms timers; their Tick events are raised on the UI thread, so
            // handlers may touch controls directly. None is started here, so none ticks until
            // something sets Enabled to true or calls Start.
            m_StatusMapping = new Timer(m_MerchantSchema);
            _ContextMapping = new Timer(m_MerchantSchema);
            _RepositoryMapping = new Timer(m_MerchantSchema);
            broadcasterMapping = new Timer(m_MerchantSchema);
            // m_RoleSchema exposes Panel1, Panel2, a splitter and ISupportInitialize; it holds the
            // tag editor on the left and the file list with its two status strips on the right.
            m_RoleSchema = new MusicTagWinApp.Bridges.StatusSchemaBridge();
            serverSchema = new FlowLayoutPanel();
            m_ParamSchema = new Label();
            m_MethodSchema = new FlowLayoutPanel();
            templateSchema = new ComboBox();
            m_HelperSchema = new Label();
            wrapperSchema = new FlowLayoutPanel();
            _PublisherSchema = new ComboBox();
            _RuleSchema = new Label();
            facadeSchema = new FlowLayoutPanel();
            _ProccesorSchema = new ComboBox();
            m_WriterSchema = new Label();
            m_ClassSchema = new FlowLayoutPanel();
            m_SetterSchema = new ComboBox();
            _ExporterMapping = new FlowLayoutPanel();
            m_ImporterMapping = new FlowLayoutPanel();
            _PageMapping = new Label();
            _AnnotationMapping = new FlowLayoutPanel();
            _TagMapping = new ComboBox();
            _PoolMapping = new FlowLayoutPanel();
            objectMapping = new Label();
            singletonMapping = new FlowLayoutPanel();
            creatorMapping = new ComboBox();
            _ValSchema = new Label();
            _TaskSchema = new FlowLayoutPanel();
            _ReaderSchema = new ComboBox();
            _RulesSchema = new Label();
            requestSchema = new FlowLayoutPanel();
            m_DispatcherSchema = new ComboBox();
            resolverSchema = new Label();
            _BaseSchema = new FlowLayoutPanel();
            stateSchema = new ComboBox();
            _CodeMapping = new Label();
            m_PolicyMapping = new FlowLayoutPanel();
            _SpecificationMapping = new ComboBox();
            _InitializerSchema = new Label();
            procSchema = new FlowLayoutPanel();
            m_ConfigurationSchema = new ComboBox();
            _ExceptionSchema = new Label();
            m_TokenSchema = new FlowLayoutPanel();
            m_PrototypeSchema = new ComboBox();
            m_IssuerSchema = new FlowLayoutPanel();
            _ContextSchema = new PictureBox();
            collectionSchema = new FlowLayoutPanel();
            _AccountSchema = new Label();
            invocationSchema = new Label();
            _ExporterSchema = new Label();
            _ImporterSchema = new Label();
            m_PageSchema = new FlowLayoutPanel();
            _AnnotationSchema = new System.Windows.Forms.Button();
            _TagSchema = new Label();
            descriptorSchema = new System.Windows.Forms.Button();
            m_EventMapping = new System.Windows.Forms.Panel();
            // m_IteratorMapping is the main list in the right pane; it exposes list-view
            // properties and events plus an extra OrderObserver event, all wired further down.
            m_IteratorMapping = new MusicTag.Annotations.TemplateInterceptorAnnotation();
            factoryMapping = new StatusStrip();
            comparatorMapping = new ToolStripStatusLabel();
            fieldMapping = new ToolStripTextBox();
            _ServiceMapping = new ToolStripDropDownButton();
            _UtilsMapping = new StatusStrip();
            infoMapping = new ToolStripStatusLabel();
            _ParamsMapping = new ToolStripSeparator();
            _AdvisorMapping = new ToolStripStatusLabel();
            // Layout is suspended on every container that will receive children or size changes,
            // so each Controls.Add and Size assignment below does not trigger an immediate
            // relayout; each of these is matched by a ResumeLayout near the end of the method.
            statusSchema.SuspendLayout();
            m_PropertySchema.SuspendLayout();
            m_PolicySchema.SuspendLayout();
            threadMapping.SuspendLayout();
            _ProxyMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_RoleSchema).BeginInit();
            // The cast line just above puts m_RoleSchema into initialization mode, so its splitter
            // settings below are applied together at EndInit; its two panels are suspended
            // separately because they are containers of their own.
            m_RoleSchema.Panel1.SuspendLayout();
            m_RoleSchema.Panel2.SuspendLayout();
            m_RoleSchema.SuspendLayout();
            serverSchema.SuspendLayout();
            m_MethodSchema.SuspendLayout();
            wrapperSchema.SuspendLayout();
            facadeSchema.SuspendLayout();
            m_ClassSchema.SuspendLayout();
            _ExporterMapping.SuspendLayout();
            m_ImporterMapping.SuspendLayout();
            _AnnotationMapping.SuspendLayout();
            _PoolMapping.SuspendLayout();
            singletonMapping.SuspendLayout();
            _TaskSchema.SuspendLayout();
            requestSchema.SuspendLayout();
            _BaseSchema.SuspendLayout();
            m_PolicyMapping.SuspendLayout();
            procSchema.SuspendLayout();
            m_TokenSchema.SuspendLayout();
            m_IssuerSchema.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_ContextSchema).BeginInit();
            collectionSchema.SuspendLayout();
            m_PageSchema.SuspendLayout();
            factoryMapping.SuspendLayout();
            _UtilsMapping.SuspendLayout();
            // The form's own layout is suspended last, after all its descendants, and resumed last
            // at the end of the method.
            SuspendLayout();
            // 
            // statusSchema
            // 
            statusSchema.Items.AddRange(new ToolStripItem[] { _ErrorSchema, iteratorSchema, m_CandidateSchema, mockMapping, _RegistryMapping, m_CustomerSchema, poolSchema, _SerializerSchema });
            // The menu bar sits at the top of the client area, 25 pixels tall; the toolbar is
            // placed at y 25 and the split container at y 50, so the three stack without overlap.
            statusSchema.Location = new System.Drawing.Point(0, 0);
            statusSchema.Name = "menuStrip1";
            statusSchema.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            // The width 1589 matches the form's ClientSize width; the menu bar keeps the full
            // width at runtime through docking rather than through this stored size.
            statusSchema.Size = new System.Drawing.Size(1589, 25);
            statusSchema.TabIndex = 1;
            statusSchema.Text = "menuStrip1";
            // 
            // _ErrorSchema
            // 
            _ErrorSchema.DropDownItems.AddRange(new ToolStripItem[] { definitionMapping, m_ReponseSchema, m_ConnectionMapping, utilsSchema, _InfoSchema, m_StubSchema, callbackSchema, _GlobalMapping, m_ReponseMapping, m_AdvisorSchema, paramsSchema });
            _ErrorSchema.Name = "fileToolStripMenuItem";
            _ErrorSchema.ShortcutKeyDisplayString = "";
            _ErrorSchema.Size = new System.Drawing.Size(39, 21);
            // The ampersand marks the access key, so Alt+F opens this menu; the same convention
            // applies to every other Text below that contains an ampersand.
            _ErrorSchema.Text = "&File";
            // 
            // definitionMapping
            // 
            definitionMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.ExcludeDefinition();
            definitionMapping.Name = "chgDirToolStripMenuItem";
            // Keys is a flags enumeration, so the bitwise OR of D and Control gives the Ctrl+D
            // shortcut; the shortcut is handled by the form even when the menu is closed.
            definitionMapping.ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control;
            definitionMapping.Size = new System.Drawing.Size(222, 22);
            definitionMapping.Text = "Change &directory";
            // DestroyModel is also the Click handler of the toolbar button _ContainerMapping, so
            // any change to it affects both entry points.
            definitionMapping.Click += DestroyModel;
            // 
            // m_ReponseSchema
            // 
            m_ReponseSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.TestClient();
            // Pixels of this exact color in the image are drawn transparent, which is how the
            // icon's background disappears against the menu.
            m_ReponseSchema.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_ReponseSchema.Name = "addDirsToolStripMenuItem";
            m_ReponseSchema.Size = new System.Drawing.Size(222, 22);
            m_ReponseSchema.Text = "&Add directory";
            // SortModel is shared with the toolbar button m_ParserSchema.
            m_ReponseSchema.Click += SortModel;
            // 
            // m_ConnectionMapping
            // 
            m_ConnectionMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.PostContainer();
            m_ConnectionMapping.Name = "manageDirsToolStripMenuItem";
            m_ConnectionMapping.Size = new System.Drawing.Size(222, 22);
            m_ConnectionMapping.Text = "&Manage directorys";
            // CollectModel is shared with the toolbar button _BridgeMapping.
            m_ConnectionMapping.Click += CollectModel;
            // 
            // utilsSchema
            // 
            utilsSchema.Name = "toolStripSeparator";
            utilsSchema.Size = new System.Drawing.Size(219, 6);
            // 
            // _InfoSchema
            // 
            _InfoSchema.Enabled = false;
            _InfoSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.CancelBridge();
            _InfoSchema.ImageTransparentColor = System.Drawing.Color.Magenta;
            _InfoSchema.Name = "saveToolStripMenuItem";
            _InfoSchema.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            _InfoSchema.Size = new System.Drawing.Size(222, 22);
            _InfoSchema.Text = "&Save tags";
            // RevertModel is the Click handler of three items: this menu entry, the toolbar button
            // _RegistrySchema and the list context-menu entry _WorkerMapping.
            _InfoSchema.Click += RevertModel;
            // 
            // m_StubSchema
            // 
            m_StubSchema.Enabled = false;
            m_StubSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.PrepareBridge();
            m_StubSchema.Name = "removeTagToolStripMenuItem";
            m_StubSchema.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
            m_StubSchema.Size = new System.Drawing.Size(222, 22);
            m_StubSchema.Text = "&Remove tags";
            // InitDic is shared with the toolbar button _AttributeSchema and the context-menu
            // entry m_AttrMapping.
            m_StubSchema.Click += InitDic;
            // 
            // callbackSchema
            // 
            callbackSchema.Enabled = false;
            callbackSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.SetBridge();
            callbackSchema.Name = "readTagsToolStripMenuItem";
            callbackSchema.ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control;
            callbackSchema.Size = new System.Drawing.Size(222, 22);
            callbackSchema.Text = "Read &tags";
            // PatchModel is shared with m_ConfigurationMapping on the toolbar and _ErrorMapping in
            // the list context menu.
            callbackSchema.Click += PatchModel;
            // 
            // _GlobalMapping
            // 
            _GlobalMapping.Enabled = false;
            _GlobalMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.RateDefinition();
            _GlobalMapping.Name = "characterSetToolStripMenuItem";
            _GlobalMapping.Size = new System.Drawing.Size(222, 22);
            _GlobalMapping.Text = "&Character Set";
            // ConcatDic is shared with the toolbar button _QueueMapping and the context-menu entry
            // _CustomerMapping.
            _GlobalMapping.Click += ConcatDic;
            // 
            // m_ReponseMapping
            // 
            m_ReponseMapping.Enabled = false;
            m_ReponseMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.UpdateBridge();
            m_ReponseMapping.Name = "tagsHistoryToolStripMenuItem";
            m_ReponseMapping.Size = new System.Drawing.Size(222, 22);
            m_ReponseMapping.Text = "Tags &History";
            // CalcDic is shared with the toolbar button m_ParserMapping and the context-menu entry
            // m_CollectionMapping.
            m_ReponseMapping.Click += CalcDic;
            // 
            // m_AdvisorSchema
            // 
            m_AdvisorSchema.Name = "toolStripSeparator1";
            m_AdvisorSchema.Size = new System.Drawing.Size(219, 6);
            // 
            // paramsSchema
            // 
            paramsSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.SelectDefinition();
            paramsSchema.Name = "exitToolStripMenuItem";
            paramsSchema.Size = new System.Drawing.Size(222, 22);
            paramsSchema.Text = "&Exit";
            // InterruptModel is wired only to this Exit entry; no toolbar or context-menu copy
            // exists.
            paramsSchema.Click += InterruptModel;
            // 
            // iteratorSchema
            // 
            iteratorSchema.DropDownItems.AddRange(new ToolStripItem[] { globalSchema, m_RepositorySchema, refSchema, _ConfigSchema, m_AccountMapping, testsMapping, m_StructSchema, watcherMapping, m_FilterMapping });
            iteratorSchema.Name = "editToolStripMenuItem";
            iteratorSchema.Size = new System.Drawing.Size(42, 21);
            iteratorSchema.Text = "&Edit";
            // 
            // globalSchema
            // 
            globalSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.TestBridge();
            globalSchema.Name = "selallfilesToolStripMenuItem";
            // Ctrl+A here and Ctrl+Shift+A on refSchema are different shortcuts because the Shift
            // bit is part of the OR'd value; the form matches the full key combination.
            globalSchema.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            globalSchema.Size = new System.Drawing.Size(243, 22);
            globalSchema.Text = "Select all";
            // LoginModel is shared with the toolbar button m_BroadcasterSchema.
            globalSchema.Click += LoginModel;
            // 
            // m_RepositorySchema
            // 
            m_RepositorySchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.InitVisitor();
            m_RepositorySchema.Name = "unselectAllToolStripMenuItem";
            m_RepositorySchema.ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control;
            m_RepositorySchema.Size = new System.Drawing.Size(243, 22);
            m_RepositorySchema.Text = "&Unselect all";
            // SetModel is shared with the toolbar button _SystemSchema.
            m_RepositorySchema.Click += SetModel;
            // 
            // refSchema
            // 
            refSchema.Name = "invertSelectToolStripMenuItem";
            refSchema.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            refSchema.Size = new System.Drawing.Size(243, 22);
            refSchema.Text = "&Invert selection";
            // StopModel is reached only from this menu entry and its Ctrl+Shift+A shortcut.
            refSchema.Click += StopModel;
            // 
            // _ConfigSchema
            // 
            _ConfigSchema.Name = "toolStripSeparator2";
            _ConfigSchema.Size = new System.Drawing.Size(240, 6);
            // 
            // m_AccountMapping
            // 
            m_AccountMapping.Enabled = false;
            m_AccountMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.DestroyVisitor();
            m_AccountMapping.Name = "undoToolStripMenuItem";
            m_AccountMapping.Size = new System.Drawing.Size(243, 22);
            m_AccountMapping.Text = "Undo";
            m_AccountMapping.Click += GetDic;
            // 
            // testsMapping
            // 
            testsMapping.Enabled = false;
            testsMapping.Name = "renameFileToolStripMenuItem";
            testsMapping.Size = new System.Drawing.Size(243, 22);
            testsMapping.Text = "Rename";
            testsMapping.Click += InstantiateDic;
            // 
            // m_StructSchema
            // 
            m_StructSchema.Enabled = false;
            m_StructSchema.Name = "removeItemToolStripMenuItem";
            // The shortcut is the bare Delete key with no modifier; it takes effect only while
            // this item is enabled.
            m_StructSchema.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            m_StructSchema.Size = new System.Drawing.Size(243, 22);
            m_StructSchema.Text = "&Remove items";
            // InvokeModel is shared with the context-menu entry interpreterMapping.
            m_StructSchema.Click += InvokeModel;
            // 
            // watcherMapping
            // 
            watcherMapping.Enabled = false;
            watcherMapping.Name = "removeFileToolStripMenuItem";
            watcherMapping.Size = new System.Drawing.Size(243, 22);
            watcherMapping.Text = "Remove &files";
            // CloneModel is shared with the context-menu entry m_PrinterMapping.
            watcherMapping.Click += CloneModel;
            // 
            // m_FilterMapping
            // 
            m_FilterMapping.Enabled = false;
            m_FilterMapping.Name = "openDirectoryToolStripMenuItem";
            m_FilterMapping.Size = new System.Drawing.Size(243, 22);
            m_FilterMapping.Text = "&Open directory";
            // OrderDic is shared with the context-menu entry _PropertyMapping.
            m_FilterMapping.Click += OrderDic;
            // 
            // m_CandidateSchema
            // 
            m_CandidateSchema.DropDownItems.AddRange(new ToolStripItem[] { regSchema, m_TokenizerSchema });
            m_CandidateSchema.Name = "viewToolStripMenuItem";
            m_CandidateSchema.Size = new System.Drawing.Size(47, 21);
            m_CandidateSchema.Text = "&View";
            // 
            // regSchema
            // 
            regSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.InvokeBridge();
            regSchema.Name = "refreshToolStripMenuItem";
            // F5 needs no modifier; Keys.F5 alone is a valid shortcut value.
            regSchema.ShortcutKeys = System.Windows.Forms.Keys.F5;
            regSchema.Size = new System.Drawing.Size(188, 22);
            regSchema.Text = "&Refresh";
            // CreateModel is shared with the toolbar button _AlgoSchema.
            regSchema.Click += CreateModel;
            // 
            // m_TokenizerSchema
            // 
            m_TokenizerSchema.Name = "customColToolStripMenuItem";
            m_TokenizerSchema.Size = new System.Drawing.Size(188, 22);
            m_TokenizerSchema.Text = "&Customize columns";
            // RemoveModel is shared with _ComposerMapping, the single entry of the column context
            // menu threadMapping.
            m_TokenizerSchema.Click += RemoveModel;
            // 
            // mockMapping
            // 
            mockMapping.DropDownItems.AddRange(new ToolStripItem[] { m_ModelMapping, listenerMapping, recordMapping });
            // Disabling a top-level menu makes its whole dropdown unreachable, so Picture, Lyric
            // and Combination below cannot be opened until this item is enabled, even though they
            // are not disabled themselves.
            mockMapping.Enabled = false;
            mockMapping.Name = "tagSrcToolStripMenuItem";
            mockMapping.Size = new System.Drawing.Size(92, 21);
            mockMapping.Text = "Tag &Sources";
            // 
            // m_ModelMapping
            // 
            m_ModelMapping.DropDownItems.AddRange(new ToolStripItem[] { dicMapping });
            m_ModelMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.AwakeBridge();
            m_ModelMapping.Name = "picSrcToolStripMenuItem";
            m_ModelMapping.Size = new System.Drawing.Size(150, 22);
            m_ModelMapping.Text = "&Picture";
            // 
            // dicMapping
            // 
            dicMapping.Name = "defaultPicSrcToolStripMenuItem";
            dicMapping.Size = new System.Drawing.Size(117, 22);
            dicMapping.Text = "Default";
            // SearchDic is also the ButtonClick handler of the toolbar split button
            // identifierMapping.
            dicMapping.Click += SearchDic;
            // 
            // listenerMapping
            // 
            listenerMapping.DropDownItems.AddRange(new ToolStripItem[] { valueMapping });
            listenerMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.PopContainer();
            listenerMapping.Name = "lyricSrcToolStripMenuItem";
            listenerMapping.Size = new System.Drawing.Size(150, 22);
            listenerMapping.Text = "&Lyric";
            // 
            // valueMapping
            // 
            valueMapping.Name = "defaultLyricSrcToolStripMenuItem";
            valueMapping.Size = new System.Drawing.Size(117, 22);
            valueMapping.Text = "Default";
            // ReadDic is also the ButtonClick handler of the toolbar split button
            // interceptorMapping.
            valueMapping.Click += ReadDic;
            // 
            // recordMapping
            // 
            recordMapping.DropDownItems.AddRange(new ToolStripItem[] { m_PredicateMapping });
            recordMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.CustomizeDefinition();
            recordMapping.Name = "combTagsSrcToolStripMenuItem";
            recordMapping.Size = new System.Drawing.Size(150, 22);
            recordMapping.Text = "&Combination";
            // 
            // m_PredicateMapping
            // 
            m_PredicateMapping.Name = "defaultCombTagsSrcToolStripMenuItem";
            m_PredicateMapping.Size = new System.Drawing.Size(117, 22);
            m_PredicateMapping.Text = "Default";
            // CustomizeDic is also the ButtonClick handler of the toolbar split button
            // _DatabaseMapping.
            m_PredicateMapping.Click += CustomizeDic;
            // 
            // _RegistryMapping
            // 
            _RegistryMapping.DropDownItems.AddRange(new ToolStripItem[] { stateMapping, _StrategyMapping, m_DispatcherMapping, prototypeMapping });
            // The Batch menu starts disabled as a whole, which blocks all four of its entries and
            // the nested Lyric submenu.
            _RegistryMapping.Enabled = false;
            _RegistryMapping.Name = "batchToolStripMenuItem";
            _RegistryMapping.Size = new System.Drawing.Size(52, 21);
            _RegistryMapping.Text = "&Batch";
            // 
            // stateMapping
            // 
            stateMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.PrintClient();
            stateMapping.Name = "batchAutoMatchTagsToolStripMenuItem";
            stateMapping.Size = new System.Drawing.Size(177, 22);
            stateMapping.Text = "&Auto match tags";
            // VerifyDic is shared with the toolbar button initializerMapping.
            stateMapping.Click += VerifyDic;
            // 
            // _StrategyMapping
            // 
            _StrategyMapping.DropDownItems.AddRange(new ToolStripItem[] { m_RoleMapping, serverMapping, _ParamMapping, _TemplateMapping, helperMapping, publisherMapping });
            _StrategyMapping.Name = "batchLyricToolStripMenuItem";
            _StrategyMapping.Size = new System.Drawing.Size(177, 22);
            _StrategyMapping.Text = "&Lyric";
            // 
            // m_RoleMapping
            // 
            m_RoleMapping.Name = "batchReformatTimetagToolStripMenuItem";
            m_RoleMapping.Size = new System.Drawing.Size(220, 22);
            m_RoleMapping.Text = "Reformat timetag";
            // ComputeDic is shared with _WriterMapping in the toolbar split button's dropdown.
            m_RoleMapping.Click += ComputeDic;
            // 
            // serverMapping
            // 
            serverMapping.Name = "batchRemoveTimetagToolStripMenuItem";
            serverMapping.Size = new System.Drawing.Size(220, 22);
            serverMapping.Text = "Remove timetag";
            // DestroyDic is shared with setterMapping in the toolbar split button's dropdown.
            serverMapping.Click += DestroyDic;
            // 
            // _ParamMapping
            // 
            _ParamMapping.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem";
            _ParamMapping.Size = new System.Drawing.Size(220, 22);
            _ParamMapping.Text = "Delete lines of blank text";
            // SortDic is shared with _ValMapping in the toolbar split button's dropdown.
            _ParamMapping.Click += SortDic;
            // 
            // _TemplateMapping
            // 
            _TemplateMapping.Name = "batchDeleteHeadTagsToolStripMenuItem";
            _TemplateMapping.Size = new System.Drawing.Size(220, 22);
            _TemplateMapping.Text = "Delete head tags";
            // CollectDic is shared with _ReaderMapping in the toolbar split button's dropdown.
            _TemplateMapping.Click += CollectDic;
            // 
            // helperMapping
            // 
            helperMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.CollectDefinition();
            helperMapping.Name = "batchSaveAsLrcFileToolStripMenuItem";
            helperMapping.Size = new System.Drawing.Size(220, 22);
            helperMapping.Text = "Save as Lrc file";
            // MoveDic is also the ButtonClick handler of the split button _ProccesorMapping.
            helperMapping.Click += MoveDic;
            // 
            // publisherMapping
            // 
            publisherMapping.Name = "batchImportLrcFileToolStripMenuItem";
            publisherMapping.Size = new System.Drawing.Size(220, 22);
            publisherMapping.Text = "Import Lrc file";
            // QueryDic is shared with rulesMapping in the toolbar split button's dropdown.
            publisherMapping.Click += QueryDic;
            // 
            // m_DispatcherMapping
            // 
            m_DispatcherMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.GetDefinition();
            m_DispatcherMapping.Name = "batchExtractCoverToolStripMenuItem";
            m_DispatcherMapping.Size = new System.Drawing.Size(177, 22);
            m_DispatcherMapping.Text = "&Extract cover";
            // PushDic is shared with the toolbar button resolverMapping.
            m_DispatcherMapping.Click += PushDic;
            // 
            // prototypeMapping
            // 
            prototypeMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.DestroyDefinition();
            prototypeMapping.Name = "batchFilenameRelToolStripMenuItem";
            prototypeMapping.Size = new System.Drawing.Size(177, 22);
            prototypeMapping.Text = "&File name-related";
            // IncludeDic is shared with the toolbar button _ExceptionMapping.
            prototypeMapping.Click += IncludeDic;
            // 
            // m_CustomerSchema
            // 
            m_CustomerSchema.DropDownItems.AddRange(new ToolStripItem[] { itemSchema });
            m_CustomerSchema.Name = "toolsToolStripMenuItem";
            m_CustomerSchema.Size = new System.Drawing.Size(52, 21);
            m_CustomerSchema.Text = "&Tools";
            // 
            // itemSchema
            // 
            itemSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.IncludeBridge();
            itemSchema.Name = "optionsToolStripMenuItem";
            itemSchema.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
            itemSchema.Size = new System.Drawing.Size(169, 22);
            itemSchema.Text = "&Options";
            // ListDic is shared with the toolbar button m_ClientMapping; Ctrl+O reaches it from
            // the keyboard.
            itemSchema.Click += ListDic;
            // 
            // poolSchema
            // 
            poolSchema.DropDownItems.AddRange(new ToolStripItem[] { objectSchema, m_SingletonSchema, creatorSchema });
            poolSchema.Name = "languageToolStripMenuItem";
            poolSchema.Size = new System.Drawing.Size(77, 21);
            poolSchema.Text = "&Language";
            // 
            // objectSchema
            // 
            objectSchema.Name = "langenglishToolStripMenuItem";
            objectSchema.Size = new System.Drawing.Size(187, 22);
            objectSchema.Text = "&English";
            objectSchema.Click += CompareModel;
            // 
            // m_SingletonSchema
            // 
            m_SingletonSchema.Name = "langchsToolStripMenuItem";
            m_SingletonSchema.Size = new System.Drawing.Size(187, 22);
            m_SingletonSchema.Text = "&Simplified Chinese";
            m_SingletonSchema.Click += NewModel;
            // 
            // creatorSchema
            // 
            creatorSchema.Name = "langchtToolStripMenuItem";
            creatorSchema.Size = new System.Drawing.Size(187, 22);
            creatorSchema.Text = "&Traditional Chinese";
            creatorSchema.Click += InstantiateModel;
            // 
            // _SerializerSchema
            // 
            _SerializerSchema.DropDownItems.AddRange(new ToolStripItem[] { m_IssuerMapping, refMapping, m_FilterSchema });
            _SerializerSchema.Name = "helpToolStripMenuItem";
            _SerializerSchema.Size = new System.Drawing.Size(47, 21);
            _SerializerSchema.Text = "&Help";
            // 
            // m_IssuerMapping
            // 
            m_IssuerMapping.Name = "checkNewVerToolStripMenuItem";
            m_IssuerMapping.Size = new System.Drawing.Size(205, 22);
            m_IssuerMapping.Text = "&Check for new version";
            m_IssuerMapping.Click += RestartDic;
            // 
            // refMapping
            // 
            refMapping.Name = "musicTagWebsiteToolStripMenuItem";
            refMapping.Size = new System.Drawing.Size(205, 22);
            refMapping.Text = "Music Tag &Website";
            refMapping.Click += DeleteDic;
            // 
            // m_FilterSchema
            // 
            m_FilterSchema.Name = "aboutToolStripMenuItem";
            m_FilterSchema.Size = new System.Drawing.Size(205, 22);
            m_FilterSchema.Text = "&About";
            m_FilterSchema.Click += ManageDic;
            // 
            // m_PropertySchema
            // 
            m_PropertySchema.Items.AddRange(new ToolStripItem[] { _ContainerMapping, m_ParserSchema, _BridgeMapping, visitorMapping, _RegistrySchema, _AttributeSchema, invocationMapping, m_ConfigurationMapping, _QueueMapping, m_ParserMapping, strategySchema, m_BroadcasterSchema, _SystemSchema, _AdapterSchema, _AlgoSchema, schemaMapping, identifierMapping, interceptorMapping, _DatabaseMapping, m_RuleMapping, initializerMapping, _ProccesorMapping, resolverMapping, _ExceptionMapping, consumerMapping, m_ClientMapping });
            // Placed at y 25 directly under the 25-pixel menu bar and 25 pixels tall itself, so
            // the split container below starts at y 50.
            m_PropertySchema.Location = new System.Drawing.Point(0, 25);
            m_PropertySchema.Name = "toolStrip1";
            m_PropertySchema.Size = new System.Drawing.Size(1589, 25);
            m_PropertySchema.TabIndex = 2;
            m_PropertySchema.Text = "toolStrip1";
            // 
            // _ContainerMapping
            // 
            _ContainerMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _ContainerMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.ExcludeDefinition();
            _ContainerMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ContainerMapping.Name = "chgDirToolStripButton";
            _ContainerMapping.Size = new System.Drawing.Size(23, 22);
            _ContainerMapping.Text = "Change &directory";
            // Same handler and image as the File menu's definitionMapping, so both run identical
            // code.
            _ContainerMapping.Click += DestroyModel;
            // 
            // m_ParserSchema
            // 
            m_ParserSchema.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_ParserSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.TestClient();
            m_ParserSchema.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_ParserSchema.Name = "addDirsToolStripButton";
            m_ParserSchema.Size = new System.Drawing.Size(23, 22);
            m_ParserSchema.Text = "add &Directories";
            m_ParserSchema.Click += SortModel;
            // 
            // _BridgeMapping
            // 
            _BridgeMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _BridgeMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.PostContainer();
            _BridgeMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            _BridgeMapping.Name = "manageDirsToolStripButton";
            _BridgeMapping.Size = new System.Drawing.Size(23, 22);
            _BridgeMapping.Text = "&Manage directorys";
            _BridgeMapping.Click += CollectModel;
            // 
            // visitorMapping
            // 
            visitorMapping.Name = "toolStripSeparator8";
            // Toolbar separators are 6 pixels wide and as tall as the 25-pixel strip; the vertical
            // orientation follows from the horizontal strip.
            visitorMapping.Size = new System.Drawing.Size(6, 25);
            // 
            // _RegistrySchema
            // 
            _RegistrySchema.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // Starts disabled in step with the File menu's _InfoSchema; both must be enabled for
            // the command to be available from menu and toolbar.
            _RegistrySchema.Enabled = false;
            _RegistrySchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.CancelBridge();
            _RegistrySchema.ImageTransparentColor = System.Drawing.Color.Magenta;
            _RegistrySchema.Name = "saveToolStripButton";
            _RegistrySchema.Size = new System.Drawing.Size(23, 22);
            _RegistrySchema.Text = "Save(&S)";
            _RegistrySchema.Click += RevertModel;
            // 
            // _AttributeSchema
            // 
            _AttributeSchema.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _AttributeSchema.Enabled = false;
            _AttributeSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.PrepareBridge();
            _AttributeSchema.ImageTransparentColor = System.Drawing.Color.Magenta;
            _AttributeSchema.Name = "removeTagToolStripButton";
            _AttributeSchema.Size = new System.Drawing.Size(23, 22);
            _AttributeSchema.Text = "&Remove tags";
            // Starts disabled like m_StubSchema in the File menu; both route to InitDic.
            _AttributeSchema.Click += InitDic;
            // 
            // invocationMapping
            // 
            invocationMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            invocationMapping.Enabled = false;
            invocationMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.DestroyVisitor();
            invocationMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            invocationMapping.Name = "undoToolStripButton";
            invocationMapping.Size = new System.Drawing.Size(23, 22);
            invocationMapping.Text = "&Undo";
            invocationMapping.Click += GetDic;
            // 
            // m_ConfigurationMapping
            // 
            m_ConfigurationMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_ConfigurationMapping.Enabled = false;
            m_ConfigurationMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.SetBridge();
            m_ConfigurationMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_ConfigurationMapping.Name = "readTagsToolStripButton";
            m_ConfigurationMapping.Size = new System.Drawing.Size(23, 22);
            m_ConfigurationMapping.Text = "Read &tags";
            // Starts disabled alongside callbackSchema in the File menu; both route to PatchModel.
            m_ConfigurationMapping.Click += PatchModel;
            // 
            // _QueueMapping
            // 
            _QueueMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _QueueMapping.Enabled = false;
            _QueueMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.RateDefinition();
            _QueueMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            _QueueMapping.Name = "characterSetToolStripButton";
            _QueueMapping.Size = new System.Drawing.Size(23, 22);
            _QueueMapping.Text = "&Character Set";
            _QueueMapping.Click += ConcatDic;
            // 
            // m_ParserMapping
            // 
            m_ParserMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_ParserMapping.Enabled = false;
            m_ParserMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.UpdateBridge();
            m_ParserMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_ParserMapping.Name = "tagsHistoryToolStripButton";
            m_ParserMapping.Size = new System.Drawing.Size(23, 22);
            m_ParserMapping.Text = "Tags &History";
            m_ParserMapping.Click += CalcDic;
            // 
            // strategySchema
            // 
            strategySchema.Name = "toolStripSeparator6";
            strategySchema.Size = new System.Drawing.Size(6, 25);
            // 
            // m_BroadcasterSchema
            // 
            m_BroadcasterSchema.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_BroadcasterSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.TestBridge();
            m_BroadcasterSchema.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_BroadcasterSchema.Name = "selallfilesToolStripButton";
            m_BroadcasterSchema.Size = new System.Drawing.Size(23, 22);
            m_BroadcasterSchema.Text = "Select all &files";
            // This button's text reads Select all files while the menu twin reads Select all; both
            // route to LoginModel.
            m_BroadcasterSchema.Click += LoginModel;
            // 
            // _SystemSchema
            // 
            _SystemSchema.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _SystemSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.InitVisitor();
            _SystemSchema.ImageTransparentColor = System.Drawing.Color.Magenta;
            _SystemSchema.Name = "unselectAllToolStripButton";
            _SystemSchema.Size = new System.Drawing.Size(23, 22);
            _SystemSchema.Text = "&Unselect all";
            _SystemSchema.Click += SetModel;
            // 
            // _AdapterSchema
            // 
            _AdapterSchema.Name = "toolStripSeparator3";
            _AdapterSchema.Size = new System.Drawing.Size(6, 25);
            // 
            // _AlgoSchema
            // 
            _AlgoSchema.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _AlgoSchema.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.InvokeBridge();
            _AlgoSchema.ImageTransparentColor = System.Drawing.Color.Magenta;
            _AlgoSchema.Name = "refreshToolStripButton";
            _AlgoSchema.Size = new System.Drawing.Size(23, 22);
            _AlgoSchema.Text = "&Refresh";
            _AlgoSchema.Click += CreateModel;
            // 
            // schemaMapping
            // 
            schemaMapping.Name = "toolStripSeparator5";
            schemaMapping.Size = new System.Drawing.Size(6, 25);
            // 
            // identifierMapping
            // 
            identifierMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            identifierMapping.Enabled = false;
            identifierMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.AwakeBridge();
            identifierMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            identifierMapping.Name = "picSrcToolStripSplitButton";
            identifierMapping.Size = new System.Drawing.Size(32, 22);
            identifierMapping.Text = "&Picture Sources";
            // ButtonClick fires only when the main part is clicked, not the arrow; nothing is
            // added to this button's DropDownItems in this method.
            identifierMapping.ButtonClick += SearchDic;
            // 
            // interceptorMapping
            // 
            interceptorMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            interceptorMapping.Enabled = false;
            interceptorMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.PopContainer();
            interceptorMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            interceptorMapping.Name = "lyricSrcToolStripSplitButton";
            interceptorMapping.Size = new System.Drawing.Size(32, 22);
            interceptorMapping.Text = "&Lyric Sources";
            // Same arrangement as identifierMapping: the main part runs ReadDic and the dropdown
            // list is left empty here.
            interceptorMapping.ButtonClick += ReadDic;
            // 
            // _DatabaseMapping
            // 
            _DatabaseMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _DatabaseMapping.Enabled = false;
            _DatabaseMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.CustomizeDefinition();
            _DatabaseMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            _DatabaseMapping.Name = "combTagsSrcToolStripSplitButton";
            _DatabaseMapping.Size = new System.Drawing.Size(32, 22);
            _DatabaseMapping.Text = "Combination tags";
            // The main part runs CustomizeDic; this method adds no dropdown items.
            _DatabaseMapping.ButtonClick += CustomizeDic;
            // 
            // m_RuleMapping
            // 
            m_RuleMapping.Name = "toolStripSeparator10";
            m_RuleMapping.Size = new System.Drawing.Size(6, 25);
            // 
            // initializerMapping
            // 
            initializerMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            initializerMapping.Enabled = false;
            initializerMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.PrintClient();
            initializerMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            initializerMapping.Name = "batchAutoMatchTagsToolStripButton";
            initializerMapping.Size = new System.Drawing.Size(23, 22);
            initializerMapping.Text = "&Auto match tags";
            // Starts disabled, as does the Batch menu holding its twin stateMapping; VerifyDic
            // handles both.
            initializerMapping.Click += VerifyDic;
            // 
            // _ProccesorMapping
            // 
            _ProccesorMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // The dropdown reuses five commands of the Batch menu's Lyric submenu through separate
            // item objects, because one ToolStripItem can belong to only one owner at a time.
            _ProccesorMapping.DropDownItems.AddRange(new ToolStripItem[] { _WriterMapping, setterMapping, _ValMapping, _ReaderMapping, rulesMapping });
            _ProccesorMapping.Enabled = false;
            _ProccesorMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.CollectDefinition();
            _ProccesorMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ProccesorMapping.Name = "batchSaveAsLrcFileToolStripSplitButton";
            _ProccesorMapping.Size = new System.Drawing.Size(32, 22);
            _ProccesorMapping.Text = "Save as Lrc file";
            // Clicking the main part runs MoveDic, the same handler as Save as Lrc file in the
            // Batch Lyric submenu.
            _ProccesorMapping.ButtonClick += MoveDic;
            // 
            // _WriterMapping
            // 
            _WriterMapping.Name = "batchReformatTimetagToolStripMenuItem1";
            _WriterMapping.Size = new System.Drawing.Size(220, 22);
            _WriterMapping.Text = "Reformat timetag";
            // Each item in this dropdown ends with a 1 in its Name and has the same handler as its
            // Batch menu counterpart.
            _WriterMapping.Click += ComputeDic;
            // 
            // setterMapping
            // 
            setterMapping.Name = "batchRemoveTimetagToolStripMenuItem1";
            setterMapping.Size = new System.Drawing.Size(220, 22);
            setterMapping.Text = "Remove timetag";
            setterMapping.Click += DestroyDic;
            // 
            // _ValMapping
            // 
            _ValMapping.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem1";
            _ValMapping.Size = new System.Drawing.Size(220, 22);
            _ValMapping.Text = "Delete lines of blank text";
            _ValMapping.Click += SortDic;
            // 
            // _ReaderMapping
            // 
            _ReaderMapping.Name = "batchDeleteHeadTagsToolStripMenuItem1";
            _ReaderMapping.Size = new System.Drawing.Size(220, 22);
            _ReaderMapping.Text = "Delete head tags";
            _ReaderMapping.Click += CollectDic;
            // 
            // rulesMapping
            // 
            rulesMapping.Name = "batchImportLrcFileToolStripMenuItem1";
            rulesMapping.Size = new System.Drawing.Size(220, 22);
            rulesMapping.Text = "Import Lrc file";
            rulesMapping.Click += QueryDic;
            // 
            // resolverMapping
            // 
            resolverMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resolverMapping.Enabled = false;
            resolverMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.GetDefinition();
            resolverMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            resolverMapping.Name = "batchExtractCoverToolStripButton";
            resolverMapping.Size = new System.Drawing.Size(23, 22);
            resolverMapping.Text = "Extract cover";
            // Starts disabled; PushDic is shared with m_DispatcherMapping in the Batch menu.
            resolverMapping.Click += PushDic;
            // 
            // _ExceptionMapping
            // 
            _ExceptionMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _ExceptionMapping.Enabled = false;
            _ExceptionMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.DestroyDefinition();
            _ExceptionMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ExceptionMapping.Name = "batchFilenameRelToolStripButton";
            _ExceptionMapping.Size = new System.Drawing.Size(23, 22);
            _ExceptionMapping.Text = "File name-related";
            // Starts disabled; IncludeDic is shared with prototypeMapping in the Batch menu.
            _ExceptionMapping.Click += IncludeDic;
            // 
            // consumerMapping
            // 
            consumerMapping.Name = "toolStripSeparator7";
            consumerMapping.Size = new System.Drawing.Size(6, 25);
            // 
            // m_ClientMapping
            // 
            m_ClientMapping.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_ClientMapping.Image = (System.Drawing.Image)MusicTagWinApp.Properties.Resources.IncludeBridge();
            m_ClientMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_ClientMapping.Name = "optionsToolStripButton";
            m_ClientMapping.Size = new System.Drawing.Size(23, 22);
            m_ClientMapping.Text = "&Options";
            // The only toolbar button after the last separator; ListDic is shared with Tools >
            // Options.
            m_ClientMapping.Click += ListDic;
            // 
            // eventSchema
            // 
            eventSchema.Filter = resources.GetString("openFileDialog1.Filter");
            // Multiselect lets the dialog return several file names at once; RestoreDirectory puts
            // the process's current directory back after the dialog closes.
            eventSchema.Multiselect = true;
            eventSchema.RestoreDirectory = true;
            // 
            // m_PolicySchema
            // 
            m_PolicySchema.Items.AddRange(new ToolStripItem[] { specificationSchema, m_ProductSchema, serializerMapping, m_FactorySchema, indexerSchema, authenticationSchema });
            m_PolicySchema.Name = "pictureBoxContextMenuStrip";
            m_PolicySchema.Size = new System.Drawing.Size(160, 120);
            // 
            // specificationSchema
            // 
            specificationSchema.DropDownItems.AddRange(new ToolStripItem[] { fieldSchema, m_ServiceSchema, itemMapping });
            specificationSchema.Name = "addCoverToolStripMenuItem";
            specificationSchema.Size = new System.Drawing.Size(159, 22);
            specificationSchema.Text = "Add cover";
            // 
            // fieldSchema
            // 
            fieldSchema.Name = "chooseLocalFileToolStripMenuItem";
            fieldSchema.Size = new System.Drawing.Size(202, 22);
            fieldSchema.Text = "Choose Local file";
            // The three Add cover sources each have their own handler: AssetModel, TestModel and
            // CountModel.
            fieldSchema.Click += AssetModel;
            // 
            // m_ServiceSchema
            // 
            m_ServiceSchema.Name = "searchFromWebToolStripMenuItem";
            m_ServiceSchema.Size = new System.Drawing.Size(202, 22);
            m_ServiceSchema.Text = "Search from network";
            m_ServiceSchema.Click += TestModel;
            // 
            // itemMapping
            // 
            itemMapping.Name = "chooseFromFileTagsToolStripMenuItem";
            itemMapping.Size = new System.Drawing.Size(202, 22);
            itemMapping.Text = "Choose from file tags";
            itemMapping.Click += CountModel;
            // 
            // m_ProductSchema
            // 
            m_ProductSchema.Name = "removeCoverToolStripMenuItem";
            m_ProductSchema.Size = new System.Drawing.Size(159, 22);
            m_ProductSchema.Text = "Remove cover";
            // Remove, Open and Extract cover route to InsertModel, PublishModel and ReflectModel;
            // none of these has a toolbar or main-menu copy.
            m_ProductSchema.Click += InsertModel;
            // 
            // serializerMapping
            // 
            serializerMapping.Name = "openCoverToolStripMenuItem";
            serializerMapping.Size = new System.Drawing.Size(159, 22);
            serializerMapping.Text = "Open Cover";
            serializerMapping.Click += PublishModel;
            // 
            // m_FactorySchema
            // 
            m_FactorySchema.Name = "extractCoverToolStripMenuItem";
            m_FactorySchema.Size = new System.Drawing.Size(159, 22);
            m_FactorySchema.Text = "Extract cover";
            m_FactorySchema.Click += ReflectModel;
            // 
            // indexerSchema
            // 
            indexerSchema.Name = "toolStripSeparator4";
            indexerSchema.Size = new System.Drawing.Size(156, 6);
            // 
            // authenticationSchema
            // 
            authenticationSchema.Name = "coverTypeToolStripMenuItem";
            authenticationSchema.Size = new System.Drawing.Size(159, 22);
            authenticationSchema.Text = "Cover Type";
            // 
            // comparatorSchema
            // 
            comparatorSchema.RestoreDirectory = true;
            // 
            // _ParameterMapping
            // 
            _ParameterMapping.AutoPopDelay = 5000;
            // Tool tip timing in milliseconds: a tip appears after 500, hides after 5000, and
            // moving to another control waits 100; ShowAlways shows tips even when the form is not
            // active.
            _ParameterMapping.InitialDelay = 500;
            _ParameterMapping.ReshowDelay = 100;
            _ParameterMapping.ShowAlways = true;
            // 
            // m_ExpressionSchema
            // 
            m_ExpressionSchema.Location = new System.Drawing.Point(145, 0);
            m_ExpressionSchema.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            m_ExpressionSchema.Name = "btnETitle";
            m_ExpressionSchema.Size = new System.Drawing.Size(30, 23);
            m_ExpressionSchema.TabIndex = 2;
            m_ExpressionSchema.Text = "A";
            // SetToolTip registers the text with the shared tool tip component; it is not a
            // property of the button itself.
            _ParameterMapping.SetToolTip(m_ExpressionSchema, "Character Set");
            m_ExpressionSchema.UseVisualStyleBackColor = true;
            // 
            // _ProcessSchema
            // 
            _ProcessSchema.Location = new System.Drawing.Point(145, 0);
            _ProcessSchema.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _ProcessSchema.Name = "btnEArtist";
            _ProcessSchema.Size = new System.Drawing.Size(30, 23);
            _ProcessSchema.TabIndex = 4;
            _ProcessSchema.Text = "A";
            _ParameterMapping.SetToolTip(_ProcessSchema, "Character Set");
            _ProcessSchema.UseVisualStyleBackColor = true;
            // 
            // _GetterSchema
            // 
            _GetterSchema.Location = new System.Drawing.Point(145, 0);
            _GetterSchema.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _GetterSchema.Name = "btnEAlbum";
            _GetterSchema.Size = new System.Drawing.Size(30, 23);
            _GetterSchema.TabIndex = 6;
            _GetterSchema.Text = "A";
            _ParameterMapping.SetToolTip(_GetterSchema, "Character Set");
            _GetterSchema.UseVisualStyleBackColor = true;
            // 
            // _MessageSchema
            // 
            _MessageSchema.Location = new System.Drawing.Point(145, 0);
            _MessageSchema.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _MessageSchema.Name = "btnEYear";
            _MessageSchema.Size = new System.Drawing.Size(30, 23);
            _MessageSchema.TabIndex = 8;
            _MessageSchema.Text = "A";
            _ParameterMapping.SetToolTip(_MessageSchema, "Character Set");
            _MessageSchema.UseVisualStyleBackColor = true;
            // 
            // descriptorMapping
            // 
            descriptorMapping.Location = new System.Drawing.Point(127, 0);
            descriptorMapping.Margin = new System.Windows.Forms.Padding(0);
            descriptorMapping.Name = "btnETrack";
            descriptorMapping.Size = new System.Drawing.Size(0, 23);
            descriptorMapping.TabIndex = 10;
            descriptorMapping.Text = "A";
            _ParameterMapping.SetToolTip(descriptorMapping, "Character Set");
            descriptorMapping.UseVisualStyleBackColor = true;
            descriptorMapping.Visible = false;
            // 
            // m_TokenMapping
            // 
            m_TokenMapping.Location = new System.Drawing.Point(127, 0);
            m_TokenMapping.Margin = new System.Windows.Forms.Padding(0);
            m_TokenMapping.Name = "btnEDisc";
            m_TokenMapping.Size = new System.Drawing.Size(0, 23);
            m_TokenMapping.TabIndex = 12;
            m_TokenMapping.Text = "A";
            _ParameterMapping.SetToolTip(m_TokenMapping, "Character Set");
            m_TokenMapping.UseVisualStyleBackColor = true;
            m_TokenMapping.Visible = false;
            // 
            // _ManagerSchema
            // 
            _ManagerSchema.Location = new System.Drawing.Point(145, 0);
            _ManagerSchema.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _ManagerSchema.Name = "btnEGenre";
            _ManagerSchema.Size = new System.Drawing.Size(30, 23);
            _ManagerSchema.TabIndex = 14;
            _ManagerSchema.Text = "A";
            _ParameterMapping.SetToolTip(_ManagerSchema, "Character Set");
            _ManagerSchema.UseVisualStyleBackColor = true;
            // 
            // m_MapperSchema
            // 
            m_MapperSchema.Location = new System.Drawing.Point(145, 0);
            m_MapperSchema.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            m_MapperSchema.Name = "btnEAlbumartist";
            m_MapperSchema.Size = new System.Drawing.Size(30, 23);
            m_MapperSchema.TabIndex = 16;
            m_MapperSchema.Text = "A";
            _ParameterMapping.SetToolTip(m_MapperSchema, "Character Set");
            m_MapperSchema.UseVisualStyleBackColor = true;
            // 
            // m_ProducerSchema
            // 
            m_ProducerSchema.Location = new System.Drawing.Point(145, 0);
            m_ProducerSchema.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            m_ProducerSchema.Name = "btnEComposer";
            m_ProducerSchema.Size = new System.Drawing.Size(30, 23);
            m_ProducerSchema.TabIndex = 18;
            m_ProducerSchema.Text = "A";
            _ParameterMapping.SetToolTip(m_ProducerSchema, "Character Set");
            m_ProducerSchema.UseVisualStyleBackColor = true;
            // 
            // _ProductMapping
            // 
            _ProductMapping.Location = new System.Drawing.Point(145, 0);
            _ProductMapping.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _ProductMapping.Name = "btnELyricist";
            _ProductMapping.Size = new System.Drawing.Size(30, 23);
            _ProductMapping.TabIndex = 20;
            _ProductMapping.Text = "A";
            _ParameterMapping.SetToolTip(_ProductMapping, "Character Set");
            _ProductMapping.UseVisualStyleBackColor = true;
            // 
            // instanceMapping
            // 
            instanceMapping.Location = new System.Drawing.Point(145, 0);
            instanceMapping.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            instanceMapping.Name = "btnEComment";
            instanceMapping.Size = new System.Drawing.Size(30, 23);
            instanceMapping.TabIndex = 22;
            instanceMapping.Text = "A";
            _ParameterMapping.SetToolTip(instanceMapping, "Character Set");
            instanceMapping.UseVisualStyleBackColor = true;
            // 
            // m_CodeSchema
            // 
            m_CodeSchema.Location = new System.Drawing.Point(145, 0);
            m_CodeSchema.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            m_CodeSchema.Name = "btnLyric";
            m_CodeSchema.Size = new System.Drawing.Size(30, 23);
            m_CodeSchema.TabIndex = 24;
            // The Lyric row has two buttons: this one with its own Click handler LogoutModel and
            // tool tip, and a Character Set button after it.
            m_CodeSchema.Text = "...";
            _ParameterMapping.SetToolTip(m_CodeSchema, "Edit lyric");
            m_CodeSchema.UseVisualStyleBackColor = true;
            m_CodeSchema.Click += LogoutModel;
            // 
            // _ObserverMapping
            // 
            _ObserverMapping.Location = new System.Drawing.Point(180, 0);
            _ObserverMapping.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _ObserverMapping.Name = "btnELyric";
            _ObserverMapping.Size = new System.Drawing.Size(30, 23);
            _ObserverMapping.TabIndex = 25;
            _ObserverMapping.Text = "A";
            _ParameterMapping.SetToolTip(_ObserverMapping, "Character Set");
            _ObserverMapping.UseVisualStyleBackColor = true;
            // 
            // _MappingMapping
            // 
            _MappingMapping.AutoSize = true;
            _MappingMapping.Location = new System.Drawing.Point(3, 88);
            _MappingMapping.Margin = new System.Windows.Forms.Padding(0, 5, 0, 3);
            _MappingMapping.Name = "cbOverwritePicture";
            _MappingMapping.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _MappingMapping.Size = new System.Drawing.Size(80, 18);
            _MappingMapping.TabIndex = 30;
            _MappingMapping.Text = "Overwrite";
            _ParameterMapping.SetToolTip(_MappingMapping, "Overwrite existing image when adding");
            _MappingMapping.UseVisualStyleBackColor = true;
            // AwakeDic runs on every change of the Checked state, whether from a click or from
            // code assigning Checked.
            _MappingMapping.CheckedChanged += AwakeDic;
            // 
            // threadMapping
            // 
            threadMapping.Items.AddRange(new ToolStripItem[] { _ComposerMapping });
            threadMapping.Name = "listViewColumnContextMenuStrip";
            threadMapping.Size = new System.Drawing.Size(175, 26);
            // 
            // _ComposerMapping
            // 
            _ComposerMapping.Name = "customColumnsToolStripMenuItem";
            _ComposerMapping.Size = new System.Drawing.Size(174, 22);
            _ComposerMapping.Text = "Custom Columns";
            _ComposerMapping.Click += RemoveModel;
            // 
            // _ProxyMapping
            // 
            _ProxyMapping.Items.AddRange(new ToolStripItem[] { _WorkerMapping, m_AttrMapping, _ErrorMapping, _CustomerMapping, m_CollectionMapping, m_DecoratorMapping, m_MerchantMapping, interpreterMapping, m_PrinterMapping, _PropertyMapping });
            _ProxyMapping.Name = "listViewItemContextMenuStrip";
            _ProxyMapping.Size = new System.Drawing.Size(165, 208);
            // 
            // _WorkerMapping
            // 
            _WorkerMapping.Name = "saveToolStripMenuItem1";
            _WorkerMapping.Size = new System.Drawing.Size(164, 22);
            _WorkerMapping.Text = "Save tags";
            _WorkerMapping.Click += RevertModel;
            // 
            // m_AttrMapping
            // 
            m_AttrMapping.Name = "removeTagToolStripMenuItem1";
            m_AttrMapping.Size = new System.Drawing.Size(164, 22);
            m_AttrMapping.Text = "Remove tags";
            m_AttrMapping.Click += InitDic;
            // 
            // _ErrorMapping
            // 
            _ErrorMapping.Name = "readTagsToolStripMenuItem1";
            _ErrorMapping.Size = new System.Drawing.Size(164, 22);
            _ErrorMapping.Text = "Read &tags";
            _ErrorMapping.Click += PatchModel;
            // 
            // _CustomerMapping
            // 
            _CustomerMapping.Name = "characterSetToolStripMenuItem1";
            _CustomerMapping.Size = new System.Drawing.Size(164, 22);
            _CustomerMapping.Text = "&Character Set";
            _CustomerMapping.Click += ConcatDic;
            // 
            // m_CollectionMapping
            // 
            m_CollectionMapping.Name = "tagsHistoryToolStripMenuItem1";
            m_CollectionMapping.Size = new System.Drawing.Size(164, 22);
            m_CollectionMapping.Text = "Tags &History";
            m_CollectionMapping.Click += CalcDic;
            // 
            // m_DecoratorMapping
            // 
            m_DecoratorMapping.Name = "toolStripSeparator9";
            m_DecoratorMapping.Size = new System.Drawing.Size(161, 6);
            // 
            // m_MerchantMapping
            // 
            m_MerchantMapping.Name = "renameFileToolStripMenuItem1";
            m_MerchantMapping.Size = new System.Drawing.Size(164, 22);
            m_MerchantMapping.Text = "Rename";
            m_MerchantMapping.Click += InstantiateDic;
            // 
            // interpreterMapping
            // 
            interpreterMapping.Name = "removeItemToolStripMenuItem1";
            interpreterMapping.Size = new System.Drawing.Size(164, 22);
            interpreterMapping.Text = "Remove item";
            interpreterMapping.Click += InvokeModel;
            // 
            // m_PrinterMapping
            // 
            m_PrinterMapping.Name = "removeFiletoolStripMenuItem1";
            m_PrinterMapping.Size = new System.Drawing.Size(164, 22);
            m_PrinterMapping.Text = "Remove files";
            m_PrinterMapping.Click += CloneModel;
            // 
            // _PropertyMapping
            // 
            _PropertyMapping.Name = "openDirectoryToolStripMenuItem1";
            _PropertyMapping.Size = new System.Drawing.Size(164, 22);
            _PropertyMapping.Text = "Open directory";
            _PropertyMapping.Click += OrderDic;
            // 
            // m_StatusMapping
            // 
            m_StatusMapping.Tick += SearchModel;
            // 
            // _ContextMapping
            // 
            _ContextMapping.Tick += CalculateModel;
            // 
            // _RepositoryMapping
            // 
            _RepositoryMapping.Interval = 500;
            // m_StatusMapping and _ContextMapping keep the default Interval of 100 ms and tick
            // into SearchModel and CalculateModel; this timer uses 500 ms and ticks into
            // MoveModel.
            _RepositoryMapping.Tick += MoveModel;
            // 
            // broadcasterMapping
            // 
            broadcasterMapping.Interval = 500;
            // Also 500 ms, ticking into ResolveDic; like the other three it stays stopped until
            // started.
            broadcasterMapping.Tick += ResolveDic;
            // 
            // m_RoleSchema
            // 
            m_RoleSchema.Dock = DockStyle.Fill;
            // With FixedPanel.Panel1, a resize of the whole container goes to Panel2: widening the
            // form by 200 pixels leaves Panel1 at 320 and grows Panel2 from 1263 to 1463.
            m_RoleSchema.FixedPanel = FixedPanel.Panel1;
            m_RoleSchema.Location = new System.Drawing.Point(0, 50);
            m_RoleSchema.Name = "splitContainer1";
            // 
            // m_RoleSchema.Panel1
            // 
            m_RoleSchema.Panel1.Controls.Add(serverSchema);
            // The minimum equals the splitter distance set below, so the left editor pane starts
            // at its minimum of 320 pixels and the splitter cannot move further left.
            m_RoleSchema.Panel1MinSize = 320;
            // 
            // m_RoleSchema.Panel2
            // 
            m_RoleSchema.Panel2.Controls.Add(m_IteratorMapping);
            m_RoleSchema.Panel2.Controls.Add(factoryMapping);
            m_RoleSchema.Panel2.Controls.Add(_UtilsMapping);
            // VisitDic runs whenever the right pane changes size, which includes both form resizes
            // and splitter moves.
            m_RoleSchema.Panel2.SizeChanged += VisitDic;
            // Panel2 width follows from these numbers: 1589 total − 320 splitter distance − 6
            // splitter width = 1263, the width given to the list and both status strips.
            m_RoleSchema.Size = new System.Drawing.Size(1589, 856);
            m_RoleSchema.SplitterDistance = 320;
            m_RoleSchema.SplitterWidth = 6;
            m_RoleSchema.TabIndex = 38;
            // CallDic runs after the user finishes dragging the splitter.
            m_RoleSchema.SplitterMoved += CallDic;
            // 
            // serverSchema
            // 
            serverSchema.AutoScroll = true;
            serverSchema.BackColor = System.Drawing.SystemColors.Control;
            // In a flow panel the order of Controls.Add is the display order: a label, then its
            // field row, repeated for Title, Artist, Album, Year, Track/Disc, Genre, Albumartist,
            // Composer, Lyricist, Comment and Lyric, followed by the picture panel, the picture
            // paging row and the last panel.
            serverSchema.Controls.Add(m_ParamSchema);
            serverSchema.Controls.Add(m_MethodSchema);
            serverSchema.Controls.Add(m_HelperSchema);
            serverSchema.Controls.Add(wrapperSchema);
            serverSchema.Controls.Add(_RuleSchema);
            serverSchema.Controls.Add(facadeSchema);
            serverSchema.Controls.Add(m_WriterSchema);
            serverSchema.Controls.Add(m_ClassSchema);
            serverSchema.Controls.Add(_ExporterMapping);
            serverSchema.Controls.Add(_ValSchema);
            serverSchema.Controls.Add(_TaskSchema);
            serverSchema.Controls.Add(_RulesSchema);
            serverSchema.Controls.Add(requestSchema);
            serverSchema.Controls.Add(resolverSchema);
            serverSchema.Controls.Add(_BaseSchema);
            serverSchema.Controls.Add(_CodeMapping);
            serverSchema.Controls.Add(m_PolicyMapping);
            serverSchema.Controls.Add(_InitializerSchema);
            serverSchema.Controls.Add(procSchema);
            serverSchema.Controls.Add(_ExceptionSchema);
            serverSchema.Controls.Add(m_TokenSchema);
            serverSchema.Controls.Add(m_IssuerSchema);
            serverSchema.Controls.Add(m_PageSchema);
            serverSchema.Controls.Add(m_EventMapping);
            serverSchema.Dock = DockStyle.Fill;
            // TopDown flow with WrapContents false keeps every row in one column instead of
            // starting a second column when the height runs out.
            serverSchema.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            serverSchema.Location = new System.Drawing.Point(0, 0);
            serverSchema.Margin = new System.Windows.Forms.Padding(0);
            serverSchema.Name = "flowLayoutPanel1";
            // A 15-pixel inner padding on all sides; m_EventMapping, whose margin is 0, therefore
            // sits at x 15, while rows with a 3-pixel left margin sit at x 18.
            serverSchema.Padding = new System.Windows.Forms.Padding(15);
            serverSchema.Size = new System.Drawing.Size(320, 856);
            serverSchema.TabIndex = 0;
            serverSchema.WrapContents = false;
            // ViewMock runs whenever this pane changes size, including when the form is resized.
            serverSchema.SizeChanged += ViewMock;
            // 
            // m_ParamSchema
            // 
            m_ParamSchema.AutoSize = true;
            m_ParamSchema.Location = new System.Drawing.Point(18, 15);
            m_ParamSchema.Name = "lblTitle";
            m_ParamSchema.Size = new System.Drawing.Size(39, 14);
            m_ParamSchema.TabIndex = 0;
            m_ParamSchema.Text = "Title: ";
            // 
            // m_MethodSchema
            // 
            m_MethodSchema.Controls.Add(templateSchema);
            m_MethodSchema.Controls.Add(m_ExpressionSchema);
            m_MethodSchema.Location = new System.Drawing.Point(18, 35);
            // Rows have a 6-pixel top and 3-pixel bottom margin, labels a 6-pixel top and 0 bottom
            // margin; tracing from here: row at 35, 22 tall, + 3 + next label's 6 puts the Artist
            // label at 66; that label is 14 tall, + 0 + row's 6 puts the Artist row at 86.
            m_MethodSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            m_MethodSchema.Name = "panelTitle";
            m_MethodSchema.Size = new System.Drawing.Size(284, 22);
            m_MethodSchema.TabIndex = 26;
            // 
            // templateSchema
            // 
            templateSchema.FormattingEnabled = true;
            templateSchema.Location = new System.Drawing.Point(0, 0);
            templateSchema.Margin = new System.Windows.Forms.Padding(0);
            templateSchema.Name = "cbTitle";
            templateSchema.Size = new System.Drawing.Size(140, 22);
            templateSchema.TabIndex = 1;
            // 
            // m_HelperSchema
            // 
            m_HelperSchema.AutoSize = true;
            // Every field label after Title uses this same margin, so each label-plus-row pair
            // advances exactly 51 pixels: 66 → 117 → 168 for Artist, Album and Year.
            m_HelperSchema.Location = new System.Drawing.Point(18, 66);
            m_HelperSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            m_HelperSchema.Name = "lblArtist";
            m_HelperSchema.Size = new System.Drawing.Size(44, 14);
            m_HelperSchema.TabIndex = 2;
            m_HelperSchema.Text = "Artist: ";
            // 
            // wrapperSchema
            // 
            wrapperSchema.Controls.Add(_PublisherSchema);
            wrapperSchema.Controls.Add(_ProcessSchema);
            wrapperSchema.Location = new System.Drawing.Point(18, 86);
            wrapperSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            wrapperSchema.Name = "panelArtist";
            wrapperSchema.Size = new System.Drawing.Size(284, 22);
            wrapperSchema.TabIndex = 27;
            // 
            // _PublisherSchema
            // 
            _PublisherSchema.FormattingEnabled = true;
            _PublisherSchema.Location = new System.Drawing.Point(0, 0);
            _PublisherSchema.Margin = new System.Windows.Forms.Padding(0);
            _PublisherSchema.Name = "cbArtist";
            _PublisherSchema.Size = new System.Drawing.Size(140, 22);
            _PublisherSchema.TabIndex = 3;
            // 
            // _RuleSchema
            // 
            _RuleSchema.AutoSize = true;
            _RuleSchema.Location = new System.Drawing.Point(18, 117);
            _RuleSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _RuleSchema.Name = "lblAlbum";
            _RuleSchema.Size = new System.Drawing.Size(49, 14);
            _RuleSchema.TabIndex = 4;
            _RuleSchema.Text = "Album: ";
            // 
            // facadeSchema
            // 
            facadeSchema.Controls.Add(_ProccesorSchema);
            facadeSchema.Controls.Add(_GetterSchema);
            facadeSchema.Location = new System.Drawing.Point(18, 137);
            facadeSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            facadeSchema.Name = "panelAlbum";
            facadeSchema.Size = new System.Drawing.Size(284, 22);
            facadeSchema.TabIndex = 28;
            // 
            // _ProccesorSchema
            // 
            _ProccesorSchema.FormattingEnabled = true;
            _ProccesorSchema.Location = new System.Drawing.Point(0, 0);
            _ProccesorSchema.Margin = new System.Windows.Forms.Padding(0);
            _ProccesorSchema.Name = "cbAlbum";
            _ProccesorSchema.Size = new System.Drawing.Size(140, 22);
            _ProccesorSchema.TabIndex = 5;
            // 
            // m_WriterSchema
            // 
            m_WriterSchema.AutoSize = true;
            m_WriterSchema.Location = new System.Drawing.Point(18, 168);
            m_WriterSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            m_WriterSchema.Name = "lblYear";
            m_WriterSchema.Size = new System.Drawing.Size(40, 14);
            m_WriterSchema.TabIndex = 6;
            m_WriterSchema.Text = "Year: ";
            // 
            // m_ClassSchema
            // 
            m_ClassSchema.Controls.Add(m_SetterSchema);
            m_ClassSchema.Controls.Add(_MessageSchema);
            m_ClassSchema.Location = new System.Drawing.Point(18, 188);
            m_ClassSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            m_ClassSchema.Name = "panelYear";
            m_ClassSchema.Size = new System.Drawing.Size(284, 22);
            m_ClassSchema.TabIndex = 29;
            // 
            // m_SetterSchema
            // 
            m_SetterSchema.FormattingEnabled = true;
            m_SetterSchema.Location = new System.Drawing.Point(0, 0);
            m_SetterSchema.Margin = new System.Windows.Forms.Padding(0);
            m_SetterSchema.Name = "cbYear";
            m_SetterSchema.Size = new System.Drawing.Size(140, 22);
            m_SetterSchema.TabIndex = 7;
            // 
            // _ExporterMapping
            // 
            _ExporterMapping.Controls.Add(m_ImporterMapping);
            _ExporterMapping.Controls.Add(_PoolMapping);
            _ExporterMapping.Location = new System.Drawing.Point(18, 219);
            _ExporterMapping.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            _ExporterMapping.Name = "panelTrackDisc";
            _ExporterMapping.Size = new System.Drawing.Size(284, 42);
            _ExporterMapping.TabIndex = 30;
            // 
            // m_ImporterMapping
            // 
            m_ImporterMapping.Controls.Add(_PageMapping);
            m_ImporterMapping.Controls.Add(_AnnotationMapping);
            // TopDown flow stacks the Track label over the combo row; the row's 6-pixel top margin
            // after the 14-pixel label gives its y of 20.
            m_ImporterMapping.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            m_ImporterMapping.Location = new System.Drawing.Point(0, 0);
            m_ImporterMapping.Margin = new System.Windows.Forms.Padding(0);
            m_ImporterMapping.Name = "panelTrack1";
            m_ImporterMapping.Size = new System.Drawing.Size(142, 42);
            m_ImporterMapping.TabIndex = 40;
            // 
            // _PageMapping
            // 
            _PageMapping.AutoSize = true;
            _PageMapping.Location = new System.Drawing.Point(0, 0);
            _PageMapping.Margin = new System.Windows.Forms.Padding(0);
            _PageMapping.Name = "lblTrack";
            _PageMapping.Size = new System.Drawing.Size(45, 14);
            _PageMapping.TabIndex = 31;
            _PageMapping.Text = "Track: ";
            // 
            // _AnnotationMapping
            // 
            _AnnotationMapping.Controls.Add(_TagMapping);
            _AnnotationMapping.Controls.Add(descriptorMapping);
            _AnnotationMapping.Location = new System.Drawing.Point(0, 20);
            _AnnotationMapping.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            _AnnotationMapping.Name = "panelTrack";
            _AnnotationMapping.Size = new System.Drawing.Size(142, 22);
            _AnnotationMapping.TabIndex = 32;
            // 
            // _TagMapping
            // 
            _TagMapping.FormattingEnabled = true;
            _TagMapping.Location = new System.Drawing.Point(0, 0);
            _TagMapping.Margin = new System.Windows.Forms.Padding(0);
            _TagMapping.Name = "cbTrack";
            // The combo box is 127 wide, leaving 15 of the column's 142 pixels unused while the
            // zero-width button stays hidden.
            _TagMapping.Size = new System.Drawing.Size(127, 22);
            _TagMapping.TabIndex = 9;
            // 
            // _PoolMapping
            // 
            _PoolMapping.Controls.Add(objectMapping);
            _PoolMapping.Controls.Add(singletonMapping);
            _PoolMapping.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            _PoolMapping.Location = new System.Drawing.Point(142, 0);
            _PoolMapping.Margin = new System.Windows.Forms.Padding(0);
            _PoolMapping.Name = "panelDisc1";
            _PoolMapping.Size = new System.Drawing.Size(142, 42);
            _PoolMapping.TabIndex = 41;
            // 
            // objectMapping
            // 
            objectMapping.AutoSize = true;
            objectMapping.Location = new System.Drawing.Point(0, 0);
            objectMapping.Margin = new System.Windows.Forms.Padding(0);
            objectMapping.Name = "lblDisc";
            objectMapping.Size = new System.Drawing.Size(36, 14);
            objectMapping.TabIndex = 32;
            objectMapping.Text = "Disc: ";
            // 
            // singletonMapping
            // 
            singletonMapping.Controls.Add(creatorMapping);
            singletonMapping.Controls.Add(m_TokenMapping);
            singletonMapping.Location = new System.Drawing.Point(0, 20);
            singletonMapping.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            singletonMapping.Name = "panelDisc";
            singletonMapping.Size = new System.Drawing.Size(142, 22);
            singletonMapping.TabIndex = 33;
            // 
            // creatorMapping
            // 
            creatorMapping.FormattingEnabled = true;
            creatorMapping.Location = new System.Drawing.Point(0, 0);
            creatorMapping.Margin = new System.Windows.Forms.Padding(0);
            creatorMapping.Name = "cbDisc";
            creatorMapping.Size = new System.Drawing.Size(127, 22);
            creatorMapping.TabIndex = 11;
            // 
            // _ValSchema
            // 
            _ValSchema.AutoSize = true;
            // Genre resumes the regular spacing after the taller Track/Disc row: 219 + 42 + 3 + 6
            // = 270.
            _ValSchema.Location = new System.Drawing.Point(18, 270);
            _ValSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _ValSchema.Name = "lblGenre";
            _ValSchema.Size = new System.Drawing.Size(48, 14);
            _ValSchema.TabIndex = 12;
            _ValSchema.Text = "Genre: ";
            // 
            // _TaskSchema
            // 
            _TaskSchema.Controls.Add(_ReaderSchema);
            _TaskSchema.Controls.Add(_ManagerSchema);
            _TaskSchema.Location = new System.Drawing.Point(18, 290);
            _TaskSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            _TaskSchema.Name = "panelGenre";
            _TaskSchema.Size = new System.Drawing.Size(284, 22);
            _TaskSchema.TabIndex = 32;
            // 
            // _ReaderSchema
            // 
            _ReaderSchema.FormattingEnabled = true;
            _ReaderSchema.Location = new System.Drawing.Point(0, 0);
            _ReaderSchema.Margin = new System.Windows.Forms.Padding(0);
            _ReaderSchema.Name = "cbGenre";
            _ReaderSchema.Size = new System.Drawing.Size(140, 22);
            _ReaderSchema.TabIndex = 13;
            // 
            // _RulesSchema
            // 
            _RulesSchema.AutoSize = true;
            _RulesSchema.Location = new System.Drawing.Point(18, 321);
            _RulesSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _RulesSchema.Name = "lblAlbumartist";
            _RulesSchema.Size = new System.Drawing.Size(76, 14);
            _RulesSchema.TabIndex = 14;
            _RulesSchema.Text = "Albumartist: ";
            // 
            // requestSchema
            // 
            requestSchema.Controls.Add(m_DispatcherSchema);
            requestSchema.Controls.Add(m_MapperSchema);
            requestSchema.Location = new System.Drawing.Point(18, 341);
            requestSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            requestSchema.Name = "panelAlbumartist";
            requestSchema.Size = new System.Drawing.Size(284, 22);
            requestSchema.TabIndex = 33;
            // 
            // m_DispatcherSchema
            // 
            m_DispatcherSchema.FormattingEnabled = true;
            m_DispatcherSchema.Location = new System.Drawing.Point(0, 0);
            m_DispatcherSchema.Margin = new System.Windows.Forms.Padding(0);
            m_DispatcherSchema.Name = "cbAlbumartist";
            m_DispatcherSchema.Size = new System.Drawing.Size(140, 22);
            m_DispatcherSchema.TabIndex = 15;
            // 
            // resolverSchema
            // 
            resolverSchema.AutoSize = true;
            resolverSchema.Location = new System.Drawing.Point(18, 372);
            resolverSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            resolverSchema.Name = "lblComposer";
            resolverSchema.Size = new System.Drawing.Size(69, 14);
            resolverSchema.TabIndex = 16;
            resolverSchema.Text = "Composer: ";
            // 
            // _BaseSchema
            // 
            _BaseSchema.Controls.Add(stateSchema);
            _BaseSchema.Controls.Add(m_ProducerSchema);
            _BaseSchema.Location = new System.Drawing.Point(18, 392);
            _BaseSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            _BaseSchema.Name = "panelComposer";
            _BaseSchema.Size = new System.Drawing.Size(284, 22);
            _BaseSchema.TabIndex = 34;
            // 
            // stateSchema
            // 
            stateSchema.FormattingEnabled = true;
            stateSchema.Location = new System.Drawing.Point(0, 0);
            stateSchema.Margin = new System.Windows.Forms.Padding(0);
            stateSchema.Name = "cbComposer";
            stateSchema.Size = new System.Drawing.Size(140, 22);
            stateSchema.TabIndex = 17;
            // 
            // _CodeMapping
            // 
            _CodeMapping.AutoSize = true;
            _CodeMapping.Location = new System.Drawing.Point(18, 423);
            _CodeMapping.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _CodeMapping.Name = "lblLyricist";
            _CodeMapping.Size = new System.Drawing.Size(51, 14);
            _CodeMapping.TabIndex = 39;
            _CodeMapping.Text = "Lyricist: ";
            // 
            // m_PolicyMapping
            // 
            m_PolicyMapping.Controls.Add(_SpecificationMapping);
            m_PolicyMapping.Controls.Add(_ProductMapping);
            m_PolicyMapping.Location = new System.Drawing.Point(18, 443);
            m_PolicyMapping.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            m_PolicyMapping.Name = "panelLyricist";
            m_PolicyMapping.Size = new System.Drawing.Size(284, 22);
            m_PolicyMapping.TabIndex = 35;
            // 
            // _SpecificationMapping
            // 
            _SpecificationMapping.FormattingEnabled = true;
            _SpecificationMapping.Location = new System.Drawing.Point(0, 0);
            _SpecificationMapping.Margin = new System.Windows.Forms.Padding(0);
            _SpecificationMapping.Name = "cbLyricist";
            _SpecificationMapping.Size = new System.Drawing.Size(140, 22);
            _SpecificationMapping.TabIndex = 19;
            // 
            // _InitializerSchema
            // 
            _InitializerSchema.AutoSize = true;
            _InitializerSchema.Location = new System.Drawing.Point(18, 474);
            _InitializerSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _InitializerSchema.Name = "lblComment";
            _InitializerSchema.Size = new System.Drawing.Size(68, 14);
            _InitializerSchema.TabIndex = 18;
            _InitializerSchema.Text = "Comment: ";
            // 
            // procSchema
            // 
            procSchema.Controls.Add(m_ConfigurationSchema);
            procSchema.Controls.Add(instanceMapping);
            procSchema.Location = new System.Drawing.Point(18, 494);
            procSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            procSchema.Name = "panelComment";
            procSchema.Size = new System.Drawing.Size(284, 22);
            procSchema.TabIndex = 36;
            // 
            // m_ConfigurationSchema
            // 
            m_ConfigurationSchema.FormattingEnabled = true;
            m_ConfigurationSchema.Location = new System.Drawing.Point(0, 0);
            m_ConfigurationSchema.Margin = new System.Windows.Forms.Padding(0);
            m_ConfigurationSchema.Name = "cbComment";
            m_ConfigurationSchema.Size = new System.Drawing.Size(140, 22);
            m_ConfigurationSchema.TabIndex = 21;
            // 
            // _ExceptionSchema
            // 
            _ExceptionSchema.AutoSize = true;
            _ExceptionSchema.Location = new System.Drawing.Point(18, 525);
            _ExceptionSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _ExceptionSchema.Name = "lblLyric";
            _ExceptionSchema.Size = new System.Drawing.Size(39, 14);
            _ExceptionSchema.TabIndex = 21;
            _ExceptionSchema.Text = "Lyric: ";
            // 
            // m_TokenSchema
            // 
            m_TokenSchema.Controls.Add(m_PrototypeSchema);
            m_TokenSchema.Controls.Add(m_CodeSchema);
            m_TokenSchema.Controls.Add(_ObserverMapping);
            m_TokenSchema.Location = new System.Drawing.Point(18, 545);
            m_TokenSchema.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            m_TokenSchema.Name = "panelLyric";
            m_TokenSchema.Size = new System.Drawing.Size(284, 22);
            m_TokenSchema.TabIndex = 37;
            // 
            // m_PrototypeSchema
            // 
            m_PrototypeSchema.FormattingEnabled = true;
            m_PrototypeSchema.Location = new System.Drawing.Point(0, 0);
            m_PrototypeSchema.Margin = new System.Windows.Forms.Padding(0);
            m_PrototypeSchema.Name = "cbLyric";
            m_PrototypeSchema.Size = new System.Drawing.Size(140, 22);
            m_PrototypeSchema.TabIndex = 23;
            // 
            // m_IssuerSchema
            // 
            m_IssuerSchema.BackColor = System.Drawing.SystemColors.Control;
            m_IssuerSchema.Controls.Add(_ContextSchema);
            m_IssuerSchema.Controls.Add(collectionSchema);
            m_IssuerSchema.Location = new System.Drawing.Point(18, 585);
            m_IssuerSchema.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            m_IssuerSchema.Name = "panelPicture";
            m_IssuerSchema.Size = new System.Drawing.Size(284, 163);
            m_IssuerSchema.TabIndex = 37;
            // 
            // _ContextSchema
            // 
            _ContextSchema.BackColor = System.Drawing.SystemColors.Window;
            _ContextSchema.BorderStyle = BorderStyle.Fixed3D;
            _ContextSchema.Location = new System.Drawing.Point(0, 0);
            _ContextSchema.Margin = new System.Windows.Forms.Padding(0);
            _ContextSchema.Name = "picBoxPicture";
            _ContextSchema.Size = new System.Drawing.Size(163, 163);
            // CenterImage draws the image at its own size in the middle of the box, so images
            // larger than 163×163 show only their center portion.
            _ContextSchema.SizeMode = PictureBoxSizeMode.CenterImage;
            _ContextSchema.TabIndex = 24;
            _ContextSchema.TabStop = false;
            // RegisterModel receives MouseUp for every mouse button; the event args tell which
            // button was released.
            _ContextSchema.MouseUp += RegisterModel;
            // 
            // collectionSchema
            // 
            collectionSchema.Controls.Add(_AccountSchema);
            collectionSchema.Controls.Add(invocationSchema);
            collectionSchema.Controls.Add(_ExporterSchema);
            collectionSchema.Controls.Add(_ImporterSchema);
            collectionSchema.Controls.Add(_MappingMapping);
            collectionSchema.Dock = DockStyle.Fill;
            collectionSchema.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            // Starts at x 163, right after the picture box, and docks Fill so it keeps the width
            // left over beside it.
            collectionSchema.Location = new System.Drawing.Point(163, 0);
            collectionSchema.Margin = new System.Windows.Forms.Padding(0);
            collectionSchema.Name = "flowLayoutPanel2";
            collectionSchema.Padding = new System.Windows.Forms.Padding(3);
            collectionSchema.Size = new System.Drawing.Size(121, 163);
            collectionSchema.TabIndex = 21;
            collectionSchema.WrapContents = false;
            // PrintMock runs whenever this info column changes size.
            collectionSchema.SizeChanged += PrintMock;
            // 
            // _AccountSchema
            // 
            collectionSchema.SetFlowBreak(_AccountSchema, true);
            // The four labels have no text here and a fixed 115×20 size with centered alignment;
            // they sit at y 3, 23, 43 and 63, one 20-pixel step apart.
            _AccountSchema.Location = new System.Drawing.Point(6, 3);
            _AccountSchema.Name = "lblPicMimeType";
            _AccountSchema.Size = new System.Drawing.Size(115, 20);
            _AccountSchema.TabIndex = 0;
            _AccountSchema.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // invocationSchema
            // 
            collectionSchema.SetFlowBreak(invocationSchema, true);
            invocationSchema.Location = new System.Drawing.Point(6, 23);
            invocationSchema.Name = "lblPicRatio";
            invocationSchema.Size = new System.Drawing.Size(115, 20);
            invocationSchema.TabIndex = 1;
            invocationSchema.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _ExporterSchema
            // 
            collectionSchema.SetFlowBreak(_ExporterSchema, true);
            _ExporterSchema.Location = new System.Drawing.Point(6, 43);
            _ExporterSchema.Name = "lblPicSize";
            _ExporterSchema.Size = new System.Drawing.Size(115, 20);
            _ExporterSchema.TabIndex = 2;
            _ExporterSchema.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _ImporterSchema
            // 
            collectionSchema.SetFlowBreak(_ImporterSchema, true);
            _ImporterSchema.Location = new System.Drawing.Point(6, 63);
            _ImporterSchema.Name = "lblPicType";
            _ImporterSchema.Size = new System.Drawing.Size(115, 20);
            _ImporterSchema.TabIndex = 3;
            _ImporterSchema.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_PageSchema
            // 
            m_PageSchema.AutoSize = true;
            m_PageSchema.Controls.Add(_AnnotationSchema);
            m_PageSchema.Controls.Add(_TagSchema);
            m_PageSchema.Controls.Add(descriptorSchema);
            m_PageSchema.Location = new System.Drawing.Point(18, 754);
            m_PageSchema.Name = "flowLayoutPanel3";
            m_PageSchema.Size = new System.Drawing.Size(168, 29);
            m_PageSchema.TabIndex = 24;
            m_PageSchema.Visible = false;
            // 
            // _AnnotationSchema
            // 
            _AnnotationSchema.Location = new System.Drawing.Point(3, 3);
            _AnnotationSchema.Name = "btnPrePic";
            _AnnotationSchema.Size = new System.Drawing.Size(30, 23);
            _AnnotationSchema.TabIndex = 0;
            _AnnotationSchema.Text = "<";
            _AnnotationSchema.UseVisualStyleBackColor = true;
            // The previous-picture button runs ManageModel and the next-picture button runs
            // AwakeModel; the label between them starts at 1/1.
            _AnnotationSchema.Click += ManageModel;
            // 
            // _TagSchema
            // 
            _TagSchema.Location = new System.Drawing.Point(39, 3);
            _TagSchema.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            _TagSchema.Name = "lblPicIdx";
            _TagSchema.Size = new System.Drawing.Size(90, 23);
            _TagSchema.TabIndex = 1;
            _TagSchema.Text = "1/1";
            _TagSchema.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // descriptorSchema
            // 
            descriptorSchema.Location = new System.Drawing.Point(135, 3);
            descriptorSchema.Name = "btnNextPic";
            descriptorSchema.Size = new System.Drawing.Size(30, 23);
            descriptorSchema.TabIndex = 2;
            descriptorSchema.Text = ">";
            descriptorSchema.UseVisualStyleBackColor = true;
            descriptorSchema.Click += AwakeModel;
            // 
            // m_EventMapping
            // 
            m_EventMapping.Location = new System.Drawing.Point(15, 786);
            m_EventMapping.Margin = new System.Windows.Forms.Padding(0);
            m_EventMapping.Name = "panelDummy";
            m_EventMapping.Size = new System.Drawing.Size(143, 20);
            m_EventMapping.TabIndex = 38;
            // 
            // m_IteratorMapping
            // 
            m_IteratorMapping.AllowDrop = true;
            m_IteratorMapping.Dock = DockStyle.Fill;
            m_IteratorMapping.FullRowSelect = true;
            // HideSelection false keeps selected rows highlighted after focus moves to the editor
            // or a menu.
            m_IteratorMapping.HideSelection = false;
            // LabelEdit lets the user edit the first column in place; BeforeLabelEdit (LogoutDic)
            // and AfterLabelEdit (EnableDic) surround each edit.
            m_IteratorMapping.LabelEdit = true;
            m_IteratorMapping.Location = new System.Drawing.Point(0, 0);
            m_IteratorMapping.Margin = new System.Windows.Forms.Padding(0);
            m_IteratorMapping.Name = "listView1";
            m_IteratorMapping.Size = new System.Drawing.Size(1263, 806);
            m_IteratorMapping.TabIndex = 31;
            m_IteratorMapping.UseCompatibleStateImageBehavior = false;
            // Details view shows one row per item with columns; ColumnClick is wired to
            // ValidateModel below.
            m_IteratorMapping.View = System.Windows.Forms.View.Details;
            // OrderObserver is an event of this list's own type; it is wired to SelectModel.
            m_IteratorMapping.OrderObserver += SelectModel;
            m_IteratorMapping.AfterLabelEdit += EnableDic;
            m_IteratorMapping.BeforeLabelEdit += LogoutDic;
            m_IteratorMapping.ColumnClick += ValidateModel;
            // ExcludeModel runs once per item whose selected state changes, so selecting many rows
            // raises it many times.
            m_IteratorMapping.ItemSelectionChanged += ExcludeModel;
            // DragEnter (FindModel) decides the drop effect, DragDrop (PrepareModel) receives the
            // data, and DragLeave (SetupModel) runs when the drag exits without dropping.
            m_IteratorMapping.DragDrop += PrepareModel;
            m_IteratorMapping.DragEnter += FindModel;
            m_IteratorMapping.DragLeave += SetupModel;
            // CancelModel receives MouseUp anywhere on the list.
            m_IteratorMapping.MouseUp += CancelModel;
            // 
            // factoryMapping
            // 
            factoryMapping.Items.AddRange(new ToolStripItem[] { comparatorMapping, fieldMapping, _ServiceMapping });
            factoryMapping.Location = new System.Drawing.Point(0, 806);
            factoryMapping.Name = "statusStrip2";
            factoryMapping.Size = new System.Drawing.Size(1263, 27);
            // No sizing grip is drawn, since this strip sits above another strip rather than at
            // the form's corner.
            factoryMapping.SizingGrip = false;
            factoryMapping.TabIndex = 32;
            factoryMapping.Text = "statusStrip2";
            // LoginDic runs whenever this strip changes size, for example when Panel2 is resized.
            factoryMapping.SizeChanged += LoginDic;
            // 
            // comparatorMapping
            // 
            comparatorMapping.Name = "filterToolStripStatusLabel";
            comparatorMapping.Size = new System.Drawing.Size(39, 22);
            comparatorMapping.Text = "Filter:";
            // 
            // fieldMapping
            // 
            fieldMapping.AutoSize = false;
            fieldMapping.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            fieldMapping.Name = "filterToolStripTextBox";
            fieldMapping.Size = new System.Drawing.Size(500, 21);
            // SetDic runs on every change to the text, each keystroke included, and also when code
            // assigns the Text.
            fieldMapping.TextChanged += SetDic;
            // 
            // _ServiceMapping
            // 
            _ServiceMapping.AutoSize = false;
            // Text-only display means the image loaded from resources below is not drawn; AutoSize
            // off keeps the button at 100 pixels regardless of its text.
            _ServiceMapping.DisplayStyle = ToolStripItemDisplayStyle.Text;
            _ServiceMapping.Image = (System.Drawing.Image)resources.GetObject("filterToolStripDropDownButton.Image");
            _ServiceMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ServiceMapping.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            _ServiceMapping.Name = "filterToolStripDropDownButton";
            _ServiceMapping.Size = new System.Drawing.Size(100, 21);
            // 
            // _UtilsMapping
            // 
            _UtilsMapping.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _UtilsMapping.Items.AddRange(new ToolStripItem[] { infoMapping, _ParamsMapping, _AdvisorMapping });
            _UtilsMapping.Location = new System.Drawing.Point(0, 833);
            _UtilsMapping.Name = "statusStrip1";
            _UtilsMapping.Size = new System.Drawing.Size(1263, 23);
            _UtilsMapping.TabIndex = 1;
            _UtilsMapping.Text = "statusStrip1";
            // 
            // infoMapping
            // 
            infoMapping.AutoSize = false;
            infoMapping.Name = "seledFilesToolStripStatusLabel";
            infoMapping.Size = new System.Drawing.Size(190, 18);
            // Both labels start with the same placeholder text, which fixes their initial
            // appearance before any file is loaded.
            infoMapping.Text = "0 (00:00:00 0Byte) ";
            infoMapping.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ParamsMapping
            // 
            _ParamsMapping.BackColor = System.Drawing.SystemColors.Control;
            _ParamsMapping.Name = "toolSeparator1";
            _ParamsMapping.Size = new System.Drawing.Size(6, 23);
            // 
            // _AdvisorMapping
            // 
            _AdvisorMapping.Name = "allFilesToolStripStatusLabel";
            _AdvisorMapping.Size = new System.Drawing.Size(118, 18);
            _AdvisorMapping.Text = "0 (00:00:00 0Byte) ";
            _AdvisorMapping.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormMain
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1589, 906);
            // The Fill-docked split container is added first and the two Top-docked strips after
            // it; the last-added control docks first, so the menu bar takes the top edge, the
            // toolbar goes under it, and the split container fills the rest.
            Controls.Add(m_RoleSchema);
            Controls.Add(m_PropertySchema);
            Controls.Add(statusSchema);
            Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            // Turning the form into an MDI container adds an MDI client area to its controls,
            // where MDI child forms are shown.
            IsMdiContainer = true;
            // Naming the main menu strip lets Windows Forms use it for Alt-key activation and for
            // merging menus of MDI child forms.
            MainMenuStrip = statusSchema;
            Name = "FormMain";
            Text = "Music Tag";
            // ResumeLayout(false) re-enables layout without running pending layout requests; the
            // PerformLayout right after forces one pass for this strip.
            statusSchema.ResumeLayout(false);
            statusSchema.PerformLayout();
            m_PropertySchema.ResumeLayout(false);
            m_PropertySchema.PerformLayout();
            m_PolicySchema.ResumeLayout(false);
            threadMapping.ResumeLayout(false);
            _ProxyMapping.ResumeLayout(false);
            // Panels and containers are resumed one by one; the cast call just after Panel2 ends
            // initialization mode of m_RoleSchema, so its splitter settings take effect before it
            // resumes layout.
            m_RoleSchema.Panel1.ResumeLayout(false);
            m_RoleSchema.Panel2.ResumeLayout(false);
            m_RoleSchema.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)m_RoleSchema).EndInit();
            m_RoleSchema.ResumeLayout(false);
            // Flow panels with AutoSize children get an explicit PerformLayout after resuming so
            // their stored child positions are recomputed.
            serverSchema.ResumeLayout(false);
            serverSchema.PerformLayout();
            m_MethodSchema.ResumeLayout(false);
            wrapperSchema.ResumeLayout(false);
            facadeSchema.ResumeLayout(false);
            m_ClassSchema.ResumeLayout(false);
            _ExporterMapping.ResumeLayout(false);
            m_ImporterMapping.ResumeLayout(false);
            m_ImporterMapping.PerformLayout();
            _AnnotationMapping.ResumeLayout(false);
            _PoolMapping.ResumeLayout(false);
            _PoolMapping.PerformLayout();
            singletonMapping.ResumeLayout(false);
            _TaskSchema.ResumeLayout(false);
            requestSchema.ResumeLayout(false);
            _BaseSchema.ResumeLayout(false);
            m_PolicyMapping.ResumeLayout(false);
            procSchema.ResumeLayout(false);
            m_TokenSchema.ResumeLayout(false);
            m_IssuerSchema.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_ContextSchema).EndInit();
            // The info column is resumed and laid out after the picture box's EndInit, so it is
            // measured with the box's final size.
            collectionSchema.ResumeLayout(false);
            collectionSchema.PerformLayout();
            m_PageSchema.ResumeLayout(false);
            factoryMapping.ResumeLayout(false);
            factoryMapping.PerformLayout();
            _UtilsMapping.ResumeLayout(false);
            _UtilsMapping.PerformLayout();
            // The form itself resumes last and gets one full layout pass, so docking of the menu,
            // toolbar and split container is computed with every child already configured.
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
