using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CloudSync.Helpers;
using CloudSyncBase;
using SharpShell.Interop;
using Xunit;
using SyncAPI = CloudSync.CloudSync_SyncAPI;

namespace CloudSyncContextMenu.Tests
{
    /// <summary>
    /// A sync root whose synced folder Docs holds the synced file a.txt, the synced folder Sub and
    /// new.txt (not in the database yet), with outside.txt beside the root; the database is made by
    /// the program's DbHandler; a process named CloudSync stands for the running program.
    /// </summary>
    public class SyncRootFixture : IDisposable
    {
        public readonly string msRootPath;
        public readonly string msOutsidePath;
        private readonly string msTempPath;
        private Process mobjApp;

        public SyncRootFixture()
        {
            // The program's data folder (LocalApplicationData) in a folder of its own
            msTempPath = Path.Combine(Path.GetTempPath(), "CloudSyncMenuTests" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", msTempPath);

            // Explorer loads the handler before any menu is asked for
            NewMenu();

            // The sync root; the items under it are given as the program keeps them, joined with "\"
            msRootPath = Path.Combine(msTempPath, "Sync") + Path.DirectorySeparatorChar;
            msOutsidePath = Path.Combine(msTempPath, "outside.txt");
            DirectoryInfo dinfoDocs = Directory.CreateDirectory(Path.Combine(msRootPath, "Docs"));
            DirectoryInfo dinfoSub = Directory.CreateDirectory(Path.Combine(dinfoDocs.FullName, "Sub"));
            File.WriteAllText(Path.Combine(dinfoDocs.FullName, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dinfoDocs.FullName, "new.txt"), "n");
            File.WriteAllText(msOutsidePath, "o");

            // The program's database: the root, the synced folder Docs with a.txt and Sub in it
            Assert.True(DbHandler.Instance.OpenConnection());
            DbHandler.Instance.UpsertPreferenceValue(DbHandlerBase.PREF_ROOTPATH, msRootPath);
            UtilsBase.msApplicationRootPath = msRootPath;
            long lDocsID = DbHandler.Instance.UpsertLocalFolderItemDetails(0, true, ref dinfoDocs);
            DbHandler.Instance.UpsertLocalFolderItemDetails(lDocsID, true, ref dinfoSub);
            DbHandler.Instance.UpsertLocalFileItemDetails(lDocsID, new FileInfo(Path.Combine(dinfoDocs.FullName, "a.txt")), string.Empty, true);
            Utils.Instance.UserSyncFolderList.PathList = new List<SyncAPI.SyncFolder> {
                new SyncAPI.SyncFolder { ID = 100, DeviceItemsListID = 1, UserName = "user", ServerPath = "\\Docs\\",
                                         LocalPath = "Docs", LocalPhysicalPath = string.Empty } };
            Assert.True(DbHandler.Instance.InsertSyncFolder());
            // The handler opens the database on its own connection
            DbHandler.Instance.CloseDBConnection();

            // A process named CloudSync (the handler looks for the program by name)
            Directory.CreateDirectory(Path.Combine(msTempPath, "bin"));
            File.Copy("/bin/sleep", Path.Combine(msTempPath, "bin", "CloudSync"));
            SetAppRunning(true);
        }

        /// <summary>
        /// The handler as Explorer creates it: its COM class through the default constructor.
        /// </summary>
        public static object NewMenu()
        {
            return Activator.CreateInstance(Assembly.Load("CloudSyncContextMenu").GetType("CloudSyncContextMenu.CloudSyncMenu"), true);
        }

        public void SetAppRunning(bool bRunning)
        {
            if (bRunning && mobjApp == null)
            {
                mobjApp = Process.Start(new ProcessStartInfo(Path.Combine(msTempPath, "bin", "CloudSync"), "600") { UseShellExecute = false });
            }
            else if (!bRunning && mobjApp != null)
            {
                mobjApp.Kill();
                mobjApp.WaitForExit();
                mobjApp = null;
            }
        }

        public void Dispose()
        {
            SetAppRunning(false);
            Directory.Delete(msTempPath, true);
        }
    }

    /// <summary>
    /// CloudSyncMenu asked as Explorer asks it (the SharpShell stand-in's IShellExtInit and
    /// IContextMenu): whether it shows a menu and which items it builds.
    /// </summary>
    public class CloudSyncMenuTests : IClassFixture<SyncRootFixture>
    {
        private const string msShare = "CloudSync > Send FileShare link";
        private const string msReceive = "CloudSync > Send FileReceive link";
        private readonly SyncRootFixture mobjFixture;

        public CloudSyncMenuTests(SyncRootFixture objFixture)
        {
            mobjFixture = objFixture;
            mobjFixture.SetAppRunning(true);
        }

        private static IList<string> AskMenu(params string[] aPaths)
        {
            object objMenu = SyncRootFixture.NewMenu();
            ((IShellExtInit)objMenu).Initialize(aPaths);
            return ((IContextMenu)objMenu).QueryContextMenu();
        }

        [Fact]
        public void NoMenuWhileTheProgramIsNotRunning()
        {
            mobjFixture.SetAppRunning(false);
            Assert.Empty(AskMenu(mobjFixture.msRootPath + "Docs\\a.txt"));
        }

        [Fact]
        public void NoMenuOutsideTheSyncRoot()
        {
            Assert.Empty(AskMenu(mobjFixture.msOutsidePath));
        }

        [Fact]
        public void NoMenuForAnItemNotSyncedYet()
        {
            Assert.Empty(AskMenu(mobjFixture.msRootPath + "Docs\\new.txt"));
        }

        [Fact]
        public void SyncedFile_FileShareOnly()
        {
            Assert.Equal(new[] { "CloudSync", msShare }, AskMenu(mobjFixture.msRootPath + "Docs\\a.txt"));
        }

        [Fact]
        public void SyncedFolderAlone_FileShareAndFileReceive()
        {
            Assert.Equal(new[] { "CloudSync", msShare, msReceive }, AskMenu(mobjFixture.msRootPath + "Docs\\Sub"));
        }

        [Fact]
        public void SeveralItems_FileShareOnly()
        {
            Assert.Equal(new[] { "CloudSync", msShare }, AskMenu(mobjFixture.msRootPath + "Docs\\Sub", mobjFixture.msRootPath + "Docs\\a.txt"));
        }

        [Fact]
        public void RecipientsEndingInSeparatorAndSpace_AreValid()
        {
            // The check the share and receive forms make before sending
            MethodInfo objValidate = Assembly.Load("CloudSyncContextMenu").GetType("CloudSyncContextMenu.Helpers.Utils").GetMethod("ValidateEMails");
            Assert.True((bool)objValidate.Invoke(null, new object[] { "a@example.com; " }));
            Assert.False((bool)objValidate.Invoke(null, new object[] { "a@example.com; not an address" }));
        }
    }
}
