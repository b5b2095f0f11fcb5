/*
 * Adds two handlers to the mdReportFmt_List table of the entity mdReportFmt_Prefer, which back its
 * IsPrefer column with the current user's rows in the entity's detail table. After a fetch that
 * selects IsPrefer, each row is marked by whether a matching detail row exists. Before an update,
 * the user's detail rows are replaced by one row for the first ticked format. F__158104 creates
 * the socket anew on each call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Report;

namespace MDA.Support
{
	public class mdReportFmt_Prefer__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName
		{
			get {return "mdReportFmt_Prefer";}
		}

		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDTable tbl = null;
			//mdReportFmt_Prefer.Tables.mdReportFmt_List.EventPlugins.T
			tbl = sender.GetTable("mdReportFmt_List");
			if (tbl != null)
			{
				Welroren.MDA.PlugIn.MDTableEventPlugin handler_0 = new Welroren.MDA.PlugIn.MDTableEventPlugin(tbl);
				handler_0.Owner = tbl;
				handler_0.Event = new EventExpr<bool, object>(
					delegate(object src, object e)
					{
						EntityFetchContext args = e as EntityFetchContext;
						string sFlds = args.SelectFields;
						DataTable retTbl = args.ResultDataSet.Tables[0];
						// Runs only when the fetch asked for all fields or for a field list
						// containing the text IsPrefer; otherwise the column is left as fetched.
						if ((string.Compare(sFlds, "*") == 0) || sFlds.Contains("IsPrefer"))
						{
							int userID = AppEnv.Current.UserID;
							MDTable pTbl = Owner.DTable;
							// The detail table is opened once per fetch and then searched for
							// every fetched row.
							pTbl.Open();
							foreach(DataRow retDr in retTbl.Rows)
							{
								int rptFmtID = TConvert.ToInt(retDr["ReportFmt_ID"]);
								int formID = TConvert.ToInt(retDr["Form_ID"]);
								// A row is preferred when a detail row has its ReportFmt_ID, its
								// Form_ID and the current user's ID. For format 12 on form 3 with
								// user 5, the filter is ReportFmt_ID=12 and Form_ID=3 and
								// User_ID=5.
								DataRow[] prefetTbls = pTbl.Select(
									string.Format(
										"ReportFmt_ID={0} and Form_ID={1} and User_ID={2}",
										rptFmtID, formID, userID
									)
								);
								if (prefetTbls.Length > 0)
									retDr["IsPrefer"] = true;
								else
									retDr["IsPrefer"] = false;
							}
						}
						return false;
					}
				);
				handler_0.EventType = Welroren.MDA.PlugIn.MDTableEventType.OnRecordsetFetched;
				 tbl.AddPlugin(
					4, handler_0, PluginSocketReplaceCode.Replaceable
				);
			}
			//mdReportFmt_Prefer.Tables.mdReportFmt_List.EventPlugins.T
			tbl = sender.GetTable("mdReportFmt_List");
			if (tbl != null)
			{
				Welroren.MDA.PlugIn.MDTableEventPlugin handler_1 = new Welroren.MDA.PlugIn.MDTableEventPlugin(tbl);
				handler_1.Owner = tbl;
				handler_1.Event = new EventExpr<bool, object>(
					delegate(object src, object e)
					{
						EntityUpdateContext args = e as EntityUpdateContext;
						MDTable pTbl = Owner.DTable;
						int userID = AppEnv.Current.UserID;
						// Rows already deleted are skipped, because reading a field of a deleted
						// row throws; other users' rows are kept.
						foreach(DataRow dr in pTbl.Rows)
							if (dr.RowState != DataRowState.Deleted && TConvert.ToInt(dr["User_ID"]) == userID)
								dr.Delete();
						foreach(DataRow dr in Owner.MTable.Rows)
						{
							// Deleted master rows are skipped for the same reason.
							if (dr.RowState == DataRowState.Deleted)
								continue;
							bool isPrefer = Convert.ToBoolean(dr["IsPrefer"]);
							if (isPrefer)
							{
								int rptFmtID = Convert.ToInt32(dr["ReportFmt_ID"]);
								int formID = Convert.ToInt32(dr["Form_ID"]);
								DataRow retDr = pTbl.NewRow();
								retDr["User_ID"] = userID;
								retDr["ReportFmt_ID"] = rptFmtID;
								retDr["Form_ID"] = formID;
								pTbl.Rows.Add(retDr);
								retDr.EndEdit();
								// Stops at the first ticked row, so at most one preference per
								// user is written; with none ticked, the user is left with no
								// preference.
								break;
							}
						}
						return false;
					}
				);
				handler_1.EventType = Welroren.MDA.PlugIn.MDTableEventType.OnRecordsetUpdating;
				 tbl.AddPlugin(
					5, handler_1, PluginSocketReplaceCode.Replaceable
				);
			}
		}
		#region Notes
		/*
			备注： <c>Tables.mdReportFmt_List.EventPlugins</c>
				4. 取回完毕获取prefer -> IsPrefer Column
				5. update时重写prefer数据

		*/
		#endregion
	}

	/// <summary>
	/// Factory for the socket above; each Create returns a new instance.
	/// </summary>
	public class F__158104 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdReportFmt_Prefer__EntityClient();
		}
	}
}
