namespace CloudSync.Helpers
{
    /// <summary>
    /// One row of the exceptions list: the columns of view v_ExceptionItems that
    /// DbHandler.GetAllExceptionItems reads, and whether the row is checked for retry.
    /// </summary>
    public class ExceptionItemModel
    {
        /// <summary>
        /// Server item id for cloud-to-local rows, local item id for local-to-cloud rows.
        /// </summary>
        public long ItemID { get; set; }

        public string Name { get; set; }

        public string FullPath { get; set; }

        /// <summary>
        /// The view's ExceptionType code (1 server folder, 2 server file, 3 local folder, 4 local
        /// file), which is the Utils.ExceptionTypes value.
        /// </summary>
        public Utils.ExceptionTypes ExceptionType { get; set; }

        public string ExceptionMessage { get; set; }

        public bool IsRowChecked { get; set; }
    }
}
