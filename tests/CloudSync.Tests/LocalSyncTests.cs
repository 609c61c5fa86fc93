/*
 * Runs the program's local full scan over a tree holding a configured sync folder Docs and an
 * unconfigured sibling Other, then checks through DbHandler lookups which paths got item IDs. The
 * scan runs in the background, so the test first resets a preference flag, starts the scan through
 * reflection, and polls that flag until the pass ends or 30 seconds go by.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CloudSync.CloudSync_SyncAPI;
using CloudSync.Helpers;
using CloudSyncBase;
using Xunit;

namespace CloudSync.Tests
{
    [Collection("SyncClient")]
    public class LocalSyncTests
    {
        private readonly SyncClientFixture mobjFixture;

        public LocalSyncTests(SyncClientFixture objFixture)
        {
            mobjFixture = objFixture;
        }

        [Fact]
        public void LocalFullSync_RecordsTheSyncFolderTree_AndNothingOutsideTheSyncFolders()
        {
            Assert.True(DbHandler.Instance.OpenConnection());
            string sRoot = Path.Combine(mobjFixture.TestFolder, "j6") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(sRoot + "Docs\\Sub");
            Directory.CreateDirectory(sRoot + "Other");
            File.WriteAllText(sRoot + "Docs\\a.txt", "a");
            File.WriteAllText(sRoot + "Docs\\Sub\\b.txt", "b");
            File.WriteAllText(sRoot + "Other\\c.txt", "c");
            UtilsBase.msApplicationRootPath = sRoot;
            // Utils.Instance is shared with other tests, so the list is cleared to leave Docs as
            // the only sync folder.
            Utils.Instance.UserSyncFolderList.PathList.Clear();
            Utils.Instance.UserSyncFolderList.PathList.Add(new SyncFolder { LocalPath = "Docs", LocalPhysicalPath = string.Empty });
            // Reset to "0" so the wait below can tell this pass's end from a value left by an
            // earlier run.
            DbHandler.Instance.UpsertPreferenceValue("INODE_UPDATE_NOT_REQUIRED", "0");

            // LocalSync is internal to the program; it is started the way MainWindow starts it.
            Type tLocalSync = typeof(DbHandler).Assembly.GetType("CloudSync.Helpers.LocalSync");
            // Both members are static, hence the null target; the call is bound by name and
            // argument order, so a change of signature shows only as a reflection error at run
            // time.
            tLocalSync.GetField("bReprocessLocalSync").SetValue(null, true);
            tLocalSync.GetMethod("StartLocalFullSync").Invoke(null, new object[] { false, true });

            // The pass ends by writing INODE_UPDATE_NOT_REQUIRED.
            Stopwatch swWait = Stopwatch.StartNew();
            // If the flag never turns "1", the loop gives up after 30 seconds and the assertions
            // below fail instead of the test hanging.
            while (DbHandler.Instance.GetPreferenceValue("INODE_UPDATE_NOT_REQUIRED") != "1" && swWait.Elapsed.TotalSeconds < 30)
            {
                Thread.Sleep(100);
            }

            // A lookup returns 0 when no row exists, so any nonzero ID means the scan recorded the
            // item.
            Assert.NotEqual(0, DbHandler.Instance.GetLocalItemIdForFolder(sRoot + "Docs"));
            Assert.NotEqual(0, DbHandler.Instance.GetLocalItemIdForFolder(sRoot + "Docs\\Sub"));
            Assert.NotEqual(0, DbHandler.Instance.GetLocalItemIdForFile(sRoot + "Docs\\a.txt"));
            Assert.NotEqual(0, DbHandler.Instance.GetLocalItemIdForFile(sRoot + "Docs\\Sub\\b.txt"));
            // Other and c.txt exist on disk but lie outside every sync folder, so they must have
            // no ID.
            Assert.Equal(0, DbHandler.Instance.GetLocalItemIdForFolder(sRoot + "Other"));
            Assert.Equal(0, DbHandler.Instance.GetLocalItemIdForFile(sRoot + "Other\\c.txt"));
        }
    }
}
