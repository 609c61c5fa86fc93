using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using CloudSync.CloudSync_SyncAPI;
using CloudSync.FenmeBex;
using CloudSync.Views;
using CloudSyncBase;
using Microsoft.Win32;

namespace CloudSync.Helpers
{
    /// <summary>
    /// The centre of the sync client: the signed-in session (user, token, device), the state the
    /// sync loops share (pause, counters, thread limits, in-process lists), the start and stop of
    /// those loops, and the path, file and window helpers the rest of the program calls.
    /// Static members hold the session; the few instance members are reached through Instance.
    /// </summary>
    public partial class Utils
    {
        #region Enums

        /// <summary>
        /// What the server says happened to an item in a change list (ChangeItem.ActionCode). The
        /// switches in CloudToLocalSync have no default branch: a code outside these three (such
        /// as 0) is not acted on.
        /// </summary>
        public enum ActionCode
        {
            New = 1,
            Deleted = 2,
            NotSyncItem = 3
        }

        /// <summary>
        /// The four exception lists. The values are the ExceptionType column of view
        /// v_ExceptionItems, and each name plus "Exception" is the name of its table.
        /// </summary>
        public enum ExceptionTypes
        {
            CloudToLocalFolder = 1,
            CloudToLocalFile = 2,
            LocalToCloudFolder = 3,
            LocalToCloudFile = 4
        }

        /// <summary>
        /// The two transfer queues (DownloadEventQueue and UploadEventQueue).
        /// </summary>
        public enum FileAction
        {
            Download,
            Upload
        }

        /// <summary>
        /// What a local path is. An item that no longer exists (a deleted one) counts as Temporary:
        /// its real kind is then looked up in the database.
        /// </summary>
        public enum FileSystemObjectType
        {
            Directory,
            File,
            Hidden,
            System,
            Temporary,
            Unknown
        }

        /// <summary>
        /// Transfer mode of the file service binding; the TCP endpoint of the buffered mode has its
        /// own address ending in "/Buffered".
        /// </summary>
        public enum FileTransferMode
        {
            Buffered,
            Streamed
        }

        /// <summary>
        /// Action of a local item sent to the server and echoed back in ClientItemStatus.Action:
        /// 0 for a new or changed item, 1 for a deleted one.
        /// </summary>
        public enum LocalChangeType
        {
            Add = 0,
            Delete = 1
        }

        /// <summary>
        /// Which pass reports its progress through NotifyProgress.
        /// </summary>
        public enum NotifyProgressCaller
        {
            LocalToCloud,
            Watcher,
            CloudToLocal
        }

        /// <summary>
        /// Whether an item in an exception list is tried again: on its own (Auto), never (No) or
        /// when the user asks for it (Yes). Stored as its value in the ReprocessOption column.
        /// </summary>
        public enum ReprocessOption
        {
            Auto,
            No,
            Yes
        }

        /// <summary>
        /// Single sign-on providers; the server names the provider of an e-mail address with one
        /// of these names (SSOLoginURLResult.SSOType).
        /// </summary>
        public enum SSOType
        {
            ADFS,
            GoogleAuth,
            LDAP,
            OneLogin,
            SAML20
        }

        /// <summary>
        /// The parts of the program that report their status through Notify_SyncStatusChange.
        /// </summary>
        public enum StatusChangedBy
        {
            Download,
            ProcessGetList,
            Syncing,
            Upload
        }

        /// <summary>
        /// Status of the sync as the tray shows it.
        /// </summary>
        public enum SyncStatus
        {
            Paused,
            Synced,
            Syncing
        }

        /// <summary>
        /// Direction of a sync folder (SyncFolder.SyncDirection): 0 both ways, 1 from this device to
        /// the server only, 2 from the server to this device only.
        /// </summary>
        public enum SyncDirection
        {
            TwoWay = 0,
            UploadOnly = 1,
            DownloadOnly = 2
        }

        #endregion Enums

        #region Session variables

        /// <summary>
        /// The signed-in account, its session token and this device as the server knows it.
        /// </summary>
        public static string msClientID = string.Empty;
        public static string msUserName = string.Empty;
        public static string msToken = string.Empty;
        public static string msDeviceID = string.Empty;
        public static string msMachineID = string.Empty;
        /// <summary>
        /// Set for single sign-on users once their selective sync is saved; kept in the registry
        /// value DefineString.RegKeyMappingID.
        /// </summary>
        public static string msMappingID = string.Empty;
        /// <summary>
        /// Key the cloud-to-local notification subscription is made with (SyncNotificationPreInit).
        /// </summary>
        public static string msNotificationKey = string.Empty;
        public static bool bSSOUser = false;
        /// <summary>
        /// The file service is reached over net.tcp while this is set, over http otherwise.
        /// </summary>
        public static bool IsTCPSupported = true;
        /// <summary>
        /// Time of the last completed sync pass; MinValue until the first one.
        /// </summary>
        public static DateTime mdtLastSyncDate = DateTime.MinValue;
        /// <summary>
        /// Where the sync folder is proposed on first setup: a folder named after the program in
        /// the user's profile.
        /// </summary>
        public static string msDefaultApplicationRootPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\" + DefineString.AppName + "\\";

        /// <summary>
        /// Date parts of the names given to conflict copies and archived folders; both are valid
        /// in file names.
        /// </summary>
        public const string UniqueDateTimeFormat = "yyyyMMddHHmmssfff";
        public const string BackupFolderUniqueDateTimeFormat = "yyyyMMdd_HHmmss";

        private static readonly Utils mobjInstance = new Utils();
        private static readonly object objLoginLock = new object();
        private static readonly object objInternetPollLock = new object();
        private static bool mbIsInternetDown = false;
        private static Thread mthInternetPoll = null;
        /// <summary>
        /// Set once Login_Success has brought the session up; cleared with the session.
        /// </summary>
        private static bool mbSessionStarted = false;
        /// <summary>
        /// Set when the watcher was stopped for a sign-out or a change of user, so the next sign-in
        /// scans the sync folder for what changed meanwhile.
        /// </summary>
        private static bool mbLocalFullSyncRequired = false;
        /// <summary>
        /// Client id of the account that used this device before the current one (GetDeviceID).
        /// </summary>
        private static int miPreviousUserClientID = 0;
        private static string msLastLoggedError = string.Empty;
        /// <summary>
        /// The loading window (a Loading), held as object: a field of a WPF type would keep the
        /// whole class from loading where the WPF assemblies are missing.
        /// </summary>
        private object mobjLoadingWindow = null;

        /// <summary>
        /// Server answer meaning that the session token is no longer valid ("Your session has
        /// ended"); a new sign-in with the stored credentials gives a new one.
        /// </summary>
        private const string msSessionEndedErrorCode = "e1318";
        /// <summary>
        /// Server answer meaning that the sync service behind the API (its database or file
        /// server) is not available.
        /// </summary>
        private const string msServiceDownErrorCode = "e1320";
        private const int miInternetPollIntervalMilliseconds = 30000;
        private const int miSignInRetryDelayMilliseconds = 3000;
        private static readonly Regex mrxErrorCode = new Regex(@"^es?\d{3,4}$", RegexOptions.IgnoreCase);

        #endregion Session variables

        #region Properties

        /// <summary>
        /// The one instance, for the members the program reaches as Utils.Instance.
        /// </summary>
        public static Utils Instance
        {
            get { return mobjInstance; }
        }

        /// <summary>
        /// True while the service cannot be reached. Setting it starts a thread that checks the
        /// connection every 30 seconds and takes the sync up again when the service answers; a
        /// change shows in the tray's status line.
        /// </summary>
        public static bool IsInternetDown
        {
            get { return mbIsInternetDown; }
            set
            {
                bool bChanged;
                lock (objInternetPollLock)
                {
                    if (value && !mbIsInternetDown)
                    {
                        Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, DefineString.m00067);
                    }
                    bChanged = value != mbIsInternetDown;
                    mbIsInternetDown = value;

                    if (value && (mthInternetPoll == null || !mthInternetPoll.IsAlive))
                    {
                        mthInternetPoll = new Thread(PollInternetConnection)
                        {
                            Name = DefineString.PollInternetConnectionThreadName,
                            IsBackground = true
                        };
                        mthInternetPoll.Start();
                    }
                }

                if (bChanged)
                {
                    Notify_SyncStatusChange(StatusChangedBy.Syncing, SyncStatus.Synced, FileSystemObjectType.Directory, string.Empty);
                }
            }
        }

        /// <summary>
        /// The loading window shown while the user is signed in, or null.
        /// </summary>
        public Loading LoadingWindow
        {
            get { return (Loading)mobjLoadingWindow; }
        }

        #endregion Properties

        #region Sign in and session

        /// <summary>
        /// Signs in with the stored credentials (the password as EncryptPassword stored it) or,
        /// for a single sign-on user, by validating the user's mapping; keeps the token on success.
        /// When the service cannot be reached a second attempt follows a few seconds later, and
        /// after that the connection check signs in once the service answers. Any other failure
        /// opens the sign-in window.
        /// </summary>
        /// <param name="sClientID">Account client id</param>
        /// <param name="sUserName">Account user name</param>
        /// <param name="sPassword">Stored (client-encrypted) password</param>
        /// <param name="bIsRetry">True for the second attempt, which is not repeated</param>
        /// <param name="bIsSSOUser">Sign in as a single sign-on user</param>
        /// <returns>True when a token was received</returns>
        public static bool Login_User(string sClientID, string sUserName, string sPassword, bool bIsRetry, bool bIsSSOUser)
        {
            LoginResult objLoginResult = null;
            try
            {
                lock (objLoginLock)
                {
                    Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, DefineString.m00009);

                    if (bIsSSOUser)
                    {
                        objLoginResult = CloudAccess.ValidateSSOUser(sClientID, sUserName);
                    }
                    else if (string.IsNullOrEmpty(sClientID) || string.IsNullOrEmpty(sUserName) || string.IsNullOrEmpty(sPassword))
                    {
                        // No stored account: the user signs in through the window.
                        OpenLoginWindow(string.Empty);
                        return false;
                    }
                    else
                    {
                        objLoginResult = CloudAccess.LoginUser(sUserName, sPassword, DbHandlerBase.EvalLong(sClientID), true);
                    }

                    if (string.IsNullOrEmpty(objLoginResult.ErrorMessage))
                    {
                        msToken = objLoginResult.Token;
                        IsInternetDown = false;
                        return true;
                    }

                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00010, objLoginResult.ErrorMessage));
                    msToken = string.Empty;
                    // Nothing watches the folder until a later sign-in, which then rescans it.
                    mbLocalFullSyncRequired = true;

                    if (IsInternetDownError(objLoginResult.ErrorMessage) || IsDBOrFileServerDown(objLoginResult.ErrorMessage))
                    {
                        if (!bIsRetry)
                        {
                            Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, DefineString.m00006);
                            Thread.Sleep(miSignInRetryDelayMilliseconds);
                            return Login_User(sClientID, sUserName, sPassword, true, bIsSSOUser);
                        }
                        // The connection check signs in once the service answers again.
                        return false;
                    }
                }

                OpenLoginWindow(objLoginResult.ErrorMessage);
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00010, ex.Message), ex);
            }
            return false;
        }

        /// <summary>
        /// Brings the signed-in session up: signs in when no token is held yet, registers the
        /// device, loads the sync folder list and starts the sync; the status window becomes the
        /// main window. Without a sync folder the setup window opens instead, and its "Get Started"
        /// calls this method again.
        /// </summary>
        /// <returns>True when the sync was started</returns>
        public static bool Login_Success()
        {
            try
            {
                if (!StartUserSession())
                {
                    ReturnToSignInWindow();
                    return false;
                }

                if (string.IsNullOrEmpty(UtilsBase.msApplicationRootPath))
                {
                    ShowSetupWindow();
                    return false;
                }

                mbSessionStarted = true;

                // The upgrade check needs the session's token; App's cleanup thread repeats it daily.
                new Thread(CheckApplicationUpgrade) { IsBackground = true }.Start();

                // Writes SERVER_SYNC_PAUSED "N" for the overlay icons and starts the sync loops.
                Instance.SyncPaused = false;

                if (mbLocalFullSyncRequired)
                {
                    mbLocalFullSyncRequired = false;
                    lock (LocalSync.objReprocessLocalSyncLock)
                    {
                        LocalSync.bReprocessLocalSync = true;
                    }
                    LocalSync.StartLocalFullSync(false, true);
                }

                ShowStatusWindow();
                return true;
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00069, ex);
            }
            return false;
        }

        /// <summary>
        /// The server side of Login_Success: token, device id, version information and the sync
        /// folder list.
        /// </summary>
        private static bool StartUserSession()
        {
            if (string.IsNullOrEmpty(msToken) && !Login_User(msClientID, msUserName, UtilsBase.GetPassword(), false, bSSOUser))
            {
                return false;
            }

            // The server hands out (or confirms) the id of this device; MainWindow reads it back
            // from the registry at the next start.
            GetDeviceIDResult objDeviceIDResult = CloudAccess.GetDeviceID(miPreviousUserClientID);
            if (!string.IsNullOrEmpty(objDeviceIDResult.ErrorMessage))
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00045, objDeviceIDResult.ErrorMessage));
            }
            else if (!string.IsNullOrEmpty(objDeviceIDResult.DeviceID))
            {
                miPreviousUserClientID = 0;
                msDeviceID = objDeviceIDResult.DeviceID;
                RegistryHelper.Instance.WriteIntoRegistry(DefineString.RegKeyDeviceID, msDeviceID, RegistryValueKind.Binary);
                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00007, msDeviceID));
            }

            UpdateAppVersionInformationResult objVersionResult = CloudAccess.UpdateAppVersionInformation(Assembly.GetExecutingAssembly().GetName().Version.ToString());
            if (!string.IsNullOrEmpty(objVersionResult.ErrorMessage))
            {
                Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, objVersionResult.ErrorMessage);
            }

            if (mdbAvgProcessingTimeInSeconds == 0)
            {
                mdbAvgProcessingTimeInSeconds = DbHandlerBase.EvalDouble(DbHandler.Instance.GetPreferenceValue("AVG_PROCESSING_TIME_IN_SECONDS"));
            }

            // Without the list the last stored one stays in use; it is asked for again when the
            // connection comes back or the server reports a changed list.
            bool bArchived = false;
            GetSyncFolderList(false, ref bArchived, true);
            return true;
        }

        /// <summary>
        /// Signs the user out: stops the sync, ends the session on the server, forgets the token,
        /// the stored password and the single sign-on mapping, and opens the sign-in window showing
        /// the reason given.
        /// </summary>
        /// <param name="sError">The error that ended the session, or empty</param>
        public static void LogOff(string sError)
        {
            // A sync pass signing out would abort itself with the sync threads, so the sign-out
            // then runs on a thread of its own.
            if (DoSync.DoSyncThreadPool.Contains(Thread.CurrentThread))
            {
                new Thread(() => LogOff(sError)) { IsBackground = true }.Start();
                return;
            }

            try
            {
                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, DefineString.m00081);

                Instance.SyncPaused = true;
                StopSyncProcesses(true);
                mbLocalFullSyncRequired = true;

                if (!string.IsNullOrEmpty(msToken))
                {
                    LogoutResult objLogoutResult = CloudAccess.LogoutUser();
                    if (!string.IsNullOrEmpty(objLogoutResult.ErrorMessage))
                    {
                        Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, objLogoutResult.ErrorMessage);
                    }
                }

                RegistryHelper.Instance.DeleteRegistry(DefineString.RegKeyPassword);
                // A single sign-on user is not signed in again from the stored mapping either.
                bSSOUser = false;
                msMappingID = string.Empty;
                RegistryHelper.Instance.DeleteRegistry(DefineString.RegKeyMappingID);
                ResetCommonVariables();

                OpenLoginWindow(sError);
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00082, ex);
            }
        }

        /// <summary>
        /// Whether the server said that the session token is no longer valid. If so, signs in
        /// again with the stored credentials, so that the caller's second attempt is made with the
        /// new token.
        /// </summary>
        /// <param name="sError">Error message of a server answer</param>
        /// <returns>True when a new token was received and the call should be made again</returns>
        public static bool IsTokenExpired(string sError)
        {
            if (string.IsNullOrEmpty(sError) || !sError.StartsWith(msSessionEndedErrorCode, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // No account yet (the program is still starting or nobody is signed in).
            if (string.IsNullOrEmpty(msClientID) || string.IsNullOrEmpty(msUserName))
            {
                return false;
            }

            Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, sError);
            return Login_User(msClientID, msUserName, UtilsBase.GetPassword(), true, bSSOUser);
        }

        /// <summary>
        /// Whether the server said that the sync service behind it (database or file server) is
        /// down. The sync then waits as for a lost connection and goes on once the service answers.
        /// </summary>
        /// <param name="sError">Error message of a server answer</param>
        public static bool IsDBOrFileServerDown(string sError)
        {
            if (string.IsNullOrEmpty(sError) || !sError.StartsWith(msServiceDownErrorCode, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, sError);
            IsInternetDown = true;
            return true;
        }

        /// <summary>
        /// Whether an error message says that the service could not be reached; sets IsInternetDown
        /// to the answer (an answer that the sync service is down leaves it as IsDBOrFileServerDown
        /// set it).
        /// </summary>
        /// <param name="sError">Error message</param>
        public static bool IsInternetDownError(string sError)
        {
            bool bIsDown = UtilsBase.IsInternetDownError(sError);
            if (bIsDown || string.IsNullOrEmpty(sError) || !sError.StartsWith(msServiceDownErrorCode, StringComparison.OrdinalIgnoreCase))
            {
                IsInternetDown = bIsDown;
            }
            return bIsDown;
        }

        /// <summary>
        /// Whether an exception thrown by a service call is a failure of the connection (rather
        /// than an answer of the service or a fault of the program). sCommException receives the
        /// message to report: for a lost connection the message that says so, for anything else
        /// the exception's own message.
        /// </summary>
        /// <param name="objException">Exception thrown by the call</param>
        /// <param name="sCommException">Receives the message to report</param>
        public static bool IsCommunicationException(ref Exception objException, ref string sCommException)
        {
            if (objException == null)
            {
                return false;
            }

            bool bIsCommunication = false;
            sCommException = objException.Message;

            for (Exception objInner = objException; objInner != null; objInner = objInner.InnerException)
            {
                // A fault is an answer of the service.
                if (objInner is FaultException)
                {
                    break;
                }
                if (objInner is CommunicationException || objInner is WebException || objInner is SocketException)
                {
                    bIsCommunication = true;
                }
                if (bIsCommunication && UtilsBase.IsInternetDownError(objInner.Message))
                {
                    sCommException = objInner.Message;
                    break;
                }
            }

            if (bIsCommunication && UtilsBase.IsInternetDownError(sCommException))
            {
                IsInternetDown = true;
            }
            return bIsCommunication;
        }

        /// <summary>
        /// The form in which the password is kept in the registry value DefineString.RegKeyPassword:
        /// protected for the current Windows user and written as Base64 text (UtilsBase.GetPassword
        /// reads it back).
        /// </summary>
        /// <param name="sPassword">Password to keep</param>
        public static string EncryptPassword(string sPassword)
        {
            byte[] arrProtected = ProtectedData.Protect(Encoding.UTF8.GetBytes(sPassword ?? string.Empty), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(arrProtected);
        }

        /// <summary>
        /// Forgets what belongs to the current session: the token (a new one is made at the next
        /// call that needs it), the notification key, the queue counters and in-process lists, the
        /// sync folder list and the last sync date. The account and device stay.
        /// </summary>
        public static void ResetCommonVariables()
        {
            msToken = string.Empty;
            msNotificationKey = string.Empty;
            mdtLastSyncDate = DateTime.MinValue;
            IsInternetDown = false;
            mbSessionStarted = false;

            lock (objQueueCountLock)
            {
                mlFileRemainingToUpload = 0;
                mlFileRemainingToDownload = 0;
                mlFileSizeRemainingToUpload = 0;
                mlFileSizeRemainingToDownload = 0;
            }
            lock (mlstInProcessUploadLock)
            {
                mlstInProcessUploading.Clear();
            }
            lock (mlstInProcessUploadDisplayLock)
            {
                mlstInProcessUploadDisplay.Clear();
            }
            lock (mlstInProcessDownloadLock)
            {
                mlstInProcessDownloading.Clear();
            }
            lock (lsClearSyncRoot)
            {
                lsClearSyncRoot.Clear();
            }

            Instance.mobjUserSyncFolderList = null;
            ResetNotificationChannel();
        }

        /// <summary>
        /// Clears what the previous account left on this device before another account signs in:
        /// stops the sync, empties the sync tables and moves the previous account's files out of
        /// the sync folder (or deletes them), so that the new account starts with an empty folder.
        /// </summary>
        /// <param name="sOldClientID">Client id of the previous account</param>
        /// <param name="sOldUserName">User name of the previous account</param>
        /// <param name="bDeleteLocalFiles">Delete the previous account's files instead of keeping them</param>
        /// <param name="sDirectory">Receives the sync folder made for the new account, when one was made</param>
        /// <param name="sError">Receives the error when the data could not be cleared</param>
        /// <returns>True when the previous data is gone</returns>
        public bool ClearPreviousUserData(string sOldClientID, string sOldUserName, bool bDeleteLocalFiles, ref string sDirectory, ref string sError)
        {
            string sRootPath = UtilsBase.msApplicationRootPath;
            try
            {
                SyncPaused = true;
                StopSyncProcesses(true);
                mbLocalFullSyncRequired = true;

                if (!DbHandler.Instance.ClearPreviousUserData())
                {
                    sError = string.Format(DefineString.m00080, sRootPath);
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, sError);
                    return false;
                }

                // The preferences were deleted with the tables.
                mbFullSyncRequired = null;
                ResetCommonVariables();

                if (!string.IsNullOrEmpty(sRootPath))
                {
                    string sRootFolder = sRootPath.TrimEnd('\\');
                    if (HasChildren(sRootPath, true))
                    {
                        if (bDeleteLocalFiles)
                        {
                            Directory.Delete(sRootFolder, true);
                        }
                        else
                        {
                            // The previous account's files stay beside the sync folder under a name
                            // that tells whose they are.
                            string sOwner = string.Format("{0}_{1}", sOldClientID, sOldUserName);
                            foreach (char cInvalid in Path.GetInvalidFileNameChars())
                            {
                                sOwner = sOwner.Replace(cInvalid, '_');
                            }
                            Directory.Move(sRootFolder, string.Format("{0}_{1}_{2}", sRootFolder, sOwner, DateTime.Now.ToString(BackupFolderUniqueDateTimeFormat)));
                        }
                        sDirectory = sRootPath;
                    }
                    else if (!Directory.Exists(sRootFolder))
                    {
                        sDirectory = sRootPath;
                    }

                    if (!string.IsNullOrEmpty(sDirectory))
                    {
                        Directory.CreateDirectory(sRootFolder);
                        SetSyncRootFolderIcon(sRootPath);
                    }
                }

                // The server is told which account used this device before (GetDeviceID).
                int.TryParse(sOldClientID, out miPreviousUserClientID);
                return true;
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                sError = ex.Message;
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00080, sRootPath), ex);
            }
            return false;
        }

        /// <summary>
        /// Runs while IsInternetDown is set: asks the service every 30 seconds whether it answers,
        /// and once it does, clears IsInternetDown and takes the sync up again.
        /// </summary>
        private static void PollInternetConnection()
        {
            try
            {
                while (mbIsInternetDown)
                {
                    Thread.Sleep(miInternetPollIntervalMilliseconds);
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, DefineString.m00105);

                    string sError = CloudAccess.CheckConnectionWithHTTP().ErrorMessage;
                    if (string.IsNullOrEmpty(sError) ||
                        !(UtilsBase.IsInternetDownError(sError) || sError.StartsWith(msServiceDownErrorCode, StringComparison.OrdinalIgnoreCase)))
                    {
                        IsInternetDown = false;
                        Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, DefineString.m00104);
                        OnConnectionRestored();
                    }
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// The service answers again: a session that never came up (the program started without a
        /// connection) is brought up now, otherwise the sync goes on. The tray's status line was
        /// redrawn when IsInternetDown was cleared.
        /// </summary>
        private static void OnConnectionRestored()
        {
            if (!mbSessionStarted)
            {
                if (!string.IsNullOrEmpty(msClientID) && !string.IsNullOrEmpty(msUserName) && !string.IsNullOrEmpty(UtilsBase.msApplicationRootPath))
                {
                    RunOnUIThread(() => Login_Success());
                }
                return;
            }

            if (mbSyncFolderListPending)
            {
                bool bArchived = false;
                GetSyncFolderList(false, ref bArchived, true);
            }
            Instance.Start_Sync();
        }

        #endregion Sign in and session

        #region Files and paths

        /// <summary>
        /// The last part of a path (UtilsBase.GetItemName).
        /// </summary>
        public static string GetItemName(string sPath)
        {
            return UtilsBase.GetItemName(sPath);
        }

        /// <summary>
        /// The parent folder of an item, ending with a separator (UtilsBase.GetParentFolderPath).
        /// </summary>
        public static string GetParentFolderPath(string sPath)
        {
            return UtilsBase.GetParentFolderPath(sPath);
        }

        /// <summary>
        /// What a local path is now: a hidden, system or temporary item before its kind, and
        /// Temporary for a path that no longer exists.
        /// </summary>
        /// <param name="sFullPath">Full local path</param>
        public static FileSystemObjectType GetItemType(string sFullPath)
        {
            try
            {
                if (!File.Exists(sFullPath) && !Directory.Exists(sFullPath))
                {
                    return FileSystemObjectType.Temporary;
                }

                FileAttributes objAttributes = File.GetAttributes(sFullPath);
                if ((objAttributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    return FileSystemObjectType.Hidden;
                }
                if ((objAttributes & FileAttributes.System) == FileAttributes.System)
                {
                    return FileSystemObjectType.System;
                }
                if ((objAttributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    return FileSystemObjectType.Directory;
                }
                if ((objAttributes & FileAttributes.Temporary) == FileAttributes.Temporary || IsTemporaryOfficeDocument(sFullPath))
                {
                    return FileSystemObjectType.Temporary;
                }
                return FileSystemObjectType.File;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.DetailedDebug, MethodBase.GetCurrentMethod().Name, sFullPath, ex);
                return FileSystemObjectType.Unknown;
            }
        }

        /// <summary>
        /// The full local path of a server item: the sync folder's local path followed by the part
        /// of the server path below the sync folder's server path.
        /// </summary>
        /// <param name="sServerPath">Server path of the item</param>
        /// <param name="sSyncFolderServerPath">Server path of its sync folder</param>
        /// <param name="sSyncFolderLocalPath">Local path of the sync folder below the sync root, ending with a separator</param>
        public static string GetLocalPhysicalPath(string sServerPath, string sSyncFolderServerPath, string sSyncFolderLocalPath)
        {
            string sRelativePath = sServerPath.Length > sSyncFolderServerPath.Length ? sServerPath.Substring(sSyncFolderServerPath.Length) : string.Empty;
            sRelativePath = sRelativePath.Replace('/', '\\').TrimStart('\\');
            return UtilsBase.msApplicationRootPath + sSyncFolderLocalPath + sRelativePath;
        }

        /// <summary>
        /// Whether a local file is left out of the sync: hidden, system and temporary files, the
        /// temporary files of office programs and the shell's own folder files.
        /// </summary>
        /// <param name="objFileInfo">The file</param>
        public static bool IsExcludedFile(FileInfo objFileInfo)
        {
            FileAttributes objExcluded = FileAttributes.Hidden | FileAttributes.System | FileAttributes.Temporary;
            if ((objFileInfo.Attributes & objExcluded) != 0)
            {
                return true;
            }

            string sName = objFileInfo.Name;
            return IsTemporaryOfficeDocument(sName) ||
                sName.Equals("desktop.ini", StringComparison.OrdinalIgnoreCase) ||
                sName.Equals("thumbs.db", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether a file is open elsewhere so that it cannot be written.
        /// </summary>
        /// <param name="sFullPath">Full path of the file</param>
        public static bool IsFileLocked(string sFullPath)
        {
            if (!File.Exists(sFullPath))
            {
                return false;
            }
            try
            {
                using (FileStream fsFile = new FileStream(sFullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                // A read-only file is not locked; its attribute is cleared before it is written.
                return (File.GetAttributes(sFullPath) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly;
            }
        }

        /// <summary>
        /// Whether a path names a temporary file of an office program: owner files ("~$name"),
        /// "~name.tmp" and other ".tmp" files.
        /// </summary>
        /// <param name="sPath">Path or name of the file</param>
        public static bool IsTemporaryOfficeDocument(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                return false;
            }

            string sName = UtilsBase.GetItemName(sPath);
            return sName.StartsWith("~$") || sName.EndsWith(".tmp", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Clears the read-only attribute of a file, so that it can be replaced or deleted.
        /// </summary>
        /// <param name="sFullPath">Full path of the file</param>
        public static void RemoveReadOnlyFileAttribute(string sFullPath)
        {
            try
            {
                if (File.Exists(sFullPath))
                {
                    FileAttributes objAttributes = File.GetAttributes(sFullPath);
                    if ((objAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        File.SetAttributes(sFullPath, objAttributes & ~FileAttributes.ReadOnly);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, sFullPath, ex);
            }
        }

        /// <summary>
        /// Deletes a file if it exists (read-only included); a failure is logged.
        /// </summary>
        /// <param name="sFullPath">Full path of the file</param>
        public static void DeleteFile(string sFullPath)
        {
            try
            {
                if (File.Exists(sFullPath))
                {
                    RemoveReadOnlyFileAttribute(sFullPath);
                    File.Delete(sFullPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, sFullPath, ex);
            }
        }

        /// <summary>
        /// The exception recorded for a file whose parent folder is not on the server: the parent
        /// folder's own exception when it has one, otherwise that the folder is gone (e1364).
        /// </summary>
        /// <param name="sParentException">Exception of the parent folder, or empty</param>
        /// <param name="sParentPath">Path of the parent folder below the sync root</param>
        /// <param name="sFileName">Name of the file</param>
        public static string EvalParentExceptionMessage(string sParentException, string sParentPath, string sFileName)
        {
            Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00107, sParentPath, sFileName));

            if (string.IsNullOrEmpty(sParentException))
            {
                return "e1364:Parent folder of this file is no longer exists, it may have been deleted.";
            }
            return sParentException;
        }

        /// <summary>
        /// Whether a folder holds anything; hidden and system items (such as the folder's own
        /// desktop.ini) do not count when bIgnoreHiddenItems is set. A missing folder holds nothing.
        /// </summary>
        /// <param name="sFolderPath">Full path of the folder</param>
        /// <param name="bIgnoreHiddenItems">Leave hidden and system items out</param>
        public static bool HasChildren(string sFolderPath, bool bIgnoreHiddenItems)
        {
            try
            {
                if (string.IsNullOrEmpty(sFolderPath) || !Directory.Exists(sFolderPath))
                {
                    return false;
                }

                foreach (string sEntry in Directory.EnumerateFileSystemEntries(sFolderPath))
                {
                    if (!bIgnoreHiddenItems)
                    {
                        return true;
                    }
                    if ((File.GetAttributes(sEntry) & (FileAttributes.Hidden | FileAttributes.System)) == 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, sFolderPath, ex);
            }
            return false;
        }

        /// <summary>
        /// The user name shown for a shared directory ("\user\..." on the server): its first part,
        /// or the given user name when the path has none.
        /// </summary>
        /// <param name="sSharedDirectory">Server path of the shared directory</param>
        /// <param name="sUserName">User name to use when the path names none</param>
        public string UsernameFromPath(string sSharedDirectory, string sUserName)
        {
            if (string.IsNullOrEmpty(sSharedDirectory))
            {
                return sUserName;
            }

            string sFirstPart = sSharedDirectory.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
            return string.IsNullOrEmpty(sFirstPart) ? sUserName : sFirstPart;
        }

        /// <summary>
        /// The checksum (MD5) of a local file, and its file identifier in lInode (0 when the file
        /// system gives none). Returns null when the file cannot be read now; bMovedToException is
        /// set when it will not be read at all (gone, or access refused and recorded as an
        /// exception).
        /// </summary>
        /// <param name="lFileID">Local item id of the file</param>
        /// <param name="sFullPath">Full path of the file</param>
        /// <param name="lFileSize">Size of the file as stored</param>
        /// <param name="lModifyDate">Modification time of the file as stored (UTC ticks)</param>
        /// <param name="lInode">Receives the file identifier</param>
        /// <param name="bMovedToException">Set when the file will not be hashed</param>
        public byte[] CalculateCheckSum(long lFileID, string sFullPath, long lFileSize, long lModifyDate, ref long lInode, ref bool bMovedToException)
        {
            try
            {
                if (!File.Exists(sFullPath))
                {
                    bMovedToException = true;
                    return null;
                }

                Logger.Log(LoggingLevel.DetailedDebug, MethodBase.GetCurrentMethod().Name, string.Format("Checksum for file ID {0}, {1} (stored size {2}, stored date {3})", lFileID, sFullPath, lFileSize, lModifyDate));

                byte[] arrCheckSum;
                using (FileStream fsFile = new FileStream(sFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (MD5 objMD5 = MD5.Create())
                {
                    arrCheckSum = objMD5.ComputeHash(fsFile);
                }

                try
                {
                    lInode = Convert.ToInt64(WinApi.GetUniqueFileIdentifierForFile(sFullPath));
                }
                catch (Exception exInode)
                {
                    lInode = 0;
                    Logger.Log(LoggingLevel.DetailedDebug, MethodBase.GetCurrentMethod().Name, sFullPath, exInode);
                }
                return arrCheckSum;
            }
            catch (ThreadAbortException) { }
            catch (IOException ex)
            {
                // In use by another program: tried again later.
                Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00068, sFullPath), ex);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00068, sFullPath), ex);
                bMovedToException = true;
                DbHandler.Instance.LogException(ExceptionTypes.LocalToCloudFile, lFileID, ex.Message, ReprocessOption.Yes, false);
            }
            return null;
        }

        #endregion Files and paths

        #region Windows and shell

        /// <summary>
        /// The text for an error: the resource of its code (the part before ':' of "eNNNN:text",
        /// or a bare code such as "es018"), else the server's text after the code, else the message
        /// as it came. A text found for a code keeps the code at its start ("eNNNN:text"): callers
        /// and the exception views match on it. The error is logged unless bSuppressLog is set
        /// (texts only used as templates) or it was just logged.
        /// </summary>
        /// <param name="sError">Error code or message</param>
        /// <param name="bSuppressLog">Do not log it</param>
        public string ShowError(string sError, bool bSuppressLog)
        {
            if (string.IsNullOrEmpty(sError))
            {
                return string.Empty;
            }

            string sMessage = sError;
            string sCode = sError.Trim();
            int iColon = sError.IndexOf(':');
            if (iColon > 0 && mrxErrorCode.IsMatch(sError.Substring(0, iColon).Trim()))
            {
                sCode = sError.Substring(0, iColon).Trim();
                string sText = sError.Substring(iColon + 1).Trim();
                if (!string.IsNullOrEmpty(sText))
                {
                    sMessage = sText;
                }
            }

            if (mrxErrorCode.IsMatch(sCode))
            {
                try
                {
                    string sResource = FindResourceText(sCode);
                    if (!string.IsNullOrEmpty(sResource))
                    {
                        sMessage = sResource;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(LoggingLevel.DetailedDebug, MethodBase.GetCurrentMethod().Name, sCode, ex);
                }
                if (sMessage != sError)
                {
                    sMessage = sCode + ":" + sMessage;
                }
            }

            if (!bSuppressLog && sError != msLastLoggedError)
            {
                msLastLoggedError = sError;
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, sError);
            }
            return sMessage;
        }

        /// <summary>
        /// Text of an application resource, or null when there is none.
        /// </summary>
        private static string FindResourceText(string sKey)
        {
            if (Application.Current == null)
            {
                return null;
            }
            object objResource = Application.Current.TryFindResource(sKey);
            return objResource == null ? null : objResource.ToString();
        }

        /// <summary>
        /// Shows the loading window with the given texts in place of the window that started the
        /// work; that window is hidden and shown again by its own code when the work fails.
        /// </summary>
        /// <param name="objOwner">Window that started the work</param>
        /// <param name="sTitle">Window title</param>
        /// <param name="sMessageTitle">Heading</param>
        /// <param name="sMessage">Message</param>
        public void LoadLoadingScreen(Window objOwner, string sTitle, string sMessageTitle, string sMessage)
        {
            try
            {
                Loading objLoading = (Loading)mobjLoadingWindow;
                if (objLoading == null)
                {
                    objLoading = new Loading();
                    mobjLoadingWindow = objLoading;
                }
                objLoading.Title = sTitle;
                objLoading.UpdateTitleAndMessage(sMessageTitle, sMessage);

                if (objOwner != null)
                {
                    objOwner.Hide();
                }
                objLoading.Show();
                objLoading.Activate();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Closes the loading window if it is shown.
        /// </summary>
        public void CloseLoadingScreen()
        {
            try
            {
                Loading objLoading = (Loading)mobjLoadingWindow;
                if (objLoading == null)
                {
                    return;
                }
                if (!objLoading.Dispatcher.CheckAccess())
                {
                    objLoading.Dispatcher.Invoke(new Action(CloseLoadingScreen));
                    return;
                }
                mobjLoadingWindow = null;
                objLoading.Close();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Whether the loading window is shown.
        /// </summary>
        public bool IsLoadingScreenActive()
        {
            Loading objLoading = (Loading)mobjLoadingWindow;
            if (objLoading == null)
            {
                return false;
            }
            if (!objLoading.Dispatcher.CheckAccess())
            {
                return (bool)objLoading.Dispatcher.Invoke(new Func<bool>(() => objLoading.IsVisible));
            }
            return objLoading.IsVisible;
        }

        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Removes the title bar buttons (system menu, minimize, maximize, close) of a window whose
        /// handle exists.
        /// </summary>
        /// <param name="objWindow">The window</param>
        public static void HideAllWindowButtons(Window objWindow)
        {
            try
            {
                IntPtr hWnd = new WindowInteropHelper(objWindow).Handle;
                SetWindowLong(hWnd, GWL_STYLE, GetWindowLong(hWnd, GWL_STYLE) & ~WS_SYSMENU);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Puts a link to the sync folder into the user's Links folder (the Quick access /
        /// Favorites pane of Explorer), replacing a link left from an earlier folder.
        /// </summary>
        public static void SetQuickAccessLink()
        {
            try
            {
                if (string.IsNullOrEmpty(UtilsBase.msApplicationRootPath))
                {
                    return;
                }

                string sLinksFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\Links";
                if (!Directory.Exists(sLinksFolder))
                {
                    Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00033, sLinksFolder));
                    return;
                }

                string sLinkPath = sLinksFolder + "\\" + DefineString.AppName + ".lnk";
                if (File.Exists(sLinkPath))
                {
                    DeleteFile(sLinkPath);
                    if (File.Exists(sLinkPath))
                    {
                        Logger.Log(LoggingLevel.Warning, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00034, sLinkPath));
                        return;
                    }
                }

                Type objShellType = Type.GetTypeFromProgID("WScript.Shell");
                if (objShellType == null)
                {
                    return;
                }
                object objShell = Activator.CreateInstance(objShellType);
                object objLink = objShellType.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, objShell, new object[] { sLinkPath });
                Type objLinkType = objLink.GetType();
                objLinkType.InvokeMember("TargetPath", BindingFlags.SetProperty, null, objLink, new object[] { UtilsBase.msApplicationRootPath.TrimEnd('\\') });
                objLinkType.InvokeMember("IconLocation", BindingFlags.SetProperty, null, objLink, new object[] { Process.GetCurrentProcess().MainModule.FileName + ",0" });
                objLinkType.InvokeMember("Save", BindingFlags.InvokeMethod, null, objLink, null);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Gives the sync folder the program's icon in Explorer (a hidden desktop.ini naming the
        /// program as icon, and the folder marked so that Explorer reads it).
        /// </summary>
        /// <param name="sFolderPath">Full path of the sync folder</param>
        public static void SetSyncRootFolderIcon(string sFolderPath)
        {
            try
            {
                if (string.IsNullOrEmpty(sFolderPath) || !Directory.Exists(sFolderPath))
                {
                    return;
                }

                string sFolder = sFolderPath.TrimEnd('\\');
                string sDesktopIni = sFolder + "\\desktop.ini";
                string sExePath = Process.GetCurrentProcess().MainModule.FileName;

                if (File.Exists(sDesktopIni))
                {
                    File.SetAttributes(sDesktopIni, FileAttributes.Normal);
                }
                File.WriteAllText(sDesktopIni, "[.ShellClassInfo]\r\nIconResource=" + sExePath + ",0\r\nIconFile=" + sExePath + "\r\nIconIndex=0\r\n", Encoding.Unicode);
                File.SetAttributes(sDesktopIni, FileAttributes.Hidden | FileAttributes.System);

                DirectoryInfo objFolder = new DirectoryInfo(sFolder);
                objFolder.Attributes |= FileAttributes.ReadOnly;

                UtilsBase.Notify_RefreshPath(sFolder);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, sFolderPath, ex);
            }
        }

        /// <summary>
        /// Opens the support pages (DefineString.DefaultHelpURL) in the browser.
        /// </summary>
        public static void OpenSupportUrl()
        {
            try
            {
                Process.Start(DefineString.DefaultHelpURL);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.DefaultHelpURL, ex);
            }
        }

        /// <summary>
        /// Asks the server for the latest version of the program and, when it is newer than this
        /// one, shows the new-version window with the download address. Needs a signed-in session.
        /// </summary>
        public static void CheckApplicationUpgrade()
        {
            try
            {
                // The server answers only within a session. The cleanup thread's first pass runs
                // before anybody is signed in; Login_Success asks again once the session is up.
                if (string.IsNullOrEmpty(msToken))
                {
                    return;
                }

                Version objVersion = Assembly.GetExecutingAssembly().GetName().Version;
                GetLatestAppVersionResult objResult = CloudAccess.GetLatestAppVersion(objVersion.Major, objVersion.Minor);
                if (!string.IsNullOrEmpty(objResult.ErrorMessage))
                {
                    Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, objResult.ErrorMessage);
                    return;
                }

                if (objResult.MajorVersion > objVersion.Major || (objResult.MajorVersion == objVersion.Major && objResult.MinorVersion > objVersion.Minor))
                {
                    string sUpdateUrl = objResult.DownloadURL;
                    RunOnUIThread(() => new NewVersionWindow() { UpdateUrl = sUpdateUrl }.Show());
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Ends the program (from any thread); Application_Exit stops the sync.
        /// </summary>
        public static void ApplicationShutDown()
        {
            try
            {
                Logger.mbAppShutdownInitiated = true;
                RunOnUIThread(() => Application.Current.Shutdown());
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00084, ex);
            }
        }

        /// <summary>
        /// Speed of the processor in GHz, or null when it cannot be read.
        /// </summary>
        public static double? GetCpuSpeedInGHz()
        {
            try
            {
                using (ManagementObjectSearcher objSearcher = new ManagementObjectSearcher("SELECT MaxClockSpeed FROM Win32_Processor"))
                {
                    foreach (ManagementBaseObject objProcessor in objSearcher.Get())
                    {
                        return Math.Round(Convert.ToDouble(objProcessor["MaxClockSpeed"]) / 1000, 2);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Debug, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
            return null;
        }

        /// <summary>
        /// Lets the user pick where the sync folder goes; the folder named after the program in
        /// the place picked (unless the place is that folder). Empty when cancelled.
        /// </summary>
        public static string SelectSyncLocation()
        {
            try
            {
                using (System.Windows.Forms.FolderBrowserDialog objDialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    objDialog.ShowNewFolderButton = true;
                    objDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    if (objDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(objDialog.SelectedPath))
                    {
                        return string.Empty;
                    }

                    string sPath = objDialog.SelectedPath.TrimEnd('\\');
                    if (!UtilsBase.GetItemName(sPath).Equals(DefineString.AppName, StringComparison.OrdinalIgnoreCase))
                    {
                        sPath += "\\" + DefineString.AppName;
                    }
                    return sPath + "\\";
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00075, ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs an action on the thread of the application's windows.
        /// </summary>
        private static void RunOnUIThread(Action objAction)
        {
            if (Application.Current == null)
            {
                return;
            }
            Dispatcher objDispatcher = Application.Current.Dispatcher;
            if (objDispatcher.CheckAccess())
            {
                objAction();
            }
            else
            {
                objDispatcher.BeginInvoke(DispatcherPriority.Normal, objAction);
            }
        }

        /// <summary>
        /// Opens the sign-in window (or brings back the one open) with the error to show.
        /// </summary>
        private static void OpenLoginWindow(string sError)
        {
            RunOnUIThread(() =>
            {
                try
                {
                    SplashScreenHelper.Close();
                    Instance.CloseLoadingScreen();

                    LoginWindow objLoginWindow = Application.Current.Windows.OfType<LoginWindow>().FirstOrDefault() ?? new LoginWindow();
                    if (!string.IsNullOrEmpty(sError))
                    {
                        objLoginWindow.ErrorMessage = Instance.ShowError(sError, true);
                    }
                    objLoginWindow.Show();
                    objLoginWindow.Activate();

                    // Nothing can be paused or resumed until somebody signs in.
                    NotifyIcon.Instance.DisableSyncPauseMenu();
                }
                catch (Exception ex)
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
                }
            });
        }

        /// <summary>
        /// After a failed Login_Success started from the sign-in window: the window comes back in
        /// place of the loading window.
        /// </summary>
        private static void ReturnToSignInWindow()
        {
            RunOnUIThread(() =>
            {
                LoginWindow objLoginWindow = Application.Current.Windows.OfType<LoginWindow>().FirstOrDefault();
                if (objLoginWindow != null)
                {
                    Instance.CloseLoadingScreen();
                    objLoginWindow.ErrorMessage = Application.Current.FindResource(IsInternetDown ? "LoginInternetIsDown" : "GenericError").ToString();
                    objLoginWindow.Show();
                }
            });
        }

        /// <summary>
        /// Opens the first-setup window (sync folder and selective sync) in place of the sign-in
        /// window.
        /// </summary>
        private static void ShowSetupWindow()
        {
            RunOnUIThread(() =>
            {
                SplashScreenHelper.Close();
                Instance.CloseLoadingScreen();

                LaunchWindow objLaunchWindow = Application.Current.Windows.OfType<LaunchWindow>().FirstOrDefault() ?? new LaunchWindow();
                objLaunchWindow.Show();
                objLaunchWindow.Activate();

                foreach (LoginWindow objLoginWindow in Application.Current.Windows.OfType<LoginWindow>().ToList())
                {
                    objLoginWindow.Close();
                }

                // The sync waits for the setup.
                NotifyIcon.Instance.DisableSyncPauseMenu();
            });
        }

        /// <summary>
        /// The signed-in state: the status window becomes the main window (the tray opens it), and
        /// the sign-in and setup windows close.
        /// </summary>
        private static void ShowStatusWindow()
        {
            RunOnUIThread(() =>
            {
                try
                {
                    Instance.CloseLoadingScreen();

                    if (!(Application.Current.MainWindow is AppStatusWindow))
                    {
                        Application.Current.MainWindow = new AppStatusWindow();
                    }

                    foreach (Window objWindow in new List<Window>(Application.Current.Windows.Cast<Window>()))
                    {
                        if (objWindow is LoginWindow || objWindow is LaunchWindow)
                        {
                            objWindow.Close();
                        }
                    }

                    NotifyIcon.Instance.Notify_SyncChanged();
                }
                catch (Exception ex)
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
                }
            });
        }

        /// <summary>
        /// The sync folder is missing: the user either exits to bring it back, or links the
        /// account to a new sync folder (the local data of the old one is cleared and the setup
        /// window opens, after the sign-in window when nobody is signed in).
        /// </summary>
        private static void AskForMissingRootFolder(string sRootPath)
        {
            MessageBoxResult eAnswer = MessageBox.Show(
                string.Format(Application.Current.FindResource("MsgRootFolderMissing").ToString(), sRootPath, DefineString.AppName, Environment.NewLine),
                string.Format(Application.Current.FindResource("MBTFolderMissing").ToString(), DefineString.AppName),
                MessageBoxButton.YesNo, MessageBoxImage.Warning);

            if (eAnswer == MessageBoxResult.Yes)
            {
                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, DefineString.m00071);
                RelinkAccount();
                if (string.IsNullOrEmpty(msToken))
                {
                    OpenLoginWindow(string.Empty);
                }
                else
                {
                    ShowSetupWindow();
                }
            }
            else
            {
                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, DefineString.m00086);
                ApplicationShutDown();
            }
        }

        #endregion Windows and shell
    }
}
