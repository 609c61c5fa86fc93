/*
 * Wraps the client's calls to the cloud: SOAP calls to the sync API, and WCF calls to the file
 * service that moves file content. The static constructor builds two SOAP proxies once and methods
 * choose between them. One has 30-second timeouts for quick calls and the other has 1800-second
 * send and receive timeouts for long ones. File-service methods instead build a fresh client per
 * call, over net.tcp or HTTP depending on Utils.IsTCPSupported, and most of them close it
 * afterwards. The usual pattern is: fill a parameter from shared Utils state (token, device id),
 * make the call, repeat it once if Utils.IsTokenExpired flags the error message, pass the message
 * to Utils.IsDBOrFileServerDown, and return exceptions as the result's ErrorMessage instead of
 * throwing. Two download paths can clear Utils.IsTCPSupported after a net.tcp failure, so clients
 * built afterwards use HTTP.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using CloudSync.Helpers;
using CloudSync.CloudSync_SyncAPI;
using CloudSyncBase;
using System.Threading;
using CloudSync.TCPFileService;

namespace CloudSync.FenmeBex
{
    /// <summary>
    /// Every member is static, so the proxies, URLs and server name below are shared by all callers
    /// and threads in the process. Replacing a proxy field affects every later call from anywhere.
    /// </summary>
    class CloudAccess
    {
        #region VARIABLES

        /// <summary>
        /// Appended to the base endpoint URL by plain concatenation, so the base must end with a
        /// slash to form a valid path to the SOAP service.
        /// </summary>
        private const string SYNCAPI_URL_SUFFIX = "SyncApp/SyncAPI.asmx";
        /// <summary>
        /// Appended to the TCP or HTTP file-service base. For the buffered TCP transfer mode,
        /// "/Buffered" is added after it.
        /// </summary>
        private const string SYNCSVC_URL_SUFFIX = "fileService.svc";
        /// <summary>
        /// Base SOAP URL, set by CreateSyncAPIProxy from the default and replaced by SetAPIURLs.
        /// Its scheme decides whether transport security is switched on.
        /// </summary>
        private static string msEndpointURL = null;
        /// <summary>
        /// Full SOAP address (base plus SYNCAPI_URL_SUFFIX). It is rewritten on every proxy build
        /// and by SetAPIURLs.
        /// </summary>
        public static string msSyncAPIEndpointURL = null;
        /// <summary>
        /// Substring searched for in exception messages on the download paths. When it matches, the
        /// error returned to the caller becomes DefineString.m00136 instead of the communication
        /// text.
        /// </summary>
        private const string msWCFConnectionClosed = "receive timeout being exceeded by the remote host";
        /// <summary>
        /// Send and receive timeout, in hours, for both file-service bindings (TCP and HTTP). It is
        /// long because a whole file transfer happens inside a single call.
        /// </summary>
        private const int miSyncSVCAPITimeoutHours = 8;
        /// <summary>
        /// Base timeout in seconds. The quick proxy uses it as is (30 s), and the other proxy
        /// multiplies it by 60 (1800 s, that is 30 minutes).
        /// </summary>
        private const int miMinimizeTimeOutSeconds = 30;
        /// <summary>
        /// mobjSyncAPI will create a proxy with default time-out = 30min
        /// </summary>
        private static SyncAPISoapClient mobjSyncAPI = null;
        /// <summary>
        /// mobjSyncAPIMin will create a proxy with min-out = 30sec
        /// All API which complete immediately and each call time will be less than 30sec will use objSyncAPIMin
        /// </summary>
        private static SyncAPISoapClient mobjSyncAPIMin = null;
        /// <summary>
        /// Server name from the last GetIPAddress reply. It starts empty, so the first reply
        /// carrying a non-empty name is logged.
        /// </summary>
        private static string msServerName = string.Empty;

        #endregion

        /// <summary>
        /// Validate the Certificate
        /// </summary>
        private static bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts the server certificate only when the SSL policy check found no errors. A
            // name mismatch, an untrusted chain or a missing certificate each makes the connection
            // fail. Because it is registered on ServicePointManager, this rule applies to every
            // HTTPS connection the process makes, not just this class's.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        #region Set SyncAPI connection binding details

        /// <summary>
        /// Runs once, before the first use of any static member. The callback and protocol settings
        /// therefore take effect before any proxy call made through this class. If anything here
        /// throws, the type fails to initialize and every later use of CloudAccess throws
        /// TypeInitializationException.
        /// </summary>
        static CloudAccess()
        {
            //Register the SSL certificate Validation
            ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateCertificate);
            // Enables TLS 1.0, 1.1 and 1.2 for the whole process, replacing whatever protocol set
            // was configured before.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls| SecurityProtocolType.Tls11| SecurityProtocolType.Tls12;
            // Builds the long-timeout proxy first, then the 30-second one. Each build also resets
            // msEndpointURL and msSyncAPIEndpointURL to the default, so both proxies target the
            // same address.
            CreateSyncAPIProxy(ref mobjSyncAPI,false);
            CreateSyncAPIProxy(ref mobjSyncAPIMin, true);
        }
        /// <summary>
        /// CreateSyncAPIProxy
        /// </summary>
        /// <param name="objProxy">reference of proxy</param>
        /// <param name="bMinimizeTimeOuts">TimeOuts value</param>
        private static void CreateSyncAPIProxy(ref SyncAPISoapClient objProxy, bool bMinimizeTimeOuts)
        {
            // Overwrites the shared URL fields with the default on every call. If this ran after
            // SetAPIURLs, the custom URL would be lost from these fields.
            msEndpointURL = GetSyncAPIUrl();
            msSyncAPIEndpointURL = msEndpointURL + SYNCAPI_URL_SUFFIX;

            // A separate binding per proxy lets the two proxies carry different timeouts. Changing
            // one binding later does not touch the other proxy.
            BasicHttpBinding objBasicHttpBinding = new BasicHttpBinding();

            //SyncAPI is a https API. If we try to connect using Http protocol using this API the service call will fail. WCF does not support auto redirect.
            //To support auto redirect, we have to use Security mode = Transport.
            //So creating the end point to support auto redirect
            if (msEndpointURL.StartsWith("https", StringComparison.InvariantCultureIgnoreCase))
                objBasicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;

            // Example: with bMinimizeTimeOuts true, the value is 30 seconds; with false, it is 30
            // * 60 = 1800 seconds. The TimeSpan below is built from seconds.
            int iConvervativeTimeout = bMinimizeTimeOuts ? miMinimizeTimeOutSeconds : miMinimizeTimeOutSeconds * 60;

            //Set minimum time out value
            objBasicHttpBinding.ReceiveTimeout =
            objBasicHttpBinding.SendTimeout = new TimeSpan(0, 0, iConvervativeTimeout);

            // Only the quick proxy gets tightened open and close timeouts. The long proxy keeps
            // BasicHttpBinding's defaults for those two.
            if (bMinimizeTimeOuts)
            {
                objBasicHttpBinding.OpenTimeout =
                objBasicHttpBinding.CloseTimeout = new TimeSpan(0, 0, iConvervativeTimeout);
            }
            // Caps a single reply at int.MaxValue bytes, about 2 GB, far above the binding's small
            // default cap.
            objBasicHttpBinding.MaxReceivedMessageSize = 2147483647;
            EndpointAddress objEndpoint = new EndpointAddress(msSyncAPIEndpointURL);

            // Assigned through ref, so the static field passed in (mobjSyncAPI or mobjSyncAPIMin)
            // is replaced itself.
            objProxy = new SyncAPISoapClient(objBasicHttpBinding, objEndpoint);
        }

        /// <summary>
        /// Fileserver connection binding
        /// Set connection string and connection mode details
        /// </summary>
        /// <param name="objTransferMode">Defines TransferMode type</param>
        public static FileServiceClient FileServiceBinding(Utils.FileTransferMode objTransferMode)
        {
            // Builds a new client on every call, and ownership passes to the caller, who must
            // close it. Utils.IsTCPSupported selects net.tcp (DefineString.DefaultSVC_TCPURL) or
            // HTTP (DefineString.DefaultSVC_HTTPURL). The download paths can clear that flag, so
            // consecutive calls can return clients over different protocols.
            FileServiceClient objFileServiceClient = null;
            string sSyncSVCEndpointURL = string.Empty;
            EndpointAddress objEndpoint = null;

            if (Utils.IsTCPSupported)
            {
                sSyncSVCEndpointURL = DefineString.DefaultSVC_TCPURL + SYNCSVC_URL_SUFFIX;
                // Buffered mode addresses a separate endpoint: base + "fileService.svc/Buffered".
                // Streamed mode uses base + "fileService.svc". The server must expose a matching
                // endpoint for each form.
                if (objTransferMode == Utils.FileTransferMode.Buffered)
                    sSyncSVCEndpointURL += "/" + Utils.FileTransferMode.Buffered.ToString();

                objEndpoint = new EndpointAddress(sSyncSVCEndpointURL);
                // The binding's transfer mode and size limits come from the same objTransferMode
                // that chose the address, so address and binding stay consistent.
                objFileServiceClient = new FileServiceClient(GetTCPBindObject(objTransferMode), objEndpoint);
                Logger.Log(LoggingLevel.INFO, MethodInfo.GetCurrentMethod().Name, "Connection established using net.TCP protocol; API URL sSyncSVCEndpointURL = " + sSyncSVCEndpointURL);
            }
            else
            {
                // The HTTP branch ignores objTransferMode. GetHTTPBindObject always returns a
                // streamed binding, whatever mode was requested.
                sSyncSVCEndpointURL = DefineString.DefaultSVC_HTTPURL + SYNCSVC_URL_SUFFIX;

                // Transport security is decided from the base URL's scheme, the same way as for
                // the SOAP proxies.
                BasicHttpBinding objBinding = GetHTTPBindObject(DefineString.DefaultSVC_HTTPURL);
                objEndpoint = new EndpointAddress(sSyncSVCEndpointURL);
                objFileServiceClient = new FileServiceClient(objBinding, objEndpoint);
                Logger.Log(LoggingLevel.INFO, MethodInfo.GetCurrentMethod().Name, "Connection established using http protocol; API URL sSyncSVCEndpointURL is = " + sSyncSVCEndpointURL);
            }
            return objFileServiceClient;
        }

        /// <summary>
        /// Netpipe binding object
        /// set Name, MaxBufferPoolSize,MaxBufferSize,MaxReceivedMessageSize, TransferMode, 
        /// </summary>
        /// <param name="objTransferMode">Defines TransferMode type</param>
        private static NetTcpBinding GetTCPBindObject(Utils.FileTransferMode objTransferMode)
        {
            // The net.tcp binding runs with security off. Send and receive allow the same 8-hour
            // window as the HTTP binding.
            NetTcpBinding objNetTcpBinding = new NetTcpBinding();
            objNetTcpBinding.Name = "MyEndPoint";
            objNetTcpBinding.Security.Mode = SecurityMode.None;
            // 8 hours, taken from miSyncSVCAPITimeoutHours.
            objNetTcpBinding.SendTimeout = objNetTcpBinding.ReceiveTimeout = new TimeSpan(miSyncSVCAPITimeoutHours, 0, 0);

            //Buffered mode is supports only 64KB to 2GB data transfer
            if (objTransferMode == Utils.FileTransferMode.Buffered)
            {
                // In buffered mode WCF requires MaxBufferSize to equal MaxReceivedMessageSize, so
                // both are int.MaxValue. A whole message must fit in memory, which limits it to
                // about 2 GB.
                objNetTcpBinding.MaxBufferPoolSize = 2147483647;
                objNetTcpBinding.MaxBufferSize = int.MaxValue;
                objNetTcpBinding.MaxReceivedMessageSize = 2147483647;
                objNetTcpBinding.TransferMode = TransferMode.Buffered;
            }
            else
            {
                // Streamed mode buffers only the message headers, so 64 KB buffers are enough. The
                // body cap, 21474836470 bytes, is ten times int.MaxValue (about 20 GB); this only
                // works because MaxReceivedMessageSize is a long.
                objNetTcpBinding.MaxBufferPoolSize = 65536;
                objNetTcpBinding.MaxBufferSize = 65536;
                objNetTcpBinding.MaxReceivedMessageSize = 21474836470;
                objNetTcpBinding.TransferMode = TransferMode.Streamed;
            }

            // Reader quotas are raised to int.MaxValue, so large arrays, strings or deep nesting
            // in file-service messages are not rejected by the XML reader.
            objNetTcpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
            objNetTcpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            objNetTcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            objNetTcpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            objNetTcpBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            return objNetTcpBinding;
        }

        /// <summary>
        /// Http binding object
        /// set Name, MaxBufferPoolSize,MaxBufferSize,MaxReceivedMessageSize, TransferMode, 
        /// </summary>
        private static BasicHttpBinding GetHTTPBindObject(string sDefaultURL)
        {
            // Builds the HTTP counterpart of the streamed net.tcp binding. It has the same 64 KB
            // buffers, the same 20 GB body cap and the same quotas, plus transport security when
            // the URL is https.
            BasicHttpBinding objBasicHttpBinding = new BasicHttpBinding();
            if (sDefaultURL.StartsWith("https", StringComparison.InvariantCultureIgnoreCase))
                objBasicHttpBinding.Security.Mode =  BasicHttpSecurityMode.Transport;

            // A fixed binding name, set only on the HTTP binding. The net.tcp binding uses
            // "MyEndPoint".
            objBasicHttpBinding.Name = "BasicHttpBinding_IFileService";
            objBasicHttpBinding.SendTimeout = objBasicHttpBinding.ReceiveTimeout = new TimeSpan(miSyncSVCAPITimeoutHours, 0, 0);
            objBasicHttpBinding.MaxBufferPoolSize = 65536;
            objBasicHttpBinding.MaxBufferSize = 65536;
            // Ten times int.MaxValue, matching the streamed net.tcp cap.
            objBasicHttpBinding.MaxReceivedMessageSize = 21474836470;
            objBasicHttpBinding.TransferMode = TransferMode.Streamed;
            objBasicHttpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
            objBasicHttpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            objBasicHttpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            objBasicHttpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            objBasicHttpBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            return objBasicHttpBinding;
        }

        /// <summary>
        /// Get the SyncAPI URL
        /// </summary>
        private static string GetSyncAPIUrl()
        {
            // Returns DefineString.DefaultEndpointURL unchanged. This is the only source for the
            // base URL the static constructor uses.
            return DefineString.DefaultEndpointURL;
        }
        #endregion

        #region Public calls

        public static SyncProtocolResult SetCommunicationProtocol(int iProtocol)
        {
            // Sends the chosen protocol number for this device. When Utils.IsInternetDown is set,
            // nothing is sent and the empty result is returned. The first call goes through the
            // 30-second proxy; the token-expired retry goes through the long proxy. Exceptions are
            // logged here rather than copied into ErrorMessage, so callers see only errors the
            // server itself reported.
            SyncProtocolResult objSyncProtocolResult = new SyncProtocolResult();
            if (Utils.IsInternetDown)
                return objSyncProtocolResult;

            try
            {
                SyncProtocolParameter objParameter = new SyncProtocolParameter();
                objParameter.DeviceID = Utils.msDeviceID;
                objParameter.CommunicationProtocol = iProtocol;
                // Uses the 30-second proxy, so a slow server shows up as a TimeoutException in the
                // catch below.
                objSyncProtocolResult = mobjSyncAPIMin.UpdateCommunicationProtocol(Utils.msToken, objParameter);

                if (Utils.IsTokenExpired(objSyncProtocolResult.ErrorMessage))
                    objSyncProtocolResult = mobjSyncAPI.UpdateCommunicationProtocol(Utils.msToken, objParameter);

                Utils.IsDBOrFileServerDown(objSyncProtocolResult.ErrorMessage);
            }
            catch (Exception ex)
            {
                string sCommException = string.Empty;

                // When Utils.IsCommunicationException returns true, nothing is logged here.
                // Otherwise a timeout logs only its message and any other exception is logged in
                // full.
                if (!Utils.IsCommunicationException(ref ex, ref sCommException))
                {
                    if (ex is System.TimeoutException)
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, DefineString.m00135 + ", Exception:" + ex.Message);
                    else
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, DefineString.m00135, ex);
                }
            }

            return objSyncProtocolResult;
        }

        /// <summary>
        /// Set the API URL using mobjSyncAPI object
        /// </summary>
        /// <param name="sAPIURL"></param>
        public static void SetAPIURLs(string sAPIURL)
        {
            // Replaces the base URL; the caller must include the trailing slash before the suffix
            // is appended. Only mobjSyncAPI is rebuilt, reusing its binding with its timeouts and
            // security mode at the new address. mobjSyncAPIMin keeps the address it got in the
            // static constructor, so calls through the quick proxy are not redirected.
            msEndpointURL = sAPIURL;
            msSyncAPIEndpointURL = msEndpointURL + SYNCAPI_URL_SUFFIX;
            //Update proxy end point URL
            mobjSyncAPI = new SyncAPISoapClient(mobjSyncAPI.Endpoint.Binding, new EndpointAddress(msSyncAPIEndpointURL));
        }

        /// <summary>
        /// Method calls Login API and passing the input parameters
        /// </summary>
        /// <param name="userName">Login User name</param>
        /// <param name="bIsEncypted">IsPassword Encrypted or not Yes/No</param>
        public static LoginResult LoginUser(string sUserName, string sPassword, long lClientID,bool bIsEncypted)
        {
            // Logs in through the 30-second proxy using DefineString.APIKey and no session token,
            // and makes no token-expiry retry. The bIsEncypted flag selects
            // DefineString.PasswordEncyptedYes or PasswordEncyptedNo. If the proxy throws, a
            // TimeoutException is reported with the fixed text "The remote name could not be
            // resolved"; any other exception reports its own message.
            LoginResult objLoginResult = new LoginResult();
            try
            {
                objLoginResult = mobjSyncAPIMin.AccountLogin(DefineString.APIKey, lClientID, sUserName, sPassword, string.Empty, bIsEncypted ? DefineString.PasswordEncyptedYes : DefineString.PasswordEncyptedNo);
            }
            catch (System.Exception ex)
            {
                //catch any exception if it thrown from the proxy 
                if (ex is System.TimeoutException)
                    objLoginResult.ErrorMessage = "The remote name could not be resolved";
                else
                    objLoginResult.ErrorMessage = ex.Message;
            }
            return objLoginResult;
        }

        /// <summary>
        /// Method calls Logout API, Device id and token passed to API to Deregister device id 
        /// </summary>
        public static LogoutResult LogoutUser()
        {
            // Sends only the current token through the 30-second proxy. Any exception's message
            // becomes the result's ErrorMessage.
            LogoutResult objLogoutResult = new LogoutResult();
            try
            {
                objLogoutResult = mobjSyncAPIMin.Logout(Utils.msToken);
            }
            catch (System.Exception ex)
            {
                //catch any exception if it thrown from the proxy 
                objLogoutResult.ErrorMessage = ex.Message;
            }
            return objLogoutResult;
        }

        /// <summary>
        /// Get the sync mappings for the user
        /// </summary>
        public static SyncFolderListResult GetSyncFolderList()
        {
            // Builds the request from the shared Utils state (device, machine and mapping ids, and
            // the SSO flag) before the try block, so only the service call is guarded. Uses the
            // long proxy.
            SyncFolderListResult objSyncResult = new SyncFolderListResult();
            SyncFolderListParameter objSyncFolder = new SyncFolderListParameter();
            objSyncFolder.DeviceID = Utils.msDeviceID;
            objSyncFolder.IsSSOUser = Utils.bSSOUser;
            objSyncFolder.MachineID = Utils.msMachineID;
            objSyncFolder.MappingID = Utils.msMappingID;
            try
            {
                // When Utils.IsTokenExpired recognizes the error message, the identical request is
                // sent once more, reading Utils.msToken again at that moment; a second expiry is
                // not retried. IsDBOrFileServerDown then inspects the final message, and its
                // return value is not used here.
                objSyncResult = mobjSyncAPI.SyncFolderList(Utils.msToken, objSyncFolder);
                if (Utils.IsTokenExpired(objSyncResult.ErrorMessage))
                    objSyncResult = mobjSyncAPI.SyncFolderList(Utils.msToken, objSyncFolder);

                Utils.IsDBOrFileServerDown(objSyncResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy
                objSyncResult.ErrorMessage = objEx.Message;
            }
            return objSyncResult;
        }

       

        /// <summary>
        /// Get the DeviceID From the server
        /// </summary>
        /// <returns></returns>
        public static GetDeviceIDResult GetDeviceID(int iClientID)
        {
            // iClientID is sent as PreviousUserClientID alongside the current device id. Both the
            // first call and the retry use the 30-second proxy.
            GetDeviceIDResult objDeviceIDResult = new GetDeviceIDResult();
            GetDeviceIDParameter objGetDeviceIDParameter = new GetDeviceIDParameter();
            objGetDeviceIDParameter.DeviceID = Utils.msDeviceID;
            objGetDeviceIDParameter.PreviousUserClientID = iClientID;
            try
            {
                objDeviceIDResult = mobjSyncAPIMin.GetDeviceID(Utils.msToken, objGetDeviceIDParameter);
                if (Utils.IsTokenExpired(objDeviceIDResult.ErrorMessage))
                    objDeviceIDResult = mobjSyncAPIMin.GetDeviceID(Utils.msToken, objGetDeviceIDParameter);

                Utils.IsDBOrFileServerDown(objDeviceIDResult.ErrorMessage);
            }
            catch (Exception ex)
            {
                objDeviceIDResult.ErrorMessage = ex.Message;
            }
            return objDeviceIDResult;
        }

        /// <summary>
        /// Gettign the sync list from server
        /// </summary>
        /// <param name="iChangeType">Change type</param>
        /// <returns></returns>
        public static ChangeListResult GetChageListForDevice(short iChangeType)
        {
            // Requests server-side changes of iChangeType for this device through the long proxy.
            // If the exception text mentions the HTTP request context being aborted by the server,
            // the error becomes "es021:" followed by the app resource es021. Otherwise it is the
            // exception's message.
            ChangeListResult objChangeListResult = new ChangeListResult();
            ChangeListParameter objChangeListParameter = new ChangeListParameter();
            try
            {
                objChangeListParameter.DeviceID = Utils.msDeviceID;
                objChangeListParameter.ChangeType = iChangeType;
                // The client's current time is sent as UTC, even though the field is named
                // LocalDate.
                objChangeListParameter.LocalDate = DateTime.UtcNow;
                // Both lists are null by default, so the server receives no exception lists unless
                // the preference check below adds them.
                objChangeListParameter.FileExceptionList = null;
                objChangeListParameter.FolderExceptionList = null;
                
                // Any value other than "0" attaches the stored cloud-to-local exception lists;
                // null also counts as not "0". The flag is set to "2" before the call, and nothing
                // in this method sets it back to "0". A request that fails therefore leaves it
                // non-zero, and the next change-list request sends the lists again.
                if (DbHandler.Instance.GetPreferenceValue("REPROCESS_SERVER_EXCEPTION") != "0")
                {
                    DbHandler.Instance.UpsertPreferenceValue("REPROCESS_SERVER_EXCEPTION", "2"); //2 means already in process
                    objChangeListParameter.FileExceptionList = DbHandler.Instance.GetCloudtoLocalException(Utils.ExceptionTypes.CloudToLocalFile);
                    objChangeListParameter.FolderExceptionList = DbHandler.Instance.GetCloudtoLocalException(Utils.ExceptionTypes.CloudToLocalFolder);
                }

                // The same parameter object, lists included, is reused for the token-expired retry
                // below.
                objChangeListResult = mobjSyncAPI.ChangeList(Utils.msToken, objChangeListParameter);
                if (Utils.IsTokenExpired(objChangeListResult.ErrorMessage))
                    objChangeListResult = mobjSyncAPI.ChangeList(Utils.msToken, objChangeListParameter);

                Utils.IsDBOrFileServerDown(objChangeListResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy
                if (objEx.Message.Contains("This could also be due to an HTTP request context being aborted by the server"))
                    objChangeListResult.ErrorMessage = "es021:" + App.Current.FindResource("es021").ToString();
                else
                    objChangeListResult.ErrorMessage = objEx.Message;
            }
            return objChangeListResult;
        }

        /// <summary>
        /// Notify the completion of File list Download to Server
        /// This will be work for sync item list not for upload queue items in PC/SVC client.
        /// </summary>
        /// <param name="dtSyncEndDate">Sync End time</param>
        /// <returns></returns>
        public static SyncCompleteResult SyncComplete(DateTime dtSyncEndDate)
        {
           // Reports the end time of a download sync for this device through the 30-second proxy.
           SyncCompleteResult objSyncCompleteResult = new SyncCompleteResult();
            SyncCompleteParameter objSyncCompleteParameter = new SyncCompleteParameter();
            objSyncCompleteParameter.DeviceID = Utils.msDeviceID;
            objSyncCompleteParameter.SyncEndDate = dtSyncEndDate;

            try
            {
                objSyncCompleteResult = mobjSyncAPIMin.SyncComplete(Utils.msToken, objSyncCompleteParameter);
                if (Utils.IsTokenExpired(objSyncCompleteResult.ErrorMessage))
                    objSyncCompleteResult = mobjSyncAPIMin.SyncComplete(Utils.msToken, objSyncCompleteParameter);

                Utils.IsDBOrFileServerDown(objSyncCompleteResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objSyncCompleteResult.ErrorMessage = objEx.Message;
            }
            return objSyncCompleteResult;
        }

        /// <summary>
        /// inform server if user delete files/folder while sync app/service is down.
        /// Also, server check files/folders modified on client PC which will sent as FolderChange/FileChange.
        /// </summary>
        /// <param name="objChangeFolderList"></param>
        /// <param name="sLocalFileList"></param>
        /// <returns></returns>
        public static SyncLocalItemResult SyncLocalItems(List<ClientFolderItem> objChangeFolderList, List<ClientFileItem> objChangeFileList)
        {
            // Reports local folder and file changes through the long proxy.
            SyncLocalItemResult objSyncLocalItemResult = new SyncLocalItemResult() ;
            SyncLocalItemParameter objSyncLocalItemParameter = new SyncLocalItemParameter();
            try
            {
                objSyncLocalItemParameter.DeviceID = Utils.msDeviceID + "*" + Environment.MachineName + "-" + Environment.UserDomainName + @"\" +  Environment.UserName;
                // A null list is sent as null, not as an empty array.
                objSyncLocalItemParameter.ChangedFolderList = objChangeFolderList == null ? null : objChangeFolderList.ToArray();
                objSyncLocalItemParameter.ChangedFileList = objChangeFileList == null ? null : objChangeFileList.ToArray();
                // Timestamp in UTC, taken just before the call.
                objSyncLocalItemParameter.LocalDateTime = DateTime.UtcNow;
                objSyncLocalItemResult = mobjSyncAPI.SyncLocalItem(Utils.msToken, objSyncLocalItemParameter);
                if (Utils.IsTokenExpired(objSyncLocalItemResult.ErrorMessage))
                    objSyncLocalItemResult = mobjSyncAPI.SyncLocalItem(Utils.msToken, objSyncLocalItemParameter); ;

                Utils.IsDBOrFileServerDown(objSyncLocalItemResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objSyncLocalItemResult.ErrorMessage = objEx.Message;
            }
            return objSyncLocalItemResult;
        }

        /// <summary>
        /// Method calls ProcessHeaderChange API.
        /// This API request all the paths which are sync from the server on the server frequency, This API will call for only Tree PnC User
        /// and also that syncFolder should not system folder. 
        /// </summary>
        public static ProcessHeaderChangeResult ProcessHeaderChange()
        {
            // Sends the local sync-folder paths from DbHandler.GetLocalSyncFolderList(true)
            // through the 30-second proxy.
            ProcessHeaderChangeResult objHeaderChangeResult = new ProcessHeaderChangeResult();
            ProcessHeaderChangeParameter objHeaderChangeParameter = new ProcessHeaderChangeParameter();
            try
            {
                objHeaderChangeParameter.DeviceID = Utils.msDeviceID;
                // This read happens inside the try block. If the database call throws, no request
                // is sent and the exception message is returned as the error.
                objHeaderChangeParameter.PathList = DbHandler.Instance.GetLocalSyncFolderList(true).ToArray(); ;
                objHeaderChangeResult = mobjSyncAPIMin.ProcessHeaderChange(Utils.msToken, objHeaderChangeParameter);
                if (Utils.IsTokenExpired(objHeaderChangeResult.ErrorMessage))
                    objHeaderChangeResult = mobjSyncAPIMin.ProcessHeaderChange(Utils.msToken, objHeaderChangeParameter);

                Utils.IsDBOrFileServerDown(objHeaderChangeResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objHeaderChangeResult.ErrorMessage = objEx.Message;
            }
            return objHeaderChangeResult;
        }
        
        /// <summary>
        /// Method calls GetAllItemsForSync API
        /// Get all the tree nodeigns for the given device id and mapping id
        /// </summary>
        public static GetAllSyncItemsResult GetTreeNodeList()
        {
            // Fetches all items for sync for this device through the long proxy. Only the device
            // id is sent.
            GetAllSyncItemsResult objSyncResult = new GetAllSyncItemsResult();
            GetAllSyncItemParameter objGetAllSyncItemParameter = new GetAllSyncItemParameter();
            objGetAllSyncItemParameter.DeviceID = Utils.msDeviceID;
            try
            {
                objSyncResult = mobjSyncAPI.GetAllItemsForSync(Utils.msToken, objGetAllSyncItemParameter);
                if (Utils.IsTokenExpired(objSyncResult.ErrorMessage))
                    objSyncResult = mobjSyncAPI.GetAllItemsForSync(Utils.msToken, objGetAllSyncItemParameter);

                Utils.IsDBOrFileServerDown(objSyncResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objSyncResult.ErrorMessage = objEx.Message;
            }
            return objSyncResult;
        }

        /// <summary>
        /// Method calls UpdateAllSyncItems API.
        /// Update the selected items to sync from the to device to server.
        /// </summary>
        /// <param name="objSyncItems">SyncItems array list</param>
        public static AddSyncFolderResult UpdateAllSyncItems(SyncItems[] objSyncItems)
        {
            // Sends the full selection of items to sync through the long proxy, along with device,
            // machine and mapping ids and the SSO flag.
            AddSyncFolderResult objSyncResult = new AddSyncFolderResult();
            AddSyncFolderParameter objAddSyncFolderParameter = new AddSyncFolderParameter();
            try
            {
                objAddSyncFolderParameter.DeviceID = Utils.msDeviceID;
                objAddSyncFolderParameter.AllSyncSelectedItems = objSyncItems;
                // The device name is the local machine name, read at call time.
                objAddSyncFolderParameter.DeviceName = Environment.MachineName;
                objAddSyncFolderParameter.MachineID = Utils.msMachineID;
                objAddSyncFolderParameter.MappingID = Utils.msMappingID;
                objAddSyncFolderParameter.SSOUser = Utils.bSSOUser;

                objSyncResult = mobjSyncAPI.UpdateAllItemsToSync(Utils.msToken, objAddSyncFolderParameter);
                if (Utils.IsTokenExpired(objSyncResult.ErrorMessage))
                    objSyncResult = mobjSyncAPI.UpdateAllItemsToSync(Utils.msToken, objAddSyncFolderParameter);

                Utils.IsDBOrFileServerDown(objSyncResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objSyncResult.ErrorMessage = objEx.Message;
            }
            return objSyncResult;
        }
        /// <summary>
        /// called as part of removing sychronization folder right from the sync icon
        /// </summary>
        /// <param name="lFolderID"></param>
        /// <returns></returns>
        public static RequestFullSyncResult RequestFullSync(long lFolderID)
        {
            // Asks for a full resync of one folder through the 30-second proxy.
            RequestFullSyncResult objRequestFullSyncResult = new RequestFullSyncResult();
            RequestFullSyncParameter objRequestFullSyncParameter = new RequestFullSyncParameter();
            try
            {
                objRequestFullSyncParameter.DeviceID = Utils.msDeviceID;
                //IMPORTANT: if we send 0, cloud service deletes the metadata for sync folder item
                //so we should not send 0 in this case.
                objRequestFullSyncParameter.FolderID = lFolderID;

                objRequestFullSyncResult = mobjSyncAPIMin.RequestFullSync(Utils.msToken, objRequestFullSyncParameter);
                if (Utils.IsTokenExpired(objRequestFullSyncResult.ErrorMessage))
                    objRequestFullSyncResult = mobjSyncAPIMin.RequestFullSync(Utils.msToken, objRequestFullSyncParameter);

                Utils.IsDBOrFileServerDown(objRequestFullSyncResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objRequestFullSyncResult.ErrorMessage = objEx.Message;
            }

            return objRequestFullSyncResult;
        }
        #region Uploads

        /// <summary>
        /// Calls SyncPreInitUpload_Init webservice in SyncApp/SyncAPI.asmx
        /// </summary>
        /// <param name="objUploadParameter"></param>
        /// <returns></returns>
        public static SyncPreInitUploadResult PreUpload_Init(SyncPreInitUploadParameter objUploadParameter)
        {
            // Sends the caller's upload parameter unchanged, with the current token, through the
            // long proxy. The retry reuses the same object.
            SyncPreInitUploadResult objUploadResult = new SyncPreInitUploadResult();
            try
            {
                objUploadResult = mobjSyncAPI.SyncUploadPreInit(Utils.msToken, objUploadParameter);
                if (Utils.IsTokenExpired(objUploadResult.ErrorMessage))
                    objUploadResult = mobjSyncAPI.SyncUploadPreInit(Utils.msToken, objUploadParameter);

                Utils.IsDBOrFileServerDown(objUploadResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objUploadResult.ErrorMessage = objEx.Message;
            }

            return objUploadResult;
        }

        /// <summary>
        /// Calls SyncUploadResume webservice in SyncApp/SyncAPI.asmx
        /// </summary>
        /// <param name="objUploadParameter"></param>
        public static SyncPreInitUploadResult ResumeUpload_Init(SyncPreInitUploadParameter objUploadParameter)
        {
            // Same shape as PreUpload_Init, but calls SyncUploadResume. It also returns a
            // SyncPreInitUploadResult.
            SyncPreInitUploadResult objUploadResult = new SyncPreInitUploadResult();
            try
            {
                objUploadResult = mobjSyncAPI.SyncUploadResume(Utils.msToken, objUploadParameter);
                if (Utils.IsTokenExpired(objUploadResult.ErrorMessage))
                    objUploadResult = mobjSyncAPI.SyncUploadResume(Utils.msToken, objUploadParameter);

                Utils.IsDBOrFileServerDown(objUploadResult.ErrorMessage);
            }
            catch (Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objUploadResult.ErrorMessage = objEx.Message;
            }

            return objUploadResult;
        }

        /// <summary>
        /// Method calls CheckConnection API, API to requet changelist.
        /// </summary>
        public static CheckConnectionResult CheckConnectionWithHTTP()
        {
            // Connectivity probe over the SOAP API using the 30-second proxy. Unlike most calls
            // here, it does not pass the reply to Utils.IsDBOrFileServerDown.
            CheckConnectionResult objCheckConnResult = new CheckConnectionResult();

            CheckConnectionParameter objCheckConnectionParameter = new CheckConnectionParameter();
            try
            {
                objCheckConnectionParameter.DeviceID = Utils.msDeviceID;
                objCheckConnResult = mobjSyncAPIMin.CheckConnection(Utils.msToken, objCheckConnectionParameter);
                if (Utils.IsTokenExpired(objCheckConnResult.ErrorMessage))
                    objCheckConnResult = mobjSyncAPIMin.CheckConnection(Utils.msToken, objCheckConnectionParameter);
            }
            catch (System.Exception ex)
            {
                string sCommException = string.Empty;

                if (!Utils.IsCommunicationException(ref ex, ref sCommException))
                {
                    //catch any exception if it thrown from the proxy 
                    if (ex is System.TimeoutException)                     
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "Exception:" + ex.Message);
                    else
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
                }
                // On any exception, ErrorMessage is overwritten with whatever
                // Utils.IsCommunicationException wrote into sCommException, which starts as an
                // empty string.
                objCheckConnResult.ErrorMessage = sCommException;
            }
            return objCheckConnResult;
        }

        /// <summary>
        /// Method calls CheckConnection API, API to requet changelist.
        /// </summary>
        public static int CheckConnectionWithTCP()
        {
            // Connectivity probe over the file service. It returns the service's integer reply, or
            // -1 when the call throws.
            FileServiceClient objFileServiceClient = null;
            int iCheckConnResult = -1;

            try
            {
                // Despite the name, TCPConnectionMode returns an HTTP client when
                // Utils.IsTCPSupported is false, so this probe can run over HTTP.
                objFileServiceClient = TCPConnectionMode();
                iCheckConnResult = objFileServiceClient.CheckConnection();
            }
            catch (ThreadAbortException){} //application closing or log-out
            catch (System.Exception ex)
            {
                //catch any exception if it thrown from the proxy 
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
            }

            // A faulted client is left as is, because calling Close on a faulted channel throws.
            // Any other state is closed.
            if (objFileServiceClient != null && objFileServiceClient.State != System.ServiceModel.CommunicationState.Faulted)
                objFileServiceClient.Close();

            return iCheckConnResult;
        }

        /// <summary>
        /// Method calls GetIPAddress API to get the public IP address.
        /// </summary>
        public static string GetIPAddress()
        {
            // Returns the public IP address reported by the server through the 30-second proxy. If
            // the call throws, it returns an empty string.
            try
            {
                GetIPAddressResult objIPAddressResult = mobjSyncAPIMin.GetIPAddress();
                // Logs a warning whenever the reported server name differs from the last one seen.
                // The first reply with a non-empty name therefore logs, and so does every later
                // change.
                if (msServerName != objIPAddressResult.ServerName)
                {
                    msServerName = objIPAddressResult.ServerName;
                    Logger.Log(LoggingLevel.WARNING, string.Format(CloudSyncBase.DefineString.m00148, msServerName), string.Empty);
                }
                return objIPAddressResult.IPAddress;
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception ex)
            {
                string sCommException = string.Empty;

                if (!Utils.IsCommunicationException(ref ex, ref sCommException))
                {
                    //catch any exception if it thrown from the proxy 
                    if (ex is System.TimeoutException)
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "Exception:" + ex.Message);
                    else
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
                }
            }

            // Reached only after an exception. An empty string means no address was obtained.
            return string.Empty;
        }

        /// <summary>
        /// Calls GetServerFileDetails web service
        /// </summary>
        /// <param name="objDownloadParameter"></param>
        /// <returns></returns>
        public static DownloadServerResult GetServerFileItemDetails(DownloadServerRequest objDownloadParameter)
        {
            // Gets server-side file details through a new file-service client. The token travels
            // inside the request object, so this writes into the caller's DownloadServerRequest.
            DownloadServerResult objDownloadServerResult = new DownloadServerResult();
            FileServiceClient objFileServiceClient = null;

            try
            {
                // The token is written before the first call and written again before the retry.
                // The retry therefore carries whatever Utils.msToken holds after the expiry was
                // detected.
                objDownloadParameter.Token = Utils.msToken;

                objFileServiceClient = TCPConnectionMode();
                // The calls go through the IFileService interface. The concrete client is kept so
                // it can be closed at the end.
                IFileService objIFileService = objFileServiceClient;
                objDownloadServerResult = objIFileService.GetServerFileDetails(objDownloadParameter);

                if (Utils.IsTokenExpired(objDownloadServerResult.ErrorMessage))
                {
                    objDownloadParameter.Token = Utils.msToken;
                    objDownloadServerResult = objIFileService.GetServerFileDetails(objDownloadParameter);
                }
                Utils.IsDBOrFileServerDown(objDownloadServerResult.ErrorMessage);
            }
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                string sCommException = string.Empty;
                // Communication exceptions return the text produced by
                // Utils.IsCommunicationException. Other exceptions return m00136 when the message
                // contains msWCFConnectionClosed, and sCommException otherwise.
                if (Utils.IsCommunicationException(ref objEx, ref sCommException))
                    objDownloadServerResult.ErrorMessage = sCommException;
                else
                {
                    if (objEx.Message.Contains(msWCFConnectionClosed))
                        objDownloadServerResult.ErrorMessage = DefineString.m00136;
                    else
                        objDownloadServerResult.ErrorMessage = sCommException;
                }
            }

            // Closes the client unless it is faulted, because Close throws on a faulted channel.
            if (objFileServiceClient != null && objFileServiceClient.State != System.ServiceModel.CommunicationState.Faulted)
                objFileServiceClient.Close();

            return objDownloadServerResult;
        }

        /// <summary>
        /// Method calls SyncDownloadPreInit API
        /// </summary>
        /// <param name="objDownloadParameter"></param>
        /// <returns></returns>
        public static DownloadServerResult SyncDownloadPreInit(DownloadServerRequest objDownloadParameter)
        {
            // Same flow as GetServerFileItemDetails, but a particular net.tcp timeout also
            // switches the process to HTTP for later file-service clients.
            DownloadServerResult objDownloadServerResult = new DownloadServerResult();
            FileServiceClient objFileServiceClient = null;
            try
            {
                objDownloadParameter.Token = Utils.msToken;
                objFileServiceClient = TCPConnectionMode();
                IFileService objIFileService = objFileServiceClient;
                objDownloadServerResult = objIFileService.SyncDownloadPreInit(objDownloadParameter);

                if (Utils.IsTokenExpired(objDownloadServerResult.ErrorMessage))
                {
                    objDownloadParameter.Token = Utils.msToken;
                    objDownloadServerResult = objIFileService.SyncDownloadPreInit(objDownloadParameter);
                }
                Utils.IsDBOrFileServerDown(objDownloadServerResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                string sCommException = string.Empty;
                if (Utils.IsCommunicationException(ref objEx, ref sCommException))
                    objDownloadServerResult.ErrorMessage = sCommException;
                else
                {
                    if (objEx is System.TimeoutException)
                    {
                        string sEx = objEx.Message;
                        // Both phrases must appear: the first at an index above 0 and the second
                        // anywhere. A timeout message that mentions the reply timeout but not a
                        // net.tcp request keeps TCP enabled and is only logged.
                        if (sEx.IndexOf("did not receive a reply within the configured timeout", StringComparison.OrdinalIgnoreCase) > 0
                            && sEx.IndexOf("This request operation sent to net.tcp", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            // Clears the shared flag, so the next FileServiceBinding call builds
                            // an HTTP client. This request still fails, with m00134 as its error
                            // unless the check below replaces it.
                            Utils.IsTCPSupported = false;
                            sCommException = DefineString.m00134;
                            Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format(
                                "net.TCP connection is timed out, it will connect with http; File name - {0}, Server FileID {1}, Exception:{2}",
                                    objDownloadParameter.FilePath, objDownloadParameter.ServerFileID, objEx.Message));
                        }
                        else
                            Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("File name - {0}, Server FileID {1}, Exception:{2}",
                                 objDownloadParameter.FilePath, objDownloadParameter.ServerFileID, objEx.Message));
                    }
                    else
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("File name - {0}, Server FileID {1}",
                                objDownloadParameter.FilePath, objDownloadParameter.ServerFileID), objEx);

                    // A message containing msWCFConnectionClosed takes priority over m00134 and
                    // over any communication text.
                    if (objEx.Message.Contains(msWCFConnectionClosed))
                        objDownloadServerResult.ErrorMessage = DefineString.m00136;
                    else
                        objDownloadServerResult.ErrorMessage = sCommException;
                }
            }

            if (objFileServiceClient != null && objFileServiceClient.State != System.ServiceModel.CommunicationState.Faulted)
                objFileServiceClient.Close();

            return objDownloadServerResult;
        }

        /// <summary>
        /// Method calls SyncDownloadResume API
        /// </summary>
        /// <param name="objDownloadParameter"></param>
        /// <returns></returns>
        public static DownloadServerResult SyncDownloadResume(DownloadServerRequest objDownloadParameter)
        {
            // Same flow as SyncDownloadPreInit, calling SyncDownloadResume, but with no switch to
            // HTTP on timeout.
            DownloadServerResult objDownloadServerResult = new DownloadServerResult();
            FileServiceClient objFileServiceClient = null;
            try
            {
                objDownloadParameter.Token = Utils.msToken;
                objFileServiceClient = TCPConnectionMode();
                IFileService objIFileService = objFileServiceClient;
                objDownloadServerResult = objIFileService.SyncDownloadResume(objDownloadParameter);

                if (Utils.IsTokenExpired(objDownloadServerResult.ErrorMessage))
                {
                    objDownloadParameter.Token = Utils.msToken;
                    objDownloadServerResult = objIFileService.SyncDownloadResume(objDownloadParameter);
                }
                Utils.IsDBOrFileServerDown(objDownloadServerResult.ErrorMessage);
            }
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                string sCommException = string.Empty;
                if (Utils.IsCommunicationException(ref objEx, ref sCommException))
                    objDownloadServerResult.ErrorMessage = sCommException;
                else
                {
                    if (objEx is System.TimeoutException)
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("File name - {0}, Server FileID {1}, Exception:{2}",
                                objDownloadParameter.FilePath, objDownloadParameter.ServerFileID, objEx.Message));
                    else
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("File name - {0}, Server FileID {1}",
                                objDownloadParameter.FilePath, objDownloadParameter.ServerFileID), objEx);

                    if (objEx.Message.Contains(msWCFConnectionClosed))
                        objDownloadServerResult.ErrorMessage = DefineString.m00136;
                    else
                        objDownloadServerResult.ErrorMessage = sCommException;
                }
            }

            if (objFileServiceClient != null && objFileServiceClient.State != System.ServiceModel.CommunicationState.Faulted)
                objFileServiceClient.Close();

            return objDownloadServerResult;
        }

        /// <summary>
        /// Method calls SyncDownloadFile API
        /// </summary>
        /// <param name="objDownloadParameter"></param>
        /// <returns></returns>
        public static DownloadResult SyncDownloadFile(DownloadRequest objDownloadParameter, long lFileSize, ref FileServiceClient objProxy)
        {
            // Builds a client through TCPConnectionMode and hands it back through objProxy. This
            // method never closes it; the caller owns the client and must close it. No token is
            // set on the request and there is no token-expiry retry. lFileSize is used only in log
            // text.
            DownloadResult objDownloadResult = new DownloadResult();
            try
            {
                objProxy = TCPConnectionMode();
                objDownloadResult = objProxy.DownloadFile(objDownloadParameter);
                Utils.IsDBOrFileServerDown(objDownloadResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                string sCommException = string.Empty;
                if (Utils.IsCommunicationException(ref objEx, ref sCommException))
                {
                    // An aborted socket on a communication exception clears Utils.IsTCPSupported,
                    // so later clients use HTTP. The error returned is a fixed text rather than
                    // the exception's, and it is logged only as a warning.
                    if (objEx is System.ServiceModel.CommunicationException && objEx.Message.Contains("The socket connection was aborted. This could be caused by an error processing your message or a receive timeout"))
                    {
                        Utils.IsTCPSupported = false;
                        objDownloadResult.ErrorMessage = "communication because it is in the Faulted state";
                        //this error occur because of TCP breakdown while network break-down so log just warning.
                        Logger.Log(LoggingLevel.WARNING, MethodInfo.GetCurrentMethod().Name, string.Format(
                        "TCP Connection not working with DownloadFile switching to HTTP mode  fileName:{0}", objDownloadParameter.FileName), objEx);
                    }
                    else
                        objDownloadResult.ErrorMessage = sCommException;
                }                
                else
                {
                    if (objEx is System.TimeoutException)
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("File name - {0}, FileGuid {1},  File size {2}, Exception:{3}",
                             objDownloadParameter.FileName, objDownloadParameter.FileGuid, lFileSize, objEx.Message));
                    else
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("File name - {0}, FileGuid {1},  File size {2}, ",
                            objDownloadParameter.FileName, objDownloadParameter.FileGuid, lFileSize), objEx);

                    // Non-communication failures return m00136 when the message contains
                    // msWCFConnectionClosed, and sCommException otherwise.
                    if (objEx.Message.Contains(msWCFConnectionClosed))
                        objDownloadResult.ErrorMessage = DefineString.m00136;
                    else
                        objDownloadResult.ErrorMessage = sCommException;
                }
            }
            return objDownloadResult;
        }

        /// <summary>
        /// create TCP file service connection client.
        /// </summary>
        /// <returns></returns>
        private static FileServiceClient TCPConnectionMode()
        {
            // Picks the transport from Utils.IsTCPSupported, inside FileServiceBinding, and the
            // transfer mode from Utils.mFileTransferMode. Each call returns a new client.
            return FileServiceBinding(Utils.mFileTransferMode);
        }

        /// <summary>
        /// upload the user files to server using the file service
        /// </summary>
        /// <param name="objUploadParameter"></param>
        public static ReturnFileInfo SyncUploadFile(RemoteFileInfo objUploadParameter)
        {
            // Uploads one file through a new file-service client. There is no token-expiry retry.
            // The client is closed at the end unless it is faulted.
            ReturnFileInfo objUploadResult = new ReturnFileInfo();
            FileServiceClient objFileServiceClient = null;
            try
            {
                objFileServiceClient = TCPConnectionMode();
                objUploadResult = objFileServiceClient.UploadFile(objUploadParameter);
                Utils.IsDBOrFileServerDown(objUploadResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                string sCommException = string.Empty;
                if (!Utils.IsCommunicationException(ref objEx, ref sCommException))
                {
                    if (objEx is System.TimeoutException)
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("File name - {0}, ServerFileID {1}, Exception:{2}",
                            objUploadParameter.FileName, objUploadParameter.ServerFileID, objEx.Message));
                    else
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("File name - {0}, ServerFileID {1}, ",
                            objUploadParameter.FileName, objUploadParameter.ServerFileID), objEx);
                }
                // Always set after an exception. It is either the communication text or whatever
                // IsCommunicationException left in sCommException.
                objUploadResult.ErrorMessage = sCommException;
            }

            if (objFileServiceClient != null && objFileServiceClient.State != System.ServiceModel.CommunicationState.Faulted)
                objFileServiceClient.Close();

            return objUploadResult;
        }

        /// <summary>
        /// Method calls SyncDownloadPostProcess
        /// </summary>
        /// <param name="objDownloadParameter"></param>
        /// <returns></returns>
        public static SyncPreInitDownloadResult SyncDownloadPostProcess(SyncPreInitDownloadParameter objDownloadParameter)
        {
            // Post-processing for a download goes through the long SOAP proxy, not the file
            // service.
            SyncPreInitDownloadResult objDownloadResult = new SyncPreInitDownloadResult();
            try
            {
                objDownloadResult = mobjSyncAPI.SyncDownloadPostProcess(Utils.msToken, objDownloadParameter);

                if (Utils.IsTokenExpired(objDownloadResult.ErrorMessage))
                    objDownloadResult = mobjSyncAPI.SyncDownloadPostProcess(Utils.msToken, objDownloadParameter);
                Utils.IsDBOrFileServerDown(objDownloadResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                string sCommException = string.Empty;           
                // Only exceptions that are not communication exceptions are logged, each with the
                // server file id and path.
                if (!Utils.IsCommunicationException(ref objEx, ref sCommException))
                {
                    if (objEx is System.TimeoutException)
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("ServerFileID - {0}, FilePath {1}, Exception:{2} ",
                            objDownloadParameter.ServerFileID, objDownloadParameter.FilePath, objEx.Message));
                    else
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("ServerFileID - {0}, FilePath {1} ",
                            objDownloadParameter.ServerFileID, objDownloadParameter.FilePath), objEx);
                }
                objDownloadResult.ErrorMessage = sCommException;
            }
            return objDownloadResult;
        }

        /// <summary>
        /// Method calls SendSyncUploadEmails API
        /// </summary>
        /// <returns></returns>
        public static SyncPreInitUploadResult SendSyncUploadEmails()
        {
            // Asks the server to send the upload e-mails for this device through the long proxy.
            // It logs a warning-level line before each attempt.
            SyncPreInitUploadResult objUploadResult = new SyncPreInitUploadResult();
            try
            {
                Logger.Log(LoggingLevel.WARNING, MethodInfo.GetCurrentMethod().Name, "Send uploaded file emails");

                SyncPreInitUploadParameter objUploadParameter = new SyncPreInitUploadParameter();
                objUploadParameter.DeviceID = Utils.msDeviceID;

                objUploadResult = mobjSyncAPI.SendSyncUploadEmails(Utils.msToken, objUploadParameter);

                if (Utils.IsTokenExpired(objUploadResult.ErrorMessage))
                    objUploadResult = mobjSyncAPI.SendSyncUploadEmails(Utils.msToken, objUploadParameter);

                Utils.IsDBOrFileServerDown(objUploadResult.ErrorMessage);
                // Runs after IsDBOrFileServerDown, so a reported server error is both inspected
                // and logged at INFO level.
                if (!string.IsNullOrEmpty(objUploadResult.ErrorMessage))
                    Logger.Log(LoggingLevel.INFO, MethodInfo.GetCurrentMethod().Name, objUploadResult.ErrorMessage);
            }
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objUploadResult.ErrorMessage = objEx.Message;
            }
            return objUploadResult;
        }

        /// <summary>
        /// Notify the completion of File Upload to Server
        /// </summary>
        /// <returns></returns>
        public static SyncNotificationPreInitResult SyncNotificationPreInit()
        {
            // The token and device id are passed as plain arguments, not in a parameter object.
            // Both attempts use the 30-second proxy.
            SyncNotificationPreInitResult objResult = new SyncNotificationPreInitResult();

            try
            {
                objResult = mobjSyncAPIMin.SyncNotificationPreInit(Utils.msToken, Utils.msDeviceID);
                if (Utils.IsTokenExpired(objResult.ErrorMessage))
                    objResult = mobjSyncAPIMin.SyncNotificationPreInit(Utils.msToken, Utils.msDeviceID);

                Utils.IsDBOrFileServerDown(objResult.ErrorMessage);
            }
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objResult.ErrorMessage = objEx.Message;
            }
            return objResult;
        }

        /// <summary>
        /// To reindex CloudSync  
        /// </summary>
        /// <returns></returns>
        public static ReIndexDeviceResult ReIndexDevice()
        {
            // Requests a reindex for this device through the 30-second proxy.
            ReIndexDeviceResult objResult = new ReIndexDeviceResult();
            ReIndexDeviceParameter objReIndexDeviceParameterr = new ReIndexDeviceParameter();

            try
            {
                objReIndexDeviceParameterr.DeviceID = Utils.msDeviceID;
                objResult = mobjSyncAPIMin.ReIndexDevice(Utils.msToken, objReIndexDeviceParameterr);

                if (Utils.IsTokenExpired(objResult.ErrorMessage))
                    objResult = mobjSyncAPIMin.ReIndexDevice(Utils.msToken, objReIndexDeviceParameterr);

                Utils.IsDBOrFileServerDown(objResult.ErrorMessage);
            }
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objResult.ErrorMessage = objEx.Message;
            }
            return objResult;
        }

        /// <summary>
        /// Method calls GetUserAndSupportEmailID API
        /// </summary>
        /// <returns></returns>
        public static ElinkSentFromEmailResult GetUserAndSupportEmailID()
        {
            // Sends only the token, through the 30-second proxy. The retry repeats it unchanged.
            ElinkSentFromEmailResult objUserAndSupportEmailIDResult = new ElinkSentFromEmailResult();
            try
            {
                objUserAndSupportEmailIDResult = mobjSyncAPIMin.GetUserAndSupportEmailID(Utils.msToken);

                if (Utils.IsTokenExpired(objUserAndSupportEmailIDResult.ErrorMessage))
                    objUserAndSupportEmailIDResult = mobjSyncAPIMin.GetUserAndSupportEmailID(Utils.msToken);
                Utils.IsDBOrFileServerDown(objUserAndSupportEmailIDResult.ErrorMessage);
            }
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                objUserAndSupportEmailIDResult.ErrorMessage = objEx.Message;
            }
            return objUserAndSupportEmailIDResult;
        }


        /// <summary>
        /// Asks the server for the latest app version for this platform and architecture, given the
        /// caller's major and minor version, through the 30-second proxy. Communication and other
        /// exceptions are handled as in CheckConnectionWithHTTP.
        /// </summary>
        public static GetLatestAppVersionResult GetLatestAppVersion(double majorVersion, double minorVersion)
        {
            GetLatestAppVersionResult getLatestAppVersionResult = new GetLatestAppVersionResult();
            try
            {
                GetLatestAppVersionParameter parameter = new GetLatestAppVersionParameter();
                parameter.Application = ApplicationType.CloudSync;
                // The Mac platform is chosen whenever IsMacMachine is true; every other OS reports
                // Windows.
                parameter.ApplicationPlatform = IsMacMachine ? AppPlatformType.Mac : AppPlatformType.Windows;
                // Architecture follows the operating system's bitness, so a 32-bit process on
                // 64-bit Windows still reports x64.
                parameter.ProcessorArchitecture = Environment.Is64BitOperatingSystem ? ProcessorArchitectureType.x64 : ProcessorArchitectureType.x86;
                parameter.MajorVersion = majorVersion;
                parameter.MinorVersion = minorVersion;
                getLatestAppVersionResult = mobjSyncAPIMin.GetLatestAppVersion(Utils.msToken, parameter);
                if (Utils.IsTokenExpired(getLatestAppVersionResult.ErrorMessage))
                    getLatestAppVersionResult = mobjSyncAPIMin.GetLatestAppVersion(Utils.msToken, parameter);

                Utils.IsDBOrFileServerDown(getLatestAppVersionResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception ex)
            {
                string sCommException = string.Empty;

                if (!Utils.IsCommunicationException(ref ex, ref sCommException))
                {
                    //catch any exception if it thrown from the proxy 
                    if (ex is System.TimeoutException)
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, "Exception:" + ex.Message);
                    else
                        Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
                }
                // On exception, ErrorMessage is sCommException: communication text when
                // recognized, otherwise whatever IsCommunicationException left in it.
                getLatestAppVersionResult.ErrorMessage = sCommException;
            }
            return getLatestAppVersionResult;
        }

        /// <summary>
        /// True for the MacOSX, Unix and Xbox PlatformID values, so GetLatestAppVersion reports Mac
        /// for any of them.
        /// </summary>
        private static bool IsMacMachine
        {
            get
            {
                return Environment.OSVersion.Platform == PlatformID.MacOSX || Environment.OSVersion.Platform == PlatformID.Unix
                     || Environment.OSVersion.Platform == PlatformID.Xbox;
            }
        }

        /// <summary>
        /// Method calls SyncBackendUploadStatus API
        /// </summary>
        /// <param name="lProcessID"></param>
        /// <returns></returns>
        public static SyncBackEndUploadResult SyncBackEndUploadStatus(long lProcessID)
        {
            // Polls the status of a back-end upload process by id through the long proxy. Every
            // exception is logged in full.
            SyncBackEndUploadResult objBackEndUploadResult = new SyncBackEndUploadResult();
            try
            {
                SyncBackEndUploadPreInit objPara = new SyncBackEndUploadPreInit();
                objPara.ProcessID = lProcessID;

                objBackEndUploadResult = mobjSyncAPI.SyncBackendUploadStatus(Utils.msToken, objPara);

                if (Utils.IsTokenExpired(objBackEndUploadResult.ErrorMessage))
                    objBackEndUploadResult = mobjSyncAPI.SyncBackendUploadStatus(Utils.msToken, objPara);

                Utils.IsDBOrFileServerDown(objBackEndUploadResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception objEx)
            {
                //catch any exception if it thrown from the proxy 
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("iProcessID - {0} ", lProcessID), objEx);
                // The raw exception message is returned, with no mapping through
                // IsCommunicationException.
                objBackEndUploadResult.ErrorMessage = objEx.Message;
            }
            return objBackEndUploadResult;
        }

        /// <summary>
        /// Submit cloudsync log file to support email address after upload complete.
        /// pass chunks 1MB only.
        /// </summary>
        /// <param name="sFullPath"></param>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public static SubmitSyncLogResult SubmitSyncLog(string sFullPath, string sFileName)
        {
            // Sends a log file to the server in 1 MB chunks through the long proxy, one call per
            // chunk, with each chunk's offset. It stops at the first chunk the server reports as
            // not appended or with an error, and returns that result. An empty file makes no call
            // and returns a fresh result. A missing file or a read error returns the exception
            // message.
            SubmitSyncLogResult objSubmitSyncLogResult = new SubmitSyncLogResult();
            try
            {
                SubmitSyncLogParameter objPara = new SubmitSyncLogParameter();
                objPara.APIKey = DefineString.APIKey;
                objPara.DeviceID = Utils.msDeviceID;
                objPara.FileName = sFileName;

                // The size is read before the loop; it is used only to decide which chunk is
                // flagged as last.
                long lFileSize = UtilsBase.GetFileInfo(sFullPath).Length;

                //1 MB = 1048576 bytes
                int iChunkSizeOfMB = 1048576;

                // One buffer is reused for every chunk. Each read overwrites it from the start,
                // and BytesRead says how many of its bytes belong to the current chunk.
                byte[] btChunkArray = new byte[iChunkSizeOfMB];
                long lOffSet = 0;

                // FileMode.Open throws if the file does not exist, and the catch below turns that
                // into ErrorMessage.
                using (Stream inputStream = new FileStream(sFullPath, FileMode.Open))
                {

                    int iBytesRead = inputStream.Read(btChunkArray, 0, iChunkSizeOfMB);
                    bool bLastBlock =  false;
                    int count = 1;
                    //while no data read, loop
                    while (iBytesRead > 0)
                    {
                        // Example: a 2621440-byte file gives count 1 (1048576 < size, not last),
                        // then count 2 (2097152 < size, not last), then count 3 (3145728 >= size,
                        // last, 524288 bytes read, offset 2097152).
                        if ((count * iChunkSizeOfMB) >= lFileSize)
                            bLastBlock =  true;

                        objPara.ChunkData = btChunkArray;
                        objPara.Offset = lOffSet;
                        objPara.BytesRead = iBytesRead;
                        objPara.IsLastChunk = bLastBlock;

                        objSubmitSyncLogResult = mobjSyncAPI.SubmitSyncLog(Utils.msToken, objPara);

                        if (Utils.IsTokenExpired(objSubmitSyncLogResult.ErrorMessage))
                            objSubmitSyncLogResult = mobjSyncAPI.SubmitSyncLog(Utils.msToken, objPara);

                        Utils.IsDBOrFileServerDown(objSubmitSyncLogResult.ErrorMessage);

                        // Stops at the first failed chunk. Later chunks are not sent, and the
                        // result for that chunk is returned.
                        if (!objSubmitSyncLogResult.ChunkAppended || !string.IsNullOrEmpty(objSubmitSyncLogResult.ErrorMessage))
                            return objSubmitSyncLogResult;

                        // FolderAccessKey and UploadToken are taken from the first reply that
                        // supplies them, then sent unchanged with every later chunk.
                        if (string.IsNullOrEmpty(objPara.FolderAccessKey))
                            objPara.FolderAccessKey = objSubmitSyncLogResult.FolderAccessKey;

                        if (string.IsNullOrEmpty(objPara.UploadToken))
                            objPara.UploadToken = objSubmitSyncLogResult.UploadToken;

                        // The offset advances by the bytes actually read, so it always equals the
                        // total bytes sent so far.
                        lOffSet += iBytesRead;
                        //Read the next chunk
                        iBytesRead = inputStream.Read(btChunkArray, 0, iChunkSizeOfMB);
                        count++;
                    }
                }
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception objEx)
            {
                objSubmitSyncLogResult.ErrorMessage = objEx.Message;
            }

            return objSubmitSyncLogResult;
        }

        /// <summary>
        /// Calls the CloudSync API UpdateAppVersionInformation
        /// </summary>
        /// <returns></returns>
        public static UpdateAppVersionInformationResult UpdateAppVersionInformation(string sVersionInfo)
        {
            // Sends the given version text for this device through the 30-second proxy.
            UpdateAppVersionInformationResult objResult = new UpdateAppVersionInformationResult();

            try
            {
                UpdateAppVersionInformationParameter objParam = new UpdateAppVersionInformationParameter();
                objParam.DeviceID = Utils.msDeviceID;
                objParam.AppVersionInfo = sVersionInfo;

                objResult = mobjSyncAPIMin.UpdateAppVersionInformation(Utils.msToken, objParam);

                if (Utils.IsTokenExpired(objResult.ErrorMessage))
                    objResult = mobjSyncAPIMin.UpdateAppVersionInformation(Utils.msToken, objParam);
                Utils.IsDBOrFileServerDown(objResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (Exception objEx)
            {
                objResult.ErrorMessage = objEx.Message;
            }
            return objResult;
        }

        /// <summary>
        /// call SSOLoginURL API
        /// </summary>
        /// <param name="sEmailAddress"></param>
        /// <returns></returns>
        public static SSOLoginURLResult GetSSOLoginURL(string sEmailAddress)
        {
            // Looks up the SSO login URL for an e-mail address, using the API key and no token.
            // There is no token-expiry retry.
            SSOLoginURLResult objResult = new SSOLoginURLResult();
            try
            {
                objResult = mobjSyncAPIMin.SSOLoginURL(DefineString.APIKey, sEmailAddress);
                Utils.IsDBOrFileServerDown(objResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("sEmailAddress - {0} ", sEmailAddress), ex);
                objResult.ErrorMessage = ex.Message;
            }
            return objResult;
        }

        /// <summary>
        /// call SSOAuthentication API
        /// </summary>
        /// <param name="sEmailAddress"></param>
        /// <param name="sSAMLAuthCode"></param>
        /// <param name="sUserName"></param>
        /// <param name="sPassword"></param>
        /// <returns></returns>
        public static LoginResult SSOAuthentication(string sEmailAddress, string sSAMLAuthCode, CloudSync.Helpers.Utils.SSOType ssoType
            , string sUserName = "", string sPassword = "")
        {
            // Logs in through the long proxy, with the API to call chosen by ssoType. Any type not
            // listed makes no call, and the fresh LoginResult is still passed to
            // IsDBOrFileServerDown and returned. sUserName and sPassword are used only for LDAP.
            LoginResult objResult = new LoginResult();
            try
            {
                // Google sign-in passes a fixed client id of 1; ADFS, OneLogin and SAML20 share
                // the SAML login; LDAP sends the user name and password.
                if (ssoType == Utils.SSOType.GoogleAuth)
                {
                    //ClientID is constant so defined here
                    objResult = mobjSyncAPI.GoogleOAuthAccountLogin(DefineString.APIKey, sEmailAddress, sSAMLAuthCode, 1);
                }
                else if (ssoType == Utils.SSOType.ADFS || ssoType == Utils.SSOType.OneLogin || ssoType == Utils.SSOType.SAML20)
                {
                    objResult = mobjSyncAPI.SAMLAccountLogin(DefineString.APIKey, sEmailAddress, sSAMLAuthCode);
                }
                else if (ssoType == Utils.SSOType.LDAP)
                {
                    objResult = mobjSyncAPI.LDAPAccountLogin(DefineString.APIKey, sEmailAddress, sUserName, sPassword);
                }
                Utils.IsDBOrFileServerDown(objResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("sEmailAddress - {0} ", sEmailAddress), ex);
                objResult.ErrorMessage = ex.Message;
            }
            return objResult;
        }

        /// <summary>
        /// call ValidateSSOUser API
        /// </summary>
        /// <param name="sClientID"></param>
        /// <param name="sAppUserName"></param>
        /// <returns></returns>
        public static LoginResult ValidateSSOUser(string sClientID, string sAppUserName)
        {
            // Validates an SSO user with the API key plus the device, machine and mapping ids from
            // Utils, through the long proxy. There is no token-expiry retry. On an exception, the
            // log line carries the mapping id.
            LoginResult objResult = new LoginResult();
            try
            {
                SSOUserParameter objParam = new SSOUserParameter();
                objParam.DeviceID = Utils.msDeviceID;
                objParam.MachineID = Utils.msMachineID;
                objParam.MappingID = Utils.msMappingID;
                objParam.ClientID = sClientID;
                objParam.UserName = sAppUserName;

                objResult = mobjSyncAPI.ValidateSSOUser(DefineString.APIKey, objParam);

                Utils.IsDBOrFileServerDown(objResult.ErrorMessage);
            }
            catch (ThreadAbortException) { } //application closing or log-out
            catch (System.Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, MethodInfo.GetCurrentMethod().Name, string.Format("MappingID - {0} ", Utils.msMappingID), ex);
                objResult.ErrorMessage = ex.Message;
            }
            return objResult;
        }

        #endregion Uploads

        #endregion
    }
}
