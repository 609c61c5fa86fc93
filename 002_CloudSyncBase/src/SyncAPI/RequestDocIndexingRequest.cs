namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RequestDocIndexing", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class RequestDocIndexingRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false)]
        public ItemToIndex[] ItemsToIndex;
        
        public RequestDocIndexingRequest() {
        }
        
        public RequestDocIndexingRequest(string Token, ItemToIndex[] ItemsToIndex) {
            this.Token = Token;
            this.ItemsToIndex = ItemsToIndex;
        }
    }
}
