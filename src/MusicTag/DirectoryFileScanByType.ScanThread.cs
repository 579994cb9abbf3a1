using System;
using System.IO;
using System.Threading;

namespace MusicTag
{
    public partial class DirectoryFileScanByType
    {
        /// <summary>
        /// The scan thread: walks the base folder (and its subfolders when SearchOptions says
        /// AllDirectories) and raises OnSearchComplete with the files found. An aborted scan
        /// reports nothing.
        /// </summary>
        private void DoOperation()
        {
            // Set on the scan thread itself.
            OperationIsWorking = true;
            try
            {
                bool status;
                if (mySearchOption == SearchOption.AllDirectories)
                {
                    status = ProcessDir(BasePath);
                }
                else
                {
                    status = true;
                    // Top folder only. Each '|'-separated pattern is searched on its own, so a
                    // file matching two patterns is listed twice.
                    foreach (string pattern in SearchPatternString.Split('|'))
                        foundFiles.AddRange(Directory.GetFiles(BasePath, pattern));
                }

                // Cleared before the handler runs, so the handler sees the scan as finished.
                OperationIsWorking = false;
                // The delegate is copied to a local so an unsubscribe on another thread between
                // the check and the call cannot leave it null.
                SeachCompleteCompleteHandler handler = OnSearchComplete;
                if (handler != null)
                {
                    // The handler runs on the scan thread. A cancelled scan reports a false
                    // Status.
                    handler(this, new DirectoryFileScanByTypeCompleteEventArguments
                    {
                        Status = status && !CancelOperationRequested,
                        Cancelled = CancelOperationRequested,
                        Files = foundFiles
                    });
                }
            }
            catch (ThreadAbortException)
            {
                OperationIsWorking = false;
            }
            catch (Exception ex)
            {
                OperationIsWorking = false;
                // Other errors are only logged, and no completion event is raised.
                excepetionLogs.Add(ex.ToString());
            }
        }
    }
}
