// Stands in for the cloud service's SyncAPI (SyncApp/SyncAPI.asmx): sign-in for the one account
// it serves, sync folders and selective sync over the folders of the cloud's copy, local changes
// applied to that copy, the change list read from it, upload and download bookkeeping, FileShare and
// FileReceive links to items of that copy, and plain answers where the real service would reach
// single sign-on providers or send e-mail.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using CloudSync.CloudSync_SyncAPI;

namespace CloudService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class SyncAPIService : ISyncAPIService
    {
        private const string msPermissionWrite = "W";
        private const string msSSOTypeLDAP = "LDAP";
        private readonly CloudStore mobjStore;

        public SyncAPIService(CloudStore objStore)
        {
            mobjStore = objStore;
        }

        /// <summary>False, with the error the client answers by signing in again, for a token this service did not issue.</summary>
        private bool CheckToken(string sToken, SyncResult objResult)
        {
            if (mobjStore.IsValidToken(sToken))
            {
                return true;
            }
            objResult.ErrorMessage = ServiceErrors.InvalidToken;
            return false;
        }

        private static string CallerAddress()
        {
            RemoteEndpointMessageProperty objEndpoint = OperationContext.Current == null ? null :
                OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            return objEndpoint != null ? objEndpoint.Address : IPAddress.Loopback.ToString();
        }

        private LoginResult NewLogin()
        {
            return new LoginResult { Token = mobjStore.IssueToken(), ClientEncryptedPassword = mobjStore.EncryptedPassword };
        }

        #region Sign-in

        public AccountLoginResponse AccountLogin(AccountLoginRequest request)
        {
            bool bEncrypted = string.Equals(request.ClientEncryptParam, CloudSyncBase.DefineString.PasswordEncyptedYes, StringComparison.OrdinalIgnoreCase);
            LoginResult objResult = mobjStore.IsAccount(request.OrgID, request.UserName, request.Password, bEncrypted)
                ? NewLogin() : new LoginResult { ErrorMessage = ServiceErrors.InvalidLogin };
            return new AccountLoginResponse(objResult);
        }

        /// <summary>
        /// Single sign-on is not rebuilt: the account's own user name (or an e-mail address starting
        /// with it) is answered as an LDAP account, which signs in with its user name and password.
        /// </summary>
        public SSOLoginURLResult SSOLoginURL(string APIKey, string EmailAddress)
        {
            if (!IsAccountEmail(EmailAddress))
            {
                return new SSOLoginURLResult { ErrorMessage = ServiceErrors.NoSSOAccount };
            }
            return new SSOLoginURLResult
            {
                SSOType = msSSOTypeLDAP,
                ClientID = mobjStore.ClientID.ToString(),
                UserName = mobjStore.UserName,
                LoginURL = OperationContext.Current.IncomingMessageHeaders.To.ToString()
            };
        }

        private bool IsAccountEmail(string sEmailAddress)
        {
            return !string.IsNullOrEmpty(sEmailAddress) && mobjStore.IsUser(sEmailAddress.Split('@')[0]) || mobjStore.IsUser(sEmailAddress);
        }

        /// <summary>The provider's code is not checked (no provider here): the account's e-mail with any code signs in.</summary>
        public LoginResult GoogleOAuthAccountLogin(string APIKey, string EmailAddress, string GoogleOAuthCode, int ApplicationType)
        {
            return IsAccountEmail(EmailAddress) && !string.IsNullOrEmpty(GoogleOAuthCode) ? NewLogin() : new LoginResult { ErrorMessage = ServiceErrors.NoSSOAccount };
        }

        public LoginResult SAMLAccountLogin(string APIKey, string EmailAddress, string SAMLToken)
        {
            return IsAccountEmail(EmailAddress) && !string.IsNullOrEmpty(SAMLToken) ? NewLogin() : new LoginResult { ErrorMessage = ServiceErrors.NoSSOAccount };
        }

        public LoginResult LDAPAccountLogin(string APIKey, string EmailAddress, string UserName, string Password)
        {
            return IsAccountEmail(EmailAddress) && mobjStore.IsAccount(mobjStore.ClientID, UserName, Password, false)
                ? NewLogin() : new LoginResult { ErrorMessage = ServiceErrors.InvalidLogin };
        }

        public LoginResult ValidateSSOUser(string APIKey, SSOUserParameter Parameters)
        {
            return Parameters.ClientID == mobjStore.ClientID.ToString() && mobjStore.IsUser(Parameters.UserName)
                ? NewLogin() : new LoginResult { ErrorMessage = ServiceErrors.InvalidLogin };
        }

        public LogoutResult Logout(string Token)
        {
            LogoutResult objResult = new LogoutResult();
            if (CheckToken(Token, objResult))
            {
                mobjStore.RevokeToken(Token);
            }
            return objResult;
        }

        #endregion

        #region Device

        public GetDeviceIDResult GetDeviceID(string Token, GetDeviceIDParameter Parameters)
        {
            GetDeviceIDResult objResult = new GetDeviceIDResult();
            if (CheckToken(Token, objResult))
            {
                objResult.DeviceID = mobjStore.GetDeviceID(Parameters.DeviceID);
            }
            return objResult;
        }

        public ReIndexDeviceResult ReIndexDevice(string Token, ReIndexDeviceParameter Parameters)
        {
            ReIndexDeviceResult objResult = new ReIndexDeviceResult();
            if (CheckToken(Token, objResult))
            {
                lock (mobjStore.SyncRoot)
                {
                    mobjStore.Refresh();
                }
            }
            return objResult;
        }

        public CheckConnectionResult CheckConnection(string Token, CheckConnectionParameter Parameters)
        {
            CheckConnectionResult objResult = new CheckConnectionResult();
            CheckToken(Token, objResult);
            return objResult;
        }

        public SyncProtocolResult UpdateCommunicationProtocol(string Token, SyncProtocolParameter Parameters)
        {
            SyncProtocolResult objResult = new SyncProtocolResult();
            if (CheckToken(Token, objResult))
            {
                mobjStore.GetDevice(Parameters.DeviceID).CommunicationProtocol = Parameters.CommunicationProtocol;
            }
            return objResult;
        }

        public UpdateAppVersionInformationResult UpdateAppVersionInformation(string Token, UpdateAppVersionInformationParameter Parameters)
        {
            UpdateAppVersionInformationResult objResult = new UpdateAppVersionInformationResult();
            if (CheckToken(Token, objResult))
            {
                mobjStore.GetDevice(Parameters.DeviceID).AppVersionInfo = Parameters.AppVersionInfo;
            }
            return objResult;
        }

        public GetIPAddressResult GetIPAddress()
        {
            return new GetIPAddressResult { IPAddress = CallerAddress(), ServerName = Environment.MachineName };
        }

        public SyncNotificationPreInitResult SyncNotificationPreInit(string Token, string DeviceID)
        {
            SyncNotificationPreInitResult objResult = new SyncNotificationPreInitResult();
            if (CheckToken(Token, objResult))
            {
                CloudStore.DeviceState objDevice = mobjStore.GetDevice(DeviceID);
                objDevice.NotificationKey = Guid.NewGuid().ToString("N");
                objResult.NotificationKey = objDevice.NotificationKey;
            }
            return objResult;
        }

        #endregion

        #region Sync folders and selective sync

        /// <summary>The device's chosen folders; until it chooses, every folder directly under the cloud folder.</summary>
        private List<CloudStore.SyncSelection> Selection(CloudStore.DeviceState objDevice)
        {
            if (objDevice.Selection != null)
            {
                return objDevice.Selection.Where(s => mobjStore.GetItem(s.FolderID) != null).ToList();
            }
            return mobjStore.TopFolders.Select(f => new CloudStore.SyncSelection { FolderID = f.ID }).ToList();
        }

        public SyncFolderListResult SyncFolderList(string Token, SyncFolderListParameter Parameters)
        {
            SyncFolderListResult objResult = new SyncFolderListResult();
            if (!CheckToken(Token, objResult))
            {
                return objResult;
            }
            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                CloudStore.DeviceState objDevice = mobjStore.GetDevice(Parameters.DeviceID);
                objDevice.HeaderChanged = false;
                objResult.PathList = Selection(objDevice).Select(s => ToSyncFolder(s, mobjStore.GetItem(s.FolderID))).ToArray();
            }
            return objResult;
        }

        /// <summary>
        /// A chosen folder as the client maps it: LocalPath is the local root folder's name (the
        /// display name it chose, else the top folder's name) and LocalPhysicalPath the rest of the
        /// path below the top folder ("\Sub"), so LocalPath + LocalPhysicalPath is its local path.
        /// </summary>
        private SyncFolder ToSyncFolder(CloudStore.SyncSelection objSelection, CloudItem objFolder)
        {
            string[] arrParts = objFolder.Path.Trim('\\').Split('\\');
            return new SyncFolder
            {
                ID = objFolder.ID,
                DeviceItemsListID = objFolder.ID,
                UserName = mobjStore.UserName,
                ServerPath = objFolder.Path,
                LocalPath = string.IsNullOrEmpty(objSelection.RootDisplayName) ? arrParts[0] : objSelection.RootDisplayName,
                LocalPhysicalPath = string.Concat(arrParts.Skip(1).Select(p => "\\" + p)),
                Permission = msPermissionWrite[0],
                SyncDirection = objSelection.SyncDirection,
                DisableDelete = objSelection.DisableDelete
            };
        }

        public GetAllSyncItemsResult GetAllItemsForSync(string Token, GetAllSyncItemParameter Parameters)
        {
            GetAllSyncItemsResult objResult = new GetAllSyncItemsResult();
            if (!CheckToken(Token, objResult))
            {
                return objResult;
            }
            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                objResult.RootLevelItems = mobjStore.TopFolders
                    .Select(f => new RootItems { SharedDirectory = f.Path, FolderId = (int)f.ID, PermissionFlag = msPermissionWrite }).ToArray();
                // A child's level is the depth of its parent: "\A\B\" is level 1, "\A\B\C\" level 2.
                objResult.ChildLevelItems = mobjStore.Items.Where(i => i.IsFolder && i.ParentID != 0).OrderBy(i => i.Path, StringComparer.OrdinalIgnoreCase)
                    .Select(f => new ChildItems { Path = f.Path, Name = f.Name, FolderId = (int)f.ID, PermissionFlag = msPermissionWrite, Level = f.Path.Trim('\\').Split('\\').Length - 1 }).ToArray();
                objResult.SyncItems = Selection(mobjStore.GetDevice(Parameters.DeviceID))
                    .Select(s => new SyncItems { Path = mobjStore.GetItem(s.FolderID).Path, FolderId = (int)s.FolderID, SyncDirection = s.SyncDirection, DisableDelete = s.DisableDelete, RootDisplayName = s.RootDisplayName }).ToArray();
                objResult.AllowAddSyncFolder = true;
            }
            return objResult;
        }

        public AddSyncFolderResult UpdateAllItemsToSync(string Token, AddSyncFolderParameter Parameters)
        {
            AddSyncFolderResult objResult = new AddSyncFolderResult();
            if (!CheckToken(Token, objResult))
            {
                return objResult;
            }
            lock (mobjStore.SyncRoot)
            {
                CloudStore.DeviceState objDevice = mobjStore.GetDevice(Parameters.DeviceID);
                objDevice.Selection = (Parameters.AllSyncSelectedItems ?? new SyncItems[0])
                    .Where(s => mobjStore.GetItem(s.FolderId) != null && mobjStore.GetItem(s.FolderId).IsFolder)
                    .Select(s => new CloudStore.SyncSelection { FolderID = s.FolderId, SyncDirection = s.SyncDirection, DisableDelete = s.DisableDelete, RootDisplayName = s.RootDisplayName })
                    .ToList();
                objDevice.HeaderChanged = true;
                if (string.IsNullOrEmpty(objDevice.MappingID) || !string.IsNullOrEmpty(Parameters.MappingID))
                {
                    objDevice.MappingID = string.IsNullOrEmpty(Parameters.MappingID) ? Guid.NewGuid().ToString() : Parameters.MappingID;
                }
                objResult.MappingID = objDevice.MappingID;
            }
            return objResult;
        }

        /// <summary>
        /// The device's sync folder paths are taken as current: the local name of each of its folders
        /// (LocalPath, changed when the folder was renamed locally) becomes that folder's root display
        /// name, and its header change is done.
        /// </summary>
        public ProcessHeaderChangeResult ProcessHeaderChange(string Token, ProcessHeaderChangeParameter Parameters)
        {
            ProcessHeaderChangeResult objResult = new ProcessHeaderChangeResult();
            if (CheckToken(Token, objResult))
            {
                lock (mobjStore.SyncRoot)
                {
                    CloudStore.DeviceState objDevice = mobjStore.GetDevice(Parameters.DeviceID);
                    objDevice.Selection = objDevice.Selection ?? Selection(objDevice);
                    foreach (SyncFolder objFolder in Parameters.PathList ?? new SyncFolder[0])
                    {
                        objDevice.Selection.Where(s => s.FolderID == objFolder.DeviceItemsListID).ToList().ForEach(s => s.RootDisplayName = objFolder.LocalPath);
                    }
                    objDevice.HeaderChanged = false;
                }
            }
            return objResult;
        }

        /// <summary>
        /// Folder 0 drops what the service holds of the device's past syncs, so its next change list
        /// holds every change; a folder id has that folder and everything under it listed again.
        /// </summary>
        public RequestFullSyncResult RequestFullSync(string Token, RequestFullSyncParameter Parameters)
        {
            RequestFullSyncResult objResult = new RequestFullSyncResult();
            if (!CheckToken(Token, objResult))
            {
                return objResult;
            }
            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                if (Parameters.FolderID == 0)
                {
                    mobjStore.GetDevice(Parameters.DeviceID).LastSyncComplete = DateTime.MinValue;
                    return objResult;
                }
                CloudItem objFolder = mobjStore.GetItem(Parameters.FolderID);
                if (objFolder == null || !objFolder.IsFolder)
                {
                    objResult.ErrorMessage = ServiceErrors.FolderGone;
                    return objResult;
                }
                foreach (CloudItem objItem in new[] { objFolder }.Concat(mobjStore.Descendants(objFolder).OrderBy(i => i.Path, StringComparer.OrdinalIgnoreCase)).ToList())
                {
                    mobjStore.Journal(objItem, ActionCodes.New, null);
                }
            }
            return objResult;
        }

        #endregion

        #region Change list

        /// <summary>
        /// Type 1 lists every folder and type 2 every file of the copy (a full sync); type 0 lists the
        /// changes made since the SyncEndDate the device last confirmed with SyncComplete, other than
        /// its own, plus the items it names in its exception lists. Either lists only the items in the
        /// folders the device syncs.
        /// </summary>
        public ChangeListResult ChangeList(string Token, ChangeListParameter Parameters)
        {
            ChangeListResult objResult = new ChangeListResult();
            if (!mobjStore.IsValidToken(Token))
            {
                objResult.ErrorMessage = ServiceErrors.InvalidToken;
                return objResult;
            }
            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                CloudStore.DeviceState objDevice = mobjStore.GetDevice(Parameters.DeviceID);
                DateTime dtNow = DateTime.UtcNow;
                List<CloudEvent> lstChanges;
                if (Parameters.ChangeType == 1 || Parameters.ChangeType == 2)
                {
                    lstChanges = mobjStore.Items.Where(i => i.IsFolder == (Parameters.ChangeType == 1))
                        .Select(i => ToEvent(i, ActionCodes.New)).ToList();
                }
                else
                {
                    lstChanges = mobjStore.ChangesSince(objDevice.LastSyncComplete, objDevice.DeviceID);
                    IEnumerable<long> lstRetry = (Parameters.FileExceptionList ?? new long[0]).Concat(Parameters.FolderExceptionList ?? new long[0]);
                    lstChanges.AddRange(lstRetry.Where(l => lstChanges.All(c => c.ItemID != l)).Select(l => mobjStore.GetItem(l))
                        .Where(i => i != null).Select(i => ToEvent(i, ActionCodes.New)));
                }
                List<string> lstSyncPaths = Selection(objDevice).Select(s => mobjStore.GetItem(s.FolderID).Path).ToList();
                lstChanges = lstChanges.Where(c => lstSyncPaths.Any(p => c.Path.StartsWith(p, StringComparison.OrdinalIgnoreCase))).ToList();

                objResult.SyncEndDate = dtNow;
                objResult.OffsetDate = (dtNow - Parameters.LocalDate.ToUniversalTime()).TotalMilliseconds;
                objResult.HeaderChanged = objDevice.HeaderChanged;
                // Parents before children, so each folder's parent is known when it is applied.
                objResult.ChangedFolderList = lstChanges.Where(c => c.IsFolder).OrderBy(c => c.Path.Length).ThenBy(c => c.Date)
                    .Select(c => new ChangeItem { ItemId = c.ItemID, Path = c.Path, ActionCode = c.ActionCode, LastEventDate = c.Date }).ToArray();
                objResult.ChangedFileList = lstChanges.Where(c => !c.IsFolder).OrderBy(c => c.Date)
                    .Select(c => new ChangeFileItem
                    {
                        ItemId = c.ItemID,
                        ParentFolderID = c.ParentID,
                        Name = c.Path.Substring(c.Path.LastIndexOf('\\') + 1),
                        Path = c.Path,
                        Checksum = c.Checksum,
                        Size = c.Size,
                        ActionCode = c.ActionCode,
                        LastEventDate = c.Date
                    }).ToArray();
            }
            return objResult;
        }

        private static CloudEvent ToEvent(CloudItem objItem, int iActionCode)
        {
            return new CloudEvent
            {
                ItemID = objItem.ID,
                IsFolder = objItem.IsFolder,
                Path = objItem.Path,
                ParentID = objItem.ParentID,
                Checksum = objItem.Checksum,
                Size = objItem.Size,
                ActionCode = iActionCode,
                Date = objItem.LastEventDate
            };
        }

        public SyncCompleteResult SyncComplete(string Token, SyncCompleteParameter Parameters)
        {
            SyncCompleteResult objResult = new SyncCompleteResult();
            if (CheckToken(Token, objResult))
            {
                mobjStore.GetDevice(Parameters.DeviceID).LastSyncComplete = Parameters.SyncEndDate.ToUniversalTime();
            }
            return objResult;
        }

        #endregion

        #region Local changes

        /// <summary>
        /// Applies the device's local changes to the copy. Folders: action 0 creates the folder at
        /// Path, or moves/renames the folder ServerItemID names to it; action 1 deletes it. Files:
        /// action 0 moves/renames file ServerItemID into folder ParentID under Name; action 1 deletes
        /// it. Each item gets a status: 0 done, 1 the item is gone from the cloud, 2 not applied (the
        /// error says why).
        /// </summary>
        public SyncLocalItemResult SyncLocalItem(string Token, SyncLocalItemParameter Parameters)
        {
            SyncLocalItemResult objResult = new SyncLocalItemResult();
            if (!CheckToken(Token, objResult))
            {
                return objResult;
            }
            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                string sDeviceID = mobjStore.GetDevice(Parameters.DeviceID).DeviceID;
                objResult.FolderStatusList = (Parameters.ChangedFolderList ?? new ClientFolderItem[0]).Select(f => ApplyFolder(f, sDeviceID)).ToArray();
                objResult.FileStatusList = (Parameters.ChangedFileList ?? new ClientFileItem[0]).Select(f => ApplyFile(f, sDeviceID)).ToArray();
            }
            return objResult;
        }

        private ClientItemStatus ApplyFolder(ClientFolderItem objChange, string sDeviceID)
        {
            ClientItemStatus objStatus = new ClientItemStatus { Action = objChange.Action, LocalItemID = objChange.LocalItemID, ServerItemID = objChange.ServerItemID, Path = objChange.Path };
            string sPath = objChange.Path.EndsWith("\\") ? objChange.Path : objChange.Path + "\\";
            CloudItem objFolder = mobjStore.GetItem(objChange.ServerItemID);
            if (objFolder != null && !objFolder.IsFolder)
            {
                objFolder = null;
            }

            if (objChange.Action == ActionCodes.LocalDelete)
            {
                if (objFolder != null)
                {
                    Directory.Delete(mobjStore.DiskPath(objFolder.Path), true);
                    mobjStore.Remove(objFolder, sDeviceID);
                }
                return objStatus;
            }

            CloudItem objParent = mobjStore.GetItem(sPath.Substring(0, sPath.TrimEnd('\\').LastIndexOf('\\') + 1));
            if (sPath.TrimEnd('\\').LastIndexOf('\\') > 0 && objParent == null)
            {
                objStatus.StatusCode = 2;
                objStatus.sError = ServiceErrors.ParentGone;
                return objStatus;
            }
            CloudItem objAtPath = mobjStore.GetItem(sPath);
            if (objFolder == null || objFolder == objAtPath)
            {
                // A new folder, or one that is there already under this path: its id is the answer.
                if (objAtPath == null)
                {
                    Directory.CreateDirectory(mobjStore.DiskPath(sPath));
                    objAtPath = mobjStore.Track(sPath, true, objParent == null ? 0 : objParent.ID, sDeviceID);
                }
                objStatus.ServerItemID = objAtPath.ID;
                return objStatus;
            }
            if (objAtPath != null)
            {
                objStatus.StatusCode = 2;
                objStatus.sError = ServiceErrors.ItemExists;
                return objStatus;
            }
            Directory.Move(mobjStore.DiskPath(objFolder.Path), mobjStore.DiskPath(sPath));
            mobjStore.Relocate(objFolder, sPath, objParent == null ? 0 : objParent.ID);
            mobjStore.Journal(objFolder, ActionCodes.New, sDeviceID);
            objStatus.ServerItemID = objFolder.ID;
            return objStatus;
        }

        private ClientItemStatus ApplyFile(ClientFileItem objChange, string sDeviceID)
        {
            ClientItemStatus objStatus = new ClientItemStatus { Action = objChange.Action, LocalItemID = objChange.LocalItemID, ServerItemID = objChange.ServerItemID };
            CloudItem objFile = mobjStore.GetItem(objChange.ServerItemID);
            if (objFile != null && objFile.IsFolder)
            {
                objFile = null;
            }
            CloudItem objParent = mobjStore.GetItem(objChange.ParentID);
            objStatus.Path = objParent != null && objParent.IsFolder ? objParent.Path + objChange.Name : objFile != null ? objFile.Path : objChange.Name;

            if (objChange.Action == ActionCodes.LocalDelete)
            {
                if (objFile != null)
                {
                    File.Delete(mobjStore.DiskPath(objFile.Path));
                    mobjStore.Remove(objFile, sDeviceID);
                }
                return objStatus;
            }

            if (objParent == null || !objParent.IsFolder)
            {
                objStatus.StatusCode = 2;
                objStatus.sError = ServiceErrors.ParentGone;
                return objStatus;
            }
            CloudItem objAtPath = mobjStore.GetItem(objStatus.Path);
            if (objFile == null)
            {
                // Only an upload brings a file's content: an unknown file is answered with the one
                // already at that name, if there is one.
                if (objAtPath == null || objAtPath.IsFolder)
                {
                    objStatus.StatusCode = 1;
                    objStatus.sError = ServiceErrors.FileGone;
                    return objStatus;
                }
                objStatus.ServerItemID = objAtPath.ID;
                return objStatus;
            }
            if (objAtPath != null && objAtPath != objFile)
            {
                objStatus.StatusCode = 2;
                objStatus.sError = ServiceErrors.ItemExists;
                return objStatus;
            }
            if (objAtPath == null)
            {
                File.Move(mobjStore.DiskPath(objFile.Path), mobjStore.DiskPath(objStatus.Path));
                mobjStore.Relocate(objFile, objStatus.Path, objParent.ID);
                mobjStore.Journal(objFile, ActionCodes.New, sDeviceID);
            }
            return objStatus;
        }

        #endregion

        #region Uploads and downloads

        /// <summary>
        /// Starts an upload into folder ServerFolderID: a file of the same name, size and checksum
        /// there already needs none (status 1); otherwise a new upload key, to send the bytes with
        /// from position 0 (status 0).
        /// </summary>
        public SyncPreInitUploadResult SyncUploadPreInit(string Token, SyncPreInitUploadParameter Parameters)
        {
            SyncPreInitUploadResult objResult = new SyncPreInitUploadResult();
            if (!CheckToken(Token, objResult))
            {
                return objResult;
            }
            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                CloudItem objFolder = mobjStore.GetItem(Parameters.ServerFolderID);
                if (objFolder == null || !objFolder.IsFolder)
                {
                    objResult.ErrorMessage = ServiceErrors.ParentGone;
                    return objResult;
                }
                CloudItem objExisting = mobjStore.GetItem(objFolder.Path + Parameters.FileName);
                CloudItem objBefore = mobjStore.GetItem(Parameters.ServerFileID);
                objResult.ServerFileID = objBefore != null && !objBefore.IsFolder ? objBefore.ID : 0;
                objResult.IPAddress = CallerAddress();
                if (objExisting != null && !objExisting.IsFolder && objExisting.Size == Parameters.LocalFileSize && objExisting.Checksum == Parameters.FileChecksum)
                {
                    objResult.StatusCode = 1;
                    objResult.ServerFileID = objExisting.ID;
                    return objResult;
                }
                CloudStore.UploadState objUpload = mobjStore.StartUpload(objFolder.ID, Parameters.FileName, Parameters.LocalFileSize, Parameters.FileChecksum, mobjStore.GetDevice(Parameters.DeviceID).DeviceID);
                objResult.FileGUID = objUpload.FileGuid;
                objResult.FileLength = 0;
            }
            return objResult;
        }

        /// <summary>Continues an upload: the key the device holds and how many bytes of it arrived.</summary>
        public SyncPreInitUploadResult SyncUploadResume(string Token, SyncPreInitUploadParameter Parameters)
        {
            SyncPreInitUploadResult objResult = new SyncPreInitUploadResult();
            if (!CheckToken(Token, objResult))
            {
                return objResult;
            }
            lock (mobjStore.SyncRoot)
            {
                CloudStore.UploadState objUpload = mobjStore.GetUpload(Parameters.FileGuid);
                if (objUpload == null)
                {
                    objResult.ErrorMessage = ServiceErrors.UnknownTransfer;
                    return objResult;
                }
                CloudItem objBefore = mobjStore.GetItem(Parameters.ServerFileID);
                objResult.ServerFileID = objBefore != null && !objBefore.IsFolder ? objBefore.ID : 0;
                objResult.FileGUID = objUpload.FileGuid;
                objResult.FileLength = File.Exists(objUpload.TempPath) ? new FileInfo(objUpload.TempPath).Length : 0;
                objResult.IPAddress = CallerAddress();
            }
            return objResult;
        }

        /// <summary>Background upload jobs are never started here (no status 6 or 7 is given), so no process id is known.</summary>
        public SyncBackEndUploadResult SyncBackendUploadStatus(string Token, SyncBackEndUploadPreInit Parameters)
        {
            SyncBackEndUploadResult objResult = new SyncBackEndUploadResult();
            if (CheckToken(Token, objResult))
            {
                objResult.ErrorMessage = ServiceErrors.UnknownProcess;
            }
            return objResult;
        }

        /// <summary>E-mail is not sent by this stand-in; the call is acknowledged.</summary>
        public SyncPreInitUploadResult SendSyncUploadEmails(string Token, SyncPreInitUploadParameter Parameters)
        {
            SyncPreInitUploadResult objResult = new SyncPreInitUploadResult();
            CheckToken(Token, objResult);
            return objResult;
        }

        /// <summary>Ends a download the device finished: its key is given back.</summary>
        public SyncPreInitDownloadResult SyncDownloadPostProcess(string Token, SyncPreInitDownloadParameter Parameters)
        {
            SyncPreInitDownloadResult objResult = new SyncPreInitDownloadResult();
            if (CheckToken(Token, objResult))
            {
                lock (mobjStore.SyncRoot)
                {
                    if (!mobjStore.EndDownload(Parameters.FileGUID))
                    {
                        objResult.ErrorMessage = ServiceErrors.UnknownTransfer;
                    }
                }
            }
            return objResult;
        }

        #endregion

        #region FileShare and FileReceive links

        /// <summary>An address of the account: the user name, or another local part, at the client id's domain.</summary>
        private string AccountEmail(string sLocalPart)
        {
            return sLocalPart + "@client" + mobjStore.ClientID + ".example";
        }

        /// <summary>
        /// The items of a link as held in the copy, by server path and type ("folder" or "file");
        /// an item not there (or not of its type) sets the error the other operations give for it.
        /// </summary>
        private List<CloudItem> LinkItems(IEnumerable<ItemDetails> lstItems, SyncResult objResult)
        {
            List<CloudItem> lstFound = new List<CloudItem>();
            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                foreach (ItemDetails objDetails in lstItems ?? new ItemDetails[0])
                {
                    bool bFolder = string.Equals(objDetails.ItemType, "folder", StringComparison.OrdinalIgnoreCase);
                    CloudItem objItem = mobjStore.GetItem(objDetails.ItemPath);
                    if (objItem == null || objItem.IsFolder != bFolder)
                    {
                        objResult.ErrorMessage = bFolder ? ServiceErrors.FolderGone : ServiceErrors.FileGone;
                        return null;
                    }
                    lstFound.Add(objItem);
                }
            }
            return lstFound;
        }

        /// <summary>
        /// The link of the given kind to the items, on the address the call came to (".../ELink/FS/3-7"
        /// shares items 3 and 7); null, with the error set, for a token not issued or an item not held.
        /// </summary>
        private string LinkURL(string sToken, string sKind, IEnumerable<ItemDetails> lstItems, SyncResult objResult)
        {
            List<CloudItem> lstFound = CheckToken(sToken, objResult) ? LinkItems(lstItems, objResult) : null;
            return lstFound == null ? null : new Uri(OperationContext.Current.IncomingMessageHeaders.To, "/ELink/" + sKind + "/" + string.Join("-", lstFound.Select(i => i.ID))).ToString();
        }

        public GetELinkDefaultsResult GetELinkDefaults(string Token)
        {
            GetELinkDefaultsResult objResult = new GetELinkDefaultsResult();
            if (CheckToken(Token, objResult))
            {
                objResult.Subject = mobjStore.UserName + " shared files with you";
                objResult.EmailBody = mobjStore.UserName + " (" + AccountEmail(mobjStore.UserName) + ") shared files with you. Open the link to download them.";
            }
            return objResult;
        }

        public GetDropBoxDefaultsResult GetDropBoxDefaults(string Token)
        {
            GetDropBoxDefaultsResult objResult = new GetDropBoxDefaultsResult();
            if (CheckToken(Token, objResult))
            {
                objResult.Subject = mobjStore.UserName + " asks you to send files";
                objResult.EmailBody = mobjStore.UserName + " (" + AccountEmail(mobjStore.UserName) + ") asks you to send files. Open the link to upload them.";
            }
            return objResult;
        }

        public ElinkSentFromEmailResult GetUserAndSupportEmailID(string Token)
        {
            ElinkSentFromEmailResult objResult = new ElinkSentFromEmailResult();
            if (CheckToken(Token, objResult))
            {
                objResult.UserEmailID = AccountEmail(mobjStore.UserName);
                objResult.SupportEmailID = AccountEmail("support");
            }
            return objResult;
        }

        /// <summary>A FileShare link to the items; with SendEmail "Y" it is not e-mailed (see SendSyncUploadEmails).</summary>
        public SendElinkListResult CreateFSGeneralLink(string Token, FSLinkParameter Parameters)
        {
            SendElinkListResult objResult = new SendElinkListResult();
            objResult.ElinkURL = LinkURL(Token, "FS", Parameters.ELinkItems, objResult);
            return objResult;
        }

        /// <summary>E-mail is not sent by this stand-in: the FileShare link to the items is answered, as if sent.</summary>
        public SendElinkResult SendFileShareLinks(string Token, SendFSLinkParameter Parameters)
        {
            SendElinkResult objResult = new SendElinkResult();
            objResult.ElinkURL = LinkURL(Token, "FS", Parameters.ELinkItems, objResult);
            return objResult;
        }

        /// <summary>A FileReceive link into the folder; e-mail is not sent by this stand-in (SendEmail "Y" is answered as if sent).</summary>
        public SendElinkResult SendFileReceiveLinks(string Token, SendFRLinkParameter Parameters)
        {
            SendElinkResult objResult = new SendElinkResult();
            objResult.ElinkURL = LinkURL(Token, "FR", new[] { new ItemDetails { ItemPath = Parameters.FolderPath, ItemType = "folder" } }, objResult);
            return objResult;
        }

        #endregion

        #region Application

        /// <summary>
        /// The newest version is the one the client runs (no other build is held here), so no
        /// upgrade is offered.
        /// </summary>
        public GetLatestAppVersionResult GetLatestAppVersion(string Token, GetLatestAppVersionParameter Parameters)
        {
            GetLatestAppVersionResult objResult = new GetLatestAppVersionResult();
            if (CheckToken(Token, objResult))
            {
                objResult.MajorVersion = Parameters.MajorVersion;
                objResult.MinorVersion = Parameters.MinorVersion;
                objResult.DownloadURL = string.Empty;
            }
            return objResult;
        }

        /// <summary>
        /// The support log arrives in chunks; instead of e-mailing it, the stand-in keeps it in the
        /// temp folder under the upload token it hands out with the first chunk.
        /// </summary>
        public SubmitSyncLogResult SubmitSyncLog(string Token, SubmitSyncLogParameter Parameters)
        {
            SubmitSyncLogResult objResult = new SubmitSyncLogResult();
            if (!CheckToken(Token, objResult))
            {
                return objResult;
            }
            string sUploadToken = string.IsNullOrEmpty(Parameters.UploadToken) ? Guid.NewGuid().ToString("N") : Parameters.UploadToken;
            string sLogFolder = Path.Combine(Path.GetTempPath(), "CloudService-logs");
            Directory.CreateDirectory(sLogFolder);
            using (FileStream objStream = new FileStream(Path.Combine(sLogFolder, sUploadToken + "-" + Path.GetFileName(Parameters.FileName)), FileMode.OpenOrCreate, FileAccess.Write))
            {
                objStream.Position = Parameters.Offset;
                objStream.Write(Parameters.ChunkData, 0, Parameters.BytesRead);
            }
            objResult.ChunkAppended = true;
            objResult.UploadToken = sUploadToken;
            objResult.FolderAccessKey = string.IsNullOrEmpty(Parameters.FolderAccessKey) ? sUploadToken : Parameters.FolderAccessKey;
            return objResult;
        }

        #endregion
    }
}
