namespace CloudSync.TCPFileService {
    using System.ServiceModel;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RemoteFileInfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class RemoteFileInfo {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string AppUserName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int ClientID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool CompressionRequire;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string DeviceID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ErrorMessage;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string FileChecksum;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public System.DateTime FileCreationUTCDate;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string FileGuid;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public System.DateTime FileModifiedUTCDate;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string FileName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long FileSize;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public System.DateTime LocalItemEventDate;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public System.DateTime LocalUTCDate;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string MachineIPAddress;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string MachineName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long ServerFileID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long ServerFolderID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long StartPosition;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream FileByteStream;
        
        public RemoteFileInfo() {
        }
        
        public RemoteFileInfo(string AppUserName, int ClientID, bool CompressionRequire, string DeviceID, string ErrorMessage, string FileChecksum, System.DateTime FileCreationUTCDate, string FileGuid, System.DateTime FileModifiedUTCDate, string FileName, long FileSize, System.DateTime LocalItemEventDate, System.DateTime LocalUTCDate, string MachineIPAddress, string MachineName, long ServerFileID, long ServerFolderID, long StartPosition, System.IO.Stream FileByteStream) {
            this.AppUserName = AppUserName;
            this.ClientID = ClientID;
            this.CompressionRequire = CompressionRequire;
            this.DeviceID = DeviceID;
            this.ErrorMessage = ErrorMessage;
            this.FileChecksum = FileChecksum;
            this.FileCreationUTCDate = FileCreationUTCDate;
            this.FileGuid = FileGuid;
            this.FileModifiedUTCDate = FileModifiedUTCDate;
            this.FileName = FileName;
            this.FileSize = FileSize;
            this.LocalItemEventDate = LocalItemEventDate;
            this.LocalUTCDate = LocalUTCDate;
            this.MachineIPAddress = MachineIPAddress;
            this.MachineName = MachineName;
            this.ServerFileID = ServerFileID;
            this.ServerFolderID = ServerFolderID;
            this.StartPosition = StartPosition;
            this.FileByteStream = FileByteStream;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReturnFileInfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class ReturnFileInfo {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string CheckOutFilePath;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string CheckedOutBy;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public System.DateTime CheckedOutDate;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ErrorMessage;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string FileGUID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long ProcessID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long ServerFileID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long StartPosition;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int StatusCode;
        
        public ReturnFileInfo() {
        }
        
        public ReturnFileInfo(string CheckOutFilePath, string CheckedOutBy, System.DateTime CheckedOutDate, string ErrorMessage, string FileGUID, long ProcessID, long ServerFileID, long StartPosition, int StatusCode) {
            this.CheckOutFilePath = CheckOutFilePath;
            this.CheckedOutBy = CheckedOutBy;
            this.CheckedOutDate = CheckedOutDate;
            this.ErrorMessage = ErrorMessage;
            this.FileGUID = FileGUID;
            this.ProcessID = ProcessID;
            this.ServerFileID = ServerFileID;
            this.StartPosition = StartPosition;
            this.StatusCode = StatusCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TCPFileService.IFileService")]
    public interface IFileService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileService/GetServerFileDetails", ReplyAction="http://tempuri.org/IFileService/GetServerFileDetailsResponse")]
        CloudSync.TCPFileService.DownloadServerResult GetServerFileDetails(CloudSync.TCPFileService.DownloadServerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileService/SyncDownloadPreInit", ReplyAction="http://tempuri.org/IFileService/SyncDownloadPreInitResponse")]
        CloudSync.TCPFileService.DownloadServerResult SyncDownloadPreInit(CloudSync.TCPFileService.DownloadServerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileService/SyncDownloadResume", ReplyAction="http://tempuri.org/IFileService/SyncDownloadResumeResponse")]
        CloudSync.TCPFileService.DownloadServerResult SyncDownloadResume(CloudSync.TCPFileService.DownloadServerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileService/DownloadFile", ReplyAction="http://tempuri.org/IFileService/DownloadFileResponse")]
        CloudSync.TCPFileService.DownloadResult DownloadFile(CloudSync.TCPFileService.DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileService/UploadFile", ReplyAction="http://tempuri.org/IFileService/UploadFileResponse")]
        CloudSync.TCPFileService.ReturnFileInfo UploadFile(CloudSync.TCPFileService.RemoteFileInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileService/CheckConnection", ReplyAction="http://tempuri.org/IFileService/CheckConnectionResponse")]
        int CheckConnection();
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadServerRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadServerRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string FileGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string FilePath;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string IPAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public long ServerFileID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string Token;
        
        public DownloadServerRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadServerResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadServerResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string ErrorMessage;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string FileCheckSum;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public bool FileCompressible;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public System.DateTime FileCreatedDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string FileGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public System.DateTime FileLastEventDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public long FileLength;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public System.DateTime FileModifiedDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public string FilePath;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public long ProcessID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public System.DateTime ServerDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=11)]
        public int StatusCode;
        
        public DownloadServerResult() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string AppUserName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int ClientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public bool CompressionRequire;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string FileGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string FileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public long FileSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public long StartPosition;
        
        public DownloadRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadResult {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool CompressionRequire;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ErrorMessage;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream FileByteStream;
        
        public DownloadResult() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class FileServiceClient : System.ServiceModel.ClientBase<CloudSync.TCPFileService.IFileService>, CloudSync.TCPFileService.IFileService {
        
        public FileServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloudSync.TCPFileService.DownloadServerResult CloudSync.TCPFileService.IFileService.GetServerFileDetails(CloudSync.TCPFileService.DownloadServerRequest request) {
            return base.Channel.GetServerFileDetails(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloudSync.TCPFileService.DownloadServerResult CloudSync.TCPFileService.IFileService.SyncDownloadPreInit(CloudSync.TCPFileService.DownloadServerRequest request) {
            return base.Channel.SyncDownloadPreInit(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloudSync.TCPFileService.DownloadServerResult CloudSync.TCPFileService.IFileService.SyncDownloadResume(CloudSync.TCPFileService.DownloadServerRequest request) {
            return base.Channel.SyncDownloadResume(request);
        }
        
        public CloudSync.TCPFileService.DownloadResult DownloadFile(CloudSync.TCPFileService.DownloadRequest request) {
            return base.Channel.DownloadFile(request);
        }
        
        public CloudSync.TCPFileService.ReturnFileInfo UploadFile(CloudSync.TCPFileService.RemoteFileInfo request) {
            return base.Channel.UploadFile(request);
        }
        
        public int CheckConnection() {
            return base.Channel.CheckConnection();
        }
    }
}
