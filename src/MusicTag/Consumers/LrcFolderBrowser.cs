using MusicTag.Bridges;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Win32.FileDialog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MusicTag.Consumers {
    /// <summary>
    /// This class is for choosing the directories to list.
    /// </summary>
    internal class DecoratorContainerConsumer {
        /// <summary>
        /// This object lets us ask for a customized dialog.
        /// </summary>
        private IFileDialogCustomize m_IFileAdvanced2;
        /// <summary>
        /// This is the `current directory` displayed when this dialog is opened.
        /// </summary>
        private string m_ICurrentLrcFileDirectory;
        /// <summary>
        /// This is the default directory of the dialog.
        /// </summary>
        private string m_ICurrentLrcDefaultDirectory;
        /// <summary>
        /// The check box state: include subfolders, on until the user clears it.
        /// </summary>
        private bool m_bAlsoSaveLrcBesideMusicFile = true;
        /// <summary>
        /// This is the list of all selected file names (folders).
        /// </summary>
        private readonly List<string> m_lStringSelectedLrcFile = new List<string>();

        /// <summary>
        /// Returns the absolute path of the folder displayed when this dialog is opened.
        /// </summary>
        /// <returns>The absolute path of the folder displayed</returns>
        public string GetInitialDirectory() {
            return m_ICurrentLrcFileDirectory;
        }
        /// <summary>
        /// Sets the absolute path of the folder displayed when this dialog is opened to `opened`.
        /// </summary>
        /// <param name="opened">The absolute path of the folder displayed</param>
        public void SetInitialDirectory(string opened) {
            m_ICurrentLrcFileDirectory = opened;
        }

        /// <summary>
        /// Returns the default folder of the dialog.
        /// </summary>
        /// <returns>The absolute path of the default folder</returns>
        public string GetDefaultDirectory() {
            return m_ICurrentLrcDefaultDirectory;
        }
        /// <summary>
        /// Sets the default folder of the dialog to `defaultDirectory`.
        /// </summary>
        /// <param name="defaultDirectory">The absolute path of the default folder</param>
        public void SetDefaultDirectory(string defaultDirectory) {
            m_ICurrentLrcDefaultDirectory = defaultDirectory;
        }

        /// <summary>
        /// Returns whether the chosen folders include their subfolders.
        /// </summary>
        /// <returns>The state of the check box at the last accepted pick</returns>
        public bool GetAlsoSaveLrcBesideMusicFile() {
            return m_bAlsoSaveLrcBesideMusicFile;
        }
        /// <summary>
        /// Sets whether the chosen folders include their subfolders.
        /// </summary>
        /// <param name="saveLrcBesideMusicFile">The state of the check box</param>
        private void SetAlsoSaveLrcBesideMusicFile(bool saveLrcBesideMusicFile) {
            m_bAlsoSaveLrcBesideMusicFile = saveLrcBesideMusicFile;
        }

        /// <summary>
        /// Returns the list of the selected directories.
        /// </summary>
        /// <returns>The list of the selected directories</returns>
        public List<string> MapTag() {
            return m_lStringSelectedLrcFile;
        }

        /// <summary>
        /// Show a dialog to choose the directories, owned by the active form.
        /// </summary>
        /// <param name="multiSelect">Whether more than one folder may be selected</param>
        /// <param name="showSaveBesideCheckBox">Whether to show the `include subfolders` check box</param>
        /// <returns>Cancel if not selected; OK if selected</returns>
        public DialogResult ForgotTag(bool multiSelect, bool showSaveBesideCheckBox = true) => ShowDialog(Form.ActiveForm, multiSelect, showSaveBesideCheckBox);

        /// <summary>
        /// Show a dialog to choose the directories.
        /// </summary>
        /// <param name="owner">The owner of the dialog</param>
        /// <param name="multiSelect">Whether more than one folder may be selected</param>
        /// <param name="showSaveBesideCheckBox">Whether to show the `include subfolders` check box</param>
        /// <returns>Cancel if not selected; OK if selected</returns>
        public DialogResult ShowDialog(IWin32Window owner, bool multiSelect, bool showSaveBesideCheckBox = true) {
            // Windows Vista and later report a major version of 6 or higher. Only those get the
            // Shell item dialog with multi-select and the check box; older systems get the classic
            // folder browser, which ignores both flags. Each showing starts with an empty list, so
            // only this call's picks are returned.
            MapTag().Clear();
            return ((Version)GetOSVersion(Environment.OSVersion)).Major >= 6 ? ShowVistaDialog(owner, multiSelect, showSaveBesideCheckBox) : ShowLegacyDialog(owner);
        }

        /// <summary>
        /// Use standard folder dialog if OS doesn't support.
        /// </summary>
        /// <param name="owner">Dialog owner</param>
        /// <returns>Cancel if user deny; OK if user accept</returns>
        private DialogResult ShowLegacyDialog(IWin32Window owner) {
            // The classic folder browser can return only one folder and has no check box. The
            // subfolder flag is therefore left as it was.
            using (var dialog = new FolderBrowserDialog()) {
                if (GetInitialDirectory() != null) {
                    dialog.SelectedPath = GetInitialDirectory();
                }
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return DialogResult.Cancel;
                MapTag().Add(dialog.SelectedPath);
                return DialogResult.OK;
            }
        }

        /// <summary>
        /// Use Windows Vista Shell API item dialog.
        /// </summary>
        /// <param name="owner">Dialog owner</param>
        /// <param name="multiSelect">Whether more than one folder may be selected</param>
        /// <param name="showSaveBesideCheckBox">Whether to show the `include subfolders` check box</param>
        /// <returns>Cancel if user deny; OK if user accept</returns>
        private DialogResult ShowVistaDialog(IWin32Window owner, bool multiSelect, bool showSaveBesideCheckBox) {
            var dialog = new FileOpenDialogRCW() as IFileOpenDialog;
            dialog.GetOptions(out FOS options);
            // The options from GetOptions are kept and extended rather than replaced, so the
            // dialog's own defaults stay in force. FOS_FORCEFILESYSTEM limits picks to items with
            // a real file system path, which SIGDN_FILESYSPATH needs further down.
            options |= FOS.FOS_PICKFOLDERS | FOS.FOS_FORCEFILESYSTEM | FOS.FOS_NOVALIDATE | FOS.FOS_NOTESTFILECREATE | FOS.FOS_DONTADDTORECENT;
            if (multiSelect) {
                options |= FOS.FOS_ALLOWMULTISELECT;
            }
            dialog.SetOptions(options);
            if (showSaveBesideCheckBox) {
                m_IFileAdvanced2 = dialog as IFileDialogCustomize;
                // Control id 1 is the id read back by GetCheckButtonState after the dialog closes,
                // so both calls must use the same number. The box starts in the state from the
                // previous accepted pick.
                m_IFileAdvanced2.AddCheckButton(1, (string)GetSaveBesideCheckBoxText(), GetAlsoSaveLrcBesideMusicFile());
            }
            var ifolder = typeof(ProxyRegistryBridge).GUID;
            if (GetInitialDirectory() != null) {
                // Each path is turned into a shell item before it can be handed to the dialog. A
                // path that fails to resolve is skipped quietly, and the dialog opens at its own
                // choice of folder.
                if (InstanceSystemContainer.CalcListener(GetInitialDirectory(), IntPtr.Zero, ref ifolder, out ProxyRegistryBridge item) == 0) {
                    dialog.SetFolder(item);
                }
            }
            if (GetDefaultDirectory() != null) {
                if (InstanceSystemContainer.CalcListener(GetDefaultDirectory(), IntPtr.Zero, ref ifolder, out ProxyRegistryBridge item) == 0) {
                    dialog.SetDefaultFolder(item);
                }
            }
            uint hr = dialog.Show(owner?.Handle ?? IntPtr.Zero), count = 0;
            // The chain stops at the first nonzero HRESULT, so folders and count are only used
            // once every earlier call has succeeded. Dismissing the dialog returns a nonzero hr
            // and lands here as Cancel.
            if (hr != 0 || dialog.GetResults(out ConnectionMapper folders) != 0 || folders.CancelTest(out count) != 0 || count <= 0)
                return DialogResult.Cancel;
            for (uint i = 0; i < count; i++) {
                // An item that cannot be fetched or has no file system path is skipped rather than
                // failing the whole pick. The result can therefore hold fewer paths than count.
                if (folders.IncludeTest(i, out ProxyRegistryBridge item) != 0 || item.AssetTest(SIGDN.SIGDN_FILESYSPATH, out IntPtr pszString) != 0)
                    continue;
                if (pszString != IntPtr.Zero) {
                    try {
                        // The string was allocated by the shell with CoTaskMemAlloc. The finally
                        // frees it even if the add throws, and it must not be read after
                        // FreeCoTaskMem.
                        MapTag().Add(Marshal.PtrToStringAuto(pszString));
                    } finally {
                        Marshal.FreeCoTaskMem(pszString);
                    }
                }
            }
            // The list was cleared when the dialog was asked for, so only this call's paths count.
            if (MapTag().Any()) {
                bool also = false;
                var customize = m_IFileAdvanced2;
                // With no check box added on this call, also stays false and the saved flag is
                // reset. If an earlier call added the box, this still reads that earlier dialog's
                // control.
                customize?.GetCheckButtonState(1, out also);
                SetAlsoSaveLrcBesideMusicFile(also);
                return DialogResult.OK;
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Returns the version of the given operating system.
        /// </summary>
        /// <param name="os">Environment.OSVersion</param>
        /// <returns>The version of the operating system</returns>
        internal static object GetOSVersion(object os) => ((OperatingSystem)os).Version;

        /// <summary>
        /// Returns the text of the `include subfolders` check box.
        /// </summary>
        /// <returns>The check box text from the resources</returns>
        internal static object GetSaveBesideCheckBoxText() => MusicTagWinApp.Properties.Resources.ClonePredicate();
    }
}
