/*
 * Opens a second form from a client function, using the same FormOpener scheme that field
 * executors use, keyed on a FunctionContext. Activate builds the opener from either FormName or
 * FormExpr and installs DoBeforeOpen as its before-open hook. That hook takes the current record
 * of the first form's table that matches the function's defining table. It builds an And-joined
 * SQL filter from Where2 and Where, pushes it into the second form's main table, and opens that
 * entity when needed. DoExecute marks the function context cancelled when the opener reports
 * failure.
 */
#region

using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;

#endregion

namespace Welroren.MDA.PlugIn
{
    public class OpenFormForFunc1 : BaseFuncClientExecutor
    {
        /// <summary>
        /// Only Activate assigns it, through the private setter, and Deactivate disposes it.
        /// </summary>
        private FormOpener<FunctionContext> _Opener;
        private IExpr<bool, FunctionContext> _Condition;
        private string _FormName;
        private IExpr<string, FormOpenPluginContext> _Where2;
        private IExpr<string, IRecContext> _Where;
        private IExpr<bool, FormOpenPluginContext> _BeforeOpen;
        private IExpr<bool, FormOpenPluginContext> _AfterOpen;
        /// <summary>
        /// Flags passed to the opener; DoBeforeOpen also checks ExecuteFirstQuery here to choose
        /// where the filter goes.
        /// </summary>
        private FormOpenerOption _OpenOptions;
        private IExpr<string, FunctionContext> _FormExpr;
        private bool _NewForm;
        private bool _SameEntity;

        protected FormOpener<FunctionContext> Opener
        {
            get { return _Opener; }
            private set { _Opener = value; }
        }


        public IExpr<bool, FunctionContext> Condition
        {
            get { return _Condition; }
            set { _Condition = value; }
        }


        public string FormName
        {
            get { return _FormName; }
            set { _FormName = value; }
        }

        protected IExpr<string, FormOpenPluginContext> Where2
        {
            get { return _Where2; }
            set { _Where2 = value; }
        }

        public IExpr<string, IRecContext> Where
        {
            get { return _Where; }
            set { _Where = value; }
        }

        public IExpr<bool, FormOpenPluginContext> BeforeOpen
        {
            get { return _BeforeOpen; }
            set { _BeforeOpen = value; }
        }

        public IExpr<bool, FormOpenPluginContext> AfterOpen
        {
            get { return _AfterOpen; }
            set { _AfterOpen = value; }
        }

        public FormOpenerOption OpenOptions
        {
            get { return _OpenOptions; }
            set { _OpenOptions = value; }
        }


        public IExpr<string, FunctionContext> FormExpr
        {
            get { return _FormExpr; }
            set { _FormExpr = value; }
        }

        public bool NewForm
        {
            get { return _NewForm; }
            set { _NewForm = value; }
        }

        public bool SameEntity
        {
            get { return _SameEntity; }
            set { _SameEntity = value; }
        }

        public OpenFormForFunc1(MDFunctionClient sender)
            : base(sender)
        {
        }

        protected override void Activate()
        {
            base.Activate();

            // FormExpr is consulted only when FormName is null or empty; otherwise the name
            // becomes a constant expression.
            if (string.IsNullOrEmpty(FormName))
                Opener = new FormOpener<FunctionContext>(Owner, Condition,
                                                         FormExpr,
                                                         new EventExpr<bool, FormOpenPluginContext>(DoBeforeOpen, ""), AfterOpen, OpenOptions, SameEntity);
            else
                Opener = new FormOpener<FunctionContext>(Owner, Condition,
                                                         new ConstExpr<string, FunctionContext>(FormName),
                                                         new EventExpr<bool, FormOpenPluginContext>(DoBeforeOpen, ""), AfterOpen, OpenOptions, SameEntity);

            // NewForm is read once here, so later changes need a fresh Activate to reach the
            // opener.
            Opener.NewForm = NewForm;

            Options = Options;
        }

        private bool DoBeforeOpen(object sender, FormOpenPluginContext e)
        {
            // An earlier cancellation ends the hook before the user BeforeOpen expression or any
            // filter work runs.
            if (e.Cancel) return false;

            if (BeforeOpen != null)
            {
                if (!BeforeOpen.GetValue(sender, e)) return false;
            }

            TWhereInfo where = null;
            string where2 = null;
            // The record comes from the first form's table named by the function's defining table,
            // not from the current context, and it feeds both Where and parameter binding.
            var iar = e.FirstForm.Entity.GetTable(Owner.Define.ETable.Name).CurrentRecord(false);
            if (Where2 != null)
            {
                where2 = Where2.GetValue(sender, e);
                where2 = DBHelper.BindSqlString(where2, iar);
            }

            string where1 = null;
            if (Where != null)
            {
                where1 = Where.GetValue(sender, iar);
                where1 = DBHelper.BindSqlString(where1, iar);
            }

            // With both parts empty, where stays null. For example, Where2 "A=1" and Where "B=2"
            // produce two And items, in that order.
            if (!string.IsNullOrEmpty(where2) || !string.IsNullOrEmpty(where1))
            {
                where = new TWhereInfo();
                if (!string.IsNullOrEmpty(where2))
                    where.AddSql(TWhereItemOperator.And, where2);

                if (!string.IsNullOrEmpty(where1))
                    where.AddSql(TWhereItemOperator.And, where1);
            }

            MDTable subTable = e.SecondForm.Entity.MTable;
            // ExecuteFirstQuery routes the filter into FixQryInfo, assigning it when null and
            // merging otherwise; without the flag, the filter replaces QryInfo.
            if ((OpenOptions & FormOpenerOption.ExecuteFirstQuery) == FormOpenerOption.ExecuteFirstQuery)
            {
                if (subTable.FixQryInfo == null)
                    subTable.FixQryInfo = where;
                else
                    subTable.FixQryInfo.AddQryInfo(where);
            }
            else
                subTable.QryInfo = where;

            // An active table keeps its state and counts as success; only an inactive one is
            // opened, and the result of Open is returned.
            bool done = true;
            if (!subTable.Active)
                done = e.SecondForm.Entity.Open();

            return done;
        }

        protected override void Deactivate()
        {
            if (Opener != null) Opener.Dispose();
            base.Deactivate();
        }

        protected override void DoExecute(object sender, FunctionContext e)
        {
            // A function already cancelled by an earlier step does not open any form.
            if (e.Cancel) return;

            IBaseMDForm frm = WorkbenchService.ActiveMDForm;
            // The active workbench form must belong to the function's owning entity; any other
            // form raises an exception before the opener runs.
            if (frm.Entity != Owner.Entity)
                throw new MDAException("ask me pat");
            bool opened;
            // Only a failure reported by DoOpenForm sets Cancel, and the opened output is not used
            // here.
            if (!Opener.DoOpenForm(sender, frm, e, out opened))
                e.Cancel = true;
        }
    }
}
