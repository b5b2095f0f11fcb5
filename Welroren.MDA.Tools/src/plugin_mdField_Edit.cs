/*
 * Sets up plugins for the table bound to host "mdField_Edit". A duplicate check covers Table_ID
 * with Field_Title. Field_Name and Field_Title each open the "mdField.List" form filtered to the
 * same value. SelectFieldName is filled from Field_Name when FieldSrc_Code is zero. DefaultExpr_ID
 * choices are filtered by class type and owner. F__149151 builds the socket.
 */
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
	public class mdField_Edit__Table : PluginSocket_MDTable {
		public override string HostName { get { return "mdField_Edit";} 
		}
		protected override void OnLoadPlugins(MDTable sender) {
			if (sender != null) {
				// Two records of the same table may not share a Field_Title. The message text says
				// a property title must not repeat within one object.
				ClientDupChecker_ForTable p = new ClientDupChecker_ForTable(sender);
				p.Owner = sender;
				p.Fields = new string[] {"Table_ID", "Field_Title"};
				p.Msg = new ConstExpr<string, IRecContext>("同一个对象属性标题不能重复");
				sender.AddPlugin(1, p, (PluginSocketReplaceCode)(int)(1));
			}
			MDField field = null;
			field = sender.GetFieldByInterface(HostName, "Field_Name", true);
			if (field != null) {
				OpenFormForField1 p = new OpenFormForField1(field);
				p.Owner = field;
				p.FormName = "mdField.List";
				// The filter matches rows whose Field_name equals the @Field_Name parameter, so
				// the opened list shows fields that share this name.
				p.Where = new ConstExpr<string, IRecContext>("<Field_name> = @Field_Name");
				p.Options = (FormOpenerOption)(long)(32);
				field.AddPlugin(3, p, (PluginSocketReplaceCode)(int)(1));
			}
			field = sender.GetFieldByInterface(HostName, "Field_Title", true);
			if (field != null) {
				OpenFormForField1 p = new OpenFormForField1(field);
				p.Owner = field;
				p.FormName = "mdField.List";
				p.Where = new ConstExpr<string, IRecContext>("<Field_Title> = @Field_Title");
				p.Options = (FormOpenerOption)(long)(32);
				field.AddPlugin(3, p, (PluginSocketReplaceCode)(int)(1));
			}
			field = sender.GetFieldByInterface(HostName, "Plugin", true);
			if (field != null) {
				PluginFormLoader p = new PluginFormLoader(field);
				p.Owner = field;
				p.ClassCode = (MDClassCode)(int)(6);
				field.AddPlugin(2, p, (PluginSocketReplaceCode)(int)(1));
			}
			field = sender.GetFieldByInterface(HostName, "IsExport", true);
			if (field != null) {
				FieldRefQueryPlugIn p = new FieldRefQueryPlugIn(field);
				p.Owner = field;
				field.AddPlugin(1, p, (PluginSocketReplaceCode)(int)(1));
			}
			field = sender.GetFieldByInterface(HostName, "SelectFieldName", true);
			if (field != null) {
				ClientAssignor2_ForField p = new ClientAssignor2_ForField(field);
				p.Owner = field;
				// The assignor runs only when this condition holds. In that case SelectFieldName
				// takes the current Field_Name.
				p.Condition = new EventExpr<bool, IRecContext>(__DD157602, "FieldSrc_Code");
				p.Expr = new EventExpr<object, IRecContext>(__DD157603, "Field_Name");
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
			field = sender.GetFieldByInterface(HostName, "DefaultExpr_ID", true);
			if (field != null) {
				FieldSetRefWherePlugin p = new FieldSetRefWherePlugin(field);
				p.Owner = field;
				p.Where = new EventTemplate<IRecContext>(__DD184977, "Field_ID");
				field.AddPlugin(1, p, (PluginSocketReplaceCode)(int)(1));
			}
		}
		private bool __DD157602(object sender, IRecContext e) {
			// Only the low 8 bits of FieldSrc_Code are compared after the sbyte cast. Example: 0
			// gives true, 3 gives false.
			return ((sbyte)e["FieldSrc_Code"].AsInt == 0);
		}
		private object __DD157603(object sender, IRecContext e) {
			return e["Field_Name"].AsString;
		}
		/// <summary>
		/// The generated filter spans two lines. Example: Field_ID 40 yields "&lt;ClassType_ID&gt;
		/// = 22" and then "and (&lt;Owner_ID&gt; = 40 or &lt;Owner_ID&gt; is null)". This keeps
		/// entries owned by this field together with entries that have no owner.
		/// </summary>
		private void __DD184977(object sender, IRecContext e, System.IO.TextWriter Response) {
			Response.Write("<ClassType_ID> = ");
			Response.Write(22);
			Response.WriteLine("");
			Response.Write("and (<Owner_ID> = ");
			Response.Write(e["Field_ID"].AsInt);
			Response.Write(" or <Owner_ID> is null)");
		}
	}
	
	/// <summary>
	/// Every Create call returns a fresh mdField_Edit__Table, and the host argument is not used.
	/// </summary>
	public class F__149151 : BaseSocketFactory {
		public override object Create(ISocketDefine host) {
			return new mdField_Edit__Table();
		}
	}
}
