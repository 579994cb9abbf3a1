/*
 * Collects file paths under a base directory that match one or more '|'-separated patterns,
 * working on a background thread. BeginSearch checks the path, resets the shared result list and
 * the cancel flag, then starts a thread on DoOperation. ProcessDir walks the tree recursively and
 * appends matches to foundFiles. CancelOperation sets the flag that ProcessDir checks between
 * patterns and subdirectories, then aborts and may join the thread. GetResults hands out the list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace MusicTag
{
    public partial class DirectoryFileScanByType
    {
        Thread myOperationThread;
        string BasePath;
        string SearchPatternString;

        bool CancelOperationRequested;
        bool OperationIsWorking;

        SearchOption mySearchOption;

        List<string> foundFiles;
        List<string> excepetionLogs;

        public string Path
        {
            set
            {
                BasePath = value;
            }
        }

        public string SearchPattern
        {
            set
            {
                SearchPatternString = value;
            }
        }

        public System.IO.SearchOption SearchOptions
        {
            set
            {
                mySearchOption = value;
            }
        }

        public bool IsWorking
        {
            get
            {
                return OperationIsWorking;
            }
        }

        public DirectoryFileScanByType()
        {
        }

        public DirectoryFileScanByType(string path, string pattern, SearchOption searchOption)
        {
            this.BasePath = path;
            this.mySearchOption = searchOption;
            this.SearchPatternString = pattern;
        }
        /// <summary>
        /// Returns false without starting when the path is null, empty or not an existing
        /// directory, or when creating or starting the thread throws. Each call replaces the lists,
        /// so results obtained earlier through GetResults are left untouched.
        /// </summary>
        public bool BeginSearch()
        {
            if (BasePath == null || BasePath == "" || !Directory.Exists(BasePath)) 
                return false;

            foundFiles = new List<string>();
            excepetionLogs = new List<string>();

            CancelOperationRequested = false;

            try
            {
                myOperationThread = new Thread(new ThreadStart(DoOperation));
                myOperationThread.Start();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A timeout of zero or less waits without limit. The join only happens when the thread is
        /// still Running or WaitSleepJoin after the abort request.
        /// </summary>
        public void CancelOperation(int timeout)
        {
            CancelOperationRequested = true;

            if(myOperationThread == null)
                return;
            try
            {
                myOperationThread.Abort();

                if (myOperationThread.ThreadState == ThreadState.Running || myOperationThread.ThreadState == ThreadState.WaitSleepJoin)
                {
                    if (timeout > 0)
                        myOperationThread.Join(timeout);
                    else
                        myOperationThread.Join();
                }
            }
            catch (System.NullReferenceException) { }

        }

        public event SeachCompleteCompleteHandler OnSearchComplete;

        /// <summary>
        /// Adds this directory's matches before descending depth-first. Returns false if listing
        /// the files or subdirectories here throws. A failing subdirectory is logged and skipped,
        /// and its return value is ignored. A file matching two patterns, for example with
        /// "*.mp3|*.m*", is added twice.
        /// </summary>
        private bool ProcessDir(string sourceDirectory)
        {
            string[] patterns = SearchPatternString.Split(new char[] { '|' });

            try
            {
                foreach (string pattern in patterns)
                {
                    if (!CancelOperationRequested)
                        foundFiles.AddRange(Directory.GetFiles(sourceDirectory, pattern));
                    else
                        return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }

            try
            {
                string[] directories = Directory.GetDirectories(sourceDirectory);

                foreach (string directory in directories)
                {
                    /// Se houver cancelamento
                    if (CancelOperationRequested)
                        return true;

                    try
                    {
                        ProcessDir(directory);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }

            return true;
        }


        /// <summary>
        /// Passes back the same list that the worker fills, so reading it before the scan ends
        /// shows a list that is still growing. It is null before any BeginSearch.
        /// </summary>
        public void GetResults(ref System.Collections.Generic.List<string> files)
        {
            files = foundFiles;
        }

    }
}
