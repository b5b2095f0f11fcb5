/*
 * Base class for field plug-ins that act when the owning field raises Relationing. Activate
 * subscribes and Deactivate unsubscribes. Each event wraps the row, the sending field and that
 * field's value in a context, which is passed to the subclass's DoExecute.
 */
namespace Welroren.MDA.PlugIn
{
	using System;
	using System.Windows.Forms;
	
	using Welroren.MDA.Base;
	using Welroren.MDA.Utils;
	
	/// <summary>
	/// 字段插件
	/// </summary>
	public abstract class BaseFieldExecutor:BasePlugin_Field 
	{
		
		public BaseFieldExecutor()
		{
		}

		public BaseFieldExecutor(MDField Field):base(Field)
		{
		}
		

		protected override void Activate()
		{
			base.Activate();
			// 加载时绑上和卸载时断开
			DoConnect(true);	
		}
		

		protected override void Deactivate()
		{
			DoConnect(false);	
			base.Deactivate();
		}		
		
		/// <summary>
		/// 绑定和断开
		/// </summary>
		private void DoConnect(bool active)
		{
			//触发时机固定
			Owner.Relationing-=new EventHandler<TFieldRelationArgs>(Owner_Relationing);
			// The handler is removed before it is added, so repeated activation still leaves a
			// single subscription.
			if(active) Owner.Relationing+=new EventHandler<TFieldRelationArgs>(Owner_Relationing);
		}
		


		/// <summary>
		/// 字段关系变化引起实际运算
		/// </summary>
		protected void Owner_Relationing(object sender, TFieldRelationArgs e)
		{
			if(e.Row==null || e.IsDone)	return;
			DoExecute(sender,new FieldEventContext(e.Row,(MDField)sender,e.Row[(MDField)sender]),e);
		}
		
		protected abstract void DoExecute(object sender, IRecContext context,TFieldRelationArgs e);
		
	}
}
