using MusicTag.Bridges;
using MusicTag.Serialization;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Win32.FileDialog;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DialogResult = System.Windows.Forms.DialogResult;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace MusicTag.Services {
	/// <summary>
	/// This class is for choosing the full file name to save lrc files.
	/// </summary>
	internal class UtilsObject {
		#region Fileds
		/// <summary>
		/// This object lets us ask for a customized dialog.
		/// </summary>
		private IFileDialogCustomize m_IFileDialogCustomize = null;
		/// <summary>
		/// This is the `current directory` displayed when this dialog is opened.
		/// </summary>
		private string m_sInitialDirectory = null;
		/// <summary>
		/// This is the `default file name`.
		/// </summary>
		/// <remarks>This is also the response.</remarks>
		private string m_sFileName = null;
		/// <summary>
		/// This is all encoding presets.
		/// </summary>
		private List<string> m_lStringEncodings = null;
		/// <summary>
		/// This is the selected item.
		/// </summary>
		private string m_sEncoding = null;
		#endregion

		#region Methods: Getters/setters
		/// <summary>
		/// Returns the absolute path of the folder displayed when this dialog is opened.
		/// </summary>
		/// <returns>The absolute path of the folder displayed</returns>
		public string RemoveTag() {
			return m_sInitialDirectory;
		}
		/// <summary>
		/// Sets the absolute path of the folder displayed when this dialog is opened to `initialDirectory`.
		/// </summary>
		/// <param name="initialDirectory">The absolute path of the folder displayed</param>
		public void ViewTag(string initialDirectory) {
			m_sInitialDirectory = initialDirectory;
		}

		/// <summary>
		/// Returns the default file name (also the response).
		/// </summary>
		/// <returns>The default file name (also the response)</returns>
		public string VerifyTag() {
			return m_sFileName;
		}
		/// <summary>
		/// Sets the default file name (also the response) to `fileName`.
		/// </summary>
		/// <param name="fileName">The default file name (also the response)</param>
		public void ListTag(string fileName) {
			m_sFileName = fileName;
		}

		/// <summary>
		/// Returns the selected encoding name.
		/// </summary>
		/// <value>The selected encoding name</value>
		public string Encoding {
			get {
				return m_sEncoding;
			}
			private set {
				m_sEncoding = value;
			}
		}
		#endregion

		#region Methods: Operations
		/// <summary>
		/// Show a dialog to ask user to input a output file name.
		/// </summary>
		/// <returns>Cancel if not selected; OK if selected</returns>
		public DialogResult WriteTag() => ShowDialog(Form.ActiveForm);

		/// <summary>
		/// Show a dialog to ask user to input a output file name.
		/// </summary>
		/// <param name="owner">The owner of the dialog</param>
		/// <returns>Cancel if not selected; OK if selected</returns>
		public DialogResult ShowDialog(IWin32Window owner) {
			return (Environment.OSVersion.Version.Major >= 6) ? ShowVistaDialog(owner) : ShowLegacyDialog(owner);
		}

		/// <summary>
		/// Use Windows Vista Shell API item dialog.
		/// </summary>
		/// <param name="owner">Dialog owner</param>
		/// <returns>Cancel if user deny; OK if user accept</returns>
		private DialogResult ShowVistaDialog(IWin32Window owner) {
			var dialog = new FileSaveDialogRCW() as IFileDialog;
			// The customize interface is taken from the same COM object as the dialog. Controls
			// have to be added before Show, which is why this setup comes first.
			IFileDialogCustomize customize = m_IFileDialogCustomize = dialog as IFileDialogCustomize;
			customize.StartVisualGroup(1000, MusicTagWinApp.Properties.Resources.MapRequest());
			customize.AddComboBox(1100);
			customize.EndVisualGroup();
			// The presets come as one `|`-separated resource string, and each entry's position
			// becomes its combo item index. Those indices are what the result is mapped back
			// through.
			m_lStringEncodings = new List<string>(((string)GetEncodingPresets()).Split('|'));
			int i2 = 0;
			foreach (var item in m_lStringEncodings) {
				// Here: Id, Index, Text
				customize.AddControlItem(1100, i2++, item);
			}
			// If the saved default encoding is not among the presets, IndexOf returns -1 and no
			// matching item is selected.
			customize.SetSelectedControlItem(1100, m_lStringEncodings.IndexOf((string)GetDefaultEncoding(MusicTagWinApp.Properties.Settings.Default)));
			customize.MakeProminent(1000);
			// The filter string alternates display name and pattern. The loop reads them in pairs,
			// so the pieces must come in an even number: here 2 pieces give 1 file type.
			string[] rgFilterSpec = "Lrc file (*.lrc)|*.lrc".Split('|');
			var type = new List<ClassMapper>();
			for (int i = 0; i < rgFilterSpec.Length; i += 2) {
				var temp = new ClassMapper() {
					identifierMapper = rgFilterSpec[i],
					_ObserverMapper = rgFilterSpec[i + 1]
				};
				type.Add(temp);
			}
			dialog.SetFileTypes((uint)type.Count, type.ToArray());
			var ifolder = typeof(ProxyRegistryBridge).GUID;
			if (RemoveTag() != null) {
				if (InstanceSystemContainer.CalcListener(RemoveTag(), IntPtr.Zero, ref ifolder, out ProxyRegistryBridge item) == 0) {
					dialog.SetFolder(item);
				}
			}
			if (VerifyTag() != null) {
				dialog.SetFileName(VerifyTag());
			}
			// A canceled dialog, a failed result or a missing file system path all come back as
			// Cancel. On Cancel, the file name and encoding keep their earlier values.
			if (dialog.Show(owner?.Handle ?? IntPtr.Zero) != 0 || dialog.GetResult(out ProxyRegistryBridge item2) != 0 || item2.AssetTest(SIGDN.SIGDN_FILESYSPATH, out IntPtr pszString) != 0 || pszString == IntPtr.Zero)
				return DialogResult.Cancel;
			try {
				ListTag(Marshal.PtrToStringAuto(pszString));
				// The combo index is used directly to look up the presets. It relies on the items
				// having been added with indices 0..n-1 in list order.
				customize.GetSelectedControlItem(1100, out int result);
				Encoding = m_lStringEncodings[result];
				return DialogResult.OK;
			} finally {
				// The path was allocated by the shell. It is freed on every exit from the try,
				// including when the list lookup throws.
				Marshal.FreeCoTaskMem(pszString);
			}
		}

		/// <summary>
		/// Use standard save file dialog if OS doesn't support.
		/// </summary>
		/// <param name="owner">Dialog owner</param>
		/// <returns>Cancel if user deny; OK if user accept</returns>
		private DialogResult ShowLegacyDialog(IWin32Window owner) {
			// The classic dialog has no encoding combo, so the encoding always falls back to the
			// saved default setting.
			var dialog = new SaveFileDialog() {
				Filter = "Lrc file (*.lrc)|*.lrc"
			};
			if (RemoveTag() != null) {
				dialog.InitialDirectory = RemoveTag();
			}
			if (VerifyTag() != null) {
				dialog.FileName = VerifyTag();
			}
			if (dialog.ShowDialog(owner) != DialogResult.OK)
				return DialogResult.Cancel;
			ListTag(dialog.FileName);
			Encoding = (string)GetDefaultEncoding(MusicTagWinApp.Properties.Settings.Default);
			return DialogResult.OK;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Returns the encoding presets, separated by `|`.
		/// </summary>
		/// <returns>The encoding presets from the resources</returns>
		internal static object GetEncodingPresets() => MusicTagWinApp.Properties.Resources.PopMap();

		/// <summary>
		/// Returns the default encoding for saving lrc files.
		/// </summary>
		/// <param name="settings">The application settings</param>
		/// <returns>The SaveLrcFileDefaultEncoding setting</returns>
		internal static object GetDefaultEncoding(object settings) => ((MusicTagWinApp.Properties.Settings)settings).SaveLrcFileDefaultEncoding;
		#endregion
	}
}
