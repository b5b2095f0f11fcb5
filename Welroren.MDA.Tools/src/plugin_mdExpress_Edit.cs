/*
 * Sets up plugins for the table bound to host "mdExpress_Edit". The table-level duplicate checker
 * runs over Assembly_ID and ClassName. ClassTitle is assigned from ClassName joined with
 * Assembly_Name. Reference gets a reference-query plugin. F__192239 builds the socket.
 */
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
	public class mdExpress_Edit__Table : PluginSocket_MDTable {
		public override string HostName { get { return "mdExpress_Edit";} 
		}
		protected override void OnLoadPlugins(MDTable sender) {
			if (sender != null) {
				// Two records clash when their Assembly_ID and ClassName are the same. The message
				// states that a class name may not repeat inside one assembly.
				ClientDupChecker_ForTable p = new ClientDupChecker_ForTable(sender);
				p.Owner = sender;
				p.Fields = new string[] {"Assembly_ID", "ClassName"};
				p.Msg = new ConstExpr<string, IRecContext>("类名在同一个 组件中 不能重复");
				p.IsWarning = false;
				sender.AddPlugin(5, p, (PluginSocketReplaceCode)(int)(1));
			}
			MDField field = null;
			field = sender.GetFieldByInterface(HostName, "ClassTitle", true);
			if (field != null) {
				ClientAssignor2_ForField p = new ClientAssignor2_ForField(field);
				p.Owner = field;
				p.Expr = new EventExpr<object, IRecContext>(__DD214082, "ClassName,Assembly_Name");
				p.TrigPoint = (ClientTableHookerPoint)(long)(772);
				p.TriggerFields = new string[] {""};
				p.NoOverride = false;
				p.NoTrig = false;
				p.NoLookUp = false;
				p.NoModifyAssignedField = false;
				p.AJAXType = (AJAXTypeCode)(int)(0);
				p.DelayMilliseconds = 0;
				field.AddPlugin(1, p, (PluginSocketReplaceCode)(int)(1));
			}
			field = sender.GetFieldByInterface(HostName, "Reference", true);
			if (field != null) {
				FieldRefQueryPlugIn p = new FieldRefQueryPlugIn(field);
				p.Owner = field;
				field.AddPlugin(1, p, (PluginSocketReplaceCode)(int)(1));
			}
		}
		/// <summary>
		/// Joins the two strings with " @ ". Example: ClassName "Order" and Assembly_Name "Sales"
		/// give "Order @ Sales".
		/// </summary>
		private object __DD214082(object sender, IRecContext e) {
			return ((e["ClassName"].AsString + " @ ") + e["Assembly_Name"].AsString);
		}
	}
	
	public class F__192239 : BaseSocketFactory {
		public override object Create(ISocketDefine host) {
			return new mdExpress_Edit__Table();
		}
	}
}
