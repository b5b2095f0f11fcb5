/*
 * Evaluates CheckExpr against an update context. When it holds, the message from MsgExpr is
 * recorded as an error at a level chosen by Options.
 */
using System.Data;
using System.Data.SqlClient;

using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// 更新执行
	/// </summary>
	public class EntityClientExecutor : BaseEntityClientExecutor
	{
		private IExpr<bool, EntityUpdateContext> FCheckExpr;
		private IExpr<string, EntityUpdateContext> FMsgExpr;

		public IExpr<bool, EntityUpdateContext> CheckExpr
		{
			get { return FCheckExpr; }
			set { FCheckExpr = value; }
		}

		public IExpr<string, EntityUpdateContext> MsgExpr
		{
			get { return FMsgExpr; }
			set { FMsgExpr = value; }
		}

		public EntityClientExecutor(MDEntityClient owner) : base(owner) { }

		/// <summary>
		/// 执行断言失败后的过程，是添加消息而不是附加消息，因为会有多个执行器。
		/// </summary>
		protected override void DoExecute(object sender, EntityUpdateContext e)
		{
			string ErrMsg;
			if (CheckExpr.GetValue(sender, e))
			{
				if (MsgExpr != null)
				{
					ErrMsg = MsgExpr.GetValue(sender, e);
					if (!string.IsNullOrEmpty(ErrMsg))
					{
						// CheckNeedConfirm is tested first, so with both flags set the message
						// becomes a confirmation. With neither flag it is added at the default
						// level. A null MsgExpr or an empty message adds nothing.
						if ((Options & EntityClientExecutorOption.CheckNeedConfirm) == EntityClientExecutorOption.CheckNeedConfirm)
						{
							e.Errors.Add(ErrMsg, Welroren.MDA.Core.ErrorLevel.Confirm);
						}
						else if ((Options & EntityClientExecutorOption.CheckJustHint) == EntityClientExecutorOption.CheckJustHint)
						{
							e.Errors.Add(ErrMsg, Welroren.MDA.Core.ErrorLevel.JustHint);
						}
						else
						{
							e.Errors.Add(ErrMsg);
						}
					}
				}
			}
		}
	}
}
