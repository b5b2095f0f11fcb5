/*
 * Holds a record count, a highest timestamp and the time they were taken; two snapshots are equal
 * when count and timestamp match, whatever their times.
 */
using System;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// The properties are settable, so changing the shared Empty or Unknow instance changes it for
    /// every user; Unknow differs from Empty only by its int.MaxValue count.
    /// </summary>
    [Serializable]
    public class RecordRefreshInfo : IEquatable<RecordRefreshInfo>
    {
        private int fRecordCount;
        private long fMaxTimestamp;
        private DateTime fTime;

        public RecordRefreshInfo(int RecCount, long MaxTimestamp, DateTime Time)
        {
            this.RecordCount = RecCount;
            this.MaxTimestamp = MaxTimestamp;
            this.Time = Time;
        }

        public int RecordCount
        {
            get { return fRecordCount; }
            set { fRecordCount = value; }
        }
        public long MaxTimestamp
        {
            get { return fMaxTimestamp; }
            set { fMaxTimestamp = value; }
        }

        public DateTime Time
        {
            get { return fTime; }
            set { fTime = value; }
        }

        public override string ToString()
        {
            return string.Format("count={0},Timestamp ={1}", RecordCount, MaxTimestamp);
        }

        /// <summary>
        /// Both operators call Equals on the left operand, and Equals reads the other operand's
        /// properties, so neither side may be null.
        /// </summary>
        public static bool operator ==(RecordRefreshInfo a, RecordRefreshInfo b)
        {
            return a.Equals(b);
        }
        public static bool operator !=(RecordRefreshInfo a, RecordRefreshInfo b)
        {
            return !a.Equals(b);
        }
        public bool Equals(RecordRefreshInfo other)
        {
            // Time is left out, so snapshots read at different moments from unchanged data compare
            // equal.
            return this.RecordCount == other.RecordCount
                && this.MaxTimestamp == other.MaxTimestamp;
        }

        /// <summary>
        /// 为空,没有任何记录,最小时间
        /// </summary>
        public static RecordRefreshInfo Empty = new RecordRefreshInfo(0, 0, DateTime.MinValue);
        /// <summary>
        /// 为空,没有记录未知
        /// </summary>
        public static RecordRefreshInfo Unknow = new RecordRefreshInfo(int.MaxValue, 0, DateTime.MinValue);
    }
}
