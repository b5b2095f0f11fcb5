/*
 * Factory that gives the plugin host a new mymda_QBE__EntityClient on each Create call.
 */
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Tools;
namespace Welroren.MDA.Tools
{
	public class F__124467 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mymda_QBE__EntityClient();
		}
	} 
}
