/*
 * Socket factory whose Create ignores the host definition and returns a fresh
 * mdPluginParam_List__Table on every call.
 */
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Client;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools {
public class F__305871 : BaseSocketFactory {
	public override object Create(ISocketDefine host)
	{
		mdPluginParam_List__Table res = 
			new mdPluginParam_List__Table();
		return res;
	}
}
}
