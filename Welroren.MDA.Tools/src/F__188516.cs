/*
 * Customises the Repository_Table_Edit entity client. The Insert function opens the
 * Repository_Table_Add form, pre-filled from the focused record. SychTable takes the focused row's
 * Software_UID and Table_Name as input parameters. Inserts on the Repository_Table table are
 * routed to the Insert function. The two handlers run around the opening of the form: __DD188775
 * seeds the new form's row, and __DD188776 passes the saved record's keys back into the function
 * context.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using Welroren.MDA.Plugin;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base.Client;

namespace Welroren.MDA.Tools
{
	//class 名字无关紧要。基类不要改。可以改 HostName属性的内容,以让HostName对应你想要改的实体的名字
	public  class Repository_Table_Edit__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName
		{
		  get{return "Repository_Table_Edit" ;}
		}
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDFunctionClient Func =null ;
			Func=sender.Funcs["Insert",true];
			if(Func!=null)
			{
			OpenFormForFunc1 Temp1=new OpenFormForFunc1(Func) ;
			Temp1.Owner=Func ;
			Temp1.FormName="Repository_Table_Add";
			Temp1.BeforeOpen= new EventExpr<bool,FormOpenPluginContext>(__DD188775,"");
			Temp1.AfterOpen= new EventExpr<bool,FormOpenPluginContext>(__DD188776,"");
			Temp1.OpenOptions=FormOpenerOption.IsShowCommandTool;
			Temp1.Options=FuncExecutorOption.CheckFocusedRecordAction ;

			Func.AddPlugin(1, Temp1, PluginSocketReplaceCode.Replace) ;
			}
			
			// Func is reused for the second function. SychTable has its own null check, so if that
			// function is missing only this block is skipped.
			Func=sender.Funcs["SychTable",true];
			if(Func!=null)
			{
			FuncParamCollector Temp1=new FuncParamCollector(Func) ;
			Temp1.Owner=Func ;
			Temp1.ParamType=FunctionParamType.SourceTabel;
			Temp1.TableName="Repository_Table_Edit";
			Temp1.FieldSelector= FieldSelectType.Key;
			// Key fields are selected and both names are given, so the parameter is made of two
			// fields: Software_UID and Table_Name.
			Temp1.FieldNames= new string[]  {"Software_UID","Table_Name"};
			Temp1.ParamDirection=ParamDirection.Input;
			Temp1.Options=FuncExecutorOption.CheckFocusedRecordAction ;

			Func.AddPlugin(1, Temp1, PluginSocketReplaceCode.Replace) ;
			}
			
			MDTable Table =null;
			Table=sender.GetTable("Repository_Table",true) ;
			if(Table!=null)
			{
			TableInsertFuncOverridePlugIn Temp1=new TableInsertFuncOverridePlugIn(Table) ;
			Temp1.Owner=Table ;
			// The condition is a constant true, so every insert on this table goes to the Insert
			// function set up above, and through it to the add form.
			Temp1.Condition = new ConstExpr<bool,MDEntityClient>(true) ;
			Temp1.FuncName="Insert";

			Table.AddPlugin(3, Temp1, PluginSocketReplaceCode.Replace) ;
			}
			
		}
		private bool __DD188775(object sender, FormOpenPluginContext e)
		{
			// IsDone is set before the row is built, so it is already true if a later step throws.
			e.FunctionContext.IsDone=true;
			// NewRow(true) fills the row from defaults, and the copy below can then overwrite
			// fields that share a name with the focused record.
			DataRow r = e.SecondForm.Entity.MTable.NewRow(true);//按默认值设置。
			IRecContext c =e.FirstForm.Entity.CurrentRecord(false) ;
			if(c!=null)
			{
				//把当前焦点行的软件UID，填入新的行。
				TTableHelper.AssignSameFields(r,  e.FirstForm.Entity.CurrentRecord(true).Row,true) ;
			}
			
			// The row is added to the add form's master table only after the copy, so it arrives
			// already filled.
			e.SecondForm.Entity.MTable.Rows.Add(r);
			e.SecondForm.Entity.AcceptChanges () ;
			
			return true ;
		}

		private bool __DD188776(object sender, FormOpenPluginContext e)
		{
			IRecContext c =e.SecondForm.Entity.CurrentRecord(false) ;
			if(c!=null)
			{
				(e.Context as FunctionContext).Add("Table_ID", ParamDirection.Input, c["Table_ID"].AsInt) ;
				(e.Context as FunctionContext).Add("Software_UID", ParamDirection.Input, c["Software_UID"].AsGuid) ;
				
				// The method returns false only after the keys have been handed over. If the add
				// form has no current record, it returns true.
				return false ;
			}
			
			return true ;
		}

	}

	public class F__188516: BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new Repository_Table_Edit__EntityClient () ;
		}
	}

}
