using CloudSync.FenmeBex;
using CloudSyncBase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace CloudSync.Helpers
{
    /// <summary>
    /// Runs the repeating sync loop: local changes to cloud, then cloud changes to local, then file
    /// sync.
    /// </summary>
    class DoSync
    {
        private static Thread mthDoSyncThread = null;
        private static BackgroundWorker objDoSync = null;
        /// <summary>
        /// True for the whole of PerformSync. While it is set, ProcessSync skips instead of queuing
        /// another pass.
        /// </summary>
        internal static bool mbIsSyncing = false;

        private static bool mbHasMoreChanges = false;
        public static readonly object objSyncLock = new object();
        public static List<Thread> DoSyncThreadPool = new List<Thread>();

        private readonly static object objDoSyncLock = new object();

        public static bool HasMoreChanges
        {
            set
            {
                if (mbHasMoreChanges != value)
                {
                    mbHasMoreChanges = value;
                }
            }

            get
            {
                return mbHasMoreChanges;
            }
        }

        /// <summary>
        /// This function will create a separate thread, which will start the sync operations.
        /// </summary>
        public static void Sync()
        {
            // Only one sync thread. The field is set by the new thread itself in InitializeDoSync.
            if (mthDoSyncThread != null)
            {
                return;
            }
            
            Thread obj_delThread = new Thread(InitializeDoSync);
            obj_delThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            obj_delThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            obj_delThread.IsBackground = true;
            obj_delThread.Start();
        }

        /// <summary>
        /// This function will initialize the sync once logged-in.
        /// </summary>
        public static void InitializeDoSync()
        {
            mthDoSyncThread = Thread.CurrentThread;
            Thread.CurrentThread.Name = DefineString.DoSyncThreadName;

            if (objDoSync == null)
            {
                objDoSync = new BackgroundWorker();
                objDoSync.WorkerSupportsCancellation = true;
                objDoSync.DoWork += new DoWorkEventHandler(StartDoSync);
                objDoSync.RunWorkerAsync();

                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, DefineString.m00091); // Initiating Synchronization
            }
        }

        /// <summary>
        /// This function repeatedly processes the sync until cancellation is requested.
        /// </summary>
        private static void StartDoSync(object sender, DoWorkEventArgs e)
        {
            try
            {
                while (true)
                {
                    // Cancellation is checked once per pass, after a full sync and the 4-second
                    // sleep.
                    if (((BackgroundWorker)sender).CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    lock (objSyncLock)
                    {
                        // Forces at least one PerformSync iteration on every pass. Without it, the
                        // loop would sync only when something else flagged changes.
                        HasMoreChanges = true;
                    }

                    ProcessSync(null, null);
                    Thread.Sleep(4000); // wait for 4 seconds to process again
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }
            finally
            {
                // A loop stopped by StopDoSync may end after a new one has started.
                if (objDoSync == sender)
                {
                    mthDoSyncThread = null;
                    objDoSync = null;
                }
            }
        }

        /// <summary>
        /// This function performs the sync, unless it is paused or already in progress, and then starts the file sync operations.
        /// </summary>
        public static void ProcessSync(object sender, DoWorkEventArgs e)
        {
            bool bThreadAdded = false;

            try
            {
                // No need to perform sync operation, if sync synchronization operation is paused
                if (Utils.Instance.SyncPaused)
                {
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format("SyncPaused:{0}", Utils.Instance.SyncPaused));
                    if (e != null)
                    {
                        e.Cancel = true;
                    }
                    return;
                }

                // No need to perform sync synchronization  operation, if its already in progress
                if (mbIsSyncing)
                {
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format("mbIsSyncing:{0}", mbIsSyncing));
                    if (e != null)
                    {
                        e.Cancel = true;
                    }
                    return;
                }

                // Serialises passes from this loop with direct callers of the public ProcessSync.
                lock (objDoSyncLock)
                {
                    if (Thread.CurrentThread.Name == null)
                    {
                        Thread.CurrentThread.Name = DefineString.DoSyncThreadName;
                    }

                    // Registered so StopDoSync can abort it. Removed in the finally only when
                    // added here.
                    DoSyncThreadPool.Add(Thread.CurrentThread);
                    bThreadAdded = true;

                    // call performSync
                    PerformSync();

                    // Have complete data synchnorized ?
                    if (Utils.mdtLastSyncDate == DateTime.MinValue)
                    {
                        Utils.mdtLastSyncDate = DateTime.Now;
                    }

                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Syncing, Utils.SyncStatus.Synced, Utils.FileSystemObjectType.Directory, string.Empty);
                }

                // Start file sync operations
                Utils.InitiateFileSync();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }
            finally
            {
                if (bThreadAdded)
                {
                    DoSyncThreadPool.Remove(Thread.CurrentThread);
                }
            }
        }

        /// <summary>
        /// This function syncs local changes to cloud and cloud changes to local while there are more changes.
        /// </summary>
        public static void PerformSync()
        {
            try
            {
                mbIsSyncing = true;

                while (HasMoreChanges)
                {
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format("Sync Started, HasMoreChanges:{0}", HasMoreChanges));

                    // Cleared before the work begins. Changes flagged during this pass under
                    // objSyncLock cause another iteration instead of being lost.
                    lock (objSyncLock) { HasMoreChanges = false; }

                    // No need to perform sync operation, if internet is not available
                    // or sync is paused
                    if (Utils.IsInternetDown || Utils.Instance.SyncPaused)
                    {
                        Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format("IsInternetDown:{0}, SyncPaused:{1}", Utils.IsInternetDown, Utils.Instance.SyncPaused));
                        // Returning still runs the finally, so mbIsSyncing is always reset.
                        return;
                    }

                    // Sync local changes to cloud
                    LocalToCloudSync.ProcessLocalToCloudChanges();

                    // No need to perform timeline sync,
                    // if internet is not available or syncpaused is enabled.
                    if (Utils.IsInternetDown || Utils.Instance.SyncPaused)
                    {
                        Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format("IsInternetDown:{0}, SyncPaused:{1}", Utils.IsInternetDown, Utils.Instance.SyncPaused));
                        return;
                    }

                    // sync cloud folders into local disk
                    CloudToLocalSync.ProcessCloudToLocalChanges();
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }
            finally
            {
                mbIsSyncing = false;
                Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format("Sync completed, mbIsSyncing:{0}", mbIsSyncing));
            }
        }

        /// <summary>
        /// This function stops sync operation synchrnoization upload operation if its performing any.
        /// </summary>
        public static void StopDoSync()
        {
            try
            {
                // Iterates a copy, because each aborted thread removes itself from the list in its
                // finally block.
                foreach (Thread th in DoSyncThreadPool.ToList())
                {
                    if (th != null)
                    {
                        // The aborted thread ends up in its ThreadAbortException catch, which is
                        // silent.
                        th.Abort();
                    }
                }

                DoSyncThreadPool.Clear();

                if (objDoSync != null && objDoSync.IsBusy)
                {
                    objDoSync.CancelAsync();
                    // The cancelled loop ends on its own; a resume may start the next one at once.
                    objDoSync = null;
                    mthDoSyncThread = null;
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }
        }
    }
}
