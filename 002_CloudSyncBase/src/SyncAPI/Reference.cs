namespace CloudSync.CloudSync_SyncAPI {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadFileWithFolderAccessKey", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class UploadFileWithFolderAccessKeyRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public string APIKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=1)]
        public string FolderAccessKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=2)]
        public string FileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] FileData;
        
        public UploadFileWithFolderAccessKeyRequest() {
        }
        
        public UploadFileWithFolderAccessKeyRequest(string APIKey, string FolderAccessKey, string FileName, byte[] FileData) {
            this.APIKey = APIKey;
            this.FolderAccessKey = FolderAccessKey;
            this.FileName = FileName;
            this.FileData = FileData;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileShareRequestDocIndexing", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class FileShareRequestDocIndexingRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public string FSToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false)]
        public ItemToIndex[] ItemsToIndex;
        
        public FileShareRequestDocIndexingRequest() {
        }
        
        public FileShareRequestDocIndexingRequest(string FSToken, ItemToIndex[] ItemsToIndex) {
            this.FSToken = FSToken;
            this.ItemsToIndex = ItemsToIndex;
        }
    }
}
