// Sign-in, the sync-folder choice, local changes sent up, file upload and download, and the
// cloud-to-local notification key of the program (001) run through its own client code
// (FenmeBex/CloudAccess, Helpers/TreeViewModel) against the cloud service stand-in
// (stubs/CloudService), hosted here on a free loopback port with a cloud folder of its own.
// The cloud change list is not here: the one method of the program that makes that call,
// CloudAccess.GetChageListForDevice, mentions App.Current (WPF) and cannot run under Mono.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CloudService;
using CloudSync.CloudSync_SyncAPI;
using CloudSync.FenmeBex;
using CloudSync.Helpers;
using CloudSync.TCPFileService;
using CloudSyncBase;
using Xunit;

namespace CloudSync.Tests
{
    /// <summary>
    /// One stand-in for the whole test run, with its cloud folder in the run's test folder.
    /// CloudAccess reads DefineString's addresses once, in its static constructor, so they are
    /// pointed at the stand-in before its first use (SyncClientFixture starts it first).
    /// </summary>
    internal static class CloudServiceFixture
    {
        public const long ClientID = 4711;
        public const string UserName = "alice";
        public const string Password = "s3cret";
        private static readonly object mobjLock = new object();
        private static bool mbStarted;

        public static string CloudFolder { get { return CloudServiceHost.CloudFolder; } }

        /// <summary>Starts the stand-in (a "Docs" folder with "Sub", "Other" and "a.txt" in it) and signs in.</summary>
        public static void Start(string sTestFolder)
        {
            lock (mobjLock)
            {
                if (mbStarted)
                {
                    return;
                }
                string sCloudFolder = Path.Combine(sTestFolder, "cloud");
                Directory.CreateDirectory(Path.Combine(sCloudFolder, "Docs", "Sub"));
                Directory.CreateDirectory(Path.Combine(sCloudFolder, "Docs", "Other"));
                File.WriteAllText(Path.Combine(sCloudFolder, "Docs", "a.txt"), "a");

                TcpListener objListener = new TcpListener(IPAddress.Loopback, 0);
                objListener.Start();
                int iPort = ((IPEndPoint)objListener.LocalEndpoint).Port;
                objListener.Stop();

                CloudServiceHost.Start(iPort, ClientID.ToString(), UserName, Password, sCloudFolder);
                DefineString.DefaultEndpointURL = CloudServiceHost.EndpointURL;
                DefineString.DefaultSVC_HTTPURL = CloudServiceHost.SVCHttpURL;
                Utils.IsTCPSupported = false;
                Utils.msDeviceID = "test-device";
                Utils.msToken = CloudAccess.LoginUser(UserName, Password, ClientID, false).Token;
                mbStarted = true;
            }
        }
    }

    [Collection("SyncClient")]
    public class CloudServiceTests
    {
        private readonly SyncClientFixture mobjFixture;

        public CloudServiceTests(SyncClientFixture objFixture)
        {
            mobjFixture = objFixture;
            CloudServiceFixture.Start(objFixture.TestFolder);
        }

        [Fact]
        public void LoginUser_WrongPasswordIsRefused_RightOneGivesTheTokenLaterCallsUse()
        {
            LoginResult objWrong = CloudAccess.LoginUser(CloudServiceFixture.UserName, "wrong", CloudServiceFixture.ClientID, false);
            Assert.False(string.IsNullOrEmpty(objWrong.ErrorMessage));
            Assert.True(string.IsNullOrEmpty(objWrong.Token));

            LoginResult objLogin = CloudAccess.LoginUser(CloudServiceFixture.UserName, CloudServiceFixture.Password, CloudServiceFixture.ClientID, false);
            Assert.True(string.IsNullOrEmpty(objLogin.ErrorMessage));
            // The stored (encrypted) password signs in again, as the automatic sign-in does.
            Assert.True(string.IsNullOrEmpty(CloudAccess.LoginUser(CloudServiceFixture.UserName, objLogin.ClientEncryptedPassword, CloudServiceFixture.ClientID, true).ErrorMessage));

            Utils.msToken = objLogin.Token;
            Assert.True(string.IsNullOrEmpty(CloudAccess.GetSyncFolderList().ErrorMessage));
        }

        [Fact]
        public void SyncFolderList_TreeAndSelectiveSync()
        {
            UtilsBase.msApplicationRootPath = Path.Combine(mobjFixture.TestFolder, "j5") + Path.DirectorySeparatorChar;
            string sSubFile = Path.Combine(UtilsBase.msApplicationRootPath, "Docs", "Sub", "keep.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(sSubFile));
            File.WriteAllText(sSubFile, "k");
            bool bArchived = false;
            Assert.True(Utils.GetSyncFolderList(false, ref bArchived, true));
            Assert.Contains(Utils.Instance.UserSyncFolderList.PathList, f => f.ServerPath == "\\Docs\\" && f.LocalPath == "Docs");

            GetAllSyncItemsResult objItems = CloudAccess.GetTreeNodeList();
            Assert.True(string.IsNullOrEmpty(objItems.ErrorMessage), objItems.ErrorMessage);
            TreeViewModel.TreeChildNodes = objItems.ChildLevelItems;
            TreeViewModel.TreeSyncNodes = objItems.SyncItems;
            TreeViewModel objDocs = TreeViewModel.BuildTreeView(objItems).Single(n => n.FolderPath == "\\Docs\\");
            Assert.True(objDocs.IsChecked);
            objDocs.IsExpanded = true;
            TreeViewModel objSub = objDocs.Children.Single(n => n.Name == "Sub");

            // Only Sub is chosen: its folder id goes to the cloud and comes back as the one sync
            // folder, under the local root of the folder it was in.
            objDocs.IsChecked = false;
            objSub.IsChecked = true;
            Assert.True(string.IsNullOrEmpty(CloudAccess.UpdateAllSyncItems(TreeViewModel.GetAllCheckedItems(new List<TreeViewModel> { objDocs }).ToArray()).ErrorMessage));
            Utils.FullSyncRequired = false;
            Assert.True(Utils.GetSyncFolderList(false, ref bArchived, true));
            // Docs is moved out of the sync root, Sub stays, and the full folder scan is asked for.
            Assert.True(bArchived);
            Assert.True(File.Exists(sSubFile));
            Assert.True(Utils.FullSyncRequired);
            SyncFolder objChosen = Utils.Instance.UserSyncFolderList.PathList.Single();
            Assert.Equal("\\Docs\\Sub\\", objChosen.ServerPath);
            Assert.Equal("Docs\\Sub", objChosen.LocalPath + objChosen.LocalPhysicalPath);

            CloudAccess.UpdateAllSyncItems(new[] { new SyncItems { FolderId = objDocs.FolderId } });
            Utils.GetSyncFolderList(false, ref bArchived, true);
        }

        /// <summary>Uploads bytes as the upload queue does: SyncAPI pre-init, then the file service.</summary>
        private static ReturnFileInfo Upload(long lFolderID, string sFileName, byte[] arrData)
        {
            SyncPreInitUploadResult objPreInit = CloudAccess.PreUpload_Init(new SyncPreInitUploadParameter { DeviceID = Utils.msDeviceID, ServerFolderID = lFolderID, FileName = sFileName, LocalFileSize = arrData.Length });
            Assert.True(string.IsNullOrEmpty(objPreInit.ErrorMessage), objPreInit.ErrorMessage);
            Assert.Equal(0, objPreInit.StatusCode);
            return CloudAccess.SyncUploadFile(new RemoteFileInfo { FileGuid = objPreInit.FileGUID, FileName = sFileName, ServerFolderID = lFolderID, DeviceID = Utils.msDeviceID, StartPosition = objPreInit.FileLength, FileSize = arrData.Length, FileByteStream = new MemoryStream(arrData) });
        }

        private static long DocsFolderID
        {
            get { return CloudAccess.GetTreeNodeList().RootLevelItems.Single(r => r.SharedDirectory == "\\Docs\\").FolderId; }
        }

        [Fact]
        public void NewLocalFolderAndAFileMovedIntoIt_AreAppliedToTheCloudCopy()
        {
            SyncLocalItemResult objFolderResult = CloudAccess.SyncLocalItems(new List<ClientFolderItem> { new ClientFolderItem { Action = (short)Utils.LocalChangeType.Add, LocalItemID = 71, Path = "\\Docs\\Local\\", LastEventDate = DateTime.UtcNow } }, null);
            ClientItemStatus objFolder = objFolderResult.FolderStatusList.Single();
            Assert.Equal(0, objFolder.StatusCode);
            Assert.Equal(71, objFolder.LocalItemID);
            Assert.True(objFolder.ServerItemID > 0);
            Assert.True(Directory.Exists(Path.Combine(CloudServiceFixture.CloudFolder, "Docs", "Local")));

            long lFileID = Upload(DocsFolderID, "j7.txt", new byte[] { 7 }).ServerFileID;
            SyncLocalItemResult objFileResult = CloudAccess.SyncLocalItems(null, new List<ClientFileItem> { new ClientFileItem { Action = (short)Utils.LocalChangeType.Add, LocalItemID = 72, ServerItemID = lFileID, ParentID = objFolder.ServerItemID, Name = "moved.txt", LastEventDate = DateTime.UtcNow } });
            Assert.Equal(0, objFileResult.FileStatusList.Single().StatusCode);
            Assert.True(File.Exists(Path.Combine(CloudServiceFixture.CloudFolder, "Docs", "Local", "moved.txt")));
            Assert.False(File.Exists(Path.Combine(CloudServiceFixture.CloudFolder, "Docs", "j7.txt")));
        }

        [Fact]
        public void FileUploadedThroughPreInitAndFileService_DownloadsBackUnchanged()
        {
            byte[] arrData = new byte[300000];
            new Random(9).NextBytes(arrData);
            ReturnFileInfo objUploaded = Upload(DocsFolderID, "up.bin", arrData);
            Assert.Equal(1, objUploaded.StatusCode);
            Assert.Equal(arrData, File.ReadAllBytes(Path.Combine(CloudServiceFixture.CloudFolder, "Docs", "up.bin")));

            DownloadServerResult objDetails = CloudAccess.GetServerFileItemDetails(new DownloadServerRequest { ServerFileID = objUploaded.ServerFileID });
            Assert.Equal(arrData.Length, objDetails.FileLength);
            DownloadServerResult objPreInit = CloudAccess.SyncDownloadPreInit(new DownloadServerRequest { FilePath = objDetails.FilePath });
            FileServiceClient objProxy = null;
            DownloadResult objDownload = CloudAccess.SyncDownloadFile(new DownloadRequest { FileGuid = objPreInit.FileGuid, FileName = "up.bin", FileSize = objDetails.FileLength }, objDetails.FileLength, ref objProxy);
            MemoryStream objReceived = new MemoryStream();
            objDownload.FileByteStream.CopyTo(objReceived);
            objDownload.FileByteStream.Close();
            objProxy.Close();
            Assert.Equal(arrData, objReceived.ToArray());
            Assert.True(string.IsNullOrEmpty(CloudAccess.SyncDownloadPostProcess(new SyncPreInitDownloadParameter { FileGUID = objPreInit.FileGuid, FilePath = objDetails.FilePath }).ErrorMessage));
        }

        [Fact]
        public void SyncNotificationPreInit_GivesTheDeviceANotificationKey()
        {
            SyncNotificationPreInitResult objResult = CloudAccess.SyncNotificationPreInit();
            Assert.True(string.IsNullOrEmpty(objResult.ErrorMessage), objResult.ErrorMessage);
            Assert.False(string.IsNullOrEmpty(objResult.NotificationKey));
        }
    }
}
