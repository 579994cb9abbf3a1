namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._ContextField = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StateFieldInstance));
            this.m_MappingField = new System.Windows.Forms.MenuStrip();
            this.helperField = new System.Windows.Forms.ToolStripMenuItem();
            this.m_UtilsSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._ValField = new System.Windows.Forms.ToolStripMenuItem();
            this._ParserSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.visitorField = new System.Windows.Forms.ToolStripSeparator();
            this.m_FacadeField = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PrinterSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ErrorSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._ParameterSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.attributeTag = new System.Windows.Forms.ToolStripMenuItem();
            this.m_SpecificationTag = new System.Windows.Forms.ToolStripMenuItem();
            this._BridgeTag = new System.Windows.Forms.ToolStripMenuItem();
            this.valSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.adapterField = new System.Windows.Forms.ToolStripSeparator();
            this._CreatorField = new System.Windows.Forms.ToolStripMenuItem();
            this._ConsumerField = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ParameterField = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ModelSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ProducerSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.dicSystem = new System.Windows.Forms.ToolStripSeparator();
            this.expressionSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._EventSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.decoratorSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._AlgoSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._DispatcherSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._AttributeSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._SpecificationSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.collectionSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._RegSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.codeSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TemplateSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.workerSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._MockSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_AuthenticationSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._PageSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_RefSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._BroadcasterSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DatabaseSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.factorySystem = new System.Windows.Forms.ToolStripMenuItem();
            this.merchantSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._InstanceSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._TestsSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ClientSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PublisherSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._ValueSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.identifierSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CollectionTag = new System.Windows.Forms.ToolStripMenuItem();
            this.printerTag = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ProductTag = new System.Windows.Forms.ToolStripMenuItem();
            this._BaseTag = new System.Windows.Forms.ToolStripMenuItem();
            this.m_StateTag = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PolicyField = new System.Windows.Forms.ToolStripMenuItem();
            this._ParamField = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TagSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_MapperSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.descriptorSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._InterceptorSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ProccesorField = new System.Windows.Forms.ToolStripMenuItem();
            this.observerSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.producerTag = new System.Windows.Forms.ToolStripMenuItem();
            this.dispatcherField = new System.Windows.Forms.ToolStripMenuItem();
            this.processField = new System.Windows.Forms.ToolStrip();
            this.m_WrapperSystem = new System.Windows.Forms.ToolStripButton();
            this.exporterField = new System.Windows.Forms.ToolStripButton();
            this.m_StatusSystem = new System.Windows.Forms.ToolStripButton();
            this.callbackSystem = new System.Windows.Forms.ToolStripSeparator();
            this.refField = new System.Windows.Forms.ToolStripButton();
            this._ProductSystem = new System.Windows.Forms.ToolStripButton();
            this.methodSystem = new System.Windows.Forms.ToolStripButton();
            this.m_AdvisorSystem = new System.Windows.Forms.ToolStripButton();
            this.proxySystem = new System.Windows.Forms.ToolStripButton();
            this.decoratorTag = new System.Windows.Forms.ToolStripDropDownButton();
            this.predicateTag = new System.Windows.Forms.ToolStripMenuItem();
            this._ErrorTag = new System.Windows.Forms.ToolStripMenuItem();
            this.exporterSystem = new System.Windows.Forms.ToolStripButton();
            this._DatabaseField = new System.Windows.Forms.ToolStripSeparator();
            this.m_RequestSystem = new System.Windows.Forms.ToolStripButton();
            this._PredicateSystem = new System.Windows.Forms.ToolStripButton();
            this._BridgeSystem = new System.Windows.Forms.ToolStripSeparator();
            this.repositorySystem = new System.Windows.Forms.ToolStripButton();
            this.definitionSystem = new System.Windows.Forms.ToolStripSeparator();
            this._InterpreterSystem = new System.Windows.Forms.ToolStripSplitButton();
            this.tokenizerSystem = new System.Windows.Forms.ToolStripSplitButton();
            this.singletonSystem = new System.Windows.Forms.ToolStripSplitButton();
            this.managerSystem = new System.Windows.Forms.ToolStripSeparator();
            this.m_ServiceSystem = new System.Windows.Forms.ToolStripButton();
            this._ConfigSystem = new System.Windows.Forms.ToolStripSplitButton();
            this.ruleSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._ItemSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_AnnotationSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._PropertySystem = new System.Windows.Forms.ToolStripMenuItem();
            this._ParamsSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.setterSystem = new System.Windows.Forms.ToolStripButton();
            this.m_RepositoryTag = new System.Windows.Forms.ToolStripDropDownButton();
            this._CandidateTag = new System.Windows.Forms.ToolStripMenuItem();
            this.initializerTag = new System.Windows.Forms.ToolStripMenuItem();
            this.m_StrategyTag = new System.Windows.Forms.ToolStripMenuItem();
            this.m_FilterTag = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ClassSystem = new System.Windows.Forms.ToolStripButton();
            this.m_ComposerSystem = new System.Windows.Forms.ToolStripSeparator();
            this.messageSystem = new System.Windows.Forms.ToolStripButton();
            this.connectionField = new System.Windows.Forms.OpenFileDialog();
            this.m_RulesSystem = new System.Windows.Forms.ContextMenuStrip(this._ContextField);
            this.m_RegistrySystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_AccountSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._InfoSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ParamSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._TaskTag = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ContainerSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._ProccesorSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._ListenerSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_BaseSystem = new System.Windows.Forms.ToolStripSeparator();
            this._StateSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ComparatorSystem = new System.Windows.Forms.SaveFileDialog();
            this._SchemaSystem = new System.Windows.Forms.ToolTip(this._ContextField);
            this._InitializerSystem = new System.Windows.Forms.Button();
            this.m_FilterSystem = new System.Windows.Forms.Button();
            this.m_PrototypeSystem = new System.Windows.Forms.Button();
            this.m_TaskSystem = new System.Windows.Forms.Button();
            this._SystemTag = new System.Windows.Forms.Button();
            this._StubTag = new System.Windows.Forms.Button();
            this.structSystem = new System.Windows.Forms.Button();
            this._ExceptionSystem = new System.Windows.Forms.Button();
            this.threadSystem = new System.Windows.Forms.Button();
            this.containerTag = new System.Windows.Forms.Button();
            this.resolverSystem = new System.Windows.Forms.Button();
            this.m_GlobalSystem = new System.Windows.Forms.Button();
            this.m_WatcherSystem = new System.Windows.Forms.Button();
            this.roleSystem = new System.Windows.Forms.CheckBox();
            this.issuerSystem = new System.Windows.Forms.ContextMenuStrip(this._ContextField);
            this.invocationSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.writerSystem = new System.Windows.Forms.ContextMenuStrip(this._ContextField);
            this._SerializerSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.importerSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._HelperSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PolicySystem = new System.Windows.Forms.ToolStripMenuItem();
            this._IndexerSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_AttrSystem = new System.Windows.Forms.ToolStripSeparator();
            this._ContextSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._ReponseSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._ProcessSystem = new System.Windows.Forms.ToolStripMenuItem();
            this._MappingSystem = new System.Windows.Forms.Timer(this._ContextField);
            this.m_ReaderSystem = new System.Windows.Forms.Timer(this._ContextField);
            this._ModelTag = new System.Windows.Forms.Timer(this._ContextField);
            this.requestTag = new System.Windows.Forms.Timer(this._ContextField);
            this.m_DicTag = new System.Windows.Forms.Timer(this._ContextField);
            this.m_PoolTag = new System.Windows.Forms.NotifyIcon(this._ContextField);
            this.m_PrototypeTag = new System.Windows.Forms.ContextMenuStrip(this._ContextField);
            this.m_CustomerTag = new System.Windows.Forms.ToolStripMenuItem();
            this._FactoryField = new MusicTag.Composer.RepositoryAccountComp();
            this._MerchantField = new System.Windows.Forms.FlowLayoutPanel();
            this._InstanceField = new System.Windows.Forms.Label();
            this.m_CandidateSystem = new System.Windows.Forms.FlowLayoutPanel();
            this.testsField = new System.Windows.Forms.ComboBox();
            this._ClientField = new System.Windows.Forms.Label();
            this.m_StrategySystem = new System.Windows.Forms.FlowLayoutPanel();
            this.publisherField = new System.Windows.Forms.ComboBox();
            this.m_ManagerField = new System.Windows.Forms.Label();
            this.poolSystem = new System.Windows.Forms.FlowLayoutPanel();
            this.configField = new System.Windows.Forms.ComboBox();
            this.m_RuleField = new System.Windows.Forms.Label();
            this.customerSystem = new System.Windows.Forms.FlowLayoutPanel();
            this.itemField = new System.Windows.Forms.ComboBox();
            this._ProcSystem = new System.Windows.Forms.FlowLayoutPanel();
            this.m_QueueTag = new System.Windows.Forms.FlowLayoutPanel();
            this.tokenTag = new System.Windows.Forms.Label();
            this.objectTag = new System.Windows.Forms.FlowLayoutPanel();
            this._FieldTag = new System.Windows.Forms.ComboBox();
            this.m_TagTag = new System.Windows.Forms.FlowLayoutPanel();
            this.m_MapperTag = new System.Windows.Forms.Label();
            this.descriptorTag = new System.Windows.Forms.FlowLayoutPanel();
            this.interceptorTag = new System.Windows.Forms.ComboBox();
            this.annotationField = new System.Windows.Forms.Label();
            this._ConfigurationSystem = new System.Windows.Forms.FlowLayoutPanel();
            this.m_PropertyField = new System.Windows.Forms.ComboBox();
            this._ParamsField = new System.Windows.Forms.Label();
            this._ServerSystem = new System.Windows.Forms.FlowLayoutPanel();
            this.valueField = new System.Windows.Forms.ComboBox();
            this.m_SetterField = new System.Windows.Forms.Label();
            this._IteratorSystem = new System.Windows.Forms.FlowLayoutPanel();
            this.m_BroadcasterField = new System.Windows.Forms.ComboBox();
            this.globalTag = new System.Windows.Forms.Label();
            this.m_RulesTag = new System.Windows.Forms.FlowLayoutPanel();
            this._RegistryTag = new System.Windows.Forms.ComboBox();
            this._ServiceField = new System.Windows.Forms.Label();
            this.m_GetterSystem = new System.Windows.Forms.FlowLayoutPanel();
            this._AdvisorField = new System.Windows.Forms.ComboBox();
            this.m_ClassField = new System.Windows.Forms.Label();
            this.m_StubSystem = new System.Windows.Forms.FlowLayoutPanel();
            this.m_IdentifierField = new System.Windows.Forms.ComboBox();
            this.observerField = new System.Windows.Forms.FlowLayoutPanel();
            this.m_ReaderField = new System.Windows.Forms.PictureBox();
            this.m_IndexerField = new System.Windows.Forms.FlowLayoutPanel();
            this._ExpressionField = new System.Windows.Forms.Label();
            this._MethodField = new System.Windows.Forms.Label();
            this.procField = new System.Windows.Forms.Label();
            this.queueSystem = new System.Windows.Forms.Label();
            this._TokenSystem = new System.Windows.Forms.FlowLayoutPanel();
            this.objectSystem = new System.Windows.Forms.Button();
            this._FieldSystem = new System.Windows.Forms.Label();
            this.m_SystemSystem = new System.Windows.Forms.Button();
            this.connectionSystem = new System.Windows.Forms.Panel();
            this._ConsumerSystem = new MusicTagWinApp.Exporters.ProccesorTokenExporter();
            this.listenerTag = new System.Windows.Forms.StatusStrip();
            this._ComparatorTag = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_AccountTag = new System.Windows.Forms.ToolStripTextBox();
            this.infoTag = new System.Windows.Forms.ToolStripDropDownButton();
            this.m_VisitorSystem = new System.Windows.Forms.StatusStrip();
            this._FacadeSystem = new System.Windows.Forms.ToolStripStatusLabel();
            this.creatorSystem = new System.Windows.Forms.ToolStripSeparator();
            this.adapterSystem = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_MappingField.SuspendLayout();
            this.processField.SuspendLayout();
            this.m_RulesSystem.SuspendLayout();
            this.issuerSystem.SuspendLayout();
            this.writerSystem.SuspendLayout();
            this.m_PrototypeTag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FactoryField)).BeginInit();
            this._FactoryField.Panel1.SuspendLayout();
            this._FactoryField.Panel2.SuspendLayout();
            this._FactoryField.SuspendLayout();
            this._MerchantField.SuspendLayout();
            this.m_CandidateSystem.SuspendLayout();
            this.m_StrategySystem.SuspendLayout();
            this.poolSystem.SuspendLayout();
            this.customerSystem.SuspendLayout();
            this._ProcSystem.SuspendLayout();
            this.m_QueueTag.SuspendLayout();
            this.objectTag.SuspendLayout();
            this.m_TagTag.SuspendLayout();
            this.descriptorTag.SuspendLayout();
            this._ConfigurationSystem.SuspendLayout();
            this._ServerSystem.SuspendLayout();
            this._IteratorSystem.SuspendLayout();
            this.m_RulesTag.SuspendLayout();
            this.m_GetterSystem.SuspendLayout();
            this.m_StubSystem.SuspendLayout();
            this.observerField.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ReaderField)).BeginInit();
            this.m_IndexerField.SuspendLayout();
            this._TokenSystem.SuspendLayout();
            this.listenerTag.SuspendLayout();
            this.m_VisitorSystem.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MappingField
            // 
            this.m_MappingField.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helperField,
            this._ConsumerField,
            this._AttributeSystem,
            this._RegSystem,
            this.m_RefSystem,
            this.m_PolicyField,
            this.m_TagSystem,
            this.m_ProccesorField});
            this.m_MappingField.Location = new System.Drawing.Point(0, 0);
            this.m_MappingField.Name = "menuStrip1";
            this.m_MappingField.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.m_MappingField.Size = new System.Drawing.Size(1589, 25);
            this.m_MappingField.TabIndex = 1;
            this.m_MappingField.Text = "menuStrip1";
            // 
            // helperField
            // 
            this.helperField.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_UtilsSystem,
            this._ValField,
            this._ParserSystem,
            this.visitorField,
            this.m_FacadeField,
            this.m_PrinterSystem,
            this.m_ErrorSystem,
            this._ParameterSystem,
            this.attributeTag,
            this.valSystem,
            this.adapterField,
            this._CreatorField});
            this.helperField.Name = "fileToolStripMenuItem";
            this.helperField.ShortcutKeyDisplayString = "";
            this.helperField.Size = new System.Drawing.Size(39, 21);
            this.helperField.Text = "&File";
            // 
            // m_UtilsSystem
            // 
            this.m_UtilsSystem.Image = global::MusicTagWinApp.Properties.Resources.chgDirToolStripMenuItem_Image;
            this.m_UtilsSystem.Name = "chgDirToolStripMenuItem";
            this.m_UtilsSystem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.m_UtilsSystem.Size = new System.Drawing.Size(222, 22);
            this.m_UtilsSystem.Text = "Change &directory";
            this.m_UtilsSystem.Click += new System.EventHandler(this.ValidateDescriptor);
            // 
            // _ValField
            // 
            this._ValField.Image = global::MusicTagWinApp.Properties.Resources.addDirsToolStripMenuItem_Image;
            this._ValField.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ValField.Name = "addDirsToolStripMenuItem";
            this._ValField.Size = new System.Drawing.Size(222, 22);
            this._ValField.Text = "&Add directory";
            this._ValField.Click += new System.EventHandler(this.AssetDescriptor);
            // 
            // _ParserSystem
            // 
            this._ParserSystem.Image = global::MusicTagWinApp.Properties.Resources.manageDirsToolStripMenuItem_Image;
            this._ParserSystem.Name = "manageDirsToolStripMenuItem";
            this._ParserSystem.Size = new System.Drawing.Size(222, 22);
            this._ParserSystem.Text = "&Manage directorys";
            this._ParserSystem.Click += new System.EventHandler(this.GetDescriptor);
            // 
            // visitorField
            // 
            this.visitorField.Name = "toolStripSeparator";
            this.visitorField.Size = new System.Drawing.Size(219, 6);
            // 
            // m_FacadeField
            // 
            this.m_FacadeField.Enabled = false;
            this.m_FacadeField.Image = global::MusicTagWinApp.Properties.Resources.saveToolStripMenuItem_Image;
            this.m_FacadeField.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_FacadeField.Name = "saveToolStripMenuItem";
            this.m_FacadeField.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.m_FacadeField.Size = new System.Drawing.Size(222, 22);
            this.m_FacadeField.Text = "&Save tags";
            this.m_FacadeField.Click += new System.EventHandler(this.SaveTagsClick);
            // 
            // m_PrinterSystem
            // 
            this.m_PrinterSystem.Enabled = false;
            this.m_PrinterSystem.Image = global::MusicTagWinApp.Properties.Resources.removeTagToolStripMenuItem_Image;
            this.m_PrinterSystem.Name = "removeTagToolStripMenuItem";
            this.m_PrinterSystem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.m_PrinterSystem.Size = new System.Drawing.Size(222, 22);
            this.m_PrinterSystem.Text = "&Remove tags";
            this.m_PrinterSystem.Click += new System.EventHandler(this.RemoveTagsClick);
            // 
            // m_ErrorSystem
            // 
            this.m_ErrorSystem.Enabled = false;
            this.m_ErrorSystem.Image = global::MusicTagWinApp.Properties.Resources.readTagsToolStripMenuItem_Image;
            this.m_ErrorSystem.Name = "readTagsToolStripMenuItem";
            this.m_ErrorSystem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.m_ErrorSystem.Size = new System.Drawing.Size(222, 22);
            this.m_ErrorSystem.Text = "Read &tags";
            this.m_ErrorSystem.Click += new System.EventHandler(this.ReadTagsClick);
            // 
            // _ParameterSystem
            // 
            this._ParameterSystem.Enabled = false;
            this._ParameterSystem.Image = global::MusicTagWinApp.Properties.Resources.characterSetToolStripMenuItem_Image;
            this._ParameterSystem.Name = "characterSetToolStripMenuItem";
            this._ParameterSystem.Size = new System.Drawing.Size(222, 22);
            this._ParameterSystem.Text = "&Character Set";
            this._ParameterSystem.Click += new System.EventHandler(this.CharacterSetClick);
            // 
            // attributeTag
            // 
            this.attributeTag.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_SpecificationTag,
            this._BridgeTag});
            this.attributeTag.Enabled = false;
            this.attributeTag.Image = global::MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
            this.attributeTag.Name = "chschtToolStripMenuItem";
            this.attributeTag.Size = new System.Drawing.Size(222, 22);
            this.attributeTag.Text = "CHS and CHT c&onversion";
            // 
            // m_SpecificationTag
            // 
            this.m_SpecificationTag.Name = "chtToChsToolStripMenuItem1";
            this.m_SpecificationTag.Size = new System.Drawing.Size(144, 22);
            this.m_SpecificationTag.Text = "CHT to CHS";
            this.m_SpecificationTag.Click += new System.EventHandler(this.CompareStub);
            // 
            // _BridgeTag
            // 
            this._BridgeTag.Name = "chsToChtToolStripMenuItem1";
            this._BridgeTag.Size = new System.Drawing.Size(144, 22);
            this._BridgeTag.Text = "CHS to CHT";
            this._BridgeTag.Click += new System.EventHandler(this.RunStub);
            // 
            // valSystem
            // 
            this.valSystem.Enabled = false;
            this.valSystem.Image = global::MusicTagWinApp.Properties.Resources.tagsHistoryToolStripMenuItem_Image;
            this.valSystem.Name = "tagsHistoryToolStripMenuItem";
            this.valSystem.Size = new System.Drawing.Size(222, 22);
            this.valSystem.Text = "Tags &History";
            this.valSystem.Click += new System.EventHandler(this.TagsHistoryClick);
            // 
            // adapterField
            // 
            this.adapterField.Name = "toolStripSeparator1";
            this.adapterField.Size = new System.Drawing.Size(219, 6);
            // 
            // _CreatorField
            // 
            this._CreatorField.Image = global::MusicTagWinApp.Properties.Resources.exitToolStripMenuItem_Image;
            this._CreatorField.Name = "exitToolStripMenuItem";
            this._CreatorField.Size = new System.Drawing.Size(222, 22);
            this._CreatorField.Text = "&Exit";
            this._CreatorField.Click += new System.EventHandler(this.ExitClick);
            // 
            // _ConsumerField
            // 
            this._ConsumerField.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ParameterField,
            this.m_ModelSystem,
            this.m_ProducerSystem,
            this.dicSystem,
            this.expressionSystem,
            this._EventSystem,
            this.decoratorSystem,
            this._AlgoSystem,
            this._DispatcherSystem});
            this._ConsumerField.Name = "editToolStripMenuItem";
            this._ConsumerField.Size = new System.Drawing.Size(42, 21);
            this._ConsumerField.Text = "&Edit";
            // 
            // m_ParameterField
            // 
            this.m_ParameterField.Image = ((System.Drawing.Image)(ValidateValue()));
            this.m_ParameterField.Name = "selallfilesToolStripMenuItem";
            this.m_ParameterField.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.m_ParameterField.Size = new System.Drawing.Size(243, 22);
            this.m_ParameterField.Text = "Select all";
            this.m_ParameterField.Click += new System.EventHandler(this.SelectAllClick);
            // 
            // m_ModelSystem
            // 
            this.m_ModelSystem.Image = global::MusicTagWinApp.Properties.Resources.unselectAllToolStripMenuItem_Image;
            this.m_ModelSystem.Name = "unselectAllToolStripMenuItem";
            this.m_ModelSystem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.m_ModelSystem.Size = new System.Drawing.Size(243, 22);
            this.m_ModelSystem.Text = "&Unselect all";
            this.m_ModelSystem.Click += new System.EventHandler(this.UnselectAllClick);
            // 
            // m_ProducerSystem
            // 
            this.m_ProducerSystem.Name = "invertSelectToolStripMenuItem";
            this.m_ProducerSystem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.A)));
            this.m_ProducerSystem.Size = new System.Drawing.Size(243, 22);
            this.m_ProducerSystem.Text = "&Invert selection";
            this.m_ProducerSystem.Click += new System.EventHandler(this.InvertSelectionClick);
            // 
            // dicSystem
            // 
            this.dicSystem.Name = "toolStripSeparator2";
            this.dicSystem.Size = new System.Drawing.Size(240, 6);
            // 
            // expressionSystem
            // 
            this.expressionSystem.Enabled = false;
            this.expressionSystem.Image = global::MusicTagWinApp.Properties.Resources.undoToolStripMenuItem_Image;
            this.expressionSystem.Name = "undoToolStripMenuItem";
            this.expressionSystem.Size = new System.Drawing.Size(243, 22);
            this.expressionSystem.Text = "Undo";
            this.expressionSystem.Click += new System.EventHandler(this.UndoClick);
            // 
            // _EventSystem
            // 
            this._EventSystem.Enabled = false;
            this._EventSystem.Name = "renameFileToolStripMenuItem";
            this._EventSystem.Size = new System.Drawing.Size(243, 22);
            this._EventSystem.Text = "Rename";
            this._EventSystem.Click += new System.EventHandler(this.LoginStub);
            // 
            // decoratorSystem
            // 
            this.decoratorSystem.Enabled = false;
            this.decoratorSystem.Name = "removeItemToolStripMenuItem";
            this.decoratorSystem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.decoratorSystem.Size = new System.Drawing.Size(243, 22);
            this.decoratorSystem.Text = "&Remove items";
            this.decoratorSystem.Click += new System.EventHandler(this.CustomizeInterceptor);
            // 
            // _AlgoSystem
            // 
            this._AlgoSystem.Enabled = false;
            this._AlgoSystem.Name = "removeFileToolStripMenuItem";
            this._AlgoSystem.Size = new System.Drawing.Size(243, 22);
            this._AlgoSystem.Text = "Remove &files";
            this._AlgoSystem.Click += new System.EventHandler(this.RemoveInterceptor);
            // 
            // _DispatcherSystem
            // 
            this._DispatcherSystem.Enabled = false;
            this._DispatcherSystem.Name = "openDirectoryToolStripMenuItem";
            this._DispatcherSystem.Size = new System.Drawing.Size(243, 22);
            this._DispatcherSystem.Text = "&Open directory";
            this._DispatcherSystem.Click += new System.EventHandler(this.InitStub);
            // 
            // _AttributeSystem
            // 
            this._AttributeSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SpecificationSystem,
            this.collectionSystem});
            this._AttributeSystem.Name = "viewToolStripMenuItem";
            this._AttributeSystem.Size = new System.Drawing.Size(47, 21);
            this._AttributeSystem.Text = "&View";
            // 
            // _SpecificationSystem
            // 
            this._SpecificationSystem.Image = global::MusicTagWinApp.Properties.Resources.refreshToolStripMenuItem_Image;
            this._SpecificationSystem.Name = "refreshToolStripMenuItem";
            this._SpecificationSystem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this._SpecificationSystem.Size = new System.Drawing.Size(188, 22);
            this._SpecificationSystem.Text = "&Refresh";
            this._SpecificationSystem.Click += new System.EventHandler(this.SetupInterceptor);
            // 
            // collectionSystem
            // 
            this.collectionSystem.Name = "customColToolStripMenuItem";
            this.collectionSystem.Size = new System.Drawing.Size(188, 22);
            this.collectionSystem.Text = "&Customize columns";
            this.collectionSystem.Click += new System.EventHandler(this.InstantiateInterceptor);
            // 
            // _RegSystem
            // 
            this._RegSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.codeSystem,
            this.workerSystem,
            this.m_AuthenticationSystem});
            this._RegSystem.Enabled = false;
            this._RegSystem.Name = "tagSrcToolStripMenuItem";
            this._RegSystem.Size = new System.Drawing.Size(92, 21);
            this._RegSystem.Text = "Tag &Sources";
            // 
            // codeSystem
            // 
            this.codeSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_TemplateSystem});
            this.codeSystem.Image = global::MusicTagWinApp.Properties.Resources.picSrcToolStripMenuItem_Image;
            this.codeSystem.Name = "picSrcToolStripMenuItem";
            this.codeSystem.Size = new System.Drawing.Size(150, 22);
            this.codeSystem.Text = "&Picture";
            // 
            // m_TemplateSystem
            // 
            this.m_TemplateSystem.Name = "defaultPicSrcToolStripMenuItem";
            this.m_TemplateSystem.Size = new System.Drawing.Size(117, 22);
            this.m_TemplateSystem.Text = "Default";
            this.m_TemplateSystem.Click += new System.EventHandler(this.PatchStub);
            // 
            // workerSystem
            // 
            this.workerSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._MockSystem});
            this.workerSystem.Image = global::MusicTagWinApp.Properties.Resources.lyricSrcToolStripMenuItem_Image;
            this.workerSystem.Name = "lyricSrcToolStripMenuItem";
            this.workerSystem.Size = new System.Drawing.Size(150, 22);
            this.workerSystem.Text = "&Lyric";
            // 
            // _MockSystem
            // 
            this._MockSystem.Name = "defaultLyricSrcToolStripMenuItem";
            this._MockSystem.Size = new System.Drawing.Size(117, 22);
            this._MockSystem.Text = "Default";
            this._MockSystem.Click += new System.EventHandler(this.CloneStub);
            // 
            // m_AuthenticationSystem
            // 
            this.m_AuthenticationSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PageSystem});
            this.m_AuthenticationSystem.Image = global::MusicTagWinApp.Properties.Resources.combTagsSrcToolStripMenuItem_Image;
            this.m_AuthenticationSystem.Name = "combTagsSrcToolStripMenuItem";
            this.m_AuthenticationSystem.Size = new System.Drawing.Size(150, 22);
            this.m_AuthenticationSystem.Text = "&Combination";
            // 
            // _PageSystem
            // 
            this._PageSystem.Name = "defaultCombTagsSrcToolStripMenuItem";
            this._PageSystem.Size = new System.Drawing.Size(117, 22);
            this._PageSystem.Text = "Default";
            this._PageSystem.Click += new System.EventHandler(this.CollectStub);
            // 
            // m_RefSystem
            // 
            this.m_RefSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._BroadcasterSystem,
            this.m_DatabaseSystem,
            this._ValueSystem,
            this.identifierSystem,
            this.m_CollectionTag});
            this.m_RefSystem.Enabled = false;
            this.m_RefSystem.Name = "batchToolStripMenuItem";
            this.m_RefSystem.Size = new System.Drawing.Size(52, 21);
            this.m_RefSystem.Text = "&Batch";
            // 
            // _BroadcasterSystem
            // 
            this._BroadcasterSystem.Image = global::MusicTagWinApp.Properties.Resources.batchAutoMatchTagsToolStripButton_Image;
            this._BroadcasterSystem.Name = "batchAutoMatchTagsToolStripMenuItem";
            this._BroadcasterSystem.Size = new System.Drawing.Size(221, 22);
            this._BroadcasterSystem.Text = "&Auto match tags";
            this._BroadcasterSystem.Click += new System.EventHandler(this.FillStub);
            // 
            // m_DatabaseSystem
            // 
            this.m_DatabaseSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.factorySystem,
            this.merchantSystem,
            this._InstanceSystem,
            this._TestsSystem,
            this.m_ClientSystem,
            this.m_PublisherSystem});
            this.m_DatabaseSystem.Name = "batchLyricToolStripMenuItem";
            this.m_DatabaseSystem.Size = new System.Drawing.Size(221, 22);
            this.m_DatabaseSystem.Text = "&Lyric";
            // 
            // factorySystem
            // 
            this.factorySystem.Name = "batchReformatTimetagToolStripMenuItem";
            this.factorySystem.Size = new System.Drawing.Size(220, 22);
            this.factorySystem.Text = "Reformat timetag";
            this.factorySystem.Click += new System.EventHandler(this.ValidateInterceptor);
            // 
            // merchantSystem
            // 
            this.merchantSystem.Name = "batchRemoveTimetagToolStripMenuItem";
            this.merchantSystem.Size = new System.Drawing.Size(220, 22);
            this.merchantSystem.Text = "Remove timetag";
            this.merchantSystem.Click += new System.EventHandler(this.AssetInterceptor);
            // 
            // _InstanceSystem
            // 
            this._InstanceSystem.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem";
            this._InstanceSystem.Size = new System.Drawing.Size(220, 22);
            this._InstanceSystem.Text = "Delete lines of blank text";
            this._InstanceSystem.Click += new System.EventHandler(this.GetInterceptor);
            // 
            // _TestsSystem
            // 
            this._TestsSystem.Name = "batchDeleteHeadTagsToolStripMenuItem";
            this._TestsSystem.Size = new System.Drawing.Size(220, 22);
            this._TestsSystem.Text = "Delete head tags";
            this._TestsSystem.Click += new System.EventHandler(this.SortInterceptor);
            // 
            // m_ClientSystem
            // 
            this.m_ClientSystem.Image = global::MusicTagWinApp.Properties.Resources.batchSaveAsLrcFileToolStripSplitButton_Image;
            this.m_ClientSystem.Name = "batchSaveAsLrcFileToolStripMenuItem";
            this.m_ClientSystem.Size = new System.Drawing.Size(220, 22);
            this.m_ClientSystem.Text = "Save as Lrc file";
            this.m_ClientSystem.Click += new System.EventHandler(this.ForgotStub);
            // 
            // m_PublisherSystem
            // 
            this.m_PublisherSystem.Name = "batchImportLrcFileToolStripMenuItem";
            this.m_PublisherSystem.Size = new System.Drawing.Size(220, 22);
            this.m_PublisherSystem.Text = "Import Lrc file";
            this.m_PublisherSystem.Click += new System.EventHandler(this.CreateInterceptor);
            // 
            // _ValueSystem
            // 
            this._ValueSystem.Image = global::MusicTagWinApp.Properties.Resources.batchExtractCoverToolStripButton_Image;
            this._ValueSystem.Name = "batchExtractCoverToolStripMenuItem";
            this._ValueSystem.Size = new System.Drawing.Size(221, 22);
            this._ValueSystem.Text = "&Extract cover";
            this._ValueSystem.Click += new System.EventHandler(this.ExcludeStub);
            // 
            // identifierSystem
            // 
            this.identifierSystem.Image = global::MusicTagWinApp.Properties.Resources.batchFilenameRelToolStripButton_Image;
            this.identifierSystem.Name = "batchFilenameRelToolStripMenuItem";
            this.identifierSystem.Size = new System.Drawing.Size(221, 22);
            this.identifierSystem.Text = "&File name-related";
            this.identifierSystem.Click += new System.EventHandler(this.ConcatStub);
            // 
            // m_CollectionTag
            // 
            this.m_CollectionTag.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printerTag,
            this.m_ProductTag,
            this._BaseTag,
            this.m_StateTag});
            this.m_CollectionTag.Image = global::MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
            this.m_CollectionTag.Name = "batchChschtToolStripMenuItem";
            this.m_CollectionTag.Size = new System.Drawing.Size(221, 22);
            this.m_CollectionTag.Text = "CHS and CHT c&onversion";
            // 
            // printerTag
            // 
            this.printerTag.Name = "batchTagsChtToChsToolStripMenuItem";
            this.printerTag.Size = new System.Drawing.Size(249, 22);
            this.printerTag.Text = "Convert tags: CHT to CHS";
            this.printerTag.Click += new System.EventHandler(this.MoveStub);
            // 
            // m_ProductTag
            // 
            this.m_ProductTag.Name = "batchTagsChsToChtToolStripMenuItem";
            this.m_ProductTag.Size = new System.Drawing.Size(249, 22);
            this.m_ProductTag.Text = "Convert tags: CHS to CHT";
            this.m_ProductTag.Click += new System.EventHandler(this.CalculateStub);
            // 
            // _BaseTag
            // 
            this._BaseTag.Name = "batchFilenameChtToChsToolStripMenuItem";
            this._BaseTag.Size = new System.Drawing.Size(249, 22);
            this._BaseTag.Text = "Convert filename: CHT to CHS";
            this._BaseTag.Click += new System.EventHandler(this.ReadStub);
            // 
            // m_StateTag
            // 
            this.m_StateTag.Name = "batchFilenameChsToChtToolStripMenuItem";
            this.m_StateTag.Size = new System.Drawing.Size(249, 22);
            this.m_StateTag.Text = "Convert filename: CHS to CHT";
            this.m_StateTag.Click += new System.EventHandler(this.UpdateStub);
            // 
            // m_PolicyField
            // 
            this.m_PolicyField.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ParamField});
            this.m_PolicyField.Name = "toolsToolStripMenuItem";
            this.m_PolicyField.Size = new System.Drawing.Size(52, 21);
            this.m_PolicyField.Text = "&Tools";
            // 
            // _ParamField
            // 
            this._ParamField.Image = global::MusicTagWinApp.Properties.Resources.optionsToolStripMenuItem_Image;
            this._ParamField.Name = "optionsToolStripMenuItem";
            this._ParamField.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this._ParamField.Size = new System.Drawing.Size(169, 22);
            this._ParamField.Text = "&Options";
            this._ParamField.Click += new System.EventHandler(this.RestartStub);
            // 
            // m_TagSystem
            // 
            this.m_TagSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_MapperSystem,
            this.descriptorSystem,
            this._InterceptorSystem});
            this.m_TagSystem.Name = "languageToolStripMenuItem";
            this.m_TagSystem.Size = new System.Drawing.Size(77, 21);
            this.m_TagSystem.Text = "&Language";
            // 
            // m_MapperSystem
            // 
            this.m_MapperSystem.Name = "langenglishToolStripMenuItem";
            this.m_MapperSystem.Size = new System.Drawing.Size(187, 22);
            this.m_MapperSystem.Text = "&English";
            this.m_MapperSystem.Click += new System.EventHandler(this.CalculateInterceptor);
            // 
            // descriptorSystem
            // 
            this.descriptorSystem.Name = "langchsToolStripMenuItem";
            this.descriptorSystem.Size = new System.Drawing.Size(187, 22);
            this.descriptorSystem.Text = "&Simplified Chinese";
            this.descriptorSystem.Click += new System.EventHandler(this.ReadInterceptor);
            // 
            // _InterceptorSystem
            // 
            this._InterceptorSystem.Name = "langchtToolStripMenuItem";
            this._InterceptorSystem.Size = new System.Drawing.Size(187, 22);
            this._InterceptorSystem.Text = "&Traditional Chinese";
            this._InterceptorSystem.Click += new System.EventHandler(this.UpdateInterceptor);
            // 
            // m_ProccesorField
            // 
            this.m_ProccesorField.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.observerSystem,
            this.producerTag,
            this.dispatcherField});
            this.m_ProccesorField.Name = "helpToolStripMenuItem";
            this.m_ProccesorField.Size = new System.Drawing.Size(47, 21);
            this.m_ProccesorField.Text = "&Help";
            // 
            // observerSystem
            // 
            this.observerSystem.Name = "checkNewVerToolStripMenuItem";
            this.observerSystem.Size = new System.Drawing.Size(205, 22);
            this.observerSystem.Text = "&Check for new version";
            this.observerSystem.Click += new System.EventHandler(this.ReflectStub);
            // 
            // producerTag
            // 
            this.producerTag.Name = "musicTagWebsiteToolStripMenuItem";
            this.producerTag.Size = new System.Drawing.Size(205, 22);
            this.producerTag.Text = "Music Tag &Website";
            this.producerTag.Click += new System.EventHandler(this.ManageStub);
            // 
            // dispatcherField
            // 
            this.dispatcherField.Name = "aboutToolStripMenuItem";
            this.dispatcherField.Size = new System.Drawing.Size(205, 22);
            this.dispatcherField.Text = "&About";
            this.dispatcherField.Click += new System.EventHandler(this.AboutClick);
            // 
            // processField
            // 
            this.processField.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_WrapperSystem,
            this.exporterField,
            this.m_StatusSystem,
            this.callbackSystem,
            this.refField,
            this._ProductSystem,
            this.methodSystem,
            this.m_AdvisorSystem,
            this.proxySystem,
            this.decoratorTag,
            this.exporterSystem,
            this._DatabaseField,
            this.m_RequestSystem,
            this._PredicateSystem,
            this._BridgeSystem,
            this.repositorySystem,
            this.definitionSystem,
            this._InterpreterSystem,
            this.tokenizerSystem,
            this.singletonSystem,
            this.managerSystem,
            this.m_ServiceSystem,
            this._ConfigSystem,
            this.setterSystem,
            this.m_RepositoryTag,
            this.m_ClassSystem,
            this.m_ComposerSystem,
            this.messageSystem});
            this.processField.Location = new System.Drawing.Point(0, 25);
            this.processField.Name = "toolStrip1";
            this.processField.Size = new System.Drawing.Size(1589, 25);
            this.processField.TabIndex = 2;
            this.processField.Text = "toolStrip1";
            // 
            // m_WrapperSystem
            // 
            this.m_WrapperSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_WrapperSystem.Image = global::MusicTagWinApp.Properties.Resources.chgDirToolStripMenuItem_Image;
            this.m_WrapperSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_WrapperSystem.Name = "chgDirToolStripButton";
            this.m_WrapperSystem.Size = new System.Drawing.Size(23, 22);
            this.m_WrapperSystem.Text = "Change &directory";
            this.m_WrapperSystem.Click += new System.EventHandler(this.ValidateDescriptor);
            // 
            // exporterField
            // 
            this.exporterField.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exporterField.Image = global::MusicTagWinApp.Properties.Resources.addDirsToolStripMenuItem_Image;
            this.exporterField.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exporterField.Name = "addDirsToolStripButton";
            this.exporterField.Size = new System.Drawing.Size(23, 22);
            this.exporterField.Text = "add &Directories";
            this.exporterField.Click += new System.EventHandler(this.AssetDescriptor);
            // 
            // m_StatusSystem
            // 
            this.m_StatusSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_StatusSystem.Image = global::MusicTagWinApp.Properties.Resources.manageDirsToolStripMenuItem_Image;
            this.m_StatusSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_StatusSystem.Name = "manageDirsToolStripButton";
            this.m_StatusSystem.Size = new System.Drawing.Size(23, 22);
            this.m_StatusSystem.Text = "&Manage directorys";
            this.m_StatusSystem.Click += new System.EventHandler(this.GetDescriptor);
            // 
            // callbackSystem
            // 
            this.callbackSystem.Name = "toolStripSeparator8";
            this.callbackSystem.Size = new System.Drawing.Size(6, 25);
            // 
            // refField
            // 
            this.refField.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refField.Enabled = false;
            this.refField.Image = global::MusicTagWinApp.Properties.Resources.saveToolStripMenuItem_Image;
            this.refField.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refField.Name = "saveToolStripButton";
            this.refField.Size = new System.Drawing.Size(23, 22);
            this.refField.Text = "Save(&S)";
            this.refField.Click += new System.EventHandler(this.SaveTagsClick);
            // 
            // _ProductSystem
            // 
            this._ProductSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ProductSystem.Enabled = false;
            this._ProductSystem.Image = global::MusicTagWinApp.Properties.Resources.removeTagToolStripMenuItem_Image;
            this._ProductSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ProductSystem.Name = "removeTagToolStripButton";
            this._ProductSystem.Size = new System.Drawing.Size(23, 22);
            this._ProductSystem.Text = "&Remove tags";
            this._ProductSystem.Click += new System.EventHandler(this.RemoveTagsClick);
            // 
            // methodSystem
            // 
            this.methodSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.methodSystem.Enabled = false;
            this.methodSystem.Image = global::MusicTagWinApp.Properties.Resources.undoToolStripMenuItem_Image;
            this.methodSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.methodSystem.Name = "undoToolStripButton";
            this.methodSystem.Size = new System.Drawing.Size(23, 22);
            this.methodSystem.Text = "&Undo";
            this.methodSystem.Click += new System.EventHandler(this.UndoClick);
            // 
            // m_AdvisorSystem
            // 
            this.m_AdvisorSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_AdvisorSystem.Enabled = false;
            this.m_AdvisorSystem.Image = global::MusicTagWinApp.Properties.Resources.readTagsToolStripMenuItem_Image;
            this.m_AdvisorSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_AdvisorSystem.Name = "readTagsToolStripButton";
            this.m_AdvisorSystem.Size = new System.Drawing.Size(23, 22);
            this.m_AdvisorSystem.Text = "Read &tags";
            this.m_AdvisorSystem.Click += new System.EventHandler(this.ReadTagsClick);
            // 
            // proxySystem
            // 
            this.proxySystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.proxySystem.Enabled = false;
            this.proxySystem.Image = global::MusicTagWinApp.Properties.Resources.characterSetToolStripMenuItem_Image;
            this.proxySystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.proxySystem.Name = "characterSetToolStripButton";
            this.proxySystem.Size = new System.Drawing.Size(23, 22);
            this.proxySystem.Text = "&Character Set";
            this.proxySystem.Click += new System.EventHandler(this.CharacterSetClick);
            // 
            // decoratorTag
            // 
            this.decoratorTag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.decoratorTag.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.predicateTag,
            this._ErrorTag});
            this.decoratorTag.Enabled = false;
            this.decoratorTag.Image = global::MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
            this.decoratorTag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.decoratorTag.Name = "chschtToolStripButton";
            this.decoratorTag.Size = new System.Drawing.Size(29, 22);
            this.decoratorTag.Text = "toolStripDropDownButton1";
            // 
            // predicateTag
            // 
            this.predicateTag.Name = "chtToChsToolStripMenuItem";
            this.predicateTag.Size = new System.Drawing.Size(144, 22);
            this.predicateTag.Text = "CHT to CHS";
            this.predicateTag.Click += new System.EventHandler(this.CompareStub);
            // 
            // _ErrorTag
            // 
            this._ErrorTag.Name = "chsToChtToolStripMenuItem";
            this._ErrorTag.Size = new System.Drawing.Size(144, 22);
            this._ErrorTag.Text = "CHS to CHT";
            this._ErrorTag.Click += new System.EventHandler(this.RunStub);
            // 
            // exporterSystem
            // 
            this.exporterSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exporterSystem.Enabled = false;
            this.exporterSystem.Image = global::MusicTagWinApp.Properties.Resources.tagsHistoryToolStripMenuItem_Image;
            this.exporterSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exporterSystem.Name = "tagsHistoryToolStripButton";
            this.exporterSystem.Size = new System.Drawing.Size(23, 22);
            this.exporterSystem.Text = "Tags &History";
            this.exporterSystem.Click += new System.EventHandler(this.TagsHistoryClick);
            // 
            // _DatabaseField
            // 
            this._DatabaseField.Name = "toolStripSeparator6";
            this._DatabaseField.Size = new System.Drawing.Size(6, 25);
            // 
            // m_RequestSystem
            // 
            this.m_RequestSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_RequestSystem.Image = global::MusicTagWinApp.Properties.Resources.selallfilesToolStripMenuItem_Image;
            this.m_RequestSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_RequestSystem.Name = "selallfilesToolStripButton";
            this.m_RequestSystem.Size = new System.Drawing.Size(23, 22);
            this.m_RequestSystem.Text = "Select all &files";
            this.m_RequestSystem.Click += new System.EventHandler(this.SelectAllClick);
            // 
            // _PredicateSystem
            // 
            this._PredicateSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._PredicateSystem.Image = global::MusicTagWinApp.Properties.Resources.unselectAllToolStripMenuItem_Image;
            this._PredicateSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._PredicateSystem.Name = "unselectAllToolStripButton";
            this._PredicateSystem.Size = new System.Drawing.Size(23, 22);
            this._PredicateSystem.Text = "&Unselect all";
            this._PredicateSystem.Click += new System.EventHandler(this.UnselectAllClick);
            // 
            // _BridgeSystem
            // 
            this._BridgeSystem.Name = "toolStripSeparator3";
            this._BridgeSystem.Size = new System.Drawing.Size(6, 25);
            // 
            // repositorySystem
            // 
            this.repositorySystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.repositorySystem.Image = global::MusicTagWinApp.Properties.Resources.refreshToolStripMenuItem_Image;
            this.repositorySystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.repositorySystem.Name = "refreshToolStripButton";
            this.repositorySystem.Size = new System.Drawing.Size(23, 22);
            this.repositorySystem.Text = "&Refresh";
            this.repositorySystem.Click += new System.EventHandler(this.SetupInterceptor);
            // 
            // definitionSystem
            // 
            this.definitionSystem.Name = "toolStripSeparator5";
            this.definitionSystem.Size = new System.Drawing.Size(6, 25);
            // 
            // _InterpreterSystem
            // 
            this._InterpreterSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._InterpreterSystem.Enabled = false;
            this._InterpreterSystem.Image = global::MusicTagWinApp.Properties.Resources.picSrcToolStripMenuItem_Image;
            this._InterpreterSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._InterpreterSystem.Name = "picSrcToolStripSplitButton";
            this._InterpreterSystem.Size = new System.Drawing.Size(32, 22);
            this._InterpreterSystem.Text = "&Picture Sources";
            this._InterpreterSystem.ButtonClick += new System.EventHandler(this.PatchStub);
            // 
            // tokenizerSystem
            // 
            this.tokenizerSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tokenizerSystem.Enabled = false;
            this.tokenizerSystem.Image = global::MusicTagWinApp.Properties.Resources.lyricSrcToolStripMenuItem_Image;
            this.tokenizerSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tokenizerSystem.Name = "lyricSrcToolStripSplitButton";
            this.tokenizerSystem.Size = new System.Drawing.Size(32, 22);
            this.tokenizerSystem.Text = "&Lyric Sources";
            this.tokenizerSystem.ButtonClick += new System.EventHandler(this.CloneStub);
            // 
            // singletonSystem
            // 
            this.singletonSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.singletonSystem.Enabled = false;
            this.singletonSystem.Image = global::MusicTagWinApp.Properties.Resources.combTagsSrcToolStripMenuItem_Image;
            this.singletonSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.singletonSystem.Name = "combTagsSrcToolStripSplitButton";
            this.singletonSystem.Size = new System.Drawing.Size(32, 22);
            this.singletonSystem.Text = "Combination tags";
            this.singletonSystem.ButtonClick += new System.EventHandler(this.CollectStub);
            // 
            // managerSystem
            // 
            this.managerSystem.Name = "toolStripSeparator10";
            this.managerSystem.Size = new System.Drawing.Size(6, 25);
            // 
            // m_ServiceSystem
            // 
            this.m_ServiceSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ServiceSystem.Enabled = false;
            this.m_ServiceSystem.Image = global::MusicTagWinApp.Properties.Resources.batchAutoMatchTagsToolStripButton_Image;
            this.m_ServiceSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ServiceSystem.Name = "batchAutoMatchTagsToolStripButton";
            this.m_ServiceSystem.Size = new System.Drawing.Size(23, 22);
            this.m_ServiceSystem.Text = "&Auto match tags";
            this.m_ServiceSystem.Click += new System.EventHandler(this.FillStub);
            // 
            // _ConfigSystem
            // 
            this._ConfigSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ConfigSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ruleSystem,
            this._ItemSystem,
            this.m_AnnotationSystem,
            this._PropertySystem,
            this._ParamsSystem});
            this._ConfigSystem.Enabled = false;
            this._ConfigSystem.Image = global::MusicTagWinApp.Properties.Resources.batchSaveAsLrcFileToolStripSplitButton_Image;
            this._ConfigSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ConfigSystem.Name = "batchSaveAsLrcFileToolStripSplitButton";
            this._ConfigSystem.Size = new System.Drawing.Size(32, 22);
            this._ConfigSystem.Text = "Save as Lrc file";
            this._ConfigSystem.ButtonClick += new System.EventHandler(this.ForgotStub);
            // 
            // ruleSystem
            // 
            this.ruleSystem.Name = "batchReformatTimetagToolStripMenuItem1";
            this.ruleSystem.Size = new System.Drawing.Size(220, 22);
            this.ruleSystem.Text = "Reformat timetag";
            this.ruleSystem.Click += new System.EventHandler(this.ValidateInterceptor);
            // 
            // _ItemSystem
            // 
            this._ItemSystem.Name = "batchRemoveTimetagToolStripMenuItem1";
            this._ItemSystem.Size = new System.Drawing.Size(220, 22);
            this._ItemSystem.Text = "Remove timetag";
            this._ItemSystem.Click += new System.EventHandler(this.AssetInterceptor);
            // 
            // m_AnnotationSystem
            // 
            this.m_AnnotationSystem.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem1";
            this.m_AnnotationSystem.Size = new System.Drawing.Size(220, 22);
            this.m_AnnotationSystem.Text = "Delete lines of blank text";
            this.m_AnnotationSystem.Click += new System.EventHandler(this.GetInterceptor);
            // 
            // _PropertySystem
            // 
            this._PropertySystem.Name = "batchDeleteHeadTagsToolStripMenuItem1";
            this._PropertySystem.Size = new System.Drawing.Size(220, 22);
            this._PropertySystem.Text = "Delete head tags";
            this._PropertySystem.Click += new System.EventHandler(this.SortInterceptor);
            // 
            // _ParamsSystem
            // 
            this._ParamsSystem.Name = "batchImportLrcFileToolStripMenuItem1";
            this._ParamsSystem.Size = new System.Drawing.Size(220, 22);
            this._ParamsSystem.Text = "Import Lrc file";
            this._ParamsSystem.Click += new System.EventHandler(this.CreateInterceptor);
            // 
            // setterSystem
            // 
            this.setterSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setterSystem.Enabled = false;
            this.setterSystem.Image = global::MusicTagWinApp.Properties.Resources.batchExtractCoverToolStripButton_Image;
            this.setterSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.setterSystem.Name = "batchExtractCoverToolStripButton";
            this.setterSystem.Size = new System.Drawing.Size(23, 22);
            this.setterSystem.Text = "Extract cover";
            this.setterSystem.Click += new System.EventHandler(this.ExcludeStub);
            // 
            // m_RepositoryTag
            // 
            this.m_RepositoryTag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_RepositoryTag.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CandidateTag,
            this.initializerTag,
            this.m_StrategyTag,
            this.m_FilterTag});
            this.m_RepositoryTag.Enabled = false;
            this.m_RepositoryTag.Image = global::MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
            this.m_RepositoryTag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_RepositoryTag.Name = "batchChschtToolStripButton";
            this.m_RepositoryTag.Size = new System.Drawing.Size(29, 22);
            this.m_RepositoryTag.Text = "toolStripDropDownButton1";
            // 
            // _CandidateTag
            // 
            this._CandidateTag.Name = "batchTagsChtToChsToolStripMenuItem1";
            this._CandidateTag.Size = new System.Drawing.Size(249, 22);
            this._CandidateTag.Text = "Convert tags: CHT to CHS";
            this._CandidateTag.Click += new System.EventHandler(this.MoveStub);
            // 
            // initializerTag
            // 
            this.initializerTag.Name = "batchTagsChsToChtToolStripMenuItem1";
            this.initializerTag.Size = new System.Drawing.Size(249, 22);
            this.initializerTag.Text = "Convert tags: CHS to CHT";
            this.initializerTag.Click += new System.EventHandler(this.CalculateStub);
            // 
            // m_StrategyTag
            // 
            this.m_StrategyTag.Name = "batchFilenameChtToChsToolStripMenuItem1";
            this.m_StrategyTag.Size = new System.Drawing.Size(249, 22);
            this.m_StrategyTag.Text = "Convert filename: CHT to CHS";
            this.m_StrategyTag.Click += new System.EventHandler(this.ReadStub);
            // 
            // m_FilterTag
            // 
            this.m_FilterTag.Name = "batchFilenameChsToChtToolStripMenuItem1";
            this.m_FilterTag.Size = new System.Drawing.Size(249, 22);
            this.m_FilterTag.Text = "Convert filename: CHS to CHT";
            this.m_FilterTag.Click += new System.EventHandler(this.UpdateStub);
            // 
            // m_ClassSystem
            // 
            this.m_ClassSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ClassSystem.Enabled = false;
            this.m_ClassSystem.Image = global::MusicTagWinApp.Properties.Resources.batchFilenameRelToolStripButton_Image;
            this.m_ClassSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ClassSystem.Name = "batchFilenameRelToolStripButton";
            this.m_ClassSystem.Size = new System.Drawing.Size(23, 22);
            this.m_ClassSystem.Text = "File name-related";
            this.m_ClassSystem.Click += new System.EventHandler(this.ConcatStub);
            // 
            // m_ComposerSystem
            // 
            this.m_ComposerSystem.Name = "toolStripSeparator7";
            this.m_ComposerSystem.Size = new System.Drawing.Size(6, 25);
            // 
            // messageSystem
            // 
            this.messageSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.messageSystem.Image = global::MusicTagWinApp.Properties.Resources.optionsToolStripMenuItem_Image;
            this.messageSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.messageSystem.Name = "optionsToolStripButton";
            this.messageSystem.Size = new System.Drawing.Size(23, 22);
            this.messageSystem.Text = "&Options";
            this.messageSystem.Click += new System.EventHandler(this.RestartStub);
            // 
            // connectionField
            // 
            this.connectionField.Filter = resources.GetString("openFileDialog1.Filter");
            this.connectionField.Multiselect = true;
            this.ConcatValue(this.connectionField, true);
            // 
            // m_RulesSystem
            // 
            this.m_RulesSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_RegistrySystem,
            this._TaskTag,
            this.m_ContainerSystem,
            this._ProccesorSystem,
            this._ListenerSystem,
            this.m_BaseSystem,
            this._StateSystem});
            this.m_RulesSystem.Name = "pictureBoxContextMenuStrip";
            this.m_RulesSystem.Size = new System.Drawing.Size(186, 142);
            // 
            // m_RegistrySystem
            // 
            this.m_RegistrySystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_AccountSystem,
            this._InfoSystem,
            this.m_ParamSystem});
            this.m_RegistrySystem.Name = "addCoverToolStripMenuItem";
            this.m_RegistrySystem.Size = new System.Drawing.Size(185, 22);
            this.m_RegistrySystem.Text = "Add cover";
            // 
            // m_AccountSystem
            // 
            this.m_AccountSystem.Name = "chooseLocalFileToolStripMenuItem";
            this.m_AccountSystem.Size = new System.Drawing.Size(202, 22);
            this.m_AccountSystem.Text = "Choose Local file";
            this.m_AccountSystem.Click += new System.EventHandler(this.CallInterceptor);
            // 
            // _InfoSystem
            // 
            this._InfoSystem.Name = "searchFromWebToolStripMenuItem";
            this._InfoSystem.Size = new System.Drawing.Size(202, 22);
            this._InfoSystem.Text = "Search from network";
            this._InfoSystem.Click += new System.EventHandler(this.FlushInterceptor);
            // 
            // m_ParamSystem
            // 
            this.m_ParamSystem.Name = "chooseFromFileTagsToolStripMenuItem";
            this.m_ParamSystem.Size = new System.Drawing.Size(202, 22);
            this.m_ParamSystem.Text = "Choose from file tags";
            this.m_ParamSystem.Click += new System.EventHandler(this.InsertInterceptor);
            // 
            // _TaskTag
            // 
            this._TaskTag.Name = "changeResolutionCoverToolStripMenuItem";
            this._TaskTag.Size = new System.Drawing.Size(185, 22);
            this._TaskTag.Text = "Change Resolution";
            this._TaskTag.Click += new System.EventHandler(this.DisableInterceptor);
            // 
            // m_ContainerSystem
            // 
            this.m_ContainerSystem.Name = "removeCoverToolStripMenuItem";
            this.m_ContainerSystem.Size = new System.Drawing.Size(185, 22);
            this.m_ContainerSystem.Text = "Remove cover";
            this.m_ContainerSystem.Click += new System.EventHandler(this.CheckInterceptor);
            // 
            // _ProccesorSystem
            // 
            this._ProccesorSystem.Name = "openCoverToolStripMenuItem";
            this._ProccesorSystem.Size = new System.Drawing.Size(185, 22);
            this._ProccesorSystem.Text = "Open Cover";
            this._ProccesorSystem.Click += new System.EventHandler(this.NewInterceptor);
            // 
            // _ListenerSystem
            // 
            this._ListenerSystem.Name = "extractCoverToolStripMenuItem";
            this._ListenerSystem.Size = new System.Drawing.Size(185, 22);
            this._ListenerSystem.Text = "Extract cover";
            this._ListenerSystem.Click += new System.EventHandler(this.PrepareInterceptor);
            // 
            // m_BaseSystem
            // 
            this.m_BaseSystem.Name = "toolStripSeparator4";
            this.m_BaseSystem.Size = new System.Drawing.Size(182, 6);
            // 
            // _StateSystem
            // 
            this._StateSystem.Name = "coverTypeToolStripMenuItem";
            this._StateSystem.Size = new System.Drawing.Size(185, 22);
            this._StateSystem.Text = "Cover Type";
            // 
            // m_ComparatorSystem
            // 
            this.m_ComparatorSystem.RestoreDirectory = true;
            // 
            // _SchemaSystem
            // 
            this._SchemaSystem.AutoPopDelay = 5000;
            this._SchemaSystem.InitialDelay = 500;
            this._SchemaSystem.ReshowDelay = 100;
            this._SchemaSystem.ShowAlways = true;
            // 
            // _InitializerSystem
            // 
            this._InitializerSystem.Location = new System.Drawing.Point(145, 0);
            this._InitializerSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._InitializerSystem.Name = "btnETitle";
            this._InitializerSystem.Size = new System.Drawing.Size(30, 23);
            this._InitializerSystem.TabIndex = 2;
            this._InitializerSystem.Text = "A";
            this._SchemaSystem.SetToolTip(this._InitializerSystem, "Character Set");
            this._InitializerSystem.UseVisualStyleBackColor = true;
            // 
            // m_FilterSystem
            // 
            this.m_FilterSystem.Location = new System.Drawing.Point(145, 0);
            this.m_FilterSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_FilterSystem.Name = "btnEArtist";
            this.m_FilterSystem.Size = new System.Drawing.Size(30, 23);
            this.m_FilterSystem.TabIndex = 4;
            this.m_FilterSystem.Text = "A";
            this._SchemaSystem.SetToolTip(this.m_FilterSystem, "Character Set");
            this.m_FilterSystem.UseVisualStyleBackColor = true;
            // 
            // m_PrototypeSystem
            // 
            this.m_PrototypeSystem.Location = new System.Drawing.Point(145, 0);
            this.m_PrototypeSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_PrototypeSystem.Name = "btnEAlbum";
            this.m_PrototypeSystem.Size = new System.Drawing.Size(30, 23);
            this.m_PrototypeSystem.TabIndex = 6;
            this.m_PrototypeSystem.Text = "A";
            this._SchemaSystem.SetToolTip(this.m_PrototypeSystem, "Character Set");
            this.m_PrototypeSystem.UseVisualStyleBackColor = true;
            // 
            // m_TaskSystem
            // 
            this.m_TaskSystem.Location = new System.Drawing.Point(145, 0);
            this.m_TaskSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_TaskSystem.Name = "btnEYear";
            this.m_TaskSystem.Size = new System.Drawing.Size(30, 23);
            this.m_TaskSystem.TabIndex = 8;
            this.m_TaskSystem.Text = "A";
            this._SchemaSystem.SetToolTip(this.m_TaskSystem, "Character Set");
            this.m_TaskSystem.UseVisualStyleBackColor = true;
            // 
            // _SystemTag
            // 
            this._SystemTag.Location = new System.Drawing.Point(127, 0);
            this._SystemTag.Margin = new System.Windows.Forms.Padding(0);
            this._SystemTag.Name = "btnETrack";
            this._SystemTag.Size = new System.Drawing.Size(0, 23);
            this._SystemTag.TabIndex = 10;
            this._SystemTag.Text = "A";
            this._SchemaSystem.SetToolTip(this._SystemTag, "Character Set");
            this._SystemTag.UseVisualStyleBackColor = true;
            this._SystemTag.Visible = false;
            // 
            // _StubTag
            // 
            this._StubTag.Location = new System.Drawing.Point(127, 0);
            this._StubTag.Margin = new System.Windows.Forms.Padding(0);
            this._StubTag.Name = "btnEDisc";
            this._StubTag.Size = new System.Drawing.Size(0, 23);
            this._StubTag.TabIndex = 12;
            this._StubTag.Text = "A";
            this._SchemaSystem.SetToolTip(this._StubTag, "Character Set");
            this._StubTag.UseVisualStyleBackColor = true;
            this._StubTag.Visible = false;
            // 
            // structSystem
            // 
            this.structSystem.Location = new System.Drawing.Point(145, 0);
            this.structSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.structSystem.Name = "btnEGenre";
            this.structSystem.Size = new System.Drawing.Size(30, 23);
            this.structSystem.TabIndex = 14;
            this.structSystem.Text = "A";
            this._SchemaSystem.SetToolTip(this.structSystem, "Character Set");
            this.structSystem.UseVisualStyleBackColor = true;
            // 
            // _ExceptionSystem
            // 
            this._ExceptionSystem.Location = new System.Drawing.Point(145, 0);
            this._ExceptionSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._ExceptionSystem.Name = "btnEAlbumartist";
            this._ExceptionSystem.Size = new System.Drawing.Size(30, 23);
            this._ExceptionSystem.TabIndex = 16;
            this._ExceptionSystem.Text = "A";
            this._SchemaSystem.SetToolTip(this._ExceptionSystem, "Character Set");
            this._ExceptionSystem.UseVisualStyleBackColor = true;
            // 
            // threadSystem
            // 
            this.threadSystem.Location = new System.Drawing.Point(145, 0);
            this.threadSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.threadSystem.Name = "btnEComposer";
            this.threadSystem.Size = new System.Drawing.Size(30, 23);
            this.threadSystem.TabIndex = 18;
            this.threadSystem.Text = "A";
            this._SchemaSystem.SetToolTip(this.threadSystem, "Character Set");
            this.threadSystem.UseVisualStyleBackColor = true;
            // 
            // containerTag
            // 
            this.containerTag.Location = new System.Drawing.Point(145, 0);
            this.containerTag.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.containerTag.Name = "btnELyricist";
            this.containerTag.Size = new System.Drawing.Size(30, 23);
            this.containerTag.TabIndex = 20;
            this.containerTag.Text = "A";
            this._SchemaSystem.SetToolTip(this.containerTag, "Character Set");
            this.containerTag.UseVisualStyleBackColor = true;
            // 
            // resolverSystem
            // 
            this.resolverSystem.Location = new System.Drawing.Point(145, 0);
            this.resolverSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.resolverSystem.Name = "btnEComment";
            this.resolverSystem.Size = new System.Drawing.Size(30, 23);
            this.resolverSystem.TabIndex = 22;
            this.resolverSystem.Text = "A";
            this._SchemaSystem.SetToolTip(this.resolverSystem, "Character Set");
            this.resolverSystem.UseVisualStyleBackColor = true;
            // 
            // m_GlobalSystem
            // 
            this.m_GlobalSystem.Location = new System.Drawing.Point(145, 0);
            this.m_GlobalSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_GlobalSystem.Name = "btnLyric";
            this.m_GlobalSystem.Size = new System.Drawing.Size(30, 23);
            this.m_GlobalSystem.TabIndex = 24;
            this.m_GlobalSystem.Text = "...";
            this._SchemaSystem.SetToolTip(this.m_GlobalSystem, "Edit lyric");
            this.m_GlobalSystem.UseVisualStyleBackColor = true;
            this.m_GlobalSystem.Click += new System.EventHandler(this.EditLyricsClick);
            // 
            // m_WatcherSystem
            // 
            this.m_WatcherSystem.Location = new System.Drawing.Point(180, 0);
            this.m_WatcherSystem.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_WatcherSystem.Name = "btnELyric";
            this.m_WatcherSystem.Size = new System.Drawing.Size(30, 23);
            this.m_WatcherSystem.TabIndex = 25;
            this.m_WatcherSystem.Text = "A";
            this._SchemaSystem.SetToolTip(this.m_WatcherSystem, "Character Set");
            this.m_WatcherSystem.UseVisualStyleBackColor = true;
            // 
            // roleSystem
            // 
            this.roleSystem.AutoSize = true;
            this.roleSystem.Location = new System.Drawing.Point(3, 88);
            this.roleSystem.Margin = new System.Windows.Forms.Padding(0, 5, 0, 3);
            this.roleSystem.Name = "cbOverwritePicture";
            this.roleSystem.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.roleSystem.Size = new System.Drawing.Size(80, 18);
            this.roleSystem.TabIndex = 30;
            this.roleSystem.Text = "Overwrite";
            this._SchemaSystem.SetToolTip(this.roleSystem, "Overwrite existing image when adding");
            this.roleSystem.UseVisualStyleBackColor = true;
            this.roleSystem.CheckedChanged += new System.EventHandler(this.MapStub);
            // 
            // issuerSystem
            // 
            this.issuerSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.invocationSystem});
            this.issuerSystem.Name = "listViewColumnContextMenuStrip";
            this.issuerSystem.Size = new System.Drawing.Size(175, 26);
            // 
            // invocationSystem
            // 
            this.invocationSystem.Name = "customColumnsToolStripMenuItem";
            this.invocationSystem.Size = new System.Drawing.Size(174, 22);
            this.invocationSystem.Text = "Custom Columns";
            this.invocationSystem.Click += new System.EventHandler(this.InstantiateInterceptor);
            // 
            // writerSystem
            // 
            this.writerSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SerializerSystem,
            this.importerSystem,
            this._HelperSystem,
            this.m_PolicySystem,
            this._IndexerSystem,
            this.m_AttrSystem,
            this._ContextSystem,
            this._ReponseSystem,
            this.recordSystem,
            this._ProcessSystem});
            this.writerSystem.Name = "listViewItemContextMenuStrip";
            this.writerSystem.Size = new System.Drawing.Size(165, 208);
            // 
            // _SerializerSystem
            // 
            this._SerializerSystem.Enabled = false;
            this._SerializerSystem.Name = "saveToolStripMenuItem1";
            this._SerializerSystem.Size = new System.Drawing.Size(164, 22);
            this._SerializerSystem.Text = "Save tags";
            this._SerializerSystem.Click += new System.EventHandler(this.SaveTagsClick);
            // 
            // importerSystem
            // 
            this.importerSystem.Enabled = false;
            this.importerSystem.Name = "removeTagToolStripMenuItem1";
            this.importerSystem.Size = new System.Drawing.Size(164, 22);
            this.importerSystem.Text = "Remove tags";
            this.importerSystem.Click += new System.EventHandler(this.RemoveTagsClick);
            // 
            // _HelperSystem
            // 
            this._HelperSystem.Enabled = false;
            this._HelperSystem.Name = "readTagsToolStripMenuItem1";
            this._HelperSystem.Size = new System.Drawing.Size(164, 22);
            this._HelperSystem.Text = "Read &tags";
            this._HelperSystem.Click += new System.EventHandler(this.ReadTagsClick);
            // 
            // m_PolicySystem
            // 
            this.m_PolicySystem.Enabled = false;
            this.m_PolicySystem.Name = "characterSetToolStripMenuItem1";
            this.m_PolicySystem.Size = new System.Drawing.Size(164, 22);
            this.m_PolicySystem.Text = "&Character Set";
            this.m_PolicySystem.Click += new System.EventHandler(this.CharacterSetClick);
            // 
            // _IndexerSystem
            // 
            this._IndexerSystem.Enabled = false;
            this._IndexerSystem.Name = "tagsHistoryToolStripMenuItem1";
            this._IndexerSystem.Size = new System.Drawing.Size(164, 22);
            this._IndexerSystem.Text = "Tags &History";
            this._IndexerSystem.Click += new System.EventHandler(this.TagsHistoryClick);
            // 
            // m_AttrSystem
            // 
            this.m_AttrSystem.Name = "toolStripSeparator9";
            this.m_AttrSystem.Size = new System.Drawing.Size(161, 6);
            // 
            // _ContextSystem
            // 
            this._ContextSystem.Enabled = false;
            this._ContextSystem.Name = "renameFileToolStripMenuItem1";
            this._ContextSystem.Size = new System.Drawing.Size(164, 22);
            this._ContextSystem.Text = "Rename";
            this._ContextSystem.Click += new System.EventHandler(this.LoginStub);
            // 
            // _ReponseSystem
            // 
            this._ReponseSystem.Enabled = false;
            this._ReponseSystem.Name = "removeItemToolStripMenuItem1";
            this._ReponseSystem.Size = new System.Drawing.Size(164, 22);
            this._ReponseSystem.Text = "Remove item";
            this._ReponseSystem.Click += new System.EventHandler(this.CustomizeInterceptor);
            // 
            // recordSystem
            // 
            this.recordSystem.Enabled = false;
            this.recordSystem.Name = "removeFiletoolStripMenuItem1";
            this.recordSystem.Size = new System.Drawing.Size(164, 22);
            this.recordSystem.Text = "Remove files";
            this.recordSystem.Click += new System.EventHandler(this.RemoveInterceptor);
            // 
            // _ProcessSystem
            // 
            this._ProcessSystem.Enabled = false;
            this._ProcessSystem.Name = "openDirectoryToolStripMenuItem1";
            this._ProcessSystem.Size = new System.Drawing.Size(164, 22);
            this._ProcessSystem.Text = "Open directory";
            this._ProcessSystem.Click += new System.EventHandler(this.InitStub);
            // 
            // _MappingSystem
            // 
            this._MappingSystem.Tick += new System.EventHandler(this.DeleteInterceptor);
            // 
            // m_ReaderSystem
            // 
            this.m_ReaderSystem.Tick += new System.EventHandler(this.TotalsTimerTick);
            // 
            // _ModelTag
            // 
            this._ModelTag.Interval = 500;
            this._ModelTag.Tick += new System.EventHandler(this.FilterTimerTick);
            // 
            // requestTag
            // 
            this.requestTag.Interval = 500;
            this.requestTag.Tick += new System.EventHandler(this.ViewStub);
            // 
            // m_DicTag
            // 
            this.m_DicTag.Interval = 10;
            this.m_DicTag.Tick += new System.EventHandler(this.VerifyStub);
            // 
            // m_PoolTag
            // 
            this.m_PoolTag.ContextMenuStrip = this.m_PrototypeTag;
            this.m_PoolTag.Text = "notifyIcon1";
            this.m_PoolTag.Visible = true;
            this.m_PoolTag.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ConnectStub);
            // 
            // m_PrototypeTag
            // 
            this.m_PrototypeTag.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_CustomerTag});
            this.m_PrototypeTag.Name = "notifyContextMenuStrip";
            this.m_PrototypeTag.Size = new System.Drawing.Size(97, 26);
            // 
            // m_CustomerTag
            // 
            this.m_CustomerTag.Name = "notifyExitToolStripMenuItem";
            this.m_CustomerTag.Size = new System.Drawing.Size(96, 22);
            this.m_CustomerTag.Text = "&Exit";
            // 
            // _FactoryField
            // 
            this._FactoryField.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FactoryField.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._FactoryField.Location = new System.Drawing.Point(0, 50);
            this._FactoryField.Name = "splitContainer1";
            // 
            // _FactoryField.Panel1
            // 
            this._FactoryField.Panel1.Controls.Add(this._MerchantField);
            this._FactoryField.Panel1MinSize = 320;
            // 
            // _FactoryField.Panel2
            // 
            this._FactoryField.Panel2.Controls.Add(this._ConsumerSystem);
            this._FactoryField.Panel2.Controls.Add(this.listenerTag);
            this._FactoryField.Panel2.Controls.Add(this.m_VisitorSystem);
            this._FactoryField.Panel2.SizeChanged += new System.EventHandler(this.ListStub);
            this._FactoryField.Size = new System.Drawing.Size(1589, 856);
            this._FactoryField.SplitterDistance = 320;
            this.ReadValue(this._FactoryField, 6);
            this._FactoryField.TabIndex = 38;
            this._FactoryField.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.AwakeStub);
            // 
            // _MerchantField
            // 
            this._MerchantField.AutoScroll = true;
            this._MerchantField.BackColor = System.Drawing.SystemColors.Control;
            this._MerchantField.Controls.Add(this._InstanceField);
            this._MerchantField.Controls.Add(this.m_CandidateSystem);
            this._MerchantField.Controls.Add(this._ClientField);
            this._MerchantField.Controls.Add(this.m_StrategySystem);
            this._MerchantField.Controls.Add(this.m_ManagerField);
            this._MerchantField.Controls.Add(this.poolSystem);
            this._MerchantField.Controls.Add(this.m_RuleField);
            this._MerchantField.Controls.Add(this.customerSystem);
            this._MerchantField.Controls.Add(this._ProcSystem);
            this._MerchantField.Controls.Add(this.annotationField);
            this._MerchantField.Controls.Add(this._ConfigurationSystem);
            this._MerchantField.Controls.Add(this._ParamsField);
            this._MerchantField.Controls.Add(this._ServerSystem);
            this._MerchantField.Controls.Add(this.m_SetterField);
            this._MerchantField.Controls.Add(this._IteratorSystem);
            this._MerchantField.Controls.Add(this.globalTag);
            this._MerchantField.Controls.Add(this.m_RulesTag);
            this._MerchantField.Controls.Add(this._ServiceField);
            this._MerchantField.Controls.Add(this.m_GetterSystem);
            this._MerchantField.Controls.Add(this.m_ClassField);
            this._MerchantField.Controls.Add(this.m_StubSystem);
            this._MerchantField.Controls.Add(this.observerField);
            this._MerchantField.Controls.Add(this._TokenSystem);
            this._MerchantField.Controls.Add(this.connectionSystem);
            this._MerchantField.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MerchantField.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._MerchantField.Location = new System.Drawing.Point(0, 0);
            this._MerchantField.Margin = new System.Windows.Forms.Padding(0);
            this._MerchantField.Name = "flowLayoutPanel1";
            this._MerchantField.Padding = new System.Windows.Forms.Padding(15);
            this._MerchantField.Size = new System.Drawing.Size(320, 856);
            this._MerchantField.TabIndex = 0;
            this._MerchantField.WrapContents = false;
            this._MerchantField.SizeChanged += new System.EventHandler(this.InstantiateDescriptor);
            // 
            // _InstanceField
            // 
            this._InstanceField.AutoSize = true;
            this._InstanceField.Location = new System.Drawing.Point(18, 15);
            this._InstanceField.Name = "lblTitle";
            this._InstanceField.Size = new System.Drawing.Size(39, 14);
            this._InstanceField.TabIndex = 0;
            this._InstanceField.Text = "Title: ";
            // 
            // m_CandidateSystem
            // 
            this.m_CandidateSystem.Controls.Add(this.testsField);
            this.m_CandidateSystem.Controls.Add(this._InitializerSystem);
            this.m_CandidateSystem.Location = new System.Drawing.Point(18, 35);
            this.m_CandidateSystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_CandidateSystem.Name = "panelTitle";
            this.m_CandidateSystem.Size = new System.Drawing.Size(284, 23);
            this.m_CandidateSystem.TabIndex = 26;
            // 
            // testsField
            // 
            this.testsField.FormattingEnabled = true;
            this.testsField.Location = new System.Drawing.Point(0, 0);
            this.testsField.Margin = new System.Windows.Forms.Padding(0);
            this.testsField.Name = "cbTitle";
            this.testsField.Size = new System.Drawing.Size(140, 22);
            this.testsField.TabIndex = 1;
            // 
            // _ClientField
            // 
            this._ClientField.AutoSize = true;
            this._ClientField.Location = new System.Drawing.Point(18, 67);
            this._ClientField.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this._ClientField.Name = "lblArtist";
            this._ClientField.Size = new System.Drawing.Size(44, 14);
            this._ClientField.TabIndex = 2;
            this._ClientField.Text = "Artist: ";
            // 
            // m_StrategySystem
            // 
            this.m_StrategySystem.Controls.Add(this.publisherField);
            this.m_StrategySystem.Controls.Add(this.m_FilterSystem);
            this.m_StrategySystem.Location = new System.Drawing.Point(18, 87);
            this.m_StrategySystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_StrategySystem.Name = "panelArtist";
            this.m_StrategySystem.Size = new System.Drawing.Size(284, 23);
            this.m_StrategySystem.TabIndex = 27;
            // 
            // publisherField
            // 
            this.publisherField.FormattingEnabled = true;
            this.publisherField.Location = new System.Drawing.Point(0, 0);
            this.publisherField.Margin = new System.Windows.Forms.Padding(0);
            this.publisherField.Name = "cbArtist";
            this.publisherField.Size = new System.Drawing.Size(140, 22);
            this.publisherField.TabIndex = 3;
            // 
            // m_ManagerField
            // 
            this.m_ManagerField.AutoSize = true;
            this.m_ManagerField.Location = new System.Drawing.Point(18, 119);
            this.m_ManagerField.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.m_ManagerField.Name = "lblAlbum";
            this.m_ManagerField.Size = new System.Drawing.Size(49, 14);
            this.m_ManagerField.TabIndex = 4;
            this.m_ManagerField.Text = "Album: ";
            // 
            // poolSystem
            // 
            this.poolSystem.Controls.Add(this.configField);
            this.poolSystem.Controls.Add(this.m_PrototypeSystem);
            this.poolSystem.Location = new System.Drawing.Point(18, 139);
            this.poolSystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.poolSystem.Name = "panelAlbum";
            this.poolSystem.Size = new System.Drawing.Size(284, 23);
            this.poolSystem.TabIndex = 28;
            // 
            // configField
            // 
            this.configField.FormattingEnabled = true;
            this.configField.Location = new System.Drawing.Point(0, 0);
            this.configField.Margin = new System.Windows.Forms.Padding(0);
            this.configField.Name = "cbAlbum";
            this.configField.Size = new System.Drawing.Size(140, 22);
            this.configField.TabIndex = 5;
            // 
            // m_RuleField
            // 
            this.m_RuleField.AutoSize = true;
            this.m_RuleField.Location = new System.Drawing.Point(18, 171);
            this.m_RuleField.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.m_RuleField.Name = "lblYear";
            this.m_RuleField.Size = new System.Drawing.Size(40, 14);
            this.m_RuleField.TabIndex = 6;
            this.m_RuleField.Text = "Year: ";
            // 
            // customerSystem
            // 
            this.customerSystem.Controls.Add(this.itemField);
            this.customerSystem.Controls.Add(this.m_TaskSystem);
            this.customerSystem.Location = new System.Drawing.Point(18, 191);
            this.customerSystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.customerSystem.Name = "panelYear";
            this.customerSystem.Size = new System.Drawing.Size(284, 23);
            this.customerSystem.TabIndex = 29;
            // 
            // itemField
            // 
            this.itemField.FormattingEnabled = true;
            this.itemField.Location = new System.Drawing.Point(0, 0);
            this.itemField.Margin = new System.Windows.Forms.Padding(0);
            this.itemField.Name = "cbYear";
            this.itemField.Size = new System.Drawing.Size(140, 22);
            this.itemField.TabIndex = 7;
            // 
            // _ProcSystem
            // 
            this._ProcSystem.Controls.Add(this.m_QueueTag);
            this._ProcSystem.Controls.Add(this.m_TagTag);
            this._ProcSystem.Location = new System.Drawing.Point(18, 223);
            this._ProcSystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this._ProcSystem.Name = "panelTrackDisc";
            this._ProcSystem.Size = new System.Drawing.Size(284, 42);
            this._ProcSystem.TabIndex = 30;
            // 
            // m_QueueTag
            // 
            this.m_QueueTag.Controls.Add(this.tokenTag);
            this.m_QueueTag.Controls.Add(this.objectTag);
            this.m_QueueTag.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.m_QueueTag.Location = new System.Drawing.Point(0, 0);
            this.m_QueueTag.Margin = new System.Windows.Forms.Padding(0);
            this.m_QueueTag.Name = "panelTrack1";
            this.m_QueueTag.Size = new System.Drawing.Size(142, 43);
            this.m_QueueTag.TabIndex = 40;
            // 
            // tokenTag
            // 
            this.tokenTag.AutoSize = true;
            this.tokenTag.Location = new System.Drawing.Point(0, 0);
            this.tokenTag.Margin = new System.Windows.Forms.Padding(0);
            this.tokenTag.Name = "lblTrack";
            this.tokenTag.Size = new System.Drawing.Size(45, 14);
            this.tokenTag.TabIndex = 31;
            this.tokenTag.Text = "Track: ";
            // 
            // objectTag
            // 
            this.objectTag.Controls.Add(this._FieldTag);
            this.objectTag.Controls.Add(this._SystemTag);
            this.objectTag.Location = new System.Drawing.Point(0, 20);
            this.objectTag.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.objectTag.Name = "panelTrack";
            this.objectTag.Size = new System.Drawing.Size(142, 23);
            this.objectTag.TabIndex = 32;
            // 
            // _FieldTag
            // 
            this._FieldTag.FormattingEnabled = true;
            this._FieldTag.Location = new System.Drawing.Point(0, 0);
            this._FieldTag.Margin = new System.Windows.Forms.Padding(0);
            this._FieldTag.Name = "cbTrack";
            this._FieldTag.Size = new System.Drawing.Size(127, 22);
            this._FieldTag.TabIndex = 9;
            // 
            // m_TagTag
            // 
            this.m_TagTag.Controls.Add(this.m_MapperTag);
            this.m_TagTag.Controls.Add(this.descriptorTag);
            this.m_TagTag.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.m_TagTag.Location = new System.Drawing.Point(142, 0);
            this.m_TagTag.Margin = new System.Windows.Forms.Padding(0);
            this.m_TagTag.Name = "panelDisc1";
            this.m_TagTag.Size = new System.Drawing.Size(142, 43);
            this.m_TagTag.TabIndex = 41;
            // 
            // m_MapperTag
            // 
            this.m_MapperTag.AutoSize = true;
            this.m_MapperTag.Location = new System.Drawing.Point(0, 0);
            this.m_MapperTag.Margin = new System.Windows.Forms.Padding(0);
            this.m_MapperTag.Name = "lblDisc";
            this.m_MapperTag.Size = new System.Drawing.Size(36, 14);
            this.m_MapperTag.TabIndex = 32;
            this.m_MapperTag.Text = "Disc: ";
            // 
            // descriptorTag
            // 
            this.descriptorTag.Controls.Add(this.interceptorTag);
            this.descriptorTag.Controls.Add(this._StubTag);
            this.descriptorTag.Location = new System.Drawing.Point(0, 20);
            this.descriptorTag.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.descriptorTag.Name = "panelDisc";
            this.descriptorTag.Size = new System.Drawing.Size(142, 23);
            this.descriptorTag.TabIndex = 33;
            // 
            // interceptorTag
            // 
            this.interceptorTag.FormattingEnabled = true;
            this.interceptorTag.Location = new System.Drawing.Point(0, 0);
            this.interceptorTag.Margin = new System.Windows.Forms.Padding(0);
            this.interceptorTag.Name = "cbDisc";
            this.interceptorTag.Size = new System.Drawing.Size(127, 22);
            this.interceptorTag.TabIndex = 11;
            // 
            // annotationField
            // 
            this.annotationField.AutoSize = true;
            this.annotationField.Location = new System.Drawing.Point(18, 274);
            this.annotationField.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.annotationField.Name = "lblGenre";
            this.annotationField.Size = new System.Drawing.Size(48, 14);
            this.annotationField.TabIndex = 12;
            this.annotationField.Text = "Genre: ";
            // 
            // _ConfigurationSystem
            // 
            this._ConfigurationSystem.Controls.Add(this.m_PropertyField);
            this._ConfigurationSystem.Controls.Add(this.structSystem);
            this._ConfigurationSystem.Location = new System.Drawing.Point(18, 294);
            this._ConfigurationSystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this._ConfigurationSystem.Name = "panelGenre";
            this._ConfigurationSystem.Size = new System.Drawing.Size(284, 23);
            this._ConfigurationSystem.TabIndex = 32;
            // 
            // m_PropertyField
            // 
            this.m_PropertyField.FormattingEnabled = true;
            this.m_PropertyField.Location = new System.Drawing.Point(0, 0);
            this.m_PropertyField.Margin = new System.Windows.Forms.Padding(0);
            this.m_PropertyField.Name = "cbGenre";
            this.m_PropertyField.Size = new System.Drawing.Size(140, 22);
            this.m_PropertyField.TabIndex = 13;
            // 
            // _ParamsField
            // 
            this._ParamsField.AutoSize = true;
            this._ParamsField.Location = new System.Drawing.Point(18, 326);
            this._ParamsField.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this._ParamsField.Name = "lblAlbumartist";
            this._ParamsField.Size = new System.Drawing.Size(76, 14);
            this._ParamsField.TabIndex = 14;
            this._ParamsField.Text = "Albumartist: ";
            // 
            // _ServerSystem
            // 
            this._ServerSystem.Controls.Add(this.valueField);
            this._ServerSystem.Controls.Add(this._ExceptionSystem);
            this._ServerSystem.Location = new System.Drawing.Point(18, 346);
            this._ServerSystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this._ServerSystem.Name = "panelAlbumartist";
            this._ServerSystem.Size = new System.Drawing.Size(284, 23);
            this._ServerSystem.TabIndex = 33;
            // 
            // valueField
            // 
            this.valueField.FormattingEnabled = true;
            this.valueField.Location = new System.Drawing.Point(0, 0);
            this.valueField.Margin = new System.Windows.Forms.Padding(0);
            this.valueField.Name = "cbAlbumartist";
            this.valueField.Size = new System.Drawing.Size(140, 22);
            this.valueField.TabIndex = 15;
            // 
            // m_SetterField
            // 
            this.m_SetterField.AutoSize = true;
            this.m_SetterField.Location = new System.Drawing.Point(18, 378);
            this.m_SetterField.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.m_SetterField.Name = "lblComposer";
            this.m_SetterField.Size = new System.Drawing.Size(69, 14);
            this.m_SetterField.TabIndex = 16;
            this.m_SetterField.Text = "Composer: ";
            // 
            // _IteratorSystem
            // 
            this._IteratorSystem.Controls.Add(this.m_BroadcasterField);
            this._IteratorSystem.Controls.Add(this.threadSystem);
            this._IteratorSystem.Location = new System.Drawing.Point(18, 398);
            this._IteratorSystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this._IteratorSystem.Name = "panelComposer";
            this._IteratorSystem.Size = new System.Drawing.Size(284, 23);
            this._IteratorSystem.TabIndex = 34;
            // 
            // m_BroadcasterField
            // 
            this.m_BroadcasterField.FormattingEnabled = true;
            this.m_BroadcasterField.Location = new System.Drawing.Point(0, 0);
            this.m_BroadcasterField.Margin = new System.Windows.Forms.Padding(0);
            this.m_BroadcasterField.Name = "cbComposer";
            this.m_BroadcasterField.Size = new System.Drawing.Size(140, 22);
            this.m_BroadcasterField.TabIndex = 17;
            // 
            // globalTag
            // 
            this.globalTag.AutoSize = true;
            this.globalTag.Location = new System.Drawing.Point(18, 430);
            this.globalTag.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.globalTag.Name = "lblLyricist";
            this.globalTag.Size = new System.Drawing.Size(51, 14);
            this.globalTag.TabIndex = 39;
            this.globalTag.Text = "Lyricist: ";
            // 
            // m_RulesTag
            // 
            this.m_RulesTag.Controls.Add(this._RegistryTag);
            this.m_RulesTag.Controls.Add(this.containerTag);
            this.m_RulesTag.Location = new System.Drawing.Point(18, 450);
            this.m_RulesTag.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_RulesTag.Name = "panelLyricist";
            this.m_RulesTag.Size = new System.Drawing.Size(284, 23);
            this.m_RulesTag.TabIndex = 35;
            // 
            // _RegistryTag
            // 
            this._RegistryTag.FormattingEnabled = true;
            this._RegistryTag.Location = new System.Drawing.Point(0, 0);
            this._RegistryTag.Margin = new System.Windows.Forms.Padding(0);
            this._RegistryTag.Name = "cbLyricist";
            this._RegistryTag.Size = new System.Drawing.Size(140, 22);
            this._RegistryTag.TabIndex = 19;
            // 
            // _ServiceField
            // 
            this._ServiceField.AutoSize = true;
            this._ServiceField.Location = new System.Drawing.Point(18, 482);
            this._ServiceField.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this._ServiceField.Name = "lblComment";
            this._ServiceField.Size = new System.Drawing.Size(68, 14);
            this._ServiceField.TabIndex = 18;
            this._ServiceField.Text = "Comment: ";
            // 
            // m_GetterSystem
            // 
            this.m_GetterSystem.Controls.Add(this._AdvisorField);
            this.m_GetterSystem.Controls.Add(this.resolverSystem);
            this.m_GetterSystem.Location = new System.Drawing.Point(18, 502);
            this.m_GetterSystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_GetterSystem.Name = "panelComment";
            this.m_GetterSystem.Size = new System.Drawing.Size(284, 23);
            this.m_GetterSystem.TabIndex = 36;
            // 
            // _AdvisorField
            // 
            this._AdvisorField.FormattingEnabled = true;
            this._AdvisorField.Location = new System.Drawing.Point(0, 0);
            this._AdvisorField.Margin = new System.Windows.Forms.Padding(0);
            this._AdvisorField.Name = "cbComment";
            this._AdvisorField.Size = new System.Drawing.Size(140, 22);
            this._AdvisorField.TabIndex = 21;
            // 
            // m_ClassField
            // 
            this.m_ClassField.AutoSize = true;
            this.m_ClassField.Location = new System.Drawing.Point(18, 534);
            this.m_ClassField.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.m_ClassField.Name = "lblLyric";
            this.m_ClassField.Size = new System.Drawing.Size(39, 14);
            this.m_ClassField.TabIndex = 21;
            this.m_ClassField.Text = "Lyric: ";
            // 
            // m_StubSystem
            // 
            this.m_StubSystem.Controls.Add(this.m_IdentifierField);
            this.m_StubSystem.Controls.Add(this.m_GlobalSystem);
            this.m_StubSystem.Controls.Add(this.m_WatcherSystem);
            this.m_StubSystem.Location = new System.Drawing.Point(18, 554);
            this.m_StubSystem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_StubSystem.Name = "panelLyric";
            this.m_StubSystem.Size = new System.Drawing.Size(284, 23);
            this.m_StubSystem.TabIndex = 37;
            // 
            // m_IdentifierField
            // 
            this.m_IdentifierField.FormattingEnabled = true;
            this.m_IdentifierField.Location = new System.Drawing.Point(0, 0);
            this.m_IdentifierField.Margin = new System.Windows.Forms.Padding(0);
            this.m_IdentifierField.Name = "cbLyric";
            this.m_IdentifierField.Size = new System.Drawing.Size(140, 22);
            this.m_IdentifierField.TabIndex = 23;
            // 
            // observerField
            // 
            this.observerField.BackColor = this.PopValue();
            this.observerField.Controls.Add(this.m_ReaderField);
            this.observerField.Controls.Add(this.m_IndexerField);
            this.observerField.Location = new System.Drawing.Point(18, 595);
            this.observerField.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.observerField.Name = "panelPicture";
            this.observerField.Size = new System.Drawing.Size(284, 163);
            this.observerField.TabIndex = 37;
            // 
            // m_ReaderField
            // 
            this.m_ReaderField.BackColor = System.Drawing.SystemColors.Window;
            this.m_ReaderField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_ReaderField.Location = new System.Drawing.Point(0, 0);
            this.m_ReaderField.Margin = new System.Windows.Forms.Padding(0);
            this.m_ReaderField.Name = "picBoxPicture";
            this.m_ReaderField.Size = new System.Drawing.Size(163, 163);
            this.m_ReaderField.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_ReaderField.TabIndex = 24;
            this.m_ReaderField.TabStop = false;
            this.m_ReaderField.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OrderInterceptor);
            // 
            // m_IndexerField
            // 
            this.m_IndexerField.Controls.Add(this._ExpressionField);
            this.m_IndexerField.Controls.Add(this._MethodField);
            this.m_IndexerField.Controls.Add(this.procField);
            this.m_IndexerField.Controls.Add(this.queueSystem);
            this.m_IndexerField.Controls.Add(this.roleSystem);
            this.m_IndexerField.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_IndexerField.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.m_IndexerField.Location = new System.Drawing.Point(163, 0);
            this.m_IndexerField.Margin = new System.Windows.Forms.Padding(0);
            this.m_IndexerField.Name = "flowLayoutPanel2";
            this.m_IndexerField.Padding = new System.Windows.Forms.Padding(3);
            this.m_IndexerField.Size = new System.Drawing.Size(121, 163);
            this.m_IndexerField.TabIndex = 21;
            this.m_IndexerField.WrapContents = false;
            this.CollectValue(this.m_IndexerField, new System.EventHandler(this.QueryDescriptor));
            // 
            // _ExpressionField
            // 
            this.m_IndexerField.SetFlowBreak(this._ExpressionField, true);
            this._ExpressionField.Location = new System.Drawing.Point(6, 3);
            this._ExpressionField.Name = "lblPicMimeType";
            this._ExpressionField.Size = new System.Drawing.Size(115, 20);
            this._ExpressionField.TabIndex = 0;
            this._ExpressionField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _MethodField
            // 
            this.m_IndexerField.SetFlowBreak(this._MethodField, true);
            this._MethodField.Location = new System.Drawing.Point(6, 23);
            this._MethodField.Name = "lblPicRatio";
            this._MethodField.Size = new System.Drawing.Size(115, 20);
            this._MethodField.TabIndex = 1;
            this._MethodField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // procField
            // 
            this.m_IndexerField.SetFlowBreak(this.procField, true);
            this.procField.Location = new System.Drawing.Point(6, 43);
            this.procField.Name = "lblPicSize";
            this.procField.Size = new System.Drawing.Size(115, 20);
            this.procField.TabIndex = 2;
            this.procField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // queueSystem
            // 
            this.m_IndexerField.SetFlowBreak(this.queueSystem, true);
            this.queueSystem.Location = new System.Drawing.Point(6, 63);
            this.queueSystem.Name = "lblPicType";
            this.queueSystem.Size = new System.Drawing.Size(115, 20);
            this.queueSystem.TabIndex = 3;
            this.queueSystem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _TokenSystem
            // 
            this._TokenSystem.AutoSize = true;
            this._TokenSystem.Controls.Add(this.objectSystem);
            this._TokenSystem.Controls.Add(this._FieldSystem);
            this._TokenSystem.Controls.Add(this.m_SystemSystem);
            this._TokenSystem.Location = new System.Drawing.Point(18, 764);
            this._TokenSystem.Name = "flowLayoutPanel3";
            this._TokenSystem.Size = new System.Drawing.Size(168, 29);
            this._TokenSystem.TabIndex = 24;
            this._TokenSystem.Visible = false;
            // 
            // objectSystem
            // 
            this.objectSystem.Location = new System.Drawing.Point(3, 3);
            this.objectSystem.Name = "btnPrePic";
            this.objectSystem.Size = new System.Drawing.Size(30, 23);
            this.objectSystem.TabIndex = 0;
            this.objectSystem.Text = "<";
            this.objectSystem.UseVisualStyleBackColor = true;
            this.objectSystem.Click += new System.EventHandler(this.PreviousPictureClick);
            // 
            // _FieldSystem
            // 
            this._FieldSystem.Location = new System.Drawing.Point(39, 3);
            this._FieldSystem.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._FieldSystem.Name = "lblPicIdx";
            this._FieldSystem.Size = new System.Drawing.Size(90, 23);
            this._FieldSystem.TabIndex = 1;
            this._FieldSystem.Text = "1/1";
            this._FieldSystem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_SystemSystem
            // 
            this.m_SystemSystem.Location = new System.Drawing.Point(135, 3);
            this.m_SystemSystem.Name = "btnNextPic";
            this.m_SystemSystem.Size = new System.Drawing.Size(30, 23);
            this.m_SystemSystem.TabIndex = 2;
            this.m_SystemSystem.Text = ">";
            this.m_SystemSystem.UseVisualStyleBackColor = true;
            this.m_SystemSystem.Click += new System.EventHandler(this.NextPictureClick);
            // 
            // connectionSystem
            // 
            this.connectionSystem.Location = new System.Drawing.Point(15, 796);
            this.connectionSystem.Margin = new System.Windows.Forms.Padding(0);
            this.connectionSystem.Name = "panelDummy";
            this.connectionSystem.Size = new System.Drawing.Size(143, 20);
            this.connectionSystem.TabIndex = 38;
            // 
            // _ConsumerSystem
            // 
            this._ConsumerSystem.AllowDrop = true;
            this._ConsumerSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogoutValue(this._ConsumerSystem, true);
            this._ConsumerSystem.HideSelection = false;
            this._ConsumerSystem.LabelEdit = true;
            this._ConsumerSystem.Location = new System.Drawing.Point(0, 0);
            this._ConsumerSystem.Margin = new System.Windows.Forms.Padding(0);
            this._ConsumerSystem.Name = "listView1";
            this._ConsumerSystem.Size = new System.Drawing.Size(1263, 806);
            this._ConsumerSystem.TabIndex = 31;
            this._ConsumerSystem.UseCompatibleStateImageBehavior = false;
            this._ConsumerSystem.View = System.Windows.Forms.View.Details;
            this.RunValue(this._ConsumerSystem, new System.Windows.Forms.ColumnClickEventHandler(this.ConnectInterceptor));
            this._ConsumerSystem.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.RemoveStub);
            this._ConsumerSystem.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.CustomizeStub);
            this._ConsumerSystem.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListInterceptor);
            this._ConsumerSystem.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ListItemSelectionChanged);
            this._ConsumerSystem.DragDrop += new System.Windows.Forms.DragEventHandler(this.ViewInterceptor);
            this._ConsumerSystem.DragEnter += new System.Windows.Forms.DragEventHandler(this.AwakeInterceptor);
            this._ConsumerSystem.DragLeave += new System.EventHandler(this.VerifyInterceptor);
            this._ConsumerSystem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InterruptInterceptor);
            // 
            // listenerTag
            // 
            this.listenerTag.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ComparatorTag,
            this.m_AccountTag,
            this.infoTag});
            this.listenerTag.Location = new System.Drawing.Point(0, 806);
            this.listenerTag.Name = "statusStrip2";
            this.listenerTag.Size = new System.Drawing.Size(1263, 27);
            this.listenerTag.SizingGrip = false;
            this.listenerTag.TabIndex = 32;
            this.listenerTag.Text = "statusStrip2";
            this.listenerTag.SizeChanged += new System.EventHandler(this.CalcStub);
            // 
            // _ComparatorTag
            // 
            this._ComparatorTag.Name = "filterToolStripStatusLabel";
            this._ComparatorTag.Size = new System.Drawing.Size(39, 22);
            this._ComparatorTag.Text = "Filter:";
            // 
            // m_AccountTag
            // 
            this.m_AccountTag.AutoSize = false;
            this.m_AccountTag.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.m_AccountTag.Name = "filterToolStripTextBox";
            this.m_AccountTag.Size = new System.Drawing.Size(500, 21);
            this.m_AccountTag.TextChanged += new System.EventHandler(this.PublishStub);
            // 
            // infoTag
            // 
            this.infoTag.AutoSize = false;
            this.infoTag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.infoTag.Image = ((System.Drawing.Image)(resources.GetObject("filterToolStripDropDownButton.Image")));
            this.infoTag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.infoTag.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.infoTag.Name = "filterToolStripDropDownButton";
            this.infoTag.Size = new System.Drawing.Size(100, 21);
            // 
            // m_VisitorSystem
            // 
            this.m_VisitorSystem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_VisitorSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FacadeSystem,
            this.creatorSystem,
            this.adapterSystem});
            this.m_VisitorSystem.Location = new System.Drawing.Point(0, 833);
            this.m_VisitorSystem.Name = "statusStrip1";
            this.m_VisitorSystem.Size = new System.Drawing.Size(1263, 23);
            this.m_VisitorSystem.TabIndex = 1;
            this.m_VisitorSystem.Text = "statusStrip1";
            // 
            // _FacadeSystem
            // 
            this._FacadeSystem.AutoSize = false;
            this._FacadeSystem.Name = "seledFilesToolStripStatusLabel";
            this._FacadeSystem.Size = new System.Drawing.Size(190, 18);
            this._FacadeSystem.Text = "0 (00:00:00 0Byte) ";
            this._FacadeSystem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // creatorSystem
            // 
            this.creatorSystem.BackColor = System.Drawing.SystemColors.Control;
            this.creatorSystem.Name = "toolSeparator1";
            this.creatorSystem.Size = new System.Drawing.Size(6, 23);
            // 
            // adapterSystem
            // 
            this.adapterSystem.Name = "allFilesToolStripStatusLabel";
            this.adapterSystem.Size = new System.Drawing.Size(118, 18);
            this.adapterSystem.Text = "0 (00:00:00 0Byte) ";
            this.adapterSystem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StateFieldInstance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1589, 906);
            this.Controls.Add(this._FactoryField);
            this.Controls.Add(this.processField);
            this.Controls.Add(this.m_MappingField);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OrderValue(this, true);
            this.MainMenuStrip = this.m_MappingField;
            this.Name = "FormMain";
            this.Text = "Music Tag";
            this.SizeChanged += new System.EventHandler(this.InterruptStub);
            this.m_MappingField.ResumeLayout(false);
            this.m_MappingField.PerformLayout();
            this.processField.ResumeLayout(false);
            this.processField.PerformLayout();
            this.m_RulesSystem.ResumeLayout(false);
            this.issuerSystem.ResumeLayout(false);
            this.writerSystem.ResumeLayout(false);
            this.m_PrototypeTag.ResumeLayout(false);
            this._FactoryField.Panel1.ResumeLayout(false);
            this._FactoryField.Panel2.ResumeLayout(false);
            this._FactoryField.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FactoryField)).EndInit();
            this._FactoryField.ResumeLayout(false);
            this._MerchantField.ResumeLayout(false);
            this._MerchantField.PerformLayout();
            this.m_CandidateSystem.ResumeLayout(false);
            this.m_StrategySystem.ResumeLayout(false);
            this.poolSystem.ResumeLayout(false);
            this.customerSystem.ResumeLayout(false);
            this._ProcSystem.ResumeLayout(false);
            this.m_QueueTag.ResumeLayout(false);
            this.m_QueueTag.PerformLayout();
            this.objectTag.ResumeLayout(false);
            this.m_TagTag.ResumeLayout(false);
            this.m_TagTag.PerformLayout();
            this.descriptorTag.ResumeLayout(false);
            this._ConfigurationSystem.ResumeLayout(false);
            this._ServerSystem.ResumeLayout(false);
            this._IteratorSystem.ResumeLayout(false);
            this.m_RulesTag.ResumeLayout(false);
            this.m_GetterSystem.ResumeLayout(false);
            this.m_StubSystem.ResumeLayout(false);
            this.observerField.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_ReaderField)).EndInit();
            this.m_IndexerField.ResumeLayout(false);
            this.m_IndexerField.PerformLayout();
            this._TokenSystem.ResumeLayout(false);
            this.listenerTag.ResumeLayout(false);
            this.listenerTag.PerformLayout();
            this.m_VisitorSystem.ResumeLayout(false);
            this.m_VisitorSystem.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
