/*
 * Lets the user pick one or more folders and keeps the picks for the caller to read afterwards. On
 * major OS version 6 and later the public entry points use the shell's COM folder picker, which
 * adds a check box whose state is read back and remembered. Earlier systems get
 * FolderBrowserDialog instead. The initial and default folders are plain fields that callers set
 * through their accessor pairs before showing. The chosen paths go into a list that each showing
 * clears first, and the remembered check-box state changes only after an OK from the COM dialog.
 */
using MusicTag.Filters;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Dictionaries;
using MusicTagWinApp.Win32.FileDialog;
using MusicTagWinApp.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.InteropServices;
using static MusicTagWinApp.Win32.FileDialog.FileDialogWrapper;

namespace MusicTagWinApp.Database
{
    class RegConfigurationEntry
    {
        /// <summary>
        /// Control id shared by AddCheckButton and GetCheckButtonState; both calls must use the
        /// same value for the state to be read back.
        /// </summary>
        private const int checkButtonId = 1;

        /// <summary>
        /// Kept from the last COM showing so the check box can be queried after Show returns; null
        /// until PostSetter has run.
        /// </summary>
        private IFileDialogCustomize m_CandidateConfiguration;

        /// <summary>
        /// Folder the COM dialog opens in and the FolderBrowserDialog preselects; null means
        /// neither dialog gets one.
        /// </summary>
        private string attributeConfiguration;

        /// <summary>
        /// 获取或设置默认文件夹。
        /// </summary>
        private string _AdvisorConfiguration;

        /// <summary>
        /// 获取或设置是否选中递归文件复选框。
        /// </summary>
        private bool m_ListenerConfiguration = true;

        /// <summary>
        /// 获取或设置初始文件夹。
        /// </summary>
        public string ResolveSetter()
        {
            return attributeConfiguration;
        }

        public void FillSetter(string instance)
        {
            attributeConfiguration = instance;
        }

        /// <summary>
        /// 获取或设置默认文件夹
        /// </summary>
        public string SetupSetter()
        {
            return _AdvisorConfiguration;
        }

        public void DeleteSetter(string item)
        {
            _AdvisorConfiguration = item;
        }

        /// <summary>
        /// 获取或设置是否选中预览器文件复选框
        /// </summary>
        public bool PrintSetter()
        {
            return m_ListenerConfiguration;
        }

        /// <summary>
        /// Private because the state is written back only from the check box after an OK COM
        /// showing; the legacy dialog leaves it as it was.
        /// </summary>
        private void TestSetter(bool isreference)
        {
            m_ListenerConfiguration = isreference;
        }

        /// <summary>
        /// Output list; the same instance is returned each time, so a caller holding it sees it
        /// emptied by the next showing.
        /// </summary>
        private readonly List<string> issuerConfiguration = new List<string>();

        public List<string> SortSetter()
        {
            return issuerConfiguration;
        }

        /// <summary>
        /// 显示文件夹选择对话框。
        /// </summary>
        /// <param name="requiresitem">是否允许多选</param>
        /// <returns>对话框返回值</returns>
        public DialogResult DisableSetter(bool requiresitem)
        {
            // Form.ActiveForm may be null when no form of the app is active; PostSetter then
            // passes a zero owner handle.
            return ForgotSetter(Form.ActiveForm, requiresitem);
        }

        /// <summary>
        /// 显示文件夹选择对话框。
        /// </summary>
        /// <param name="i">拥有文件夹选择对话框的窗口</param>
        /// <param name="iscaller">是否允许多选</param>
        /// <returns>对话框返回值</returns>
        public DialogResult ForgotSetter(IWin32Window i, bool iscaller)
        {
            // Major version 6 and above get the COM dialog, which has the check box and
            // multi-select. Earlier systems get FolderBrowserDialog, which has neither. Each showing
            // starts with an empty list, so only this call's picks are returned.
            SortSetter().Clear();
            if (Environment.OSVersion.Version.Major >= 6)
                return PostSetter(i, iscaller);
            return LoginSetter(i);
        }

        /// <summary>
        /// 使用 Aero 风格文件夹对话框选择文件夹。
        /// </summary>
        /// <param name="v">拥有文件夹选择对话框的窗口</param>
        /// <param name="removetoken">是否允许多选</param>
        /// <returns>对话框返回值</returns>
        private DialogResult PostSetter(IWin32Window v, bool removetoken)
        {
            var IFileOpenDialog = new FileOpenDialogRCW () as IFileOpenDialog;
            IFileOpenDialog.GetOptions (out var fOS);
            // Options read from the dialog are kept and extended: folders only, file-system items
            // only, no validation or file-creation test, nothing added to recent items, and
            // multi-select only when removetoken is true.
            fOS = fOS | FOS.FOS_PICKFOLDERS | FOS.FOS_FORCEFILESYSTEM | FOS.FOS_NOVALIDATE | FOS.FOS_NOTESTFILECREATE | FOS.FOS_DONTADDTORECENT | (removetoken ? FOS.FOS_ALLOWMULTISELECT : 0);
            IFileOpenDialog.SetOptions (fOS);

            // Same COM object cast to its customization interface; the check box is added here,
            // before Show, so that it appears.
            m_CandidateConfiguration = IFileOpenDialog as IFileDialogCustomize;
            // Starts checked or unchecked from the remembered state, which is true on a new
            // instance.
            m_CandidateConfiguration.AddCheckButton (checkButtonId, Resources.CollectListener (), PrintSetter ());
            // Interface id passed by reference to ComputePrinter for both folder lookups; a path
            // that does not resolve with S_OK is skipped and the dialog keeps its own starting
            // folder.
            Guid iidx = typeof (DecoratorErrorConsumer).GUID;
            if (ResolveSetter () != null && SingletonIdentifierFilter.ComputePrinter (ResolveSetter (), IntPtr.Zero, ref iidx, out var folder) == HRESULT.S_OK)
                IFileOpenDialog.SetFolder (folder);
            if (SetupSetter () != null && SingletonIdentifierFilter.ComputePrinter (SetupSetter (), IntPtr.Zero, ref iidx, out var defaultFolder) == HRESULT.S_OK)
                IFileOpenDialog.SetDefaultFolder (defaultFolder);
            // Any result but S_OK from Show or GetResults falls through to Cancel.
            if (IFileOpenDialog.Show (v?.Handle ?? IntPtr.Zero) == HRESULT.S_OK && IFileOpenDialog.GetResults (out SerializerTemplateDic multiCandidate) == HRESULT.S_OK)
            {
                // An empty selection also ends in Cancel.
                if (multiCandidate.ChangeDefinition (out uint multiCandidateCount) == HRESULT.S_OK && multiCandidateCount > 0)
                {
                    for (uint i = 0; i < multiCandidateCount; i++)
                    {
                        if (multiCandidate.CallDefinition (i, out DecoratorErrorConsumer item) == HRESULT.S_OK)
                        {
                            if (item.IncludeDefinition (SIGDN.SIGDN_FILESYSPATH, out IntPtr p) == HRESULT.S_OK)
                            {
                                // A null string pointer is skipped; for example, three selected
                                // items with one unresolvable path yield two entries.
                                if (p != IntPtr.Zero)
                                {
                                    try
                                    {
                                        SortSetter ().Add (Marshal.PtrToStringAuto (p));
                                    }
                                    finally
                                    {
                                        // Frees the unmanaged string in finally, so it is released
                                        // even if conversion or Add throws.
                                        Marshal.FreeCoTaskMem (p);
                                    }
                                }
                            }
                        }
                    }
                    // The list was cleared when the dialog was asked for, so only this call's
                    // paths count.
                    if (SortSetter ().Any ())
                    {
                        // Read only after a confirmed selection, so cancelling leaves the
                        // remembered state unchanged.
                        m_CandidateConfiguration.GetCheckButtonState (checkButtonId, out bool ischecked);
                        TestSetter (ischecked);
                        return DialogResult.OK;
                    }
                }
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// 使用旧式文件夹选择对话框选择文件夹。
        /// </summary>
        /// <param name="item">拥有文件夹选择对话框的窗口</param>
        private DialogResult LoginSetter(IWin32Window item)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                // Only the initial folder is used here; the default folder and the check box have
                // no counterpart, and one path is returned whatever multi-select was asked for.
                if (ResolveSetter() != null)
                    folderBrowserDialog.SelectedPath = ResolveSetter();
                if (folderBrowserDialog.ShowDialog(item) == DialogResult.OK)
                {
                    // Relies on ForgotSetter having cleared the list, so after OK it holds exactly
                    // this path.
                    SortSetter().Add( folderBrowserDialog.SelectedPath );
                    return DialogResult.OK;
                }
                return DialogResult.Cancel;
            }
        }
    }
}
