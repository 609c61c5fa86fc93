/*
 * Computes checksums for local files on a single BackgroundWorker, taking one file id at a time
 * from the database until the query returns 0. Each id is hashed through UpsertLocalFileChecksum.
 * Ids that come back with no hash go into a skip list, and that list is passed to the next query
 * within the same pass. When the passes end, skipped files that were not reported missing are sent
 * on to GetLocalFileItemDetails. The static worker reference is what keeps
 * StartChecksumCalculation from starting a second worker, and Stop clears it when the work ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace CloudSync.Helpers
{
    /// <summary>
    /// This class will handle checksum calculation in background
    /// </summary>
    class ChecksumCalculator
    {
        /// <summary>
        /// Used as the loop condition of DoChecksumCalculation and set to false at the start of
        /// each pass. Another pass runs only if other code sets it back to true while a pass is
        /// running.
        /// </summary>
        internal static bool mbHasMoreFiles = true;
        /// <summary>
        /// Maps each file id whose hash came back empty to whether it was reported missing. Add
        /// throws if the query returns an id already in the map; the inner catch logs that, and the
        /// pass ends.
        /// </summary>
        private static Dictionary<long, bool> mdcAttemptedFileIDs = new Dictionary<long, bool>();
        private static BackgroundWorker objDoChecksumCalculation = null;

        /// <summary>
        /// Id of the file being hashed now, or 0 when no calculation is running; the finally of
        /// DoChecksumCalculation resets it.
        /// </summary>
        internal static long mlIndexingFileId = 0;

        /// <summary>
        /// This will start calculating checksum in background
        /// </summary>
        public static void StartChecksumCalculation()
        {
            // A reference is still set after a start until Stop clears it, so a repeated call
            // starts no parallel worker.
            if (objDoChecksumCalculation != null)
            {
                return;
            }

            objDoChecksumCalculation = new BackgroundWorker();
            objDoChecksumCalculation.DoWork += new DoWorkEventHandler(DoChecksumCalculation);
            objDoChecksumCalculation.WorkerSupportsCancellation = true;
            objDoChecksumCalculation.RunWorkerAsync();
        }

        /// <summary>
        /// This will handle calculating checksum in background
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DowWorkEventArgs</param>
        private static void DoChecksumCalculation(object sender, DoWorkEventArgs e)
        {
            try
            {
                Thread.CurrentThread.Name = CloudSyncBase.DefineString.CalcChecksumThreadName;
                long fileId = 0;
                long fileSize = 0;
                int cnt = 1;
                string fileHash = string.Empty;
                string localFile = string.Empty;
                bool fileMissing = false;

                while (mbHasMoreFiles)
                {
                    try
                    {
                        // Each pass starts with an empty skip list, so ids skipped in an earlier
                        // pass can be returned again.
                        mdcAttemptedFileIDs.Clear();
                        mbHasMoreFiles = false;
                        do
                        {
                            // Returns 0 when no file needs a checksum, which ends the do-while.
                            // The current skip list is copied into a new List on every call.
                            fileId = DbHandler.Instance.GetNextFileForCalcChecksum(mdcAttemptedFileIDs.Keys.ToList());
                            if (fileId != 0)
                            {
                                mlIndexingFileId = fileId;
                                fileSize = 0;
                                fileHash = string.Empty;
                                fileMissing = false;
                                localFile = DbHandler.Instance.GetLocalItemFullPath(Utils.FileSystemObjectType.File, fileId);
                                // This call reports its results only through the ref parameters,
                                // which is why they are reset just above. An empty fileHash
                                // afterwards makes the id count as attempted.
                                DbHandler.Instance.UpsertLocalFileChecksum(fileId, localFile, string.Empty, 0, 0, 0, ref fileSize, ref fileHash, ref fileMissing);
                                if (string.IsNullOrEmpty(fileHash))
                                {
                                    // Caps the skip list at 900 ids so the list passed to the
                                    // query stays bounded; once full, this pass ends and the
                                    // skipped files are handled after the loop.
                                    mdcAttemptedFileIDs.Add(fileId, fileMissing);
                                    if (mdcAttemptedFileIDs.Count >= 900)
                                    {
                                        CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "Attempted file list is reached at 900 items. Ending this pass.");
                                        break;
                                    }
                                }
                                else
                                {
                                    // log progress periodically
                                    if ((cnt > 0) && ((cnt % Utils.miItemCount) == 0))
                                    {
                                        CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Information, MethodBase.GetCurrentMethod().Name, string.Format("Checksum is calculated for {0} files.", cnt));
                                    }

                                    // cnt starts at 1 and is raised after the check, so it equals
                                    // the number of files hashed so far, this one included. With
                                    // miItemCount at 100, the message fires on the 100th, 200th
                                    // and later files.
                                    cnt++;
                                }
                            }
                        } while (fileId > 0);
                    }
                    catch (ThreadAbortException)
                    {
                    }
                    catch (Exception ex)
                    {
                        CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
                    }
                }

                // any unaccounted files remove them from the list
                if (mdcAttemptedFileIDs.Count > 0)
                {
                    // The loop removes entries from mdcAttemptedFileIDs, so it walks a copy;
                    // changing a Dictionary while enumerating it throws InvalidOperationException.
                    Dictionary<long, bool> dcAttemptedFileIDs = new Dictionary<long, bool>(mdcAttemptedFileIDs);
                    foreach (KeyValuePair<long, bool> kvp in dcAttemptedFileIDs)
                    {
                        if (!kvp.Value) // reprocess files that are not missing
                        {
                            DbHandler.Instance.GetLocalFileItemDetails(kvp.Key);
                        }

                        // Every entry is removed, missing or not, so the map is empty when the
                        // worker finishes.
                        mdcAttemptedFileIDs.Remove(kvp.Key);
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
            finally
            {
                mlIndexingFileId = 0;
            }

            // Runs after both catches have swallowed any exception, so the worker reference is
            // cleared and a later StartChecksumCalculation can create a new worker.
            Stop();
        }

        /// <summary>
        /// This method will stop the background worker which is handling the checksum calculation
        /// </summary>
        public static void Stop()
        {
            try
            {
                if (objDoChecksumCalculation != null && objDoChecksumCalculation.IsBusy == true)
                {
                    // When reached from DoChecksumCalculation the worker is still inside DoWork,
                    // so IsBusy is true and this only sets CancellationPending.
                    objDoChecksumCalculation.CancelAsync();
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
            finally
            {
                // Cleared in finally so the reference is dropped even if CancelAsync throws, which
                // lets StartChecksumCalculation run again.
                objDoChecksumCalculation = null;
            }
        }
    }
}
