/*
 * Shows a save dialog for .lrc files and records the chosen path and text encoding. Callers set
 * the starting folder and file name with PostMethod and ReflectMethod, call UpdateMethod or
 * TestMethod, and on OK read the path from RateMethod and the encoding from Encoding. On Windows
 * major version 6 and later a COM save dialog is used, with an added combo box listing encodings
 * from a resource string. Older systems use SaveFileDialog and take the encoding from the saved
 * default setting. A cancelled or failed dialog returns Cancel and leaves the file name and
 * encoding unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MusicTag.Consumers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Managers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Win32.FileDialog;
using IFileDialog = MusicTagWinApp.Win32.FileDialog.IFileDialog;

namespace MusicTag.Services
{
    internal class RoleAttr
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AssetMethod()
        {
            return _InitialDirectory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PostMethod(string directory)
        {
            _InitialDirectory = directory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RateMethod()
        {
            return _FileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReflectMethod(string init)
        {
            _FileName = init;
        }

        public string Encoding
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Encoding;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _Encoding = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogResult UpdateMethod()
        {
            // Form.ActiveForm is null when no form of this application is active. The dialog then
            // opens with no owner: the COM branch passes IntPtr.Zero as the handle.
            return TestMethod(Form.ActiveForm);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogResult TestMethod(IWin32Window def)
        {
            if (Environment.OSVersion.Version.Major >= 6)
            {
                return ShowVistaSaveDialog(def);
            }

            return ShowLegacySaveDialog(def);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DialogResult ShowVistaSaveDialog(IWin32Window owner)
        {
            IFileDialog fileDialog = new FileSaveDialogRCW() as IFileDialog;
            _Customize = fileDialog as IFileDialogCustomize;
            // Group id 1000 wraps combo box id 1100. The same ids are used later to make the group
            // prominent and to read the selection back.
            _Customize.StartVisualGroup(1000, Resources.VisitObserver());
            _Customize.AddComboBox(1100);
            _Customize.EndVisualGroup();
            int num = 0;
            // Items are added with ids 0, 1, 2 in list order, so an item id equals its index in
            // m_Encodings. The encoding is later looked up by that index.
            m_Encodings = Resources.ChangeFacade().Split(new char[] {'|'}).ToList<string>();
            foreach (string encoding in m_Encodings)
            {
                _Customize.AddControlItem(1100, num++, encoding);
            }

            // IndexOf returns -1 when the saved default encoding is not in the resource list.
            _Customize.SetSelectedControlItem(1100, m_Encodings.IndexOf(Settings.Default.SaveLrcFileDefaultEncoding));
            _Customize.MakeProminent(1000);
            // The filter string alternates description and pattern, and the loop takes them two at
            // a time. This one string yields a single entry, "Lrc file (*.lrc)" with "*.lrc", so
            // the count passed is 1.
            string[] array3 = "Lrc file (*.lrc)|*.lrc".Split(new char[] {'|'});
            List<IdentifierAttrManager> list = new List<IdentifierAttrManager>();
            for (int j = 0; j < array3.Length; j += 2)
            {
                IdentifierAttrManager identifierAttrManager = new IdentifierAttrManager
                {
                    m_StructCode = array3[j],
                    m_UtilsCode = array3[j + 1]
                };
                list.Add(identifierAttrManager);
            }

            fileDialog.SetFileTypes(Convert.ToUInt32(list.Count), list.ToArray());
            if (AssetMethod() != null)
            {
                Guid itemGuid = typeof(OrderCodeContainer).GUID;
                OrderCodeContainer folder;
                // The folder is applied only when the lookup returns 0. Any other result leaves
                // the dialog at its own starting location.
                if (SetterDispatcherConsumer.CountPublisher(AssetMethod(), IntPtr.Zero, ref itemGuid, out folder) == 0)
                {
                    fileDialog.SetFolder(folder);
                }
            }

            if (RateMethod() != null)
            {
                fileDialog.SetFileName(RateMethod());
            }

            OrderCodeContainer result;
            // A nonzero result from Show, whether the user cancelled or the call failed, is
            // reported as Cancel, as is a failed GetResult.
            if (fileDialog.Show(owner != null ? owner.Handle : IntPtr.Zero) != 0u || fileDialog.GetResult(out result) != 0u)
            {
                return DialogResult.Cancel;
            }

            IntPtr path;
            // The path comes back as unmanaged memory. It is copied into a managed string before
            // the finally block frees it with FreeCoTaskMem.
            if (result.NewReg(SIGDN.SIGDN_FILESYSPATH, out path) != 0u || path == IntPtr.Zero)
            {
                return DialogResult.Cancel;
            }

            try
            {
                ReflectMethod(Marshal.PtrToStringAuto(path));
                int selected;
                // The combo box selection is read after Show returns, so it reflects what the user
                // left selected when confirming.
                _Customize.GetSelectedControlItem(1100, out selected);
                Encoding = m_Encodings[selected];
                return DialogResult.OK;
            }
            finally
            {
                Marshal.FreeCoTaskMem(path);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DialogResult ShowLegacySaveDialog(IWin32Window owner)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Lrc file (*.lrc)|*.lrc"
            };
            if (AssetMethod() != null)
            {
                saveFileDialog.InitialDirectory = AssetMethod();
            }

            if (RateMethod() != null)
            {
                saveFileDialog.FileName = RateMethod();
            }

            if (saveFileDialog.ShowDialog(owner) != DialogResult.OK)
            {
                return DialogResult.Cancel;
            }

            ReflectMethod(saveFileDialog.FileName);
            // The legacy dialog has no encoding control, so the saved default setting is always
            // reported.
            Encoding = Settings.Default.SaveLrcFileDefaultEncoding;
            return DialogResult.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListProducer(object a)
        {
            // Converts a list of filter entries to the array form that SetFileTypes takes.
            return ((List<IdentifierAttrManager>)a).ToArray();
        }

        /// <summary>
        /// Reassigned on every COM dialog showing, and refers to the same object as that showing's
        /// dialog.
        /// </summary>
        private IFileDialogCustomize _Customize;

        private string _InitialDirectory;

        private string _FileName;

        /// <summary>
        /// Rebuilt from the resource string on every COM dialog showing.
        /// </summary>
        private List<string> m_Encodings;

        /// <summary>
        /// Written only by the two show methods, through Encoding's private setter.
        /// </summary>
        private string _Encoding;
    }
}
