/*
 * Keeps an integer line-number field of a table numbered consecutively. A new row gets the next
 * number, a delete renumbers the remaining rows in their current order, and a change to the
 * master-link column gives the row the next number under its new parent. Activation makes the
 * field read-only, so numbers come only from this plugin. Every write goes through AssignNoTrig,
 * and the isPlugInChging flag keeps the table events from re-entering the renumbering while it
 * runs. The parent table found at activation decides whether master deletes skip renumbering and
 * whether row copies rebuild the number.
 */
using System;
using System.Data;

namespace Welroren.MDA.PlugIn {
    /// <summary>
    /// <para>节点的行号插件.</para>
    /// </summary>
    public class ClientLineNoPlugin : Welroren.MDA.Base.BasePlugin_Field {

        /// <summary>
        /// Set while the plugin itself is numbering rows, so nested TableNewRow or RowDeleted calls
        /// return at once.
        /// </summary>
        private Boolean isPlugInChging = false;
        /// <summary>
        /// Parent table of the first parent relation, or null when the owner's table has no parent.
        /// Table_RowDeleted and Owner_RowCoping both read it.
        /// </summary>
        private Welroren.MDA.Base.MDTable table = null;
        /// <summary>
        /// 行号插件的构造函数.
        /// </summary>
        /// <param name="owner">插件的所属对象</param>
        public ClientLineNoPlugin(Welroren.MDA.Base.MDField owner)
            :
            base(owner) {
        }

        /// <summary>
        /// 插件的启动函数.
        /// </summary>
        protected override void Activate() {
            base.Activate();
            //默认需要设置为非编辑状态.
            if (base.Owner.Updatable) base.Owner.Updatable = false;
            //需要判断主表是否存在。当节点表挂接于非主表时，是不能自动赋予连续的节点号的
            if (this.Owner.Table.ParentRelations.Count > 0)
                this.table = this.Owner.Table.ParentRelations[0].ParentTable as Welroren.MDA.Base.MDTable;
            base.Owner.RowCoping -= new EventHandler<Welroren.MDA.Base.TFieldRowCopyArgs>(Owner_RowCoping);
            base.Owner.RowCoping += new EventHandler<Welroren.MDA.Base.TFieldRowCopyArgs>(Owner_RowCoping);
            // Removes each table handler before adding it, so activating twice does not attach it
            // twice.
            base.Owner.Table.TableNewRow -= new System.Data.DataTableNewRowEventHandler(Table_TableNewRow);
            base.Owner.Table.TableNewRow += new System.Data.DataTableNewRowEventHandler(Table_TableNewRow);
            base.Owner.Table.RowDeleted -= new DataRowChangeEventHandler(Table_RowDeleted);
            base.Owner.Table.RowDeleted += new DataRowChangeEventHandler(Table_RowDeleted);
            //为了修复节点的排序，从父记录取.
            DataRelation tablerelation = base.Owner.Table.DefaultSource.MasterRelation;
            // Works only when the master relation links on a single column. The field for that
            // child column gets ParentField_Changed, so re-parenting a row renumbers it.
            if (tablerelation != null && tablerelation.ChildColumns.Length == 1) {
                Welroren.MDA.Base.MDField field = ((Welroren.MDA.Utils.TList<Welroren.MDA.Base.MDField>)(base.Owner.Table.Fields)).Find(tablerelation.ChildColumns[0].ColumnName);
                field.Changed -= new EventHandler< Welroren.MDA.Base.TFieldChangeArgs>(this.ParentField_Changed);
                field.Changed += new EventHandler< Welroren.MDA.Base.TFieldChangeArgs>(this.ParentField_Changed);
            }

        }

        /// <summary>
        /// 插件的解除函数.
        /// </summary>
        protected override void Deactivate() {
            base.Owner.Table.TableNewRow -= new System.Data.DataTableNewRowEventHandler(Table_TableNewRow);
            base.Owner.Table.RowDeleted -= new DataRowChangeEventHandler(Table_RowDeleted);
            base.Owner.RowCoping -= new EventHandler<Welroren.MDA.Base.TFieldRowCopyArgs>(Owner_RowCoping);
            DataRelation tablerelation = base.Owner.Table.DefaultSource.MasterRelation;
            if (tablerelation != null && tablerelation.ChildColumns.Length == 1) {
                Welroren.MDA.Base.MDField field = ((Welroren.MDA.Utils.TList<Welroren.MDA.Base.MDField>)(base.Owner.Table.Fields)).Find(tablerelation.ChildColumns[0].ColumnName);
                field.Changed -= new EventHandler< Welroren.MDA.Base.TFieldChangeArgs>(this.ParentField_Changed);
            }
            base.Deactivate();
        }

        /// <summary>
        /// The new row is numbered one past the count visible through DefaultSource. For example,
        /// with 3 rows showing, the new row gets 4.
        /// </summary>
        private void Table_TableNewRow(Object sender, System.Data.DataTableNewRowEventArgs e) {
            if (isPlugInChging) return;
            isPlugInChging = true;
            try {
                base.Owner.AssignNoTrig(e.Row, base.Owner.Table.DefaultSource.Count + 1);
            }
            finally {
                isPlugInChging = false;
            }
        }

        private void Table_RowDeleted(Object sender, System.Data.DataRowChangeEventArgs e) {
            // Ignores events raised by its own writes and actions other than Delete. It also stops
            // when no rows remain to renumber.
            if (isPlugInChging || e.Action != DataRowAction.Delete || base.Owner.Table.DefaultSource.Count == 0) return;
            // For a detail table, a delete caused by deleting the master row is skipped, because
            // the whole set of detail rows is going away.
            if (this.table != null && base.Owner.Table.IsMasterDeleting(e.Row)) return;
            isPlugInChging = true;
            try {
                // Uses a separate binding source sorted by the line-number column. This walks rows
                // in number order without disturbing the default source's sort or position.
                Welroren.MDA.Base.TBindSource source = new Welroren.MDA.Base.TBindSource();
                if (base.Owner.Table.DefaultSource.DataSource != null) source.DataSource = base.Owner.Table.DefaultSource.DataSource;
                source.DataMember = base.Owner.Table.DefaultSource.DataMember;
                source.Sort = base.Owner.ColumnName;
                source.MoveFirst();
                // Assigns 1, 2, 3 and so on in sorted order, rewriting only rows whose number
                // differs. For example, remaining rows 1, 3, 4 become 1, 2, 3.
                int lineNum = 1;
                do {
                    if (Welroren.MDA.Utils.TConvert.ToInt(base.Owner[source.Row, DataRowVersion.Default]) != lineNum) {
                        base.Owner.AssignNoTrig(source.Row, lineNum);
                    }
                    source.MoveNext();
                    lineNum++;
                } while (source.Count >= lineNum);
                source.Dispose();
            }
            finally {
                isPlugInChging = false;
            }
        }

        private void ParentField_Changed(Object sender, Welroren.MDA.Base.TFieldChangeArgs e) {
            // Added rows and deleted rows are left alone. Only Unchanged, Detached or Modified
            // rows are renumbered.
            if (e.Row.RowState != DataRowState.Unchanged && e.Row.RowState != DataRowState.Detached && e.Row.RowState != System.Data.DataRowState.Modified) return;
            DataRelation datarelation = base.Owner.Table.DefaultSource.MasterRelation;
            // Looks up the row's parent through the master relation and scans that parent's other
            // children for the highest number. The row then gets that number plus one. For
            // example, siblings 1, 2 and 5 give 6. A row with no parent keeps its number.
            DataRow parentrow = e.Row.GetParentRow(datarelation);
            if (parentrow == null) return;
            DataRow[] childrow = parentrow.GetChildRows(datarelation);
            int maxperiodid = 0;
            int curperiodid = 0;
            foreach (DataRow row in childrow) {
                if (row == e.Row) continue;
                curperiodid = base.Owner.AsInt(row);
                if (curperiodid > maxperiodid) maxperiodid = curperiodid;
            }
            base.Owner.AssignNoTrig(e.Row, maxperiodid + 1);
        }

        private void Owner_RowCoping(Object sender, Welroren.MDA.Base.TFieldRowCopyArgs e) {
            // The number is rebuilt only while the parent table is copying. Copies of a row on its
            // own, or in a table with no parent, skip it.
            e.Skip = table == null || !table.IsCoping;//当拷贝子对象，父对象也会拷贝，这时需要让父对象的拷贝重构间接字段，子对象不该重构
        }
    }
}
