// Stands in for the cloud service's back end: the one account it serves (client id, user name and
// password given on its command line), the tokens it issued, the devices that signed in, and the
// cloud's copy of the files (a folder given on its command line, read and changed on disk) with the
// item ids and the change journal that ChangeList reports from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CloudService
{
    internal class CloudStore
    {
        #region VARIABLES

        private readonly object mobjLock = new object();
        private readonly long mlClientID;
        private readonly string msUserName;
        private readonly string msPassword;
        private readonly string msCloudFolder;

        private readonly HashSet<string> mhsTokens = new HashSet<string>();
        private readonly Dictionary<string, DeviceState> mdcDevices = new Dictionary<string, DeviceState>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Item id of every server path ever seen, so an id stays with its path.</summary>
        private readonly Dictionary<string, long> mdcPathIDs = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The items now in the copy, by id.</summary>
        private readonly Dictionary<long, CloudItem> mdcItems = new Dictionary<long, CloudItem>();
        private readonly List<CloudEvent> mlstJournal = new List<CloudEvent>();
        private readonly Dictionary<string, UploadState> mdcUploads = new Dictionary<string, UploadState>();
        private readonly Dictionary<string, long> mdcDownloads = new Dictionary<string, long>();
        private long mlNextID = 1;

        #endregion

        #region Types

        /// <summary>What the service holds for one device.</summary>
        internal class DeviceState
        {
            public string DeviceID;
            /// <summary>SyncEndDate the device last reported through SyncComplete.</summary>
            public DateTime LastSyncComplete = DateTime.MinValue;
            /// <summary>The folders chosen to sync (UpdateAllItemsToSync); null until chosen.</summary>
            public List<SyncSelection> Selection;
            public bool HeaderChanged;
            public string MappingID;
            public string NotificationKey;
            public int CommunicationProtocol;
            public string AppVersionInfo;
        }

        internal class SyncSelection
        {
            public long FolderID;
            public short SyncDirection;
            public short DisableDelete;
            public string RootDisplayName;
        }

        /// <summary>A file upload between SyncUploadPreInit and the file service's last UploadFile call.</summary>
        internal class UploadState
        {
            public string FileGuid;
            public long FolderID;
            public string FileName;
            public long FileSize;
            public string Checksum;
            public string DeviceID;
            public string TempPath;
        }

        #endregion

        public CloudStore(long lClientID, string sUserName, string sPassword, string sCloudFolder)
        {
            mlClientID = lClientID;
            msUserName = sUserName;
            msPassword = sPassword;
            msCloudFolder = Path.GetFullPath(sCloudFolder);
            Directory.CreateDirectory(msCloudFolder);
            lock (mobjLock)
            {
                Refresh();
            }
        }

        public long ClientID { get { return mlClientID; } }
        public string UserName { get { return msUserName; } }

        #region Account and tokens

        /// <summary>
        /// The password in the form the client keeps and sends back with "encrypted" set:
        /// a hash of the account and its password.
        /// </summary>
        public string EncryptedPassword
        {
            get
            {
                using (SHA256 objSha = SHA256.Create())
                {
                    return Convert.ToBase64String(objSha.ComputeHash(Encoding.UTF8.GetBytes(mlClientID + ":" + msUserName.ToLowerInvariant() + ":" + msPassword)));
                }
            }
        }

        /// <summary>True for the account's client id, user name (any case) and password, plain or in its encrypted form.</summary>
        public bool IsAccount(long lClientID, string sUserName, string sPassword, bool bEncrypted)
        {
            return lClientID == mlClientID
                && string.Equals(sUserName, msUserName, StringComparison.OrdinalIgnoreCase)
                && (bEncrypted ? sPassword == EncryptedPassword : sPassword == msPassword);
        }

        public bool IsUser(string sUserName)
        {
            return string.Equals(sUserName, msUserName, StringComparison.OrdinalIgnoreCase);
        }

        public string IssueToken()
        {
            string sToken = Guid.NewGuid().ToString("N");
            lock (mobjLock)
            {
                mhsTokens.Add(sToken);
            }
            return sToken;
        }

        public bool IsValidToken(string sToken)
        {
            lock (mobjLock)
            {
                return !string.IsNullOrEmpty(sToken) && mhsTokens.Contains(sToken);
            }
        }

        public bool RevokeToken(string sToken)
        {
            lock (mobjLock)
            {
                return !string.IsNullOrEmpty(sToken) && mhsTokens.Remove(sToken);
            }
        }

        #endregion

        #region Devices

        /// <summary>
        /// The device's state. SyncLocalItem sends "deviceid*machine-user", so only the part before
        /// the first "*" names the device.
        /// </summary>
        public DeviceState GetDevice(string sDeviceID)
        {
            string sID = (sDeviceID ?? string.Empty).Split('*')[0];
            lock (mobjLock)
            {
                DeviceState objDevice;
                if (!mdcDevices.TryGetValue(sID, out objDevice))
                {
                    objDevice = new DeviceState { DeviceID = sID };
                    mdcDevices[sID] = objDevice;
                }
                return objDevice;
            }
        }

        /// <summary>The id a device keeps: the one it sends when this service issued it, otherwise a new one.</summary>
        public string GetDeviceID(string sDeviceID)
        {
            lock (mobjLock)
            {
                if (!string.IsNullOrEmpty(sDeviceID) && mdcDevices.ContainsKey(sDeviceID))
                {
                    return sDeviceID;
                }
                return GetDevice(Guid.NewGuid().ToString()).DeviceID;
            }
        }

        #endregion

        #region The cloud's copy

        public object SyncRoot { get { return mobjLock; } }

        /// <summary>Full path on disk of a server path.</summary>
        public string DiskPath(string sServerPath)
        {
            string sRelative = sServerPath.Trim('\\').Replace('\\', Path.DirectorySeparatorChar);
            return sRelative.Length == 0 ? msCloudFolder : Path.Combine(msCloudFolder, sRelative);
        }

        public CloudItem GetItem(long lID)
        {
            CloudItem objItem;
            return mdcItems.TryGetValue(lID, out objItem) ? objItem : null;
        }

        public CloudItem GetItem(string sServerPath)
        {
            long lID;
            return sServerPath != null && mdcPathIDs.TryGetValue(sServerPath, out lID) ? GetItem(lID) : null;
        }

        public IEnumerable<CloudItem> Items { get { return mdcItems.Values; } }

        /// <summary>Folders directly under the cloud folder: the account's sync folders.</summary>
        public IEnumerable<CloudItem> TopFolders
        {
            get { return mdcItems.Values.Where(i => i.IsFolder && i.ParentID == 0).OrderBy(i => i.Path, StringComparer.OrdinalIgnoreCase); }
        }

        public IEnumerable<CloudItem> Descendants(CloudItem objFolder)
        {
            return mdcItems.Values.Where(i => i.ID != objFolder.ID && i.Path.StartsWith(objFolder.Path, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads the copy from disk and records what changed in it outside the service since the last
        /// read: new folders and files, changed file contents, and items gone from disk.
        /// </summary>
        public void Refresh()
        {
            HashSet<long> hsSeen = new HashSet<long>();
            ScanFolder(msCloudFolder, "\\", 0, hsSeen);

            foreach (CloudItem objGone in mdcItems.Values.Where(i => !hsSeen.Contains(i.ID)).ToList())
            {
                mdcItems.Remove(objGone.ID);
                Journal(objGone, ActionCodes.Deleted, null);
            }
        }

        private void ScanFolder(string sDiskFolder, string sServerFolder, long lParentID, HashSet<long> hsSeen)
        {
            foreach (string sDir in Directory.GetDirectories(sDiskFolder).OrderBy(s => s, StringComparer.Ordinal))
            {
                CloudItem objFolder = Track(sServerFolder + Path.GetFileName(sDir) + "\\", true, lParentID, null);
                hsSeen.Add(objFolder.ID);
                ScanFolder(sDir, objFolder.Path, objFolder.ID, hsSeen);
            }
            foreach (string sFile in Directory.GetFiles(sDiskFolder).OrderBy(s => s, StringComparer.Ordinal))
            {
                hsSeen.Add(Track(sServerFolder + Path.GetFileName(sFile), false, lParentID, null).ID);
            }
        }

        /// <summary>
        /// Brings the record of one item on disk up to date: a new item, or a file whose size or
        /// write time changed, is journalled as new for the given device (null: changed in the copy itself).
        /// </summary>
        public CloudItem Track(string sServerPath, bool bIsFolder, long lParentID, string sDeviceID, string sChecksum = null)
        {
            long lID;
            if (!mdcPathIDs.TryGetValue(sServerPath, out lID))
            {
                lID = mlNextID++;
                mdcPathIDs[sServerPath] = lID;
            }

            CloudItem objItem = GetItem(lID);
            bool bChanged = objItem == null;
            if (objItem == null)
            {
                objItem = new CloudItem { ID = lID, IsFolder = bIsFolder };
                mdcItems[lID] = objItem;
            }
            objItem.Path = sServerPath;
            objItem.ParentID = lParentID;

            string sDiskPath = DiskPath(sServerPath);
            if (bIsFolder)
            {
                objItem.CreationUtc = Directory.GetCreationTimeUtc(sDiskPath);
                objItem.LastWriteUtc = Directory.GetLastWriteTimeUtc(sDiskPath);
            }
            else
            {
                FileInfo objInfo = new FileInfo(sDiskPath);
                if (bChanged || objInfo.Length != objItem.Size || objInfo.LastWriteTimeUtc != objItem.LastWriteUtc || sChecksum != null)
                {
                    bChanged = true;
                    objItem.Size = objInfo.Length;
                    objItem.LastWriteUtc = objInfo.LastWriteTimeUtc;
                    objItem.CreationUtc = objInfo.CreationTimeUtc;
                    objItem.Checksum = sChecksum ?? ComputeChecksum(sDiskPath);
                }
            }

            if (bChanged)
            {
                Journal(objItem, ActionCodes.New, sDeviceID);
            }
            return objItem;
        }

        /// <summary>Moves the records of an item (and, for a folder, of everything under it) to a new path.</summary>
        public void Relocate(CloudItem objItem, string sNewPath, long lNewParentID)
        {
            string sOldPath = objItem.Path;
            List<CloudItem> lstMoved = objItem.IsFolder ? Descendants(objItem).ToList() : new List<CloudItem>();
            lstMoved.Add(objItem);
            foreach (CloudItem objMoved in lstMoved)
            {
                mdcPathIDs.Remove(objMoved.Path);
                objMoved.Path = sNewPath + objMoved.Path.Substring(sOldPath.Length);
                mdcPathIDs[objMoved.Path] = objMoved.ID;
            }
            objItem.ParentID = lNewParentID;
        }

        /// <summary>Forgets an item (and, for a folder, everything under it) that was removed from disk.</summary>
        public void Remove(CloudItem objItem, string sDeviceID)
        {
            List<CloudItem> lstRemoved = objItem.IsFolder ? Descendants(objItem).ToList() : new List<CloudItem>();
            lstRemoved.Add(objItem);
            foreach (CloudItem objRemoved in lstRemoved)
            {
                mdcItems.Remove(objRemoved.ID);
                Journal(objRemoved, ActionCodes.Deleted, sDeviceID);
            }
        }

        /// <summary>Records a change of the item in the journal.</summary>
        public void Journal(CloudItem objItem, int iActionCode, string sDeviceID)
        {
            objItem.LastEventDate = DateTime.UtcNow;
            mlstJournal.Add(new CloudEvent
            {
                ItemID = objItem.ID,
                IsFolder = objItem.IsFolder,
                Path = objItem.Path,
                ParentID = objItem.ParentID,
                Checksum = objItem.Checksum,
                Size = objItem.Size,
                ActionCode = iActionCode,
                Date = objItem.LastEventDate,
                DeviceID = sDeviceID
            });
        }

        /// <summary>
        /// The last change of each item made after the date, leaving out the changes the asking
        /// device made itself.
        /// </summary>
        public List<CloudEvent> ChangesSince(DateTime dtSince, string sDeviceID)
        {
            return mlstJournal.Where(e => e.Date > dtSince && !string.Equals(e.DeviceID, sDeviceID, StringComparison.OrdinalIgnoreCase))
                .GroupBy(e => e.ItemID).Select(g => g.Last()).OrderBy(e => e.Date).ToList();
        }

        /// <summary>Checksum of a file's content, in the form the client computes and compares.</summary>
        public static string ComputeChecksum(string sDiskPath)
        {
            using (MD5 objMD5 = MD5.Create())
            using (FileStream objStream = File.OpenRead(sDiskPath))
            {
                return Convert.ToBase64String(objMD5.ComputeHash(objStream));
            }
        }

        #endregion

        #region Transfers

        public UploadState StartUpload(long lFolderID, string sFileName, long lFileSize, string sChecksum, string sDeviceID)
        {
            UploadState objUpload = new UploadState
            {
                FileGuid = Guid.NewGuid().ToString(),
                FolderID = lFolderID,
                FileName = sFileName,
                FileSize = lFileSize,
                Checksum = sChecksum,
                DeviceID = sDeviceID
            };
            objUpload.TempPath = Path.Combine(Path.GetTempPath(), "CloudService-upload-" + objUpload.FileGuid);
            mdcUploads[objUpload.FileGuid] = objUpload;
            return objUpload;
        }

        public UploadState GetUpload(string sFileGuid)
        {
            UploadState objUpload;
            return sFileGuid != null && mdcUploads.TryGetValue(sFileGuid, out objUpload) ? objUpload : null;
        }

        public void EndUpload(UploadState objUpload)
        {
            mdcUploads.Remove(objUpload.FileGuid);
        }

        public string StartDownload(long lFileID)
        {
            string sKey = Guid.NewGuid().ToString();
            mdcDownloads[sKey] = lFileID;
            return sKey;
        }

        /// <summary>The file a download key was issued for, or null.</summary>
        public CloudItem GetDownload(string sKey)
        {
            long lID;
            return sKey != null && mdcDownloads.TryGetValue(sKey, out lID) ? GetItem(lID) : null;
        }

        public bool EndDownload(string sKey)
        {
            return sKey != null && mdcDownloads.Remove(sKey);
        }

        #endregion
    }
}
