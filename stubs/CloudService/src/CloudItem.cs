// Stands in for the cloud service's item records: one folder or file of the cloud's copy (a folder
// given on the command line), and one entry of the change journal the service keeps for ChangeList.
using System;

namespace CloudService
{
    /// <summary>
    /// A folder or file held in the cloud's copy. Server paths are joined with "\" and start with it;
    /// a folder's path also ends with it ("\Docs\Sub\"), a file's path ends with its name.
    /// </summary>
    internal class CloudItem
    {
        public long ID;
        public bool IsFolder;
        public string Path;
        public long ParentID;
        public long Size;
        public DateTime LastWriteUtc;
        public DateTime CreationUtc;
        public string Checksum;
        /// <summary>Last time the item was added, changed, moved or renamed (UTC).</summary>
        public DateTime LastEventDate;

        public string Name
        {
            get { return Path.TrimEnd('\\').Substring(Path.TrimEnd('\\').LastIndexOf('\\') + 1); }
        }

        public string ParentPath
        {
            get { return Path.Substring(0, Path.TrimEnd('\\').LastIndexOf('\\') + 1); }
        }
    }

    /// <summary>
    /// One change of the cloud's copy: the state of the item after the change, when it happened and
    /// the device that made it (null when it was made in the copy itself, outside the service).
    /// </summary>
    internal class CloudEvent
    {
        public long ItemID;
        public bool IsFolder;
        public string Path;
        public long ParentID;
        public string Checksum;
        public long Size;
        public int ActionCode;
        public DateTime Date;
        public string DeviceID;
    }
}
