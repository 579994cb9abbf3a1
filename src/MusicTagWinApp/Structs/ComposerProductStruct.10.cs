/*
 * Runs the main window's lifetime and its direct user interaction. When the form is first shown it
 * either closes at once after a message, or restores list settings from a binary settings file and
 * then loads files; on closing it shuts windows owned by other threads of this process and, unless
 * startup closed the form early, starts a save through a producer it does not wait for. Label-edit
 * handlers rename the file behind a list item on disk and update every copy of its path. Other
 * handlers manage layout, debounce timers and the tray icon, and accept file lists that other
 * instances send with WM_COPYDATA. The flags m_PoolInterpreter, serverInterpreter and
 * _FilterInterpreter carry state between these handlers.
 */
using MusicTag;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Producers;
using MusicTagWinApp.Common;
using MusicTagWinApp.Configurations;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Watchers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

namespace MusicTagWinApp.Structs {
    /// <summary>
    /// 主窗口
    /// </summary>
    partial class ComposerProductStruct : Form {
        /// <summary>
        /// Disposes of the resources (other than memory) used by the <see cref="T:System.Windows.Forms.Form" />.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Releases only m_StubInterpreter here, and only on the managed path; the base
                // class then disposes the form's components.
                m_StubInterpreter?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 主窗口打开时
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e) {
            string macroAlgo;
            base.OnShown(e);

            _CodeAdapter.Visible = Settings.Default.AlwaysShowIconInNofiArea;
            // Splitter moves restart configurationAdapter only after this flag is set, so moves
            // made during layout before the first show are ignored.
            serverInterpreter = true;

            if (UpdateTask(m_IssuerInterpreter) < stateContainer.Location.Y + stateContainer.Height)
                VerifyParser();

            wrapperContainer.Enabled = false;
            Role.ManageService(true, RestartMerchant);
            // A non-null string here aborts startup: the flag makes OnClosing skip saving, the
            // message is built from the string, and the form closes before any settings are read.
            if (null != (macroAlgo = ServerProduct.IncludeAdapter())) {
                m_PoolInterpreter = true;
                RuleResolver.MapAlgo(string.Format(Resources.CollectGlobal(), macroAlgo));
                Close();
                return;
            }

            if (File.Exists(AppSettingData.AppSettingDataPath)) {
                RulesProduct mappingProducer = null;
                try {
                    using (FileStream fs = new FileStream(AppSettingData.AppSettingDataPath, FileMode.Open)) {
                        // If the cast yields null, the next line throws and the catch below
                        // handles it like a read failure.
                        var mapping = NewTask(new BinaryFormatter(), fs) as AppSettingData;

                        RevertMerchant(mapping.ListViewFileSetting);
                        ResolveMerchant().ResetListSet();

                        // Settings are restored either way; with nothing from PublishList, the
                        // restored list is checked for missing files and loaded through a
                        // RulesProduct, otherwise DefineParser(null) takes over.
                        if (!PublishList().Any()) {
                            EnableMerchant();
                            mappingProducer = new RulesProduct(DestroyList());

                            InvokeParser(mappingProducer);
                            mappingProducer.ValidateContainer();
                        } else
                            DefineParser(null);
                    }
                } catch (Exception ex) {
                    Console.WriteLine("open appsettingdatapath fail " + ex.Message);
                    // Only a producer that was already created is restarted; a failure during
                    // opening or deserializing leaves it null.
                    mappingProducer?.RestartContainer();
                }
            } else {
                if (PublishList().Any())
                    DefineParser(null);
            }
        }

        /// <summary>
        /// 主窗口关闭时
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e) {
            TokenizerOrderProducer KernelProducer;
            base.OnClosing(e);

            // Windows on other threads are closed first, before state is gathered for saving.
            StopMerchant();
            // Skipped when OnShown closed the form early, so an aborted start saves nothing.
            if (!m_PoolInterpreter) {
                KernelProducer = new TokenizerOrderProducer(DestroyList());
                KernelProducer.SetIdentifier((String)ReadTask());
                KernelProducer.MoveIdentifier(true);
                InitMerchant(KernelProducer);
                VerifyTask(KernelProducer);
            }
        }

        /// <summary>
        /// 等待窗口关闭
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private async void InitMerchant(TokenizerOrderProducer value) {
            // Being async void, this returns to OnClosing at the first incomplete await, so
            // closing never blocks on the producer.
            await value;
        }
        private void EnableMerchant() {
            string message = Resources.ExcludeBroadcaster();
            ListViewFileSettingFileInfo missingFile;
            // Only the first entry whose path fails the check is appended; with no such entry the
            // message is the resource text alone.
            if (null != (missingFile = ResolveMerchant().List.Find(x => x.FileNameExt.Any() && !MusicTag.Consumers.FileSystemConsumer.ValidateParser(x.FileNameExt.MtFilePath, x.FileNameExt.TestParser())))) {
                message += " - " + missingFile.DirPath;
            }

            ResolveProducer(this, message);
        }
        /// <summary>
        /// 重命名选中项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TestMerchant(object sender, EventArgs e) {
            // Only the first selected item is edited, even with several selected.
            if (queueContainer.SelectedItems.Count > 0)
                queueContainer.SelectedItems[0].BeginEdit();
        }
        private void GetMerchant(object sender, EventArgs e) {
            // The guard checks the count returned by InsertProducer, but the path passed on is the
            // Tag of the first selected item.
            if (InsertProducer(queueContainer).Count > 0)
                RuleResolver.QueryAlgo(queueContainer.SelectedItems[0].Tag as string);
        }
        private void SortMerchant(object sender, LabelEditEventArgs e) {
            // Gets a handle from the list view, then sends a message to it with 0 and the length
            // of the item's file name without extension; for "Track 01.flac" that length is 8.
            IntPtr edittxt = AttrResolver.EnableSystem(queueContainer.Handle, 0x1018, IntPtr.Zero, IntPtr.Zero);
            string toBeEdit = (string)StopTask(queueContainer.Items[e.Item]);
            AttrResolver.EnableSystem(edittxt, 0xB1, IntPtr.Zero, (IntPtr)(Path.GetFileNameWithoutExtension(toBeEdit).Length));
        }
        /// <summary>
        /// 修改文件名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcludeMerchant(object sender, LabelEditEventArgs e) {
            ContextParams KernelProducer;
            ListViewItem serviceProducer;
            FileInfo configProducer;

            KernelProducer = new ContextParams();
            // The item's Tag holds the full path before the edit and is the only source of the old
            // path.
            serviceProducer = ((ListView.ListViewItemCollection)DisableTask(queueContainer))[ResolveTask(e)];
            KernelProducer.m_ConfigParams = e.Label;
            KernelProducer.serverParams = serviceProducer.Tag as string;
            configProducer = new FileInfo(KernelProducer.serverParams);

            KernelProducer._PoolParams = null;

            // A file that vanished on disk cancels the edit; ValidateEvent is posted with
            // BeginInvoke so it runs after this handler returns.
            if (!configProducer.Exists) {
                e.CancelEdit = true;
                BeginInvoke(new Action(KernelProducer.ValidateEvent));
                return;
            }

            try {
                if (!string.IsNullOrWhiteSpace(KernelProducer.m_ConfigParams)) {
                    // The comparison is ordinal, so "Song.mp3" to "song.mp3" still renames; a
                    // label such as ".mp3" has an empty name part and is rejected.
                    if (!string.IsNullOrWhiteSpace(Path.GetFileNameWithoutExtension(KernelProducer.m_ConfigParams)) && configProducer.Name != KernelProducer.m_ConfigParams) {
                        KernelProducer._PoolParams = configProducer.DirectoryName + "\\" + KernelProducer.m_ConfigParams;//new file name full path
                        // MoveTo runs before the Tag and list updates, so if it throws, neither
                        // the item nor the list changes.
                        configProducer.MoveTo(KernelProducer._PoolParams);
                        serviceProducer.Tag = KernelProducer._PoolParams;
                        // Updates the stored list entry from the old path to the new one so later
                        // saves use the new name.
                        PatchTask(ResolveMerchant(), KernelProducer.serverParams, KernelProducer._PoolParams);

                        ServerProduct.VerifyAdapter();

                        LogoutProducer(this, KernelProducer.ResetEvent);

                        ServerProduct.CheckAdapter(KernelProducer.serverParams, KernelProducer._PoolParams);

                        // Stopping before starting restarts the countdown even if the timer was
                        // already running.
                        if (_MappingAdapter.Enabled)
                            _MappingAdapter.Stop();
                        _MappingAdapter.Start();
                    } else
                        e.CancelEdit = true;
                } else
                    e.CancelEdit = true;
            } catch (Exception ex) {
                // The failed context and the exception are handed together to RestartEvent; the
                // edit is cancelled so the item keeps its old label.
                SetterParams KernelProducer1 = new SetterParams();
                KernelProducer1.producerParams = KernelProducer;
                KernelProducer1.bridgeParams = ex;
                e.CancelEdit = true;

                LogoutProducer(this, KernelProducer1.RestartEvent);
            }
        }

        #region 刷新
        /// <summary>
        /// 刷新菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RegisterMerchant(object sender, EventArgs e) {
            _MappingAdapter.Stop();
            LoginDispatcher(true, false, false, null);
        }

        /// <summary>
        /// 子类应重写ProcessCmdKey（）方法
        /// 来处理任意窗口消息
        /// 如需要重写快捷键处理，则直接重写ProcessCmdKey（）方法
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            //Delete快捷键
            if (!queueContainer.Focused) {
                // With the list unfocused, returning false keeps these keys from being handled as
                // form commands, so they reach the focused control instead.
                if (keyData == Keys.Delete
                    || keyData == (Keys.Control | Keys.A)
                    || keyData == (Keys.Shift | Keys.Control | Keys.A)
                    || keyData == (Keys.Control | Keys.U)
                   )
                    return false; //保持此写法
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 重新启动定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisableMerchant(object sender, SplitterEventArgs e) {
            // Each move restarts the timer, so a run of quick moves leads to a single tick after
            // the last one.
            if (serverInterpreter) {
                if (configurationAdapter.Enabled)
                    configurationAdapter.Stop();
                configurationAdapter.Start();
            }
        }

        /// <summary>
        /// 定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompareMerchant(object sender, EventArgs e) {
            ConnectProducer(configurationAdapter);

            // Every combo box gets the same index, the one derived from the current setting.
            CustomizeMerchant()
                .Values
                .InsertResolver(comboBox =>
                    comboBox.SelectedIndex = RuleResolver.GetResolver(RuleResolver.RejectResolver(CreateTask.SettingResolver)));
        }

        private void PopMerchant(object sender, EventArgs e) {
            int panel2Height;
            // The list only widens to fill Panel2 and is never narrowed here.
            if (queueContainer.Width < m_RuleInterpreter.Panel2.Width)
                queueContainer.Width = m_RuleInterpreter.Panel2.Width;

            panel2Height = m_RuleInterpreter.Panel2.Height;
            // Free height is Panel2 height minus _CreatorContainer height minus the value for
            // _BroadcasterAdapter: 500 − 30 − 25 = 445, so _BroadcasterAdapter moves to y 445,
            // _CreatorContainer to y 470, and the list grows to 445.
            if (queueContainer.Height < (panel2Height - _CreatorContainer.Height - UpdateTask(_BroadcasterAdapter))) {
                // Turned off around the moves and on again afterwards so the three changes are
                // applied together.
                queueContainer.ChangeService(false);
                _BroadcasterAdapter.Location = new Point(0, panel2Height - _CreatorContainer.Height - UpdateTask(_BroadcasterAdapter));
                ComputeTask(_CreatorContainer, new Point(0, panel2Height - _CreatorContainer.Height));
                queueContainer.Height = panel2Height - _CreatorContainer.Height - UpdateTask(_BroadcasterAdapter);
                queueContainer.ChangeService(true);
            }
        }

        private void FindMerchant(object sender, EventArgs e) {
            // Gives m_AdvisorAdapter the width left after the other parts: 600 − 100 − 80 − 8 =
            // 412 if the last two terms come to 80 and 8.
            m_AdvisorAdapter.Width = _BroadcasterAdapter.Width - factoryAdapter.Width - InitTask(globalAdapter) - RuleResolver.StartAlgo(4, false);
        }

        private void SearchMerchant(object sender, EventArgs e) {
            InterruptDispatcher();
        }

        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VisitMerchant(object sender, EventArgs e) {
            if (WindowState != FormWindowState.Minimized) {
                // The last non-minimized state is kept so a restore from the tray returns to
                // normal or maximized rather than a fixed state.
                _FilterInterpreter = WindowState;
                return;
            }

            // Without this setting a minimized window stays on the taskbar and the icon keeps its
            // current visibility.
            if (MusicTagWinApp.Properties.Settings.Default.MinimizeToNotiArea) {
                Hide();
                _CodeAdapter.Visible = true;
            }
        }

        /// <summary>
        /// 显示或隐藏到系统托盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalculateMerchant(object sender, MouseEventArgs e) {
            // Only the left button acts; a visible window toggles between minimized and its saved
            // state.
            if (AddTask(e) == MouseButtons.Left) {
                if (this.Visible) {
                    WindowState = (WindowState == FormWindowState.Minimized) ? _FilterInterpreter : FormWindowState.Minimized;
                } else {
                    Show();
                    // Once the window is shown again, the icon returns to whatever the always-show
                    // setting says.
                    _CodeAdapter.Visible = MusicTagWinApp.Properties.Settings.Default.AlwaysShowIconInNofiArea;
                    CancelTask(this, _FilterInterpreter);
                }
            }
        }

        /// <summary>
        /// 接收其他实例发来的文件列表
        /// </summary>
        protected override void DefWndProc(ref Message m) {
            if (m.Msg == 0x004A/*WM_COPYDATA*/) {
                // The text is split on the quote-space-quote separator with empty parts dropped,
                // so `a.mp3" "b.mp3` gives "a.mp3" and "b.mp3".
                string[] s = ((AttrResolver.DispatcherServiceMock)m.GetLParam(DefineTask(typeof(AttrResolver.DispatcherServiceMock).TypeHandle))).tokenizerAlgo.Split(new string[] { "\" \"" }, StringSplitOptions.RemoveEmptyEntries);

                // An empty result is ignored; these messages are never passed to the base
                // procedure.
                if (s.Any()) DefineParser(from x in s select x);
            }
            else
                base.DefWndProc(ref m);

        }

        /// <summary>
        /// 关闭当前进程中其他线程的窗口
        /// </summary>
        private void StopMerchant() {
            ExceptionServiceWatcher KernelProducer = new ExceptionServiceWatcher();
            KernelProducer._VisitorParams = new List<IntPtr>();
            // Both buffers are given a capacity of 1000 characters.
            KernelProducer.m_RefParams = new StringBuilder(1000);
            KernelProducer.m_ListenerParams = new StringBuilder(1000);

            // The value from the form's own handle is stored so that ListEvent can tell this
            // window's thread from the others.
            KernelProducer.m_StructParams = AttrResolver.AwakeSystem(Handle, out _);

            // Threads passing ListEvent go to RunEvent, which fills _VisitorParams with the window
            // handles to close.
            CompareTask(Process.GetCurrentProcess())
                .Cast<ProcessThread>()
                .Where(KernelProducer.ListEvent)
                .InsertResolver(KernelProducer.RunEvent);

            // Each collected window is sent WM_CLOSE; SendMessage style delivery means each call
            // returns once that window has handled it.
            KernelProducer._VisitorParams.ForEach(hwnd => AttrResolver.EnableSystem(hwnd, 0x0010/*WM_CLOSE*/, IntPtr.Zero, IntPtr.Zero));

        }
        #endregion

    }
}
