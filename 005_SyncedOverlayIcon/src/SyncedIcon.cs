/*
 * Explorer calls this shell icon-overlay handler for every file and directory, and it shows the
 * embedded "Synced" icon only for items inside the sync app's root folder that the local database
 * marks as synced from the server. CanShowOverlay runs a chain of early-exit checks against shared
 * GlobalContext state: the app is running, sync is not paused, a root path is set and no full sync
 * is pending. Only then does it look up the item's local id and ask the database whether the item
 * is synced. Any exception is logged and answered with no overlay.
 */
using System;
using System.Drawing;
using System.Reflection;
using CloudSyncBase;
using SharpShell.Attributes;
using SharpShell.SharpIconOverlayHandler;
using SharpShell.Interop;
using System.Runtime.InteropServices;

namespace SyncedOverlayIcon
{
    [COMServerAssociation(AssociationType.AllFiles)]
    [COMServerAssociation(AssociationType.Directory)]
    [ComVisible(true), Guid("6EA906BF-EDEE-46F9-B41B-32A4FA5B04A0")]
    class SyncedIcon : SharpIconOverlayHandler
    {
        // reference name for types that produce log entries 
        private const string msLogSource = "SyncedIcon";

        protected override bool CanShowOverlay(string path, FILE_ATTRIBUTE attributes)
        {
            // A null or empty path is rejected before any shared state or the database is touched.
            if (String.IsNullOrEmpty(path))
                return false;

            System.Data.SQLite.SQLiteConnection sqLiteConnection = null;

            try
            {
                if (!GlobalContext.SyncAppRunning)
                    return false;

                if (GlobalContext.SyncPaused != "N")
                {
                    if (!GlobalContext.SyncAppPausedMsgLogged)
                    {
                        Logger.Log(LoggingLevel.MINOR_MESSAGE, msLogSource, DefineString.m00113);
                    }

                    GlobalContext.SyncAppPausedMsgLogged = true;

                    return false;
                }

                GlobalContext.SyncAppPausedMsgLogged = false;

                // This is copied on every call, so UtilsBase's static field follows any change in
                // GlobalContext.
                UtilsBase.msApplicationRootPath = GlobalContext.AppRootPath;

                // abort the process if the path is not within the sync folder
                if (String.IsNullOrEmpty(UtilsBase.msApplicationRootPath) || !path.StartsWith(UtilsBase.msApplicationRootPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    Logger.Log(LoggingLevel.MINOR_MESSAGE, msLogSource, String.Format(DefineString.m00114, path));

                    return false;
                }

                if (GlobalContext.FullSyncRequired == 1)
                {
                    Logger.Log(LoggingLevel.MINOR_MESSAGE, msLogSource, DefineString.m00115);

                    return false;
                }

                // The connection is passed by ref below, so the database helpers can replace it.
                sqLiteConnection = GlobalContext.SqlConnection;
                long itemLocalId = -1;

                // This tests the directory flag alone, so an item whose attributes carry further
                // flags besides directory is still looked up as a folder.
                if ((attributes & FILE_ATTRIBUTE.FILE_ATTRIBUTE_DIRECTORY) != 0)
                {
                    itemLocalId = DbHandlerBase.BaseInstance.GetLocalItemIdForFolderBase(ref sqLiteConnection, path);
                }
                else
                {
                    itemLocalId = DbHandlerBase.BaseInstance.GetLocalItemIdForFileBase(ref sqLiteConnection, path);
                }

                // An id of zero or below, including the initial -1, means no record was found.
                if (itemLocalId > 0)
                {
                    bool result = DbHandlerBase.BaseInstance.IsSyncedServerToLocalItem(ref sqLiteConnection, itemLocalId, path, (attributes & FILE_ATTRIBUTE.FILE_ATTRIBUTE_DIRECTORY) != 0);

                    if (!result)
                        Logger.Log(LoggingLevel.MINOR_MESSAGE, msLogSource, String.Format(DefineString.m00128, path));

                    return result;
                }

                Logger.Log(LoggingLevel.MINOR_MESSAGE, msLogSource, String.Format(DefineString.m00119, path));

                return false;
            }
            catch (Exception ex)
            {
                // This entry is logged under the method name rather than msLogSource.
                Logger.Log(LoggingLevel.ERROR_MESSAGE, MethodBase.GetCurrentMethod().Name, String.Format(DefineString.m00102, DisplayName), ex);

                return false;
            }
        }

        protected override Icon GetOverlayIcon()
        {
            return SyncedOverlayIcon.Properties.Resources.Synced;
        }

        protected override int GetPriority()
        {
            // Explorer ranks overlay handlers by this value, and lower numbers take precedence.
            return 4;
        }
    }
}
