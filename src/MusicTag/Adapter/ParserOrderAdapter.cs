/*
 * Lets the user pick one or more folders and keeps the result for the caller. FlushTokenizer, or
 * ResolveTokenizer with the active form as owner, empties the shared folder list and then shows
 * either the COM folder picker or a FolderBrowserDialog. The picked paths go into that list, which
 * is read back through RestartTokenizer. The start folder from SetupTokenizer, and on the COM path
 * the default folder from PrepareTokenizer, must be set before showing. On the COM path an
 * optional check button is seeded from additionChecked and written back to it, and SetTokenizer
 * reports that value.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using MusicTagWinApp.Win32.FileDialog;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Identifiers;
using MusicTag.Filters;
using MusicTag.Strategies;

namespace MusicTag.Adapter
{
    class ParserOrderAdapter
    {
        #region 获取/设置 路径、搜索选项

        /// <summary>
        /// 下次打开时默认打开的路径
        /// </summary>
        private string initialDirectory;

        /// <summary>
        /// 下次打开时默认打开的文件夹
        /// </summary>
        private string defaultDirectory;

        /// <summary>
        /// State of the extra check button; it seeds the button on the next COM showing and is
        /// updated only when that dialog returns at least one folder.
        /// </summary>
        private bool additionChecked;
        #endregion

        #region 获取 选择的文件夹

        /// <summary>
        /// 用户选择的文件夹
        /// </summary>
        private readonly List<string> folderNames = new List<string>();
        #endregion

        /// <summary>
        /// Assigned only when the check button is requested; read after the dialog closes to get
        /// the button's state.
        /// </summary>
        private IFileDialogCustomize dialogCustomize;

        #region 获取 用户使用的操作系统对象上次打开的文件夹

        /// <summary>
        /// 获取用户使用的操作系统对象上次打开的文件夹
        /// </summary>
        public DialogResult ResolveTokenizer(bool allowMulti, bool isShowAddition = true)
        {
            // On the COM path a null owner, when no form is active, becomes a zero window handle.
            return FlushTokenizer(Form.ActiveForm, allowMulti, isShowAddition);
        }

        /// <summary>
        /// 获取用户使用的操作系统对象上次打开的文件夹
        /// </summary>
        /// <param name="owner">此对话框的模式父级</param>
        public DialogResult FlushTokenizer(IWin32Window owner, bool allowMulti, bool showAddition = true)
        {
            // Major version 6 or higher takes the COM folder picker; anything older falls back to
            // FolderBrowserDialog, which never shows the extra checkbox and always returns a
            // single folder. Each showing starts with an empty list, so only this call's picks are
            // returned.
            RestartTokenizer().Clear();
            if (Environment.OSVersion.Version.Major >= 6)   // Version on Windows XP is 5.1
                return ShowVistaDialog(owner, allowMulti, showAddition);
            else
                return ShowLegacyDialog(owner);
        }

        /// <summary>
        /// Both arguments are cast, so a must be a FolderBrowserDialog and b a string or the cast
        /// throws InvalidCastException.
        /// </summary>
        internal static void MapException(object a, object b)
        {
            ((FolderBrowserDialog)a).SelectedPath = (string)b;
        }

        /// <summary>
        /// 以 Wv之后的样式获取用户使用的操作系统对象上次打开的文件夹
        /// </summary>
        /// <param name="owner">此对话框的模式父级</param>
        private DialogResult ShowVistaDialog(IWin32Window owner, bool allowMulti, bool showAddition)
        {
            // CLSID3 is the interface GUID of TestsFactory, used below to request that interface
            // when a stored path is turned into a shell item.
            IFileOpenDialog fileDialog = new FileOpenDialogRCW() as IFileOpenDialog;
            Guid CLSID3 = typeof(TestsFactory).GUID;

            // The new flags are ORed onto the dialog's current options, so existing ones stay:
            // folders only, file-system paths only, no validation or test file creation, no
            // recent-list entry, and multi-select only when allowMulti is true.
            fileDialog.GetOptions(out FOS curOptions);
            curOptions |= FOS.FOS_PICKFOLDERS | FOS.FOS_FORCEFILESYSTEM | FOS.FOS_NOVALIDATE |
                          FOS.FOS_NOTESTFILECREATE | FOS.FOS_DONTADDTORECENT |
                          (allowMulti ? FOS.FOS_ALLOWMULTISELECT : 0);
            fileDialog.SetOptions(curOptions);

            if (showAddition)
            {
                // Check button id 1 is labelled from resources and starts in the last stored
                // state; id 1 is read back after the dialog closes.
                dialogCustomize = fileDialog as IFileDialogCustomize;
                dialogCustomize.AddCheckButton(1, Resources.PostStub(), SetTokenizer());
            }

            // A non-zero return means the path could not be turned into an item, and the dialog
            // then keeps its own start folder.
            if (CreateTokenizer() != null)
            {
                int ret = ExporterInitializerStrategy.FindExpression(CreateTokenizer(), IntPtr.Zero, ref CLSID3, out TestsFactory Int_lastflderItem);
                if (ret == 0x0000000)
                    fileDialog.SetFolder(Int_lastflderItem);
            }

            // The default folder goes through the same conversion and the same zero-return rule as
            // the start folder above.
            if (ReadTokenizer() != null)
            {
                int ret = ExporterInitializerStrategy.FindExpression(ReadTokenizer(), IntPtr.Zero, ref CLSID3, out TestsFactory Int_defaultItem);
                if (ret == 0x0000000)
                    fileDialog.SetDefaultFolder(Int_defaultItem);
            }

            // Short-circuit chain: a non-zero return from Show (for example on cancel), a failed
            // result fetch, or a count of zero all fall through to Cancel.
            if (fileDialog.Show(owner?.Handle ?? IntPtr.Zero) == 0 &&
                fileDialog.GetResults(out WorkerFactory shellItems) == 0 && shellItems.DeleteParser(out uint count) == 0 && count > 0)
            {
                for (uint i = 0; i < count; i++)
                {
                    // An item whose file-system path can't be read is skipped, and the rest are
                    // still collected.
                    if (shellItems.FillParser(i, out TestsFactory iShellItem) == 0 &&
                        iShellItem.LogoutParser(SIGDN.SIGDN_FILESYSPATH, out IntPtr PTRPath) == 0 && PTRPath != IntPtr.Zero)
                    {
                        try
                        {
                            // The list was cleared when the dialog was asked for, so it holds
                            // only this run's folders.
                            RestartTokenizer().Add(Marshal.PtrToStringAuto(PTRPath));
                        }
                        finally
                        {
                            // The native string is freed after copying, even if Add throws.
                            Marshal.FreeCoTaskMem(PTRPath);
                        }
                    }
                }

                // If no item gave a path, Cancel is returned even though the user confirmed the
                // dialog.
                if (RestartTokenizer().Any())
                {
                    bool state = false;
                    // When no check button was added this run's customize field may be null, and
                    // state then stays false.
                    dialogCustomize?.GetCheckButtonState(1, out state);
                    ViewTokenizer(state);

                    return DialogResult.OK;
                }
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// 以 至Wv之前的样式获取用户使用的操作系统对象上次打开的文件夹
        /// </summary>
        /// <param name="owner">此对话框的模式父级</param>
        private DialogResult ShowLegacyDialog(IWin32Window owner)
        {
            // The legacy dialog has no check button or multi-select, and the using block disposes
            // it on return.
            using (FolderBrowserDialog ofd = new FolderBrowserDialog())
            {
                if (CreateTokenizer() != null)
                {
                    MapException(ofd, CreateTokenizer());
                }

                if (ofd.ShowDialog(owner) == DialogResult.OK)
                {
                    // Exactly one path is added on OK.
                    this.RestartTokenizer().Add(ofd.SelectedPath);
                    return DialogResult.OK;
                }
                else
                    return DialogResult.Cancel;
            }
        }
        #endregion
        #region 设置/获取 路径及“显示搜索规则复选框”参数

        public string CreateTokenizer()
        {
            return initialDirectory;
        }

        public void SetupTokenizer(string value)
        {
            initialDirectory = value;
        }

        public string ReadTokenizer()
        {
            return defaultDirectory;
        }

        public void PrepareTokenizer(string value)
        {
            defaultDirectory = value;
        }

        /// <summary>
        /// 获取“搜索规则复选框”的勾选状态
        /// </summary>
        public bool SetTokenizer()
        {
            return additionChecked;
        }

        private void ViewTokenizer(bool value)
        {
            additionChecked = value;
        }

        public List<string> RestartTokenizer()
        {
            return folderNames;
        }
        #endregion
    }
}
