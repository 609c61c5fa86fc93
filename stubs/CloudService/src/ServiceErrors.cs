// Stands in for the cloud service's error answers: "code:text" strings in ErrorMessage, with the
// codes the client code checks for where it checks one (e1318: the token is not valid, which
// Utils.IsTokenExpired answers by signing in again; e1364, e1368 ...).
namespace CloudService
{
    internal static class ServiceErrors
    {
        public const string InvalidToken = "e1318:Your session has ended. Please sign in again.";
        public const string InvalidLogin = "e1301:Invalid client ID, user name or password.";
        public const string NoSSOAccount = "e1302:No single sign-on account was found for this e-mail address.";
        public const string ParentGone = "e1364:Parent folder of this file is no longer exists, it may have been deleted.";
        public const string FileGone = "e1368:File no longer exists, it may have been deleted.";
        public const string FolderGone = "e1369:Folder no longer exists, it may have been deleted.";
        public const string UnknownTransfer = "e1370:The transfer key is not known; start the transfer again.";
        public const string UnknownProcess = "e1372:No background process with this id.";
        public const string ItemExists = "e1373:An item with this name already exists in the folder.";
    }
}
