using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using CloudSync.CloudSync_SyncAPI;
using CloudSync.Helpers;
using CloudSyncBase;

namespace OverlayIcon.Tests
{
    /// <summary>
    /// A sync folder and the program's database as the program records them: root/Docs (the sync
    /// folder, server path \Docs\) with synced.txt, upload.txt (queued for upload), download.txt
    /// (queued for download), exception.txt (in an exception table) and new.txt (not recorded yet);
    /// outside/Docs/synced.txt beside the root; sync resumed. LocalApplicationData (Mono reads
    /// XDG_DATA_HOME) points into the test folder. OVERLAY_TEST_FOLDER, when set, names the test
    /// folder and keeps it afterwards, so ShellHost can be run on it (README).
    /// </summary>
    public class OverlayFixture : IDisposable
    {
        public string TestFolder { get; }
        public string RootPath { get; }
        private readonly bool mbKeep;

        public OverlayFixture()
        {
            string sKeep = Environment.GetEnvironmentVariable("OVERLAY_TEST_FOLDER");
            mbKeep = !string.IsNullOrEmpty(sKeep);
            TestFolder = mbKeep ? Path.GetFullPath(sKeep) : Path.Combine(Path.GetTempPath(), "OverlayIconTests" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(TestFolder, "appdata"));
            DefineString.DefaultEndpointURL = "http://127.0.0.1:9/API/";
            DefineString.DefaultSVC_HTTPURL = "http://127.0.0.1:9/SVC/";
            DefineString.DefaultSVC_TCPURL = "net.tcp://127.0.0.1:9/SVC/";
            DefineString.DefaultNTF_TCPURL = "net.tcp://127.0.0.1:9/NTF/";
            Logger.Initialize(DefineString.MainAppLoggerName);
            DbHandler.Instance.OpenConnection();

            // The fake app: a process named CloudSync
            Directory.CreateDirectory(Path.Combine(TestFolder, "bin"));
            File.Copy("/bin/sleep", Path.Combine(TestFolder, "bin", DefineString.AppName), true);

            RootPath = Path.Combine(TestFolder, "root") + Path.DirectorySeparatorChar;
            DirectoryInfo dinfo = Directory.CreateDirectory(Path.Combine(RootPath, "Docs"));
            foreach (string sName in new[] { "synced.txt", "upload.txt", "download.txt", "exception.txt", "new.txt" })
            {
                File.WriteAllText(Path.Combine(dinfo.FullName, sName), sName);
            }
            Directory.CreateDirectory(Path.Combine(TestFolder, "outside", "Docs"));
            File.WriteAllText(Path.Combine(TestFolder, "outside", "Docs", "synced.txt"), "x");

            // The sync folder as LaunchWindow sets it, the items as the local scan records them
            DbHandler.Instance.UpsertPreferenceValue(DbHandlerBase.PREF_ROOTPATH, RootPath);
            UtilsBase.msApplicationRootPath = RootPath;
            long lFolderID = DbHandler.Instance.UpsertLocalFolderItemDetails(0, true, ref dinfo);
            DbHandler.Instance.UpsertLocalFileItemDetails(lFolderID, new FileInfo(Path.Combine(dinfo.FullName, "synced.txt")), string.Empty, true);
            long lUploadID = DbHandler.Instance.UpsertLocalFileItemDetails(lFolderID, new FileInfo(Path.Combine(dinfo.FullName, "upload.txt")), string.Empty, true);
            long lDownloadID = DbHandler.Instance.UpsertLocalFileItemDetails(lFolderID, new FileInfo(Path.Combine(dinfo.FullName, "download.txt")), string.Empty, true);
            long lExceptionID = DbHandler.Instance.UpsertLocalFileItemDetails(lFolderID, new FileInfo(Path.Combine(dinfo.FullName, "exception.txt")), string.Empty, true);

            // Docs as the sync folder, recorded as Utils.GetSyncFolderList records the server's list
            Utils.Instance.UserSyncFolderList.PathList = new List<SyncFolder> {
                new SyncFolder { ID = 801, DeviceItemsListID = 801, UserName = "user", ServerPath = "\\Docs\\", LocalPath = "Docs", LocalPhysicalPath = string.Empty, Permission = 'W' } };
            DbHandler.Instance.InsertSyncFolder();

            // A cloud change of download.txt, recorded and queued as CloudToLocalSync does
            DbHandler.Instance.UpsertServerFolderItemDetails(801, "\\Docs\\", lFolderID, "C");
            DbHandler.Instance.UpsertServerFileItemDetails(902, 801, lDownloadID, "download.txt", "c2", 2, 902);
            DbHandler.Instance.UpsertDownloadEventQueue(902, 2);

            // upload.txt queued as DbHandler.UpsertUploadEventQueue queues a new item (that method
            // also reaches WPF, which Mono lacks, so its insert is made here)
            using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO UploadEventQueue (LocalItemID,Status,EventActionDate) VALUES (@LocalItemID,0,@EventActionDate)", DbHandler.Instance.mobjSqlConnection))
            {
                cmd.Parameters.Add("@LocalItemID", DbType.Int64).Value = lUploadID;
                cmd.Parameters.Add("@EventActionDate", DbType.Int64).Value = DateTime.UtcNow.Ticks;
                cmd.ExecuteNonQuery();
            }

            DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFile, lExceptionID, "es018: in use", Utils.ReprocessOption.Yes, false);

            // Resumed from the tray: SERVER_SYNC_PAUSED becomes "N"
            Utils.Instance.SyncPaused = false;
        }

        /// <summary>
        /// Starts the fake app; stop it with StopApp.
        /// </summary>
        public Process StartApp()
        {
            return Process.Start(new ProcessStartInfo(Path.Combine(TestFolder, "bin", DefineString.AppName), "600") { UseShellExecute = false });
        }

        public static void StopApp(Process objApp)
        {
            objApp.Kill();
            objApp.WaitForExit();
        }

        public void Dispose()
        {
            if (!mbKeep)
            {
                try { Directory.Delete(TestFolder, true); } catch (IOException) { }
            }
        }
    }
}
