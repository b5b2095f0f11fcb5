using System.Data;
using System.Data.OleDb;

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
            using (var conn = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'", FileName)))
            using (var adapter = new OleDbDataAdapter(string.Format("select * from [{0}]", sheet), conn))
            {
                DataTable result = new DataTable(SheetName);
                adapter.Fill(result);
                return result;
            }
        }
    }
}
