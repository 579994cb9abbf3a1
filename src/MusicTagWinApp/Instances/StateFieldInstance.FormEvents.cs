/*
 * Drives the main window's lifecycle and its event handlers. OnLoad restores the saved window
 * bounds and list sort from JSON settings; OnShown reads the binary settings file and opens the
 * start arguments or the main folder; OnClosing runs OrderStub and then, unless OnShown closed the
 * form early, saves settings through a SchemaMapper. The other handlers rename files in place from
 * the list view, keep panels and combo boxes tidy after resizing, move the window to and from the
 * tray icon, and take file names from WM_COPYDATA. Shared flags (callbackField, issuerField,
 * m_EventField) carry state between these handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        protected override void OnLoad(EventArgs i)
        {
            base.OnLoad(i);
            try
            {
                // A missing or empty setting can deserialize to null, so defaults are used; any
                // failure in this block is only logged, leaving whatever bounds the form already
                // had.
                MainFormPosSizeInfo = JsonConvert.DeserializeObject<FormPosSizeInfo>(MusicTagWinApp.Properties.Settings.Default.MainFormPosSizeInfo);
                if (MainFormPosSizeInfo == null)
                {
                    MainFormPosSizeInfo = new FormPosSizeInfo();
                }

                if (MainFormPosSizeInfo.Maximized)
                {
                    WindowState = FormWindowState.Maximized;
                }
                else
                {
                    if (MainFormPosSizeInfo.Size.HasValue)
                    {
                        this.Size = MainFormPosSizeInfo.Size.Value;
                    }
                    if (MainFormPosSizeInfo.Location.HasValue)
                    {
                        this.Location = MainFormPosSizeInfo.Location.Value;
                    }

                    // Clamps the restored bounds to the working area. With a 1920x1040 area,
                    // maxFormSize is 1900x1020, a saved width of 2500 becomes 1920, and a saved X
                    // of 2000 becomes 1900. For an area narrower than 20, Max gives 20 and Min
                    // brings it back to the area's size.
                    int workingAreaWidth = SystemInformation.WorkingArea.Size.Width;
                    int workingAreaHeight = SystemInformation.WorkingArea.Size.Height;
                    var maxFormSize = new Size(
                            Math.Min(Math.Max(workingAreaWidth - 20, 20), workingAreaWidth)
                            , Math.Min(Math.Max(workingAreaHeight - 20, 20), workingAreaHeight));
                    this.Size = new Size(Math.Min(this.Size.Width, workingAreaWidth), Math.Min(this.Size.Height, workingAreaHeight));
                    if (this.Location.X > maxFormSize.Width)
                    {
                        this.Location = new Point(maxFormSize.Width, this.Location.Y);
                    }
                    if (this.Location.Y > maxFormSize.Height)
                    {
                        this.Location = new Point(this.Location.X, maxFormSize.Height);
                    }

                    // A window whose right or bottom edge is under 20 pixels from the origin (for
                    // example X = -900 with width 800) would be all but invisible, so it is moved
                    // to (0, 0).
                    if (this.Location.X + this.Size.Width < 20 || this.Location.Y + this.Size.Height < 20)
                    {
                        this.Location = new Point(0, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("mainformpossizeinfo fail " + ex.Message);
            }

            try
            {
                SortSetting = JsonConvert.DeserializeObject<StateFieldInstance.CustomerMapperStructBuilder.SortSetting>(MusicTagWinApp.Properties.Settings.Default.SortSetting);
                if (SortSetting == null)
                {
                    SortSetting = new StateFieldInstance.CustomerMapperStructBuilder.SortSetting();
                }

                // Defaults to column 0 ascending, so the header indicator set by CalcInterceptor
                // and the comparer built next always get a concrete column and direction.
                if (!SortSetting.Column.HasValue)
                {
                    SortSetting.Column = 0;
                }
                if (SortSetting.SortOrder == System.Windows.Forms.SortOrder.None)
                {
                    SortSetting.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                }
                this.CalcInterceptor(SortSetting.Column, SortSetting.SortOrder);
                this._ConsumerSystem.ListViewItemSorter = new CustomerMapperStructBuilder(SortSetting);
                this._ConsumerSystem.Sort();

                // Runs only when no file setting exists yet; OnShown may replace it with the one
                // read from disk.
                if (this.GetListViewFileSetting() == null)
                {
                    this.SetListViewFileSetting(new ListViewFileSetting());
                    this.GetListViewFileSetting().ResetListSet();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("sortsetting fail " + ex.Message);
            }
        }

        protected override void OnShown(EventArgs info)
        {
            base.OnShown(info);

            this.m_PoolTag.Visible = MusicTagWinApp.Properties.Settings.Default.AlwaysShowIconInNofiArea;
            // From here on AwakeStub may start m_DicTag; splitter moves during startup are
            // ignored.
            this.callbackField = true;

            if (this._MerchantField.Height < this.connectionSystem.Location.Y + this.connectionSystem.Height)
            {
                this.LayoutTagPanel();
            }

            this.observerSystem.Enabled = false;
            MusicTag.Services.AccountGlobalService.ConcatToken(true, this.PrepareStub);

            // When a file name comes back, the form closes at once, and issuerField makes
            // OnClosing skip saving settings.
            string fileName = Listeners.WrapperTagListener.StartSession();
            if (fileName != null)
            {
                this.issuerField = true;
                DatabaseMapper.ReflectContainer(string.Format(MusicTagWinApp.Properties.Resources.ReadDic(), fileName));
                this.Close();
                return;
            }

            if (File.Exists(AppSettingData.AppSettingDataPath))
            {
                // Declared outside the try so the catch can call PrepareSystem on a container
                // already built before the failure; it stays null when the failure came first.
                Containers.MerchantSystemContainer manager = null;
                try
                {
                    using (FileStream fs = new FileStream(AppSettingData.AppSettingDataPath, FileMode.Open))
                    {
                        var appSettingData = new BinaryFormatter().Deserialize(fs) as AppSettingData;

                        this.SetListViewFileSetting(appSettingData.ListViewFileSetting);

                        this.GetListViewFileSetting().ResetListSet();
                        // Start arguments take precedence; otherwise the title is set from the
                        // main folder and a MerchantSystemContainer is created and handed to
                        // CreateDescriptor before CheckSystem runs.
                        if (this.GetStartArgs().Any())
                        {
                            this.TestDescriptor(null);
                        }
                        else
                        {
                            this.WriteStub();

                            manager = new Containers.MerchantSystemContainer(this.GetTaskbarProgress());
                            this.CreateDescriptor(manager);
                            manager.CheckSystem();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("open appsettingdatapath fail " + ex.Message);
                    manager?.PrepareSystem();
                }
            }
            else
            {
                if (this.GetStartArgs().Any())
                {
                    this.TestDescriptor(null);
                }
            }
        }

        protected override void OnClosing(CancelEventArgs v)
        {
            base.OnClosing(v);

            // OrderStub runs on every close, before the check of issuerField.
            this.OrderStub();
            if (!this.issuerField)
            {
                // The order matters: rules are read from the resource and calculated, SaveSettings
                // adds to the mapper, and only then is ConcatRules called.
                Common.SchemaMapper mf = new Common.SchemaMapper(this.GetTaskbarProgress());
                mf.ReflectRules(MusicTagWinApp.Properties.Resources.CompareDecorator());
                mf.CalculateRules(true);
                this.SaveSettings(mf);

                mf.ConcatRules();
            }
        }

        void WriteStub()
        {
            this.Text = MusicTagWinApp.Properties.Resources.CustomizeProducer();

            ListViewFileSettingFileInfo info = null;
            // Find returns the first entry flagged IsMain, so with several only the first folder
            // appears in the title.
            if ((info = this.GetListViewFileSetting().List.Find(f => f.IsMain)) != null)
            {
                this.Text += " - " + info.DirPath;
            }
        }

        void LoginStub(object info, EventArgs cust)
        {
            if (this._ConsumerSystem.SelectedItems.Count > 0)
            {
                this._ConsumerSystem.SelectedItems[0].BeginEdit();
            }
        }

        void InitStub(object last, EventArgs cust)
        {
            if (this._ConsumerSystem.SelectedItems.Count > 0)
            {
                DatabaseMapper.FlushContainer(this._ConsumerSystem.SelectedItems[0].Tag as string);
            }
        }

        /// <summary>
        /// Preselects only the base name in the edit box: LVM_GETEDITCONTROL fetches the list
        /// view's edit control, and EM_SETSEL selects characters 0 to the name's length without
        /// extension. For "track01.mp3" that is 7, so "track01" is selected and ".mp3" is not.
        /// </summary>
        void CustomizeStub(object spec, LabelEditEventArgs map)
        {
            const int LVM_GETEDITCONTROL = 0x1018;
            const int EM_SETSEL = 0xB1;
            IntPtr hwnd = Containers.InstanceSystemContainer.WriteListener(this._ConsumerSystem.Handle, LVM_GETEDITCONTROL, IntPtr.Zero, IntPtr.Zero);
            int extLength = Path.GetFileNameWithoutExtension(this._ConsumerSystem.Items[map.Item].Text).Length;
            Containers.InstanceSystemContainer.WriteListener(hwnd, EM_SETSEL, IntPtr.Zero, (IntPtr)extLength);
        }

        /// <summary>
        /// Renames the file behind an edited item. The edit is cancelled when the file is gone, the
        /// label is blank, the name without extension is blank (as in ".mp3"), or it equals the
        /// current name; only a real change moves the file.
        /// </summary>
        void RemoveStub(object setup, LabelEditEventArgs pol)
        {
            StateFieldInstance.ConfigSystemContainer c = new StateFieldInstance.ConfigSystemContainer();

            var item = (ListViewItem)this._ConsumerSystem.Items[pol.Item];
            c.messageRegistry = item.Tag as string;

            var fileInfo = new FileInfo(c.messageRegistry);
            // Stays null unless the move is attempted, so the error handler can tell whether a
            // target path was built.
            c.utilsRegistry = null;
            if (fileInfo.Exists)
            {
                try
                {
                    c._WrapperRegistry = pol.Label;
                    if (!string.IsNullOrWhiteSpace(c._WrapperRegistry))
                    {
                        if (string.IsNullOrWhiteSpace(Path.GetFileNameWithoutExtension(c._WrapperRegistry)) || fileInfo.Name == c._WrapperRegistry)
                        {
                            pol.CancelEdit = true;
                        }
                        else
                        {
                            // The new path keeps the directory: "C:\Music\a.mp3" edited to "b.mp3"
                            // gives "C:\Music\b.mp3". The item's Tag and the file settings are
                            // updated only after MoveTo succeeds.
                            c.utilsRegistry = fileInfo.DirectoryName + "\\" + c._WrapperRegistry;
                            fileInfo.MoveTo(c.utilsRegistry);
                            item.Tag = c.utilsRegistry;

                            this.GetListViewFileSetting().UpdateForAnyFile(c.messageRegistry, c.utilsRegistry);

                            MusicTagWinApp.Listeners.WrapperTagListener.StartOperation();
                            PushValue(this, new Action(c.StopBridge));
                            MusicTagWinApp.Listeners.WrapperTagListener.FollowRename(c.messageRegistry, c.utilsRegistry);
                            // Stopping before Start restarts the interval, so a series of renames
                            // triggers only one tick after the last.
                            if (this.requestTag.Enabled)
                            {
                                this.requestTag.Stop();
                            }
                            this.requestTag.Start();
                        }
                    }
                    else
                    {
                        pol.CancelEdit = true;
                    }
                }
                catch (Exception ex)
                {
                    StateFieldInstance.TemplateRegistryBridge bridge = new StateFieldInstance.TemplateRegistryBridge();
                    bridge.m_StatusRegistry = c;
                    bridge.m_ParserRegistry = ex;
                    pol.CancelEdit = true;
                    // The error report is deferred with BeginInvoke so it runs after this
                    // label-edit event has returned.
                    this.BeginInvoke(new Action(bridge.CheckBridge));
                }
            }
            else
            {
                pol.CancelEdit = true;
                this.BeginInvoke(new Action(c.DisableBridge));
            }
        }

        void ViewStub(object ident, EventArgs token)
        {
            InstantiatePage(this.requestTag);
            this.RefreshSelectedTags(true, false, false, default((string, bool)?));
        }

        protected override bool ProcessCmdKey(ref Message res, Keys ord)
        {
            // When the list view lacks focus, these shortcuts are left to the focused control
            // (Ctrl+A in a text box, for example) rather than processed as form commands.
            if (!this._ConsumerSystem.Focused)
            {
                switch (ord)
                {
                    case Keys.Delete:
                    case Keys.Control | Keys.A:
                    case Keys.Control | Keys.U:
                    case Keys.Control | Keys.Shift | Keys.A:
                        return false;
                }
            }
            return base.ProcessCmdKey(ref res, ord);
        }

        void AwakeStub(object last, SplitterEventArgs col)
        {
            // Restarts m_DicTag on every splitter move so VerifyStub fires once, an interval after
            // the last move.
            if (this.callbackField)
            {
                if (!this.m_DicTag.Enabled)
                {
                    this.m_DicTag.Start();
                    return;
                }

                this.m_DicTag.Stop();
                this.m_DicTag.Start();
            }
        }

        void VerifyStub(object value, EventArgs caller)
        {
            // One tick per restart: the timer is stopped before clearing the selection in each
            // field combo box.
            this.m_DicTag.Stop();

            //set combobox items
            MusicTag.Readers.InstanceObject.SetMapper(this.GetFieldComboBoxes().Values, v => v.SelectionLength = 0);
        }

        void ListStub(object v, EventArgs second)
        {
            // Only enlarges the list. With a panel height of 600, a visitor bar of 30 and a
            // listener bar of 24, h is 546: the listener bar moves to y 546, the visitor bar to
            // 570, and the list grows to 546 if shorter.
            if (this._ConsumerSystem.Width < this._FactoryField.Panel2.Width)
            {
                this._ConsumerSystem.Width = this._FactoryField.Panel2.Width;
            }

            int h = this._FactoryField.Panel2.Height - this.m_VisitorSystem.Height - this.listenerTag.Height;

            if (this._ConsumerSystem.Height < h)
            {
                // DestroyToken(false) and DestroyToken(true) bracket the moves and the height
                // change.
                this._ConsumerSystem.DestroyToken(false);
                this.listenerTag.Location = new Point(0, h);
                this.m_VisitorSystem.Location = new Point(0, h + this.listenerTag.Height);

                this._ConsumerSystem.Height = h;
                this._ConsumerSystem.DestroyToken(true);
            }
        }

        void CalcStub(object i, EventArgs cont)
        {
            // Fills the space left in listenerTag after the two fixed-width controls and a margin
            // from RateContainer.
            this.m_AccountTag.Width = this.listenerTag.Width - this._ComparatorTag.Width - this.infoTag.Width - DatabaseMapper.RateContainer(4.0f, false);
        }

        void PublishStub(object asset, EventArgs attr)
        {
            this.RestartFilterTimer();
        }

        void InterruptStub(object key, EventArgs pol)
        {
            // Only a non-minimized state is recorded, so m_EventField holds Normal or Maximized
            // for ConnectStub to restore.
            if (this.WindowState == FormWindowState.Minimized)
            {
                // Hiding leaves the tray icon as the only way back, so it is made visible whatever
                // AlwaysShowIconInNofiArea says.
                if (MusicTagWinApp.Properties.Settings.Default.MinimizeToNotiArea)
                {
                    this.Hide();
                    this.m_PoolTag.Visible = true;
                }
            }
            else
            {
                this.m_EventField = this.WindowState;
            }
        }

        void ConnectStub(object key, MouseEventArgs pol)
        {
            if (pol.Button == MouseButtons.Left)
            {
                // On a visible window a left click toggles between minimized and the last recorded
                // state; a hidden window is shown and restored, and the icon goes back to the
                // user's setting.
                if (this.Visible)
                {
                    this.WindowState = this.WindowState == FormWindowState.Minimized ? this.m_EventField : FormWindowState.Minimized;
                }
                else
                {
                    this.Show();
                    this.m_PoolTag.Visible = MusicTagWinApp.Properties.Settings.Default.AlwaysShowIconInNofiArea;
                    this.WindowState = this.m_EventField;
                }
            }
        }

        protected override void DefWndProc(ref Message res)
        {
            const int WM_COPYDATA = 0x004A;
            // WM_COPYDATA carries a quoted file list in _RequestContainer. Splitting '"a.mp3"
            // "b.mp3"' on the quote-space-quote separator gives '"a.mp3' and 'b.mp3"', and
            // Trim('"') leaves a.mp3 and b.mp3. The message is not passed on to the base handler.
            if (res.Msg == WM_COPYDATA)
            {
                var b = (MusicTagWinApp.Containers.InstanceSystemContainer.InfoContainer)res.GetLParam(typeof(MusicTagWinApp.Containers.InstanceSystemContainer.InfoContainer));
                var strs = b._RequestContainer.TrimEnd().Split(new[] { "\" \"" }, StringSplitOptions.RemoveEmptyEntries);
                if (strs.Any())
                {
                    this.TestDescriptor(strs.Select(v => v.Trim('\"')));
                }
            }
            else
            {
                base.DefWndProc(ref res);
            }
        }

        void OrderStub()
        {
            // The stub holds the handle list, the result of CallListener, and two 1000-character
            // buffers for its bridge methods.
            StateFieldInstance.AuthenticationObjectStub stub = new StateFieldInstance.AuthenticationObjectStub();

            stub.writerRegistry = new List<IntPtr>();
            stub._CallbackRegistry = Containers.InstanceSystemContainer.CallListener(this.Handle, out int dwNumProcs);
            stub._IssuerRegistry = new StringBuilder(1000);
            stub.m_InvocationRegistry = new StringBuilder(1000);

            // enumerate all threads for this process
            MusicTag.Readers.InstanceObject.SetMapper(System.Diagnostics.Process.GetCurrentProcess().Threads.Cast<System.Diagnostics.ProcessThread>().Where(stub.PrepareBridge), new Action<System.Diagnostics.ProcessThread>(stub.NewBridge));
            // Each handle gathered in writerRegistry while the threads were visited is passed to
            // FinishListener.
            stub.writerRegistry.ForEach(v => Containers.InstanceSystemContainer.FinishListener(v));
        }

        protected override void Dispose(bool comparesetup)
        {
            if (comparesetup)
            {
                if (_ContextField != null)
                {
                    // Hidden first: Mono leaves the window of a tray icon it disposes while shown,
                    // and the runtime's shutdown then waits on it for ever.
                    m_PoolTag.Visible = false;
                    _ContextField.Dispose();
                }
            }

            // Runs whatever the flag, so base resources are released on both the dispose and
            // finalizer paths.
            base.Dispose(comparesetup);
        }
    }
}
