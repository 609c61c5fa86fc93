/*
 * Opens the application's local SQLite database through a single shared DbHandler and builds or
 * upgrades its schema. OpenConnection builds the connection string and stores it in
 * msConnectionString, then calls SetDBConnection, logs the engine version and hands off to
 * CreateDBSchema. CreateDBSchema reads DB_VERSION from the Preference table through GetDBVersion.
 * When it reads 0, it creates the Preference table, then CreateTableSchema's tables, indexes and
 * triggers, then the views and default preferences; otherwise it passes the stored version to
 * UpgradeDBVersion. Each step reports failure by logging and returning false or an empty value
 * rather than throwing.
 */
using CloudSync.Helpers;
using CloudSyncBase;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Documents;

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {


        #region Singleton
        /// <summary>
        /// Created lazily by the Instance getter on first access and kept for the life of the
        /// process.
        /// </summary>
        private static DbHandler mobjInstance;
        public static DbHandler Instance
        {
            get
            {

                // The first access both creates the instance and sets
                // objParentPaths.MaxItemsToHold to 15; later accesses only return the stored
                // instance.
                if (mobjInstance == null)
                {
                    mobjInstance = new DbHandler();

                    objParentPaths.MaxItemsToHold = 15;

                }

                return mobjInstance;
            }

        }

        #endregion

        #region local methods

        /// <summary>
        /// Compared in CreateDBSchema with the DB_VERSION value stored in the Preference table.
        /// After a successful create or upgrade, it is written back as that value.
        /// </summary>
        private const int CURR_VERSION = 10;//increase this counter on each DB schema change

        #endregion
    
        #region Database initial settings

        /// <summary>
        /// Opens database connection and creates database schema if not exists
        /// </summary>
        /// <returns></returns>
        public bool OpenConnection()
        {
            //Get database file path
            string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\" + DefineString.AppName + @"\";
            // The folder path ends in a backslash, so the file name is appended directly; for
            // example, dirPath ending in "\App\" gives "\App\" followed by DBName.
            string dbPath = dirPath + DefineString.DBName;



            // Options use the System.Data.SQLite key=value; format. WAL journaling and an
            // exclusive locking mode are requested here, and dates are stored as tick counts.
            string objStr = "Data Source=" + dbPath +
                               ";DateTimeFormat=Ticks;" +
                               "Compress=True;" +
                               "Pooling=True;" +
                               "UseUTF8Encoding=True;" +
                               "Synchronous=NORMAL;" +
                               "journal mode=WAL;" +
                                "page_size=4096;" +
                                "cache_size=10000;" +
                                "locking_mode=EXCLUSIVE;" +
                                "temp_store=MEMORY;";


            // Stored before SetDBConnection is called, and logged in full if opening or schema
            // creation throws.
            msConnectionString = objStr;


            try
            {                //If database file doesnot exists, then Create folder path if not exists
                // A missing file only triggers creating the folder, which CreateDirectory accepts
                // even if it already exists; the database file itself is not created here.
                if (!File.Exists(dbPath))
                {
                    Directory.CreateDirectory(dirPath);
                    Logger.Log(LoggingLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().Name, DefineString.m00037);
                }

            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.FATAL, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00011, dbPath), ex);
                return false;
            }


            try
            {
                // A false result stops the open without logging here; any exception from this
                // block is logged with the connection string and also yields false.
                bool result = SetDBConnection();
                if (result == false)
                {
                    return false;
                }

                // The version query is for logging only; an empty result is skipped and does not
                // stop the open.
                string sSqlitever = this.GetSQLiteVersion();
                if (!string.IsNullOrEmpty(sSqlitever))
                    Logger.Log(LoggingLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00015, sSqlitever));


                // A false schema result makes OpenConnection return false, even though the
                // connection itself was set up.
                if (this.CreateDBSchema() == true)
                {
                    Logger.Log(LoggingLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00018, dbPath));
                }
                else
                {
                    Logger.Log(LoggingLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00036, dbPath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.FATAL, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00016, this.msConnectionString), ex);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Returns sqlite database version
        /// </summary>
        /// <returns></returns>
        string GetSQLiteVersion()
        {
            // Stays empty when the connection cannot be set or the query fails, and callers treat
            // empty as "nothing to log".
            string sSqlitever = string.Empty;
            SQLiteCommand objcommand = null;
            string SQL = string.Empty;
            try
            {
                // Calls SetDBConnection itself instead of relying on OpenConnection having done
                // so, so it can be called on its own.
                bool result = SetDBConnection();
                if (result == false)
                {
                    return sSqlitever;
                }
                SQL = "select sqlite_version()";

                objcommand = new SQLiteCommand(SQL, this.mobjSqlConnection);
                // Runs the built-in sqlite_version() function; EvalNull turns the scalar into the
                // string returned.
                sSqlitever = EvalNull(objcommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.FATAL, System.Reflection.MethodBase.GetCurrentMethod().Name, "SQL :(" + SQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objcommand), ex);
                return string.Empty;
            }
            finally
            {
                if (objcommand != null)
                    objcommand.Dispose();
            }
            return sSqlitever;
        }


        /// <summary>
        /// Returns database version number used to handle database schema changes in upgrade window
        /// </summary>
        /// <returns></returns>
        public int GetDBVersion()
        {
            // A result of 0 makes CreateDBSchema take the create-from-scratch path. It stays 0
            // when the connection fails or the query throws.
            int iDbVersion = 0;
            SQLiteCommand objCommand = null;
            string SQL = string.Empty;

            try
            {
                bool result = SetDBConnection();
                if (result == false)
                {
                    return iDbVersion;
                }

                // The version is kept as text under the key DB_VERSION in the same key/value table
                // that holds user preferences.
                SQL = "SELECT Value FROM Preference WHERE Key=@KEY";
                objCommand = new SQLiteCommand(SQL, this.mobjSqlConnection);
                objCommand.Parameters.Add("@KEY", DbType.String).Value = "DB_VERSION";
                iDbVersion = EvalInt(objCommand.ExecuteScalar());


            }
            catch (Exception ex)
            {
                // On a brand-new database the Preference table does not exist yet, so that
                // expected error is not logged and the method returns 0.
                if (!ex.Message.Contains("no such table: Preference"))
                    Logger.Log(LoggingLevel.FATAL, System.Reflection.MethodBase.GetCurrentMethod().Name, "SQL :(" + SQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref objCommand), ex);
            }
            finally
            {
                if (objCommand != null)
                    objCommand.Dispose();
            }

            return iDbVersion;
        }

        /// <summary>
        /// Creates every sync table, index and trigger in fixed batches; each ExecuteNonQuery call
        /// may hold several statements separated by semicolons. The first batch that throws is
        /// logged with its SQL and stops the method with false, so later batches are not run.
        /// </summary>
        private bool CreateTableSchema()
        {


            string SQL = string.Empty;
            string sNewLine = Environment.NewLine;
            try
            {

                // Returns false without creating anything if the connection cannot be set.
                bool result = SetDBConnection();
                if (result == false)
                {
                    return false;
                }


                //Table representing local folder items
                SQL = @"CREATE TABLE [LocalFolderItem] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT, [ParentItemID] INTEGER, [Name] TEXT COLLATE NOCASE, [IsDeleted] BOOLEAN, [LastEventDate] INTEGER, [IsSynced] INTEGER, [OrderID] INTEGER DEFAULT 0,inode TEXT Default 0, UNIQUE( [ParentItemID], [Name]));" +
                      @"CREATE INDEX [IX_LocalFolderItem_LastEventDate] ON [LocalFolderItem] ([LastEventDate] ASC);" +
                    @"CREATE INDEX [IX_LocalFolderItem_inode] ON [LocalFolderItem] ([inode] ASC);";
                // Folder names are unique per parent without regard to case (NOCASE), so "Docs"
                // and "docs" under the same parent conflict. ParentItemID 0 marks a root folder
                // for v_ItemPath.
                ExecuteNonQuery(SQL);

                //Table representing local file items
                SQL = @"CREATE TABLE [LocalFileItem] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT, [ParentItemID] INTEGER, [Name] TEXT COLLATE NOCASE, [CreatedDate] INTEGER, [ModifiedDate] INTEGER, [Size] INTEGER, [CheckSum] TEXT, [IsDeleted] BOOLEAN, [LastEventDate] INTEGER,[IsSynced] INTEGER,inode TEXT Default 0, UNIQUE( [ParentItemID], [Name]));" +
                      @"CREATE INDEX [IX_LocalFileItem_LastEventDate] ON [LocalFileItem] ([LastEventDate] ASC);" +
                      @"CREATE INDEX IX_LocalFileItem_Size ON  [LocalFileItem] ([Size] ASC);" +
                       @"CREATE INDEX [IX_LocalFileItem_CheckSum_Size] ON [LocalFileItem] ([CheckSum] ASC,[Size] ASC);" +
                    @"CREATE INDEX [IX_LocalFileItem_inode] ON [LocalFileItem] ([inode] ASC);"; 

                // Same per-parent, case-insensitive uniqueness as folders. The CheckSum+Size index
                // lets duplicate-content lookups use both columns.
                ExecuteNonQuery(SQL);

                //Table representing Server folder items
                SQL = @"CREATE TABLE [ServerFolderItem] ([ServerItemID] INTEGER , [Path] TEXT COLLATE NOCASE PRIMARY KEY,[LocalItemID] INTEGER);" +
                       @"CREATE INDEX [IX_ServerFolderItem_LocalItemID] ON [ServerFolderItem] ([LocalItemID] ASC);" +
                     @"CREATE INDEX [IX_ServerFolderItem_ServerItemID] ON [ServerFolderItem] ([ServerItemID] ASC);";

                // Server folders are keyed by their case-insensitive Path rather than by
                // ServerItemID. LocalItemID links each row to a LocalFolderItem row.
                ExecuteNonQuery(SQL);

                //Table representing Server file items
                SQL = @"CREATE TABLE [ServerFileItem] ([ServerItemID] INTEGER PRIMARY KEY,[ParentItemID] INTEGER, [Name] TEXT COLLATE NOCASE, [CheckSum] TEXT, [Size] INTEGER,[LocalItemID] INTEGER);" +
                    @"CREATE INDEX [IX_ServerFileItem_LocalItemID] ON [ServerFileItem] ([LocalItemID] ASC);" +
                    @"CREATE INDEX [IX_ServerFileItem_ParentItemID] ON [ServerFileItem] ([ParentItemID] ASC);";
                // ServerItemID is the key here, and ParentItemID refers to the ServerItemID of a
                // ServerFolderItem row, as the delete trigger and the exception view join them.
                ExecuteNonQuery(SQL);
              
                // ServerPath must be present and unique without regard to case, so one server path
                // maps to at most one sync folder row.
                SQL = @"CREATE TABLE [SyncFolder] ([DeviceItemsListID] INTEGER PRIMARY KEY, [ID] INTEGER, [UserName] TEXT,[ServerPath] TEXT NOT NULL UNIQUE COLLATE NOCASE,[LocalPath] TEXT COLLATE NOCASE,[LocalPhysicalPath] TEXT COLLATE NOCASE,[Permission] TEXT,[SyncDirection] INTEGER,[DisableDelete] INTEGER, [IsDeleted] INTEGER );" +
                    @"CREATE INDEX [IX_SyncFolder_LocalPath] ON [SyncFolder] ([LocalPath] ASC);";
                ExecuteNonQuery(SQL);

                //Table representing upload event queue table
                SQL = @"CREATE TABLE [UploadEventQueue] ([LocalItemID] INTEGER PRIMARY KEY, [Status] INTEGER, [EventActionDate] INTEGER, [UploadKey] TEXT,[LocalUploadKey] TEXT,[StartPosition] INTEGER,[ReProcess] INTEGER,[ErrorCount] INTEGER,Priority INTEGER,ProcessID INTEGER);" +
                    @"CREATE INDEX [IX_UploadEventQueue_ReProcess] ON [UploadEventQueue] ([ReProcess] ASC);";
                // Keyed by LocalItemID, so each local file can have at most one upload queue entry
                // at a time.
                ExecuteNonQuery(SQL);


                //Table representing download event queue table
                SQL = @"CREATE TABLE [DownloadEventQueue] ([EventID] INTEGER PRIMARY KEY AUTOINCREMENT, [ServerItemID] INTEGER,[Status] INTEGER,[DownloadKey] TEXT,[LocalDownloadKey] TEXT,[StartPosition] INTEGER DEFAULT 0, [EventActionDate] INTEGER,[ReProcess] INTEGER,[ErrorCount] INTEGER, Priority INTEGER,ProcessID INTEGER, [AttemptCount] INTEGER Default 0);" +
                    @"CREATE INDEX [IX_DownloadEventQueue_ServerItemID] ON [DownLoadEventQueue] ([ServerItemID] ASC);" +
                    @"CREATE INDEX [IX_DownloadEventQueue_ReProcess] ON [DownLoadEventQueue] ([ReProcess] ASC);";
                // EventID is autoincremented, so one server item can have several download
                // entries; the ServerItemID index serves the delete trigger on ServerFileItem.
                ExecuteNonQuery(SQL);

                //Table representing server folder exception items
                SQL = @"CREATE TABLE [CloudToLocalFolderException] ([ServerItemID] INTEGER PRIMARY KEY, [ExceptionMessage] TEXT,[ExceptionDate] TEXT,[ReprocessOption] INTEGER, [IsSynced] INTEGER);";
                // One exception row per server folder; IsSynced is read by v_ExceptionItems.
                ExecuteNonQuery(SQL);

                //Table representing server file exception items
                SQL = @"CREATE TABLE [CloudToLocalFileException] ([ServerItemID] INTEGER PRIMARY KEY,[ExceptionMessage] TEXT,[ExceptionDate] TEXT,[ReprocessOption] INTEGER, [IsSynced] INTEGER);";
                ExecuteNonQuery(SQL);


                //Table representing local folder exception items
                SQL = @"CREATE TABLE [LocalToCloudFolderException] ([LocalItemID] INTEGER PRIMARY KEY,[ExceptionMessage] TEXT,[ExceptionDate] TEXT,[ReprocessOption] INTEGER);";
                // Local exception tables have no IsSynced column; v_ExceptionItems takes that flag
                // from the local item rows instead.
                ExecuteNonQuery(SQL);

                //Table representing local file exception items
                SQL = @"CREATE TABLE [LocalToCloudFileException] ([LocalItemID] INTEGER PRIMARY KEY,[ExceptionMessage] TEXT,[ExceptionDate] TEXT,[ReprocessOption] INTEGER);";
                ExecuteNonQuery(SQL);


                //Trigger to delete all dependent data from local table
                SQL = "CREATE TRIGGER trg_Delete_LocalFolderItem " + sNewLine +
                      "AFTER DELETE ON LocalFolderItem " + sNewLine +
                      "FOR EACH ROW BEGIN " + sNewLine +
                      "DELETE FROM LocalFileItem WHERE ParentItemID =  Old.ID; " + sNewLine +
                      "DELETE FROM LocalToCloudFolderException WHERE LocalItemID =  Old.ID; " + sNewLine +
                      "DELETE FROM ServerFolderItem WHERE LocalItemID =  Old.ID; END ";
                // Deleting a local folder removes its files, its exception and its server folder
                // mapping. Those deletes fire the LocalFileItem and ServerFolderItem delete
                // triggers in turn, so queued uploads, server file rows and their exceptions go
                // too.
                ExecuteNonQuery(SQL);



                SQL = "CREATE TRIGGER trg_Delete_LocalFileItem " + sNewLine +
                       "AFTER DELETE ON LocalFileItem " + sNewLine +
                       "FOR EACH ROW BEGIN " + sNewLine +
                       "DELETE FROM UploadEventQueue WHERE LocalItemID =  Old.ID; " + sNewLine +
                       "DELETE FROM LocalToCloudFileException WHERE LocalItemID =  Old.ID; " + sNewLine +
                       "DELETE FROM ServerFileItem WHERE LocalItemID =  Old.ID; END ";
                // Removing a local file clears its pending upload, its exception and the server
                // file mapped to it. That server-file delete then fires trg_Delete_ServerFileItem
                // for downloads.
                ExecuteNonQuery(SQL);


                SQL = "CREATE TRIGGER trg_Delete_ServerFolderItem " + sNewLine +
                        "AFTER DELETE ON ServerFolderItem " + sNewLine +
                        "FOR EACH ROW BEGIN " + sNewLine +
                        "DELETE FROM ServerFileItem WHERE ParentItemID =  Old.ServerItemID; " + sNewLine +
                        "DELETE FROM CloudToLocalFolderException WHERE ServerItemID =  Old.ServerItemID; END ";
                // Deleting a server folder removes the server files whose ParentItemID equals its
                // ServerItemID, and that fires the ServerFileItem trigger below for each file.
                ExecuteNonQuery(SQL);

                SQL = "CREATE TRIGGER trg_Delete_ServerFileItem " + sNewLine +
                       "AFTER DELETE ON ServerFileItem " + sNewLine +
                       "FOR EACH ROW BEGIN " + sNewLine +
                       "DELETE FROM DownloadEventQueue WHERE ServerItemID = Old.ServerItemID; " + sNewLine +
                       "DELETE FROM CloudToLocalFileException WHERE ServerItemID =  Old.ServerItemID; END ";
                // Clears every queued download for the server file, since DownloadEventQueue may
                // hold several rows per ServerItemID.
                ExecuteNonQuery(SQL);

                SQL = "CREATE TRIGGER trg_Update_LocalFolderItem " +
                      " AFTER UPDATE ON LocalFolderItem " + sNewLine +
                      "WHEN New.IsSynced=1 AND New.IsSynced<> Old.IsSynced " + sNewLine +
                      "BEGIN DELETE FROM LocalToCloudFolderException WHERE LocalItemID = New.ID;  " + sNewLine +
                      "DELETE FROM CloudToLocalFolderException WHERE ServerItemID IN (SELECT ServerItemID FROM ServerFolderItem WHERE LocalItemID = New.ID); END ";
                // Fires only when IsSynced changes to 1, for example from 0 to 1; an update that
                // leaves IsSynced at 1 keeps existing exceptions. It clears the local-to-cloud
                // exception and any cloud-to-local exceptions of server folders mapped to this
                // item.
                ExecuteNonQuery(SQL);

                SQL = "CREATE TRIGGER trg_Update_LocalFileItem " +
                      " AFTER UPDATE ON LocalFileItem " + sNewLine +
                      "WHEN New.IsSynced=1 AND New.IsSynced<> Old.IsSynced " + sNewLine +
                      "BEGIN DELETE FROM LocalToCloudFileException WHERE LocalItemID = New.ID;  " + sNewLine +
                      "DELETE FROM CloudToLocalFileException WHERE ServerItemID IN (SELECT ServerItemID FROM ServerFileItem WHERE LocalItemID = New.ID); END ";
                // Same rule for files: the local exception is cleared, and so are exceptions of
                // server files whose LocalItemID is this file.
                ExecuteNonQuery(SQL);

                // Renaming a folder path rewrites every path that starts with the old one. For
                // example, Old.Path "\A" (length 2) and New.Path "\B" turn "\A\x" into "\B" plus
                // substr from position 3, giving "\B\x". When Path is unchanged, the rewrite
                // leaves each path as it was.
                SQL = @"CREATE TRIGGER IF NOT EXISTS trg_Update_ServerFolderItem " + sNewLine +
                         "AFTER UPDATE ON ServerFolderItem " + sNewLine +
                         "FOR EACH ROW BEGIN " + sNewLine +
                         "UPDATE ServerFolderItem SET Path = New.Path||substr(Path, length(Old.Path)+1, length(Path)) WHERE substr(Path, 1, length(Old.Path)) = Old.Path COLLATE NOCASE; END ";
                ExecuteNonQuery(SQL);



            }
            catch (Exception ex)
            {
                // Logs the batch that failed; tables and triggers from earlier batches have
                // already been run.
                Logger.Log(LoggingLevel.FATAL, System.Reflection.MethodBase.GetCurrentMethod().Name, "SQL :(" + SQL + " ) ", ex);
                return false;
            }

            return true;
        }


        /// <summary>
        /// upgrades database schema when needed
        /// </summary>
        /// <returns></returns>
        bool CreateDBSchema()
        {
            string SQL = string.Empty;
            string sNewLine = Environment.NewLine;
            try
            {

                // Read before SetDBConnection; GetDBVersion sets the connection itself and returns
                // 0 if it cannot.
                int iDbVersion = this.GetDBVersion();
                bool result = SetDBConnection();
                if (result == false)
                {
                    return false;
                }

                //No need to run query because the same DB version
                if (CURR_VERSION == iDbVersion)
                {
                    // Matching versions need no work, and DB_VERSION is not rewritten.
                    return true;
                }
                else if (CURR_VERSION < iDbVersion)
                {
                    Logger.Log(LoggingLevel.FATAL, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00003,DefineString.AppName));
                    // A database with a newer version than this code is logged as FATAL with
                    // m00003 but still reported as success, so OpenConnection goes on to use it.
                    return true;
                }


                //create db scenario
                if (iDbVersion == 0)
                {
                    //Create preferences table
                    SQL = @"CREATE TABLE [Preference] ([Key] TEXT NOT NULL UNIQUE, [Value] TEXT NOT NULL)";
                    // Preference has to exist before any UpsertPreferenceValue call, including the
                    // final DB_VERSION write.
                    ExecuteNonQuery(SQL);

                    //Create schema table
                    if (this.CreateTableSchema() == false)
                    {
                        // The Preference table stays in place when this fails; no DB_VERSION is
                        // written, so the next open reads 0 again and retries creation.
                        return false;
                    }

                    //Path View
                    SQL = "CREATE VIEW v_ItemPath AS " + sNewLine +
                         "WITH FolderPath AS (  " + sNewLine +
                         "/* All root paths*/  " + sNewLine +
                        "SELECT  ID, Name, ParentItemID,LastEventDate,CAST(Name AS VARCHAR(1000)) FullPath, IsDeleted, IsSynced, OrderID,inode    " + sNewLine +
                        "FROM    LocalFolderItem WHERE   ParentItemID = 0 " + sNewLine +
                        "UNION ALL  " + sNewLine +
                        "/* Recursive full path of sub folder members */ " + sNewLine +
                        "SELECT  f.ID, f.Name, f.ParentItemID,f.LastEventDate,CAST((fp.FullPath|| '\\' || f.Name) AS VARCHAR(1000)) FullPath, f.IsDeleted, f.IsSynced,f.OrderID,f.inode    " + sNewLine +
                        "FROM    LocalFolderItem f JOIN FolderPath fp ON f.ParentItemID = fp.ID ) " + sNewLine +
                        "SELECT * FROM FolderPath ";
                    // Builds each folder's full path recursively from roots (ParentItemID = 0),
                    // joining names with a single backslash. For example, root "Docs" with ID 1
                    // and child "Work" with parent 1 gives "Docs\Work". Folders whose parent chain
                    // never reaches 0 do not appear.
                    ExecuteNonQuery(SQL);

                    //Upload Event View
                    SQL = "CREATE VIEW v_UploadEventQueue AS " + sNewLine +
                            "SELECT SF.ServerItemID ServerItemID,SF.Path ServerItemPath, VI.FullPath LocalItemPath,LF.ID LocalItemID,LF.Name FileName,LF.Size FileSize, " + sNewLine +
                            "LF.CreatedDate CreatedDate,LF.ModifiedDate ModifiedDate,LF.LastEventDate LastEventDate,LF.Checksum Checksum,UE.UploadKey UploadKey,UE.LocalUploadKey LocalUploadKey,UE.ReProcess ReProcess,UE.Status Status," + sNewLine +
                            "UE.EventActionDate EventActionDate,UE.ProcessID ProcessID " + sNewLine +
                            "FROM UploadEventQueue UE, LocalFileItem LF, V_ItemPath VI, ServerFolderItem SF " + sNewLine +
                            "WHERE  UE.LocalItemID = LF.ID And LF.ParentItemID = SF.LocalItemID  And LF.IsDeleted=0 And VI.ID = LF.ParentItemID ";
                    // The inner joins keep only queued uploads of files that are not deleted,
                    // whose parent folder appears in v_ItemPath and is mapped in ServerFolderItem.
                    // An upload under an unmapped folder is not listed.
                    ExecuteNonQuery(SQL);

                    //Exception View
                    SQL = "CREATE VIEW v_ExceptionItems AS " + sNewLine +
                           "WITH ExceptionItems AS ( " + sNewLine +
                           "/*Server Folder Exceptions*/ " + sNewLine +
                           "SELECT sf.ServerItemID AS ItemID, 1 AS ExceptionType, '' AS Name, sf.Path AS FullPath, se.IsSynced, se.ExceptionDate AS Date, se.ExceptionMessage, se.ReprocessOption, 0 AS ShowBrowseLink " + sNewLine +
                           "FROM CloudToLocalFolderException se INNER JOIN ServerFolderItem sf ON se.ServerItemID = sf.ServerItemID " + sNewLine +
                           "UNION ALL " + sNewLine +
                           "/*Server File Exceptions*/ " + sNewLine +
                           "SELECT sfi.ServerItemID AS ItemID, 2 AS ExceptionType, sfi.Name, sf.Path || sfi.Name AS FullPath, se.IsSynced, se.ExceptionDate AS Date, se.ExceptionMessage, se.ReprocessOption, 0 AS ShowBrowseLink " + sNewLine +
                           "FROM CloudToLocalFileException se INNER JOIN ServerFileItem sfi ON se.ServerItemID = sfi.ServerItemID INNER JOIN ServerFolderItem sf ON sfi.ParentItemID = sf.ServerItemID " + sNewLine +
                           "UNION ALL " + sNewLine +
                           "/*Local Folder Exceptions*/ " + sNewLine +
                           "SELECT vIP.ID AS ItemID, 3 AS ExceptionType, vIP.Name, vIP.FullPath AS FullPath, vIP.IsSynced, le.ExceptionDate AS Date, le.ExceptionMessage, le.ReprocessOption, " + sNewLine +
                           "CASE WHEN  le.ExceptionMessage LIKE 'e2226:%' OR le.ExceptionMessage LIKE 'es025:%' THEN 1  ELSE 0 END ShowBrowseLink " + sNewLine +
                           "FROM LocalToCloudFolderException le INNER JOIN v_ItemPath vIP ON le.LocalItemID = vIP.ID " + sNewLine +
                           "UNION ALL " + sNewLine +
                           "/*Local File Exceptions*/ " + sNewLine +
                           "SELECT lf.ID AS ItemID, 4 AS ExceptionType, lf.Name, vIP.FullPath || '\\' || lf.Name AS FullPath, lf.IsSynced, le.ExceptionDate AS Date, le.ExceptionMessage, le.ReprocessOption, " + sNewLine +
                           "CASE WHEN  le.ExceptionMessage LIKE 'e2226:%' OR le.ExceptionMessage LIKE 'es025:%' THEN 1  ELSE 0 END ShowBrowseLink " + sNewLine +
                           "FROM LocalToCloudFileException le INNER JOIN LocalFileItem lf ON le.LocalItemID = lf.ID INNER JOIN v_ItemPath vIP ON lf.ParentItemID = vIP.ID) " + sNewLine +
                           "SELECT * FROM ExceptionItems ORDER BY Date DESC ";
                    // Merges four exception sources, tagged ExceptionType 1 to 4 (server folder,
                    // server file, local folder, local file), newest ExceptionDate first.
                    // ExceptionDate is TEXT, so ordering is by string. Server file paths append
                    // the name directly to the folder Path, local file paths add a backslash.
                    // ShowBrowseLink is 1 only for local exceptions whose message starts with one
                    // of the two listed prefixes.
                    ExecuteNonQuery(SQL);

                    //File size duplicate check view
                    SQL = "Create View v_DownloadDuplicateSize as Select Size,Min(ServerItemID) As Min_ServerItemID From ServerFileItem Group by Size Having Count(*) > 1 ";
                    // Lists each size shared by more than one server file, with the lowest
                    // ServerItemID. For example, size 100 on IDs 7, 3 and 9 gives the row (100,
                    // 3).
                    ExecuteNonQuery(SQL);


                    // Defaults are written only on first creation; server sync starts with
                    // SERVER_SYNC_PAUSED set to "Y".
                    this.UpsertPreferenceValue("LANGUAGE", DefineString.DefaultCulture);
                    this.UpsertPreferenceValue("SERVER_SYNC_PAUSED", "Y");
                    this.UpsertPreferenceValue("REPROCESS_SERVER_EXCEPTION", "0");
                    this.UpsertPreferenceValue("AVG_PROCESSING_TIME_IN_SECONDS", "0");


                }
                else
                {
                    // Any nonzero stored version below CURR_VERSION is passed to UpgradeDBVersion;
                    // a stored 8, for instance, ends with DB_VERSION rewritten as "10".
                    this.UpgradeDBVersion(iDbVersion);
                }


                Logger.Log(LoggingLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00017,CURR_VERSION));
                // Written only after creation or upgrade has returned without throwing, so a
                // failed run leaves the old version for the next open.
                this.UpsertPreferenceValue("DB_VERSION", CURR_VERSION.ToString());


            }
            catch (Exception ex)
            {
                // Logs the last SQL assigned here; a failure inside CreateTableSchema or the
                // upsert calls shows whatever statement this method ran before.
                Logger.Log(LoggingLevel.FATAL, System.Reflection.MethodBase.GetCurrentMethod().Name, "SQL :(" + SQL + " ) ", ex);
                return false;
            }

            return true;
        }

        #endregion
    }
}
