#region Using directives
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using log4net;

using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using log4net.Util;
#endregion

namespace CloudSyncBase
{
    /// <summary>
    /// Static wrapper around log4net. It sets up one rolling file per process and adds a
    /// DetailedDebug level that is switched on and off separately from log4net's own levels.
    /// </summary>
    public static class Logger
    {
        #region Fields and Properties
        private static bool mbDetailedDebugEnabled = false;
        /// <summary>
        /// Once this is true, ShouldLog drops every entry, including errors.
        /// </summary>
        public static bool mbAppShutdownInitiated = false;
        // The level for detailed debug logs.
        private static readonly Level objDetailedDebugLevel = new Level(50000, "DetailedDebug");

        // This log4net logger currently in use.
        private static ILog miLog;

        // Number of bytes in a megabyte.
        private const int BytesInMegabyte = 1048576;

        /// <summary>
        /// Only this flag controls DetailedDebug entries. log4net level thresholds do not filter
        /// them, because ShouldLog never asks log4net about this level.
        /// </summary>
        public static bool EnabledDetailedDebug
        {
            get
            {
                return mbDetailedDebugEnabled;
            }
            set
            {
                if (mbDetailedDebugEnabled != value)
                {
                    mbDetailedDebugEnabled = value;

                }
            }
        }

        #endregion

        #region Public methods

        //Extension method to ILog
        public static void DetailedDebug(this ILog log, object message, Exception exception)
        {
                // Passes the declaring type as the caller boundary, so log4net can work out caller
                // location past this wrapper. 50000 sits between log4net's Debug (30000) and Info
                // (40000) levels.
                log.Logger.Log(MethodBase.GetCurrentMethod().DeclaringType, objDetailedDebugLevel, message, exception);
            
        }
        /// <summary>
        /// Use this method to initialize logger.
        /// This method may be called multiple times; the file appender
        /// is configured only if no appender is present yet.
        /// </summary>
        public static void Initialize(string sLoggerName)
        {


            // Checks whether the root logger has appenders. If it does, the file
            // set-up is skipped and only miLog is rebound, so the file name keeps the logger name
            // from the first call.
            if(((Hierarchy)LogManager.GetRepository()).Root.Appenders.Count == 0) 
            {
                string sFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + DefineString.AppName + DefineString.EventFilePath;
                if (!Directory.Exists(sFolderPath))
                {
                    Directory.CreateDirectory(sFolderPath);
                }

                // Stored globally so that every entry in the shared layout carries the PID of the
                // writing process.
                log4net.GlobalContext.Properties["CloudSyncProcId"] = Process.GetCurrentProcess().Id;

                string sLogFileName = Path.Combine(sFolderPath, sLoggerName + ".log");

                // remove any existing appenders
                Hierarchy objHierarchy = (Hierarchy)LogManager.GetRepository();
                objHierarchy.Root.RemoveAllAppenders();

                // Configure appender
                var appender = new RollingFileAppender
                {
                    Name = sLoggerName + "LogAppender",
                    AppendToFile = true,
                    LockingModel = new FileAppender.ExclusiveLock(),
                    RollingStyle = RollingFileAppender.RollingMode.Composite,
                    MaximumFileSize = "50MB",  // each log file will be limited to 50MB
                    MaxFileSize = 50 * BytesInMegabyte,
                    MaxSizeRollBackups = -1,        // keep unlimited backups
                    File = Path.Combine(sFolderPath, sLogFileName),
                    DatePattern = "-yyyy-MM-dd",
                    PreserveLogFileNameExtension = true,
                    StaticLogFileName = false,
                };

                //Configure pattern layout
                var patternLayout = new PatternLayout
                {
                    ConversionPattern = "%date{yyyy-MM-dd HH:mm:ss.fff} %property{CloudSyncProcId}  %-5level  %t    %property{CloudSyncCustomInfo}   %message    %exception%newline"
                };
                // Layout and appender options only take effect after ActivateOptions, and the
                // layout has to be activated before the appender.
                patternLayout.ActivateOptions();
                appender.Layout = patternLayout;
                appender.ActivateOptions();

                BasicConfigurator.Configure(appender);
            }
            
            miLog = LogManager.GetLogger(sLoggerName);
        }

       
        //Underlying log function that handles logging with custom info.
        public static void Log(LoggingLevel loggingLevel, string sCustomInfo, string sMessage)
        {
            // If Initialize has not been called, miLog is null and any enabled log call here will
            // throw.
            LogBase(miLog, loggingLevel, sCustomInfo, sMessage, null);
        }

        //Underlying log function that handles logging with custom and exception information.
        public static void Log(LoggingLevel loggingLevel, string sCustomInfo, string sMessage, Exception exception)
        {
            LogBase(miLog, loggingLevel, sCustomInfo, sMessage, exception);
        }

        #endregion

        #region Private methods


        // Underlying log function that writes the entry if its level
        // is enabled.
        private static void LogBase(
            ILog log,
            LoggingLevel loggingLevel,
            string sCustomInfo,
            string sMessage,
            Exception exception)
        {
            if (ShouldLog(log, loggingLevel))
            {
                // The custom info is set on the global context, which is shared by all threads.
                // Two threads logging at once can swap each other's custom info.
                log4net.GlobalContext.Properties["CloudSyncCustomInfo"] = sCustomInfo;
                switch (loggingLevel)
                {
                    case LoggingLevel.Debug:
                        log.Debug(sMessage, exception);
                        break;
                    case LoggingLevel.DetailedDebug:
                        log.DetailedDebug(sMessage, exception);
                        break;
                    case LoggingLevel.Info:
                        log.Info(sMessage, exception);
                        break;
                    case LoggingLevel.Warning:
                        log.Warn(sMessage, exception);
                        break;
                    case LoggingLevel.Error:
                        log.Error(sMessage, exception);
                        break;
                    case LoggingLevel.Fatal:
                        log.Fatal(sMessage, exception);
                        break;
                }
            }
        }

        // Determines whether we should log or we should drop the entry.
        private static bool ShouldLog(ILog log, LoggingLevel loggingLevel)
        {
            //Not logging anything when app is shutting down
            if (mbAppShutdownInitiated)
                return false;

            switch (loggingLevel)
            {
                case LoggingLevel.Debug:
                    return log.IsDebugEnabled;

                case LoggingLevel.DetailedDebug:
                    return EnabledDetailedDebug;

                case LoggingLevel.Info:
                    return log.IsInfoEnabled;

                case LoggingLevel.Warning:
                    return log.IsWarnEnabled;

                case LoggingLevel.Error:
                    return log.IsErrorEnabled;

                case LoggingLevel.Fatal:
                    return log.IsFatalEnabled;

                default:
                    return false;
            }
        }

        #endregion
    }
}
