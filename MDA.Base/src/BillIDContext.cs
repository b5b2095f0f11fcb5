/*
 * A read-only record context for one row of one table of an entity, addressed by the row ID in
 * BillID. The constructor resolves the table, using the entity's main table when none is given.
 * Field reads go through BillField2 back to GetFieldValue, which asks DataService for that row's
 * value; writes and GetParent throw. GetTables turns a table name of the entity into contexts:
 * this context for its own table, or one KeyIDContext per row of a direct child table, matched on
 * the mapped link field. Entity and table definitions are fetched through GetByID each time a
 * property is read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class BillIDContext : BaseRecContext
    {
        private KeyIDContext IDContext;

        /// <summary>
        /// 实体定义
        /// </summary>
        public EntityDefine Define { get { return EntityDefine.GetByID(this.EntityID, true); } }
        /// <summary>
        /// 表定义
        /// </summary>
        public TableDefine TableDefineine { get { return TableDefine.GetByID(this.TableID, true); } }
        /// <summary>
        /// 实体的ID
        /// </summary>
        public int EntityID { get; private set; }
        /// <summary>
        /// 表的ID
        /// </summary>
        public int TableID { get; private set; }
        /// <summary>
        /// 单据ID
        /// </summary>
        public int BillID { get; private set; }
        /// <summary>
        /// 根据单据ID和实体定义建立实体
        /// </summary>
        /// <param name="EntityDefineine"></param>
        /// <param name="TableDefineine"></param>
        /// <param name="BillID"></param>
        public BillIDContext(EntityDefine EntityDefineine, TableDefine TableDefineine, int BillID)
        {
            this.EntityID = EntityDefineine.ID;
            // A null table selects the main table, so new BillIDContext(entity, null, 5) addresses
            // row 5 of the entity's main table.
            this.TableID = TableDefineine == null ? EntityDefineine.MainTable.ID : TableDefineine.ID;
            this.BillID = BillID;
            // Built from TableID after the fallback, so the key context points at the same table
            // as this context.
            this.IDContext = new KeyIDContext(TableDefine.GetByID(this.TableID, true), this.BillID);
        }

        /// <summary>
        /// 根据实体的单据ID，从当前单据中分离出部分表，对应的表（如当前表加载分录表）
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected override RecContextList GetTables(string tableName)
        {
            RecContextList list = new RecContextList();
            // Looked up with false, and a null result returns an empty list, so a name the entity
            // does not know yields no contexts.
            EntityTableDefine Tab = Define.Tables[tableName, false];
            if (Tab == null)
                return list;
            // The requested table is this context's own table, so the result is just this context.
            if (Tab.Table_ID == this.TableDefineine.ID)
            {
                list.Add(this);
                return list;
            }
            else if (Tab.Master == null)
                return list;
            // Only direct children of this table load rows; a grandchild or unrelated table, or
            // one with no master, ends with an empty list.
            if (Tab.Master.Table_ID == this.TableDefineine.ID)
            {//取自身的数据
                TWhereInfo where = new TWhereInfo();
                string fieldName;
                string keyField;
                // fieldName is used below as the filter column of the child table, and keyField as
                // the column of this table it points to.
                Tab.GetMapFields(out fieldName, out keyField);
                // If keyField equals this table's name, ignoring case, the child column holds this
                // row's ID directly; otherwise the keyField value is read from this row first and
                // used as the filter value.
                if (String.Compare(keyField, this.TableDefineine.Name, true) == 0)
                    where.AddField(fieldName, TWhereOperator.Equal, this.BillID);
                else
                {
                    object v = DataService.GetFieldValue(TableDefineine.TableName, BillID, keyField);
                    where.AddField(fieldName, TWhereOperator.Equal, v);
                }
                // Only the ID column is selected, so row[0] is each child row's ID, and each child
                // row becomes its own KeyIDContext.
                DataTable tbl = DataService.GetTable(Tab.Table, Tab.Table.IDField.Field_Name, where);
                foreach (DataRow row in tbl.Rows)
                {
                    list.Add(new KeyIDContext(Tab.Table, TConvert.ToInt(row[0])));
                }
            }

            return list;
        }

        /// <summary>
        /// 表的名称
        /// </summary>
        public override string TableName { get { return this.TableDefineine.TableName; } }

        /// <summary>
        /// 获取此表含有的所有子表的名称
        /// </summary>
        public override List<string> ChildNames
        {
            get
            {
                List<string> Children = new List<string>();
                foreach (EntityTableDefine Child in Define.Tables)
                {
                    // Children are entity tables whose master is this table, in the order of
                    // Define.Tables; grandchildren are not included.
                    if (Child.Master != null && Child.Master.Table_ID == this.TableDefineine.ID)
                        Children.Add(Child.Name);
                }
                return Children;
            }
        }

        /// <summary>
        /// 获取域
        /// </summary>
        /// <param name="define"></param>
        /// <returns></returns>
        protected override RecField GetField(FieldDefine define)
        {
            // Fields made here are BillField2, whose reads come back to GetFieldValue of this
            // context.
            return new BillField2(this, define);
        }

        /// <summary>
        /// 获取定义
        /// </summary>
        /// <returns></returns>
        protected override TableDefine GetDefine()
        {
            return TableDefine.GetByID(this.TableID, true);
        }

        /// <summary>
        /// 获取父
        /// </summary>
        /// <returns></returns>
        protected override IRecContext GetParent()
        {
            throw new Exception("Not support feature. do not use this");
        }
        /// <summary>
        /// 检查域是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected override bool CheckField(string name)
        {
            // Checks the table definition only, without reading the row.
            return this.TableDefineine.Fields[name, false] != null;
        }

        /// <summary>
        /// 读取表里字段的值
        /// </summary>
        /// <param name="Field"></param>
        /// <returns></returns>
        public override object GetFieldValue(RecField Field)
        {
            // Each read is a separate DataService call for this row ID and the field's name.
            return DataService.GetFieldValue(this.TableDefineine, this.BillID, Field.FieldName);
        }

        /// <summary>
        /// 赋值
        /// BillField2 不支持此方式赋值
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="value"></param>
        public override void SetFieldValue(RecField Field, object value)
        {
            // BillField2 setters reach here through RecField.SetValue, so every typed setter on a
            // field of this context throws.
            throw new Exception("Does not support update for this e");
        }

        #region IRecContext 成员

        public override object Owner
        {
            get { return null; }
        }
        #endregion
    }
}
