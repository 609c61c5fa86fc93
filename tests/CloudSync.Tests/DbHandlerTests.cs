/*
 * Exercises the DbHandler singleton against a SQLite database kept under the fixture's test
 * folder: creating and reopening the database, logging and resubmitting sync exceptions, renaming
 * and deleting a folder whose name holds an underscore, and the pause flag as GlobalContext reads
 * it. All tests share DbHandler.Instance and the static UtilsBase.msApplicationRootPath, so each
 * test opens the connection itself, and each test that records items sets its own root first. They
 * run in the SyncClient collection, whose fixture has already pointed LocalApplicationData at the
 * test folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using CloudSync.Helpers;
using CloudSyncBase;
using Xunit;

namespace CloudSync.Tests
{
    [Collection("SyncClient")]
    public class DbHandlerTests
    {
        /// <summary>
        /// Supplies TestFolder, under which each test makes its own subfolder (j12, wild), so
        /// recorded paths never collide between tests.
        /// </summary>
        private readonly SyncClientFixture mobjFixture;

        public DbHandlerTests(SyncClientFixture objFixture)
        {
            mobjFixture = objFixture;
        }

        [Fact]
        public void OpenConnection_CreatesDatabaseWithSchema_AndReopensIt()
        {
            // A LocalApplicationData of its own, so the database is surely new.
            string sAppData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(mobjFixture.TestFolder, "newappdata"));
            // Closes the connection another test may have left open, so the OpenConnection below
            // must create a file at the new location instead of reusing the old database.
            DbHandler.Instance.CloseDBConnection();
            try
            {
                string sDbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DefineString.AppName, DefineString.DBName);
                Assert.False(File.Exists(sDbPath));

                Assert.True(DbHandler.Instance.OpenConnection());
                Assert.True(File.Exists(sDbPath));
                // A freshly created schema must report version 10, and sync starts out paused
                // ("Y") until something resumes it.
                Assert.Equal(10, DbHandler.Instance.GetDBVersion());
                Assert.Equal("Y", DbHandler.Instance.GetPreferenceValue(DbHandlerBase.PREF_SERVER_SYNC_PAUSED));
                DbHandler.Instance.UpsertPreferenceValue(DbHandlerBase.PREF_USER_NAME, "reopen");

                DbHandler.Instance.CloseDBConnection();
                // Drops pooled SQLite connections, so the reopen really reads the file back and
                // the "reopen" value proves it was persisted.
                SQLiteConnection.ClearAllPools();
                Assert.True(DbHandler.Instance.OpenConnection());
                Assert.Equal("reopen", DbHandler.Instance.GetPreferenceValue(DbHandlerBase.PREF_USER_NAME));
            }
            finally
            {
                // Close before restoring XDG_DATA_HOME, so the next test's OpenConnection opens
                // the fixture's database and not this one.
                DbHandler.Instance.CloseDBConnection();
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", sAppData);
            }
        }

        [Fact]
        public void LoggedException_IsListed_AndMarkedForRetry()
        {
            Assert.True(DbHandler.Instance.OpenConnection());
            // The root ends with a separator because item paths below are built by concatenating
            // onto it.
            string sRoot = Path.Combine(mobjFixture.TestFolder, "j12") + Path.DirectorySeparatorChar;
            DirectoryInfo dinfo = Directory.CreateDirectory(sRoot + "Docs");
            File.WriteAllText(Path.Combine(dinfo.FullName, "big.txt"), "x");
            UtilsBase.msApplicationRootPath = sRoot;
            // Parent 0 records Docs as a top-level folder; the returned ID becomes the parent of
            // big.txt.
            long lFolderID = DbHandler.Instance.UpsertLocalFolderItemDetails(0, true, ref dinfo);
            long lFileID = DbHandler.Instance.UpsertLocalFileItemDetails(lFolderID, new FileInfo(Path.Combine(dinfo.FullName, "big.txt")), string.Empty, true);

            DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFile, lFileID, "es018: too big", Utils.ReprocessOption.Yes, false);

            // Single fails on zero or on two matching rows, so this also checks that logging the
            // exception added exactly one row for the file.
            DataRow drItem = DbHandler.Instance.GetAllExceptionItems().Rows.Cast<DataRow>().Single(r => DbHandlerBase.EvalLong(r["ItemID"]) == lFileID);
            Assert.Equal("big.txt", drItem["Name"]);
            Assert.Equal("es018: too big", drItem["ExceptionMessage"]);

            // A drive error goes through ShowError and keeps its code, which gives the browse link.
            DbHandler.Instance.LogException(Utils.ExceptionTypes.LocalToCloudFolder, lFolderID, "e2226:Drive not ready", Utils.ReprocessOption.No, false);
            DataRow drFolder = DbHandler.Instance.GetAllExceptionItems().Rows.Cast<DataRow>().Single(r => DbHandlerBase.EvalLong(r["ItemID"]) == lFolderID);
            Assert.Equal("e2226:Drive not ready", drFolder["ExceptionMessage"]);
            // The browse link flag comes back as 1 for this folder exception.
            Assert.Equal(1, DbHandlerBase.EvalInt(drFolder["ShowBrowseLink"]));
            // Both exceptions have only been logged so far, so no reprocess may be reported yet.
            Assert.False(DbHandler.Instance.IsExceptionReprocessInProgress());

            // Resubmitting the file's exception must move its row to IsSynced 2, and from then on
            // a reprocess counts as in progress.
            DbHandler.Instance.SubmitReSyncRequest(lFileID, Utils.ExceptionTypes.LocalToCloudFile);

            drItem = DbHandler.Instance.GetAllExceptionItems().Rows.Cast<DataRow>().Single(r => DbHandlerBase.EvalLong(r["ItemID"]) == lFileID);
            Assert.Equal(2, DbHandlerBase.EvalInt(drItem["IsSynced"]));
            Assert.True(DbHandler.Instance.IsExceptionReprocessInProgress());
        }

        /// <summary>
        /// Underscore is the single-character wildcard of SQL LIKE, so A_B as a pattern would also
        /// match AxB and A_B2 would match AxB2; each check below proves that those lookalikes are
        /// left alone.
        /// </summary>
        [Fact]
        public void FolderNamedWithLikeWildcard_ChangesLeaveItsLookalikeSibling()
        {
            Assert.True(DbHandler.Instance.OpenConnection());
            string sRoot = Path.Combine(mobjFixture.TestFolder, "wild") + Path.DirectorySeparatorChar;
            UtilsBase.msApplicationRootPath = sRoot;
            DirectoryInfo diWild = Directory.CreateDirectory(sRoot + "A_B");
            DirectoryInfo diSibling = Directory.CreateDirectory(sRoot + "AxB");
            long lWildID = DbHandler.Instance.UpsertLocalFolderItemDetails(0, true, ref diWild);
            long lSiblingID = DbHandler.Instance.UpsertLocalFolderItemDetails(0, true, ref diSibling);
            // 101 and 103 are tied to local folders; 102 is a child of A_B and 104 a lookalike of
            // the name A_B becomes after the rename.
            DbHandler.Instance.UpsertServerFolderItemDetails(101, "\\A_B\\", lWildID, "C");
            DbHandler.Instance.UpsertServerFolderItemDetails(102, "\\A_B\\Sub\\", 0, "C");
            DbHandler.Instance.UpsertServerFolderItemDetails(103, "\\AxB\\", lSiblingID, "C");
            DbHandler.Instance.UpsertServerFolderItemDetails(104, "\\AxB2\\", 0, "C");

            // A server rename rewrites the folder's children only.
            DbHandler.Instance.UpsertServerFolderItemDetails(101, "\\A_B2\\", lWildID, "C");
            // The child's path prefix is rewritten from \A_B\ to \A_B2\, while \AxB\ keeps its
            // path.
            Assert.Equal("\\A_B2\\Sub\\", ServerFolderPath(102));
            Assert.Equal("\\AxB\\", ServerFolderPath(103));

            // A server delete takes the folder and its child, and a local delete the folder alone.
            DbHandler.Instance.DeleteServerFolderItem(101);
            // After the delete, 102 no longer yields a path, whereas \AxB2\, matched by A_B2 under
            // LIKE, survives.
            Assert.Equal(string.Empty, ServerFolderPath(102));
            Assert.Equal("\\AxB2\\", ServerFolderPath(104));
            DbHandler.Instance.MarkLocalItemDeletedWithPath(lWildID, new LocalEvents { FullPath = diWild.FullName, ItemType = Utils.FileSystemObjectType.Directory }, false, 0);
            // The trailing separator limits the clear to items under A_B.
            DbHandler.Instance.ClearAllLocalItemDataForSyncFolder(diWild.FullName + "\\");
            HashSet<long> hsNone = new HashSet<long>();
            // AxB's row must still exist, so it is still returned here; hsNone passes an empty
            // set.
            Assert.Contains(lSiblingID, DbHandler.Instance.GetLocalItemDetailsForDeletion(Utils.FileSystemObjectType.Directory, string.Empty, ref hsNone));
        }

        /// <summary>
        /// Starts from string.Empty, so a server item whose details the call does not fill in reads
        /// as an empty path, which the delete checks rely on.
        /// </summary>
        private static string ServerFolderPath(long lServerItemID)
        {
            long lLocalItemID = 0;
            string sPath = string.Empty;
            DbHandler.Instance.GetServerFolderItemDetails(lServerItemID, ref lLocalItemID, ref sPath);
            return sPath;
        }

        [Fact]
        public void SyncPaused_IsWhatTheOverlayPreferenceQueryReads()
        {
            Assert.True(DbHandler.Instance.OpenConnection());

            // Each change is followed by SetGlobalContextValues, so GlobalContext rereads the
            // stored value: false must read back as "N" and true as "Y".
            Utils.Instance.SyncPaused = false;
            GlobalContext.SetGlobalContextValues();
            Assert.Equal("N", GlobalContext.SyncPaused);

            Utils.Instance.SyncPaused = true;
            GlobalContext.SetGlobalContextValues();
            Assert.Equal("Y", GlobalContext.SyncPaused);
        }
    }
}
