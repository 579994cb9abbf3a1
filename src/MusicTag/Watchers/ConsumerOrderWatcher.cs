/*
 * Drives the Windows taskbar progress indicator for one form through the ITaskbarList4 COM
 * interface created in the constructor. Both update methods do nothing once the form is disposed,
 * and a progress state is sent only when it differs from the last one sent.
 */
using System.Windows.Forms;

using MusicTagWinApp.Win32.Taskbar;

namespace MusicTag.Watchers
{
    internal class ConsumerOrderWatcher
    {
        private Form _form = null;
        private readonly ITaskbarList4 _taskbarList = null;
        /// <summary>
        /// Null until a state is first sent, so the first CalculateCustomer call always reaches the
        /// taskbar.
        /// </summary>
        private TaskbarProgressBarStatus? _lastState = null;

        private ITaskbarList4 GetTaskbarList()
        {
            return _taskbarList;
        }

        public ConsumerOrderWatcher(Form form)
        {
            _form = form;
            _taskbarList = (ITaskbarList4)new CTaskbarList();
        }

        public void CustomizeCustomer(int value, int maximum)
        {
            if (!_form.IsDisposed)
            {
                // For example, value 25 with maximum 100 shows a quarter-filled bar.
                GetTaskbarList().SetProgressValue(_form.Handle, (ulong)value, (ulong)maximum);
            }
        }
        public void CalculateCustomer(TaskbarProgressBarStatus state)
        {
            if (!_form.IsDisposed)
            {
                if (_lastState != state)
                {
                    GetTaskbarList().SetProgressState(_form.Handle, state);
                    _lastState = state;
                }
            }
        }
    }
}
