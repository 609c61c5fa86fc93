/*
 * Keeps a duplex net.tcp WCF subscription to a notification service alive and starts a sync when
 * the service pushes a notification. A static BackgroundWorker, launched from a short-lived
 * background thread, loops every two minutes. It skips the round while Utils.IsInternetDown is
 * set, resubscribes through RegisterDevice when the client is missing, faulted or TCP is flagged
 * unsupported, and otherwise asks the service whether this device's channel is alive.
 * InitializeSyncNotificationPreInit fills Utils.msNotificationKey, which RegisterDevice sends.
 * Service callbacks go through NotificationCallback to HandleNotification, which calls
 * Utils.Instance.Start_Sync.
 */
using CloudSync.FenmeBex;
using CloudSync.Cloud2LocalNotificationService;
using CloudSyncBase;
using System;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

using CloudSync;


namespace CloudSync.Helpers
{
    /// <summary>
    /// Defines notification service (NTF) methods and attributes.
    /// </summary>
    class CloudToLocalNotification
    {
        /// <summary>
        /// Static, so one poller serves every instance. Non-null means polling has been started,
        /// and RunCallbackChannelPollingTimer uses that as its guard.
        /// StopCallbackChannelPollingTimer resets it to null.
        /// </summary>
        private static BackgroundWorker objChannelPollingTimer = null;

        /// <summary>
        /// Holds the last error message the poll loop logged, so an identical failure each round is
        /// written only once. RegisterDevice clears it on success, so a later recurrence is logged
        /// again.
        /// </summary>
        private string sPrevError = string.Empty;

        private NotificationServiceClient wcfClient;
        
        /// <summary>
        /// Used for the send, open and close timeouts. The receive timeout is left unbounded.
        /// </summary>
        private const int miSyncNTFTimeoutSeconds = 30; // 30 seconds

        //Client - NTF TCP/IP URL Suffix
        static string SYNCNTF_URL_SUFFIX = "service.svc";

        #region Delegate for handling notification callback
        private delegate void HandleNotificationServiceCallback(object sender, EventArgs e);

        #endregion

        /// <summary>
        /// This method initializes the NTFService
        /// </summary>
        private void NTFServiceBinding()
        {
            // Abort is used rather than Close because the old client may be faulted, and Close on
            // a faulted WCF channel throws.
            if (wcfClient != null)
            {
                wcfClient.Abort();
                wcfClient = null;
            }

            // The address is plain concatenation, so DefaultNTF_TCPURL must already end with a
            // path separator before "service.svc".
            EndpointAddress myEndpointAddress = new EndpointAddress(DefineString.DefaultNTF_TCPURL + SYNCNTF_URL_SUFFIX);

            NetTcpBinding objMyBinding = new NetTcpBinding();
            objMyBinding.Name = "MyNTFEndPoint";
            objMyBinding.Security.Mode = SecurityMode.None;
            objMyBinding.SendTimeout = new TimeSpan(0, 0, miSyncNTFTimeoutSeconds);
            // An unbounded receive timeout stops an idle duplex session from being torn down while
            // it waits for pushes that may not come for a long time.
            objMyBinding.ReceiveTimeout = new TimeSpan(TimeSpan.MaxValue.Ticks);
            objMyBinding.CloseTimeout = new TimeSpan(0, 0, miSyncNTFTimeoutSeconds);
            objMyBinding.OpenTimeout = new TimeSpan(0, 0, miSyncNTFTimeoutSeconds);

            NotificationCallback callback = new NotificationCallback();
            // The handler must be set before the client exists, because OnNotification invokes it
            // without a null check.
            callback.SetHandler(new EventHandler(HandleNotification));
            InstanceContext context = new InstanceContext(callback);
            wcfClient = new NotificationServiceClient(context, objMyBinding, myEndpointAddress);
        }

        /// <summary>
        /// This process starts the thread, which handles cloud channel polling.
        /// </summary>
        public void RunCallbackChannelPollingTimer()
        {
            // The field is only assigned later, on the new thread, so
            // InitializeCallbackChannelPolling repeats this check.
            if (objChannelPollingTimer != null)
            {
                return;
            }

            Thread objPollCallbackChannel = new Thread(InitializeCallbackChannelPolling);
            // Culture is copied so messages formatted on the polling side match the caller's
            // culture.
            objPollCallbackChannel.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            objPollCallbackChannel.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            // As a background thread it does not keep the process alive. It ends as soon as the
            // worker is started.
            objPollCallbackChannel.IsBackground = true;
            objPollCallbackChannel.Start();
        }

        /// <summary>
        /// This method initializes cloud callback channel data synchronization operations.
        /// </summary>
        private void InitializeCallbackChannelPolling()
        {
            if (objChannelPollingTimer == null)
            {
                objChannelPollingTimer = new BackgroundWorker();
                // Without this flag, CancelAsync in StopCallbackChannelPollingTimer would throw
                // InvalidOperationException.
                objChannelPollingTimer.WorkerSupportsCancellation = true;
                objChannelPollingTimer.DoWork += new DoWorkEventHandler(PollCallbackChannel);
                objChannelPollingTimer.RunWorkerAsync();
            }
        }

        /// <summary>
        /// This method checks if the TCP connection is valid or not and if found invalid, registers the device.
        /// </summary>
        private void PollCallbackChannel(object sender, DoWorkEventArgs e)
        {
            // StopCallbackChannelPollingTimer cancels the worker and forgets it, so the loop asks its own.
            while (!((BackgroundWorker)sender).CancellationPending) // polls the channel every two minutes
            {
                // Every path, including both continue statements, passes through the finally
                // block's sleep. Checks therefore run at most once every two minutes, and a
                // cancellation requested during the sleep is seen only after it ends.
                try
                {
                    // check internet status
                    if (Utils.IsInternetDown)
                    {
                        // This round is skipped while the flag is set. RegisterDevice is one place
                        // that sets it.
                        continue;
                    }

                    // The worker runs on a pool thread whose Name can be assigned only once, hence
                    // the null check.
                    if (Thread.CurrentThread.Name == null)
                    {
                        Thread.CurrentThread.Name = DefineString.CallbackChannelPollingThreadName;
                    }

                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "IsChannelAlive() method is called.");
                    // Because && binds tighter than ||, this reads: client null, or client
                    // faulted, or TCP not supported. While IsTCPSupported is false, every round
                    // reattempts registration.
                    if (wcfClient == null || (wcfClient != null && wcfClient.State == CommunicationState.Faulted || !Utils.IsTCPSupported))
                    {
                        RegisterDevice();
                    }
                    else
                    {
                        // An exception from this call is handled by the catch below, the same as
                        // one from RegisterDevice.
                        if (!wcfClient.IsChannelAlive(Utils.msDeviceID))
                        {
                            RegisterDevice();
                        }
                    }

                    continue;
                }
                catch (Exception exp)
                {
                    // Filled by reference inside IsCommunicationException. Communication failures
                    // are dropped here, and only other exceptions reach the logging below.
                    string sIsOffline = string.Empty;
                    
                    // ignore communication exceptions
                    if (!Utils.IsCommunicationException(ref exp, ref sIsOffline))
                    {
                        // do not log same exception information repeatedly
                        if (!sPrevError.Equals(exp.Message, StringComparison.OrdinalIgnoreCase))
                        {
                            // Timeouts are logged by message only. Other exceptions are logged
                            // with the exception object.
                            if (exp is TimeoutException)
                            {
                                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00124 + ", Exception:" + exp.Message);
                            }
                            else
                            {
                                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00124, exp);
                            }

                            sPrevError = exp.Message;
                        }
                    }
                    continue;
                }
                finally
                {
                    Thread.Sleep(120000); // 120000 ms -> 2 min
                } 
            }
        }

        /// <summary>
        /// This method registers this device in notification service.
        /// </summary>
        public bool RegisterDevice()
        {
            try
            {
                // Always builds a fresh client, so a channel the service reported dead is replaced
                // rather than reused.
                NTFServiceBinding();
                // Convert.ToInt32 throws FormatException for a non-numeric client ID. That lands
                // in the last branch of the catch, is logged as an error, and makes the method
                // return false.
                wcfClient.SubscribeDevice(Convert.ToInt32(Utils.msClientID), Utils.msUserName, Utils.msDeviceID, Utils.msNotificationKey);
                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00125, Utils.msDeviceID));

                if (!Utils.IsTCPSupported)
                {
                    // Restoring the flag sends the next poll round back to the IsChannelAlive
                    // check instead of re-registering.
                    Utils.IsTCPSupported = true;
                }

                sPrevError = string.Empty;
            }
            catch (Exception exp)
            {
                // Found communication/timeout exception: no internet or server runs out of memory or any other reason.
                // Hence, connection closed or failure in connection.
                if (exp is CommunicationException && exp.Message.Contains("The server did not provide a meaningful reply"))
                {
                    // This case is recognised by message text only.
                    Utils.IsInternetDown = true;
                }
                else if (exp is EndpointNotFoundException || exp is TimeoutException)
                {
                    // check TCP/IP status with HTTP req/ response
                    if (string.IsNullOrEmpty(CloudAccess.CheckConnectionWithHTTP().ErrorMessage))
                    {
                        Utils.IsTCPSupported = false;
                    }
                    else
                    {
                        Utils.IsInternetDown = true;
                    }

                    Logger.Log(LoggingLevel.Debug, string.Format("Exception occured while establish the connection with TCP; IsTCPSupported : {0}, IsInternetDown {1} ", Utils.IsTCPSupported, Utils.IsInternetDown), exp.Message);
                }
                else if (!(exp is CommunicationException))
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00123, exp);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// This method handles NotificationKey generation.
        /// </summary>
        public bool InitializeSyncNotificationPreInit()
        {
            try
            {
                CloudSync_SyncAPI.SyncNotificationPreInitResult objService = new CloudSync_SyncAPI.SyncNotificationPreInitResult();
                objService = CloudAccess.SyncNotificationPreInit();
                // A non-empty ErrorMessage counts as failure and leaves the stored notification
                // key unchanged.
                if (!string.IsNullOrEmpty(objService.ErrorMessage))
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00126, objService.ErrorMessage));
                    return false;
                }
                else
                {
                    // RegisterDevice passes this key to SubscribeDevice on the next subscription.
                    Utils.msNotificationKey = objService.NotificationKey;
                }
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00069, exp);
                return false;
            }
            return true;
        }
        private void HandleNotification(object sender, EventArgs e)
        {
            try
            {
                // The sender is the EventDataType that NotifyDevice posted. A cast failure is
                // caught and logged below.
                EventDataType eventData = (EventDataType)sender;
                if (eventData.ShouldSync)
                {
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, "Notification received for client");
                    Utils.Instance.Start_Sync();
                }
                else
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, eventData.ErrorMessage);
                }
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00122, exp);
            }
        }

        /// <summary>
        /// Receives service pushes via NotifyDevice and hands each one, through Post on the context
        /// captured at construction, to the handler set by SetHandler. Post returns at once, so the
        /// WCF callback never waits on the sync it triggers.
        /// </summary>
        public class NotificationCallback : INotificationServiceCallback
        {
            /// <summary>
            /// Captured on whichever thread builds the callback, usually the poll worker. With no
            /// current context there, AsyncOperationManager supplies a default one whose Post
            /// queues work to the thread pool.
            /// </summary>
            private System.Threading.SynchronizationContext syncContext = AsyncOperationManager.SynchronizationContext;

            private EventHandler objNotificationCallBackHandler;

            public void SetHandler(EventHandler handler)
            {
                this.objNotificationCallBackHandler = handler;
            }

            public void NotifyDevice(EventDataType eventData)
            {
                this.syncContext.Post(new SendOrPostCallback(OnNotification), eventData);
            }

            public void OnNotification(Object eventData)
            {
                // call handler
                objNotificationCallBackHandler(eventData, null);
            }
        }

        /// <summary>
        /// This process stops the thread, which handles cloud channel polling.
        /// </summary>
        public static void StopCallbackChannelPollingTimer()
        {
            try
            {
                // CancelAsync only raises CancellationPending, so the worker may keep sleeping for
                // up to two minutes before its loop exits.
                if (objChannelPollingTimer != null && objChannelPollingTimer.IsBusy)
                {
                    objChannelPollingTimer.CancelAsync();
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
                // Cleared even though the old worker may still be running, so a new
                // RunCallbackChannelPollingTimer call can start a second worker that briefly
                // overlaps it.
                objChannelPollingTimer = null;
            }
        }
    }
}
