namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AppendChunk", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class AppendChunkRequest {
        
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
        
        public AppendChunkRequest() {
        }
        
        public AppendChunkRequest(string Token, string Path, byte[] ChunkData, long Offset, int BytesRead, bool isLastChunk) {
            this.Token = Token;
            this.Path = Path;
            this.ChunkData = ChunkData;
            this.Offset = Offset;
            this.BytesRead = BytesRead;
            this.isLastChunk = isLastChunk;
        }
    }
}
