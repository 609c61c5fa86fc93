/*
 * Helpers for the context menu that use the stored credentials and the local SQLite database.
 * GetToken logs the user in with the saved password and hands back a token or error text.
 * GetItemServerPath turns a local path into its server path through a database lookup.
 * ValidateEMails checks a semicolon-separated address list. GetToken and GetItemServerPath log any
 * exception and return an empty string instead of throwing.
 */
using CloudSyncBase;
using System;
using System.Net.Mail;
using System.Reflection;
using System.Windows;
using static CloudSyncContextMenu.CloudAccess;
using SyncAPI = CloudSync.CloudSync_SyncAPI;

namespace CloudSyncContextMenu.Helpers
{
    /// <summary>
    /// Utility
    /// </summary>
    class Utils
    {
        /// <summary>
        /// Returns an empty string on any failure. vError is set only when no password is stored or
        /// the login result carries an error message. A thrown exception is only logged and leaves
        /// vError as it was.
        /// </summary>
        public static string GetToken(string sClientID, string sUserName, ref string vError)
        {
            string sToken = string.Empty;

            try
            {
                string strPassword = UtilsBase.GetPassword();

                if (string.IsNullOrEmpty(strPassword))
                {
                    vError = String.Format(Application.Current.FindResource("FSMsgSignIn").ToString(),
                                            DefineString.AppName);
                    
                    return sToken;
                }
                  
                SyncAPI.LoginResult Login = LoginUser(sUserName,
                                                      strPassword,
                                                      DbHandlerBase.EvalLong(sClientID),
                                                      true);

                // A login counts as successful only when ErrorMessage is null or empty.
                if (string.IsNullOrEmpty(Login.ErrorMessage))
                    sToken = Login.Token;
                else
                {
                    Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, Login.ErrorMessage);
                    vError = Login.ErrorMessage;
                }
            }
            catch (Exception e)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, e);
            }

            return sToken;
        }
        public static string GetItemServerPath(string sLocalFullPath, string sItemType, System.Data.SQLite.SQLiteConnection objConnection)
        {
            string sItemServerPath = string.Empty;

            try
            {
                long vLocalItemID = 0;
                string sLocalFolderPath = sLocalFullPath;
                string sLocalItemName = string.Empty;

                // For a "file", the lookup uses the parent folder and the file name is appended
                // afterwards. Any other type treats the whole path as the folder, so nothing is
                // appended.
                if (sItemType == "file")
                {
                    sLocalFolderPath = UtilsBase.GetFolderPath(sLocalFullPath);
                    sLocalItemName = UtilsBase.GetItemName(sLocalFullPath);
                }

                vLocalItemID = DbHandlerBase.BaseInstance.GetLocalItemIdForFolderBase(ref objConnection, sLocalFolderPath);

                // An ID of zero or less means the folder was not found, and the empty result is
                // returned.
                if (vLocalItemID > 0)
                {
                    sItemServerPath = DbHandlerBase.BaseInstance.GetServerFolderItemPathByLocalItemIDBase(ref objConnection, vLocalItemID) + sLocalItemName;
                }
            }
            catch(Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
            }

            return sItemServerPath;
        }
        public static bool ValidateEMails(string Emails)
        {
            bool IsValidMail = true;

            try
            {
                foreach (string strMail in Emails.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    if (strMail.Trim().Length > 0)
                        new MailAddress(strMail.TrimStart().TrimEnd());
            }
            catch (FormatException)
            {
                IsValidMail = false;
            }

            return IsValidMail;
        }
    }
}
