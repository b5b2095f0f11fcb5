/*
 * Factory whose Create ignores the host definition and returns a new mdMainMenu__EntityClient,
 * which opens the form chosen by a menu change.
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
	/// 主菜单
	/// </summary>
	public class F__185752 : Welroren.MDA.Base.BaseSocketFactory
	{
		
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new Welroren.MDA.Tools.mdMainMenu__EntityClient();
		}
	}
}
