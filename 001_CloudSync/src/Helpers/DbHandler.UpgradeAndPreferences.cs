/*
 * Brings an older SQLite schema up to the current version, stores preference key/value rows, and
 * answers column and sync-folder path queries for DbHandler. UpgradeDBVersion walks the stored
 * version forward. Each numbered block applies its DDL through ExecuteNonQuery, increments the
 * counter and falls into the next block, so an old database receives every later step in order
 * within one call. Every database helper here opens or reuses mobjSqlConnection through
 * SetDBConnection. Each one logs SQL errors at DEBUG instead of throwing them. IsSyncRootFolder
 * and GetSyncFolder match paths against the user's sync folder list in Utils.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Data.Common;
using CloudSync.CloudSync_SyncAPI;
using CloudSyncBase;
using System.Text;

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {
       #region DB Upgrade 

        /// <summary>
        /// iDBVersion is the version read from the database, compared against CURR_VERSION. For
        /// example, a database at version 4 skips blocks 1–3, then runs blocks 4 through 9 in
        /// sequence, leaving the local counter at 10. The counter is a parameter copy, so its
        /// increments stay inside this method.
        /// </summary>
        private void UpgradeDBVersion(int iDBVersion)
        {
            String sqlString = String.Empty;
            // Separates the SQL lines of the longer statements; SQLite treats the line breaks as
            // ordinary whitespace.
            String sNewLine = Environment.NewLine;

            if (CURR_VERSION == iDBVersion)
            {
                return;
            }
            // The database is newer than this build understands, so the schema is left untouched
            // and only a log entry is written.
            if (CURR_VERSION < iDBVersion)
            {
                Logger.Log(LoggingLevel.DEBUG, MethodBase.GetCurrentMethod().Name, String.Format(DefineString.m00003, DefineString.AppName));
                return;
            }

            // Recreates the delete trigger so that removing a ServerFolderItem row removes its
            // child ServerFileItem rows and its CloudToLocalFolderException row.
            if (iDBVersion == 1)
            {
                sqlString = "DROP TRIGGER trg_Delete_ServerFolderItem;" + sNewLine + "CREATE TRIGGER trg_Delete_ServerFolderItem " + sNewLine +
                                 "AFTER DELETE ON ServerFolderItem " + sNewLine +
                                   "FOR EACH ROW BEGIN " + sNewLine +
                                 "DELETE FROM ServerFileItem WHERE ParentItemID =  Old.ServerItemID; " + sNewLine +
                                 "DELETE FROM CloudToLocalFolderException WHERE ServerItemID =  Old.ServerItemID; END ";
                // The DROP and CREATE statements travel in one command text; SQLite's command runs
                // the statements one after another.
                ExecuteNonQuery(sqlString);

                // SQLite's ALTER TABLE ADD COLUMN fails when the column already exists, so this
                // check lets a partly upgraded database repeat the step without an error.
                if (!CheckIfColumnExists("UPLOADEVENTQUEUE", "ProcessID"))
                {
                    sqlString = "ALTER TABLE [UPLOADEVENTQUEUE] ADD COLUMN ProcessID INTEGER;";
                    ExecuteNonQuery(sqlString);
                }
                if (!CheckIfColumnExists("DOWNLOADEVENTQUEUE", "ReProcess"))
                {
                    sqlString = "ALTER TABLE [DOWNLOADEVENTQUEUE] ADD COLUMN ReProcess INTEGER ;";
                    ExecuteNonQuery(sqlString);
                }
                if (!CheckIfColumnExists("DOWNLOADEVENTQUEUE", "ProcessID"))
                {
                    sqlString = "ALTER TABLE [DOWNLOADEVENTQUEUE] ADD COLUMN ProcessID INTEGER;";
                    ExecuteNonQuery(sqlString);
                }

                // The view is rebuilt after the ALTERs so that it can expose the new ProcessID
                // column. Each queued upload is joined to its local file, the parent folder's full
                // path from V_ItemPath, and the server folder mapped to the same local parent.
                // Files marked IsDeleted are filtered out.
                sqlString = "DROP VIEW  IF EXISTS v_UploadEventQueue;" + sNewLine +
                    "CREATE VIEW v_UploadEventQueue AS " + sNewLine +
                    "SELECT SF.ServerItemID ServerItemID,SF.Path ServerItemPath, VI.FullPath LocalItemPath,LF.ID LocalItemID,LF.Name FileName,LF.Size FileSize, " + sNewLine +
                    "LF.CreatedDate CreatedDate,LF.ModifiedDate ModifiedDate,LF.LastEventDate LastEventDate,LF.Checksum Checksum,UE.UploadKey UploadKey,UE.LocalUploadKey LocalUploadKey,UE.ReProcess ReProcess,UE.Status Status," + sNewLine +
                    "UE.EventActionDate EventActionDate,UE.ProcessID ProcessID " + sNewLine +
                    "FROM UploadEventQueue UE, LocalFileItem LF, V_ItemPath VI, ServerFolderItem SF " + sNewLine +
                    "WHERE  UE.LocalItemID = LF.ID And LF.ParentItemID = SF.LocalItemID  And LF.IsDeleted=0 And VI.ID = LF.ParentItemID ";
                ExecuteNonQuery(sqlString);

                // Unions four exception sources tagged by ExceptionType: 1 server folder, 2 server
                // file, 3 local folder, 4 local file, newest first. A local file path joins folder
                // and name with a backslash, e.g. "C:\Sync" and "a.txt" give "C:\Sync\a.txt". A
                // server file path is the folder Path concatenated directly with the name.
                sqlString = "DROP VIEW IF EXISTS v_ExceptionItems;" + sNewLine +
              "CREATE VIEW v_ExceptionItems AS " + sNewLine + "WITH ExceptionItems AS ( " + sNewLine +
              "/*Server Folder Exceptions*/ " + sNewLine +
              "SELECT sf.ServerItemID AS ItemID, 1 AS ExceptionType, '' AS Name, sf.Path AS FullPath, se.IsSynced, se.ExceptionDate AS Date, se.ExceptionMessage, se.ReprocessOption " + sNewLine +
              "FROM CloudToLocalFolderException se INNER JOIN ServerFolderItem sf ON se.ServerItemID = sf.ServerItemID " + sNewLine +
              "UNION ALL " + sNewLine +
              "/*Server File Exceptions*/ " + sNewLine +
              "SELECT sfi.ServerItemID AS ItemID, 2 AS ExceptionType, sfi.Name, sf.Path || sfi.Name AS FullPath, se.IsSynced, se.ExceptionDate AS Date, se.ExceptionMessage, se.ReprocessOption " + sNewLine +
              "FROM CloudToLocalFileException se INNER JOIN ServerFileItem sfi ON se.ServerItemID = sfi.ServerItemID INNER JOIN ServerFolderItem sf ON sfi.ParentItemID = sf.ServerItemID " + sNewLine +
              "UNION ALL " + sNewLine +
              "/*Local Folder Exceptions*/ " + sNewLine +
              "SELECT vIP.ID AS ItemID, 3 AS ExceptionType, vIP.Name, vIP.FullPath AS FullPath, vIP.IsSynced, le.ExceptionDate AS Date, le.ExceptionMessage, le.ReprocessOption " + sNewLine +
              "FROM LocalToCloudFolderException le INNER JOIN v_ItemPath vIP ON le.LocalItemID = vIP.ID " + sNewLine +
              "UNION ALL " + sNewLine +
              "/*Local File Exceptions*/ " + sNewLine +
              "SELECT lf.ID AS ItemID, 4 AS ExceptionType, lf.Name, vIP.FullPath || '\\' || lf.Name AS FullPath, lf.IsSynced, le.ExceptionDate AS Date, le.ExceptionMessage, le.ReprocessOption " + sNewLine +
              "FROM LocalToCloudFileException le INNER JOIN LocalFileItem lf ON le.LocalItemID = lf.ID INNER JOIN v_ItemPath vIP ON lf.ParentItemID = vIP.ID) "+ sNewLine +
              "SELECT * FROM ExceptionItems ORDER BY Date DESC ";
                ExecuteNonQuery(sqlString);

                // Raising the counter here is what lets the following version blocks run during
                // the same call.
                iDBVersion++; 
            }
            if (iDBVersion == 2)
            {
                if (!CheckIfColumnExists("DOWNLOADEVENTQUEUE", "AttemptCount"))
                {
                    // The default of 0 gives existing queue rows an AttemptCount of 0 instead of
                    // NULL.
                    sqlString = "ALTER TABLE [DOWNLOADEVENTQUEUE] ADD COLUMN AttemptCount INTEGER Default 0;";
                    ExecuteNonQuery(sqlString);
                }
                iDBVersion++;
            }
            if (iDBVersion == 3)
            {
                // This step does not check whether the column exists first, so its result depends
                // on ExecuteNonQuery reporting the outcome. Existing rows read 0 through the
                // default.
                sqlString = "ALTER TABLE [DOWNLOADEVENTQUEUE] ADD COLUMN StartPosition INTEGER Default 0;";
                ExecuteNonQuery(sqlString);
                iDBVersion++;
            }
            if (iDBVersion == 4)
            {
                // Replaces the single-column ParentItemID index with a composite (ParentItemID,
                // OrderID) index. Lookups on ParentItemID alone can still use it because that is
                // the leading column.
                sqlString = "DROP INDEX IF EXISTS [IX_LocalFolderItem_ParentItemID];"+
                            "CREATE INDEX IF NOT EXISTS [IX_LocalFolderItem_ParentItemID_OrderID] ON [LocalFolderItem] ([ParentItemID] ASC,[OrderID] ASC);";

                ExecuteNonQuery(sqlString);


                sqlString = "CREATE INDEX IF NOT EXISTS IX_LocalFileItem_Size ON  [LocalFileItem] ([Size] ASC);";
                ExecuteNonQuery(sqlString);

                sqlString = "CREATE INDEX IF NOT EXISTS IX_LocalFileItem_ParentItemID ON  [LocalFileItem] ([ParentItemID] ASC);";
                ExecuteNonQuery(sqlString);

                // The checksum index becomes (CheckSum, Size), covering lookups that filter on
                // both values together.
                sqlString = "DROP INDEX IF EXISTS [IX_LocalFileItem_CheckSum];"+
                            "CREATE INDEX IF NOT EXISTS [IX_LocalFileItem_CheckSum_Size] ON [LocalFileItem] ([CheckSum] ASC,[Size] ASC);";
                ExecuteNonQuery(sqlString);

                // Gives one row for every file size held by more than one ServerFileItem, along
                // with the smallest ServerItemID of that size. For example, sizes of 100 on IDs 7,
                // 3 and 9 give the row (100, 3). A size held by only one file gives no row.
                sqlString = "DROP VIEW IF EXISTS v_DownloadDuplicateSize;" + sNewLine +
                            "CREATE VIEW IF NOT EXISTS v_DownloadDuplicateSize AS SELECT Size,MIN(ServerItemID) As Min_ServerItemID FROM ServerFileItem GROUP BY Size HAVING COUNT(*) > 1; ";
                ExecuteNonQuery(sqlString);

                // Uses the REPLACE-based upsert, so any existing value for this key is overwritten
                // with "0".
                UpsertPreferenceValue("AVG_PROCESSING_TIME_IN_SECONDS", "0");

                iDBVersion++;
            }
            if (iDBVersion == 5)
            {
                // Removes the ParentItemID index and the composite index created in block 4. A
                // database passing through both versions ends up with neither index.
                ExecuteNonQuery("DROP INDEX IF EXISTS [IX_LocalFileItem_ParentItemID];");
                ExecuteNonQuery("DROP INDEX IF EXISTS [IX_LocalFolderItem_ParentItemID_OrderID];");

                iDBVersion++;
            }
            if (iDBVersion == 6)
            {
                // These statements omit IF NOT EXISTS. If an index is already present,
                // ExecuteNonQuery logs the error and returns false, and the counter still
                // advances.
                ExecuteNonQuery("CREATE INDEX [IX_ServerFileItem_ParentItemID] ON [ServerFileItem] ([ParentItemID] ASC);");
                ExecuteNonQuery("CREATE INDEX [IX_UploadEventQueue_ReProcess] ON [UploadEventQueue] ([ReProcess] ASC);");
                ExecuteNonQuery("CREATE INDEX [IX_DownloadEventQueue_ReProcess] ON [DownLoadEventQueue] ([ReProcess] ASC);");
                iDBVersion++;
            }
            if (iDBVersion == 7)
            {
                // Rebuilds the exception view with an extra ShowBrowseLink column. Server rows
                // always carry 0. Local rows carry 1 when the message starts with either listed
                // prefix; SQLite's LIKE compares ASCII letters case-insensitively.
                sqlString = "DROP VIEW IF EXISTS v_ExceptionItems;" + sNewLine +
               "CREATE VIEW v_ExceptionItems AS " + sNewLine + "WITH ExceptionItems AS ( " + sNewLine +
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
               "CASE WHEN  le.ExceptionMessage LIKE 'e2226:%' OR le.ExceptionMessage LIKE 'es025:%' THEN 1  ELSE 0 END ShowBrowseLink "  + sNewLine +
               "FROM LocalToCloudFolderException le INNER JOIN v_ItemPath vIP ON le.LocalItemID = vIP.ID " + sNewLine +
               "UNION ALL " + sNewLine +
               "/*Local File Exceptions*/ " + sNewLine +
               "SELECT lf.ID AS ItemID, 4 AS ExceptionType, lf.Name, vIP.FullPath || '\\' || lf.Name AS FullPath, lf.IsSynced, le.ExceptionDate AS Date, le.ExceptionMessage, le.ReprocessOption, " + sNewLine +
               "CASE WHEN  le.ExceptionMessage LIKE 'e2226:%' OR le.ExceptionMessage LIKE 'es025:%' THEN 1  ELSE 0 END ShowBrowseLink " + sNewLine +
               "FROM LocalToCloudFileException le INNER JOIN LocalFileItem lf ON le.LocalItemID = lf.ID INNER JOIN v_ItemPath vIP ON lf.ParentItemID = vIP.ID) " + sNewLine +
               "SELECT * FROM ExceptionItems ORDER BY Date DESC ";
                ExecuteNonQuery(sqlString);

                iDBVersion++;
            }
            if (iDBVersion == 8)
            {
                // The new column and its index are sent in one batch, so the index is only created
                // when the column was missing.
                if (!CheckIfColumnExists("LocalFolderItem", "inode"))
                {
                    sqlString = "ALTER TABLE [LocalFolderItem] ADD COLUMN inode TEXT Default 0;CREATE INDEX [IX_LocalFolderItem_inode] ON [LocalFolderItem] ([inode] ASC);";
                    ExecuteNonQuery(sqlString);
                }

                if (!CheckIfColumnExists("LocalFileItem", "inode"))
                {
                    sqlString = "ALTER TABLE [LocalFileItem] ADD COLUMN inode TEXT Default 0;CREATE INDEX [IX_LocalFileItem_inode] ON [LocalFileItem] ([inode] ASC);";
                    ExecuteNonQuery(sqlString);
                }
               
                // Rebuilds the recursive path view to carry inode. Roots have ParentItemID = 0 and
                // take FullPath = Name. Each child appends a backslash and its Name to its
                // parent's path, e.g. root "C:" with id 1 and child "Docs" with parent 1 give
                // "C:\Docs". The old view is dropped first because CREATE VIEW fails when the name
                // is taken.
                sqlString = "DROP VIEW  IF EXISTS v_ItemPath;" + sNewLine +
                     "CREATE VIEW v_ItemPath AS " + sNewLine +
                     "WITH FolderPath AS (  " + sNewLine +
                     "/* All root paths*/  " + sNewLine +
                     "SELECT  ID, Name, ParentItemID,LastEventDate,CAST(Name AS VARCHAR(1000)) FullPath, IsDeleted, IsSynced, OrderID,inode    " + sNewLine +
                     "FROM    LocalFolderItem WHERE   ParentItemID = 0 " + sNewLine +
                     "UNION ALL  " + sNewLine +
                     "/* Recursive full path of sub folder members */ " + sNewLine +
                     "SELECT  f.ID, f.Name, f.ParentItemID,f.LastEventDate,CAST((fp.FullPath|| '\\' || f.Name) AS VARCHAR(1000)) FullPath, f.IsDeleted, f.IsSynced,f.OrderID,f.inode    " + sNewLine +
                     "FROM    LocalFolderItem f JOIN FolderPath fp ON f.ParentItemID = fp.ID ) " + sNewLine +
                     "SELECT * FROM FolderPath ";
                ExecuteNonQuery(sqlString);
                iDBVersion++;
            }
            if (iDBVersion == 9)
            {
                //Handle trigger for ServerFolderItem table
                sqlString = "CREATE TRIGGER IF NOT EXISTS trg_Update_ServerFolderItem " + sNewLine +
                                 "AFTER UPDATE ON ServerFolderItem " + sNewLine +
                                 "FOR EACH ROW BEGIN " + sNewLine +
                                 "UPDATE ServerFolderItem SET Path = New.Path||substr(Path, length(Old.Path)+1, length(Path)) WHERE substr(Path, 1, length(Old.Path)) = Old.Path COLLATE NOCASE; END ";
                // Renaming a server folder rewrites every Path that starts with the old path, by
                // swapping that prefix. For example, Old.Path "/A/", New.Path "/B/" and a child
                // "/A/x/" give "/B/" + substr("/A/x/", 4) = "/B/x/". The renamed row also matches
                // the prefix test. SQLite leaves recursive triggers off by default, so this inner UPDATE
                // does not fire the trigger again.
                ExecuteNonQuery(sqlString);
                iDBVersion++;
            }
        }
  #endregion 
        /// <summary>
        /// Returns true when the statement ran. It returns false when no connection could be set or
        /// when SQLite threw an exception, and the logged message then includes the full SQL text.
        /// The upgrade steps above do not read this result.
        /// </summary>
        private Boolean ExecuteNonQuery(String sQuery)
        {
            SQLiteCommand cmd = null;
            try
            {
                if (!SetDBConnection())
                {
                    return false;
                }
                cmd = new SQLiteCommand(sQuery, mobjSqlConnection);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.DEBUG,
                    MethodBase.GetCurrentMethod().Name,
                    "SQL :(" + sQuery + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmd), ex);
                return false;
            }

        }

        #region Preference

        /// <summary>
        /// REPLACE is SQLite's INSERT OR REPLACE: a row that conflicts on a unique constraint is
        /// deleted and the new row is then inserted. Key and value are bound as parameters, so
        /// quotes inside them cannot change the statement. A failure is logged and the method
        /// returns nothing, so a caller cannot tell whether the write happened.
        /// </summary>
        public void UpsertPreferenceValue(String sPreferenceKey, String sPreferenceValue)
        {
            SQLiteCommand cmd = null;
            String sqlString = @"REPLACE INTO [Preference] ([Key],[Value]) VALUES(@KEY,@VALUE);";
            try
            {
                if (!SetDBConnection())
                {
                    return;
                }
                cmd = new SQLiteCommand(sqlString, mobjSqlConnection);
                cmd.Parameters.Add("@KEY", DbType.String).Value = sPreferenceKey;
                cmd.Parameters.Add("@VALUE", DbType.String).Value = sPreferenceValue;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.DEBUG,
                   MethodBase.GetCurrentMethod().Name,
                   "SQL :(" + sqlString + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmd), ex);
                return;
            }
            finally
            {
                cmd?.Dispose();
            }
        }

        /// <summary>
        /// Sets REPROCESS_SERVER_EXCEPTION to 0 only on rows whose Value compares equal to 2. Any
        /// other value is left as it is, and a missing row is not created.
        /// </summary>
        public void ResetExceptionReprocessPreferenceValue()
        {
            SQLiteCommand cmd = null;
            String sqlString = @"Update [Preference] Set [Value]=0 Where [Key]=@KEY And Value=2;";
            try
            {
                if (!SetDBConnection())
                {
                    return;
                }
                cmd = new SQLiteCommand(sqlString, mobjSqlConnection);
                cmd.Parameters.Add("@KEY", DbType.String).Value = "REPROCESS_SERVER_EXCEPTION";
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.DEBUG,
               MethodBase.GetCurrentMethod().Name,
               "SQL :(" + sqlString + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmd), ex);
                return;
            }
            finally
            {
                cmd?.Dispose();
            }

        }

        #endregion

       
        public bool CheckIfColumnExists(String sTableName, String sColumnName)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader dr = null;
            String sqlString = string.Empty;
            try
            {
                if (!SetDBConnection())
                {
                    return false;
                }
                cmd = new SQLiteCommand(mobjSqlConnection);
                sqlString = String.Format("PRAGMA table_info(\"{0}\")", (sTableName ?? String.Empty).Replace("\"", "\"\""));
                cmd.CommandText = sqlString;
                dr = cmd.ExecuteReader();

                // The ordinal of the name column is looked up once, before the loop, and reused
                // for every row.
                int nameOrdinal = dr.GetOrdinal("Name");

                while (dr.Read())
                    if (String.Equals(dr.GetString(nameOrdinal), sColumnName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.DEBUG,
                    MethodBase.GetCurrentMethod().Name,
                    "SQL :(" + sqlString + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmd), ex);
            }
            finally
            {
                // The reader is closed before its command is disposed, on every path including the
                // early return true.
                if (dr != null)
                {
                    dr.Close();
                    dr = null;
                }
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the path equals some sync folder's ServerPath, ignoring case: a
        /// matching prefix that is also no longer than ServerPath must be the whole path. For
        /// example, "/Docs" against ServerPath "/Docs" gives true, while "/Docs/a" gives false.
        /// </summary>
        private bool IsSyncRootFolder(String sServerItemPath)
        {

            return
                (Utils.Instance.UserSyncFolderList.PathList.Cast<SyncFolder>()
                    .Where(
                        syncFolder =>
                            sServerItemPath.StartsWith(syncFolder.ServerPath, StringComparison.OrdinalIgnoreCase) &&
                            !(sServerItemPath.Length > syncFolder.ServerPath.Length))
                    .FirstOrDefault() != null);

        }
        /// <summary>
        /// Candidates are sync folders whose LocalPath followed directly by LocalPhysicalPath is a
        /// case-insensitive prefix of sLocalPath. Sorting descending puts a longer LocalPath ahead
        /// of one it extends, e.g. "C:\Sync\Sub" before "C:\Sync", so the deeper folder wins. Ties
        /// on LocalPath are settled by LocalPhysicalPath. The result is null when no folder
        /// matches.
        /// </summary>
        protected internal SyncFolder GetSyncFolder(String sLocalPath)
        {
            return
                Utils.Instance.UserSyncFolderList.PathList.Cast<SyncFolder>()
                .Where(syncFolder => sLocalPath.StartsWith(syncFolder.LocalPath + syncFolder.LocalPhysicalPath, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(syncFolder => syncFolder.LocalPath).ThenByDescending(syncFolder => syncFolder.LocalPhysicalPath).FirstOrDefault();
        }

    }
}
