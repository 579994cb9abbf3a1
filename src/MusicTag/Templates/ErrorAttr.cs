/*
 * Lets the user pick one or more folders and keeps the results. Callers may set an initial folder
 * with RestartItem and a default folder with CountItem, then call ConnectItem or LoginItem. After
 * OK they read the paths from CollectMethod and the checkbox state from RevertItem. The COM path
 * requests folders backed by the file system and can add a checkbox. It converts each chosen shell
 * item to a file system path and skips items that fail conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MusicTag.Consumers;
using MusicTagWinApp;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Managers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Resolver;
using MusicTagWinApp.Win32.FileDialog;

namespace MusicTag.Templates
{
	internal class ErrorAttr
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ManageItem()
		{
			return m_InitialFolder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RestartItem(string key)
		{
			m_InitialFolder = key;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string NewItem()
		{
			return m_DefaultFolder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CountItem(string instance)
		{
			m_DefaultFolder = instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RevertItem()
		{
			return m_CheckButtonChecked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetCheckButtonChecked(bool isChecked)
		{
			m_CheckButtonChecked = isChecked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<string> CollectMethod()
		{
			return m_SelectedPaths;
		}

		/// <summary>
		/// Uses the active form as owner; when no form is active the dialog opens without an owner
		/// window.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DialogResult ConnectItem(bool isspec, bool iscaller = true)
		{
			return LoginItem(Form.ActiveForm, isspec, iscaller);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DialogResult LoginItem(IWin32Window asset, bool updateresult, bool istag = true)
		{
			// Major version 6 and above uses the COM dialog with multi-select and the checkbox;
			// older systems fall back to FolderBrowserDialog, which ignores both flags. Each showing
			// starts with an empty list, so only this call's picks are returned.
			CollectMethod().Clear();
			if (Environment.OSVersion.Version.Major >= 6)
			{
				return ShowVistaFolderDialog(asset, updateresult, istag);
			}
			return ShowLegacyFolderDialog(asset);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DialogResult ShowVistaFolderDialog(IWin32Window owner, bool multiSelect, bool showCheckButton)
		{
			IFileOpenDialog fileOpenDialog = new FileOpenDialogRCW() as IFileOpenDialog;
			FOS options;
			fileOpenDialog.GetOptions(out options);
			// The options read from the dialog are extended rather than replaced, so its own
			// defaults stay in effect.
			options |= FOS.FOS_PICKFOLDERS | FOS.FOS_FORCEFILESYSTEM | FOS.FOS_NOVALIDATE | FOS.FOS_NOTESTFILECREATE | FOS.FOS_DONTADDTORECENT;
			if (multiSelect)
			{
				options |= FOS.FOS_ALLOWMULTISELECT;
			}
			fileOpenDialog.SetOptions(options);
			if (showCheckButton)
			{
				m_Customize = fileOpenDialog as IFileDialogCustomize;
				// Checkbox id 1 starts in the last recorded state, so the box keeps its value
				// between showings. The same id is read back after the dialog closes.
				m_Customize.AddCheckButton(1, Resources.PrintDecorator(), RevertItem());
			}
			// One GUID variable serves both folder lookups below.
			Guid itemGuid = typeof(OrderCodeContainer).GUID;
			OrderCodeContainer initialFolder;
			// The initial folder and the default folder are each applied only when set and when
			// the lookup returns 0. A failed lookup is ignored.
			if (ManageItem() != null && SetterDispatcherConsumer.CountPublisher(ManageItem(), IntPtr.Zero, ref itemGuid, out initialFolder) == 0)
			{
				fileOpenDialog.SetFolder(initialFolder);
			}
			OrderCodeContainer defaultFolder;
			if (NewItem() != null && SetterDispatcherConsumer.CountPublisher(NewItem(), IntPtr.Zero, ref itemGuid, out defaultFolder) == 0)
			{
				fileOpenDialog.SetDefaultFolder(defaultFolder);
			}
			InstanceResolver results;
			uint count;
			// The conditions short-circuit. A failed Show, failed GetResults, failed count, or a
			// count of zero each return Cancel.
			if (fileOpenDialog.Show(owner != null ? owner.Handle : IntPtr.Zero) != 0u || fileOpenDialog.GetResults(out results) != 0u || results.CallPool(out count) != 0 || count <= 0u)
			{
				return DialogResult.Cancel;
			}
			for (uint index = 0u; index < count; index++)
			{
				OrderCodeContainer item;
				IntPtr path;
				// An item that cannot be read or has no file system path is skipped. For example,
				// if three items are chosen and one fails, two paths are kept and the result is
				// still OK.
				if (results.CollectPool(index, out item) == 0 && item.NewReg(SIGDN.SIGDN_FILESYSPATH, out path) == 0u && path != IntPtr.Zero)
				{
					try
					{
						CollectMethod().Add(Marshal.PtrToStringAuto(path));
					}
					finally
					{
						Marshal.FreeCoTaskMem(path);
					}
				}
			}
			// If every chosen item failed conversion, the call reports Cancel even though the user
			// confirmed.
			if (!CollectMethod().Any<string>())
			{
				return DialogResult.Cancel;
			}
			bool isChecked = false;
			// When no checkbox was added and m_Customize is null, isChecked stays false and false
			// is recorded.
			m_Customize?.GetCheckButtonState(1, out isChecked);
			SetCheckButtonChecked(isChecked);
			return DialogResult.OK;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DialogResult ShowLegacyFolderDialog(IWin32Window owner)
		{
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
			{
				if (ManageItem() != null)
				{
					folderBrowserDialog.SelectedPath = ManageItem();
				}
				if (folderBrowserDialog.ShowDialog(owner) != DialogResult.OK)
				{
					return DialogResult.Cancel;
				}
				// The legacy dialog adds exactly one path and leaves the recorded checkbox state
				// unchanged.
				CollectMethod().Add((string)CreateProducer(folderBrowserDialog));
				return DialogResult.OK;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateProducer(object a)
		{
			// Reads the folder the user confirmed in the legacy dialog.
			return ((FolderBrowserDialog)a).SelectedPath;
		}

		private IFileDialogCustomize m_Customize;

		private string m_InitialFolder;

		private string m_DefaultFolder;

		private bool m_CheckButtonChecked;

		/// <summary>
		/// CollectMethod returns this same instance. Any reference a caller holds is emptied when
		/// the next showing begins.
		/// </summary>
		private readonly List<string> m_SelectedPaths = new List<string>();
	}
}
