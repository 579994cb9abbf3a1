/*
 * Native layout of one taskbar thumbnail button: mask, id, bitmap index, icon handle, a fixed
 * 260-character tooltip and flags, with both enum fields marshalled as 4-byte unsigned values.
 */
using System;
using System.Runtime.InteropServices;
using MusicTagWinApp.Win32;

#pragma warning disable CS1591
namespace MusicTag.Rules
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct GlobalAuthenticationRule
    {
        [MarshalAs(UnmanagedType.U4)]
        internal Taskbar.ThumbButtonMask adapterCode;
        internal uint _IdentifierCode;
        internal uint m_ModelCode;
        internal IntPtr exceptionCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string m_ComposerCode;
        [MarshalAs(UnmanagedType.U4)]
        internal Taskbar.ThumbButtonOptions _DicCode;
    }
}
