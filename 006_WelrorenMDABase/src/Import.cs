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
            using (DbConnection conn = DbProviderFactories.GetFactory(OleDBManageExcel.ExcelProviderName).CreateConnection())
            using (DbCommand cmd = conn.CreateCommand())
            {
                conn.ConnectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'", FileName);
                cmd.CommandText = string.Format("select * from [{0}]", sheet);
                conn.Open();
                DataTable result = new DataTable(SheetName);
                result.Load(cmd.ExecuteReader());
                return result;
            }
        }
    }
}
