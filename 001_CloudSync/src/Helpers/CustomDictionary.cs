using CloudSyncBase;
using System.Collections.Concurrent;
using System.Linq;

namespace CloudSync.Helpers
{
    /// <summary>
    /// This class will hold item directory path and its IDs
    /// </summary>
    public class CustomDictionary<TKey, TVal> : ConcurrentDictionary<string, long>
    {
        /// <summary>
        /// Zero means no limit.
        /// </summary>
        public int MaxItemsToHold { get; set; }

        /// <summary>
        /// This method adds URL with item IDs in 
        /// </summary>
        /// <param file="key">This will be filepath as a key</param>
        /// <param file="value">This will be local item id</param>
        public new void Add(string key, long value)
        {
            try
            {
                // Duplicate keys are ignored, and the existing ID is kept.
                if (ContainsKey(key))
                {
                    return;
                }

                bool bCanHold = true;

                if (MaxItemsToHold != 0 && Count >= MaxItemsToHold)
                {
                    //remove first added item
                    long lValue = 0;
                    // Evicts whichever key enumerates first. ConcurrentDictionary keeps no
                    // insertion order.
                    TryRemove(Keys.FirstOrDefault(), out lValue);
                    // The new entry is added only if the evicted value evaluates above zero.
                    // Otherwise the key is dropped, and the count shrinks by one.
                    bCanHold = DbHandlerBase.EvalLong(lValue) > 0 ? true : false;
                }

                if (bCanHold)
                {
                    TryAdd(key, value);
                }
            }
            catch
            {}
        }

        /// <summary>
        ///  This method removes URL with item IDs in 
        /// </summary>
        /// <param file="key">This will be filepath as a key</param>
        /// <param file="value">This will be local item id</param>
        public void Remove(string sPath)
        {
            long lValue = 0;
            TryRemove(sPath, out lValue);
        }

        /// <summary>
        ///  This method returns URL path from item ID
        /// </summary>
        /// <param file="key">This will be filepath as a key</param>
        /// <param file="value">This will be local item id</param>
        public string GetValue(long lLocalItemID)
        {
            var result = string.Empty;
            // Linear scan over all entries. If several paths share the ID, any one of them may be
            // returned. Empty when none matches.
            var val = this.FirstOrDefault(x => x.Value == lLocalItemID);
            if (val.Key != null) { result = val.Key; }
            return result;
        }
    }
}
