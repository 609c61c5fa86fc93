namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class ChangeListParameter : SyncParameter {
        
        private short changeTypeField;
        
        private System.DateTime localDateField;
        
        private long[] fileExceptionListField;
        
        private long[] folderExceptionListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public short ChangeType {
            get {
                return this.changeTypeField;
            }
            set {
                this.changeTypeField = value;
                this.RaisePropertyChanged("ChangeType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime LocalDate {
            get {
                return this.localDateField;
            }
            set {
                this.localDateField = value;
                this.RaisePropertyChanged("LocalDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public long[] FileExceptionList {
            get {
                return this.fileExceptionListField;
            }
            set {
                this.fileExceptionListField = value;
                this.RaisePropertyChanged("FileExceptionList");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        public long[] FolderExceptionList {
            get {
                return this.folderExceptionListField;
            }
            set {
                this.folderExceptionListField = value;
                this.RaisePropertyChanged("FolderExceptionList");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class CheckConnectionParameter : SyncParameter {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class FSLinkParameter : SyncParameter {
        
        private ItemDetails[] eLinkItemsField;
        
        private string recipientsEmailAddressesField;
        
        private string sendEmailField;
        
        private string elinkPassWordField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public ItemDetails[] ELinkItems {
            get {
                return this.eLinkItemsField;
            }
            set {
                this.eLinkItemsField = value;
                this.RaisePropertyChanged("ELinkItems");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RecipientsEmailAddresses {
            get {
                return this.recipientsEmailAddressesField;
            }
            set {
                this.recipientsEmailAddressesField = value;
                this.RaisePropertyChanged("RecipientsEmailAddresses");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string SendEmail {
            get {
                return this.sendEmailField;
            }
            set {
                this.sendEmailField = value;
                this.RaisePropertyChanged("SendEmail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ElinkPassWord {
            get {
                return this.elinkPassWordField;
            }
            set {
                this.elinkPassWordField = value;
                this.RaisePropertyChanged("ElinkPassWord");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class GetAllSyncItemParameter : SyncParameter {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class GetClientIDParameter : SyncParameter {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class GetCompanyDetailsParameter : SyncParameter {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class GetDeviceIDParameter : SyncParameter {
        
        private int previousUserClientIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int PreviousUserClientID {
            get {
                return this.previousUserClientIDField;
            }
            set {
                this.previousUserClientIDField = value;
                this.RaisePropertyChanged("PreviousUserClientID");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class GetLatestAppVersionParameter : SyncParameter {
        
        private ApplicationType applicationField;
        
        private AppPlatformType applicationPlatformField;
        
        private ProcessorArchitectureType processorArchitectureField;
        
        private double majorVersionField;
        
        private double minorVersionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ApplicationType Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
                this.RaisePropertyChanged("Application");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AppPlatformType ApplicationPlatform {
            get {
                return this.applicationPlatformField;
            }
            set {
                this.applicationPlatformField = value;
                this.RaisePropertyChanged("ApplicationPlatform");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ProcessorArchitectureType ProcessorArchitecture {
            get {
                return this.processorArchitectureField;
            }
            set {
                this.processorArchitectureField = value;
                this.RaisePropertyChanged("ProcessorArchitecture");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public double MajorVersion {
            get {
                return this.majorVersionField;
            }
            set {
                this.majorVersionField = value;
                this.RaisePropertyChanged("MajorVersion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public double MinorVersion {
            get {
                return this.minorVersionField;
            }
            set {
                this.minorVersionField = value;
                this.RaisePropertyChanged("MinorVersion");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class ReIndexDeviceParameter : SyncParameter {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class SendFRLinkParameter : SyncParameter {
        
        private string folderPathField;
        
        private string recipientsEmailAddressesField;
        
        private string sendEmailField;
        
        private string emailAsSenderField;
        
        private string subjectField;
        
        private string emailBodyField;
        
        private GetDropBoxDefaultsResult dropBoxDefaultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FolderPath {
            get {
                return this.folderPathField;
            }
            set {
                this.folderPathField = value;
                this.RaisePropertyChanged("FolderPath");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RecipientsEmailAddresses {
            get {
                return this.recipientsEmailAddressesField;
            }
            set {
                this.recipientsEmailAddressesField = value;
                this.RaisePropertyChanged("RecipientsEmailAddresses");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string SendEmail {
            get {
                return this.sendEmailField;
            }
            set {
                this.sendEmailField = value;
                this.RaisePropertyChanged("SendEmail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string EmailAsSender {
            get {
                return this.emailAsSenderField;
            }
            set {
                this.emailAsSenderField = value;
                this.RaisePropertyChanged("EmailAsSender");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
                this.RaisePropertyChanged("Subject");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string EmailBody {
            get {
                return this.emailBodyField;
            }
            set {
                this.emailBodyField = value;
                this.RaisePropertyChanged("EmailBody");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public GetDropBoxDefaultsResult DropBoxDefault {
            get {
                return this.dropBoxDefaultField;
            }
            set {
                this.dropBoxDefaultField = value;
                this.RaisePropertyChanged("DropBoxDefault");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class SendFSLinkParameter : SyncParameter {
        
        private ItemDetails[] eLinkItemsField;
        
        private string recipientsEmailAddressesField;
        
        private string emailAsSenderField;
        
        private string subjectField;
        
        private string emailBodyField;
        
        private string elinkPassWordField;
        
        private GetELinkDefaultsResult elinkDefaultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public ItemDetails[] ELinkItems {
            get {
                return this.eLinkItemsField;
            }
            set {
                this.eLinkItemsField = value;
                this.RaisePropertyChanged("ELinkItems");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RecipientsEmailAddresses {
            get {
                return this.recipientsEmailAddressesField;
            }
            set {
                this.recipientsEmailAddressesField = value;
                this.RaisePropertyChanged("RecipientsEmailAddresses");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string EmailAsSender {
            get {
                return this.emailAsSenderField;
            }
            set {
                this.emailAsSenderField = value;
                this.RaisePropertyChanged("EmailAsSender");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
                this.RaisePropertyChanged("Subject");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string EmailBody {
            get {
                return this.emailBodyField;
            }
            set {
                this.emailBodyField = value;
                this.RaisePropertyChanged("EmailBody");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ElinkPassWord {
            get {
                return this.elinkPassWordField;
            }
            set {
                this.elinkPassWordField = value;
                this.RaisePropertyChanged("ElinkPassWord");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public GetELinkDefaultsResult ElinkDefault {
            get {
                return this.elinkDefaultField;
            }
            set {
                this.elinkDefaultField = value;
                this.RaisePropertyChanged("ElinkDefault");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class SyncFolderListParameter : SyncParameter {
        
        private bool isSSOUserField;
        
        private string machineIDField;
        
        private string mappingIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool IsSSOUser {
            get {
                return this.isSSOUserField;
            }
            set {
                this.isSSOUserField = value;
                this.RaisePropertyChanged("IsSSOUser");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string MachineID {
            get {
                return this.machineIDField;
            }
            set {
                this.machineIDField = value;
                this.RaisePropertyChanged("MachineID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string MappingID {
            get {
                return this.mappingIDField;
            }
            set {
                this.mappingIDField = value;
                this.RaisePropertyChanged("MappingID");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class SyncProtocolParameter : SyncParameter {
        
        private int communicationProtocolField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int CommunicationProtocol {
            get {
                return this.communicationProtocolField;
            }
            set {
                this.communicationProtocolField = value;
                this.RaisePropertyChanged("CommunicationProtocol");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class UpdateAppVersionInformationParameter : SyncParameter {
        
        private string appVersionInfoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string AppVersionInfo {
            get {
                return this.appVersionInfoField;
            }
            set {
                this.appVersionInfoField = value;
                this.RaisePropertyChanged("AppVersionInfo");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public partial class SSOUserParameter : SyncParameter {
        
        private string machineIDField;
        
        private string mappingIDField;
        
        private string clientIDField;
        
        private string userNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MachineID {
            get {
                return this.machineIDField;
            }
            set {
                this.machineIDField = value;
                this.RaisePropertyChanged("MachineID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string MappingID {
            get {
                return this.mappingIDField;
            }
            set {
                this.mappingIDField = value;
                this.RaisePropertyChanged("MappingID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ClientID {
            get {
                return this.clientIDField;
            }
            set {
                this.clientIDField = value;
                this.RaisePropertyChanged("ClientID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
                this.RaisePropertyChanged("UserName");
            }
        }
    }
}
