using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace CloudSyncBase
{
    /// <summary>
    /// Helpers shared by the sync client, the context menu and the overlay icon handlers: paths
    /// relative to the sync root, the stored password, the culture and shell notifications.
    /// </summary>
    public static class UtilsBase
    {
        /// <summary>
        /// The sync root (preference SYNC_DIR_PATH), ending with a separator.
        /// </summary>
        public static string msApplicationRootPath = string.Empty;
        public static bool mbApplicationArchitectureMismatch = false;

        /// <summary>
        /// Status of an item in the upload and download event queues; 1 marks an item in process.
        /// </summary>
        public enum FileActionStatus { UnProcessed = 0 }

        private static readonly char[] mcSeparators = { '\\', '/' };

        /// <summary>
        /// The path as the database keeps it: relative to the sync root, joined with '\', with no
        /// leading separator.
        /// </summary>
        public static string GetLocalItemPath(string sFullPath)
        {
            if (!string.IsNullOrEmpty(msApplicationRootPath) && sFullPath.StartsWith(msApplicationRootPath, StringComparison.OrdinalIgnoreCase))
                return sFullPath.Substring(msApplicationRootPath.Length).Replace('/', '\\').TrimStart('\\');
            return sFullPath;
        }

        /// <summary>
        /// The parent folder of an item, ending with a separator ("a\b\c" and "a\b\c\" give "a\b\").
        /// </summary>
        public static string GetParentFolderPath(this string sPath)
        {
            string sTrimmed = sPath.TrimEnd(mcSeparators);
            return sTrimmed.Substring(0, sTrimmed.LastIndexOfAny(mcSeparators) + 1);
        }

        /// <summary>
        /// The last part of a path, whether or not the path ends with a separator.
        /// </summary>
        public static string GetItemName(this string sPath)
        {
            string sTrimmed = sPath.TrimEnd(mcSeparators);
            return sTrimmed.Substring(sTrimmed.LastIndexOfAny(mcSeparators) + 1);
        }

        /// <summary>
        /// The folder holding a file, without a trailing separator.
        /// </summary>
        public static string GetFolderPath(string sFilePath)
        {
            return GetParentFolderPath(sFilePath).TrimEnd(mcSeparators);
        }

        public static FileInfo GetFileInfo(string sFullPath)
        {
            return new FileInfo(sFullPath);
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern void SHChangeNotify(int wEventId, uint uFlags, string dwItem1, IntPtr dwItem2);
        private const int SHCNE_UPDATEITEM = 0x00002000;
        private const uint SHCNF_PATHW = 0x0005;

        /// <summary>
        /// Tells Explorer that an item changed, so its overlay icon is asked for again.
        /// </summary>
        public static void Notify_RefreshPath(string sFullPath)
        {
            try
            {
                SHChangeNotify(SHCNE_UPDATEITEM, SHCNF_PATHW, sFullPath, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.DetailedDebug, MethodBase.GetCurrentMethod().Name, sFullPath, ex);
            }
        }

        public static void OpenFolder(string sFolderPath)
        {
            Process.Start("explorer.exe", "\"" + sFolderPath + "\"");
        }

        /// <summary>
        /// The culture stored in preference LANGUAGE, or DefineString.DefaultCulture when none is set.
        /// </summary>
        public static string GetApplicationCulture(ref SQLiteConnection objConnection)
        {
            string sCulture = DbHandlerBase.BaseInstance.GetPreferenceValueBase(ref objConnection, DbHandlerBase.PREF_LANGUAGE);
            return string.IsNullOrEmpty(sCulture) ? DefineString.DefaultCulture : sCulture;
        }

        /// <summary>
        /// The password stored after sign-in under the registry value DefineString.RegKeyPassword:
        /// protected for the current user and kept as Base64 text.
        /// </summary>
        public static string GetPassword()
        {
            string sStored = RegistryHelper.Instance.ReadRegistry(DefineString.RegKeyPassword, RegistryValueKind.Binary);
            if (string.IsNullOrEmpty(sStored))
                return string.Empty;
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(sStored), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, DefineString.m00042, ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Whether an error message says that the service could not be reached.
        /// </summary>
        public static bool IsInternetDownError(string sErrorMessage)
        {
            if (string.IsNullOrEmpty(sErrorMessage))
                return false;
            string[] arrDownMessages = { "The remote name could not be resolved", "Unable to connect to the remote server",
                "There was no endpoint listening", "No connection could be made", "timed out", "Connection refused" };
            foreach (string sDownMessage in arrDownMessages)
            {
                if (sErrorMessage.IndexOf(sDownMessage, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }
    }
}
