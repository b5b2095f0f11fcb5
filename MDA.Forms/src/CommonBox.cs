/*
 * Static helpers that show modal dialogs to collect a date, an integer, a short string, multi-line
 * text or a record choice from a table, and hand the result back to the caller. Each input helper
 * creates its dialog, seeds it with the caller's value and shows it modally. It reads the value
 * back only on DialogResult.OK, and closes and disposes the form in finally, so the form is
 * released on OK, on cancel and on an exception. Selection helpers look up a TableDefine by name,
 * build a seek form through FormService, apply the query, and read IDs or rows from SelectedRows.
 * Edit-dialog helpers make sure the form's table has a current row before showing it.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// MDA 常用Form
    /// </summary>
    public static class CommonBox
    {
        /// <summary>
        /// 通过指定标题获取日期.
        /// </summary>
        /// <param name="title">窗体标题.</param>
        /// <returns>用户是否确认</returns>
        public static bool GetDate(string title, ref DateTime date)
        {
            // The form is built outside the try block, so finally only runs once construction has
            // succeeded and there is a form to close.
            InputDateForm dateForm = new InputDateForm(title);
            try
            {
                // The dialog starts from the caller's date, and the ref argument is only
                // overwritten on OK, so after a cancel the caller still holds the value it passed
                // in.
                dateForm.SelectedDate = date;
                if (dateForm.ShowDialog() == DialogResult.OK)
                {
                    date = dateForm.SelectedDate;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                // Close followed by Dispose runs on every path out of the try, including the early
                // returns and any exception thrown by ShowDialog.
                dateForm.Close();
                dateForm.Dispose();
            }
        }
        /// <summary>
        /// 打开编辑对话框,打开后如果用户点击了OK则保存数据
        /// </summary>
        /// <param name="form">需要编辑的Form</param>
        /// <returns>编辑后的MDtable</returns>
        public static MDTable GetDataTable(IBaseMDForm form)
        {
            MDTable aMTable = form.Entity.MTable;
            // A negative position means the binding source has no current row, for example when it
            // is empty. AddNew gives the form a row to edit, so the dialog never opens with
            // nothing bound.
            if (aMTable.DefaultSource.Position < 0)
                aMTable.DefaultSource.AddNew();
            if (form.ShowModal())
            {
                // Changes are persisted only after OK; on cancel nothing is saved and null is
                // returned, so callers must treat null as no change.
                form.Entity.SaveUpdates();
                return aMTable;
            }
            return null;

        }
        /// <summary>
        /// 通过指定标题和默认值返回整数输入框.
        /// </summary>
        /// <param name="title">对话框标题.</param>
        /// <param name="InitValue">默认值.</param>
        public static object GetInt(string title, int InitValue)
        {
            MDShortStringFormDesign dateForm = new MDShortStringFormDesign();
            try
            {
                dateForm.LabelTitle = title;
                dateForm.StrValue = InitValue.ToString();
                // The pattern handed to the dialog accepts one or more decimal digits and nothing
                // else. "42" matches, while "-5", "4.2" and an empty string do not.
                dateForm.RegexStr = "^\\d+$";
                if (dateForm.ShowDialog() == DialogResult.OK)
                {
                    // The return type is object: a boxed int on OK and null on cancel, so callers
                    // must check for null before unboxing.
                    return TConvert.ToInt(dateForm.StrValue);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                dateForm.Close();
                dateForm.Dispose();
            }
        }

        /// <summary>
        /// 通过指定标题和默认值显示一个输入框
        /// </summary>
        /// <param name="title">对话框标题</param>
        /// <param name="InitValue">默认值</param>
        /// <returns></returns>
        public static string GetString(string title, string InitValue)
        {
            MDShortStringFormDesign dateForm = new MDShortStringFormDesign();
            try
            {
                dateForm.LabelTitle = title;
                dateForm.StrValue = InitValue;
                if (dateForm.ShowDialog() == DialogResult.OK)
                {
                    // Returning null on cancel keeps a cancelled dialog distinct from a confirmed
                    // empty string.
                    return dateForm.StrValue;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                dateForm.Close();
                dateForm.Dispose();
            }
        }

        /// <summary>
        /// This overload reports confirmation through the bool and overwrites Value only when the
        /// user pressed OK.
        /// </summary>
        public static bool GetString(string title, ref string Value)
        {
            MDShortStringFormDesign dateForm = new MDShortStringFormDesign();
            try
            {
                dateForm.LabelTitle = title;
                dateForm.StrValue = Value;
                if (dateForm.ShowDialog() == DialogResult.OK)
                {
                    Value = dateForm.StrValue;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                dateForm.Close();
                dateForm.Dispose();
            }
        }


        /// <summary>
        /// 通过指定标题和默认值显示一个多行输入框
        /// </summary>
        /// <param name="title">对话框标题</param>
        /// <param name="InitValue">默认值</param>
        /// <returns></returns>
        public static string GetText(string title, string InitValue)
        {
            MDStringFormDesign dateForm = new MDStringFormDesign();
            try
            {
                // The multi-line dialog takes its title through the window's Text caption, while
                // the short-string dialog above uses LabelTitle.
                dateForm.Text = title;
                dateForm.StrValue = InitValue;
                if (dateForm.ShowDialog() == DialogResult.OK)
                {
                    return dateForm.StrValue;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                dateForm.Close();
                dateForm.Dispose();
            }
        }

        public static bool GetText(string title, ref string Text)
        {
            MDStringFormDesign dateForm = new MDStringFormDesign();
            try
            {
                dateForm.Text = title;
                dateForm.StrValue = Text;
                if (dateForm.ShowDialog() == DialogResult.OK)
                {
                    // As in the other ref overloads, the caller's text is replaced only on OK and
                    // kept as passed in on cancel.
                    Text = dateForm.StrValue;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                dateForm.Close();
                dateForm.Dispose();
            }
        }

        /// <summary>
        /// 弹出一个列表窗口,用户选择一条记录后返回相应的ID
        /// </summary>
        /// <param name="tableName">数据表名</param>
        /// <param name="qry">附加条件</param>
        /// <param name="IDFieldName">ID字段名</param>
        /// <returns>选定记录的ID</returns>
        public static int SelectID(string tableName, TWhereInfo qry, string IDFieldName)
        {
            TableDefine tableDefine = TableDefine.GetByName(tableName, true);
            ISeekForm aForm = FormService.BuildSeekForm(tableDefine);
            // The entity is opened with qry before the form is shown, so the list only offers
            // records that meet the extra condition.
            aForm.Entity.Open(qry);
            // Only the first selected row is read. Cancelling or confirming with no selection both
            // return 0, so 0 means no choice and cannot be told apart from a record whose ID is 0.
            if (aForm.ShowForm() && aForm.SelectedRows.Length > 0)
                return TConvert.ToInt(aForm.SelectedRows[0][IDFieldName]);
            return 0;
        }

        /// <summary>
        /// 弹出一个列表窗口,用户选择多条记录后返回相应的ID列表
        /// </summary>
        /// <param name="tableName">数据表名</param>
        /// <param name="qry">附加条件</param>
        /// <param name="IDFieldName">ID字段名</param>
        /// <returns>选定记录的ID列表</returns>
        public static int[] SelectIDs(string tableName, TWhereInfo qry, string IDFieldName)
        {
            TableDefine tableDefine = TableDefine.GetByName(tableName, true);
            ISeekForm aForm = FormService.BuildSeekForm(tableDefine);
            // Unlike SelectID, the query is stored as the table's FixQryInfo instead of being
            // passed to Entity.Open, and multi-selection is switched on before the form is shown.
            aForm.Entity.MTable.FixQryInfo = qry;
            aForm.MultiSelect = true;
            if (aForm.ShowForm())
            {
                // A confirmed empty selection returns null, the same as a cancel, so callers never
                // receive an empty array.
                if (aForm.SelectedRows.Length == 0) return null;
                int[] IDs = new int[aForm.SelectedRows.Length];
                int i = 0;
                foreach (DataRow row in aForm.SelectedRows)
                {
                    // IDs keep the order of SelectedRows; for example, selected rows with IDs 7
                    // and 12 yield [7, 12].
                    IDs[i] = TConvert.ToInt(row[IDFieldName]);
                    i++;
                }
                return IDs;
            }
            return null;
        }

        /// <summary>
        /// 弹出一个列表窗口,用户选择一条记录后返回当前记录
        /// </summary>
        /// <param name="tableName">数据表名</param>
        /// <param name="qry">附加条件</param>
        /// <returns>选定的记录</returns>
        public static IRecContext SelectRecord(string tableName, TWhereInfo qry)
        {
            TableDefine tableDefine = TableDefine.GetByName(tableName, true);
            ISeekForm aForm = FormService.BuildSeekForm(tableDefine);
            aForm.Entity.Open(qry);
            if (aForm.ShowForm() && aForm.SelectedRows.Length > 0)
                return new RecEventContext(aForm.SelectedRows[0]);
            return null;
        }

        /// <summary>
        /// 打开编辑对话框(非独立测试)
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static IRecContext OpenDialog(IBaseMDForm form)
        {
            MDTable aMTable = form.Entity.MTable;
            // This is the same row setup as GetDataTable, but on OK the current record is returned
            // without calling SaveUpdates.
            if (aMTable.DefaultSource.Position < 0)
                aMTable.DefaultSource.AddNew();
            if (form.ShowModal())
            {
                return aMTable.CurrentRecord(false);
            }
            return null;
        }

        /// <summary>
        /// 显示文本和复选框选择界面
        /// </summary>
        /// <param name="title"></param>
        /// <param name="checkTitle"></param>
        /// <param name="IsChecked"></param>
        /// <returns></returns>
        public static bool GetCheckBox(string title, string checkTitle, ref bool IsChecked)
        {
            return false;
        }

    }
}
