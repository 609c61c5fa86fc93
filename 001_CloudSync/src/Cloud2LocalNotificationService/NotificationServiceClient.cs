using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace CloudSync.Cloud2LocalNotificationService {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class NotificationServiceClient : System.ServiceModel.DuplexClientBase<INotificationService>, INotificationService {
        
        public NotificationServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public void SubscribeDevice(int iClientID, string sUserName, string sDeviceId, string sNotificationKey) {
            base.Channel.SubscribeDevice(iClientID, sUserName, sDeviceId, sNotificationKey);
        }
        
        public System.Threading.Tasks.Task SubscribeDeviceAsync(int iClientID, string sUserName, string sDeviceId, string sNotificationKey) {
            return base.Channel.SubscribeDeviceAsync(iClientID, sUserName, sDeviceId, sNotificationKey);
        }
        
        public bool IsChannelAlive(string sDeviceId) {
            return base.Channel.IsChannelAlive(sDeviceId);
        }
        
        public System.Threading.Tasks.Task<bool> IsChannelAliveAsync(string sDeviceId) {
            return base.Channel.IsChannelAliveAsync(sDeviceId);
        }
    }
}
