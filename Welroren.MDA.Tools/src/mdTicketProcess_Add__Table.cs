/*
 * Stamps the Send_Time field of the mdTicketProcess_Add table socket with the current time when a
 * record is inserted. OnLoadPlugins attaches a default-value plugin whose expression is
 * __DD208575, and F__333222 builds the socket.
 */
using System;

namespace Welroren.MDA.Tools
{
	public class mdTicketProcess_Add__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get
			{
				return "mdTicketProcess_Add";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			Welroren.MDA.Base.MDField field = null;
			field = sender.GetFieldByInterface(this.HostName, "Send_Time", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.TFieldDefaultValuePlugin plugin1 = new Welroren.MDA.PlugIn.TFieldDefaultValuePlugin(field);
				plugin1.Owner = field;
				plugin1.Expression = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(__DD208575);
				// Set for insert only, and no Condition is assigned on this plugin.
				plugin1.Options = Welroren.MDA.PlugIn.AssignorOption.OnInsert;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
		}

		private object __DD208575(object sender, Welroren.MDA.Base.IRecContext e)
		{
			// DateTime.Now is local machine time, read fresh on each evaluation rather than once
			// when the plugins load.
			return DateTime.Now;
		}

	} // endof class mdTicketProcess_Add__Table

	public class F__333222 : Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdTicketProcess_Add__Table();
		}
	}
} // endof namespace Welroren.MDA.Tools
