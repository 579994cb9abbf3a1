/*
 * Shows progress on the taskbar button of a form's window through an ITaskbarList4 instance. One
 * method sends a completed/total value and another sends a progress state, and both do nothing
 * once the form is disposed. The state method remembers the last state it sent, so sending the
 * same state again makes no further taskbar call.
 */
using MusicTagWinApp.Win32.Taskbar;
using System;
using System.Windows.Forms;

namespace MusicTagWinApp.Writers {
    class DatabaseConsumerWriter {
        private Form _form;

        private readonly ITaskbarList4 _taskbarList;
        /// <summary>
        /// Null until the first state is sent, so the first SetMethod call always reaches the
        /// taskbar.
        /// </summary>
        private TaskbarProgressBarStatus? _lastState;

        private ITaskbarList4 TaskbarList {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _taskbarList;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetMethod(
            int completed,
            int    total
        ) {
            if ( !_form.IsDisposed ) {
                // The bar shows completed over total, so 3 and 10 fill it to 30 percent.
                CancelException(
                    a    : TaskbarList,
                    hwnd : _form.Handle,
                    ullCompleted    : (ulong) completed,
                    ullTotal        : (ulong)total
                );
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetMethod( TaskbarProgressBarStatus state ) {
            if ( !_form.IsDisposed )
            if ( _lastState == null || _lastState != state ) {
                TaskbarList.SetProgressState( _form.Handle, state );
                _lastState = state;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RevertProducer() => true;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SortException() => false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CancelException( object a, IntPtr hwnd, ulong ullCompleted, ulong ullTotal ) {
            ( a as ITaskbarList4 ).SetProgressValue( hwnd, ullCompleted, ullTotal );
        }

    }
}
