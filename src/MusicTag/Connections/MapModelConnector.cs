/*
 * A Windows Forms window. Its static setup maps audio file extensions to tag format names and sets
 * process-wide thread-pool and TLS options. Each instance then stores its arguments and runs a
 * fixed sequence of setup steps. Two of those steps are shown here. PatchMock links eleven panels
 * to eleven combo boxes through a RoleListenerDispatcher and gives the icon buttons their images
 * and key tags. PublishMock fills six drop-down menus from three entry sources, with every entry
 * added to two menus. The remaining members are small accessors over fields that other parts of
 * the class read and write.
 */
namespace MusicTag.Connections
{
  using MusicTag.Annotations;
  using MusicTag.Containers;
  using MusicTag.Database;
  using MusicTag.Expressions;
  using MusicTag.Producers;
  using MusicTagWinApp;
  using MusicTagWinApp.Bridges;
  using MusicTagWinApp.Common;
  using MusicTagWinApp.Consumers;
  using MusicTagWinApp.Messages;

  using Fkosoft.FontAwesome4;

  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Net;
  using System.Runtime.CompilerServices;
  using System.Threading;
  using System.Windows.Forms;

  using Timer = System.Windows.Forms.Timer;

  internal partial class MapModelConnector : System.Windows.Forms.Form
  {
    /// <summary>
    /// Image list exposed only through ForgotDic; the accessor returns this same instance, so
    /// images added by callers stay on the form.
    /// </summary>
    private readonly ImageList identifierSchema = new ImageList();

    /// <summary>
    /// Combo boxes keyed by string. PatchMock searches it with First, so it must hold a matching
    /// entry for every icon button before PatchMock runs.
    /// </summary>
    private readonly Dictionary<string, ComboBox> _InterceptorSchema = new Dictionary<string, ComboBox>();

    /// <summary>
    /// Icon buttons set by SortListener and read back by DestroyListener; PatchMock fills it before
    /// looping over it.
    /// </summary>
    private Button[] _DefinitionSchema;
    private ListViewFileSetting m_ContainerSchema;
    private ProcMessage connectionSchema;
    private List<ProcMessage.RegistrySchemaBridge> _BridgeSchema;

    private int visitorSchema;
    private static string m_DicSchema;

    /// <summary>
    /// Pairs a label with an event handler per key; read through MapDic, which returns this same
    /// dictionary rather than a copy.
    /// </summary>
    private readonly Dictionary<string, (Label, EventHandler)> recordSchema = new Dictionary<string, (Label, EventHandler)>();
    private Dictionary<string, (Label, EventHandler)> MapDic
    {[MethodImpl(MethodImplOptions.NoInlining)]get => recordSchema;}

    /// <summary>
    /// Per key, a string-to-int map plus a list of (string, bool) pairs; UpdateDic hands out this
    /// instance and only adds tuple element names to its type.
    /// </summary>
    private readonly Dictionary<string, (Dictionary<string, int>, List<(string, bool)>)> m_DatabaseSchema =
      new Dictionary<string, (Dictionary<string, int>, List<(string, bool)>)>();

    /// <summary>
    /// Filled once by the static constructor and shared by every instance through DisableDic.
    /// </summary>
    private static readonly List<IssuerQueue.ColumnHeaderInfo> m_ListenerSchema;

    /// <summary>
    /// List items paired with a flag, reached through RemoveDic, which returns the live list.
    /// </summary>
    private readonly List<(ListViewItem, bool)> predicateSchema = new List<(ListViewItem, bool)>();
    private List<(ListViewItem, bool)> RemoveDic
    {[MethodImpl(MethodImplOptions.NoInlining)]get => predicateSchema;}

    /// <summary>
    /// Built in the constructor with this form as its argument and never replaced afterwards.
    /// </summary>
    private readonly FilterQueue m_ThreadSchema;
    private bool composerSchema;

    /// <summary>
    /// Holds the exact array passed to the params constructor; ChangeListener returns the same
    /// array.
    /// </summary>
    private readonly string[] m_ProxySchema;

    /// <summary>
    /// Fourteen field names in a fixed order; ViewDic returns this array itself, so a caller
    /// writing into it changes it for the whole form.
    /// </summary>
    private readonly string[] m_ConsumerSchema =
    {
      "filename", "filedir", "tagtypes", "title", "artist", "album", "year", "trackstr", "discstr", "genre",
      "albumartist", "composer", "lyricist", "comment"
    };
    private string _ClientSchema = "";

    /// <summary>
    /// Extension keys include the leading dot and are lower case, and the default comparer is
    /// case-sensitive, so ".MP3" finds nothing unless the caller lowers it first.
    /// </summary>
    public static readonly Dictionary<string, string> m_WorkerSchema;

    public static Dictionary<string, string> valueSchema;

    private FormPosSizeInfo _AttrSchema;
    private SystemObserverSerializer.SortSetting decoratorSchema;

    private int m_InterpreterSchema;
    private int m_WatcherSchema;
    private int m_PrinterSchema;
    private bool _TestsSchema;
    private IContainer m_MerchantSchema;

    private MenuStrip statusSchema;
    private ToolStripMenuItem _ErrorSchema;
    private ToolStripSeparator utilsSchema;
    private ToolStripMenuItem _InfoSchema;
    private ToolStripSeparator m_AdvisorSchema;
    private ToolStripMenuItem paramsSchema;
    private ToolStripMenuItem iteratorSchema;
    private ToolStripMenuItem globalSchema;
    private ToolStripMenuItem m_CustomerSchema;
    private ToolStripMenuItem itemSchema;
    private ToolStripMenuItem _SerializerSchema;
    private ToolStripMenuItem m_FilterSchema;
    private ToolStrip m_PropertySchema;
    private ToolStripButton _RegistrySchema;
    private ToolStripSeparator strategySchema;
    private StatusSchemaBridge m_RoleSchema;
    private FlowLayoutPanel serverSchema;
    private Label m_ParamSchema;
    private ComboBox templateSchema;
    private Label m_HelperSchema;
    private ComboBox _PublisherSchema;
    private Label _RuleSchema;
    private ComboBox _ProccesorSchema;
    private Label m_WriterSchema;
    private ComboBox m_SetterSchema;
    private Label _ValSchema;
    private ComboBox _ReaderSchema;
    private Label _RulesSchema;
    private ComboBox m_DispatcherSchema;
    private Label resolverSchema;
    private ComboBox stateSchema;
    private Label _InitializerSchema;
    private ComboBox m_ConfigurationSchema;
    private PictureBox _ContextSchema;
    private OpenFileDialog eventSchema;
    private Label _ExceptionSchema;
    private ComboBox m_PrototypeSchema;
    private FlowLayoutPanel m_IssuerSchema;
    private ToolStripMenuItem m_ReponseSchema;
    private ToolStripButton m_ParserSchema;
    private FlowLayoutPanel collectionSchema;
    private Label _AccountSchema;
    private Label invocationSchema;
    private Label _ExporterSchema;
    private Label _ImporterSchema;
    private FlowLayoutPanel m_PageSchema;
    private Button _AnnotationSchema;
    private Label _TagSchema;
    private Button descriptorSchema;
    private ToolStripMenuItem poolSchema;
    private ToolStripMenuItem objectSchema;
    private ToolStripMenuItem m_SingletonSchema;
    private ToolStripMenuItem creatorSchema;
    private FlowLayoutPanel m_TokenSchema;
    private Button m_CodeSchema;
    private ContextMenuStrip m_PolicySchema;
    private ToolStripMenuItem specificationSchema;
    private ToolStripMenuItem m_ProductSchema;
    private ToolStripMenuItem m_FactorySchema;
    private SaveFileDialog comparatorSchema;
    private ToolStripMenuItem fieldSchema;
    private ToolStripMenuItem m_ServiceSchema;
    private ToolStripMenuItem m_RepositorySchema;
    private ToolStripMenuItem refSchema;
    private ToolStripButton m_BroadcasterSchema;
    private ToolStripSeparator _ConfigSchema;
    private ToolStripMenuItem m_StructSchema;
    private ToolStripButton _SystemSchema;
    private ToolStripMenuItem callbackSchema;
    private ToolStripMenuItem m_CandidateSchema;
    private ToolStripMenuItem regSchema;
    private ToolStripSeparator _AdapterSchema;
    private ToolStripButton _AlgoSchema;
    private ToolStripMenuItem m_TokenizerSchema;
    private ToolStripMenuItem m_StubSchema;
    private ToolStripButton _AttributeSchema;
    private ToolStripSeparator indexerSchema;
    private ToolStripMenuItem authenticationSchema;
    private FlowLayoutPanel m_MethodSchema;
    private Button m_ExpressionSchema;
    private FlowLayoutPanel wrapperSchema;
    private Button _ProcessSchema;
    private FlowLayoutPanel facadeSchema;
    private Button _GetterSchema;
    private FlowLayoutPanel m_ClassSchema;
    private Button _MessageSchema;
    private FlowLayoutPanel _TaskSchema;
    private Button _ManagerSchema;
    private FlowLayoutPanel requestSchema;
    private Button m_MapperSchema;
    private FlowLayoutPanel _BaseSchema;
    private Button m_ProducerSchema;
    private FlowLayoutPanel procSchema;
    private Button instanceMapping;
    private Button _ObserverMapping;
    private ToolStripButton _QueueMapping;
    private ToolStripSeparator schemaMapping;
    private CheckBox _MappingMapping;
    private ToolTip _ParameterMapping;
    private ToolStripMenuItem mockMapping;
    private ToolStripMenuItem m_ModelMapping;
    private ToolStripMenuItem dicMapping;
    private ToolStripMenuItem listenerMapping;
    private ToolStripMenuItem valueMapping;
    private ToolStripSplitButton identifierMapping;
    private ToolStripSplitButton interceptorMapping;
    private ToolStripMenuItem recordMapping;
    private ToolStripSplitButton _DatabaseMapping;
    private ToolStripMenuItem m_PredicateMapping;
    private ToolStripSeparator consumerMapping;
    private ToolStripButton m_ClientMapping;
    private ToolStripMenuItem definitionMapping;
    private ToolStripButton _ContainerMapping;
    private ToolStripMenuItem m_ConnectionMapping;
    private ToolStripButton _BridgeMapping;
    private ToolStripSeparator visitorMapping;
    private ContextMenuStrip threadMapping;
    private ToolStripMenuItem _ComposerMapping;
    private ContextMenuStrip _ProxyMapping;
    private ToolStripMenuItem _WorkerMapping;
    private ToolStripMenuItem m_AttrMapping;
    private ToolStripSeparator m_DecoratorMapping;
    private ToolStripMenuItem interpreterMapping;
    private ToolStripMenuItem watcherMapping;
    private ToolStripMenuItem m_PrinterMapping;
    private ToolStripMenuItem testsMapping;
    private ToolStripMenuItem m_MerchantMapping;
    private Timer m_StatusMapping;
    private ToolStripMenuItem _ErrorMapping;
    private StatusStrip _UtilsMapping;
    private ToolStripStatusLabel infoMapping;
    private ToolStripStatusLabel _AdvisorMapping;
    private ToolStripSeparator _ParamsMapping;
    private TemplateInterceptorAnnotation m_IteratorMapping;
    private ToolStripMenuItem _GlobalMapping;
    private ToolStripMenuItem _CustomerMapping;
    private ToolStripMenuItem itemMapping;
    private ToolStripMenuItem serializerMapping;
    private ToolStripMenuItem m_FilterMapping;
    private ToolStripMenuItem _PropertyMapping;
    private ToolStripMenuItem _RegistryMapping;
    private ToolStripMenuItem _StrategyMapping;
    private ToolStripMenuItem m_RoleMapping;
    private ToolStripMenuItem serverMapping;
    private ToolStripMenuItem _ParamMapping;
    private ToolStripMenuItem _TemplateMapping;
    private ToolStripMenuItem helperMapping;
    private ToolStripMenuItem publisherMapping;
    private ToolStripSeparator m_RuleMapping;
    private ToolStripSplitButton _ProccesorMapping;
    private ToolStripMenuItem _WriterMapping;
    private ToolStripMenuItem setterMapping;
    private ToolStripMenuItem _ValMapping;
    private ToolStripMenuItem _ReaderMapping;
    private ToolStripMenuItem rulesMapping;
    private ToolStripMenuItem m_DispatcherMapping;
    private ToolStripButton resolverMapping;
    private ToolStripMenuItem stateMapping;
    private ToolStripButton initializerMapping;
    private ToolStripButton m_ConfigurationMapping;
    private Timer _ContextMapping;
    private Panel m_EventMapping;
    private ToolStripButton _ExceptionMapping;
    private ToolStripMenuItem prototypeMapping;
    private ToolStripMenuItem m_IssuerMapping;
    private ToolStripMenuItem m_ReponseMapping;
    private ToolStripButton m_ParserMapping;
    private ToolStripMenuItem m_CollectionMapping;
    private ToolStripMenuItem m_AccountMapping;
    private ToolStripButton invocationMapping;
    private FlowLayoutPanel _ExporterMapping;
    private FlowLayoutPanel m_ImporterMapping;
    private Label _PageMapping;
    private FlowLayoutPanel _AnnotationMapping;
    private ComboBox _TagMapping;
    private Button descriptorMapping;
    private FlowLayoutPanel _PoolMapping;
    private Label objectMapping;
    private FlowLayoutPanel singletonMapping;
    private ComboBox creatorMapping;
    private Button m_TokenMapping;
    private Label _CodeMapping;
    private FlowLayoutPanel m_PolicyMapping;
    private ComboBox _SpecificationMapping;
    private Button _ProductMapping;
    private StatusStrip factoryMapping;
    private ToolStripStatusLabel comparatorMapping;
    private ToolStripTextBox fieldMapping;
    private ToolStripDropDownButton _ServiceMapping;
    /// <summary>
    /// Resource manager bound to this form type, created when the instance is constructed.
    /// </summary>
    private ComponentResourceManager _ModelSchema = new ComponentResourceManager(typeof(MapModelConnector));
    private Timer _RepositoryMapping;
    private ToolStripMenuItem refMapping;
    private Timer broadcasterMapping;

    /// <summary>
    /// Runs once per process, before the first instance is created or any static member is used, so
    /// everything it sets is shared by all instances.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static MapModelConnector()
    {
      m_ListenerSchema = IssuerQueue.ConnectParameter();
      // Several extensions share one format name, for example ".aif", ".aifc" and ".aiff" all give
      // "AIFF", and ".m4a" gives "MP4" just as ".mp4" does.
      m_WorkerSchema = new Dictionary<string, string>
      {
        {".aiff", "AIFF"},
        {".aif", "AIFF"},
        {".aifc", "AIFF"},
        {".ape", "APE"},
        {".dff", "DFF"},
        {".dsf", "DSF"},
        {".flac", "FLAC"},
        {".mpc", "MPC"},
        {".mp3", "MPEG"},
        {".mp4", "MP4"},
        {".m4a", "MP4"},
        {".ogg", "OGG"},
        {".opus", "OPUS"},
        {".wav", "WAV"},
        {".wma", "ASF"},
        {".wv", "WAVPACK"}
      };
      // Starts with no entries; it is public and static, so anything in the process can fill it
      // later.
      valueSchema = new Dictionary<string, string>();
      // The semicolon-separated setting is split with empty entries removed, so "mp3;;flac;" gives
      // the two items "mp3" and "flac".
      ProducerMessage.OrderParameter(
        MusicTagWinApp.Properties.Settings.Default.RestrictFileExts.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries),
        ai.gj.hi);
      // Raises the thread-pool minimum to 20 worker and 20 I/O threads, so up to 20 pooled tasks
      // start at once without the pool's gradual thread injection.
      ThreadPool.SetMinThreads(20, 20);

      // Sets the protocols for every ServicePointManager connection in the process; only TLS 1.0,
      // 1.1 and 1.2 stay enabled.
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                             SecurityProtocolType.Tls11 |
                                             SecurityProtocolType.Tls12;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MapModelConnector(params string[] args)
    {
      // The caller's array is kept without a copy.
      m_ProxySchema = args;
      // Created before the setup calls so that any of them can already reach it through
      // PopListener.
      m_ThreadSchema = new FilterQueue(this);
      // The setup calls run in this order. PatchMock and PublishMock read control fields and the
      // key dictionary, so those must already be assigned and filled when they run.
      InvokeDic();
      UpdateMock();
      PatchMock();
      ConnectMock();
      MapMock();
      CreateMock(null);
      PublishMock();
      RevertMock();
    }

    /// <summary>
    /// Sets the form icon, then adds items to three pairs of drop-down menus. Each entry from a
    /// source becomes two items, one per menu in its pair, and each pair shares one click handler.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PublishMock()
    {
      Icon = MusicTagWinApp.Properties.Resources.PatchClient();
      foreach (var r in QueueObserverMessage.DefinePredicate())
      {
        // The item text comes from ParamsMockEntry.DeleteDatabase applied to the entry's Src.
        var s = m_ModelMapping.DropDownItems.Add(ParamsMockEntry.DeleteDatabase(r.Src));
        // Storing Src in Tag is what lets the single shared SearchDic handler tell which entry was
        // clicked.
        s.Tag = r.Src;
        s.Click += SearchDic;

        s = identifierMapping.DropDownItems.Add(ParamsMockEntry.DeleteDatabase(r.Src));
        s.Tag = r.Src;
        s.Click += SearchDic;
      }

      // Same pattern as above for a second source, handled by ReadDic.
      foreach (var r in SpecificationDatabaseExpression.LogoutDatabase())
      {
        var s = listenerMapping.DropDownItems.Add(ParamsMockEntry.DeleteDatabase(r.Src));
        s.Tag = r.Src;
        s.Click += ReadDic;

        s = interceptorMapping.DropDownItems.Add(ParamsMockEntry.DeleteDatabase(r.Src));
        s.Tag = r.Src;
        s.Click += ReadDic;
      }

      // Same pattern for a third source, handled by CustomizeDic.
      foreach (var r in EventQueueConsumer.SetRecord())
      {
        var s = recordMapping.DropDownItems.Add(ParamsMockEntry.DeleteDatabase(r.Src));
        s.Tag = r.Src;
        s.Click += CustomizeDic;

        s = _DatabaseMapping.DropDownItems.Add(ParamsMockEntry.DeleteDatabase(r.Src));
        s.Tag = r.Src;
        s.Click += CustomizeDic;
      }
    }

    /// <summary>
    /// Builds one RoleListenerDispatcher that holds the panel and combo-box arrays. It sets the
    /// FontAwesome defaults and then gives each icon button an image, empty text and a dictionary
    /// key in its Tag. It also hooks panel resize events.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PatchMock()
    {
      // The dispatcher keeps a reference back to this form; every handler wired below shares this
      // one object.
      var o = new RoleListenerDispatcher {m_FacadeListener = this};
      // The folder name is appended with no separator, so the path SelectInterceptor returns must
      // already end with one.
      FontAwesome.SetFontFileDirectory(IdentifierMock.SelectInterceptor() + "font");
      // These defaults apply to every AsImage call after this point, including the arrow and
      // pencil icons further down.
      FontAwesome.DefaultProperties.Size = 18;
      FontAwesome.DefaultProperties.ShowBorder = false;
      // One wrench image is created once and assigned to all the buttons in the loop.
      var f = FontAwesome.Type.Wrench.AsImage();

      // Eleven panels; position i here lines up with position i of the combo-box array below.
      o.m_ProcessListener = new[]
      {
        m_MethodSchema, wrapperSchema, facadeSchema, m_ClassSchema, _AnnotationMapping, singletonMapping, _TaskSchema,
        requestSchema, _BaseSchema, m_PolicyMapping, procSchema
      };
      // Eleven combo boxes in the same order as the panels.
      o._WrapperListener = new[]
      {
        templateSchema, _PublisherSchema, _ProccesorSchema, m_SetterSchema, _TagMapping, creatorMapping, _ReaderSchema,
        m_DispatcherSchema, stateSchema, _SpecificationMapping, m_ConfigurationSchema
      };
      // Union yields the eleven combo boxes first and then m_PrototypeSchema, which is not among
      // them, so the sequence has twelve items to match the twelve buttons.
      var e = o._WrapperListener.Union(new[] {m_PrototypeSchema});

      // Twelve buttons are stored here and read back by DestroyListener in the loop below.
      SortListener(new[]
      {
        m_ExpressionSchema, _ProcessSchema, _GetterSchema, _MessageSchema, descriptorMapping, m_TokenMapping,
        _ManagerSchema, m_MapperSchema, m_ProducerSchema, _ProductMapping, instanceMapping, _ObserverMapping
      });

      // The enumerator is kept on the dispatcher so that code outside this method can read its
      // Current.
      o.m_ExpressionListener = e.GetEnumerator();
      foreach (var l in DestroyListener())
      {
        // Advanced once per button before the lookup, so while the k-th button's Tag is found,
        // Current is the k-th combo box of the union. The return value of MoveNext is ignored.
        o.m_ExpressionListener.MoveNext();
        l.Image = f;
        l.Text = "";
        // The delegate is built from PatchComposer on the first pass and cached on the dispatcher
        // for later passes. First throws InvalidOperationException if no dictionary entry
        // satisfies it.
        l.Tag = ReflectDic().First(o.m_GetterListener ?? (o.m_GetterListener = o.PatchComposer)).Key;
        l.Click += ExcludeDic;
      }

      // Each panel gets its own ItemSchemaBridge holding its index, so the shared UpdateComposer
      // code knows which panel was resized.
      for (var i = 0; i < o.m_ProcessListener.Length; i++)
      {
        var a = new ItemSchemaBridge
        {
          m_MessageListener = o,
          m_ClassListener = i
        };
        // This reaches the same panel as o.m_ProcessListener[i]; going through the bridge's own
        // dispatcher reference does not change the target.
        a.m_MessageListener.m_ProcessListener[i].SizeChanged += a.UpdateComposer;
      }

      // This panel is not in the array above and gets its own resize handler, MapComposer, on the
      // shared dispatcher.
      m_TokenSchema.SizeChanged += o.MapComposer;

      // The text is cleared after the images are set, so these three buttons show only their
      // icons.
      _AnnotationSchema.Image = FontAwesome.Type.AngleLeft.AsImage();
      descriptorSchema.Image = FontAwesome.Type.AngleRight.AsImage();
      m_CodeSchema.Image = FontAwesome.Type.PencilSquareO.AsImage();
      _AnnotationSchema.Text = "";
      descriptorSchema.Text = "";
      m_CodeSchema.Text = "";

      // The image is centred at its natural size rather than stretched to fit.
      _ContextSchema.Image = MusicTagWinApp.Properties.Resources.ConcatBridge();
      _ContextSchema.SizeMode = PictureBoxSizeMode.CenterImage;
      // The checkbox starts from the saved setting each time the form is built.
      _MappingMapping.Checked = MusicTagWinApp.Properties.Settings.Default.OverwritePictureboxPicture;
    }

    /// <summary>
    /// Static, so the value written here is seen by every instance and is returned by AssetDic.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void TestDic(string reference) => m_DicSchema = reference;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string AssetDic() => m_DicSchema;

    /// <summary>
    /// Returns the shared static list itself, not a copy.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static List<IssuerQueue.ColumnHeaderInfo> DisableDic() => m_ListenerSchema;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private ImageList ForgotDic() => identifierSchema;

    /// <summary>
    /// Returns the live dictionary that PatchMock searches for button tags.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Dictionary<string, ComboBox> ReflectDic() => _InterceptorSchema;

    /// <summary>
    /// The element names m_Schema and predicate exist only on this return type; the stored tuples
    /// are the same.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Dictionary<string, (Dictionary<string, int> m_Schema, List<(string predicate, bool)>)> UpdateDic() =>
      m_DatabaseSchema;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string[] ViewDic() => m_ConsumerSchema;

    /// <summary>
    /// Reads the string field that GetListener replaces.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string RevertDic() => _ClientSchema;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void GetListener(string first) => _ClientSchema = first;

    /// <summary>
    /// Stores the given array itself, so later changes to its elements show through
    /// DestroyListener.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SortListener(Button[] task) => _DefinitionSchema = task;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Button[] DestroyListener() => _DefinitionSchema;

    /// <summary>
    /// Setter and getter pair for one stored setting object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitListener(ListViewFileSetting res) => m_ContainerSchema = res;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private ListViewFileSetting QueryListener() => m_ContainerSchema;

    /// <summary>
    /// Returns the queue built in the constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private FilterQueue PopListener() => m_ThreadSchema;

    /// <summary>
    /// Returns the constructor's argument array unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string[] ChangeListener() => m_ProxySchema;
  }
}
