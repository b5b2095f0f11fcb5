/*
 * Lets the Owner_ID field of the mdPartialCode_Plugin table open a metadata form chosen by the
 * record's MDClass_Code, but filters that form by Container_ID rather than Owner_ID.
 * GetContainerFormName picks the form and WriteContainerWhere writes the filter. They mirror the
 * partial-code edit table's pair and must keep the same class-code cases as each other.
 */
namespace Welroren.MDA.Tools
{
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using System.IO;

	public class mdPartialCode_Plugin__Table: Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get	
			{ 
				return "mdPartialCode_Plugin";
			}
		}
		
		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField _HostField = null;
			_HostField = sender.GetFieldByInterface(this.HostName, "Owner_ID", true);
			if (_HostField != null)
			{
				OpenFormForField1 _P1 = new OpenFormForField1(_HostField); 
				_P1.Owner = _HostField;
				_P1.FormExpr = new EventExpr<string,IRecContext>(GetContainerFormName, "MDClass_Code");
				// The field list names MDClass_Code and Container_ID, the two values
				// WriteContainerWhere reads, even though the plugin is attached to Owner_ID.
				_P1.Where = new EventTemplate<IRecContext>(WriteContainerWhere, "MDClass_Code,Container_ID");
				_P1.Options = FormOpenerOption.Warranty | FormOpenerOption.PopupFrom;
				_HostField.AddPlugin(3, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
		}
		/// <summary>
		/// Entity, Plugin and DataStruct map to mdEntity.Edit, and View, Query and Process map to
		/// mdForm.Edit; codes without a case return an empty name.
		/// </summary>
		private string GetContainerFormName(object sender, IRecContext e)
		{
			switch ((Welroren.MDA.Base.MDClassCode)e["MDClass_Code"].AsSByte)
			{
				case Welroren.MDA.Base.MDClassCode.Atom:
					return "mdAtom.Edit";
				case Welroren.MDA.Base.MDClassCode.Entity:
					return "mdEntity.Edit";
				case Welroren.MDA.Base.MDClassCode.Plugin:
					return "mdEntity.Edit";
				case Welroren.MDA.Base.MDClassCode.DataStruct:
					return "mdEntity.Edit";
				case Welroren.MDA.Base.MDClassCode.Field:
					return "mdField.List";
				case Welroren.MDA.Base.MDClassCode.Table:
					return "mdTable.Edit";
				case Welroren.MDA.Base.MDClassCode.View:
					return "mdForm.Edit";
				case Welroren.MDA.Base.MDClassCode.Query:
					return "mdForm.Edit";
				case Welroren.MDA.Base.MDClassCode.Process:
					return "mdForm.Edit";
				default:
					return "";
			}
		}
		/// <summary>
		/// A View record with Container_ID 7 writes "&lt;Form_ID&gt; = 7", and an Atom record with
		/// the same ID writes "&lt;Atom_ID&gt; = 7". An unmatched class code leaves the column part
		/// empty.
		/// </summary>
		private void WriteContainerWhere(object sender, IRecContext e, System.IO.TextWriter Response)
		{
			string keyField = "";
			switch ((Welroren.MDA.Base.MDClassCode)e["MDClass_Code"].AsSByte)
			{
				case Welroren.MDA.Base.MDClassCode.Atom:
					keyField = "<Atom_ID>"; break;
				case Welroren.MDA.Base.MDClassCode.DataStruct:
				case Welroren.MDA.Base.MDClassCode.Entity:
				case Welroren.MDA.Base.MDClassCode.Plugin:
					keyField = "<Entity_ID>"; break;
				case Welroren.MDA.Base.MDClassCode.Field:
				case Welroren.MDA.Base.MDClassCode.Table:
					keyField = "<Table_ID>"; break;
				case Welroren.MDA.Base.MDClassCode.Process:
				case Welroren.MDA.Base.MDClassCode.Query:
				case Welroren.MDA.Base.MDClassCode.View:
					keyField = "<Form_ID>"; break;
			}
			string where = string.Format("{0} = {1}", keyField, e["Container_ID"].AsInt);
			Response.Write(where);
		}
	} 
	public class F__174948: Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdPartialCode_Plugin__Table();
		}
	}	
}
