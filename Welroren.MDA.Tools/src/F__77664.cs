/*
 * Socket factory whose Create ignores the host definition and returns a fresh
 * mdPluginTypeParam__Table on every call.
 */
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Client;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools {
public class F__77664 : BaseSocketFactory {
	public override object Create(ISocketDefine host)
	{
		mdPluginTypeParam__Table res = 
			new mdPluginTypeParam__Table();
		return res;
	}
}
}
