/*
 * Hooks a table adapter so that deleting a tree record first sets the matching key column to null
 * in a configured detail table. After the entity server finishes an update, it can rerun a stored
 * procedure that regenerates tree numbers. Activate attaches both handlers and Deactivate detaches
 * them, so this behavior exists only while the plugin is active.
 */
using System;
using System.Data;

using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    public class ServiceTreeCommitPlugin : BasePlugin_TableAdapter
    {
        public bool IsCreateTreeNo { get; set; }
        public string NameField { get; set; }
        public string DetailTable { get; set; }
        public ServiceTreeCommitPlugin(MDTableAdapter owner) : base(owner)
        {
        }
        protected override void Activate()
        {
            base.Activate();
            // Detaching before attaching keeps a repeated Activate from registering the handler
            // twice.
            Owner.UpdatingRecord -= new EventHandler<TableUpdateRecordContext>(OnTreeTableBeforeUpdateRecord);
            Owner.UpdatingRecord += new EventHandler<TableUpdateRecordContext>(OnTreeTableBeforeUpdateRecord);

            Owner.EntityServer.Updated -= new EventHandler<EntityUpdateContext>(DataServer_OnAfterUpdate);
            Owner.EntityServer.Updated += new EventHandler<EntityUpdateContext>(DataServer_OnAfterUpdate);
        }
        protected override void Deactivate()
        {
            Owner.UpdatingRecord -= new EventHandler<TableUpdateRecordContext>(OnTreeTableBeforeUpdateRecord);
            Owner.EntityServer.Updated -= new EventHandler<EntityUpdateContext>(DataServer_OnAfterUpdate);
            base.Deactivate();
        }
        private void OnTreeTableBeforeUpdateRecord(Object Sender, TableUpdateRecordContext e)
        {
            if (e.UpdateKind != TUpdateKind.yuDelete)
                return;
            string vKeyField = Owner.KeyFields[0];
            TConnection conn = Owner.Connection;
            // A deleted row can only be read through its Original version. The detail column is
            // assumed to share the first key field's name.
            int vID = TConvert.ToInt(e.Row[vKeyField, DataRowVersion.Original]);

            // 先清掉关联的数据
            if (!String.IsNullOrEmpty(DetailTable))
                DBHelper.ExecuteNonQuery(conn, "update {0} set {1} =null where {1}={2}", DetailTable, vKeyField, vID);
        }
        void DataServer_OnAfterUpdate(Object Sender, EntityUpdateContext e)
        {
            TConnection conn = Owner.Connection;
            string vKeyField = Owner.KeyFields[0];
            // Runs after every update of the entity, whatever rows changed, whenever
            // IsCreateTreeNo is set.
            if (IsCreateTreeNo)
                DBHelper.ExecuteNonQuery(conn,
                      "exec iModel_TreeNoGenerate {0},{1},{2},{3}",
                      Owner.TDefine.SourceName,
                      vKeyField,
                      false,
                      String.IsNullOrEmpty(NameField)?"":NameField,
                      "");
        }
    }
}
