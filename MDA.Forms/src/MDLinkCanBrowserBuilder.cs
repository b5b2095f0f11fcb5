/*
 * Builds an MDLinkEdit the same way as MDLinkBuilder, but drawn transparent with an ultra-flat
 * border and with IsShowBrowser set, so CanShowBrowser lets the link open a browser.
 */
using System;
using Welroren.MDA.Base;
using System.Drawing;

namespace Welroren.MDA.Forms
{
    public class MDLinkCanBrowserBuilder : BaseEditBuilder
    {
        #region 重载BaseEditBuilder接口的方法

        /// <summary>
        /// 生成编辑器
        /// </summary>
        /// <param name="editWrapper">编辑器可视对象</param>
        /// <returns></returns>
        public override object Build(IEditWrapper editWrapper)
        {
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;

            TBindSource bs = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);

            MDField field = bs.Table.Fields[editWrapper.Define.Field.Name];

            MDLinkEdit edit = new MDLinkEdit(editWrapper);

            edit.BackColor = Color.Transparent;
            edit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            // Without this flag MDBaseLinkEdit.CanShowBrowser returns false and clicks never reach
            // the browser.
            edit.IsShowBrowser = true;
            edit.DataBind.Entity = editWrapper.Owner.Entity;
            edit.DataBind.BindString = bs.Table.TableName.ToUpper() + "." + field.ColumnName.ToUpper();
            edit.Name = editWrapper.Define.Control_Name; ;
            edit.Text = field.Caption;
            // Read-only when either the field or its table definition is not updatable; MDLinkEdit
            // recomputes this rule, adding a current-row check, whenever its binding changes to a
            // field.
            edit.Properties.ReadOnly = (!field.Updatable || !field.Table.Define.IsUpdatable); //这里，由于显示浏览器导致只读，所以特意将栏位的的浏览器去掉

            // A parent editor wraps the link, and its wrapper is what the builder returns.
            if (editWrapper.ParentEdit != null)
            {
                object obj = editWrapper.ParentEdit.CreateEdit(edit);

                editWrapper.Wrapper = obj;
                editWrapper.EditItem = edit;

                return obj;
            }
            else
            {
                editWrapper.EditItem = edit;
                return edit;
            }
        }
        #endregion
    }
}
