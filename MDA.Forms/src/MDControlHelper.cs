/*
 * Static helpers that open metadata designer forms for a given field, table, entity or form,
 * handle saving a field's default value, and apply a field's mask to a text mask box. The locate
 * helpers build a TWhereInfo filter on an ID, build the named form through FormService, open its
 * entity with that filter and show it. IsAllowDoLocate combines the debug mode with the public
 * static IsMDAAppRegisted flag, which any code can change for the whole process.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class MDControlHelper
    {
        /// <summary>
        /// 与MDARunnerView相关，标明是否可以打开测试窗体
        /// </summary>
        public static bool IsMDAAppRegisted = false;

        /// <summary>
        /// 跳转到框架设计中的对应表
        /// </summary>
        public static void DoLocateField(MDField aField)
        {
            // A null field returns at once, so nothing is opened.
            if (aField == null) return;
            TWhereInfo qry = new TWhereInfo();
            qry.AddSql(string.Format("<Table_ID> ={0} ", aField.TDefine.Table.ID));
            IBaseMDForm form = FormService.Build("mdTable.Edit");
            form.Entity.Open(qry);
            // Locating the field row waits for the Shown event so that it runs once the form is on
            // screen with its data open. If the form does not implement ILocate, it stays on its
            // first row.
            form.AsForm.Shown += delegate
            {
                if (form is ILocate)
                    (form as ILocate).Locate("Field", string.Format("Field_ID={0}", aField.TDefine.ID));
            };
            FormService.Show(form);
        }

        /// <summary>
        /// This and the two helpers after it show the form through form.ShowForm instead of
        /// FormService.Show.
        /// </summary>
        public static void DoLocateTable(int tableID)
        {
            TWhereInfo qry = new TWhereInfo();
            IBaseMDForm form;
            qry.AddField("table_ID", TWhereOperator.woEqual, tableID);
            form = FormService.Build("mdTable.Edit");
            form.Entity.Open(qry);
            form.ShowForm();
        }
        
        public static void DoLoacateEntity(int entityID)
        {
            TWhereInfo qry = new TWhereInfo();
            IBaseMDForm form;
            qry.AddField("Entity_ID", TWhereOperator.woEqual, entityID);
            form = FormService.Build("mdEntity.Edit");
            form.Entity.Open(qry);
            form.ShowForm();
        }

        public static void DoLocateForm(int formID)
        {
            TWhereInfo qry = new TWhereInfo();
            IBaseMDForm form;
            qry.AddField("Form_ID", TWhereOperator.woEqual, formID);
            form = FormService.Build("mdForm.Edit");
            form.Entity.Open(qry);
            form.ShowForm();

        }

        /// <summary>
        /// 根据是否有定义版，显示不同的窗口
        /// </summary>
        /// <param name="field"></param>
        public static void DoDefineEdit(MDField field)
        {
            MDTable table;
            table = (field != null) ? field.Table : null;
            // Both a null field and a field without a table end here without showing anything.
            if (table == null) return;
            TWhereInfo qry = new TWhereInfo();
            ComplexQryInfo fix = null;
            // Three cases: a define without a real define, with a TDefine present, opens
            // mdTable_Present filtered on the TDefine ID. Any other non-null Define opens an
            // ETable form filtered on the Define ID. A null Define shows nothing.
            if (table.Define != null && !table.Define.HasRealDefine && table.TDefine != null) //没有真实定义
            {
                qry.AddField("Table_id", TWhereOperator.woEqual, table.TDefine.ID);//显示合并窗口
                fix = new ComplexQryInfo(qry, null);//构造查询条件
                FormService.Show(FormDefine.GetByName("mdTable_Present"), fix);
            }
            else if (table.Define != null)
            {
                qry.AddField("ETable_id", TWhereOperator.woEqual, table.Define.ID);
                fix = new ComplexQryInfo(qry, null);
                // mdETable2_Present is chosen when the define has entity fields, and
                // mdETable1_Present otherwise.
                if (table.Define.HasEntityFields)
                    FormService.Show(FormDefine.GetByName("mdETable2_Present"), fix);
                else
                    FormService.Show(FormDefine.GetByName("mdETable1_Present"), fix);
            }
        }

        /// <summary>
        /// 判断默认值保存功能是否可用
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool CanSaveDefaultValue(MDField field)
        {
            if (field == null) return false;
            // Whether a default can be saved depends only on the field's TDefine being updatable.
            return field.TDefine.IsUpdatable;
        }

        /// <summary>
        /// 将row[field]的值保存到默认值表中
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        public static void DoSaveDefaultValue(DataRow row, MDField field)
        {
            MDField aField = field;
            if (aField == null)
                return;
            FieldValueSaveForm.SaveDefaultValue(row, aField);
        }

        /// <summary>
        /// 判断Field是否可以修改编辑器中的属性
        /// </summary>
        /// <param name="_FieldBind"></param>
        public static bool UpdateMaskBoxProperties(MDFieldBind _FieldBind, TextBoxMaskBox MaskBox)
        {
            bool opr = false;            
            if (_FieldBind != null && _FieldBind.Field != null)
            {
                // The mask starts from the editor's current EditMask, and the field may then
                // adjust it for the row it is currently bound to.
                Welroren.MDA.Base.LsMask masks = new Welroren.MDA.Base.LsMask(MaskBox.Mask.EditMask);
                _FieldBind.Field.GetMask(_FieldBind.BindSource.Row, masks);
                // Nothing changes and false is returned unless the field marks the mask as
                // applicable. A blank mask leaves the mask settings alone, but MaxLength is still
                // set.
                if (masks.IsApply)
                {
                    if (masks.Mask.Trim().Length > 0)
                    {
                        MaskBox.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Regular;
                        MaskBox.Mask.PlaceHolder = '_';
                        MaskBox.Mask.EditMask = masks.Mask;
                        // With SaveLiteral off, the mask's literal characters are left out of the
                        // edit value stored by the editor.
                        MaskBox.Mask.SaveLiteral = false;
                    }
                    MaskBox.MaxLength = masks.MaxLength;
                    opr = true;

                }
                
            }
            return opr;
        }

        /// <summary>
        /// 返回是否可以打开跳转功能
        /// </summary>
        /// <returns></returns>
        public static bool IsAllowDoLocate()
        {
            // Locating is allowed in debug mode, or once IsMDAAppRegisted has been set to true.
            return TUtility.DebugMode || IsMDAAppRegisted;
        }
    }
}
