/*
 * Holds one cached object with its lifetime and save state. It decides when the object has expired
 * by idle time and when it still has to be persisted.
 */
using System;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class MemCacheItem
    {
        public Object Data;
        public Int64 CacheSize;
        public DateTime LastUpdateTime;
        public DateTime LastAccessTime;
        public Int32 KeepSeconds;
        public Int32 Priority;
        public MemCacheItemOption Option;
        private bool m_Saved;
        public bool Saved
        {
            get => m_Saved;
            set => m_Saved = value;
        }

        /// <summary>
        /// Saved starts false, so an entry whose option is not Local reports NeedSave until the
        /// caller sets Saved.
        /// </summary>
        public MemCacheItem(Object Data, Int32 KeepSeconds, MemCacheItemOption Option)
        {
            this.Data = Data;
            this.KeepSeconds = KeepSeconds;
            this.Option = Option;
            Saved = false;
        }

        public MemCacheItem()
        { }

        /// <summary>
        /// Expiry is measured from LastAccessTime, not LastUpdateTime, and a KeepSeconds of -1
        /// means the entry never expires; with KeepSeconds 60 and a last access 61 seconds ago this
        /// returns true.
        /// </summary>
        internal bool NeedRemove()
        {
            if (KeepSeconds == -1)
                return false;
            if ((DateTime.Now - LastAccessTime).TotalSeconds > KeepSeconds)
                return true;
            return false;
        }

        /// <summary>
        /// Local entries never need saving; any other option needs saving until Saved is true.
        /// </summary>
        internal bool NeedSave()
        {
            if (Option != MemCacheItemOption.Local && !Saved)
                return true;
            return false;
        }


    }
}
