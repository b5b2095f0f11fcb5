/*
 * Provides a shared field extender, created on first access through Current, that opens the form
 * referenced by a table definition. That form is filtered either by a prepared query or by a
 * single field value. The extender also keeps one quick-seek popup form. ShowQuickSeek positions
 * this popup under a control and shows it, and CloseQuickSeek hides or closes it. The
 * FQuickSeeking flag makes a close requested while the show is still running do nothing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using System.Collections;

namespace Welroren.MDA.Forms
{
    public class TFieldExtender : IFieldExtender
    {
        /// <summary>
        /// Backing field for Current, filled on its first read.
        /// </summary>
        private static TFieldExtender FCurrent;
        private Hashtable FRefList;
        private bool FQuickSeeking;
        private Form FQSeekForm;

        public static TFieldExtender Current
        {
            get
            {
                if (FCurrent == null)
                    FCurrent = new TFieldExtender();
                return FCurrent;
            }
        }
        public TFieldExtender()
        {
            FRefList = new Hashtable();
        }

        public bool Seek(object sender, MDField field, TBindSource source, DataRow row)
        {
            return false;
        }
        public bool QrySeek(object sender, MDField field, out object result) { result = null; return false; }

        #region "private Method"

        private void ShowQuickSeek(Form form, Control control)
        {
            if (!form.Visible)
            {
                // Set while the popup is positioned, shown and focused, so that a CloseQuickSeek
                // reached during these steps does nothing until the show finishes.
                FQuickSeeking = true;
                try
                {
                    TControl.MoveFormByControl(form, control);
                    form.Show(form.Parent);
                    // Focus goes back to the control, so typing continues there while the popup is
                    // visible.
                    control.Focus();
                }
                finally
                {
                    FQuickSeeking = false;
                }
            }
        }
        #endregion

        #region IMaxFieldExtender 成员

        #region QuickSeek
        public bool QuickSeek(Control control, MDField field, TBindSource source, DataRow row)
        {
            return false;
        }

        public void CloseQuickSeek()
        {
            if (!FQuickSeeking && FQSeekForm != null)
            {
                // While the popup itself is the active form it is only hidden and kept for reuse;
                // otherwise it is closed and the reference dropped, so a later show needs a new
                // form.
                if (Form.ActiveForm == FQSeekForm)
                    FQSeekForm.Hide();
                else
                {
                    FQSeekForm.Close();
                    FQSeekForm = null;
                }
            }
        }
        #endregion

        #region Relation
        public bool Relation(object sender, MDField field, DataRow row)
        {
            return false;
        }
        /// <summary>
        /// 找到表的参照关系，展现对应的表单
        /// </summary>
        /// <param name="tableDef">表定义</param>
        /// <param name="qry">查询定义</param>
        /// <returns></returns>
        public bool Relation(TableDefine tableDef,TWhereInfo qry)
        {
            if (tableDef != null)
            {
                FormDefine frmDef = tableDef.GetRefForm();
                if (frmDef == null)
                    return false;
                string currTable = null;
                // Looks for the entity table of the referenced form that matches tableDef. When
                // one is found, its table name becomes the query's default table; otherwise the
                // query is passed on unchanged.
                EntityTableDefine et = frmDef.Entity.GetSameTable(tableDef);
                if (et != null)
                    currTable = et.Table.Name;
                if (currTable != null)
                    qry.SetDftTable(currTable);
                FormService.Show(frmDef,qry);
                return true;
            }
            else
                return false;
        }
        public bool Relation(TableDefine tableDef, string fieldName,Object value)
        {
            FormDefine frmDef = tableDef.GetRefForm();

            if (frmDef == null)
                return false;
            string currTable = null;
            EntityTableDefine et = frmDef.Entity.GetSameTable(tableDef);
            if (et != null)
                currTable = et.ETable_Name;
            // An empty field name opens the form without a filter. A queriable table gets a where
            // clause with fieldName equal to value; any other table gets the single field value to
            // locate.
            if(string.IsNullOrEmpty(fieldName))
                FormService.Show(frmDef);
            else if (tableDef.IsQueriable)
            {
                TWhereInfo wi = new TWhereInfo(TWhereItemOperator.OR, currTable);
                wi.AddField(fieldName, TWhereOperator.EQ, value);
                FormService.Show(frmDef, wi, TFormStyle.Normal);
            }
            else
                FormService.Show(frmDef,new SingleFieldValue(currTable,fieldName,value), TFormStyle.Normal);
            // True whenever a referenced form exists, whichever of the three ways it was opened.
            return true;
        }
        #endregion
        #endregion
    }
}
