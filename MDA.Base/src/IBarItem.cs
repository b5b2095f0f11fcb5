/*
 * Declares a menu-bar item that ties a CommandDefine to its owning form, with a BarEnableCheck
 * event that OnEnableCheck raises to decide availability.
 */
using System;


namespace Welroren.MDA.Base
{
	/// <summary>窗口菜单条上菜单项接口
	/// 在同一个窗口内的可引用的菜单项全局变量
	/// </summary>
	public interface IBarItem : ISupportPlugin<IBarItem>, IExtendAsType
	{
		/// <summary>所属窗口</summary>
		/// <remarks>用来存储此菜单项的实际有效性：用OnEnableCheck检查</remarks>
		IBaseMDForm Owner
		{
			// Both Owner and Define are settable after the item is created.
			set;get;
		}

		/// <summary>菜单项的定义</summary>
		/// <remarks>相关的信息</remarks>
		CommandDefine Define
		{
			set; get;
		}

		/// <summary>功能是否有效的检查事件</summary>
		/// <remarks>此事件实际上代替了FunctionDefine.Enabled的检查</remarks>
		event EventHandler BarEnableCheck;
		
		/// <summary>执行事件检查</summary>
		/// <remarks>发生事件BarEnableCheck</remarks>
		void OnEnableCheck();
	}
}
