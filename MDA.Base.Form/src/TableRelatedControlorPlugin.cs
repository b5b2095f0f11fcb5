/*
 * Links a master table to a child table. When the master's current position moves, pending child
 * changes are saved. The child is then reopened with a filter built from the master row's
 * ParentField value and the optional RelationExpr. New child rows get that value copied into
 * RelationField. The _NotFilter flag skips one position change after activation or after the child
 * opens.
 */
using System;
using Welroren.MDA.Base;
using System.Data;
using System.Windows.Forms;
using Welroren.MDA.Utils;
using DevExpress.XtraEditors;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 主从表关联插件
    /// </summary>
    public class TableRelatedControlorPlugin:BasePlugin_Table
    {
        /// <summary>
        /// When true, the next master PositionChanged is ignored and the flag is cleared.
        /// </summary>
        [NonSerialized]
        Boolean _NotFilter;
        public TableRelatedControlorPlugin(MDTable owner) : base(owner) { }

        TBindSource ownerSource = null;
        MDTable relatedTable = null;
        /// <summary>
        /// Filter name cleared in the child source each time the child table opens; it stays empty
        /// in the shown code.
        /// </summary>
        private String filterName = String.Empty;

        /// <summary>
        /// 子表关联字段
        /// </summary>
        public String RelationField { get; set; }
        /// <summary>
        /// 主表父字段
        /// </summary>
        public String ParentField { get; set; }
        /// <summary>
        /// 子表串
        /// </summary>
        public String ChildTable { get; set; }
        /// <summary>
        /// 关联表达式
        /// </summary>
        public IExpr<String, IRecContext> RelationExpr { get; set; }


        protected override void Activate()
        {
            base.Activate();
            //当前前源
            ownerSource = Owner.DefaultSource;
            //子表名
            relatedTable = Owner.Entity.Tables[ChildTable] as MDTable;
            
            // Remove-then-add keeps a single subscription; no handler is attached when ChildTable
            // does not resolve to an MDTable.
            ownerSource.PositionChanged -= new EventHandler(OwnerSource_PositionChanged);
            if (relatedTable != null)
                ownerSource.PositionChanged += new EventHandler(OwnerSource_PositionChanged);
            //增行的关联事件绑定
            if (relatedTable != null)
            {
                relatedTable.TableNewRow -= new DataTableNewRowEventHandler(relatedTable_TableNewRow);
                relatedTable.Opened -= new EventHandler(relatedTable_Opened);
                relatedTable.Opened += new EventHandler(relatedTable_Opened);
                if (!String.IsNullOrEmpty(RelationField))
                    relatedTable.TableNewRow += new DataTableNewRowEventHandler(relatedTable_TableNewRow);
            }
            //现将父字段默认为当前主表的idField字段
            if (String.IsNullOrEmpty(ParentField))
                ParentField = Owner.TDefine.IDField.Field_Name;

            _NotFilter = true;
        }

        void relatedTable_Opened(object sender, EventArgs e)
        {
            _NotFilter = true;
            relatedTable.DefaultSource.SetFilter(filterName, null);
        }

        protected override void Deactivate()
        {
            if (ownerSource != null)
                ownerSource.PositionChanged -= new EventHandler(OwnerSource_PositionChanged);
            if (relatedTable != null)
            {
                relatedTable.TableNewRow -= new DataTableNewRowEventHandler(relatedTable_TableNewRow);
                relatedTable.Opened -= new EventHandler(relatedTable_Opened);
            }
            base.Deactivate();
        }

        /// <summary>
        /// If the master row is itself newly added, CheckApplyUpdate runs before the key is copied
        /// into the new child row.
        /// </summary>
        void relatedTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            if (String.IsNullOrEmpty(RelationField) || ownerSource.Row == null)
                return;
            object data = ownerSource.Row[ParentField];
            if (ownerSource.Row.RowState == DataRowState.Added)//如果是增行操作
            {
                Owner.Entity.CheckApplyUpdate();//则直接保存主表
            }
            e.Row[RelationField] = data;
        }

        private void OwnerSource_PositionChanged(object sender, EventArgs e)
        {
            if (_NotFilter)
            {
                _NotFilter = false;
                return;
            }
            if (ownerSource.Row == null)
            {
                relatedTable.DefaultSource.SetFilter(filterName, "false"); // no master row: no detail rows shown until the child opens again
                return;
            }
            // Unsaved child changes are saved before the child table is closed and reloaded.
            if (relatedTable.HasChanges())
                relatedTable.Entity.ApplyUpdate();

            String filterStr = null;
            if (!String.IsNullOrEmpty(RelationField))
            {
                object data = ownerSource.Row[ParentField];
                if (!TConvert.IsAsNull(data))
                {
                    // Example: RelationField "MasterID" and data 42 give "<MasterID> = 42", data "A'1"
                    // gives "<MasterID> = 'A''1'"; a null value gives "<MasterID> is null ".
                    filterStr = String.Format("<{0}> = {1}", RelationField, TConvert.ValueToSqlStr(data));//构造过滤器参数
                }
                else
                    filterStr = String.Format("<{0}> is null ", RelationField, data);//构造过滤器参数
            }

            if (RelationExpr != null)
            {
                IRecContext context = new RecEventContext(ownerSource.Row);
                string str = RelationExpr.GetValue(sender, context);
                // The expression result is joined to any field filter with " and ".
                filterStr = TStringHelper.Merge(filterStr, str, " and ");
            }
            relatedTable.Close();
            TWhereInfo where = new TWhereInfo();
            where.AddSql(filterStr);
            relatedTable.QryInfo = where;
            // Open raises Opened, which sets _NotFilter to true; restoring the saved value keeps
            // that from swallowing the next master position change.
            Boolean na = _NotFilter;
            try
            {
                relatedTable.Open();
            }
            finally
            {
                _NotFilter = na;
            }
        }

    }

}
