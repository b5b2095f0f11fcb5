/*
 * Reads one Excel worksheet into a DataTable named after the sheet as given. The "$" that the OLE
 * DB sheet name needs is appended when missing, so "Orders" queries [Orders$]. Connection and
 * command are disposed on return.
 */
using System.Data;
using System.Data.Common;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 读取 Excel 工作表的数据(连接方式同 OleDBManageExcel)
    /// </summary>
    public static class Import
    {
        public static DataTable Query(string FileName, string SheetName)
        {
            string sheet = SheetName.EndsWith("$") ? SheetName : SheetName + "$";
            using (DbConnection conn = OleDBManageExcel.CreateConnection(FileName, true))
            using (DbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = string.Format("select * from [{0}]", sheet);
                conn.Open();
                DataTable result = new DataTable(SheetName);
                result.Load(cmd.ExecuteReader());
                return result;
            }
        }
    }
}
