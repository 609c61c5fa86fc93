/*
 * Starts the WPF application and runs its housekeeping. The constructor sets up logging and the
 * default-culture resources, then exits at once if another process with the same name is running.
 * It then shows a splash screen on its own STA thread when no password value is stored in the
 * registry, and starts an endless background cleanup loop. Each pass of the loop checks for an
 * upgrade, deletes old files from the temp and event folders under local application data, and
 * then sleeps. The exit handler pauses sync and closes the tray icon and the database, and the
 * dispatcher handler logs uncaught UI exceptions and swallows them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using CloudSyncBase;
using CloudSync.Helpers;
using Microsoft.Win32;


namespace CloudSync
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        #region variable declartion
        /// <summary>
        /// Set in the constructor so other code can reach the running application object.
        /// </summary>
        public static App mobjInstance = null;
        /// <summary>
        /// Null until the cleanup worker exists; both the thread starter and the worker setup check
        /// it, so a repeated call returns early.
        /// </summary>
        private static BackgroundWorker objDoCleanupTemp;
        #endregion

        public App()
        {
            // Check if application is already running
            mobjInstance = this;
            // The logger and the texts come first: the single-instance check, the splash screen's
            // thread and the cleanup thread log, and the splash screen shows texts of the default
            // culture (initializeApp loads the user's culture later).
            Logger.Initialize(DefineString.MainAppLoggerName);
            LoadResourceDictionary(DefineString.DefaultCulture);
            ForceSingleInstanceApplication();
            LoadSplashScreen();
            InitilizeCleanupThread();
        }

        private static void InitilizeCleanupThread()
        {
            if (objDoCleanupTemp != null)
            {
                return;
            }
            // The thread copies the caller's cultures so its work runs in the same culture, and is
            // a background thread so it cannot keep the process alive.
            Thread objDoCleanupThread = new Thread(InitilizeCleanup)
            {
                Name = "EvalCleanTempArea",
                CurrentCulture = Thread.CurrentThread.CurrentCulture,
                CurrentUICulture = Thread.CurrentThread.CurrentUICulture,
                IsBackground = true
            };
            objDoCleanupThread.Start();
        }

        /// <summary>
        /// Runs on the short-lived helper thread: RunWorkerAsync hands the loop to a thread-pool
        /// thread, and the helper thread ends right after.
        /// </summary>
        private static void InitilizeCleanup()
        {
            if (objDoCleanupTemp == null)
            {
                objDoCleanupTemp = new BackgroundWorker();
                objDoCleanupTemp.WorkerSupportsCancellation = true;
                objDoCleanupTemp.DoWork += new DoWorkEventHandler(CleanupProcess);
                objDoCleanupTemp.RunWorkerAsync();
            }

        }

        /// <summary>
        /// Loops until the process ends; each pass is independent, so a failed pass is only logged.
        /// </summary>
        private static void CleanupProcess(object sender, DoWorkEventArgs e)
        {

            while (true)
            {
                try
                {
                    // An exception from the upgrade check skips both deletions for that pass; they
                    // are retried after the sleep.
                    Utils.CheckApplicationUpgrade();
                    string paccsyncBasePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + DefineString.AppName;

                    // An empty pattern deletes from every file in the temp folder, while the event
                    // folder is limited to files whose names start with the app name.
                    DeleteTempLogFiles((paccsyncBasePath + DefineString.TempFilePath), String.Empty);
                    DeleteTempLogFiles((paccsyncBasePath + DefineString.EventFilePath), DefineString.AppName + "*");
                }
                catch (Exception ex)
                {
                    Logger.Log(LoggingLevel.Exception, MethodBase.GetCurrentMethod().Name, String.Empty, ex);
                }
                finally
                {
                    // Being in finally, the sleep also follows a failed pass, so repeated errors
                    // cannot make the loop spin.
                    Thread.Sleep(DefineString.Execute24Hours); // Sleep for 24 hours to process next thread...
                }
            }
        }

        private static void DeleteTempLogFiles(string sTempDirectory, string sLogFile)
        {
            if (!Directory.Exists(sTempDirectory))
            {
                return;
            }
            var dir = new DirectoryInfo(sTempDirectory);
            foreach (var file in sLogFile == String.Empty ? dir.GetFiles() : dir.GetFiles(sLogFile))
            {
                // A file is deleted when it was created more than FiveDaysFileOld days before now
                // (UTC); if the constant were 5, a file created 6 days ago goes and one created 4
                // days ago stays.
                if (file.CreationTimeUtc < (DateTime.UtcNow - new TimeSpan(DefineString.FiveDaysFileOld, 0, 0, 0)))
                {
                    try
                    {
                        // Failures such as a locked file are ignored so the remaining files are
                        // still processed.
                        file.Delete();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void LoadSplashScreen()
        {
            try
            {
                // The splash screen appears only when ReadRegistry returns null or empty for the
                // password value.
                if (String.IsNullOrEmpty(RegistryHelper.Instance.ReadRegistry(DefineString.RegKeyPassword, RegistryValueKind.Binary)))
                {
                    // The splash window gets its own thread and Dispatcher.Run loop so it keeps
                    // responding while the main thread goes on initializing; SplashScreenHelper
                    // keeps the window for other code.
                    Thread objUiThread = new Thread(() =>
                    {
                        SplashScreenHelper.SplashScreen = new SplashScreen();
                        SplashScreenHelper.Show();
                        Dispatcher.Run();
                    });

                    objUiThread.SetApartmentState(ApartmentState.STA);
                    objUiThread.IsBackground = true;
                    objUiThread.Start();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Exception, MethodBase.GetCurrentMethod().Name, String.Format(DefineString.m00059, ex.Message), ex);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sCulture"></param>
        public void LoadResourceDictionary(string sCulture)
        {
            try
            {
                // Clearing first keeps a later culture switch from stacking dictionaries; UI.xaml
                // is merged after the culture file, so on a duplicate key its value wins.
                Current.Resources.MergedDictionaries.Clear();
                var dict = new ResourceDictionary();
                // If the entry assembly were CloudSync and the culture en-US, this resolves to
                // /CloudSync;component/Resources/en-US.xaml.
                dict.Source = new Uri("/" + Assembly.GetEntryAssembly().GetName().Name + ";component/Resources/" + sCulture + ".xaml", UriKind.Relative);
                Current.Resources.MergedDictionaries.Add(dict);
                dict = new ResourceDictionary();
                dict.Source = new Uri("/" + Assembly.GetEntryAssembly().GetName().Name + ";component/Resources/UI.xaml", UriKind.Relative);
                Current.Resources.MergedDictionaries.Add(dict);
            }
            catch (Exception ex)
            {
                // Errors are logged, not thrown, so the dictionaries may be left partly loaded.
                Logger.Log(LoggingLevel.Exception, MethodBase.GetCurrentMethod().Name, String.Format(DefineString.m00044, sCulture), ex);
            }
        }


        /// <summary>
        /// Forces the application to be single instance.
        /// </summary>
        public void ForceSingleInstanceApplication()
        {
            try
            {
                // The count includes this process, so more than one means another copy with the
                // same process name is running.
                if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
                {
                    Environment.Exit(-2);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Exception, MethodBase.GetCurrentMethod().Name, String.Empty, ex);
            }
        }


        /// <summary>
        /// Method is to set cloudsync engine status to Not working while apllication is closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                Logger.Log(LoggingLevel.Initialize, MethodBase.GetCurrentMethod().Name, DefineString.m00083);
                // Sync is paused before the icon, logger flag and database are shut down, so the
                // database is closed last.
                Utils.Instance.SyncPaused = true;
                Helpers.NotifyIcon.Close();
                Logger.mbAppShutdownInitiated = true;                
                DbHandler.Instance.CloseDBConnection();
            }
            catch (ThreadAbortException)
            {
                // Error while aborting thread 
            }
            catch (Exception exc)
            {
                Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, DefineString.m00084, exc);
            }
            // Runs whether or not the shutdown steps threw.
            Logger.Log(LoggingLevel.Initialize, MethodBase.GetCurrentMethod().Name, DefineString.m00101);
        }

        /// <summary>
        /// Method called when wpf Dispatcher has Uncaught Application Exception
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking it handled keeps the application running instead of terminating; the logged
            // text adds the inner exception's message when there is one.
            e.Handled = true;
            String sEvent = string.Format("An application error occurred. Error:{0},  InnerException:{1}.", e.Exception.Message, e.Exception.InnerException != null ? e.Exception.InnerException.Message : string.Empty);
            Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, sEvent, e.Exception);         
        }
    }
}
