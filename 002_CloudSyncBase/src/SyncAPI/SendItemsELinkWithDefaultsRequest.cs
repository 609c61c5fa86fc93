namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendItemsELinkWithDefaults", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class SendItemsELinkWithDefaultsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false)]
        public ItemDetails[] ELinkItems;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=2)]
        public string RecipientsEmailAddresses;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=3)]
        public string SendEmail;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=4)]
        public string ElinkPassWord;
        
        public SendItemsELinkWithDefaultsRequest() {
        }
        
        public SendItemsELinkWithDefaultsRequest(string Token, ItemDetails[] ELinkItems, string RecipientsEmailAddresses, string SendEmail, string ElinkPassWord) {
            this.Token = Token;
            this.ELinkItems = ELinkItems;
            this.RecipientsEmailAddresses = RecipientsEmailAddresses;
            this.SendEmail = SendEmail;
            this.ElinkPassWord = ElinkPassWord;
        }
    }
}
