/*
 * Watches the application root folder for file and folder changes and turns them into local
 * database updates followed by a sync. StartWatcher runs InitializeFileWatcher on a background
 * thread. Listen there sets up a FileSystemWatcher whose handlers only push raw event args onto a
 * concurrent queue. A BackgroundWorker runs Sync, which calls ProcessWatcherEvents about once a
 * second: it drains the queue, merges delete and create pairs into moves, drops repeated changes
 * and routes changes above sync folders to HandleSyncRootParentChanges, then PushEvents writes the
 * result through DbHandler and calls Start_Sync. Stop raises a shared flag that every loop checks,
 * cancels the worker and disposes the watcher.
 */
using System;
using System.IO;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Security.Permissions;

using CloudSync.FenmeBex;
using CloudSync.CloudSync_SyncAPI;

using CloudSyncBase;


namespace CloudSync.Helpers
{
    /// <summary>
    /// Every member is static, so all state is shared across the process and the class acts as one
    /// watcher at a time.
    /// </summary>
    public class Watcher
    {
        #region Private Variables

        /// <summary>
        /// File system watcher
        /// </summary>
        static FileSystemWatcher mfileWatcher = null;

        /// <summary>
        /// Sync thread
        /// </summary>
        private static Thread mthSyncThread = null;

        /// <summary>
        /// IsSyncing flag
        /// </summary>
        static bool mbIsSyncing = false;

        /// <summary>
        /// Detect local file/folder change param
        /// </summary>
        static BackgroundWorker mobjDoEventProcessing = null;

        /// <summary>
        /// Notify watcher stop
        /// </summary>
        static bool mbNotifyWatcherStop = false;

        /// <summary>
        /// Filled by OnEvent on the watcher's callback threads and drained by ProcessWatcherEvents
        /// on the worker thread. ConcurrentQueue lets both sides use it without a lock. It holds
        /// FileSystemEventArgs, some of them RenamedEventArgs, typed as EventArgs.
        /// </summary>
        static private readonly ConcurrentQueue<EventArgs> mqLocalEventList = new ConcurrentQueue<EventArgs>();

        #endregion Private Variables

        #region Public Methods

        /// <summary>
        /// Start Watcher
        /// </summary>
        public static void StartWatcher()
        {
            // The worker exists only after a previous start got through Listen, so repeated calls
            // return here until Stop clears it.
            if (mobjDoEventProcessing != null)
            {
                return;
            }

            // Setup runs off the caller's thread. The caller's culture and UI culture are copied
            // so text formatted on this thread matches theirs. IsBackground keeps the thread from
            // holding the process open, and the thread ends when InitializeFileWatcher returns
            // while the watcher and worker keep running.
            new Thread(new ThreadStart(InitializeFileWatcher))
            {
                Name = DefineString.FileWatcherThreadName,
                CurrentCulture = Thread.CurrentThread.CurrentCulture,
                CurrentUICulture = Thread.CurrentThread.CurrentUICulture,
                IsBackground = true
            }.Start();
        }

        /// <summary>
        /// Initialize file watcher
        /// </summary>
        public static void InitializeFileWatcher()
        {
            // Stop treats a non-null value as "started", so this is set before Listen can fail;
            // Listen resets it to null if it does.
            mthSyncThread = Thread.CurrentThread;

            //Listen changed files. If there is an error in listen event exit from initilizing file watcher
            if (!Listen())
            {
                return;
            }

            // The watcher is already listening at this point. Events that arrive before the worker
            // starts wait in the queue and are handled by the first pass.
            if (mobjDoEventProcessing == null)
            {
                mobjDoEventProcessing = new BackgroundWorker();
                // CancelAsync in Stop needs WorkerSupportsCancellation; BackgroundWorker throws
                // InvalidOperationException without it. DoWork runs Sync on a thread-pool thread
                // once RunWorkerAsync is called.
                mobjDoEventProcessing.WorkerSupportsCancellation = true;
                mobjDoEventProcessing.DoWork += new DoWorkEventHandler(Sync);
                mobjDoEventProcessing.RunWorkerAsync();
                Logger.Log(LoggingLevel.INFO, MethodBase.GetCurrentMethod().Name, DefineString.m00048);
            }
        }

        /// <summary>
        /// Start listening events
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private static bool Listen()
        {
            try
            {
                // The FileSystemWatcher constructor throws if the root path does not exist. The
                // catch below handles that case and shuts the application down.
                mfileWatcher = new FileSystemWatcher(UtilsBase.msApplicationRootPath);
                // Attributes, Size, LastWrite and Security make Changed fire for content and
                // metadata edits, while FileName and DirectoryName cover create, delete and rename
                // of both kinds of item.
                mfileWatcher.NotifyFilter = (NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.Security);
                // An empty filter matches every file, and IncludeSubdirectories extends the watch
                // to the whole tree under the root.
                mfileWatcher.Filter = "";
                mfileWatcher.IncludeSubdirectories = true;
                // The buffer is 64 × 1024 = 65536 bytes. When a burst of changes overflows it,
                // events are lost and Error fires with InternalBufferOverflowException, which
                // OnError answers with a full local sync.
                mfileWatcher.InternalBufferSize=(64 * 1024);
                mfileWatcher.Changed += new FileSystemEventHandler(OnEvent);     // it will process events like new file, folder
                mfileWatcher.Created += new FileSystemEventHandler(OnEvent);     // it will process events like new file, folder
                mfileWatcher.Deleted += new FileSystemEventHandler(OnEvent);     // it will process events like new file, folder
                // RenamedEventArgs derives from FileSystemEventArgs, so the same OnEvent method
                // serves the rename handler as well as the other three.
                mfileWatcher.Renamed += new RenamedEventHandler(OnEvent);        // it will process events like new file, folder
                mfileWatcher.Error += new ErrorEventHandler(OnError);
                // Raising is switched on only after every handler is attached, so no event fires
                // before it can be queued.
                mfileWatcher.EnableRaisingEvents = true;

                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00032, UtilsBase.msApplicationRootPath), ex);
                // A failed start clears both fields, so a later Stop does nothing, and then the
                // user is told and the application shuts down.
                mthSyncThread = null;
                mfileWatcher = null;

                NotifyIcon.Instance.ShowBalloonTip(string.Format(Application.Current.FindResource("es023").ToString(),DefineString.AppName), NotifyIcon.BalloonIcon.Error, ex, false, MethodBase.GetCurrentMethod().Name);
                Utils.ApplicationShutDown();
                return false;
            }
        }

        /// <summary>
        /// Only enqueues, so the callback returns quickly and the watcher's internal buffer keeps
        /// draining. All interpretation happens later on the worker thread.
        /// </summary>
        private static void OnEvent(object source, FileSystemEventArgs e)        // This event will occur when any event occurs in a specified folder like new file, folder, deletion, rename etc
        {
            mqLocalEventList.Enqueue(e);
        }

        private static void OnError(object sender, ErrorEventArgs e)
        {
            // Every watcher error is logged first. Only the two cases below lead to recovery, and
            // any other error is just logged.
            var ex = e.GetException();
            Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00032, UtilsBase.msApplicationRootPath), ex);

            // Exact type comparison, so only these two exception types match and not types derived
            // from them.
            if (ex.GetType() == typeof(InternalBufferOverflowException)) // Full sync if the file events exceed the InternalBufferSize
            {
                // The flag is set under the lock shared with LocalSync before the full sync
                // starts, so LocalSync sees it once it runs.
                lock (LocalSync.objReprocessLocalSyncLock)
                {
                    LocalSync.bReprocessLocalSync = true;
                }
                LocalSync.StartLocalFullSync(false, true);
            }
            else if (ex.GetType() == typeof(Win32Exception))
            {
                // ERROR_SEM_TIMEOUT (121) and ERROR_NETNAME_DELETED (64), told by their codes, as
                // the message text follows the system's UI language.
                int iErrorCode = ((Win32Exception)ex).NativeErrorCode;
                // Win32 codes other than these two are only logged and the watcher is left as it
                // is.
                if (iErrorCode == 121 || iErrorCode == 64)
                {
                    Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00022, UtilsBase.msApplicationRootPath), ex);
                    AttemptRestartWatcher();
                }
            }
        }

        private static void AttemptRestartWatcher()
        {
            try
            {
                // Raising is switched off first so the loop condition starts out true and each
                // pass makes one attempt to switch it back on.
                mfileWatcher.EnableRaisingEvents = false;

                // At most 20 attempts, with a 30000 ms wait only after a failed one. Worst case:
                // 20 × 30 s = 10 minutes of retrying before giving up.
                int iMaximumTries = 20;
                int iSleepInBetweenTries = 30000;
                int iTries = 0;

                // The loop ends once re-enabling succeeds or after 20 attempts.
                while (!mfileWatcher.EnableRaisingEvents && iTries < iMaximumTries)
                {
                    iTries++;
                    try
                    {
                        mfileWatcher.EnableRaisingEvents = true;
                    }
                    catch
                    {
                        mfileWatcher.EnableRaisingEvents = false;
                        Thread.Sleep(iSleepInBetweenTries);
                    }
                }

                // At the try limit the user is told and the application shuts down. Otherwise a
                // full local sync is started to pick up changes made while the watcher was not
                // raising events.
                if (iTries == iMaximumTries)
                {
                    NotifyIcon.Instance.ShowBalloonTip(string.Format(Application.Current.FindResource("es027").ToString(), UtilsBase.msApplicationRootPath), NotifyIcon.BalloonIcon.Error, null, false, MethodBase.GetCurrentMethod().Name);
                    Utils.ApplicationShutDown();
                }
                else
                {
                    lock (LocalSync.objReprocessLocalSyncLock)
                    {
                        LocalSync.bReprocessLocalSync = true;
                    }
                    LocalSync.StartLocalFullSync(false, true);
                }
            }
            catch (ThreadAbortException)
            {
                // Ignore Thread Abort Exception
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Builds a LocalEvents record from raw watcher args. EventDate is the time the event is
        /// dequeued, not the time of the change, and ProcessNestedItems starts false until the
        /// analysis sets it. A rename keeps both old and new names and paths. Other events get only
        /// new values, which leaves OldFullPath empty.
        /// </summary>
        private static LocalEvents GetEventsQueueDetails(EventArgs e)
        {
            LocalEvents lEventDetails = new LocalEvents();
            lEventDetails.EventDate = DateTime.Now; //Update current datetime when retreiving the event
            lEventDetails.ProcessNestedItems = false;

            //check whether the event is rename or not
            if (e is RenamedEventArgs)
            {
                RenamedEventArgs rEvent = (RenamedEventArgs)e;

                lEventDetails.Name = rEvent.Name;
                lEventDetails.FullPath = rEvent.FullPath;
                lEventDetails.OldFullPath = rEvent.OldFullPath;
                lEventDetails.OldName = rEvent.OldName;
                lEventDetails.EventType = LocalEvents.EventsType.FILE_ACTION_RENAMED;
            }
            else
            {
                //cast normal event
                FileSystemEventArgs ofsevent = (FileSystemEventArgs)e;

                // The watcher's Name is relative to the root and can include subfolders, and
                // GetFileName keeps only its last part. For example, "Docs\\a.txt" becomes
                // "a.txt". A rename's Name above keeps the relative path as given.
                lEventDetails.Name = Path.GetFileName(ofsevent.Name);
                lEventDetails.FullPath = ofsevent.FullPath;
                // Empty old values are the sign of a non-rename event. ProcessWatcherEvents and
                // PushEvents check IsNullOrEmpty(OldFullPath) to choose which path to use.
                lEventDetails.OldName = "";
                lEventDetails.OldFullPath = "";

                switch (ofsevent.ChangeType)
                {
                    case WatcherChangeTypes.Created:
                        lEventDetails.EventType = LocalEvents.EventsType.FILE_ACTION_CREATED;
                        break;

                    case WatcherChangeTypes.Changed:
                        lEventDetails.EventType = LocalEvents.EventsType.FILE_ACTION_CHANGED;
                        break;

                    case WatcherChangeTypes.Deleted:
                        lEventDetails.EventType = LocalEvents.EventsType.FILE_ACTION_DELETED;
                        break;
                }
            }

            return lEventDetails;
        }

        /// <summary>
        /// Sync files with SYRIRO Cloud
        /// </summary>
        public static void Sync(object sender, DoWorkEventArgs e)
        {
            // Runs as the worker's DoWork for the life of the watcher. It polls the queue about
            // once a second until the stop flag or cancellation is seen. Exceptions other than
            // thread aborts are logged, and the loop carries on with the next pass.
            Thread.CurrentThread.Name = DefineString.FileWatcherThreadName;

            while (true)
            {
                try
                {
                    // Stop sets mobjDoEventProcessing to null (or a later start to a new worker)
                    // after CancelAsync, so the loop asks its own worker.
                    if (mbNotifyWatcherStop || ((BackgroundWorker)sender).CancellationPending)
                    {
                        break;
                    }

                    ProcessWatcherEvents();
                    // The one-second pause lets events from the same second be handled in one
                    // pass, so a delete and the create that follows it can be paired there.
                    Thread.Sleep(1000);
                }
                catch (ThreadAbortException)
                {
                    // Ignore Thread Abort Exception
                }
                catch (Exception ex)
                {
                    Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
                }
            }
        }

        /// <summary>
        /// Stop local watcher
        /// </summary>
        public static void Stop()
        {
            // Does nothing unless the watcher was started, because mthSyncThread is null before a
            // start and after a failed Listen.
            if (mthSyncThread != null)
            {
                Logger.Log(LoggingLevel.INFO, MethodBase.GetCurrentMethod().Name, DefineString.m00090);
                // The flag is raised before anything is torn down, so a pass or push in progress
                // leaves at its next check.
                mbNotifyWatcherStop = true;

                if ((mobjDoEventProcessing != null) && (mobjDoEventProcessing.IsBusy))
                {
                    // CancelAsync only sets CancellationPending, and the Sync loop sees it at its
                    // next iteration, within about one sleep. Clearing the field right after lets
                    // StartWatcher build a fresh worker.
                    mobjDoEventProcessing.CancelAsync();
                }
                mobjDoEventProcessing = null;

                if (mfileWatcher != null)
                {
                    mfileWatcher.EnableRaisingEvents = false;
                    // Removing a newly created delegate works because delegate equality compares
                    // the target and the method, so this matches the handler that Listen added.
                    mfileWatcher.Changed -= new FileSystemEventHandler(OnEvent);
                    mfileWatcher.Created -= new FileSystemEventHandler(OnEvent);
                    mfileWatcher.Deleted -= new FileSystemEventHandler(OnEvent);
                    mfileWatcher.Renamed -= new RenamedEventHandler(OnEvent);
                    mfileWatcher.Error -= new ErrorEventHandler(OnError);
                    mfileWatcher.Dispose();
                }
                mfileWatcher = null;

                mthSyncThread = null;
                // The flag is lowered last so the next start's loops do not exit at once.
                mbNotifyWatcherStop = false;
            }
        }

        /// <summary>
        /// Points the watcher at a new folder. Raising is switched off while Path changes, so
        /// changes made during the switch are not reported. Setting a folder that does not exist
        /// throws, and the catch logs both the old and the new path. With no watcher, nothing
        /// happens.
        /// </summary>
        public static void UpdateWatcherPath(string sPath)
        {
            try
            {
                if (mfileWatcher != null)
                {
                    mfileWatcher.EnableRaisingEvents = false;
                    mfileWatcher.Path = sPath;
                    mfileWatcher.EnableRaisingEvents = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00088, mfileWatcher.Path, sPath), ex);
            }
        }

        /// <summary>
        /// Anlayzes operations on files and processes them periodically.
        /// </summary>
        static void ProcessWatcherEvents()
        {
            // If a pass is still running, this call returns without touching the queue.
            if (mbIsSyncing)
            {
                return;
            }

            mbIsSyncing = true;

            try
            {
                // From here on, Stop's "started" check refers to the worker thread.
                mthSyncThread = Thread.CurrentThread;

                //List to keet track of the original events as queued in the Queue<LocalEvents>
                List<LocalEvents> lsLocalEvent = new List<LocalEvents>();

                // The previous event handled in this pass. It starts empty, so the first event of
                // each pass is compared with blank values, and no pairing carries over from one
                // pass to the next.
                LocalEvents lastProcessedEvent = new LocalEvents();
                // Count is taken once, so events queued during the pass wait for the next one and
                // the loop cannot run forever under a steady stream of changes.
                int count = mqLocalEventList.Count;
                // sCurParentFolderPath and sCurParentPath below remember the last parent folders
                // queued to LocalSync, so the same folder is not queued twice in a row. bProcessED
                // records that such paths were queued even if no event reaches the list.
                string sParentFolderPath = string.Empty;
                string sCompareLongPath = string.Empty;
                string sParentPath = string.Empty;
                string sCurParentFolderPath = string.Empty;
                string sCurParentPath = string.Empty;
                bool bSyncRootEventRaised = false;
                bool bProcessED = false;
                while (count > 0)
                {
                    count--;

                    EventArgs oevent = null;
                    // TryDequeue leaves the value null if it fails, and the null check below skips
                    // that slot.
                    mqLocalEventList.TryDequeue(out oevent);

                    if (oevent != null)
                    {
                        try
                        {
                            var lEvent = GetEventsQueueDetails(oevent);

                            if (string.IsNullOrEmpty(lEvent.FullPath))
                            {
                                continue;
                            }

                            // When Stop is requested, the pass leaves here and events gathered so
                            // far in it are not pushed.
                            if (mbNotifyWatcherStop)
                            {
                                return;
                            }

                            // The item type is read from disk at processing time, not when the
                            // event was raised.
                            var ePathType = Utils.GetItemType(lEvent.FullPath);
                            lEvent.ItemType = ePathType;
                            //Check if path is child of sync root path
                            string sPathToCompare = string.Empty;
                            // A rename is placed by where the item came from. Every other event is
                            // placed by its current path.
                            if (string.IsNullOrEmpty(lEvent.OldFullPath))
                            {
                                sPathToCompare = lEvent.FullPath;
                            }
                            else
                            {
                                sPathToCompare = lEvent.OldFullPath;
                            }

                            Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, "Initially captured events  - EventType: " + lEvent.EventType + ", FullPath: " + lEvent.FullPath + ", Name: " + lEvent.Name + ", OldFullPath: " + lEvent.OldFullPath + ", OldName: " + lEvent.OldName + ", EventDate: " + lEvent.EventDate + ", ItemType: " + lEvent.ItemType);

                            // True when the path lies inside some sync folder. Both sides end in a
                            // backslash so only whole folder names match. For example,
                            // "Docs2\\x\\" does not start with "Docs\\", so an item in Docs2 is
                            // not counted as inside Docs.
                            bool bIsSyncRoot = Utils.Instance.UserSyncFolderList.PathList.Any(s => UtilsBase.GetLocalItemPath(sPathToCompare + "\\").StartsWith(s.LocalPath + s.LocalPhysicalPath + "\\", StringComparison.OrdinalIgnoreCase));

                            sParentFolderPath = UtilsBase.GetParentFolderPath(sPathToCompare);
                            sCompareLongPath = WinApi.GetLongPathName(sParentFolderPath);

                            // When the parent folder path is not the same as the form
                            // WinApi.GetLongPathName returns for it, the event itself is not
                            // recorded. Instead its parent folders are queued to
                            // LocalSync.mqLocalSyncPathsList for rescanning, and the event ends
                            // here.
                            if (!sParentFolderPath.Equals(sCompareLongPath, StringComparison.OrdinalIgnoreCase))
                            {
                                // Uses the same rule as the CHANGED case further down: a change
                                // repeated for the same path right after another, and any
                                // directory event, queues nothing.
                                if (!(lastProcessedEvent.EventType == LocalEvents.EventsType.FILE_ACTION_CHANGED && lastProcessedEvent.FullPath == lEvent.FullPath) && lEvent.ItemType != Utils.FileSystemObjectType.Directory)
                                {
                                    sParentPath = UtilsBase.GetParentFolderPath(lEvent.FullPath);
                                    // Set when the event's new parent differs from the compared
                                    // parent, as after a rename or move across folders. Nothing in
                                    // the loop clears it, so it stays set for the rest of the
                                    // pass.
                                    if (sParentFolderPath != sParentPath)
                                    {
                                        bSyncRootEventRaised = true;
                                    }

                                    LocalSyncPath objLocalPath = new LocalSyncPath();
                                    if (bSyncRootEventRaised)
                                    {
                                        // Each parent is queued as an entry of its own.
                                        objLocalPath.IsRecursive = ePathType == Utils.FileSystemObjectType.Directory;

                                        // A folder is only queued if it differs from the one
                                        // queued last. Three changes in a row in the same folder
                                        // queue it once.
                                        if (!sCurParentFolderPath.Equals(sParentFolderPath, StringComparison.OrdinalIgnoreCase))
                                        {
                                            objLocalPath.LocalPath = WinApi.GetLongPathName(sParentFolderPath);
                                            LocalSync.mqLocalSyncPathsList.Enqueue(objLocalPath);
                                        }
                                        if (!sCurParentPath.Equals(sParentPath, StringComparison.OrdinalIgnoreCase))
                                        {
                                            // A new object is used for the second path so the
                                            // entry already queued for the first parent is not
                                            // changed after enqueuing.
                                            objLocalPath = new LocalSyncPath() { IsRecursive = objLocalPath.IsRecursive };
                                            objLocalPath.LocalPath = WinApi.GetLongPathName(sParentPath);
                                            LocalSync.mqLocalSyncPathsList.Enqueue(objLocalPath);
                                        }

                                        sCurParentFolderPath = sParentFolderPath;
                                        sCurParentPath = sParentPath;
                                    }
                                    else
                                    {
                                        if (!sCurParentFolderPath.Equals(sParentFolderPath, StringComparison.OrdinalIgnoreCase))
                                        {
                                            objLocalPath.LocalPath = WinApi.GetLongPathName(sParentFolderPath);
                                            objLocalPath.IsRecursive = false;
                                            LocalSync.mqLocalSyncPathsList.Enqueue(objLocalPath);
                                        }
                                        sCurParentFolderPath = sParentFolderPath;
                                    }
                                    // Lets the end of the pass start a sync even when the list
                                    // stays empty, so the queued parent folders get processed.
                                    bProcessED = true;
                                    lastProcessedEvent = lEvent;
                                    continue;
                                }
                                // A skipped duplicate still becomes the last event, so a third
                                // identical change is also skipped.
                                lastProcessedEvent = lEvent;
                                continue;
                            }
                            else
                            {
                                //If list doesn't contain any sync folders...
                                if (!bIsSyncRoot)
                                {
                                    // A directory delete followed by a create with the same item
                                    // name, where the deleted path lay inside a sync folder, is
                                    // treated as a folder moved out. The last list entry is
                                    // replaced by that delete, marked as a directory with nested
                                    // items.
                                    if (lEvent.ItemType == Utils.FileSystemObjectType.Directory && lastProcessedEvent.EventType == LocalEvents.EventsType.FILE_ACTION_DELETED && lEvent.EventType == LocalEvents.EventsType.FILE_ACTION_CREATED && UtilsBase.GetItemName(lEvent.Name) == UtilsBase.GetItemName(lastProcessedEvent.Name) && lEvent.ItemType == Utils.FileSystemObjectType.Directory)
                                    {
                                        if (Utils.Instance.UserSyncFolderList.PathList.Any(s => UtilsBase.GetLocalItemPath(lastProcessedEvent.FullPath + "\\").StartsWith(s.LocalPath + s.LocalPhysicalPath + "\\", StringComparison.OrdinalIgnoreCase)))
                                        {
                                            lastProcessedEvent.ItemType = Utils.FileSystemObjectType.Directory;
                                            lastProcessedEvent.ProcessNestedItems = true;
                                            lsLocalEvent.RemoveAt(lsLocalEvent.Count - 1);
                                            lsLocalEvent.Add(lastProcessedEvent);
                                        }
                                    }

                                    // A directory rename, a directory delete followed by a create
                                    // at a different path, or the deletion of a Temporary item can
                                    // move or remove the folders that hold sync folders. These
                                    // cases go to HandleSyncRootParentChanges.
                                    if (
                                        (lEvent.ItemType == Utils.FileSystemObjectType.Directory && (lEvent.EventType == LocalEvents.EventsType.FILE_ACTION_RENAMED ||
                                        (lastProcessedEvent.EventType == LocalEvents.EventsType.FILE_ACTION_DELETED && lEvent.EventType == LocalEvents.EventsType.FILE_ACTION_CREATED && !lastProcessedEvent.FullPath.Equals(lEvent.FullPath, StringComparison.OrdinalIgnoreCase))))
                                        || (lEvent.ItemType == Utils.FileSystemObjectType.Temporary && lEvent.EventType == LocalEvents.EventsType.FILE_ACTION_DELETED)
                                        )
                                    {
                                        string sCompare = UtilsBase.GetLocalItemPath(sPathToCompare + "\\");

                                        // For a delete and create pair, the deleted path is the
                                        // one that held the sync folders, so it is the one
                                        // compared.
                                        if (lastProcessedEvent.EventType == LocalEvents.EventsType.FILE_ACTION_DELETED && lEvent.EventType == LocalEvents.EventsType.FILE_ACTION_CREATED)
                                        {
                                            sCompare = UtilsBase.GetLocalItemPath(lastProcessedEvent.FullPath + "\\");
                                        }

                                        // Only a real rename passes true, so sync folders under it
                                        // can be renamed. A delete and create pair marks them
                                        // deleted instead.
                                        HandleSyncRootParentChanges(sCompare, lEvent.OldFullPath, lEvent.FullPath, lEvent.EventType == LocalEvents.EventsType.FILE_ACTION_RENAMED, true);
                                    }

                                    lastProcessedEvent = lEvent;
                                    continue;
                                }
                            }

                            // Hidden, System and Temporary items are not synced. A delete is still
                            // kept so any database entry is removed. A change that leaves the
                            // Archive attribute set removes the file's database entry, if one
                            // exists. All other events for these items are dropped.
                            if (ePathType == Utils.FileSystemObjectType.Hidden || ePathType == Utils.FileSystemObjectType.System || ePathType == Utils.FileSystemObjectType.Temporary)
                            {
                                if (lEvent.EventType == LocalEvents.EventsType.FILE_ACTION_DELETED)
                                {
                                    // Added New Elements to be pushed to Database
                                    lsLocalEvent.Add(lEvent);
                                }
                                else if (lEvent.EventType == LocalEvents.EventsType.FILE_ACTION_CHANGED && (UtilsBase.GetFileInfo(lEvent.FullPath).Attributes & FileAttributes.Archive) == FileAttributes.Archive)
                                {
                                    // A result of 0 is taken to mean the file has no database
                                    // entry, so nothing is marked.
                                    long lItemId = DbHandler.Instance.GetLocalItemIdForFile(lEvent.FullPath);
                                    if (lItemId != 0)
                                    {
                                        DbHandler.Instance.MarkLocalFileItemDeleted(lItemId);
                                    }
                                }
                                Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, "Event skipped while processing because it is Hidden/System file or Temporary  - EventType: " + lEvent.EventType + ", FullPath: " + lEvent.FullPath + ", Name: " + lEvent.Name + ", OldFullPath: " + lEvent.OldFullPath + ", OldName: " + lEvent.OldName + ", EventDate: " + lEvent.EventDate + ", ItemType: " + lEvent.ItemType);
                                lastProcessedEvent = lEvent;
                                continue;
                            }

                            switch (lEvent.EventType)
                            {
                                case LocalEvents.EventsType.FILE_ACTION_CREATED:

                                    // A create right after a delete may be the two halves of a
                                    // move. Which case applies depends on whether the deleted path
                                    // lay inside a sync folder.
                                    if (lastProcessedEvent.EventType == LocalEvents.EventsType.FILE_ACTION_DELETED)
                                    {
                                        //Same item delete followed by create, older item is a move. REMOVE the top of the stack and process based on what the new item.

                                        if (Utils.Instance.UserSyncFolderList.PathList.Any(s => UtilsBase.GetLocalItemPath(lastProcessedEvent.FullPath + "\\").StartsWith(s.LocalPath + s.LocalPhysicalPath + "\\", StringComparison.OrdinalIgnoreCase)))
                                        {
                                            // Reached when the deleted path lay inside a sync
                                            // folder. Its parent is checked against its long-path
                                            // form in the same way as at the top of the loop.
                                            sParentFolderPath = UtilsBase.GetParentFolderPath(lastProcessedEvent.FullPath);
                                            sCompareLongPath = WinApi.GetLongPathName(sParentFolderPath);

                                            if (!sParentFolderPath.Equals(sCompareLongPath, StringComparison.OrdinalIgnoreCase))
                                            {
                                                // Nested items are crawled only for a directory that
                                                // has children on disk and no queued events under it
                                                // yet. When child events are already queued, they
                                                // are handled one by one instead, so the subtree is
                                                // not added twice.
                                                if ((lEvent.ItemType == Utils.FileSystemObjectType.Directory) && Utils.HasChildren(lEvent.FullPath, true) && mqLocalEventList.Where(e => ((FileSystemEventArgs)e).FullPath.StartsWith(lEvent.FullPath + "\\", StringComparison.OrdinalIgnoreCase)).Count() == 0)
                                                {
                                                    lEvent.ProcessNestedItems = true;
                                                }

                                                lsLocalEvent.Add(lEvent);
                                            }
                                            else
                                            {
                                                bool bHasDeletedEvent = false;

                                                // Covers the order delete X, delete Y, create X. The
                                                // entry two back is turned into a CHANGED event with
                                                // nested items, and this create is dropped. For
                                                // example, [Deleted A, Deleted B] followed by
                                                // Created A leaves [Changed A, Deleted B].
                                                if (lsLocalEvent.Count >= 2)
                                                {
                                                    LocalEvents oPrevEvent = lsLocalEvent[lsLocalEvent.Count - 2];

                                                    if (oPrevEvent.EventType == LocalEvents.EventsType.FILE_ACTION_DELETED && lEvent.FullPath.Equals(oPrevEvent.FullPath, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        bHasDeletedEvent = true;
                                                        oPrevEvent.ProcessNestedItems = true;
                                                        oPrevEvent.EventType = LocalEvents.EventsType.FILE_ACTION_CHANGED;
                                                        lsLocalEvent[lsLocalEvent.Count - 2] = oPrevEvent;
                                                    }
                                                }
                                                
                                                if (bHasDeletedEvent)
                                                {
                                                    lastProcessedEvent = lEvent;
                                                    continue;
                                                }

                                                // Otherwise the pair is a move. The last list entry,
                                                // taken to be the delete, is replaced by a MOVED
                                                // event that carries the deleted path and name as
                                                // its old values. For example, Deleted D\\a.txt then
                                                // Created E\\a.txt gives Moved D\\a.txt to E\\a.txt.
                                                LocalEvents lEventUpdated = lEvent;
                                                lEventUpdated.EventType = LocalEvents.EventsType.FILE_ACTION_MOVED;
                                                lEventUpdated.OldFullPath = lastProcessedEvent.FullPath;
                                                lEventUpdated.OldName = lastProcessedEvent.Name;
                                                lsLocalEvent.RemoveAt(lsLocalEvent.Count - 1);
                                                lsLocalEvent.Add(lEventUpdated);
                                            }
                                        }
                                        else
                                        {
                                            // The deleted path lay outside every sync folder, so
                                            // the item came in from outside. If an entry in
                                            // Utils.lsClearSyncRoot starts with this path, the
                                            // matching value is removed and the create is recorded
                                            // without a crawl. Otherwise nested items are crawled.
                                            string sLocalItemPath = UtilsBase.GetLocalItemPath(lEvent.FullPath);
                                            if (Utils.lsClearSyncRoot.Any(s => s.StartsWith(sLocalItemPath, StringComparison.OrdinalIgnoreCase)))
                                            {
                                                Utils.lsClearSyncRoot.Remove(sLocalItemPath);
                                            }
                                            else
                                            {
                                                lEvent.ProcessNestedItems = true;
                                            }
                                            lsLocalEvent.Add(lEvent);
                                        }
                                    }
                                    else
                                    {
                                        // A plain create gets the same nested-items rule as above.
                                        if ((lEvent.ItemType == Utils.FileSystemObjectType.Directory) && Utils.HasChildren(lEvent.FullPath, true) && mqLocalEventList.Where(e => ((FileSystemEventArgs)e).FullPath.StartsWith(lEvent.FullPath + "\\", StringComparison.OrdinalIgnoreCase)).Count() == 0)
                                        {
                                            lEvent.ProcessNestedItems = true;
                                        }

                                        lsLocalEvent.Add(lEvent);
                                    }
                                    break;

                                case LocalEvents.EventsType.FILE_ACTION_CHANGED:
                                    // A change repeated for the same path right after another, and
                                    // any directory change, is dropped. For example, two
                                    // back-to-back Changed events for a.txt give one list entry.
                                    if (!(lastProcessedEvent.EventType == LocalEvents.EventsType.FILE_ACTION_CHANGED && lastProcessedEvent.FullPath == lEvent.FullPath) && lEvent.ItemType != Utils.FileSystemObjectType.Directory)
                                    {
                                        lsLocalEvent.Add(lEvent);
                                    }
                                    break;

                                case LocalEvents.EventsType.FILE_ACTION_RENAMED:
                                    // Renames are always recorded here, and the database handles
                                    // them by path in PushEvents.
                                    lsLocalEvent.Add(lEvent);
                                    break;

                                case LocalEvents.EventsType.FILE_ACTION_DELETED:
                                    // Added New Elements to be pushed to Database
                                    lsLocalEvent.Add(lEvent);
                                    break;
                            }

                            // Every handled event becomes the last event, so pairing only ever
                            // looks one event back.
                            lastProcessedEvent = lEvent;
                        }
                        catch (Exception ex)
                        {
                            // A failure on one event is logged, and the loop goes on with the next
                            // event.
                            Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, DefineString.m00035, ex);
                        }
                    }
                }

                // A non-empty list is pushed, and PushEvents starts the sync. With an empty list,
                // a sync is still started if parent folders were queued for rescanning.
                if (lsLocalEvent.Count > 0)
                {
                    PushEvents(lsLocalEvent);
                }
                else if (bProcessED)
                {
                    Utils.Instance.Start_Sync();
                }

                return;
            }
            catch (ThreadAbortException)
            {
                // Ignore Thread Abort Exception
                return;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, DefineString.m00035, ex);
                return;
            }
            finally
            {
                // Runs on every exit, including the early returns, so the next pass is not
                // blocked.
                mbIsSyncing = false;
            }
        }

        /// <summary>
        /// sPathToCompare is a local path ending in a backslash. Sync folders whose path starts
        /// with it lie at or under the changed folder. On a rename whose first path segment
        /// changed, each such folder is renamed. Otherwise each is marked deleted in memory and in
        /// the database. If none were deleted, the folder's own database record is updated to its
        /// new path. Calls from the watcher then trigger CloudAccess.ProcessHeaderChange.
        /// </summary>
        public static void HandleSyncRootParentChanges(string sPathToCompare, string sOldFullPath, string sNewFullPath, bool bIsRenamed, bool bFromWatcher)
        {
            var lstSyncPath = Utils.Instance.UserSyncFolderList.PathList.Where(s => (s.LocalPath + s.LocalPhysicalPath + "\\").StartsWith(sPathToCompare, StringComparison.OrdinalIgnoreCase)).ToList();
            if (lstSyncPath.Count > 0)
            {
                bool bRemoveSyncPath = false;

                // Loops over a copy of the list, and deleted entries are only removed from the
                // real list after the loop.
                foreach (SyncFolder objSyncDetails in Utils.Instance.UserSyncFolderList.PathList.ToList())
                {
                    if (lstSyncPath.Where(m => m.DeviceItemsListID == objSyncDetails.DeviceItemsListID).Count() > 0)
                    {
                        // This is the first segment of the new local item path. If
                        // GetLocalItemPath yields "Work\\Docs\\", the value is "Work".
                        string sNewSyncLocalPath = UtilsBase.GetLocalItemPath(sNewFullPath + "\\").Split(Path.DirectorySeparatorChar)[0].ToString();

                        if (bIsRenamed && !objSyncDetails.LocalPath.Equals(sNewSyncLocalPath))
                        {
                            // Update sync folder with new name
                            objSyncDetails.LocalPath = sNewSyncLocalPath;
                            DbHandler.Instance.UpdateSyncFolder(objSyncDetails.DeviceItemsListID, objSyncDetails.LocalPath, objSyncDetails.LocalPhysicalPath, false);
                        }
                        else
                        {
                            bRemoveSyncPath = true;
                            objSyncDetails.IsDeleted = 1;
                            DbHandler.Instance.UpdateSyncFolder(objSyncDetails.DeviceItemsListID, objSyncDetails.LocalPath, objSyncDetails.LocalPhysicalPath, true);
                        }
                    }
                }

                Utils.Instance.UserSyncFolderList.PathList.RemoveAll(s => s.IsDeleted == 1);

                // Runs only when no sync folder was removed. The folder's id comes from the
                // DbHandler.objParentPaths cache or else from the database. A value of 0 means no
                // record was found, and nothing is updated.
                if (!bRemoveSyncPath)
                {
                    long lFolderId = 0;

                    if (DbHandler.objParentPaths.ContainsKey(sOldFullPath))
                    {
                        lFolderId = DbHandler.objParentPaths[sOldFullPath];
                    }
                    else
                    {
                        lFolderId = DbHandler.Instance.GetLocalItemIdForFolder(sOldFullPath);
                    }

                    if (lFolderId != 0)
                    {
                        DirectoryInfo objDir = new DirectoryInfo(sNewFullPath);
                        // The DirectoryInfo for the new path supplies the folder's updated details
                        // to its existing database record.
                        DbHandler.Instance.UpdateLocalFolderItemDetails(lFolderId, ref objDir, 0);
                    }
                }

                // Only watcher calls, which pass true, contact the cloud here. An error message in
                // the result is logged and not thrown.
                if (bFromWatcher)
                {
                    var objRetResult = CloudAccess.ProcessHeaderChange();
                    if (!string.IsNullOrEmpty(objRetResult.ErrorMessage))
                    {
                        Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00051, objRetResult.ErrorMessage));
                    }
                }
            }
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Pushes the analyzed events to the local database and starts sync.
        /// </summary>
        static bool PushEvents(List<LocalEvents> lsEventsToPush)
        {
            // Writes each event to the database in list order, reports progress, and starts a sync
            // at the end. It returns false when Stop is requested part way through; the remaining
            // events are then not written and no sync is started.
            var TotalEventsToProcess = lsEventsToPush.Count;
            if (TotalEventsToProcess == 0)
            {
                return true; // Nothing to process.
            }

            Logger.Log(LoggingLevel.TRACE, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00099, TotalEventsToProcess));

            LocalEvents oPrevEventType = new LocalEvents();
            int progressValue = 0;
            foreach (var lEvent in lsEventsToPush)
            {
                if (mbNotifyWatcherStop)
                {
                    return false;
                }
                // The old path is used when there is one, so a rename or move is judged by where
                // the item came from.
                string sLocalPath = string.Empty;
                if (string.IsNullOrEmpty(lEvent.OldFullPath))
                {
                    sLocalPath = lEvent.FullPath;
                }
                else
                {
                    sLocalPath = lEvent.OldFullPath;
                }
                // Report progress when saving locally
                Utils.NotifyProgress(progressValue, TotalEventsToProcess, Utils.NotifyProgressCaller.Watcher, Utils.FileSystemObjectType.Unknown);
                //Ignore the temporary office documents, as they keep on coming during the edit/update session
                if (Utils.IsTemporaryOfficeDocument(sLocalPath) && lEvent.EventType != LocalEvents.EventsType.FILE_ACTION_DELETED)
                {
                    // A temporary Office document is skipped unless the event is a delete. For a
                    // file, both the old and the new path must be temporary documents. A rename
                    // from a temporary name to a real one is kept, so the saved file is recorded.
                    if (lEvent.ItemType != Utils.FileSystemObjectType.File || (lEvent.ItemType == Utils.FileSystemObjectType.File && Utils.IsTemporaryOfficeDocument(lEvent.FullPath)))
                    {
                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, "Temporary office document - EventType: "
                                 + lEvent.EventType + ", FullPath: " + lEvent.FullPath + ", Name: " + lEvent.Name
                                 + ", OldFullPath: " + lEvent.OldFullPath + ", OldName: " + lEvent.OldName + ", EventDate: "
                                 + lEvent.EventDate + ", ItemType: " + lEvent.ItemType + ", ProcessNestedItems: " + lEvent.ProcessNestedItems);

                        oPrevEventType = lEvent;
                        continue;
                    }
                }

                Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, " EventType: "
                            + lEvent.EventType + ", FullPath: " + lEvent.FullPath + ", Name: " + lEvent.Name
                            + ", OldFullPath: " + lEvent.OldFullPath + ", OldName: " + lEvent.OldName + ", EventDate: "
                            + lEvent.EventDate + ", ItemType: " + lEvent.ItemType + ", ProcessNestedItems: " + lEvent.ProcessNestedItems);

                switch (lEvent.EventType)
                {
                    case LocalEvents.EventsType.FILE_ACTION_CREATED:
                        // Update object to database
                        long lItemId = 0;

                        if (lEvent.ItemType == Utils.FileSystemObjectType.Directory)
                        {
                            // A folder create inserts or updates the folder. With
                            // ProcessNestedItems set, its contents are crawled on a separate
                            // thread under the new item id, alongside the rest of this loop.
                            lItemId = DbHandler.Instance.UpsertLocalFolderPath(lEvent.FullPath);

                            if (lEvent.ProcessNestedItems)
                            {
                                Logger.Log(LoggingLevel.INFO, MethodBase.GetCurrentMethod().Name, "Processing nested Items for path:" + lEvent.FullPath);
                                new Thread(() => ProcessNestedItems(lEvent.FullPath, lItemId)).Start();
                            }
                        }
                        else
                        {
                            lItemId = DbHandler.Instance.UpsertLocalFilePath(lEvent.FullPath);
                        }
                        break;
                    case LocalEvents.EventsType.FILE_ACTION_CHANGED:

                        // A change right after the create of the same path is skipped, because the
                        // create's upsert already recorded the file.
                        if (oPrevEventType.EventType == LocalEvents.EventsType.FILE_ACTION_CREATED && oPrevEventType.FullPath.Equals(lEvent.FullPath, StringComparison.OrdinalIgnoreCase))
                        {
                            oPrevEventType = lEvent;
                            continue;
                        }
                        else
                        {
                            DbHandler.Instance.UpsertLocalFilePath(lEvent.FullPath);
                        }
                        break;

                    case LocalEvents.EventsType.FILE_ACTION_DELETED:
                        // If the deleted path is a sync folder in the database and the folder is
                        // gone from disk, it is marked deleted in memory and in the database. It
                        // is then removed from the list, and all local item data under it is
                        // cleared.
                        var SyncFolderDetails = DbHandler.Instance.GetSyncFolder(UtilsBase.GetLocalItemPath(lEvent.FullPath));
                        if (SyncFolderDetails != null)
                        {
                            var sParentFolderPath = SyncFolderDetails.LocalPath + SyncFolderDetails.LocalPhysicalPath;
                            if (!Directory.Exists(UtilsBase.msApplicationRootPath + sParentFolderPath))
                            {
                                foreach (SyncFolder objSyncDetail in Utils.Instance.UserSyncFolderList.PathList.ToList())
                                {
                                    if (sParentFolderPath.Equals(objSyncDetail.LocalPath + objSyncDetail.LocalPhysicalPath, StringComparison.OrdinalIgnoreCase))
                                    {
                                        objSyncDetail.IsDeleted = 1;
                                        DbHandler.Instance.UpdateSyncFolder(objSyncDetail.DeviceItemsListID, objSyncDetail.LocalPath, objSyncDetail.LocalPhysicalPath, true);
                                        break;
                                    }
                                }
                                Utils.Instance.UserSyncFolderList.PathList.RemoveAll(s => s.IsDeleted == 1);
                                DbHandler.Instance.ClearAllLocalItemDataForSyncFolder(UtilsBase.msApplicationRootPath + sParentFolderPath + "\\");
                            }
                        }

                        Utils.FileSystemObjectType sObjType = lEvent.ItemType;

                        long lItemIdDelete = 0;

                        // The item id is looked up by type. For Temporary, the database also
                        // resolves the real type through the ref parameter, and the branches below
                        // then use that type.
                        switch (sObjType)
                        {
                            case Utils.FileSystemObjectType.Directory:
                                if (DbHandler.objParentPaths.ContainsKey(lEvent.FullPath))
                                {
                                    lItemIdDelete = DbHandler.objParentPaths[lEvent.FullPath];
                                }
                                else
                                {
                                    lItemIdDelete = DbHandler.Instance.GetLocalItemIdForFolder(lEvent.FullPath);
                                }
                                break;

                            case Utils.FileSystemObjectType.File:
                                lItemIdDelete = DbHandler.Instance.GetLocalItemIdForFile(lEvent.FullPath);
                                break;

                            case Utils.FileSystemObjectType.Temporary:
                                lItemIdDelete = DbHandler.Instance.GetLocalItemIdForUnknown(lEvent.FullPath, ref sObjType);
                                break;
                        }
                        // A folder is marked deleted along with its path. A file is marked deleted
                        // only if it is missing from disk; if it exists again, it is upserted
                        // instead.
                        if (lItemIdDelete > 0)
                        {
                            if (sObjType == Utils.FileSystemObjectType.Directory)
                            {
                                lEvent.ItemType = sObjType;
                                DbHandler.Instance.MarkLocalItemDeletedWithPath(lItemIdDelete, lEvent, false, progressValue);
                            }
                            else if (sObjType == Utils.FileSystemObjectType.File)
                            {
                                var objFileInfo = UtilsBase.GetFileInfo(lEvent.FullPath);
                                if (objFileInfo != null && !objFileInfo.Exists)
                                {
                                    lEvent.ItemType = sObjType;
                                    DbHandler.Instance.MarkLocalItemDeletedWithPath(lItemIdDelete, lEvent, false, progressValue);
                                }
                                else
                                {
                                    DbHandler.Instance.UpsertLocalFilePath(objFileInfo.FullName);
                                }
                            }
                        }
                        break;

                    case LocalEvents.EventsType.FILE_ACTION_RENAMED:
                        // Renames and moves update existing records by path, and the choice
                        // between the folder and file methods depends on the item type.
                        if (lEvent.ItemType == Utils.FileSystemObjectType.Directory)
                        {
                            DbHandler.Instance.RenameLocalFolderPath(lEvent.OldFullPath, lEvent.FullPath, 0, 0);
                        }
                        else
                        {
                            DbHandler.Instance.RenameLocalFilePath(lEvent.OldFullPath, lEvent.FullPath, 0);
                        }
                        break;

                    case LocalEvents.EventsType.FILE_ACTION_MOVED:
                        if (lEvent.ItemType == Utils.FileSystemObjectType.Directory)
                        {
                            DbHandler.Instance.MoveLocalFolderPath(lEvent.OldFullPath, lEvent.FullPath, 0);
                        }
                        else
                        {
                            DbHandler.Instance.MoveLocalFilePath(lEvent.OldFullPath, lEvent.FullPath, 0);
                        }
                        break;
                }

                // The event is stored so the next CHANGED event can be checked against a create of
                // the same path.
                oPrevEventType = lEvent;
                progressValue++;
            }

            // Clears the caller's list, so the list passed in is empty after a completed push.
            lsEventsToPush.Clear();
            lsEventsToPush = null;

            // A single sync is started after all events are written, not one per event.
            Utils.Instance.Start_Sync();

            return true;
        }

        /// <summary>
        /// Runs on its own thread from PushEvents. It crawls the folder's files and subfolders into
        /// the database under the given parent id, then starts another sync so the crawled items
        /// are included.
        /// </summary>
        private static void ProcessNestedItems(string sFullPath, long lParentItemID)
        {
            //Crawl child files and folder to add in DB
            DirectoryInfo objSyncRoot = new DirectoryInfo(sFullPath);
            DbHandler.Instance.ProcessRootItems(objSyncRoot, objSyncRoot.FullName, lParentItemID, false);
            Utils.Instance.Start_Sync();
        }
        #endregion Private Methods
    }
}
