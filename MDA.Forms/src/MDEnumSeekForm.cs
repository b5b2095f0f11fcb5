/*
 * Enum-item lookup form built by FormService under one form key and returned already filtered to a
 * single enum definition. GetEnumSeekForm requeries only when the definition changes, then sets
 * single or multiple selection. Selected rows are read back in three ways: as the sum of their
 * EnumItem_Code values (text or number), as an array of titles, or as one comma-joined title.
 * SetSelect goes the other way, picking rows whose codes share bits with a given value, which
 * assumes each code is a distinct bit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Events;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms {
    /// <summary>
    /// 枚举选择框。
    /// </summary>
    public class MDEnumSeekForm : MDGridSeekForm {
        /// <summary>
        /// The definition whose items are loaded; GetEnumSeekForm compares against it to skip
        /// requerying.
        /// </summary>
        private EnumDefine EnumDefine;

        public static MDEnumSeekForm GetForm() {
            // The result is null if FormService builds something other than an MDEnumSeekForm.
            object o = FormService.Build("mdEnumItem.Help", false, true);
            return o as MDEnumSeekForm;
        }

        /// <summary>
        /// 获取枚举选择帮助
        /// </summary>
        /// <param name="define"></param>
        /// <param name="qry">查询条件。</param>
        /// <param name="multiSelect">是否多选。</param>
        /// <returns>返回帮助框。</returns>
        public static MDEnumSeekForm GetEnumSeekForm(EnumDefine define, TWhereInfo qry, bool multiSelect) {
            MDEnumSeekForm result = GetForm();
            // Passing the same definition as last time keeps the loaded rows. A new definition
            // sets a fixed Enum_ID filter on the main table, requeries, and retitles the form.
            if (result.EnumDefine != define) {
                TWhereInfo info = new TWhereInfo();
                info.AddField("Enum_ID", TWhereOperator.Equal, define.ID);
                result.Entity.MTable.FixQryInfo = info;
                result.Entity.MTable.ReQuery();
                result.EnumDefine = define;
                result.Text = define.Title + "--帮助";
            }
            // Selection mode and seek text are reset on every call, even when the rows are reused.
            result.MultiSelect = multiSelect;
            result.SetSeekText("", "");
            return result;
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        /// <summary>
        /// 获取当前选择的多个值的和。
        /// </summary>
        /// <returns></returns>
        public String GetEnumCodeString() {
            // Example: selected codes 1 and 4 give "5". An empty but non-null selection gives "0";
            // a null selection gives null.
            int result = 0;
            DataRow[] ds = this.SelectedRows;
            if (ds != null) {
                foreach (DataRow d in ds)
                    result += TConvert.ToInt(d["EnumItem_Code"]);

                return result.ToString();
            }

            return null;
        }

        /// <summary>
        /// 设置选择的数据值
        /// </summary>
        /// <param name="Value">枚举值</param>
        public void SetSelect(int Value) {
            this.DefaultBindSource.Table.NotifyChanged();
            if (!this.MultiSelect) {
                // Single select positions on the row with this Enum_ID and exactly this code.
                this.DefaultBindSource.Position = this.DefaultBindSource.Locate("Enum_ID,EnumItem_Code", this.EnumDefine.ID, Value);
            } else {
                List<DataRow> rows = new List<DataRow>();
                foreach (DataRow row in this.Entity.MTable.Rows) {
                    // Multi-select picks every row whose code shares a bit with Value: Value 5
                    // selects codes 1 and 4 but not 2.
                    if ((TConvert.ToInt(row["EnumItem_Code"]) & Value) != 0)
                        rows.Add(row);
                }
                this.MainGrid.SelectRows(rows.ToArray());
            }
        }

        /// <summary>
        /// 获取选择的枚举
        /// </summary>
        /// <returns></returns>
        public Object GetEnumCode() {
            // Same sum as GetEnumCodeString, returned as a boxed int; unlike GetEnumValues, an
            // empty selection gives 0, not null.
            int result = 0;
            DataRow[] ds = SelectedRows;
            if (ds != null) {
                foreach (DataRow d in ds)
                    result += TConvert.ToInt(d["EnumItem_Code"]);
                return result;
            }
            return null;
        }

        /// <summary>
        /// 获取选择的枚举名称
        /// </summary>
        /// <returns></returns>
        public Object GetEnumValues() {
            DataRow[] ds = SelectedRows;
            if (ds != null && ds.Length > 0) {
                object[] objs = new object[ds.Length];
                int index = 0;
                foreach (DataRow d in ds)
                    objs[index++] = d["EnumItem_Title"];
                return objs;
            }
            return null;
        }

        public string GetEnumTitle() {
            DataRow[] ds = SelectedRows;
            if (ds != null && ds.Length > 0) {
                if (ds.Length == 1)
                    return TConvert.ToString(ds[0]["EnumItem_Title"]);
                else {
                    StringBuilder result = new StringBuilder();
                    foreach (DataRow d in ds)
                        result.Append(TConvert.ToString(d["EnumItem_Title"] + ","));

                    result.Remove(result.Length - 1, 1);
                    return result.ToString();
                }
            }
            return null;
        }
    }
}
