using MusicTag.Bridges;
using MusicTag.Serialization;
using System;
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Win32.FileDialog
{
    /// <summary>
    /// The form of name IShellItem.GetDisplayName returns; the file system path is the one read.
    /// </summary>
    enum SIGDN : uint
    {
        /// <summary>
        /// Passed to GetDisplayName to get the file system path; a shell item with no file system
        /// path cannot give this form.
        /// </summary>
        SIGDN_FILESYSPATH = 0x80058000
    }

    /// <summary>
    /// Matches IFileOpenDialog: IFileDialog's slots again, same order and signatures, then
    /// GetResults. Methods return the HRESULT.
    /// </summary>
    [ComImport]
    [Guid("D57C7288-D4AD-4768-BE02-9D969532D960")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IFileOpenDialog
    {
        /// <summary>
        /// With PreserveSig a failing HRESULT is returned, not thrown, so every caller must check
        /// it. A cancelled dialog also returns a failure code here.
        /// </summary>
        [PreserveSig] UInt32 Show([In, Optional] IntPtr hwndOwner);
        /// <summary>
        /// cFileTypes must equal the length of rgFilterSpec, because the array is marshalled as a
        /// bare C array that carries no length.
        /// </summary>
        [PreserveSig] UInt32 SetFileTypes([In] UInt32 cFileTypes, [In, MarshalAs(UnmanagedType.LPArray)] ClassMapper[] rgFilterSpec);
        /// <summary>
        /// The index is one-based, as in the shell's IFileDialog.
        /// </summary>
        [PreserveSig] UInt32 SetFileTypeIndex([In] UInt32 iFileType);
        [PreserveSig] UInt32 GetFileTypeIndex(out UInt32 piFileType);
        [PreserveSig] UInt32 Advise([In, MarshalAs(UnmanagedType.Interface)] IntPtr pfde, out UInt32 pdwCookie);
        [PreserveSig] UInt32 Unadvise([In] UInt32 dwCookie);
        [PreserveSig] UInt32 SetOptions([In] FOS fos);
        [PreserveSig] UInt32 GetOptions(out FOS fos);
        /// <summary>
        /// Without PreserveSig, a failing HRESULT from this slot is thrown as an exception instead
        /// of returned.
        /// </summary>
        void SetDefaultFolder([In, MarshalAs(UnmanagedType.Interface)] ProxyRegistryBridge psi);
        [PreserveSig] UInt32 SetFolder([In, MarshalAs(UnmanagedType.Interface)] ProxyRegistryBridge psi);
        [PreserveSig] UInt32 GetFolder([MarshalAs(UnmanagedType.Interface)] out ProxyRegistryBridge ppsi);
        [PreserveSig] UInt32 GetCurrentSelection([MarshalAs(UnmanagedType.Interface)] out ProxyRegistryBridge ppsi);
        [PreserveSig] UInt32 SetFileName([In, MarshalAs(UnmanagedType.LPWStr)] string pszName);
        [PreserveSig] UInt32 GetFileName([MarshalAs(UnmanagedType.LPWStr)] out string pszName);
        [PreserveSig] UInt32 SetTitle([In, MarshalAs(UnmanagedType.LPWStr)] string pszTitle);
        [PreserveSig] UInt32 SetOkButtonLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszText);
        [PreserveSig] UInt32 SetFileNameLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszLabel);
        [PreserveSig] UInt32 GetResult([MarshalAs(UnmanagedType.Interface)] out ProxyRegistryBridge ppsi);
        [PreserveSig] UInt32 AddPlace([In, MarshalAs(UnmanagedType.Interface)] ProxyRegistryBridge psi, UInt32 fdap);
        [PreserveSig] UInt32 SetDefaultExtension([In, MarshalAs(UnmanagedType.LPWStr)] string pszDefaultExtension);
        /// <summary>
        /// Closes a dialog that is showing; hr becomes the result that Show returns.
        /// </summary>
        [PreserveSig] UInt32 Close([MarshalAs(UnmanagedType.Error)] UInt32 hr);
        [PreserveSig] UInt32 SetClientGuid([In] ref Guid guid);
        [PreserveSig] UInt32 ClearClientData();
        [PreserveSig] UInt32 SetFilter([MarshalAs(UnmanagedType.Interface)] IntPtr pFilter);
        /// <summary>
        /// This is the one slot IFileOpenDialog adds after IFileDialog's, so it must stay last.
        /// </summary>
        [PreserveSig] UInt32 GetResults([MarshalAs(UnmanagedType.Interface)] out ConnectionMapper ppenum);
    }

    /// <summary>
    /// Matches IFileDialogCustomize, taken from the dialog object with a cast. The parameterless
    /// placeholders keep the slots of the methods not called, so the order must not change.
    /// </summary>
    [ComImport]
    [Guid("E6FDD21A-163F-4975-9C8C-A69F1BA37034")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IFileDialogCustomize
    {
        void EnableOpenDropDown();
        void AddMenu();
        void AddPushButton();
        /// <summary>
        /// dwIDCtl is an id the program picks; the same id is later passed to AddControlItem and
        /// GetSelectedControlItem.
        /// </summary>
        [PreserveSig] UInt32 AddComboBox([In] int dwIDCtl);
        void AddRadioButtonList();
        [PreserveSig] UInt32 AddCheckButton([In] int dwIDCtl, [In, MarshalAs(UnmanagedType.LPWStr)] string pszLabel, [In, MarshalAs(UnmanagedType.Bool)] bool bChecked);
        void AddEditBox();
        void AddSeparator();
        void AddText();
        void SetControlLabel();
        void GetControlState();
        void SetControlState();
        void GetEditBoxText();
        void SetEditBoxText();
        /// <summary>
        /// pbChecked holds a usable value only when the returned HRESULT signals success.
        /// </summary>
        [PreserveSig] UInt32 GetCheckButtonState([In] int dwIDCtl, [MarshalAs(UnmanagedType.Bool)] out bool pbChecked);
        void SetCheckButtonState();
        [PreserveSig] UInt32 AddControlItem([In] int dwIDCtl, [In] int dwIDItem, [In, MarshalAs(UnmanagedType.LPWStr)] string pszLabel);
        void RemoveControlItem();
        void RemoveAllControlItems();
        void GetControlItemState();
        void SetControlItemState();
        [PreserveSig] UInt32 GetSelectedControlItem([In] int dwIDCtl, out int pdwIDItem);
        [PreserveSig] UInt32 SetSelectedControlItem([In] int dwIDCtl, [In] int dwIDItem);
        /// <summary>
        /// Controls added between this call and EndVisualGroup are shown together under pszLabel.
        /// </summary>
        [PreserveSig] UInt32 StartVisualGroup([In] int dwIDCtl, [In, MarshalAs(UnmanagedType.LPWStr)] string pszLabel);
        [PreserveSig] UInt32 EndVisualGroup();
        [PreserveSig] UInt32 MakeProminent([In] int dwIDCtl);
    }
}
