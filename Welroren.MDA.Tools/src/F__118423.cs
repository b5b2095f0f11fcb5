/*
 * Factory whose Create ignores the host definition and returns a new mdPath_Help__EntityClient,
 * the socket that sets up the path tree plugin.
 */
namespace Welroren.MDA.Tools
{
	using System.Runtime;
	using Welroren.MDA;
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.WinForm;
	using Welroren.MDA.Utils;
	
	/// <summary>
	/// 工具
	/// </summary>
	public class F__118423 : Welroren.MDA.Base.BaseSocketFactory
	{
		
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new Welroren.MDA.Tools.mdPath_Help__EntityClient();
		}
	}
}
