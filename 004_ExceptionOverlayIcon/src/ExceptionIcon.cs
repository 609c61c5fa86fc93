namespace ExceptionOverlayIcon
{
    using CloudSyncBase;
    using SharpShell.Attributes;
    using SharpShell.Interop;
    using SharpShell.SharpIconOverlayHandler;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System.Data.SQLite;
    
    /// <summary>
    /// Registered for all files and folders, so Explorer asks this handler about every item it
    /// shows and each check must stay cheap.
    /// </summary>
    [ComVisible(true)]
    [Guid("6F8AAD7E-F071-444A-A6FB-5928912AF7D4")]
    [COMServerAssociation(AssociationType.AllFiles)]
    [COMServerAssociation(AssociationType.AllFilesAndFolders)]
    internal class ExceptionIcon : SharpIconOverlayHandler
    {
        // Log source
        private const string msLogSource = "ExceptionIcon";

        /// <summary>
        /// check if the file in the sFile location has to have a overlay set
        /// </summary>
        /// <param name="sPath">the file to ask to show the overlay for</param>
        /// <returns>
        ///   <c>true</c> if the file should show the overlay
        ///   <c>false</c> if the shell should check other handlers if it should show one </returns>
        protected override bool CanShowOverlay(string sPath, FILE_ATTRIBUTE attributes)
        {
            // This null or empty check is needed for opening dialog - but bad for performance
            if (string.IsNullOrEmpty(sPath))
            {
                // Returning false lets the shell offer the item to other overlay handlers.
                return false;
            }

            // Declared outside the try so the shared connection can be handed to the queue lookup
            // inside it.
            SQLiteConnection DbConnection = null;
            try
            {
                // Check if sync app is running, if not stop further processing
                if (!GlobalContext.SyncAppRunning)
                {
                    // No log needed as its not start yet, so no log folder need to be present
                    return false;
                }

                // Check if sync app is paused, if yes stop further processing
                if (GlobalContext.SyncPaused != "N")
                {
                    // Explorer calls this for every visible item, so without this guard a paused
                    // app would write one log line per item.
                    if (!GlobalContext.SyncAppPausedMsgLogged)
                    {
                        Logger.Log(LoggingLevel.Debug, msLogSource, DefineString.m00113);
                    }
                    // The flag is set on every paused call so the pause message is logged once per
                    // pause, and cleared below once sync resumes so a later pause logs again.
                    GlobalContext.SyncAppPausedMsgLogged = true;
                    return false;
                }

                // Set that fact that the application pause msg is not logged
                GlobalContext.SyncAppPausedMsgLogged = false;

                // msApplicationRootPath is set every time here, its not a performance hit because it do not call registry, directly accesses string.
                UtilsBase.msApplicationRootPath = GlobalContext.AppRootPath;

                // Return if the file request overlay is not under the root directory path
                if (string.IsNullOrEmpty(UtilsBase.msApplicationRootPath) ||
                    !sPath.StartsWith(UtilsBase.msApplicationRootPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    Logger.Log(LoggingLevel.Debug, msLogSource, string.Format(DefineString.m00114, sPath));
                    return false;
                }

                // If full sync is required, exception status can't be verified, so better to not show the icon.
                if (GlobalContext.FullSyncRequired == Convert.ToInt32(true))
                {
                    Logger.Log(LoggingLevel.Debug, msLogSource, DefineString.m00115);
                    return false;
                }

                // The shared connection is passed by ref, so the callee may replace it and the
                // local variable then holds whatever it left.
                DbConnection = GlobalContext.SqlConnection;

                // If the item is found in cache return okay, item needs to have exception overlay
                if (DbHandlerBase.BaseInstance.IsItemInExceptionQueue(ref DbConnection, sPath, (attributes & FILE_ATTRIBUTE.FILE_ATTRIBUTE_DIRECTORY) == FILE_ATTRIBUTE.FILE_ATTRIBUTE_DIRECTORY))
                {
                    // The last argument is true whenever the directory flag is set, whatever
                    // other flags accompany it.
                    return true;
                }
                Logger.Log(LoggingLevel.Debug, msLogSource, string.Format(DefineString.m00118, sPath));
                return false;
            }
            catch (System.Exception ex)
            {
                // Any failure means no overlay rather than an exception escaping into the Explorer
                // process.
                Logger.Log(LoggingLevel.Error, System.Reflection.MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00102, DisplayName), ex);
                return false;
            }
        }

        /// <summary>
        /// Gets the icon to show on the overlay
        /// </summary>
        /// <returns>
        /// The <see cref="Icon" /> to show on the overlay
        /// </returns>
        protected override Icon GetOverlayIcon()
        {
            return ExceptionOverlayIcon.Properties.Resources.Exception;
        }

        // returns priority of icon handler
        protected override int GetPriority()
        {
            // Overlay icon shouldn't overwrite any status icon
            return 1;
        }
    }

}
