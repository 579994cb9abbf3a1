/*
 * Declares two sequential-layout structs for native calls. ParamsMapper packs a 4-byte mask, two
 * uints, a pointer, an inline 260-char Unicode string and 4-byte options. ClassMapper holds two
 * wide-string pointers and is the element type IFileDialog.SetFileTypes takes.
 */
using MusicTag.Bridges;
using MusicTag.Serialization;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Stubs
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct ParamsMapper
    {
        [MarshalAs(UnmanagedType.U4)]
        internal MusicTagWinApp.Win32.Taskbar.ThumbButtonMask _ValueMapper;
        internal uint setterMapper;
        internal uint _BroadcasterMapper;
        internal IntPtr m_ServiceMapper;

        /// <summary>
        /// Marshaled inline, so longer strings are cut to 259 chars plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string advisorMapper;

        [MarshalAs(UnmanagedType.U4)]
        internal MusicTagWinApp.Win32.Taskbar.ThumbButtonOptions m_ReaderMapper;
    };
}

namespace MusicTag.Serialization
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct ClassMapper
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string identifierMapper;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string _ObserverMapper;
    }
}
