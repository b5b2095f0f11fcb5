/*
 * Attaches field plugins to the table bound to host "mdETable_List" when that table loads its
 * plugins. Two assignors copy Table_Name and Table_Title into ETable_Name and ETable_Title. A
 * validator on IsMainTable writes the parent record's MainTable_ID. A form loader is attached to
 * PlugIn. MasterETable_ID's reference lookup is limited to rows whose Entity_id matches the
 * parent's. F__206700 builds the socket, and each plugin is attached only if its field is found.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
	public class mdETable_List__Table : PluginSocket_MDTable {
		public override string HostName { get { return "mdETable_List";} 
		}
		protected override void OnLoadPlugins(MDTable sender) {
			// The field is looked up by this host name plus an interface name. A null result skips
			// only that block, so a table without the field still gets every other plugin. The
			// same variable is reused for each later lookup.
			MDField field = sender.GetFieldByInterface(HostName, "ETable_Name", true);
			if (field != null) {
				ClientAssignor2_ForField p = new ClientAssignor2_ForField(field);
				p.Owner = field;
				// The delegate returns the record's Table_Name as a string, and that string is the
				// value assigned to ETable_Name.
				p.Expr = new EventExpr<object, IRecContext>(__DD206761, "Table_Name");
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
			field = sender.GetFieldByInterface(HostName, "ETable_Title", true);
			if (field != null) {
				ClientAssignor2_ForField p = new ClientAssignor2_ForField(field);
				p.Owner = field;
				p.Expr = new EventExpr<object, IRecContext>(__DD206749, "Table_Title");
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
			field = sender.GetFieldByInterface(HostName, "IsMainTable", true);
			if (field != null) {
				ClientValidator2_ForField p = new ClientValidator2_ForField(field);
				p.Owner = field;
				p.Condition = new ConstExpr<bool, IRecContext>(true);
				// The delegate reads IsMainTable and Table_ID and writes the parent's
				// MainTable_ID. The second argument lists field names tied to the expression.
				p.Expr = new EventExpr<bool, IRecContext>(__DD206741, "IsMainTable,Table_ID,Entity_id,Parent.MainTable_ID");
				p.MsgExpr = new ConstExpr<string, IRecContext>("Check Error.");
				p.Level = (Welroren.MDA.Core.ErrorLevel)(int)(1);
				p.TrigPoint = (ClientTableHookerPoint)(long)(516);
				p.TriggerFields = new string[] {""};
				p.AJAXType = (AJAXTypeCode)(int)(0);
				p.DelayMilliseconds = 0;
				field.AddPlugin(1, p, (PluginSocketReplaceCode)(int)(1));
			}
			field = sender.GetFieldByInterface(HostName, "PlugIn", true);
			if (field != null) {
				PluginFormLoader p = new PluginFormLoader(field);
				p.Owner = field;
				p.ClassCode = (MDClassCode)(int)(11);
				field.AddPlugin(2, p, (PluginSocketReplaceCode)(int)(1));
			}
			field = sender.GetFieldByInterface(HostName, "MasterETable_ID", true);
			if (field != null) {
				FieldSetRefWherePlugin p = new FieldSetRefWherePlugin(field);
				p.Owner = field;
				// The generated condition compares this record's Entity_id column to the parent
				// record's Entity_id.
				p.Where = new EventTemplate<IRecContext>(__DD206759, "Entity_id");
				field.AddPlugin(1, p, (PluginSocketReplaceCode)(int)(1));
			}
		}
		private object __DD206761(object sender, IRecContext e) {
			return e["Table_Name"].AsString;
		}
		private object __DD206749(object sender, IRecContext e) {
			return e["Table_Title"].AsString;
		}
		/// <summary>
		/// The parent is changed as a side effect and the result is always false. Example:
		/// IsMainTable true with Table_ID 7 sets the parent's MainTable_ID to 7. IsMainTable false
		/// sets it to DBNull.
		/// </summary>
		private bool __DD206741(object sender, IRecContext e) {
			bool v = e["IsMainTable"].AsBool;
			if (v){
				e.Parent["MainTable_ID"].AsInt = e["Table_ID"].AsInt;
			} else {
				e.Parent["MainTable_ID"].Value = System.DBNull.Value;
			}
			return false;
		}
		/// <summary>
		/// Writes the column's Sql form, "=", then the parent's Entity_id as an integer. With a
		/// parent Entity_id of 12, the text ends in "=12".
		/// </summary>
		private void __DD206759(object sender, IRecContext e, System.IO.TextWriter Response) {
			Response.Write(e["Entity_id"].Sql);
			Response.Write("=");
			Response.Write(e.Parent["Entity_id"].AsInt);
		}
	}
	
	/// <summary>
	/// The factory returns a new socket on every Create call, whatever host is passed in.
	/// </summary>
	public class F__206700 : BaseSocketFactory {
		public override object Create(ISocketDefine host) {
			return new mdETable_List__Table();
		}
	}
}
