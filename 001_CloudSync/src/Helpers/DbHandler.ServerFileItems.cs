/*
 * Keeps the sync bookkeeping in SQLite. It covers server file rows in ServerFileItem, the upload
 * and download queues in UploadEventQueue and DownloadEventQueue, and the IsSynced flags of local
 * files and folders. The database methods call SetDBConnection before using the shared
 * mobjSqlConnection field and return a neutral false, 0 or empty value when it fails. Most of them
 * build a parameterized SQLiteCommand, log errors with the SQL text and its parameter values, and
 * dispose the command and close any reader in finally. Some writes also update Utils counters or
 * start a sync. CheckLocalFileChangedEvent calls UpdateLocalItemSynced, and
 * CheckLocalFileDateLatest uses GetConflictFileName to pick an alternative target path.
 */
using CloudSyncBase;
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {
        /// <summary>
        /// Upsert server file item db
        /// </summary>
        /// <param name="lOrgServerItemID">server item ID</param>
        /// <param name="lServerParentFolderID">server parent folder ID</param>
        /// <param name="lLocalItemID">local item ID</param>
        /// <param name="sFileName">file name</param>
        /// <param name="sChecksum"></param>
        /// <param name="lFileSize"></param>
        /// <param name="lNewServerFileID"></param>
        /// <returns>true / false</returns>
        public bool UpsertServerFileItemDetails(long lOrgServerItemID, long lServerParentFolderID, long lLocalItemID,
            string sFileName, string sChecksum, long lFileSize, long lNewServerFileID = 0)
        {
            // sSQL and the command are declared outside the try block so the catch handler can log
            // whichever statement was last built, together with its bound parameter values.
            string sSQL = string.Empty;
            string sServerName = string.Empty;
            long ioldLocalID = 0;
            long lExistingServerItemID = 0;
            SQLiteCommand objSQLiteCommand = null;
            SQLiteDataReader objDataReader = null;
            try
            {
                // The incoming IDs and checksum are traced before any database work, so the input
                // is recorded even when the connection cannot be set up.
                Logger.Log(LoggingLevel.Trace, MethodInfo.GetCurrentMethod().Name,
                    string.Format("Gets lServerItemID:{0},   sFileName:{1},  lLocalItemID:{2}, sChecksum:{3},lNewServerFileID:{4}  for processing.",
                    lOrgServerItemID, sFileName, lLocalItemID, sChecksum, lNewServerFileID));

                if (!SetDBConnection())
                    return false;

                // Looks up the row by the caller's original ID. Only whether a row exists matters,
                // and that is judged by the read ServerItemID being nonzero. Because of that test,
                // an lOrgServerItemID of 0 always leads to the insert branch.
                sSQL = "SELECT ServerItemID,Name,LocalItemID FROM ServerFileItem WHERE ServerItemID=@ServerItemID ";
                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lOrgServerItemID;

                objDataReader = objSQLiteCommand.ExecuteReader();

                if (objDataReader.Read())
                {
                    lExistingServerItemID = objDataReader.GetInt64(objDataReader.GetOrdinal("ServerItemID"));
                    sServerName = objDataReader.GetString(objDataReader.GetOrdinal("Name"));
                    ioldLocalID = objDataReader.GetInt64(objDataReader.GetOrdinal("LocalItemID"));

                }
                // The reader is closed before the same command object is reused for the write. Its
                // text is replaced below, while its @ServerItemID parameter is kept.
                objDataReader.Close();


                #region Do Insert for Server Item
                if (lExistingServerItemID == 0)
                {
                    sSQL = "INSERT INTO ServerFileItem(ServerItemID,Name,Checksum,Size,LocalItemID,ParentItemID) " +
                        "VALUES (@ServerItemID,@Name,@Checksum,@Size,@LocalItemID,@ParentItemID);";

                    // The insert keeps the @ServerItemID parameter added for the lookup but
                    // changes its value: a nonzero lNewServerFileID wins, otherwise the original
                    // ID is stored. Example: original 10 with new 0 inserts ServerItemID 10;
                    // original 10 with new 25 inserts 25.
                    objSQLiteCommand.Parameters["@ServerItemID"].Value = lNewServerFileID != 0 ? lNewServerFileID : lOrgServerItemID;
                }
                #endregion

                #region Do Update for Server item
                else
                {
                    sSQL = "UPDATE ServerFileItem SET Name=@Name,Checksum=@Checksum, Size=@Size,LocalItemID=@LocalItemID,ParentItemID=@ParentItemID ";

                    // The key itself moves only when a distinct nonzero new ID is given. Example:
                    // original 10 with new 25 gives "SET ... ,ServerItemID = @NewServerItemID
                    // WHERE ServerItemID=@ServerItemID", with 25 and 10 bound. A new ID of 0 or 10
                    // leaves the key unchanged.
                    if ((lNewServerFileID != 0 && lNewServerFileID != lOrgServerItemID))
                    {
                        sSQL += ",ServerItemID = @NewServerItemID ";
                        objSQLiteCommand.Parameters.Add("@NewServerItemID", DbType.Int64).Value = lNewServerFileID;
                    }
                    // The filter still targets the original ID, because @ServerItemID keeps the
                    // lookup value lOrgServerItemID in this branch.
                    sSQL += "  WHERE ServerItemID=@ServerItemID";
                }
                #endregion

                // Both the INSERT and the UPDATE text use these five parameters, so they are
                // appended once after the branch. The new text must then be assigned to
                // CommandText, because the command was built with the lookup query.
                objSQLiteCommand.Parameters.Add("@Name", DbType.String).Value = sFileName;
                objSQLiteCommand.Parameters.Add("@Checksum", DbType.String).Value = sChecksum;
                objSQLiteCommand.Parameters.Add("@Size", DbType.Int64).Value = lFileSize;
                objSQLiteCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                objSQLiteCommand.Parameters.Add("@ParentItemID", DbType.Int64).Value = lServerParentFolderID;

                objSQLiteCommand.CommandText = sSQL;

                // The final statement is traced before it runs, so the exact write is visible in
                // the log even if it then fails.
                Logger.Log(LoggingLevel.Trace, MethodInfo.GetCurrentMethod().Name,
                    "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand));
                objSQLiteCommand.ExecuteNonQuery();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception exp)
            {
                // A message starting with mConstraintFailed is treated as a recoverable case. It
                // is logged only at Trace, and the work is handed to UpdateServerFileItemDetails,
                // whose boolean becomes this method's result.
                if (exp.Message.StartsWith(mConstraintFailed, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Log(LoggingLevel.Trace, MethodInfo.GetCurrentMethod().Name,
                        "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                    // When the original ID is 0 the new ID is used for the fallback, which matches
                    // the ID the insert branch would have written.
                    lOrgServerItemID = lOrgServerItemID == 0 ? lNewServerFileID : lOrgServerItemID;
                    return UpdateServerFileItemDetails(lOrgServerItemID, lLocalItemID);
                }
                else
                {
                    // Any other failure is logged as an error and reported as false; the finally
                    // block still releases the reader and command.
                    Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                        "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                    return false;
                }
            }
            finally
            {
                // Closing the reader here covers exceptions thrown between ExecuteReader and the
                // explicit Close above.
                if (objDataReader != null)
                {
                    objDataReader.Close();
                    objDataReader = null;
                }
                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            // True is returned after a write that raised no exception, whether or not a row was
            // actually affected.
            return true;
        }

        /// <summary>
        /// Delete server file item db
        /// </summary>
        /// <param name="lServerItemID"></param>
        /// <returns></returns>
        public bool DeleteServerFileItem(long lServerItemID)
        {
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                    return false;

                sSQL = "DELETE FROM ServerFileItem WHERE ServerItemID=@ServerItemID";
                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;


                // The affected-row count is not checked, so deleting an ID that has no row still
                // succeeds and still updates the queue count.
                objSQLiteCommand.ExecuteNonQuery();

                // Utils.UpdateQueueCount(true) runs only after the delete returned without
                // throwing; a failed delete skips it and returns false.
                Utils.UpdateQueueCount(true);

            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                        "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return false;
            }
            finally
            {

                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            return true;
        }

        public bool UpdateEventQueueStatus(long lItemID, int Status, Utils.FileAction iAction)
        {
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                    return false;


                // Upload rows are keyed by LocalItemID and download rows by ServerItemID, so
                // lItemID must be the matching kind of ID for iAction. Any action other than
                // Upload goes to the download queue. Only an upload update with Status 1 also
                // raises ErrorCount, and IfNull makes a null count start from 0: null becomes 1,
                // and 2 becomes 3.
                if (iAction == Utils.FileAction.Upload)
                    sSQL = "UPDATE UploadEventQueue SET Status=@Status" + (Status == 1 ? ",ErrorCount=IfNull(Errorcount,0) + 1" : "") + " WHERE LocalItemID=@ItemID ";
                else
                    sSQL = "UPDATE DownloadEventQueue SET Status=@Status WHERE ServerItemID=@ItemID ";

                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lItemID;
                objSQLiteCommand.Parameters.Add("@Status", DbType.Int16).Value = Status;
                objSQLiteCommand.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                        "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return false;
            }
            finally
            {

                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            return true;
        }

        public bool UpdateDownloadEventQueuePriority(long lItemID)
        {
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                    return false;

                // One statement raises the row to Priority 1, clears both download keys and adds
                // one to ErrorCount, counting null as 0 so a first call stores 1. A missing row is
                // not treated as an error.
                sSQL = "UPDATE DownloadEventQueue SET Priority=1,DownloadKey=Null,LocalDownloadKey=Null,ErrorCount=IfNull(Errorcount,0) + 1 WHERE ServerItemID=@ItemID ";

                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lItemID;

                objSQLiteCommand.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                        "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return false;
            }
            finally
            {

                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            return true;
        }

        public bool UpsertDownloadEventQueue(long lServerItemID, long lFileSize)
        {
            SQLiteCommand objSQLiteCommand = null;
            SQLiteDataReader objDataReader = null;
            long lEventID = 0;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                    return false;

                // Finds an existing queue row for the server item. lEventID stays 0 when none is
                // found, and that selects the insert branch.
                sSQL = "SELECT EventID FROM DownloadEventQueue WHERE ServerItemID=@ServerItemID";

                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                objDataReader = objSQLiteCommand.ExecuteReader();

                if (objDataReader.Read())
                {
                    lEventID = objDataReader.GetInt64(objDataReader.GetOrdinal("EventID"));
                }
                // The reader is closed before the same command is reused, and Parameters.Clear in
                // each branch drops the lookup parameter before the new ones are bound.
                objDataReader.Close();

                if (lEventID == 0)
                {
                    // A new row starts with Status 0 and Priority 0 and stamps EventActionDate
                    // with the current UTC time in ticks.
                    sSQL = "INSERT INTO DownloadEventQueue(ServerItemID,Status,EventActionDate, Priority) " +
                        "VALUES (@ServerItemID,0,@EventActionDate, 0)";

                    objSQLiteCommand.Parameters.Clear();
                    objSQLiteCommand.CommandText = sSQL;
                    objSQLiteCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                    objSQLiteCommand.Parameters.Add("@EventActionDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;

                    objSQLiteCommand.ExecuteNonQuery();

                    // The remaining-download counters are raised only for new rows, so queuing an
                    // item that is already queued does not count it or its size a second time.
                    Utils.IncreaseDownloadRemainingFileCount();
                    Utils.IncreaseDownloadRemainingFileSize(lFileSize);
                }
                else
                {
                    // An existing row is reset instead of duplicated: its date is refreshed,
                    // Status becomes 1 and both download keys are cleared. lFileSize plays no part
                    // in this branch.
                    sSQL = "UPDATE DownloadEventQueue SET EventActionDate=@EventActionDate,Status=1,DownloadKey=null,LocalDownloadKey=null " +
                            "WHERE ServerItemID=@ServerItemID";

                    objSQLiteCommand.Parameters.Clear();
                    objSQLiteCommand.CommandText = sSQL;
                    objSQLiteCommand.Parameters.Add("@EventActionDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;
                    objSQLiteCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                    objSQLiteCommand.ExecuteNonQuery();

                }

                // The trace shows whichever of the INSERT or the UPDATE actually ran.
                Logger.Log(LoggingLevel.Trace, MethodInfo.GetCurrentMethod().Name,
                        "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand));
            }
            catch (ThreadAbortException)
            {

            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                        "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return false;
            }
            finally
            {
                if (objDataReader != null)
                {
                    objDataReader.Close();
                    objDataReader = null;
                }
                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            return true;
        }

        public long GetCheckSumMatch(string sCheckSum, long lFileSize, Utils.FileAction objFileAction, long lServerItemID = 0)
        {
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty;
            long lItemId = 0;
            try
            {
                if (!SetDBConnection())
                    return 0;

                objSQLiteCommand = new SQLiteCommand();
                objSQLiteCommand.Connection = mobjSqlConnection;

                // For downloads, any local file with the same checksum and size matches, and the
                // first LocalFileItem ID found is returned; lServerItemID is ignored. For uploads
                // the search is limited to lServerItemID, so a match can only return that same ID.
                if (objFileAction == Utils.FileAction.Download)
                {
                    sSQL = "SELECT ID FROM LocalFileItem WHERE CheckSum = @CheckSum AND Size=@Size Limit 1";
                }
                else if (objFileAction == Utils.FileAction.Upload)
                {
                    sSQL = "SELECT ServerItemID FROM ServerFileItem WHERE CheckSum = @CheckSum AND Size=@Size AND ServerItemID=@ServerItemID Limit 1";
                    objSQLiteCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                }

                objSQLiteCommand.CommandText = sSQL;
                objSQLiteCommand.Parameters.Add("@Size", DbType.Int64).Value = lFileSize;
                objSQLiteCommand.Parameters.Add("@CheckSum", DbType.String).Value = sCheckSum;

                // ExecuteScalar yields the first column of the first matching row, or null when
                // nothing matches, and EvalLong turns that into the long result.
                lItemId = EvalLong(objSQLiteCommand.ExecuteScalar());
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                    "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return lItemId;
            }
            finally
            {

                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }

            return lItemId;
        }

        /// <summary>
        /// GetQueuedFileCount
        /// </summary>
        /// <param name="lDownloadCount"></param>
        /// <param name="lUploadCount"></param>
        /// <param name="lRemainingDownloadSize"></param>
        /// <param name="lRemainingUploadSize"></param>
        /// <returns></returns>
        public long GetQueuedFileCount(ref long lDownloadCount, ref long lUploadCount, ref long lRemainingDownloadSize, ref long lRemainingUploadSize)
        {
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty;
            long lCompletedSize = 0;
            SQLiteDataReader objDataReader = null;
            try
            {
                // When no connection is available the ref arguments are left as the caller passed
                // them and 0 is returned.
                if (!SetDBConnection())
                    return 0;


                // The inner join counts only queue rows whose ServerFileItem exists. SUM(SIZE) is
                // the total bytes and SUM(StartPosition) the bytes already transferred, and IFNULL
                // turns an empty queue into 0 instead of null.
                sSQL = "SELECT COUNT(EventID) DownloadCount, IFNULL(SUM(SIZE),0) DownloadSize, IFNULL(SUM(StartPosition),0) DownloadCompleted " +
                    "FROM DownloadEventQueue D INNER JOIN ServerFileItem S ON S.ServerItemID = D.ServerItemID;";
                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objDataReader = objSQLiteCommand.ExecuteReader();

                if (objDataReader.Read())
                {
                    lDownloadCount = Convert.ToInt64(objDataReader["DownloadCount"]);
                    lRemainingDownloadSize = Convert.ToInt64(objDataReader["DownloadSize"]);
                    lCompletedSize = Convert.ToInt64(objDataReader["DownloadCompleted"]);

                    // The remaining size is the total minus the transferred bytes. Example: files
                    // of 100 and 300 bytes with StartPositions 40 and 0 give 400 - 40 = 360. The
                    // subtraction is skipped when either sum is 0.
                    if (lRemainingDownloadSize > 0 && lCompletedSize > 0)
                    {
                        lRemainingDownloadSize = lRemainingDownloadSize - lCompletedSize;
                    }
                }
                objDataReader.Close();

                // Upload rows join LocalFileItem on its ID and are summed the same way, so the
                // upload outputs follow the same rules as the download ones.
                sSQL = "SELECT COUNT(LocalItemID) UploadCount,IFNULL(SUM(SIZE),0) UploadSize, IFNULL(SUM(StartPosition),0) UploadCompleted " +
                    "FROM UploadEventQueue U INNER JOIN LocalFileItem L ON L.ID = U.LocalItemID;";
                // The same command is rerun with new text after the first reader was closed above;
                // the second reader is closed by the finally block.
                objSQLiteCommand.CommandText = sSQL;

                objDataReader = objSQLiteCommand.ExecuteReader();

                if (objDataReader.Read())
                {
                    lUploadCount = Convert.ToInt64(objDataReader["UploadCount"]);
                    lRemainingUploadSize = Convert.ToInt64(objDataReader["UploadSize"]);
                    lCompletedSize = Convert.ToInt64(objDataReader["UploadCompleted"]);

                    if (lRemainingUploadSize > 0 && lCompletedSize > 0)
                    {
                        lRemainingUploadSize = lRemainingUploadSize - lCompletedSize;
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                    "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                // On failure the ref outputs keep whatever was assigned before the exception, or
                // the caller's values if nothing was assigned, and those counts are still added up
                // for the return.
                return lUploadCount + lDownloadCount;
            }
            finally
            {
                if (objDataReader != null)
                {
                    objDataReader.Close();
                    objDataReader = null;
                }
                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            // The result is the number of queued items in both directions; for example, 3
            // downloads and 2 uploads return 5.
            return lUploadCount + lDownloadCount;
        }

        /// <summary>
        /// IsItemExistinUploadQueue
        /// </summary>
        /// <param name="sFullPath"></param>
        /// <param name="lLocalItemID"></param>
        /// <returns></returns>
        public bool IsItemExistinUploadQueue(string sFullPath, long lLocalItemID)
        {
            try
            {
                // A positive local ID is checked directly against UploadEventQueue. Otherwise the
                // path is passed to the base instance's IsItemInUploadQueue, which receives the
                // shared connection by ref.
                if (lLocalItemID > 0)
                {
                    return IsItemExistinUploadQueue(lLocalItemID);
                }
                else
                {
                    if (!SetDBConnection())
                        return false;

                    return DbHandlerBase.BaseInstance.IsItemInUploadQueue(ref mobjSqlConnection, sFullPath, false);
                }
            }
            catch (Exception exp)
            {
                // This overload builds no command, so the exception is logged without SQL text and
                // the result falls back to false.
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, exp);
            }
            return false;
        }

        public bool IsItemExistinUploadQueue(long lLocalItemID)
        {
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty;
            bool bResult = false;

            try
            {
                if (!SetDBConnection())
                    return bResult;

                // SELECT 1 yields one row per queue entry for the ID and ExecuteScalar takes only
                // the first, so duplicate entries still just mean true.
                sSQL = "SELECT 1 Result FROM UploadEventQueue Where LocalItemID = @LocalItemID";

                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;

                // Only a value above 0 from EvalInt sets the result, so true means at least one
                // queue row was found.
                if (EvalInt(objSQLiteCommand.ExecuteScalar()) > 0)
                {
                    bResult = true;
                }
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                    "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return false;
            }
            finally
            {
                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            return bResult;
        }

        /// <summary>
        /// Check LocalFileDate Latest
        /// </summary>
        /// <param name="sLocalFullPath"></param>
        /// <param name="lLocalFileID"></param>
        /// <param name="lServerFileSize"></param>
        /// <param name="sServerCheckSum"></param>
        /// <param name="StatusCode"></param>
        /// <param name="dtServerDate"></param>
        /// <param name="dtFileLastEventDate"></param>
        /// <returns></returns>
        public string CheckLocalFileDateLatest(string sLocalFullPath, long lLocalFileID, long lServerFileSize, string sServerCheckSum, ref int StatusCode, DateTime dtServerDate, DateTime dtFileLastEventDate)
        {
            // Decides which path a download should target: the caller's path, or a conflict copy
            // name when the local file is newer. StatusCode is only ever set to 1 here; every
            // other outcome leaves it as the caller passed it.
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty, sCheckSum = string.Empty;
            long lIsLatest = 0;
            long lExstingFileSize = 0;
            SQLiteDataReader objDataReader = null;

            try
            {
                // An empty string, not a path, signals that no connection was available.
                if (!SetDBConnection())
                    return string.Empty;


                // The server's last event time is shifted by the offset between this machine's UTC
                // now and dtServerDate before it is compared with the local LastEventDate.
                // ClientLatest is 1 when the local change is at least as late. Example in ticks:
                // ServerLastEventDate 5000, ServerDate 9000 and UTC now 10000 give a threshold of
                // 6000. A local LastEventDate of 6500 then yields 1, and 5900 yields 2.
                sSQL = "SELECT (Case When LastEventDate  >= (@ServerLastEventDate + (@UTCDate - @ServerDate)) Then 1 Else 2 End) As ClientLatest,Size,Checksum FROM LocalFileItem WHERE ID = @LocalFileID ";
                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);

                objSQLiteCommand.Parameters.Add("@ServerLastEventDate", DbType.Int64).Value = dtFileLastEventDate.Ticks;
                objSQLiteCommand.Parameters.Add("@ServerDate", DbType.Int64).Value = dtServerDate.Ticks;
                objSQLiteCommand.Parameters.Add("@LocalFileID", DbType.Int64).Value = lLocalFileID;
                objSQLiteCommand.Parameters.Add("@UTCDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;

                objDataReader = objSQLiteCommand.ExecuteReader();

                if (objDataReader.Read())
                {
                    lIsLatest = EvalLong(objDataReader["ClientLatest"]);
                    sCheckSum = EvalNull(objDataReader["CheckSum"]);
                    lExstingFileSize = EvalLong(objDataReader["Size"]);

                    // The same checksum and size mean the content already matches, so the original
                    // path is returned with StatusCode 1 before any date rule applies.
                    // String.Equals compares the checksums ordinally and case-sensitively.
                    if (sServerCheckSum.Equals(sCheckSum) && lExstingFileSize == lServerFileSize)
                    {
                        objDataReader.Close();
                        StatusCode = 1;
                        return sLocalFullPath;
                    }
                }
                objDataReader.Close();

                // A missing row leaves lIsLatest at 0, so no conflict name is built and the
                // original path is returned.
                if (lIsLatest == 1)
                {
                    // sLocalFullPath is overwritten with the conflict name here. If no file exists
                    // at that name, the method still returns this conflict path at the end, only
                    // without setting StatusCode.
                    sLocalFullPath = GetConflictFileName(sLocalFullPath);
                    FileInfo objTargetFileInfo = UtilsBase.GetFileInfo(sLocalFullPath);

                    if (objTargetFileInfo != null && objTargetFileInfo.Exists)

                    {
                        StatusCode = 1;
                        return sLocalFullPath;
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                    "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                // Because of the reassignment above, an exception can return either the original
                // path or the conflict path.
                return sLocalFullPath;
            }
            finally
            {
                if (objDataReader != null)
                {
                    objDataReader.Close();
                    objDataReader = null;
                }
                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            return sLocalFullPath;
        }

        /// <summary>
        /// Make appropriate name
        /// </summary>
        /// <param name="sFilePath"></param>
        /// <returns></returns>
        public string GetConflictFileName(string sFilePath)
        {
            // The suffix is the user name in parentheses, an underscore, the current local time in
            // Utils.UniqueDateTimeFormat, and the original extension. A path already ending with
            // exactly that suffix is returned unchanged, which happens only when it was built with
            // the same user and the same formatted time.
            string sFileExtension = string.Format("({0})_{1}{2}", Utils.msUserName, DateTime.Now.ToString(Utils.UniqueDateTimeFormat), Path.GetExtension(sFilePath));
            if (sFilePath.EndsWith(sFileExtension))
            {
                return sFilePath;
            }
            // The new name joins the result of UtilsBase.GetParentFolderPath directly to the base
            // name and suffix, with no separator added here. Any separator has to come from that
            // call. Example: report.docx with user name U and formatted time T becomes
            // report(U)_T.docx after the parent path.
            string sRerutnName = string.Format("{0}{1}({2})_{3}{4}", UtilsBase.GetParentFolderPath(sFilePath), Path.GetFileNameWithoutExtension(sFilePath),
                Utils.msUserName, DateTime.Now.ToString(Utils.UniqueDateTimeFormat), Path.GetExtension(sFilePath));
            return sRerutnName;
        }

        public bool UpdateEventQueueReprocessStatus(Utils.FileAction objFileAction, long lItemID, int iReprocess, int iStatus = 0, long iProcessID = 0, string sFileGuid = "",
            long lTotalFileSize = 0)
        {
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                    return false;

                // Optional SET clauses are added only for values the caller supplied: Status when
                // iStatus is above 0, and ProcessID when iProcessID is above 0. For uploads, an
                // iReprocess of -1 also writes lTotalFileSize into StartPosition as a number in
                // the SQL text. Example: Upload, -1, iStatus 2 and size 500 give "SET
                // ReProcess=@ReProcess ,Status = @Status,StartPosition =500".
                if (objFileAction == Utils.FileAction.Upload)
                    sSQL = "UPDATE UploadEventQueue SET ReProcess=@ReProcess " + (iStatus > 0 ? ",Status = @Status" : "")
                        + (iProcessID > 0 ? ",ProcessID = @ProcessID" : "") + ((iReprocess == -1) ? ",StartPosition =" + lTotalFileSize : "")
                        + " WHERE LocalItemID=@ItemID ";
                else if (objFileAction == Utils.FileAction.Download)
                    sSQL = "UPDATE DownloadEventQueue SET ReProcess=@ReProcess " + (iStatus > 0 ? ",Status = @Status" : "")
                        + (iProcessID > 0 ? ",ProcessID = @ProcessID" : "") + (sFileGuid != string.Empty ? ",DownloadKey = @DownloadKey" : "")
                        + " WHERE ServerItemID=@ItemID ";

                // The download form adds DownloadKey only when sFileGuid is not empty and never
                // changes StartPosition. Both forms filter on @ItemID, meaning LocalItemID for
                // uploads and ServerItemID for downloads.
                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lItemID;
                objSQLiteCommand.Parameters.Add("@ReProcess", DbType.Int16).Value = iReprocess;
                // @Status is bound even when its clause was left out of the text.
                objSQLiteCommand.Parameters.Add("@Status", DbType.Int16).Value = iStatus;

                // ProcessID and DownloadKey are bound under the same conditions that added their
                // clauses, so the text and the parameters stay in step.
                if (iProcessID > 0)
                {
                    objSQLiteCommand.Parameters.Add("@ProcessID", DbType.Int64).Value = iProcessID;
                }
                if (sFileGuid != string.Empty)
                {
                    objSQLiteCommand.Parameters.Add("@DownloadKey", DbType.String).Value = sFileGuid;
                }

                objSQLiteCommand.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                    "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return false;
            }
            finally
            {

                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            return true;
        }

        /// <summary>
        /// GetReProcessItems
        /// </summary>
        /// <param name="objFileAction"></param>
        /// <param name="iReprocessCode"></param>
        /// <returns></returns>
        public DataTable GetReProcessLocalItems(Utils.FileAction objFileAction, int iReprocessCode)
        {
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty;
            // The table is created up front so that every exit, including connection failure and
            // errors, returns a DataTable, which is empty when nothing was loaded.
            DataTable objDataTable = new DataTable();
            SQLiteDataReader objDataReader = null;

            try
            {
                if (!SetDBConnection())
                    return objDataTable;

                // Upload rows come from the v_UploadEventQueue view. The folder path and file name
                // are joined with a single backslash into LocalItemPath, because the C# escape
                // becomes one character in the SQL, and the folder alone is returned as
                // LocalFilePath. Download rows expose ServerItemID under the alias ServerFileID,
                // so callers must read it by that name.
                if (objFileAction == Utils.FileAction.Upload)
                    sSQL = "SELECT LocalItemID, LocalItemPath || '\\' || FileName LocalItemPath, EventActionDate,ProcessID,ServerItemID,FileName,FileSize,Checksum," +
                                    "LocalItemPath LocalFilePath,Status FROM v_UploadEventQueue WHERE ReProcess = @ReProcess ";
                else if (objFileAction == Utils.FileAction.Download)
                    sSQL = "SELECT EventActionDate,ProcessID,ServerItemID ServerFileID,Status FROM DownloadEventQueue WHERE ReProcess = @ReProcess ";

                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@ReProcess", DbType.Int16).Value = iReprocessCode;

                objDataReader = objSQLiteCommand.ExecuteReader();

                // DataTable.Load consumes the whole reader, producing one row per queue entry that
                // carries the requested ReProcess code.
                objDataTable.Load(objDataReader);

            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                    "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return objDataTable;
            }
            finally
            {
                if (objDataReader != null)
                {
                    objDataReader.Close();
                    objDataReader = null;
                }
                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            return objDataTable;
        }

        public bool UpdateLocalItemSynced(Utils.FileSystemObjectType iItemType, long lLocalItemID)
        {
            SQLiteCommand objSQLiteCommand = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                    return false;

                // The item type picks the table: Directory updates LocalFolderItem and any other
                // type updates LocalFileItem. Both match by ID and set IsSynced to 2.
                if (iItemType == Utils.FileSystemObjectType.Directory)
                {
                    sSQL = "UPDATE LocalFolderItem SET IsSynced=2 WHERE ID=@ID ";
                }
                else
                {
                    sSQL = "UPDATE LocalFileItem SET IsSynced=2 WHERE ID=@ID ";
                }

                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@ID", DbType.Int64).Value = lLocalItemID;


                objSQLiteCommand.ExecuteNonQuery();
                Logger.Log(LoggingLevel.Trace, MethodInfo.GetCurrentMethod().Name,
                        "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand));

                // Start_Sync is called after every update that did not throw, even when no row had
                // the given ID; an exception skips it.
                Utils.Instance.Start_Sync();
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                    "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return false;
            }
            finally
            {

                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Check LocalFileChangedEvent
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <param name="sOldFileName"></param>
        /// <param name="sOldPath"></param>
        /// <returns></returns>
        public bool CheckLocalFileChangedEvent(long lLocalItemID, string sOldFileName,string sOldPath)
        {
            SQLiteCommand objSQLiteCommand = null;
            SQLiteDataReader objDataReader = null;
            string sSQL = string.Empty, sNewFileName = string.Empty, sNewPath = string.Empty;
            try
            {
                if (!SetDBConnection())
                    return false;

                // Reads the file's current name and its parent folder's full path, joining
                // v_ItemPath through ParentItemID. A file whose parent has no v_ItemPath row
                // returns nothing and is treated as unchanged.
                sSQL = "SELECT LF.Name FileName,VI.FullPath FullPath FROM LocalFileItem LF, v_ItemPath VI Where LF.ParentItemID = VI.ID And LF.ID = @LocalItemID";

                objSQLiteCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSQLiteCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;

                objDataReader = objSQLiteCommand.ExecuteReader();

                if (objDataReader.Read())
                {
                    sNewFileName = EvalNull(objDataReader["FileName"]);
                    sNewPath = EvalNull(objDataReader["FullPath"]);

                    // Either a rename or a move marks the file through UpdateLocalItemSynced,
                    // which also starts a sync. The comparison is exact, so a change only in
                    // letter case also counts.
                    if (sNewFileName != sOldFileName || sNewPath != sOldPath)
                    {
                        // The reader is closed before the nested call runs its own command on the
                        // shared connection.
                        objDataReader.Close();
                        UpdateLocalItemSynced(Utils.FileSystemObjectType.File, lLocalItemID);
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name,
                    "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSQLiteCommand), exp);
                return false;
            }
            finally
            {
                if (objDataReader != null)
                {
                    objDataReader.Close();
                    objDataReader = null;
                }
                if (objSQLiteCommand != null)
                    objSQLiteCommand.Dispose();
            }
            // True only means that no exception occurred. It does not say whether a change was
            // found, and the result of UpdateLocalItemSynced is not used.
            return true;
        }
    }
}
