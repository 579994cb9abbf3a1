/*
 * Shows a save dialog for an .lrc file and records the chosen path and a text encoding name. On
 * Windows major version 6 or later it builds a COM save dialog with a combo box of encoding names
 * taken from a '|'-separated resource, preselecting the stored default. Older systems get the
 * WinForms SaveFileDialog, and the stored default is used as the encoding. Callers set the
 * starting folder and suggested name through RegisterAdapter and PopAdapter, show the dialog, and
 * after OK read the path from CompareAdapter and the choice from Encoding.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using MusicTagWinApp.Common;
using MusicTagWinApp.Filters;
using MusicTagWinApp.Win32.FileDialog;
using MusicTagWinApp.Properties;

namespace MusicTag.Licensing
{
    class TemplateProduct
    {
        /// <summary>
        /// Kept as a field so the combo box selection can still be read after Show returns.
        /// </summary>
        IFileDialogCustomize customize;

        /// <summary>
        /// Null leaves the starting folder to the dialog; otherwise the Vista path resolves it to a
        /// shell item and the legacy path uses it as InitialDirectory.
        /// </summary>
        private string initialDirectory;
        public string ExcludeAdapter()
        {
            return initialDirectory;
        }
        public void RegisterAdapter(string ident)
        {
            initialDirectory = ident;
        }

        /// <summary>
        /// Holds the suggested name going in and the chosen path coming out, so an OK result
        /// overwrites whatever the caller set.
        /// </summary>
        string fileName;
        public string CompareAdapter()
        {
            return fileName;
        }
        public void PopAdapter(string i)
        {
            fileName = i;
        }

        /// <summary>
        /// Combo items are added in this list's order, so a selected index maps straight back to a
        /// name here.
        /// </summary>
        List<string> encodings;

        string encoding;
        public string Encoding
        {
            get => this.encoding;
            // Only the two show paths assign it, and only on OK.
            private set => this.encoding = value;
        }

        public DialogResult EnableAdapter()
        {
            // ActiveForm is null when none of the application's forms is active, and the Vista
            // path then passes IntPtr.Zero as owner.
            return TestAdapter(Form.ActiveForm);
        }
        public DialogResult TestAdapter(IWin32Window first)
        {
            if (Environment.OSVersion.Version.Major >= 6)
            {
                return ShowVistaDialog(first);
            }
            else
            {
                return ShowLegacyDialog(first);
            }
        }
        private DialogResult ShowVistaDialog(IWin32Window owner)
        {
            IFileDialog dialog = new FileSaveDialogRCW() as IFileDialog;

            customize = dialog as IFileDialogCustomize;
            // Group 1000 holds combo box 1100; both ids are reused below to fill, select,
            // highlight and read the control.
            customize.StartVisualGroup(1000, (string)VisitClient());
            customize.AddComboBox(1100);
            customize.EndVisualGroup();

            int index = 0;
            // Item ids follow list positions, so "A|B|C" gives items 0, 1 and 2.
            encodings = Resources.DestroyAdvisor().Split(new char[]
            {
                '|'
            }).ToList();
            foreach (string name in encodings)
            {
                customize.AddControlItem(1100, index++, name);
            }
            customize.SetSelectedControlItem(1100,
                encodings.IndexOf(Settings.Default.SaveLrcFileDefaultEncoding));
            customize.MakeProminent(1000);

            // The filter string alternates display name and pattern, so stepping by 2 turns ["Lrc
            // file (*.lrc)", "*.lrc"] into one file type.
            string[] array = "Lrc file (*.lrc)|*.lrc".Split(new char[]
            {
                '|'
            });
            List<StructIdentifierLicense> list = new List<StructIdentifierLicense>();
            for (int num = 0; num < array.Length; num += 2)
            {
                StructIdentifierLicense filterSpec = default(StructIdentifierLicense);
                filterSpec.schemaResolver = array[num];
                filterSpec.mockResolver = array[num + 1];
                list.Add(filterSpec);
            }
            dialog.SetFileTypes((uint)list.Count, list.ToArray());

            if (this.ExcludeAdapter() != null)
            {
                Guid iid = typeof(ValInterpreterFilter).GUID;
                // A return of 0 is taken as success; on any other value no starting folder is set.
                if (AttrResolver.FindSystem(this.ExcludeAdapter(), IntPtr.Zero, ref iid, out ValInterpreterFilter item) == 0)
                {
                    dialog.SetFolder(item);
                }
            }
            if (this.CompareAdapter() != null)
            {
                dialog.SetFileName(this.CompareAdapter());
            }
            // Any nonzero return from Show, such as a cancel, ends in DialogResult.Cancel.
            if (dialog.Show(owner == null ? IntPtr.Zero : owner.Handle) == 0)
            {
                if (dialog.GetResult(out ValInterpreterFilter result) == 0)
                {
                    // The path string is allocated by COM, so it is copied into a managed string
                    // first and freed in the finally block even if a later step throws.
                    if (result.ComputeExporter(SIGDN.SIGDN_FILESYSPATH, out IntPtr ptr) == 0 && ptr != IntPtr.Zero)
                    {
                        try
                        {
                            this.PopAdapter(Marshal.PtrToStringAuto(ptr));

                            customize.GetSelectedControlItem(1100, out int selected);
                            this.Encoding = encodings[selected];
                            return DialogResult.OK;
                        }
                        finally
                        {
                            Marshal.FreeCoTaskMem(ptr);
                        }
                    }
                }
            }
            return DialogResult.Cancel;
        }
               

        private DialogResult ShowLegacyDialog(IWin32Window key)
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                Filter = "Lrc file (*.lrc)|*.lrc"
            };

            if (this.ExcludeAdapter() != null)
            {
                dialog.InitialDirectory = this.ExcludeAdapter();
            }

            if (this.CompareAdapter() != null)
            {
                dialog.FileName = this.CompareAdapter();
            }

            if (dialog.ShowDialog(key) == DialogResult.OK)
            {
                this.PopAdapter(dialog.FileName);

                // This path has no encoding picker, so the stored default is the result.
                this.Encoding = Settings.Default.SaveLrcFileDefaultEncoding;
                return DialogResult.OK;
            }
            return DialogResult.Cancel;
        }

       public TemplateProduct()
        {
        }
        
        static internal bool RemoveClient()
        {
            return true;
        }
        static internal bool CollectClient()
        {
            return false;
        }
        /// <summary>
        /// Supplies the label of the encoding group; the Vista path casts it to string.
        /// </summary>
        static internal object VisitClient()
        {
            return Resources.InitFactory();
        }

    }
}
