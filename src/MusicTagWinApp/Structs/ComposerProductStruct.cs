using Fkosoft;
using MusicTag;
using MusicTag.Annotations;
using MusicTag.Assets;
using MusicTag.Consumers;
using MusicTag.Controls;
using MusicTag.Managers;
using MusicTag.Maps;
using MusicTag.Models;
using MusicTag.Observers;
using MusicTag.Producers;
using MusicTag.Producers.Api;
using MusicTag.Proxies;
using MusicTagWinApp.Filters;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Services;
using MusicTagWinApp.Structs;
using MusicTagWinApp.Watchers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace MusicTagWinApp.Structs
{
	// Token: 0x02000016 RID: 22
	internal partial class ComposerProductStruct : Form
	{
		/// <summary>
		/// Resource manager for the window's designer resources.
		/// </summary>
		private ComponentResourceManager threadInterpreter;

		// Token: 0x04000214 RID: 532
		private static string m_PublisherInterpreter;

		// Token: 0x04000278 RID: 632
		private static readonly List<DecoratorAlgoMap.ColumnHeaderInfo> _ErrorInterpreter;

		// Token: 0x0400027A RID: 634
		public static Dictionary<string, string> reponseInterpreter = new Dictionary<string, string>();

		// Token: 0x040002C4 RID: 708
		private readonly ImageList m_AccountInterpreter = new ImageList
		{
			ColorDepth = ColorDepth.Depth32Bit,
			ImageSize = new Size
			{
				Height = 20,
				Width = 1
			}
		};

		// Token: 0x040002CD RID: 717
		private readonly Dictionary<string, ComboBox> m_ObserverInterpreter = new Dictionary<string, ComboBox>();

		// Token: 0x040002D5 RID: 725
		private readonly Dictionary<string, ValueTuple<Label, EventHandler>> m_ComposerInterpreter;

		// Token: 0x040002E7 RID: 743
		private readonly Dictionary<string, ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>>> managerInterpreter = new Dictionary<string, ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>>>();

		// Token: 0x040002ED RID: 749
		private readonly List<ValueTuple<ListViewItem, bool>> watcherInterpreter = new List<ValueTuple<ListViewItem, bool>>();

		// Token: 0x0400031D RID: 797
		private readonly string[] _TestsInterpreter;

		// Token: 0x04000365 RID: 869
		private string invocationInterpreter;

		// Token: 0x0400036F RID: 879
		private Button[] _UtilsInterpreter;

		// Token: 0x040003B8 RID: 952
		private ListViewFileSetting templateInterpreter;

		// Token: 0x040003B9 RID: 953
		private StubResolver _FacadeInterpreter;

		// Token: 0x040003C5 RID: 965
		private List<StubResolver.ResolverServiceMock> _TaskInterpreter;

		// Token: 0x040003C9 RID: 969
		private bool m_WorkerInterpreter;

		// Token: 0x040003DB RID: 987
		private int _FieldInterpreter;

		// Token: 0x04000402 RID: 1026
		private readonly CreatorProduct _ContextInterpreter = Interceptor.Bootstrapper();

		// Token: 0x04000410 RID: 1040
		private bool serverInterpreter;

		// Token: 0x04000417 RID: 1047
		private bool m_PoolInterpreter;

		// Token: 0x04000470 RID: 1136
		private readonly string[] _ConfigInterpreter;

		// Token: 0x04000476 RID: 1142
		public static readonly Dictionary<string, string> m_SetterInterpreter;

		// Token: 0x04000496 RID: 1174
		private FormPosSizeInfo bridgeInterpreter;

		// Token: 0x0400049A RID: 1178
		private ComposerProductStruct.MerchantContainerConfig.SortSetting m_ProducerInterpreter;

		// Token: 0x0400049E RID: 1182
		private int structInterpreter = -1;

		// Token: 0x040004A0 RID: 1184
		private int _ListenerInterpreter = -1;

		// Token: 0x040004A3 RID: 1187
		private int _RefInterpreter;

		// Token: 0x040004A5 RID: 1189
		private bool _VisitorInterpreter;

		// Token: 0x040004A9 RID: 1193
		private FormWindowState _FilterInterpreter;

		// Token: 0x040004B8 RID: 1208
		private IContainer m_StubInterpreter;

		// Token: 0x040004B9 RID: 1209
		private MenuStrip m_ProxyInterpreter;

		// Token: 0x040004BA RID: 1210
		private ToolStripMenuItem _PageInterpreter;

		// Token: 0x040004BB RID: 1211
		private ToolStripSeparator creatorInterpreter;

		// Token: 0x040004BC RID: 1212
		private ToolStripMenuItem m_ConsumerInterpreter;

		// Token: 0x040004BD RID: 1213
		private ToolStripSeparator m_ParamInterpreter;

		// Token: 0x040004BE RID: 1214
		private ToolStripMenuItem _AttributeInterpreter;

		// Token: 0x040004BF RID: 1215
		private ToolStripMenuItem m_QueueInterpreter;

		// Token: 0x040004C0 RID: 1216
		private ToolStripMenuItem m_RegInterpreter;

		// Token: 0x040004C1 RID: 1217
		private ToolStripMenuItem descriptorInterpreter;

		// Token: 0x040004C2 RID: 1218
		private ToolStripMenuItem _ExceptionInterpreter;

		// Token: 0x040004C3 RID: 1219
		private ToolStripMenuItem m_PrinterInterpreter;

		// Token: 0x040004C4 RID: 1220
		private ToolStripMenuItem _ProccesorInterpreter;

		// Token: 0x040004C5 RID: 1221
		private ToolStrip methodInterpreter;

		// Token: 0x040004C6 RID: 1222
		private ToolStripButton _InstanceInterpreter;

		// Token: 0x040004C7 RID: 1223
		private ToolStripSeparator _RecordInterpreter;

		// Token: 0x040004CF RID: 1231
		private ExporterOrderProducer m_RuleInterpreter;

		// Token: 0x040004D0 RID: 1232
		private FlowLayoutPanel m_IssuerInterpreter;

		// Token: 0x040004D1 RID: 1233
		private Label candidateInterpreter;

		// Token: 0x040004D2 RID: 1234
		private ComboBox messageInterpreter;

		// Token: 0x040004D3 RID: 1235
		private Label collectionInterpreter;

		// Token: 0x040004D4 RID: 1236
		private ComboBox _AttrInterpreter;

		// Token: 0x040004D5 RID: 1237
		private Label _ItemInterpreter;

		// Token: 0x040004D6 RID: 1238
		private ComboBox _StatusInterpreter;

		// Token: 0x040004D7 RID: 1239
		private Label _DicInterpreter;

		// Token: 0x040004D8 RID: 1240
		private ComboBox _RepositoryInterpreter;

		// Token: 0x040004D9 RID: 1241
		private Label _IndexerInterpreter;

		// Token: 0x040004DA RID: 1242
		private ComboBox annotationInterpreter;

		// Token: 0x040004DB RID: 1243
		private Label expressionInterpreter;

		// Token: 0x040004DC RID: 1244
		private ComboBox connectionInterpreter;

		// Token: 0x040004DD RID: 1245
		private Label m_BaseInterpreter;

		// Token: 0x040004DE RID: 1246
		private ComboBox m_ModelInterpreter;

		// Token: 0x040004DF RID: 1247
		private Label classInterpreter;

		// Token: 0x040004E0 RID: 1248
		private ComboBox tagInterpreter;

		// Token: 0x040004E1 RID: 1249
		private PictureBox iteratorInterpreter;

		// Token: 0x040004E2 RID: 1250
		private OpenFileDialog stateInterpreter;

		// Token: 0x040004E3 RID: 1251
		private Label _SchemaInterpreter;

		// Token: 0x040004E4 RID: 1252
		private ComboBox m_MockInterpreter;

		// Token: 0x040004E5 RID: 1253
		private FlowLayoutPanel wrapperInterpreter;

		// Token: 0x040004E6 RID: 1254
		private ToolStripMenuItem _ValueInterpreter;

		// Token: 0x040004E7 RID: 1255
		private ToolStripButton m_ReaderInterpreter;

		// Token: 0x040004E8 RID: 1256
		private FlowLayoutPanel _ProcInterpreter;

		// Token: 0x040004E9 RID: 1257
		private Label tokenContainer;

		// Token: 0x040004EA RID: 1258
		private Label _ServiceContainer;

		// Token: 0x040004EB RID: 1259
		private Label productContainer;

		// Token: 0x040004EC RID: 1260
		private Label _InterpreterContainer;

		// Token: 0x040004ED RID: 1261
		private FlowLayoutPanel containerContainer;

		// Token: 0x040004EE RID: 1262
		private Button _AdapterContainer;

		// Token: 0x040004EF RID: 1263
		private Label resolverContainer;

		// Token: 0x040004F0 RID: 1264
		private Button _ParserContainer;

		// Token: 0x040004F1 RID: 1265
		private ToolStripMenuItem _DispatcherContainer;

		// Token: 0x040004F2 RID: 1266
		private ToolStripMenuItem merchantContainer;

		// Token: 0x040004F3 RID: 1267
		private ToolStripMenuItem _IdentifierContainer;

		// Token: 0x040004F4 RID: 1268
		private ToolStripMenuItem _ParamsContainer;

		// Token: 0x040004F5 RID: 1269
		private FlowLayoutPanel m_AlgoContainer;

		// Token: 0x040004F6 RID: 1270
		private Button _SystemContainer;

		// Token: 0x040004F7 RID: 1271
		private ContextMenuStrip _DatabaseContainer;

		// Token: 0x040004F8 RID: 1272
		private ToolStripMenuItem m_InfoContainer;

		// Token: 0x040004F9 RID: 1273
		private ToolStripMenuItem m_AuthenticationContainer;

		// Token: 0x040004FA RID: 1274
		private ToolStripMenuItem broadcasterContainer;

		// Token: 0x040004FB RID: 1275
		private SaveFileDialog m_FactoryContainer;

		// Token: 0x040004FC RID: 1276
		private ToolStripMenuItem advisorContainer;

		// Token: 0x040004FD RID: 1277
		private ToolStripMenuItem m_GlobalContainer;

		// Token: 0x040004FE RID: 1278
		private ToolStripMenuItem decoratorContainer;

		// Token: 0x040004FF RID: 1279
		private ToolStripMenuItem registryContainer;

		// Token: 0x04000500 RID: 1280
		private ToolStripButton m_MappingContainer;

		// Token: 0x04000501 RID: 1281
		private ToolStripSeparator configurationContainer;

		// Token: 0x04000502 RID: 1282
		private ToolStripMenuItem m_SpecificationContainer;

		// Token: 0x04000503 RID: 1283
		private ToolStripButton _EventContainer;

		// Token: 0x04000504 RID: 1284
		private ToolStripMenuItem _ExporterContainer;

		// Token: 0x04000506 RID: 1286
		private ToolStripMenuItem m_TokenizerContainer;

		// Token: 0x04000507 RID: 1287
		private ToolStripMenuItem objectContainer;

		// Token: 0x04000508 RID: 1288
		private ToolStripSeparator valContainer;

		// Token: 0x04000509 RID: 1289
		private ToolStripButton _ComparatorContainer;

		// Token: 0x0400050A RID: 1290
		private ToolStripMenuItem _ImporterContainer;

		// Token: 0x0400050B RID: 1291
		private ToolStripMenuItem policyContainer;

		// Token: 0x0400050C RID: 1292
		private ToolStripButton m_RulesContainer;

		// Token: 0x0400050D RID: 1293
		private ToolStripSeparator mapperContainer;

		// Token: 0x0400050E RID: 1294
		private ToolStripMenuItem getterContainer;

		// Token: 0x0400050F RID: 1295
		private FlowLayoutPanel _ParameterContainer;

		// Token: 0x04000510 RID: 1296
		private Button m_SingletonContainer;

		// Token: 0x04000511 RID: 1297
		private FlowLayoutPanel m_InterceptorContainer;

		// Token: 0x04000512 RID: 1298
		private Button m_CustomerContainer;

		// Token: 0x04000513 RID: 1299
		private FlowLayoutPanel m_CodeContainer;

		// Token: 0x04000514 RID: 1300
		private Button m_DefinitionContainer;

		// Token: 0x04000515 RID: 1301
		private FlowLayoutPanel clientContainer;

		// Token: 0x04000516 RID: 1302
		private Button serializerContainer;

		// Token: 0x04000517 RID: 1303
		private FlowLayoutPanel m_PredicateContainer;

		// Token: 0x04000518 RID: 1304
		private Button _InitializerContainer;

		// Token: 0x04000519 RID: 1305
		private FlowLayoutPanel _RoleContainer;

		// Token: 0x0400051A RID: 1306
		private Button propertyContainer;

		// Token: 0x0400051B RID: 1307
		private FlowLayoutPanel m_WriterContainer;

		// Token: 0x0400051C RID: 1308
		private Button strategyContainer;

		// Token: 0x0400051D RID: 1309
		private FlowLayoutPanel helperContainer;

		// Token: 0x0400051E RID: 1310
		private Button _RequestContainer;

		// Token: 0x0400051F RID: 1311
		private Button m_ProcessContainer;

		// Token: 0x04000520 RID: 1312
		private ToolStripButton _PrototypeContainer;

		// Token: 0x04000521 RID: 1313
		private ToolStripSeparator callbackContainer;

		// Token: 0x04000522 RID: 1314
		private CheckBox m_ThreadContainer;

		// Token: 0x04000523 RID: 1315
		private ToolTip publisherContainer;

		// Token: 0x04000524 RID: 1316
		private ToolStripMenuItem errorContainer;

		// Token: 0x04000525 RID: 1317
		private ToolStripMenuItem _ReponseContainer;

		// Token: 0x04000526 RID: 1318
		private ToolStripMenuItem accountContainer;

		// Token: 0x04000527 RID: 1319
		private ToolStripMenuItem m_ObserverContainer;

		// Token: 0x04000528 RID: 1320
		private ToolStripMenuItem composerContainer;

		// Token: 0x04000529 RID: 1321
		private ToolStripSplitButton m_ManagerContainer;

		// Token: 0x0400052A RID: 1322
		private ToolStripSplitButton m_WatcherContainer;

		// Token: 0x0400052B RID: 1323
		private ToolStripMenuItem _TestsContainer;

		// Token: 0x0400052C RID: 1324
		private ToolStripSplitButton _InvocationContainer;

		// Token: 0x0400052D RID: 1325
		private ToolStripMenuItem m_UtilsContainer;

		// Token: 0x0400052E RID: 1326
		private ToolStripSeparator templateContainer;

		// Token: 0x0400052F RID: 1327
		private ToolStripButton m_FacadeContainer;

		// Token: 0x04000530 RID: 1328
		private ToolStripMenuItem _TaskContainer;

		// Token: 0x04000531 RID: 1329
		private ToolStripButton workerContainer;

		// Token: 0x04000532 RID: 1330
		private ToolStripMenuItem m_FieldContainer;

		// Token: 0x04000533 RID: 1331
		private ToolStripButton contextContainer;

		// Token: 0x04000534 RID: 1332
		private ToolStripSeparator _ServerContainer;

		// Token: 0x04000535 RID: 1333
		private ContextMenuStrip poolContainer;

		// Token: 0x04000536 RID: 1334
		private ToolStripMenuItem m_ConfigContainer;

		// Token: 0x04000537 RID: 1335
		private ContextMenuStrip _SetterContainer;

		// Token: 0x04000538 RID: 1336
		private ToolStripMenuItem m_BridgeContainer;

		// Token: 0x04000539 RID: 1337
		private ToolStripMenuItem m_ProducerContainer;

		// Token: 0x0400053A RID: 1338
		private ToolStripSeparator m_StructContainer;

		// Token: 0x0400053B RID: 1339
		private ToolStripMenuItem _ListenerContainer;

		// Token: 0x0400053C RID: 1340
		private ToolStripMenuItem m_RefContainer;

		// Token: 0x0400053D RID: 1341
		private ToolStripMenuItem _VisitorContainer;

		// Token: 0x0400053E RID: 1342
		private ToolStripMenuItem m_FilterContainer;

		// Token: 0x0400053F RID: 1343
		private ToolStripMenuItem m_StubContainer;

		// Token: 0x0400054A RID: 1354
		private Timer proxyContainer;

		// Token: 0x04000551 RID: 1361
		private ToolStripMenuItem pageContainer;

		// Token: 0x04000552 RID: 1362
		private StatusStrip _CreatorContainer;

		// Token: 0x04000553 RID: 1363
		private ToolStripStatusLabel consumerContainer;

		// Token: 0x04000554 RID: 1364
		private ToolStripStatusLabel paramContainer;

		// Token: 0x04000555 RID: 1365
		private ToolStripSeparator attributeContainer;

		// Token: 0x04000556 RID: 1366
		private Tests queueContainer;

		// Token: 0x04000557 RID: 1367
		private ToolStripMenuItem m_RegContainer;

		// Token: 0x04000558 RID: 1368
		private ToolStripMenuItem descriptorContainer;

		// Token: 0x04000559 RID: 1369
		private ToolStripMenuItem _ExceptionContainer;

		// Token: 0x0400055A RID: 1370
		private ToolStripMenuItem printerContainer;

		// Token: 0x0400055B RID: 1371
		private ToolStripMenuItem _ProccesorContainer;

		// Token: 0x0400055C RID: 1372
		private ToolStripMenuItem methodContainer;

		// Token: 0x0400055D RID: 1373
		private ToolStripMenuItem _InstanceContainer;

		// Token: 0x0400055E RID: 1374
		private ToolStripMenuItem _RecordContainer;

		// Token: 0x0400055F RID: 1375
		private ToolStripMenuItem _RuleContainer;

		// Token: 0x04000560 RID: 1376
		private ToolStripMenuItem _IssuerContainer;

		// Token: 0x04000561 RID: 1377
		private ToolStripMenuItem m_CandidateContainer;

		// Token: 0x04000562 RID: 1378
		private ToolStripMenuItem m_MessageContainer;

		// Token: 0x04000563 RID: 1379
		private ToolStripMenuItem collectionContainer;

		// Token: 0x04000564 RID: 1380
		private ToolStripMenuItem _AttrContainer;

		// Token: 0x04000565 RID: 1381
		private ToolStripSeparator m_ItemContainer;

		// Token: 0x04000566 RID: 1382
		private ToolStripSplitButton statusContainer;

		// Token: 0x04000567 RID: 1383
		private ToolStripMenuItem dicContainer;

		// Token: 0x04000568 RID: 1384
		private ToolStripMenuItem m_RepositoryContainer;

		// Token: 0x04000569 RID: 1385
		private ToolStripMenuItem m_IndexerContainer;

		// Token: 0x0400056A RID: 1386
		private ToolStripMenuItem _AnnotationContainer;

		// Token: 0x0400056B RID: 1387
		private ToolStripMenuItem m_ExpressionContainer;

		// Token: 0x0400056C RID: 1388
		private ToolStripMenuItem connectionContainer;

		// Token: 0x0400056D RID: 1389
		private ToolStripButton baseContainer;

		// Token: 0x0400056E RID: 1390
		private ToolStripMenuItem m_ModelContainer;

		// Token: 0x0400056F RID: 1391
		private ToolStripButton _ClassContainer;

		// Token: 0x04000570 RID: 1392
		private ToolStripButton m_TagContainer;

		// Token: 0x04000571 RID: 1393
		private Timer iteratorContainer;

		// Token: 0x04000572 RID: 1394
		private Panel stateContainer;

		// Token: 0x04000573 RID: 1395
		private ToolStripButton _SchemaContainer;

		// Token: 0x04000574 RID: 1396
		private ToolStripMenuItem _MockContainer;

		// Token: 0x04000575 RID: 1397
		private ToolStripMenuItem wrapperContainer;

		// Token: 0x04000577 RID: 1399
		private ToolStripMenuItem m_ValueContainer;

		// Token: 0x04000578 RID: 1400
		private ToolStripButton m_ReaderContainer;

		// Token: 0x0400057C RID: 1404
		private ToolStripMenuItem procContainer;

		// Token: 0x0400057D RID: 1405
		private ToolStripMenuItem m_TokenAdapter;

		// Token: 0x0400057E RID: 1406
		private ToolStripButton serviceAdapter;

		// Token: 0x0400057F RID: 1407
		private FlowLayoutPanel _ProductAdapter;

		// Token: 0x04000580 RID: 1408
		private FlowLayoutPanel interpreterAdapter;

		// Token: 0x04000581 RID: 1409
		private Label _ContainerAdapter;

		// Token: 0x04000583 RID: 1411
		private FlowLayoutPanel m_AdapterAdapter;

		// Token: 0x04000584 RID: 1412
		private ComboBox m_ResolverAdapter;

		// Token: 0x04000585 RID: 1413
		private Button m_ParserAdapter;

		// Token: 0x04000586 RID: 1414
		private FlowLayoutPanel dispatcherAdapter;

		// Token: 0x04000587 RID: 1415
		private Label _MerchantAdapter;

		// Token: 0x04000588 RID: 1416
		private FlowLayoutPanel identifierAdapter;

		// Token: 0x04000589 RID: 1417
		private ComboBox _ParamsAdapter;

		// Token: 0x0400058A RID: 1418
		private Button algoAdapter;

		// Token: 0x0400058B RID: 1419
		private Label m_SystemAdapter;

		// Token: 0x0400058C RID: 1420
		private FlowLayoutPanel databaseAdapter;

		// Token: 0x0400058D RID: 1421
		private ComboBox _InfoAdapter;

		// Token: 0x0400058E RID: 1422
		private Button m_AuthenticationAdapter;

		// Token: 0x0400058F RID: 1423
		private StatusStrip _BroadcasterAdapter;

		// Token: 0x04000590 RID: 1424
		private ToolStripStatusLabel factoryAdapter;

		// Token: 0x04000591 RID: 1425
		private ToolStripTextBox m_AdvisorAdapter;

		// Token: 0x04000592 RID: 1426
		private ToolStripDropDownButton globalAdapter;

		// Token: 0x04000598 RID: 1432
		private Timer decoratorAdapter;

		// Token: 0x0400059B RID: 1435
		private ToolStripMenuItem _RegistryAdapter;

		// Token: 0x0400059C RID: 1436
		private Timer _MappingAdapter;

		// Token: 0x0400059D RID: 1437
		private Timer configurationAdapter;

		// Token: 0x0400059E RID: 1438
		private ToolStripDropDownButton specificationAdapter;

		// Token: 0x040005A1 RID: 1441
		private ToolStripMenuItem m_EventAdapter;

		// Token: 0x040005A2 RID: 1442
		private ToolStripMenuItem _ExporterAdapter;

		// Token: 0x040005A4 RID: 1444
		private ToolStripMenuItem m_TokenizerAdapter;

		// Token: 0x040005A5 RID: 1445
		private ToolStripMenuItem _ObjectAdapter;

		// Token: 0x040005A6 RID: 1446
		private ToolStripMenuItem valAdapter;

		// Token: 0x040005A7 RID: 1447
		private ToolStripDropDownButton _ComparatorAdapter;

		// Token: 0x040005A8 RID: 1448
		private ToolStripMenuItem m_ImporterAdapter;

		// Token: 0x040005A9 RID: 1449
		private ToolStripMenuItem _PolicyAdapter;

		// Token: 0x040005AA RID: 1450
		private ToolStripMenuItem _RulesAdapter;

		// Token: 0x040005AB RID: 1451
		private ToolStripMenuItem mapperAdapter;

		// Token: 0x040005AC RID: 1452
		private ToolStripMenuItem _GetterAdapter;

		// Token: 0x040005AD RID: 1453
		private ToolStripMenuItem m_ParameterAdapter;

		// Token: 0x040005AE RID: 1454
		private ToolStripMenuItem singletonAdapter;

		// Token: 0x040005AF RID: 1455
		private ToolStripMenuItem m_InterceptorAdapter;

		// Token: 0x040005B0 RID: 1456
		private ToolStripMenuItem m_CustomerAdapter;

		// Token: 0x040005B1 RID: 1457
		private NotifyIcon _CodeAdapter;

		// Token: 0x040005B2 RID: 1458
		private ContextMenuStrip m_DefinitionAdapter;

		// Token: 0x040005B3 RID: 1459
		private ToolStripMenuItem m_ClientAdapter;

		// Token: 0x040005B4 RID: 1460
		private ToolStripMenuItem _SerializerAdapter;

		/// <summary>
		/// Sets the shared string that ListMerchant returns. Because it is static, the value is
		/// shared by every instance of the window.
		/// </summary>
		private static void RunMerchant(string setup)
		{
			ComposerProductStruct.m_PublisherInterpreter = setup;
		}

		public static string ListMerchant()
		{
			return ComposerProductStruct.m_PublisherInterpreter;
		}

		/// <summary>
		/// Returns the shared column header list. This may be null when PrepareRef returned false
		/// during static initialisation.
		/// </summary>
		private static List<DecoratorAlgoMap.ColumnHeaderInfo> ChangeMerchant()
		{
			return ComposerProductStruct._ErrorInterpreter;
		}

		private ImageList ConnectMerchant()
		{
			return this.m_AccountInterpreter;
		}

		private Dictionary<string, ComboBox> CustomizeMerchant()
		{
			return this.m_ObserverInterpreter;
		}

		/// <summary>
		/// Label-and-handler pairs looked up by string key. The field is readonly but is not set
		/// where it is declared, so its value depends on the constructor.
		/// </summary>
		private Dictionary<string, ValueTuple<Label, EventHandler>> CalcMerchant
		{
			get
			{
				return this.m_ComposerInterpreter;
			}
		}

		/// <summary>
		/// Per-key pair of a name-to-int map and an ordered list of (name, flag) entries. The
		/// dictionary is created with the instance and is never replaced, only changed in place.
		/// </summary>
		private Dictionary<string, ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>>> CheckMerchant()
		{
			return this.managerInterpreter;
		}

		/// <summary>
		/// Returns the live list, not a copy. Callers that change it change the window's state
		/// directly.
		/// </summary>
		private List<ValueTuple<ListViewItem, bool>> CloneMerchant
		{
			get
			{
				return this.watcherInterpreter;
			}
		}

		private string[] InvokeMerchant()
		{
			return this._TestsInterpreter;
		}

		private string RateMerchant()
		{
			return this.invocationInterpreter;
		}

		private void ViewMerchant(string last)
		{
			this.invocationInterpreter = last;
		}

		private void PrintMerchant(Button[] instance)
		{
			this._UtilsInterpreter = instance;
		}

		private Button[] ForgotMerchant()
		{
			return this._UtilsInterpreter;
		}

		private void RevertMerchant(ListViewFileSetting last)
		{
			this.templateInterpreter = last;
		}

		private ListViewFileSetting ResolveMerchant()
		{
			return this.templateInterpreter;
		}

		/// <summary>
		/// Returns the CreatorProduct that Interceptor.Bootstrapper created when this instance was
		/// constructed. Each window instance gets its own.
		/// </summary>
		private CreatorProduct DestroyList()
		{
			return this._ContextInterpreter;
		}

		private string[] PublishList()
		{
			return this._ConfigInterpreter;
		}

		/// <summary>
		/// Runs once, before the first use of the type. If anything in here throws, every later use
		/// of ComposerProductStruct throws TypeInitializationException. The order matters: the
		/// extension map is built before the saved extension list is upgraded and passed on.
		/// </summary>
		static ComposerProductStruct()
		{
			// ForgotRef runs first in the static constructor, before PrepareRef is checked and
			// before any settings are read, so any state PrepareRef relies on is set up by this
			// point.
			ComposerProductStruct.ForgotRef();
			// The column header list is only filled when PrepareRef returns true. Otherwise
			// _ErrorInterpreter stays null, and ChangeMerchant returns that null to its callers.
			if (ComposerProductStruct.PrepareRef())
			{
				ComposerProductStruct._ErrorInterpreter = DecoratorAlgoMap.ResetResolver();
			}
			// Maps a lower-case file extension, with its leading dot, to a format name. Several
			// extensions can share one format, such as .aif, .aifc and .aiff for AIFF, or .mp4 and
			// .m4a for MP4. The dictionary uses the default ordinal comparer, so lookups must pass
			// the extension in lower case. Adding a duplicate key here would throw while the type
			// is being initialised.
			ComposerProductStruct.m_SetterInterpreter = new Dictionary<string, string>
			{
				{ ".aac", "AAC" },
				{ ".aiff", "AIFF" },
				{ ".aif", "AIFF" },
				{ ".aifc", "AIFF" },
				{ ".ape", "APE" },
				{ ".dff", "DFF" },
				{ ".dsf", "DSF" },
				{ ".flac", "FLAC" },
				{ ".mpc", "MPC" },
				{ ".mp3", "MPEG" },
				{ ".mp4", "MP4" },
				{ ".m4a", "MP4" },
				{ ".ogg", "OGG" },
				{ ".opus", "OPUS" },
				{ ".tak", "TAK" },
				{ ".wav", "WAV" },
				{ ".wma", "ASF" },
				{ ".wv", "WAVPACK" }
			};
			// Saved extension lists from settings whose LastVersionCode is below 12 predate AAC
			// and TAK support, so both are merged in here. Newer settings are left as the user
			// saved them, which means a user who later removes .aac or .tak keeps that choice.
			if (Settings.Default.LastVersionCode < 12)
			{
				// RemoveEmptyEntries drops the empty piece left by the trailing ';' that this
				// block itself writes, so a list that has already been upgraded splits back into
				// real extensions only.
				List<string> extensions = Settings.Default.RestrictFileExts.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
				// Contains is an ordinal, case-sensitive match, so a saved ".AAC" would not count
				// and ".aac" would be added next to it.
				if (!extensions.Contains(".aac"))
				{
					extensions.Add(".aac");
				}
				if (!extensions.Contains(".tak"))
				{
					extensions.Add(".tak");
				}
				// Sorting before the empty entry is added keeps that entry last, so the join below
				// ends the string with ';'. For example, ".flac;.mp3" becomes
				// ".aac;.flac;.mp3;.tak;".
				extensions.Sort();
				// The empty string makes Join end the stored list with ';'. Every reader of
				// RestrictFileExts shown here splits with RemoveEmptyEntries, so the trailing
				// separator never turns into an empty extension.
				extensions.Add("");
				Settings.Default.RestrictFileExts = string.Join(";", extensions);
			}
			// Each saved extension is passed to HandleRestrictedExtension. This runs after the
			// upgrade above, so the added .aac and .tak entries are included. It reads the setting
			// value in memory, because nothing in this constructor saves the upgraded settings.
			PageSystemConsumer.InsertResolver<string>(Settings.Default.RestrictFileExts.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries), new Action<string>(ComposerProductStruct.HandleRestrictedExtension));
			// Raises the thread-pool minimum to 20 worker threads and 20 completion-port threads.
			// Below that minimum the pool creates threads on demand without delay, so bursts of
			// background work start right away instead of waiting for the pool to add threads
			// slowly. SetMinThreads returns false and changes nothing if a value is above the
			// current maximum.
			ThreadPool.SetMinThreads(20, 20);
			// Turns on TLS 1.2 for outgoing web requests made through ServicePointManager-based
			// clients. This runs last in the static constructor, so it is in place before any
			// instance of the window exists.
			ComposerProductStruct.GetRef(SecurityProtocolType.Tls12);
		}
	}
}
