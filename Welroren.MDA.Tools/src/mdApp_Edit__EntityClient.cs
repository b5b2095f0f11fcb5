/*
 * Adds plugins to three functions of the "mdApp.Edit" entity client. Insert opens the
 * "mdApp.AddBox" form after a new row with a server-issued App_ID has been put into it.
 * ExportModel and ImportModel first ask for a file name, which goes into the function parameter
 * "FileName". The export dialog opens on the desktop with a dated default name, and the import
 * dialog opens in the data home with the application name.
 */
using System;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Tools;


namespace Welroren.MDA.Tools 
{
    public class mdApp_Edit__EntityClient : PluginSocket_MDEntityClient
    {
		
		//该插件的承载者：商业模型及相关接口设计
        public override string HostName
        {
            get { return "mdApp.Edit"; }
        }
        /// <summary>
        /// A function missing from sender.Funcs is skipped, and the other functions are still set
        /// up.
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient aFunc = null;

			// Insert.新建应用
			aFunc = sender.Funcs["Insert"];
			if (aFunc != null)
			{
				OpenFormForFunc1 aPlugin = new OpenFormForFunc1(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.FormName = "mdApp.AddBox";
				// The BeforeOpen handler runs before the form shows and prepares the row that the
				// new form displays.
				aPlugin.BeforeOpen = new EventExpr<bool,FormOpenPluginContext>(BeforeOpenAddBox,"");
				aPlugin.OpenOptions = FormOpenerOption.CreateForm;
				aPlugin.Options = FuncExecutorOption.DisabledByMeta;
				aPlugin.NewForm = false;
				aFunc.AddPlugin(3,aPlugin);
			}

			// ExportModel.导出
			aFunc = sender.Funcs["ExportModel"];
			if (aFunc != null)
			{
				FileNameSelect_ForFunc aPlugin = new FileNameSelect_ForFunc(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.Options = FuncExecutorOption.DisabledByMeta;
				aPlugin.FileName = new EventExpr<string,FunctionContext>(GetExportFileName,"");
				aPlugin.LocalPath = PathType.Desktop;
				aPlugin.Filter = @"AllFile(*.*)|*.*";
				aPlugin.DefaultExt = @"*.*";
				aPlugin.ParamName = "FileName";
				aPlugin.IsSave = true;
				aFunc.AddPlugin(1,aPlugin);
			}

			// ImportModel.导入
			aFunc = sender.Funcs["ImportModel"];
			if (aFunc != null)
			{
				FileNameSelect_ForFunc aPlugin = new FileNameSelect_ForFunc(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.Options = FuncExecutorOption.DisabledByMeta;
				aPlugin.FileName = new EventExpr<string,FunctionContext>(GetImportFileName,"");
				aPlugin.LocalPath = PathType.DataHome;
				aPlugin.Filter = @"AllFile(*.model)|*.model";
				aPlugin.DefaultExt = @"*.model";
				aPlugin.ParamName = "FileName";
				aFunc.AddPlugin(1,aPlugin);
			}

        }
		
		
		/// <summary>
		/// The handler marks the function as done, then builds a row in the second form's main
		/// table. App_ID is taken from IDServer for this socket's owner DB_ID before the row is
		/// added, so the new form opens on a row that already has its key. Returning true lets the
		/// form open.
		/// </summary>
		private bool BeforeOpenAddBox(object sender, FormOpenPluginContext e)
		{
//! //4.17.1.商业模型及相关接口设计.9:打开【新建应用窗体】
e.FunctionContext.IsDone = true;
DataRow aRow = e.SecondForm.Entity.MTable.NewRow(true);

// 1.缺省默认取得当前记录
RecEventContext aRec = e.FirstForm.Entity.MTable.CurrentRecord(false);
if (aRow != null)
{
	// 2.App_ID 请求获得唯一 ID.
	aRow["App_ID"] = IDServer.GetNextID(this.Owner.Define.DB_ID);
	
	// 3.增加新的数据行
	aRow.Table.Rows.Add(aRow);
}
// 4.返回 true, 继续打开窗体.本事件结束
return true;		}
		
		
	private string GetExportFileName(object sender, FunctionContext e)
	{
		// The year, month and day are plain integers with no zero padding, so month 3 and day 5
		// give "-3-5" and not "-03-05".
		return string.Format("{0}--{1}-{2}-{3}.Model",AppDefine.Current.Name,DateTime.Today.Year,DateTime.Today.Month,DateTime.Today.Day);
	}
		
	private string GetImportFileName(object sender, FunctionContext e)
	{
		// Only the application name is used here, with no date. The dialog filter and the default
		// extension use the lower-case ".model".
		return string.Format("{0}.Model",AppDefine.Current.Name);
	}
		
    }
	
	/// <summary>
	/// The factory ignores the host and returns a new socket on each call.
	/// </summary>
	public class F__333224 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdApp_Edit__EntityClient();
		}
	}
}
