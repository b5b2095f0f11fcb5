/*
 * Reads sheet and column names from an Excel workbook and writes sheets and rows to it through an
 * ADO.NET provider. The constructor builds one connection that is not yet open. Each public method
 * opens it, runs its commands and closes it again in a finally block, so the connection is never
 * left open between calls. Inserts are sent as SQL text: GetInsertSql builds the statement, and
 * ValueToSqlStr turns each value into a literal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Data.Common;
using System.Data;
using Welroren.MDA.Utils;
using System.IO;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    ///可以对Excle进行更新和读取数据
    /// </summary>
    public class OleDBManageExcel
    {
        /// <summary>
        /// The workbook path, checked by GetSheetInfos before it opens the connection.
        /// </summary>
        private string FileName;
        /// <summary>
        /// One connection shared by every method and reopened on each call, so the methods must not
        /// run at the same time on one instance.
        /// </summary>
        private DbConnection conn = null;
        /// <summary>
        /// Excel 的 ADO.NET 提供者：appSettings 的 ExcelProvider，未指定时为 System.Data.OleDb
        /// </summary>
        static string ExcelProviderName
        {
            get
            {
                // The setting is read on every call, so a changed ExcelProvider value takes effect
                // for connections created afterwards.
                string setting = ConfigurationManager.AppSettings["ExcelProvider"];
                return string.IsNullOrEmpty(setting) ? "System.Data.OleDb" : setting;
            }
        }
        public OleDBManageExcel(string FileName, bool IsRead)
        {
            this.FileName = FileName;
            conn = CreateConnection(FileName, IsRead);
        }

        /// <summary>A connection to the workbook through the Excel provider, not opened (Import.Query reads a sheet over one).</summary>
        internal static DbConnection CreateConnection(string FileName, bool IsRead)
        {
            DbConnection conn = DbProviderFactories.GetFactory(ExcelProviderName).CreateConnection();
            // Only IMEX depends on the flag: a reading connection gets IMEX=1, and any other gets
            // IMEX=0. HDR=Yes makes the first row of a sheet its column names.
            conn.ConnectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties='Excel 8.0;HDR=Yes;IMEX={1}'", 
                FileName, IsRead ? 1 : 0);
            return conn;
        }

        /// <summary>
        /// 获取工作表信息（工作表的名称和列的字段）
        /// </summary>
        public Dictionary<string, List<string>> GetSheetInfos()
        {
            // A missing file gives null rather than an empty dictionary, so callers must check for
            // both.
            if (!File.Exists(FileName))
                return null;
            Dictionary<string, List<string>> dicTabInfo = new Dictionary<string, List<string>>();
            conn.Open();
            try
            {
                // The restriction array filters the Tables schema on its fourth column, keeping
                // only rows of type TABLE.
                DataTable dt = conn.GetSchema("Tables", new string[] { null, null, null, "TABLE" });
                // A workbook with no tables is reported as an error and logged before the
                // exception is thrown.
                if (dt == null || dt.Rows.Count == 0)
                {
                    LoggingService.Error("Could not get sheet names");
                    throw new Exception("Could not get sheet names");
                }
                foreach (DataRow dr in dt.Rows)
                {
                    string strSheet = dr["TABLE_NAME"].ToString();
                    // For example, "Sheet1$" is kept and becomes the key "Sheet1", while a named
                    // range such as "Data" is skipped.
                    if (!strSheet.EndsWith("$"))//工作表的名称以$结尾, 忽略其他(命名区域)
                        continue;
                    //取得Shee的字段
                    DataTable dr2 = conn.GetSchema("Columns", new string[] { null, null, strSheet, null });
                    List<string> ColList = new List<string>();
                    for (int i = 0; i < dr2.Rows.Count; i++)
                    {
                        // The fourth item of a Columns schema row is the column name.
                        ColList.Add(dr2.Rows[i].ItemArray[3].ToString());
                    }
                    // TrimEnd removes every trailing "$". Dictionary.Add throws if two sheets trim
                    // to the same name.
                    dicTabInfo.Add(strSheet.TrimEnd('$'), ColList);
                }
            }
            finally
            {
                conn.Close();
            }
            return dicTabInfo;
        }

        /// <summary>
        /// 建立工作表
        /// </summary>
        public void AddSheet(string SheetName, IList<string> Fields)
        {
            IList<string> fieldlist = new List<string>();
            foreach (string s in Fields)
            {
                // Every column is created as VarChar, whatever data it will later hold.
                fieldlist.Add(string.Format("[{0}] VarChar", s));
            }
            // The name is used without a "$" suffix here, but GetInsertSql adds one when inserting
            // into the sheet.
            string createTable = string.Format("CREATE TABLE [{0}] ({1})", SheetName, TStringHelper.Merge(fieldlist));
            DbCommand cmd = CreateCommand(createTable);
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

        /// <summary>
        /// 按数组批量插入数据
        /// </summary>
        /// <param name="SheetName">插入的工作表</param>
        /// <param name="Fields">域</param>
        /// <param name="Values">插入的值</param>
        public void BatchInsertData(string SheetName, string[] Fields, object[,] Values)
        {
            // One command is reused for all rows, and only its text changes inside the loop.
            DbCommand cmd = CreateCommand(string.Empty);
            conn.Open();
            try
            {
                // Each row of Values (dimension 0) becomes one INSERT, and its columns (dimension
                // 1) must line up with Fields by position. No transaction is used, so rows
                // inserted before a failing row stay in the workbook.
                for (int i = 0; i < Values.GetLength(0); i++)
                {
                    IList<object> valuelist = new List<object>();
                    for (int j = 0; j < Values.GetLength(1); j++)
                    {
                        valuelist.Add(Values[i, j]);
                    }
                    string insertSQL = GetInsertSql(SheetName, Fields, valuelist.ToArray());
                    cmd.CommandText = insertSQL;
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                conn.Close();
            }
        }
        private DbCommand CreateCommand(string Sql)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = Sql;
            return cmd;
        }
        /// <summary>
        /// 获取插入语句
        /// </summary>
        /// <param name="SheetName"></param>
        /// <param name="Fields"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private string GetInsertSql(string SheetName, string[] Fields, object[] Value)
        {
            StringBuilder sb = new StringBuilder();
            IList<string> fieldlist = new List<string>();
            foreach (string field in Fields)
            {
                fieldlist.Add("[" + field + "]");
            }
            // For example, sheet "Data" with fields A and B gives "Insert Into [Data$]([A],[B])",
            // followed by a "Values(...)" line.
            sb.AppendLine(string.Format("Insert Into [{0}$]({1})", SheetName, TStringHelper.Merge(fieldlist)));
            IList<string> valuelist = new List<string>();
            foreach (object v in Value)
            {
                valuelist.Add(ValueToSqlStr(v));
            }
            sb.AppendLine(string.Format("Values({0})", TStringHelper.Merge(valuelist)));
            return sb.ToString();
        }
        /// <summary>
        /// 转换成字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string ValueToSqlStr(object value)
        {
            // The order of the checks matters: DateTime, bool and Enum are turned into literals
            // before the general case, so an enum becomes its number, not its name.
            if (value == null || value == DBNull.Value)
                return "null";
            else if (value is DateTime)
                return DateTimeHelper.DateTimeToSqlStr((DateTime)value);   // 转换成SQL格式
            else if (value is bool)
                return (bool)value ? "1" : "0";
            else if (value is Enum)
                return Convert.ToInt32(value).ToString();
            else
            {
                // Only strings and Guids are quoted. A string has each single quote doubled, so
                // O'Neil becomes 'O''Neil'. Other values, such as numbers, are written unquoted as
                // TConvert.ToString returns them.
                string Result = TConvert.ToString(value);
                if (value is String)
                    return "'" + Result.Replace("'", "''") + "'";
                else if (value is Guid)
                    return "'" + Result + "'";
                else
                    return Result;
            }
        }
        /// <summary>
        /// 插入一行数据
        /// </summary>
        /// <param name="SheetName"></param>
        /// <param name="Values"></param>
        public void InsertData(string SheetName, Dictionary<string, Object> Values)
        {
            // Column names come from Keys and values from Values of the same dictionary, and the
            // two sequences follow the same order.
            string insert = GetInsertSql(SheetName, Values.Keys.ToArray(), Values.Values.ToArray());
            DbCommand cmd = CreateCommand(insert);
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
