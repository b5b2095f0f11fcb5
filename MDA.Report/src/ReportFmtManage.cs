/*
 * Reads and writes report formats stored as rows of the mdReportFmt table, plus each user's
 * preferred format per form in the mymda_ReportFmtPrefer table. Every query builds a TWhereInfo
 * filter and passes it to the private Load, which turns the fetched table into ReportFmtItem
 * objects. Add and Update write through an MDEntityClient and then call SetPrefer, so a saved
 * format becomes the current user's preference for its form. GetPrefer looks up the preferred
 * ReportFmt_ID first and then loads that format with a second query.
 */
using System.Collections.Generic;
using FastReport;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using FastReport.Data;

namespace Welroren.MDA.Report
{
    public class ReportFmtManage
    {
        private const string FormatEntityName = "mymda_ReportFmtPrefer_Edit";

        public ReportFmtManage()
        {
        }

        /// <summary>
        /// 获取某个连接或者窗体ID对应的报表格式
        /// </summary>
        /// <param name="FormID"></param>
        /// <param name="RoleIDs"></param>
        /// <returns></returns>
        public List<ReportFmtItem> GetReportFmts(int FormID, int[] RoleIDs)
        {
            List<ReportFmtItem> items = new List<ReportFmtItem>();
            TWhereInfo info = new TWhereInfo();
            info.AddField("Form_ID", TWhereOperator.Eq, FormID);
            return (Load(info));
        }

        /// <summary>
        /// 获取某个连接或者窗体ID对应的报表格式
        /// </summary>
        /// <param name="FormID"></param>
        /// <returns></returns>
        public List<ReportFmtItem> GetReportFmts(int FormID)
        {
            TWhereInfo info = new TWhereInfo();
            info.AddField("Form_ID", TWhereOperator.Eq, FormID);

            return Load(info);
        }

        /// <summary>
        /// 在where条件下加载报表格式列表
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        private static List<ReportFmtItem> Load(TWhereInfo where)
        {
            // Fetches every column ("*") of the matching mdReportFmt rows. ReportFmtItem.Load
            // converts the table into the list.
            return ReportFmtItem.Load(DataService.GetTable("mdReportFmt", "*", where));
        }

        /// <summary>
        /// 获取某个报表格式ID对应的报表格式
        /// </summary>
        /// <param name="ReportFmtID"></param>
        /// <returns></returns>
        public ReportFmtItem GetReportFmt(int ReportFmtID)
        {
            TWhereInfo info = new TWhereInfo();
            info.AddField("ReportFmt_ID", TWhereOperator.Eq, ReportFmtID);
            List<ReportFmtItem> list = Load(info);

            // An unknown ID gives null. If several rows match, only the first one is returned.
            if (list.Count == 0)
                return null;
            else
                return list[0];
        }

        public byte[] GetReportFmtValue(int ReportFmtID)
        {
            ReportFmtItem item = GetReportFmt(ReportFmtID);
            // Null is returned only when no format row has this ID. Otherwise the item's ReportFmt
            // bytes are returned as they are.
            if (item == null)
                return null;
            return item.ReportFmt;
        }

        /// <summary>
        /// 增加某个报表格式项目
        /// </summary>
        /// <param name="item"></param>
        public int Add(ReportFmtItem item)
        {
            MDEntityClient entity = MDEntityClient.BuildByTable("mdReportFmt",true);
            DataRow row = entity.MTable.NewRow(true);
            // ReportFmt_ID is not copied from the item here.
            row["Form_ID"] = item.FormID;
            row["ReportFmt_Title"] = item.ReportFmtTitle;
            row["ReportFmt"] = item.ReportFmt;
            row["ReportKind_Code"] = item.ReportKindCode;
            row["RowPerPage"] = item.RowPerPage;
            row["PrintCurrentRow"] = item.PrintCurrentRow;
            entity.MTable.Rows.Add(row);
            entity.ApplyUpdate(false, true);
            // The ID is read back from the row only after ApplyUpdate has saved it. Both the
            // returned value and the preference therefore use the ID the row holds after the save.
            int reportFmtID = TConvert.ToInt(row["ReportFmt_ID"]);
            // The new format becomes the current user's preferred format for item.FormID.
            SetPrefer(item.FormID, reportFmtID);
            return reportFmtID;
        }

        /// <summary>
        /// 更新报表格式
        /// </summary>
        /// <param name="item"></param>
        public void Update(ReportFmtItem item)
        {
            MDEntityClient entity = MDEntityClient.BuildByTable("mdReportFmt", true);
            TWhereInfo info = new TWhereInfo();
            info.AddField("ReportFmt_ID", TWhereOperator.Eq, item.ReportFmtID);
            entity.MTable.Open(info);
            // If no row has this ID, nothing is written and no preference is set. The caller gets
            // no signal that this happened.
            if (entity.MTable.Rows.Count > 0)
            {
                DataRow row = entity.MTable.Rows[0];
                row["ReportFmt_ID"] = item.ReportFmtID;
                row["ReportFmt_Title"] = item.ReportFmtTitle;
                row["Form_ID"] = item.FormID;
                row["ReportFmt"] = item.ReportFmt;
                row["ReportKind_Code"] = item.ReportKindCode;
                row["RowPerPage"] = item.RowPerPage;
                row["PrintCurrentRow"] = item.PrintCurrentRow;
                entity.ApplyUpdate();
                // As in Add, saving a format also makes it the current user's preference for its
                // form.
                SetPrefer(item.FormID, item.ReportFmtID);
            }
        }

        /// <summary>
        /// 更新报表格式
        /// </summary>
        /// <param name="ReportFmtID"></param>
        /// <param name="value"></param>
        public void Update(int ReportFmtID, byte[] value)
        {
            // Loads the full item, replaces only its format bytes, and writes every column back
            // through Update(item). That call also resets the preference. An unknown ID does
            // nothing.
            ReportFmtItem item = GetReportFmt(ReportFmtID);
            if (item == null)
                return;
            item.ReportFmt = value;
            Update(item);
        }

        /// <summary>
        /// 获取某个功能的报表格式偏好
        /// </summary>
        /// <param name="FormID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public ReportFmtItem GetPrefer(int FormID,int UserID)
        {
            ReportFmtItem item = new ReportFmtItem();
            TWhereInfo where = new TWhereInfo();
            where.AddField("Form_ID",TWhereOperator.Eq,FormID);
            where.AddField("User_ID",TWhereOperator.Eq,UserID);
            // Only ReportFmt_ID is selected. When several preference rows match, the first is
            // used.
            DataTable table = DataService.GetTable("mymda_ReportFmtPrefer", "ReportFmt_ID", where);
            if (table.Rows.Count > 0)
            {
                int id = TConvert.ToInt(table.Rows[0][0]);
                // This returns null if no format row exists for the stored ID.
                return GetReportFmt(id);
            }
            else
                return null;            
        }

        /// <summary>
        /// 获取当前用户偏好的报表格式
        /// </summary>
        /// <param name="FormID"></param>
        /// <returns></returns>
        public ReportFmtItem GetPrefer(int FormID)
        {
            return GetPrefer(FormID, AppEnv.Current.UserID);
        }

        /// <summary>
        /// 设置某个功能的报表格式偏好
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="FormID"></param>
        /// <param name="ReportFmtID"></param>
        public static void SetPrefer(int UserID,int FormID,int ReportFmtID)
        {
            DBCacheService.Refresh("mymda_ReportFmtPrefer");
            MDEntityClient prefer = MDEntityClient.BuildByTable("mymda_ReportFmtPrefer", true);
            TWhereInfo where = new TWhereInfo();
            where.AddField("Form_ID", TWhereOperator.Eq, FormID);
            where.AddField("User_ID", TWhereOperator.Eq, UserID);
            prefer.Open(where);
            DataRow row;
            // This is an upsert keyed on the Form_ID and User_ID pair. With no match, a new row is
            // created. Otherwise the first matching row is overwritten.
            if (prefer.MTable.Rows.Count == 0)
                row = prefer.MTable.NewRow(true);
            else
            {
                row = prefer.MTable.Rows[0];
            }
            row["Form_ID"] = FormID;
            row["User_ID"] = UserID;
            row["ReportFmt_ID"] = ReportFmtID;
            // The count is checked again before adding. A new row has not been added to the table
            // yet, so the count is still 0 and it is added here, while an existing row is closed
            // with EndEdit.
            if (prefer.MTable.Rows.Count == 0)
                prefer.MTable.Rows.Add(row);
            else
                row.EndEdit();
            // Saves the inserted or edited preference row.
            prefer.ApplyUpdate();
        }

        /// <summary>
        /// 设置当前用户偏好的报表格式
        /// </summary>
        /// <param name="FormID"></param>
        /// <param name="ReportFmtID"></param>
        public void SetPrefer(int FormID, int ReportFmtID)
        {
            // The user comes from AppEnv.Current.UserID, so the preference always belongs to
            // whoever is signed in.
            SetPrefer(AppEnv.Current.UserID,FormID,ReportFmtID);
        }
    }
}
