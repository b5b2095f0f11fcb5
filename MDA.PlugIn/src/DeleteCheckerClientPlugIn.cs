/*
 * Blocks deleting a saved row when CheckExpr is true for it, and shows Msg as a hint. It hooks the
 * table's BindDeleting only when the ApplyingBind option is set.
 */
using System;

using System.Data;

using System.Windows.Forms;

using Welroren.MDA.Core;

using Welroren.MDA.Base;

using Welroren.MDA.Utils;

using Welroren.MDA.Forms;



namespace Welroren.MDA.PlugIn

{

    //删除条件检测

    public class DeleteCheckerClientPlugIn : BasePlugin_Table

    {

        private IExpr<bool, IRecContext> m_CheckExpr;

        /// <summary>

        /// 检测的条件

        /// </summary>

        public IExpr<bool, IRecContext> CheckExpr

        {

            get { return m_CheckExpr; }

            set { m_CheckExpr = value; }

        }



        private IExpr<string, IRecContext> m_Msg;

        /// <summary>提示信息（完整的提示信息）</summary>

        public IExpr<string, IRecContext> Msg

        {

            get { return m_Msg; }

            set { m_Msg = value; }

        }



        private DeleteCheckerOption m_Options;

        public DeleteCheckerOption Options

        {

            get { return m_Options; }

            set { m_Options = value; }

        }



        public DeleteCheckerClientPlugIn(MDTable owner)

            : base(owner)

        { }



        protected override void Activate()

        {

            base.Activate();

            // Options must stay the same between activation and deactivation, because Deactivate
            // tests the same flag to decide whether to unsubscribe.
            if ((Options & DeleteCheckerOption.ApplyingBind) == DeleteCheckerOption.ApplyingBind)

                Owner.BindDeleting += new EventHandler<TRowEditArgs>(_Owner_BindDeleting);

        }

        protected override void Deactivate()

        {

            if ((Options & DeleteCheckerOption.ApplyingBind) == DeleteCheckerOption.ApplyingBind)

                Owner.BindDeleting -= new EventHandler<TRowEditArgs>(_Owner_BindDeleting);



            base.Deactivate();

        }



        private void _Owner_BindDeleting(object sender, TRowEditArgs e)

        {

            // A delete that another handler has already cancelled is left alone.
            if (!e.Cancel)

            {

                //检测即将删除的行记录是否是新增状态

                if (e.Row.RowState == DataRowState.Added)

                    return;

                // Rows added and not yet saved are never checked, so they can always be deleted.
                IRecContext recContext = new RecEventContext(e.Row);

                // CheckExpr must be set whenever ApplyingBind is on. A true result cancels the
                // delete.
                e.Cancel = CheckExpr.GetValue(sender, recContext);

                if (e.Cancel)

                {

                    string msg = Msg == null ? null : Msg.GetValue(sender, recContext);

                    // With an empty or missing message, the delete is cancelled without any hint.
                    if (!string.IsNullOrEmpty(msg))

                        HintService.HintInfo(msg);

                }

            }

        }



    }

}
