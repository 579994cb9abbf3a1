/*
 * Event handlers and overrides for the main window, which lists audio files. On load it restores
 * the saved window placement and list sort order. On show it either closes at once, when
 * HelperCustomerContainer.AddSetter returns a folder, or reloads the file list from a
 * binary-serialized settings file. On closing it sends WM_CLOSE to windows gathered from the
 * process's threads and, unless the early close happened, runs a ConnectionServiceID form. In
 * between, list-view label edits rename files on disk and restart m_RepositorySetter, and
 * WM_COPYDATA lets another process pass file paths into InitTemplate. Menu handlers open export
 * and picture-saving dialogs that share FindService, a ResolverPredicateProducer and its
 * RevertProduct call.
 */
using MusicTag;
using MusicTag.Filters;
using MusicTag.Polices;
using MusicTag.Producers;
using MusicTag.Templates;
using MusicTag.Watchers;
using MusicTagWinApp;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Queues;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MusicTag.Filters
{
    internal partial class ContextIdentifierFilter : Form
    {

        private void ReflectError(bool identneeded)
        {
            // Proceeds only when a product exists, PublishParser() succeeds and the path from
            // PrintIdentifier() names an existing file; every failing branch shows the same
            // ReadAttribute message.
            if (m_PrinterProduct != null && m_PrinterProduct.PublishParser() && File.Exists(m_PrinterProduct.PrintIdentifier()))
            {
                List<Factories.StructCustomer.ExpressionServiceID> l = m_PrinterProduct["allpicturedata"] as List<Factories.StructCustomer.ExpressionServiceID>;
                List<Factories.StructCustomer.ExpressionServiceID> al = l;
                // _ValueProduct selects which entry of the "allpicturedata" list is saved; an
                // index at or past the end falls to the message in the else branch.
                if (l != null && _ValueProduct < al.Count)
                {
                    try
                    {
                        Factories.StructCustomer.ExpressionServiceID p = al[_ValueProduct];
                        // An entry is saved only when it has a tag and both m_DispatcherIdentifier
                        // and m_WrapperIdentifier are positive.
                        if (p.m_TagIdentifier != null && p.m_DispatcherIdentifier > 0 && p.m_WrapperIdentifier > 0)
                        {
                            string folder = Path.GetDirectoryName(m_PrinterProduct.PrintIdentifier());
                            string ofn = Path.GetFileNameWithoutExtension(m_PrinterProduct.PrintIdentifier());
                            // The target is the audio file's path without its extension plus the
                            // suffix from ForgotPredicate, which gets the tag and ".jpg". For
                            // C:\Music\song.mp3 this gives C:\Music\song plus that suffix.
                            string fn = folder + "\\" + ofn + MusicTagWinApp.Queues.ErrorService.ForgotPredicate(p.m_TagIdentifier, ".jpg");
                            // Without identneeded, an existing picture file is never overwritten
                            // silently; that case and the identneeded case both go to the save
                            // dialog instead.
                            if (!identneeded && !File.Exists(fn))
                            {
                                File.WriteAllBytes(fn, p.m_AnnotationIdentifier);
                                MusicTagWinApp.Queues.ErrorService.CustomizePredicate(Resources.GetAdvisor());
                            }
                            else
                            {
                                string filter = MusicTagWinApp.Queues.ErrorService.PostPredicate(p.m_TagIdentifier);
                                if (!string.IsNullOrWhiteSpace(filter))
                                {
                                    // The filter from PostPredicate replaces the dialog's filter
                                    // only when it is not blank; otherwise the dialog keeps the
                                    // filter it already had.
                                    _MapperProduct.Filter = filter;
                                }
                                _MapperProduct.InitialDirectory = folder;
                                _MapperProduct.FileName = ofn;
                                if (_MapperProduct.ShowDialog() == DialogResult.OK)
                                {
                                    File.WriteAllBytes(_MapperProduct.FileName, p.m_AnnotationIdentifier);
                                }
                            }
                        }
                        else
                        {
                            MusicTagWinApp.Queues.ErrorService.CalculatePredicate(Resources.ReadAttribute());
                        }
                    }
                    catch (Exception ex)
                    {
                        MusicTagWinApp.Queues.ErrorService.CalculatePredicate($"{Resources.ViewAttribute()}, {Resources.ManageAttribute()}: {ex.Message}");
                    }
                }
                else { MusicTagWinApp.Queues.ErrorService.CalculatePredicate(Resources.ReadAttribute()); }
            }
            else { MusicTagWinApp.Queues.ErrorService.CalculatePredicate(Resources.ReadAttribute()); }
        }

        private void StopError(object ident, EventArgs pred)
        {
            ClassValuePolicy exportToTextForm = new ClassValuePolicy();
            if (exportToTextForm.ShowDialog() == DialogResult.OK)
            {
                IssuerParserFactory[] exports = FindService();
                ResolverPredicateProducer expc = new ResolverPredicateProducer(NewProperty());
                // Only the first item of each FindService entry is passed on; PushError is handed
                // over as the callback.
                exportToTextForm.CancelReponse(exports.Select(item => item.Item1).ToArray(), expc, PushError);
                // RevertProduct is called after CancelReponse returns, so the producer is finished
                // with only once the export call is done.
                expc.RevertProduct();
            }
        }

        private void IncludeError(object instance, EventArgs selection)
        {
            StructPrinterTemplate wordForm = new StructPrinterTemplate();
            if (wordForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            IssuerParserFactory[] exports = FindService();
            ResolverPredicateProducer expc = new ResolverPredicateProducer(NewProperty());

            // ResetProduct picks between two export paths, either plain paths with LogoutError or
            // richer tuples handled by DatabaseIdentifier.
            if (wordForm.ResetProduct())
            {
                wordForm.EnableProduct(exports.Select(item => item.Item1).ToArray(), expc, LogoutError);
            }
            else
            {
                // Each tuple is (full path, file name, 1 or 0 from Item2). For ("C:\a\b.mp3",
                // true) this gives ("C:\a\b.mp3", "b.mp3", 1).
                DatabaseIdentifier call = new DatabaseIdentifier
                {
                    readerIdentifier = this,
                    _AlgoIdentifier = exports.Select(item => (item.Item1, System.IO.Path.GetFileName(item.Item1), item.Item2 ? 1 : 0)).ToArray()
                };
                wordForm.CreateProduct(call._AlgoIdentifier, expc, SearchProperty(), call.DestroyWorker);
            }
            // Runs on both branches, and only once the dialog has returned OK.
            expc.RevertProduct();
        }

        private void WriteError(object def, EventArgs connection)
        {
            StatusOrderWatcher statusOrderWatcher = new StatusOrderWatcher();
            // Clicks _SystemProduct only when the dialog is confirmed and RateProperty also
            // returns true.
            if (statusOrderWatcher.ShowDialog() == DialogResult.OK && statusOrderWatcher.RateProperty())
            {
                _SystemProduct.PerformClick();
            }
        }

        private void ConcatError(object param, EventArgs cust)
        {
            // paramSetter is disabled before CountObject starts; this handler does not re-enable
            // it.
            paramSetter.Enabled = false;
            Strategies.PoolMockStrategy.CountObject(false, PatchError);
        }

        private void CheckError(object instance, EventArgs cust)
        {
            // Hands the _Status string to Process.Start, which opens it through the shell.
            Process.Start(Strategies.PoolMockStrategy._Status);
        }

        private void CompareError(object v, EventArgs connection)
        {
            new ListValuePolicy().ShowDialog();
        }

        private void ChangeError(object setup, EventArgs caller)
        {
            // Saves the checkbox state at once, so it survives even if the app later exits without
            // saving settings.
            Settings.Default.OverwritePictureboxPicture = m_MessageProduct.Checked;
            Settings.Default.Save();
        }

        protected override void OnLoad(EventArgs def)
        {
            base.OnLoad(def);

            // Placement and sort settings are restored in separate try blocks, so bad JSON in one
            // does not stop the other.
            try
            {
                MainFormPosSizeInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<FormPosSizeInfo>(Settings.Default.MainFormPosSizeInfo);
                // A null result, as from empty JSON, falls back to default placement.
                if (MainFormPosSizeInfo == null)
                {
                    MainFormPosSizeInfo = new FormPosSizeInfo();
                }
                if (MainFormPosSizeInfo.Maximized)
                {
                    WindowState = FormWindowState.Maximized;
                }
                else
                {
                    if (MainFormPosSizeInfo.Size.HasValue)
                    {
                        this.Size = MainFormPosSizeInfo.Size.Value;
                    }
                    if (MainFormPosSizeInfo.Location.HasValue)
                    {
                        this.Location = MainFormPosSizeInfo.Location.Value;
                    }
                    // Size and position are clamped to the working area. With a 1920x1040 area,
                    // maxSize is 1900x1020, the size is capped at 1920x1040, and X or Y past 1900
                    // or 1020 is pulled back.
                    int maxwidth = SystemInformation.WorkingArea.Width;
                    int maxheight = SystemInformation.WorkingArea.Height;
                    // Math.Max keeps each limit at least 20 and Math.Min keeps it within the area.
                    // A width of 10 gives Min(Max(-10, 20), 10) = 10.
                    Size maxSize = new Size(Math.Min(Math.Max(maxwidth - 20, 20), maxwidth), Math.Min(Math.Max(maxheight - 20, 20), maxheight));
                    this.Size = new Size(Math.Min(this.Size.Width, maxwidth), Math.Min(this.Size.Height, maxheight));
                    if (Location.X > maxSize.Width)
                    {
                        Location = new Point(maxSize.Width, Location.Y);
                    }
                    if (Location.Y > maxSize.Height)
                    {
                        Location = new Point(Location.X, maxSize.Height);
                    }

                    // A window that would show less than 20 pixels past the top-left edge is moved
                    // to the origin. For example, X = -900 with width 800 gives -100 < 20, so it
                    // moves to (0, 0).
                    if (Location.X + this.Size.Width < 20 || Location.Y + this.Size.Height < 20)
                    {
                        Location = new Point(0, 0);
                    }
                }
            }
            catch (Exception err)
            {
                System.Console.WriteLine("mainformpossizeinfo fail " + err.Message);
            }
            try
            {
                SortSetting = Newtonsoft.Json.JsonConvert.DeserializeObject<RecordErrorConsumer.SortSetting>(Settings.Default.SortSetting);
                if (SortSetting == null)
                {
                    SortSetting = new RecordErrorConsumer.SortSetting();
                }

                // Missing values are filled in: column 0, and ascending order in place of None.
                if (SortSetting.Column == null)
                {
                    SortSetting.Column = 0;
                }

                if (SortSetting.SortOrder == SortOrder.None)
                {
                    SortSetting.SortOrder = SortOrder.Ascending;
                }

                RemoveTemplate(SortSetting.Column, SortSetting.SortOrder);

                // The sorter is attached and applied only after RemoveTemplate has seen the
                // resolved column and order.
                initializerSetter.ListViewItemSorter = new RecordErrorConsumer(SortSetting);
                initializerSetter.Sort();

                // Creates an empty file-list setting when none exists yet, so later code calling
                // SearchProperty().List gets an object.
                if (SearchProperty() == null)
                {
                    DefineProperty(new ListViewFileSetting());
                    (SearchProperty()).ResetListSet();
                }
            }
            catch (Exception err)
            {
                System.Console.WriteLine("sortsetting fail " + err.Message);
            }
        }

        protected override void OnShown(EventArgs res)
        {
            base.OnShown(res);

            // _CandidateProduct is set before any other step in this method.
            _CandidateProduct = true;

            // RestartTemplate runs when expressionProduct is shorter than the bottom edge of
            // _WriterSetter.
            if (expressionProduct.Height < _WriterSetter.Location.Y + _WriterSetter.Height)
            {
                RestartTemplate();
            }
            paramSetter.Enabled = false;
            Strategies.PoolMockStrategy.CountObject(true, CancelError);
            string normalexitdir;
            // A non-null folder from AddSetter shows a message naming that folder and closes the
            // window. _AttributeProduct is set first so OnClosing skips its ConnectionServiceID
            // step.
            if ((normalexitdir = MusicTagWinApp.Containers.HelperCustomerContainer.AddSetter()) != null)
            {
                _AttributeProduct = true;
                MusicTagWinApp.Queues.ErrorService.CalculatePredicate(string.Format(Resources.InsertAdvisor(), normalexitdir));
                Close();
            }
            else
            {
                if (System.IO.File.Exists(AppSettingData.AppSettingDataPath))
                {
                    ResolverPredicateProducer expc = null;
                    try
                    {
                        // The saved list is read with BinaryFormatter and replaces the current
                        // list setting before ResetListSet.
                        using (System.IO.FileStream fs = new System.IO.FileStream(AppSettingData.AppSettingDataPath, System.IO.FileMode.Open))
                        {
                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                            AppSettingData appsettingData = bf.Deserialize(fs) as AppSettingData;
                            DefineProperty(appsettingData.ListViewFileSetting);
                            (SearchProperty()).ResetListSet();
                            // An empty CreateProperty() leads to the title update and
                            // DefineTemplate with a new producer; otherwise InitTemplate(null)
                            // runs.
                            if (!CreateProperty().Any())
                            {
                                DisableError();
                                expc = new ResolverPredicateProducer(NewProperty());
                                DefineTemplate(expc);
                                expc.RevertProduct();
                            }
                            else
                            {
                                InitTemplate(null);
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        System.Console.WriteLine("open appsettingdatapath fail " + err.Message);
                        // expc is non-null here only if the failure came after the producer was
                        // created; RegisterSetter is then called on it.
                        expc?.RegisterSetter();
                    }
                }
                else if (CreateProperty().Any())
                {
                    InitTemplate(null);
                }

                // A LastVersionCode of 0 opens the ListValuePolicy dialog, the same one opened by
                // CompareError.
                if (Settings.Default.LastVersionCode == 0)
                {
                    new ListValuePolicy().ShowDialog();
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs config)
        {
            base.OnClosing(config);
            // PrintError runs on every close, before the conditional ConnectionServiceID step.
            PrintError();

            if (!_AttributeProduct)
            {
                ConnectionServiceID form = new ConnectionServiceID(NewProperty());
                form.OrderParser(Resources.FindAdvisor());
                form.ComputeParser(true);
                CallError(form);
                // Order on the form: set its text from FindAdvisor, ComputeParser(true), pass it
                // to CallError, then ConnectParser.
                form.ConnectParser();
            }
        }

        private void DisableError()
        {
            string writeStateModified = Resources.CountMethod();
            ListViewFileSettingFileInfo fi;
            // List.Find returns the first entry with IsMarkedDir or null. With one, the title
            // becomes "<CountMethod text> - <DirPath>".
            if ((fi = (SearchProperty()).List.Find(item => item.IsMarkedDir)) != null)
            {
                writeStateModified = writeStateModified + " - " + fi.DirPath;
            }
            this.Text = writeStateModified;
        }

        private void ForgotError(object asset, EventArgs counter)
        {
            // Only the first selected item is edited; with nothing selected this does nothing.
            if (initializerSetter.SelectedItems.Count <= 0) return;
            initializerSetter.SelectedItems[0].BeginEdit();
        }

        private void PostError(object last, EventArgs map)
        {
            if (initializerSetter.SelectedItems.Count <= 0) return;
            // The item's Tag holds its path; a non-string Tag passes null to DeletePredicate.
            MusicTagWinApp.Queues.ErrorService.DeletePredicate(initializerSetter.SelectedItems[0].Tag as string);
        }

        private void LoginError(object setup, LabelEditEventArgs ord)
        {
            const int LVM_GETEDITCONTROL = 0x1018;
            const int EM_SETSEL = 0x00B1;
            // The result of calling InitPrinter with LVM_GETEDITCONTROL on the list view is used
            // as the handle of the label edit box.
            IntPtr hdl = SingletonIdentifierFilter.InitPrinter(initializerSetter.Handle, LVM_GETEDITCONTROL, IntPtr.Zero, IntPtr.Zero);
            int len = System.IO.Path.GetFileNameWithoutExtension(initializerSetter.Items[ord.Item].Text).Length;
            // EM_SETSEL selects from 0 to the length of the name without its extension, so the
            // extension stays unselected. For "track01.mp3" this selects the first 7 characters.
            SingletonIdentifierFilter.InitPrinter(hdl, EM_SETSEL, IntPtr.Zero, (IntPtr)len);
        }

        private void ResolveError(object i, LabelEditEventArgs ord)
        {
            CallbackSetterListener rename = new CallbackSetterListener();
            ListViewItem itm = initializerSetter.Items[ord.Item];
            rename._EventIdentifier = ord.Label;
            rename._ParameterIdentifier = itm.Tag as string;
            System.IO.FileInfo fi = new System.IO.FileInfo(rename._ParameterIdentifier);
            rename.m_ItemIdentifier = null;
            if (fi.Exists)
            {
                try
                {
                    // A rename happens only when the new label is not blank, its part before the
                    // extension is not blank, and it differs from the current name. So ".mp3" or
                    // an unchanged name cancels the edit.
                    if (!string.IsNullOrWhiteSpace(rename._EventIdentifier) && !string.IsNullOrWhiteSpace(System.IO.Path.GetFileNameWithoutExtension(rename._EventIdentifier)) && fi.Name != rename._EventIdentifier)
                    {
                        rename.m_ItemIdentifier = fi.DirectoryName + "\\" + rename._EventIdentifier;
                        // The file is moved first; Tag, the list setting and the container are
                        // updated only after MoveTo succeeds. A failing move jumps to the catch
                        // with nothing changed.
                        fi.MoveTo(rename.m_ItemIdentifier);
                        itm.Tag = rename.m_ItemIdentifier;
                        SearchProperty().UpdateForAnyFile(rename._ParameterIdentifier, rename.m_ItemIdentifier);
                        MusicTagWinApp.Containers.HelperCustomerContainer.DefineCustomer();

                        // ResetWorker is queued with BeginInvoke, so it runs on the UI thread
                        // after this handler returns.
                        BeginInvoke(new Action(rename.ResetWorker));

                        MusicTagWinApp.Containers.HelperCustomerContainer.InsertCustomer(rename._ParameterIdentifier, rename.m_ItemIdentifier);

                        // Stop followed by Start resets m_RepositorySetter's interval, so repeated
                        // renames push its next tick later each time.
                        if (m_RepositorySetter.Enabled)
                        {
                            m_RepositorySetter.Stop();
                        }
                        m_RepositorySetter.Start();
                    }
                    else
                    {
                        // An unacceptable label is cancelled, so the list view keeps the old text.
                        ord.CancelEdit = true;
                    }
                }
                catch (Exception err)
                {
                    ClassPredicateProducer failure = new ClassPredicateProducer
                    {
                        m_WriterIdentifier = rename,
                        m_RegIdentifier = err
                    };
                    ord.CancelEdit = true;
                    // The error and rename details go to CloneWorker, which runs after this
                    // handler returns.
                    BeginInvoke(new Action(failure.CloneWorker));
                }
            }
            else
            {
                ord.CancelEdit = true;
                // When the source file no longer exists, the edit is cancelled and ComputeWorker
                // is queued.
                BeginInvoke(new Action(rename.ComputeWorker));
            }
        }

        private void FillError(object instance, EventArgs pol)
        {
            // Stopping m_RepositorySetter first leaves it idle until something starts it again,
            // such as a rename in ResolveError.
            m_RepositorySetter.Stop();
            PopTemplate(true, false, false);
        }

        protected override bool ProcessCmdKey(ref Message setup, Keys cust)
        {
            // When the list view does not have focus, these four keys return false and are not
            // handled as command keys here, so the control that does have focus gets them.
            if (!initializerSetter.Focused)
            {
                switch (cust)
                {
                    case Keys.Delete:
                    case Keys.A | Keys.Control:
                    case Keys.U | Keys.Control:
                    case Keys.A | Keys.Shift | Keys.Control:
                        return false;
                }
            }
            return base.ProcessCmdKey(ref setup, cust);
        }

        private void ExcludeError(object res, SplitterEventArgs second)
        {
            // RunError is deferred with BeginInvoke so it runs after the splitter move has been
            // processed.
            BeginInvoke((MethodInvoker)RunError);
        }

        private void SetupError(object res, EventArgs second)
        {
            // The list view is only widened or heightened to fill Panel2, never shrunk.
            if (initializerSetter.Width < m_ContainerProduct.Panel2.Width)
            {
                initializerSetter.Width = m_ContainerProduct.Panel2.Width;
            }
            // Free height is Panel2's height minus both bottom strips. With 600, 30 and 24 this is
            // 546, so m_AttrSetter moves to y 546 and m_UtilsSetter to y 570.
            int fileListViewwoStatus = m_ContainerProduct.Panel2.Height - m_UtilsSetter.Height - m_AttrSetter.Height;
            if (initializerSetter.Height < fileListViewwoStatus)
            {
                // CheckReponse(false) and CheckReponse(true) wrap the moves and resize.
                initializerSetter.CheckReponse(false);
                m_AttrSetter.Location = new Point(0, fileListViewwoStatus);
                m_UtilsSetter.Location = new Point(0, fileListViewwoStatus + m_AttrSetter.Height);
                initializerSetter.Height = fileListViewwoStatus;
                initializerSetter.CheckReponse(true);
            }
        }

        private void DeleteError(object task, EventArgs counter)
        {
            // _AuthenticationSetter fills the strip's width minus its two neighbours and a 4-pixel
            // margin. For example, 800 - 100 - 120 - 4 gives 576.
            _AuthenticationSetter.Width = m_AttrSetter.Width - _MapperSetter.Width - _PoolSetter.Width - 4;
        }

        private void UpdateError(object spec, EventArgs ivk)
        {
            OrderTemplate();
        }

        protected override void DefWndProc(ref Message reference)
        {
            const int WM_COPYDATA = 0x004A;

            switch (reference.Msg)
            {
                case WM_COPYDATA:
                    // The string is split on the three-character separator quote, space, quote,
                    // and the leftover quotes are removed. So "C:\a.mp3" "C:\b.mp3" becomes
                    // C:\a.mp3 and C:\b.mp3.
                    string[] values = ((SingletonIdentifierFilter.WrapperMockStrategy)reference.GetLParam(typeof(SingletonIdentifierFilter.WrapperMockStrategy))).m_CustomerPredicate.Split(new string[] { "\" \"" }, StringSplitOptions.RemoveEmptyEntries);
                    if (values.Any())
                    {
                        InitTemplate(values.Select(str => str.Replace("\"", "")));
                        return;
                    }

                    // WM_COPYDATA is never passed to the base, even when no paths are found.
                    return;
            }

            base.DefWndProc(ref reference);
        }

        private void PrintError()
        {
            AttrIdentifierFilter ffilter = new AttrIdentifierFilter();
            // Starts with an empty handle list and two 1000-character buffers; creatorIdentifier
            // comes from CalcPrinter on this form's handle.
            ffilter._HelperIdentifier = new List<IntPtr>();
            ffilter.paramIdentifier = new StringBuilder(1000);
            ffilter.m_DicIdentifier = new StringBuilder(1000);
            ffilter.creatorIdentifier = SingletonIdentifierFilter.CalcPrinter(this.Handle, out _);
            // The process's threads are filtered by CustomizeWorker and handed with
            // CalculateWorker to PostCustomer; the handles collected in _HelperIdentifier are used
            // next.
            Factories.MethodParserFactory.PostCustomer(Process.GetCurrentProcess().Threads.Cast<ProcessThread>().Where(ffilter.CustomizeWorker), ffilter.CalculateWorker);
            // SendMessage waits for each window to handle WM_CLOSE before moving to the next one.
            ffilter._HelperIdentifier.ForEach(wnd => CPInvoke.SendMessage(wnd, SingletonIdentifierFilter.WM_CLOSE, 0, 0));
        }

        protected override void Dispose(bool istask)
        {
            // roleProduct is disposed only on the disposing path and only when it is set;
            // base.Dispose runs in every case.
            if (istask && roleProduct != null)
            {
                roleProduct.Dispose();
            }
            base.Dispose(istask);
        }
    }
}
