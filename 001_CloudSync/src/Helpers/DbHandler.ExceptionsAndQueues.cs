/*
 * Keeps a local SQLite sync database in step with the files on disk and with the upload and
 * download work. It refreshes a local file's stored checksum, dates and size when the file on disk
 * has changed. It records sync failures in one of four exception tables, named after the failure
 * type. It can remove every row tied to a sync folder, and it can set or clear the synced flag on
 * local items. It also pulls the next batches from the upload and download queues, leaving out
 * items that are already being processed. Every method first calls SetDBConnection and then runs
 * its SQL on the shared mobjSqlConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using CloudSync;
using CloudSync.CloudSync_SyncAPI;
using CloudSyncBase;

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {

        #region UpsertException

        /// <summary>
        /// Reads a local file's stored path, checksum, dates and size, and returns them with
        /// PhysicalPath set to the application root plus the stored path. If the file on disk
        /// differs from the stored values, the method computes a new checksum and writes the fresh
        /// values back first. It returns null when the connection fails, when no row matches, or
        /// when an exception is thrown before the result is built.
        /// </summary>
        internal FileItemDetail GetLocalFileItemDetails(long iFileID)
        {
            SQLiteCommand sqlCommand = null;
            SQLiteDataReader reader = null;
            string sSQLStatement = string.Empty;
            string pChecksum = string.Empty;
            string physPath = string.Empty;
            string locFullPath = string.Empty;
            string pFullPath = string.Empty;
            long pModifiedDate = 0;
            long pSize = 0;
            long pCreatedDate = 0;

            FileItemDetail fDetails = null;

            try
            {

                if (!SetDBConnection())
                { return fDetails; }

                // The file's full path is its parent folder's FullPath from v_ItemPath, a
                // backslash, then the file name. The inner join means a file whose parent folder
                // is missing from the view gives no row.
                sSQLStatement = "SELECT fi.CHECKSUM CHECKSUM, (VFI.FullPath|| '\\' || FI.Name) FullPath,fi.CreatedDate CreatedDate, fi.ModifiedDate ModifiedDate, fi.Size Size FROM v_ItemPath VFI INNER JOIN LocalFileItem FI ON FI.ParentItemID=VFI.ID AND FI.ID=@FileID";

                sqlCommand = new SQLiteCommand(sSQLStatement, mobjSqlConnection);

                sqlCommand.Parameters.Add("@FileID", DbType.Int32).Value = iFileID;

                reader = sqlCommand.ExecuteReader();

                if (reader.Read())
                {

                    pFullPath = EvalNull(reader["FullPath"]);
                    pChecksum = EvalNull(reader["CHECKSUM"]);
                    pCreatedDate = EvalLong(reader["CreatedDate"]);
                    pModifiedDate = EvalLong(reader["ModifiedDate"]);
                    pSize = EvalLong(reader["Size"]);
                    locFullPath = UtilsBase.msApplicationRootPath + pFullPath;
                }
                else
                {
                    // With no matching row the method returns null here, and the finally block
                    // still closes the reader.
                    return fDetails;
                }

                // The reader is closed before the same command object is reused for the UPDATE
                // below.
                reader.Close();

                var fileInfo = UtilsBase.GetFileInfo(locFullPath);
                if (fileInfo != null && fileInfo.Exists)
                {
                    // The checksum is recomputed when the stored one is empty, or when any stored
                    // value differs from the disk. For example, a stored size of 100 against a
                    // file length of 120 triggers a new checksum even if both dates match.
                    if (string.IsNullOrEmpty(pChecksum) || pModifiedDate != fileInfo.LastWriteTimeUtc.Ticks || pSize != fileInfo.Length || pCreatedDate != fileInfo.CreationTimeUtc.Ticks)
                    {
                        long inode = 0;
                        bool isSUID = false;
                        // inode and isSUID are filled in by CalculateCheckSum. A null return means
                        // no checksum was produced, so the stored values are left as they were.
                        var checksum = Utils.Instance.CalculateCheckSum(iFileID, locFullPath, fileInfo.Length, fileInfo.LastWriteTimeUtc.Ticks, ref inode, ref isSUID);

                        if (checksum != null)
                        {
                            // The new checksum is stored as Base64 text. Dates are kept as UTC
                            // tick counts so they compare directly with the FileInfo values read
                            // above.
                            pChecksum = Convert.ToBase64String(checksum, 0, checksum.Length);
                            pModifiedDate = fileInfo.LastWriteTimeUtc.Ticks;
                            pCreatedDate = fileInfo.CreationTimeUtc.Ticks;
                            pSize = fileInfo.Length;
                            // The inode column is set only when CalculateCheckSum reported an
                            // inode above zero. Otherwise the {0} slot is empty and the stored
                            // inode is left as it was.
                            sSQLStatement = string.Format("UPDATE LocalFileItem SET CheckSum=@CheckSum,ModifiedDate=@ModifiedDate,CreatedDate=@CreatedDate,Size=@Size{0} WHERE ID=@FileID", inode > 0 ? ",inode=@inode" : string.Empty);
                            // Parameters from the SELECT are cleared and then rebuilt, because the
                            // UPDATE needs a different set.
                            sqlCommand.Parameters.Clear();
                            sqlCommand.CommandText = sSQLStatement;
                            sqlCommand.Parameters.Add("@FileID", DbType.Int32).Value = iFileID;
                            sqlCommand.Parameters.Add("@CheckSum", DbType.String).Value = pChecksum;
                            sqlCommand.Parameters.Add("@ModifiedDate", DbType.Int64).Value = pModifiedDate;
                            sqlCommand.Parameters.Add("@CreatedDate", DbType.Int64).Value = pCreatedDate;
                            sqlCommand.Parameters.Add("@Size", DbType.Int64).Value = pSize;
                            // The inode value is bound as a string, not as a number.
                            if (inode > 0) { sqlCommand.Parameters.Add("@inode", DbType.String).Value = inode.ToString(); }
                            sqlCommand.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    // If the file is missing on disk or FileInfo could not be obtained, the stored
                    // values are returned as read, and nothing is updated.
                    fDetails = new FileItemDetail()
                    {
                        FullPath = pFullPath,
                        CheckSum = pChecksum,
                        PhysicalPath = locFullPath,
                        CreatedDate = pCreatedDate,
                        ModifiedDate = pModifiedDate,
                        Size = pSize
                    };
                    return fDetails;
                }



                // Reached when the file exists. The values here are either the stored ones, when
                // nothing changed, or the freshly computed ones that were just written.
                fDetails = new FileItemDetail()
                {
                    FullPath = pFullPath,
                    CheckSum = pChecksum,
                    PhysicalPath = locFullPath,
                    CreatedDate = pCreatedDate,
                    ModifiedDate = pModifiedDate,
                    Size = pSize
                };

            }
            catch (Exception objException)
            {
                // The log entry holds the SQL text and the bound parameter values. fDetails keeps
                // whatever value it had when the exception was thrown.
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQLStatement + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommand), objException);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return fDetails;
        }

        /// <summary>
        /// Entry the  not upload folder  into exception table
        /// </summary>
        /// <param name="objExceptionType"></param>
        /// <param name="lItemID"></param>
        /// <param name="sExceptionMessage"></param>
        /// <param name="objReprocessOption"></param>
        /// <param name="bNotifyUser"></param>
        public bool LogException(Utils.ExceptionTypes objExceptionType, long lItemID, string sExceptionMessage, Utils.ReprocessOption objReprocessOption, bool bNotifyUser)
        {
            // For the two local-to-cloud types, a message that starts with either prefix is
            // replaced by the text from ShowError, with string.Empty filling its {0} slot. Any
            // other message is stored unchanged.
            var isdrive = false;
            if ((objExceptionType == Utils.ExceptionTypes.LocalToCloudFolder || objExceptionType == Utils.ExceptionTypes.LocalToCloudFile))
            {
                if (sExceptionMessage.StartsWith("e2226", StringComparison.OrdinalIgnoreCase) || sExceptionMessage.StartsWith("es025", StringComparison.OrdinalIgnoreCase))
                {
                    isdrive = true;
                }
            }
            // The result of UpsertException is ignored, so LogException returns true even if the
            // database write failed.
            UpsertException(lItemID, isdrive ? string.Format(Utils.Instance.ShowError(sExceptionMessage, false), string.Empty) : sExceptionMessage, objReprocessOption, objExceptionType);
            if (bNotifyUser)
            {
                var pCallstack = new StackTrace();
                // GetFrame(1) is the method that called LogException. Its name goes to the balloon
                // tip with the original, untranslated message.
                NotifyIcon.Instance.ShowBalloonTip(sExceptionMessage, NotifyIcon.BalloonIcon.Error, null, true, pCallstack.GetFrame(1).GetMethod().Name);
            }
            return true;
        }

        /// <summary>
        /// Writes one row to the exception table for the failure type and returns false on any
        /// error. For the two local-to-cloud types it then calls ResetLocalItemSyncStatus on the
        /// item.
        /// </summary>
        private bool UpsertException(long lItemID, string sExceptionMessage, Utils.ReprocessOption objReprocessOption, Utils.ExceptionTypes objExceptionType)
        {
            SQLiteCommand sqlCommand = null;
            string sSQLStatement = string.Empty;
            // The table name is the enum name plus "Exception". For example, CloudToLocalFile maps
            // to the CloudToLocalFileException table.
            string exceptionType = objExceptionType + "Exception";
            string tableType = string.Empty;
            bool isExcpTable = false;

            try
            {
                if (!SetDBConnection())
                { return false; }

                // Cloud-to-local exceptions are keyed by ServerItemID and also get IsSynced set to
                // 0. Local-to-cloud exceptions are keyed by LocalItemID and have no IsSynced
                // column in the insert.
                switch (objExceptionType)
                {
                    case Utils.ExceptionTypes.CloudToLocalFolder:
                        tableType = "ServerItemID";
                        isExcpTable = true;
                        break;

                    case Utils.ExceptionTypes.CloudToLocalFile:
                        tableType = "ServerItemID";
                        isExcpTable = true;
                        break;

                    case Utils.ExceptionTypes.LocalToCloudFolder:
                        tableType = "LocalItemID";
                        break;

                    case Utils.ExceptionTypes.LocalToCloudFile:
                        tableType = "LocalItemID";
                        break;
                }

                // INSERT OR REPLACE means that a row clashing on a unique constraint is replaced,
                // not rejected. Logging the same item again refreshes its message, date and
                // reprocess option.
                if (isExcpTable)
                { sSQLStatement = string.Format("Insert Or Replace into {0} ({1},ExceptionMessage,ExceptionDate,ReprocessOption,IsSynced)  Values (@ItemID,@ExceptionMessage,@ExceptionDate,@ReprocessOption,0);", exceptionType, tableType); }
                else
                { sSQLStatement = string.Format("Insert Or Replace into {0} ({1},ExceptionMessage,ExceptionDate,ReprocessOption)  Values (@ItemID,@ExceptionMessage,@ExceptionDate,@ReprocessOption);", exceptionType, tableType); }
                sqlCommand = new SQLiteCommand(sSQLStatement, mobjSqlConnection);

                sqlCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lItemID;
                sqlCommand.Parameters.Add("@ExceptionMessage", DbType.String).Value = sExceptionMessage;
                // The date is stored as a local-time string in the current culture's format, not
                // as ticks.
                sqlCommand.Parameters.Add("@ExceptionDate", DbType.String).Value = DateTime.Now.ToString();
                sqlCommand.Parameters.Add("@ReprocessOption", DbType.Int32).Value = (int)objReprocessOption;
                sqlCommand.ExecuteNonQuery();

                // The item's sync status is reset only after the insert succeeds. If the insert
                // throws, control goes to the catch and no reset happens.
                if (objExceptionType == Utils.ExceptionTypes.LocalToCloudFile)
                { ResetLocalItemSyncStatus(Utils.FileSystemObjectType.File, lItemID); }
                else if (objExceptionType == Utils.ExceptionTypes.LocalToCloudFolder)
                { ResetLocalItemSyncStatus(Utils.FileSystemObjectType.Directory, lItemID); }

            }
            catch (Exception objException)
            {

                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQLStatement + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommand), objException);
                return false;
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return true;
        }

        #endregion

        #region ClearData

        /// <summary>
        /// Deletes everything the database knows about the folder at sFullPath and below it. That
        /// covers local and server item rows, all four exception tables, and both event queues. It
        /// then drops cached parent paths under that folder and refreshes the queue counts. It
        /// returns false if the connection or the SQL fails.
        /// </summary>
        public bool ClearAllLocalItemDataForSyncFolder(string sFullPath)
        {
            SQLiteCommand sqlCommand = null;
            string sSQLStatement = String.Empty;
            string pServerPath = string.Empty;

            try
            {
                if (!SetDBConnection())
                { return false; }

                string pLocalPath = UtilsBase.GetLocalItemPath(sFullPath);

                SyncFolder pSyncFolder = GetSyncFolder(pLocalPath);
                if (pSyncFolder != null)
                {
                    // The sync folder's local prefix is LocalPath plus LocalPhysicalPath. When the
                    // target path is longer than the prefix, one more character is skipped for the
                    // separator.
                    var pLength = (pSyncFolder.LocalPath + pSyncFolder.LocalPhysicalPath).Length;
                    pLength = pLocalPath.Length == pLength ? pLength : pLength + 1; // add 1 for the seperator
                    // Example: if the prefix is "\S" (length 2) and pLocalPath is "\S\D", pLength
                    // becomes 3 and Substring gives "D". The server path is then ServerPath plus
                    // "D", with a trailing backslash added when missing. When pLocalPath equals
                    // the prefix, only ServerPath plus a backslash remains.
                    pServerPath = pSyncFolder.ServerPath + pLocalPath.Substring(pLength);
                    pServerPath = pServerPath.EndsWith("\\") ? pServerPath : pServerPath + "\\";
                }


                // With no matching sync folder there is no server path. Server folders are then
                // found through ServerFolderItem.LocalItemID, the link from each server folder to
                // its local folder, for every local folder whose path matches.
                if (string.IsNullOrEmpty(pServerPath))
                {
                    // Try to match the Path
                    sSQLStatement = "DROP TABLE IF EXISTS TmpFolderPath; DROP TABLE IF EXISTS TmpFilePath; "
                    + "CREATE TEMPORARY TABLE TmpFolderPath AS SELECT ID,ServerItemID FROM v_ItemPath VIP INNER JOIN ServerFolderItem SFI ON SFI.LocalItemID=VIP.ID WHERE FullPath||'\\' LIKE @LocalPath||'%' ESCAPE '!'; "
                    + "CREATE TEMPORARY TABLE TmpFilePath AS SELECT FI.ID ID FROM v_ItemPath VFI INNER JOIN LocalFileItem FI ON FI.ParentItemID=VFI.ID WHERE FullPath||'\\' LIKE @LocalPath||'%' ESCAPE '!'; "

                    // Local Exceptions
                    + "DELETE FROM LocalToCloudFolderException WHERE LocalItemID IN (SELECT ID FROM TmpFolderPath); "
                    + "DELETE FROM LocalToCloudFileException WHERE LocalItemID IN (SELECT ID FROM TmpFilePath); "

                    // Cloud Exception
                    + "DELETE FROM CloudToLocalFolderException WHERE ServerItemID IN (SELECT ServerItemID FROM TmpFolderPath); "
                    + "DELETE FROM CloudToLocalFileException WHERE ServerItemID IN (SELECT ServerItemID FROM ServerFileItem WHERE ParentItemID IN (SELECT ServerItemID FROM TmpFolderPath)); "

                    // Download queue
                    + "DELETE FROM DownloadEventQueue WHERE ServerItemID IN (SELECT ServerItemID FROM ServerFileItem WHERE ParentItemID IN (SELECT ServerItemID FROM TmpFolderPath)); "

                     // Empty the ServerFile and ServerFolder Table
                    + "DELETE FROM ServerFileItem WHERE ParentItemID IN (SELECT ServerItemID FROM TmpFolderPath); "
                    + "DELETE FROM ServerFolderItem WHERE ServerItemID IN (SELECT ServerItemID FROM TmpFolderPath); "

                        // Empty the Upload Tale
                    + "DELETE FROM UploadEventQueue WHERE LocalItemID IN (SELECT ID FROM TmpFilePath); "

                    // Empty the Local File and Folder Table
                    + "DELETE FROM LocalFileItem WHERE ID IN (SELECT ID FROM TmpFilePath); "

                     // Empty the Local File and Folder Table
                    + "DELETE FROM LocalFolderItem WHERE ID IN (SELECT ID FROM TmpFolderPath); "

                    + "DROP TABLE TmpFilePath; DROP TABLE TmpFolderPath; ";
                }
                else
                {
                    // With a server path known, local IDs are matched by local path, and server
                    // folder IDs by their own Path column. Server file IDs come from the matched
                    // server folders. All four ID sets are captured in temporary tables before any
                    // row is deleted.
                    sSQLStatement = "DROP TABLE IF EXISTS TmpServerFileIds; DROP TABLE IF EXISTS TmpServerFolderIds; DROP TABLE IF EXISTS TmpLocalFileIds; DROP TABLE IF EXISTS TmpLocalFolderIds; "

                    // ID tmp table
                    + "CREATE TEMPORARY TABLE TmpLocalFolderIds AS SELECT ID FROM v_ItemPath WHERE FullPath||'\\' LIKE @LocalPath||'%' ESCAPE '!'; "
                    + "CREATE TEMPORARY TABLE TmpLocalFileIds AS SELECT FI.ID ID FROM v_ItemPath VFI INNER JOIN LocalFileItem FI ON FI.ParentItemID=VFI.ID WHERE FullPath||'\\' LIKE @LocalPath||'%' ESCAPE '!'; "
                    + "CREATE TEMPORARY TABLE TmpServerFolderIds AS SELECT ServerItemID ID FROM ServerFolderItem WHERE Path LIKE @ServerPath||'%' ESCAPE '!'; "
                    + "CREATE TEMPORARY TABLE TmpServerFileIds AS SELECT SFI.ServerItemID ID FROM ServerFileItem SFI INNER JOIN TmpServerFolderIds SFO ON SFI.ParentItemID = SFO.ID; "

                    // Local Exceptions
                    + "DELETE FROM LocalToCloudFolderException WHERE LocalItemID IN (SELECT ID FROM TmpLocalFolderIds); "
                    + "DELETE FROM LocalToCloudFileException WHERE LocalItemID IN (SELECT ID FROM TmpLocalFileIds); "

                    // Cloud Exception
                    + "DELETE FROM CloudToLocalFolderException WHERE ServerItemID IN (SELECT ID FROM TmpServerFolderIds); "
                    + "DELETE FROM CloudToLocalFileException WHERE ServerItemID IN (SELECT ID FROM TmpServerFileIds); "

                    // Download queue
                    + "DELETE FROM DownloadEventQueue WHERE ServerItemID IN (SELECT ID FROM TmpServerFileIds); "

                    // Empty the ServerFile and ServerFolder Table
                    + "DELETE FROM ServerFileItem WHERE ServerItemID IN (SELECT ID FROM TmpServerFileIds); "
                    + "DELETE FROM ServerFolderItem WHERE ServerItemID IN (SELECT ID FROM TmpServerFolderIds); "

                        // Empty the Upload Tale
                    + "DELETE FROM UploadEventQueue WHERE LocalItemID IN (SELECT ID FROM TmpLocalFileIds); "

                    // Empty the Local File and Folder Table
                    + "DELETE FROM LocalFileItem WHERE ID IN (SELECT ID FROM TmpLocalFileIds); "

                     // Empty the Local File and Folder Table
                    + "DELETE FROM LocalFolderItem WHERE ID IN (SELECT ID FROM TmpLocalFolderIds); "

                    + "DROP TABLE TmpServerFileIds; DROP TABLE TmpServerFolderIds; DROP TABLE TmpLocalFileIds; DROP TABLE TmpLocalFolderIds; ";

                }

                // Both branches bind @LocalPath. Their LIKE clauses declare '!' as the escape
                // character, and the value passes through EscapeLikePattern first.
                sqlCommand = new SQLiteCommand(sSQLStatement, mobjSqlConnection);
                sqlCommand.Parameters.Add("@LocalPath", DbType.String).Value = EscapeLikePattern(pLocalPath);
                // @ServerPath is bound only when the second statement set, the only one that uses
                // it, was chosen.
                if (!string.IsNullOrEmpty(pServerPath))
                { sqlCommand.Parameters.Add("@ServerPath", DbType.String).Value = EscapeLikePattern(pServerPath); }
                
                // In the first branch, the CloudToLocalFileException and DownloadEventQueue
                // deletes read ServerFileItem. That is why those deletes come before the
                // ServerFileItem rows are removed.
                sqlCommand.ExecuteNonQuery();

                // Remove all the objParentPaths under the sync folder
                foreach (var pItems in objParentPaths.Where(m => m.Key.StartsWith(sFullPath)).ToList())
                {
                    // The keys are copied to a list first, so that removing entries does not
                    // change the collection being enumerated.
                    objParentPaths.Remove(pItems.Key);
                }

                // The queue rows were just deleted, so the displayed queue counts are
                // recalculated.
                Utils.UpdateQueueCount(true);
            }
            catch (Exception objException)
            {

                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQLStatement + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommand), objException);
                return false;
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return true;
        }

        #endregion

        #region UpdateSyncStatus

        /// <summary>
        /// Sets IsSynced to iSyncStatus on every local folder whose path matches the given prefix,
        /// and on every file directly inside such a folder. It returns false on failure.
        /// </summary>
        public bool ResetLocalItemSyncStatusForSyncFolder(string sSyncFolderPath, int iSyncStatus)
        {
            SQLiteCommand sqlCommand = null;
            string sSQLStatement = string.Empty;

            try
            {
                if (!SetDBConnection())
                { return false; }

                // sSyncFolderPath is bound as given, without LIKE escaping. A % or _ in it
                // therefore acts as a wildcard.
                sSQLStatement = "UPDATE LocalFolderItem SET IsSynced = @IsSynced WHERE ID IN (SELECT ID FROM v_ItemPath WHERE FullPath||'\\' LIKE @Path||'%'); "
                               + "UPDATE LocalFileItem SET IsSynced = @IsSynced WHERE ParentItemID IN (SELECT ID FROM v_ItemPath WHERE FullPath||'\\' LIKE @Path||'%'); ";

                sqlCommand = new SQLiteCommand(sSQLStatement, mobjSqlConnection);
                sqlCommand.Parameters.Add("@Path", DbType.String).Value = sSyncFolderPath;
                sqlCommand.Parameters.Add("@IsSynced", DbType.Int16).Value = iSyncStatus;

                Logger.Log(LoggingLevel.Debug, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQLStatement + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommand));
                sqlCommand.ExecuteNonQuery();

                // HasMoreChanges is set only after the update runs without an exception. It is set
                // under DoSync.objSyncLock.
                lock (DoSync.objSyncLock)
                {
                    DoSync.HasMoreChanges = true;
                }
            }
            catch (Exception objException)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQLStatement + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommand), objException);
                return false;
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Update the Local item after sync
        /// </summary>
        /// <param name="iItemType"></param>
        /// <param name="lLocalItemID"></param>
        /// <returns></returns>
        public bool UpdateLocalItemSyncStatus(Utils.FileSystemObjectType iItemType, long lLocalItemID, long lLastEventDate, string sPath = null)
        {
            try
            {
                if (!SetDBConnection())
                { return false; }

                // The row is updated only if it is not already synced and its LastEventDate is not
                // later than lLastEventDate. For example, a stored LastEventDate of 500 with
                // lLastEventDate 400 leaves the row unsynced, because a newer local event came
                // after the one just synced.
                string sSQLStatement = string.Format("UPDATE {0} SET IsSynced=1 WHERE ID=@ID And IsSynced <> 1 AND LastEventDate <=  @LastEventDate",
                                            iItemType == Utils.FileSystemObjectType.Directory ? "LocalFolderItem" : "LocalFileItem");
                using (SQLiteCommand sqlCommand = new SQLiteCommand(sSQLStatement, mobjSqlConnection))
                {
                    sqlCommand.Parameters.Add("@ID", DbType.Int64).Value = lLocalItemID;
                    sqlCommand.Parameters.Add("@LastEventDate", DbType.Int64).Value = lLastEventDate;
                    Logger.Log(LoggingLevel.Debug, MethodInfo.GetCurrentMethod().Name, $"SQL :( {sSQLStatement} ) SQL PARAMETERS : ( @ID:{lLocalItemID}, @LastEventDate:{lLastEventDate} )");
                    sqlCommand.ExecuteNonQuery();
                }

                // The path lookup and the refresh notice run whether or not the UPDATE changed a
                // row.
                if (string.IsNullOrEmpty(sPath))
                {
                    sPath = GetLocalItemFullPath(iItemType, lLocalItemID);

                }


                UtilsBase.Notify_RefreshPath(UtilsBase.msApplicationRootPath + sPath);

            }
            catch (ThreadAbortException)
            {
                //Thread is aborting due to agent has stopped.
                //Log error not required.
            }
            catch (Exception objException)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, objException);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the item's row is unsynced and its LastEventDate is later than
        /// lServerActionDate. Any item type other than File is looked up in LocalFolderItem.
        /// Connection or query failures return false.
        /// </summary>
        public bool IsLocalItemModified(Utils.FileSystemObjectType iItemType, long lLocalItemID, long lServerActionDate)
        {
            SQLiteCommand sqlCommand = null;
            bool pModified = false;
            string sSQLStatement = string.Empty;
            try
            {
                if (!SetDBConnection())
                { return pModified; }

                string pTableName = "LocalFolderItem";

                if (iItemType == Utils.FileSystemObjectType.File)
                { pTableName = "LocalFileItem"; }


                // SELECT 1 finds at most the one row with this ID. When no row matches,
                // ExecuteScalar returns null, which goes to EvalInt.
                sSQLStatement = string.Format("SELECT 1 FROM {0} WHERE ID=@ID and IsSynced=0 AND LastEventDate > @ServerActionDate", pTableName);
                sqlCommand = new SQLiteCommand(sSQLStatement, mobjSqlConnection);

                sqlCommand.Parameters.Add("@ID", DbType.Int64).Value = lLocalItemID;
                sqlCommand.Parameters.Add("@ServerActionDate", DbType.Int64).Value = lServerActionDate;

                pModified = EvalInt(sqlCommand.ExecuteScalar()) > 0;
                Logger.Log(LoggingLevel.Debug, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQLStatement + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommand));

            }
            catch (Exception objException)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQLStatement + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommand), objException);
                return pModified;
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return pModified;
        }

        /// <summary>
        /// Returns up to iRowCount upload queue rows with the file's ID, size and name, ordered by
        /// file size ascending or descending. It leaves out files already being uploaded, deleted
        /// files, and rows flagged for reprocess. On connection failure or error it returns an
        /// empty or partly filled table.
        /// </summary>
        public DataTable GetNextUploadQueueItems(int iRowCount, bool bProcessASC)
        {
            DataTable pMainList = new DataTable();
            SQLiteCommand sqlCommandQueue = null;
            SQLiteDataReader readerQueue = null;
            string readerQueueSQL = string.Empty;

            try
            {
                if (!SetDBConnection())
                { return pMainList; }


                sqlCommandQueue = new SQLiteCommand(mobjSqlConnection);
                StringBuilder pLocalIDs = new StringBuilder();
                try
                {
                    // Each key in mlstInProcessUploading gets its own numbered parameter. For
                    // example, keys 7 and 9 give "@LocalID0,@LocalID1" bound to 7 and 9. The
                    // trailing comma is then removed to form the NOT IN list.
                    if (Utils.mlstInProcessUploading.Count > 0)
                    {
                        int iCaseCount = 0;
                        string sCaseWhenWithparameter = string.Empty;
                        // ToList takes a copy of the in-process collection before it is
                        // enumerated. No lock is taken here, unlike the download version below.
                        foreach (var processingitem in Utils.mlstInProcessUploading.ToList())
                        {
                            sCaseWhenWithparameter = "@LocalID" + (iCaseCount++);

                            sqlCommandQueue.Parameters.Add(sCaseWhenWithparameter, DbType.Int64).Value = processingitem.Key;
                            pLocalIDs.Append(sCaseWhenWithparameter + ",");
                        }
                        pLocalIDs.Remove(pLocalIDs.Length - 1, 1);
                    }
                }
                catch (Exception objE)
                {
                    // A failure while building the exclusion list is logged, and the query below
                    // still runs.
                    Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, objE);
                }

                // The row count and sort direction are put into the SQL text as a number and a
                // fixed keyword. Only the excluded IDs are bound as parameters.
                readerQueueSQL = string.Format(" SELECT U.LocalItemID As LocalItemID, L.Size As FileSize, L.Name As FileName FROM UploadEventQueue U Inner Join LocalFileItem L On U.LocalItemID = L.ID  Where U.LocalItemID NOT IN ({0}) And L.IsDeleted=0 AND (Reprocess is null OR Reprocess =0) Order by L.Size {2} LIMIT {1}", pLocalIDs.ToString(), iRowCount, bProcessASC ? "Asc" : "Desc");
                sqlCommandQueue.CommandText = readerQueueSQL;
                readerQueue = sqlCommandQueue.ExecuteReader();

                pMainList.Load(readerQueue);
            }
            catch (ThreadAbortException)
            {
                // Do nothing.  Local agent have got stopped

            }
            catch (Exception objException)
            {

                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, "SQL :(" + readerQueueSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommandQueue), objException);
            }
            finally
            {
                if (readerQueue != null)
                {
                    readerQueue.Close();
                    readerQueue = null;
                }


                if (sqlCommandQueue != null)
                {
                    sqlCommandQueue.Dispose();
                    sqlCommandQueue = null;
                }
            }
            return pMainList;
        }

        /// <summary>
        /// Returns the upload details for one local file: its server parent folder, the upload
        /// keys, status, priority, dates, checksum and size. The table is empty when the file is
        /// deleted, is flagged for reprocess, is not queued, or its parent folder has no
        /// ServerFolderItem row.
        /// </summary>
        public DataTable GetUploadQueueItemDetail(long lLocalItemID)
        {
            DataTable pMainList = new DataTable();
            SQLiteCommand sqlCommandQueue = null;
            SQLiteDataReader readerQueue = null;
            string readerQueueSQL = string.Empty;

            try
            {
                if (!SetDBConnection())
                { return pMainList; }


                readerQueueSQL = "SELECT SF.ServerItemID ServerItemID,SF.Path ServerItemPath,LF.ID LocalItemID,LF.Name FileName,LF.CreatedDate CreatedDate,LF.ModifiedDate ModifiedDate,LF.Checksum Checksum,UE.UploadKey UploadKey, "
                + "UE.LocalUploadKey LocalUploadKey,LF.LastEventDate LastEventDate,LF.Size FileSize,UE.Status Status,LF.ParentItemID ParentItemID,UE.Priority Priority "
                + "FROM UploadEventQueue UE INNER JOIN LocalFileItem LF ON UE.LocalItemID = LF.ID And LF.IsDeleted=0 AND UE.LocalItemID  = @LocalItemID AND (UE.Reprocess IS NULL OR UE.Reprocess = 0) "
                + "INNER JOIN ServerFolderItem SF ON LF.ParentItemID = SF.LocalItemID ";

                sqlCommandQueue = new SQLiteCommand(readerQueueSQL, mobjSqlConnection);

                sqlCommandQueue.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;

                readerQueue = sqlCommandQueue.ExecuteReader();

                pMainList.Load(readerQueue);
            }
            catch (ThreadAbortException)
            {
                // Do nothing.  Local agent have got stopped

            }
            catch (Exception objException)
            {

                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, "SQL :(" + readerQueueSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommandQueue), objException);
            }
            finally
            {
                if (readerQueue != null)
                {
                    readerQueue.Close();
                    readerQueue = null;
                }


                if (sqlCommandQueue != null)
                {
                    sqlCommandQueue.Dispose();
                    sqlCommandQueue = null;
                }
            }
            return pMainList;
        }

        /// <summary>
        /// Returns up to iRowCount download queue rows. It leaves out server items already
        /// downloading and rows flagged for reprocess. Rows are ordered by Priority ascending, then
        /// by file size in the chosen direction.
        /// </summary>
        public DataTable GetNextDownloadQueueItems(int iRowCount, bool bProcessASC)
        {
            DataTable pMainList = new DataTable();
            SQLiteCommand sqlCommandQueue = null;
            SQLiteDataReader readerQueue = null;
            string sSQL = string.Empty;

            try
            {
                if (!SetDBConnection())
                { return pMainList; }


                sqlCommandQueue = new SQLiteCommand(mobjSqlConnection);

                StringBuilder pServerIDs = new StringBuilder();
                try
                {
                    if (Utils.mlstInProcessDownloading.Count > 0)
                    {
                        int iCaseCount = 0;
                        string sCaseWhenWithparameter = string.Empty;
                        // The in-process download list is read under mlstInProcessDownloadLock
                        // while the numbered @ServerID parameters are built.
                        lock (Utils.mlstInProcessDownloadLock)
                        {
                            foreach (var processingitem in Utils.mlstInProcessDownloading.ToList())
                            {

                                sCaseWhenWithparameter = "@ServerID" + (iCaseCount++);

                                sqlCommandQueue.Parameters.Add(sCaseWhenWithparameter, DbType.Int64).Value = processingitem.Key;
                                pServerIDs.Append(sCaseWhenWithparameter + ",");


                            }
                        }

                        // The trailing comma is removed only when at least one ID was added. This
                        // also covers the case where the collection emptied between the Count
                        // check and the copy.
                        if (pServerIDs.Length > 0)
                            pServerIDs.Remove(pServerIDs.Length - 1, 1);
                    }
                }
                catch (Exception objException)
                {
                    Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, objException);
                }
                // Priority always sorts ascending. bProcessASC affects only the FileSize order
                // within each priority.
                sSQL = string.Format(" SELECT DQ.ServerItemID As ServerFileID, SF.Size FileSize, DQ.Priority Priority, SF.Name FileName, SF.LocalItemID LocalItemID, DQ.AttemptCount AttemptCount, SF.ParentItemID ParentItemID, DQ.Status Status From  DownloadEventQueue DQ Inner Join ServerFileItem SF On DQ.ServerItemID = SF.ServerItemID  WHERE DQ.ServerItemID NOT IN ({0}) AND (Reprocess is null OR Reprocess =0) ORDER BY Priority, FileSize {2} LIMIT {1}", pServerIDs.ToString(), iRowCount, bProcessASC ? "ASC" : "DESC");
                sqlCommandQueue.CommandText = sSQL;
                readerQueue = sqlCommandQueue.ExecuteReader();

                pMainList.Load(readerQueue);
            }
            catch (ThreadAbortException)
            {
                // Do nothing.  Local agent have got stopped
            }
            catch (Exception objException)
            {

                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref sqlCommandQueue), objException);
            }
            finally
            {
                if (readerQueue != null)
                {
                    readerQueue.Close();
                    readerQueue = null;
                }


                if (sqlCommandQueue != null)
                {
                    sqlCommandQueue.Dispose();
                    sqlCommandQueue = null;
                }
            }
            return pMainList;
        }
    }
}
