/*
 * Field plug-in whose DoExecute evaluates RunExpr against the owning field and the row context and
 * stores the result in e.IsDone, so a true result marks the relation event as handled.
 */
namespace Welroren.MDA.PlugIn
{
	using System.Windows.Forms;
	using System.Data;
	
	using Welroren.MDA.Base;
	using Welroren.MDA.Utils;
	
	/// <summary>
	/// 字段插件
	/// </summary>
	public class FieldExecuter:BaseFieldExecutor
	{
		public FieldExecuter(MDField sender):base(sender)
		{
			
		}
		
		IExpr<bool,IRecContext> runExpr=null;
		/// <summary>
		/// 运算条件
		/// </summary>
		public IExpr<bool,IRecContext> RunExpr
		{
			get { return runExpr; }
			set { runExpr = value; }
		}

		protected override void DoExecute(object sender, IRecContext context,TFieldRelationArgs e)
		{
			e.IsDone=RunExpr.GetValue(Owner,context);
		}
	
	}
}
