/*
 * Sets up client plugins for assigning report formats to roles. A tree over mdPath drives the
 * format list, and four table event handlers keep that list's IsAssign checkboxes in step with the
 * mymda_ReportFmtAssign rows. event1, event2 and event3 rebuild IsAssign from the current role's
 * assignment rows after a role change, after the list loads and after a merge. event4 turns each
 * check or uncheck into an added or deleted assignment row. The rebuilds set the shared
 * Owner.Props flag MergingData while they write, and event4 does nothing while that flag is true.
 */
using System;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.ClientExpress;
using Welroren.MDA.Core;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Report;
using Welroren.MDA.Utils;


namespace MDA.Support
{
	/// <summary>报表格式维护插口</summary>
	public class mymda_ReportFmtAssign__EntityClient : PluginSocket_MDEntityClient
	{

		public override string HostName { get { return "mymda_ReportFmtAssign"; } }
		
		/// <summary>载入插件</summary>
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
            //报表分类清单TreeView
            MDTable mdtable = null;
            // Each GetTable result is null-checked, so a form that lacks one of these tables skips
            // only that plugin.
            mdtable = sender.GetTable("mdPath", true);
            if (mdtable != null)
            {
                // The tree shows mdPath rows by Short_Name and names mdReportFmt_ListEx as its
                // detail table.
                ClientTreePlugin p = new ClientTreePlugin(mdtable);
                p.Owner = mdtable;
                p.DetailTable = "mdReportFmt_ListEx";
                p.IsCreateTreeNo = true;
                p.NameField = "Short_Name";
                mdtable.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, p, PluginSocketReplaceCode.Replace);
            }

            //角色选择RowChanged事件处理
            mdtable = sender.GetTable("mymda_Role_List", true);
            if (mdtable != null)
            {
                MDTableEventPlugin p = new MDTableEventPlugin(mdtable);
                p.Owner = mdtable;
                p.Event = new EventExpr<bool, object>(event1, "");
                p.EventType = MDTableEventType.OnDataRowChanged;

                mdtable.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, p, PluginSocketReplaceCode.Replace);
            }

            //分配表合并数据
            mdtable = sender.GetTable("mymda_ReportFmtAssign", true);
            if (mdtable != null)
            {
                MDTableEventPlugin p = new MDTableEventPlugin(mdtable);
                p.Owner = mdtable;
                p.Event = new EventExpr<bool, object>(event3, "");
                p.EventType = MDTableEventType.OnMergingData;

                mdtable.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, p, PluginSocketReplaceCode.Replace);
            }

            //TreeList一行CheckedChanged
            mdtable = sender.GetTable("mdReportFmt_ListEx", true);
            if (mdtable != null)
            {
                MDTableEventPlugin p = new MDTableEventPlugin(mdtable);
                p.Owner = mdtable;
                p.Event = new EventExpr<bool, object>(event4, "");
                p.EventType = MDTableEventType.OnRowCheckedChanged;

                mdtable.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, p, PluginSocketReplaceCode.Replace);
            }

            //TreeList全选
            mdtable = sender.GetTable("mdReportFmt_ListEx", true);
            if (mdtable != null)
            {
                // This is a second handler on the same table: event2 runs on data load, and it is
                // registered under code 3 rather than ClientDefault.
                MDTableEventPlugin p = new MDTableEventPlugin(mdtable);
                p.Owner = mdtable;
                p.Event = new EventExpr<bool, object>(event2, "");
                p.EventType = MDTableEventType.OnDataLoaded;

                mdtable.AddPlugin(3, p, PluginSocketReplaceCode.Replace);
            }
        }


            /// <summary>客户端选择处理的方法</summary>
        bool event1(object sender, object e)
        {
            EventArgs e1 = e as EventArgs;

            // CurrentRecord(false) may return null here; with no role selected the handler returns
            // without touching the list.
            RecEventContext curRecord = Owner["mymda_Role_List"].CurrentRecord(false);
            if (curRecord == null)
                return false;

            int roleId = curRecord["Role_ID"].AsInt;
            int reportFmtId;
            MDTable mdTable1 = Owner["mdreportfmt_ListEx"];
            MDTable mdTable2 = Owner["mymda_ReportFmtAssign"];
            try
            {
                // The flag is raised before any IsAssign write and cleared in finally, even when
                // an exception occurs. event4 returns early while it is set, so these writes add
                // or delete no assignment rows.
                Owner.Props.SetValue("MergingData", true);
                foreach (DataRow row in mdTable1.Rows)
                {
                    reportFmtId = Convert.ToInt32(row["ReportFmt_ID"]);
                    // A format counts as assigned when any row matches both ids. For example, role
                    // 5 with a row (Role_ID 5, ReportFmt_ID 12) present sets IsAssign true on
                    // format 12; without such a row it is false.
                    DataRow[] rows = mdTable2.Select(string.Format("Role_ID = {0} and ReportFmt_ID = {1}", roleId, reportFmtId));
                    if (rows.Length > 0)
                        row["IsAssign"] = true;
                    else
                        row["IsAssign"] = false;
                }
                // Accepts the IsAssign edits so they are not left as pending changes on the list
                // table.
                mdTable1.AcceptChanges();
            }
            finally
            {
                Owner.Props.SetValue("MergingData", false);
            }
            return false;
        }

        /// <summary>MergingData后处理的方法</summary>
        bool event3(object sender, object e)
        {
            TMergingDataArgs arges = e as TMergingDataArgs;
            try
            {
                Owner.Props.SetValue("MergingData", true);

                MDTable mdtable = Owner["mdreportfmt_ListEx"];
                RecEventContext curRecord = Owner["mymda_Role_List"].CurrentRecord(false);
                foreach (DataRow row in mdtable.Rows)
                {
                    // Every IsAssign is cleared first, so formats absent from the merged data end
                    // up unchecked.
                    row["IsAssign"] = false;
                }
                foreach (DataRow row in arges.Table.Rows)
                {
                    // Only merged rows of the selected role count. With no role selected, every
                    // row is skipped and the whole list stays unchecked.
                    if (curRecord == null || Convert.ToInt32(row["Role_ID"]) != curRecord["Role_ID"].AsInt)
                        continue;
                    int reportFmt_ID = Convert.ToInt32(row["ReportFmt_ID"]);

                    // Looks up the list row by key value; an assignment whose format is not in the
                    // list is ignored.
                    DataRow row2 = mdtable.Rows.Find(reportFmt_ID);
                    if (row2 == null)
                        continue;
                    row2["IsAssign"] = true;
                }
                mdtable.AcceptChanges();
            }
            finally
            {
                Owner.Props.SetValue("MergingData", false);
            }
            return false;
        }

        /// <summary>TreeList一行CheckedChanged</summary>
        bool event4(object sender, object e)
        {
            // Returns at once while a rebuild is running, so only toggles made outside event1,
            // event2 and event3 change the assignment table.
            if (Owner.Props.HasField("MergingData") && TConvert.ToBoolean(Owner.Props["MergingData"].Value))
                return false;

            TDataRowChangeArgs arges = e as TDataRowChangeArgs;
            MDTable mdTable2 = Owner.Tables["mymda_ReportFmtAssign"] as MDTable;
            int roleId = Owner["mymda_Role_List"].CurrentRecord(true)["Role_ID"].AsInt;
            if (TConvert.ToBoolean(arges.Row["IsAssign"]))
            {
                DataRow[] selRows = mdTable2.Select(string.Format("Role_ID ={0} and ReportFmt_ID = {1}", roleId, arges.Row["ReportFmt_ID"]));
                // Adds a row only when none exists for this role and format, so checking an
                // already assigned format creates no duplicate.
                if (selRows.Length == 0)
                {
                    DataRow newRow = mdTable2.NewRow(true);
                    newRow["Role_ID"] = roleId;
                    newRow["ReportFmt_ID"] = arges.Row["ReportFmt_ID"];
                    mdTable2.Rows.Add(newRow);
                }
            }
            else
            {
                // Unchecking deletes every row matching the role and format; if there is none,
                // nothing changes.
                DataRow[] selRows = mdTable2.Select(string.Format("Role_ID ={0} and ReportFmt_ID = {1}", roleId, arges.Row["ReportFmt_ID"]));
                foreach (DataRow row in selRows)
                {
                    row.Delete();
                }
            }
            return false;
        }

        /// <summary>RecordSelectAll后处理的方法</summary>
        bool event2(object sender, object e)
        {
            // Runs the same recalculation as event1 once mdReportFmt_ListEx finishes loading, so
            // freshly loaded rows show the selected role's assignments.
            EventArgs e1 = e as EventArgs;

            RecEventContext curRecord = Owner["mymda_Role_List"].CurrentRecord(false);
            if (curRecord == null)
                return false;

            int roleId = curRecord["Role_ID"].AsInt;
            int reportFmtId;
            MDTable mdTable1 = Owner["mdreportfmt_ListEx"];
            MDTable mdTable2 = Owner["mymda_ReportFmtAssign"];
            try
            {
                Owner.Props.SetValue("MergingData", true);
                foreach (DataRow row in mdTable1.Rows)
                {
                    reportFmtId = Convert.ToInt32(row["ReportFmt_ID"]);
                    DataRow[] rows = mdTable2.Select(string.Format("Role_ID = {0} and ReportFmt_ID = {1}", roleId, reportFmtId));
                    if (rows.Length > 0)
                        row["IsAssign"] = true;
                    else
                        row["IsAssign"] = false;
                }
                mdTable1.AcceptChanges();
            }
            finally
            {
                Owner.Props.SetValue("MergingData", false);
            }
            return false;
        }
	}
}
