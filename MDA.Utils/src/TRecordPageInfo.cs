using System;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 分页类型
    /// </summary>
    public enum TPageKind
    {
        First,
        Next,
        Previous,
        Refresh
    }

    /// <summary>
    /// 分页取数信息: which page is fetched, how many records a page holds (-1: all), and whether the
    /// server also returns the page count and the maximum timestamp.
    /// </summary>
    [Serializable]
    public class TRecordPageInfo
    {
        public TRecordPageInfo()
        {
        }

        public TRecordPageInfo(TPageKind pageKind)
        {
            PageKind = pageKind;
        }

        public TPageKind PageKind { get; set; }
        public int Count { get; set; } = -1;
        public bool ReqPageCount { get; set; }
        public bool ReqTimestamp { get; set; }
    }
}
