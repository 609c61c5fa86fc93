using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ServiceModel;

namespace CloudSync.CloudSync_SyncAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class SubmitSyncLogParameter : SyncParameter
    {

        private string aPIKeyField;

        private string folderAccessKeyField;

        private string fileNameField;

        private byte[] chunkDataField;

        private long offsetField;

        private int bytesReadField;

        private bool isLastChunkField;

        private string uploadTokenField;

        private System.Nullable<System.DateTime> lastWriteTimeUtcField;

        private System.Nullable<System.DateTime> creationTimeUtcField;
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]

        public string APIKey
        {
            get
            {
                return this.aPIKeyField;
            }
            set
            {
                this.aPIKeyField = value;
                this.RaisePropertyChanged("APIKey");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]

        public string FolderAccessKey
        {
            get
            {
                return this.folderAccessKeyField;
            }
            set
            {
                this.folderAccessKeyField = value;
                this.RaisePropertyChanged("FolderAccessKey");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]

        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
                this.RaisePropertyChanged("FileName");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary", Order = 3)]

        public byte[] ChunkData
        {
            get
            {
                return this.chunkDataField;
            }
            set
            {
                this.chunkDataField = value;
                this.RaisePropertyChanged("ChunkData");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]

        public long Offset
        {
            get
            {
                return this.offsetField;
            }
            set
            {
                this.offsetField = value;
                this.RaisePropertyChanged("Offset");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]

        public int BytesRead
        {
            get
            {
                return this.bytesReadField;
            }
            set
            {
                this.bytesReadField = value;
                this.RaisePropertyChanged("BytesRead");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]

        public bool IsLastChunk
        {
            get
            {
                return this.isLastChunkField;
            }
            set
            {
                this.isLastChunkField = value;
                this.RaisePropertyChanged("IsLastChunk");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]

        public string UploadToken
        {
            get
            {
                return this.uploadTokenField;
            }
            set
            {
                this.uploadTokenField = value;
                this.RaisePropertyChanged("UploadToken");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true, Order = 8)]

        public System.Nullable<System.DateTime> LastWriteTimeUtc
        {
            get
            {
                return this.lastWriteTimeUtcField;
            }
            set
            {
                this.lastWriteTimeUtcField = value;
                this.RaisePropertyChanged("LastWriteTimeUtc");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true, Order = 9)]

        public System.Nullable<System.DateTime> CreationTimeUtc
        {
            get
            {
                return this.creationTimeUtcField;
            }
            set
            {
                this.creationTimeUtcField = value;
                this.RaisePropertyChanged("CreationTimeUtc");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class SyncPreInitDownloadParameter : SyncParameter
    {

        private long serverFileIDField;

        private string filePathField;

        private string fileGUIDField;

        private bool fileCompressionModeField;

        private string machineNameField;

        private long fileSizeField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public long ServerFileID
        {
            get
            {
                return this.serverFileIDField;
            }
            set
            {
                this.serverFileIDField = value;
                this.RaisePropertyChanged("ServerFileID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string FilePath
        {
            get
            {
                return this.filePathField;
            }
            set
            {
                this.filePathField = value;
                this.RaisePropertyChanged("FilePath");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string FileGUID
        {
            get
            {
                return this.fileGUIDField;
            }
            set
            {
                this.fileGUIDField = value;
                this.RaisePropertyChanged("FileGUID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public bool FileCompressionMode
        {
            get
            {
                return this.fileCompressionModeField;
            }
            set
            {
                this.fileCompressionModeField = value;
                this.RaisePropertyChanged("FileCompressionMode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string MachineName
        {
            get
            {
                return this.machineNameField;
            }
            set
            {
                this.machineNameField = value;
                this.RaisePropertyChanged("MachineName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public long FileSize
        {
            get
            {
                return this.fileSizeField;
            }
            set
            {
                this.fileSizeField = value;
                this.RaisePropertyChanged("FileSize");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class SyncBackEndUploadPreInit : SyncParameter
    {

        private long processIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public long ProcessID
        {
            get
            {
                return this.processIDField;
            }
            set
            {
                this.processIDField = value;
                this.RaisePropertyChanged("ProcessID");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class SyncPreInitUploadParameter : SyncParameter
    {

        private string fileNameField;

        private long serverFileIDField;

        private long localFileSizeField;

        private long serverFolderIDField;

        private string fileGuidField;

        private string fileChecksumField;

        private string machineNameField;

        private System.DateTime createdDateField;

        private System.DateTime modifiedDateField;

        private System.DateTime fileLastEventDateField;

        private System.DateTime clientLocalDateField;

        private bool fileCompressionModeField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
                this.RaisePropertyChanged("FileName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public long ServerFileID
        {
            get
            {
                return this.serverFileIDField;
            }
            set
            {
                this.serverFileIDField = value;
                this.RaisePropertyChanged("ServerFileID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public long LocalFileSize
        {
            get
            {
                return this.localFileSizeField;
            }
            set
            {
                this.localFileSizeField = value;
                this.RaisePropertyChanged("LocalFileSize");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public long ServerFolderID
        {
            get
            {
                return this.serverFolderIDField;
            }
            set
            {
                this.serverFolderIDField = value;
                this.RaisePropertyChanged("ServerFolderID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string FileGuid
        {
            get
            {
                return this.fileGuidField;
            }
            set
            {
                this.fileGuidField = value;
                this.RaisePropertyChanged("FileGuid");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string FileChecksum
        {
            get
            {
                return this.fileChecksumField;
            }
            set
            {
                this.fileChecksumField = value;
                this.RaisePropertyChanged("FileChecksum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string MachineName
        {
            get
            {
                return this.machineNameField;
            }
            set
            {
                this.machineNameField = value;
                this.RaisePropertyChanged("MachineName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public System.DateTime CreatedDate
        {
            get
            {
                return this.createdDateField;
            }
            set
            {
                this.createdDateField = value;
                this.RaisePropertyChanged("CreatedDate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public System.DateTime ModifiedDate
        {
            get
            {
                return this.modifiedDateField;
            }
            set
            {
                this.modifiedDateField = value;
                this.RaisePropertyChanged("ModifiedDate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public System.DateTime FileLastEventDate
        {
            get
            {
                return this.fileLastEventDateField;
            }
            set
            {
                this.fileLastEventDateField = value;
                this.RaisePropertyChanged("FileLastEventDate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public System.DateTime ClientLocalDate
        {
            get
            {
                return this.clientLocalDateField;
            }
            set
            {
                this.clientLocalDateField = value;
                this.RaisePropertyChanged("ClientLocalDate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public bool FileCompressionMode
        {
            get
            {
                return this.fileCompressionModeField;
            }
            set
            {
                this.fileCompressionModeField = value;
                this.RaisePropertyChanged("FileCompressionMode");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class ProcessHeaderChangeParameter : SyncParameter
    {

        private SyncFolder[] pathListField;

        [System.Xml.Serialization.XmlArrayAttribute(Order = 0)]
        public SyncFolder[] PathList
        {
            get
            {
                return this.pathListField;
            }
            set
            {
                this.pathListField = value;
                this.RaisePropertyChanged("PathList");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class AddSyncFolderParameter : SyncParameter
    {

        private string deviceNameField;

        private short syncDirectionField;

        private SyncItems[] allSyncSelectedItemsField;

        private string machineIDField;

        private string mappingIDField;

        private bool sSOUserField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string DeviceName
        {
            get
            {
                return this.deviceNameField;
            }
            set
            {
                this.deviceNameField = value;
                this.RaisePropertyChanged("DeviceName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public short SyncDirection
        {
            get
            {
                return this.syncDirectionField;
            }
            set
            {
                this.syncDirectionField = value;
                this.RaisePropertyChanged("SyncDirection");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 2)]
        public SyncItems[] AllSyncSelectedItems
        {
            get
            {
                return this.allSyncSelectedItemsField;
            }
            set
            {
                this.allSyncSelectedItemsField = value;
                this.RaisePropertyChanged("AllSyncSelectedItems");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string MachineID
        {
            get
            {
                return this.machineIDField;
            }
            set
            {
                this.machineIDField = value;
                this.RaisePropertyChanged("MachineID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string MappingID
        {
            get
            {
                return this.mappingIDField;
            }
            set
            {
                this.mappingIDField = value;
                this.RaisePropertyChanged("MappingID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public bool SSOUser
        {
            get
            {
                return this.sSOUserField;
            }
            set
            {
                this.sSOUserField = value;
                this.RaisePropertyChanged("SSOUser");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class RequestFullSyncParameter : SyncParameter
    {

        private long folderIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public long FolderID
        {
            get
            {
                return this.folderIDField;
            }
            set
            {
                this.folderIDField = value;
                this.RaisePropertyChanged("FolderID");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class SyncLocalItemParameter : SyncParameter
    {

        private System.DateTime localDateTimeField;

        private ClientFileItem[] changedFileListField;

        private ClientFolderItem[] changedFolderListField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public System.DateTime LocalDateTime
        {
            get
            {
                return this.localDateTimeField;
            }
            set
            {
                this.localDateTimeField = value;
                this.RaisePropertyChanged("LocalDateTime");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 1)]
        public ClientFileItem[] ChangedFileList
        {
            get
            {
                return this.changedFileListField;
            }
            set
            {
                this.changedFileListField = value;
                this.RaisePropertyChanged("ChangedFileList");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 2)]
        public ClientFolderItem[] ChangedFolderList
        {
            get
            {
                return this.changedFolderListField;
            }
            set
            {
                this.changedFolderListField = value;
                this.RaisePropertyChanged("ChangedFolderList");
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class SyncCompleteParameter : SyncParameter
    {

        private System.DateTime syncEndDateField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public System.DateTime SyncEndDate
        {
            get
            {
                return this.syncEndDateField;
            }
            set
            {
                this.syncEndDateField = value;
                this.RaisePropertyChanged("SyncEndDate");
            }
        }
    }

    [MessageContract(WrapperName = "AccountLogin", WrapperNamespace = "http://api.syncvault.example/", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class AccountLoginRequest
    {

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 0)]
        public string APIKey;

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 1)]
        public long OrgID;

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 2)]
        public string UserName;

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 3)]
        public string Password;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 4)]
        public string AllowedIPList;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 5)]
        public string ClientEncryptParam;

        public AccountLoginRequest()
        {
        }

        public AccountLoginRequest(string APIKey, long OrgID, string UserName, string Password, string AllowedIPList, string ClientEncryptParam)
        {
            this.APIKey = APIKey;
            this.OrgID = OrgID;
            this.UserName = UserName;
            this.Password = Password;
            this.AllowedIPList = AllowedIPList;
            this.ClientEncryptParam = ClientEncryptParam;
        }
    }

    [MessageContract(WrapperName = "Login", WrapperNamespace = "http://api.syncvault.example/", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class LoginRequest
    {

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 0)]
        public long OrgID;

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 1)]
        public string UserName;

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 2)]
        public string Password;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 3)]
        public string AllowedIPList;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 4)]
        public string ClientEncryptParam;

        public LoginRequest()
        {
        }

        public LoginRequest(long OrgID, string UserName, string Password, string AllowedIPList, string ClientEncryptParam)
        {
            this.OrgID = OrgID;
            this.UserName = UserName;
            this.Password = Password;
            this.AllowedIPList = AllowedIPList;
            this.ClientEncryptParam = ClientEncryptParam;
        }
    }

    [MessageContract(WrapperName = "DeleteItems", WrapperNamespace = "http://api.syncvault.example/", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class DeleteItemsRequest
    {

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 0)]
        public string Token;

        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable = false)]
        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 1)]
        public ItemToDelete[] ItemsToDelete;

        public DeleteItemsRequest()
        {
        }

        public DeleteItemsRequest(string Token, ItemToDelete[] ItemsToDelete)
        {
            this.Token = Token;
            this.ItemsToDelete = ItemsToDelete;
        }
    }

    [MessageContract(WrapperName = "CutItems", WrapperNamespace = "http://api.syncvault.example/", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class CutItemsRequest
    {

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 0)]
        public string Token;

        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable = false)]
        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 1)]
        public ItemToCut[] ItemsToCut;

        public CutItemsRequest()
        {
        }

        public CutItemsRequest(string Token, ItemToCut[] ItemsToCut)
        {
            this.Token = Token;
            this.ItemsToCut = ItemsToCut;
        }
    }

    [MessageContract(WrapperName = "CopyItems", WrapperNamespace = "http://api.syncvault.example/", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class CopyItemsRequest
    {

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 0)]
        public string Token;

        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable = false)]
        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 1)]
        public ItemToCopy[] ItemsToCopy;

        public CopyItemsRequest()
        {
        }

        public CopyItemsRequest(string Token, ItemToCopy[] ItemsToCopy)
        {
            this.Token = Token;
            this.ItemsToCopy = ItemsToCopy;
        }
    }

    [MessageContract(WrapperName = "UploadFile", WrapperNamespace = "http://api.syncvault.example/", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class UploadFileRequest
    {

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 0)]
        public string Token;

        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 1)]
        public string Path;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        [MessageBodyMember(Namespace = "http://api.syncvault.example/", Order = 2)]
        public byte[] FileData;

        public UploadFileRequest()
        {
        }

        public UploadFileRequest(string Token, string Path, byte[] FileData)
        {
            this.Token = Token;
            this.Path = Path;
            this.FileData = FileData;
        }
    }
}
