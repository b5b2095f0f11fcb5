/*
 * Copies, merges and totals rows from a source DataTable into a target table, following a list of
 * field definitions. It works like a small in-memory SELECT with GROUP BY. TableSQLFieldList turns
 * short text statements into TableSQLFieldDefine entries. GetMapFields then matches each entry to
 * a source column and a target column, and builds the target table when none is passed in.
 * SelectInto walks the filtered source rows and picks a row version and a sign from each row's
 * state. MergeRow finds or creates the target row by its key values, then assigns the values or
 * adds them into running totals. Static helpers wrap these steps and collect distinct IDs, and
 * DataServiceImplement fetches tables through either a local path or a server path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base {
    /// <summary>
    /// Describes one target field: where its value comes from (SrcCode with FromField and
    /// FromTable, or Expr), whether it belongs to the key that locates target rows, and how its
    /// value is written or totalled.
    /// </summary>
    [Serializable]
    public class TableSQLFieldDefine {
        /// <summary>
        /// Name of the target column, used both to find that column in an existing target table and
        /// to create it in a new one.
        /// </summary>
        public string FieldField {get;set;}
        public TableSQLFieldFromCode SrcCode {get;set;}
        /// <summary>
        /// Name of the source column in the table that SrcCode selects; for FromFieldExpr it holds
        /// the expression text instead.
        /// </summary>
        public string FromField {get;set;}
        public string FromTable {get;set;}
        /// <summary>
        /// Read only when SrcCode is FromExpr: MergeRow evaluates it for each row, and its
        /// GetValueType gives the new column's type.
        /// </summary>
        public IExpr<object,IRecContext> Expr {get;set;}
        /// <summary>
        /// Key fields become the primary key of a newly built target table, and their values, in
        /// list order, are passed to Rows.Find to merge rows.
        /// </summary>
        public bool IsKey {get;set;}


        /// <summary>
        /// Any value other than No makes MergeRow add the source value to the current target value
        /// instead of overwriting it.
        /// </summary>
        public AggregateType Aggregate {get;set;} //汇总数据字段

        /// <summary>
        /// When set, both the read and the write go to the parent row of the target row, in that
        /// parent table's column with the same name.
        /// </summary>
        public bool ToParent {get;set;}//是否仅给父表赋值

        public bool NoLookup {get;set;} //仅赋值不触发查询
        public bool NoTrigger {get;set;} //仅赋值不触发事件

        /// <summary>
        /// Starts as string and is overwritten by GetMapFields with the resolved source type; it
        /// becomes the column type when a target table is built.
        /// </summary>
        public Type FieldType { get; set; }

        public TableSQLFieldDefine( string FieldField, TableSQLFieldFromCode SrcCode, string FromField, string FromTable, IExpr<object, IRecContext> Expr, AggregateType Aggregate,bool ToParent,bool NoTrigger,bool NoLookup)
        {
            this.FieldField = FieldField;
            this.SrcCode = SrcCode;
            // An empty source name means the value is copied from the column with the same name.
            this.FromField = string.IsNullOrEmpty( FromField ) ? FieldField : FromField;
            this.FromTable = FromTable;
            this.Expr = Expr;
            this.IsKey = false;
            this.FieldType = typeof(string);
            this.Aggregate = Aggregate;
            this.ToParent = ToParent;
            this.NoTrigger = NoTrigger;
            this.NoLookup = NoLookup;
        }
    }

    [Serializable]
    public  class TableSQLFieldList:List<TableSQLFieldDefine> {
        /// <summary>
        /// Evaluated in MergeRow for each source row and version; rows for which it returns false
        /// are skipped, and null lets every row through.
        /// </summary>
        public IExpr<bool,IRecContext> Condition {get;set;} //条件
        public TableSQLFieldList() {
            this.Condition = null;
        }
        /// <summary>
        /// 从字段列表中为ToTable创建匹配字段
        /// a,b,c
        /// </summary>
        public void AddFields( string fields) {
            // Example: "a, b,,c" yields the three statements "a", "b" and "c"; blank pieces are
            // dropped.
            string[] f = fields.Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries );
            foreach (string ff in f) {
                string ffTrim = ff.Trim();
                if(string.IsNullOrEmpty(ffTrim))continue;

                TableSQLFieldDefine fd = ParseField( ffTrim ,null);

                this.Add( fd );
            }
        }

        /// <summary>
        /// Each array element is treated as one statement and is not split on commas.
        /// </summary>
        public void AddFields( string[] fields) {
            foreach (string f in fields) {
                string ff = f.Trim();
                if(string.IsNullOrEmpty(ff))continue;

                TableSQLFieldDefine fd = ParseField( ff,null );

                this.Add( fd );
            }
        }

        //格式化表达为字段定义
        //xxx
        //xx/parent
        //yyy.zzz //来自表yyy中的zzz
        public void AddFields( string FieldStatement,IExpr<object,IRecContext> Expr) { 
           // Passing an Expr makes the field FromExpr whatever options the text holds.
           this.Add( ParseField( FieldStatement ,Expr));
        }
        /// <summary>
        /// Statement form is target[=source][/option...], where source may be table.field. The text
        /// is split on '=', '/' and space; the first token is the target, and the second is the
        /// source only when an '=' follows the first character. Example: "Amount=Price/sum/key"
        /// gives target Amount, source Price, Sum aggregation and key. Because of this split, a
        /// source or expression cannot itself contain '=', '/' or spaces.
        /// </summary>
        private static TableSQLFieldDefine ParseField( string FieldText,IExpr<object,IRecContext> Expr) {
            string[] ss = FieldText.Split( new char[] { '=', '/', ' ' }, StringSplitOptions.RemoveEmptyEntries ) ;
            string strField = ss[0];
               
            string strSrc = strField;

            if(FieldText.IndexOf( "=" ,StringComparison.OrdinalIgnoreCase)>0) {
              strSrc = ss[1];
            }

            string strFromTable = null;
            // Example: "Bill.Amt" gives FromTable Bill, FromField Amt and FromThirdTable; only the
            // first two dot-separated parts are used.
            if (strSrc.IndexOf( '.' ) > 0) {
               string[] sr = strSrc.Split( '.' );
               strSrc = sr[1];
               strFromTable = sr[0];
            }




            AggregateType agg = AggregateType.No;
            TableSQLFieldFromCode codex = strFromTable != null ? TableSQLFieldFromCode.FromThirdTable : TableSQLFieldFromCode.FromField;
            bool key = false;
            bool toParent = false;
            bool noTrigger = false;
            bool NoLookup = false;
            


            // Options are matched as case-insensitive substrings of the whole text, not as tokens,
            // in this order, so a later match overrides the source kind or aggregation.
            // "x/sum/count" ends as Count, and "x/p/dup" ends as FromSampleRow. "/p" matches any
            // option that begins with p, so "xx/parent" becomes FromParentRec.
            if ( FieldText.IndexOf( '/' ) > 0) {
              if ( FieldText.IndexOf( "/sum" ,StringComparison.OrdinalIgnoreCase)>0) {
                agg = AggregateType.Sum;
              }
              if ( FieldText.IndexOf( "/count" ,StringComparison.OrdinalIgnoreCase)>0) {
                agg = AggregateType.Count;
              }
              if ( FieldText.IndexOf( "/key" ,StringComparison.OrdinalIgnoreCase)>0) {
                key = true;
              }
              if ( FieldText.IndexOf( "/FromParent" ,StringComparison.OrdinalIgnoreCase)>0) {
                codex = TableSQLFieldFromCode.FromParentRec;
              }
              if ( FieldText.IndexOf( "/p" ,StringComparison.OrdinalIgnoreCase)>0) {
                codex = TableSQLFieldFromCode.FromParentRec;
              }
              if ( FieldText.IndexOf( "/toparent" ,StringComparison.OrdinalIgnoreCase)>0) {
                toParent = true;
              }
              if ( FieldText.IndexOf( "/NoAssign" ,StringComparison.OrdinalIgnoreCase)>0) {
                codex = TableSQLFieldFromCode.FromAssignTable;
              }
                
              if ( FieldText.IndexOf( "/Expr" ,StringComparison.OrdinalIgnoreCase)>0) {
                  codex = TableSQLFieldFromCode.FromFieldExpr;
              }
              if ( FieldText.IndexOf( "/Duplicate" ,StringComparison.OrdinalIgnoreCase)>0) {
                  codex = TableSQLFieldFromCode.FromSampleRow;
              }
              if ( FieldText.IndexOf( "/dup" ,StringComparison.OrdinalIgnoreCase)>0) {
                  codex = TableSQLFieldFromCode.FromSampleRow;
              }
              if ( FieldText.IndexOf( "/NoTrigger" ,StringComparison.OrdinalIgnoreCase)>0) {
                  noTrigger = true;
              }
              if ( FieldText.IndexOf( "/NoLookup" ,StringComparison.OrdinalIgnoreCase)>0) {
                   NoLookup = true;
              }
            }


            // An Expr overrides any source kind chosen from the text.
            if (Expr != null) {
                codex = TableSQLFieldFromCode.FromExpr;
            }

            TableSQLFieldDefine fd = new TableSQLFieldDefine( strField, codex, strSrc,strFromTable, Expr,agg,toParent,noTrigger,NoLookup);
            // Set after construction, because the constructor always starts IsKey at false.
            fd.IsKey = key;
            return fd;
        }

    }

    /// <summary>
    /// Pairs a definition with its resolved columns. FromColumn stays null for FromExpr and
    /// FromFieldExpr. ToColumn is null when an existing target table lacks the column, and writes
    /// to it are then skipped through ColumnOf.
    /// </summary>
    public class FieldMap { 

        public TableSQLFieldDefine Define {get;set;}
        public DataColumn ToColumn {get;set;}
        public DataColumn FromColumn {get;set;}

        public FieldMap(TableSQLFieldDefine Define,DataColumn ToColumn, DataColumn FromColumn) {
            this.Define = Define;
            this.ToColumn = ToColumn;
            this.FromColumn = FromColumn;
        }

    }

    /// <summary>
    /// Runs a definition list against FromTable; a single instance can fill several target tables
    /// through SelectInto.
    /// </summary>
    public class TableSQL {
        public TableSQLFieldList Define {get;set;} //需要计算的字段
        public DataTable FromTable {get;set;} //源数据表



        public TableSQL(TableSQLFieldList Define,DataTable FromTable) {
            this.Define = Define;
            this.FromTable = FromTable;
        }
        /// <summary>
        /// Statements are parsed with the comma rules of AddFields(string).
        /// </summary>
        public TableSQL(string Fields,DataTable FromTable) {
            this.Define = new TableSQLFieldList();
            this.Define.AddFields(Fields);
            this.FromTable = FromTable;
        }

        /// <summary>
        /// 从FromTable按照定义的字段中查询
        /// </summary>
        /// <param name="WhereFilter"></param>
        /// <returns></returns>     
        public DataTable Select( string WhereFilter) {
            // Defaults to every row-state kind in AllUpdated.
            return this.Select( WhereFilter,UpdateFilter.AllUpdated);
        }

        public DataTable Select( string WhereFilter,UpdateFilter WhereUpdateKind) {
            return this.SelectInto( WhereFilter,WhereUpdateKind,null,null,null);
        }

        public DataTable Select( DataRow[]  FromRows, UpdateFilter WhereUpdateKind) {
            return SelectInto( FromRows,WhereUpdateKind,null,null,null);

        }

        /// <summary>
        /// When ToTable is null, GetMapFields builds a new table through its ref argument and
        /// AcceptChanges runs at the end, so its rows end Unchanged. An existing target keeps its
        /// row states, so the merge shows up as pending changes there.
        /// </summary>
        public DataTable SelectInto( DataRow[]  FromRows, UpdateFilter WhereUpdateKind,DataTable ToTable,DataRow MasterRow,DataRow SampleRow) {

            bool IsNewTable = false;
            if(ToTable == null) IsNewTable = true;
            List<FieldMap> MapFields =  GetMapFields(FromTable,ref ToTable);
            


            foreach(DataRow row in FromRows) {
              // Deleted rows only have an Original version, so they are merged as negative. For a
              // Modified row with both Modified flags, the original is subtracted and the current
              // value added: a Sum field changed from 10 to 15 gives -10 then +15, a net +5.
              switch (row.RowState) {
                    case DataRowState.Added:
                        if (( WhereUpdateKind & UpdateFilter.Added) == UpdateFilter.Added) {
                            MergeRow(ToTable, row, DataRowVersion.Current,MasterRow,SampleRow,true,MapFields);
                        }
                        break;
                    case DataRowState.Deleted:
                        if (( WhereUpdateKind & UpdateFilter.Deleted) == UpdateFilter.Deleted) {
                            MergeRow(ToTable, row, DataRowVersion.Original,MasterRow,SampleRow,false,MapFields);
                        }
                        break;
                    // Detached rows count as additions and use the Added flag.
                    case DataRowState.Detached:
                        if (( WhereUpdateKind & UpdateFilter.Added) == UpdateFilter.Added) {
                            MergeRow(ToTable, row, DataRowVersion.Current,MasterRow,SampleRow,true,MapFields);
                        }
                        break;
                    case DataRowState.Modified:
                        if (( WhereUpdateKind & UpdateFilter.ModifiedOriginal) == UpdateFilter.ModifiedOriginal) {
                            MergeRow(ToTable, row, DataRowVersion.Original,MasterRow,SampleRow,false,MapFields);
                        }
                        if (( WhereUpdateKind & UpdateFilter.ModifiedCurrent) == UpdateFilter.ModifiedCurrent) {
                            MergeRow(ToTable, row, DataRowVersion.Current,MasterRow,SampleRow,true,MapFields);
                        }
                        break;
                    case DataRowState.Unchanged:
                        if (( WhereUpdateKind & UpdateFilter.Unchanged) == UpdateFilter.Unchanged) {
                            MergeRow(ToTable, row, DataRowVersion.Current,MasterRow,SampleRow,true,MapFields);
                        }
                        break;
                    // Any other state is merged as current and positive without checking the
                    // flags.
                    default:
                        //All
                        MergeRow(ToTable, row, DataRowVersion.Current,MasterRow, SampleRow,true,MapFields);
                        break;
                }
            }
            if(IsNewTable)ToTable.AcceptChanges();

            return ToTable;
        }

        /// <summary>
        /// UpdateFilter is cast straight to DataViewRowState, so its bits are read as row-state
        /// bits when the source is pre-filtered with no sort order. The per-row switch then picks
        /// versions from those same flags.
        /// </summary>
        public DataTable SelectInto( string WhereFilter,UpdateFilter WhereUpdateKind,DataTable ToTable,DataRow MasterRow,DataRow SampleRow) {
            //原始行过滤
            DataRow[] FromRows = FromTable.Select(WhereFilter,null,(DataViewRowState)WhereUpdateKind);
            return this.SelectInto( FromRows,WhereUpdateKind,ToTable,MasterRow,SampleRow);
        }

        /// <summary>
        /// Resolves every definition to its columns, raising MDAException when a source table or
        /// column is missing. It also writes the resolved type back into each shared definition's
        /// FieldType, and hands a newly built table back to the caller through ToTable.
        /// </summary>
        private List<FieldMap>  GetMapFields(DataTable FromTable,ref DataTable ToTable) { 
            bool IsNewTable = false;
            if(ToTable == null){
                ToTable = new DataTable();
               IsNewTable = true;
            }


            List<FieldMap> MapFields = new List<FieldMap>();
            List<DataColumn> KeyColumns = new List<DataColumn>();

            foreach(TableSQLFieldDefine f in this.Define) {
                DataColumn fromField = null ;
                DataColumn toColumn = null;


                // For an existing target, a missing column gives a null ToColumn rather than an
                // error.
                if(!IsNewTable)toColumn = ToTable.Columns[f.FieldField];

                switch (f.SrcCode) {
                    case TableSQLFieldFromCode.FromField:
                        fromField = FromTable.Columns[f.FromField];
                        if(fromField == null) throw new MDAException("Field {0} not exists in Table {1}",f.FromField,FromTable.TableName);
                        f.FieldType = fromField.DataType;
                        break;
                    case TableSQLFieldFromCode.FromParentRec:
                        // The parent table comes from TTableHelper; a table without a parent fails
                        // here.
                        DataTable FromParentTable = TTableHelper.GetParentTable(FromTable);
                        if(FromParentTable == null) throw new MDAException("Table {0} does not has parent",FromTable.TableName);
                        fromField = FromParentTable.Columns[f.FromField];
                        if(fromField == null) throw new MDAException("Field {0} not exists in Table {1}",f.FromField,FromParentTable.TableName);
                        f.FieldType = fromField.DataType;

                        break;
                    case TableSQLFieldFromCode.FromThirdTable:
                        // The third table is looked up by name in FromTable's DataSet, so a source
                        // table outside any DataSet cannot use table.field sources.
                        DataTable FromThirdTable = FromTable.DataSet!=null?FromTable.DataSet.Tables[f.FromTable]:null;
                        if(FromThirdTable == null) throw new MDAException("There are not table {0} name in current context ",f.FromTable);
                        fromField = FromThirdTable.Columns[f.FromField];
                        if(fromField == null) throw new MDAException("Field {0} not exists in Table {1}",f.FromField,FromThirdTable.TableName);
                        f.FieldType = fromField.DataType;
                        break;


                    case TableSQLFieldFromCode.FromFieldExpr:
                        // The expression result takes the type of an existing target column;
                        // otherwise it keeps its current FieldType, which is string by default.
                        if(toColumn != null)f.FieldType = toColumn.DataType;
                        break;
                    case TableSQLFieldFromCode.FromAssignTable:
                    case TableSQLFieldFromCode.FromSampleRow:
                        // These kinds read from SampleRow, which belongs to the target table, so
                        // they need an existing ToTable; CreateTable, or a Select without a
                        // target, throws here.
                        if(IsNewTable)throw new MDAException("Select Field {0} Error ",f.FromField);
                        fromField = ToTable.Columns[f.FromField];
                        if(fromField==null) throw new MDAException("Field {0} not exists in Table {1}",f.FromField,ToTable.TableName);
                        f.FieldType = fromField.DataType;
                        break;
                    case TableSQLFieldFromCode.FromExpr:
                        f.FieldType = f.Expr.GetValueType();
                        break ;
                }
                // New columns are added in definition order, typed by the FieldType just resolved.
                if(IsNewTable) toColumn = ToTable.Columns.Add(f.FieldField,f.FieldType);

                FieldMap fm = new FieldMap(f,toColumn,fromField);
                MapFields.Add(fm);
                if(f.IsKey) KeyColumns.Add(toColumn);

            }
            // A primary key is set only on new tables. An existing target must already have a
            // primary key that matches the key fields in order, because DataRowCollection.Find
            // throws when the table has none.
            if(IsNewTable) ToTable.PrimaryKey = KeyColumns.ToArray();
            return MapFields;
        }


       /// <summary>
       /// Builds a new in-memory table through Select and passes it, with the target table name, to
       /// the connection's BulkInsert.
       /// </summary>
       public  void SelectIntoDB( string WhereFilter, UpdateFilter WhereUpdateKind,TConnection DB, string toTable ) {
           DataTable dt = this.Select(WhereFilter,WhereUpdateKind);
           DB.BulkInsert(dt,toTable);
        } 
       

        /// <summary>
        /// Merges one version of one source row. It checks Condition, gathers one value per map
        /// (negated on negative passes for aggregated fields), finds the target row by its key
        /// values or creates one, then assigns or totals each field.
        /// </summary>
        private void MergeRow(DataTable ToTable, DataRow row,DataRowVersion version,DataRow MasterRow, DataRow SampleRow , bool isPositive,List<FieldMap> MapFields) { 

            // This context over the source row, in the chosen version, is shared by Condition, the
            // table.field lookups and Expr.
            IRecContext ctx = new DataRowContext(null,row,version);

            if(this.Define.Condition != null) {
                if(!this.Define.Condition.GetValue(this,ctx)) return ;
            }


            //源数据
            object[] SrcValue = new object[MapFields.Count];
            List<object> KeyValue = new List<object>();



            // SrcValue and KeyValue follow MapFields by index; the second loop depends on the same
            // order.
            int ii = 0;
            foreach(FieldMap m in MapFields) { 

                switch (m.Define.SrcCode) {
                    case TableSQLFieldFromCode.FromField:
                        SrcValue[ii] = row[m.FromColumn,version];
                        break;
                    case TableSQLFieldFromCode.FromParentRec:
                        // The parent row is read in the same version as the child row.
                        SrcValue[ii] = TTableHelper.GetParentRow(row)[m.FromColumn,version];                        
                        break;
                    case TableSQLFieldFromCode.FromThirdTable:
                        SrcValue[ii] = ctx[m.Define.FromTable,m.Define.FromField].Value;
                        break;
                    case TableSQLFieldFromCode.FromExpr:
                        SrcValue[ii] = m.Define.Expr.GetValue(m,ctx);
                        break;
                    case TableSQLFieldFromCode.FromFieldExpr:
                        // The expression text in FromField is built against the source table on
                        // every call and evaluated for this row and version, giving a value of
                        // FieldType.
                        DataExpression fe = new DataExpression(row.Table,m.Define.FromField,m.Define.FieldType);
                        SrcValue[ii] = fe.Evaluate(row,version);
                        break;
                    case TableSQLFieldFromCode.FromAssignTable:
                        // Both sample kinds read from SampleRow, so a SampleRow must be passed
                        // whenever such fields exist.
                        SrcValue[ii] = SampleRow[m.FromColumn,DataRowVersion.Default]  ;
                        break;
                    case TableSQLFieldFromCode.FromSampleRow:
                        SrcValue[ii] = SampleRow[m.FromColumn]  ;
                        break;

                    default:
                        SrcValue[ii] = DBNull.Value;
                        break;
                }

                // On negative passes, numeric values of aggregated fields are negated and become
                // doubles, so a deleted row with Amount 7 adds -7 to a Sum.
                if( !isPositive &&m.Define.Aggregate!= AggregateType.No) {
                    if(TConvert.IsNumeric( SrcValue[ii].GetType() ))SrcValue[ii] = -TConvert.ToDouble(SrcValue[ii]);
                }
             if(m.Define.IsKey) KeyValue.Add(SrcValue[ii]); 
                ii++;
            }

            //查找本地数据表匹配行，如果找到匹配行，则更新，否则为新增

            DataRow destRow = null ;

            // With no key fields every source row creates a new target row, and nothing is merged.
            if(KeyValue.Count>0) {
                destRow  = ToTable.Rows.Find(KeyValue.ToArray());
            }
            if(destRow == null) { 
               // MDTable rows are created through NewRow(true, MasterRow), which is given the
               // caller's MasterRow; plain tables use NewRow.
               if( ToTable is MDTable) {
                    destRow = (ToTable as MDTable).NewRow(true,MasterRow);
               } else destRow = ToTable.NewRow();
            }
            int i = 0;
            foreach(FieldMap f in MapFields) {

                // Totals build on the current target value. Three non-null source rows give a
                // Count of 3, and a later deleted non-null row brings it to 2.
                switch (f.Define.Aggregate) {
                    case AggregateType.No:
                        DoAssign(f,destRow,SrcValue[i]);
                        break;
                    case AggregateType.CountStar:
                        // CountStar adds the source value itself, treated as an integer.
                        DoAssign(f,destRow, TConvert.ToInt( CurrentValue(f,destRow)) +  TConvert.ToInt(SrcValue[i]));
                        break;
                    case AggregateType.Count:
                        // Count adds 1 or -1 for each non-null value, whatever its size.
                        DoAssign(f,destRow, TConvert.ToInt( CurrentValue(f,destRow)) +  (TConvert.IsNull(SrcValue[i]) ? 0 : isPositive ? 1 : -1));
                        break;
                    case AggregateType.Sum:
                        DoAssign(f,destRow, TConvert.ToDouble( CurrentValue(f,destRow))+ TConvert.ToDouble(SrcValue[i]));
                        break;
                    default:
                        LoggingService.ErrorFormatted("If you need this feature , please ask Chris");
                        throw new NotImplementedException("If you need this feature , please ask Chris");
                }


                i++;
            }

            // Only newly created rows are added; rows that Find located were updated in place.
            if(destRow.RowState == DataRowState.Detached) ToTable.Rows.Add(destRow);

        }

        /// <summary>
        /// ToParent fields are written to the parent row of the target row.
        /// </summary>
        private void DoAssign(FieldMap map,DataRow toRow,object obj) {
            if(map.Define.ToParent) {
                DoAssignRow(map,TTableHelper.GetParentRow(toRow),obj);
            }else {
                DoAssignRow(map,toRow,obj);
            }
        }

        /// <summary>
        /// Reads from the same row and column that DoAssign writes to, so a total reads and updates
        /// one cell; a missing column reads as DBNull.
        /// </summary>
        private object CurrentValue(FieldMap map,DataRow toRow) {
            DataRow r = map.Define.ToParent ? TTableHelper.GetParentRow(toRow) : toRow;
            DataColumn col = ColumnOf(map,r);
            if(col == null) return DBNull.Value;
            return r[col];
        }

        //目标列；汇总到父行时为父表中同名的列
        private static DataColumn ColumnOf(FieldMap map,DataRow toRow) {
            // Uses the mapped column when the row is in the mapped table; otherwise it looks up a
            // column with the same name in the row's own table, as for parent rows. Returns null
            // when the row or mapped column is null.
            if(toRow == null || map.ToColumn == null) return null;
            return toRow.Table == map.ToColumn.Table ? map.ToColumn : toRow.Table.Columns[map.ToColumn.ColumnName];
        }

        private void DoAssignRow(FieldMap map,DataRow toRow,object obj) {
            DataColumn col = ColumnOf(map,toRow);
            if(col == null)return ;

            // NoAssign fields are never written, but their values still count toward the key
            // lookup when they are marked as key.
            if(map.Define.SrcCode == TableSQLFieldFromCode.FromAssignTable) return;



            // MDField columns can be written without triggers or without lookups; NoTrigger takes
            // priority when both are set.
            if(col is MDField == false) {
                toRow[col] = obj;
            }else {
                if(map.Define.NoTrigger) (col as MDField).AssignNoTrig(toRow,obj);
                else if(map.Define.NoLookup) (col as MDField).AssignNoLookup(toRow,obj);
                else toRow[col] = obj;
            }
        }

        /// <summary>
        /// 依据定义建立新表
        /// </summary>
        public DataTable CreateTable(DataTable FromTable) {
            // Builds an empty table with the defined columns and key. Source columns are resolved
            // against the argument, not the FromTable property.
            DataTable ToTable = null;
            List<FieldMap> MapFields = GetMapFields(FromTable,ref ToTable);
            return ToTable;
        }

        //小工具

        /// <summary>
        /// 查询源表的选中行的标识列
        /// </summary>
        /// <param name="FromTable">源数据</param>
        /// <param name="FromIDField">源表标识列</param>
        /// <param name="WhereFilter">过滤条件</param>
        /// <param name="WhereUpdateKind">行状态过滤</param>
        /// <returns></returns>
        public static List<int> SelectID(DataTable FromTable,string FromIDField,string WhereFilter,UpdateFilter WhereUpdateKind,List<int> AddToList) {
            // Same as the overload below; only the order of the first two parameters differs.
            return SelectID( FromIDField,FromTable,WhereFilter,WhereUpdateKind,AddToList);
        }

        /// <summary>
        /// Adds the ID-column values of the filtered rows to AddToList, or to a new list when it is
        /// null. Added, Deleted and Unchanged rows were already narrowed by the row-state
        /// pre-filter, so only Modified rows check which versions to take.
        /// </summary>
        public static List<int> SelectID( string FromIDField,DataTable FromTable, string WhereFilter,UpdateFilter WhereUpdateKind,List<int> AddToList) {

            if(AddToList == null) AddToList = new List<int>();

            DataColumn IDColumn = FromTable.Columns[FromIDField];  //数据来源字段
            


            // The same UpdateFilter-to-DataViewRowState cast as in SelectInto pre-filters the
            // rows.
            DataRow[] rows = FromTable.Select(WhereFilter,null,(DataViewRowState)WhereUpdateKind);

            foreach(DataRow row in rows) {
                switch (row.RowState) {
                    case DataRowState.Added:
                        AddRowToList(AddToList, row[IDColumn,DataRowVersion.Current]);
                        break;
                    case DataRowState.Deleted:
                        AddRowToList(AddToList, row[IDColumn,DataRowVersion.Original]);
                        break;
                    case DataRowState.Detached:
                        AddRowToList(AddToList, row[IDColumn,DataRowVersion.Current]);
                        break;
                    case DataRowState.Modified:
                        if (( WhereUpdateKind & UpdateFilter.ModifiedOriginal) == UpdateFilter.ModifiedOriginal) {
                            AddRowToList(AddToList, row[IDColumn,DataRowVersion.Original]);
                        }
                        if (( WhereUpdateKind & UpdateFilter.ModifiedCurrent) == UpdateFilter.ModifiedCurrent) {                           
                            AddRowToList(AddToList, row[IDColumn,DataRowVersion.Current]);
                        }
                        break;
                    case DataRowState.Unchanged:
                        AddRowToList(AddToList, row[IDColumn,DataRowVersion.Current]);
                        break;
                    default:
                        AddRowToList(AddToList, row[IDColumn,DataRowVersion.Current]);
                        break;
                }

            }
            return AddToList;
        }


        /// <summary>
        /// Each static helper builds a one-off definition list and TableSQL and runs one instance
        /// call, so definitions are parsed again on every call.
        /// </summary>
        public static DataTable Select(string FromFields,DataTable FromTable,string WhereFilter,UpdateFilter WhereUpdateKind) {
            TableSQLFieldList l = new TableSQLFieldList();
            l.AddFields(FromFields);
            TableSQL sql = new TableSQL(l,FromTable);
            return sql.Select(WhereFilter,WhereUpdateKind);
        }
        public static DataTable Select(string[] FromFields,DataTable FromTable,string WhereFilter,UpdateFilter WhereUpdateKind) {
            TableSQLFieldList l = new TableSQLFieldList();
            l.AddFields(FromFields);
            TableSQL sql = new TableSQL(l,FromTable);
            return sql.Select(WhereFilter,WhereUpdateKind);
        }
        public static DataTable Select(string[] FromFields,DataTable FromTable, DataRow[] FromRows, UpdateFilter WhereUpdateKind) {
            TableSQLFieldList l = new TableSQLFieldList();
            l.AddFields(FromFields);
            TableSQL sql = new TableSQL(l,FromTable);
            return sql.Select(FromRows,WhereUpdateKind);
        }


        public static DataTable SelectInto(string FromFields,DataTable FromTable,DataTable IntoTable,DataRow MasterRow,DataRow SampleRow, string WhereFilter, UpdateFilter WhereUpdateKind) {

            TableSQLFieldList l = new TableSQLFieldList();
            l.AddFields(FromFields);
            TableSQL sql = new TableSQL(l,FromTable);
            return sql.SelectInto(WhereFilter,WhereUpdateKind,IntoTable,MasterRow,SampleRow);
        }

        public static DataTable SelectInto(string[] FromFields,DataTable FromTable,DataTable IntoTable,DataRow MasterRow,DataRow SampleRow, string WhereFilter, UpdateFilter WhereUpdateKind) {

            TableSQLFieldList l = new TableSQLFieldList();
            l.AddFields(FromFields);
            TableSQL sql = new TableSQL(l,FromTable);
            return sql.SelectInto(WhereFilter,WhereUpdateKind,IntoTable,MasterRow,SampleRow);
        }
     
        /// <summary>
        /// This overload and the next make the same call; only their parameter order differs.
        /// </summary>
        public static DataTable SelectInto(string[] FromFields,DataTable FromTable, UpdateFilter WhereUpdateKind, DataRow[] FromRows, DataTable IntoTable,DataRow MasterRow,DataRow SampleRow) { 

            TableSQLFieldList l = new TableSQLFieldList();
            l.AddFields(FromFields);
            TableSQL sql = new TableSQL(l,FromTable);
            return sql.SelectInto(FromRows,WhereUpdateKind,IntoTable,MasterRow,SampleRow);
        }
        public static DataTable SelectInto(string[] FromFields,DataTable FromTable, DataRow[] FromRows, UpdateFilter WhereUpdateKind,DataTable IntoTable,DataRow MasterRow,DataRow SampleRow) { 
            TableSQLFieldList l = new TableSQLFieldList();
            l.AddFields(FromFields);
            TableSQL sql = new TableSQL(l,FromTable);
            return sql.SelectInto(FromRows,WhereUpdateKind,IntoTable,MasterRow,SampleRow);
        }
        /// <summary>
        /// 依据定义从FromTable选择行
        /// </summary>
        /// <param name="FromFields"></param>
        /// <param name="FromTable"></param>
        /// <param name="WhereFilter"></param>
        /// <param name="WhereUpdateKind"></param>
        /// <returns></returns>
        public static DataTable Select(TableSQLFieldList FromFields,DataTable FromTable,string WhereFilter,UpdateFilter WhereUpdateKind) {
            TableSQL sql = new TableSQL(FromFields,FromTable);
            return sql.Select(WhereFilter,WhereUpdateKind);
        }
      


        /// <summary>
        /// An ID of 0 is treated as none and skipped; duplicates are found by scanning the list, so
        /// each ID appears once, in first-seen order.
        /// </summary>
        private static void AddRowToList(List<int> BillIDList,object value) {
            int BillID = TConvert.ToInt(value);

            if(BillID != 0 && !BillIDList.Contains(BillID)) BillIDList.Add(BillID);
            
        }

        
    }


    /// <summary>
    /// Fetches a table definition's data either through a local entity client or through a server
    /// entity.
    /// </summary>
    public class DataServiceImplement {

        /// <summary>
        /// These overloads fill in "*" for the fields and a null query.
        /// </summary>
        public DataTable GetTable(TableDefine table) { 
            return GetTable(table,"*",null);
        }
        public DataTable GetTable(TableDefine table,string Fields){
            return GetTable(table,Fields,null);
        }
        public DataTable GetTable(TableDefine table,TWhereInfo qry) { 
            return GetTable(table,"*",qry);
        }
        public DataTable GetTable(TableDefine table,string Fields,TWhereInfo qry) { 
            // When AppConst.IsClientSide is true the data comes from FetchLocalTable, otherwise
            // from FetchServerTable.
            if(AppConst.IsClientSide) {
                return FetchLocalTable(table,Fields,qry);
            } else {
                return FetchServerTable(table,Fields,qry);
            }
        }
        


        public DataTable GetTable(string TableName,string Fields,TWhereInfo qry) { 
            // The name is resolved to a TableDefine before the fetch.
            TableDefine def = TableDefine.GetByName(TableName,true);
            return this.GetTable(def,Fields,qry);
        }
        public DataTable GetTable(string TableName,string Fields) { 
            return this.GetTable(TableName,Fields,null);
        }
        public DataTable GetTable(string TableName,TWhereInfo qry) {
            return this.GetTable(TableName,"*",qry);
        }
        public DataTable GetTable(string TableName) {  
            return this.GetTable(TableName,"*");
        }


        public DataTable FetchServerTable(TableDefine table,TWhereInfo qry) {
            return FetchServerTable(table,"*",qry);
        }
        public DataTable FetchServerTable(TableDefine table,string Fields,TWhereInfo qry) {
            // The entity server is disposed when the using block ends; the first table of the
            // fetched DataSet is returned.
            using(IEntityServer es = EntityServerService.GetEntity(EntityDefine.Build(table))) {
                DataSet ds = es.FetchData(table.Table_Name,Fields,qry);
                return ds.Tables[0];
            }
        }

        public DataTable FetchLocalTable(TableDefine table,string Fields,TWhereInfo qry) {

            // An entity client is built for the table, and its MTable runs the fetch with the
            // given fields and query.
            MDEntityClient ec = MDEntityClient.BuildByTable(table,true);
            return ec.MTable.FetchData(Fields,qry,false);
        }


        public DataTable   FetchLocalTable(TableDefine table,TWhereInfo qry){
            return FetchLocalTable(table,"*",qry);
        }
        public DataTable   FetchLocalTable(TableDefine table) {
            return FetchLocalTable(table,null);
        }
    }
}
