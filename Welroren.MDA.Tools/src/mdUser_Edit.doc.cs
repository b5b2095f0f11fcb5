/*
 * Factory that gives the plugin host a new mdUser_Edit__EntityClient on each Create call.
 */
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Tools;
namespace Welroren.MDA.Tools
{
	public class F__190040 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdUser_Edit__EntityClient();
		}
	} 
}
