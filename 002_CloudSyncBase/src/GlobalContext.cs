/*
 * Keeps process-wide sync state for the overlay icon side: a shared SQLite connection, plus the
 * paused value, root path, full-sync value and whether the main app process is running. The static
 * constructor sets up the logger, opens the connection and loads the values once. After that,
 * SetGlobalContextValues reloads them from one '*'-separated preference string, and the SyncPaused
 * and AppRootPath getters call it again while their value is null or empty.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;

namespace CloudSyncBase
{
    public static class GlobalContext
    {
        

        #region Bool traffic control thread switch      
        private static SQLiteConnection objCommonSqlConnection;
        private static string sSyncPaused;        
        private static string sAppRootPath;
        private static int iFullSyncRequired;
        private static bool bSyncAppRunning;
        private static bool bSyncAppRunningMsgLogged;
        private static bool bSyncAppPausedMsgLogged;
        private const string csGlobalContext = "OverlayIconGlobalContext";                
        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the first use of any member. The flags are assigned outside the try,
        /// so they hold even if a later step throws. The connection is opened before
        /// SetGlobalContextValues because that method queries through it. Exceptions are logged
        /// here rather than leaving the type initializer.
        /// </summary>
        static GlobalContext()
        {
            bSyncAppRunning = true;
            bSyncAppRunningMsgLogged = false;
            bSyncAppPausedMsgLogged = false;
            try
            {
                Logger.Initialize(DefineString.OverlayIconLoggerName);
                if (!DbHandlerBase.BaseInstance.OpenConnectionBase(ref objCommonSqlConnection))
                    Logger.Log(LoggingLevel.Error, csGlobalContext, DefineString.m00112);
                SetGlobalContextValues();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, csGlobalContext, string.Empty, ex);
            }
        }
        #endregion

        #region Properties

        public static SQLiteConnection SqlConnection
        {
            get { return objCommonSqlConnection; }
            set
            {
                objCommonSqlConnection = value;
            }
        }
        public static string SyncPaused
        {
            get
            {
                // Empty means not loaded, so each read reloads from the database until a value
                // comes back; the setter only stores, so the reload's assignment through
                // SyncPaused does not recurse.
                if (string.IsNullOrEmpty(sSyncPaused))
                {
                    SetGlobalContextValues();
                }
                return sSyncPaused;
            }
            set
            {
                sSyncPaused = value;                
            }
        }
        public static string AppRootPath
        {
            get
            {
                if (string.IsNullOrEmpty(sAppRootPath))
                {
                    SetGlobalContextValues();
                }
                return sAppRootPath;
            }
            set
            {
                sAppRootPath = value;               
            }
        }
        public static int FullSyncRequired
        {
            get { return iFullSyncRequired; }
            set
            {
                iFullSyncRequired = value;
            }
        }
        public static bool SyncAppRunning
        {
            get { return bSyncAppRunning; }
            set
            {
                
                bSyncAppRunning = value;
            }
        }      

         public static bool SyncAppPausedMsgLogged
        {
            get { return bSyncAppPausedMsgLogged; }
            set
            {
                bSyncAppPausedMsgLogged = value;
            }
        }  
        #endregion

        #region method

        public static void SetGlobalContextValues()
        {
            try
            {
                string sResult = DbHandlerBase.BaseInstance.GetPreferenceValuesForOverlayIcons(ref objCommonSqlConnection);
                if (string.IsNullOrEmpty(sResult)) return;

                // Fields in order are logging switch, paused value, root path and full-sync value.
                // For example "true*0*C:\Sync*1" turns detailed debug on, sets SyncPaused to "0"
                // and AppRootPath to C:\Sync, and gives FullSyncRequired EvalInt of "1". Fewer
                // than four parts throws IndexOutOfRangeException after the earlier fields are
                // set, and the catch logs it.
                string[] sValues = sResult.Split('*');

                bool bOverlayLoggingEnable = false;
                // Unparsable text leaves the switch false, which turns detailed debug off.
                bool.TryParse(sValues[0], out bOverlayLoggingEnable);
                Logger.EnabledDetailedDebug = bOverlayLoggingEnable;
                SyncPaused = sValues[1];
                AppRootPath = sValues[2];
                FullSyncRequired = DbHandlerBase.EvalInt(sValues[3]);

                // The logged flag writes m00111 once for each stretch in which the process is
                // absent. It is cleared when the process is found again, so the next absence is
                // logged anew.
                if (Process.GetProcessesByName(DefineString.AppName).Length == 0)
                {
                    if (!bSyncAppRunningMsgLogged)
                        Logger.Log(LoggingLevel.Info, csGlobalContext, DefineString.m00111);
                    SyncAppRunning = false;                   
                    bSyncAppRunningMsgLogged = true;
                }
                else
                {
                    
                    SyncAppRunning = true;                    
                    bSyncAppRunningMsgLogged = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, csGlobalContext, string.Empty, ex);
            }
        }

        #endregion
    }
}
