/*
 * Drains the local upload queue with background worker threads and sends each file to the cloud
 * service. DoUpload first shifts thread slots between uploads and downloads based on the remaining
 * counts in Utils. It then starts up to the number of free slots in workers through
 * UploadFileAsync, each seeded with one queue row. Each worker in InitiateUpload keeps taking the
 * next row, registers its ID in the shared in-process collections and calls doUploadProcess, which
 * initialises or resumes the server transfer and calls BeginUploadProcess to copy the file to a
 * temp location, optionally gzip it through CompressFile and send the stream. Status codes and
 * error prefixes returned along this path decide whether the queue row is deleted, kept for later
 * or logged as an exception, and PauseUpload aborts the listed workers, whose finally blocks
 * release their items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using CloudSync.CloudSync_SyncAPI;
using CloudSync.FenmeBex;
using CloudSync.TCPFileService;
using CloudSyncBase;

namespace CloudSync.Helpers
{
    /// <summary>
    /// One shared instance, reached through Instance, owns the worker list; the counters, limits
    /// and in-process collections it coordinates on live as static fields of Utils.
    /// </summary>
    internal class Upload
    {
        #region "Variable declaration"

        /// <summary>
        /// Each entry pairs a worker thread started by UploadFileAsync with the queue direction it
        /// was seeded with. The count is compared with Utils.miUploadLimit before a new worker
        /// starts, Utils.Instance.RemoveAppPoolThread drops an entry when its worker ends,
        /// RemoveAppPoolThreadByCount trims the list when DoUpload lowers the upload limit, and
        /// PauseUpload empties it.
        /// </summary>
        internal List<ThreadPool> UploadThreadPool = new List<ThreadPool>();
        /// <summary>
        /// Holds only the worker most recently started; each start in UploadFileAsync overwrites
        /// it.
        /// </summary>
        public Thread thUpload;
        private static Upload mobjInstance = null;
        /// <summary>
        /// Serialises CloudAccess.SendSyncUploadEmails, which several workers can reach together
        /// when the in-process count drops to zero.
        /// </summary>
        private static readonly object objMailLock = new object();
        /// <summary>
        /// Set while DoUpload runs, so a call that arrives meanwhile returns at once instead of
        /// starting extra workers; DoUpload's finally block resets it.
        /// </summary>
        private bool mbInDoUpload;
        /// <summary>
        /// Makes fetching the next queue row and registering its ID in Utils.mlstInProcessUploading
        /// a single step across all workers of this class.
        /// </summary>
        private static readonly object objUploadLock = new object();

        #endregion

        #region "Functions"

        #region "Public function"

        /// <summary>
        /// Creates the instance on first access and returns the same object afterwards.
        /// </summary>
        public static Upload Instance
        {
            get
            {
                if (mobjInstance == null)
                {
                    mobjInstance = new Upload();
                }
                return mobjInstance;
            }
        }

        /// <summary>
        /// This function creates a upload queue and starts thread to upload files from upload queue.
        /// </summary>
        /// <remarks></remarks>
        public void DoUpload()
        {
            // Nothing is scheduled while a previous call is still running, the connection is down
            // or sync is paused. This return comes before the try, so no status notification is
            // sent either.
            if (mbInDoUpload || Utils.IsInternetDown || Utils.Instance.SyncPaused)
            {
                return;
            }
            try
            {
                // The flag is set inside the try so that every later return, including the early
                // ones when nothing is queued or no slot is free, passes through finally and
                // clears it.
                mbInDoUpload = true;

                if (Utils.mlFileRemainingToUpload == 0)
                {
                    return;
                }

                //Thread count adjustment
                double dUploadRatio = 0;
                int iMaxRunningCount;

                // Limits are rebalanced only on clients not marked low-resource; those keep the
                // current miUploadLimit and go straight to the free-slot calculation.
                if (!Utils.bIsLowResourceClient)
                {
                    int iMaxUploadLimit = Utils.miUploadLimit;
                    // With no downloads pending, no ratio can be computed. If more files are
                    // waiting than miThreadCountMin and the limit is below the maximum, the target
                    // becomes miThreadCountMax and the ratio is set just above the upper threshold
                    // so the grow branch below accepts it. Otherwise the ratio stays 0 and the
                    // target stays at the current limit.
                    if (Utils.mlFileRemainingToDownload == 0)
                    {
                        if (Utils.mlFileRemainingToUpload > Utils.miThreadCountMin && Utils.miUploadLimit < Utils.miThreadCountMax)
                        {
                            dUploadRatio = Utils.mdbThreadAdjustmentUpperRatio + 0.1;
                            iMaxUploadLimit = Utils.miThreadCountMax;
                        }
                    }
                    else
                    {
                        // Remaining uploads per remaining download. For example, 30 uploads
                        // against 10 downloads gives 3.0 and aims at miThreadCountMax, while 10
                        // against 20 gives 0.5 and aims at miThreadCountMin. An exact 1.0 aims at
                        // miThreadCountAboveAvg. Above 1, the target rises only when uploads
                        // exceed the minimum and the limit is below the maximum; otherwise it
                        // stays at the current limit.
                        dUploadRatio = (double)Utils.mlFileRemainingToUpload / (double)Utils.mlFileRemainingToDownload;
                        if (dUploadRatio > 1)
                        {
                            if (Utils.mlFileRemainingToUpload > Utils.miThreadCountMin && Utils.miUploadLimit < Utils.miThreadCountMax)
                            {
                                iMaxUploadLimit = Utils.miThreadCountMax;
                            }
                        }
                        else if (dUploadRatio == 1)
                        {
                            if (Utils.mlFileRemainingToUpload > Utils.miThreadCountMin)
                            {
                                iMaxUploadLimit = Utils.miThreadCountAboveAvg;
                            }
                        }
                        else
                        {
                            // When there are fewer uploads than downloads, the target is the
                            // minimum, which gives a negative difference whenever the current
                            // limit is above it.
                            iMaxUploadLimit = Utils.miThreadCountMin;
                        }
                    }

                    // A positive value means upload slots should be taken from downloads, a
                    // negative one means slots are given back, and zero leaves both limits alone.
                    var iDiffUploadLimit = iMaxUploadLimit - Utils.miUploadLimit;
                    // Slots move only when the ratio is beyond the upper threshold, so a ratio
                    // between the two thresholds changes nothing. The check keeps both limits at
                    // or above miThreadCountMin. Because the difference is added on one side and
                    // subtracted on the other, the total check reduces to the current sum not
                    // exceeding miThreadCountTotal. Example: upload 4, download 6, minimum 2,
                    // total 10 and a target of 8 give a difference of 4. Since 6-4=2 and 4+4=8
                    // both pass, download drops to 2, four download threads are removed and upload
                    // rises to 8.
                    if (iDiffUploadLimit > 0 && dUploadRatio > Utils.mdbThreadAdjustmentUpperRatio)
                    {
                        if (Utils.miDownloadLimit - iDiffUploadLimit >= Utils.miThreadCountMin && Utils.miUploadLimit + iDiffUploadLimit >= Utils.miThreadCountMin && Utils.miDownloadLimit - iDiffUploadLimit + (Utils.miUploadLimit + iDiffUploadLimit) <= Utils.miThreadCountTotal)
                        {
                            // The download limit is lowered and the surplus download threads are
                            // removed before the upload limit grows.
                            Utils.miDownloadLimit -= iDiffUploadLimit;
                            Utils.Instance.RemoveAppPoolThreadByCount(ref Download.Instance.DownloadThreadPool, iDiffUploadLimit);
                            Utils.miUploadLimit += iDiffUploadLimit;
                        }
                    }
                    else if (iDiffUploadLimit < 0 && dUploadRatio < Utils.mdbThreadAdjustmentLowerRatio)
                    {
                        // Reached only when the ratio is below the lower threshold, and it mirrors
                        // the grow case with a negative difference. The upload limit falls by its
                        // absolute value, that many entries are removed from UploadThreadPool, and
                        // the download limit rises by the same amount. Example: upload 8, download
                        // 2 and a target of 2 give -6, so the limits become 2 and 8.
                        if (Utils.miUploadLimit + iDiffUploadLimit >= Utils.miThreadCountMin && Utils.miDownloadLimit - iDiffUploadLimit >= Utils.miThreadCountMin && Utils.miUploadLimit + iDiffUploadLimit + (Utils.miDownloadLimit - iDiffUploadLimit) <= Utils.miThreadCountTotal)
                        {
                            Utils.miUploadLimit += iDiffUploadLimit;
                            Utils.Instance.RemoveAppPoolThreadByCount(ref UploadThreadPool, Math.Abs(iDiffUploadLimit));
                            Utils.miDownloadLimit -= iDiffUploadLimit;
                        }
                    }
                    Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name, string.Format("Utils.miUploadLimit:{0},Utils.miDownloadLimit:{1}, Utils.mlstInProcessUploading:{2}, iDiffUploadLimit:{3}, UploadThreadPool:{4}, DownloadThreadPool:{5}, dUploadRatio:{6}", Utils.miUploadLimit, Utils.miDownloadLimit, Utils.mlstInProcessUploading.Count, iDiffUploadLimit, UploadThreadPool.Count, Download.Instance.DownloadThreadPool.Count, dUploadRatio));
                }
                // Free slots are the limit minus the items already registered as in process. Zero
                // returns early. A negative value, which can follow a lowered limit, makes the
                // loop below run no times.
                iMaxRunningCount = Utils.miUploadLimit - Utils.mlstInProcessUploading.Count;
                if (iMaxRunningCount == 0)
                {
                    return;
                }

                CloudAccess.GetIPAddress();

                // The direction is flipped before every fetch, so consecutive workers started in
                // one call alternate between ascending and descending queue order. For example, a
                // starting value of true gives false, true, false for three workers.
                var bProcessASC = Utils.Instance.GetThreadPoolProcessAsc(ref UploadThreadPool);

                var dtLocalFilePath = new DataTable();
                for (var i = 0; i <= iMaxRunningCount - 1; i++)
                {
                    if (i > 0)
                    {
                        // Every start after the first is spaced one second apart.
                        Thread.Sleep(1000);
                    }
                    bProcessASC = !bProcessASC;
                    // Each fetch takes a single row. An empty result means the queue is drained,
                    // so the queue count is refreshed and no more workers are started.
                    dtLocalFilePath = DbHandler.Instance.GetNextUploadQueueItems(1, bProcessASC);
                    if (dtLocalFilePath.Rows.Count == 0)
                    {
                        Utils.UpdateQueueCount(true);
                        break;
                    }
                    // UploadFileAsync starts a thread only while UploadThreadPool holds fewer
                    // entries than the limit, so an iteration may start nothing when the pool is
                    // full.
                    UploadFileAsync(dtLocalFilePath.Rows[0], bProcessASC);
                }
            }
            catch (ThreadAbortException)
            {
                //Do nothing
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
            finally
            {
                // Runs on every path after the initial guard. A non-zero remaining counter reports
                // Syncing and zero reports Synced, and the re-entrancy flag is cleared last.
                if (Utils.mlFileRemainingToUpload > 0)
                {
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Upload, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, string.Empty);
                }
                else
                {
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Upload, Utils.SyncStatus.Synced, Utils.FileSystemObjectType.File, string.Empty);
                }

                mbInDoUpload = false;
            }
        }

        private void UploadFileAsync(DataRow dRow, bool bProcessASC)
        {
            // The worker receives its arguments as an object array in the order row, managed
            // thread ID, direction. InitiateUpload unpacks them by position, and the ID later lets
            // Utils.Instance.RemoveAppPoolThread find this entry.
            var tpMine = new ParameterizedThreadStart(InitiateUpload);

            // A thread is started only while the pool holds fewer entries than miUploadLimit;
            // otherwise the row is dropped here and stays in the queue for a later fetch.
            if (UploadThreadPool.Count < Utils.miUploadLimit)
            {
                thUpload = new Thread(tpMine);
                thUpload.IsBackground = true;
                // The enum's ToString yields its member name, so names read Upload followed by the
                // managed thread ID.
                thUpload.Name = Utils.FileAction.Upload.ToString() + thUpload.ManagedThreadId.ToString();
                thUpload.Start(new object[] { dRow, thUpload.ManagedThreadId, bProcessASC });
                UploadThreadPool.Add(new ThreadPool(thUpload, bProcessASC));
            }
        }

        /// <summary>
        /// This function upload files to the cloud
        /// </summary>
        /// <param name="args"></param>
        /// <remarks></remarks>
        private void InitiateUpload(object args)
        {
            // The worker processes its seeded row, then keeps fetching and registering the next
            // row in the same direction under objUploadLock. It stops when the queue returns
            // nothing, the connection drops or sync pauses. Each item goes through
            // doUploadProcess, and its status code and error prefix decide the queue outcome.
            // However the loop ends, the outer finally releases the current ID, removes this
            // thread's pool entry and reports Synced.
            var vError = string.Empty;
            long lLocalFileID = 0;
            long lFileSize = 0;
            DataRow drow = null;
            var iStatusCode = 0;
            var dtFilePath = new DataTable();
            var iThreadID = 0;
            var bIsNoItemsException = false;
            var bIsUploadSuccess = false;

            try
            {
                drow = (DataRow)((object[])args)[0];
                iThreadID = (int)((object[])args)[1];
                // True only on the first pass. The seeded row is registered here, while rows
                // fetched later are registered inside the lock at the bottom of the loop.
                var bContinueProcess1 = true;
                var bProcessASC = (bool)((object[])args)[2];
                lLocalFileID = Convert.ToInt64(drow["LocalItemID"]);
                do
                {
                    // Checked at the top of each pass. The current ID is released before leaving,
                    // and the outer finally still runs.
                    if (Utils.IsInternetDown || Utils.Instance.SyncPaused)
                    {
                        RemoveProcessIdFromMemory(lLocalFileID);
                        Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name, string.Format("IsInternetDown:{0}, SyncPaused:{1}", Utils.IsInternetDown, Utils.Instance.SyncPaused));
                        return;
                    }

                    if (bContinueProcess1)
                    {
                        bContinueProcess1 = false;
                        AddProcessIDInMemory(lLocalFileID, ref vError);
                    }

                    // A non-empty error here means registering the ID failed, which
                    // AddProcessIDInMemory logs as an already existing ID. The item is then not
                    // processed, and after half a second the loop fetches again.
                    if (!string.IsNullOrEmpty(vError))
                    {
                        Thread.Sleep(500);
                    }
                    else
                    {
                        var lUploadedFileSize = 0L;
                        var bIncludeInFileStats = false;

                        try
                        {
                            // Re-reads the queue detail for the ID; if the row is gone, nothing is
                            // uploaded and only the inner finally runs. The file size still comes
                            // from the most recently fetched row, which the loop replaces for each
                            // item.
                            var dtEventQueue = DbHandler.Instance.GetUploadQueueItemDetail(lLocalFileID);
                            lFileSize = Convert.ToInt64(drow["FileSize"]);
                            if (dtEventQueue.Rows.Count > 0)
                            {
                                DataRow dRow;
                                dRow = dtEventQueue.Rows[0];
                                var sFilePath = string.Empty;
                                // Reset before each item so the previous item's code does not
                                // carry over.
                                iStatusCode = 0;
                                doUploadProcess(dRow, lLocalFileID, ref iStatusCode, ref vError,
                                    ref bIncludeInFileStats, ref lUploadedFileSize, ref sFilePath);
                                if (!string.IsNullOrEmpty(vError))
                                {
                                    // Status 3 marks connection-type errors, including the e1320
                                    // and e1364 errors that GetUploadStatus promotes. The worker
                                    // returns without touching the queue row, while both finally
                                    // blocks still release the ID.
                                    if (iStatusCode == 3)
                                    {
                                        return;
                                    }
                                    // e1359 sets the row status to 1 and keeps the row, because
                                    // the no-items flag skips the delete below.
                                    if (vError.StartsWith("e1359")) //File already deleted/moved from server, No need to upload.
                                    {
                                        bIsNoItemsException = true;
                                        DbHandler.Instance.UpdateEventQueueStatus(lLocalFileID, 1, Utils.FileAction.Upload);
                                    }
                                    else if (vError.StartsWith("e1364"))
                                    {
                                        // An empty local name is handled as a deleted file, and
                                        // its queue row is dropped. When a name exists, the error
                                        // is logged as reprocessable.
                                        if (string.IsNullOrEmpty(DbHandler.Instance.GetLocalFileName(lLocalFileID)))
                                        {
                                            DbHandler.Instance.DeleteEventQueueItems(lLocalFileID, Utils.FileAction.Upload, sFilePath, lFileSize); //For deleted file. Upload not required
                                        }
                                        else
                                        {
                                            DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFile, lLocalFileID, vError, Utils.ReprocessOption.Yes, true); //For moved file wait for the synced so that parent folder exists on the server. check GetNextUploadQueueItems function.
                                        }
                                    }
                                    else if (vError.StartsWith("e2226"))
                                    {
                                        // e2226 is logged with reprocessing turned off.
                                        DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFile, lLocalFileID, vError, Utils.ReprocessOption.No, true); //Dont Process again
                                    }
                                    else if (iStatusCode != 2)
                                    {
                                        DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFile, lLocalFileID, vError, Utils.ReprocessOption.Yes, true);
                                    }
                                }
                                else
                                {
                                    // With no error, codes 4 to 7 keep the row for later.
                                    // doUploadProcess sets 4 for a missing checksum or a file
                                    // already in the display list, and 6 or 7 for a submitted
                                    // backend job. Every other code clears any logged exception
                                    // for the file before the row is deleted.
                                    switch (iStatusCode)
                                    {
                                        case 4:
                                        case 6:
                                        case 7:
                                        case 5:
                                            bIsNoItemsException = true;
                                            break;
                                        default:
                                            DbHandler.Instance.DeleteFileException(Utils.ExceptionTypes.LocalToCloudFile, lLocalFileID, sFilePath);
                                            break;
                                    }
                                }

                                // Runs after successful items and also after every error branch
                                // except e1359 (status 3 has already returned), so the row is
                                // removed in those cases too. bIsUploadSuccess therefore records
                                // only that this worker removed at least one row.
                                if (!bIsNoItemsException)
                                {
                                    DbHandler.Instance.DeleteEventQueueItems(lLocalFileID, Utils.FileAction.Upload, sFilePath, lFileSize);
                                    bIsUploadSuccess = true;
                                }
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            //Do nothing
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
                        }
                        finally
                        {
                            // Bytes are added to the completed-size statistics only when
                            // doUploadProcess marked the transfer as counted. The ID is released
                            // and the no-items flag cleared on every path, including exceptions.
                            if (bIncludeInFileStats)
                            {
                                Utils.CalcFileSizeCompleted(Utils.FileAction.Upload, lUploadedFileSize);
                            }
                            RemoveProcessIdFromMemory(lLocalFileID);
                            bIsNoItemsException = false;
                        }
                    }

                    // A pause after the item stops the worker before it claims another row.
                    if (Utils.Instance.SyncPaused)
                    {
                        return;
                    }
                    // Cleared so that, after the fetch, a non-empty value can only come from
                    // registering the new ID.
                    vError = string.Empty;
                    lock (objUploadLock)
                    {
                        // Fetch and registration share one lock across workers. The loop ends only
                        // when this fetch returns no row; if registration fails, the next pass
                        // waits and fetches again.
                        dtFilePath = DbHandler.Instance.GetNextUploadQueueItems(1, bProcessASC);
                        if (dtFilePath.Rows.Count > 0)
                        {
                            drow = dtFilePath.Rows[0];
                            lLocalFileID = Convert.ToInt64(drow["LocalItemID"]);
                            AddProcessIDInMemory(lLocalFileID, ref vError);
                        }
                    }
                } while (dtFilePath.Rows.Count > 0);
                // Emails go out only when no upload is registered anywhere and this worker removed
                // at least one row.
                if (Utils.mlstInProcessUploading.Count == 0 & bIsUploadSuccess)
                {
                    lock (objMailLock)
                    {
                        CloudAccess.SendSyncUploadEmails();
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // On abort, the file name logged comes from the last row this worker took.
                Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00121, Convert.ToString(drow["FileName"])));
            }
            catch (Exception e)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, e);
            }
            finally
            {
                // Runs however the worker ends. It refreshes the queue count and releases the
                // current ID, a repeat remove when the inner finally already did so. It then drops
                // this thread's entry from UploadThreadPool by its ID and reports Synced.
                Utils.UpdateQueueCount(true);
                RemoveProcessIdFromMemory(lLocalFileID);
                Utils.Instance.RemoveAppPoolThread(UploadThreadPool, iThreadID, Utils.FileAction.Upload);
                Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Upload, Utils.SyncStatus.Synced, Utils.FileSystemObjectType.File, string.Empty);
            }
        }

        public void PauseUpload()
        {
            try
            {
                // The list is copied and cleared before aborting, so the loop walks a snapshot
                // rather than the live list that the workers' finally blocks change through
                // RemoveAppPoolThread.
                var th = UploadThreadPool.ToList();
                UploadThreadPool.Clear();
                foreach (var objThreadPool in th)
                {
                    if (objThreadPool != null)
                    {
                        // Aborting raises ThreadAbortException in each worker, so their catch and
                        // finally blocks release the current item and report status.
                        objThreadPool.objThread.Abort();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion

        #region "Private functions"
        /// <summary>
        /// Normalises a server status code and error in place for doUploadProcess. Codes 1, 2 and 3
        /// are taken as given, with 2 and 3 getting a display message. For any other code, an error
        /// becomes either code 3 for connection-type failures, keeping the raw error in vError, or
        /// a formatted message. The result is true for code 1 or when no error is present.
        /// </summary>
        private bool GetUploadStatus(ref int iStatusCode, ref string vError, string sFileName, string CheckOutFilePath, string CheckedOutBy,
            DateTime CheckedOutDate)
        {
            if (iStatusCode == 3)
            {
                vError = Utils.Instance.ShowError(vError, false);
                return false;
            }
            if (iStatusCode == 1)
            {
                return true;
            }
            if (iStatusCode == 2)
            {
                vError = string.Format(Utils.Instance.ShowError(vError, false), sFileName);
                return false;
            }
            // These checks run before any formatting, so internet-down errors and the e1364 and
            // e1320 prefixes keep their raw text and become status 3. That makes InitiateUpload
            // return without changing the queue row.
            if (!string.IsNullOrEmpty(vError))
            {
                if (Utils.IsInternetDown)
                {
                    iStatusCode = 3;
                    return false;
                }
                if (Utils.IsInternetDownError(vError) || vError.StartsWith("e1364"))
                {
                    iStatusCode = 3;
                    return false;
                }
                // Matched on message text: a communication object in the Faulted state is treated
                // like a lost connection.
                if (vError.Contains("communication because it is in the Faulted state"))
                {
                    iStatusCode = 3;
                    return false;
                }
                if (vError.StartsWith("e1320"))
                {
                    iStatusCode = 3;
                    return false;
                }
                if (vError.StartsWith("e5302"))
                {
                    // The checkout details fill the e5302 message placeholders in the order path,
                    // user, date.
                    vError = string.Format(Utils.Instance.ShowError("e5302", false), CheckOutFilePath, CheckedOutBy, CheckedOutDate);
                }
                else if (vError.StartsWith("e2226"))
                {
                    vError = string.Format(Utils.Instance.ShowError(vError, false), sFileName);
                }
                else
                {
                    vError = Utils.Instance.ShowError(vError, false);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// This function executes the local upload queue.
        /// </summary>
        /// <param name="dRow"></param>
        /// <param name="lLocalFileID"></param>
        /// <param name="StatusCode"></param>
        /// <param name="vError"></param>
        /// <param name="bIncludeInFileStats"></param>
        /// <param name="lUploadedFileSize"></param>
        /// <returns></returns>
        private bool doUploadProcess(DataRow dRow, long lLocalFileID, ref int StatusCode, ref string vError, ref bool bIncludeInFileStats, ref long lUploadedFileSize, ref string sFilePath)
        {
            // Prepares and runs one file's upload. It fills the pre-init parameter from the queue
            // row and makes sure a checksum exists. Files that are gone or already match the
            // server are skipped. Otherwise it initialises or resumes the transfer and, on status
            // 0, sends data through BeginUploadProcess. The outcome reaches InitiateUpload through
            // StatusCode, vError and the ref size and path values.
            var sServerFilePath = string.Empty;
            var sFileName = string.Empty;
            long lServerFileID = 0;
            long lServerFileIDBefore = 0;
            long lParentFolderPath = 0;
            var objSyncPreInitUploadResult = new SyncPreInitUploadResult();
            SyncPreInitUploadParameter objSyncPreInitUploadParameter = null;
            ClientItemStatus clientItemState = null;
            var sChecksum = string.Empty;
            long lBackendProcessID = 0;
            try
            {
                //Get Server File ID for upload process
                objSyncPreInitUploadParameter = new SyncPreInitUploadParameter();
                //Check for failed upload process
                if (Convert.ToInt16(dRow["Status"]) != 0)
                {
                    DbHandler.Instance.UpdateEventQueueStatus(lLocalFileID, 0, Utils.FileAction.Upload);
                }

                lParentFolderPath = Convert.ToInt64(dRow["ParentItemID"]);
                sServerFilePath = DbHandler.Instance.GetLocalItemFullPath(Utils.FileSystemObjectType.Directory, lParentFolderPath);
                sFileName = Convert.ToString(dRow["FileName"]);
                // The relative path joins the parent's path and the file name with a backslash;
                // for example, Docs and a.txt give Docs\a.txt. msApplicationRootPath is prefixed
                // wherever the disk is touched, and the path is handed back to InitiateUpload for
                // its queue and exception calls.
                sFilePath = sServerFilePath + "\\" + sFileName;

                Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name,
                    string.Format(
                        "Upload started for file FileName:{0}, lLocalFileID:{1} ", sFileName, lLocalFileID));
                lServerFileID = DbHandler.Instance.GetServerItemID(lLocalFileID, string.Empty);
                // The ID from before the server call is kept, both to detect a server-side removal
                // and to key the record update after success.
                lServerFileIDBefore = lServerFileID;

                // The date columns hold tick counts, which new DateTime(long) reads directly.
                var lCreatedDate = Convert.ToInt64(dRow["CreatedDate"]);
                var mLastModifiedDate = Convert.ToInt64(dRow["ModifiedDate"]);

                objSyncPreInitUploadParameter.ServerFileID = lServerFileID;
                objSyncPreInitUploadParameter.ServerFolderID = Convert.ToInt64(dRow["ServerITemID"]);
                objSyncPreInitUploadParameter.FileName = sFileName;
                objSyncPreInitUploadParameter.FileGuid = Convert.ToString(dRow["UploadKey"]);
                objSyncPreInitUploadParameter.CreatedDate = new DateTime(lCreatedDate);
                objSyncPreInitUploadParameter.ModifiedDate = new DateTime(Convert.ToInt64(dRow["ModifiedDate"]));
                objSyncPreInitUploadParameter.DeviceID = Utils.msDeviceID;
                var lfileSize = Convert.ToInt64(dRow["FileSize"]);
                // Starts as the size in the queue row. BeginUploadProcess compares it with the
                // file's real length and then replaces it with the number of bytes actually sent.
                lUploadedFileSize = lfileSize;
                objSyncPreInitUploadParameter.ClientLocalDate = DateTime.UtcNow;
                objSyncPreInitUploadParameter.FileLastEventDate = new DateTime(Convert.ToInt64(dRow["LastEventDate"]));
                objSyncPreInitUploadParameter.MachineName = Environment.MachineName;
                objSyncPreInitUploadParameter.LocalFileSize = lfileSize;
                // With no stored checksum, one is computed now unless the background checksum
                // calculator is indexing this same file. UpsertLocalFileChecksum returns the
                // checksum and size through its ref parameters.
                if (string.IsNullOrEmpty(sChecksum = Convert.ToString(dRow["Checksum"])))
                {
                    //Get checksum
                    if (ChecksumCalculator.mlIndexingFileId != lLocalFileID)
                    {
                        Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name,
                            string.Format(
                                "Going to calculate/update the checksum for file FileName:{0}, lLocalFileID:{1} ", sFileName,
                                lLocalFileID));
                        var bNotRequied = false;
                        DbHandler.Instance.UpsertLocalFileChecksum(lLocalFileID, sFilePath, sChecksum, mLastModifiedDate,
                            objSyncPreInitUploadParameter.LocalFileSize, lCreatedDate, ref lfileSize, ref sChecksum,
                            ref bNotRequied);
                        Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name,
                       string.Format(
                           "Completed calculate/update the checksum for file FileName:{0}, lLocalFileID:{1}, Checksum {2} ", sFileName,
                           lLocalFileID, sChecksum));
                    }
                    else
                    {
                        // When the checksum calculator is busy with this same file, the Priority
                        // column serves as an attempt count. Above 10 attempts, the worker waits
                        // 30 seconds and restarts the calculator; otherwise the attempt is
                        // recorded. Status 4 with no error keeps the row queued.
                        Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Upload, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, string.Empty);
                        var lAttempt = DbHandlerBase.EvalLong(dRow["Priority"]);
                        if (lAttempt > 10)
                        {
                            Thread.Sleep(30000); //To repetitive query from calculate checksum
                            ChecksumCalculator.mbHasMoreFiles = true;
                            ChecksumCalculator.StartChecksumCalculation();
                        }
                        else
                        {
                            DbHandler.Instance.UpdateUploadAttempt(lLocalFileID, lAttempt);
                        }
                        StatusCode = 4;
                        return false;
                    }
                }
                objSyncPreInitUploadParameter.FileChecksum = sChecksum;

                // If there is still no checksum, the row is flagged for reprocessing and the
                // calculator restarted, and status 4 keeps the row.
                if (string.IsNullOrEmpty(sChecksum))
                {
                    DbHandler.Instance.UpdateEventQueueReprocessStatus(Utils.FileAction.Upload, lLocalFileID, 1, 0, 0, "", 0);
                    Utils.EvalCalculateChecksum();
                    ChecksumCalculator.mbHasMoreFiles = true;
                    ChecksumCalculator.StartChecksumCalculation();
                    StatusCode = 4;
                    return true;
                }

                // A file missing on disk returns status 0 with no error, so InitiateUpload deletes
                // its queue row.
                if (!UtilsBase.GetFileInfo(UtilsBase.msApplicationRootPath + sFilePath).Exists)
                {
                    Logger.Log(LoggingLevel.Debug, "Local file may have been deleted", sFilePath);
                    StatusCode = 0;
                    return true;
                }

                //Return in case same kind of file exists. No need to sync
                if (lServerFileID != 0 &&
                    DbHandler.Instance.GetCheckSumMatch(sChecksum, objSyncPreInitUploadParameter.LocalFileSize,
                        Utils.FileAction.Upload, lServerFileID) == lServerFileID)
                {
                    // A known server item whose checksum and size already match needs no transfer,
                    // and status 0 lets the row be removed.
                    StatusCode = 0;
                    return true;
                }

                var sTemp = string.Empty;
                // Adding to the display collection fails when the ID is already there. The item is
                // then left queued with status 4.
                AddProcessIDInDisplayMemory(lLocalFileID, sFileName, ref sTemp);
                if (!string.IsNullOrEmpty(sTemp))
                {
                    StatusCode = 4;
                    return true;
                }
                Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name, string.Format("Upload file request sent to server,ServerFileID:{0}, ServerFolderID:{1}, ServerFileName:{2} ", lServerFileID, objSyncPreInitUploadParameter.ServerFolderID, sFileName));
                var bIsFileGuidChanged = false;

                Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Upload, Utils.SyncStatus.Syncing, Utils.FileSystemObjectType.File, string.Empty);
                // A row without an upload key starts a new server transfer. A row with a key first
                // tries to resume; if resuming reports an error, a fresh transfer is started and
                // the GUID change is passed on so the existing temp copy is relinked to the new
                // GUID.
                if (string.IsNullOrEmpty(objSyncPreInitUploadParameter.FileGuid))
                {
                    objSyncPreInitUploadResult = CloudAccess.PreUpload_Init(objSyncPreInitUploadParameter);
                }
                else
                {
                    objSyncPreInitUploadResult = CloudAccess.ResumeUpload_Init(objSyncPreInitUploadParameter);
                    if (!string.IsNullOrEmpty(objSyncPreInitUploadResult.ErrorMessage))
                    {
                        objSyncPreInitUploadResult = new SyncPreInitUploadResult();
                        objSyncPreInitUploadResult = CloudAccess.PreUpload_Init(objSyncPreInitUploadParameter);
                        bIsFileGuidChanged = true;
                    }
                }

                clientItemState = new ClientItemStatus();
                clientItemState.LocalItemID = lLocalFileID;
                clientItemState.ServerItemID = lServerFileID;
                clientItemState.Action = (int)Utils.FileAction.Upload;
                var sFileGUID = objSyncPreInitUploadResult.FileGUID;
                lServerFileID = objSyncPreInitUploadResult.ServerFileID;
                // The server returned no file ID for an item it knew before. The local server
                // record is therefore deleted, and the parameter's ID is zeroed for the rest of
                // the upload.
                if (lServerFileIDBefore > 0 && lServerFileID == 0)
                {
                    DbHandler.Instance.DeleteServerFileItem(lServerFileIDBefore);
                    lServerFileIDBefore = lServerFileID;
                    objSyncPreInitUploadParameter.ServerFileID = lServerFileID;
                }
                StatusCode = objSyncPreInitUploadResult.StatusCode;
                vError = objSyncPreInitUploadResult.ErrorMessage;
                lBackendProcessID = Convert.ToInt64(objSyncPreInitUploadResult.ProcessID);
                Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name, string.Format("Received File guid for start the upload process; FileName:{0}, lLocalFileID:{1}, GUID {2}, vError {3} ", sFileName, lLocalFileID, sFileGUID, Convert.ToString(vError)));

                // Rewrites StatusCode and vError from the init result before deciding whether to
                // send data.
                GetUploadStatus(ref StatusCode, ref vError, sFileName,
                    objSyncPreInitUploadResult.CheckOutFilePath, objSyncPreInitUploadResult.CheckedOutBy,
                    objSyncPreInitUploadResult.CheckedOutDate);

                var uploadFileSize = objSyncPreInitUploadParameter.LocalFileSize;
                var sSourceUploadFile = string.Empty;
                var bIsUploadFile = false;
                // Data is sent only when init returned status 0 without error. The server's
                // FileLength becomes the offset to resume from.
                if (StatusCode == 0 && string.IsNullOrEmpty(vError))
                {
                    bIsUploadFile = true;
                    var objRemoteFileInfo = BeginUploadProcess(objSyncPreInitUploadParameter, sFileGUID, sFileName,
                        Convert.ToString(dRow["LocalUploadKey"]), sFilePath, objSyncPreInitUploadResult.FileLength,
                        lLocalFileID, ref sSourceUploadFile, objSyncPreInitUploadResult.IPAddress,
                        objSyncPreInitUploadResult.FileCompressible, ref uploadFileSize, bIsFileGuidChanged, ref vError, ref lUploadedFileSize);
                    lServerFileID = objRemoteFileInfo.ServerFileID;
                    StatusCode = objRemoteFileInfo.StatusCode;
                    // An error already set through BeginUploadProcess's ref parameter takes
                    // precedence over the message in its result.
                    vError = string.IsNullOrEmpty(vError) ? objRemoteFileInfo.ErrorMessage : vError;
                    GetUploadStatus(ref StatusCode, ref vError, sFileName, objRemoteFileInfo.CheckOutFilePath,
                        objRemoteFileInfo.CheckedOutBy, objRemoteFileInfo.CheckedOutDate);
                    lBackendProcessID = objRemoteFileInfo.ProcessID;
                }
                Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name, string.Format("Upload file response received from server,ServerFileID:{0}, ServerFolderID:{1}, ServerFileName:{2}, lLocalFileID:{3}, StatusCode:{4} ", lServerFileID, objSyncPreInitUploadParameter.ServerFolderID, sFileName, lLocalFileID, StatusCode));
                // Status 1 means the server holds the file, and the item counts toward statistics
                // only when bytes were sent in this call. A missing server ID becomes an e1358
                // error even though true is returned. The server record is keyed by the ID from
                // before the call, and uploadFileSize is the length of the uncompressed temp copy.
                if (StatusCode == 1)
                {
                    if (bIsUploadFile)
                    {
                        Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "End uploading " + sFileName + ";  Size = " + objSyncPreInitUploadParameter.LocalFileSize);
                    }
                    else
                    {
                        Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "Uploaded " + sFileName + ";  Size = " + objSyncPreInitUploadParameter.LocalFileSize);
                    }

                    if (lServerFileID == 0)
                    {
                        vError = string.Format(Utils.Instance.ShowError("e1358", false), sFileName);
                    }
                    else
                    {
                        bIncludeInFileStats = bIsUploadFile;
                        DbHandler.Instance.UpsertServerFileItemDetails(lServerFileIDBefore,
                            objSyncPreInitUploadParameter.ServerFolderID, clientItemState.LocalItemID, sFileName,
                            objSyncPreInitUploadParameter.FileChecksum, uploadFileSize, lServerFileID);
                        DbHandler.Instance.CheckLocalFileChangedEvent(lLocalFileID, sFileName, sServerFilePath);
                    }

                    // The temp copy and any .gz beside it are deleted after success.
                    Utils.DeleteFile(sSourceUploadFile);
                    Utils.DeleteFile(sSourceUploadFile + ".gz");
                    return true;
                }
                // Errors and codes 2 and 3 return false, and InitiateUpload decides from the code
                // and message whether to log the error or keep the row.
                if (StatusCode == 2 || StatusCode == 3 || !string.IsNullOrEmpty(vError))
                {
                    return false;
                }
                // Status 5 counts the bytes and returns true. The row stays queued because
                // InitiateUpload keeps codes 4 to 7.
                if (StatusCode == 5)
                {
                    bIncludeInFileStats = true;
                }
                else if (StatusCode == 6 || StatusCode == 7)
                {
                    //Backend process start
                    if (StatusCode == 6)
                    {
                        // Only code 6 deletes the temp copy and its .gz before the backend job;
                        // code 7 keeps them.
                        Utils.DeleteFile(sSourceUploadFile);
                        Utils.DeleteFile(sSourceUploadFile + ".gz");
                    }
                    // The row is marked with reprocess status -1, the code and the backend process
                    // ID, and the backend checker is triggered.
                    DbHandler.Instance.UpdateEventQueueReprocessStatus(Utils.FileAction.Upload, lLocalFileID, -1, StatusCode, lBackendProcessID, string.Empty, lfileSize);
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "Backend upload process job submitted for localfile id- " + lLocalFileID + "; and Status code- " + StatusCode);
                    Utils.EvalBackendUploadProcess();
                    return true;
                }
            }
            catch (ThreadAbortException)
            {
                //Do nothing
            }
            catch (Exception ex)
            {
                // Any other failure puts the exception message into vError and returns false, so
                // InitiateUpload handles it like a server error.
                vError = ex.Message;
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
                return false;
            }
            // Reached after status 5 and for any code not matched above.
            return true;
        }

        /// <summary>
        /// This function get the remote file name initiate by the PreUploadInit function and
        /// starts the upload
        /// </summary>
        /// <param name="objUploadParam"></param>
        /// <param name="sFileGUID"></param>
        /// <param name="sFileName"></param>
        /// <param name="sLocalFileGuid"></param>
        /// <param name="sLocalFilePath"></param>
        /// <param name="lStartPosition"></param>
        /// <param name="lLocalItemID"></param>
        /// <param name="sSourceUploadFile"></param>
        /// <param name="sIPAddress"></param>
        /// <param name="isFileCompressible"></param>
        /// <param name="lNewFileSize"></param>
        /// <param name="isServerGUIDChanged"></param>
        /// <param name="vError"></param>
        /// <param name="lUploadedFileSize"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private ReturnFileInfo BeginUploadProcess(SyncPreInitUploadParameter objUploadParam, string sFileGUID, string sFileName, string sLocalFileGuid, string sLocalFilePath, long lStartPosition, long lLocalItemID, ref string sSourceUploadFile, string sIPAddress, bool isFileCompressible, ref long lNewFileSize, bool isServerGUIDChanged, ref string vError, ref long lUploadedFileSize)
        {
            // Sends one file, or its first chunk. It works from a temp copy of the file, reused
            // for resumes through sLocalFileGuid, and may replace it with a gzip copy. It then
            // seeks to the server's resume offset and passes the stream to
            // CloudAccess.SyncUploadFile. A new, unfilled ReturnFileInfo comes back when the
            // parent folder or the file is missing, or when the file's length no longer matches
            // the queue.
            FileStream fsFileStream = null;
            var objResult = new ReturnFileInfo();
            MemoryStream msFileStream = null;
            try
            {
                var objRemoteFileInfo = new RemoteFileInfo();
                var strFilePath = UtilsBase.msApplicationRootPath + sLocalFilePath;

                // InitiateUpload and GetUploadStatus match on the e1364 prefix of this message.
                if (string.IsNullOrEmpty(strFilePath) || !Directory.Exists(Path.GetDirectoryName(strFilePath)))
                {
                    vError = "e1364:Parent folder of this file is no longer exists, it may have been deleted.";
                    Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, vError + strFilePath);
                    return objResult;
                }

                Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name, string.Format("Start the begin upload process; FileName:{0}, File path :{1} ", sFileName, strFilePath));

                var fInfo = UtilsBase.GetFileInfo(strFilePath);
                objRemoteFileInfo.ClientID = Convert.ToInt16(Utils.msClientID);
                objRemoteFileInfo.AppUserName = Utils.msUserName;
                objRemoteFileInfo.FileName = sFileName;
                objRemoteFileInfo.ServerFolderID = objUploadParam.ServerFolderID;
                objRemoteFileInfo.FileChecksum = objUploadParam.FileChecksum;
                objRemoteFileInfo.ServerFileID = objUploadParam.ServerFileID;
                objRemoteFileInfo.StartPosition = lStartPosition;
                objRemoteFileInfo.FileGuid = sFileGUID;
                objRemoteFileInfo.LocalItemEventDate = objUploadParam.FileLastEventDate;
                objRemoteFileInfo.LocalUTCDate = DateTime.UtcNow;
                objRemoteFileInfo.DeviceID = Utils.msDeviceID;
                objRemoteFileInfo.MachineName = Environment.MachineName + "-" + Environment.UserDomainName + "\\" + Environment.UserName;
                objRemoteFileInfo.FileCreationUTCDate = fInfo.CreationTimeUtc;
                objRemoteFileInfo.FileModifiedUTCDate = fInfo.LastWriteTimeUtc;
                objRemoteFileInfo.MachineIPAddress = sIPAddress;
                objRemoteFileInfo.CompressionRequire = false;

                //Local file copy for resume upload. As file can modify during Uploading process.
                var strLocalTempFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + DefineString.AppName + DefineString.TempFilePath;
                // Temp file names are appended directly to this folder string, so any separator
                // between folder and name comes from the two constants.
                if (!Directory.Exists(strLocalTempFilePath))
                {
                    Directory.CreateDirectory(strLocalTempFilePath);
                }

                // A copy named by the row's local upload key is reused, so a resumed upload sends
                // the bytes copied earlier even if the original has changed since.
                var CreateTempLocalFile = true;
                if (sLocalFileGuid != string.Empty && File.Exists(strLocalTempFilePath + sLocalFileGuid))
                {
                    sSourceUploadFile = strLocalTempFilePath + sLocalFileGuid;
                    CreateTempLocalFile = false;
                }

                var sFileCopyGuid = Guid.NewGuid().ToString();
                if (CreateTempLocalFile)
                {
                    try
                    {
                        sSourceUploadFile = strLocalTempFilePath + sFileCopyGuid;
                        if (File.Exists(strFilePath))
                        {
                            var objFileInfo = UtilsBase.GetFileInfo(strFilePath);
                            // The file is copied only if its length still equals the queued size;
                            // otherwise nothing is sent and the result stays unfilled.
                            if (objFileInfo.Length != lUploadedFileSize)
                            {
                                Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name, "Stop uploading " + sFileName + "; DB Size = " + objUploadParam.LocalFileSize + ";  Actual Size: " + objFileInfo.Length);
                                return objResult;
                            }
                            // The copy overwrites any file of that name and loses its read-only
                            // attribute. Both the server GUID and the new copy GUID are then saved
                            // on the queue row for a later resume.
                            objFileInfo.CopyTo(sSourceUploadFile, true);
                            Utils.RemoveReadOnlyFileAttribute(sSourceUploadFile);
                            DbHandler.Instance.UpdateUploadEventQueue(lLocalItemID, sFileGUID, sFileCopyGuid,
                                sLocalFilePath);
                        }
                        else
                        {
                            return objResult;
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        //Do nothing
                    }
                    catch (Exception e)
                    {
                        // A full disk is recognised by its message text. The user sees an error
                        // balloon, sync is paused and the es011 message is returned. Any other
                        // copy failure returns e1357.
                        if (e.Message.Contains("There is not enough space on the disk"))
                        {
                            var Source = Path.GetPathRoot(sSourceUploadFile);
                            vError = string.Format(Utils.Instance.ShowError("es011", true), Source);
                            NotifyIcon.Instance.ShowBalloonTip(string.Format(Utils.Instance.ShowError("es012", true), Source), NotifyIcon.BalloonIcon.Error, null, true, MethodBase.GetCurrentMethod().Name);
                            objResult.ErrorMessage = vError;
                            Utils.SetSyncPauseUI();
                            return objResult;
                        }
                        Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, e);
                        objResult.ErrorMessage = "e1357:Failed to copy the file at destination.";
                        return objResult;
                    }
                }
                else
                {
                    // When the old copy is reused under a new server GUID, only the stored server
                    // GUID is updated.
                    if (isServerGUIDChanged)
                    {
                        DbHandler.Instance.UpdateUploadEventQueue(lLocalItemID, sFileGUID, sLocalFileGuid, sLocalFilePath);
                    }
                }

                //Send the data
                fsFileStream = new FileStream(sSourceUploadFile, FileMode.Open, FileAccess.Read);
                // The uncompressed size of the copy, handed back for the server record even when a
                // gzip copy is sent.
                lNewFileSize = fsFileStream.Length;
                // Compression is tried only when the server allows it and the copy is larger than
                // glCompressFileSizeLimit. CompressFile may return a stream on the .gz file in
                // place of this one.
                if (isFileCompressible)
                {
                    if (fsFileStream.Length > Utils.glCompressFileSizeLimit)
                    {
                        var isCompressionRequire = false;
                        fsFileStream = CompressFile(fsFileStream, sSourceUploadFile, sFileName, ref objResult.StatusCode, ref isCompressionRequire, lStartPosition, ref vError);
                        if (!string.IsNullOrEmpty(vError))
                        {
                            return objResult;
                        }
                        objRemoteFileInfo.CompressionRequire = isCompressionRequire;
                    }
                }
                // A resume offset is stored on the row and applied to whichever stream is sent, so
                // for a compressed upload it counts .gz bytes.
                if (lStartPosition > 0)
                {
                    DbHandler.Instance.UpdateStartPositionUplDwl(Utils.FileAction.Upload, lLocalItemID, lStartPosition);
                    fsFileStream.Seek(lStartPosition, SeekOrigin.Begin);
                }
                objRemoteFileInfo.FileSize = lNewFileSize;
                // When the whole stream is longer than glLargeFileSizeLimit, only a buffered first
                // chunk is sent in this call. GetChunkMemoryStream reads 64 KiB blocks and stops
                // once the total exceeds the limit, so a 1,000,000-byte limit yields 16 blocks,
                // 1,048,576 bytes. The statistics then count the limit itself.
                if (fsFileStream.Length > Utils.glLargeFileSizeLimit)
                {
                    msFileStream = GetChunkMemoryStream(fsFileStream);
                    msFileStream.Seek(0, SeekOrigin.Begin);
                    objRemoteFileInfo.FileByteStream = msFileStream;
                    lUploadedFileSize = Utils.glLargeFileSizeLimit;
                }
                else
                {
                    objRemoteFileInfo.FileByteStream = fsFileStream;
                    // Counts the compressed length when a gzip copy is sent, and the queued size
                    // otherwise.
                    lUploadedFileSize = objRemoteFileInfo.CompressionRequire ? fsFileStream.Length : objUploadParam.LocalFileSize;
                }

                if (lStartPosition == 0)
                {
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "Start uploading " + sFileName + "; Size = " + objUploadParam.LocalFileSize + (objRemoteFileInfo.CompressionRequire ? " (Compression file size: " + fsFileStream.Length + ")" : ""));
                }
                else
                {
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "Uploading " + sFileName + "; start from length - " + lStartPosition + "; Size = " + objUploadParam.LocalFileSize + (objRemoteFileInfo.CompressionRequire ? " with (Compression)" : ""));
                }
                // The transfer is a single call, and its result replaces the unfilled result
                // object.
                objResult = CloudAccess.SyncUploadFile(objRemoteFileInfo);
            }
            catch (ThreadAbortException)
            {
                //Do nothing
            }
            catch (Exception ex)
            {
                // Utils.IsCommunicationException turns communication failures into an error code
                // without logging. Other exceptions are logged, timeouts with only the code, and
                // vError receives the code in every case.
                var sErrorCode = string.Empty;
                if (!Utils.IsCommunicationException(ref ex, ref sErrorCode))
                {
                    if (ex is TimeoutException)
                    {
                        Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name,
                        "Exception:" + sErrorCode);
                    }
                    else
                    {
                        Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name,
                        string.Empty, ex);
                    }
                    
                }
                vError = sErrorCode;
            }
            finally
            {
                // Both streams are closed here on every path. When compression was used,
                // fsFileStream refers to the .gz file, and the copy's own stream was already
                // closed inside CompressFile.
                if (fsFileStream != null)
                {
                    fsFileStream.Close();
                    fsFileStream.Dispose();
                }

                if (msFileStream != null)
                {
                    msFileStream.Close();
                    msFileStream.Dispose();
                }
            }

            return objResult;
        }

        /// <summary>
        /// This function removes the item for monitoring.
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <remarks></remarks>
        private void RemoveProcessIdFromMemory(long lLocalItemID)
        {
            // Releases an ID from both in-process collections, each under its own lock. Some paths
            // call this more than once for the same ID, and any exception is logged rather than
            // thrown.
            try
            {
                lock (Utils.mlstInProcessUploadLock)
                {
                    Utils.mlstInProcessUploading.Remove(lLocalItemID);
                }
                RemoveProcessIdFromDisplayMemory(lLocalItemID);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name,
                    "Local item id not removed from collection:" + lLocalItemID, ex);
            }
        }

        /// <summary>
        /// This function removes the item for monitoring from memory.
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <remarks></remarks>
        private void RemoveProcessIdFromDisplayMemory(long lLocalItemID)
        {
            try
            {
                lock (Utils.mlstInProcessUploadDisplayLock)
                {
                    Utils.mlstInProcessUploadDisplay.Remove(lLocalItemID);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name,
                    "Local item id not removed from collection:" + lLocalItemID, ex);
            }
        }

        /// <summary>
        /// This function adds the item for monitoring.
        /// </summary>
        /// <param name="lLocalItemID"></param>
        /// <param name="vError"></param>
        /// <remarks></remarks>
        private void AddProcessIDInMemory(long lLocalItemID, ref string vError)
        {
            var sFileName = string.Empty;
            try
            {
                // The name is read from the database before the lock is taken, so the lock covers
                // only the collection change.
                sFileName = DbHandler.Instance.GetLocalFileName(lLocalItemID);
                lock (Utils.mlstInProcessUploadLock)
                {
                    // A failure here, logged as an already existing ID, is reported through
                    // vError, and InitiateUpload then skips the item instead of processing it.
                    Utils.mlstInProcessUploading.Add(lLocalItemID, sFileName);
                }
            }
            catch (Exception ex)
            {
                vError = ex.Message;
                Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name,
                    string.Format("Local item id already exists ItemID:{0}, FileName:{1} ", lLocalItemID, sFileName));
            }
        }

        private void AddProcessIDInDisplayMemory(long lLocalItemID, string sFileName, ref string vError)
        {
            try
            {
                lock (Utils.mlstInProcessUploadDisplayLock)
                {
                    // This collection is separate from mlstInProcessUploading. doUploadProcess
                    // adds the ID here just before contacting the server and reads a failure as
                    // the file being handled elsewhere.
                    Utils.mlstInProcessUploadDisplay.Add(lLocalItemID, sFileName);
                }
            }
            catch (Exception ex)
            {
                vError = ex.Message;
                Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name,
                    string.Format("Local item id already exists ItemID:{0}, FileName:{1} ", lLocalItemID, sFileName));
            }
        }

        /// <summary>
        /// Reads from the stream's current position and returns a memory stream positioned at its
        /// end, which is why the caller seeks back to 0. A read error is logged, and the part read
        /// so far is returned.
        /// </summary>
        private static MemoryStream GetChunkMemoryStream(FileStream fsStream)
        {
            MemoryStream msStream = null;
            var iReadCount = 0;
            var bData = new byte[65536];
            long uploadCount = 0;
            try
            {
                msStream = new MemoryStream();
                while ((iReadCount = fsStream.Read(bData, 0, 65536)) > 0)
                {
                    msStream.Write(bData, 0, iReadCount);
                    uploadCount += iReadCount;
                    if (uploadCount > Utils.glLargeFileSizeLimit)
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }

            return msStream;
        }

        /// <summary>
        /// Gzips a sample and reports whether it shrinks by more than 20 percent. Using leaveOpen
        /// lets the memory stream be measured after disposing the gzip stream, which flushes the
        /// compressed bytes into it.
        /// </summary>
        public static bool CheckCompressible(byte[] FileData, int ReadCount)
        {
            GZipStream gZip = null;
            MemoryStream msSource = null;
            try
            {
                msSource = new MemoryStream();
                gZip = new GZipStream(msSource, CompressionMode.Compress, true);
                gZip.Write(FileData, 0, ReadCount);
                gZip.Dispose();
                msSource.Position = 0;
                // The arithmetic is integer division on longs. A 65,536-byte sample compressed to
                // 40,000 bytes gives 25,536*100/65,536 = 38, above 20, so the result is true.
                // Compressed to 55,000 bytes it gives 16, so the result is false.
                if ((ReadCount - msSource.Length) * 100 / ReadCount > 20)
                {
                    return true;
                }
                else
                {
                    Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name,
                        "Compression is not required. Compressed file Length: " + msSource.Length +
                        "; Source File Length - " + ReadCount);
                }
            }
            catch (Exception ex1)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex1);
            }
            finally
            {
                if (gZip != null)
                {
                    gZip.Close();
                    gZip.Dispose();
                }
                if (msSource != null)
                {
                    msSource.Close();
                    msSource.Dispose();
                }
            }

            return false;
        }

        /// <summary>
        /// Chooses between the original stream and a gzip copy named CompressedFile plus .gz, and
        /// reports the choice through isCompressionRequire. A non-empty existing .gz is reused, and
        /// an empty one means the original is sent. Without a .gz, a resumed upload keeps the
        /// original, and a new upload is sampled and fully compressed only if the sample shrinks
        /// enough. Failures come back through vError.
        /// </summary>
        public static FileStream CompressFile(FileStream sourceFile, string CompressedFile, string sFileName, ref int StatusCode, ref bool isCompressionRequire, long lStartLength, ref string vError)
        {
            GZipStream compressionStream = null;
            FileStream fsSourceFile = null;
            var buffer = new byte[65536];
            var iReadCount = 0;
            try
            {
                // The parameter is reassigned here, so the exception handlers below delete the .gz
                // name, not the temp copy.
                CompressedFile = CompressedFile + ".gz";
                var fiGZippedFile = UtilsBase.GetFileInfo(CompressedFile);
                if (fiGZippedFile.Exists)
                {
                    if (fiGZippedFile.Length > 0)
                    {
                        fsSourceFile = new FileStream(CompressedFile, FileMode.Open, FileAccess.Read);
                        isCompressionRequire = true;
                        return fsSourceFile;
                    }
                    else
                    {
                        isCompressionRequire = false;
                        return sourceFile; // ori file
                    }

                }
                else
                {
                    if (lStartLength > 0)
                    {
                        isCompressionRequire = false;
                        return sourceFile;
                    }
                    else
                    {
                        // The sample is up to 64 KiB from the middle of the file; for example, a
                        // 1,000,000-byte file is read from offset 500,000.
                        sourceFile.Position = sourceFile.Length / 2;    // go to the middle of the file and read
                        iReadCount = sourceFile.Read(buffer, 0, 65536);

                        isCompressionRequire = CheckCompressible(buffer, iReadCount);

                        // back to original file start reading position
                        sourceFile.Position = lStartLength;
                        // The position was reset to lStartLength, which is 0 on this path, so
                        // compression covers the whole file. The .gz is written completely before
                        // being reopened for reading.
                        if (isCompressionRequire)
                        {
                            compressionStream = new GZipStream(File.Create(CompressedFile), CompressionMode.Compress);
                            while ((iReadCount = sourceFile.Read(buffer, 0, 65536)) > 0)
                            {
                                compressionStream.Write(buffer, 0, iReadCount);
                            }
                            compressionStream.Close();
                            fsSourceFile = new FileStream(CompressedFile, FileMode.Open, FileAccess.Read);
                        }
                        else
                        {
                            // An incompressible sample returns the original stream, already reset
                            // to offset 0.
                            return sourceFile; // original file
                        }
                    }
                }

                Logger.Log(LoggingLevel.Information, MethodBase.GetCurrentMethod().Name, "After Compress file Length: " + fsSourceFile.Length + "; Source File Length - " + sourceFile.Length + "; For file -" + sFileName);
            }
            catch (ThreadAbortException)
            {
                // An abort while writing closes the partial gzip and deletes the .gz file, so a
                // later resume does not reuse it as complete.
                if (compressionStream != null)
                {
                    compressionStream.Close();
                }
                Utils.DeleteFile(CompressedFile);
            }
            catch (Exception ex1)
            {
                // On other failures, the partial .gz is removed. A full disk pauses sync and shows
                // the es011 and es012 messages; anything else is logged and its message returned
                // in vError.
                if (compressionStream != null)
                {
                    try
                    {
                        compressionStream.Dispose();
                    }
                    catch (Exception)
                    {
                        //Do nothing
                    }
                    compressionStream = null;
                    Utils.DeleteFile(CompressedFile);
                }
                if (ex1.Message.Contains("There is not enough space on the disk"))
                {
                    var sSource = Path.GetPathRoot(CompressedFile);
                    vError = string.Format(Utils.Instance.ShowError("es011", true), sSource);
                    NotifyIcon.Instance.ShowBalloonTip(string.Format(Utils.Instance.ShowError("es012", true), sSource), NotifyIcon.BalloonIcon.Error, null, true, MethodBase.GetCurrentMethod().Name);
                    Utils.SetSyncPauseUI();
                }
                else
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex1);
                    vError = ex1.Message;
                }
            }
            finally
            {
                if (compressionStream != null)
                {
                    compressionStream.Dispose();
                }

                // When compression was chosen, the caller's original stream is closed here,
                // because the returned stream replaces it.
                if (isCompressionRequire)
                {
                    sourceFile.Close();
                }
            }
            return fsSourceFile;
        }
        #endregion

        #endregion
    }
}
