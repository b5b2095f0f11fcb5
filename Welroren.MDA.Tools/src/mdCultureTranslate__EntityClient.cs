/*
 * Wires three functions of the culture translation entity. ImportField asks for confirmation and
 * fills its parameters from the current record. The two culture field value functions each open
 * their own form bound to a new record. Before either form opens, a handler seeds that record's
 * Culture_ID from the current iModel_Option setting and its CultureField_ID from the record
 * selected in the opening form.
 */
using System.Data;

using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Core;
namespace Welroren.MDA.Tools
{
	public class mdCultureTranslate__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName { get {return @"mdCultureTranslate";} }
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			#region
			MDFunctionClient func = null;
			func = sender.Funcs[@"ImportField",true];
			if(func != null)
			{
				if(true)
				{
					FuncClient plugin = new FuncClient(func);
					plugin.Owner = func;
					plugin.CheckExpr = new ConstExpr<bool,IRecContext>(false);		
					// The message asks the user to confirm before continuing, and the options fill
					// parameters from the current record and request a success hint.
					plugin.MsgExpr = new ConstExpr<string,FunctionContext>(@"请确认是否继续？");		
					plugin.Options = FuncArgsHandleOption.DefaultParams|FuncArgsHandleOption.FillParamsFromRecord|FuncArgsHandleOption.HintSuccess;
					func.AddPlugin(1,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			func = sender.Funcs[@"mdCultureField_SaveValue",true];
			if(func != null)
			{
				if(true)
				{
					OpenFormForFunc1 plugin = new OpenFormForFunc1(func);
					plugin.Owner = func;
					plugin.FormName = @"mdCultureField_SaveValue";
					plugin.BeforeOpen = new EventExpr<bool,FormOpenPluginContext>(__DD183450,@"");
					plugin.OpenOptions = FormOpenerOption.ForBindNew;
					plugin.Options = FuncExecutorOption.SelectRecord;
					plugin.NewForm = false;		
					func.AddPlugin(22,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			func = sender.Funcs[@"mdCultureField_LoadValue",true];
			if(func != null)
			{
				if(true)
				{
					OpenFormForFunc1 plugin = new OpenFormForFunc1(func);
					plugin.Owner = func;
					plugin.FormName = @"mdCultureField_LoadValue";
					plugin.BeforeOpen = new EventExpr<bool,FormOpenPluginContext>(__DD183170,@"");
					plugin.OpenOptions = FormOpenerOption.ForBindNew;
					plugin.Options = FuncExecutorOption.SelectRecord;
					func.AddPlugin(1,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			#endregion
		}
		#region Event Expr Instance Method

		/// <summary>
		/// Adds one row to the second form's main table. If the first form has a current record,
		/// Culture_ID and CultureField_ID are copied in. Otherwise the row is still added, holding
		/// only what NewRow(true) supplies.
		/// </summary>
		private bool __DD183450(object sender,FormOpenPluginContext e)
		{ 
			IBaseMDForm form = e.SecondForm;
			DataRow row = form.Entity.MTable.NewRow(true);
			RecEventContext record = e.FirstForm.Entity.MTable.CurrentRecord(false);
			if (record != null)
			{
				row[@"Culture_ID"] = TOption.Current[@"iModel_Option",@"Culture_ID"].AsInt;
				row[@"CultureField_ID"] = record[@"CultureField_ID"].AsInt;
			}
			row.Table.Rows.Add(row);
			return true;
		}
		/// <summary>
		/// Performs the same seeding as the save-value handler above, this time for the load-value
		/// form.
		/// </summary>
		private bool __DD183170(object sender,FormOpenPluginContext e)
		{ 
			IBaseMDForm form = e.SecondForm;
			DataRow row = form.Entity.MTable.NewRow(true);
			RecEventContext record = e.FirstForm.Entity.MTable.CurrentRecord(false);
			if (record != null)
			{
				row[@"Culture_ID"] = TOption.Current[@"iModel_Option",@"Culture_ID"].AsInt;
				row[@"CultureField_ID"] = record[@"CultureField_ID"].AsInt;
			}
			row.Table.Rows.Add(row);
			return true;
		}
		#endregion

		
	}
}
namespace Welroren.MDA.Tools
{
	public class F__16287 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			// Returns a new socket on every call and does not read host.
			return new mdCultureTranslate__EntityClient();
		}
	}
}
