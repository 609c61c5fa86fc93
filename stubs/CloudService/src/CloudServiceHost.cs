// Stands in for the cloud service's hosting: the SyncAPI at
// http://127.0.0.1:<port>/API/SyncApp/SyncAPI.asmx and the file service at
// http://127.0.0.1:<port>/SVC/fileService.svc, served with WCF's ServiceHost over BasicHttpBinding.
// Started by Program or, in process, by tests.
using System;
using System.ServiceModel;

namespace CloudService
{
    public static class CloudServiceHost
    {
        private static ServiceHost mobjSyncAPIHost;
        private static ServiceHost mobjFileServiceHost;

        /// <summary>Address a client's DefineString.DefaultEndpointURL takes ("http://127.0.0.1:port/API/").</summary>
        public static string EndpointURL { get; private set; }
        /// <summary>Address a client's DefineString.DefaultSVC_HTTPURL takes ("http://127.0.0.1:port/SVC/").</summary>
        public static string SVCHttpURL { get; private set; }
        public static string SyncAPIAddress { get { return EndpointURL + "SyncApp/SyncAPI.asmx"; } }
        public static string FileServiceAddress { get { return SVCHttpURL + "fileService.svc"; } }
        /// <summary>Full path of the folder holding the cloud's copy.</summary>
        public static string CloudFolder { get; private set; }

        /// <summary>Serves the one account (client id, user name, password) and the cloud's copy kept in sCloudFolder.</summary>
        public static void Start(int iPort, string sClientID, string sUserName, string sPassword, string sCloudFolder)
        {
            Stop();
            CloudStore objStore = new CloudStore(long.Parse(sClientID), sUserName, sPassword, sCloudFolder);
            CloudFolder = System.IO.Path.GetFullPath(sCloudFolder);
            EndpointURL = string.Format("http://127.0.0.1:{0}/API/", iPort);
            SVCHttpURL = string.Format("http://127.0.0.1:{0}/SVC/", iPort);

            BasicHttpBinding objSyncAPIBinding = new BasicHttpBinding();
            objSyncAPIBinding.MaxReceivedMessageSize = int.MaxValue;
            objSyncAPIBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            objSyncAPIBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            mobjSyncAPIHost = new ServiceHost(new SyncAPIService(objStore));
            ReportFaults(mobjSyncAPIHost);
            mobjSyncAPIHost.AddServiceEndpoint(typeof(ISyncAPIService), objSyncAPIBinding, SyncAPIAddress);
            mobjSyncAPIHost.Open();

            // Streamed, as the client's file service binding (CloudAccess.GetHTTPBindObject).
            BasicHttpBinding objFileBinding = new BasicHttpBinding();
            objFileBinding.TransferMode = TransferMode.Streamed;
            objFileBinding.MaxReceivedMessageSize = long.MaxValue;
            objFileBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            objFileBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            objFileBinding.SendTimeout = objFileBinding.ReceiveTimeout = TimeSpan.FromHours(8);
            mobjFileServiceHost = new ServiceHost(new FileService(objStore));
            ReportFaults(mobjFileServiceHost);
            mobjFileServiceHost.AddServiceEndpoint(typeof(CloudSync.TCPFileService.IFileService), objFileBinding, FileServiceAddress);
            mobjFileServiceHost.Open();
        }

        /// <summary>A fault of the stand-in reaches the client with its exception's text.</summary>
        private static void ReportFaults(ServiceHost objHost)
        {
            System.ServiceModel.Description.ServiceDebugBehavior objDebug = objHost.Description.Behaviors.Find<System.ServiceModel.Description.ServiceDebugBehavior>();
            if (objDebug == null)
            {
                objDebug = new System.ServiceModel.Description.ServiceDebugBehavior();
                objHost.Description.Behaviors.Add(objDebug);
            }
            objDebug.IncludeExceptionDetailInFaults = true;
        }

        public static void Stop()
        {
            foreach (ServiceHost objHost in new[] { mobjSyncAPIHost, mobjFileServiceHost })
            {
                if (objHost != null && objHost.State == CommunicationState.Opened)
                {
                    objHost.Close();
                }
                else if (objHost != null)
                {
                    objHost.Abort();
                }
            }
            mobjSyncAPIHost = mobjFileServiceHost = null;
        }
    }
}
