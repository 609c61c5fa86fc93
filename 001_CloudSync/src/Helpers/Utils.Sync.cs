using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using CloudSync.CloudSync_SyncAPI;
using CloudSync.FenmeBex;
using CloudSync.TCPFileService;
using CloudSync.Views;
using CloudSyncBase;

namespace CloudSync.Helpers
{
    /// <summary>
    /// The sync side of Utils: pause and full sync state, the start and stop of the sync loops,
    /// the transfer counters and thread limits, the backend-process threads and the sync folder
    /// list.
    /// </summary>
    public partial class Utils
    {
        #region Sync variables

        /// <summary>
        /// Files waiting in the upload and download queues (UploadEventQueue, DownloadEventQueue).
        /// </summary>
        public static long mlFileRemainingToUpload = 0;
        public static long mlFileRemainingToDownload = 0;

        /// <summary>
        /// Thread counts the upload and download pools move between: each pool keeps at least
        /// miThreadCountMin threads and the two together at most miThreadCountTotal.
        /// </summary>
        public static int miThreadCountMin = 2;
        public static int miThreadCountAvg = 3;
        public static int miThreadCountAboveAvg = 4;
        public static int miThreadCountMax = 5;
        public static int miThreadCountTotal = 8;
        /// <summary>
        /// Current size of the upload and download pools. MainWindow raises the download pool to
        /// miThreadCountMax on machines with more than about 1 GB of memory.
        /// </summary>
        public static int miUploadLimit = miThreadCountMin;
        public static int miDownloadLimit = miThreadCountMin;
        /// <summary>
        /// Threads move to the uploads when there are more than twice as many uploads as downloads
        /// waiting, and back to the downloads below half as many.
        /// </summary>
        public static double mdbThreadAdjustmentUpperRatio = 2.0;
        public static double mdbThreadAdjustmentLowerRatio = 0.5;
        /// <summary>
        /// Seconds a transfer takes on average per MB (kept in preference
        /// AVG_PROCESSING_TIME_IN_SECONDS at exit).
        /// </summary>
        public static double mdbAvgProcessingTimeInSeconds = 0;
        /// <summary>
        /// Compressible files above 1 MB are compressed for upload; files above 10 MB are sent and
        /// received in parts of that size.
        /// </summary>
        public static long glCompressFileSizeLimit = 1048576;
        public static long glLargeFileSizeLimit = 10485760;
        /// <summary>
        /// Items between two progress reports of a long pass.
        /// </summary>
        public static int miItemCount = 100;
        public static FileTransferMode mFileTransferMode = FileTransferMode.Streamed;
        /// <summary>
        /// Set on machines with little memory: their thread limits are not rebalanced.
        /// </summary>
        public static bool bIsLowResourceClient = false;

        /// <summary>
        /// Items being transferred now (local item id or server item id and file name). Add throws
        /// for an item already there, which is how a worker learns that another one holds it.
        /// </summary>
        public static Dictionary<long, string> mlstInProcessUploading = new Dictionary<long, string>();
        public static Dictionary<long, string> mlstInProcessUploadDisplay = new Dictionary<long, string>();
        public static Dictionary<long, string> mlstInProcessDownloading = new Dictionary<long, string>();
        public static readonly object mlstInProcessUploadLock = new object();
        public static readonly object mlstInProcessUploadDisplayLock = new object();
        public static readonly object mlstInProcessDownloadLock = new object();

        /// <summary>
        /// Sync folders (paths below the sync root) that the program moved out of the sync root
        /// and that come back from the cloud: the watcher records their creation without
        /// crawling them.
        /// </summary>
        public static List<string> lsClearSyncRoot = new List<string>();

        private static long mlFileSizeRemainingToUpload = 0;
        private static long mlFileSizeRemainingToDownload = 0;
        private static readonly object objQueueCountLock = new object();
        private static double mdbProcessedSeconds = 0;
        private static double mdbProcessedMB = 0;
        private static DateTime mdtLastTransferCompleted = DateTime.MinValue;

        private static bool? mbFullSyncRequired = null;
        private static bool mbSyncFolderListPending = false;
        private bool mbSyncPaused = true;
        private UserSyncFolderList mobjUserSyncFolderList = null;
        private readonly object objUserSyncFolderListLock = new object();

        private static readonly object objStartSyncLock = new object();
        private static readonly object objStatusLock = new object();
        private static readonly Dictionary<StatusChangedBy, SyncStatus> mdcSyncStatus = new Dictionary<StatusChangedBy, SyncStatus>();
        private static string msLastStatus = string.Empty;

        private static CloudToLocalNotification mobjCloudToLocalNotification = null;
        private static bool mbNotificationChannelReady = false;

        private static readonly object objEvalLock = new object();
        private static Thread mthEvalBackendUpload = null;
        private static Thread mthEvalBackendDownload = null;
        private static Thread mthEvalCalculateChecksum = null;
        private static readonly Dictionary<long, DateTime> mdcBackendUploadStarted = new Dictionary<long, DateTime>();
        private static readonly Dictionary<long, DateTime> mdcBackendDownloadStarted = new Dictionary<long, DateTime>();
        private static bool mbRootFolderPromptOpen = false;

        /// <summary>
        /// ReProcess values of the queues: -1 for a file handed to a backend job of the server
        /// (upload status 6 or 7), 1 for an upload waiting for its checksum.
        /// </summary>
        private const int miReprocessBackendJob = -1;
        private const int miReprocessChecksum = 1;
        private const int miEvalIntervalMilliseconds = 10000;
        private const int miBackendJobTimeoutMinutes = 60;
        /// <summary>
        /// Values of SetCommunicationProtocol: the file service over net.tcp or over http.
        /// </summary>
        private const int miCommunicationProtocolTCP = 1;
        private const int miCommunicationProtocolHTTP = 2;

        #endregion Sync variables

        #region Sync state

        /// <summary>
        /// The tray's pause / resume. Writes preference SERVER_SYNC_PAUSED ("Y" or "N"; the overlay
        /// icons show nothing unless it is "N"), stops the transfers and sync passes when set, and
        /// starts the sync when cleared. The watcher keeps recording local changes while paused.
        /// </summary>
        public bool SyncPaused
        {
            get { return mbSyncPaused; }
            set
            {
                mbSyncPaused = value;
                DbHandler.Instance.UpsertPreferenceValue(DbHandlerBase.PREF_SERVER_SYNC_PAUSED, value ? "Y" : "N");

                if (value)
                {
                    StopSyncProcesses(false);
                }
                else
                {
                    Start_Sync();
                }

                try
                {
                    NotifySyncPausedChanged();
                }
                catch (Exception ex)
                {
                    Logger.Log(LoggingLevel.DetailedDebug, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
                }
            }
        }

        /// <summary>
        /// Whether the next cloud-to-local pass is a full one (preference FULLSYNC_REQUIRED, "1" or
        /// "0", which the overlay icons read too).
        /// </summary>
        public static bool FullSyncRequired
        {
            get
            {
                if (mbFullSyncRequired == null)
                {
                    mbFullSyncRequired = DbHandler.Instance.GetPreferenceValue(DbHandlerBase.PREF_FULLSYNC_REQUIRED) == "1";
                }
                return mbFullSyncRequired.Value;
            }
            set
            {
                mbFullSyncRequired = value;
                DbHandler.Instance.UpsertPreferenceValue(DbHandlerBase.PREF_FULLSYNC_REQUIRED, value ? "1" : "0");
            }
        }

        /// <summary>
        /// The sync folders of the signed-in user. Until the server's list is loaded, the list last
        /// stored in table SyncFolder.
        /// </summary>
        public UserSyncFolderList UserSyncFolderList
        {
            get
            {
                if (mobjUserSyncFolderList == null)
                {
                    lock (objUserSyncFolderListLock)
                    {
                        if (mobjUserSyncFolderList == null)
                        {
                            UserSyncFolderList objList = new UserSyncFolderList();
                            objList.PathList = DbHandler.Instance.GetLocalSyncFolderList(false);
                            mobjUserSyncFolderList = objList;
                        }
                    }
                }
                return mobjUserSyncFolderList;
            }
        }

        #endregion Sync state

        #region Start and stop

        /// <summary>
        /// Starts what is not running of the sync: the watcher, the sync loop (and asks it for a
        /// new pass), and the cloud-to-local notification channel. Nothing starts while paused,
        /// signed out or without a sync folder (a missing one is reported by CheckRootFolderExists).
        /// </summary>
        public void Start_Sync()
        {
            try
            {
                if (SyncPaused || string.IsNullOrEmpty(msToken) || string.IsNullOrEmpty(UtilsBase.msApplicationRootPath))
                {
                    return;
                }

                // The watcher cannot run on a missing folder (it would end the program).
                if (!CheckRootFolderExists())
                {
                    return;
                }

                lock (objStartSyncLock)
                {
                    Watcher.StartWatcher();
                    DoSync.Sync();
                    lock (DoSync.objSyncLock)
                    {
                        DoSync.HasMoreChanges = true;
                    }
                    StartNotificationChannel();
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00078, ex);
            }
        }

        /// <summary>
        /// Starts the transfers after a sync pass: the queue counters are read, uploads and
        /// downloads go on, and the threads for backend jobs and pending checksums start when they
        /// have work.
        /// </summary>
        public static void InitiateFileSync()
        {
            try
            {
                if (Instance.SyncPaused || IsInternetDown)
                {
                    return;
                }

                UpdateQueueCount(true);
                Upload.Instance.DoUpload();
                Download.Instance.DoDownload();
                EvalCalculateChecksum();
                EvalBackendUploadProcess();
                EvalBackendDownloadProcess();
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Stops the sync passes, the transfers, the checksum and backend-job threads and the
        /// notification channel; with bStopWatcher (sign-out, change of user) also the watcher and
        /// the local full sync.
        /// </summary>
        private static void StopSyncProcesses(bool bStopWatcher)
        {
            try
            {
                DoSync.StopDoSync();
                Upload.Instance.PauseUpload();
                Download.Instance.PauseDownload();
                ChecksumCalculator.Stop();
                CloudToLocalNotification.StopCallbackChannelPollingTimer();

                lock (objEvalLock)
                {
                    foreach (Thread thEval in new Thread[] { mthEvalBackendUpload, mthEvalBackendDownload, mthEvalCalculateChecksum })
                    {
                        if (thEval != null && thEval.IsAlive && thEval != Thread.CurrentThread)
                        {
                            thEval.Abort();
                        }
                    }
                }

                if (bStopWatcher)
                {
                    Watcher.Stop();
                    LocalSync.Stop();
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Starts the cloud-to-local notification channel once per session: on a thread of its
        /// own the transport of the file service is chosen, the notification key is asked for and
        /// the channel polling starts. Later calls only restart the polling after a pause.
        /// </summary>
        private static void StartNotificationChannel()
        {
            if (mobjCloudToLocalNotification != null)
            {
                if (mbNotificationChannelReady)
                {
                    mobjCloudToLocalNotification.RunCallbackChannelPollingTimer();
                }
                return;
            }

            CloudToLocalNotification objNotification = new CloudToLocalNotification();
            mobjCloudToLocalNotification = objNotification;
            new Thread(() =>
            {
                try
                {
                    ChooseCommunicationProtocol();
                    if (objNotification.InitializeSyncNotificationPreInit())
                    {
                        objNotification.RunCallbackChannelPollingTimer();
                        mbNotificationChannelReady = true;
                    }
                    else if (mobjCloudToLocalNotification == objNotification)
                    {
                        // Asked for again at the next start of the sync.
                        mobjCloudToLocalNotification = null;
                    }
                }
                catch (ThreadAbortException) { }
                catch (Exception ex)
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00123, ex);
                }
            })
            { Name = DefineString.CallbackChannelPollingThreadName, IsBackground = true }.Start();
        }

        /// <summary>
        /// The file service is used over net.tcp when it answers there, otherwise over http; the
        /// server is told which.
        /// </summary>
        private static void ChooseCommunicationProtocol()
        {
            if (IsTCPSupported && CloudAccess.CheckConnectionWithTCP() < 0)
            {
                IsTCPSupported = false;
            }

            Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, IsTCPSupported ? DefineString.m00150 : DefineString.m00149);

            SyncProtocolResult objResult = CloudAccess.SetCommunicationProtocol(IsTCPSupported ? miCommunicationProtocolTCP : miCommunicationProtocolHTTP);
            if (!string.IsNullOrEmpty(objResult.ErrorMessage))
            {
                Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, objResult.ErrorMessage);
            }
        }

        /// <summary>
        /// Forgets the notification channel of the session, so the next session asks for a new key.
        /// </summary>
        private static void ResetNotificationChannel()
        {
            mobjCloudToLocalNotification = null;
            mbNotificationChannelReady = false;
        }

        /// <summary>
        /// Pauses the sync because it cannot go on (for example a full disk), as the tray's pause
        /// does; runs on the thread of the windows, so that the transfer reporting it is not
        /// stopped while it reports.
        /// </summary>
        public static void SetSyncPauseUI()
        {
            RunOnUIThread(() =>
            {
                try
                {
                    if (Instance.SyncPaused)
                    {
                        return;
                    }
                    if (Application.Current.MainWindow is AppStatusWindow)
                    {
                        ((AppStatusWindow)Application.Current.MainWindow).ToggleSyncOnOff();
                    }
                    else
                    {
                        Instance.SyncPaused = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
                }
            });
        }

        /// <summary>
        /// Shows the pause state in the tray menu.
        /// </summary>
        private static void NotifySyncPausedChanged()
        {
            RunOnUIThread(() => NotifyIcon.Instance.Notify_SyncChanged());
        }

        /// <summary>
        /// Whether the sync folder exists. When it has gone, the user is asked to bring it back
        /// (the program exits) or to link the account to a new one; the sync does not go on.
        /// </summary>
        public static bool CheckRootFolderExists()
        {
            string sRootPath = UtilsBase.msApplicationRootPath;
            if (string.IsNullOrEmpty(sRootPath) || Directory.Exists(sRootPath))
            {
                return true;
            }

            Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00085, sRootPath));

            lock (objStartSyncLock)
            {
                if (mbRootFolderPromptOpen)
                {
                    return false;
                }
                mbRootFolderPromptOpen = true;
            }

            RunOnUIThread(() =>
            {
                try
                {
                    AskForMissingRootFolder(sRootPath);
                }
                catch (Exception ex)
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00021, sRootPath), ex);
                }
                finally
                {
                    mbRootFolderPromptOpen = false;
                }
            });
            return false;
        }

        /// <summary>
        /// Links the account to a new sync folder: the sync stops, the local data of the missing
        /// folder is cleared and the folder preference emptied, so that setup asks for a new one
        /// and a full sync fills it.
        /// </summary>
        private static void RelinkAccount()
        {
            Instance.SyncPaused = true;
            StopSyncProcesses(true);
            DbHandler.Instance.ClearPreviousUserData();
            DbHandler.Instance.UpsertPreferenceValue(DbHandlerBase.PREF_ROOTPATH, string.Empty);
            UtilsBase.msApplicationRootPath = string.Empty;
            mbSessionStarted = false;
            FullSyncRequired = true;
        }

        #endregion Start and stop

        #region Sync folders

        /// <summary>
        /// Loads the user's sync folders from the server into UserSyncFolderList and table
        /// SyncFolder. Folders no longer in the list are moved out of the sync root beside it
        /// (bIsArchived is then set), their local data cleared, so that nothing of them is deleted
        /// on the server; a chosen folder inside one of them stays in place. A folder new to the
        /// list asks for the full folder scan, which creates it and fills it from the cloud.
        /// </summary>
        /// <param name="bFullSyncRequired">Ask for a full sync with the new list</param>
        /// <param name="bIsArchived">Set when folders were moved out of the sync root</param>
        /// <param name="bFromSyncProcess">True when a sync pass (or a caller that starts the sync) asks; otherwise the sync is started for the new list</param>
        /// <returns>True when the list was loaded</returns>
        public static bool GetSyncFolderList(bool bFullSyncRequired, ref bool bIsArchived, bool bFromSyncProcess)
        {
            try
            {
                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, DefineString.m00038);

                SyncFolderListResult objResult = CloudAccess.GetSyncFolderList();
                if (!string.IsNullOrEmpty(objResult.ErrorMessage))
                {
                    IsInternetDownError(objResult.ErrorMessage);
                    mbSyncFolderListPending = true;
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00079 + ": " + objResult.ErrorMessage);
                    return false;
                }
                mbSyncFolderListPending = false;

                List<SyncFolder> lsNewFolders = objResult.PathList == null ? new List<SyncFolder>() : objResult.PathList.ToList();
                List<string> lsNewPaths = lsNewFolders.Select(s => s.LocalPath + s.LocalPhysicalPath + "\\").ToList();

                List<string> lsOldPaths = DbHandler.Instance.GetLocalSyncFolderList(false)
                    .Select(s => s.LocalPath + s.LocalPhysicalPath + "\\").ToList();
                // Folders that are no longer synced, and not inside a folder that still is.
                List<string> lsDroppedPaths = lsOldPaths
                    .Where(sOld => !lsNewPaths.Any(sNew => sOld.StartsWith(sNew, StringComparison.OrdinalIgnoreCase)))
                    .ToList();

                foreach (string sDroppedPath in lsDroppedPaths)
                {
                    DbHandler.Instance.ClearAllLocalItemDataForSyncFolder(UtilsBase.msApplicationRootPath + sDroppedPath);
                }

                Instance.UserSyncFolderList.PathList = lsNewFolders;
                DbHandler.Instance.InsertSyncFolder();

                foreach (string sDroppedPath in lsDroppedPaths)
                {
                    if (HasChildren(UtilsBase.msApplicationRootPath + sDroppedPath, true))
                    {
                        bIsArchived |= MoveFolderToArchive(sDroppedPath, lsNewPaths);
                    }
                }

                if (bFullSyncRequired || lsNewPaths.Any(sNew => !lsOldPaths.Contains(sNew, StringComparer.OrdinalIgnoreCase)))
                {
                    FullSyncRequired = true;
                }
                if (!bFromSyncProcess)
                {
                    Instance.Start_Sync();
                }
                return true;
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00079, ex);
            }
            return false;
        }

        /// <summary>
        /// The sync settings (setup window) are done: the sync folder list is loaded again and the
        /// sync goes on with it; a full sync follows when asked for.
        /// </summary>
        /// <param name="bFullSyncRequired">Ask for a full sync with the new list</param>
        public static void SyncSettings_Complete(bool bFullSyncRequired)
        {
            bool bArchived = false;
            GetSyncFolderList(bFullSyncRequired, ref bArchived, false);
        }

        /// <summary>
        /// A sync folder was renamed or moved inside the sync root and so left its place: its local
        /// data is cleared (nothing of it is deleted on the server), the folder at its new place is
        /// moved out of the sync root beside it, the server is told that the list of sync folders
        /// changed, and the folder's coming back from the cloud at its old place is not crawled as
        /// a new local folder.
        /// </summary>
        /// <param name="sFolderPath">New place of the folder below the sync root</param>
        /// <param name="bIsRenamed">True for a rename, false for a move</param>
        /// <param name="sOldFolderPath">Old place of the sync folder below the sync root, ending with a separator</param>
        public static void ArchiveSyncFolder(string sFolderPath, bool bIsRenamed, string sOldFolderPath)
        {
            try
            {
                string sNewFolderPath = sFolderPath.TrimEnd('\\') + "\\";
                string sOldPath = sOldFolderPath.TrimEnd('\\') + "\\";

                DbHandler.Instance.ClearAllLocalItemDataForSyncFolder(UtilsBase.msApplicationRootPath + sOldPath);
                DbHandler.Instance.ClearAllLocalItemDataForSyncFolder(UtilsBase.msApplicationRootPath + sNewFolderPath);

                lock (lsClearSyncRoot)
                {
                    lsClearSyncRoot.Add(sOldPath.TrimEnd('\\'));
                }

                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, string.Format("Sync folder {0} was {1} to {2}.", sOldPath, bIsRenamed ? "renamed" : "moved", sNewFolderPath));
                MoveFolderToArchive(sNewFolderPath);

                ProcessHeaderChangeResult objResult = CloudAccess.ProcessHeaderChange();
                if (!string.IsNullOrEmpty(objResult.ErrorMessage))
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00051, objResult.ErrorMessage));
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00080, sFolderPath), ex);
            }
        }

        /// <summary>
        /// Moves a folder (below the sync root) out of the sync root into the folder that holds the
        /// sync root, under its name and the date. Folders of lsKeptPaths inside it go back to
        /// their place in the sync root.
        /// </summary>
        /// <returns>True when the folder was moved</returns>
        private static bool MoveFolderToArchive(string sFolderPath, List<string> lsKeptPaths = null)
        {
            string sSource = UtilsBase.msApplicationRootPath + sFolderPath.TrimEnd('\\');
            try
            {
                if (!Directory.Exists(sSource))
                {
                    return false;
                }

                string sArchive = UtilsBase.GetParentFolderPath(UtilsBase.msApplicationRootPath) + UtilsBase.GetItemName(sSource) + "_" + DateTime.Now.ToString(BackupFolderUniqueDateTimeFormat);
                Directory.Move(sSource, sArchive);
                foreach (string sKept in (lsKeptPaths ?? new List<string>()).Where(s => s.StartsWith(sFolderPath, StringComparison.OrdinalIgnoreCase)))
                {
                    string sKeptSource = sArchive + "\\" + sKept.Substring(sFolderPath.Length).TrimEnd('\\');
                    string sKeptPath = UtilsBase.msApplicationRootPath + sKept.TrimEnd('\\');
                    if (Directory.Exists(sKeptSource))
                    {
                        Directory.CreateDirectory(UtilsBase.GetParentFolderPath(sKeptPath));
                        Directory.Move(sKeptSource, sKeptPath);
                    }
                }
                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, string.Format("Folder {0} is no longer synced and was moved to {1}.", sSource, sArchive));
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00080, sSource), ex);
                return false;
            }
        }

        #endregion Sync folders

        #region Status and progress

        /// <summary>
        /// Records the status one part of the program reports and shows the resulting status in
        /// the tray: paused while paused, syncing while any part syncs, synced otherwise; a message
        /// given (such as "Syncing file 3 of 10") replaces the status text.
        /// </summary>
        /// <param name="eChangedBy">Part that reports</param>
        /// <param name="eStatus">Its status</param>
        /// <param name="eItemType">Kind of items it works on</param>
        /// <param name="sMessage">Text to show, or empty</param>
        public static void Notify_SyncStatusChange(StatusChangedBy eChangedBy, SyncStatus eStatus, FileSystemObjectType eItemType, string sMessage)
        {
            SyncStatus eOverallStatus;
            lock (objStatusLock)
            {
                mdcSyncStatus[eChangedBy] = eStatus;
                eOverallStatus = Instance.SyncPaused ? SyncStatus.Paused :
                    (mdcSyncStatus.Values.Any(s => s == SyncStatus.Syncing) ? SyncStatus.Syncing : SyncStatus.Synced);

                // The tray shows a lost connection in place of the status, so a change of the
                // connection alone is drawn too.
                string sStatus = eOverallStatus + "|" + sMessage + "|" + IsInternetDown;
                if (sStatus == msLastStatus)
                {
                    return;
                }
                msLastStatus = sStatus;
            }

            Logger.Log(LoggingLevel.DetailedDebug, MethodBase.GetCurrentMethod().Name, string.Format("{0} {1} {2}: {3} {4}", eChangedBy, eStatus, eItemType, eOverallStatus, sMessage));
            try
            {
                ShowSyncStatus(eOverallStatus, sMessage);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.DetailedDebug, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Shows the status text in the tray menu.
        /// </summary>
        private static void ShowSyncStatus(SyncStatus eStatus, string sMessage)
        {
            RunOnUIThread(() =>
            {
                string sText = !string.IsNullOrEmpty(sMessage) ? sMessage :
                    Application.Current.FindResource(eStatus == SyncStatus.Syncing ? "NMStatusSyncing" : "NMStatusSynced").ToString();
                NotifyIcon.Instance.UpdateStatusMenuText(sText);
            });
        }

        /// <summary>
        /// Logs the progress of a long pass every miItemCount items and at its end.
        /// </summary>
        /// <param name="iCount">Items done</param>
        /// <param name="iTotal">Items in the pass</param>
        /// <param name="eCaller">The pass</param>
        /// <param name="eItemType">Folders or files</param>
        public static void NotifyProgress(int iCount, int iTotal, NotifyProgressCaller eCaller, FileSystemObjectType eItemType)
        {
            if (iCount <= 0 || (iCount % miItemCount != 0 && iCount != iTotal))
            {
                return;
            }

            string sMessage;
            switch (eCaller)
            {
                case NotifyProgressCaller.CloudToLocal:
                    sMessage = eItemType == FileSystemObjectType.Directory ? DefineString.m00146 : DefineString.m00142;
                    break;
                case NotifyProgressCaller.LocalToCloud:
                    sMessage = eItemType == FileSystemObjectType.Directory ? DefineString.m00145 : DefineString.m00144;
                    break;
                default:
                    sMessage = DefineString.m00147;
                    break;
            }
            Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, string.Format(sMessage, iCount, iTotal));
        }

        /// <summary>
        /// Refreshes the queue counters (from the queue tables with bFromDatabase) and reports
        /// whether uploads and downloads are going on.
        /// </summary>
        /// <param name="bFromDatabase">Count the queues in the database</param>
        public static void UpdateQueueCount(bool bFromDatabase)
        {
            try
            {
                if (bFromDatabase)
                {
                    long lDownloadCount = 0, lUploadCount = 0, lDownloadSize = 0, lUploadSize = 0;
                    DbHandler.Instance.GetQueuedFileCount(ref lDownloadCount, ref lUploadCount, ref lDownloadSize, ref lUploadSize);
                    lock (objQueueCountLock)
                    {
                        mlFileRemainingToDownload = lDownloadCount;
                        mlFileRemainingToUpload = lUploadCount;
                        mlFileSizeRemainingToDownload = lDownloadSize;
                        mlFileSizeRemainingToUpload = lUploadSize;
                    }
                }

                Notify_SyncStatusChange(StatusChangedBy.Upload, (mlFileRemainingToUpload > 0 || mlstInProcessUploading.Count > 0) ? SyncStatus.Syncing : SyncStatus.Synced, FileSystemObjectType.File, string.Empty);
                Notify_SyncStatusChange(StatusChangedBy.Download, (mlFileRemainingToDownload > 0 || mlstInProcessDownloading.Count > 0) ? SyncStatus.Syncing : SyncStatus.Synced, FileSystemObjectType.File, string.Empty);
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion Status and progress

        #region Transfer counters

        public static void IncreaseUploadRemainingFileCount()
        {
            lock (objQueueCountLock)
            {
                mlFileRemainingToUpload++;
            }
        }

        public static void DecreaseUploadRemainingFileCount()
        {
            lock (objQueueCountLock)
            {
                mlFileRemainingToUpload = Math.Max(0, mlFileRemainingToUpload - 1);
            }
        }

        public void IncreaseUploadRemainingFileSize(long lFileSize)
        {
            lock (objQueueCountLock)
            {
                mlFileSizeRemainingToUpload += lFileSize;
            }
        }

        public static void DecreaseUploadRemainingFileSize(long lFileSize)
        {
            lock (objQueueCountLock)
            {
                mlFileSizeRemainingToUpload = Math.Max(0, mlFileSizeRemainingToUpload - lFileSize);
            }
        }

        public static void IncreaseDownloadRemainingFileCount()
        {
            lock (objQueueCountLock)
            {
                mlFileRemainingToDownload++;
            }
        }

        public static void DecreaseDownloadRemainingFileCount()
        {
            lock (objQueueCountLock)
            {
                mlFileRemainingToDownload = Math.Max(0, mlFileRemainingToDownload - 1);
            }
        }

        public static void IncreaseDownloadRemainingFileSize(long lFileSize)
        {
            lock (objQueueCountLock)
            {
                mlFileSizeRemainingToDownload += lFileSize;
            }
        }

        public static void DecreaseDownloadRemainingFileSize(long lFileSize)
        {
            lock (objQueueCountLock)
            {
                mlFileSizeRemainingToDownload = Math.Max(0, mlFileSizeRemainingToDownload - lFileSize);
            }
        }

        /// <summary>
        /// Counts a finished transfer into the average processing time: the time since the
        /// previous transfer finished (while transfers follow each other) per MB transferred.
        /// </summary>
        /// <param name="eFileAction">Upload or download</param>
        /// <param name="lFileSize">Bytes transferred</param>
        public static void CalcFileSizeCompleted(FileAction eFileAction, long lFileSize)
        {
            lock (objQueueCountLock)
            {
                DateTime dtNow = DateTime.Now;
                // A gap of more than a minute means the queue was idle, not that this file took so long.
                if (mdtLastTransferCompleted != DateTime.MinValue && (dtNow - mdtLastTransferCompleted).TotalMinutes < 1 && lFileSize > 0)
                {
                    mdbProcessedSeconds += (dtNow - mdtLastTransferCompleted).TotalSeconds;
                    mdbProcessedMB += lFileSize / 1048576.0;
                    mdbAvgProcessingTimeInSeconds = Math.Round(mdbProcessedSeconds / mdbProcessedMB, 3);
                }
                mdtLastTransferCompleted = dtNow;
            }
            Logger.Log(LoggingLevel.DetailedDebug, MethodBase.GetCurrentMethod().Name, string.Format("{0} completed: {1} bytes, average {2} s/MB", eFileAction, lFileSize, mdbAvgProcessingTimeInSeconds));
        }

        #endregion Transfer counters

        #region Transfer thread pools

        /// <summary>
        /// Takes a finished worker out of its pool.
        /// </summary>
        /// <param name="lstThreadPool">Upload or download pool</param>
        /// <param name="iThreadID">Managed thread id of the worker</param>
        /// <param name="eFileAction">Upload or download</param>
        internal void RemoveAppPoolThread(List<ThreadPool> lstThreadPool, int iThreadID, FileAction eFileAction)
        {
            try
            {
                lock (lstThreadPool)
                {
                    lstThreadPool.RemoveAll(p => p == null || p.objThread == null || p.objThread.ManagedThreadId == iThreadID);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format("{0} thread {1}", eFileAction, iThreadID), ex);
            }
        }

        /// <summary>
        /// Stops the given number of workers of a pool (the latest started first); their items
        /// stay queued and are taken up again by the remaining workers.
        /// </summary>
        /// <param name="lstThreadPool">Upload or download pool</param>
        /// <param name="iCount">Workers to stop</param>
        internal void RemoveAppPoolThreadByCount(ref List<ThreadPool> lstThreadPool, int iCount)
        {
            try
            {
                List<ThreadPool> lstRemoved;
                lock (lstThreadPool)
                {
                    lstRemoved = lstThreadPool.Skip(Math.Max(0, lstThreadPool.Count - iCount)).ToList();
                    foreach (ThreadPool objThreadPool in lstRemoved)
                    {
                        lstThreadPool.Remove(objThreadPool);
                    }
                }

                foreach (ThreadPool objThreadPool in lstRemoved)
                {
                    if (objThreadPool != null && objThreadPool.objThread != null && objThreadPool.objThread != Thread.CurrentThread)
                    {
                        objThreadPool.objThread.Abort();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// The order the latest workers of a pool take the queue in: true when more of them take it
        /// smallest first. The caller flips it for each new worker, so the pool's workers take the
        /// queue from both ends.
        /// </summary>
        /// <param name="lstThreadPool">Upload or download pool</param>
        internal bool GetThreadPoolProcessAsc(ref List<ThreadPool> lstThreadPool)
        {
            lock (lstThreadPool)
            {
                int iAscending = lstThreadPool.Count(p => p != null && p.bProcessAsc);
                return iAscending > lstThreadPool.Count - iAscending;
            }
        }

        #endregion Transfer thread pools

        #region Backend jobs and pending checksums

        /// <summary>
        /// Starts (unless running) the thread that follows uploads handed to a backend job of the
        /// server (upload status 6 or 7): finished jobs complete their upload, failed ones are
        /// recorded as exceptions, jobs running too long are uploaded again.
        /// </summary>
        public static void EvalBackendUploadProcess()
        {
            StartEvalThread(ref mthEvalBackendUpload, DefineString.EvalBackendUploadThreadName, ProcessBackendUploads, FileAction.Upload, miReprocessBackendJob);
        }

        /// <summary>
        /// Starts (unless running) the thread that follows downloads the server prepares in a
        /// backend job: once the file is ready the download is queued again.
        /// </summary>
        public static void EvalBackendDownloadProcess()
        {
            StartEvalThread(ref mthEvalBackendDownload, DefineString.EvalBackendDownloadThreadName, ProcessBackendDownloads, FileAction.Download, miReprocessBackendJob);
        }

        /// <summary>
        /// Starts (unless running) the thread that computes the checksums uploads wait for and
        /// queues those uploads again.
        /// </summary>
        public static void EvalCalculateChecksum()
        {
            StartEvalThread(ref mthEvalCalculateChecksum, DefineString.EvalCalculateChecksumThreadName, ProcessPendingChecksums, FileAction.Upload, miReprocessChecksum);
        }

        private static void StartEvalThread(ref Thread thEval, string sThreadName, ThreadStart objStart, FileAction eFileAction, int iReprocessCode)
        {
            try
            {
                lock (objEvalLock)
                {
                    if (thEval != null && thEval.IsAlive)
                    {
                        return;
                    }
                    if (DbHandler.Instance.GetReProcessLocalItems(eFileAction, iReprocessCode).Rows.Count == 0)
                    {
                        return;
                    }

                    thEval = new Thread(objStart)
                    {
                        Name = sThreadName,
                        IsBackground = true,
                        CurrentCulture = Thread.CurrentThread.CurrentCulture,
                        CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                    };
                    thEval.Start();
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, sThreadName, ex);
            }
        }

        /// <summary>
        /// Whether the thread of a backend-job loop goes on.
        /// </summary>
        private static bool CanEvalContinue()
        {
            return !Instance.SyncPaused && !IsInternetDown && !string.IsNullOrEmpty(msToken);
        }

        /// <summary>
        /// Whether a backend job has run longer than allowed since this session first saw it.
        /// </summary>
        private static bool IsBackendJobTimedOut(Dictionary<long, DateTime> dcStarted, long lItemID)
        {
            lock (dcStarted)
            {
                if (!dcStarted.ContainsKey(lItemID))
                {
                    dcStarted[lItemID] = DateTime.Now;
                    return false;
                }
                if ((DateTime.Now - dcStarted[lItemID]).TotalMinutes < miBackendJobTimeoutMinutes)
                {
                    return false;
                }
                dcStarted.Remove(lItemID);
                return true;
            }
        }

        private static void ProcessBackendUploads()
        {
            try
            {
                DataTable dtItems;
                while (CanEvalContinue() && (dtItems = DbHandler.Instance.GetReProcessLocalItems(FileAction.Upload, miReprocessBackendJob)).Rows.Count > 0)
                {
                    foreach (DataRow drItem in dtItems.Rows)
                    {
                        long lLocalItemID = DbHandlerBase.EvalLong(drItem["LocalItemID"]);
                        long lFileSize = DbHandlerBase.EvalLong(drItem["FileSize"]);
                        string sFilePath = DbHandlerBase.EvalNull(drItem["LocalItemPath"]);

                        SyncBackEndUploadResult objResult = CloudAccess.SyncBackEndUploadStatus(DbHandlerBase.EvalLong(drItem["ProcessID"]));
                        if (!string.IsNullOrEmpty(objResult.ErrorMessage))
                        {
                            if (IsInternetDownError(objResult.ErrorMessage) || IsDBOrFileServerDown(objResult.ErrorMessage))
                            {
                                return;
                            }
                            lock (mdcBackendUploadStarted) { mdcBackendUploadStarted.Remove(lLocalItemID); }
                            DbHandler.Instance.LogException(ExceptionTypes.LocalToCloudFile, lLocalItemID, objResult.ErrorMessage, ReprocessOption.Yes, true);
                            DbHandler.Instance.DeleteEventQueueItems(lLocalItemID, FileAction.Upload, sFilePath, lFileSize);
                            continue;
                        }

                        if (objResult.StatusCode == 6 || objResult.StatusCode == 7)
                        {
                            // Still running; one that runs too long is uploaded again.
                            if (IsBackendJobTimedOut(mdcBackendUploadStarted, lLocalItemID))
                            {
                                Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, DefineString.m00138 + ": " + sFilePath);
                                DbHandler.Instance.UpdateEventQueueReprocessStatus(FileAction.Upload, lLocalItemID, 0);
                            }
                            continue;
                        }

                        // The server holds the file now: the upload is completed as Upload does.
                        lock (mdcBackendUploadStarted) { mdcBackendUploadStarted.Remove(lLocalItemID); }
                        long lServerFileIDBefore = DbHandler.Instance.GetServerItemID(lLocalItemID, string.Empty);
                        DbHandler.Instance.UpsertServerFileItemDetails(lServerFileIDBefore, DbHandlerBase.EvalLong(drItem["ServerItemID"]), lLocalItemID,
                            DbHandlerBase.EvalNull(drItem["FileName"]), DbHandlerBase.EvalNull(drItem["Checksum"]), lFileSize, objResult.ServerFileID);
                        DbHandler.Instance.DeleteEventQueueItems(lLocalItemID, FileAction.Upload, sFilePath, lFileSize);
                        DbHandler.Instance.DeleteFileException(ExceptionTypes.LocalToCloudFile, lLocalItemID, sFilePath);
                        CalcFileSizeCompleted(FileAction.Upload, lFileSize);
                    }
                    Thread.Sleep(miEvalIntervalMilliseconds);
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        private static void ProcessBackendDownloads()
        {
            try
            {
                string sIPAddress = CloudAccess.GetIPAddress();
                DataTable dtItems;
                while (CanEvalContinue() && (dtItems = DbHandler.Instance.GetReProcessLocalItems(FileAction.Download, miReprocessBackendJob)).Rows.Count > 0)
                {
                    bool bFileReady = false;
                    foreach (DataRow drItem in dtItems.Rows)
                    {
                        long lServerFileID = DbHandlerBase.EvalLong(drItem["ServerFileID"]);

                        DownloadServerRequest objRequest = new DownloadServerRequest();
                        objRequest.ServerFileID = lServerFileID;
                        objRequest.IPAddress = sIPAddress;
                        DownloadServerResult objResult = CloudAccess.GetServerFileItemDetails(objRequest);

                        if (!string.IsNullOrEmpty(objResult.ErrorMessage) && (IsInternetDownError(objResult.ErrorMessage) || IsDBOrFileServerDown(objResult.ErrorMessage)))
                        {
                            return;
                        }

                        if (string.IsNullOrEmpty(objResult.ErrorMessage) && (objResult.StatusCode == 6 || objResult.StatusCode == 7))
                        {
                            if (!IsBackendJobTimedOut(mdcBackendDownloadStarted, lServerFileID))
                            {
                                continue;
                            }
                            Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, DefineString.m00141 + ": " + lServerFileID);
                        }

                        // Ready (or failed, or timed out): the download takes the item up again and
                        // reports what the server says.
                        lock (mdcBackendDownloadStarted) { mdcBackendDownloadStarted.Remove(lServerFileID); }
                        DbHandler.Instance.UpdateEventQueueReprocessStatus(FileAction.Download, lServerFileID, 0);
                        bFileReady = true;
                    }

                    if (bFileReady)
                    {
                        Download.Instance.DoDownload();
                    }
                    Thread.Sleep(miEvalIntervalMilliseconds);
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        private static void ProcessPendingChecksums()
        {
            try
            {
                DataTable dtItems;
                while (CanEvalContinue() && (dtItems = DbHandler.Instance.GetReProcessLocalItems(FileAction.Upload, miReprocessChecksum)).Rows.Count > 0)
                {
                    bool bQueued = false;
                    foreach (DataRow drItem in dtItems.Rows)
                    {
                        long lLocalItemID = DbHandlerBase.EvalLong(drItem["LocalItemID"]);
                        string sFilePath = DbHandlerBase.EvalNull(drItem["LocalItemPath"]);
                        long lFileSize = DbHandlerBase.EvalLong(drItem["FileSize"]);

                        // The checksum calculator is on this file now.
                        if (ChecksumCalculator.mlIndexingFileId == lLocalItemID)
                        {
                            continue;
                        }

                        long lNewFileSize = 0;
                        string sChecksum = DbHandlerBase.EvalNull(drItem["Checksum"]);
                        bool bFileGone = false;
                        if (string.IsNullOrEmpty(sChecksum))
                        {
                            DbHandler.Instance.UpsertLocalFileChecksum(lLocalItemID, sFilePath, string.Empty, 0, 0, 0, ref lNewFileSize, ref sChecksum, ref bFileGone);
                        }

                        if (bFileGone)
                        {
                            DbHandler.Instance.DeleteEventQueueItems(lLocalItemID, FileAction.Upload, sFilePath, lFileSize);
                        }
                        else if (!string.IsNullOrEmpty(sChecksum))
                        {
                            DbHandler.Instance.UpdateEventQueueReprocessStatus(FileAction.Upload, lLocalItemID, 0);
                            bQueued = true;
                        }
                    }

                    if (bQueued)
                    {
                        Upload.Instance.DoUpload();
                    }
                    Thread.Sleep(miEvalIntervalMilliseconds);
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion Backend jobs and pending checksums
    }
}
