namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendItemsELink", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class SendItemsELinkRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false)]
        public ItemDetails[] ELinkItems;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=2)]
        public string RecipientsEmailAddresses;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=3)]
        public string FolderView;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=4)]
        public int ShareDays;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=5)]
        public string RecordFileHistoryLog;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=6)]
        public string NotifyDownloadByEmail;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=7)]
        public string SendReadReceipt;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=8)]
        public string LinkInFileAttachment;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=9)]
        public string ReadOnlyPermission;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=10)]
        public int DownloadLimit;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=11)]
        public string DisplayWatermark;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=12)]
        public string WatermarkAtCenter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=13)]
        public string WatermarkAtBottom;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=14)]
        public string UserEmailAsSender;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=15)]
        public string EmailSubject;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=16)]
        public string EmailBody;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=17)]
        public string ElinkPassWord;
        
        public SendItemsELinkRequest() {
        }
        
        public SendItemsELinkRequest(string Token, ItemDetails[] ELinkItems, string RecipientsEmailAddresses, string FolderView, int ShareDays, string RecordFileHistoryLog, string NotifyDownloadByEmail, string SendReadReceipt, string LinkInFileAttachment, string ReadOnlyPermission, int DownloadLimit, string DisplayWatermark, string WatermarkAtCenter, string WatermarkAtBottom, string UserEmailAsSender, string EmailSubject, string EmailBody, string ElinkPassWord) {
            this.Token = Token;
            this.ELinkItems = ELinkItems;
            this.RecipientsEmailAddresses = RecipientsEmailAddresses;
            this.FolderView = FolderView;
            this.ShareDays = ShareDays;
            this.RecordFileHistoryLog = RecordFileHistoryLog;
            this.NotifyDownloadByEmail = NotifyDownloadByEmail;
            this.SendReadReceipt = SendReadReceipt;
            this.LinkInFileAttachment = LinkInFileAttachment;
            this.ReadOnlyPermission = ReadOnlyPermission;
            this.DownloadLimit = DownloadLimit;
            this.DisplayWatermark = DisplayWatermark;
            this.WatermarkAtCenter = WatermarkAtCenter;
            this.WatermarkAtBottom = WatermarkAtBottom;
            this.UserEmailAsSender = UserEmailAsSender;
            this.EmailSubject = EmailSubject;
            this.EmailBody = EmailBody;
            this.ElinkPassWord = ElinkPassWord;
        }
    }
}
