/*
 * Base class for table plug-ins that run a task on chosen table events. TrigPoint is a flag set
 * that selects Opening, Opened and/or FetchingData. Init hooks the selected events, each handler
 * forwards to the abstract RunTask with the owning table, and Deactivate unhooks them. TrigPoint
 * must be set before Init, because Hook reads it when called.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;   

namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// 基本客户端取数插件
	/// </summary>
	public abstract class BaseTableClientDataGetter:BasePlugin_Table
	{
		public BaseTableClientDataGetter(MDTable owner):base(owner)
		{
			
		}
		
		private TableClientDataGetterHookerPoint trigPoint;
		/// <summary>
		/// 触发点
		/// </summary>
		public TableClientDataGetterHookerPoint TrigPoint
		{
			get { return trigPoint; }
			set { trigPoint = value; }
		}
		
		protected abstract bool RunTask(object sender,MDTable Table,EventArgs e);
		
		public virtual void Init()
		{
			Hook(true);
			
		}
		/// <summary>
		/// Each selected event is unsubscribed first and then, only when active is true, subscribed
		/// again, so calling Init twice does not double a handler. Both hooking and unhooking cover
		/// only the flags set in TrigPoint at the moment of the call.
		/// </summary>
		protected virtual void Hook(bool active)
		{
			if ((TrigPoint & TableClientDataGetterHookerPoint.Opening) == TableClientDataGetterHookerPoint.Opening)
			{
				Owner.Opening-=new EventHandler(Table_Opening);
				if(active) Owner.Opening+=new EventHandler(Table_Opening);
			}
			if ((TrigPoint & TableClientDataGetterHookerPoint.Opened) == TableClientDataGetterHookerPoint.Opened)
			{
				Owner.Opened-=new EventHandler(Table_Opened);
				if(active) Owner.Opened+=new EventHandler(Table_Opened);
			}
			if ((TrigPoint & TableClientDataGetterHookerPoint.GettingData) == TableClientDataGetterHookerPoint.GettingData)
			{
				Owner.FetchingData-=new EventHandler<EntityFetchContext>(Table_GettingData);
				if(active) Owner.FetchingData+=new EventHandler<EntityFetchContext>(Table_GettingData);
			}	
		}

		private void Table_GettingData(object sender, EntityFetchContext e)
		{
			RunTask(sender,Owner,e);
		}


		private void Table_Opened(object sender, EventArgs e)
		{
			RunTask(sender,Owner,e);
		}

		private void Table_Opening(object sender, EventArgs e)
		{
			RunTask(sender,Owner,e);
		}
		
		
		protected override void Deactivate()
		{
			Hook(false);
			
			base.Deactivate();	
		}
	}
	
}
