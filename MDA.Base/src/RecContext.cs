/*
 * Presents one DataRow as an IRecContext record whose fields can be read and written by name,
 * index or definition. Field lookups return a RecEventField when the column is an MDField, which
 * adds a definition, a caption and formatting, and a RecEventRowField for a plain DataColumn.
 * Values are read through the context, so a deleted row falls back to its Original version, and
 * old and new values follow the row's RowState. Parent and child records are reached through the
 * DataSet's relations, each wrapped in a new RecEventContext.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    public class RecEventContext : BaseRecContext
    {
        private readonly DataTable FTable;
        private readonly DataRow FRow;

        /// <summary>
        /// The table comes from the row when there is one; the public constructors pass a null
        /// table, so a null row ends in an MDAException.
        /// </summary>
        private RecEventContext(DataTable Table, DataRow Row)
        {
            FRow = Row;
            if (Row != null) FTable = Row.Table;
            else FTable = Table;
            if (FTable == null)
                throw new MDAException("RecEventContext create error");
        }

        public RecEventContext(DataRow Row)
            : this(null, Row)
        { 
        }

        public RecEventContext(DataRowView RowView)
            : this(null, RowView.Row)
        {
        }

        public DataRow Row
        {
            get
            {
                return FRow;
            }
        }

        #region 重载字段访问方式
        /// <summary>
        /// A missing column also gives a RecEventField, built with a null MDField because 'as' on
        /// null yields null; only a present non-MDField column gets a RecEventRowField.
        /// </summary>
        protected override RecField GetField(FieldDefine define)
        {
            DataColumn col = Table.Columns[define.Field_Name];
            return col is MDField || col == null ? new RecEventField(this, col as MDField) : new RecEventRowField(this, col);
        }

        protected override RecField GetField(string fieldName)
        {
            // For an MDTable the lookup goes to MDTable.GetField with true as its second argument;
            // a plain table throws an MDAException naming the field ({0}) and the table ({1}) when
            // the column is absent.
            if (Table is MDTable)
                return new RecEventField(this, ((MDTable)Table).GetField(fieldName, true));
            else
            {
                DataColumn col = Table.Columns[fieldName];
                if (col == null)
                {
                    throw new MDAException("表{1} 中不存在名称为{0}的字段", fieldName, FTable.TableName);
                }
                return new RecEventRowField(this, col);
            }
        }

        protected override RecField GetField(int index)
        {
            DataColumn col = Table.Columns[index];
            return col is MDField ? new RecEventField(this, (MDField)col) : new RecEventRowField(this, col);
        }
        #endregion

        public override string TableName
        {
            get
            {
                return FTable.TableName;
            }
        }

        /// <summary>
        /// Names of the tables whose DataRelation has this row's table as parent; the list is empty
        /// when the table is in no DataSet.
        /// </summary>
        public override List<string> ChildNames
        {
            get
            {
                List<string> Ret = new List<string>();
                DataSet Set = FRow.Table.DataSet;
                if (Set == null) return Ret;
                foreach (DataRelation relation in Set.Relations)
                {
                    if (relation.ParentTable == FRow.Table)
                        Ret.Add(relation.ChildTable.TableName);
                }
                return Ret;
            }
        }

        /// <summary>
        /// 根据表名返回子表列表
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected override RecContextList GetTables(string tableName)
        {
            // Returns an empty list when the entity definition is missing, when the table is in no
            // DataSet, or when the DataSet has no MDTable of that name.
            RecContextList Ret = new RecContextList();
            EntityDefine define = (Row.Table as MDTable).Define.Entity;
            if (define == null)
                return Ret;

            EntityTableDefine tdefine = define.Tables[tableName, true];
            DataSet current = FRow.Table.DataSet;
            if (current == null) return Ret;

            MDTable Table = current.Tables[tableName] as MDTable;
            if (Table == null) return Ret;
            DataRow[] rows = null;
            // A table whose parent is this table is narrowed to this row's child rows. Any other
            // table, e.g. a sibling with no relation, yields all its rows.
            if (Table.Relation == null || Table.Parent != this.Table)
                rows = Table.Select();
            else
                rows = Row.GetChildRows(Table.Relation);
            if (rows != null)
            {
                foreach (DataRow row in rows)
                    Ret.Add(new RecEventContext(row));
            }
            return Ret;
        }

        protected override TableDefine GetDefine()
        {
            return (Table as MDTable).TDefine;
        }

        protected override bool CheckField(string name)
        {
            return (Table.Columns[name] != null);
        }

        protected override IRecContext GetParent()
        {
            // A detached row is not in its table, so its parent comes from the parent MDTable's
            // DefaultSource row instead of TTableHelper.GetParentRow.
            if (Row.RowState == DataRowState.Detached)
                return new RecEventContext((Row.Table as MDTable).Parent.DefaultSource.Row);
            
            DataRow parent = TTableHelper.GetParentRow(Row);
            if (parent == null) return null;
            return new RecEventContext(parent);
        }

        public DataTable Table
        {
            get { return FTable; }
        }

        /// <summary>
        /// 重载属性接口
        /// </summary>
        /// <param name="Field"></param>
        /// <returns></returns>
        public override object GetFieldValue(RecField Field)
        {
            if (Row == null) return DBNull.Value;
            if (Field is RecEventField)
            {
                // Reading the Default version of a deleted row throws
                // DeletedRowInaccessibleException, so a deleted row reads its Original values.
                if (FRow.RowState != DataRowState.Deleted)
                    return Row[(Field as RecEventField).Coloumn, DataRowVersion.Default];
                else
                    return Row[(Field as RecEventField).Coloumn, DataRowVersion.Original];
            }
            else
            {
                if (FRow.RowState != DataRowState.Deleted)
                    return Row[(Field as RecEventRowField).Coloumn, DataRowVersion.Default];
                else
                    return Row[(Field as RecEventRowField).Coloumn, DataRowVersion.Original];
            }
        }

        public override void SetFieldValue(RecField Field, object value)
        {
            if (Row == null) 
                throw new MDAException("Call not assign value to a empty record");
            // Writes into the row by column name; a null row is refused before this point.
            Row[Field.FieldName] = value;
        }

        public override object Owner
        {
            get { return Table; }
        }

    }


    /// <summary>
    /// Field view over a plain DataColumn of the context's row; there is no field definition, so
    /// GetDefine throws.
    /// </summary>
    public class RecEventRowField : RecField
    {
        protected RecEventContext FRec;
        protected DataColumn FCol;

        public RecEventRowField(RecEventContext Rec, DataColumn Col)
        {
            FRec = Rec;
            FCol = Col;
        }

        public override IRecContext GetRecord()
        {
            return FRec;
        }

        protected override FieldDefine GetDefine()
        {
            throw new MDAException("Context does not support define");
        }

        public DataColumn Coloumn
        {
            get { return FCol; }
        }

        public override string Title
        {
            get
            {
                return FCol.Caption;
            }
        }

        public override string FieldName
        {
            get { return FCol.ColumnName; }
        }

        public override bool IsModified
        {
            get
            {
                // A Modified row only says some column changed, so this column compares its
                // current and original values; added, deleted and detached rows count as modified
                // for every column.
                switch (FRec.Row.RowState)
                {
                    case DataRowState.Added: return true;
                    case DataRowState.Modified: return !TUtility.Equal(FRec.Row[FCol], FRec.Row[FCol, DataRowVersion.Original]);
                    case DataRowState.Unchanged: return false;
                    case DataRowState.Deleted: return true;
                    case DataRowState.Detached: return true;
                }
                return false;
            }
        }

        /// <summary>
        /// An unchanged row returns this field, since original and current agree. A deleted or
        /// modified row wraps its Original version in a DataRowContext and takes the same column
        /// from it. Added and detached rows have no original, so the result is null.
        /// </summary>
        public override RecField OriginalField
        {
            get
            {
                switch (FRec.Row.RowState)
                {
                    case DataRowState.Added:
                        return null;
                    case DataRowState.Unchanged:
                        return this;
                    case DataRowState.Deleted:
                        return new DataRowContext(FRec.TDefine, FRec.Row, DataRowVersion.Original)[FCol.ColumnName];
                    case DataRowState.Modified:
                        return new DataRowContext(FRec.TDefine, FRec.Row, DataRowVersion.Original)[FCol.ColumnName];
                    case DataRowState.Detached:
                        return null;
                    default:
                        return this;
                }

            }
        }

        /// <summary>
        /// Added and detached rows have no Original version, so these give DBNull.Value; the other
        /// states read Original.
        /// </summary>
        public override object OldValue
        {
            get
            {
                switch (FRec.Row.RowState)
                {
                    case DataRowState.Added: return DBNull.Value;
                    case DataRowState.Deleted: return FRec.Row[FCol, DataRowVersion.Original];
                    case DataRowState.Detached: return DBNull.Value;
                    case DataRowState.Modified: return FRec.Row[FCol, DataRowVersion.Original];
                    case DataRowState.Unchanged: return FRec.Row[FCol, DataRowVersion.Original];
                }
                return FRec.Row[FCol, DataRowVersion.Original];
            }
        }

        /// <summary>
        /// A deleted row has no new value, so this gives DBNull.Value; an unchanged row reads
        /// Original, which equals Current in that state.
        /// </summary>
        public override object NewValue
        {
            get
            {
                switch (FRec.Row.RowState)
                {
                    case DataRowState.Added: return FRec.Row[FCol, DataRowVersion.Default];
                    case DataRowState.Deleted: return DBNull.Value;
                    case DataRowState.Detached: return FRec.Row[FCol, DataRowVersion.Default];
                    case DataRowState.Modified: return FRec.Row[FCol, DataRowVersion.Current];
                    case DataRowState.Unchanged: return FRec.Row[FCol, DataRowVersion.Original];
                }
                return FRec.Row[FCol, DataRowVersion.Original];
            }
        }
    }

    /// <summary>
    /// RecEventRowField for MDField columns, adding the column's field definition, its caption as
    /// title and formatted text.
    /// </summary>
    public class RecEventField : RecEventRowField
    {
        #region 构造函数
        public RecEventField(RecEventContext Rec, MDField Col)
            : base(Rec, Col)
        {
        }
        #endregion

        public override IRecContext GetRecord()
        {
            return FRec;
        }

        public MDField MDField
        {
            get { return (MDField)FCol; }
        }

        protected override FieldDefine GetDefine()
        {
            return MDField.TDefine;
        }

        public override string Title
        {
            get
            {
                return MDField.Caption;
            }
        }

        /// <summary>
        /// The value goes to MDField.FormatValue as a string request; when a handler sets Applied,
        /// DisplayValue is returned, otherwise the raw value goes through TConvert.ToString.
        /// </summary>
        public override string AsText
        {
            get
            {
                object value = GetValue();
                FieldFormatValueEventArgs e = new FieldFormatValueEventArgs(FRec.Row.Table, value, typeof(string), FRec.Row);
                MDField.FormatValue(e);
                if (e.Applied) return (string)e.DisplayValue;
                return TConvert.ToString(value);
            }
        }

    }
}
