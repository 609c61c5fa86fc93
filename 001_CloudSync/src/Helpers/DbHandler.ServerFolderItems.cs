/*
 * Reads and writes the sync state kept in SQLite: the configured sync folders, local file and
 * folder rows built by walking the disk, server folder rows keyed by server item id, and their
 * cascaded deletes. Each database method calls SetDBConnection, runs parameterized SQLiteCommands
 * on the shared mobjSqlConnection, and disposes its command and reader in finally. Errors are
 * logged with the SQL text and its parameter values, then reported as false or as an empty or
 * partial result rather than thrown. Server folder rows are linked to local rows through
 * LocalItemID, and subtrees are found by matching on path prefix. ClearPreviousUserData rebuilds
 * the whole sync schema from scratch.
 */
using CloudSync.CloudSync_SyncAPI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using CloudSyncBase;

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {
        #region Get Databse Items
        /// <summary>
        /// Returns the sync folders, leaving out rows flagged deleted unless bIncludeDeleted is
        /// true. Rows are appended as they are read, so a failure partway through returns the rows
        /// read so far, and a connection failure returns an empty list.
        /// </summary>
        public List<SyncFolder> GetLocalSyncFolderList(bool bIncludeDeleted)
        {
            List<SyncFolder> objList = new List<SyncFolder>();
            SQLiteCommand objCommand = null;
            SQLiteDataReader objSQLiteDataReader = null;
            string sSQL = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return objList;

                sSQL = " SELECT ID, UserName, ServerPath, LocalPath, LocalPhysicalPath, Permission, SyncDirection, IsDeleted, DeviceItemsListID,DisableDelete FROM SyncFolder ";
                if (!bIncludeDeleted)
                {
                    // Under SQL comparison rules a row whose IsDeleted is NULL also fails this
                    // test and is left out, while any value other than 1 is kept.
                    sSQL += " Where IsDeleted <> 1 ";
                }
                objCommand = new SQLiteCommand(sSQL, mobjSqlConnection);

                objSQLiteDataReader = objCommand.ExecuteReader();

                while (objSQLiteDataReader.Read())
                {
                    // Every column is read with a typed getter, so a NULL in any selected column
                    // throws, ends the loop and leaves only the earlier rows in the list.
                    objList.Add(new SyncFolder
                    {
                        ID = objSQLiteDataReader.GetInt64(objSQLiteDataReader.GetOrdinal("ID")),
                        UserName = objSQLiteDataReader.GetString(objSQLiteDataReader.GetOrdinal("UserName")),
                        ServerPath = objSQLiteDataReader.GetString(objSQLiteDataReader.GetOrdinal("ServerPath")),
                        LocalPath = objSQLiteDataReader.GetString(objSQLiteDataReader.GetOrdinal("LocalPath")),
                        LocalPhysicalPath = objSQLiteDataReader.GetString(objSQLiteDataReader.GetOrdinal("LocalPhysicalPath")),
                        Permission = Convert.ToChar(objSQLiteDataReader.GetString(objSQLiteDataReader.GetOrdinal("Permission"))),
                        SyncDirection = objSQLiteDataReader.GetInt16(objSQLiteDataReader.GetOrdinal("SyncDirection")),
                        IsDeleted = objSQLiteDataReader.GetInt16(objSQLiteDataReader.GetOrdinal("IsDeleted")),
                        DeviceItemsListID = objSQLiteDataReader.GetInt64(objSQLiteDataReader.GetOrdinal("DeviceItemsListID")),
                        DisableDelete = objSQLiteDataReader.GetInt16(objSQLiteDataReader.GetOrdinal("DisableDelete"))
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                // The reader is closed before its command is disposed, and this happens on both
                // the success and failure paths.
                if (objSQLiteDataReader != null)
                {
                    objSQLiteDataReader.Close();
                    objSQLiteDataReader = null;
                }
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }
            return objList;
        }
        #endregion

        #region Create Upsert Local Items
        /// <summary>
        /// Walks a folder tree depth-first and registers its files and subfolders in the local
        /// tables. Each folder's new local id becomes the parent id for its children. When
        /// bProcessFolder is false the starting folder itself is not upserted, and its files attach
        /// directly to lFolderParentItemID. Recursive calls always pass true.
        /// </summary>
        public void ProcessRootItems(DirectoryInfo dinfoSourceDir, string sLastFolderName, long lFolderParentItemID, bool bProcessFolder)
        {
            long lItemID = 0;
            try
            {
                // If the trimmed FullName differs from sLastFolderName, the folder is re-resolved
                // from sLastFolderName, and the walk stops quietly when that path does not exist.
                // Recursive calls pass directory.FullName, so normally no rebuild happens.
                if (dinfoSourceDir.FullName.Trim() != sLastFolderName)
                {
                    dinfoSourceDir = new DirectoryInfo(sLastFolderName);
                    if (!dinfoSourceDir.Exists)
                        return;
                }

                if (bProcessFolder)
                    lItemID = UpsertLocalFolderItemDetails(lFolderParentItemID, false, ref dinfoSourceDir);
                else
                    lItemID = lFolderParentItemID;
                // Files are handled before subfolders, so a folder's files are registered before
                // anything deeper in the tree.
                FileInfo[] files = dinfoSourceDir.GetFiles();

                for (int i = 0; i < files.Length; i++)
                {
                    FileInfo fiinfoFile = files[i];
                    // A file is registered only if its item path plus "\" starts with some sync
                    // folder's LocalPath + LocalPhysicalPath + "\", ignoring case. The trailing
                    // separators on both sides keep a prefix "X\Docs\" from matching
                    // "X\Docs2\a.txt\". Subfolders are recursed whether or not this test passes.
                    if (Utils.Instance.UserSyncFolderList.PathList.Any(s => (UtilsBase.GetLocalItemPath(fiinfoFile.FullName) + "\\").StartsWith(s.LocalPath + s.LocalPhysicalPath + "\\", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Each file has its own try block, so a long path or failed upsert is
                        // logged for that file and the loop goes on with the next one.
                        try
                        {
                            if (Utils.IsExcludedFile(fiinfoFile))
                                continue;

                            UpsertLocalFileItemDetails(lItemID, fiinfoFile, string.Empty, false, null);
                        }
                        catch (PathTooLongException)
                        {
                            Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.PATH_TOO_LONG, fiinfoFile.FullName));
                        }
                        catch (ThreadAbortException) { }
                        catch (Exception ex)
                        {
                            Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.SYNC_LOC_DB_PROCESS, fiinfoFile.FullName), ex);
                        }
                    }
                }

                // Every recursive call has its own catch blocks, so an error inside one subfolder
                // is handled there and its sibling folders are still processed.
                DirectoryInfo[] directories = dinfoSourceDir.GetDirectories();
                foreach (DirectoryInfo directory in directories)
                {
                    ProcessRootItems(directory, directory.FullName, lItemID, true);
                }
            }
            catch (PathTooLongException)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.PATH_TOO_LONG, dinfoSourceDir.FullName));
            }
            catch (ThreadAbortException) { }
            catch (System.IO.DirectoryNotFoundException) {}
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.SYNC_LOC_DB_PROCESS, dinfoSourceDir.FullName), ex);
            }
        }
        #endregion

        #region Create Upsert Server Items
        /// <summary>
        /// Looks up a server folder by server item id and fills sServerPath and lLocalItemID. It
        /// returns true whenever the query runs, even if no row matches; in that case the ref
        /// arguments keep the values the caller passed in. Callers must preset those values to
        /// detect a missing row. It returns false only on a connection failure or an exception.
        /// </summary>
        public bool GetServerFolderItemDetails(long lServerItemID, ref long lLocalItemID, ref string sServerPath)
        {
            SQLiteCommand objCommand = null;
            SQLiteDataReader objSQLiteDataReader = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                    return false;

                sSQL = "SELECT Path,LocalItemID FROM ServerFolderItem WHERE ServerItemID=@ServerItemID ";

                objCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;

                objSQLiteDataReader = objCommand.ExecuteReader();
                if (objSQLiteDataReader.Read())
                {
                    sServerPath = objSQLiteDataReader.GetString(objSQLiteDataReader.GetOrdinal("Path"));
                    // LocalItemID is read as a raw value and passed through EvalLong, unlike the
                    // typed getter used for Path.
                    lLocalItemID = EvalLong(objSQLiteDataReader.GetValue(objSQLiteDataReader.GetOrdinal("LocalItemID")));
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                if (objSQLiteDataReader != null)
                {
                    objSQLiteDataReader.Close();
                    objSQLiteDataReader = null;
                }
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Same contract as GetServerFolderItemDetails, but the lookup is by exact Path.
        /// sServerParentPath receives the stored Path of the matched row and is left untouched when
        /// nothing matches, yet the method still returns true.
        /// </summary>
        public bool GetServerFolderItemDetailsByPath(string sServerPath, ref long lLocalItemID,ref string sServerParentPath)
        {
            SQLiteCommand objCommand = null;
            SQLiteDataReader objSQLiteDataReader = null;
            string sSQL = string.Empty;
            try
            {
                if (!SetDBConnection())
                    return false;

                sSQL = "SELECT Path,LocalItemID FROM ServerFolderItem WHERE Path=@Path ";

                objCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objCommand.Parameters.Add("@Path", DbType.String).Value = sServerPath;

                objSQLiteDataReader = objCommand.ExecuteReader();
                if (objSQLiteDataReader.Read())
                {
                    sServerParentPath = objSQLiteDataReader.GetString(objSQLiteDataReader.GetOrdinal("Path"));
                    lLocalItemID = EvalLong(objSQLiteDataReader.GetValue(objSQLiteDataReader.GetOrdinal("LocalItemID")));
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                if (objSQLiteDataReader != null)
                {
                    objSQLiteDataReader.Close();
                    objSQLiteDataReader = null;
                }
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Inserts or updates the server folder row for lServerItemID. With no existing row it
        /// inserts. It makes no write when direction "L" comes with a zero local id, or when path
        /// and local id are unchanged. For direction "L" it only fills a LocalItemID that is still
        /// 0. For other directions it rewrites Path, and LocalItemID only when the new id is
        /// positive. Example: stored (7,"\A",0) and call (7,"\A",12,"L") give UPDATE
        /// LocalItemID=12. Call (7,"\B",0,"S") gives UPDATE Path="\B" and keeps the stored link.
        /// </summary>
        public bool UpsertServerFolderItemDetails(long lServerItemID, string sServerPath, long lLocalItemID, string sSyncDirection)
        {
            SQLiteCommand objCommand = null;
            SQLiteDataReader objSQLiteDataReader = null;
            long lExistingServerItemID = 0;
            long lDBLocalItemID = 0;
            string sSQL = string.Empty;
            string sExistingServerPath = string.Empty;
            try
            {
                Logger.Log(LoggingLevel.TRACE, MethodBase.GetCurrentMethod().Name, string.Format("Gets lServerItemID:{0},   sServerPath:{1},  lLocalItemID:{2}, sSyncDirection:{3} for processing.", lServerItemID, sServerPath, lLocalItemID, sSyncDirection));
                if (!SetDBConnection())
                    return false;

                sSQL = "SELECT ServerItemID,Path,LocalItemID FROM ServerFolderItem WHERE ServerItemID=@ServerItemID ";

                objCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;

                objSQLiteDataReader = objCommand.ExecuteReader();
                if (objSQLiteDataReader.Read())
                {
                    lExistingServerItemID = objSQLiteDataReader.GetInt64(objSQLiteDataReader.GetOrdinal("ServerItemID"));
                    sExistingServerPath = objSQLiteDataReader.GetString(objSQLiteDataReader.GetOrdinal("Path"));
                    lDBLocalItemID = objSQLiteDataReader.GetInt64(objSQLiteDataReader.GetOrdinal("LocalItemID"));
                }
                // The reader must be closed before the same command runs another statement.
                // Parameters are cleared because each branch binds its own set.
                objSQLiteDataReader.Close();
                Logger.Log(LoggingLevel.TRACE, MethodBase.GetCurrentMethod().Name, string.Format("Gets from DB entry lOldServerItemID:{0},   sOldServerPath:{1},  lOldDBLocalItemID:{2}  for processing.", lExistingServerItemID, sExistingServerPath, lDBLocalItemID));
                objCommand.Parameters.Clear();

                // lExistingServerItemID stays 0 when the SELECT found no row, so a server item id
                // of 0 would always be treated as new.
                if (lExistingServerItemID == 0)
                {
                    sSQL = "INSERT INTO ServerFolderItem(ServerItemID,Path,LocalItemID) VALUES (@ServerItemID,@Path,@LocalItemID);";
                    objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                    objCommand.Parameters.Add("@Path", DbType.String).Value = sServerPath;
                }
                else
                {
                    if ((sSyncDirection == "L" && lLocalItemID == 0) || (sExistingServerPath.Equals(sServerPath) && lDBLocalItemID == lLocalItemID))
                        return true;
                    else if (sSyncDirection == "L")
                    {
                        if (lDBLocalItemID == 0)
                        {
                            sSQL = "UPDATE ServerFolderItem SET LocalItemID=@LocalItemID WHERE ServerItemID=@ServerItemID";
                            objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                        }
                    }
                    else
                    {
                        // The LocalItemID clause is added only for a positive id, so passing 0
                        // never erases an existing link to a local row.
                        sSQL = string.Format("UPDATE ServerFolderItem SET Path=@Path{0} WHERE ServerItemID=@ServerItemID", (lLocalItemID > 0) ? ",LocalItemID=@LocalItemID" : string.Empty);
                        if (lLocalItemID > 0)
                        {
                            objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                        }
                        objCommand.Parameters.Add("@Path", DbType.String).Value = sServerPath;
                    }
                }

                objCommand.CommandText = sSQL;
                // @ServerItemID is bound last because every branch's statement needs it, whether
                // INSERT or UPDATE.
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                Logger.Log(LoggingLevel.TRACE, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand));
                objCommand.ExecuteNonQuery();
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                // A constraint failure on the insert or update is handled by
                // UpdateServerFolderItemDetails, which moves the row already holding sServerPath
                // onto this ServerItemID. The call runs inside the catch and before finally, so
                // the command it reuses has not been disposed yet.
                if (ex.Message.StartsWith(mConstraintFailed, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Log(LoggingLevel.TRACE, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                    return UpdateServerFolderItemDetails(lServerItemID, sServerPath, lLocalItemID, ref objCommand);
                }
                else
                {
                    Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                    return false;
                }
            }
            finally
            {
                if (objSQLiteDataReader != null)
                {
                    objSQLiteDataReader.Close();
                    objSQLiteDataReader = null;
                }
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Fallback used only from the constraint handler above. It reuses the caller's command and
        /// therefore its connection, and leaves disposal to the caller. Example: a stored row
        /// (5,"\A",9) with arguments (8,"\A",0) becomes ServerItemID 8 with LocalItemID 9 kept,
        /// since a zero local id adds no LocalItemID clause.
        /// </summary>
        private bool UpdateServerFolderItemDetails(long lServerItemID, string sServerPath, long lLocalItemID, ref SQLiteCommand objCommand)
        {
            string sSQL = string.Empty;
            try
            {
                sSQL = string.Format("UPDATE ServerFolderItem SET ServerItemID=@ServerItemID{0} WHERE Path=@Path", (lLocalItemID > 0) ? ",LocalItemID=@LocalItemID" : string.Empty);
                objCommand.Parameters.Clear();
                if (lLocalItemID > 0)
                {
                    objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                }
                objCommand.CommandText = sSQL;
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                objCommand.Parameters.Add("@Path", DbType.String).Value = sServerPath;
                Logger.Log(LoggingLevel.TRACE, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand));
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            return true;
        }
        #endregion

        #region Delete Server and Local Items
        /// <summary>
        /// Removes the server folder row for lServerItemID and every ServerFolderItem row under its
        /// path. File rows, exception rows and queued downloads are left in place.
        /// DeleteServerItemDetailsByServerFolderID cascades to those tables too.
        /// </summary>
        public bool DeleteServerFolderItem(long lServerItemID)
        {
            SQLiteCommand objCommand = null;
            string sSQL = string.Empty;
            string sServerItemID = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                //Get the Path of the Server Item
                sSQL = "SELECT Path FROM ServerFolderItem WHERE ServerItemID=@ServerItemID ";
                objCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                sServerItemID = EvalNull(objCommand.ExecuteScalar());

                // If no row matches this ID, EvalNull gives an empty string and the method returns
                // false without deleting anything. This stops an empty path from producing a
                // pattern that matches unrelated rows.
                if (sServerItemID == string.Empty)
                    return false;

                // The folder is matched by its exact path and its descendants by the path plus
                // "\" with LIKE wildcards escaped. For example, "\A\" matches "\A\B\" but not "\AB\"
                // or "\A_\".
                // The @ServerItemID parameter is bound but the statement never uses it.
                sSQL = "DELETE FROM ServerFolderItem WHERE Path = @ExactPath OR Path LIKE @Path ESCAPE '!'; ";
                objCommand.Parameters.Clear();
                objCommand.CommandText = sSQL;
                objCommand.Parameters.Add("@ExactPath", DbType.String).Value = sServerItemID;
                // Trailing backslashes are trimmed before "\%" is appended, so a stored path of
                // "\A" or "\A\" both give the pattern "\A\%". SQLite LIKE ignores ASCII case by
                // default, so "\a\x" would match too.
                objCommand.Parameters.Add("@Path", DbType.String).Value = EscapeLikePattern(sServerItemID.TrimEnd('\\')) + "\\%";
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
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
        /// Deletes a server folder, all folders beneath it by path, and everything tied to them:
        /// folder exceptions, and for files in those folders their exceptions, queued downloads and
        /// file rows. Returns false when the id is unknown or a statement fails.
        /// </summary>
        public bool DeleteServerItemDetailsByServerFolderID(long lServerItemID)
        {
            SQLiteCommand objCommand = null;
            string sSQL = string.Empty;
            string sServerItemID = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                //Get the Path of the Server Item
                sSQL = "SELECT Path FROM ServerFolderItem WHERE ServerItemID=@ServerItemID ";
                objCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objCommand.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                sServerItemID = EvalNull(objCommand.ExecuteScalar());

                // If the ID is unknown, nothing is deleted. An empty path here would otherwise
                // make the LIKE pattern match far too many rows.
                if (sServerItemID == string.Empty)
                    return false;

                // The matching folder ids are copied into a temporary table first, so each later
                // DELETE works on the same fixed set. The file-level deletes find files through
                // ServerFileItem.ParentItemID, so they must run before ServerFileItem is emptied,
                // and the folder rows go last. The leading DROP clears any temporary table left on
                // this connection from an earlier run.
                sSQL = "DROP TABLE IF EXISTS TmpServerFolderItemID;" +
                    " CREATE TEMPORARY TABLE TmpServerFolderItemID AS " +
                    "SELECT ServerItemID FROM ServerFolderItem WHERE Path = @ExactPath OR Path LIKE @Path ESCAPE '!'; " +
                    "DELETE FROM CloudToLocalFolderException WHERE ServerItemID IN (SELECT ServerItemID FROM TmpServerFolderItemID); " +
                    "DELETE FROM CloudToLocalFileException WHERE ServerItemID IN (SELECT ServerItemID FROM ServerFileItem WHERE ParentItemID IN (SELECT ServerItemID FROM TmpServerFolderItemID)); " +
                    "DELETE FROM DownloadEventQueue WHERE ServerItemID IN (SELECT ServerItemID FROM ServerFileItem WHERE ParentItemID IN (SELECT ServerItemID FROM TmpServerFolderItemID)); " +
                    "DELETE FROM ServerFileItem WHERE ParentItemID IN (SELECT ServerItemID FROM TmpServerFolderItemID); " +
                    "DELETE FROM ServerFolderItem WHERE ServerItemID IN (SELECT ServerItemID FROM TmpServerFolderItemID); " +
                    "DROP TABLE TmpServerFolderItemID; ";
                objCommand.Parameters.Clear();
                objCommand.CommandText = sSQL;
                objCommand.Parameters.Add("@ExactPath", DbType.String).Value = sServerItemID;
                objCommand.Parameters.Add("@Path", DbType.String).Value = EscapeLikePattern(sServerItemID.TrimEnd('\\')) + "\\%";
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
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
        /// Escapes a value for a LIKE pattern whose ESCAPE character is '!'. '!' is doubled first
        /// so the escapes added for '%' and '_' are not doubled again. Example: "a_b!c" gives
        /// "a!_b!!c". Backslash has no special meaning in SQLite LIKE and is left as is.
        /// </summary>
        private static string EscapeLikePattern(string sValue)
        {
            return sValue.Replace("!", "!!").Replace("%", "!%").Replace("_", "!_");
        }

        /// <summary>
        /// Removes a local folder or file row, chosen by iItemType, only if it is already flagged
        /// IsDeleted = 1. The later steps run even when the DELETE matched no row: dropping the
        /// cached parent path, updating the queue count and sending the refresh notice.
        /// </summary>
        public bool DeleteLocalItems(long lLocalItemID, Utils.FileSystemObjectType iItemType, string sLocalPath)
        {
            SQLiteCommand objCommand = null;
            string sSQL = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                sSQL = string.Format("DELETE FROM {0} WHERE ID = @LocalItemID And IsDeleted = 1; ", (iItemType == Utils.FileSystemObjectType.Directory) ? "LocalFolderItem" : "LocalFileItem");
                objCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objCommand.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                objCommand.ExecuteNonQuery();

                if (iItemType == Utils.FileSystemObjectType.Directory)
                {
                    // For folders, the cached path is found by id and that entry is then removed
                    // by its path.
                    string sCurrItemPath = objParentPaths.GetValue(lLocalItemID);
                    if (!string.IsNullOrEmpty(sCurrItemPath))
                    {
                        objParentPaths.Remove(sCurrItemPath);
                    }
                }

                Utils.UpdateQueueCount(true);

                // When the caller passes no path it is resolved from the item id. The result is
                // relative and gets msApplicationRootPath prefixed for the refresh notice.
                if (string.IsNullOrEmpty(sLocalPath))
                {
                    sLocalPath = GetLocalItemFullPath(iItemType, lLocalItemID);
                }

                UtilsBase.Notify_RefreshPath(UtilsBase.msApplicationRootPath + sLocalPath);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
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
        #endregion

        /// <summary>
        /// Resets the database for a new user. It drops every sync table in one batch, recreates
        /// the schema, runs the version upgrade and stores CURR_VERSION as DB_VERSION, then removes
        /// the sync-state preference keys. The Preference table is not dropped, so other
        /// preferences survive. Every listed table must exist, because the DROP statements have no
        /// IF EXISTS clause.
        /// </summary>
        public bool ClearPreviousUserData()
        {
            SQLiteCommand objCommand = null;
            string sSQL = string.Empty;

            try
            {
                if (!SetDBConnection())
                    return false;

                sSQL = "Drop Table [DownloadEventQueue]; " +
                       "Drop Table [LocalFileItem]; " +
                       "Drop Table [LocalFolderItem]; " +
                       "Drop Table [ServerFileItem]; " +
                       "Drop Table [ServerFolderItem]; " +
                       "Drop Table [SyncFolder]; " +
                       "Drop Table [UploadEventQueue]; " +
                       " Drop Table [CloudToLocalFolderException]; " +
                       "Drop Table [CloudToLocalFileException]; " +
                       "Drop Table [LocalToCloudFolderException]; " +
                       "Drop Table [LocalToCloudFileException]; " +
                       "";

                objCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                objCommand.ExecuteNonQuery();

                if (!CreateTableSchema())
                    return false;

                // The version upgrade reads the stored version before DB_VERSION is overwritten on
                // the next line.
                UpgradeDBVersion(GetDBVersion());

                UpsertPreferenceValue("DB_VERSION", CURR_VERSION.ToString());

                sSQL = "DELETE FROM [Preference] WHERE [Key]=@KEY";
                objCommand.CommandText = sSQL;
                objCommand.Parameters.Add("@KEY", DbType.String).Value = "LAST_SYNCED_DATE";
                objCommand.ExecuteNonQuery();

                objCommand.Parameters.Add("@KEY", DbType.String).Value = "FULLSYNC_REQUIRED";
                objCommand.ExecuteNonQuery();

                objCommand.Parameters.Add("@KEY", DbType.String).Value = "SERVER_SYNC_PAUSED";
                objCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
                return false;
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                    objCommand = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Refreshes a file row's checksum, times and size from disk. Nothing is done when a
        /// checksum exists and the stored modify ticks, size and creation ticks all match the file.
        /// A null checksum result also skips the update, and then the ref outputs stay unchanged.
        /// Example: stored size 100 with a 120-byte file on disk forces a recompute and sets
        /// lNewFileSize to 120. A file missing on disk is marked deleted instead.
        /// </summary>
        public void UpsertLocalFileChecksum(long lFileID, string sLocalFilePath, string sCheckSum, long lModifyDate, long lFileSize, long lCreatedDate,ref long lNewFileSize,ref string sNewChecksum,ref  bool bMovedToException)
        {
            SQLiteCommand objCommand = null;
            string sSQL = string.Empty;

            try
            {
                // Stored paths are relative, so the application root is prefixed to reach the file
                // on disk.
                string sExtendedFilePath = UtilsBase.msApplicationRootPath + sLocalFilePath;
                FileInfo objFileInfo = UtilsBase.GetFileInfo(sExtendedFilePath);
                if (objFileInfo != null && objFileInfo.Exists)
                {
                    // Times are compared as UTC ticks, the same form written to ModifiedDate and
                    // CreatedDate below.
                    if (!string.IsNullOrEmpty(sCheckSum) && lModifyDate == objFileInfo.LastWriteTimeUtc.Ticks && lFileSize == objFileInfo.Length && lCreatedDate == objFileInfo.CreationTimeUtc.Ticks)
                        return;

                    long lInode = 0;
                    // The stored size and modify date are passed on, not the current values.
                    // CalculateCheckSum also reports an inode and whether the file was moved to an
                    // exception, both through ref.
                    byte[] bytCheckSum = Utils.Instance.CalculateCheckSum(lFileID, sExtendedFilePath, lFileSize, lModifyDate, ref lInode, ref bMovedToException);
                    if (bytCheckSum == null)
                        return;

                    sCheckSum = Convert.ToBase64String(bytCheckSum, 0, bytCheckSum.Length);
                    sNewChecksum = sCheckSum;
                    lNewFileSize = objFileInfo.Length;
                    // The inode clause is added only for a positive value, so an unknown inode
                    // never overwrites a stored one.
                    sSQL = string.Format("UPDATE LocalFileItem SET CheckSum=@CheckSum,ModifiedDate=@ModifiedDate,CreatedDate=@CreatedDate,Size=@Size{0} WHERE ID=@FileID", (lInode > 0) ? ",inode=@inode" : string.Empty);

                    objCommand = new SQLiteCommand(sSQL, mobjSqlConnection);
                    objCommand.Parameters.Clear();
                    objCommand.CommandText = sSQL;
                    objCommand.Parameters.Add("@FileID", DbType.Int32).Value = lFileID;
                    objCommand.Parameters.Add("@CheckSum", DbType.String).Value = sCheckSum;
                    objCommand.Parameters.Add("@ModifiedDate", DbType.Int64).Value = objFileInfo.LastWriteTimeUtc.Ticks;
                    objCommand.Parameters.Add("@CreatedDate", DbType.Int64).Value = objFileInfo.CreationTimeUtc.Ticks;
                    objCommand.Parameters.Add("@Size", DbType.Int64).Value = objFileInfo.Length;
                    if (lInode > 0)
                    {
                        objCommand.Parameters.Add("@inode", DbType.String).Value = lInode.ToString();
                    }
                    objCommand.ExecuteNonQuery();
                }
                else
                {
                    MarkLocalFileItemDeleted(lFileID);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodBase.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }
        }
    }
}
