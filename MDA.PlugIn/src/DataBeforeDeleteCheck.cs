/*
 * Guards deletes of the owner table against rows in other tables that still reference them, using
 * field-reference metadata read from the system database. Before the entity server commits,
 * Table_OnBeforeUpdateTran gathers the original keys of deleted delta rows and runs the check
 * batch built by GetDeleteSQLStr. On a hit it adds an error naming the referencing table and the
 * row's title fields, and cancels. Per record, _Owner_UpdatingRecord runs the set-null or
 * cascade-delete statements from GetUpdateOrDelSql for each deleted row. Both steps share the
 * reference rows that GetDeleteSQLStr caches in aTable.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text;
//Add
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using Welroren.MDA.Utils.Aop;
using Welroren.MDA.PlugIn;
using TableRefDelCode = Welroren.MDA.Base.FieldRefDelete_Code;


namespace Welroren.MDA.PlugIn
{
    public class DataBeforeDeleteCheck : BasePlugin_TableAdapter
    {
        public DataBeforeDeleteCheck(MDTableAdapter owner) : base(owner) { }
        string atablename;
        private string[] keyFieldNames;
        /// <summary>
        /// Metadata field id whose incoming references are searched; Activate decides which id this
        /// is.
        /// </summary>
        private int keyFieldId;
        /// <summary>
        /// Reference rows loaded by GetDeleteSQLStr and reused by GetUpdateOrDelSql, so a delete
        /// check must have run before the per-record handler needs them.
        /// </summary>
        DataTable aTable = null;

        private List<FieldDefine> aFieldDefine = null;
        private TDataError aErrorCollection = new TDataError();
        //方法
        protected override void Activate()
        {
            base.Activate();
            atablename = Owner.TableName;
            keyFieldNames = Owner.KeyFields;
            aFieldDefine = Owner.TDefine.Fields;

            // Only the first key field counts. Its RefField's Field_ID wins, then a nonzero
            // RefField_ID, then its own ID; e.g. a key with no RefField and RefField_ID 0 keeps
            // its own ID.
            FieldDefine DefineItem = Owner.TDefine.Fields[keyFieldNames[0], true];
            if (DefineItem.RefField != null) keyFieldId = DefineItem.RefField.Field_ID;
            else if (DefineItem.RefField_ID != 0) keyFieldId = DefineItem.RefField_ID;
            else keyFieldId = DefineItem.ID;
            Owner.EntityServer.PreUpdating -= new System.EventHandler<EntityUpdateContext>(Table_OnBeforeUpdateTran);
            Owner.UpdatingRecord -= new System.EventHandler<TableUpdateRecordContext>(_Owner_UpdatingRecord);
            Owner.EntityServer.PreUpdating += new System.EventHandler<EntityUpdateContext>(Table_OnBeforeUpdateTran);
            Owner.UpdatingRecord += new System.EventHandler<TableUpdateRecordContext>(_Owner_UpdatingRecord);
        }

        protected override void Deactivate()
        {
            Owner.EntityServer.PreUpdating -= new System.EventHandler<EntityUpdateContext>(Table_OnBeforeUpdateTran);
            Owner.UpdatingRecord -= new System.EventHandler<TableUpdateRecordContext>(_Owner_UpdatingRecord);
            base.Deactivate();
        }

        private static string EscapeSqlText(string value)
        {
            // Doubling single quotes lets a value sit inside a T-SQL string literal; e.g. O'Neil
            // becomes O''Neil, and QuoteSqlValue then gives 'O''Neil'.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string QuoteSqlValue(string value)
        {
            return "'" + EscapeSqlText(value) + "'";
        }

        private string GetDeleteSQLStr(string fieldvalues)
        {
            string SqlIfObject = " if Exists(select * from sysobjects where id= object_id('{0}'))";
            // {3} is the comma list of quoted keys. When a referencing row is found, the batch
            // selects the table title and that value and returns, so only the first referencing
            // table is reported. Because of ISNULL(@keyid,0)<>0, a referencing value of 0 counts
            // as no reference.
            string CheckSql = " select @keyid={0} From {1} Where {2} In ({3})  if isnull(@keyid,0)<>0 begin select  '{4}',@keyid return  end ";
            string Sqls = "";

            if (keyFieldNames.Length > 0)
            {
                using (TConnection aDatasource = ConnectionService.GetConnection(DataBaseUnit.System))
                {
                    // Reads every field reference whose target is keyFieldId, limited to tables
                    // with TableType_Code 0 whose Table_Name equals SourceName.
                    aTable = DBHelper.ExecuteTable(aDatasource, @"
-- Get need delete table and field
Select a.Delete_Code,b.Field_Id,b.Field_title,
b.SelectFieldName as FromField,
b1.Table_Id,
b1.SourceName as Table_Name,
b1.Table_Title,c.Field_Id as RefField_Id, 
c.Field_title as RefField_title,
c.SelectFieldName as RefFromField,
c1.Table_Id as RefTable_Id,
c1.SourceName as RefTable_Name,
c1.Table_Title as RefTable_Title 
from mdFieldRef a 
left join mdField b on b.Field_Id=a.Field_Id     
left join mdTable b1 on b1.Table_Id=b.Table_Id     
left join  mdField c on c.Field_Id=a.RefField_Id     
left join mdTable c1 on c1.Table_Id=c.Table_Id  
where c.Field_Id={0} and b1.TableType_Code=0 
and b1.Table_Name = b1.SourceName
",
                        keyFieldId);
                }
                foreach (DataRow Row in aTable.Rows)
                {
                    TableRefDelCode DelCode = (TableRefDelCode)TConvert.ToInt(Row["Delete_Code"]);
                    // Only rows with Delete_Code 1 or 4 add a check, each wrapped so that a table
                    // missing from sysobjects is skipped.
                    if (TConvert.ToInt(Row["Delete_Code"]) == 1 || TConvert.ToInt(Row["Delete_Code"]) == 4)
                        Sqls += string.Format(SqlIfObject, Row["Table_Name"]) + " begin " + string.Format(CheckSql, Row["FromField"], Row["Table_Name"], Row["FromField"], fieldvalues, EscapeSqlText(TConvert.ToString(Row["Table_Title"]))) + " end ";
                }
            }
            return Sqls;

        }
        private void Table_OnBeforeUpdateTran(object sender, EntityUpdateContext e)
        {
            string keyvalue = "";
            string Msg = "资料[{1}]被数据表[\"{0}\"]引用,不能删除!";
            // This local holds the delta table and hides the field that GetDeleteSQLStr fills.
            DataTable aTable = e.Delta.Tables[Owner.TableName];
            List<string> NameList = new List<string>();
            StringBuilder aValue = new StringBuilder();
            //取得标题字段
            foreach (FieldDefine Item in aFieldDefine)
            {
                if (Item.IsTitleField)
                {
                    NameList.Add(Item.Field_Name);
                }
            }
            //take key
            if (keyFieldNames.Length > 0)
            {
                // Original values are read because a deleted DataRow has no current version; e.g.
                // deleted keys 7 and 9 give '7','9'.
                foreach (DataRow row in aTable.Rows)
                {
                    //取得被删除的资料行；
                    if (row.RowState == DataRowState.Deleted)
                    {
                        if (keyvalue == "")
                            keyvalue = QuoteSqlValue(TConvert.ToString(row[keyFieldNames[0], DataRowVersion.Original]));
                        else
                            keyvalue += "," + QuoteSqlValue(TConvert.ToString(row[keyFieldNames[0], DataRowVersion.Original]));
                    }
                }
                if (keyvalue != "")
                {
                    string sql = " declare @keyid int " + GetDeleteSQLStr(keyvalue);
                    if (!string.IsNullOrEmpty(sql))
                    {
                        TConnection aDatasource;
                        aDatasource = Owner.Connection;
                        // A non-null result means a check hit: [0] is the referencing table title
                        // and [1] the referenced key.
                        object[] HasRefValues = aDatasource.ExecuteScalars(sql);
                        if (HasRefValues != null)
                        {

                            // Appends the title-field values of every row whose key equals the
                            // reported one, comparing as integers and reading original values for
                            // deleted rows.
                            foreach (DataRow row in aTable.Rows)
                            {
                                if (row.RowState == DataRowState.Deleted)
                                {
                                    if (TConvert.ToInt(row[keyFieldNames[0], DataRowVersion.Original]) == (TConvert.ToInt(HasRefValues[1])))
                                    {
                                        foreach (string aName in NameList)
                                            aValue.Append(TConvert.ToString(row[aName, DataRowVersion.Original]));
                                    }
                                }
                                else
                                {
                                    if (TConvert.ToInt(row[keyFieldNames[0]]) == (TConvert.ToInt(HasRefValues[1])))
                                    {
                                        foreach (string aName in NameList)
                                            aValue.Append(TConvert.ToString(row[aName]));
                                    }

                                }

                            }
                            // {0} receives the referencing table title and {1} the joined title
                            // values; the context is then marked cancelled.
                            Msg = string.Format(Msg, HasRefValues[0], aValue.ToString());
                            e.Errors.Add(Msg);
                            e.Cancel = true;
                        }
                    }
                }
            }
        }


        private string GetUpdateOrDelSql(string keyvalue)
        {
            // For each cached reference row, SetNull clears the referencing field and
            // CascadeDelete removes the referencing rows; other codes add nothing. keyvalue
            // arrives already quoted.
            string UpdateSql = " if Exists(select * from sysobjects where id= object_id('{0}'))    Update {1} Set {2}=null Where {3}={4}  ";
            string DelSql = " if Exists(select * from sysobjects where id= object_id('{0}'))    Delete From {1} Where {2}={3} ";

            string Sqls = "";
            foreach (DataRow row in aTable.Rows)
            {
                switch ((TableRefDelCode)TConvert.ToInt(row["Delete_Code"]))
                {
                    case TableRefDelCode.SetNull:
                        Sqls += string.Format(UpdateSql, row["Table_Name"], row["Table_Name"], row["FromField"], row["FromField"], keyvalue);
                        break;
                    case TableRefDelCode.CascadeDelete:
                        Sqls += string.Format(DelSql, row["Table_Name"], row["Table_Name"], row["FromField"], keyvalue);
                        break;

                }

            }

            return Sqls;
        }
        void _Owner_UpdatingRecord(object sender, TableUpdateRecordContext e)
        {

            string sql;
            TConnection aDatasource;
            if (e.Row.RowState == DataRowState.Deleted)
            {
                // Each deleted record gets its own statement built from its original key and run
                // on the owner's connection; an empty statement is skipped.
                sql = GetUpdateOrDelSql(QuoteSqlValue(TConvert.ToString(e.Row[keyFieldNames[0], DataRowVersion.Original])));
                if (!string.IsNullOrEmpty(sql))
                {
                    aDatasource = Owner.Connection;
                    aDatasource.ExecuteNonQuery(sql);
                }
            }
        }

    }
}
