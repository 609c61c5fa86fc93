namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ChunkUpload", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class ChunkUploadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=1)]
        public string Path;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ChunkData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=3)]
        public long Offset;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=4)]
        public int BytesRead;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=5)]
        public bool isLastChunk;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=6)]
        public string UploadToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastWriteTimeUtc;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> CreationTimeUtc;
        
        public ChunkUploadRequest() {
        }
        
        public ChunkUploadRequest(string Token, string Path, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk, string UploadToken, System.Nullable<System.DateTime> LastWriteTimeUtc, System.Nullable<System.DateTime> CreationTimeUtc) {
            this.Token = Token;
            this.Path = Path;
            this.ChunkData = ChunkData;
            this.Offset = Offset;
            this.BytesRead = BytesRead;
            this.isLastChunk = isLastChunk;
            this.UploadToken = UploadToken;
            this.LastWriteTimeUtc = LastWriteTimeUtc;
            this.CreationTimeUtc = CreationTimeUtc;
        }
    }
}
