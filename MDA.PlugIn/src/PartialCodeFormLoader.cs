/*
 * Opens a partial-code form for the current record when the owner field raises Relationing.
 * Activate picks the key field, falling back to the table's ID field when none is set, and then
 * subscribes. The handler reads the key value from the row and requires the owner entity's pending
 * updates to apply. It then builds the form, filters and seeds it with that value as Owner_ID
 * along with ClassCode, and shows it modally. Afterwards it refreshes the owner entity so rows
 * edited in the form appear.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 部分类代码窗体加载插件（字段级）
    /// </summary>
    public class PartialCodeFormLoader : BasePlugin_Field
    {
        /// <summary>
        /// 主表的关键字段
        /// </summary>
        private string _KeyFieldName;
        /// <summary>
        /// 主表的关键字段（默认为本表的主键－ID）
        /// </summary>
        public string KeyFieldName
        {
            get { return _KeyFieldName; }
            set { _KeyFieldName = value; }
        }

        /// <summary>
        /// 插件调用方ClassCode
        /// </summary>
        MDClassCode _ClassCode;
        /// <summary>
        /// 插件调用方ClassCode
        /// </summary>
        public MDClassCode ClassCode
        {
            get { return _ClassCode; }
            set { _ClassCode = value; }
        }

        public PartialCodeFormLoader(MDField owner) : base (owner){}

        /// <summary>
        /// 打开的窗体
        /// </summary>
        protected virtual string FormName
        {
            // Subclasses can override this to open another form; the base class opens
            // mdPartialCode.Box.
            get { return "mdPartialCode.Box"; }
        }

        protected override void Activate()
        {
            base.Activate();

            if (string.IsNullOrEmpty(KeyFieldName))
                KeyFieldName = Owner.TDefine.Table.IDField.Field_Name;
            else
                KeyFieldName = KeyFieldName;
            Owner.Relationing += new EventHandler<TFieldRelationArgs>(Owner_Relationing);
        }

        protected override void Deactivate()
        {
            Owner.Relationing -= new EventHandler<TFieldRelationArgs>(Owner_Relationing);
            base.Deactivate();
        }


        private void Owner_Relationing(object sender, TFieldRelationArgs e)
        {
            if (e.IsDone) return;
            if (e.IsDone) return;
            // Marking the event done makes any handler that checks IsDone, as this one does above,
            // skip an event already handled here.
            e.IsDone = true;

            Object keyValue = e.Row[KeyFieldName];
            // When CheckApplyUpdate returns false the handler stops here, so no form is built,
            // shown or followed by a refresh.
            if (!Owner.Table.Entity.CheckApplyUpdate())
                return;
            //查询已存在的数据
            IBaseMDForm form = FormService.Build(FormName);
            TWhereInfo where = new TWhereInfo();
            where.AddField("Owner_ID", TWhereOperator.Equal, keyValue);
            form.Entity.Props.SetValue("Owner_ID", keyValue);
            form.Entity.Props.SetValue("MDClass_Code", ClassCode);
            form.Entity.Open(where);
            form.ShowModal();

            Owner.Table.Entity.Refresh();
        }
    }
}
