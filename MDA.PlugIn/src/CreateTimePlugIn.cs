/*
 * Stamps a field with the session's server time when a record is written with any update kind
 * other than Update and the field is still DBNull. Activate hooks the owning table's
 * UpdatingRecord event and Deactivate unhooks it, so the stamp only applies while the plugin is
 * active.
 */
using System;

using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using Welroren.MDA.Utils.Aop;

namespace Welroren.MDA.PlugIn
{
    public class CreateTimePlugIn : BasePlugin_FieldAdapter
    {
        public CreateTimePlugIn(MDFieldAdapter owner) : base(owner) { }
        protected override void Activate()
        {
            base.Activate();
            // Removing before adding keeps a repeated Activate from subscribing the handler twice.
            Owner.Table.UpdatingRecord -= new EventHandler<TableUpdateRecordContext>(Table_OnBeforeUpdateRecord);
            Owner.Table.UpdatingRecord += new EventHandler<TableUpdateRecordContext>(Table_OnBeforeUpdateRecord);
        }

        void Table_OnBeforeUpdateRecord(object sender, TableUpdateRecordContext e)
        {
            if (e.UpdateKind == TUpdateKind.Update) return;
            if (e.Row[Owner.FieldName] == DBNull.Value)
                e.Row[Owner.FieldName] = AppEnv.Current.Session.ServerTime;
        }

        protected override void Deactivate()
        {
            if (Owner != null) Owner.Table.UpdatingRecord -= new EventHandler<TableUpdateRecordContext>(Table_OnBeforeUpdateRecord);
            base.Deactivate();
        }
    }
}
