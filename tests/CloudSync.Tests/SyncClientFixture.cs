using System;
using System.IO;
using CloudSyncBase;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CloudSync.Tests
{
    /// <summary>
    /// Points LocalApplicationData (Mono reads XDG_DATA_HOME) and the sync root at a folder of
    /// the test run, and the service addresses at 127.0.0.1; removes the folder afterwards.
    /// </summary>
    public class SyncClientFixture : IDisposable
    {
        public string TestFolder { get; }

        public SyncClientFixture()
        {
            TestFolder = Path.Combine(Path.GetTempPath(), "CloudSyncTests" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(TestFolder, "appdata"));
            DefineString.DefaultEndpointURL = "http://127.0.0.1:9/API/";
            DefineString.DefaultSVC_HTTPURL = "http://127.0.0.1:9/SVC/";
            DefineString.DefaultSVC_TCPURL = "net.tcp://127.0.0.1:9/SVC/";
            DefineString.DefaultNTF_TCPURL = "net.tcp://127.0.0.1:9/NTF/";
            Logger.Initialize(DefineString.MainAppLoggerName);
        }

        public void Dispose()
        {
            try { Directory.Delete(TestFolder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("SyncClient")]
    public class SyncClientCollection : ICollectionFixture<SyncClientFixture>
    {
    }
}
