using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MusicTagWinApp
{
	/// <summary>
	/// What the file list shows: the folders it was filled from, or, in any-file mode, the single
	/// files that were opened or dropped. It is kept across runs in <see cref="AppSettingData"/>.
	/// </summary>
	[Serializable]
	internal class ListViewFileSetting
	{
		private readonly List<ListViewFileSettingFileInfo> list = new List<ListViewFileSettingFileInfo> { new ListViewFileSettingFileInfo() };

		private readonly List<string> anyFileList = new List<string>();

		/// <summary>
		/// Lookup of anyFileList; it is not serialized, so ResetListSet builds it after loading.
		/// </summary>
		[NonSerialized]
		private HashSet<string> anyFileSet;

		/// <summary>
		/// The folder entries and, as the one entry without a folder, the any-file entry.
		/// </summary>
		public List<ListViewFileSettingFileInfo> List => list;

		private ListViewFileSettingFileInfo AnyFile => list.Find(f => f.IsAnyFile());

		public void ResetListSet() => anyFileSet = new HashSet<string>(anyFileList);

		public bool IsAnyFileMode() => !AnyFile.Disabled;

		public IEnumerable<string> ToAnyFilePathList() => anyFileList.ToArray();

		/// <summary>
		/// The enabled folders; each keeps its own IncludeSubDir for the search.
		/// </summary>
		public IEnumerable<ListViewFileSettingFileInfo> ToDirPathList() => list.Where(f => !f.IsAnyFile() && !f.Disabled).ToArray();

		public void AddForAnyFile(string path)
		{
			if (anyFileSet.Add(path))
				anyFileList.Add(path);
		}

		public bool RemoveForAnyFile(string path) => anyFileSet.Remove(path) && anyFileList.Remove(path);

		/// <summary>
		/// A listed file was renamed; folders need nothing, as the file stays in its folder.
		/// </summary>
		public void UpdateForAnyFile(string oldPath, string newPath)
		{
			if (RemoveForAnyFile(oldPath))
				AddForAnyFile(newPath);
		}

		public void ClearForAnyFile(bool disabled)
		{
			anyFileList.Clear();
			anyFileSet.Clear();
			AnyFile.Disabled = disabled;
		}

		/// <summary>
		/// Adds a folder and leaves any-file mode. The first folder of a list without a main one
		/// becomes the main folder, which the window title names.
		/// </summary>
		public void AddForDir(ListViewFileSettingFileInfo info)
		{
			ClearForAnyFile(true);
			list.RemoveAll(f => f.DirPath == info.DirPath);
			info.IsMain = !list.Exists(f => f.IsMain);
			list.Add(info);
		}

		public void RemoveForDir(ListViewFileSettingFileInfo info) => list.Remove(info);

		/// <summary>
		/// Turns every folder off for any-file mode; they stay listed, so Manage directories can
		/// turn them on again.
		/// </summary>
		public void DisableForDir()
		{
			foreach (ListViewFileSettingFileInfo info in list.Where(f => !f.IsAnyFile()))
			{
				info.Disabled = true;
				info.IsMain = false;
			}
		}

		public void EnableForAnyFile() => AnyFile.Disabled = false;

		/// <summary>
		/// Empties the list for a new folder choice.
		/// </summary>
		public void Clear()
		{
			list.RemoveAll(f => !f.IsAnyFile());
			ClearForAnyFile(true);
		}
	}

	[Serializable]
	internal class ListViewFileSettingFileInfo
	{
		public string DirPath { get; set; }

		public bool IncludeSubDir { get; set; }

		public bool Disabled { get; set; }

		public bool IsMain { get; set; }

		public bool IsAnyFile() => DirPath == null;
	}

	/// <summary>
	/// The state that is saved with BinaryFormatter when the window closes and read back when it
	/// is shown.
	/// </summary>
	[Serializable]
	internal class AppSettingData
	{
		public static string AppSettingDataPath => Path.Combine(Application.LocalUserAppDataPath, "AppSettingData.dat");

		public ListViewFileSetting ListViewFileSetting;
	}
}
