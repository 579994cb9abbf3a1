/*
 * Sequential Unicode struct laid out for native marshaling field for field, so field order and
 * sizes must stay fixed.
 */
using System;
using System.Runtime.InteropServices;
using MusicTagWinApp.Win32.Taskbar;

namespace MusicTagWinApp.Identifiers
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct GetterServiceID
    {
        [MarshalAs(UnmanagedType.U4)]
        internal ThumbButtonMask _IdentifierService;
        internal uint m_PredicateService;
        internal uint m_PrinterService;

        internal IntPtr _MockService;
        /// <summary>
        /// Inline 260-character UTF-16 buffer; longer text is cut to fit when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string _ValueService;
        [MarshalAs(UnmanagedType.U4)]
        internal ThumbButtonOptions methodService;
    };
}
