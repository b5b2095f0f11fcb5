/*
 * Attaches read-only user-form openers to the Create_User and Modified_User fields of tables that
 * implement "ISupportVersion". When plugins load, each field is looked up through the host
 * interface name, and each one found gets an opener for "mymda_User_Edit" filtered on that field's
 * user name. A factory class builds the socket.
 */
using System;

using Welroren.MDA.Base;
using Welroren.MDA.MyMDA;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using Welroren.MDA.Query;
using Welroren.MDA.Query.Expressions;

namespace Welroren.MDA.Codes
{
	public class ISupportVersion__Table: PluginSocket_MDTable
	{
		
		public override string HostName
		{
			get
			{
				return "ISupportVersion";
			}
		}
		
		protected override void OnLoadPlugins(MDTable sender)
		{
			MDField v__Field = null;
			v__Field = sender.GetFieldByInterface(HostName, "Create_User", true);
			// When the lookup yields null, that field is skipped and gets no opener.
			if (v__Field != null)
			{
				 OpenFormForField1 v__Plugin_10 = new OpenFormForField1(v__Field);
				v__Plugin_10.Owner = v__Field;
				v__Plugin_10.FormName = "mymda_User_Edit";
				// The filter ties the form's User_Name to the record's Create_User value.
				v__Plugin_10.Where = new ConstExpr<string, IRecContext>("<User_Name> = @Create_User");
				v__Plugin_10.Options = FormOpenerOption.Default | FormOpenerOption.ReadOnly;
				v__Field.AddPlugin(1, v__Plugin_10, PluginSocketReplaceCode.Default);
			}
			v__Field = sender.GetFieldByInterface(HostName, "Modified_User", true);
			if (v__Field != null)
			{
				 OpenFormForField1 v__Plugin_11 = new OpenFormForField1(v__Field);
				v__Plugin_11.Owner = v__Field;
				v__Plugin_11.FormName = "mymda_User_Edit";
				v__Plugin_11.Where = new ConstExpr<string, IRecContext>("<User_Name> = @Modified_User");
				v__Plugin_11.Options = FormOpenerOption.Default | FormOpenerOption.ReadOnly;
				v__Field.AddPlugin(1, v__Plugin_11, PluginSocketReplaceCode.Default);
			}
		}
	}

	public class F__319507: BaseSocketFactory
	{ 
		public override Object Create(ISocketDefine host)
		{
			// Each call returns a new socket; the host argument is not used.
			return new ISupportVersion__Table();
		}
	}
}
