/*
 * Sends pending local changes to the cloud through DbHandler.GetChangeSet and applies each
 * returned item status to the local database and disk. ProcessLocalToCloudChanges fixes one UTC
 * tick cutoff and calls ProcessFolders in a loop until no folder batches remain. Only then does it
 * call ProcessFiles the same way. Both use as their lower bound a last-sync preference cached in a
 * static field. Success and modified results go through UpdateLocalDBItems. Failures delete the
 * item's local rows, its server record and its copy on disk. File batches also store upload queue
 * entries and can start a local full sync.
 */
using CloudSyncBase;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace CloudSync.Helpers
{
    /// <summary>
    /// This class handles the Local To Cloud Changes.
    /// </summary>
    class LocalToCloudSync
    {
        /// <summary>
        /// Loaded from the LAST_SYNCED_DATE preference on first read and then cached. 0 also means
        /// not loaded, so while the preference is empty every read queries the database again and
        /// returns 0. A non-numeric stored value makes long.Parse throw FormatException.
        /// </summary>
        public static long LastFolderSyncDate
        {
            get
            {
                if (lLastFolderSyncDate == 0)
                {
                    string lastSyncDate = DbHandler.Instance.GetPreferenceValue("LAST_SYNCED_DATE");
                    if (!string.IsNullOrEmpty(lastSyncDate))
                    {
                        lLastFolderSyncDate = long.Parse(lastSyncDate);
                    }
                }
                return lLastFolderSyncDate;
            }

            set
            {
                // Updates the cache and writes the value straight through to the preference store
                // as a string.
                lLastFolderSyncDate = value;
                DbHandler.Instance.UpsertPreferenceValue("LAST_SYNCED_DATE", lLastFolderSyncDate.ToString());
            }
        }

        /// <summary>
        /// Follows the same caching rule as LastFolderSyncDate but under LAST_FILE_SYNCED_DATE, so
        /// file and folder bounds are kept apart.
        /// </summary>
        public static long LastFileSyncDate
        {
            get
            {
                if (lLastFileSyncDate == 0)
                {
                    string lastSyncDate = DbHandler.Instance.GetPreferenceValue("LAST_FILE_SYNCED_DATE");
                    if (!string.IsNullOrEmpty(lastSyncDate))
                    {
                        lLastFileSyncDate = long.Parse(lastSyncDate);
                    }
                }
                return lLastFileSyncDate;
            }

            set
            {
                lLastFileSyncDate = value;
                DbHandler.Instance.UpsertPreferenceValue("LAST_FILE_SYNCED_DATE", lLastFileSyncDate.ToString());
            }
        }

        //Save Files and Folder changes seperatly
        private static long lLastFolderSyncDate, lLastFileSyncDate;

        /// <summary>
        /// This handles the Local To Cloud Changes
        /// </summary>
        internal static void ProcessLocalToCloudChanges()
        {
            try
            {
                // If the root folder check fails, no change set is requested at all.
                if (!Utils.CheckRootFolderExists())
                {
                    return;
                }

                // Taken once, so every folder and file batch in this run shares the same upper
                // bound and is stamped with the same sync value.
                long dtToDate = DateTime.UtcNow.Ticks;
                bool bHasMoreChanges = false;

                do
                {
                    // GetChangeSet sets bHasMoreChanges while more batches remain. Every folder
                    // batch is drained before the first file batch is requested.
                    ProcessFolders(dtToDate, ref bHasMoreChanges);
                } while (bHasMoreChanges);

                do
                {
                    ProcessFiles(dtToDate, ref bHasMoreChanges);
                } while (bHasMoreChanges);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // Any exception other than ThreadAbortException ends the whole run here after
                // logging. This includes one thrown partway through a status list, and the
                // remaining batches wait for the next call.
                Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
                return;
            }
        }

        /// <summary>
        /// This processes the file changes
        /// </summary>
        /// <param name="dtToDate">DateTime To Date</param>
        private static void ProcessFiles(long dtToDate, ref bool bHasMoreChanges)
        {
            string sErrorString = string.Empty;
            List<UploadQueue> dcQueue = null;

            // Returns the server's per-item results for local file changes between the stored file
            // sync date and dtToDate. It also returns the upload queue entries to store and the
            // flag for further batches.
            CloudSync_SyncAPI.SyncLocalItemResult oLocalChanges = DbHandler.Instance.GetChangeSet(LastFileSyncDate, dtToDate, out dcQueue, out sErrorString, Utils.FileSystemObjectType.File, ref bHasMoreChanges);
            if (!string.IsNullOrEmpty(sErrorString))
            {
                // Unlike ProcessFolders, the error text goes through ShowError before it is shown.
                NotifyIcon.Instance.ShowBalloonTip(Utils.Instance.ShowError(sErrorString, false), NotifyIcon.BalloonIcon.Error, null, true, MethodBase.GetCurrentMethod().Name);
            }
            int iFileCount = 0;
            if (oLocalChanges != null && oLocalChanges.FileStatusList != null)
            {
                iFileCount = oLocalChanges.FileStatusList.Length;
                // Counts from 1 and rises after each notification, so for 3 items the status text
                // is formatted with (1, 3), (2, 3) and (3, 3).
                int iCount = 1;
                string syncingFiles = Application.Current.FindResource("SyncingFiles").ToString();

                foreach (CloudSync_SyncAPI.ClientItemStatus stat in oLocalChanges.FileStatusList)
                {
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, string.Format(syncingFiles, iCount, iFileCount));
                    // Reset for each item. Only cases 1, 2 and 4 fill it through
                    // GetLocalItemFullPathDate, which also writes the modified date into
                    // dtModified.
                    string sLocalItemFullPath = string.Empty;
                    long dtModified = 0;
                    iCount++;

                    // StatusCode values other than 0, 1, 2 and 4 match no case and leave the item
                    // untouched.
                    switch (stat.StatusCode)
                    {
                        case 0: //success
                            UpdateLocalDBItems(stat, dtToDate, Utils.FileSystemObjectType.File, string.Empty);
                            break;
                        case 1: //failed
                            Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00106, stat.Path, stat.sError));

                            // Looked up before cleanup because the path is needed both by
                            // DeleteLocalItems and to find the file on disk.
                            sLocalItemFullPath = DbHandler.Instance.GetLocalItemFullPathDate(Utils.FileSystemObjectType.File, stat.LocalItemID, ref dtModified);
                            //cleanup
                            DbHandler.Instance.DeleteLocalItems(stat.LocalItemID, Utils.FileSystemObjectType.File, sLocalItemFullPath);
                            DbHandler.Instance.DeleteServerFileItem(stat.ServerItemID);
                            if (!string.IsNullOrEmpty(sLocalItemFullPath))
                            {
                                // The stored path is joined to msApplicationRootPath by plain
                                // concatenation. A failed item therefore loses its copy on disk as
                                // well as its database rows.
                                FileInfo itemfile = UtilsBase.GetFileInfo(UtilsBase.msApplicationRootPath + sLocalItemFullPath);
                                if (itemfile.Exists)
                                {
                                    itemfile.Delete();
                                }
                            }

                            // Only errors starting with e1368, compared case-insensitively,
                            // produce an info balloon naming the file; other failures are only
                            // logged.
                            if (stat.sError.StartsWith("e1368", StringComparison.OrdinalIgnoreCase))
                            {
                                string message = string.Format(Application.Current.FindResource("es017").ToString(), (string.IsNullOrEmpty(sLocalItemFullPath) ? string.Empty : UtilsBase.GetItemName(sLocalItemFullPath)));
                                NotifyIcon.Instance.ShowBalloonTip(message, NotifyIcon.BalloonIcon.Info, null, true, System.Reflection.MethodBase.GetCurrentMethod().Name);
                            }

                            break;
                        case 2: //new item got modified!
                            // sLocalItemFullPath is still empty for this item here; the path is
                            // looked up only afterwards, for the log text.
                            UpdateLocalDBItems(stat, dtToDate, Utils.FileSystemObjectType.File, sLocalItemFullPath);
                            if (!string.IsNullOrEmpty(stat.sError))
                            {
                                sLocalItemFullPath = DbHandler.Instance.GetLocalItemFullPathDate(Utils.FileSystemObjectType.File, stat.LocalItemID, ref dtModified);
                                Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00106, (string.IsNullOrEmpty(sLocalItemFullPath) ? string.Empty : UtilsBase.GetItemName(sLocalItemFullPath)), stat.sError));
                                // Logged with ReprocessOption.Yes, while the e2226 content case
                                // below uses ReprocessOption.No.
                                DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFile, stat.LocalItemID, Utils.Instance.ShowError(stat.sError, false), Utils.ReprocessOption.Yes, true);
                            }
                            break;
                        case 4: //content modified!
                            Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00106, stat.Path, stat.sError));
                            // The item is stamped with dtToDate whatever the error code; only
                            // e2226 also records an exception entry.
                            DbHandler.Instance.UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.File, stat.LocalItemID, dtToDate, string.Empty);
                            if (stat.sError.StartsWith("e2226", StringComparison.OrdinalIgnoreCase))
                            {
                                sLocalItemFullPath = DbHandler.Instance.GetLocalItemFullPathDate(Utils.FileSystemObjectType.File, stat.LocalItemID, ref dtModified);
                                // The text from ShowError is used as a format string, with the
                                // local path from the database as its argument.
                                DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFile, stat.LocalItemID, string.Format(Utils.Instance.ShowError(stat.sError, false), sLocalItemFullPath), Utils.ReprocessOption.No, true);
                            }

                            break;
                    }
                }
            }

            //Insert/Update the upload items
            DbHandler.Instance.UpsertUploadEventQueue(ref dcQueue, dtToDate);

            //Update the last sync date
            if (iFileCount > 0 || dcQueue.Count > 0)
            {
                // Set when this batch had any file statuses, or when the queue still holds entries
                // after UpsertUploadEventQueue, which takes it by ref. The list is then cleared.
                Utils.mdtLastSyncDate = DateTime.Now;
                dcQueue.Clear();
            }
            // Checked after every file batch. If local sync paths are queued, the reprocess flag
            // is set under LocalSync's lock object, and then a local full sync is started with
            // both arguments false.
            if (LocalSync.mqLocalSyncPathsList.Count > 0)
            {
                lock (LocalSync.objReprocessLocalSyncLock)
                {
                    LocalSync.bReprocessLocalSync = true;
                }
                LocalSync.StartLocalFullSync(false, false);
            }
        }

        /// <summary>
        /// This processes the folder changes
        /// </summary>
        /// <param name="dtToDate">DateTime To Date</param>
        private static void ProcessFolders(long dtToDate, ref bool bHasMoreChanges)
        {
            string sErrorString = string.Empty;
            List<UploadQueue> dcQueue = null;

            // The same call as in ProcessFiles, but for directories and bounded below by
            // LastFolderSyncDate.
            CloudSync_SyncAPI.SyncLocalItemResult oChangeSet = DbHandler.Instance.GetChangeSet(LastFolderSyncDate, dtToDate, out dcQueue, out sErrorString, Utils.FileSystemObjectType.Directory, ref bHasMoreChanges);
            if (!string.IsNullOrEmpty(sErrorString))
            {
                // The raw error string is shown without going through ShowError.
                NotifyIcon.Instance.ShowBalloonTip(sErrorString, NotifyIcon.BalloonIcon.Error, null, true, MethodBase.GetCurrentMethod().Name);
            }
            if (oChangeSet != null && oChangeSet.FolderStatusList != null)
            {
                int cntFolder = oChangeSet.FolderStatusList.Length;
                int iCount = 1;
                string syncingFolders = Application.Current.FindResource("SyncingFolders").ToString();
                foreach (CloudSync_SyncAPI.ClientItemStatus stat in oChangeSet.FolderStatusList)
                {
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.Directory, string.Format(syncingFolders, iCount, cntFolder));
                    iCount++;

                    switch (stat.StatusCode)
                    {
                        case 0: //success
                            UpdateLocalDBItems(stat, dtToDate, Utils.FileSystemObjectType.Directory, string.Empty);
                            break;
                        case 1: //failed
                            // Failures whose error starts with e1369 are logged at Debug and all
                            // others at Critical; the cleanup below is the same for both.
                            if (stat.sError.StartsWith("e1369", StringComparison.OrdinalIgnoreCase))
                            {
                                Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00077, stat.Path, stat.sError));
                            }
                            else
                            {
                                Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00077, stat.Path, stat.sError));
                            }

                            long dtModified = 0;
                            string sLocalItemFullPath = DbHandler.Instance.GetLocalItemFullPathDate(Utils.FileSystemObjectType.Directory, stat.LocalItemID, ref dtModified);
                            //cleanup
                            DbHandler.Instance.DeleteLocalItems(stat.LocalItemID, Utils.FileSystemObjectType.Directory, sLocalItemFullPath);
                            DbHandler.Instance.DeleteServerFolderItem(stat.ServerItemID);
                            // With no stored path, nothing on disk can be located, so only the
                            // database rows are removed.
                            if (string.IsNullOrEmpty(sLocalItemFullPath))
                            {
                                break;
                            }

                            DirectoryInfo parentFolder = new DirectoryInfo(UtilsBase.msApplicationRootPath + sLocalItemFullPath);
                            if (parentFolder.Exists)
                            {
                                // Recursive delete: the folder and everything under it, files
                                // included, is removed from disk.
                                Directory.Delete(parentFolder.FullName, true);
                            }
                            break;
                        case 2: //new item got modified!
                            // An empty path is passed here, as in case 0.
                            UpdateLocalDBItems(stat, dtToDate, Utils.FileSystemObjectType.Directory, string.Empty);
                            if (!string.IsNullOrEmpty(stat.sError))
                            {
                                Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00077, stat.Path, stat.sError));
                                DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFolder, stat.LocalItemID, Utils.Instance.ShowError(stat.sError, false), Utils.ReprocessOption.Yes, true);
                            }

                            break;
                        case 4: //content modified!
                            Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00077, stat.Path, stat.sError));
                            DbHandler.Instance.UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.Directory, stat.LocalItemID, dtToDate, string.Empty);
                            if (stat.sError.StartsWith("e2226", StringComparison.OrdinalIgnoreCase))
                            {
                                // The message is formatted with the server-reported stat.Path,
                                // whereas the file branch uses the local path from the database.
                                DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFolder, stat.LocalItemID, string.Format(Utils.Instance.ShowError(stat.sError, false), stat.Path), Utils.ReprocessOption.No, true);
                            }

                            break;
                    }
                }

                //Update the last sync date
                if (cntFolder > 0)
                {
                    // Reached only when FolderStatusList is not null, and set only when it has at
                    // least one entry.
                    Utils.mdtLastSyncDate = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// This processes the updates to local db
        /// </summary>
        /// <param name="objChangeItem">Change set received from the server</param>
        /// <param name="dtToDate">DateTime To Date</param>
        /// <param name="objItemType">itemType</param>
        /// <param name="sLocalPath">local path</param>
        private static void UpdateLocalDBItems(CloudSync_SyncAPI.ClientItemStatus objChangeItem, long dtToDate, Utils.FileSystemObjectType objItemType, string sLocalPath)
        {
            // Acts on Add and Delete only; other Action values leave the database unchanged. The
            // callers use it for StatusCode 0 and 2.
            switch (objChangeItem.Action)
            {
                case (int)Utils.LocalChangeType.Add:
                    // The local item is stamped with dtToDate first. The server record is linked
                    // only when the server returned an id above 0.
                    DbHandler.Instance.UpdateLocalItemSyncStatus(objItemType, objChangeItem.LocalItemID, dtToDate, string.Empty);
                    if (objChangeItem.ServerItemID > 0)
                    {
                        if (objItemType == Utils.FileSystemObjectType.Directory)
                        {
                            // Folders are upserted with their path and the literal marker "L";
                            // files are updated by server id and LocalItemID only.
                            DbHandler.Instance.UpsertServerFolderItemDetails(objChangeItem.ServerItemID, objChangeItem.Path, objChangeItem.LocalItemID, "L");
                        }
                        else
                        {
                            DbHandler.Instance.UpdateServerFileItemDetails(objChangeItem.ServerItemID, objChangeItem.LocalItemID);
                        }
                    }
                    break;
                case (int)Utils.LocalChangeType.Delete:
                    if (objItemType == Utils.FileSystemObjectType.Directory && string.IsNullOrEmpty(objChangeItem.sError))
                    {
                        // The deletion notice is shown only for folders whose status carries no
                        // error text.
                        NotifyIcon.Instance.ShowBalloonTip(string.Format(Application.Current.FindResource("FolderDeleteMsg").ToString(), UtilsBase.GetItemName(objChangeItem.Path)), NotifyIcon.BalloonIcon.Info, null, false, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }

                    // sLocalPath is whatever the caller passed, and every call in this class
                    // passes an empty string.
                    DbHandler.Instance.DeleteLocalItems(objChangeItem.LocalItemID, objItemType, sLocalPath);
                    // Server-side records are removed only when the server returned an id above 0.
                    if (objChangeItem.ServerItemID > 0)
                    {
                        if (objItemType == Utils.FileSystemObjectType.Directory)
                        {
                            DbHandler.Instance.DeleteServerFolderItem(objChangeItem.ServerItemID);
                        }
                        else
                        {
                            DbHandler.Instance.DeleteServerFileItem(objChangeItem.ServerItemID);
                        }
                    }
                    break;
            }
        }
    }
}
