/*
 * Scans a set of paths on a background thread and collects files whose lowercased path ends with
 * one of the keys of merchantMock, while a progress writer can stop the scan through a registered
 * delegate. The async method builds a SystemConsumerWriter that holds the inputs, the cancellation
 * source, the progress writer and the result list, then awaits its InitWorker. Folders go through
 * ListenerResolverPolicy.ResetWorker, which hands each file to StartWorker. A cancellation,
 * whether requested through the writer or caused by an access or IO error, ends the loops early.
 * Afterwards the same delegates are passed to two more writer calls, and the cancellation state
 * picks PrintItem or DeleteStatus.
 */
using MusicTagWinApp.Writers;
using MusicTagWinApp.Logic;
using MusicTagWinApp;
using System.Windows.Forms;
using System.Threading;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MusicTag.Inner;
using MusicTag.Win.Components;
using MusicTag.Consumers;
using MusicTag.RDOs;
using MusicTag.Database.Models;
using MusicTag.Templates;

namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : Form
    {
        /// <summary>
        /// Declared async void, so the caller cannot await it, and the method returns at the first
        /// await while the scan keeps running.
        /// </summary>
        async void InitializePaginationProcessingQuery(IEnumerable<object> anyFileInfos, RepositoryConsumerWriter frmProgress)
        {
            SystemConsumerWriter systemConsumer = new SystemConsumerWriter();

            systemConsumer._ProductAuthentication = anyFileInfos;
            systemConsumer.structAuthentication = new CancellationTokenSource();
            systemConsumer.utilsAuthentication = frmProgress;

            // The two delegates are kept in locals so the same delegates are handed to the writer
            // both before the scan and after it.
            RepositoryConsumerWriter.ImporterPublisherDispatcher del_StopAllRunning = systemConsumer.DeleteWorker;
            RepositoryConsumerWriter.ImporterPublisherDispatcher del_SetAllDoneState = systemConsumer.SortWorker;
            systemConsumer.utilsAuthentication.ViewItem(del_StopAllRunning);
            systemConsumer.utilsAuthentication.SortItem(del_SetAllDoneState);

            {
                // The list must exist before the worker starts because StartWorker adds to it from
                // the thread-pool thread; if it were null, the first match would throw.
                systemConsumer.fieldAuthentication = new List<string>();

                try
                {
                    // Folder enumeration errors thrown inside Task.Run surface here. Cancelling in
                    // the handlers sends the run down the DeleteStatus branch with the paths
                    // gathered so far.
                    await Task.Run(systemConsumer.InitWorker);
                }
                catch (UnauthorizedAccessException)
                {
                    systemConsumer.DeleteWorker();
                }
                catch (IOException)
                {
                    systemConsumer.DeleteWorker();
                }
            }
            systemConsumer.utilsAuthentication.OrderItem(del_StopAllRunning);
            systemConsumer.utilsAuthentication.InitItem(del_SetAllDoneState);

            // Cancellation signals that the scan stopped early; a scan that ended normally
            // leaves the token unset.
            if (!systemConsumer.structAuthentication.IsCancellationRequested)
            {
                systemConsumer.utilsAuthentication.PrintItem();
            }
            else
            {
                DeleteStatus(systemConsumer.fieldAuthentication, systemConsumer.utilsAuthentication);
            }
        }

        internal sealed class SystemConsumerWriter
        {
            internal CancellationTokenSource structAuthentication;
            internal RepositoryConsumerWriter utilsAuthentication;
            internal List<string> fieldAuthentication;
            internal IEnumerable<object> _ProductAuthentication;
            internal void DeleteWorker()
            {
                // The guard means repeated calls, from the writer's stop delegate or from the
                // error handlers, only call Cancel once.
                if (!structAuthentication.IsCancellationRequested)
                {
                    structAuthentication.Cancel();
                }
            }
            internal void SortWorker()
            {
                utilsAuthentication.MapItem(MusicTagWinApp.Properties.Resources.SelectFacade());
            }
            internal void InitWorker()
            {
                // StartWorker is set as the per-file check, so files found by folder scans and
                // bare string paths go through the same matching.
                ListenerResolverPolicy strategy = new ListenerResolverPolicy
                {
                    m_AnnotationAuthentication = this,
                    classAuthentication = StartWorker
                };
                Func<ListViewFileSettingFileInfo, bool> extendWork = strategy.ResetWorker;
                foreach (object item in _ProductAuthentication)
                {
                    if (structAuthentication.IsCancellationRequested)
                    {
                        break;
                    }

                    if (item is string)
                    {
                        string directoryPath = item as string;
                        // A string that names an existing folder is scanned with its subfolders.
                        // Any other string is treated as a file path and matched directly, without
                        // checking that the file exists.
                        if (Directory.Exists(directoryPath))
                        {
                            ListViewFileSettingFileInfo listView = new ListViewFileSettingFileInfo()
                            {
                                DirPath = directoryPath,
                                IncludeSubDir = true
                            };
                            if (!extendWork(listView))
                            {
                                break;
                            }
                        }
                        else if (!strategy.classAuthentication(directoryPath))
                        {
                            break;
                        }
                    }
                    else
                    if (item is ListViewFileSettingFileInfo)
                    {
                        ListViewFileSettingFileInfo listView = item as ListViewFileSettingFileInfo;
                        // A setting whose folder is missing is skipped with no match attempt.
                        // Items of any other type fall through both branches and are ignored.
                        if (Directory.Exists(listView.DirPath))
                        {
                            if (!extendWork(listView))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            internal bool StartWorker(string res)
            {
                // Returns false only when cancellation is seen, so an unmatched path still returns
                // true and the scan goes on.
                bool PathWorkerStatus = true;
                foreach (string lookupPath in merchantMock.Keys)
                {
                    if (structAuthentication.IsCancellationRequested)
                    {
                        PathWorkerStatus = false;
                        break;
                    }

                    // For example, C:\Music\Song.MP3 is lowered to c:\music\song.mp3 and matches a
                    // key .mp3. Because only the path is lowercased, a key with capitals would not
                    // match. The break stops a path from being added twice when several keys
                    // match.
                    if (res.ToLower().EndsWith(lookupPath))
                    {
                        fieldAuthentication.Add(res);
                        break;
                    }
                }

                return PathWorkerStatus;
            }
        }

        internal sealed class ListenerResolverPolicy
        {
            internal Func<string, bool> classAuthentication;
            internal SystemConsumerWriter m_AnnotationAuthentication;
            internal bool ResetWorker(ListViewFileSettingFileInfo param)
            {
                // EnumerateFiles yields files lazily, so cancellation is checked between files
                // rather than after the whole listing. An access error raised partway through the
                // walk propagates out to the awaiting method.
                foreach (string item in Directory.EnumerateFiles(param.DirPath, "*.*", param.IncludeSubDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    if (m_AnnotationAuthentication.structAuthentication.IsCancellationRequested) { return false; }

                    if (!classAuthentication(item))
                    {
                        return false;
                    }
                }

                return true;
            }
        }
    }
}
