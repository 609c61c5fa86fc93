namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMediaStream", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class GetMediaStreamRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=1)]
        public string FilePath;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MediaType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=3)]
        public int ResolutionWidth;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=4)]
        public int ProcessId;
        
        public GetMediaStreamRequest() {
        }
        
        public GetMediaStreamRequest(string Token, string FilePath, string MediaType, int ResolutionWidth, int ProcessId) {
            this.Token = Token;
            this.FilePath = FilePath;
            this.MediaType = MediaType;
            this.ResolutionWidth = ResolutionWidth;
            this.ProcessId = ProcessId;
        }
    }
}
