/*
 * For the mdFunction_Edit table, links the name and title fields to the mdFunction.List form,
 * filtered on the current record's value. It also attaches plugin and document loaders tagged with
 * the Plugin class code. Each field is fetched by interface name and skipped when absent, and
 * F__77616 supplies a new socket instance per call.
 */
namespace Welroren.MDA.Tools
{
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.DataBase;

	public class mdFunction_Edit__Table: Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get	
			{ 
				return "mdFunction_Edit";
			}
		}
		
		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField _HostField = null;
			_HostField = sender.GetFieldByInterface(this.HostName, "Function_Name", true);
			if (_HostField != null)
			{
				OpenFormForField1 _P1 = new OpenFormForField1(_HostField); 
				_P1.Owner = _HostField;
				_P1.FormName = "mdFunction.List";
				// The filter text pairs the <Function_Name> column with the @Function_Name
				// parameter, so the list opens on records whose name matches the one being edited.
				_P1.Where = new ConstExpr<string,IRecContext>("<Function_Name> = @Function_Name");
				_P1.Options = FormOpenerOption.Warranty | FormOpenerOption.PopupFrom;
				_HostField.AddPlugin(1, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}		
			_HostField = sender.GetFieldByInterface(this.HostName, "Function_Title", true);
			if (_HostField != null)
			{
				OpenFormForField1 _P1 = new OpenFormForField1(_HostField); 
				_P1.Owner = _HostField;
				_P1.FormName = "mdFunction.List";
				_P1.Where = new ConstExpr<string,IRecContext>("<Function_Title> = @Function_Title");
				_P1.Options = FormOpenerOption.Warranty | FormOpenerOption.PopupFrom;
				// This block matches the name block except for the first AddPlugin argument, which
				// is 2 here and 1 there.
				_HostField.AddPlugin(2, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
			_HostField = sender.GetFieldByInterface(this.HostName, "Plugin", true);
			if (_HostField != null)
			{
				PluginFormLoader _P1 = new PluginFormLoader(_HostField); 
				_P1.Owner = _HostField;
				// Unlike the function-type table, these loaders carry the Plugin class code rather
				// than FunctionType.
				_P1.ClassCode = Welroren.MDA.Base.MDClassCode.Plugin;
				_HostField.AddPlugin(2, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
			_HostField = sender.GetFieldByInterface(this.HostName, "Documents", true);
			if (_HostField != null)
			{
				DocumentFormLoader _P1 = new DocumentFormLoader(_HostField); 
				_P1.Owner = _HostField;
				_P1.ClassCode = Welroren.MDA.Base.MDClassCode.Plugin;
				_HostField.AddPlugin(1, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}			
		}
	} 
	public class F__77616: Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdFunction_Edit__Table();
		}
	}	
}
