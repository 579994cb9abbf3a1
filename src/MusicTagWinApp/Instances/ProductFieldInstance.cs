using MusicTagWinApp.Win32.Taskbar;
using System;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
	/// <summary>
	/// Wraps an <see cref="ITaskbarList4"/> object to show progress on the taskbar button of a form.
	/// </summary>
	internal class ProductFieldInstance
	{
		// Private fields - the form that will display the progress bar, and the object that supports it
		private readonly ITaskbarList4 adapterObject;

		// Stores the current state
		private TaskbarProgressBarStatus? m_CreatorObject;
		/// <summary>
		/// Dereferenced without a null check; must be set before either public method is called.
		/// </summary>
		private Form m_FacadeObject;

		public ProductFieldInstance(Form form)
		{
			m_FacadeObject = form;
			adapterObject = (ITaskbarList4)new CTaskbarList();
		}

		private ITaskbarList4 CountTag()
		{
			return adapterObject;
		}

		public void LogoutTag(int spec_size, int ord)
		{
			// Handle on a disposed form would throw, so the value is sent only while the form is
			// alive.
			if (!DeleteInstance(m_FacadeObject))
			{
				// Arguments go straight through: spec_size is the completed amount, ord the total;
				// negative ints wrap to huge ulongs.
				CountTag().SetProgressValue(m_FacadeObject.Handle, (ulong)spec_size, (ulong)ord);
			}
		}

		public void ChangeTag(TaskbarProgressBarStatus ident)
		{
			//Only set the state if it's been changed and
			//if the form hasn't been disposed
			if (!m_FacadeObject.IsDisposed && m_CreatorObject != ident)
			{
				AwakeInstance(CountTag(), m_FacadeObject.Handle, ident);
				// Recorded only after the call returns, so if SetProgressState throws, the next
				// call with the same state is tried again instead of being skipped.
				m_CreatorObject = ident;
			}
		}

		internal static bool DeleteInstance(object control)
		{
			return ((Control)control).IsDisposed;
		}

		internal static void AwakeInstance(object taskbarList, IntPtr hwnd, TaskbarProgressBarStatus tbpFlags)
		{
			((ITaskbarList4)taskbarList).SetProgressState(hwnd, tbpFlags);
		}
	}
}
