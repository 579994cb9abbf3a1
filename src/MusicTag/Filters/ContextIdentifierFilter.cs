/*
 * Defines a Windows Forms form whose type initializer runs one-time process setup and whose
 * constructor runs a fixed setup sequence. The static constructor first migrates the
 * semicolon-separated RestrictFileExts setting so it contains ".aac" and ".tak". It then passes
 * the resulting extension list to MethodParserFactory.PostCustomer, raises the thread-pool minimum
 * and enables TLS 1.0, 1.1 and 1.2. The instance constructor stores its arguments and builds a
 * ConsumerOrderWatcher around the form before running eight setup methods in a set order.
 * CollectService fills three pairs of drop-down lists, one menu and one split button per pair,
 * from three static source sequences. Each added item is tagged with its source's Src and wired to
 * one click handler per pair.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MusicTag.Filters
{
    internal partial class ContextIdentifierFilter : Form
    {
        /// <summary>
        /// Static, so one value is shared by every instance of the form. ReadError overwrites it
        /// and StartError returns the latest write, or null before any write.
        /// </summary>
        private static string m_ReponseProduct;
        /// <summary>
        /// Static field initializers run in textual order before the static constructor body, so
        /// ViewCustomer is called before the RestrictFileExts migration below.
        /// </summary>
        private static readonly System.Collections.Generic.List<MusicTagWinApp.Wrappers.RuleWrapper.ColumnHeaderInfo> _ConfigurationProduct = MusicTagWinApp.Wrappers.RuleWrapper.ViewCustomer();
        /// <summary>
        /// Public, mutable and shared across all instances; it starts empty and nothing in this
        /// class adds to it.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> _ProductProduct = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// NoInlining keeps ReadError from being inlined into its callers by the JIT; the write it
        /// performs goes to the shared static slot above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ReadError(string param) => m_ReponseProduct = param;
        public static string StartError() => m_ReponseProduct;
        /// <summary>
        /// Returns the static list itself, not a copy, so changes made through it are seen by every
        /// instance.
        /// </summary>
        private static System.Collections.Generic.List<MusicTagWinApp.Wrappers.RuleWrapper.ColumnHeaderInfo> QueryError() => _ConfigurationProduct;
        /// <summary>
        /// The accessors from here down return or assign the backing fields directly, so callers
        /// share the same ImageList, dictionaries, lists and arrays the form holds.
        /// </summary>
        private ImageList AddError() => m_SetterProduct;
        private System.Collections.Generic.Dictionary<string, ComboBox> PublishError() => customerProduct;
        /// <summary>
        /// Declared as a property rather than a method, unlike most neighbouring accessors; it
        /// exposes the label-and-handler map by reference.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, (Label label, EventHandler secondaryHandler)> PopError => _ServiceProduct;
        private System.Collections.Generic.Dictionary<string, (System.Collections.Generic.Dictionary<string, System.Int32> selIndexMap, System.Collections.Generic.List<(string name, System.Boolean useNegative)> selValueList)> AssetError() => _TemplateProduct;
        /// <summary>
        /// Also a property; each entry pairs a ListViewItem with an isComplete flag.
        /// </summary>
        private System.Collections.Generic.List<(ListViewItem lvwFile, bool isComplete)> FindError => m_ErrorProduct;
        /// <summary>
        /// Hands out the readonly field's array itself, so its elements can still be replaced
        /// through the returned reference.
        /// </summary>
        private string[] RevertError() => _PropertyProduct;
        private string RestartProperty() => parserProduct;
        /// <summary>
        /// Setter for parserProduct, paired with RestartProperty; assigning null here replaces the
        /// non-null empty-string default.
        /// </summary>
        private void InterruptProperty(string setup) => parserProduct = setup;
        /// <summary>
        /// Stores the caller's array reference, not a copy, so later edits to that array show
        /// through FlushProperty.
        /// </summary>
        private void GetProperty(Button[] first) => _IdentifierProduct = first;
        private Button[] FlushProperty() => _IdentifierProduct;
        private void DefineProperty(MusicTagWinApp.ListViewFileSetting i) => predicateProduct = i;
        private MusicTagWinApp.ListViewFileSetting SearchProperty() => predicateProduct;
        /// <summary>
        /// Returns the watcher built in the constructor, which is never null after construction.
        /// </summary>
        private MusicTag.Watchers.ConsumerOrderWatcher NewProperty() => _MethodProduct;
        /// <summary>
        /// Returns the constructor's params array: empty when the form is created with no
        /// arguments, and null only if null is passed explicitly.
        /// </summary>
        private string[] CreateProperty() => m_AdvisorProduct;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static ContextIdentifierFilter()
        {
            // The migration runs only while the stored LastVersionCode is below 12. The Contains
            // checks make it idempotent, so a rerun never duplicates an entry.
            if (MusicTagWinApp.Properties.Settings.Default.LastVersionCode < 12)
            {
                // RemoveEmptyEntries drops the trailing empty piece left by an earlier join.
                // Example: ".mp3;.flac;" splits to [".mp3", ".flac"], and an empty setting gives
                // an empty list.
                var restrictFileExts
                    = MusicTagWinApp.Properties.Settings.Default.RestrictFileExts
                    .Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();

                // Contains is an exact, case-sensitive match, so a stored ".AAC" does not count
                // and ".aac" would be added beside it.
                if (!restrictFileExts.Contains(".aac"))
                {
                    restrictFileExts.Add(".aac");
                }

                if (!restrictFileExts.Contains(".tak"))
                {
                    restrictFileExts.Add(".tak");
                }

                // Sorting after the additions places the new extensions in order with the old
                // ones. Example: [".mp3", ".flac", ".aac", ".tak"] becomes [".aac", ".flac",
                // ".mp3", ".tak"].
                restrictFileExts.Sort();
                // The empty entry makes string.Join end the result with a separator. Example:
                // ".aac;.flac;.mp3;.tak;". Later splits with RemoveEmptyEntries discard it again.
                restrictFileExts.Add("");

                // Only assigns the in-memory setting; the split on the next statement reads this
                // migrated value.
                MusicTagWinApp.Properties.Settings.Default.RestrictFileExts = string.Join(";", restrictFileExts);
            }

            // Reads RestrictFileExts after the migration, so PostCustomer always receives the
            // updated list, with empty entries removed.
            MusicTag.Factories.MethodParserFactory.PostCustomer(MusicTagWinApp.Properties.Settings.Default.RestrictFileExts
                .Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries),
                ex =>
                {
                    // The callback wraps whatever PostCustomer passes it in a LynxQuery and shows
                    // it modally, blocking the calling thread until the dialog closes.
                    MusicTagWinApp.LynxQuery lynx = new MusicTagWinApp.LynxQuery(ex);

                    lynx.ShowDialog();
                });

            // SetMinThreads raises both the worker and the I/O-completion minimums to 20, so the
            // pool creates up to that many threads on demand without throttled injection. The
            // assignment that follows enables TLS, TLS 1.1 and TLS 1.2 process-wide for
            // ServicePointManager connections.
            System.Threading.ThreadPool.SetMinThreads(20, 20);

            // https://msdn.microsoft.com/ja-jp/library/5w7b7x5f(v=vs.110).aspx
            System.Net.ServicePointManager.SecurityProtocol
                = System.Net.SecurityProtocolType.Tls
                | System.Net.SecurityProtocolType.Tls11
                | System.Net.SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Resource manager bound to this form's type; it reads resources embedded under
        /// ContextIdentifierFilter.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager _ObjectProduct = new System.ComponentModel.ComponentResourceManager(typeof(ContextIdentifierFilter));
        /// <summary>
        /// ImageList owned by the form and exposed through AddError.
        /// </summary>
        private readonly System.Windows.Forms.ImageList m_SetterProduct = new System.Windows.Forms.ImageList();
        /// <summary>
        /// Keyed combo boxes, exposed by reference through PublishError.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, System.Windows.Forms.ComboBox> customerProduct = new System.Collections.Generic.Dictionary<string, System.Windows.Forms.ComboBox>();
        /// <summary>
        /// For each key, a label plus a secondary event handler kept alongside it.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, (System.Windows.Forms.Label label, System.EventHandler secondaryHandler)> _ServiceProduct = new System.Collections.Generic.Dictionary<string, (System.Windows.Forms.Label label, System.EventHandler secondaryHandler)>();
        /// <summary>
        /// For each key, a string-to-index map and an ordered list of names, each with a
        /// useNegative flag.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, (System.Collections.Generic.Dictionary<string, System.Int32> selIndexMap, System.Collections.Generic.List<(string name, bool useNegative)> selValueList)> _TemplateProduct = new System.Collections.Generic.Dictionary<string, (System.Collections.Generic.Dictionary<string, System.Int32> selIndexMap, System.Collections.Generic.List<(string name, bool useNegative)> selValueList)>();
        /// <summary>
        /// Rows of file list items, each with a completion flag, exposed through FindError.
        /// </summary>
        private readonly System.Collections.Generic.List<(System.Windows.Forms.ListViewItem lvwFile, bool isComplete)> m_ErrorProduct = new System.Collections.Generic.List<(System.Windows.Forms.ListViewItem lvwFile, bool isComplete)>();
        /// <summary>
        /// Fixed ordered set of 14 keys. The array reference is readonly, but its slots are not.
        /// </summary>
        private readonly string[] _PropertyProduct = new[] { "filename", "filedir", "tagtypes", "title", "artist", "album", "year", "trackstr", "discstr", "genre", "albumartist", "composer", "lyricist", "comment" };
        /// <summary>
        /// Starts as an empty string rather than null; RestartProperty and InterruptProperty read
        /// and replace it.
        /// </summary>
        private string parserProduct = "";
        /// <summary>
        /// Null until GetProperty assigns an array.
        /// </summary>
        private System.Windows.Forms.Button[] _IdentifierProduct;
        private MusicTagWinApp.ListViewFileSetting predicateProduct;
        private MusicTag.Factories.StructCustomer m_PrinterProduct;
        private System.Collections.Generic.List<MusicTag.Factories.StructCustomer.ExpressionServiceID> mockProduct;
        private int _ValueProduct;
        /// <summary>
        /// Readonly and assigned only in the constructor, before any setup method runs.
        /// </summary>
        private readonly MusicTag.Watchers.ConsumerOrderWatcher _MethodProduct;
        private bool _CandidateProduct;
        private bool _AttributeProduct;
        /// <summary>
        /// Set once from the constructor's params arguments.
        /// </summary>
        private readonly string[] m_AdvisorProduct;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ContextIdentifierFilter(params string[] args)
        {
            // The arguments are stored before any setup runs, so CreateProperty already returns
            // them during the setup calls below.
            m_AdvisorProduct = args;

            // The watcher receives this form and is created before the setup sequence, so it
            // exists throughout every call that follows.
            _MethodProduct = new MusicTag.Watchers.ConsumerOrderWatcher(this);

            // The setup methods run in this fixed order. Reordering them changes what state each
            // one finds when it starts.
            TestError();
            AssetService();
            ManageService();
            ViewService();
            PopService();
            // CountService is called with null here.
            CountService(null);
            // CollectService is called once per instance. A second call would add every drop-down
            // item and Click subscription again.
            CollectService();
            RestartTemplate();
        }

        /// <summary>
        /// Maps lowercase file extensions to uppercase labels, with several extensions sharing one
        /// label. Examples: ".aiff", ".aif" and ".aifc" all give "AIFF", and ".mp4" and ".m4a" both
        /// give "MP4". Lookups are case-sensitive, so ".MP3" is not found.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<string, string> m_ListenerProduct
            = new System.Collections.Generic.Dictionary<string, string>()
            {
                { ".aac", "AAC"},
                { ".aiff", "AIFF"},
                { ".aif", "AIFF"},
                { ".aifc", "AIFF"},
                { ".ape", "APE" },
                { ".dff", "DFF" },
                { ".dsf", "DSF" },
                { ".flac", "FLAC"},
                { ".mpc", "MPC" },
                { ".mp3", "MPEG"},
                { ".mp4", "MP4" },
                { ".m4a", "MP4" },
                { ".ogg", "OGG" },
                { ".opus", "OPUS"},
                { ".tak", "TAK" },
                { ".wav", "WAV" },
                { ".wma", "ASF" },
                { ".wv", "WAVPACK" }
            };
        /// <summary>
        /// The plain state fields from here to workerProduct have no initializers and start at
        /// their defaults: null, false or 0.
        /// </summary>
        private MusicTagWinApp.FormPosSizeInfo m_IssuerProduct;
        private RecordErrorConsumer.SortSetting prototypeProduct;
        private bool definitionProduct;
        private int m_ThreadProduct;
        private int _ProxyProduct;
        private int workerProduct;

        private System.ComponentModel.IContainer roleProduct;
        /// <summary>
        /// The control fields from here on have no initializers, so each stays null until it is
        /// assigned.
        /// </summary>
        private System.Windows.Forms.MenuStrip descriptorProduct;
        private System.Windows.Forms.ToolStripMenuItem _IteratorProduct;
        private System.Windows.Forms.ToolStripSeparator utilsProduct;
        private System.Windows.Forms.ToolStripMenuItem consumerProduct;
        private System.Windows.Forms.ToolStripSeparator m_GlobalProduct;
        private System.Windows.Forms.ToolStripMenuItem m_StatusProduct;
        private System.Windows.Forms.ToolStripMenuItem _InitializerProduct;
        private System.Windows.Forms.ToolStripMenuItem m_ProcessProduct;
        private System.Windows.Forms.ToolStripMenuItem _StateProduct;
        private System.Windows.Forms.ToolStripMenuItem m_StrategyProduct;
        private System.Windows.Forms.ToolStripMenuItem m_RefProduct;
        private System.Windows.Forms.ToolStripMenuItem m_ConnectionProduct;
        private System.Windows.Forms.ToolStrip getterProduct;
        private System.Windows.Forms.ToolStripButton _FacadeProduct;
        private System.Windows.Forms.ToolStripSeparator _ValProduct;
        private MusicTag.Producers.MethodConfiguration m_ContainerProduct;
        private System.Windows.Forms.FlowLayoutPanel expressionProduct;
        private System.Windows.Forms.Label importerProduct;
        private System.Windows.Forms.ComboBox requestProduct;
        private System.Windows.Forms.Label tokenProduct;
        private System.Windows.Forms.ComboBox _InvocationProduct;
        private System.Windows.Forms.Label _WatcherProduct;
        private System.Windows.Forms.ComboBox m_ProccesorProduct;
        private System.Windows.Forms.Label _ResolverProduct;
        private System.Windows.Forms.ComboBox m_DatabaseProduct;
        private System.Windows.Forms.Label algoProduct;
        private System.Windows.Forms.ComboBox readerProduct;
        private System.Windows.Forms.Label m_InstanceProduct;
        private System.Windows.Forms.ComboBox m_InterpreterProduct;
        private System.Windows.Forms.Label classProduct;
        private System.Windows.Forms.ComboBox _ParameterProduct;
        private System.Windows.Forms.Label _ItemProduct;
        private System.Windows.Forms.ComboBox m_EventProduct;
        private System.Windows.Forms.PictureBox _RegProduct;
        private System.Windows.Forms.OpenFileDialog m_WriterProduct;
        private System.Windows.Forms.Label _CreatorProduct;
        private System.Windows.Forms.ComboBox m_DicProduct;
        private System.Windows.Forms.FlowLayoutPanel m_ParamProduct;
        private System.Windows.Forms.ToolStripMenuItem helperProduct;
        private System.Windows.Forms.ToolStripButton rulesProduct;
        private System.Windows.Forms.FlowLayoutPanel _FieldProduct;
        private System.Windows.Forms.Label m_AdapterProduct;
        private System.Windows.Forms.Label accountProduct;
        private System.Windows.Forms.Label exceptionProduct;
        private System.Windows.Forms.Label m_RegistryProduct;
        private System.Windows.Forms.FlowLayoutPanel _DecoratorProduct;
        private System.Windows.Forms.Button recordProduct;
        private System.Windows.Forms.Label m_ExporterProduct;
        private System.Windows.Forms.Button codeProduct;
        private System.Windows.Forms.ToolStripMenuItem m_ServerProduct;
        private System.Windows.Forms.ToolStripMenuItem producerProduct;
        private System.Windows.Forms.ToolStripMenuItem m_BridgeProduct;
        private System.Windows.Forms.ToolStripMenuItem _InterceptorProduct;
        private System.Windows.Forms.FlowLayoutPanel m_ContextProduct;
        private System.Windows.Forms.Button m_CollectionProduct;
        private System.Windows.Forms.ContextMenuStrip singletonProduct;
        private System.Windows.Forms.ToolStripMenuItem _TestsProduct;
        private System.Windows.Forms.ToolStripMenuItem merchantProduct;
        private System.Windows.Forms.ToolStripMenuItem _AttrProduct;
        private System.Windows.Forms.SaveFileDialog _MapperProduct;
        private System.Windows.Forms.ToolStripMenuItem authenticationProduct;
        private System.Windows.Forms.ToolStripMenuItem poolProduct;
        private System.Windows.Forms.ToolStripMenuItem m_VisitorProduct;
        private System.Windows.Forms.ToolStripMenuItem annotationProduct;
        private System.Windows.Forms.ToolStripButton repositoryProduct;
        private System.Windows.Forms.ToolStripSeparator m_TagProduct;
        private System.Windows.Forms.ToolStripMenuItem dispatcherProduct;
        private System.Windows.Forms.ToolStripButton wrapperProduct;
        private System.Windows.Forms.ToolStripMenuItem m_ConfigProduct;
        private System.Windows.Forms.ToolStripMenuItem comparatorProduct;
        private System.Windows.Forms.ToolStripMenuItem _SystemProduct;
        private System.Windows.Forms.ToolStripSeparator _PolicyProduct;
        private System.Windows.Forms.ToolStripButton schemaProduct;
        private System.Windows.Forms.ToolStripMenuItem m_PageProduct;
        private System.Windows.Forms.ToolStripMenuItem callbackProduct;
        private System.Windows.Forms.ToolStripButton m_ParamsProduct;
        private System.Windows.Forms.ToolStripSeparator m_SerializerProduct;
        private System.Windows.Forms.ToolStripMenuItem m_StubProduct;
        private System.Windows.Forms.FlowLayoutPanel _PublisherProduct;
        private System.Windows.Forms.Button mappingProduct;
        private System.Windows.Forms.FlowLayoutPanel queueProduct;
        private System.Windows.Forms.Button m_ManagerProduct;
        private System.Windows.Forms.FlowLayoutPanel _ClientProduct;
        private System.Windows.Forms.Button filterProduct;
        private System.Windows.Forms.FlowLayoutPanel composerProduct;
        private System.Windows.Forms.Button _ObserverProduct;
        private System.Windows.Forms.FlowLayoutPanel m_BroadcasterProduct;
        private System.Windows.Forms.Button m_InfoProduct;
        private System.Windows.Forms.FlowLayoutPanel m_FactoryProduct;
        private System.Windows.Forms.Button _TaskProduct;
        private System.Windows.Forms.FlowLayoutPanel _StructProduct;
        private System.Windows.Forms.Button _ModelProduct;
        private System.Windows.Forms.FlowLayoutPanel _SpecificationProduct;
        private System.Windows.Forms.Button m_RuleProduct;
        private System.Windows.Forms.Button _TokenizerProduct;
        private System.Windows.Forms.ToolStripButton m_BaseProduct;
        private System.Windows.Forms.ToolStripSeparator m_IndexerProduct;
        private System.Windows.Forms.CheckBox m_MessageProduct;
        private System.Windows.Forms.ToolTip procProduct;
        private System.Windows.Forms.ToolStripMenuItem _ObjectSetter;
        /// <summary>
        /// Receives one item per BroadcasterParserExporter entry in CollectService, mirrored in
        /// _CustomerSetter.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem reponseSetter;
        private System.Windows.Forms.ToolStripMenuItem m_ConfigurationSetter;
        /// <summary>
        /// Receives one item per DatabasePredicateProducer entry, mirrored in _ServiceSetter.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem productSetter;
        private System.Windows.Forms.ToolStripMenuItem m_SetterSetter;
        /// <summary>
        /// Split button that holds the same entries as reponseSetter, each wired to CalculateError.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton _CustomerSetter;
        /// <summary>
        /// Split button that holds the same entries as productSetter, each wired to OrderError.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton _ServiceSetter;
        /// <summary>
        /// Receives one item per InitializerOrderWatcher entry, mirrored in m_ErrorSetter.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem _TemplateSetter;
        /// <summary>
        /// Split button that holds the same entries as _TemplateSetter, each wired to ListError.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton m_ErrorSetter;
        private System.Windows.Forms.ToolStripMenuItem _PropertySetter;
        private System.Windows.Forms.ToolStripSeparator parserSetter;
        private System.Windows.Forms.ToolStripButton m_IdentifierSetter;
        private System.Windows.Forms.ToolStripMenuItem m_PredicateSetter;
        private System.Windows.Forms.ToolStripButton _PrinterSetter;
        private System.Windows.Forms.ToolStripMenuItem mockSetter;
        private System.Windows.Forms.ToolStripButton valueSetter;
        private System.Windows.Forms.ToolStripSeparator methodSetter;
        private System.Windows.Forms.ContextMenuStrip m_CandidateSetter;
        private System.Windows.Forms.ToolStripMenuItem m_AttributeSetter;
        private System.Windows.Forms.ContextMenuStrip m_AdvisorSetter;
        private System.Windows.Forms.ToolStripMenuItem m_ListenerSetter;
        private System.Windows.Forms.ToolStripMenuItem _IssuerSetter;
        private System.Windows.Forms.ToolStripSeparator _PrototypeSetter;
        private System.Windows.Forms.ToolStripMenuItem threadSetter;
        private System.Windows.Forms.ToolStripMenuItem proxySetter;
        private System.Windows.Forms.ToolStripMenuItem m_WorkerSetter;
        private System.Windows.Forms.ToolStripMenuItem definitionSetter;
        private System.Windows.Forms.ToolStripMenuItem m_RoleSetter;
        private System.Windows.Forms.Timer m_DescriptorSetter;
        private System.Windows.Forms.ToolStripMenuItem iteratorSetter;
        private System.Windows.Forms.StatusStrip m_UtilsSetter;
        private System.Windows.Forms.ToolStripStatusLabel m_ConsumerSetter;
        private System.Windows.Forms.ToolStripStatusLabel _GlobalSetter;
        private System.Windows.Forms.ToolStripSeparator _StatusSetter;
        private MusicTag.Exporters.FilterParserExporter initializerSetter;
        private System.Windows.Forms.ToolStripMenuItem m_ProcessSetter;
        private System.Windows.Forms.ToolStripMenuItem _StateSetter;
        private System.Windows.Forms.ToolStripMenuItem strategySetter;
        private System.Windows.Forms.ToolStripMenuItem m_RefSetter;
        private System.Windows.Forms.ToolStripMenuItem m_ConnectionSetter;
        private System.Windows.Forms.ToolStripMenuItem getterSetter;
        private System.Windows.Forms.ToolStripMenuItem _FacadeSetter;
        private System.Windows.Forms.ToolStripMenuItem valSetter;
        private System.Windows.Forms.ToolStripMenuItem m_ContainerSetter;
        private System.Windows.Forms.ToolStripMenuItem _ExpressionSetter;
        private System.Windows.Forms.ToolStripMenuItem _ImporterSetter;
        private System.Windows.Forms.ToolStripMenuItem requestSetter;
        private System.Windows.Forms.ToolStripMenuItem _TokenSetter;
        private System.Windows.Forms.ToolStripMenuItem m_InvocationSetter;
        private System.Windows.Forms.ToolStripSeparator watcherSetter;
        private System.Windows.Forms.ToolStripSplitButton m_ProccesorSetter;
        private System.Windows.Forms.ToolStripMenuItem _ResolverSetter;
        private System.Windows.Forms.ToolStripMenuItem databaseSetter;
        private System.Windows.Forms.ToolStripMenuItem algoSetter;
        private System.Windows.Forms.ToolStripMenuItem _ReaderSetter;
        private System.Windows.Forms.ToolStripMenuItem m_InstanceSetter;
        private System.Windows.Forms.ToolStripMenuItem _InterpreterSetter;
        private System.Windows.Forms.ToolStripButton _ClassSetter;
        private System.Windows.Forms.ToolStripMenuItem _ParameterSetter;
        private System.Windows.Forms.ToolStripButton m_ItemSetter;
        private System.Windows.Forms.ToolStripButton eventSetter;
        private System.Windows.Forms.Timer _RegSetter;
        private System.Windows.Forms.Panel _WriterSetter;
        private System.Windows.Forms.ToolStripButton creatorSetter;
        private System.Windows.Forms.ToolStripMenuItem dicSetter;
        private System.Windows.Forms.ToolStripMenuItem paramSetter;
        private System.Windows.Forms.ToolStripMenuItem helperSetter;
        private System.Windows.Forms.ToolStripButton m_RulesSetter;
        private System.Windows.Forms.ToolStripMenuItem _FieldSetter;
        private System.Windows.Forms.ToolStripMenuItem m_AdapterSetter;
        private System.Windows.Forms.ToolStripButton _AccountSetter;
        private System.Windows.Forms.FlowLayoutPanel m_ExceptionSetter;
        private System.Windows.Forms.FlowLayoutPanel registrySetter;
        private System.Windows.Forms.Label _DecoratorSetter;
        private System.Windows.Forms.FlowLayoutPanel recordSetter;
        private System.Windows.Forms.ComboBox m_ExporterSetter;
        private System.Windows.Forms.Button _CodeSetter;
        private System.Windows.Forms.FlowLayoutPanel m_ServerSetter;
        private System.Windows.Forms.Label _ProducerSetter;
        private System.Windows.Forms.FlowLayoutPanel bridgeSetter;
        private System.Windows.Forms.ComboBox _InterceptorSetter;
        private System.Windows.Forms.Button contextSetter;
        private System.Windows.Forms.Label m_CollectionSetter;
        private System.Windows.Forms.FlowLayoutPanel _SingletonSetter;
        private System.Windows.Forms.ComboBox m_TestsSetter;
        private System.Windows.Forms.Button m_MerchantSetter;
        private System.Windows.Forms.StatusStrip m_AttrSetter;
        private System.Windows.Forms.ToolStripStatusLabel _MapperSetter;
        private System.Windows.Forms.ToolStripTextBox _AuthenticationSetter;
        private System.Windows.Forms.ToolStripDropDownButton _PoolSetter;
        private System.Windows.Forms.Timer visitorSetter;
        private System.Windows.Forms.ToolStripMenuItem _AnnotationSetter;
        private System.Windows.Forms.Timer m_RepositorySetter;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CollectService()
        {
            // Sets the window icon from the resource accessor before the drop-down lists are
            // filled.
            Icon = MusicTagWinApp.Properties.Resources.PopMethod();

            // For each source entry, one item goes into the menu and a matching one into the split
            // button. Both show WriteMock's rendering of Src and keep the raw Src in Tag. An empty
            // sequence adds nothing, and items appear in enumeration order.
            foreach (var parserExporter in MusicTag.Exporters.BroadcasterParserExporter.ValidateValue())
            {
                var idItem = reponseSetter.DropDownItems.Add(MusicTagWinApp.Shared.ExpressionService.WriteMock(parserExporter.Src));
                idItem.Tag = parserExporter.Src;
                // CalculateError is shared by all items from this source, so within this list the
                // clicked item is the only thing that tells entries apart.
                idItem.Click += CalculateError;

                var idSplitItem = _CustomerSetter.DropDownItems.Add(MusicTagWinApp.Shared.ExpressionService.WriteMock(parserExporter.Src));
                idSplitItem.Tag = parserExporter.Src;
                idSplitItem.Click += CalculateError;
            }

            // Same pattern for the second source: text from WriteMock, Tag set to Src, and Click
            // wired to OrderError on both the productSetter and _ServiceSetter items.
            foreach (var customerWatcher in MusicTag.Producers.DatabasePredicateProducer.ForgotMock())
            {
                var dataItem = productSetter.DropDownItems.Add(MusicTagWinApp.Shared.ExpressionService.WriteMock(customerWatcher.Src));
                dataItem.Tag = customerWatcher.Src;
                dataItem.Click += OrderError;

                var dataSplitItem = _ServiceSetter.DropDownItems.Add(MusicTagWinApp.Shared.ExpressionService.WriteMock(customerWatcher.Src));
                dataSplitItem.Tag = customerWatcher.Src;
                dataSplitItem.Click += OrderError;
            }

            // Same pattern for the third source, filling _TemplateSetter and m_ErrorSetter with
            // items whose Click runs ListError.
            foreach (var parserExporter in MusicTag.Watchers.InitializerOrderWatcher.DeletePrinter())
            {
                var templateItem = _TemplateSetter.DropDownItems.Add(MusicTagWinApp.Shared.ExpressionService.WriteMock(parserExporter.Src));
                templateItem.Tag = parserExporter.Src;
                templateItem.Click += ListError;

                var templateSplitItem = m_ErrorSetter.DropDownItems.Add(MusicTagWinApp.Shared.ExpressionService.WriteMock(parserExporter.Src));
                templateSplitItem.Tag = parserExporter.Src;
                templateSplitItem.Click += ListError;
            }
        }
    }
}
