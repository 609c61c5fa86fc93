using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace CloudSync.Helpers
{
    /// <summary>
    /// Windows API calls the sync engine needs: the long form of a path and the file-system
    /// identifier of a folder or file, which follows the item across renames and moves on the
    /// same volume. Where kernel32 is not there (the DllImport fails), the path comes back as
    /// given and the identifier as 0, which callers treat as "no identifier found".
    /// </summary>
    internal static class WinApi
    {
        #region Constants

        private const uint FILE_SHARE_READ = 0x00000001;
        private const uint FILE_SHARE_WRITE = 0x00000002;
        private const uint FILE_SHARE_DELETE = 0x00000004;
        private const uint OPEN_EXISTING = 3;
        private const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;

        #endregion Constants

        #region Native methods

        [StructLayout(LayoutKind.Sequential)]
        private struct BY_HANDLE_FILE_INFORMATION
        {
            public uint dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            public uint dwVolumeSerialNumber;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint nNumberOfLinks;
            public uint nFileIndexHigh;
            public uint nFileIndexLow;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetLongPathNameW")]
        private static extern uint NativeGetLongPathName(string lpszShortPath, StringBuilder lpszLongPath, uint cchBuffer);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "CreateFileW")]
        private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetFileInformationByHandle(SafeFileHandle hFile, out BY_HANDLE_FILE_INFORMATION lpFileInformation);

        #endregion Native methods

        #region Public methods

        /// <summary>
        /// Returns the long form of a path (8.3 short names expanded, the casing as stored on
        /// disk); empty when Windows cannot resolve it (the path no longer exists), the path as given
        /// where kernel32 is not there.
        /// </summary>
        /// <param name="sPath">path to expand</param>
        public static string GetLongPathName(string sPath)
        {
            try
            {
                StringBuilder sbLongPath = new StringBuilder(260);
                uint iLength = NativeGetLongPathName(sPath, sbLongPath, (uint)sbLongPath.Capacity);

                // A result longer than the buffer is the size needed, so the call is made again
                // with a buffer of that size.
                if (iLength > sbLongPath.Capacity)
                {
                    sbLongPath = new StringBuilder((int)iLength);
                    iLength = NativeGetLongPathName(sPath, sbLongPath, (uint)sbLongPath.Capacity);
                }

                return iLength == 0 ? string.Empty : sbLongPath.ToString();
            }
            catch (TypeLoadException)
            {
                // kernel32 is not there (DllNotFoundException, EntryPointNotFoundException).
                return sPath;
            }
        }

        /// <summary>
        /// Returns the file-system identifier of a folder, 0 when none is found.
        /// </summary>
        /// <param name="sDirectoryPath">full path of the folder</param>
        public static long GetUniqueFileIdentifierForDirectory(string sDirectoryPath)
        {
            // A folder can only be opened with backup semantics.
            return GetUniqueFileIdentifier(sDirectoryPath, FILE_FLAG_BACKUP_SEMANTICS);
        }

        /// <summary>
        /// Returns the file-system identifier of a file, 0 when none is found.
        /// </summary>
        /// <param name="sFilePath">full path of the file</param>
        public static long GetUniqueFileIdentifierForFile(string sFilePath)
        {
            return GetUniqueFileIdentifier(sFilePath, 0);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Opens the item without read or write access (so a file locked by another program can
        /// still be asked) and joins the high and low parts of its file index.
        /// </summary>
        private static long GetUniqueFileIdentifier(string sPath, uint iFlags)
        {
            try
            {
                using (SafeFileHandle objHandle = CreateFile(sPath, 0, FILE_SHARE_READ | FILE_SHARE_WRITE | FILE_SHARE_DELETE, IntPtr.Zero, OPEN_EXISTING, iFlags, IntPtr.Zero))
                {
                    if (objHandle.IsInvalid)
                    {
                        return 0;
                    }

                    BY_HANDLE_FILE_INFORMATION objFileInfo;
                    if (!GetFileInformationByHandle(objHandle, out objFileInfo))
                    {
                        return 0;
                    }

                    return ((long)objFileInfo.nFileIndexHigh << 32) | objFileInfo.nFileIndexLow;
                }
            }
            catch (TypeLoadException)
            {
                // kernel32 is not there (DllNotFoundException, EntryPointNotFoundException).
                return 0;
            }
        }

        #endregion Private methods
    }
}
