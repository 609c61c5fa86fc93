namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.syncvault.example/", ConfigurationName="SyncAPI.SyncAPISoap")]
    public interface SyncAPISoap
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ChangeList", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ChangeListResult ChangeList(string Token, ChangeListParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ChangeList", ReplyAction="*")]
        System.Threading.Tasks.Task<ChangeListResult> ChangeListAsync(string Token, ChangeListParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncComplete", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncCompleteResult SyncComplete(string Token, SyncCompleteParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncComplete", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncCompleteResult> SyncCompleteAsync(string Token, SyncCompleteParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncFolderList", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncFolderListResult SyncFolderList(string Token, SyncFolderListParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncFolderList", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncFolderListResult> SyncFolderListAsync(string Token, SyncFolderListParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncLocalItem", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncLocalItemResult SyncLocalItem(string Token, SyncLocalItemParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncLocalItem", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncLocalItemResult> SyncLocalItemAsync(string Token, SyncLocalItemParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/RequestFullSync", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RequestFullSyncResult RequestFullSync(string Token, RequestFullSyncParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/RequestFullSync", ReplyAction="*")]
        System.Threading.Tasks.Task<RequestFullSyncResult> RequestFullSyncAsync(string Token, RequestFullSyncParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetDeviceID", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDeviceIDResult GetDeviceID(string Token, GetDeviceIDParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetDeviceID", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDeviceIDResult> GetDeviceIDAsync(string Token, GetDeviceIDParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ReIndexDevice", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReIndexDeviceResult ReIndexDevice(string Token, ReIndexDeviceParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ReIndexDevice", ReplyAction="*")]
        System.Threading.Tasks.Task<ReIndexDeviceResult> ReIndexDeviceAsync(string Token, ReIndexDeviceParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetAllItemsForSync", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAllSyncItemsResult GetAllItemsForSync(string Token, GetAllSyncItemParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetAllItemsForSync", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAllSyncItemsResult> GetAllItemsForSyncAsync(string Token, GetAllSyncItemParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UpdateAllItemsToSync", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddSyncFolderResult UpdateAllItemsToSync(string Token, AddSyncFolderParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UpdateAllItemsToSync", ReplyAction="*")]
        System.Threading.Tasks.Task<AddSyncFolderResult> UpdateAllItemsToSyncAsync(string Token, AddSyncFolderParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ProcessHeaderChange", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProcessHeaderChangeResult ProcessHeaderChange(string Token, ProcessHeaderChangeParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ProcessHeaderChange", ReplyAction="*")]
        System.Threading.Tasks.Task<ProcessHeaderChangeResult> ProcessHeaderChangeAsync(string Token, ProcessHeaderChangeParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncUploadPreInit", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncPreInitUploadResult SyncUploadPreInit(string Token, SyncPreInitUploadParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncUploadPreInit", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncPreInitUploadResult> SyncUploadPreInitAsync(string Token, SyncPreInitUploadParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncUploadResume", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncPreInitUploadResult SyncUploadResume(string Token, SyncPreInitUploadParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncUploadResume", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncPreInitUploadResult> SyncUploadResumeAsync(string Token, SyncPreInitUploadParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncBackendUploadStatus", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncBackEndUploadResult SyncBackendUploadStatus(string Token, SyncBackEndUploadPreInit Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncBackendUploadStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncBackEndUploadResult> SyncBackendUploadStatusAsync(string Token, SyncBackEndUploadPreInit Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncDownloadPostProcess", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncPreInitDownloadResult SyncDownloadPostProcess(string Token, SyncPreInitDownloadParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncDownloadPostProcess", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncPreInitDownloadResult> SyncDownloadPostProcessAsync(string Token, SyncPreInitDownloadParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UpdateCommunicationProtocol", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncProtocolResult UpdateCommunicationProtocol(string Token, SyncProtocolParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UpdateCommunicationProtocol", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncProtocolResult> UpdateCommunicationProtocolAsync(string Token, SyncProtocolParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CheckConnection", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckConnectionResult CheckConnection(string Token, CheckConnectionParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CheckConnection", ReplyAction="*")]
        System.Threading.Tasks.Task<CheckConnectionResult> CheckConnectionAsync(string Token, CheckConnectionParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncNotificationPreInit", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncNotificationPreInitResult SyncNotificationPreInit(string Token, string DeviceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SyncNotificationPreInit", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncNotificationPreInitResult> SyncNotificationPreInitAsync(string Token, string DeviceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendSyncUploadEmails", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SyncPreInitUploadResult SendSyncUploadEmails(string Token, SyncPreInitUploadParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendSyncUploadEmails", ReplyAction="*")]
        System.Threading.Tasks.Task<SyncPreInitUploadResult> SendSyncUploadEmailsAsync(string Token, SyncPreInitUploadParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetUserAndSupportEmailID", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ElinkSentFromEmailResult")]
        ElinkSentFromEmailResult GetUserAndSupportEmailID(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetUserAndSupportEmailID", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ElinkSentFromEmailResult")]
        System.Threading.Tasks.Task<ElinkSentFromEmailResult> GetUserAndSupportEmailIDAsync(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetIPAddress", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetIPAddressResult GetIPAddress();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetIPAddress", ReplyAction="*")]
        System.Threading.Tasks.Task<GetIPAddressResult> GetIPAddressAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetLatestAppVersion", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLatestAppVersionResult GetLatestAppVersion(string Token, GetLatestAppVersionParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetLatestAppVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<GetLatestAppVersionResult> GetLatestAppVersionAsync(string Token, GetLatestAppVersionParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SubmitSyncLog", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SubmitSyncLogResult SubmitSyncLog(string Token, SubmitSyncLogParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SubmitSyncLog", ReplyAction="*")]
        System.Threading.Tasks.Task<SubmitSyncLogResult> SubmitSyncLogAsync(string Token, SubmitSyncLogParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UpdateAppVersionInformation", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateAppVersionInformationResult UpdateAppVersionInformation(string Token, UpdateAppVersionInformationParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UpdateAppVersionInformation", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateAppVersionInformationResult> UpdateAppVersionInformationAsync(string Token, UpdateAppVersionInformationParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CreateFSGeneralLink", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendElinkListResult CreateFSGeneralLink(string Token, FSLinkParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CreateFSGeneralLink", ReplyAction="*")]
        System.Threading.Tasks.Task<SendElinkListResult> CreateFSGeneralLinkAsync(string Token, FSLinkParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendFileShareLinks", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendElinkResult SendFileShareLinks(string Token, SendFSLinkParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendFileShareLinks", ReplyAction="*")]
        System.Threading.Tasks.Task<SendElinkResult> SendFileShareLinksAsync(string Token, SendFSLinkParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendFileReceiveLinks", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendElinkResult SendFileReceiveLinks(string Token, SendFRLinkParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendFileReceiveLinks", ReplyAction="*")]
        System.Threading.Tasks.Task<SendElinkResult> SendFileReceiveLinksAsync(string Token, SendFRLinkParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AccountLogin", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        AccountLoginResponse AccountLogin(AccountLoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AccountLogin", ReplyAction="*")]
        System.Threading.Tasks.Task<AccountLoginResponse> AccountLoginAsync(AccountLoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SSOLoginURL", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SSOLoginURL")]
        SSOLoginURLResult SSOLoginURL(string APIKey, string EmailAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SSOLoginURL", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SSOLoginURL")]
        System.Threading.Tasks.Task<SSOLoginURLResult> SSOLoginURLAsync(string APIKey, string EmailAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SSOLoginWebURL", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SSOLoginURL")]
        SSOLoginURLResult SSOLoginWebURL(string APIKey, string EmailAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SSOLoginWebURL", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SSOLoginURL")]
        System.Threading.Tasks.Task<SSOLoginURLResult> SSOLoginWebURLAsync(string APIKey, string EmailAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GoogleOAuthAccountLogin", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        LoginResult GoogleOAuthAccountLogin(string APIKey, string EmailAddress, string GoogleOAuthCode, int ApplicationType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GoogleOAuthAccountLogin", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        System.Threading.Tasks.Task<LoginResult> GoogleOAuthAccountLoginAsync(string APIKey, string EmailAddress, string GoogleOAuthCode, int ApplicationType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SAMLAccountLogin", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        LoginResult SAMLAccountLogin(string APIKey, string EmailAddress, string SAMLToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SAMLAccountLogin", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        System.Threading.Tasks.Task<LoginResult> SAMLAccountLoginAsync(string APIKey, string EmailAddress, string SAMLToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/LDAPAccountLogin", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        LoginResult LDAPAccountLogin(string APIKey, string EmailAddress, string UserName, string Password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/LDAPAccountLogin", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        System.Threading.Tasks.Task<LoginResult> LDAPAccountLoginAsync(string APIKey, string EmailAddress, string UserName, string Password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ValidateSSOUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        LoginResult ValidateSSOUser(string APIKey, SSOUserParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ValidateSSOUser", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="LoginResult")]
        System.Threading.Tasks.Task<LoginResult> ValidateSSOUserAsync(string APIKey, SSOUserParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/Login", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LoginResponse Login(LoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/Login", ReplyAction="*")]
        System.Threading.Tasks.Task<LoginResponse> LoginAsync(LoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/Logout", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LogoutResult Logout(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/Logout", ReplyAction="*")]
        System.Threading.Tasks.Task<LogoutResult> LogoutAsync(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetCompanyDetails", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetCompanyDetailsResult GetCompanyDetails(string APIKey, GetCompanyDetailsParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetCompanyDetails", ReplyAction="*")]
        System.Threading.Tasks.Task<GetCompanyDetailsResult> GetCompanyDetailsAsync(string APIKey, GetCompanyDetailsParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetClientID", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientIDResult GetClientID(string APIKey, GetClientIDParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetClientID", ReplyAction="*")]
        System.Threading.Tasks.Task<GetClientIDResult> GetClientIDAsync(string APIKey, GetClientIDParameter Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ListUserVolumes", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListUserVolumesResult ListUserVolumes(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ListUserVolumes", ReplyAction="*")]
        System.Threading.Tasks.Task<ListUserVolumesResult> ListUserVolumesAsync(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ListItems", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListItemsResult ListItems(string Token, string Path, int PageSize, int PageNum);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ListItems", ReplyAction="*")]
        System.Threading.Tasks.Task<ListItemsResult> ListItemsAsync(string Token, string Path, int PageSize, int PageNum);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/RenameItem", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RenameItemResult RenameItem(string Token, string Path, string Type, string NewName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/RenameItem", ReplyAction="*")]
        System.Threading.Tasks.Task<RenameItemResult> RenameItemAsync(string Token, string Path, string Type, string NewName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/DownloadFile", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DownloadFileResult DownloadFile(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/DownloadFile", ReplyAction="*")]
        System.Threading.Tasks.Task<DownloadFileResult> DownloadFileAsync(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ViewFile", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="DownloadFileResult")]
        DownloadFileResult ViewFile(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ViewFile", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="DownloadFileResult")]
        System.Threading.Tasks.Task<DownloadFileResult> ViewFileAsync(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/DeleteItems", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteItemsResponse DeleteItems(DeleteItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/DeleteItems", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteItemsResponse> DeleteItemsAsync(DeleteItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CreateFolder", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateFolderResult CreateFolder(string Token, string Path, string NewFolderName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CreateFolder", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateFolderResult> CreateFolderAsync(string Token, string Path, string NewFolderName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CutItems", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CutItemsResponse CutItems(CutItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CutItems", ReplyAction="*")]
        System.Threading.Tasks.Task<CutItemsResponse> CutItemsAsync(CutItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CopyItems", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CopyItemsResponse CopyItems(CopyItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/CopyItems", ReplyAction="*")]
        System.Threading.Tasks.Task<CopyItemsResponse> CopyItemsAsync(CopyItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/Paste", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PasteResult Paste(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/Paste", ReplyAction="*")]
        System.Threading.Tasks.Task<PasteResult> PasteAsync(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UploadFile", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UploadFileResponse UploadFile(UploadFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UploadFile", ReplyAction="*")]
        System.Threading.Tasks.Task<UploadFileResponse> UploadFileAsync(UploadFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AppendChunkWithFolderAccessKey", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ChunkUploadResult")]
        AppendChunkWithFolderAccessKeyResponse AppendChunkWithFolderAccessKey(AppendChunkWithFolderAccessKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AppendChunkWithFolderAccessKey", ReplyAction="*")]
        System.Threading.Tasks.Task<AppendChunkWithFolderAccessKeyResponse> AppendChunkWithFolderAccessKeyAsync(AppendChunkWithFolderAccessKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ChunkUpload", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ChunkUploadResponse ChunkUpload(ChunkUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ChunkUpload", ReplyAction="*")]
        System.Threading.Tasks.Task<ChunkUploadResponse> ChunkUploadAsync(ChunkUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AppendChunk", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AppendChunkResponse AppendChunk(AppendChunkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AppendChunk", ReplyAction="*")]
        System.Threading.Tasks.Task<AppendChunkResponse> AppendChunkAsync(AppendChunkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemsPropertiesResult")]
        ItemPropertiesResult ItemProperties(string Token, string Type, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemProperties", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemsPropertiesResult")]
        System.Threading.Tasks.Task<ItemPropertiesResult> ItemPropertiesAsync(string Token, string Type, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemAdvancedProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemsPropertiesResult")]
        ItemAdvPropertiesResult ItemAdvancedProperties(string Token, string Type, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemAdvancedProperties", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemsPropertiesResult")]
        System.Threading.Tasks.Task<ItemAdvPropertiesResult> ItemAdvancedPropertiesAsync(string Token, string Type, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemThumbnail", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ItemImageResult ItemThumbnail(string Token, string Type, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemThumbnail", ReplyAction="*")]
        System.Threading.Tasks.Task<ItemImageResult> ItemThumbnailAsync(string Token, string Type, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemImage", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ItemImageResult ItemImage(string Token, string Type, string Path, long PageNumber, int DesiredImageHeight, int DesiredImageWidth, int ZoomPercent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemImage", ReplyAction="*")]
        System.Threading.Tasks.Task<ItemImageResult> ItemImageAsync(string Token, string Type, string Path, long PageNumber, int DesiredImageHeight, int DesiredImageWidth, int ZoomPercent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/IndexedItemProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IndexedItemPropertiesResult IndexedItemProperties(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/IndexedItemProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<IndexedItemPropertiesResult> IndexedItemPropertiesAsync(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/RequestDocIndexing", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="DocIndexingResult")]
        RequestDocIndexingResponse RequestDocIndexing(RequestDocIndexingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/RequestDocIndexing", ReplyAction="*")]
        System.Threading.Tasks.Task<RequestDocIndexingResponse> RequestDocIndexingAsync(RequestDocIndexingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendItemsELink", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SendElinkResult")]
        SendItemsELinkResponse SendItemsELink(SendItemsELinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendItemsELink", ReplyAction="*")]
        System.Threading.Tasks.Task<SendItemsELinkResponse> SendItemsELinkAsync(SendItemsELinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ClientGetAddInVersion", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ClientGetAddInVersionResult ClientGetAddInVersion(string Token, string AddinType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ClientGetAddInVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<ClientGetAddInVersionResult> ClientGetAddInVersionAsync(string Token, string AddinType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ClientGetUploadPath", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ClientGetUploadPathResult ClientGetUploadPath(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ClientGetUploadPath", ReplyAction="*")]
        System.Threading.Tasks.Task<ClientGetUploadPathResult> ClientGetUploadPathAsync(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetELinkDefaults", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetELinkDefaultsResult GetELinkDefaults(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetELinkDefaults", ReplyAction="*")]
        System.Threading.Tasks.Task<GetELinkDefaultsResult> GetELinkDefaultsAsync(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendDropboxLink", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SendDropboxLink")]
        SendElinkResult SendDropboxLink(string Token, string DropFolderPath, string RecipientsEmailAddresses, int ShareDays, string RecordFileHistoryLog, string NotifyDownloadByEmail, string SendReadReceipt, string LinkInFileAttachment, string OverWriteFiles, string SubFolderNamePrompt, string UserEmailAsSender, string EmailSubject, string EmailBody, string ElinkPassWord);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendDropboxLink", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SendDropboxLink")]
        System.Threading.Tasks.Task<SendElinkResult> SendDropboxLinkAsync(string Token, string DropFolderPath, string RecipientsEmailAddresses, int ShareDays, string RecordFileHistoryLog, string NotifyDownloadByEmail, string SendReadReceipt, string LinkInFileAttachment, string OverWriteFiles, string SubFolderNamePrompt, string UserEmailAsSender, string EmailSubject, string EmailBody, string ElinkPassWord);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetDropBoxDefaults", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDropBoxDefaultsResult GetDropBoxDefaults(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetDropBoxDefaults", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDropBoxDefaultsResult> GetDropBoxDefaultsAsync(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetClientAppInfo", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientAppInfoResult GetClientAppInfo(string AppName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetClientAppInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<GetClientAppInfoResult> GetClientAppInfoAsync(string AppName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AppendChunkGZip", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AppendChunkResult")]
        AppendChunkGZipResponse AppendChunkGZip(AppendChunkGZipRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AppendChunkGZip", ReplyAction="*")]
        System.Threading.Tasks.Task<AppendChunkGZipResponse> AppendChunkGZipAsync(AppendChunkGZipRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UserAdd", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UserAddResult UserAdd(long OrgID, string CompanyCode, string CompanyAdminUserID, string CompanyPassword, string LoginUserName, string Password, string FirstName, string LastName, string DivisionCode, long StorageSizeInMB, string EmailAddress, string WorkPhone, string CellPhone, string HomePhone, string UserAddress, string City, string State, string Zip, string Country, string Notes, string DisablePersonalStorage, string ShowGroupSharesAsTopFolder, string DisableFileViews, string AllowNonExpiringLinks, int PurgeUserFileDays, string DisableProfileUpdate, string AddaSharedFolder, string SharedFolderOwnerUserName, string SharedFolderName, string CreateSharedFolderIfNotExists, string SharedFolderAccessLevel, string EnableWebDavAccess, string EnableFTPAccess);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UserAdd", ReplyAction="*")]
        System.Threading.Tasks.Task<UserAddResult> UserAddAsync(long OrgID, string CompanyCode, string CompanyAdminUserID, string CompanyPassword, string LoginUserName, string Password, string FirstName, string LastName, string DivisionCode, long StorageSizeInMB, string EmailAddress, string WorkPhone, string CellPhone, string HomePhone, string UserAddress, string City, string State, string Zip, string Country, string Notes, string DisablePersonalStorage, string ShowGroupSharesAsTopFolder, string DisableFileViews, string AllowNonExpiringLinks, int PurgeUserFileDays, string DisableProfileUpdate, string AddaSharedFolder, string SharedFolderOwnerUserName, string SharedFolderName, string CreateSharedFolderIfNotExists, string SharedFolderAccessLevel, string EnableWebDavAccess, string EnableFTPAccess);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GroupShareAdd", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GroupShareAddResult GroupShareAdd(string Token, string UserAccountWithWhomToShareFolder, string SharedFolderName, string SharedFolderAccessLevel, string Notes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GroupShareAdd", ReplyAction="*")]
        System.Threading.Tasks.Task<GroupShareAddResult> GroupShareAddAsync(string Token, string UserAccountWithWhomToShareFolder, string SharedFolderName, string SharedFolderAccessLevel, string Notes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendItemsELinkWithDefaults", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SendElinkResult")]
        SendItemsELinkWithDefaultsResponse SendItemsELinkWithDefaults(SendItemsELinkWithDefaultsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/SendItemsELinkWithDefaults", ReplyAction="*")]
        System.Threading.Tasks.Task<SendItemsELinkWithDefaultsResponse> SendItemsELinkWithDefaultsAsync(SendItemsELinkWithDefaultsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemsPropertiesResult")]
        FilePropertiesResult FileProperties(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileProperties", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemsPropertiesResult")]
        System.Threading.Tasks.Task<FilePropertiesResult> FilePropertiesAsync(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertImage", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ConvertImageResult ConvertImage(string Token, string Type, string ImageSourcePath, string ImageDestinationPath, int NewImageWidth, int NewImageHeight, int ZoomPercent, int RotateDegree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertImage", ReplyAction="*")]
        System.Threading.Tasks.Task<ConvertImageResult> ConvertImageAsync(string Token, string Type, string ImageSourcePath, string ImageDestinationPath, int NewImageWidth, int NewImageHeight, int ZoomPercent, int RotateDegree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertImageStatus", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ConvertImageStatusResult ConvertImageStatus(string Token, int ProcessID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertImageStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<ConvertImageStatusResult> ConvertImageStatusAsync(string Token, int ProcessID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FaxSend", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FaxSendResult FaxSend(string Token, string FaxFilePaths, string RecipientFaxNumbers, string RecipientNames, string RecipientCompanyName, string RecipientEmailAddresses, string RecipientAlternateFaxNumber, string RecipientVoiceNumber, string RecipientCoverSheet, string SendersName, string SendersVoiceNumber, string SendersFaxNumber, string SendersEmailAddress, string SendersCompanyName, string FaxSensitivityCode, string FaxReferenceNumber, string SaveSentFaxes, string SaveCoverPageAsDefault, string SaveRecipientAsDefault, string SaveSenderAsDefault, string UseACoverPage, string CoverPageSubject);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FaxSend", ReplyAction="*")]
        System.Threading.Tasks.Task<FaxSendResult> FaxSendAsync(string Token, string FaxFilePaths, string RecipientFaxNumbers, string RecipientNames, string RecipientCompanyName, string RecipientEmailAddresses, string RecipientAlternateFaxNumber, string RecipientVoiceNumber, string RecipientCoverSheet, string SendersName, string SendersVoiceNumber, string SendersFaxNumber, string SendersEmailAddress, string SendersCompanyName, string FaxSensitivityCode, string FaxReferenceNumber, string SaveSentFaxes, string SaveCoverPageAsDefault, string SaveRecipientAsDefault, string SaveSenderAsDefault, string UseACoverPage, string CoverPageSubject);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FaxGetDefaults", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="FaxDefaultsResult")]
        FaxDefaultsResult FaxGetDefaults(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FaxGetDefaults", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="FaxDefaultsResult")]
        System.Threading.Tasks.Task<FaxDefaultsResult> FaxGetDefaultsAsync(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetUserParam", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="UserParamResult")]
        UserParamResult GetUserParam(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetUserParam", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="UserParamResult")]
        System.Threading.Tasks.Task<UserParamResult> GetUserParamAsync(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AccountCreateFree", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AccountCreateFreeResult AccountCreateFree(string API_KEY, string EmailAddress, string UserName, string Password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AccountCreateFree", ReplyAction="*")]
        System.Threading.Tasks.Task<AccountCreateFreeResult> AccountCreateFreeAsync(string API_KEY, string EmailAddress, string UserName, string Password);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetMediaStream", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetMediaStreamResponse GetMediaStream(GetMediaStreamRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetMediaStream", ReplyAction="*")]
        System.Threading.Tasks.Task<GetMediaStreamResponse> GetMediaStreamAsync(GetMediaStreamRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AppendComment", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AppendCommentResult AppendComment(string Token, string Path, string AppendersName, string NewComment);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/AppendComment", ReplyAction="*")]
        System.Threading.Tasks.Task<AppendCommentResult> AppendCommentAsync(string Token, string Path, string AppendersName, string NewComment);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemDescriptionAdd", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ItemDescriptionAddResult ItemDescriptionAdd(string Token, string Path, string Description);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemDescriptionAdd", ReplyAction="*")]
        System.Threading.Tasks.Task<ItemDescriptionAddResult> ItemDescriptionAddAsync(string Token, string Path, string Description);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertDocToPDF", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ConvertDocToPDFResult ConvertDocToPDF(string Token, string SourceFilePath, string DestinationFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertDocToPDF", ReplyAction="*")]
        System.Threading.Tasks.Task<ConvertDocToPDFResult> ConvertDocToPDFAsync(string Token, string SourceFilePath, string DestinationFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertDocToPDFStatus", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ConvertDocToPDFStatusResult ConvertDocToPDFStatus(string Token, int RequestId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertDocToPDFStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<ConvertDocToPDFStatusResult> ConvertDocToPDFStatusAsync(string Token, int RequestId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertImageToPDF", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ConvertImageToPDFResponse ConvertImageToPDF(ConvertImageToPDFRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ConvertImageToPDF", ReplyAction="*")]
        System.Threading.Tasks.Task<ConvertImageToPDFResponse> ConvertImageToPDFAsync(ConvertImageToPDFRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemDescription", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ItemDescriptionResult ItemDescription(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemDescription", ReplyAction="*")]
        System.Threading.Tasks.Task<ItemDescriptionResult> ItemDescriptionAsync(string Token, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemCommentAdd", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ItemCommentAddResult ItemCommentAdd(string Token, string Path, string Comment, string FullName, int ParentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemCommentAdd", ReplyAction="*")]
        System.Threading.Tasks.Task<ItemCommentAddResult> ItemCommentAddAsync(string Token, string Path, string Comment, string FullName, int ParentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemCommentUpdate", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ItemCommentUpdateResult ItemCommentUpdate(string Token, string ItemComment, int CommentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemCommentUpdate", ReplyAction="*")]
        System.Threading.Tasks.Task<ItemCommentUpdateResult> ItemCommentUpdateAsync(string Token, string ItemComment, int CommentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemCommentRemove", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ItemCommentRemoveResult ItemCommentRemove(string Token, int CommentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemCommentRemove", ReplyAction="*")]
        System.Threading.Tasks.Task<ItemCommentRemoveResult> ItemCommentRemoveAsync(string Token, int CommentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemCommentsList", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ItemCommentsListResult ItemCommentsList(string Token, string ItemPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/ItemCommentsList", ReplyAction="*")]
        System.Threading.Tasks.Task<ItemCommentsListResult> ItemCommentsListAsync(string Token, string ItemPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GroupShareGetFoldersFullControl", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GroupShareGetFoldersFullControlResult GroupShareGetFoldersFullControl(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GroupShareGetFoldersFullControl", ReplyAction="*")]
        System.Threading.Tasks.Task<GroupShareGetFoldersFullControlResult> GroupShareGetFoldersFullControlAsync(string Token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetImageStream", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="GetImageResult")]
        GetImageStreamResponse GetImageStream(GetImageStreamRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetImageStream", ReplyAction="*")]
        System.Threading.Tasks.Task<GetImageStreamResponse> GetImageStreamAsync(GetImageStreamRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetTIFFPageCount", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetTIFFPageCountResult GetTIFFPageCount(string Token, string ImagePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetTIFFPageCount", ReplyAction="*")]
        System.Threading.Tasks.Task<GetTIFFPageCountResult> GetTIFFPageCountAsync(string Token, string ImagePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetAPIURL", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAPIURLResult GetAPIURL(string APIKey, int ClientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetAPIURL", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAPIURLResult> GetAPIURLAsync(string APIKey, int ClientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetStorageLocation", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetStorageLocationResult GetStorageLocation(string APIKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetStorageLocation", ReplyAction="*")]
        System.Threading.Tasks.Task<GetStorageLocationResult> GetStorageLocationAsync(string APIKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetFolderAccessKey", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetFolderAccessKeyResult GetFolderAccessKey(string Token, string UserName, string Password, string FolderPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/GetFolderAccessKey", ReplyAction="*")]
        System.Threading.Tasks.Task<GetFolderAccessKeyResult> GetFolderAccessKeyAsync(string Token, string UserName, string Password, string FolderPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UploadFileWithFolderAccessKey", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="UploadFileResult")]
        UploadFileWithFolderAccessKeyResponse UploadFileWithFolderAccessKey(UploadFileWithFolderAccessKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/UploadFileWithFolderAccessKey", ReplyAction="*")]
        System.Threading.Tasks.Task<UploadFileWithFolderAccessKeyResponse> UploadFileWithFolderAccessKeyAsync(UploadFileWithFolderAccessKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareGetHeaderInfo", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="FileShareHeaderResult")]
        FileShareHeaderResult FileShareGetHeaderInfo(string FileShareKey, string ClientID, string Password, string AllowedIPList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareGetHeaderInfo", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="FileShareHeaderResult")]
        System.Threading.Tasks.Task<FileShareHeaderResult> FileShareGetHeaderInfoAsync(string FileShareKey, string ClientID, string Password, string AllowedIPList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareGetItems", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="FileShareItemResult")]
        FileShareItemResult FileShareGetItems(string FSToken, string FileID, string FolderPath, string IncludeComments);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareGetItems", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="FileShareItemResult")]
        System.Threading.Tasks.Task<FileShareItemResult> FileShareGetItemsAsync(string FSToken, string FileID, string FolderPath, string IncludeComments);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareDownloadFiles", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="FileShareItemResult")]
        DownloadFileResult FileShareDownloadFiles(string FSToken, string FileIDList, string PathList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareDownloadFiles", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="FileShareItemResult")]
        System.Threading.Tasks.Task<DownloadFileResult> FileShareDownloadFilesAsync(string FSToken, string FileIDList, string PathList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareAppendComment", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AppendCommentResult")]
        AppendCommentResult FileShareAppendComment(string FSToken, string FileID, string Path, string AppendersName, string NewComment);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareAppendComment", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AppendCommentResult")]
        System.Threading.Tasks.Task<AppendCommentResult> FileShareAppendCommentAsync(string FSToken, string FileID, string Path, string AppendersName, string NewComment);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareItemThumbnail", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemThumbnailResult")]
        FileShareItemImageResult FileShareItemThumbnail(string FSToken, string Type, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareItemThumbnail", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemThumbnailResult")]
        System.Threading.Tasks.Task<FileShareItemImageResult> FileShareItemThumbnailAsync(string FSToken, string Type, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareItemImage", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemImageResult")]
        FileShareItemImageResult FileShareItemImage(string FSToken, string Type, string Path, long PageNumber, int DesiredImageHeight, int DesiredImageWidth, int ZoomPercent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareItemImage", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ItemImageResult")]
        System.Threading.Tasks.Task<FileShareItemImageResult> FileShareItemImageAsync(string FSToken, string Type, string Path, long PageNumber, int DesiredImageHeight, int DesiredImageWidth, int ZoomPercent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareIndexedItemProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="IndexedItemPropertiesResult")]
        IndexedItemPropertiesResult FileShareIndexedItemProperties(string FSToken, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareIndexedItemProperties", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="IndexedItemPropertiesResult")]
        System.Threading.Tasks.Task<IndexedItemPropertiesResult> FileShareIndexedItemPropertiesAsync(string FSToken, string Path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareRequestDocIndexing", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncItemsResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SyncParameter))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="DocIndexingResult")]
        FileShareRequestDocIndexingResponse FileShareRequestDocIndexing(FileShareRequestDocIndexingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://api.syncvault.example/FileShareRequestDocIndexing", ReplyAction="*")]
        System.Threading.Tasks.Task<FileShareRequestDocIndexingResponse> FileShareRequestDocIndexingAsync(FileShareRequestDocIndexingRequest request);
    }
}
