/*
 * Collects local file changes for the local-to-cloud direction and turns them into two outputs: a
 * list of ClientFileItem records for the server and a list of files whose content must be
 * uploaded. GetFileChanges reads pending LocalFileItem rows and resolves each one against
 * ServerFolderItem and ServerFileItem. It then sorts each row into purge, skip, mark-synced,
 * upload or server change, and returns early once a chunk is full. The UploadQueue list it
 * produces goes to UpsertUploadEventQueue, which checks each file on disk, inserts or resets its
 * UploadEventQueue row and starts the upload and download processes. Both methods share the
 * partial class's connection mobjSqlConnection and its helpers for sync status and local deletes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using CloudSync.CloudSync_SyncAPI;
using CloudSyncBase;

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {
        #region Get Local Changes

        /// <summary>
        /// Scans local file rows and fills the three out lists. bHasMoreChanges is set true only
        /// when the ClientFileItem list reaches miLocalToCloudChunkSize before the table runs out,
        /// which tells the caller to call again. On any exception vError holds the message, and the
        /// lists keep whatever was added before the failure.
        /// </summary>
        private void GetFileChanges(long dtFromDate, long dtToDate, out List<ClientFileItem> objFileChanges, out bool bSyncDirectionLTOC, out List<UploadQueue> lstUploadQueue, out string vError, ref bool bHasMoreChanges)
        {
            SQLiteCommand objSelCmd = null;
            SQLiteCommand objSelParentCmd = null;
            SQLiteCommand objUpdCmd = null;
            SQLiteDataReader reader = null;
            string sSql = string.Empty;
            DataTable objFileChangesTable = null;
            string sPath = string.Empty;
            string sLocalPath = string.Empty;
            long lLocalItemID = 0;
            long lLocalParentItemID = 0;
            long lLocalFileSize = 0;
            long lTempFileItemID = 0;
            long lServerItemID = 0;
            long lExceptionLocalSetID = 0;
            long lServerParentItemID = 0;
            long lServerFileSize = 0;
            string sLocalFileName = string.Empty;
            string sCheckSum = string.Empty;
            string sCheckSum_Server = string.Empty;
            string sServerFileName = string.Empty;
            bool isDeleted = false;
            bool isMatched;
            short nAction = 0;
            Int16 nLocalIsSynced = 0;
            SyncFolder oSyncFolder = null;
            // Caches of directory paths already found on disk, so Directory.Exists runs once per
            // folder rather than once per file. lstFolderChecked holds sync-folder roots and
            // lstFileChecked holds parent folder paths.
            List<string> lstFolderChecked = new List<string>();
            List<string> lstFileChecked = new List<string>();

            // The out parameters are assigned before the try, so every return path, including the
            // catch, leaves them non-null.
            lstUploadQueue = new List<UploadQueue>();

            objFileChanges = new List<ClientFileItem>();
            vError = string.Empty;
            bSyncDirectionLTOC = false;


            try
            {
                bHasMoreChanges = false;


                // Rows with IsSynced = 2 are always picked up, whatever their date. The join on
                // v_ItemPath supplies each file's parent folder path, and as an inner join it
                // drops files whose parent has no row in that view.
                sSql =
                    "Select LF.ID As ID, LF.ParentItemID As ParentItemID, LF.Name As Name,PF.FullPath As ParentFolderPath, LF.IsDeleted As IsDeleted, LF.CreatedDate As CreatedDate, LF.ModifiedDate As ModifiedDate, LF.CheckSum As CheckSum,LF.Size as Size,  LF.LastEventDate As LastEventDate, LF.IsSynced As IsSynced From LocalFileItem LF Inner Join v_ItemPath PF On LF.ParentItemID = PF.ID  Where LF.IsSynced  = 2 ";
                objSelCmd = new SQLiteCommand(sSql, mobjSqlConnection);
                // With dtFromDate 0 only IsSynced = 2 rows are read. Otherwise unsynced rows
                // (IsSynced = 0) whose LastEventDate falls in the inclusive range are added. The
                // parameters can be bound before the text is final because CommandText is assigned
                // just below.
                if (dtFromDate != 0)
                {
                    sSql +=
                        " Or ((LF.LastEventDate Between @FromDate and @ToDate) And LF.IsSynced  = 0)   ";

                    objSelCmd.Parameters.Add("@FromDate", DbType.Int64).Value = dtFromDate;
                    objSelCmd.Parameters.Add("@ToDate", DbType.Int64).Value = dtToDate;
                }

                // Ordering by parent groups each folder's files together, so the folder caches
                // hit. Within a folder, older events are handled first.
                sSql += " Order by LF.ParentItemID, LF.LastEventDate ";
                objSelCmd.CommandText = sSql;

                // Rows are loaded into a DataTable and the reader is closed because objSelCmd is
                // reused for per-row lookups inside the loop.
                reader = objSelCmd.ExecuteReader();
                objFileChangesTable = new DataTable();
                objFileChangesTable.Load(reader);
                reader.Close();
                int rowscount = objFileChangesTable.Rows.Count;
                if (rowscount == 0)
                {
                    return;
                }

                // The scanning status is raised only for large batches, measured against the same
                // Utils.miItemCount used for the periodic progress message.
                if (rowscount > Utils.miItemCount)
                {
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, Application.Current.FindResource("ScanningFiles").ToString());
                }

                // Reuses objSelCmd for the server-side match: a server file already linked to this
                // local ID, or one under the same server parent with the same name. Descending
                // LocalItemID puts a linked row ahead of an unlinked one, because SQLite sorts
                // NULL lowest, and LIMIT 1 keeps only that row. IFNULL turns missing columns into
                // 0 or an empty string.
                sSql =
                    "Select IFNULL(ServerItemID,0) ServerItemID, IFNULL(ParentItemID,0) ParentItemID, IFNULL(Name,'') Name, IFNULL(Size,0) Size, IFNULL(CheckSum,'') CheckSum, IFNULL(LocalItemID,0) LocalItemID From ServerFileItem Where (LocalItemID = @LocalItemID) OR (ParentItemID = @ParentItemID And Name = @Name) Order by LocalItemID Desc LIMIT 1";
                objSelCmd.CommandText = sSql;
                objSelCmd.Parameters.Clear();
                objSelCmd.Parameters.Add("@LocalItemID", DbType.Int64);
                objSelCmd.Parameters.Add("@ParentItemID", DbType.Int64);
                objSelCmd.Parameters.Add("@Name", DbType.String);

                // Translates a local parent folder ID into its server folder ID. A result of 0
                // below means the parent is not yet known on the server.
                objSelParentCmd = new SQLiteCommand("Select ServerItemID From ServerFolderItem Where LocalItemID=@ParentFolderID", mobjSqlConnection);
                objSelParentCmd.Parameters.Add("@ParentFolderID", DbType.Int64);

                // Links a server file row that was found by name to the local item, so later
                // lookups find it by LocalItemID.
                objUpdCmd = new SQLiteCommand("Update ServerFileItem Set LocalItemID=@LocalItemID Where ServerItemID=@ServerItemID", mobjSqlConnection);
                objUpdCmd.Parameters.Add("@LocalItemID", DbType.Int64);
                objUpdCmd.Parameters.Add("@ServerItemID", DbType.Int64);

                int idx = 1;
                string sSyncingFiles = Application.Current.FindResource("SyncingFiles").ToString();
                foreach (DataRow row in objFileChangesTable.Rows)
                {
                    Utils.NotifyProgress(idx, rowscount, Utils.NotifyProgressCaller.LocalToCloud, Utils.FileSystemObjectType.File);
                    // idx is 1-based and already counts the current row. With miItemCount 100, the
                    // syncing-files message fires at rows 100, 200 and so on.
                    if (idx > 0 && idx % Utils.miItemCount == 0)
                    {
                        Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, string.Format(sSyncingFiles, idx, rowscount));
                    }
                    idx = idx + 1;
                    // Per-row state is reset because these variables are declared outside the
                    // loop; this keeps values from an earlier row out of this one.
                    sLocalPath = sPath = string.Empty;
                    lTempFileItemID = lLocalParentItemID = lLocalItemID = 0;
                    isDeleted = false;
                    nAction = nLocalIsSynced = 0;
                    sPath = row["ParentFolderPath"].ToString();
                    isDeleted = bool.Parse(row["IsDeleted"].ToString());
                    lLocalItemID = EvalLong(row["ID"]);
                    lLocalParentItemID = EvalLong(row["ParentItemID"]);
                    lLocalFileSize = EvalLong(row["Size"]);
                    sCheckSum = EvalNull(row["CheckSum"]);
                    sLocalFileName = EvalNull(row["Name"]);
                    nLocalIsSynced = Int16.Parse(row["IsSynced"].ToString());
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name,
                               string.Format(
                                             "FileItem picked up for processing Action:{0}, LocalItemID:{1}, Path:{2}, Name:{3}, LastEventDate:{4}, lLocalDBSize:{5}, sLocalCheckSum:{6}  for processing.",
                                             isDeleted,
                                             lLocalItemID, sPath, sLocalFileName,
                                             new DateTime(Convert.ToInt64(row["LastEventDate"].ToString())),
                                             lLocalFileSize, sCheckSum));
                    // A file outside any configured sync folder is not sent. If it was deleted,
                    // its local record is purged so it is not picked up again.
                    oSyncFolder = GetSyncFolder(sPath);
                    if (oSyncFolder == null)
                    {
                        if (isDeleted)
                        {
                            DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.File, sPath + "\\" + sLocalFileName);
                        }
                        continue;
                    }
                    sLocalPath = oSyncFolder.LocalPath + oSyncFolder.LocalPhysicalPath;
                    // The sync-folder root must exist on disk under msApplicationRootPath. If the
                    // root is missing, the row is skipped, and deleted entries are purged.
                    if (!lstFolderChecked.Contains(sLocalPath))
                    {
                        if (Directory.Exists(UtilsBase.msApplicationRootPath + sLocalPath))
                        {
                            lstFolderChecked.Add(sLocalPath);
                        }
                        else
                        {

                            if (isDeleted)
                            {
                                DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.File, sPath + "\\" + sLocalFileName);
                            }
                            continue;
                        }

                    }


                    objSelParentCmd.Parameters["@ParentFolderID"].Value = lLocalParentItemID;
                    lTempFileItemID = EvalLong(objSelParentCmd.ExecuteScalar());
                    // The parent folder has no server ID yet. If the folder exists on disk and has
                    // no folder exception, the folder and the file are passed to
                    // UpdateLocalItemSynced. Otherwise the file's status is updated with dtToDate,
                    // and a reprocessable exception is logged with a message built from the folder
                    // exception text, path and name.
                    if (lTempFileItemID == 0)
                    {
                        string sException = string.Empty;
                        if (Directory.Exists(UtilsBase.msApplicationRootPath + sPath) &&
                            !IsExistsInLocalToCloudFolderException(lLocalParentItemID, ref sException))
                        {
                            UpdateLocalItemSynced(Utils.FileSystemObjectType.Directory, lLocalParentItemID);
                            UpdateLocalItemSynced(Utils.FileSystemObjectType.File, lLocalItemID);
                        }
                        else
                        {
                            UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.File, lLocalItemID, dtToDate, string.Empty);
                            LogException(Utils.ExceptionTypes.LocalToCloudFile, lLocalItemID, Utils.EvalParentExceptionMessage(sException, sPath, sLocalFileName), Utils.ReprocessOption.Yes, true);
                        }
                        continue;
                    }

                    lExceptionLocalSetID = lServerFileSize = lServerParentItemID = lServerItemID = 0;
                    sServerFileName = string.Empty;

                    #region Get File Item Action

                    ((SQLiteParameter)objSelCmd.Parameters["@LocalItemID"]).Value = lLocalItemID;
                    ((SQLiteParameter)objSelCmd.Parameters["@ParentItemID"]).Value = lTempFileItemID;
                    ((SQLiteParameter)objSelCmd.Parameters["@Name"]).Value = sLocalFileName;
                    // A matching server row means the file is already known remotely; its values
                    // are kept for the comparisons below.
                    reader = objSelCmd.ExecuteReader();
                    if (reader.Read())
                    {
                        lServerItemID = Convert.ToInt64(reader["ServerItemID"]);
                        lServerParentItemID = Convert.ToInt64(reader["ParentItemID"]);
                        sServerFileName = Convert.ToString(reader["Name"]);
                        lServerFileSize = Convert.ToInt64(reader["Size"]);
                        sCheckSum_Server = Convert.ToString(reader["CheckSum"]);
                        lExceptionLocalSetID = Convert.ToInt64(reader["LocalItemID"]);
                        reader.Close();


                        Logger.Log(LoggingLevel.Debug, "GetFileChanges",
                                   string.Format(
                                                 "ServerItemID:{0}, ServerParentItemID:{1}, ServerItemName:{2}, ServerSize:{3}, CheckSum:{4}, LocalItemID:{5},  from ServerFileItem.",
                                                 lServerItemID,
                                                 lServerParentItemID, sServerFileName, lServerFileSize, sCheckSum_Server,
                                                 lExceptionLocalSetID));
                    }
                    else
                    {
                        // No server row means the file is new to the server. A deleted file is
                        // purged locally. Otherwise checksum calculation starts when the checksum
                        // is still empty, and the file is queued for upload unless the sync
                        // folder's SyncDirection is 2.
                        reader.Close();
                        if (isDeleted)
                        {
                            DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.File, sPath + "\\" + sLocalFileName);
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(sCheckSum))
                            {
                                ChecksumCalculator.mbHasMoreFiles = true;
                                ChecksumCalculator.StartChecksumCalculation();
                            }
                            if (oSyncFolder.SyncDirection == 2)
                            {
                                continue;
                            }
                            lstUploadQueue.Add(new UploadQueue()
                            {
                                FileID = lLocalItemID,
                                FileSize = lLocalFileSize,
                                FilePath = sPath + "\\" + sLocalFileName
                            });
                        }
                        continue;
                    }

                    // A row matched only by parent and name has LocalItemID 0; linking it here
                    // ties that server file to this local item.
                    if (lServerItemID > 0 && lExceptionLocalSetID == 0)
                    {
                        ((SQLiteParameter)objUpdCmd.Parameters["@LocalItemID"]).Value = lLocalItemID;
                        ((SQLiteParameter)objUpdCmd.Parameters["@ServerItemID"]).Value = lServerItemID;
                        objUpdCmd.ExecuteNonQuery();

                    }



                    #endregion

                    // For SyncDirection 2 no server change is built. Deleted files are purged,
                    // others get their sync status updated with dtToDate, and bSyncDirectionLTOC
                    // is set true for the caller.
                    if (oSyncFolder.SyncDirection == 2)
                    {
                        if (isDeleted)
                        {
                            DeleteLocalItems(lLocalItemID, Utils.FileSystemObjectType.File, sPath + "\\" + sLocalFileName);
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(sCheckSum))
                            {
                                ChecksumCalculator.mbHasMoreFiles = true;
                                ChecksumCalculator.StartChecksumCalculation();
                            }
                            Instance.UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.File, lLocalItemID, dtToDate, sPath + "\\" + sLocalFileName);

                        }
                        bSyncDirectionLTOC = true;
                        Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name,
                                   string.Format(
                                                 "SyncDirection is 2 for FileItem Action:{0}, LocalItemID:{1}, Path:{2}, Name:{3}, LastEventDate:{4}.",
                                                 isDeleted,
                                                 lLocalItemID, sPath, sLocalFileName,
                                                 new DateTime(
                                                              Convert.ToInt64(row["LastEventDate"].ToString()))));
                        continue;
                    }

                    isMatched = false;

                    if (isDeleted)
                    {
                        // When the folder has SyncDirection 1 and DisableDelete 1, a local delete
                        // is not sent to the server and the row's status is not touched here.
                        if (oSyncFolder.SyncDirection == 1 && oSyncFolder.DisableDelete == 1)
                        {
                            continue;
                        }

                        // Action 1 marks a delete; every other change sent from this method keeps
                        // Action 0.
                        nAction = 1;
                        isMatched = true;
                    }

                    else
                    {
                        FileItemDetail oFileItemDetail = null;

                        // With no stored checksum, the method asks GetLocalFileItemDetails for the
                        // checksum and size. A null result skips the row for this pass.
                        if (string.IsNullOrEmpty(sCheckSum))
                        {
                            oFileItemDetail = GetLocalFileItemDetails(lLocalItemID);
                            if (oFileItemDetail == null)
                            {
                                continue;
                            }

                            sCheckSum = oFileItemDetail.CheckSum;
                            lLocalFileSize = oFileItemDetail.Size;
                        }

                        // The parent folder must still exist on disk, checked once per path
                        // through lstFileChecked.
                        if (!lstFileChecked.Contains(sPath))
                        {
                            if (!Directory.Exists(UtilsBase.msApplicationRootPath + sPath))
                            {
                                continue;
                            }
                            lstFileChecked.Add(sPath);
                        }


                        // Content counts as different when either the checksum or the size differs
                        // from the server copy. For example, a server size of 1024 and a local
                        // size of 2048 queue an upload even when the checksums are equal.
                        if (sCheckSum_Server != sCheckSum || lServerFileSize != lLocalFileSize)
                        {
                            lstUploadQueue.Add(new UploadQueue()
                            {
                                FileID = lLocalItemID,
                                FileSize = lLocalFileSize,
                                FilePath = sPath + "\\" + sLocalFileName
                            });
                        }
                        // The same parent and name mean nothing structural changed. If an upload
                        // was just queued, the upload path handles the file; otherwise the file is
                        // marked synced. Rows with IsSynced 2 skip this check.
                        if ((lServerParentItemID == lTempFileItemID) && (sServerFileName == sLocalFileName) && (nLocalIsSynced != 2))
                        {
                            if (lstUploadQueue.Where(q => q.FileID == lLocalItemID).Count() != 0)
                            {
                                continue;
                            }
                            else
                            {
                                Instance.UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.File, lLocalItemID, dtToDate, sPath + "\\" + sLocalFileName);
                                continue;
                            }
                        }

                        // Reaching this point means a rename or move (the parent or name differs
                        // from the server copy) or an IsSynced = 2 row; it is sent with Action 0.
                        isMatched = true;
                    }

                    #region Add File Item Change

                    if (isMatched)
                    {
                        // ParentID is the server folder ID, ServerItemID is the matched server
                        // file, and LastEventDate is rebuilt from the stored ticks.
                        ClientFileItem objIteToServer = new ClientFileItem()
                        {
                            Action = nAction,
                            LocalItemID = lLocalItemID,
                            ServerItemID = lServerItemID,
                            Name = sLocalFileName,
                            ParentID = lTempFileItemID,
                            LastEventDate =
                                                              new DateTime(
                                                                           EvalLong(row["LastEventDate"]))
                        };
                        objFileChanges.Add(objIteToServer);

                        Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name,
                                   string.Format("Action:{0},   LocalItemID:{1}, ParentItemID:{2},  ServerItemID:{3}, Name:{4}, LastEventDate:{5}  for ready to process on server.",
                                                 nAction, lLocalItemID, lTempFileItemID, lServerItemID, sLocalFileName,
                                                 new DateTime(
                                                              EvalLong(
                                                                       row["LastEventDate"]))));

                        #region Check For More Changes

                        // Chunk check, for example with chunk size 50 and 120 rows: if the 50th
                        // change comes from row 60, idx is 61 here, below 120. The method then
                        // returns with bHasMoreChanges true, and rows 61 onward wait for the next
                        // call.
                        if (objFileChanges.Count == miLocalToCloudChunkSize && idx < objFileChangesTable.Rows.Count)
                        {
                            bHasMoreChanges = true;
                            return;
                        }

                        #endregion
                    }

                    #endregion

                }

                return;
            }
            catch (Exception ex)
            {
                // Errors are reported through vError instead of being thrown, and the failing SQL
                // and its parameters are logged.
                vError = ex.Message;
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name,
                           "SQL:" + sSql + ",Parameters:" + GetCommandParameteresValues(ref objSelCmd), ex);
                return;
            }
            finally
            {

                // Closes a reader left open when an exception interrupts the per-row server
                // lookup.
                objFileChangesTable = null;

                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }

                objSelCmd?.Dispose();
                objSelParentCmd?.Dispose();
            }

        }




        #endregion

        #region UpsertUploadEventQueue

        /// <summary>
        /// Takes the UploadQueue items from GetFileChanges, checks each against the file on disk,
        /// and inserts or resets its UploadEventQueue row. Returns false when the connection cannot
        /// be set or an exception is caught.
        /// </summary>
        public bool UpsertUploadEventQueue(ref List<UploadQueue> lstUploadEventQueue, long dtToDate)
        {
            string sSql = string.Empty;
            string sLocalFilePath = string.Empty;
            SQLiteCommand objCmdCheck = null;
            SQLiteCommand objCmdUpsert = null;
            long lItemID;
            FileInfo oFileInfo;
            long lLocalFileSize;
            try
            {
                if (!SetDBConnection())
                {
                    return false;
                }

                sSql = "Select 1 From UploadEventQueue Where LocalItemID=@LocalItemID";
                objCmdCheck = new SQLiteCommand(sSql, mobjSqlConnection);
                objCmdCheck.Parameters.Add("@LocalItemID", DbType.Int64);

                // The upsert command's text is replaced for each item once it is known whether a
                // row exists. Both parameters serve the insert form and the update form.
                objCmdUpsert = new SQLiteCommand(sSql, mobjSqlConnection);
                objCmdUpsert.Parameters.Add("@LocalItemID", DbType.Int64);
                objCmdUpsert.Parameters.Add("@EventActionDate", DbType.Int64);
                int idx = 1;
                foreach (UploadQueue upload in lstUploadEventQueue)
                {
                    sLocalFilePath = upload.FilePath;
                    lItemID = upload.FileID;
                    lLocalFileSize = upload.FileSize;
                    try
                    {
                        // Reading the file info can fail; the failure is recorded as a
                        // LocalToCloudFile exception and the item is skipped.
                        oFileInfo = UtilsBase.GetFileInfo(UtilsBase.msApplicationRootPath + sLocalFilePath);
                    }
                    catch (Exception nex)
                    {
                        // Path-too-long errors are not written to the error log; they get message
                        // es019 and are not reprocessed. Other IO errors get es018 with automatic
                        // reprocessing, and any other error keeps its own message with
                        // reprocessing enabled.
                        if (!(nex is PathTooLongException))
                        {
                            Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, sLocalFilePath), nex);
                        }
                        string sError = nex.Message;
                        Utils.ReprocessOption oReproOption = Utils.ReprocessOption.Yes;
                        if (nex is PathTooLongException)
                        {
                            sError = string.Format(Utils.Instance.ShowError("es019", true), UtilsBase.GetItemName(sLocalFilePath));
                            oReproOption = Utils.ReprocessOption.No;
                        }
                        else if (nex is IOException)
                        {
                            sError = string.Format(Utils.Instance.ShowError("es018", true), UtilsBase.GetItemName(sLocalFilePath));
                            oReproOption = Utils.ReprocessOption.Auto;
                        }
                        Instance.LogException(Utils.ExceptionTypes.LocalToCloudFile, lItemID, Utils.Instance.ShowError(sError, false), oReproOption, true);
                        continue;
                    }
                    // A file that is gone is removed from the local tables and is not
                    // queued or marked below.
                    if (oFileInfo == null || !oFileInfo.Exists)
                    {
                        DeleteLocalItems(lItemID, Utils.FileSystemObjectType.File, string.Empty);
                        continue;
                    }
                    else if (oFileInfo.Exists && oFileInfo.Length != lLocalFileSize)
                    {
                        // A size on disk that differs from the size in the queue item stops this
                        // upload. For example, with 4096 bytes recorded and 5000 on disk, the item
                        // is neither queued nor given a status update.
                        Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "Stop uploading " + sLocalFilePath + "; DB Size = " + lLocalFileSize + ";  Actual Size: " + oFileInfo.Length);
                        continue;
                    }

                    bool isItemAdded = false;


                    objCmdCheck.Parameters["@LocalItemID"].Value = lItemID;
                    // A new row starts with Status 0. An existing row is reset to Status 1, with
                    // ReProcess 0 and both upload keys cleared.
                    if (EvalInt(objCmdCheck.ExecuteScalar()) == 0)
                    {
                        sSql = "Insert into UploadEventQueue (LocalItemID,Status,EventActionDate) Values (@LocalItemID, 0, @EventActionDate)";
                        isItemAdded = true;
                    }
                    else
                    {
                        sSql = "Update UploadEventQueue Set Status = 1, ReProcess=0, EventActionDate = @EventActionDate,UploadKey=null,LocalUploadKey=null Where LocalItemID =@LocalItemID";
                    }
                    objCmdUpsert.CommandText = sSql;
                    // EventActionDate is the current UTC time in ticks, not dtToDate.
                    objCmdUpsert.Parameters["@EventActionDate"].Value = DateTime.UtcNow.Ticks;
                    objCmdUpsert.Parameters["@LocalItemID"].Value = lItemID;
                    objCmdUpsert.ExecuteNonQuery();

                    // The remaining count and size grow only for newly inserted rows, so
                    // re-queuing a file already in the table does not count it twice.
                    if (isItemAdded)
                    {
                        Utils.IncreaseUploadRemainingFileCount();
                        Utils.Instance.IncreaseUploadRemainingFileSize(lLocalFileSize);
                    }

                    // The local sync status is updated with dtToDate only after the queue row is
                    // written.
                    UpdateLocalItemSyncStatus(Utils.FileSystemObjectType.File, lItemID, dtToDate, sLocalFilePath);

                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name,
                               string.Format("Item added to Upload Queue:{0}, SQL:" + sSql + ",Parameters:" + GetCommandParameteresValues(ref objCmdCheck), lItemID));
                    if (idx > 0 && idx % Utils.miItemCount == 0)
                    {
                        Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.ProcessGetList, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, Application.Current.FindResource("ScanningFiles").ToString());
                    }
                    idx++;
                }

                // idx starts at 1 and grows only for items that reached the queue. So idx > 1
                // means at least one row was inserted or updated, and only then are upload and
                // download triggered.
                if (idx > 1)
                {
                    Upload.Instance.DoUpload();
                    Utils.EvalBackendUploadProcess();
                    Download.Instance.DoDownload();
                    Utils.EvalBackendDownloadProcess();
                }

                return true;
            }

            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name,
                           "SQL:" + sSql + ",Parameters:" + GetCommandParameteresValues(ref objCmdCheck), ex);

                return false;
            }

            finally
            {
                objCmdCheck?.Dispose();
                objCmdUpsert?.Dispose();
            }

            return true;
        }


        #endregion

    }

}
