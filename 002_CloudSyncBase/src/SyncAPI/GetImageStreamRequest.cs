namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetImageStream", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public class GetImageStreamRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=1)]
        public string ImagePath;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SizeType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=3)]
        public int Width;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=4)]
        public int Height;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=5)]
        public int Zoom;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=6)]
        public int RotateDegree;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=7)]
        public int PageNum;
        
        public GetImageStreamRequest() {
        }
        
        public GetImageStreamRequest(string Token, string ImagePath, string SizeType, int Width, int Height, int Zoom, int RotateDegree, int PageNum) {
            this.Token = Token;
            this.ImagePath = ImagePath;
            this.SizeType = SizeType;
            this.Width = Width;
            this.Height = Height;
            this.Zoom = Zoom;
            this.RotateDegree = RotateDegree;
            this.PageNum = PageNum;
        }
    }
}
