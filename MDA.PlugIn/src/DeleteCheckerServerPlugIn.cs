/*
 * Vetoes deletes per row through configurable expressions. Before the owner table updates, each
 * deleted row of the delta is wrapped in a record context and passed to CheckExpr; a true result
 * adds the Msg text as an error and cancels the update.
 */
using System;
using System.Data;

using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using Welroren.MDA.Utils.Aop;


namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 只能用于存储过程调用大量数据作删除时判断删除契约的产生
    /// 如果在update之后 可能会造成 在存储过程里状态已修改 掩盖删除状态
    /// </summary>
    public class DeleteCheckerServerPlugIn : BasePlugin_TableAdapter
    {
        public DeleteCheckerServerPlugIn(MDTableAdapter owner) : base(owner) { }
        
        private IExpr<bool, IRecContext> checkExpr;
        private IExpr<string, IRecContext> msg;
        private DeleteCheckerOption options;
        public IExpr<bool,IRecContext> CheckExpr
        {
            get { return this.checkExpr; }
            set
            {
                this.checkExpr = value;
            }
        }
        public IExpr<string, IRecContext> Msg
        {
            get { return this.msg; }
            set
            {
                this.msg = value;
            }
        }

        public DeleteCheckerOption Options
        {
            get { return options; }
            set { options = value; }
        }


        protected override void Activate()
        {
            base.Activate();


            // The handler is attached only when the Before flag is set, while Deactivate unhooks
            // it either way.
            if ((Options & DeleteCheckerOption.Before)==DeleteCheckerOption.Before)
            Owner.PreUpdating += new EventHandler<TableUpdateContext>(_Owner_PreUpdating);
        }

        protected override void Deactivate()
        {
            Owner.PreUpdating -= new EventHandler<TableUpdateContext>(_Owner_PreUpdating);
            
            base.Deactivate();
        }


        void _Owner_PreUpdating(object sender, TableUpdateContext e)
        {
            bool c;
            string strMsg=null;
            // The delta table is found by the owner's define name; rows that are not deleted are
            // skipped.
            foreach (DataRow r in e.Delta.Tables[Owner.Define.Name].Rows)
            {
                if (r.RowState != DataRowState.Deleted)
                    continue;
                IRecContext rec = new RecEventContext(r);




                
                // CheckExpr must be set, since it is called without a null check; true marks this
                // row as blocked.
                c = checkExpr.GetValue(sender, rec);
                if (!c) continue;
                
                strMsg = Msg == null ? null : Msg.GetValue(sender, rec);
                
                // The loop goes on, so each blocked row adds its own error, which is null when Msg
                // is unset.
                e.Errors.Add(strMsg);
                e.Cancel = true;
            }




        }





    }
}
