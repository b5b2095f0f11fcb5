/*
 * Socket factory whose Create ignores the host definition and returns a new mdProvider__Table on
 * every call.
 */
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Client;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools {
public class F__91056 : BaseSocketFactory {
	public override object Create(ISocketDefine host)
	{
		mdProvider__Table res = 
			new mdProvider__Table();
		return res;
	}
}
}
