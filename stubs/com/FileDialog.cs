// Stand-in for the shell's FileOpenDialog and FileSaveDialog COM objects (IFileDialog,
// IFileOpenDialog, IFileDialogCustomize), which Mono can't create. On hosts other than Windows the
// build compiles these under the class names the program creates, FileOpenDialogRCW and
// FileSaveDialogRCW, in place of the COM classes declared in Win32/ComClasses.cs.
// Show hands on to WinForms' FolderBrowserDialog / OpenFileDialog / SaveFileDialog and gives back
// what the user chose as shell items. Those dialogs have no room for custom controls: a check
// button or combo box keeps the state the program gives it.
using MusicTag.Bridges;
using MusicTag.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MusicTagWinApp.Win32.FileDialog
{
    internal class FileOpenDialogRCW : FileDialogStandIn, IFileOpenDialog
    {
        protected override System.Windows.Forms.FileDialog CreateFileDialog(FOS options) => new OpenFileDialog { Multiselect = (options & FOS.FOS_ALLOWMULTISELECT) != 0 };

        public UInt32 GetResults(out ConnectionMapper ppenum)
        {
            ppenum = results.Count > 0 ? new ShellItemArray(results.Select(v => (ProxyRegistryBridge)new ShellItem(v)).ToList()) : null;
            return ppenum != null ? S_OK : E_UNEXPECTED;
        }
    }

    internal class FileSaveDialogRCW : FileDialogStandIn
    {
        protected override System.Windows.Forms.FileDialog CreateFileDialog(FOS options) => new SaveFileDialog();
    }

    internal abstract class FileDialogStandIn : IFileDialog, IFileDialogCustomize
    {
        protected const UInt32 S_OK = 0, E_NOTIMPL = 0x80004001, E_FAIL = 0x80004005, E_UNEXPECTED = 0x8000FFFF, E_INVALIDARG = 0x80070057, HRESULT_CANCELLED = 0x800704C7;

        private FOS options;
        private string folder, defaultFolder, fileName;
        private ClassMapper[] fileTypes = new ClassMapper[0];
        protected readonly List<string> results = new List<string>();
        private readonly Dictionary<int, bool> checkButtons = new Dictionary<int, bool>();
        private readonly Dictionary<int, List<int>> comboBoxes = new Dictionary<int, List<int>>();
        private readonly Dictionary<int, int> selectedItems = new Dictionary<int, int>();

        protected abstract System.Windows.Forms.FileDialog CreateFileDialog(FOS options);

        public UInt32 Show(IntPtr hwndOwner)
        {
            string start = folder ?? defaultFolder;
            CommonDialog dialog;
            // Of the option flags, only FOS_PICKFOLDERS and FOS_ALLOWMULTISELECT take effect here.
            // The shell dialog also honours others, such as FOS_FILEMUSTEXIST.
            if ((options & FOS.FOS_PICKFOLDERS) != 0)
            {
                dialog = new FolderBrowserDialog { SelectedPath = start ?? string.Empty };
            }
            else
            {
                var fileDialog = CreateFileDialog(options);
                fileDialog.Filter = string.Join("|", fileTypes.Select(v => v.identifierMapper + "|" + v._ObserverMapper));
                fileDialog.InitialDirectory = start;
                fileDialog.FileName = fileName;
                dialog = fileDialog;
            }
            using (dialog)
            {
                if (dialog.ShowDialog(Control.FromHandle(hwndOwner)) != DialogResult.OK)
                    return HRESULT_CANCELLED;
                results.Clear();
                results.AddRange(dialog is FolderBrowserDialog picker ? new[] { picker.SelectedPath } : ((System.Windows.Forms.FileDialog)dialog).FileNames);
                return S_OK;
            }
        }

        public UInt32 SetFileTypes(UInt32 cFileTypes, ClassMapper[] rgFilterSpec)
        {
            fileTypes = rgFilterSpec.Take((int)cFileTypes).ToArray();
            return S_OK;
        }

        public UInt32 SetOptions(FOS fos)
        {
            options = fos;
            return S_OK;
        }

        public UInt32 GetOptions(out FOS fos)
        {
            fos = options;
            return S_OK;
        }

        public void SetDefaultFolder(ProxyRegistryBridge psi) => defaultFolder = PathOf(psi);

        public UInt32 SetFolder(ProxyRegistryBridge psi)
        {
            folder = PathOf(psi);
            return folder != null ? S_OK : E_INVALIDARG;
        }

        public UInt32 SetFileName(string pszName)
        {
            fileName = pszName;
            return S_OK;
        }

        public UInt32 GetResult(out ProxyRegistryBridge ppsi)
        {
            ppsi = results.Count > 0 ? new ShellItem(results[0]) : null;
            return ppsi != null ? S_OK : E_UNEXPECTED;
        }

        /// <summary>
        /// The shell dialog keeps the filter index, title, labels, places and default extension.
        /// Here these calls change nothing and return E_NOTIMPL.
        /// </summary>
        public UInt32 SetFileTypeIndex(UInt32 iFileType) => E_NOTIMPL;
        public UInt32 GetFileTypeIndex(out UInt32 piFileType) { piFileType = 0; return E_NOTIMPL; }
        /// <summary>
        /// No event sink is kept, so the program hears of no selection or folder change while this
        /// dialog is open, unlike with the shell dialog.
        /// </summary>
        public UInt32 Advise(IntPtr pfde, out UInt32 pdwCookie) { pdwCookie = 0; return E_NOTIMPL; }
        public UInt32 Unadvise(UInt32 dwCookie) => E_NOTIMPL;
        /// <summary>
        /// These give nothing here, where the shell dialog reports its current folder, current
        /// selection and typed name.
        /// </summary>
        public UInt32 GetFolder(out ProxyRegistryBridge ppsi) { ppsi = null; return E_NOTIMPL; }
        public UInt32 GetCurrentSelection(out ProxyRegistryBridge ppsi) { ppsi = null; return E_NOTIMPL; }
        public UInt32 GetFileName(out string pszName) { pszName = null; return E_NOTIMPL; }
        public UInt32 SetTitle(string pszTitle) => E_NOTIMPL;
        public UInt32 SetOkButtonLabel(string pszText) => E_NOTIMPL;
        public UInt32 SetFileNameLabel(string pszLabel) => E_NOTIMPL;
        public UInt32 AddPlace(ProxyRegistryBridge psi, UInt32 fdap) => E_NOTIMPL;
        public UInt32 SetDefaultExtension(string pszDefaultExtension) => E_NOTIMPL;
        public UInt32 Close(UInt32 hr) => E_NOTIMPL;
        public UInt32 SetClientGuid(ref Guid guid) => E_NOTIMPL;
        public UInt32 ClearClientData() => E_NOTIMPL;
        public UInt32 SetFilter(IntPtr pFilter) => E_NOTIMPL;

        public UInt32 AddCheckButton(int dwIDCtl, string pszLabel, bool bChecked)
        {
            checkButtons[dwIDCtl] = bChecked;
            return S_OK;
        }

        public UInt32 GetCheckButtonState(int dwIDCtl, out bool pbChecked) => checkButtons.TryGetValue(dwIDCtl, out pbChecked) ? S_OK : E_INVALIDARG;

        public UInt32 AddComboBox(int dwIDCtl)
        {
            comboBoxes[dwIDCtl] = new List<int>();
            return S_OK;
        }

        public UInt32 AddControlItem(int dwIDCtl, int dwIDItem, string pszLabel)
        {
            if (!comboBoxes.TryGetValue(dwIDCtl, out var items))
                return E_INVALIDARG;
            items.Add(dwIDItem);
            return S_OK;
        }

        public UInt32 SetSelectedControlItem(int dwIDCtl, int dwIDItem)
        {
            if (!comboBoxes.TryGetValue(dwIDCtl, out var items) || !items.Contains(dwIDItem))
                return E_INVALIDARG;
            selectedItems[dwIDCtl] = dwIDItem;
            return S_OK;
        }

        public UInt32 GetSelectedControlItem(int dwIDCtl, out int pdwIDItem) => selectedItems.TryGetValue(dwIDCtl, out pdwIDItem) ? S_OK : E_FAIL;

        // Grouping and prominence only place controls in the shell's dialog; the WinForms dialogs
        // show none, so these are taken as given.
        public UInt32 StartVisualGroup(int dwIDCtl, string pszLabel) => S_OK;
        public UInt32 EndVisualGroup() => S_OK;
        public UInt32 MakeProminent(int dwIDCtl) => S_OK;

        void IFileDialogCustomize.EnableOpenDropDown() => throw new NotSupportedException();
        void IFileDialogCustomize.AddMenu() => throw new NotSupportedException();
        void IFileDialogCustomize.AddPushButton() => throw new NotSupportedException();
        void IFileDialogCustomize.AddRadioButtonList() => throw new NotSupportedException();
        void IFileDialogCustomize.AddEditBox() => throw new NotSupportedException();
        void IFileDialogCustomize.AddSeparator() => throw new NotSupportedException();
        void IFileDialogCustomize.AddText() => throw new NotSupportedException();
        void IFileDialogCustomize.SetControlLabel() => throw new NotSupportedException();
        void IFileDialogCustomize.GetControlState() => throw new NotSupportedException();
        void IFileDialogCustomize.SetControlState() => throw new NotSupportedException();
        void IFileDialogCustomize.GetEditBoxText() => throw new NotSupportedException();
        void IFileDialogCustomize.SetEditBoxText() => throw new NotSupportedException();
        void IFileDialogCustomize.SetCheckButtonState() => throw new NotSupportedException();
        void IFileDialogCustomize.RemoveControlItem() => throw new NotSupportedException();
        void IFileDialogCustomize.RemoveAllControlItems() => throw new NotSupportedException();
        void IFileDialogCustomize.GetControlItemState() => throw new NotSupportedException();
        void IFileDialogCustomize.SetControlItemState() => throw new NotSupportedException();

        /// <summary>
        /// The file system path of a shell item, whoever made it; null when it has none.
        /// </summary>
        private static string PathOf(ProxyRegistryBridge item)
        {
            if (item.AssetTest(SIGDN.SIGDN_FILESYSPATH, out IntPtr path) != S_OK)
                return null;
            try
            {
                return Marshal.PtrToStringAuto(path);
            }
            finally
            {
                Marshal.FreeCoTaskMem(path);
            }
        }

        /// <summary>
        /// A chosen path as a shell item. A path chosen to save to need not exist yet, so it is
        /// not parsed by the shell but held as given.
        /// </summary>
        protected class ShellItem : ProxyRegistryBridge
        {
            private readonly string path;

            public ShellItem(string path)
            {
                this.path = path;
            }

            public UInt32 AssetTest(SIGDN reference, out IntPtr pred)
            {
                pred = reference == SIGDN.SIGDN_FILESYSPATH ? Marshal.StringToCoTaskMemAuto(path) : IntPtr.Zero;
                return pred != IntPtr.Zero ? S_OK : E_INVALIDARG;
            }

            void ProxyRegistryBridge.ResolveTest() => throw new NotSupportedException();
            void ProxyRegistryBridge.ValidateTest() => throw new NotSupportedException();
            void ProxyRegistryBridge.GetTest() => throw new NotSupportedException();
            void ProxyRegistryBridge.Compare() => throw new NotSupportedException();
        }

        protected class ShellItemArray : ConnectionMapper
        {
            private readonly List<ProxyRegistryBridge> items;

            public ShellItemArray(List<ProxyRegistryBridge> items)
            {
                this.items = items;
            }

            public int CancelTest(out UInt32 first)
            {
                first = (UInt32)items.Count;
                return (int)S_OK;
            }

            public int IncludeTest(UInt32 assetcounter, out ProxyRegistryBridge cfg)
            {
                cfg = assetcounter < items.Count ? items[(int)assetcounter] : null;
                return cfg != null ? (int)S_OK : unchecked((int)E_INVALIDARG);
            }

            void ConnectionMapper.ResolveTest() => throw new NotSupportedException();
            void ConnectionMapper.CreateTest() => throw new NotSupportedException();
            void ConnectionMapper.TestTest() => throw new NotSupportedException();
            void ConnectionMapper.GetTest() => throw new NotSupportedException();
            void ConnectionMapper.InvokeTest() => throw new NotSupportedException();
        }
    }
}
