/*
 * Pairs one thread with a boolean flag; the constructor stores both, and both fields stay public
 * and reassignable.
 */
namespace CloudSync.Helpers
{
    internal class ThreadPool
    {
        public System.Threading.Thread objThread = null;
        public bool bProcessAsc = false;

        public ThreadPool(System.Threading.Thread opThread, bool bProcessASC)
        {
            objThread = opThread;
            bProcessAsc = bProcessASC;
        }
    }
}
