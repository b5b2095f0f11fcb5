/*
 * Lets generic record code read and write an ADO.NET DataRow through named, indexed, or
 * definition-based fields. Reads use the row version chosen at construction. Children are found
 * through the DataSet's relations, and the parent through TTableHelper. When no TableDefine is
 * supplied, one is taken from an MDTable, so property names that differ from column names can
 * still be resolved. DataRowField reports change state and original values from the row's
 * RowState. The subclasses add an explicit parent record or an error collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// ADO.NET DataRow 的包装类
    /// </summary>
    public class DataRowContext : BaseRecContext
    {
        /// <summary>
        /// All reads go through this row and version. _Define may stay null, and then only real
        /// column names resolve.
        /// </summary>
        private readonly System.Data.DataRow _Row;
        private readonly DataRowVersion _Version;
        private TableDefine _Define;

        /// <summary>
        /// DataRowContext
        /// </summary> 
        /// <param name="Row"></param>
        /// <param name="Version"></param>
        public DataRowContext(DataRow Row, DataRowVersion Version)
            : this(null, Row, Version)
        {
        }

        /// <summary>
        /// DataRowContext
        /// </summary> 
        /// <param name="define"></param>
        /// <param name="Row"></param>
        /// <param name="Version"></param>
        public DataRowContext(TableDefine define, DataRow Row, DataRowVersion Version)
        {
            _Row = Row;
            _Version = Version;
            _Define = define;
            // With no definition supplied, the one attached to an MDTable is used. A plain
            // DataTable leaves _Define null.
            if (_Define == null && Row.Table as MDTable != null)
                _Define = (Row.Table as MDTable).TDefine;
        }

        /// <summary>
        /// DataRowContext
        /// </summary>
        /// <param name="define"></param>
        /// <param name="Row"></param>
        public DataRowContext(TableDefine define, DataRow Row)
            : this(define, Row, DataRowVersion.Default)
        {
        }

        /// <summary>
        /// DataRowContext
        /// </summary>
        /// <param name="define"></param>
        /// <param name="RowView"></param>
        public DataRowContext(TableDefine define, DataRowView RowView)
            : this(define, RowView.Row, RowView.RowVersion)
        {
        }

        /// <summary>
        /// 获取ADO.NET DataRow
        /// </summary>
        public DataRow Row
        {
            get { return _Row; }
        }

        /// <summary>
        /// 获取版本号
        /// </summary>
        public DataRowVersion Version
        {
            get { return _Version; }
        }

        /// <summary>
        /// 获取表名
        /// </summary>
        public override string TableName
        {
            get { return _Row.Table.TableName; }
        }

        protected override RecField GetField(FieldDefine define)
        {
            // The definition's Field_Name is used as the column name. A missing column gives a
            // field whose column is null.
            return new DataRowField(this, Table.Columns[define.Field_Name]);
        }

        /// <summary>
        /// 获取Field
        /// </summary>
        /// <param name="fieldName">属性</param>
        /// <returns></returns>
        protected override RecField GetField(string fieldName)
        {
            // A real column name is tried first, then the definition maps a property name to its
            // column. For example, property "Code" with Field_Name "CODE_NO" reads column CODE_NO.
            // With neither a column nor a definition, it throws MDAException.
            DataColumn Column = Table.Columns[fieldName];
            if (Column != null)
                return new DataRowField(this, Column);

            else if (_Define != null)
            {
                Column = Table.Columns[_Define.Fields[fieldName].Field_Name];
                return new DataRowField(this, Column);
            }
            else
                throw new MDAException("对象【{0}】不包括属性【{1}】", Table.TableName, fieldName);
        }

        protected override RecField GetField(int index)
        {
            return new DataRowField(this, Table.Columns[index]);
        }

        /// <summary>
        /// 获取子对象名字
        /// </summary>
        public override List<string> ChildNames
        {
            get
            {
                // Lists the child tables of relations whose parent is this row's table. A table
                // outside any DataSet yields an empty list.
                List<string> result = new List<string>();
                DataSet DataSource = _Row.Table.DataSet;
                if (DataSource == null)
                    return result;

                foreach (DataRelation relation in DataSource.Relations)
                {
                    if (object.ReferenceEquals(relation.ParentTable, _Row.Table))
                        result.Add(relation.ChildTable.TableName);
                }
                return result;
            }
        }

        /// <summary>
        /// 获取子对象
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected override RecContextList GetTables(string tableName)
        {
            // Child rows are wrapped with the Current version and no definition, so each child
            // takes its definition from its own MDTable, if any. An unknown table name gives an
            // empty list.
            RecContextList result = new RecContextList();
            DataTable Source = Row.Table.DataSet.Tables[tableName];
            if (Source != null)
            {
                DataRow[] Rows = Row.GetChildRows(TTableHelper.GetRelation(Row.Table, Source));
                foreach (DataRow Item in Rows)
                    result.Add(new DataRowContext(Item, DataRowVersion.Current));
            }
            return result;
        }

        protected override TableDefine GetDefine()
        {
            return _Define;
        }

        /// <summary>
        /// Checks columns first, then definition fields through the non-throwing lookup. Unlike
        /// GetField, it never throws for an unknown name.
        /// </summary>
        protected override bool CheckField(string name)
        {
            if (Row.Table.Columns[name] != null)
                return true;
            else if (_Define == null)
                return false;
            else if (_Define.Fields[name, false] != null)
                return true;
            else
                return false;
        }
        
        /// <summary>
        /// 获取父对象
        /// </summary>
        /// <returns></returns>
        protected override IRecContext GetParent()
        {
            // The parent is found through the row's relation and wrapped as a RecEventContext.
            return new RecEventContext(TTableHelper.GetParentRow(Row));
        }

        /// <summary>
        /// 获取Table
        /// </summary>
        protected DataTable Table
        {
            get
            {
                return Row.Table;
            }
        }

        public override object GetFieldValue(RecField Field)
        {
            // Reads use the version chosen for this context, so an Original-version context
            // returns pre-edit values. Writes always go to the row's current value, whatever the
            // version.
            return Row[(Field as DataRowField).Coloumn, _Version];
        }

        public override void SetFieldValue(RecField Field, object value)
        {
            Row[(Field as DataRowField).Coloumn] = value;
        }

        public override object Owner
        {
            get { return _Row.Table; }
        }
        #region IData 成员

        public DataRowVersion RowVersion
        {
            get { return _Version; }
        }
        #endregion
    }

    /// <summary>
    /// 带父对象的 DataRow 包装类
    /// </summary>
    public class DataRowContextWithParent : DataRowContext
    {
        /// <summary>
        /// When ParentRec is set it replaces the relation lookup. If it is null, the base relation
        /// lookup is used.
        /// </summary>
        public IRecContext ParentRec { get; set; }
        public DataRowContextWithParent(IRecContext ParentRec, TableDefine define, DataRow Row, DataRowVersion Version)
            : base(define, Row, Version)
        {
            this.ParentRec = ParentRec;
        }

        public DataRowContextWithParent(IRecContext ParentRec, TableDefine define, DataRow Row)
            : this(ParentRec, define, Row, DataRowVersion.Default)
        {
        }

        /// <summary>
        /// 获取父对象
        /// </summary>
        /// <returns></returns>
        protected override IRecContext GetParent()
        {
            if (ParentRec != null)
                return ParentRec;
            else
                return base.GetParent();
        }
    }

    /// <summary>
    /// DataRow 包装对象
    /// </summary>
    public class DataRowField : RecField
    {
        /// <summary>
        /// The field holds only its record and column. Every value is read live from the row, so
        /// later edits to the row show through.
        /// </summary>
        protected DataRowContext _Rec;
        protected DataColumn _Col;

        /// <summary>
        /// DataRowField初始化构造函数
        /// </summary>
        /// <param name="Rec"></param>
        /// <param name="Col"></param>
        public DataRowField(DataRowContext Rec, DataColumn Col)
        {
            _Rec = Rec;
            _Col = Col;
        }

        /// <summary>
        /// 获取当前Record对象
        /// </summary>
        /// <returns></returns>
        public override IRecContext GetRecord()
        {
            return _Rec;
        }

        /// <summary>
        /// A plain column carries no field definition here.
        /// </summary>
        protected override FieldDefine GetDefine()
        {
            return null;
        }

        /// <summary>
        /// 所属列
        /// </summary>
        public DataColumn Coloumn
        {
            get
            {
                return _Col;
            }
        }

        /// <summary>
        /// 属性名称
        /// </summary>
        public override string FieldName
        {
            get { return Coloumn.ColumnName; }
        }
        /// <summary>
        /// 属性是否修改过
        /// </summary>
        public override bool IsModified
        {
            // Added, Deleted and Detached rows count as modified for every column. A Modified row
            // compares this column only, so a column that was not edited reports false. For
            // example, original 5 and current 5 gives false.
            get
            {
                switch (_Rec.Row.RowState)
                {
                    case DataRowState.Added:
                        return true;
                    case DataRowState.Deleted:
                        return true;
                    case DataRowState.Detached:
                        return true;
                    case DataRowState.Modified:
                        return !TUtility.Equal(_Rec.Row[_Col], _Rec.Row[_Col, DataRowVersion.Original]);
                    case DataRowState.Unchanged:
                        return false;
                }
                return false;
            }
        }
        /// <summary>
        /// 属性值在修改过后获取原始属性
        /// </summary>
        public override RecField OriginalField
        {
            // Only Deleted and Modified rows have a distinct original version. For them a new
            // Original-version context is built and the same column is looked up in it; every
            // other state returns this field.
            get
            {
                switch (_Rec.Row.RowState)
                {
                    case DataRowState.Added:
                        return this;
                    case DataRowState.Deleted:
                        return new DataRowContext(_Rec.TDefine, _Rec.Row, DataRowVersion.Original)[Coloumn.ColumnName];
                    case DataRowState.Detached:
                        return this;
                    case DataRowState.Modified:
                        return new DataRowContext(_Rec.TDefine, _Rec.Row, DataRowVersion.Original)[Coloumn.ColumnName];
                    case DataRowState.Unchanged:
                        return this;
                }
                return this;
            }
        }
        /// <summary>
        /// 获取旧值
        /// </summary>
        public override object OldValue
        {
            get
            {
                // A deleted row's current values cannot be read in ADO.NET, so Deleted and
                // Modified read the Original version. Added, Detached and Unchanged read the
                // default version.
                switch (_Rec.Row.RowState)
                {
                    case DataRowState.Added:
                        return _Rec.Row[_Col];
                    case DataRowState.Deleted:
                        return _Rec.Row[_Col, DataRowVersion.Original];
                    case DataRowState.Detached:
                        return _Rec.Row[_Col];
                    case DataRowState.Modified:
                        return _Rec.Row[_Col, DataRowVersion.Original];
                    case DataRowState.Unchanged:
                        return _Rec.Row[_Col];
                }
                return this;
            }
        }
    }

    /// <summary>
    /// Same row wrapper, also exposing the TDataError passed in through ISupportDataError.
    /// </summary>
    public class RecEventContextWithError : DataRowContext, ISupportDataError
    {
        public TDataError Errors { get; private set; }
        public RecEventContextWithError(TableDefine Define, DataRow Row, DataRowVersion Version, TDataError Errors) : base(Define, Row, Version)
        {
            this.Errors = Errors;
        }
        public RecEventContextWithError(TableDefine Define, DataRowView RowView, TDataError Errors) : base(Define, RowView)
        {
            this.Errors = Errors;
        }
    }
}
