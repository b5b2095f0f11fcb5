/*
 * Attaches client-side plugins to the mdAssembly_Edit entity. OnLoadPlugins looks up named
 * functions in sender.Funcs and the mdAssembly table, configures one plugin for each, and
 * registers it with AddPlugin at a numeric position. Project and View each get two plugins, at
 * positions 1 and 3 and at 1 and 2. The three private handlers are passed to EventExpr and
 * evaluated against an IRecContext.
 */
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Tools;


namespace Welroren.MDA.Tools 
{
    public class mdAssembly_Edit__EntityClient : PluginSocket_MDEntityClient
    {
		
		//该插件的承载者：发布DLL
        public override string HostName
        {
            get { return "mdAssembly_Edit"; }
        }
        /// <summary>
        /// Each block reassigns aFunc and repeats the null check, so a function that is missing
        /// from the entity skips only its own block.
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient aFunc = null;

			// Project.生成Csv.(打开窗体_功能_插件开发文档.1).4.3.doc
			aFunc = sender.Funcs["Project"];
			if (aFunc != null)
			{
				FuncClient aPlugin = new FuncClient(aFunc);
				aPlugin.Owner = aFunc;
				// The check delegates to IsNotDynamic, so it yields true only for records whose
				// IsDynamic value is false.
				aPlugin.CheckExpr = new EventExpr<bool,IRecContext>(IsNotDynamic,"IsDynamic");
				aPlugin.Options = FuncArgsHandleOption.ReadOnly|FuncArgsHandleOption.ReadOnlyControl|FuncArgsHandleOption.NoLogin;
				aFunc.AddPlugin(1,aPlugin);
			}

			// Project.项目分析结果
			aFunc = sender.Funcs["Project"];
			if (aFunc != null)
			{
				FileOpen_ForFunc aPlugin = new FileOpen_ForFunc(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.Options = FuncExecutorOption.DisabledByMeta;
				aPlugin.TableName = "mdAssembly";
				// The file name to open is computed for each record by CreateProjectFile from that
				// record's Assembly_ID.
				aPlugin.OpenFileName = new EventExpr<string,IRecContext>(CreateProjectFile,"Assembly_ID");
				aFunc.AddPlugin(3,aPlugin);
			}

			// View.源代码C#
			aFunc = sender.Funcs["View"];
			if (aFunc != null)
			{
				FuncClient aPlugin = new FuncClient(aFunc);
				aPlugin.Owner = aFunc;
				// This is a constant false check that is the same for every record, unlike the
				// record-dependent check on Project.
				aPlugin.CheckExpr = new ConstExpr<bool,IRecContext>(false);
				aPlugin.Options = FuncArgsHandleOption.Hidden|FuncArgsHandleOption.ReadOnlyControl;
				aFunc.AddPlugin(1,aPlugin);
			}

			// View.源代码Csv
			aFunc = sender.Funcs["View"];
			if (aFunc != null)
			{
				OpenFormForFunc1 aPlugin = new OpenFormForFunc1(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.FormName = "mdAssemblyView";
				aPlugin.OpenOptions = FormOpenerOption.SearchForm;
				aPlugin.Options = FuncExecutorOption.DisabledByMeta;
				aFunc.AddPlugin(2,aPlugin);
			}

			// DeployAll.
			aFunc = sender.Funcs["DeployAll"];
			if (aFunc != null)
			{
				FuncClient aPlugin = new FuncClient(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.CheckExpr = new ConstExpr<bool,IRecContext>(false);
				aPlugin.MsgExpr = new ConstExpr<string,FunctionContext>("发布模型，将影响正在其他用户的使用。\r\n" + 
						"1）所有模型已经全部修改\r\n" + 
						"2）所有插件应经测设过\r\n" + 
						"3）已经设计状态已经测试通过\r\n" + 
						"请确认是否继续");
				aPlugin.Options = FuncArgsHandleOption.NeedConfirm;
				aFunc.AddPlugin(1,aPlugin);
			}

			// DeployOne.
			aFunc = sender.Funcs["DeployOne"];
			if (aFunc != null)
			{
				FuncClient aPlugin = new FuncClient(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.CheckExpr = new EventExpr<bool,IRecContext>(CanDeployOne,"IsDynamic");
				// This repeats the DeployAll confirmation text, so editing one message leaves the
				// other unchanged.
				aPlugin.MsgExpr = new ConstExpr<string,FunctionContext>("发布模型，将影响正在其他用户的使用。\r\n" + 
						"1）所有模型已经全部修改\r\n" + 
						"2）所有插件应经测设过\r\n" + 
						"3）已经设计状态已经测试通过\r\n" + 
						"请确认是否继续");
				// The flags are combined bitwise, so this plugin carries both NotReadOnly and
				// NeedConfirm.
				aPlugin.Options = FuncArgsHandleOption.NotReadOnly|FuncArgsHandleOption.NeedConfirm;
				aFunc.AddPlugin(1,aPlugin);
			}

			// CompileImage.反馈编译
			aFunc = sender.Funcs["CompileImage"];
			if (aFunc != null)
			{
				OpenFormForFunc1 aPlugin = new OpenFormForFunc1(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.FormName = "mdAssemblyImage.List";
				aPlugin.OpenOptions = FormOpenerOption.SearchForm;
				aPlugin.Options = FuncExecutorOption.DisabledByMeta;
				aFunc.AddPlugin(1,aPlugin);
			}

			MDTable aTable = null;
			aTable = sender.GetTable("mdAssembly");
			if (aTable != null)
			{
				ClientDupChecker_ForTable aPlugin = new ClientDupChecker_ForTable(aTable);
				aPlugin.Owner = aTable;
				// Uniqueness is checked on Assembly_Name alone, and the fixed text in Msg is
				// reported.
				aPlugin.Fields = new string[] { "Assembly_Name" };
				aPlugin.Msg = new ConstExpr<string,IRecContext>("重复的DLL别名");
				aPlugin.IsWarning = false;
				aTable.AddPlugin(5,aPlugin);
			}

        }


		/// <summary>
		/// Returns true exactly when the record's IsDynamic field reads false.
		/// </summary>
		private bool IsNotDynamic(object sender, IRecContext e)
		{
			return !e["IsDynamic"].AsBool;
		}
		
		private string CreateProjectFile(object sender, IRecContext e)
		{
//! //4.16.6.生产添加新组件.6:生成C#项目文件(生产.cs.csproj)使用(text_text_17221.29).doc，以便生成项目： 生成C#项目文件a.生成所需的csv内容
AssemblyDefine define = AssemblyDefine.GetByID(e["Assembly_ID"].AsInt);
MDCompiler cp = new MDCompiler(define,true);
return cp.CreateProject();		}
		
		/// <summary>
		/// Gives the same result as IsNotDynamic: false for dynamic records and true otherwise.
		/// </summary>
		private bool CanDeployOne(object sender, IRecContext e)
		{
			if (e["IsDynamic"].AsBool)
				return false;
			else
				return true;
		}
		
    }
	
	public class F__16242 : BaseSocketFactory
	{
		/// <summary>
		/// Ignores host and returns a new socket instance on every call.
		/// </summary>
		public override object Create(ISocketDefine host)
		{
			return new mdAssembly_Edit__EntityClient();
		}
	}
}
