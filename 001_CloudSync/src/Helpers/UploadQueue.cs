/*
 * Describes one file entry by ID, size and path; ID and size default to zero.
 */
namespace CloudSync.Helpers
{
    public class UploadQueue
    {
        public long FileID = 0;
        public long FileSize = 0;
        public string FilePath;
    }
}
