// Stand-in for the Jet OLE DB provider's Excel 8.0 workbooks (Microsoft.Jet.OLEDB.4.0, a Windows driver that Mono does not
// implement): an ADO.NET provider (factory, connection, command) registered under the invariant name JetStandIn (the client's
// ExcelProvider setting names it) with what OleDBManageExcel (MDA.Base) calls. The Data Source of the connection string is the
// workbook, an Excel 97-2003 file (.xls) read on Open and written on Close by NPOI's HSSF. A table is a sheet whose first row
// holds the columns' names: CREATE TABLE [<name>] ([col] VarChar, ...) adds it (as in Jet, a name outside brackets is one
// word), Insert Into [<name>$]([col], ...) Values(...) appends a row, select * from [<name>$] reads its rows under those
// names (Import.Query), GetSchema lists the sheets as <name>$ (Tables) and the header cells of a sheet (Columns).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace JetStandIn
{
    public sealed class JetFactory : DbProviderFactory
    {
        public static readonly JetFactory Instance = new JetFactory();
        public override DbConnection CreateConnection() { return new JetConnection(); }
        public override DbCommand CreateCommand() { return new JetCommand(); }
    }

    public sealed class JetConnection : DbConnection
    {
        internal HSSFWorkbook Workbook;
        internal bool Changed;

        public override string ConnectionString { get; set; } = "";
        public override string Database { get { return ""; } }
        public override string DataSource { get { return (string)new DbConnectionStringBuilder { ConnectionString = ConnectionString }["Data Source"]; } }
        public override string ServerVersion { get { return "NPOI HSSF"; } }
        public override ConnectionState State { get { return Workbook == null ? ConnectionState.Closed : ConnectionState.Open; } }

        public override void Open()
        {
            if (!File.Exists(DataSource))
                Workbook = new HSSFWorkbook();
            else
                using (FileStream file = File.OpenRead(DataSource))
                    Workbook = new HSSFWorkbook(file);
            Changed = false;
        }

        public override void Close()
        {
            if (Workbook != null && Changed)
                using (FileStream file = File.Create(DataSource))
                    Workbook.Write(file);
            Workbook = null;
        }

        /// <summary>Tables: a row per sheet, named as Jet names a worksheet, with a trailing $ (TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME,
        /// TABLE_TYPE); Columns: a row per header cell
        /// of a sheet (TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME); the restrictions match those columns in order.</summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            bool tables = collectionName == "Tables";
            DataTable schema = new DataTable(collectionName);
            foreach (string column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", tables ? "TABLE_TYPE" : "COLUMN_NAME" })
                schema.Columns.Add(column);
            for (int i = 0; i < Workbook.NumberOfSheets; i++)
            {
                ISheet sheet = Workbook.GetSheetAt(i);
                IRow header = sheet.GetRow(0);
                string name = sheet.SheetName + "$";
                if (tables)
                    schema.Rows.Add(null, null, name, "TABLE");
                else if (header != null)
                    foreach (ICell cell in header.Cells)
                        schema.Rows.Add(null, null, name, cell.StringCellValue);
            }
            for (int i = 0; restrictionValues != null && i < restrictionValues.Length; i++)
                foreach (DataRow row in schema.Select().Where(r => restrictionValues[i] != null && (string)r[i] != restrictionValues[i]))
                    schema.Rows.Remove(row);
            return schema;
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        protected override DbCommand CreateDbCommand() { return new JetCommand { Connection = this }; }
        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
    }

    public sealed class JetCommand : DbCommand
    {
        static readonly Regex CreateTable = new Regex(@"^\s*CREATE\s+TABLE\s+(?:\[([^\]]+)\]|([^\W\d]\w*))\s*\(((?:\s*\[[^\]]*\]\s*\w+\s*,?)*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex InsertInto = new Regex(@"^\s*Insert\s+Into\s+\[(.+?)\$\]\s*\(((?:\s*\[[^\]]*\]\s*,?)*)\)\s*Values\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex SelectAll = new Regex(@"^\s*select\s+\*\s+from\s+\[(.+?)\$\]\s*$", RegexOptions.IgnoreCase);
        static readonly Regex ColumnName = new Regex(@"\[([^\]]*)\]");
        // a literal: quoted text ('' inside stands for '), null, or a number
        static readonly Regex Literal = new Regex(@"\s*('(?:[^']|'')*'|[^,]*?)\s*(?:,|$)");

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.None;
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { throw new NotSupportedException(); } }
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }

        /// <summary>The rows below a sheet's first row, a column a cell of that row (its text the column's name), the cells as
        /// their text (an empty cell null).</summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Match match = SelectAll.Match(CommandText);
            if (!match.Success)
                throw new NotSupportedException(CommandText);
            ISheet sheet = ((JetConnection)Connection).Workbook.GetSheet(match.Groups[1].Value) ?? throw new InvalidOperationException("No sheet " + match.Groups[1].Value);
            DataTable table = new DataTable(sheet.SheetName);
            foreach (ICell cell in sheet.GetRow(0).Cells)
                table.Columns.Add(cell.StringCellValue);
            for (int i = 1; i <= sheet.LastRowNum; i++)
                if (sheet.GetRow(i) is IRow row)
                    table.Rows.Add(table.Columns.Cast<DataColumn>().Select(c => row.GetCell(c.Ordinal)?.ToString() ?? (object)DBNull.Value).ToArray());
            return table.CreateDataReader();
        }
        public override object ExecuteScalar() { throw new NotSupportedException(); }

        public override int ExecuteNonQuery()
        {
            HSSFWorkbook workbook = ((JetConnection)Connection).Workbook;
            Match match = CreateTable.Match(CommandText);
            if (match.Success)
            {
                IRow header = workbook.CreateSheet(match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value).CreateRow(0);
                foreach (Match column in ColumnName.Matches(match.Groups[3].Value))
                    header.CreateCell(header.Cells.Count).SetCellValue(column.Groups[1].Value);
            }
            else if ((match = InsertInto.Match(CommandText)).Success)
            {
                ISheet sheet = workbook.GetSheet(match.Groups[1].Value) ?? throw new InvalidOperationException("No sheet " + match.Groups[1].Value);
                string[] header = sheet.GetRow(0).Cells.Select(c => c.StringCellValue).ToArray();
                string[] columns = ColumnName.Matches(match.Groups[2].Value).Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                string values = match.Groups[3].Value;
                IRow row = sheet.CreateRow(sheet.LastRowNum + 1);
                int at = 0;
                foreach (string column in columns)
                {
                    Match literal = Literal.Match(values, at);
                    at = literal.Index + literal.Length;
                    string value = literal.Groups[1].Value;
                    // the columns are VarChar (the one type that the export declares), so a value is written as its text
                    if (value.StartsWith("'"))
                        row.CreateCell(Array.IndexOf(header, column)).SetCellValue(value.Substring(1, value.Length - 2).Replace("''", "'"));
                    else if (!value.Equals("null", StringComparison.OrdinalIgnoreCase))
                        row.CreateCell(Array.IndexOf(header, column)).SetCellValue(value);
                }
            }
            else
                throw new NotSupportedException(CommandText);
            ((JetConnection)Connection).Changed = true;
            return 1;
        }
    }
}
