/*
 * Asks the user where to save an .lrc file and in which encoding. ReflectTokenizer, or
 * CompareTokenizer with the active form, shows the COM save dialog on major version 6 and above
 * and a SaveFileDialog otherwise. Both start from the folder and name set through CountTokenizer
 * and FindTokenizer. On OK the chosen full path replaces the stored file name, readable through
 * CloneTokenizer, and Encoding takes the combo box choice, or on the legacy path the
 * SaveLrcFileDefaultEncoding setting. On Cancel neither value changes.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using MusicTagWinApp.Win32.FileDialog;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;
using MusicTag.Strategies;
using MusicTag.Filters;

namespace MusicTag.Maps
{
    class SpecificationRulesMap
    {
        private IFileDialogCustomize dialogCustomize;
        private string initialDirectory;
        private string fileName;
        /// <summary>
        /// Rebuilt on each COM showing; list positions equal the combo item ids, so a selected id
        /// indexes straight back into it.
        /// </summary>
        private List<string> encodings;

        #region 保存文件的路径、文件名、文件类型/编码

        public string ResetTokenizer()
        {
            return initialDirectory;
        }

        public void CountTokenizer(string value)
        {
            initialDirectory = value;
        }

        public string CloneTokenizer()
        {
            return fileName;
        }

        public void FindTokenizer(string value)
        {
            fileName = value;
        }

        /// <summary>
        /// Null until the first showing that ends in OK.
        /// </summary>
        public string Encoding { get; private set; }
        #endregion

        /// <summary>
        /// 保存文件的路径、文件名、文件类型及编码
        /// </summary>
        public DialogResult CompareTokenizer()
        {
            return ReflectTokenizer(Form.ActiveForm);
        }

        /// <summary>
        /// 保存文件的路径、文件名、文件类型及编码
        /// </summary>
        /// <param name="owner">模式父级</param>
        public DialogResult ReflectTokenizer(IWin32Window owner)
        {
            if (Environment.OSVersion.Version.Major >= 6)   // Version on Windows XP is 5.1
                return InterruptTokenizer(owner);
            else
                return PatchTokenizer(owner);
        }

        /// <summary>
        /// The argument must be a Settings instance or the cast throws.
        /// </summary>
        internal static object ManageException(object a)
        {
            return ((Settings)a).SaveLrcFileDefaultEncoding;
        }

        /// <summary>
        /// Copies the native string into a managed one; freeing the pointer is left to the caller.
        /// </summary>
        internal static object DisableException(IntPtr a)
        {
            return Marshal.PtrToStringAuto(a);
        }

        internal static object ResetException(object a)
        {
            return ((FileDialog)a).FileName;
        }
        #region VistaDialog

        /// <summary>
        /// 以 Wv之后的样式保存文件的路径、文件名、文件类型
        /// </summary>
        private DialogResult InterruptTokenizer(IWin32Window owner)
        {
            IFileDialog fileDialog = new FileSaveDialogRCW() as IFileDialog;

            dialogCustomize = fileDialog as IFileDialogCustomize;
            // Group 1000 holds combo box 1100, and these ids are reused below to fill, preselect
            // and read the combo.
            dialogCustomize.StartVisualGroup(1000, Resources.OrderConfig());
            dialogCustomize.AddComboBox(1100);
            dialogCustomize.EndVisualGroup();

            int index = 0;
            // Items are added with ids counting from zero, so a resource value like "A|B|C" gives
            // ids 0, 1 and 2 for A, B and C.
            encodings = Resources.RevertConfig().Split('|').ToList();
            foreach (string str in encodings)
            {
                dialogCustomize.AddControlItem(1100, index++, str);
            }
            // The preselected item is the one whose text equals the saved default encoding, found
            // by position in the same list.
            dialogCustomize.SetSelectedControlItem(1100, encodings.IndexOf((string)ManageException(Settings.Default)));
            dialogCustomize.MakeProminent(1000);

            // Name and pattern come in pairs: the split gives "Lrc file (*.lrc)" and "*.lrc", so
            // the loop runs once (i = 0) and builds one file type.
            string[] cfgarr = "Lrc file (*.lrc)|*.lrc".Split('|');
            var GetGuidList = new List<DefinitionGetterID>();
            for (int i = 0; i < cfgarr.Length; i += 2)
            {
                DefinitionGetterID PO = new DefinitionGetterID
                {
                    m_ServerFactory = cfgarr[i],
                    _SystemFactory = cfgarr[i + 1]
                };
                GetGuidList.Add(PO);
            }
            fileDialog.SetFileTypes((uint)GetGuidList.Count, GetGuidList.ToArray());

            if (ResetTokenizer() != null)
            {
                Guid Int_eventArg = typeof(TestsFactory).GUID;
                // As in the folder picker, only a zero return sets the start folder.
                int ret = ExporterInitializerStrategy.FindExpression(ResetTokenizer(), IntPtr.Zero, ref Int_eventArg, out TestsFactory Int_item);
                if (ret == 0x0000000)
                    fileDialog.SetFolder(Int_item);
            }
            if (CloneTokenizer() != null)
            {
                fileDialog.SetFileName(CloneTokenizer());
            }

            // Any non-zero return or a null path pointer yields Cancel; short-circuiting means
            // each call runs only after the one before it succeeded.
            if (fileDialog.Show(owner?.Handle ?? IntPtr.Zero) != 0x0000000 ||
                fileDialog.GetResult(out TestsFactory item) != 0x0000000 ||
                item.LogoutParser(SIGDN.SIGDN_FILESYSPATH, out IntPtr iptrPath) != 0x0000000 ||
                iptrPath == IntPtr.Zero)
                return DialogResult.Cancel;

            try
            {
                // The path is copied before the finally block frees the native memory, which also
                // runs on the return.
                FindTokenizer((string)DisableException(iptrPath));
                dialogCustomize.GetSelectedControlItem(1100, out int temp);
                // temp is the selected item id, which equals its index in encodings because of how
                // the items were added.
                Encoding = encodings[temp];

                return DialogResult.OK;
            }
            finally
            {
                Marshal.FreeCoTaskMem(iptrPath);
            }
        }
        #endregion

        #region LegecyDialog

        /// <summary>
        /// 以 至Wv之前的样式保存文件的路径、文件名、文件类型
        /// </summary>
        private DialogResult PatchTokenizer(IWin32Window owner)
        {
            // The legacy path offers the same single .lrc filter but no encoding choice.
            SaveFileDialog sfd = new SaveFileDialog
            {
                Filter = "Lrc file (*.lrc)|*.lrc"
            };
            if (ResetTokenizer() != null)
            {
                sfd.InitialDirectory = ResetTokenizer();
            }
            if (CloneTokenizer() != null)
            {
                sfd.FileName = CloneTokenizer();
            }
            if (sfd.ShowDialog(owner) != DialogResult.OK)
                return DialogResult.Cancel;

            FindTokenizer((string)ResetException(sfd));
            // Without a combo box, the encoding comes from the saved default setting.
            Encoding = Settings.Default.SaveLrcFileDefaultEncoding;
            return DialogResult.OK;
        }
        #endregion
    }
}
