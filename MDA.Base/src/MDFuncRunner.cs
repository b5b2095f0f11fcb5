/*
 * Runs one named function of an entity through its entity server. Run stores the caller's error
 * collection and then dispatches on AjaxType. No runs Execute inline and returns its result. Delay
 * and Asychronize start a delegate with BeginInvoke; it sleeps DelayMillisecond and then calls
 * Execute, while Run returns true at once. ArrangeTask hands the runner to the task accessor's
 * Arrange method.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
	/// <summary>
	/// 可以被异步执行的MDAApp.Core功能执行器
	/// </summary>
	[Serializable]
	public partial class MDFuncRunner : ITaskArrangeable
	{
		#region 静态部分


		/// <summary>
		/// Static, so one accessor is shared by every runner instance.
		/// </summary>
		static IFuncProxyArrange _Accessor;

		/// <summary>
		/// 登记安排任务执行的访问器
		/// </summary>
		public static void RegisterTaskAccessor(IFuncProxyArrange accessor)
		{
			_Accessor = accessor;
		}

		static IFuncProxyArrange GetTaskAccessor()
		{
			if (_Accessor == null)
				throw new MDAException("没有登记安排任务的访问器(IFuncProxyArrange)");
			return _Accessor;
		}

		#endregion

		#region 属性

		string _EntityName;
		/// <summary>
		/// 被执行的功能，所在的MD2实体类名称
		/// </summary>
		public string EntityName
		{
			get { return _EntityName; }
			set { _EntityName = value; }
		}

		string _FunctionName;
		/// <summary>
		/// 被执行的功能名称，英文名字，符合C#定义规则即可
		/// </summary>
		public string FunctionName
		{
			get { return _FunctionName; }
			set { _FunctionName = value; }
		}

		Dictionary<string, object> _Params;
		/// <summary>
		/// 传入的参数
		/// </summary>
		public Dictionary<string, object> Params
		{
			get { return _Params; }
			set { _Params = value; }
		}

		AJAXTypeCode _AjaxType;
		/// <summary>
		/// AJAX调用类型
		/// </summary>
		public AJAXTypeCode AjaxType
		{
			get { return _AjaxType; }
			set { _AjaxType = value; }
		}

		int _DelayMillisecond;
		/// <summary>
		/// 延时处理时的，延时时间，以毫秒计数
		/// </summary>
		public int DelayMillisecond
		{
			get { return _DelayMillisecond; }
			set { _DelayMillisecond = value; }
		}
		FuncInvokeOption _Options;
		/// <summary>
		/// 功能执行选项
		/// </summary>
		public FuncInvokeOption Options
		{
			get { return _Options; }
			set { _Options = value; }
		}

		TDataError _Errors;
		/// <summary>
		/// 调用此功能执行器的外部Error集合
		/// </summary>
		public TDataError Errors
		{
			get { return _Errors; }
			set { _Errors = value; }
		}
		#endregion

		/// <summary>
		/// 创建MD2功能执行器
		/// </summary>
		/// <param name="EntityName">实体名称</param>
		/// <param name="functionName">功能名称</param>
		/// <param name="Params">需要传入的参数</param>
		/// <param name="AjaxType">AJAX调用类型</param>
		/// <param name="DelayMillisecond">当异步或延时调用，调用延时的时间</param>
		/// <param name="Options">其他设置</param>
		public MDFuncRunner(string EntityName, string functionName, Dictionary<string, object> Params, AJAXTypeCode AjaxType,
			int DelayMillisecond, FuncInvokeOption Options)
		{
			this.EntityName = EntityName;
			this.FunctionName = functionName;
			this.Params = Params;
			this.AjaxType = AjaxType;
			this.DelayMillisecond = DelayMillisecond;
			this.Options = Options;
		}
		/// <summary>
		/// 创建MD2功能执行器
		/// </summary>
		/// <param name="FuncFullName">功能完整名称，实体名.功能名</param>
		/// <param name="Params">需要传入的参数</param>
		/// <param name="AjaxType">AJAX调用类型</param>
		/// <param name="DelayMillisecond">当异步或延时调用，调用延时的时间</param>
		/// <param name="Options">其他设置</param>
		public MDFuncRunner(string FuncFullName, Dictionary<string, object> Params, AJAXTypeCode AjaxType,
			int DelayMillisecond, FuncInvokeOption Options)
		{
			// Empty entries are dropped. So "Order.Save" and "Order..Save" both give two parts,
			// while "A.B.C" gives three and is rejected.
			string[] p = FuncFullName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length != 2)
				throw new MDAException("功能编号错误 {0}. 功能编号应该是 实体名.功能名", FuncFullName);

			this.EntityName = p[0];
			// The stored name is taken from the function definition looked up with p[1], not from
			// the text of p[1] itself.
			this.FunctionName = EntityDefine.GetByName(this.EntityName, true).Funcs[p[1], true].Function_Name;
			this.Params = Params;
			this.AjaxType = AjaxType;
			this.DelayMillisecond = DelayMillisecond;
			this.Options = Options;
		}
		/// <summary>
		/// 执行功能执行器
		/// </summary>
		/// <param name="error">异步执行时，输出错误对象</param>
		/// <returns>执行是否成功</returns>
		public bool Run(ref TDataError error)
		{
			// Stored before dispatch because Execute reads Errors later, possibly on the
			// background thread.
			this.Errors = error;
			switch (this.AjaxType)
			{
				case AJAXTypeCode.No:
					return Execute();
				case AJAXTypeCode.Delay:
				case AJAXTypeCode.Asychronize:
					MDFunctionAdapterRunnerProcess da = new MDFunctionAdapterRunnerProcess(DoMDFunctionAdapterRunnerProcess);
					// The Execute result from the background thread is never passed back, so Run
					// cannot report it.
					da.BeginInvoke(this, new AsyncCallback(AsyncCallback), this);
					break;
				case AJAXTypeCode.ArrangeTask:
				    GetTaskAccessor().Arrange(this);
					break;
			}
			// Reached for the dispatched cases and for any AjaxType value not listed above, so all
			// of them report success.
			return true;
		}

		void AsyncCallback(IAsyncResult ar)
		{

		}

		#region 异步调用以及延时处理

		internal delegate void MDFunctionAdapterRunnerProcess(MDFuncRunner Runner);

		static void DoMDFunctionAdapterRunnerProcess(MDFuncRunner Runner)
		{
			// Delay and Asychronize both wait here. A DelayMillisecond of zero runs the function
			// immediately.
			Thread.Sleep(Runner.DelayMillisecond);
			Runner.Execute();
		}

		/// <summary>
		/// 执行功能
		/// </summary>
		/// <returns></returns>
		public bool Execute()
		{
			// The using block disposes the entity server after the function runs, even if
			// ExecuteFunc throws.
			using (IEntityServer entity = EntityServerService.GetEntity(this.EntityName))
			{
				FunctionContext fa = new FunctionAdapterContext();
				// The caller's errors are merged unless the call is Asychronize with NoMergeError
				// set. For example, Delay with NoMergeError still merges, because only Asychronize
				// is tested.
				if (this.AjaxType != AJAXTypeCode.Asychronize || (Options & FuncInvokeOption.NoMergeError) != FuncInvokeOption.NoMergeError)
					fa.Errors.Add(this.Errors);
				// The transaction is switched off only for Asychronize calls that carry the
				// NoTransaction flag.
				if (this.AjaxType == AJAXTypeCode.Asychronize && (this.Options & FuncInvokeOption.NoTransaction) == FuncInvokeOption.NoTransaction)
					fa.IsTransaction = false;
				entity.ExecuteFunc(this.FunctionName, fa);

				// Success is judged only by the context's error collection being empty after the
				// function call.
				if (fa.Errors.Count == 0)
					return true;
				else
					return false;
			}
		}

		#endregion
	}
}
