/*
 * Shows a save-file dialog for an .lrc file and records the chosen path and a text encoding. The
 * caller sets the starting folder and proposed name through the setter methods and calls
 * SetupMapping or ValidateMapping. On Windows major version 6 or later, the COM file dialog is
 * built with an added encoding combo box. On older versions, a WinForms SaveFileDialog is used,
 * and the encoding comes from the saved default setting. After OK, RunMapping returns the chosen
 * path and Encoding holds the chosen encoding name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MusicTag.Records;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Serialization;
using MusicTagWinApp.Win32.FileDialog;

namespace MusicTag.Annotations
{
    class ProxyQueue
    {
        IFileDialogCustomize m_ListenerQueue;

        /// <summary>
        /// Starting folder for the dialog, set through SelectMapping and read through
        /// CancelMapping. Null means no folder is applied.
        /// </summary>
        private string _AttrQueue;
        /// <summary>
        /// Before showing, this is the proposed file name. After OK it is overwritten with the full
        /// chosen path.
        /// </summary>
        private string m_DecoratorQueue;
        /// <summary>
        /// Encoding names in combo order. Each item's control id equals its index here, so a
        /// selected id maps straight back to a name.
        /// </summary>
        private List<string> _InterpreterQueue;

        public string CancelMapping()
        {
            return _AttrQueue;
        }

        public void SelectMapping(string reference)
        {
            _AttrQueue = reference;
        }

        public string RunMapping()
        {
            return m_DecoratorQueue;
        }

        public void StartMapping(string item)
        {
            m_DecoratorQueue = item;
        }

        string m_WatcherQueue;
        /// <summary>
        /// Assigned only when the dialog returns OK, so after Cancel it keeps its previous value.
        /// </summary>
        public string Encoding
        {
            get
            {
                return m_WatcherQueue;
            }
            private set
            {
                m_WatcherQueue = value;
            }
        }
        /// <summary>
        /// Uses the currently active form as owner. If no form is active, the null owner shows the
        /// dialog unowned.
        /// </summary>
        public DialogResult SetupMapping()
        {
            return ValidateMapping(Form.ActiveForm);
        }

        public DialogResult ValidateMapping(IWin32Window reference)
        {
            // Major version 6 or higher takes the COM dialog path with the encoding picker.
            // Anything lower falls back to WinForms.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                return FillMapping(reference);
            }
            else
            {
                return InterruptMapping(reference);
            }
        }

        private DialogResult FillMapping(IWin32Window info)
        {
            var m_PoolQueue = (IFileDialog)new FileSaveDialogRCW();

            m_ListenerQueue = (IFileDialogCustomize)m_PoolQueue;
            // Ids 1000 (group) and 1100 (combo) must match the later MakeProminent and
            // GetSelectedControlItem calls.
            m_ListenerQueue.StartVisualGroup(1000, MusicTagWinApp.Properties.Resources.LoginDefinition());
            m_ListenerQueue.AddComboBox(1100);
            m_ListenerQueue.EndVisualGroup();
            int m_ToggleQueue = 0;
            // A resource such as "X|Y|Z" yields three items with ids 0, 1 and 2, in that order.
            _InterpreterQueue = MusicTagWinApp.Properties.Resources.PrintDefinition().Split('|').ToList();
            foreach (string item in _InterpreterQueue)
            {
                m_ListenerQueue.AddControlItem(1100, m_ToggleQueue++, item);
            }
            // Preselects the item whose text matches the stored default encoding setting.
            m_ListenerQueue.SetSelectedControlItem(1100, _InterpreterQueue.IndexOf(MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding));
            m_ListenerQueue.MakeProminent(1000);

            // Filter text alternates name and pattern. Here two parts form one pair, which is why
            // the loop steps by two.
            string[] keyValuePairs = "Lrc file (*.lrc)|*.lrc".Split('|');
            var m_QueueItemQueue = new List<ContextQueueConsumer>();

            for (int i = 0; i < keyValuePairs.Length; i += 2)
            {
                ContextQueueConsumer kvp = new ContextQueueConsumer { _VisitorMock = keyValuePairs[i], threadMock = keyValuePairs[i + 1] };
                m_QueueItemQueue.Add(kvp);
            }
            m_PoolQueue.SetFileTypes((uint)m_QueueItemQueue.Count, m_QueueItemQueue.ToArray());

            // The folder is applied only when ConcatRecord returns 0. Any other result leaves the
            // dialog's own starting folder.
            if (CancelMapping() != null)
            {
                Guid m_ValueQueue = typeof(StructMappingRecord).GUID;
                StructMappingRecord m_KeyQueue;
                if (DatabaseMock.ConcatRecord(CancelMapping(), IntPtr.Zero, ref m_ValueQueue, out m_KeyQueue) == 0)
                    m_PoolQueue.SetFolder(m_KeyQueue);
            }

            if (RunMapping() != null)
                m_PoolQueue.SetFileName(RunMapping());

            StructMappingRecord m_ExecuteQueue;
            IntPtr pszPath;
            int m_MonitorQueue;
            // Each step runs only if the previous returned 0. A cancel, a failed result or a null
            // path all end in DialogResult.Cancel.
            if (m_PoolQueue.Show(info != null ? info.Handle : IntPtr.Zero) == 0 && m_PoolQueue.GetResult(out m_ExecuteQueue) == 0 && m_ExecuteQueue.CalculateAttr(SIGDN.SIGDN_FILESYSPATH, out pszPath) == 0 && pszPath != IntPtr.Zero)
            {
                try
                {
                    StartMapping(Marshal.PtrToStringAuto(pszPath));
                    m_ListenerQueue.GetSelectedControlItem(1100, out m_MonitorQueue);
                    Encoding = _InterpreterQueue[m_MonitorQueue];
                    return DialogResult.OK;
                }
                finally
                {
                    // Releases the path buffer even if reading the combo selection throws.
                    Marshal.FreeCoTaskMem(pszPath);
                }
            }
            else
                return DialogResult.Cancel;
        }

        /// <summary>
        /// This dialog has no encoding control, so OK always reports the default encoding setting.
        /// </summary>
        private DialogResult InterruptMapping(IWin32Window instance)
        {

            var m_QueueEntryQueue = new SaveFileDialog { Filter = "Lrc file (*.lrc)|*.lrc" };
            if (CancelMapping() != null)
            {
                m_QueueEntryQueue.InitialDirectory = CancelMapping();
            }
            if (RunMapping() != null)
            {
                m_QueueEntryQueue.FileName = RunMapping();
            }
            if (m_QueueEntryQueue.ShowDialog(instance) == DialogResult.OK)
            {
                StartMapping(m_QueueEntryQueue.FileName);
                Encoding = MusicTagWinApp.Properties.Settings.Default.SaveLrcFileDefaultEncoding;
                return DialogResult.OK;
            }
            return DialogResult.Cancel;
        }
    }
}
