/*
 * Shows a folder picker and collects the chosen folder paths into a list that is cleared at the
 * start of each showing. On Windows major version 6 or later, the COM open dialog runs in folder
 * mode, optionally allowing several folders. It also carries a check button whose state is
 * remembered between calls. On older versions, a WinForms FolderBrowserDialog returns one folder
 * and leaves the check state alone. Callers set the folders first, call NewMapping or
 * InstantiateMapping, then read PrepareMapping and StopMapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MusicTag.Listeners;
using MusicTag.Records;
using MusicTagWinApp.Serialization;
using MusicTagWinApp.Win32.FileDialog;

namespace MusicTagWinApp.Consumers
{
    class StateQueueConsumer
    {
        /// <summary>
        /// State of check button 1. It starts true and is updated only after an OK on the COM path,
        /// so it carries over to the next showing.
        /// </summary>
        bool m_ThreadQueue = true;
        private IFileDialogCustomize m_ConnectionQueue;
        /// <summary>
        /// The same list instance is returned by PrepareMapping each time, so callers holding it
        /// see it cleared and refilled.
        /// </summary>
        private readonly List<string> m_ComposerQueue = new List<string>();

        /// <summary>
        /// Folder the dialog opens in (SetFolder). The next field is the default folder, used only
        /// when the dialog has no recent folder.
        /// </summary>
        private string bridgeQueue;
        private string m_VisitorQueue;

        public string EnableMapping()
        {
            return bridgeQueue;
        }

        public void ResolveMapping(string v)
        {
            bridgeQueue = v;
        }

        public string VisitMapping()
        {
            return m_VisitorQueue;
        }

        public void LoginMapping(string value)
        {
            m_VisitorQueue = value;
        }

        public bool StopMapping()
        {
            return m_ThreadQueue;
        }

        private void InvokeMapping(bool insertinfo)
        {
            m_ThreadQueue = insertinfo;
        }

        public List<string> PrepareMapping()
        {
            return m_ComposerQueue;
        }

        public DialogResult NewMapping(bool getinit)
        {
            return InstantiateMapping(Form.ActiveForm, getinit);
        }

        /// <summary>
        /// isivk turns on multi-select only on the COM path. The fallback always returns at most
        /// one folder.
        /// </summary>
        public DialogResult InstantiateMapping(IWin32Window task, bool isivk)
        {
            // Each showing starts with an empty list, so only this call's picks are returned.
            PrepareMapping().Clear();
            if (Environment.OSVersion.Version.Major >= 6)
            {
                return OrderMapping(task, isivk);
            }
            else
            {
                return LogoutMapping(task);
            }
        }
        private DialogResult OrderMapping(IWin32Window res, bool iscfg)
        {
            var m_InjectionQueue = (IFileOpenDialog)new FileOpenDialogRCW();

            FOS m_PassQueue;
            m_InjectionQueue.GetOptions(out m_PassQueue);
            // Flags are OR-ed onto the dialog's current options, so its defaults are kept. When
            // iscfg is false, the 0 adds no multi-select.
            m_PassQueue |= FOS.FOS_PICKFOLDERS | FOS.FOS_FORCEFILESYSTEM | FOS.FOS_NOVALIDATE | FOS.FOS_NOTESTFILECREATE | FOS.FOS_DONTADDTORECENT | (iscfg ? FOS.FOS_ALLOWMULTISELECT : 0);
            m_InjectionQueue.SetOptions(m_PassQueue);
            m_ConnectionQueue = (IFileDialogCustomize)m_InjectionQueue;
            // Check button id 1 is read back with the same id after OK. Its initial state is the
            // last stored value.
            m_ConnectionQueue.AddCheckButton(1, Properties.Resources.ForgotBridge(), StopMapping());

            // The same GUID variable is passed by ref to both ConcatRecord calls below.
            Guid m_QueueLiteralQueue = typeof(StructMappingRecord).GUID;
            StructMappingRecord m_PrintQueue;
            if (EnableMapping() != null && DatabaseMock.ConcatRecord(EnableMapping(), IntPtr.Zero, ref m_QueueLiteralQueue, out m_PrintQueue) == 0)
                m_InjectionQueue.SetFolder(m_PrintQueue);

            StructMappingRecord m_TrueQueue;
            if (VisitMapping() != null && DatabaseMock.ConcatRecord(VisitMapping(), IntPtr.Zero, ref m_QueueLiteralQueue, out m_TrueQueue) == 0)
                m_InjectionQueue.SetDefaultFolder(m_TrueQueue);

            PrototypeParameterListener m_ForeachQueue;
            uint m_VisitQueue;
            // A zero count of results is treated like a cancel.
            if (m_InjectionQueue.Show(res != null ? res.Handle : IntPtr.Zero) == 0 && m_InjectionQueue.GetResults(out m_ForeachQueue) == 0 && m_ForeachQueue.DeleteAttr(out m_VisitQueue) == 0 && m_VisitQueue > 0)
            {
                for (uint index = 0; index < m_VisitQueue; index++)
                {
                    StructMappingRecord m_AfterQueue;
                    IntPtr pszPath;
                    // Items that fail to yield a file-system path are skipped without stopping the
                    // loop. For example, three picks with one failure give two paths.
                    if (m_ForeachQueue.ManageAttr(index, out m_AfterQueue) == 0 && m_AfterQueue.CalculateAttr(SIGDN.SIGDN_FILESYSPATH, out pszPath) == 0 && pszPath != IntPtr.Zero)
                    {
                        try
                        {
                            PrepareMapping().Add(Marshal.PtrToStringAuto(pszPath));
                        }
                        finally
                        {
                            Marshal.FreeCoTaskMem(pszPath);
                        }
                    }
                }
                // If no item produced a path, the result is Cancel and the check state is not
                // stored.
                if (PrepareMapping().Any())
                {
                    bool m_canSave;
                    m_ConnectionQueue.GetCheckButtonState(1, out m_canSave);
                    InvokeMapping(m_canSave);
                    return DialogResult.OK;
                }
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Only the open-in folder is used here. The default folder and check button have no
        /// counterpart, so StopMapping keeps its prior value.
        /// </summary>
        private DialogResult LogoutMapping(IWin32Window setup)
        {
            using (var m_NewQueue = new FolderBrowserDialog())
            {
                if (EnableMapping() != null)
                {
                    m_NewQueue.SelectedPath = EnableMapping();
                }
                if (m_NewQueue.ShowDialog(setup) == DialogResult.OK)
                {
                    PrepareMapping().Add(m_NewQueue.SelectedPath);
                    return DialogResult.OK;
                }
                else
                {
                    return DialogResult.Cancel;
                }
            }
        }
    }
}
