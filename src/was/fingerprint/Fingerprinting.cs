/*
 * Drives a queue of audio file paths through a chain of helper objects and reports what they find
 * through its own events. Initialize builds the helpers, connects their events to private handlers
 * and starts the job runner, whose Initialized report sets service availability and the throttling
 * delay. RetrieveAllMetaData queues paths and starts a chain: processNextFile hands one file to
 * the tag reader, and the handler that finishes that file calls processNextFile again. That
 * handler is the tag handler when tags are enough, the lookup handler after fingerprinting, or a
 * failure flagged as ending a thread. The queue is guarded by a reader-writer lock, while
 * applicationIsReady and processingActive decide which calls do anything; cover art fetching runs
 * outside the queue.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading;
using System.IO;
using was.fingerprint.properties;

namespace was.fingerprint
{
    public class Fingerprinting
    {
        #region Events

        /// <summary>
        /// Backing delegate for OnDataAvailable; the accessors below update it without taking a
        /// lock.
        /// </summary>
        private OnDataAvailableEventHandler OnDataAvailableEvent;
        public event OnDataAvailableEventHandler OnDataAvailable
        {
            add
            {
                OnDataAvailableEventHandler handler;
                OnDataAvailableEventHandler newHandler;

                handler = OnDataAvailableEvent;
                // The loop takes a snapshot of the field, builds the combined delegate and
                // installs it only if the field still holds the snapshot. CompareExchange returns
                // the value it found, so if another thread changed the field in between, the loop
                // retries from that newer value instead of overwriting that thread's change.
                do
                {
                    newHandler = handler;

                    // Delegate + on a null snapshot yields just value, so the first subscriber
                    // needs no special case.
                    handler = Interlocked.CompareExchange(
                        ref OnDataAvailableEvent,
                        newHandler + value,
                        handler);
                } while (handler != newHandler);
            }
            remove
            {
                OnDataAvailableEventHandler handler;
                OnDataAvailableEventHandler newHandler;

                handler = OnDataAvailableEvent;
                do
                {
                    newHandler = handler;

                    // Delegate - removes the last matching occurrence of value, and removing the
                    // only handler leaves the field null, which is why every raise in this class
                    // checks for null first.
                    handler = Interlocked.CompareExchange(
                        ref OnDataAvailableEvent,
                        newHandler - value,
                        handler);
                } while (handler != newHandler);
            }
        }

        /// <summary>
        /// Same lock-free accessor pattern; carries FetchCoverart results forwarded from the cover
        /// art fetcher.
        /// </summary>
        private OnCoverartObtainedEventHandler OnCoverartObtainedEvent;
        public event OnCoverartObtainedEventHandler OnCoverartObtained
        {
            add
            {
                OnCoverartObtainedEventHandler handler;
                OnCoverartObtainedEventHandler newHandler;

                handler = OnCoverartObtainedEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnCoverartObtainedEvent,
                        newHandler + value,
                        handler);
                } while (handler != newHandler);
            }
            remove
            {
                OnCoverartObtainedEventHandler handler;
                OnCoverartObtainedEventHandler newHandler;

                handler = OnCoverartObtainedEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnCoverartObtainedEvent,
                        newHandler - value,
                        handler);
                } while (handler != newHandler);
            }
        }

        /// <summary>
        /// Raised for failures forwarded from the helpers and for cover art input errors detected
        /// in this class.
        /// </summary>
        private OnFailEventHandler OnFailEvent;
        public event OnFailEventHandler OnFail
        {
            add
            {
                OnFailEventHandler handler;
                OnFailEventHandler newHandler;

                handler = OnFailEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnFailEvent,
                        newHandler + value,
                        handler);
                } while (handler != newHandler);
            }
            remove
            {
                OnFailEventHandler handler;
                OnFailEventHandler newHandler;

                handler = OnFailEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnFailEvent,
                        newHandler - value,
                        handler);
                } while (handler != newHandler);
            }
        }

        /// <summary>
        /// Receives this class's own debug messages and those forwarded from the helpers through
        /// DebugAndFailHandler.
        /// </summary>
        private OnDebugEventHandler OnDebugEvent;
        public event OnDebugEventHandler OnDebug
        {
            add
            {
                OnDebugEventHandler handler;
                OnDebugEventHandler newHandler;

                handler = OnDebugEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnDebugEvent,
                        newHandler + value,
                        handler);
                } while (handler != newHandler);
            }
            remove
            {
                OnDebugEventHandler handler;
                OnDebugEventHandler newHandler;

                handler = OnDebugEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnDebugEvent,
                        newHandler - value,
                        handler);
                } while (handler != newHandler);
            }
        }

        /// <summary>
        /// Raised by interruptFileProcessing whenever an active run stops, whether the queue
        /// drained, the service could not be restored or the caller cancelled.
        /// </summary>
        private OnQueueEmptyEventHandler OnQueueEmptyEvent;
        public event OnQueueEmptyEventHandler OnQueueEmpty
        {
            add
            {
                OnQueueEmptyEventHandler handler;
                OnQueueEmptyEventHandler newHandler;

                handler = OnQueueEmptyEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnQueueEmptyEvent,
                        newHandler + value,
                        handler);
                } while (handler != newHandler);
            }
            remove
            {
                OnQueueEmptyEventHandler handler;
                OnQueueEmptyEventHandler newHandler;

                handler = OnQueueEmptyEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnQueueEmptyEvent,
                        newHandler - value,
                        handler);
                } while (handler != newHandler);
            }
        }

        /// <summary>
        /// Raised after the job runner reports, passing its event arguments on unchanged, including
        /// a failed or null result.
        /// </summary>
        private OnInitializeEventHandler OnInitializedEvent;
        public event OnInitializeEventHandler OnInitialized
        {
            add
            {
                OnInitializeEventHandler handler;
                OnInitializeEventHandler newHandler;

                handler = OnInitializedEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnInitializedEvent,
                        newHandler + value,
                        handler);
                } while (handler != newHandler);
            }
            remove
            {
                OnInitializeEventHandler handler;
                OnInitializeEventHandler newHandler;

                handler = OnInitializedEvent;
                do
                {
                    newHandler = handler;

                    handler = Interlocked.CompareExchange(
                        ref OnInitializedEvent,
                        newHandler - value,
                        handler);
                } while (handler != newHandler);
            }
        }
        #endregion

        /// <summary>
        /// Passed to every acoustIdLookup.Lookup call; only writable through ProduceLists.
        /// </summary>
        private bool produceLists;
        /// <summary>
        /// Set true only by a successful job runner report; cleared by a failed report or a cover
        /// art HTTP error, which makes processNextFile ask the runner again.
        /// </summary>
        private bool serviceAvailable;
        /// <summary>
        /// Pending paths, read and written under fileQueueAccess.
        /// </summary>
        private Queue<string> fileQueue;
        /// <summary>
        /// Milliseconds processNextFile sleeps before each dequeue; jobRunner_OnInitialized never
        /// lets it drop below DefaultThrottling.
        /// </summary>
        private int throttlingValue;
        private const int DefaultThrottling = 500;
        private string AUTHORIZATION_KEY;
        private MetadataLookup metadataLookup;
        private AcoustIdLookup acoustIdLookup;
        private CoverArtFetcher coverArtFetcher;
        private JobRunner jobRunner;
        private WorkerTaglib eventTaglibWorker;
        private ApplicationContext applicationContext;
        private List<Recording> tempRecordingList;
        private DebugAndFailHandler eventsDebugFail;
        private ReaderWriterLockSlim fileQueueAccess;
        /// <summary>
        /// Three states: null before Initialize and after a finished shutdown, false while setup or
        /// shutdown is running, true once setup finished; Initialize acts only from null and
        /// CommenceShutdown only from true.
        /// </summary>
        private bool? applicationIsReady;
        /// <summary>
        /// True while a chain of processNextFile calls is running; startProducingFromQueue and
        /// interruptFileProcessing check it so a run is neither started nor stopped twice.
        /// </summary>
        private bool processingActive;
        /// <summary>
        /// Set when processNextFile restarts the job runner to recover the service, so
        /// jobRunner_OnInitialized knows to resume the run and a second failure stops it instead of
        /// retrying again and again.
        /// </summary>
        private bool initializationRequested;

        /// <summary>
        /// Write-only; affects files fingerprinted after the change.
        /// </summary>
        public bool ProduceLists
        {
            set { produceLists = value; }
        }
            
        /// <summary>
        /// Records settings and creates the queue and its lock; the helpers exist only after
        /// Initialize, which runs here when initialize is true.
        /// </summary>
        public Fingerprinting(string authKey, string applicationNameVersion, bool initialize = false)
        {
            applicationIsReady = null;
            serviceAvailable = false;
            initializationRequested = false;

            throttlingValue = DefaultThrottling;
            fileQueueAccess = new System.Threading.ReaderWriterLockSlim();
            processingActive = false;
            AUTHORIZATION_KEY = authKey;
            // Assigned through the type name, so the value is shared by every instance rather than
            // held per object.
            ApplicationContext.applicationInfo = applicationNameVersion;

            fileQueue = new Queue<string>();

            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_constructing, DebugInfo.Information));

            if (initialize)
                Initialize();
        }

        /// <summary>
        /// Creates DebugAndFailHandler first because every helper takes it, and wires all events
        /// before jobRunner.Start, so a report raised during Start still reaches
        /// jobRunner_OnInitialized.
        /// </summary>
        public void Initialize()
        {
            if (applicationIsReady == true)
            {
                if (OnDebugEvent != null)
                    OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_alreadySetup, DebugInfo.Information));

                return;
            }

            // Only false is left here: setup or shutdown is under way, so another setup is
            // refused.
            if (applicationIsReady != null)
            {
                if (OnDebugEvent != null)
                    OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_alreadyShutdown, DebugInfo.Information));

                return;
            }

            // Marks setup as running, so a second Initialize call returns at the check above and
            // CommenceShutdown does nothing until setup finishes.
            applicationIsReady = false;
            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_setupCommenced, DebugInfo.Information));

            applicationContext = new ApplicationContext();

            eventsDebugFail = new DebugAndFailHandler();
            eventsDebugFail.OnFail += new OnFailEventHandler(debugFailEvents_OnFail);
            eventsDebugFail.OnDebug += new OnDebugEventHandler(debugFailEvents_OnDebug);

            eventTaglibWorker = new WorkerTaglib(eventsDebugFail);
            eventTaglibWorker.OnTagReceived += new OnTagReceivedEventHandler(tagsReceivedWithFilePath);

            metadataLookup = new MetadataLookup(eventsDebugFail);
            metadataLookup.OnFingerprintGenerated += new OnFingerprintGeneratedEventHandler(fingerprintGenerated);

            acoustIdLookup = new AcoustIdLookup(eventsDebugFail);
            acoustIdLookup.DataAvailable += new OnDataAvailableEventHandler(tagsReceivedEvent);

            coverArtFetcher = new CoverArtFetcher(eventsDebugFail);
            coverArtFetcher.OnCoverArtObtained += new OnCoverartObtainedEventHandler(coverArtFetched);

            jobRunner = new JobRunner(eventsDebugFail);

            acoustIdLookup.ApiKey = AUTHORIZATION_KEY;

            jobRunner.Initialized += new OnInitializeEventHandler(jobRunner_OnInitialized);
            jobRunner.Start();

            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_setupComplete, DebugInfo.Information));

            // Ready only means the helpers exist; whether the service works is decided separately
            // by jobRunner_OnInitialized through serviceAvailable.
            applicationIsReady = true;
        }

        /// <summary>
        /// A null or failed report leaves the service unavailable and restores the default delay.
        /// On success the reported delay is raised to the floor: a report of 200 gives 500, while
        /// 800 stays 800.
        /// </summary>
        private void jobRunner_OnInitialized(object sender, OnInitializeEventArgs e)
        {
            if (e != null && e.initializationSuccess)
            {
                serviceAvailable = true;
                throttlingValue = e.throttlingValue < DefaultThrottling ? DefaultThrottling : e.throttlingValue;
                acoustIdLookup.SetClientName(e.initializationIP);
            }
            else
            {
                throttlingValue = DefaultThrottling;
                serviceAvailable = false;
            }

            if (OnInitializedEvent != null)
                OnInitializedEvent(this, e);

            // Computed before the flag is cleared, so the run resumes only when this report
            // answers a restart that processNextFile requested during an active run. On failure
            // the flag stays set, so the resumed processNextFile sees it and stops the run instead
            // of starting the runner once more.
            bool resumeQueue = initializationRequested && processingActive;
            if (serviceAvailable)
                initializationRequested = false;
            if (resumeQueue)
                processNextFile();
        }

        /// <summary>
        /// Null or empty input is ignored. Paths are queued in order under the write lock, then
        /// processing starts unless a run is already active, in which case that run picks the new
        /// paths up.
        /// </summary>
        public void RetrieveAllMetaData(List<string> paths)
        {
            if (paths == null || paths.Count == 0)
                return;

            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_fingerprintFromPath, DebugInfo.Information));

            fileQueueAccess.EnterWriteLock();
            try
            {
                for (int i = 0; i < paths.Count(); i++)
                {
                    fileQueue.Enqueue(paths[i]);
                }
            }
            finally
            {
                fileQueueAccess.ExitWriteLock();
            }

            startProducingFromQueue();
        }

        /// <summary>
        /// Before Initialize or after shutdown, processingActive has just been set, so
        /// interruptFileProcessing really stops: it clears the queue and raises OnQueueEmpty.
        /// </summary>
        private void startProducingFromQueue()
        {
            if (processingActive)
                return;

            processingActive = true;

            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_startFileHandling, DebugInfo.Information));

            if (applicationIsReady != true)
            {
                if (OnDebugEvent != null)
                    OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_nullHandling, DebugInfo.Information));

                interruptFileProcessing();
                return;
            }

            // Resets the stop signals that interruptFileProcessing set on the helpers, so a run
            // started after a cancel is not stopped at once.
            metadataLookup.terminateThread = false;
            eventTaglibWorker.StartShutdown = false;
            acoustIdLookup.DebugEnabled = false;

            processNextFile();
        }

        /// <summary>
        /// Moves the run forward by one file. It is not a loop: the next file starts only when a
        /// handler that finishes the current file calls here again.
        /// </summary>
        private void processNextFile()
        {
            if (fileQueue.Count == 0)
            {
                if (OnDebugEvent != null)
                    OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_queueEmpty, DebugInfo.Information));

                interruptFileProcessing();
                return;
            }

            // With the service down, the first visit restarts the job runner and returns, and
            // jobRunner_OnInitialized calls back here. If that restart was already tried, or no
            // runner exists, the run stops and the queued paths are dropped.
            if (!serviceAvailable)
            {
                if (initializationRequested || jobRunner == null)
                {
                    initializationRequested = false;

                    if (OnDebugEvent != null)
                        OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_serviceUnavailable, DebugInfo.Error));

                    interruptFileProcessing();
                    return;
                }

                initializationRequested = true;
                jobRunner.Start();
                return;
            }

            // The delay applies to skipped files too: three missing paths in a row at 500
            // milliseconds cost 1.5 seconds.
            Thread.Sleep(throttlingValue);

            string filePath = null;
            fileQueueAccess.EnterWriteLock();
            try
            {
                filePath = fileQueue.Dequeue();
            }
            finally
            {
                fileQueueAccess.ExitWriteLock();
            }

            // Missing or empty paths are skipped by recursion, so each one in a row adds a stack
            // frame and a delay.
            if (String.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                if (OnDebugEvent != null)
                    OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_fileNotFound, DebugInfo.Information));

                processNextFile();
                return;
            }

            // The result arrives through OnTagReceived at tagsReceivedWithFilePath, which decides
            // how the file continues.
            eventTaglibWorker.readFileTags(filePath);

            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_readingTags, DebugInfo.Information));
        }

        /// <summary>
        /// The processingActive guard makes stopping happen once per run. Stopping signals the
        /// helpers, drops queued paths and raises OnQueueEmpty, so subscribers see it after a
        /// cancel or a failure as well as after a drained queue.
        /// </summary>
        private void interruptFileProcessing()
        {
            if (!processingActive)
                return;

            if (metadataLookup != null)
                metadataLookup.terminateThread = true;

            if (acoustIdLookup != null)
                acoustIdLookup.DebugEnabled = true;

            if (eventTaglibWorker != null)
                eventTaglibWorker.StartShutdown = true;

            fileQueueAccess.EnterWriteLock();
            try
            {
                fileQueue.Clear();
            }
            finally
            {
                fileQueueAccess.ExitWriteLock();
            }

            processingActive = false;

            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_processingStopped, DebugInfo.Information));

            if (OnQueueEmptyEvent != null)
                OnQueueEmptyEvent(this, new EventArgs());
        }

        /// <summary>
        /// When the tags call for fingerprinting, the file goes to metadataLookup and this returns
        /// without moving the queue; the run goes on later from tagsReceivedEvent or from a failure
        /// flagged EndOfThread. Otherwise the tags alone are reported with HasDataOnTags set, and
        /// the next file starts here.
        /// </summary>
        void tagsReceivedWithFilePath(object sender, OnTagReceivedEventArgs e)
        {
            if (e.NeedsFingerprinting == true)
            {
                if (OnDebugEvent != null)
                    OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_tagswithfilepathfingerprint, DebugInfo.Information));

                metadataLookup.locallyGeneratedFingerprintSetup(e.FilePath,  e.TaggedMetadata);
                return;
            }
            else
            {
                // A fresh list wraps the single tagged recording each time, so a list a subscriber
                // kept from an earlier file is not changed.
                tempRecordingList = new List<Recording>();
                tempRecordingList.Add(e.TaggedMetadata);

                if (OnDebugEvent != null)
                    OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_tagswithfilepath, DebugInfo.Information));

                if(OnDataAvailableEvent != null)
                    OnDataAvailableEvent(this, new OnDataAvailableEventArgs {MetadataList = tempRecordingList, FilePath = e.FilePath, HasDataOnTags = true});
            }

            // Reached only from the else branch, since the fingerprinting branch returns.
            if (processingActive)
            {
                processNextFile();
            }
        }

        /// <summary>
        /// Second step for files that need fingerprinting: the fingerprint, the duration and the
        /// tags read earlier go to acoustIdLookup with the current produceLists value, and the
        /// answer comes back through tagsReceivedEvent.
        /// </summary>
        private void fingerprintGenerated(object sender, OnFingerprintGeneratedEventArgs e)
        {
            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_fingerprintGenerated, DebugInfo.Information));

            acoustIdLookup.Lookup(e.FilePath, e.ProducedFingerprint, e.ProducedDuration, produceLists, e.TagMetadata);
        }

        /// <summary>
        /// Last step for fingerprinted files: forwards the lookup result unchanged, then moves to
        /// the next file if the run is still active.
        /// </summary>
        private void tagsReceivedEvent(object sender, OnDataAvailableEventArgs e)
        {
            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_datareceivedmetadata, DebugInfo.Information));

            if (OnDataAvailableEvent != null)
                OnDataAvailableEvent(this, e);

            if (processingActive)
            {
                processNextFile();
            }
        }

        /// <summary>
        /// Failures are forwarded first, even a null argument. A cover art HTTP error marks the
        /// service unavailable, so the next processNextFile asks the job runner again. Only
        /// failures flagged EndOfThread move the queue on from here.
        /// </summary>
        private void debugFailEvents_OnFail(object sender, OnFailEventArgs e)
        {
            if (OnFailEvent != null)
                OnFailEvent(this, e);

            if (e == null)
            {
                return;
            }

            if (e.ErrorType == ErrorTypes.COVERART_HTTP_EXCEPTION)
            {
                serviceAvailable = false;
            }

            if (processingActive)
            {
                if (e.EndOfThread)
                    processNextFile();
            }
        }

        /// <summary>
        /// Forwards helper debug messages as if this instance had raised them.
        /// </summary>
        private void debugFailEvents_OnDebug(object sender, OnDebugEventArgs e)
        {
            if (OnDebugEvent == null)
                return;

            OnDebugEvent(this, e);
        }

        /// <summary>
        /// Returns null before Initialize or after shutdown, when no lookup object exists.
        /// </summary>
        public string GetReleaseMBID(string Artist, string Album)
        {
            if (acoustIdLookup == null)
                return null;

            return acoustIdLookup.FindRecordingId(Artist, Album);
        }

        /// <summary>
        /// Needs the service and all four strings non-empty. CoverArtIdentifier is returned in
        /// OnFail so callers can match a failure to its request; successful results arrive through
        /// OnCoverartObtained.
        /// </summary>
        public void FetchCoverart(string artist, string track, string release, string mbid, object CoverArtIdentifier)
        {
            if (serviceAvailable)
            {
                if (OnDebugEvent != null)
                    OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_startCoverartDownload, DebugInfo.Information));

                if (!String.IsNullOrEmpty(artist) && !String.IsNullOrEmpty(track) && !String.IsNullOrEmpty(release)
                    && !String.IsNullOrEmpty(mbid))
                {
                    coverArtFetcher.ArtSearch(artist, track, release, mbid, CoverArtIdentifier);
                    return;
                }
                else
                {
                    if (OnFailEvent != null)
                        OnFailEvent(this, new OnFailEventArgs
                        {
                            ErrorType = ErrorTypes.COVERART_INSUFFICIENT_INPUT,
                            OperationIdentifier = CoverArtIdentifier
                        });

                    if (OnDebugEvent != null)
                        OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_coverartInsufficientInput, DebugInfo.Error));

                    return;
                }
            }
            else
            {
                // With the service down, the failure is reported as COVERART_HTTP_EXCEPTION, the
                // same type that, when forwarded from a helper, marks the service unavailable in
                // debugFailEvents_OnFail.
                if (OnFailEvent != null)
                    OnFailEvent(this, new OnFailEventArgs
                    {
                        ErrorType = ErrorTypes.COVERART_HTTP_EXCEPTION,
                        OperationIdentifier = CoverArtIdentifier
                    });
            }

            // Reached only on the unavailable-service path, because the other two paths return
            // earlier.
            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_startCoverartDownloadError, DebugInfo.Error));
        }

        /// <summary>
        /// Forwards the fetcher's result unchanged, then logs success.
        /// </summary>
        void coverArtFetched(object sender, OnCoverartObtainedEventArgs e)
        {
            if (OnCoverartObtainedEvent != null)
                OnCoverartObtainedEvent(this, e);

            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_startCoverartDownloadSuccess, DebugInfo.Information));
        }

        public void CommenceShutdown()
        {
            // Acts only when ready: null means there is nothing to shut down, and false means
            // setup or another shutdown is running.
            switch (applicationIsReady)
            {
                case false:
                case null:
                    return;
                case true:
                default:
                    if (OnDebugEvent != null)
                        OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_commencingShutdown, DebugInfo.Information));

                    // Set first, so Initialize and a second CommenceShutdown refuse to act while
                    // teardown runs.
                    applicationIsReady = false;

                    if (eventsDebugFail != null)
                    {
                        // A new delegate for the same method and target compares equal, so this
                        // removes the handler attached in Initialize.
                        eventsDebugFail.OnFail -= new OnFailEventHandler(debugFailEvents_OnFail);
                        eventsDebugFail.OnDebug -= new OnDebugEventHandler(debugFailEvents_OnDebug);
                        eventsDebugFail = null;
                    }

                    if (metadataLookup != null)
                    {
                        // Each helper gets its stop signal before it is unsubscribed and dropped,
                        // so events it raises afterwards no longer reach this instance.
                        metadataLookup.terminateThread = true;
                        metadataLookup.OnFingerprintGenerated -= new OnFingerprintGeneratedEventHandler(fingerprintGenerated);
                        metadataLookup = null;
                    }

                    if (acoustIdLookup != null)
                    {
                        acoustIdLookup.DebugEnabled = true;
                        acoustIdLookup.DataAvailable -= new OnDataAvailableEventHandler(tagsReceivedEvent);
                        acoustIdLookup = null;
                    }

                    if (coverArtFetcher != null)
                    {
                        coverArtFetcher.cancelFetching = true;
                        coverArtFetcher.OnCoverArtObtained -= new OnCoverartObtainedEventHandler(coverArtFetched);
                        coverArtFetcher = null;
                    }

                    if (jobRunner != null)
                    {
                        jobRunner.Initialized -= new OnInitializeEventHandler(jobRunner_OnInitialized);
                        jobRunner = null;
                    }

                    if (eventTaglibWorker != null)
                    {
                        eventTaglibWorker.StartShutdown = true;
                        eventTaglibWorker.OnTagReceived -= new OnTagReceivedEventHandler(tagsReceivedWithFilePath);
                        eventTaglibWorker = null;
                    }

                    // The queue is cleared and processingActive reset here, but OnQueueEmpty is not
                    // raised, unlike interruptFileProcessing.
                    processingActive = false;
                    initializationRequested = false;
                    fileQueueAccess.EnterWriteLock();
                    
                    try
                    {
                        fileQueue.Clear();
                    }
                    finally
                    {
                        fileQueueAccess.ExitWriteLock();
                    }

                    // Going back to null lets Initialize build a fresh set of helpers on this same
                    // instance.
                    applicationIsReady = null;

                    if (OnDebugEvent != null)
                        OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_shutdownComplete, DebugInfo.Information));

                    break;
            }
        }

        /// <summary>
        /// Stops the current run through interruptFileProcessing, so OnQueueEmpty is raised as
        /// well; when no run is active, only the debug message is sent.
        /// </summary>
        public void CancelFingeprinting()
        {
            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_cancelled, DebugInfo.Information));

            interruptFileProcessing();
        }

        /// <summary>
        /// Only signals the fetcher and raises no failure or completion event; before Initialize or
        /// after shutdown it has no effect.
        /// </summary>
        public void CancelCoverArtFetching()
        {
            if (OnDebugEvent != null)
                OnDebugEvent(this, new OnDebugEventArgs(ConstantValues.DEBUG_cancelCoverartDownload, DebugInfo.Information));

            if (coverArtFetcher != null)
            {
                coverArtFetcher.cancelFetching = true;
            }
        }
    }
}
