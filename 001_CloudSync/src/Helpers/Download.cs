/*
 * Pulls queued server files down into the local sync folders on background threads. DoDownload is
 * guarded against overlapping runs; it rebalances the download and upload thread limits from the
 * pending counts, then fetches queue rows and starts one worker per row through DownloadFileAsync.
 * Each worker runs InitiateDownload, which reserves the server file id in
 * Utils.mlstInProcessDownloading and runs doDownloadProcess: server details, then
 * ValidateDownload, then BeginDownloadProcess, then post-processing. It then settles the queue row
 * from the status code and error text and takes the next row under objDownloadLock.
 * BeginDownloadProcess streams into a resumable temp file, decompresses it when needed, and moves
 * it into place or saves a conflict copy.
 */
using CloudSync.CloudSync_SyncAPI;
using CloudSync.FenmeBex;
using CloudSync.TCPFileService;
using CloudSyncBase;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace CloudSync.Helpers
{
    /// <summary>
    /// Reached through Instance. Its worker threads share the static lock and IP address below, and
    /// Utils holds the in-process id set and the thread limits.
    /// </summary>
    internal class Download
    {
        /// <summary>
        /// Holds only the worker most recently started by DownloadFileAsync. It is overwritten on
        /// every start, so DownloadThreadPool is the list that tracks all of the workers.
        /// </summary>
        public Thread thDownload;
        /// <summary>
        /// Re-entrancy flag for DoDownload. It is set inside the try and cleared in the finally, so
        /// a run that is in progress makes later calls return at once.
        /// </summary>
        private bool mbInDoDownload;
        /// <summary>
        /// The count of entries here is what DownloadFileAsync compares against
        /// Utils.miDownloadLimit before it starts a thread. A worker removes its own entry by
        /// managed thread id when it ends, PauseDownload clears the whole list, and DoDownload
        /// passes the list by ref to Utils so that surplus threads can be trimmed.
        /// </summary>
        internal List<CloudSync.Helpers.ThreadPool> DownloadThreadPool = new List<CloudSync.Helpers.ThreadPool>();
        /// <summary>
        /// Backing field for Instance, created on the first read.
        /// </summary>
        private static Download mobjInstance = null;
        /// <summary>
        /// Shared by all workers so that fetching the next queue row and reserving its server file
        /// id happen as one step across threads.
        /// </summary>
        private static readonly object objDownloadLock = new object();
        /// <summary>
        /// Refreshed once per DoDownload pass before any worker is started. Workers read it when
        /// they build server requests in doDownloadProcess and ValidateDownload.
        /// </summary>
        private static string msIPAddress = string.Empty;

        public Download()
        {
        }

        /// <summary>
        /// Returns the one shared object, creating it the first time it is read and reusing it on
        /// every later read.
        /// </summary>
        public static Download Instance
        {
            get
            {
                if (mobjInstance == null)
                {
                    mobjInstance = new Download();
                }
                return mobjInstance;
            }
        }

        /// <summary>
        /// Start the trigger to perform download
        /// </summary>
        public void DoDownload()
        {
            // These early exits come before the try, so the finally does not run for them. The
            // flag is not touched and no status notification is sent.
            if (mbInDoDownload || Utils.IsInternetDown || Utils.Instance.SyncPaused)
            {
                return;
            }
            try
            {
                // The flag is set inside the try, so every path from here on clears it again in
                // the finally.
                mbInDoDownload = true;
                // Even this early return goes through the finally. With nothing in process either,
                // that reports Synced.
                if (Utils.mlFileRemainingToDownload == 0)
                {
                    return;
                }
                // The ratio stays 0 on low-resource clients and in the no-upload case unless the
                // inner branch sets it. A ratio of 0 can only pass the lower-ratio test of the
                // second adjustment below.
                double dDownloadRatio = 0;
                // Low-resource clients skip rebalancing entirely and keep their current upload and
                // download limits.
                if (!Utils.bIsLowResourceClient)
                {
                    // The target starts at the current limit, so the difference stays 0 and
                    // nothing moves unless one of the branches below changes the target.
                    int iDownloadLimit = Utils.miDownloadLimit;

                    // With no uploads pending, downloads may take the maximum thread count, but
                    // only when more files are waiting than the minimum thread count.
                    if (Utils.mlFileRemainingToUpload == 0)
                    {
                        if (Utils.mlFileRemainingToDownload > Utils.miThreadCountMin && Utils.miDownloadLimit < Utils.miThreadCountMax)
                        {
                            // Setting the ratio just below the lower ratio makes the grow test
                            // that follows pass its ratio condition. For example, with a minimum
                            // of 2, a maximum of 8, a current limit of 4 and 10 files waiting, the
                            // target becomes 8 and the difference is -4.
                            dDownloadRatio = Utils.mdbThreadAdjustmentLowerRatio - .1;
                            iDownloadLimit = Utils.miThreadCountMax;
                        }
                    }
                    else
                    {
                        // Ratio of pending downloads to pending uploads. For example, 30 downloads
                        // against 10 uploads gives 3.0, which favours downloads; 5 against 10
                        // gives 0.5, which drops the target to the minimum.
                        dDownloadRatio = (double)Utils.mlFileRemainingToDownload / Utils.mlFileRemainingToUpload;
                        if (dDownloadRatio > 1)
                        {
                            if (Utils.mlFileRemainingToDownload > Utils.miThreadCountMin && Utils.miDownloadLimit < Utils.miThreadCountMax)
                            {
                                // More downloads than uploads lets downloads go to the maximum,
                                // but only when more files are waiting than the minimum and the
                                // limit is still below the maximum.
                                iDownloadLimit = Utils.miThreadCountMax;
                            }
                        }
                        else if (dDownloadRatio == 1)
                        {
                            if (Utils.mlFileRemainingToDownload > Utils.miThreadCountMin)
                            {
                                // An exact tie moves the target to the average thread count.
                                iDownloadLimit = Utils.miThreadCountAvg;
                            }
                        }
                        else
                        {
                            // Fewer downloads than uploads always sets the target to the minimum,
                            // whatever the current limit is.
                            iDownloadLimit = Utils.miThreadCountMin;
                        }
                    }

                    // A positive difference means downloads should give threads to uploads, and a
                    // negative one means they should take threads from uploads. For example, a
                    // limit of 6 and a target of 2 gives 4.
                    int iDiffDownloadLimit = Utils.miDownloadLimit - iDownloadLimit;
                    // Shrinking downloads also needs the ratio above the upper ratio, and both
                    // limits must stay at or above the minimum. The sum is unchanged by the move,
                    // so the total check compares the current sum. Example: download 6, upload 2,
                    // minimum 2, total 8, difference 4 gives download 2 and upload 6.
                    if (iDiffDownloadLimit > 0 && dDownloadRatio > Utils.mdbThreadAdjustmentUpperRatio &&
                        Utils.miDownloadLimit - iDiffDownloadLimit >= Utils.miThreadCountMin &&
                        Utils.miUploadLimit + iDiffDownloadLimit >= Utils.miThreadCountMin &&
                        ((Utils.miDownloadLimit - iDiffDownloadLimit) + (Utils.miUploadLimit + iDiffDownloadLimit)) <= Utils.miThreadCountTotal)
                    {
                        // The download limit is lowered before the surplus download threads are
                        // removed, and the freed slots are then added to the upload limit.
                        Utils.miDownloadLimit -= iDiffDownloadLimit;
                        // Math.Abs is taken of a value that is already positive here. It removes
                        // that many entries from this class's pool.
                        Utils.Instance.RemoveAppPoolThreadByCount(ref DownloadThreadPool, Math.Abs(iDiffDownloadLimit));
                        Utils.miUploadLimit += iDiffDownloadLimit;
                    }
                    // The grow case mirrors the shrink case: it needs a negative difference and a
                    // ratio below the lower ratio. Example: upload 6, download 2, target 6,
                    // difference -4 gives upload 2 and download 6, as long as the minimum is at
                    // most 2.
                    if (iDiffDownloadLimit < 0 && dDownloadRatio < Utils.mdbThreadAdjustmentLowerRatio && Utils.miUploadLimit + iDiffDownloadLimit >= Utils.miThreadCountMin
                        && Utils.miDownloadLimit - iDiffDownloadLimit >= Utils.miThreadCountMin &&
                        ((Utils.miUploadLimit + iDiffDownloadLimit) + (Utils.miDownloadLimit - iDiffDownloadLimit)) <= Utils.miThreadCountTotal)
                    {
                        Utils.miUploadLimit += iDiffDownloadLimit;
                        // The threads are trimmed from the Upload singleton's pool, because here
                        // it is uploads that lose slots.
                        Utils.Instance.RemoveAppPoolThreadByCount(ref Upload.Instance.UploadThreadPool, Math.Abs(iDiffDownloadLimit));
                        Utils.miDownloadLimit -= iDiffDownloadLimit;
                    }
                    Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Utils.miUploadLimit:{0},Utils.miDownloadLimit:{1}, Utils.mlstInProcessDownloading:{2}, iDiffDownloadLimit:{3}, UploadThreadPool:{4}, DownloadThreadPool:{5}, dDownloadRatio:{6}", Utils.miUploadLimit, Utils.miDownloadLimit, Utils.mlstInProcessDownloading.Count, iDiffDownloadLimit, Upload.Instance.UploadThreadPool.Count, DownloadThreadPool.Count, dDownloadRatio));
                }
                // Free download slots: the limit minus the ids already reserved. For example, a
                // limit of 4 with 1 in process gives 3 fetches. If the count is negative the loop
                // below does not run, and only exactly 0 takes the return.
                int counter = Utils.miDownloadLimit - Utils.mlstInProcessDownloading.Count;
                if (counter == 0)
                {
                    return;
                }
                DataTable dt = new DataTable();
                // Fetched once per pass and stored in the static field, so every worker started in
                // this pass sends the same address.
                msIPAddress = CloudAccess.GetIPAddress();
                // Asks Utils which end of the queue the pool currently favours. The value is
                // flipped before each fetch, so consecutive fetches alternate between the two ends
                // of the queue.
                bool bProcessASC = Utils.Instance.GetThreadPoolProcessAsc(ref DownloadThreadPool);
                for (int i = 0; i < counter; i++)
                {
                    if (i > 0)
                    {
                        // A started worker reserves its server file id only once its thread runs
                        // AddProcessIDInMemory. The pause gives it that time before the next row
                        // is fetched.
                        Thread.Sleep(1000);      //wait for adding to memory
                    }
                    // For example, if the pool reports true, the first fetch uses false, the
                    // second true, the third false, and each started worker keeps the value it was
                    // given.
                    bProcessASC = !bProcessASC;
                    dt = DbHandler.Instance.GetNextDownloadQueueItems(1, bProcessASC);
                    if (dt.Rows.Count == 0)
                    {
                        // An empty queue refreshes the queue counters and ends the pass early. The
                        // finally still updates the status and clears the flag.
                        Utils.UpdateQueueCount(true);
                        return;
                    }
                    // The row is passed as it is. DownloadFileAsync starts no thread when the pool
                    // is already at the limit, and in that case the row is only picked up again on
                    // a later fetch.
                    DownloadFileAsync(dt.Rows[0], bProcessASC);
                }
            }
            catch (ThreadAbortException)
            {
                // log exception method is not called as this was designed logically.
            }
            catch (Exception exp)
            {
                // Any other failure is logged, and the finally still reports status and clears the
                // re-entrancy flag.
                Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }
            finally
            {
                // Reports Syncing while files remain in the queue or are still being handled by a
                // worker, and Synced only when both counts are zero.
                if (Utils.mlFileRemainingToDownload > 0 || Utils.mlstInProcessDownloading.Count > 0)
                {
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Download, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, string.Empty);
                }
                else
                {
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Download, Utils.SyncStatus.Synced, Utils.FileSystemObjectType.File, string.Empty);
                }
                mbInDoDownload = false;
            }
        }

        /// <summary>
        /// Download the files asychronously
        /// </summary>
        /// <param name="dRow"></param>
        private void DownloadFileAsync(DataRow dRow, bool bProcessASC)
        {
            //Address already used: no more threads to check exception - When number of threads reached to max. To avoid this check the thread count first
            if (DownloadThreadPool.Count < Utils.miDownloadLimit)
            {
                //Has to start a separate thread, because if we call the method directly it hangs sync up.
                ParameterizedThreadStart obj = new ParameterizedThreadStart(InitiateDownload);
                // The pool count check and the Add after Start are not done under a lock.
                // DoDownload is the only caller and runs one pass at a time because of its flag.
                thDownload = new Thread(obj);
                // Background threads do not keep the process alive when it exits.
                thDownload.IsBackground = true;
                // The managed thread id is already assigned before Start. The same id goes into
                // the argument array, so the worker can later remove its own pool entry.
                thDownload.Name = Utils.FileAction.Download.ToString() + thDownload.ManagedThreadId.ToString();
                // InitiateDownload unpacks this array by position: 0 is the DataRow, 1 is the int
                // thread id, 2 is the bool queue direction. Changing the order or the types breaks
                // its casts.
                thDownload.Start(new object[] { dRow, thDownload.ManagedThreadId, bProcessASC }); //send serverfileid and dRow same data table not working in multithread, so instead of making copy passed datarow(creates memory issue)
                // The entry records the queue direction as well, which GetThreadPoolProcessAsc
                // reads on the next DoDownload pass.
                DownloadThreadPool.Add(new CloudSync.Helpers.ThreadPool(thDownload, bProcessASC));
            }
        }

        /// <summary>
        /// Pause all the download threads
        /// </summary>
        public void PauseDownload()
        {
            try
            {
                // The pool is copied and cleared before any thread is aborted. The list is
                // therefore already empty when the aborted workers' finally blocks call
                // RemoveAppPoolThread on it.
                List<CloudSync.Helpers.ThreadPool> DownloadThreadPoolCopy = DownloadThreadPool.ToList<CloudSync.Helpers.ThreadPool>();
                DownloadThreadPool.Clear();
                foreach (CloudSync.Helpers.ThreadPool o in DownloadThreadPoolCopy)
                {
                    if (o != null)
                    {
                        // Aborting raises ThreadAbortException inside the worker.
                        // InitiateDownload's finally still releases the reserved id and reports
                        // status, and BeginDownloadProcess's finally closes the streams.
                        o.objThread.Abort();
                    }
                }
            }
            catch (Exception exp)
            {
                // A failure part-way through leaves the rest of the copied threads running, but
                // the pool itself has already been cleared.
                CloudSyncBase.Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }
        }

        /// <summary>
        /// Method to initiate the download
        /// Called as separate thread method
        /// </summary>
        /// <param name="args"></param>
        private void InitiateDownload(object args)
        {
            DataRow objServerItemDetail = null;
            long lServerFileID = 0;
            long lLocalItemID = 0;
            // Holds error text rather than an id. It is empty when this thread holds the
            // reservation for lServerFileID, and non-empty when AddProcessIDInMemory failed or
            // when doDownloadProcess returned an error.
            string ProcessID = string.Empty;
            int StatusCode = 0;
            DataTable dt = new DataTable();
            int iArgs = 0;
            // The first row's id is reserved inside the loop. Every later row is reserved inside
            // the lock, right where it is fetched.
            bool bFirstIteration = true;
            // Decides whether the queue row survives this iteration. It is reset in the inner
            // finally before the next row is handled.
            bool bStillInQueue = false;
            string strLocalItemPath = string.Empty;
            try
            {
                // The casts follow the array built in DownloadFileAsync: the row, the managed
                // thread id, and the queue direction.
                objServerItemDetail = (DataRow)((object[])args)[0];
                iArgs = (int)((object[])args)[1];
                lServerFileID = Convert.ToInt64(objServerItemDetail["ServerFileID"]);
                bool bProcessASC = (bool)((object[])args)[2];
                // Each pass of the loop handles one queue row. The loop goes on while the locked
                // fetch at the bottom returns a row, or until the thread returns early.
                do
                {
                    // Checked before each row. The reservation is released only when this thread
                    // holds it, which an empty ProcessID shows. The outer finally does the same
                    // release again.
                    if (Utils.IsInternetDown || Utils.Instance.SyncPaused)
                    {
                        if (string.IsNullOrEmpty(ProcessID))
                        {
                            this.RemoveProcessIdFromMemory(lServerFileID);
                        }
                        Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("IsInternetDown:{0}, SyncPaused:{1}", Utils.IsInternetDown, Utils.Instance.SyncPaused));
                        return;
                    }
                    if (bFirstIteration)
                    {
                        bFirstIteration = false;
                        this.AddProcessIDInMemory(lServerFileID, ref ProcessID);
                    }
                    // A failed reservation means this thread does not own the row. It waits half a
                    // second, skips the row, and goes on to fetch another one.
                    if (!string.IsNullOrEmpty(ProcessID))
                    {
                        Thread.Sleep(500);
                    }
                    else
                    {
                        // Both values are filled by doDownloadProcess and used only in the inner
                        // finally, which adds the bytes to the completed-size statistics.
                        long downloadedFileSize = 0;
                        bool bIncludeInFileStats = false;
                        try
                        {

                            lLocalItemID = Convert.ToInt64(objServerItemDetail["LocalItemID"]);
                            long fileSize = Convert.ToInt64(objServerItemDetail["FileSize"]);
                            Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Initiate download process started for Server FileID:{0}", lServerFileID));
                            // The locked-file check applies only to rows already mapped to a local
                            // item. New files have a LocalItemID of 0.
                            if (lLocalItemID > 0)
                            {
                                #region Check in local already parent folder deleted
                                strLocalItemPath = DbHandler.Instance.GetLocalItemFullPath(Utils.FileSystemObjectType.File, lLocalItemID);
                                // A locked local file takes the row out of the queue with an
                                // automatic reprocess exception, and the status is reset to
                                // UnProcessed first. The return ends the whole worker, and both
                                // finally blocks still run.
                                if (!string.IsNullOrEmpty(strLocalItemPath) && Utils.IsFileLocked(UtilsBase.msApplicationRootPath + strLocalItemPath))
                                {
                                    if (Convert.ToInt16(objServerItemDetail["Status"]) != Convert.ToInt16(CloudSyncBase.UtilsBase.FileActionStatus.UnProcessed))
                                    {
                                        DbHandler.Instance.UpdateEventQueueStatus(lServerFileID, Convert.ToInt16(CloudSyncBase.UtilsBase.FileActionStatus.UnProcessed), Utils.FileAction.Download);
                                    }
                                    DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFile, lServerFileID, string.Format(Utils.Instance.ShowError("es018", true), Convert.ToString(objServerItemDetail["FileName"])), Utils.ReprocessOption.Auto, true);
                                    DbHandler.Instance.DeleteEventQueueItems(lServerFileID, Utils.FileAction.Download, strLocalItemPath, fileSize);
                                    return;
                                }
                                #endregion
                            }
                            #region Find Record Matching in download queue
                            // A row missing from the queue detail lookup is not downloaded this
                            // time. Either its attempt count is raised, or it is checked for a
                            // missing parent folder.
                            DataTable dtDownloadQueueItemDetail = DbHandler.Instance.GetDownloadQueueItemDetail(lServerFileID);
                            if (dtDownloadQueueItemDetail.Rows.Count == 0)
                            {
                                long priority = CloudSyncBase.DbHandlerBase.EvalLong(objServerItemDetail["Priority"]);
                                long attemptCount = CloudSyncBase.DbHandlerBase.EvalLong(objServerItemDetail["AttemptCount"]);
                                // The parent check runs only when no sync is running and the
                                // attempt count is at least 10. For example, an attempt count of 9
                                // just calls UpdateDownloadAttempt, while 10 while idle checks the
                                // parent folder.
                                if (!DoSync.mbIsSyncing && attemptCount >= 10)
                                {
                                    #region parent folder removed
                                    long parentItemId = CloudSyncBase.DbHandlerBase.EvalLong(objServerItemDetail["ParentItemID"]);
                                    string sLocalParentPath = this.getLocalItemPath(parentItemId);
                                    // Only a parent that cannot be resolved or does not exist on
                                    // disk turns the row into an exception and removes it. An
                                    // existing parent leaves the row unchanged.
                                    if (string.IsNullOrEmpty(sLocalParentPath) || !Directory.Exists(sLocalParentPath))
                                    {
                                        Logger.Log(LoggingLevel.Verbose, string.Format("Download item moving into exception serverItemID:{0}, sLocalParentPath:{1} lParentItemID:{2}", lServerFileID, sLocalParentPath, parentItemId), string.Empty);
                                        DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFile, lServerFileID, string.Format(Utils.Instance.ShowError("es022", true), Convert.ToString(objServerItemDetail["FileName"])), Utils.ReprocessOption.Yes, true);
                                        DbHandler.Instance.DeleteEventQueueItems(lServerFileID, Utils.FileAction.Download, strLocalItemPath, fileSize);
                                    }

                                    #endregion
                                }
                                else
                                {
                                    DbHandler.Instance.UpdateDownloadAttempt(lServerFileID, priority);
                                }
                            }
                            else
                            {
                                // Only the first matching queue row is used.
                                DataRow dRowDownloadQueueItemDetail = dtDownloadQueueItemDetail.Rows[0];
                                Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Download, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, string.Empty);
                                StatusCode = 0;
                                // doDownloadProcess reports its error text through ProcessID. The
                                // bool it returns is not what decides the outcome here; ProcessID
                                // and StatusCode are.
                                bool bIsSucess = this.doDownloadProcess(dRowDownloadQueueItemDetail, lServerFileID, ref StatusCode, ref ProcessID, ref bIncludeInFileStats, ref downloadedFileSize);
                                if (!string.IsNullOrEmpty(ProcessID))
                                {
                                    Logger.Log(LoggingLevel.Verbose, string.Format("11 Keeping Download item in Queue serverItemID:{0}, sLocalParentPath:{1}, iStatusCode:{2}, vError:{3} ", lServerFileID, strLocalItemPath, StatusCode, ProcessID), string.Empty);
                                    // Status 3 together with an error ends the worker without
                                    // touching the queue, so the row stays as it is and is fetched
                                    // again on a later pass.
                                    if (StatusCode == 3)
                                    {
                                        return;     //returns from file loop without updating queue
                                    }

                                    // Errors with these prefixes keep the row and move it to the
                                    // end of the queue, so it is retried after the rest.
                                    if (ProcessID.StartsWith("e1370") || (ProcessID.StartsWith("e1359")))
                                    {
                                        bStillInQueue = true;

                                        #region move file at the end of queue
                                        DbHandler.Instance.UpdateDownloadEventQueuePriority(lServerFileID);
                                        #endregion
                                    }
                                    else if (ProcessID.StartsWith("e1364"))
                                    {
                                        // This prefix removes the row without logging a file
                                        // exception. ValidateDownload and BeginDownloadProcess set
                                        // it when the parent folder is missing.
                                        DbHandler.Instance.DeleteEventQueueItems(lServerFileID, Utils.FileAction.Download, strLocalItemPath, fileSize);
                                    }
                                    else if (!ProcessID.StartsWith("e1368") && !ProcessID.StartsWith("e1363") && !ProcessID.StartsWith("e1367"))
                                    {
                                        DbHandler.Instance.LogException(Utils.ExceptionTypes.CloudToLocalFile, lServerFileID, ProcessID, Utils.ReprocessOption.Yes, true);
                                    }
                                }
                                else if (StatusCode == 5 ||
                                    StatusCode == 6 ||
                                    StatusCode == 7 ||
                                    StatusCode == 3)   //In Progress
                                {
                                    // Status 3, 5, 6 or 7 without an error keeps the row: 5 is a
                                    // partial pass, 6 and 7 a backend job. The bytes read still
                                    // count toward the completed-size statistics.
                                    bStillInQueue = true;
                                    bIncludeInFileStats = true;
                                }
                                else
                                {
                                    // A clean finish clears any earlier download exception
                                    // recorded for this file.
                                    DbHandler.Instance.DeleteFileException(Utils.ExceptionTypes.CloudToLocalFile, lServerFileID, strLocalItemPath);
                                }
                                if (!bStillInQueue)
                                {
                                    // Every outcome that did not mark the row as kept deletes it,
                                    // and that includes errors that were just logged as
                                    // exceptions.
                                    DbHandler.Instance.DeleteEventQueueItems(lServerFileID, Utils.FileAction.Download, strLocalItemPath, fileSize);
                                }
                                else
                                {
                                    Logger.Log(LoggingLevel.Verbose, string.Format("Keeping Download item in Queue serverItemID:{0}, sLocalParentPath:{1}, iStatusCode:{2}, vError:{3} ", lServerFileID, strLocalItemPath, StatusCode, ProcessID), string.Empty);
                                }
                            }
                            #endregion
                        }
                        catch (ThreadAbortException)
                        {
                        }
                        catch (Exception exp)
                        {
                            Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                        }
                        finally
                        {
                            // Only outcomes that set the flag add bytes. SaveFile reports the
                            // bytes of this pass only, not the size of the whole file.
                            if (bIncludeInFileStats)
                            {
                                Utils.CalcFileSizeCompleted(Utils.FileAction.Download, downloadedFileSize);
                            }
                            // The reservation is dropped after each row, whether it succeeded or
                            // failed, so the same id can be picked up again later.
                            this.RemoveProcessIdFromMemory(lServerFileID);
                            bStillInQueue = false;
                        }
                    }
                    // A pause stops the worker only between rows, never in the middle of one.
                    if (Utils.Instance.SyncPaused)
                    {
                        return;
                    }
                    // Cleared before the next reservation, so that a failure from
                    // AddProcessIDInMemory shows up on the next iteration.
                    ProcessID = string.Empty;
                    lock (objDownloadLock)
                    {
                        // Fetch and reservation happen under the shared lock, so two workers never
                        // interleave between getting a row and adding its id.
                        dt = DbHandler.Instance.GetNextDownloadQueueItems(1, bProcessASC);
                        if (dt.Rows.Count > 0)      //memory leak issue - if it is blank then it creates issue
                        {
                            objServerItemDetail = dt.Rows[0];
                            // The same variables are reused for the new row, and the DataRow now
                            // comes from this fetch instead of the one passed in.
                            lServerFileID = Convert.ToInt64(objServerItemDetail["ServerFileID"]);
                            AddProcessIDInMemory(lServerFileID, ref ProcessID);
                        }
                        else
                        {
                            // Nothing is held now, so the finally below releases no id.
                            lServerFileID = 0;
                        }
                    }
                } while (dt.Rows.Count > 0);
            }
            catch (ThreadAbortException)
            {
                // The runtime raises ThreadAbortException again at the end of every catch block.
                // The empty abort handlers in the methods called from here therefore pass an abort
                // up to this point, where it is logged with the file name.
                CloudSyncBase.Logger.Log(LoggingLevel.Warning, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00120, Convert.ToString(objServerItemDetail["FileName"])));
            }
            catch (Exception exp)
            {
                CloudSyncBase.Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }
            finally
            {
                // Runs on every exit path: normal end, early return, abort or error.
                Utils.UpdateQueueCount(true);
                // A non-empty ProcessID means this thread never held the current id, so it must
                // leave the entry in place for whichever holder has it.
                if (string.IsNullOrEmpty(ProcessID))
                {
                    this.RemoveProcessIdFromMemory(lServerFileID);
                }
                // The entry is matched by the managed thread id passed in at start. After
                // PauseDownload has cleared the pool, there is no entry left to match.
                Utils.Instance.RemoveAppPoolThread(DownloadThreadPool, iArgs, Utils.FileAction.Download);
                // Every worker that ends reports Synced, even when other workers are still
                // running.
                Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Download, Utils.SyncStatus.Synced, Utils.FileSystemObjectType.File, string.Empty);
            }
        }

        /// <summary>
        /// Returns local file path to which server file item to be downloaded. Returns empty string in case of any issue.
        /// </summary>
        /// <param name="lParentFolderID"></param>
        /// <returns></returns>
        private string getLocalItemPath(long lParentFolderID)
        {
            // Any failure, or an unknown folder, gives an empty string. The caller treats that the
            // same as a missing parent.
            long lParentServerItemID = 0;
            string sServerPath = string.Empty;
            string strLocalPath = string.Empty;
            try
            {
                // The folder's server path comes back through the ref argument, and an empty path
                // ends the lookup at once.
                DbHandler.Instance.GetServerFolderItemDetails(lParentFolderID, ref lParentServerItemID, ref sServerPath);
                if (string.IsNullOrEmpty(sServerPath))
                {
                    return string.Empty;
                }
                // Only sync folders whose server path is a prefix of this path qualify. Sorting
                // them in descending order puts the longest prefix first; for example,
                // "/Docs/Work" wins over "/Docs" for "/Docs/Work/a".
                SyncFolder syncFolder = Utils.Instance.UserSyncFolderList.PathList.Cast<SyncFolder>()
                            .Where(folder =>
                                    sServerPath.StartsWith(folder.ServerPath, StringComparison.OrdinalIgnoreCase)
                            )
                            .OrderByDescending(folder => folder.ServerPath)
                            .FirstOrDefault<SyncFolder>();
                if (syncFolder == null)
                {
                    return string.Empty;
                }
                // The local path is first built from the folder's LocalPath and LocalPhysicalPath
                // plus a trailing backslash. A non-empty result from GetLocalMappedFullPath then
                // replaces it.
                strLocalPath = Utils.GetLocalPhysicalPath(sServerPath, syncFolder.ServerPath, syncFolder.LocalPath + syncFolder.LocalPhysicalPath + "\\");
                var path = CloudToLocalSync.GetLocalMappedFullPath(sServerPath, sServerPath, syncFolder);
                if (!String.IsNullOrEmpty(path))
                {
                    strLocalPath = path;
                }
            }
            catch (Exception exp)
            {
                // After an exception, whatever path was built before the failure is returned.
                CloudSyncBase.Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }
            return strLocalPath;
        }

        /// <summary>
        /// Download the file into temp folder
        /// </summary>
        /// <param name="dRow"></param>
        /// <returns></returns>
        private bool doDownloadProcess(DataRow dRow, long lServerFileID, ref int StatusCode, ref string vError, ref bool bIncludeInFileStats, ref long lDownloadedFileSize)
        {
            // Stays 0 unless the server or ValidateDownload reports a process id. Only status 6 or
            // 7 stores it in the queue.
            long lProcessID = 0;
            DownloadServerResult objServerFileDetail = null;
            try
            {
                // The row is reset to UnProcessed before any server call, so an interrupted
                // attempt does not leave another status behind.
                if (Convert.ToInt16(dRow["Status"]) != Convert.ToInt16(CloudSyncBase.UtilsBase.FileActionStatus.UnProcessed))
                {
                    DbHandler.Instance.UpdateEventQueueStatus(lServerFileID, Convert.ToInt16(CloudSyncBase.UtilsBase.FileActionStatus.UnProcessed), Utils.FileAction.Download);
                }
                Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Download process started for Server FileID:{0}", lServerFileID));
                DownloadServerRequest objDownloadServerRequest = new DownloadServerRequest();
                objServerFileDetail = new DownloadServerResult();
                objDownloadServerRequest.ServerFileID = lServerFileID;
                Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Going to get server file item details:{0}", lServerFileID));
                // Get the file download key from API
                objDownloadServerRequest.IPAddress = CloudSync.Helpers.Download.msIPAddress;
                // The first server call returns the file path, checksum, length, dates, status
                // code, error text and process id that the later steps use.
                objServerFileDetail = CloudAccess.GetServerFileItemDetails(objDownloadServerRequest);
                vError = objServerFileDetail.ErrorMessage;
                StatusCode = objServerFileDetail.StatusCode;
                lProcessID = objServerFileDetail.ProcessID;
                CloudSyncBase.Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Received server file item details for server item {0}, vError {1}, StatusCode {2}, Name:{3}", lServerFileID, vError, StatusCode, objServerFileDetail.FilePath));
                // GetDownloadStatus can raise the status to 3 for connectivity errors and can
                // replace vError with display text. Its bool result is not used here.
                this.GetDownloadStatus(ref StatusCode, ref vError);

                Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Download status collected for ServerFileID:{0}, Download StatusCode:{1}, serverFilePath:{2}", lServerFileID, StatusCode, objServerFileDetail.FilePath));
                string sLocalFullPath = string.Empty;
                // Each step runs only while the status is 0 and there is no error. For example, if
                // ValidateDownload returns 1 because the local file already matches,
                // BeginDownloadProcess and the post-process call are skipped.
                if (StatusCode == 0 && string.IsNullOrEmpty(vError))
                {
                    DownloadServerResult objDownloadPreInit = this.ValidateDownload(objServerFileDetail, lServerFileID, dRow, ref StatusCode, ref sLocalFullPath, ref vError);
                    StatusCode = objDownloadPreInit.StatusCode;
                    // An error that ValidateDownload wrote through the ref argument, such as the
                    // e1364 parent-folder error, takes priority over the result's own message.
                    vError = string.IsNullOrEmpty(vError) ? objDownloadPreInit.ErrorMessage : vError;
                    lProcessID = objDownloadPreInit.ProcessID;
                    Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Received response from SyncAPI server Serverfileid {0}, StatusCode{1}, vError {2}", lServerFileID, StatusCode, vError));
                    this.GetDownloadStatus(ref StatusCode, ref vError);
                    // Status 1 from ValidateDownload skips the transfer and falls through to the
                    // checksum update further down.
                    if (StatusCode == 0 && string.IsNullOrEmpty(vError))
                    {
                        bool isCompressionRequire = false;
                        this.BeginDownloadProcess(objDownloadPreInit, lServerFileID, ref sLocalFullPath, dRow, objServerFileDetail, ref StatusCode,
                                        ref isCompressionRequire, ref lProcessID, ref vError, ref bIncludeInFileStats, ref lDownloadedFileSize);
                        this.GetDownloadStatus(ref StatusCode, ref vError);
                        // The post-process call is made only after a complete download. A partial
                        // pass (status 5), a conflict (status 1) or an error skips it.
                        if (StatusCode == 0 && string.IsNullOrEmpty(vError))
                        {
                            SyncPreInitDownloadParameter obj = new SyncPreInitDownloadParameter();
                            obj.FileGUID = objDownloadPreInit.FileGuid;
                            obj.FilePath = objServerFileDetail.FilePath;
                            obj.FileCompressionMode = isCompressionRequire;
                            obj.DeviceID = Utils.msDeviceID;
                            obj.MachineName = Environment.MachineName + "-" + Environment.UserDomainName + @"\" + Environment.UserName;
                            obj.FileSize = objServerFileDetail.FileLength;

                            var result = CloudAccess.SyncDownloadPostProcess(obj);
                            vError = result.ErrorMessage;
                            StatusCode = result.StatusCode;
                            this.GetDownloadStatus(ref StatusCode, ref vError);
                        }
                    }
                }
                // Status 6 or 7 means the server queued a backend job. The row's process id and
                // status are saved, backend processing is evaluated, and the call returns true.
                if (StatusCode == 6 ||
                    StatusCode == 7)   //In Progress
                {
                    DbHandler.Instance.UpdateEventQueueReprocessStatus(Utils.FileAction.Download, lServerFileID, -1, StatusCode, lProcessID, "", 0);
                    Logger.Log(LoggingLevel.Information, System.Reflection.MethodBase.GetCurrentMethod().Name, "Backend download process job submitted for ServerFileID:" + lServerFileID + ", Status code- " + StatusCode);
                    Utils.EvalBackendDownloadProcess();
                    return true;
                }
                else if (!string.IsNullOrEmpty(vError))
                {
                    return false;
                }
                else if (StatusCode == 0 || StatusCode == 1)
                {
                    // Status 0 or 1 records the server checksum, length and local file name
                    // against the server item.
                    DbHandler.Instance.UpdateServerFileItemChecksum(lServerFileID, objServerFileDetail.FileCheckSum, objServerFileDetail.FileLength, UtilsBase.GetItemName(sLocalFullPath));
                }
            }
            catch (ThreadAbortException)
            {
                // log exception method is not called as this was designed logically.
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                // The exception message becomes the error text, which the caller then handles like
                // any other error.
                vError = exp.Message;
            }
            return true;
        }

        /// <summary>
        /// Checks the local copy of the server file and, when a download is needed, gets the download details from the SyncAPI server.
        /// </summary>
        /// <param name="objServerFileDetail"></param>
        /// <param name="lServerFileID"></param>
        /// <param name="dRow"></param>
        /// <param name="iStatusCode"></param>
        /// <param name="sLocalFullPath"></param>
        /// <param name="vError"></param>
        /// <returns></returns>
        private DownloadServerResult ValidateDownload(DownloadServerResult objServerFileDetail, long lServerFileID, DataRow dRow, ref int iStatusCode,
        ref string sLocalFullPath, ref string vError)
        {
            string sChecksum = string.Empty;
            string sServerFilePath = string.Empty;
            long lfileSize = 0;
            DateTime dtFileModifiedDate = new DateTime();
            DateTime dtFileCreationDate = new DateTime();
            string iLocalCheckSum = "";
            DownloadServerResult objFileDetail = null;

            try
            {
                Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Start process in ValidateDownload method. Serverfileid {0}", lServerFileID));
                objFileDetail = new DownloadServerResult();
                long lFileSize = 0;


                // An empty download key starts a new transfer with SyncDownloadPreInit. A stored
                // key first tries SyncDownloadResume.
                string sDownloadKey = Convert.ToString(dRow["DownloadKey"]);
                sChecksum = objServerFileDetail.FileCheckSum;
                sServerFilePath = objServerFileDetail.FilePath;
                lfileSize = objServerFileDetail.FileLength;
                dtFileModifiedDate = objServerFileDetail.FileModifiedDate;
                dtFileCreationDate = objServerFileDetail.FileCreatedDate;

                #region get local path
                long lLocalItemID = Convert.ToInt64(dRow["LocalItemID"]);
                // The last argument is only the file name part of the server path.
                sLocalFullPath = GetLocalPhysicalPath(lLocalItemID, sServerFilePath, System.IO.Path.GetFileName(sServerFilePath));
                // object doesn't exists in local for server path, create it.
                if (string.IsNullOrEmpty(sLocalFullPath) || !Directory.Exists(Path.GetDirectoryName(sLocalFullPath)))
                {
                    // The returned result carries no status of its own here. doDownloadProcess
                    // keeps this text because vError is already set.
                    vError = "e1364:Parent folder of this file is no longer exists, it may have been deleted.";
                    Logger.Log(LoggingLevel.Warning, System.Reflection.MethodBase.GetCurrentMethod().Name, vError + sLocalFullPath);
                    return objFileDetail;
                }
                #endregion

                #region Find file and checksum in local
                FileInfo fi = null;
                DbHandler.FileItemDetail local = null;
                // A file on disk that has no local item id yet is looked up by its path, so its
                // stored checksum can be compared.
                if (lLocalItemID == 0 && File.Exists(sLocalFullPath))
                {
                    lLocalItemID = DbHandler.Instance.GetLocalItemIdForFile(sLocalFullPath);
                }
                // With no local record, the size stays 0 and the checksum empty, so the comparison
                // below only matches a server file with the same values.
                local = DbHandler.Instance.GetLocalFileItemDetails(lLocalItemID);
                // file exists in local.
                if (local != null)
                {
                    iLocalCheckSum = local.CheckSum;
                    lFileSize = local.Size;
                }
                // Same size and checksum as the server means no transfer is needed, provided the
                // file still exists on disk. Then only the timestamps and the server-to-local
                // mapping are updated.
                if (lFileSize == lfileSize && iLocalCheckSum == sChecksum)
                {
                    fi = CloudSyncBase.UtilsBase.GetFileInfo(sLocalFullPath);
                    if (fi.Exists)
                    {
                        Utils.RemoveReadOnlyFileAttribute(sLocalFullPath);
                        fi.LastWriteTimeUtc = dtFileModifiedDate;
                        fi.CreationTimeUtc = dtFileCreationDate;
                        DbHandler.Instance.UpdateServerFileItemLocalMapping(lServerFileID, lLocalItemID, null);
                        // Status 1 tells doDownloadProcess to skip the transfer and only record
                        // the checksum.
                        objFileDetail.StatusCode = 1;
                        Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Local file is same as server file then no need to download for Serverfileid {0}, sLocalFullPath{1}", lServerFileID, sLocalFullPath));
                        return objFileDetail;
                    }
                    //file not found in local
                }

                #endregion

                #region handle moved and downloaded file
                //if not available in local then check in downloaded content and move that content
                long lLocalItemIdMatch = DbHandler.Instance.GetCheckSumMatch(sChecksum, lfileSize, Utils.FileAction.Download, 0);
                if (lLocalItemIdMatch > 0)        //check the entry
                {
                    string lLocalMatched = GetLocalPhysicalPath(lLocalItemIdMatch, sServerFilePath, System.IO.Path.GetFileName(sServerFilePath));
                    // Status 1 is set before the copy. A same-path match or a successful copy
                    // returns 1, while a missing matched file falls through to the server request.
                    objFileDetail.StatusCode = 1;
                    try
                    {
                        // The match is the target itself, so nothing needs to be copied.
                        if (lLocalMatched.Equals(sLocalFullPath, StringComparison.OrdinalIgnoreCase))
                        {
                            Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Tries to download same file from same folder for Serverfileid {0}, sLocalFullPath{1}", lServerFileID, sLocalFullPath));
                            return objFileDetail;
                        }
                        if (File.Exists(lLocalMatched))
                        {
                            // Overwrites any file already at the target path.
                            File.Copy(lLocalMatched, sLocalFullPath, true);

                            fi = CloudSyncBase.UtilsBase.GetFileInfo(sLocalFullPath);
                            // Refresh makes Exists and the other properties reflect the file just
                            // copied.
                            fi.Refresh();
                            if (fi.Exists)
                            {
                                Utils.RemoveReadOnlyFileAttribute(sLocalFullPath);
                                fi.LastWriteTimeUtc = dtFileModifiedDate;
                                fi.CreationTimeUtc = dtFileCreationDate;
                                // The new copy is recorded under its parent folder's local item
                                // id, using the server checksum.
                                DbHandler.Instance.UpsertLocalFileItemDetailsDownload(lServerFileID, DbHandler.Instance.GetLocalItemIdForFolder(fi.Directory.FullName), fi, sChecksum);
                            }
                            Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, "Created path after download:" + sLocalFullPath + ", currentServerFilePath:" + DbHandler.Instance.GetServerFileName(lServerFileID));
                            Logger.Log(LoggingLevel.Information, System.Reflection.MethodBase.GetCurrentMethod().Name, "Downloaded " + UtilsBase.GetItemName(sLocalFullPath) + "; Size = " + lfileSize);
                            return objFileDetail;
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        // log exception method is not called as this was designed logically.
                    }
                    catch (Exception exp)
                    {
                        // A full disk sets the es011 error with the root of the application drive,
                        // shows a balloon and pauses sync. The status stays 1, and the error text
                        // makes the caller fail the row.
                        if (exp.Message.Contains("There is not enough space on the disk"))
                        {
                            string sDriveLocation = System.IO.Path.GetPathRoot(UtilsBase.msApplicationRootPath);
                            vError = string.Format(Utils.Instance.ShowError("es011", true), sDriveLocation);
                            Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Exception while found local file for Serverfileid {0}, sLocalFullPath{1}", lServerFileID, sLocalFullPath));
                            NotifyIcon.Instance.ShowBalloonTip(string.Format(Utils.Instance.ShowError("es012", true), sDriveLocation), NotifyIcon.BalloonIcon.Error, null, true, System.Reflection.MethodBase.GetCurrentMethod().Name);
                            Utils.SetSyncPauseUI();
                            return objFileDetail;
                        }
                        else
                        {
                            Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                            // Any other copy failure resets the status to 0 and goes on to a real
                            // download from the server.
                            objFileDetail.StatusCode = 0;
                        }
                    }
                }
                #endregion

                #region Actual file download - get file detail from syncapi server
                DownloadServerRequest downloadServerRequest = new DownloadServerRequest();
                // The result is replaced with a fresh one, so nothing from the local match carries
                // over into the server response.
                objFileDetail = new DownloadServerResult();
                downloadServerRequest.FilePath = sServerFilePath;
                downloadServerRequest.FileGuid = sDownloadKey;
                // Get the file download key from API
                downloadServerRequest.IPAddress = CloudSync.Helpers.Download.msIPAddress;
                if (string.IsNullOrEmpty(sDownloadKey))
                {
                    Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Going to API server for SyncDownloadPreInit. Serverfileid {0}, sServerFilePath{1}", lServerFileID, sServerFilePath));
                    objFileDetail = CloudAccess.SyncDownloadPreInit(downloadServerRequest);
                    // Only this exact message leads to a single retry of the same call, after the
                    // message is cleared.
                    if (!string.IsNullOrEmpty(objFileDetail.ErrorMessage) && objFileDetail.ErrorMessage.Equals(CloudSyncBase.DefineString.m00134))
                    {
                        objFileDetail.ErrorMessage = string.Empty;
                        Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("net.TCP is failed to connect, so going to API server for SyncDownloadPreInit using HTTP protocol. Serverfileid {0}, sServerFilePath{1}", lServerFileID, sServerFilePath));
                        objFileDetail = CloudAccess.SyncDownloadPreInit(downloadServerRequest);
                    }
                }
                else
                {
                    Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Going to API server for SyncDownloadResume. Serverfileid {0}, sServerFilePath{1}, GUID {2}", lServerFileID, sServerFilePath, sDownloadKey));
                    objFileDetail = CloudAccess.SyncDownloadResume(downloadServerRequest);
                    // A resume that fails with any error starts over with SyncDownloadPreInit,
                    // using the same one-time retry on that exact message.
                    if (objFileDetail != null && !string.IsNullOrEmpty(objFileDetail.ErrorMessage)) //invalid download key, still in queue -> need to retry, will send other information to do process as buffer only.
                    {
                        objFileDetail = new DownloadServerResult();
                        objFileDetail = CloudAccess.SyncDownloadPreInit(downloadServerRequest);
                        if (!string.IsNullOrEmpty(objFileDetail.ErrorMessage) && objFileDetail.ErrorMessage.Equals(CloudSyncBase.DefineString.m00134))
                        {
                            objFileDetail.ErrorMessage = string.Empty;
                            Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("net.TCP is failed to connect while resume downloading, so going to API server for SyncDownloadPreInit using HTTP protocol. Serverfileid {0}, sServerFilePath{1}", lServerFileID, sServerFilePath));
                            objFileDetail = CloudAccess.SyncDownloadPreInit(downloadServerRequest);

                        }
                    }

                }
                #endregion
            }
            catch (ThreadAbortException)
            {
                // log exception method is not called as this was designed logically.
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                // The exception message is returned through vError, together with whatever result
                // object exists so far.
                vError = exp.Message;
            }
            return objFileDetail;
        }

        /// <summary>
        /// Download the file from server
        /// </summary>
        /// <param name="objDownloadPreInit"></param>
        /// <param name="lServerFileID"></param>
        /// <param name="sLocalFullPath"></param>
        /// <param name="dRowLocal"></param>
        /// <param name="objServerFileDetail"></param>
        /// <param name="StatusCode"></param>
        /// <param name="isCompressionRequire"></param>
        /// <param name="lProcessID"></param>
        /// <param name="vError"></param>
        private void BeginDownloadProcess(DownloadServerResult objDownloadPreInit, long lServerFileID, ref string sLocalFullPath, DataRow dRowLocal, DownloadServerResult objServerFileDetail,
        ref int StatusCode, ref bool isCompressionRequire, ref long lProcessID, ref string vError, ref bool bIncludeInFileStats, ref long lDownloadedFileSize)
        {
            string dServerFilePath = string.Empty;
            Stream sourceStream = null;
            string sTempPath = string.Empty;
            bool bWcfProxyOpened = false;
            FileServiceClient objDownloadcloudClient = null;
            try
            {
                Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Start Begin download process. Serverfileid {0}, File path {1}", lServerFileID, objServerFileDetail.FilePath));
                string sCheckSum = objServerFileDetail.FileCheckSum;
                // The server key from pre-init identifies the file on the server. The local key
                // from the queue row names the temp file on disk.
                long lLocalItemID = Convert.ToInt64(dRowLocal["LocalItemID"]);
                string sLocalDownloadKey = Convert.ToString(dRowLocal["LocalDownloadKey"]);
                long lFileSize = Convert.ToInt64(dRowLocal["FileSize"]);
                string sDownloadKey = objDownloadPreInit.FileGuid;
                // Check compress file if greater than 1 MB in case of new file
                isCompressionRequire = lFileSize > 0 ? objDownloadPreInit.FileCompressible : false;
                long lStartPosition = 0;
                // Temp files live in a fixed folder under the user's local application data. The
                // folder is created on first use.
                string tempStoragePath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\" + DefineString.AppName + DefineString.TempFilePath;
                if (!Directory.Exists(tempStoragePath))
                {
                    Directory.CreateDirectory(tempStoragePath);
                }
                bool bIsNewKey = true;
                string sExtn = isCompressionRequire ? ".gz" : string.Empty;
                // A stored local key means an earlier pass may have left a partial temp file to
                // resume.
                if (sLocalDownloadKey != string.Empty)
                {
                    FileInfo fiTempFile = CloudSyncBase.UtilsBase.GetFileInfo(tempStoragePath + sLocalDownloadKey);
                    if (fiTempFile.Exists)
                    {
                        // An uncompressed partial file already exists, so the transfer resumes
                        // without compression.
                        isCompressionRequire = false;
                    }
                    else
                    {
                        // Otherwise it looks for the compressed partial file, the key plus ".gz",
                        // when compression was requested.
                        fiTempFile = CloudSyncBase.UtilsBase.GetFileInfo(tempStoragePath + sLocalDownloadKey + sExtn);
                    }
                    if (fiTempFile.Exists)
                    {
                        sTempPath = tempStoragePath + sLocalDownloadKey;
                        // The request resumes at the partial file's length. For example, a
                        // 10,485,760-byte temp file makes StartPosition 10,485,760. sTempPath
                        // never includes the extension.
                        lStartPosition = fiTempFile.Length;
                        bIsNewKey = false;
                    }
                }
                string sNewKey = Guid.NewGuid().ToString();
                if (bIsNewKey)
                {
                    sTempPath = tempStoragePath + sNewKey;
                    // A fresh GUID names the temp file. Storing it with the server key in the
                    // queue lets a later pass find the partial file and resume it.
                    DbHandler.Instance.UpdateDownloadEventQueue(lServerFileID, sDownloadKey, sNewKey);
                }
                string sFileName = System.IO.Path.GetFileName(sLocalFullPath);
                DownloadRequest objDownloadRequest = new DownloadRequest();
                objDownloadRequest.ClientID = Convert.ToInt16(Utils.msClientID);
                objDownloadRequest.AppUserName = Utils.msUserName;
                objDownloadRequest.FileGuid = sDownloadKey;
                objDownloadRequest.StartPosition = lStartPosition;
                objDownloadRequest.CompressionRequire = isCompressionRequire;
                objDownloadRequest.FileName = sFileName;
                objDownloadRequest.FileSize = lFileSize;
                Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Going to WCF service for Downloading the file stream for Serverfileid {0}, filename {1}", lServerFileID, sFileName));
                if (lStartPosition == 0)
                {
                    Logger.Log(LoggingLevel.Information, System.Reflection.MethodBase.GetCurrentMethod().Name, "Start downloading " + sFileName + "; Size = " + lFileSize + (isCompressionRequire ? " (Compression)" : ""));
                }
                else
                {
                    Logger.Log(LoggingLevel.Information, System.Reflection.MethodBase.GetCurrentMethod().Name, "Downloading " + sFileName + "; start from length - " + lStartPosition + "; Size = " + lFileSize + (isCompressionRequire ? " (Compression)" : ""));
                }
                // The service client comes back through the ref argument even on failure, so the
                // paths below can close it.
                DownloadResult objDownloadResult = CloudAccess.SyncDownloadFile(objDownloadRequest, lFileSize, ref objDownloadcloudClient);
                CloudSyncBase.Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Received response from WCF service for downloading file Serverfileid {0}, filename {1}, objDownloadResult.ErrorMessage:{2}, StatusCode:{3}", lServerFileID, sFileName, objDownloadResult.ErrorMessage, StatusCode));
                if (!string.IsNullOrEmpty(objDownloadResult.ErrorMessage))
                {
                    vError = objDownloadResult.ErrorMessage;
                    // When the client is closed here, the flag is set so the finally does not
                    // close it a second time.
                    if (objDownloadcloudClient.State == System.ServiceModel.CommunicationState.Opened)
                    {
                        objDownloadcloudClient.Close();
                        bWcfProxyOpened = true;
                    }
                    return;
                }
                else if (objDownloadResult.FileByteStream == null)
                {
                    if (objDownloadcloudClient.State == System.ServiceModel.CommunicationState.Opened)
                    {
                        objDownloadcloudClient.Close();
                        bWcfProxyOpened = true;
                    }
                    return;
                }

                // The server's answer decides whether the bytes are compressed, and the temp
                // file's extension follows that answer.
                isCompressionRequire = objDownloadResult.CompressionRequire;
                sourceStream = objDownloadResult.FileByteStream;
                sExtn = isCompressionRequire ? ".gz" : string.Empty;
                CloudSyncBase.Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Start saving the file at local machine {0}, filename {1}, temp path {2}", lServerFileID, sFileName, sTempPath + sExtn));
                // Only the drive root is passed on, for the disk-full message SaveFile may show.
                string sDirLetter = Path.GetPathRoot(sTempPath);
                // SaveFile appends, so a resumed transfer adds to the existing partial file. It
                // sets status 5 when it stops at the per-pass byte limit.
                SaveFile(sourceStream, sTempPath + sExtn, ref StatusCode, ref sDirLetter, ref vError, ref lDownloadedFileSize);
                if (objDownloadcloudClient.State == System.ServiceModel.CommunicationState.Opened)
                {
                    objDownloadcloudClient.Close();
                    bWcfProxyOpened = true;
                }
                CloudSyncBase.Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Completed saving the file at local machine {0}, filename {1}, temp path {2}, vError {3}", lServerFileID, sFileName, sTempPath + sExtn, vError));
                if (!string.IsNullOrEmpty(vError))
                {
                    return;
                }
                // Status 5 means this pass stopped at the limit. The stored start position moves
                // forward by the limit, for example from 2 limits to 3 limits, and the finally
                // keeps the temp file.
                if (StatusCode == 5)
                {
                    DbHandler.Instance.UpdateStartPositionUplDwl(Utils.FileAction.Download, lServerFileID, lStartPosition + Utils.glLargeFileSizeLimit);
                    return;
                }
                else
                {
                    Logger.Log(LoggingLevel.Information, System.Reflection.MethodBase.GetCurrentMethod().Name, "End downloading " + sFileName + ";  Size = " + lFileSize);
                    // The temp.gz file is expanded into the temp path without extension, and the
                    // .gz file is deleted afterwards.
                    if (objDownloadResult.CompressionRequire)
                    {
                        Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, "Start decompression of file " + sFileName + ";  Size = " + lFileSize);
                        DeCompressFile(sTempPath, sFileName, ref StatusCode, ref vError);
                        if (!string.IsNullOrEmpty(vError))
                        {
                            return;
                        }
                        Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, "Completed decompression of file " + sFileName + ";  Size = " + lFileSize);
                    }
                    bool bSavedAsConflictCopy = false;
                    try
                    {
                        string sConflictPath = string.Empty;
                        if (lLocalItemID != 0)
                        {
                            string sCheckedPath = sLocalFullPath;
                            // May return a different path for a conflict, or set status 1 when
                            // nothing should be written. In both cases the temp file is later
                            // deleted by the finally.
                            sLocalFullPath = DbHandler.Instance.CheckLocalFileDateLatest(sLocalFullPath, lLocalItemID, objServerFileDetail.FileLength, sCheckSum, ref StatusCode, objServerFileDetail.ServerDate, objServerFileDetail.FileLastEventDate);
                            if (StatusCode == 1)
                            {
                                return;
                            }
                            if (!string.Equals(sLocalFullPath, sCheckedPath, StringComparison.OrdinalIgnoreCase))
                            {
                                sConflictPath = sLocalFullPath;
                            }
                        }
                        FileInfo fi = CloudSyncBase.UtilsBase.GetFileInfo(sTempPath);
                        // The file after decompression must match the server length exactly.
                        // Otherwise the e1371 error discards it.
                        if (objServerFileDetail.FileLength != fi.Length)
                        {
                            vError = "e1371:Downloaded file size not matched, source file may have been changed.";
                            return;
                        }
                        // The current server name is read again, because the file may have been
                        // renamed or removed while it was downloading.
                        dServerFilePath = DbHandler.Instance.GetServerFileName(lServerFileID);
                        if (string.IsNullOrEmpty(dServerFilePath))
                        {
                            vError = "e1368:File no longer exists, it may have been deleted.";
                            return;
                        }
                        // The path is resolved again with the current name. A parent that has
                        // disappeared since the start sets the same e1364 error.
                        sLocalFullPath = GetLocalPhysicalPath(lLocalItemID, objServerFileDetail.FilePath, dServerFilePath);
                        // object doesn't exists in local for server path, create it.
                        if (string.IsNullOrEmpty(sLocalFullPath) || !Directory.Exists(Path.GetDirectoryName(sLocalFullPath)))
                        {
                            vError = "e1364:Parent folder of this file is no longer exists, it may have been deleted.";
                            Logger.Log(LoggingLevel.Warning, System.Reflection.MethodBase.GetCurrentMethod().Name, vError + sLocalFullPath);
                            return;
                        }
                        // Swaps the original name for the current server name wherever it appears
                        // in the path. For example, "C:\Sync\a.txt" with the name "a.txt" and the
                        // current name "b.txt" becomes "C:\Sync\b.txt".
                        sLocalFullPath = sLocalFullPath.Replace(sFileName, dServerFilePath);
                        if (!string.IsNullOrEmpty(sConflictPath))
                        {
                            sLocalFullPath = sConflictPath;
                        }
                        // A new item whose target path is already taken goes through the same
                        // conflict check, against that file's local id.
                        if (lLocalItemID == 0 && File.Exists(sLocalFullPath))
                        {
                            long localItemId = DbHandler.Instance.GetLocalItemIdForFile(sLocalFullPath);
                            sLocalFullPath = DbHandler.Instance.CheckLocalFileDateLatest(sLocalFullPath, localItemId, objServerFileDetail.FileLength, sCheckSum, ref StatusCode, objServerFileDetail.ServerDate, objServerFileDetail.FileLastEventDate);
                            if (StatusCode == 1)
                            {
                                return;
                            }
                            Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, "Conflict handle and file about to copy with new name " + sFileName + ";  Size = " + lFileSize + "; sLocalFullPath:" + sLocalFullPath);
                        }
                        // A local file with the same path that is waiting to upload is not
                        // overwritten. The download goes to a conflict name and is left out of the
                        // size statistics.
                        if (DbHandler.Instance.IsItemExistinUploadQueue(sLocalFullPath, lLocalItemID))
                        {
                            string sCopiedFile = DbHandler.Instance.GetConflictFileName(sLocalFullPath);
                            File.Copy(sTempPath, sCopiedFile, true);
                            bSavedAsConflictCopy = true;
                            NotifyIcon.Instance.ShowBalloonTip(string.Format(Application.Current.FindResource("ItemConflictMsg").ToString(), UtilsBase.GetItemName(sLocalFullPath), UtilsBase.GetItemName(sCopiedFile)), NotifyIcon.BalloonIcon.Info, null, true, System.Reflection.MethodBase.GetCurrentMethod().Name);
                            Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, "Downloaded file version is saved as " + sCopiedFile + "   because file with same name " + sCopiedFile + " is already exists in upload queue.");
                        }
                        else
                        {
                            bIncludeInFileStats = true;
                            // An existing target has its read-only flag cleared and is overwritten
                            // with a copy. A new target receives the temp file by a move.
                            if (File.Exists(sLocalFullPath))
                            {
                                CloudSync.Helpers.Utils.RemoveReadOnlyFileAttribute(sLocalFullPath);
                                File.Copy(sTempPath, sLocalFullPath, true);
                            }
                            else
                            {
                                File.Move(sTempPath, sLocalFullPath);
                            }
                        }
                    }
                    catch (UnauthorizedAccessException exp)
                    {
                        Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                        // Access-denied errors use the es020 resource text, filled in with the
                        // item name.
                        vError = string.Format(Application.Current.FindResource("es020").ToString(), UtilsBase.GetItemName(sLocalFullPath));
                        return;
                    }
                    catch (Exception exp)
                    {
                        // Any other failure either pauses sync on a full disk or reports the es018
                        // resource text. Both return without touching the local record.
                        if (exp.Message.Contains("There is not enough space on the disk"))
                        {
                            vError = string.Format(Utils.Instance.ShowError("es011", true), sDirLetter);
                            NotifyIcon.Instance.ShowBalloonTip(string.Format(Utils.Instance.ShowError("es012", true), sDirLetter), NotifyIcon.BalloonIcon.Error, null, true, System.Reflection.MethodBase.GetCurrentMethod().Name);
                            Utils.SetSyncPauseUI();
                        }
                        else
                        {
                            Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                            vError = string.Format(Application.Current.FindResource("es018").ToString(), UtilsBase.GetItemName(sLocalFullPath));
                        }
                        return;
                    }
                    try
                    {
                        FileInfo fi = CloudSyncBase.UtilsBase.GetFileInfo(sLocalFullPath);
                        // A conflict copy gets no timestamps and no local record, because the
                        // target path was left untouched.
                        if (!bSavedAsConflictCopy && fi.Exists)
                        {
                            fi.CreationTimeUtc = objServerFileDetail.FileCreatedDate;

                            fi.LastWriteTimeUtc = objServerFileDetail.FileModifiedDate;
                        }
                        if (!bSavedAsConflictCopy)
                        {
                            DbHandler.Instance.UpsertLocalFileItemDetailsDownload(lServerFileID, DbHandler.Instance.GetLocalItemIdForFolder(fi.Directory.FullName), fi, sCheckSum);
                        }
                    }
                    catch (Exception)
                    {
                        // Failures while setting the timestamps or recording the file are logged
                        // at debug level only. The download still counts as done.
                        CloudSyncBase.Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00110, Path.GetFileName(sLocalFullPath)));
                    }
                    // Removes the temp file after a copy. After a move there is nothing left at
                    // that path.
                    Utils.DeleteFile(sTempPath);
                    Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Completed the download file for server file id {0}, filename {1}", lServerFileID, sFileName));
                }
            }
            catch (ThreadAbortException)
            {
                return;     //so do not report to cloud office as error
            }
            catch (TimeoutException)
            {
                // dServerFilePath is still empty if the timeout happens before the current name
                // has been read.
                vError = string.Format(CloudSyncBase.DefineString.m00143, dServerFilePath);
            }
            catch (Exception exp)
            {
                string sReason = string.Empty;
                // IsCommunicationException takes the exception and the reason by ref. A
                // communication failure sets status 3, so the caller keeps the row and the finally
                // keeps the partial temp file.
                if (Utils.IsCommunicationException(ref exp, ref sReason))
                {
                    StatusCode = 3;
                }
                else if (exp is TimeoutException)
                {
                    Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, "Exception:" + sReason);
                }
                else
                {
                    Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                }
                // The error text is whatever reason IsCommunicationException returned, for every
                // branch above.
                vError = sReason;
            }
            finally
            {
                if (sourceStream != null)
                {
                    // Closed here as well as in SaveFile, so the stream is released even when
                    // SaveFile was never reached.
                    sourceStream.Close();
                    sourceStream.Dispose();
                }
                // Skipped when one of the paths above has already closed the client, and for a
                // faulted client.
                if (objDownloadcloudClient != null && !bWcfProxyOpened && objDownloadcloudClient.State != System.ServiceModel.CommunicationState.Faulted)
                {
                    objDownloadcloudClient.Close();
                }
                // Any other status deletes the temp file, so the next attempt after a failure
                // starts again at byte 0.
                if (StatusCode != 5 && StatusCode != 3)          //keep so far downloaded chunks
                {
                    Utils.DeleteFile(sTempPath);
                }
            }
        }

        /// <summary>
        /// Write the input stream into a local file (downloaded file)
        /// </summary>
        /// <param name="sourceStream"></param>
        /// <param name="localFilePath"></param>
        /// <param name="StatusCode"></param>
        private static void SaveFile(Stream sourceStream, string localFilePath, ref int StatusCode, ref string sDriveLocation, ref string vError, ref long lDownloadedFileSize)
        {
            FileStream streamWriter = null;
            try
            {
                // Append mode writes after the existing bytes of a partial file, matching the
                // StartPosition sent to the server.
                streamWriter = new FileStream(localFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                byte[] byteBuffer = new byte[65536];
                int n = 0;
                long lReadCounter = 0;
                // Copies in 64 KiB chunks until the stream ends or the per-pass limit is reached.
                while ((n = sourceStream.Read(byteBuffer, 0, 65536)) > 0)
                {
                    streamWriter.Write(byteBuffer, 0, n);
                    lReadCounter += n;
                    // lReadCounter counts only this pass. For example, with a 1 MiB limit, the
                    // 16th 64 KiB chunk brings the count to 1,048,576 and stops the pass with
                    // status 5. If the stream ends first, the status is left unchanged.
                    if (lReadCounter >= Utils.glLargeFileSizeLimit)
                    {
                        StatusCode = 5;
                        break;
                    }
                }
                // Reports the bytes of this pass, not the file size. It is not set when the copy
                // throws.
                lDownloadedFileSize = lReadCounter;
            }
            catch (ThreadAbortException)
            {
                // log exception method is not called as this was designed logically.
            }
            catch (IOException exp)
            {
                // A full disk sets the es011 error for the given drive, shows a balloon and pauses
                // sync. Other I/O errors pass on their message.
                if (exp.Message.Contains("There is not enough space on the disk"))
                {
                    vError = string.Format(Utils.Instance.ShowError("es011", true), sDriveLocation);
                    NotifyIcon.Instance.ShowBalloonTip(string.Format(Utils.Instance.ShowError("es012", true), sDriveLocation), NotifyIcon.BalloonIcon.Error, null, true, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    Utils.SetSyncPauseUI();
                }
                else
                {
                    Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                    vError = exp.Message;
                }
                // Only the local parameter is replaced. BeginDownloadProcess's finally still
                // closes the real stream it holds.
                sourceStream = Stream.Null;     //do not close it at finally
                return;
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                vError = exp.Message;
                sourceStream = Stream.Null; //do not close it at finally
                return;
            }
            finally
            {
                if (sourceStream != null)
                {
                    sourceStream.Close();
                    sourceStream.Dispose();
                }
                // The writer is closed on every path, so a later pass can open the same temp file
                // again.
                if (streamWriter != null)
                {
                    streamWriter.Close();
                    streamWriter.Dispose();
                }
            }
        }

        /// <summary>
        /// Decompress the downloaded and compressed file
        /// </summary>
        /// <param name="deCompressedFile"></param>
        /// <param name="sFileName"></param>
        private static void DeCompressFile(string deCompressedFile, string sFileName, ref int StatusCode, ref string vError)
        {
            FileStream deCompressedFileStream = null;
            System.IO.Compression.GZipStream decompressionStream = null;
            FileStream sourceStream = null;
            string compressedFile = string.Empty;
            try
            {
                // Reads the compressed file saved next to the target, which is the target path
                // plus ".gz".
                compressedFile = deCompressedFile + ".gz";
                sourceStream = System.IO.File.OpenRead(compressedFile);
                // File.Create truncates any file already at the uncompressed path before
                // decompression starts.
                deCompressedFileStream = System.IO.File.Create(deCompressedFile);
                byte[] buffer = new byte[65536];
                int n = 0;
                decompressionStream = new System.IO.Compression.GZipStream(sourceStream, System.IO.Compression.CompressionMode.Decompress);
                // Decompresses in 64 KiB chunks until the gzip stream reports the end.
                while ((n = decompressionStream.Read(buffer, 0, 65536)) > 0)
                {
                    deCompressedFileStream.Write(buffer, 0, n);
                }
            }
            catch (ThreadAbortException)
            {
                // log exception method is not called as this was designed logically.
            }
            catch (Exception exp)
            {
                if (exp.Message.Contains("There is not enough space on the disk"))
                {
                    // The disk-full message is given the file path here, not a drive root as in
                    // SaveFile.
                    vError = string.Format(Utils.Instance.ShowError("es011", true), deCompressedFile);
                    NotifyIcon.Instance.ShowBalloonTip(string.Format(Utils.Instance.ShowError("es012", true), deCompressedFile), NotifyIcon.BalloonIcon.Error, exp, true, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    Utils.SetSyncPauseUI();
                }
                else
                {
                    Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
                    vError = exp.Message;
                }
                return;
            }
            finally
            {
                // The output is closed first, then the gzip stream, then the compressed source.
                if (deCompressedFileStream != null)
                {
                    deCompressedFileStream.Close();
                    deCompressedFileStream.Dispose();
                }
                if (decompressionStream != null)
                {
                    decompressionStream.Close();
                    decompressionStream.Dispose();
                }
                if (sourceStream != null)
                {
                    sourceStream.Close();
                    sourceStream.Dispose();
                }
                // The compressed file is deleted whether decompression succeeded or not, so a
                // failure here cannot be resumed from it.
                Utils.DeleteFile(compressedFile);
            }
        }

        /// <summary>
        /// Analyse the download status
        /// </summary>
        /// <param name="iStatusCode"></param>
        /// <param name="vError"></param>
        /// <returns></returns>
        private bool GetDownloadStatus(ref int iStatusCode, ref string vError)
        {
            // Normalises the status and error in place, and callers read them back through the
            // refs. It returns true only when the status is not 2 or 3 and there is no error, or
            // when the status is 1.
            if (iStatusCode != 0 || !string.IsNullOrEmpty(vError))
            {
                Logger.Log(LoggingLevel.Verbose, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("iStatusCode {0}, vError {1}", iStatusCode, vError));
            }
            if (iStatusCode == 3)
            {
                // For status 3 and status 2, the error text is passed through ShowError as is.
                vError = Utils.Instance.ShowError(vError, false);
                return false;
            }
            else if (iStatusCode == 1)
            {
                // Status 1 returns true and leaves the error text untouched.
                return true;
            }
            else if (iStatusCode == 2)
            {
                vError = Utils.Instance.ShowError(vError, false);
                return false;
            }
            else if (!string.IsNullOrEmpty(vError))
            {
                // Connectivity problems turn the status into 3 and leave the raw text in place, so
                // InitiateDownload keeps the row instead of logging an exception. For example,
                // status 0 with "e1320..." becomes 3.
                if (Utils.IsInternetDown)
                {
                    iStatusCode = 3;
                    return false;
                }
                else if (Utils.IsInternetDownError(vError))
                {
                    iStatusCode = 3;
                    return false;
                }
                else if (vError.Contains("communication because it is in the Faulted state"))
                {
                    iStatusCode = 3;  //This is actually backend cloud.proc - sync service down issue.
                    return false;
                }
                else if (vError.StartsWith("e1320"))
                {
                    iStatusCode = 3;  //This is actually backend cloud.proc - sync service down issue.
                    return false;
                }
                else
                {
                    // Any other error is converted for display and leaves the status unchanged.
                    vError = Utils.Instance.ShowError(vError, false);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Remove the processed file ID from memory
        /// </summary>
        /// <param name="lServerItemID"></param>
        private void RemoveProcessIdFromMemory(long lServerItemID)
        {
            try
            {
                // All changes to the shared in-process set go through this lock, the same one
                // AddProcessIDInMemory uses.
                lock (Utils.mlstInProcessDownloadLock)
                {
                    Utils.mlstInProcessDownloading.Remove(lServerItemID);
                }
            }
            catch (Exception exp)
            {
                // A failed removal is only logged, and the worker goes on.
                Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, "Server item id not removed from collection:" + lServerItemID, exp);
            }
        }

        /// <summary>
        /// Add the file ID to the memory before file transfer and its in process
        /// </summary>
        /// <param name="lServerItemID"></param>
        /// <param name="vError"></param>
        private void AddProcessIDInMemory(long lServerItemID, ref string vError)
        {
            string sServerFileName = string.Empty;
            try
            {
                // The file name is read before taking the lock, so the database call does not hold
                // up other workers.
                sServerFileName = DbHandler.Instance.GetServerFileName(lServerItemID);
                lock (Utils.mlstInProcessDownloadLock)
                {
                    Utils.mlstInProcessDownloading.Add(lServerItemID, sServerFileName);
                }
            }
            catch (Exception exp)
            {
                // Any exception, from the name lookup or from the Add, lands in vError. Callers
                // treat non-empty text as "this thread does not hold the id".
                vError = exp.Message;
                Logger.Log(LoggingLevel.Warning, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format("Local item id already exists ServerItemID:{0}, ServerFileName:{1}", lServerItemID, sServerFileName));
            }
        }

        /// <summary>
        /// Get local file physical location on the disk
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <param name="sServerPath"></param>
        /// <returns></returns>
        private string GetLocalPhysicalPath(long lLocalItemID, string sServerPath, string sFileName)
        {
            DataTable dtLocalFileDetail = new DataTable();
            string sLocalFilePath = string.Empty;
            string strParentFolderPath = string.Empty;
            try
            {
                long lMatchedMappingLocalParentItemID = 0;
                // The mapped path is tried first when either a local id or a server path is
                // available. It is used only if its parent folder exists.
                if (lLocalItemID != 0 || !string.IsNullOrEmpty(sServerPath))
                {
                    sLocalFilePath = CloudToLocalSync.GetLocalMappedPath(Utils.FileSystemObjectType.File, lLocalItemID, sServerPath, ref lMatchedMappingLocalParentItemID);
                    strParentFolderPath = UtilsBase.GetParentFolderPath(sLocalFilePath);
                    if (!string.IsNullOrEmpty(sLocalFilePath) && Directory.Exists(strParentFolderPath))
                    {
                        return sLocalFilePath;
                    }
                }
                // The matching sync folder with the longest server path prefix is chosen, the same
                // way as in getLocalItemPath.
                SyncFolder syncFolder = Utils.Instance.UserSyncFolderList.PathList.Cast<SyncFolder>()
                                                .Where(folder =>
                                                        sServerPath.StartsWith(folder.ServerPath, StringComparison.OrdinalIgnoreCase)
                                                )
                                                .OrderByDescending(folder => folder.ServerPath)
                                                .FirstOrDefault<SyncFolder>();
                if (string.IsNullOrEmpty(sLocalFilePath) || !Directory.Exists(strParentFolderPath) || syncFolder.SyncDirection == 2)
                {
                    // The fallback path from the sync folder replaces the result only when it is
                    // non-empty. Otherwise the unusable mapped path is returned.
                    var path = CloudToLocalSync.GetLocalMappedFullPath(sServerPath, sServerPath, syncFolder);
                    if (path != string.Empty)
                    {
                        sLocalFilePath = path;
                    }
                }
            }
            catch (Exception exp)
            {
                // After an exception, whatever path was found before the failure is returned.
                Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }
            return sLocalFilePath;
        }
    }

}
