/*
 * Shows a grid's record-move manager for the owner field's table. Once active, each time the table
 * binds to a control that is an IGrid, the plugin turns the manager on and makes the owner field's
 * column the one record moves depend on.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 客户端记录移动插件
    /// </summary>
    public class ClientRecordMovePlugIn : BasePlugin_Field
    {
        private MDTable table;
        public ClientRecordMovePlugIn(MDField owner) : base(owner)
        {
            table = Owner.Table;
        }

        protected override void Activate()
        {
            base.Activate();

            if (table != null)
            {
                // Removing before adding means a repeated Activate still leaves only one handler
                // attached, so each bind runs it once.
                table.DataBinded -= new EventHandler<TDataBindArgs>(OwnerTable_DataBinded);
                table.DataBinded += new EventHandler<TDataBindArgs>(OwnerTable_DataBinded);
            }
        }

        protected override void Deactivate()
        {
            if (table != null)
                table.DataBinded -= new EventHandler<TDataBindArgs>(OwnerTable_DataBinded);

            base.Deactivate();
        }

        void OwnerTable_DataBinded(object sender, TDataBindArgs e)
        {
            MDA.Forms.IGrid PlugInControl = e.Control as MDA.Forms.IGrid;
            if (PlugInControl != null)
            {
                PlugInControl.ShowRecMoveManager = true;
                PlugInControl.RecMoveDependField = Owner.ColumnName;
            }
        }
    }
}
