namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AccountLoginResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class AccountLoginResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public LoginResult LoginResult;
        
        public AccountLoginResponse() {
        }
        
        public AccountLoginResponse(LoginResult LoginResult) {
            this.LoginResult = LoginResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class LoginResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public LoginResult LoginResult;
        
        public LoginResponse() {
        }
        
        public LoginResponse(LoginResult LoginResult) {
            this.LoginResult = LoginResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteItemsResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class DeleteItemsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public DeleteItemsResult DeleteItemsResult;
        
        public DeleteItemsResponse() {
        }
        
        public DeleteItemsResponse(DeleteItemsResult DeleteItemsResult) {
            this.DeleteItemsResult = DeleteItemsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CutItemsResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class CutItemsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public CutItemsResult CutItemsResult;
        
        public CutItemsResponse() {
        }
        
        public CutItemsResponse(CutItemsResult CutItemsResult) {
            this.CutItemsResult = CutItemsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CopyItemsResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class CopyItemsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public CopyItemsResult CopyItemsResult;
        
        public CopyItemsResponse() {
        }
        
        public CopyItemsResponse(CopyItemsResult CopyItemsResult) {
            this.CopyItemsResult = CopyItemsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadFileResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class UploadFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public UploadFileResult UploadFileResult;
        
        public UploadFileResponse() {
        }
        
        public UploadFileResponse(UploadFileResult UploadFileResult) {
            this.UploadFileResult = UploadFileResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AppendChunkWithFolderAccessKeyResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class AppendChunkWithFolderAccessKeyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public ChunkUploadResult ChunkUploadResult;
        
        public AppendChunkWithFolderAccessKeyResponse() {
        }
        
        public AppendChunkWithFolderAccessKeyResponse(ChunkUploadResult ChunkUploadResult) {
            this.ChunkUploadResult = ChunkUploadResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ChunkUploadResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class ChunkUploadResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public ChunkUploadResult ChunkUploadResult;
        
        public ChunkUploadResponse() {
        }
        
        public ChunkUploadResponse(ChunkUploadResult ChunkUploadResult) {
            this.ChunkUploadResult = ChunkUploadResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AppendChunkResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class AppendChunkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public AppendChunkResult AppendChunkResult;
        
        public AppendChunkResponse() {
        }
        
        public AppendChunkResponse(AppendChunkResult AppendChunkResult) {
            this.AppendChunkResult = AppendChunkResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RequestDocIndexingResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class RequestDocIndexingResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public DocIndexingResult DocIndexingResult;
        
        public RequestDocIndexingResponse() {
        }
        
        public RequestDocIndexingResponse(DocIndexingResult DocIndexingResult) {
            this.DocIndexingResult = DocIndexingResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendItemsELinkResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class SendItemsELinkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public SendElinkResult SendElinkResult;
        
        public SendItemsELinkResponse() {
        }
        
        public SendItemsELinkResponse(SendElinkResult SendElinkResult) {
            this.SendElinkResult = SendElinkResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AppendChunkGZipResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class AppendChunkGZipResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public AppendChunkResult AppendChunkResult;
        
        public AppendChunkGZipResponse() {
        }
        
        public AppendChunkGZipResponse(AppendChunkResult AppendChunkResult) {
            this.AppendChunkResult = AppendChunkResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendItemsELinkWithDefaultsResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class SendItemsELinkWithDefaultsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public SendElinkListResult SendElinkResult;
        
        public SendItemsELinkWithDefaultsResponse() {
        }
        
        public SendItemsELinkWithDefaultsResponse(SendElinkListResult SendElinkResult) {
            this.SendElinkResult = SendElinkResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMediaStreamResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class GetMediaStreamResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public GetMediaStreamResult GetMediaStreamResult;
        
        public GetMediaStreamResponse() {
        }
        
        public GetMediaStreamResponse(GetMediaStreamResult GetMediaStreamResult) {
            this.GetMediaStreamResult = GetMediaStreamResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ConvertImageToPDFResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class ConvertImageToPDFResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public ConvertImageToPDFResult ConvertImageToPDFResult;
        
        public ConvertImageToPDFResponse() {
        }
        
        public ConvertImageToPDFResponse(ConvertImageToPDFResult ConvertImageToPDFResult) {
            this.ConvertImageToPDFResult = ConvertImageToPDFResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetImageStreamResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class GetImageStreamResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public GetImageStreamResult GetImageResult;
        
        public GetImageStreamResponse() {
        }
        
        public GetImageStreamResponse(GetImageStreamResult GetImageResult) {
            this.GetImageResult = GetImageResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadFileWithFolderAccessKeyResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class UploadFileWithFolderAccessKeyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public UploadFileResult UploadFileResult;
        
        public UploadFileWithFolderAccessKeyResponse() {
        }
        
        public UploadFileWithFolderAccessKeyResponse(UploadFileResult UploadFileResult) {
            this.UploadFileResult = UploadFileResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileShareRequestDocIndexingResponse", WrapperNamespace="http://api.syncvault.example/", IsWrapped=true)]
    public partial class FileShareRequestDocIndexingResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://api.syncvault.example/", Order=0)]
        public DocIndexingResult DocIndexingResult;
        
        public FileShareRequestDocIndexingResponse() {
        }
        
        public FileShareRequestDocIndexingResponse(DocIndexingResult DocIndexingResult) {
            this.DocIndexingResult = DocIndexingResult;
        }
    }
}
