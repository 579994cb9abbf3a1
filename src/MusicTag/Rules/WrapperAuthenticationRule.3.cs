/*
 * Filters the form's file list by search text, shows the tags and cover art of the current
 * selection, steps through cover pictures, and opens the cover-type and web search dialogs.
 * InstantiateStatus keeps every row in InterruptSerializer as an (item, hidden) pair. It rebuilds
 * m_ModelItem from the rows that are not hidden, with the selection handler detached and sorting
 * suspended while it works. PublishStatus sets definitionMock for one valid file or _ErrorMock for
 * a multiple selection. ConnectStatus then reads the picture list through VerifyStatus and shows
 * the entry at index candidateMock, which LoginStatus and SelectStatus move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using MusicTag.Instances;
using MusicTag.Records;
using MusicTag.Polices;
using MusicTag.Descriptors;

using MusicTagWinApp.Common;
using MusicTagWinApp.Web;
using MusicTagWinApp.Resolver;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Writers;
using MusicTagWinApp.Identifiers;

namespace MusicTag.Rules {
	/// <summary>
	/// 标签编辑窗口
	/// </summary>
	internal partial class WrapperAuthenticationRule : Form {
		/// <summary>
		/// 重新启动延迟计时器
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateStatus() {
			// Start alone does not reset an enabled Forms timer, so an already running timer is
			// first passed to PatchError and then started again.
			if (m_ValItem.Enabled) {
				PatchError(m_ValItem);
			}
			m_ValItem.Start();
		}
		/// <summary>
		/// 根据搜索文本筛选文件列表
		/// </summary>
		/// <param name="updateinfo">为真时忽略空的搜索文本</param>
		/// <param name="tokenopen">是否在筛选期间暂停列表的更新与排序</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InstantiateStatus(bool updateinfo, bool tokenopen) {
			SystemAuthentication workermock = new SystemAuthentication();
			workermock._ParamsAuthentication = this;
			// Stopping the delay timer keeps a pending delayed run from filtering a second time
			// after this direct call.
			m_ValItem.Stop();
			workermock.messageAuthentication = _ValueItem.Text.Trim();
			// When updateinfo is true only empty text is skipped. Otherwise the run is skipped
			// when the text equals what IncludeSerializer returns.
			if (updateinfo) {
				if (!workermock.messageAuthentication.Any()) {
					return;
				}
			}
			else if (workermock.messageAuthentication == IncludeSerializer()) {
				return;
			}
			// Each combo box goes through aj.ResolveParam here and through aj.CountParam at the
			// end, so the two calls bracket the whole filtering pass.
			PoolResolverPolicy.SelectMethod<ComboBox>(MoveSerializer().Values, new Action<ComboBox>((cb) => {
				aj.ResolveParam(cb);
			}));
			IComparer comparermock = null;
			// When tokenopen is true, drawing is suspended and the sorter is saved and removed so
			// added rows are not sorted one by one. EndUpdate and CountError restore both near the
			// end.
			if (tokenopen) {
				m_ModelItem.BeginUpdate();
				comparermock = (IComparer)LoginError(m_ModelItem);
				m_ModelItem.ListViewItemSorter = null;
			}
			// LogoutStatus is detached so that changing Items does not fire it for every row.
			// DisableError attaches it again after the rebuild.
			m_ModelItem.ItemSelectionChanged -= new ListViewItemSelectionChangedEventHandler(LogoutStatus);
			// AwakeError runs per field key before the pass and ResolveError runs per key after
			// it, with the same arguments.
			foreach (var _SelectorAuthentication in AwakeSerializer) {
				AwakeError(MoveSerializer()[_SelectorAuthentication.Key], _SelectorAuthentication.Value.Item2);
			}
			PoolResolverPolicy.SelectMethod<KeyValuePair<string, ComboBox>>(MoveSerializer(), new Action<KeyValuePair<string, ComboBox>>(workermock.ConnectWorker));
			// Empty text shows everything. Hidden rows are appended without clearing the list, so
			// rows already shown keep their place. For example, [(a,hidden),(b,shown and
			// selected)] appends a, clears its flag and runs LoginWorker for b.
			if (!workermock.messageAuthentication.Any()) {
				m_ModelItem.Items.AddRange(
					(from l in InterruptSerializer
					 where l.Item2
					 select l.Item1).ToArray());
				for (int funcmock = 0; funcmock < InterruptSerializer.Count; funcmock++) {
					MapperMockID validatormock = new MapperMockID();
					validatormock.exporterAuthentication = workermock;
					var entry = InterruptSerializer[funcmock];
					validatormock._TaskAuthentication = entry.Item1;
					if (entry.Item2) {
						InterruptSerializer[funcmock] = (validatormock._TaskAuthentication, false);
					}
					else if (validatormock._TaskAuthentication.Selected) {
						PoolResolverPolicy.SelectMethod<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(GetSerializer(), new Action<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(validatormock.LoginWorker));
					}
				}
			}
			else {
				// The tag "any" searches every field type from ConcatSerializer. Any other tag
				// searches only the field it names.
				string[] fieldtypes;
				if ((_RegistryItem.Tag as string) == "any") {
					fieldtypes = ConcatSerializer();
				}
				else {
					fieldtypes = new string[] { _RegistryItem.Tag as string };
				}
				// This query is lazy, so FindIndex runs again for each row that the Any call below
				// tests.
				IEnumerable<int> _RParamsMap = fieldtypes.Select((ft) => {
					IndexerMockID finder = new IndexerMockID();
					finder.m_HelperAuthentication = ft;
					return CalcSerializer().FindIndex(finder.SelectWorker);
				});
				for (int remote = 0; remote < FindError(InterruptSerializer); remote++) {
					ManagerSerializerObject matcher = new ManagerSerializerObject();
					matcher.m_IssuerAuthentication = workermock;
					var entry = InterruptSerializer[remote];
					matcher.m_TokenAuthentication = entry.Item1;
					bool hidden = entry.Item2;
					// A matching row is unhidden, and if it is selected ManageWorker runs over
					// GetSerializer's entries. A row that does not match is hidden and deselected.
					if (_RParamsMap.Any(new Func<int, bool>(matcher.RemoveWorker))) {
						if (hidden) {
							InterruptSerializer[remote] = (matcher.m_TokenAuthentication, false);
						}
						if (matcher.m_TokenAuthentication.Selected) {
							PoolResolverPolicy.SelectMethod<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(GetSerializer(), new Action<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(matcher.ManageWorker));
						}
					}
					else {
						if (!hidden) {
							InterruptSerializer[remote] = (matcher.m_TokenAuthentication, true);
						}
						if (matcher.m_TokenAuthentication.Selected) {
							matcher.m_TokenAuthentication.Selected = false;
						}
					}
				}
				// Clearing and adding again from InterruptSerializer brings the shown rows back in
				// their stored order, not the order they had in the view.
				m_ModelItem.Items.Clear();
				m_ModelItem.Items.AddRange(
					(from l in InterruptSerializer
					 where !l.Item2
					 select l.Item1).ToArray());
			}
			FillSerializer(workermock.messageAuthentication);
			DisableError(m_ModelItem, new ListViewItemSelectionChangedEventHandler(LogoutStatus));
			foreach (var _SelectorAuthentication in AwakeSerializer) {
				ResolveError(MoveSerializer()[_SelectorAuthentication.Key], _SelectorAuthentication.Value.Item2);
			}
			DisableStatus(false);
			// Only exactly one selected row is shown through LogoutStatus. Any other count goes to
			// VisitStatus.
			if (WriteError(m_ModelItem.SelectedItems) != 1) {
				VisitStatus();
			}
			else {
				LogoutStatus(null, null);
			}
			CustomizeStatus();
			if (tokenopen) {
				m_ModelItem.EndUpdate();
				CountError(m_ModelItem, comparermock);
			}
			PoolResolverPolicy.SelectMethod<ComboBox>(MoveSerializer().Values, new Action<ComboBox>((cb) => {
				aj.CountParam(cb);
			}));
		}
		/// <summary>
		/// 搜索条件变化时重新筛选文件列表
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FlushStatus(object sender, EventArgs e) {
			InstantiateStatus(false, true);
		}
		/// <summary>
		/// 设置等待状态
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableStatus(bool isspec) {
			SetError(interceptorItem, isspec);
			// LogoutError is applied only when SetError has left the timer disabled.
			if (!interceptorItem.Enabled) {
				LogoutError(interceptorItem);
			}
		}
		/// <summary>
		/// 解析准备完毕
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DestroyStatus(object sender, EventArgs e) {
			// A Tag that is not a bool, including null, is passed on as false.
			OrderStatus(interceptorItem.Tag is bool o && o);
			interceptorItem.Stop();
		}
		/// <summary>
		/// 显示选中文件的标签信息
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PublishStatus(InterpreterConsumerWriter instance) {
			AuthenticationStatusDescriptor methods2 = new AuthenticationStatusDescriptor();
			methods2._WrapperAuthentication = this;
			methods2.m_GlobalAuthentication = instance;
			_ErrorMock = null;
			// A file that is not null and passes AwakeThread becomes the single edited file, and
			// the picture index starts at 0.
			if (methods2.m_GlobalAuthentication != null && methods2.m_GlobalAuthentication.AwakeThread()) {
				definitionMock = methods2.m_GlobalAuthentication;
				PoolResolverPolicy.SelectMethod<KeyValuePair<string, ComboBox>>(MoveSerializer(), new Action<KeyValuePair<string, ComboBox>>(methods2.RestartWorker));
				candidateMock = 0;
				ConnectStatus();
			}
			else {
				definitionMock = null;
				candidateMock = 0;
				// With several rows selected, _ErrorMock becomes an empty list. ConnectStatus then
				// finds index 0 out of range, clears the cover and shows "<keep>" as the type.
				if (m_ModelItem.SelectedItems.Count > 1) {
					PoolResolverPolicy.SelectMethod<KeyValuePair<string, ComboBox>>(MoveSerializer(), new Action<KeyValuePair<string, ComboBox>>(methods2.QueryWorker));
					_ErrorMock = new List<InterpreterConsumerWriter.TemplatePublisherMapper>();
					ConnectStatus();
				}
				else {
					// With no valid file and at most one row selected, the fields are reset
					// through NewWorker and the cover box is cleared.
					PoolResolverPolicy.SelectMethod<KeyValuePair<string, ComboBox>>(MoveSerializer(), new Action<KeyValuePair<string, ComboBox>>(methods2.NewWorker));
					AddStatus();
				}
			}
		}
		/// <summary>
		/// 重置下拉框的候选项
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CloneStatus(ComboBox param) {
			// The items are reset to the two placeholders only when ForgotError reports more than
			// two.
			if (ForgotError(param).Count > 2) {
				ComboBox.ObjectCollection objcol = param.Items;
				InitError(objcol);
				objcol.Add("<keep>");
				objcol.Add("<blank>");
			}
		}
		/// <summary>
		/// 清除封面数据框的信息
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddStatus() {
			// The placeholder and the cleared labels are applied once, guarded by CenterImage
			// mode. ConnectStatus switches the box to Zoom when it shows a real picture.
			if (m_InterceptorMock.SizeMode != PictureBoxSizeMode.CenterImage) {
				m_InterceptorMock.Image = (Image)DispatcherStatusDescriptor.PatchPublisher("no_cover",
					new Size(DispatcherStatusDescriptor.PopPublisher(96f, false), DispatcherStatusDescriptor.PopPublisher(96f, false)));
				m_InterceptorMock.SizeMode = PictureBoxSizeMode.CenterImage;
				tagMock.Text = printerMock.Text = _CallbackMock.Text = "";
				m_SchemaMock.Visible = false;
			}
			if (policyMock.Text != "") {
				policyMock.Text = "";
			}
		}
		/// <summary>
		/// 获取当前的封面数据列表
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<InterpreterConsumerWriter.TemplatePublisherMapper> VerifyStatus() {
			// With a single file, the "allpicturedata" entry is cast with as, so any value of
			// another type yields null.
			return definitionMock == null ? _ErrorMock :
				(definitionMock["allpicturedata"] as List<InterpreterConsumerWriter.TemplatePublisherMapper>);
		}
		/// <summary>
		/// 加载新的封面数据
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConnectStatus() {
			List<InterpreterConsumerWriter.TemplatePublisherMapper> __pics = VerifyStatus();
			if (__pics == null) {
				AddStatus();
				return;
			}
			// The navigator appears only for two or more pictures. At index 1 of 3 it shows "2/3"
			// and enables both buttons.
			m_SchemaMock.Visible = __pics.Count > 1;
			if (m_SchemaMock.Visible) {
				paramsMock.Text = (candidateMock + 1) + "/" + __pics.Count;
				m_SystemMock.Enabled = candidateMock > 0;
				messageMock.Enabled = candidateMock < __pics.Count - 1;
			}
			// An index outside the list clears the cover. "<keep>" is written only in
			// multi-selection mode, where _ErrorMock is set.
			if (candidateMock < 0 || candidateMock >= __pics.Count) {
				AddStatus();
				if (_ErrorMock != null) {
					UpdateSpecification(policyMock, "<keep>");
				}
				return;
			}
			InterpreterConsumerWriter.TemplatePublisherMapper __pic = __pics[candidateMock];
			Image __image = InterpreterConsumerWriter.FillThread(__pic);
			// If the picture cannot be turned into an Image, the previous display stays as it is.
			if (__image == null) {
				return;
			}
			m_InterceptorMock.Image = __image;
			m_InterceptorMock.SizeMode = PictureBoxSizeMode.Zoom;
			policyMock.Text = __pic.configurationAttribute;
			tagMock.Text = __image.Width + "x" + __image.Height;
			// The size label is derived from the byte length of the picture data.
			printerMock.Text = DispatcherStatusDescriptor.IncludeAttribute(__pic._DecoratorAttribute.Length);
			UpdateSpecification(_CallbackMock, __pic._ParserAttribute);
		}
		/// <summary>
		/// 重新加载上一个封面
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoginStatus(object sender, EventArgs e) {
			// No list check is needed here, because ConnectStatus handles a null list and an index
			// out of range.
			if (candidateMock > 0) {
				candidateMock--;
				ConnectStatus();
			}
		}
		/// <summary>
		/// 重新加载下一个封面
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SelectStatus(object sender, EventArgs e) {
			List<InterpreterConsumerWriter.TemplatePublisherMapper> __pics = VerifyStatus();
			if (__pics == null) {
				return;
			}
			if (candidateMock < __pics.Count - 1) {
				candidateMock++;
				ConnectStatus();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveStatus(object sender, EventArgs e) {
			// Each of these three handlers passes a fixed language code to PopStatus.
			PopStatus("en");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ManageStatus(object sender, EventArgs e) {
			PopStatus("zh-CHS");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestartStatus(object sender, EventArgs e) {
			PopStatus("zh-CHT");
		}
		/// <summary>
		/// 获取当前编辑中的标签信息
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private InitializerCodeContainer QueryStatus() {
			// QueryStatus copies the current text of the title, artist, album and comment boxes
			// together with definitionMock.
			return new InitializerCodeContainer(definitionMock, MoveSerializer()["title"].Text, MoveSerializer()["artist"].Text, MoveSerializer()["album"].Text, MoveSerializer()["comment"].Text);
		}
		/// <summary>
		/// 通过对话框编辑封面类型文本，需要时执行插入
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NewStatus(object sender, EventArgs e) {
			// Cover-type editing works only for a single edited file.
			if (definitionMock == null) {
				return;
			}
			ParamsAttr paramsAttr = new ParamsAttr();
			paramsAttr.CustomizeCode(QueryStatus());
			paramsAttr.FlushCode(stubMock.Text);
			if (paramsAttr.ShowDialog() != DialogResult.OK) {
				return;
			}
			stubMock.Text = paramsAttr.InstantiateCode();
			// When DestroyCode returns true after the text is set, the click on _WriterMock is
			// simulated.
			if (paramsAttr.DestroyCode()) {
				_WriterMock.PerformClick();
			}
		}
		/// <summary>
		/// 打开网络搜索对话框并应用所选结果
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountStatus(SOURCE? last) {
			CodeMock codeMock = new CodeMock();
			codeMock.ExcludeStatus(QueryStatus());
			codeMock.ReadStatus(last);
			if (codeMock.ShowDialog() == DialogResult.OK) {
				WriterPropertyRecord result = codeMock.ReflectStatus();
				// A result with DisableProperty set is applied through EnableStatus inside an
				// AttributeCode run, which ValidateAuthentication ends. Otherwise only the
				// cover-type text is updated.
				if (result.DisableProperty() != null) {
					AttributeCode code = new AttributeCode(StartSerializer());
					code.CloneAuthentication(MusicTagWinApp.Properties.Resources.InvokePrototype());
					EnableStatus(result, code);
					code.ValidateAuthentication();
					return;
				}
				stubMock.Text = result.RemoveProperty();
			}
		}
	}
}
