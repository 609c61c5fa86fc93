namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ConvertImageToPDF", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class ConvertImageToPDFRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=1)]
        public string[] SourceImagePath;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=2)]
        public string DestinationPath;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=3)]
        public string PDFFileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=4)]
        public string PageFormatType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ImageHeight;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ImageWidth;
        
        public ConvertImageToPDFRequest() {
        }
        
        public ConvertImageToPDFRequest(string Token, string[] SourceImagePath, string DestinationPath, string PDFFileName, string PageFormatType, string ImageHeight, string ImageWidth) {
            this.Token = Token;
            this.SourceImagePath = SourceImagePath;
            this.DestinationPath = DestinationPath;
            this.PDFFileName = PDFFileName;
            this.PageFormatType = PageFormatType;
            this.ImageHeight = ImageHeight;
            this.ImageWidth = ImageWidth;
        }
    }
}
