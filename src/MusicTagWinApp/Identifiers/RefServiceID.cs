/*
 * Asks the user for a path to save an .lrc file and for a file-name encoding. On major OS version
 * 6 and later it builds a shell COM save dialog with an extra combo box of encoding names taken
 * from resources, with the saved default preselected. Earlier systems use SaveFileDialog and take
 * the encoding straight from settings. Callers set the initial folder and proposed file name
 * through accessor pairs first. On OK the chosen full path replaces the proposed file name and
 * Encoding is set; on Cancel both stay unchanged.
 */
using MusicTag.Filters;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Win32.FileDialog;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Database;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using static MusicTagWinApp.Win32.FileDialog.FileDialogWrapper;

namespace MusicTagWinApp.Identifiers
{
    class RefServiceID
    {
        /// <summary>
        /// Ids for the visual group and its combo box; they must differ, and the combo id must
        /// match between adding items and reading the selection.
        /// </summary>
        private const int encodingVisualGroupId = 1000;

        private const int encodingComboBoxId = 1100;

        /// <summary>
        /// 获取或设置初始文件夹。
        /// </summary>
        private string threadConfiguration;

        /// <summary>
        /// 获取或设置默认文件夹。
        /// </summary>
        private string proxyConfiguration;

        /// <summary>
        /// Kept so the combo box selection can be read back after Show returns.
        /// </summary>
        IFileDialogCustomize prototypeConfiguration;

        // 编码列表

        private List<string> _WorkerConfiguration;

        /// <summary>
        /// 获取或设置初始文件夹。
        /// </summary>
        public string PushSetter()
        {
            return threadConfiguration;
        }

        public void LogoutSetter(string config)
        {
            threadConfiguration = config;
        }
        /// <summary>
        /// 获取或设置默认文件夹
        /// </summary>
        public string CancelSetter()
        {
            return proxyConfiguration;
        }

        public void RunSetter(string task)
        {
            proxyConfiguration = task;
        }
        /// <summary>
        /// Backing field of Encoding; stays null until a showing ends with OK.
        /// </summary>
        private string m_DefinitionConfiguration;
        /// <summary>
        /// 获取文件名编码。
        /// </summary>
        public string Encoding { get => m_DefinitionConfiguration; private set => m_DefinitionConfiguration = value; }

        /// <summary>
        /// 显示支持指定扩展名变化的文件保存对话框。
        /// </summary>
        /// <returns>对话框返回值</returns>
        public DialogResult RateSetter()
        {
            return AwakeSetter(Form.ActiveForm);
        }

        /// <summary>
        /// 显示支持指定扩展名变化的文件保存对话框。
        /// </summary>
        /// <param name="first">拥有文件夹选择对话框的窗口</param>
        /// <returns>对话框返回值</returns>
        public DialogResult AwakeSetter(IWin32Window first)
        {
            // Major version 6 and above get the COM dialog with the encoding combo box; older
            // systems get SaveFileDialog, which has none.
            if (Environment.OSVersion.Version.Major >= 6)
                return RemoveSetter(first);
            return VisitSetter(first);
        }

        /// <summary>
        /// 使用支持指定扩展名变化的新式文件对话框创建新文件。
        /// </summary>
        /// <param name="i">拥有新文件对话框的窗口</param>
        /// <returns>对话框返回值</returns>
        private DialogResult RemoveSetter(IWin32Window i)
        {
            var IFileSaveDialog = new FileSaveDialogRCW() as IFileDialog;
            prototypeConfiguration = IFileSaveDialog as IFileDialogCustomize;
            // 编码下拉框组
            prototypeConfiguration.StartVisualGroup (encodingVisualGroupId, Resources.UpdateCandidate ());
            prototypeConfiguration.AddComboBox (encodingComboBoxId);
            prototypeConfiguration.EndVisualGroup ();
            // Item ids are the list positions 0, 1, 2 and so on, so the id read back later indexes
            // _WorkerConfiguration directly.
            int index = 0;
            // Rebuilt from the resource string on each showing, one entry per '|'-separated name.
            _WorkerConfiguration = Resources.RestartAttribute ().Split ('|').ToList ();
            foreach (string encodingName in _WorkerConfiguration)
                prototypeConfiguration.AddControlItem (encodingComboBoxId, index++, encodingName);
            // Preselects the saved default encoding by its position; if that name is not in the
            // list, IndexOf gives -1.
            prototypeConfiguration.SetSelectedControlItem (encodingComboBoxId, _WorkerConfiguration.IndexOf (Settings.Default.SaveLrcFileDefaultEncoding));
            prototypeConfiguration.MakeProminent (encodingVisualGroupId);
            // 文件过滤
            string[] multiColumn = "Lrc file (*.lrc)|*.lrc".Split ('|');
            var list = new List<CandidateService>();
            // Entries come in pairs of display name and pattern: this filter string splits into
            // two parts, so the loop runs once with j = 0 and builds a single filter.
            for (int j = 0; j < multiColumn.Length; j += 2)
            {
                CandidateService FilterSpecs = new CandidateService { attributeService = multiColumn [j], advisorService = multiColumn [j + 1] };
                list.Add (FilterSpecs);
            }
            IFileSaveDialog.SetFileTypes ((uint) list.Count, list.ToArray ( ));
            // 默认文件夹
            if (PushSetter() != null)
            {
                // Only the initial folder is set here; a path that does not resolve with S_OK is
                // ignored and the dialog picks its own start.
                Guid iidx = typeof (DecoratorErrorConsumer).GUID;
                if (SingletonIdentifierFilter.ComputePrinter (PushSetter(), IntPtr.Zero, ref iidx, out var folder) == HRESULT.S_OK)
                    IFileSaveDialog.SetFolder (folder);
            }
            // 默认文件名
            if (CancelSetter() != null)
                IFileSaveDialog.SetFileName (CancelSetter());
            // Every step must return S_OK and the path pointer must be non-null, otherwise the
            // result is Cancel; once converted, the pointer is freed in finally.
            if (IFileSaveDialog.Show (i?.Handle ?? IntPtr.Zero) == HRESULT.S_OK && IFileSaveDialog.GetResult (out var item) == HRESULT.S_OK && item.IncludeDefinition (SIGDN.SIGDN_FILESYSPATH, out IntPtr p) == HRESULT.S_OK && p != IntPtr.Zero)
            {
                try
                {
                    // The saved path overwrites the proposed file name, so the next showing
                    // proposes it again.
                    RunSetter (Marshal.PtrToStringAuto (p));
                    prototypeConfiguration.GetSelectedControlItem (encodingComboBoxId, out int encodingId);
                    // The selected id is a list position from the loop above; for example, picking
                    // the third entry gives 2 and so the third name.
                    Encoding = _WorkerConfiguration [encodingId];
                    return DialogResult.OK;
                }
                finally
                {
                    Marshal.FreeCoTaskMem (p);
                }
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// 使用旧式文件对话框创建新文件。
        /// </summary>
        /// <param name="param">拥有新文件对话框的窗口</param>
        /// <returns>对话框返回值</returns>
        private DialogResult VisitSetter(IWin32Window param)
        {
            var saveFileDialog = new SaveFileDialog { Filter = "Lrc file (*.lrc)|*.lrc" };
            if (PushSetter() != null)
                saveFileDialog.InitialDirectory = PushSetter();
            if (CancelSetter() != null)
                saveFileDialog.FileName = CancelSetter();
            if (saveFileDialog.ShowDialog(param) == DialogResult.OK)
            {
                // The full path from the dialog replaces the proposed file name, as in the COM
                // path.
                RunSetter(saveFileDialog.FileName);
                // This dialog has no combo box, so the encoding is the saved default from
                // settings.
                Encoding = Settings.Default.SaveLrcFileDefaultEncoding;
                return DialogResult.OK;
            }
            return DialogResult.Cancel;
        }
    }
}
