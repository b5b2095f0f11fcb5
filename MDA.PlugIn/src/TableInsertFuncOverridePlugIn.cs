/*
 * Replaces a user's add-row on the table with running a named entity function when Condition holds
 * or is unset. The handler is hooked on activation and unhooked on deactivation.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 以功能代替新增: 用户在本表新增一行时, 若条件成立, 不加空行而执行实体的功能 FuncName
    /// </summary>
    public class TableInsertFuncOverridePlugIn : BasePlugin_Table
    {
        public IExpr<bool, MDEntityClient> Condition { get; set; }
        public string FuncName { get; set; }

        public TableInsertFuncOverridePlugIn(MDTable owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            Owner.BindUsrAdding -= Table_BindUsrAdding;
            Owner.BindUsrAdding += Table_BindUsrAdding;
        }

        protected override void Deactivate()
        {
            Owner.BindUsrAdding -= Table_BindUsrAdding;
            base.Deactivate();
        }

        /// <summary>
        /// An add that is already cancelled is left alone. Otherwise the add is cancelled, so no
        /// empty row appears, and Funcs[FuncName, true] runs with this plugin as the sender.
        /// </summary>
        private void Table_BindUsrAdding(object sender, TAddNewArgs e)
        {
            if (e.Cancel || (Condition != null && !Condition.GetValue(this, Owner.Entity)))
                return;
            e.Cancel = true;
            Owner.Entity.Funcs[FuncName, true].Execute(this);
        }
    }
}
