using System;
using System.Drawing;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using SharpShell.Attributes;
using SharpShell.Interop;
using SharpShell.SharpIconOverlayHandler;

using System.Data.SQLite;
using System.Reflection;
using CloudSyncBase;
using SyncingOverlayIcon.Properties;

namespace SyncingOverlayIcon
{
    /// <summary>
    /// Explorer asks this handler about every file and folder; the GUID identifies the COM
    /// registration, so changing it orphans existing registrations.
    /// </summary>
    [ComVisible(true)]
    [Guid("27E4228F-8AEE-466B-8E30-068C93634D58")]
    [COMServerAssociation(AssociationType.AllFiles)]
    [COMServerAssociation(AssociationType.Directory)]
    class SyncingIcon : SharpIconOverlayHandler
    {
        //  Private Constants
        private const string msLogSource = "SyncingIcon";

        /// <summary>
        /// Returns true only when the app is running, unpaused, past full sync, the path is under
        /// the app root, and the item sits in a download or upload queue.
        /// </summary>
        protected override bool CanShowOverlay(string sPath, FILE_ATTRIBUTE attributes)
        {
            //  Safety check
            if (String.IsNullOrEmpty(sPath))
                return (false);

            // Kept as a local because the queue checks take it by ref and may replace it.
            SQLiteConnection pSqlConnection = null;

            try
            {
                //  Refresh database node path & connection setting in case we have moved to another user or other device. Retrieve sqlite connection string.
                GlobalContext.SetGlobalContextValues();

                //  If container app is not running we cannot retrieve its status changes from sqlite db, so return false (not Syncing).
                if (GlobalContext.SyncAppRunning == false)
                    return (false);

                // Only the exact value "N" counts as not paused, so null, empty or any other flag
                // suppresses the overlay.
                if (GlobalContext.SyncPaused != "N")
                {
                    // The flag limits the pause message to once per pause; clearing it in the else
                    // branch lets the next pause log again.
                    if (GlobalContext.SyncAppPausedMsgLogged == false)
                        CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Standard, msLogSource, CloudSyncBase.DefineString.m00113);    // Log first time only.

                    GlobalContext.SyncAppPausedMsgLogged = true;

                    return (false);
                }
                else
                    GlobalContext.SyncAppPausedMsgLogged = false;

                // Shared root path is overwritten on every call so it follows whatever
                // SetGlobalContextValues just loaded.
                UtilsBase.msApplicationRootPath = GlobalContext.AppRootPath;

                //  Skip if app root path is empty or incorrectly set to different from sPath.
                if ((String.IsNullOrEmpty(UtilsBase.msApplicationRootPath))
                    || (!sPath.StartsWith(UtilsBase.msApplicationRootPath, StringComparison.InvariantCultureIgnoreCase)))
                {
                    CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Standard, msLogSource, String.Format(CloudSyncBase.DefineString.m00114, sPath));
                    return (false);
                }

                //  Skip if we are still retrieving full sync from online.
                if (GlobalContext.FullSyncRequired == 1)
                {
                    CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Standard, msLogSource, CloudSyncBase.DefineString.m00115);
                    return (false);
                }

                pSqlConnection = GlobalContext.SqlConnection;

                //  Check if item is one of those being downloaded.
                if (DbHandlerBase.BaseInstance.IsItemInDownloadQueue(ref pSqlConnection, sPath, (attributes & FILE_ATTRIBUTE.FILE_ATTRIBUTE_DIRECTORY) == FILE_ATTRIBUTE.FILE_ATTRIBUTE_DIRECTORY))
                    return (true);

                CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Standard, msLogSource, String.Format(CloudSyncBase.DefineString.m00116, sPath));

                //  Check if item is one of those being uploaded.
                if (DbHandlerBase.BaseInstance.IsItemInUploadQueue(ref pSqlConnection, sPath, (attributes & FILE_ATTRIBUTE.FILE_ATTRIBUTE_DIRECTORY) == FILE_ATTRIBUTE.FILE_ATTRIBUTE_DIRECTORY))
                    return (true);

                CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Standard, msLogSource, String.Format(CloudSyncBase.DefineString.m00117, sPath));

                return (false);
            }
            catch (Exception pEx)
            {
                // Any failure, including database errors, yields no overlay rather than an
                // exception into Explorer.
                CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Detailed, System.Reflection.MethodInfo.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00102, DisplayName), pEx);
                return false;
            }
        }

        protected override Icon GetOverlayIcon()
        {
            return Resources.Syncing;
        }

        protected override int GetPriority()
        {
            // Zero is the highest priority Explorer accepts when several overlays compete for one
            // item.
            return 0;
        }
    }
}
