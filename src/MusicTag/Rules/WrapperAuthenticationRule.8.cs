/*
 * Event handlers and overrides for a Windows Forms window built around the list view m_ModelItem,
 * whose item Tags hold full file paths. Renaming an item in place renames the file on disk,
 * updates the Tag and settings, and restarts the _ImporterItem timer. Splitter moves restart
 * _InstanceItem in the same way, so the follow-up work runs in handlers that stop their timer
 * first. The remaining members keep the list, status strip and panels sized, filter command keys,
 * and accept quoted file lists sent to the window as message 74.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Helpers;
using MusicTag.Objects;
using MusicTag.Polices;
using MusicTag.Records;
using MusicTagWinApp;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Properties;

namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : Form
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RevertDispatcher()
        {
            // The caption starts from the resource text; " - " and the folder path are added only
            // when a settings entry's DirPath equals the list's RootPath.
            string caption;
            caption = Resources.PublishParameter();
            ListViewFileSettingFileInfo fileInfo;
            if ((fileInfo = DeleteSerializer().List.Find(fd => fd.DirPath == m_ModelItem.RootPath)) != null)
                caption = caption + " - " + fileInfo.DirPath;
            Text = caption;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RunSerializer(object first, EventArgs caller)
        {
            if (m_ModelItem.SelectedItems.Count > 0)
                m_ModelItem.SelectedItems[0].BeginEdit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CallSerializer(object v, EventArgs attr)
        {
            // Only the first selected item's Tag is used; with nothing selected the call is
            // skipped.
            if (m_ModelItem.SelectedItems.Count > 0)
                DispatcherStatusDescriptor.ReadPublisher(m_ModelItem.SelectedItems[0].Tag as string);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CollectSerializer(object config, LabelEditEventArgs pred)
        {
            // The handle returned by this first call becomes the target of the second call, which
            // receives the length of the item's name without its extension, e.g. 4 for "song.mp3".
            var num = SetterDispatcherConsumer.VerifyPublisher(m_ModelItem.Handle, 4120, IntPtr.Zero, IntPtr.Zero);
            var numPtr = Path.GetFileNameWithoutExtension(m_ModelItem.Items[pred.Item].Text).Length;
            SetterDispatcherConsumer.VerifyPublisher(num, 177, IntPtr.Zero, (IntPtr) numPtr);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ForgotSerializer(object asset, LabelEditEventArgs selection)
        {
            // Captures the old path from the item's Tag and the new name from the edit, so the
            // deferred callbacks below can read both after this handler returns.
            var proSyncObject = new ReponseThread();
            proSyncObject.broadcasterThread = m_ModelItem.Items[selection.Item].Tag as string;
            proSyncObject._RefThread = selection.Label;
            var fileInfo = new FileInfo(proSyncObject.broadcasterThread);
            proSyncObject.bridgeThread = null;
            // A file that has vanished cancels the edit; the notice runs later through BeginInvoke
            // so it does not interrupt the label-edit event.
            if (!fileInfo.Exists)
            {
                selection.CancelEdit = true;
                BeginInvoke((Action) proSyncObject.InstantiateAdvisor);
                return;
            }

            try
            {
                // A blank label, or one equal to the current name, cancels the edit and leaves the
                // file alone. The comparison is case-sensitive, so a change of case alone counts
                // as a rename.
                if (!string.IsNullOrWhiteSpace(proSyncObject._RefThread))
                    if (!string.IsNullOrWhiteSpace(proSyncObject._RefThread as string) &&
                        fileInfo.Name != proSyncObject._RefThread)
                    {
                        // The new path keeps the old folder, e.g. "C:\Music\a.mp3" renamed to
                        // "b.mp3" becomes "C:\Music\b.mp3".
                        proSyncObject.bridgeThread =
                            fileInfo.DirectoryName + "\\" + proSyncObject._RefThread;
                        fileInfo.MoveTo(proSyncObject.bridgeThread);
                        // The Tag is updated only after MoveTo succeeds; if the move throws, the
                        // catch block cancels the edit, so Tag and label still match the file on
                        // disk.
                        m_ModelItem.Items[selection.Item].Tag = proSyncObject.bridgeThread;
                        DeleteSerializer().UpdateForAnyFile(
                            proSyncObject.broadcasterThread, proSyncObject.bridgeThread);
                        UpdateError();
                        BeginInvoke((Action) proSyncObject.ValidateAdvisor);
                        ProccesorPropertyRecord.FillMethod(proSyncObject.broadcasterThread,
                            proSyncObject.bridgeThread);
                        // Stopping an enabled timer before Start resets its interval, so quick
                        // successive renames push the follow-up work back instead of triggering it
                        // once per rename.
                        if (_ImporterItem.Enabled)
                            _ImporterItem.Stop();
                        _ImporterItem.Start();
                    }
                    else
                    {
                        selection.CancelEdit = true;
                    }
                else
                    selection.CancelEdit = true;
            }
            catch (Exception ex)
            {
                // The exception and the rename state are handed to FlushAdvisor, which runs after
                // the event through BeginInvoke.
                var mdlProSyncObject = new ValueThread();
                mdlProSyncObject.m_ValThread = proSyncObject;
                var exception = ex;
                mdlProSyncObject.m_RegistryThread = exception;
                selection.CancelEdit = true;
                BeginInvoke((Action) mdlProSyncObject.FlushAdvisor);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateSerializer(object last, EventArgs b)
        {
            // Stopping the timer first means PopDispatcher runs once after the last restart, not
            // on every interval.
            _ImporterItem.Stop();
            PopDispatcher(true, false, false, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override bool ProcessCmdKey(ref Message init, Keys b)
        {
            // When ManageError returns true for the list, every key takes the normal path.
            if (ManageError(m_ModelItem)) return base.ProcessCmdKey(ref init, b);
            switch (b)
            {
                case Keys.Delete:
                case Keys.Control | Keys.A:
                case Keys.Control | Keys.U:
                case Keys.Control | Keys.Shift | Keys.A:
                    // Returning false means these keys are not consumed as command keys here and
                    // go on to ordinary key handling.
                    return false;
            }

            return base.ProcessCmdKey(ref init, b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TestSerializer(object value, SplitterEventArgs cfg)
        {
            // When managerMock is false, splitter moves do not start the refresh timer.
            if (managerMock)
            {
                if (_InstanceItem.Enabled)
                    _InstanceItem.Stop();
                _InstanceItem.Start();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FindSerializer(object value, EventArgs cfg)
        {
            _InstanceItem.Stop();
            // ReloadAdvisor is applied to each value from MoveSerializer once the timer settles.
            PoolResolverPolicy.SelectMethod(MoveSerializer().Values, v => v.ReloadAdvisor());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExcludeSerializer(object value, EventArgs second)
        {
            int num;
            // The list is widened to the panel's width but never narrowed here.
            if (m_ModelItem.Width < _ClassMock.Panel2.Width)
                PublishError(m_ModelItem, _ClassMock.Panel2.Width);
            // Height left for the list once the two strips below it are placed. For example, with
            // a panel of 500, _ProccesorItem of 40 and bridgeItem of 30, num is 430; bridgeItem
            // moves to y=430 and _ProccesorItem to y=460.
            num = _ClassMock.Panel2.Height - _ProccesorItem.Height - bridgeItem.Height;
            if (m_ModelItem.Height < num)
            {
                // The VisitConsumer(false) and VisitConsumer(true) calls bracket the moves and
                // resize; the list only grows here.
                m_ModelItem.VisitConsumer(false);
                bridgeItem.Location = new Point(0, num);
                _ProccesorItem.Location = new Point(0, num + bridgeItem.Height);
                m_ModelItem.Height = num;
                m_ModelItem.VisitConsumer(true);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AssetSerializer(object asset, EventArgs attr)
        {
            // _ValueItem fills whatever width of bridgeItem is not used by _RefItem, _RegistryItem
            // and the value from PopPublisher.
            _ValueItem.Width = bridgeItem.Width - _RefItem.Width - _RegistryItem.Width -
                               DispatcherStatusDescriptor.PopPublisher(4f, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PostSerializer(object param, EventArgs caller)
        {
            ValidateStatus();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void DefWndProc(ref Message spec)
        {
            if (spec.Msg == 74)
            {
                // The payload string is split on the quote-space-quote separator and the leftover
                // quotes are removed. For example, "\"a.mp3\" \"b.mp3\"" yields a.mp3 and b.mp3.
                var empty2 = ((SetterDispatcherConsumer.ModelAttribute)
                        spec.GetLParam(typeof(SetterDispatcherConsumer.ModelAttribute)))
                    ._DicAttribute.Split(new[] { "\" \"" },
                        StringSplitOptions.RemoveEmptyEntries);
                if (empty2.Any())
                    WriteStatus(empty2.Select(s => s.Replace("\"", "")));
                // Message 74 is fully handled here and is not passed on to the base procedure.
                return;
            }

            base.DefWndProc(ref spec);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadSerializer()
        {
            // Shared state for the callbacks below: a handle list that starts empty and two
            // 1000-character buffers.
            var proSyncObject = new ComposerAttrManager();
            proSyncObject.rulesThread = new List<nint>();
            proSyncObject.instanceThread = new StringBuilder(1000);
            proSyncObject.importerThread = new StringBuilder(1000);
            proSyncObject._ContainerThread =
                SetterDispatcherConsumer.UpdateSingleton(Handle, out var local);
            // Threads of the current process that pass DisableAdvisor are handed with
            // DestroyAdvisor to SelectMethod.
            PoolResolverPolicy.SelectMethod(
                Process.GetCurrentProcess().Threads.Cast<ProcessThread>().Where(proSyncObject.DisableAdvisor),
                proSyncObject.DestroyAdvisor);
            // Each handle in rulesThread at this point gets message 4104; RunPolicy is called only
            // when that call returns nonzero, and it receives the out value.
            proSyncObject.rulesThread.ForEach(num =>
            {
                if (SetterDispatcherConsumer.VerifyPublisher(num, 4104,
                        IntPtr.Zero, out var local3) != IntPtr.Zero)
                {
                    var intPtr = local3;
                    new SelectProcessorPropertyRecord().RunPolicy(proSyncObject, intPtr);
                }
            });
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool readvalue)
        {
            // _ServiceMock is released only when disposing is true, not when called from a
            // finalizer, and the base form is disposed in every case.
            if (readvalue && _ServiceMock != null)
                _ServiceMock.Dispose();
            base.Dispose(readvalue);
        }
    }
}
