using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using CloudSync.Helpers;
using CloudSyncBase;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;

namespace CloudSync.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Constructor

        public MainWindow()
        {
            try
            {
                //needed for Exceptions and Event from NotifyIcon
                Thread.CurrentThread.Name = DefineString.MainThreadName;

                InitializeComponent();

                initializeApp();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion Constructor

        //Initialize application components such as caches, databse,  etc.
        public bool initializeApp()
        {
            //Initlize the logger.
            Logger.Initialize(DefineString.MainAppLoggerName);

            Logger.Log(LoggingLevel.Informational, MethodInfo.GetCurrentMethod().Name, string.Format(DefineString.m00039, (System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString())));
            Logger.Log(LoggingLevel.Informational, MethodInfo.GetCurrentMethod().Name, DefineString.m00001);
            Logger.Log(LoggingLevel.Verbose, MethodInfo.GetCurrentMethod().Name, DefineString.m00002);

            mobjDbHandler = DbHandler.Instance;

            // Nothing else can run without the database, so failure here ends start-up after
            // telling the user why.
            if (false == mobjDbHandler.OpenConnection())
            {
                // The splash screen has to be closed before the message box, or it stays open when
                // start-up stops early.
                SplashScreenHelper.Close();   //This is needed in the case when CloudSync is started using shortcut icon as Splash Screen is NOT closed if returning with error.

                string sErrorMsg = string.Empty;

                //see if application is built for 64-bit OS and machine has 32-bit OS
                if (UtilsBase.mbApplicationArchitectureMismatch)
                {
                    sErrorMsg = string.Format(Application.Current.FindResource("ApplicationArchitectureMismatch").ToString(), Environment.NewLine, DefineString.AppName, Environment.Is64BitOperatingSystem ? "64 Bit" : "32 Bit");
                }
                else
                {
                    sErrorMsg = Application.Current.FindResource("DatabaseConnectionError").ToString();
                }

                System.Windows.MessageBox.Show(sErrorMsg, DefineString.AppName, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                Utils.ApplicationShutDown();

                return false;
            }

            DbHandler.Instance.UpsertPreferenceValue("DETAILED_DEBUG", Logger.EnabledDetailedDebug.ToString());
            DbHandlerBase.InodeUpdateNotRequired = (DbHandlerBase.EvalInt(DbHandler.Instance.GetPreferenceValue("INODE_UPDATE_NOT_REQUIRED")) > 0 ? true : false);   //to optimize performnace each Inode udpate in DB for same metadata digest value

            // The locale is read from the database, so the connection must already be open here.
            string sCulture = UtilsBase.GetApplicationCulture(ref mobjDbHandler.mobjSqlConnection);   //Get the pre-defined locale

            Logger.Log(LoggingLevel.Verbose, MethodInfo.GetCurrentMethod().Name, string.Format(DefineString.m00041, sCulture));

            //Set the culture for the application
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(sCulture);
            App.mobjInstance.LoadResourceDictionary(sCulture);

            NotifyIcon.Instance.ShowBalloonTip(string.Empty, NotifyIcon.BalloonIcon.None, null, false, MethodInfo.GetCurrentMethod().Name);

            string sLocalAppDataPath = string.Empty;

            //Check for root directory existence first
            try
            {
                //Creat a directory in "ApplicationData" folder for storing index file.
                sLocalAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + DefineString.AppName + "\\";

                Directory.CreateDirectory(sLocalAppDataPath);
            }
            catch (Exception ex)
            {
                SplashScreenHelper.Close();   //This is needed in the case when CloudSync is started using shortcut icon as Splash Screen is NOT closed if returning with error.

                string sErroMsg = string.Format(System.Windows.Application.Current.FindResource("ApplicationDirectoryError").ToString(), sLocalAppDataPath);

                NotifyIcon.Instance.ShowBalloonTip(sErroMsg, NotifyIcon.BalloonIcon.Error, ex, true, MethodInfo.GetCurrentMethod().Name);

                System.Windows.MessageBox.Show(sErroMsg, DefineString.AppName, MessageBoxButton.OK, MessageBoxImage.Error);

                Utils.ApplicationShutDown();

                return false;
            }

            Logger.Log(LoggingLevel.Verbose, MethodInfo.GetCurrentMethod().Name, DefineString.m00004);

            Utils.msClientID = DbHandler.Instance.GetPreferenceValue("CLIENT_ID");
            Utils.msUserName = DbHandler.Instance.GetPreferenceValue("USER_NAME");
            // The sync root is loaded from the database before CheckRootFolderExists, which
            // depends on it.
            UtilsBase.msApplicationRootPath = DbHandler.Instance.GetPreferenceValue("SYNC_DIR_PATH");   //This is used at many places so load into memeory once (Singleton)
            Utils.SetQuickAccessLink();

            // A missing sync folder is asked about here; when the user links a new one (the
            // folder preference is then empty), the start goes on and setup follows the sign-in.
            if (false == Utils.CheckRootFolderExists() && false == string.IsNullOrEmpty(UtilsBase.msApplicationRootPath))
            {
                SplashScreenHelper.Close();

                return false;
            }

            Utils.msMachineID = DbHandler.Instance.GetPreferenceValue("MACHINE_ID");

            // The machine ID is generated only once, then stored, so it stays the same across
            // runs.
            if (string.IsNullOrEmpty(Utils.msMachineID))
            {
                Utils.msMachineID = CFingerPrintGenerator.GenerateFingerPrint();

                DbHandler.Instance.UpsertPreferenceValue("MACHINE_ID", Utils.msMachineID);
            }

            RegistryHelper.Instance.CheckOverlayRegistryEntries();  //Sanity check on registry entries for overlay icons

            // fetch current device id if available from registry
            Utils.msDeviceID = RegistryHelper.Instance.ReadRegistry(DefineString.RegKeyDeviceID, RegistryValueKind.Binary);
            if (false == string.IsNullOrEmpty(Utils.msDeviceID))
            {
                Logger.Log(LoggingLevel.Informational, MethodInfo.GetCurrentMethod().Name, string.Format(DefineString.m00007, Utils.msDeviceID));
            }

            Utils.msMappingID = RegistryHelper.Instance.ReadRegistry(DefineString.RegKeyMappingID, RegistryValueKind.Binary);

            ComputerInfo info = new ComputerInfo();
            ulong ulCurrentTotalMemory = info.TotalPhysicalMemory;
            double? dCpuSpeedInGHz = Utils.GetCpuSpeedInGHz();

            Logger.Log(LoggingLevel.Verbose, MethodInfo.GetCurrentMethod().Name, string.Format(DefineString.m00019, info.OSFullName.Trim(), (Environment.Is64BitOperatingSystem ? "64 Bit" : "32 Bit" + info.OSPlatform), info.OSVersion, (ulCurrentTotalMemory / mulTotalBytesIn1GB) + " GB", (dCpuSpeedInGHz > 0 ? dCpuSpeedInGHz + " GHz" : "Unknown")));

            // Machines with more than about 1 GB of RAM get the maximum download thread count; the
            // rest are flagged as low-resource and keep the default limit.
            if (ulCurrentTotalMemory > mulTotalBytesIn1GB)   //1.048.576 bytes = 1 Mb
            {
                Utils.miDownloadLimit = Utils.miThreadCountMax;
            }
            else
            {
                Utils.bIsLowResourceClient = true;
            }

            // A stored mapping ID marks the user as single sign-on, and the login call is told so.
            Utils.bSSOUser = !string.IsNullOrEmpty(Utils.msMappingID);

            // for existing users always the same macine id will come for this login call as local sync has not run yet (and updated preference table)
            bool bLoggedIn = Utils.Login_User(Utils.msClientID, Utils.msUserName, UtilsBase.GetPassword(), false, Utils.bSSOUser);

            SplashScreenHelper.Close();

            // The sync features start only after a successful login; otherwise the login result is
            // returned as false.
            if (bLoggedIn)   //Start rest of sync related functionality after the login is successful, else wait for login call to be successful
            {
                bLoggedIn = Utils.Login_Success();
            }

            //start controller to launch (which closes automatically when cloudsync exits)
            Process.Start(AppDomain.CurrentDomain.BaseDirectory + DefineString.CPUControllerExeName, "\"" + Process.GetCurrentProcess().MainModule.FileName + "\"" + " " + (100 - DefineString.LimitCPUPercent) + " --minimize --disallow-multi");

            // A local full sync starts only when a root folder is configured; on first run it
            // starts after setup instead.
            if (false == string.IsNullOrEmpty(UtilsBase.msApplicationRootPath))
            {
                Utils.SetSyncRootFolderIcon(UtilsBase.msApplicationRootPath);

                // The reprocess flag is set under its lock so the local sync thread does not read
                // it while it is being changed.
                lock (LocalSync.objReprocessLocalSyncLock)
                {
                    LocalSync.bReprocessLocalSync = true;
                }

                LocalSync.StartLocalFullSync(false, true);
            }

            return bLoggedIn;
        }

        #region Members

        private static DbHandler mobjDbHandler = null;
        /// <summary>
        /// This is 1,048,576,000 bytes, roughly 1 GB, used both for the memory threshold and for
        /// the GB figure in the log.
        /// </summary>
        private static ulong mulTotalBytesIn1GB = 1048576 * 1000;

        #endregion Members
    }
}
