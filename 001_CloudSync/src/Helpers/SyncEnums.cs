namespace CloudSync.Helpers
{
    /// <summary>
    /// Action of a local folder change sent to the server (ClientFolderItem.Action); the same
    /// codes as the file changes (0 added or changed, 1 deleted) and Utils.LocalChangeType.
    /// </summary>
    public enum eItemAction : short
    {
        AddFolder = 0,
        Delete = 1
    }

    /// <summary>
    /// IsSynced codes of the local item tables: 0 changed, waiting for its event window; 1 synced;
    /// 2 queued for reprocessing; 3 processed before under a server mapping that no longer holds,
    /// so the item is picked up again whatever its date and recreated on the server.
    /// </summary>
    public enum SyncStatusEnum
    {
        NotInSync = 3
    }
}
