/*
 * Adds a client validator to the mdControlType table that runs synchronously before a record is
 * posted and raises an error-level message. The message states the rule that a container control
 * must have a default sub-control entered.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Core;
namespace Welroren.MDA.Tools
{
	public class mdControlType_Edit__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName { get {return @"mdControlType_Edit";} }
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			#region
			MDTable table = null;
			table = sender.GetTable(@"mdControlType",true);
			if(table != null)
			{
				if(true)
				{
					ClientValidator2_ForTable plugin = new ClientValidator2_ForTable(table);
					plugin.Owner = table;
					// Condition reads the IsContainer flag as a bool. Expr is true when
					// DefaultSubControlType_id is null, which is the case the message describes.
					plugin.Condition = new EventExpr<bool,IRecContext>(__DD2003120,@"IsContainer");		
					plugin.Expr = new EventExpr<bool,IRecContext>(__DD2003122,@"DefaultSubControlType_id");		
					plugin.MsgExpr = new ConstExpr<string,IRecContext>(@"容器控件必须输入默认子控件");		
					plugin.Level = ErrorLevel.Error;		
					plugin.TrigPoint = ClientTableHookerPoint.BeforePost;		
					plugin.TriggerFields = new string[]{@"" };		
					plugin.AJAXType = AJAXTypeCode.Sync;		
					plugin.DelayMilliseconds = 0;		
					table.AddPlugin(1,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			#endregion
		}
		#region Event Expr Instance Method

		private bool __DD2003120(object sender,IRecContext e) // IsContainer 
		{ 
		 return e["IsContainer"].AsBool; 
		
		}
		private bool __DD2003122(object sender,IRecContext e) // DefaultSubControlType_id 
		{ 
		 return e["DefaultSubControlType_id"].IsNull; 
		
		}
		#endregion

		
	}
}
namespace Welroren.MDA.Tools
{
	public class F__171478 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			// Returns a new validator socket on every call and does not read host.
			return new mdControlType_Edit__EntityClient();
		}
	}
}
