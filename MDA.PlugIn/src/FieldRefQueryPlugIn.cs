/*
 * When the field is opened as a relation, looks up mdFieldRef to find which table fields refer to
 * the current record's table. It counts the rows holding the record's ID in each of those fields
 * and shows the counts in a message.
 */
using System;
using System.Data;
using System.Text;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 引用查询: 打开本字段时, 按字段引用登记 (mdFieldRef) 查出哪些表的哪些字段引用着当前记录, 各有几行
    /// </summary>
    public class FieldRefQueryPlugIn : BasePlugin_Field
    {
        public FieldRefQueryPlugIn(MDField owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            Owner.Relationing -= Owner_Relationing;
            Owner.Relationing += Owner_Relationing;
        }

        protected override void Deactivate()
        {
            Owner.Relationing -= Owner_Relationing;
            base.Deactivate();
        }

        private void Owner_Relationing(object sender, TFieldRelationArgs e)
        {
            if (e.IsDone || e.Row == null) return;
            // The relation is marked handled, so the default relation behaviour is skipped.
            e.IsDone = true;
            TableDefine table = Owner.TDefine.Table;
            // The key is the record's value in the ID field of its table's definition.
            object key = e.Row[table.IDField.Field_Name];
            TWhereInfo refWhere = new TWhereInfo();
            refWhere.AddField("RefTable_ID", TWhereOperator.Equal, table.ID);
            StringBuilder sb = new StringBuilder();
            // Each registered referencing table and field costs one query.
            foreach (DataRow r in DataService.GetTable("mdFieldRef", new string[] { "Table_Name", "Field_Name" }, refWhere).Rows)
            {
                string fieldName = TConvert.ToString(r["Field_Name"]);
                TWhereInfo where = new TWhereInfo();
                where.AddField(fieldName, TWhereOperator.Equal, key);
                // The count is the number of rows whose referencing field equals the key. Fields
                // with no such rows are left out.
                int count = DataService.GetTable(TConvert.ToString(r["Table_Name"]), new string[] { fieldName }, where).Rows.Count;
                if (count > 0)
                    sb.AppendFormat("{0}.{1}: {2}\r\n", r["Table_Name"], fieldName, count);
            }
            // With no references at all, the message names the record by its row title.
            MessageService.ShowMessage(sb.Length == 0 ? string.Format("{0} 没有被引用", Owner.Table.GetRowTitle(e.Row)) : sb.ToString());
        }
    }
}
