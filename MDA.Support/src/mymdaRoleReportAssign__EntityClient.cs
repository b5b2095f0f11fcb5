/*
 * Lets report formats be assigned to roles through an IsAssign checkbox column on the role list in
 * MTable. After each fetch, IsAssign is set from whether DTable holds a link row for the role and
 * the ReportFmtID property. Before an update runs, the checkbox states are turned back into DTable
 * rows: missing links are added and links for unticked roles are deleted. Both handlers read the
 * same ReportFmtID, which is 0 when the property is absent.
 */
namespace MDA.Support 
{
    /// <summary>
    /// mymdaRoleReportAssign
    /// </summary>
    public class mymdaRoleReportAssign__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    {
    	public override string HostName
    	{
    		get
    		{
    			return "mymdaRoleReportAssign";
    		}
    	}
    
    	protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
    	{
    		#region TableEvent1
    		Welroren.MDA.Base.MDTable table1 = null;
    		table1 =sender.GetTable("MTable", true);
    		if (table1 != null)
    		{
    			var plgin = new Welroren.MDA.PlugIn.MDTableEventPlugin(table1);
    			plgin.Owner = table1;
    			
    			plgin.Event = new Welroren.MDA.Base.EventExpr<bool, object>(__DD293753);
    			// Fills IsAssign once the fetch has finished, so the result rows exist to be
    			// marked.
    			plgin.EventType = Welroren.MDA.PlugIn.MDTableEventType.FetchExecuted;
    			table1.AddPlugin(1, plgin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    		#region TableEvent2
    		Welroren.MDA.Base.MDTable table2 = null;
    		table2 =sender.GetTable("MTable", true);
    		if (table2 != null)
    		{
    			var plgin = new Welroren.MDA.PlugIn.MDTableEventPlugin(table2);
    			plgin.Owner = table2;
    			
    			plgin.Event = new Welroren.MDA.Base.EventExpr<bool, object>(__DD293755);
    			// Slot 2 runs the save step before the update, so the DTable link changes are made
    			// before anything is applied.
    			plgin.EventType = Welroren.MDA.PlugIn.MDTableEventType.UpdateExecuting;
    			table2.AddPlugin(2, plgin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    	}
    	#region method Defines
    	private bool __DD293753(object sender, object e)
    	{
    		#region Code
    		Welroren.MDA.Base.EntityFetchContext context = e as Welroren.MDA.Base.EntityFetchContext;
    			var rptid = 0;
    			// Without a ReportFmtID property, rptid stays 0 and only links with ReportFmt_ID 0
    			// are matched.
    			if (this.Owner.Props.HasField("ReportFmtID")) rptid = 
    			this.Owner.Props["ReportFmtID"].AsInt;
    
    			string selectFields = context.SelectFields;
    			System.Data.DataTable table = 
    			context.ResultDataSet.Tables[0];
    			// IsAssign is only filled when the fetch asked for all columns or named it,
    			// because otherwise the result may not have that column.
    			if (string.Compare(selectFields, "*") == 0 || selectFields.Contains("IsAssign")) 
    			{
    				var utable = this.Owner.DTable;
    				// DTable is opened so that the Select below searches the current role-format
    				// links.
    				utable.Open();
    				foreach (System.Data.DataRow row in table.Rows)
    				{
    					var roleid = Welroren.MDA.Utils.TConvert.ToInt(row["Role_ID"]);
    					// For example, with rptid 5 and Role_ID 3 this selects links where
    					// ReportFmt_ID=5 and Role_ID=3, and any match ticks the box.
    					var dr = utable.Select(string.Format("ReportFmt_ID={0} and Role_ID={1} ", rptid, roleid));
    					if (dr.Length > 0) row["IsAssign"] = true;
    					else row["IsAssign"] = false;
    				}
    			}
    			
    			return false;
    		#endregion
    	}
    	private bool __DD293755(object sender, object e)
    	{
    		#region Code
    		var rptid = 0;
    			if (this.Owner.Props.HasField("ReportFmtID")) rptid = 
    			this.Owner.Props["ReportFmtID"].AsInt;
    			
    			var context = e as Welroren.MDA.Base.EntityUpdateContext;
    			var utable = this.Owner.DTable;
    			foreach (System.Data.DataRow row in this.Owner.MTable.Rows)
    			{
    				// Deleted rows are skipped because reading their current field values throws.
    				if (row.RowState != System.Data.DataRowState.Deleted)
    				{
    					var isassign = System.Convert.ToBoolean(row["IsAssign"]);
    					var roleid = System.Convert.ToInt32(row["Role_ID"]);
    					var dr = utable.Select(string.Format("Role_ID={0} and ReportFmt_ID={1}", roleid, rptid));
    					if (isassign)
    					{
    						// A link is added only when none exists, so saving an already ticked
    						// role creates no duplicate.
    						if (dr.Length == 0)
    						{
    							var newrow = utable.NewRow(true);
    							newrow["Role_ID"] = roleid;
    							newrow["ReportFmt_ID"] = rptid;
    							utable.Rows.Add(newrow);
    							newrow.EndEdit();
    						}
    					}
    					else 
    					{
    						// Every matching link is deleted, so duplicates are cleared as well.
    						foreach (System.Data.DataRow dr2 in dr)
    						{
    							dr2.Delete();
    							dr2.EndEdit();
    						}
    					}
    				}
    			}
    			return false;
    		#endregion
    	}
    	#endregion
    }
}
