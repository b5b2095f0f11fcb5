/*
 * Gives read-only access to one table record, found either by its auto-increment ID or by the
 * value of another field. The ID-based constructors store the ID at once. The field-and-value
 * constructor stores -1, so BillID looks the ID up later through DataService. GetField wraps
 * definitions in BillField objects. Each value read queries DataService with the table definition,
 * the resolved ID and the field name. Writes and parent lookup throw exceptions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;



namespace Welroren.MDA.Base
{
    /// <summary>
    /// 根据自增长ID来定位到一条记录的记录单元上下文
    /// </summary>
    public class KeyIDContext : BaseRecContext
    {
        internal TableDefine m_Define;
        private FieldDefine m_RefField;
        /// <summary>
        /// -1 marks an ID that has not been resolved yet; BillID replaces it on first use.
        /// </summary>
        internal int m_Bill_ID;
        /// <summary>
        /// Together with m_RefField, this identifies the record; the ID constructors set them to
        /// the ID field and the ID itself.
        /// </summary>
        private object m_RefValue;

        public KeyIDContext(string tableName, int BillID)
            : this(TableDefine.GetByName(tableName, true), BillID) { }

        public KeyIDContext(TableDefine Define, int BillID)
        {
            this.m_Define = Define;
            this.m_Bill_ID = BillID;
            this.m_RefField = Define.IDField;
            this.m_RefValue = BillID;
        }

        public KeyIDContext(TableDefine Define, string refField, object refValue)
        {
            this.m_Define = Define;
            this.m_RefField = Define.Fields[refField, true];
            this.m_Bill_ID = -1;
            this.m_RefValue = refValue;
        }

        protected override RecContextList GetTables(string tableName)
        {
            TableDefine td = TableDefine.GetByName(tableName, true);
            RecContextList result = new RecContextList();
            return result;
        }

        /// <summary>
        /// Resolves the ID lazily: it fetches the ID-field values of rows whose reference field
        /// equals the reference value, then caches the first one. For example, a result of [17, 23]
        /// sets 17. An empty result throws MDAException.
        /// </summary>
        internal int BillID
        {
            get
            {
                if (m_Bill_ID < 0)
                {
                    List<object> list = DataService.GetFieldValueList(this.m_Define, m_RefField.Field_Name, m_RefValue, m_Define.IDField.Field_Name);
                    if (list.Count < 1) throw new MDAException("error number or somethining. please ask oliver");
                    m_Bill_ID = TConvert.ToInt(list[0]);

                }
                return m_Bill_ID;
            }
        }

        protected override RecField GetField(FieldDefine define)
        {
            return new BillField(this, define);
        }
        protected override TableDefine GetDefine()
        {
            return this.m_Define;
        }

        public override string TableName
        {
            get { return this.m_Define.TableName; }
        }

        protected override IRecContext GetParent()
        {
            throw new Exception("Not support feature. do not use this");
        }
        protected override bool CheckField(string name)
        {
            return this.m_Define.Fields[name, false] != null;
        }
        /// <summary>
        /// Field values are not cached, so every read queries DataService, after BillID has been
        /// resolved.
        /// </summary>
        public override object GetFieldValue(RecField Field)
        {
            return DataService.GetFieldValue(this.m_Define, this.BillID, Field.FieldName);
        }

        /// <summary>
        /// Updates are rejected, which keeps the context read-only.
        /// </summary>
        public override void SetFieldValue(RecField Field, object value)
        {
            throw new Exception("Does not support update for this e");
        }
        public override object Owner
        {
            get { return null; }
        }
    }

    /// <summary>
    /// Pairs a field definition with the KeyIDContext that created it through GetField.
    /// </summary>
    public class BillField : RecField
    {
        FieldDefine m_Define;
        KeyIDContext m_Record;
        public BillField(KeyIDContext rec, FieldDefine field)
        {
            this.m_Define = field;
            this.m_Record = rec;
        }

        public override IRecContext GetRecord()
        {
            return this.m_Record;
        }

        protected override FieldDefine GetDefine()
        {
            return this.m_Define;
        }

        public override string FieldName
        {
            get { return GetDefine().Field_Name; }
        }

        /// <summary>
        /// Always false, since the owning context never accepts writes.
        /// </summary>
        public override bool IsModified
        {
            get { return false; }
        }
    }
}
