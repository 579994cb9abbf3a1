/*
 * Reports progress for a form's taskbar button through a taskbar COM object, skipping calls once
 * the form is disposed; state changes are only sent when they differ from the last state sent.
 */
using System.Windows.Forms;
using MusicTagWinApp.Win32.Taskbar;

namespace MusicTag.Containers
{
    class FilterQueue
    {
        private Form _form;
        private readonly ITaskbarList4 _taskbarList;
        /// <summary>
        /// Null until the first state is sent, so the first SearchParameter call always reaches the
        /// taskbar.
        /// </summary>
        private TaskbarProgressBarStatus? _lastState;

        public FilterQueue(Form task)
        {
            _form = task;
            _taskbarList = (ITaskbarList4)new CTaskbarList();
        }

        public void CalcParameter(int res_max, int flags_result)
        {
            // Reading Handle on a disposed form would throw, so the update is dropped instead.
            if (!_form.IsDisposed)
            {
                _taskbarList.SetProgressValue(_form.Handle, (ulong)res_max, (ulong)flags_result);
            }

        }

        public void SearchParameter(TaskbarProgressBarStatus i)
        {
            if (!_form.IsDisposed)
            {
                // Repeating the current state makes no taskbar call.
                if (_lastState != i)
                {
                    _taskbarList.SetProgressState(_form.Handle, i);
                    _lastState = i;
                }
            }

        }

    }
}
