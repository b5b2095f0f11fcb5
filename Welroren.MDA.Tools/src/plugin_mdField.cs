/*
 * Limits the choices for the RefField_id reference on host "mdField" to fields of the table named
 * in the record's Reftable_id. F__77593 builds the socket.
 */
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
	public class mdField__Table : PluginSocket_MDTable {
		public override string HostName { get { return "mdField";} 
		}
		protected override void OnLoadPlugins(MDTable sender) {
			MDField field = null;
			field = sender.GetFieldByInterface(HostName, "RefField_id", true);
			if (field != null) {
				FieldSetRefWherePlugin p = new FieldSetRefWherePlugin(field);
				p.Owner = field;
				p.Where = new EventTemplate<IRecContext>(__DD184985, "Reftable_id");
				field.AddPlugin(1, p, (PluginSocketReplaceCode)(int)(1));
			}
		}
		/// <summary>
		/// The condition is an IN subquery over mdfield. Example: a Reftable_id whose SQL form is 5
		/// yields "...where table_id=5)".
		/// </summary>
		private void __DD184985(object sender, IRecContext e, System.IO.TextWriter Response) {
			Response.Write("<field_id>  in (select field_id  from   mdfield   where table_id=");
			Response.Write(e["Reftable_id"].AsSql);
			Response.Write(")");
		}
	}
	
	public class F__77593 : BaseSocketFactory {
		public override object Create(ISocketDefine host) {
			return new mdField__Table();
		}
	}
}
