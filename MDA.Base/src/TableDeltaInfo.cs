using System;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 表格变化的内容，表格位置和表格可能分开到达客户端
    /// </summary>
    [Serializable]
    public class TableDeltaInfo
    {
        /// <summary>
        /// 表格变化的内容
        /// </summary>
        public DataTable Table { get; set; }
        /// <summary>
        /// 表格的位置信息
        /// </summary>
        public RecordRefreshInfo RefreshInfo { get; set; }
    }
}
