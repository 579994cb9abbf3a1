/*
 * Declares the flag and response enums used with the Windows common file dialog, and the
 * IFileDialog COM interface itself. Its members follow the native vtable order starting with Show,
 * so they cannot be reordered. Shell items travel as ProxyRegistryBridge and file-type filters as
 * ClassMapper arrays.
 */
using MusicTag.Bridges;
using MusicTag.Serialization;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Win32.FileDialog
{
    // CDCONTROLSTATEF
    enum CDCONTROLSTATE : uint
    {
        CDCS_INACTIVE = 0x00000000,
        CDCS_ENABLED = 0x00000001,
        CDCS_VISIBLE = 0x00000002,
        /// <summary>
        /// Bitwise OR of the two flags above: 1 | 2 = 3.
        /// </summary>
        CDCS_ENABLEDVISIBLE = 0x00000003
    }

    // FOS FLAGS    
    [Flags]
    enum FOS : uint
    {
        /// <summary>
        /// The Flags attribute lets options be combined, for example FOS_ALLOWMULTISELECT |
        /// FOS_FILEMUSTEXIST = 0x200 | 0x1000 = 0x1200.
        /// </summary>
        FOS_ALLNONSTORAGEITEMS = 0x00000080,
        FOS_ALLOWMULTISELECT = 0x00000200,
        FOS_CREATEPROMPT = 0x00002000,
        FOS_DEFAULTNOMINIMODE = 0x20000000,
        FOS_DONTADDTORECENT = 0x02000000,
        FOS_FILEMUSTEXIST = 0x00001000,
        FOS_FORCEFILESYSTEM = 0x00000040,
        FOS_FORCESHOWHIDDEN = 0x10000000,
        FOS_HIDEMRUPLACES = 0x00020000,
        FOS_HIDEPINNEDPLACES = 0x00040000,
        FOS_NOCHANGEDIR = 0x00000008,
        FOS_NODEREFERENCELINKS = 0x00100000,
        FOS_NOREADONLYRETURN = 0x00008000,
        FOS_NOTESTFILECREATE = 0x00010000,
        FOS_NOVALIDATE = 0x00000100,
        FOS_OVERWRITEPROMPT = 0x00000002,
        FOS_PATHMUSTEXIST = 0x00000800,
        /// <summary>
        /// Makes the dialog pick folders rather than files.
        /// </summary>
        FOS_PICKFOLDERS = 0x00000020,
        FOS_SHAREAWARE = 0x00004000,
        FOS_STRICTFILETYPES = 0x00000004
    }

    enum FileDialogAddPlacement
    {
        /// <summary>
        /// The implicit values are Bottom = 0 and Top = 1; AddPlace takes the placement as a
        /// UInt32, so cast before passing it.
        /// </summary>
        Bottom,
        Top
    }

    enum FileDialogEventOverwriteResponse
    {
        /// <summary>
        /// The implicit values are 0, 1 and 2, and the share-violation enum below uses the same
        /// numbering.
        /// </summary>
        Default,
        Accept,
        Refuse
    }

    enum FileDialogEventShareViolationResponse
    {
        Default,
        Accept,
        Refuse
    }

    [ComImport]
    [Guid("42F85136-DB7E-439C-85F1-E4075D135FC8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IFileDialog
    {
        /// <summary>
        /// PreserveSig returns the dialog's HRESULT directly, so a user cancel arrives as a failure
        /// code rather than an exception; IntPtr.Zero shows the dialog without an owner window.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [PreserveSig]
        UInt32 Show([In, Optional] IntPtr hwndOwner);

        /// <summary>
        /// cFileTypes tells the dialog how many entries of rgFilterSpec to read.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetFileTypes(
            [In] UInt32 cFileTypes,
            [In, MarshalAs(UnmanagedType.LPArray)] ClassMapper[] rgFilterSpec);
        /// <summary>
        /// The index is one-based into the list given to SetFileTypes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetFileTypeIndex([In] UInt32 iFileType);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 GetFileTypeIndex(out UInt32 piFileType);
        /// <summary>
        /// The cookie written here is what Unadvise takes to detach the same handler.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 Advise([In, MarshalAs(UnmanagedType.Interface)] IntPtr pfde, out UInt32 pdwCookie);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 Unadvise([In] UInt32 dwCookie);
        /// <summary>
        /// Replaces the whole option set, so read it with GetOptions and OR in new flags to keep
        /// the existing ones.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetOptions([In] FOS fos);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 GetOptions(out FOS fos);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetDefaultFolder([In, MarshalAs(UnmanagedType.Interface)] ProxyRegistryBridge psi);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetFolder([In, MarshalAs(UnmanagedType.Interface)] ProxyRegistryBridge psi);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 GetFolder([MarshalAs(UnmanagedType.Interface)] out ProxyRegistryBridge ppsi);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 GetCurrentSelection([MarshalAs(UnmanagedType.Interface)] out ProxyRegistryBridge ppsi);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetFileName([In, MarshalAs(UnmanagedType.LPWStr)] string pszName);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 GetFileName([MarshalAs(UnmanagedType.LPWStr)] out string pszName);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetTitle([In, MarshalAs(UnmanagedType.LPWStr)] string pszTitle);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetOkButtonLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszText);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetFileNameLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszLabel);
        /// <summary>
        /// Gives the chosen item once Show has returned success.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 GetResult([MarshalAs(UnmanagedType.Interface)] out ProxyRegistryBridge ppsi);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 AddPlace([In, MarshalAs(UnmanagedType.Interface)] ProxyRegistryBridge psi, UInt32 fdap);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetDefaultExtension(
            [In, MarshalAs(UnmanagedType.LPWStr)] string pszDefaultExtension);
        /// <summary>
        /// Closes an open dialog, and hr becomes the value Show returns.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 Close([MarshalAs(UnmanagedType.Error)] UInt32 hr);
        /// <summary>
        /// The client GUID keys the state the dialog keeps between uses, and ClearClientData
        /// removes what is stored for it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetClientGuid([In] ref Guid guid);
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 ClearClientData();
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        UInt32 SetFilter([MarshalAs(UnmanagedType.Interface)] IntPtr pFilter);
    }
}
