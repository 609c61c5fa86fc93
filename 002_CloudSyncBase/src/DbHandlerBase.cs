using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Data;
using System.Data.SQLite;
namespace CloudSyncBase
{
    /// <summary>
    /// Shared SQLite access for the sync client. Most lookups come in two forms: one that uses the
    /// shared mobjSqlConnection field, and a "Base" or ref form that takes the caller's own
    /// connection. The ref forms open or replace that connection in place, so the caller's variable
    /// can change. Lookups never throw. A failure is logged and the method returns its empty
    /// result: "", 0 or false.
    /// </summary>
    public class DbHandlerBase
    {
        public string msConnectionString = string.Empty;
        private static DbHandlerBase mobjInstance;
        public SQLiteConnection mobjSqlConnection;

        // These keys must match the ones in the database.
        public const string PREF_ROOTPATH = "SYNC_DIR_PATH";
        public const string PREF_USER_NAME = "USER_NAME";
        public const string PREF_CLIENT_ID = "CLIENT_ID";
        public const string PREF_DB_VERSION = "DB_VERSION";
        public const string PREF_LANGUAGE = "LANGUAGE";
        public const string PREF_LAST_SYNCED_DATE = "LAST_SYNCED_DATE";
        public const string PREF_LAST_FILE_SYNCED_DATE = "LAST_FILE_SYNCED_DATE";
        public const string PREF_SYNC_HEADER_CHANGED = "SYNC_HEADER_CHANGED";
        public const string PREF_FULLSYNC_REQUIRED = "FULLSYNC_REQUIRED";
        public const string PREF_SERVER_SYNC_PAUSED = "SERVER_SYNC_PAUSED";
        public const string PREF_REPROCESS_SERVER_EXCEPTION = "REPROCESS_SERVER_EXCEPTION";
        public const string PREF_AVG_PROCESSING_TIME_IN_SECONDS = "AVG_PROCESSING_TIME_IN_SECONDS";
        public const string PREF_DETAILED_DEBUG = "DETAILED_DEBUG";
        public const string PREF_INODE_UPDATE_NOT_REQUIRED = "INODE_UPDATE_NOT_REQUIRED";
        public const string PREF_MACHINEID = "MACHINE_ID";
        public static bool InodeUpdateNotRequired { get; set; }


        /// <summary>
        /// Created on first access and then reused, so every caller of the non-ref methods shares
        /// one mobjSqlConnection.
        /// </summary>
        public static DbHandlerBase BaseInstance
        {
            get
            {
                if (mobjInstance == null)
                {
                    mobjInstance = new DbHandlerBase();
                }
                return mobjInstance;
            }
        }

        public bool OpenConnectionBase(ref SQLiteConnection objConnection)
        {
            // The database lives under the per-user local application data folder, in a subfolder
            // named after the application.
            string databasePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + DefineString.AppName + "\\" + DefineString.DBName;
            // With journal mode WAL and locking_mode=EXCLUSIVE, SQLite holds the file lock for as
            // long as a connection stays open. The string is built before the existence check, so
            // msConnectionString is set even when this method returns false.
            msConnectionString = "Data Source=" + databasePath + ";DateTimeFormat=Ticks;Compress=True;Pooling=True;UseUTF8Encoding=True;Synchronous=NORMAL;journal mode=WAL;page_size=4096;cache_size=10000;locking_mode=EXCLUSIVE;temp_store=MEMORY;";

            // SQLite would create an empty database file on Open. This check makes sure a missing
            // file is reported as false and is never created here.
            if (!File.Exists(databasePath))
            {
                return false;
            }
            // Opening happens only through SetDBConnection, so every connection uses the
            // connection string built above.
            return SetDBConnection(ref objConnection);
        }

        /// <summary>
        /// Uses whatever msConnectionString is currently set. If OpenConnectionBase has not run
        /// yet, that is still string.Empty and Open fails and is logged.
        /// </summary>
        public bool SetDBConnection()
        {
            return SetDBConnection(ref mobjSqlConnection);
        }

        public bool SetDBConnection(ref SQLiteConnection objConnection)
        {
            try
            {
                // An already open connection is kept. Any other state, including null, Broken or
                // Closed, is replaced with a new connection, and the old object is not disposed
                // here.
                if (objConnection == null || objConnection.State != ConnectionState.Open)
                {
                    objConnection = new SQLiteConnection(msConnectionString);
                    objConnection.Open();
                }
            }
            catch (Exception ex)
            {
                //Sometimes while doing BDI update from older versions to the new version 
                //the databae is locked. That results in "An attempt was made to load a program 
                //with an incorrect format to this exception. So if this exception is 
                //thrown we shouln't log it.
                if (ex.Message.StartsWith("An attempt was made to load a program with an incorrect format", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The flag is set only when the message starts with that text, ignoring case.
                    // The failure is still logged and false is returned, so callers must read the
                    // flag to tell this case apart.
                    UtilsBase.mbApplicationArchitectureMismatch = true;
                }
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00016, msConnectionString), ex);
                return false;
            }
            return true;
        }


        public void CloseDBConnection()
        {
            CloseDBConnectionBase(ref mobjSqlConnection);
        }

        public void CloseDBConnectionBase(ref SQLiteConnection objConnection)
        {
            try
            {
                // Only a connection that is not already Closed is closed, disposed and set to
                // null. A Closed connection keeps its reference.
                if (objConnection != null && (objConnection.State != ConnectionState.Closed))
                {
                    objConnection.Close();
                    objConnection.Dispose();
                    // Setting the ref to null makes the next SetDBConnection build a fresh
                    // connection instead of reusing a disposed one.
                    objConnection = null;
                }
            }
            catch (Exception exc)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, exc);
            }
        }

        public string GetPreferenceValue(string sPreferenceKey)
        {
            return GetPreferenceValueBase(ref mobjSqlConnection, sPreferenceKey);
        }

        /// <summary>
        /// Returns "" when the key is missing, its value is NULL, the connection cannot be opened,
        /// or the query fails. Callers cannot tell these cases apart. The value comes back trimmed
        /// by EvalNull.
        /// </summary>
        public string GetPreferenceValueBase(ref SQLiteConnection objConnection, string sPreferenceKey)
        {
            string sValue = string.Empty;
            SQLiteCommand cmd = null;
            string sQuery = "SELECT Value FROM Preference WHERE Key=@KEY";
            try
            {
                if (SetDBConnection(ref objConnection) == false)
                {
                    return sValue;
                }

                using (cmd = new SQLiteCommand(sQuery, objConnection))
                {
                    cmd.Parameters.Add("@KEY", DbType.String).Value = sPreferenceKey;
                    //Convert.ToString() throwns exception if the value is null
                    sValue = EvalNull(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sQuery + " ) SQL PARAMETERS :"
                        + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return sValue;

        }

        /// <summary>
        /// Reads four preferences in one round trip and returns them joined by '*' in a fixed
        /// order: DETAILED_DEBUG, SERVER_SYNC_PAUSED, SYNC_DIR_PATH, FULLSYNC_REQUIRED.
        /// </summary>
        public string GetPreferenceValuesForOverlayIcons(ref SQLiteConnection objConnection)
        {
            string sValue = string.Empty;
            SQLiteCommand cmd = null;
            string sQuery = string.Empty;
            try
            {
                if (SetDBConnection(ref objConnection) == false)
                {
                    return sValue;
                }

                // MAX(CASE ...) turns the key/value rows into a single row. A missing key becomes
                // a single space for the first three fields and "" for the last one. For example,
                // debug "1", no pause row, root "C:\Sync" and full sync "0" give "1* *C:\Sync*0".
                // Callers split on '*', so the field order here must match theirs.
                sQuery = @"SELECT IFNULL(MAX(CASE WHEN Key= 'DETAILED_DEBUG' THEN Value END), ' ') || '*' || IFNULL(MAX(CASE WHEN Key= 'SERVER_SYNC_PAUSED' THEN Value END), ' ') || '*' || IFNULL(MAX(CASE WHEN Key= 'SYNC_DIR_PATH' THEN Value END), ' ') || '*' || IFNULL(MAX(CASE WHEN Key= 'FULLSYNC_REQUIRED' THEN Value END), '') PreferenceValues FROM Preference";
                using (cmd = new SQLiteCommand(sQuery, objConnection))
                {
                    // Unlike EvalNull, this result is not trimmed, so the single-space
                    // placeholders reach the caller unchanged.
                    sValue = Convert.ToString(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sQuery + " ) SQL PARAMETERS :"
                        + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
            return sValue;
        }

        /// <summary>
        /// Returns 0 when the path is empty, not found, or on error. 0 therefore means "no item".
        /// </summary>
        public long GetLocalItemIdForFolderBase(ref SQLiteConnection objConnection, string sFullPath)
        {
            long lItemID = 0;
            if (string.IsNullOrEmpty(sFullPath))
            {
                return lItemID;
            }

            SQLiteCommand cmd = null;
            string sQuery = "SELECT ID FROM v_ItemPath WHERE FullPath=@Path";
            try
            {
                if (SetDBConnection(ref objConnection) == false)
                {
                    return lItemID;
                }

                using (cmd = new SQLiteCommand(sQuery, objConnection))
                {
                    // FullPath in v_ItemPath holds paths in the form produced by GetLocalItemPath,
                    // so the raw path must be converted before comparing.
                    cmd.Parameters.Add("@Path", DbType.String).Value = UtilsBase.GetLocalItemPath(sFullPath);
                    lItemID = EvalLong(cmd.ExecuteScalar());
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // This can happen when Recalcualte size request is aborted in the middle of the query
                // So just return from here withour loggin the exception 
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sQuery + " ) SQL PARAMETERS :"
                        + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return lItemID;
        }

        public long GetLocalItemIdForFile(string sFullPath)
        {
            return GetLocalItemIdForFileBase(ref mobjSqlConnection, sFullPath);
        }

        public long GetLocalItemIdForFileBase(ref SQLiteConnection objConnection, string sFullPath)
        {
            long lItemID = 0;

            //Get the path of the folder belonging to the full path
            if (string.IsNullOrEmpty(sFullPath))
            {
                return lItemID;
            }

            SQLiteCommand cmd = null;
            // A file is found by its name plus its parent folder's ID. Names are only unique
            // within a folder.
            string sQuery = "SELECT ID FROM LocalFileItem WHERE Name=@Name AND  ParentItemID IN (SELECT ID FROM v_ItemPath WHERE FullPath=@Path)";
            try
            {
                if (SetDBConnection(ref objConnection) == false)
                {
                    return lItemID;
                }

                // Removing a single trailing backslash makes the parent path match the stored
                // folder form. For example, "C:\Sync\A\" becomes "C:\Sync\A".
                string filePath = UtilsBase.GetParentFolderPath(sFullPath);
                if (filePath.EndsWith("\\"))
                    filePath = filePath.Remove(filePath.Length - 1);

                using (cmd = new SQLiteCommand(sQuery, objConnection))
                {
                    cmd.Parameters.Add("@Path", DbType.String).Value = UtilsBase.GetLocalItemPath(filePath);
                    cmd.Parameters.Add("@Name", DbType.String).Value = UtilsBase.GetItemName(sFullPath);
                    lItemID = EvalLong(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sQuery + " ) SQL PARAMETERS :"
                        + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return lItemID;
        }

        public string GetServerFolderItemPathByLocalItemID(long lLocalItemID)
        {
            return GetServerFolderItemPathByLocalItemIDBase(ref mobjSqlConnection, lLocalItemID);
        }

        public string GetServerFolderItemPathByLocalItemIDBase(ref SQLiteConnection objConnection, long lLocalItemID)
        {
            string spath = string.Empty;

            SQLiteCommand cmd = null;
            string sQuery = string.Empty;
            try
            {
                if (SetDBConnection(ref objConnection) == false)
                {
                    return spath;
                }

                sQuery = "SELECT Path FROM ServerFolderItem WHERE LocalItemID=@LocalItemID";

                using (cmd = new SQLiteCommand(sQuery, objConnection))
                {
                    cmd.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemID;
                    spath = EvalNull(cmd.ExecuteScalar());
                }
                // Logged only on success, after the command has run, so the parameter values
                // appear in debug output.
                Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "SQL :(" + sQuery + " ) SQL PARAMETERS :" +
                    GetCommandParameteresValues(ref cmd));
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sQuery + " ) SQL PARAMETERS :" +
                    GetCommandParameteresValues(ref cmd), ex);
            }

            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return spath;
        }

        /// <summary>
        /// Returns false only when the item lies under a sync folder whose direction is 2 and
        /// either it has no server row yet, or it is a file whose local and server checksums
        /// differ. Every other outcome returns true, including no matching sync folder, any other
        /// direction, a connection failure that happens after the first check, and errors.
        /// </summary>
        public bool IsSyncedServerToLocalItem(ref SQLiteConnection objConnection, long lLocalItemId, string sFullPath, bool isFolder)
        {
            SQLiteCommand cmd = null;
            string sQuery = string.Empty;
            long lServerItemID = -1;

            try
            {
                // Get the connection as the first step
                if (SetDBConnection(ref objConnection) == false)
                {
                    // An unavailable connection returns false here, unlike errors inside the try
                    // block, which fall through to true.
                    return false;
                }

                // Check if LocalPath is configured for download, If it is configured then only
                // Proceed otherwise if it is not configured just return from here saying that 
                // item is not in sync cycle.
                sQuery = "SELECT SyncDirection FROM SyncFolder WHERE IsDeleted <> 1 AND @LocalPath LIKE LocalPath || LocalPhysicalPath || '%' ORDER BY LocalPath DESC, LocalPhysicalPath DESC LIMIT 1;";
                cmd = new SQLiteCommand(sQuery, objConnection);
                cmd.Parameters.Add("@LocalPath", DbType.String).Value = UtilsBase.GetLocalItemPath(sFullPath);
                if (EvalInt(cmd.ExecuteScalar()) == 2)  // 2 is for "ClounToLocal Sync Direction
                {
                    // The table name is chosen only from these two literals, so formatting it into
                    // the SQL adds no outside text.
                    sQuery = string.Format("SELECT ServerItemID FROM {0} WHERE LocalItemID=@LocalItemID;", isFolder ? "ServerFolderItem" : "ServerFileItem");
                    cmd.CommandText = sQuery;
                    // The same command is reused, so the previous parameter must be cleared before
                    // a new one with a different name is bound.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@LocalItemID", DbType.Int64).Value = lLocalItemId;
                    lServerItemID = EvalLong(cmd.ExecuteScalar());

                    // No server ID, or 0 from a NULL result, means the server has never reported
                    // this item.
                    if (lServerItemID <= 0)
                    {
                        return false; //New Item
                    }

                    // Check whether file is actively syncing. Get the local modified time and server modified time from the corresponding tables.
                    // If they are not matching, it's in sync cycle.
                    if (!isFolder)
                    {
                        // A checksum mismatch between the local row and the server row means the
                        // content has not converged yet.
                        sQuery = "SELECT 1 FROM ServerFileItem s JOIN LocalFileItem l ON s.LocalItemID=l.ID WHERE s.ServerItemID=@ServerItemID AND l.CheckSum<>s.CheckSum LIMIT 1;";
                        cmd.CommandText = sQuery;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@ServerItemID", DbType.Int64).Value = lServerItemID;
                        if (EvalInt(cmd.ExecuteScalar()) == 1)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sQuery + " ) SQL PARAMETERS :"
                        + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            // Bug: 4203 The algo is very simple, so if we can't determine it has to be in sync cycle.
            return true;
        }

        /// <summary>
        /// For a folder, returns true if any file in the folder or any subfolder has a download
        /// event queued. The LIKE prefix covers descendants. For a file, matches by parent folder
        /// and name. Returns false on empty input, connection failure or error.
        /// </summary>
        public bool IsItemInDownloadQueue(ref SQLiteConnection objConnection, string sFullPath, bool isFolder)
        {
            if (string.IsNullOrEmpty(sFullPath))
            {
                return false;
            }

            SQLiteCommand cmd = null;
            string sQuery = string.Empty;

            try
            {
                // Get the connection as the first step
                if (SetDBConnection(ref objConnection) == false)
                {
                    return false;
                }

                // Get the command object
                cmd = new SQLiteCommand(objConnection);

                if (isFolder)
                {
                    // Only queued files are checked. A queued folder event on its own does not
                    // make a folder report true.
                    sQuery = "Select 1 From DownloadEventQueue DQ Inner Join ServerFileItem SFile On DQ.ServerItemID = SFile.ServerItemID " +
                         "Where  SFile.ParentItemID in (Select ServerItemID From serverFolderItem Where LocalItemID in ( " +
                         "Select  ID  from v_ItemPath Where FullPath like @Path || '%' )) LIMIT 1";
                }
                else
                {
                    sQuery = "Select 1 From DownloadEventQueue DQ Inner Join ServerFileItem SFile On DQ.ServerItemID = SFile.ServerItemID " +
                         "Where  SFile.ParentItemID = (Select ServerItemID From serverFolderItem Where LocalItemID = ( " +
                         "Select  ID  from v_ItemPath Where FullPath = @Path ))  And  SFile.Name = @FileName";

                    // The name must be taken from the full path before sFullPath is reduced to its
                    // folder on the next line. Swapping these two lines would bind the folder's
                    // name instead.
                    cmd.Parameters.Add("@FileName", DbType.String).Value = UtilsBase.GetItemName(sFullPath);
                    sFullPath = UtilsBase.GetFolderPath(sFullPath);
                }

                cmd.Parameters.Add("@Path", DbType.String).Value = UtilsBase.GetLocalItemPath(sFullPath);
                cmd.CommandText = sQuery;
                // A NULL or missing row evaluates to 0, so only an existing queue row yields true.
                return (EvalInt(cmd.ExecuteScalar()) == 1 ? true : false);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // This can happen when one folder/file is outofsync while getting  displayed in one search window 
                // And then due to other activity on the server such as change in filter, this thread was required to 
                // abandon in the middle and get displayed in the other search window, in thot case also we can ignore this exceptoion
                // This is just one scenario, it's not comphrehencive
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "sFullPath:" + sFullPath + ", SQL :(" + sQuery + " ) SQL PARAMETERS :"
                        + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Same rules as IsItemInDownloadQueue, but looks up local item IDs in UploadEventQueue.
        /// </summary>
        public bool IsItemInUploadQueue(ref SQLiteConnection objConnection, string sFullPath, bool isFolder)
        {
            if (string.IsNullOrEmpty(sFullPath))
            {
                return false;
            }

            SQLiteCommand cmd = null;
            string sQuery = string.Empty;

            try
            {
                // Get the connection as the first step
                if (SetDBConnection(ref objConnection) == false)
                {
                    return false;
                }

                // Get the command object
                cmd = new SQLiteCommand(objConnection);
                if (isFolder)
                {
                    sQuery = "Select 1 From UploadEventQueue Where LocalItemID  in " +
                             " (Select ID From LocalFileItem Where  ParentItemID in (Select ID From v_ItemPath Where FullPath LIKE  @Path || '%')) Limit 1";
                }
                else
                {
                    sQuery = "Select 1 From UploadEventQueue Where LocalItemID  = " +
                             " (Select ID From LocalFileItem Where  ParentItemID = (Select ID From v_ItemPath Where FullPath = @Path) And Name = @FileName)";
                    // Must run before sFullPath is reduced to the folder path. The same order
                    // applies as in the download check.
                    cmd.Parameters.Add("@FileName", DbType.String).Value = UtilsBase.GetItemName(sFullPath);
                    sFullPath = UtilsBase.GetFolderPath(sFullPath);
                }

                cmd.Parameters.Add("@Path", DbType.String).Value = UtilsBase.GetLocalItemPath(sFullPath);
                cmd.CommandText = sQuery;
                return (EvalInt(cmd.ExecuteScalar()) == 1 ? true : false);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // This can happen when one folder/file is outofsync while getting  displayed in one search window 
                // And then due to other activity on the server such as change in filter, this thread was required to 
                // abandon in the middle and get displayed in the other search window, in thot case also we can ignore this exceptoion
                // This is just one scenario, it's not comphrehencive
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "sFullPath:" + sFullPath + ", SQL :(" + sQuery + " ) SQL PARAMETERS :"
                        + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether the file is located in sync folder path.
        /// </summary>
        /// <param name="objConnection">The SQLite connection</param>
        /// <param name="sFullPath">The full path.</param>
        /// <returns><c>true</c> if [is in sync folder path] [the specified s full path]; otherwise, <c>false</c>.</returns>
        public bool CheckPathInSyncRoot(ref SQLiteConnection objConnection, string sFullPath)
        {
            if (string.IsNullOrEmpty(sFullPath))
            {
                return false;
            }

            SQLiteCommand cmd = null;
            string sQuery = string.Empty;

            try
            {
                // Get the connection as the first step
                if (SetDBConnection(ref objConnection) == false)
                {
                    return false;
                }

                // Get the command object
                cmd = new SQLiteCommand(objConnection);
                // Unlike the sync-direction lookup, this match does not filter on IsDeleted, so a
                // path under a deleted sync folder still returns true.
                sQuery = "SELECT 1 FROM SyncFolder WHERE @Path LIKE (LocalPath || LocalPhysicalPath || '%') LIMIT 1";
                cmd.Parameters.Add("@Path", DbType.String).Value = UtilsBase.GetLocalItemPath(sFullPath);
                cmd.CommandText = sQuery;
                return (EvalInt(cmd.ExecuteScalar()) == 1 ? true : false);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // This can happen when one folder/file is outofsync while getting  displayed in one search window 
                // And then due to other activity on the server such as change in filter, this thread was required to 
                // abandon in the middle and get displayed in the other search window, in thot case also we can ignore this exceptoion
                // This is just one scenario, it's not comphrehencive
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "sFullPath:" + sFullPath + ", SQL :(" + sQuery + " ) SQL PARAMETERS :"
                        + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the cloud-to-local exception table first, then the local-to-cloud one, and
        /// returns true on the first hit. Folders and files use separate exception tables.
        /// </summary>
        public bool IsItemInExceptionQueue(ref SQLiteConnection objConnection, string sFullPath, bool isFolder)
        {
            if (string.IsNullOrEmpty(sFullPath))
            {
                return false;
            }
            SQLiteCommand cmd = null;
            string sQuery = string.Empty;

            try
            {
                // Get the connection as the first step
                if (SetDBConnection(ref objConnection) == false)
                {
                    return false;
                }

                // Get the command object
                cmd = new SQLiteCommand(objConnection);
                if (isFolder)
                {
                    sQuery = "SELECT 1 FROM CloudToLocalFolderException WHERE ServerItemID = " +
                             "(SELECT ServerItemID FROM ServerFolderItem sf JOIN v_ItemPath v ON sf.LocalItemID=v.ID WHERE v.FullPath=@Path)";
                    cmd.Parameters.Add("@Path", DbType.String).Value = UtilsBase.GetLocalItemPath(sFullPath);
                    cmd.CommandText = sQuery;
                    if (EvalInt(cmd.ExecuteScalar()) == 1)
                    {
                        return true;
                    }

                    // @Path is still bound from the first query because Parameters is not cleared,
                    // and the second query reuses it.
                    sQuery = "SELECT 1 from LocalToCloudFolderException WHERE LocalItemID = (SELECT ID FROM v_ItemPath WHERE FullPath=@Path)";
                    cmd.CommandText = sQuery;
                    if (EvalInt(cmd.ExecuteScalar()) == 1)
                    {
                        return true;
                    }
                }
                else
                {
                    // The file is resolved through its parent folder's path plus its name, the
                    // same way as in GetLocalItemIdForFileBase.
                    sQuery = "SELECT 1 FROM CloudToLocalFileException e JOIN ServerFileItem sf ON e.ServerItemID=sf.ServerItemID " +
                             "AND sf.LocalItemID = (SELECT ID FROM LocalFileItem WHERE Name=@Name AND ParentItemID IN (SELECT ID FROM v_ItemPath WHERE FullPath=@Path))";

                    // The name is read from the full path before it is reduced to the folder on
                    // the next line.
                    cmd.Parameters.Add("@Name", DbType.String).Value = UtilsBase.GetItemName(sFullPath);
                    sFullPath = UtilsBase.GetFolderPath(sFullPath);
                    cmd.Parameters.Add("@Path", DbType.String).Value = UtilsBase.GetLocalItemPath(sFullPath);
                    cmd.CommandText = sQuery;
                    if (EvalInt(cmd.ExecuteScalar()) == 1)
                    {
                        return true;
                    }

                    // Both @Name and @Path stay bound from the previous query and are reused here.
                    sQuery = "SELECT 1 FROM LocalToCloudFileException e JOIN LocalFileItem f  ON e.LocalItemID = f.ID " +
                             "WHERE f.Name=@Name AND f.ParentItemID = (SELECT ID FROM v_ItemPath WHERE FullPath=@Path)";
                    cmd.CommandText = sQuery;
                    if (EvalInt(cmd.ExecuteScalar()) == 1)
                    {
                        return true;
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // This can happen when one folder/file is outofsync while getting  displayed in one search window 
                // And then due to other activity on the server such as change in filter, this thread was required to 
                // abandon in the middle and get displayed in the other search window, in thot case also we can ignore this exceptoion
                // This is just one scenario, it's not comphrehencive
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, "sFullPath:" + sFullPath + ", SQL :(" + sQuery + " ) SQL PARAMETERS :"
                        + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Returns "" for both null, meaning no row, and DBNull, meaning a NULL column. Other
        /// values are converted with ToString and trimmed, so "abc " comes back as "abc".
        /// </summary>
        public static string EvalNull(object objVal)
        {
            if (objVal == null)
            {
                return "";
            }
            if (objVal == DBNull.Value)
            {
                return "";
            }
            //Bug 14059: If the path contain a extra space at the end of directory,display issue is occur in some platform.
            //Bug 14078: A file color app shows extra spaces
            //So no space should be consider in the response data.
            return objVal.ToString().Trim();
        }

        /// <summary>
        /// Any value that cannot be converted returns 0, for example DBNull, a non-numeric string,
        /// or 3000000000, which overflows Int32. A null reference also gives 0. 0 is therefore both
        /// a real value and the failure result.
        /// </summary>
        public static int EvalInt(object objVal)
        {
            int nVal = 0;
            try
            {
                nVal = Convert.ToInt32(objVal);
            }
            catch (Exception )
            {
                return nVal;
            }
            return nVal;
        }

        /// <summary>
        /// Same rule as EvalInt but for Int64. Unconvertible or overflowing input gives 0.
        /// </summary>
        public static long EvalLong(object objVal)
        {
            long nVal = 0;
            try
            {
                nVal = Convert.ToInt64(objVal);
            }
            catch (Exception )
            {
                return nVal;
            }
            return nVal;
        }

        /// <summary>
        /// Same rule as EvalInt but for double. Unconvertible input gives 0.
        /// </summary>
        public static double EvalDouble(object objVal)
        {
            double nVal = 0;
            try
            {
                nVal = Convert.ToDouble(objVal);
            }
            catch (Exception )
            {
                return nVal;
            }
            return nVal;
        }

        public string GetCommandParameteresValues(ref SQLiteCommand cmd)
        {
            var sbParameters = new StringBuilder();
            try
            {
                if (cmd != null)
                {
                    foreach (SQLiteParameter param in cmd.Parameters)
                    {
                        sbParameters.Append("( " + DbHandlerBase.EvalNull(param.ParameterName) + ":" + DbHandlerBase.EvalNull(param.Value) + ",)");
                    }
                }
                return sbParameters.ToString();
            }
            catch (Exception)
            {
                return sbParameters.ToString();
            }
        }
    }
}
