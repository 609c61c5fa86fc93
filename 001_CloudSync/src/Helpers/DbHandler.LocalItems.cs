/*
 * Keeps the local SQLite tables LocalFolderItem and LocalFileItem in step with folders and files
 * found on disk, and reads item paths back out of them. The two upsert methods look up a row by
 * parent ID and exact name and fetch a file-system identifier into the inode column when the row
 * lacks one. During a full local sync they use that identifier to find a row stored at an older
 * path and pass it to the move or rename routines instead of inserting. Otherwise they insert a
 * row or update name, dates, size, checksum, deleted flag and inode, and return the row ID. The
 * download variant opens one connection and shares it between the file upsert and the
 * server-to-local mapping update, while the readers collect undeleted IDs under a path and build
 * full paths from the v_ItemPath view.
 */
using CloudSync.CloudSync_SyncAPI;
using CloudSyncBase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {
        /// <summary>
        /// Returns the LocalFolderItem ID for dinfoSourceDir under lParentItemID, inserting,
        /// reviving, renaming or relocating the row as needed. It opens and closes its own
        /// connection, so it does not touch the shared mobjSqlConnection. The DirectoryInfo is
        /// passed by ref but never reassigned here. When an exception is logged, the return value
        /// is whatever ID had been found before the failure, which may be 0 or the ID from the name
        /// lookup.
        /// </summary>
        public long UpsertLocalFolderItemDetails(long lParentItemID, bool bFromLocalFullSync, ref DirectoryInfo dinfoSourceDir)
        {

            // Stays 0 when no row matches the parent and name; that zero later selects the insert
            // branch.
            long lTargetFolderID = 0;
            bool isDeleted = false;
            string sTargetFolderName = string.Empty, sSQL = string.Empty;
            string currentINode = string.Empty, newINode = string.Empty, sCurrentDBPath = string.Empty;

            SQLiteCommand cmdSQL = null;
            SQLiteDataReader drdr = null;
            string sqlcmd = string.Empty;
            SQLiteConnection sqlcon = null;

            try
            {

                sqlcon = new SQLiteConnection(msConnectionString);
                sqlcon.Open();

                // Matches on parent ID and exact name; only the first row read is used, so any
                // further rows with the same parent and name are ignored.
                sqlcmd = "SELECT ID,Name,IsDeleted,inode FROM LocalFolderItem WHERE ParentItemID=@ParentItemID AND NAME=@Name ";

                cmdSQL = new SQLiteCommand(sqlcmd, sqlcon);
                cmdSQL.Parameters.Add("@Name", DbType.String).Value = dinfoSourceDir.Name;
                cmdSQL.Parameters.Add("@ParentItemID", DbType.Int64).Value = lParentItemID;
                drdr = cmdSQL.ExecuteReader();

                if ((drdr.Read() == true))
                {
                    lTargetFolderID = drdr.GetInt64(drdr.GetOrdinal("ID"));
                    sTargetFolderName = drdr.GetString(drdr.GetOrdinal("Name"));
                    isDeleted = drdr.GetBoolean(drdr.GetOrdinal("IsDeleted"));
                    currentINode = drdr.GetString(drdr.GetOrdinal("inode"));
                }

                // The reader is closed before cmdSQL is reused for the write statements below,
                // since the same command object carries every later statement.
                drdr.Close();

                //*********Retrieving unique inode for folder***********
                bool bINodeFound = false;

                // The identifier is fetched only when the stored one is empty or "0". This also
                // covers the no-row case, because currentINode then stays empty. A row that
                // already has a valid inode never reaches the inode-based relocation check below.
                if (String.IsNullOrEmpty(currentINode) || currentINode == "0")
                {

                    long inode = WinApi.GetUniqueFileIdentifierForDirectory(dinfoSourceDir.FullName);
                    newINode = inode.ToString();

                    // A returned 0 is treated as no identifier, so bINodeFound stays false and
                    // nothing is written to the inode column from this branch.
                    if (newINode != "0")
                    {
                        bINodeFound = true;
                    }

                    //if folder is renamed/moved outside of this tool, then we may have inode retrieved if folder does not exist in local DB.
                    //But folder might exist because it has a new inode.
                    //In this case, we cannot update the inode, because another new record has to be created.
                    //A new record has to be created because in sync, other computer folders with the old inode will be marked deleted.
                    //Then delete mapping for the folder in LocalServerFolderMapping
                    //Then synced path will not be correctly updated.
                    //Condition below for sTargetFolderName resolves this.

                }
                else if (bFromLocalFullSync && (!string.IsNullOrEmpty(sTargetFolderName) && !sTargetFolderName.Equals(dinfoSourceDir.Name)))
                {
                    //if folder name SHOULD have been updated but wasnot, then events could have happened during sync
                    //But rename should have made the correct name now
                    //Update the name in db
                    string parentpath = UtilsBase.GetParentFolderPath(dinfoSourceDir.FullName);
                    // Reached only in a full sync when the row already has a valid inode but its
                    // stored name differs from the name on disk. The old path is rebuilt as the
                    // disk parent path plus the stored name, the rename routine moves the record
                    // to the disk name, and the method returns at once without running the insert
                    // or update below.
                    Instance.RenameLocalFolderPath(parentpath + sTargetFolderName, dinfoSourceDir.FullName, lTargetFolderID, 0);
                    return lTargetFolderID;
                }

                // Relocation by identifier runs only in a full sync and only when an identifier
                // was just fetched, which means the row had none or no row matched the current
                // name.
                if (bINodeFound && bFromLocalFullSync)
                {
                    string newDBPath = string.Empty;

                    DataTable dt = new DataTable();
                    // ID and FullPath are read from the first row of the returned table, and that
                    // row is taken as the record this folder was stored under before it was
                    // renamed or moved.
                    dt = GetLocalItemPathByInode(Utils.FileSystemObjectType.Directory, newINode);
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        // Replaces any ID found by the name lookup, so the record found by
                        // identifier wins over a name match.
                        lTargetFolderID = Convert.ToInt64(dr["ID"]);
                        sCurrentDBPath = Convert.ToString(dr["FullPath"]);

                        bool bSyncFolderRename = false;

                        // A match whose old path is a prefix of a configured sync root means the
                        // renamed folder holds, or is, a sync root. The trailing backslash on the
                        // root and on the old path keeps the prefix test on whole segments, so
                        // "C:\A\" does not match a root at "C:\AB".
                        var oSyncPathList = Utils.Instance.UserSyncFolderList.PathList.Where(s => (s.LocalPath + s.LocalPhysicalPath + "\\").StartsWith(sCurrentDBPath + "\\", StringComparison.OrdinalIgnoreCase)).ToList();

                        // Each configured sync root lying at or under the old path is marked
                        // deleted in memory and through UpdateSyncFolder, then dropped from
                        // PathList, before the move or rename runs.
                        if (oSyncPathList.Count > 0)
                        {
                            bSyncFolderRename = true;
                            // Iterates a copy made by ToList so that flags can be set while
                            // walking; matching is done by DeviceItemsListID, so every list entry
                            // sharing an ID with a matched root is updated.
                            foreach (var oSyncPath in Utils.Instance.UserSyncFolderList.PathList.ToList())
                            {
                                if (oSyncPathList.Where(m => m.DeviceItemsListID == oSyncPath.DeviceItemsListID).Count() > 0)
                                {
                                    oSyncPath.IsDeleted = 1;
                                    Instance.UpdateSyncFolder(oSyncPath.DeviceItemsListID, oSyncPath.LocalPath, oSyncPath.LocalPhysicalPath, true);
                                }
                            }
                            // Removes every entry flagged above, along with any entry whose
                            // IsDeleted was already 1.
                            Utils.Instance.UserSyncFolderList.PathList.RemoveAll(s => s.IsDeleted == 1);
                        }

                        // Converts the disk path into the stored form, so it can be compared with
                        // the FullPath held in the database.
                        newDBPath = UtilsBase.GetLocalItemPath(dinfoSourceDir.FullName);


                        string newpath = UtilsBase.GetParentFolderPath(newDBPath);
                        string oldpath = UtilsBase.GetParentFolderPath(sCurrentDBPath);

                        bool isMoveRequired = true;

                        // Same parent, compared without case, means a rename; otherwise a move.
                        // For example X\Old to X\New is a rename, while X\Old to Y\Old is a move.
                        if (newpath.Equals(oldpath, StringComparison.OrdinalIgnoreCase))
                        {
                            isMoveRequired = false;
                        }

                        if (isMoveRequired)
                        {
                            // Both stored paths are prefixed with msApplicationRootPath to turn
                            // them into full paths before the move routine is called.
                            Instance.MoveLocalFolderPath(UtilsBase.msApplicationRootPath + sCurrentDBPath, UtilsBase.msApplicationRootPath + newDBPath, lTargetFolderID);
                        }
                        else
                        {
                            Instance.RenameLocalFolderPath(UtilsBase.msApplicationRootPath + sCurrentDBPath, UtilsBase.msApplicationRootPath + newDBPath, lTargetFolderID, 0);
                        }

                        if (bSyncFolderRename)
                        {
                            // After a sync root is renamed, the sync status of items under the new
                            // path is reset by passing 3 to ResetLocalItemSyncStatusForSyncFolder.
                            Instance.ResetLocalItemSyncStatusForSyncFolder(newDBPath, 3);
                        }

                        // Returns early, so neither the insert or update below nor the verbose SQL
                        // log runs for a relocated folder.
                        return lTargetFolderID;
                    }
                }

                // Insert branch: the new row is not deleted and not synced, with LastEventDate set
                // to UTC ticks. newINode was always fetched on this path, though it may be "0".
                if ((lTargetFolderID == 0))
                {
                    sqlcmd = "INSERT INTO LocalFolderItem(ParentItemID,Name,IsDeleted,LastEventDate,IsSynced,inode) VALUES (@ParentItemID,@Name,0,@LastEventDate,0,@inode); SELECT  last_insert_rowid(); ";

                    cmdSQL.Parameters.Clear();
                    cmdSQL.CommandText = sqlcmd;
                    cmdSQL.Parameters.Add("@ParentItemID", DbType.Int64).Value = lParentItemID;
                    cmdSQL.Parameters.Add("@Name", DbType.String).Value = dinfoSourceDir.Name;
                    cmdSQL.Parameters.Add("@LastEventDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;
                    cmdSQL.Parameters.Add("@inode", DbType.String).Value = newINode;

                    // The trailing SELECT last_insert_rowid() makes ExecuteScalar return the new
                    // row's ID, which EvalLong converts to the returned value.
                    lTargetFolderID = EvalLong(cmdSQL.ExecuteScalar());

                }
                else if ((sTargetFolderName != dinfoSourceDir.Name | isDeleted == true))
                {

                    // Used for a renamed or previously deleted row. It clears IsDeleted and
                    // IsSynced so the folder is picked up by the next sync, but it leaves the
                    // inode column unchanged even when one was just found.
                    sqlcmd = "UPDATE LocalFolderItem SET Name=@Name,LastEventDate=@LastEventDate,IsDeleted=0,IsSynced=0 WHERE ID=@ID";

                    cmdSQL.Parameters.Clear();
                    cmdSQL.CommandText = sqlcmd;
                    cmdSQL.Parameters.Add("@ID", DbType.Int64).Value = lTargetFolderID;
                    cmdSQL.Parameters.Add("@Name", DbType.String).Value = dinfoSourceDir.Name;
                    cmdSQL.Parameters.Add("@LastEventDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;
                    cmdSQL.ExecuteNonQuery();

                }
                else if (bINodeFound)
                {

                    // Reached only when the name matches and the row is not deleted but its stored
                    // identifier was missing; the method fills it in.
                    sqlcmd = "UPDATE LocalFolderItem SET inode=@inode WHERE ID=@ID";

                    cmdSQL.Parameters.Clear();
                    cmdSQL.CommandText = sqlcmd;
                    cmdSQL.Parameters.Add("@ID", DbType.Int64).Value = lTargetFolderID;
                    cmdSQL.Parameters.Add("@inode", DbType.String).Value = newINode;
                    cmdSQL.ExecuteNonQuery();

                }
                // Logs whichever statement ran last; when no write happened, that is still the
                // initial SELECT.
                Logger.Log(LoggingLevel.verbose, MethodBase.GetCurrentMethod().Name, "SQL :(" + sqlcmd + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmdSQL));
            }
            catch (System.Threading.ThreadAbortException)
            {
                //This error might occur when the app is shut down.
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, and the method falls through to return the ID
                // found so far.
                Logger.Log(LoggingLevel.error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sqlcmd + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmdSQL), ex);
            }
            finally
            {

                if (drdr != null)
                {
                    drdr.Close();
                    drdr = null;

                }

                if ((cmdSQL != null))
                {
                    cmdSQL.Dispose();
                }

                if ((sqlcon != null))
                {
                    // This connection was opened by the method itself, so it is closed here rather
                    // than left for a caller.
                    sqlcon.Close();
                }
            }

            return lTargetFolderID;
        }

        /// <summary>
        /// File counterpart of the folder upsert. It uses the caller's connection when one is
        /// given, otherwise the shared mobjSqlConnection prepared by SetDBConnection, and closes
        /// neither. It returns the LocalFileItem ID, or 0 when nothing was found or inserted. There
        /// is no sync-root handling for files.
        /// </summary>
        public long UpsertLocalFileItemDetails(long lParentItemID, FileInfo finfoFile, string sCheckSum, bool bFromLocalFullSync, SQLiteConnection objParamConnection = null)
        {

            long lTargetFileID = 0;
            // Set only when the file exists. Every path past the existence check therefore has a
            // value, so the 0 fallback used later does not apply there.
            long? lSize = null;
            long createdDate = 0;
            long modifiedDate = 0;
            long size = 0;
            string sTargetFileName = string.Empty, sTargetFileCheckSum = string.Empty;
            bool isDeleted = false;

            SQLiteConnection sqlcon;
            SQLiteCommand cmdSQL = null;
            SQLiteDataReader drdrr = null;
            string sqlcmd = string.Empty;
            string currentINode = string.Empty, newINode = string.Empty, sCurrentDBPath = string.Empty;

            try
            {

                if (objParamConnection != null)
                {
                    sqlcon = objParamConnection;
                }
                else if (SetDBConnection() == false)
                {
                    // When SetDBConnection fails, the method returns 0 without touching the
                    // database.
                    return lTargetFileID;
                }
                else
                {
                    sqlcon = mobjSqlConnection;
                }

                sqlcmd = "SELECT ID,CreatedDate,ModifiedDate,Size,Name,IsDeleted,CheckSum, inode FROM LocalFileItem WHERE ParentItemID=@ParentItemID AND NAME=@Name ";

                cmdSQL = new SQLiteCommand(sqlcmd, sqlcon);
                cmdSQL.Parameters.Add("@Name", DbType.String).Value = finfoFile.Name;
                cmdSQL.Parameters.Add("@ParentItemID", DbType.Int64).Value = lParentItemID;

                drdrr = cmdSQL.ExecuteReader();

                if ((drdrr.Read() == true))
                {
                    lTargetFileID = drdrr.GetInt64(drdrr.GetOrdinal("ID"));
                    sTargetFileName = drdrr.GetString(drdrr.GetOrdinal("Name"));
                    createdDate = drdrr.GetInt64(drdrr.GetOrdinal("CreatedDate"));
                    modifiedDate = drdrr.GetInt64(drdrr.GetOrdinal("ModifiedDate"));
                    size = drdrr.GetInt64(drdrr.GetOrdinal("Size"));
                    isDeleted = drdrr.GetBoolean(drdrr.GetOrdinal("IsDeleted"));

                    // A NULL checksum is normalised to an empty string so the comparison in the
                    // checksum-only branch treats it as different from any supplied checksum.
                    if (!drdrr.IsDBNull(drdrr.GetOrdinal("CheckSum")))
                    {
                        sTargetFileCheckSum = drdrr.GetString(drdrr.GetOrdinal("CheckSum"));

                    }
                    else
                    {
                        sTargetFileCheckSum = string.Empty;
                    }

                    currentINode = drdrr.GetString(drdrr.GetOrdinal("inode"));
                }

                drdrr.Close();

                // For a missing file, an existing row is marked deleted and its ID is returned, or
                // 0 when no row matched; an error is logged in both cases and no inode work is
                // done.
                if (finfoFile.Exists)
                {
                    lSize = finfoFile.Length;
                }
                else
                {

                    //if user has comppeltely deleted the file and the folder has not been synced, then for the zero bytes file, the file and the folder is not present.
                    //Also in that case, the db still has the file but no updation is necessary.
                    //Including for safety.

                    if (lTargetFileID != 0)
                    {
                        MarkLocalFileItemDeleted(lTargetFileID);
                    }
                    Logger.Log(LoggingLevel.error, MethodBase.GetCurrentMethod().Name, "File not exists:" + finfoFile.FullName);
                    return lTargetFileID;
                }

                //*********Retrieving unique inode for file***********
                bool bINodeFound = false;

                // Fetches the identifier when the stored one is missing and InodeUpdateNotRequired
                // is false, or when no row matched and a checksum was supplied. The second test
                // makes a new file with a checksum get an identifier even while the flag is set.
                if (((String.IsNullOrEmpty(currentINode) || currentINode == "0") && !InodeUpdateNotRequired) || (lTargetFileID == 0 && !string.IsNullOrEmpty(sCheckSum)))
                {

                    var inode = WinApi.GetUniqueFileIdentifierForFile(finfoFile.FullName);
                    newINode = inode.ToString();

                    if (newINode != "0")
                    {
                        bINodeFound = true;
                    }
                    //if folder is renamed/moved outside of this tool, then we may have inode retrieved if folder does not exist in local DB.
                    //But folder might exist because it has a new inode.
                    //In this case, we cannot update the inode, because another new record has to be created.
                    //A new record has to be created because in sync, other computer folders with the old inode will be marked deleted.
                    //Then delete mapping for the folder in LocalServerFolderMapping
                    //Then synced path will not be correctly updated.
                    //Condition below for CheckSum resolves this.

                }

                // Same relocation as for folders: in a full sync, a freshly found identifier that
                // matches an existing record turns this call into a move or rename of that record.
                if (bINodeFound && bFromLocalFullSync)
                {
                    string newDBPath = string.Empty;

                    DataTable dt = new DataTable();
                    dt = GetLocalItemPathByInode(Utils.FileSystemObjectType.File, newINode);
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        lTargetFileID = Convert.ToInt64(dr["ID"]);
                        sCurrentDBPath = Convert.ToString(dr["FullPath"]);

                        newDBPath = UtilsBase.GetLocalItemPath(finfoFile.FullName);

                        string newpath = UtilsBase.GetParentFolderPath(newDBPath);
                        string oldpath = UtilsBase.GetParentFolderPath(sCurrentDBPath);

                        bool isMoveRequired = true;

                        if (newpath.Equals(oldpath, StringComparison.OrdinalIgnoreCase))
                        {
                            isMoveRequired = false;
                        }

                        if (isMoveRequired)
                        {
                            Instance.MoveLocalFilePath(UtilsBase.msApplicationRootPath + sCurrentDBPath, UtilsBase.msApplicationRootPath + newDBPath, lTargetFileID);
                        }
                        else
                        {
                            Instance.RenameLocalFilePath(UtilsBase.msApplicationRootPath + sCurrentDBPath, UtilsBase.msApplicationRootPath + newDBPath, lTargetFileID);
                        }

                        // Returns early, so the insert, update and verbose log below are skipped
                        // for a relocated file.
                        return lTargetFileID;
                    }
                }



                if ((lTargetFileID == 0))
                {
                    // The inode column and its value are added only when an identifier was found.
                    // For example, with bINodeFound true the statement ends "IsSynced,inode)
                    // VALUES (...,0,@inode)"; otherwise the column is left out of the insert.
                    sqlcmd = string.Format("INSERT INTO LocalFileItem(ParentItemID,Name,CreatedDate,ModifiedDate,Size,CheckSum,IsDeleted,LastEventDate,IsSynced{0}) VALUES (@ParentItemID,@Name,@CreatedDate,@ModifiedDate,@Size,@CheckSum,0,@LastEventDate,0{1});SELECT  last_insert_rowid();",
                                                    bINodeFound ? ",inode" : string.Empty,
                                                    bINodeFound ? ",@inode" : string.Empty);

                    cmdSQL.Parameters.Clear();
                    cmdSQL.CommandText = sqlcmd;
                    cmdSQL.Parameters.Add("@ParentItemID", DbType.Int64).Value = lParentItemID;
                    cmdSQL.Parameters.Add("@Name", DbType.String).Value = finfoFile.Name;
                    cmdSQL.Parameters.Add("@CreatedDate", DbType.Int64).Value = finfoFile.CreationTimeUtc.Ticks;
                    cmdSQL.Parameters.Add("@ModifiedDate", DbType.Int64).Value = finfoFile.LastWriteTimeUtc.Ticks;
                    cmdSQL.Parameters.Add("@Size", DbType.Int64).Value = (lSize.HasValue ? lSize.Value : 0);

                    // An empty or null checksum is stored as NULL rather than as an empty string.
                    if (string.IsNullOrEmpty(sCheckSum))
                    {
                        cmdSQL.Parameters.Add("@CheckSum", DbType.String).Value = System.DBNull.Value;
                    }
                    else
                    {
                        cmdSQL.Parameters.Add("@CheckSum", DbType.String).Value = sCheckSum;
                    }

                    cmdSQL.Parameters.Add("@LastEventDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;
                    if (bINodeFound)
                    {
                        cmdSQL.Parameters.Add("@inode", DbType.String).Value = newINode;
                    }

                    lTargetFileID = EvalLong(cmdSQL.ExecuteScalar());

                    // A refresh notification for the file path is sent only after an insert, not
                    // after the update branches.
                    UtilsBase.Notify_RefreshPath(finfoFile.FullName);

                }
                else if (sTargetFileName != finfoFile.Name | (createdDate != finfoFile.CreationTimeUtc.Ticks | modifiedDate != finfoFile.LastWriteTimeUtc.Ticks | size != finfoFile.Length) | isDeleted == true)
                {

                    // True when created date, modified date or size differs from the stored
                    // values. A change of name alone, or a revived row, leaves the stored checksum
                    // out of the SET list.
                    bool bUpdateCheckSum = ((createdDate != finfoFile.CreationTimeUtc.Ticks | modifiedDate != finfoFile.LastWriteTimeUtc.Ticks | size != finfoFile.Length));

                    sqlcmd = string.Format("UPDATE LocalFileItem SET Name=@Name,CreatedDate=@CreatedDate,ModifiedDate=@ModifiedDate,Size=@Size,LastEventDate=@LastEventDate{0},IsDeleted=0,IsSynced=0{1} WHERE ID=@ID",
                                           bUpdateCheckSum ? ",CheckSum=@CheckSum" : string.Empty,
                                           bINodeFound ? ",inode=@inode" : string.Empty);

                    // The update clears IsDeleted and IsSynced, so a changed or revived file is
                    // queued for sync again.
                    cmdSQL.Parameters.Clear();
                    cmdSQL.CommandText = sqlcmd;
                    cmdSQL.Parameters.Add("@ID", DbType.Int64).Value = lTargetFileID;
                    cmdSQL.Parameters.Add("@Name", DbType.String).Value = finfoFile.Name;
                    cmdSQL.Parameters.Add("@CreatedDate", DbType.Int64).Value = finfoFile.CreationTimeUtc.Ticks;
                    cmdSQL.Parameters.Add("@ModifiedDate", DbType.Int64).Value = finfoFile.LastWriteTimeUtc.Ticks;
                    cmdSQL.Parameters.Add("@Size", DbType.Int64).Value = (lSize.HasValue ? lSize.Value : 0);
                    cmdSQL.Parameters.Add("@LastEventDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;

                    // The checksum parameter is bound when the metadata changed or the row was
                    // deleted, using NULL for an empty checksum, as in the insert.
                    if (bUpdateCheckSum | isDeleted == true)
                    {
                        if (string.IsNullOrEmpty(sCheckSum))
                        {
                            cmdSQL.Parameters.Add("@CheckSum", DbType.String).Value = System.DBNull.Value;
                        }
                        else
                        {
                            cmdSQL.Parameters.Add("@CheckSum", DbType.String).Value = sCheckSum;
                        }
                    }

                    if (bINodeFound)
                    {
                        cmdSQL.Parameters.Add("@inode", DbType.String).Value = newINode;
                    }

                    cmdSQL.ExecuteNonQuery();

                }
                else if (!string.IsNullOrEmpty(sCheckSum) && !sCheckSum.Equals(sTargetFileCheckSum, StringComparison.OrdinalIgnoreCase))
                {

                    //Size and other properties may be the same, but content may be different. So check for CheckSum
                    //Ideally this condition should not occur, because when content changes, size normally changes.
                    //But since when checksum for file created first time is ZERO. Next time when the file gets properly synced, then the checksum changes.
                    //So ideally this will not be needed. But still adding as safety

                    var inode = WinApi.GetUniqueFileIdentifierForFile(finfoFile.FullName);
                    // Reached when name, dates, size and deleted flag all match but a non-empty
                    // supplied checksum differs from the stored one, compared without case. The
                    // identifier is fetched again here even if one is already stored and
                    // regardless of InodeUpdateNotRequired, and it is written alongside the
                    // checksum when it is non-zero.
                    newINode = inode.ToString();

                    if (newINode != "0")
                    {
                        bINodeFound = true;
                    }

                    sqlcmd = string.Format("UPDATE LocalFileItem SET CheckSum=@CheckSum{0} WHERE ID=@ID", bINodeFound ? ",inode=@inode" : string.Empty);

                    cmdSQL.Parameters.Clear();
                    cmdSQL.CommandText = sqlcmd;
                    cmdSQL.Parameters.Add("@ID", DbType.Int64).Value = lTargetFileID;
                    cmdSQL.Parameters.Add("@CheckSum", DbType.String).Value = sCheckSum;

                    if (bINodeFound)
                    {
                        cmdSQL.Parameters.Add("@inode", DbType.String).Value = newINode;
                    }

                    cmdSQL.ExecuteNonQuery();
                    
                }
                else if (bINodeFound)
                {

                    // Reached only when nothing else changed but an identifier was fetched because
                    // the stored one was missing.
                    sqlcmd = "UPDATE LocalFileItem SET inode=@inode WHERE ID=@ID";

                    cmdSQL.Parameters.Clear();
                    cmdSQL.CommandText = sqlcmd;
                    cmdSQL.Parameters.Add("@ID", DbType.Int64).Value = lTargetFileID;
                    cmdSQL.Parameters.Add("@inode", DbType.String).Value = newINode;

                    cmdSQL.ExecuteNonQuery();
                }

                // Logs the last statement built; when no write happened, that is still the initial
                // SELECT.
                Logger.Log(LoggingLevel.verbose, MethodBase.GetCurrentMethod().Name, "SQL :(" + sqlcmd + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmdSQL));
            }
            catch (System.Threading.ThreadAbortException)
            {
                //This error might occur when the app is shut down.
            }
            catch (Exception ex)
            {
                // On an error whose message starts with mConstraintFailed, the failure is logged
                // at verbose level and the whole upsert is run again with the same arguments. On
                // that second pass the name lookup may find a row and update it instead of
                // inserting.
                if (ex.Message.StartsWith(mConstraintFailed, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Log(LoggingLevel.verbose, MethodBase.GetCurrentMethod().Name, "SQL :(" + sqlcmd + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmdSQL), ex);
                    return UpsertLocalFileItemDetails(lParentItemID, finfoFile, sCheckSum, bFromLocalFullSync, objParamConnection);
                }

                // Any other error is logged and swallowed, and the ID found so far is returned.
                Logger.Log(LoggingLevel.error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sqlcmd + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmdSQL), ex);
            }
            finally
            {

                if (drdrr != null)
                {
                    drdrr.Close();
                    drdrr = null;
                }

                // The connection is left open because it belongs to the caller or is the shared
                // connection.
                if ((cmdSQL != null))
                {
                    cmdSQL.Dispose();
                }
            }

            return lTargetFileID;


        }

        /// <summary>
        /// Records a downloaded file locally and links it to its server file. A parent ID of 0 only
        /// logs the inputs at verbose level and returns. It opens one connection, shares it with
        /// both calls and closes it at the end. It passes false for full sync, so no inode-based
        /// move lookup happens here.
        /// </summary>
        public void UpsertLocalFileItemDetailsDownload(long lServerFileID, long lParentItemID, FileInfo finfoFile, string sCheckSum)
        {
            long lLocalFileID = 0;
            SQLiteConnection sqlcon = null;
            try
            {
                if (lParentItemID == 0)
                {
                    Logger.Log(LoggingLevel.verbose, MethodBase.GetCurrentMethod().Name, string.Format("lServerFileID:{0}, lParentItemID:{1}, FilePath:{2}, sCheckSum:{3}", lServerFileID, lParentItemID, finfoFile.FullName, sCheckSum));
                    return;
                }

                sqlcon = new SQLiteConnection(msConnectionString);
                sqlcon.Open();

                lLocalFileID = UpsertLocalFileItemDetails(lParentItemID, finfoFile, sCheckSum, false, sqlcon);

                // Links lServerFileID to the local ID returned by the upsert, on the same
                // connection.
                Instance.UpdateServerFileItemLocalMapping(lServerFileID, lLocalFileID, sqlcon);
            }
            catch (System.Threading.ThreadAbortException)
            {
                //This error might occur when the app is shut down.
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
            finally
            {
                if ((sqlcon != null))
                {
                    sqlcon.Close();
                }
            }

        }

        /// <summary>
        /// Returns the IDs of undeleted folder or file rows, either across the whole table or under
        /// sStartingPath, leaving out any ID already in hsItemsIDs. The set is only read, never
        /// changed. On an error, the IDs read so far are returned.
        /// </summary>
        public List<long> GetLocalItemDetailsForDeletion(Utils.FileSystemObjectType iItemType, string sStartingPath, ref HashSet<long> hsItemsIDs)
        {

            List<long> items = new List<long>();

            SQLiteCommand cmdSQL = null;
            SQLiteDataReader drdr = null;
            string sqlcmd = string.Empty;
            long lItemID = 0;
            bool bTopLevel = false;

            try
            {
                if (SetDBConnection() == false)
                {
                    return items;
                }

                // A null or empty path selects every undeleted row of the chosen table, and no
                // @Path parameter is bound.
                bTopLevel = string.IsNullOrEmpty(sStartingPath);

                if (iItemType == Utils.FileSystemObjectType.Directory)
                {
                    if (bTopLevel)
                    {
                        sqlcmd = "SELECT ID FROM LocalFolderItem WHERE IsDeleted=0";
                    }
                    else
                    {
                        // LIKE @Path||'%' is a plain string prefix test on FullPath, so "Docs"
                        // matches "Docs" itself and "Docs\A".
                        sqlcmd = "SELECT ID FROM v_ItemPath WHERE FullPath LIKE @Path||'%' AND IsDeleted=0";
                    }
                }
                else
                {
                    if (bTopLevel)
                    {
                        sqlcmd = "SELECT ID FROM LocalFileItem WHERE IsDeleted=0";
                    }
                    else
                    {
                        // Files are selected through their parent folder, so a file is included
                        // when its folder's FullPath starts with the path and that folder is
                        // itself undeleted.
                        sqlcmd = "SELECT ID FROM LocalFileItem WHERE IsDeleted=0 AND ParentItemID IN (SELECT ID FROM v_ItemPath WHERE FullPath LIKE @Path||'%' AND IsDeleted=0)";
                    } 
                }

                cmdSQL = new SQLiteCommand(sqlcmd, mobjSqlConnection);
                if(!bTopLevel)
                {
                    cmdSQL.Parameters.Add("@Path", DbType.String).Value = sStartingPath;
                }
                

                drdr = cmdSQL.ExecuteReader();

                while ((drdr.Read() == true))
                {
                    lItemID = drdr.GetInt64(drdr.GetOrdinal("ID"));
                    // Filters against hsItemsIDs by ID; the query returns each row once, so the
                    // list holds no duplicates.
                    if (!hsItemsIDs.Contains(lItemID))
                    {
                        items.Add(lItemID);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sqlcmd + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmdSQL), ex);

            }
            finally
            {

                if (drdr != null)
                {
                    drdr.Close();
                    drdr = null;
                }

                if ((cmdSQL != null))
                {
                    cmdSQL.Dispose();
                }
            }


            return items;
        }

        /// <summary>
        /// Returns the stored full path of a folder or file row, or an empty string when nothing is
        /// found or an error is logged.
        /// </summary>
        public string GetLocalItemFullPath(Utils.FileSystemObjectType iItemType, long lItemID)
        {
            string sParentPath = string.Empty;
            SQLiteCommand cmdSQL = null;
            string sqlcmd = string.Empty;

            try
            {
                if (SetDBConnection() == false)
                {
                    return sParentPath;
                }

                if (iItemType == Utils.FileSystemObjectType.Directory)
                {
                    sqlcmd = "SELECT FullPath FROM v_ItemPath WHERE ID=@ID";
                }
                else
                {
                    // A file's path is its parent folder's FullPath, a backslash and its name. For
                    // example, a folder path Docs and a file a.txt give Docs\a.txt. A file whose
                    // parent has no v_ItemPath row is not returned by the inner join.
                    sqlcmd = "SELECT (VFI.FullPath|| '\\' || FI.Name) FullPath FROM v_ItemPath VFI INNER JOIN LocalFileItem FI ON FI.ParentItemID=VFI.ID AND FI.ID=@ID ";
                }

                cmdSQL = new SQLiteCommand(sqlcmd, mobjSqlConnection);
                cmdSQL.Parameters.Add("@ID", DbType.Int64).Value = lItemID;

                // The scalar is passed through EvalNull; if the command throws, the initial empty
                // string is returned.
                sParentPath = EvalNull(cmdSQL.ExecuteScalar());

            }
            catch (System.Threading.ThreadAbortException)
            {
                //This error might occur when the app is shut down.
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sqlcmd + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmdSQL), ex);
            }
            finally
            {
                if ((cmdSQL != null))
                {
                    cmdSQL.Dispose();
                }
            }
            return sParentPath;
        }

        /// <summary>
        /// Same lookup as GetLocalItemFullPath, but it also writes LastEventDate through the ref
        /// argument. That argument is left unchanged when no row matches. ThreadAbortException is
        /// not caught separately here, so it is logged as an error by the general catch.
        /// </summary>
        public string GetLocalItemFullPathDate(Utils.FileSystemObjectType iItemType, long lItemID, ref long lLastEventDate)
        {
            string sParentPath = string.Empty;
            SQLiteCommand cmdSQL = null;
            SQLiteDataReader drdr = null;
            string sqlcmd = string.Empty;

            try
            {
                if (SetDBConnection() == false)
                {
                    return sParentPath;
                }

                if (iItemType == Utils.FileSystemObjectType.Directory)
                {
                    // For folders, both FullPath and LastEventDate are read from the v_ItemPath
                    // view.
                    sqlcmd = "SELECT FullPath, LastEventDate FROM v_ItemPath WHERE ID=@ID";
                }
                else
                {
                    // For files, LastEventDate comes from the file row, aliased so that the reader
                    // finds it under the same name as in the folder query.
                    sqlcmd = "SELECT (VFI.FullPath|| '\\' || FI.Name) FullPath, FI.LastEventDate As LastEventDate FROM v_ItemPath VFI INNER JOIN LocalFileItem FI ON FI.ParentItemID=VFI.ID AND FI.ID=@ID ";
                }

                cmdSQL = new SQLiteCommand(sqlcmd, mobjSqlConnection);
                cmdSQL.Parameters.Add("@ID", DbType.Int64).Value = lItemID;

                drdr = cmdSQL.ExecuteReader();

                if ((drdr.Read() == true))
                {

                    // FullPath is converted with ToString before EvalNull, so a NULL column
                    // becomes whatever EvalNull returns for an empty string.
                    sParentPath = EvalNull(drdr["FullPath"].ToString());
                    lLastEventDate = drdr.GetInt64(drdr.GetOrdinal("LastEventDate"));

                }

            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.error, MethodBase.GetCurrentMethod().Name, "SQL :(" + sqlcmd + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref cmdSQL), ex);
            }
            finally
            {
                if (drdr != null)
                {
                    drdr.Close();
                    drdr = null;

                }

                if ((cmdSQL != null))
                {
                    cmdSQL.Dispose();
                }
            }

            return sParentPath;
        }

    }
}
