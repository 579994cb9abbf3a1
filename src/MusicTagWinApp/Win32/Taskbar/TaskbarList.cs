using System;
using System.Runtime.InteropServices;

namespace MusicTagWinApp.Win32.Taskbar
{
    /// <summary>
    /// TBPFLAG: the values are the shell's, passed straight to SetProgressState.
    /// </summary>
    internal enum TaskbarProgressBarStatus
    {
        NoProgress = 0,
        Indeterminate = 0x1,
        Normal = 0x2
    }

    /// <summary>
    /// THUMBBUTTONMASK and THUMBBUTTONFLAGS, the field types of the thumbnail button struct.
    /// </summary>
    internal enum ThumbButtonMask : uint
    {
    }

    internal enum ThumbButtonOptions : uint
    {
    }

    /// <summary>
    /// Matches the shell's ITaskbarList4. COM calls methods by slot position, so the placeholders
    /// keep the slots of ITaskbarList, ITaskbarList2 and ITaskbarList3 before the progress calls.
    /// </summary>
    [ComImport]
    [Guid("c43dc798-95d1-4bea-9030-bb99e2983a1a")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ITaskbarList4
    {
        void HrInit();
        void AddTab();
        void DeleteTab();
        void ActivateTab();
        void SetActiveAlt();
        void MarkFullscreenWindow();

        void SetProgressValue(IntPtr hwnd, UInt64 ullCompleted, UInt64 ullTotal);
        void SetProgressState(IntPtr hwnd, TaskbarProgressBarStatus tbpFlags);
    }
}
