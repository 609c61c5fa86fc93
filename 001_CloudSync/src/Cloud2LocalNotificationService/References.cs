namespace CloudSync.Cloud2LocalNotificationService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Cloud2LocalNotificationService.INotificationClientService")]
    public interface INotificationClientService {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/INotificationClientService/SendNotificationToDevice")]
        void SendNotificationToDevice(int iClientID, string sUserName, CloudSync.Cloud2LocalNotificationService.EventDataType eventData);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/INotificationClientService/SendNotificationToDevice")]
        System.Threading.Tasks.Task SendNotificationToDeviceAsync(int iClientID, string sUserName, CloudSync.Cloud2LocalNotificationService.EventDataType eventData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotificationClientService/GetAllRegisteredDevices", ReplyAction="http://tempuri.org/INotificationClientService/GetAllRegisteredDevicesResponse")]
        string[] GetAllRegisteredDevices();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotificationClientService/GetAllRegisteredDevices", ReplyAction="http://tempuri.org/INotificationClientService/GetAllRegisteredDevicesResponse")]
        System.Threading.Tasks.Task<string[]> GetAllRegisteredDevicesAsync();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/INotificationClientService/UnsubscribeDevice")]
        void UnsubscribeDevice(int iClientID, string sUserName, string sDeviceId);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/INotificationClientService/UnsubscribeDevice")]
        System.Threading.Tasks.Task UnsubscribeDeviceAsync(int iClientID, string sUserName, string sDeviceId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Cloud2LocalNotificationService.INotificationService", CallbackContract=typeof(INotificationServiceCallback))]
    public interface INotificationService {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/INotificationService/SubscribeDevice")]
        void SubscribeDevice(int iClientID, string sUserName, string sDeviceId, string sNotificationKey);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/INotificationService/SubscribeDevice")]
        System.Threading.Tasks.Task SubscribeDeviceAsync(int iClientID, string sUserName, string sDeviceId, string sNotificationKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotificationService/IsChannelAlive", ReplyAction="http://tempuri.org/INotificationService/IsChannelAliveResponse")]
        bool IsChannelAlive(string sDeviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotificationService/IsChannelAlive", ReplyAction="http://tempuri.org/INotificationService/IsChannelAliveResponse")]
        System.Threading.Tasks.Task<bool> IsChannelAliveAsync(string sDeviceId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface INotificationServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/INotificationService/NotifyDevice")]
        void NotifyDevice(CloudSync.Cloud2LocalNotificationService.EventDataType eventData);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EventDataType", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class EventDataType : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ShouldSyncField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                this.ErrorMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShouldSync {
            get {
                return this.ShouldSyncField;
            }
            set {
                this.ShouldSyncField = value;
            }
        }
    }
}
