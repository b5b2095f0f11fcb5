/*
 * After the entity loads, runs the Extend expression on it. With the FromOptionTable option it
 * also ties the main table to the application's option values. When the table opens, a single row
 * is filled from the options. When it is saved, changed values are written back to the options.
 */
using System;
using System.Data;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>实体扩展: 实体载入后执行 Extend (如刷新选项、给工具实体加一行)</summary>
    public class EntityExtendClient : BasePlugin_EntityClient
    {
        public EntityExtendOption Options { get; set; }
        public IExpr<bool, MDEntityClient> Extend { get; set; }

        public EntityExtendClient(MDEntityClient owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            Owner.Loaded -= Entity_Loaded;
            Owner.Loaded += Entity_Loaded;
        }

        protected override void Deactivate()
        {
            Owner.Loaded -= Entity_Loaded;
            base.Deactivate();
        }

        private void Entity_Loaded(object sender, EventArgs e)
        {
            // an option entity: its one row is built from the option values as its table opens, its changes go back to them when saved
            if ((Options & EntityExtendOption.FromOptionTable) != 0)
            {
                // These handlers are attached each time Loaded fires.
                Owner.MTable.Opened += Option_Opened;
                Owner.MTable.ApplyUpdated += Option_ApplyUpdated;
            }
            if (Extend != null)
                Extend.GetValue(Owner, Owner);
        }

        private void Option_Opened(object sender, EventArgs e)
        {
            MDTable table = (MDTable)sender;
            if (table.Rows.Count > 0) // built by the entity's own socket
                return;
            // The table is switched to memory mode, and its one row is built from the saved option
            // value of each field. Fields that are not saved stay empty.
            table.IsMemoryTable = true;
            DataRow row = table.NewRow(true);
            foreach (MDField field in table.Fields)
            {
                // Every field is made nullable, because option values can be missing.
                field.Nullable = true;
                if (field.TDefine.IsNeedSave)
                    row[field.ColumnName] = AppEnv.Current.Option.GetValue(field.TDefine).Value ?? DBNull.Value;
            }
            table.Rows.Add(row);
            // Accepting the changes makes the built row count as unchanged, so only later user
            // edits reach the update delta.
            table.DataSet.AcceptChanges();
        }

        private void Option_ApplyUpdated(object sender, EntityUpdateContext e)
        {
            // The table of the same name is looked up in the delta, and only its first row is
            // used.
            MDTable delta = e.Delta.Tables[((MDTable)sender).TableName] as MDTable;
            if (delta == null || delta.Rows.Count == 0)
                return;
            // Every write-back happens between BeginUpdates and EndUpdates. The finally block
            // closes the batch even when a write throws.
            FieldValueHelper.Current.BeginUpdates();
            try
            {
                // Only saved fields whose value really differs are written back.
                foreach (MDField field in delta.Fields)
                    if (field.TDefine.IsNeedSave && !Welroren.MDA.Utils.TUtility.Equal(AppEnv.Current.Option.GetValue(field.TDefine).Value, delta.Rows[0][field.ColumnName]))
                        AppEnv.Current.Option.GetValue(field.TDefine).Value = delta.Rows[0][field.ColumnName];
            }
            finally
            {
                FieldValueHelper.Current.EndUpdates();
            }
        }
    }
}
