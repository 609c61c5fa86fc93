/*
 * Wraps one list of sync folders that callers read and replace through a single property.
 */
namespace CloudSync.Helpers
{
	public class UserSyncFolderList
	{
		public System.Collections.Generic.List<CloudSync.CloudSync_SyncAPI.SyncFolder> PathList
		{
			get
			{
				return lsPathListField;
			}

			set
			{
				lsPathListField = value;
			}
		}

		/// <summary>
		/// Starts empty; the setter stores the given reference as is, null included.
		/// </summary>
		System.Collections.Generic.List<CloudSync.CloudSync_SyncAPI.SyncFolder> lsPathListField = new System.Collections.Generic.List<CloudSync.CloudSync_SyncAPI.SyncFolder>();
	}
}
