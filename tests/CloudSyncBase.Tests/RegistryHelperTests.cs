/*
 * Writes, reads and deletes values through a RegistryHelper whose base key is a new HKCU subkey,
 * and removes that subkey at the end.
 */
using System;
using CloudSyncBase;
using Microsoft.Win32;
using Xunit;

namespace CloudSyncBase.Tests
{
    public class RegistryHelperTests
    {
        [Fact]
        public void WritesReadsAndDeletesValues_MissingKeyReadsEmpty()
        {
            Logger.Initialize("RegistryHelperTests");
            RegistryKey objRoot = Registry.CurrentUser.CreateSubKey("CloudSyncTests" + Guid.NewGuid().ToString("N"));
            RegistryHelper objHelper = new RegistryHelper { BaseRegistryKey = objRoot };

            // A value never written reads as an empty string instead of failing.
            Assert.Equal(string.Empty, objHelper.ReadRegistry("DeviceID", RegistryValueKind.String));

            Assert.True(objHelper.WriteIntoRegistry("AppID", "secret", RegistryValueKind.Binary));
            // An int written as String kind reads back as the text "42".
            Assert.True(objHelper.WriteIntoRegistry("DeviceID", 42, RegistryValueKind.String));
            Assert.Equal("secret", objHelper.ReadRegistry("AppID", RegistryValueKind.Binary));
            Assert.Equal("42", objHelper.ReadRegistry("DeviceID", RegistryValueKind.String));

            Assert.True(objHelper.DeleteRegistry("AppID"));
            // After deletion the value reads as empty again, like one never written.
            Assert.Equal(string.Empty, objHelper.ReadRegistry("AppID", RegistryValueKind.Binary));
            // The first backslash ends HKEY_CURRENT_USER in Name, so the rest is the subkey path
            // relative to CurrentUser.
            Registry.CurrentUser.DeleteSubKeyTree(objRoot.Name.Substring(objRoot.Name.IndexOf('\\') + 1));
        }
    }
}
