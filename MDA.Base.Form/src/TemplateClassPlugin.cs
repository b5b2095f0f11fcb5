/*
 * Plugin attached to a field that gives the field source-code multiline editing, along with the
 * two sibling fields of its table named by ClassDispFieldName and ClassFmtFieldName. Unless
 * ClassType is SqlExpression, it also makes those sibling fields updatable only through help. All
 * setup happens in Activate, which works from the owner field's table. Activate then
 * hooks the owner's Seeking event to one of two handlers chosen by ClassType. The StringTemplate
 * handler works out an entity ID from the row being sought or, failing that, from the parent
 * table's current row.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 字段类型转换ID、Name插件，按ClassType对应的类型去显示数据ID
    /// </summary>
    public class TemplateClassPlugin : BasePlugin_Field
    {
        public string ClassIDFieldName { get; set; }

        public string TempName { get; set; }

        public RegisterClassType ClassType { get; set; }

        public TDataType DataType { get; set; }

        /// <summary>
        /// Names of sibling fields in the owner's table that Activate looks up and
        /// reconfigures.
        /// </summary>
        public string ClassDispFieldName { get; set; }

        public string ClassFmtFieldName { get; set; }

        /// <summary>
        /// Sibling fields resolved by name in Activate; each is checked for null before it
        /// is changed.
        /// </summary>
        MDField dispField = null;
        MDField fmtField = null;

        MDTable table = null;

        public TemplateClassPlugin(MDField owner)
            : base(owner)
        {
        }

        protected override void Activate()
        {
            base.Activate();
            table = Owner.Table;

            dispField = table.Fields[ClassDispFieldName];
            // The display field gets source-code text in every case, but becomes help-only
            // updatable only when ClassType is not SqlExpression.
            if (dispField != null)
            {
                dispField.MultilineText = TMultilineCode.SourceCodeText;
                if (ClassType != RegisterClassType.SqlExpression)
                    dispField.OnlyHelpUpdatable = true;
            }

            fmtField = Owner.Table.Fields[ClassFmtFieldName];
            // The format field is configured only when it exists and ClassType is not
            // SqlExpression.
            if (fmtField != null && ClassType != RegisterClassType.SqlExpression)
            {
                fmtField.MultilineText = TMultilineCode.SourceCodeText;
                if (ClassType != RegisterClassType.SqlExpression)
                    fmtField.OnlyHelpUpdatable = true;
            }

            Owner.MultilineText = TMultilineCode.SourceCodeText;

            // StringTemplate gets the entity-aware handler; every other ClassType, SqlExpression
            // included, goes to SQLWhereExpr_Seeking.
            if (ClassType == RegisterClassType.StringTemplate)
                Owner.Seeking += StringTemplate_Seeking;
            else
                Owner.Seeking += SQLWhereExpr_Seeking;
        }

        protected override void Deactivate()
        {
            Owner.Seeking -= StringTemplate_Seeking;
            Owner.Seeking -= SQLWhereExpr_Seeking;
            base.Deactivate();
        }

        /// <summary>
        /// 字符串模板，时，帮助找到视图字段
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StringTemplate_Seeking(object sender, TFieldSeekArgs e)
        {
            // The entity ID comes from the row being sought when its table has an Entity_id
            // column, otherwise from the parent table's default source row; it stays 0 when
            // neither has that column.
            int entityID = 0;
            if (e.Row.Table.Columns.Contains("Entity_id"))
                entityID = TConvert.ToInt(e.Row["Entity_Id"]);
            else
            {
                if (table.Parent != null && table.Parent.Columns.Contains("Entity_id"))
                    entityID = TConvert.ToInt(table.Parent.DefaultSource.Row["Entity_Id"]);
            }
        }

        /// <summary>
        ///  sql表达式插件的 帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SQLWhereExpr_Seeking(object sender, TFieldSeekArgs e)
        {
        }
    }
}
