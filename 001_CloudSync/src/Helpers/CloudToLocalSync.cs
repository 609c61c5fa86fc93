/*
 * Replays cloud change lists on local disk and in the database: folders and files are created,
 * moved, renamed or deleted, and changed file content is queued for download.
 * ProcessCloudToLocalChanges picks either a two-pass full sync or one incremental pass and hands
 * each list to ProcessChangeResult. ProcessChangeResult runs every folder change through
 * ProcessServerFolderItem before any file change goes through ProcessServerFileItem, so files can
 * look up parent folders the folder pass has just recorded. Both handlers map server paths to
 * local paths and move clashing local items to conflict names. They record most failures through
 * DbHandler.LogException rather than stop the list. mdboffsetDateField is set per list and read by
 * every later timestamp check.
 */
using CloudSync.CloudSync_SyncAPI;
using CloudSync.FenmeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using CloudSyncBase;
using Utils = CloudSync.Helpers.Utils;

namespace CloudSync.Helpers
{
    /// <summary>
    /// Holds no instance state. Every member is static, and the only shared field is
    /// mdboffsetDateField, which ProcessChangeResult overwrites for each change list before its
    /// items are handled.
    /// </summary>
    class CloudToLocalSync
    {
        /// <summary>
        /// Millisecond offset taken from the change list's OffsetDate. Local timestamps get it
        /// added before they are compared with server event dates, and server dates get it
        /// subtracted before they are compared with local ticks. Example: with 1500 ms, a local
        /// folder created at 12:00:00.000 counts as 12:00:01.500. That is later than a server event
        /// at 12:00:01.000, so the server change is skipped.
        /// </summary>
        static double mdboffsetDateField = 0;

        /// <summary>
        /// Entry point for one cloud-to-local run. Returns false when the root folder is missing or
        /// when a pass asks to stop (network failure, one of the matched error prefixes, pause, or
        /// a missing application root). Otherwise it returns true, including after a caught
        /// exception. The finally block sets the status back to Synced on every exit, the early
        /// returns inside the try included.
        /// </summary>
        internal static bool ProcessCloudToLocalChanges()
        {
            try
            {
                // Without the root folder nothing can be mapped, so the run ends before any server
                // call.
                if (!Utils.CheckRootFolderExists())
                    return false;

                ChangeListResult objChangeListResult = new ChangeListResult();

                // Full sync: the device is re-indexed, then the folder list (type 1) and the file
                // list (type 2) are fetched and applied in that order. Local folders are therefore
                // in place before any file is moved into them.
                if (Utils.FullSyncRequired)
                {
                    // Missing sync roots are created first, and each root created there triggers a
                    // server full-sync request for that folder.
                    CreateSyncRootFolders(Utils.Instance.UserSyncFolderList.PathList);
                    ReIndexDeviceResult objIndexResult = new ReIndexDeviceResult();
                    objIndexResult = CloudAccess.ReIndexDevice();

                    // A re-index error is only logged. The run goes on and still fetches both
                    // change lists.
                    if (!string.IsNullOrEmpty(objIndexResult.ErrorMessage))
                    {
                        Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name,
                            string.Format(DefineString.m00129, Utils.msDeviceID, objIndexResult.ErrorMessage));
                    }

                    // The scanning status is shown before the folder list is requested, because
                    // that request can take a while.
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing,
                           Utils.FileSystemObjectType.Directory, Application.Current.FindResource("ScanningFolders").ToString());

                    objChangeListResult = CloudAccess.GetChageListForDevice(1);
                    // The file pass is handed the folder list's end date. After the file pass,
                    // ProcessChangeResult sends this date to SyncComplete.
                    DateTime dSyncComplete = objChangeListResult.SyncEndDate;
                    // False means the pass asked to stop, so the caller gets false at once and
                    // FullSyncRequired stays set for the next run.
                    if (!ProcessChangeResult(ref objChangeListResult, 1, dSyncComplete))
                        return false;
                    // A non-fatal server error was logged inside ProcessChangeResult and no item
                    // was applied. Returning here keeps FullSyncRequired true, so the next run
                    // starts the full sync again.
                    if (!string.IsNullOrEmpty(objChangeListResult.ErrorMessage))
                        return true;

                    // The status switches to file scanning only after the folder pass has
                    // finished.
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing,
                          Utils.FileSystemObjectType.File, Application.Current.FindResource("ScanningFiles").ToString());

                    // Same handling as the folder pass, but with list type 2 and the folder list's
                    // end date.
                    objChangeListResult = CloudAccess.GetChageListForDevice(2);
                    if (!ProcessChangeResult(ref objChangeListResult, 2, dSyncComplete))
                        return false;
                    if (!string.IsNullOrEmpty(objChangeListResult.ErrorMessage))
                        return true;

                    // Cleared only after both passes finished without an error message. A partly
                    // applied full sync is therefore redone from the start next time.
                    Utils.FullSyncRequired = false;

                    return true;
                }

                // Incremental pass with list type 0. The list's own SyncEndDate is passed on for
                // the completion report.
                objChangeListResult = CloudAccess.GetChageListForDevice(0);
                return ProcessChangeResult(ref objChangeListResult, 0, objChangeListResult.SyncEndDate);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // Any other failure shows an error balloon and falls through to return true, so
                // callers see the same result as after a successful run.
                NotifyIcon.Instance.ShowBalloonTip(Application.Current.FindResource("CloudToLocalSyncFailed").ToString(),
                    NotifyIcon.BalloonIcon.Error, ex, true, MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                // Runs whenever this method exits, the early returns inside the try included, so
                // the indicator does not stay on Syncing after this method.
                Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Synced,
                    Utils.FileSystemObjectType.Directory, string.Empty);
            }

            // Reached only after ThreadAbortException or another caught exception, because every
            // path through the try block returns.
            return true;
        }

        /// <summary>
        /// Applies one change list. Returns false to make the caller stop: network errors, the
        /// listed error prefixes, pause, a failed folder-list reload or a missing application root.
        /// Other error messages are logged and return true without touching any item. iChangeType 1
        /// marks the folder pass of a full sync. That pass skips the completion report, the
        /// download queue refresh and the download start, and leaves them to the file pass that
        /// follows. dSyncComplete is the date sent to SyncComplete.
        /// </summary>
        private static bool ProcessChangeResult(ref ChangeListResult objChangeListResult, short iChangeType, DateTime dSyncComplete)
        {
            // Any error message ends processing of this list before the item loops. Only the
            // return value and the user notice differ between the branches.
            if (!string.IsNullOrEmpty(objChangeListResult.ErrorMessage))
            {
                // If this is some sort of internet error, stop syncing and return
                if (Utils.IsInternetDownError(objChangeListResult.ErrorMessage))
                {
                    // Network failures stop the run without a balloon or a log entry from this
                    // method.
                    return false;
                }
                // Prefix match on the server error text. This branch warns the user and logs off
                // before stopping the run.
                if (objChangeListResult.ErrorMessage.StartsWith("e1318"))
                {
                    NotifyIcon.Instance.ShowBalloonTip(Utils.Instance.ShowError(objChangeListResult.ErrorMessage, false),
                            NotifyIcon.BalloonIcon.Warning, null,
                            true, MethodBase.GetCurrentMethod().Name);

                    // LogOff receives the full error message, and the stop is returned after the
                    // log-off call.
                    Utils.LogOff(objChangeListResult.ErrorMessage);
                    return false;
                }
                else if (objChangeListResult.ErrorMessage.StartsWith("e1321") || 
                    objChangeListResult.ErrorMessage.StartsWith("e1349") || 
                    objChangeListResult.ErrorMessage.StartsWith("e1319"))
                {
                    // These three prefixes show an error balloon and stop the run without logging
                    // off.
                    NotifyIcon.Instance.ShowBalloonTip(Utils.Instance.ShowError(objChangeListResult.ErrorMessage, false),
                            NotifyIcon.BalloonIcon.Error, null,
                            true, MethodBase.GetCurrentMethod().Name);
                    return false;
                }
                else if (objChangeListResult.ErrorMessage.StartsWith("es021"))
                {
                    // Same stop as above, but ShowError receives true for this prefix.
                    NotifyIcon.Instance.ShowBalloonTip(Utils.Instance.ShowError(objChangeListResult.ErrorMessage, true), NotifyIcon.BalloonIcon.Error, null,
                        true, MethodBase.GetCurrentMethod().Name);
                    return false;

                }
                else
                {
                    // Unrecognised errors are only logged. Returning true lets the caller carry on
                    // as if the list were empty.
                    Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name,
                            string.Format(DefineString.m00052, objChangeListResult.ErrorMessage));
                }

                return true;
            }

            // Stored before any item is handled, because both item handlers read it in their
            // timestamp comparisons.
            mdboffsetDateField = objChangeListResult.OffsetDate;

            // If sync folder or sync folder paths got changed reload the info
            // and request for full folder scan on new paths
            if (objChangeListResult.HeaderChanged)
            {
                bool bSkipFullSync = false;
                // bSkipFullSync is required by the signature, but its value is not read here. A
                // failed reload stops the pass before any item path is mapped against outdated
                // sync folders.
                if (!Utils.GetSyncFolderList(false, ref bSkipFullSync, true))
                    return false;
            }

            // Maps a server folder path to the local path that folder was moved to while this list
            // was applied. New folders created later in the list under a moved parent then go to
            // the new location. The dictionary lives only for this call and is filled by
            // ProcessServerFolderItem.
            var dcMovedFolderMapping = new Dictionary<string, string>();
            int iFolderCount = objChangeListResult.ChangedFolderList.Length;
            int iFileCount = objChangeListResult.ChangedFileList.Length;
            // Status and the warning log appear only when the list has items, so an empty
            // incremental poll changes neither.
            if (iFolderCount > 0 || iFileCount > 0)
            {
                // No scanning status while paused. The item loops below then stop at their first
                // item, because both handlers return false on pause.
                if (!Utils.Instance.SyncPaused)
                {
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing,
                        Utils.FileSystemObjectType.Directory, Application.Current.FindResource("ScanningFolders").ToString());
                }

                Logger.Log(LoggingLevel.WARN, MethodBase.GetCurrentMethod().Name,
                        string.Format(DefineString.m00097, objChangeListResult.ChangedFolderList.Length,
                                      objChangeListResult.ChangedFileList.Length));
            }

            // The resource text is used as a format string that receives the current index and the
            // total count. Example: the 3rd of 12 folders passes 3 and 12.
            string msItemCounter = Application.Current.FindResource("SyncingFolders").ToString();
            int iCnt = 1;
            // Folders are applied strictly in list order. A false result aborts the rest of the
            // folders, every file and the completion report.
            foreach (ChangeItem ciServerFolderItem in objChangeListResult.ChangedFolderList)
            {
                Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing,
                    Utils.FileSystemObjectType.Directory, string.Format(msItemCounter, iCnt, iFolderCount));

                if (!ProcessServerFolderItem(ciServerFolderItem, ref dcMovedFolderMapping))
                    return false;

                // Progress uses the full list length as its total, so skipped items still count
                // toward completion.
                Utils.NotifyProgress(iCnt, objChangeListResult.ChangedFolderList.Length, Utils.NotifyProgressCaller.CloudToLocal,
                    Utils.FileSystemObjectType.Directory);

                iCnt++;
            }

            // The counter restarts at 1 for files, and the resource text changes to the file
            // wording.
            msItemCounter = Application.Current.FindResource("SyncingFiles").ToString();
            iCnt = 1;
            // One command is built here and reused for every file lookup. Only the @ServerItemID
            // parameter value varies. It is passed by ref to ProcessServerFileItem and from there
            // to GetServerFileItemDetails.
            SQLiteCommand objCommand = new SQLiteCommand();
            // IFNULL gives each column a default of 0 or an empty string, so the Convert calls in
            // ProcessServerFileItem never see DBNull for an existing row.
            objCommand.CommandText = "SELECT IFNULL(ParentItemID,0) ParentItemID,IFNULL(Name,'') Name,IFNULL(CheckSum,'') CheckSum,IFNULL(Size,0) Size,IFNULL(LocalItemID,0) LocalItemID FROM ServerFileItem WHERE ServerItemID=@ServerItemID";
            objCommand.Parameters.Add("@ServerItemID", System.Data.DbType.Int64);
            // A false result from a file item stops the remaining files and everything after the
            // loops, including SyncComplete.
            foreach (ChangeFileItem ciServerFileItem in objChangeListResult.ChangedFileList)
            {
                Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing,
                    Utils.FileSystemObjectType.File, string.Format(msItemCounter, iCnt, iFileCount));

                if (!ProcessServerFileItem(ciServerFileItem, ref objCommand))
                    return false;

                Utils.NotifyProgress(iCnt, objChangeListResult.ChangedFileList.Length, Utils.NotifyProgressCaller.CloudToLocal,
                    Utils.FileSystemObjectType.File);

                iCnt++;
            }

            // If anything changed, report sync completion to the server (except for the folder pass of a full sync)
            if (iChangeType != 1 && (iFolderCount > 0 || iFileCount > 0 || objChangeListResult.HeaderChanged))
            {
                // Runs for the file pass of a full sync and for incremental lists, and only when
                // something changed, so an empty poll sends nothing to the server. The
                // reprocess-preference reset and the last-sync timestamp are updated only on this
                // path.
                DbHandler.Instance.ResetExceptionReprocessPreferenceValue();
                
                Utils.mdtLastSyncDate = DateTime.Now;
                SyncCompleteResult objSyncCompleteResult = new SyncCompleteResult();
                // A failed completion report is only logged. Items already applied stay applied,
                // and the method still returns true.
                objSyncCompleteResult = CloudAccess.SyncComplete(dSyncComplete);
                if (!string.IsNullOrEmpty(objSyncCompleteResult.ErrorMessage))
                {
                    Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name,
                            string.Format(DefineString.m00053, objSyncCompleteResult.ErrorMessage));
                }
            }

            // In the full sync flow this runs during the file pass. FullSyncRequired is still set
            // there, because the caller clears it only after this method returns.
            if (iChangeType != 1 && Utils.FullSyncRequired)
            {
                DbHandler.Instance.UpdateDownloadEventQueue();
            }

            // Starts the downloader only when the shared remaining-download count is positive, and
            // never during the folder pass.
            if (iChangeType != 1 && Utils.mlFileRemainingToDownload > 0)
            {
                // DoDownload is called before EvalBackendDownloadProcess, and both run only on
                // this path.
                Download.Instance.DoDownload();
                Utils.EvalBackendDownloadProcess();
            }
            return true;
        }

        /// <summary>
        /// Applies one folder change. New covers creation, rename, move and case change; which one
        /// applies is decided by comparing the recorded local location with the path derived from
        /// the new server path. Deleted removes the local tree. Returns false only on pause or when
        /// the application root is gone. Every other failure is recorded as a folder exception and
        /// returns true, so the list continues.
        /// </summary>
        private static bool ProcessServerFolderItem(ChangeItem objServerFolderItem, ref Dictionary<string, string> dcMovedFolderMapping)
        {
            // Declared before the try so the catch block can undo a database rename and report the
            // failing path.
            string sLocalFullPath = string.Empty;
            string sOldServerPath = string.Empty;
            long lLocalItemID = 0;
            string sServerPath = objServerFolderItem.Path;
            string sOldLocalPath = string.Empty;
            string sNewLocalPath = string.Empty;
            long lLastEventDate = 0;
            bool bRenameLocalFolder = false;
            try
            {
                // Pausing in the middle of a list returns false, which makes ProcessChangeResult
                // abandon the rest of the list.
                if (Utils.Instance.SyncPaused)
                    return false;

                sOldLocalPath = string.Empty;
                sNewLocalPath = string.Empty;
                // Picks the sync folder whose server path is a prefix of the item path, ignoring
                // case. All matches are prefixes of one another, so descending order puts the
                // longest first and a nested sync folder wins over its parent. Example: for A\B\x
                // with sync folders A\ and A\B\, both match and A\B\ comes first.
                SyncFolder syncFolder = (from syncFolder1 in Utils.Instance.UserSyncFolderList.PathList.Cast<SyncFolder>()
                                        where sServerPath.StartsWith(syncFolder1.ServerPath, StringComparison.OrdinalIgnoreCase)
                                        orderby syncFolder1.ServerPath descending select syncFolder1).FirstOrDefault();
                if (syncFolder == null)
                {
                    // this can happen because of old folder move to new location after we requested full change list
                    // and folder was taken off from new location due to duplicate (non case sensitive) name :  make sure that action code is 'not sync item'  
                    // for such folder and then ignore it
                    if (objServerFolderItem.ActionCode == (int)Utils.ActionCode.NotSyncItem)
                    {
                        // Outside every sync folder, only NotSyncItem is acted on: its local copy
                        // is removed. Other actions on unmapped folders return true and are
                        // skipped.
                        return ProcessFolderNotSyncItem(objServerFolderItem);
                    }

                    return true;
                }

                // A path with a segment made only of dots and spaces, such as .., is logged and
                // skipped, so that segment never reaches the local path built below.
                if (HasParentPathSegment(sServerPath))
                {
                    Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, sServerPath));
                    return true;
                }

                // First guess at the target: the sync folder's local root plus the rest of the
                // server path. Folder paths in this method end with a backslash, which the later
                // Substring(0, Length - 1) calls strip before the paths go to the database.
                sLocalFullPath = Utils.GetLocalPhysicalPath(sServerPath, syncFolder.ServerPath, syncFolder.LocalPath + syncFolder.LocalPhysicalPath + @"\");
                // Kept unchanged while sLocalFullPath may be replaced below. It is used for the
                // parent comparison and when a new folder is created.
                string sFinalLocalMappedPath = sLocalFullPath;
                // Reads the local item id and the previous server path recorded for this server
                // item. Together they decide below between creating and moving.
                DbHandler.Instance.GetServerFolderItemDetails(objServerFolderItem.ItemId, ref lLocalItemID, ref sOldServerPath);

                string sLocalFullPathByOldServerPath = string.Empty;
                // The old location is resolved only when a local id or a previous server path
                // exists. For a brand new folder it stays empty and becomes the mapped path below.
                if (lLocalItemID != 0 || !string.IsNullOrEmpty(sOldServerPath))
                {
                    sLocalFullPathByOldServerPath = GetLocalMappedPath(Utils.FileSystemObjectType.Directory, lLocalItemID, sOldServerPath, ref lLastEventDate);
                }

                // If folder does not exist under previous name or parent folder of local mapping doesn't exist
                // then rebuild the path relative to root folder
                if (string.IsNullOrEmpty(sLocalFullPathByOldServerPath) ||
                    !Directory.Exists(sLocalFullPathByOldServerPath) || 
                    (syncFolder.SyncDirection == (int)Utils.SyncDirection.DownloadOnly) || 
                    !Directory.Exists(sLocalFullPath.GetParentFolderPath()))
                {
                    // Rebuilds the target by walking up the server path to the nearest ancestor
                    // folder with a known local location. An empty result keeps the first guess.
                    string sPossibleLocalPath = GetLocalMappedFullPath(objServerFolderItem.Path, objServerFolderItem.Path, syncFolder);
                    if (sPossibleLocalPath != string.Empty)
                        sLocalFullPath = sPossibleLocalPath;
                }

                // store local path at this stage in separate variable, because we can overwrite sLocalFullPath below and rename local folder so that can be used for further processing
                if (string.IsNullOrEmpty(sLocalFullPathByOldServerPath))
                {
                    sLocalFullPathByOldServerPath = sLocalFullPath;
                }
                
                // Note: if the last path part of new and old local path is same, preserve the last path part of the old local path
                // but use the rest of parts from new local path
                // this logic is there so that any local conflict will be handled in further logic and with this we are preventing double rename because of both cloud and system rename
                else if (sLocalFullPathByOldServerPath.GetParentFolderPath().Equals(sFinalLocalMappedPath.GetParentFolderPath(), StringComparison.OrdinalIgnoreCase))
                {
                    // Example: an old path C:\S\Work\Old\ and a mapped path C:\S\Work\New\ share a
                    // parent, so the old path becomes the current parent plus Old\.
                    sLocalFullPathByOldServerPath = sLocalFullPath.GetParentFolderPath() + sLocalFullPathByOldServerPath.GetItemName() + @"\";
                }

                Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                    string.Format("ServerItemID:{0} ,Current Server Path:{1} ,lLocalItemID:{2}    ,sOldServerPath:{3} ,sLocalFullPath:{4} ,sLocalMappedPath:{5}",
                        objServerFolderItem.ItemId, sServerPath, lLocalItemID, sOldServerPath, sLocalFullPathByOldServerPath, sLocalFullPath));

                // New items are recorded, or refreshed, before any disk change, so the record
                // exists even when the disk work below is skipped or fails.
                if (objServerFolderItem.ActionCode == (int)Utils.ActionCode.New)
                {
                    DbHandler.Instance.UpsertServerFolderItemDetails(objServerFolderItem.ItemId, objServerFolderItem.Path, lLocalItemID, "C");
                }

                // diLocalFullPath is where the folder is now, and diLocalMapPath is where the
                // server says it should be.
                DirectoryInfo diLocalFullPath = new DirectoryInfo(sLocalFullPathByOldServerPath);
                DirectoryInfo diLocalMapPath = new DirectoryInfo(sLocalFullPath);

                // Only New and Deleted are handled. Any other action code leaves the switch
                // without a disk change.
                switch (objServerFolderItem.ActionCode)
                {
                    case (int)Utils.ActionCode.New:

                        // Different current and target paths mean the folder already exists
                        // somewhere else and has to move. Equal paths mean a creation or a change
                        // that is already in place.
                        if (!sLocalFullPathByOldServerPath.Equals(sLocalFullPath))
                        {
                            // Moves only when the old folder exists and one of these holds: the
                            // server path changed, an earlier attempt left an exception for this
                            // item, or a full sync is running. Otherwise nothing is done for this
                            // item.
                            if (diLocalFullPath.Exists && (!sOldServerPath.Equals(sServerPath) || DbHandler.Instance.IsExistsInCloudToLocalFolderException(objServerFolderItem.ItemId) || Utils.FullSyncRequired))
                            {
                                // Its a MOVE or RENAME
                                // Check any update event not already applied on the folder
                                if (lLocalItemID > 0)
                                {
                                    // The server event time, shifted back by the offset, is
                                    // compared with the local item's last change. A newer local
                                    // change wins and the server move is skipped.
                                    if (DbHandler.Instance.IsLocalItemModified(Utils.FileSystemObjectType.Directory, lLocalItemID,
                                        objServerFolderItem.LastEventDate.AddMilliseconds(mdboffsetDateField * -1).Ticks))
                                    {
                                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, "New event already happened on item id:" + lLocalItemID);
                                        break;
                                    }
                                }

                                string sNewParentFolder = sLocalFullPath.GetParentFolderPath();
                                // Without the destination parent the move cannot happen. An
                                // exception marked for reprocessing is recorded so the item is
                                // tried again later, and nothing changes on disk.
                                if (!Directory.Exists(sNewParentFolder))
                                {
                                    DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFolder, objServerFolderItem.ItemId,
                                        string.Format(Utils.Instance.ShowError("es008", true), sNewParentFolder.GetItemName(), sLocalFullPath.GetItemName()),
                                        Utils.ReprocessOption.Yes, false);
                                    Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00107, sNewParentFolder.GetItemName(), sLocalFullPath.GetItemName()));
                                    Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                        string.Format("Parent folder doesn't exists  - sLocalFullPath:{0}, LocalMappedPath:{1}, ServerFolderId:{2}, ServerFolderPath:{3}, lLocalItemID:{4}",
                                             sLocalFullPathByOldServerPath, sLocalFullPath, objServerFolderItem.ItemId, objServerFolderItem.Path, lLocalItemID));
                                }
                                else
                                {
                                    string sOldFolderParent = sLocalFullPathByOldServerPath.GetParentFolderPath();
                                    // reset bHandleConflict to false if the move is within same folder which mean we want system to do a C2L folder rename
                                    bool bHandleConflict = true;
                                    // Same parent means a plain rename. A different parent means a
                                    // move, which also checks the local event date and records the
                                    // move for child folders.
                                    if (sOldFolderParent.Equals(sNewParentFolder, StringComparison.OrdinalIgnoreCase))
                                    {
                                        bHandleConflict = false;
                                    }

                                    // The target path is already taken locally. It is either the
                                    // same folder under a different letter case, or a different
                                    // folder that has to be moved aside.
                                    if (diLocalMapPath.Exists)
                                    {
                                        // If its a case change in same folder do folder rename (i.e. name of folder is changed to different case) and get out
                                        string sConflictFolder = string.Empty;
                                        // Example: Docs renamed to DOCS in the same folder. The
                                        // target reports as existing because names compare without
                                        // case, so the folder is moved to a unique intermediate
                                        // name and then to the new spelling.
                                        if (!bHandleConflict && sLocalFullPathByOldServerPath.GetItemName().Equals(sLocalFullPath.GetItemName(), StringComparison.OrdinalIgnoreCase))
                                        {
                                            // The conflict name removes the trailing backslash,
                                            // appends the user name and a timestamp, and adds the
                                            // backslash back. Example: Docs\ becomes
                                            // Docs(user)_stamp\.
                                            sConflictFolder = string.Format(@"{0}({1})_{2}\", sLocalFullPathByOldServerPath.Substring(0, sLocalFullPathByOldServerPath.Length - 1),
                                                Utils.msUserName, DateTime.Now.ToString(Utils.UniqueDateTimeFormat));
                                            diLocalFullPath.MoveTo(sConflictFolder);

                                            DirectoryInfo dirInfo = new DirectoryInfo(sConflictFolder);
                                            dirInfo.MoveTo(sLocalFullPath);

                                            Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                                string.Format("Folder case change action  - sLocalFullPath:{0}, LocalMappedPath:{1}, ServerFolderId:{2}, ServerFolderPath:{3}, lLocalItemID:{4}",
                                                     sLocalFullPathByOldServerPath, sLocalFullPath, objServerFolderItem.ItemId, objServerFolderItem.Path, lLocalItemID));

                                            // Folder is renamed and now we can skip this event
                                            break;
                                        }

                                        // Do not over write the future version
                                        // Future version due to an operation of rename and move might take place first and move might happen thereafter
                                        DateTime dtFolderCreationDate = new DirectoryInfo(sLocalFullPathByOldServerPath).CreationTimeUtc;
                                        // The creation time read here belongs to the folder being
                                        // renamed, not to the folder already at the target.
                                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                            "Move - Rename conflict handling  - dtFolderCreationDate:" + dtFolderCreationDate.ToString() +
                                            ", ServerEventDate:" + objServerFolderItem.LastEventDate.ToString());
                                        // Only for renames: if the folder being renamed was
                                        // created after the server event (with the offset added),
                                        // it is treated as newer and the server change is skipped.
                                        if (!bHandleConflict && dtFolderCreationDate.AddMilliseconds(mdboffsetDateField) > objServerFolderItem.LastEventDate)
                                        {
                                            Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                                string.Format("Latest version of folder is already exists on local  - sLocalFullPath:{0}, LocalMappedPath:{1}        ServerFolderId:{2}       ServerFolderPath:{3}       lLocalItemID:{4}",
                                                     sLocalFullPathByOldServerPath, sLocalFullPath, objServerFolderItem.ItemId, objServerFolderItem.Path, lLocalItemID));
                                            break;
                                        }
                                        // The folder at the target really is a different folder,
                                        // so it is moved aside to a conflict name and the incoming
                                        // folder takes its place.
                                        sConflictFolder = string.Format(@"{0}({1})_{2}\",
                                                    sLocalFullPath.Substring(0, sLocalFullPath.Length - 1),
                                                    Utils.msUserName, DateTime.Now.ToString(Utils.UniqueDateTimeFormat));

                                        // Capture previous and next paths to update server queue after rename
                                        sOldLocalPath = sLocalFullPath.Substring(0, sLocalFullPath.Length - 1);
                                        sNewLocalPath = sConflictFolder.Substring(0, sConflictFolder.Length - 1);
                                        // The database rename runs before the disk move, and
                                        // bRenameLocalFolder is set between them. If MoveTo
                                        // throws, the catch block renames the database paths back
                                        // so the database matches the disk again.
                                        DbHandler.Instance.RenameLocalFolderPath(sOldLocalPath, sNewLocalPath, lLocalItemID, 0);
                                        bRenameLocalFolder = true;

                                        // Override the existing folder with new version version
                                        diLocalMapPath.MoveTo(sConflictFolder);
                                        // Cleared right after the move succeeds, so a later
                                        // failure in this method does not undo a rename that did
                                        // happen on disk.
                                        bRenameLocalFolder = false;

                                        // Notify icon balloon so that user know the circumstance where he may loss his data
                                        NotifyIcon.Instance.ShowBalloonTip(
                                            string.Format(Application.Current.FindResource("ItemConflictMsg").ToString(), sLocalFullPath.GetItemName(), sConflictFolder.GetItemName()),
                                            NotifyIcon.BalloonIcon.Info, null, true, MethodBase.GetCurrentMethod().Name);

                                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                            "Renamed existing local folder from " + sLocalFullPath + "   to " + sConflictFolder);
                                    }

                                    // If move is within same folder then don't use move use folder rename and don't add to DB parent folder event restriction
                                    if (!bHandleConflict)
                                    {
                                        // Capture previous and next paths to update server queue after rename
                                        sOldLocalPath = sLocalFullPathByOldServerPath.Substring(0, sLocalFullPathByOldServerPath.Length - 1);
                                        // For a same-parent rename the disk changes first and the
                                        // database second, both using paths without the trailing
                                        // backslash.
                                        sNewLocalPath = sLocalFullPath.Substring(0, sLocalFullPath.Length - 1);

                                        diLocalFullPath.MoveTo(sLocalFullPath);

                                        // Update local DB with new paths
                                        DbHandler.Instance.RenameLocalFolderPath(sOldLocalPath, sNewLocalPath, lLocalItemID, 0);

                                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                            string.Format("Folder rename action  - sLocalFullPath:{0}, LocalMappedPath:{1}, ServerFolderId:{2}, ServerFolderPath:{3}, lLocalItemID:{4}",
                                                 sLocalFullPathByOldServerPath, sLocalFullPath, objServerFolderItem.ItemId, objServerFolderItem.Path, lLocalItemID));
                                    }
                                    else
                                    {
                                        // Move case: lLastEventDate came from GetLocalMappedPath.
                                        // A local event later than the server event (with the
                                        // offset added) keeps the folder where it is.
                                        if (lLastEventDate > 0)
                                        {
                                            // lLastEventDate holds ticks, so it is turned into a
                                            // DateTime before the offset is added.
                                            DateTime dtLocalDate = new DateTime(lLastEventDate);
                                            if (dtLocalDate.AddMilliseconds(mdboffsetDateField) > objServerFolderItem.LastEventDate)
                                            {
                                                Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                                    string.Format("New event already happened on item id:{0}, Server Path:{1}, Server Date:{2}, LocalDate:{3}, mdbOffsetDateField:{4}",
                                                       lLocalItemID, objServerFolderItem.Path, objServerFolderItem.LastEventDate, dtLocalDate, mdboffsetDateField));
                                                break;
                                            }
                                        }

                                        // preserve the old and new location for further child item proccessing
                                        // this is done for case where cloud parent rename is followed by the child item creation on server
                                        // when the child create event comes when client already process parent rename so we need to skip any extra local parent rename when child item is processed by client
                                        if (!dcMovedFolderMapping.Keys.Contains(sServerPath, StringComparer.OrdinalIgnoreCase))
                                        {
                                            // Recorded before the move so that child folders
                                            // created later in this list are placed under the new
                                            // location. A server path already present keeps its
                                            // first mapping.
                                            dcMovedFolderMapping.Add(sServerPath, sLocalFullPath);
                                        }

                                        // handle rename and move in same operation
                                        diLocalFullPath.MoveTo(sLocalFullPath);

                                        // Capture previous and next paths to update server queue after move
                                        sOldLocalPath = sLocalFullPathByOldServerPath.Substring(0, sLocalFullPathByOldServerPath.Length - 1);
                                        // Cross-folder moves use MoveLocalFolderPath instead of
                                        // RenameLocalFolderPath. The database is updated only
                                        // after the disk move has succeeded.
                                        sNewLocalPath = sLocalFullPath.Substring(0, sLocalFullPath.Length - 1);

                                        // Update local DB with new paths
                                        DbHandler.Instance.MoveLocalFolderPath(sOldLocalPath, sNewLocalPath, lLocalItemID);

                                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                            string.Format("Folder move action - sLocalFullPath:{0}, LocalMappedPath:{1}, ServerFolderId:{2}, ServerFolderPath:{3}, lLocalItemID:{4}",
                                                 sLocalFullPathByOldServerPath, sLocalFullPath, objServerFolderItem.ItemId, objServerFolderItem.Path, lLocalItemID));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Nothing on disk and no local record means the folder is created.
                            // Otherwise the folder is already there or already recorded, so only
                            // its record and any leftover exception are refreshed.
                            if (!diLocalMapPath.Exists && lLocalItemID == 0)
                            {
                                // folder sync down should create all ancestor folders as well
                                // eg. folder /a/b/c is already exists in db but not on physical location and folder is created in cloud as /a/b/c/d/f
                                // in this case f is a new folder and we should create a, b, c, d, f
                                if (!Directory.Exists(sLocalFullPath.GetParentFolderPath()))
                                {
                                    // a parent folder may have been moved locally already, so map the path onto its new location
                                    var lstMovedPath = dcMovedFolderMapping.Where(m => sServerPath.StartsWith(m.Key, StringComparison.OrdinalIgnoreCase)).OrderByDescending(m => m.Key.Length).FirstOrDefault();
                                    // FirstOrDefault on key-value pairs returns a default pair
                                    // with a null key and value when no moved parent matches, and
                                    // this test detects that case.
                                    if (lstMovedPath.Key == null && lstMovedPath.Value == null)
                                    {
                                        // No moved ancestor applies, so the first mapped path is
                                        // created as it is, missing ancestors included.
                                        Directory.CreateDirectory(sFinalLocalMappedPath);
                                    }
                                    else
                                    {
                                        // A moved ancestor applies: the recorded server path text
                                        // inside the mapped path is replaced with that ancestor's
                                        // new local path before the folder is created.
                                        Directory.CreateDirectory(sFinalLocalMappedPath.Replace(lstMovedPath.Key, lstMovedPath.Value));
                                    }
                                }
                                else
                                {
                                    // The parent exists, so the possibly rebuilt sLocalFullPath is
                                    // created directly.
                                    Directory.CreateDirectory(sLocalFullPath);
                                }

                            }
                            else
                            {
                                // this may be synced down before to do cloud to local and we are downloading the changelist again so row might exist
                                // in order to insert we have to delete row here
                                string sLocalPath = sLocalFullPath.Substring(0, sLocalFullPath.Length - 1);

                                if (lLocalItemID == 0)
                                {
                                    // Found by local path when the server record had no local id,
                                    // so the upsert below links the two records.
                                    lLocalItemID = DbHandler.Instance.GetLocalItemIdForFolder(sLocalPath);
                                }
                                // Clears any exception left by an earlier failed attempt, because
                                // the folder now matches.
                                DbHandler.Instance.DeleteCloudToLocalFolderException(objServerFolderItem.ItemId, sLocalPath);
                            }
                            // Runs for both branches with the possibly updated lLocalItemID.
                            DbHandler.Instance.UpsertServerFolderItemDetails(objServerFolderItem.ItemId, objServerFolderItem.Path, lLocalItemID, "C");
                        }

                        break;

                    case (int)Utils.ActionCode.Deleted:
                        // Only an existing local folder is deleted. The server record is removed
                        // either way, unless the local folder turns out to be newer.
                        if (diLocalFullPath.Exists)
                        {
                            // do not over write the future version
                            // future version due to an operation of rename and move might take place first and move might happen thereafter
                            DateTime dtFolderCreationDate = new DirectoryInfo(sLocalFullPathByOldServerPath).CreationTimeUtc;
                            // A folder created after the delete event (with the offset added) is
                            // kept, together with its server record, because the break skips the
                            // record removal below.
                            if (dtFolderCreationDate.AddMilliseconds(mdboffsetDateField) > objServerFolderItem.LastEventDate)
                            {
                                break;
                            }

                            // Deletes the folder recursively, then clears every local record under
                            // that path.
                            diLocalFullPath.Delete(true);
                            DbHandler.Instance.ClearAllLocalItemDataForSyncFolder(diLocalFullPath.FullName);
                        }

                        // Runs whether or not a local folder existed.
                        DbHandler.Instance.DeleteServerFolderItem(objServerFolderItem.ItemId);
                        break;
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // Undoes the database rename only when it happened and the disk move did not.
                // lLastEventDate is passed as the last argument.
                if (bRenameLocalFolder && sOldLocalPath != string.Empty && sNewLocalPath != string.Empty)
                {
                    DbHandler.Instance.RenameLocalFolderPath(sNewLocalPath, sOldLocalPath, lLocalItemID, lLastEventDate);
                }

                // A missing application root makes every later item fail as well, so this returns
                // false and ProcessChangeResult stops the list.
                if (string.IsNullOrEmpty(UtilsBase.msApplicationRootPath) || !Directory.Exists(UtilsBase.msApplicationRootPath))
                {
                    Logger.Log(LoggingLevel.FATAL, MethodBase.GetCurrentMethod().Name,
                        string.Format(DefineString.m00021, UtilsBase.msApplicationRootPath));
                    return false;
                }

                // Path-too-long failures are not written to the error log. They are only recorded
                // as an exception below.
                if (!(ex is PathTooLongException))
                {
                    Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, sServerPath), ex);
                }

                // Reprocess choice: No for PathTooLongException, Auto for other IOExceptions, Yes
                // for everything else. PathTooLongException derives from IOException, so it has to
                // be tested first.
                Utils.ReprocessOption iReProcessOption = Utils.ReprocessOption.Yes;
                string sExceptionMessage = ex.Message;

                if (ex is PathTooLongException)
                {
                    sExceptionMessage = string.Format(Utils.Instance.ShowError("es019", true), sServerPath.GetItemName());
                    iReProcessOption = Utils.ReprocessOption.No;
                }
                else if (ex is IOException)
                {
                    // The IO message names the folder by its local mapped path.
                    sExceptionMessage = string.Format(Utils.Instance.ShowError("es018", true), sLocalFullPath.GetItemName());
                    iReProcessOption = Utils.ReprocessOption.Auto;
                }

                // The last argument is true here, while the in-method exception records above pass
                // false. The flag is passed through unchanged.
                DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFolder, objServerFolderItem.ItemId,
                    sExceptionMessage, iReProcessOption, true);
            }

            // Returns true even after a recorded failure, so one bad folder does not stop the
            // list.
            return true;
        }

        /// <summary>
        /// Applies one file change, following the folder handler's pattern. New covers content
        /// change, move, rename, case change and a new download. Deleted removes the local file,
        /// and NotSyncItem outside every sync folder deletes the local copy. File content is never
        /// written here: changed content goes to the download queue through
        /// CheckAndAddToDownloadQueue. Returns false only on pause or a missing application root.
        /// </summary>
        private static bool ProcessServerFileItem(ChangeFileItem objServerFileItem, ref SQLiteCommand objCommand)
        {
            string sLocalFullPath = string.Empty;
            string sServerPath = string.Empty;
            string sOldFileName = string.Empty;
            string sOldChecksum = string.Empty;
            long lLocalItemID = 0;
            long lOldFileSize = 0;
            long lOldParentID = 0;
            DataTable dtServerFileItem = new DataTable();
            try
            {
                if (Utils.Instance.SyncPaused)
                    return false;

                // Reads this file's previous server-side state: parent id, name, checksum, size
                // and local id. For an unknown file the defaults of 0 and empty strings stay in
                // place.
                dtServerFileItem = DbHandler.Instance.GetServerFileItemDetails(objServerFileItem.ItemId, ref objCommand);
                if (dtServerFileItem.Rows.Count > 0)
                {
                    lOldParentID = Convert.ToInt64(dtServerFileItem.Rows[0]["ParentItemID"]);
                    sOldFileName = Convert.ToString(dtServerFileItem.Rows[0]["Name"]);
                    sOldChecksum = Convert.ToString(dtServerFileItem.Rows[0]["CheckSum"]);
                    lOldFileSize = Convert.ToInt64(dtServerFileItem.Rows[0]["Size"]);
                    lLocalItemID = Convert.ToInt64(dtServerFileItem.Rows[0]["LocalItemID"]);
                }

                string sParentServerFolder = string.Empty;
                // Deleted and NotSyncItem changes carry a full path. Other changes carry only a
                // parent folder id and a name, so the path is rebuilt from the parent folder's
                // stored server path.
                if (objServerFileItem.ActionCode == (int)Utils.ActionCode.Deleted || objServerFileItem.ActionCode == (int)Utils.ActionCode.NotSyncItem )
                {
                    sServerPath = objServerFileItem.Path;
                    sParentServerFolder = sServerPath.GetParentFolderPath();
                }
                else
                {
                    long lParentLocalItemId = 0;
                    DbHandler.Instance.GetServerFolderItemDetails(objServerFileItem.ParentFolderID, ref lParentLocalItemId, ref sParentServerFolder);
                    // The parent folder is not known yet. The file record is still upserted with
                    // the new details, and an exception is recorded for reprocessing so a later
                    // run can place the file.
                    if (sParentServerFolder == string.Empty)
                    {
                        // DELETE/NodeRestore and other item actions could come before Folder Renames
                        // or if this file was already downloaded but some folder moved somewhere later (but change happened earlier)
                        DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFile, objServerFileItem.ItemId,
                                                   string.Format(Utils.Instance.ShowError("es008", true), sParentServerFolder.GetItemName(), objServerFileItem.Name),
                                                    Utils.ReprocessOption.Yes, false);
                        DbHandler.Instance.UpsertServerFileItemDetails(objServerFileItem.ItemId, objServerFileItem.ParentFolderID, lLocalItemID,
                                                                    objServerFileItem.Name, objServerFileItem.Checksum, objServerFileItem.Size, objServerFileItem.ItemId);
                        return true;
                    }

                    // The stored parent path is joined directly to the name, with no separator
                    // added here.
                    sServerPath = sParentServerFolder + objServerFileItem.Name;
                }

                // Same longest-prefix choice of sync folder as in the folder handler.
                SyncFolder syncFolder = (from syncFolder1 in Utils.Instance.UserSyncFolderList.PathList.Cast<SyncFolder>()
                                        where sServerPath.StartsWith(syncFolder1.ServerPath, StringComparison.OrdinalIgnoreCase)
                                        orderby syncFolder1.ServerPath descending select syncFolder1).FirstOrDefault();

                if (syncFolder == null)
                {
                    // Outside every sync folder only NotSyncItem acts, by deleting the local copy.
                    // Other actions on unmapped paths are dropped with true.
                    if (objServerFileItem.ActionCode == (int)Utils.ActionCode.NotSyncItem)
                    {
                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                            string.Format("File is moved out side the sync folder  - ServerItemID:{0}, Current Server Path:{1}, lLocalItemID:{2}, ActionCode:{3}, LastEventDate:{4}",
                            objServerFileItem.ItemId, objServerFileItem.Path, lLocalItemID, objServerFileItem.ActionCode, objServerFileItem.LastEventDate));
                        ProcessFileNotInSyncItem(objServerFileItem, lLocalItemID);
                    }
                    // may be this sync folder no longer exists or created before remapping came in 
                    return true;
                }

                // NotSyncItem inside a sync folder needs no work.
                if (objServerFileItem.ActionCode == (int)Utils.ActionCode.NotSyncItem)
                {
                    return true;
                }

                // Same dot-segment rejection as for folders.
                if (HasParentPathSegment(sServerPath))
                {
                    Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, sServerPath));
                    return true;
                }

                // Same mapping as for folders. sFinalLocalMappedPath keeps this first guess for
                // the parent comparison below.
                sLocalFullPath = Utils.GetLocalPhysicalPath(sServerPath, syncFolder.ServerPath, syncFolder.LocalPath + syncFolder.LocalPhysicalPath + @"\");
                string sFinalLocalMappedPath = sLocalFullPath;

                long lLastLocalModificationTime = 0;
                string sLocalFullPathByOldServerPath = string.Empty;
                // Unlike the folder handler, this passes the current server path. With no local
                // id, the old location therefore falls back to the mapping of the new path.
                if (lLocalItemID != 0 || !string.IsNullOrEmpty(sServerPath))
                {
                    sLocalFullPathByOldServerPath = GetLocalMappedPath(Utils.FileSystemObjectType.File, lLocalItemID, sServerPath, ref lLastLocalModificationTime);
                }
                else
                {
                    // Reached only when there is neither a local id nor a server path, and the
                    // item is skipped.
                    Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                        string.Format("Should never happened  - ServerItemID:{0}, Current Server Path:{1}, lLocalItemID:{2}, ActionCode:{3}, LastEventDate:{4}",
                        objServerFileItem.ItemId, objServerFileItem.Path, lLocalItemID, objServerFileItem.ActionCode, objServerFileItem.LastEventDate));
                    return true;
                }

                // If file does not exist under previous name or parent folder of local mapping doesn't exist
                // then rebuild the path relative to root folder
                if (string.IsNullOrEmpty(sLocalFullPathByOldServerPath) || !File.Exists(sLocalFullPathByOldServerPath) ||
                    (syncFolder.SyncDirection == (int)Utils.SyncDirection.DownloadOnly) ||
                    !Directory.Exists(sLocalFullPath.GetParentFolderPath()))
                {
                    // sServerPath is passed as both arguments, so the walk appends the rest of the
                    // full file path to the nearest known ancestor.
                    string sPossibleLocalPath = GetLocalMappedFullPath(sServerPath, sServerPath, syncFolder);
                    if (sPossibleLocalPath != string.Empty)
                        sLocalFullPath = sPossibleLocalPath;
                }

                // store local path at this stage in separate variable, because we can overwrite sLocalFullPath below and rename local file or folder so that can be used for further processing
                if (string.IsNullOrEmpty(sLocalFullPathByOldServerPath))
                {
                    sLocalFullPathByOldServerPath = sLocalFullPath;
                }
                // Note: if the last path part of new and old local path is same, preserve the last path part of the old local path
                // but use the rest of parts from new local path
                // this logic is there so that any local conflict will be handled in further logic and with this we are preventing double rename because of both cloud and system rename
                else if (sLocalFullPathByOldServerPath.GetParentFolderPath().Equals(sFinalLocalMappedPath.GetParentFolderPath(), StringComparison.OrdinalIgnoreCase))
                {
                    // File version of the folder rule, without a trailing backslash. Example: an
                    // old path C:\S\A\x.txt and a mapped path C:\S\A\y.txt share a parent, so the
                    // old path becomes the current parent plus x.txt.
                    sLocalFullPathByOldServerPath = sLocalFullPath.GetParentFolderPath() + sLocalFullPathByOldServerPath.GetItemName();
                }

                Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                    string.Format("ServerItemID:{0}, Current Server Path:{1}, Name:{2}, ParentFolderId:{3}, lLocalItemID:{4}, ActionCode:{5}, Checksum:{6}, LastEventDate:{7}, sLocalFullPath:{8}, sLocalMappedPath:{9}, OldChecksum:{10}, ServerFileItem.Checksum:{11}, OldFileSize:{12}, ServerFileItem.Size:{13},sOldFileName:{14},lOldParentID:{15}",
                    objServerFileItem.ItemId, sServerPath, objServerFileItem.Name, objServerFileItem.ParentFolderID, lLocalItemID, objServerFileItem.ActionCode, objServerFileItem.Checksum, objServerFileItem.LastEventDate, sLocalFullPathByOldServerPath, sLocalFullPath, sOldChecksum, objServerFileItem.Checksum, lOldFileSize, objServerFileItem.Size, sOldFileName, lOldParentID));

                // New items are recorded first with the new name, parent, checksum and size. The
                // old values read above stay in local variables for the comparisons below.
                if (objServerFileItem.ActionCode == (int)Utils.ActionCode.New)
                {
                    DbHandler.Instance.UpsertServerFileItemDetails(objServerFileItem.ItemId, objServerFileItem.ParentFolderID, lLocalItemID,
                                                                    objServerFileItem.Name, objServerFileItem.Checksum, objServerFileItem.Size, objServerFileItem.ItemId);
                }

                // fiLocalFullPath is the file's current location, and fiLocalMappedPath is the
                // location the server now wants.
                FileInfo fiLocalFullPath = UtilsBase.GetFileInfo(sLocalFullPathByOldServerPath);
                FileInfo fiLocalMappedPath = UtilsBase.GetFileInfo(sLocalFullPath);
                // Only New and Deleted are handled. Other action codes leave the switch without a
                // change.
                switch (objServerFileItem.ActionCode)
                {
                    // Same name and parent as recorded means a content-only event. If both
                    // checksums are empty the file is queued anyway; otherwise it is queued only
                    // when the checksum or the size changed.
                    case (int)Utils.ActionCode.New:
                        // sometimes when we are renaming folder, the files under that folder get new event too, so make sure we ignore this
                        // as the rename will bring new name of the file as well
                        if (sOldFileName.Equals(sServerPath.GetItemName()) && lOldParentID == objServerFileItem.ParentFolderID)
                        {
                            if (string.IsNullOrEmpty(sOldChecksum) && string.IsNullOrEmpty(objServerFileItem.Checksum))
                            {
                                CheckAndAddToDownloadQueue(objServerFileItem, lLocalItemID, sOldChecksum, lOldFileSize, sLocalFullPath);
                            }
                            else
                            {
                                // Example: recorded checksum X with size 100, server checksum X
                                // with size 120. The sizes differ, so the file is queued.
                                if (!sOldChecksum.Equals(objServerFileItem.Checksum) || lOldFileSize != objServerFileItem.Size)
                                    CheckAndAddToDownloadQueue(objServerFileItem, lLocalItemID, sOldChecksum, lOldFileSize, sLocalFullPath);
                            }
                        }
                        else
                        {
                            // update event came first and then move event came, so ignore second event
                            if (lLocalItemID > 0)
                            {
                                // The server event time, shifted back by the offset, is compared
                                // with the local item's last change. A newer local change skips
                                // this event entirely, download included.
                                if (DbHandler.Instance.IsLocalItemModified(Utils.FileSystemObjectType.File, lLocalItemID, objServerFileItem.LastEventDate.AddMilliseconds(mdboffsetDateField * -1).Ticks))
                                {
                                    Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, "New event already happened on item id:" + lLocalItemID);
                                    break;
                                }
                            }
                            // Different current and target paths mean a move or rename of an
                            // existing local file.
                            if (!sLocalFullPathByOldServerPath.Equals(sLocalFullPath))
                            {
                                if (fiLocalFullPath.Exists)
                                {
                                    // Its a MOVE or RENAME
                                    string sNewParentFolder = sLocalFullPath.GetParentFolderPath();
                                    // A missing destination folder records an exception for
                                    // reprocessing and leaves the file where it is.
                                    if (!Directory.Exists(sNewParentFolder))
                                    {
                                        DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFile, objServerFileItem.ItemId,
                                            string.Format(Utils.Instance.ShowError("es008", true), sNewParentFolder.GetItemName(), sLocalFullPath.GetItemName()),
                                            Utils.ReprocessOption.Yes, false);

                                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00107, sNewParentFolder.GetItemName(), sLocalFullPath.GetItemName()));

                                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                        string.Format("Parent folder doesn't exists  - ServerItemID:{0}, Current Server Path:{1}, Name:{2}, ParentFolderId:{3}, lLocalItemID:{4}, ActionCode:{5}, Checksum:{6}, LastEventDate:{7}, sLocalFullPath:{8}, sLocalMappedPath:{9}",
                                        objServerFileItem.ItemId, sServerPath, objServerFileItem.Name, objServerFileItem.ParentFolderID, lLocalItemID, objServerFileItem.ActionCode, objServerFileItem.Checksum, objServerFileItem.LastEventDate, sLocalFullPathByOldServerPath, sLocalFullPath));
                                    }
                                    else
                                    {
                                        // File can be locked here, if file delete come just before file move, those events then causes the move complete
                                        // file property in read only mode and then error will come while moving the file
                                        Utils.RemoveReadOnlyFileAttribute(sLocalFullPathByOldServerPath);
                                        string sOldFileParent = sLocalFullPathByOldServerPath.GetParentFolderPath();

                                        // reset bHandleConflict to false if the move is within same folder which mean we want system to do a C2L file rename
                                        bool bHandleConflict = true;
                                        // Same parent means a rename. The conflict rules below
                                        // treat renames and moves differently.
                                        if (sOldFileParent.Equals(sNewParentFolder, StringComparison.OrdinalIgnoreCase))
                                        {
                                            bHandleConflict = false;
                                        }

                                        // Captured before any move. Once the existing target has
                                        // been renamed aside it no longer exists, and this flag
                                        // decides below whether the database rename still has to
                                        // run.
                                        bool bTargetExisted = fiLocalMappedPath.Exists;
                                        if (fiLocalMappedPath.Exists)
                                        {
                                            // If its a case change in same folder do file rename (i.e. name of file is changed to different case) and get out
                                            string sConflictFile = string.Empty;
                                            // Case-only rename: the target appears to exist
                                            // because names compare without case. The file
                                            // therefore goes through a conflict name to its new
                                            // spelling, and a content change is still queued.
                                            if (!bHandleConflict && sLocalFullPathByOldServerPath.GetItemName().Equals(sLocalFullPath.GetItemName(), StringComparison.OrdinalIgnoreCase))
                                            {
                                                sConflictFile = DbHandler.Instance.GetConflictFileName(sLocalFullPath);

                                                fiLocalFullPath.MoveTo(sConflictFile);

                                                FileInfo fiConflictFile = UtilsBase.GetFileInfo(sConflictFile);
                                                fiConflictFile.MoveTo(sLocalFullPath);

                                                Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                                    string.Format("Folder case change action  - ServerItemID:{0}, Current Server Path:{1}, Name:{2}, ParentFolderId:{3}, lLocalItemID:{4}, ActionCode:{5}, Checksum:{6}, LastEventDate:{7}, sLocalFullPath:{8}, sLocalMappedPath:{9}",
                                                    objServerFileItem.ItemId, sServerPath, objServerFileItem.Name, objServerFileItem.ParentFolderID, lLocalItemID, objServerFileItem.ActionCode, objServerFileItem.Checksum, objServerFileItem.LastEventDate, sLocalFullPathByOldServerPath, sLocalFullPath));

                                                // File is renamed with new name and now we can skip this event
                                                CheckAndAddToDownloadQueue(objServerFileItem, lLocalItemID, sOldChecksum, lOldFileSize, sLocalFullPath);
                                                break;
                                            }

                                            // Do not over write the future version
                                            // Future version due to an operation of rename and move might take place first and move might happen thereafter
                                            DateTime dtFolderCreationDate = fiLocalFullPath.CreationTimeUtc;
                                            Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, "Move - Rename conflict handling  - dtFolderCreationDate:" + dtFolderCreationDate.ToString() +
                                                ", ServerEventDate:" + objServerFileItem.LastEventDate.ToString());
                                            // Only for renames: if the file being renamed was
                                            // created after the server event (with the offset
                                            // added), it is treated as the newer version and left
                                            // alone.
                                            if (!bHandleConflict && dtFolderCreationDate.AddMilliseconds(mdboffsetDateField) > objServerFileItem.LastEventDate)
                                            {
                                                Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                                    string.Format("Latest version of file is already exists on local  - ServerItemID:{0}, Current Server Path:{1}, Name:{2}, ParentFolderId:{3}, lLocalItemID:{4}, ActionCode:{5}, Checksum:{6}, LastEventDate:{7}, sLocalFullPath:{8}, sLocalMappedPath:{9}",
                                                    objServerFileItem.ItemId, sServerPath, objServerFileItem.Name, objServerFileItem.ParentFolderID, lLocalItemID, objServerFileItem.ActionCode, objServerFileItem.Checksum, objServerFileItem.LastEventDate, sLocalFullPathByOldServerPath, sLocalFullPath));
                                                break;
                                            }

                                            // A different file already sits at the target. It gets
                                            // a name from GetConflictFileName, and the moving file
                                            // takes its place.
                                            sConflictFile = DbHandler.Instance.GetConflictFileName(sLocalFullPath);

                                            // Here the database paths are renamed before the disk
                                            // moves. The rename after the move is skipped for this
                                            // case through bTargetExisted, so the database rename
                                            // runs once either way.
                                            DbHandler.Instance.RenameLocalFilePath(sLocalFullPathByOldServerPath, sLocalFullPath, lLocalItemID);
                                            // Override the existing folder with new version version
                                            fiLocalMappedPath.MoveTo(sConflictFile);

                                            // Notify icon balloon so that user know the circumstance where he may loss his data
                                            NotifyIcon.Instance.ShowBalloonTip(string.Format(Application.Current.FindResource("ItemConflictMsg").ToString(), sLocalFullPath.GetItemName(), sConflictFile.GetItemName()), NotifyIcon.BalloonIcon.Info, null,
                                                true, MethodBase.GetCurrentMethod().Name);

                                            Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, "Renamed existing local file from " + sLocalFullPath + "   to " + sConflictFile);
                                        }

                                        // The actual move or rename of the file, after any clash
                                        // at the target has been cleared.
                                        fiLocalFullPath.MoveTo(sLocalFullPath);
                                        if (!bTargetExisted)
                                        {
                                            DbHandler.Instance.RenameLocalFilePath(sLocalFullPathByOldServerPath, sLocalFullPath, lLocalItemID);
                                        }

                                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                                            string.Format("File is renamed/moved action  - ServerItemID:{0}, Current Server Path:{1}, Name:{2}, ParentFolderId:{3}, lLocalItemID:{4}, ActionCode:{5}, Checksum:{6}, LastEventDate:{7}, sLocalFullPath:{8}, sLocalMappedPath:{9}",
                                            objServerFileItem.ItemId, sServerPath, objServerFileItem.Name, objServerFileItem.ParentFolderID, lLocalItemID, objServerFileItem.ActionCode, objServerFileItem.Checksum, objServerFileItem.LastEventDate, sLocalFullPathByOldServerPath, sLocalFullPath));

                                        // File is renamed/moved with new name/path
                                        CheckAndAddToDownloadQueue(objServerFileItem, lLocalItemID, sOldChecksum, lOldFileSize, sLocalFullPath);
                                    }
                                }
                            }
                            else
                            {
                                // check if file is exists and already downloaded
                                // if it is exists locally and download event could happened because client Maximum Event Id was messed up
                                // do not download file again and again in such situation
                                if (fiLocalFullPath.Exists)
                                {
                                    // Current and target paths match, so the file is either new or
                                    // already in place.
                                    string sChecksum = string.Empty;
                                    long lSize = 0;

                                    // file could be already exists locally but not part of sync folder so download event should come
                                    // in that case we don't have record for file in Server File Item table so lLocalItemID is 0 and we just have to rely on 
                                    // path based comparison
                                    if (lLocalItemID == 0)
                                    {
                                        // No server record links a local item, so the local item
                                        // is found by path and then compared by checksum and size.
                                        lLocalItemID = DbHandler.Instance.GetLocalItemIdForFile(sLocalFullPath);
                                    }
                                    if (lLocalItemID != 0)
                                    {
                                        DbHandler.FileItemDetail objLocalFileItemDetail = DbHandler.Instance.GetLocalFileItemDetails(lLocalItemID);
                                        if (objLocalFileItemDetail != null)
                                        {
                                            sChecksum = DbHandlerBase.EvalNull(objLocalFileItemDetail.CheckSum);
                                            lSize = DbHandlerBase.EvalLong(objLocalFileItemDetail.Size);
                                        }
                                    }

                                    // A matching non-empty checksum and an equal size mean the
                                    // file is already present, so nothing is queued.
                                    if (sChecksum != string.Empty && objServerFileItem.Checksum != string.Empty && sChecksum.Equals(objServerFileItem.Checksum)
                                                && lSize == objServerFileItem.Size)
                                    {
                                        return true;
                                    }

                                    // A local file created after the server event (with the offset
                                    // added) is moved to a conflict name so the download does not
                                    // replace it. An older file is left in place and the download
                                    // is queued as usual.
                                    DateTime dtFileCreationDate = fiLocalFullPath.CreationTimeUtc;
                                    // if the local one is future version then rename it and download it from cloud
                                    if (dtFileCreationDate.AddMilliseconds(mdboffsetDateField) > objServerFileItem.LastEventDate)
                                    {
                                        RenameLocalItem(sLocalFullPath, lLocalItemID);
                                    }
                                }

                                // Queued even after a conflict rename. CheckAndAddToDownloadQueue
                                // makes the final choice between skipping and queuing.
                                CheckAndAddToDownloadQueue(objServerFileItem, lLocalItemID, sOldChecksum, lOldFileSize, sLocalFullPath);

                            }
                        }

                        break;

                    case (int)Utils.ActionCode.Deleted:
                        // Checks the current location, which can differ from the server path when
                        // the file was moved locally.
                        if (fiLocalFullPath.Exists)
                        {
                            // do not over write the future version
                            // future version due to an operation of rename and move might take place first and move might happen thereafter
                            if (fiLocalFullPath.LastWriteTimeUtc.AddMilliseconds(mdboffsetDateField) > objServerFileItem.LastEventDate)
                            {
                                // A file written after the delete event (with the offset added) is
                                // kept on disk, but its server record is still removed.
                                DbHandler.Instance.DeleteServerFileItem(objServerFileItem.ItemId);
                                break;
                            }

                            // Deleting a read-only file throws, so the attribute is cleared first.
                            Utils.RemoveReadOnlyFileAttribute(sLocalFullPathByOldServerPath);
                            fiLocalFullPath.Delete();
                        }
                        // Runs whether or not a local file existed.
                        DbHandler.Instance.DeleteServerFileItem(objServerFileItem.ItemId);

                        Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                            string.Format("File deleted action  - ServerItemID:{0}, Current Server Path:{1}, Name:{2}, ParentFolderId:{3}, lLocalItemID:{4}, ActionCode:{5}, Checksum:{6}, LastEventDate:{7}, sLocalFullPath:{8}, sLocalMappedPath:{9}",
                            objServerFileItem.ItemId, sServerPath, objServerFileItem.Name, objServerFileItem.ParentFolderID, lLocalItemID, objServerFileItem.ActionCode, objServerFileItem.Checksum, objServerFileItem.LastEventDate, sLocalFullPathByOldServerPath, sLocalFullPath));

                        break;
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // Same application-root check as the folder handler: a missing root stops the
                // list.
                if (string.IsNullOrEmpty(UtilsBase.msApplicationRootPath) || !Directory.Exists(UtilsBase.msApplicationRootPath))
                {
                    Logger.Log(LoggingLevel.FATAL, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00021, UtilsBase.msApplicationRootPath));
                    return false;
                }

                if (!(ex is PathTooLongException))
                {
                    Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, sServerPath), ex);
                }

                // Same reprocess choice as the folder handler.
                Utils.ReprocessOption iReProcessOption = Utils.ReprocessOption.Yes;
                string sExceptionMessage = ex.Message;

                if (ex is PathTooLongException)
                {
                    sExceptionMessage = string.Format(Utils.Instance.ShowError("es019", true), sServerPath.GetItemName());
                    iReProcessOption = Utils.ReprocessOption.No;
                }
                else if (ex is IOException)
                {
                    // The IO message names the file by its server path.
                    sExceptionMessage = string.Format(Utils.Instance.ShowError("es018", true), objServerFileItem.Path.GetItemName());
                    iReProcessOption = Utils.ReprocessOption.Auto;
                }

                DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFile, objServerFileItem.ItemId,
                    sExceptionMessage, iReProcessOption, true);
            }

            // Returns true so the remaining files are still processed.
            return true;
        }

        /// <summary>
        /// Returns true when any segment, split on either slash, contains .. and is made only of
        /// dots and spaces. Example: A\..\B has the segment .., which trims to empty, so the result
        /// is true. A\b..c\d keeps b..c after trimming, so the result is false. A single . segment
        /// has no .. and is allowed.
        /// </summary>
        private static bool HasParentPathSegment(string sPath)
        {
            // Null or empty paths have no segments to reject.
            if (string.IsNullOrEmpty(sPath))
                return false;

            return sPath.Split('\\', '/').Any(s => s.Contains("..") && s.TrimEnd(' ', '.').Length == 0);
        }

        /// <summary>
        /// Removes the local copy of a folder that the server reports as no longer synced, found
        /// through the item's stored local id. Errors are logged and recorded with reprocess Yes,
        /// and the result is true in every case.
        /// </summary>
        private static bool ProcessFolderNotSyncItem(ChangeItem objServerFolderItem)
        {
            string sLocalFullPath = string.Empty;
            string sOldServerPath = string.Empty;
            long lLocalItemID = 0;
            long lLastModified = 0;
            try
            {
                // Only positive item ids are looked up.
                if (objServerFolderItem.ItemId > 0)
                {
                    DbHandler.Instance.GetServerFolderItemDetails(objServerFolderItem.ItemId, ref lLocalItemID, ref sOldServerPath);
                    // An empty old server path is passed, so the location comes from the local id
                    // recorded for the item.
                    sLocalFullPath = GetLocalMappedPath(Utils.FileSystemObjectType.Directory, lLocalItemID, string.Empty, ref lLastModified);

                    Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                        string.Format("ServerItemID:{0} ,Current Server Path:{1} ,lLocalItemID:{2}    ,sOldServerPath:{3} ,sLocalFullPath:{4},ActionCode:{5}",
                            objServerFolderItem.ItemId, objServerFolderItem.Path, lLocalItemID, sOldServerPath, sLocalFullPath, objServerFolderItem.ActionCode));

                    DirectoryInfo diLocalFullPath = new DirectoryInfo(sLocalFullPath);
                    if (diLocalFullPath.Exists)
                    {
                        // Database entries under the folder are cleared before the recursive
                        // delete.
                        DbHandler.Instance.ClearAllLocalItemDataForSyncFolder(sLocalFullPath);
                        diLocalFullPath.Delete(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Records the failure with reprocess Yes and the last argument false, the same as
                // the folder handler's in-method exception records.
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, objServerFolderItem.Path), ex);
                DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFolder, objServerFolderItem.ItemId,
                                                ex.Message, Utils.ReprocessOption.Yes, false);
            }

            return true;
        }

        /// <summary>
        /// Deletes the local copy of a file that moved out of every sync folder, then removes its
        /// server record and, when a local id exists, its local record. Failures are logged and
        /// recorded for reprocessing, and the result is always true.
        /// </summary>
        private static bool ProcessFileNotInSyncItem(ChangeFileItem objServerFileItem, long lLocalItemID)
        {
            string sLocalFullPath = string.Empty;
            long lLastModified = 0;
            try
            {
                if (objServerFileItem.ItemId > 0)
                {
                    // Resolved from the local id only. An empty result skips the disk delete, but
                    // both records are still removed.
                    sLocalFullPath = GetLocalMappedPath(Utils.FileSystemObjectType.File, lLocalItemID, string.Empty, ref lLastModified);
                    if (!string.IsNullOrEmpty(sLocalFullPath))
                    {
                        FileInfo fiLocalFullPath = UtilsBase.GetFileInfo(sLocalFullPath);
                        if (fiLocalFullPath.Exists)
                        {
                            // Cleared so that Delete does not fail on a read-only file.
                            Utils.RemoveReadOnlyFileAttribute(sLocalFullPath);
                            fiLocalFullPath.Delete();
                        }
                    }
                    // Runs even when no local file was found.
                    DbHandler.Instance.DeleteServerFileItem(objServerFileItem.ItemId);
                    if (lLocalItemID > 0)
                    {
                        DbHandler.Instance.DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.File, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, objServerFileItem.Path), ex);
                DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFile, objServerFileItem.ItemId,
                    ex.Message, Utils.ReprocessOption.Yes, false);
            }
        
            return true;
        }
        
        /// <summary>
        /// Resolves where an item currently is on disk. With a local id, the database path is used:
        /// it is relative, so the application root is prefixed, and folders get a trailing
        /// backslash. Without an id, or when the database has no path, the server path is mapped
        /// through the deepest matching sync folder. lLastEventDate is set only by the database
        /// lookup. Returns empty when neither step gives a path.
        /// </summary>
        public static string GetLocalMappedPath(Utils.FileSystemObjectType objItemType, long lLocalItemID, string sOldServerPath, ref long lLastEventDate)
        {
            string sLocalFullPath = string.Empty;
            // Only a non-zero id is looked up in the database.
            if (lLocalItemID != 0)
            {
                sLocalFullPath = DbHandler.Instance.GetLocalItemFullPathDate(objItemType, lLocalItemID, ref lLastEventDate);
            }

            if (string.IsNullOrEmpty(sLocalFullPath))
            {
                // Same longest-prefix choice of sync folder as in the item handlers.
                SyncFolder syncFolder = (from syncFolder1 in Utils.Instance.UserSyncFolderList.PathList.Cast<SyncFolder>()
                                         where sOldServerPath.StartsWith(syncFolder1.ServerPath, StringComparison.OrdinalIgnoreCase)
                                         orderby syncFolder1.ServerPath descending select syncFolder1).FirstOrDefault();

                // No sync folder matches, so the result stays empty.
                if (syncFolder != null)
                {
                    sLocalFullPath = Utils.GetLocalPhysicalPath(sOldServerPath, syncFolder.ServerPath, syncFolder.LocalPath + syncFolder.LocalPhysicalPath + @"\");
                }
            }
            else
            {
                if (objItemType == Utils.FileSystemObjectType.Directory)
                    sLocalFullPath += @"\";

                // Example: a stored folder path Work\Docs becomes the root plus Work\Docs\, while
                // a stored file path gets no trailing backslash.
                sLocalFullPath = UtilsBase.msApplicationRootPath + sLocalFullPath;
            }

            return sLocalFullPath;
        }

        /// <summary>
        /// Maps a server path to a local path by walking up its parents until one has a folder
        /// record with a local path. It then appends the part of sOrigServerPath that follows that
        /// record's stored server path. Each recursion goes up one level. When no parent is left,
        /// the walk ends with an empty result, which callers treat as keeping their first guess.
        /// </summary>
        public static string GetLocalMappedFullPath(string sServerPath, string sOrigServerPath, SyncFolder syncFolder)
        {
            string sLocalFullPath = string.Empty;

            // An empty server path returns empty at once.
            if (string.IsNullOrEmpty(sServerPath))
                return sLocalFullPath;
            
            string sParentServerFolder = string.Empty;
            long lLocalItemID = 0;
            string sOldServerPath = string.Empty;

            sParentServerFolder = sServerPath.GetParentFolderPath();
            // Reaching the top without finding a known ancestor ends the walk with an empty
            // result.
            if (string.IsNullOrEmpty(sParentServerFolder))
                return sLocalFullPath;

            // Looks up the folder record by server path rather than by id, returning its local id
            // and stored server path.
            DbHandler.Instance.GetServerFolderItemDetailsByPath(sParentServerFolder, ref lLocalItemID, ref sOldServerPath);
            string sLocalFullPathByLocalItemID = string.Empty;            
            if (lLocalItemID != 0)
            {
                sLocalFullPathByLocalItemID = DbHandler.Instance.GetLocalItemFullPath(Utils.FileSystemObjectType.Directory, lLocalItemID);
                
                if (!string.IsNullOrEmpty(sLocalFullPathByLocalItemID))
                {
                    // Example: sOrigServerPath A\B\c.txt, and the nearest known parent is stored
                    // as A\ (length 2) with local path X. The result is the root plus X\ plus
                    // B\c.txt.
                    sLocalFullPath = UtilsBase.msApplicationRootPath + sLocalFullPathByLocalItemID + @"\" +
                        sOrigServerPath.Substring(sOldServerPath.Length);
                }
                else
                {
                    // The parent is recorded but has no local path yet, so the walk tries that
                    // parent's parent.
                    sLocalFullPath = GetLocalMappedFullPath(sParentServerFolder, sOrigServerPath, syncFolder);
                }
            }
            else
            {                
                // No record for this parent, so the walk keeps going up.
                sLocalFullPath = GetLocalMappedFullPath(sParentServerFolder, sOrigServerPath, syncFolder);                
            }
            
            return sLocalFullPath;

        }

        /// <summary>
        /// Makes sure each sync folder's local root exists. A root created here also gets a server
        /// full-sync request for its folder id, since the new folder is empty; roots that already
        /// existed get none. A creation failure shows a balloon and moves on to the next folder.
        /// </summary>
        protected internal static void CreateSyncRootFolders(List<SyncFolder> lsSyncFolder)
        {
            try
            {
                foreach (SyncFolder objSyncFolder in lsSyncFolder)
                {
                    bool bCreateInitialScan = false;
                    // Built without a trailing separator, unlike the mapping paths used by the
                    // item handlers.
                    string sLocalPath = UtilsBase.msApplicationRootPath + objSyncFolder.LocalPath + objSyncFolder.LocalPhysicalPath;
                    try
                    {
                        // Only a folder actually created here sets bCreateInitialScan.
                        if (!Directory.Exists(sLocalPath))
                        {
                            Directory.CreateDirectory(sLocalPath);
                            bCreateInitialScan = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        NotifyIcon.Instance.ShowBalloonTip(string.Format(Application.Current.FindResource("ErrorCreatingPath").ToString(),
                                        objSyncFolder.LocalPath), NotifyIcon.BalloonIcon.Error, ex, true, MethodBase.GetCurrentMethod().Name);
                    }

                    if (bCreateInitialScan)
                    {
                        // Request failures are logged, and the loop continues with the next
                        // folder.
                        RequestFullSyncResult objResult = CloudAccess.RequestFullSync(objSyncFolder.ID);
                        if (!string.IsNullOrEmpty(objResult.ErrorMessage))
                        {
                            Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, objResult.ErrorMessage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything thrown outside the per-folder try is only logged.
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Decides whether a file needs downloading and, if so, upserts it into the download queue
        /// with the server size. It skips a known item whose recorded server checksum and size are
        /// unchanged (a pure move or rename), and it skips files whose local copy already matches
        /// the server. Before queuing, a local file found only by path that still waits for upload
        /// is moved to a conflict name, so the download does not replace it.
        /// </summary>
        private static void CheckAndAddToDownloadQueue(ChangeFileItem objServerFileItem, long lLocalFileItemID, string sOldServerCheckSum, long lOldServerFileSize, string sLocalMappedPath)
        {
            // Working copy of the id, so the by-path lookup below leaves the original id intact
            // for the upload-queue test further down.
            long lTmpLocalFileItemID = lLocalFileItemID;
            string sTmpChecksum = string.Empty;
            long lTmpSize = 0;
            // Empty checksums are excluded from every match test below.
            string sServerCheckSum = DbHandlerBase.EvalNull(objServerFileItem.Checksum);
            long lServerSize = DbHandlerBase.EvalLong(objServerFileItem.Size);
            Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
                string.Format("File for Download ServerID:{0}, localFileItemID:{1}, sOldServerCheckSum:{2}, lOldServerFileSize:{3}, sLocalMappedPath:{4}",
                        objServerFileItem.ItemId, lLocalFileItemID, sOldServerCheckSum, lOldServerFileSize, sLocalMappedPath));

            
            // Check if the operation is M&R, R in which case do not check file context change and add to download event queue
            if (lLocalFileItemID > 0 && sOldServerCheckSum != string.Empty && sServerCheckSum != string.Empty && sOldServerCheckSum.Equals(sServerCheckSum) && lOldServerFileSize == lServerSize)
            {
                // Known item whose server checksum and size did not change: only its name or
                // location changed, and the calling code has already applied that.
                return;
            }
            Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name,
               string.Format("1. File for Download ServerID:{0}, localFileItemID:{1}, sOldServerCheckSum:{2}, lOldServerFileSize:{3}, sLocalMappedPath:{4}",
                       objServerFileItem.ItemId, lLocalFileItemID, sOldServerCheckSum, lOldServerFileSize, sLocalMappedPath));

            // Check if the file is already exists else if the Maximum Event ID is messed up in client, 
            // In re-download cases, file is already downloaded but the Maximum Event ID is messed up and the same download event comes again, in
            // In this case also file is already downloaded and exists and we need to skip the re-download
            if (lTmpLocalFileItemID == 0)
            {
                // Falls back to a lookup by local path when the caller had no id.
                lTmpLocalFileItemID = DbHandler.Instance.GetLocalItemIdForFile(sLocalMappedPath);
            }
            if (lTmpLocalFileItemID != 0)
            {
                DbHandler.FileItemDetail objLocalFileItemDetail = DbHandler.Instance.GetLocalFileItemDetails(lTmpLocalFileItemID);
                if (objLocalFileItemDetail != null)
                {
                    sTmpChecksum = DbHandlerBase.EvalNull(objLocalFileItemDetail.CheckSum);
                    lTmpSize = DbHandlerBase.EvalLong(objLocalFileItemDetail.Size);
                }
            }

            if (sTmpChecksum != string.Empty && sServerCheckSum != string.Empty && sTmpChecksum.Equals(sServerCheckSum)
                        && lTmpSize == lServerSize)
            {
                //file exists locally, might be sync download event got messed-up as discussed above,
                // so delete if any excetion and skip re-download
                DbHandler.Instance.DeleteFileException(Utils.ExceptionTypes.CloudToLocalFile,
                    objServerFileItem.ItemId, sLocalMappedPath);
                // The local checksum and size already match the server. Any download exception for
                // this file is deleted, and no download is queued.
                return;
            }

            
            // Applies only when the id came from the path lookup and that item is waiting in the
            // upload queue. The local file is kept under a conflict name.
            if (lLocalFileItemID == 0 && lTmpLocalFileItemID > 0 && DbHandler.Instance.IsItemExistinUploadQueue(lTmpLocalFileItemID))
            {
                RenameLocalItem(sLocalMappedPath, lTmpLocalFileItemID);
            }

            // Queued by server item id with the server size.
            DbHandler.Instance.UpsertDownloadEventQueue(objServerFileItem.ItemId, lServerSize);

            Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, string.Format("4. File for Download ServerID:{0}", objServerFileItem.ItemId));
        }

        /// <summary>
        /// Moves a local file to a name from GetConflictFileName, updates its database path and
        /// tells the user. The disk move comes first, so if it throws the database keeps the old
        /// path and no balloon is shown.
        /// </summary>
        internal static void RenameLocalItem(string sLocalMappedPath, long lLocalItemID)
        {
            string sConflictFile = DbHandler.Instance.GetConflictFileName(sLocalMappedPath);                
            FileInfo fiLocalMappedPath = UtilsBase.GetFileInfo(sLocalMappedPath);
            fiLocalMappedPath.MoveTo(sConflictFile);
            DbHandler.Instance.RenameLocalFilePath(sLocalMappedPath, sConflictFile, lLocalItemID);

            // Notify icon balloon so that user know the circumstance where he may loss his data
            NotifyIcon.Instance.ShowBalloonTip(string.Format(Application.Current.FindResource("ItemConflictMsg").ToString(), sLocalMappedPath.GetItemName(),
                                        sConflictFile.GetItemName()), NotifyIcon.BalloonIcon.Info, null, true, MethodBase.GetCurrentMethod().Name);

            Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, "Renamed existing local file from " + sLocalMappedPath + "   to " + sConflictFile);
        }
    }
}
