using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.ServiceModel;

namespace CloudSync.Cloud2LocalNotificationService {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class NotificationClientServiceClient : System.ServiceModel.ClientBase<INotificationClientService>, INotificationClientService {
        
        public NotificationClientServiceClient() {
        }
        
        public NotificationClientServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public NotificationClientServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NotificationClientServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NotificationClientServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }


        public void SendNotificationToDevice(int iClientID, string sUserName, EventDataType eventData) {
            base.Channel.SendNotificationToDevice(iClientID, sUserName, @eventData);
        }
        
        public System.Threading.Tasks.Task SendNotificationToDeviceAsync(int iClientID, string sUserName, EventDataType eventData) {
            return base.Channel.SendNotificationToDeviceAsync(iClientID, sUserName, @eventData);
        }
        
        
        public string[] GetAllRegisteredDevices() {
            return base.Channel.GetAllRegisteredDevices();
        }
        
        public System.Threading.Tasks.Task<string[]> GetAllRegisteredDevicesAsync() {
            return base.Channel.GetAllRegisteredDevicesAsync();
        }
        
        
        public void UnsubscribeDevice(int iClientID, string sUserName, string sDeviceId) {
            base.Channel.UnsubscribeDevice(iClientID, sUserName, sDeviceId);
        }
        
        public System.Threading.Tasks.Task UnsubscribeDeviceAsync(int iClientID, string sUserName, string sDeviceId) {
            return base.Channel.UnsubscribeDeviceAsync(iClientID, sUserName, sDeviceId);
        }
    }
}
