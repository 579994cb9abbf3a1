/*
 * Handles the form's batch, settings and help menu commands. Three handlers pass a menu item's Tag
 * on as a SOURCE. Most batch handlers share a pattern: confirm with the selection count, collect
 * the selection through GetSelectedFiles, and ask about read-only files through
 * AskToWriteReadOnlyFiles, where null cancels. They then create a MerchantSystemContainer bound to
 * the taskbar progress, run the work and call CheckSystem last. When exactly one row is selected,
 * the handlers act on the loaded item in m_MessageField instead, saving its lyric text or its
 * picture.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MusicTag.Services;
using MusicTag.States;
using MusicTagWinApp.Adapter;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Exporters;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Roles;
using MusicTagWinApp.Web;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// The Tag is read only when the sender is a ToolStripMenuItem, so the same handler can be
        /// wired to other controls without a cast failure. A missing Tag reaches PostInterceptor as
        /// null. CloneStub and CollectStub do the same for ManageInterceptor and PrintInterceptor.
        /// </summary>
        private void PatchStub(object task, EventArgs cust)
        {
            object sour;
            if (task is ToolStripMenuItem)
                sour = (task as ToolStripMenuItem).Tag;
            else
                sour = null;

            if (sour != null)
                PostInterceptor((SOURCE)sour);
            else
                PostInterceptor(null);
        }

        private void CloneStub(object setup, EventArgs visitor)
        {
            object sour;
            if (setup is ToolStripMenuItem)
                sour = (setup as ToolStripMenuItem).Tag;
            else
                sour = null;

            if (sour != null)
                ManageInterceptor((SOURCE)sour);
            else
                ManageInterceptor(null);
        }

        private void CollectStub(object first, EventArgs token)
        {
            object sour;
            if (first is ToolStripMenuItem)
                sour = (first as ToolStripMenuItem).Tag;
            else
                sour = null;

            if (sour != null)
                PrintInterceptor((SOURCE)sour);
            else
                PrintInterceptor(null);
        }

        private void ForgotStub(object asset, EventArgs pred)
        {
            MerchantGlobal[] allAccountInfo;
            string copypath;

            // A multi-row selection runs a confirmed batch through PopStub. A single row saves the
            // lyric text box for the loaded item. With zero rows nothing happens.
            if (_ConsumerSystem.SelectedItems.Count > 1)
            {
                //排除多選
                if (DatabaseMapper.VisitContainer(string.Format(Resources.DefineMap(), _ConsumerSystem.SelectedItems.Count) +
                    "\n" + CancelInterceptor())) {
                    // The container is created only after the user confirms, so declining the
                    // prompt starts no progress and never reaches CheckSystem.
                    allAccountInfo = GetSelectedFiles();

                    var exclude = new MerchantSystemContainer(GetTaskbarProgress());
                    PopStub(allAccountInfo, exclude);
                    exclude.CheckSystem();
                }
            }
            else if (_ConsumerSystem.SelectedItems.Count == 1) {
                //排除選取(單一)                            
                if (m_MessageField != null && m_MessageField.IsOpened() && File.Exists(m_MessageField.GetPath()) && !string.IsNullOrWhiteSpace(m_IdentifierField.Text))
                {
                    try {
                        //排除歌詞
                        var currFile = new UtilsObject();
                        // The target path is built from the audio file's directory and full name,
                        // passed through DatabaseMapper into currFile. RemoveTag supplies the
                        // folder and PatchValue the file name, joined with a backslash.
                        FileInfo fi = new FileInfo(m_MessageField.GetPath());

                        currFile.ViewTag(DatabaseMapper.PrintContainer(fi.DirectoryName));
                        currFile.ListTag(DatabaseMapper.DisableContainer(fi.FullName, m_MessageField));

                        copypath = currFile.RemoveTag() + "\\" + PatchValue(currFile);
                        // When the target already exists, nothing is written unless WriteTag
                        // returns OK. The write then goes to the path from VerifyTag, using
                        // currFile's Encoding as a code page, so the final path and encoding come
                        // from that step.
                        if (File.Exists(copypath)) {
                            if (DialogResult.OK == currFile.WriteTag()) {
                                File.WriteAllText(currFile.VerifyTag(), m_IdentifierField.Text, Encoding.GetEncoding(currFile.Encoding));
                            }
                        }
                        else
                        {
                            // A new file uses the encoding selected by the
                            // SaveLrcFileDefaultEncoding setting and is reported with its path.
                            // Overwrites through the WriteTag branch give no such report.
                            File.WriteAllText(copypath, m_IdentifierField.Text, (Encoding)ListValue(Settings.Default.SaveLrcFileDefaultEncoding));
                            CustomizeValue(string.Format(Resources.FillDic(), copypath));
                        }
                    }
                    catch (Exception ex) {
                        // Any failure from the path building or the writes is shown as a bare
                        // message box, and the handler returns normally.
                        MessageBox.Show(ex.Message);
                    }
                }
                else {
                    // This is reached when there is no loaded item, the item fails IsOpened, its
                    // file is missing, or the lyric text is blank.
                    DatabaseMapper.ReflectContainer(Resources.RemoveDic());
                }
            }
        }

        private void ExcludeStub(object res, EventArgs connection)
        {
            MerchantGlobal[] allAccountInfo;
            MerchantSystemContainer output;

            // The multi-row branch mirrors ForgotStub but runs SelectStub. A single row takes the
            // interactive SetStub(true) route, which shows a save dialog.
            if (_ConsumerSystem.SelectedItems.Count > 1)
            {
                //排除多選
                if (DatabaseMapper.VisitContainer(string.Format(Resources.AddMap(), _ConsumerSystem.SelectedItems.Count) + "\n" + CancelInterceptor())) {
                    allAccountInfo = GetSelectedFiles();
                    
                    output = new MerchantSystemContainer(GetTaskbarProgress());
                    SelectStub(allAccountInfo, output);
                    output.CheckSystem();
                }
            }
            else if (_ConsumerSystem.SelectedItems.Count == 1) {
                //排除選取(單一)
                SetStub(true);
            }
        }

        /// <summary>
        /// This writes the picture at index m_PictureIndex from the loaded item. When isi is true,
        /// the user picks the target in a save dialog and an existing file may be replaced. When
        /// isi is false, the picture goes next to the audio file and an existing file is never
        /// overwritten.
        /// </summary>
        private void SetStub(bool isi)
        {
            if (m_MessageField != null && m_MessageField.IsOpened() && File.Exists(m_MessageField.GetPath()))
            {
                try {
                    // The "allpicturedata" entry must be exactly a List of TestsRegistry. Anything
                    // else becomes null and is reported through TestMap, like an out-of-range
                    // m_PictureIndex.
                    List<ConfigDescriptorState.TestsRegistry> pictfields = m_MessageField["allpicturedata"] as List<ConfigDescriptorState.TestsRegistry>;
                    if (pictfields != null && m_PictureIndex < pictfields.Count) {
                        var pict = pictfields[m_PictureIndex];
                        // The output folder comes from DisableValue on the loaded item, not from
                        // GetPath. Only the base file name is taken from GetPath.
                        string outdir = Path.GetDirectoryName((string)DisableValue(m_MessageField));
                        var outfilename = Path.GetFileNameWithoutExtension(m_MessageField.GetPath());
                        // The extension comes from the picture's MimeType, with ".jpg" as
                        // the fallback. For example, song.mp3 in C:\m gives C:\m\song.jpg.
                        var outfile = outdir + "\\" + outfilename + DatabaseMapper.PublishContainer(pict.MimeType, ".jpg");

                        if (isi) {
                            // The filter is set only when one exists for the MIME type. Otherwise
                            // the dialog keeps whatever filter it had before.
                            var filter = DatabaseMapper.InterruptContainer(pict.MimeType);
                            if (!string.IsNullOrWhiteSpace(filter)) {
                                m_ComparatorSystem.Filter = filter;
                            }
                            m_ComparatorSystem.InitialDirectory = outdir;
                            m_ComparatorSystem.FileName = outfilename;
                            // A cancelled dialog writes nothing and reports nothing.
                            if (DialogResult.OK == m_ComparatorSystem.ShowDialog()) {
                                File.WriteAllBytes(m_ComparatorSystem.FileName, pict.Data);
                            }
                        }
                        else {
                            // The automatic path writes only when MimeType is non-null and
                            // Width and Height are both positive. Otherwise it
                            // reports that there is no picture.
                            if (pict.MimeType != null && pict.Width > 0 && pict.Height > 0)
                            {
                                //輸出
                                if (!File.Exists(outfile))
                                {
                                    // The success message is shown only after a real write. If the
                                    // file already exists, the branch ends silently.
                                    File.WriteAllBytes(outfile, pict.Data);
                                    DatabaseMapper.RestartContainer(Resources.ExcludeDic());
                                }
                            }
                            else
                            {
                                DatabaseMapper.ReflectContainer(Resources.TestMap());
                            }
                        }

                    }
                    else {
                        DatabaseMapper.ReflectContainer(Resources.TestMap());
                    }
                }
                catch (Exception ex) {
                    // Every exception, including I/O errors from WriteAllBytes, is reported
                    // through ReflectContainer with the CloneValue and RevertMap texts before the
                    // exception message.
                    DatabaseMapper.ReflectContainer(string.Format("{0}, {1}: {2}", CloneValue(), Resources.RevertMap(), ex.Message));
                }
            }
            else
            {
                DatabaseMapper.ReflectContainer(Resources.TestMap());
            }
        }
       
        private void FillStub(object last, EventArgs map)
        {
            var configDlg = new InterceptorDescriptorAdapter();

            if (configDlg.ShowDialog() == DialogResult.OK)
            {
                // The selection is read only after the dialog closes with OK, so a cancelled
                // dialog touches no files.
                MerchantGlobal[] allAccountInfo = GetSelectedFiles();
                var cht_toggle = false;
                // AskToWriteReadOnlyFiles returns null when the user cancels, which aborts the whole
                // operation. If SavesToFileOnly is true, that question is skipped and cht_toggle stays
                // false.
                if (!configDlg.SavesToFileOnly())
                {
                    var chtRslt = AskToWriteReadOnlyFiles(allAccountInfo);
                    if (!chtRslt.HasValue)
                        return;
                    cht_toggle = chtRslt.Value;
                }

                var output = new MerchantSystemContainer(GetTaskbarProgress());
                // Only each entry's _TestsGlobal path reaches MatchFiles. StopStub is called back
                // with a target path and an existence flag for each result.
                configDlg.MatchFiles(allAccountInfo.Select(ki => ki._TestsGlobal).ToArray(), output, cht_toggle, new Action<(string To, bool IsExist)>(StopStub));
                output.CheckSystem();
            }
        }

        private void ConcatStub(object spec, EventArgs reg)
        {
            var configDlg = new EventRulesSchema();
            if (configDlg.ShowDialog() == DialogResult.OK)
            {
                var allAccountInfo = GetSelectedFiles();
                // Unlike FillStub, the read-only question is always asked here. GetValueOrDefault
                // yields false on cancel, but the HasValue check returns before that value is
                // used.
                var chtRslt = AskToWriteReadOnlyFiles(allAccountInfo);
                var cht_toggle = chtRslt.GetValueOrDefault();
                if (!chtRslt.HasValue)
                    return;

                // Created before the branch so both paths report into the same progress container,
                // which CheckSystem then finishes.
                var output = new MerchantSystemContainer(GetTaskbarProgress());
                if (MapValue(configDlg))
                {
                    configDlg.EnableField(allAccountInfo.Select(ki => ki._TestsGlobal).ToArray(),
                        output,
                        cht_toggle, new Action<(string, bool)>(DisableStub));
                }
                else
                {
                    // The reader needs the form in singletonRegistry and its path tuples set
                    // before FindField runs, because the same array is passed in and PostBridge is
                    // its callback. Each tuple holds the path, a null target name, and
                    // m_InstanceGlobal.
                    var reader = new SerializerInterceptorReader();
                    reader.singletonRegistry = this;
                    reader.m_AuthenticationRegistry = allAccountInfo.Select(ki => (ki._TestsGlobal, default(string), ki.m_InstanceGlobal)).ToArray();
                    configDlg.FindField(reader.m_AuthenticationRegistry,
                        output,
                        GetListViewFileSetting(), new Action<(string, bool)>(reader.PostBridge));
                }
                output.CheckSystem();
            }
        }

        private void MoveStub(object sender, EventArgs visitor)
        {
            // Converts tags between character forms. Here the chscht_handle flag is false, and the
            // labelled menu text says TagsChtToChs. CalculateStub is identical except for the
            // flag, which is true there, and its confirmation call.
            var selectCount = _ConsumerSystem.SelectedItems.Count;
            if (selectCount == 0 || !StartValue(string.Format(Resources.ResolveMap(), selectCount) + "(" + _RoleField.GetString("menuStrip1.Batch.TagsChtToChs") + ")\n" + CancelInterceptor()))
                return;

            var additionalData = new Dictionary<string, object>() { { "chscht_handle", false } };
            // The container is built before the read-only question. A cancel there returns without
            // calling CheckSystem on it.
            var output = new MerchantSystemContainer(GetTaskbarProgress());
            MerchantGlobal[] allAccountInfo = GetSelectedFiles();
            var typeRslt = AskToWriteReadOnlyFiles(allAccountInfo);
            if (!typeRslt.HasValue)
                return;

            // The final false is passed unchanged in both tag-conversion handlers.
            InvokeInterceptor(allAccountInfo, output, additionalData, typeRslt.Value, false);
            output.CheckSystem();
        }

        private void CalculateStub(object instance, EventArgs vis)
        {
            var selectCount = _ConsumerSystem.SelectedItems.Count;
            if (selectCount == 0 || !DatabaseMapper.VisitContainer(string.Format(Resources.ResolveMap(), selectCount) + "(" + _RoleField.GetString("menuStrip1.Batch.TagsChsToCht") + ")\n" + CancelInterceptor()))
                return;

            var additionalData = new Dictionary<string, object>() { { "chscht_handle", true } };
            var output = new MerchantSystemContainer(GetTaskbarProgress());
            MerchantGlobal[] allAccountInfo = GetSelectedFiles();
            var typeRslt = AskToWriteReadOnlyFiles(allAccountInfo);
            if (!typeRslt.HasValue)
                return;

            InvokeInterceptor(allAccountInfo, output, additionalData, typeRslt.Value, false);
            output.CheckSystem();
        }

        private void ReadStub(object asset, EventArgs col)
        {
            // Renames files rather than tags. ReadStub passes false as the direction to
            // IncludeInterceptor and UpdateStub passes true. Both skip the prompt entirely when
            // nothing is selected.
            var selectCount = _ConsumerSystem.SelectedItems.Count;
            if (selectCount == 0) return;

            if (DatabaseMapper.VisitContainer(
                    string.Format(Resources.InstantiateMap(), selectCount) + "(" + _RoleField.GetString("menuStrip1.Batch.FilenameChtToChs") + ")\n" + CancelInterceptor()))
            {
                var output = new MerchantSystemContainer(GetTaskbarProgress());
                (string from, string to, int code)[] fromToCode = (from ki in GetSelectedFiles() select (ki._TestsGlobal, default(string), ki.m_InstanceGlobal)).ToArray();
                IncludeInterceptor(fromToCode, output, false);
                output.CheckSystem();
            }
        }

        private void UpdateStub(object res, EventArgs visitor)
        {
            var selectCount = _ConsumerSystem.SelectedItems.Count;
            if (selectCount == 0) return;

            if (DatabaseMapper.VisitContainer(
                    string.Format(Resources.InstantiateMap(), selectCount) + "(" + _RoleField.GetString("menuStrip1.Batch.FilenameChsToCht") + ")\n" + CancelInterceptor()))
            {
                var output = new MerchantSystemContainer(GetTaskbarProgress());
                (string from, string to, int code)[] fromToCode = (from ki in GetSelectedFiles() select (ki._TestsGlobal, default(string), ki.m_InstanceGlobal)).ToArray();
                IncludeInterceptor(fromToCode, output, true);
                output.CheckSystem();
            }
        }

        private void RestartStub(object init, EventArgs map)
        {
            var configDlg = new WorkerComparatorImporter();
            if (configDlg.ShowDialog() == DialogResult.OK)
            {
                // Both checks run after OK, and each result acts independently. StopGlobal
                // triggers a click on _SpecificationSystem, and PrepareGlobal reapplies the
                // tray-related window state.
                if (configDlg.StopGlobal())
                    _SpecificationSystem.PerformClick();

                if (configDlg.PrepareGlobal())
                {
                    // For example, when the window is minimized and MinimizeToNotiArea is on,
                    // Visible becomes false. In every other case the form stays visible.
                    Visible = !(WindowState == FormWindowState.Minimized && Settings.Default.MinimizeToNotiArea);
                    // The tray icon is shown when AlwaysShowIconInNofiArea is set, or when
                    // ManageValue accepts the settings while the window is minimized.
                    ConnectValue(m_PoolTag, Settings.Default.AlwaysShowIconInNofiArea ||
                                    (ManageValue(Settings.Default) && WindowState == FormWindowState.Minimized));
                }
            }
        }

        private void ReflectStub(object setup, EventArgs second)
        {
            // The menu item is disabled before ConcatToken starts, and CheckStub is the callback
            // handed to that call.
            SetItemEnabled(observerSystem, false);
            AccountGlobalService.ConcatToken(false, new Action(CheckStub));
        }

        private void ManageStub(object setup, EventArgs selection)
        {
            // Starts the shell handler for the value in AccountGlobalService.server.
            Process.Start(AccountGlobalService.server);
        }

        private void AboutClick(object config, EventArgs cont)
        {
            // Shows the Wrapper dialog modally and blocks the menu until it closes.
            var winWRapp = new Wrapper();
            winWRapp.ShowDialog();
        }

        private void MapStub(object config, EventArgs ivk)
        {
            // Save persists the checkbox state immediately rather than waiting for the form to
            // close.
            Settings.Default.OverwritePictureboxPicture = roleSystem.Checked;
            Settings.Default.Save();
        }
    }
}
