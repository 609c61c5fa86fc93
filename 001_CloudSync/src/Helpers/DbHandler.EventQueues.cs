/*
 * Reads and changes the SQLite tables behind the upload and download queues, the file and folder
 * exception tables and the server and local file item records. Most methods follow the same
 * pattern. Each calls SetDBConnection and builds a parameterized command on the shared
 * mobjSqlConnection. It then runs the command, logs failures at CriticalError with the SQL text
 * and bound parameter values, and disposes the command in finally. Most errors are caught rather
 * than thrown, and methods that return a value then hand back false, 0, an empty string or an
 * empty DataTable. Several methods that change queue or exception rows finish by resolving the
 * item's file path and calling UtilsBase.Notify_RefreshPath. The queue delete also lowers the
 * remaining-file counters in Utils.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using System.Threading;
using System.Windows;
using Utils = CloudSync.Helpers.Utils;
using System.Linq;
using System.Collections;
using System.IO;
using CloudSyncBase;

namespace CloudSync.Helpers
{
    /// <summary>
    /// class for handling database operations
    /// </summary>
    /// <remarks></remarks>
    public partial class DbHandler : DbHandlerBase
    {

        /// <summary>
        /// Returns the download-queue row for one server item joined with its ServerFileItem
        /// record, with columns renamed (ServerFileID, FileName, FileSize and so on) for callers.
        /// The id filter sits in the join condition, so only that item's rows come back. Queue rows
        /// whose Reprocess is a non-zero value are excluded, while null or 0 pass. The table is
        /// empty when the connection cannot be set, no row matches, or the query fails.
        /// </summary>
        public DataTable GetDownloadQueueItemDetail(long lServerItemID)
        {
            // Created up front so the early return, the catch path and the normal path all hand
            // back a non-null table.
            DataTable objDataTable = new DataTable();
            SQLiteCommand objSqlCommand = null;
            string sSql = string.Empty;
            SQLiteDataReader objSqlDataReader = null;

            try
            {
                // With no connection, the caller receives the empty table, which looks the same as
                // a query that matched nothing.
                if (!SetDBConnection())
                    return objDataTable;

                sSql = "SELECT DQ.ServerITemID ServerFileID," +
                    "DQ.Status Status, DQ.DownloadKey DownloadKey, DQ.LocalDownloadKey LocalDownloadKey, " +
                    " DQ.Priority Priority," +
                    "DQ.ProcessID ProcessID,DQ.Reprocess Reprocess,DQ.EventActionDate EventActionDate, " +

                    " SF.LocalItemID LocalItemID, " +
                    " SF.ParentItemID ParentItemID, " +
                    "SF.Name FileName, " +
                    "SF.Size FileSize, " +
                    "SF.CheckSum CheckSum " +

                    " FROM DownloadEventQueue DQ " +
                    "Inner Join ServerFileItem SF On DQ.ServerItemID = SF.ServerItemID And DQ.ServerITemID = @ServerItemID " +
                    "Where (Reprocess is null OR Reprocess =0) ";
                objSqlCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objSqlCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                objSqlDataReader = objSqlCommand.ExecuteReader();
                // Load drains the reader into the table; the reader is closed in finally before
                // its command is disposed.
                objDataTable.Load(objSqlDataReader);
            }
            catch (ThreadAbortException ex)
            {  }
            catch (System.Exception ex)
            {
                // Other exceptions are logged with the SQL text and parameter values, while the
                // thread-abort catch above writes no log.
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);
            }
            finally
            {
                // The reader came from the command, so it is released first, on both the success
                // and failure paths.
                if (objSqlDataReader != null)
                {
                    objSqlDataReader.Close();
                    objSqlDataReader = null;
                }

                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                    objSqlCommand = null;
                }
            }

            return objDataTable;
        }

        /// <summary>
        /// Gets Matching ServerId for LocalItemID from ServerFileItem table
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <returns>
        /// An integer value
        /// 0 - If LocalItemID not found
        /// else corresponding ServerID
        /// </returns>
        public long GetServerItemID(long lLocalItemID, string sServerFilePath)
        {
            // Stays 0 when the connection fails or the query throws, so callers see 0 for both
            // "not found" and "error".
            long lServerItemID = 0;
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return lServerItemID;

                // The WHERE clause fixes LocalItemID, so the ORDER BY does not rank the matches;
                // when several ServerFileItem rows share the local id, LIMIT 1 returns just one of
                // them.
                sSql = "Select ServerItemID from ServerFileItem Where LocalItemID = @LocalItemID Order by LocalItemID Desc LIMIT 1";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Clear();
                objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                objCommand.Parameters.Add("@Path", DbType.String).Value = sServerFilePath;


                // ExecuteScalar yields the first column of the first row, or null when nothing
                // matches, and EvalLong turns that into the long result.
                lServerItemID = EvalLong(objCommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return lServerItemID;
        }

        /// <summary>
        /// Update UploadEventQueue table first attempty file item info
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <param name="sUploadKey"></param>
        /// <param name="sLocalUploadKey"></param>
        /// <returns>
        /// False if any of the concern operation fails
        /// else Returns True
        /// </returns>
        public bool UpdateUploadEventQueue(long lLocalItemID, string sUploadKey, string sLocalUploadKey, string sFilePath)
        {
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                // Every upload queue row for the local item gets the same two keys; the affected
                // row count is not checked, so an id with no queue row still ends in success.
                sSql = "UPDATE UploadEventQueue SET UploadKey=@UploadKey,LocalUploadKey=@LocalUploadKey WHERE LocalItemID=@ItemID ";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);

                objCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lLocalItemID;
                objCommand.Parameters.Add("@UploadKey", DbType.String).Value = sUploadKey;
                objCommand.Parameters.Add("@LocalUploadKey", DbType.String).Value = sLocalUploadKey;

                objCommand.ExecuteNonQuery();

                // Without a caller-supplied relative path, the file's path is rebuilt from its
                // LocalItemID so the refresh below can target it.
                if (string.IsNullOrEmpty(sFilePath))
                    sFilePath = GetLocalItemFullPath(Utils.FileSystemObjectType.File, lLocalItemID);

                // The refresh target is the application root joined with the relative path. It
                // runs after the UPDATE, so if the path lookup or the notification throws, the
                // method returns false even though the keys are already written.
                UtilsBase.Notify_RefreshPath(UtilsBase.msApplicationRootPath + sFilePath);
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Update DownloadEventQueue table to set low priority for duplicate file items
        /// </summary>
        /// <returns>
        /// False if any of the concern operation fails
        /// else Returns True
        /// </returns>
        public bool UpdateDownloadEventQueue()
        {
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                // Queue rows are set to Priority 1 when their file's size appears in
                // v_DownloadDuplicateSize and their ServerItemID is not one of the view's
                // Min_ServerItemID values. Example: files 7, 9 and 12 all have size 500, and the
                // view lists size 500 with minimum 7, so rows 9 and 12 get Priority 1 and row 7
                // keeps its own. The two subqueries are independent, so an item is also exempt if
                // its id is the minimum of any other size group.
                sSql = "Update DownloadEventQueue Set Priority = 1 Where ServerItemID  in (Select ServerItemID From ServerFileItem " +
                                   "Where  ServerFileitem.ServerItemID Not in (Select Min_ServerItemID From v_DownloadDuplicateSize) And " +
                                   " ServerFileitem.Size in (Select Size From v_DownloadDuplicateSize)) ";


                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);

                // No parameters are bound; the statement acts on the whole download queue in one
                // pass.
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Update DownloadEventQueue table first attempty file item info
        /// </summary>
        /// <param name="lServerItemID"></param>
        /// <param name="sDownloadKey"></param>
        /// <param name="sLocalDownloadKey"></param>
        /// <returns>
        /// False if any of the concern operation fails
        /// else Returns True
        /// </returns>
        public bool UpdateDownloadEventQueue(long lServerItemID, string sDownloadKey, string sLocalDownloadKey)
        {
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                // Stores both keys on every download queue row for the server item; unlike the
                // upload version, no path refresh follows.
                sSql = "UPDATE DownloadEventQueue SET DownloadKey=@DownloadKey,LocalDownloadKey=@LocalDownloadKey WHERE ServerItemID=@ItemID ";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);

                objCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lServerItemID;
                objCommand.Parameters.Add("@DownloadKey", DbType.String).Value = sDownloadKey;
                objCommand.Parameters.Add("@LocalDownloadKey", DbType.String).Value = sLocalDownloadKey;

                // The affected row count is ignored, so an id with no queue row still returns
                // true.
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Increase attempt count and priority in Download Queue for processing later
        /// </summary>
        /// <param name="lServerItemID"></param>
        /// <param name="lPriority"></param>
        /// <returns>
        /// False if any of the concern operation fails
        /// else Returns True
        /// </returns>
        /// <remarks></remarks>
        public bool UpdateDownloadAttempt(long lServerItemID, long lPriority)
        {
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                // The new Priority comes from the caller's value plus one, not from the stored
                // column, while AttemptCount is incremented in place. Example: called with
                // lPriority 3 on a row whose AttemptCount is 2, the row ends with Priority 4 and
                // AttemptCount 3.
                sSql = "UPDATE DownloadEventQueue SET Priority = @Priority + 1, AttemptCount = AttemptCount + 1 WHERE ServerItemID=@ItemID ";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);

                objCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lServerItemID;
                objCommand.Parameters.Add("@Priority", DbType.Int64).Value = lPriority;

                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Increase priority in Upload Queue for processing later
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <param name="lPriority"></param>
        /// <returns>
        /// False if any of the concern operation fails
        /// else Returns True
        /// </returns>
        /// <remarks></remarks>
        public bool UpdateUploadAttempt(long lLocalItemID, long lPriority)
        {
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                // Same priority rule as the download version (the passed value plus one, so 5
                // becomes 6), but the upload queue has no attempt counter changed here.
                sSql = "UPDATE UploadEventQueue SET Priority = @Priority + 1 WHERE LocalItemID=@LocalItemID ";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);

                objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                objCommand.Parameters.Add("@Priority", DbType.Int64).Value = lPriority;

                objCommand.ExecuteNonQuery();

            }
            catch (Exception thisException)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), thisException);
                return false;
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// deletes a row from queue table
        /// </summary>
        /// <param name="lItemID"></param>
        /// <returns>
        /// False if any of the concern operation fails
        /// else Returns True
        /// </returns>
        /// <remarks></remarks>
        public bool DeleteEventQueueItems(long lItemID, Utils.FileAction iAction, string sFilePath, long lFileSize)
        {
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                // The meaning of lItemID depends on the action: it is a LocalItemID for uploads
                // and a ServerItemID for downloads. Both deletes keep rows whose Status is 1.
                if (iAction == Utils.FileAction.Upload)
                    sSql = "DELETE From UploadEventQueue WHERE LocalItemID=@ItemID and Status <> 1; ";
                else if (iAction == Utils.FileAction.Download)
                    sSql = "DELETE From DownloadEventQueue WHERE ServerItemID=@ItemID and Status <> 1; ";

                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lItemID;
                objCommand.ExecuteNonQuery();

                // Each delete is written to the data log along with the bound id, whether or not a
                // row was removed.
                CloudSyncBase.Logger.Log(LoggingLevel.DataLog, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " )  SQL PARAMETERS :" +
                    GetCommandParameteresValues(ref objCommand));

                // The remaining-file count and size counters are lowered by one file and lFileSize
                // whatever number of rows the delete removed, so each call lowers them exactly
                // once.
                if (iAction == Utils.FileAction.Download)
                {
                    Utils.DecreaseDownloadRemainingFileCount();
                    Utils.DecreaseDownloadRemainingFileSize(lFileSize);
                    // The path lookup needs a local id, so the server id is translated first. A
                    // result of 0 means no local item, and the method then returns true without a
                    // refresh, even if sFilePath was supplied.
                    lItemID = GetLocalItemIDByServerID(lItemID);
                    if (lItemID == 0)
                        return true;
                }
                else
                {
                    Utils.DecreaseUploadRemainingFileCount();
                    Utils.DecreaseUploadRemainingFileSize(lFileSize);
                }  

                // For uploads lItemID is already the local id and is used directly in the lookup.
                if (string.IsNullOrEmpty(sFilePath))
                    sFilePath = GetLocalItemFullPath(Utils.FileSystemObjectType.File, lItemID);

                UtilsBase.Notify_RefreshPath(UtilsBase.msApplicationRootPath + sFilePath);

                return true;
            }
            catch (ThreadAbortException exp)
            {
            }
            catch (Exception ex)
            {
                // Any failure, including one in the counter updates or the refresh after the
                // delete has already run, is logged and returns false.
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// deletes a row from local to cloud file exception
        /// </summary>
        /// <param name="lItemID"></param>
        /// <returns>
        /// False if any of the concern operation fails
        /// else Returns True
        /// </returns>
        /// <remarks></remarks>
        public bool DeleteFileException(Utils.ExceptionTypes objExceptionType, long lItemID, string sFilePath)
        {
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                // lItemID is a LocalItemID for the local-to-cloud table and a ServerItemID for the
                // cloud-to-local table.
                if (objExceptionType == Utils.ExceptionTypes.LocalToCloudFile)
                    sSql = "DELETE From LocalToCloudFileException WHERE LocalItemID=@ItemID ; ";
                else if (objExceptionType == Utils.ExceptionTypes.CloudToLocalFile)
                    sSql = "DELETE From CloudToLocalFileException WHERE ServerItemID=@ItemID ; ";

                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lItemID;
                objCommand.ExecuteNonQuery();

                // Cloud-to-local ids are mapped to the local id for the path lookup. With no local
                // item the method returns true and skips the refresh, even when sFilePath was
                // given.
                if (objExceptionType == Utils.ExceptionTypes.CloudToLocalFile)
                {
                    lItemID = GetLocalItemIDByServerID(lItemID);
                    if (lItemID == 0)
                        return true;
                }

                if (string.IsNullOrEmpty(sFilePath))
                    sFilePath = GetLocalItemFullPath(Utils.FileSystemObjectType.File, lItemID);

                // The refresh target is the application root plus the relative path, the same as
                // in the queue delete.
                UtilsBase.Notify_RefreshPath(UtilsBase.msApplicationRootPath + sFilePath);

                return true;
            }
            catch (ThreadAbortException exp)
            {
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return true;
        }
        /// <summary>
        /// deletes a row from Cloud To Local folder exception table
        /// </summary>
        /// <param name="lServerItemID"></param>
        /// <param name="sFolderFullPath"></param>
        /// <remarks></remarks>
        public void DeleteCloudToLocalFolderException(long lServerItemID,string sFolderFullPath)
        {
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return;

                // All exception rows for the server folder are removed. The method is void, so
                // callers learn of neither a failure nor a connection that could not be set.
                sSql = "DELETE FROM CloudToLocalFolderException WHERE ServerItemID=@ServerItemID";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                objCommand.ExecuteNonQuery();              

                // Unlike the file methods, the folder path goes to the refresh as given, with no
                // application root prefix, so callers pass the full path.
                UtilsBase.Notify_RefreshPath(sFolderFullPath);              
            }
            catch (ThreadAbortException exp)
            {
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }            
        }

        /// <summary>
        /// Fetches ServerFileItem table row based on item id
        /// </summary>
        /// <param name="lServerItemID"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public DataTable GetServerFileItemDetails(long lServerItemID, ref SQLiteCommand objCommand)
        {
            // The caller owns objCommand. It must already hold the query text and an @ServerItemID
            // parameter, and it is not disposed here, so one prepared command can serve many
            // lookups.
            DataTable objDataTable = new DataTable();
            SQLiteDataReader objSqlDataReader = null;

            try
            {
                if (!SetDBConnection())
                    return objDataTable;


                // Attaching the current mobjSqlConnection on each call keeps the reused command on
                // the connection that SetDBConnection just checked.
                objCommand.Connection = mobjSqlConnection;
                // Only the value is replaced between calls; the parameter object itself comes from
                // the caller's setup.
                objCommand.Parameters["@ServerItemID"].Value = lServerItemID;

                objSqlDataReader = objCommand.ExecuteReader();
                objDataTable.Load(objSqlDataReader);
                // Closing the reader at once frees the caller's command for its next use, and the
                // close in finally covers the error path.
                objSqlDataReader.Close();
                CloudSyncBase.Logger.Log(LoggingLevel.DataLog, MethodBase.GetCurrentMethod().Name, "SQL :(" + objCommand.CommandText + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand));

                return objDataTable;
            }
            catch (Exception ex)
            {
                // Errors are logged with the caller's command text, and the table created above is
                // returned.
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + objCommand.CommandText + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                if (objSqlDataReader != null)
                {
                    objSqlDataReader.Close();
                    objSqlDataReader = null;
                }
            }

            return objDataTable;
        }

        /// <summary>
        /// Updates ServerFolderItem table LocalItemID field for the given server path
        /// </summary>
        /// <param name="sServerPath"></param>
        /// <param name="lLocalItemID"></param>
        public void UpdateServerFolderLocalItemIDByPath(string sServerPath, long lLocalItemID)
        {
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return;

                // The path match is exact, and every ServerFolderItem row with that path gets the
                // local id; matching no row is not treated as an error.
                sSql = "UPDATE ServerFolderItem SET LocalItemID=@LocalItemID WHERE Path=@Path";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Add("@Path", DbType.String).Value = sServerPath;
                objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                objCommand.ExecuteNonQuery();
                // A successful update is recorded in the data log with the path and id bound.
                CloudSyncBase.Logger.Log(LoggingLevel.DataLog, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand));

            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Fetches LocalFileItem table row based on item id
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <returns></returns>
        public string GetLocalFileName(long lLocalItemID)
        {
            string sName = string.Empty;
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return sName;

                // Matches on LocalFileItem's ID column, which holds the LocalItemID value the
                // other methods use.
                sSql = "SELECT Name FROM LocalFileItem WHERE ID=@LocalItemID";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;

                // EvalNull turns the scalar into the returned string, and the empty default stays
                // when the connection fails or the query throws.
                sName = EvalNull(objCommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return sName;
        }

        /// <summary>
        /// Fetches LocalFileItem Size Field based on item id
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <returns></returns>
        public long GetLocalFileSize(long lLocalItemID)
        {
            long lSize = 0;
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return lSize;

                sSql = "SELECT Size FROM LocalFileItem WHERE ID=@LocalItemID";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;

                // The size stays 0 when the connection cannot be set or the query throws, the same
                // as for a zero-byte file, so callers cannot tell these apart.
                lSize = EvalLong(objCommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return lSize;
        }

        /// <summary>
        /// Fetches ServerFileItem table Name field based on item id
        /// </summary>
        /// <param name="lServerItemID"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public string GetServerFileName(long lServerItemID)
        {
            string sName = string.Empty;
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return sName;

                sSql = "SELECT Name FROM ServerFileItem WHERE ServerItemID=@ServerItemID";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;

                // The empty default is returned on connection failure or error, as in the
                // local-file version.
                sName = EvalNull(objCommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return sName;
        }

        /// <summary>
        /// Fetches ServerFileItem table Size field based on item id
        /// </summary>
        /// <param name="lServerItemID"></param>
        /// <returns></returns>
        public long GetServerFileSize(long lServerItemID)
        {
            long lSize = 0;
            SQLiteCommand objCommand = null;
            string sSql = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return lSize;

                sSql = "SELECT Size FROM ServerFileItem WHERE ServerItemID=@ServerItemID";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;

                // 0 is returned on connection failure or error, which also matches an empty server
                // file.
                lSize = EvalLong(objCommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }

            return lSize;
        }
        /// <summary>
        /// Update server fileitem detail.
        /// 
        /// To avoid duplicate server ids, the LocalItemID is only set
        /// if the server item does not already have a LocalItemID.
        /// </summary>
        /// <param name="lOrgServerItemID"></param>
        /// <param name="lLocalItemID"></param>
        /// <returns></returns>
        public bool UpdateServerFileItemDetails(long lOrgServerItemID, long lLocalItemID)
        {
            SQLiteCommand objCommand = null;
            SQLiteDataReader objRdr = null;
            // Both stay 0 when no row is found, so an absent server item is handled like one
            // without a local id.
            long lFetchedServerItemID = 0, lFetchedLocalItemID = 0;
            string sSql = string.Empty;
            try
            {
                CloudSyncBase.Logger.Log(LoggingLevel.DataLog, MethodBase.GetCurrentMethod().Name, string.Format("Gets lServerItemID:{0},   lLocalItemID:{1}  for processing.", lOrgServerItemID, lLocalItemID));
                if (!SetDBConnection())
                    return false;

                //Note: *Check for the lServerItemID exist and if it has any local item id;
                sSql = "SELECT ServerItemID, LocalItemID FROM ServerFileItem WHERE ServerItemID=@ServerItemID ";
                objCommand = new SQLiteCommand(sSql, mobjSqlConnection);
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lOrgServerItemID;

                // Only the first row of the result is examined.
                objRdr = objCommand.ExecuteReader();

                if (objRdr.Read())
                {
                    lFetchedServerItemID = objRdr.GetInt64(objRdr.GetOrdinal("ServerItemID"));
                    // GetInt64 reads LocalItemID directly, so a NULL in that column raises an
                    // exception that ends in the catch and returns false.
                    lFetchedLocalItemID = objRdr.GetInt64(objRdr.GetOrdinal("LocalItemID"));
                }

                // The reader is closed before the same command is reused for the UPDATE, because a
                // command cannot run another statement while its reader is open.
                objRdr.Close();

                // The LocalItemID is written only when the stored value is 0 and the new one is
                // positive. Example: server item 40 stored with 0 and called with 15 becomes 15.
                // If it already holds 22, or the caller passes 0, nothing changes and true is
                // still returned.
                if (lFetchedLocalItemID == 0 && lLocalItemID > 0)
                {
                    sSql = "UPDATE ServerFileItem SET LocalItemID=@LocalItemID WHERE ServerItemID=@ServerItemID ";
                    objCommand.CommandText = sSql;
                    // The @ServerItemID bound for the SELECT stays on the reused command, so only
                    // @LocalItemID is added for the UPDATE.
                    objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                    objCommand.ExecuteNonQuery();
                    CloudSyncBase.Logger.Log(LoggingLevel.DataLog, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand));
                }
                // True means no error occurred, not that a row changed. An absent server item also
                // passes the check above, and the UPDATE then matches no row.
                return true;
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.CriticalError, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                // The reader is closed again here in case an exception skipped the earlier close.
                if (objRdr != null)
                {
                    objRdr.Close();
                    objRdr = null;
                }
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }
        }
    }
}
