/*
 * Lays out one taskbar thumbnail-toolbar button in declared field order, so the order and
 * marshaling of every field must match what native code reads.
 */
using System.Runtime.InteropServices;
using static MusicTagWinApp.Win32.Taskbar;

namespace MusicTag.Dictionaries
{
    /// <summary>
    ///   Describes a button of a taskbar thumbnail toolbar.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct InitializerItemDic
    {

        [MarshalAs(UnmanagedType.U4)]
        internal ThumbButtonMask merchantFactory; //THUMBBUTTONMASK

        internal uint _ReaderFactory;
        internal uint valueFactory;
        internal nint _PropertyFactory;

        /// <summary>
        /// Inlined as a fixed 260-char UTF-16 buffer; longer text is truncated to leave room for
        /// the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string threadFactory;

        [MarshalAs(UnmanagedType.U4)]
        internal ThumbButtonOptions m_WrapperFactory;

    }

}
