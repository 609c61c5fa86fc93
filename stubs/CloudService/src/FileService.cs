// Stands in for the cloud service's file service (SVC/fileService.svc): the server side of the
// client's IFileService contract (001, CloudSync.TCPFileService), streaming file content into and
// out of the cloud's copy under the upload and download keys the SyncAPI and this service hand out.
using System;
using System.IO;
using CloudSync.TCPFileService;

namespace CloudService
{
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    internal class FileService : IFileService
    {
        private readonly CloudStore mobjStore;

        public FileService(CloudStore objStore)
        {
            mobjStore = objStore;
        }

        /// <summary>What the cloud holds of a file: its path, size, checksum and dates.</summary>
        private static DownloadServerResult Describe(CloudItem objFile)
        {
            return new DownloadServerResult
            {
                FilePath = objFile.Path,
                FileLength = objFile.Size,
                FileCheckSum = objFile.Checksum,
                FileCreatedDate = objFile.CreationUtc,
                FileModifiedDate = objFile.LastWriteUtc,
                FileLastEventDate = objFile.LastEventDate,
                ServerDate = DateTime.UtcNow
            };
        }

        /// <summary>The file ServerFileID names.</summary>
        public DownloadServerResult GetServerFileDetails(DownloadServerRequest request)
        {
            if (!mobjStore.IsValidToken(request.Token))
            {
                return new DownloadServerResult { ErrorMessage = ServiceErrors.InvalidToken };
            }
            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                CloudItem objFile = mobjStore.GetItem(request.ServerFileID);
                return objFile == null || objFile.IsFolder ? new DownloadServerResult { ErrorMessage = ServiceErrors.FileGone } : Describe(objFile);
            }
        }

        /// <summary>A download key for the file at FilePath; the content is sent as it is (not compressed).</summary>
        public DownloadServerResult SyncDownloadPreInit(DownloadServerRequest request)
        {
            if (!mobjStore.IsValidToken(request.Token))
            {
                return new DownloadServerResult { ErrorMessage = ServiceErrors.InvalidToken };
            }
            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                CloudItem objFile = request.ServerFileID > 0 ? mobjStore.GetItem(request.ServerFileID) : mobjStore.GetItem(request.FilePath);
                if (objFile == null || objFile.IsFolder)
                {
                    return new DownloadServerResult { ErrorMessage = ServiceErrors.FileGone };
                }
                DownloadServerResult objResult = Describe(objFile);
                objResult.FileGuid = mobjStore.StartDownload(objFile.ID);
                return objResult;
            }
        }

        /// <summary>The download under the key the client holds, if the key is still open.</summary>
        public DownloadServerResult SyncDownloadResume(DownloadServerRequest request)
        {
            if (!mobjStore.IsValidToken(request.Token))
            {
                return new DownloadServerResult { ErrorMessage = ServiceErrors.InvalidToken };
            }
            lock (mobjStore.SyncRoot)
            {
                CloudItem objFile = mobjStore.GetDownload(request.FileGuid);
                if (objFile == null)
                {
                    return new DownloadServerResult { ErrorMessage = ServiceErrors.UnknownTransfer };
                }
                DownloadServerResult objResult = Describe(objFile);
                objResult.FileGuid = request.FileGuid;
                return objResult;
            }
        }

        /// <summary>The file's content from StartPosition on, under a download key.</summary>
        public DownloadResult DownloadFile(DownloadRequest request)
        {
            string sDiskPath;
            lock (mobjStore.SyncRoot)
            {
                CloudItem objFile = mobjStore.GetDownload(request.FileGuid);
                if (objFile == null)
                {
                    return new DownloadResult { ErrorMessage = ServiceErrors.UnknownTransfer };
                }
                sDiskPath = mobjStore.DiskPath(objFile.Path);
            }
            FileStream objStream = new FileStream(sDiskPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            objStream.Position = Math.Min(request.StartPosition, objStream.Length);
            return new DownloadResult { FileByteStream = objStream, CompressionRequire = false };
        }

        /// <summary>
        /// Bytes of an upload from StartPosition on. When all FileSize bytes are there the file takes
        /// its place in its folder (status 1, with its server id); before that the upload waits for
        /// its next part (status 5, with the position reached).
        /// </summary>
        public ReturnFileInfo UploadFile(RemoteFileInfo request)
        {
            CloudStore.UploadState objUpload;
            lock (mobjStore.SyncRoot)
            {
                objUpload = mobjStore.GetUpload(request.FileGuid);
            }
            if (objUpload == null)
            {
                return new ReturnFileInfo { ErrorMessage = ServiceErrors.UnknownTransfer };
            }

            long lReceived;
            using (FileStream objTemp = new FileStream(objUpload.TempPath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                objTemp.SetLength(Math.Min(request.StartPosition, objTemp.Length));
                objTemp.Position = objTemp.Length;
                request.FileByteStream.CopyTo(objTemp);
                lReceived = objTemp.Length;
            }
            if (lReceived < request.FileSize)
            {
                return new ReturnFileInfo { StatusCode = 5, StartPosition = lReceived, FileGUID = objUpload.FileGuid };
            }

            lock (mobjStore.SyncRoot)
            {
                mobjStore.Refresh();
                CloudItem objFolder = mobjStore.GetItem(objUpload.FolderID);
                if (objFolder == null || !objFolder.IsFolder)
                {
                    File.Delete(objUpload.TempPath);
                    mobjStore.EndUpload(objUpload);
                    return new ReturnFileInfo { ErrorMessage = ServiceErrors.ParentGone };
                }
                string sPath = objFolder.Path + objUpload.FileName;
                string sDiskPath = mobjStore.DiskPath(sPath);
                if (File.Exists(sDiskPath))
                {
                    File.Delete(sDiskPath);
                }
                File.Move(objUpload.TempPath, sDiskPath);
                if (request.FileCreationUTCDate > DateTime.MinValue)
                {
                    File.SetCreationTimeUtc(sDiskPath, request.FileCreationUTCDate);
                }
                if (request.FileModifiedUTCDate > DateTime.MinValue)
                {
                    File.SetLastWriteTimeUtc(sDiskPath, request.FileModifiedUTCDate);
                }
                mobjStore.EndUpload(objUpload);
                CloudItem objFile = mobjStore.Track(sPath, false, objFolder.ID, objUpload.DeviceID, request.FileChecksum ?? objUpload.Checksum);
                return new ReturnFileInfo { StatusCode = 1, ServerFileID = objFile.ID, FileGUID = objUpload.FileGuid, StartPosition = lReceived };
            }
        }

        /// <summary>Answers that the file service is reachable.</summary>
        public int CheckConnection()
        {
            return 1;
        }
    }
}
