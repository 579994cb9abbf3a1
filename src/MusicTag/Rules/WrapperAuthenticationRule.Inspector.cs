/*
 * Builds the shared lookup tables for a WinForms form in a music tagging program and declares the
 * fields that hold its controls and working state. The static constructor runs once per process
 * and fills the extension-to-format map. It then rewrites the saved extension setting for old
 * versions and copies into merchantMock only those saved extensions that the map knows. It also
 * raises the thread pool minimums and fixes the TLS protocol. The small accessor methods read or
 * replace single fields, so callers elsewhere in the class go through them rather than touching
 * the fields directly.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using MusicTag.Objects;
using MusicTag.Polices;
using MusicTag.Utils;
using MusicTagWinApp;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Resolver;
using MusicTagWinApp.Writers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MusicTag.Rules
{
	internal partial class WrapperAuthenticationRule : Form
	{
		/// <summary>
		/// Writes the static templateMock, which every instance of the form shares, so the latest
		/// call wins for all of them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RegisterSerializer(string value)
		{
			WrapperAuthenticationRule.templateMock = value;
		}

		/// <summary>
		/// Public reader for templateMock; it returns null until RegisterSerializer has run,
		/// because the static constructor never assigns this field.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string SearchSerializer()
		{
			return WrapperAuthenticationRule.templateMock;
		}

		/// <summary>
		/// Returns the list that the static constructor computed once from
		/// ImporterResolver.PatchCode(); every caller gets the same list reference, so changes made
		/// through it are seen by all forms.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static List<ImporterResolver.ColumnHeaderInfo> CalcSerializer()
		{
			return WrapperAuthenticationRule.m_ComparatorMock;
		}

		/// <summary>
		/// The image list field is readonly, so this always returns the reference assigned during
		/// construction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ImageList PopSerializer()
		{
			return this.predicateMock;
		}

		/// <summary>
		/// Returns the string-keyed ComboBox map itself, not a copy, so callers that change it
		/// change the form's state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dictionary<string, ComboBox> MoveSerializer()
		{
			return this.m_ReaderMock;
		}

		/// <summary>
		/// Each entry pairs a Label with the EventHandler kept for it under the same string key.
		/// </summary>
		private Dictionary<string, ValueTuple<Label, EventHandler>> AwakeSerializer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_PageMock;
			}
		}

		/// <summary>
		/// Each string key maps to a pair: a string-to-int dictionary and an ordered list of string
		/// and flag pairs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dictionary<string, ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>>> GetSerializer()
		{
			return this.m_ListenerMock;
		}

		/// <summary>
		/// List entries pair a ListViewItem with a flag; the getter hands out the live list.
		/// </summary>
		private List<ValueTuple<ListViewItem, bool>> InterruptSerializer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._StateMock;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] ConcatSerializer()
		{
			return this.mapperMock;
		}

		/// <summary>
		/// Reads indexerMock; FillSerializer is its only writer here, so this returns null until
		/// that has been called.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string IncludeSerializer()
		{
			return this.indexerMock;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillSerializer(string key)
		{
			this.indexerMock = key;
		}

		/// <summary>
		/// Replaces the whole button array by reference; DefineSerializer returns whatever array
		/// was stored last.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ViewSerializer(Button[] buttons)
		{
			this._ProcessMock = buttons;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Button[] DefineSerializer()
		{
			return this._ProcessMock;
		}

		/// <summary>
		/// Stores the file setting that DeleteSerializer later returns; despite its name,
		/// DeleteSerializer only reads the field.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SortSerializer(ListViewFileSetting instance)
		{
			this._InitializerMock = instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ListViewFileSetting DeleteSerializer()
		{
			return this._InitializerMock;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DatabaseConsumerWriter StartSerializer()
		{
			return this._ExpressionMock;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] SetSerializer()
		{
			return this.requestMock;
		}

		/// <summary>
		/// The order matters: _RoleMock must be filled before the filtering step looks extensions
		/// up in it, and the migration must rewrite RestrictFileExts before that setting is read
		/// for filtering.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static WrapperAuthenticationRule()
		{
			WrapperAuthenticationRule.m_ComparatorMock = ImporterResolver.PatchCode();
			// Keys are lowercase extensions with a leading dot, and several keys share one format,
			// e.g. ".aif", ".aifc" and ".aiff" all give "AIFF", ".mp4" and ".m4a" give "MP4". The
			// default string comparer is used, so ".MP3" does not match ".mp3".
			WrapperAuthenticationRule._RoleMock = new Dictionary<string, string>
			{
				{
					".aac",
					"AAC"
				},
				{
					".aiff",
					"AIFF"
				},
				{
					".aif",
					"AIFF"
				},
				{
					".aifc",
					"AIFF"
				},
				{
					".ape",
					"APE"
				},
				{
					".dff",
					"DFF"
				},
				{
					".dsf",
					"DSF"
				},
				{
					".flac",
					"FLAC"
				},
				{
					".mpc",
					"MPC"
				},
				{
					".mp3",
					"MPEG"
				},
				{
					".mp4",
					"MP4"
				},
				{
					".m4a",
					"MP4"
				},
				{
					".ogg",
					"OGG"
				},
				{
					".opus",
					"OPUS"
				},
				{
					".tak",
					"TAK"
				},
				{
					".wav",
					"WAV"
				},
				{
					".wma",
					"ASF"
				},
				{
					".wv",
					"WAVPACK"
				}
			};
			// Starts empty and is filled only by the filtering step below, so it ends up holding a
			// subset of _RoleMock.
			WrapperAuthenticationRule.merchantMock = new Dictionary<string, string>();
			// Settings saved by a version code below 12 get ".aac" and ".tak" added to the
			// restricted extension list.
			if (Settings.Default.LastVersionCode < 12)
			{
				// The saved setting is passed with ';' as separator and
				// StringSplitOptions.RemoveEmptyEntries.
				List<string> list = Enumerable.ToList<string>(WrapperAuthenticationRule.CalculateSpecification(Settings.Default.RestrictFileExts, new char[]
				{
					';'
				}, StringSplitOptions.RemoveEmptyEntries));
				// Each Contains check keeps an extension that is already listed from being added a
				// second time.
				if (!list.Contains(".aac"))
				{
					list.Add(".aac");
				}
				if (!list.Contains(".tak"))
				{
					list.Add(".tak");
				}
				// QuerySpecification receives the list before the trailing empty entry is
				// appended.
				WrapperAuthenticationRule.QuerySpecification(list);
				// The empty entry makes Join end with a separator, e.g. [".mp3", ".aac", ".tak",
				// ""] becomes ".mp3;.aac;.tak;".
				list.Add("");
				Settings.Default.RestrictFileExts = string.Join(";", list);
			}
			// Reads RestrictFileExts again, here through the object RunSpecification returns cast
			// to Settings, and hands the split entries to SelectMethod along with the delegate
			// below.
			PoolResolverPolicy.SelectMethod<string>(WrapperAuthenticationRule.CalculateSpecification(((Settings)WrapperAuthenticationRule.RunSpecification()).RestrictFileExts, new char[]
			{
				';'
			}, StringSplitOptions.RemoveEmptyEntries), delegate(string ext)
			{
				string text;
				// Only known extensions pass, and the ContainsKey guard stops Add from throwing on
				// a repeated entry. E.g. ".flac;.xyz;.flac;mp3" yields just ".flac" → "FLAC",
				// because ".xyz" is not a key and "mp3" lacks the dot.
				if (WrapperAuthenticationRule._RoleMock.TryGetValue(ext, out text) && !WrapperAuthenticationRule.merchantMock.ContainsKey(ext))
				{
					WrapperAuthenticationRule.merchantMock.Add(ext, text);
				}
			});
			// Sets the thread pool minimums to 20 worker threads and 20 I/O threads, so bursts of
			// parallel work up to that count get threads at once instead of waiting for the pool
			// to add them gradually.
			ThreadPool.SetMinThreads(20, 20);
			// Assigns the value instead of OR-ing it in, so TLS 1.2 becomes the only protocol
			// ServicePointManager allows for connections made from then on, process-wide.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
		}

		private ComponentResourceManager _PoolMock;

		private static string templateMock;

		/// <summary>
		/// Static and readonly: the list reference is set once in the static constructor, although
		/// its contents can still change.
		/// </summary>
		private static readonly List<ImporterResolver.ColumnHeaderInfo> m_ComparatorMock;

		/// <summary>
		/// Public, static and mutable, so code outside this class can change the enabled extension
		/// map after the static constructor has filled it.
		/// </summary>
		public static Dictionary<string, string> merchantMock;

		private readonly ImageList predicateMock;

		private readonly Dictionary<string, ComboBox> m_ReaderMock;

		private readonly Dictionary<string, ValueTuple<Label, EventHandler>> m_PageMock;

		private readonly Dictionary<string, ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>>> m_ListenerMock;

		private readonly List<ValueTuple<ListViewItem, bool>> _StateMock;

		private readonly string[] mapperMock;

		private string indexerMock;

		private Button[] _ProcessMock;

		private ListViewFileSetting _InitializerMock;

		private InterpreterConsumerWriter definitionMock;

		private List<InterpreterConsumerWriter.TemplatePublisherMapper> _ErrorMock;

		private int candidateMock;

		private readonly DatabaseConsumerWriter _ExpressionMock;

		private bool managerMock;

		private bool m_VisitorMock;

		private readonly string[] requestMock;

		/// <summary>
		/// The readonly modifier fixes only the reference; entries of this public map can still be
		/// added or removed by any caller.
		/// </summary>
		public static readonly Dictionary<string, string> _RoleMock;

		private FormPosSizeInfo descriptorMock;

		/// <summary>
		/// Holds a value of the nested SortSetting type declared under PredicateAuthentication.
		/// </summary>
		private WrapperAuthenticationRule.PredicateAuthentication.SortSetting _CustomerMock;

		private int _TestsMock;

		private int _StrategyMock;

		private int creatorMock;

		private bool m_ServerMock;

		private IContainer _ServiceMock;

		private MenuStrip _ParamMock;

		private ToolStripMenuItem m_QueueMock;

		private ToolStripSeparator proccesorMock;

		private ToolStripMenuItem _WriterMock;

		private ToolStripSeparator m_AdapterMock;

		private ToolStripMenuItem m_IdentifierMock;

		private ToolStripMenuItem modelMock;

		private ToolStripMenuItem m_ExceptionMock;

		private ToolStripMenuItem _ComposerMock;

		private ToolStripMenuItem dicMock;

		private ToolStripMenuItem _StructMock;

		private ToolStripMenuItem utilsMock;

		private ToolStrip fieldMock;

		private ToolStripButton _ProductMock;

		private ToolStripSeparator ruleMock;

		private ExpressionSerializerObject _ClassMock;

		private FlowLayoutPanel annotationMock;

		private Label invocationMock;

		private ComboBox factoryMock;

		private Label m_SetterMock;

		private ComboBox collectionMock;

		private Label eventMock;

		private ComboBox m_FilterMock;

		private Label _AccountMock;

		private ComboBox algoMock;

		private Label _ConnectionMock;

		private ComboBox _MappingMock;

		private Label m_SpecificationMock;

		private ComboBox m_TokenizerMock;

		private Label contextMock;

		private ComboBox getterMock;

		private Label recordMock;

		private ComboBox baseMock;

		private PictureBox m_InterceptorMock;

		private OpenFileDialog _ClientMock;

		private Label m_IteratorMock;

		private ComboBox stubMock;

		private FlowLayoutPanel _RepositoryMock;

		private ToolStripMenuItem m_DatabaseMock;

		private ToolStripButton _InterpreterMock;

		private FlowLayoutPanel m_ConfigMock;

		private Label policyMock;

		private Label tagMock;

		private Label printerMock;

		private Label _CallbackMock;

		private FlowLayoutPanel m_SchemaMock;

		private Button m_SystemMock;

		private Label paramsMock;

		private Button messageMock;

		private ToolStripMenuItem m_TaskMock;

		private ToolStripMenuItem _ExporterMock;

		private ToolStripMenuItem helperMock;

		private ToolStripMenuItem tokenMock;

		private FlowLayoutPanel m_IssuerMock;

		private Button m_WrapperMock;

		private ContextMenuStrip m_GlobalMock;

		private ToolStripMenuItem reponseMock;

		private ToolStripMenuItem broadcasterMock;

		private ToolStripMenuItem m_BridgeMock;

		private SaveFileDialog _RefMock;

		private ToolStripMenuItem m_ValueMock;

		private ToolStripMenuItem _RegistryMock;

		private ToolStripMenuItem _ValMock;

		private ToolStripMenuItem _ContainerMock;

		private ToolStripButton _ImporterMock;

		private ToolStripSeparator _InstanceMock;

		private ToolStripMenuItem _RulesMock;

		private ToolStripButton watcherMock;

		private ToolStripMenuItem m_ProducerMock;

		private ToolStripMenuItem m_ProcMock;

		private ToolStripMenuItem objectItem;

		private ToolStripSeparator _ConsumerItem;

		private ToolStripButton m_AttrItem;

		private ToolStripMenuItem mockItem;

		private ToolStripMenuItem itemItem;

		private ToolStripButton m_MethodItem;

		private ToolStripSeparator m_CodeItem;

		private ToolStripMenuItem m_StatusItem;

		private FlowLayoutPanel _DispatcherItem;

		private Button m_SerializerItem;

		private FlowLayoutPanel m_AuthenticationItem;

		private Button threadItem;

		private FlowLayoutPanel attributeItem;

		private Button _PublisherItem;

		private FlowLayoutPanel m_SingletonItem;

		private Button _PropertyItem;

		private FlowLayoutPanel _ResolverItem;

		private Button infoItem;

		private FlowLayoutPanel parameterItem;

		private Button _ObserverItem;

		private FlowLayoutPanel _FacadeItem;

		private Button _PrototypeItem;

		private FlowLayoutPanel proxyItem;

		private Button decoratorItem;

		private Button m_ParserItem;

		private ToolStripButton m_ConfigurationItem;

		private ToolStripSeparator _WorkerItem;

		private CheckBox advisorItem;

		private ToolTip m_RegItem;

		private ToolStripMenuItem m_PoolItem;

		private ToolStripMenuItem templateItem;

		private ToolStripMenuItem m_ComparatorItem;

		private ToolStripMenuItem _MerchantItem;

		private ToolStripMenuItem _PredicateItem;

		private ToolStripSplitButton _ReaderItem;

		private ToolStripSplitButton m_PageItem;

		private ToolStripMenuItem _ListenerItem;

		private ToolStripSplitButton m_StateItem;

		private ToolStripMenuItem m_MapperItem;

		private ToolStripSeparator indexerItem;

		private ToolStripButton m_ProcessItem;

		private ToolStripMenuItem initializerItem;

		private ToolStripButton m_DefinitionItem;

		private ToolStripMenuItem errorItem;

		private ToolStripButton m_CandidateItem;

		private ToolStripSeparator m_ExpressionItem;

		private ContextMenuStrip _ManagerItem;

		private ToolStripMenuItem _VisitorItem;

		private ContextMenuStrip m_RequestItem;

		private ToolStripMenuItem m_RoleItem;

		private ToolStripMenuItem m_DescriptorItem;

		private ToolStripSeparator _CustomerItem;

		private ToolStripMenuItem _TestsItem;

		private ToolStripMenuItem strategyItem;

		private ToolStripMenuItem _CreatorItem;

		private ToolStripMenuItem m_ServerItem;

		private ToolStripMenuItem serviceItem;

		/// <summary>
		/// This is one of several System.Windows.Forms.Timer fields; timers of this type raise Tick
		/// on the UI thread, so their handlers can touch controls directly.
		/// </summary>
		private System.Windows.Forms.Timer m_ParamItem;

		private ToolStripMenuItem m_QueueItem;

		private StatusStrip _ProccesorItem;

		private ToolStripStatusLabel writerItem;

		private ToolStripStatusLabel m_AdapterItem;

		private ToolStripSeparator m_IdentifierItem;

		private MusicTagWinApp.Containers.Utils m_ModelItem;

		private ToolStripMenuItem exceptionItem;

		private ToolStripMenuItem _ComposerItem;

		private ToolStripMenuItem dicItem;

		private ToolStripMenuItem _StructItem;

		private ToolStripMenuItem _UtilsItem;

		private ToolStripMenuItem m_FieldItem;

		private ToolStripMenuItem productItem;

		private ToolStripMenuItem ruleItem;

		private ToolStripMenuItem classItem;

		private ToolStripMenuItem annotationItem;

		private ToolStripMenuItem invocationItem;

		private ToolStripMenuItem _FactoryItem;

		private ToolStripMenuItem setterItem;

		private ToolStripMenuItem m_CollectionItem;

		private ToolStripSeparator eventItem;

		private ToolStripSplitButton filterItem;

		private ToolStripMenuItem m_AccountItem;

		private ToolStripMenuItem _AlgoItem;

		private ToolStripMenuItem connectionItem;

		private ToolStripMenuItem mappingItem;

		private ToolStripMenuItem specificationItem;

		private ToolStripMenuItem tokenizerItem;

		private ToolStripButton _ContextItem;

		private ToolStripMenuItem m_GetterItem;

		private ToolStripButton m_RecordItem;

		private ToolStripButton _BaseItem;

		private System.Windows.Forms.Timer interceptorItem;

		private Panel m_ClientItem;

		private ToolStripButton m_IteratorItem;

		private ToolStripMenuItem m_StubItem;

		private ToolStripMenuItem m_RepositoryItem;

		private ToolStripMenuItem _DatabaseItem;

		private ToolStripButton m_InterpreterItem;

		private ToolStripMenuItem configItem;

		private ToolStripMenuItem m_PolicyItem;

		private ToolStripButton _TagItem;

		private FlowLayoutPanel _PrinterItem;

		private FlowLayoutPanel m_CallbackItem;

		private Label schemaItem;

		private FlowLayoutPanel systemItem;

		private ComboBox m_ParamsItem;

		private Button m_MessageItem;

		private FlowLayoutPanel taskItem;

		private Label _ExporterItem;

		private FlowLayoutPanel helperItem;

		private ComboBox _TokenItem;

		private Button _IssuerItem;

		private Label m_WrapperItem;

		private FlowLayoutPanel globalItem;

		private ComboBox m_ReponseItem;

		private Button _BroadcasterItem;

		private StatusStrip bridgeItem;

		private ToolStripStatusLabel _RefItem;

		private ToolStripTextBox _ValueItem;

		private ToolStripDropDownButton _RegistryItem;

		private System.Windows.Forms.Timer m_ValItem;

		private ToolStripMenuItem containerItem;

		private System.Windows.Forms.Timer _ImporterItem;

		private System.Windows.Forms.Timer _InstanceItem;

		private ToolStripDropDownButton rulesItem;

		private ToolStripMenuItem m_WatcherItem;

		private ToolStripMenuItem producerItem;

		private ToolStripMenuItem _ProcItem;

		private ToolStripMenuItem objectMethod;

		private ToolStripMenuItem _ConsumerMethod;

		private ToolStripDropDownButton attrMethod;

		private ToolStripMenuItem mockMethod;

		private ToolStripMenuItem itemMethod;

		private ToolStripMenuItem methodMethod;

		private ToolStripMenuItem m_CodeMethod;

		private ToolStripMenuItem _StatusMethod;

		private ToolStripMenuItem m_DispatcherMethod;

		private ToolStripMenuItem _SerializerMethod;

		private ToolStripMenuItem _AuthenticationMethod;

		private ToolStripMenuItem _ThreadMethod;
	}
}
