// Stand-in for the shell's TaskbarList COM object (CLSID 56FDF344-FD6D-11d0-958A-006097C9A090),
// which Mono can't create. On hosts other than Windows the build compiles it under the class name
// the program creates, CTaskbarList, in place of the COM class declared in Win32/ComClasses.cs.
// There is no taskbar button to draw on: it keeps the progress state and value given for each window.
using System;
using System.Collections.Generic;

namespace MusicTagWinApp.Win32.Taskbar
{
    internal class CTaskbarList : ITaskbarList4
    {
        private readonly Dictionary<IntPtr, (TaskbarProgressBarStatus state, ulong completed, ulong total)> progress = new Dictionary<IntPtr, (TaskbarProgressBarStatus, ulong, ulong)>();

        public void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal)
        {
            lock (progress)
            {
                progress.TryGetValue(hwnd, out var p);
                // As on the taskbar, a value shown while there is no bar or an indeterminate one
                // turns it into a normal bar.
                progress[hwnd] = (p.state == TaskbarProgressBarStatus.NoProgress || p.state == TaskbarProgressBarStatus.Indeterminate ? TaskbarProgressBarStatus.Normal : p.state, ullCompleted, ullTotal);
            }
        }

        public void SetProgressState(IntPtr hwnd, TaskbarProgressBarStatus tbpFlags)
        {
            lock (progress)
            {
                progress.TryGetValue(hwnd, out var p);
                progress[hwnd] = (tbpFlags, p.completed, p.total);
            }
        }

        void ITaskbarList4.HrInit() => throw new NotSupportedException();
        void ITaskbarList4.AddTab() => throw new NotSupportedException();
        void ITaskbarList4.DeleteTab() => throw new NotSupportedException();
        void ITaskbarList4.ActivateTab() => throw new NotSupportedException();
        void ITaskbarList4.SetActiveAlt() => throw new NotSupportedException();
        void ITaskbarList4.MarkFullscreenWindow() => throw new NotSupportedException();
    }
}
