/*
 * BeforeDeleteCheck guards deletes that other tables reference. Before a save it blocks deleted
 * rows that are still referenced by a table set to refuse deletion. During each deleted record's
 * update it either deletes the referencing rows or sets their reference to null, following each
 * reference's Delete_Code. TableCacheRefresh_TableAdapter marks the configured tables stale in
 * DBCacheService after the owning entity finishes an update. AppControlorCloud sets up a
 * RecordSectionServer that limits the owner field to the current application ID plus open-mode
 * constants chosen by the control type.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Base;
using System.Data;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 检查是否被其它表使用
    /// </summary>
    public class BeforeDeleteCheck : BasePlugin_TableAdapter
    {
        public BeforeDeleteCheck(MDTableAdapter Owner) : base(Owner)
        {

        }

        protected override void Activate()
        {
            base.Activate();
            Owner.PreUpdating += new EventHandler<TableUpdateContext>(Owner_PreUpdating);  
            Owner.UpdatingRecord += new EventHandler<TableUpdateRecordContext>(Owner_UpdatingRecord);  
        }

        /// <summary>
        /// Runs once per save over the whole delta. Every blocking reference of every deleted row
        /// adds an error, so the user sees all of them at once.
        /// </summary>
        void Owner_PreUpdating(object? sender, TableUpdateContext e)
        {
            string msg = "";
            List<FieldRefItemDefine>? References = null;
            foreach (DataRow row in e.TableDelta.Rows)
            {
                // Only deleted rows are checked. Their values are read from the Original version,
                // because a deleted DataRow's current values cannot be read.
                if (row.RowState != DataRowState.Deleted) continue;
                // The reference list is loaded once and only when the delta contains a deleted
                // row.
                if (References == null) References = Owner.TDefine?.IDField.GetReferences();
                // An empty reference list ends the handler for all remaining rows, since no table
                // can block the delete.
                if (References?.Count == 0) return;

                object? value = row[Owner.TDefine?.IDField.Field_Name!, DataRowVersion.Original];
                foreach (FieldRefItemDefine define in References!)
                {
                    if (define.Delete_Code != FieldRefDelete_Code.RefuseDelete) continue;
                    //判断表格实际是否存在
                    string sql = $"if exists (select * from {define.Table.DBDefine?.RealDBName}.sys.Tables where name={{0}}) select 1 else select 0";
                    if (TConvert.ToInt(DBHelper.ExecuteScalar(Owner.Entity!.Connection!, sql, define.Table.SourceName)) != 1) continue;

                    sql = $"if exists (select * from {define.Table.OriginalTableName} where {define.Field_Name} = {{0}}) select 1 else select 0 ";
                    // The result is 1 when at least one row of the referencing table holds the
                    // deleted record's ID.
                    int n = TConvert.ToInt(DBHelper.ExecuteScalar(Owner.Entity!.Connection!, sql, value));
                    if (n == 1)
                    {
                        msg = $"记录{Owner.GetRowText(row)}已被表：{define.Table.Title}引用，不能删除";
                        e.Errors.Add(msg, ErrorLevel.Error);
                        // The loop continues after cancelling, so the remaining references and
                        // rows are still reported.
                        e.Cancel = true;
                    }
                }

            }
        }

        protected override void Deactivate()
        {
            base.Deactivate();
            Owner.PreUpdating -= new EventHandler<TableUpdateContext>(Owner_PreUpdating);
            Owner.UpdatingRecord -= new EventHandler<TableUpdateRecordContext>(Owner_UpdatingRecord);
        }

        /// <summary>
        /// Runs for each record as it is written. RefuseDelete references were already handled in
        /// PreUpdating, so here only AutoDelete and HandExecute change other tables.
        /// </summary>
        void Owner_UpdatingRecord(object? sender, TableUpdateRecordContext e)
        {
            if (e.Row!.RowState == DataRowState.Deleted)
            {
                // References are looked up again for every deleted record, not cached as in
                // PreUpdating.
                List<FieldRefItemDefine>? References = Owner.TDefine?.IDField.GetReferences();
                if (References!.Count == 0)
                {
                    return;
                }
                object? value = e.Row[Owner.TDefine?.IDField.Field_Name!, DataRowVersion.Original];
                foreach (FieldRefItemDefine define in References)
                {
                    switch (define.Delete_Code)
                    {
                        case FieldRefDelete_Code.RefuseDelete:  //如果被其他表引用，则拒绝删除
                            break;
                        case FieldRefDelete_Code.AutoDelete:    //如果出现被引用的情况，则同步删除其他表中的记录，该项可选
                            {
                                // Deletes every row of the referencing table whose reference field
                                // equals the deleted ID. The ID is passed as a parameter.
                                string sql = $"delete from {define.Table.OriginalTableName} where {define.Field_Name} = {{0}}";
                                // ExecuteScalar is only used to run the statement, and its
                                // converted result is discarded.
                                TConvert.ToInt(DBHelper.ExecuteScalar(Owner.Entity!.Connection!, sql, value));
                                break;
                            }
                        case FieldRefDelete_Code.HandExecute:   //将其他表中被引用的字段置空，该项可选
                            {
                                // Clears the reference field on the matching rows instead of
                                // deleting them, so those rows remain.
                                string sql = $"update a set {define.Field_Name} = null from {define.Table.OriginalTableName} a where {define.Field_Name} = {{0}}";
                                TConvert.ToInt(DBHelper.ExecuteScalar(Owner.Entity!.Connection!, sql, value));
                                break;
                            }
                        case FieldRefDelete_Code.None:   //不管其他表发生什么变动，确保当前表可以正常删除该项
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 数据更新后使相关表格的缓存失效
    /// </summary>
    public class TableCacheRefresh_TableAdapter : BasePlugin_TableAdapter
    {
        /// <summary>
        /// 受影响的实体
        /// </summary>
        private string[]? m_EntityNames;
        public string[]? EntityNames
        {
            set { m_EntityNames = value; }
            get { return m_EntityNames; }
        }

        /// <summary>
        /// 受影响的表格
        /// </summary>
        private string[]? m_TableNames;
        public string[]? TableNames
        {
            set { m_TableNames = value; }
            get { return m_TableNames; }
        }

        public TableCacheRefresh_TableAdapter(MDTableAdapter? table) : base(table)
        {

        }

        protected override void Activate()
        {
            base.Activate();
            Owner.Entity!.PostUpdated += new EventHandler<EntityUpdateContext>(Entity_Updated);

        }

        protected override void Deactivate()
        {
            Owner.Entity!.PostUpdated -= new EventHandler<EntityUpdateContext>(Entity_Updated);
            base.Deactivate();
        }

        /// <summary>
        /// Runs after every update of the owning entity, whichever tables changed. Only TableNames
        /// is passed to the cache, and a null or empty list does nothing.
        /// </summary>
        private void Entity_Updated(object? sender, EntityUpdateContext e)
        {
            if (m_TableNames == null || m_TableNames.Length == 0) return;
            DBCacheService.SetStale(m_TableNames);
        }
    }

    /// <summary>
    /// Creates a RecordSectionServer for the same field when activated, and disposes it when
    /// deactivated.
    /// </summary>
    public class AppControlorCloud : BasePlugin_FieldAdapter
    {
        RecordSectionServer? SectionControlor;

        /// <summary>
        /// The effective control type, worked out in Activate from ControlType.
        /// </summary>
        private AppControlorType _ControlType;

        private int m_ControlType;
        /// <summary>
        /// 行为
        /// </summary>
        public int ControlType
        {
            set { m_ControlType = value; }
            // Returns the stored value, which is 0 until it is set.
            get { return (int?)m_ControlType ?? 0; }

        }

        public AppControlorCloud(MDFieldAdapter owner) : base(owner)
        {
        }

        protected override void Activate()
        {
            base.Activate();
            _ControlType = (AppControlorType)ControlType;
            // GeneralControl is narrowed down: NoControl when the entity is not built from a
            // definition, SelectControl when the table is neither deletable nor updatable, and
            // EditControl otherwise.
            if (_ControlType == AppControlorType.GeneralControl)
            {
                if (!Owner.Table!.Entity!.Define!.IsFromDefine)
                    _ControlType = AppControlorType.NoControl;
                else
                    if (!Owner.Table.Define!.IsDeleteable && !Owner.Table!.Define!.IsUpdatable)
                    _ControlType = AppControlorType.SelectControl;
                else
                    _ControlType = AppControlorType.EditControl;
            }

            // With NoControl no section plugin is created, so fetches are not filtered.
            if (_ControlType == AppControlorType.NoControl) return;
            SectionControlor = new RecordSectionServer(Owner);
            ((BasePlugin<MDFieldAdapter>)SectionControlor).Owner = Owner;
            // The required column value is the current application ID, supplied through ValueExpr.
            SectionControlor.Value = new EventExpr<Object?, FieldDefine>(this.ValueExpr, "");
            // The open-mode constants become extra allowed values beside the application ID.
            // SelfControl adds none, which leaves a plain equality test. For example,
            // SelectControl gives column IN (App_ID, emEdit, emView, emSelect).
            switch (_ControlType)
            {
                case AppControlorType.SelfControl:
                    break;
                case AppControlorType.EditControl:
                    SectionControlor.ViewValues = new IExpr<Object?, FieldDefine>[1];
                    SectionControlor.ViewValues[0] = new ConstExpr<Object?, FieldDefine>((int)EntityOpenMode.emEdit);
                    break;
                case AppControlorType.SelectControl:
                    SectionControlor.ViewValues = new IExpr<Object?, FieldDefine>[3];
                    SectionControlor.ViewValues[0] = new ConstExpr<Object?, FieldDefine>((int)EntityOpenMode.emEdit);
                    SectionControlor.ViewValues[1] = new ConstExpr<Object?, FieldDefine>((int)EntityOpenMode.emView);
                    SectionControlor.ViewValues[2] = new ConstExpr<Object?, FieldDefine>((int)EntityOpenMode.emSelect);
                    break;
                case AppControlorType.UseControl:
                    // With AppConst.DesignOn set, emEditView is also allowed.
                    if (AppConst.DesignOn)
                    {
                        SectionControlor.ViewValues = new IExpr<Object?, FieldDefine>[3];
                        SectionControlor.ViewValues[0] = new ConstExpr<Object?, FieldDefine>((int)EntityOpenMode.emEdit);
                        SectionControlor.ViewValues[1] = new ConstExpr<Object?, FieldDefine>((int)EntityOpenMode.emSelect);
                        SectionControlor.ViewValues[2] = new ConstExpr<Object?, FieldDefine>((int)EntityOpenMode.emEditView);
                    }
                    else
                    {
                        SectionControlor.ViewValues = new IExpr<Object?, FieldDefine>[2];
                        SectionControlor.ViewValues[0] = new ConstExpr<Object?, FieldDefine>((int)EntityOpenMode.emEdit);
                        SectionControlor.ViewValues[1] = new ConstExpr<Object?, FieldDefine>((int)EntityOpenMode.emSelect);
                    }
                    break;
            }
            ((BasePlugin<MDFieldAdapter>)SectionControlor).Active = true;
        }

        protected override void Deactivate()
        {
            // SectionControlor is null when activation stopped at NoControl.
            if (SectionControlor != null)
                SectionControlor.Dispose();
            base.Deactivate();
        }

        private Object? ValueExpr(Object? sender, FieldDefine e)
        {
            // AppEnv.Current must be set whenever a filtered fetch runs, because it is read on
            // every fetch.
            return AppEnv.Current!.App_ID;
        }
    }
}
