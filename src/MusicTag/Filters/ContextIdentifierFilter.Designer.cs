using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace MusicTag.Filters
{
    internal partial class ContextIdentifierFilter : Form
    {
        /// <summary>
        /// 初始化窗体组件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TestError()
        {
            this.roleProduct = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContextIdentifierFilter));
            this.descriptorProduct = new System.Windows.Forms.MenuStrip();
            this._IteratorProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PredicateSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.helperProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.mockSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.utilsProduct = new System.Windows.Forms.ToolStripSeparator();
            this.consumerProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.callbackProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ConfigProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ProcessSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.helperSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_GlobalProduct = new System.Windows.Forms.ToolStripSeparator();
            this.m_StatusProduct = new System.Windows.Forms.ToolStripMenuItem();
            this._InitializerProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ProcessProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_VisitorProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.annotationProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TagProduct = new System.Windows.Forms.ToolStripSeparator();
            this.m_AdapterSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.definitionSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.dispatcherProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.proxySetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ConnectionSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.comparatorProduct = new System.Windows.Forms.ToolStripMenuItem();
            this._SystemProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PageProduct = new System.Windows.Forms.ToolStripMenuItem();
            this._ObjectSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.reponseSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ConfigurationSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.productSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_SetterSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._TemplateSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._PropertySetter = new System.Windows.Forms.ToolStripMenuItem();
            this._FacadeSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._ParameterSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.valSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ContainerSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._ExpressionSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._ImporterSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.requestSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._TokenSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_InvocationSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._InterpreterSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.dicSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._StateProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_StrategyProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ServerProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.producerProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_BridgeProduct = new System.Windows.Forms.ToolStripMenuItem();
            this._InterceptorProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_RefProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.paramSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._AnnotationSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ConnectionProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.getterProduct = new System.Windows.Forms.ToolStrip();
            this._PrinterSetter = new System.Windows.Forms.ToolStripButton();
            this.rulesProduct = new System.Windows.Forms.ToolStripButton();
            this.valueSetter = new System.Windows.Forms.ToolStripButton();
            this.methodSetter = new System.Windows.Forms.ToolStripSeparator();
            this._FacadeProduct = new System.Windows.Forms.ToolStripButton();
            this.m_ParamsProduct = new System.Windows.Forms.ToolStripButton();
            this._AccountSetter = new System.Windows.Forms.ToolStripButton();
            this.eventSetter = new System.Windows.Forms.ToolStripButton();
            this.m_BaseProduct = new System.Windows.Forms.ToolStripButton();
            this.m_RulesSetter = new System.Windows.Forms.ToolStripButton();
            this._ValProduct = new System.Windows.Forms.ToolStripSeparator();
            this.repositoryProduct = new System.Windows.Forms.ToolStripButton();
            this.wrapperProduct = new System.Windows.Forms.ToolStripButton();
            this._PolicyProduct = new System.Windows.Forms.ToolStripSeparator();
            this.schemaProduct = new System.Windows.Forms.ToolStripButton();
            this.m_IndexerProduct = new System.Windows.Forms.ToolStripSeparator();
            this._CustomerSetter = new System.Windows.Forms.ToolStripSplitButton();
            this._ServiceSetter = new System.Windows.Forms.ToolStripSplitButton();
            this.m_ErrorSetter = new System.Windows.Forms.ToolStripSplitButton();
            this.watcherSetter = new System.Windows.Forms.ToolStripSeparator();
            this.m_ItemSetter = new System.Windows.Forms.ToolStripButton();
            this.m_ProccesorSetter = new System.Windows.Forms.ToolStripSplitButton();
            this._ResolverSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.databaseSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.algoSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._ReaderSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_InstanceSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._ClassSetter = new System.Windows.Forms.ToolStripButton();
            this.creatorSetter = new System.Windows.Forms.ToolStripButton();
            this.parserSetter = new System.Windows.Forms.ToolStripSeparator();
            this.m_IdentifierSetter = new System.Windows.Forms.ToolStripButton();
            this.m_WriterProduct = new System.Windows.Forms.OpenFileDialog();
            this.singletonProduct = new System.Windows.Forms.ContextMenuStrip(this.roleProduct);
            this._TestsProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.authenticationProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.poolProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.strategySetter = new System.Windows.Forms.ToolStripMenuItem();
            this.merchantProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_RefSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._AttrProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.m_SerializerProduct = new System.Windows.Forms.ToolStripSeparator();
            this.m_StubProduct = new System.Windows.Forms.ToolStripMenuItem();
            this._MapperProduct = new System.Windows.Forms.SaveFileDialog();
            this.procProduct = new System.Windows.Forms.ToolTip(this.roleProduct);
            this.mappingProduct = new System.Windows.Forms.Button();
            this.m_ManagerProduct = new System.Windows.Forms.Button();
            this.filterProduct = new System.Windows.Forms.Button();
            this._ObserverProduct = new System.Windows.Forms.Button();
            this._CodeSetter = new System.Windows.Forms.Button();
            this.contextSetter = new System.Windows.Forms.Button();
            this.m_InfoProduct = new System.Windows.Forms.Button();
            this._TaskProduct = new System.Windows.Forms.Button();
            this._ModelProduct = new System.Windows.Forms.Button();
            this.m_MerchantSetter = new System.Windows.Forms.Button();
            this.m_RuleProduct = new System.Windows.Forms.Button();
            this.m_CollectionProduct = new System.Windows.Forms.Button();
            this._TokenizerProduct = new System.Windows.Forms.Button();
            this.m_MessageProduct = new System.Windows.Forms.CheckBox();
            this.m_CandidateSetter = new System.Windows.Forms.ContextMenuStrip(this.roleProduct);
            this.m_AttributeSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_AdvisorSetter = new System.Windows.Forms.ContextMenuStrip(this.roleProduct);
            this.m_ListenerSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._IssuerSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.iteratorSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._StateSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._FieldSetter = new System.Windows.Forms.ToolStripMenuItem();
            this._PrototypeSetter = new System.Windows.Forms.ToolStripSeparator();
            this.m_RoleSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.threadSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_WorkerSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.getterSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DescriptorSetter = new System.Windows.Forms.Timer(this.roleProduct);
            this._RegSetter = new System.Windows.Forms.Timer(this.roleProduct);
            this.visitorSetter = new System.Windows.Forms.Timer(this.roleProduct);
            this.m_RepositorySetter = new System.Windows.Forms.Timer(this.roleProduct);
            this.m_ContainerProduct = new MusicTag.Producers.MethodConfiguration();
            this.expressionProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.importerProduct = new System.Windows.Forms.Label();
            this._PublisherProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.requestProduct = new System.Windows.Forms.ComboBox();
            this.tokenProduct = new System.Windows.Forms.Label();
            this.queueProduct = new System.Windows.Forms.FlowLayoutPanel();
            this._InvocationProduct = new System.Windows.Forms.ComboBox();
            this._WatcherProduct = new System.Windows.Forms.Label();
            this._ClientProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.m_ProccesorProduct = new System.Windows.Forms.ComboBox();
            this._ResolverProduct = new System.Windows.Forms.Label();
            this.composerProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.m_DatabaseProduct = new System.Windows.Forms.ComboBox();
            this.m_ExceptionSetter = new System.Windows.Forms.FlowLayoutPanel();
            this.registrySetter = new System.Windows.Forms.FlowLayoutPanel();
            this._DecoratorSetter = new System.Windows.Forms.Label();
            this.recordSetter = new System.Windows.Forms.FlowLayoutPanel();
            this.m_ExporterSetter = new System.Windows.Forms.ComboBox();
            this.m_ServerSetter = new System.Windows.Forms.FlowLayoutPanel();
            this._ProducerSetter = new System.Windows.Forms.Label();
            this.bridgeSetter = new System.Windows.Forms.FlowLayoutPanel();
            this._InterceptorSetter = new System.Windows.Forms.ComboBox();
            this.algoProduct = new System.Windows.Forms.Label();
            this.m_BroadcasterProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.readerProduct = new System.Windows.Forms.ComboBox();
            this.m_InstanceProduct = new System.Windows.Forms.Label();
            this.m_FactoryProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.m_InterpreterProduct = new System.Windows.Forms.ComboBox();
            this.classProduct = new System.Windows.Forms.Label();
            this._StructProduct = new System.Windows.Forms.FlowLayoutPanel();
            this._ParameterProduct = new System.Windows.Forms.ComboBox();
            this.m_CollectionSetter = new System.Windows.Forms.Label();
            this._SingletonSetter = new System.Windows.Forms.FlowLayoutPanel();
            this.m_TestsSetter = new System.Windows.Forms.ComboBox();
            this._ItemProduct = new System.Windows.Forms.Label();
            this._SpecificationProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.m_EventProduct = new System.Windows.Forms.ComboBox();
            this._CreatorProduct = new System.Windows.Forms.Label();
            this.m_ContextProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.m_DicProduct = new System.Windows.Forms.ComboBox();
            this.m_ParamProduct = new System.Windows.Forms.FlowLayoutPanel();
            this._RegProduct = new System.Windows.Forms.PictureBox();
            this._FieldProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.m_AdapterProduct = new System.Windows.Forms.Label();
            this.accountProduct = new System.Windows.Forms.Label();
            this.exceptionProduct = new System.Windows.Forms.Label();
            this.m_RegistryProduct = new System.Windows.Forms.Label();
            this._DecoratorProduct = new System.Windows.Forms.FlowLayoutPanel();
            this.recordProduct = new System.Windows.Forms.Button();
            this.m_ExporterProduct = new System.Windows.Forms.Label();
            this.codeProduct = new System.Windows.Forms.Button();
            this._WriterSetter = new System.Windows.Forms.Panel();
            this.initializerSetter = new MusicTag.Exporters.FilterParserExporter();
            this.m_AttrSetter = new System.Windows.Forms.StatusStrip();
            this._MapperSetter = new System.Windows.Forms.ToolStripStatusLabel();
            this._AuthenticationSetter = new System.Windows.Forms.ToolStripTextBox();
            this._PoolSetter = new System.Windows.Forms.ToolStripDropDownButton();
            this.m_UtilsSetter = new System.Windows.Forms.StatusStrip();
            this.m_ConsumerSetter = new System.Windows.Forms.ToolStripStatusLabel();
            this._StatusSetter = new System.Windows.Forms.ToolStripSeparator();
            this._GlobalSetter = new System.Windows.Forms.ToolStripStatusLabel();
            this.descriptorProduct.SuspendLayout();
            this.getterProduct.SuspendLayout();
            this.singletonProduct.SuspendLayout();
            this.m_CandidateSetter.SuspendLayout();
            this.m_AdvisorSetter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ContainerProduct)).BeginInit();
            this.m_ContainerProduct.Panel1.SuspendLayout();
            this.m_ContainerProduct.Panel2.SuspendLayout();
            this.m_ContainerProduct.SuspendLayout();
            this.expressionProduct.SuspendLayout();
            this._PublisherProduct.SuspendLayout();
            this.queueProduct.SuspendLayout();
            this._ClientProduct.SuspendLayout();
            this.composerProduct.SuspendLayout();
            this.m_ExceptionSetter.SuspendLayout();
            this.registrySetter.SuspendLayout();
            this.recordSetter.SuspendLayout();
            this.m_ServerSetter.SuspendLayout();
            this.bridgeSetter.SuspendLayout();
            this.m_BroadcasterProduct.SuspendLayout();
            this.m_FactoryProduct.SuspendLayout();
            this._StructProduct.SuspendLayout();
            this._SingletonSetter.SuspendLayout();
            this._SpecificationProduct.SuspendLayout();
            this.m_ContextProduct.SuspendLayout();
            this.m_ParamProduct.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._RegProduct)).BeginInit();
            this._FieldProduct.SuspendLayout();
            this._DecoratorProduct.SuspendLayout();
            this.m_AttrSetter.SuspendLayout();
            this.m_UtilsSetter.SuspendLayout();
            this.SuspendLayout();
            // 
            // descriptorProduct
            // 
            this.descriptorProduct.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._IteratorProduct,
            this._InitializerProduct,
            this.comparatorProduct,
            this._ObjectSetter,
            this._FacadeSetter,
            this._StateProduct,
            this.m_ServerProduct,
            this.m_RefProduct});
            this.descriptorProduct.Location = new System.Drawing.Point(0, 0);
            this.descriptorProduct.Name = "menuStrip1";
            this.descriptorProduct.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.descriptorProduct.Size = new System.Drawing.Size(1589, 25);
            this.descriptorProduct.TabIndex = 1;
            this.descriptorProduct.Text = "menuStrip1";
            // 
            // _IteratorProduct
            // 
            this._IteratorProduct.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_PredicateSetter,
            this.helperProduct,
            this.mockSetter,
            this.utilsProduct,
            this.consumerProduct,
            this.callbackProduct,
            this.m_ConfigProduct,
            this.m_ProcessSetter,
            this.helperSetter,
            this.m_GlobalProduct,
            this.m_StatusProduct});
            this._IteratorProduct.Name = "fileToolStripMenuItem";
            this._IteratorProduct.ShortcutKeyDisplayString = "";
            this._IteratorProduct.Size = new System.Drawing.Size(39, 21);
            this._IteratorProduct.Text = "&File";
            // 
            // m_PredicateSetter
            // 
            this.m_PredicateSetter.Image = global::MusicTagWinApp.Properties.Resources.CloneCandidate();
            this.m_PredicateSetter.Name = "chgDirToolStripMenuItem";
            this.m_PredicateSetter.ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control;
            this.m_PredicateSetter.Size = new System.Drawing.Size(222, 22);
            this.m_PredicateSetter.Text = "Change &directory";
            this.m_PredicateSetter.Click += new System.EventHandler(this.FlushTemplate);
            // 
            // helperProduct
            // 
            this.helperProduct.Image = global::MusicTagWinApp.Properties.Resources.PrepareMethod();
            this.helperProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helperProduct.Name = "addDirsToolStripMenuItem";
            this.helperProduct.Size = new System.Drawing.Size(222, 22);
            this.helperProduct.Text = "&Add directory";
            this.helperProduct.Click += new System.EventHandler(this.GetTemplate);
            // 
            // mockSetter
            // 
            this.mockSetter.Image = global::MusicTagWinApp.Properties.Resources.DestroyAttribute();
            this.mockSetter.Name = "manageDirsToolStripMenuItem";
            this.mockSetter.Size = new System.Drawing.Size(222, 22);
            this.mockSetter.Text = "&Manage directorys";
            this.mockSetter.Click += new System.EventHandler(this.InstantiateTemplate);
            // 
            // utilsProduct
            // 
            this.utilsProduct.Name = "toolStripSeparator";
            this.utilsProduct.Size = new System.Drawing.Size(219, 6);
            // 
            // consumerProduct
            // 
            this.consumerProduct.Enabled = false;
            this.consumerProduct.Image = global::MusicTagWinApp.Properties.Resources.CancelListener();
            this.consumerProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.consumerProduct.Name = "saveToolStripMenuItem";
            this.consumerProduct.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            this.consumerProduct.Size = new System.Drawing.Size(222, 22);
            this.consumerProduct.Text = "&Save tags";
            this.consumerProduct.Click += new System.EventHandler(this.RestartError);
            // 
            // callbackProduct
            // 
            this.callbackProduct.Enabled = false;
            this.callbackProduct.Image = global::MusicTagWinApp.Properties.Resources.AwakeListener();
            this.callbackProduct.Name = "removeTagToolStripMenuItem";
            this.callbackProduct.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
            this.callbackProduct.Size = new System.Drawing.Size(222, 22);
            this.callbackProduct.Text = "&Remove tags";
            this.callbackProduct.Click += new System.EventHandler(this.DefineError);
            // 
            // m_ConfigProduct
            // 
            this.m_ConfigProduct.Enabled = false;
            this.m_ConfigProduct.Image = global::MusicTagWinApp.Properties.Resources.VerifyListener();
            this.m_ConfigProduct.Name = "readTagsToolStripMenuItem";
            this.m_ConfigProduct.ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control;
            this.m_ConfigProduct.Size = new System.Drawing.Size(222, 22);
            this.m_ConfigProduct.Text = "Read &tags";
            this.m_ConfigProduct.Click += new System.EventHandler(this.ManageTemplate);
            // 
            // m_ProcessSetter
            // 
            this.m_ProcessSetter.Enabled = false;
            this.m_ProcessSetter.Image = global::MusicTagWinApp.Properties.Resources.ResetCandidate();
            this.m_ProcessSetter.Name = "characterSetToolStripMenuItem";
            this.m_ProcessSetter.Size = new System.Drawing.Size(222, 22);
            this.m_ProcessSetter.Text = "&Character Set";
            this.m_ProcessSetter.Click += new System.EventHandler(this.CloneError);
            // 
            // helperSetter
            // 
            this.helperSetter.Enabled = false;
            this.helperSetter.Image = global::MusicTagWinApp.Properties.Resources.FindListener();
            this.helperSetter.Name = "tagsHistoryToolStripMenuItem";
            this.helperSetter.Size = new System.Drawing.Size(222, 22);
            this.helperSetter.Text = "Tags &History";
            this.helperSetter.Click += new System.EventHandler(this.CustomizeError);
            // 
            // m_GlobalProduct
            // 
            this.m_GlobalProduct.Name = "toolStripSeparator1";
            this.m_GlobalProduct.Size = new System.Drawing.Size(219, 6);
            // 
            // m_StatusProduct
            // 
            this.m_StatusProduct.Image = global::MusicTagWinApp.Properties.Resources.PatchCandidate();
            this.m_StatusProduct.Name = "exitToolStripMenuItem";
            this.m_StatusProduct.Size = new System.Drawing.Size(222, 22);
            this.m_StatusProduct.Text = "&Exit";
            this.m_StatusProduct.Click += new System.EventHandler(this.VisitTemplate);
            // 
            // _InitializerProduct
            // 
            this._InitializerProduct.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ProcessProduct,
            this.m_VisitorProduct,
            this.annotationProduct,
            this.m_TagProduct,
            this.m_AdapterSetter,
            this.definitionSetter,
            this.dispatcherProduct,
            this.proxySetter,
            this.m_ConnectionSetter});
            this._InitializerProduct.Name = "editToolStripMenuItem";
            this._InitializerProduct.Size = new System.Drawing.Size(42, 21);
            this._InitializerProduct.Text = "&Edit";
            // 
            // m_ProcessProduct
            // 
            this.m_ProcessProduct.Image = global::MusicTagWinApp.Properties.Resources.SetListener();
            this.m_ProcessProduct.Name = "selallfilesToolStripMenuItem";
            this.m_ProcessProduct.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            this.m_ProcessProduct.Size = new System.Drawing.Size(243, 22);
            this.m_ProcessProduct.Text = "Select all";
            this.m_ProcessProduct.Click += new System.EventHandler(this.DeleteTemplate);
            // 
            // m_VisitorProduct
            // 
            this.m_VisitorProduct.Image = global::MusicTagWinApp.Properties.Resources.InsertIssuer();
            this.m_VisitorProduct.Name = "unselectAllToolStripMenuItem";
            this.m_VisitorProduct.ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control;
            this.m_VisitorProduct.Size = new System.Drawing.Size(243, 22);
            this.m_VisitorProduct.Text = "&Unselect all";
            this.m_VisitorProduct.Click += new System.EventHandler(this.UpdateTemplate);
            // 
            // annotationProduct
            // 
            this.annotationProduct.Name = "invertSelectToolStripMenuItem";
            this.annotationProduct.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            this.annotationProduct.Size = new System.Drawing.Size(243, 22);
            this.annotationProduct.Text = "&Invert selection";
            this.annotationProduct.Click += new System.EventHandler(this.PrintTemplate);
            // 
            // m_TagProduct
            // 
            this.m_TagProduct.Name = "toolStripSeparator2";
            this.m_TagProduct.Size = new System.Drawing.Size(240, 6);
            // 
            // m_AdapterSetter
            // 
            this.m_AdapterSetter.Enabled = false;
            this.m_AdapterSetter.Image = global::MusicTagWinApp.Properties.Resources.SearchIssuer();
            this.m_AdapterSetter.Name = "undoToolStripMenuItem";
            this.m_AdapterSetter.Size = new System.Drawing.Size(243, 22);
            this.m_AdapterSetter.Text = "Undo";
            this.m_AdapterSetter.Click += new System.EventHandler(this.InterruptError);
            // 
            // definitionSetter
            // 
            this.definitionSetter.Enabled = false;
            this.definitionSetter.Name = "renameFileToolStripMenuItem";
            this.definitionSetter.Size = new System.Drawing.Size(243, 22);
            this.definitionSetter.Text = "Rename";
            this.definitionSetter.Click += new System.EventHandler(this.ForgotError);
            // 
            // dispatcherProduct
            // 
            this.dispatcherProduct.Enabled = false;
            this.dispatcherProduct.Name = "removeItemToolStripMenuItem";
            this.dispatcherProduct.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.dispatcherProduct.Size = new System.Drawing.Size(243, 22);
            this.dispatcherProduct.Text = "&Remove items";
            this.dispatcherProduct.Click += new System.EventHandler(this.TestTemplate);
            // 
            // proxySetter
            // 
            this.proxySetter.Enabled = false;
            this.proxySetter.Name = "removeFileToolStripMenuItem";
            this.proxySetter.Size = new System.Drawing.Size(243, 22);
            this.proxySetter.Text = "Remove &files";
            this.proxySetter.Click += new System.EventHandler(this.VerifyTemplate);
            // 
            // m_ConnectionSetter
            // 
            this.m_ConnectionSetter.Enabled = false;
            this.m_ConnectionSetter.Name = "openDirectoryToolStripMenuItem";
            this.m_ConnectionSetter.Size = new System.Drawing.Size(243, 22);
            this.m_ConnectionSetter.Text = "&Open directory";
            this.m_ConnectionSetter.Click += new System.EventHandler(this.PostError);
            // 
            // comparatorProduct
            // 
            this.comparatorProduct.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SystemProduct,
            this.m_PageProduct});
            this.comparatorProduct.Name = "viewToolStripMenuItem";
            this.comparatorProduct.Size = new System.Drawing.Size(47, 21);
            this.comparatorProduct.Text = "&View";
            // 
            // _SystemProduct
            // 
            this._SystemProduct.Image = global::MusicTagWinApp.Properties.Resources.InvokeListener();
            this._SystemProduct.Name = "refreshToolStripMenuItem";
            this._SystemProduct.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this._SystemProduct.Size = new System.Drawing.Size(188, 22);
            this._SystemProduct.Text = "&Refresh";
            this._SystemProduct.Click += new System.EventHandler(this.CountTemplate);
            // 
            // m_PageProduct
            // 
            this.m_PageProduct.Name = "customColToolStripMenuItem";
            this.m_PageProduct.Size = new System.Drawing.Size(188, 22);
            this.m_PageProduct.Text = "&Customize columns";
            this.m_PageProduct.Click += new System.EventHandler(this.FindTemplate);
            // 
            // _ObjectSetter
            // 
            this._ObjectSetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reponseSetter,
            this.productSetter,
            this._TemplateSetter});
            this._ObjectSetter.Enabled = false;
            this._ObjectSetter.Name = "tagSrcToolStripMenuItem";
            this._ObjectSetter.Size = new System.Drawing.Size(92, 21);
            this._ObjectSetter.Text = "Tag &Sources";
            // 
            // reponseSetter
            // 
            this.reponseSetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ConfigurationSetter});
            this.reponseSetter.Image = global::MusicTagWinApp.Properties.Resources.ForgotListener();
            this.reponseSetter.Name = "picSrcToolStripMenuItem";
            this.reponseSetter.Size = new System.Drawing.Size(150, 22);
            this.reponseSetter.Text = "&Picture";
            // 
            // m_ConfigurationSetter
            // 
            this.m_ConfigurationSetter.Name = "defaultPicSrcToolStripMenuItem";
            this.m_ConfigurationSetter.Size = new System.Drawing.Size(117, 22);
            this.m_ConfigurationSetter.Text = "Default";
            this.m_ConfigurationSetter.Click += new System.EventHandler(this.CalculateError);
            // 
            // productSetter
            // 
            this.productSetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_SetterSetter});
            this.productSetter.Image = global::MusicTagWinApp.Properties.Resources.InsertAttribute();
            this.productSetter.Name = "lyricSrcToolStripMenuItem";
            this.productSetter.Size = new System.Drawing.Size(150, 22);
            this.productSetter.Text = "&Lyric";
            // 
            // m_SetterSetter
            // 
            this.m_SetterSetter.Name = "defaultLyricSrcToolStripMenuItem";
            this.m_SetterSetter.Size = new System.Drawing.Size(117, 22);
            this.m_SetterSetter.Text = "Default";
            this.m_SetterSetter.Click += new System.EventHandler(this.OrderError);
            // 
            // _TemplateSetter
            // 
            this._TemplateSetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PropertySetter});
            this._TemplateSetter.Image = global::MusicTagWinApp.Properties.Resources.MoveCandidate();
            this._TemplateSetter.Name = "combTagsSrcToolStripMenuItem";
            this._TemplateSetter.Size = new System.Drawing.Size(150, 22);
            this._TemplateSetter.Text = "&Combination";
            // 
            // _PropertySetter
            // 
            this._PropertySetter.Name = "defaultCombTagsSrcToolStripMenuItem";
            this._PropertySetter.Size = new System.Drawing.Size(117, 22);
            this._PropertySetter.Text = "Default";
            this._PropertySetter.Click += new System.EventHandler(this.ListError);
            // 
            // _FacadeSetter
            // 
            this._FacadeSetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ParameterSetter,
            this.valSetter,
            this._InterpreterSetter,
            this.dicSetter});
            this._FacadeSetter.Enabled = false;
            this._FacadeSetter.Name = "batchToolStripMenuItem";
            this._FacadeSetter.Size = new System.Drawing.Size(52, 21);
            this._FacadeSetter.Text = "&Batch";
            // 
            // _ParameterSetter
            // 
            this._ParameterSetter.Image = global::MusicTagWinApp.Properties.Resources.RestartCandidate();
            this._ParameterSetter.Name = "batchAutoMatchTagsToolStripMenuItem";
            this._ParameterSetter.Size = new System.Drawing.Size(177, 22);
            this._ParameterSetter.Text = "&Auto match tags";
            this._ParameterSetter.Click += new System.EventHandler(this.StopError);
            // 
            // valSetter
            // 
            this.valSetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ContainerSetter,
            this._ExpressionSetter,
            this._ImporterSetter,
            this.requestSetter,
            this._TokenSetter,
            this.m_InvocationSetter});
            this.valSetter.Name = "batchLyricToolStripMenuItem";
            this.valSetter.Size = new System.Drawing.Size(177, 22);
            this.valSetter.Text = "&Lyric";
            // 
            // m_ContainerSetter
            // 
            this.m_ContainerSetter.Name = "batchReformatTimetagToolStripMenuItem";
            this.m_ContainerSetter.Size = new System.Drawing.Size(220, 22);
            this.m_ContainerSetter.Text = "Reformat timetag";
            this.m_ContainerSetter.Click += new System.EventHandler(this.SelectError);
            // 
            // _ExpressionSetter
            // 
            this._ExpressionSetter.Name = "batchRemoveTimetagToolStripMenuItem";
            this._ExpressionSetter.Size = new System.Drawing.Size(220, 22);
            this._ExpressionSetter.Text = "Remove timetag";
            this._ExpressionSetter.Click += new System.EventHandler(this.FlushError);
            // 
            // _ImporterSetter
            // 
            this._ImporterSetter.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem";
            this._ImporterSetter.Size = new System.Drawing.Size(220, 22);
            this._ImporterSetter.Text = "Delete lines of blank text";
            this._ImporterSetter.Click += new System.EventHandler(this.GetError);
            // 
            // requestSetter
            // 
            this.requestSetter.Name = "batchDeleteHeadTagsToolStripMenuItem";
            this.requestSetter.Size = new System.Drawing.Size(220, 22);
            this.requestSetter.Text = "Delete head tags";
            this.requestSetter.Click += new System.EventHandler(this.InstantiateError);
            // 
            // _TokenSetter
            // 
            this._TokenSetter.Image = global::MusicTagWinApp.Properties.Resources.SearchCandidate();
            this._TokenSetter.Name = "batchSaveAsLrcFileToolStripMenuItem";
            this._TokenSetter.Size = new System.Drawing.Size(220, 22);
            this._TokenSetter.Text = "Save as Lrc file";
            this._TokenSetter.Click += new System.EventHandler(this.MoveError);
            // 
            // m_InvocationSetter
            // 
            this.m_InvocationSetter.Name = "batchImportLrcFileToolStripMenuItem";
            this.m_InvocationSetter.Size = new System.Drawing.Size(220, 22);
            this.m_InvocationSetter.Text = "Import Lrc file";
            this.m_InvocationSetter.Click += new System.EventHandler(this.SearchError);
            // 
            // _InterpreterSetter
            // 
            this._InterpreterSetter.Image = global::MusicTagWinApp.Properties.Resources.SelectCandidate();
            this._InterpreterSetter.Name = "batchExtractCoverToolStripMenuItem";
            this._InterpreterSetter.Size = new System.Drawing.Size(177, 22);
            this._InterpreterSetter.Text = "&Extract cover";
            this._InterpreterSetter.Click += new System.EventHandler(this.CalcError);
            // 
            // dicSetter
            // 
            this.dicSetter.Image = global::MusicTagWinApp.Properties.Resources.GetCandidate();
            this.dicSetter.Name = "batchFilenameRelToolStripMenuItem";
            this.dicSetter.Size = new System.Drawing.Size(177, 22);
            this.dicSetter.Text = "&File name-related";
            this.dicSetter.Click += new System.EventHandler(this.IncludeError);
            // 
            // _StateProduct
            // 
            this._StateProduct.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_StrategyProduct});
            this._StateProduct.Name = "toolsToolStripMenuItem";
            this._StateProduct.Size = new System.Drawing.Size(52, 21);
            this._StateProduct.Text = "&Tools";
            // 
            // m_StrategyProduct
            // 
            this.m_StrategyProduct.Image = global::MusicTagWinApp.Properties.Resources.CheckListener();
            this.m_StrategyProduct.Name = "optionsToolStripMenuItem";
            this.m_StrategyProduct.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
            this.m_StrategyProduct.Size = new System.Drawing.Size(169, 22);
            this.m_StrategyProduct.Text = "&Options";
            this.m_StrategyProduct.Click += new System.EventHandler(this.WriteError);
            // 
            // m_ServerProduct
            // 
            this.m_ServerProduct.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.producerProduct,
            this.m_BridgeProduct,
            this._InterceptorProduct});
            this.m_ServerProduct.Name = "languageToolStripMenuItem";
            this.m_ServerProduct.Size = new System.Drawing.Size(77, 21);
            this.m_ServerProduct.Text = "&Language";
            // 
            // producerProduct
            // 
            this.producerProduct.Name = "langenglishToolStripMenuItem";
            this.producerProduct.Size = new System.Drawing.Size(187, 22);
            this.producerProduct.Text = "&English";
            this.producerProduct.Click += new System.EventHandler(this.CallTemplate);
            // 
            // m_BridgeProduct
            // 
            this.m_BridgeProduct.Name = "langchsToolStripMenuItem";
            this.m_BridgeProduct.Size = new System.Drawing.Size(187, 22);
            this.m_BridgeProduct.Text = "&Simplified Chinese";
            this.m_BridgeProduct.Click += new System.EventHandler(this.DisableTemplate);
            // 
            // _InterceptorProduct
            // 
            this._InterceptorProduct.Name = "langchtToolStripMenuItem";
            this._InterceptorProduct.Size = new System.Drawing.Size(187, 22);
            this._InterceptorProduct.Text = "&Traditional Chinese";
            this._InterceptorProduct.Click += new System.EventHandler(this.ForgotTemplate);
            // 
            // m_RefProduct
            // 
            this.m_RefProduct.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.paramSetter,
            this._AnnotationSetter,
            this.m_ConnectionProduct});
            this.m_RefProduct.Name = "helpToolStripMenuItem";
            this.m_RefProduct.Size = new System.Drawing.Size(47, 21);
            this.m_RefProduct.Text = "&Help";
            // 
            // paramSetter
            // 
            this.paramSetter.Name = "checkNewVerToolStripMenuItem";
            this.paramSetter.Size = new System.Drawing.Size(205, 22);
            this.paramSetter.Text = "&Check for new version";
            this.paramSetter.Click += new System.EventHandler(this.ConcatError);
            // 
            // _AnnotationSetter
            // 
            this._AnnotationSetter.Name = "musicTagWebsiteToolStripMenuItem";
            this._AnnotationSetter.Size = new System.Drawing.Size(205, 22);
            this._AnnotationSetter.Text = "Music Tag &Website";
            this._AnnotationSetter.Click += new System.EventHandler(this.CheckError);
            // 
            // m_ConnectionProduct
            // 
            this.m_ConnectionProduct.Name = "aboutToolStripMenuItem";
            this.m_ConnectionProduct.Size = new System.Drawing.Size(205, 22);
            this.m_ConnectionProduct.Text = "&About";
            this.m_ConnectionProduct.Click += new System.EventHandler(this.CompareError);
            // 
            // getterProduct
            // 
            this.getterProduct.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PrinterSetter,
            this.rulesProduct,
            this.valueSetter,
            this.methodSetter,
            this._FacadeProduct,
            this.m_ParamsProduct,
            this._AccountSetter,
            this.eventSetter,
            this.m_BaseProduct,
            this.m_RulesSetter,
            this._ValProduct,
            this.repositoryProduct,
            this.wrapperProduct,
            this._PolicyProduct,
            this.schemaProduct,
            this.m_IndexerProduct,
            this._CustomerSetter,
            this._ServiceSetter,
            this.m_ErrorSetter,
            this.watcherSetter,
            this.m_ItemSetter,
            this.m_ProccesorSetter,
            this._ClassSetter,
            this.creatorSetter,
            this.parserSetter,
            this.m_IdentifierSetter});
            this.getterProduct.Location = new System.Drawing.Point(0, 25);
            this.getterProduct.Name = "toolStrip1";
            this.getterProduct.Size = new System.Drawing.Size(1589, 25);
            this.getterProduct.TabIndex = 2;
            this.getterProduct.Text = "toolStrip1";
            // 
            // _PrinterSetter
            // 
            this._PrinterSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._PrinterSetter.Image = global::MusicTagWinApp.Properties.Resources.CloneCandidate();
            this._PrinterSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._PrinterSetter.Name = "chgDirToolStripButton";
            this._PrinterSetter.Size = new System.Drawing.Size(23, 22);
            this._PrinterSetter.Text = "Change &directory";
            this._PrinterSetter.Click += new System.EventHandler(this.FlushTemplate);
            // 
            // rulesProduct
            // 
            this.rulesProduct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rulesProduct.Image = global::MusicTagWinApp.Properties.Resources.PrepareMethod();
            this.rulesProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rulesProduct.Name = "addDirsToolStripButton";
            this.rulesProduct.Size = new System.Drawing.Size(23, 22);
            this.rulesProduct.Text = "add &Directories";
            this.rulesProduct.Click += new System.EventHandler(this.GetTemplate);
            // 
            // valueSetter
            // 
            this.valueSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.valueSetter.Image = global::MusicTagWinApp.Properties.Resources.DestroyAttribute();
            this.valueSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.valueSetter.Name = "manageDirsToolStripButton";
            this.valueSetter.Size = new System.Drawing.Size(23, 22);
            this.valueSetter.Text = "&Manage directorys";
            this.valueSetter.Click += new System.EventHandler(this.InstantiateTemplate);
            // 
            // methodSetter
            // 
            this.methodSetter.Name = "toolStripSeparator8";
            this.methodSetter.Size = new System.Drawing.Size(6, 25);
            // 
            // _FacadeProduct
            // 
            this._FacadeProduct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._FacadeProduct.Enabled = false;
            this._FacadeProduct.Image = global::MusicTagWinApp.Properties.Resources.CancelListener();
            this._FacadeProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._FacadeProduct.Name = "saveToolStripButton";
            this._FacadeProduct.Size = new System.Drawing.Size(23, 22);
            this._FacadeProduct.Text = "Save(&S)";
            this._FacadeProduct.Click += new System.EventHandler(this.RestartError);
            // 
            // m_ParamsProduct
            // 
            this.m_ParamsProduct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ParamsProduct.Enabled = false;
            this.m_ParamsProduct.Image = global::MusicTagWinApp.Properties.Resources.AwakeListener();
            this.m_ParamsProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ParamsProduct.Name = "removeTagToolStripButton";
            this.m_ParamsProduct.Size = new System.Drawing.Size(23, 22);
            this.m_ParamsProduct.Text = "&Remove tags";
            this.m_ParamsProduct.Click += new System.EventHandler(this.DefineError);
            // 
            // _AccountSetter
            // 
            this._AccountSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._AccountSetter.Enabled = false;
            this._AccountSetter.Image = global::MusicTagWinApp.Properties.Resources.SearchIssuer();
            this._AccountSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._AccountSetter.Name = "undoToolStripButton";
            this._AccountSetter.Size = new System.Drawing.Size(23, 22);
            this._AccountSetter.Text = "&Undo";
            this._AccountSetter.Click += new System.EventHandler(this.InterruptError);
            // 
            // eventSetter
            // 
            this.eventSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.eventSetter.Enabled = false;
            this.eventSetter.Image = global::MusicTagWinApp.Properties.Resources.VerifyListener();
            this.eventSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.eventSetter.Name = "readTagsToolStripButton";
            this.eventSetter.Size = new System.Drawing.Size(23, 22);
            this.eventSetter.Text = "Read &tags";
            this.eventSetter.Click += new System.EventHandler(this.ManageTemplate);
            // 
            // m_BaseProduct
            // 
            this.m_BaseProduct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_BaseProduct.Enabled = false;
            this.m_BaseProduct.Image = global::MusicTagWinApp.Properties.Resources.ResetCandidate();
            this.m_BaseProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_BaseProduct.Name = "characterSetToolStripButton";
            this.m_BaseProduct.Size = new System.Drawing.Size(23, 22);
            this.m_BaseProduct.Text = "&Character Set";
            this.m_BaseProduct.Click += new System.EventHandler(this.CloneError);
            // 
            // m_RulesSetter
            // 
            this.m_RulesSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_RulesSetter.Enabled = false;
            this.m_RulesSetter.Image = global::MusicTagWinApp.Properties.Resources.FindListener();
            this.m_RulesSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_RulesSetter.Name = "tagsHistoryToolStripButton";
            this.m_RulesSetter.Size = new System.Drawing.Size(23, 22);
            this.m_RulesSetter.Text = "Tags &History";
            this.m_RulesSetter.Click += new System.EventHandler(this.CustomizeError);
            // 
            // _ValProduct
            // 
            this._ValProduct.Name = "toolStripSeparator6";
            this._ValProduct.Size = new System.Drawing.Size(6, 25);
            // 
            // repositoryProduct
            // 
            this.repositoryProduct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.repositoryProduct.Image = global::MusicTagWinApp.Properties.Resources.SetListener();
            this.repositoryProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.repositoryProduct.Name = "selallfilesToolStripButton";
            this.repositoryProduct.Size = new System.Drawing.Size(23, 22);
            this.repositoryProduct.Text = "Select all &files";
            this.repositoryProduct.Click += new System.EventHandler(this.DeleteTemplate);
            // 
            // wrapperProduct
            // 
            this.wrapperProduct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.wrapperProduct.Image = global::MusicTagWinApp.Properties.Resources.InsertIssuer();
            this.wrapperProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.wrapperProduct.Name = "unselectAllToolStripButton";
            this.wrapperProduct.Size = new System.Drawing.Size(23, 22);
            this.wrapperProduct.Text = "&Unselect all";
            this.wrapperProduct.Click += new System.EventHandler(this.UpdateTemplate);
            // 
            // _PolicyProduct
            // 
            this._PolicyProduct.Name = "toolStripSeparator3";
            this._PolicyProduct.Size = new System.Drawing.Size(6, 25);
            // 
            // schemaProduct
            // 
            this.schemaProduct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.schemaProduct.Image = global::MusicTagWinApp.Properties.Resources.InvokeListener();
            this.schemaProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.schemaProduct.Name = "refreshToolStripButton";
            this.schemaProduct.Size = new System.Drawing.Size(23, 22);
            this.schemaProduct.Text = "&Refresh";
            this.schemaProduct.Click += new System.EventHandler(this.CountTemplate);
            // 
            // m_IndexerProduct
            // 
            this.m_IndexerProduct.Name = "toolStripSeparator5";
            this.m_IndexerProduct.Size = new System.Drawing.Size(6, 25);
            // 
            // _CustomerSetter
            // 
            this._CustomerSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._CustomerSetter.Enabled = false;
            this._CustomerSetter.Image = global::MusicTagWinApp.Properties.Resources.ForgotListener();
            this._CustomerSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._CustomerSetter.Name = "picSrcToolStripSplitButton";
            this._CustomerSetter.Size = new System.Drawing.Size(32, 22);
            this._CustomerSetter.Text = "&Picture Sources";
            this._CustomerSetter.ButtonClick += new System.EventHandler(this.CalculateError);
            // 
            // _ServiceSetter
            // 
            this._ServiceSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ServiceSetter.Enabled = false;
            this._ServiceSetter.Image = global::MusicTagWinApp.Properties.Resources.InsertAttribute();
            this._ServiceSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ServiceSetter.Name = "lyricSrcToolStripSplitButton";
            this._ServiceSetter.Size = new System.Drawing.Size(32, 22);
            this._ServiceSetter.Text = "&Lyric Sources";
            this._ServiceSetter.ButtonClick += new System.EventHandler(this.OrderError);
            // 
            // m_ErrorSetter
            // 
            this.m_ErrorSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ErrorSetter.Enabled = false;
            this.m_ErrorSetter.Image = global::MusicTagWinApp.Properties.Resources.MoveCandidate();
            this.m_ErrorSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ErrorSetter.Name = "combTagsSrcToolStripSplitButton";
            this.m_ErrorSetter.Size = new System.Drawing.Size(32, 22);
            this.m_ErrorSetter.Text = "Combination tags";
            this.m_ErrorSetter.ButtonClick += new System.EventHandler(this.ListError);
            // 
            // watcherSetter
            // 
            this.watcherSetter.Name = "toolStripSeparator10";
            this.watcherSetter.Size = new System.Drawing.Size(6, 25);
            // 
            // m_ItemSetter
            // 
            this.m_ItemSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ItemSetter.Enabled = false;
            this.m_ItemSetter.Image = global::MusicTagWinApp.Properties.Resources.RestartCandidate();
            this.m_ItemSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ItemSetter.Name = "batchAutoMatchTagsToolStripButton";
            this.m_ItemSetter.Size = new System.Drawing.Size(23, 22);
            this.m_ItemSetter.Text = "&Auto match tags";
            this.m_ItemSetter.Click += new System.EventHandler(this.StopError);
            // 
            // m_ProccesorSetter
            // 
            this.m_ProccesorSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ProccesorSetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ResolverSetter,
            this.databaseSetter,
            this.algoSetter,
            this._ReaderSetter,
            this.m_InstanceSetter});
            this.m_ProccesorSetter.Enabled = false;
            this.m_ProccesorSetter.Image = global::MusicTagWinApp.Properties.Resources.SearchCandidate();
            this.m_ProccesorSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ProccesorSetter.Name = "batchSaveAsLrcFileToolStripSplitButton";
            this.m_ProccesorSetter.Size = new System.Drawing.Size(32, 22);
            this.m_ProccesorSetter.Text = "Save as Lrc file";
            this.m_ProccesorSetter.ButtonClick += new System.EventHandler(this.MoveError);
            // 
            // _ResolverSetter
            // 
            this._ResolverSetter.Name = "batchReformatTimetagToolStripMenuItem1";
            this._ResolverSetter.Size = new System.Drawing.Size(220, 22);
            this._ResolverSetter.Text = "Reformat timetag";
            this._ResolverSetter.Click += new System.EventHandler(this.SelectError);
            // 
            // databaseSetter
            // 
            this.databaseSetter.Name = "batchRemoveTimetagToolStripMenuItem1";
            this.databaseSetter.Size = new System.Drawing.Size(220, 22);
            this.databaseSetter.Text = "Remove timetag";
            this.databaseSetter.Click += new System.EventHandler(this.FlushError);
            // 
            // algoSetter
            // 
            this.algoSetter.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem1";
            this.algoSetter.Size = new System.Drawing.Size(220, 22);
            this.algoSetter.Text = "Delete lines of blank text";
            this.algoSetter.Click += new System.EventHandler(this.GetError);
            // 
            // _ReaderSetter
            // 
            this._ReaderSetter.Name = "batchDeleteHeadTagsToolStripMenuItem1";
            this._ReaderSetter.Size = new System.Drawing.Size(220, 22);
            this._ReaderSetter.Text = "Delete head tags";
            this._ReaderSetter.Click += new System.EventHandler(this.InstantiateError);
            // 
            // m_InstanceSetter
            // 
            this.m_InstanceSetter.Name = "batchImportLrcFileToolStripMenuItem1";
            this.m_InstanceSetter.Size = new System.Drawing.Size(220, 22);
            this.m_InstanceSetter.Text = "Import Lrc file";
            this.m_InstanceSetter.Click += new System.EventHandler(this.SearchError);
            // 
            // _ClassSetter
            // 
            this._ClassSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ClassSetter.Enabled = false;
            this._ClassSetter.Image = global::MusicTagWinApp.Properties.Resources.SelectCandidate();
            this._ClassSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ClassSetter.Name = "batchExtractCoverToolStripButton";
            this._ClassSetter.Size = new System.Drawing.Size(23, 22);
            this._ClassSetter.Text = "Extract cover";
            this._ClassSetter.Click += new System.EventHandler(this.CalcError);
            // 
            // creatorSetter
            // 
            this.creatorSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.creatorSetter.Enabled = false;
            this.creatorSetter.Image = global::MusicTagWinApp.Properties.Resources.GetCandidate();
            this.creatorSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.creatorSetter.Name = "batchFilenameRelToolStripButton";
            this.creatorSetter.Size = new System.Drawing.Size(23, 22);
            this.creatorSetter.Text = "File name-related";
            this.creatorSetter.Click += new System.EventHandler(this.IncludeError);
            // 
            // parserSetter
            // 
            this.parserSetter.Name = "toolStripSeparator7";
            this.parserSetter.Size = new System.Drawing.Size(6, 25);
            // 
            // m_IdentifierSetter
            // 
            this.m_IdentifierSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_IdentifierSetter.Image = global::MusicTagWinApp.Properties.Resources.CheckListener();
            this.m_IdentifierSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_IdentifierSetter.Name = "optionsToolStripButton";
            this.m_IdentifierSetter.Size = new System.Drawing.Size(23, 22);
            this.m_IdentifierSetter.Text = "&Options";
            this.m_IdentifierSetter.Click += new System.EventHandler(this.WriteError);
            // 
            // m_WriterProduct
            // 
            this.m_WriterProduct.Filter = resources.GetString("openFileDialog1.Filter");
            this.m_WriterProduct.Multiselect = true;
            this.m_WriterProduct.RestoreDirectory = true;
            // 
            // singletonProduct
            // 
            this.singletonProduct.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._TestsProduct,
            this.merchantProduct,
            this.m_RefSetter,
            this._AttrProduct,
            this.m_SerializerProduct,
            this.m_StubProduct});
            this.singletonProduct.Name = "pictureBoxContextMenuStrip";
            this.singletonProduct.Size = new System.Drawing.Size(160, 120);
            // 
            // _TestsProduct
            // 
            this._TestsProduct.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.authenticationProduct,
            this.poolProduct,
            this.strategySetter});
            this._TestsProduct.Name = "addCoverToolStripMenuItem";
            this._TestsProduct.Size = new System.Drawing.Size(159, 22);
            this._TestsProduct.Text = "Add cover";
            // 
            // authenticationProduct
            // 
            this.authenticationProduct.Name = "chooseLocalFileToolStripMenuItem";
            this.authenticationProduct.Size = new System.Drawing.Size(202, 22);
            this.authenticationProduct.Text = "Choose Local file";
            this.authenticationProduct.Click += new System.EventHandler(this.StartTemplate);
            // 
            // poolProduct
            // 
            this.poolProduct.Name = "searchFromWebToolStripMenuItem";
            this.poolProduct.Size = new System.Drawing.Size(202, 22);
            this.poolProduct.Text = "Search from network";
            this.poolProduct.Click += new System.EventHandler(this.ReadTemplate);
            // 
            // strategySetter
            // 
            this.strategySetter.Name = "chooseFromFileTagsToolStripMenuItem";
            this.strategySetter.Size = new System.Drawing.Size(202, 22);
            this.strategySetter.Text = "Choose from file tags";
            this.strategySetter.Click += new System.EventHandler(this.PrepareTemplate);
            // 
            // merchantProduct
            // 
            this.merchantProduct.Name = "removeCoverToolStripMenuItem";
            this.merchantProduct.Size = new System.Drawing.Size(159, 22);
            this.merchantProduct.Text = "Remove cover";
            this.merchantProduct.Click += new System.EventHandler(this.MapTemplate);
            // 
            // m_RefSetter
            // 
            this.m_RefSetter.Name = "openCoverToolStripMenuItem";
            this.m_RefSetter.Size = new System.Drawing.Size(159, 22);
            this.m_RefSetter.Text = "Open Cover";
            this.m_RefSetter.Click += new System.EventHandler(this.CollectTemplate);
            // 
            // _AttrProduct
            // 
            this._AttrProduct.Name = "extractCoverToolStripMenuItem";
            this._AttrProduct.Size = new System.Drawing.Size(159, 22);
            this._AttrProduct.Text = "Extract cover";
            this._AttrProduct.Click += new System.EventHandler(this.PublishTemplate);
            // 
            // m_SerializerProduct
            // 
            this.m_SerializerProduct.Name = "toolStripSeparator4";
            this.m_SerializerProduct.Size = new System.Drawing.Size(156, 6);
            // 
            // m_StubProduct
            // 
            this.m_StubProduct.Name = "coverTypeToolStripMenuItem";
            this.m_StubProduct.Size = new System.Drawing.Size(159, 22);
            this.m_StubProduct.Text = "Cover Type";
            // 
            // _MapperProduct
            // 
            this._MapperProduct.RestoreDirectory = true;
            // 
            // procProduct
            // 
            this.procProduct.AutoPopDelay = 5000;
            this.procProduct.InitialDelay = 500;
            this.procProduct.ReshowDelay = 100;
            this.procProduct.ShowAlways = true;
            // 
            // mappingProduct
            // 
            this.mappingProduct.Location = new System.Drawing.Point(145, 0);
            this.mappingProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.mappingProduct.Name = "btnETitle";
            this.mappingProduct.Size = new System.Drawing.Size(30, 23);
            this.mappingProduct.TabIndex = 2;
            this.mappingProduct.Text = "A";
            this.procProduct.SetToolTip(this.mappingProduct, "Character Set");
            this.mappingProduct.UseVisualStyleBackColor = true;
            // 
            // m_ManagerProduct
            // 
            this.m_ManagerProduct.Location = new System.Drawing.Point(145, 0);
            this.m_ManagerProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_ManagerProduct.Name = "btnEArtist";
            this.m_ManagerProduct.Size = new System.Drawing.Size(30, 23);
            this.m_ManagerProduct.TabIndex = 4;
            this.m_ManagerProduct.Text = "A";
            this.procProduct.SetToolTip(this.m_ManagerProduct, "Character Set");
            this.m_ManagerProduct.UseVisualStyleBackColor = true;
            // 
            // filterProduct
            // 
            this.filterProduct.Location = new System.Drawing.Point(145, 0);
            this.filterProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.filterProduct.Name = "btnEAlbum";
            this.filterProduct.Size = new System.Drawing.Size(30, 23);
            this.filterProduct.TabIndex = 6;
            this.filterProduct.Text = "A";
            this.procProduct.SetToolTip(this.filterProduct, "Character Set");
            this.filterProduct.UseVisualStyleBackColor = true;
            // 
            // _ObserverProduct
            // 
            this._ObserverProduct.Location = new System.Drawing.Point(145, 0);
            this._ObserverProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._ObserverProduct.Name = "btnEYear";
            this._ObserverProduct.Size = new System.Drawing.Size(30, 23);
            this._ObserverProduct.TabIndex = 8;
            this._ObserverProduct.Text = "A";
            this.procProduct.SetToolTip(this._ObserverProduct, "Character Set");
            this._ObserverProduct.UseVisualStyleBackColor = true;
            // 
            // _CodeSetter
            // 
            this._CodeSetter.Location = new System.Drawing.Point(127, 0);
            this._CodeSetter.Margin = new System.Windows.Forms.Padding(0);
            this._CodeSetter.Name = "btnETrack";
            this._CodeSetter.Size = new System.Drawing.Size(0, 23);
            this._CodeSetter.TabIndex = 10;
            this._CodeSetter.Text = "A";
            this.procProduct.SetToolTip(this._CodeSetter, "Character Set");
            this._CodeSetter.UseVisualStyleBackColor = true;
            this._CodeSetter.Visible = false;
            // 
            // contextSetter
            // 
            this.contextSetter.Location = new System.Drawing.Point(127, 0);
            this.contextSetter.Margin = new System.Windows.Forms.Padding(0);
            this.contextSetter.Name = "btnEDisc";
            this.contextSetter.Size = new System.Drawing.Size(0, 23);
            this.contextSetter.TabIndex = 12;
            this.contextSetter.Text = "A";
            this.procProduct.SetToolTip(this.contextSetter, "Character Set");
            this.contextSetter.UseVisualStyleBackColor = true;
            this.contextSetter.Visible = false;
            // 
            // m_InfoProduct
            // 
            this.m_InfoProduct.Location = new System.Drawing.Point(145, 0);
            this.m_InfoProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_InfoProduct.Name = "btnEGenre";
            this.m_InfoProduct.Size = new System.Drawing.Size(30, 23);
            this.m_InfoProduct.TabIndex = 14;
            this.m_InfoProduct.Text = "A";
            this.procProduct.SetToolTip(this.m_InfoProduct, "Character Set");
            this.m_InfoProduct.UseVisualStyleBackColor = true;
            // 
            // _TaskProduct
            // 
            this._TaskProduct.Location = new System.Drawing.Point(145, 0);
            this._TaskProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._TaskProduct.Name = "btnEAlbumartist";
            this._TaskProduct.Size = new System.Drawing.Size(30, 23);
            this._TaskProduct.TabIndex = 16;
            this._TaskProduct.Text = "A";
            this.procProduct.SetToolTip(this._TaskProduct, "Character Set");
            this._TaskProduct.UseVisualStyleBackColor = true;
            // 
            // _ModelProduct
            // 
            this._ModelProduct.Location = new System.Drawing.Point(145, 0);
            this._ModelProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._ModelProduct.Name = "btnEComposer";
            this._ModelProduct.Size = new System.Drawing.Size(30, 23);
            this._ModelProduct.TabIndex = 18;
            this._ModelProduct.Text = "A";
            this.procProduct.SetToolTip(this._ModelProduct, "Character Set");
            this._ModelProduct.UseVisualStyleBackColor = true;
            // 
            // m_MerchantSetter
            // 
            this.m_MerchantSetter.Location = new System.Drawing.Point(145, 0);
            this.m_MerchantSetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_MerchantSetter.Name = "btnELyricist";
            this.m_MerchantSetter.Size = new System.Drawing.Size(30, 23);
            this.m_MerchantSetter.TabIndex = 20;
            this.m_MerchantSetter.Text = "A";
            this.procProduct.SetToolTip(this.m_MerchantSetter, "Character Set");
            this.m_MerchantSetter.UseVisualStyleBackColor = true;
            // 
            // m_RuleProduct
            // 
            this.m_RuleProduct.Location = new System.Drawing.Point(145, 0);
            this.m_RuleProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_RuleProduct.Name = "btnEComment";
            this.m_RuleProduct.Size = new System.Drawing.Size(30, 23);
            this.m_RuleProduct.TabIndex = 22;
            this.m_RuleProduct.Text = "A";
            this.procProduct.SetToolTip(this.m_RuleProduct, "Character Set");
            this.m_RuleProduct.UseVisualStyleBackColor = true;
            // 
            // m_CollectionProduct
            // 
            this.m_CollectionProduct.Location = new System.Drawing.Point(145, 0);
            this.m_CollectionProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_CollectionProduct.Name = "btnLyric";
            this.m_CollectionProduct.Size = new System.Drawing.Size(30, 23);
            this.m_CollectionProduct.TabIndex = 24;
            this.m_CollectionProduct.Text = "...";
            this.procProduct.SetToolTip(this.m_CollectionProduct, "Edit lyric");
            this.m_CollectionProduct.UseVisualStyleBackColor = true;
            this.m_CollectionProduct.Click += new System.EventHandler(this.LoginTemplate);
            // 
            // _TokenizerProduct
            // 
            this._TokenizerProduct.Location = new System.Drawing.Point(180, 0);
            this._TokenizerProduct.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._TokenizerProduct.Name = "btnELyric";
            this._TokenizerProduct.Size = new System.Drawing.Size(30, 23);
            this._TokenizerProduct.TabIndex = 25;
            this._TokenizerProduct.Text = "A";
            this.procProduct.SetToolTip(this._TokenizerProduct, "Character Set");
            this._TokenizerProduct.UseVisualStyleBackColor = true;
            // 
            // m_MessageProduct
            // 
            this.m_MessageProduct.AutoSize = true;
            this.m_MessageProduct.Location = new System.Drawing.Point(3, 88);
            this.m_MessageProduct.Margin = new System.Windows.Forms.Padding(0, 5, 0, 3);
            this.m_MessageProduct.Name = "cbOverwritePicture";
            this.m_MessageProduct.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_MessageProduct.Size = new System.Drawing.Size(80, 18);
            this.m_MessageProduct.TabIndex = 30;
            this.m_MessageProduct.Text = "Overwrite";
            this.procProduct.SetToolTip(this.m_MessageProduct, "Overwrite existing image when adding");
            this.m_MessageProduct.UseVisualStyleBackColor = true;
            this.m_MessageProduct.CheckedChanged += new System.EventHandler(this.ChangeError);
            // 
            // m_CandidateSetter
            // 
            this.m_CandidateSetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_AttributeSetter});
            this.m_CandidateSetter.Name = "listViewColumnContextMenuStrip";
            this.m_CandidateSetter.Size = new System.Drawing.Size(175, 26);
            // 
            // m_AttributeSetter
            // 
            this.m_AttributeSetter.Name = "customColumnsToolStripMenuItem";
            this.m_AttributeSetter.Size = new System.Drawing.Size(174, 22);
            this.m_AttributeSetter.Text = "Custom Columns";
            this.m_AttributeSetter.Click += new System.EventHandler(this.FindTemplate);
            // 
            // m_AdvisorSetter
            // 
            this.m_AdvisorSetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ListenerSetter,
            this._IssuerSetter,
            this.iteratorSetter,
            this._StateSetter,
            this._FieldSetter,
            this._PrototypeSetter,
            this.m_RoleSetter,
            this.threadSetter,
            this.m_WorkerSetter,
            this.getterSetter});
            this.m_AdvisorSetter.Name = "listViewItemContextMenuStrip";
            this.m_AdvisorSetter.Size = new System.Drawing.Size(165, 208);
            // 
            // m_ListenerSetter
            // 
            this.m_ListenerSetter.Name = "saveToolStripMenuItem1";
            this.m_ListenerSetter.Size = new System.Drawing.Size(164, 22);
            this.m_ListenerSetter.Text = "Save tags";
            this.m_ListenerSetter.Click += new System.EventHandler(this.RestartError);
            // 
            // _IssuerSetter
            // 
            this._IssuerSetter.Name = "removeTagToolStripMenuItem1";
            this._IssuerSetter.Size = new System.Drawing.Size(164, 22);
            this._IssuerSetter.Text = "Remove tags";
            this._IssuerSetter.Click += new System.EventHandler(this.DefineError);
            // 
            // iteratorSetter
            // 
            this.iteratorSetter.Name = "readTagsToolStripMenuItem1";
            this.iteratorSetter.Size = new System.Drawing.Size(164, 22);
            this.iteratorSetter.Text = "Read &tags";
            this.iteratorSetter.Click += new System.EventHandler(this.ManageTemplate);
            // 
            // _StateSetter
            // 
            this._StateSetter.Name = "characterSetToolStripMenuItem1";
            this._StateSetter.Size = new System.Drawing.Size(164, 22);
            this._StateSetter.Text = "&Character Set";
            this._StateSetter.Click += new System.EventHandler(this.CloneError);
            // 
            // _FieldSetter
            // 
            this._FieldSetter.Name = "tagsHistoryToolStripMenuItem1";
            this._FieldSetter.Size = new System.Drawing.Size(164, 22);
            this._FieldSetter.Text = "Tags &History";
            this._FieldSetter.Click += new System.EventHandler(this.CustomizeError);
            // 
            // _PrototypeSetter
            // 
            this._PrototypeSetter.Name = "toolStripSeparator9";
            this._PrototypeSetter.Size = new System.Drawing.Size(161, 6);
            // 
            // m_RoleSetter
            // 
            this.m_RoleSetter.Name = "renameFileToolStripMenuItem1";
            this.m_RoleSetter.Size = new System.Drawing.Size(164, 22);
            this.m_RoleSetter.Text = "Rename";
            this.m_RoleSetter.Click += new System.EventHandler(this.ForgotError);
            // 
            // threadSetter
            // 
            this.threadSetter.Name = "removeItemToolStripMenuItem1";
            this.threadSetter.Size = new System.Drawing.Size(164, 22);
            this.threadSetter.Text = "Remove item";
            this.threadSetter.Click += new System.EventHandler(this.TestTemplate);
            // 
            // m_WorkerSetter
            // 
            this.m_WorkerSetter.Name = "removeFiletoolStripMenuItem1";
            this.m_WorkerSetter.Size = new System.Drawing.Size(164, 22);
            this.m_WorkerSetter.Text = "Remove files";
            this.m_WorkerSetter.Click += new System.EventHandler(this.VerifyTemplate);
            // 
            // getterSetter
            // 
            this.getterSetter.Name = "openDirectoryToolStripMenuItem1";
            this.getterSetter.Size = new System.Drawing.Size(164, 22);
            this.getterSetter.Text = "Open directory";
            this.getterSetter.Click += new System.EventHandler(this.PostError);
            // 
            // m_DescriptorSetter
            // 
            this.m_DescriptorSetter.Tick += new System.EventHandler(this.CalculateTemplate);
            // 
            // _RegSetter
            // 
            this._RegSetter.Tick += new System.EventHandler(this.ReflectTemplate);
            // 
            // visitorSetter
            // 
            this.visitorSetter.Interval = 500;
            this.visitorSetter.Tick += new System.EventHandler(this.MoveTemplate);
            // 
            // m_RepositorySetter
            // 
            this.m_RepositorySetter.Interval = 500;
            this.m_RepositorySetter.Tick += new System.EventHandler(this.FillError);
            // 
            // m_ContainerProduct
            // 
            this.m_ContainerProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ContainerProduct.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_ContainerProduct.Location = new System.Drawing.Point(0, 50);
            this.m_ContainerProduct.Name = "splitContainer1";
            // 
            // m_ContainerProduct.Panel1
            // 
            this.m_ContainerProduct.Panel1.Controls.Add(this.expressionProduct);
            this.m_ContainerProduct.Panel1MinSize = 320;
            // 
            // m_ContainerProduct.Panel2
            // 
            this.m_ContainerProduct.Panel2.Controls.Add(this.initializerSetter);
            this.m_ContainerProduct.Panel2.Controls.Add(this.m_AttrSetter);
            this.m_ContainerProduct.Panel2.Controls.Add(this.m_UtilsSetter);
            this.m_ContainerProduct.Panel2.SizeChanged += new System.EventHandler(this.SetupError);
            this.m_ContainerProduct.Size = new System.Drawing.Size(1589, 856);
            this.m_ContainerProduct.SplitterDistance = 320;
            this.m_ContainerProduct.SplitterWidth = 6;
            this.m_ContainerProduct.TabIndex = 38;
            this.m_ContainerProduct.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.ExcludeError);
            // 
            // expressionProduct
            // 
            this.expressionProduct.AutoScroll = true;
            this.expressionProduct.BackColor = System.Drawing.SystemColors.Control;
            this.expressionProduct.Controls.Add(this.importerProduct);
            this.expressionProduct.Controls.Add(this._PublisherProduct);
            this.expressionProduct.Controls.Add(this.tokenProduct);
            this.expressionProduct.Controls.Add(this.queueProduct);
            this.expressionProduct.Controls.Add(this._WatcherProduct);
            this.expressionProduct.Controls.Add(this._ClientProduct);
            this.expressionProduct.Controls.Add(this._ResolverProduct);
            this.expressionProduct.Controls.Add(this.composerProduct);
            this.expressionProduct.Controls.Add(this.m_ExceptionSetter);
            this.expressionProduct.Controls.Add(this.algoProduct);
            this.expressionProduct.Controls.Add(this.m_BroadcasterProduct);
            this.expressionProduct.Controls.Add(this.m_InstanceProduct);
            this.expressionProduct.Controls.Add(this.m_FactoryProduct);
            this.expressionProduct.Controls.Add(this.classProduct);
            this.expressionProduct.Controls.Add(this._StructProduct);
            this.expressionProduct.Controls.Add(this.m_CollectionSetter);
            this.expressionProduct.Controls.Add(this._SingletonSetter);
            this.expressionProduct.Controls.Add(this._ItemProduct);
            this.expressionProduct.Controls.Add(this._SpecificationProduct);
            this.expressionProduct.Controls.Add(this._CreatorProduct);
            this.expressionProduct.Controls.Add(this.m_ContextProduct);
            this.expressionProduct.Controls.Add(this.m_ParamProduct);
            this.expressionProduct.Controls.Add(this._DecoratorProduct);
            this.expressionProduct.Controls.Add(this._WriterSetter);
            this.expressionProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expressionProduct.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.expressionProduct.Location = new System.Drawing.Point(0, 0);
            this.expressionProduct.Margin = new System.Windows.Forms.Padding(0);
            this.expressionProduct.Name = "flowLayoutPanel1";
            this.expressionProduct.Padding = new System.Windows.Forms.Padding(15);
            this.expressionProduct.Size = new System.Drawing.Size(320, 856);
            this.expressionProduct.TabIndex = 0;
            this.expressionProduct.WrapContents = false;
            this.expressionProduct.SizeChanged += new System.EventHandler(this.RevertService);
            // 
            // importerProduct
            // 
            this.importerProduct.AutoSize = true;
            this.importerProduct.Location = new System.Drawing.Point(18, 15);
            this.importerProduct.Name = "lblTitle";
            this.importerProduct.Size = new System.Drawing.Size(39, 14);
            this.importerProduct.TabIndex = 0;
            this.importerProduct.Text = "Title: ";
            // 
            // _PublisherProduct
            // 
            this._PublisherProduct.Controls.Add(this.requestProduct);
            this._PublisherProduct.Controls.Add(this.mappingProduct);
            this._PublisherProduct.Location = new System.Drawing.Point(18, 35);
            this._PublisherProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this._PublisherProduct.Name = "panelTitle";
            this._PublisherProduct.Size = new System.Drawing.Size(284, 22);
            this._PublisherProduct.TabIndex = 26;
            // 
            // requestProduct
            // 
            this.requestProduct.FormattingEnabled = true;
            this.requestProduct.Location = new System.Drawing.Point(0, 0);
            this.requestProduct.Margin = new System.Windows.Forms.Padding(0);
            this.requestProduct.Name = "cbTitle";
            this.requestProduct.Size = new System.Drawing.Size(140, 22);
            this.requestProduct.TabIndex = 1;
            // 
            // tokenProduct
            // 
            this.tokenProduct.AutoSize = true;
            this.tokenProduct.Location = new System.Drawing.Point(18, 66);
            this.tokenProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.tokenProduct.Name = "lblArtist";
            this.tokenProduct.Size = new System.Drawing.Size(44, 14);
            this.tokenProduct.TabIndex = 2;
            this.tokenProduct.Text = "Artist: ";
            // 
            // queueProduct
            // 
            this.queueProduct.Controls.Add(this._InvocationProduct);
            this.queueProduct.Controls.Add(this.m_ManagerProduct);
            this.queueProduct.Location = new System.Drawing.Point(18, 86);
            this.queueProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.queueProduct.Name = "panelArtist";
            this.queueProduct.Size = new System.Drawing.Size(284, 22);
            this.queueProduct.TabIndex = 27;
            // 
            // _InvocationProduct
            // 
            this._InvocationProduct.FormattingEnabled = true;
            this._InvocationProduct.Location = new System.Drawing.Point(0, 0);
            this._InvocationProduct.Margin = new System.Windows.Forms.Padding(0);
            this._InvocationProduct.Name = "cbArtist";
            this._InvocationProduct.Size = new System.Drawing.Size(140, 22);
            this._InvocationProduct.TabIndex = 3;
            // 
            // _WatcherProduct
            // 
            this._WatcherProduct.AutoSize = true;
            this._WatcherProduct.Location = new System.Drawing.Point(18, 117);
            this._WatcherProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this._WatcherProduct.Name = "lblAlbum";
            this._WatcherProduct.Size = new System.Drawing.Size(49, 14);
            this._WatcherProduct.TabIndex = 4;
            this._WatcherProduct.Text = "Album: ";
            // 
            // _ClientProduct
            // 
            this._ClientProduct.Controls.Add(this.m_ProccesorProduct);
            this._ClientProduct.Controls.Add(this.filterProduct);
            this._ClientProduct.Location = new System.Drawing.Point(18, 137);
            this._ClientProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this._ClientProduct.Name = "panelAlbum";
            this._ClientProduct.Size = new System.Drawing.Size(284, 22);
            this._ClientProduct.TabIndex = 28;
            // 
            // m_ProccesorProduct
            // 
            this.m_ProccesorProduct.FormattingEnabled = true;
            this.m_ProccesorProduct.Location = new System.Drawing.Point(0, 0);
            this.m_ProccesorProduct.Margin = new System.Windows.Forms.Padding(0);
            this.m_ProccesorProduct.Name = "cbAlbum";
            this.m_ProccesorProduct.Size = new System.Drawing.Size(140, 22);
            this.m_ProccesorProduct.TabIndex = 5;
            // 
            // _ResolverProduct
            // 
            this._ResolverProduct.AutoSize = true;
            this._ResolverProduct.Location = new System.Drawing.Point(18, 168);
            this._ResolverProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this._ResolverProduct.Name = "lblYear";
            this._ResolverProduct.Size = new System.Drawing.Size(40, 14);
            this._ResolverProduct.TabIndex = 6;
            this._ResolverProduct.Text = "Year: ";
            // 
            // composerProduct
            // 
            this.composerProduct.Controls.Add(this.m_DatabaseProduct);
            this.composerProduct.Controls.Add(this._ObserverProduct);
            this.composerProduct.Location = new System.Drawing.Point(18, 188);
            this.composerProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.composerProduct.Name = "panelYear";
            this.composerProduct.Size = new System.Drawing.Size(284, 22);
            this.composerProduct.TabIndex = 29;
            // 
            // m_DatabaseProduct
            // 
            this.m_DatabaseProduct.FormattingEnabled = true;
            this.m_DatabaseProduct.Location = new System.Drawing.Point(0, 0);
            this.m_DatabaseProduct.Margin = new System.Windows.Forms.Padding(0);
            this.m_DatabaseProduct.Name = "cbYear";
            this.m_DatabaseProduct.Size = new System.Drawing.Size(140, 22);
            this.m_DatabaseProduct.TabIndex = 7;
            // 
            // m_ExceptionSetter
            // 
            this.m_ExceptionSetter.Controls.Add(this.registrySetter);
            this.m_ExceptionSetter.Controls.Add(this.m_ServerSetter);
            this.m_ExceptionSetter.Location = new System.Drawing.Point(18, 219);
            this.m_ExceptionSetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_ExceptionSetter.Name = "panelTrackDisc";
            this.m_ExceptionSetter.Size = new System.Drawing.Size(284, 42);
            this.m_ExceptionSetter.TabIndex = 30;
            // 
            // registrySetter
            // 
            this.registrySetter.Controls.Add(this._DecoratorSetter);
            this.registrySetter.Controls.Add(this.recordSetter);
            this.registrySetter.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.registrySetter.Location = new System.Drawing.Point(0, 0);
            this.registrySetter.Margin = new System.Windows.Forms.Padding(0);
            this.registrySetter.Name = "panelTrack1";
            this.registrySetter.Size = new System.Drawing.Size(142, 42);
            this.registrySetter.TabIndex = 40;
            // 
            // _DecoratorSetter
            // 
            this._DecoratorSetter.AutoSize = true;
            this._DecoratorSetter.Location = new System.Drawing.Point(0, 0);
            this._DecoratorSetter.Margin = new System.Windows.Forms.Padding(0);
            this._DecoratorSetter.Name = "lblTrack";
            this._DecoratorSetter.Size = new System.Drawing.Size(45, 14);
            this._DecoratorSetter.TabIndex = 31;
            this._DecoratorSetter.Text = "Track: ";
            // 
            // recordSetter
            // 
            this.recordSetter.Controls.Add(this.m_ExporterSetter);
            this.recordSetter.Controls.Add(this._CodeSetter);
            this.recordSetter.Location = new System.Drawing.Point(0, 20);
            this.recordSetter.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.recordSetter.Name = "panelTrack";
            this.recordSetter.Size = new System.Drawing.Size(142, 22);
            this.recordSetter.TabIndex = 32;
            // 
            // m_ExporterSetter
            // 
            this.m_ExporterSetter.FormattingEnabled = true;
            this.m_ExporterSetter.Location = new System.Drawing.Point(0, 0);
            this.m_ExporterSetter.Margin = new System.Windows.Forms.Padding(0);
            this.m_ExporterSetter.Name = "cbTrack";
            this.m_ExporterSetter.Size = new System.Drawing.Size(127, 22);
            this.m_ExporterSetter.TabIndex = 9;
            // 
            // m_ServerSetter
            // 
            this.m_ServerSetter.Controls.Add(this._ProducerSetter);
            this.m_ServerSetter.Controls.Add(this.bridgeSetter);
            this.m_ServerSetter.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.m_ServerSetter.Location = new System.Drawing.Point(142, 0);
            this.m_ServerSetter.Margin = new System.Windows.Forms.Padding(0);
            this.m_ServerSetter.Name = "panelDisc1";
            this.m_ServerSetter.Size = new System.Drawing.Size(142, 42);
            this.m_ServerSetter.TabIndex = 41;
            // 
            // _ProducerSetter
            // 
            this._ProducerSetter.AutoSize = true;
            this._ProducerSetter.Location = new System.Drawing.Point(0, 0);
            this._ProducerSetter.Margin = new System.Windows.Forms.Padding(0);
            this._ProducerSetter.Name = "lblDisc";
            this._ProducerSetter.Size = new System.Drawing.Size(36, 14);
            this._ProducerSetter.TabIndex = 32;
            this._ProducerSetter.Text = "Disc: ";
            // 
            // bridgeSetter
            // 
            this.bridgeSetter.Controls.Add(this._InterceptorSetter);
            this.bridgeSetter.Controls.Add(this.contextSetter);
            this.bridgeSetter.Location = new System.Drawing.Point(0, 20);
            this.bridgeSetter.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.bridgeSetter.Name = "panelDisc";
            this.bridgeSetter.Size = new System.Drawing.Size(142, 22);
            this.bridgeSetter.TabIndex = 33;
            // 
            // _InterceptorSetter
            // 
            this._InterceptorSetter.FormattingEnabled = true;
            this._InterceptorSetter.Location = new System.Drawing.Point(0, 0);
            this._InterceptorSetter.Margin = new System.Windows.Forms.Padding(0);
            this._InterceptorSetter.Name = "cbDisc";
            this._InterceptorSetter.Size = new System.Drawing.Size(127, 22);
            this._InterceptorSetter.TabIndex = 11;
            // 
            // algoProduct
            // 
            this.algoProduct.AutoSize = true;
            this.algoProduct.Location = new System.Drawing.Point(18, 270);
            this.algoProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.algoProduct.Name = "lblGenre";
            this.algoProduct.Size = new System.Drawing.Size(48, 14);
            this.algoProduct.TabIndex = 12;
            this.algoProduct.Text = "Genre: ";
            // 
            // m_BroadcasterProduct
            // 
            this.m_BroadcasterProduct.Controls.Add(this.readerProduct);
            this.m_BroadcasterProduct.Controls.Add(this.m_InfoProduct);
            this.m_BroadcasterProduct.Location = new System.Drawing.Point(18, 290);
            this.m_BroadcasterProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_BroadcasterProduct.Name = "panelGenre";
            this.m_BroadcasterProduct.Size = new System.Drawing.Size(284, 22);
            this.m_BroadcasterProduct.TabIndex = 32;
            // 
            // readerProduct
            // 
            this.readerProduct.FormattingEnabled = true;
            this.readerProduct.Location = new System.Drawing.Point(0, 0);
            this.readerProduct.Margin = new System.Windows.Forms.Padding(0);
            this.readerProduct.Name = "cbGenre";
            this.readerProduct.Size = new System.Drawing.Size(140, 22);
            this.readerProduct.TabIndex = 13;
            // 
            // m_InstanceProduct
            // 
            this.m_InstanceProduct.AutoSize = true;
            this.m_InstanceProduct.Location = new System.Drawing.Point(18, 321);
            this.m_InstanceProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.m_InstanceProduct.Name = "lblAlbumartist";
            this.m_InstanceProduct.Size = new System.Drawing.Size(76, 14);
            this.m_InstanceProduct.TabIndex = 14;
            this.m_InstanceProduct.Text = "Albumartist: ";
            // 
            // m_FactoryProduct
            // 
            this.m_FactoryProduct.Controls.Add(this.m_InterpreterProduct);
            this.m_FactoryProduct.Controls.Add(this._TaskProduct);
            this.m_FactoryProduct.Location = new System.Drawing.Point(18, 341);
            this.m_FactoryProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_FactoryProduct.Name = "panelAlbumartist";
            this.m_FactoryProduct.Size = new System.Drawing.Size(284, 22);
            this.m_FactoryProduct.TabIndex = 33;
            // 
            // m_InterpreterProduct
            // 
            this.m_InterpreterProduct.FormattingEnabled = true;
            this.m_InterpreterProduct.Location = new System.Drawing.Point(0, 0);
            this.m_InterpreterProduct.Margin = new System.Windows.Forms.Padding(0);
            this.m_InterpreterProduct.Name = "cbAlbumartist";
            this.m_InterpreterProduct.Size = new System.Drawing.Size(140, 22);
            this.m_InterpreterProduct.TabIndex = 15;
            // 
            // classProduct
            // 
            this.classProduct.AutoSize = true;
            this.classProduct.Location = new System.Drawing.Point(18, 372);
            this.classProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.classProduct.Name = "lblComposer";
            this.classProduct.Size = new System.Drawing.Size(69, 14);
            this.classProduct.TabIndex = 16;
            this.classProduct.Text = "Composer: ";
            // 
            // _StructProduct
            // 
            this._StructProduct.Controls.Add(this._ParameterProduct);
            this._StructProduct.Controls.Add(this._ModelProduct);
            this._StructProduct.Location = new System.Drawing.Point(18, 392);
            this._StructProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this._StructProduct.Name = "panelComposer";
            this._StructProduct.Size = new System.Drawing.Size(284, 22);
            this._StructProduct.TabIndex = 34;
            // 
            // _ParameterProduct
            // 
            this._ParameterProduct.FormattingEnabled = true;
            this._ParameterProduct.Location = new System.Drawing.Point(0, 0);
            this._ParameterProduct.Margin = new System.Windows.Forms.Padding(0);
            this._ParameterProduct.Name = "cbComposer";
            this._ParameterProduct.Size = new System.Drawing.Size(140, 22);
            this._ParameterProduct.TabIndex = 17;
            // 
            // m_CollectionSetter
            // 
            this.m_CollectionSetter.AutoSize = true;
            this.m_CollectionSetter.Location = new System.Drawing.Point(18, 423);
            this.m_CollectionSetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.m_CollectionSetter.Name = "lblLyricist";
            this.m_CollectionSetter.Size = new System.Drawing.Size(51, 14);
            this.m_CollectionSetter.TabIndex = 39;
            this.m_CollectionSetter.Text = "Lyricist: ";
            // 
            // _SingletonSetter
            // 
            this._SingletonSetter.Controls.Add(this.m_TestsSetter);
            this._SingletonSetter.Controls.Add(this.m_MerchantSetter);
            this._SingletonSetter.Location = new System.Drawing.Point(18, 443);
            this._SingletonSetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this._SingletonSetter.Name = "panelLyricist";
            this._SingletonSetter.Size = new System.Drawing.Size(284, 22);
            this._SingletonSetter.TabIndex = 35;
            // 
            // m_TestsSetter
            // 
            this.m_TestsSetter.FormattingEnabled = true;
            this.m_TestsSetter.Location = new System.Drawing.Point(0, 0);
            this.m_TestsSetter.Margin = new System.Windows.Forms.Padding(0);
            this.m_TestsSetter.Name = "cbLyricist";
            this.m_TestsSetter.Size = new System.Drawing.Size(140, 22);
            this.m_TestsSetter.TabIndex = 19;
            // 
            // _ItemProduct
            // 
            this._ItemProduct.AutoSize = true;
            this._ItemProduct.Location = new System.Drawing.Point(18, 474);
            this._ItemProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this._ItemProduct.Name = "lblComment";
            this._ItemProduct.Size = new System.Drawing.Size(68, 14);
            this._ItemProduct.TabIndex = 18;
            this._ItemProduct.Text = "Comment: ";
            // 
            // _SpecificationProduct
            // 
            this._SpecificationProduct.Controls.Add(this.m_EventProduct);
            this._SpecificationProduct.Controls.Add(this.m_RuleProduct);
            this._SpecificationProduct.Location = new System.Drawing.Point(18, 494);
            this._SpecificationProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this._SpecificationProduct.Name = "panelComment";
            this._SpecificationProduct.Size = new System.Drawing.Size(284, 22);
            this._SpecificationProduct.TabIndex = 36;
            // 
            // m_EventProduct
            // 
            this.m_EventProduct.FormattingEnabled = true;
            this.m_EventProduct.Location = new System.Drawing.Point(0, 0);
            this.m_EventProduct.Margin = new System.Windows.Forms.Padding(0);
            this.m_EventProduct.Name = "cbComment";
            this.m_EventProduct.Size = new System.Drawing.Size(140, 22);
            this.m_EventProduct.TabIndex = 21;
            // 
            // _CreatorProduct
            // 
            this._CreatorProduct.AutoSize = true;
            this._CreatorProduct.Location = new System.Drawing.Point(18, 525);
            this._CreatorProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this._CreatorProduct.Name = "lblLyric";
            this._CreatorProduct.Size = new System.Drawing.Size(39, 14);
            this._CreatorProduct.TabIndex = 21;
            this._CreatorProduct.Text = "Lyric: ";
            // 
            // m_ContextProduct
            // 
            this.m_ContextProduct.Controls.Add(this.m_DicProduct);
            this.m_ContextProduct.Controls.Add(this.m_CollectionProduct);
            this.m_ContextProduct.Controls.Add(this._TokenizerProduct);
            this.m_ContextProduct.Location = new System.Drawing.Point(18, 545);
            this.m_ContextProduct.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_ContextProduct.Name = "panelLyric";
            this.m_ContextProduct.Size = new System.Drawing.Size(284, 22);
            this.m_ContextProduct.TabIndex = 37;
            // 
            // m_DicProduct
            // 
            this.m_DicProduct.FormattingEnabled = true;
            this.m_DicProduct.Location = new System.Drawing.Point(0, 0);
            this.m_DicProduct.Margin = new System.Windows.Forms.Padding(0);
            this.m_DicProduct.Name = "cbLyric";
            this.m_DicProduct.Size = new System.Drawing.Size(140, 22);
            this.m_DicProduct.TabIndex = 23;
            // 
            // m_ParamProduct
            // 
            this.m_ParamProduct.BackColor = System.Drawing.SystemColors.Control;
            this.m_ParamProduct.Controls.Add(this._RegProduct);
            this.m_ParamProduct.Controls.Add(this._FieldProduct);
            this.m_ParamProduct.Location = new System.Drawing.Point(18, 585);
            this.m_ParamProduct.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.m_ParamProduct.Name = "panelPicture";
            this.m_ParamProduct.Size = new System.Drawing.Size(284, 163);
            this.m_ParamProduct.TabIndex = 37;
            // 
            // _RegProduct
            // 
            this._RegProduct.BackColor = System.Drawing.SystemColors.Window;
            this._RegProduct.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._RegProduct.Location = new System.Drawing.Point(0, 0);
            this._RegProduct.Margin = new System.Windows.Forms.Padding(0);
            this._RegProduct.Name = "picBoxPicture";
            this._RegProduct.Size = new System.Drawing.Size(163, 163);
            this._RegProduct.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._RegProduct.TabIndex = 24;
            this._RegProduct.TabStop = false;
            this._RegProduct.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PatchTemplate);
            // 
            // _FieldProduct
            // 
            this._FieldProduct.Controls.Add(this.m_AdapterProduct);
            this._FieldProduct.Controls.Add(this.accountProduct);
            this._FieldProduct.Controls.Add(this.exceptionProduct);
            this._FieldProduct.Controls.Add(this.m_RegistryProduct);
            this._FieldProduct.Controls.Add(this.m_MessageProduct);
            this._FieldProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FieldProduct.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._FieldProduct.Location = new System.Drawing.Point(163, 0);
            this._FieldProduct.Margin = new System.Windows.Forms.Padding(0);
            this._FieldProduct.Name = "flowLayoutPanel2";
            this._FieldProduct.Padding = new System.Windows.Forms.Padding(3);
            this._FieldProduct.Size = new System.Drawing.Size(121, 163);
            this._FieldProduct.TabIndex = 21;
            this._FieldProduct.WrapContents = false;
            this._FieldProduct.SizeChanged += new System.EventHandler(this.RegisterTemplate);
            // 
            // m_AdapterProduct
            // 
            this._FieldProduct.SetFlowBreak(this.m_AdapterProduct, true);
            this.m_AdapterProduct.Location = new System.Drawing.Point(6, 3);
            this.m_AdapterProduct.Name = "lblPicMimeType";
            this.m_AdapterProduct.Size = new System.Drawing.Size(115, 20);
            this.m_AdapterProduct.TabIndex = 0;
            this.m_AdapterProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // accountProduct
            // 
            this._FieldProduct.SetFlowBreak(this.accountProduct, true);
            this.accountProduct.Location = new System.Drawing.Point(6, 23);
            this.accountProduct.Name = "lblPicRatio";
            this.accountProduct.Size = new System.Drawing.Size(115, 20);
            this.accountProduct.TabIndex = 1;
            this.accountProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // exceptionProduct
            // 
            this._FieldProduct.SetFlowBreak(this.exceptionProduct, true);
            this.exceptionProduct.Location = new System.Drawing.Point(6, 43);
            this.exceptionProduct.Name = "lblPicSize";
            this.exceptionProduct.Size = new System.Drawing.Size(115, 20);
            this.exceptionProduct.TabIndex = 2;
            this.exceptionProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_RegistryProduct
            // 
            this._FieldProduct.SetFlowBreak(this.m_RegistryProduct, true);
            this.m_RegistryProduct.Location = new System.Drawing.Point(6, 63);
            this.m_RegistryProduct.Name = "lblPicType";
            this.m_RegistryProduct.Size = new System.Drawing.Size(115, 20);
            this.m_RegistryProduct.TabIndex = 3;
            this.m_RegistryProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _DecoratorProduct
            // 
            this._DecoratorProduct.AutoSize = true;
            this._DecoratorProduct.Controls.Add(this.recordProduct);
            this._DecoratorProduct.Controls.Add(this.m_ExporterProduct);
            this._DecoratorProduct.Controls.Add(this.codeProduct);
            this._DecoratorProduct.Location = new System.Drawing.Point(18, 754);
            this._DecoratorProduct.Name = "flowLayoutPanel3";
            this._DecoratorProduct.Size = new System.Drawing.Size(168, 29);
            this._DecoratorProduct.TabIndex = 24;
            this._DecoratorProduct.Visible = false;
            // 
            // recordProduct
            // 
            this.recordProduct.Location = new System.Drawing.Point(3, 3);
            this.recordProduct.Name = "btnPrePic";
            this.recordProduct.Size = new System.Drawing.Size(30, 23);
            this.recordProduct.TabIndex = 0;
            this.recordProduct.Text = "<";
            this.recordProduct.UseVisualStyleBackColor = true;
            this.recordProduct.Click += new System.EventHandler(this.CompareTemplate);
            // 
            // m_ExporterProduct
            // 
            this.m_ExporterProduct.Location = new System.Drawing.Point(39, 3);
            this.m_ExporterProduct.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.m_ExporterProduct.Name = "lblPicIdx";
            this.m_ExporterProduct.Size = new System.Drawing.Size(90, 23);
            this.m_ExporterProduct.TabIndex = 1;
            this.m_ExporterProduct.Text = "1/1";
            this.m_ExporterProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // codeProduct
            // 
            this.codeProduct.Location = new System.Drawing.Point(135, 3);
            this.codeProduct.Name = "btnNextPic";
            this.codeProduct.Size = new System.Drawing.Size(30, 23);
            this.codeProduct.TabIndex = 2;
            this.codeProduct.Text = ">";
            this.codeProduct.UseVisualStyleBackColor = true;
            this.codeProduct.Click += new System.EventHandler(this.ChangeTemplate);
            // 
            // _WriterSetter
            // 
            this._WriterSetter.Location = new System.Drawing.Point(15, 786);
            this._WriterSetter.Margin = new System.Windows.Forms.Padding(0);
            this._WriterSetter.Name = "panelDummy";
            this._WriterSetter.Size = new System.Drawing.Size(143, 20);
            this._WriterSetter.TabIndex = 38;
            // 
            // initializerSetter
            // 
            this.initializerSetter.AllowDrop = true;
            this.initializerSetter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.initializerSetter.FullRowSelect = true;
            this.initializerSetter.HideSelection = false;
            this.initializerSetter.LabelEdit = true;
            this.initializerSetter.Location = new System.Drawing.Point(0, 0);
            this.initializerSetter.Margin = new System.Windows.Forms.Padding(0);
            this.initializerSetter.Name = "listView1";
            this.initializerSetter.Size = new System.Drawing.Size(1263, 806);
            this.initializerSetter.TabIndex = 31;
            this.initializerSetter.UseCompatibleStateImageBehavior = false;
            this.initializerSetter.View = System.Windows.Forms.View.Details;
            this.initializerSetter.DisableReponse += new System.Windows.Forms.ColumnClickEventHandler(this.LogoutTemplate);
            this.initializerSetter.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.ResolveError);
            this.initializerSetter.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.LoginError);
            this.initializerSetter.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.AwakeTemplate);
            this.initializerSetter.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ComputeTemplate);
            this.initializerSetter.DragDrop += new System.Windows.Forms.DragEventHandler(this.SortTemplate);
            this.initializerSetter.DragEnter += new System.Windows.Forms.DragEventHandler(this.InvokeTemplate);
            this.initializerSetter.DragLeave += new System.EventHandler(this.RateTemplate);
            this.initializerSetter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PushTemplate);
            // 
            // m_AttrSetter
            // 
            this.m_AttrSetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._MapperSetter,
            this._AuthenticationSetter,
            this._PoolSetter});
            this.m_AttrSetter.Location = new System.Drawing.Point(0, 806);
            this.m_AttrSetter.Name = "statusStrip2";
            this.m_AttrSetter.Size = new System.Drawing.Size(1263, 27);
            this.m_AttrSetter.SizingGrip = false;
            this.m_AttrSetter.TabIndex = 32;
            this.m_AttrSetter.Text = "statusStrip2";
            this.m_AttrSetter.SizeChanged += new System.EventHandler(this.DeleteError);
            // 
            // _MapperSetter
            // 
            this._MapperSetter.Name = "filterToolStripStatusLabel";
            this._MapperSetter.Size = new System.Drawing.Size(39, 22);
            this._MapperSetter.Text = "Filter:";
            // 
            // _AuthenticationSetter
            // 
            this._AuthenticationSetter.AutoSize = false;
            this._AuthenticationSetter.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._AuthenticationSetter.Name = "filterToolStripTextBox";
            this._AuthenticationSetter.Size = new System.Drawing.Size(500, 21);
            this._AuthenticationSetter.TextChanged += new System.EventHandler(this.UpdateError);
            // 
            // _PoolSetter
            // 
            this._PoolSetter.AutoSize = false;
            this._PoolSetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._PoolSetter.Image = ((System.Drawing.Image)(resources.GetObject("filterToolStripDropDownButton.Image")));
            this._PoolSetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._PoolSetter.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this._PoolSetter.Name = "filterToolStripDropDownButton";
            this._PoolSetter.Size = new System.Drawing.Size(100, 21);
            // 
            // m_UtilsSetter
            // 
            this.m_UtilsSetter.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UtilsSetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ConsumerSetter,
            this._StatusSetter,
            this._GlobalSetter});
            this.m_UtilsSetter.Location = new System.Drawing.Point(0, 833);
            this.m_UtilsSetter.Name = "statusStrip1";
            this.m_UtilsSetter.Size = new System.Drawing.Size(1263, 23);
            this.m_UtilsSetter.TabIndex = 1;
            this.m_UtilsSetter.Text = "statusStrip1";
            // 
            // m_ConsumerSetter
            // 
            this.m_ConsumerSetter.AutoSize = false;
            this.m_ConsumerSetter.Name = "seledFilesToolStripStatusLabel";
            this.m_ConsumerSetter.Size = new System.Drawing.Size(190, 18);
            this.m_ConsumerSetter.Text = "0 (00:00:00 0Byte) ";
            this.m_ConsumerSetter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _StatusSetter
            // 
            this._StatusSetter.BackColor = System.Drawing.SystemColors.Control;
            this._StatusSetter.Name = "toolSeparator1";
            this._StatusSetter.Size = new System.Drawing.Size(6, 23);
            // 
            // _GlobalSetter
            // 
            this._GlobalSetter.Name = "allFilesToolStripStatusLabel";
            this._GlobalSetter.Size = new System.Drawing.Size(118, 18);
            this._GlobalSetter.Text = "0 (00:00:00 0Byte) ";
            this._GlobalSetter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ContextIdentifierFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1589, 906);
            this.Controls.Add(this.m_ContainerProduct);
            this.Controls.Add(this.getterProduct);
            this.Controls.Add(this.descriptorProduct);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.descriptorProduct;
            this.Name = "FormMain";
            this.Text = "Music Tag";
            this.descriptorProduct.ResumeLayout(false);
            this.descriptorProduct.PerformLayout();
            this.getterProduct.ResumeLayout(false);
            this.getterProduct.PerformLayout();
            this.singletonProduct.ResumeLayout(false);
            this.m_CandidateSetter.ResumeLayout(false);
            this.m_AdvisorSetter.ResumeLayout(false);
            this.m_ContainerProduct.Panel1.ResumeLayout(false);
            this.m_ContainerProduct.Panel2.ResumeLayout(false);
            this.m_ContainerProduct.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ContainerProduct)).EndInit();
            this.m_ContainerProduct.ResumeLayout(false);
            this.expressionProduct.ResumeLayout(false);
            this.expressionProduct.PerformLayout();
            this._PublisherProduct.ResumeLayout(false);
            this.queueProduct.ResumeLayout(false);
            this._ClientProduct.ResumeLayout(false);
            this.composerProduct.ResumeLayout(false);
            this.m_ExceptionSetter.ResumeLayout(false);
            this.registrySetter.ResumeLayout(false);
            this.registrySetter.PerformLayout();
            this.recordSetter.ResumeLayout(false);
            this.m_ServerSetter.ResumeLayout(false);
            this.m_ServerSetter.PerformLayout();
            this.bridgeSetter.ResumeLayout(false);
            this.m_BroadcasterProduct.ResumeLayout(false);
            this.m_FactoryProduct.ResumeLayout(false);
            this._StructProduct.ResumeLayout(false);
            this._SingletonSetter.ResumeLayout(false);
            this._SpecificationProduct.ResumeLayout(false);
            this.m_ContextProduct.ResumeLayout(false);
            this.m_ParamProduct.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._RegProduct)).EndInit();
            this._FieldProduct.ResumeLayout(false);
            this._FieldProduct.PerformLayout();
            this._DecoratorProduct.ResumeLayout(false);
            this.m_AttrSetter.ResumeLayout(false);
            this.m_AttrSetter.PerformLayout();
            this.m_UtilsSetter.ResumeLayout(false);
            this.m_UtilsSetter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
