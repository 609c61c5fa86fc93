/*
 * Reads and updates the SQLite sync database for both directions of sync: server file checksums,
 * local sync-status flags, exception tables, upload and download resume offsets, the
 * server-to-local file mapping, and folder lookups by path or inode. Most methods follow the same
 * shape. SetDBConnection prepares the shared mobjSqlConnection, a parameterized SQLiteCommand is
 * built on it, any failure is logged with the SQL text and bound parameter values, and the command
 * is disposed in finally. IsSynced = 2 is the value these methods write to request another pass,
 * and the value they test for to find such pending rows. Folder IDs resolved by path are cached in
 * the static objParentPaths, which every DbHandler instance shares.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Threading;

using CloudSyncBase;

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {
        /// <summary>
        /// Cache from a folder's full path to its LocalFolderItem ID, filled only by
        /// GetLocalItemIdForFolder. Because it is static, all DbHandler instances and threads using
        /// them see the same entries. A cached ID is rechecked with IsFolderExists before it is
        /// reused.
        /// </summary>
        public static CustomDictionary<string, long> objParentPaths = new CustomDictionary<string, long>();

        private static int miLocalToCloudChunkSize = 1000;

        // SQL uses "Constraint Failed". Not Applicable for MySQL
        private static string mConstraintFailed = "constraint failed";

        #region Server To Local

        /// <summary>
        /// This method is used to update file item Checksum
        /// </summary>
        /// <param name="ServerItemID">Cloud itemId</param>
        /// <param name="sCheckSum">Checksum value</param>
        /// <returns>successfull update or not</returns>
        public bool UpdateServerFileItemChecksum(long ServerItemID, string sCheckSum, long lFileSize, string sFileName)
        {
            SQLiteCommand objSqlCommand = null;
            string sSQL = string.Empty;
            try
            {
                // If the connection cannot be prepared, the method returns false without running
                // the update, so callers cannot tell this case from a failed statement.
                if (!SetDBConnection())
                {
                    return false;
                }

                // Checksum, size and name are written in one statement so the stored checksum
                // matches the size and name beside it. If no row has this ServerItemID, nothing
                // changes and the method still returns true.
                sSQL = "UPDATE ServerFileItem SET CheckSum=@CheckSum,Size=@Size,Name=@Name WHERE ServerItemID=@ServerItemID ";

                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSqlCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = ServerItemID;
                objSqlCommand.Parameters.Add("@CheckSum", DbType.String).Value = sCheckSum;
                objSqlCommand.Parameters.Add("@Size", DbType.Int64).Value = lFileSize;
                objSqlCommand.Parameters.Add("@Name", DbType.String).Value = sFileName;

                objSqlCommand.ExecuteNonQuery();

                // The verbose log is written only after a successful execute.
                // GetCommandParameteresValues takes the command by ref and expands the bound
                // values into the message.
                Logger.Log(LoggingLevel.Verbose, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand));

            }
            catch (ThreadAbortException)
            {

            }
            catch (Exception ex)
            {
                // Any other failure is logged with the same SQL and parameter dump and reported as
                // false.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);
                return false;
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }
            // Reached after a successful execute, whether or not a row actually matched.
            return true;
        }

        /// <summary>
        /// This method is used to process Reset Local Item SynStatus
        /// </summary>
        public void ResetLocalItemSyncStatusForFullSync()
        {
            SQLiteCommand objSqlCommand = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                {
                    return;
                }
                // Two statements in one command flag every local folder row and every local file
                // row with IsSynced = 2. There is no WHERE clause, so the whole local tree becomes
                // pending for the next pass.
                sSQL = "UPDATE LocalFolderItem SET IsSynced=2;UPDATE LocalFileItem SET IsSynced=2;";
                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);

                objSqlCommand.ExecuteNonQuery();

                Logger.Log(LoggingLevel.Verbose, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand));
            }
            catch (Exception ex)
            {
                // Errors are only logged. The method returns nothing, so callers cannot learn
                // whether the flags were set.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }
        }

    	/// <summary>
    	/// Returns the ServerItemIDs of rows flagged IsSynced = 2 in one of the cloud-to-local
    	/// exception tables. CloudToLocalFile selects the file table, and every other value selects
    	/// the folder table. Every path ends in ToArray(), so the result is never null. It is empty
    	/// when the connection fails, and may be empty or partly filled after a logged error.
    	/// </summary>
    	internal long[] GetCloudtoLocalException(Utils.ExceptionTypes objExceptionType)
    	{
    		SQLiteCommand objSqlCommand = null;
    		SQLiteDataReader objDataReader = null;

			DataTable objExceptionItems = new DataTable();

			// {0} is filled below with one of two literal table names, because a table name cannot
			// be bound as a parameter.
			string sSql = "SELECT ServerItemID FROM {0} Where IsSynced = 2";

			List<long> itemIDList = new List<long>(); 

    		try
    		{
				if (!SetDBConnection())
				{
					return itemIDList.ToArray();
				}

				if(objExceptionType == Utils.ExceptionTypes.CloudToLocalFile)
				{
					sSql = string.Format(sSql,"CloudToLocalFileException");
				}
				else
				{
					sSql = string.Format(sSql, "CloudToLocalFolderException");
				}

				objSqlCommand = new SQLiteCommand(sSql, mobjSqlConnection);
				objDataReader = objSqlCommand.ExecuteReader();

				// The rows are buffered into a DataTable and the reader is closed before the loop,
				// so EvalLong converts plain DataRow values rather than reading from a live
				// reader.
				objExceptionItems.Load(objDataReader);
				objDataReader.Close();

				foreach(DataRow dr in objExceptionItems.Rows)
				{
					itemIDList.Add(EvalLong(dr["ServerItemID"]));
				}

				return itemIDList.ToArray();
			}
    		catch (Exception objException)
    		{
				Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSql + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), objException);
			}
			finally
    		{
    			if(objDataReader != null)
    			{
					objDataReader.Close();
					objDataReader = null;
				}
      
				if (objSqlCommand != null)
				{
					objSqlCommand.Dispose();
				}
			}
			return itemIDList.ToArray();
		}


        #endregion

        #region Local To Server
        /// <summary>
        /// Plain holder for one local file's path, checksum, physical path, created and modified
        /// times stored as Int64, size and row ID. It has no behavior of its own.
        /// </summary>
        internal class FileItemDetail
        {
            public string FullPath;
            public string CheckSum;
            public string PhysicalPath;
            public Int64 CreatedDate;
            public Int64 ModifiedDate;
            public Int64 Size;
            public Int64 ID;
        }

        /// <summary>
        /// This method is used to remove deleted items before a sync folder move.
        /// </summary>
        /// <returns>Boolean status</returns>
        public bool ProcessItemsForSyncFolderMove()
        {
            SQLiteCommand objSqlCommand = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                {
                    return false;
                }

                // Permanently removes the folder rows and file rows already marked IsDeleted = 1,
                // so only live items remain when the sync folder is moved. Both deletes go to
                // SQLite as one command text.
                sSQL = "DELETE FROM LocalFolderItem WHERE IsDeleted=1; DELETE FROM LocalFileItem WHERE IsDeleted=1;";
                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSqlCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);

                // Any error is logged and reported as false. The method returns true only after
                // the command executes.
                return false;
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }
            return true;
        }

        

        /// <summary>
        /// This method is used to get item having local to cloud exceptions
        /// </summary>
        /// <returns>Datatable having exception items</returns>
        public DataTable GetAllExceptionItems()
        {
            SQLiteDataReader objDataReader = null;
            DataTable objExceptionItems = new DataTable();

            SQLiteCommand objSqlCommand = null;
            string sSQL = string.Empty;

            try
            {
                // Sets the DB Connection object with the specified connection string
                if (!SetDBConnection())
                {
                    // When the connection cannot be prepared, the caller receives an empty
                    // DataTable with no columns. After a logged error the table may be empty or
                    // partly loaded.
                    return objExceptionItems;
                }

                // The seven listed columns come from the view v_ExceptionItems. IsSynced is among
                // them, and IsExceptionReprocessInProgress tests the same column to detect pending
                // reprocessing.
                sSQL = "SELECT ItemID, Name, FullPath, ExceptionType, ExceptionMessage, IsSynced, ShowBrowseLink FROM v_ExceptionItems";

                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objDataReader = objSqlCommand.ExecuteReader();

                objExceptionItems.Load(objDataReader);
            }
            catch (Exception objException)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), objException);
            }
            finally
            {
                if (objDataReader != null)
                {
                    objDataReader.Close();
                    objDataReader = null;
                }

                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                    objSqlCommand = null;
                }
            }
            return objExceptionItems;
        }

        /// <summary>
        /// To Re-Process Exceptions 
        /// </summary>
        /// <param name="lItemID">ItemID of the exception item</param>
        /// <param name="exceptionType">The exceptionType</param>
        public void SubmitReSyncRequest(long lItemID, Utils.ExceptionTypes exceptionType)
        {
            SQLiteCommand objSqlCommand = null;
            string sSQL = string.Empty;

            try
            {
                // Sets the DB Connection object with the specified connection string
                if (!SetDBConnection())
                {
                    return;
                }

                // The command is created before its text is known so that the @KEY parameter can
                // be added inside the switch. CommandText is assigned after the switch.
                objSqlCommand = new SQLiteCommand(mobjSqlConnection);

                // Template: {0} is the table, {1} the key column, and {2} an optional extra
                // statement. For CloudToLocalFolder it becomes "UPDATE CloudToLocalFolderException
                // SET IsSynced = 2 WHERE ServerItemID = @ItemID;" followed by the Preference
                // update.
                sSQL = "UPDATE {0} SET IsSynced = 2 WHERE {1} = @ItemID; {2}";
                // Sets the preference row named by @KEY to 1, but only if it is not already 1, so
                // repeated requests leave an already-set row unchanged.
                string sCommonSql = "UPDATE Preference SET [Value]=1 WHERE [Key]=@KEY AND [Value]<>1; ";

                switch (exceptionType)
                {
                    case Utils.ExceptionTypes.CloudToLocalFolder:
                        sSQL = string.Format(sSQL, "CloudToLocalFolderException", "ServerItemID", sCommonSql);
                        objSqlCommand.Parameters.Add("@KEY", DbType.String).Value = "REPROCESS_SERVER_EXCEPTION";
                        break;
                    case Utils.ExceptionTypes.CloudToLocalFile:
                        sSQL = string.Format(sSQL, "CloudToLocalFileException", "ServerItemID", sCommonSql);
                        // For a cloud file, the stored server checksum is also set to NULL, so no
                        // old checksum remains to compare against on the next pass.
                        sSQL += " Update ServerFileItem Set CheckSum=Null Where ServerItemID = @ItemID; ";
                        objSqlCommand.Parameters.Add("@KEY", DbType.String).Value = "REPROCESS_SERVER_EXCEPTION";
                        break;
                    // Local-to-cloud items are flagged directly on their LocalFolderItem or
                    // LocalFileItem row by ID. {2} is empty here, so no Preference statement runs
                    // and no @KEY parameter is added.
                    case Utils.ExceptionTypes.LocalToCloudFolder:
                        sSQL = string.Format(sSQL, "LocalFolderItem", "ID", "");
                        break;
                    case Utils.ExceptionTypes.LocalToCloudFile:
                        sSQL = string.Format(sSQL, "LocalFileItem", "ID", "");
                        break;
                }

                objSqlCommand.CommandText = sSQL;

                // @ItemID is bound once and used by every statement in the batch, including the
                // ServerFileItem update in the cloud file case.
                objSqlCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lItemID;
                objSqlCommand.ExecuteNonQuery();
            }
            catch (Exception objException)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), objException);
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }
        }


        /// <summary>
        /// This method is used to check whether item is exists in CloudToLocalFolderException Table
        /// </summary>
        /// <param name="lServerItemID">Server ItemID</param>
        /// <returns>true: if it is exists else false</returns>
        public bool IsExistsInCloudToLocalFolderException(long lServerItemID)
        {
            SQLiteCommand objSqlCommand = null;
            bool bIsExists = false;
            string sSQL = string.Empty;

            try
            {
                // Sets the DB Connection object with the specified connection string
                if (!SetDBConnection())
                {
                    return bIsExists;
                }

                // Only rows flagged IsSynced = 2 count. A folder whose exception is recorded but
                // not flagged for reprocessing gives false.
                sSQL = "SELECT 1 FROM CloudToLocalFolderException WHERE ServerItemID = @ServerItemID AND IsSynced = 2";

                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSqlCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;

                // A match yields the value 1. With no row, ExecuteScalar returns null, which is
                // passed through EvalInt and compared with 1. A connection failure or logged error
                // leaves the result false.
                bIsExists = EvalInt(objSqlCommand.ExecuteScalar()) == 1;

            }
            catch (Exception objException)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), objException);
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                    objSqlCommand = null;
                }
            }
            return bIsExists;
        }


        // This method is used to check whether any one of the exceptions is being reprocessed or not
        public bool IsExceptionReprocessInProgress()
        {
            SQLiteCommand objSqlCommand = null;
            bool bIsExists = false;
            string sSQL = string.Empty;

            try
            {
                // Sets the DB Connection object with the specified connection string
                if (!SetDBConnection())
                {
                    // A connection failure gives false, the same answer as "nothing in progress".
                    return bIsExists;
                }

                // LIMIT 1 stops at the first pending row. The answer is true if at least one
                // exception of any kind in v_ExceptionItems is flagged IsSynced = 2.
                sSQL = "SELECT 1 FROM v_ExceptionItems WHERE IsSynced = 2 LIMIT 1";

                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                bIsExists = EvalInt(objSqlCommand.ExecuteScalar()) == 1;
            }
            catch (Exception objException)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), objException);
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                    objSqlCommand = null;
                }
            }
            return bIsExists;
        }

        /// <summary>
        /// This method is used to get local item checksum
        /// </summary>
        /// <param name="lLocalItemID">Local File ItemID</param>
        /// <returns>Checksum value</returns>
        public string GetLocalItemChecksum(long lLocalItemID)
        {
            SQLiteCommand objSqlCommand = null;
            // An empty string is returned when the connection fails or an error is logged.
            string sCheckSum = string.Empty;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                {
                    return sCheckSum;
                }

                // Looks up the stored checksum by LocalFileItem ID. ExecuteScalar gives null both
                // when no row matches and when the column is NULL, and EvalNull converts either
                // case.
                sSQL = "SELECT CheckSum FROM LocalFileItem WHERE ID=@LocalItemID";
                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSqlCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;

                sCheckSum = EvalNull(objSqlCommand.ExecuteScalar());

            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }
            return sCheckSum;
        }


        /// <summary>
        /// This method updates start offset of specific local/server Id
        /// </summary>
        /// <param name="iAction">Upload/Downlaod Action</param>
        /// <param name="lItemID">Item ID</param>
        /// <param name="lStartPostion">Start Offset</param>
        /// <returns>true if updated successfully else false</returns>
        public bool UpdateStartPositionUplDwl(Utils.FileAction iAction, long lItemID, long lStartPostion)
        {
            SQLiteCommand objSqlCommand = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                {
                    return false;
                }

                // Upload offsets are keyed by LocalItemID in UploadEventQueue, and download
                // offsets by ServerItemID in DownloadEventQueue. lItemID must therefore be the
                // kind of ID that matches iAction.
                if (iAction == Utils.FileAction.Upload)
                {
                    sSQL = "UPDATE UploadEventQueue SET StartPosition=@StartPostion WHERE LocalItemID=@ItemID ";
                }
                else if (iAction == Utils.FileAction.Download)
                {
                    sSQL = "UPDATE DownloadEventQueue SET StartPosition=@StartPostion WHERE ServerItemID=@ItemID ";
                }
                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSqlCommand.Parameters.Add("@ItemID", DbType.Int64).Value = lItemID;
                objSqlCommand.Parameters.Add("@StartPostion", DbType.Int64).Value = lStartPostion;

                // Every queue row with that ID receives the same StartPosition. If no row matched,
                // the method still returns true.
                objSqlCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);

                return false;
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// This method is used to update ServerItem with Local Item Mapping.
        /// </summary>
        /// <param name="lServerFileId">Server Item ID</param>
        /// <param name="lLocalFileId">Local Item ID</param>
        /// <returns></returns>
        public bool UpdateServerFileItemLocalMapping(long lServerFileId, long lLocalFileId, SQLiteConnection objParamConnection = null)
        {
            SQLiteCommand objSqlCommand = null;
            SQLiteConnection objSqlConnection = null; //Proper connection object to be used - multi threaded environment 

            string sSQL = string.Empty;
            try
            {
                // A connection supplied by the caller is used as is, and SetDBConnection is
                // skipped. This lets a caller run the update on its own connection instead of the
                // shared mobjSqlConnection.
                if (objParamConnection != null)
                {
                    objSqlConnection = objParamConnection;
                }
                else
                {
                    if (!SetDBConnection())
                    {
                        return false;
                    }
                    objSqlConnection = mobjSqlConnection;
                }

                // Links the server file row to its local file row. GetLocalItemIDByServerID reads
                // this mapping back.
                sSQL = "UPDATE ServerFileItem SET LocalItemID=@LocalItemID WHERE ServerItemID=@ServerItemID";
                objSqlCommand = new SQLiteCommand(sSQL, objSqlConnection);
                objSqlCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerFileId;
                objSqlCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalFileId;

                objSqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);

                return false;
            }
            finally
            {
                // Only the command is disposed. The connection, whether passed in or shared, is
                // left open for whoever owns it.
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns whether folder has been uploaded or not to the DB.
        /// </summary>
        /// <param name="lLocalItemID">Local item id of the folder that needs to be checked.</param>
        /// <returns>true if its uploaded else false.</returns>
        public bool IsFolderExists(long lLocalItemID)
        {
            SQLiteCommand objSqlCommand = null;

            string sSQL = string.Empty;
            bool bFldExists = false;
            try
            {
                if (!SetDBConnection())
                {
                    return bFldExists;
                }

                // Tests only whether a LocalFolderItem row with this ID is present.
                // GetLocalItemIdForFolder relies on this check to validate IDs it has cached.
                sSQL = "SELECT 1 Result FROM LocalFolderItem Where ID = @LocalItemID";

                // Prepare command object to invoke DB operation
                // Input Parameters
                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSqlCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;

                // SELECT 1 yields 1 when the row exists. A missing row, a connection failure or a
                // logged error leaves the result false.
                if (EvalLong(objSqlCommand.ExecuteScalar()) > 0)
                {
                    bFldExists = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }
            return bFldExists;
        }

        /// <summary>
        /// This method will return the file item whose checksum is to be calculated.
        /// </summary>
        /// <param name="lsAttemptedFileIDs"></param>
        /// <returns></returns>
        internal long GetNextFileForCalcChecksum(List<long> lsAttemptedFileIDs)
        {
            SQLiteCommand objSqlCommand = null;
            string sSQL = string.Empty;
            long lFileID = 0;
            try
            {
                if (!SetDBConnection())
                {
                    return lFileID;
                }

                objSqlCommand = new SQLiteCommand();
                objSqlCommand.Connection = mobjSqlConnection;

                // Adds one numbered parameter per attempted ID, so the exclusion list is bound
                // rather than spliced into the SQL. For example, IDs {7, 12} produce @LocalID0 = 7
                // and @LocalID1 = 12, and the text "@LocalID0,@LocalID1," before the trailing
                // comma is removed.
                StringBuilder sbFilterClause = new StringBuilder();
                int iCount = 0;
                string sParam = string.Empty;
                foreach (Int64 iFileID in lsAttemptedFileIDs)
                {
                    sParam = "@LocalID" + iCount++;
                    objSqlCommand.Parameters.Add(sParam, DbType.Int64).Value = iFileID;
                    sbFilterClause.Append(sParam + ",");
                }

                // Removes the trailing comma. For an empty list nothing was appended, and the
                // query below adds no NOT IN clause at all.
                if (sbFilterClause.Length > 0)
                {
                    sbFilterClause.Remove(sbFilterClause.Length - 1, 1);
                }

                // Picks one file that has no checksum yet, largest Size first. The file must
                // either be flagged IsSynced = 2 or have no local-to-cloud file exception, and
                // must not be in the attempted list. With IDs {7, 12} the {0} slot becomes "AND ID
                // NOT IN(@LocalID0,@LocalID1)". The exclusion list is what stops repeated calls
                // from returning a file that was already tried.
                sSQL = string.Format("SELECT ID FROM LocalFileItem WHERE CHECKSUM IS NULL"
                                    + " AND (IsSynced=2 OR ID NOT IN (SELECT LocalItemID FROM LocalToCloudFileException))"
                                    + " {0}"
                                    + " ORDER BY Size DESC LIMIT 1",
                                (lsAttemptedFileIDs.Count > 0 ? string.Format("AND ID NOT IN({0})", sbFilterClause.ToString()) : string.Empty)
                               );
                objSqlCommand.CommandText = sSQL;
                // lFileID stays 0 on a connection failure or logged error. With no matching row,
                // ExecuteScalar returns null, which is passed to EvalLong.
                lFileID = EvalLong(objSqlCommand.ExecuteScalar());

            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }

            return lFileID;
        }

        /// <summary>
        /// This method will return Local Item ID for a given server item id
        /// </summary>
        /// <param name="lServerItemID">Server Item ID</param>
        /// <returns>Local Item ID</returns>
        public long GetLocalItemIDByServerID(long lServerItemID)
        {
            // 0 is returned when the connection fails or an error is logged.
            long lLocalItemID = 0;
            SQLiteCommand objSqlCommand = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                {
                    return lLocalItemID;
                }

                // Reads the ServerFileItem.LocalItemID written by
                // UpdateServerFileItemLocalMapping. The scalar goes through EvalInt and is widened
                // to long on assignment.
                sSQL = "SELECT LocalItemID FROM ServerFileItem WHERE ServerItemID=@ServerItemID";

                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSqlCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                lLocalItemID = EvalInt(objSqlCommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }
            return lLocalItemID;
        }

        /// <summary>
        /// This method is used to check whether item is exists in LocalToCloudFolderException Table
        /// </summary>
        /// <param name="lLocalItemID">Local DB ItemID</param>
        /// <returns>true: if it is exists else false</returns>
        public bool IsExistsInLocalToCloudFolderException(long lLocalItemID, ref string sException)
        {
            SQLiteCommand objSqlCommand = null;
            bool bIsExists = false;
            string sSQL = string.Empty;

            try
            {
                // Sets the DB Connection object with the specified connection string
                if (!SetDBConnection())
                {
                    return bIsExists;
                }

                // Unlike the cloud-to-local check, this query ignores IsSynced. It also returns
                // the stored message through the ref parameter.
                sSQL = "SELECT ExceptionMessage FROM LocalToCloudFolderException WHERE LocalItemID = @LocalItemID";

                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSqlCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;

                sException = EvalNull(objSqlCommand.ExecuteScalar());
                // Existence is inferred from the message text, so a row whose ExceptionMessage is
                // NULL or empty counts as absent. sException is overwritten only when the query
                // runs. On a connection failure it keeps the caller's value.
                bIsExists = !string.IsNullOrEmpty(sException);

            }
            catch (Exception objException)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), objException);
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                    objSqlCommand = null;
                }
            }
            return bIsExists;
        }

        /// <summary>
        /// This method is used to check data base path have been sync folder..
        /// </summary>
        /// <param name="sPath">Folder path</param>
        /// <returns>true: sync folder not exists else false</returns>
        public bool CleanFolderPath(string sPath)
        {
            // true means no sync folder lies beneath sPath. true is also returned when the
            // connection cannot be prepared, while a logged error returns whatever value had been
            // reached.
            bool bResult = true;

            SQLiteCommand oSqlCommand = null;
            string sSQL = string.Empty;

            try
            {
                if(!SetDBConnection())
                {
                    return bResult;
                }

                // Joins LocalPath and LocalPhysicalPath and matches anything beneath sPath
                // followed by a backslash. For example, sPath "C:\Data" gives the pattern
                // "C:\Data\%", which matches "C:\Data\Sync" but not "C:\DataOld". In SQLite, ||
                // with a NULL operand yields NULL, so such a row never matches.
                sSQL = "SELECT 1 FROM SyncFolder WHERE (LocalPath || LocalPhysicalPath) LIKE @Path || '\\%' LIMIT 1";
                oSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);

                oSqlCommand.Parameters.Add("@Path", DbType.String).Value = sPath;
                if(EvalLong(oSqlCommand.ExecuteScalar()) > 0)
                {
                    bResult = false;
                }
                
                if(bResult)
                {
                    // Runs only when no sync folder is nested under the path. It removes the
                    // folder's own LocalFolderItem row, found in v_ItemPath by exact FullPath. The
                    // same command and its @Path parameter are reused with the new text.
                    sSQL = "DELETE FROM LocalFolderItem WHERE ID IN (SELECT ID FROM v_ItemPath WHERE FullPath= @Path)";
                    oSqlCommand.CommandText = sSQL;
                    
                    oSqlCommand.ExecuteNonQuery();
                }
            }
            catch(Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref oSqlCommand), ex);
            }
            finally
            {
                if (oSqlCommand != null)
                {
                    oSqlCommand.Dispose();
                }
            }

            return bResult;
        }

        /// <summary>
        /// This method returns the LocalItemId for the specified folder.
        /// </summary>
        /// <param name="sFullPath"></param>
        /// <returns></returns>
        public long GetLocalItemIdForFolder(string sFullPath)
        {
			long itemId = 0;
            
			//if the folder id is locally cached then use that value
            if (objParentPaths.ContainsKey(sFullPath))
            {
				// A cached ID is trusted only after IsFolderExists confirms that its
				// LocalFolderItem row still exists. That call also prepares the connection used by
				// the base lookup below.
				itemId = objParentPaths[sFullPath];
                
                if (!IsFolderExists(itemId))
                {
                    // The cached row is gone, so the ID is resolved again through
                    // GetLocalItemIdForFolderBase, which receives mobjSqlConnection by ref. The
                    // result is stored under the same path.
                    itemId = base.GetLocalItemIdForFolderBase(ref mobjSqlConnection, sFullPath);
                    objParentPaths.Add(sFullPath, itemId);
                }
            }
            else
            {
				// This is added instead of direct usage of getLocalItemIdForFolder method 
				// to handle sync folders having same name
				itemId = base.GetLocalItemIdForFolderBase(ref mobjSqlConnection, sFullPath);
				// On a cache miss, the result of the base lookup is stored in the shared cache
				// without being checked first.
				objParentPaths.Add(sFullPath, itemId);
            }

			// This method itself never calls SetDBConnection and does no logging. Any exception
			// from the lookups reaches the caller.
			return itemId;
		}

        /// <summary>
        /// This method returns the localItem path based on the item inode 
        /// </summary>
        /// <param name="iItemType"></param>
        /// <param name="sInode"></param>
        /// <returns></returns>
        public DataTable GetLocalItemPathByInode(Utils.FileSystemObjectType iItemType, string sInode)
        {
            // Every row with a matching inode is returned, so the table can hold more than one
            // item. It is empty when the connection fails or an error is logged.
            DataTable objDataTable = new DataTable();
            SQLiteCommand objSqlCommand = null;
            SQLiteDataReader objDataReader = null;

            string sSQL = string.Empty;

            try
            {
                if(!SetDBConnection())
                {
                    return objDataTable;
                }

                // Folders are read straight from v_ItemPath by inode. Files are joined to their
                // parent's v_ItemPath row, and the file name is appended after a backslash. For
                // example, a parent FullPath of "C:\Sync\Docs" and a file "a.txt" give
                // "C:\Sync\Docs\a.txt".
                if(iItemType == Utils.FileSystemObjectType.Directory)
                {
                    sSQL = "SELECT ID,FullPath FROM v_ItemPath WHERE inode=@inode";
                }
                else
                {
                    sSQL = "SELECT FI.ID ID,(VFI.FullPath|| '\\' || FI.Name) FullPath FROM v_ItemPath VFI INNER JOIN LocalFileItem FI " +
                                "ON FI.ParentItemID=VFI.ID AND FI.inode=@inode ";
                }
                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                // The inode is compared as a string, so callers must pass it in the same text form
                // in which it was stored.
                objSqlCommand.Parameters.Add("@inode", DbType.String).Value = sInode;
                    
                objDataReader = objSqlCommand.ExecuteReader();
                objDataTable.Load(objDataReader);
            }
            catch (ThreadAbortException)
            {
            }

            catch (Exception objException)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), objException);
            }
            finally
            {
                if (objDataReader != null)
                {
                    objDataReader.Close();
                    objDataReader = null;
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
        /// This method helps in getting update to date information from server for failure items during local to cloud upload
        /// It resets the updated item sync status to 0 so that sync can be performed correctly
        /// </summary>
        /// <param name="lLocalItemID">Local ItemID</param>
        public bool ResetLocalItemSyncStatus(Utils.FileSystemObjectType iItemType, long lLocalItemID)
        {
            SQLiteCommand objSqlCommand = null;
            string sSQL = string.Empty;

            try
            {
                if (!SetDBConnection())
                {
                    return false;
                }

                if (iItemType == Utils.FileSystemObjectType.Directory)
                {
                    // Only a row currently flagged IsSynced = 2 moves to 0. Rows in any other
                    // state are left alone.
                    sSQL = "UPDATE LocalFolderItem SET IsSynced=0 WHERE ID=@ID AND IsSynced=2";
                }
                else
                {
                    sSQL = "UPDATE LocalFileItem SET IsSynced=0 WHERE ID=@ID AND IsSynced=2";

                }
                objSqlCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objSqlCommand.Parameters.Add("@ID", DbType.Int64).Value = lLocalItemID;

                // If no flagged row matched, nothing changes and the method still returns true.
                // Only a connection failure or an exception gives false.
                objSqlCommand.ExecuteNonQuery();

                Logger.Log(LoggingLevel.Verbose, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand));

            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objSqlCommand), ex);

                return false;
            }
            finally
            {
                if (objSqlCommand != null)
                {
                    objSqlCommand.Dispose();
                }
            }
            return true;
        }

        #endregion
    }
}
