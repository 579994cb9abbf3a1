/*
 * Main window logic: it restores and saves window placement, list sorting and settings, and
 * handles renaming, keyboard routing, layout and messages from other processes. OnLoad restores
 * the saved position, size and sort order and makes sure a file-list setting exists. OnShown then
 * reads the binary settings file, replaces that list setting and either starts the producer or
 * adds files. OnClosing closes windows collected for the process's threads before running the
 * closing work. Handlers share the list view, the listener returned by QueryListener and the timer
 * broadcasterMapping, which a rename restarts and ResolveDic stops.
 */
using MusicTag.Annotations;
using MusicTag.Connections;
using MusicTag.Descriptors;
using MusicTag.Enums;
using MusicTag.Producers;
using MusicTag.Serializers;
using MusicTag.Wrappers;
using MusicTag.Writers;
using MusicTagWinApp;
using MusicTagWinApp.Bridges;
using MusicTagWinApp.Common;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Descriptors;
using MusicTagWinApp.Messages;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Serialization;
using MusicTagWinApp.Writers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// 主画面
/// </summary>
namespace MusicTag.Connections
{    
    internal partial class MapModelConnector : Form
    {
        /// <summary>
        /// Win32 list-view message that returns the handle of the edit box used during label
        /// editing.
        /// </summary>
        private const int LvmGetEditControl = 0x1018;
        /// <summary>
        /// Win32 edit-control message whose wParam and lParam give the start and end of the text
        /// selection.
        /// </summary>
        private const int EmSetSel = 0xB1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteDic(object v, EventArgs ivk)
        {
            // Starts a process with whatever value ValPredicateWrapper.iterator holds.
            Process.Start(ValPredicateWrapper.iterator);
        }        

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ManageDic(object sender, EventArgs attr)
        {
            new VisitorRecordDescriptor().ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AwakeDic(object asset, EventArgs ord)
        {
            // Persists the checkbox state at once, so the choice survives even if the form is not
            // closed normally.
            Settings.Default.OverwritePictureboxPicture = _MappingMapping.Checked;
            Settings.Default.Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLoad(EventArgs v)
        {
            base.OnLoad(v);

            try
            {
                // A null result, for example from an empty stored string, is replaced by default
                // settings just below.
                MainFormPosSizeInfo = JsonConvert.DeserializeObject<FormPosSizeInfo>(Settings.Default.MainFormPosSizeInfo);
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
                        Size = MainFormPosSizeInfo.Size.Value;
                    }
                    if (MainFormPosSizeInfo.Location.HasValue)
                    {
                        Location = MainFormPosSizeInfo.Location.Value;
                    }
                    var displayWidth = SystemInformation.WorkingArea.Width;
                    var displayHeight = SystemInformation.WorkingArea.Height;
                    // Limits for the window's top-left corner: 20 pixels inside the working area,
                    // at least 20 and never past the area. For a 1920x1040 working area maxSize is
                    // 1900x1020, so a saved X of 2500 becomes 1900.
                    var maxSize = new Size(Math.Min(Math.Max(displayWidth - 20, 20), displayWidth), Math.Min(Math.Max(displayHeight - 20, 20), displayHeight));
                    Size = new Size(Math.Min(Size.Width, displayWidth), Math.Min(Size.Height, displayHeight));
                    if (Location.X > maxSize.Width)
                    {
                        Location = new Point(maxSize.Width, Location.Y);
                    }
                    if (Location.Y > maxSize.Height)
                    {
                        Location = new Point(Location.X, maxSize.Height);
                    }
                    // Puts a window whose right or bottom edge would be less than 20 pixels into
                    // the screen back at the origin. For example, X -900 with width 800 gives
                    // -100.
                    if (Location.X + Size.Width < 20 || Location.Y + Size.Height < 20)
                    {
                        Location = new Point(0, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Placement errors are only logged, so the sort restore below still runs.
                Console.WriteLine("mainformpossizeinfo fail " + ex.Message);
            }

            try
            {
                SortSetting = JsonConvert.DeserializeObject<SystemObserverSerializer.SortSetting>(Settings.Default.SortSetting);
                if (SortSetting == null)
                {
                    SortSetting = new SystemObserverSerializer.SortSetting();
                }

                // A missing column defaults to the first one and an unset order to ascending, so
                // FillModel and the sorter always get a concrete sort.
                if (!SortSetting.Column.HasValue)
                {
                    SortSetting.Column = 0;
                }

                if (SortSetting.SortOrder == SortOrder.None)
                {
                    SortSetting.SortOrder = SortOrder.Ascending;
                }

                FillModel(SortSetting.Column, SortSetting.SortOrder);

                // The sorter is installed after FillModel has filled the list, then applied once
                // explicitly.
                m_IteratorMapping.ListViewItemSorter = new SystemObserverSerializer(SortSetting);
                m_IteratorMapping.Sort();

                // Makes sure a file-list setting exists even when no settings file is ever read in
                // OnShown.
                if (QueryListener() == null)
                {
                    InitListener(new ListViewFileSetting());
                    QueryListener().ResetListSet();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("sortsetting fail " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs config)
        {
            base.OnShown(config);

            composerSchema = true;

            // Calls RevertMock when the bottom edge of m_EventMapping lies below the height of
            // serverSchema.
            if (serverSchema.Height < m_EventMapping.Location.Y + m_EventMapping.Height)
            {
                RevertMock();
            }

            m_IssuerMapping.Enabled = false;

            ValPredicateWrapper.RemoveInstance(true, RunDic);

            PrinterQueue.ForgotMapping();

            if (File.Exists(AppSettingData.AppSettingDataPath))
            {
                DicModelProducer info = null;
                try
                {
                    // The settings file holds an AppSettingData written with BinaryFormatter; its
                    // ListViewFileSetting replaces the one created in OnLoad.
                    using (FileStream fs = new FileStream(AppSettingData.AppSettingDataPath, FileMode.Open))
                    {
                        var data = new BinaryFormatter().Deserialize(fs) as AppSettingData;

                        InitListener(data.ListViewFileSetting);
                        QueryListener().ResetListSet();
                        // With no pending entries from ChangeListener, it sets the title and
                        // starts a producer on the current list. Otherwise files are added with a
                        // null argument.
                        if (!ChangeListener().Any())
                        {
                            NewDic();
                            info = new DicModelProducer(PopListener());
                            InitModel(info);
                            info.ViewSchema();
                        }
                        else
                        {
                            AddModel(null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("open appsettingdatapath fail " + ex.Message);

                    // The producer is only non-null if the failure came after it was created, so
                    // PrintSchema runs just in that case.
                    info?.PrintSchema();
                }
            }
            else if (ChangeListener().Any())
            {
                AddModel(null);
            }

            // A LastVersionCode of zero shows the same dialog that ManageDic opens.
            if (Settings.Default.LastVersionCode == 0)
            {
                new VisitorRecordDescriptor().ShowDialog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosing(CancelEventArgs def)
        {
            base.OnClosing(def);
            // StopDic runs before the closing work below; nothing here sets Cancel, so closing is
            // never stopped by this override.
            StopDic();

            RefParameter form = new RefParameter(PopListener());
            form.CustomizeValue(Resources.UpdateConnection());
            form.ConcatValue(true);
            CompareDic(form);
            form.ResetValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewDic()
        {
            string s = Resources.UpdateClient();
            ListViewFileSettingFileInfo info = null;
            // Uses the directory of the first checked entry; with none checked the title is just
            // the resource string.
            if ((info = QueryListener().List.Find(x => x.Checked)) != null)
            {
                s += " - " + info.DirPath;
            }
            this.Text = s;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstantiateDic(object asset, EventArgs second)
        {
            if (m_IteratorMapping.SelectedItems.Count > 0)
            {

                m_IteratorMapping.SelectedItems[0].BeginEdit();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OrderDic(object key, EventArgs counter)
        {
            if (m_IteratorMapping.SelectedItems.Count > 0)
            {
                // Tag holds the item's file path; a non-string Tag is passed as null.
                IdentifierMock.StopInterceptor(m_IteratorMapping.SelectedItems[0].Tag as string);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogoutDic(object task, LabelEditEventArgs ord)
        {
            var hWndEdit = DatabaseMock.PopRecord(m_IteratorMapping.Handle, LvmGetEditControl, IntPtr.Zero, IntPtr.Zero);
            var len = Path.GetFileNameWithoutExtension(m_IteratorMapping.Items[ord.Item].Text).Length;
            // Selects only the base name in the label editor. For "song.mp3" the length is 4, so
            // characters 0 to 4 ("song") are selected and the extension is left alone.
            DatabaseMock.PopRecord(hWndEdit, EmSetSel, IntPtr.Zero, (IntPtr)(len));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableDic(object param, LabelEditEventArgs visitor)
        {
            ResolverIdentifier request = new ResolverIdentifier();
            var item = m_IteratorMapping.Items[visitor.Item];
            request._ConfigurationIdentifier = visitor.Label;
            request._StateIdentifier = item.Tag as string;
            var fileInfo = new FileInfo(request._StateIdentifier);
            request.initializerIdentifier = null;
            if (fileInfo.Exists)
            {
                try
                {
                    // Renames only when the label is not blank, still has a base name and differs
                    // from the current file name. For example ".mp3" has an empty base name and is
                    // refused. A null label (edit left unchanged) also cancels.
                    if (!string.IsNullOrWhiteSpace(request._ConfigurationIdentifier) && !string.IsNullOrWhiteSpace(Path.GetFileNameWithoutExtension(request._ConfigurationIdentifier))
                     && fileInfo.Name != request._ConfigurationIdentifier)
                    {
                        // The new path keeps the file's directory and uses the label as the full
                        // file name, extension included.
                        request.initializerIdentifier = fileInfo.DirectoryName + "\\" + request._ConfigurationIdentifier;
                        fileInfo.MoveTo(request.initializerIdentifier);

                        // Tag and the listener are updated at once so later handlers see the new
                        // path instead of the moved-away one.
                        item.Tag = request.initializerIdentifier;
                        QueryListener().UpdateForAnyFile(request._StateIdentifier, request.initializerIdentifier);

                        PrinterQueue.InitParameter();

                        // DefineWorker is queued to run after this edit handler returns.
                        BeginInvoke(new System.Action(request.DefineWorker));

                        PrinterQueue.WriteParameter(request._StateIdentifier, request.initializerIdentifier);

                        // Stopping before Start makes the timer's interval count again from this
                        // rename, even if it was already running.
                        if (broadcasterMapping.Enabled)
                        {
                            broadcasterMapping.Stop();
                        }
                        broadcasterMapping.Start();
                    }
                    else
                    {
                        visitor.CancelEdit = true;
                    }
                }
                catch (Exception ex)
                {
                    // On failure the edit is cancelled so the list keeps the old name. The request
                    // and exception are handed to ResetWorker, which is queued to run after the
                    // handler.
                    PropertySchemaBridge st = new PropertySchemaBridge();
                    st._EventIdentifier = request;
                    Exception exception = ex;
                    st._ContextIdentifier = exception;
                    visitor.CancelEdit = true;
                    BeginInvoke(new System.Action(st.ResetWorker));
                }
            }
            else
            {
                // The file named by Tag no longer exists, so the edit is refused and RateWorker is
                // queued.
                visitor.CancelEdit = true;
                BeginInvoke(new System.Action(request.RateWorker));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResolveDic(object init, EventArgs caller)
        {
            // Stops broadcasterMapping so it stays stopped until restarted, then calls MapModel as
            // a user click, not a double click, without resetting the filter.
            broadcasterMapping.Stop();
            MapModel(userClick: true, userDoubleClick: false, resetFilter: false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessCmdKey(ref Message item, Keys pol)
        {
            // When the list view lacks focus, returning false for these keys tells WinForms they
            // were not handled as command keys, so the focused control receives them.
            if (!m_IteratorMapping.Focused)
            {
                switch (pol)
                {
                    case Keys.Delete:
                    case Keys.Control | Keys.A:
                    case Keys.Control | Keys.U:
                    case Keys.Control | Keys.Shift | Keys.A:
                        return false;
                }
            }
            return base.ProcessCmdKey(ref item, pol);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallDic(object def, SplitterEventArgs col)
        {
            // StartDic is deferred until the splitter event has finished.
            BeginInvoke(new System.Action(StartDic));
        }        

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VisitDic(object info, EventArgs attr)
        {
            if (m_IteratorMapping.Width < m_RoleSchema.Panel2.Width)
            {
                m_IteratorMapping.Width = m_RoleSchema.Panel2.Width;
            }

            // Space left for the list after the two controls stacked below it. With a 600-pixel
            // panel, a 30-pixel _UtilsMapping and a 25-pixel factoryMapping, the list gets 545,
            // factoryMapping sits at 545 and _UtilsMapping at 570. The list only ever grows here.
            var height = m_RoleSchema.Panel2.Height - _UtilsMapping.Height - factoryMapping.Height;
            if (m_IteratorMapping.Height < height)
            {
                // AwakeObserver is turned off around the moves and resize and turned back on
                // afterwards.
                m_IteratorMapping.AwakeObserver(false);
                factoryMapping.Location = new Point(0, height);
                _UtilsMapping.Location = new Point(0, height + factoryMapping.Height);
                m_IteratorMapping.Height = height;
                m_IteratorMapping.AwakeObserver(true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginDic(object instance, EventArgs cont)
        {
            // fieldMapping fills what the other two controls leave, minus 4 pixels: 500 - 100 - 80
            // - 4 = 316.
            fieldMapping.Width = factoryMapping.Width - comparatorMapping.Width - _ServiceMapping.Width - 4;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDic(object def, EventArgs ord)
        {
            ReadModel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void DefWndProc(ref Message message)
        {
            var msg = message.Msg;
            // WM_COPYDATA is handled here and not passed on to the base procedure; every other
            // message is.
            if (msg == (int)WM.WM_COPYDATA)
            {
                // メッセージの取得とキャスト
                var param = (DatabaseMock.CandidateMappingRecord)message.GetLParam(typeof(DatabaseMock.CandidateMappingRecord));

                // The string is split on quote-space-quote. "\"C:\a.mp3\" \"C:\b.mp3\"" yields
                // "\"C:\a.mp3" and "C:\b.mp3\"", with the outer quotes left on the ends. Each
                // piece then goes through HideNumTag.
                var files = param.m_ContainerInterceptor.Split(new string[] { "\" \"" }, StringSplitOptions.RemoveEmptyEntries);
                if (files.Any())
                {
                    AddModel(files.Select(x => x.HideNumTag()));
                }
            }
            else
            {
                base.DefWndProc(ref message);
            }
        }        

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopDic()
        {
            RecordObserverMessage record = new RecordObserverMessage();
            record._ReponseIdentifier = new List<IntPtr>();
            // Two empty buffers with a capacity of 1000 characters each, held on the record.
            record.issuerIdentifier = new StringBuilder(1000);
            record.prototypeIdentifier = new StringBuilder(1000);
            record.exceptionIdentifier = DatabaseMock.CalculateRecord(this.Handle, out var _);

            // Each thread of the current process that ExcludeWorker accepts is passed with
            // ConcatWorker to OrderParameter. Afterwards every handle collected into
            // _ReponseIdentifier is passed to User32.DeleteWindow.
            ProducerMessage.OrderParameter(Process.GetCurrentProcess().Threads.Cast<ProcessThread>().Where(record.ExcludeWorker), record.ConcatWorker);
            
            record._ReponseIdentifier.ForEach(i => User32.DeleteWindow(i));
        }        

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool havekey)
        {
            // m_MerchantSchema is disposed only on explicit disposal, not during finalization, and
            // before the base form releases its own components.
            if (havekey && (m_MerchantSchema != null))
            {
                m_MerchantSchema.Dispose();
            }
            base.Dispose(havekey);
        }
    }
}
