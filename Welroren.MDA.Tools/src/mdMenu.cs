/*
 * Makes the mdMenu table check on the client for duplicate Menu_No values, attaching the checker
 * to the table itself rather than to a field and setting IsWarning to false. Unlike the
 * field-based sockets, it checks sender for null before attaching. F__77635 creates the socket.
 */
namespace Welroren.MDA.Tools
{
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;

	public class mdMenu__Table: Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get	
			{ 
				return "mdMenu";
			}
		}
		
		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			if (sender != null)
			{
				ClientDupChecker_ForTable _P1 = new ClientDupChecker_ForTable(sender); 
				_P1.Owner = sender;
				_P1.Fields = new string[1]{"Menu_No"};
				_P1.Msg = new ConstExpr<string,IRecContext>("菜单编号 不能重复");
				_P1.IsWarning = false;
				sender.AddPlugin(2, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
		}
	} 
	public class F__77635: Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdMenu__Table();
		}
	}	
}
