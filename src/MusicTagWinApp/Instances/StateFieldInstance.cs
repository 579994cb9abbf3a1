/*
 * A Windows Forms window that keeps the shared lookup tables for audio tags and the per-instance
 * collections that its other parts fill and read. The static constructor runs once before the
 * first window is built. It builds the column-header list and the map from file extension to
 * format name, upgrades the saved extension list when the stored version code is below 12, and
 * fills codeField with the saved extensions that the map knows. Each constructor creates its
 * collections, keeps the start arguments and builds the designer controls, then runs a fixed
 * series of setup steps. Small NoInlining accessors hand out the stored references unchanged, so
 * callers share and can change the same objects.
 */
using MusicTag.Composer;
using MusicTag.Readers;
using MusicTag.States;

using MusicTagWinApp.Common;
using MusicTagWinApp.Exporters;
using MusicTagWinApp.Properties;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
	/// <summary>
	/// Represents a Windows Form Instance.
	/// </summary>
	internal partial class StateFieldInstance : Form
	{
		/// <summary>
		/// Resource manager bound to this form's type, created first in the constructor.
		/// </summary>
		private ComponentResourceManager _RoleField;
		private static string schemaField;
		/// <summary>
		/// Static and set only once, in the static constructor, from SetterObject.DisableMapper(),
		/// so every window shares the same list object.
		/// </summary>
		private static readonly List<SetterObject.ColumnHeaderInfo> m_RegField;
		/// <summary>
		/// Public and static, so it is shared across windows. Keys are extensions from the saved
		/// setting and values are their format names from writerField. It holds only extensions
		/// that writerField knows, and each appears once because of the ContainsKey guard in the
		/// static constructor.
		/// </summary>
		public static Dictionary<string, string> codeField;
		/// <summary>
		/// Created in the constructor and returned unchanged by PushStub.
		/// </summary>
		private readonly ImageList templateField;
		/// <summary>
		/// String-keyed combo boxes, returned by GetFieldComboBoxes; the field is readonly but its
		/// contents can still change.
		/// </summary>
		private readonly Dictionary<string, ComboBox> workerField;
		private readonly Dictionary<string, (Label, EventHandler)> mockField;
		/// <summary>
		/// For each string key, pairs a string-to-int dictionary with a list of (string, bool)
		/// entries. GetFieldValueCounts returns this same object.
		/// </summary>
		private readonly Dictionary<string, (Dictionary<string, int>, List<(string, bool)>)> m_InterpreterField;
		/// <summary>
		/// Each ListViewItem is paired with a flag; AllRows returns the list itself, not a copy.
		/// </summary>
		private readonly List<(ListViewItem, bool)> _TokenizerField;
		/// <summary>
		/// Set in the constructor to fourteen fixed keys, and their order is kept as written there.
		/// </summary>
		private readonly string[] m_AuthenticationField;
		/// <summary>
		/// Starts as the empty string in the constructor, not null. It is read and written only
		/// through GetLastFilterText and SetLastFilterText.
		/// </summary>
		private string singletonField;
		private Button[] m_PageField;
		private ListViewFileSetting _ComposerField;
		private ConfigDescriptorState m_MessageField;
		private List<ConfigDescriptorState.TestsRegistry> m_UtilsField;
		private bool _WrapperField;
		private int m_PictureIndex;
		/// <summary>
		/// Readonly; created in the constructor with this form passed in, before the designer
		/// controls exist.
		/// </summary>
		private readonly ProductFieldInstance m_StatusField;
		private bool callbackField;
		private bool issuerField;
		/// <summary>
		/// The constructor's params array, kept by reference.
		/// </summary>
		private readonly string[] invocationField;
		/// <summary>
		/// Extension-to-format map built in the static constructor. Several extensions share one
		/// name: .aiff, .aif and .aifc all give AIFF, and .mp4 and .m4a give MP4. Keys are
		/// lowercase with a leading dot, and the default comparer is case-sensitive, so ".MP3"
		/// would not match.
		/// </summary>
		public static readonly Dictionary<string, string> writerField;
		private FormPosSizeInfo _SerializerField;
		private CustomerMapperStructBuilder.SortSetting _ImporterField;
		private int _AttrField;
		private int m_ReponseField;
		private int _AlgoField;
		private bool m_RecordField;
		private FormWindowState m_EventField;
		private IContainer _ContextField;
		private MenuStrip m_MappingField;
		private ToolStripMenuItem helperField;
		private ToolStripSeparator visitorField;
		private ToolStripMenuItem m_FacadeField;
		private ToolStripSeparator adapterField;
		private ToolStripMenuItem _CreatorField;
		private ToolStripMenuItem _ConsumerField;
		private ToolStripMenuItem m_ParameterField;
		private ToolStripMenuItem m_PolicyField;
		private ToolStripMenuItem _ParamField;
		private ToolStripMenuItem m_ProccesorField;
		private ToolStripMenuItem dispatcherField;
		private ToolStrip processField;
		private ToolStripButton refField;
		private ToolStripSeparator _DatabaseField;
		private RepositoryAccountComp _FactoryField;
		private FlowLayoutPanel _MerchantField;
		private Label _InstanceField;
		private ComboBox testsField;
		private Label _ClientField;
		private ComboBox publisherField;
		private Label m_ManagerField;
		private ComboBox configField;
		private Label m_RuleField;
		private ComboBox itemField;
		private Label annotationField;
		private ComboBox m_PropertyField;
		private Label _ParamsField;
		private ComboBox valueField;
		private Label m_SetterField;
		private ComboBox m_BroadcasterField;
		private Label _ServiceField;
		private ComboBox _AdvisorField;
		private PictureBox m_ReaderField;
		private OpenFileDialog connectionField;
		private Label m_ClassField;
		private ComboBox m_IdentifierField;
		private FlowLayoutPanel observerField;
		private ToolStripMenuItem _ValField;
		private ToolStripButton exporterField;
		private FlowLayoutPanel m_IndexerField;
		private Label _ExpressionField;
		private Label _MethodField;
		private Label procField;
		private Label queueSystem;
		private FlowLayoutPanel _TokenSystem;
		private Button objectSystem;
		private Label _FieldSystem;
		private Button m_SystemSystem;
		private ToolStripMenuItem m_TagSystem;
		private ToolStripMenuItem m_MapperSystem;
		private ToolStripMenuItem descriptorSystem;
		private ToolStripMenuItem _InterceptorSystem;
		private FlowLayoutPanel m_StubSystem;
		private Button m_GlobalSystem;
		private ContextMenuStrip m_RulesSystem;
		private ToolStripMenuItem m_RegistrySystem;
		private ToolStripMenuItem m_ContainerSystem;
		private ToolStripMenuItem _ListenerSystem;
		private SaveFileDialog m_ComparatorSystem;
		private ToolStripMenuItem m_AccountSystem;
		private ToolStripMenuItem _InfoSystem;
		private ToolStripMenuItem m_ModelSystem;
		private ToolStripMenuItem m_ProducerSystem;
		private ToolStripButton m_RequestSystem;
		private ToolStripSeparator dicSystem;
		private ToolStripMenuItem decoratorSystem;
		private ToolStripButton _PredicateSystem;
		private ToolStripMenuItem m_ErrorSystem;
		private ToolStripMenuItem _AttributeSystem;
		private ToolStripMenuItem _SpecificationSystem;
		private ToolStripSeparator _BridgeSystem;
		private ToolStripButton repositorySystem;
		private ToolStripMenuItem collectionSystem;
		private ToolStripMenuItem m_PrinterSystem;
		private ToolStripButton _ProductSystem;
		private ToolStripSeparator m_BaseSystem;
		private ToolStripMenuItem _StateSystem;
		private FlowLayoutPanel m_CandidateSystem;
		private Button _InitializerSystem;
		private FlowLayoutPanel m_StrategySystem;
		private Button m_FilterSystem;
		private FlowLayoutPanel poolSystem;
		private Button m_PrototypeSystem;
		private FlowLayoutPanel customerSystem;
		private Button m_TaskSystem;
		private FlowLayoutPanel _ConfigurationSystem;
		private Button structSystem;
		private FlowLayoutPanel _ServerSystem;
		private Button _ExceptionSystem;
		private FlowLayoutPanel _IteratorSystem;
		private Button threadSystem;
		private FlowLayoutPanel m_GetterSystem;
		private Button resolverSystem;
		private Button m_WatcherSystem;
		private ToolStripButton proxySystem;
		private ToolStripSeparator definitionSystem;
		private CheckBox roleSystem;
		private ToolTip _SchemaSystem;
		private ToolStripMenuItem _RegSystem;
		private ToolStripMenuItem codeSystem;
		private ToolStripMenuItem m_TemplateSystem;
		private ToolStripMenuItem workerSystem;
		private ToolStripMenuItem _MockSystem;
		private ToolStripSplitButton _InterpreterSystem;
		private ToolStripSplitButton tokenizerSystem;
		private ToolStripMenuItem m_AuthenticationSystem;
		private ToolStripSplitButton singletonSystem;
		private ToolStripMenuItem _PageSystem;
		private ToolStripSeparator m_ComposerSystem;
		private ToolStripButton messageSystem;
		private ToolStripMenuItem m_UtilsSystem;
		private ToolStripButton m_WrapperSystem;
		private ToolStripMenuItem _ParserSystem;
		private ToolStripButton m_StatusSystem;
		private ToolStripSeparator callbackSystem;
		private ContextMenuStrip issuerSystem;
		private ToolStripMenuItem invocationSystem;
		private ContextMenuStrip writerSystem;
		private ToolStripMenuItem _SerializerSystem;
		private ToolStripMenuItem importerSystem;
		private ToolStripSeparator m_AttrSystem;
		private ToolStripMenuItem _ReponseSystem;
		private ToolStripMenuItem _AlgoSystem;
		private ToolStripMenuItem recordSystem;
		private ToolStripMenuItem _EventSystem;
		private ToolStripMenuItem _ContextSystem;
		private System.Windows.Forms.Timer _MappingSystem;
		private ToolStripMenuItem _HelperSystem;
		private StatusStrip m_VisitorSystem;
		private ToolStripStatusLabel _FacadeSystem;
		private ToolStripStatusLabel adapterSystem;
		private ToolStripSeparator creatorSystem;
		private ProccesorTokenExporter _ConsumerSystem;
		private ToolStripMenuItem _ParameterSystem;
		private ToolStripMenuItem m_PolicySystem;
		private ToolStripMenuItem m_ParamSystem;
		private ToolStripMenuItem _ProccesorSystem;
		private ToolStripMenuItem _DispatcherSystem;
		private ToolStripMenuItem _ProcessSystem;
		private ToolStripMenuItem m_RefSystem;
		private ToolStripMenuItem m_DatabaseSystem;
		private ToolStripMenuItem factorySystem;
		private ToolStripMenuItem merchantSystem;
		private ToolStripMenuItem _InstanceSystem;
		private ToolStripMenuItem _TestsSystem;
		private ToolStripMenuItem m_ClientSystem;
		private ToolStripMenuItem m_PublisherSystem;
		private ToolStripSeparator managerSystem;
		private ToolStripSplitButton _ConfigSystem;
		private ToolStripMenuItem ruleSystem;
		private ToolStripMenuItem _ItemSystem;
		private ToolStripMenuItem m_AnnotationSystem;
		private ToolStripMenuItem _PropertySystem;
		private ToolStripMenuItem _ParamsSystem;
		private ToolStripMenuItem _ValueSystem;
		private ToolStripButton setterSystem;
		private ToolStripMenuItem _BroadcasterSystem;
		private ToolStripButton m_ServiceSystem;
		private ToolStripButton m_AdvisorSystem;
		private System.Windows.Forms.Timer m_ReaderSystem;
		private Panel connectionSystem;
		private ToolStripButton m_ClassSystem;
		private ToolStripMenuItem identifierSystem;
		private ToolStripMenuItem observerSystem;
		private ToolStripMenuItem valSystem;
		private ToolStripButton exporterSystem;
		private ToolStripMenuItem _IndexerSystem;
		private ToolStripMenuItem expressionSystem;
		private ToolStripButton methodSystem;
		private FlowLayoutPanel _ProcSystem;
		private FlowLayoutPanel m_QueueTag;
		private Label tokenTag;
		private FlowLayoutPanel objectTag;
		private ComboBox _FieldTag;
		private Button _SystemTag;
		private FlowLayoutPanel m_TagTag;
		private Label m_MapperTag;
		private FlowLayoutPanel descriptorTag;
		private ComboBox interceptorTag;
		private Button _StubTag;
		private Label globalTag;
		private FlowLayoutPanel m_RulesTag;
		private ComboBox _RegistryTag;
		private Button containerTag;
		private StatusStrip listenerTag;
		private ToolStripStatusLabel _ComparatorTag;
		private ToolStripTextBox m_AccountTag;
		private ToolStripDropDownButton infoTag;
		private System.Windows.Forms.Timer _ModelTag;
		private ToolStripMenuItem producerTag;
		private System.Windows.Forms.Timer requestTag;
		private System.Windows.Forms.Timer m_DicTag;
		private ToolStripDropDownButton decoratorTag;
		private ToolStripMenuItem predicateTag;
		private ToolStripMenuItem _ErrorTag;
		private ToolStripMenuItem attributeTag;
		private ToolStripMenuItem m_SpecificationTag;
		private ToolStripMenuItem _BridgeTag;
		private ToolStripDropDownButton m_RepositoryTag;
		private ToolStripMenuItem m_CollectionTag;
		private ToolStripMenuItem printerTag;
		private ToolStripMenuItem m_ProductTag;
		private ToolStripMenuItem _BaseTag;
		private ToolStripMenuItem m_StateTag;
		private ToolStripMenuItem _CandidateTag;
		private ToolStripMenuItem initializerTag;
		private ToolStripMenuItem m_StrategyTag;
		private ToolStripMenuItem m_FilterTag;
		private NotifyIcon m_PoolTag;
		private ContextMenuStrip m_PrototypeTag;
		private ToolStripMenuItem m_CustomerTag;
		private ToolStripMenuItem _TaskTag;

		/// <summary>
		/// Writes the static schemaField, so the value is shared by every window rather than held
		/// per instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SearchStub(string config)
		{
			schemaField = config;
		}

		/// <summary>
		/// Returns the shared static value. It is null until something assigns it, because a static
		/// string field starts as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string NewStub()
		{
			return schemaField;
		}

		/// <summary>
		/// Hands out the shared static list, so changes made through it are seen by all windows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static List<SetterObject.ColumnHeaderInfo> GetColumnHeaderInfos()
		{
			return m_RegField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ImageList PushStub()
		{
			return templateField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dictionary<string, ComboBox> GetFieldComboBoxes()
		{
			return workerField;
		}

		private Dictionary<string, (Label, EventHandler)> FieldLabelsAndHandlers
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mockField;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dictionary<string, (Dictionary<string, int>, List<(string, bool)>)> GetFieldValueCounts()
		{
			return m_InterpreterField;
		}

		private List<(ListViewItem, bool)> AllRows
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _TokenizerField;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] GetFieldKeys()
		{
			return m_AuthenticationField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetLastFilterText()
		{
			return singletonField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetLastFilterText(string task)
		{
			singletonField = task;
		}

		/// <summary>
		/// Stores the caller's array reference; later changes to that array show through
		/// LogoutStub.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ChangeStub(Button[] item)
		{
			m_PageField = item;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Button[] LogoutStub()
		{
			return m_PageField;
		}

		/// <summary>
		/// Plain setter for the stored ListViewFileSetting; GetListViewFileSetting returns it
		/// unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetListViewFileSetting(ListViewFileSetting v)
		{
			_ComposerField = v;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ListViewFileSetting GetListViewFileSetting()
		{
			return _ComposerField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ProductFieldInstance GetTaskbarProgress()
		{
			return m_StatusField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] GetStartArgs()
		{
			return invocationField;
		}

		/// <summary>
		/// Creates the shared collections, keeps the command-line files, creates the taskbar helper,
		/// builds the window and then runs the setup steps in order.
		/// </summary>
		public StateFieldInstance(params string[] args)
		{
			// Created before InitializeComponent, which runs later in this constructor.
			_RoleField = new ComponentResourceManager(typeof(StateFieldInstance));
			templateField = new ImageList();
			workerField = new Dictionary<string, ComboBox>();
			mockField = new Dictionary<string, (Label, EventHandler)>();
			m_InterpreterField = new Dictionary<string, (Dictionary<string, int>, List<(string, bool)>)>();
			_TokenizerField = new List<(ListViewItem, bool)>();
			// The order here is the order GetFieldKeys returns, starting with the two
			// file-location keys.
			m_AuthenticationField = new[] { "filename", "filedir", "tagtypes", "title", "artist", "album", "year", "trackstr", "discstr", "genre", "albumartist", "composer", "lyricist", "comment" };
			singletonField = "";
			// The arguments array is kept as given, not copied, so any change the caller makes to
			// it later is visible here.
			invocationField = args;
			// The helper gets this form before InitializeComponent has created the controls.
			m_StatusField = new ProductFieldInstance(this);
			// Builds the designer controls; every setup call below runs only after this, in the
			// order written.
			InitializeComponent();
			SearchDescriptor();
			CheckDescriptor();
			PrepareDescriptor();
			BuildColumns();
			NewDescriptor();
			// Passes null explicitly as the argument of this setup step.
			AddDescriptor(null);
			DisableDescriptor();
			LayoutTagPanel();
		}

		/// <summary>
		/// Initializes the column headers and the supported audio file types.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static StateFieldInstance()
		{
			// Runs once per app domain, before the first instance or static member use, so
			// m_RegField is ready for every window.
			m_RegField = SetterObject.DisableMapper();

			writerField = new Dictionary<string, string>
			{
				{".aac", "AAC" }, // Advanced Audio Coding
				{".aiff", "AIFF" }, // Audio Interchange File Format
				{".aif", "AIFF" }, // Audio Interchange File Format
				{".aifc", "AIFF" }, // Audio Interchange File Format
				{".ape", "APE" }, // Monkey's Audio
				{".dff", "DFF" }, // Direct Stream Digital
				{".dsf", "DSF" }, // DSD Stream File
				{".flac", "FLAC" }, // Free Lossless Audio Codec
				{".mpc", "MPC" }, // Musepack
				{".mp3", "MPEG" }, // MPEG-1/2 Layer III
				{".mp4", "MP4" }, // MPEG 4
				{".m4a", "MP4" }, // MPEG 4
				{".ogg", "OGG" }, // Ogg Vorbis
				{".opus", "OPUS" }, // Opus
				{".tak", "TAK" }, // Tom's lossless Audio Kompressor
				{".wav", "WAV" }, // Waveform Audio
				{".wma", "ASF" }, // Windows Media Audio
				{".wv", "WAVPACK" }, // WavPack
			};

			// Starts empty and is filled only by the callback given to InstanceObject.SetMapper
			// below.
			codeField = new Dictionary<string, string>();

			// Upgrade step for settings saved with a version code below 12: it makes sure the
			// allowed-extension list contains .aac and .tak.
			if (Settings.Default.LastVersionCode < 12)
			{
				List<string> resAppList = default;

				// The result of ComparePage is cast to string[]; any other return type would throw
				// InvalidCastException here and fail the whole type initializer.
				resAppList = new List<string>((string[])ComparePage(Settings.Default.RestrictFileExts, new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));

				// The Contains checks keep .aac and .tak from being added twice when the saved
				// list already has them.
				if (!resAppList.Contains(".aac"))
				{
					resAppList.Add(".aac");
				}

				if (!resAppList.Contains(".tak"))
				{
					resAppList.Add(".tak");
				}

				// Sorts with the default string comparer; for lowercase ASCII extensions this
				// gives alphabetical order.
				resAppList.Sort();

				// The empty entry added after sorting makes the joined string end with ';'. For
				// example, ".mp3;.flac" becomes ".aac;.flac;.mp3;.tak;". The trailing separator is
				// harmless because the Split below drops empty entries.
				resAppList.Add("");

				// Passes the settings object and the rebuilt, ';'-joined list to ClonePage.
				ClonePage(Settings.Default, string.Join(";", resAppList));
			}

			// Reads RestrictFileExts again, so a value changed by the upgrade step above is used.
			// Splitting on ';' with RemoveEmptyEntries drops blanks and the trailing separator.
			InstanceObject.SetMapper(Settings.Default.RestrictFileExts.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries), (ext) =>
			{
				// An extension that writerField does not know (for example, one stored in a
				// different case) is left out of codeField.
				if (StateFieldInstance.writerField.TryGetValue(ext, out string usedVal))
				{
					// Dictionary.Add throws on an existing key, so this check keeps a repeated
					// extension from breaking the static constructor.
					if (!codeField.ContainsKey(ext))
					{
						codeField.Add(ext, usedVal);
					}
				}
			});

			// Sets the thread pool's minimum worker and I/O-completion threads to 20 each,
			// process-wide, so the pool can start that many threads on demand before its slower
			// growth rule applies.
			ThreadPool.SetMinThreads(20, 20);
			// Replaces the process-wide protocol setting with TLS 1.2 alone for connections made
			// through ServicePointManager-based networking.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
		}
	}
}
