/*
 * Holds the application's shared names and texts in one static class: thread names, registry value
 * names, database and executable file names, default service endpoints, overlay icon keys and
 * GUIDs, logger names, log folders and numbered log message templates. Apart from four const
 * members, all are static fields whose initializers run once in textual order, so a field built
 * from another, such as UIKey from AppName, must stay below it. Templates with numbered
 * placeholders are filled through string.Format. Logger and GlobalContext read AppName,
 * OverlayIconLoggerName, EventFilePath, m00111 and m00112 from here.
 */
namespace CloudSyncBase
{
    public static class DefineString
    {
        #region DefineString


        /// <summary>
        /// These four are const, so their values are copied into referencing code at compile time;
        /// a change here reaches callers in other assemblies only after those callers are rebuilt,
        /// unlike the static fields below.
        /// </summary>
        public const string EvalCalculateChecksumThreadName = "EvalCalculateChecksum";
        public const string EvalBackendUploadThreadName = "EvalBackendUpload";
        public const string EvalBackendDownloadThreadName = "EvalBackendDownload";
        public const string EvalCleanupTempArea = "EvalCleanTempArea";
        /// <summary>
        /// Code that reads or writes with these fields uses the value text, not the field name, as
        /// the name, so renaming a field changes nothing stored while changing a value gives a
        /// different name.
        /// </summary>
        public static string RegKeyPassword = "AppID";
        public static string RegKeyDeviceID = "DeviceID";
        public static string RegKeyMappingID = "MappingID";
        public static string DBName = "CloudSync.db";
        /// <summary>
        /// GlobalContext passes AppName to Process.GetProcessesByName, which matches process names
        /// without the .exe extension, so this must equal the main executable's name without
        /// extension for the running check to see it; fields built from it are fixed when the class
        /// initializes and don't follow a later reassignment.
        /// </summary>
        public static string AppName = "CloudSync";
        /// <summary>
        /// Initialized after AppName, so it evaluates to "CloudSyncController.exe"; placed above
        /// AppName it would concatenate a null and give just "Controller.exe".
        /// </summary>
        public static string CPUControllerExeName = AppName + "Controller.exe"; //for the CPU Limit Controller
        public static int LimitCPUPercent = 80; // Does not allow the app to access CPU above this percent    
        /// <summary>
        /// Age in days from which the cleanup thread deletes old temp and log files.
        /// </summary>
        public static int FiveDaysFileOld = 5;
        /// <summary>
        /// Pause of the cleanup thread between two passes, in milliseconds (24 hours).
        /// </summary>
        public static int Execute24Hours = 24 * 60 * 60 * 1000;

        public static string MenuFileShare = "Send FileShare link"; //translatable - explorer context menu
        public static string MenuFileReceive = "Send FileReceive link"; //translatable



        /// <summary>
        /// Verbatim string, so the backslash is literal and the result is SOFTWARE\CloudSync; it
        /// depends on AppName being initialized first.
        /// </summary>
        public static string UIKey = @"SOFTWARE\" + AppName;
        public static string APIKey = "YOUR-API-KEY";
        /// <summary>
        /// Culture name in language-region form as accepted by CultureInfo; m00041 and m00044 are
        /// the templates that report the culture in use and a failed resource load.
        /// </summary>
        public static string DefaultCulture = "en-US";
        /// <summary>
        /// net.tcp is the WCF TCP transport scheme and https the HTTP one; the two SVC defaults
        /// share the same path and differ only in scheme, which fits the TCP-primary and
        /// secondary-method messages m00149 and m00150. Each default ends with a slash.
        /// </summary>
        public static string DefaultSVC_TCPURL = "net.tcp://syncapi.provider.example/SVC/";
        public static string DefaultSVC_HTTPURL = "https://syncapi.provider.example/SVC/";
        public static string DefaultEndpointURL = "https://syncapi.provider.example/API/";
        public static string DefaultHelpURL = "http://support.provider.example/forums/21203989-CloudSync";
        public static string DefaultNTF_TCPURL = "net.tcp://syncapi.provider.example/NTF/";

        public static string PasswordEncyptedNo = "ENCRYPTEDNO";
        public static string PasswordEncyptedYes = "ENCRYPTEDYES";

        #region Thread name
        /// <summary>
        /// Logger's layout prints the thread name through %t, so these texts appear in every line
        /// written from a thread that carries the name.
        /// </summary>
        public static string MainThreadName = "Main";
        public static string LocalFullSyncThreadName = "LocalFullSync";
        public static string FileWatcherThreadName = "FileWatcher";
        public static string DoSyncThreadName = "DoSync";
        public static string PollInternetConnectionThreadName = "CheckInternetConnection";
        public static string CalcAvgFileStatsTimeThreadName = "CalcAvgFileStatsTime";   
        public static string CallbackChannelPollingThreadName = "CloudToLocalNotification";
        public static string CalcChecksumThreadName = "CalculateChecksum";
        #endregion

        #region Overlay Icon Key and name
        /// <summary>
        /// The leading spaces and the digit prefix are part of each key text, so trimming or
        /// reformatting gives a different key name; keys and GUIDs share the suffixes 1 to 3.
        /// </summary>
        public static string OverlayIconKey1 = @"      1SyncingIcon";
        public static string OverlayIconKey2 = @"      2ExceptionIcon";
        public static string OverlayIconKey3 = @"      3SyncedIcon";
        /// <summary>
        /// Brace-wrapped GUID strings, in the form the Windows registry uses for class identifiers.
        /// </summary>
        public static string OverlayIconGuid1 = "{27E4228F-8AEE-466B-8E30-068C93634D58}";
        public static string OverlayIconGuid2 = "{6F8AAD7E-F071-444A-A6FB-5928912AF7D4}";
        public static string OverlayIconGuid3 = "{6EA906BF-EDEE-46F9-B41B-32A4FA5B04A0}";
        #endregion

        #region Logger name       
        /// <summary>
        /// Logger.Initialize names the log file after the logger name of its first call in a
        /// process, so the process that GlobalContext starts with OverlayIconLoggerName writes
        /// CloudSyncOverlayIcon.log.
        /// </summary>
        public static string MainAppLoggerName = AppName;
        public static string OverlayIconLoggerName = AppName + "OverlayIcon";
        public static string ContextMenuLoggerName = AppName + "ContextMenu";
        /// <summary>
        /// Logger.Initialize joins the local application data folder, a backslash, AppName and
        /// EventFilePath by plain concatenation, for example ...\CloudSync\Logs\, so the leading
        /// and trailing backslashes here are what separate the parts.
        /// </summary>
        public static string EventFilePath = @"\Logs\";
        public static string TempFilePath = @"\Temp\";
        #endregion        

        #region Log Messages
        /// <summary>
        /// Placeholders {0}, {1} and so on are filled by string.Format, which throws
        /// FormatException when a template refers to more arguments than are passed, so m00019
        /// needs five values.
        /// </summary>
        public static string m00001 = "Sync initiated";
        public static string m00002 = "Starting integrity checks";
        public static string m00003 = "You cannot downgrade to older {0} version as you already upgraded to the newer version.";
        public static string m00004 = "Completed integrity checks";
        public static string m00005 = "Client Id: {0}, User name: {1}.";
        public static string m00006 = "Auto sign in attempt#2.";
        public static string m00007 = "Device Id: {0} ";
        public static string m00008 = "Listening sync directory for file system changes:  {0}";
        public static string m00009 = "Signing in.";
        public static string m00010 = "Sign in error message:  {0}";
        public static string m00011 = "Error while creating database: {0}";
        public static string m00012 = "Starting sync directory monitor";
        public static string m00013 = "Processing folder: {0}";
        public static string m00014 = "Error while getting user API URL:  {0}";
        public static string m00015 = "SQLite version: {0}";
        public static string m00016 = "Failed to connect to database: {0}";
        public static string m00017 = "Creating database schema version: {0}";
        public static string m00018 = "Integrity check: {0} passed";
        public static string m00019 = "Operating system: {0} {1} {2}, total physical memory: {3}, CPU Speed:{4}";
        public static string m00020 = "Local full sync is initiated";
        public static string m00021 = "User root directory or the path does not exists. Path: {0}";
        public static string m00022 = "Watched directory {0} not accessible, attempting to restart file system watcher.";
        public static string m00023 = "Total Item Processed Folders: {0} and Files: {1}";
        public static string m00024 = "Local full sync has failed";
        public static string m00025 = "Open {0} Folder";
        public static string m00026 = "Local full sync is completed";
        public static string m00027 = "Path is too long: {0}";
        public static string m00028 = "Error while processing: {0}";
        public static string m00029 = "Issue in reading registry: {0}";
        public static string m00030 = "Issue in writing registry: {0}";
        public static string m00031 = "Issue in deleting registry: {0}";
        /// <summary>
        /// These aliases copy the string reference held by m00027 to m00031 at initialization. They
        /// must stay below those fields, since a field read before its initializer has run is still
        /// null, and reassigning m00029 later leaves RegistryReadError unchanged.
        /// </summary>
        public static string RegistryReadError = m00029;
        public static string RegistryWriteError = m00030;
        public static string RegistryDeleteError = m00031;
        public static string PATH_TOO_LONG = m00027;
        public static string SYNC_LOC_DB_PROCESS = m00028;
        public static string m00032 = "Error initializing local listener on: {0}";
        public static string m00033 = "Parent folder '{0}' is missing; can not create quick access link.";
        public static string m00034 = "Old quick access link '{0}' is still exists; can not create quick access link.";
        public static string m00035 = "Error while processing local events.";
        public static string m00036 = "Integrity check: {0} failed.";
        public static string m00037 = "Creating new database.";
        public static string m00038 = "Getting sync folder list.";
        public static string m00039 = "Application Version: {0}";
        public static string m00040 = "Sync has been disabled by your administrator. Please contact your system administrator.";
        public static string m00041 = "Current culture: {0}";
        public static string m00042 = "Error while processing credentials.";
        public static string m00044 = "Unable to load resource dictionary for culture: {0}";
        public static string m00045 = "Error while getting device id: {0}";
        public static string m00048 = "Watcher initialization is completed.";
        public static string m00051 = "Error while processing local header changes: {0}";
        public static string m00052 = "Error while getting change list from cloud: {0}";
        public static string m00053 = "Error while marking sync complete: {0}";
        public static string m00055 = "Error while getting child directory in ProcessDBPath method for path {0}.";
        public static string m00056 = "Error while search path in database query.";
        public static string m00057 = "Error while renaming the existing root folder {0} to {1}.";
        public static string m00059 = "Error while loading/closing splash screen: {0}";
        public static string m00060 = "Error setting splash screen message: {0}";
        public static string m00061 = "Error while set chekbox on load of select sync page.";
        public static string m00062 = "Error while update selected sync items in database.";
        public static string m00067 = "Internet connection down.";
        public static string m00068 = "Error while calculating Checksum for Path : {0}";
        public static string m00069 = "Error in the login success method.";
        public static string m00071 = "User selected to Relink the account.";
        public static string m00072 = "Error in loading the select sync location Launch window.";
        public static string m00073 = "Error in finish settings and open sync folder button click.";
        public static string m00074 = "Error in checking and creating the root sync path.";
        public static string m00075 = "Error while selecting sync location.";
        public static string m00077 = "Error while processing local to cloud changes for folder {0}: {1}";
        public static string m00078 = "Error while starting sync processes";
        public static string m00079 = "Error while getting sync folder list";
        public static string m00080 = "Error while cleanup the sync folder: {0}";
        public static string m00081 = "Stopping sync timers and logging off user.";
        public static string m00082 = "Error while Logging off user.";
        public static string m00083 = "Stopping all the services and closing the application.";
        public static string m00084 = "Error while closing the application.";
        public static string m00085 = "User root directory missing. Path: {0}";
        public static string m00086 = "User selected to exit the app and bring back the root sync folder.";
        public static string m00088 = "Error while updating Watcher path from {0} to {1}.";
        public static string m00089 = "Error while initializing the notification icon.";
        public static string m00090 = "Stopping File Watcher.";
        public static string m00091 = "Sync initialization is completed.";
        public static string m00092 = "Error while displaying the notification balloon tip for tip text: {0}.";

        /// <summary>
        /// For example, string.Format(m00097, 4, 12) gives "Cloud to local sync gets Folders:4 and
        /// Files:12 for processing."
        /// </summary>
        public static string m00097 = "Cloud to local sync gets Folders:{0} and Files:{1} for processing.";
        public static string m00098 = "Local to cloud sync gets {0} items for cloud processing.";
        public static string m00099 = "Watcher gets {0} events for processing.";

        public static string m00101 = "Application exit complete.";
        public static string m00102 = "Error in {0} - icon overlay handler.";
        public static string m00103 = "Error while looping through for explorer windows.";
        public static string m00104 = "Internet connection is now available.";
        public static string m00105 = "Reconnecting...";
        public static string m00106 = "Error while processing local to cloud changes for file {0}:{1}";
        public static string m00107 = "Parent directory {0} is missing for {1}";
        
       
        public static string m00110 = "Failed to set the creation and modified date for file path {0}";
        /// <summary>
        /// m00111 and m00112 have no placeholders. GlobalContext logs them as they stand: the first
        /// when no CloudSync process is found, the second when its connection can't be opened.
        /// </summary>
        public static string m00111 = "Sync app is not running.";
        public static string m00112 = "Unable to connect to database.";
        public static string m00113 = "Sync app is paused.";
        public static string m00114 = "'{0}' is not a sync path.";
        public static string m00115 = "Full Sync is on.";
        public static string m00116 = "'{0}' is not in download queue.";
        public static string m00117 = "'{0}' is not in upload queue.";
        public static string m00118 = "'{0}' is not in exception queue.";
        public static string m00119 = "'{0}' is not in local item table.";
        public static string m00120 = "Download process aborted for file {0}";
        public static string m00121 = "Upload process aborted for file {0}";
        public static string m00122 = "Error while processing cloud to local notification callback";
        public static string m00123 = "Error while subscribing device for cloud to local notification";
        public static string m00124 = "Error while polling callback channel";
        public static string m00125 = "Device id {0} is subscribed for cloud to local notification ";
        public static string m00126 = "Error while getting sync notification key for device: {0}";
        public static string m00127 = "Error in {0} - context menu handler.";
        public static string m00128 = "'{0}' is a one way server to local item.";
        public static string m00129 = "Error while submitting sync folder indexing for device {0} : {1}";

        public static string m00133 = "Error while moving root folder from {0} to {1}";
        public static string m00134 = "Error while connecting to TCP protocol";
        public static string m00135 = "Error while setting the HTTP protocol in database";
        public static string m00136 = "Download process is aborted due to large file size";
        

        public static string m00138 = "Backend upload process is time out";
        public static string m00139 = "Zipping and submitting the sync log files to the server.";
        public static string m00140 = "Sync logs submitted to server within '{0}' file.";
        public static string m00141 = "Backend download process is time out";
        /// <summary>
        /// Progress templates take the processed count first and the total second:
        /// string.Format(m00142, 3, 10) yields "...processing of 3 files out of 10."
        /// </summary>
        public static string m00142 = "Cloud to local sync completed processing of {0} files out of {1}.";
        public static string m00143 = "Download process timed out for file {0}";
        public static string m00144 = "Local to cloud sync completed processing of {0} files out of {1}.";
        public static string m00145 = "Local to cloud sync completed processing of {0} folders out of {1}.";
        public static string m00146 = "Cloud to local sync completed processing of {0} folders out of {1}.";
        public static string m00147 = "Watcher completed processing of {0} events out of {1}.";
        /// <summary>
        /// The product name here is literal text, not built from AppName.
        /// </summary>
        public static string m00148 = "CloudSync communicating to : {0}";
        public static string m00149 = "Started secondary sync method as TCP is not supported for client.";
        public static string m00150 = "Started primary sync method as TCP is supported for client.";
        #endregion

        #endregion
    }
}
