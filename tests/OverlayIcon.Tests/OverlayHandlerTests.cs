using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CloudSync.Helpers;
using CloudSyncBase;
using SharpShell.Interop;
using Xunit;

namespace OverlayIcon.Tests
{
    /// <summary>
    /// The three overlay handlers asked as Explorer (ShellHost) asks them. GlobalContext is shared
    /// by the handlers of one process and only SyncingIcon reloads it, so every item is put to all
    /// three with SyncingIcon first, as Explorer asks every overlay in priority order.
    /// </summary>
    public class OverlayHandlerTests : IClassFixture<OverlayFixture>
    {
        private const int SYNCING = 0, SYNCED = 1, EXCEPTION = 2;
        private static readonly IShellIconOverlayIdentifier[] mobjHandlers = new[]
        {
            "SyncingOverlayIcon.SyncingIcon, SyncingOverlayIcon",
            "SyncedOverlayIcon.SyncedIcon, SyncedOverlayIcon",
            "ExceptionOverlayIcon.ExceptionIcon, ExceptionOverlayIcon"
        }.Select(sType => (IShellIconOverlayIdentifier)Activator.CreateInstance(Type.GetType(sType, true), true)).ToArray();

        private readonly OverlayFixture mobjFixture;

        public OverlayHandlerTests(OverlayFixture objFixture)
        {
            mobjFixture = objFixture;
        }

        /// <summary>
        /// Whether the syncing, synced and exception handler badge the item Docs\sName under the
        /// root (joined with '\\' as the program joins paths below the root).
        /// </summary>
        private bool[] Ask(string sName, string sRoot = null)
        {
            string sPath = (sRoot ?? mobjFixture.RootPath) + "Docs\\" + sName;
            FILE_ATTRIBUTE attributes = (FILE_ATTRIBUTE)File.GetAttributes(sPath);
            return mobjHandlers.Select(objHandler => objHandler.IsMemberOf(sPath, attributes)).ToArray();
        }

        [Fact]
        public void WhileTheAppRuns_EachHandlerBadgesItsItems_OnlyUnderTheSyncRoot()
        {
            Process objApp = mobjFixture.StartApp();
            try
            {
                Assert.True(Ask("upload.txt")[SYNCING]);
                Assert.True(Ask("download.txt")[SYNCING]);
                Assert.False(Ask("synced.txt")[SYNCING]);

                Assert.True(Ask("synced.txt")[SYNCED]);
                Assert.False(Ask("new.txt")[SYNCED]);

                Assert.True(Ask("exception.txt")[EXCEPTION]);
                Assert.False(Ask("synced.txt")[EXCEPTION]);

                Assert.Equal(new[] { false, false, false }, Ask("synced.txt", Path.Combine(mobjFixture.TestFolder, "outside") + Path.DirectorySeparatorChar));
            }
            finally
            {
                OverlayFixture.StopApp(objApp);
            }
        }

        [Fact]
        public void WhileTheAppIsNotRunning_NothingIsBadged()
        {
            Assert.Empty(Process.GetProcessesByName(DefineString.AppName));

            Assert.Equal(new[] { false, false, false }, Ask("upload.txt"));
            Assert.Equal(new[] { false, false, false }, Ask("synced.txt"));
            Assert.Equal(new[] { false, false, false }, Ask("exception.txt"));
        }

        [Fact]
        public void WhileSyncIsPaused_NothingIsBadged()
        {
            Process objApp = mobjFixture.StartApp();
            Utils.Instance.SyncPaused = true;
            try
            {
                Assert.Equal(new[] { false, false, false }, Ask("download.txt"));
                Assert.Equal(new[] { false, false, false }, Ask("synced.txt"));
                Assert.Equal(new[] { false, false, false }, Ask("exception.txt"));
            }
            finally
            {
                Utils.Instance.SyncPaused = false;
                OverlayFixture.StopApp(objApp);
            }
        }
    }
}
