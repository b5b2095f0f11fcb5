/*
 * Base checker that blocks editing, deleting or adding on a table while CheckExpr is true for the
 * affected row. Activation resolves the table and then hooks a handler for each operation named in
 * Options. Deactivation unhooks all three handlers. Each handler runs DoCheck and cancels the
 * event with its message when the check fails.
 */
using System;
using System.Data;

using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 数据编辑检查器：记录满足 CheckExpr 时不能修改、删除（或在其上添加），提示 Msg。
    /// Options 指定检查的操作（修改、删除、添加）；LimitFields、ExceptFields 的修改不检查，LimitTables 中的表不检查
    /// </summary>
    public abstract class DataEditCheckerBase : BasePlugin_Object
    {
        /// <summary>检查的条件，为真时不能编辑</summary>
        public IExpr<bool, IRecContext> CheckExpr { get; set; }

        /// <summary>提示信息</summary>
        public IExpr<string, IRecContext> Msg { get; set; }

        /// <summary>不需要检查的字段</summary>
        public string[] LimitFields { get; set; }

        /// <summary>不需要检查的表</summary>
        public string[] LimitTables { get; set; }

        /// <summary>不检查的字段</summary>
        public string[] ExceptFields { get; set; }

        /// <summary>
        /// Flags choosing which of LimitEdit, LimitDelete and LimitAdd are checked. They can be
        /// combined.
        /// </summary>
        public BeforeEditCheckerOption Options { get; set; }

        /// <summary>检查的实体</summary>
        protected MDEntityClient Entity { get; set; }

        /// <summary>检查的表名，为空时为实体的主表</summary>
        protected string CheckTableName { get; set; }

        /// <summary>检查的表</summary>
        protected MDTable Table { get; set; }

        protected DataEditCheckerBase(object owner)
            : base(owner)
        {
        }

        protected override void Activate()
        {
            base.Activate();
            // A subclass must set Table, or else Entity, before activation. With no CheckTableName
            // given, the entity's main table is used.
            if (Table == null)
                Table = string.IsNullOrEmpty(CheckTableName) ? Entity.MTable : Entity.GetTable(CheckTableName);
            Hook(true);
        }

        protected override void Deactivate()
        {
            Hook(false);
            base.Deactivate();
        }

        private bool IsChecked(BeforeEditCheckerOption option)
        {
            return (Options & option) == option;
        }

        private void Hook(bool active)
        {
            // A table listed in LimitTables is never hooked.
            if (Table == null || HasField(LimitTables, Table.TableName)) return;
            // All three handlers are removed first, so reactivation never subscribes twice and
            // deactivation clears them all.
            Table.BindEditing -= new EventHandler<TRowEditArgs>(Table_BindEditing);
            Table.BindDeleting -= new EventHandler<TRowEditArgs>(Table_BindDeleting);
            Table.BindAdding -= new EventHandler<TAddNewArgs>(Table_BindAdding);
            if (!active) return;
            if (IsChecked(BeforeEditCheckerOption.LimitEdit))
                Table.BindEditing += new EventHandler<TRowEditArgs>(Table_BindEditing);
            if (IsChecked(BeforeEditCheckerOption.LimitDelete))
                Table.BindDeleting += new EventHandler<TRowEditArgs>(Table_BindDeleting);
            if (IsChecked(BeforeEditCheckerOption.LimitAdd))
                Table.BindAdding += new EventHandler<TAddNewArgs>(Table_BindAdding);
        }

        private static bool HasField(string[] names, string name)
        {
            if (names == null) return false;
            foreach (string s in names)
                if (TStringHelper.Equal(s, name)) return true;
            return false;
        }

        /// <summary>检查不通过时返回提示</summary>
        private string DoCheck(object sender, DataRow row)
        {
            // A missing row or condition counts as a pass.
            if (row == null || CheckExpr == null)
                return null;
            IRecContext rec = new RecEventContext(row);
            if (!CheckExpr.GetValue(sender, rec))
                return null;
            string msg = Msg == null ? null : Msg.GetValue(sender, rec);
            // Without a message, the default is the row title followed by "不能修改".
            return string.IsNullOrEmpty(msg) ? string.Format("{0}不能修改", Table.GetRowTitle(row)) : msg;
        }

        private void Table_BindEditing(object sender, TRowEditArgs e)
        {
            if (e.Cancel) return;
            TFieldEditArgs fe = e as TFieldEditArgs;
            if (fe != null)
            {
                string name = fe.Field.ColumnName;
                // Field-level edits of fields in LimitFields or ExceptFields pass unchecked.
                // Row-level edits are always checked.
                if (HasField(LimitFields, name) || HasField(ExceptFields, name)) return;
            }
            string error = DoCheck(sender, e.Row);
            if (error != null)
            {
                e.Error = error;
                e.Cancel = true;
            }
        }

        private void Table_BindDeleting(object sender, TRowEditArgs e)
        {
            if (e.Cancel) return;
            string error = DoCheck(sender, e.Row);
            if (error != null)
            {
                e.Error = error;
                e.Cancel = true;
            }
        }

        private void Table_BindAdding(object sender, TAddNewArgs e)
        {
            // Adding is judged by the current row of the table's default source. When there is no
            // source, adding is allowed.
            if (e.Cancel || Table.DefaultSource == null) return;
            string error = DoCheck(sender, Table.DefaultSource.Row);
            if (error != null)
            {
                e.Error = error;
                e.Cancel = true;
            }
        }
    }
}
