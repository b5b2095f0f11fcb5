/*
 * Reads and writes an Excel 8.0 workbook through the Jet OLE DB provider, treating each worksheet
 * as a table whose first row holds the column names. The constructor only builds the connection.
 * Each public method opens it, runs its schema query or commands, and closes it in a finally
 * block, so calls are independent and the connection never stays open between them. Inserts are
 * built as parameterized statements: GetInsertSql writes one positional "?" per value, and
 * SetParameters binds the converted values in the same order. Sheet and column names are
 * bracket-quoted by QuoteName, which rejects names it cannot quote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welroren.MDA.Utils;
using System.IO;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlTypes;

namespace Talnelix.MDA.Base
{
    public class OleDBManageExcel
    {
        /// <summary>
        /// Used for the existence check in GetSheetInfos and as the connection's data source.
        /// </summary>
        string FileName;    //文件路径 
        OleDbConnection conn = null;   //连接Excel的OleDB连接

        /// <summary>
        /// 构造函数,初始化Excel的连接
        /// </summary>
        /// <param name="FileName">Excel文件名</param>
        /// <param name="IsRead">True:Excel的IMEX参数为1;false:Excel的IMEX参数为0</param>
        public OleDBManageExcel(string FileName, bool IsRead)
        {
            this.FileName = FileName;
            // HDR=Yes makes the first sheet row the column names. IMEX is 1 when IsRead is true
            // and 0 otherwise.
            conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=" + (IsRead ? "1" : "0") + "'");
        }

        /// <summary>
        /// 获取Excel中所有Sheet信息
        /// </summary>
        /// <returns>键值对,Key代表Sheet名称,Values中存储的是列信息</returns>
        public Dictionary<string, List<string>> GetSheetInfos()
        {
            // Returns null, not an empty dictionary, when the file does not exist; callers must
            // handle both.
            if (!File.Exists(FileName)) return null;
            Dictionary<string, List<string>> retdt = new Dictionary<string, List<string>>();
            // Opened before the try so that the finally only closes a connection that was actually
            // opened.
            conn.Open();
            try
            {
                DataTable dtSchema = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });//获取Excel的架构,用来获取所有Sheet信息   
                if (dtSchema == null || dtSchema.Rows.Count == 0)//如果获取不到Excel的架构,抛出异常
                {
                    // A workbook that yields no table rows is an error rather than an empty
                    // result.
                    throw new Exception("Could not get sheet names");
                }

                foreach (DataRow dtrow in dtSchema.Rows)//遍历Excel的架构的所有行
                {
                    string Sheetname = dtrow["TABLE_NAME"].ToString();	//TABLE_NAME列所在的值为Sheet名称
                    // Worksheet table names end in "$", so named ranges are skipped.
                    if (!Sheetname.EndsWith("$"))//工作表的名称以$结尾, 其他(命名区域)不抓取
                    {
                        continue;
                    }

                    // Restricts the column schema to this sheet by passing its name as the third
                    // restriction.
                    DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Columns, new object[] { null, null, Sheetname, null });
                    List<string> li = new List<string>();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        //保存列信息（列名）
                        li.Add(dt.Rows[i].ItemArray[3].ToString());
                    }
                    // Keys drop the trailing "$", so "Sheet1$" becomes "Sheet1". This is the form
                    // AddSheet and the insert methods expect, since GetInsertSql adds the "$"
                    // back.
                    retdt.Add(Sheetname.TrimEnd('$'), li);
                }
            }
            finally
            {
                conn.Close();
            }
            return retdt;
        }

        /// <summary>
        /// 在Excel中新增一个Sheet
        /// </summary>
        /// <param name="SheetName">新增的Sheet名</param>
        /// <param name="Fields">Sheet中的列信息</param>
        public void AddSheet(string SheetName, string[] Fields)
        {
            // Each column is created as a VarChar, so all values in the new sheet are stored as
            // text.
            IList<string> li = new List<string>();
            foreach (var entry in Fields)
            {
                li.Add(QuoteName(entry) + " VarChar");
            }
            // Produces CREATE TABLE [name] ([col1] VarChar, ...), with the column list joined by
            // TStringHelper.Merge.
            string SQLCreateTable = string.Format("CREATE TABLE {0} ({1})", QuoteName(SheetName), TStringHelper.Merge(li));//使用Sql创建表
            OleDbCommand cmd = new OleDbCommand(SQLCreateTable, conn);
            conn.Open();
            try
            {
                cmd.ExecuteNonQuery();//执行创建表Sql
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 批量向Sheet中插数据
        /// </summary>
        /// <param name="SheetName">Sheet名称</param>
        /// <param name="Fields">列信息</param>
        /// <param name="Values">批量数据</param>
        public void BatchInsertData(string SheetName, string[] Fields, Object[,] Values)
        {
            // One command object is reused for every row; its text and parameters are reset per
            // row.
            OleDbCommand cmd = new OleDbCommand(string.Empty, conn);
            // The connection stays open for the whole batch. If a row fails, the loop stops and
            // the rows already inserted remain.
            conn.Open();
            try
            {
                // The first dimension of Values is rows and the second is columns. Each row needs
                // as many values as Fields has names, or the statement has mismatched counts.
                for (int i = 0; i < Values.GetLength(0); i++)
                {
                    IList<Object> li = new List<Object>();
                    for (int j = 0; j < Values.GetLength(1); j++)
                    {
                        li.Add(Values[i, j]);
                    }
                    Object[] rowValues = li.ToArray();
                    // Rebuilt for each row; the text is the same every time because each row has
                    // the same number of values.
                    string strSql = GetInsertSql(SheetName, Fields, rowValues);
                    cmd.CommandText = strSql;
                    SetParameters(cmd, rowValues);
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                conn.Close();
            }
        }
        //拼接插入语句
        private string GetInsertSql(string SheetName, string[] Fields, Object[] Value)
        {
            StringBuilder strSql = new StringBuilder();
            IList<string> Field = new List<string>();
            foreach (var entry in Fields)
            {
                Field.Add(QuoteName(entry));
            }
            // Appends "$" to address the worksheet, so "Sheet1" becomes [Sheet1$].
            strSql.AppendLine(string.Format("Insert Into {0}({1})", QuoteName(SheetName + "$"), TStringHelper.Merge(Field)));

            IList<string> values = new List<string>();
            foreach (var entry in Value)
            {
                // OLE DB binds "?" placeholders by position, so values must be added in this same
                // order.
                values.Add("?");
            }
            strSql.AppendLine(string.Format("Values({0})", TStringHelper.Merge(values)));
            return strSql.ToString();
        }

        private static string QuoteName(string name)
        {
            // A closing bracket would end the quoted name early, so such names and null are
            // rejected with ArgumentException.
            if (name == null || name.IndexOf(']') >= 0)
                throw new ArgumentException("Invalid sheet or field name: " + name);
            return "[" + name + "]";
        }

        private static void SetParameters(OleDbCommand cmd, Object[] Value)
        {
            // Clearing is required because BatchInsertData reuses one command; old parameters
            // would otherwise add up row after row.
            cmd.Parameters.Clear();
            foreach (var entry in Value)
            {
                Object v = ValueToParameter(entry);
                OleDbParameter p = cmd.Parameters.AddWithValue("?", v);
                // Date type makes the provider pass a date rather than inferring the type from the
                // value.
                if (v is DateTime) p.OleDbType = OleDbType.Date;
            }
        }

        private static Object ValueToParameter(Object value)
        {
            // Null and DBNull both become DBNull.Value, which writes an empty cell.
            if (value == null || value == DBNull.Value) return DBNull.Value;
            else if (value is bool) return ((bool)value) ? 1 : 0;
            else if (value is Enum) return Convert.ToInt32(value);
            else if (value is IConvertible) return value;
            else return TConvert.ToString(value);
        }

        private string ValueToSqlStr(Object value)
        {
            if (value == null || value == DBNull.Value) return "null";
            else if (value is DateTime) return DateTimeHelper.DateTimeToSqlStr((DateTime)value);
            else if (value is bool) return ((bool)value) ? "1" : "0";
            else if (value is Enum) return Convert.ToInt32(value).ToString();
            else
            {
                string retstr = TConvert.ToString(value);
                if (value is string) return "'" + retstr.Replace("'", "''") + "'";
                else if (value is Guid) return "'" + retstr + "'";
                else return retstr;
            }
        }

        /// <summary>
        /// 向Sheet中插数据
        /// </summary>
        /// <param name="SheetName">Sheet名称</param>
        /// <param name="Values">列名&数据"键值对"</param>
        public void InsertData(string SheetName, Dictionary<string, Object> Values)
        {
            // A Dictionary enumerates Keys and Values in matching order, so column names and
            // values stay paired.
            Object[] rowValues = Values.Values.ToArray();
            string strSql = GetInsertSql(SheetName, Values.Keys.ToArray(), rowValues);
            OleDbCommand cmd = new OleDbCommand(strSql, conn);
            SetParameters(cmd, rowValues);
            conn.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
