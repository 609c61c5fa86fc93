/*
 * Gathers pending local folder and file changes from the SQLite tracking tables, converts local
 * paths to server paths, and sends them to the cloud in chunks. GetChangeSet is the entry point.
 * It opens the connection, gets a batch from GetFolderChanges or GetFileChanges, and passes it to
 * ProcessItems, which calls CloudAccess.SyncLocalItems and reacts to its error codes.
 * GetFolderChanges looks up each v_ItemPath row against ServerFolderItem; when the stored mapping
 * does not fit, the static helpers climb the parent folders to build the server path. The
 * bHasMoreChanges flag and the LocalToCloudSync last-sync dates tie each batch to the next call.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using CloudSync.CloudSync_SyncAPI;
using CloudSync.FenmeBex;
using CloudSyncBase;
#endregion

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {
        #region Public Methods
        /// <summary>
        /// To get a local to cloud folder changes
        /// </summary>
        /// <param name="dtFromDate"></param>
        /// <param name="dtToDate"></param>
        /// <param name="objFolderChanges"></param>
        /// <param name="bSyncDirectionLTOC"></param>
        /// <param name="vError"></param>
        void GetFolderChanges(long dtFromDate, long dtToDate, out List<ClientFolderItem> objFolderChanges, 
            ref bool bSyncDirectionLTOC, out string vError, ref bool bHasMoreChanges)
        {
            // Both commands and the reader are released in the finally block; the reader variable
            // is reused for each per-row lookup.
            SQLiteCommand objDBCommand = null;
            SQLiteCommand objUpdateItemDetailCommand = null;
            SQLiteDataReader dataReader = null;
            string vSQL = string.Empty;

            DataTable dtItems = null;

            // The out values are set before the try block, so every early return or abort still
            // hands back an empty list and an empty error.
            objFolderChanges = new List<ClientFolderItem>();
            vError = string.Empty;
            short nIsSynced = 0;
            try
            {
                // Cleared first, so a caller looping on this flag stops unless the chunk limit
                // further down sets it again.
                bHasMoreChanges = false;
                // Rows with IsSynced 2 or 3 are always picked up, whatever the date window.
                vSQL = "Select V.ID As ID, V.FullPath As FullPath, V.LastEventDate As LastEventDate, V.IsDeleted As IsDeleted, V.IsSynced As IsSynced " +
                        "from v_ItemPath V Where (IsSynced = 2 Or IsSynced=3)  ";
                objDBCommand = new SQLiteCommand(vSQL, mobjSqlConnection);
                // With a zero start date, only the rows marked 2 or 3 are read; otherwise unsynced
                // rows (IsSynced 0) whose LastEventDate falls in the window are added by the OR
                // clause.
                if (dtFromDate != 0)
                {
                    vSQL += " OR  ((LastEventDate Between @FromDate and @ToDate) And IsSynced = 0)  ";
                    objDBCommand.Parameters.Add("@FromDate", DbType.Int64).Value = dtFromDate;
                    objDBCommand.Parameters.Add("@ToDate", DbType.Int64).Value = dtToDate;
                }
                // Rows are replayed in event order, with OrderID breaking ties between events that
                // have the same date.
                vSQL += " Order by LastEventDate, OrderID ";
                objDBCommand.CommandText = vSQL;
                dataReader = objDBCommand.ExecuteReader();
                dtItems = new DataTable();
                // The whole result is loaded and the reader closed, because the row loop reuses
                // the same command and connection for per-row lookups.
                dtItems.Load(dataReader);
                dataReader.Close();
                int dwNoOfItems = dtItems.Rows.Count;
                // With no rows, the method returns an empty list and bHasMoreChanges stays false.
                if (dwNoOfItems == 0)
                    return;

                // The scanning notice is only raised for batches larger than Utils.miItemCount.
                if (dwNoOfItems > Utils.miItemCount)
                {
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.Directory, Application.Current.FindResource("ScanningFolders").ToString());
                }
                // Finds the ServerFolderItem row bound to this local id or to the mapped server
                // path; ordering by LocalItemID descending prefers a row that already carries a
                // local id. IFNULL turns missing values into 0 or an empty string for the
                // comparisons below.
                vSQL = "Select IFNULL(ServerItemID,0) ServerItemID, IFNULL(LocalItemID,0) LocalItemID, IFNULL(Path,'') Path from ServerFolderItem " +
                       "Where LocalItemID = @LocalItemID Or Path = @Path Order by LocalItemID Desc LIMIT 1";
                objDBCommand.CommandText = vSQL;
                objDBCommand.Parameters.Clear();

                objDBCommand.Parameters.Add("@LocalItemID", DbType.Int64);
                objDBCommand.Parameters.Add("@Path", DbType.String);

                // Used further down to bind a server folder row to the current local item id.
                objUpdateItemDetailCommand = new SQLiteCommand("Update ServerFolderItem Set LocalItemID=@LocalItemID Where ServerItemID=@ServerItemID", mobjSqlConnection);
                objUpdateItemDetailCommand.Parameters.Add("@LocalItemID", DbType.Int64);
                objUpdateItemDetailCommand.Parameters.Add("@ServerItemID", DbType.Int64);

                string vMappedServerPath = string.Empty;
                long lLocalItemID = 0;
                long lServerItemID = 0;
                long lServerItemLocalItemID = 0;
                short nAction = 0;
                string vPath = string.Empty;
                string vServerFolderLocalPath = string.Empty;
                SyncFolder objSyncFolder = null;
                bool bAction = false;
                string vLocalPath = string.Empty;
                // Holds sync-folder roots already confirmed to exist on disk, so the
                // Directory.Exists check runs once per root.
                List<string> lstLocalPathProcessed = new List<string>();

                int dwCounter = 1;
                string vProcessingMsg = Application.Current.FindResource("ProcessingFolders").ToString();
                // Cache of local folder path to server path, shared by every row of this batch and
                // filled by GetServerFolderMappingForLocalItem.
                Dictionary<string, string> dcFolderMapping = new Dictionary<string, string>();
                foreach (DataRow drRow in dtItems.Rows)
                {
                    Utils.NotifyProgress(dwCounter, dwNoOfItems, Utils.NotifyProgressCaller.LocalToCloud, Utils.FileSystemObjectType.Directory);
                    // Every Utils.miItemCount rows, a progress message with the current and total
                    // counts is sent.
                    if (dwCounter > 0 && dwCounter % Utils.miItemCount == 0)
                    {
                        Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, string.Format(vProcessingMsg, dwCounter, dwNoOfItems));
                    }
                    dwCounter++;
                    // Every per-row value is reset so nothing carries over from the previous row.
                    vPath = vServerFolderLocalPath = vLocalPath = string.Empty;
                    lLocalItemID = lServerItemID = lServerItemLocalItemID = 0;
                    nAction = 0;
                    bAction = false;
                    nIsSynced = 0;
                    vPath = drRow["FullPath"].ToString();
                    // IsDeleted must parse as a boolean string; any other text throws, goes to the
                    // catch block and ends the whole batch with an error.
                    bAction = bool.Parse(drRow["IsDeleted"].ToString());
                    lLocalItemID = long.Parse(drRow["ID"].ToString());
                    nIsSynced = short.Parse(drRow["IsSynced"].ToString());

                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format("Item picked up for processing Action:{0},   LocalItemID:{1},  Path:{2}, LastEventDate:{3}, IsSynced:{4}  for processing.", bAction, lLocalItemID, vPath, new DateTime(Convert.ToInt64(drRow["LastEventDate"].ToString())), nIsSynced));
                    // A path outside every sync folder sends nothing: deleted rows are purged and
                    // other rows are marked synced up to dtToDate.
                    objSyncFolder = GetSyncFolder(vPath);
                    if (objSyncFolder == null) //Item might have move outside sync folder
                    {
                        if (bAction)
                        {
                            DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.Directory, vPath);
                        }
                        else
                        {
                            DbHandler.Instance.UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.Directory, lLocalItemID, dtToDate, vPath);
                        }
                        continue;
                    }
                    // The local root of the sync folder is used to cut the relative part out of
                    // vPath.
                    vLocalPath = objSyncFolder.LocalPath + objSyncFolder.LocalPhysicalPath;
                    int dwCount = vLocalPath.Length;
                    // The extra 1 skips the separator after the root. For a root \A\B (length 4)
                    // and vPath \A\B\C, dwCount becomes 5 and the substring is C. When vPath is
                    // the root itself, the substring is empty.
                    dwCount = (vPath.Length == dwCount) ? dwCount : dwCount + 1;

                    vMappedServerPath = objSyncFolder.ServerPath + vPath.Substring(dwCount);
                    // A trailing backslash keeps the mapped path in the same form as the stored
                    // server paths it is compared with.
                    vMappedServerPath = vMappedServerPath.EndsWith("\\") ? vMappedServerPath : vMappedServerPath + "\\";
                    if (!lstLocalPathProcessed.Contains(vLocalPath))
                    {
                        // If the sync root is missing on disk, non-deleted rows are skipped with
                        // their status unchanged and deleted rows are purged. The root is not
                        // cached in that case, so the check repeats for later rows.
                        if (!Directory.Exists(CloudSyncBase.UtilsBase.msApplicationRootPath + vLocalPath))
                        {
                            if (!bAction)
                                continue;
                            DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.Directory, vPath);
                            continue;
                        }
                        else
                        {
                            lstLocalPathProcessed.Add(vLocalPath);
                        }
                    }
                    // The same prepared lookup runs once per row with new parameter values.
                    objDBCommand.Parameters["@LocalItemID"].Value = lLocalItemID;
                    objDBCommand.Parameters["@Path"].Value = vMappedServerPath;
                    dataReader = objDBCommand.ExecuteReader();
                    if (dataReader.Read())
                    {
                        lServerItemID = Convert.ToInt64(dataReader["ServerItemID"]);
                        lServerItemLocalItemID = Convert.ToInt64(dataReader["LocalItemID"]);
                        vServerFolderLocalPath = Convert.ToString(dataReader["Path"]);
                        dataReader.Close();
                        // The stored row was found by local id but records a different path, or
                        // was found by path under another local id.
                        if (!vMappedServerPath.Equals(vServerFolderLocalPath))
                        {
                            if (nIsSynced == 3)//Item processed before, but mapping changed, so need to recreate item
                            {
                                DeleteServerItemDetailsByServerFolderID(lServerItemID);
                                lServerItemID = 0;
                            }
                            else
                                vMappedServerPath = GetServerFolderMappingForLocalItem(vPath, vPath, string.Empty, ref dcFolderMapping);
                        }
                    }
                    else
                    {
                        dataReader.Close();
                        // A delete for a folder that never reached the server only needs the local
                        // record removed.
                        if (bAction)//Record for delete, and item not in server yet, so no need to process this change 
                        {
                            DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.Directory, vPath);
                            continue;
                        }
                        // For sync folders with SyncDirection 2, the local id is bound to an
                        // existing server folder row instead of a new server path being worked
                        // out.
                        if (objSyncFolder.SyncDirection == 2)
                        {
                            UpdateServerFolderLocaltemMapping(vPath, lLocalItemID, objSyncFolder);
                        }
                        else if (nIsSynced != 3)
                            vMappedServerPath = GetServerFolderMappingForLocalItem(vPath, vPath, string.Empty, ref dcFolderMapping);
                    }
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format("ServerItemID:{0},   ServerLocalItemID:{1},  ServerPath:{2}, LocalItemID:{3}, LocalItemPath:{4}, MappedServerPath:{5}", lServerItemID, lServerItemLocalItemID, vServerFolderLocalPath, lLocalItemID, vPath, vMappedServerPath));
                    // When the server row has no local id, or belongs to another local id and the
                    // name does not start with New Folder, it is rebound to this item.
                    if (lServerItemID > 0)  //Item already processed, so update Mapping
                    {
                        if (lServerItemLocalItemID == 0 || (lServerItemLocalItemID > 0 && lServerItemLocalItemID != lLocalItemID && !Utils.GetItemName(vPath).StartsWith("New Folder", StringComparison.OrdinalIgnoreCase)))
                        {
                            objUpdateItemDetailCommand.Parameters["@LocalItemID"].Value = lLocalItemID;
                            objUpdateItemDetailCommand.Parameters["@ServerItemID"].Value = lServerItemID;
                            objUpdateItemDetailCommand.ExecuteNonQuery();
                        }
                        else if (lServerItemID > 0 && lServerItemLocalItemID > 0 && lServerItemLocalItemID != lLocalItemID && Utils.GetItemName(vPath).StartsWith("New Folder", StringComparison.OrdinalIgnoreCase))
                        {
                            // A folder named New Folder that matches a row owned by another local
                            // id is sent as a new folder, with no server id.
                            lServerItemID = 0;
                        }
                    }

                    // A sync root itself is never sent. It is purged or marked synced, and its
                    // ServerFolderItem details are written directly.
                    if (IsSyncRootFolder(vMappedServerPath))
                    {
                        if (bAction)
                        {
                            DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.Directory, vPath);
                        }
                        else
                        {
                            DbHandler.Instance.UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.Directory, lLocalItemID, dtToDate, vPath);
                        }
                        UpsertServerFolderItemDetails(objSyncFolder.ID, objSyncFolder.ServerPath, lLocalItemID, "L");
                    }
                    else if (objSyncFolder.SyncDirection == 2)
                    {
                        if (bAction)
                        {
                            DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.Directory, vPath);
                        }
                        else
                        {
                            DbHandler.Instance.UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.Directory, lLocalItemID, dtToDate, vPath);
                        }
                        bSyncDirectionLTOC = true;
                        continue;
                    }
                    else
                    {
                        if (bAction)
                        {
                            // Such a row is skipped with its sync status left as it is.
                            if (objSyncFolder.SyncDirection == 1 && objSyncFolder.DisableDelete == 1) //sync direction is cloud to local and disable Delete then no need to delete
                            {
                                continue;
                            }
                            nAction = (short)eItemAction.Delete;
                        }
                        else
                        {
                            // An unchanged mapping with status other than 2 means there is nothing
                            // to send, so the row is just marked synced.
                            if (vMappedServerPath == vServerFolderLocalPath && nIsSynced != 2) //no changes to process. so skip this folder
                            {
                                DbHandler.Instance.UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.Directory, lLocalItemID, dtToDate, vPath);
                                continue;
                            }
                            nAction = (short)eItemAction.AddFolder;
                            // An add is only sent for a folder that still exists on disk;
                            // otherwise the row is skipped unchanged.
                            if (!Directory.Exists(CloudSyncBase.UtilsBase.msApplicationRootPath + vPath))
                                continue;

                        }
                        Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format("Action:{0},   LocalItemID:{1},  ServerItemID:{2}, Path:{3}, LastEventDate:{4}  for processing.", nAction, lLocalItemID, lServerItemID, vMappedServerPath, new DateTime(Convert.ToInt64(drRow["LastEventDate"].ToString()))));
                        // LastEventDate is stored as ticks and rebuilt into a DateTime here.
                        objFolderChanges.Add(new ClientFolderItem
                        {
                            Action = nAction,
                            LocalItemID = lLocalItemID,
                            ServerItemID = lServerItemID,
                            Path = vMappedServerPath,
                            LastEventDate = new DateTime(Convert.ToInt64(drRow["LastEventDate"].ToString()))
                        });
                        // The batch stops at miLocalToCloudChunkSize changes. With 10 rows and a
                        // chunk size of 5, a fifth change on row 5 leaves the counter at 6; since
                        // 6 < 10, bHasMoreChanges is set and the method returns.
                        if (objFolderChanges.Count == miLocalToCloudChunkSize && dwCounter < dtItems.Rows.Count)
                        {
                            bHasMoreChanges = true;
                            return;
                        }
                    }
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                // A thread abort is absorbed by the catch above without setting vError. Any other
                // failure returns its message in vError and logs the SQL and parameter values.
                vError = ex.Message;
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL:" + vSQL + ",Parameters:" + GetCommandParameteresValues(ref objDBCommand), ex);
            }
            finally
            {
                // The cleanup runs on every exit path, including the early returns inside the
                // loop.
                dtItems = null;
                if (dataReader != null)
                {
                    dataReader.Close();
                    dataReader = null;
                }
                objDBCommand?.Dispose();
                objUpdateItemDetailCommand?.Dispose();
            }
            return;
        }
        /// <summary>
        /// Builds a server path for a local folder by climbing its parents until one has a known
        /// server mapping. The names passed along the way are kept as a prefix, and results are
        /// cached in dcFolderMapping. For \Docs\A\B, where \Docs\A maps to \Srv\A\, the result is
        /// \Srv\A\B\. Returns an empty string for an empty path.
        /// </summary>
        public static string GetServerFolderMappingForLocalItem(string sLocalPath, string sOrigLocalPath, string sPrefixPath, ref Dictionary<string, string> dcFolderMapping)
        {
            string vMappedServerPath = string.Empty;
            string vServerFolderPath = string.Empty;

            if (string.IsNullOrEmpty(sLocalPath))
            {
                return vMappedServerPath;
            }
            // The prefix grows by one folder name per level: B\ first, then A\B\ on the next
            // recursive call.
            if (string.IsNullOrEmpty(sPrefixPath))
            {
                sPrefixPath = Utils.GetItemName(sLocalPath) + "\\";
            }
            else
            {
                sPrefixPath = Utils.GetItemName(sLocalPath) + "\\" + sPrefixPath;
            }
            vServerFolderPath = Utils.GetParentFolderPath(sLocalPath);
            // Past the top folder with no mapped parent, the prefix is rooted at a single
            // backslash, so \Docs\A\B yields \Docs\A\B\.
            if (string.IsNullOrEmpty(vServerFolderPath))
            {
                return "\\" + sPrefixPath;
            }
            // Drops the last character of the parent path returned by Utils.GetParentFolderPath,
            // so it fits the cache keys and the folder lookup.
            vServerFolderPath = vServerFolderPath.Substring(0, vServerFolderPath.Length - 1);
            // The cache check ignores case, so paths that differ only in letter case share one
            // entry.
            if (dcFolderMapping.Keys.Contains(vServerFolderPath, StringComparer.OrdinalIgnoreCase))
            {
                vMappedServerPath = dcFolderMapping.First(kv => string.Equals(kv.Key, vServerFolderPath, StringComparison.OrdinalIgnoreCase)).Value + sPrefixPath;
            }
            else
            {
                // A parent without a cache entry is looked up in the database by its full path
                // under the application root.
                long lLocalItemID = Instance.GetLocalItemIdForFolder(CloudSyncBase.UtilsBase.msApplicationRootPath + vServerFolderPath);
                if (lLocalItemID != 0)
                {
                    string vMappingPath = Instance.GetServerFolderItemPathByLocalItemID(lLocalItemID);
                    if (!dcFolderMapping.Keys.Contains(vServerFolderPath, StringComparer.OrdinalIgnoreCase))
                    {
                        dcFolderMapping.Add(vServerFolderPath, vMappingPath);
                    }
                    vMappedServerPath = vMappingPath + sPrefixPath;
                }
                else
                {
                    // No local id for the parent, so the search moves one level up and carries the
                    // longer prefix.
                    vMappedServerPath = GetServerFolderMappingForLocalItem(vServerFolderPath, sOrigLocalPath, sPrefixPath, ref dcFolderMapping);
                }
            }
            // The result is cached under the original path. The deepest recursive call adds it
            // first, and later adds of the same key are skipped.
            if (!dcFolderMapping.Keys.Contains(sOrigLocalPath, StringComparer.OrdinalIgnoreCase))
            {
                dcFolderMapping.Add(sOrigLocalPath, vMappedServerPath);
            }
            return vMappedServerPath;
        }
        /// <summary>
        /// Walks up the parent chain (GetMappedServerPathFromAncestors) until a parent with a
        /// local id is found, and maps lLocalItemID to that parent's server path plus the names
        /// below it.
        /// </summary>
        public static bool UpdateServerFolderLocaltemMapping(string sLocalPath, long lLocalItemID, SyncFolder syncFolder)
        {
            string vMappedServerPath = string.Empty;
            if (string.IsNullOrEmpty(sLocalPath))
            {
                return false;
            }
            string vLocalPath = string.Empty;
            long ServerFolderLocalItemID = 0;
            // The parent path is placed under the application root and its last character dropped
            // before the folder id is looked up.
            vLocalPath = CloudSyncBase.UtilsBase.msApplicationRootPath + Utils.GetParentFolderPath(sLocalPath);
            string vDirectoryName = vLocalPath.Substring(0, vLocalPath.Length - 1);
            ServerFolderLocalItemID = Instance.GetLocalItemIdForFolder(vDirectoryName);
            if (ServerFolderLocalItemID != 0)
            {
                vMappedServerPath = Instance.GetServerFolderItemPathByLocalItemID(ServerFolderLocalItemID) + Utils.GetItemName(sLocalPath) + "\\";
            }
            else
            {
                vMappedServerPath = GetMappedServerPathFromAncestors(sLocalPath, string.Empty);
            }
            // If no mapped ancestor exists, nothing is updated, but the method still returns true.
            if (!string.IsNullOrEmpty(vMappedServerPath))
            {
                Instance.UpdateServerFolderLocalItemIDByPath(vMappedServerPath, lLocalItemID);
            }
            return true;
        }
        /// <summary>
        /// Recursive helper for UpdateServerFolderLocaltemMapping. Unlike
        /// GetServerFolderMappingForLocalItem, it returns an empty string when no ancestor has a
        /// local id, and it neither reads nor writes a cache.
        /// </summary>
        private static string GetMappedServerPathFromAncestors(string sLocalPath, string sSuffixPath)
        {
            if (string.IsNullOrEmpty(sLocalPath))
                return string.Empty;
            string vParentPath = Utils.GetParentFolderPath(sLocalPath);
            if (string.IsNullOrEmpty(vParentPath))
                return string.Empty;
            vParentPath = vParentPath.Substring(0, vParentPath.Length - 1);
            // The suffix collects names from the item up to the current level, in path order.
            sSuffixPath = Utils.GetItemName(sLocalPath) + "\\" + sSuffixPath;
            long lParentItemID = Instance.GetLocalItemIdForFolder(CloudSyncBase.UtilsBase.msApplicationRootPath + vParentPath);
            if (lParentItemID != 0)
                return Instance.GetServerFolderItemPathByLocalItemID(lParentItemID) + sSuffixPath;
            return GetMappedServerPathFromAncestors(vParentPath, sSuffixPath);
        }
        /// <summary>
        /// Sends one batch of local folder or file changes and moves the matching last-sync date
        /// forward when the work is complete. Returns null when the connection fails, nothing was
        /// sent, the list step failed or sync is paused; bHasMoreChanges tells the caller whether
        /// to call again.
        /// </summary>
        public SyncLocalItemResult GetChangeSet(long dtFromDate, long dtToDate, out List<UploadQueue> lstUploadEventQueue, out string vError, Utils.FileSystemObjectType objChangeType, ref bool bHasMoreChanges)
        {
            SyncLocalItemResult objLocalItemResult = null;
            vError = string.Empty;
            lstUploadEventQueue = new List<UploadQueue>();
            bool bSyncDirectionLTOC = false;
            try
            {
                // Every query below depends on the connection opened here.
                if (!SetDBConnection())
                {
                    return objLocalItemResult;
                }

                // A pending header change is processed first. Its error is only logged, and the
                // change set still goes ahead.
                if (DbHandlerBase.EvalInt(Instance.GetPreferenceValue("SYNC_HEADER_CHANGED")) == 1)
                {
                    ProcessHeaderChangeResult objHeaderChange = CloudAccess.ProcessHeaderChange();
                    if (!string.IsNullOrEmpty(objHeaderChange.ErrorMessage))
                    {
                        Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00051, objHeaderChange.ErrorMessage));
                    }
                }

                if (objChangeType == Utils.FileSystemObjectType.Directory)
                {
                    List<ClientFolderItem> lstFolderChanges = null;
                    GetFolderChanges(dtFromDate, dtToDate, out lstFolderChanges, ref bSyncDirectionLTOC, out vError, ref bHasMoreChanges);
                    // A failure while building the list stops paging and returns null, leaving the
                    // watermark unchanged.
                    if (!string.IsNullOrEmpty(vError))
                    {
                        bHasMoreChanges = false;
                        return objLocalItemResult;
                    }
                    long dwItemsCount = lstFolderChanges.Count;
                    if (dwItemsCount > 0)
                    {
                        // When paused, the prepared batch is dropped without being sent, and
                        // bHasMoreChanges keeps the value GetFolderChanges set.
                        if (Utils.Instance.SyncPaused)
                        {
                            return objLocalItemResult;
                        }
                        Logger.Log(LoggingLevel.Normal, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00098, dwItemsCount));
                        Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.Directory, Application.Current.FindResource("ScanningFolders").ToString());
                        // A server error clears bHasMoreChanges, so the caller stops asking for
                        // further chunks.
                        objLocalItemResult = ProcessItems(lstFolderChanges, null);
                        if (!string.IsNullOrEmpty(objLocalItemResult.ErrorMessage))
                        {
                            bHasMoreChanges = false;
                            return objLocalItemResult;
                        }
                        // The folder watermark only moves after the last chunk, and only if the
                        // server returned one status per item sent.
                        if (!bHasMoreChanges && dwItemsCount == objLocalItemResult.FolderStatusList.Length)
                        {
                            LocalToCloudSync.LastFolderSyncDate = dtToDate;
                        }
                    }
                    else
                    {
                        // With nothing to send, the watermark moves only after a full scan (zero
                        // start date) or when a SyncDirection 2 folder was settled.
                        Utils.mdtLastSyncDate = DateTime.Now;
                        if (bSyncDirectionLTOC || dtFromDate == 0)
                        {
                            LocalToCloudSync.LastFolderSyncDate = dtToDate;
                        }
                    }
                }
                else if (objChangeType == Utils.FileSystemObjectType.File)
                {
                    List<ClientFileItem> lstFileChanges = null;
                    // Unlike the folder branch, the file branch also returns an upload event queue
                    // to the caller.
                    GetFileChanges(dtFromDate, dtToDate, out lstFileChanges, out bSyncDirectionLTOC, out lstUploadEventQueue, out vError, ref bHasMoreChanges);
                    if (!string.IsNullOrEmpty(vError))
                    {
                        bHasMoreChanges = false;
                        return objLocalItemResult;
                    }
                    long dwItemsCount = lstFileChanges.Count;
                    if (dwItemsCount > 0)
                    {
                        if (Utils.Instance.SyncPaused) {
                            return objLocalItemResult;
                        }
                        Logger.Log(LoggingLevel.Normal, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00098, dwItemsCount));
                        Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, Application.Current.FindResource("ScanningFiles").ToString());
                        objLocalItemResult = ProcessItems(null, lstFileChanges);
                        if (!string.IsNullOrEmpty(objLocalItemResult.ErrorMessage))
                        {
                            bHasMoreChanges = false;
                            return objLocalItemResult;
                        }
                        if (!bHasMoreChanges && dwItemsCount == objLocalItemResult.FileStatusList.Length)
                        {
                            LocalToCloudSync.LastFileSyncDate = dtToDate;
                        }
                    }
                    else if (bSyncDirectionLTOC || dtFromDate == 0 || lstUploadEventQueue.Count > 0)
                    {
                        // Files follow the same rule as folders, with one extra case: the
                        // watermark also moves when upload events were queued.
                        LocalToCloudSync.LastFileSyncDate = dtToDate;
                    }
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                // Unexpected failures are logged, and the result built so far (possibly null) is
                // returned.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
            return objLocalItemResult;
        }
        /// <summary>
        /// Sends folder or file changes through CloudAccess.SyncLocalItems and returns its result
        /// unchanged on every path. Only the handling of an error message differs: it may be
        /// ignored, shown to the user, followed by a log-off, or logged.
        /// </summary>
        private SyncLocalItemResult ProcessItems(List<ClientFolderItem> objFolderChanges, List<ClientFileItem> objFileChanges)
        {
            SyncLocalItemResult objLocalItemResult = CloudAccess.SyncLocalItems(objFolderChanges, objFileChanges);
            if (!string.IsNullOrEmpty(objLocalItemResult.ErrorMessage))
            {
                // Connectivity errors are returned without a balloon or log entry.
                if (Utils.IsInternetDownError(objLocalItemResult.ErrorMessage))
                {
                    return objLocalItemResult;
                }
                // This error code shows an error balloon and then logs the user off.
                if (objLocalItemResult.ErrorMessage.StartsWith("e1318"))
                {
                    NotifyIcon.Instance.ShowBalloonTip(Utils.Instance.ShowError(objLocalItemResult.ErrorMessage, false), NotifyIcon.BalloonIcon.Error, null, true, MethodBase.GetCurrentMethod().Name);
                    Utils.LogOff(objLocalItemResult.ErrorMessage);
                    return objLocalItemResult;
                }
                // These two codes show an error balloon but keep the session.
                if (objLocalItemResult.ErrorMessage.StartsWith("e1321") || objLocalItemResult.ErrorMessage.StartsWith("e1349"))
                {
                    NotifyIcon.Instance.ShowBalloonTip(Utils.Instance.ShowError(objLocalItemResult.ErrorMessage, false), NotifyIcon.BalloonIcon.Error, null, true, MethodBase.GetCurrentMethod().Name);
                    return objLocalItemResult;
                }
                // Any other error is only written to the log.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00052, objLocalItemResult.ErrorMessage));
            }
            return objLocalItemResult;
        }
        #endregion
    }
}
