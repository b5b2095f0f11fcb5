/*
 * Factory whose Create ignores the host definition and returns a new mdInnerTool__EntityClient,
 * the socket that wires the tool button and function plugins.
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
	public class F__16301 : Welroren.MDA.Base.BaseSocketFactory
	{
		
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new Welroren.MDA.Tools.mdInnerTool__EntityClient();
		}
	}
}
