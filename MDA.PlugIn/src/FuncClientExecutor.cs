/*
 * Acts as a guard on a function call. When RunExpr holds, it either cancels the call or records a
 * message, depending on MsgExpr and Options. A context already cancelled is left untouched.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// 函数执行
	/// </summary>
	public class FuncClientExecutor : BaseFuncClientExecutor, IPlugin<MDFunctionClient>, System.IDisposable
	{
		private IExpr<bool, FunctionContext> FRunExpr;
		private IExpr<string, FunctionContext> FMsgExpr;

		public IExpr<bool, FunctionContext> RunExpr
		{
			get { return FRunExpr; }
			set { FRunExpr = value; }
		}

		public IExpr<string, FunctionContext> MsgExpr
		{
			get { return FMsgExpr; }
			set { FMsgExpr = value; }
		}

		public FuncClientExecutor(MDFunctionClient owner) : base(owner) { }

		/// <summary>
		/// 执行断言成功后的过程
		/// </summary>
		protected override void DoExecute(object sender, FunctionContext e)
		{
			string ErrMsg;
			if (e.Cancel) return;
			if (RunExpr.GetValue(sender, e))
			{
				if (e.Cancel) return;
				// Without a message expression, a true RunExpr simply cancels the call. An empty
				// message leaves Cancel as it was.
				if (MsgExpr == null)
				{
					e.Cancel = true;
					return;
				}
				ErrMsg = MsgExpr.GetValue(sender, e);
				if (!string.IsNullOrEmpty(ErrMsg))
				{
					// CheckNeedConfirm records a confirmation and clears Cancel so the call may
					// continue. Otherwise the message is an error and the call is cancelled.
					if (((FuncClientExecutorOptions)this.Options & FuncClientExecutorOptions.CheckNeedConfirm) == FuncClientExecutorOptions.CheckNeedConfirm)
					{
						e.Errors.Add(ErrMsg, Welroren.MDA.Core.ErrorLevel.Confirm);
						e.Cancel = false;
					}
					else
					{
						e.Errors.Add(ErrMsg);
						e.Cancel = true;
					}
				}
			}
		}
	}
}
