/*
 * Socket factory whose Create ignores the host definition and returns a fresh
 * mdPluginParamType_Edit__Table on every call.
 */
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Client;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools {
public class F__77660 : BaseSocketFactory {
	public override object Create(ISocketDefine host)
	{
		mdPluginParamType_Edit__Table res = 
			new mdPluginParamType_Edit__Table();
		return res;
	}
}
}
