/*
 * Factory whose Create ignores the host definition and returns a new mdMenu_Edit__EntityClient,
 * which wires form opening and model updating for menus.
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
	/// 菜单编辑
	/// </summary>
	public class F__171075 : Welroren.MDA.Base.BaseSocketFactory
	{
		
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new Welroren.MDA.Tools.mdMenu_Edit__EntityClient();
		}
	}
}
