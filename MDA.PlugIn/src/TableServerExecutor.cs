/*
 * Checks one record with a configured condition. When the condition holds, the message expression
 * is added as an error for that record. The record passes only if AddError returns 0.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using System;
using System.Data;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 检查器插件
    /// </summary>
    public class TableServerExecutor : BaseTableServerExecutor, IPlugin<MDTableAdapter>, IDisposable
    {
        private IExpr<bool, IRecContext>? m_CheckExpr;
        public IExpr<bool, IRecContext>? CheckExpr
        {
            get { return m_CheckExpr; }
            set { m_CheckExpr = value; }
        }

        private IExpr<string, IRecContext>? m_MsgExpr;
        public IExpr<string, IRecContext>? MsgExpr
        {
            get { return m_MsgExpr; }
            set { m_MsgExpr = value; }
        }

        /// <summary>
        /// 插件构造函数
        /// </summary>
        /// <param name="owner">插件作用的对象</param>
        public TableServerExecutor(MDTableAdapter owner) : base(owner)
        {
             
        }

        /// <summary>
        /// Returns true when the record passes. If CheckExpr is false, no error is added. Otherwise
        /// the message is added, at confirm level when the CheckNeedConfirm option flag is set.
        /// </summary>
        protected override bool DoExecute(object? sender, TableDefine? Define, DataRow? row, DataRowVersion dataRowVersion, bool direct, TDataError Errors)
        {
            // The context bundles the table definition, the row, the row version to read and the
            // error collection, so both expressions can read the record.
            IRecContext e = new RecEventContextWithError(Define, row, dataRowVersion, Errors);
            if (CheckExpr.GetValue(sender, e))
            {
                bool m_CheckNeedConfirm = (this.Options & EntityTableExecutorOption.CheckNeedConfirm) == EntityTableExecutorOption.CheckNeedConfirm;
                return DataErrorHelper.AddError(Errors, sender, MsgExpr, e, m_CheckNeedConfirm) == 0;
            }
            else return true;
        }
    }
}
