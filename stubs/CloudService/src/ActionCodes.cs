// Stands in for the cloud service's action codes: the values the client's own enums give them
// (CloudSync.Helpers.Utils.ActionCode for the change list, LocalChangeType for SyncLocalItem).
using CloudSync.Helpers;

namespace CloudService
{
    internal static class ActionCodes
    {
        /// <summary>Change list: an item added, changed, moved or renamed.</summary>
        public const int New = (int)Utils.ActionCode.New;
        /// <summary>Change list: an item deleted.</summary>
        public const int Deleted = (int)Utils.ActionCode.Deleted;
        /// <summary>SyncLocalItem: a local item deleted (any other action adds, moves or renames).</summary>
        public const short LocalDelete = (short)Utils.LocalChangeType.Delete;
    }
}
