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
}
