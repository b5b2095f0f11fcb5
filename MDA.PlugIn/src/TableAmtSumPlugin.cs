/*
 * Keeps a master-row amount equal to the sum of a child field over its child rows. After a row of
 * the owner table is posted or deleted, the plugin picks the master row: the posted row's parent,
 * or the parent table's current row for deletions. It then recomputes masterFieldName as the sum
 * of childFieldName over the children reached through the owner's first parent relation. The
 * isAmtSuming flag blocks a second sum from starting while one is in progress.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// TableSumPlugin 表胜差金额自动合计插件
    /// </summary>
    public class TableAmtSumPlugin : BasePlugin_Table
    {
        private MDTable toTable;
        private String _childFieldName;
        public String childFieldName
        {
            get { return _childFieldName; }
            set { _childFieldName = value; }
        }
        private String _masterFieldName;
        public String masterFieldName
        {
            get { return _masterFieldName; }
            set { _masterFieldName = value; }
        }

        /// <summary>
        /// 防止重复汇总金额
        /// </summary>
        private Boolean isAmtSuming = false;
        
        public TableAmtSumPlugin(MDTable owner): base(owner) 
        {
            if (owner == null || owner.Parent == null) return;
            // toTable is the owner's parent table, the side that holds the summed master field.
            toTable = owner.Parent;
        }

        protected override void Activate()
        {
            base.Activate();
            Owner.Posted += new EventHandler<TDataRowChangeArgs>(OwnerTable_Posted);
            Owner.Deleted += new EventHandler<TDataRowChangeArgs>(OwnerTable_Deleted);
        }

        protected override void Deactivate()
        {
            Owner.Posted -= new EventHandler<TDataRowChangeArgs>(OwnerTable_Posted);
            Owner.Deleted -= new EventHandler<TDataRowChangeArgs>(OwnerTable_Deleted);
            base.Deactivate();
        }

        private void OwnerTable_Posted(object sender, TDataRowChangeArgs e)
        {
            // A deleted row's parent cannot be read from its current values, so the parent table's
            // current row is used instead.
            DataRow toRow = e.Row.RowState == DataRowState.Deleted ? toTable.DefaultSource.Row : TTableHelper.GetParentRow(e.Row);
            ProcSumAmt(toRow);
        }

        private void OwnerTable_Deleted(object sender, TDataRowChangeArgs e)
        {
            // The master row is put into edit mode before its amount is rewritten.
            toTable.DefaultSource.Row.BeginEdit();
            ProcSumAmt(toTable.DefaultSource.Row);
        }

        private void ProcSumAmt(DataRow toRow)
        {
            if (toRow != null && !isAmtSuming)
            {
                isAmtSuming = true;
                try
                {
                    // Zeroed first, so a master with no child rows returns early holding 0.
                    toRow[masterFieldName] = 0;
                    DataRow[] rows;
                    rows = toRow.GetChildRows(Owner.ParentRelations[0]);
                    if (rows == null || rows.Length == 0) return;
                    Decimal inOut_Amt = 0;
                    foreach (DataRow row in rows)
                    {
                        // Child amounts 10 and 25.5 give inOut_Amt 35.5, which is then written to
                        // the master field.
                        inOut_Amt += TConvert.ToDecimal(row[childFieldName]);
                    }
                    if (TConvert.ToDecimal(toRow[masterFieldName]) != inOut_Amt)
                    {
                        toRow[masterFieldName] = inOut_Amt;
                    }
                }
                finally
                {
                    // Cleared in finally, so a failed conversion does not block later sums.
                    isAmtSuming = false;
                }
            }
        }
    }
}
