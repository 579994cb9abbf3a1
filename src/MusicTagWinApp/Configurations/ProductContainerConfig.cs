/*
 * Lets the user pick folders and, optionally, set a check box, then keeps the paths and check
 * state for the caller. On Windows major version 6 or later it shows a COM open dialog in
 * folder-picking mode with optional multi-select and a check box; older systems get
 * FolderBrowserDialog, which yields one folder. Callers can set a starting and a default folder
 * with CountAdapter and CollectAdapter, call CancelAdapter or CallAdapter, then read NewAdapter
 * for the paths and MapAdapter for the check box. The path list is created once and cleared at the
 * start of each call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using MusicTag.Items;
using MusicTagWinApp.Common;
using MusicTagWinApp.Filters;
using MusicTagWinApp.Win32.FileDialog;

namespace MusicTagWinApp.Configurations
{
    partial class ProductContainerConfig
    {
        /// <summary>
        /// Assigned only when a check box is requested; the null-conditional read below covers the
        /// case where it was never set.
        /// </summary>
        private IFileDialogCustomize customize;

        /// <summary>
        /// Used by both paths: SetFolder on Vista, SelectedPath on the legacy browser.
        /// </summary>
        private string initialFolder;
        public string ManageAdapter()
        {
            return initialFolder;
        }
        public void CountAdapter(string v)
        {
            initialFolder = v;
        }

        /// <summary>
        /// Only the Vista path uses this, via SetDefaultFolder.
        /// </summary>
        private string defaultFolder;
        public string MoveAdapter()
        {
            return defaultFolder;
        }
        public void CollectAdapter(string reference)
        {
            defaultFolder = reference;
        }

        /// <summary>
        /// Starts true from the constructor, sets the initial check state, and is rewritten after
        /// each Vista OK that yields at least one path.
        /// </summary>
        bool updateChecked;
        public bool MapAdapter()
        {
            return updateChecked;
        }
        void SetUpdateChecked(bool value)
        {
            this.updateChecked = value;
        }

        /// <summary>
        /// The same list instance is always returned, so a caller holding it sees it emptied by the
        /// next call.
        /// </summary>
        readonly List<string> selectedPaths;
        public List<string> NewAdapter()
        {
            return selectedPaths;
        }

        /// <summary>
        /// Owner is whatever form is active right now; if no form has focus it is null and the
        /// dialog opens without an owner window.
        /// </summary>
        public DialogResult CancelAdapter(bool allowsetup, bool isreg = true)
        {
            return CallAdapter(Form.ActiveForm, allowsetup, isreg);
        }

        /// <summary>
        /// iscont enables multi-select and rejecttemp adds the check box; the legacy browser
        /// ignores both.
        /// </summary>
        public DialogResult CallAdapter(IWin32Window reference, bool iscont,
            bool rejecttemp = true)
        {
            // Major version 6 means Vista or later, where the COM file dialog exists; older
            // systems get the classic browser. Each showing starts with an empty list, so only this
            // call's picks are returned.
            NewAdapter().Clear();
            if (Environment.OSVersion.Version.Major >= 6)
            {
                return ShowVistaDialog(reference, iscont, rejecttemp);
            }
            else
            {
                return ShowLegacyDialog(reference);
            }
        }
        private DialogResult ShowVistaDialog(IWin32Window owner, bool allowMultiSelect,
            bool showCheckBox)
        {
            IFileOpenDialog dialog = new FileOpenDialogRCW() as IFileOpenDialog;

            // Current options are read first and the extra flags ORed in, so the dialog's existing
            // flags are kept.
            dialog.GetOptions(out FOS flags);

            // FOS_PICKFOLDERS makes the dialog return folders instead of files, and
            // FOS_FORCEFILESYSTEM limits picks to file system items.
            dialog.SetOptions(flags | FOS.FOS_DONTADDTORECENT | FOS.FOS_NOTESTFILECREATE |
                FOS.FOS_NOVALIDATE | FOS.FOS_FORCEFILESYSTEM | FOS.FOS_PICKFOLDERS |
                (allowMultiSelect ? FOS.FOS_ALLOWMULTISELECT : 0));

            if (showCheckBox)
            {
                customize = dialog as IFileDialogCustomize;
                // Check box id 1 is read back by the same id after an OK.
                customize.AddCheckButton(1,
                    Properties.Resources.UpdateRegistry(), MapAdapter());
            }


            // One GUID serves both folder lookups; it is passed by ref as FindSystem requires.
            Guid guid = typeof(ValInterpreterFilter).GUID;

            if (this.ManageAdapter() != null)
            {
                if (AttrResolver.FindSystem(this.ManageAdapter(), IntPtr.Zero,
                    ref guid, out ValInterpreterFilter item) == 0)
                {
                    dialog.SetFolder(item);
                }
            }
            if (this.MoveAdapter() != null)
            {
                if (AttrResolver.FindSystem(this.MoveAdapter(), IntPtr.Zero,
                    ref guid, out ValInterpreterFilter item) == 0)
                {
                    dialog.SetDefaultFolder(item);
                }
            }

            uint retval;
            if (dialog.Show(owner == null ? IntPtr.Zero : owner.Handle) == 0)
            {
                // Items whose lookup fails or whose path pointer is zero are skipped, so three
                // picks with one failure give two paths.
                if (dialog.GetResults(out ThreadDatabaseItem items) == 0)
                {
                    if (items.ViewExporter(out retval) == 0 && retval > 0)
                    {
                        for (uint i = 0; i < retval; i++)
                        {
                            if (items.FillExporter(i, out ValInterpreterFilter shellItem) == 0 &&
                                shellItem.ComputeExporter(SIGDN.SIGDN_FILESYSPATH, out IntPtr ret) == 0)
                            {
                                if (ret != IntPtr.Zero)
                                {
                                    try
                                    {
                                        NewAdapter().Add(Marshal.PtrToStringAuto(ret));
                                    }
                                    finally
                                    {
                                        // The COM-allocated string is freed after copying, even if
                                        // Add throws.
                                        Marshal.FreeCoTaskMem(ret);
                                    }
                                }
                            }
                        }

                        // The list was cleared when the dialog was asked for, so only this call's
                        // paths count.
                        if (NewAdapter().Any())
                        {
                                // val stays false when no check box was ever added, so an OK in
                                // that case stores false in updateChecked.
                                bool val = false;
                                customize?.GetCheckButtonState(1, out val);

                                SetUpdateChecked(val);

                                return DialogResult.OK;
                        }
                    }
                }
            }
            // Also reached when the user confirmed but no path could be read.
            return DialogResult.Cancel;
        }


        
        private DialogResult ShowLegacyDialog(IWin32Window owner)
        {
            // The using block disposes the dialog; this path never touches defaultFolder or
            // updateChecked.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (this.ManageAdapter() != null)
                {
                    dialog.SelectedPath = this.ManageAdapter();
                }

                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    this.NewAdapter().Add(dialog.SelectedPath);
                    return DialogResult.OK;
                }
                return DialogResult.Cancel;
            }
        }

        public ProductContainerConfig()
        {
            RevertPage(this);

            this.selectedPaths = new List<string>();
            // The check box starts checked on the first showing.
            updateChecked = true;
        }

        static internal bool PreparePage()
        {
            return true;
        }
        static internal bool ForgotPage()
        {
            return false;
        }
        static internal Type GetPage(RuntimeTypeHandle a)
        {
            return Type.GetTypeFromHandle(a);
        }
        /// <summary>
        /// Casts a to CommonDialog and b to IWin32Window, so other types throw
        /// InvalidCastException.
        /// </summary>
        static internal DialogResult RegisterPage(object a, object b)
        {
            return ((CommonDialog)a).ShowDialog((IWin32Window)b);
        }

    }
}
