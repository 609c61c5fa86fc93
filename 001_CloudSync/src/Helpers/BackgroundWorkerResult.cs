/*
 * Carries the outcome of a background task: a success flag plus error and info message text.
 */
namespace CloudSync.Helpers
{
    public class BackgroundWorkerResult
    {
        private string sErrorMessage;
        private string sInfoMessage;

        /// <summary>
        /// Defaults to false, so success has to be set explicitly.
        /// </summary>
        public bool Result = false;
        public string ErrorMessage
        {
            get { return sErrorMessage; }
            set { sErrorMessage = value; }
        }
        public string InfoMessage
        {
            get { return sInfoMessage; }
            set { sInfoMessage = value; }
        }
    }
}
