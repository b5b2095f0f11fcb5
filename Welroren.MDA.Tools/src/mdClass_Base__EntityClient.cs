/*
 * Adds plugins to three functions of the "mdClass_Base" entity client, each with
 * PluginSocketReplaceCode.DevelopKeep. CodeEdit gets a client-side code editor that works on the
 * selected record. Compile and Check get client executors that run both before and after the
 * function executes. Both executors read the current record, look up its AssemblyDefine by
 * Assembly_ID, report through hint or message services and return false.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Core;
namespace Welroren.MDA.Tools
{
	public class mdClass_Base__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName { get {return @"mdClass_Base";} }
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			#region
			MDFunctionClient func = null;
			// Each function is looked up with a second argument of true. A null result skips that
			// function only.
			func = sender.Funcs[@"CodeEdit",true];
			if(func != null)
			{
				if(true)
				{
					PluginCodeEditorPlugin plugin = new PluginCodeEditorPlugin(func);
					plugin.Owner = func;
					plugin.IsForClient = true;		
					plugin.Options = FuncExecutorOption.SelectRecord;
					func.AddPlugin(2,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			func = sender.Funcs[@"Compile",true];
			if(func != null)
			{
				if(true)
				{
					FuncClientExecutor plugin = new FuncClientExecutor(func);
					plugin.Owner = func;
					plugin.RunExpr = new EventExpr<bool,FunctionContext>(__DD90706,@"");		
					// BeforeExecute and AfterExecute are OR-ed together, so this executor has both
					// flags set.
					plugin.Options = FuncExecutorOption.BeforeExecute|FuncExecutorOption.AfterExecute;
					func.AddPlugin(2,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			func = sender.Funcs[@"Check",true];
			if(func != null)
			{
				if(true)
				{
					FuncClientExecutor plugin = new FuncClientExecutor(func);
					plugin.Owner = func;
					plugin.RunExpr = new EventExpr<bool,FunctionContext>(__DD191956,@"");		
					plugin.Options = FuncExecutorOption.BeforeExecute|FuncExecutorOption.AfterExecute;
					func.AddPlugin(1,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			#endregion
		}
		#region Event Expr Instance Method

		/// <summary>
		/// Compiling stops with a hint when the assembly is not dynamic or ScriptText is empty.
		/// Otherwise the current record becomes a single ScriptDefine and is compiled as a list
		/// with one entry.
		/// </summary>
		private bool __DD90706(object sender,FunctionContext e)
		{ 
			IRecContext record = this.Owner.CurrentRecord(false);
			AssemblyDefine assemblyDefine = AssemblyDefine.GetByID(record[@"Assembly_ID"].AsInt,true);
			if (!assemblyDefine.IsDynamic)
			{
				HintService.HintInfo("非动不能态编译！");
				return false;
			}
			
			if (String.IsNullOrEmpty(record[@"ScriptText"].AsString))
			{
				HintService.HintInfo("编译脚本为空！");
				return false;
			}
			MDCompiler compiler = new MDCompiler(assemblyDefine,true);
			List<ScriptDefine> scripts = new List<ScriptDefine>();
			ScriptDefine script = new ScriptDefine(record);
			scripts.Add(script);
			compiler.Compile(scripts);
			// A success hint naming the class is shown only when ResultAssembly is set. Nothing is
			// reported when it is not.
			if (compiler.ResultAssembly != null)
				HintService.HintInfo(String.Format("编译 {0} 成功",script.ClassName));
			
			return false;
		}
		/// <summary>
		/// Only assemblies with IsForClient are checked. If the record's ClassName cannot be
		/// resolved in that assembly, a message names both the assembly and the class. For example,
		/// an assembly "A" with a class "X" that does not resolve gives a message naming A and X.
		/// </summary>
		private bool __DD191956(object sender,FunctionContext e)
		{ 
			string notExists = ".not exists";			
			List<int> nameChangedRows = new List<int>();
			List<string> columnNames = new List<string>();
			List<int> nameChangeds = new List<int>();
			TBindSource editSource = this.Owner.MTable.DefaultSource;
			DataRow record = this.Owner.MTable.CurrentRecord(false).Row;
			AssemblyDefine assemblyDefine = AssemblyDefine.GetByID(TConvert.ToInt(record[@"Assembly_ID"]),true);
			string className = TConvert.ToString(record[@"ClassName"]);
			if (assemblyDefine.IsForClient)
			{
				string classTitle = TConvert.ToString(record[@"ClassTitle"]);
				System.Type classType = assemblyDefine.GetClassType(className,false);
				if (classType == null)
					MessageService.ShowMessage("程序集" + TConvert.ToString(record[@"Assembly_Name"]) + "中不存在类" + className);
			}
			
			return false;
		}
		#endregion

		
	}
}
namespace Welroren.MDA.Tools
{
	/// <summary>
	/// The factory returns a new socket on each call and does not use the host.
	/// </summary>
	public class F__333226 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdClass_Base__EntityClient();
		}
	}
}
