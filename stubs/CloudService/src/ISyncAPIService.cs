// Stands in for the cloud service's SyncAPI (SyncApp/SyncAPI.asmx): the server side of the
// client's SyncAPISoap contract (CloudSyncBase, namespace CloudSync.CloudSync_SyncAPI), listing only
// the operations the program calls. Same contract namespace, actions, XmlSerializer format and
// message types as the client's, so a message the client sends is a message read here.
namespace CloudService
{
    using CloudSync.CloudSync_SyncAPI;

    [System.ServiceModel.ServiceContractAttribute(Name="SyncAPISoap", Namespace="http://api.syncvault.example/")]
    public interface ISyncAPIService
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ChangeList", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ChangeListResult ChangeList(string Token, ChangeListParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncComplete", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncCompleteResult SyncComplete(string Token, SyncCompleteParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncFolderList", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncFolderListResult SyncFolderList(string Token, SyncFolderListParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncLocalItem", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncLocalItemResult SyncLocalItem(string Token, SyncLocalItemParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/RequestFullSync", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RequestFullSyncResult RequestFullSync(string Token, RequestFullSyncParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetDeviceID", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDeviceIDResult GetDeviceID(string Token, GetDeviceIDParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ReIndexDevice", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReIndexDeviceResult ReIndexDevice(string Token, ReIndexDeviceParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetAllItemsForSync", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAllSyncItemsResult GetAllItemsForSync(string Token, GetAllSyncItemParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UpdateAllItemsToSync", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddSyncFolderResult UpdateAllItemsToSync(string Token, AddSyncFolderParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ProcessHeaderChange", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProcessHeaderChangeResult ProcessHeaderChange(string Token, ProcessHeaderChangeParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncUploadPreInit", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncPreInitUploadResult SyncUploadPreInit(string Token, SyncPreInitUploadParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncUploadResume", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncPreInitUploadResult SyncUploadResume(string Token, SyncPreInitUploadParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncBackendUploadStatus", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncBackEndUploadResult SyncBackendUploadStatus(string Token, SyncBackEndUploadPreInit Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncDownloadPostProcess", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncPreInitDownloadResult SyncDownloadPostProcess(string Token, SyncPreInitDownloadParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UpdateCommunicationProtocol", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncProtocolResult UpdateCommunicationProtocol(string Token, SyncProtocolParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CheckConnection", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckConnectionResult CheckConnection(string Token, CheckConnectionParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncNotificationPreInit", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncNotificationPreInitResult SyncNotificationPreInit(string Token, string DeviceID);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendSyncUploadEmails", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncPreInitUploadResult SendSyncUploadEmails(string Token, SyncPreInitUploadParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetIPAddress", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetIPAddressResult GetIPAddress();

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetLatestAppVersion", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLatestAppVersionResult GetLatestAppVersion(string Token, GetLatestAppVersionParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SubmitSyncLog", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SubmitSyncLogResult SubmitSyncLog(string Token, SubmitSyncLogParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UpdateAppVersionInformation", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateAppVersionInformationResult UpdateAppVersionInformation(string Token, UpdateAppVersionInformationParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetELinkDefaults", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetELinkDefaultsResult GetELinkDefaults(string Token);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetUserAndSupportEmailID", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ElinkSentFromEmailResult")]
        ElinkSentFromEmailResult GetUserAndSupportEmailID(string Token);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CreateFSGeneralLink", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendElinkListResult CreateFSGeneralLink(string Token, FSLinkParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendFileShareLinks", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendElinkResult SendFileShareLinks(string Token, SendFSLinkParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetDropBoxDefaults", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDropBoxDefaultsResult GetDropBoxDefaults(string Token);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendFileReceiveLinks", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendElinkResult SendFileReceiveLinks(string Token, SendFRLinkParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AccountLogin", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        AccountLoginResponse AccountLogin(AccountLoginRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SSOLoginURL", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SSOLoginURL")]
        SSOLoginURLResult SSOLoginURL(string APIKey, string EmailAddress);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GoogleOAuthAccountLogin", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        LoginResult GoogleOAuthAccountLogin(string APIKey, string EmailAddress, string GoogleOAuthCode, int ApplicationType);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SAMLAccountLogin", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        LoginResult SAMLAccountLogin(string APIKey, string EmailAddress, string SAMLToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/LDAPAccountLogin", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        LoginResult LDAPAccountLogin(string APIKey, string EmailAddress, string UserName, string Password);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ValidateSSOUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        LoginResult ValidateSSOUser(string APIKey, SSOUserParameter Parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/Logout", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LogoutResult Logout(string Token);
    }
}
