using Welroren.MDA.Utils;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 提供用以导出实体数据的方式。
    /// </summary>
    public enum ExportStyle
    {
        /// <summary>
        /// Microsoft Excel
        /// </summary>
        Excel,
        /// <summary>
        /// 文本文件（*.txt）
        /// </summary>
        Txt,
        /// <summary>
        /// 可扩展标记语言（*.xml）
        /// </summary>
        XML
    }

}
