// Stands in for the cloud service: starts the SyncAPI and the file service on 127.0.0.1 and runs
// until the process is ended (Ctrl+C or kill).
//
//   mono CloudService.exe <port> <client id> <user name> <password> <cloud folder>
using System;
using System.Threading;

namespace CloudService
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            long lClientID;
            int iPort;
            if (args.Length != 5 || !int.TryParse(args[0], out iPort) || !long.TryParse(args[1], out lClientID))
            {
                Console.Error.WriteLine("usage: CloudService.exe <port> <client id> <user name> <password> <cloud folder>");
                return 2;
            }

            CloudServiceHost.Start(iPort, args[1], args[2], args[3], args[4]);
            Console.WriteLine("SyncAPI:      " + CloudServiceHost.SyncAPIAddress);
            Console.WriteLine("File service: " + CloudServiceHost.FileServiceAddress);
            Console.WriteLine("Cloud folder: " + args[4]);

            // Serves until the process is ended (Ctrl+C or kill).
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
