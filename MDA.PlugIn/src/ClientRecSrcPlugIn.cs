/*
 * Guards the rows of the owner field's table by reading the owner field's integer value as bit
 * flags. Bit 2 blocks editing and bit 4 blocks deleting, except in debug mode, and deleting is
 * also allowed for rows still in the Added state. New rows get a starting RecSrc_Code.
 */
using System;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    public class ClientRecSrcPlugIn : BasePlugin_Field
    {
        public ClientRecSrcPlugIn(MDField sender)
            : base(sender)
        {
        }
        protected override void Activate()
        {
            base.Activate();
            DoConnect(true);
        }
        protected override void Deactivate()
        {
            DoConnect(false);
            base.Deactivate();
        }
        private void DoConnect(bool active)
        {
            if (active)
            {
                // Removing before adding keeps one subscription per handler even if activation
                // repeats.
                Owner.Table.BindDeleting -= new EventHandler<TRowEditArgs>(OwnerTable_BindDeleting);
                Owner.Table.BindEditing -= new EventHandler<TRowEditArgs>(OwnerTable_BindEditing);
                Owner.Table.BindNewRow -= new EventHandler<TRowArgs>(OwnerTable_BindNewRow);

                Owner.Table.BindDeleting += new EventHandler<TRowEditArgs>(OwnerTable_BindDeleting);
                Owner.Table.BindEditing += new EventHandler<TRowEditArgs>(OwnerTable_BindEditing);
                Owner.Table.BindNewRow += new EventHandler<TRowArgs>(OwnerTable_BindNewRow);
            }
            else
            {
                Owner.Table.BindDeleting -= new EventHandler<TRowEditArgs>(OwnerTable_BindDeleting);
                Owner.Table.BindEditing -= new EventHandler<TRowEditArgs>(OwnerTable_BindEditing);
                Owner.Table.BindNewRow -= new EventHandler<TRowArgs>(OwnerTable_BindNewRow);
            }
        }

        private void OwnerTable_BindNewRow(object sender, TRowArgs e)
        {
            // Runtime rows start at 6, which is 4 + 2, the two bits the edit and delete handlers
            // test on the owner field. Otherwise the value is 0, with no bits set.
            e.Row["RecSrc_Code"] = TUtility.IsRuntime ? 6 : 0;
        }
        private void OwnerTable_BindEditing(object sender, TRowEditArgs e)
        {
            if (!(e.Cancel || TUtility.DebugMode))
            {
                // For example, a value of 5 gives 5 & 2 = 0, so editing is allowed, while 5 & 4 =
                // 4 blocks deleting.
                e.Cancel = ((Owner.AsInt(e.Row) & 2) == 2);
                if (e.Cancel)
                    HintService.HintInfo("该记录被来源控制不能修改！");
            }
        }
        private void OwnerTable_BindDeleting(object sender, TRowEditArgs e)
        {
            // Cancels only when no earlier handler has cancelled, debug mode is off, the row is
            // not in the Added state and bit 4 is set. A freshly added row can therefore always be
            // deleted.
            if (!(e.Cancel || TUtility.DebugMode || e.Row.RowState == DataRowState.Added || !((Owner.AsInt(e.Row) & 4) == 4)))
            {
                e.Cancel = true;
                HintService.HintInfo("该记录被来源控制不能删除！");
            }
        }
    }
}
