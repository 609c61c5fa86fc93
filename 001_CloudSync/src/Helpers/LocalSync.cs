/*
 * Reconciles the folders and files on disk under the application root with the local item
 * database, then hands over to the cloud sync. StartLocalFullSync starts at most one background
 * thread running DoLocalFullSync. On each pass that thread either walks the whole root through
 * WalkDirectory, or drains the queue of LocalSyncPath entries through ProcessRootItems. Both paths
 * upsert items and record their IDs in the shared sets mhsFolderIDs and mhsFileIDs. Those sets
 * must be filled before ProcessRootItemsForDeletion runs, because it passes them to the database
 * when it looks for items to check against the disk. The thread ends by calling Stop, which clears
 * the thread reference so a later start is accepted.
 */
#region Namespaces

using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

using System.Threading;
using System.Reflection;
using CloudSync.CloudSync_SyncAPI;
using System.Data;
using System.Collections.Concurrent;
using CloudSyncBase;

#endregion

namespace CloudSync.Helpers
{
    /// <summary>
    /// Holds only static state and methods, so every caller shares one scan thread, one path queue
    /// and one pair of ID sets.
    /// </summary>
    class LocalSync
    {
        #region Member Variables

        /// <summary>
        /// The running scan thread, or null when none has been started or Stop has run.
        /// </summary>
        private static Thread mthLocalSyncThread = null;
        /// <summary>
        /// Makes the check-then-start in StartLocalFullSync atomic, so two callers cannot both
        /// start a thread.
        /// </summary>
        private static readonly object mobjLocalSyncThreadLock = new object();

        private static DbHandler mDbHandler = DbHandler.Instance;
        /// <summary>
        /// Folder IDs touched during the current scan. Each scan clears this set first, and it is
        /// passed by ref to the DbHandler calls, so those calls may read it or add to it.
        /// </summary>
        private static HashSet<long> mhsFolderIDs = new HashSet<long>();
        /// <summary>
        /// File IDs upserted during the current scan, handed to the file deletion query together
        /// with the starting path.
        /// </summary>
        private static HashSet<long> mhsFileIDs = new HashSet<long>();

        /// <summary>
        /// Gates the loop in DoLocalFullSync. It must be true when the thread starts, or no pass
        /// runs. Setting it to true while a pass is running causes one more pass after the current
        /// one.
        /// </summary>
        public static bool bReprocessLocalSync = false;
        public static readonly object objReprocessLocalSyncLock = new object();
        /// <summary>
        /// Folders queued for a path-specific scan. The queue is drained only on passes where the
        /// root-directory flag is false.
        /// </summary>
        public static ConcurrentQueue<LocalSyncPath> mqLocalSyncPathsList = new ConcurrentQueue<LocalSyncPath>();
        #endregion

        #region Constructor
        public LocalSync()
        {
        }
        #endregion

        #region StartLocalFullSync

        /// <summary>
        /// Packs both flags into an object array for the thread start. Index 0 is the
        /// sync-folder-moved flag and index 1 is the root-scan flag, and DoLocalFullSync reads them
        /// in that order. If a thread exists whose state is not Stopped, the request is dropped. A
        /// caller can still get another pass by setting bReprocessLocalSync.
        /// </summary>
        public static void StartLocalFullSync(bool bIsSyncFolderMoved, bool bProcessAppRootDirectory)
        {
            lock (mobjLocalSyncThreadLock)
            {
                if (mthLocalSyncThread != null && mthLocalSyncThread.ThreadState != System.Threading.ThreadState.Stopped)
                {
                    return;
                }
                // Copies the caller's cultures to the thread, so formatted log text matches the
                // starting thread. As a background thread it does not keep the process alive.
                Thread th = new Thread(DoLocalFullSync)
                {
                    Name = DefineString.LocalFullSyncThreadName,
                    CurrentCulture = Thread.CurrentThread.CurrentCulture,
                    CurrentUICulture = Thread.CurrentThread.CurrentUICulture,
                    IsBackground = true
                };
                mthLocalSyncThread = th;
                th.Start(new object[] { bIsSyncFolderMoved, bProcessAppRootDirectory });
            }
        }
        #endregion

        #region DoLocalFullSync

        private static void DoLocalFullSync(object args)
        {
            try
            {
                mthLocalSyncThread = Thread.CurrentThread;

                // The flag is cleared under its lock at the start of each pass, so a request made
                // during the pass is caught by the next loop test.
                while (bReprocessLocalSync)
                {
                    lock (objReprocessLocalSyncLock)
                    {
                        bReprocessLocalSync = false;
                    }

                    // Both flags are unpacked again on every pass, but they keep the values given
                    // at thread start, so every pass of one thread takes the same branch.
                    bool isSyncFolderMoved = (bool)(((object[])args)[0]);
                    bool switchOverFolderPathRequired = (bool)(((object[])args)[1]);

                    Logger.Log(LoggingLevel.Top, MethodBase.GetCurrentMethod().Name, DefineString.m00020);

                    #region Recursive Sync - App Root Directory
                    // Root mode clears both ID sets and walks the entire application root. It then
                    // runs the deletion pass with an empty starting path.
                    if (switchOverFolderPathRequired)
                    {
                        mhsFolderIDs.Clear();
                        mhsFileIDs.Clear();
                        WalkDirectory(UtilsBase.msApplicationRootPath, true);
                        Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00023, mhsFolderIDs.Count, mhsFileIDs.Count));
                        ProcessRootItemsForDeletion(String.Empty);
                    }
                    #endregion
                    #region Path Specific Sync
                    else if (mqLocalSyncPathsList.Count > 0)
                    {
                        string traverseRootPath = string.Empty;
                        string traverseRootPath_DB = string.Empty;
                        long lParentItemID = 0;

                        LocalSyncPath localSyncPath = null;
                        DirectoryInfo dinfoSourceFolder = null;
                        // Items enqueued while the queue is being drained are also handled in this
                        // pass. A failed TryDequeue leaves the entry null, and the null check
                        // skips it.
                        while (mqLocalSyncPathsList.Count > 0)
                        {
                            localSyncPath = null;
                            mqLocalSyncPathsList.TryDequeue(out localSyncPath);
                            if (localSyncPath != null)
                            {
                                mhsFolderIDs.Clear();
                                mhsFileIDs.Clear();
                                traverseRootPath = localSyncPath.LocalPath;
                                // The database form of the path, from GetLocalItemPath, is used
                                // for the parent lookup and the deletion pass. The disk form is
                                // used for the existence check.
                                traverseRootPath_DB = UtilsBase.GetLocalItemPath(localSyncPath.LocalPath);
                                lParentItemID = 0;
                                Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00013, traverseRootPath));

                                // A queued folder that no longer exists is skipped entirely,
                                // including its deletion pass.
                                if (Directory.Exists(traverseRootPath))
                                {
                                    dinfoSourceFolder = new DirectoryInfo(traverseRootPath);
                                    // A database path with a separator is not top level, so the
                                    // parent folder's record is upserted to get the parent ID. A
                                    // top-level folder keeps parent ID 0.
                                    if (traverseRootPath_DB.Contains(Path.DirectorySeparatorChar.ToString()))
                                    {
                                        lParentItemID = mDbHandler.UpsertLocalItemPath(UtilsBase.GetLocalItemPath(dinfoSourceFolder.Parent.FullName), ref mhsFolderIDs);
                                    }
                                    // Cleared again because the parent upsert was handed the set
                                    // by ref. Clearing leaves only the folders that
                                    // ProcessRootItems records for the deletion pass.
                                    mhsFolderIDs.Clear();
                                    ProcessRootItems(dinfoSourceFolder, dinfoSourceFolder.FullName, lParentItemID, localSyncPath.IsRecursive);
                                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00023, mhsFolderIDs.Count, mhsFileIDs.Count));
                                    // Trims one trailing backslash before the deletion pass, for
                                    // example "Docs\" becomes "Docs".
                                    if (traverseRootPath_DB.EndsWith("\\"))
                                    {
                                        traverseRootPath_DB = traverseRootPath_DB.Remove(traverseRootPath_DB.Length - 1);
                                    }
                                    ProcessRootItemsForDeletion(traverseRootPath_DB);
                                }
                            }
                        }
                    }
                    #endregion
                    Logger.Log(LoggingLevel.Top, MethodBase.GetCurrentMethod().Name, DefineString.m00026);

                    // A moved sync folder forces FullSyncRequired to true, so the status reset
                    // below also runs in that case.
                    if (isSyncFolderMoved)
                    {
                        mDbHandler.ProcessItemsForSyncFolderMove();
                        Utils.FullSyncRequired = true;
                    }
                    if (Utils.FullSyncRequired)
                    {
                        mDbHandler.ResetLocalItemSyncStatusForFullSync();
                    }

                    // Stores the preference as the string "1" only when
                    // DbHandlerBase.InodeUpdateNotRequired is false.
                    if (!DbHandlerBase.InodeUpdateNotRequired)
                        mDbHandler.UpsertPreferenceValue("INODE_UPDATE_NOT_REQUIRED", "1");

                    // Starts the sync after every pass, whichever branch ran.
                    Utils.Instance.Start_Sync();
                }
            }
            catch (ThreadAbortException)
            { }
            catch (Exception e)
            {
                Logger.Log(LoggingLevel.Error, DefineString.m00024, null, e);
            }
            finally
            {
                // Runs on normal exit and after a logged error, clearing the thread reference so
                // StartLocalFullSync can start a new thread later.
                LocalSync.Stop();
            }
        }
        #endregion

        #region WalkDirectory with reparse point support

        /// <summary>
        /// Handles each direct subfolder in one of three ways. A folder inside a sync folder is
        /// upserted through ProcessRootItems and not walked further here. A folder that is neither
        /// inside nor an ancestor of a sync folder is checked by inode for a move or rename. Any
        /// other folder is walked recursively. bRecursive does not limit this walk; it is only
        /// passed on to ProcessRootItems.
        /// </summary>
        private static void WalkDirectory(string sDirectoryPath, bool bRecursive)
        {
            bool isContinued = false;
            foreach (string sNestedDirectoryPath in Directory.EnumerateDirectories(sDirectoryPath))
            {
                string sFolderLocalPath = UtilsBase.GetLocalItemPath(sNestedDirectoryPath);
                isContinued = false;
                long lItemParentID = 0;
                // A sync folder's root is LocalPath plus LocalPhysicalPath. A trailing backslash
                // is added on both sides so a sibling such as "Docs2" does not match "Docs". For
                // example, "A\B\C\" starts with "A\B\", so it is inside sync folder "A\B".
                bool IsItPartOfSyncFolder = Utils.Instance.UserSyncFolderList.PathList.Any(s => (sFolderLocalPath + "\\").StartsWith($"{s.LocalPath}{s.LocalPhysicalPath}\\", StringComparison.OrdinalIgnoreCase));
                DirectoryInfo dinfoSourceFolder = null;
                try
                {
                    dinfoSourceFolder = new DirectoryInfo(sNestedDirectoryPath);
                }
                catch (Exception e)
                {
                    // A folder that cannot be opened is logged and skipped, and the loop continues
                    // with its siblings.
                    Logger.Log(LoggingLevel.Error, string.Format(DefineString.m00028, sNestedDirectoryPath), null, e);
                    continue;
                }

                #region EmptySyncfolder
                if (IsItPartOfSyncFolder)
                {
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00013, sNestedDirectoryPath));
                    if (dinfoSourceFolder.Exists)
                    {
                        if (sFolderLocalPath.Contains(Path.DirectorySeparatorChar.ToString()))
                        {
                            lItemParentID = mDbHandler.UpsertLocalItemPath(UtilsBase.GetLocalItemPath(dinfoSourceFolder.Parent.FullName), ref mhsFolderIDs);
                        }
                        ProcessRootItems(dinfoSourceFolder, dinfoSourceFolder.FullName, lItemParentID, bRecursive);

                        isContinued = true;
                    }
                }
                else if(!Utils.Instance.UserSyncFolderList.PathList.Any(s => $"{s.LocalPath}{s.LocalPhysicalPath}\\".StartsWith(sFolderLocalPath)))
                {
                    long lItemID = 0;
                    string inode = WinApi.GetUniqueFileIdentifierForDirectory(dinfoSourceFolder.FullName).ToString();
                    // An inode of "0" leads to no database lookup. The folder then falls through
                    // to the recursive walk, as it also does when no row matches the inode.
                    if (inode != "0")
                    {
                        string sCurrentFSPath = string.Empty;
                        string sCurrentDBPath = string.Empty;

                        DataTable dicFoldeInfo = new DataTable();
                        dicFoldeInfo = DbHandler.Instance.GetLocalItemPathByInode(Utils.FileSystemObjectType.Directory, inode);
                        if (dicFoldeInfo.Rows.Count > 0)
                        {
                            DataRow dicFolder = dicFoldeInfo.Rows[0];

                            lItemID = Convert.ToInt64(dicFolder["ID"]);
                            sCurrentDBPath = Convert.ToString(dicFolder["FullPath"]);
                            sCurrentFSPath = UtilsBase.GetLocalItemPath(dinfoSourceFolder.FullName);

                            string parentfolderPathFS = UtilsBase.GetParentFolderPath(sCurrentFSPath);
                            string parentfolderPathDB = UtilsBase.GetParentFolderPath(sCurrentDBPath);

                            // The folder's path on disk still matches its database path, so the
                            // continue skips this folder completely, including its recursive walk.
                            if (sCurrentFSPath.Equals(sCurrentDBPath))
                            {
                                continue;
                            }

                            // Ends up true only when the parent paths on disk and in the database
                            // differ, ignoring case. Equal parents set it to false and lead to the
                            // rename branch further down.
                            bool isItJustFolderRename = true;
                            if (parentfolderPathFS.Equals(parentfolderPathDB, StringComparison.OrdinalIgnoreCase))
                            {
                                isItJustFolderRename = false;
                            }

                            bool isItFurtherProcessRequired = true;
                            // The sync folders that contained the folder's previous location,
                            // taken from the database path.
                            List<SyncFolder> matchingSyncFoldersInDB = Utils.Instance.UserSyncFolderList.PathList.Where(s => $"{sCurrentDBPath}\\".StartsWith($"{s.LocalPath}{s.LocalPhysicalPath}\\", StringComparison.OrdinalIgnoreCase)).ToList();
                            if (matchingSyncFoldersInDB.Count > 0)
                            {
                                if (isItJustFolderRename)
                                {
                                    // The parents differ and the new path is inside a sync folder,
                                    // so the record is moved from the old full path to the new one
                                    // under the same item ID.
                                    if (Utils.Instance.UserSyncFolderList.PathList.Any(s => $"{sCurrentFSPath}\\".StartsWith($"{s.LocalPath}{s.LocalPhysicalPath}\\", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        DbHandler.Instance.MoveLocalFolderPath($"{UtilsBase.msApplicationRootPath}{sCurrentDBPath}", $"{UtilsBase.msApplicationRootPath}{sCurrentFSPath}", lItemID);
                                    }
                                    // SyncFolder Selective Rename
                                    // Parent path is same and current folder is sync folder
                                    // Affected syncfolders needs to get renamed
                                    else if (Utils.Instance.UserSyncFolderList.PathList.Any(s => $"{sCurrentDBPath}\\".Equals($"{s.LocalPath}{s.LocalPhysicalPath}\\", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        // Every sync folder that contained the old path is flagged
                                        // IsDeleted and updated in the database. All flagged
                                        // folders are then removed from the in-memory list after
                                        // the loop.
                                        foreach (SyncFolder syncFolder in Utils.Instance.UserSyncFolderList.PathList.ToList())
                                        {
                                            if (matchingSyncFoldersInDB.Where(m => m.DeviceItemsListID == syncFolder.DeviceItemsListID).Count() > 0)
                                            {
                                                syncFolder.IsDeleted = 1;
                                                DbHandler.Instance.UpdateSyncFolder(syncFolder.DeviceItemsListID, syncFolder.LocalPath, syncFolder.LocalPhysicalPath, true);
                                            }
                                        }
                                        Utils.Instance.UserSyncFolderList.PathList.RemoveAll(s => s.IsDeleted == 1);
                                        // Nothing is rescanned here, and isContinued stops
                                        // WalkDirectory from descending into this folder.
                                        isItFurtherProcessRequired = false;
                                        isContinued = true;
                                    }
                                    else
                                    {
                                        // The new location is outside every sync folder, so the
                                        // old database location is marked deleted, using an event
                                        // that carries only the old full path and the item type.
                                        LocalEvents lFSWEvent = new LocalEvents();
                                        lFSWEvent.ItemType = Utils.FileSystemObjectType.Directory;
                                        lFSWEvent.FullPath = $"{UtilsBase.msApplicationRootPath}{sCurrentDBPath}";                                        
                                        DbHandler.Instance.MarkLocalItemDeletedWithPath(lItemID, lFSWEvent, false, 0);
                                    }
                                }
                                else
                                {
                                    // Same parent, different path: the database record is renamed
                                    // in place under the same item ID.
                                    DbHandler.Instance.RenameLocalFolderPath($"{UtilsBase.msApplicationRootPath}{sCurrentDBPath}", $"{UtilsBase.msApplicationRootPath}{sCurrentFSPath}", lItemID, 0);
                                }

                                // After a move or rename, the folder is rescanned at its new
                                // location with its parent's ID. ProcessRootItems returns early if
                                // the folder is unrelated to any sync folder.
                                if (isItFurtherProcessRequired)
                                {
                                    if (sCurrentFSPath.Contains(Path.DirectorySeparatorChar.ToString()))
                                    {
                                        lItemParentID = mDbHandler.UpsertLocalItemPath(UtilsBase.GetLocalItemPath(dinfoSourceFolder.Parent.FullName), ref mhsFolderIDs);
                                    }
                                    ProcessRootItems(dinfoSourceFolder, dinfoSourceFolder.FullName, lItemParentID, bRecursive);
                                    isContinued = true;
                                }
                            }
                            else
                            {
                                // The old location was outside every sync folder, so the change
                                // goes to the watcher. The fourth argument is true when both
                                // parents are equal. isContinued stays false, so the folder is
                                // then walked recursively.
                                Watcher.HandleSyncRootParentChanges(sCurrentDBPath, $"{UtilsBase.msApplicationRootPath}{sCurrentDBPath}", $"{UtilsBase.msApplicationRootPath}{sCurrentFSPath}", !isItJustFolderRename, false);
                            }
                        }
                    }
                }
                #endregion
                #region Normal Sync, recursively scan for sub-folders
                // Errors in a nested walk are logged per folder and do not stop its siblings.
                // Errors from enumerating this method's own starting folder reach the caller.
                if (!isContinued)
                {
                    try
                    {
                        WalkDirectory(sNestedDirectoryPath, bRecursive);
                    }
                    catch (Exception e)
                    {
                        Logger.Log(LoggingLevel.Error, string.Format(DefineString.m00028, sNestedDirectoryPath), null, e);
                    }
                }
                #endregion
            }
        }
        #endregion

        #region Stop
        /// <summary>
        /// Aborts the recorded thread if there is one and ignores any exception this raises. The
        /// finally block always clears the reference, so the guard in StartLocalFullSync accepts a
        /// new start.
        /// </summary>
        public static void Stop()
        {
            try
            {
                if (mthLocalSyncThread != null)
                {
                    mthLocalSyncThread.Abort();
                }
            }
            catch (ThreadAbortException)
            { }
            catch (Exception)
            { }
            finally
            {
                mthLocalSyncThread = null;
            }
        }
        #endregion

        /// <summary>
        /// Upserts one folder and the eligible files directly in it, then does the same for its
        /// subfolders when bRecursive is set. Each subfolder gets this folder's ID as its parent.
        /// All IDs go into the shared sets for the deletion pass.
        /// </summary>
        static void ProcessRootItems(DirectoryInfo dinfoSourceDir, string sLastFolderName, long lFolderParentItemID, bool bRecursive)
        {
            long lFolderItemID = 0;
            try
            {
                // If the trimmed path differs from sLastFolderName, the DirectoryInfo is rebuilt
                // from that name. The method returns if the rebuilt folder does not exist. The
                // callers in this class pass the same path for both.
                if (dinfoSourceDir.FullName.Trim() != sLastFolderName)
                {
                    dinfoSourceDir = new DirectoryInfo(sLastFolderName);
                    if (!dinfoSourceDir.Exists)
                    {
                        return;
                    }
                }

                string dinfoSourceDirPath = UtilsBase.GetLocalItemPath(dinfoSourceDir.FullName) + "\\";
                // Accepts a folder that is either an ancestor of a sync folder or inside one. With
                // sync root "A\B\", both "A\" and "A\B\C\" pass, while "X\" returns at once, and
                // its subfolders are never visited.
                bool IsItPartOfSyncFolder = Utils.Instance.UserSyncFolderList.PathList.Any(s => $"{s.LocalPath}{s.LocalPhysicalPath}\\".StartsWith(dinfoSourceDirPath, StringComparison.OrdinalIgnoreCase) ||
                    dinfoSourceDirPath.StartsWith($"{s.LocalPath}{s.LocalPhysicalPath}\\", StringComparison.OrdinalIgnoreCase));
                if (!IsItPartOfSyncFolder)
                {
                    return;
                }

                // The upsert takes the DirectoryInfo by ref, so later steps use whatever instance
                // it leaves. The returned ID is recorded as seen.
                lFolderItemID = mDbHandler.UpsertLocalFolderItemDetails(lFolderParentItemID, true, ref dinfoSourceDir);
                mhsFolderIDs.Add(lFolderItemID);
                FileInfo[] fiinfoFiles = dinfoSourceDir.GetFiles();
                for (int i = 0; i < fiinfoFiles.Length; i++)
                {
                    FileInfo fiinfoFile = fiinfoFiles[i];
                    // Files are only upserted when they sit inside a sync folder. With sync root
                    // "A\B\", files lying directly in ancestor "A\" are skipped.
                    IsItPartOfSyncFolder = Utils.Instance.UserSyncFolderList.PathList.Any(s => $"{UtilsBase.GetLocalItemPath(fiinfoFile.FullName)}\\".StartsWith($"{s.LocalPath}{s.LocalPhysicalPath}\\", StringComparison.OrdinalIgnoreCase));
                    if (IsItPartOfSyncFolder)
                    {
                        try
                        {
                            // Excluded files are left out of mhsFileIDs. The deletion pass also
                            // marks excluded files as deleted, so the two steps agree.
                            if (Utils.IsExcludedFile(fiinfoFile))
                            {
                                continue;
                            }

                            long fileId = mDbHandler.UpsertLocalFileItemDetails(lFolderItemID, fiinfoFile, string.Empty, true);
                            mhsFileIDs.Add(fileId);
                        }
                        catch (PathTooLongException)
                        {
                            Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00027, fiinfoFile.FullName));
                        }
                        catch (ThreadAbortException)
                        { }
                        catch (Exception e)
                        {
                            Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, fiinfoFile.FullName), e);
                        }
                    }
                }
                if (bRecursive)
                {
                    foreach (DirectoryInfo dinfoSourceSubDir in dinfoSourceDir.GetDirectories())
                    {
                        ProcessRootItems(dinfoSourceSubDir, dinfoSourceSubDir.FullName, lFolderItemID, bRecursive);
                    }
                }
            }
            catch (PathTooLongException)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00027, dinfoSourceDir.FullName));
            }
            catch (ThreadAbortException)
            { }
            catch (DirectoryNotFoundException)
            { }
            catch (Exception e)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, dinfoSourceDir.FullName), e);
            }
        }

        /// <summary>
        /// Runs two queries, first for directories and then for files, each given the starting path
        /// and the matching ID set. It checks every returned item against the disk. The full path
        /// is rebuilt as application root plus the stored relative path, and IDs with no stored
        /// path are skipped.
        /// </summary>
        private static void ProcessRootItemsForDeletion(string sStartingPath)
        {
            string sItemFullPath = string.Empty;
            try
            {
                foreach (long localID in mDbHandler.GetLocalItemDetailsForDeletion(Utils.FileSystemObjectType.Directory, sStartingPath, ref mhsFolderIDs))
                {
                    try
                    {
                        sItemFullPath = mDbHandler.GetLocalItemFullPath(Utils.FileSystemObjectType.Directory, localID);
                        if (!string.IsNullOrEmpty(sItemFullPath))
                        {
                            sItemFullPath = UtilsBase.msApplicationRootPath + sItemFullPath;
                            // Only folders that are missing on disk are marked deleted. The event
                            // passed to the database carries the full path and type.
                            if (!new DirectoryInfo(sItemFullPath).Exists)
                            {
                                LocalEvents lFSWEvent = new LocalEvents();
                                lFSWEvent.FullPath = sItemFullPath;
                                lFSWEvent.ItemType = Utils.FileSystemObjectType.Directory;                                
                                mDbHandler.MarkLocalItemDeletedWithPath(localID, lFSWEvent, true, 0);
                            }
                        }
                    }
                    catch (PathTooLongException)
                    {
                        Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00027, sItemFullPath));
                    }
                    catch (ThreadAbortException)
                    { }
                    catch (Exception e)
                    {
                        Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, sItemFullPath), e);
                    }
                }
                foreach (long localID in mDbHandler.GetLocalItemDetailsForDeletion(Utils.FileSystemObjectType.File, sStartingPath, ref mhsFileIDs))
                {
                    try
                    {
                        sItemFullPath = mDbHandler.GetLocalItemFullPath(Utils.FileSystemObjectType.File, localID);
                        if (!string.IsNullOrEmpty(sItemFullPath))
                        {
                            sItemFullPath = UtilsBase.msApplicationRootPath + sItemFullPath;
                            FileInfo fileInfo = UtilsBase.GetFileInfo(sItemFullPath);

                            // A file is marked deleted when GetFileInfo returns null, when the
                            // file is missing, or when it is now excluded.
                            if (fileInfo == null || !fileInfo.Exists || Utils.IsExcludedFile(fileInfo))
                            {
                                mDbHandler.MarkLocalFileItemDeleted(localID);
                            }
                        }
                    }
                    catch (PathTooLongException)
                    {
                        // For an overlong path, the file also gets an exception record built from
                        // error "e2226" and the item name. Its queued upload events are removed,
                        // together with the file size read from the database.
                        Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00027, sItemFullPath));
                        DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFile, localID, string.Format(Utils.Instance.ShowError("e2226", false), UtilsBase.GetItemName(sItemFullPath)), Utils.ReprocessOption.No, true);
                        DbHandler.Instance.DeleteEventQueueItems(localID, Utils.FileAction.Upload, string.Empty, DbHandler.Instance.GetLocalFileSize(localID));
                    }
                    catch (ThreadAbortException)
                    { }
                    catch (Exception e)
                    {
                        Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, sItemFullPath), e);
                    }
                }
            }
            catch (ThreadAbortException)
            { }
            catch (Exception e)
            {
                // sItemFullPath is shared by both loops, so an error raised by a query itself is
                // logged with the last item path handled, or an empty path if none was.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00028, sItemFullPath), e);
            }
        }
    }

    #region LocalSyncPath Class
    /// <summary>
    /// One queued request for a path-specific scan. LocalPath is a path on disk, tested with
    /// Directory.Exists. IsRecursive decides whether ProcessRootItems descends into subfolders.
    /// </summary>
    public class LocalSyncPath
    {
        public string LocalPath;
        public bool IsRecursive;
    }
    #endregion

    /// <summary>
    /// Description of a file-system change. In this file only FullPath and ItemType are set before
    /// the event is passed to the database deletion calls.
    /// </summary>
    public class LocalEvents
    {
        /// <summary>
        /// Explicit values from 0 to 4. An event whose type is never set reads as
        /// FILE_ACTION_CREATED, which is 0.
        /// </summary>
        public enum EventsType
        {
            FILE_ACTION_CREATED     = 0,
            FILE_ACTION_CHANGED     = 1,
            FILE_ACTION_DELETED     = 2,
            FILE_ACTION_RENAMED     = 3,
            FILE_ACTION_MOVED       = 4,
        }


        /// <summary>
        /// Starts all path and name strings as empty rather than null, and leaves
        /// ProcessNestedItems false. EventDate keeps DateTime.MinValue until it is assigned.
        /// </summary>
        public LocalEvents()
        {
            FullPath = string.Empty;
            Name = string.Empty;
            OldFullPath = string.Empty;
            OldName = string.Empty;
            ProcessNestedItems = false;
        }
        public EventsType   EventType   { get; set; }
        public string       FullPath    { get; set; }
        public string       Name        { get; set; }
        public string       OldFullPath { get; set; }
        public string       OldName     { get; set; }
        public DateTime     EventDate   { get; set; }
        public Utils.FileSystemObjectType ItemType
        {
            get;
            set;
        }

        public bool         ProcessNestedItems
        {
            get;
            set;
        }
    }
}
