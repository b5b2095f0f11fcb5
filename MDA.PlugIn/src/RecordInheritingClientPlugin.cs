/*
 * Guards rows that inherit from another row of the same table, and offers a drill-down to related
 * rows. On activation it attaches an edit checker to the owner table and hooks the Relationing
 * event of the inherit-count field. The checker uses a fixed message and lists KeepProperties as
 * its limit names. Relationing opens a form filtered to the ancestor and to rows linked to the
 * ancestor or to the current row. Deactivation unhooks the event and disposes the checker, in that
 * order.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using System.Data;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 自续关系编辑中客户端
    /// </summary>
    [Obsolete("Delete it,jdoe")]
    public class RecordInheritingClientPlugin : BasePlugin_Field
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="KeepProperties"></param>
        /// <param name="FormName"></param>
        [Obsolete]
        public RecordInheritingClientPlugin(MDField owner, string[] KeepProperties, string FormName)
            : base(owner)
        {
            // These can also be set through the properties; either way they must be in place
            // before Activate reads them.
            this.KeepProperties = KeepProperties;
            this.FormName = FormName;
        }
        /// <summary>
        /// 实现基类的构造方法
        /// </summary>
        /// <param name="owner"></param>
        public RecordInheritingClientPlugin(MDField owner)
            : base(owner)
        {
        }

        private string[] fq;
        /// <summary>
        /// 需要保留客户端填写的属性，如：客户经理
        /// </summary>
        public string[] KeepProperties
        {
            get { return fq; }
            set { fq = value; }
        }
        private string fr;
        /// <summary>
        /// 继承次数字段名称
        /// </summary>
        public string InheritCountFieldName
        {
            get { return fr; }
            set { fr = value; }
        }
        private string fs;
        /// <summary>
        /// 继承来源的中的字段
        /// </summary>
        public string AncestorFieldName
        {
            get { return fs; }
            set { fs = value; }
        }

        private string ft;
        /// <summary>
        /// 允许添加形态的表单名
        /// </summary>
        public string FormName
        {
            get { return ft; }
            set { ft = value; }
        }


        /// <summary>
        /// 所属表
        /// </summary>
        public MDTable OwnerTable
        {
            get 
            {
                return this.Owner.Table;
            }
        }
        /// <summary>
        /// 继承来源的中的字段
        /// </summary>
        public MDField AncestorField
        {
            // Looked up by name on every access, so AncestorFieldName must name a column of the
            // owner table; the same holds for InheritCountField below.
            get { return OwnerTable.Fields[this.AncestorFieldName]; }
        }
        /// <summary>
        /// 继承次数字段
        /// </summary>
        public MDField InheritCountField
        {
            get { return OwnerTable.Fields[this.InheritCountFieldName]; }
        }

        DataEditChecker_ForTable EditChecker;

        protected override void Activate()
        {
            base.Activate();
            //构造修改检查器
            EditChecker = new DataEditChecker_ForTable(OwnerTable);
            // The check delegates to ValidatorApplicationUpdateable, with AncestorFieldName given
            // as the expression's second argument.
            EditChecker.CheckExpr = new EventExpr<bool,IRecContext>(ValidatorApplicationUpdateable,AncestorFieldName);
            EditChecker.Msg = new ConstExpr<string,IRecContext>("不能修改继承对象的属性");
            //设置 “不需要”验证的“名称”
            EditChecker.LimitFields = KeepProperties;
            // The same KeepProperties array serves as both the field list and the table list of
            // the checker.
            EditChecker.LimitTables = KeepProperties;
            EditChecker.Options = BeforeEditCheckerOption.LimitEdit;
            //重定向关系
            this.InheritCountField.Relationing += new EventHandler<TFieldRelationArgs>(Owner_Relationing);
            EditChecker.Active = true;
        }

        protected override void Deactivate()
        {
            // EditChecker doubles as the activated flag: without a prior Activate nothing is
            // unhooked or disposed.
            if (EditChecker != null)
            {
                //释放
                this.InheritCountField.Relationing -= new EventHandler<TFieldRelationArgs>(Owner_Relationing);
                EditChecker.Dispose();
                EditChecker = null;
            }
            base.Deactivate();
        }
        /// <summary>
        /// 重定向实现
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Owner_Relationing(object sender, TFieldRelationArgs e)
        {
            object ancestorId = e.Row[AncestorField];
            // An explicit FormName wins; otherwise the form of the table referenced by the
            // ancestor field is used; with neither, no form opens.
            string FormName = null;
            if (!string.IsNullOrEmpty(this.FormName))
                FormName = this.FormName;
            else if (AncestorField.TDefine.RefTable != null && AncestorField.TDefine.RefTable.RefForm != null)
                FormName = AncestorField.TDefine.RefTable.RefForm.Form_Name;
            if (FormName == null)
                return;

            // Example: a row with ID 7 whose ancestor column holds 3 matches ID = 3 OR owner
            // column = 3 OR owner column = 7.
            TWhereInfo where = new TWhereInfo();
            string item = OwnerTable.TDefine.IDField.Field_Name;
            where.AddField(item, TWhereOperator.Equal, ancestorId);
            where.AddField(TWhereItemOperator.OR, ((DataColumn)Owner).ColumnName, TWhereOperator.Equal, ancestorId);
            where.AddField(TWhereItemOperator.OR, ((DataColumn)Owner).ColumnName, TWhereOperator.Equal, e.Row[item]);

            //构造查询
            IBaseMDForm frm = FormService.Build(FormName, true, null);
            // The entity is opened with the filter before the form is shown, so the form appears
            // already loaded.
            frm.Entity.Open(where);
            frm.ShowForm();
        }

        private void Table_Deleting(object sender, TDataRowChangeArgs e)
        {
        }

        /// <summary>
        /// 检测父客户是否有 “可继承”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ValidatorApplicationUpdateable(object sender, IRecContext e)
        {
            // Returns true only when the ancestor column has a value; an empty ancestor yields
            // false whatever the inherit count, since both remaining branches return false.
            if (!e[AncestorFieldName].IsNull)//存在继承来源
                return true;
            if (e[InheritCountFieldName].AsInt > 0)//继承次数大于 0次
                return false;
            return false;
        }
    }
}
