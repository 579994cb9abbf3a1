using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MusicTagWinApp.Structs
{
	internal partial class ComposerProductStruct : System.Windows.Forms.Form
	{
		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要修改
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void IncludeMerchant()
		{
			this.m_StubInterpreter = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComposerProductStruct));
			this.m_ProxyInterpreter = new System.Windows.Forms.MenuStrip();
			this._PageInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this._TaskContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._ValueInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_FieldContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.creatorInterpreter = new System.Windows.Forms.ToolStripSeparator();
			this.m_ConsumerInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this.policyContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._ExporterContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_RegContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_TokenizerAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this._ObjectAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.valAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ValueContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ParamInterpreter = new System.Windows.Forms.ToolStripSeparator();
			this._AttributeInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_QueueInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_RegInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this.decoratorContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.registryContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.configurationContainer = new System.Windows.Forms.ToolStripSeparator();
			this.m_TokenAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_FilterContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_SpecificationContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_RefContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._ProccesorContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_TokenizerContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.objectContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._ImporterContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.errorContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._ReponseContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.accountContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ObserverContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.composerContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._TestsContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_UtilsContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._InstanceContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ModelContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._RecordContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._RuleContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._IssuerContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_CandidateContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_MessageContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.collectionContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._AttrContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.connectionContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._MockContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ImporterAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this._PolicyAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this._RulesAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.mapperAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this._GetterAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.descriptorInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this._ExceptionInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this._DispatcherContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.merchantContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._IdentifierContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._ParamsContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_PrinterInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this.wrapperContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._RegistryAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this._ProccesorInterpreter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_IssuerInterpreter = new System.Windows.Forms.FlowLayoutPanel();
			this.candidateInterpreter = new System.Windows.Forms.Label();
			this._ParameterContainer = new System.Windows.Forms.FlowLayoutPanel();
			this.messageInterpreter = new System.Windows.Forms.ComboBox();
			this.m_SingletonContainer = new System.Windows.Forms.Button();
			this.collectionInterpreter = new System.Windows.Forms.Label();
			this.m_InterceptorContainer = new System.Windows.Forms.FlowLayoutPanel();
			this._AttrInterpreter = new System.Windows.Forms.ComboBox();
			this.m_CustomerContainer = new System.Windows.Forms.Button();
			this._ItemInterpreter = new System.Windows.Forms.Label();
			this.m_CodeContainer = new System.Windows.Forms.FlowLayoutPanel();
			this._StatusInterpreter = new System.Windows.Forms.ComboBox();
			this.m_DefinitionContainer = new System.Windows.Forms.Button();
			this._DicInterpreter = new System.Windows.Forms.Label();
			this.clientContainer = new System.Windows.Forms.FlowLayoutPanel();
			this._RepositoryInterpreter = new System.Windows.Forms.ComboBox();
			this.serializerContainer = new System.Windows.Forms.Button();
			this._ProductAdapter = new System.Windows.Forms.FlowLayoutPanel();
			this.interpreterAdapter = new System.Windows.Forms.FlowLayoutPanel();
			this._ContainerAdapter = new System.Windows.Forms.Label();
			this.m_AdapterAdapter = new System.Windows.Forms.FlowLayoutPanel();
			this.m_ResolverAdapter = new System.Windows.Forms.ComboBox();
			this.m_ParserAdapter = new System.Windows.Forms.Button();
			this.dispatcherAdapter = new System.Windows.Forms.FlowLayoutPanel();
			this._MerchantAdapter = new System.Windows.Forms.Label();
			this.identifierAdapter = new System.Windows.Forms.FlowLayoutPanel();
			this._ParamsAdapter = new System.Windows.Forms.ComboBox();
			this.algoAdapter = new System.Windows.Forms.Button();
			this._IndexerInterpreter = new System.Windows.Forms.Label();
			this.m_PredicateContainer = new System.Windows.Forms.FlowLayoutPanel();
			this.annotationInterpreter = new System.Windows.Forms.ComboBox();
			this._InitializerContainer = new System.Windows.Forms.Button();
			this.expressionInterpreter = new System.Windows.Forms.Label();
			this._RoleContainer = new System.Windows.Forms.FlowLayoutPanel();
			this.connectionInterpreter = new System.Windows.Forms.ComboBox();
			this.propertyContainer = new System.Windows.Forms.Button();
			this.m_BaseInterpreter = new System.Windows.Forms.Label();
			this.m_WriterContainer = new System.Windows.Forms.FlowLayoutPanel();
			this.m_ModelInterpreter = new System.Windows.Forms.ComboBox();
			this.strategyContainer = new System.Windows.Forms.Button();
			this.m_SystemAdapter = new System.Windows.Forms.Label();
			this.databaseAdapter = new System.Windows.Forms.FlowLayoutPanel();
			this._InfoAdapter = new System.Windows.Forms.ComboBox();
			this.m_AuthenticationAdapter = new System.Windows.Forms.Button();
			this.classInterpreter = new System.Windows.Forms.Label();
			this.helperContainer = new System.Windows.Forms.FlowLayoutPanel();
			this.tagInterpreter = new System.Windows.Forms.ComboBox();
			this._RequestContainer = new System.Windows.Forms.Button();
			this._SchemaInterpreter = new System.Windows.Forms.Label();
			this.m_AlgoContainer = new System.Windows.Forms.FlowLayoutPanel();
			this.m_MockInterpreter = new System.Windows.Forms.ComboBox();
			this._SystemContainer = new System.Windows.Forms.Button();
			this.m_ProcessContainer = new System.Windows.Forms.Button();
			this.wrapperInterpreter = new System.Windows.Forms.FlowLayoutPanel();
			this.iteratorInterpreter = new System.Windows.Forms.PictureBox();
			this._ProcInterpreter = new System.Windows.Forms.FlowLayoutPanel();
			this.tokenContainer = new System.Windows.Forms.Label();
			this._ServiceContainer = new System.Windows.Forms.Label();
			this.productContainer = new System.Windows.Forms.Label();
			this._InterpreterContainer = new System.Windows.Forms.Label();
			this.m_ThreadContainer = new System.Windows.Forms.CheckBox();
			this.containerContainer = new System.Windows.Forms.FlowLayoutPanel();
			this._AdapterContainer = new System.Windows.Forms.Button();
			this.resolverContainer = new System.Windows.Forms.Label();
			this._ParserContainer = new System.Windows.Forms.Button();
			this.stateContainer = new System.Windows.Forms.Panel();
			this.queueContainer = new MusicTagWinApp.Watchers.Tests();
			this.poolContainer = new System.Windows.Forms.ContextMenuStrip(this.m_StubInterpreter);
			this.m_ConfigContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._SetterContainer = new System.Windows.Forms.ContextMenuStrip(this.m_StubInterpreter);
			this.m_BridgeContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ProducerContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.pageContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.descriptorContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.procContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_StructContainer = new System.Windows.Forms.ToolStripSeparator();
			this.m_StubContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._ListenerContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._VisitorContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.methodContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.proxyContainer = new System.Windows.Forms.Timer(this.m_StubInterpreter);
			this.iteratorContainer = new System.Windows.Forms.Timer(this.m_StubInterpreter);
			this.decoratorAdapter = new System.Windows.Forms.Timer(this.m_StubInterpreter);
			this._MappingAdapter = new System.Windows.Forms.Timer(this.m_StubInterpreter);
			this.configurationAdapter = new System.Windows.Forms.Timer(this.m_StubInterpreter);
			this._CodeAdapter = new System.Windows.Forms.NotifyIcon(this.m_StubInterpreter);
			this.m_DefinitionAdapter = new System.Windows.Forms.ContextMenuStrip(this.m_StubInterpreter);
			this.m_ClientAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.methodInterpreter = new System.Windows.Forms.ToolStrip();
			this.workerContainer = new System.Windows.Forms.ToolStripButton();
			this.m_ReaderInterpreter = new System.Windows.Forms.ToolStripButton();
			this.contextContainer = new System.Windows.Forms.ToolStripButton();
			this._ServerContainer = new System.Windows.Forms.ToolStripSeparator();
			this._InstanceInterpreter = new System.Windows.Forms.ToolStripButton();
			this.m_RulesContainer = new System.Windows.Forms.ToolStripButton();
			this.serviceAdapter = new System.Windows.Forms.ToolStripButton();
			this.m_TagContainer = new System.Windows.Forms.ToolStripButton();
			this._PrototypeContainer = new System.Windows.Forms.ToolStripButton();
			this.specificationAdapter = new System.Windows.Forms.ToolStripDropDownButton();
			this.m_EventAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this._ExporterAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ReaderContainer = new System.Windows.Forms.ToolStripButton();
			this._RecordInterpreter = new System.Windows.Forms.ToolStripSeparator();
			this.m_MappingContainer = new System.Windows.Forms.ToolStripButton();
			this._EventContainer = new System.Windows.Forms.ToolStripButton();
			this.valContainer = new System.Windows.Forms.ToolStripSeparator();
			this._ComparatorContainer = new System.Windows.Forms.ToolStripButton();
			this.callbackContainer = new System.Windows.Forms.ToolStripSeparator();
			this.m_ManagerContainer = new System.Windows.Forms.ToolStripSplitButton();
			this.m_WatcherContainer = new System.Windows.Forms.ToolStripSplitButton();
			this._InvocationContainer = new System.Windows.Forms.ToolStripSplitButton();
			this.m_ItemContainer = new System.Windows.Forms.ToolStripSeparator();
			this._ClassContainer = new System.Windows.Forms.ToolStripButton();
			this.statusContainer = new System.Windows.Forms.ToolStripSplitButton();
			this.dicContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_RepositoryContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_IndexerContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._AnnotationContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ExpressionContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.baseContainer = new System.Windows.Forms.ToolStripButton();
			this._ComparatorAdapter = new System.Windows.Forms.ToolStripDropDownButton();
			this.m_ParameterAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.singletonAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_InterceptorAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_CustomerAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this._SchemaContainer = new System.Windows.Forms.ToolStripButton();
			this.templateContainer = new System.Windows.Forms.ToolStripSeparator();
			this.m_FacadeContainer = new System.Windows.Forms.ToolStripButton();
			this.stateInterpreter = new System.Windows.Forms.OpenFileDialog();
			this._DatabaseContainer = new System.Windows.Forms.ContextMenuStrip(this.m_StubInterpreter);
			this.m_InfoContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.advisorContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_GlobalContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._ExceptionContainer = new System.Windows.Forms.ToolStripMenuItem();
			this._SerializerAdapter = new System.Windows.Forms.ToolStripMenuItem();
			this.m_AuthenticationContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.printerContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.broadcasterContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.mapperContainer = new System.Windows.Forms.ToolStripSeparator();
			this.getterContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.m_RuleInterpreter = new MusicTag.Producers.ExporterOrderProducer();
			this._BroadcasterAdapter = new System.Windows.Forms.StatusStrip();
			this.factoryAdapter = new System.Windows.Forms.ToolStripStatusLabel();
			this.m_AdvisorAdapter = new System.Windows.Forms.ToolStripTextBox();
			this.globalAdapter = new System.Windows.Forms.ToolStripDropDownButton();
			this._CreatorContainer = new System.Windows.Forms.StatusStrip();
			this.consumerContainer = new System.Windows.Forms.ToolStripStatusLabel();
			this.attributeContainer = new System.Windows.Forms.ToolStripSeparator();
			this.paramContainer = new System.Windows.Forms.ToolStripStatusLabel();
			this.m_FactoryContainer = new System.Windows.Forms.SaveFileDialog();
			this.publisherContainer = new System.Windows.Forms.ToolTip(this.m_StubInterpreter);
			this.m_ProxyInterpreter.SuspendLayout();
			this.methodInterpreter.SuspendLayout();
			this._DatabaseContainer.SuspendLayout();
			this.poolContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_RuleInterpreter)).BeginInit();
			this.m_RuleInterpreter.Panel1.SuspendLayout();
			this.m_RuleInterpreter.Panel2.SuspendLayout();
			this.m_RuleInterpreter.SuspendLayout();
			this.m_IssuerInterpreter.SuspendLayout();
			this._ParameterContainer.SuspendLayout();
			this.m_InterceptorContainer.SuspendLayout();
			this.m_CodeContainer.SuspendLayout();
			this.clientContainer.SuspendLayout();
			this._ProductAdapter.SuspendLayout();
			this.interpreterAdapter.SuspendLayout();
			this.m_AdapterAdapter.SuspendLayout();
			this.dispatcherAdapter.SuspendLayout();
			this.identifierAdapter.SuspendLayout();
			this.m_PredicateContainer.SuspendLayout();
			this._RoleContainer.SuspendLayout();
			this.m_WriterContainer.SuspendLayout();
			this.databaseAdapter.SuspendLayout();
			this.helperContainer.SuspendLayout();
			this.m_AlgoContainer.SuspendLayout();
			this.wrapperInterpreter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iteratorInterpreter)).BeginInit();
			this._ProcInterpreter.SuspendLayout();
			this.containerContainer.SuspendLayout();
			this._SetterContainer.SuspendLayout();
			this.m_DefinitionAdapter.SuspendLayout();
			this._BroadcasterAdapter.SuspendLayout();
			this._CreatorContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_ProxyInterpreter
			// 
			this.m_ProxyInterpreter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PageInterpreter,
            this.m_QueueInterpreter,
            this.m_TokenizerContainer,
            this.errorContainer,
            this._InstanceContainer,
            this.descriptorInterpreter,
            this._DispatcherContainer,
            this.m_PrinterInterpreter});
			this.m_ProxyInterpreter.Location = new System.Drawing.Point(0, 0);
			this.m_ProxyInterpreter.Name = "menuStrip1";
			this.m_ProxyInterpreter.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
			this.m_ProxyInterpreter.Size = new System.Drawing.Size(1589, 25);
			this.m_ProxyInterpreter.TabIndex = 1;
			this.m_ProxyInterpreter.Text = "menuStrip1";
			// 
			// _PageInterpreter
			// 
			this._PageInterpreter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._TaskContainer,
            this._ValueInterpreter,
            this.m_FieldContainer,
            this.creatorInterpreter,
            this.m_ConsumerInterpreter,
            this.policyContainer,
            this._ExporterContainer,
            this.m_RegContainer,
            this.m_TokenizerAdapter,
            this.m_ValueContainer,
            this.m_ParamInterpreter,
            this._AttributeInterpreter});
			this._PageInterpreter.Name = "fileToolStripMenuItem";
			this._PageInterpreter.ShortcutKeyDisplayString = "";
			this._PageInterpreter.Size = new System.Drawing.Size(39, 21);
			this._PageInterpreter.Text = "&File";
			// 
			// _TaskContainer
			// 
			this._TaskContainer.Image = global::MusicTagWinApp.Properties.Resources.chgDirToolStripMenuItem_Image;
			this._TaskContainer.Name = "chgDirToolStripMenuItem";
			this._TaskContainer.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this._TaskContainer.Size = new System.Drawing.Size(222, 22);
			this._TaskContainer.Text = "Change &directory";
			this._TaskContainer.Click += new System.EventHandler(this.CheckParser);
			// 
			// _ValueInterpreter
			// 
			this._ValueInterpreter.Image = global::MusicTagWinApp.Properties.Resources.addDirsToolStripMenuItem_Image;
			this._ValueInterpreter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ValueInterpreter.Name = "addDirsToolStripMenuItem";
			this._ValueInterpreter.Size = new System.Drawing.Size(222, 22);
			this._ValueInterpreter.Text = "&Add directory";
			this._ValueInterpreter.Click += new System.EventHandler(this.WriteParser);
			// 
			// m_FieldContainer
			// 
			this.m_FieldContainer.Image = global::MusicTagWinApp.Properties.Resources.manageDirsToolStripMenuItem_Image;
			this.m_FieldContainer.Name = "manageDirsToolStripMenuItem";
			this.m_FieldContainer.Size = new System.Drawing.Size(222, 22);
			this.m_FieldContainer.Text = "&Manage directorys";
			this.m_FieldContainer.Click += new System.EventHandler(this.ComputeParser);
			// 
			// creatorInterpreter
			// 
			this.creatorInterpreter.Name = "toolStripSeparator";
			this.creatorInterpreter.Size = new System.Drawing.Size(219, 6);
			// 
			// m_ConsumerInterpreter
			// 
			this.m_ConsumerInterpreter.Enabled = false;
			this.m_ConsumerInterpreter.Image = global::MusicTagWinApp.Properties.Resources.saveToolStripMenuItem_Image;
			this.m_ConsumerInterpreter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_ConsumerInterpreter.Name = "saveToolStripMenuItem";
			this.m_ConsumerInterpreter.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.m_ConsumerInterpreter.Size = new System.Drawing.Size(222, 22);
			this.m_ConsumerInterpreter.Text = "&Save tags";
			this.m_ConsumerInterpreter.Click += new System.EventHandler(this.StartDispatcher);
			// 
			// policyContainer
			// 
			this.policyContainer.Enabled = false;
			this.policyContainer.Image = global::MusicTagWinApp.Properties.Resources.removeTagToolStripMenuItem_Image;
			this.policyContainer.Name = "removeTagToolStripMenuItem";
			this.policyContainer.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.policyContainer.Size = new System.Drawing.Size(222, 22);
			this.policyContainer.Text = "&Remove tags";
			this.policyContainer.Click += new System.EventHandler(this.DefineDispatcher);
			// 
			// _ExporterContainer
			// 
			this._ExporterContainer.Enabled = false;
			this._ExporterContainer.Image = global::MusicTagWinApp.Properties.Resources.readTagsToolStripMenuItem_Image;
			this._ExporterContainer.Name = "readTagsToolStripMenuItem";
			this._ExporterContainer.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
			this._ExporterContainer.Size = new System.Drawing.Size(222, 22);
			this._ExporterContainer.Text = "Read &tags";
			this._ExporterContainer.Click += new System.EventHandler(this.RunDispatcher);
			// 
			// m_RegContainer
			// 
			this.m_RegContainer.Enabled = false;
			this.m_RegContainer.Image = global::MusicTagWinApp.Properties.Resources.characterSetToolStripMenuItem_Image;
			this.m_RegContainer.Name = "characterSetToolStripMenuItem";
			this.m_RegContainer.Size = new System.Drawing.Size(222, 22);
			this.m_RegContainer.Text = "&Character Set";
			this.m_RegContainer.Click += new System.EventHandler(this.PublishMerchant);
			// 
			// m_TokenizerAdapter
			// 
			this.m_TokenizerAdapter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ObjectAdapter,
            this.valAdapter});
			this.m_TokenizerAdapter.Enabled = false;
			this.m_TokenizerAdapter.Image = global::MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
			this.m_TokenizerAdapter.Name = "chschtToolStripMenuItem";
			this.m_TokenizerAdapter.Size = new System.Drawing.Size(222, 22);
			this.m_TokenizerAdapter.Text = "CHS and CHT c&onversion";
			// 
			// _ObjectAdapter
			// 
			this._ObjectAdapter.Name = "chtToChsToolStripMenuItem1";
			this._ObjectAdapter.Size = new System.Drawing.Size(144, 22);
			this._ObjectAdapter.Text = "CHT to CHS";
			this._ObjectAdapter.Click += new System.EventHandler(this.InterruptMerchant);
			// 
			// valAdapter
			// 
			this.valAdapter.Name = "chsToChtToolStripMenuItem1";
			this.valAdapter.Size = new System.Drawing.Size(144, 22);
			this.valAdapter.Text = "CHS to CHT";
			this.valAdapter.Click += new System.EventHandler(this.PushMerchant);
			// 
			// m_ValueContainer
			// 
			this.m_ValueContainer.Enabled = false;
			this.m_ValueContainer.Image = global::MusicTagWinApp.Properties.Resources.tagsHistoryToolStripMenuItem_Image;
			this.m_ValueContainer.Name = "tagsHistoryToolStripMenuItem";
			this.m_ValueContainer.Size = new System.Drawing.Size(222, 22);
			this.m_ValueContainer.Text = "Tags &History";
			this.m_ValueContainer.Click += new System.EventHandler(this.FlushMerchant);
			// 
			// m_ParamInterpreter
			// 
			this.m_ParamInterpreter.Name = "toolStripSeparator1";
			this.m_ParamInterpreter.Size = new System.Drawing.Size(219, 6);
			// 
			// _AttributeInterpreter
			// 
			this._AttributeInterpreter.Image = global::MusicTagWinApp.Properties.Resources.exitToolStripMenuItem_Image;
			this._AttributeInterpreter.Name = "exitToolStripMenuItem";
			this._AttributeInterpreter.Size = new System.Drawing.Size(222, 22);
			this._AttributeInterpreter.Text = "&Exit";
			this._AttributeInterpreter.Click += new System.EventHandler(this.SearchDispatcher);
			// 
			// m_QueueInterpreter
			// 
			this.m_QueueInterpreter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_RegInterpreter,
            this.decoratorContainer,
            this.registryContainer,
            this.configurationContainer,
            this.m_TokenAdapter,
            this.m_FilterContainer,
            this.m_SpecificationContainer,
            this.m_RefContainer,
            this._ProccesorContainer});
			this.m_QueueInterpreter.Name = "editToolStripMenuItem";
			this.m_QueueInterpreter.Size = new System.Drawing.Size(42, 21);
			this.m_QueueInterpreter.Text = "&Edit";
			// 
			// m_RegInterpreter
			// 
			this.m_RegInterpreter.Image = global::MusicTagWinApp.Properties.Resources.selallfilesToolStripMenuItem_Image;
			this.m_RegInterpreter.Name = "selallfilesToolStripMenuItem";
			this.m_RegInterpreter.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.m_RegInterpreter.Size = new System.Drawing.Size(243, 22);
			this.m_RegInterpreter.Text = "Select all";
			this.m_RegInterpreter.Click += new System.EventHandler(this.EnableDispatcher);
			// 
			// decoratorContainer
			// 
			this.decoratorContainer.Image = global::MusicTagWinApp.Properties.Resources.unselectAllToolStripMenuItem_Image;
			this.decoratorContainer.Name = "unselectAllToolStripMenuItem";
			this.decoratorContainer.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
			this.decoratorContainer.Size = new System.Drawing.Size(243, 22);
			this.decoratorContainer.Text = "&Unselect all";
			this.decoratorContainer.Click += new System.EventHandler(this.TestDispatcher);
			// 
			// registryContainer
			// 
			this.registryContainer.Name = "invertSelectToolStripMenuItem";
			this.registryContainer.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
							| System.Windows.Forms.Keys.A)));
			this.registryContainer.Size = new System.Drawing.Size(243, 22);
			this.registryContainer.Text = "&Invert selection";
			this.registryContainer.Click += new System.EventHandler(this.GetDispatcher);
			// 
			// configurationContainer
			// 
			this.configurationContainer.Name = "toolStripSeparator2";
			this.configurationContainer.Size = new System.Drawing.Size(240, 6);
			// 
			// m_TokenAdapter
			// 
			this.m_TokenAdapter.Enabled = false;
			this.m_TokenAdapter.Image = global::MusicTagWinApp.Properties.Resources.undoToolStripMenuItem_Image;
			this.m_TokenAdapter.Name = "undoToolStripMenuItem";
			this.m_TokenAdapter.Size = new System.Drawing.Size(243, 22);
			this.m_TokenAdapter.Text = "Undo";
			this.m_TokenAdapter.Click += new System.EventHandler(this.CalcDispatcher);
			// 
			// m_FilterContainer
			// 
			this.m_FilterContainer.Enabled = false;
			this.m_FilterContainer.Name = "renameFileToolStripMenuItem";
			this.m_FilterContainer.Size = new System.Drawing.Size(243, 22);
			this.m_FilterContainer.Text = "Rename";
			this.m_FilterContainer.Click += new System.EventHandler(this.TestMerchant);
			// 
			// m_SpecificationContainer
			// 
			this.m_SpecificationContainer.Enabled = false;
			this.m_SpecificationContainer.Name = "removeItemToolStripMenuItem";
			this.m_SpecificationContainer.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.m_SpecificationContainer.Size = new System.Drawing.Size(243, 22);
			this.m_SpecificationContainer.Text = "&Remove items";
			this.m_SpecificationContainer.Click += new System.EventHandler(this.SortDispatcher);
			// 
			// m_RefContainer
			// 
			this.m_RefContainer.Enabled = false;
			this.m_RefContainer.Name = "removeFileToolStripMenuItem";
			this.m_RefContainer.Size = new System.Drawing.Size(243, 22);
			this.m_RefContainer.Text = "Remove &files";
			this.m_RefContainer.Click += new System.EventHandler(this.ExcludeDispatcher);
			// 
			// _ProccesorContainer
			// 
			this._ProccesorContainer.Enabled = false;
			this._ProccesorContainer.Name = "openDirectoryToolStripMenuItem";
			this._ProccesorContainer.Size = new System.Drawing.Size(243, 22);
			this._ProccesorContainer.Text = "&Open directory";
			this._ProccesorContainer.Click += new System.EventHandler(this.GetMerchant);
			// 
			// m_TokenizerContainer
			// 
			this.m_TokenizerContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.objectContainer,
            this._ImporterContainer});
			this.m_TokenizerContainer.Name = "viewToolStripMenuItem";
			this.m_TokenizerContainer.Size = new System.Drawing.Size(47, 21);
			this.m_TokenizerContainer.Text = "&View";
			// 
			// objectContainer
			// 
			this.objectContainer.Image = global::MusicTagWinApp.Properties.Resources.refreshToolStripMenuItem_Image;
			this.objectContainer.Name = "refreshToolStripMenuItem";
			this.objectContainer.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.objectContainer.Size = new System.Drawing.Size(188, 22);
			this.objectContainer.Text = "&Refresh";
			this.objectContainer.Click += new System.EventHandler(this.ConcatDispatcher);
			// 
			// _ImporterContainer
			// 
			this._ImporterContainer.Name = "customColToolStripMenuItem";
			this._ImporterContainer.Size = new System.Drawing.Size(188, 22);
			this._ImporterContainer.Text = "&Customize columns";
			this._ImporterContainer.Click += new System.EventHandler(this.InstantiateDispatcher);
			// 
			// errorContainer
			// 
			this.errorContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ReponseContainer,
            this.m_ObserverContainer,
            this._TestsContainer});
			this.errorContainer.Enabled = false;
			this.errorContainer.Name = "tagSrcToolStripMenuItem";
			this.errorContainer.Size = new System.Drawing.Size(92, 21);
			this.errorContainer.Text = "Tag &Sources";
			// 
			// _ReponseContainer
			// 
			this._ReponseContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.accountContainer});
			this._ReponseContainer.Image = global::MusicTagWinApp.Properties.Resources.picSrcToolStripMenuItem_Image;
			this._ReponseContainer.Name = "picSrcToolStripMenuItem";
			this._ReponseContainer.Size = new System.Drawing.Size(150, 22);
			this._ReponseContainer.Text = "&Picture";
			// 
			// accountContainer
			// 
			this.accountContainer.Name = "defaultPicSrcToolStripMenuItem";
			this.accountContainer.Size = new System.Drawing.Size(117, 22);
			this.accountContainer.Text = "Default";
			this.accountContainer.Click += new System.EventHandler(this.ReflectMerchant);
			// 
			// m_ObserverContainer
			// 
			this.m_ObserverContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.composerContainer});
			this.m_ObserverContainer.Image = global::MusicTagWinApp.Properties.Resources.lyricSrcToolStripMenuItem_Image;
			this.m_ObserverContainer.Name = "lyricSrcToolStripMenuItem";
			this.m_ObserverContainer.Size = new System.Drawing.Size(150, 22);
			this.m_ObserverContainer.Text = "&Lyric";
			// 
			// composerContainer
			// 
			this.composerContainer.Name = "defaultLyricSrcToolStripMenuItem";
			this.composerContainer.Size = new System.Drawing.Size(117, 22);
			this.composerContainer.Text = "Default";
			this.composerContainer.Click += new System.EventHandler(this.PostMerchant);
			// 
			// _TestsContainer
			// 
			this._TestsContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_UtilsContainer});
			this._TestsContainer.Image = global::MusicTagWinApp.Properties.Resources.combTagsSrcToolStripMenuItem_Image;
			this._TestsContainer.Name = "combTagsSrcToolStripMenuItem";
			this._TestsContainer.Size = new System.Drawing.Size(150, 22);
			this._TestsContainer.Text = "&Combination";
			// 
			// m_UtilsContainer
			// 
			this.m_UtilsContainer.Name = "defaultCombTagsSrcToolStripMenuItem";
			this.m_UtilsContainer.Size = new System.Drawing.Size(117, 22);
			this.m_UtilsContainer.Text = "Default";
			this.m_UtilsContainer.Click += new System.EventHandler(this.UpdateMerchant);
			// 
			// _InstanceContainer
			// 
			this._InstanceContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ModelContainer,
            this._RecordContainer,
            this.connectionContainer,
            this._MockContainer,
            this.m_ImporterAdapter});
			this._InstanceContainer.Enabled = false;
			this._InstanceContainer.Name = "batchToolStripMenuItem";
			this._InstanceContainer.Size = new System.Drawing.Size(52, 21);
			this._InstanceContainer.Text = "&Batch";
			// 
			// m_ModelContainer
			// 
			this.m_ModelContainer.Image = global::MusicTagWinApp.Properties.Resources.batchAutoMatchTagsToolStripButton_Image;
			this.m_ModelContainer.Name = "batchAutoMatchTagsToolStripMenuItem";
			this.m_ModelContainer.Size = new System.Drawing.Size(221, 22);
			this.m_ModelContainer.Text = "&Auto match tags";
			this.m_ModelContainer.Click += new System.EventHandler(this.RemoveMerchant);
			// 
			// _RecordContainer
			// 
			this._RecordContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._RuleContainer,
            this._IssuerContainer,
            this.m_CandidateContainer,
            this.m_MessageContainer,
            this.collectionContainer,
            this._AttrContainer});
			this._RecordContainer.Name = "batchLyricToolStripMenuItem";
			this._RecordContainer.Size = new System.Drawing.Size(221, 22);
			this._RecordContainer.Text = "&Lyric";
			// 
			// _RuleContainer
			// 
			this._RuleContainer.Name = "batchReformatTimetagToolStripMenuItem";
			this._RuleContainer.Size = new System.Drawing.Size(220, 22);
			this._RuleContainer.Text = "Reformat timetag";
			this._RuleContainer.Click += new System.EventHandler(this.CheckDispatcher);
			// 
			// _IssuerContainer
			// 
			this._IssuerContainer.Name = "batchRemoveTimetagToolStripMenuItem";
			this._IssuerContainer.Size = new System.Drawing.Size(220, 22);
			this._IssuerContainer.Text = "Remove timetag";
			this._IssuerContainer.Click += new System.EventHandler(this.WriteDispatcher);
			// 
			// m_CandidateContainer
			// 
			this.m_CandidateContainer.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem";
			this.m_CandidateContainer.Size = new System.Drawing.Size(220, 22);
			this.m_CandidateContainer.Text = "Delete lines of blank text";
			this.m_CandidateContainer.Click += new System.EventHandler(this.ComputeDispatcher);
			// 
			// m_MessageContainer
			// 
			this.m_MessageContainer.Name = "batchDeleteHeadTagsToolStripMenuItem";
			this.m_MessageContainer.Size = new System.Drawing.Size(220, 22);
			this.m_MessageContainer.Text = "Delete head tags";
			this.m_MessageContainer.Click += new System.EventHandler(this.CloneDispatcher);
			// 
			// collectionContainer
			// 
			this.collectionContainer.Image = global::MusicTagWinApp.Properties.Resources.batchSaveAsLrcFileToolStripSplitButton_Image;
			this.collectionContainer.Name = "batchSaveAsLrcFileToolStripMenuItem";
			this.collectionContainer.Size = new System.Drawing.Size(220, 22);
			this.collectionContainer.Text = "Save as Lrc file";
			this.collectionContainer.Click += new System.EventHandler(this.CancelMerchant);
			// 
			// _AttrContainer
			// 
			this._AttrContainer.Name = "batchImportLrcFileToolStripMenuItem";
			this._AttrContainer.Size = new System.Drawing.Size(220, 22);
			this._AttrContainer.Text = "Import Lrc file";
			this._AttrContainer.Click += new System.EventHandler(this.InvokeDispatcher);
			// 
			// connectionContainer
			// 
			this.connectionContainer.Image = global::MusicTagWinApp.Properties.Resources.batchExtractCoverToolStripButton_Image;
			this.connectionContainer.Name = "batchExtractCoverToolStripMenuItem";
			this.connectionContainer.Size = new System.Drawing.Size(221, 22);
			this.connectionContainer.Text = "&Extract cover";
			this.connectionContainer.Click += new System.EventHandler(this.CallMerchant);
			// 
			// _MockContainer
			// 
			this._MockContainer.Image = global::MusicTagWinApp.Properties.Resources.batchFilenameRelToolStripButton_Image;
			this._MockContainer.Name = "batchFilenameRelToolStripMenuItem";
			this._MockContainer.Size = new System.Drawing.Size(221, 22);
			this._MockContainer.Text = "&File name-related";
			this._MockContainer.Click += new System.EventHandler(this.ManageMerchant);
			// 
			// m_ImporterAdapter
			// 
			this.m_ImporterAdapter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PolicyAdapter,
            this._RulesAdapter,
            this.mapperAdapter,
            this._GetterAdapter});
			this.m_ImporterAdapter.Image = global::MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
			this.m_ImporterAdapter.Name = "batchChschtToolStripMenuItem";
			this.m_ImporterAdapter.Size = new System.Drawing.Size(221, 22);
			this.m_ImporterAdapter.Text = "CHS and CHT c&onversion";
			// 
			// _PolicyAdapter
			// 
			this._PolicyAdapter.Name = "batchTagsChtToChsToolStripMenuItem";
			this._PolicyAdapter.Size = new System.Drawing.Size(249, 22);
			this._PolicyAdapter.Text = "Convert tags: CHT to CHS";
			this._PolicyAdapter.Click += new System.EventHandler(this.CountMerchant);
			// 
			// _RulesAdapter
			// 
			this._RulesAdapter.Name = "batchTagsChsToChtToolStripMenuItem";
			this._RulesAdapter.Size = new System.Drawing.Size(249, 22);
			this._RulesAdapter.Text = "Convert tags: CHS to CHT";
			this._RulesAdapter.Click += new System.EventHandler(this.PrepareMerchant);
			// 
			// mapperAdapter
			// 
			this.mapperAdapter.Name = "batchFilenameChtToChsToolStripMenuItem";
			this.mapperAdapter.Size = new System.Drawing.Size(249, 22);
			this.mapperAdapter.Text = "Convert filename: CHT to CHS";
			this.mapperAdapter.Click += new System.EventHandler(this.MoveMerchant);
			// 
			// _GetterAdapter
			// 
			this._GetterAdapter.Name = "batchFilenameChsToChtToolStripMenuItem";
			this._GetterAdapter.Size = new System.Drawing.Size(249, 22);
			this._GetterAdapter.Text = "Convert filename: CHS to CHT";
			this._GetterAdapter.Click += new System.EventHandler(this.CollectMerchant);
			// 
			// descriptorInterpreter
			// 
			this.descriptorInterpreter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ExceptionInterpreter});
			this.descriptorInterpreter.Name = "toolsToolStripMenuItem";
			this.descriptorInterpreter.Size = new System.Drawing.Size(52, 21);
			this.descriptorInterpreter.Text = "&Tools";
			// 
			// _ExceptionInterpreter
			// 
			this._ExceptionInterpreter.Image = global::MusicTagWinApp.Properties.Resources.optionsToolStripMenuItem_Image;
			this._ExceptionInterpreter.Name = "optionsToolStripMenuItem";
			this._ExceptionInterpreter.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this._ExceptionInterpreter.Size = new System.Drawing.Size(169, 22);
			this._ExceptionInterpreter.Text = "&Options";
			this._ExceptionInterpreter.Click += new System.EventHandler(this.AssetMerchant);
			// 
			// _DispatcherContainer
			// 
			this._DispatcherContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.merchantContainer,
            this._IdentifierContainer,
            this._ParamsContainer});
			this._DispatcherContainer.Name = "languageToolStripMenuItem";
			this._DispatcherContainer.Size = new System.Drawing.Size(77, 21);
			this._DispatcherContainer.Text = "&Language";
			// 
			// merchantContainer
			// 
			this.merchantContainer.Name = "langenglishToolStripMenuItem";
			this.merchantContainer.Size = new System.Drawing.Size(187, 22);
			this.merchantContainer.Text = "&English";
			this.merchantContainer.Click += new System.EventHandler(this.PrepareDispatcher);
			// 
			// _IdentifierContainer
			// 
			this._IdentifierContainer.Name = "langchsToolStripMenuItem";
			this._IdentifierContainer.Size = new System.Drawing.Size(187, 22);
			this._IdentifierContainer.Text = "&Simplified Chinese";
			this._IdentifierContainer.Click += new System.EventHandler(this.MoveDispatcher);
			// 
			// _ParamsContainer
			// 
			this._ParamsContainer.Name = "langchtToolStripMenuItem";
			this._ParamsContainer.Size = new System.Drawing.Size(187, 22);
			this._ParamsContainer.Text = "&Traditional Chinese";
			this._ParamsContainer.Click += new System.EventHandler(this.CollectDispatcher);
			// 
			// m_PrinterInterpreter
			// 
			this.m_PrinterInterpreter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wrapperContainer,
            this._RegistryAdapter,
            this._ProccesorInterpreter});
			this.m_PrinterInterpreter.Name = "helpToolStripMenuItem";
			this.m_PrinterInterpreter.Size = new System.Drawing.Size(47, 21);
			this.m_PrinterInterpreter.Text = "&Help";
			// 
			// wrapperContainer
			// 
			this.wrapperContainer.Name = "checkNewVerToolStripMenuItem";
			this.wrapperContainer.Size = new System.Drawing.Size(205, 22);
			this.wrapperContainer.Text = "&Check for new version";
			this.wrapperContainer.Click += new System.EventHandler(this.MapMerchant);
			// 
			// _RegistryAdapter
			// 
			this._RegistryAdapter.Name = "musicTagWebsiteToolStripMenuItem";
			this._RegistryAdapter.Size = new System.Drawing.Size(205, 22);
			this._RegistryAdapter.Text = "Music Tag &Website";
			this._RegistryAdapter.Click += new System.EventHandler(this.SetMerchant);
			// 
			// _ProccesorInterpreter
			// 
			this._ProccesorInterpreter.Name = "aboutToolStripMenuItem";
			this._ProccesorInterpreter.Size = new System.Drawing.Size(205, 22);
			this._ProccesorInterpreter.Text = "&About";
			this._ProccesorInterpreter.Click += new System.EventHandler(this.SetupMerchant);
			// 
			// m_IssuerInterpreter
			// 
			this.m_IssuerInterpreter.AutoScroll = true;
			this.m_IssuerInterpreter.BackColor = System.Drawing.SystemColors.Control;
			this.m_IssuerInterpreter.Controls.Add(this.candidateInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this._ParameterContainer);
			this.m_IssuerInterpreter.Controls.Add(this.collectionInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this.m_InterceptorContainer);
			this.m_IssuerInterpreter.Controls.Add(this._ItemInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this.m_CodeContainer);
			this.m_IssuerInterpreter.Controls.Add(this._DicInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this.clientContainer);
			this.m_IssuerInterpreter.Controls.Add(this._ProductAdapter);
			this.m_IssuerInterpreter.Controls.Add(this._IndexerInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this.m_PredicateContainer);
			this.m_IssuerInterpreter.Controls.Add(this.expressionInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this._RoleContainer);
			this.m_IssuerInterpreter.Controls.Add(this.m_BaseInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this.m_WriterContainer);
			this.m_IssuerInterpreter.Controls.Add(this.m_SystemAdapter);
			this.m_IssuerInterpreter.Controls.Add(this.databaseAdapter);
			this.m_IssuerInterpreter.Controls.Add(this.classInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this.helperContainer);
			this.m_IssuerInterpreter.Controls.Add(this._SchemaInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this.m_AlgoContainer);
			this.m_IssuerInterpreter.Controls.Add(this.wrapperInterpreter);
			this.m_IssuerInterpreter.Controls.Add(this.containerContainer);
			this.m_IssuerInterpreter.Controls.Add(this.stateContainer);
			this.m_IssuerInterpreter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_IssuerInterpreter.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.m_IssuerInterpreter.Location = new System.Drawing.Point(0, 0);
			this.m_IssuerInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this.m_IssuerInterpreter.Name = "flowLayoutPanel1";
			this.m_IssuerInterpreter.Padding = new System.Windows.Forms.Padding(15);
			this.m_IssuerInterpreter.Size = new System.Drawing.Size(320, 856);
			this.m_IssuerInterpreter.TabIndex = 0;
			this.m_IssuerInterpreter.WrapContents = false;
			this.m_IssuerInterpreter.SizeChanged += new System.EventHandler(this.InstantiateParser);
			// 
			// candidateInterpreter
			// 
			this.candidateInterpreter.AutoSize = true;
			this.candidateInterpreter.Location = new System.Drawing.Point(18, 15);
			this.candidateInterpreter.Name = "lblTitle";
			this.candidateInterpreter.Size = new System.Drawing.Size(39, 14);
			this.candidateInterpreter.TabIndex = 0;
			this.candidateInterpreter.Text = "Title: ";
			// 
			// _ParameterContainer
			// 
			this._ParameterContainer.Controls.Add(this.messageInterpreter);
			this._ParameterContainer.Controls.Add(this.m_SingletonContainer);
			this._ParameterContainer.Location = new System.Drawing.Point(18, 35);
			this._ParameterContainer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this._ParameterContainer.Name = "panelTitle";
			this._ParameterContainer.Size = new System.Drawing.Size(284, 23);
			this._ParameterContainer.TabIndex = 26;
			// 
			// messageInterpreter
			// 
			this.messageInterpreter.FormattingEnabled = true;
			this.messageInterpreter.Location = new System.Drawing.Point(0, 0);
			this.messageInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this.messageInterpreter.Name = "cbTitle";
			this.messageInterpreter.Size = new System.Drawing.Size(140, 22);
			this.messageInterpreter.TabIndex = 1;
			// 
			// m_SingletonContainer
			// 
			this.m_SingletonContainer.Location = new System.Drawing.Point(145, 0);
			this.m_SingletonContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.m_SingletonContainer.Name = "btnETitle";
			this.m_SingletonContainer.Size = new System.Drawing.Size(30, 23);
			this.m_SingletonContainer.TabIndex = 2;
			this.m_SingletonContainer.Text = "A";
			this.publisherContainer.SetToolTip(this.m_SingletonContainer, "Character Set");
			this.m_SingletonContainer.UseVisualStyleBackColor = true;
			// 
			// collectionInterpreter
			// 
			this.collectionInterpreter.AutoSize = true;
			this.collectionInterpreter.Location = new System.Drawing.Point(18, 67);
			this.collectionInterpreter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.collectionInterpreter.Name = "lblArtist";
			this.collectionInterpreter.Size = new System.Drawing.Size(44, 14);
			this.collectionInterpreter.TabIndex = 2;
			this.collectionInterpreter.Text = "Artist: ";
			// 
			// m_InterceptorContainer
			// 
			this.m_InterceptorContainer.Controls.Add(this._AttrInterpreter);
			this.m_InterceptorContainer.Controls.Add(this.m_CustomerContainer);
			this.m_InterceptorContainer.Location = new System.Drawing.Point(18, 87);
			this.m_InterceptorContainer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.m_InterceptorContainer.Name = "panelArtist";
			this.m_InterceptorContainer.Size = new System.Drawing.Size(284, 23);
			this.m_InterceptorContainer.TabIndex = 27;
			// 
			// _AttrInterpreter
			// 
			this._AttrInterpreter.FormattingEnabled = true;
			this._AttrInterpreter.Location = new System.Drawing.Point(0, 0);
			this._AttrInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this._AttrInterpreter.Name = "cbArtist";
			this._AttrInterpreter.Size = new System.Drawing.Size(140, 22);
			this._AttrInterpreter.TabIndex = 3;
			// 
			// m_CustomerContainer
			// 
			this.m_CustomerContainer.Location = new System.Drawing.Point(145, 0);
			this.m_CustomerContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.m_CustomerContainer.Name = "btnEArtist";
			this.m_CustomerContainer.Size = new System.Drawing.Size(30, 23);
			this.m_CustomerContainer.TabIndex = 4;
			this.m_CustomerContainer.Text = "A";
			this.publisherContainer.SetToolTip(this.m_CustomerContainer, "Character Set");
			this.m_CustomerContainer.UseVisualStyleBackColor = true;
			// 
			// _ItemInterpreter
			// 
			this._ItemInterpreter.AutoSize = true;
			this._ItemInterpreter.Location = new System.Drawing.Point(18, 119);
			this._ItemInterpreter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this._ItemInterpreter.Name = "lblAlbum";
			this._ItemInterpreter.Size = new System.Drawing.Size(49, 14);
			this._ItemInterpreter.TabIndex = 4;
			this._ItemInterpreter.Text = "Album: ";
			// 
			// m_CodeContainer
			// 
			this.m_CodeContainer.Controls.Add(this._StatusInterpreter);
			this.m_CodeContainer.Controls.Add(this.m_DefinitionContainer);
			this.m_CodeContainer.Location = new System.Drawing.Point(18, 139);
			this.m_CodeContainer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.m_CodeContainer.Name = "panelAlbum";
			this.m_CodeContainer.Size = new System.Drawing.Size(284, 23);
			this.m_CodeContainer.TabIndex = 28;
			// 
			// _StatusInterpreter
			// 
			this._StatusInterpreter.FormattingEnabled = true;
			this._StatusInterpreter.Location = new System.Drawing.Point(0, 0);
			this._StatusInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this._StatusInterpreter.Name = "cbAlbum";
			this._StatusInterpreter.Size = new System.Drawing.Size(140, 22);
			this._StatusInterpreter.TabIndex = 5;
			// 
			// m_DefinitionContainer
			// 
			this.m_DefinitionContainer.Location = new System.Drawing.Point(145, 0);
			this.m_DefinitionContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.m_DefinitionContainer.Name = "btnEAlbum";
			this.m_DefinitionContainer.Size = new System.Drawing.Size(30, 23);
			this.m_DefinitionContainer.TabIndex = 6;
			this.m_DefinitionContainer.Text = "A";
			this.publisherContainer.SetToolTip(this.m_DefinitionContainer, "Character Set");
			this.m_DefinitionContainer.UseVisualStyleBackColor = true;
			// 
			// _DicInterpreter
			// 
			this._DicInterpreter.AutoSize = true;
			this._DicInterpreter.Location = new System.Drawing.Point(18, 171);
			this._DicInterpreter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this._DicInterpreter.Name = "lblYear";
			this._DicInterpreter.Size = new System.Drawing.Size(40, 14);
			this._DicInterpreter.TabIndex = 6;
			this._DicInterpreter.Text = "Year: ";
			// 
			// clientContainer
			// 
			this.clientContainer.Controls.Add(this._RepositoryInterpreter);
			this.clientContainer.Controls.Add(this.serializerContainer);
			this.clientContainer.Location = new System.Drawing.Point(18, 191);
			this.clientContainer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.clientContainer.Name = "panelYear";
			this.clientContainer.Size = new System.Drawing.Size(284, 23);
			this.clientContainer.TabIndex = 29;
			// 
			// _RepositoryInterpreter
			// 
			this._RepositoryInterpreter.FormattingEnabled = true;
			this._RepositoryInterpreter.Location = new System.Drawing.Point(0, 0);
			this._RepositoryInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this._RepositoryInterpreter.Name = "cbYear";
			this._RepositoryInterpreter.Size = new System.Drawing.Size(140, 22);
			this._RepositoryInterpreter.TabIndex = 7;
			// 
			// serializerContainer
			// 
			this.serializerContainer.Location = new System.Drawing.Point(145, 0);
			this.serializerContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.serializerContainer.Name = "btnEYear";
			this.serializerContainer.Size = new System.Drawing.Size(30, 23);
			this.serializerContainer.TabIndex = 8;
			this.serializerContainer.Text = "A";
			this.publisherContainer.SetToolTip(this.serializerContainer, "Character Set");
			this.serializerContainer.UseVisualStyleBackColor = true;
			// 
			// _ProductAdapter
			// 
			this._ProductAdapter.Controls.Add(this.interpreterAdapter);
			this._ProductAdapter.Controls.Add(this.dispatcherAdapter);
			this._ProductAdapter.Location = new System.Drawing.Point(18, 223);
			this._ProductAdapter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this._ProductAdapter.Name = "panelTrackDisc";
			this._ProductAdapter.Size = new System.Drawing.Size(284, 42);
			this._ProductAdapter.TabIndex = 30;
			// 
			// interpreterAdapter
			// 
			this.interpreterAdapter.Controls.Add(this._ContainerAdapter);
			this.interpreterAdapter.Controls.Add(this.m_AdapterAdapter);
			this.interpreterAdapter.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.interpreterAdapter.Location = new System.Drawing.Point(0, 0);
			this.interpreterAdapter.Margin = new System.Windows.Forms.Padding(0);
			this.interpreterAdapter.Name = "panelTrack1";
			this.interpreterAdapter.Size = new System.Drawing.Size(142, 43);
			this.interpreterAdapter.TabIndex = 40;
			// 
			// _ContainerAdapter
			// 
			this._ContainerAdapter.AutoSize = true;
			this._ContainerAdapter.Location = new System.Drawing.Point(0, 0);
			this._ContainerAdapter.Margin = new System.Windows.Forms.Padding(0);
			this._ContainerAdapter.Name = "lblTrack";
			this._ContainerAdapter.Size = new System.Drawing.Size(45, 14);
			this._ContainerAdapter.TabIndex = 31;
			this._ContainerAdapter.Text = "Track: ";
			// 
			// m_AdapterAdapter
			// 
			this.m_AdapterAdapter.Controls.Add(this.m_ResolverAdapter);
			this.m_AdapterAdapter.Controls.Add(this.m_ParserAdapter);
			this.m_AdapterAdapter.Location = new System.Drawing.Point(0, 20);
			this.m_AdapterAdapter.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
			this.m_AdapterAdapter.Name = "panelTrack";
			this.m_AdapterAdapter.Size = new System.Drawing.Size(142, 23);
			this.m_AdapterAdapter.TabIndex = 32;
			// 
			// m_ResolverAdapter
			// 
			this.m_ResolverAdapter.FormattingEnabled = true;
			this.m_ResolverAdapter.Location = new System.Drawing.Point(0, 0);
			this.m_ResolverAdapter.Margin = new System.Windows.Forms.Padding(0);
			this.m_ResolverAdapter.Name = "cbTrack";
			this.m_ResolverAdapter.Size = new System.Drawing.Size(127, 22);
			this.m_ResolverAdapter.TabIndex = 9;
			// 
			// m_ParserAdapter
			// 
			this.m_ParserAdapter.Location = new System.Drawing.Point(127, 0);
			this.m_ParserAdapter.Margin = new System.Windows.Forms.Padding(0);
			this.m_ParserAdapter.Name = "btnETrack";
			this.m_ParserAdapter.Size = new System.Drawing.Size(0, 23);
			this.m_ParserAdapter.TabIndex = 10;
			this.m_ParserAdapter.Text = "A";
			this.publisherContainer.SetToolTip(this.m_ParserAdapter, "Character Set");
			this.m_ParserAdapter.UseVisualStyleBackColor = true;
			this.m_ParserAdapter.Visible = false;
			// 
			// dispatcherAdapter
			// 
			this.dispatcherAdapter.Controls.Add(this._MerchantAdapter);
			this.dispatcherAdapter.Controls.Add(this.identifierAdapter);
			this.dispatcherAdapter.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.dispatcherAdapter.Location = new System.Drawing.Point(142, 0);
			this.dispatcherAdapter.Margin = new System.Windows.Forms.Padding(0);
			this.dispatcherAdapter.Name = "panelDisc1";
			this.dispatcherAdapter.Size = new System.Drawing.Size(142, 43);
			this.dispatcherAdapter.TabIndex = 41;
			// 
			// _MerchantAdapter
			// 
			this._MerchantAdapter.AutoSize = true;
			this._MerchantAdapter.Location = new System.Drawing.Point(0, 0);
			this._MerchantAdapter.Margin = new System.Windows.Forms.Padding(0);
			this._MerchantAdapter.Name = "lblDisc";
			this._MerchantAdapter.Size = new System.Drawing.Size(36, 14);
			this._MerchantAdapter.TabIndex = 32;
			this._MerchantAdapter.Text = "Disc: ";
			// 
			// identifierAdapter
			// 
			this.identifierAdapter.Controls.Add(this._ParamsAdapter);
			this.identifierAdapter.Controls.Add(this.algoAdapter);
			this.identifierAdapter.Location = new System.Drawing.Point(0, 20);
			this.identifierAdapter.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
			this.identifierAdapter.Name = "panelDisc";
			this.identifierAdapter.Size = new System.Drawing.Size(142, 23);
			this.identifierAdapter.TabIndex = 33;
			// 
			// _ParamsAdapter
			// 
			this._ParamsAdapter.FormattingEnabled = true;
			this._ParamsAdapter.Location = new System.Drawing.Point(0, 0);
			this._ParamsAdapter.Margin = new System.Windows.Forms.Padding(0);
			this._ParamsAdapter.Name = "cbDisc";
			this._ParamsAdapter.Size = new System.Drawing.Size(127, 22);
			this._ParamsAdapter.TabIndex = 11;
			// 
			// algoAdapter
			// 
			this.algoAdapter.Location = new System.Drawing.Point(127, 0);
			this.algoAdapter.Margin = new System.Windows.Forms.Padding(0);
			this.algoAdapter.Name = "btnEDisc";
			this.algoAdapter.Size = new System.Drawing.Size(0, 23);
			this.algoAdapter.TabIndex = 12;
			this.algoAdapter.Text = "A";
			this.publisherContainer.SetToolTip(this.algoAdapter, "Character Set");
			this.algoAdapter.UseVisualStyleBackColor = true;
			this.algoAdapter.Visible = false;
			// 
			// _IndexerInterpreter
			// 
			this._IndexerInterpreter.AutoSize = true;
			this._IndexerInterpreter.Location = new System.Drawing.Point(18, 274);
			this._IndexerInterpreter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this._IndexerInterpreter.Name = "lblGenre";
			this._IndexerInterpreter.Size = new System.Drawing.Size(48, 14);
			this._IndexerInterpreter.TabIndex = 12;
			this._IndexerInterpreter.Text = "Genre: ";
			// 
			// m_PredicateContainer
			// 
			this.m_PredicateContainer.Controls.Add(this.annotationInterpreter);
			this.m_PredicateContainer.Controls.Add(this._InitializerContainer);
			this.m_PredicateContainer.Location = new System.Drawing.Point(18, 294);
			this.m_PredicateContainer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.m_PredicateContainer.Name = "panelGenre";
			this.m_PredicateContainer.Size = new System.Drawing.Size(284, 23);
			this.m_PredicateContainer.TabIndex = 32;
			// 
			// annotationInterpreter
			// 
			this.annotationInterpreter.FormattingEnabled = true;
			this.annotationInterpreter.Location = new System.Drawing.Point(0, 0);
			this.annotationInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this.annotationInterpreter.Name = "cbGenre";
			this.annotationInterpreter.Size = new System.Drawing.Size(140, 22);
			this.annotationInterpreter.TabIndex = 13;
			// 
			// _InitializerContainer
			// 
			this._InitializerContainer.Location = new System.Drawing.Point(145, 0);
			this._InitializerContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._InitializerContainer.Name = "btnEGenre";
			this._InitializerContainer.Size = new System.Drawing.Size(30, 23);
			this._InitializerContainer.TabIndex = 14;
			this._InitializerContainer.Text = "A";
			this.publisherContainer.SetToolTip(this._InitializerContainer, "Character Set");
			this._InitializerContainer.UseVisualStyleBackColor = true;
			// 
			// expressionInterpreter
			// 
			this.expressionInterpreter.AutoSize = true;
			this.expressionInterpreter.Location = new System.Drawing.Point(18, 326);
			this.expressionInterpreter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.expressionInterpreter.Name = "lblAlbumartist";
			this.expressionInterpreter.Size = new System.Drawing.Size(76, 14);
			this.expressionInterpreter.TabIndex = 14;
			this.expressionInterpreter.Text = "Albumartist: ";
			// 
			// _RoleContainer
			// 
			this._RoleContainer.Controls.Add(this.connectionInterpreter);
			this._RoleContainer.Controls.Add(this.propertyContainer);
			this._RoleContainer.Location = new System.Drawing.Point(18, 346);
			this._RoleContainer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this._RoleContainer.Name = "panelAlbumartist";
			this._RoleContainer.Size = new System.Drawing.Size(284, 23);
			this._RoleContainer.TabIndex = 33;
			// 
			// connectionInterpreter
			// 
			this.connectionInterpreter.FormattingEnabled = true;
			this.connectionInterpreter.Location = new System.Drawing.Point(0, 0);
			this.connectionInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this.connectionInterpreter.Name = "cbAlbumartist";
			this.connectionInterpreter.Size = new System.Drawing.Size(140, 22);
			this.connectionInterpreter.TabIndex = 15;
			// 
			// propertyContainer
			// 
			this.propertyContainer.Location = new System.Drawing.Point(145, 0);
			this.propertyContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.propertyContainer.Name = "btnEAlbumartist";
			this.propertyContainer.Size = new System.Drawing.Size(30, 23);
			this.propertyContainer.TabIndex = 16;
			this.propertyContainer.Text = "A";
			this.publisherContainer.SetToolTip(this.propertyContainer, "Character Set");
			this.propertyContainer.UseVisualStyleBackColor = true;
			// 
			// m_BaseInterpreter
			// 
			this.m_BaseInterpreter.AutoSize = true;
			this.m_BaseInterpreter.Location = new System.Drawing.Point(18, 378);
			this.m_BaseInterpreter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.m_BaseInterpreter.Name = "lblComposer";
			this.m_BaseInterpreter.Size = new System.Drawing.Size(69, 14);
			this.m_BaseInterpreter.TabIndex = 16;
			this.m_BaseInterpreter.Text = "Composer: ";
			// 
			// m_WriterContainer
			// 
			this.m_WriterContainer.Controls.Add(this.m_ModelInterpreter);
			this.m_WriterContainer.Controls.Add(this.strategyContainer);
			this.m_WriterContainer.Location = new System.Drawing.Point(18, 398);
			this.m_WriterContainer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.m_WriterContainer.Name = "panelComposer";
			this.m_WriterContainer.Size = new System.Drawing.Size(284, 23);
			this.m_WriterContainer.TabIndex = 34;
			// 
			// m_ModelInterpreter
			// 
			this.m_ModelInterpreter.FormattingEnabled = true;
			this.m_ModelInterpreter.Location = new System.Drawing.Point(0, 0);
			this.m_ModelInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this.m_ModelInterpreter.Name = "cbComposer";
			this.m_ModelInterpreter.Size = new System.Drawing.Size(140, 22);
			this.m_ModelInterpreter.TabIndex = 17;
			// 
			// strategyContainer
			// 
			this.strategyContainer.Location = new System.Drawing.Point(145, 0);
			this.strategyContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.strategyContainer.Name = "btnEComposer";
			this.strategyContainer.Size = new System.Drawing.Size(30, 23);
			this.strategyContainer.TabIndex = 18;
			this.strategyContainer.Text = "A";
			this.publisherContainer.SetToolTip(this.strategyContainer, "Character Set");
			this.strategyContainer.UseVisualStyleBackColor = true;
			// 
			// m_SystemAdapter
			// 
			this.m_SystemAdapter.AutoSize = true;
			this.m_SystemAdapter.Location = new System.Drawing.Point(18, 430);
			this.m_SystemAdapter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.m_SystemAdapter.Name = "lblLyricist";
			this.m_SystemAdapter.Size = new System.Drawing.Size(51, 14);
			this.m_SystemAdapter.TabIndex = 39;
			this.m_SystemAdapter.Text = "Lyricist: ";
			// 
			// databaseAdapter
			// 
			this.databaseAdapter.Controls.Add(this._InfoAdapter);
			this.databaseAdapter.Controls.Add(this.m_AuthenticationAdapter);
			this.databaseAdapter.Location = new System.Drawing.Point(18, 450);
			this.databaseAdapter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.databaseAdapter.Name = "panelLyricist";
			this.databaseAdapter.Size = new System.Drawing.Size(284, 23);
			this.databaseAdapter.TabIndex = 35;
			// 
			// _InfoAdapter
			// 
			this._InfoAdapter.FormattingEnabled = true;
			this._InfoAdapter.Location = new System.Drawing.Point(0, 0);
			this._InfoAdapter.Margin = new System.Windows.Forms.Padding(0);
			this._InfoAdapter.Name = "cbLyricist";
			this._InfoAdapter.Size = new System.Drawing.Size(140, 22);
			this._InfoAdapter.TabIndex = 19;
			// 
			// m_AuthenticationAdapter
			// 
			this.m_AuthenticationAdapter.Location = new System.Drawing.Point(145, 0);
			this.m_AuthenticationAdapter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.m_AuthenticationAdapter.Name = "btnELyricist";
			this.m_AuthenticationAdapter.Size = new System.Drawing.Size(30, 23);
			this.m_AuthenticationAdapter.TabIndex = 20;
			this.m_AuthenticationAdapter.Text = "A";
			this.publisherContainer.SetToolTip(this.m_AuthenticationAdapter, "Character Set");
			this.m_AuthenticationAdapter.UseVisualStyleBackColor = true;
			// 
			// classInterpreter
			// 
			this.classInterpreter.AutoSize = true;
			this.classInterpreter.Location = new System.Drawing.Point(18, 482);
			this.classInterpreter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.classInterpreter.Name = "lblComment";
			this.classInterpreter.Size = new System.Drawing.Size(68, 14);
			this.classInterpreter.TabIndex = 18;
			this.classInterpreter.Text = "Comment: ";
			// 
			// helperContainer
			// 
			this.helperContainer.Controls.Add(this.tagInterpreter);
			this.helperContainer.Controls.Add(this._RequestContainer);
			this.helperContainer.Location = new System.Drawing.Point(18, 502);
			this.helperContainer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.helperContainer.Name = "panelComment";
			this.helperContainer.Size = new System.Drawing.Size(284, 23);
			this.helperContainer.TabIndex = 36;
			// 
			// tagInterpreter
			// 
			this.tagInterpreter.FormattingEnabled = true;
			this.tagInterpreter.Location = new System.Drawing.Point(0, 0);
			this.tagInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this.tagInterpreter.Name = "cbComment";
			this.tagInterpreter.Size = new System.Drawing.Size(140, 22);
			this.tagInterpreter.TabIndex = 21;
			// 
			// _RequestContainer
			// 
			this._RequestContainer.Location = new System.Drawing.Point(145, 0);
			this._RequestContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._RequestContainer.Name = "btnEComment";
			this._RequestContainer.Size = new System.Drawing.Size(30, 23);
			this._RequestContainer.TabIndex = 22;
			this._RequestContainer.Text = "A";
			this.publisherContainer.SetToolTip(this._RequestContainer, "Character Set");
			this._RequestContainer.UseVisualStyleBackColor = true;
			// 
			// _SchemaInterpreter
			// 
			this._SchemaInterpreter.AutoSize = true;
			this._SchemaInterpreter.Location = new System.Drawing.Point(18, 534);
			this._SchemaInterpreter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this._SchemaInterpreter.Name = "lblLyric";
			this._SchemaInterpreter.Size = new System.Drawing.Size(39, 14);
			this._SchemaInterpreter.TabIndex = 21;
			this._SchemaInterpreter.Text = "Lyric: ";
			// 
			// m_AlgoContainer
			// 
			this.m_AlgoContainer.Controls.Add(this.m_MockInterpreter);
			this.m_AlgoContainer.Controls.Add(this._SystemContainer);
			this.m_AlgoContainer.Controls.Add(this.m_ProcessContainer);
			this.m_AlgoContainer.Location = new System.Drawing.Point(18, 554);
			this.m_AlgoContainer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.m_AlgoContainer.Name = "panelLyric";
			this.m_AlgoContainer.Size = new System.Drawing.Size(284, 23);
			this.m_AlgoContainer.TabIndex = 37;
			// 
			// m_MockInterpreter
			// 
			this.m_MockInterpreter.FormattingEnabled = true;
			this.m_MockInterpreter.Location = new System.Drawing.Point(0, 0);
			this.m_MockInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this.m_MockInterpreter.Name = "cbLyric";
			this.m_MockInterpreter.Size = new System.Drawing.Size(140, 22);
			this.m_MockInterpreter.TabIndex = 23;
			// 
			// _SystemContainer
			// 
			this._SystemContainer.Location = new System.Drawing.Point(145, 0);
			this._SystemContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._SystemContainer.Name = "btnLyric";
			this._SystemContainer.Size = new System.Drawing.Size(30, 23);
			this._SystemContainer.TabIndex = 24;
			this._SystemContainer.Text = "...";
			this.publisherContainer.SetToolTip(this._SystemContainer, "Edit lyric");
			this._SystemContainer.UseVisualStyleBackColor = true;
			this._SystemContainer.Click += new System.EventHandler(this.MapDispatcher);
			// 
			// m_ProcessContainer
			// 
			this.m_ProcessContainer.Location = new System.Drawing.Point(180, 0);
			this.m_ProcessContainer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.m_ProcessContainer.Name = "btnELyric";
			this.m_ProcessContainer.Size = new System.Drawing.Size(30, 23);
			this.m_ProcessContainer.TabIndex = 25;
			this.m_ProcessContainer.Text = "A";
			this.publisherContainer.SetToolTip(this.m_ProcessContainer, "Character Set");
			this.m_ProcessContainer.UseVisualStyleBackColor = true;
			// 
			// wrapperInterpreter
			// 
			this.wrapperInterpreter.BackColor = System.Drawing.SystemColors.Control;
			this.wrapperInterpreter.Controls.Add(this.iteratorInterpreter);
			this.wrapperInterpreter.Controls.Add(this._ProcInterpreter);
			this.wrapperInterpreter.Location = new System.Drawing.Point(18, 595);
			this.wrapperInterpreter.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
			this.wrapperInterpreter.Name = "panelPicture";
			this.wrapperInterpreter.Size = new System.Drawing.Size(284, 163);
			this.wrapperInterpreter.TabIndex = 37;
			// 
			// iteratorInterpreter
			// 
			this.iteratorInterpreter.BackColor = System.Drawing.SystemColors.Window;
			this.iteratorInterpreter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.iteratorInterpreter.Location = new System.Drawing.Point(0, 0);
			this.iteratorInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this.iteratorInterpreter.Name = "picBoxPicture";
			this.iteratorInterpreter.Size = new System.Drawing.Size(163, 163);
			this.iteratorInterpreter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.iteratorInterpreter.TabIndex = 24;
			this.iteratorInterpreter.TabStop = false;
			this.iteratorInterpreter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StopDispatcher);
			// 
			// _ProcInterpreter
			// 
			this._ProcInterpreter.Controls.Add(this.tokenContainer);
			this._ProcInterpreter.Controls.Add(this._ServiceContainer);
			this._ProcInterpreter.Controls.Add(this.productContainer);
			this._ProcInterpreter.Controls.Add(this._InterpreterContainer);
			this._ProcInterpreter.Controls.Add(this.m_ThreadContainer);
			this._ProcInterpreter.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ProcInterpreter.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this._ProcInterpreter.Location = new System.Drawing.Point(163, 0);
			this._ProcInterpreter.Margin = new System.Windows.Forms.Padding(0);
			this._ProcInterpreter.Name = "flowLayoutPanel2";
			this._ProcInterpreter.Padding = new System.Windows.Forms.Padding(3);
			this._ProcInterpreter.Size = new System.Drawing.Size(121, 163);
			this._ProcInterpreter.TabIndex = 21;
			this._ProcInterpreter.WrapContents = false;
			this._ProcInterpreter.SizeChanged += new System.EventHandler(this.CustomizeParser);
			// 
			// tokenContainer
			// 
			this._ProcInterpreter.SetFlowBreak(this.tokenContainer, true);
			this.tokenContainer.Location = new System.Drawing.Point(6, 3);
			this.tokenContainer.Name = "lblPicMimeType";
			this.tokenContainer.Size = new System.Drawing.Size(115, 20);
			this.tokenContainer.TabIndex = 0;
			this.tokenContainer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _ServiceContainer
			// 
			this._ProcInterpreter.SetFlowBreak(this._ServiceContainer, true);
			this._ServiceContainer.Location = new System.Drawing.Point(6, 23);
			this._ServiceContainer.Name = "lblPicRatio";
			this._ServiceContainer.Size = new System.Drawing.Size(115, 20);
			this._ServiceContainer.TabIndex = 1;
			this._ServiceContainer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// productContainer
			// 
			this._ProcInterpreter.SetFlowBreak(this.productContainer, true);
			this.productContainer.Location = new System.Drawing.Point(6, 43);
			this.productContainer.Name = "lblPicSize";
			this.productContainer.Size = new System.Drawing.Size(115, 20);
			this.productContainer.TabIndex = 2;
			this.productContainer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _InterpreterContainer
			// 
			this._ProcInterpreter.SetFlowBreak(this._InterpreterContainer, true);
			this._InterpreterContainer.Location = new System.Drawing.Point(6, 63);
			this._InterpreterContainer.Name = "lblPicType";
			this._InterpreterContainer.Size = new System.Drawing.Size(115, 20);
			this._InterpreterContainer.TabIndex = 3;
			this._InterpreterContainer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_ThreadContainer
			// 
			this.m_ThreadContainer.AutoSize = true;
			this.m_ThreadContainer.Location = new System.Drawing.Point(3, 88);
			this.m_ThreadContainer.Margin = new System.Windows.Forms.Padding(0, 5, 0, 3);
			this.m_ThreadContainer.Name = "cbOverwritePicture";
			this.m_ThreadContainer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_ThreadContainer.Size = new System.Drawing.Size(80, 18);
			this.m_ThreadContainer.TabIndex = 30;
			this.m_ThreadContainer.Text = "Overwrite";
			this.publisherContainer.SetToolTip(this.m_ThreadContainer, "Overwrite existing image when adding");
			this.m_ThreadContainer.UseVisualStyleBackColor = true;
			this.m_ThreadContainer.CheckedChanged += new System.EventHandler(this.NewMerchant);
			// 
			// containerContainer
			// 
			this.containerContainer.AutoSize = true;
			this.containerContainer.Controls.Add(this._AdapterContainer);
			this.containerContainer.Controls.Add(this.resolverContainer);
			this.containerContainer.Controls.Add(this._ParserContainer);
			this.containerContainer.Location = new System.Drawing.Point(18, 764);
			this.containerContainer.Name = "flowLayoutPanel3";
			this.containerContainer.Size = new System.Drawing.Size(168, 29);
			this.containerContainer.TabIndex = 24;
			this.containerContainer.Visible = false;
			// 
			// _AdapterContainer
			// 
			this._AdapterContainer.Location = new System.Drawing.Point(3, 3);
			this._AdapterContainer.Name = "btnPrePic";
			this._AdapterContainer.Size = new System.Drawing.Size(30, 23);
			this._AdapterContainer.TabIndex = 0;
			this._AdapterContainer.Text = "<";
			this._AdapterContainer.UseVisualStyleBackColor = true;
			this._AdapterContainer.Click += new System.EventHandler(this.ManageDispatcher);
			// 
			// resolverContainer
			// 
			this.resolverContainer.Location = new System.Drawing.Point(39, 3);
			this.resolverContainer.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.resolverContainer.Name = "lblPicIdx";
			this.resolverContainer.Size = new System.Drawing.Size(90, 23);
			this.resolverContainer.TabIndex = 1;
			this.resolverContainer.Text = "1/1";
			this.resolverContainer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _ParserContainer
			// 
			this._ParserContainer.Location = new System.Drawing.Point(135, 3);
			this._ParserContainer.Name = "btnNextPic";
			this._ParserContainer.Size = new System.Drawing.Size(30, 23);
			this._ParserContainer.TabIndex = 2;
			this._ParserContainer.Text = ">";
			this._ParserContainer.UseVisualStyleBackColor = true;
			this._ParserContainer.Click += new System.EventHandler(this.CountDispatcher);
			// 
			// stateContainer
			// 
			this.stateContainer.Location = new System.Drawing.Point(15, 796);
			this.stateContainer.Margin = new System.Windows.Forms.Padding(0);
			this.stateContainer.Name = "panelDummy";
			this.stateContainer.Size = new System.Drawing.Size(143, 20);
			this.stateContainer.TabIndex = 38;
			// 
			// queueContainer
			// 
			LoginTask(this.queueContainer, true);
			this.queueContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			ReflectTask(this.queueContainer, true);
			this.queueContainer.HideSelection = false;
			this.queueContainer.LabelEdit = true;
			this.queueContainer.Location = new System.Drawing.Point(0, 0);
			this.queueContainer.Margin = new System.Windows.Forms.Padding(0);
			this.queueContainer.Name = "listView1";
			this.queueContainer.Size = new System.Drawing.Size(1263, 806);
			this.queueContainer.TabIndex = 31;
			this.queueContainer.UseCompatibleStateImageBehavior = false;
			this.queueContainer.View = System.Windows.Forms.View.Details;
			this.queueContainer.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.PopDispatcher);
			this.queueContainer.CustomizeService += new System.Windows.Forms.ColumnClickEventHandler(this.CalculateDispatcher);
			this.queueContainer.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.SelectDispatcher);
			this.queueContainer.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.ExcludeMerchant);
			this.queueContainer.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.SortMerchant);
			this.queueContainer.DragDrop += new System.Windows.Forms.DragEventHandler(this.RegisterDispatcher);
			this.queueContainer.DragEnter += new System.Windows.Forms.DragEventHandler(this.DisableDispatcher);
			this.queueContainer.DragLeave += new System.EventHandler(this.CompareDispatcher);
			this.queueContainer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.VisitDispatcher);
			// 
			// poolContainer
			// 
			this.poolContainer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ConfigContainer});
			this.poolContainer.Name = "listViewColumnContextMenuStrip";
			this.poolContainer.Size = new System.Drawing.Size(175, 26);
			// 
			// m_ConfigContainer
			// 
			this.m_ConfigContainer.Name = "customColumnsToolStripMenuItem";
			this.m_ConfigContainer.Size = new System.Drawing.Size(174, 22);
			this.m_ConfigContainer.Text = "Custom Columns";
			this.m_ConfigContainer.Click += new System.EventHandler(this.InstantiateDispatcher);
			// 
			// _SetterContainer
			// 
			this._SetterContainer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_BridgeContainer,
            this.m_ProducerContainer,
            this.pageContainer,
            this.descriptorContainer,
            this.procContainer,
            this.m_StructContainer,
            this.m_StubContainer,
            this._ListenerContainer,
            this._VisitorContainer,
            this.methodContainer});
			this._SetterContainer.Name = "listViewItemContextMenuStrip";
			this._SetterContainer.Size = new System.Drawing.Size(165, 208);
			// 
			// m_BridgeContainer
			// 
			this.m_BridgeContainer.Enabled = false;
			this.m_BridgeContainer.Name = "saveToolStripMenuItem1";
			this.m_BridgeContainer.Size = new System.Drawing.Size(164, 22);
			this.m_BridgeContainer.Text = "Save tags";
			this.m_BridgeContainer.Click += new System.EventHandler(this.StartDispatcher);
			// 
			// m_ProducerContainer
			// 
			this.m_ProducerContainer.Enabled = false;
			this.m_ProducerContainer.Name = "removeTagToolStripMenuItem1";
			this.m_ProducerContainer.Size = new System.Drawing.Size(164, 22);
			this.m_ProducerContainer.Text = "Remove tags";
			this.m_ProducerContainer.Click += new System.EventHandler(this.DefineDispatcher);
			// 
			// pageContainer
			// 
			this.pageContainer.Enabled = false;
			this.pageContainer.Name = "readTagsToolStripMenuItem1";
			this.pageContainer.Size = new System.Drawing.Size(164, 22);
			this.pageContainer.Text = "Read &tags";
			this.pageContainer.Click += new System.EventHandler(this.RunDispatcher);
			// 
			// descriptorContainer
			// 
			this.descriptorContainer.Enabled = false;
			this.descriptorContainer.Name = "characterSetToolStripMenuItem1";
			this.descriptorContainer.Size = new System.Drawing.Size(164, 22);
			this.descriptorContainer.Text = "&Character Set";
			this.descriptorContainer.Click += new System.EventHandler(this.PublishMerchant);
			// 
			// procContainer
			// 
			this.procContainer.Enabled = false;
			this.procContainer.Name = "tagsHistoryToolStripMenuItem1";
			this.procContainer.Size = new System.Drawing.Size(164, 22);
			this.procContainer.Text = "Tags &History";
			this.procContainer.Click += new System.EventHandler(this.FlushMerchant);
			// 
			// m_StructContainer
			// 
			this.m_StructContainer.Name = "toolStripSeparator9";
			this.m_StructContainer.Size = new System.Drawing.Size(161, 6);
			// 
			// m_StubContainer
			// 
			this.m_StubContainer.Enabled = false;
			this.m_StubContainer.Name = "renameFileToolStripMenuItem1";
			this.m_StubContainer.Size = new System.Drawing.Size(164, 22);
			this.m_StubContainer.Text = "Rename";
			this.m_StubContainer.Click += new System.EventHandler(this.TestMerchant);
			// 
			// _ListenerContainer
			// 
			this._ListenerContainer.Enabled = false;
			this._ListenerContainer.Name = "removeItemToolStripMenuItem1";
			this._ListenerContainer.Size = new System.Drawing.Size(164, 22);
			this._ListenerContainer.Text = "Remove item";
			this._ListenerContainer.Click += new System.EventHandler(this.SortDispatcher);
			// 
			// _VisitorContainer
			// 
			this._VisitorContainer.Enabled = false;
			this._VisitorContainer.Name = "removeFiletoolStripMenuItem1";
			this._VisitorContainer.Size = new System.Drawing.Size(164, 22);
			this._VisitorContainer.Text = "Remove files";
			this._VisitorContainer.Click += new System.EventHandler(this.ExcludeDispatcher);
			// 
			// methodContainer
			// 
			this.methodContainer.Enabled = false;
			this.methodContainer.Name = "openDirectoryToolStripMenuItem1";
			this.methodContainer.Size = new System.Drawing.Size(164, 22);
			this.methodContainer.Text = "Open directory";
			this.methodContainer.Click += new System.EventHandler(this.GetMerchant);
			// 
			// proxyContainer
			// 
			this.proxyContainer.Tick += new System.EventHandler(this.PublishDispatcher);
			// 
			// iteratorContainer
			// 
			this.iteratorContainer.Tick += new System.EventHandler(this.PostDispatcher);
			// 
			// decoratorAdapter
			// 
			this.decoratorAdapter.Interval = 500;
			this.decoratorAdapter.Tick += new System.EventHandler(this.FlushDispatcher);
			// 
			// _MappingAdapter
			// 
			this._MappingAdapter.Interval = 500;
			this._MappingAdapter.Tick += new System.EventHandler(this.RegisterMerchant);
			// 
			// configurationAdapter
			// 
			this.configurationAdapter.Interval = 10;
			this.configurationAdapter.Tick += new System.EventHandler(this.CompareMerchant);
			// 
			// _CodeAdapter
			// 
			this._CodeAdapter.ContextMenuStrip = this.m_DefinitionAdapter;
			this._CodeAdapter.Text = "notifyIcon1";
			this._CodeAdapter.Visible = true;
			this._CodeAdapter.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CalculateMerchant);
			// 
			// m_DefinitionAdapter
			// 
			this.m_DefinitionAdapter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ClientAdapter});
			this.m_DefinitionAdapter.Name = "notifyContextMenuStrip";
			this.m_DefinitionAdapter.Size = new System.Drawing.Size(97, 26);
			// 
			// m_ClientAdapter
			// 
			this.m_ClientAdapter.Name = "notifyExitToolStripMenuItem";
			this.m_ClientAdapter.Size = new System.Drawing.Size(96, 22);
			this.m_ClientAdapter.Text = "&Exit";
			// 
			// methodInterpreter
			// 
			this.methodInterpreter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.workerContainer,
            this.m_ReaderInterpreter,
            this.contextContainer,
            this._ServerContainer,
            this._InstanceInterpreter,
            this.m_RulesContainer,
            this.serviceAdapter,
            this.m_TagContainer,
            this._PrototypeContainer,
            this.specificationAdapter,
            this.m_ReaderContainer,
            this._RecordInterpreter,
            this.m_MappingContainer,
            this._EventContainer,
            this.valContainer,
            this._ComparatorContainer,
            this.callbackContainer,
            this.m_ManagerContainer,
            this.m_WatcherContainer,
            this._InvocationContainer,
            this.m_ItemContainer,
            this._ClassContainer,
            this.statusContainer,
            this.baseContainer,
            this._ComparatorAdapter,
            this._SchemaContainer,
            this.templateContainer,
            this.m_FacadeContainer});
			this.methodInterpreter.Location = new System.Drawing.Point(0, 25);
			this.methodInterpreter.Name = "toolStrip1";
			this.methodInterpreter.Size = new System.Drawing.Size(1589, 25);
			this.methodInterpreter.TabIndex = 2;
			this.methodInterpreter.Text = "toolStrip1";
			// 
			// workerContainer
			// 
			this.workerContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.workerContainer.Image = global::MusicTagWinApp.Properties.Resources.chgDirToolStripMenuItem_Image;
			this.workerContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.workerContainer.Name = "chgDirToolStripButton";
			this.workerContainer.Size = new System.Drawing.Size(23, 22);
			this.workerContainer.Text = "Change &directory";
			this.workerContainer.Click += new System.EventHandler(this.CheckParser);
			// 
			// m_ReaderInterpreter
			// 
			this.m_ReaderInterpreter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_ReaderInterpreter.Image = global::MusicTagWinApp.Properties.Resources.addDirsToolStripMenuItem_Image;
			this.m_ReaderInterpreter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_ReaderInterpreter.Name = "addDirsToolStripButton";
			this.m_ReaderInterpreter.Size = new System.Drawing.Size(23, 22);
			this.m_ReaderInterpreter.Text = "add &Directories";
			this.m_ReaderInterpreter.Click += new System.EventHandler(this.WriteParser);
			// 
			// contextContainer
			// 
			this.contextContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.contextContainer.Image = global::MusicTagWinApp.Properties.Resources.manageDirsToolStripMenuItem_Image;
			this.contextContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.contextContainer.Name = "manageDirsToolStripButton";
			this.contextContainer.Size = new System.Drawing.Size(23, 22);
			this.contextContainer.Text = "&Manage directorys";
			this.contextContainer.Click += new System.EventHandler(this.ComputeParser);
			// 
			// _ServerContainer
			// 
			this._ServerContainer.Name = "toolStripSeparator8";
			this._ServerContainer.Size = new System.Drawing.Size(6, 25);
			// 
			// _InstanceInterpreter
			// 
			this._InstanceInterpreter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._InstanceInterpreter.Enabled = false;
			this._InstanceInterpreter.Image = global::MusicTagWinApp.Properties.Resources.saveToolStripButton_Image;
			this._InstanceInterpreter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._InstanceInterpreter.Name = "saveToolStripButton";
			this._InstanceInterpreter.Size = new System.Drawing.Size(23, 22);
			this._InstanceInterpreter.Text = "Save(&S)";
			this._InstanceInterpreter.Click += new System.EventHandler(this.StartDispatcher);
			// 
			// m_RulesContainer
			// 
			this.m_RulesContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_RulesContainer.Enabled = false;
			this.m_RulesContainer.Image = global::MusicTagWinApp.Properties.Resources.removeTagToolStripMenuItem_Image;
			this.m_RulesContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_RulesContainer.Name = "removeTagToolStripButton";
			this.m_RulesContainer.Size = new System.Drawing.Size(23, 22);
			this.m_RulesContainer.Text = "&Remove tags";
			this.m_RulesContainer.Click += new System.EventHandler(this.DefineDispatcher);
			// 
			// serviceAdapter
			// 
			this.serviceAdapter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.serviceAdapter.Enabled = false;
			this.serviceAdapter.Image = global::MusicTagWinApp.Properties.Resources.undoToolStripMenuItem_Image;
			this.serviceAdapter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.serviceAdapter.Name = "undoToolStripButton";
			this.serviceAdapter.Size = new System.Drawing.Size(23, 22);
			this.serviceAdapter.Text = "&Undo";
			this.serviceAdapter.Click += new System.EventHandler(this.CalcDispatcher);
			// 
			// m_TagContainer
			// 
			this.m_TagContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_TagContainer.Enabled = false;
			this.m_TagContainer.Image = global::MusicTagWinApp.Properties.Resources.readTagsToolStripMenuItem_Image;
			this.m_TagContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_TagContainer.Name = "readTagsToolStripButton";
			this.m_TagContainer.Size = new System.Drawing.Size(23, 22);
			this.m_TagContainer.Text = "Read &tags";
			this.m_TagContainer.Click += new System.EventHandler(this.RunDispatcher);
			// 
			// _PrototypeContainer
			// 
			this._PrototypeContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._PrototypeContainer.Enabled = false;
			this._PrototypeContainer.Image = global::MusicTagWinApp.Properties.Resources.characterSetToolStripMenuItem_Image;
			this._PrototypeContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._PrototypeContainer.Name = "characterSetToolStripButton";
			this._PrototypeContainer.Size = new System.Drawing.Size(23, 22);
			this._PrototypeContainer.Text = "&Character Set";
			this._PrototypeContainer.Click += new System.EventHandler(this.PublishMerchant);
			// 
			// specificationAdapter
			// 
			this.specificationAdapter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.specificationAdapter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_EventAdapter,
            this._ExporterAdapter});
			this.specificationAdapter.Enabled = false;
			this.specificationAdapter.Image = global::MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
			this.specificationAdapter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.specificationAdapter.Name = "chschtToolStripButton";
			this.specificationAdapter.Size = new System.Drawing.Size(29, 22);
			this.specificationAdapter.Text = "toolStripDropDownButton1";
			// 
			// m_EventAdapter
			// 
			this.m_EventAdapter.Name = "chtToChsToolStripMenuItem";
			this.m_EventAdapter.Size = new System.Drawing.Size(144, 22);
			this.m_EventAdapter.Text = "CHT to CHS";
			this.m_EventAdapter.Click += new System.EventHandler(this.InterruptMerchant);
			// 
			// _ExporterAdapter
			// 
			this._ExporterAdapter.Name = "chsToChtToolStripMenuItem";
			this._ExporterAdapter.Size = new System.Drawing.Size(144, 22);
			this._ExporterAdapter.Text = "CHS to CHT";
			this._ExporterAdapter.Click += new System.EventHandler(this.PushMerchant);
			// 
			// m_ReaderContainer
			// 
			this.m_ReaderContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_ReaderContainer.Enabled = false;
			this.m_ReaderContainer.Image = global::MusicTagWinApp.Properties.Resources.tagsHistoryToolStripMenuItem_Image;
			this.m_ReaderContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_ReaderContainer.Name = "tagsHistoryToolStripButton";
			this.m_ReaderContainer.Size = new System.Drawing.Size(23, 22);
			this.m_ReaderContainer.Text = "Tags &History";
			this.m_ReaderContainer.Click += new System.EventHandler(this.FlushMerchant);
			// 
			// _RecordInterpreter
			// 
			this._RecordInterpreter.Name = "toolStripSeparator6";
			this._RecordInterpreter.Size = new System.Drawing.Size(6, 25);
			// 
			// m_MappingContainer
			// 
			this.m_MappingContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_MappingContainer.Image = global::MusicTagWinApp.Properties.Resources.selallfilesToolStripMenuItem_Image;
			this.m_MappingContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_MappingContainer.Name = "selallfilesToolStripButton";
			this.m_MappingContainer.Size = new System.Drawing.Size(23, 22);
			this.m_MappingContainer.Text = "Select all &files";
			this.m_MappingContainer.Click += new System.EventHandler(this.EnableDispatcher);
			// 
			// _EventContainer
			// 
			this._EventContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._EventContainer.Image = global::MusicTagWinApp.Properties.Resources.unselectAllToolStripMenuItem_Image;
			this._EventContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._EventContainer.Name = "unselectAllToolStripButton";
			this._EventContainer.Size = new System.Drawing.Size(23, 22);
			this._EventContainer.Text = "&Unselect all";
			this._EventContainer.Click += new System.EventHandler(this.TestDispatcher);
			// 
			// valContainer
			// 
			this.valContainer.Name = "toolStripSeparator3";
			this.valContainer.Size = new System.Drawing.Size(6, 25);
			// 
			// _ComparatorContainer
			// 
			this._ComparatorContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ComparatorContainer.Image = global::MusicTagWinApp.Properties.Resources.refreshToolStripMenuItem_Image;
			this._ComparatorContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ComparatorContainer.Name = "refreshToolStripButton";
			this._ComparatorContainer.Size = new System.Drawing.Size(23, 22);
			this._ComparatorContainer.Text = "&Refresh";
			this._ComparatorContainer.Click += new System.EventHandler(this.ConcatDispatcher);
			// 
			// callbackContainer
			// 
			this.callbackContainer.Name = "toolStripSeparator5";
			this.callbackContainer.Size = new System.Drawing.Size(6, 25);
			// 
			// m_ManagerContainer
			// 
			this.m_ManagerContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_ManagerContainer.Enabled = false;
			this.m_ManagerContainer.Image = global::MusicTagWinApp.Properties.Resources.picSrcToolStripMenuItem_Image;
			this.m_ManagerContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_ManagerContainer.Name = "picSrcToolStripSplitButton";
			this.m_ManagerContainer.Size = new System.Drawing.Size(32, 22);
			this.m_ManagerContainer.Text = "&Picture Sources";
			this.m_ManagerContainer.ButtonClick += new System.EventHandler(this.ReflectMerchant);
			// 
			// m_WatcherContainer
			// 
			this.m_WatcherContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_WatcherContainer.Enabled = false;
			this.m_WatcherContainer.Image = global::MusicTagWinApp.Properties.Resources.lyricSrcToolStripMenuItem_Image;
			this.m_WatcherContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_WatcherContainer.Name = "lyricSrcToolStripSplitButton";
			this.m_WatcherContainer.Size = new System.Drawing.Size(32, 22);
			this.m_WatcherContainer.Text = "&Lyric Sources";
			this.m_WatcherContainer.ButtonClick += new System.EventHandler(this.PostMerchant);
			// 
			// _InvocationContainer
			// 
			this._InvocationContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._InvocationContainer.Enabled = false;
			this._InvocationContainer.Image = global::MusicTagWinApp.Properties.Resources.combTagsSrcToolStripMenuItem_Image;
			this._InvocationContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._InvocationContainer.Name = "combTagsSrcToolStripSplitButton";
			this._InvocationContainer.Size = new System.Drawing.Size(32, 22);
			this._InvocationContainer.Text = "Combination tags";
			this._InvocationContainer.Click += new System.EventHandler(this.UpdateMerchant);
			// 
			// m_ItemContainer
			// 
			this.m_ItemContainer.Name = "toolStripSeparator10";
			this.m_ItemContainer.Size = new System.Drawing.Size(6, 25);
			// 
			// _ClassContainer
			// 
			this._ClassContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ClassContainer.Enabled = false;
			this._ClassContainer.Image = global::MusicTagWinApp.Properties.Resources.batchAutoMatchTagsToolStripButton_Image;
			this._ClassContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ClassContainer.Name = "batchAutoMatchTagsToolStripButton";
			this._ClassContainer.Size = new System.Drawing.Size(23, 22);
			this._ClassContainer.Text = "&Auto match tags";
			this._ClassContainer.Click += new System.EventHandler(this.RemoveMerchant);
			// 
			// statusContainer
			// 
			this.statusContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.statusContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dicContainer,
            this.m_RepositoryContainer,
            this.m_IndexerContainer,
            this._AnnotationContainer,
            this.m_ExpressionContainer});
			this.statusContainer.Enabled = false;
			this.statusContainer.Image = global::MusicTagWinApp.Properties.Resources.batchSaveAsLrcFileToolStripSplitButton_Image;
			this.statusContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.statusContainer.Name = "batchSaveAsLrcFileToolStripSplitButton";
			this.statusContainer.Size = new System.Drawing.Size(32, 22);
			this.statusContainer.Text = "Save as Lrc file";
			this.statusContainer.ButtonClick += new System.EventHandler(this.CancelMerchant);
			// 
			// dicContainer
			// 
			this.dicContainer.Name = "batchReformatTimetagToolStripMenuItem1";
			this.dicContainer.Size = new System.Drawing.Size(220, 22);
			this.dicContainer.Text = "Reformat timetag";
			this.dicContainer.Click += new System.EventHandler(this.CheckDispatcher);
			// 
			// m_RepositoryContainer
			// 
			this.m_RepositoryContainer.Name = "batchRemoveTimetagToolStripMenuItem1";
			this.m_RepositoryContainer.Size = new System.Drawing.Size(220, 22);
			this.m_RepositoryContainer.Text = "Remove timetag";
			this.m_RepositoryContainer.Click += new System.EventHandler(this.WriteDispatcher);
			// 
			// m_IndexerContainer
			// 
			this.m_IndexerContainer.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem1";
			this.m_IndexerContainer.Size = new System.Drawing.Size(220, 22);
			this.m_IndexerContainer.Text = "Delete lines of blank text";
			this.m_IndexerContainer.Click += new System.EventHandler(this.ComputeDispatcher);
			// 
			// _AnnotationContainer
			// 
			this._AnnotationContainer.Name = "batchDeleteHeadTagsToolStripMenuItem1";
			this._AnnotationContainer.Size = new System.Drawing.Size(220, 22);
			this._AnnotationContainer.Text = "Delete head tags";
			this._AnnotationContainer.Click += new System.EventHandler(this.CloneDispatcher);
			// 
			// m_ExpressionContainer
			// 
			this.m_ExpressionContainer.Name = "batchImportLrcFileToolStripMenuItem1";
			this.m_ExpressionContainer.Size = new System.Drawing.Size(220, 22);
			this.m_ExpressionContainer.Text = "Import Lrc file";
			this.m_ExpressionContainer.Click += new System.EventHandler(this.InvokeDispatcher);
			// 
			// baseContainer
			// 
			this.baseContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.baseContainer.Enabled = false;
			this.baseContainer.Image = global::MusicTagWinApp.Properties.Resources.batchExtractCoverToolStripButton_Image;
			this.baseContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.baseContainer.Name = "batchExtractCoverToolStripButton";
			this.baseContainer.Size = new System.Drawing.Size(23, 22);
			this.baseContainer.Text = "Extract cover";
			this.baseContainer.Click += new System.EventHandler(this.CallMerchant);
			// 
			// _ComparatorAdapter
			// 
			this._ComparatorAdapter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ComparatorAdapter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ParameterAdapter,
            this.singletonAdapter,
            this.m_InterceptorAdapter,
            this.m_CustomerAdapter});
			this._ComparatorAdapter.Enabled = false;
			this._ComparatorAdapter.Image = global::MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
			this._ComparatorAdapter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ComparatorAdapter.Name = "batchChschtToolStripButton";
			this._ComparatorAdapter.Size = new System.Drawing.Size(29, 22);
			this._ComparatorAdapter.Text = "toolStripDropDownButton1";
			// 
			// m_ParameterAdapter
			// 
			this.m_ParameterAdapter.Name = "batchTagsChtToChsToolStripMenuItem1";
			this.m_ParameterAdapter.Size = new System.Drawing.Size(249, 22);
			this.m_ParameterAdapter.Text = "Convert tags: CHT to CHS";
			this.m_ParameterAdapter.Click += new System.EventHandler(this.CountMerchant);
			// 
			// singletonAdapter
			// 
			this.singletonAdapter.Name = "batchTagsChsToChtToolStripMenuItem1";
			this.singletonAdapter.Size = new System.Drawing.Size(249, 22);
			this.singletonAdapter.Text = "Convert tags: CHS to CHT";
			this.singletonAdapter.Click += new System.EventHandler(this.PrepareMerchant);
			// 
			// m_InterceptorAdapter
			// 
			this.m_InterceptorAdapter.Name = "batchFilenameChtToChsToolStripMenuItem1";
			this.m_InterceptorAdapter.Size = new System.Drawing.Size(249, 22);
			this.m_InterceptorAdapter.Text = "Convert filename: CHT to CHS";
			this.m_InterceptorAdapter.Click += new System.EventHandler(this.MoveMerchant);
			// 
			// m_CustomerAdapter
			// 
			this.m_CustomerAdapter.Name = "batchFilenameChsToChtToolStripMenuItem1";
			this.m_CustomerAdapter.Size = new System.Drawing.Size(249, 22);
			this.m_CustomerAdapter.Text = "Convert filename: CHS to CHT";
			this.m_CustomerAdapter.Click += new System.EventHandler(this.CollectMerchant);
			// 
			// _SchemaContainer
			// 
			this._SchemaContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._SchemaContainer.Enabled = false;
			this._SchemaContainer.Image = global::MusicTagWinApp.Properties.Resources.batchFilenameRelToolStripButton_Image;
			this._SchemaContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._SchemaContainer.Name = "batchFilenameRelToolStripButton";
			this._SchemaContainer.Size = new System.Drawing.Size(23, 22);
			this._SchemaContainer.Text = "File name-related";
			this._SchemaContainer.Click += new System.EventHandler(this.ManageMerchant);
			// 
			// templateContainer
			// 
			this.templateContainer.Name = "toolStripSeparator7";
			this.templateContainer.Size = new System.Drawing.Size(6, 25);
			// 
			// m_FacadeContainer
			// 
			this.m_FacadeContainer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_FacadeContainer.Image = global::MusicTagWinApp.Properties.Resources.optionsToolStripMenuItem_Image;
			this.m_FacadeContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_FacadeContainer.Name = "optionsToolStripButton";
			this.m_FacadeContainer.Size = new System.Drawing.Size(23, 22);
			this.m_FacadeContainer.Text = "&Options";
			this.m_FacadeContainer.Click += new System.EventHandler(this.AssetMerchant);
			// 
			// stateInterpreter
			// 
			this.stateInterpreter.Filter = resources.GetString("openFileDialog1.Filter");
			this.stateInterpreter.Multiselect = true;
			this.stateInterpreter.RestoreDirectory = true;
			// 
			// _DatabaseContainer
			// 
			this._DatabaseContainer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_InfoContainer,
            this._SerializerAdapter,
            this.m_AuthenticationContainer,
            this.printerContainer,
            this.broadcasterContainer,
            this.mapperContainer,
            this.getterContainer});
			this._DatabaseContainer.Name = "pictureBoxContextMenuStrip";
			this._DatabaseContainer.Size = new System.Drawing.Size(186, 142);
			// 
			// m_InfoContainer
			// 
			this.m_InfoContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.advisorContainer,
            this.m_GlobalContainer,
            this._ExceptionContainer});
			this.m_InfoContainer.Name = "addCoverToolStripMenuItem";
			this.m_InfoContainer.Size = new System.Drawing.Size(185, 22);
			this.m_InfoContainer.Text = "Add cover";
			// 
			// advisorContainer
			// 
			this.advisorContainer.Name = "chooseLocalFileToolStripMenuItem";
			this.advisorContainer.Size = new System.Drawing.Size(202, 22);
			this.advisorContainer.Text = "Choose Local file";
			this.advisorContainer.Click += new System.EventHandler(this.AwakeDispatcher);
			// 
			// m_GlobalContainer
			// 
			this.m_GlobalContainer.Name = "searchFromWebToolStripMenuItem";
			this.m_GlobalContainer.Size = new System.Drawing.Size(202, 22);
			this.m_GlobalContainer.Text = "Search from network";
			this.m_GlobalContainer.Click += new System.EventHandler(this.QueryDispatcher);
			// 
			// _ExceptionContainer
			// 
			this._ExceptionContainer.Name = "chooseFromFileTagsToolStripMenuItem";
			this._ExceptionContainer.Size = new System.Drawing.Size(202, 22);
			this._ExceptionContainer.Text = "Choose from file tags";
			this._ExceptionContainer.Click += new System.EventHandler(this.PatchDispatcher);
			// 
			// _SerializerAdapter
			// 
			this._SerializerAdapter.Name = "changeResolutionCoverToolStripMenuItem";
			this._SerializerAdapter.Size = new System.Drawing.Size(185, 22);
			this._SerializerAdapter.Text = "Change Resolution";
			this._SerializerAdapter.Click += new System.EventHandler(this.ResetDispatcher);
			// 
			// m_AuthenticationContainer
			// 
			this.m_AuthenticationContainer.Name = "removeCoverToolStripMenuItem";
			this.m_AuthenticationContainer.Size = new System.Drawing.Size(185, 22);
			this.m_AuthenticationContainer.Text = "Remove cover";
			this.m_AuthenticationContainer.Click += new System.EventHandler(this.ValidateDispatcher);
			// 
			// printerContainer
			// 
			this.printerContainer.Name = "openCoverToolStripMenuItem";
			this.printerContainer.Size = new System.Drawing.Size(185, 22);
			this.printerContainer.Text = "Open Cover";
			this.printerContainer.Click += new System.EventHandler(this.ListDispatcher);
			// 
			// broadcasterContainer
			// 
			this.broadcasterContainer.Name = "extractCoverToolStripMenuItem";
			this.broadcasterContainer.Size = new System.Drawing.Size(185, 22);
			this.broadcasterContainer.Text = "Extract cover";
			this.broadcasterContainer.Click += new System.EventHandler(this.RestartDispatcher);
			// 
			// mapperContainer
			// 
			this.mapperContainer.Name = "toolStripSeparator4";
			this.mapperContainer.Size = new System.Drawing.Size(182, 6);
			// 
			// getterContainer
			// 
			this.getterContainer.Name = "coverTypeToolStripMenuItem";
			this.getterContainer.Size = new System.Drawing.Size(185, 22);
			this.getterContainer.Text = "Cover Type";
			// 
			// m_FactoryContainer
			// 
			this.m_FactoryContainer.RestoreDirectory = true;
			// 
			// publisherContainer
			// 
			this.publisherContainer.AutoPopDelay = 5000;
			this.publisherContainer.InitialDelay = 500;
			this.publisherContainer.ReshowDelay = 100;
			this.publisherContainer.ShowAlways = true;
			// 
			// m_RuleInterpreter
			// 
			this.m_RuleInterpreter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_RuleInterpreter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.m_RuleInterpreter.Location = new System.Drawing.Point(0, 50);
			this.m_RuleInterpreter.Name = "splitContainer1";
			this.m_RuleInterpreter.Panel1.Controls.Add(this.m_IssuerInterpreter);
			this.m_RuleInterpreter.Panel1MinSize = 320;
			// 
			// m_RuleInterpreter.Panel2
			// 
			this.m_RuleInterpreter.Panel2.Controls.Add(this.queueContainer);
			this.m_RuleInterpreter.Panel2.Controls.Add(this._BroadcasterAdapter);
			this.m_RuleInterpreter.Panel2.Controls.Add(this._CreatorContainer);
			this.m_RuleInterpreter.Panel2.SizeChanged += new System.EventHandler(this.PopMerchant);
			this.m_RuleInterpreter.Size = new System.Drawing.Size(1589, 856);
			this.m_RuleInterpreter.SplitterDistance = 320;
			this.m_RuleInterpreter.SplitterWidth = 6;
			this.m_RuleInterpreter.TabIndex = 38;
			this.m_RuleInterpreter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.DisableMerchant);
			// 
			// _BroadcasterAdapter
			// 
			this._BroadcasterAdapter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.factoryAdapter,
            this.m_AdvisorAdapter,
            this.globalAdapter});
			this._BroadcasterAdapter.Location = new System.Drawing.Point(0, 806);
			this._BroadcasterAdapter.Name = "statusStrip2";
			this._BroadcasterAdapter.Size = new System.Drawing.Size(1263, 27);
			this._BroadcasterAdapter.SizingGrip = false;
			this._BroadcasterAdapter.TabIndex = 32;
			this._BroadcasterAdapter.Text = "statusStrip2";
			this._BroadcasterAdapter.SizeChanged += new System.EventHandler(this.FindMerchant);
			// 
			// factoryAdapter
			// 
			this.factoryAdapter.Name = "filterToolStripStatusLabel";
			this.factoryAdapter.Size = new System.Drawing.Size(39, 22);
			this.factoryAdapter.Text = "Filter:";
			// 
			// m_AdvisorAdapter
			// 
			this.m_AdvisorAdapter.AutoSize = false;
			this.m_AdvisorAdapter.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this.m_AdvisorAdapter.Name = "filterToolStripTextBox";
			this.m_AdvisorAdapter.Size = new System.Drawing.Size(500, 21);
			this.m_AdvisorAdapter.TextChanged += new System.EventHandler(this.SearchMerchant);
			// 
			// globalAdapter
			// 
			this.globalAdapter.AutoSize = false;
			this.globalAdapter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.globalAdapter.Image = ((System.Drawing.Image)(resources.GetObject("filterToolStripDropDownButton.Image")));
			this.globalAdapter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.globalAdapter.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.globalAdapter.Name = "filterToolStripDropDownButton";
			this.globalAdapter.Size = new System.Drawing.Size(100, 21);
			// 
			// _CreatorContainer
			// 
			this._CreatorContainer.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._CreatorContainer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.consumerContainer,
            this.attributeContainer,
            this.paramContainer});
			this._CreatorContainer.Location = new System.Drawing.Point(0, 833);
			this._CreatorContainer.Name = "statusStrip1";
			this._CreatorContainer.Size = new System.Drawing.Size(1263, 23);
			this._CreatorContainer.TabIndex = 1;
			this._CreatorContainer.Text = "statusStrip1";
			// 
			// consumerContainer
			// 
			this.consumerContainer.AutoSize = false;
			this.consumerContainer.Name = "seledFilesToolStripStatusLabel";
			this.consumerContainer.Size = new System.Drawing.Size(190, 18);
			this.consumerContainer.Text = "0 (00:00:00 0Byte) ";
			this.consumerContainer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// attributeContainer
			// 
			this.attributeContainer.BackColor = System.Drawing.Color.Transparent;
			this.attributeContainer.Name = "toolSeparator1";
			this.attributeContainer.Size = new System.Drawing.Size(6, 23);
			// 
			// paramContainer
			// 
			this.paramContainer.Name = "allFilesToolStripStatusLabel";
			this.paramContainer.Size = new System.Drawing.Size(118, 18);
			this.paramContainer.Text = "0 (00:00:00 0Byte) ";
			this.paramContainer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComposerProductStruct
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(1589, 906);
			this.Controls.Add(this.m_RuleInterpreter);
			this.Controls.Add(this.methodInterpreter);
			this.Controls.Add(this.m_ProxyInterpreter);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.m_ProxyInterpreter;
			this.Name = "FormMain";
			this.Text = "Music Tag";
			this.SizeChanged += new System.EventHandler(this.VisitMerchant);
			this.m_ProxyInterpreter.ResumeLayout(false);
			this.m_ProxyInterpreter.PerformLayout();
			this.methodInterpreter.ResumeLayout(false);
			this.methodInterpreter.PerformLayout();
			this._DatabaseContainer.ResumeLayout(false);
			this.poolContainer.ResumeLayout(false);
			this._SetterContainer.ResumeLayout(false);
			this.m_DefinitionAdapter.ResumeLayout(false);
			this.m_RuleInterpreter.Panel1.ResumeLayout(false);
			this.m_RuleInterpreter.Panel2.ResumeLayout(false);
			this.m_RuleInterpreter.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_RuleInterpreter)).EndInit();
			this.m_RuleInterpreter.ResumeLayout(false);
			this.m_IssuerInterpreter.ResumeLayout(false);
			this.m_IssuerInterpreter.PerformLayout();
			this._ParameterContainer.ResumeLayout(false);
			this.m_InterceptorContainer.ResumeLayout(false);
			this.m_CodeContainer.ResumeLayout(false);
			this.clientContainer.ResumeLayout(false);
			this._ProductAdapter.ResumeLayout(false);
			this.interpreterAdapter.ResumeLayout(false);
			this.interpreterAdapter.PerformLayout();
			this.m_AdapterAdapter.ResumeLayout(false);
			this.dispatcherAdapter.ResumeLayout(false);
			this.dispatcherAdapter.PerformLayout();
			this.identifierAdapter.ResumeLayout(false);
			this.m_PredicateContainer.ResumeLayout(false);
			this._RoleContainer.ResumeLayout(false);
			this.m_WriterContainer.ResumeLayout(false);
			this.databaseAdapter.ResumeLayout(false);
			this.helperContainer.ResumeLayout(false);
			this.m_AlgoContainer.ResumeLayout(false);
			this.wrapperInterpreter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.iteratorInterpreter)).EndInit();
			this._ProcInterpreter.ResumeLayout(false);
			this._ProcInterpreter.PerformLayout();
			this.containerContainer.ResumeLayout(false);
			this._BroadcasterAdapter.ResumeLayout(false);
			this._BroadcasterAdapter.PerformLayout();
			this._CreatorContainer.ResumeLayout(false);
			this._CreatorContainer.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip m_ProxyInterpreter;
		private System.Windows.Forms.ToolStripMenuItem _PageInterpreter;
		private System.Windows.Forms.ToolStripMenuItem m_QueueInterpreter;
		private System.Windows.Forms.ToolStripMenuItem m_TokenizerContainer;
		private System.Windows.Forms.ToolStripMenuItem errorContainer;
		private System.Windows.Forms.ToolStripMenuItem _InstanceContainer;
		private System.Windows.Forms.ToolStripMenuItem descriptorInterpreter;
		private System.Windows.Forms.ToolStripMenuItem _DispatcherContainer;
		private System.Windows.Forms.ToolStripMenuItem m_PrinterInterpreter;
		private System.Windows.Forms.FlowLayoutPanel m_IssuerInterpreter;
		private System.Windows.Forms.Label candidateInterpreter;
		private System.Windows.Forms.ComboBox messageInterpreter;
		private System.Windows.Forms.Label collectionInterpreter;
		private System.Windows.Forms.FlowLayoutPanel m_InterceptorContainer;
		private System.Windows.Forms.ComboBox _AttrInterpreter;
		private System.Windows.Forms.Button m_CustomerContainer;
		private System.Windows.Forms.Label _ItemInterpreter;
		private System.Windows.Forms.FlowLayoutPanel m_CodeContainer;
		private System.Windows.Forms.ComboBox _StatusInterpreter;
		private System.Windows.Forms.Button m_DefinitionContainer;
		private System.Windows.Forms.Label _DicInterpreter;
		private System.Windows.Forms.FlowLayoutPanel clientContainer;
		private System.Windows.Forms.ComboBox _RepositoryInterpreter;
		private System.Windows.Forms.Button serializerContainer;
		private System.Windows.Forms.FlowLayoutPanel _ProductAdapter;
		private System.Windows.Forms.FlowLayoutPanel interpreterAdapter;
		private System.Windows.Forms.Label _ContainerAdapter;
		private System.Windows.Forms.FlowLayoutPanel m_AdapterAdapter;
		private System.Windows.Forms.ComboBox m_ResolverAdapter;
		private System.Windows.Forms.Button m_ParserAdapter;
		private System.Windows.Forms.FlowLayoutPanel dispatcherAdapter;
		private System.Windows.Forms.Label _MerchantAdapter;
		private System.Windows.Forms.FlowLayoutPanel identifierAdapter;
		private System.Windows.Forms.ComboBox _ParamsAdapter;
		private System.Windows.Forms.Button algoAdapter;
		private System.Windows.Forms.Label _IndexerInterpreter;
		private System.Windows.Forms.FlowLayoutPanel m_PredicateContainer;
		private System.Windows.Forms.ComboBox annotationInterpreter;
		private System.Windows.Forms.Button _InitializerContainer;
		private System.Windows.Forms.Label expressionInterpreter;
		private System.Windows.Forms.FlowLayoutPanel _RoleContainer;
		private System.Windows.Forms.ComboBox connectionInterpreter;
		private System.Windows.Forms.Button propertyContainer;
		private System.Windows.Forms.Label m_BaseInterpreter;
		private System.Windows.Forms.FlowLayoutPanel m_WriterContainer;
		private System.Windows.Forms.ComboBox m_ModelInterpreter;
		private System.Windows.Forms.Button strategyContainer;
		private System.Windows.Forms.Label m_SystemAdapter;
		private System.Windows.Forms.FlowLayoutPanel databaseAdapter;
		private System.Windows.Forms.ComboBox _InfoAdapter;
		private System.Windows.Forms.Button m_AuthenticationAdapter;
		private System.Windows.Forms.Label classInterpreter;
		private System.Windows.Forms.FlowLayoutPanel helperContainer;
		private System.Windows.Forms.ComboBox tagInterpreter;
		private System.Windows.Forms.Button _RequestContainer;
		private System.Windows.Forms.Label _SchemaInterpreter;
		private System.Windows.Forms.FlowLayoutPanel m_AlgoContainer;
		private System.Windows.Forms.ComboBox m_MockInterpreter;
		private System.Windows.Forms.Button _SystemContainer;
		private System.Windows.Forms.Button m_ProcessContainer;
		private System.Windows.Forms.FlowLayoutPanel wrapperInterpreter;
		private System.Windows.Forms.PictureBox iteratorInterpreter;
		private System.Windows.Forms.FlowLayoutPanel _ProcInterpreter;
		private System.Windows.Forms.Label tokenContainer;
		private System.Windows.Forms.Label _ServiceContainer;
		private System.Windows.Forms.Label productContainer;
		private System.Windows.Forms.Label _InterpreterContainer;
		private System.Windows.Forms.CheckBox m_ThreadContainer;
		private System.Windows.Forms.FlowLayoutPanel containerContainer;
		private System.Windows.Forms.Button _AdapterContainer;
		private System.Windows.Forms.Label resolverContainer;
		private System.Windows.Forms.Button _ParserContainer;
		private System.Windows.Forms.Panel stateContainer;
		private MusicTagWinApp.Watchers.Tests queueContainer;
		private System.Windows.Forms.ContextMenuStrip poolContainer;
		private System.Windows.Forms.ToolStripMenuItem m_ConfigContainer;
		private System.Windows.Forms.ContextMenuStrip _SetterContainer;
		private System.Windows.Forms.ToolStripMenuItem m_BridgeContainer;
		private System.Windows.Forms.ToolStripMenuItem m_ProducerContainer;
		private System.Windows.Forms.ToolStripMenuItem pageContainer;
		private System.Windows.Forms.ToolStripMenuItem descriptorContainer;
		private System.Windows.Forms.ToolStripMenuItem procContainer;
		private System.Windows.Forms.ToolStripSeparator m_StructContainer;
		private System.Windows.Forms.ToolStripMenuItem m_StubContainer;
		private System.Windows.Forms.ToolStripMenuItem _ListenerContainer;
		private System.Windows.Forms.ToolStripMenuItem _VisitorContainer;
		private System.Windows.Forms.ToolStripMenuItem methodContainer;
		private System.ComponentModel.IContainer m_StubInterpreter;
		private System.Windows.Forms.Timer proxyContainer;
		private System.Windows.Forms.Timer iteratorContainer;
		private System.Windows.Forms.Timer decoratorAdapter;
		private System.Windows.Forms.Timer _MappingAdapter;
		private System.Windows.Forms.Timer configurationAdapter;
		private System.Windows.Forms.NotifyIcon _CodeAdapter;
		private System.Windows.Forms.ContextMenuStrip m_DefinitionAdapter;
		private System.Windows.Forms.ToolStripMenuItem m_ClientAdapter;
		private System.Windows.Forms.ToolStrip methodInterpreter;
		private System.Windows.Forms.ToolStripButton workerContainer;
		private System.Windows.Forms.ToolStripButton m_ReaderInterpreter;
		private System.Windows.Forms.ToolStripButton contextContainer;
		private System.Windows.Forms.ToolStripSeparator _ServerContainer;
		private System.Windows.Forms.ToolStripButton _InstanceInterpreter;
		private System.Windows.Forms.ToolStripButton m_RulesContainer;
		private System.Windows.Forms.ToolStripButton serviceAdapter;
		private System.Windows.Forms.ToolStripButton m_TagContainer;
		private System.Windows.Forms.ToolStripButton _PrototypeContainer;
		private System.Windows.Forms.ToolStripDropDownButton specificationAdapter;
		private System.Windows.Forms.ToolStripMenuItem m_EventAdapter;
		private System.Windows.Forms.ToolStripMenuItem _ExporterAdapter;
		private System.Windows.Forms.ToolStripButton m_ReaderContainer;
		private System.Windows.Forms.ToolStripSeparator _RecordInterpreter;
		private System.Windows.Forms.ToolStripButton m_MappingContainer;
		private System.Windows.Forms.ToolStripButton _EventContainer;
		private System.Windows.Forms.ToolStripSeparator valContainer;
		private System.Windows.Forms.ToolStripButton _ComparatorContainer;
		private System.Windows.Forms.ToolStripSeparator callbackContainer;
		private System.Windows.Forms.ToolStripSplitButton m_ManagerContainer;
		private System.Windows.Forms.ToolStripSplitButton m_WatcherContainer;
		private System.Windows.Forms.ToolStripSplitButton _InvocationContainer;
		private System.Windows.Forms.ToolStripSeparator m_ItemContainer;
		private System.Windows.Forms.ToolStripButton _ClassContainer;
		private System.Windows.Forms.ToolStripSplitButton statusContainer;
		private System.Windows.Forms.ToolStripMenuItem dicContainer;
		private System.Windows.Forms.ToolStripMenuItem m_RepositoryContainer;
		private System.Windows.Forms.ToolStripMenuItem m_IndexerContainer;
		private System.Windows.Forms.ToolStripMenuItem _AnnotationContainer;
		private System.Windows.Forms.ToolStripMenuItem m_ExpressionContainer;
		private System.Windows.Forms.ToolStripButton baseContainer;
		private System.Windows.Forms.ToolStripDropDownButton _ComparatorAdapter;
		private System.Windows.Forms.ToolStripMenuItem m_ParameterAdapter;
		private System.Windows.Forms.ToolStripMenuItem singletonAdapter;
		private System.Windows.Forms.ToolStripMenuItem m_InterceptorAdapter;
		private System.Windows.Forms.ToolStripMenuItem m_CustomerAdapter;
		private System.Windows.Forms.ToolStripButton _SchemaContainer;
		private System.Windows.Forms.ToolStripSeparator templateContainer;
		private System.Windows.Forms.ToolStripButton m_FacadeContainer;
		private System.Windows.Forms.OpenFileDialog stateInterpreter;
		private System.Windows.Forms.ContextMenuStrip _DatabaseContainer;
		private System.Windows.Forms.ToolStripMenuItem m_InfoContainer;
		private System.Windows.Forms.ToolStripMenuItem advisorContainer;
		private System.Windows.Forms.ToolStripMenuItem m_GlobalContainer;
		private System.Windows.Forms.ToolStripMenuItem _ExceptionContainer;
		private System.Windows.Forms.ToolStripMenuItem _SerializerAdapter;
		private System.Windows.Forms.ToolStripMenuItem m_AuthenticationContainer;
		private System.Windows.Forms.ToolStripMenuItem printerContainer;
		private System.Windows.Forms.ToolStripMenuItem broadcasterContainer;
		private System.Windows.Forms.ToolStripSeparator mapperContainer;
		private System.Windows.Forms.ToolStripMenuItem getterContainer;
		private MusicTag.Producers.ExporterOrderProducer m_RuleInterpreter;
		private System.Windows.Forms.StatusStrip _BroadcasterAdapter;
		private System.Windows.Forms.ToolStripStatusLabel factoryAdapter;
		private System.Windows.Forms.ToolStripTextBox m_AdvisorAdapter;
		private System.Windows.Forms.ToolStripDropDownButton globalAdapter;
		private System.Windows.Forms.StatusStrip _CreatorContainer;
		private System.Windows.Forms.ToolStripStatusLabel consumerContainer;
		private System.Windows.Forms.ToolStripSeparator attributeContainer;
		private System.Windows.Forms.ToolStripStatusLabel paramContainer;
		private System.Windows.Forms.ToolStripMenuItem _TaskContainer;
		private System.Windows.Forms.ToolStripMenuItem _ValueInterpreter;
		private System.Windows.Forms.ToolStripMenuItem m_FieldContainer;
		private System.Windows.Forms.ToolStripSeparator creatorInterpreter;
		private System.Windows.Forms.ToolStripMenuItem m_ConsumerInterpreter;
		private System.Windows.Forms.ToolStripMenuItem policyContainer;
		private System.Windows.Forms.ToolStripMenuItem _ExporterContainer;
		private System.Windows.Forms.ToolStripMenuItem m_RegContainer;
		private System.Windows.Forms.ToolStripMenuItem m_TokenizerAdapter;
		private System.Windows.Forms.ToolStripMenuItem _ObjectAdapter;
		private System.Windows.Forms.ToolStripMenuItem valAdapter;
		private System.Windows.Forms.ToolStripMenuItem m_ValueContainer;
		private System.Windows.Forms.ToolStripSeparator m_ParamInterpreter;
		private System.Windows.Forms.ToolStripMenuItem _AttributeInterpreter;
		private System.Windows.Forms.ToolStripMenuItem m_RegInterpreter;
		private System.Windows.Forms.ToolStripMenuItem decoratorContainer;
		private System.Windows.Forms.ToolStripMenuItem registryContainer;
		private System.Windows.Forms.ToolStripSeparator configurationContainer;
		private System.Windows.Forms.ToolStripMenuItem m_TokenAdapter;
		private System.Windows.Forms.ToolStripMenuItem m_FilterContainer;
		private System.Windows.Forms.ToolStripMenuItem m_SpecificationContainer;
		private System.Windows.Forms.ToolStripMenuItem m_RefContainer;
		private System.Windows.Forms.ToolStripMenuItem _ProccesorContainer;
		private System.Windows.Forms.ToolStripMenuItem objectContainer;
		private System.Windows.Forms.ToolStripMenuItem _ImporterContainer;
		private System.Windows.Forms.ToolStripMenuItem _ReponseContainer;
		private System.Windows.Forms.ToolStripMenuItem accountContainer;
		private System.Windows.Forms.ToolStripMenuItem m_ObserverContainer;
		private System.Windows.Forms.ToolStripMenuItem composerContainer;
		private System.Windows.Forms.ToolStripMenuItem _TestsContainer;
		private System.Windows.Forms.ToolStripMenuItem m_UtilsContainer;
		private System.Windows.Forms.ToolStripMenuItem m_ModelContainer;
		private System.Windows.Forms.ToolStripMenuItem _RecordContainer;
		private System.Windows.Forms.ToolStripMenuItem _RuleContainer;
		private System.Windows.Forms.ToolStripMenuItem _IssuerContainer;
		private System.Windows.Forms.ToolStripMenuItem m_CandidateContainer;
		private System.Windows.Forms.ToolStripMenuItem m_MessageContainer;
		private System.Windows.Forms.ToolStripMenuItem collectionContainer;
		private System.Windows.Forms.ToolStripMenuItem _AttrContainer;
		private System.Windows.Forms.ToolStripMenuItem connectionContainer;
		private System.Windows.Forms.ToolStripMenuItem _MockContainer;
		private System.Windows.Forms.ToolStripMenuItem m_ImporterAdapter;
		private System.Windows.Forms.ToolStripMenuItem _PolicyAdapter;
		private System.Windows.Forms.ToolStripMenuItem _RulesAdapter;
		private System.Windows.Forms.ToolStripMenuItem mapperAdapter;
		private System.Windows.Forms.ToolStripMenuItem _GetterAdapter;
		private System.Windows.Forms.ToolStripMenuItem _ExceptionInterpreter;
		private System.Windows.Forms.ToolStripMenuItem merchantContainer;
		private System.Windows.Forms.ToolStripMenuItem _IdentifierContainer;
		private System.Windows.Forms.ToolStripMenuItem _ParamsContainer;
		private System.Windows.Forms.ToolStripMenuItem wrapperContainer;
		private System.Windows.Forms.ToolStripMenuItem _RegistryAdapter;
		private System.Windows.Forms.ToolStripMenuItem _ProccesorInterpreter;
		private System.Windows.Forms.SaveFileDialog m_FactoryContainer;
		private System.Windows.Forms.ToolTip publisherContainer;
		private System.Windows.Forms.Button m_SingletonContainer;
		private System.Windows.Forms.FlowLayoutPanel _ParameterContainer;
	}
}
