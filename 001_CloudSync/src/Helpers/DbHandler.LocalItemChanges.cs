/*
 * Keeps the local SQLite record of synced folders and files in step with file system events. It
 * marks items deleted, creates missing folder chains, renames and re-parents items, and rewrites
 * the SyncFolder table. Folder rows (LocalFolderItem) and file rows (LocalFileItem) are linked
 * through ParentItemID, and UpsertLocalItemPath builds a chain from the root one segment at a
 * time. The rename and move methods look up an existing row ID first and fall back to an upsert of
 * the new path when none is found. Changes to sync folder roots are applied both to the in-memory
 * Utils.Instance.UserSyncFolderList.PathList and to the table through UpdateSyncFolder, which sets
 * SYNC_HEADER_CHANGED to "1"; InsertSyncFolder rewrites the table and sets it back to "0".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using CloudSyncBase;

namespace CloudSync.Helpers
{
    public partial class DbHandler : DbHandlerBase
    {

        #region :: Local Item Add ::

        /// <summary>
        /// Mark Local Item as Deleted based on the item path along with all its child items.
        /// </summary>
        /// <param name="lItemID">Local Item ID</param>
        /// <param name="lEvent">Local event details</param>
        /// <returns></returns>
        public bool MarkLocalItemDeletedWithPath(long lItemID, LocalEvents lEvent, bool bFromLocalFullSync, Int32 iOrderID)
        {
            SQLiteCommand command = null;
            string sSQL = string.Empty;
            try
            {
                // With no connection the method returns false before any in-memory sync folder or
                // database row is touched.
                if (SetDBConnection() == false)
                    return false;
                // Directories need path-based matching so their whole subtree is covered; a file
                // is a single row addressed by lItemID.
                if (lEvent.ItemType == Utils.FileSystemObjectType.Directory)
                {
                    // Sync folder roots are pruned only when the delete comes from a full local
                    // sync; for other events only the item rows below are marked.
                    if (bFromLocalFullSync)
                    {
                        // Both sides end in "\" before the case-insensitive StartsWith, so
                        // deleting "Docs" matches roots "Docs" and "Docs\Work" but not "DocsOld".
                        List<CloudSync_SyncAPI.SyncFolder> lstSyncFolders = Utils.Instance.UserSyncFolderList.PathList.Where(s => (s.LocalPath + s.LocalPhysicalPath + "\\").StartsWith(UtilsBase.GetLocalItemPath(lEvent.FullPath + "\\"), StringComparison.OrdinalIgnoreCase)).ToList();
                        if (lstSyncFolders.Count > 0)
                        {
                            // The loop walks a ToList copy and matches entries by
                            // DeviceItemsListID, so the later RemoveAll does not change the
                            // sequence being enumerated.
                            foreach (CloudSync_SyncAPI.SyncFolder client in Utils.Instance.UserSyncFolderList.PathList.ToList())
                            {
                                if (lstSyncFolders.Where(m => m.DeviceItemsListID == client.DeviceItemsListID).Count() > 0)
                                {
                                    // The flag is set in memory and then persisted with bIsDeleted
                                    // true; UpdateSyncFolder also sets SYNC_HEADER_CHANGED to "1".
                                    client.IsDeleted = 1;
                                    Instance.UpdateSyncFolder(client.DeviceItemsListID, client.LocalPath, client.LocalPhysicalPath, true);
                                }
                            }
                            // Removes every entry whose IsDeleted is 1, including any that were
                            // already flagged before this call.
                            Utils.Instance.UserSyncFolderList.PathList.RemoveAll(s => s.IsDeleted == 1);
                        }
                    }
                    // Both statements run in one command. The first marks the folder and every
                    // descendant folder, matched by its view path plus "\", and stamps them with
                    // OrderID. The second marks the files directly under any of those folders. The
                    // IsDeleted = 0 filter leaves rows that are already deleted, and their earlier
                    // LastEventDate, unchanged.
                    sSQL = "UPDATE LocalFolderItem SET IsDeleted=1,LastEventDate=@LastEventDate,IsSynced=0,OrderID=@OrderID WHERE  IsDeleted = 0 AND ID IN (SELECT ID FROM v_ItemPath WHERE FullPath||'\\' LIKE @Path ESCAPE '!'); UPDATE LocalFileItem SET IsDeleted=1,LastEventDate=@LastEventDate,IsSynced=0 WHERE IsDeleted = 0 AND ParentItemID IN (SELECT ID FROM v_ItemPath WHERE FullPath||'\\' LIKE @Path ESCAPE '!'); ";
                }
                else
                {
                    // For a file, lItemID alone selects the row; the path in lEvent is not used by
                    // the SQL.
                    sSQL = "UPDATE LocalFileItem SET IsDeleted=1,LastEventDate=@LastEventDate,IsSynced=0 WHERE ID=@ID AND IsDeleted = 0;";
                }

                command = new SQLiteCommand(sSQL, mobjSqlConnection);
                if (lEvent.ItemType == Utils.FileSystemObjectType.Directory)
                {
                    // The folder path is turned into a LIKE prefix pattern. For example, "A\B"
                    // becomes "A\B\%", which matches "A\B\" and "A\B\x\" but not "A\BC\";
                    // "_" and "%" in the name are escaped, so "A_B" does not match "AxB".
                    command.Parameters.Add("@Path", DbType.String).Value = EscapeLikePattern(UtilsBase.GetLocalItemPath(lEvent.FullPath)) + "\\%";
                    // @OrderID is bound only in the directory branch because only the folder
                    // UPDATE uses it.
                    command.Parameters.Add("@OrderID", DbType.Int32).Value = iOrderID;
                }
                else
                {
                    // @ID is bound only for files; the directory SQL selects rows by @Path
                    // instead.
                    command.Parameters.Add("@ID", DbType.Int64).Value = lItemID;
                }
                // LastEventDate is stored as UTC ticks, the 100-nanosecond intervals counted by
                // DateTime.Ticks.
                command.Parameters.Add("@LastEventDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;
                // The affected-row count is ignored, so a call that matches no row still returns
                // true.
                command.ExecuteNonQuery();
                // The debug log is written after execution, so it only appears for statements that
                // ran without an exception.
                Logger.Log(LoggingLevel.DEBUG, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command));
            }
            catch (Exception objexp)
            {
                // Any exception, including one thrown while building the command, is logged with
                // the SQL text and whatever parameters were added, and the method returns false.
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command), objexp);
                return false;
            }
            finally
            {
                // The command is disposed on every exit path; it is still null when the early
                // connection-failure return is taken.
                if (command != null)
                    command.Dispose();
            }
            return true;

        }

        /// <summary>
        /// Mark Local File Item as Deleted
        /// </summary>
        /// <param name="lItemID">Local Item ID</param>
        public bool MarkLocalFileItemDeleted(long lItemID)
        {
            SQLiteCommand command = null;
            string sSQL = string.Empty;
            try
            {
                // This runs the same statement as the file branch of MarkLocalItemDeletedWithPath.
                // It logs only on failure, and UpdateLocalFileItemDetails uses it when a file is
                // gone from disk.
                if (SetDBConnection() == false)
                    return false;

                // The IsDeleted = 0 guard makes a repeated call a no-op that keeps the first
                // deletion's LastEventDate.
                sSQL = "UPDATE LocalFileItem SET IsDeleted=1,LastEventDate=@LastEventDate,IsSynced=0 WHERE ID=@ID AND IsDeleted = 0;";
                command = new SQLiteCommand(sSQL, mobjSqlConnection);
                command.Parameters.Add("@ID", DbType.Int64).Value = lItemID;
                command.Parameters.Add("@LastEventDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;
                command.ExecuteNonQuery();
            }
            catch (Exception objexp)
            {
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command), objexp);
                return false;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return true;

        }


        /// <summary>
        /// Looks the path up as a folder first and as a file only if that finds nothing, so a path
        /// present in both tables is reported as Directory. When neither lookup finds a row it
        /// returns 0 with iItemType set to Unknown.
        /// </summary>
        public Int64 GetLocalItemIdForUnknown(string sFullPath, ref Utils.FileSystemObjectType iItemType)
        {
            long lItemID = 0;
            lItemID = GetLocalItemIdForFolder(sFullPath);
            if (lItemID == 0)
            {
                lItemID = GetLocalItemIdForFile(sFullPath);
                if (lItemID != 0)
                    iItemType = Utils.FileSystemObjectType.File;
                else
                    iItemType = Utils.FileSystemObjectType.Unknown;
            }
            else
            {
                iItemType = Utils.FileSystemObjectType.Directory;
            }
            return lItemID;
        }

        /// <summary>
        /// Upserts local client item path. 
        /// </summary>
        /// <param name="sPath">Client item path</param>
        /// <returns></returns>
        public Int64 UpsertLocalItemPath(string sPath, ref HashSet<Int64> hsItemsIDs)
        {
            // Starting at 0 makes the first segment's upsert use parent ID 0, which anchors the
            // chain at the top level.
            Int64 lItemdID = 0;
            string sCurrentPath = string.Empty;

            // A relative path such as "A\B\C" splits into "A", "B" and "C"; the segments are
            // processed from the top down.
            string[] sSubFolders = sPath.Split(Path.DirectorySeparatorChar);
            // hsItemsIDs is optional; passing null skips collecting the IDs of the folders on the
            // chain.
            Boolean bItemsIDsExists = (hsItemsIDs != null);
            for (int i = 0; i < sSubFolders.Length; i++)
            {
                // The cumulative path grows to "A\", then "A\B\", then "A\B\C\", always with a
                // trailing separator, and is appended to msApplicationRootPath.
                sCurrentPath = sCurrentPath + sSubFolders[i] + "\\";
                DirectoryInfo dinfo = new DirectoryInfo(UtilsBase.msApplicationRootPath + sCurrentPath);
                // Each upsert receives the previous segment's ID as its parent and returns this
                // segment's ID. That ID becomes the next parent, so the value left after the loop
                // is the ID of the deepest folder.
                lItemdID = UpsertLocalFolderItemDetails(lItemdID, false, ref dinfo);
                // Every folder ID on the chain, whether created or already present, is added once
                // to the caller's set.
                if (bItemsIDsExists && !hsItemsIDs.Contains(lItemdID))
                    hsItemsIDs.Add(lItemdID);
            }
            return lItemdID;
        }

        /// <summary>
        /// Upserts Local Folder item path to Local Item table.
        /// </summary>
        /// <param name="sFullPath">Full Local Folder path</param>
        /// <returns>ItemID of Local Item corresponds to the full path.</returns>
        public Int64 UpsertLocalFolderPath(String sFullPath)
        {
            Int64 lItemID = 0;
            Int64 lParentItemId = 0;
            // dinfo is passed by ref into the upsert and supplies the folder name and parent path.
            DirectoryInfo dinfo = new DirectoryInfo(sFullPath);
            string sParentFolderPath = dinfo.Parent.FullName;
            // The parent's ID is looked up by its full path.
            lParentItemId = GetLocalItemIdForFolder(sParentFolderPath);
            HashSet<long> hsItemsIDs = null;
            // Fast path: the parent row exists and IsFolderExists accepts it, so only one upsert
            // is needed under that parent.
            if (lParentItemId != 0 && IsFolderExists(lParentItemId))
            {
                // Both the parent path and the new folder path are cached in objParentPaths
                // against their IDs.
                DbHandler.objParentPaths.Add(sParentFolderPath, lParentItemId);
                lItemID = UpsertLocalFolderItemDetails(lParentItemId, false, ref dinfo);
                DbHandler.objParentPaths.Add(sFullPath, lItemID);
                return lItemID;
            }
            else
            {
                // Otherwise the whole chain is built from the top level using the path relative to
                // the application root, creating any missing ancestors.
                lItemID = UpsertLocalItemPath(UtilsBase.GetLocalItemPath(sFullPath), ref hsItemsIDs);
                // Only a positive ID is cached, so a failed chain build leaves objParentPaths
                // unchanged.
                if (lItemID > 0)
                    DbHandler.objParentPaths.Add(sFullPath, lItemID);
            }
            return lItemID;
        }


        /// <summary>
        /// Upserts Local File item path to Local Item table.
        /// </summary>
        /// <param name="sFullPath">Full Local File path </param>
        /// <returns>ItemID of Local Item corresponds to the full path.</returns>
        public Int64 UpsertLocalFilePath(String sFullPath)
        {
            Int64 lItemID = 0;
            HashSet<long> hsItemsIDs = null;
            // The FileInfo is taken before the parent lookups and later passed to
            // UpsertLocalFileItemDetails.
            FileInfo finfoFile = UtilsBase.GetFileInfo(sFullPath);
            string sParentFolderPath = UtilsBase.GetParentFolderPath(sFullPath);
            // A trailing separator is trimmed so the lookup key matches the folder path form, for
            // example "C:\Root\A\" becomes "C:\Root\A".
            if (sParentFolderPath.EndsWith("\\"))
                sParentFolderPath = sParentFolderPath.Remove(sParentFolderPath.Length - 1);
            lItemID = GetLocalItemIdForFolder(sParentFolderPath);
            if (lItemID != 0)
            {
                // A row that exists but that IsFolderExists rejects is treated like a missing one,
                // and the chain is rebuilt from the top level.
                if (!IsFolderExists(lItemID))
                    lItemID = UpsertLocalItemPath(UtilsBase.GetLocalItemPath(sParentFolderPath), ref hsItemsIDs);
            }
            else
                lItemID = UpsertLocalItemPath(UtilsBase.GetLocalItemPath(sParentFolderPath), ref hsItemsIDs);
            // The parent folder's ID is cached before the file row is upserted under it.
            DbHandler.objParentPaths.Add(sParentFolderPath, lItemID);
            // Returns the file row's ID from UpsertLocalFileItemDetails, not the parent folder's
            // ID.
            return UpsertLocalFileItemDetails(lItemID, finfoFile, string.Empty, false, null);
        }

        #endregion
        #region :: LocalItem Update ::

        /// <summary>
        /// Rename Local Folder item path and its sub items paths in Local Client Item table.
        /// </summary>
        /// <param name="sFullOldPath">Full Local Folder path</param>
        /// <param name="sFullNewPath">New Local folder  path with new name</param>
        /// <param name="lLocalItemID">Local Item ID for Local Folder</param>
        /// <param name="lOldLastEventDate">Modified time of the old folder.</param>
        public void RenameLocalFolderPath(string sFullOldPath, string sFullNewPath, long lLocalItemID, long lOldLastEventDate)
        {
            // The old path is made relative to the root and given a trailing "\", so it can be
            // compared with sync folder roots built the same way.
            String sOldFolderPath = UtilsBase.GetLocalItemPath(sFullOldPath) + "\\";

            // The loop walks a copy because RemoveAll may shrink the live list inside the loop.
            foreach (CloudSync_SyncAPI.SyncFolder folder in Utils.Instance.UserSyncFolderList.PathList.ToList())
            {
                string sFolderPath = folder.LocalPath + folder.LocalPhysicalPath;
                // Only a sync folder whose root equals the renamed folder exactly, ignoring case,
                // is affected; roots below it are not matched here.
                if (sOldFolderPath.Equals(sFolderPath + "\\", StringComparison.OrdinalIgnoreCase))
                {
                    string sNewFolderPath = UtilsBase.GetLocalItemPath(sFullNewPath);
                    // LocalPath equals LocalPath + LocalPhysicalPath only when LocalPhysicalPath
                    // is empty. In that case the root itself was renamed, so it is moved to the
                    // new path in place and stays active.
                    if (folder.LocalPath.Equals(sFolderPath))
                    {
                        folder.LocalPath = sNewFolderPath;
                        folder.LocalPhysicalPath = string.Empty;
                        DbHandler.Instance.UpdateSyncFolder(folder.DeviceItemsListID, folder.LocalPath, folder.LocalPhysicalPath, false);
                    }
                    else
                    {
                        // Otherwise the root sits under LocalPath with a physical suffix. The
                        // entry is flagged deleted and the new suffix is cut after LocalPath, so
                        // LocalPath "Share" and new path "Share\Proj2" give "\Proj2".
                        folder.IsDeleted = 1;
                        folder.LocalPhysicalPath = sNewFolderPath.Substring(folder.LocalPath.Length);
                        DbHandler.Instance.UpdateSyncFolder(folder.DeviceItemsListID, folder.LocalPath, folder.LocalPhysicalPath, true);
                        Utils.Instance.UserSyncFolderList.PathList.RemoveAll(s => s.IsDeleted == 1);

                        // The archive step runs only when the new directory is actually on disk,
                        // and it receives both the new and the old relative paths.
                        if (Directory.Exists(sFullNewPath))
                            Utils.ArchiveSyncFolder(sNewFolderPath, true, sOldFolderPath);
                    }
                    // At most one sync folder entry is handled per rename.
                    break;
                }
            }

            // A caller may pass 0 to have the ID found from the old path.
            if (lLocalItemID == 0)
            {
                lLocalItemID = GetLocalItemIdForFolder(sFullOldPath);
            }

            if (lLocalItemID != 0)
            {
                DirectoryInfo dinfo = new DirectoryInfo(sFullNewPath);
                // Only the name and flags change here; ParentItemID stays as it was, because a
                // rename keeps the folder under the same parent.
                UpdateLocalFolderItemDetails(lLocalItemID, ref dinfo, lOldLastEventDate);
            }
            else
            {
                // When the old path has no row, the new path is inserted as if it were new,
                // building any missing ancestors.
                lLocalItemID = UpsertLocalFolderPath(sFullNewPath);
            }
            // Only the old path's own cache entry is dropped; cached paths of its descendants are
            // left as they are.
            if (objParentPaths.ContainsKey(sFullOldPath))
                objParentPaths.Remove(sFullOldPath);
        }

        /// <summary>
        /// Rename Local File item path in Local Client Item table.
        /// </summary>
        /// <param name="sFullOldPath">Full Local File path</param>
        /// <param name="sFullNewPath">New Local File path with new name</param>
        /// <returns>true if success else false.</returns>
        public bool RenameLocalFilePath(string sFullOldPath, string sFullNewPath, long lLocalItemID)
        {
            // A caller may pass 0 to have the ID found from the old path.
            if (lLocalItemID == 0)
            {
                lLocalItemID = GetLocalItemIdForFile(sFullOldPath);
            }

            if (lLocalItemID != 0)
            {
                FileInfo finfo = UtilsBase.GetFileInfo(sFullNewPath);
                // The row keeps its ID and parent; only the name and flags are rewritten from the
                // new path's FileInfo.
                return UpdateLocalFileItemDetails(lLocalItemID, ref finfo);
            }
            else
            {
                // When the old path has no row, the new path is inserted, and the result is true
                // only if a non-zero ID came back.
                lLocalItemID = UpsertLocalFilePath(sFullNewPath);
                return (lLocalItemID != 0);
            }
        }

        /// <summary>
        /// Update LocalFolderItem details
        /// </summary>
        /// <param name="lItemID">Local Folder Item ID</param>
        /// <param name="dinfo">DirectoryInfo object</param>
        public bool UpdateLocalFolderItemDetails(long lItemID, ref DirectoryInfo dinfo, long lLastEventDate)
        {
            // An ID of 0 means no row was found, so the method returns before opening a
            // connection.
            if (lItemID == 0)
                return false;
            SQLiteCommand command = null;
            string sSQL = string.Empty;
            try
            {
                if (SetDBConnection() == false)
                    return false;
                // IsDeleted is reset to 0, so an update also brings back a row that was earlier
                // marked deleted. IsSynced = 0 marks the row as pending again.
                sSQL = "UPDATE LocalFolderItem SET Name=@Name,LastEventDate=@LastEventDate,IsDeleted=0,IsSynced=0 WHERE ID=@ID";

                command = new SQLiteCommand(sSQL, mobjSqlConnection);
                command.Parameters.Add("@ID", DbType.Int64).Value = lItemID;
                command.Parameters.Add("@Name", DbType.String).Value = dinfo.Name;
                // A positive lLastEventDate keeps the caller's timestamp, for example the old
                // folder's time during a rename; 0 or less stamps the current UTC ticks.
                command.Parameters.Add("@LastEventDate", DbType.Int64).Value = (lLastEventDate > 0 ? lLastEventDate : DateTime.UtcNow.Ticks);
                command.ExecuteNonQuery();
                Logger.Log(LoggingLevel.DEBUG, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command));
            }
            catch (Exception objexp)
            {
                // Exceptions whose message starts with mConstraintFailed are logged at DEBUG
                // rather than ERROR; the method returns false either way.
                if (objexp.Message.StartsWith(mConstraintFailed, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Log(LoggingLevel.DEBUG, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command), objexp);
                }
                else
                {
                    Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command), objexp);
                }
                return false;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Update LocalFleItem details
        /// </summary>
        /// <param name="lItemID">Local File Item ID</param>
        /// <param name="finfoFile">File Info object</param>
        public bool UpdateLocalFileItemDetails(long lItemID, ref FileInfo finfoFile)
        {
            SQLiteCommand command = null;
            string sSQL = string.Empty;
            try
            {
                // An ID of 0 is rejected inside the try, so the finally block still runs.
                if (lItemID == 0)
                    return false;

                // If the file is no longer on disk, the row is marked deleted instead of renamed,
                // and the method reports failure.
                if (!finfoFile.Exists)
                {
                    Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "File not exists:" + finfoFile.FullName + ", LocalFileItemID:" + lItemID);
                    MarkLocalFileItemDeleted(lItemID);
                    return false;
                }
                if (SetDBConnection() == false)
                    return false;

                // Like the folder update, this clears IsDeleted and IsSynced but leaves
                // ParentItemID unchanged.
                sSQL = "UPDATE LocalFileItem SET Name=@Name,LastEventDate=@LastEventDate,IsDeleted=0,IsSynced=0 WHERE ID=@ID";
                command = new SQLiteCommand(sSQL, mobjSqlConnection);
                command.Parameters.Add("@ID", DbType.Int64).Value = lItemID;
                command.Parameters.Add("@Name", DbType.String).Value = finfoFile.Name;
                // Unlike the folder update, the timestamp here is always the current UTC ticks.
                command.Parameters.Add("@LastEventDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;
                // This statement is logged before it runs, so the debug line appears even when
                // execution then throws.
                Logger.Log(LoggingLevel.DEBUG, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command));
                command.ExecuteNonQuery();
            }
            catch (SQLiteException objexp)
            {
                // This failure means another file row under the same parent already has this name.
                // The path's existing row ID is looked up, the update is re-run on that row, and
                // false is returned whatever the retry does; if the lookup finds nothing, the
                // retry stops at the ID check.
                if (objexp.Message.Contains("UNIQUE constraint failed: LocalFileItem.ParentItemID, LocalFileItem.Name"))
                {
                    Utils.FileSystemObjectType iLocalType = Utils.FileSystemObjectType.Unknown;
                    lItemID = Instance.GetLocalItemIdForUnknown(finfoFile.FullName, ref iLocalType);
                    UpdateLocalFileItemDetails(lItemID, ref finfoFile);
                    return false;
                }
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command), objexp);
                return false;
            }
            catch (Exception objexp)
            {
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command), objexp);
                return false;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Move Local Folder path and its sub items paths in Local Client Item table.
        /// </summary>
        /// <param name="sFullOldPath">Full Local Folder path</param>
        /// <param name="sFullNewPath">New Local folder  path</param>
        /// <param name="lLocalItemID">Local Item ID for Local Folder</param>
        /// <returns>true if success else false.</returns>
        public bool MoveLocalFolderPath(string sFullOldPath, string sFullNewPath, long lLocalItemID)
        {
            bool bIsSuccess = false;
            bool bStopUploading = false;

            // Both paths are made relative to the root and end in "\", so they compare directly
            // with sync folder roots.
            string sOldFolderPath = UtilsBase.GetLocalItemPath(sFullOldPath) + "\\";
            string sNewFolderPath = UtilsBase.GetLocalItemPath(sFullNewPath) + "\\";

            // This block handles the case where the moved folder was itself a sync folder root.
            if (Utils.Instance.UserSyncFolderList.PathList.Any(s => sOldFolderPath.Equals(s.LocalPath + s.LocalPhysicalPath + "\\", StringComparison.OrdinalIgnoreCase)))
            {
                //moved/renamed the sync folder, then remove from local db
                foreach (CloudSync_SyncAPI.SyncFolder folder in Utils.Instance.UserSyncFolderList.PathList.ToList())
                {
                    string sFolderPath = folder.LocalPath + folder.LocalPhysicalPath;
                    if (sOldFolderPath.Equals(sFolderPath + "\\", StringComparison.OrdinalIgnoreCase))
                    {
                        // The matching root is flagged deleted and persisted; the loop stops at
                        // the first match.
                        folder.IsDeleted = 1;
                        DbHandler.Instance.UpdateSyncFolder(folder.DeviceItemsListID, folder.LocalPath, folder.LocalPhysicalPath, true);
                        break;
                    }
                }
                Utils.Instance.UserSyncFolderList.PathList.RemoveAll(s => s.IsDeleted == 1);


                //moved in sync folder, then re-sync it from server path
                bStopUploading = Utils.Instance.UserSyncFolderList.PathList.Any(s => sNewFolderPath.StartsWith(s.LocalPath + s.LocalPhysicalPath + "\\", StringComparison.OrdinalIgnoreCase));

                // The move is checked against the remaining sync roots: the moved folder counts as
                // landing inside one when its new path starts with that root plus "\". If it does
                // not, the folder is handed to ArchiveSyncFolder and the method returns true
                // without touching any local item rows.
                if (!bStopUploading)
                {
                    Utils.ArchiveSyncFolder(sNewFolderPath, false, sOldFolderPath);
                    return true;
                }
            }


            Int64 lNewParentItemID = 0;
            // The new parent's full path is taken from the new path, and its folder row becomes
            // the new ParentItemID.
            string sFullNewParentPath = new DirectoryInfo(sFullNewPath).Parent.FullName;

            // A caller may pass 0 to have the ID found from the old path.
            if (lLocalItemID == 0)
            {
                lLocalItemID = GetLocalItemIdForFolder(sFullOldPath);
            }

            if (lLocalItemID != 0)
            {
                //Item already exists.
                lNewParentItemID = GetLocalItemIdForFolder(sFullNewParentPath);
                HashSet<long> hsItemsIDs = null;
                // A new parent with no row gets its whole chain created from the top level first,
                // so the re-parent has a non-zero target.
                if (lNewParentItemID == 0)
                    lNewParentItemID = UpsertLocalItemPath(UtilsBase.GetLocalItemPath(sFullNewParentPath), ref hsItemsIDs);
                // Moving the folder row moves its whole subtree, because descendants refer to it
                // by ID and not by path.
                bIsSuccess = UpdateLocalItemParentID(Utils.FileSystemObjectType.Directory, lLocalItemID, lNewParentItemID);
                if (bStopUploading)
                {
                    // When a former sync root lands inside another sync folder, the sync status
                    // under its new path, without the trailing "\", is reset to NotInSync.
                    DbHandler.Instance.ResetLocalItemSyncStatusForSyncFolder(sNewFolderPath.Substring(0, sNewFolderPath.Length - 1), (Int32)SyncStatusEnum.NotInSync);
                }
                string sOldFolderName = UtilsBase.GetItemName(sFullOldPath);
                string sNewFolderName = UtilsBase.GetItemName(sFullNewPath);
                // The name comparison is case-sensitive, so a move that only changes case, such as
                // "a" to "A", still updates the name.
                if (!sOldFolderName.Equals(sNewFolderName))
                {
                    DirectoryInfo dinfo = new DirectoryInfo(sFullNewPath);
                    // Passing 0 stamps the current time. The name update's result replaces the
                    // re-parent result, so bIsSuccess reflects only the last step.
                    bIsSuccess = UpdateLocalFolderItemDetails(lLocalItemID, ref dinfo, 0);
                }
            }
            else
            {
                // When the old path has no row, the new path is inserted instead of moved.
                lLocalItemID = UpsertLocalFolderPath(sFullNewPath);
                bIsSuccess = (lLocalItemID != 0);
            }
            // Only the old path's own cache entry is removed.
            if (objParentPaths.ContainsKey(sFullOldPath))
                objParentPaths.Remove(sFullOldPath);
            return bIsSuccess;
        }

        /// <summary>
        /// Move Local File path and its sub items paths in Local Client Item table.
        /// </summary>
        /// <param name="sFullOldPath">Full Local File path</param>
        /// <param name="sFullNewPath">New Local File path</param>
        /// <returns>true if success else false.</returns>
        public bool MoveLocalFilePath(string sFullOldPath, string sFullNewPath, long lLocalItemID)
        {
            bool bIsSuccess = false;
            Int64 lNewParentItemID = 0;

            // A caller may pass 0 to have the ID found from the old path.
            if (lLocalItemID == 0)
            {
                lLocalItemID = GetLocalItemIdForFile(sFullOldPath);
            }

            if (lLocalItemID != 0)
            {
                string sNewParentFolderPath = UtilsBase.GetParentFolderPath(sFullNewPath);
                // A trailing separator is trimmed so the parent lookup key matches the stored
                // folder path form.
                if (sNewParentFolderPath.EndsWith("\\"))
                    sNewParentFolderPath = sNewParentFolderPath.Remove(sNewParentFolderPath.Length - 1);
                lNewParentItemID = GetLocalItemIdForFolder(sNewParentFolderPath);
                HashSet<long> hsItemsIDs = null;
                // A new parent folder with no row gets its chain created from the top level before
                // the file is moved under it.
                if (lNewParentItemID == 0)
                    lNewParentItemID = UpsertLocalItemPath(UtilsBase.GetLocalItemPath(sNewParentFolderPath), ref hsItemsIDs);
                // Re-parents the file row by ID, which keeps the row's identity across the move.
                bIsSuccess = UpdateLocalItemParentID(Utils.FileSystemObjectType.File, lLocalItemID, lNewParentItemID);
                string sOldFolderName = UtilsBase.GetItemName(sFullOldPath);
                string sNewFolderName = UtilsBase.GetItemName(sFullNewPath);
                // The comparison is case-sensitive. When the name also changed, the update result
                // replaces the re-parent result, and a file missing from disk is marked deleted.
                if (!sOldFolderName.Equals(sNewFolderName))
                {
                    FileInfo finfo = UtilsBase.GetFileInfo(sFullNewPath);
                    bIsSuccess = UpdateLocalFileItemDetails(lLocalItemID, ref finfo);
                }
            }
            else
            {
                // When the old path has no row, the new path is inserted instead of moved.
                lLocalItemID = UpsertLocalFilePath(sFullNewPath);
                bIsSuccess = (lLocalItemID != 0);
            }
            return bIsSuccess;
        }

        /// <summary>
        /// Updates Local client item's parentid with move or rename event.
        /// </summary>
        /// <param name="iItemType">Local Item type.</param>
        /// <param name="lItemID">Local Item ID</param>
        /// <param name="lParentItemID">New Parent Item ID</param>
        public bool UpdateLocalItemParentID(Utils.FileSystemObjectType iItemType, long lItemID, long lParentItemID)
        {
            // Either ID being 0 means a lookup or chain build failed, so nothing is written.
            if (lItemID == 0 || lParentItemID == 0)
                return false;
            SQLiteCommand command = null;
            string sSQL = string.Empty;

            try
            {
                if (SetDBConnection() == false)
                    return false;
                // The item type decides which table is updated; any type other than Directory,
                // including Unknown, targets LocalFileItem.
                if (iItemType == Utils.FileSystemObjectType.Directory)
                {
                    sSQL = "UPDATE LocalFolderItem SET ParentItemID=@ParentItemID,LastEventDate=@LastEventDate,IsSynced=0 WHERE ID=@ID; ";
                }
                else
                {
                    sSQL = "UPDATE LocalFileItem SET ParentItemID=@ParentItemID,LastEventDate=@LastEventDate,IsSynced=0 WHERE ID=@ID;";
                }
                command = new SQLiteCommand(sSQL, mobjSqlConnection);
                command.Parameters.Add("@ID", DbType.Int64).Value = lItemID;
                command.Parameters.Add("@ParentItemID", DbType.Int64).Value = lParentItemID;
                command.Parameters.Add("@LastEventDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;
                // The row is stamped with the current time and marked unsynced, so the move is
                // picked up as a pending change.
                command.ExecuteNonQuery();
                Logger.Log(LoggingLevel.DEBUG, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command));
            }
            catch (Exception objexp)
            {
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command), objexp);
                return false;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return true;
        }

        #endregion
        #region :: Set Client SyncFolder ::

        /// <summary>
        /// Insert Sync Folders
        /// </summary>
        /// <returns></returns>
        public bool InsertSyncFolder()
        {
            SQLiteCommand command = null;
            string sSQL = string.Empty;
            try
            {
                if (SetDBConnection() == false)
                    return false;

                // One command is reused: first for the DELETE, then for every INSERT.
                command = new SQLiteCommand();
                command.Connection = mobjSqlConnection;
                // The table is emptied first, so afterwards it holds exactly the in-memory
                // PathList, including entries whose IsDeleted is set.
                sSQL = "DELETE FROM SyncFolder";
                command.CommandText = sSQL;
                command.ExecuteNonQuery();

                sSQL = "INSERT INTO [SyncFolder] ([ID],[UserName],[ServerPath],[LocalPath],[LocalPhysicalPath],[Permission],[SyncDirection],[DeviceItemsListID],[IsDeleted],[DisableDelete]) " +
                    "VALUES(@ID,@UserName,@ServerPath,@LocalPath,@LocalPhysicalPath,@Permission,@SyncDirection,@DeviceItemsListID,@IsDeleted,@DisableDelete);";
                command.CommandText = sSQL;
                // Parameters are declared once and only their values are reassigned for each row.
                command.Parameters.Add("@ID", DbType.Int64);
                command.Parameters.Add("@DeviceItemsListID", DbType.Int64);
                command.Parameters.Add("@UserName", DbType.String);
                command.Parameters.Add("@ServerPath", DbType.String);
                command.Parameters.Add("@LocalPath", DbType.String);
                command.Parameters.Add("@LocalPhysicalPath", DbType.String);
                command.Parameters.Add("@Permission", DbType.String);
                command.Parameters.Add("@SyncDirection", DbType.Int64);
                command.Parameters.Add("@IsDeleted", DbType.Boolean);
                command.Parameters.Add("@DisableDelete", DbType.Int16);
                // The loop walks a copy of PathList, so changes made to the live list during the
                // loop do not affect it.
                foreach (CloudSync_SyncAPI.SyncFolder objSyncFolderlist in Utils.Instance.UserSyncFolderList.PathList.ToList())
                {
                    command.Parameters["@ID"].Value = objSyncFolderlist.ID;
                    command.Parameters["@DeviceItemsListID"].Value = objSyncFolderlist.DeviceItemsListID;
                    command.Parameters["@UserName"].Value = objSyncFolderlist.UserName;
                    command.Parameters["@ServerPath"].Value = objSyncFolderlist.ServerPath;
                    command.Parameters["@LocalPath"].Value = objSyncFolderlist.LocalPath;
                    command.Parameters["@LocalPhysicalPath"].Value = objSyncFolderlist.LocalPhysicalPath;
                    command.Parameters["@Permission"].Value = objSyncFolderlist.Permission;
                    command.Parameters["@SyncDirection"].Value = objSyncFolderlist.SyncDirection;
                    // IsDeleted is held as a number in memory but bound as a Boolean, so 1 is
                    // stored as true.
                    command.Parameters["@IsDeleted"].Value = objSyncFolderlist.IsDeleted;
                    command.Parameters["@DisableDelete"].Value = objSyncFolderlist.DisableDelete;
                    command.ExecuteNonQuery();
                }

                // The flag is set to "0" only after every row has been inserted; any failure skips
                // this line.
                UpsertPreferenceValue("SYNC_HEADER_CHANGED", "0");
            }
            catch (Exception objexp)
            {
                // When an insert fails, sSQL holds the INSERT text and the logged parameters are
                // those of the failing row.
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command), objexp);
                return false;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Update Local Folder LocalPhysicalPath
        /// </summary>
        /// <param name="lDeviceItemsListID">Device items list ID of the sync folder.</param>
        /// <returns>Return true, if its success else false</returns>
        public bool UpdateSyncFolder(long lDeviceItemsListID, string sLocalPath, string sLocalPhysicalPath, bool bIsDeleted)
        {
            SQLiteCommand command = null;
            string sSQL = string.Empty;
            try
            {
                if (SetDBConnection() == false)
                    return false;

                command = new SQLiteCommand();
                command.Connection = mobjSqlConnection;
                // Every row with the given DeviceItemsListID is updated; ServerPath and the other
                // columns are left unchanged.
                sSQL = "UPDATE SyncFolder SET "
                      + " LocalPath=@LocalPath,LocalPhysicalPath=@LocalPhysicalPath,IsDeleted=@IsDeleted"
                      + " WHERE DeviceItemsListID=@DeviceItemsListID";
                command.CommandText = sSQL;
                command.Parameters.Add("@DeviceItemsListID", DbType.Int64).Value = lDeviceItemsListID;
                command.Parameters.Add("@LocalPath", DbType.String).Value = sLocalPath;
                command.Parameters.Add("@LocalPhysicalPath", DbType.String).Value = sLocalPhysicalPath;
                // bIsDeleted is written as passed, so a call with false makes the entry active
                // again.
                command.Parameters.Add("@IsDeleted", DbType.Boolean).Value = bIsDeleted;
                command.ExecuteNonQuery();

                // Records that the stored sync folder list has changed; InsertSyncFolder sets this
                // flag back to "0" after a full rewrite.
                UpsertPreferenceValue("SYNC_HEADER_CHANGED", "1");
            }
            catch (Exception objexp)
            {
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "SQL :(" + sSQL + " ) SQL PARAMETERS :" + GetCommandParameteresValues(ref command), objexp);
                return false;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return true;
        }

        #endregion

    }
}
