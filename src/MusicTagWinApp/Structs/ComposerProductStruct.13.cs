/*
 * Builds rows in the form's queue list view from a list of file names. The file reading and tag
 * reading run on a pool thread, and rows are added back on the calling context. The state machine
 * `am` sets up a TaskProductStruct, pauses sorting and redrawing of `queueContainer`, and awaits
 * VisitSpecification. VisitSpecification filters and reads each file and reports batches through a
 * Progress object to SearchSpecification, which turns each batch into ListViewItems. Afterwards
 * `am` restores the sorter, restarts the progress object and posts any collected messages.
 * WorkerProductStruct and `al` follow the same pattern of a cancellation source, progress
 * callbacks and a background task for other list operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct : System.Windows.Forms.Form
    {
        private sealed partial class WorkerProductStruct
        {
            public ComposerProductStruct _ComparatorIdentifier;

            /// <summary>
            /// When true, AwakeSpecification looks rows up in `CloneMerchant` instead of
            /// `queueContainer.Items`.
            /// </summary>
            public bool m_ValIdentifier;

            public System.Threading.CancellationTokenSource _SpecificationIdentifier;

            public MusicTag.Descriptors.RulesProduct m_EventIdentifier;

            public int m_TokenizerIdentifier;

            public System.IO.FileInfo _ExporterIdentifier;

            public ProccesorList[] m_ObjectIdentifier;

            public System.Collections.IComparer m_RulesIdentifier;

            public MusicTag.States.AnnotationListStatus m_ImporterIdentifier;

            public System.IProgress<System.Collections.Generic.List<(ProccesorList, MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>)>> m_PolicyIdentifier;

            public (string path, bool response)? _MapperIdentifier;

            public bool getterIdentifier;

            public System.Action<(ProccesorList, MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>)> parameterIdentifier;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void StopSpecification()
            {
                // The IsCancellationRequested check means repeated calls cancel only once.
                if (!_SpecificationIdentifier.IsCancellationRequested)
                {
                    _SpecificationIdentifier.Cancel();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void IncludeSpecification()
            {
                // Passes the resource prefix joined with the current file's name (empty when no
                // file is set yet), the processed count and the total row count to the progress
                // object.
                m_EventIdentifier.ChangeContainer($"{MusicTagWinApp.Properties.Resources.DefineGlobal()}{_ExporterIdentifier?.Name}", m_TokenizerIdentifier, m_ObjectIdentifier.Length);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void AddSpecification(System.Collections.Generic.List<(ProccesorList, MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>)> setup)
            {
                // The delegate is created once and cached in `parameterIdentifier`, so later
                // batches reuse the same Action for ForEach instead of allocating a new one.
                setup.ForEach(parameterIdentifier ?? (parameterIdentifier = AwakeSpecification));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void AwakeSpecification((ProccesorList, MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>) spec)
            {
                var (queue, resolver, tags) = spec;
                // `queue.methodList` is used as an index into either `CloneMerchant`, taking the
                // ListViewItem half of its tuple, or `queueContainer.Items`, depending on
                // `m_ValIdentifier`. So it must be valid for whichever collection is chosen.
                var lvi = m_ValIdentifier ? _ComparatorIdentifier.CloneMerchant[queue.methodList].Item1 : _ComparatorIdentifier.queueContainer.Items[queue.methodList];
                _ComparatorIdentifier.PrintParser(lvi, resolver, tags);
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct am: System.Runtime.CompilerServices.IAsyncStateMachine
        {
            public int jd;
            public System.Runtime.CompilerServices.AsyncVoidMethodBuilder je;
            public System.Collections.Generic.List<string> fileNames;
            public ComposerProductStruct jf;
            public MusicTag.Descriptors.RulesProduct frmProgress;
            private TaskProductStruct task;
            private System.Collections.IComparer savedSorter;
            private System.Runtime.CompilerServices.TaskAwaiter pendingAwaiter;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext()
            {
                // `jd` holds the resume point: any value other than 0 means a fresh start, and 0
                // means resuming after the awaited task.
                int num = jd;
                ComposerProductStruct composerProductStruct = jf;
                try
                {
                    System.Runtime.CompilerServices.TaskAwaiter taskAwaiter;
                    if (num != 0)
                    {
                        task = new TaskProductStruct();
                        task.authenticationIdentifier = frmProgress;
                        task.m_AdvisorIdentifier = fileNames;
                        task.globalIdentifier = jf;
                        // StartParser's set is later used in VisitSpecification to skip paths that
                        // are already in the queue.
                        task._RegistryIdentifier = composerProductStruct.StartParser();
                        task.infoIdentifier = new System.Threading.CancellationTokenSource();
                        // PopSpecification, which cancels `infoIdentifier`, is handed to the
                        // progress object through CloneContainer. FindSpecification, which
                        // refreshes the progress text, is handed over through RateContainer.
                        task.authenticationIdentifier.CloneContainer(new MusicTag.Descriptors.RulesProduct.ManagerList(task.PopSpecification));
                        task._FactoryIdentifier = 0;
                        task.m_BroadcasterIdentifier = null;
                        task.authenticationIdentifier.RateContainer(new MusicTag.Descriptors.RulesProduct.ManagerList(task.FindSpecification));
                        // Progress<T> captures the synchronization context current when it is
                        // built, so SearchSpecification runs on that context rather than on the
                        // worker thread that calls Report.
                        task.m_ConfigurationIdentifier = new System.Progress<System.Collections.Generic.List<(MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>, string)>>(new System.Action<System.Collections.Generic.List<(MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>, string)>>(task.SearchSpecification));
                        TaskProductStruct taskProductStruct = task;
                        var size = composerProductStruct.ConnectMerchant().ImageSize;
                        int width = size.Width;
                        size = composerProductStruct.ConnectMerchant().ImageSize;
                        // Copies the image list's size so the worker thread can size extension
                        // icons without touching the form's image list for it.
                        taskProductStruct.m_MappingIdentifier = new System.Drawing.Size(width, size.Height);
                        taskProductStruct.decoratorIdentifier = new MusicTag.States.AnnotationListStatus();
                        // The sorter is removed and updates are suspended so that adding many rows
                        // does not re-sort or redraw after each one. Both are restored after the
                        // await.
                        savedSorter = composerProductStruct.queueContainer.ListViewItemSorter;
                        composerProductStruct.queueContainer.ListViewItemSorter = null;
                        composerProductStruct.queueContainer.BeginUpdate();
                        // The token is passed to Task.Run, so a cancellation requested before the
                        // task starts makes GetResult throw instead of running VisitSpecification.
                        taskAwaiter = System.Threading.Tasks.Task.Run(task.VisitSpecification, task.infoIdentifier.Token).GetAwaiter();
                        if (!taskAwaiter.IsCompleted)
                        {
                            // Stores state 0 and the awaiter so the next MoveNext takes the resume
                            // branch.
                            num = (jd = 0);
                            pendingAwaiter = taskAwaiter;
                            je.AwaitUnsafeOnCompleted(ref taskAwaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        taskAwaiter = pendingAwaiter;
                        pendingAwaiter = default(System.Runtime.CompilerServices.TaskAwaiter);
                        num = (jd = -1);
                    }
                    // Rethrows any exception from VisitSpecification, which the catch below routes
                    // to the builder.
                    taskAwaiter.GetResult();
                    composerProductStruct.PushDispatcher(true, false);
                    composerProductStruct.queueContainer.EndUpdate();
                    composerProductStruct.queueContainer.ListViewItemSorter = savedSorter;
                    task.authenticationIdentifier.RestartContainer();
                    composerProductStruct.FillParser(false);
                    // Messages recorded through CheckService during the scan are shown only if
                    // WriteService returns a positive value. BeginInvoke defers this until the
                    // current message has been handled.
                    if (task.decoratorIdentifier.WriteService() > 0)
                    {
                        composerProductStruct.BeginInvoke(new Action(task.CalculateSpecification));
                    }
                }
                catch (Exception exception)
                {
                    jd = -2;
                    je.SetException(exception);
                    return;
                }
                jd = -2;
                je.SetResult();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Diagnostics.DebuggerHidden]
            void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine)
            {
                je.SetStateMachine(stateMachine);
            }
        }

        private partial struct al: System.Runtime.CompilerServices.IAsyncStateMachine
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext()
            {
                // `iw` is the resume point here: 0 resumes after the await, and other values start
                // the work.
                int num = iw;
                ComposerProductStruct composerProductStruct = iz;
                try
                {
                    System.Runtime.CompilerServices.TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        iy = new ResolverIdentifier();
                        iy.dispatcherIdentifier = frmProgress;
                        iy.m_IdentifierIdentifier = anyFileInfos;
                        iy.parserIdentifier = new System.Threading.CancellationTokenSource();
                        // Both delegates are kept in fields so the same instances can be passed to
                        // InvokeContainer and ViewContainer once the task finishes.
                        ja = new MusicTag.Descriptors.RulesProduct.ManagerList(iy.GetSpecification);
                        jb = new MusicTag.Descriptors.RulesProduct.ManagerList(iy.SortSpecification);
                        iy.dispatcherIdentifier.CloneContainer(ja);
                        iy.dispatcherIdentifier.RateContainer(jb);
                        iy._MerchantIdentifier = new System.Collections.Generic.List<string>();
                        iy.paramsIdentifier = null;
                        // Unlike `am`, no token is passed here, so ExcludeSpecification always
                        // starts and must check `parserIdentifier` itself.
                        awaiter = System.Threading.Tasks.Task.Run(new Action(iy.ExcludeSpecification)).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            num = (iw = 0);
                            jc = awaiter;
                            ix.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = jc;
                        jc = default(System.Runtime.CompilerServices.TaskAwaiter);
                        num = (iw = -1);
                    }
                    awaiter.GetResult();
                    iy.dispatcherIdentifier.InvokeContainer(ja);
                    iy.dispatcherIdentifier.ViewContainer(jb);
                    // The collected `_MerchantIdentifier` list is handed to ForgotParser only when
                    // the work was not cancelled. Otherwise the progress object is just restarted.
                    if (!iy.parserIdentifier.IsCancellationRequested)
                    {
                        composerProductStruct.ForgotParser(iy._MerchantIdentifier, iy.dispatcherIdentifier);
                    }
                    else
                    {
                        iy.dispatcherIdentifier.RestartContainer();
                    }
                    // A non-null `paramsIdentifier` triggers DisableSpecification, posted to run
                    // after this method returns.
                    if (iy.paramsIdentifier != null)
                    {
                        composerProductStruct.BeginInvoke(new Action(iy.DisableSpecification));
                    }
                }
                catch (Exception exception)
                {
                    iw = -2;
                    ix.SetException(exception);
                    return;
                }
                iw = -2;
                ix.SetResult();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Diagnostics.DebuggerHidden]
            void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine)
            {
                ix.SetStateMachine(stateMachine);
            }
        }

        private sealed class TaskProductStruct
        {
            public MusicTag.Descriptors.RulesProduct authenticationIdentifier;

            /// <summary>
            /// Index of the file being processed. It is a field so FindSpecification can report
            /// progress while VisitSpecification advances it.
            /// </summary>
            public int _FactoryIdentifier;

            /// <summary>
            /// The file currently being processed. It stays null until the first path resolves.
            /// </summary>
            public System.IO.FileInfo m_BroadcasterIdentifier;

            public System.Collections.Generic.HashSet<string> _RegistryIdentifier;

            public System.Threading.CancellationTokenSource infoIdentifier;

            public System.Collections.Generic.List<string> m_AdvisorIdentifier;

            public ComposerProductStruct globalIdentifier;

            public MusicTag.States.AnnotationListStatus decoratorIdentifier;

            public System.Drawing.Size m_MappingIdentifier;

            public System.IProgress<System.Collections.Generic.List<(MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>, string)>> m_ConfigurationIdentifier;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TaskProductStruct()
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void PopSpecification()
            {
                if (!infoIdentifier.IsCancellationRequested)
                {
                    infoIdentifier.Cancel();
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void FindSpecification()
            {
                authenticationIdentifier.ChangeContainer(m_BroadcasterIdentifier?.Name, _FactoryIdentifier, m_AdvisorIdentifier.Count);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void SearchSpecification(System.Collections.Generic.List<(MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>, string)> last)
            {
                // Any-file mode is checked once per batch rather than once per row.
                bool flag = globalIdentifier.ResolveMerchant().IsAnyFileMode();
                System.Collections.Generic.IEnumerator<(MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>, string)> enumerator = last.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var (colleague, tags, fullname) = enumerator.Current;
                        System.Windows.Forms.ListViewItem lvi = null;
                        foreach (MusicTag.Maps.DecoratorAlgoMap.ColumnHeaderInfo colInfo in ChangeMerchant())
                        {
                            // A column's value comes from the `tags` dictionary first. It falls
                            // back to the reader only when the key is missing and the reader
                            // exists and passes RateIdentifier.
                            if (!tags.TryGetValue(colInfo.Name, out string writeParser) && colleague != null && colleague.RateIdentifier())
                            {
                                writeParser = colleague.UpdateParams(colInfo.Name);
                            }
                            if (writeParser == null)
                            {
                                writeParser = "";
                            }
                            // The untruncated length is kept so the comment cell can store it even
                            // after truncation.
                            int num = writeParser.Length;
                            if (colInfo.Name == "lyrics" || colInfo.Name == "comment")
                            {
                                if (writeParser.Length > 20)
                                {
                                    // For example, a 35-character comment becomes its first 20
                                    // characters, trimmed of edge whitespace, while `num` stays
                                    // 35.
                                    writeParser = writeParser.Substring(0, 20).Trim();
                                }
                            }
                            // The first configured column creates the row itself. The row's Tag is
                            // the full path, and its image key is the lower-cased extension such
                            // as ".mp3", matching the keys added in VisitSpecification.
                            if (colInfo.Name == ChangeMerchant()[0].Name)
                            {
                                lvi = new System.Windows.Forms.ListViewItem(writeParser) { Tag = fullname, ImageKey = System.IO.Path.GetExtension(fullname).ToLower() };
                            }
                            else if (lvi != null)
                            {
                                var lviDetail = lvi.SubItems.Add(writeParser);
                                if (colInfo.Name == "durationinms" && writeParser != "")
                                {
                                    // The duration cell's Tag holds the reader's own value for the
                                    // column, not the display string.
                                    lviDetail.Tag = colleague[colInfo.Name];
                                }
                                if (colInfo.Name == "comment")
                                {
                                    lviDetail.Tag = num;
                                }
                            }
                        }
                        if (lvi != null)
                        {
                            // Rows with no reader, or with one that fails RateIdentifier, are
                            // shown in red.
                            if (colleague == null || !colleague.RateIdentifier())
                            {
                                lvi.ForeColor = System.Drawing.Color.Red;
                            }
                            globalIdentifier.queueContainer.Items.Add(lvi);
                            // Every new row is also recorded in `CloneMerchant` with false,
                            // keeping the two collections in step for AwakeSpecification's
                            // indexing.
                            globalIdentifier.CloneMerchant.Add((lvi, false));
                            if (flag)
                            {
                                globalIdentifier.ResolveMerchant().AddForAnyFile(fullname);
                            }
                        }
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void VisitSpecification()
            {
                globalIdentifier.ResolveMerchant().IsAnyFileMode();
                System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();
                System.Collections.Generic.List<(MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>, string)> read = new System.Collections.Generic.List<(MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>, string)>();
                // The loop ends either at the end of the list or when `infoIdentifier` is
                // cancelled, checked before each file.
                for (; _FactoryIdentifier < m_AdvisorIdentifier.Count; _FactoryIdentifier++)
                {
                    if (infoIdentifier.IsCancellationRequested)
                    {
                        break;
                    }
                    string text = m_AdvisorIdentifier[_FactoryIdentifier];
                    string path = null;
                    try
                    {
                        path = System.IO.Path.GetFullPath(text);
                    }
                    catch (Exception ex)
                    {
                        decoratorIdentifier.CheckService(text);
                        decoratorIdentifier.CheckService(ex.Message);
                        continue;
                    }
                    m_BroadcasterIdentifier = new System.IO.FileInfo(path);
                    var fileExt = m_BroadcasterIdentifier.Extension.ToLower();
                    // Files are skipped when missing, when their lower-cased extension is not a
                    // key of `reponseInterpreter`, or when already listed in
                    // `_RegistryIdentifier`.
                    if (!m_BroadcasterIdentifier.Exists || !ComposerProductStruct.reponseInterpreter.ContainsKey(fileExt) || _RegistryIdentifier.Contains(path))
                    {
                        continue;
                    }
                    // An icon is built only the first time an extension is seen.
                    if (!globalIdentifier.ConnectMerchant().Images.ContainsKey(m_BroadcasterIdentifier.Extension.ToLower()))
                    {
                        System.Drawing.Bitmap colPhotoSized = MusicTag.Consumers.RuleResolver.AddAlgo(path).ToBitmap();
                        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(m_MappingIdentifier.Width, m_MappingIdentifier.Height);
                        System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        // Centres the icon in the cell. For example, with a 32×32 cell and a 16×16
                        // icon, it is drawn at (8, 8).
                        graphics.DrawImage(colPhotoSized, new System.Drawing.Point((m_MappingIdentifier.Width - colPhotoSized.Width) / 2, (m_MappingIdentifier.Height - colPhotoSized.Height) / 2));
                        globalIdentifier.ConnectMerchant().Images.Add(m_BroadcasterIdentifier.Extension.ToLower(), bitmap);
                        graphics.Dispose();
                        bitmap.Dispose();
                        colPhotoSized.Dispose();
                    }
                    // Dictionary values are looked up by column name in SearchSpecification.
                    System.Collections.Generic.Dictionary<string, string> tags = globalIdentifier.ResolveParser(m_BroadcasterIdentifier);
                    using (MusicTag.Annotations.StubResolver musicTag = new MusicTag.Annotations.StubResolver(path))
                    {
                        if (musicTag.RateIdentifier())
                        {
                            musicTag.ViewIdentifier();
                            musicTag.PrintIdentifier();
                            musicTag.LogoutIdentifier(true);
                            musicTag.ForgotIdentifier();
                            // A file whose PublishParams returns true is left out of the batch
                            // entirely.
                            if (musicTag.PublishParams())
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Files failing RateIdentifier are still added, after their name and
                            // the ResetParams text are recorded. SearchSpecification later colours
                            // them red.
                            decoratorIdentifier.CheckService(m_BroadcasterIdentifier.Name);
                            decoratorIdentifier.CheckService(musicTag.ResetParams());
                        }
                        read.Add((musicTag, tags, path));
                        // Batches are reported at most about every 500 ms, so the list fills in
                        // steps rather than row by row.
                        if (stopwatch.ElapsedMilliseconds >= 500)
                        {
                            m_ConfigurationIdentifier.Report(read);
                            stopwatch.Restart();
                            // A new list is created instead of clearing the old one, because
                            // Report delivers the previous list asynchronously and the UI side may
                            // still be reading it.
                            read = new System.Collections.Generic.List<(MusicTag.Annotations.StubResolver, System.Collections.Generic.Dictionary<string, string>, string)>();
                        }
                    }
                }
                // Sends the final partial batch, if any, after the loop ends or is cancelled.
                if (read.Any())
                {
                    m_ConfigurationIdentifier.Report(read);
                }
                stopwatch.Stop();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void CalculateSpecification()
            {
                // Passes the text of all collected messages to MapAlgo.
                MusicTag.Consumers.RuleResolver.MapAlgo(decoratorIdentifier.ToString());
            }
        }
    }
}
