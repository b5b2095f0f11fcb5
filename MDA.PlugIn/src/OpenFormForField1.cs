/*
 * Opens a second form when a field relation fires, passing the work to a FormOpener built during
 * Activate. The opener gets the target form either from the constant FormName or from FormExpr,
 * and it gets DoBeforeOpen as its before-open hook. That hook runs the user's BeforeOpen check,
 * then builds a SQL filter from Where2 and Where, binding both against a record context. It
 * applies the filter to the second form's main table and opens that form's entity if the table is
 * inactive. Activate must run before DoExecute, because Deactivate disposes the opener.
 */
#region

using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;

#endregion

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// FormOpenPlugin
    /// </summary>
    public class OpenFormForField1 : BaseFieldExecutor
    {
        /// <summary>
        /// Created in Activate and disposed in Deactivate; DoExecute calls it directly.
        /// </summary>
        private FormOpener<IRecContext> _Opener;
        private IExpr<bool, IRecContext> _Condition;
        private string _FormName;
        private IExpr<string, IRecContext> _Where;
        /// <summary>
        /// Evaluated against the plugin context, unlike Where, which is evaluated against the
        /// record context.
        /// </summary>
        private IExpr<string, FormOpenPluginContext> _Where2;
        private IExpr<bool, FormOpenPluginContext> _BeforeOpen;
        private IExpr<bool, FormOpenPluginContext> _AfterOpen;
        private FormOpenerOption _Options;
        private IExpr<string, IRecContext> _FormExpr;
        /// <summary>
        /// Copied onto the opener in Activate, so a change made after activation has no effect
        /// until the next Activate.
        /// </summary>
        private bool _NewForm;
        private bool _SameEntity;

        protected FormOpener<IRecContext> Opener
        {
            get { return _Opener; }
            set { _Opener = value; }
        }


        public IExpr<bool, IRecContext> Condition
        {
            get { return _Condition; }
            set { _Condition = value; }
        }


        public string FormName
        {
            get { return _FormName; }
            set { _FormName = value; }
        }


        public IExpr<string, IRecContext> Where
        {
            get { return _Where; }
            set { _Where = value; }
        }

        protected IExpr<string, FormOpenPluginContext> Where2
        {
            get { return _Where2; }
            set { _Where2 = value; }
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

        public FormOpenerOption Options
        {
            get { return _Options; }
            set { _Options = value; }
        }


        public IExpr<string, IRecContext> FormExpr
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


        public OpenFormForField1(MDField sender)
            : base(sender)
        {
        }


        private bool DoBeforeOpen(object sender, FormOpenPluginContext e)
        {
            // A cancellation already set on the context stops the open before any user expression
            // is evaluated.
            if (e.Cancel) return false;

            if (BeforeOpen != null)
            {
                // A user BeforeOpen expression that yields false vetoes the open, and no filter is
                // applied.
                if (!BeforeOpen.GetValue(sender, e)) return false;
            }

            if (e.SecondForm == null) return false;

            // The record used for Where and for parameter binding falls back to the first form's
            // main-table current record when the opener's context is not a record context.
            IRecContext iar = e.Context as IRecContext;
            if (iar == null)
                iar = e.FirstForm.Entity.MTable.CurrentRecord(false);

            TWhereInfo where = null;

            string where2 = null;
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

            // Both parts must be empty for where to stay null. When both are present, for example
            // Where2 giving "A=1" and Where giving "B=2", the filter holds two And items, with
            // Where2's part first.
            if (!string.IsNullOrEmpty(where2) || !string.IsNullOrEmpty(where1))
            {
                where = new TWhereInfo();
                if (!string.IsNullOrEmpty(where2))
                    where.AddSql(TWhereItemOperator.And, where2);

                if (!string.IsNullOrEmpty(where1))
                    where.AddSql(TWhereItemOperator.And, where1);
            }

            MDTable subTable = e.SecondForm.Entity.MTable;
            // With ExecuteFirstQuery set, the filter goes into the fixed query info, which is set
            // if absent and merged if present; otherwise it replaces QryInfo outright.
            if ((Options & FormOpenerOption.ExecuteFirstQuery) == FormOpenerOption.ExecuteFirstQuery)
            {
                if (subTable.FixQryInfo == null)
                    subTable.FixQryInfo = where;
                else
                    subTable.FixQryInfo.AddQryInfo(where);
            }
            else
                subTable.QryInfo = where;

            // An already-active table is not reopened, and the hook reports success; otherwise the
            // result of Entity.Open decides it.
            bool done = true;
            if (!subTable.Active)
                done = e.SecondForm.Entity.Open();

            return done;

        }

        protected override void DoExecute(object sender, IRecContext context, TFieldRelationArgs e)
        {
            // Skips the work when another executor has already handled this relation event.
            if (e.IsDone) return;

            IBaseMDForm frm = WorkbenchService.ActiveMDForm;
            // Requires the active workbench form to show the entity that owns this field's table,
            // and throws otherwise.
            if (frm.Entity != Owner.Table.Entity)
                throw new MDAException("ask me pat");
            bool opened;
            if (Opener.DoOpenForm(sender, frm, context, out opened))
                e.IsDone = true;
            // The final IsDone value comes from the opened output of DoOpenForm.
            e.IsDone = opened;
        }

        protected override void Activate()
        {
            base.Activate();

            // A non-empty FormName takes precedence, wrapped as a constant expression, so FormExpr
            // is used only when FormName is null or empty.
            if (string.IsNullOrEmpty(FormName))
                Opener = new FormOpener<IRecContext>(Owner, Condition,
                                                     FormExpr,
                                                     new EventExpr<bool, FormOpenPluginContext>(DoBeforeOpen, ""), AfterOpen, Options, SameEntity);
            else
                Opener = new FormOpener<IRecContext>(Owner, Condition,
                                                     new ConstExpr<string, IRecContext>(FormName),
                                                     new EventExpr<bool, FormOpenPluginContext>(DoBeforeOpen, ""), AfterOpen, Options, SameEntity);
            Opener.NewForm = NewForm;

            Options = Options;
        }

        protected override void Deactivate()
        {
            if (Opener != null) Opener.Dispose();
            base.Deactivate();
        }
    }
}
