/*
 * Attaches form-loader plugins to the "Plugin" and "Documents" fields of the mdFuncType_Edit table
 * when that table loads its plugins, tagging both with the FunctionType class code. Each field is
 * looked up by host name and interface name, and a field that is not found is skipped. F__77620
 * returns a new socket on each call and ignores its host argument.
 */
namespace Welroren.MDA.Tools
{
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.DataBase;

	public class mdFuncType_Edit__Table: Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get	
			{ 
				return "mdFuncType_Edit";
			}
		}
		
		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField _HostField = null;
			_HostField = sender.GetFieldByInterface(this.HostName, "Plugin", true);
			if (_HostField != null)
			{
				PluginFormLoader _P1 = new PluginFormLoader(_HostField); 
				_P1.Owner = _HostField;
				_P1.ClassCode = Welroren.MDA.Base.MDClassCode.FunctionType;
				_HostField.AddPlugin(1, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
			// The same variable is reused for the second lookup, so each attach block reads only
			// the field fetched just before it.
			_HostField = sender.GetFieldByInterface(this.HostName, "Documents", true);
			if (_HostField != null)
			{
				DocumentFormLoader _P1 = new DocumentFormLoader(_HostField); 
				_P1.Owner = _HostField;
				_P1.ClassCode = Welroren.MDA.Base.MDClassCode.FunctionType;
				_HostField.AddPlugin(1, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}			
		}
	} 
	public class F__77620: Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdFuncType_Edit__Table();
		}
	}	
}
