/*
 * Runs a real sign-out and the next account's data clearing against the cloud service set up by
 * the fixture. RegistryHelper is pointed at a throwaway HKCU subkey, so the stored password and
 * mapping live only there; Utils.msToken is shared by the whole collection, so it is saved first
 * and put back in the finally block together with the registry base key.
 */
using System;
using System.IO;
using CloudSync.FenmeBex;
using CloudSync.Helpers;
using CloudSyncBase;
using Microsoft.Win32;
using Xunit;

namespace CloudSync.Tests
{
    [Collection("SyncClient")]
    public class SignOutTests
    {
        private readonly SyncClientFixture mobjFixture;

        public SignOutTests(SyncClientFixture objFixture)
        {
            mobjFixture = objFixture;
        }

        /// <summary>
        /// Utils.LogOff ends the session on the server and forgets the token, the stored
        /// password and a single sign-on mapping; the next account's sign-in (LoginWindow's user
        /// switch) clears what the previous one left: the sync tables, and its files moved out of
        /// the sync folder, which comes back empty.
        /// The sign-in window LogOff opens is WPF and not reached here.
        /// </summary>
        [Fact]
        public void LogOffEndsTheSession_AndTheNextAccountStartsWithNoLocalData()
        {
            Assert.True(DbHandler.Instance.OpenConnection());
            // Other tests rely on this session token, so it is restored at the end.
            string sSharedToken = Utils.msToken;
            // A unique key name keeps runs apart; the whole subkey is deleted in finally.
            RegistryKey objTestKey = Registry.CurrentUser.CreateSubKey("CloudSyncTests" + Guid.NewGuid().ToString("N"));
            RegistryHelper.Instance.BaseRegistryKey = objTestKey;
            // The sync root is a folder named AppName, so the archive made from it lands beside it
            // inside j14.
            string sRoot = Path.Combine(mobjFixture.TestFolder, "j14", DefineString.AppName) + "\\";
            try
            {
                // A fresh session of its own, so LogOff ends this one and leaves the shared
                // token's session alone.
                string sToken = CloudAccess.LoginUser(CloudServiceFixture.UserName, CloudServiceFixture.Password, CloudServiceFixture.ClientID, false).Token;
                Utils.msToken = sToken;
                // Seeds each item LogOff must clear: stored password, mapping in registry and
                // memory, and the single sign-on flag.
                RegistryHelper.Instance.WriteIntoRegistry(DefineString.RegKeyPassword, "stored", RegistryValueKind.Binary);
                RegistryHelper.Instance.WriteIntoRegistry(DefineString.RegKeyMappingID, "mapping", RegistryValueKind.Binary);
                Utils.msMappingID = "mapping";
                Utils.bSSOUser = true;

                Utils.LogOff(string.Empty);

                Assert.Equal(string.Empty, Utils.msToken);
                Assert.Equal(string.Empty, RegistryHelper.Instance.ReadRegistry(DefineString.RegKeyPassword, RegistryValueKind.Binary));
                Assert.Equal(string.Empty, RegistryHelper.Instance.ReadRegistry(DefineString.RegKeyMappingID, RegistryValueKind.Binary));
                Assert.Equal(string.Empty, Utils.msMappingID);
                Assert.False(Utils.bSSOUser);
                // The old token is put back only to show it no longer works: logging out with it
                // again must return an error beginning e1318.
                Utils.msToken = sToken;
                Assert.StartsWith("e1318", CloudAccess.LogoutUser().ErrorMessage);

                Directory.CreateDirectory(sRoot + "Docs");
                File.WriteAllText(sRoot + "Docs\\a.txt", "a");
                UtilsBase.msApplicationRootPath = sRoot;
                DirectoryInfo dinfoDocs = new DirectoryInfo(sRoot + "Docs");
                DbHandler.Instance.UpsertLocalFolderItemDetails(0, true, ref dinfoDocs);
                Assert.NotEqual(0, DbHandler.Instance.GetLocalItemIdForFolder(sRoot + "Docs"));

                string sDirectory = string.Empty, sError = string.Empty;
                // The user ID and name given here become part of the archive folder's name
                // (AppName_4711_alice_...); sError is shown if the call fails.
                Assert.True(Utils.Instance.ClearPreviousUserData("4711", "alice", false, ref sDirectory, ref sError), sError);

                Assert.Equal(0, DbHandler.Instance.GetLocalItemIdForFolder(sRoot + "Docs"));
                // The sync root itself is reported back and kept, now emptied of Docs.
                Assert.Equal(sRoot, sDirectory);
                Assert.True(Directory.Exists(sRoot));
                Assert.False(Directory.Exists(sRoot + "Docs"));
                // Assert.Single requires exactly one archive, and a.txt must have been moved into
                // it with its content intact.
                string[] arrArchived = Directory.GetDirectories(Path.Combine(mobjFixture.TestFolder, "j14"), DefineString.AppName + "_4711_alice_*");
                Assert.Equal("a", File.ReadAllText(Path.Combine(Assert.Single(arrArchived), "Docs", "a.txt")));
            }
            finally
            {
                // The sync folder icon marks the folder read-only; the test folder must stay removable.
                if (Directory.Exists(sRoot))
                {
                    // Setting only the Directory attribute clears the read-only one.
                    new DirectoryInfo(sRoot).Attributes = FileAttributes.Directory;
                }
                // The helper is pointed back at HKCU before its test key is deleted.
                RegistryHelper.Instance.BaseRegistryKey = Registry.CurrentUser;
                // Name reads like HKEY_CURRENT_USER\CloudSyncTests..., so cutting at the first
                // backslash leaves the path relative to CurrentUser that DeleteSubKeyTree expects.
                Registry.CurrentUser.DeleteSubKeyTree(objTestKey.Name.Substring(objTestKey.Name.IndexOf('\\') + 1));
                Utils.msToken = sSharedToken;
            }
        }
    }
}
