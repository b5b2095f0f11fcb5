/*
 * Table plug-in that runs a named function on the owner's client entity whenever its trigger fires
 * and the optional Condition holds for the event context.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using System.Data;

namespace Welroren.MDA.PlugIn
{
    public class FieldChangeTrigFunction : BaseTableClientExecutor
    {
        public FieldChangeTrigFunction(MDTable owner)
            : base(owner)
        {
        }

        public IExpr<Boolean,IRecContext> Condition { get; set; }

        public String FuncName { get; set; }

        public Boolean NoOverride
        {
            get;
            set;
        }

        public Boolean NoTrig
        {
            get;
            set;
        }

        public Boolean NoLookUp
        {
            get;
            set;
        }

        public Boolean NoModifyAssignedField
        {
            get;
            set;
        }

        /// <summary>
        /// base.Activate already calls Hook(true); the second call leaves a single subscription
        /// because Hook removes each handler before adding it.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            Hook(true);
        }

        protected override void Deactivate()
        {
            Hook(false);
            base.Deactivate();
        }

        protected override void Hook(bool active)
        {
            base.Hook(active);
        }

        protected override bool RunTask(object sender, DataRow row, IRecContext e)
        {
            // A false condition returns false, which in a before-submit run cancels the update.
            if (Condition != null && !Condition.GetValue(sender, e))
                return false;
            MDEntityClient aEntity = Owner.Entity as MDEntityClient;
            aEntity.Funcs[FuncName, true].Execute(aEntity);
            return true;
        }
    }
}
