/*
 * Limits the user-role screen to the signed-in user's rows. A plug-in runs when the entity's
 * dataset is created. It filters the main table on user_id equal to the session user ID, then
 * opens the table.
 */
namespace MDA.Support 
{
    /// <summary>
    /// mymda_UserRole_Change
    /// </summary>
    public class mymda_UserRole_Change__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    {
    	public override string HostName
    	{
    		get
    		{
    			return "mymda_UserRole_Change";
    		}
    	}
    
    	protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
    	{
    		#region DatasetEvent1
    		if (sender != null)
    		{
    			var plgin = new Welroren.MDA.PlugIn.MDDatasetEventPlugin(sender);
    			plgin.Owner = sender;
    			
    			plgin.Event = new Welroren.MDA.Base.EventExpr<bool, object>(__DD215487);
    			plgin.EventType = Welroren.MDA.PlugIn.MDDatasetEventType.Create;
    			// Slot 1 with Replace means this handler takes that slot instead of being added
    			// next to another one.
    			sender.AddPlugin(1, plgin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    	}
    	#region method Defines
    	private bool __DD215487(object sender, object e)
    	{
    		#region Code
    		Welroren.MDA.Base.MDEntityClient entityClient = sender as Welroren.MDA.Base.MDEntityClient;
    			string message = string.Format("user_id={0}", Welroren.MDA.Base.AppEnv.Current.Session.UserID);
    			Welroren.MDA.Utils.TWhereInfo csWhereInfo = new Welroren.MDA.Utils.TWhereInfo();
    			csWhereInfo.AddField("user_id", Welroren.MDA.Utils.TWhereOperator.Equal, Welroren.MDA.Base.AppEnv.Current.Session.UserID);
                // The filter is set before Open so that the open already applies it and the table
                // never loads other users' rows.
                this.Owner.MTable.FixQryInfo = csWhereInfo;
    			this.Owner.MTable.Open();
    			return false;
    		#endregion
    	}
    	#endregion
    }
}
