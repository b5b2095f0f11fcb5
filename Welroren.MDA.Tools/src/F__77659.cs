/*
 * Socket factory whose Create ignores the host definition and returns a fresh
 * mdPluginParam_Edit__Table on every call.
 */
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Client;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools {
public class F__77659 : BaseSocketFactory {
	public override object Create(ISocketDefine host)
	{
		mdPluginParam_Edit__Table res = 
			new mdPluginParam_Edit__Table();
		return res;
	}
}
}
