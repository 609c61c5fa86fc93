/*
 * Holds the rows of an exception list and reports whether all of them are checked.
 */
using System.Windows.Controls;

namespace CloudSync.Helpers
{
    public class ExceptionItemModelView
    {
        private System.Collections.Generic.List<ExceptionItemModel> exceptionList = new System.Collections.Generic.List<ExceptionItemModel>();

        /// <summary>
        /// Returns false at the first unchecked row; an empty list yields true.
        /// </summary>
        public bool AllItemsChecked
        {
            get
            {
                foreach (ExceptionItemModel item in ExceptionList)
                {
                    if (item.IsRowChecked == false)
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// The setter replaces the whole list, so AllItemsChecked then reads the new one.
        /// </summary>
        public System.Collections.Generic.List<ExceptionItemModel> ExceptionList { get { return exceptionList; } set { exceptionList = value; } }

    }

}
