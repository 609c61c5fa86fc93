namespace CloudSync.CloudSync_SyncAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/WebAppAPI")]
    [System.SerializableAttribute()]
    public partial class ChangeListResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileKBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HasMoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastSyncCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastValidSyncCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CloudSync.CloudSync_SyncAPI.Metadata[] MetadataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NextSyncIDCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NextSyncIDCodeWithNullFilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CloudSync.CloudSync_SyncAPI.ResultInfo_Ex ResultInfoField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string FileKB {
            get {
                return this.FileKBField;
            }
            set {
                if ((object.ReferenceEquals(this.FileKBField, value) != true)) {
                    this.FileKBField = value;
                    this.RaisePropertyChanged("FileKB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string HasMore {
            get {
                return this.HasMoreField;
            }
            set {
                if ((object.ReferenceEquals(this.HasMoreField, value) != true)) {
                    this.HasMoreField = value;
                    this.RaisePropertyChanged("HasMore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string LastSyncCode {
            get {
                return this.LastSyncCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.LastSyncCodeField, value) != true)) {
                    this.LastSyncCodeField = value;
                    this.RaisePropertyChanged("LastSyncCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string LastValidSyncCode {
            get {
                return this.LastValidSyncCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.LastValidSyncCodeField, value) != true)) {
                    this.LastValidSyncCodeField = value;
                    this.RaisePropertyChanged("LastValidSyncCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CloudSync.CloudSync_SyncAPI.Metadata[] Metadata {
            get {
                return this.MetadataField;
            }
            set {
                if ((object.ReferenceEquals(this.MetadataField, value) != true)) {
                    this.MetadataField = value;
                    this.RaisePropertyChanged("Metadata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string NextSyncIDCode {
            get {
                return this.NextSyncIDCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.NextSyncIDCodeField, value) != true)) {
                    this.NextSyncIDCodeField = value;
                    this.RaisePropertyChanged("NextSyncIDCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string NextSyncIDCodeWithNullFiles {
            get {
                return this.NextSyncIDCodeWithNullFilesField;
            }
            set {
                if ((object.ReferenceEquals(this.NextSyncIDCodeWithNullFilesField, value) != true)) {
                    this.NextSyncIDCodeWithNullFilesField = value;
                    this.RaisePropertyChanged("NextSyncIDCodeWithNullFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CloudSync.CloudSync_SyncAPI.ResultInfo_Ex ResultInfo {
            get {
                return this.ResultInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultInfoField, value) != true)) {
                    this.ResultInfoField = value;
                    this.RaisePropertyChanged("ResultInfo");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/WebAppAPI")]
    [System.SerializableAttribute()]
    public partial class ResultInfo_Ex : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResultCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResultDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResultTitleField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ResultCode {
            get {
                return this.ResultCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultCodeField, value) != true)) {
                    this.ResultCodeField = value;
                    this.RaisePropertyChanged("ResultCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ResultDescription {
            get {
                return this.ResultDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultDescriptionField, value) != true)) {
                    this.ResultDescriptionField = value;
                    this.RaisePropertyChanged("ResultDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ResultTitle {
            get {
                return this.ResultTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultTitleField, value) != true)) {
                    this.ResultTitleField = value;
                    this.RaisePropertyChanged("ResultTitle");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/WebAppAPI")]
    [System.SerializableAttribute()]
    public partial class Metadata : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreationTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HasMoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IsDirectoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastAccessTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastSyncDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastWriteTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CloudSync.CloudSync_SyncAPI.Metadata[] MetadataListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameLowerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SizeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Count {
            get {
                return this.CountField;
            }
            set {
                if ((object.ReferenceEquals(this.CountField, value) != true)) {
                    this.CountField = value;
                    this.RaisePropertyChanged("Count");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string CreationTime {
            get {
                return this.CreationTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.CreationTimeField, value) != true)) {
                    this.CreationTimeField = value;
                    this.RaisePropertyChanged("CreationTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string HasMore {
            get {
                return this.HasMoreField;
            }
            set {
                if ((object.ReferenceEquals(this.HasMoreField, value) != true)) {
                    this.HasMoreField = value;
                    this.RaisePropertyChanged("HasMore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string IsDirectory {
            get {
                return this.IsDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this.IsDirectoryField, value) != true)) {
                    this.IsDirectoryField = value;
                    this.RaisePropertyChanged("IsDirectory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string LastAccessTime {
            get {
                return this.LastAccessTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.LastAccessTimeField, value) != true)) {
                    this.LastAccessTimeField = value;
                    this.RaisePropertyChanged("LastAccessTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string LastSyncDateTime {
            get {
                return this.LastSyncDateTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.LastSyncDateTimeField, value) != true)) {
                    this.LastSyncDateTimeField = value;
                    this.RaisePropertyChanged("LastSyncDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string LastWriteTime {
            get {
                return this.LastWriteTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.LastWriteTimeField, value) != true)) {
                    this.LastWriteTimeField = value;
                    this.RaisePropertyChanged("LastWriteTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CloudSync.CloudSync_SyncAPI.Metadata[] MetadataList {
            get {
                return this.MetadataListField;
            }
            set {
                if ((object.ReferenceEquals(this.MetadataListField, value) != true)) {
                    this.MetadataListField = value;
                    this.RaisePropertyChanged("MetadataList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string NameLower {
            get {
                return this.NameLowerField;
            }
            set {
                if ((object.ReferenceEquals(this.NameLowerField, value) != true)) {
                    this.NameLowerField = value;
                    this.RaisePropertyChanged("NameLower");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                if ((object.ReferenceEquals(this.PathField, value) != true)) {
                    this.PathField = value;
                    this.RaisePropertyChanged("Path");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Size {
            get {
                return this.SizeField;
            }
            set {
                if ((object.ReferenceEquals(this.SizeField, value) != true)) {
                    this.SizeField = value;
                    this.RaisePropertyChanged("Size");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SyncAPISoapClient : System.ServiceModel.ClientBase<SyncAPISoap>, SyncAPISoap {
        
        public SyncAPISoapClient() {
        }
        
        public SyncAPISoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SyncAPISoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SyncAPISoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SyncAPISoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ChangeListResult ChangeList(string Token, ChangeListParameter Parameters) {
            return base.Channel.ChangeList(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<ChangeListResult> ChangeListAsync(string Token, ChangeListParameter Parameters) {
            return base.Channel.ChangeListAsync(Token, Parameters);
        }
        
        public SyncCompleteResult SyncComplete(string Token, SyncCompleteParameter Parameters) {
            return base.Channel.SyncComplete(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SyncCompleteResult> SyncCompleteAsync(string Token, SyncCompleteParameter Parameters) {
            return base.Channel.SyncCompleteAsync(Token, Parameters);
        }
        
        public SyncFolderListResult SyncFolderList(string Token, SyncFolderListParameter Parameters) {
            return base.Channel.SyncFolderList(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SyncFolderListResult> SyncFolderListAsync(string Token, SyncFolderListParameter Parameters) {
            return base.Channel.SyncFolderListAsync(Token, Parameters);
        }
        
        public SyncLocalItemResult SyncLocalItem(string Token, SyncLocalItemParameter Parameters) {
            return base.Channel.SyncLocalItem(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SyncLocalItemResult> SyncLocalItemAsync(string Token, SyncLocalItemParameter Parameters) {
            return base.Channel.SyncLocalItemAsync(Token, Parameters);
        }
        
        public RequestFullSyncResult RequestFullSync(string Token, RequestFullSyncParameter Parameters) {
            return base.Channel.RequestFullSync(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<RequestFullSyncResult> RequestFullSyncAsync(string Token, RequestFullSyncParameter Parameters) {
            return base.Channel.RequestFullSyncAsync(Token, Parameters);
        }
        
        public GetDeviceIDResult GetDeviceID(string Token, GetDeviceIDParameter Parameters) {
            return base.Channel.GetDeviceID(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<GetDeviceIDResult> GetDeviceIDAsync(string Token, GetDeviceIDParameter Parameters) {
            return base.Channel.GetDeviceIDAsync(Token, Parameters);
        }
        
        public ReIndexDeviceResult ReIndexDevice(string Token, ReIndexDeviceParameter Parameters) {
            return base.Channel.ReIndexDevice(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<ReIndexDeviceResult> ReIndexDeviceAsync(string Token, ReIndexDeviceParameter Parameters) {
            return base.Channel.ReIndexDeviceAsync(Token, Parameters);
        }
        
        public GetAllSyncItemsResult GetAllItemsForSync(string Token, GetAllSyncItemParameter Parameters) {
            return base.Channel.GetAllItemsForSync(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<GetAllSyncItemsResult> GetAllItemsForSyncAsync(string Token, GetAllSyncItemParameter Parameters) {
            return base.Channel.GetAllItemsForSyncAsync(Token, Parameters);
        }
        
        public AddSyncFolderResult UpdateAllItemsToSync(string Token, AddSyncFolderParameter Parameters) {
            return base.Channel.UpdateAllItemsToSync(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<AddSyncFolderResult> UpdateAllItemsToSyncAsync(string Token, AddSyncFolderParameter Parameters) {
            return base.Channel.UpdateAllItemsToSyncAsync(Token, Parameters);
        }
        
        public ProcessHeaderChangeResult ProcessHeaderChange(string Token, ProcessHeaderChangeParameter Parameters) {
            return base.Channel.ProcessHeaderChange(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<ProcessHeaderChangeResult> ProcessHeaderChangeAsync(string Token, ProcessHeaderChangeParameter Parameters) {
            return base.Channel.ProcessHeaderChangeAsync(Token, Parameters);
        }
        
        public SyncPreInitUploadResult SyncUploadPreInit(string Token, SyncPreInitUploadParameter Parameters) {
            return base.Channel.SyncUploadPreInit(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SyncPreInitUploadResult> SyncUploadPreInitAsync(string Token, SyncPreInitUploadParameter Parameters) {
            return base.Channel.SyncUploadPreInitAsync(Token, Parameters);
        }
        
        public SyncPreInitUploadResult SyncUploadResume(string Token, SyncPreInitUploadParameter Parameters) {
            return base.Channel.SyncUploadResume(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SyncPreInitUploadResult> SyncUploadResumeAsync(string Token, SyncPreInitUploadParameter Parameters) {
            return base.Channel.SyncUploadResumeAsync(Token, Parameters);
        }
        
        public SyncBackEndUploadResult SyncBackendUploadStatus(string Token, SyncBackEndUploadPreInit Parameters) {
            return base.Channel.SyncBackendUploadStatus(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SyncBackEndUploadResult> SyncBackendUploadStatusAsync(string Token, SyncBackEndUploadPreInit Parameters) {
            return base.Channel.SyncBackendUploadStatusAsync(Token, Parameters);
        }
        
        public SyncPreInitDownloadResult SyncDownloadPostProcess(string Token, SyncPreInitDownloadParameter Parameters) {
            return base.Channel.SyncDownloadPostProcess(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SyncPreInitDownloadResult> SyncDownloadPostProcessAsync(string Token, SyncPreInitDownloadParameter Parameters) {
            return base.Channel.SyncDownloadPostProcessAsync(Token, Parameters);
        }
        
        public SyncProtocolResult UpdateCommunicationProtocol(string Token, SyncProtocolParameter Parameters) {
            return base.Channel.UpdateCommunicationProtocol(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SyncProtocolResult> UpdateCommunicationProtocolAsync(string Token, SyncProtocolParameter Parameters) {
            return base.Channel.UpdateCommunicationProtocolAsync(Token, Parameters);
        }
        
        public CheckConnectionResult CheckConnection(string Token, CheckConnectionParameter Parameters) {
            return base.Channel.CheckConnection(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<CheckConnectionResult> CheckConnectionAsync(string Token, CheckConnectionParameter Parameters) {
            return base.Channel.CheckConnectionAsync(Token, Parameters);
        }
        
        public SyncNotificationPreInitResult SyncNotificationPreInit(string Token, string DeviceID) {
            return base.Channel.SyncNotificationPreInit(Token, DeviceID);
        }
        
        public System.Threading.Tasks.Task<SyncNotificationPreInitResult> SyncNotificationPreInitAsync(string Token, string DeviceID) {
            return base.Channel.SyncNotificationPreInitAsync(Token, DeviceID);
        }
        
        public SyncPreInitUploadResult SendSyncUploadEmails(string Token, SyncPreInitUploadParameter Parameters) {
            return base.Channel.SendSyncUploadEmails(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SyncPreInitUploadResult> SendSyncUploadEmailsAsync(string Token, SyncPreInitUploadParameter Parameters) {
            return base.Channel.SendSyncUploadEmailsAsync(Token, Parameters);
        }
        
        public ElinkSentFromEmailResult GetUserAndSupportEmailID(string Token) {
            return base.Channel.GetUserAndSupportEmailID(Token);
        }
        
        public System.Threading.Tasks.Task<ElinkSentFromEmailResult> GetUserAndSupportEmailIDAsync(string Token) {
            return base.Channel.GetUserAndSupportEmailIDAsync(Token);
        }
        
        public GetIPAddressResult GetIPAddress() {
            return base.Channel.GetIPAddress();
        }
        
        public System.Threading.Tasks.Task<GetIPAddressResult> GetIPAddressAsync() {
            return base.Channel.GetIPAddressAsync();
        }
        
        public GetLatestAppVersionResult GetLatestAppVersion(string Token, GetLatestAppVersionParameter Parameters) {
            return base.Channel.GetLatestAppVersion(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<GetLatestAppVersionResult> GetLatestAppVersionAsync(string Token, GetLatestAppVersionParameter Parameters) {
            return base.Channel.GetLatestAppVersionAsync(Token, Parameters);
        }
        
        public SubmitSyncLogResult SubmitSyncLog(string Token, SubmitSyncLogParameter Parameters) {
            return base.Channel.SubmitSyncLog(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SubmitSyncLogResult> SubmitSyncLogAsync(string Token, SubmitSyncLogParameter Parameters) {
            return base.Channel.SubmitSyncLogAsync(Token, Parameters);
        }
        
        public UpdateAppVersionInformationResult UpdateAppVersionInformation(string Token, UpdateAppVersionInformationParameter Parameters) {
            return base.Channel.UpdateAppVersionInformation(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<UpdateAppVersionInformationResult> UpdateAppVersionInformationAsync(string Token, UpdateAppVersionInformationParameter Parameters) {
            return base.Channel.UpdateAppVersionInformationAsync(Token, Parameters);
        }
        
        public SendElinkListResult CreateFSGeneralLink(string Token, FSLinkParameter Parameters) {
            return base.Channel.CreateFSGeneralLink(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SendElinkListResult> CreateFSGeneralLinkAsync(string Token, FSLinkParameter Parameters) {
            return base.Channel.CreateFSGeneralLinkAsync(Token, Parameters);
        }
        
        public SendElinkResult SendFileShareLinks(string Token, SendFSLinkParameter Parameters) {
            return base.Channel.SendFileShareLinks(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SendElinkResult> SendFileShareLinksAsync(string Token, SendFSLinkParameter Parameters) {
            return base.Channel.SendFileShareLinksAsync(Token, Parameters);
        }
        
        public SendElinkResult SendFileReceiveLinks(string Token, SendFRLinkParameter Parameters) {
            return base.Channel.SendFileReceiveLinks(Token, Parameters);
        }
        
        public System.Threading.Tasks.Task<SendElinkResult> SendFileReceiveLinksAsync(string Token, SendFRLinkParameter Parameters) {
            return base.Channel.SendFileReceiveLinksAsync(Token, Parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AccountLoginResponse SyncAPISoap.AccountLogin(AccountLoginRequest request) {
            return base.Channel.AccountLogin(request);
        }
        
        public LoginResult AccountLogin(string APIKey, long OrgID, string UserName, string Password, string AllowedIPList, string ClientEncryptParam) {
            AccountLoginRequest inValue = new AccountLoginRequest();
            inValue.APIKey = APIKey;
            inValue.OrgID = OrgID;
            inValue.UserName = UserName;
            inValue.Password = Password;
            inValue.AllowedIPList = AllowedIPList;
            inValue.ClientEncryptParam = ClientEncryptParam;
            AccountLoginResponse retVal = ((SyncAPISoap)(this)).AccountLogin(inValue);
            return retVal.LoginResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AccountLoginResponse> SyncAPISoap.AccountLoginAsync(AccountLoginRequest request) {
            return base.Channel.AccountLoginAsync(request);
        }
        
        public System.Threading.Tasks.Task<AccountLoginResponse> AccountLoginAsync(string APIKey, long OrgID, string UserName, string Password, string AllowedIPList, string ClientEncryptParam) {
            AccountLoginRequest inValue = new AccountLoginRequest();
            inValue.APIKey = APIKey;
            inValue.OrgID = OrgID;
            inValue.UserName = UserName;
            inValue.Password = Password;
            inValue.AllowedIPList = AllowedIPList;
            inValue.ClientEncryptParam = ClientEncryptParam;
            return ((SyncAPISoap)(this)).AccountLoginAsync(inValue);
        }
        
        public SSOLoginURLResult SSOLoginURL(string APIKey, string EmailAddress) {
            return base.Channel.SSOLoginURL(APIKey, EmailAddress);
        }
        
        public System.Threading.Tasks.Task<SSOLoginURLResult> SSOLoginURLAsync(string APIKey, string EmailAddress) {
            return base.Channel.SSOLoginURLAsync(APIKey, EmailAddress);
        }
        
        public SSOLoginURLResult SSOLoginWebURL(string APIKey, string EmailAddress) {
            return base.Channel.SSOLoginWebURL(APIKey, EmailAddress);
        }
        
        public System.Threading.Tasks.Task<SSOLoginURLResult> SSOLoginWebURLAsync(string APIKey, string EmailAddress) {
            return base.Channel.SSOLoginWebURLAsync(APIKey, EmailAddress);
        }
        
        public LoginResult GoogleOAuthAccountLogin(string APIKey, string EmailAddress, string GoogleOAuthCode, int ApplicationType) {
            return base.Channel.GoogleOAuthAccountLogin(APIKey, EmailAddress, GoogleOAuthCode, ApplicationType);
        }
        
        public System.Threading.Tasks.Task<LoginResult> GoogleOAuthAccountLoginAsync(string APIKey, string EmailAddress, string GoogleOAuthCode, int ApplicationType) {
            return base.Channel.GoogleOAuthAccountLoginAsync(APIKey, EmailAddress, GoogleOAuthCode, ApplicationType);
        }
        
        public LoginResult SAMLAccountLogin(string APIKey, string EmailAddress, string SAMLToken) {
            return base.Channel.SAMLAccountLogin(APIKey, EmailAddress, SAMLToken);
        }
        
        public System.Threading.Tasks.Task<LoginResult> SAMLAccountLoginAsync(string APIKey, string EmailAddress, string SAMLToken) {
            return base.Channel.SAMLAccountLoginAsync(APIKey, EmailAddress, SAMLToken);
        }
        
        public LoginResult LDAPAccountLogin(string APIKey, string EmailAddress, string UserName, string Password) {
            return base.Channel.LDAPAccountLogin(APIKey, EmailAddress, UserName, Password);
        }
        
        public System.Threading.Tasks.Task<LoginResult> LDAPAccountLoginAsync(string APIKey, string EmailAddress, string UserName, string Password) {
            return base.Channel.LDAPAccountLoginAsync(APIKey, EmailAddress, UserName, Password);
        }
        
        public LoginResult ValidateSSOUser(string APIKey, SSOUserParameter Parameters) {
            return base.Channel.ValidateSSOUser(APIKey, Parameters);
        }
        
        public System.Threading.Tasks.Task<LoginResult> ValidateSSOUserAsync(string APIKey, SSOUserParameter Parameters) {
            return base.Channel.ValidateSSOUserAsync(APIKey, Parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoginResponse SyncAPISoap.Login(LoginRequest request) {
            return base.Channel.Login(request);
        }
        
        public LoginResult Login(long OrgID, string UserName, string Password, string AllowedIPList, string ClientEncryptParam) {
            LoginRequest inValue = new LoginRequest();
            inValue.OrgID = OrgID;
            inValue.UserName = UserName;
            inValue.Password = Password;
            inValue.AllowedIPList = AllowedIPList;
            inValue.ClientEncryptParam = ClientEncryptParam;
            LoginResponse retVal = ((SyncAPISoap)(this)).Login(inValue);
            return retVal.LoginResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LoginResponse> SyncAPISoap.LoginAsync(LoginRequest request) {
            return base.Channel.LoginAsync(request);
        }
        
        public System.Threading.Tasks.Task<LoginResponse> LoginAsync(long OrgID, string UserName, string Password, string AllowedIPList, string ClientEncryptParam) {
            LoginRequest inValue = new LoginRequest();
            inValue.OrgID = OrgID;
            inValue.UserName = UserName;
            inValue.Password = Password;
            inValue.AllowedIPList = AllowedIPList;
            inValue.ClientEncryptParam = ClientEncryptParam;
            return ((SyncAPISoap)(this)).LoginAsync(inValue);
        }
        
        public LogoutResult Logout(string Token) {
            return base.Channel.Logout(Token);
        }
        
        public System.Threading.Tasks.Task<LogoutResult> LogoutAsync(string Token) {
            return base.Channel.LogoutAsync(Token);
        }
        
        public GetCompanyDetailsResult GetCompanyDetails(string APIKey, GetCompanyDetailsParameter Parameters) {
            return base.Channel.GetCompanyDetails(APIKey, Parameters);
        }
        
        public System.Threading.Tasks.Task<GetCompanyDetailsResult> GetCompanyDetailsAsync(string APIKey, GetCompanyDetailsParameter Parameters) {
            return base.Channel.GetCompanyDetailsAsync(APIKey, Parameters);
        }
        
        public GetClientIDResult GetClientID(string APIKey, GetClientIDParameter Parameters) {
            return base.Channel.GetClientID(APIKey, Parameters);
        }
        
        public System.Threading.Tasks.Task<GetClientIDResult> GetClientIDAsync(string APIKey, GetClientIDParameter Parameters) {
            return base.Channel.GetClientIDAsync(APIKey, Parameters);
        }
        
        public ListUserVolumesResult ListUserVolumes(string Token) {
            return base.Channel.ListUserVolumes(Token);
        }
        
        public System.Threading.Tasks.Task<ListUserVolumesResult> ListUserVolumesAsync(string Token) {
            return base.Channel.ListUserVolumesAsync(Token);
        }
        
        public ListItemsResult ListItems(string Token, string Path, int PageSize, int PageNum) {
            return base.Channel.ListItems(Token, Path, PageSize, PageNum);
        }
        
        public System.Threading.Tasks.Task<ListItemsResult> ListItemsAsync(string Token, string Path, int PageSize, int PageNum) {
            return base.Channel.ListItemsAsync(Token, Path, PageSize, PageNum);
        }
        
        public RenameItemResult RenameItem(string Token, string Path, string Type, string NewName) {
            return base.Channel.RenameItem(Token, Path, Type, NewName);
        }
        
        public System.Threading.Tasks.Task<RenameItemResult> RenameItemAsync(string Token, string Path, string Type, string NewName) {
            return base.Channel.RenameItemAsync(Token, Path, Type, NewName);
        }
        
        public DownloadFileResult DownloadFile(string Token, string Path) {
            return base.Channel.DownloadFile(Token, Path);
        }
        
        public System.Threading.Tasks.Task<DownloadFileResult> DownloadFileAsync(string Token, string Path) {
            return base.Channel.DownloadFileAsync(Token, Path);
        }
        
        public DownloadFileResult ViewFile(string Token, string Path) {
            return base.Channel.ViewFile(Token, Path);
        }
        
        public System.Threading.Tasks.Task<DownloadFileResult> ViewFileAsync(string Token, string Path) {
            return base.Channel.ViewFileAsync(Token, Path);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteItemsResponse SyncAPISoap.DeleteItems(DeleteItemsRequest request) {
            return base.Channel.DeleteItems(request);
        }
        
        public DeleteItemsResult DeleteItems(string Token, ItemToDelete[] ItemsToDelete) {
            DeleteItemsRequest inValue = new DeleteItemsRequest();
            inValue.Token = Token;
            inValue.ItemsToDelete = ItemsToDelete;
            DeleteItemsResponse retVal = ((SyncAPISoap)(this)).DeleteItems(inValue);
            return retVal.DeleteItemsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteItemsResponse> SyncAPISoap.DeleteItemsAsync(DeleteItemsRequest request) {
            return base.Channel.DeleteItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteItemsResponse> DeleteItemsAsync(string Token, ItemToDelete[] ItemsToDelete) {
            DeleteItemsRequest inValue = new DeleteItemsRequest();
            inValue.Token = Token;
            inValue.ItemsToDelete = ItemsToDelete;
            return ((SyncAPISoap)(this)).DeleteItemsAsync(inValue);
        }
        
        public CreateFolderResult CreateFolder(string Token, string Path, string NewFolderName) {
            return base.Channel.CreateFolder(Token, Path, NewFolderName);
        }
        
        public System.Threading.Tasks.Task<CreateFolderResult> CreateFolderAsync(string Token, string Path, string NewFolderName) {
            return base.Channel.CreateFolderAsync(Token, Path, NewFolderName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CutItemsResponse SyncAPISoap.CutItems(CutItemsRequest request) {
            return base.Channel.CutItems(request);
        }
        
        public CutItemsResult CutItems(string Token, ItemToCut[] ItemsToCut) {
            CutItemsRequest inValue = new CutItemsRequest();
            inValue.Token = Token;
            inValue.ItemsToCut = ItemsToCut;
            CutItemsResponse retVal = ((SyncAPISoap)(this)).CutItems(inValue);
            return retVal.CutItemsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CutItemsResponse> SyncAPISoap.CutItemsAsync(CutItemsRequest request) {
            return base.Channel.CutItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<CutItemsResponse> CutItemsAsync(string Token, ItemToCut[] ItemsToCut) {
            CutItemsRequest inValue = new CutItemsRequest();
            inValue.Token = Token;
            inValue.ItemsToCut = ItemsToCut;
            return ((SyncAPISoap)(this)).CutItemsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CopyItemsResponse SyncAPISoap.CopyItems(CopyItemsRequest request) {
            return base.Channel.CopyItems(request);
        }
        
        public CopyItemsResult CopyItems(string Token, ItemToCopy[] ItemsToCopy) {
            CopyItemsRequest inValue = new CopyItemsRequest();
            inValue.Token = Token;
            inValue.ItemsToCopy = ItemsToCopy;
            CopyItemsResponse retVal = ((SyncAPISoap)(this)).CopyItems(inValue);
            return retVal.CopyItemsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CopyItemsResponse> SyncAPISoap.CopyItemsAsync(CopyItemsRequest request) {
            return base.Channel.CopyItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<CopyItemsResponse> CopyItemsAsync(string Token, ItemToCopy[] ItemsToCopy) {
            CopyItemsRequest inValue = new CopyItemsRequest();
            inValue.Token = Token;
            inValue.ItemsToCopy = ItemsToCopy;
            return ((SyncAPISoap)(this)).CopyItemsAsync(inValue);
        }
        
        public PasteResult Paste(string Token, string Path) {
            return base.Channel.Paste(Token, Path);
        }
        
        public System.Threading.Tasks.Task<PasteResult> PasteAsync(string Token, string Path) {
            return base.Channel.PasteAsync(Token, Path);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadFileResponse SyncAPISoap.UploadFile(UploadFileRequest request) {
            return base.Channel.UploadFile(request);
        }
        
        public UploadFileResult UploadFile(string Token, string Path, byte[] FileData) {
            UploadFileRequest inValue = new UploadFileRequest();
            inValue.Token = Token;
            inValue.Path = Path;
            inValue.FileData = FileData;
            UploadFileResponse retVal = ((SyncAPISoap)(this)).UploadFile(inValue);
            return retVal.UploadFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UploadFileResponse> SyncAPISoap.UploadFileAsync(UploadFileRequest request) {
            return base.Channel.UploadFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<UploadFileResponse> UploadFileAsync(string Token, string Path, byte[] FileData) {
            UploadFileRequest inValue = new UploadFileRequest();
            inValue.Token = Token;
            inValue.Path = Path;
            inValue.FileData = FileData;
            return ((SyncAPISoap)(this)).UploadFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AppendChunkWithFolderAccessKeyResponse SyncAPISoap.AppendChunkWithFolderAccessKey(AppendChunkWithFolderAccessKeyRequest request) {
            return base.Channel.AppendChunkWithFolderAccessKey(request);
        }
        
        public ChunkUploadResult AppendChunkWithFolderAccessKey(string APIKey, string FolderAccessKey, string FileName, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk, string UploadToken, System.Nullable<System.DateTime> LastWriteTimeUtc, System.Nullable<System.DateTime> CreationTimeUtc) {
            AppendChunkWithFolderAccessKeyRequest inValue = new AppendChunkWithFolderAccessKeyRequest();
            inValue.APIKey = APIKey;
            inValue.FolderAccessKey = FolderAccessKey;
            inValue.FileName = FileName;
            inValue.ChunkData = ChunkData;
            inValue.Offset = Offset;
            inValue.BytesRead = BytesRead;
            inValue.isLastChunk = isLastChunk;
            inValue.UploadToken = UploadToken;
            inValue.LastWriteTimeUtc = LastWriteTimeUtc;
            inValue.CreationTimeUtc = CreationTimeUtc;
            AppendChunkWithFolderAccessKeyResponse retVal = ((SyncAPISoap)(this)).AppendChunkWithFolderAccessKey(inValue);
            return retVal.ChunkUploadResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppendChunkWithFolderAccessKeyResponse> SyncAPISoap.AppendChunkWithFolderAccessKeyAsync(AppendChunkWithFolderAccessKeyRequest request) {
            return base.Channel.AppendChunkWithFolderAccessKeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppendChunkWithFolderAccessKeyResponse> AppendChunkWithFolderAccessKeyAsync(string APIKey, string FolderAccessKey, string FileName, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk, string UploadToken, System.Nullable<System.DateTime> LastWriteTimeUtc, System.Nullable<System.DateTime> CreationTimeUtc) {
            AppendChunkWithFolderAccessKeyRequest inValue = new AppendChunkWithFolderAccessKeyRequest();
            inValue.APIKey = APIKey;
            inValue.FolderAccessKey = FolderAccessKey;
            inValue.FileName = FileName;
            inValue.ChunkData = ChunkData;
            inValue.Offset = Offset;
            inValue.BytesRead = BytesRead;
            inValue.isLastChunk = isLastChunk;
            inValue.UploadToken = UploadToken;
            inValue.LastWriteTimeUtc = LastWriteTimeUtc;
            inValue.CreationTimeUtc = CreationTimeUtc;
            return ((SyncAPISoap)(this)).AppendChunkWithFolderAccessKeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChunkUploadResponse SyncAPISoap.ChunkUpload(ChunkUploadRequest request) {
            return base.Channel.ChunkUpload(request);
        }
        
        public ChunkUploadResult ChunkUpload(string Token, string Path, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk, string UploadToken, System.Nullable<System.DateTime> LastWriteTimeUtc, System.Nullable<System.DateTime> CreationTimeUtc) {
            ChunkUploadRequest inValue = new ChunkUploadRequest();
            inValue.Token = Token;
            inValue.Path = Path;
            inValue.ChunkData = ChunkData;
            inValue.Offset = Offset;
            inValue.BytesRead = BytesRead;
            inValue.isLastChunk = isLastChunk;
            inValue.UploadToken = UploadToken;
            inValue.LastWriteTimeUtc = LastWriteTimeUtc;
            inValue.CreationTimeUtc = CreationTimeUtc;
            ChunkUploadResponse retVal = ((SyncAPISoap)(this)).ChunkUpload(inValue);
            return retVal.ChunkUploadResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ChunkUploadResponse> SyncAPISoap.ChunkUploadAsync(ChunkUploadRequest request) {
            return base.Channel.ChunkUploadAsync(request);
        }
        
        public System.Threading.Tasks.Task<ChunkUploadResponse> ChunkUploadAsync(string Token, string Path, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk, string UploadToken, System.Nullable<System.DateTime> LastWriteTimeUtc, System.Nullable<System.DateTime> CreationTimeUtc) {
            ChunkUploadRequest inValue = new ChunkUploadRequest();
            inValue.Token = Token;
            inValue.Path = Path;
            inValue.ChunkData = ChunkData;
            inValue.Offset = Offset;
            inValue.BytesRead = BytesRead;
            inValue.isLastChunk = isLastChunk;
            inValue.UploadToken = UploadToken;
            inValue.LastWriteTimeUtc = LastWriteTimeUtc;
            inValue.CreationTimeUtc = CreationTimeUtc;
            return ((SyncAPISoap)(this)).ChunkUploadAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AppendChunkResponse SyncAPISoap.AppendChunk(AppendChunkRequest request) {
            return base.Channel.AppendChunk(request);
        }
        
        public AppendChunkResult AppendChunk(string Token, string Path, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk) {
            AppendChunkRequest inValue = new AppendChunkRequest();
            inValue.Token = Token;
            inValue.Path = Path;
            inValue.ChunkData = ChunkData;
            inValue.Offset = Offset;
            inValue.BytesRead = BytesRead;
            inValue.isLastChunk = isLastChunk;
            AppendChunkResponse retVal = ((SyncAPISoap)(this)).AppendChunk(inValue);
            return retVal.AppendChunkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppendChunkResponse> SyncAPISoap.AppendChunkAsync(AppendChunkRequest request) {
            return base.Channel.AppendChunkAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppendChunkResponse> AppendChunkAsync(string Token, string Path, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk) {
            AppendChunkRequest inValue = new AppendChunkRequest();
            inValue.Token = Token;
            inValue.Path = Path;
            inValue.ChunkData = ChunkData;
            inValue.Offset = Offset;
            inValue.BytesRead = BytesRead;
            inValue.isLastChunk = isLastChunk;
            return ((SyncAPISoap)(this)).AppendChunkAsync(inValue);
        }
        
        public ItemPropertiesResult ItemProperties(string Token, string Type, string Path) {
            return base.Channel.ItemProperties(Token, Type, Path);
        }
        
        public System.Threading.Tasks.Task<ItemPropertiesResult> ItemPropertiesAsync(string Token, string Type, string Path) {
            return base.Channel.ItemPropertiesAsync(Token, Type, Path);
        }
        
        public ItemAdvPropertiesResult ItemAdvancedProperties(string Token, string Type, string Path) {
            return base.Channel.ItemAdvancedProperties(Token, Type, Path);
        }
        
        public System.Threading.Tasks.Task<ItemAdvPropertiesResult> ItemAdvancedPropertiesAsync(string Token, string Type, string Path) {
            return base.Channel.ItemAdvancedPropertiesAsync(Token, Type, Path);
        }
        
        public ItemImageResult ItemThumbnail(string Token, string Type, string Path) {
            return base.Channel.ItemThumbnail(Token, Type, Path);
        }
        
        public System.Threading.Tasks.Task<ItemImageResult> ItemThumbnailAsync(string Token, string Type, string Path) {
            return base.Channel.ItemThumbnailAsync(Token, Type, Path);
        }
        
        public ItemImageResult ItemImage(string Token, string Type, string Path, long PageNumber, int DesiredImageHeight, int DesiredImageWidth, int ZoomPercent) {
            return base.Channel.ItemImage(Token, Type, Path, PageNumber, DesiredImageHeight, DesiredImageWidth, ZoomPercent);
        }
        
        public System.Threading.Tasks.Task<ItemImageResult> ItemImageAsync(string Token, string Type, string Path, long PageNumber, int DesiredImageHeight, int DesiredImageWidth, int ZoomPercent) {
            return base.Channel.ItemImageAsync(Token, Type, Path, PageNumber, DesiredImageHeight, DesiredImageWidth, ZoomPercent);
        }
        
        public IndexedItemPropertiesResult IndexedItemProperties(string Token, string Path) {
            return base.Channel.IndexedItemProperties(Token, Path);
        }
        
        public System.Threading.Tasks.Task<IndexedItemPropertiesResult> IndexedItemPropertiesAsync(string Token, string Path) {
            return base.Channel.IndexedItemPropertiesAsync(Token, Path);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RequestDocIndexingResponse SyncAPISoap.RequestDocIndexing(RequestDocIndexingRequest request) {
            return base.Channel.RequestDocIndexing(request);
        }
        
        public DocIndexingResult RequestDocIndexing(string Token, ItemToIndex[] ItemsToIndex) {
            RequestDocIndexingRequest inValue = new RequestDocIndexingRequest();
            inValue.Token = Token;
            inValue.ItemsToIndex = ItemsToIndex;
            RequestDocIndexingResponse retVal = ((SyncAPISoap)(this)).RequestDocIndexing(inValue);
            return retVal.DocIndexingResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RequestDocIndexingResponse> SyncAPISoap.RequestDocIndexingAsync(RequestDocIndexingRequest request) {
            return base.Channel.RequestDocIndexingAsync(request);
        }
        
        public System.Threading.Tasks.Task<RequestDocIndexingResponse> RequestDocIndexingAsync(string Token, ItemToIndex[] ItemsToIndex) {
            RequestDocIndexingRequest inValue = new RequestDocIndexingRequest();
            inValue.Token = Token;
            inValue.ItemsToIndex = ItemsToIndex;
            return ((SyncAPISoap)(this)).RequestDocIndexingAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendItemsELinkResponse SyncAPISoap.SendItemsELink(SendItemsELinkRequest request) {
            return base.Channel.SendItemsELink(request);
        }
        
        public SendElinkResult SendItemsELink(string Token, ItemDetails[] ELinkItems, string RecipientsEmailAddresses, string FolderView, int ShareDays, string RecordFileHistoryLog, string NotifyDownloadByEmail, string SendReadReceipt, string LinkInFileAttachment, string ReadOnlyPermission, int DownloadLimit, string DisplayWatermark, string WatermarkAtCenter, string WatermarkAtBottom, string UserEmailAsSender, string EmailSubject, string EmailBody, string ElinkPassWord) {
            SendItemsELinkRequest inValue = new SendItemsELinkRequest();
            inValue.Token = Token;
            inValue.ELinkItems = ELinkItems;
            inValue.RecipientsEmailAddresses = RecipientsEmailAddresses;
            inValue.FolderView = FolderView;
            inValue.ShareDays = ShareDays;
            inValue.RecordFileHistoryLog = RecordFileHistoryLog;
            inValue.NotifyDownloadByEmail = NotifyDownloadByEmail;
            inValue.SendReadReceipt = SendReadReceipt;
            inValue.LinkInFileAttachment = LinkInFileAttachment;
            inValue.ReadOnlyPermission = ReadOnlyPermission;
            inValue.DownloadLimit = DownloadLimit;
            inValue.DisplayWatermark = DisplayWatermark;
            inValue.WatermarkAtCenter = WatermarkAtCenter;
            inValue.WatermarkAtBottom = WatermarkAtBottom;
            inValue.UserEmailAsSender = UserEmailAsSender;
            inValue.EmailSubject = EmailSubject;
            inValue.EmailBody = EmailBody;
            inValue.ElinkPassWord = ElinkPassWord;
            SendItemsELinkResponse retVal = ((SyncAPISoap)(this)).SendItemsELink(inValue);
            return retVal.SendElinkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SendItemsELinkResponse> SyncAPISoap.SendItemsELinkAsync(SendItemsELinkRequest request) {
            return base.Channel.SendItemsELinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendItemsELinkResponse> SendItemsELinkAsync(string Token, ItemDetails[] ELinkItems, string RecipientsEmailAddresses, string FolderView, int ShareDays, string RecordFileHistoryLog, string NotifyDownloadByEmail, string SendReadReceipt, string LinkInFileAttachment, string ReadOnlyPermission, int DownloadLimit, string DisplayWatermark, string WatermarkAtCenter, string WatermarkAtBottom, string UserEmailAsSender, string EmailSubject, string EmailBody, string ElinkPassWord) {
            SendItemsELinkRequest inValue = new SendItemsELinkRequest();
            inValue.Token = Token;
            inValue.ELinkItems = ELinkItems;
            inValue.RecipientsEmailAddresses = RecipientsEmailAddresses;
            inValue.FolderView = FolderView;
            inValue.ShareDays = ShareDays;
            inValue.RecordFileHistoryLog = RecordFileHistoryLog;
            inValue.NotifyDownloadByEmail = NotifyDownloadByEmail;
            inValue.SendReadReceipt = SendReadReceipt;
            inValue.LinkInFileAttachment = LinkInFileAttachment;
            inValue.ReadOnlyPermission = ReadOnlyPermission;
            inValue.DownloadLimit = DownloadLimit;
            inValue.DisplayWatermark = DisplayWatermark;
            inValue.WatermarkAtCenter = WatermarkAtCenter;
            inValue.WatermarkAtBottom = WatermarkAtBottom;
            inValue.UserEmailAsSender = UserEmailAsSender;
            inValue.EmailSubject = EmailSubject;
            inValue.EmailBody = EmailBody;
            inValue.ElinkPassWord = ElinkPassWord;
            return ((SyncAPISoap)(this)).SendItemsELinkAsync(inValue);
        }
        
        public ClientGetAddInVersionResult ClientGetAddInVersion(string Token, string AddinType) {
            return base.Channel.ClientGetAddInVersion(Token, AddinType);
        }
        
        public System.Threading.Tasks.Task<ClientGetAddInVersionResult> ClientGetAddInVersionAsync(string Token, string AddinType) {
            return base.Channel.ClientGetAddInVersionAsync(Token, AddinType);
        }
        
        public ClientGetUploadPathResult ClientGetUploadPath(string Token) {
            return base.Channel.ClientGetUploadPath(Token);
        }
        
        public System.Threading.Tasks.Task<ClientGetUploadPathResult> ClientGetUploadPathAsync(string Token) {
            return base.Channel.ClientGetUploadPathAsync(Token);
        }
        
        public GetELinkDefaultsResult GetELinkDefaults(string Token) {
            return base.Channel.GetELinkDefaults(Token);
        }
        
        public System.Threading.Tasks.Task<GetELinkDefaultsResult> GetELinkDefaultsAsync(string Token) {
            return base.Channel.GetELinkDefaultsAsync(Token);
        }
        
        public SendElinkResult SendDropboxLink(string Token, string DropFolderPath, string RecipientsEmailAddresses, int ShareDays, string RecordFileHistoryLog, string NotifyDownloadByEmail, string SendReadReceipt, string LinkInFileAttachment, string OverWriteFiles, string SubFolderNamePrompt, string UserEmailAsSender, string EmailSubject, string EmailBody, string ElinkPassWord) {
            return base.Channel.SendDropboxLink(Token, DropFolderPath, RecipientsEmailAddresses, ShareDays, RecordFileHistoryLog, NotifyDownloadByEmail, SendReadReceipt, LinkInFileAttachment, OverWriteFiles, SubFolderNamePrompt, UserEmailAsSender, EmailSubject, EmailBody, ElinkPassWord);
        }
        
        public System.Threading.Tasks.Task<SendElinkResult> SendDropboxLinkAsync(string Token, string DropFolderPath, string RecipientsEmailAddresses, int ShareDays, string RecordFileHistoryLog, string NotifyDownloadByEmail, string SendReadReceipt, string LinkInFileAttachment, string OverWriteFiles, string SubFolderNamePrompt, string UserEmailAsSender, string EmailSubject, string EmailBody, string ElinkPassWord) {
            return base.Channel.SendDropboxLinkAsync(Token, DropFolderPath, RecipientsEmailAddresses, ShareDays, RecordFileHistoryLog, NotifyDownloadByEmail, SendReadReceipt, LinkInFileAttachment, OverWriteFiles, SubFolderNamePrompt, UserEmailAsSender, EmailSubject, EmailBody, ElinkPassWord);
        }
        
        public GetDropBoxDefaultsResult GetDropBoxDefaults(string Token) {
            return base.Channel.GetDropBoxDefaults(Token);
        }
        
        public System.Threading.Tasks.Task<GetDropBoxDefaultsResult> GetDropBoxDefaultsAsync(string Token) {
            return base.Channel.GetDropBoxDefaultsAsync(Token);
        }
        
        public GetClientAppInfoResult GetClientAppInfo(string AppName) {
            return base.Channel.GetClientAppInfo(AppName);
        }
        
        public System.Threading.Tasks.Task<GetClientAppInfoResult> GetClientAppInfoAsync(string AppName) {
            return base.Channel.GetClientAppInfoAsync(AppName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AppendChunkGZipResponse SyncAPISoap.AppendChunkGZip(AppendChunkGZipRequest request) {
            return base.Channel.AppendChunkGZip(request);
        }
        
        public AppendChunkResult AppendChunkGZip(string Token, string Path, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk) {
            AppendChunkGZipRequest inValue = new AppendChunkGZipRequest();
            inValue.Token = Token;
            inValue.Path = Path;
            inValue.ChunkData = ChunkData;
            inValue.Offset = Offset;
            inValue.BytesRead = BytesRead;
            inValue.isLastChunk = isLastChunk;
            AppendChunkGZipResponse retVal = ((SyncAPISoap)(this)).AppendChunkGZip(inValue);
            return retVal.AppendChunkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppendChunkGZipResponse> SyncAPISoap.AppendChunkGZipAsync(AppendChunkGZipRequest request) {
            return base.Channel.AppendChunkGZipAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppendChunkGZipResponse> AppendChunkGZipAsync(string Token, string Path, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk) {
            AppendChunkGZipRequest inValue = new AppendChunkGZipRequest();
            inValue.Token = Token;
            inValue.Path = Path;
            inValue.ChunkData = ChunkData;
            inValue.Offset = Offset;
            inValue.BytesRead = BytesRead;
            inValue.isLastChunk = isLastChunk;
            return ((SyncAPISoap)(this)).AppendChunkGZipAsync(inValue);
        }
        
        public UserAddResult UserAdd(long OrgID, string CompanyCode, string CompanyAdminUserID, string CompanyPassword, string LoginUserName, string Password, string FirstName, string LastName, string DivisionCode, long StorageSizeInMB, string EmailAddress, string WorkPhone, string CellPhone, string HomePhone, string UserAddress, string City, string State, string Zip, string Country, string Notes, string DisablePersonalStorage, string ShowGroupSharesAsTopFolder, string DisableFileViews, string AllowNonExpiringLinks, int PurgeUserFileDays, string DisableProfileUpdate, string AddaSharedFolder, string SharedFolderOwnerUserName, string SharedFolderName, string CreateSharedFolderIfNotExists, string SharedFolderAccessLevel, string EnableWebDavAccess, string EnableFTPAccess) {
            return base.Channel.UserAdd(OrgID, CompanyCode, CompanyAdminUserID, CompanyPassword, LoginUserName, Password, FirstName, LastName, DivisionCode, StorageSizeInMB, EmailAddress, WorkPhone, CellPhone, HomePhone, UserAddress, City, State, Zip, Country, Notes, DisablePersonalStorage, ShowGroupSharesAsTopFolder, DisableFileViews, AllowNonExpiringLinks, PurgeUserFileDays, DisableProfileUpdate, AddaSharedFolder, SharedFolderOwnerUserName, SharedFolderName, CreateSharedFolderIfNotExists, SharedFolderAccessLevel, EnableWebDavAccess, EnableFTPAccess);
        }
        
        public System.Threading.Tasks.Task<UserAddResult> UserAddAsync(long OrgID, string CompanyCode, string CompanyAdminUserID, string CompanyPassword, string LoginUserName, string Password, string FirstName, string LastName, string DivisionCode, long StorageSizeInMB, string EmailAddress, string WorkPhone, string CellPhone, string HomePhone, string UserAddress, string City, string State, string Zip, string Country, string Notes, string DisablePersonalStorage, string ShowGroupSharesAsTopFolder, string DisableFileViews, string AllowNonExpiringLinks, int PurgeUserFileDays, string DisableProfileUpdate, string AddaSharedFolder, string SharedFolderOwnerUserName, string SharedFolderName, string CreateSharedFolderIfNotExists, string SharedFolderAccessLevel, string EnableWebDavAccess, string EnableFTPAccess) {
            return base.Channel.UserAddAsync(OrgID, CompanyCode, CompanyAdminUserID, CompanyPassword, LoginUserName, Password, FirstName, LastName, DivisionCode, StorageSizeInMB, EmailAddress, WorkPhone, CellPhone, HomePhone, UserAddress, City, State, Zip, Country, Notes, DisablePersonalStorage, ShowGroupSharesAsTopFolder, DisableFileViews, AllowNonExpiringLinks, PurgeUserFileDays, DisableProfileUpdate, AddaSharedFolder, SharedFolderOwnerUserName, SharedFolderName, CreateSharedFolderIfNotExists, SharedFolderAccessLevel, EnableWebDavAccess, EnableFTPAccess);
        }
        
        public GroupShareAddResult GroupShareAdd(string Token, string UserAccountWithWhomToShareFolder, string SharedFolderName, string SharedFolderAccessLevel, string Notes) {
            return base.Channel.GroupShareAdd(Token, UserAccountWithWhomToShareFolder, SharedFolderName, SharedFolderAccessLevel, Notes);
        }
        
        public System.Threading.Tasks.Task<GroupShareAddResult> GroupShareAddAsync(string Token, string UserAccountWithWhomToShareFolder, string SharedFolderName, string SharedFolderAccessLevel, string Notes) {
            return base.Channel.GroupShareAddAsync(Token, UserAccountWithWhomToShareFolder, SharedFolderName, SharedFolderAccessLevel, Notes);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendItemsELinkWithDefaultsResponse SyncAPISoap.SendItemsELinkWithDefaults(SendItemsELinkWithDefaultsRequest request) {
            return base.Channel.SendItemsELinkWithDefaults(request);
        }
        
        public SendElinkListResult SendItemsELinkWithDefaults(string Token, ItemDetails[] ELinkItems, string RecipientsEmailAddresses, string SendEmail, string ElinkPassWord) {
            SendItemsELinkWithDefaultsRequest inValue = new SendItemsELinkWithDefaultsRequest();
            inValue.Token = Token;
            inValue.ELinkItems = ELinkItems;
            inValue.RecipientsEmailAddresses = RecipientsEmailAddresses;
            inValue.SendEmail = SendEmail;
            inValue.ElinkPassWord = ElinkPassWord;
            SendItemsELinkWithDefaultsResponse retVal = ((SyncAPISoap)(this)).SendItemsELinkWithDefaults(inValue);
            return retVal.SendElinkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SendItemsELinkWithDefaultsResponse> SyncAPISoap.SendItemsELinkWithDefaultsAsync(SendItemsELinkWithDefaultsRequest request) {
            return base.Channel.SendItemsELinkWithDefaultsAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendItemsELinkWithDefaultsResponse> SendItemsELinkWithDefaultsAsync(string Token, ItemDetails[] ELinkItems, string RecipientsEmailAddresses, string SendEmail, string ElinkPassWord) {
            SendItemsELinkWithDefaultsRequest inValue = new SendItemsELinkWithDefaultsRequest();
            inValue.Token = Token;
            inValue.ELinkItems = ELinkItems;
            inValue.RecipientsEmailAddresses = RecipientsEmailAddresses;
            inValue.SendEmail = SendEmail;
            inValue.ElinkPassWord = ElinkPassWord;
            return ((SyncAPISoap)(this)).SendItemsELinkWithDefaultsAsync(inValue);
        }
        
        public FilePropertiesResult FileProperties(string Token, string Path) {
            return base.Channel.FileProperties(Token, Path);
        }
        
        public System.Threading.Tasks.Task<FilePropertiesResult> FilePropertiesAsync(string Token, string Path) {
            return base.Channel.FilePropertiesAsync(Token, Path);
        }
        
        public ConvertImageResult ConvertImage(string Token, string Type, string ImageSourcePath, string ImageDestinationPath, int NewImageWidth, int NewImageHeight, int ZoomPercent, int RotateDegree) {
            return base.Channel.ConvertImage(Token, Type, ImageSourcePath, ImageDestinationPath, NewImageWidth, NewImageHeight, ZoomPercent, RotateDegree);
        }
        
        public System.Threading.Tasks.Task<ConvertImageResult> ConvertImageAsync(string Token, string Type, string ImageSourcePath, string ImageDestinationPath, int NewImageWidth, int NewImageHeight, int ZoomPercent, int RotateDegree) {
            return base.Channel.ConvertImageAsync(Token, Type, ImageSourcePath, ImageDestinationPath, NewImageWidth, NewImageHeight, ZoomPercent, RotateDegree);
        }
        
        public ConvertImageStatusResult ConvertImageStatus(string Token, int ProcessID) {
            return base.Channel.ConvertImageStatus(Token, ProcessID);
        }
        
        public System.Threading.Tasks.Task<ConvertImageStatusResult> ConvertImageStatusAsync(string Token, int ProcessID) {
            return base.Channel.ConvertImageStatusAsync(Token, ProcessID);
        }
        
        public FaxSendResult FaxSend(string Token, string FaxFilePaths, string RecipientFaxNumbers, string RecipientNames, string RecipientCompanyName, string RecipientEmailAddresses, string RecipientAlternateFaxNumber, string RecipientVoiceNumber, string RecipientCoverSheet, string SendersName, string SendersVoiceNumber, string SendersFaxNumber, string SendersEmailAddress, string SendersCompanyName, string FaxSensitivityCode, string FaxReferenceNumber, string SaveSentFaxes, string SaveCoverPageAsDefault, string SaveRecipientAsDefault, string SaveSenderAsDefault, string UseACoverPage, string CoverPageSubject) {
            return base.Channel.FaxSend(Token, FaxFilePaths, RecipientFaxNumbers, RecipientNames, RecipientCompanyName, RecipientEmailAddresses, RecipientAlternateFaxNumber, RecipientVoiceNumber, RecipientCoverSheet, SendersName, SendersVoiceNumber, SendersFaxNumber, SendersEmailAddress, SendersCompanyName, FaxSensitivityCode, FaxReferenceNumber, SaveSentFaxes, SaveCoverPageAsDefault, SaveRecipientAsDefault, SaveSenderAsDefault, UseACoverPage, CoverPageSubject);
        }
        
        public System.Threading.Tasks.Task<FaxSendResult> FaxSendAsync(string Token, string FaxFilePaths, string RecipientFaxNumbers, string RecipientNames, string RecipientCompanyName, string RecipientEmailAddresses, string RecipientAlternateFaxNumber, string RecipientVoiceNumber, string RecipientCoverSheet, string SendersName, string SendersVoiceNumber, string SendersFaxNumber, string SendersEmailAddress, string SendersCompanyName, string FaxSensitivityCode, string FaxReferenceNumber, string SaveSentFaxes, string SaveCoverPageAsDefault, string SaveRecipientAsDefault, string SaveSenderAsDefault, string UseACoverPage, string CoverPageSubject) {
            return base.Channel.FaxSendAsync(Token, FaxFilePaths, RecipientFaxNumbers, RecipientNames, RecipientCompanyName, RecipientEmailAddresses, RecipientAlternateFaxNumber, RecipientVoiceNumber, RecipientCoverSheet, SendersName, SendersVoiceNumber, SendersFaxNumber, SendersEmailAddress, SendersCompanyName, FaxSensitivityCode, FaxReferenceNumber, SaveSentFaxes, SaveCoverPageAsDefault, SaveRecipientAsDefault, SaveSenderAsDefault, UseACoverPage, CoverPageSubject);
        }
        
        public FaxDefaultsResult FaxGetDefaults(string Token) {
            return base.Channel.FaxGetDefaults(Token);
        }
        
        public System.Threading.Tasks.Task<FaxDefaultsResult> FaxGetDefaultsAsync(string Token) {
            return base.Channel.FaxGetDefaultsAsync(Token);
        }
        
        public UserParamResult GetUserParam(string Token) {
            return base.Channel.GetUserParam(Token);
        }
        
        public System.Threading.Tasks.Task<UserParamResult> GetUserParamAsync(string Token) {
            return base.Channel.GetUserParamAsync(Token);
        }
        
        public AccountCreateFreeResult AccountCreateFree(string API_KEY, string EmailAddress, string UserName, string Password) {
            return base.Channel.AccountCreateFree(API_KEY, EmailAddress, UserName, Password);
        }
        
        public System.Threading.Tasks.Task<AccountCreateFreeResult> AccountCreateFreeAsync(string API_KEY, string EmailAddress, string UserName, string Password) {
            return base.Channel.AccountCreateFreeAsync(API_KEY, EmailAddress, UserName, Password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMediaStreamResponse SyncAPISoap.GetMediaStream(GetMediaStreamRequest request) {
            return base.Channel.GetMediaStream(request);
        }
        
        public GetMediaStreamResult GetMediaStream(string Token, string FilePath, string MediaType, int ResolutionWidth, int ProcessId) {
            GetMediaStreamRequest inValue = new GetMediaStreamRequest();
            inValue.Token = Token;
            inValue.FilePath = FilePath;
            inValue.MediaType = MediaType;
            inValue.ResolutionWidth = ResolutionWidth;
            inValue.ProcessId = ProcessId;
            GetMediaStreamResponse retVal = ((SyncAPISoap)(this)).GetMediaStream(inValue);
            return retVal.GetMediaStreamResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetMediaStreamResponse> SyncAPISoap.GetMediaStreamAsync(GetMediaStreamRequest request) {
            return base.Channel.GetMediaStreamAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetMediaStreamResponse> GetMediaStreamAsync(string Token, string FilePath, string MediaType, int ResolutionWidth, int ProcessId) {
            GetMediaStreamRequest inValue = new GetMediaStreamRequest();
            inValue.Token = Token;
            inValue.FilePath = FilePath;
            inValue.MediaType = MediaType;
            inValue.ResolutionWidth = ResolutionWidth;
            inValue.ProcessId = ProcessId;
            return ((SyncAPISoap)(this)).GetMediaStreamAsync(inValue);
        }
        
        public AppendCommentResult AppendComment(string Token, string Path, string AppendersName, string NewComment) {
            return base.Channel.AppendComment(Token, Path, AppendersName, NewComment);
        }
        
        public System.Threading.Tasks.Task<AppendCommentResult> AppendCommentAsync(string Token, string Path, string AppendersName, string NewComment) {
            return base.Channel.AppendCommentAsync(Token, Path, AppendersName, NewComment);
        }
        
        public ItemDescriptionAddResult ItemDescriptionAdd(string Token, string Path, string Description) {
            return base.Channel.ItemDescriptionAdd(Token, Path, Description);
        }
        
        public System.Threading.Tasks.Task<ItemDescriptionAddResult> ItemDescriptionAddAsync(string Token, string Path, string Description) {
            return base.Channel.ItemDescriptionAddAsync(Token, Path, Description);
        }
        
        public ConvertDocToPDFResult ConvertDocToPDF(string Token, string SourceFilePath, string DestinationFilePath) {
            return base.Channel.ConvertDocToPDF(Token, SourceFilePath, DestinationFilePath);
        }
        
        public System.Threading.Tasks.Task<ConvertDocToPDFResult> ConvertDocToPDFAsync(string Token, string SourceFilePath, string DestinationFilePath) {
            return base.Channel.ConvertDocToPDFAsync(Token, SourceFilePath, DestinationFilePath);
        }
        
        public ConvertDocToPDFStatusResult ConvertDocToPDFStatus(string Token, int RequestId) {
            return base.Channel.ConvertDocToPDFStatus(Token, RequestId);
        }
        
        public System.Threading.Tasks.Task<ConvertDocToPDFStatusResult> ConvertDocToPDFStatusAsync(string Token, int RequestId) {
            return base.Channel.ConvertDocToPDFStatusAsync(Token, RequestId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConvertImageToPDFResponse SyncAPISoap.ConvertImageToPDF(ConvertImageToPDFRequest request) {
            return base.Channel.ConvertImageToPDF(request);
        }
        
        public ConvertImageToPDFResult ConvertImageToPDF(string Token, string[] SourceImagePath, string DestinationPath, string PDFFileName, string PageFormatType, string ImageHeight, string ImageWidth) {
            ConvertImageToPDFRequest inValue = new ConvertImageToPDFRequest();
            inValue.Token = Token;
            inValue.SourceImagePath = SourceImagePath;
            inValue.DestinationPath = DestinationPath;
            inValue.PDFFileName = PDFFileName;
            inValue.PageFormatType = PageFormatType;
            inValue.ImageHeight = ImageHeight;
            inValue.ImageWidth = ImageWidth;
            ConvertImageToPDFResponse retVal = ((SyncAPISoap)(this)).ConvertImageToPDF(inValue);
            return retVal.ConvertImageToPDFResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ConvertImageToPDFResponse> SyncAPISoap.ConvertImageToPDFAsync(ConvertImageToPDFRequest request) {
            return base.Channel.ConvertImageToPDFAsync(request);
        }
        
        public System.Threading.Tasks.Task<ConvertImageToPDFResponse> ConvertImageToPDFAsync(string Token, string[] SourceImagePath, string DestinationPath, string PDFFileName, string PageFormatType, string ImageHeight, string ImageWidth) {
            ConvertImageToPDFRequest inValue = new ConvertImageToPDFRequest();
            inValue.Token = Token;
            inValue.SourceImagePath = SourceImagePath;
            inValue.DestinationPath = DestinationPath;
            inValue.PDFFileName = PDFFileName;
            inValue.PageFormatType = PageFormatType;
            inValue.ImageHeight = ImageHeight;
            inValue.ImageWidth = ImageWidth;
            return ((SyncAPISoap)(this)).ConvertImageToPDFAsync(inValue);
        }
        
        public ItemDescriptionResult ItemDescription(string Token, string Path) {
            return base.Channel.ItemDescription(Token, Path);
        }
        
        public System.Threading.Tasks.Task<ItemDescriptionResult> ItemDescriptionAsync(string Token, string Path) {
            return base.Channel.ItemDescriptionAsync(Token, Path);
        }
        
        public ItemCommentAddResult ItemCommentAdd(string Token, string Path, string Comment, string FullName, int ParentId) {
            return base.Channel.ItemCommentAdd(Token, Path, Comment, FullName, ParentId);
        }
        
        public System.Threading.Tasks.Task<ItemCommentAddResult> ItemCommentAddAsync(string Token, string Path, string Comment, string FullName, int ParentId) {
            return base.Channel.ItemCommentAddAsync(Token, Path, Comment, FullName, ParentId);
        }
        
        public ItemCommentUpdateResult ItemCommentUpdate(string Token, string ItemComment, int CommentId) {
            return base.Channel.ItemCommentUpdate(Token, ItemComment, CommentId);
        }
        
        public System.Threading.Tasks.Task<ItemCommentUpdateResult> ItemCommentUpdateAsync(string Token, string ItemComment, int CommentId) {
            return base.Channel.ItemCommentUpdateAsync(Token, ItemComment, CommentId);
        }
        
        public ItemCommentRemoveResult ItemCommentRemove(string Token, int CommentId) {
            return base.Channel.ItemCommentRemove(Token, CommentId);
        }
        
        public System.Threading.Tasks.Task<ItemCommentRemoveResult> ItemCommentRemoveAsync(string Token, int CommentId) {
            return base.Channel.ItemCommentRemoveAsync(Token, CommentId);
        }
        
        public ItemCommentsListResult ItemCommentsList(string Token, string ItemPath) {
            return base.Channel.ItemCommentsList(Token, ItemPath);
        }
        
        public System.Threading.Tasks.Task<ItemCommentsListResult> ItemCommentsListAsync(string Token, string ItemPath) {
            return base.Channel.ItemCommentsListAsync(Token, ItemPath);
        }
        
        public GroupShareGetFoldersFullControlResult GroupShareGetFoldersFullControl(string Token) {
            return base.Channel.GroupShareGetFoldersFullControl(Token);
        }
        
        public System.Threading.Tasks.Task<GroupShareGetFoldersFullControlResult> GroupShareGetFoldersFullControlAsync(string Token) {
            return base.Channel.GroupShareGetFoldersFullControlAsync(Token);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetImageStreamResponse SyncAPISoap.GetImageStream(GetImageStreamRequest request) {
            return base.Channel.GetImageStream(request);
        }
        
        public GetImageStreamResult GetImageStream(string Token, string ImagePath, string SizeType, int Width, int Height, int Zoom, int RotateDegree, int PageNum) {
            GetImageStreamRequest inValue = new GetImageStreamRequest();
            inValue.Token = Token;
            inValue.ImagePath = ImagePath;
            inValue.SizeType = SizeType;
            inValue.Width = Width;
            inValue.Height = Height;
            inValue.Zoom = Zoom;
            inValue.RotateDegree = RotateDegree;
            inValue.PageNum = PageNum;
            GetImageStreamResponse retVal = ((SyncAPISoap)(this)).GetImageStream(inValue);
            return retVal.GetImageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetImageStreamResponse> SyncAPISoap.GetImageStreamAsync(GetImageStreamRequest request) {
            return base.Channel.GetImageStreamAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetImageStreamResponse> GetImageStreamAsync(string Token, string ImagePath, string SizeType, int Width, int Height, int Zoom, int RotateDegree, int PageNum) {
            GetImageStreamRequest inValue = new GetImageStreamRequest();
            inValue.Token = Token;
            inValue.ImagePath = ImagePath;
            inValue.SizeType = SizeType;
            inValue.Width = Width;
            inValue.Height = Height;
            inValue.Zoom = Zoom;
            inValue.RotateDegree = RotateDegree;
            inValue.PageNum = PageNum;
            return ((SyncAPISoap)(this)).GetImageStreamAsync(inValue);
        }
        
        public GetTIFFPageCountResult GetTIFFPageCount(string Token, string ImagePath) {
            return base.Channel.GetTIFFPageCount(Token, ImagePath);
        }
        
        public System.Threading.Tasks.Task<GetTIFFPageCountResult> GetTIFFPageCountAsync(string Token, string ImagePath) {
            return base.Channel.GetTIFFPageCountAsync(Token, ImagePath);
        }
        
        public GetAPIURLResult GetAPIURL(string APIKey, int ClientId) {
            return base.Channel.GetAPIURL(APIKey, ClientId);
        }
        
        public System.Threading.Tasks.Task<GetAPIURLResult> GetAPIURLAsync(string APIKey, int ClientId) {
            return base.Channel.GetAPIURLAsync(APIKey, ClientId);
        }
        
        public GetStorageLocationResult GetStorageLocation(string APIKey) {
            return base.Channel.GetStorageLocation(APIKey);
        }
        
        public System.Threading.Tasks.Task<GetStorageLocationResult> GetStorageLocationAsync(string APIKey) {
            return base.Channel.GetStorageLocationAsync(APIKey);
        }
        
        public GetFolderAccessKeyResult GetFolderAccessKey(string Token, string UserName, string Password, string FolderPath) {
            return base.Channel.GetFolderAccessKey(Token, UserName, Password, FolderPath);
        }
        
        public System.Threading.Tasks.Task<GetFolderAccessKeyResult> GetFolderAccessKeyAsync(string Token, string UserName, string Password, string FolderPath) {
            return base.Channel.GetFolderAccessKeyAsync(Token, UserName, Password, FolderPath);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadFileWithFolderAccessKeyResponse SyncAPISoap.UploadFileWithFolderAccessKey(UploadFileWithFolderAccessKeyRequest request) {
            return base.Channel.UploadFileWithFolderAccessKey(request);
        }
        
        public UploadFileResult UploadFileWithFolderAccessKey(string APIKey, string FolderAccessKey, string FileName, byte[] FileData) {
            UploadFileWithFolderAccessKeyRequest inValue = new UploadFileWithFolderAccessKeyRequest();
            inValue.APIKey = APIKey;
            inValue.FolderAccessKey = FolderAccessKey;
            inValue.FileName = FileName;
            inValue.FileData = FileData;
            UploadFileWithFolderAccessKeyResponse retVal = ((SyncAPISoap)(this)).UploadFileWithFolderAccessKey(inValue);
            return retVal.UploadFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UploadFileWithFolderAccessKeyResponse> SyncAPISoap.UploadFileWithFolderAccessKeyAsync(UploadFileWithFolderAccessKeyRequest request) {
            return base.Channel.UploadFileWithFolderAccessKeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<UploadFileWithFolderAccessKeyResponse> UploadFileWithFolderAccessKeyAsync(string APIKey, string FolderAccessKey, string FileName, byte[] FileData) {
            UploadFileWithFolderAccessKeyRequest inValue = new UploadFileWithFolderAccessKeyRequest();
            inValue.APIKey = APIKey;
            inValue.FolderAccessKey = FolderAccessKey;
            inValue.FileName = FileName;
            inValue.FileData = FileData;
            return ((SyncAPISoap)(this)).UploadFileWithFolderAccessKeyAsync(inValue);
        }
        
        public FileShareHeaderResult FileShareGetHeaderInfo(string FileShareKey, string ClientID, string Password, string AllowedIPList) {
            return base.Channel.FileShareGetHeaderInfo(FileShareKey, ClientID, Password, AllowedIPList);
        }
        
        public System.Threading.Tasks.Task<FileShareHeaderResult> FileShareGetHeaderInfoAsync(string FileShareKey, string ClientID, string Password, string AllowedIPList) {
            return base.Channel.FileShareGetHeaderInfoAsync(FileShareKey, ClientID, Password, AllowedIPList);
        }
        
        public FileShareItemResult FileShareGetItems(string FSToken, string FileID, string FolderPath, string IncludeComments) {
            return base.Channel.FileShareGetItems(FSToken, FileID, FolderPath, IncludeComments);
        }
        
        public System.Threading.Tasks.Task<FileShareItemResult> FileShareGetItemsAsync(string FSToken, string FileID, string FolderPath, string IncludeComments) {
            return base.Channel.FileShareGetItemsAsync(FSToken, FileID, FolderPath, IncludeComments);
        }
        
        public DownloadFileResult FileShareDownloadFiles(string FSToken, string FileIDList, string PathList) {
            return base.Channel.FileShareDownloadFiles(FSToken, FileIDList, PathList);
        }
        
        public System.Threading.Tasks.Task<DownloadFileResult> FileShareDownloadFilesAsync(string FSToken, string FileIDList, string PathList) {
            return base.Channel.FileShareDownloadFilesAsync(FSToken, FileIDList, PathList);
        }
        
        public AppendCommentResult FileShareAppendComment(string FSToken, string FileID, string Path, string AppendersName, string NewComment) {
            return base.Channel.FileShareAppendComment(FSToken, FileID, Path, AppendersName, NewComment);
        }
        
        public System.Threading.Tasks.Task<AppendCommentResult> FileShareAppendCommentAsync(string FSToken, string FileID, string Path, string AppendersName, string NewComment) {
            return base.Channel.FileShareAppendCommentAsync(FSToken, FileID, Path, AppendersName, NewComment);
        }
        
        public FileShareItemImageResult FileShareItemThumbnail(string FSToken, string Type, string Path) {
            return base.Channel.FileShareItemThumbnail(FSToken, Type, Path);
        }
        
        public System.Threading.Tasks.Task<FileShareItemImageResult> FileShareItemThumbnailAsync(string FSToken, string Type, string Path) {
            return base.Channel.FileShareItemThumbnailAsync(FSToken, Type, Path);
        }
        
        public FileShareItemImageResult FileShareItemImage(string FSToken, string Type, string Path, long PageNumber, int DesiredImageHeight, int DesiredImageWidth, int ZoomPercent) {
            return base.Channel.FileShareItemImage(FSToken, Type, Path, PageNumber, DesiredImageHeight, DesiredImageWidth, ZoomPercent);
        }
        
        public System.Threading.Tasks.Task<FileShareItemImageResult> FileShareItemImageAsync(string FSToken, string Type, string Path, long PageNumber, int DesiredImageHeight, int DesiredImageWidth, int ZoomPercent) {
            return base.Channel.FileShareItemImageAsync(FSToken, Type, Path, PageNumber, DesiredImageHeight, DesiredImageWidth, ZoomPercent);
        }
        
        public IndexedItemPropertiesResult FileShareIndexedItemProperties(string FSToken, string Path) {
            return base.Channel.FileShareIndexedItemProperties(FSToken, Path);
        }
        
        public System.Threading.Tasks.Task<IndexedItemPropertiesResult> FileShareIndexedItemPropertiesAsync(string FSToken, string Path) {
            return base.Channel.FileShareIndexedItemPropertiesAsync(FSToken, Path);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FileShareRequestDocIndexingResponse SyncAPISoap.FileShareRequestDocIndexing(FileShareRequestDocIndexingRequest request) {
            return base.Channel.FileShareRequestDocIndexing(request);
        }
        
        public DocIndexingResult FileShareRequestDocIndexing(string FSToken, ItemToIndex[] ItemsToIndex) {
            FileShareRequestDocIndexingRequest inValue = new FileShareRequestDocIndexingRequest();
            inValue.FSToken = FSToken;
            inValue.ItemsToIndex = ItemsToIndex;
            FileShareRequestDocIndexingResponse retVal = ((SyncAPISoap)(this)).FileShareRequestDocIndexing(inValue);
            return retVal.DocIndexingResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FileShareRequestDocIndexingResponse> SyncAPISoap.FileShareRequestDocIndexingAsync(FileShareRequestDocIndexingRequest request) {
            return base.Channel.FileShareRequestDocIndexingAsync(request);
        }
        
        public System.Threading.Tasks.Task<FileShareRequestDocIndexingResponse> FileShareRequestDocIndexingAsync(string FSToken, ItemToIndex[] ItemsToIndex) {
            FileShareRequestDocIndexingRequest inValue = new FileShareRequestDocIndexingRequest();
            inValue.FSToken = FSToken;
            inValue.ItemsToIndex = ItemsToIndex;
            return ((SyncAPISoap)(this)).FileShareRequestDocIndexingAsync(inValue);
        }
    }
}
