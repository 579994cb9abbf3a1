/*
 * Loads a list of file paths into a list view on a background task and later refreshes rows that
 * are already listed. SetupItem fills an InvocationAuthentication state object and hooks its
 * cancel and status callbacks into the progress window. It turns off sorting and redraw, runs
 * VisitWorker on the thread pool and then restores both. VisitWorker reads each accepted file and
 * hands results in timed batches to CustomizeWorker, which builds the rows. RequestCodeContainer
 * repeats that batching over an array of entries, and DisableWorker maps each result back to an
 * existing row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Descriptors;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Resolver;
using MusicTagWinApp.Writers;

namespace MusicTag.Rules
{
    partial class WrapperAuthenticationRule
    {
        internal async void SetupItem(RepositoryConsumerWriter frmProgress, List<string> fileNames)
        {
            // The state object is shared by the UI thread and the worker: the callbacks below read
            // the fields that VisitWorker updates while it runs.
            InvocationAuthentication status = new InvocationAuthentication();
            status._SetterAuthentication = frmProgress;
            status.filterAuthentication = fileNames;
            status.accountAuthentication = this;
            status.m_ConnectionAuthentication = SetupStatus();
            status.m_FactoryAuthentication = new CancellationTokenSource();
            // The progress window's first callback cancels the token, and VisitWorker checks that
            // token before each file.
            status._SetterAuthentication.ViewItem(status.SetWorker);
            // The current index and file start empty, so the status text shows no file name until
            // the first file is opened.
            status.m_EventAuthentication = 0;
            status.m_CollectionAuthentication = null;
            frmProgress.SortItem(status.LogoutWorker);
            // Progress<T> captures the synchronization context of the thread that creates it, so
            // CustomizeWorker runs there and not on the worker thread.
            status.specificationAuthentication = new Progress<List<(InterpreterConsumerWriter, Dictionary<string, string>, string)>>(status.CustomizeWorker);
            // Icons made in VisitWorker are drawn on canvases of this size, so that every image in
            // the list shares one size.
            status.m_MappingAuthentication = new Size(PopSerializer().ImageSize.Width, PopSerializer().ImageSize.Height);
            status.m_AlgoAuthentication = new TagItemAttribute();
            // The sorter is taken off so that adding items does not re-sort the list on each
            // insert; it is put back once loading ends.
            var lvwColumnSorter = m_ModelItem.ListViewItemSorter;
            m_ModelItem.ListViewItemSorter = null;
            m_ModelItem.BeginUpdate();
            // The token passed here only stops the task from starting if cancel has already
            // happened. Once the loop runs, it stops on its own check of the token.
            await Task.Run(new Action(status.VisitWorker), status.m_FactoryAuthentication.Token);
            InstantiateStatus(true, false);
            m_ModelItem.EndUpdate();
            m_ModelItem.ListViewItemSorter = lvwColumnSorter;
            status._SetterAuthentication.PrintItem();
            OrderStatus(false);
            // Collected messages are shown only when the collector returns a positive value, and
            // then they are queued onto the control's thread.
            if (status.m_AlgoAuthentication.AddConsumer() > 0)
            {
                this.BeginInvoke(new Action(status.CheckWorker));
            }
        }

        /// <summary>
        /// Holds the state and callbacks for one load run started by SetupItem.
        /// </summary>
        private sealed class InvocationAuthentication
        {
            public CancellationTokenSource m_FactoryAuthentication;
            public RepositoryConsumerWriter _SetterAuthentication;
            public FileInfo m_CollectionAuthentication;
            /// <summary>
            /// Loop index of VisitWorker; LogoutWorker reads it as the count of files processed so
            /// far.
            /// </summary>
            public int m_EventAuthentication;
            public List<string> filterAuthentication;
            public WrapperAuthenticationRule accountAuthentication;
            public TagItemAttribute m_AlgoAuthentication;
            /// <summary>
            /// Full paths that are already loaded; VisitWorker skips any path found here.
            /// </summary>
            public HashSet<string> m_ConnectionAuthentication;
            public Size m_MappingAuthentication;
            public IProgress<List<(InterpreterConsumerWriter, Dictionary<string, string>, string)>> specificationAuthentication;

            internal void SetWorker()
            {
                if (!m_FactoryAuthentication.IsCancellationRequested)
                {
                    m_FactoryAuthentication.Cancel();
                }
            }

            internal void LogoutWorker()
            {

                _SetterAuthentication.AwakeItem(m_CollectionAuthentication?.Name, m_EventAuthentication, filterAuthentication.Count);

            }

            /// <summary>
            /// Runs for each reported batch. The any-file check is read once per batch, and every
            /// row added while it is on registers its path.
            /// </summary>
            internal void CustomizeWorker(List<(InterpreterConsumerWriter, Dictionary<string, string>, string)> info)
            {
                bool flg = accountAuthentication.DeleteSerializer().IsAnyFileMode();

                foreach ((InterpreterConsumerWriter interpreter, Dictionary<string, string> item, string fullPath) in info)
                {
                    ListViewItem lvi = null;
                    foreach (ImporterResolver.ColumnHeaderInfo col in WrapperAuthenticationRule.CalcSerializer())
                    {
                        // A column value comes from the info dictionary first. It comes from the
                        // interpreter only when the key is missing and the interpreter reports
                        // valid.
                        if (!item.TryGetValue(col.Name, out var value))
                        {
                            if (interpreter != null && interpreter.AwakeThread())
                            {
                                value = interpreter.SetThread(col.Name);
                            }
                        }
                        // Missing values become empty text, so every column still gets a cell and
                        // later columns stay aligned.
                        if (value == null)
                        {
                            value = "";
                        }
                        if (col.Name == "lyrics" || col.Name == "comment")
                        {
                            // Long text is cut to a preview: a 30-character comment keeps its
                            // first 20 characters, with trailing spaces then trimmed.
                            if (value.Length > 20)
                            {
                                value = value.Substring(0, 20).Trim();
                            }
                        }

                        // The first column creates the row. Its lowercased extension matches the
                        // keys VisitWorker uses for icons, and the full path is kept in Tag.
                        // Values for columns seen before the row exists are dropped.
                        if (col.Name == WrapperAuthenticationRule.CalcSerializer()[0].Name)
                        {
                            lvi = new ListViewItem(value) { Tag = fullPath, ImageKey = Path.GetExtension(fullPath).ToLower() };
                        }
                        else if (lvi != null)
                        {
                            ListViewItem.ListViewSubItem lvsi = lvi.SubItems.Add(value);
                            if (col.Name == "durationinms" && value != "")
                            {
                                // The duration cell shows text but also keeps the interpreter's
                                // value in Tag.
                                lvsi.Tag = interpreter[col.Name];
                            }
                        }
                    }
                    if (lvi != null)
                    {
                        // Rows whose file could not be read stay in the list, shown in red.
                        if (interpreter == null || !interpreter.AwakeThread())
                        {
                            lvi.ForeColor = Color.Red;
                        }
                        accountAuthentication.m_ModelItem.Items.Add(lvi);
                        // Each row is also logged with a false flag; DisableWorker in
                        // RequestCodeContainer can look rows up by index in this list.
                        accountAuthentication.InterruptSerializer.Add((lvi, false));
                        if (flg)
                        {
                            accountAuthentication.DeleteSerializer().AddForAnyFile(fullPath);
                        }
                    }
                }

            }

            /// <summary>
            /// Runs on the worker thread. It filters the paths, builds one icon per new extension,
            /// reads tags and reports results about every 500 ms.
            /// </summary>
            internal void VisitWorker()
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                List<(InterpreterConsumerWriter, Dictionary<string, string>, string)> albums = new List<(InterpreterConsumerWriter, Dictionary<string, string>, string)>();

                for (m_EventAuthentication = 0; m_EventAuthentication < filterAuthentication.Count; m_EventAuthentication++)
                {
                    if (m_FactoryAuthentication.IsCancellationRequested)
                        break;

                    string fileName = filterAuthentication[m_EventAuthentication];

                    string fullPath = null;
                    try
                    {
                        fullPath = Path.GetFullPath(fileName);
                    }
                    catch (Exception ex)
                    {
                        // A path that cannot be resolved logs its text and the exception message,
                        // then is skipped.
                        m_AlgoAuthentication.CloneConsumer(fileName);
                        m_AlgoAuthentication.CloneConsumer(ex.Message);
                        continue;
                    }

                    m_CollectionAuthentication = new FileInfo(fullPath);

                    string ext = m_CollectionAuthentication.Extension.ToLower();

                    // A file is skipped when it does not exist, when its lowercased extension is
                    // not a key of the supported set, or when its path is already loaded.
                    if (!m_CollectionAuthentication.Exists || !merchantMock.ContainsKey(ext) || m_ConnectionAuthentication.Contains(fullPath))
                        continue;

                    if (!accountAuthentication.PopSerializer().Images.ContainsKey(ext))
                    {
                        Bitmap img = DispatcherStatusDescriptor.AssetPublisher(fullPath).ToBitmap();

                        Bitmap bitmap = new Bitmap(m_MappingAuthentication.Width, m_MappingAuthentication.Height);

                        // Desenha a imagem original sobre a imagem de fundo
                        using (Graphics g = Graphics.FromImage(bitmap))
                        {
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            // The icon is centred on the canvas. For example, a 16×16 icon on a
                            // 32×32 canvas is drawn at (8, 8).
                            g.DrawImage(img, new Point((bitmap.Width - img.Width) / 2, (bitmap.Height - img.Height) / 2));
                            accountAuthentication.PopSerializer().Images.Add(ext, bitmap);
                        }
                        bitmap.Dispose();
                        img.Dispose();
                    }

                    Dictionary<string, string> info = accountAuthentication.StartStatus(m_CollectionAuthentication);
                    using (InterpreterConsumerWriter interpreter = new InterpreterConsumerWriter(fullPath))
                    {
                        if (interpreter.AwakeThread())
                        {
                            interpreter.GetThread();

                            interpreter.InterruptThread();

                            interpreter.ConcatThread(true);
                            interpreter.ListThread();

                            // A readable file that fails this later check records only the
                            // message; an unreadable file records its name and then the message.
                            if (!interpreter.ViewThread())
                            {
                                m_AlgoAuthentication.CloneConsumer(interpreter.CancelAttribute());
                            }
                        }
                        else
                        {
                            m_AlgoAuthentication.CloneConsumer(m_CollectionAuthentication.Name);
                            m_AlgoAuthentication.CloneConsumer(interpreter.CancelAttribute());
                        }
                        albums.Add((interpreter, info, fullPath));
                    }

                    // Batching keeps UI updates down. With about 1 ms per file, each report
                    // carries roughly 500 files.
                    if (sw.ElapsedMilliseconds >= 500)
                    {
                        specificationAuthentication.Report(albums);
                        sw.Restart();
                        // A new list is made rather than clearing the old one, because the posted
                        // handler may still be reading the list it was given.
                        albums = new List<(InterpreterConsumerWriter, Dictionary<string, string>, string)>();
                    }
                }

                // Sends the last partial batch; with no files accepted, no report is made.
                if (albums.Any())
                {
                    specificationAuthentication.Report(albums);
                }

                sw.Stop();
            }

            internal void CheckWorker()
            {
                // Shows all text gathered in the collector during the run.
                MusicTag.Descriptors.DispatcherStatusDescriptor.VerifyAttribute(m_AlgoAuthentication.ToString());
            }
        }

        private sealed partial class RequestCodeContainer
        {
            /// <summary>
            /// Shared between the UI-thread callbacks below and DestroyWorker, like the fields of
            /// InvocationAuthentication.
            /// </summary>
            public CancellationTokenSource m_TokenizerAuthentication;
            public RepositoryConsumerWriter m_ContextAuthentication;
            public FileInfo m_GetterAuthentication;
            public int recordAuthentication;
            public TemplateAuthentication[] m_BaseAuthentication;
            public bool m_InterceptorAuthentication;
            public WrapperAuthenticationRule _ClientAuthentication;
            public TagItemAttribute iteratorAuthentication;
            public IProgress<List<(TemplateAuthentication, InterpreterConsumerWriter, Dictionary<string, string>)>> stubAuthentication;
            public IComparer _RepositoryAuthentication;
            public (string merchant, bool send)? databaseAuthentication = null;
            public bool interpreterAuthentication;
            public Action<(TemplateAuthentication, InterpreterConsumerWriter, Dictionary<string, string>)> _ConfigAuthentication;

            internal void ValidateWorker()
            {
                if (!m_TokenizerAuthentication.IsCancellationRequested)
                {
                    m_TokenizerAuthentication.Cancel();
                }
            }

            internal void InstantiateWorker()
            {
                // The status text is a resource prefix plus the current file name, with progress
                // given as index out of the array length.
                m_ContextAuthentication.RestartItem(MusicTagWinApp.Properties.Resources.ReadProxy() + m_GetterAuthentication?.Name, recordAuthentication, m_BaseAuthentication.Length);
            }

            internal void FlushWorker(List<(TemplateAuthentication, InterpreterConsumerWriter, Dictionary<string, string>)> value)
            {
                // The method delegate is built once and cached, so every batch reuses the same
                // Action.
                value.ForEach(_ConfigAuthentication ?? (_ConfigAuthentication = DisableWorker));
            }

            internal void DisableWorker((TemplateAuthentication _Authentication, InterpreterConsumerWriter interpreter, Dictionary<string, string> item) param)
            {
                (TemplateAuthentication, InterpreterConsumerWriter, Dictionary<string, string>) pars = param;
                TemplateAuthentication _Authentication = pars.Item1;
                InterpreterConsumerWriter interpreter = pars.Item2;
                Dictionary<string, string> item = pars.Item3;
                // The stored index is read either against the logged row list or directly against
                // the list view's items, depending on the flag. The same number can therefore
                // point to different rows in the two modes.
                ListViewItem lvi = m_InterceptorAuthentication ? _ClientAuthentication.InterruptSerializer[_Authentication.m_ComparatorAuthentication].Item1 : _ClientAuthentication.m_ModelItem.Items[_Authentication.m_ComparatorAuthentication];

                _ClientAuthentication.SortStatus(lvi, interpreter, item);
            }

            /// <summary>
            /// Re-reads the file of each entry in order and reports results in 500 ms batches.
            /// Every entry is added, whether or not its file could be read.
            /// </summary>
            internal void DestroyWorker()
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                List<(TemplateAuthentication, InterpreterConsumerWriter, Dictionary<string, string>)> albums = new List<(TemplateAuthentication, InterpreterConsumerWriter, Dictionary<string, string>)>();

                for (recordAuthentication = 0; recordAuthentication < m_BaseAuthentication.Length; recordAuthentication++)
                {
                    if (m_TokenizerAuthentication.IsCancellationRequested)
                        break;

                    TemplateAuthentication _Authentication = m_BaseAuthentication[recordAuthentication];
                    string fileName = _Authentication.merchantAuthentication;

                    string fullPath = Path.GetFullPath(fileName);

                    m_GetterAuthentication = new FileInfo(fullPath);
                    Dictionary<string, string> info = _ClientAuthentication.StartStatus(m_GetterAuthentication);

                    using (InterpreterConsumerWriter interpreter = new InterpreterConsumerWriter(fullPath))
                    {
                        if (interpreter.AwakeThread())
                        {
                            interpreter.GetThread();

                            interpreter.InterruptThread();

                            interpreter.ConcatThread(true);
                            interpreter.ListThread();
                        }
                        else
                        {
                            iteratorAuthentication.CloneConsumer(m_GetterAuthentication.Name);
                            iteratorAuthentication.CloneConsumer(interpreter.CancelAttribute());
                        }


                        albums.Add((_Authentication, interpreter, info));

                        if (sw.ElapsedMilliseconds >= 500)
                        {
                            stubAuthentication.Report(albums);
                            sw.Restart();
                            albums = new List<(TemplateAuthentication, InterpreterConsumerWriter, Dictionary<string, string>)>();
                        }

                    }
                }
                // Flushes the rest of the entries after the loop ends or is cancelled.
                if (albums.Any())
                {
                    stubAuthentication.Report(albums);
                }

                sw.Stop();
            }

        }
    }
}
